/*
 * Wraps curried two-integer callbacks and small conversion steps as F# function objects so that F#
 * library code can call them. Each two-level class takes the first integer, applies its stored
 * target to it and wraps the returned one-argument function in a forwarding object. A call with
 * two integers therefore reaches the original target unchanged. The stateless converters are each
 * reached through a shared Instance: they parse a formula, wrap an expression in a next-step node,
 * insert a name, format a value with an "s" prefix, and re-key a formula-to-bool map by index.
 * AutomatonDotWriter holds one automaton and passes it to AutoSemi2Dot with whatever stream it is
 * given.
 */
namespace Cyvenia.TeachingTools
{
    using Cyvenia.Core;
    using static Cyvenia.Core.Expressions;
    using Cyvenia.Quartz;
    using Cyvenia.Analysis;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using Microsoft.FSharp.Collections;
    using Microsoft.FSharp.Core;

    public static partial class ModelCheckingInduction
    {
        internal sealed partial class IntCurryStageOne : FSharpFunc<int, FSharpFunc<int, Unit>>
        {
            /// <summary>
            /// Applies Target to first and wraps the partly applied result, so applying a and then
            /// b ends in Target(a)(b).
            /// </summary>
            public override FSharpFunc<int, Unit> Invoke(int first)
            {
                FSharpFunc<int, Unit> next = Target.Invoke(first);
                return new IntActionWrapper(next);
            }
        }

        /// <summary>
        /// Forwards each integer to Target and returns its result unchanged, adding no state or
        /// checks.
        /// </summary>
        [Serializable]
        internal sealed class IntActionWrapper : FSharpFunc<int, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, Unit> Target;

            internal IntActionWrapper(FSharpFunc<int, Unit> target)
            {
                this.Target = target;
            }

            public override Unit Invoke(int value)
            {
                return Target.Invoke(value);
            }
        }

        [Serializable]
        internal sealed class InclusionPrinter : FSharpFunc<int, FSharpFunc<int, Unit>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<int, Unit>> Target;

            internal InclusionPrinter(FSharpFunc<int, FSharpFunc<int, Unit>> target)
            {
                this.Target = target;
            }

            /// <summary>
            /// Same two-step application as IntCurryStageOne: Target(first) is wrapped in
            /// IntActionWrapper, which receives the second integer.
            /// </summary>
            public override FSharpFunc<int, Unit> Invoke(int first)
            {
                FSharpFunc<int, Unit> next = Target.Invoke(first);
                return new IntActionWrapper(next);
            }
        }

        /// <summary>
        /// Same forwarding behaviour as IntActionWrapper, as a separate type used by
        /// EqualityProofPrinter.
        /// </summary>
        [Serializable]
        internal sealed class IntActionHolder : FSharpFunc<int, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, Unit> Target;

            internal IntActionHolder(FSharpFunc<int, Unit> target)
            {
                this.Target = target;
            }

            public override Unit Invoke(int value)
            {
                return Target.Invoke(value);
            }
        }

        [Serializable]
        internal sealed class EqualityProofPrinter : FSharpFunc<int, FSharpFunc<int, Unit>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<int, Unit>> Target;

            internal EqualityProofPrinter(FSharpFunc<int, FSharpFunc<int, Unit>> target)
            {
                this.Target = target;
            }

            /// <summary>
            /// Applies Target to first and hands the resulting function to IntActionHolder for the
            /// second integer.
            /// </summary>
            public override FSharpFunc<int, Unit> Invoke(int first)
            {
                FSharpFunc<int, Unit> next = Target.Invoke(first);
                return new IntActionHolder(next);
            }
        }

        // Parse property formula
        [Serializable]
        internal sealed class PropLogicParser : FSharpFunc<string, BoolExpr>
        {
            internal PropLogicParser()
            {
            }

            public override BoolExpr Invoke(string s)
            {
                return Compiler.ParsePropLogicExpr(s);
            }

            /// <summary>
            /// Holds no state, so one shared object serves every caller.
            /// </summary>
            internal static readonly PropLogicParser Instance = new PropLogicParser();
        }

        [Serializable]
        internal sealed class BoolNextFunc : FSharpFunc<BoolExpr, BoolExpr>
        {
            internal BoolNextFunc()
            {
            }

            public override BoolExpr Invoke(BoolExpr item)
            {
                // Wraps item one level deep; applying this function twice to p gives
                // BoolNext(BoolNext(p)).
                return BoolExpr.NewBoolNext(item);
            }

            internal static readonly BoolNextFunc Instance = new BoolNextFunc();
        }

        [Serializable]
        internal sealed class NameInserter : FSharpFunc<string, int>
        {
            internal NameInserter()
            {
            }

            public override int Invoke(string s)
            {
                // Returns the integer that Names.InsertName gives back for s.
                return Names.InsertName(s);
            }

            internal static readonly NameInserter Instance = new NameInserter();
        }

        [Serializable]
        internal sealed class GenericToStringFunc<T> : FSharpFunc<T, string>
        {
            internal GenericToStringFunc()
            {
            }

            public override string Invoke(T i)
            {
                string text;
                object boxed = i;
                // IFormattable is tested first so numbers ignore the current culture; a double 1.5
                // gives "s1.5" even where the culture writes "1,5".
                if (boxed is IFormattable formattable)
                {
                    text = formattable.ToString(null, CultureInfo.InvariantCulture);
                }
                else if (boxed == null)
                {
                    text = "";
                }
                else
                {
                    text = i.ToString();
                }
                // The null-coalesce covers a ToString override that returns null, so the result
                // always starts with "s"; the int 7 gives "s7".
                return "s" + (text ?? "");
            }

            internal static readonly GenericToStringFunc<T> Instance = new GenericToStringFunc<T>();
        }

        [Serializable]
        internal sealed class AutomatonDotWriter : FSharpFunc<StreamWriter, Unit>
        {
            public Cyvenia.Analysis.Automata.AutomatonSemi<int> kripkeSemi;

            internal AutomatonDotWriter(Cyvenia.Analysis.Automata.AutomatonSemi<int> kripkeSemi)
            {
                this.kripkeSemi = kripkeSemi;
            }

            public override Unit Invoke(StreamWriter writer)
            {
                Cyvenia.Analysis.Automata.AutoSemi2Dot<int>(writer, ModelCheckingInduction.GetStringFormatter<int>(), kripkeSemi);
                // F# represents unit as null, so returning null satisfies the Unit result.
                return null;
            }
        }

        [Serializable]
        internal sealed class BoolMapToIndexMap : FSharpFunc<FSharpMap<BoolExpr, bool>, FSharpMap<int, bool>>
        {
            internal BoolMapToIndexMap()
            {
            }

            public override FSharpMap<int, bool> Invoke(FSharpMap<BoolExpr, bool> m)
            {
                // An empty input map gives an empty output map.
                List<Tuple<int, bool>> pairs = new List<Tuple<int, bool>>();
                // MapModule.ToList yields the entries in ascending key order.
                foreach (Tuple<BoolExpr, bool> entry in MapModule.ToList<BoolExpr, bool>(m))
                {
                    pairs.Add(new Tuple<int, bool>(Cyvenia.Analysis.BDD.BoolExpr2Index[entry.Item1], entry.Item2));
                }
                // Map.ofList keeps the last binding for a repeated key. If two formulas share one
                // index, the formula later in key order decides the bool.
                return MapModule.OfList<int, bool>(ListModule.OfSeq<Tuple<int, bool>>(pairs));
            }

            internal static readonly BoolMapToIndexMap Instance = new BoolMapToIndexMap();
        }
    }
}
