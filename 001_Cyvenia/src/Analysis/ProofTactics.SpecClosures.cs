/*
 * Defines F# function objects (subclasses of FSharpFunc) nested in ProofTactics, plus a static
 * holder of process-wide defaults. Several stateless classes map a tuple of two SpecExpr values to
 * their conjunction through MkSpecConj or their disjunction through MkSpecDisj. Others test a spec
 * with TemporalLogic.IsSuffixClosed, wrap a string in double quotes, or pair two captured values
 * with a spec. The wrapper classes hold an inner curried function and apply it one argument per
 * Invoke, handing each partial result to the next wrapper in the chain. Stateless classes share
 * one static Instance, while ProofTacticsDefaults builds an empty ProofContext once in its static
 * constructor.
 */
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
namespace Cyvenia.Analysis
{
    public static partial class ProofTactics
    {
        /// <summary>
        /// Maps a (left, right) tuple of specs to their conjunction. Because it takes one tuple
        /// rather than two curried arguments, it fits anywhere a function over a pair is expected.
        /// It keeps no state, so callers reuse the single Instance rather than allocating.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ConjoinSpecsPair : FSharpFunc<Tuple<global::Cyvenia.Core.Specifications.SpecExpr, global::Cyvenia.Core.Specifications.SpecExpr>, global::Cyvenia.Core.Specifications.SpecExpr>
        {
            // Methods
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal ConjoinSpecsPair() { }
            /// <summary>
            /// Tuple order is preserved: Item1 becomes the first operand of MkSpecConj and Item2
            /// the second. Whatever MkSpecConj does with those operands decides the result; nothing
            /// is checked or simplified here.
            /// </summary>
            public override global::Cyvenia.Core.Specifications.SpecExpr Invoke(Tuple<global::Cyvenia.Core.Specifications.SpecExpr, global::Cyvenia.Core.Specifications.SpecExpr> tupledArg)
            {
                global::Cyvenia.Core.Specifications.SpecExpr item1 = tupledArg.Item1;
                global::Cyvenia.Core.Specifications.SpecExpr item2 = tupledArg.Item2;
                return global::Cyvenia.Core.Specifications.MkSpecConj(item1, item2);
            }

            // Fields
            internal static readonly ConjoinSpecsPair Instance = new ConjoinSpecsPair();

        }

        [global::System.Serializable]
        internal sealed partial class SpecExprStringifier : FSharpFunc<global::Cyvenia.Core.Specifications.SpecExpr, string>
        {
            // Methods
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal SpecExprStringifier() { }

            // Fields
            internal static readonly SpecExprStringifier Instance = new SpecExprStringifier();

        }

        /// <summary>
        /// Predicate object that reports whether a spec is suffix closed. It is stateless and
        /// shared through Instance, so it can be handed to list filters or similar code that
        /// expects an F# function value.
        /// </summary>
        [global::System.Serializable]
        internal sealed class SuffixClosedTest : FSharpFunc<global::Cyvenia.Core.Specifications.SpecExpr, bool>
        {
            // Methods
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal SuffixClosedTest() { }
            /// <summary>
            /// Forwards directly to TemporalLogic.IsSuffixClosed with no extra logic, so the answer
            /// and any exception come from that method alone.
            /// </summary>
            public override bool Invoke(global::Cyvenia.Core.Specifications.SpecExpr phi) => 
                Cyvenia.Analysis.TemporalLogic.IsSuffixClosed(phi);

            // Fields
            internal static readonly SuffixClosedTest Instance = new SuffixClosedTest();

        }

        [global::System.Serializable]
        internal sealed partial class NatExprStringifier : FSharpFunc<global::Cyvenia.Core.Expressions.NatExpr, string>
        {
            // Methods
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal NatExprStringifier() { }

            // Fields
            internal static readonly NatExprStringifier Instance = new NatExprStringifier();

        }

        /// <summary>
        /// Behaves like ConjoinSpecsPair. It unpacks the tuple and returns MkSpecConj(Item1,
        /// Item2), keeping the operand order and holding no state.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ConjoinSpecsTupled : FSharpFunc<Tuple<global::Cyvenia.Core.Specifications.SpecExpr, global::Cyvenia.Core.Specifications.SpecExpr>, global::Cyvenia.Core.Specifications.SpecExpr>
        {
            // Methods
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal ConjoinSpecsTupled() { }
            /// <summary>
            /// Item1 is passed as the left operand and Item2 as the right, exactly as in the other
            /// conjunction closures.
            /// </summary>
            public override global::Cyvenia.Core.Specifications.SpecExpr Invoke(Tuple<global::Cyvenia.Core.Specifications.SpecExpr, global::Cyvenia.Core.Specifications.SpecExpr> tupledArg)
            {
                global::Cyvenia.Core.Specifications.SpecExpr item1 = tupledArg.Item1;
                global::Cyvenia.Core.Specifications.SpecExpr item2 = tupledArg.Item2;
                return global::Cyvenia.Core.Specifications.MkSpecConj(item1, item2);
            }

            // Fields
            internal static readonly ConjoinSpecsTupled Instance = new ConjoinSpecsTupled();

        }

        /// <summary>
        /// Captures a flag and a list of specs at construction, then turns each spec it receives
        /// into a three-part tuple. For example, built with (true, [a; b]) and invoked on c, it
        /// returns (true, [a; b], c), and invoked on d, it returns (true, [a; b], d).
        /// </summary>
        [global::System.Serializable]
        internal sealed class SpecTupleBuilder : FSharpFunc<global::Cyvenia.Core.Specifications.SpecExpr, Tuple<bool, FSharpList<global::Cyvenia.Core.Specifications.SpecExpr>, global::Cyvenia.Core.Specifications.SpecExpr>>
        {
            // Methods
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal SpecTupleBuilder(bool init, FSharpList<global::Cyvenia.Core.Specifications.SpecExpr> asm)
            {
                // Stored once and never changed, so every Invoke on this object reports the same
                // flag.
                this.init = init;
                // The same list reference goes into every tuple this object produces. Sharing it
                // is harmless because F# lists are immutable.
                this.Assumptions = asm;
            }
            /// <summary>
            /// Builds a new Tuple on each call. Only the third element depends on the argument; the
            /// first two come from the constructor.
            /// </summary>
            public override Tuple<bool, FSharpList<global::Cyvenia.Core.Specifications.SpecExpr>, global::Cyvenia.Core.Specifications.SpecExpr> Invoke(global::Cyvenia.Core.Specifications.SpecExpr c)
            {
                return new Tuple<bool, FSharpList<global::Cyvenia.Core.Specifications.SpecExpr>, global::Cyvenia.Core.Specifications.SpecExpr>(this.init, this.Assumptions, c);
            }

            // Fields
            public bool init { get; }
            /// <summary>
            /// Read-only after construction. Its value is whatever list the constructor received,
            /// including an empty list.
            /// </summary>
            public FSharpList<global::Cyvenia.Core.Specifications.SpecExpr> Assumptions { get; }
        }

        [global::System.Serializable]
        internal sealed partial class NatExprFormatter : FSharpFunc<global::Cyvenia.Core.Expressions.NatExpr, string>
        {
            // Methods
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal NatExprFormatter() { }

            // Fields
            internal static readonly NatExprFormatter Instance = new NatExprFormatter();

        }

        [global::System.Serializable]
        internal sealed partial class SpecExprFormatter : FSharpFunc<global::Cyvenia.Core.Specifications.SpecExpr, string>
        {
            // Methods
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal SpecExprFormatter() { }

            // Fields
            internal static readonly SpecExprFormatter Instance = new SpecExprFormatter();

        }

        /// <summary>
        /// Final stage of a two-argument curried function over specs. It holds the partial function
        /// produced after the first argument and applies it to the second.
        /// </summary>
        [global::System.Serializable]
        internal sealed class SpecExprStringApplier : FSharpFunc<global::Cyvenia.Core.Specifications.SpecExpr, string>
        {
            // Methods
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal SpecExprStringApplier(FSharpFunc<global::Cyvenia.Core.Specifications.SpecExpr, string> clo2)
            {
                // Keeps the partial function that SpecExprCurriedString obtained by supplying the
                // first spec.
                this.Inner = clo2;
            }
            /// <summary>
            /// Pure forwarding: the string returned is exactly what Inner returns for this second
            /// spec.
            /// </summary>
            public override string Invoke(global::Cyvenia.Core.Specifications.SpecExpr arg20) => 
                this.Inner.Invoke(arg20);

            // Fields
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<global::Cyvenia.Core.Specifications.SpecExpr, string> Inner { get; }
        }

        /// <summary>
        /// Wraps a curried function of two specs so that each argument is supplied in a separate
        /// Invoke. A call f.Invoke(a).Invoke(b) yields the same string as
        /// Inner.Invoke(a).Invoke(b).
        /// </summary>
        [global::System.Serializable]
        internal sealed class SpecExprCurriedString : FSharpFunc<global::Cyvenia.Core.Specifications.SpecExpr, FSharpFunc<global::Cyvenia.Core.Specifications.SpecExpr, string>>
        {
            // Methods
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal SpecExprCurriedString(FSharpFunc<global::Cyvenia.Core.Specifications.SpecExpr, FSharpFunc<global::Cyvenia.Core.Specifications.SpecExpr, string>> clo1)
            {
                this.Inner = clo1;
            }
            /// <summary>
            /// Applies the first argument right away, so any work Inner does on the first spec
            /// happens at this point, once per partial application.
            /// </summary>
            public override FSharpFunc<global::Cyvenia.Core.Specifications.SpecExpr, string> Invoke(global::Cyvenia.Core.Specifications.SpecExpr arg10)
            {
                FSharpFunc<global::Cyvenia.Core.Specifications.SpecExpr, string> tc = this.Inner.Invoke(arg10);
                // Wraps the partial function so the caller receives another FSharpFunc that
                // expects the second spec.
                return new Cyvenia.Analysis.ProofTactics.SpecExprStringApplier(tc);
            }

            // Fields
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<global::Cyvenia.Core.Specifications.SpecExpr, FSharpFunc<global::Cyvenia.Core.Specifications.SpecExpr, string>> Inner { get; }
        }

        /// <summary>
        /// Another stateless tuple-to-conjunction closure, identical in behavior to
        /// ConjoinSpecsPair, with its own shared Instance.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ConjoinSpecsPairB : FSharpFunc<Tuple<global::Cyvenia.Core.Specifications.SpecExpr, global::Cyvenia.Core.Specifications.SpecExpr>, global::Cyvenia.Core.Specifications.SpecExpr>
        {
            // Methods
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal ConjoinSpecsPairB() { }
            /// <summary>
            /// Passes Item1 and Item2 to MkSpecConj in that order.
            /// </summary>
            public override global::Cyvenia.Core.Specifications.SpecExpr Invoke(Tuple<global::Cyvenia.Core.Specifications.SpecExpr, global::Cyvenia.Core.Specifications.SpecExpr> tupledArg)
            {
                global::Cyvenia.Core.Specifications.SpecExpr item1 = tupledArg.Item1;
                global::Cyvenia.Core.Specifications.SpecExpr item2 = tupledArg.Item2;
                return global::Cyvenia.Core.Specifications.MkSpecConj(item1, item2);
            }

            // Fields
            internal static readonly ConjoinSpecsPairB Instance = new ConjoinSpecsPairB();

        }

        /// <summary>
        /// Maps a (left, right) tuple of specs to their disjunction through MkSpecDisj. Like the
        /// conjunction closures, it is stateless and shared through Instance.
        /// </summary>
        [global::System.Serializable]
        internal sealed class DisjoinSpecsPair : FSharpFunc<Tuple<global::Cyvenia.Core.Specifications.SpecExpr, global::Cyvenia.Core.Specifications.SpecExpr>, global::Cyvenia.Core.Specifications.SpecExpr>
        {
            // Methods
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal DisjoinSpecsPair() { }
            /// <summary>
            /// Tuple order is kept, so Item1 becomes the first disjunct and Item2 the second.
            /// </summary>
            public override global::Cyvenia.Core.Specifications.SpecExpr Invoke(Tuple<global::Cyvenia.Core.Specifications.SpecExpr, global::Cyvenia.Core.Specifications.SpecExpr> tupledArg)
            {
                global::Cyvenia.Core.Specifications.SpecExpr item1 = tupledArg.Item1;
                global::Cyvenia.Core.Specifications.SpecExpr item2 = tupledArg.Item2;
                return global::Cyvenia.Core.Specifications.MkSpecDisj(item1, item2);
            }

            // Fields
            internal static readonly DisjoinSpecsPair Instance = new DisjoinSpecsPair();

        }

        /// <summary>
        /// Same behavior as DisjoinSpecsPair: it unpacks the tuple and returns MkSpecDisj(Item1,
        /// Item2).
        /// </summary>
        [global::System.Serializable]
        internal sealed class DisjoinSpecsTupled : FSharpFunc<Tuple<global::Cyvenia.Core.Specifications.SpecExpr, global::Cyvenia.Core.Specifications.SpecExpr>, global::Cyvenia.Core.Specifications.SpecExpr>
        {
            // Methods
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal DisjoinSpecsTupled() { }
            /// <summary>
            /// Operand order follows the tuple, and no checks are added before MkSpecDisj.
            /// </summary>
            public override global::Cyvenia.Core.Specifications.SpecExpr Invoke(Tuple<global::Cyvenia.Core.Specifications.SpecExpr, global::Cyvenia.Core.Specifications.SpecExpr> tupledArg)
            {
                global::Cyvenia.Core.Specifications.SpecExpr item1 = tupledArg.Item1;
                global::Cyvenia.Core.Specifications.SpecExpr item2 = tupledArg.Item2;
                return global::Cyvenia.Core.Specifications.MkSpecDisj(item1, item2);
            }

            // Fields
            internal static readonly DisjoinSpecsTupled Instance = new DisjoinSpecsTupled();

        }

        /// <summary>
        /// Another stateless tuple-to-disjunction closure that returns MkSpecDisj(Item1, Item2).
        /// </summary>
        [global::System.Serializable]
        internal sealed class DisjoinSpecsPairC : FSharpFunc<Tuple<global::Cyvenia.Core.Specifications.SpecExpr, global::Cyvenia.Core.Specifications.SpecExpr>, global::Cyvenia.Core.Specifications.SpecExpr>
        {
            // Methods
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal DisjoinSpecsPairC() { }
            /// <summary>
            /// Item1 goes first and Item2 second, matching the other disjunction closures.
            /// </summary>
            public override global::Cyvenia.Core.Specifications.SpecExpr Invoke(Tuple<global::Cyvenia.Core.Specifications.SpecExpr, global::Cyvenia.Core.Specifications.SpecExpr> tupledArg)
            {
                global::Cyvenia.Core.Specifications.SpecExpr item1 = tupledArg.Item1;
                global::Cyvenia.Core.Specifications.SpecExpr item2 = tupledArg.Item2;
                return global::Cyvenia.Core.Specifications.MkSpecDisj(item1, item2);
            }

            // Fields
            internal static readonly DisjoinSpecsPairC Instance = new DisjoinSpecsPairC();

        }

        /// <summary>
        /// Another stateless tuple-to-conjunction closure that returns MkSpecConj(Item1, Item2).
        /// </summary>
        [global::System.Serializable]
        internal sealed class ConjoinSpecsPairD : FSharpFunc<Tuple<global::Cyvenia.Core.Specifications.SpecExpr, global::Cyvenia.Core.Specifications.SpecExpr>, global::Cyvenia.Core.Specifications.SpecExpr>
        {
            // Methods
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal ConjoinSpecsPairD() { }
            /// <summary>
            /// Operand order follows the tuple. The result is whatever MkSpecConj builds from the
            /// two specs.
            /// </summary>
            public override global::Cyvenia.Core.Specifications.SpecExpr Invoke(Tuple<global::Cyvenia.Core.Specifications.SpecExpr, global::Cyvenia.Core.Specifications.SpecExpr> tupledArg)
            {
                global::Cyvenia.Core.Specifications.SpecExpr item1 = tupledArg.Item1;
                global::Cyvenia.Core.Specifications.SpecExpr item2 = tupledArg.Item2;
                return global::Cyvenia.Core.Specifications.MkSpecConj(item1, item2);
            }

            // Fields
            internal static readonly ConjoinSpecsPairD Instance = new ConjoinSpecsPairD();

        }

        /// <summary>
        /// Turns a string into the same text surrounded by double-quote characters. It is stateless
        /// and shared through Instance.
        /// </summary>
        [global::System.Serializable]
        internal sealed class QuotedStringWrapper : FSharpFunc<string, string>
        {
            // Methods
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal QuotedStringWrapper() { }
            /// <summary>
            /// Only adds a quote at each end; quotes or backslashes inside s are not escaped. For
            /// example, ab becomes "ab", and a"b becomes "a"b". If s is null, C# concatenation
            /// treats it as empty, so the result is two quote characters.
            /// </summary>
            public override string Invoke(string s) => 
                "\"" + s + "\"";

            // Fields
            internal static readonly QuotedStringWrapper Instance = new QuotedStringWrapper();

        }

        /// <summary>
        /// Final stage of a two-string curried action. It holds the partial function left after the
        /// first string and applies it to the second, returning Unit.
        /// </summary>
        [global::System.Serializable]
        internal sealed class StringEmitter : FSharpFunc<string, Unit>
        {
            // Methods
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal StringEmitter(FSharpFunc<string, Unit> clo2)
            {
                // Keeps the partial function that CurriedStringEmitter produced from the first
                // string.
                this.Inner = clo2;
            }
            /// <summary>
            /// Pure forwarding: any side effect, such as output, happens inside Inner.
            /// </summary>
            public override Unit Invoke(string arg20) => 
                this.Inner.Invoke(arg20);

            // Fields
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<string, Unit> Inner { get; }
        }

        /// <summary>
        /// Wraps a curried function of two strings that returns Unit, splitting it into one Invoke
        /// per argument. For example, f.Invoke("x").Invoke("y") behaves like
        /// Inner.Invoke("x").Invoke("y").
        /// </summary>
        [global::System.Serializable]
        internal sealed class CurriedStringEmitter : FSharpFunc<string, FSharpFunc<string, Unit>>
        {
            // Methods
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal CurriedStringEmitter(FSharpFunc<string, FSharpFunc<string, Unit>> clo1)
            {
                this.Inner = clo1;
            }
            /// <summary>
            /// Supplies the first string to Inner at once, so Inner's handling of it occurs before
            /// the second string is known.
            /// </summary>
            public override FSharpFunc<string, Unit> Invoke(string arg10)
            {
                FSharpFunc<string, Unit> tc = this.Inner.Invoke(arg10);
                // Returns a StringEmitter so the caller can pass the second string separately.
                return new Cyvenia.Analysis.ProofTactics.StringEmitter(tc);
            }

            // Fields
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<string, FSharpFunc<string, Unit>> Inner { get; }
        }

        /// <summary>
        /// Another stateless tuple-to-conjunction closure that returns MkSpecConj(Item1, Item2) and
        /// is shared through Instance.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ConjoinSpecsPairE : FSharpFunc<Tuple<global::Cyvenia.Core.Specifications.SpecExpr, global::Cyvenia.Core.Specifications.SpecExpr>, global::Cyvenia.Core.Specifications.SpecExpr>
        {
            // Methods
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal ConjoinSpecsPairE() { }
            /// <summary>
            /// Item1 is the left operand and Item2 the right.
            /// </summary>
            public override global::Cyvenia.Core.Specifications.SpecExpr Invoke(Tuple<global::Cyvenia.Core.Specifications.SpecExpr, global::Cyvenia.Core.Specifications.SpecExpr> tupledArg)
            {
                global::Cyvenia.Core.Specifications.SpecExpr item1 = tupledArg.Item1;
                global::Cyvenia.Core.Specifications.SpecExpr item2 = tupledArg.Item2;
                return global::Cyvenia.Core.Specifications.MkSpecConj(item1, item2);
            }

            // Fields
            internal static readonly ConjoinSpecsPairE Instance = new ConjoinSpecsPairE();

        }

        /// <summary>
        /// Same behavior as QuotedStringWrapper: it puts one double quote before and one after the
        /// input, with no escaping.
        /// </summary>
        [global::System.Serializable]
        internal sealed class DoubleQuoteWrapper : FSharpFunc<string, string>
        {
            // Methods
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal DoubleQuoteWrapper() { }
            /// <summary>
            /// For example, an empty string yields two quote characters, and a null input does the
            /// same because C# concatenation treats null as empty.
            /// </summary>
            public override string Invoke(string s) => 
                "\"" + s + "\"";

            // Fields
            internal static readonly DoubleQuoteWrapper Instance = new DoubleQuoteWrapper();

        }

        /// <summary>
        /// Final stage of a curried action that takes a spec and then a string. It holds the
        /// partial function obtained from the spec and applies it to the string.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PrintStringAction : FSharpFunc<string, Unit>
        {
            // Methods
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal PrintStringAction(FSharpFunc<string, Unit> clo2)
            {
                // Keeps the partial function that SpecStringEmitter produced after receiving the
                // spec.
                this.Inner = clo2;
            }
            /// <summary>
            /// Forwards the string unchanged and returns whatever Unit Inner returns, so any side
            /// effect comes from Inner.
            /// </summary>
            public override Unit Invoke(string arg20) => 
                this.Inner.Invoke(arg20);

            // Fields
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<string, Unit> Inner { get; }
        }

        /// <summary>
        /// Splits a curried function that takes a spec and then a string into two separate Invoke
        /// steps. Unlike the string-only emitter, its arguments have different types, and the spec
        /// must come first.
        /// </summary>
        [global::System.Serializable]
        internal sealed class SpecStringEmitter : FSharpFunc<global::Cyvenia.Core.Specifications.SpecExpr, FSharpFunc<string, Unit>>
        {
            // Methods
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal SpecStringEmitter(FSharpFunc<global::Cyvenia.Core.Specifications.SpecExpr, FSharpFunc<string, Unit>> clo1)
            {
                this.Inner = clo1;
            }
            /// <summary>
            /// Supplies the spec to Inner immediately. Any work Inner does with it happens once per
            /// call here, not when the string arrives.
            /// </summary>
            public override FSharpFunc<string, Unit> Invoke(global::Cyvenia.Core.Specifications.SpecExpr arg10)
            {
                FSharpFunc<string, Unit> tc = this.Inner.Invoke(arg10);
                // Wraps the remaining string-taking function so the caller supplies the string in
                // a later Invoke.
                return new Cyvenia.Analysis.ProofTactics.PrintStringAction(tc);
            }

            // Fields
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<global::Cyvenia.Core.Specifications.SpecExpr, FSharpFunc<string, Unit>> Inner { get; }
        }

        /// <summary>
        /// Another stateless tuple-to-conjunction closure that returns MkSpecConj(Item1, Item2).
        /// </summary>
        [global::System.Serializable]
        internal sealed class ConjoinSpecsPairF : FSharpFunc<Tuple<global::Cyvenia.Core.Specifications.SpecExpr, global::Cyvenia.Core.Specifications.SpecExpr>, global::Cyvenia.Core.Specifications.SpecExpr>
        {
            // Methods
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal ConjoinSpecsPairF() { }
            /// <summary>
            /// Operand order follows the tuple, and nothing is validated before MkSpecConj.
            /// </summary>
            public override global::Cyvenia.Core.Specifications.SpecExpr Invoke(Tuple<global::Cyvenia.Core.Specifications.SpecExpr, global::Cyvenia.Core.Specifications.SpecExpr> tupledArg)
            {
                global::Cyvenia.Core.Specifications.SpecExpr item1 = tupledArg.Item1;
                global::Cyvenia.Core.Specifications.SpecExpr item2 = tupledArg.Item2;
                return global::Cyvenia.Core.Specifications.MkSpecConj(item1, item2);
            }

            // Fields
            internal static readonly ConjoinSpecsPairF Instance = new ConjoinSpecsPairF();

        }

        /// <summary>
        /// Another stateless tuple-to-disjunction closure that returns MkSpecDisj(Item1, Item2).
        /// </summary>
        [global::System.Serializable]
        internal sealed class DisjoinSpecsPairB : FSharpFunc<Tuple<global::Cyvenia.Core.Specifications.SpecExpr, global::Cyvenia.Core.Specifications.SpecExpr>, global::Cyvenia.Core.Specifications.SpecExpr>
        {
            // Methods
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal DisjoinSpecsPairB() { }
            /// <summary>
            /// Item1 becomes the first disjunct and Item2 the second.
            /// </summary>
            public override global::Cyvenia.Core.Specifications.SpecExpr Invoke(Tuple<global::Cyvenia.Core.Specifications.SpecExpr, global::Cyvenia.Core.Specifications.SpecExpr> tupledArg)
            {
                global::Cyvenia.Core.Specifications.SpecExpr item1 = tupledArg.Item1;
                global::Cyvenia.Core.Specifications.SpecExpr item2 = tupledArg.Item2;
                return global::Cyvenia.Core.Specifications.MkSpecDisj(item1, item2);
            }

            // Fields
            internal static readonly DisjoinSpecsPairB Instance = new DisjoinSpecsPairB();

        }

        /// <summary>
        /// Another stateless tuple-to-conjunction closure with its own shared Instance.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ConjoinSpecsPairG : FSharpFunc<Tuple<global::Cyvenia.Core.Specifications.SpecExpr, global::Cyvenia.Core.Specifications.SpecExpr>, global::Cyvenia.Core.Specifications.SpecExpr>
        {
            // Methods
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal ConjoinSpecsPairG() { }
            /// <summary>
            /// Passes Item1 then Item2 to MkSpecConj unchanged.
            /// </summary>
            public override global::Cyvenia.Core.Specifications.SpecExpr Invoke(Tuple<global::Cyvenia.Core.Specifications.SpecExpr, global::Cyvenia.Core.Specifications.SpecExpr> tupledArg)
            {
                global::Cyvenia.Core.Specifications.SpecExpr item1 = tupledArg.Item1;
                global::Cyvenia.Core.Specifications.SpecExpr item2 = tupledArg.Item2;
                return global::Cyvenia.Core.Specifications.MkSpecConj(item1, item2);
            }

            // Fields
            internal static readonly ConjoinSpecsPairG Instance = new ConjoinSpecsPairG();

        }

        /// <summary>
        /// Another stateless tuple-to-disjunction closure with its own shared Instance.
        /// </summary>
        [global::System.Serializable]
        internal sealed class DisjoinSpecsPairD : FSharpFunc<Tuple<global::Cyvenia.Core.Specifications.SpecExpr, global::Cyvenia.Core.Specifications.SpecExpr>, global::Cyvenia.Core.Specifications.SpecExpr>
        {
            // Methods
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal DisjoinSpecsPairD() { }
            /// <summary>
            /// Passes Item1 then Item2 to MkSpecDisj unchanged.
            /// </summary>
            public override global::Cyvenia.Core.Specifications.SpecExpr Invoke(Tuple<global::Cyvenia.Core.Specifications.SpecExpr, global::Cyvenia.Core.Specifications.SpecExpr> tupledArg)
            {
                global::Cyvenia.Core.Specifications.SpecExpr item1 = tupledArg.Item1;
                global::Cyvenia.Core.Specifications.SpecExpr item2 = tupledArg.Item2;
                return global::Cyvenia.Core.Specifications.MkSpecDisj(item1, item2);
            }

            // Fields
            internal static readonly DisjoinSpecsPairD Instance = new DisjoinSpecsPairD();

        }


        /// <summary>
        /// Last link of a four-int curried action. It holds the function left after three integers
        /// and applies it to the fourth.
        /// </summary>
        [global::System.Serializable]
        internal sealed class IntPrinter : FSharpFunc<int, Unit>
        {
            // Methods
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal IntPrinter(FSharpFunc<int, Unit> clo4)
            {
                // Keeps the partial function that IntPairPrinter produced from the third integer.
                this.Inner = clo4;
            }
            /// <summary>
            /// Pure forwarding of the fourth integer. Any output or other effect happens inside
            /// Inner.
            /// </summary>
            public override Unit Invoke(int arg40) => 
                this.Inner.Invoke(arg40);

            // Fields
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<int, Unit> Inner { get; }
        }

        /// <summary>
        /// Third link of the chain. It takes the third integer and wraps the result in an
        /// IntPrinter for the fourth.
        /// </summary>
        [global::System.Serializable]
        internal sealed class IntPairPrinter : FSharpFunc<int, FSharpFunc<int, Unit>>
        {
            // Methods
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal IntPairPrinter(FSharpFunc<int, FSharpFunc<int, Unit>> clo3)
            {
                this.Inner = clo3;
            }
            /// <summary>
            /// Inner receives the third integer now, so its handling of that value occurs before
            /// the fourth is supplied.
            /// </summary>
            public override FSharpFunc<int, Unit> Invoke(int arg30)
            {
                FSharpFunc<int, Unit> tc = this.Inner.Invoke(arg30);
                // Hands the partial function to IntPrinter, which completes the chain.
                return new Cyvenia.Analysis.ProofTactics.IntPrinter(tc);
            }

            // Fields
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<int, Unit>> Inner { get; }
        }

        /// <summary>
        /// Second link of the chain. It takes the second integer and passes what remains to
        /// IntPairPrinter.
        /// </summary>
        [global::System.Serializable]
        internal sealed class IntTripleEmitter : FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, Unit>>>
        {
            // Methods
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal IntTripleEmitter(FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, Unit>>> clo2)
            {
                this.Inner = clo2;
            }
            /// <summary>
            /// Applies the second integer to Inner immediately and keeps the resulting two-argument
            /// function.
            /// </summary>
            public override FSharpFunc<int, FSharpFunc<int, Unit>> Invoke(int arg20)
            {
                FSharpFunc<int, FSharpFunc<int, Unit>> tc = this.Inner.Invoke(arg20);
                // Each wrapper peels off exactly one argument, so the types shrink by one function
                // level per step.
                return new Cyvenia.Analysis.ProofTactics.IntPairPrinter(tc);
            }

            // Fields
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, Unit>>> Inner { get; }
        }

        /// <summary>
        /// Entry point of the four-int chain. Tracing f.Invoke(1).Invoke(2).Invoke(3).Invoke(4):
        /// IntQuadEmitter passes 1 to Inner, IntTripleEmitter passes 2, IntPairPrinter passes 3,
        /// and IntPrinter passes 4, giving the same Unit result as
        /// Inner.Invoke(1).Invoke(2).Invoke(3).Invoke(4).
        /// </summary>
        [global::System.Serializable]
        internal sealed class IntQuadEmitter : FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, Unit>>>>
        {
            // Methods
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal IntQuadEmitter(FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, Unit>>>> clo1)
            {
                this.Inner = clo1;
            }
            /// <summary>
            /// Applies the first integer to Inner at once. Work Inner does on it happens here,
            /// before later arguments arrive.
            /// </summary>
            public override FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, Unit>>> Invoke(int arg10)
            {
                FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, Unit>>> tc = this.Inner.Invoke(arg10);
                // Wraps the three-argument remainder in an IntTripleEmitter so the next integer
                // can be supplied separately.
                return new Cyvenia.Analysis.ProofTactics.IntTripleEmitter(tc);
            }

            // Fields
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, Unit>>>> Inner { get; }
        }
    }
}

namespace App.Configuration
{

    /// <summary>
    /// Process-wide mutable settings and shared values. They are all assigned together in the
    /// static constructor, which runs once before first use.
    /// </summary>
    internal static class ProofTacticsDefaults
    {
        // Fields
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static bool EnableSimplification;

        /// <summary>
        /// Starts false (set in the static constructor). Because it is a writable static field, any
        /// change applies to every reader in the process.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static bool DebugMode;

        /// <summary>
        /// Single shared ProofContext instance. It holds two Dictionary objects created once, so
        /// any mutation made through it is seen by every later user of this field.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static global::Cyvenia.Analysis.ProofTactics.ProofContext EmptyProofContext;

        /// <summary>
        /// The static constructor never assigns this field, so it starts at the int default of 0.
        /// As a plain static int, it has no synchronization of its own.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static int NextNodeId;

        /// <summary>
        /// The runtime runs this constructor once, before the first access to any field, so readers
        /// always see the assigned defaults.
        /// </summary>
        static ProofTacticsDefaults()
        {
            // Starts true; code reading the field later sees true unless something has reassigned
            // it.
            EnableSimplification = true;
            DebugMode = false;
            // Builds the empty context from null as the first argument, four empty F# maps keyed
            // by QName (one to Decl, three to Expr), a new empty Dictionary from int to
            // ProofTreeNode, a new empty Dictionary from string to int, two empty int lists, and
            // 0. The maps and lists are immutable; the two dictionaries are shared mutable state.
            EmptyProofContext = new global::Cyvenia.Analysis.ProofTactics.ProofContext(null, Microsoft.FSharp.Collections.MapModule.Empty<global::Cyvenia.Core.Names.QName, global::Cyvenia.Core.Declarations.Decl>(), Microsoft.FSharp.Collections.MapModule.Empty<global::Cyvenia.Core.Names.QName, global::Cyvenia.Core.Expressions.Expr>(), Microsoft.FSharp.Collections.MapModule.Empty<global::Cyvenia.Core.Names.QName, global::Cyvenia.Core.Expressions.Expr>(), Microsoft.FSharp.Collections.MapModule.Empty<global::Cyvenia.Core.Names.QName, global::Cyvenia.Core.Expressions.Expr>(), new global::System.Collections.Generic.Dictionary<int, global::Cyvenia.Analysis.ProofTactics.ProofTreeNode>(), new global::System.Collections.Generic.Dictionary<string, int>(), global::Microsoft.FSharp.Collections.FSharpList<int>.Empty, global::Microsoft.FSharp.Collections.FSharpList<int>.Empty, 0);
        }
    }
}
