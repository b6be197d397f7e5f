/*
 * Supplies small F#-callable function objects that the circuit synthesis code passes around as
 * first-class values. The Boolean helpers turn a bool into a constant expression, negate a bool,
 * or emit an XOR gate through AddNewGate. The closures each capture a ParPrefix scan routine once
 * and forward every call, with two bit lists and, for addition, an optional carry-in, to
 * CircNatAddCLA or CircNatMulDadda. Each helper class keeps one shared static Instance, while each
 * closure carries only its own captured ParPrefix.
 */
using System;
using System.Collections.Generic;
using static Cyvenia.Core.Expressions;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Cyvenia.Transform
{
    using Nat = FSharpList<BoolExpr>;
    using ParPrefix = FSharpFunc<FSharpFunc<Tuple<Tuple<BoolExpr, BoolExpr>, Tuple<BoolExpr, BoolExpr>>, Tuple<BoolExpr, BoolExpr>>, FSharpFunc<FSharpList<Tuple<BoolExpr, BoolExpr>>, IEnumerable<Tuple<BoolExpr, BoolExpr>>>>;

    public static partial class CircuitSynthesis
    {
        // ====================================================================
        // Boolean helpers
        // ====================================================================

        internal sealed partial class BoolToConstFunc : FSharpFunc<bool, BoolExpr>
        {
            /// <summary>
            /// Wraps the bool in a constant expression node, so true and false can be used directly
            /// as circuit values.
            /// </summary>
            public override BoolExpr Invoke(bool Item) => BoolExpr.NewBoolConst(Item);

            /// <summary>
            /// One shared instance is enough because the function holds no state between calls.
            /// </summary>
            internal static readonly BoolToConstFunc Instance = new BoolToConstFunc();
        }

        [Serializable]
        internal sealed class NotFunc : FSharpFunc<bool, bool>
        {
            internal NotFunc() { }

            public override bool Invoke(bool x) => !x;

            /// <summary>
            /// Shared because negation needs no state, so callers never need to allocate their own.
            /// </summary>
            internal static readonly NotFunc Instance = new NotFunc();
        }

        [Serializable]
        internal sealed class BoolConstMaker : FSharpFunc<bool, BoolExpr>
        {
            internal BoolConstMaker() { }

            /// <summary>
            /// Same mapping as BoolToConstFunc: a bool becomes a constant expression through
            /// BoolExpr.NewBoolConst.
            /// </summary>
            public override BoolExpr Invoke(bool Item) => BoolExpr.NewBoolConst(Item);

            internal static readonly BoolConstMaker Instance = new BoolConstMaker();
        }

        [Serializable]
        internal sealed class XorGateFunc : FSharpFunc<Tuple<BoolExpr, BoolExpr>, BoolExpr>
        {
            internal XorGateFunc() { }

            public override BoolExpr Invoke(Tuple<BoolExpr, BoolExpr> tupledArg)
            {
                BoolExpr a = tupledArg.Item1;
                BoolExpr b = tupledArg.Item2;
                // The pair is unpacked and turned into one XOR gate over both inputs; AddNewGate
                // returns an indexable result, and only its first element is what this function
                // yields.
                return AddNewGate(CircuitGate.NewXOR(a, b))[0];
            }

            internal static readonly XorGateFunc Instance = new XorGateFunc();
        }

        // ====================================================================
        // Parallel Prefix Computation
        // ====================================================================

        [Serializable]
        internal sealed class ClaAddClosure : OptimizedClosures.FSharpFunc<Nat, Nat, FSharpOption<BoolExpr>, Nat>
        {
            /// <summary>
            /// The prefix-scan routine takes an operator that merges two (BoolExpr, BoolExpr) pairs
            /// into one, then maps a list of pairs to a sequence of pairs; it is fixed at
            /// construction and reused on every call.
            /// </summary>
            public ParPrefix parPrefix;

            internal ClaAddClosure(ParPrefix parPrefix)
            {
                this.parPrefix = parPrefix;
            }

            /// <summary>
            /// Forwards both bit lists and the optional carry-in unchanged to CircNatAddCLA with
            /// the captured scan; as an optimized three-argument closure, F# callers can apply all
            /// arguments at once without building partial functions.
            /// </summary>
            public override Nat Invoke(Nat x1, Nat x2, FSharpOption<BoolExpr> cIn)
                => CircNatAddCLA<IEnumerable<Tuple<BoolExpr, BoolExpr>>, BoolExpr>(parPrefix, x1, x2, cIn);
        }

        [Serializable]
        internal sealed class ClaAddWithCarryClosure : OptimizedClosures.FSharpFunc<Nat, Nat, FSharpOption<BoolExpr>, Nat>
        {
            public ParPrefix parPrefix;

            internal ClaAddWithCarryClosure(ParPrefix parPrefix)
            {
                this.parPrefix = parPrefix;
            }

            /// <summary>
            /// Same forwarding as ClaAddClosure; the carry-in option is passed through as is, with
            /// None meaning no carry-in value is given.
            /// </summary>
            public override Nat Invoke(Nat x1, Nat x2, FSharpOption<BoolExpr> cIn)
                => CircNatAddCLA<IEnumerable<Tuple<BoolExpr, BoolExpr>>, BoolExpr>(parPrefix, x1, x2, cIn);
        }

        [Serializable]
        internal sealed class ClaAddPrefixClosure : OptimizedClosures.FSharpFunc<Nat, Nat, FSharpOption<BoolExpr>, Nat>
        {
            public ParPrefix parPrefix;

            internal ClaAddPrefixClosure(ParPrefix parPrefix)
            {
                this.parPrefix = parPrefix;
            }

            /// <summary>
            /// Same forwarding to CircNatAddCLA as the other addition closures, with the captured
            /// scan as the first argument.
            /// </summary>
            public override Nat Invoke(Nat x1, Nat x2, FSharpOption<BoolExpr> cIn)
                => CircNatAddCLA<IEnumerable<Tuple<BoolExpr, BoolExpr>>, BoolExpr>(parPrefix, x1, x2, cIn);
        }

        [Serializable]
        internal sealed class DaddaMulClosure : OptimizedClosures.FSharpFunc<Nat, Nat, Nat>
        {
            public ParPrefix parPrefix;

            internal DaddaMulClosure(ParPrefix parPrefix)
            {
                this.parPrefix = parPrefix;
            }

            /// <summary>
            /// Forwards the two bit lists and the captured scan to CircNatMulDadda; there is no
            /// carry-in, so this is a two-argument closure.
            /// </summary>
            public override Nat Invoke(Nat x1, Nat x2)
                => CircNatMulDadda<IEnumerable<Tuple<BoolExpr, BoolExpr>>, BoolExpr>(parPrefix, x1, x2);
        }

        [Serializable]
        internal sealed class ClaAddTupledClosure : OptimizedClosures.FSharpFunc<Nat, Nat, FSharpOption<BoolExpr>, Nat>
        {
            public ParPrefix parPrefix;

            internal ClaAddTupledClosure(ParPrefix parPrefix)
            {
                this.parPrefix = parPrefix;
            }

            /// <summary>
            /// Takes the three arguments together and passes them on to CircNatAddCLA unchanged.
            /// </summary>
            public override Nat Invoke(Nat x1, Nat x2, FSharpOption<BoolExpr> cIn)
                => CircNatAddCLA<IEnumerable<Tuple<BoolExpr, BoolExpr>>, BoolExpr>(parPrefix, x1, x2, cIn);
        }

        [Serializable]
        internal sealed class ClaAddSumClosure : OptimizedClosures.FSharpFunc<Nat, Nat, FSharpOption<BoolExpr>, Nat>
        {
            public ParPrefix parPrefix;

            internal ClaAddSumClosure(ParPrefix parPrefix)
            {
                this.parPrefix = parPrefix;
            }

            /// <summary>
            /// Forwards the two bit lists and optional carry-in to CircNatAddCLA using the same
            /// captured scan.
            /// </summary>
            public override Nat Invoke(Nat x1, Nat x2, FSharpOption<BoolExpr> cIn)
                => CircNatAddCLA<IEnumerable<Tuple<BoolExpr, BoolExpr>>, BoolExpr>(parPrefix, x1, x2, cIn);
        }
    }
}
