/*
 * Proof tactics over specification formulas, in two parts. The abstraction methods turn a
 * specification into a propositional formula: they rebuild negation, conjunction, disjunction,
 * implication and equivalence, and replace every other subformula with a fresh variable, keeping a
 * two-way map between variables and subformulas. The transitivity tactics act on the current proof
 * goal. Each reads the node at the head of CurrProofContext.CurrentBranch, checks that its goal
 * has the required shape, and splits it through a caller-supplied middle formula. The two
 * resulting subgoals keep the node's sequent and Forward flag and are handed to AddSubGoals in
 * order.
 */
#pragma warning disable 0219

using System;
using System.Collections.Generic;
using System.Globalization;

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
    /// Builds the propositional abstraction of e. abs maps already-abstracted subformulas to their
    /// variables and rep maps them back. Both dictionaries and the counter pIdx are shared across
    /// recursive calls and across calls by the caller, so equal subformulas always receive the same
    /// variable. An Atom is unwrapped to the BoolExpr it holds, and the five connectives recurse on
    /// their operands.
    /// </summary>
    internal static BoolExpr AbstractSpec(Dictionary<SpecExpr, BoolExpr> abs, Dictionary<BoolExpr, SpecExpr> rep, FSharpRef<int> pIdx, SpecExpr e)
    {
      SpecExpr specExpr;
      switch (e.Tag)
      {
        case SpecExpr.Tags.Atom:
          return ((SpecExpr.Atom) e).item;

        case SpecExpr.Tags.SpecNeg:
          var specNeg = (SpecExpr.SpecNeg) e;
          specExpr = specNeg.item;
          return BoolExpr.NewBoolNeg(AbstractSpec(abs, rep, pIdx, specExpr));

        case SpecExpr.Tags.SpecConj:
          var specConj = (SpecExpr.SpecConj) e;
          specExpr = specConj.item.Item2;
          SpecExpr e1 = specConj.item.Item1;
          return MkBoolConj(AbstractSpec(abs, rep, pIdx, e1), AbstractSpec(abs, rep, pIdx, specExpr));

        case SpecExpr.Tags.SpecDisj:
          var specDisj = (SpecExpr.SpecDisj) e;
          specExpr = specDisj.item.Item2;
          e1 = specDisj.item.Item1;
          return MkBoolDisj(AbstractSpec(abs, rep, pIdx, e1), AbstractSpec(abs, rep, pIdx, specExpr));

        case SpecExpr.Tags.SpecImpl:
          var specImpl = (SpecExpr.SpecImpl) e;
          specExpr = specImpl.item.Item2;
          e1 = specImpl.item.Item1;
          return MkBoolImpl(AbstractSpec(abs, rep, pIdx, e1), AbstractSpec(abs, rep, pIdx, specExpr));

        case SpecExpr.Tags.SpecEqv:
          var specEqv = (SpecExpr.SpecEqv) e;
          specExpr = specEqv.item.Item2;
          e1 = specEqv.item.Item1;
          return MkBoolEqu(AbstractSpec(abs, rep, pIdx, e1), AbstractSpec(abs, rep, pIdx, specExpr));

      }
      
      // Reached only for tags the switch does not handle, such as temporal operators. Their whole
      // subtree becomes a single variable and is not inspected further.
      BoolExpr boolExpr;
      try
      {
        // A missing key makes the indexer throw, and that exception is the signal to mint a new
        // variable. Any other exception type is also caught here and treated the same way.
        boolExpr = abs[e];
      }
      catch (Exception)
      {
        // The name is "_pvar" followed by the current counter value, formatted with the invariant
        // culture so it has no culture-specific digits or separators. Example: with pIdx at 3 and
        // an Always node not yet in abs, the node becomes _pvar3 and pIdx goes to 4. A later equal
        // node finds _pvar3 in abs and leaves pIdx at 4.
        QName qName = QName.NewBasicName(Names.InsertName("_pvar" + pIdx.contents.ToString(CultureInfo.InvariantCulture)));
        BoolExpr boolVar = BoolExpr.NewBoolVar(qName);
        
        abs.Add(e, boolVar);
        
        // Recording the reverse mapping lets a propositional result be turned back into the
        // original subformulas. rep.Add throws if the new variable already exists as a key.
        rep.Add(boolVar, e);
        
        // The checked increment throws OverflowException instead of wrapping, so a counter at
        // int.MaxValue cannot produce a negative suffix.
        pIdx.contents = checked(pIdx.contents + 1);
        boolExpr = boolVar;
      }
      
      return boolExpr;
    }
    
    /// <summary>
    /// Same traversal and variable minting as AbstractSpec, but it recurses only into itself. It
    /// shares the same abs, rep and pIdx contract.
    /// </summary>
    internal static BoolExpr AbstractSpecAlt(Dictionary<SpecExpr, BoolExpr> abs, Dictionary<BoolExpr, SpecExpr> rep, FSharpRef<int> pIdx, SpecExpr e)
    {
      SpecExpr specExpr;
      switch (e.Tag)
      {
        case SpecExpr.Tags.Atom:
          return ((SpecExpr.Atom) e).item;

        case SpecExpr.Tags.SpecNeg:
          var specNeg = (SpecExpr.SpecNeg) e;
          specExpr = specNeg.item;
          return BoolExpr.NewBoolNeg(AbstractSpecAlt(abs, rep, pIdx, specExpr));

        case SpecExpr.Tags.SpecConj:
          var specConj = (SpecExpr.SpecConj) e;
          specExpr = specConj.item.Item2;
          SpecExpr e1 = specConj.item.Item1;
          return MkBoolConj(AbstractSpecAlt(abs, rep, pIdx, e1), AbstractSpecAlt(abs, rep, pIdx, specExpr));

        case SpecExpr.Tags.SpecDisj:
          var specDisj = (SpecExpr.SpecDisj) e;
          specExpr = specDisj.item.Item2;
          e1 = specDisj.item.Item1;
          return MkBoolDisj(AbstractSpecAlt(abs, rep, pIdx, e1), AbstractSpecAlt(abs, rep, pIdx, specExpr));

        case SpecExpr.Tags.SpecImpl:
          var specImpl = (SpecExpr.SpecImpl) e;
          specExpr = specImpl.item.Item2;
          e1 = specImpl.item.Item1;
          return MkBoolImpl(AbstractSpecAlt(abs, rep, pIdx, e1), AbstractSpecAlt(abs, rep, pIdx, specExpr));

        case SpecExpr.Tags.SpecEqv:
          var specEqv = (SpecExpr.SpecEqv) e;
          specExpr = specEqv.item.Item2;
          e1 = specEqv.item.Item1;
          return MkBoolEqu(AbstractSpecAlt(abs, rep, pIdx, e1), AbstractSpecAlt(abs, rep, pIdx, specExpr));

      }
      
      BoolExpr boolExpr;
      try
      {
        boolExpr = abs[e];
      }
      catch (Exception)
      {
        QName qName = QName.NewBasicName(Names.InsertName("_pvar" + pIdx.contents.ToString(CultureInfo.InvariantCulture)));
        BoolExpr boolVar = BoolExpr.NewBoolVar(qName);
        
        abs.Add(e, boolVar);
        
        rep.Add(boolVar, e);
        
        pIdx.contents = checked(pIdx.contents + 1);
        boolExpr = boolVar;
      }
      
      return boolExpr;
    }
    
    /// <summary>
    /// Splits an implication goal a → b through alpha into a → alpha and alpha → b. It throws if
    /// the goal is not an implication.
    /// </summary>
    public static void TransImpTac(SpecExpr alpha, Unit unitVar1)
    {
      // Only the first entry of CurrentBranch is used, so the branch must be non-empty and its
      // head must be a valid index into ProofTree.
      int index = CurrProofContext.CurrentBranch[0];
      
      ProofTreeNode proofTreeNode = CurrProofContext.ProofTree[index];
      
      FSharpList<SpecExpr> seq = proofTreeNode.Sequent;
      
      bool forward = proofTreeNode.Forward;
      SpecExpr goal = proofTreeNode.SpecExpr;
      if (goal.Tag != SpecExpr.Tags.SpecImpl)
      {
        throw new Exception("TransImpTac requires implications");
      }
      
      SpecExpr.SpecImpl specImpl = (SpecExpr.SpecImpl) goal;
      // The pair is copied into a new tuple before use. Item1 is the antecedent and Item2 is the
      // consequent.
      Tuple<SpecExpr, SpecExpr> tuple = new Tuple<SpecExpr, SpecExpr>(specImpl.item.Item1, specImpl.item.Item2);
      SpecExpr specExpr1 = tuple.Item2;
      
      SpecExpr specExpr = tuple.Item1;
      SpecExpr specExpr2 = SpecExpr.NewSpecImpl(new Tuple<SpecExpr, SpecExpr>(specExpr, alpha));
      
      var firstGoal = new Tuple<bool, FSharpList<SpecExpr>, SpecExpr>(forward, seq, specExpr2);
      SpecExpr specExpr3 = SpecExpr.NewSpecImpl(new Tuple<SpecExpr, SpecExpr>(alpha, specExpr1));
      
      var secondGoal = new Tuple<bool, FSharpList<SpecExpr>, SpecExpr>(forward, seq, specExpr3);
      // The list order fixes the subgoal order: the antecedent-to-alpha goal first, then the
      // alpha-to-consequent goal. The string names the tactic for AddSubGoals.
      AddSubGoals(FSharpList<Tuple<bool, FSharpList<SpecExpr>, SpecExpr>>.Cons(firstGoal, FSharpList<Tuple<bool, FSharpList<SpecExpr>, SpecExpr>>.Cons(secondGoal, FSharpList<Tuple<bool, FSharpList<SpecExpr>, SpecExpr>>.Empty)), "TransImpTac");
    }
    
    /// <summary>
    /// Equivalence version of TransImpTac. Goal a ↔ b with alpha becomes a ↔ alpha and alpha ↔ b,
    /// and any other goal shape throws.
    /// </summary>
    public static void TransIffTac(SpecExpr alpha, Unit unitVar1)
    {
      int index = CurrProofContext.CurrentBranch[0];
      
      ProofTreeNode proofTreeNode = CurrProofContext.ProofTree[index];
      
      FSharpList<SpecExpr> seq = proofTreeNode.Sequent;
      
      bool forward = proofTreeNode.Forward;
      SpecExpr goal = proofTreeNode.SpecExpr;
      if (goal.Tag != SpecExpr.Tags.SpecEqv)
      {
        throw new Exception("TransIffTac requires equivalences");
      }
      
      SpecExpr.SpecEqv specEqv = (SpecExpr.SpecEqv) goal;
      Tuple<SpecExpr, SpecExpr> tuple = new Tuple<SpecExpr, SpecExpr>(specEqv.item.Item1, specEqv.item.Item2);
      SpecExpr specExpr1 = tuple.Item2;
      
      SpecExpr specExpr = tuple.Item1;
      SpecExpr specExpr2 = SpecExpr.NewSpecEqv(new Tuple<SpecExpr, SpecExpr>(specExpr, alpha));
      
      var firstGoal = new Tuple<bool, FSharpList<SpecExpr>, SpecExpr>(forward, seq, specExpr2);
      SpecExpr specExpr3 = SpecExpr.NewSpecEqv(new Tuple<SpecExpr, SpecExpr>(alpha, specExpr1));
      
      var secondGoal = new Tuple<bool, FSharpList<SpecExpr>, SpecExpr>(forward, seq, specExpr3);
      AddSubGoals(FSharpList<Tuple<bool, FSharpList<SpecExpr>, SpecExpr>>.Cons(firstGoal, FSharpList<Tuple<bool, FSharpList<SpecExpr>, SpecExpr>>.Cons(secondGoal, FSharpList<Tuple<bool, FSharpList<SpecExpr>, SpecExpr>>.Empty)), "TransIffTac");
    }
    
    /// <summary>
    /// Matches a goal of the form Always(p → WeakWhen(WeakWhen(q, r), s)). With middle formula chi,
    /// it yields Always(p → WeakWhen(chi, s)) and Always((chi ∧ s) → WeakWhen(q, r)).
    /// </summary>
    public static void TransWhenTac(SpecExpr chi, Unit unitVar1)
    {
      int index = CurrProofContext.CurrentBranch[0];
      
      ProofTreeNode proofTreeNode = CurrProofContext.ProofTree[index];
      
      FSharpList<SpecExpr> seq = proofTreeNode.Sequent;
      
      bool forward = proofTreeNode.Forward;
      // matched stays null unless every nested tag check succeeds. That null is the single point
      // where any shape mismatch is rejected.
      Tuple<SpecExpr, SpecExpr, SpecExpr, SpecExpr> matched = null;
      SpecExpr goal = proofTreeNode.SpecExpr;
      if (goal.Tag == SpecExpr.Tags.Always)
      {
        SpecExpr.Always always = (SpecExpr.Always) goal;
        if (always.item.Tag == SpecExpr.Tags.SpecImpl)
        {
          SpecExpr.SpecImpl specImpl = (SpecExpr.SpecImpl) always.item;
          if (specImpl.item.Item2.Tag == SpecExpr.Tags.WeakWhen)
          {
            SpecExpr.WeakWhen outerWhen = (SpecExpr.WeakWhen) specImpl.item.Item2;
            if (outerWhen.item.Item1.Tag == SpecExpr.Tags.WeakWhen)
            {
              SpecExpr.WeakWhen innerWhen = (SpecExpr.WeakWhen) outerWhen.item.Item1;
              // Tuple order is p, q, r, s: the antecedent, the inner WeakWhen's two operands, then
              // the outer WeakWhen's second operand.
              matched = new Tuple<SpecExpr, SpecExpr, SpecExpr, SpecExpr>(specImpl.item.Item1, innerWhen.item.Item1, innerWhen.item.Item2, outerWhen.item.Item2);
            }
          }
        }
      }

      if (matched == null)
      {
        throw new Exception("TransWhenTac does not match");
      }
      
      Tuple<SpecExpr, SpecExpr, SpecExpr, SpecExpr> tuple = matched;
      SpecExpr specExpr5 = tuple.Item3;
      
      SpecExpr specExpr4 = tuple.Item4;
      SpecExpr specExpr2 = tuple.Item2;
      
      SpecExpr specExpr = tuple.Item1;
      SpecExpr specExpr6 = SpecExpr.NewAlways(SpecExpr.NewSpecImpl(new Tuple<SpecExpr, SpecExpr>(specExpr, SpecExpr.NewWeakWhen(new Tuple<SpecExpr, SpecExpr>(chi, specExpr4)))));
      
      var firstGoal = new Tuple<bool, FSharpList<SpecExpr>, SpecExpr>(forward, seq, specExpr6);
      // The second subgoal conjoins chi with s (Item4) as its antecedent, and reuses q (Item2) and
      // r (Item3) from the inner WeakWhen.
      SpecExpr specExpr7 = SpecExpr.NewAlways(SpecExpr.NewSpecImpl(new Tuple<SpecExpr, SpecExpr>(SpecExpr.NewSpecConj(new Tuple<SpecExpr, SpecExpr>(chi, specExpr4)), SpecExpr.NewWeakWhen(new Tuple<SpecExpr, SpecExpr>(specExpr2, specExpr5)))));
      
      var secondGoal = new Tuple<bool, FSharpList<SpecExpr>, SpecExpr>(forward, seq, specExpr7);
      AddSubGoals(FSharpList<Tuple<bool, FSharpList<SpecExpr>, SpecExpr>>.Cons(firstGoal, FSharpList<Tuple<bool, FSharpList<SpecExpr>, SpecExpr>>.Cons(secondGoal, FSharpList<Tuple<bool, FSharpList<SpecExpr>, SpecExpr>>.Empty)), "TransWhenTac");
    }
    
    /// <summary>
    /// Matches Always(p → Eventual(q)). With middle formula chi, it yields Always(p →
    /// Eventual(chi)) and Always(chi → Eventual(q)), so chi is reached first and q is reached from
    /// it.
    /// </summary>
    public static void TransEventualTac(SpecExpr chi, Unit unitVar1)
    {
      int index = CurrProofContext.CurrentBranch[0];
      
      ProofTreeNode proofTreeNode = CurrProofContext.ProofTree[index];
      
      FSharpList<SpecExpr> seq = proofTreeNode.Sequent;
      
      bool forward = proofTreeNode.Forward;
      Tuple<SpecExpr, SpecExpr> matched = null;
      SpecExpr goal = proofTreeNode.SpecExpr;
      if (goal.Tag == SpecExpr.Tags.Always)
      {
        SpecExpr.Always always = (SpecExpr.Always) goal;
        if (always.item.Tag == SpecExpr.Tags.SpecImpl)
        {
          SpecExpr.SpecImpl specImpl = (SpecExpr.SpecImpl) always.item;
          if (specImpl.item.Item2.Tag == SpecExpr.Tags.Eventual)
          {
            SpecExpr.Eventual eventual1 = (SpecExpr.Eventual) specImpl.item.Item2;
            matched = new Tuple<SpecExpr, SpecExpr>(specImpl.item.Item1, eventual1.item);
          }
        }
      }

      // Any goal that is not Always over an implication whose consequent is Eventual leaves
      // matched null and is rejected here.
      if (matched == null)
      {
        throw new Exception("TransEventualTac does not match");
      }
      
      Tuple<SpecExpr, SpecExpr> tuple = matched;
      SpecExpr specExpr4 = tuple.Item2;
      
      SpecExpr specExpr2 = tuple.Item1;
      SpecExpr specExpr = SpecExpr.NewAlways(SpecExpr.NewSpecImpl(new Tuple<SpecExpr, SpecExpr>(specExpr2, SpecExpr.NewEventual(chi))));
      
      var firstGoal = new Tuple<bool, FSharpList<SpecExpr>, SpecExpr>(forward, seq, specExpr);
      // chi becomes the antecedent of the second goal, and the original eventuality target q
      // (Item2) stays as its Eventual operand.
      SpecExpr specExpr5 = SpecExpr.NewAlways(SpecExpr.NewSpecImpl(new Tuple<SpecExpr, SpecExpr>(chi, SpecExpr.NewEventual(specExpr4))));
      
      var secondGoal = new Tuple<bool, FSharpList<SpecExpr>, SpecExpr>(forward, seq, specExpr5);
      AddSubGoals(FSharpList<Tuple<bool, FSharpList<SpecExpr>, SpecExpr>>.Cons(firstGoal, FSharpList<Tuple<bool, FSharpList<SpecExpr>, SpecExpr>>.Cons(secondGoal, FSharpList<Tuple<bool, FSharpList<SpecExpr>, SpecExpr>>.Empty)), "TransEventualTac");
    }
  }
}
