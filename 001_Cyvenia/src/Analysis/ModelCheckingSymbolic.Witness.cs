using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using static Cyvenia.Core.Expressions;
using static Cyvenia.Core.Specifications;

namespace Cyvenia.Analysis
{
    public static partial class ModelCheckingSymbolic
    {
        internal static object[] BddStructureFields(KripkeStructureBdd k)
        {
            return new object[] { k.nowAtomList, k.nxtAtomList, k.nowIdx, k.nxtIdx, k.initBdd, k.transBdd, k.fairBdds, k.fairStatesOpt };
        }

        /// <summary>Field by field in declaration order, as CompareStructures orders the symbolic records.</summary>
        internal static int CompareBddStructuresWith(System.Collections.IComparer comp, KripkeStructureBdd @this, KripkeStructureBdd obj, Unit unitVar)
        {
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, BddStructureFields(@this), BddStructureFields(obj));
        }

        internal static int CompareBddStructures(KripkeStructureBdd @this, KripkeStructureBdd obj, Unit unitVar)
        {
            return CompareBddStructuresWith(LanguagePrimitives.GenericComparer, @this, obj, unitVar);
        }

        internal static bool EqualsBddStructures(KripkeStructureBdd @this, KripkeStructureBdd obj, System.Collections.IEqualityComparer comp, Unit unitVar)
        {
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, BddStructureFields(@this), BddStructureFields(obj));
        }

        /// <summary>
        /// The states of oldStates from which a path within oldStates reaches target (the least
        /// fixpoint of Y = target | oldStates &amp; PreE(Y)).
        /// </summary>
        internal static int FixpointFairStep(KripkeStructureBdd k, int oldStates, int target)
        {
            int y = target;
            while (true)
            {
                int next = BDD.Apply(BDD.BinBoolOps.DISJ, target, BDD.Apply(BDD.BinBoolOps.CONJ, oldStates, PreE(k, y)));
                if (next == y)
                {
                    return y;
                }
                y = next;
            }
        }

        /// <summary>
        /// A path of state cubes: start, then for each layer one successor of the previous cube
        /// that lies in the layer.
        /// </summary>
        internal static FSharpList<int> BuildWitnessStates(KripkeStructureBdd k, int start, FSharpList<int> layers)
        {
            List<int> path = new List<int> { start };
            int current = start;
            foreach (int layer in layers)
            {
                current = OneSatCube(BDD.Apply(BDD.BinBoolOps.CONJ, SucE(k, current), layer));
                path.Add(current);
            }
            return ListModule.OfSeq(path);
        }

        /// <summary>The name of the atom with BDD index i.</summary>
        internal static string IndexToLiteralName(int i)
        {
            return BDD.Index2BoolExpr[i].ToString();
        }

        internal sealed partial class BinaryOpClosure
        {
            public override int Invoke(int x) => BDD.Apply(oper, fairStatesBDD, x);
        }
    }

}
