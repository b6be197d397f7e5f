/*
 * Rebuilds natural, integer, real and array expression trees node by node, renaming each variable
 * node these four methods reach by calling the curried function qnFun with 0 and the old name.
 * Constants, saturation items, tuple indexes and variable annotations are copied into the new
 * nodes unchanged. Child expressions are rebuilt by the matching Timed method, so these methods
 * call one another and the Bool, Btv and Tup versions as node types nest. A Next node is not
 * copied: its inner expression is processed in its place with qnFun wrapped in an index-step
 * object, so under k nested Next nodes the names see qnFun wrapped k times. Cont nodes are kept,
 * and their contents use the unchanged qnFun.
 */
using static Cyvenia.Core.Expressions;
using static Cyvenia.Core.Names;
using static Cyvenia.Core.Types;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;

namespace Cyvenia.TeachingTools;

public static partial class Quartz
{
    /// <summary>
    /// Marks the two parameters as separate curried groups for F# callers, so qnFun can be
    /// partially applied; inside the body they are two ordinary arguments.
    /// </summary>
    [CompilationArgumentCounts(new[]
    {
        1,
        1
    })]
    internal static NatExpr TimedNatExpr(
        FSharpFunc<int, FSharpFunc<QName, QName>> qnFun,
        NatExpr expr)
    {
        // The loop exists only for the NatNext case, which swaps in a new expr and qnFun and
        // restarts instead of recursing, so a chain of Next wrappers adds no stack depth; every
        // other case returns on its first pass.
        while (true)
        {
            NatExpr.NatVar natVar;
            int tag = expr.Tag;
            QName qname;
            switch (tag)
            {
                // Tag 0 and any tag not listed below go through the variable branch: the name is
                // rewritten and the optional bool list is passed on as it is. For example,
                // NatVar(x, None) becomes NatVar(qnFun 0 x, None).
                case 0:
                default:
                    natVar = (NatExpr.NatVar)expr;
                    qname = natVar.item1;
                    FSharpOption<FSharpList<bool>> tip3OImplColors = natVar.item2;
                    return NatExpr.NewNatVar(FSharpFunc<int, QName>.InvokeFast<QName>(qnFun, 0, qname), tip3OImplColors);
                case 1:
                    NatExpr.NatConst natConst = (NatExpr.NatConst)expr;
                    // A constant holds no names, so a fresh node with the same value is built.
                    return NatExpr.NewNatConst(natConst.item);
                case 2:
                    NatExpr.NatOfBtv natOfBtv = (NatExpr.NatOfBtv)expr;
                    BtvExpr expr1 = natOfBtv.item;
                    return NatExpr.NewNatOfBtv(Quartz.TimedBtvExpr(qnFun, expr1));
                case 3:
                    NatExpr.IntAbs intAbs = (NatExpr.IntAbs)expr;
                    IntExpr intExpr = intAbs.item;
                    return NatExpr.NewIntAbs(Quartz.TimedIntExpr(qnFun, intExpr));
                case 4:
                    NatExpr.NatSat natSat = (NatExpr.NatSat)expr;
                    NatExpr expr2 = natSat.item2;
                    // Only the operand is renamed; the first item of the saturation node is copied
                    // unchanged.
                    return NatExpr.NewNatSat(natSat.item1, Quartz.TimedNatExpr(qnFun, expr2));
                case 5:
                    NatExpr.NatAdd natAdd = (NatExpr.NatAdd)expr;
                    NatExpr expr3 = natAdd.item2;
                    NatExpr expr4 = natAdd.item1;
                    // Both operands are rebuilt with the same qnFun, item1 before item2 because C#
                    // evaluates arguments left to right. For example, NatAdd(NatVar x, NatConst 3)
                    // becomes NatAdd(NatVar(qnFun 0 x), NatConst 3).
                    return NatExpr.NewNatAdd(Quartz.TimedNatExpr(qnFun, expr4), Quartz.TimedNatExpr(qnFun, expr3));
                case 6:
                    NatExpr.NatSub natSub = (NatExpr.NatSub)expr;
                    NatExpr expr5 = natSub.item2;
                    NatExpr expr6 = natSub.item1;
                    return NatExpr.NewNatSub(Quartz.TimedNatExpr(qnFun, expr6), Quartz.TimedNatExpr(qnFun, expr5));
                case 7:
                    NatExpr.NatMul natMul = (NatExpr.NatMul)expr;
                    NatExpr expr7 = natMul.item2;
                    NatExpr expr8 = natMul.item1;
                    return NatExpr.NewNatMul(Quartz.TimedNatExpr(qnFun, expr8), Quartz.TimedNatExpr(qnFun, expr7));
                case 8:
                    NatExpr.NatDiv natDiv = (NatExpr.NatDiv)expr;
                    NatExpr expr9 = natDiv.item2;
                    NatExpr expr10 = natDiv.item1;
                    return NatExpr.NewNatDiv(Quartz.TimedNatExpr(qnFun, expr10), Quartz.TimedNatExpr(qnFun, expr9));
                case 9:
                    NatExpr.NatMod natMod = (NatExpr.NatMod)expr;
                    NatExpr expr11 = natMod.item2;
                    NatExpr expr12 = natMod.item1;
                    return NatExpr.NewNatMod(Quartz.TimedNatExpr(qnFun, expr12), Quartz.TimedNatExpr(qnFun, expr11));
                case 10:
                    NatExpr.NatExp natExp = (NatExpr.NatExp)expr;
                    NatExpr expr13 = natExp.item2;
                    NatExpr expr14 = natExp.item1;
                    return NatExpr.NewNatExp(Quartz.TimedNatExpr(qnFun, expr14), Quartz.TimedNatExpr(qnFun, expr13));
                case 11:
                    NatExpr.NatLog2 natLog2 = (NatExpr.NatLog2)expr;
                    NatExpr expr15 = natLog2.item;
                    return NatExpr.NewNatLog2(Quartz.TimedNatExpr(qnFun, expr15));
                case 12:
                    NatExpr.NatIte natIte = (NatExpr.NatIte)expr;
                    NatExpr expr16 = natIte.item3;
                    NatExpr expr17 = natIte.item2;
                    BoolExpr expr18 = natIte.item1;
                    // The condition and both branches share one qnFun, so a name is renamed the
                    // same way whichever branch is later taken.
                    return NatExpr.NewNatIte(Quartz.TimedBoolExpr(qnFun, expr18), Quartz.TimedNatExpr(qnFun, expr17), Quartz.TimedNatExpr(qnFun, expr16));
                case 13:
                    NatExpr.NatCase natCase = (NatExpr.NatCase)expr;
                    NatExpr expr19 = natCase.item2;
                    FSharpList<Tuple<BoolExpr, NatExpr>> valueTuples = natCase.item1;
                    // Each (condition, value) pair in the case list is rewritten by a mapper built
                    // from the current qnFun, and the trailing default expression, item2, is
                    // renamed separately.
                    FSharpFunc<Tuple<BoolExpr, NatExpr>, Tuple<BoolExpr, NatExpr>> fSharpFunc = new TimedBoolNatMapper(qnFun);
                    return NatExpr.NewNatCase(ListModule.Map<Tuple<BoolExpr, NatExpr>, Tuple<BoolExpr, NatExpr>>(fSharpFunc, valueTuples), Quartz.TimedNatExpr(qnFun, expr19));
                // The Next node itself is dropped from the result: qnFun is wrapped in
                // QNameIndexStepThree and the loop restarts on the inner expression. So
                // NatNext(NatVar x) yields a bare NatVar whose name comes from the wrapped
                // function, and NatNext(NatNext e) wraps qnFun twice before e is processed.
                case 14:
                    NatExpr.NatNext natNext = (NatExpr.NatNext)expr;
                    QNameIndexStepThree indexStep = new QNameIndexStepThree(qnFun);
                    FSharpFunc<int, FSharpFunc<QName, QName>> qnFun1 = indexStep;
                    expr = natNext.item;
                    qnFun = qnFun1;
                    continue;
                case 15:
                    NatExpr.NatCont natCont = (NatExpr.NatCont)expr;
                    NatExpr expr20 = natCont.item;
                    // Unlike Next, a Cont node stays in the result, and its body is renamed with
                    // the caller's qnFun.
                    return NatExpr.NewNatCont(Quartz.TimedNatExpr(qnFun, expr20));
                case 16:
                    NatExpr.NatArrAcc natArrAcc = (NatExpr.NatArrAcc)expr;
                    NatExpr expr21 = natArrAcc.item2;
                    ArrExpr expr22 = natArrAcc.item1;
                    // The array part goes through TimedArrExpr and the index through TimedNatExpr.
                    // Both receive the current qnFun, so any Next wrapping above this node reaches
                    // the names inside.
                    return NatExpr.NewNatArrAcc(Quartz.TimedArrExpr(qnFun, expr22), Quartz.TimedNatExpr(qnFun, expr21));
                case 17:
                    NatExpr.NatTupAcc natTupAcc = (NatExpr.NatTupAcc)expr;
                    TupExpr expr23 = natTupAcc.item1;
                    int item2 = natTupAcc.item2;
                    // The tuple index is a plain int and is copied; only the tuple expression is
                    // renamed.
                    return NatExpr.NewNatTupAcc(Quartz.TimedTupExpr(qnFun, expr23), item2);
            }
        }
    }

    [CompilationArgumentCounts(new[]
    {
        1,
        1
    })]
    internal static IntExpr TimedIntExpr(
        FSharpFunc<int, FSharpFunc<QName, QName>> qnFun,
        IntExpr expr)
    {
        // Same scheme as TimedNatExpr over integer nodes: the loop serves only IntNext and every
        // other node is rebuilt directly, though the integer tags are numbered differently.
        while (true)
        {
            IntExpr.IntVar intVar;
            int tag = expr.Tag;
            QName qname;
            switch (tag)
            {
                // The integer variable keeps its optional bool list unchanged; only the name goes
                // through qnFun with index 0.
                case 0:
                default:
                    intVar = (IntExpr.IntVar)expr;
                    qname = intVar.item1;
                    FSharpOption<FSharpList<bool>> tip3OImplColors = intVar.item2;
                    return IntExpr.NewIntVar(FSharpFunc<int, QName>.InvokeFast<QName>(qnFun, 0, qname), tip3OImplColors);
                case 1:
                    IntExpr.IntConst intConst = (IntExpr.IntConst)expr;
                    return IntExpr.NewIntConst(intConst.item);
                case 2:
                    IntExpr.IntOfNat intOfNat = (IntExpr.IntOfNat)expr;
                    NatExpr expr1 = intOfNat.item;
                    // Conversions pass into the other Timed methods with the same qnFun, so a Nat
                    // subtree inside an Int expression is renamed exactly like its surroundings.
                    return IntExpr.NewIntOfNat(TimedNatExpr(qnFun, expr1));
                case 3:
                    IntExpr.IntOfBtv intOfBtv = (IntExpr.IntOfBtv)expr;
                    BtvExpr expr2 = intOfBtv.item;
                    return IntExpr.NewIntOfBtv(Quartz.TimedBtvExpr(qnFun, expr2));
                case 4:
                    IntExpr.IntSat intSat = (IntExpr.IntSat)expr;
                    IntExpr expr3 = intSat.item2;
                    return IntExpr.NewIntSat(intSat.item1, Quartz.TimedIntExpr(qnFun, expr3));
                case 5:
                    IntExpr.IntAdd intAdd = (IntExpr.IntAdd)expr;
                    IntExpr expr4 = intAdd.item2;
                    IntExpr expr5 = intAdd.item1;
                    return IntExpr.NewIntAdd(Quartz.TimedIntExpr(qnFun, expr5), Quartz.TimedIntExpr(qnFun, expr4));
                case 6:
                    IntExpr.IntSub intSub = (IntExpr.IntSub)expr;
                    IntExpr expr6 = intSub.item2;
                    IntExpr expr7 = intSub.item1;
                    return IntExpr.NewIntSub(Quartz.TimedIntExpr(qnFun, expr7), Quartz.TimedIntExpr(qnFun, expr6));
                case 7:
                    IntExpr.IntMul intMul = (IntExpr.IntMul)expr;
                    IntExpr expr8 = intMul.item2;
                    IntExpr expr9 = intMul.item1;
                    return IntExpr.NewIntMul(Quartz.TimedIntExpr(qnFun, expr9), Quartz.TimedIntExpr(qnFun, expr8));
                case 8:
                    IntExpr.IntDiv intDiv = (IntExpr.IntDiv)expr;
                    IntExpr expr10 = intDiv.item2;
                    IntExpr expr11 = intDiv.item1;
                    return IntExpr.NewIntDiv(Quartz.TimedIntExpr(qnFun, expr11), Quartz.TimedIntExpr(qnFun, expr10));
                case 9:
                    IntExpr.IntMod intMod = (IntExpr.IntMod)expr;
                    IntExpr expr12 = intMod.item2;
                    IntExpr expr13 = intMod.item1;
                    return IntExpr.NewIntMod(Quartz.TimedIntExpr(qnFun, expr13), Quartz.TimedIntExpr(qnFun, expr12));
                case 10:
                    IntExpr.IntIte intIte = (IntExpr.IntIte)expr;
                    IntExpr expr14 = intIte.item3;
                    IntExpr expr15 = intIte.item2;
                    BoolExpr expr16 = intIte.item1;
                    return IntExpr.NewIntIte(Quartz.TimedBoolExpr(qnFun, expr16), Quartz.TimedIntExpr(qnFun, expr15), Quartz.TimedIntExpr(qnFun, expr14));
                case 11:
                    IntExpr.IntCase intCase = (IntExpr.IntCase)expr;
                    IntExpr expr17 = intCase.item2;
                    FSharpList<Tuple<BoolExpr, IntExpr>> valueTuples = intCase.item1;
                    FSharpFunc<Tuple<BoolExpr, IntExpr>, Tuple<BoolExpr, IntExpr>> fSharpFunc = new TimedBoolIntMapper(qnFun);
                    // Same shape as NatCase: the list is mapped pair by pair by a mapper holding
                    // qnFun, and the default branch is renamed directly. An empty list maps to an
                    // empty list.
                    return IntExpr.NewIntCase(ListModule.Map<Tuple<BoolExpr, IntExpr>, Tuple<BoolExpr, IntExpr>>(fSharpFunc, valueTuples), Quartz.TimedIntExpr(qnFun, expr17));
                case 12:
                    // IntNext uses QNameIndexStepFour instead of the Nat step class. The node is
                    // left out of the output, and its operand is processed with the wrapped
                    // function on the next pass of the loop.
                    IntExpr.IntNext intNext = (IntExpr.IntNext)expr;
                    QNameIndexStepFour indexStep = new QNameIndexStepFour(qnFun);
                    FSharpFunc<int, FSharpFunc<QName, QName>> qnFun1 = indexStep;
                    expr = intNext.item;
                    qnFun = qnFun1;
                    continue;
                case 13:
                    IntExpr.IntCont intCont = (IntExpr.IntCont)expr;
                    IntExpr expr18 = intCont.item;
                    return IntExpr.NewIntCont(Quartz.TimedIntExpr(qnFun, expr18));
                case 14:
                    IntExpr.IntArrAcc intArrAcc = (IntExpr.IntArrAcc)expr;
                    NatExpr expr19 = intArrAcc.item2;
                    ArrExpr expr20 = intArrAcc.item1;
                    // The element read is an integer, but the index stays a NatExpr and is renamed
                    // by TimedNatExpr.
                    return IntExpr.NewIntArrAcc(Quartz.TimedArrExpr(qnFun, expr20), Quartz.TimedNatExpr(qnFun, expr19));
                case 15:
                    IntExpr.IntTupAcc intTupAcc = (IntExpr.IntTupAcc)expr;
                    TupExpr expr21 = intTupAcc.item1;
                    int item = intTupAcc.item2;
                    return IntExpr.NewIntTupAcc(Quartz.TimedTupExpr(qnFun, expr21), item);
            }
        }
    }

    [CompilationArgumentCounts(new[]
    {
        1,
        1
    })]
    internal static RealExpr TimedRealExpr(FSharpFunc<int, FSharpFunc<QName, QName>> qnFun, RealExpr expr)
    {
        // The real version follows the same pattern; its loop again serves only RealNext.
        while (true)
        {
            RealExpr.RealVar realVar;
            int tag = expr.Tag;
            QName qname;
            switch (tag)
            {
                // A real variable carries only a name and no bool list, so the rebuilt node has a
                // single field.
                case 0:
                default:
                    realVar = (RealExpr.RealVar)expr;
                    qname = realVar.item;
                    return RealExpr.NewRealVar(FSharpFunc<int, QName>.InvokeFast<QName>(qnFun, 0, qname));
                case 1:
                    RealExpr.RealConst realConst = (RealExpr.RealConst)expr;
                    return RealExpr.NewRealConst(realConst.item);
                case 2:
                    RealExpr.RealOfNat realOfNat = (RealExpr.RealOfNat)expr;
                    NatExpr expr1 = realOfNat.item;
                    return RealExpr.NewRealOfNat(TimedNatExpr(qnFun, expr1));
                case 3:
                    RealExpr.RealOfInt realOfInt = (RealExpr.RealOfInt)expr;
                    IntExpr expr2 = realOfInt.item;
                    // The conversion node is kept, and only the names inside its Int or Nat
                    // operand change.
                    return RealExpr.NewRealOfInt(Quartz.TimedIntExpr(qnFun, expr2));
                case 4:
                    RealExpr.RealAdd realAdd = (RealExpr.RealAdd)expr;
                    RealExpr expr3 = realAdd.item2;
                    RealExpr expr4 = realAdd.item1;
                    return RealExpr.NewRealAdd(Quartz.TimedRealExpr(qnFun, expr4), Quartz.TimedRealExpr(qnFun, expr3));
                case 5:
                    RealExpr.RealSub realSub = (RealExpr.RealSub)expr;
                    RealExpr expr5 = realSub.item2;
                    RealExpr expr6 = realSub.item1;
                    return RealExpr.NewRealSub(Quartz.TimedRealExpr(qnFun, expr6), Quartz.TimedRealExpr(qnFun, expr5));
                case 6:
                    RealExpr.RealMul realMul = (RealExpr.RealMul)expr;
                    RealExpr expr7 = realMul.item2;
                    RealExpr expr8 = realMul.item1;
                    return RealExpr.NewRealMul(Quartz.TimedRealExpr(qnFun, expr8), Quartz.TimedRealExpr(qnFun, expr7));
                case 7:
                    RealExpr.RealDiv realDiv = (RealExpr.RealDiv)expr;
                    RealExpr expr9 = realDiv.item2;
                    RealExpr expr10 = realDiv.item1;
                    return RealExpr.NewRealDiv(Quartz.TimedRealExpr(qnFun, expr10), Quartz.TimedRealExpr(qnFun, expr9));
                case 8:
                    RealExpr.RealDrv realDrv = (RealExpr.RealDrv)expr;
                    RealExpr expr11 = realDrv.item;
                    // RealDrv, RealSin, RealCos and RealLog2 each wrap one operand, which is
                    // renamed with the current qnFun while the node kind is kept.
                    return RealExpr.NewRealDrv(Quartz.TimedRealExpr(qnFun, expr11));
                case 9:
                    RealExpr.RealSin realSin = (RealExpr.RealSin)expr;
                    RealExpr expr12 = realSin.item;
                    return RealExpr.NewRealSin(Quartz.TimedRealExpr(qnFun, expr12));
                case 10:
                    RealExpr.RealCos realCos = (RealExpr.RealCos)expr;
                    RealExpr expr13 = realCos.item;
                    return RealExpr.NewRealCos(Quartz.TimedRealExpr(qnFun, expr13));
                case 11:
                    RealExpr.RealExp realExp = (RealExpr.RealExp)expr;
                    RealExpr expr14 = realExp.item2;
                    RealExpr expr15 = realExp.item1;
                    // RealExp has two operands, and both are processed, item1 before item2.
                    return RealExpr.NewRealExp(Quartz.TimedRealExpr(qnFun, expr15), Quartz.TimedRealExpr(qnFun, expr14));
                case 12:
                    RealExpr.RealLog2 realLog2 = (RealExpr.RealLog2)expr;
                    RealExpr expr16 = realLog2.item;
                    return RealExpr.NewRealLog2(Quartz.TimedRealExpr(qnFun, expr16));
                case 13:
                    RealExpr.RealIte realIte = (RealExpr.RealIte)expr;
                    RealExpr expr17 = realIte.item3;
                    RealExpr expr18 = realIte.item2;
                    BoolExpr expr19 = realIte.item1;
                    return RealExpr.NewRealIte(Quartz.TimedBoolExpr(qnFun, expr19), Quartz.TimedRealExpr(qnFun, expr18), Quartz.TimedRealExpr(qnFun, expr17));
                case 14:
                    RealExpr.RealCase realCase = (RealExpr.RealCase)expr;
                    RealExpr expr20 = realCase.item2;
                    FSharpList<Tuple<BoolExpr, RealExpr>> valueTuples = realCase.item1;
                    FSharpFunc<Tuple<BoolExpr, RealExpr>, Tuple<BoolExpr, RealExpr>> fSharpFunc = new TimedBoolRealMapper(qnFun);
                    return RealExpr.NewRealCase(ListModule.Map<Tuple<BoolExpr, RealExpr>, Tuple<BoolExpr, RealExpr>>(fSharpFunc, valueTuples), Quartz.TimedRealExpr(qnFun, expr20));
                case 15:
                    // RealNext switches to QNameIndexStepFive and restarts the loop. As with Nat
                    // and Int, the Next wrapper is not reproduced in the result.
                    RealExpr.RealNext realNext = (RealExpr.RealNext)expr;
                    QNameIndexStepFive indexStep = new QNameIndexStepFive(qnFun);
                    FSharpFunc<int, FSharpFunc<QName, QName>> qnFun1 = indexStep;
                    expr = realNext.item;
                    qnFun = qnFun1;
                    continue;
                case 16:
                    RealExpr.RealCont realCont = (RealExpr.RealCont)expr;
                    RealExpr expr21 = realCont.item;
                    return RealExpr.NewRealCont(Quartz.TimedRealExpr(qnFun, expr21));
                case 17:
                    RealExpr.RealArrAcc realArrAcc = (RealExpr.RealArrAcc)expr;
                    NatExpr expr22 = realArrAcc.item2;
                    ArrExpr expr23 = realArrAcc.item1;
                    return RealExpr.NewRealArrAcc(Quartz.TimedArrExpr(qnFun, expr23), Quartz.TimedNatExpr(qnFun, expr22));
                case 18:
                    RealExpr.RealTupAcc realTupAcc = (RealExpr.RealTupAcc)expr;
                    TupExpr expr24 = realTupAcc.item1;
                    int item = realTupAcc.item2;
                    return RealExpr.NewRealTupAcc(Quartz.TimedTupExpr(qnFun, expr24), item);
            }
        }
    }

    [CompilationArgumentCounts(new[]
    {
        1,
        1
    })]
    internal static ArrExpr TimedArrExpr(FSharpFunc<int, FSharpFunc<QName, QName>> qnFun, ArrExpr expr)
    {
        // Arrays have no Next case, so a single switch with direct recursion is enough; nested
        // arrays add one call frame per level.
        switch (expr.Tag)
        {
            case 0:
            default:
                // The variable's second item is a pair of an int and a QType. Both parts are
                // copied into a new tuple, and only the name is rewritten.
                ArrExpr.ArrVar arrVar = (ArrExpr.ArrVar)expr;
                QType type = arrVar.item2.Item2;
                QName qname = arrVar.item1;
                int item = arrVar.item2.Item1;
                return ArrExpr.NewArrVar(FSharpFunc<int, QName>.InvokeFast<QName>(qnFun, 0, qname), new Tuple<int, QType>(item, type));
            case 1:
                ArrExpr.ArrOfExprL arrOfExprL = (ArrExpr.ArrOfExprL)expr;
                FSharpList<Expr> expr1 = arrOfExprL.item;
                // Each element of a literal array is a general Expr and is renamed by an ExprTimer
                // built from qnFun. ListModule.Map keeps order and length, so an empty list gives
                // an empty list.
                return ArrExpr.NewArrOfExprL(ListModule.Map<Expr, Expr>(new ExprTimer(qnFun), expr1));
            case 2:
                ArrExpr.ArrIte arrIte = (ArrExpr.ArrIte)expr;
                ArrExpr expr2 = arrIte.item3;
                ArrExpr expr3 = arrIte.item2;
                BoolExpr expr4 = arrIte.item1;
                // The condition is renamed with TimedBoolExpr, and both array branches are renamed
                // recursively with the same qnFun.
                return ArrExpr.NewArrIte(Quartz.TimedBoolExpr(qnFun, expr4), Quartz.TimedArrExpr(qnFun, expr3), Quartz.TimedArrExpr(qnFun, expr2));
            case 3:
                ArrExpr.ArrCase arrCase = (ArrExpr.ArrCase)expr;
                ArrExpr expr5 = arrCase.item2;
                FSharpList<Tuple<BoolExpr, ArrExpr>> valueTuples = arrCase.item1;
                FSharpFunc<Tuple<BoolExpr, ArrExpr>, Tuple<BoolExpr, ArrExpr>> fSharpFunc = new TimedBoolArrMapper(qnFun);
                return ArrExpr.NewArrCase(ListModule.Map<Tuple<BoolExpr, ArrExpr>, Tuple<BoolExpr, ArrExpr>>(fSharpFunc, valueTuples), Quartz.TimedArrExpr(qnFun, expr5));
            case 4:
                ArrExpr.ArrArrAcc arrArrAcc = (ArrExpr.ArrArrAcc)expr;
                NatExpr expr6 = arrArrAcc.item2;
                ArrExpr expr7 = arrArrAcc.item1;
                // For an array of arrays, the outer array is renamed recursively and the index
                // through TimedNatExpr.
                return ArrExpr.NewArrArrAcc(Quartz.TimedArrExpr(qnFun, expr7), Quartz.TimedNatExpr(qnFun, expr6));
            case 5:
                ArrExpr.ArrTupAcc arrTupAcc = (ArrExpr.ArrTupAcc)expr;
                TupExpr expr8 = arrTupAcc.item1;
                int item1 = arrTupAcc.item2;
                // The tuple field index is copied unchanged, and the tuple expression goes through
                // TimedTupExpr.
                return ArrExpr.NewArrTupAcc(Quartz.TimedTupExpr(qnFun, expr8), item1);
        }
    }
}
