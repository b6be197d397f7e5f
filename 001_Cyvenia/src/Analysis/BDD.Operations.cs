namespace Cyvenia.Analysis;

using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using App.Configuration;
using BoolExpr = Cyvenia.Core.Expressions.BoolExpr;

/// <summary>
/// Reduced ordered BDDs. A BDD is an int address into MemoBdd: 0 is the false leaf, 1 the true
/// leaf, every other address an inner node (varIndex, lowChild, highChild) whose variable is
/// Index2BoolExpr[varIndex]; a larger index lies nearer the root. The tables are the state held
/// in App.Configuration.BddCaches.
/// </summary>
public static partial class BDD {
    /// <summary>
    /// A node of the table: the variable index, the child for false, the child for true and the
    /// variable itself (None for the leaves, whose varIndex is their value 0 or 1 and whose
    /// children are 0).
    /// </summary>
    [Serializable]
    public sealed class BddNode : IEquatable<BddNode>, IStructuralEquatable, IComparable<BddNode>, IComparable, IStructuralComparable {
        public BddNode(int varIndex, int lowChild, int highChild, FSharpOption<BoolExpr> atom) {
            this.varIndex = varIndex;
            this.lowChild = lowChild;
            this.highChild = highChild;
            this.atom = atom;
        }

        public int varIndex { get; }
        public int lowChild { get; }
        public int highChild { get; }
        public FSharpOption<BoolExpr> atom { get; }

        public int CompareTo(BddNode obj) {
            if (obj == null) return 1;
            int c = varIndex.CompareTo(obj.varIndex);
            if (c != 0) return c;
            c = lowChild.CompareTo(obj.lowChild);
            if (c != 0) return c;
            c = highChild.CompareTo(obj.highChild);
            if (c != 0) return c;
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, atom, obj.atom);
        }

        public int CompareTo(object obj) => CompareTo((BddNode)obj);

        public int CompareTo(object obj, IComparer comp) => CompareTo((BddNode)obj);

        public int GetHashCode(IEqualityComparer comp) => ((varIndex * 31 + lowChild) * 31 + highChild);

        public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        public bool Equals(object obj, IEqualityComparer comp) => Equals(obj as BddNode);

        public bool Equals(BddNode obj) {
            return obj != null && varIndex == obj.varIndex && lowChild == obj.lowChild && highChild == obj.highChild
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(atom, obj.atom);
        }

        public override bool Equals(object obj) => Equals(obj as BddNode);
    }

    /// <summary>The binary Boolean operators that Apply combines two BDDs with.</summary>
    [Serializable]
    public sealed class BinBoolOps : IEquatable<BinBoolOps>, IStructuralEquatable, IComparable<BinBoolOps>, IComparable, IStructuralComparable {
        public static class Tags {
            public const int CONJ = 0;
            public const int DISJ = 1;
            public const int IMPL = 2;
            public const int EQUI = 3;
        }

        internal readonly int _tag;

        internal BinBoolOps(int tag) { _tag = tag; }

        public int Tag => _tag;

        internal static readonly BinBoolOps _unique_CONJ = new BinBoolOps(0);
        internal static readonly BinBoolOps _unique_DISJ = new BinBoolOps(1);
        internal static readonly BinBoolOps _unique_IMPL = new BinBoolOps(2);
        internal static readonly BinBoolOps _unique_EQUI = new BinBoolOps(3);

        public static BinBoolOps CONJ => _unique_CONJ;
        public static BinBoolOps DISJ => _unique_DISJ;
        public static BinBoolOps IMPL => _unique_IMPL;
        public static BinBoolOps EQUI => _unique_EQUI;

        public bool IsCONJ => _tag == 0;
        public bool IsDISJ => _tag == 1;
        public bool IsIMPL => _tag == 2;
        public bool IsEQUI => _tag == 3;

        public int CompareTo(BinBoolOps obj) => obj == null ? 1 : _tag.CompareTo(obj._tag);
        public int CompareTo(object obj) => CompareTo((BinBoolOps)obj);
        public int CompareTo(object obj, IComparer comp) => CompareTo((BinBoolOps)obj);
        public int GetHashCode(IEqualityComparer comp) => _tag;
        public override int GetHashCode() => _tag;
        public bool Equals(object obj, IEqualityComparer comp) => Equals(obj as BinBoolOps);
        public bool Equals(BinBoolOps obj) => obj != null && _tag == obj._tag;
        public override bool Equals(object obj) => Equals(obj as BinBoolOps);
        public override string ToString() => new[] { "CONJ", "DISJ", "IMPL", "EQUI" }[_tag];
    }

    /// <summary>The operation a result of BddCaches.ApplyCache was computed by.</summary>
    [Serializable]
    public sealed class BddAlgorithm : IEquatable<BddAlgorithm>, IStructuralEquatable, IComparable<BddAlgorithm>, IComparable, IStructuralComparable {
        public static class Tags {
            public const int ApplyAlg = 0;
            public const int ExistsAlg = 1;
        }

        internal readonly int _tag;

        internal BddAlgorithm(int tag) { _tag = tag; }

        public int Tag => _tag;

        internal static readonly BddAlgorithm _unique_ApplyAlg = new BddAlgorithm(0);
        internal static readonly BddAlgorithm _unique_ExistsAlg = new BddAlgorithm(1);

        public static BddAlgorithm ApplyAlg => _unique_ApplyAlg;
        public static BddAlgorithm ExistsAlg => _unique_ExistsAlg;

        public bool IsApplyAlg => _tag == 0;
        public bool IsExistsAlg => _tag == 1;

        public int CompareTo(BddAlgorithm obj) => obj == null ? 1 : _tag.CompareTo(obj._tag);
        public int CompareTo(object obj) => CompareTo((BddAlgorithm)obj);
        public int CompareTo(object obj, IComparer comp) => CompareTo((BddAlgorithm)obj);
        public int GetHashCode(IEqualityComparer comp) => _tag;
        public override int GetHashCode() => _tag;
        public bool Equals(object obj, IEqualityComparer comp) => Equals(obj as BddAlgorithm);
        public bool Equals(BddAlgorithm obj) => obj != null && _tag == obj._tag;
        public override bool Equals(object obj) => Equals(obj as BddAlgorithm);
    }

    /// <summary>The node table: MemoBdd[adr] is the node at address adr.</summary>
    public static BddNode[] MemoBdd {
        get {
            if (BddCaches.NodeTable.Length == 0) {
                Initialize(FSharpList<BoolExpr>.Empty);
            }
            return BddCaches.NodeTable;
        }
    }

    /// <summary>The variables in their order: Index2BoolExpr[i] is the variable of index i.</summary>
    public static BoolExpr[] Index2BoolExpr => BddCaches.Exprs;

    /// <summary>The index of each variable, the reverse of Index2BoolExpr.</summary>
    public static FSharpMap<BoolExpr, int> BoolExpr2Index => BddCaches.ExprIndices;

    /// <summary>
    /// Empties all tables and orders the given variables first, in the order of the list; other
    /// variables get the next indices when BoolExpr2Bdd first meets them.
    /// </summary>
    public static void Initialize(FSharpList<BoolExpr> vars) {
        BddCaches.Exprs = new BoolExpr[0];
        BddCaches.ExprIndices = MapModule.Empty<BoolExpr, int>();
        BddCaches.CachedIndices = new FSharpOption<int>[0];
        BddCaches.NodeTable = new BddNode[1024];
        BddCaches.NodeTable[0] = BddCaches.FalseNode;
        BddCaches.NodeTable[1] = BddCaches.TrueNode;
        BddCaches.UniqueTable.Clear();
        BddCaches.ApplyCache.Clear();
        BddCaches.NextNodeId = 2;
        BddCaches.FreeIds = SetModule.Empty<int>();
        foreach (BoolExpr v in vars) {
            VarIndexOf(v);
        }
    }

    /// <summary>The index of an atom, registering it as the last variable when it is new.</summary>
    internal static int VarIndexOf(BoolExpr atom) {
        FSharpOption<int> i = BddCaches.ExprIndices.TryFind(atom);
        if (i != null) {
            return i.Value;
        }
        int n = BddCaches.Exprs.Length;
        BddCaches.Exprs = BddCaches.Exprs.Append(atom).ToArray();
        BddCaches.CachedIndices = BddCaches.CachedIndices.Append(null).ToArray();
        BddCaches.ExprIndices = BddCaches.ExprIndices.Add(atom, n);
        return n;
    }

    /// <summary>
    /// The node (var ? high : low), shared with an equal node made before; no node is made when
    /// both children are equal.
    /// </summary>
    public static int MkBddNode(int var, int high, int low) {
        if (high == low) {
            return low;
        }
        BddNode[] table = MemoBdd;
        Tuple<int, int, int> key = new Tuple<int, int, int>(var, low, high);
        if (BddCaches.UniqueTable.TryGetValue(key, out int adr)) {
            return adr;
        }
        if (!BddCaches.FreeIds.IsEmpty) {
            adr = BddCaches.FreeIds.MinimumElement;
            BddCaches.FreeIds = BddCaches.FreeIds.Remove(adr);
        }
        else {
            if (BddCaches.NextNodeId >= BddCaches.MaxNodes) {
                throw new InvalidOperationException("BDD node table full (" + BddCaches.MaxNodes + " nodes)");
            }
            adr = BddCaches.NextNodeId;
            BddCaches.NextNodeId = adr + 1;
            if (adr >= table.Length) {
                Array.Resize(ref BddCaches.NodeTable, 2 * table.Length);
            }
        }
        BddCaches.NodeTable[adr] = new BddNode(var, low, high, FSharpOption<BoolExpr>.Some(BddCaches.Exprs[var]));
        BddCaches.UniqueTable[key] = adr;
        return adr;
    }

    /// <summary>The BDD of the variable with index i.</summary>
    internal static int VarBdd(int i) {
        FSharpOption<int> c = BddCaches.CachedIndices[i];
        if (c == null) {
            c = FSharpOption<int>.Some(MkBddNode(i, 1, 0));
            BddCaches.CachedIndices[i] = c;
        }
        return c.Value;
    }

    internal static bool ApplyOp(BinBoolOps op, bool a, bool b) {
        switch (op.Tag) {
            case BinBoolOps.Tags.CONJ: return a && b;
            case BinBoolOps.Tags.DISJ: return a || b;
            case BinBoolOps.Tags.IMPL: return !a || b;
            default: return a == b;
        }
    }

    internal static int TopVar(int adr) => adr < 2 ? -1 : MemoBdd[adr].varIndex;

    internal static int Low(int adr, int var) => adr >= 2 && MemoBdd[adr].varIndex == var ? MemoBdd[adr].lowChild : adr;

    internal static int High(int adr, int var) => adr >= 2 && MemoBdd[adr].varIndex == var ? MemoBdd[adr].highChild : adr;

    internal static bool CacheFind(BddAlgorithm alg, FSharpList<int> args, out int result) {
        return BddCaches.ApplyCache.TryGetValue(new Tuple<BddAlgorithm, FSharpList<int>>(alg, args), out result);
    }

    internal static int CacheStore(BddAlgorithm alg, FSharpList<int> args, int result) {
        if (BddCaches.CacheLimit > 0 && BddCaches.ApplyCache.Count >= BddCaches.CacheLimit) {
            BddCaches.ApplyCache.Clear();
        }
        BddCaches.ApplyCache[new Tuple<BddAlgorithm, FSharpList<int>>(alg, args)] = result;
        return result;
    }

    /// <summary>The BDD of (a op b).</summary>
    public static int Apply(BinBoolOps op, int a, int b) {
        if (a < 2 && b < 2) {
            return ApplyOp(op, a == 1, b == 1) ? 1 : 0;
        }
        switch (op.Tag) {
            case BinBoolOps.Tags.CONJ:
                if (a == 0 || b == 0) return 0;
                if (a == 1 || a == b) return b;
                if (b == 1) return a;
                break;
            case BinBoolOps.Tags.DISJ:
                if (a == 1 || b == 1) return 1;
                if (a == 0 || a == b) return b;
                if (b == 0) return a;
                break;
            case BinBoolOps.Tags.IMPL:
                if (a == 0 || b == 1 || a == b) return 1;
                if (a == 1) return b;
                break;
            default:
                if (a == b) return 1;
                if (a == 1) return b;
                if (b == 1) return a;
                break;
        }
        FSharpList<int> args = ListModule.OfArray(new int[] { op.Tag, a, b });
        if (CacheFind(BddAlgorithm.ApplyAlg, args, out int res)) {
            return res;
        }
        int v = Math.Max(TopVar(a), TopVar(b));
        int high = Apply(op, High(a, v), High(b, v));
        int low = Apply(op, Low(a, v), Low(b, v));
        return CacheStore(BddAlgorithm.ApplyAlg, args, MkBddNode(v, high, low));
    }

    public static int Negate(int a) {
        return Apply(BinBoolOps.IMPL, a, 0);
    }

    public static int MkListConj(FSharpList<int> l) {
        return ListModule.Fold(FuncConvert.FromFunc<int, int, int>((x, y) => Apply(BinBoolOps.CONJ, x, y)), 1, l);
    }

    public static bool CheckImplies(int a, int b) {
        return Apply(BinBoolOps.IMPL, a, b) == 1;
    }

    /// <summary>The BDD of a Boolean expression; other than the connectives, each subexpression is a variable.</summary>
    public static int BoolExpr2Bdd(BoolExpr e) {
        if (BddCaches.NodeTable.Length == 0) {
            Initialize(FSharpList<BoolExpr>.Empty);
        }
        switch (e) {
            case BoolExpr.BoolConst c:
                return c.Item ? 1 : 0;
            case BoolExpr.BoolNeg n:
                return Negate(BoolExpr2Bdd(n.Item));
            case BoolExpr.BoolConj c:
                return Apply(BinBoolOps.CONJ, BoolExpr2Bdd(c.Item1), BoolExpr2Bdd(c.Item2));
            case BoolExpr.BoolDisj d:
                return Apply(BinBoolOps.DISJ, BoolExpr2Bdd(d.Item1), BoolExpr2Bdd(d.Item2));
            case BoolExpr.BoolImpl i:
                return Apply(BinBoolOps.IMPL, BoolExpr2Bdd(i.Item1), BoolExpr2Bdd(i.Item2));
            case BoolExpr.BoolEqu q:
                return Apply(BinBoolOps.EQUI, BoolExpr2Bdd(q.Item1), BoolExpr2Bdd(q.Item2));
            case BoolExpr.BoolIte t:
                int c0 = BoolExpr2Bdd(t.Item1);
                return Apply(BinBoolOps.DISJ, Apply(BinBoolOps.CONJ, c0, BoolExpr2Bdd(t.Item2)), Apply(BinBoolOps.CONJ, Negate(c0), BoolExpr2Bdd(t.Item3)));
            default:
                return VarBdd(VarIndexOf(e));
        }
    }

    /// <summary>The variable indices on the paths of a BDD (for a cube: its variables).</summary>
    internal static FSharpSet<int> Support(int adr) {
        HashSet<int> seen = new HashSet<int>();
        SortedSet<int> vars = new SortedSet<int>();
        Stack<int> todo = new Stack<int>();
        todo.Push(adr);
        while (todo.Count > 0) {
            int a = todo.Pop();
            if (a >= 2 && seen.Add(a)) {
                BddNode n = MemoBdd[a];
                vars.Add(n.varIndex);
                todo.Push(n.lowChild);
                todo.Push(n.highChild);
            }
        }
        return SetModule.OfSeq(vars);
    }

    internal static int ExistsVars(int varsBdd, FSharpSet<int> vars, int f) {
        if (f < 2) {
            return f;
        }
        BddNode n = MemoBdd[f];
        if (vars.IsEmpty || vars.MinimumElement > n.varIndex) {
            return f;
        }
        FSharpList<int> args = ListModule.OfArray(new int[] { varsBdd, f });
        if (CacheFind(BddAlgorithm.ExistsAlg, args, out int res)) {
            return res;
        }
        int high = ExistsVars(varsBdd, vars, n.highChild);
        int low = ExistsVars(varsBdd, vars, n.lowChild);
        res = vars.Contains(n.varIndex) ? Apply(BinBoolOps.DISJ, high, low) : MkBddNode(n.varIndex, high, low);
        return CacheStore(BddAlgorithm.ExistsAlg, args, res);
    }

    /// <summary>∃x1..xn. f, where varsBdd is the cube x1 ∧ .. ∧ xn.</summary>
    public static int Exists(int varsBdd, int f) {
        return ExistsVars(varsBdd, Support(varsBdd), f);
    }

    /// <summary>∀x1..xn. f, where varsBdd is the cube x1 ∧ .. ∧ xn.</summary>
    public static int Forall(int varsBdd, int f) {
        return Negate(Exists(varsBdd, Negate(f)));
    }

    /// <summary>∃x1..xn. f ∧ g (the relational product).</summary>
    public static int ExistsAnd(int varsBdd, int f, int g) {
        return Exists(varsBdd, Apply(BinBoolOps.CONJ, f, g));
    }

    /// <summary>Renames the variables of a BDD by index; indices the map lacks stay.</summary>
    public static int Relabel(FSharpMap<int, int> m, int bdd) {
        Dictionary<int, int> memo = new Dictionary<int, int>();
        Func<int, int> rel = null;
        rel = a => {
            if (a < 2) {
                return a;
            }
            if (memo.TryGetValue(a, out int r)) {
                return r;
            }
            BddNode n = MemoBdd[a];
            FSharpOption<int> w = m.TryFind(n.varIndex);
            int v = VarBdd(w == null ? n.varIndex : w.Value);
            int high = rel(n.highChild);
            int low = rel(n.lowChild);
            r = Apply(BinBoolOps.DISJ, Apply(BinBoolOps.CONJ, v, high), Apply(BinBoolOps.CONJ, Negate(v), low));
            memo[a] = r;
            return r;
        };
        return rel(bdd);
    }

    internal static void CollectPaths(int adr, FSharpMap<int, bool> path, List<FSharpMap<int, bool>> paths) {
        if (adr == 1) {
            paths.Add(path);
        }
        else if (adr >= 2) {
            BddNode n = MemoBdd[adr];
            CollectPaths(n.lowChild, path.Add(n.varIndex, false), paths);
            CollectPaths(n.highChild, path.Add(n.varIndex, true), paths);
        }
    }

    /// <summary>The paths to the true leaf, each as the values it gives its variables.</summary>
    public static FSharpSet<FSharpMap<int, bool>> AllSat(int bdd) {
        List<FSharpMap<int, bool>> paths = new List<FSharpMap<int, bool>>();
        CollectPaths(bdd, MapModule.Empty<int, bool>(), paths);
        return SetModule.OfSeq(paths);
    }

    /// <summary>One path to the true leaf (the false child first); the empty map for the true leaf.</summary>
    public static FSharpMap<int, bool> OneSat(int bdd) {
        if (bdd == 0) {
            throw new ArgumentException("OneSat: the BDD is unsatisfiable");
        }
        FSharpMap<int, bool> path = MapModule.Empty<int, bool>();
        while (bdd >= 2) {
            BddNode n = MemoBdd[bdd];
            if (n.lowChild != 0) {
                path = path.Add(n.varIndex, false);
                bdd = n.lowChild;
            }
            else {
                path = path.Add(n.varIndex, true);
                bdd = n.highChild;
            }
        }
        return path;
    }

    internal static BoolExpr Literal(int var, bool positive) {
        BoolExpr x = BddCaches.Exprs[var];
        return positive ? x : BoolExpr.NewBoolNeg(x);
    }

    /// <summary>The assignments of the support of bdd with the value want, each as its literal set.</summary>
    internal static FSharpSet<FSharpSet<BoolExpr>> FullAssignments(int bdd, bool want, bool negateLiterals) {
        int[] vars = Support(bdd).Reverse().ToArray();
        List<FSharpSet<BoolExpr>> result = new List<FSharpSet<BoolExpr>>();
        Action<int, int, FSharpSet<BoolExpr>> walk = null;
        walk = (i, adr, lits) => {
            if (adr < 2) {
                if ((adr == 1) != want) {
                    return;
                }
            }
            if (i == vars.Length) {
                result.Add(lits);
                return;
            }
            int v = vars[i];
            walk(i + 1, Low(adr, v), lits.Add(Literal(v, negateLiterals)));
            walk(i + 1, High(adr, v), lits.Add(Literal(v, !negateLiterals)));
        };
        walk(0, bdd, SetModule.Empty<BoolExpr>());
        return SetModule.OfSeq(result);
    }

    /// <summary>The canonical DNF: the set of minterms (literal sets) over the variables of bdd.</summary>
    public static FSharpSet<FSharpSet<BoolExpr>> CanonicalDNFofBDD(int bdd) {
        return FullAssignments(bdd, true, false);
    }

    /// <summary>The canonical CNF: the set of maxterms (literal sets) over the variables of bdd.</summary>
    public static FSharpSet<FSharpSet<BoolExpr>> CanonicalCNFofBDD(int bdd) {
        return FullAssignments(bdd, false, true);
    }

    /// <summary>The variable of an index paired with the value (index → literal pair).</summary>
    internal static Tuple<BoolExpr, a> IndexPairToVarPair<a>(Tuple<int, a> tupledArg) {
        return new Tuple<BoolExpr, a>(BddCaches.Exprs[tupledArg.Item1], tupledArg.Item2);
    }

    /// <summary>
    /// Writes the BDDs of bddList as one dot graph: inner nodes as circles labelled by their
    /// variable (and by their address if showAddresses), high edges solid, low edges dashed; the
    /// false leaf and the edges to it are drawn only if showFalseLeaf.
    /// </summary>
    public static void WriteBddList2DotFile(bool showFalseLeaf, bool showAddresses, FSharpList<int> bddList, TextWriter outStr) {
        outStr.Write("digraph BDD {\n");
        outStr.Write("  node[shape=circle,fontname=Courier,fontsize=10];\n");
        HashSet<int> seen = new HashSet<int>();
        Stack<int> todo = new Stack<int>();
        int r = 0;
        foreach (int root in bddList) {
            outStr.Write("  root{0} [shape=plaintext,label=\"f{0}\"];\n", r);
            if (root != 0 || showFalseLeaf) {
                outStr.Write("  root{0} -> n{1};\n", r, root);
            }
            todo.Push(root);
            r++;
        }
        while (todo.Count > 0) {
            int a = todo.Pop();
            if (!seen.Add(a)) {
                continue;
            }
            if (a < 2) {
                if (a == 1 || showFalseLeaf) {
                    outStr.Write("  n{0} [shape=box,label=\"{0}\"];\n", a);
                }
                continue;
            }
            BddNode n = MemoBdd[a];
            string label = BddCaches.Exprs[n.varIndex].ToString().Replace("\\", "\\\\").Replace("\"", "\\\"");
            outStr.Write("  n{0} [label=\"{1}\"];\n", a, showAddresses ? label + "\\n" + a : label);
            if (n.highChild != 0 || showFalseLeaf) {
                outStr.Write("  n{0} -> n{1};\n", a, n.highChild);
            }
            if (n.lowChild != 0 || showFalseLeaf) {
                outStr.Write("  n{0} -> n{1} [style=dashed];\n", a, n.lowChild);
            }
            todo.Push(n.lowChild);
            todo.Push(n.highChild);
        }
        outStr.Write("}\n");
    }
}
