/*
 * Turns a Boolean expression into clauses by giving each connective's subformula an atom of its
 * own, then searches for a satisfying assignment with a DPLL loop; it can also send the expression
 * to the external z3 program as SMT-LIB text. BoolExpr2Clauses supplies the clause arrays for the
 * search. decide drives the search, and each of its assignments invokes a DecisionStepper, which
 * reruns Recount and UpdateClause over all clauses to rebuild the counts, unit sets and falsified
 * set that decide reads on its next turn. M, the trail and these counts are shared arrays and
 * references passed into the methods, so they must all cover the same atom indices. The rest are
 * printers, a dot writer for Shannon graphs and small F# function objects wrapping the helpers.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using static Cyvenia.Core.Expressions;
using static Cyvenia.Analysis.BDD;

namespace Cyvenia.Analysis
{
  /// <summary>
  /// The DPLL procedure over clauses (pos, neg) of atom indices of BDD.Index2BoolExpr. Its state:
  /// M (the partial assignment), the trail of (atom, value, decided, reason clause), the number
  /// of clauses not yet satisfied (iterK), per atom the unsatisfied clauses it occurs in
  /// (OccurrenceMap) and all clauses it occurs in (InitialOccurrenceMap), the counts of its
  /// positive and negative occurrences in unsatisfied clauses (posOcc, negOcc) and in those with
  /// two free literals (posTwo, negTwo), the atoms of unit clauses (posUnits, negUnits), and the
  /// falsified clauses (watched).
  /// </summary>
  public static partial class SatSolver
  {
    /// <summary>A Shannon graph: a decision graph over variables with Boolean leaves.</summary>
    [Serializable]
    public abstract class ShannonGraph : IEquatable<ShannonGraph>, IComparable<ShannonGraph>, IComparable
    {
      /// <summary>
      /// The tag values tell the two cases apart; CompareTo orders leaves (0) before nodes (1).
      /// </summary>
      public static class Tags
      {
        public const int ShannonLeaf = 0;
        public const int ShannonNode = 1;
      }

      public abstract int Tag { get; }

      public bool IsShannonLeaf => Tag == Tags.ShannonLeaf;
      public bool IsShannonNode => Tag == Tags.ShannonNode;

      public static ShannonGraph NewShannonLeaf(bool item) => new ShannonLeaf(item);

      public static ShannonGraph NewShannonNode(BoolExpr item1, ShannonGraph item2, ShannonGraph item3) => new ShannonNode(item1, item2, item3);

      /// <summary>The leaf of a constant.</summary>
      [Serializable]
      public sealed class ShannonLeaf : ShannonGraph
      {
        internal readonly bool item;
        internal ShannonLeaf(bool item) { this.item = item; }
        public bool Item => item;
        public override int Tag => Tags.ShannonLeaf;
      }

      /// <summary>A node of a variable with its high (variable true) and low successors.</summary>
      [Serializable]
      public sealed class ShannonNode : ShannonGraph
      {
        /// <summary>
        /// item1 is the node's variable; ShannonGraph2Dot draws the edge to item2 solid and the
        /// edge to item3 dashed.
        /// </summary>
        internal readonly BoolExpr item1;
        internal readonly ShannonGraph item2;
        internal readonly ShannonGraph item3;
        internal ShannonNode(BoolExpr item1, ShannonGraph item2, ShannonGraph item3) { this.item1 = item1; this.item2 = item2; this.item3 = item3; }
        public BoolExpr Item1 => item1;
        public ShannonGraph Item2 => item2;
        public ShannonGraph Item3 => item3;
        public override int Tag => Tags.ShannonNode;
      }

      /// <summary>
      /// Orders null below any graph, leaves before nodes and a false leaf before a true one. Nodes
      /// compare by variable using F# generic comparison, then by the item2 successor, then by
      /// item3, recursing until a difference shows. Equals relies on this returning 0 exactly for
      /// structurally equal graphs.
      /// </summary>
      public int CompareTo(ShannonGraph obj)
      {
        if (obj == null) return 1;
        if (Tag != obj.Tag) return Tag.CompareTo(obj.Tag);
        if (this is ShannonLeaf l) return l.item.CompareTo(((ShannonLeaf)obj).item);
        ShannonNode a = (ShannonNode)this, b = (ShannonNode)obj;
        int c = LanguagePrimitives.HashCompare.GenericComparisonIntrinsic(a.item1, b.item1);
        if (c != 0) return c;
        c = a.item2.CompareTo(b.item2);
        return c != 0 ? c : a.item3.CompareTo(b.item3);
      }

      /// <summary>
      /// The cast makes a non-ShannonGraph argument throw InvalidCastException; null casts to null
      /// and compares as smaller than this graph.
      /// </summary>
      public int CompareTo(object obj) => CompareTo((ShannonGraph)obj);
      public bool Equals(ShannonGraph obj) => obj != null && CompareTo(obj) == 0;
      public override bool Equals(object obj) => Equals(obj as ShannonGraph);
      /// <summary>
      /// Leaves hash to 1 or 0. A node mixes its variable's F# structural hash with its successors'
      /// hashes, recomputed recursively on each call, so equal graphs hash alike as the dictionary
      /// keys in ShannonGraph2Dot require.
      /// </summary>
      public override int GetHashCode() => this is ShannonLeaf l ? (l.item ? 1 : 0) : LanguagePrimitives.HashCompare.GenericHashIntrinsic(((ShannonNode)this).item1) ^ (((ShannonNode)this).item2.GetHashCode() * 31) ^ ((ShannonNode)this).item3.GetHashCode();
    }

    /// <summary>Writes a Shannon graph as a dot graph; equal subgraphs are drawn once.</summary>
    public static void ShannonGraph2Dot(TextWriter outStr, ShannonGraph g)
    {
      // Keys use structural equality, so two distinct but equal subgraphs map to one id and are
      // written as one dot node.
      Dictionary<ShannonGraph, int> ids = new Dictionary<ShannonGraph, int>();
      outStr.Write("digraph ShannonGraph {\n");
      outStr.Write("  node[shape=circle,fontname=Courier,fontsize=10];\n");
      // Declared null first so that the lambda can call itself recursively.
      Func<ShannonGraph, int> draw = null;
      draw = sg =>
      {
        if (ids.TryGetValue(sg, out int id)) return id;
        // Ids follow first-visit order, and the id is stored before the children are drawn.
        // Example: a node over a true and a false leaf gets n0, its true leaf n1 and its false
        // leaf n2.
        id = ids.Count;
        ids[sg] = id;
        if (sg is ShannonGraph.ShannonLeaf leaf)
        {
          outStr.Write("  n{0} [shape=box,label=\"{1}\"];\n", id, leaf.Item ? 1 : 0);
        }
        else
        {
          ShannonGraph.ShannonNode node = (ShannonGraph.ShannonNode)sg;
          // Quotes in the expression text are escaped so that the dot label string stays closed.
          outStr.Write("  n{0} [label=\"{1}\"];\n", id, node.Item1.ToString().Replace("\"", "\\\""));
          // draw runs while the Write arguments are evaluated, so the child's own lines are
          // written before this edge line.
          outStr.Write("  n{0} -> n{1};\n", id, draw(node.Item2));
          outStr.Write("  n{0} -> n{1} [style=dashed];\n", id, draw(node.Item3));
        }
        return id;
      };
      draw(g);
      outStr.Write("}\n");
    }

    /// <summary>The name of an atom index (the text of its BoolExpr).</summary>
    internal static string AtomName(int i)
    {
      return Index2BoolExpr[i].ToString();
    }

    /// <summary>
    /// Elements are joined by commas in the set's ascending order, with no spaces or braces.
    /// </summary>
    internal static string AtomSetToString<T>(FSharpSet<T> s)
    {
      return string.Join(",", s.Select(x => x.ToString()));
    }

    internal static string ClauseToString(Tuple<FSharpSet<int>, FSharpSet<int>> cl)
    {
      // Positive literals come first and negated ones follow with a leading "!", each group in
      // ascending atom index; e.g. pos {x} and neg {y} gives "x | !y".
      IEnumerable<string> lits = cl.Item1.Select(AtomName).Concat(cl.Item2.Select(i => "!" + AtomName(i)));
      string s = string.Join(" | ", lits);
      // A clause without literals cannot be satisfied, hence the text false.
      return s == "" ? "false" : s;
    }

    /// <summary>Writes a clause as "    i: l1 | l2 ..", each literal marked with its value in cube if any.</summary>
    internal static void PrintClause<T>(bool quiet, FSharpFunc<string, Unit> write, FSharpOption<bool>[] cube, T i, Tuple<FSharpSet<int>, FSharpSet<int>> cl)
    {
      if (quiet) return;
      // A literal is marked (1) when the cube gives its atom the literal's polarity and (0) when
      // it gives the opposite value. Atoms that are unassigned or beyond the cube's length get no
      // mark. Example: with y false in the cube, the negative literal prints as !y(1).
      Func<int, bool, string> lit = (a, pos) => (pos ? "" : "!") + AtomName(a) + (a < cube.Length && cube[a] != null ? (cube[a].Value == pos ? "(1)" : "(0)") : "");
      IEnumerable<string> lits = cl.Item1.Select(a => lit(a, true)).Concat(cl.Item2.Select(a => lit(a, false)));
      write.Invoke("    " + i + ": " + string.Join(" | ", lits) + "\n");
    }

    /// <summary>Calls f with each index and value of the cube.</summary>
    internal static void WriteCube(OptimizedClosures.FSharpFunc<int, FSharpOption<bool>, Unit> f, FSharpOption<bool>[] cube)
    {
      // Unassigned (None) entries are passed to f as well; CubePrinter and ModelCubeWriter skip
      // them.
      ArrayModule.IterateIndexed(f, cube);
    }

    /// <summary>True for atoms that are not a subformula renamed by BoolExpr2Clauses.</summary>
    internal static bool IsNotRenamedVar(int i)
    {
      // A BoolNeg expression, and any other kind not in this list, counts as not renamed.
      return !(Index2BoolExpr[i] is BoolExpr.BoolConst || Index2BoolExpr[i] is BoolExpr.BoolConj || Index2BoolExpr[i] is BoolExpr.BoolDisj
               || Index2BoolExpr[i] is BoolExpr.BoolImpl || Index2BoolExpr[i] is BoolExpr.BoolEqu || Index2BoolExpr[i] is BoolExpr.BoolIte);
    }

    /// <summary>
    /// Clauses equisatisfiable with phi (Tseitin): each connective's subformula is an atom of its
    /// own (registered in BDD.Index2BoolExpr) defined by clauses, and phi's atom is a unit clause.
    /// Returns the atoms of phi, all atom indices and the clauses.
    /// </summary>
    public static Tuple<FSharpSet<BoolExpr>, FSharpSet<int>, FSharpSet<Tuple<FSharpSet<int>, FSharpSet<int>>>> BoolExpr2Clauses(BoolExpr phi)
    {
      // A HashSet over tuples of F# sets compares clauses structurally, so a clause produced twice
      // is kept once.
      HashSet<Tuple<FSharpSet<int>, FSharpSet<int>>> clauses = new HashSet<Tuple<FSharpSet<int>, FSharpSet<int>>>();
      SortedSet<int> atoms = new SortedSet<int>();
      HashSet<BoolExpr> origAtoms = new HashSet<BoolExpr>();
      // Maps each connective already defined to its atom, so a subformula shared within phi gets
      // its defining clauses only once.
      Dictionary<BoolExpr, int> defined = new Dictionary<BoolExpr, int>();
      // a literal is (atom, positive)
      Action<Tuple<int, bool>[]> clause = lits =>
        clauses.Add(new Tuple<FSharpSet<int>, FSharpSet<int>>(SetModule.OfSeq(lits.Where(l => l.Item2).Select(l => l.Item1)), SetModule.OfSeq(lits.Where(l => !l.Item2).Select(l => l.Item1))));
      Func<Tuple<int, bool>, Tuple<int, bool>> neg = l => new Tuple<int, bool>(l.Item1, !l.Item2);
      Func<BoolExpr, Tuple<int, bool>> lit = null;
      lit = e =>
      {
        // Negation adds no atom. It flips the polarity of its operand's literal, so ¬¬x yields x's
        // positive literal.
        if (e is BoolExpr.BoolNeg n)
        {
          return neg(lit(n.Item));
        }
        // Constants and the connectives get defining clauses for their atom. Any other expression
        // is an input atom and is returned as a positive literal.
        bool isDef = e is BoolExpr.BoolConst || e is BoolExpr.BoolConj || e is BoolExpr.BoolDisj || e is BoolExpr.BoolImpl || e is BoolExpr.BoolEqu || e is BoolExpr.BoolIte;
        // Input atoms and defined atoms both take their index from BDD.VarIndexOf, so they share
        // one index space.
        int d = BDD.VarIndexOf(e);
        atoms.Add(d);
        Tuple<int, bool> p = new Tuple<int, bool>(d, true);
        if (!isDef)
        {
          origAtoms.Add(e);
          return p;
        }
        // A repeated subformula returns its atom without adding defining clauses again.
        if (defined.ContainsKey(e))
        {
          return p;
        }
        // Recorded before the operands are visited.
        defined[e] = d;
        Tuple<int, bool> np = neg(p);
        switch (e)
        {
          case BoolExpr.BoolConst c:
            // A constant's atom is fixed by a unit clause: true gives {p} and false gives {¬p}.
            clause(new[] { c.Item ? p : np });
            break;
          case BoolExpr.BoolConj c:
          {
            Tuple<int, bool> a = lit(c.Item1), b = lit(c.Item2);
            // Encodes p ↔ a∧b: p implies each operand, and both operands together imply p.
            clause(new[] { np, a }); clause(new[] { np, b }); clause(new[] { p, neg(a), neg(b) });
            break;
          }
          case BoolExpr.BoolDisj c:
          {
            Tuple<int, bool> a = lit(c.Item1), b = lit(c.Item2);
            // Encodes p ↔ a∨b: p implies that some operand holds, and either operand implies p.
            clause(new[] { np, a, b }); clause(new[] { p, neg(a) }); clause(new[] { p, neg(b) });
            break;
          }
          case BoolExpr.BoolImpl c:
          {
            // An implication is encoded as the disjunction of the negated antecedent and the
            // consequent. For x→y this gives (¬p∨¬x∨y), (p∨x) and (p∨¬y).
            Tuple<int, bool> a = neg(lit(c.Item1)), b = lit(c.Item2);
            clause(new[] { np, a, b }); clause(new[] { p, neg(a) }); clause(new[] { p, neg(b) });
            break;
          }
          case BoolExpr.BoolEqu c:
          {
            Tuple<int, bool> a = lit(c.Item1), b = lit(c.Item2);
            // Encodes p ↔ (a↔b): p rules out a and b differing, and ¬p rules out a and b agreeing.
            clause(new[] { np, neg(a), b }); clause(new[] { np, a, neg(b) }); clause(new[] { p, a, b }); clause(new[] { p, neg(a), neg(b) });
            break;
          }
          case BoolExpr.BoolIte c:
          {
            Tuple<int, bool> i = lit(c.Item1), t = lit(c.Item2), f = lit(c.Item3);
            // Encodes p ↔ (if i then t else f): one pair of clauses ties p to t when i holds, and
            // the other pair ties p to f when i fails.
            clause(new[] { np, neg(i), t }); clause(new[] { np, i, f }); clause(new[] { p, neg(i), neg(t) }); clause(new[] { p, i, neg(f) });
            break;
          }
        }
        return p;
      };
      // The root literal becomes a unit clause, so only assignments that make phi true satisfy the
      // set; if phi is ¬x, the unit clause is {¬x}.
      clause(new[] { lit(phi) });
      // Returns the input expressions, all atom indices in ascending order, and the clauses.
      return new Tuple<FSharpSet<BoolExpr>, FSharpSet<int>, FSharpSet<Tuple<FSharpSet<int>, FSharpSet<int>>>>(SetModule.OfSeq(origAtoms), SetModule.OfSeq(atoms), SetModule.OfSeq(clauses));
    }

    /// <summary>Unassigns all atoms and empties the trail.</summary>
    internal static void resetAssignment(int noVars, FSharpRef<FSharpList<Tuple<int, bool, bool, Tuple<FSharpSet<int>, FSharpSet<int>>>>> trail, FSharpOption<bool>[] M, FSharpRef<FSharpSet<int>> atoms, Unit unitVar)
    {
      // Only M and the trail are cleared; the counts, unit sets and falsified set keep their
      // values until the next recount.
      for (int i = 0; i < noVars; i++)
      {
        M[i] = null;
      }
      trail.contents = FSharpList<Tuple<int, bool, bool, Tuple<FSharpSet<int>, FSharpSet<int>>>>.Empty;
    }

    /// <summary>
    /// Counts clause clIdx under the assignment: a satisfied clause leaves the occurrence map of
    /// its atoms; an unsatisfied one counts as open and counts its free literals, among the
    /// binary clauses too, and with one free literal it is a unit clause.
    /// </summary>
    internal static void UpdateClause(FSharpFunc<int[], FSharpFunc<int, Unit>> IncArray, FSharpOption<bool>[] CurrentCube, FSharpRef<int> NumUnsatClauses, FSharpSet<int>[] OccurrenceMap, int[] posOcc, int[] negOcc, int[] posTwo, int[] negTwo, FSharpRef<FSharpSet<int>> posUnits, FSharpRef<FSharpSet<int>> negUnits, int clIdx, Tuple<FSharpSet<int>, FSharpSet<int>> cl)
    {
      FSharpSet<int> pos = cl.Item1;
      FSharpSet<int> neg = cl.Item2;
      // The clause counts as satisfied when the matcher accepts a positive atom as true or a
      // negative atom as false in the cube.
      bool satisfied = SetModule.Exists(new CubeValueMatcher(CurrentCube, true), pos) || SetModule.Exists(new CubeValueMatcher(CurrentCube, false), neg);
      if (satisfied)
      {
        // A satisfied clause drops its index from the occurrence sets of all its atoms, assigned
        // or not, and adds nothing to the counts.
        SetModule.Iterate(new OccurrenceRemover(OccurrenceMap, clIdx), pos);
        SetModule.Iterate(new OccurrenceRemover(OccurrenceMap, clIdx), neg);
        return;
      }
      // Every unsatisfied clause counts as open. This includes a clause with no free literal left,
      // which is a conflict.
      NumUnsatClauses.contents = NumUnsatClauses.contents + 1;
      FSharpSet<int> freePos = SetModule.Filter(new CubeUnassignedMatcher(CurrentCube), pos);
      FSharpSet<int> freeNeg = SetModule.Filter(new CubeUnassignedMatcherB(CurrentCube), neg);
      SetModule.Iterate(new OccurrenceAdder(OccurrenceMap, clIdx), freePos);
      SetModule.Iterate(new OccurrenceAdder(OccurrenceMap, clIdx), freeNeg);
      // Example: for (a ∨ ¬b ∨ c) with a false and b, c free, free is 2, so posOcc[c], negOcc[b],
      // posTwo[c] and negTwo[b] each rise by one.
      int free = freePos.Count + freeNeg.Count;
      foreach (int a in freePos)
      {
        IncArray.Invoke(posOcc).Invoke(a);
        if (free == 2) IncArray.Invoke(posTwo).Invoke(a);
      }
      foreach (int a in freeNeg)
      {
        IncArray.Invoke(negOcc).Invoke(a);
        if (free == 2) IncArray.Invoke(negTwo).Invoke(a);
      }
      // With one free literal the clause is a unit: MinimumElement takes the set's single atom,
      // which is filed by polarity. With no free literal, nothing is recorded as a unit.
      if (free == 1)
      {
        if (freePos.IsEmpty)
          negUnits.contents = negUnits.contents.Add(freeNeg.MinimumElement);
        else
          posUnits.contents = posUnits.contents.Add(freePos.MinimumElement);
      }
    }

    /// <summary>Zeroes the counts and counts every clause again under the current assignment.</summary>
    internal static void Recount(FSharpFunc<int[], FSharpFunc<int, Unit>> changeTracer, FSharpFunc<int[], FSharpFunc<int, Unit>> clauseTracer, FSharpOption<bool>[] M, Tuple<FSharpSet<int>, FSharpSet<int>>[] clauses, FSharpRef<int> iterK, FSharpSet<int>[] occMap, int[] posOcc, int[] negOcc, int[] posTwo, int[] negTwo, FSharpRef<FSharpSet<int>> posUnits, FSharpRef<FSharpSet<int>> negUnits)
    {
      // The occurrence map and all four count arrays need at least M.Length entries.
      for (int i = 0; i < M.Length; i++)
      {
        occMap[i] = SetModule.Empty<int>();
        // changeTracer is applied per array and atom; ChangeTracer sets that entry to zero.
        changeTracer.Invoke(posOcc).Invoke(i);
        changeTracer.Invoke(negOcc).Invoke(i);
        changeTracer.Invoke(posTwo).Invoke(i);
        changeTracer.Invoke(negTwo).Invoke(i);
      }
      // The counter and the unit sets are cleared before the clause pass, because UpdateClause
      // only adds to them.
      iterK.contents = 0;
      posUnits.contents = SetModule.Empty<int>();
      negUnits.contents = SetModule.Empty<int>();
      for (int c = 0; c < clauses.Length; c++)
      {
        // clauseTracer is the increment UpdateClause applies; ClauseTracer adds one with overflow
        // checking.
        UpdateClause(clauseTracer, M, iterK, occMap, posOcc, negOcc, posTwo, negTwo, posUnits, negUnits, c, clauses[c]);
      }
    }

    /// <summary>Fills the map of all clauses of each atom and counts the clauses under the (empty) assignment.</summary>
    internal static void initWatches(int noVars, FSharpRef<Tuple<FSharpSet<int>, FSharpSet<int>>[]> clauseHash, FSharpRef<int> iterK, FSharpSet<int>[] watch1Vars, FSharpSet<int>[] watch2Vars, int[] watch1Lits, int[] watch2Lits, int[] watch10ccsOf, int[] watch20ccsOf, FSharpRef<FSharpSet<int>> newTWL, FSharpRef<FSharpSet<int>> freeVars, FSharpFunc<int, FSharpFunc<Tuple<FSharpSet<int>, FSharpSet<int>>, Unit>> isTWL, Unit unitVar)
    {
      Tuple<FSharpSet<int>, FSharpSet<int>>[] clauses = clauseHash.contents;
      // Clears the per-atom sets and counts for the first noVars atoms.
      for (int i = 0; i < noVars; i++)
      {
        watch1Vars[i] = SetModule.Empty<int>();
        watch2Vars[i] = SetModule.Empty<int>();
        watch1Lits[i] = 0; watch2Lits[i] = 0; watch10ccsOf[i] = 0; watch20ccsOf[i] = 0;
      }
      iterK.contents = 0;
      newTWL.contents = SetModule.Empty<int>();
      freeVars.contents = SetModule.Empty<int>();
      for (int c = 0; c < clauses.Length; c++)
      {
        // watch2Vars collects the index of every clause an atom occurs in, positively or
        // negatively, whatever the assignment.
        SetModule.Iterate(new InitialOccurrenceAdder(watch2Vars, c), clauses[c].Item1);
        SetModule.Iterate(new InitialOccurrenceAdder(watch2Vars, c), clauses[c].Item2);
        // isTWL is called once per clause with its index and its literals; what it records depends
        // on the function the caller passes.
        FSharpFunc<int, Tuple<FSharpSet<int>, FSharpSet<int>>>.InvokeFast(isTWL, c, clauses[c]);
      }
    }

    /// <summary>In debug mode, writes the counts of each atom, the unit atoms and the falsified clauses.</summary>
    internal static void writeWatches(bool quiet, FSharpFunc<string, Unit> write, bool debug, FSharpFunc<int, string> litToString, int noVars, FSharpRef<FSharpList<Tuple<int, bool, bool, Tuple<FSharpSet<int>, FSharpSet<int>>>>> trail, FSharpOption<bool>[] M, FSharpRef<Tuple<FSharpSet<int>, FSharpSet<int>>[]> clauseHash, FSharpRef<int> iterK, FSharpSet<int>[] watch1Vars, FSharpSet<int>[] watch2Vars, int[] watch1Lits, int[] watch2Lits, int[] watch10ccsOf, int[] watch20ccsOf, FSharpRef<FSharpSet<int>> newTWL, FSharpRef<FSharpSet<int>> freeVars, FSharpOption<int>[] maybe10ccsIndex, FSharpRef<FSharpSet<int>> watched, Unit unitVar)
    {
      // Nothing is written unless debug is on and quiet is off.
      if (quiet || !debug) return;
      write.Invoke("open clauses: " + iterK.contents + "\n");
      write.Invoke("clauses of the atoms:\n");
      for (int i = 0; i < noVars; i++)
      {
        // Only atoms with a non-empty watch1Vars set are listed; DecisionStepper fills watch1Vars
        // as the open-clause occurrence map.
        if (!watch1Vars[i].IsEmpty)
          new SetLineReporter<int>(quiet, write).Invoke(i, watch1Vars[i]);
      }
      write.Invoke("occurrences (positive/negative, in binary clauses positive/negative):\n");
      for (int i = 0; i < noVars; i++)
      {
        // Each line gives the positive/negative counts, then the positive/negative counts in
        // clauses with two free literals.
        if (watch1Lits[i] + watch2Lits[i] > 0)
          new IndexedValueReporter<string>(quiet, write).Invoke(i, watch1Lits[i] + "/" + watch2Lits[i] + ", " + watch10ccsOf[i] + "/" + watch20ccsOf[i]);
      }
      // newTWL atoms print plain and freeVars atoms print with a leading !, matching their roles
      // as positive and negative unit atoms in DecisionStepper.
      write.Invoke("unit atoms: {" + string.Join(",", newTWL.contents.Select(litToString.Invoke).Concat(freeVars.contents.Select(a => "!" + litToString.Invoke(a)))) + "}\n");
      write.Invoke("falsified clauses:\n");
      // watched holds clause indices, and each of these clauses is printed with its literals.
      SetModule.Iterate(new IndexedClauseReporter(quiet, write, M, clauseHash), watched.contents);
    }

    /// <summary>
    /// The search: propagates unit clauses, assigns pure atoms, and otherwise decides the atom
    /// occurring most often in binary (else in all) open clauses; a falsified clause undoes the
    /// trail to the last decision, which is then flipped. Returns M once no clause is open, None
    /// once no decision is left to flip.
    /// </summary>
    internal static FSharpOption<FSharpOption<bool>[]> decide(bool quiet, FSharpFunc<string, Unit> write, bool debug, FSharpFunc<int[], FSharpFunc<int, Unit>> changeTracer, FSharpFunc<int[], FSharpFunc<int, Unit>> clauseTracer, FSharpFunc<int, string> litToString, int noVars, FSharpOption<bool>[] deltaK, FSharpRef<FSharpList<Tuple<int, bool, bool, Tuple<FSharpSet<int>, FSharpSet<int>>>>> trail, FSharpOption<bool>[] M, FSharpRef<FSharpSet<int>> atoms, FSharpRef<Tuple<FSharpSet<int>, FSharpSet<int>>[]> clauseHash, FSharpRef<FSharpSet<Tuple<FSharpSet<int>, FSharpSet<int>>>> workingQueue, FSharpRef<int> iterK, FSharpSet<int>[] watch1Vars, FSharpSet<int>[] watch2Vars, int[] watch1Lits, int[] watch2Lits, int[] watch10ccsOf, int[] watch20ccsOf, FSharpRef<FSharpSet<int>> newTWL, FSharpRef<FSharpSet<int>> freeVars, FSharpOption<int>[] maybe10ccsIndex, FSharpRef<FSharpSet<int>> watched, FSharpFunc<int, Unit> decisionStep, bool first)
    {
      // Every trail entry gets this empty reason; backtracking reads only the atom, the value and
      // the decided flag.
      Tuple<FSharpSet<int>, FSharpSet<int>> noReason = new Tuple<FSharpSet<int>, FSharpSet<int>>(SetModule.Empty<int>(), SetModule.Empty<int>());
      // Sets M, pushes the step onto the trail and logs it. It then invokes decisionStep, so the
      // counts and the falsified set reflect the new assignment before the next loop turn reads
      // them.
      Action<int, bool, bool, string> assign = (a, value, decided, why) =>
      {
        M[a] = FSharpOption<bool>.Some(value);
        trail.contents = FSharpList<Tuple<int, bool, bool, Tuple<FSharpSet<int>, FSharpSet<int>>>>.Cons(new Tuple<int, bool, bool, Tuple<FSharpSet<int>, FSharpSet<int>>>(a, value, decided, noReason), trail.contents);
        if (!quiet)
          write.Invoke(why + ": " + litToString.Invoke(a) + " := " + (value ? "1" : "0") + "\n");
        decisionStep.Invoke(a);
        writeWatches(quiet, write, debug, litToString, noVars, trail, M, clauseHash, iterK, watch1Vars, watch2Vars, watch1Lits, watch2Lits, watch10ccsOf, watch20ccsOf, newTWL, freeVars, maybe10ccsIndex, watched, null);
      };
      while (true)
      {
        // A falsified clause is handled first; nothing else is tried while watched is non-empty.
        if (!watched.contents.IsEmpty)
        {
          if (!quiet)
            write.Invoke("conflict in clause " + watched.contents.MinimumElement + ": " + ClauseToString(clauseHash.contents[watched.contents.MinimumElement]) + "\n");
          bool flipped = false;
          // Pops steps, clearing each atom's value and its maybe10ccsIndex entry, until a decided
          // step appears. That atom gets the opposite value as a non-decided step, so it cannot be
          // flipped again. Example: with trail x=1 (decided), then y=0 (unit), y and x are cleared
          // and x := 0 is pushed.
          while (!trail.contents.IsEmpty && !flipped)
          {
            Tuple<int, bool, bool, Tuple<FSharpSet<int>, FSharpSet<int>>> step = trail.contents.Head;
            trail.contents = trail.contents.Tail;
            M[step.Item1] = null;
            maybe10ccsIndex[step.Item1] = null;
            if (step.Item3)
            {
              assign(step.Item1, !step.Item2, false, "backtrack");
              flipped = true;
            }
          }
          // No decision is left on the trail, so every branch has failed; null is F#'s None and
          // tells the caller the clauses are unsatisfiable.
          if (!flipped)
          {
            return null;
          }
          continue;
        }
        // No open clause is left, so M satisfies all clauses; atoms never touched are still None.
        if (iterK.contents == 0)
        {
          return FSharpOption<FSharpOption<bool>[]>.Some(M);
        }
        FSharpSet<int> units = SetModule.Filter(new CubeUnassignedMatcher(M), newTWL.contents);
        FSharpSet<int> negUnits = SetModule.Filter(new CubeUnassignedMatcher(M), freeVars.contents);
        // Positive unit atoms are served before negative ones, and the smallest index comes first.
        if (!units.IsEmpty)
        {
          assign(units.MinimumElement, true, false, "unit clause");
          continue;
        }
        if (!negUnits.IsEmpty)
        {
          assign(negUnits.MinimumElement, false, false, "unit clause");
          continue;
        }
        // Free atoms that pass the pure tests on their occurrence counts are assigned next,
        // positive before negative, smallest index first.
        FSharpSet<int> free = SetModule.Filter(new CubeUnassignedMatcher(M), atoms.contents);
        FSharpSet<int> purePos = SetModule.Filter(new PurePositiveLiteralTest(watch1Lits, watch2Lits), free);
        if (!purePos.IsEmpty)
        {
          assign(purePos.MinimumElement, true, false, "pure atom");
          continue;
        }
        FSharpSet<int> pureNeg = SetModule.Filter(new PureNegativeLiteralTest(watch1Lits, watch2Lits), free);
        if (!pureNeg.IsEmpty)
        {
          assign(pureNeg.MinimumElement, false, false, "pure atom");
          continue;
        }
        // Only free atoms that still occur in an open clause are candidates.
        int[] candidates = free.Where(a => watch1Lits[a] + watch2Lits[a] > 0).ToArray();
        int maxPosTwo = candidates.Max(a => watch10ccsOf[a]);
        int maxNegTwo = candidates.Max(a => watch20ccsOf[a]);
        int maxPosOcc = candidates.Max(a => watch1Lits[a]);
        int maxNegOcc = candidates.Max(a => watch2Lits[a]);
        int chosen;
        bool value;
        // Counts in clauses with two free literals take priority; the overall counts decide only
        // when every candidate has zero in both two-literal counts.
        if (maxPosTwo + maxNegTwo > 0)
        {
          // Ties go to true. Example: if the largest positive and negative two-literal counts are
          // both 3, the value is true, and the lowest-index candidate whose count the matcher
          // accepts for 3 is chosen.
          value = maxPosTwo >= maxNegTwo;
          chosen = value ? candidates.First(a => new MaxPosTwoMatcher(maxPosTwo).Invoke(watch10ccsOf[a])) : candidates.First(a => new MaxNegTwoMatcher(maxNegTwo).Invoke(watch20ccsOf[a]));
        }
        else
        {
          value = maxPosOcc >= maxNegOcc;
          chosen = value ? candidates.First(a => new MaxPosOccMatcher(maxPosOcc).Invoke(watch1Lits[a])) : candidates.First(a => new MaxNegOccMatcher(maxNegOcc).Invoke(watch2Lits[a]));
        }
        // Only this step is marked decided, so it is the only kind of step backtracking can flip.
        assign(chosen, value, true, "decide");
      }
    }

    /// <summary>
    /// A satisfying assignment of phi's atoms by DPLL (atoms left open are false), or None if
    /// phi is unsatisfiable.
    /// </summary>
    public static FSharpOption<FSharpMap<BoolExpr, bool>> SolveBoolExpr(BoolExpr phi)
    {
      // OneSatDPLL runs quiet, with a writer that ignores its text and with debug off. Item1
      // supplies the atoms to report, and Item4 the assignment or None.
      Tuple<FSharpSet<int>, Tuple<FSharpSet<int>, FSharpSet<int>>[], int, FSharpOption<FSharpOption<bool>[]>> res = OneSatDPLL(true, GetIgnoreFunc<string>(), false, phi);
      if (res.Item4 == null)
      {
        return null;
      }
      FSharpOption<bool>[] m = res.Item4.Value;
      FSharpMap<BoolExpr, bool> model = MapModule.Empty<BoolExpr, bool>();
      // Renamed subformula atoms are left out, so the map's keys are phi's own atoms; an atom the
      // search never assigned maps to false.
      foreach (int a in res.Item1)
      {
        if (IsNotRenamedVar(a))
          model = model.Add(Index2BoolExpr[a], m[a] != null && m[a].Value);
      }
      return FSharpOption<FSharpMap<BoolExpr, bool>>.Some(model);
    }

    internal static string BoolExpr2Smt(BoolExpr e, Dictionary<BoolExpr, string> atoms)
    {
      // Connectives map to SMT-LIB operators, and any other expression becomes a constant name.
      switch (e)
      {
        case BoolExpr.BoolConst c: return c.Item ? "true" : "false";
        case BoolExpr.BoolNeg n: return "(not " + BoolExpr2Smt(n.Item, atoms) + ")";
        case BoolExpr.BoolConj c: return "(and " + BoolExpr2Smt(c.Item1, atoms) + " " + BoolExpr2Smt(c.Item2, atoms) + ")";
        case BoolExpr.BoolDisj c: return "(or " + BoolExpr2Smt(c.Item1, atoms) + " " + BoolExpr2Smt(c.Item2, atoms) + ")";
        case BoolExpr.BoolImpl c: return "(=> " + BoolExpr2Smt(c.Item1, atoms) + " " + BoolExpr2Smt(c.Item2, atoms) + ")";
        case BoolExpr.BoolEqu c: return "(= " + BoolExpr2Smt(c.Item1, atoms) + " " + BoolExpr2Smt(c.Item2, atoms) + ")";
        case BoolExpr.BoolIte c: return "(ite " + BoolExpr2Smt(c.Item1, atoms) + " " + BoolExpr2Smt(c.Item2, atoms) + " " + BoolExpr2Smt(c.Item3, atoms) + ")";
        default:
          if (!atoms.TryGetValue(e, out string name))
          {
            // Names are a0, a1, … in first-seen order, and equal subexpressions share one name;
            // e.g. x ∧ ¬y gives (and a0 (not a1)).
            name = "a" + atoms.Count;
            atoms[e] = name;
          }
          return name;
      }
    }

    /// <summary>
    /// Solves phi with Z3: runs the z3 program on an SMT-LIB problem given on its standard
    /// input. Returns the model of phi's atoms (None if unsatisfiable) and Z3's verdict.
    /// </summary>
    public static Tuple<FSharpOption<FSharpMap<BoolExpr, bool>>, string> SolveBoolExprZ3(BoolExpr phi)
    {
      Dictionary<BoolExpr, string> atoms = new Dictionary<BoolExpr, string>();
      // atoms is filled while the assertion is built, so the declarations can only be written
      // after this call.
      string assertion = BoolExpr2Smt(phi, atoms);
      StringBuilder smt = new StringBuilder();
      foreach (string a in atoms.Values)
        smt.Append("(declare-const " + a + " Bool)\n");
      smt.Append("(assert " + assertion + ")\n(check-sat)\n");
      // The get-value query is omitted when phi has no atoms.
      if (atoms.Count > 0)
        smt.Append("(get-value (" + string.Join(" ", atoms.Values) + "))\n");
      // z3 is started by its bare name with -in, which makes it read the script from standard
      // input; if it cannot be started, Process.Start throws.
      ProcessStartInfo psi = new ProcessStartInfo("z3", "-in") { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false };
      string output;
      using (Process p = Process.Start(psi))
      {
        p.StandardInput.Write(smt.ToString());
        // Closing standard input ends the script so z3 answers. The whole output is then read
        // before waiting for the process to exit.
        p.StandardInput.Close();
        output = p.StandardOutput.ReadToEnd();
        p.WaitForExit();
      }
      string[] lines = output.Split(new char[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
      // The verdict is the first non-empty output line, e.g. sat, unsat or unknown, or empty text
      // if z3 wrote nothing. Any verdict but sat yields no model.
      string verdict = lines.Length == 0 ? "" : lines[0].Trim();
      if (verdict != "sat")
      {
        return new Tuple<FSharpOption<FSharpMap<BoolExpr, bool>>, string>(null, verdict);
      }
      // The remaining lines are joined, so a get-value answer split over several lines still
      // parses.
      string values = string.Join(" ", lines.Skip(1));
      FSharpMap<BoolExpr, bool> model = MapModule.Empty<BoolExpr, bool>();
      foreach (KeyValuePair<BoolExpr, string> a in atoms)
      {
        // The search text ends in a space so that a1 does not match a10. Example: in ((a0 true)
        // (a1 false)), i for a0 is 1, and the text from 1+2+2 = 5 starts with true. A name that is
        // not found maps to false.
        int i = values.IndexOf("(" + a.Value + " ");
        model = model.Add(a.Key, i >= 0 && values.Substring(i + a.Value.Length + 2).TrimStart().StartsWith("true"));
      }
      return new Tuple<FSharpOption<FSharpMap<BoolExpr, bool>>, string>(FSharpOption<FSharpMap<BoolExpr, bool>>.Some(model), verdict);
    }

    [Serializable]
    internal sealed class ChangeTracer : FSharpFunc<int[], FSharpFunc<int, Unit>>
    {
      internal static readonly ChangeTracer Instance = new ChangeTracer();

      /// <summary>Sets a count back to zero: a[i] := 0.</summary>
      public override FSharpFunc<int, Unit> Invoke(int[] a)
      {
        // Curried to fit the tracer parameters: the array is fixed first, then the index.
        return FuncConvert.FromAction<int>(i => a[i] = 0);
      }
    }

    [Serializable]
    internal sealed class ClauseTracer : FSharpFunc<int[], FSharpFunc<int, Unit>>
    {
      internal static readonly ClauseTracer Instance = new ClauseTracer();

      /// <summary>Counts one more occurrence: a[i] := a[i] + 1.</summary>
      public override FSharpFunc<int, Unit> Invoke(int[] a)
      {
        // checked makes a count past int.MaxValue throw OverflowException instead of wrapping.
        return FuncConvert.FromAction<int>(i => a[i] = checked(a[i] + 1));
      }
    }

    [Serializable]
    internal sealed class AtomNamer : FSharpFunc<int, string>
    {
      internal static readonly AtomNamer Instance = new AtomNamer();

      public override string Invoke(int i) => AtomName(i);
    }

    [Serializable]
    internal sealed class RenamedVarTest : FSharpFunc<int, bool>
    {
      internal static readonly RenamedVarTest Instance = new RenamedVarTest();

      public override bool Invoke(int i) => IsNotRenamedVar(i);
    }

    /// <summary>True for a clause that no literal can satisfy any more under M (all false; the empty clause).</summary>
    [Serializable]
    internal sealed class ClauseSatisfiedTest : FSharpFunc<Tuple<FSharpSet<int>, FSharpSet<int>>, bool>
    {
      public FSharpOption<bool>[] M;

      internal ClauseSatisfiedTest(FSharpOption<bool>[] M) { this.M = M; }

      public override bool Invoke(Tuple<FSharpSet<int>, FSharpSet<int>> cl)
      {
        // ForAll holds on an empty set, so the empty clause always passes.
        return SetModule.ForAll(new CubeValueMatcher(M, false), cl.Item1) && SetModule.ForAll(new CubeValueMatcher(M, true), cl.Item2);
      }
    }

    /// <summary>The atoms a blocking clause of the model c holds positively: those false in c.</summary>
    [Serializable]
    internal sealed class PositiveAtomFilter : FSharpFunc<int, bool>
    {
      public FSharpOption<bool>[] c;

      internal PositiveAtomFilter(FSharpOption<bool>[] c) { this.c = c; }

      public override bool Invoke(int i) => new CubeValueMatcher(c, false).Invoke(i);
    }

    /// <summary>The atoms a blocking clause of the model c holds negated: those true in c.</summary>
    [Serializable]
    internal sealed class NegativeAtomFilter : FSharpFunc<int, bool>
    {
      public FSharpOption<bool>[] c;

      internal NegativeAtomFilter(FSharpOption<bool>[] c) { this.c = c; }

      public override bool Invoke(int i) => new CubeValueMatcher(c, true).Invoke(i);
    }

    [Serializable]
    internal sealed class QuietLogWriter : FSharpFunc<string, Unit>
    {
      public bool quiet;
      public FSharpFunc<string, Unit> write;

      internal QuietLogWriter(bool quiet, FSharpFunc<string, Unit> write) { this.quiet = quiet; this.write = write; }

      /// <summary>
      /// Returns null (F# unit) without writing when quiet is set.
      /// </summary>
      public override Unit Invoke(string s) => quiet ? null : write.Invoke(s);
    }

    [Serializable]
    internal sealed class TraceLogWriter : FSharpFunc<string, Unit>
    {
      public bool quiet;
      public FSharpFunc<string, Unit> write;

      internal TraceLogWriter(bool quiet, FSharpFunc<string, Unit> write) { this.quiet = quiet; this.write = write; }

      /// <summary>
      /// Builds a new PrintingWriter on each call and hands it the text, with the same quiet flag
      /// and writer.
      /// </summary>
      public override Unit Invoke(string s) => new PrintingWriter(quiet, write).Invoke(s);
    }

    [Serializable]
    internal sealed class ClausePrinter : FSharpFunc<Tuple<FSharpSet<int>, FSharpSet<int>>, Unit>
    {
      public bool quiet;
      public FSharpFunc<string, Unit> write;
      public FSharpOption<bool>[] deltaK;

      internal ClausePrinter(bool quiet, FSharpFunc<string, Unit> write, FSharpOption<bool>[] deltaK) { this.quiet = quiet; this.write = write; this.deltaK = deltaK; }

      public override Unit Invoke(Tuple<FSharpSet<int>, FSharpSet<int>> cl)
      {
        // The index slot gets the text clause, so lines read like "    clause: x(1) | !y".
        PrintClause<string>(quiet, write, deltaK, "clause", cl);
        return null;
      }
    }

    /// <summary>Writes each assigned atom of a model as "    atom = 0|1".</summary>
    [Serializable]
    internal sealed class CubePrinter : OptimizedClosures.FSharpFunc<int, FSharpOption<bool>, Unit>
    {
      public bool quiet;
      public FSharpFunc<string, Unit> write;

      internal CubePrinter(bool quiet, FSharpFunc<string, Unit> write) { this.quiet = quiet; this.write = write; }

      public override Unit Invoke(int i, FSharpOption<bool> v)
      {
        // Unassigned atoms are skipped.
        if (!quiet && v != null)
          write.Invoke("    " + AtomName(i) + " = " + (v.Value ? "1" : "0") + "\n");
        return null;
      }
    }

    /// <summary>Like CubePrinter, but only for the atoms that are not renamed subformulas.</summary>
    [Serializable]
    internal sealed class ModelCubeWriter : OptimizedClosures.FSharpFunc<int, FSharpOption<bool>, Unit>
    {
      public bool quiet;
      public FSharpFunc<string, Unit> write;

      internal ModelCubeWriter(bool quiet, FSharpFunc<string, Unit> write) { this.quiet = quiet; this.write = write; }

      public override Unit Invoke(int i, FSharpOption<bool> v)
      {
        // Renamed subformula atoms and unassigned atoms are skipped.
        if (!quiet && v != null && IsNotRenamedVar(i))
          write.Invoke("    " + AtomName(i) + " = " + (v.Value ? "1" : "0") + "\n");
        return null;
      }
    }

    /// <summary>After atom a changed, counts all clauses again and collects the falsified ones.</summary>
    [Serializable]
    internal sealed class DecisionStepper : FSharpFunc<int, Unit>
    {
      public FSharpFunc<int[], FSharpFunc<int, Unit>> changeTracer;
      public FSharpFunc<int[], FSharpFunc<int, Unit>> clauseTracer;
      public FSharpOption<bool>[] M;
      public FSharpRef<FSharpSet<int>> atoms;
      public FSharpRef<Tuple<FSharpSet<int>, FSharpSet<int>>[]> clauseHash;
      public FSharpRef<int> iterK;
      public FSharpSet<int>[] watch1Vars;
      public FSharpSet<int>[] watch2Vars;
      public int[] watch1Lits;
      public int[] watch2Lits;
      public int[] watch10ccsOf;
      public int[] watch20ccsOf;
      public FSharpRef<FSharpSet<int>> newTWL;
      public FSharpRef<FSharpSet<int>> freeVars;
      public FSharpRef<FSharpSet<int>> watched;

      internal DecisionStepper(FSharpFunc<int[], FSharpFunc<int, Unit>> changeTracer, FSharpFunc<int[], FSharpFunc<int, Unit>> clauseTracer, FSharpOption<bool>[] M, FSharpRef<FSharpSet<int>> atoms, FSharpRef<Tuple<FSharpSet<int>, FSharpSet<int>>[]> clauseHash, FSharpRef<int> iterK, FSharpSet<int>[] watch1Vars, FSharpSet<int>[] watch2Vars, int[] watch1Lits, int[] watch2Lits, int[] watch10ccsOf, int[] watch20ccsOf, FSharpRef<FSharpSet<int>> newTWL, FSharpRef<FSharpSet<int>> freeVars, FSharpRef<FSharpSet<int>> watched)
      {
        this.changeTracer = changeTracer; this.clauseTracer = clauseTracer; this.M = M; this.atoms = atoms; this.clauseHash = clauseHash;
        this.iterK = iterK; this.watch1Vars = watch1Vars; this.watch2Vars = watch2Vars; this.watch1Lits = watch1Lits; this.watch2Lits = watch2Lits;
        this.watch10ccsOf = watch10ccsOf; this.watch20ccsOf = watch20ccsOf; this.newTWL = newTWL; this.freeVars = freeVars; this.watched = watched;
      }

      public override Unit Invoke(int a)
      {
        // The changed atom is not used; every clause is recounted. The arguments fill Recount's
        // roles: watch1Vars is the occurrence map, watch1Lits/watch2Lits the positive/negative
        // counts, watch10ccsOf/watch20ccsOf the two-literal counts, and newTWL/freeVars the
        // positive/negative unit atoms.
        Recount(changeTracer, clauseTracer, M, clauseHash.contents, iterK, watch1Vars, watch1Lits, watch2Lits, watch10ccsOf, watch20ccsOf, newTWL, freeVars);
        ClauseSatisfiedTest falsified = new ClauseSatisfiedTest(M);
        // Rebuilt from M on each call, replacing the previous set. Being an F# set, it is ordered,
        // so decide reports the lowest falsified index as the conflict.
        watched.contents = SetModule.OfSeq(Enumerable.Range(0, clauseHash.contents.Length).Where(c => falsified.Invoke(clauseHash.contents[c])));
        return null;
      }
    }

    [Serializable]
    internal sealed class GenericSink<T> : FSharpFunc<T, Unit>
    {
      internal static readonly GenericSink<T> Instance = new GenericSink<T>();

      /// <summary>
      /// Discards its argument and returns null, which is F# unit.
      /// </summary>
      public override Unit Invoke(T x) => null;
    }

    [Serializable]
    internal sealed class IndexedExprPairer<T> : FSharpFunc<int, FSharpFunc<T, Tuple<BoolExpr, T>>>
    {
      internal static readonly IndexedExprPairer<T> Instance = new IndexedExprPairer<T>();

      public override FSharpFunc<T, Tuple<BoolExpr, T>> Invoke(int i)
      {
        // Index2BoolExpr[i] is read when the inner function runs, not when i is supplied.
        return FuncConvert.FromFunc<T, Tuple<BoolExpr, T>>(x => new Tuple<BoolExpr, T>(Index2BoolExpr[i], x));
      }
    }
  }
}
