/*
 * Rewrites symbolic automata between acceptance kinds, determinizes them, and checks them for
 * emptiness with an external model checker. The acceptance rewrites (G to a chosen kind, F to FG,
 * FG to F) work by folding `sysOrNxt` into the constraints or by adding a fresh state variable.
 * `DeterminizeAutoSymb` builds minterms from BDDs and then dispatches to a breakpoint or subset
 * construction, converting F automata to FG first. The BDD helpers evaluate expressions under a
 * state assignment, compute a safety fixpoint, and walk a single BDD path into an assignment.
 * `CheckEmptinessbyNuSMV` pipes the model to a process and parses its text trace into prefix and
 * loop state lists using `ParseStateAssignment`.
 */
using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using static Cyvenia.Core.Expressions;
using AutomatonSymb = Cyvenia.Core.Specifications.AutomatonSymb;
using DetAutomatonSymb = Cyvenia.Core.Specifications.DetAutomatonSymb;
using AcceptanceType = Cyvenia.Core.Specifications.AcceptanceType;
namespace Cyvenia.Analysis
{
  public static partial class Automata
  {
    /// <summary>
    /// `BDD.AllSat` lists the satisfying assignments of `bddAdr` as maps from variable index to
    /// bool. Each map is turned by an `IdxSetBddFilter` built from `idxSet` into a set of
    /// expression sets, and all results are unioned, so equal minterms from different assignments
    /// collapse into one.
    /// </summary>
    [CompilationArgumentCounts(new int[] { 1, 1 })]
    public static FSharpSet<FSharpSet<BoolExpr>> MintermsOfBdd(FSharpSet<int> idxSet, int bddAdr) {
      FSharpFunc<FSharpMap<int, bool>, FSharpSet<FSharpSet<BoolExpr>>> a = new Automata.IdxSetBddFilter(idxSet);
      return SetModule.UnionMany<FSharpSet<BoolExpr>>(SetModule.Map<FSharpMap<int, bool>, FSharpSet<FSharpSet<BoolExpr>>>(a, BDD.AllSat(bddAdr)));
    }
    /// <summary>
    /// Accepts only G automata and refuses FIN as the target. It conjoins `sysOrNxt` onto both the
    /// environment and system constraints and maps every G conjunct through
    /// `AutomatonConjunction(auto)`. It keeps the variables and `sysOrNxt` and stamps `newAcpt` as
    /// the acceptance kind.
    /// </summary>
    [CompilationArgumentCounts(new int[] { 1, 1 })]
    public static AutomatonSymb AutoSymbG2Any(AcceptanceType newAcpt, AutomatonSymb auto) {
      AcceptanceType a = (auto).acceptanceType;
      AcceptanceType b = AcceptanceType.G;
      // The empty branch is the accepted case; any other acceptance kind falls through to the
      // throw.
      if (a.Equals(b, LanguagePrimitives.GenericEqualityComparer)) {
      }
      else {
        throw new Cyvenia.Core.Global.InternalException("AutoSymbG2Any expects G acceptance");
      }
      // Reuses `a` to test whether the requested target is FIN, which this conversion rejects.
      a = AcceptanceType.FIN;
      if (newAcpt.Equals(a, LanguagePrimitives.GenericEqualityComparer)) {
        throw new Cyvenia.Core.Global.InternalException("AutoSymbG2Any: omega to FIN");
      }
      return new AutomatonSymb((auto).complVars, (auto).now2nextMap, (auto).atomsVars, MkBoolConj((auto).envConstrs, (auto).sysOrNxt), MkBoolConj((auto).sysConstrs, (auto).sysOrNxt), SetModule.Map<BoolExpr, BoolExpr>(new Automata.AutomatonConjunction(auto), (auto).Gconjs), (auto).sysOrNxt, newAcpt);
    }
    /// <summary>
    /// Accepts only F automata and adds variable q (index `qIdx`) to the atoms. It puts ¬q into the
    /// environment constraints and next(q) ⇔ (q ∨ `sysOrNxt`) into the system constraints. That
    /// equivalence makes q sticky: once it is true it stays true, and it turns true right after
    /// `sysOrNxt` holds. Using q as the new `sysOrNxt` under FG therefore captures "`sysOrNxt` held
    /// at some point".
    /// </summary>
    [CompilationArgumentCounts(new int[] { 1, 1 })]
    public static AutomatonSymb AutoSymbF2FG(int qIdx, AutomatonSymb auto) {
      AcceptanceType a = (auto).acceptanceType;
      AcceptanceType b = AcceptanceType.F;
      if (a.Equals(b, LanguagePrimitives.GenericEqualityComparer)) {
      }
      else {
        throw new Cyvenia.Core.Global.InternalException("AutoExplF2FG expects F acceptance");
      }
      BoolExpr c = BoolExpr.NewBoolVar(Cyvenia.Core.Names.QName.NewBasicName(qIdx));
      BoolExpr d = BoolExpr.NewBoolNeg(c);
      BoolExpr e = BoolExpr.NewBoolEqu(BoolExpr.NewBoolNext(c), MkBoolDisj(c, (auto).sysOrNxt));
      return new AutomatonSymb((auto).complVars, (auto).now2nextMap, (auto).atomsVars.Add(qIdx), MkBoolConj((auto).envConstrs, d), MkBoolConj((auto).sysConstrs, e), (auto).Gconjs, c, AcceptanceType.FG);
    }
    /// <summary>
    /// Inverse direction for FG automata, again with a fresh q at `qIdx` and ¬q added to the
    /// environment constraints. The constraint q ⇒ (`sysOrNxt` ∧ next(q)) forces q, once true, to
    /// stay true with `sysOrNxt` holding at every later step. Reaching q (F acceptance) thus means
    /// `sysOrNxt` eventually holds forever.
    /// </summary>
    [CompilationArgumentCounts(new int[] { 1, 1 })]
    public static AutomatonSymb AutoSymbFG2F(int qIdx, AutomatonSymb auto) {
      AcceptanceType a = (auto).acceptanceType;
      AcceptanceType b = AcceptanceType.FG;
      if (a.Equals(b, LanguagePrimitives.GenericEqualityComparer)) {
      }
      else {
        throw new Cyvenia.Core.Global.InternalException("AutoExplFG2F expects FG acceptance");
      }
      BoolExpr c = BoolExpr.NewBoolVar(Cyvenia.Core.Names.QName.NewBasicName(qIdx));
      BoolExpr d = BoolExpr.NewBoolNeg(c);
      BoolExpr e = BoolExpr.NewBoolImpl(c, MkBoolConj((auto).sysOrNxt, BoolExpr.NewBoolNext(c)));
      return new AutomatonSymb((auto).complVars, (auto).now2nextMap, (auto).atomsVars.Add(qIdx), MkBoolConj((auto).envConstrs, d), MkBoolConj((auto).sysConstrs, e), (auto).Gconjs, c, AcceptanceType.F);
    }
    /// <summary>
    /// Evaluates state variables in `e` as constants while keeping the rest of the formula. A
    /// variable listed in `stateVars` becomes true exactly when it is in `nowState`; other
    /// variables stay as they are. Every Next of a plain variable becomes true exactly when that
    /// variable is in `nxtState`, whether or not it is in `stateVars`. Next of a compound
    /// expression is left untouched. Example: with `stateVars`={q}, `nowState`={q} and
    /// `nxtState`={}, the expression q ∧ next(q) is rebuilt as `MkBoolConj`(true, false).
    /// </summary>
    internal static BoolExpr SubstituteStateVars(FSharpSet<BoolExpr> stateVars, FSharpSet<BoolExpr> nowState, FSharpSet<BoolExpr> nxtState, BoolExpr e) {
      switch ((e).Tag) {
        case BoolExpr.Tags.BoolVar: {
          Cyvenia.Core.Names.QName a = ((e) as BoolExpr.BoolVar).Item;
          if (SetModule.Contains<BoolExpr>(e, stateVars)) {
            return BoolExpr.NewBoolConst(SetModule.Contains<BoolExpr>(e, nowState));
          }
          return e;
        }
        case BoolExpr.Tags.BoolNext: {
          BoolExpr.BoolNext b = (e) as BoolExpr.BoolNext;
          if ((b.Item).Tag != BoolExpr.Tags.BoolVar) {
            return e;
          }
          Cyvenia.Core.Names.QName a = (((b.Item) as BoolExpr.BoolVar).Item);
          return BoolExpr.NewBoolConst(SetModule.Contains<BoolExpr>(BoolExpr.NewBoolVar(a), nxtState));
        }
        // Constants are rebuilt as fresh constant nodes with the same value.
        case BoolExpr.Tags.BoolConst: {
          bool c = ((e) as BoolExpr.BoolConst).Item;
          return BoolExpr.NewBoolConst(c);
        }
        case BoolExpr.Tags.BoolNeg: {
          BoolExpr d = ((e) as BoolExpr.BoolNeg).Item;
          return MkBoolNeg(SubstituteStateVars(stateVars, nowState, nxtState, d));
        }
        case BoolExpr.Tags.BoolConj: {
          BoolExpr.BoolConj f = (e) as BoolExpr.BoolConj;
          BoolExpr d = (f.Item2);
          BoolExpr g = (f.Item1);
          return MkBoolConj(SubstituteStateVars(stateVars, nowState, nxtState, g), SubstituteStateVars(stateVars, nowState, nxtState, d));
        }
        case BoolExpr.Tags.BoolDisj: {
          BoolExpr.BoolDisj h = (e) as BoolExpr.BoolDisj;
          BoolExpr d = (h.Item2);
          BoolExpr g = (h.Item1);
          return MkBoolDisj(SubstituteStateVars(stateVars, nowState, nxtState, g), SubstituteStateVars(stateVars, nowState, nxtState, d));
        }
        case BoolExpr.Tags.BoolImpl: {
          BoolExpr.BoolImpl i = (e) as BoolExpr.BoolImpl;
          BoolExpr d = (i.Item2);
          BoolExpr g = (i.Item1);
          return MkBoolImpl(SubstituteStateVars(stateVars, nowState, nxtState, g), SubstituteStateVars(stateVars, nowState, nxtState, d));
        }
        case BoolExpr.Tags.BoolEqu: {
          BoolExpr.BoolEqu j = (e) as BoolExpr.BoolEqu;
          BoolExpr d = (j.Item2);
          BoolExpr g = (j.Item1);
          return MkBoolEqu(SubstituteStateVars(stateVars, nowState, nxtState, g), SubstituteStateVars(stateVars, nowState, nxtState, d));
        }
        case BoolExpr.Tags.BoolIte: {
          BoolExpr.BoolIte k = (e) as BoolExpr.BoolIte;
          BoolExpr d = (k.Item1);
          BoolExpr g = (k.Item2);
          BoolExpr l = (k.Item3);
          BoolExpr m = SubstituteStateVars(stateVars, nowState, nxtState, d);
          BoolExpr n = SubstituteStateVars(stateVars, nowState, nxtState, g);
          BoolExpr p = SubstituteStateVars(stateVars, nowState, nxtState, l);
          return MkBoolIte(m, n, p);
        }
        // Tags not listed above are returned unchanged, without recursing into them.
        default: {
          return e;
        }
      }
    }
    /// <summary>
    /// Performs the same case-by-case rewrite as `SubstituteStateVars`, with each recursive call
    /// going to `ReplaceStateVars` itself. The two give identical results for the same inputs.
    /// </summary>
    internal static BoolExpr ReplaceStateVars(FSharpSet<BoolExpr> stateVars, FSharpSet<BoolExpr> nowState, FSharpSet<BoolExpr> nxtState, BoolExpr e) {
      switch ((e).Tag) {
        case BoolExpr.Tags.BoolVar: {
          Cyvenia.Core.Names.QName a = ((e) as BoolExpr.BoolVar).Item;
          if (SetModule.Contains<BoolExpr>(e, stateVars)) {
            return BoolExpr.NewBoolConst(SetModule.Contains<BoolExpr>(e, nowState));
          }
          return e;
        }
        case BoolExpr.Tags.BoolNext: {
          BoolExpr.BoolNext b = (e) as BoolExpr.BoolNext;
          if ((b.Item).Tag != BoolExpr.Tags.BoolVar) {
            return e;
          }
          Cyvenia.Core.Names.QName a = (((b.Item) as BoolExpr.BoolVar).Item);
          return BoolExpr.NewBoolConst(SetModule.Contains<BoolExpr>(BoolExpr.NewBoolVar(a), nxtState));
        }
        case BoolExpr.Tags.BoolConst: {
          bool c = ((e) as BoolExpr.BoolConst).Item;
          return BoolExpr.NewBoolConst(c);
        }
        case BoolExpr.Tags.BoolNeg: {
          BoolExpr d = ((e) as BoolExpr.BoolNeg).Item;
          return MkBoolNeg(ReplaceStateVars(stateVars, nowState, nxtState, d));
        }
        case BoolExpr.Tags.BoolConj: {
          BoolExpr.BoolConj f = (e) as BoolExpr.BoolConj;
          BoolExpr d = (f.Item2);
          BoolExpr g = (f.Item1);
          return MkBoolConj(ReplaceStateVars(stateVars, nowState, nxtState, g), ReplaceStateVars(stateVars, nowState, nxtState, d));
        }
        case BoolExpr.Tags.BoolDisj: {
          BoolExpr.BoolDisj h = (e) as BoolExpr.BoolDisj;
          BoolExpr d = (h.Item2);
          BoolExpr g = (h.Item1);
          return MkBoolDisj(ReplaceStateVars(stateVars, nowState, nxtState, g), ReplaceStateVars(stateVars, nowState, nxtState, d));
        }
        case BoolExpr.Tags.BoolImpl: {
          BoolExpr.BoolImpl i = (e) as BoolExpr.BoolImpl;
          BoolExpr d = (i.Item2);
          BoolExpr g = (i.Item1);
          return MkBoolImpl(ReplaceStateVars(stateVars, nowState, nxtState, g), ReplaceStateVars(stateVars, nowState, nxtState, d));
        }
        case BoolExpr.Tags.BoolEqu: {
          BoolExpr.BoolEqu j = (e) as BoolExpr.BoolEqu;
          BoolExpr d = (j.Item2);
          BoolExpr g = (j.Item1);
          return MkBoolEqu(ReplaceStateVars(stateVars, nowState, nxtState, g), ReplaceStateVars(stateVars, nowState, nxtState, d));
        }
        case BoolExpr.Tags.BoolIte: {
          BoolExpr.BoolIte k = (e) as BoolExpr.BoolIte;
          BoolExpr d = (k.Item1);
          BoolExpr g = (k.Item2);
          BoolExpr l = (k.Item3);
          BoolExpr m = ReplaceStateVars(stateVars, nowState, nxtState, d);
          BoolExpr n = ReplaceStateVars(stateVars, nowState, nxtState, g);
          BoolExpr p = ReplaceStateVars(stateVars, nowState, nxtState, l);
          return MkBoolIte(m, n, p);
        }
        default: {
          return e;
        }
      }
    }
    /// <summary>
    /// Requires an automaton with no G conjuncts. `ComputeSpecialStatesAutoSymb` yields an index
    /// set and two BDDs, and the minterms of their conjunction over those indices are handed to the
    /// construction. FG automata go straight to the breakpoint construction. F automata are first
    /// turned into FG with a fresh variable at `qIdx`. G automata pass through `AutoSymbG2Any`
    /// keeping G, and FIN automata go straight to the subset construction. `qDet` and `bDet` are
    /// only forwarded.
    /// </summary>
    [CompilationArgumentCounts(new int[] { 1, 1, 1, 1 })]
    public static DetAutomatonSymb DeterminizeAutoSymb(int qIdx, string qDet, string bDet, AutomatonSymb auto) {
      if ((auto).Gconjs.IsEmpty) {
      }
      else {
        throw new Cyvenia.Core.Global.InternalException("no GF constraints for Determinization");
      }
      System.Tuple<FSharpSet<int>, int, int> a = ComputeSpecialStatesAutoSymb(auto);
      FSharpSet<int> b = a.Item1;
      int c = a.Item2;
      int d = a.Item3;
      FSharpSet<FSharpSet<BoolExpr>> e = MintermsOfBdd(b, BDD.Apply(BDD.BinBoolOps.CONJ, c, d));
      switch (((auto).acceptanceType).Tag) {
        case AcceptanceType.Tags.FG: {
          return DetBreakpointSymb(qDet, bDet, e, auto);
        }
        case AcceptanceType.Tags.F: {
          return DetBreakpointSymb(qDet, bDet, e, (AutoSymbF2FG(qIdx, auto)));
        }
        case AcceptanceType.Tags.G: {
          return DetSubsetSymb(qDet, e, AutoSymbG2Any(AcceptanceType.G, auto));
        }
        case AcceptanceType.Tags.FIN: {
          return DetSubsetSymb(qDet, e, auto);
        }
      }
      // Reached only if the acceptance tag matches none of the four cases above.
      throw new Cyvenia.Core.Global.InternalException("no GF constraints for Determinization");
    }
    /// <summary>
    /// Iterates b := y ∧ (psi ∨ pre(b)), starting from y ∧ psi, until an iteration returns the same
    /// BDD address as the one before. The pre-image comes from `ComputePreImage` over the safe
    /// transition relation, with `now2nxt` passed by reference. Because `a` starts at 0, the loop
    /// body never runs if the first conjunction is already address 0, and 0 is returned.
    /// </summary>
    internal static int ComputeSafetyFixpoint(int inoutVarBdd, int nxtAtomsBdd, int safeTrRel, FSharpRef<FSharpMap<int, int>> now2nxt, int y, int psi) {
      int a = 0;
      int b = BDD.Apply(BDD.BinBoolOps.CONJ, y, psi);
      while ((a != b)) {
        int c = BDD.Apply(BDD.BinBoolOps.DISJ, psi, ComputePreImage(inoutVarBdd, nxtAtomsBdd, safeTrRel, now2nxt, b));
        a = b;
        b = BDD.Apply(BDD.BinBoolOps.CONJ, y, c);
      }
      return b;
    }
    /// <summary>
    /// Reduces a BDD to a single path. At each inner node (address above 1), the high branch is
    /// kept when the low child is 0; otherwise only the low branch is kept. The dropped side
    /// becomes 0 in both cases. Terminal addresses 0 and 1 are returned as they are. Example: a
    /// node on x with low 5 and high 7 becomes `MkBddNode`(x, 0, `NormalizeBdd`(5)).
    /// </summary>
    internal static int NormalizeBdd(int bddAdr) {
      if (bddAdr > 1) {
        BDD.BddNode a = BDD.MemoBdd[bddAdr];
        if ((a.lowChild) == 0) {
          return BDD.MkBddNode((a.varIndex), NormalizeBdd((a.highChild)), 0);
        }
        return BDD.MkBddNode((a.varIndex), 0, NormalizeBdd((a.lowChild)));
      }
      return bddAdr;
    }
    /// <summary>
    /// Keeps the elements of `psiBddL` accepted by a `CubeBddPredicate` built from `cb`.
    /// </summary>
    internal static FSharpSet<int> FilterStatesByBdd(FSharpSet<int> psiBddL, int cb) {
      return SetModule.Filter<int>(new Automata.CubeBddPredicate(cb), psiBddL);
    }
    /// <summary>
    /// Follows the same branch choice as `NormalizeBdd`, taking high with value true when the low
    /// child is 0 and otherwise low with value false. Each visited variable is recorded through
    /// `Index2BoolExpr`, and the walk stops at a terminal address below 2. Example: a node on x
    /// with low 0, high leading to a node on y with low 1, gives {x=true, y=false}.
    /// </summary>
    internal static FSharpMap<BoolExpr, bool> BddPathToAssignment(FSharpMap<BoolExpr, bool> m, int bddAdr) {
      while (true) {
        if (bddAdr < 2) {
          return m;
        }
        BDD.BddNode a = BDD.MemoBdd[bddAdr];
        BoolExpr b = BDD.Index2BoolExpr[(a.varIndex)];
        if ((a.lowChild) == 0) {
          FSharpMap<BoolExpr, bool> c = m.Add(b, true);
          bddAdr = (a.highChild);
          m = c;
        }
        else {
          FSharpMap<BoolExpr, bool> d = m.Add(b, false);
          bddAdr = (a.lowChild);
          m = d;
        }
      }
    }
    /// <summary>
    /// Reads "name = value" lines from index `i` until the end of input or a line starting with
    /// "-". It advances `i` through the shared reference so the caller resumes at the stopping
    /// line. Each line must contain "=" with text on both sides, or indexing `b[1]` throws. A value
    /// counts as true only if it is exactly "TRUE" after trimming, and names are interned with
    /// `InsertName`.
    /// </summary>
    internal static FSharpMap<BoolExpr, bool> ParseStateAssignment(FSharpRef<string[]> lines, FSharpRef<int> i, Unit unitVar0) {
      FSharpMap<BoolExpr, bool> a = MapModule.Empty<BoolExpr, bool>();
      while ((i.contents) < lines.contents.Length && !(lines.contents[i.contents].StartsWith("-"))) {
        string[] b = lines.contents[i.contents].Trim().Split(new string[] { "=" }, StringSplitOptions.RemoveEmptyEntries);
        int c = Cyvenia.Core.Names.InsertName(b[0].Trim());
        BoolExpr d = BoolExpr.NewBoolVar(Cyvenia.Core.Names.QName.NewBasicName(c));
        bool e = string.Equals(b[1].Trim(), "TRUE");
        a = a.Add(d, e);
        i.contents = (i.contents) + 1;
      }
      return a;
    }
    /// <summary>
    /// Starts `smvExe` with all three standard streams redirected and writes the model to its
    /// input. Closing the input signals the end of the model. Error output is read asynchronously
    /// while standard output is read to the end, so neither pipe can fill up and block the process.
    /// Returns (true, None) when the first "-- specification " line ends in "true". Otherwise it
    /// returns false with the trace split into prefix states and loop states.
    /// </summary>
    [CompilationArgumentCounts(new int[] { 1, 1 })]
    public static System.Tuple<bool, FSharpOption<System.Tuple<FSharpList<FSharpMap<BoolExpr, bool>>, FSharpList<FSharpMap<BoolExpr, bool>>>>> CheckEmptinessbyNuSMV(string smvExe, AutomatonSymb auto) {
      System.Diagnostics.Process a = new System.Diagnostics.Process();
      a.StartInfo.FileName = smvExe;
      a.StartInfo.UseShellExecute = false;
      a.StartInfo.RedirectStandardInput = true;
      a.StartInfo.RedirectStandardOutput = true;
      a.StartInfo.RedirectStandardError = true;
      bool b = a.Start();
      System.IO.StreamWriter c = a.StandardInput;
      WriteSmvModel(auto, c);
      a.StandardInput.Close();
      System.Threading.Tasks.Task<string> errorRead = a.StandardError.ReadToEndAsync();
      string e = a.StandardOutput.ReadToEnd();
      string d = errorRead.Result;
      a.WaitForExit();
      a.Close();
      FSharpRef<string[]> f = new FSharpRef<string[]>(e.Split(new string[] { "\n" }, StringSplitOptions.RemoveEmptyEntries));
      FSharpRef<int> g = new FSharpRef<int>(0);
      // If no line starts with the marker, the index runs past the array and throws.
      while (!(f.contents[g.contents].StartsWith("-- specification "))) {
        g.contents = (g.contents) + 1;
      }
      bool h = f.contents[g.contents].EndsWith("true");
      if (h) {
        return new System.Tuple<bool, FSharpOption<System.Tuple<FSharpList<FSharpMap<BoolExpr, bool>>, FSharpList<FSharpMap<BoolExpr, bool>>>>>(h, null);
      }
      FSharpList<FSharpMap<BoolExpr, bool>> i = FSharpList<FSharpMap<BoolExpr, bool>>.Empty;
      FSharpList<FSharpMap<BoolExpr, bool>> j = FSharpList<FSharpMap<BoolExpr, bool>>.Empty;
      // Skips the specification line and the line after it, then moves on to the first line
      // starting with "-".
      g.contents = (g.contents) + 2;
      while ((g.contents) < f.contents.Length && !(f.contents[g.contents].StartsWith("-"))) {
        g.contents = (g.contents) + 1;
      }
      // Each pass steps over the header line at `g` and parses one state block.
      // `ParseStateAssignment` stops at the next "-" line, and the loop ends once that line is the
      // loop marker. Each map holds only the variables printed in its block.
      while ((g.contents) < f.contents.Length && !(f.contents[g.contents].StartsWith("-- Loop starts here"))) {
        g.contents = (g.contents) + 1;
        i = Operators.op_Append<FSharpMap<BoolExpr, bool>>(i, FSharpList<FSharpMap<BoolExpr, bool>>.Cons(ParseStateAssignment(f, g, null), FSharpList<FSharpMap<BoolExpr, bool>>.Empty));
      }
      // After the loop marker, every run of "-" lines is skipped before the next block is parsed.
      // If the output ends with such lines, an empty map is appended last.
      while ((g.contents) < f.contents.Length) {
        while ((g.contents) < f.contents.Length && f.contents[g.contents].StartsWith("-")) {
          g.contents = (g.contents) + 1;
        }
        j = Operators.op_Append<FSharpMap<BoolExpr, bool>>(j, FSharpList<FSharpMap<BoolExpr, bool>>.Cons(ParseStateAssignment(f, g, null), FSharpList<FSharpMap<BoolExpr, bool>>.Empty));
      }
      return new System.Tuple<bool, FSharpOption<System.Tuple<FSharpList<FSharpMap<BoolExpr, bool>>, FSharpList<FSharpMap<BoolExpr, bool>>>>>(h, FSharpOption<System.Tuple<FSharpList<FSharpMap<BoolExpr, bool>>, FSharpList<FSharpMap<BoolExpr, bool>>>>.Some(new System.Tuple<FSharpList<FSharpMap<BoolExpr, bool>>, FSharpList<FSharpMap<BoolExpr, bool>>>(i, j)));
    }
    /// <summary>
    /// Writes one node line of the form `  State&lt;idx&gt; [label="…"]`, with the label produced
    /// by `StateLabel(cb)`. Only state 0 gets `peripheries=2`, which draws a double outline.
    /// `DotStatePrinter` applies the curried printf function to `idx`, the label and the extra
    /// attribute.
    /// </summary>
    internal static void WriteDotState(System.IO.TextWriter outStr, int idx, FSharpMap<BoolExpr, bool> cb) {
      bool a = idx == 0;
      string b = StateLabel(cb);
      string c;
      if (a) {
        c = ",peripheries=2";
      }
      else {
        c = "";
      }
      FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>> e = PrintfModule.PrintFormatToTextWriter<FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>>>(outStr, (new PrintfFormat<FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>>, System.IO.TextWriter, Unit, Unit, System.Tuple<int, string, string>>(
                "  State%d [label=\"%s\"%s]\n"
            )));
      FSharpFunc<int, string>.InvokeFast<string, Unit>(new Automata.DotStatePrinter(e), idx, b, c);
    }
  }
}
