/*
 * Translates temporal specification expressions into first-order formulas over natural-number time
 * points, and renders the LTL teaching page as HTML on standard output. Temp2LO1 recurses over the
 * SpecExpr tree, reusing the three time variables it is given, and hands each propositional leaf
 * to BoolExpr2LO1, which turns every boolean variable b into the array access b[t].
 * TemporalLogicTool parses and type-checks the query's formula, simplifies it and builds an
 * omega-automaton. It then calls the Print methods in a fixed order, so the page shows the
 * diagrams, a trace when the automaton accepts words, the deterministic automaton and the CTL
 * section. The small FSharpFunc subclasses at the end carry data into the callbacks that
 * Graphs.getSvgGraph and SetModule.Map invoke.
 */
using System;
using System.IO;
using System.Collections.Specialized;
using FSharp.Text.Lexing;
using System.Globalization;

using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

using Cyvenia.Core;
using static Cyvenia.Core.Expressions;
using static Cyvenia.Core.Specifications;
using static Cyvenia.Analysis.Automata;

using QName = Cyvenia.Core.Names.QName;
using InternalException = Cyvenia.Core.Global.InternalException;
using BDD = Cyvenia.Analysis.BDD;

namespace Cyvenia.TeachingTools
{
  public static partial class TemporalLogic
  {
    /// <summary>
    /// Returns the name of a NatVar term; the quantifying cases of Temp2LO1 call this on t1 and t2,
    /// so those must be plain variables, and any other term throws InternalException.
    /// </summary>
    internal static QName getName(NatExpr t) {
      if(t.IsNatVar) {
        var nv = (NatExpr.NatVar)t;
        return nv.Item1;
      }
      else throw new InternalException("getName in LTL2LO1Interval failed");
    }

    /// <summary>
    /// Rewrites a propositional formula as a statement about the single time point t, rebuilding
    /// each connective around recursive results. For example, a &amp; ~b at t becomes a[t] &amp;
    /// ~b[t]. Any BoolExpr kind not listed here, such as a comparison, throws InternalException.
    /// </summary>
    internal static BoolExpr BoolExpr2LO1(NatExpr t, BoolExpr phi) {
      var phi_ = phi;
      // case 1
      if (phi_.IsBoolVar)
        { // b
          var b = (BoolExpr.BoolVar)phi_;
          // A boolean variable becomes an access to an array variable with the same name, indexed
          // by the time term t.
          return BoolExpr.NewBoolArrAcc(ArrExpr.NewArrVar(b.Item, new Tuple<int, Types.QType>(-1, Types.QType.Qbool)), t);
        }
      // case 2
      else if (phi_.IsBoolConst)
        // val
        { var val = (BoolExpr.BoolConst)phi_;
          // Constants do not depend on time, so they are rebuilt unchanged.
          return BoolExpr.NewBoolConst(val.Item);
        }
      // case 3
      else if (phi_.IsBoolNeg)
        // e
        { var e = (BoolExpr.BoolNeg) phi_;
          var e_ = e.Item;
          return BoolExpr.NewBoolNeg(BoolExpr2LO1(t, e_));
        }
      // case 4
      else if (phi_.IsBoolConj)
        // f1
        // f2
        { var f12 = (BoolExpr.BoolConj) phi_;
          var f2 = f12.Item2;
          var f1 = f12.Item1;
          return BoolExpr.NewBoolConj(BoolExpr2LO1(t, f1), BoolExpr2LO1(t, f2));
        } 
      else if (phi_.IsBoolDisj)
        // f1
        // f2
        { var f12 = (BoolExpr.BoolDisj) phi_;
          var f2 = f12.Item2;
          var f1 = f12.Item1;
          return BoolExpr.NewBoolDisj(BoolExpr2LO1(t, f1), BoolExpr2LO1(t, f2));
        }
      else if (phi_.IsBoolImpl)
        // f1
        // f2
        {
          var f12 = (BoolExpr.BoolImpl) phi_;
          var f2 = f12.Item2;
          var f1 = f12.Item1;
          return BoolExpr.NewBoolImpl(BoolExpr2LO1(t, f1), BoolExpr2LO1(t, f2));
        }
      else if (phi_.IsBoolEqu)
        // f1
        // f2
        {
          var f12 = (BoolExpr.BoolEqu) phi_;
          var f2 = f12.Item2;
          var f1 = f12.Item1;
          return BoolExpr.NewBoolEqu(BoolExpr2LO1(t, f1), BoolExpr2LO1(t, f2));
        }
      else if (phi_.IsBoolIte)
        // f1
        // f2
        // f3
        {
          var f123 = (BoolExpr.BoolIte) phi_;
          var f3 = f123.Item3;
          var f2 = f123.Item2;
          var f1 = f123.Item1;
          return BoolExpr.NewBoolIte(BoolExpr2LO1(t, f1), BoolExpr2LO1(t, f2), BoolExpr2LO1(t, f3));
        }
      else
        throw new InternalException("BoolExpr2LO1: unexpected BoolExpr");
    }

    /// <summary>
    /// t0 is the time point at which phi is evaluated, and t1 and t2 are variable names free for
    /// binding. Each subformula evaluated at the newly bound t1 is translated with the arguments
    /// (t1, t0, t2), which swaps the first two names. The inner formula refers only to t1, so the
    /// name t0 can be rebound inside it. This lets any nesting depth get by with the same three
    /// variables.
    /// </summary>
    public static BoolExpr Temp2LO1(NatExpr t0, NatExpr t1, NatExpr t2, SpecExpr phi) {
      var phi_ = phi;
      // case 1
      if (phi_.IsAtom)
        // p
        {
          var p = (SpecExpr.Atom)phi_;
          // Atoms are propositional, so they are only pinned to the current time t0.
          return BoolExpr2LO1(t0, p.Item);
        }
      // case 2: true and false treated as atoms
      // case 3: ~p
      else if (phi_.IsSpecNeg)
        // p
        {
          var p = (SpecExpr.SpecNeg) phi_;
          var p_ = p.Item;
          // Negation and the other connectives below are not temporal, so both sides stay at t0.
          return MkBoolNeg(Temp2LO1(t0, t1, t2, p_));
        }
      // case 4: p & q
      else if (phi_.IsSpecConj)
        // p
        // q
        {
          var p = (SpecExpr.SpecConj) phi_;
          var p_ = p.Item.Item2;
          var p__ = p.Item.Item1;
          return MkBoolConj(Temp2LO1(t0, t1, t2, p__), Temp2LO1(t0, t1, t2, p_));
        }
      // case 5: p v q
      else if (phi_.IsSpecDisj)
        // p
        // q
        {
          var p = (SpecExpr.SpecDisj) phi_;
          var p_ = p.Item.Item2;
          var p__ = p.Item.Item1;
          return MkBoolDisj(Temp2LO1(t0, t1, t2, p__), Temp2LO1(t0, t1, t2, p_));
        }
      // case 6: p -> q
      else if (phi_.IsSpecImpl)
        // p
        // q
        {
          var p = (SpecExpr.SpecImpl) phi_;
          var p_ = p.Item.Item2;
          var p__ = p.Item.Item1;
          return MkBoolImpl(Temp2LO1(t0, t1, t2, p__), Temp2LO1(t0, t1, t2, p_));
        }
      // case 7: p <-> q
      else if (phi_.IsSpecEqv)
        // p
        // q
        {
          var p = (SpecExpr.SpecEqv) phi_;
          var p_ = p.Item.Item2;
          var p__ = p.Item.Item1;
          return MkBoolEqu(Temp2LO1(t0, t1, t2, p__), Temp2LO1(t0, t1, t2, p_));
        }
      // case 8: X p
      else if (phi_.IsNext)
        // p
        {
          // X p becomes exists t1 (t0 < t1 & forall t2 (t0 < t2 -> t1 <= t2) & p[t1]). The forall
          // makes t1 the immediate successor: with t0 = 3, t1 must exceed 3, yet be no larger than
          // any t2 > 3, which leaves only t1 = 4.
          var p = (SpecExpr.Next) phi_;
          var p_ = p.Item;
          // NatLess(t0, t1)
          var t0t1 = BoolExpr.NewNatLes(t0, t1);
          var t0t2 = BoolExpr.NewNatLes(t0, t2);
          var t1t2 = BoolExpr.NewNatLeq(t1, t2);
          // Quantifies over the name of t2, so t2 must be a NatVar here.
          var allIts0i = BoolExpr.NewBoolForall(getName(t2), Types.QType.NewQnat(null), MkBoolImpl(t0t2,t1t2));
          var tail = MkBoolConj(t0t1, allIts0i);
          var tail_ = MkBoolConj(tail, Temp2LO1(t1, t0, t2, p_));
          return BoolExpr.NewBoolExists(getName(t1), Types.QType.NewQnat(null), tail_);
        }
      // case 9: G p
      else if (phi_.IsAlways)
        // p
        {
          // G p becomes forall t1 (t0 <= t1 -> p[t1]). The non-strict <= makes the current point
          // t0 part of the range.
          var p = (SpecExpr.Always) phi_;
          var p_ = p.Item;
          // (t0 <= t1)
          var cond1 = BoolExpr.NewNatLeq(t0, t1);
          // p[t1]
          var cond2 = Temp2LO1(t1, t0, t2, p_);
          // (t0 <= t1 -> p[t1])
          var cond3 = MkBoolImpl(cond1, cond2);
          // forall t1
          return BoolExpr.NewBoolForall(getName(t1), Types.QType.NewQnat(null), cond3);
        }
      // case 10: F p
      else if (phi_.IsEventual)
        // p
        {
          // F p becomes exists t1 (t0 <= t1 & p[t1]), so p holding already at t0 suffices.
          var p = (SpecExpr.Eventual) phi_;
          var p_ = p.Item;
          // (t0 <= t1)
          var cond1 = BoolExpr.NewNatLeq(t0, t1);
          // p[t1]
          var cond2 = Temp2LO1(t1, t0, t2, p_);
          // (t0 <= t1 & p[t1])
          var cond3 = MkBoolConj(cond1, cond2);
          // exists t1
          return BoolExpr.NewBoolExists(getName(t1), Types.QType.NewQnat(null), cond3);
        }
      // case 11: p U! q
      else if (phi_.IsStrongUntil)
        // p
        // q
        {
          // Strong until requires a witness point t1 where q holds, with p holding over the
          // interval from t0 to t1 as encoded by Temp2LO1Interval. Here that helper gets the flags
          // (true, false).
          var pq = (SpecExpr.StrongUntil) phi_;
          var q = pq.Item.Item2;
          var p = pq.Item.Item1;
          // NatLeq(t0,t1)
          var t0t1 = BoolExpr.NewNatLeq(t0, t1);
          // I(t0,t1,t2,p)
          var Itp = Temp2LO1Interval(t0, true, t1, false, t2, p);
          // q[t1]
          var pt1 = Temp2LO1(t1, t0, t2, q);
          // exists t1 ((t0 <= t1 & I(t0,t1,t2,p)) & q[t1])
          var conj = MkBoolConj(MkBoolConj(t0t1, Itp), pt1);
          // The existential binds t1, so the t1 used in the interval and in q[t1] refers to the
          // witness point.
          var expr = BoolExpr.NewBoolExists(getName(t1), Types.QType.NewQnat(null), conj);
          return expr;
        }
      // case 12: p B! q
      else if (phi_.IsStrongBefore)
        // p
        // q
        {
          // Strong before requires a point t1 where p holds, with q false on the interval. Unlike
          // strong until, the interval flags passed here are (true, true).
          var pq = (SpecExpr.StrongBefore) phi_;
          var q = pq.Item.Item2;
          var p = pq.Item.Item1;
          // NatLeq(t0,t1)
          var t0t1 = BoolExpr.NewNatLeq(t0, t1);
          // I(t0,t1,t2,~q)
          var Itq = Temp2LO1Interval(t0, true, t1, true, t2, SpecExpr.NewSpecNeg(q));
          // p[t1]
          var pt1 = Temp2LO1(t1, t0, t2, p);
          // exists t1 ((t0 <= t1 & I(t0,t1,t2,~q)) & p[t1])
          var conj = MkBoolConj(MkBoolConj(t0t1, Itq), pt1);
          var expr = BoolExpr.NewBoolExists(getName(t1), Types.QType.NewQnat(null), conj);
          return expr;
        }
      // case 13: p when! q
      else if (phi_.IsStrongWhen)
        // p
        // q
        {
          // Strong when needs a point t1 where p and q hold together, with ~q over the interval
          // before it. The conjunction is built as a SpecExpr and sent through the SpecConj case
          // at t1.
          var pq = (SpecExpr.StrongWhen) phi_;
          var q = pq.Item.Item2;
          var p = pq.Item.Item1;
          // NatLeq(t0,t1)
          var t0t1 = BoolExpr.NewNatLeq(t0, t1);
          // I(t0,t1,t2,~q)
          var Itq = Temp2LO1Interval(t0, true, t1, false, t2, SpecExpr.NewSpecNeg(q));
          // p[t1] & q[t1]
          var pqt1 = Temp2LO1(t1, t0, t2, SpecExpr.NewSpecConj(new Tuple<SpecExpr, SpecExpr>(p, q)));
          // exists t1 ((t0 <= t1 & I(t0,t1,t2,~q)) & (p & q)[t1])
          var conj = MkBoolConj(MkBoolConj(t0t1, Itq), pqt1);
          // The existential binds the witness point t1 that the interval and the conjunction both
          // refer to.
          var expr = BoolExpr.NewBoolExists(getName(t1), Types.QType.NewQnat(null), conj);
          return expr;
        }
      // case 14: p U~ q
      else if (phi_.IsWeakUntil)
        // p
        // q
        {
          // Weak until is the universal dual of the strong forms: every t1 with ~q on the interval
          // given by flags (true, true) must satisfy p. This holds vacuously when no such t1
          // exists.
          var pq = (SpecExpr.WeakUntil) phi_;
          var q = pq.Item.Item2;
          var p = pq.Item.Item1;
          // NatLeq(t0,t1)
          var t0t1 = BoolExpr.NewNatLeq(t0, t1);
          // I(t0,t1,t2,~q)
          var Itq = Temp2LO1Interval(t0, true, t1, true, t2, SpecExpr.NewSpecNeg(q));
          // p[t1]
          var pt1 = Temp2LO1(t1, t0, t2, p);
          // forall t1 ((t0 <= t1 & I(t0,t1,t2,~q)) -> p[t1])
          var conj = MkBoolConj(t0t1, Itq);
          // The implication sits inside the forall, so each candidate t1 is checked on its own.
          var expr = MkBoolImpl(conj, pt1);
          var forall_ = BoolExpr.NewBoolForall(getName(t1), Types.QType.NewQnat(null), expr);
          return forall_;
        }
      // case 15: p won! q
      else if (phi_.IsWeakBefore)
        // p
        // q
        {
          // Weak before is universal: at every t1 reached while ~p holds on the interval with
          // flags (true, false), q must be false.
          var pq = (SpecExpr.WeakBefore) phi_;
          var q = pq.Item.Item2;
          var p = pq.Item.Item1;
          // NatLeq(t0,t1)
          var t0t1 = BoolExpr.NewNatLeq(t0, t1);
          // I(t0,t1,t2,~p)
          var Itp = Temp2LO1Interval(t0, true, t1, false, t2, SpecExpr.NewSpecNeg(p));
          // ~q[t1]
          var notqt1 = Temp2LO1(t1, t0, t2, SpecExpr.NewSpecNeg(q));
          // forall t1 ((t0 <= t1 & I(t0,t1,t2,~p)) -> ~q[t1])
          var conj = MkBoolConj(t0t1, Itp);
          // The forall binds t1, so every point past t0 that meets the interval condition must
          // satisfy ~q.
          var expr = MkBoolImpl(conj, notqt1);
          var forall_ = BoolExpr.NewBoolForall(getName(t1), Types.QType.NewQnat(null), expr);
          return forall_;
        }
      // case 16: p wwhen! q
      else if (phi_.IsWeakWhen)
        // p
        // q
        {
          // Weak when is universal: at every t1 reached with ~q on the interval, q -> p must hold.
          // This is built as a SpecImpl and translated through the implication case.
          var pq = (SpecExpr.WeakWhen) phi_;
          var q = pq.Item.Item2;
          var p = pq.Item.Item1;
          // NatLeq(t0,t1)
          var t0t1 = BoolExpr.NewNatLeq(t0, t1);
          // I(t0,t1,t2, ~q)
          var sItq = Temp2LO1Interval(t0, true, t1, false, t2, SpecExpr.NewSpecNeg(q));
          // (q implies p)[t1]
          var semImp = Temp2LO1(t1, t0, t2, SpecExpr.NewSpecImpl ( new Tuple<SpecExpr, SpecExpr> (q, p) ) );
          // forall t1 ((t0 <= t1 & I(t0,t1,t2,~q)) -> (q implies p)[t1])
          var conj = MkBoolConj(t0t1, sItq);
          // As in weak before, the implication inside the forall is checked separately for every
          // bound t1.
          var expr = MkBoolImpl(conj, semImp);
          var forall_ = BoolExpr.NewBoolForall(getName(t1), Types.QType.NewQnat(null), expr);
          return forall_;
        }
      else
        throw new InternalException("BoolExpr2LO1: unexpected BoolExpr");
    }

    /// <summary>
    /// Returns the single shared formatter instance for T. SetModule.Map uses it to turn state
    /// numbers into labels such as s0.
    /// </summary>
    internal static FSharpFunc<T, string> ToInvariantString<T>() {
      return InvariantStringFormatter<T>.Instance;
    }

    /// <summary>
    /// The LTL page: the formula Formula (Quartz's syntax, its variables boolean), simplified, as
    /// an omega-automaton with its diagram, a satisfying trace if there is one, its deterministic
    /// automaton (drawn when the query has ShowDetAutomaton) and its CTL equivalent.
    /// </summary>
    public static void TemporalLogicTool(NameValueCollection qscoll) {
      // Surrounding whitespace is trimmed before the formula text goes to the lexer.
      string formula = qscoll.Get("Formula").Trim();
      // Only the presence of ShowDetAutomaton matters: any value, even an empty one, turns the
      // deterministic diagram on.
      bool showDetAutoFG = qscoll.Get("ShowDetAutomaton") != null;
      // Resets the parser's shared line counter before each parse of the single-line formula.
      Cyvenia.Quartz.Parser.ParsedLineNo = 1;
      // Parses the text into an untyped expression with the Quartz lexer and parser. Types are
      // assigned later by TypeSpec.
      Cyvenia.Quartz.UtyExprs.UtyExpr e = Cyvenia.Quartz.Parser.UtyExpr<char>(Cyvenia.Quartz.Lexer.TokenFunc.Instance, LexBuffer<char>.FromString(formula));
      // Declares every free variable of the formula as a boolean input event, so the type checker
      // accepts formulas over arbitrary variable names.
      FSharpMap<QName, Declarations.Decl> decls = MapModule.Empty<QName, Declarations.Decl>();
      foreach (QName x in Cyvenia.Quartz.UtyExprs.UtyFrVars(e))
        decls = decls.Add(x, new Declarations.Decl(Declarations.Flow.Input, Declarations.Storage.Event, Cyvenia.Core.Types.QType.Qbool));
      // CurrentDecl is shared mutable state that TypeSpec reads. The previous value is saved here
      // and restored in the finally block, so other callers see it unchanged even if type checking
      // throws.
      FSharpMap<QName, Declarations.Decl> savedDecl = Cyvenia.Quartz.UtyStmts.CurrentDecl.contents;
      SpecExpr phi;
      try {
        Cyvenia.Quartz.UtyStmts.CurrentDecl.contents = decls;
        phi = Cyvenia.Quartz.UtyStmts.TypeSpec(e);
      } finally {
        Cyvenia.Quartz.UtyStmts.CurrentDecl.contents = savedDecl;
      }
      // All later steps work on the simplified formula, not on phi itself.
      SpecExpr phiSimp = Cyvenia.Analysis.TemporalLogic.SimplifyLTL(phi);
      AutomatonSymb autoFG = Cyvenia.Analysis.TemporalLogic.LTL2Omega(true, phiSimp);
      PrintStateTransitionDiagram(autoFG, null);
      // Item1 is true when the automaton accepts no word. Only otherwise is the accepting path in
      // Item4 passed on, since PrintSatisfyingTrace unwraps that option.
      var emptiness = CheckEmptiness(autoFG);
      if (!emptiness.Item1)
        PrintSatisfyingTrace(autoFG, emptiness.Item4, null);
      // Console.Out is passed as outStr, so the LaTeX these helpers write to outStr and their
      // headings written to Console end up interleaved in one stream.
      PrintDeterministicAutomaton(Console.Out, showDetAutoFG, phiSimp, null);
      PrintCtlEquivalence(Console.Out, true, phiSimp, null);
    }

    /// <summary>
    /// Draws the automaton before and after trimming and lists its special states. Both diagrams
    /// use the same state labels, so the numbers can be compared across them.
    /// </summary>
    internal static void PrintStateTransitionDiagram(AutomatonSymb autoFG, Unit unitVar) {
      // convert a symbolic automaton to a semi-symbolic automaton
      var res = AutoSymb2AutoSemi(true, new AutomatonSymb(autoFG.complVars, autoFG.now2nextMap, autoFG.atomsVars, autoFG.envConstrs, autoFG.sysConstrs, SetModule.Empty<BoolExpr>(), autoFG.sysOrNxt, autoFG.acceptanceType));
      var staticCacheAcptPart = res.Item1;  var autoDn = res.Item2;
      // Labels states from the cache that the conversion returned, so a state's label matches its
      // number in the converted automaton.
      FSharpFunc<int, string> stateStr = new StateLabel(staticCacheAcptPart);
      Console.WriteLine("<h3>State Transition Diagram:</h3>");

      Console.WriteLine("<div>");
      // getSvgGraph is given the dot program's path and a callback that writes the dot source into
      // a StreamWriter. The resulting SVG is embedded in the page.
      Console.WriteLine("{0}", Core.Graphs.getSvgGraph("/usr/bin/dot", new AutomatonDotWriter(autoDn, stateStr)));
      Console.WriteLine("</div>");

      // compute special states:
      var tupQits = ComputeSpecialStatesAutoSemi<int>(autoDn); 
      // The tuple order differs from the print order below: Item1 holds dead-end states, Item2
      // finally-dead states and Item3 reachable states.
      var qits1 = tupQits.Item1; var qitsG = tupQits.Item2; var qitsGOmega = tupQits.Item3;
      Console.WriteLine("<ul>");
      // The tripled braces produce literal braces around the joined labels, for example {s0,s2}.
      Console.WriteLine("<li>initial states: {{{0}}}</li>", String.Join(",", SetModule.Map(ToInvariantString<int>(), autoDn.InitStates)));
      Console.WriteLine("<li>reachable states: {{{0}}}</li>", String.Join(",", SetModule.Map(ToInvariantString<int>(), qitsGOmega)));
      Console.WriteLine("<li>dead(end) states: {{{0}}}</li>", String.Join(",", SetModule.Map(ToInvariantString<int>(), qits1)));
      Console.WriteLine("<li>finally dead(end) states: {{{0}}}</li>", String.Join(",", SetModule.Map(ToInvariantString<int>(), qitsG)));
      Console.WriteLine("</ul>");
      //done computing special states

      var autoSemi = AutoSemiTrim<int>(autoDn);

      // The trimmed automaton is drawn with the same stateStr, so its state names match the first
      // diagram.
      Console.WriteLine("<h3>Trimmed Automaton:</h3>");
      Console.WriteLine("<div>");
      Console.WriteLine("{0}", Core.Graphs.getSvgGraph("/usr/bin/dot", new TrimmedAutomatonDotWriter(stateStr, autoSemi)));
      Console.WriteLine("</div>");
    }

    /// <summary>
    /// Requires acptPath to be Some: OptionModule.GetValue throws on None. TemporalLogicTool
    /// therefore calls this only after the emptiness check finds accepted words.
    /// </summary>
    internal static void PrintSatisfyingTrace(AutomatonSymb autoFG, FSharpOption<Tuple<FSharpList<FSharpMap<BoolExpr, bool>>, FSharpList<FSharpMap<BoolExpr, bool>>>> acptPath, Unit unitVar) {
      Console.WriteLine("<p>SATISFIABLE</p>");
      Console.Write("There are initial states with a fair path in the "
                     + "associated Kripke structure of the automaton. Hence, the "
                     + "automaton accepts some words, which satisfy "
                     + "the given LTL formula. One example is the following:");
      // The path is a lasso: Item1 is the prefix from an initial state and Item2 is the segment
      // that repeats forever.
      var tupleCnstr = OptionModule.GetValue(acptPath); var initPath = tupleCnstr.Item1; var cyclePath = tupleCnstr.Item2;
      Console.WriteLine("<h4>Satisfying Trace as Path of the Kripke Structure:</h4>");
      Console.WriteLine("<div>");
      // The same initial path and cycle are drawn first as a graph and then below as a timing
      // table.
      Console.WriteLine("{0}", Core.Graphs.getSvgGraph("/usr/bin/dot", new WitnessDotWriter(initPath, cyclePath)));
      Console.WriteLine("</div>");
      Console.WriteLine("<h4>Satisfying Trace as Timing Diagram:</h4>");
      Console.Write("<div>The satisfying trace can also be explained with the following ");
      Console.WriteLine("timing diagram using the initial path and its cycle segment:</div>");
      Console.WriteLine("<div>");
      // Builds the variable table that PrintCounterExampleAsHtmlTable uses to lay out the trace.
      var initVarTable = Cyvenia.Analysis.TemporalLogic.ExplainStateVars();
      Cyvenia.Analysis.TemporalLogic.PrintCounterExampleAsHtmlTable(autoFG, initVarTable, initPath, cyclePath);
      Console.WriteLine("</div>");
    }

    /// <summary>
    /// Prints the deterministic automaton for the simplified formula as LaTeX, and as a diagram
    /// only when showDetAutoFG is set. Any exception inside is caught and discarded, so the page
    /// continues with the CTL section, keeping whatever this method had already written.
    /// </summary>
    internal static void PrintDeterministicAutomaton(TextWriter outStr, bool showDetAutoFG, SpecExpr phiSimp, Unit unitVar) {
      try {
        // Item1 is the symbolic deterministic automaton and Item2 the formula that the LaTeX
        // output places it next to.
        var tupFGfNegPhi = Cyvenia.Analysis.TemporalLogic.LTL2DetOmega(phiSimp);
        var negPhiPosSprFml = tupFGfNegPhi.Item2; var autoFGDet = tupFGfNegPhi.Item1;

        Console.WriteLine("<h3>Deterministic Automaton</h3>");
        Console.WriteLine("<div>"); // here also showing a LaTeX version of this automaton
        Console.WriteLine("\\[");
        Console.Write("\\neg\\Phi \\Leftrightarrow ");
        PrintLatexDetAutoSymb(outStr, negPhiPosSprFml, autoFGDet);
        Console.WriteLine("\\]");
        Console.WriteLine("</div>");

        // display deterministic omega-automaton in GraphViz
        if (showDetAutoFG) {
          // converts symbolic deterministic automaton into symbolic automaton
          var autoFGElementwise = DetAutoSymb2AutoSymb(autoFGDet);
          // Item1 is the reachable-state description, Item2 the initial-state BDD and Item3 a
          // further BDD. The conjunction of the last two is what MintermsOfBdd enumerates against
          // the reachable states.
          var sQitsToCompute = ComputeSpecialStatesAutoSymb(autoFGElementwise);
          var sQitsReachable  = sQitsToCompute.Item1; var sInitState = sQitsToCompute.Item2; var bdd = sQitsToCompute.Item3;
          var bddInitTrans = BDD.Apply(BDD.BinBoolOps.CONJ, sInitState, bdd);
          var sCache_qPers = MintermsOfBdd(sQitsReachable, bddInitTrans);
          // Rebuilds the automaton with its sixth component replaced by an empty set, as
          // PrintStateTransitionDiagram does, and converts it using the state minterms computed
          // above.
          var tuple = AutoSymb2AutoSemiWithReachableStates(true, sCache_qPers,
                                                           new AutomatonSymb(autoFGElementwise.complVars, autoFGElementwise.now2nextMap, autoFGElementwise.atomsVars, autoFGElementwise.envConstrs, autoFGElementwise.sysConstrs, SetModule.Empty<BoolExpr>(), autoFGElementwise.sysOrNxt, autoFGElementwise.acceptanceType));
          var staticCacheOp = tuple.Item1; var autoCSdetFGq_q1 = tuple.Item2;
          var autoDetSemiTrim = AutoSemiTrim<int>(autoCSdetFGq_q1);

          // Labels come from the cache this conversion returned, not from the nondeterministic
          // automaton's cache.
          FSharpFunc<int, string> stateStr = new DetStateLabel(staticCacheOp);
          Console.WriteLine("<div>");
          Console.WriteLine("{0}", Core.Graphs.getSvgGraph("/usr/bin/dot", new DetAutomatonDotWriter(autoDetSemiTrim, stateStr)));
          Console.WriteLine("</div>");
        }
      } catch (Exception) {
      }
    }

    /// <summary>
    /// Prints the existential nondeterministic automaton that LTL2OmegaCTL derives, then either the
    /// part of the formula that translates to CTL or the full equivalence. getNDetAutoFG is passed
    /// straight through, and TemporalLogicTool supplies true.
    /// </summary>
    internal static void PrintCtlEquivalence(TextWriter outStr, bool getNDetAutoFG, SpecExpr phiSimp, Unit unitVar) {
      Console.WriteLine("<h3>Computing Equivalent Omega-Automaton with CTL-Acceptance</h3>");
      Console.Write("The following existential nondeterministic omega-automaton is ");
      Console.WriteLine("equivalent to the given formula:");
      var tuple = Cyvenia.Analysis.TemporalLogic.LTL2OmegaCTL(getNDetAutoFG, phiSimp);
      var negPhiPosSprFml = tuple.Item2; var autoFGNondet = tuple.Item1;
      Console.WriteLine("<h3>Automaton Part to Abbreviate Subformulas</h3>");
      Console.WriteLine("<div>"); // here also showing a LaTeX version of this automaton
      Console.WriteLine("\\[");
      Console.Write("\\neg\\Phi \\Leftrightarrow ");
      PrintLatexAutoSymb(outStr, autoFGNondet);
      Console.WriteLine("\\]");
      Console.WriteLine("</div>");

      // A non-empty atomsVars is taken to mean that only part of the formula translates to CTL. An empty
      // atomsVars prints full equivalence with E applied to the formula.
      if (!autoFGNondet.atomsVars.IsEmpty) {
        Console.Write("It is unclear whether the entire formula is equivalent");
        Console.Write(" to a CTL formula. However, at least the following part");
        Console.Write(" of the LTL formula can be translated to CTL:");
        Console.WriteLine("<ul>");
        Console.WriteLine("<li>A {0}</li>", TempLogicExpr2Latex(negPhiPosSprFml));
        Console.WriteLine("</ul>");
      } else {
        Console.Write("The given formula is equivalent to a CTL formula. ");
        Console.Write("In particular, we have \n");
        Console.WriteLine("<ul>");
        // Shows the E path quantifier applied to the simplified formula next to the derived
        // formula.
        Console.WriteLine("<li>\\({0} = {1}\\)</li>",
          TempLogicExpr2Latex(SpecExpr.NewExistsPath(phiSimp)), TempLogicExpr2Latex(negPhiPosSprFml));
        Console.WriteLine("</ul>");
      }
    }

    internal sealed partial class StateLabel : FSharpFunc<int, string> {
      /// <summary>
      /// The state valuations from the automaton conversion, used when rendering state labels.
      /// </summary>
      public FSharpList<FSharpMap<BoolExpr, bool>> states;

      internal StateLabel(FSharpList<FSharpMap<BoolExpr, bool>> states) {
        this.states = states;
      }
    }

    /// <summary>
    /// Adapts AutoSemi2Dot to the StreamWriter callback that getSvgGraph expects. Invoke returns
    /// null, which is how F# unit appears in C#.
    /// </summary>
    internal sealed class AutomatonDotWriter : FSharpFunc<StreamWriter, Unit> {
      public AutomatonSemi<int> autoSemi;
      public FSharpFunc<int, string> stateStr;

      internal AutomatonDotWriter(AutomatonSemi<int> autoSemi, FSharpFunc<int, string> stateStr) {
        this.autoSemi = autoSemi;
        this.stateStr = stateStr;
      }

      public override Unit Invoke(StreamWriter sw) {
        AutoSemi2Dot<int>(sw, stateStr, autoSemi);
        return null;
      }
    }

    /// <summary>
    /// Formats any value as the letter s followed by its text. IFormattable values use the
    /// invariant culture, so numbers never take culture-specific forms: 12 becomes s12.
    /// </summary>
    internal sealed class InvariantStringFormatter<T> : FSharpFunc<T, string> {
      internal static readonly InvariantStringFormatter<T> Instance = new InvariantStringFormatter<T>();

      internal InvariantStringFormatter() {
      }

      public override string Invoke(T value) {
        object boxed = value;
        string text;
        if (boxed is IFormattable formattable)
          text = formattable.ToString(null, CultureInfo.InvariantCulture);
        else if (boxed == null)
          text = null;
        else
          text = value.ToString();
        // A null value yields just s, because the empty string replaces the missing text.
        return "s" + (text ?? "");
      }
    }

    /// <summary>
    /// Works like AutomatonDotWriter, but its constructor takes the label function first and the
    /// trimmed automaton second.
    /// </summary>
    internal sealed class TrimmedAutomatonDotWriter : FSharpFunc<StreamWriter, Unit> {
      public FSharpFunc<int, string> stateStr;
      public AutomatonSemi<int> autoSemiTrim;

      internal TrimmedAutomatonDotWriter(FSharpFunc<int, string> stateStr, AutomatonSemi<int> autoSemiTrim) {
        this.stateStr = stateStr;
        this.autoSemiTrim = autoSemiTrim;
      }

      public override Unit Invoke(StreamWriter sw) {
        AutoSemi2Dot<int>(sw, stateStr, autoSemiTrim);
        return null;
      }
    }

    /// <summary>
    /// Callback that writes the lasso witness (prefix and cycle) as dot source for getSvgGraph.
    /// </summary>
    internal sealed class WitnessDotWriter : FSharpFunc<StreamWriter, Unit> {
      public FSharpList<FSharpMap<BoolExpr, bool>> initPath;
      public FSharpList<FSharpMap<BoolExpr, bool>> cyclePath;

      internal WitnessDotWriter(FSharpList<FSharpMap<BoolExpr, bool>> initPath, FSharpList<FSharpMap<BoolExpr, bool>> cyclePath) {
        this.initPath = initPath;
        this.cyclePath = cyclePath;
      }

      public override Unit Invoke(StreamWriter sw) {
        Witness2DotFile(initPath, cyclePath, sw);
        return null;
      }
    }

    internal sealed partial class DetStateLabel : FSharpFunc<int, string> {
      /// <summary>
      /// The state valuations of the deterministic automaton's conversion, from which its state
      /// labels are rendered.
      /// </summary>
      public FSharpList<FSharpMap<BoolExpr, bool>> detStates;

      internal DetStateLabel(FSharpList<FSharpMap<BoolExpr, bool>> detStates) {
        this.detStates = detStates;
      }
    }

    /// <summary>
    /// Callback that writes the trimmed deterministic automaton with its own labels as dot source
    /// for getSvgGraph.
    /// </summary>
    internal sealed class DetAutomatonDotWriter : FSharpFunc<StreamWriter, Unit> {
      public AutomatonSemi<int> autoDetSemi;
      public FSharpFunc<int, string> stateStr;

      internal DetAutomatonDotWriter(AutomatonSemi<int> autoDetSemi, FSharpFunc<int, string> stateStr) {
        this.autoDetSemi = autoDetSemi;
        this.stateStr = stateStr;
      }

      public override Unit Invoke(StreamWriter sw) {
        AutoSemi2Dot<int>(sw, stateStr, autoDetSemi);
        return null;
      }
    }
  }
}
