/*
 * Closure objects that build past-time temporal formulas and rename transition equations, plus
 * static state for caching constraints. Each Past… class wraps one or two functions from SpecExpr
 * to SpecExpr and, when invoked, puts their results into a single past-time node. The FixedLeft
 * classes keep a ready-made left operand and apply only the right-hand function. The Func classes
 * apply both functions to the same argument. TransEquRenamer and IndexMapper read shared reference
 * cells on each call, so whatever map a cell holds at invocation time is the one used.
 */
using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Cyvenia.Analysis;
using Expr = Cyvenia.Core.Expressions.Expr;
using BoolExpr = Cyvenia.Core.Expressions.BoolExpr;
using SpecExpr = Cyvenia.Core.Specifications.SpecExpr;
using TransEqu = Cyvenia.Core.Specifications.TransEqu;
using QName = Cyvenia.Core.Names.QName;

namespace Cyvenia.Analysis
{
    public static partial class TemporalLogic
    {
        /// <summary>
        /// Lifts a formula builder under a past-eventual operator: for a builder f, invoking on x
        /// yields PastEventual(f(x)).
        /// </summary>
        [Serializable]
        internal sealed class PastEventualFunc : FSharpFunc<SpecExpr, SpecExpr>
        {
            public FSharpFunc<SpecExpr, SpecExpr> phif;

            internal PastEventualFunc(FSharpFunc<SpecExpr, SpecExpr> phif)
            {
                this.phif = phif;
            }

            public override SpecExpr Invoke(SpecExpr x)
            {
                // The wrapped builder runs first, and the node is created around whatever it
                // returns.
                return SpecExpr.NewPastEventual(phif.Invoke(x));
            }
        }

        /// <summary>
        /// For a fixed left formula L and builder g, invoking on x yields PastStrongUntil(L, g(x));
        /// L is shared unchanged by every result.
        /// </summary>
        [Serializable]
        internal sealed class PastStrongUntilFixedLeft : FSharpFunc<SpecExpr, SpecExpr>
        {
            public SpecExpr LeftFormula;
            public FSharpFunc<SpecExpr, SpecExpr> psif;

            internal PastStrongUntilFixedLeft(SpecExpr leftFormula, FSharpFunc<SpecExpr, SpecExpr> psif)
            {
                this.LeftFormula = leftFormula;
                this.psif = psif;
            }

            public override SpecExpr Invoke(SpecExpr x)
            {
                // Only the right operand depends on the argument; the left is the stored formula.
                return SpecExpr.NewPastStrongUntil(new Tuple<SpecExpr, SpecExpr>(LeftFormula, psif.Invoke(x)));
            }
        }

        /// <summary>
        /// Both operands depend on the argument: with builders f and g, invoking on x yields
        /// PastStrongUntil(f(x), g(x)).
        /// </summary>
        [Serializable]
        internal sealed class PastStrongUntilFunc : FSharpFunc<SpecExpr, SpecExpr>
        {
            public FSharpFunc<SpecExpr, SpecExpr> phif;
            public FSharpFunc<SpecExpr, SpecExpr> psif;

            internal PastStrongUntilFunc(FSharpFunc<SpecExpr, SpecExpr> phif, FSharpFunc<SpecExpr, SpecExpr> psif)
            {
                this.phif = phif;
                this.psif = psif;
            }

            public override SpecExpr Invoke(SpecExpr x)
            {
                // Both builders receive the same x, so the two sides are built from one input.
                return SpecExpr.NewPastStrongUntil(new Tuple<SpecExpr, SpecExpr>(phif.Invoke(x), psif.Invoke(x)));
            }
        }

        /// <summary>
        /// Same shape as the strong-until fixed-left closure, but it produces a PastWeakUntil node,
        /// giving (L, g(x)).
        /// </summary>
        [Serializable]
        internal sealed class PastWeakUntilFixedLeft : FSharpFunc<SpecExpr, SpecExpr>
        {
            public SpecExpr LeftFormula;
            public FSharpFunc<SpecExpr, SpecExpr> psif;

            internal PastWeakUntilFixedLeft(SpecExpr leftFormula, FSharpFunc<SpecExpr, SpecExpr> psif)
            {
                this.LeftFormula = leftFormula;
                this.psif = psif;
            }

            public override SpecExpr Invoke(SpecExpr x)
            {
                return SpecExpr.NewPastWeakUntil(new Tuple<SpecExpr, SpecExpr>(LeftFormula, psif.Invoke(x)));
            }
        }

        /// <summary>
        /// Weak-until counterpart of the two-builder closure, producing PastWeakUntil(f(x), g(x)).
        /// </summary>
        [Serializable]
        internal sealed class PastWeakUntilFunc : FSharpFunc<SpecExpr, SpecExpr>
        {
            public FSharpFunc<SpecExpr, SpecExpr> phif;
            public FSharpFunc<SpecExpr, SpecExpr> psif;

            internal PastWeakUntilFunc(FSharpFunc<SpecExpr, SpecExpr> phif, FSharpFunc<SpecExpr, SpecExpr> psif)
            {
                this.phif = phif;
                this.psif = psif;
            }

            public override SpecExpr Invoke(SpecExpr x)
            {
                return SpecExpr.NewPastWeakUntil(new Tuple<SpecExpr, SpecExpr>(phif.Invoke(x), psif.Invoke(x)));
            }
        }

        /// <summary>
        /// Produces PastStrongBefore(L, g(x)) from a fixed left formula L and a right-hand builder
        /// g.
        /// </summary>
        [Serializable]
        internal sealed class PastStrongBeforeFixedLeft : FSharpFunc<SpecExpr, SpecExpr>
        {
            public SpecExpr LeftFormula;
            public FSharpFunc<SpecExpr, SpecExpr> psif;

            internal PastStrongBeforeFixedLeft(SpecExpr leftFormula, FSharpFunc<SpecExpr, SpecExpr> psif)
            {
                this.LeftFormula = leftFormula;
                this.psif = psif;
            }

            public override SpecExpr Invoke(SpecExpr x)
            {
                return SpecExpr.NewPastStrongBefore(new Tuple<SpecExpr, SpecExpr>(LeftFormula, psif.Invoke(x)));
            }
        }

        /// <summary>
        /// Produces PastStrongBefore(f(x), g(x)), applying both builders to the same argument.
        /// </summary>
        [Serializable]
        internal sealed class PastStrongBeforeFunc : FSharpFunc<SpecExpr, SpecExpr>
        {
            public FSharpFunc<SpecExpr, SpecExpr> phif;
            public FSharpFunc<SpecExpr, SpecExpr> psif;

            internal PastStrongBeforeFunc(FSharpFunc<SpecExpr, SpecExpr> phif, FSharpFunc<SpecExpr, SpecExpr> psif)
            {
                this.phif = phif;
                this.psif = psif;
            }

            public override SpecExpr Invoke(SpecExpr x)
            {
                return SpecExpr.NewPastStrongBefore(new Tuple<SpecExpr, SpecExpr>(phif.Invoke(x), psif.Invoke(x)));
            }
        }

        /// <summary>
        /// Produces PastWeakBefore(L, g(x)), keeping L fixed across calls.
        /// </summary>
        [Serializable]
        internal sealed class PastWeakBeforeFixedLeft : FSharpFunc<SpecExpr, SpecExpr>
        {
            public SpecExpr LeftFormula;
            public FSharpFunc<SpecExpr, SpecExpr> psif;

            internal PastWeakBeforeFixedLeft(SpecExpr leftFormula, FSharpFunc<SpecExpr, SpecExpr> psif)
            {
                this.LeftFormula = leftFormula;
                this.psif = psif;
            }

            public override SpecExpr Invoke(SpecExpr x)
            {
                return SpecExpr.NewPastWeakBefore(new Tuple<SpecExpr, SpecExpr>(LeftFormula, psif.Invoke(x)));
            }
        }

        /// <summary>
        /// Produces PastWeakBefore(f(x), g(x)) from two builders.
        /// </summary>
        [Serializable]
        internal sealed class PastWeakBeforeFunc : FSharpFunc<SpecExpr, SpecExpr>
        {
            public FSharpFunc<SpecExpr, SpecExpr> phif;
            public FSharpFunc<SpecExpr, SpecExpr> psif;

            internal PastWeakBeforeFunc(FSharpFunc<SpecExpr, SpecExpr> phif, FSharpFunc<SpecExpr, SpecExpr> psif)
            {
                this.phif = phif;
                this.psif = psif;
            }

            public override SpecExpr Invoke(SpecExpr x)
            {
                return SpecExpr.NewPastWeakBefore(new Tuple<SpecExpr, SpecExpr>(phif.Invoke(x), psif.Invoke(x)));
            }
        }

        /// <summary>
        /// Rewrites a transition equation into a new one. The state index is looked up in the index
        /// map, the initial value is kept, and the right-hand side has substitution applied.
        /// </summary>
        [Serializable]
        internal sealed class TransEquRenamer : FSharpFunc<TransEqu, TransEqu>
        {
            /// <summary>
            /// These are reference cells rather than plain maps, so code holding the same cell can
            /// swap in new maps and later calls will see them.
            /// </summary>
            public FSharpRef<FSharpMap<int, int>> idxMap;
            public FSharpRef<FSharpMap<QName, Expr>> rhoExpr;

            internal TransEquRenamer(FSharpRef<FSharpMap<int, int>> idxMap, FSharpRef<FSharpMap<QName, Expr>> rhoExpr)
            {
                this.idxMap = idxMap;
                this.rhoExpr = rhoExpr;
            }

            public override TransEqu Invoke(TransEqu teq)
            {
                // If the index map holds 3→7, an equation on state variable 3 becomes one on 7.
                // The map indexer throws KeyNotFoundException when stateVar has no entry.
                return new TransEqu(idxMap.contents[teq.stateVar], teq.initValue, Cyvenia.Core.Expressions.SubstBool(rhoExpr.contents, teq.rhs));
            }
        }

        /// <summary>
        /// Exposes the shared index map as a plain int-to-int function, reading the cell's current
        /// contents on every call.
        /// </summary>
        [Serializable]
        internal sealed class IndexMapper : FSharpFunc<int, int>
        {
            public FSharpRef<FSharpMap<int, int>> idxMap;

            internal IndexMapper(FSharpRef<FSharpMap<int, int>> idxMap)
            {
                this.idxMap = idxMap;
            }

            public override int Invoke(int i)
            {
                // Throws KeyNotFoundException for an index with no entry; it never falls back to
                // the input value.
                return idxMap.contents[i];
            }
        }
    }
}

namespace App.Configuration
{
    /// <summary>
    /// Process-wide mutable static state with no locking. Every reader and writer shares these
    /// single values.
    /// </summary>
    internal static class TemporalCache
    {
        /// <summary>
        /// Counter starting at 0.
        /// </summary>
        internal static int NextId = 0;

        /// <summary>
        /// Starts empty and maps each formula to a list of constraint tuples. Because F# maps are
        /// immutable, updates must assign a new map to this field.
        /// </summary>
        internal static FSharpMap<SpecExpr, FSharpList<Tuple<bool, int, BoolExpr, BoolExpr, BoolExpr, TemporalLogic.ConstraintType>>> ConstraintsByFormula =
            MapModule.Empty<SpecExpr, FSharpList<Tuple<bool, int, BoolExpr, BoolExpr, BoolExpr, TemporalLogic.ConstraintType>>>();

        /// <summary>
        /// A set keyed by (int, BoolExpr) pairs, so adding a pair that is already present leaves it
        /// unchanged.
        /// </summary>
        internal static FSharpSet<Tuple<int, BoolExpr>> PendingStates = SetModule.Empty<Tuple<int, BoolExpr>>();

        /// <summary>
        /// Not explicitly initialised, so it begins at 0.
        /// </summary>
        internal static int Version;
    }
}
