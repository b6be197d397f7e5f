/*
 * Supplies function objects, written as F# closure classes, that the transition-relation closure
 * code passes to F# collection and higher-order routines. Two stateless singletons map a boolean
 * expression either to its next-step wrapper or to an int BDD handle, and two predicates test an
 * int or an int pair. The four factory classes are curried. Invoking a factory with a state set
 * calls Automata.CreateTransRelUpdater with the captured operation table, relation sets, maps and
 * midStVarBdd plus that set. It then wraps the resulting updater in an adapter that takes a second
 * FSharpSet<int>. Because the captured values are FSharpRef cells, every updater built from one
 * factory holds the same cells.
 */
using static Cyvenia.Core.Expressions;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;
using System.Collections.Generic;

namespace Cyvenia.Analysis
{
    /// <summary>
    /// Interface to define some general operations on finite (or Buechi) automata.
    /// </summary>
    public static partial class Automata
    {
        /// <summary>
        /// Wraps a boolean expression into its next-step form.
        /// </summary>
        [Serializable]
        internal sealed class BoolNextFunction : FSharpFunc<BoolExpr, BoolExpr>
        {
            internal BoolNextFunction()
            {
            }

            /// <summary>
            /// Builds a new BoolNext node around the argument without inspecting it, so applying
            /// the function twice to e gives BoolNext(BoolNext(e)).
            /// </summary>
            public override BoolExpr Invoke(BoolExpr item)
            {
                return BoolExpr.NewBoolNext(item);
            }

            /// <summary>
            /// The class holds no state, so this one shared instance serves every caller instead of
            /// allocating a closure per use.
            /// </summary>
            internal static readonly BoolNextFunction Instance = new BoolNextFunction();
        }

        /// <summary>
        /// Converts a boolean expression to its BDD.
        /// </summary>
        [Serializable]
        internal sealed class BoolExpr2BddFunction : FSharpFunc<BoolExpr, int>
        {
            internal BoolExpr2BddFunction()
            {
            }

            /// <summary>
            /// Returns the int handle that BDD.BoolExpr2Bdd produces for the expression. Any
            /// mapping or caching of those handles happens inside that call, not here.
            /// </summary>
            public override int Invoke(BoolExpr e)
            {
                return BDD.BoolExpr2Bdd(e);
            }

            /// <summary>
            /// Stateless like BoolNextFunction, so a single shared instance is enough.
            /// </summary>
            internal static readonly BoolExpr2BddFunction Instance = new BoolExpr2BddFunction();
        }

        [Serializable]
        internal sealed partial class BddTransRelUpdater : FSharpFunc<IEnumerable<int>, Unit>
        {
            /// <summary>
            /// The fields mirror the constructor arguments one to one. The FSharpRef fields are
            /// reference cells, so reading their Value later sees whatever any other holder of the
            /// same cell has stored since construction.
            /// </summary>
            public int midStVarBdd;
            public FSharpRef<FSharpMap<Tuple<int, int>, int>> operTable;
            public FSharpRef<FSharpSet<int>> allTransRels;
            public FSharpRef<FSharpSet<int>> newTransRels;
            public FSharpRef<FSharpMap<int, int>> now2mid;
            public FSharpRef<FSharpMap<int, int>> nxt2mid;
            /// <summary>
            /// The only field that is a plain sequence rather than a ref cell, so it stays the same
            /// for the life of each instance.
            /// </summary>
            public IEnumerable<int> trSet1;

            /// <summary>
            /// Stores each argument as given. The FSharpRef objects remain shared with the caller
            /// that supplied them.
            /// </summary>
            internal BddTransRelUpdater(int midStVarBdd, FSharpRef<FSharpMap<Tuple<int, int>, int>> operTable, FSharpRef<FSharpSet<int>> allTransRels, FSharpRef<FSharpSet<int>> newTransRels, FSharpRef<FSharpMap<int, int>> now2mid, FSharpRef<FSharpMap<int, int>> nxt2mid, IEnumerable<int> trSet1)
            {
                this.midStVarBdd = midStVarBdd;
                this.operTable = operTable;
                this.allTransRels = allTransRels;
                this.newTransRels = newTransRels;
                this.now2mid = now2mid;
                this.nxt2mid = nxt2mid;
                this.trSet1 = trSet1;
            }
        }

        /// <summary>
        /// Narrows an updater that accepts any IEnumerable&lt;int&gt; to one typed on
        /// FSharpSet&lt;int&gt;. This works because FSharpSet&lt;int&gt; implements
        /// IEnumerable&lt;int&gt;. It lets the updater serve as the inner function in the factory's
        /// curried signature.
        /// </summary>
        [Serializable]
        internal sealed class TransRelUpdateAdapterA : FSharpFunc<FSharpSet<int>, Unit>
        {
            public FSharpFunc<IEnumerable<int>, Unit> Inner;

            internal TransRelUpdateAdapterA(FSharpFunc<IEnumerable<int>, Unit> inner)
            {
                this.Inner = inner;
            }

            public override Unit Invoke(FSharpSet<int> transRels)
            {
                // Passes the set straight through and returns the Unit that the inner updater
                // returns.
                return Inner.Invoke(transRels);
            }
        }

        /// <summary>
        /// Curried two-step function. The first application fixes stateSet, and applying the
        /// returned adapter then supplies transRels.
        /// </summary>
        [Serializable]
        internal sealed class TransRelUpdateFactoryA : FSharpFunc<FSharpSet<int>, FSharpFunc<FSharpSet<int>, Unit>>
        {
            public FSharpRef<FSharpMap<Tuple<int, int>, int>> operTable;
            public FSharpRef<FSharpSet<int>> allTransRels;
            public FSharpRef<FSharpSet<int>> newTransRels;
            public FSharpRef<FSharpMap<int, int>> now2mid;
            public FSharpRef<FSharpMap<int, int>> nxt2mid;
            public int midStVarBdd;

            internal TransRelUpdateFactoryA(FSharpRef<FSharpMap<Tuple<int, int>, int>> operTable, FSharpRef<FSharpSet<int>> allTransRels, FSharpRef<FSharpSet<int>> newTransRels, FSharpRef<FSharpMap<int, int>> now2mid, FSharpRef<FSharpMap<int, int>> nxt2mid, int midStVarBdd)
            {
                this.operTable = operTable;
                this.allTransRels = allTransRels;
                this.newTransRels = newTransRels;
                this.now2mid = now2mid;
                this.nxt2mid = nxt2mid;
                this.midStVarBdd = midStVarBdd;
            }

            /// <summary>
            /// Each call creates a fresh updater. Applying the factory to two different sets
            /// therefore yields two separate functions that still hold the same captured ref cells.
            /// </summary>
            public override FSharpFunc<FSharpSet<int>, Unit> Invoke(FSharpSet<int> stateSet)
            {
                // The argument order differs from this class's constructor: midStVarBdd comes
                // first here and stateSet last.
                FSharpFunc<IEnumerable<int>, Unit> updater = Automata.CreateTransRelUpdater(midStVarBdd, operTable, allTransRels, newTransRels, now2mid, nxt2mid, stateSet);
                return new TransRelUpdateAdapterA(updater);
            }
        }

        /// <summary>
        /// Forwards exactly as TransRelUpdateAdapterA does. The separate class only gives the B
        /// factory its own adapter type.
        /// </summary>
        [Serializable]
        internal sealed class TransRelUpdateAdapterB : FSharpFunc<FSharpSet<int>, Unit>
        {
            public FSharpFunc<IEnumerable<int>, Unit> Inner;

            internal TransRelUpdateAdapterB(FSharpFunc<IEnumerable<int>, Unit> inner)
            {
                this.Inner = inner;
            }

            public override Unit Invoke(FSharpSet<int> transRels)
            {
                return Inner.Invoke(transRels);
            }
        }

        /// <summary>
        /// Same captures and body as TransRelUpdateFactoryA, except that it wraps the updater in
        /// TransRelUpdateAdapterB. For equal inputs, both build their updater from identical
        /// arguments.
        /// </summary>
        [Serializable]
        internal sealed class TransRelUpdateFactoryB : FSharpFunc<FSharpSet<int>, FSharpFunc<FSharpSet<int>, Unit>>
        {
            public FSharpRef<FSharpMap<Tuple<int, int>, int>> operTable;
            public FSharpRef<FSharpSet<int>> allTransRels;
            public FSharpRef<FSharpSet<int>> newTransRels;
            public FSharpRef<FSharpMap<int, int>> now2mid;
            public FSharpRef<FSharpMap<int, int>> nxt2mid;
            public int midStVarBdd;

            internal TransRelUpdateFactoryB(FSharpRef<FSharpMap<Tuple<int, int>, int>> operTable, FSharpRef<FSharpSet<int>> allTransRels, FSharpRef<FSharpSet<int>> newTransRels, FSharpRef<FSharpMap<int, int>> now2mid, FSharpRef<FSharpMap<int, int>> nxt2mid, int midStVarBdd)
            {
                this.operTable = operTable;
                this.allTransRels = allTransRels;
                this.newTransRels = newTransRels;
                this.now2mid = now2mid;
                this.nxt2mid = nxt2mid;
                this.midStVarBdd = midStVarBdd;
            }

            public override FSharpFunc<FSharpSet<int>, Unit> Invoke(FSharpSet<int> stateSet)
            {
                // Passes the same six captured values in the same order as factory A, with
                // stateSet last.
                FSharpFunc<IEnumerable<int>, Unit> updater = Automata.CreateTransRelUpdater(midStVarBdd, operTable, allTransRels, newTransRels, now2mid, nxt2mid, stateSet);
                return new TransRelUpdateAdapterB(updater);
            }
        }

        /// <summary>
        /// Another pass-through adapter with no behaviour beyond forwarding to Inner.
        /// </summary>
        [Serializable]
        internal sealed class TransRelUpdateAdapterC : FSharpFunc<FSharpSet<int>, Unit>
        {
            public FSharpFunc<IEnumerable<int>, Unit> Inner;

            internal TransRelUpdateAdapterC(FSharpFunc<IEnumerable<int>, Unit> inner)
            {
                this.Inner = inner;
            }

            public override Unit Invoke(FSharpSet<int> transRels)
            {
                return Inner.Invoke(transRels);
            }
        }

        /// <summary>
        /// Mirrors TransRelUpdateFactoryA but returns a TransRelUpdateAdapterC. Changing how
        /// updaters are built means keeping all four factories in step.
        /// </summary>
        [Serializable]
        internal sealed class TransRelUpdateFactoryC : FSharpFunc<FSharpSet<int>, FSharpFunc<FSharpSet<int>, Unit>>
        {
            public FSharpRef<FSharpMap<Tuple<int, int>, int>> operTable;
            public FSharpRef<FSharpSet<int>> allTransRels;
            public FSharpRef<FSharpSet<int>> newTransRels;
            public FSharpRef<FSharpMap<int, int>> now2mid;
            public FSharpRef<FSharpMap<int, int>> nxt2mid;
            public int midStVarBdd;

            internal TransRelUpdateFactoryC(FSharpRef<FSharpMap<Tuple<int, int>, int>> operTable, FSharpRef<FSharpSet<int>> allTransRels, FSharpRef<FSharpSet<int>> newTransRels, FSharpRef<FSharpMap<int, int>> now2mid, FSharpRef<FSharpMap<int, int>> nxt2mid, int midStVarBdd)
            {
                this.operTable = operTable;
                this.allTransRels = allTransRels;
                this.newTransRels = newTransRels;
                this.now2mid = now2mid;
                this.nxt2mid = nxt2mid;
                this.midStVarBdd = midStVarBdd;
            }

            public override FSharpFunc<FSharpSet<int>, Unit> Invoke(FSharpSet<int> stateSet)
            {
                // Passes the captured ref cells themselves, not their current values, so the
                // updater reads the cells' contents whenever it runs.
                FSharpFunc<IEnumerable<int>, Unit> updater = Automata.CreateTransRelUpdater(midStVarBdd, operTable, allTransRels, newTransRels, now2mid, nxt2mid, stateSet);
                return new TransRelUpdateAdapterC(updater);
            }
        }

        /// <summary>
        /// Pass-through adapter used only by TransRelUpdateFactoryD.
        /// </summary>
        [Serializable]
        internal sealed class TransRelUpdateAdapterD : FSharpFunc<FSharpSet<int>, Unit>
        {
            public FSharpFunc<IEnumerable<int>, Unit> Inner;

            internal TransRelUpdateAdapterD(FSharpFunc<IEnumerable<int>, Unit> inner)
            {
                this.Inner = inner;
            }

            public override Unit Invoke(FSharpSet<int> transRels)
            {
                return Inner.Invoke(transRels);
            }
        }

        /// <summary>
        /// Fourth copy of the factory pattern, differing from A only in the adapter type it
        /// returns.
        /// </summary>
        [Serializable]
        internal sealed class TransRelUpdateFactoryD : FSharpFunc<FSharpSet<int>, FSharpFunc<FSharpSet<int>, Unit>>
        {
            public FSharpRef<FSharpMap<Tuple<int, int>, int>> operTable;
            public FSharpRef<FSharpSet<int>> allTransRels;
            public FSharpRef<FSharpSet<int>> newTransRels;
            public FSharpRef<FSharpMap<int, int>> now2mid;
            public FSharpRef<FSharpMap<int, int>> nxt2mid;
            public int midStVarBdd;

            internal TransRelUpdateFactoryD(FSharpRef<FSharpMap<Tuple<int, int>, int>> operTable, FSharpRef<FSharpSet<int>> allTransRels, FSharpRef<FSharpSet<int>> newTransRels, FSharpRef<FSharpMap<int, int>> now2mid, FSharpRef<FSharpMap<int, int>> nxt2mid, int midStVarBdd)
            {
                this.operTable = operTable;
                this.allTransRels = allTransRels;
                this.newTransRels = newTransRels;
                this.now2mid = now2mid;
                this.nxt2mid = nxt2mid;
                this.midStVarBdd = midStVarBdd;
            }

            public override FSharpFunc<FSharpSet<int>, Unit> Invoke(FSharpSet<int> stateSet)
            {
                // A null stateSet reaches CreateTransRelUpdater unchanged, because this class does
                // no checking of its own.
                FSharpFunc<IEnumerable<int>, Unit> updater = Automata.CreateTransRelUpdater(midStVarBdd, operTable, allTransRels, newTransRels, now2mid, nxt2mid, stateSet);
                return new TransRelUpdateAdapterD(updater);
            }
        }

        /// <summary>
        /// True for the BDD equal to the given transition relation.
        /// </summary>
        [Serializable]
        internal sealed class SameBddPredicate : FSharpFunc<int, bool>
        {
            /// <summary>
            /// The BDD handle that matches; it is fixed when the predicate is constructed.
            /// </summary>
            public int trNew;

            internal SameBddPredicate(int trNew)
            {
                this.trNew = trNew;
            }

            /// <summary>
            /// Compares handles by plain int equality. For trNew = 7, Invoke(7) is true and
            /// Invoke(8) is false.
            /// </summary>
            public override bool Invoke(int x)
            {
                return x == trNew;
            }
        }

        /// <summary>
        /// True for pairs whose second component is one.
        /// </summary>
        [Serializable]
        internal sealed class SecondIsOnePredicate : FSharpFunc<Tuple<int, int>, bool>
        {
            internal SecondIsOnePredicate()
            {
            }

            /// <summary>
            /// Ignores Item1 entirely. For (5, 1) it returns true, and for (5, 2) or (5, 0) it
            /// returns false.
            /// </summary>
            public override bool Invoke(Tuple<int, int> tupledArg)
            {
                int count = tupledArg.Item2;
                return count == 1;
            }

            /// <summary>
            /// Stateless, so one shared instance is reused.
            /// </summary>
            internal static readonly SecondIsOnePredicate Instance = new SecondIsOnePredicate();
        }
    }
}
