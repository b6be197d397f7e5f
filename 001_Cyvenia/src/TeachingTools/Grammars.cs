/*
 * Gives a two-case stack symbol, either a numbered state or a text item, value equality, ordering
 * and hashing, and supplies small single-method function objects that turn symbols into text,
 * print graph lines or forward curried calls. Ordering, equality and hashing all branch on the
 * same case index, so state symbols sort before text symbols and symbols of different cases are
 * never equal. The wrapper classes hold the next function in an Inner field set at construction
 * and peel off one argument per Invoke. The printers keep the TextWriter given to their
 * constructor and write one formatted line per call. Classes with no captured state expose one
 * shared static Instance.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Cyvenia.TeachingTools
{
    public static partial class Grammars
    {
        public abstract partial class StackSymbol : IEquatable<StackSymbol>, IStructuralEquatable, IStructuralComparable
        {
            /// <summary>
            /// Maps each case to a rank, 0 for StateSymbol and 1 for TerminalSymbol; CompareTo and
            /// Equals both rely on it, so a new subclass would fall into rank 0 and then fail the
            /// StateSymbol cast.
            /// </summary>
            private static int CaseIndex(StackSymbol symbol)
            {
                return symbol is TerminalSymbol ? 1 : 0;
            }

            /// <summary>
            /// Sorts first by case and then by payload. The cast throws InvalidCastException if obj
            /// is not a StackSymbol, while a null obj reaches the null check and sorts this symbol
            /// after it.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                StackSymbol other = (StackSymbol)obj;
                if (other is null)
                {
                    return 1;
                }
                int thisIndex = CaseIndex(this);
                int otherIndex = CaseIndex(other);
                if (thisIndex != otherIndex)
                {
                    // Ranks are only 0 or 1, so the difference is -1 or 1; a StateSymbol compared
                    // with any TerminalSymbol gives 0 - 1 = -1 and sorts first.
                    return thisIndex - otherIndex;
                }
                if (this is StateSymbol state)
                {
                    int x = state.item;
                    int y = ((StateSymbol)other).item;
                    // Yields exactly -1, 0 or 1 without subtracting, so extreme values cannot
                    // overflow; x = int.MaxValue and y = -1 gives 1 - 0 = 1, where x - y would
                    // wrap to a negative number.
                    return (x > y ? 1 : 0) - (x < y ? 1 : 0);
                }
                // Ordinal comparison sorts text by UTF-16 code units, independent of culture, so
                // "B" sorts before "a".
                return string.CompareOrdinal(((TerminalSymbol)this).item, ((TerminalSymbol)other).item);
            }

            /// <summary>
            /// Combines the case tag and the payload hash. Equal symbols always produce equal
            /// values, which matches Equals: equal ints hash alike, and equal strings share
            /// string.GetHashCode.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                int tag;
                int itemHash;
                if (this is StateSymbol state)
                {
                    tag = 0;
                    itemHash = state.item;
                }
                else
                {
                    tag = 1;
                    string text = ((TerminalSymbol)this).item;
                    // A null text hashes as 0, so two TerminalSymbols holding null agree with
                    // Equals, which treats them as equal.
                    itemHash = text == null ? 0 : text.GetHashCode();
                }
                // (tag << 6) + (tag >> 2) is 0 for a state and 64 for a text item; StateSymbol 5
                // hashes to the constant plus 5, and a text item hashes to the constant plus its
                // string hash plus 64.
                return -1640531527 + (itemHash + ((tag << 6) + (tag >> 2)));
            }

            /// <summary>
            /// Routes the plain override through the comparer overload so both hashing paths give
            /// the same number for the same symbol.
            /// </summary>
            public sealed override int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// The comparer is not consulted; structural equality is plain equality, which keeps it
            /// consistent with the hash.
            /// </summary>
            public bool Equals(StackSymbol obj, IEqualityComparer comp)
            {
                return Equals(obj);
            }

            /// <summary>
            /// Any object that is not a StackSymbol, null included, is unequal.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                StackSymbol other = obj as StackSymbol;
                if (other != null)
                {
                    return Equals(other, comp);
                }
                return false;
            }

            /// <summary>
            /// Symbols are equal only when they have the same case and equal payloads.
            /// </summary>
            public bool Equals(StackSymbol obj)
            {
                if (obj is null)
                {
                    return false;
                }
                if (CaseIndex(this) != CaseIndex(obj))
                {
                    return false;
                }
                if (this is StateSymbol state)
                {
                    return state.item == ((StateSymbol)obj).item;
                }
                // string.Equals is ordinal, so "a" and "A" differ, and two null texts count as
                // equal.
                return string.Equals(((TerminalSymbol)this).item, ((TerminalSymbol)obj).item);
            }

            /// <summary>
            /// Sealed so subclasses cannot break the pairing with the sealed GetHashCode.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                StackSymbol other = obj as StackSymbol;
                if (other != null)
                {
                    return Equals(other);
                }
                return false;
            }

            /// <summary>
            /// Stack symbol case holding an integer; the constructor is internal, so only this
            /// assembly creates instances, and Item gives read access to the stored value.
            /// </summary>
            [Serializable]
            [DebuggerTypeProxy(typeof(StateSymbolDebugView))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class StateSymbol : StackSymbol
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly int item;

                [DebuggerNonUserCode]
                internal StateSymbol(int item)
                {
                    this.item = item;
                }

                [DebuggerNonUserCode]
                public int Item
                {
                    [DebuggerNonUserCode]
                    get { return item; }
                }
            }

            /// <summary>
            /// Stack symbol case holding a string, which may be null; Equals, CompareTo and the
            /// hash accept a null value.
            /// </summary>
            [Serializable]
            [DebuggerTypeProxy(typeof(TerminalSymbolDebugView))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class TerminalSymbol : StackSymbol
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                [DebuggerNonUserCode]
                internal TerminalSymbol(string item)
                {
                    this.item = item;
                }

                [DebuggerNonUserCode]
                public string Item
                {
                    [DebuggerNonUserCode]
                    get { return item; }
                }
            }

            /// <summary>
            /// Debugger proxy showing only the stored number of the wrapped StateSymbol as Item.
            /// </summary>
            internal class StateSymbolDebugView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal StateSymbol _obj;

                [DebuggerNonUserCode]
                public StateSymbolDebugView(StateSymbol obj)
                {
                    _obj = obj;
                }

                [DebuggerNonUserCode]
                public int Item
                {
                    [DebuggerNonUserCode]
                    get { return _obj.item; }
                }
            }

            /// <summary>
            /// Debugger proxy showing only the stored text of the wrapped TerminalSymbol as Item.
            /// </summary>
            internal class TerminalSymbolDebugView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal TerminalSymbol _obj;

                [DebuggerNonUserCode]
                public TerminalSymbolDebugView(TerminalSymbol obj)
                {
                    _obj = obj;
                }

                [DebuggerNonUserCode]
                public string Item
                {
                    [DebuggerNonUserCode]
                    get { return _obj.item; }
                }
            }
        }

        /// <summary>
        /// Shared function object returning the stored string of either Symbol case, TS or NS.
        /// </summary>
        [Serializable]
        internal sealed class SymbolNameFunction : FSharpFunc<Symbol, string>
        {
            [DebuggerNonUserCode]
            internal SymbolNameFunction()
            {
            }

            public override string Invoke(Symbol s)
            {
                if (s is Symbol.TS terminal)
                {
                    return terminal.item;
                }
                // Any Symbol that is not TS is cast to NS; another subtype throws
                // InvalidCastException, and a null s passes the cast and then throws
                // NullReferenceException on the field read.
                return ((Symbol.NS)s).item;
            }

            internal static readonly SymbolNameFunction Instance = new SymbolNameFunction();
        }

        /// <summary>
        /// Renders a stack symbol: a text item as its own string and a state as "q" followed by its
        /// number.
        /// </summary>
        [Serializable]
        internal sealed class StackSymbolToText : FSharpFunc<StackSymbol, string>
        {
            [DebuggerNonUserCode]
            internal StackSymbolToText()
            {
            }

            public override string Invoke(StackSymbol s)
            {
                if (s is StackSymbol.TerminalSymbol terminal)
                {
                    return terminal.item;
                }
                int state = ((StackSymbol.StateSymbol)s).item;
                // Invariant culture fixes the digits and sign whatever the current culture is, so
                // state 12 gives "q12" and state -1 gives "q-1".
                return "q" + state.ToString(null, CultureInfo.InvariantCulture);
            }

            internal static readonly StackSymbolToText Instance = new StackSymbolToText();
        }

        /// <summary>
        /// Final step of a curried three-string action: passes the last argument straight to the
        /// wrapped function.
        /// </summary>
        [Serializable]
        internal sealed class StringActionPartial : FSharpFunc<string, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, Unit> Inner;

            [DebuggerNonUserCode]
            internal StringActionPartial(FSharpFunc<string, Unit> inner)
            {
                Inner = inner;
            }

            public override Unit Invoke(string arg)
            {
                return Inner.Invoke(arg);
            }
        }

        /// <summary>
        /// Middle step of the curried three-string action: applies one argument and wraps the
        /// result so the last step is again a plain one-argument call.
        /// </summary>
        [Serializable]
        internal sealed class StringActionCurried2 : FSharpFunc<string, FSharpFunc<string, Unit>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, FSharpFunc<string, Unit>> Inner;

            [DebuggerNonUserCode]
            internal StringActionCurried2(FSharpFunc<string, FSharpFunc<string, Unit>> inner)
            {
                Inner = inner;
            }

            public override FSharpFunc<string, Unit> Invoke(string arg)
            {
                FSharpFunc<string, Unit> next = Inner.Invoke(arg);
                return new StringActionPartial(next);
            }
        }

        /// <summary>
        /// Outer step of a curried three-string action; each Invoke consumes one string, so the
        /// full chain runs Curried3, then Curried2, then Partial.
        /// </summary>
        [Serializable]
        internal sealed class StringActionCurried3 : FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>> Inner;

            [DebuggerNonUserCode]
            internal StringActionCurried3(FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>> inner)
            {
                Inner = inner;
            }

            public override FSharpFunc<string, FSharpFunc<string, Unit>> Invoke(string arg)
            {
                FSharpFunc<string, FSharpFunc<string, Unit>> next = Inner.Invoke(arg);
                return new StringActionCurried2(next);
            }
        }

        /// <summary>
        /// Picks the ActionSLR1 out of a triple and ignores the first two parts, whatever their
        /// types.
        /// </summary>
        [Serializable]
        internal sealed class TupleThirdSelector<T1, T2> : FSharpFunc<Tuple<T1, T2, ActionSLR1>, ActionSLR1>
        {
            [DebuggerNonUserCode]
            internal TupleThirdSelector()
            {
            }

            public override ActionSLR1 Invoke(Tuple<T1, T2, ActionSLR1> tupledArg)
            {
                return tupledArg.Item3;
            }

            /// <summary>
            /// One instance per pair of type arguments, shared by every caller using those types.
            /// </summary>
            internal static readonly TupleThirdSelector<T1, T2> Instance = new TupleThirdSelector<T1, T2>();
        }

        /// <summary>
        /// Last step of a curried two-int action; it forwards its argument unchanged.
        /// </summary>
        [Serializable]
        internal sealed class IntActionPartial : FSharpFunc<int, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, Unit> Inner;

            [DebuggerNonUserCode]
            internal IntActionPartial(FSharpFunc<int, Unit> inner)
            {
                Inner = inner;
            }

            public override Unit Invoke(int arg)
            {
                return Inner.Invoke(arg);
            }
        }

        /// <summary>
        /// Applies the first int and wraps what comes back so the second int goes through
        /// IntActionPartial.
        /// </summary>
        [Serializable]
        internal sealed class IntActionCurried2 : FSharpFunc<int, FSharpFunc<int, Unit>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<int, Unit>> Inner;

            [DebuggerNonUserCode]
            internal IntActionCurried2(FSharpFunc<int, FSharpFunc<int, Unit>> inner)
            {
                Inner = inner;
            }

            public override FSharpFunc<int, Unit> Invoke(int arg)
            {
                FSharpFunc<int, Unit> next = Inner.Invoke(arg);
                return new IntActionPartial(next);
            }
        }

        /// <summary>
        /// Writes one edge line to ostr for each (source, target) pair it is given; the writer is
        /// fixed when the object is built.
        /// </summary>
        [Serializable]
        internal sealed class EdgePrinter : FSharpFunc<Tuple<int, int>, Unit>
        {
            public TextWriter ostr;

            [DebuggerNonUserCode]
            internal EdgePrinter(TextWriter ostr)
            {
                this.ostr = ostr;
            }

            public override Unit Invoke(Tuple<int, int> tupledArg)
            {
                int source = tupledArg.Item1;
                int target = tupledArg.Item2;
                // The format string is parsed on every call, and it yields a function that takes
                // the two ints one at a time.
                FSharpFunc<int, FSharpFunc<int, Unit>> printer = PrintfModule.PrintFormatToTextWriter<FSharpFunc<int, FSharpFunc<int, Unit>>>(
                    ostr,
                    new PrintfFormat<FSharpFunc<int, FSharpFunc<int, Unit>>, TextWriter, Unit, Unit, Tuple<int, int>>("  N%d -> N%d\n"));
                // Feeds both numbers through the curried wrapper; the pair (2, 5) writes "  N2 ->
                // N5" followed by a newline.
                return FSharpFunc<int, int>.InvokeFast<Unit>(new IntActionCurried2(printer), source, target);
            }
        }

        /// <summary>
        /// Last step of the int-then-string action; it passes the string on unchanged.
        /// </summary>
        [Serializable]
        internal sealed class StringActionPartialTwo : FSharpFunc<string, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, Unit> Inner;

            [DebuggerNonUserCode]
            internal StringActionPartialTwo(FSharpFunc<string, Unit> inner)
            {
                Inner = inner;
            }

            public override Unit Invoke(string arg)
            {
                return Inner.Invoke(arg);
            }
        }

        /// <summary>
        /// Applies the int, then wraps the remaining string step.
        /// </summary>
        [Serializable]
        internal sealed class IntStringActionCurried : FSharpFunc<int, FSharpFunc<string, Unit>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<string, Unit>> Inner;

            [DebuggerNonUserCode]
            internal IntStringActionCurried(FSharpFunc<int, FSharpFunc<string, Unit>> inner)
            {
                Inner = inner;
            }

            public override FSharpFunc<string, Unit> Invoke(int arg)
            {
                FSharpFunc<string, Unit> next = Inner.Invoke(arg);
                return new StringActionPartialTwo(next);
            }
        }

        /// <summary>
        /// Writes one labelled node line to ostr per (node, symbol) pair; the label text comes from
        /// SymbolLabel.
        /// </summary>
        [Serializable]
        internal sealed class NodeLabelPrinter : FSharpFunc<Tuple<int, Symbol>, Unit>
        {
            public TextWriter ostr;

            [DebuggerNonUserCode]
            internal NodeLabelPrinter(TextWriter ostr)
            {
                this.ostr = ostr;
            }

            public override Unit Invoke(Tuple<int, Symbol> tupledArg)
            {
                int node = tupledArg.Item1;
                Symbol symbol = tupledArg.Item2;
                FSharpFunc<int, FSharpFunc<string, Unit>> printer = PrintfModule.PrintFormatToTextWriter<FSharpFunc<int, FSharpFunc<string, Unit>>>(
                    ostr,
                    new PrintfFormat<FSharpFunc<int, FSharpFunc<string, Unit>>, TextWriter, Unit, Unit, Tuple<int, string>>("  N%d [label=\"%s\"]\n"));
                // Node 3 writes "  N3 [label=\"...\"]", with SymbolLabel's result placed inside
                // the quotes as given.
                return FSharpFunc<int, string>.InvokeFast<Unit>(new IntStringActionCurried(printer), node, SymbolLabel(symbol));
            }
        }

        /// <summary>
        /// Last step of a curried two-string action; it forwards the string.
        /// </summary>
        [Serializable]
        internal sealed class StringActionPartialThree : FSharpFunc<string, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, Unit> Inner;

            [DebuggerNonUserCode]
            internal StringActionPartialThree(FSharpFunc<string, Unit> inner)
            {
                Inner = inner;
            }

            public override Unit Invoke(string arg)
            {
                return Inner.Invoke(arg);
            }
        }

        /// <summary>
        /// Applies the first string and wraps the result for the second.
        /// </summary>
        [Serializable]
        internal sealed class StringActionCurriedTwo : FSharpFunc<string, FSharpFunc<string, Unit>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, FSharpFunc<string, Unit>> Inner;

            [DebuggerNonUserCode]
            internal StringActionCurriedTwo(FSharpFunc<string, FSharpFunc<string, Unit>> inner)
            {
                Inner = inner;
            }

            public override FSharpFunc<string, Unit> Invoke(string arg)
            {
                FSharpFunc<string, Unit> next = Inner.Invoke(arg);
                return new StringActionPartialThree(next);
            }
        }

        /// <summary>
        /// Wraps ShowSymbol as a shared function value, so it can be passed wherever a
        /// Symbol-to-string function is expected.
        /// </summary>
        [Serializable]
        internal sealed class SymbolToText : FSharpFunc<Symbol, string>
        {
            [DebuggerNonUserCode]
            internal SymbolToText()
            {
            }

            public override string Invoke(Symbol s)
            {
                return ShowSymbol(s);
            }

            internal static readonly SymbolToText Instance = new SymbolToText();
        }

        /// <summary>
        /// Shows an empty string as the epsilon sign ϵ and returns any other input unchanged: ""
        /// becomes ϵ, "ab" stays "ab", and null is returned as null, since it does not equal "".
        /// </summary>
        [Serializable]
        internal sealed class EpsilonDisplay : FSharpFunc<string, string>
        {
            [DebuggerNonUserCode]
            internal EpsilonDisplay()
            {
            }

            public override string Invoke(string s)
            {
                if (string.Equals(s, ""))
                {
                    return "ϵ";
                }
                return s;
            }

            internal static readonly EpsilonDisplay Instance = new EpsilonDisplay();
        }

        /// <summary>
        /// Takes a tupled (element, set) pair and reports whether the element is in the set, using
        /// SetModule.Contains.
        /// </summary>
        [Serializable]
        internal sealed class SetContainsFunction<T> : FSharpFunc<Tuple<T, FSharpSet<T>>, bool>
        {
            [DebuggerNonUserCode]
            internal SetContainsFunction()
            {
            }

            public override bool Invoke(Tuple<T, FSharpSet<T>> tupledArg)
            {
                return SetModule.Contains<T>(tupledArg.Item1, tupledArg.Item2);
            }

            internal static readonly SetContainsFunction<T> Instance = new SetContainsFunction<T>();
        }

        [Serializable]
        internal sealed partial class ClosureHolder : FSharpFunc<string, Unit>
        {
            /// <summary>
            /// The string action this holder forwards to.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, Unit> Inner;
        }
    }
}
