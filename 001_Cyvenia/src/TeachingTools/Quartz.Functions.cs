// The functions of the teaching Quartz module whose bodies the other Quartz*.cs files call but do not hold:
// the lifted helpers of FrontTrans (MergeTransferMaps ... LocalTransferMap), the time-shifting of expressions (Timed*Expr), the guards
// of delayed assignments to local variables (DisableGuard, DisableDelayedGuard), the EFSM of a statement
// (ComputeStateTrans, AddSinkState, EfsmDotWriter/EfsmDotWriter2), the expression parser of the invariant
// files (ParseExpressionString) and the Compile page of QuartzTool (PrintCompilePage).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Cyvenia.Quartz.Statements;
using static Cyvenia.Core.Expressions;
using static Cyvenia.Core.Names;
using static Cyvenia.Systems.Aif;
using Action = Cyvenia.Core.Actions.Action;
using QType = Cyvenia.Core.Types.QType;
using Decl = Cyvenia.Core.Declarations.Decl;
using Edge = System.Tuple<Cyvenia.Core.Expressions.BoolExpr, int>;
using EdgePath = Microsoft.FSharp.Collections.FSharpList<System.Tuple<Cyvenia.Core.Expressions.BoolExpr, int>>;
using PathToNode = System.Tuple<Microsoft.FSharp.Collections.FSharpList<System.Tuple<Cyvenia.Core.Expressions.BoolExpr, int>>, int>;

namespace Cyvenia.TeachingTools
{
  public static partial class Quartz
  {
    public sealed partial class VerifCond
    {
      public bool Equals(VerifCond obj, IEqualityComparer comp)
      {
        if (obj == null) return false;
        return this.Level == obj.Level && this.Flag == obj.Flag
          && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<int, FSharpList<Tuple<BoolExpr, int>>>>(comp, this.Transitions, obj.Transitions)
          && this.Precondition.Equals(obj.Precondition, comp) && this.Postcondition.Equals(obj.Postcondition, comp);
      }

      public bool Equals(object obj, IEqualityComparer comp) => obj is VerifCond v && this.Equals(v, comp);

      public bool Equals(VerifCond obj)
      {
        if (obj == null) return false;
        return this.Level == obj.Level && this.Flag == obj.Flag
          && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Tuple<int, FSharpList<Tuple<BoolExpr, int>>>>(this.Transitions, obj.Transitions)
          && this.Precondition.Equals(obj.Precondition) && this.Postcondition.Equals(obj.Postcondition);
      }

      public sealed override bool Equals(object obj) => obj is VerifCond v && this.Equals(v);
    }

    internal sealed partial class SetExclusionPredicate<T>
    {
      /// <summary>
      /// True when the atom also stands in the negative set.
      /// </summary>
      public override bool Invoke(T x) => this.neg.Contains(x);
    }

    internal sealed partial class QNameFormatter
    {
      public override string Invoke(QName qn) => QName2Str(qn);
    }

    internal sealed partial class TransferFormatter<T>
    {
      /// <summary>
      /// A transfer of a local variable as "x := x@1 if c | ...": the incarnations its value is
      /// taken from at the end of the step and the conditions under which each is taken.
      /// </summary>
      public override string Invoke(Tuple<T, Transfer> kv)
      {
        FSharpList<string> sel = ListModule.Map<Tuple<BoolExpr, QName>, string>(FSharpFunc<Tuple<BoolExpr, QName>, string>.FromConverter(cq => QName2Str(cq.Item2) + " if " + cq.Item1.ToString()), kv.Item2.selections);
        return string.Concat(QName2Str(kv.Item2.name), " := ", string.Join(" | ", sel));
      }
    }

    /// <summary>
    /// Text for a dot label: quotes and backslashes escaped, line breaks as dot's \l.
    /// </summary>
    internal static string DotLabelText(string s) => s.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\r", "").Replace("\n", "\\l");


    // ------------------------------------------------------------------
    // Lifted helpers of FrontTrans
    // ------------------------------------------------------------------

    /// <summary>
    /// Joins the transfer maps of two parts of a statement: a variable transferred in both gets the
    /// selections of both (those of m2 first).
    /// </summary>
    internal static FSharpMap<b, Transfer> MergeTransferMaps<b>(FSharpMap<b, Transfer> m1, FSharpMap<b, Transfer> m2)
    {
      return MapModule.Fold<b, Transfer, FSharpMap<b, Transfer>>(MapUpdater<b>(), m1, m2);
    }

    /// <summary>
    /// The action that keeps a label of a suspended statement active: next(l) = true.
    /// </summary>
    internal static Action ResumeLabelAction(QName l)
    {
      return Action.NewAssignNxt(new Tuple<LhsExpr, QType, Expr>(LhsExpr.NewLhsVar(l, QType.Qbool), QType.Qbool, Expr.NewEbool(BoolExpr.NewBoolConst(true))));
    }

    /// <summary>
    /// The same action for the labels of a weakly suspended statement.
    /// </summary>
    internal static Action WeakResumeLabelAction(QName l)
    {
      return Action.NewAssignNxt(new Tuple<LhsExpr, QType, Expr>(LhsExpr.NewLhsVar(l, QType.Qbool), QType.Qbool, Expr.NewEbool(BoolExpr.NewBoolConst(true))));
    }

    /// <summary>
    /// The local variables of a block with the incarnation that the block uses at this loop depth:
    /// x is read and written as x@depth in the step the block is entered.
    /// </summary>
    internal static FSharpList<Tuple<QName, Decl, QName>> IncarnateLocals(int depth, FSharpMap<QName, Expr> rho, FSharpList<Tuple<QName, Decl>> xdcl)
    {
      return ListModule.Map<Tuple<QName, Decl>, Tuple<QName, Decl, QName>>(FSharpFunc<Tuple<QName, Decl>, Tuple<QName, Decl, QName>>.FromConverter(xd => new Tuple<QName, Decl, QName>(xd.Item1, xd.Item2, QName.NewIncarnatedName(new Tuple<int, QName>(depth, xd.Item1)))), xdcl);
    }

    /// <summary>
    /// rho extended by the incarnations of the local variables.
    /// </summary>
    internal static FSharpMap<QName, Expr> AddIncarnations(FSharpMap<QName, Expr> rho, FSharpList<Tuple<QName, Decl, QName>> idList)
    {
      FSharpMap<QName, Expr> rho2 = rho;
      foreach (Tuple<QName, Decl, QName> xdy in idList)
      {
        rho2 = rho2.Add(xdy.Item1, Lhs2TypeRhs(LhsExpr.NewLhsVar(xdy.Item3, xdy.Item2.type)).Item2);
      }
      return rho2;
    }

    /// <summary>
    /// The transfer map of a block: at the end of a step in which the block was entered and did not
    /// terminate, each local variable takes the value of its incarnation.
    /// </summary>
    internal static FSharpMap<QName, Transfer> LocalTransferMap(FrontSOS sos, BoolExpr strt, FSharpList<Tuple<QName, Decl, QName>> idList)
    {
      BoolExpr goDepth = MkBoolConj(strt, MkBoolNeg(sos.instantCondition));
      FSharpMap<QName, Transfer> m = sos.transferMap;
      foreach (Tuple<QName, Decl, QName> xdy in idList)
      {
        m = m.Add(xdy.Item1, BuildTransfer(sos, goDepth, xdy.Item1, xdy.Item2, xdy.Item3));
      }
      return m;
    }

    /// <summary>
    /// The guard of an assignment to lhs: when lhs is a local variable of the block, the assignment
    /// is made only under psi (the block is not left in this step).
    /// </summary>
    internal static BoolExpr DisableGuard<a>(FSharpList<Tuple<QName, a>> locDcl, BoolExpr psi, LhsExpr lhs, BoolExpr phi)
    {
      return IsLocalLhs<a>(locDcl, lhs) ? MkBoolConj(phi, psi) : phi;
    }

    /// <summary>
    /// The guard of a delayed assignment to lhs: a delayed assignment to a local variable of a block
    /// that is left in this step has no variable to go to, so it is made only under psi.
    /// </summary>
    internal static BoolExpr DisableDelayedGuard<a>(FSharpList<Tuple<QName, a>> locDcl, BoolExpr psi, LhsExpr lhs, BoolExpr phi)
    {
      return IsLocalLhs<a>(locDcl, lhs) ? MkBoolConj(phi, psi) : phi;
    }

    // ------------------------------------------------------------------
    // Time-shifted expressions: every name x read at step t (qnFun t x); next(e) reads e one step later
    // ------------------------------------------------------------------

    internal static BoolExpr TimedBoolExpr(FSharpFunc<int, FSharpFunc<QName, QName>> qnFun, BoolExpr expr)
    {
      while (true)
      {
        switch (expr.Tag)
        {
          default:
            return BoolExpr.NewBoolVar(FSharpFunc<int, QName>.InvokeFast<QName>(qnFun, 0, ((BoolExpr.BoolVar)expr).item));
          case BoolExpr.Tags.BoolConst:
            return BoolExpr.NewBoolConst(((BoolExpr.BoolConst)expr).item);
          case BoolExpr.Tags.BoolNeg:
            return BoolExpr.NewBoolNeg(TimedBoolExpr(qnFun, ((BoolExpr.BoolNeg)expr).item));
          case BoolExpr.Tags.BoolConj:
            { var e = (BoolExpr.BoolConj)expr; return BoolExpr.NewBoolConj(TimedBoolExpr(qnFun, e.item1), TimedBoolExpr(qnFun, e.item2)); }
          case BoolExpr.Tags.BoolDisj:
            { var e = (BoolExpr.BoolDisj)expr; return BoolExpr.NewBoolDisj(TimedBoolExpr(qnFun, e.item1), TimedBoolExpr(qnFun, e.item2)); }
          case BoolExpr.Tags.BoolImpl:
            { var e = (BoolExpr.BoolImpl)expr; return BoolExpr.NewBoolImpl(TimedBoolExpr(qnFun, e.item1), TimedBoolExpr(qnFun, e.item2)); }
          case BoolExpr.Tags.BoolEqu:
            { var e = (BoolExpr.BoolEqu)expr; return BoolExpr.NewBoolEqu(TimedBoolExpr(qnFun, e.item1), TimedBoolExpr(qnFun, e.item2)); }
          case BoolExpr.Tags.BtvEqu:
            { var e = (BoolExpr.BtvEqu)expr; return BoolExpr.NewBtvEqu(TimedBtvExpr(qnFun, e.item1), TimedBtvExpr(qnFun, e.item2)); }
          case BoolExpr.Tags.TupEqu:
            { var e = (BoolExpr.TupEqu)expr; return BoolExpr.NewTupEqu(TimedTupExpr(qnFun, e.item1), TimedTupExpr(qnFun, e.item2)); }
          case BoolExpr.Tags.NatEqu:
            { var e = (BoolExpr.NatEqu)expr; return BoolExpr.NewNatEqu(TimedNatExpr(qnFun, e.item1), TimedNatExpr(qnFun, e.item2)); }
          case BoolExpr.Tags.NatLes:
            { var e = (BoolExpr.NatLes)expr; return BoolExpr.NewNatLes(TimedNatExpr(qnFun, e.item1), TimedNatExpr(qnFun, e.item2)); }
          case BoolExpr.Tags.NatLeq:
            { var e = (BoolExpr.NatLeq)expr; return BoolExpr.NewNatLeq(TimedNatExpr(qnFun, e.item1), TimedNatExpr(qnFun, e.item2)); }
          case BoolExpr.Tags.IntEqu:
            { var e = (BoolExpr.IntEqu)expr; return BoolExpr.NewIntEqu(TimedIntExpr(qnFun, e.item1), TimedIntExpr(qnFun, e.item2)); }
          case BoolExpr.Tags.IntLes:
            { var e = (BoolExpr.IntLes)expr; return BoolExpr.NewIntLes(TimedIntExpr(qnFun, e.item1), TimedIntExpr(qnFun, e.item2)); }
          case BoolExpr.Tags.IntLeq:
            { var e = (BoolExpr.IntLeq)expr; return BoolExpr.NewIntLeq(TimedIntExpr(qnFun, e.item1), TimedIntExpr(qnFun, e.item2)); }
          case BoolExpr.Tags.RealEqu:
            { var e = (BoolExpr.RealEqu)expr; return BoolExpr.NewRealEqu(TimedRealExpr(qnFun, e.item1), TimedRealExpr(qnFun, e.item2)); }
          case BoolExpr.Tags.RealLes:
            { var e = (BoolExpr.RealLes)expr; return BoolExpr.NewRealLes(TimedRealExpr(qnFun, e.item1), TimedRealExpr(qnFun, e.item2)); }
          case BoolExpr.Tags.RealLeq:
            { var e = (BoolExpr.RealLeq)expr; return BoolExpr.NewRealLeq(TimedRealExpr(qnFun, e.item1), TimedRealExpr(qnFun, e.item2)); }
          case BoolExpr.Tags.BoolBitOfBtv:
            { var e = (BoolExpr.BoolBitOfBtv)expr; return BoolExpr.NewBoolBitOfBtv(TimedBtvExpr(qnFun, e.item1), e.item2); }
          case BoolExpr.Tags.BoolExists:
            { var e = (BoolExpr.BoolExists)expr; return BoolExpr.NewBoolExists(FSharpFunc<int, QName>.InvokeFast<QName>(qnFun, 0, e.item1), e.item2, TimedBoolExpr(qnFun, e.item3)); }
          case BoolExpr.Tags.BoolForall:
            { var e = (BoolExpr.BoolForall)expr; return BoolExpr.NewBoolForall(FSharpFunc<int, QName>.InvokeFast<QName>(qnFun, 0, e.item1), e.item2, TimedBoolExpr(qnFun, e.item3)); }
          case BoolExpr.Tags.BoolPresent:
            return BoolExpr.NewBoolPresent(TimedLhsExpr(qnFun, ((BoolExpr.BoolPresent)expr).item));
          case BoolExpr.Tags.BoolIte:
            { var e = (BoolExpr.BoolIte)expr; return BoolExpr.NewBoolIte(TimedBoolExpr(qnFun, e.item1), TimedBoolExpr(qnFun, e.item2), TimedBoolExpr(qnFun, e.item3)); }
          case BoolExpr.Tags.BoolCase:
            { var e = (BoolExpr.BoolCase)expr; return BoolExpr.NewBoolCase(ListModule.Map<Tuple<BoolExpr, BoolExpr>, Tuple<BoolExpr, BoolExpr>>(new TimedBoolPairMapper(qnFun), e.item1), TimedBoolExpr(qnFun, e.item2)); }
          case BoolExpr.Tags.BoolNext:
            // next(b) is b one step later: the offsets asked for inside b grow by one
            qnFun = new QNameIndexStepOne(qnFun);
            expr = ((BoolExpr.BoolNext)expr).item;
            continue;
          case BoolExpr.Tags.BoolCont:
            return BoolExpr.NewBoolCont(TimedBoolExpr(qnFun, ((BoolExpr.BoolCont)expr).item));
          case BoolExpr.Tags.BoolArrAcc:
            { var e = (BoolExpr.BoolArrAcc)expr; return BoolExpr.NewBoolArrAcc(TimedArrExpr(qnFun, e.item1), TimedNatExpr(qnFun, e.item2)); }
          case BoolExpr.Tags.BoolTupAcc:
            { var e = (BoolExpr.BoolTupAcc)expr; return BoolExpr.NewBoolTupAcc(TimedTupExpr(qnFun, e.item1), e.item2); }
        }
      }
    }

    internal static BtvExpr TimedBtvExpr(FSharpFunc<int, FSharpFunc<QName, QName>> qnFun, BtvExpr expr)
    {
      while (true)
      {
        switch (expr.Tag)
        {
          default:
            { var e = (BtvExpr.BtvVar)expr; return BtvExpr.NewBtvVar(FSharpFunc<int, QName>.InvokeFast<QName>(qnFun, 0, e.item1), e.item2); }
          case BtvExpr.Tags.BtvConst:
            return BtvExpr.NewBtvConst(((BtvExpr.BtvConst)expr).item);
          case BtvExpr.Tags.BtvOfNat:
            { var e = (BtvExpr.BtvOfNat)expr; return BtvExpr.NewBtvOfNat(TimedNatExpr(qnFun, e.item1), e.item2); }
          case BtvExpr.Tags.BtvOfInt:
            { var e = (BtvExpr.BtvOfInt)expr; return BtvExpr.NewBtvOfInt(TimedIntExpr(qnFun, e.item1), e.item2); }
          case BtvExpr.Tags.BtvOfBoolTup:
            return BtvExpr.NewBtvOfBoolTup(ListModule.Map<BoolExpr, BoolExpr>(new TimedBoolExprMapper(qnFun), ((BtvExpr.BtvOfBoolTup)expr).item));
          case BtvExpr.Tags.BtvOfBoolArr:
            { var e = (BtvExpr.BtvOfBoolArr)expr; return BtvExpr.NewBtvOfBoolArr(FSharpFunc<int, QName>.InvokeFast<QName>(qnFun, 0, e.item1), e.item2); }
          case BtvExpr.Tags.BtvNeg:
            return BtvExpr.NewBtvNeg(TimedBtvExpr(qnFun, ((BtvExpr.BtvNeg)expr).item));
          case BtvExpr.Tags.BtvConj:
            { var e = (BtvExpr.BtvConj)expr; return BtvExpr.NewBtvConj(TimedBtvExpr(qnFun, e.item1), TimedBtvExpr(qnFun, e.item2)); }
          case BtvExpr.Tags.BtvDisj:
            { var e = (BtvExpr.BtvDisj)expr; return BtvExpr.NewBtvDisj(TimedBtvExpr(qnFun, e.item1), TimedBtvExpr(qnFun, e.item2)); }
          case BtvExpr.Tags.BtvImpl:
            { var e = (BtvExpr.BtvImpl)expr; return BtvExpr.NewBtvImpl(TimedBtvExpr(qnFun, e.item1), TimedBtvExpr(qnFun, e.item2)); }
          case BtvExpr.Tags.BtvEqv:
            { var e = (BtvExpr.BtvEqv)expr; return BtvExpr.NewBtvEqv(TimedBtvExpr(qnFun, e.item1), TimedBtvExpr(qnFun, e.item2)); }
          case BtvExpr.Tags.BtvAppend:
            { var e = (BtvExpr.BtvAppend)expr; return BtvExpr.NewBtvAppend(TimedBtvExpr(qnFun, e.item1), TimedBtvExpr(qnFun, e.item2)); }
          case BtvExpr.Tags.BtvSegment:
            { var e = (BtvExpr.BtvSegment)expr; return BtvExpr.NewBtvSegment(TimedBtvExpr(qnFun, e.item1), e.item2, e.item3); }
          case BtvExpr.Tags.BtvReverse:
            return BtvExpr.NewBtvReverse(TimedBtvExpr(qnFun, ((BtvExpr.BtvReverse)expr).item));
          case BtvExpr.Tags.BtvReplicate:
            { var e = (BtvExpr.BtvReplicate)expr; return BtvExpr.NewBtvReplicate(TimedBoolExpr(qnFun, e.item1), e.item2); }
          case BtvExpr.Tags.BtvZeroAdjust:
            { var e = (BtvExpr.BtvZeroAdjust)expr; return BtvExpr.NewBtvZeroAdjust(e.item1, TimedBtvExpr(qnFun, e.item2)); }
          case BtvExpr.Tags.BtvSignAdjust:
            { var e = (BtvExpr.BtvSignAdjust)expr; return BtvExpr.NewBtvSignAdjust(e.item1, TimedBtvExpr(qnFun, e.item2)); }
          case BtvExpr.Tags.BtvIte:
            { var e = (BtvExpr.BtvIte)expr; return BtvExpr.NewBtvIte(TimedBoolExpr(qnFun, e.item1), TimedBtvExpr(qnFun, e.item2), TimedBtvExpr(qnFun, e.item3)); }
          case BtvExpr.Tags.BtvCase:
            { var e = (BtvExpr.BtvCase)expr; return BtvExpr.NewBtvCase(ListModule.Map<Tuple<BoolExpr, BtvExpr>, Tuple<BoolExpr, BtvExpr>>(new TimedBoolBtvMapper(qnFun), e.item1), TimedBtvExpr(qnFun, e.item2)); }
          case BtvExpr.Tags.BtvNext:
            qnFun = new QNameIndexStepTwo(qnFun);
            expr = ((BtvExpr.BtvNext)expr).item;
            continue;
          case BtvExpr.Tags.BtvCont:
            return BtvExpr.NewBtvCont(TimedBtvExpr(qnFun, ((BtvExpr.BtvCont)expr).item));
          case BtvExpr.Tags.BtvArrAcc:
            { var e = (BtvExpr.BtvArrAcc)expr; return BtvExpr.NewBtvArrAcc(TimedArrExpr(qnFun, e.item1), TimedNatExpr(qnFun, e.item2)); }
          case BtvExpr.Tags.BtvTupAcc:
            { var e = (BtvExpr.BtvTupAcc)expr; return BtvExpr.NewBtvTupAcc(TimedTupExpr(qnFun, e.item1), e.item2); }
        }
      }
    }

    /// <summary>
    /// A left hand side written at the current step: its variable and its indices at offset 0.
    /// </summary>
    internal static LhsExpr TimedLhsExpr(FSharpFunc<int, FSharpFunc<QName, QName>> qnFun, LhsExpr lhs)
    {
      switch (lhs.Tag)
      {
        default:
          { var l = (LhsExpr.LhsVar)lhs; return LhsExpr.NewLhsVar(FSharpFunc<int, QName>.InvokeFast<QName>(qnFun, 0, l.item1), l.item2); }
        case LhsExpr.Tags.LhsArrAcc:
          { var l = (LhsExpr.LhsArrAcc)lhs; return LhsExpr.NewLhsArrAcc(TimedLhsExpr(qnFun, l.item1), TimedNatExpr(qnFun, l.item2)); }
        case LhsExpr.Tags.LhsTupAcc:
          { var l = (LhsExpr.LhsTupAcc)lhs; return LhsExpr.NewLhsTupAcc(TimedLhsExpr(qnFun, l.item1), l.item2); }
      }
    }

    /// <summary>
    /// The left hand side of a delayed assignment: its variable at the next step (offset 1), its
    /// indices still read at the current step.
    /// </summary>
    internal static LhsExpr TimedNxtLhsExpr(FSharpFunc<int, FSharpFunc<QName, QName>> qnFun, LhsExpr lhs)
    {
      switch (lhs.Tag)
      {
        default:
          { var l = (LhsExpr.LhsVar)lhs; return LhsExpr.NewLhsVar(FSharpFunc<int, QName>.InvokeFast<QName>(qnFun, 1, l.item1), l.item2); }
        case LhsExpr.Tags.LhsArrAcc:
          { var l = (LhsExpr.LhsArrAcc)lhs; return LhsExpr.NewLhsArrAcc(TimedNxtLhsExpr(qnFun, l.item1), TimedNatExpr(qnFun, l.item2)); }
        case LhsExpr.Tags.LhsTupAcc:
          { var l = (LhsExpr.LhsTupAcc)lhs; return LhsExpr.NewLhsTupAcc(TimedNxtLhsExpr(qnFun, l.item1), l.item2); }
      }
    }

    /// <summary>
    /// Names of step delta + i: x becomes x_(delta+i).
    /// </summary>
    [Serializable]
    internal sealed class QNameShifter : FSharpFunc<int, FSharpFunc<QName, QName>>
    {
      public int Delta;

      internal QNameShifter(int delta)
      {
        this.Delta = delta;
      }

      public override FSharpFunc<QName, QName> Invoke(int i)
      {
        int step = checked(this.Delta + i);
        return FSharpFunc<QName, QName>.FromConverter(qn => SuffixQName(step, qn));
      }
    }

    [Serializable]
    internal sealed class GuardedActionTimer : FSharpFunc<Tuple<BoolExpr, Action>, BoolExpr>
    {
      public FSharpFunc<int, FSharpFunc<QName, QName>> qnFun;

      internal GuardedActionTimer(FSharpFunc<int, FSharpFunc<QName, QName>> qnFun)
      {
        this.qnFun = qnFun;
      }

      public override BoolExpr Invoke(Tuple<BoolExpr, Action> ga) => TimedGuardedAction(this.qnFun, ga.Item1, ga.Item2);
    }

    /// <summary>
    /// Replaces the control flags in a guarded action: guard and right hand sides are rewritten with
    /// the map (to a fixpoint); the assigned variables stay.
    /// </summary>
    [Serializable]
    internal sealed class ActionSubstituter : FSharpFunc<Tuple<BoolExpr, Action>, Tuple<BoolExpr, Action>>
    {
      public FSharpRef<FSharpMap<LhsExpr, Expr>> m;

      internal ActionSubstituter(FSharpRef<FSharpMap<LhsExpr, Expr>> m)
      {
        this.m = m;
      }

      public override Tuple<BoolExpr, Action> Invoke(Tuple<BoolExpr, Action> ga)
      {
        BoolExpr g = RewriteBoolToFixpoint(this.m, ga.Item1);
        Action act = ga.Item2;
        switch (act.Tag)
        {
          case Action.Tags.AssignNow:
            { var a = ((Action.AssignNow)act).item; act = Action.NewAssignNow(new Tuple<LhsExpr, QType, Expr>(a.Item1, a.Item2, RewriteExprToFixpoint(this.m, a.Item3))); break; }
          case Action.Tags.AssignNxt:
            { var a = ((Action.AssignNxt)act).item; act = Action.NewAssignNxt(new Tuple<LhsExpr, QType, Expr>(a.Item1, a.Item2, RewriteExprToFixpoint(this.m, a.Item3))); break; }
          case Action.Tags.AssignFlw:
            { var a = ((Action.AssignFlw)act).item; act = Action.NewAssignFlw(new Tuple<LhsExpr, QType, Expr>(a.Item1, a.Item2, RewriteExprToFixpoint(this.m, a.Item3))); break; }
          case Action.Tags.AssignDrv:
            { var a = ((Action.AssignDrv)act).item; act = Action.NewAssignDrv(new Tuple<LhsExpr, QType, Expr>(a.Item1, a.Item2, RewriteExprToFixpoint(this.m, a.Item3))); break; }
          case Action.Tags.Assert:
            { var a = ((Action.Assert)act).item; act = Action.NewAssert(new Tuple<QName, BoolExpr>(a.Item1, RewriteBoolToFixpoint(this.m, a.Item2))); break; }
          case Action.Tags.Assume:
            { var a = ((Action.Assume)act).item; act = Action.NewAssume(new Tuple<QName, BoolExpr>(a.Item1, RewriteBoolToFixpoint(this.m, a.Item2))); break; }
        }
        return new Tuple<BoolExpr, Action>(g, act);
      }
    }

    /// <summary>
    /// A pair as "(a,b)".
    /// </summary>
    [Serializable]
    internal sealed class PairFormatter<T1, T2> : FSharpFunc<Tuple<T1, T2>, string>
    {
      internal PairFormatter()
      {
      }

      public override string Invoke(Tuple<T1, T2> pair)
      {
        return string.Concat("(", Show(pair.Item1), ",", Show(pair.Item2), ")");
      }

      private static string Show(object value)
      {
        if (value is IFormattable formattable)
        {
          return formattable.ToString(null, CultureInfo.InvariantCulture) ?? "";
        }
        return value?.ToString() ?? "";
      }

      internal static readonly PairFormatter<T1, T2> Instance = new PairFormatter<T1, T2>();
    }

    // ------------------------------------------------------------------
    // The EFSM of a statement
    // ------------------------------------------------------------------

    /// <summary>
    /// Order of two EFSM nodes with equal SCC index and labels: statement, edges, guarded actions,
    /// transfers, instant condition.
    /// </summary>
    internal static int CompareNodeOfEFSM(NodeOfEFSM @this, NodeOfEFSM obj, Unit unitVar) => CompareNodeOfEFSMWith(LanguagePrimitives.GenericComparer, @this, obj, unitVar);

    internal static int CompareNodeOfEFSMWith(IComparer comp, NodeOfEFSM @this, NodeOfEFSM obj, Unit unitVar)
    {
      int c = @this.stmtValue.CompareTo(obj.stmtValue, comp);
      if (c != 0) return c;
      c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpSet<Edge>>(comp, @this.rsdStmtSet, obj.rsdStmtSet);
      if (c != 0) return c;
      c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpSet<Tuple<BoolExpr, Action>>>(comp, @this.surfActSet, obj.surfActSet);
      if (c != 0) return c;
      c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpMap<QName, Transfer>>(comp, @this.transferMap, obj.transferMap);
      if (c != 0) return c;
      return @this.instantGuard.CompareTo(obj.instantGuard, comp);
    }

    /// <summary>
    /// Edges that leave the given SCC.
    /// </summary>
    internal static FSharpFunc<Tuple<T, int>, bool> LeavesScc<T>(NodeOfEFSM[] efsm, int scc) => new OutsideSccPredicate<T>(efsm, scc);

    /// <summary>
    /// Edges that stay in the given SCC.
    /// </summary>
    internal static FSharpFunc<Tuple<T, int>, bool> StaysInScc<T>(NodeOfEFSM[] efsm, int scc) => new SccMemberPredicate<T>(efsm, scc);

    /// <summary>
    /// Records a path in the path set of the node it ends in.
    /// </summary>
    internal static void RecordPath(FSharpSet<PathToNode>[] allPaths, EdgePath path)
    {
      int target = ListModule.Last<Edge>(path).Item2;
      allPaths[target] = allPaths[target].Add(new PathToNode(path, target));
    }

    /// <summary>
    /// The EFSM of a statement: state 0 is the statement itself (no labels active); each step of a
    /// state (FrontTrans with start condition true and the state's labels active) gives its guarded
    /// actions, its instant condition, its transfers and its edges, one to the state of each residual
    /// statement (its labels and the statement left to run). The SCC indices number the strongly
    /// connected components in topological order from state 0. withCF adds the control-flow actions
    /// (the assignments to the labels).
    /// </summary>
    public static NodeOfEFSM[] ComputeStateTrans(bool withCF, Stmt stmt)
    {
      FSharpRef<FSharpMap<Tuple<FSharpSet<QName>, Stmt>, int>> stmt2index = new FSharpRef<FSharpMap<Tuple<FSharpSet<QName>, Stmt>, int>>(MapModule.Empty<Tuple<FSharpSet<QName>, Stmt>, int>());
      List<Tuple<FSharpSet<QName>, Stmt>> states = new List<Tuple<FSharpSet<QName>, Stmt>>();
      List<FrontSOS> steps = new List<FrontSOS>();
      Tuple<FSharpSet<QName>, Stmt> init = new Tuple<FSharpSet<QName>, Stmt>(SetModule.Empty<QName>(), stmt);
      stmt2index.contents = stmt2index.contents.Add(init, 0);
      states.Add(init);
      for (int i = 0; i < states.Count; i = checked(i + 1))
      {
        FrontSOS sos = FrontTrans(withCF, 0, MapModule.Empty<QName, Expr>(), BoolExpr.NewBoolConst(true), BoolExpr.NewBoolConst(false), states[i].Item1, states[i].Item2);
        sos = removeFalseFrontSOS(new FrontSOS(SetModule.Map<Tuple<BoolExpr, FSharpSet<QName>, Stmt>, Tuple<BoolExpr, FSharpSet<QName>, Stmt>>(SimplifyConditionMapper.Instance, sos.stmtSet), sos.actionSet, simpBool(sos.instantCondition), sos.transferMap, sos.substitutionMap, sos.labelSet));
        foreach (Tuple<BoolExpr, FSharpSet<QName>, Stmt> r in sos.stmtSet)
        {
          Tuple<FSharpSet<QName>, Stmt> st = new Tuple<FSharpSet<QName>, Stmt>(r.Item2, r.Item3);
          if (!stmt2index.contents.ContainsKey(st))
          {
            stmt2index.contents = stmt2index.contents.Add(st, states.Count);
            states.Add(st);
          }
        }
        steps.Add(sos);
      }
      NodeOfEFSM[] efsm = new NodeOfEFSM[states.Count];
      for (int i = 0; i < efsm.Length; i = checked(i + 1))
      {
        FrontSOS sos = steps[i];
        efsm[i] = new NodeOfEFSM(0, states[i].Item1, states[i].Item2, SetModule.Map<Tuple<BoolExpr, FSharpSet<QName>, Stmt>, Edge>(new StmtIndexLookup<BoolExpr>(stmt2index), sos.stmtSet), sos.actionSet, sos.transferMap, sos.instantCondition);
      }
      return SetSccIndices(efsm);
    }

    /// <summary>
    /// The EFSM with a sink state for termination: each state goes to the sink (the last state, a
    /// component of its own with a loop) when it terminates, i.e. under its instant condition.
    /// </summary>
    public static NodeOfEFSM[] AddSinkState(NodeOfEFSM[] efsm)
    {
      int sink = efsm.Length;
      int sccSink = 0;
      NodeOfEFSM[] efsm2 = new NodeOfEFSM[checked(sink + 1)];
      for (int i = 0; i < sink; i = checked(i + 1))
      {
        NodeOfEFSM n = efsm[i];
        sccSink = Math.Max(sccSink, checked(n.sccIndexValue + 1));
        FSharpSet<Edge> edges = n.instantGuard.Equals(BoolExpr.NewBoolConst(false)) ? n.rsdStmtSet : n.rsdStmtSet.Add(new Edge(n.instantGuard, sink));
        efsm2[i] = new NodeOfEFSM(n.sccIndexValue, n.labelSet, n.stmtValue, edges, n.surfActSet, n.transferMap, n.instantGuard);
      }
      efsm2[sink] = new NodeOfEFSM(sccSink, SetModule.Empty<QName>(), Stmt.Nothing, SetModule.Singleton<Edge>(new Edge(BoolExpr.NewBoolConst(true), sink)), SetModule.Empty<Tuple<BoolExpr, Action>>(), MapModule.Empty<QName, Transfer>(), BoolExpr.NewBoolConst(false));
      return efsm2;
    }

    /// <summary>
    /// Sets the SCC index of every node (Tarjan's algorithm); components are numbered in
    /// topological order, so state 0 lies in component 0.
    /// </summary>
    internal static NodeOfEFSM[] SetSccIndices(NodeOfEFSM[] efsm)
    {
      int n = efsm.Length;
      int[] index = new int[n];
      int[] low = new int[n];
      int[] comp = new int[n];
      bool[] onStack = new bool[n];
      for (int i = 0; i < n; i++) { index[i] = -1; comp[i] = -1; }
      Stack<int> stack = new Stack<int>();
      int counter = 0;
      int nComp = 0;
      for (int root = 0; root < n; root++)
      {
        if (index[root] >= 0) continue;
        // iterative depth-first search: (node, enumerator of its successors)
        Stack<Tuple<int, IEnumerator<Edge>>> dfs = new Stack<Tuple<int, IEnumerator<Edge>>>();
        index[root] = low[root] = counter++;
        stack.Push(root); onStack[root] = true;
        dfs.Push(new Tuple<int, IEnumerator<Edge>>(root, ((IEnumerable<Edge>)efsm[root].rsdStmtSet).GetEnumerator()));
        while (dfs.Count > 0)
        {
          int v = dfs.Peek().Item1;
          IEnumerator<Edge> succ = dfs.Peek().Item2;
          if (succ.MoveNext())
          {
            int w = succ.Current.Item2;
            if (index[w] < 0)
            {
              index[w] = low[w] = counter++;
              stack.Push(w); onStack[w] = true;
              dfs.Push(new Tuple<int, IEnumerator<Edge>>(w, ((IEnumerable<Edge>)efsm[w].rsdStmtSet).GetEnumerator()));
            }
            else if (onStack[w])
            {
              low[v] = Math.Min(low[v], index[w]);
            }
            continue;
          }
          dfs.Pop();
          if (dfs.Count > 0)
          {
            int u = dfs.Peek().Item1;
            low[u] = Math.Min(low[u], low[v]);
          }
          if (low[v] == index[v])
          {
            int w;
            do
            {
              w = stack.Pop(); onStack[w] = false; comp[w] = nComp;
            } while (w != v);
            nComp++;
          }
        }
      }
      // Tarjan finds the components in reverse topological order
      NodeOfEFSM[] result = new NodeOfEFSM[n];
      for (int i = 0; i < n; i++)
      {
        NodeOfEFSM x = efsm[i];
        result[i] = new NodeOfEFSM(nComp - 1 - comp[i], x.labelSet, x.stmtValue, x.rsdStmtSet, x.surfActSet, x.transferMap, x.instantGuard);
      }
      return result;
    }

    /// <summary>
    /// Writes the EFSM in dot: one node per state (with its statement, guarded actions and transfers
    /// as chosen), one edge per transition labelled with its guard.
    /// </summary>
    [Serializable]
    internal sealed class EfsmDotWriter2 : FSharpFunc<StreamWriter, Unit>
    {
      public bool writeStmt;
      public bool writeGAs;
      public bool writeTransfers;
      public NodeOfEFSM[] efsm;

      internal EfsmDotWriter2(bool writeStmt, bool writeGAs, bool writeTransfers, NodeOfEFSM[] efsm)
      {
        this.writeStmt = writeStmt;
        this.writeGAs = writeGAs;
        this.writeTransfers = writeTransfers;
        this.efsm = efsm;
      }

      public override Unit Invoke(StreamWriter ostr)
      {
        ostr.Write("digraph EFSM {\n");
        ostr.Write("  node [fontname=\"Helvetica\",fontsize=10];\n");
        ostr.Write("  edge [fontname=\"Helvetica\",fontsize=9];\n");
        ArrayModule.IterateIndexed<NodeOfEFSM>(new EfsmDotWriter(ostr, this.writeStmt, this.writeGAs, this.writeTransfers, "shape=box,style=rounded", "color=black"), this.efsm);
        ostr.Write("}\n");
        return null;
      }
    }


    // ------------------------------------------------------------------
    // The Compile page of QuartzTool
    // ------------------------------------------------------------------

    /// <summary>
    /// The Compile page: with compileModule (or no option) the module's compilation to guarded
    /// actions (getCompilationResult: its instantaneous, inside and termination conditions, its
    /// control flow and data flow, surface and depth); with flattenModule the system linked from
    /// the module and each driver, as one flat list of abbreviations and guarded actions.
    /// </summary>
    internal static void PrintCompilePage(QModule mdl, bool noinline, bool inline, Unit unitVar)
    {
      TextWriter o = Console.Out;
      if (noinline || !inline)
      {
        Tuple<BoolExpr, BoolExpr, BoolExpr, FSharpList<Tuple<BoolExpr, Action>>, FSharpList<Tuple<BoolExpr, Action>>, FSharpList<Tuple<BoolExpr, Action>>, FSharpList<Tuple<BoolExpr, Action>>> r = getCompilationResult(mdl);
        PrintfModule.PrintFormatToTextWriter<FSharpFunc<string, Unit>>(o, new PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit, string>("<h3>Compilation of Quartz Module %s</h3>\n")).Invoke(mdl.name);
        PrintfModule.PrintFormatToTextWriter<FSharpFunc<BoolExpr, Unit>>(o, new PrintfFormat<FSharpFunc<BoolExpr, Unit>, TextWriter, Unit, Unit, BoolExpr>("<p>instantaneous: %O</p>\n")).Invoke(r.Item1);
        PrintfModule.PrintFormatToTextWriter<FSharpFunc<BoolExpr, Unit>>(o, new PrintfFormat<FSharpFunc<BoolExpr, Unit>, TextWriter, Unit, Unit, BoolExpr>("<p>inside: %O</p>\n")).Invoke(r.Item2);
        PrintfModule.PrintFormatToTextWriter<FSharpFunc<BoolExpr, Unit>>(o, new PrintfFormat<FSharpFunc<BoolExpr, Unit>, TextWriter, Unit, Unit, BoolExpr>("<p>terminate: %O</p>\n")).Invoke(r.Item3);
        PrintfModule.PrintFormatToTextWriter<Unit>(o, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("<h4>Control Flow: Surface</h4>\n"));
        PrintTransitionList(r.Item4);
        PrintfModule.PrintFormatToTextWriter<Unit>(o, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("<h4>Control Flow: Depth</h4>\n"));
        PrintTransitionList(r.Item5);
        PrintfModule.PrintFormatToTextWriter<Unit>(o, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("<h4>Data Flow: Surface</h4>\n"));
        PrintTransitionList(r.Item6);
        PrintfModule.PrintFormatToTextWriter<Unit>(o, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("<h4>Data Flow: Depth</h4>\n"));
        PrintTransitionList(r.Item7);
      }
      if (inline)
      {
        AIFSystem system = Cyvenia.Quartz.Compiler.Link(Cyvenia.Quartz.Compiler.Compile(true, mdl));
        foreach (SystemPart p in system.parts)
        {
          PrintfModule.PrintFormatToTextWriter<FSharpFunc<string, FSharpFunc<string, Unit>>>(o, new PrintfFormat<FSharpFunc<string, FSharpFunc<string, Unit>>, TextWriter, Unit, Unit, Tuple<string, string>>("<h3>Flattened Quartz Module %s (Driver %s)</h3>\n")).Invoke(mdl.name).Invoke(NameOfIndex(p.nameIndex));
          PrintfModule.PrintFormatToTextWriter<Unit>(o, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("<h4>Abbreviations</h4>\n"));
          PrintTransitionList(p.abbreviations);
          PrintfModule.PrintFormatToTextWriter<Unit>(o, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("<h4>Control Flow</h4>\n"));
          PrintTransitionList(p.controlFlow);
          PrintfModule.PrintFormatToTextWriter<Unit>(o, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("<h4>Data Flow</h4>\n"));
          PrintTransitionList(p.dataFlow);
          PrintfModule.PrintFormatToTextWriter<Unit>(o, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("<h4>Assertions and Assumptions</h4>\n"));
          PrintTransitionList(p.assertions);
        }
      }
    }


    // ------------------------------------------------------------------
    // Expressions of the invariant files
    // ------------------------------------------------------------------

    /// <summary>
    /// Parses a Quartz expression and types it under the given declarations: its type, its typed
    /// form, the conditions it needs to be defined (none for the expressions typed here) and the
    /// declarations it adds (none).
    /// </summary>
    internal static Tuple<QType, Expr, FSharpList<BoolExpr>, FSharpList<Tuple<QName, Decl>>> ParseExpressionString(FSharpMap<QName, Decl> decls, string s)
    {
      Cyvenia.Quartz.Parser.ParsedLineNo = 1;
      Cyvenia.Quartz.UtyExprs.UtyExpr e = Cyvenia.Quartz.Parser.UtyExpr<char>(Cyvenia.Quartz.Lexer.TokenFunc.Instance, FSharp.Text.Lexing.LexBuffer<char>.FromString(s));
      FSharpMap<QName, Decl> savedDecl = Cyvenia.Quartz.UtyStmts.CurrentDecl.contents;
      FSharpMap<QName, Cyvenia.Quartz.UtyExprs.UtyExpr> savedRho = Cyvenia.Quartz.UtyStmts.CurrentRho.contents;
      try
      {
        Cyvenia.Quartz.UtyStmts.CurrentDecl.contents = decls;
        Cyvenia.Quartz.UtyStmts.CurrentRho.contents = MapModule.Empty<QName, Cyvenia.Quartz.UtyExprs.UtyExpr>();
        Tuple<QType, Expr> te = Cyvenia.Quartz.UtyStmts.TypeUtyExpr(e);
        return new Tuple<QType, Expr, FSharpList<BoolExpr>, FSharpList<Tuple<QName, Decl>>>(te.Item1, te.Item2, FSharpList<BoolExpr>.Empty, FSharpList<Tuple<QName, Decl>>.Empty);
      }
      finally
      {
        Cyvenia.Quartz.UtyStmts.CurrentDecl.contents = savedDecl;
        Cyvenia.Quartz.UtyStmts.CurrentRho.contents = savedRho;
      }
    }

    internal sealed partial class EfsmDotWriter
    {
      /// <summary>
      /// Writes state i of the EFSM: a node S_i labelled with its number, its SCC, its labels and, as
      /// chosen, its statement, its guarded actions and its transfers; then its edges, labelled with
      /// their guards.
      /// </summary>
      public override Unit Invoke(int i, NodeOfEFSM node)
      {
        string lbls = "{" + string.Join(",", SetModule.Map<QName, string>(QNameFormatter.Instance, node.labelSet)) + "}";
        string text = "";
        if (this.writeStmt)
        {
          text = text + DotLabelText(node.stmtValue.ToString()) + "\\l";
        }
        if (this.writeGAs)
        {
          foreach (Tuple<BoolExpr, Action> ga in node.surfActSet)
          {
            text = text + DotLabelText(ga.Item1.ToString() + " => " + ga.Item2.ToString()) + "\\l";
          }
        }
        if (this.writeTransfers)
        {
          foreach (string tf in ListModule.Map<Tuple<QName, Transfer>, string>(TransferFormatter<QName>.Instance, MapModule.ToList<QName, Transfer>(node.transferMap)))
          {
            text = text + DotLabelText(tf) + "\\l";
          }
        }
        FSharpFunc<int, FSharpFunc<string, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>>>>> prn = PrintfModule.PrintFormatToTextWriter<FSharpFunc<int, FSharpFunc<string, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>>>>>>(this.ostr, new PrintfFormat<FSharpFunc<int, FSharpFunc<string, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>>>>>, TextWriter, Unit, Unit, Tuple<int, string, int, int, string, string>>("  S_%d [%s,label=\"S_%d (SCC %d) %s\\l%s\"]\n"));
        new CurriedIntStringIntIntAction(prn).Invoke(i).Invoke(this.nodeStyle).Invoke(i).Invoke(node.sccIndexValue).Invoke(DotLabelText(lbls)).Invoke(text);
        SetModule.Iterate<Edge>(new EdgeWriter<BoolExpr>(this.ostr, this.edgeStyle, i), node.rsdStmtSet);
        return null;
      }
    }
  }
}
