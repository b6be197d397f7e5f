using System;
using System.Collections.Generic;
using System.Linq;
using Cyvenia.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Cyvenia.TeachingTools
{
    public static partial class KripkeStructures
    {
        /// <summary>The label of state i of a list of state assignments: its literals, "x" for true and "!x" for false.</summary>
        internal static string StateAssignmentLabel(FSharpList<FSharpMap<Expressions.BoolExpr, bool>> states, int i)
        {
            FSharpMap<Expressions.BoolExpr, bool> m = ListModule.Item(i, states);
            return string.Join(",", m.Select(kv => (kv.Value ? "" : "!") + kv.Key.ToString()));
        }

        /// <summary>The cube of index i over varL: the k-th variable is positive where bit k of i is set, negated otherwise.</summary>
        internal static Expressions.BoolExpr IndexCube(FSharpList<Expressions.BoolExpr> varL, int i)
        {
            Expressions.BoolExpr cube = Expressions.BoolExpr.NewBoolConst(true);
            int k = 0;
            foreach (Expressions.BoolExpr v in varL)
            {
                Expressions.BoolExpr lit = ((i >> k) & 1) == 1 ? v : Expressions.MkBoolNeg(v);
                cube = k == 0 ? lit : Expressions.MkBoolConj(cube, lit);
                k++;
            }
            return cube;
        }

        /// <summary>
        /// The start of the simulation fixpoint: all pairs (i,j) of states of k1 and k2 whose
        /// labels agree on the variables both structures have.
        /// </summary>
        internal static FSharpSet<Tuple<int, int>> MkInitialRel(KripkeStructureExpl k1, KripkeStructureExpl k2)
        {
            List<Tuple<int, int>> rel = new List<Tuple<int, int>>();
            for (int i = 0; i < k1.label.Length; i++)
                for (int j = 0; j < k2.label.Length; j++)
                    if (SharedLabelsMatch(k1, k2, i, j)) rel.Add(new Tuple<int, int>(i, j));
            return SetModule.OfSeq(rel);
        }

        /// <summary>The state number given to a pair of states of a product.</summary>
        internal static int StateOfPair(FSharpMap<Tuple<int, int>, int> mapToStates, Tuple<int, int> pair)
        {
            return mapToStates[pair];
        }

        internal sealed partial class StateMapFormatter
        {
            public override string Invoke(int i) => StateAssignmentLabel(states, i);
        }

        internal sealed partial class SetMembershipTest<a>
        {
            public override bool Invoke(a x) => Set.Contains(x);
        }

        internal sealed partial class RelationLookup<a, b>
        {
            /// <summary>The image of s under rel.</summary>
            public override FSharpSet<b> Invoke(a s) => SetModule.OfSeq(rel.Where(p => EqualityComparer<a>.Default.Equals(p.Item1, s)).Select(p => p.Item2));
        }

        internal sealed partial class SimSuccessorPredicate
        {
            public override bool Invoke(int i) => HasSimPartner(K2, sigma, i);
        }

        internal sealed partial class BisimSuccessorPredicate
        {
            public override bool Invoke(int i) => HasBisimPartner(K2, sigma, i);
        }

        internal sealed partial class BisimSuccessorPredicateB
        {
            public override bool Invoke(int i) => HasBisimPartner(K2, sigma, i);
        }

        internal sealed partial class BisimInitPredicate
        {
            public override bool Invoke(int i) => HasBisimPartner(K2, sigma, i);
        }

        internal sealed partial class PredecessorPredicate
        {
            public override bool Invoke(int j) => HasBisimPredecessor(K1, sigma, j);
        }

        internal sealed partial class BisimPredecessorPredicate
        {
            public override bool Invoke(int j) => HasBisimPredecessor(K1, sigma, j);
        }

        internal sealed partial class LiteralToString
        {
            /// <summary>A literal: its variable, negated with "¬".</summary>
            public override string Invoke(Expressions.BoolExpr e)
            {
                if (e is Expressions.BoolExpr.BoolNeg n) return "¬" + n.item.ToString();
                return e.ToString();
            }
        }
    }
}
