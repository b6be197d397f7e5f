/*
 * Folds natural-number and integer expression trees bottom-up, using a caller-supplied
 * BasicExprFolding record. For every node, the matching method first folds each child expression
 * with foldNatExpr, foldIntExpr, foldBoolExpr, foldBtvExpr, foldArrExpr or foldTupExpr. It
 * collects those results into an F# list in a fixed order, then hands a rebuilt node and that list
 * to f.NatFold or f.IntFold. The two methods call each other (IntAbs goes into the integer fold,
 * while IntOfNat and array indices go into the natural fold), so one record f steers the whole
 * traversal across expression kinds. No state is kept between calls besides f.
 */
using System;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using static Cyvenia.Core.Expressions;
using static Cyvenia.Core.Names;

namespace Cyvenia.Transform
{
    public static partial class Utils
    {
        /// <summary>
        /// Returns whatever f.NatFold produces for this node, so the fold function only combines
        /// results and never recurses itself. For example, take a NatFold that returns one plus the
        /// sum of its child results: NatAdd(NatConst 2, NatConst 3) gives 1 for each constant and 1
        /// + 1 + 1 = 3 for the sum. Recursion is direct, so stack depth follows the nesting depth
        /// of the expression.
        /// </summary>
        internal static a foldNatExpr<a>(Utils.BasicExprFolding<a> f, NatExpr natExpr)
        {
            // Each case passes f.NatFold a new node of the same case built from the same fields,
            // not the original instance, plus the child results in field order. InvokeFast applies
            // the curried two-argument F# function in a single call.
            switch (natExpr.Tag)
            {
                case NatExpr.Tags.NatConst:
                    // A constant has no subexpressions, so the fold gets an empty result list.
                    return FSharpFunc<NatExpr, FSharpList<a>>.InvokeFast<a>(f.NatFold, NatExpr.NewNatConst(((NatExpr.NatConst)natExpr).item), FSharpList<a>.Empty);
                case NatExpr.Tags.NatOfBtv:
                    NatExpr.NatOfBtv natOfBtv = (NatExpr.NatOfBtv)natExpr;
                    BtvExpr item = natOfBtv.item;
                    // The bit-vector operand is folded by foldBtvExpr, giving a one-element list.
                    return FSharpFunc<NatExpr, FSharpList<a>>.InvokeFast<a>(f.NatFold, NatExpr.NewNatOfBtv(item), FSharpList<a>.Cons(Utils.foldBtvExpr<a>(f, item), FSharpList<a>.Empty));
                case NatExpr.Tags.IntAbs:
                    NatExpr.IntAbs intAbs = (NatExpr.IntAbs)natExpr;
                    IntExpr item2 = intAbs.item;
                    // Crosses into the integer fold: the operand is an IntExpr, so its result
                    // comes from foldIntExpr.
                    return FSharpFunc<NatExpr, FSharpList<a>>.InvokeFast<a>(f.NatFold, NatExpr.NewIntAbs(item2), FSharpList<a>.Cons(Utils.foldIntExpr<a>(f, item2), FSharpList<a>.Empty));
                case NatExpr.Tags.NatSat:
                    NatExpr.NatSat natSat = (NatExpr.NatSat)natExpr;
                    NatExpr item3 = natSat.item2;
                    // Only the second field is folded as a subexpression; item1 is carried into
                    // the rebuilt node untouched and adds nothing to the result list.
                    return FSharpFunc<NatExpr, FSharpList<a>>.InvokeFast<a>(f.NatFold, NatExpr.NewNatSat(natSat.item1, item3), FSharpList<a>.Cons(Utils.foldNatExpr<a>(f, item3), FSharpList<a>.Empty));
                case NatExpr.Tags.NatAdd:
                    NatExpr.NatAdd natAdd = (NatExpr.NatAdd)natExpr;
                    NatExpr item4 = natAdd.item2;
                    // Binary operators list the left operand's result before the right's, and
                    // NatSub, NatMul, NatDiv, NatMod and NatExp below keep the same two-element
                    // shape. A fold that is order-sensitive, such as one collecting names in
                    // sequence, relies on this.
                    return FSharpFunc<NatExpr, FSharpList<a>>.InvokeFast<a>(f.NatFold, NatExpr.NewNatAdd(natAdd.item1, item4), FSharpList<a>.Cons(Utils.foldNatExpr<a>(f, natAdd.item1), FSharpList<a>.Cons(Utils.foldNatExpr<a>(f, item4), FSharpList<a>.Empty)));
                case NatExpr.Tags.NatSub:
                    NatExpr.NatSub natSub = (NatExpr.NatSub)natExpr;
                    NatExpr item5 = natSub.item2;
                    return FSharpFunc<NatExpr, FSharpList<a>>.InvokeFast<a>(f.NatFold, NatExpr.NewNatSub(natSub.item1, item5), FSharpList<a>.Cons(Utils.foldNatExpr<a>(f, natSub.item1), FSharpList<a>.Cons(Utils.foldNatExpr<a>(f, item5), FSharpList<a>.Empty)));
                case NatExpr.Tags.NatMul:
                    NatExpr.NatMul natMul = (NatExpr.NatMul)natExpr;
                    NatExpr item6 = natMul.item2;
                    return FSharpFunc<NatExpr, FSharpList<a>>.InvokeFast<a>(f.NatFold, NatExpr.NewNatMul(natMul.item1, item6), FSharpList<a>.Cons(Utils.foldNatExpr<a>(f, natMul.item1), FSharpList<a>.Cons(Utils.foldNatExpr<a>(f, item6), FSharpList<a>.Empty)));
                case NatExpr.Tags.NatDiv:
                    NatExpr.NatDiv natDiv = (NatExpr.NatDiv)natExpr;
                    NatExpr item7 = natDiv.item2;
                    return FSharpFunc<NatExpr, FSharpList<a>>.InvokeFast<a>(f.NatFold, NatExpr.NewNatDiv(natDiv.item1, item7), FSharpList<a>.Cons(Utils.foldNatExpr<a>(f, natDiv.item1), FSharpList<a>.Cons(Utils.foldNatExpr<a>(f, item7), FSharpList<a>.Empty)));
                case NatExpr.Tags.NatMod:
                    NatExpr.NatMod natMod = (NatExpr.NatMod)natExpr;
                    NatExpr item8 = natMod.item2;
                    return FSharpFunc<NatExpr, FSharpList<a>>.InvokeFast<a>(f.NatFold, NatExpr.NewNatMod(natMod.item1, item8), FSharpList<a>.Cons(Utils.foldNatExpr<a>(f, natMod.item1), FSharpList<a>.Cons(Utils.foldNatExpr<a>(f, item8), FSharpList<a>.Empty)));
                case NatExpr.Tags.NatExp:
                    NatExpr.NatExp natExp = (NatExpr.NatExp)natExpr;
                    NatExpr item9 = natExp.item2;
                    return FSharpFunc<NatExpr, FSharpList<a>>.InvokeFast<a>(f.NatFold, NatExpr.NewNatExp(natExp.item1, item9), FSharpList<a>.Cons(Utils.foldNatExpr<a>(f, natExp.item1), FSharpList<a>.Cons(Utils.foldNatExpr<a>(f, item9), FSharpList<a>.Empty)));
                case NatExpr.Tags.NatLog2:
                    NatExpr.NatLog2 natLog2 = (NatExpr.NatLog2)natExpr;
                    NatExpr item10 = natLog2.item;
                    // Single-operand cases like this one, NatNext and NatCont pass a one-element
                    // list holding the operand's result.
                    return FSharpFunc<NatExpr, FSharpList<a>>.InvokeFast<a>(f.NatFold, NatExpr.NewNatLog2(item10), FSharpList<a>.Cons(Utils.foldNatExpr<a>(f, item10), FSharpList<a>.Empty));
                case NatExpr.Tags.NatIte:
                    NatExpr.NatIte natIte = (NatExpr.NatIte)natExpr;
                    NatExpr item11 = natIte.item3;
                    BoolExpr item12 = natIte.item1;
                    // The result list is ordered condition, then-branch, else-branch; the
                    // condition goes through foldBoolExpr.
                    return FSharpFunc<NatExpr, FSharpList<a>>.InvokeFast<a>(f.NatFold, NatExpr.NewNatIte(item12, natIte.item2, item11), FSharpList<a>.Cons(Utils.foldBoolExpr<a>(f, item12), FSharpList<a>.Cons(Utils.foldNatExpr<a>(f, natIte.item2), FSharpList<a>.Cons(Utils.foldNatExpr<a>(f, item11), FSharpList<a>.Empty))));
                case NatExpr.Tags.NatCase:
                    NatExpr.NatCase natCase = (NatExpr.NatCase)natExpr;
                    NatExpr item13 = natCase.item2;
                    Microsoft.FSharp.Collections.FSharpList<Tuple<BoolExpr, NatExpr>> item14 = natCase.item1;
                    // NatCaseFolder turns each (condition, value) pair into a list of results, and
                    // ListModule.Concat joins those lists in case order, so each pair's results
                    // stay together.
                    Microsoft.FSharp.Collections.FSharpList<a> caseResults = ListModule.Concat<a>(ListModule.Map<Tuple<BoolExpr,NatExpr>, FSharpList<a>>(new Utils.NatCaseFolder<a>(f), item14));
                    // The default expression's result goes at the head, ahead of all case results,
                    // even though it is the second field. With two cases, the list reads default,
                    // then case one's results, then case two's.
                    return FSharpFunc<NatExpr, FSharpList<a>>.InvokeFast<a>(f.NatFold, NatExpr.NewNatCase(item14, item13), FSharpList<a>.Cons(Utils.foldNatExpr<a>(f, item13), caseResults));
                case NatExpr.Tags.NatNext:
                    NatExpr.NatNext natNext = (NatExpr.NatNext)natExpr;
                    NatExpr item15 = natNext.item;
                    return FSharpFunc<NatExpr, FSharpList<a>>.InvokeFast<a>(f.NatFold, NatExpr.NewNatNext(item15), FSharpList<a>.Cons(Utils.foldNatExpr<a>(f, item15), FSharpList<a>.Empty));
                case NatExpr.Tags.NatCont:
                    NatExpr.NatCont natCont = (NatExpr.NatCont)natExpr;
                    NatExpr item16 = natCont.item;
                    return FSharpFunc<NatExpr, FSharpList<a>>.InvokeFast<a>(f.NatFold, NatExpr.NewNatCont(item16), FSharpList<a>.Cons(Utils.foldNatExpr<a>(f, item16), FSharpList<a>.Empty));
                case NatExpr.Tags.NatArrAcc:
                    NatExpr.NatArrAcc natArrAcc = (NatExpr.NatArrAcc)natExpr;
                    NatExpr item17 = natArrAcc.item2;
                    ArrExpr item18 = natArrAcc.item1;
                    // The array expression's result comes first, then the index's, which is itself
                    // a natural expression folded by foldNatExpr.
                    return FSharpFunc<NatExpr, FSharpList<a>>.InvokeFast<a>(f.NatFold, NatExpr.NewNatArrAcc(item18, item17), FSharpList<a>.Cons(Utils.foldArrExpr<a>(f, item18), FSharpList<a>.Cons(Utils.foldNatExpr<a>(f, item17), FSharpList<a>.Empty)));
                case NatExpr.Tags.NatTupAcc:
                    NatExpr.NatTupAcc natTupAcc = (NatExpr.NatTupAcc)natExpr;
                    TupExpr item19 = natTupAcc.item1;
                    // Only the tuple expression is folded; item2 is copied into the rebuilt node
                    // and never traversed.
                    return FSharpFunc<NatExpr, FSharpList<a>>.InvokeFast<a>(f.NatFold, NatExpr.NewNatTupAcc(item19, natTupAcc.item2), FSharpList<a>.Cons(Utils.foldTupExpr<a>(f, item19), FSharpList<a>.Empty));
            }
            // Any tag not handled by the switch is taken to be a variable; the cast throws
            // InvalidCastException if the node is of some other case.
            NatExpr.NatVar natVar = (NatExpr.NatVar)natExpr;
            QName item20 = natVar.item1;
            FSharpOption<FSharpList<bool>> item21 = natVar.item2;
            // Variables are leaves: the name and optional bool list are copied into the new node,
            // and the child list is empty.
            return FSharpFunc<NatExpr, FSharpList<a>>.InvokeFast<a>(f.NatFold, NatExpr.NewNatVar(item20, item21), FSharpList<a>.Empty);
        }

        /// <summary>
        /// Mirrors foldNatExpr for integer expressions and returns f.IntFold's result for the node
        /// after folding its children. Natural-number operands are handed to foldNatExpr, so the
        /// two methods recurse into each other.
        /// </summary>
        internal static a foldIntExpr<a>(Utils.BasicExprFolding<a> f, IntExpr intExpr)
        {
            switch (intExpr.Tag)
            {
                case IntExpr.Tags.IntConst:
                    // Leaf case: the constant is rebuilt and the fold gets an empty child-result
                    // list.
                    return FSharpFunc<IntExpr, FSharpList<a>>.InvokeFast<a>(f.IntFold, IntExpr.NewIntConst(((IntExpr.IntConst)intExpr).item), FSharpList<a>.Empty);

                case IntExpr.Tags.IntOfNat:
                    IntExpr.IntOfNat intOfNat = (IntExpr.IntOfNat)intExpr;
                    NatExpr item = intOfNat.item;
                    // The natural operand is folded with foldNatExpr, so f.NatFold runs over its
                    // whole subtree before f.IntFold sees this node.
                    return FSharpFunc<IntExpr, FSharpList<a>>.InvokeFast<a>(f.IntFold, IntExpr.NewIntOfNat(item), FSharpList<a>.Cons(Utils.foldNatExpr<a>(f, item), FSharpList<a>.Empty));
                case IntExpr.Tags.IntOfBtv:
                    IntExpr.IntOfBtv intOfBtv = (IntExpr.IntOfBtv)intExpr;
                    BtvExpr item2 = intOfBtv.item;
                    return FSharpFunc<IntExpr, FSharpList<a>>.InvokeFast<a>(f.IntFold, IntExpr.NewIntOfBtv(item2), FSharpList<a>.Cons(Utils.foldBtvExpr<a>(f, item2), FSharpList<a>.Empty));
                case IntExpr.Tags.IntSat:
                    IntExpr.IntSat intSat = (IntExpr.IntSat)intExpr;
                    IntExpr item3 = intSat.item2;
                    // As with NatSat, item1 is not traversed; only the inner integer expression
                    // contributes a result.
                    return FSharpFunc<IntExpr, FSharpList<a>>.InvokeFast<a>(f.IntFold, IntExpr.NewIntSat(intSat.item1, item3), FSharpList<a>.Cons(Utils.foldIntExpr<a>(f, item3), FSharpList<a>.Empty));
                case IntExpr.Tags.IntAdd:
                    IntExpr.IntAdd intAdd = (IntExpr.IntAdd)intExpr;
                    IntExpr item4 = intAdd.item2;
                    // Left operand's result precedes the right's here and in the IntSub, IntMul,
                    // IntDiv and IntMod cases below.
                    return FSharpFunc<IntExpr, FSharpList<a>>.InvokeFast<a>(f.IntFold, IntExpr.NewIntAdd(intAdd.item1, item4), FSharpList<a>.Cons(Utils.foldIntExpr<a>(f, intAdd.item1), FSharpList<a>.Cons(Utils.foldIntExpr<a>(f, item4), FSharpList<a>.Empty)));
                case IntExpr.Tags.IntSub:
                    IntExpr.IntSub intSub = (IntExpr.IntSub)intExpr;
                    IntExpr item5 = intSub.item2;
                    return FSharpFunc<IntExpr, FSharpList<a>>.InvokeFast<a>(f.IntFold, IntExpr.NewIntSub(intSub.item1, item5), FSharpList<a>.Cons(Utils.foldIntExpr<a>(f, intSub.item1), FSharpList<a>.Cons(Utils.foldIntExpr<a>(f, item5), FSharpList<a>.Empty)));
                case IntExpr.Tags.IntMul:
                    IntExpr.IntMul intMul = (IntExpr.IntMul)intExpr;
                    IntExpr item6 = intMul.item2;
                    return FSharpFunc<IntExpr, FSharpList<a>>.InvokeFast<a>(f.IntFold, IntExpr.NewIntMul(intMul.item1, item6), FSharpList<a>.Cons(Utils.foldIntExpr<a>(f, intMul.item1), FSharpList<a>.Cons(Utils.foldIntExpr<a>(f, item6), FSharpList<a>.Empty)));
                case IntExpr.Tags.IntDiv:
                    IntExpr.IntDiv intDiv = (IntExpr.IntDiv)intExpr;
                    IntExpr item7 = intDiv.item2;
                    return FSharpFunc<IntExpr, FSharpList<a>>.InvokeFast<a>(f.IntFold, IntExpr.NewIntDiv(intDiv.item1, item7), FSharpList<a>.Cons(Utils.foldIntExpr<a>(f, intDiv.item1), FSharpList<a>.Cons(Utils.foldIntExpr<a>(f, item7), FSharpList<a>.Empty)));
                case IntExpr.Tags.IntMod:
                    IntExpr.IntMod intMod = (IntExpr.IntMod)intExpr;
                    IntExpr item8 = intMod.item2;
                    return FSharpFunc<IntExpr, FSharpList<a>>.InvokeFast<a>(f.IntFold, IntExpr.NewIntMod(intMod.item1, item8), FSharpList<a>.Cons(Utils.foldIntExpr<a>(f, intMod.item1), FSharpList<a>.Cons(Utils.foldIntExpr<a>(f, item8), FSharpList<a>.Empty)));
                case IntExpr.Tags.IntIte:
                    IntExpr.IntIte intIte = (IntExpr.IntIte)intExpr;
                    IntExpr item9 = intIte.item3;
                    BoolExpr item10 = intIte.item1;
                    // Same condition, then-branch, else-branch ordering as NatIte.
                    return FSharpFunc<IntExpr, FSharpList<a>>.InvokeFast<a>(f.IntFold, IntExpr.NewIntIte(item10, intIte.item2, item9), FSharpList<a>.Cons(Utils.foldBoolExpr<a>(f, item10), FSharpList<a>.Cons(Utils.foldIntExpr<a>(f, intIte.item2), FSharpList<a>.Cons(Utils.foldIntExpr<a>(f, item9), FSharpList<a>.Empty))));
                case IntExpr.Tags.IntCase:
                    IntExpr.IntCase intCase = (IntExpr.IntCase)intExpr;
                    IntExpr item11 = intCase.item2;
                    Microsoft.FSharp.Collections.FSharpList<Tuple<BoolExpr, IntExpr>> item12 = intCase.item1;
                    // IntCaseFolder maps each pair to its list of results, and the lists are
                    // joined in case order.
                    Microsoft.FSharp.Collections.FSharpList<a> item13 = ListModule.Concat<a>(ListModule.Map<Tuple<BoolExpr,IntExpr>, FSharpList<a>>(new Utils.IntCaseFolder<a>(f), item12));
                    // The default's result again comes first, before every case result.
                    return FSharpFunc<IntExpr, FSharpList<a>>.InvokeFast<a>(f.IntFold, IntExpr.NewIntCase(item12, item11), FSharpList<a>.Cons(Utils.foldIntExpr<a>(f, item11), item13));
                case IntExpr.Tags.IntNext:
                    IntExpr.IntNext intNext = (IntExpr.IntNext)intExpr;
                    IntExpr item14 = intNext.item;
                    // IntNext and IntCont below each fold their single operand into a one-element
                    // list.
                    return FSharpFunc<IntExpr, FSharpList<a>>.InvokeFast<a>(f.IntFold, IntExpr.NewIntNext(item14), FSharpList<a>.Cons(Utils.foldIntExpr<a>(f, item14), FSharpList<a>.Empty));
                case IntExpr.Tags.IntCont:
                    IntExpr.IntCont intCont = (IntExpr.IntCont)intExpr;
                    IntExpr item15 = intCont.item;
                    return FSharpFunc<IntExpr, FSharpList<a>>.InvokeFast<a>(f.IntFold, IntExpr.NewIntCont(item15), FSharpList<a>.Cons(Utils.foldIntExpr<a>(f, item15), FSharpList<a>.Empty));
                case IntExpr.Tags.IntArrAcc:
                    IntExpr.IntArrAcc intArrAcc = (IntExpr.IntArrAcc)intExpr;
                    NatExpr item16 = intArrAcc.item2;
                    ArrExpr item17 = intArrAcc.item1;
                    // The index is a NatExpr, so it goes through foldNatExpr, and its result
                    // follows the array's.
                    return FSharpFunc<IntExpr, FSharpList<a>>.InvokeFast<a>(f.IntFold, IntExpr.NewIntArrAcc(item17, item16), FSharpList<a>.Cons(Utils.foldArrExpr<a>(f, item17), FSharpList<a>.Cons(Utils.foldNatExpr<a>(f, item16), FSharpList<a>.Empty)));
                case IntExpr.Tags.IntTupAcc:
                    IntExpr.IntTupAcc intTupAcc = (IntExpr.IntTupAcc)intExpr;
                    TupExpr item18 = intTupAcc.item1;
                    // item2 is kept in the rebuilt node but not folded.
                    return FSharpFunc<IntExpr, FSharpList<a>>.InvokeFast<a>(f.IntFold, IntExpr.NewIntTupAcc(item18, intTupAcc.item2), FSharpList<a>.Cons(Utils.foldTupExpr<a>(f, item18), FSharpList<a>.Empty));
            }
            // Unhandled tags fall back to the variable case, with the same cast rule as in
            // foldNatExpr.
            IntExpr.IntVar intVar = (IntExpr.IntVar)intExpr;
            QName item19 = intVar.item1;
            FSharpOption<Microsoft.FSharp.Collections.FSharpList<bool>> item20 = intVar.item2;
            // Leaf: the fold gets the rebuilt variable and no child results.
            return FSharpFunc<IntExpr, FSharpList<a>>.InvokeFast<a>(f.IntFold, IntExpr.NewIntVar(item19, item20), FSharpList<a>.Empty);
        }
    }
}
