using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Cyvenia.Core;
using static Cyvenia.Core.Expressions;
using static Cyvenia.Core.Names;
using static Cyvenia.Core.Specifications;

namespace Cyvenia.Analysis
{
    public static partial class ProofTactics
    {
        /// <summary>
        /// A goal of the proof tree: the assumptions (Sequent), the direction flag, the formula to
        /// prove, its label, the node it was derived from, the tactic that derived it, and
        /// the subgoals a tactic replaced it with.
        /// </summary>
        [Serializable]
        public sealed class ProofTreeNode : IEquatable<ProofTreeNode>, IStructuralEquatable, IComparable<ProofTreeNode>, IComparable, IStructuralComparable
        {
            internal FSharpList<SpecExpr> Sequent;
            internal bool Forward;
            internal SpecExpr SpecExpr;
            internal FSharpOption<string> Label;
            internal FSharpOption<int> Parent;
            internal FSharpOption<string> Tactic;
            internal FSharpList<int> Children;

            public ProofTreeNode(FSharpList<SpecExpr> sequent, bool forward, SpecExpr specExpr, FSharpOption<string> label, FSharpOption<int> parent, FSharpOption<string> tactic, FSharpList<int> children)
            {
                Sequent = sequent;
                Forward = forward;
                SpecExpr = specExpr;
                Label = label;
                Parent = parent;
                Tactic = tactic;
                Children = children;
            }

            internal object[] Fields => new object[] { Sequent, Forward, SpecExpr, Label, Parent, Tactic, Children };

            public int CompareTo(ProofTreeNode obj) => obj == null ? 1 : LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, Fields, obj.Fields);
            public int CompareTo(object obj) => CompareTo((ProofTreeNode)obj);
            public int CompareTo(object obj, IComparer comp) => obj == null ? 1 : LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, Fields, ((ProofTreeNode)obj).Fields);
            public bool Equals(ProofTreeNode obj) => obj != null && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(Fields, obj.Fields);
            public override bool Equals(object obj) => Equals(obj as ProofTreeNode);
            public bool Equals(object obj, IEqualityComparer comp) => obj is ProofTreeNode n && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, Fields, n.Fields);
            public override int GetHashCode() => LanguagePrimitives.HashCompare.GenericHashIntrinsic(Fields);
            public int GetHashCode(IEqualityComparer comp) => LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, Fields);
        }

        /// <summary>
        /// The state of a proof: the system it is about (None for none), its declarations and
        /// three maps of definitions, the proof tree by node id (ProofTree), the node ids by
        /// goal name, the open goals (CurrentBranch, the first is worked on), the closed goals,
        /// and the next node id.
        /// </summary>
        [Serializable]
        public sealed class ProofContext
        {
            internal FSharpOption<string> System;
            internal FSharpMap<QName, Cyvenia.Core.Declarations.Decl> Decls;
            internal FSharpMap<QName, Expr> InitDefs;
            internal FSharpMap<QName, Expr> NowDefs;
            internal FSharpMap<QName, Expr> NextDefs;
            public Dictionary<int, ProofTreeNode> ProofTree { get; }
            internal Dictionary<string, int> GoalNames;
            internal FSharpList<int> CurrentBranch;
            internal FSharpList<int> ClosedGoals;
            internal int NextNode;

            public ProofContext(FSharpOption<string> system, FSharpMap<QName, Cyvenia.Core.Declarations.Decl> decls, FSharpMap<QName, Expr> initDefs, FSharpMap<QName, Expr> nowDefs, FSharpMap<QName, Expr> nextDefs, Dictionary<int, ProofTreeNode> proofTree, Dictionary<string, int> goalNames, FSharpList<int> currentBranch, FSharpList<int> closedGoals, int nextNode)
            {
                System = system;
                Decls = decls;
                InitDefs = initDefs;
                NowDefs = nowDefs;
                NextDefs = nextDefs;
                ProofTree = proofTree;
                GoalNames = goalNames;
                CurrentBranch = currentBranch;
                ClosedGoals = closedGoals;
                NextNode = nextNode;
            }
        }

        /// <summary>The proof the tactics work on.</summary>
        public static ProofContext CurrProofContext = App.Configuration.ProofTacticsDefaults.EmptyProofContext;

        /// <summary>
        /// Replaces the current goal (the head of CurrentBranch) by the given subgoals, in their
        /// order, as its children derived by tactic.
        /// </summary>
        internal static void AddSubGoals(FSharpList<Tuple<bool, FSharpList<SpecExpr>, SpecExpr>> goals, string tactic)
        {
            int current = CurrProofContext.CurrentBranch[0];
            List<int> ids = new List<int>();
            foreach (Tuple<bool, FSharpList<SpecExpr>, SpecExpr> g in goals)
            {
                int id = CurrProofContext.NextNode;
                CurrProofContext.NextNode = id + 1;
                CurrProofContext.ProofTree[id] = new ProofTreeNode(g.Item2, g.Item1, g.Item3, null, FSharpOption<int>.Some(current), FSharpOption<string>.Some(tactic), FSharpList<int>.Empty);
                ids.Add(id);
            }
            ProofTreeNode node = CurrProofContext.ProofTree[current];
            CurrProofContext.ProofTree[current] = new ProofTreeNode(node.Sequent, node.Forward, node.SpecExpr, node.Label, node.Parent, FSharpOption<string>.Some(tactic), ListModule.OfSeq(ids));
            CurrProofContext.CurrentBranch = ListModule.Append(ListModule.OfSeq(ids), CurrProofContext.CurrentBranch.Tail);
        }

        /// <summary>The root of the proof tree that node i belongs to.</summary>
        internal static int GetRootGoal(int i)
        {
            while (CurrProofContext.ProofTree[i].Parent != null)
            {
                i = CurrProofContext.ProofTree[i].Parent.Value;
            }
            return i;
        }

        /// <summary>
        /// Substitutes the variables of bindings in e at the current step: the connectives are
        /// followed, next(..) subterms are left as they are.
        /// </summary>
        internal static BoolExpr SubstNowBool(FSharpMap<QName, Expr> bindings, BoolExpr e)
        {
            return ExpBool(false, bindings, e);
        }

        internal static Expr SubstNowExpr(FSharpMap<QName, Expr> bindings, Expr e)
        {
            return ExpExpr(false, bindings, e);
        }

        /// <summary>
        /// Expands the definitions of bindings in e: with next unset at the current step (next(..)
        /// subterms kept), with next set only inside next(..) subterms.
        /// </summary>
        internal static BoolExpr ExpBool(bool next, FSharpMap<QName, Expr> bindings, BoolExpr e)
        {
            switch (e)
            {
                case BoolExpr.BoolNext n:
                    return next ? BoolExpr.NewBoolNext(SubstBool(bindings, n.Item)) : e;
                case BoolExpr.BoolNeg n:
                    return BoolExpr.NewBoolNeg(ExpBool(next, bindings, n.Item));
                case BoolExpr.BoolConj c:
                    return BoolExpr.NewBoolConj(ExpBool(next, bindings, c.Item1), ExpBool(next, bindings, c.Item2));
                case BoolExpr.BoolDisj c:
                    return BoolExpr.NewBoolDisj(ExpBool(next, bindings, c.Item1), ExpBool(next, bindings, c.Item2));
                case BoolExpr.BoolImpl c:
                    return BoolExpr.NewBoolImpl(ExpBool(next, bindings, c.Item1), ExpBool(next, bindings, c.Item2));
                case BoolExpr.BoolEqu c:
                    return BoolExpr.NewBoolEqu(ExpBool(next, bindings, c.Item1), ExpBool(next, bindings, c.Item2));
                case BoolExpr.BoolIte c:
                    return BoolExpr.NewBoolIte(ExpBool(next, bindings, c.Item1), ExpBool(next, bindings, c.Item2), ExpBool(next, bindings, c.Item3));
                default:
                    return next ? e : SubstBool(bindings, e);
            }
        }

        internal static Expr ExpExpr(bool next, FSharpMap<QName, Expr> bindings, Expr e)
        {
            if (e is Expr.Ebool b)
            {
                return Expr.NewEbool(ExpBool(next, bindings, b.Item));
            }
            return next ? e : SubstExpr(bindings, e);
        }

        internal sealed partial class SpecExprStringifier
        {
            public override string Invoke(SpecExpr e) => e.ToString();
        }

        internal sealed partial class NatExprStringifier
        {
            public override string Invoke(NatExpr e) => e.ToString();
        }

        internal sealed partial class NatExprFormatter
        {
            public override string Invoke(NatExpr e) => e.ToString();
        }

        internal sealed partial class SpecExprFormatter
        {
            public override string Invoke(SpecExpr e) => e.ToString();
        }
    }
}
