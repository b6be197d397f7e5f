/*
 * Builds curried F# function objects over BoolExpr. Each one takes a single argument, applies its
 * wrapped function to it at once, and wraps the partial result in the next class of a fixed chain,
 * which ends in an action returning Unit. IntPrefixedPairHolder passes through
 * BoolExprTripleClosure and BoolExprPairClosure to BoolExprActionClosure, and IntPrefixedPairCache
 * follows the same route through the Holder classes. IntPrefixedQuadClosure takes an int and then
 * four BoolExpr values, passing through IntPrefixedTripleClosure and the Cache classes, and
 * BoolExprPairAlias ends in BoolExprActionAlias. Applying an outermost object to all of its
 * arguments in order has the same effect as applying the wrapped function to them, because every
 * step forwards its argument rather than storing it. Instances share no state, and each one holds
 * only the function it was built with.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Core;
using static Cyvenia.Core.Expressions;

namespace Cyvenia.Transform
{
    public static partial class CircuitSynthesis
    {
        internal sealed partial class IndexedBoolExprTripleAction : FSharpFunc<int, FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>>>>
        {
            /// <summary>
            /// Keeps the caller's curried action, which takes an int and then three BoolExpr
            /// values, without a null check, so a null here only fails when Invoke first
            /// dereferences it.
            /// </summary>
            [DebuggerNonUserCode]
            internal IndexedBoolExprTripleAction(FSharpFunc<int, FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>>>> indexedTripleAction)
            {
                this.IndexedTripleAction = indexedTripleAction;
            }
            /// <summary>
            /// Applies the stored action to the index immediately and hands the remaining
            /// three-argument function to BoolExprPairWrapper, so the int is consumed here and is
            /// not kept.
            /// </summary>
            public override FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>>> Invoke(int index)
            {
                FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>>> fSharpFunc = this.IndexedTripleAction.Invoke(index);
                return new CircuitSynthesis.BoolExprPairWrapper(fSharpFunc);
            }
        }

        /// <summary>
        /// Last link of the Closure chain: it takes one BoolExpr and forwards it to boolAction,
        /// returning that call's Unit, so a full application finishes its work here.
        /// </summary>
        [Serializable]
        internal sealed class BoolExprActionClosure : FSharpFunc<BoolExpr, Unit>
        {
            /// <summary>
            /// Holds the partial result produced by BoolExprPairClosure and is hidden from debugger
            /// variable views. Because the field is public and writable, replacing it changes what
            /// later Invoke calls run on this instance only.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<BoolExpr, Unit> boolAction;
            [DebuggerNonUserCode]
            internal BoolExprActionClosure(FSharpFunc<BoolExpr, Unit> boolAction)
            {
                this.boolAction = boolAction;
            }
            public override Unit Invoke(BoolExpr expr)
            {
                return this.boolAction.Invoke(expr);
            }
        }

        /// <summary>
        /// Middle link of the Closure chain: it applies boolPairAction to the first of two BoolExpr
        /// values and returns a new BoolExprActionClosure around the result, so every call
        /// allocates one object.
        /// </summary>
        [Serializable]
        internal sealed class BoolExprPairClosure : FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>> boolPairAction;
            /// <summary>
            /// Stores the function unchecked; a null is only detected when Invoke dereferences it.
            /// </summary>
            [DebuggerNonUserCode]
            internal BoolExprPairClosure(FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>> boolPairAction)
            {
                this.boolPairAction = boolPairAction;
            }
            public override FSharpFunc<BoolExpr, Unit> Invoke(BoolExpr expr)
            {
                FSharpFunc<BoolExpr, Unit> fSharpFunc = this.boolPairAction.Invoke(expr);
                return new CircuitSynthesis.BoolExprActionClosure(fSharpFunc);
            }
        }

        /// <summary>
        /// Takes the first of three BoolExpr values. For example, with t = new
        /// BoolExprTripleClosure(f), the call t.Invoke(a).Invoke(b).Invoke(c) runs f.Invoke(a),
        /// then .Invoke(b), then .Invoke(c), each at the moment its own argument arrives.
        /// </summary>
        [Serializable]
        internal sealed class BoolExprTripleClosure : FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>>> boolTripleAction;
            [DebuggerNonUserCode]
            internal BoolExprTripleClosure(FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>>> boolTripleAction)
            {
                this.boolTripleAction = boolTripleAction;
            }
            public override FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>> Invoke(BoolExpr expr)
            {
                FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>> fSharpFunc = this.boolTripleAction.Invoke(expr);
                return new CircuitSynthesis.BoolExprPairClosure(fSharpFunc);
            }
        }

        /// <summary>
        /// Entry of the Closure chain for an action that takes an int first. Invoke(3) calls
        /// curriedIntPair.Invoke(3) at once, so any work the wrapped function does on receiving the
        /// int happens here rather than when the last BoolExpr is supplied.
        /// </summary>
        [Serializable]
        internal sealed class IntPrefixedPairHolder : FSharpFunc<int, FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>>>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>>>> curriedIntPair;
            [DebuggerNonUserCode]
            internal IntPrefixedPairHolder(FSharpFunc<int, FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>>>> curriedIntPair)
            {
                this.curriedIntPair = curriedIntPair;
            }
            /// <summary>
            /// The returned BoolExprTripleClosure can be invoked many times with different BoolExpr
            /// values, and every call reuses the single partial result computed for this index.
            /// </summary>
            public override FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>>> Invoke(int index)
            {
                FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>>> fSharpFunc = this.curriedIntPair.Invoke(index);
                return new CircuitSynthesis.BoolExprTripleClosure(fSharpFunc);
            }
        }

        /// <summary>
        /// Last link of the Holder chain: it forwards one BoolExpr to boolAction and returns its
        /// Unit.
        /// </summary>
        [Serializable]
        internal sealed class BoolExprActionHolder : FSharpFunc<BoolExpr, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<BoolExpr, Unit> boolAction;
            [DebuggerNonUserCode]
            internal BoolExprActionHolder(FSharpFunc<BoolExpr, Unit> boolAction)
            {
                this.boolAction = boolAction;
            }
            public override Unit Invoke(BoolExpr expr)
            {
                return this.boolAction.Invoke(expr);
            }
        }

        /// <summary>
        /// Applies boolPairAction to one BoolExpr and wraps the remainder in BoolExprActionHolder,
        /// so the next argument completes the call.
        /// </summary>
        [Serializable]
        internal sealed class BoolExprPairHolder : FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>> boolPairAction;
            [DebuggerNonUserCode]
            internal BoolExprPairHolder(FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>> boolPairAction)
            {
                this.boolPairAction = boolPairAction;
            }
            public override FSharpFunc<BoolExpr, Unit> Invoke(BoolExpr expr)
            {
                FSharpFunc<BoolExpr, Unit> fSharpFunc = this.boolPairAction.Invoke(expr);
                return new CircuitSynthesis.BoolExprActionHolder(fSharpFunc);
            }
        }

        /// <summary>
        /// Consumes the first of three BoolExpr values and passes the two-argument remainder to
        /// BoolExprPairHolder.
        /// </summary>
        [Serializable]
        internal sealed class BoolExprTripleHolder : FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>>> boolTripleAction;
            [DebuggerNonUserCode]
            internal BoolExprTripleHolder(FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>>> boolTripleAction)
            {
                this.boolTripleAction = boolTripleAction;
            }
            public override FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>> Invoke(BoolExpr expr)
            {
                FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>> fSharpFunc = this.boolTripleAction.Invoke(expr);
                return new CircuitSynthesis.BoolExprPairHolder(fSharpFunc);
            }
        }

        /// <summary>
        /// Entry of the Holder chain. It has the same shape as IntPrefixedPairHolder, but the
        /// partial result goes to BoolExprTripleHolder, so the two chains give the same results and
        /// differ only in the concrete types they create.
        /// </summary>
        [Serializable]
        internal sealed class IntPrefixedPairCache : FSharpFunc<int, FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>>>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>>>> curriedIntPair;
            [DebuggerNonUserCode]
            internal IntPrefixedPairCache(FSharpFunc<int, FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>>>> curriedIntPair)
            {
                this.curriedIntPair = curriedIntPair;
            }
            public override FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>>> Invoke(int index)
            {
                FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>>> fSharpFunc = this.curriedIntPair.Invoke(index);
                return new CircuitSynthesis.BoolExprTripleHolder(fSharpFunc);
            }
        }

        /// <summary>
        /// Last link of the Cache chain. It keeps only the function it forwards to and does not
        /// record earlier arguments or results, so every Invoke calls boolAction again.
        /// </summary>
        [Serializable]
        internal sealed class BoolExprActionCache : FSharpFunc<BoolExpr, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<BoolExpr, Unit> boolAction;
            [DebuggerNonUserCode]
            internal BoolExprActionCache(FSharpFunc<BoolExpr, Unit> boolAction)
            {
                this.boolAction = boolAction;
            }
            public override Unit Invoke(BoolExpr expr)
            {
                return this.boolAction.Invoke(expr);
            }
        }

        /// <summary>
        /// Applies boolPairAction to one BoolExpr and returns a new BoolExprActionCache, so calling
        /// it twice with the same expression runs the wrapped function twice.
        /// </summary>
        [Serializable]
        internal sealed class BoolExprPairCache : FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>> boolPairAction;
            [DebuggerNonUserCode]
            internal BoolExprPairCache(FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>> boolPairAction)
            {
                this.boolPairAction = boolPairAction;
            }
            public override FSharpFunc<BoolExpr, Unit> Invoke(BoolExpr expr)
            {
                FSharpFunc<BoolExpr, Unit> fSharpFunc = this.boolPairAction.Invoke(expr);
                return new CircuitSynthesis.BoolExprActionCache(fSharpFunc);
            }
        }

        /// <summary>
        /// Consumes the first of three BoolExpr values and passes the two-argument remainder to
        /// BoolExprPairCache.
        /// </summary>
        [Serializable]
        internal sealed class BoolExprTripleCache : FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>>> boolTripleAction;
            [DebuggerNonUserCode]
            internal BoolExprTripleCache(FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>>> boolTripleAction)
            {
                this.boolTripleAction = boolTripleAction;
            }
            public override FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>> Invoke(BoolExpr expr)
            {
                FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>> fSharpFunc = this.boolTripleAction.Invoke(expr);
                return new CircuitSynthesis.BoolExprPairCache(fSharpFunc);
            }
        }

        /// <summary>
        /// Step after IntPrefixedQuadClosure: it receives the first of four BoolExpr values and
        /// passes the three-argument remainder to BoolExprTripleCache.
        /// </summary>
        [Serializable]
        internal sealed class IntPrefixedTripleClosure : FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>>>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>>>> curriedBoolTriple;
            [DebuggerNonUserCode]
            internal IntPrefixedTripleClosure(FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>>>> curriedBoolTriple)
            {
                this.curriedBoolTriple = curriedBoolTriple;
            }
            public override FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>>> Invoke(BoolExpr expr)
            {
                FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>>> fSharpFunc = this.curriedBoolTriple.Invoke(expr);
                return new CircuitSynthesis.BoolExprTripleCache(fSharpFunc);
            }
        }

        /// <summary>
        /// Entry for a five-argument action that takes one int and then four BoolExpr values.
        /// Tracing q.Invoke(2).Invoke(a).Invoke(b).Invoke(c).Invoke(d): 2 goes to curriedIntQuad, a
        /// to IntPrefixedTripleClosure, b to BoolExprTripleCache, c to BoolExprPairCache and d to
        /// BoolExprActionCache, which returns the Unit produced.
        /// </summary>
        [Serializable]
        internal sealed class IntPrefixedQuadClosure : FSharpFunc<int, FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>>>>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>>>>> curriedIntQuad;
            [DebuggerNonUserCode]
            internal IntPrefixedQuadClosure(FSharpFunc<int, FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>>>>> curriedIntQuad)
            {
                this.curriedIntQuad = curriedIntQuad;
            }
            /// <summary>
            /// The int is applied exactly once per call here, and the four-argument remainder is
            /// not cached between calls.
            /// </summary>
            public override FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>>>> Invoke(int index)
            {
                FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>>>> fSharpFunc = this.curriedIntQuad.Invoke(index);
                return new CircuitSynthesis.IntPrefixedTripleClosure(fSharpFunc);
            }
        }

        /// <summary>
        /// Last link of the Alias chain: it forwards one BoolExpr to boolAction and returns its
        /// Unit.
        /// </summary>
        [Serializable]
        internal sealed class BoolExprActionAlias : FSharpFunc<BoolExpr, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<BoolExpr, Unit> boolAction;
            [DebuggerNonUserCode]
            internal BoolExprActionAlias(FSharpFunc<BoolExpr, Unit> boolAction)
            {
                this.boolAction = boolAction;
            }
            public override Unit Invoke(BoolExpr expr)
            {
                return this.boolAction.Invoke(expr);
            }
        }

        /// <summary>
        /// Applies boolPairAction to the first BoolExpr and wraps the remainder in
        /// BoolExprActionAlias. Any exception from the wrapped function propagates at this step,
        /// before any wrapper is created.
        /// </summary>
        [Serializable]
        internal sealed class BoolExprPairAlias : FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>> boolPairAction;
            [DebuggerNonUserCode]
            internal BoolExprPairAlias(FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>> boolPairAction)
            {
                this.boolPairAction = boolPairAction;
            }
            public override FSharpFunc<BoolExpr, Unit> Invoke(BoolExpr expr)
            {
                FSharpFunc<BoolExpr, Unit> fSharpFunc = this.boolPairAction.Invoke(expr);
                return new CircuitSynthesis.BoolExprActionAlias(fSharpFunc);
            }
        }

        [Serializable]
        internal sealed partial class BoolCurry3First : FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>>>
        {
            /// <summary>
            /// Three-argument curried action given to the constructor and stored unchecked; it is
            /// public and hidden from debugger views like the fields of the other classes.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>>> Inner;
            [DebuggerNonUserCode]
            internal BoolCurry3First(FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>>> inner)
            {
                this.Inner = inner;
            }
        }
    }
}
