/*
 * Computes the first-instant step of a statement and its leftover work by recursing over the
 * statement tree. Each case returns a FrontSOS bundling six parts: leftover statements with guard
 * and label set, guarded actions, an instant-termination condition, a transfer map, the
 * substitution map after the statement, and the labels it touches. Start and preemption conditions
 * are narrowed or widened as the recursion descends, and the substitution map is threaded left to
 * right from one child to the next. Suspension cases read and update the shared
 * SuspStatementsFrontTrans cache and the ImmediateSuspLabels table, so calls have side effects and
 * results depend on earlier calls.
 */
using System;
using Cyvenia.Systems;
using Microsoft.FSharp.Core;
using Cyvenia.Core;
using Microsoft.FSharp.Collections;
using static Cyvenia.Core.Expressions;
using static Cyvenia.Core.Names;
using Action = Cyvenia.Core.Actions.Action;
using QType = Cyvenia.Core.Types.QType;
using Stmt = Cyvenia.Quartz.Statements.Stmt;
using Decl = Cyvenia.Core.Declarations.Decl;

namespace Cyvenia.TeachingTools
{
    public static partial class Quartz
    {
        /// <summary>
        /// strt is the condition under which stmt starts in this instant, and prmt is the condition
        /// under which it is preempted. rho renames variables to their current expressions, and lbl
        /// is the label set handed down to suspension cases. depth only grows inside loop bodies
        /// and is passed to local incarnation. withCF decides whether pause and suspension cases
        /// also emit label-setting actions.
        /// </summary>
        public static FrontSOS FrontTrans(bool withCF, int depth, FSharpMap<QName, Expr> rho, BoolExpr strt, BoolExpr prmt, FSharpSet<QName> lbl, Stmt stmt)
        {
        // Both conditions are simplified once here, and only the simplified forms are passed to
        // children and stored in cache keys.
        BoolExpr strtSimp = simpBool(strt);
        BoolExpr prmtSimp = simpBool(prmt);
        // If start simplifies to false, nothing runs and no child is visited. The result has no
        // leftover statements or actions, an instant condition of true, and rho returned
        // unchanged.
        if (strtSimp.Equals(BoolExpr.NewBoolConst(false)))
        {
          return new FrontSOS(SetModule.Empty<Tuple<BoolExpr, FSharpSet<QName>, Stmt>>(), SetModule.Empty<Tuple<BoolExpr, Action>>(), BoolExpr.NewBoolConst(true), MapModule.Empty<QName, Aif.Transfer>(), rho, SetModule.Empty<QName>());
        }
        switch (stmt.Tag)
        {
          case Stmt.Tags.Action:
          {
            Action action = ((Stmt.Action)stmt).item;
            // An action finishes instantly. Its only effect is one action guarded by the start
            // condition with its variables renamed through rho, while rho itself is returned
            // unchanged.
            return new FrontSOS(SetModule.Empty<Tuple<BoolExpr, FSharpSet<QName>, Stmt>>(), SetModule.Singleton<Tuple<BoolExpr, Action>>(new Tuple<BoolExpr, Action>(strtSimp, RenameAct(rho, action))), BoolExpr.NewBoolConst(true), MapModule.Empty<QName, Aif.Transfer>(), rho, SetModule.Empty<QName>());
          }
          case Stmt.Tags.Pause:
          {
            QName pauseLabel = ((Stmt.Pause)stmt).item;
            // The pause is reached only when started and not preempted, so both the leftover entry
            // and the label action use strt ∧ ¬prmt.
            BoolExpr clause = MkBoolConj(strtSimp, MkBoolNeg(prmtSimp));
            Action act = Action.NewAssignNxt(new Tuple<LhsExpr, QType, Expr>(LhsExpr.NewLhsVar(pauseLabel, QType.Qbool), QType.Qbool, Expr.NewEbool(BoolExpr.NewBoolConst(true))));
            FSharpSet<Tuple<BoolExpr, FSharpSet<QName>, Stmt>> stmtSet = SetModule.Singleton<Tuple<BoolExpr, FSharpSet<QName>, Stmt>>(new Tuple<BoolExpr, FSharpSet<QName>, Stmt>(clause, SetModule.Singleton<QName>(pauseLabel), Stmt.Nothing));
            FSharpSet<Tuple<BoolExpr, Action>> actionSet;
            // With withCF the label is also set for the next step by assigning true to the pause
            // label. Without it, only the leftover entry records the label.
            if (withCF)
            {
              actionSet = SetModule.Singleton<Tuple<BoolExpr, Action>>(new Tuple<BoolExpr, Action>(clause, act));
            }
            else
            {
              actionSet = SetModule.Empty<Tuple<BoolExpr, Action>>();
            }
            // A pause never finishes in the instant it is started, so the instant condition is
            // false and the label set holds just the pause label.
            return new FrontSOS(stmtSet, actionSet, BoolExpr.NewBoolConst(false), MapModule.Empty<QName, Aif.Transfer>(), rho, SetModule.Singleton<QName>(pauseLabel));
          }
          case Stmt.Tags.Conditional:
          {
            Stmt.Conditional conditional = (Stmt.Conditional)stmt;
            Stmt elseStmt = conditional.item.Item3;
            Stmt thenStmt = conditional.item.Item2;
            BoolExpr guard = conditional.item.Item1;
            // The guard is rewritten through rho so it refers to the values that hold at this
            // point of the instant.
            BoolExpr origGuard = SubstBool(rho, guard);
            BoolExpr subGuard = MkBoolNeg(origGuard);
            BoolExpr trueBranch = MkBoolConj(strtSimp, origGuard);
            BoolExpr elseBranch = MkBoolConj(strtSimp, subGuard);
            // Each branch runs only when strt holds together with its side of the guard, so at
            // most one branch can start for a given valuation.
            FrontSOS sos = FrontTrans(withCF, depth, rho, trueBranch, prmtSimp, lbl, thenStmt);
            // The else branch is given the then branch's substitution map, not rho, so rho is
            // threaded through both branches. The final map is the else branch's.
            FrontSOS sos2 = FrontTrans(withCF, depth, sos.substitutionMap, elseBranch, prmtSimp, lbl, elseStmt);
            // Each branch's instant condition counts only on its own side of the guard. Example:
            // with guard g, then-instant true and else-instant false, the result is (g ∧ true) ∨
            // (¬g ∧ false).
            BoolExpr prstCond = MkBoolConj(origGuard, sos.instantCondition);
            BoolExpr prstCond2 = MkBoolConj(subGuard, sos2.instantCondition);
            FSharpSet<Tuple<BoolExpr, FSharpSet<QName>, Stmt>> stmtSet = sos.stmtSet + sos2.stmtSet;
            FSharpSet<Tuple<BoolExpr, Action>> actionSet = sos.actionSet + sos2.actionSet;
            BoolExpr instantCondition = MkBoolDisj(prstCond, prstCond2);
            FSharpMap<QName, Aif.Transfer> transferMap = MergeTransferMaps<QName>(sos.transferMap, sos2.transferMap);
            FSharpMap<QName, Expr> substitutionMap = sos2.substitutionMap;
            FSharpSet<QName> labelSet = sos.labelSet + sos2.labelSet;
            return new FrontSOS(stmtSet, actionSet, instantCondition, transferMap, substitutionMap, labelSet);
          }
          case Stmt.Tags.Sequence:
          {
            Stmt.Sequence sequence = (Stmt.Sequence)stmt;
            Stmt second = sequence.item.Item2;
            Stmt first = sequence.item.Item1;
            // The first part starts under the sequence's own conditions.
            FrontSOS sos = FrontTrans(withCF, depth, rho, strtSimp, prmtSimp, lbl, first);
            // The second part starts in this instant only if the sequence started and the first
            // part finished instantly.
            BoolExpr clause = MkBoolConj(strtSimp, sos.instantCondition);
            FrontSOS sos2 = FrontTrans(withCF, depth, sos.substitutionMap, clause, prmtSimp, lbl, second);
            // Leftover entries of the first part are mapped with the second statement, so resuming
            // the first part later still leads on to the second.
            FSharpSet<Tuple<BoolExpr, FSharpSet<QName>, Stmt>> firstStmts = SetModule.Map<Tuple<BoolExpr, FSharpSet<QName>, Stmt>, Tuple<BoolExpr, FSharpSet<QName>, Stmt>>(MakeSequenceFunc<BoolExpr, FSharpSet<QName>>(second), sos.stmtSet);
            FSharpSet<Tuple<BoolExpr, FSharpSet<QName>, Stmt>> stmtSet = firstStmts + sos2.stmtSet;
            FSharpSet<Tuple<BoolExpr, Action>> actionSet = sos.actionSet + sos2.actionSet;
            // The sequence finishes instantly only if both parts do.
            BoolExpr instantCondition = MkBoolConj(sos.instantCondition, sos2.instantCondition);
            FSharpMap<QName, Aif.Transfer> transferMap = MergeTransferMaps<QName>(sos.transferMap, sos2.transferMap);
            FSharpMap<QName, Expr> substitutionMap = sos2.substitutionMap;
            FSharpSet<QName> labelSet = sos.labelSet + sos2.labelSet;
            return new FrontSOS(stmtSet, actionSet, instantCondition, transferMap, substitutionMap, labelSet);
          }
          case Stmt.Tags.Parallel:
          {
            Stmt.Parallel parallel = (Stmt.Parallel)stmt;
            Stmt right = parallel.item.Item2;
            Stmt left = parallel.item.Item1;
            FrontSOS sos = FrontTrans(withCF, depth, rho, strtSimp, prmtSimp, lbl, left);
            // Both sides start under the same conditions. rho is threaded from the left result
            // into the right call, so the right side sees the left side's substitutions.
            FrontSOS sos2 = FrontTrans(withCF, depth, sos.substitutionMap, strtSimp, prmtSimp, lbl, right);
            FSharpSet<Tuple<BoolExpr, FSharpSet<QName>, Stmt>> stmtSet;
            // If one side left nothing pending, the other side's entries are used as they are,
            // with no extra guarding.
            if (sos.stmtSet.IsEmpty)
            {
              stmtSet = sos2.stmtSet;
            }
            else if (sos2.stmtSet.IsEmpty)
            {
              stmtSet = sos.stmtSet;
            }
            else
            {
              // When both sides are pending, the left entries are mapped with the right side's
              // instant condition and the right entries with the left's. A third set, bothStmts,
              // is built from both results.
              FSharpSet<Tuple<BoolExpr, FSharpSet<QName>, Stmt>> leftStmts = SetModule.Map<Tuple<BoolExpr, FSharpSet<QName>, Stmt>, Tuple<BoolExpr, FSharpSet<QName>, Stmt>>(MakeGuardFunc<FSharpSet<QName>, Stmt>(sos2.instantCondition), sos.stmtSet);
              FSharpSet<Tuple<BoolExpr, FSharpSet<QName>, Stmt>> rightStmts = SetModule.Map<Tuple<BoolExpr, FSharpSet<QName>, Stmt>, Tuple<BoolExpr, FSharpSet<QName>, Stmt>>(MakeGuardFunc<FSharpSet<QName>, Stmt>(sos.instantCondition), sos2.stmtSet);
              FSharpSet<Tuple<BoolExpr, FSharpSet<QName>, Stmt>> bothStmts = new FSharpSet<Tuple<BoolExpr, FSharpSet<QName>, Stmt>>(new ParallelStepSequence(sos, sos2, null, null, null, null, null, 0, null));
              FSharpSet<Tuple<BoolExpr, FSharpSet<QName>, Stmt>> rightAndBoth = rightStmts + bothStmts;
              FSharpSet<Tuple<BoolExpr, FSharpSet<QName>, Stmt>> allStmts = leftStmts + rightAndBoth;
              // The combined set is mapped by SimplifyConditionMapper and then filtered by
              // NonFalseFilter before it becomes the result.
              stmtSet = SetModule.Filter<Tuple<BoolExpr, FSharpSet<QName>, Stmt>>(NonFalseFilter.Instance, SetModule.Map<Tuple<BoolExpr, FSharpSet<QName>, Stmt>, Tuple<BoolExpr, FSharpSet<QName>, Stmt>>(SimplifyConditionMapper.Instance, allStmts));
            }
            FSharpSet<Tuple<BoolExpr, Action>> actionSet = sos.actionSet + sos2.actionSet;
            // The parallel finishes instantly only if both sides do.
            BoolExpr instantCondition = MkBoolConj(sos.instantCondition, sos2.instantCondition);
            FSharpMap<QName, Aif.Transfer> transferMap = MergeTransferMaps<QName>(sos.transferMap, sos2.transferMap);
            FSharpMap<QName, Expr> substitutionMap = sos2.substitutionMap;
            FSharpSet<QName> labelSet = sos.labelSet + sos2.labelSet;
            return new FrontSOS(stmtSet, actionSet, instantCondition, transferMap, substitutionMap, labelSet);
          }
          case Stmt.Tags.DoWhile:
          {
            Stmt.DoWhile doWhile = (Stmt.DoWhile)stmt;
            Stmt body = doWhile.item.Item1;
            BoolExpr cond = doWhile.item.Item2;
            // Loop bodies are translated one level deeper. checked makes an int overflow of depth
            // throw instead of wrapping.
            FrontSOS sos = FrontTrans(withCF, checked(depth + 1), rho, strtSimp, prmtSimp, lbl, body);
            // Leftover body entries are mapped with the body and condition so that a resumed body
            // can be followed by another iteration.
            FSharpSet<Tuple<BoolExpr, FSharpSet<QName>, Stmt>> stmtSet = SetModule.Map<Tuple<BoolExpr, FSharpSet<QName>, Stmt>, Tuple<BoolExpr, FSharpSet<QName>, Stmt>>(MakeSequenceWithGuard<BoolExpr, FSharpSet<QName>>(body, cond), sos.stmtSet);
            // The instant condition is false, so a do-while never finishes in the instant it
            // starts. All other parts come straight from the body.
            return new FrontSOS(stmtSet, sos.actionSet, BoolExpr.NewBoolConst(false), sos.transferMap, sos.substitutionMap, sos.labelSet);
          }
          case Stmt.Tags.WhileDo:
          {
            Stmt.WhileDo whileDo = (Stmt.WhileDo)stmt;
            Stmt body = whileDo.item.Item1;
            BoolExpr cond = whileDo.item.Item2;
            // The loop condition is rewritten through rho before the entry test.
            BoolExpr substCond = SubstBool(rho, cond);
            BoolExpr clause = MkBoolConj(strtSimp, substCond);
            // The body starts only when the loop is started and the rewritten condition holds.
            FrontSOS sos = FrontTrans(withCF, checked(depth + 1), rho, clause, prmtSimp, lbl, body);
            // The loop finishes instantly exactly when the rewritten condition is false. Leftover
            // body entries are mapped with body and condition to continue looping.
            return new FrontSOS(SetModule.Map<Tuple<BoolExpr, FSharpSet<QName>, Stmt>, Tuple<BoolExpr, FSharpSet<QName>, Stmt>>(MakeSequenceWithGuardLater<BoolExpr, FSharpSet<QName>>(body, cond), sos.stmtSet), sos.actionSet, MkBoolNeg(substCond), sos.transferMap, sos.substitutionMap, sos.labelSet);
          }
          case Stmt.Tags.Suspend:
          {
            Stmt.Suspend suspend = (Stmt.Suspend)stmt;
            Stmt body = suspend.item.Item1;
            BoolExpr cond = suspend.item.Item2;
            FrontSOS result;
            // Results are memoized per (depth, rho, strt, prmt, lbl, stmt). F# Map.find throws
            // when the key is absent, so the catch branch runs on a cache miss.
            try
            {
              result = MapModule.Find<Tuple<int, FSharpMap<QName, Expr>, BoolExpr, BoolExpr, FSharpSet<QName>, Stmt>, FrontSOS>(new Tuple<int, FSharpMap<QName, Expr>, BoolExpr, BoolExpr, FSharpSet<QName>, Stmt>(depth, rho, strtSimp, prmtSimp, lbl, stmt), SuspStatementsFrontTrans.contents);
            }
            catch (Exception)
            {
              FrontSOS sos = FrontTrans(withCF, depth, rho, strtSimp, prmtSimp, lbl, body);
              // A fresh label is made only on a miss. A repeated identical call reuses the cached
              // result and therefore the same label.
              QName suspLabel = Names.NewLabelName();
              FSharpSet<QName> suspLabels = sos.labelSet.Add(suspLabel);
              // The new label is recorded with the body's labels plus itself in the shared table,
              // which the immediate suspension cases read later.
              ImmediateSuspLabels.contents = ImmediateSuspLabels.contents.Add(suspLabel, suspLabels);
              // Only the leftover entries are changed, mapped with the condition and the new
              // label. The returned label set is the body's and does not include the new label.
              FrontSOS newSos = new FrontSOS(SetModule.Map<Tuple<BoolExpr, FSharpSet<QName>, Stmt>, Tuple<BoolExpr, FSharpSet<QName>, Stmt>>(MakeLabelledGuard<BoolExpr, FSharpSet<QName>>(cond, suspLabel), sos.stmtSet), sos.actionSet, sos.instantCondition, sos.transferMap, sos.substitutionMap, sos.labelSet);
              // The result is stored before returning, so a later call with an equal key skips
              // translating the body.
              SuspStatementsFrontTrans.contents = SuspStatementsFrontTrans.contents.Add(new Tuple<int, FSharpMap<QName, Expr>, BoolExpr, BoolExpr, FSharpSet<QName>, Stmt>(depth, rho, strtSimp, prmtSimp, lbl, stmt), newSos);
              result = newSos;
            }
            return result;
          }
          case Stmt.Tags.SuspendW:
          {
            Stmt.SuspendW suspendW = (Stmt.SuspendW)stmt;
            Stmt body = suspendW.item.Item1;
            BoolExpr cond = suspendW.item.Item2;
            FrontSOS result;
            try
            {
              result = MapModule.Find<Tuple<int, FSharpMap<QName, Expr>, BoolExpr, BoolExpr, FSharpSet<QName>, Stmt>, FrontSOS>(new Tuple<int, FSharpMap<QName, Expr>, BoolExpr, BoolExpr, FSharpSet<QName>, Stmt>(depth, rho, strtSimp, prmtSimp, lbl, stmt), SuspStatementsFrontTrans.contents);
            }
            catch (Exception)
            {
              // Same memoized scheme as the suspend case above, differing only in the mapper
              // applied to the leftover entries.
              FrontSOS sos = FrontTrans(withCF, depth, rho, strtSimp, prmtSimp, lbl, body);
              QName suspLabel = Names.NewLabelName();
              FSharpSet<QName> suspLabels = sos.labelSet.Add(suspLabel);
              ImmediateSuspLabels.contents = ImmediateSuspLabels.contents.Add(suspLabel, suspLabels);
              // The leftover entries are mapped with MakeLabelledGuardLater instead of
              // MakeLabelledGuard.
              FrontSOS newSos = new FrontSOS(SetModule.Map<Tuple<BoolExpr, FSharpSet<QName>, Stmt>, Tuple<BoolExpr, FSharpSet<QName>, Stmt>>(MakeLabelledGuardLater<BoolExpr, FSharpSet<QName>>(cond, suspLabel), sos.stmtSet), sos.actionSet, sos.instantCondition, sos.transferMap, sos.substitutionMap, sos.labelSet);
              SuspStatementsFrontTrans.contents = SuspStatementsFrontTrans.contents.Add(new Tuple<int, FSharpMap<QName, Expr>, BoolExpr, BoolExpr, FSharpSet<QName>, Stmt>(depth, rho, strtSimp, prmtSimp, lbl, stmt), newSos);
              result = newSos;
            }
            return result;
          }
          case Stmt.Tags.SuspendI:
          {
            Stmt.SuspendI suspendI = (Stmt.SuspendI)stmt;
            Stmt body = suspendI.item.Item2;
            QName suspLabel = suspendI.item.Item1;
            BoolExpr cond = suspendI.item.Item3;
            BoolExpr substCond = SubstBool(rho, cond);
            BoolExpr negCond = MkBoolNeg(substCond);
            // In this instant the body starts only when the rewritten condition is false. When the
            // condition holds, the statement itself is kept as leftover.
            BoolExpr bodyStrt = MkBoolConj(strtSimp, negCond);
            BoolExpr suspStrt = MkBoolConj(strtSimp, substCond);
            FrontSOS sos = FrontTrans(withCF, depth, rho, bodyStrt, prmtSimp, lbl, body);
            FSharpSet<QName> knownLabels;
            // Labels recorded earlier for this suspend label are merged in. A missing entry counts
            // as an empty set.
            try
            {
              knownLabels = MapModule.Find<QName, FSharpSet<QName>>(suspLabel, ImmediateSuspLabels.contents);
            }
            catch (Exception)
            {
              knownLabels = SetModule.Empty<QName>();
            }
            // The stored set only grows, because each visit unions the body's labels, the suspend
            // label and what was already recorded.
            FSharpSet<QName> allLabels = sos.labelSet.Add(suspLabel) + knownLabels;
            ImmediateSuspLabels.contents = ImmediateSuspLabels.contents.Add(suspLabel, allLabels);
            // The statement is kept for later when it is started, the condition holds and it is
            // not preempted.
            BoolExpr resumeCond = MkBoolConj(suspStrt, MkBoolNeg(prmtSimp));
            // The labels to resume are those passed down in lbl that belong to this suspension.
            // Example: lbl {a,b} and allLabels {b,s} give {b}; an empty intersection falls back to
            // {s}.
            FSharpSet<QName> activeLabels = SetModule.Intersect<QName>(lbl, allLabels);
            FSharpSet<QName> resumeLabels;
            if (activeLabels.IsEmpty)
            {
              resumeLabels = SetModule.Singleton<QName>(suspLabel);
            }
            else
            {
              resumeLabels = activeLabels;
            }
            Tuple<BoolExpr, FSharpSet<QName>, Stmt> resumeStmt = new Tuple<BoolExpr, FSharpSet<QName>, Stmt>(resumeCond, resumeLabels, stmt);
            // One start action is built for each resume label, all guarded by the resume
            // condition.
            FSharpSet<Tuple<BoolExpr, Action>> startActions = SetModule.Map<QName, Tuple<BoolExpr, Action>>(new StartActionFactory(resumeCond), resumeLabels);
            // The body's leftover entries are mapped with the label and the unrewritten condition,
            // and the whole statement is then added as the resume entry.
            FSharpSet<Tuple<BoolExpr, FSharpSet<QName>, Stmt>> stmtSet = SetModule.Map<Tuple<BoolExpr, FSharpSet<QName>, Stmt>, Tuple<BoolExpr, FSharpSet<QName>, Stmt>>(MakeLabelledBranch<BoolExpr, FSharpSet<QName>>(suspLabel, cond), sos.stmtSet).Add(resumeStmt);
            FSharpSet<Tuple<BoolExpr, Action>> actionSet;
            // The start actions are emitted only when withCF is set. The resume entry is added in
            // both cases.
            if (withCF)
            {
              actionSet = startActions + sos.actionSet;
            }
            else
            {
              actionSet = sos.actionSet;
            }
            // The statement finishes instantly only when the body does and the condition is false.
            // The suspend label is added to the label set.
            return new FrontSOS(stmtSet, actionSet, MkBoolConj(sos.instantCondition, negCond), sos.transferMap, sos.substitutionMap, sos.labelSet.Add(suspLabel));
          }
          case Stmt.Tags.SuspendWI:
          {
            Stmt.SuspendWI suspendWI = (Stmt.SuspendWI)stmt;
            Stmt body = suspendWI.item.Item2;
            QName suspLabel = suspendWI.item.Item1;
            BoolExpr cond = suspendWI.item.Item3;
            BoolExpr substCond = SubstBool(rho, cond);
            BoolExpr negCond = MkBoolNeg(substCond);
            BoolExpr guard = MkBoolConj(strtSimp, substCond);
            // Here the body always starts, but it counts as preempted when the condition holds,
            // because the condition is added to prmt.
            BoolExpr bodyPrmt = MkBoolDisj(prmtSimp, substCond);
            // The widened preemption is passed to the body, while the start condition stays
            // unchanged.
            FrontSOS sos = FrontTrans(withCF, depth, rho, strtSimp, bodyPrmt, lbl, body);
            FSharpSet<QName> knownLabels;
            try
            {
              knownLabels = MapModule.Find<QName, FSharpSet<QName>>(suspLabel, ImmediateSuspLabels.contents);
            }
            catch (Exception)
            {
              knownLabels = SetModule.Empty<QName>();
            }
            FSharpSet<QName> allLabels = sos.labelSet.Add(suspLabel) + knownLabels;
            ImmediateSuspLabels.contents = ImmediateSuspLabels.contents.Add(suspLabel, allLabels);
            // The resume guard is strt ∧ cond ∧ ¬prmt, the same form as in the immediate suspend
            // case.
            BoolExpr resumeCond = MkBoolConj(guard, MkBoolNeg(prmtSimp));
            FSharpSet<QName> activeLabels = SetModule.Intersect<QName>(lbl, allLabels);
            FSharpSet<QName> resumeLabels;
            if (activeLabels.IsEmpty)
            {
              resumeLabels = SetModule.Singleton<QName>(suspLabel);
            }
            else
            {
              resumeLabels = activeLabels;
            }
            Tuple<BoolExpr, FSharpSet<QName>, Stmt> resumeStmt = new Tuple<BoolExpr, FSharpSet<QName>, Stmt>(resumeCond, resumeLabels, stmt);
            // Start actions are built by StartActionLabelFactory rather than StartActionFactory,
            // again one for each resume label.
            FSharpSet<Tuple<BoolExpr, Action>> startActions = SetModule.Map<QName, Tuple<BoolExpr, Action>>(new StartActionLabelFactory(resumeCond), resumeLabels);
            // Leftover entries use the Later variant of the labelled-branch mapper before the
            // resume entry is added.
            FSharpSet<Tuple<BoolExpr, FSharpSet<QName>, Stmt>> stmtSet = SetModule.Map<Tuple<BoolExpr, FSharpSet<QName>, Stmt>, Tuple<BoolExpr, FSharpSet<QName>, Stmt>>(MakeLabelledBranchLater<BoolExpr, FSharpSet<QName>>(suspLabel, cond), sos.stmtSet).Add(resumeStmt);
            FSharpSet<Tuple<BoolExpr, Action>> actionSet;
            if (withCF)
            {
              actionSet = startActions + sos.actionSet;
            }
            else
            {
              actionSet = sos.actionSet;
            }
            // The instant condition and label set are built as in the immediate suspend case.
            return new FrontSOS(stmtSet, actionSet, MkBoolConj(sos.instantCondition, negCond), sos.transferMap, sos.substitutionMap, sos.labelSet.Add(suspLabel));
          }
          case Stmt.Tags.Abort:
          {
            Stmt.Abort abort = (Stmt.Abort)stmt;
            Stmt body = abort.item.Item1;
            BoolExpr cond = abort.item.Item2;
            // The body runs under the unchanged conditions. Only its leftover entries are wrapped
            // with the condition afterwards.
            FrontSOS sos = FrontTrans(withCF, depth, rho, strtSimp, prmtSimp, lbl, body);
            return new FrontSOS(SetModule.Map<Tuple<BoolExpr, FSharpSet<QName>, Stmt>, Tuple<BoolExpr, FSharpSet<QName>, Stmt>>(MakeGuardedDelay<BoolExpr, FSharpSet<QName>>(cond), sos.stmtSet), sos.actionSet, sos.instantCondition, sos.transferMap, sos.substitutionMap, sos.labelSet);
          }
          case Stmt.Tags.AbortW:
          {
            Stmt.AbortW abortW = (Stmt.AbortW)stmt;
            Stmt body = abortW.item.Item1;
            BoolExpr cond = abortW.item.Item2;
            FrontSOS sos = FrontTrans(withCF, depth, rho, strtSimp, prmtSimp, lbl, body);
            // Like the abort case above, but the leftover entries are wrapped with
            // MakeGuardedSkip.
            return new FrontSOS(SetModule.Map<Tuple<BoolExpr, FSharpSet<QName>, Stmt>, Tuple<BoolExpr, FSharpSet<QName>, Stmt>>(MakeGuardedSkip<BoolExpr, FSharpSet<QName>>(cond), sos.stmtSet), sos.actionSet, sos.instantCondition, sos.transferMap, sos.substitutionMap, sos.labelSet);
          }
          case Stmt.Tags.AbortI:
          {
            Stmt.AbortI abortI = (Stmt.AbortI)stmt;
            Stmt body = abortI.item.Item1;
            BoolExpr cond = abortI.item.Item2;
            BoolExpr substCond = SubstBool(rho, cond);
            // The body starts only if the rewritten condition is false at the start.
            BoolExpr strt2 = MkBoolConj(strtSimp, MkBoolNeg(substCond));
            FrontSOS sos = FrontTrans(withCF, depth, rho, strt2, prmtSimp, lbl, body);
            // The statement also finishes instantly when the condition holds, because the body was
            // not started.
            return new FrontSOS(SetModule.Map<Tuple<BoolExpr, FSharpSet<QName>, Stmt>, Tuple<BoolExpr, FSharpSet<QName>, Stmt>>(MakeGuardedPause<BoolExpr, FSharpSet<QName>>(cond), sos.stmtSet), sos.actionSet, MkBoolDisj(sos.instantCondition, substCond), sos.transferMap, sos.substitutionMap, sos.labelSet);
          }
          case Stmt.Tags.AbortWI:
          {
            Stmt.AbortWI abortWI = (Stmt.AbortWI)stmt;
            Stmt body = abortWI.item.Item1;
            BoolExpr cond = abortWI.item.Item2;
            BoolExpr substCond = SubstBool(rho, cond);
            // The body runs but is preempted when the rewritten condition holds.
            BoolExpr prmt2 = MkBoolDisj(prmtSimp, substCond);
            FrontSOS sos = FrontTrans(withCF, depth, rho, strtSimp, prmt2, lbl, body);
            // As in the immediate abort case, a true condition counts as instant termination.
            return new FrontSOS(SetModule.Map<Tuple<BoolExpr, FSharpSet<QName>, Stmt>, Tuple<BoolExpr, FSharpSet<QName>, Stmt>>(MakeGuardedWait<BoolExpr, FSharpSet<QName>>(cond), sos.stmtSet), sos.actionSet, MkBoolDisj(sos.instantCondition, substCond), sos.transferMap, sos.substitutionMap, sos.labelSet);
          }
          case Stmt.Tags.During:
            throw new Cyvenia.Core.Global.TodoException("not yet implemented: during");
          case Stmt.Tags.LocDec:
          {
            Stmt.LocDec locDec = (Stmt.LocDec)stmt;
            FSharpList<Tuple<QName, Decl>> decls = locDec.item.Item1;
            Stmt body = locDec.item.Item2;
            // The declared locals are incarnated for this depth and rho, and rho is extended with
            // the resulting names before the body is translated.
            FSharpList<Tuple<QName, Decl, QName>> idList = IncarnateLocals(depth, rho, decls);
            FSharpMap<QName, Expr> rho2 = AddIncarnations(rho, idList);
            FrontSOS sos = FrontTrans(withCF, depth, rho2, strtSimp, prmtSimp, lbl, body);
            // Actions of the body are mapped with the declarations and the negation of the body's
            // instant condition.
            BoolExpr clause = MkBoolNeg(sos.instantCondition);
            FSharpFunc<Tuple<BoolExpr, Action>, Tuple<BoolExpr, Action>> mapping = new DisableDelayedGrdActClosure(decls, clause);
            // The transfer map for the locals is built under strt ∧ ¬prmt together with the
            // incarnation list.
            BoolExpr strt3 = MkBoolConj(strtSimp, MkBoolNeg(prmtSimp));
            // Leftover entries are wrapped in the declaration scope. The substitution map returned
            // is the body's, which still contains the local incarnations.
            return new FrontSOS(SetModule.Map<Tuple<BoolExpr, FSharpSet<QName>, Stmt>, Tuple<BoolExpr, FSharpSet<QName>, Stmt>>(MakeDeclarationScope<BoolExpr, FSharpSet<QName>>(decls), sos.stmtSet), SetModule.Map<Tuple<BoolExpr, Action>, Tuple<BoolExpr, Action>>(mapping, sos.actionSet), sos.instantCondition, LocalTransferMap(sos, strt3, idList), sos.substitutionMap, sos.labelSet);
          }
          case Stmt.Tags.ModuleCall:
            throw new Cyvenia.Core.Global.TodoException("not implemented: module call");
          case Stmt.Tags.ContFlow:
          {
            Stmt.ContFlow contFlow = (Stmt.ContFlow)stmt;
            QName gLab = contFlow.item.Item1;
            QName nextLabel = contFlow.item.Item2;
            FSharpOption<BoolExpr> guardOption = contFlow.item.Item4;
            FSharpList<Action> actions = contFlow.item.Item3;
            BoolExpr guardValue;
            // F# represents None as null, so this comparison tests for an absent guard.
            if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<FSharpOption<BoolExpr>>(guardOption, null))
            {
              // With no guard, gStrt is false and gPrmt reduces to strt ∧ ¬prmt. Only the follow-up on nextLabel
              // that repeats this statement can then be taken.
              guardValue = BoolExpr.NewBoolConst(false);
            }
            else
            {
              guardValue = OptionModule.GetValue<BoolExpr>(guardOption);
            }
            // Both follow-up guards and the actions are gated by strt ∧ ¬prmt.
            BoolExpr actionGuard = MkBoolConj(strtSimp, MkBoolNeg(prmtSimp));
            BoolExpr gStrt = MkBoolConj(actionGuard, guardValue);
            BoolExpr gPrmt = MkBoolConj(actionGuard, MkBoolNeg(guardValue));
            FSharpList<Tuple<BoolExpr, Action>> guardedActions = ListModule.Map<Action, Tuple<BoolExpr, Action>>(new RenameActClosure(rho, actionGuard), actions);
            // Two leftover entries result. When the guard holds, gLab leads to Nothing. Otherwise
            // nextLabel leads back to this same statement.
            FSharpList<Tuple<BoolExpr, FSharpSet<QName>, Stmt>> nextStmts = FSharpList<Tuple<BoolExpr, FSharpSet<QName>, Stmt>>.Cons(new Tuple<BoolExpr, FSharpSet<QName>, Stmt>(gStrt, SetModule.Singleton<QName>(gLab), Stmt.Nothing), FSharpList<Tuple<BoolExpr, FSharpSet<QName>, Stmt>>.Cons(new Tuple<BoolExpr, FSharpSet<QName>, Stmt>(gPrmt, SetModule.Singleton<QName>(nextLabel), stmt), FSharpList<Tuple<BoolExpr, FSharpSet<QName>, Stmt>>.Empty));
            FSharpSet<Tuple<BoolExpr, FSharpSet<QName>, Stmt>> stmtSet = new FSharpSet<Tuple<BoolExpr, FSharpSet<QName>, Stmt>>(nextStmts);
            FSharpSet<Tuple<BoolExpr, Action>> actionSet = new FSharpSet<Tuple<BoolExpr, Action>>(guardedActions);
            // Control flow never finishes instantly, and rho is returned unchanged because the
            // actions are only renamed through it.
            BoolExpr instantCondition = BoolExpr.NewBoolConst(false);
            FSharpMap<QName, Aif.Transfer> transferMap = MapModule.Empty<QName, Aif.Transfer>();
            FSharpMap<QName, Expr> substitutionMap = rho;
            FSharpList<QName> labels = FSharpList<QName>.Cons(gLab, FSharpList<QName>.Cons(nextLabel, FSharpList<QName>.Empty));
            return new FrontSOS(stmtSet, actionSet, instantCondition, transferMap, substitutionMap, new FSharpSet<QName>(labels));
          }
          // Nothing, and any tag not matched above, finishes instantly with no leftover statements
          // or actions and rho unchanged.
          case Stmt.Tags.Nothing:
          default:
            return new FrontSOS(SetModule.Empty<Tuple<BoolExpr, FSharpSet<QName>, Stmt>>(), SetModule.Empty<Tuple<BoolExpr, Action>>(), BoolExpr.NewBoolConst(true), MapModule.Empty<QName, Aif.Transfer>(), rho, SetModule.Empty<QName>());
        }
    }
    }
}
