/*
 * Supplies the parts of a propositional-logic teaching toolkit: the three cases of a BDD call
 * expression with structural equality, hashing, ordering and printing; a replay of BDD operations
 * on node addresses; the Reed-Muller normal form; dot drawings of decision diagrams and sequent
 * proofs; and HTML pages for KV diagrams and Quine–McCluskey tables, written to the console.
 * BddCallValue computes what a named operation returns, splitting Constrain and Restrict
 * recursively on the top variable. ExpandBddCall uses those values to record, under a call in the
 * shared callTable, a node built from the cofactored calls, then passes both halves to
 * EvaluateBddCall. The KV and Quine printers share Html and CubeText and both number minterms with
 * the first variable as the most significant bit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Cyvenia.Analysis;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using static Cyvenia.Core.Expressions;

namespace Cyvenia.TeachingTools
{
    public static partial class PropLogic
    {
        // ---- the cases of BddCallExpr and its structural equality/order ----

        public abstract partial class BddCallExpr
        {
            /// <summary>
            /// Integer tags of the three cases, numbered in the order the cases are declared.
            /// </summary>
            public static class Tags
            {
                public const int BddArg = 0;
                public const int BddCallApply = 1;
                public const int BddCallNode = 2;
            }

            [Serializable]
            public sealed class BddArg : BddCallExpr
            {
                /// <summary>
                /// The BDD node address this argument stands for; GetHashCode also returns it
                /// unchanged as the hash.
                /// </summary>
                internal readonly int item;
                internal BddArg(int item) { this.item = item; }
                public int Item => item;
            }

            [Serializable]
            public sealed class BddCallApply : BddCallExpr
            {
                /// <summary>
                /// item1 is the operation name that BddCallValue dispatches on, item2 the
                /// arguments, and item3 the address of the result, as ExpandBddCall fills them.
                /// </summary>
                internal readonly string item1;
                internal readonly BddCallExpr[] item2;
                internal readonly int item3;
                internal BddCallApply(string item1, BddCallExpr[] item2, int item3) { this.item1 = item1; this.item2 = item2; this.item3 = item3; }
                public string Item1 => item1;
                public BddCallExpr[] Item2 => item2;
                public int Item3 => item3;
            }

            [Serializable]
            public sealed class BddCallNode : BddCallExpr
            {
                /// <summary>
                /// The variable, the high part, the low part and the result address, in that order,
                /// as ExpandBddCall builds them.
                /// </summary>
                internal readonly Tuple<BoolExpr, BddCallExpr, BddCallExpr, int> item;
                internal BddCallNode(Tuple<BoolExpr, BddCallExpr, BddCallExpr, int> item) { this.item = item; }
                public Tuple<BoolExpr, BddCallExpr, BddCallExpr, int> Item => item;
            }

            /// <summary>
            /// The comparer is not consulted, and obj is cast directly, so it must be a
            /// BddCallExpr.
            /// </summary>
            public int CompareTo(object obj, IComparer comp) => CompareTo((BddCallExpr)obj);

            /// <summary>
            /// Equality is defined through the typed CompareTo, so equality and order always agree;
            /// a null argument is never equal.
            /// </summary>
            public bool Equals(BddCallExpr obj) => obj != null && CompareTo(obj) == 0;

            public override bool Equals(object obj) => Equals(obj as BddCallExpr);

            public bool Equals(object obj, IEqualityComparer comp) => Equals(obj as BddCallExpr);

            public int GetHashCode(IEqualityComparer comp) => GetHashCode();

            /// <summary>
            /// Multiplying by 31 may overflow; in the default unchecked context the value simply
            /// wraps, which is harmless for a hash.
            /// </summary>
            public override int GetHashCode()
            {
                switch (this)
                {
                    case BddArg a:
                        return a.item;
                    case BddCallApply c:
                        // The argument hashes are folded into a seed of the name hash XOR the
                        // result, so a call with no arguments hashes to exactly that seed.
                        return c.item2.Aggregate(c.item1.GetHashCode() ^ c.item3, (h, x) => h * 31 + x.GetHashCode());
                    default:
                        // Any case other than BddArg and BddCallApply is taken to be a node; the
                        // cast throws for anything else.
                        BddCallNode n = (BddCallNode)this;
                        return ((n.item.Item1.GetHashCode() * 31 + n.item.Item2.GetHashCode()) * 31 + n.item.Item3.GetHashCode()) * 31 + n.item.Item4;
                }
            }

            public override string ToString() => BddCallExprFormatter.Instance.Invoke(this);
        }

        /// <summary>
        /// The order of two calls of the same case: by their fields, left to right (an array of
        /// arguments by length first, then element by element).
        /// </summary>
        internal static int CompareBddCallExprs(BddCallExpr x, BddCallExpr y, IComparer comp)
        {
            // Both calls must be of the same case: y is cast to the case of x, and a mismatch
            // throws InvalidCastException.
            switch (x)
            {
                case BddCallExpr.BddArg a:
                    return a.item.CompareTo(((BddCallExpr.BddArg)y).item);
                case BddCallExpr.BddCallApply c:
                {
                    BddCallExpr.BddCallApply d = (BddCallExpr.BddCallApply)y;
                    // Ordinal order compares character codes, so "AND" sorts before "Compose", and
                    // "Compose" before "Constrain".
                    int r = string.CompareOrdinal(c.item1, d.item1);
                    if (r != 0) return r;
                    // Fewer arguments sort first whatever their contents; with equal lengths the
                    // loop stops at the first pair of arguments that differ.
                    r = c.item2.Length.CompareTo(d.item2.Length);
                    for (int i = 0; r == 0 && i < c.item2.Length; i++)
                    {
                        r = c.item2[i].CompareTo(d.item2[i]);
                    }
                    return r != 0 ? r : c.item3.CompareTo(d.item3);
                }
                default:
                {
                    var n = ((BddCallExpr.BddCallNode)x).item;
                    var m = ((BddCallExpr.BddCallNode)y).item;
                    // Nodes compare by variable, then high part, then low part, then result
                    // address.
                    int r = n.Item1.CompareTo(m.Item1);
                    if (r == 0) r = n.Item2.CompareTo(m.Item2);
                    if (r == 0) r = n.Item3.CompareTo(m.Item3);
                    return r != 0 ? r : n.Item4.CompareTo(m.Item4);
                }
            }
        }

        internal sealed partial class BddCallExprFormatter
        {
            /// <summary>A call as "Name(arg,...)", a node as "ite(x,high,low)", an argument as its node address.</summary>
            public override string Invoke(BddCallExpr e)
            {
                // Recurses through calls and nodes; for example, an AND call on addresses 3 and 5
                // prints as "AND(3,5)".
                switch (e)
                {
                    case BddCallExpr.BddArg a:
                        return a.Item.ToString();
                    case BddCallExpr.BddCallApply c:
                        return c.Item1 + "(" + string.Join(",", c.Item2.Select(Invoke)) + ")";
                    default:
                        var n = ((BddCallExpr.BddCallNode)e).Item;
                        return "ite(" + n.Item1.ToString() + "," + Invoke(n.Item2) + "," + Invoke(n.Item3) + ")";
                }
            }
        }

        internal sealed partial class BoolExprStringifier
        {
            public override string Invoke(BoolExpr e) => e.ToString();
        }

        internal sealed partial class BoolExprNameStringifier
        {
            public override string Invoke(BoolExpr e) => e.ToString();
        }

        internal sealed partial class BoolExprLabelFunction
        {
            public override string Invoke(BoolExpr e) => e.ToString();
        }

        internal sealed partial class BoolExprTextFunction
        {
            public override string Invoke(BoolExpr e) => e.ToString();
        }

        // ---- replaying BDD operations ----

        /// <summary>The cofactor of the BDD a for the variable of index n set to b.</summary>
        internal static int BddCofactor(int a, int n, bool b)
        {
            // Addresses 0 and 1 are the leaves, which depend on no variable. Otherwise, conjoining
            // with x_n or ¬x_n and quantifying x_n away gives the cofactor: for x∧y with b true it
            // yields y.
            if (a <= 1) return a;
            int v = BDD.VarBdd(n);
            return BDD.Exists(v, BDD.Apply(BDD.BinBoolOps.CONJ, a, b ? v : BDD.Negate(v)));
        }

        /// <summary>The BDD (x_n ? high : low).</summary>
        internal static int BddIte(int n, int high, int low)
        {
            // Built as (x∧high)∨(¬x∧low) through Apply, so the result stays reduced even when high
            // or low already depend on x_n.
            int v = BDD.VarBdd(n);
            return BDD.Apply(BDD.BinBoolOps.DISJ, BDD.Apply(BDD.BinBoolOps.CONJ, v, high), BDD.Apply(BDD.BinBoolOps.CONJ, BDD.Negate(v), low));
        }

        /// <summary>
        /// The result of the named BDD operation on node addresses, as EvaluateBddCall replays it
        /// (levels split from the largest variable index down).
        /// </summary>
        internal static int BddCallValue(FSharpOption<int> vComp, string name, int[] a)
        {
            // The operands are node addresses in a; an unknown name throws ArgumentException.
            switch (name)
            {
                case "AND": return BDD.Apply(BDD.BinBoolOps.CONJ, a[0], a[1]);
                case "OR": return BDD.Apply(BDD.BinBoolOps.DISJ, a[0], a[1]);
                case "IMPL": return BDD.Apply(BDD.BinBoolOps.IMPL, a[0], a[1]);
                case "EQUIV": return BDD.Apply(BDD.BinBoolOps.EQUI, a[0], a[1]);
                case "ITE":
                    // a[0] is the condition, a[1] the then part and a[2] the else part.
                    return BDD.Apply(BDD.BinBoolOps.DISJ, BDD.Apply(BDD.BinBoolOps.CONJ, a[0], a[1]), BDD.Apply(BDD.BinBoolOps.CONJ, BDD.Negate(a[0]), a[2]));
                case "Exists": return BDD.Exists(a[0], a[1]);
                case "Forall": return BDD.Forall(a[0], a[1]);
                case "Compose":
                {
                    // Substitutes a[0] for the variable whose index vComp holds, as
                    // ∃v.((v↔a[0])∧a[1]): with a[1]=x∧y, v=x and a[0]=z the result is z∧y. vComp
                    // must hold a value, since GetValue throws on None.
                    int v = BDD.VarBdd(OptionModule.GetValue(vComp));
                    return BDD.Exists(v, BDD.Apply(BDD.BinBoolOps.CONJ, BDD.Apply(BDD.BinBoolOps.EQUI, v, a[0]), a[1]));
                }
                case "Constrain":
                case "Restrict":
                {
                    // a[0] acts as the care set and a[1] as the function: a false care set gives
                    // 0, and a true care set or a constant function returns the function
                    // unchanged.
                    if (a[0] == 0) return 0;
                    if (a[0] == 1 || a[1] <= 1) return a[1];
                    // Splits on the larger variable index of the two roots; the cofactors no
                    // longer depend on x_n, so each recursion takes one variable off and the
                    // recursion ends. Example: Constrain(x, x∧y) has fLow=0, so it recurses on (1,
                    // y) and returns y.
                    int n = Math.Max(BDD.MemoBdd[a[0]].varIndex, BDD.MemoBdd[a[1]].varIndex);
                    int fHigh = BddCofactor(a[0], n, true), fLow = BddCofactor(a[0], n, false);
                    int gHigh = BddCofactor(a[1], n, true), gLow = BddCofactor(a[1], n, false);
                    if (fLow == 0) return BddCallValue(vComp, name, new[] { fHigh, gHigh });
                    if (fHigh == 0) return BddCallValue(vComp, name, new[] { fLow, gLow });
                    // When the function does not depend on x_n, since canonical halves with equal
                    // addresses mean equal functions, Restrict merges the two care-set halves and
                    // so drops x_n from the care set.
                    if (name == "Restrict" && gHigh == gLow)
                        return BddCallValue(vComp, name, new[] { BDD.Apply(BDD.BinBoolOps.DISJ, fLow, fHigh), a[1] });
                    // Otherwise the two recursive results become the children of a fresh node on
                    // x_n.
                    return BddIte(n, BddCallValue(vComp, name, new[] { fHigh, gHigh }), BddCallValue(vComp, name, new[] { fLow, gLow }));
                }
                default:
                    throw new ArgumentException("unknown BDD operation " + name);
            }
        }

        /// <summary>
        /// Shannon expansion of a call: splits its arguments on the largest variable index among
        /// them (for Compose only the function argument), records the node "ite(x, high call, low
        /// call)" under the call, replays both halves, and returns the call's result.
        /// </summary>
        internal static int ExpandBddCall(FSharpOption<int> vComp, FSharpRef<FSharpMap<BddCallExpr, FSharpList<BddCallExpr>>> callTable, BddCallExpr call, string vCallName, int[] vArgs, int vRes)
        {
            // For Compose, argument 0 is the substituted function; it is never split and keeps its
            // value in both halves.
            int first = vCallName == "Compose" ? 1 : 0;
            // n stays -1 when every split argument is a leaf (address 0 or 1); then no node is
            // recorded and the value is returned directly.
            int n = -1;
            for (int i = first; i < vArgs.Length; i++)
            {
                if (vArgs[i] > 1) n = Math.Max(n, BDD.MemoBdd[vArgs[i]].varIndex);
            }
            if (n < 0) return BddCallValue(vComp, vCallName, vArgs);
            // Clones keep unsplit positions, such as the argument 0 of Compose, the same in both
            // halves.
            int[] highArgs = (int[])vArgs.Clone();
            int[] lowArgs = (int[])vArgs.Clone();
            for (int i = first; i < vArgs.Length; i++)
            {
                highArgs[i] = BddCofactor(vArgs[i], n, true);
                lowArgs[i] = BddCofactor(vArgs[i], n, false);
            }
            // Each half's result is computed up front so that the recorded high and low calls
            // carry their own results.
            int highValue = BddCallValue(vComp, vCallName, highArgs);
            int lowValue = BddCallValue(vComp, vCallName, lowArgs);
            BddCallExpr highCall = BddCallExpr.NewBddCallApply(vCallName, Array.ConvertAll(highArgs, BddCallExpr.NewBddArg), highValue);
            BddCallExpr lowCall = BddCallExpr.NewBddCallApply(vCallName, Array.ConvertAll(lowArgs, BddCallExpr.NewBddArg), lowValue);
            BoolExpr e = BDD.Index2BoolExpr[n];
            BddCallExpr nodeCall = BddCallExpr.NewBddCallNode(new Tuple<BoolExpr, BddCallExpr, BddCallExpr, int>(e, highCall, lowCall, vRes));
            BddCallExpr nodeArg = BddCallExpr.NewBddCallNode(new Tuple<BoolExpr, BddCallExpr, BddCallExpr, int>(e, BddCallExpr.NewBddArg(highValue), BddCallExpr.NewBddArg(lowValue), vRes));
            // The entry lists three steps of the expansion: the node over the two sub-calls, the
            // same node with the sub-results as addresses, and the final address. F# Map.Add
            // replaces any earlier entry for the same call.
            callTable.contents = callTable.contents.Add(call, ListModule.OfArray(new[] { nodeCall, nodeArg, BddCallExpr.NewBddArg(vRes) }));
            // The low half is replayed before the high half; both may add further entries through
            // the same callTable reference.
            EvaluateBddCall(vComp, callTable, lowCall);
            EvaluateBddCall(vComp, callTable, highCall);
            // The result given by the caller is returned; it is not rebuilt from the halves.
            return vRes;
        }

        // ---- normal forms ----

        /// <summary>The clauses (sets of literals) of the equation lhs = rhs, from its canonical CNF.</summary>
        internal static FSharpSet<FSharpSet<BoolExpr>> EquationClauses(BoolExpr lhs, BoolExpr rhs)
        {
            return BDD.CanonicalCNFofBDD(BDD.BoolExpr2Bdd(MkBoolEqu(lhs, rhs)));
        }

        /// <summary>The atoms of a formula in the order they first occur.</summary>
        internal static List<BoolExpr> AtomsOf(BoolExpr phi, List<BoolExpr> acc)
        {
            // Constants have no atoms and connectives are walked left to right; anything else
            // counts as an atom and is added once. Example: (x∧y)∨¬x gives [x, y]. acc is returned
            // so calls can chain.
            switch (phi)
            {
                case BoolExpr.BoolConst _:
                    break;
                case BoolExpr.BoolNeg n: AtomsOf(n.item, acc); break;
                case BoolExpr.BoolConj c: AtomsOf(c.item1, acc); AtomsOf(c.item2, acc); break;
                case BoolExpr.BoolDisj d: AtomsOf(d.item1, acc); AtomsOf(d.item2, acc); break;
                case BoolExpr.BoolImpl i: AtomsOf(i.item1, acc); AtomsOf(i.item2, acc); break;
                case BoolExpr.BoolEqu q: AtomsOf(q.item1, acc); AtomsOf(q.item2, acc); break;
                case BoolExpr.BoolIte t: AtomsOf(t.item1, acc); AtomsOf(t.item2, acc); AtomsOf(t.item3, acc); break;
                default:
                    if (!acc.Contains(phi)) acc.Add(phi);
                    break;
            }
            return acc;
        }

        /// <summary>
        /// The Reed-Muller normal form of phi: the set of monomials (sets of atoms, the empty set
        /// being the constant 1) whose exclusive or is phi.
        /// </summary>
        public static FSharpSet<FSharpSet<BoolExpr>> CanonicalRMNF(BoolExpr phi)
        {
            // coef has 2^n entries; entry k is phi under the assignment in which atom j is true
            // exactly when bit j of k is set. Example: for x∨y the table is 0,1,1,1; the transform
            // turns it into 0,1,1,1 again, meaning x⊕y⊕xy.
            BoolExpr[] atoms = AtomsOf(phi, new List<BoolExpr>()).ToArray();
            int n = atoms.Length;
            bool[] coef = new bool[1 << n];
            for (int k = 0; k < coef.Length; k++)
            {
                FSharpMap<BoolExpr, bool> rho = MapModule.Empty<BoolExpr, bool>();
                for (int j = 0; j < n; j++) rho = rho.Add(atoms[j], ((k >> j) & 1) == 1);
                coef[k] = EvalBoolExpr(rho, phi);
            }
            // the binary Moebius transform turns the truth table into the monomial coefficients
            for (int j = 0; j < n; j++)
                for (int k = 0; k < coef.Length; k++)
                    if (((k >> j) & 1) == 1) coef[k] ^= coef[k ^ (1 << j)];
            // With no atoms, a true phi gives {{}} (the constant 1) and a false phi gives the
            // empty set.
            FSharpSet<FSharpSet<BoolExpr>> res = SetModule.Empty<FSharpSet<BoolExpr>>();
            for (int k = 0; k < coef.Length; k++)
            {
                // Bit j of k selects atoms[j]; k=0 yields the empty monomial.
                if (coef[k])
                    res = res.Add(SetModule.OfSeq(Enumerable.Range(0, n).Where(j => ((k >> j) & 1) == 1).Select(j => atoms[j])));
            }
            return res;
        }

        // ---- drawings ----

        /// <summary>
        /// Writes functional (or zero-suppressed) decision diagrams in dot: fddMap maps a node
        /// (variable, high, low) to its address, 0 and 1 are the leaves; roots are the addresses
        /// drawn. The false leaf and the edges to it are drawn only if showFalseLeaf.
        /// </summary>
        public static void FDD2Dot(TextWriter outStr, bool showFalseLeaf, FSharpList<int> roots, FSharpMap<Tuple<BoolExpr, int, int>, int> fddMap)
        {
            // Inverts the map so that the drawing can look a node up by its address.
            Dictionary<int, Tuple<BoolExpr, int, int>> nodes = new Dictionary<int, Tuple<BoolExpr, int, int>>();
            foreach (KeyValuePair<Tuple<BoolExpr, int, int>, int> kv in fddMap) nodes[kv.Value] = kv.Key;
            outStr.WriteLine("digraph FDD {");
            outStr.WriteLine("  node [shape=circle];");
            HashSet<int> seen = new HashSet<int>();
            // A depth-first walk from the roots; seen keeps a node shared by many parents from
            // being written twice.
            Stack<int> todo = new Stack<int>(roots);
            while (todo.Count > 0)
            {
                int a = todo.Pop();
                if (!seen.Add(a)) continue;
                // Leaves, and addresses absent from fddMap, are drawn as boxes labelled with their
                // number; the false leaf is left out unless showFalseLeaf.
                if (a <= 1 || !nodes.ContainsKey(a))
                {
                    if (a != 0 || showFalseLeaf)
                        outStr.WriteLine("  n{0} [shape=box,label=\"{1}\"];", a, a == 0 ? "0" : (a == 1 ? "1" : a.ToString()));
                    continue;
                }
                Tuple<BoolExpr, int, int> nd = nodes[a];
                outStr.WriteLine("  n{0} [label=\"{1}\"];", a, nd.Item1.ToString());
                // Solid edges lead to the high child and dashed edges to the low child. The low
                // child is pushed first, so the high child is visited first.
                if (nd.Item2 != 0 || showFalseLeaf) outStr.WriteLine("  n{0} -> n{1} [style=solid];", a, nd.Item2);
                if (nd.Item3 != 0 || showFalseLeaf) outStr.WriteLine("  n{0} -> n{1} [style=dashed];", a, nd.Item3);
                todo.Push(nd.Item3);
                todo.Push(nd.Item2);
            }
            // The roots are labelled f0, f1 and so on in list order; a root listed twice gets two
            // labels.
            int r = 0;
            foreach (int root in roots)
            {
                outStr.WriteLine("  r{0} [shape=plaintext,label=\"f{0}\"];", r);
                outStr.WriteLine("  r{0} -> n{1};", r, root);
                r++;
            }
            outStr.WriteLine("}");
        }

        /// <summary>A sequent calculus proof: each node is a sequent Γ ⊢ Δ, the rule applied, and the proofs of its premises.</summary>
        [Serializable]
        public abstract class SequentProofTree : IEquatable<SequentProofTree>
        {
            /// <summary>
            /// The internal constructor means only the nested SequentNode can derive from the
            /// class, which is why Tag is always SequentNode.
            /// </summary>
            internal SequentProofTree() { }

            public static class Tags { public const int SequentNode = 0; }

            public int Tag => Tags.SequentNode;

            public static SequentProofTree NewSequentNode(FSharpList<BoolExpr> item1, FSharpList<BoolExpr> item2, string item3, FSharpList<SequentProofTree> item4) => new SequentNode(item1, item2, item3, item4);

            public bool IsSequentNode => this is SequentNode;

            [Serializable]
            public sealed class SequentNode : SequentProofTree
            {
                internal readonly FSharpList<BoolExpr> item1;
                internal readonly FSharpList<BoolExpr> item2;
                internal readonly string item3;
                internal readonly FSharpList<SequentProofTree> item4;
                internal SequentNode(FSharpList<BoolExpr> item1, FSharpList<BoolExpr> item2, string item3, FSharpList<SequentProofTree> item4) { this.item1 = item1; this.item2 = item2; this.item3 = item3; this.item4 = item4; }
                public FSharpList<BoolExpr> Item1 => item1;
                public FSharpList<BoolExpr> Item2 => item2;
                public string Item3 => item3;
                public FSharpList<SequentProofTree> Item4 => item4;
            }

            /// <summary>
            /// Compares the antecedents, the succedents, the rule name and the premises, the last
            /// recursively through list equality. A null argument is never equal.
            /// </summary>
            public bool Equals(SequentProofTree obj)
            {
                SequentNode a = (SequentNode)this;
                SequentNode b = obj as SequentNode;
                return b != null && a.item1.Equals(b.item1) && a.item2.Equals(b.item2) && a.item3 == b.item3 && a.item4.Equals(b.item4);
            }

            public override bool Equals(object obj) => Equals(obj as SequentProofTree);

            public override int GetHashCode()
            {
                SequentNode a = (SequentNode)this;
                // A null rule name is hashed as the empty string.
                return ((a.item1.GetHashCode() * 31 + a.item2.GetHashCode()) * 31 + (a.item3 ?? "").GetHashCode()) * 31 + a.item4.GetHashCode();
            }
        }

        /// <summary>Writes a sequent proof tree in dot, the conclusion at the top, each node labelled "Γ ⊢ Δ" with the rule on its edges.</summary>
        public static void SequentProofTree2Dot(TextWriter outStr, SequentProofTree proof)
        {
            outStr.WriteLine("digraph SequentProof {");
            outStr.WriteLine("  node [shape=box];");
            int next = 0;
            // draw is declared first so the lambda can call itself. Nodes are numbered in
            // preorder: the conclusion is s0 and its premises follow depth first, so for two
            // premises, the first a leaf, the ids are s0, s1, s2.
            Func<SequentProofTree, int> draw = null;
            draw = t =>
            {
                SequentProofTree.SequentNode s = (SequentProofTree.SequentNode)t;
                int id = next++;
                string label = string.Join(", ", s.Item1.Select(e => e.ToString())) + " ⊢ " + string.Join(", ", s.Item2.Select(e => e.ToString()));
                // Double quotes in the sequent are escaped so the dot label stays one string.
                outStr.WriteLine("  s{0} [label=\"{1}\"];", id, label.Replace("\"", "\\\""));
                foreach (SequentProofTree p in s.Item4)
                {
                    int c = draw(p);
                    // The edge from a node to each premise carries the parent's rule name.
                    outStr.WriteLine("  s{0} -> s{1} [label=\"{2}\"];", id, c, s.Item3);
                }
                return id;
            };
            draw(proof);
            outStr.WriteLine("}");
        }

        // ---- the pages of LogicMinimizationTool ----

        /// <summary>The Gray code of the given number of bits, as a list of bit vectors (most significant bit first).</summary>
        internal static int[] GrayCode(int bits)
        {
            // i XOR (i>>1) makes neighbouring codes differ in one bit: 2 bits give 0,1,3,2. 0 bits
            // give the single code 0.
            return Enumerable.Range(0, 1 << bits).Select(i => i ^ (i >> 1)).ToArray();
        }

        /// <summary>The minterm index (first variable most significant) of row r and column c of a KV diagram.</summary>
        internal static FSharpMap<BoolExpr, bool> KvAssignment(BoolExpr[] vars, int rowBits, int r, int c)
        {
            // The row number supplies the first rowBits variables, its top bit going to vars[0],
            // and the column number supplies the rest. Example: for [a,b,c] with rowBits 1, r=1
            // and c=2, a and b are true and c is false.
            int colBits = vars.Length - rowBits;
            FSharpMap<BoolExpr, bool> rho = MapModule.Empty<BoolExpr, bool>();
            for (int j = 0; j < rowBits; j++) rho = rho.Add(vars[j], ((r >> (rowBits - 1 - j)) & 1) == 1);
            for (int j = 0; j < colBits; j++) rho = rho.Add(vars[rowBits + j], ((c >> (colBits - 1 - j)) & 1) == 1);
            return rho;
        }

        /// <summary>Writes one KV diagram as an HTML table; cell gives the text of a cell.</summary>
        internal static void PrintKarnaughTable(BoolExpr[] vars, string caption, Func<FSharpMap<BoolExpr, bool>, string> cell)
        {
            // Rows take the smaller half of the variables: 3 variables give 2 rows by 4 columns.
            int rowBits = vars.Length / 2;
            int colBits = vars.Length - rowBits;
            int[] rows = GrayCode(rowBits);
            int[] cols = GrayCode(colBits);
            // Headers are written in binary padded to the width; a width of 0 gives an empty
            // header, as with a single variable, which has no row bits.
            Func<int, int, string> bits = (v, w) => w == 0 ? "" : Convert.ToString(v, 2).PadLeft(w, '0');
            Console.Out.Write("<table>\n");
            // The caption is written as given, so callers encode it with Html first.
            Console.Out.Write("<caption>{0}</caption>\n", caption);
            Console.Out.Write("<tr><th>{0} \\ {1}</th>", Html(string.Join("", vars.Take(rowBits).Select(v => v.ToString()))), Html(string.Join("", vars.Skip(rowBits).Select(v => v.ToString()))));
            foreach (int c in cols) Console.Out.Write("<th>{0}</th>", bits(c, colBits));
            Console.Out.Write("</tr>\n");
            foreach (int r in rows)
            {
                Console.Out.Write("<tr><th>{0}</th>", bits(r, rowBits));
                foreach (int c in cols) Console.Out.Write("<td>{0}</td>", cell(KvAssignment(vars, rowBits, r, c)));
                Console.Out.Write("</tr>\n");
            }
            Console.Out.Write("</table>\n<br>\n");
        }

        /// <summary>
        /// Prints the KV diagram of phi over vars (1 where phi holds, 0 where not, - outside the care
        /// set), then one diagram per prime implicant of the minimal cover, marking its cells.
        /// </summary>
        public static void PrintKarnaughDiagrams(FSharpList<BoolExpr> vars, BoolExpr phi, BoolExpr careSet, FSharpSet<BoolExpr> minimalCover, Unit unitVar)
        {
            BoolExpr[] v = vars.ToArray();
            Console.Out.Write("<h3>KV Diagram of {0}</h3>\n", Html(phi.ToString()));
            // The care set is checked first, so a cell outside it shows "-" whatever phi gives
            // there.
            PrintKarnaughTable(v, Html(phi.ToString()), rho => !EvalBoolExpr(rho, careSet) ? "-" : (EvalBoolExpr(rho, phi) ? "1" : "0"));
            // the cover names its prime implicants; their cubes come from the same minimisation
            var primes = LogicMin.QuineMcCluskeyMinimalDNF(vars, careSet, phi).Item2.ToDictionary(p => p.Item1, p => p.Item2.Item2);
            Console.Out.Write("<h3>Minimal Cover</h3>\n");
            List<string> terms = new List<string>();
            foreach (BoolExpr imp in minimalCover)
            {
                // Members of the cover that are not among the prime implicant names are skipped.
                if (!primes.TryGetValue(imp, out Tuple<FSharpSet<BoolExpr>, FSharpSet<BoolExpr>> cube)) continue;
                string text = CubeText(v, cube);
                terms.Add(text);
                // A cell is marked when every positive atom is true and every negative atom false
                // there; rho must hold each cube atom, or the indexer throws.
                PrintKarnaughTable(v, Html(imp.ToString() + " = " + text), rho => cube.Item1.All(a => rho[a]) && cube.Item2.All(a => !rho[a]) ? "1" : "");
            }
            // An empty cover prints "false".
            Console.Out.Write("<p>Minimal DNF: {0}</p>\n", Html(terms.Count == 0 ? "false" : string.Join(" | ", terms)));
        }

        /// <summary>
        /// Prints the Quine table, the prime implicants, the prime implicant chart over the minterms
        /// where phi and the care set hold, the irredundant covers and the minimal DNF.
        /// </summary>
        public static void PrintQuineMcCluskeyTables(FSharpList<BoolExpr> vars, BoolExpr phi, BoolExpr careSet, FSharpList<FSharpList<FSharpList<Tuple<FSharpSet<int>, Tuple<FSharpSet<BoolExpr>, FSharpSet<BoolExpr>>>>>> quineTable, FSharpList<Tuple<BoolExpr, Tuple<FSharpSet<int>, Tuple<FSharpSet<BoolExpr>, FSharpSet<BoolExpr>>>>> primeImplicants, FSharpSet<BoolExpr> minimalCover, FSharpSet<FSharpSet<BoolExpr>> covers, BoolExpr minimalDnf, Unit unitVar)
        {
            BoolExpr[] v = vars.ToArray();
            int n = v.Length;
            Console.Out.Write("<h3>Quine Table</h3>\n");
            LogicMin.QuineTable2Html(vars, quineTable);
            List<int> required = new List<int>();
            // Minterm k sets v[j] from bit n-1-j, the same order as KvAssignment: with 3
            // variables, k=5 (101) sets v0 and v2 true. Only minterms inside both phi and the care
            // set become chart columns.
            for (int k = 0; k < (1 << n); k++)
            {
                FSharpMap<BoolExpr, bool> rho = MapModule.Empty<BoolExpr, bool>();
                for (int j = 0; j < n; j++) rho = rho.Add(v[j], ((k >> (n - 1 - j)) & 1) == 1);
                if (EvalBoolExpr(rho, phi) && EvalBoolExpr(rho, careSet)) required.Add(k);
            }
            Console.Out.Write("<h3>Prime Implicants</h3>\n<table>\n<tr><th>name</th><th>minterms</th><th>cube</th>");
            foreach (int k in required) Console.Out.Write("<th>{0}</th>", k);
            Console.Out.Write("</tr>\n");
            foreach (Tuple<BoolExpr, Tuple<FSharpSet<int>, Tuple<FSharpSet<BoolExpr>, FSharpSet<BoolExpr>>>> p in primeImplicants)
            {
                Console.Out.Write("<tr><td>{0}</td><td>{1}</td><td>{2}</td>", Html(p.Item1.ToString()), LogicMin.QuineCube2BitvecStr<int>(vars, p.Item2.Item1, p.Item2.Item2), Html(CubeText(v, p.Item2.Item2)));
                // An X marks each column whose minterm the implicant covers.
                foreach (int k in required) Console.Out.Write("<td>{0}</td>", p.Item2.Item1.Contains(k) ? "X" : "");
                Console.Out.Write("</tr>\n");
            }
            Console.Out.Write("</table>\n");
            Console.Out.Write("<h3>Irredundant Covers</h3>\n<ul>\n");
            foreach (FSharpSet<BoolExpr> c in covers)
            {
                // The doubled braces print literal braces; the cover equal to minimalCover as a
                // set is marked minimal.
                Console.Out.Write("<li>{{{0}}}{1}</li>\n", Html(string.Join(",", c.Select(e => e.ToString()))), c.Equals(minimalCover) ? " (minimal)" : "");
            }
            Console.Out.Write("</ul>\n");
            Console.Out.Write("<p>Minimal DNF: {0}</p>\n", Html(minimalDnf.ToString()));
        }

        /// <summary>
        /// Escapes characters such as &lt;, &gt; and &amp; so formulas print as text in the page.
        /// </summary>
        internal static string Html(string s) => System.Net.WebUtility.HtmlEncode(s);

        /// <summary>A cube (positive and negative atoms) as a conjunction of literals in the order of the variables.</summary>
        internal static string CubeText(BoolExpr[] vars, Tuple<FSharpSet<BoolExpr>, FSharpSet<BoolExpr>> cube)
        {
            // Literals follow the order of vars, negative ones prefixed with "!"; cube atoms not
            // in vars are left out. Example: vars [a,b,c] and cube ({a},{c}) give "a&!c", and an
            // empty cube gives "true".
            IEnumerable<string> lits = vars.Where(e => cube.Item1.Contains(e) || cube.Item2.Contains(e)).Select(e => (cube.Item1.Contains(e) ? "" : "!") + e.ToString());
            string s = string.Join("&", lits);
            return s.Length == 0 ? "true" : s;
        }
    }
}
