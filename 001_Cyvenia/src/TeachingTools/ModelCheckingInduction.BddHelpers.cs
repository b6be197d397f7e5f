using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Cyvenia.Analysis;
using Cyvenia.Core;
using BoolExpr = Cyvenia.Core.Expressions.BoolExpr;

namespace Cyvenia.TeachingTools
{
    public static partial class ModelCheckingInduction
    {
        /// <summary>The class of a BDD node: the false leaf, the true leaf, or an inner node.</summary>
        internal static NodeClass GetNodeClass(BDD.BddNode n)
        {
            if (ReferenceEquals(n, BDD.MemoBdd[0])) return NodeClass.LeafF;
            if (ReferenceEquals(n, BDD.MemoBdd[1])) return NodeClass.LeafT;
            return NodeClass.NodeI;
        }

        /// <summary>The literal a model gives its variable: the variable if true, its negation if false.</summary>
        internal static BoolExpr ExtractModelLiteral(Tuple<BoolExpr, bool> tupledArg)
        {
            return tupledArg.Item2 ? tupledArg.Item1 : Expressions.MkBoolNeg(tupledArg.Item1);
        }

        internal static BoolExpr TransformBoolPair(Tuple<BoolExpr, bool> tupledArg) => ExtractModelLiteral(tupledArg);

        internal static BoolExpr extractGuard(Tuple<BoolExpr, bool> tupledArg) => ExtractModelLiteral(tupledArg);

        /// <summary>The states (by index, "s0", "s1", ...) whose encodings satisfy the BDD, as a set.</summary>
        internal static string bdd2StateSetStr(FSharpMap<int, bool>[] stateIdxEnc, int bdd)
        {
            return "{" + string.Join(",", Enumerable.Range(0, stateIdxEnc.Length).Where(s => evalBDD(stateIdxEnc[s], bdd)).Select(s => "s" + s.ToString(System.Globalization.CultureInfo.InvariantCulture))) + "}";
        }

        /// <summary>
        /// The next assertion of PDR: the clauses of the canonical CNF of prev that hold after
        /// every transition from prev (prev ∧ T implies the clause over the next-state variables)
        /// are kept in clauses, and their conjunction with the safety property is returned.
        /// </summary>
        internal static int PropagateClauses(KripkeStructureBDD kripke, FSharpMap<int, int> now2nxtMap, FSharpRef<FSharpList<FSharpSet<BoolExpr>>> clauses, int prev, int safe)
        {
            int post = BDD.Apply(BDD.BinBoolOps.CONJ, prev, kripke.TransPhiId);
            List<FSharpSet<BoolExpr>> kept = new List<FSharpSet<BoolExpr>>();
            int res = safe;
            foreach (FSharpSet<BoolExpr> clause in BDD.CanonicalCNFofBDD(prev))
            {
                int c = clause.Aggregate(0, (acc, lit) => BDD.Apply(BDD.BinBoolOps.DISJ, acc, BDD.BoolExpr2Bdd(lit)));
                if (BDD.CheckImplies(post, BDD.Relabel(now2nxtMap, c)))
                {
                    kept.Add(clause);
                    res = BDD.Apply(BDD.BinBoolOps.CONJ, res, c);
                }
            }
            clauses.contents = ListModule.OfSeq(kept);
            return res;
        }

        /// <summary>The order of two structures on the fields CompareTo leaves: next variables, then init, trans and safety BDDs.</summary>
        internal static int CompareRemainingFields(KripkeStructureBDD a, KripkeStructureBDD b, Unit unitVar)
        {
            return CompareRemainingFieldsWithComparer(LanguagePrimitives.GenericComparer, a, b, unitVar);
        }

        internal static int CompareRemainingFieldsWithComparer(IComparer comp, KripkeStructureBDD a, KripkeStructureBDD b, Unit unitVar)
        {
            int r = a.NxtVarExprs.CompareTo((object)b.NxtVarExprs, comp);
            if (r == 0) r = a.InitPhiId.CompareTo(b.InitPhiId);
            if (r == 0) r = a.TransPhiId.CompareTo(b.TransPhiId);
            if (r == 0) r = a.SafePhiId.CompareTo(b.SafePhiId);
            return r;
        }

        internal sealed partial class IntCurryStageOne
        {
            public FSharpFunc<int, FSharpFunc<int, Unit>> Target;

            internal IntCurryStageOne(FSharpFunc<int, FSharpFunc<int, Unit>> target)
            {
                this.Target = target;
            }
        }

        internal sealed partial class BoolExprStringFunc
        {
            public override string Invoke(BoolExpr e) => e.ToString();
        }

        internal sealed partial class BoolExprLabelFunc
        {
            public override string Invoke(BoolExpr e) => e.ToString();
        }
    }
}
