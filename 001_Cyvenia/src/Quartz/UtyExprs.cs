/*
 * Orders two values of the UtyExpr union by switching on the first argument's Tag, casting both
 * arguments to that case, and comparing their payloads with F# structural comparison through
 * LanguagePrimitives.GenericComparer. Cases that carry a tuple are ordered field by field and stop
 * at the first non-zero result. Cases with one payload make a single CompareTo call. Real
 * constants are compared directly as doubles, with a fallback to generic comparison when none of
 * <, > and == holds. Tags are never compared against each other, so both values are expected to
 * carry the same tag, and any tag without a branch yields 0.
 */
using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using static Cyvenia.Core.Names;
using static Cyvenia.Core.Specifications;
using static Cyvenia.Core.Types;

namespace Cyvenia.Quartz
{
    [CompilationMapping(SourceConstructFlags.Module)]
    public static partial class UtyExprs
    {
        /// <summary>
        /// Returns a negative, zero or positive int that orders _this against obj when both are the
        /// same UtyExpr case. Only the sign carries meaning. Every branch except the UtyRealConst
        /// one and the default returns a nested CompareTo result unchanged, so a caller must not
        /// count on exactly -1 or 1. obj is cast to the case chosen by _this.Tag, so an obj of
        /// another case makes the cast throw InvalidCastException instead of giving a sign.
        /// Comparing a UtyNeg with a UtyAbs, for example, fails at the cast, so ordering across
        /// different tags has to be settled before this method is called.
        /// </summary>
        internal static int CompareExprs(UtyExprs.UtyExpr _this, UtyExprs.UtyExpr obj, Unit unitVar)
        {
            // Dispatch rests on _this.Tag alone, and the numbers 5 to 88 match the case names in
            // the trailing comments. F# numbers union cases in declaration order, so inserting or
            // reordering cases shifts these tags and sends values into the wrong cast.
            switch (_this.Tag)
            {
                case 5: //UtyBtvConst
                    // The (object) cast boxes the argument because the payload's CompareTo
                    // overload takes an object together with an IComparer. Passing GenericComparer
                    // means whatever the payload holds is compared with the same structural
                    // comparer all the way down.
                    return ((UtyExprs.UtyExpr.UtyBtvConst)_this).item.CompareTo((object)((UtyExprs.UtyExpr.UtyBtvConst)obj).item, LanguagePrimitives.GenericComparer);
                case 6: //UtyNatConst
                    // A UtyNatConst pair is ordered by its payload alone. Two values whose
                    // payloads compare equal return 0, and any sorted collection built on this
                    // ordering treats them as the same element.
                    return ((UtyExprs.UtyExpr.UtyNatConst)_this).item.CompareTo((object)((UtyExprs.UtyExpr.UtyNatConst)obj).item, LanguagePrimitives.GenericComparer);
                case 7: //UtyIntConst
                    // UtyIntConst follows the same single-payload rule. If _this's payload sorts
                    // before obj's the result is negative, if after it is positive, and equal
                    // payloads give 0.
                    return ((UtyExprs.UtyExpr.UtyIntConst)_this).item.CompareTo((object)((UtyExprs.UtyExpr.UtyIntConst)obj).item, LanguagePrimitives.GenericComparer);
                case 8: //UtyRealConst
                {
                    // Both payloads are plain doubles, so this branch compares them with operators
                    // instead of calling CompareTo on a boxed value.
                    double left = ((UtyExprs.UtyExpr.UtyRealConst)_this).item;
                    double right = ((UtyExprs.UtyExpr.UtyRealConst)obj).item;
                    // Worked values: left 1.5 and right 2.0 give -1, left 2.0 and right 1.5 give
                    // 1. Left 0.0 against right -0.0 passes the == test and gives 0, because the
                    // two zeros are equal as doubles.
                    if (left < right)
                        return -1;
                    if (left > right)
                        return 1;
                    if (left == right)
                        return 0;
                    // Reached only when none of the three tests held, which for doubles means at
                    // least one side is NaN, for example left NaN and right 1.0. The pair then
                    // goes to F# generic comparison with GenericComparer instead of getting a
                    // fixed sign in this branch.
                    return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<double>(LanguagePrimitives.GenericComparer, left, right);
                }
                case 9: //UtyVar
                    // UtyVar compares one payload, so two UtyVar values are equal in this ordering
                    // exactly when their payloads compare equal under GenericComparer.
                    return ((UtyExprs.UtyExpr.UtyVar)_this).item.CompareTo((object)((UtyExprs.UtyExpr.UtyVar)obj).item, LanguagePrimitives.GenericComparer);
                case 10: //UtyNeg
                    // UtyNeg wraps a single payload, and the comparer passed here is the one used
                    // on everything nested inside it. A difference deep inside the payload
                    // therefore still decides the sign.
                    return ((UtyExprs.UtyExpr.UtyNeg)_this).item.CompareTo((object)((UtyExprs.UtyExpr.UtyNeg)obj).item, LanguagePrimitives.GenericComparer);
                case 11: //UtyConj
                {
                    // The UtyConj payload is a tuple, and left and right are the tuples from _this
                    // and obj respectively.
                    var left = ((UtyExprs.UtyExpr.UtyConj)_this).item;
                    var right = ((UtyExprs.UtyExpr.UtyConj)obj).item;
                    // Item1 is always consulted first. With tuples (a, b) and (c, d) where a sorts
                    // before c, the negative Item1 result is returned and b and d are never
                    // compared.
                    int result = left.Item1.CompareTo((object)right.Item1, LanguagePrimitives.GenericComparer);
                    // Only a zero from Item1 lets the comparison reach Item2, and this early
                    // return is what makes the order lexicographic.
                    if (result != 0)
                        return result;
                    // With equal first fields, as in (a, b) against (a, c), the Item2 result is
                    // returned unchanged. The whole comparison is 0 only when both fields compare
                    // equal.
                    return left.Item2.CompareTo((object)right.Item2, LanguagePrimitives.GenericComparer);
                }
                case 12: //UtyDisj
                {
                    var left = ((UtyExprs.UtyExpr.UtyDisj)_this).item;
                    var right = ((UtyExprs.UtyExpr.UtyDisj)obj).item;
                    // UtyDisj uses the same two-step order, so (p, q) and (q, p) compare equal
                    // only if p and q themselves compare equal, since Item1 differs otherwise.
                    int result = left.Item1.CompareTo((object)right.Item1, LanguagePrimitives.GenericComparer);
                    if (result != 0)
                        return result;
                    return left.Item2.CompareTo((object)right.Item2, LanguagePrimitives.GenericComparer);
                }
                case 13: //UtyImpl
                {
                    var left = ((UtyExprs.UtyExpr.UtyImpl)_this).item;
                    var right = ((UtyExprs.UtyExpr.UtyImpl)obj).item;
                    // For UtyImpl, a difference only in the second field, as in (p, q) against (p,
                    // r), shows up only after Item1 has returned 0.
                    int result = left.Item1.CompareTo((object)right.Item1, LanguagePrimitives.GenericComparer);
                    if (result != 0)
                        return result;
                    return left.Item2.CompareTo((object)right.Item2, LanguagePrimitives.GenericComparer);
                }
                case 14: //UtyEqv
                {
                    var left = ((UtyExprs.UtyExpr.UtyEqv)_this).item;
                    var right = ((UtyExprs.UtyExpr.UtyEqv)obj).item;
                    // Each two-field branch repeats the same cast, Item1 test and Item2
                    // fallthrough on its own. Changing the field order in one branch does not
                    // change any other branch.
                    int result = left.Item1.CompareTo((object)right.Item1, LanguagePrimitives.GenericComparer);
                    if (result != 0)
                        return result;
                    return left.Item2.CompareTo((object)right.Item2, LanguagePrimitives.GenericComparer);
                }
                case 15: //UtyEqu
                {
                    var left = ((UtyExprs.UtyExpr.UtyEqu)_this).item;
                    var right = ((UtyExprs.UtyExpr.UtyEqu)obj).item;
                    // For UtyEqu, if Item1 returns -1 the method returns -1 at once, even when
                    // Item2 would have returned 1.
                    int result = left.Item1.CompareTo((object)right.Item1, LanguagePrimitives.GenericComparer);
                    if (result != 0)
                        return result;
                    return left.Item2.CompareTo((object)right.Item2, LanguagePrimitives.GenericComparer);
                }
                case 16: //UtyLes
                {
                    var left = ((UtyExprs.UtyExpr.UtyLes)_this).item;
                    var right = ((UtyExprs.UtyExpr.UtyLes)obj).item;
                    // UtyLes is ordered by its first field before its second. Two UtyLes values
                    // that share Item1 are ordered entirely by Item2.
                    int result = left.Item1.CompareTo((object)right.Item1, LanguagePrimitives.GenericComparer);
                    if (result != 0)
                        return result;
                    return left.Item2.CompareTo((object)right.Item2, LanguagePrimitives.GenericComparer);
                }
                case 17: //UtyLeq
                {
                    var left = ((UtyExprs.UtyExpr.UtyLeq)_this).item;
                    var right = ((UtyExprs.UtyExpr.UtyLeq)obj).item;
                    // UtyLeq has the same shape as UtyLes, but it has its own tag and branch, so a
                    // UtyLeq is never compared with a UtyLes here.
                    int result = left.Item1.CompareTo((object)right.Item1, LanguagePrimitives.GenericComparer);
                    if (result != 0)
                        return result;
                    return left.Item2.CompareTo((object)right.Item2, LanguagePrimitives.GenericComparer);
                }
                case 18: //UtyAdd
                {
                    var left = ((UtyExprs.UtyExpr.UtyAdd)_this).item;
                    var right = ((UtyExprs.UtyExpr.UtyAdd)obj).item;
                    // UtyAdd compares its fields in stored order and does not treat them as
                    // interchangeable. (x, y) and (y, x) differ whenever x and y differ.
                    int result = left.Item1.CompareTo((object)right.Item1, LanguagePrimitives.GenericComparer);
                    if (result != 0)
                        return result;
                    return left.Item2.CompareTo((object)right.Item2, LanguagePrimitives.GenericComparer);
                }
                case 19: //UtySub
                {
                    var left = ((UtyExprs.UtyExpr.UtySub)_this).item;
                    var right = ((UtyExprs.UtyExpr.UtySub)obj).item;
                    // UtySub behaves the same way: a non-zero Item1 result, positive or negative,
                    // is passed back as is.
                    int result = left.Item1.CompareTo((object)right.Item1, LanguagePrimitives.GenericComparer);
                    if (result != 0)
                        return result;
                    return left.Item2.CompareTo((object)right.Item2, LanguagePrimitives.GenericComparer);
                }
                case 20: //UtyMul
                {
                    var left = ((UtyExprs.UtyExpr.UtyMul)_this).item;
                    var right = ((UtyExprs.UtyExpr.UtyMul)obj).item;
                    // UtyMul is ordered lexicographically by Item1 and then Item2, like the other
                    // binary cases.
                    int result = left.Item1.CompareTo((object)right.Item1, LanguagePrimitives.GenericComparer);
                    if (result != 0)
                        return result;
                    return left.Item2.CompareTo((object)right.Item2, LanguagePrimitives.GenericComparer);
                }
                case 21: //UtyDiv
                {
                    var left = ((UtyExprs.UtyExpr.UtyDiv)_this).item;
                    var right = ((UtyExprs.UtyExpr.UtyDiv)obj).item;
                    // UtyDiv's first field decides unless it compares equal. Only then does the
                    // second field's result become the answer.
                    int result = left.Item1.CompareTo((object)right.Item1, LanguagePrimitives.GenericComparer);
                    if (result != 0)
                        return result;
                    return left.Item2.CompareTo((object)right.Item2, LanguagePrimitives.GenericComparer);
                }
                case 22: //UtyMod
                {
                    var left = ((UtyExprs.UtyExpr.UtyMod)_this).item;
                    var right = ((UtyExprs.UtyExpr.UtyMod)obj).item;
                    // UtyMod follows the same Item1-then-Item2 order. If Item1 returns 0 and Item2
                    // returns a positive value, the method returns that positive value.
                    int result = left.Item1.CompareTo((object)right.Item1, LanguagePrimitives.GenericComparer);
                    if (result != 0)
                        return result;
                    return left.Item2.CompareTo((object)right.Item2, LanguagePrimitives.GenericComparer);
                }
                case 23: //UtyAbs
                    // UtyAbs has one payload and needs no tie-breaking step: its single CompareTo
                    // call is the whole answer.
                    return ((UtyExprs.UtyExpr.UtyAbs)_this).item.CompareTo((object)((UtyExprs.UtyExpr.UtyAbs)obj).item, LanguagePrimitives.GenericComparer);
                case 24: //UtySat
                {
                    var left = ((UtyExprs.UtyExpr.UtySat)_this).item;
                    var right = ((UtyExprs.UtyExpr.UtySat)obj).item;
                    // UtySat is a two-field tuple case. Its first field must compare equal before
                    // its second field is examined.
                    int result = left.Item1.CompareTo((object)right.Item1, LanguagePrimitives.GenericComparer);
                    if (result != 0)
                        return result;
                    return left.Item2.CompareTo((object)right.Item2, LanguagePrimitives.GenericComparer);
                }
                case 25: //UtyDrv
                    // UtyDrv, UtySin and UtyCos each make one CompareTo call on their payload, so
                    // equal payloads mean equal values.
                    return ((UtyExprs.UtyExpr.UtyDrv)_this).item.CompareTo((object)((UtyExprs.UtyExpr.UtyDrv)obj).item, LanguagePrimitives.GenericComparer);
                case 26: //UtySin
                    return ((UtyExprs.UtyExpr.UtySin)_this).item.CompareTo((object)((UtyExprs.UtyExpr.UtySin)obj).item, LanguagePrimitives.GenericComparer);
                case 27: //UtyCos
                    return ((UtyExprs.UtyExpr.UtyCos)_this).item.CompareTo((object)((UtyExprs.UtyExpr.UtyCos)obj).item, LanguagePrimitives.GenericComparer);
                case 28: //UtyExp
                {
                    // UtyExp keeps two separate fields, item1 and item2, on the case object
                    // instead of one tuple, so each side is cast again to read them.
                    int result = ((UtyExprs.UtyExpr.UtyExp)_this).item1.CompareTo((object)((UtyExprs.UtyExpr.UtyExp)obj).item1, LanguagePrimitives.GenericComparer);
                    // The separate < 0 and > 0 tests return the same value and together act like
                    // the != 0 test in the tuple branches: any non-zero item1 result decides the
                    // order.
                    if (result < 0)
                        return result;
                    if (result > 0)
                        return result;
                    // Reached only when item1 compares equal, so item2 alone settles the result,
                    // and 0 here means both fields matched.
                    return ((UtyExprs.UtyExpr.UtyExp)_this).item2.CompareTo((object)((UtyExprs.UtyExpr.UtyExp)obj).item2, LanguagePrimitives.GenericComparer);
                }
                case 29: //UtyLog2
                    // UtyLog2 is ordered by its single payload, with no tie-break.
                    return ((UtyExprs.UtyExpr.UtyLog2)_this).item.CompareTo((object)((UtyExprs.UtyExpr.UtyLog2)obj).item, LanguagePrimitives.GenericComparer);
                case 30: //UtyBitOfBtv
                {
                    var left = ((UtyExprs.UtyExpr.UtyBitOfBtv)_this).item;
                    var right = ((UtyExprs.UtyExpr.UtyBitOfBtv)obj).item;
                    // UtyBitOfBtv compares Item1 before Item2. If the first fields differ, the
                    // second fields are never read.
                    int result = left.Item1.CompareTo((object)right.Item1, LanguagePrimitives.GenericComparer);
                    if (result != 0)
                        return result;
                    return left.Item2.CompareTo((object)right.Item2, LanguagePrimitives.GenericComparer);
                }
                case 31: //UtyAppend
                {
                    var left = ((UtyExprs.UtyExpr.UtyAppend)_this).item;
                    var right = ((UtyExprs.UtyExpr.UtyAppend)obj).item;
                    // UtyAppend is ordered by its first part before its second, so appending
                    // different second parts to equal first parts is decided by Item2.
                    int result = left.Item1.CompareTo((object)right.Item1, LanguagePrimitives.GenericComparer);
                    if (result != 0)
                        return result;
                    return left.Item2.CompareTo((object)right.Item2, LanguagePrimitives.GenericComparer);
                }
                case 32: //UtySegment
                {
                    var left = ((UtyExprs.UtyExpr.UtySegment)_this).item;
                    var right = ((UtyExprs.UtyExpr.UtySegment)obj).item;
                    // UtySegment carries three fields, compared in order. Item2 is reached only
                    // when Item1 returns 0, and Item3 only when both earlier results are 0.
                    int result = left.Item1.CompareTo((object)right.Item1, LanguagePrimitives.GenericComparer);
                    if (result != 0)
                        return result;
                    // result is reused for the second step. Each check has to run before the next
                    // to keep the ordering lexicographic.
                    result = left.Item2.CompareTo((object)right.Item2, LanguagePrimitives.GenericComparer);
                    if (result != 0)
                        return result;
                    // Worked case: if Item1 and Item2 both return 0 and Item3 returns 2, the
                    // method returns 2. Only its positive sign matters to callers.
                    return left.Item3.CompareTo((object)right.Item3, LanguagePrimitives.GenericComparer);
                }
                case 33: //UtyReverse
                    // UtyReverse makes a single payload comparison.
                    return ((UtyExprs.UtyExpr.UtyReverse)_this).item.CompareTo((object)((UtyExprs.UtyExpr.UtyReverse)obj).item, LanguagePrimitives.GenericComparer);
                case 34: //UtyReplicate
                {
                    var left = ((UtyExprs.UtyExpr.UtyReplicate)_this).item;
                    var right = ((UtyExprs.UtyExpr.UtyReplicate)obj).item;
                    // UtyReplicate orders Item1 before Item2 with the usual zero-then-fallthrough
                    // step.
                    int result = left.Item1.CompareTo((object)right.Item1, LanguagePrimitives.GenericComparer);
                    if (result != 0)
                        return result;
                    return left.Item2.CompareTo((object)right.Item2, LanguagePrimitives.GenericComparer);
                }
                case 35: //UtyArrAcc
                {
                    var left = ((UtyExprs.UtyExpr.UtyArrAcc)_this).item;
                    var right = ((UtyExprs.UtyExpr.UtyArrAcc)obj).item;
                    // UtyArrAcc compares its first field first. Two accesses that agree there are
                    // ordered by the second field.
                    int result = left.Item1.CompareTo((object)right.Item1, LanguagePrimitives.GenericComparer);
                    if (result != 0)
                        return result;
                    return left.Item2.CompareTo((object)right.Item2, LanguagePrimitives.GenericComparer);
                }
                case 36: //UtyTupAcc
                {
                    var left = ((UtyExprs.UtyExpr.UtyTupAcc)_this).item;
                    var right = ((UtyExprs.UtyExpr.UtyTupAcc)obj).item;
                    // UtyTupAcc has the same two-field shape as UtyArrAcc, with its own tag and
                    // branch.
                    int result = left.Item1.CompareTo((object)right.Item1, LanguagePrimitives.GenericComparer);
                    if (result != 0)
                        return result;
                    return left.Item2.CompareTo((object)right.Item2, LanguagePrimitives.GenericComparer);
                }
                case 37: //UtyArr
                    // UtyArr and UtyTup each compare one payload, so any difference inside the
                    // payload is found by that single GenericComparer call.
                    return ((UtyExprs.UtyExpr.UtyArr)_this).item.CompareTo((object)((UtyExprs.UtyExpr.UtyArr)obj).item, LanguagePrimitives.GenericComparer);
                case 38: //UtyTup
                    return ((UtyExprs.UtyExpr.UtyTup)_this).item.CompareTo((object)((UtyExprs.UtyExpr.UtyTup)obj).item, LanguagePrimitives.GenericComparer);
                case 39: //UtyPresent
                    // UtyPresent and UtyCont are single-payload cases ordered only by their item.
                    return ((UtyExprs.UtyExpr.UtyPresent)_this).item.CompareTo((object)((UtyExprs.UtyExpr.UtyPresent)obj).item, LanguagePrimitives.GenericComparer);
                case 40: //UtyCont
                    return ((UtyExprs.UtyExpr.UtyCont)_this).item.CompareTo((object)((UtyExprs.UtyExpr.UtyCont)obj).item, LanguagePrimitives.GenericComparer);
                case 41: //UtyITE
                {
                    var left = ((UtyExprs.UtyExpr.UtyITE)_this).item;
                    var right = ((UtyExprs.UtyExpr.UtyITE)obj).item;
                    // UtyITE compares three fields, and the first one dominates. Two UtyITE values
                    // that differ in Item1 are ordered by it regardless of Item2 and Item3.
                    int result = left.Item1.CompareTo((object)right.Item1, LanguagePrimitives.GenericComparer);
                    if (result != 0)
                        return result;
                    result = left.Item2.CompareTo((object)right.Item2, LanguagePrimitives.GenericComparer);
                    if (result != 0)
                        return result;
                    // Item3 decides only after both Item1 and Item2 have returned 0.
                    return left.Item3.CompareTo((object)right.Item3, LanguagePrimitives.GenericComparer);
                }
                case 42: //UtyApply
                {
                    var left = ((UtyExprs.UtyExpr.UtyApply)_this).item;
                    var right = ((UtyExprs.UtyExpr.UtyApply)obj).item;
                    // UtyApply orders by Item1 before Item2, so values that differ in Item1 never
                    // reach the Item2 comparison.
                    int result = left.Item1.CompareTo((object)right.Item1, LanguagePrimitives.GenericComparer);
                    if (result != 0)
                        return result;
                    return left.Item2.CompareTo((object)right.Item2, LanguagePrimitives.GenericComparer);
                }
                case 43: //UtyBool2Btv
                    // UtyBool2Btv is a single-payload case.
                    return ((UtyExprs.UtyExpr.UtyBool2Btv)_this).item.CompareTo((object)((UtyExprs.UtyExpr.UtyBool2Btv)obj).item, LanguagePrimitives.GenericComparer);
                case 44: //UtyNat2Btv
                {
                    var left = ((UtyExprs.UtyExpr.UtyNat2Btv)_this).item;
                    var right = ((UtyExprs.UtyExpr.UtyNat2Btv)obj).item;
                    // UtyNat2Btv and UtyInt2Btv are two-field cases. Their second field breaks
                    // ties only when the first compares equal.
                    int result = left.Item1.CompareTo((object)right.Item1, LanguagePrimitives.GenericComparer);
                    if (result != 0)
                        return result;
                    return left.Item2.CompareTo((object)right.Item2, LanguagePrimitives.GenericComparer);
                }
                case 45: //UtyInt2Btv
                {
                    var left = ((UtyExprs.UtyExpr.UtyInt2Btv)_this).item;
                    var right = ((UtyExprs.UtyExpr.UtyInt2Btv)obj).item;
                    int result = left.Item1.CompareTo((object)right.Item1, LanguagePrimitives.GenericComparer);
                    if (result != 0)
                        return result;
                    return left.Item2.CompareTo((object)right.Item2, LanguagePrimitives.GenericComparer);
                }
                case 46: //UtyArr2Btv
                    // The conversion cases from UtyArr2Btv to UtyInt2Real each make one payload
                    // comparison, and each returns that result unchanged.
                    return ((UtyExprs.UtyExpr.UtyArr2Btv)_this).item.CompareTo((object)((UtyExprs.UtyExpr.UtyArr2Btv)obj).item, LanguagePrimitives.GenericComparer);
                case 47: //UtyTup2Btv
                    return ((UtyExprs.UtyExpr.UtyTup2Btv)_this).item.CompareTo((object)((UtyExprs.UtyExpr.UtyTup2Btv)obj).item, LanguagePrimitives.GenericComparer);
                case 48: //UtyBtv2Nat
                    return ((UtyExprs.UtyExpr.UtyBtv2Nat)_this).item.CompareTo((object)((UtyExprs.UtyExpr.UtyBtv2Nat)obj).item, LanguagePrimitives.GenericComparer);
                case 49: //UtyBtv2Int
                    return ((UtyExprs.UtyExpr.UtyBtv2Int)_this).item.CompareTo((object)((UtyExprs.UtyExpr.UtyBtv2Int)obj).item, LanguagePrimitives.GenericComparer);
                case 50: //UtyNat2Int
                    return ((UtyExprs.UtyExpr.UtyNat2Int)_this).item.CompareTo((object)((UtyExprs.UtyExpr.UtyNat2Int)obj).item, LanguagePrimitives.GenericComparer);
                case 51: //UtyNat2Real
                    return ((UtyExprs.UtyExpr.UtyNat2Real)_this).item.CompareTo((object)((UtyExprs.UtyExpr.UtyNat2Real)obj).item, LanguagePrimitives.GenericComparer);
                case 52: //UtyInt2Real
                    return ((UtyExprs.UtyExpr.UtyInt2Real)_this).item.CompareTo((object)((UtyExprs.UtyExpr.UtyInt2Real)obj).item, LanguagePrimitives.GenericComparer);
                case 53: //UtyExists
                {
                    var left = ((UtyExprs.UtyExpr.UtyExists)_this).item;
                    var right = ((UtyExprs.UtyExpr.UtyExists)obj).item;
                    // UtyExists is a three-field case. Item1 outranks Item2, which outranks Item3.
                    int result = left.Item1.CompareTo((object)right.Item1, LanguagePrimitives.GenericComparer);
                    if (result != 0)
                        return result;
                    result = left.Item2.CompareTo((object)right.Item2, LanguagePrimitives.GenericComparer);
                    if (result != 0)
                        return result;
                    return left.Item3.CompareTo((object)right.Item3, LanguagePrimitives.GenericComparer);
                }
                case 54: //UtyForall
                {
                    var left = ((UtyExprs.UtyExpr.UtyForall)_this).item;
                    var right = ((UtyExprs.UtyExpr.UtyForall)obj).item;
                    // UtyForall uses the same three-step order as UtyExists, but the two never
                    // meet in one comparison because their tags differ.
                    int result = left.Item1.CompareTo((object)right.Item1, LanguagePrimitives.GenericComparer);
                    if (result != 0)
                        return result;
                    result = left.Item2.CompareTo((object)right.Item2, LanguagePrimitives.GenericComparer);
                    if (result != 0)
                        return result;
                    return left.Item3.CompareTo((object)right.Item3, LanguagePrimitives.GenericComparer);
                }
                case 55: //UtyAny
                {
                    var left = ((UtyExprs.UtyExpr.UtyAny)_this).item;
                    var right = ((UtyExprs.UtyExpr.UtyAny)obj).item;
                    // UtyAny is ordered by three fields in sequence. Equal first and second fields
                    // leave Item3 to decide.
                    int result = left.Item1.CompareTo((object)right.Item1, LanguagePrimitives.GenericComparer);
                    if (result != 0)
                        return result;
                    result = left.Item2.CompareTo((object)right.Item2, LanguagePrimitives.GenericComparer);
                    if (result != 0)
                        return result;
                    return left.Item3.CompareTo((object)right.Item3, LanguagePrimitives.GenericComparer);
                }
                case 56: //UtySizeOf
                    // UtySizeOf makes a single payload comparison.
                    return ((UtyExprs.UtyExpr.UtySizeOf)_this).item.CompareTo((object)((UtyExprs.UtyExpr.UtySizeOf)obj).item, LanguagePrimitives.GenericComparer);
                case 57: //UtyListConj
                {
                    var left = ((UtyExprs.UtyExpr.UtyListConj)_this).item;
                    var right = ((UtyExprs.UtyExpr.UtyListConj)obj).item;
                    // UtyListConj carries four fields. If Item2 differs, Item3 and Item4 are never
                    // compared.
                    int result = left.Item1.CompareTo((object)right.Item1, LanguagePrimitives.GenericComparer);
                    if (result != 0)
                        return result;
                    result = left.Item2.CompareTo((object)right.Item2, LanguagePrimitives.GenericComparer);
                    if (result != 0)
                        return result;
                    result = left.Item3.CompareTo((object)right.Item3, LanguagePrimitives.GenericComparer);
                    if (result != 0)
                        return result;
                    // Item4 decides only when the first three fields all returned 0, and 0 here
                    // means all four matched.
                    return left.Item4.CompareTo((object)right.Item4, LanguagePrimitives.GenericComparer);
                }
                case 58: //UtyListDisj
                {
                    var left = ((UtyExprs.UtyExpr.UtyListDisj)_this).item;
                    var right = ((UtyExprs.UtyExpr.UtyListDisj)obj).item;
                    // UtyListDisj uses the same four-step lexicographic order as UtyListConj.
                    int result = left.Item1.CompareTo((object)right.Item1, LanguagePrimitives.GenericComparer);
                    if (result != 0)
                        return result;
                    result = left.Item2.CompareTo((object)right.Item2, LanguagePrimitives.GenericComparer);
                    if (result != 0)
                        return result;
                    result = left.Item3.CompareTo((object)right.Item3, LanguagePrimitives.GenericComparer);
                    if (result != 0)
                        return result;
                    return left.Item4.CompareTo((object)right.Item4, LanguagePrimitives.GenericComparer);
                }
                case 59: //UtyListSum
                {
                    var left = ((UtyExprs.UtyExpr.UtyListSum)_this).item;
                    var right = ((UtyExprs.UtyExpr.UtyListSum)obj).item;
                    // UtyListSum follows the same four-field order. Its Item1 result, if non-zero,
                    // ends the comparison at once.
                    int result = left.Item1.CompareTo((object)right.Item1, LanguagePrimitives.GenericComparer);
                    if (result != 0)
                        return result;
                    result = left.Item2.CompareTo((object)right.Item2, LanguagePrimitives.GenericComparer);
                    if (result != 0)
                        return result;
                    result = left.Item3.CompareTo((object)right.Item3, LanguagePrimitives.GenericComparer);
                    if (result != 0)
                        return result;
                    return left.Item4.CompareTo((object)right.Item4, LanguagePrimitives.GenericComparer);
                }
                case 60: //UtyNext
                    // UtyNext, UtyAlways and UtyEventual each compare one payload.
                    return ((UtyExprs.UtyExpr.UtyNext)_this).item.CompareTo((object)((UtyExprs.UtyExpr.UtyNext)obj).item, LanguagePrimitives.GenericComparer);
                case 61: //UtyAlways
                    return ((UtyExprs.UtyExpr.UtyAlways)_this).item.CompareTo((object)((UtyExprs.UtyExpr.UtyAlways)obj).item, LanguagePrimitives.GenericComparer);
                case 62: //UtyEventual
                    return ((UtyExprs.UtyExpr.UtyEventual)_this).item.CompareTo((object)((UtyExprs.UtyExpr.UtyEventual)obj).item, LanguagePrimitives.GenericComparer);
                case 63: //UtyStrongUntil
                {
                    var left = ((UtyExprs.UtyExpr.UtyStrongUntil)_this).item;
                    var right = ((UtyExprs.UtyExpr.UtyStrongUntil)obj).item;
                    // UtyStrongUntil orders by Item1 first, so exchanging the two operands usually
                    // changes the result.
                    int result = left.Item1.CompareTo((object)right.Item1, LanguagePrimitives.GenericComparer);
                    if (result != 0)
                        return result;
                    return left.Item2.CompareTo((object)right.Item2, LanguagePrimitives.GenericComparer);
                }
                case 64: //UtyStrongBefore
                {
                    var left = ((UtyExprs.UtyExpr.UtyStrongBefore)_this).item;
                    var right = ((UtyExprs.UtyExpr.UtyStrongBefore)obj).item;
                    // UtyStrongBefore uses the Item1-then-Item2 order.
                    int result = left.Item1.CompareTo((object)right.Item1, LanguagePrimitives.GenericComparer);
                    if (result != 0)
                        return result;
                    return left.Item2.CompareTo((object)right.Item2, LanguagePrimitives.GenericComparer);
                }
                case 65: //UtyStrongWhen
                {
                    var left = ((UtyExprs.UtyExpr.UtyStrongWhen)_this).item;
                    var right = ((UtyExprs.UtyExpr.UtyStrongWhen)obj).item;
                    // UtyStrongWhen has the same two-field order, and it is kept separate from the
                    // weak forms by tag.
                    int result = left.Item1.CompareTo((object)right.Item1, LanguagePrimitives.GenericComparer);
                    if (result != 0)
                        return result;
                    return left.Item2.CompareTo((object)right.Item2, LanguagePrimitives.GenericComparer);
                }
                case 66: //UtyWeakUntil
                {
                    var left = ((UtyExprs.UtyExpr.UtyWeakUntil)_this).item;
                    var right = ((UtyExprs.UtyExpr.UtyWeakUntil)obj).item;
                    // UtyWeakUntil is ordered like UtyStrongUntil but has its own tag, so the two
                    // are never compared with each other here.
                    int result = left.Item1.CompareTo((object)right.Item1, LanguagePrimitives.GenericComparer);
                    if (result != 0)
                        return result;
                    return left.Item2.CompareTo((object)right.Item2, LanguagePrimitives.GenericComparer);
                }
                case 67: //UtyWeakBefore
                {
                    var left = ((UtyExprs.UtyExpr.UtyWeakBefore)_this).item;
                    var right = ((UtyExprs.UtyExpr.UtyWeakBefore)obj).item;
                    // UtyWeakBefore compares Item1, then falls through to Item2 on equality.
                    int result = left.Item1.CompareTo((object)right.Item1, LanguagePrimitives.GenericComparer);
                    if (result != 0)
                        return result;
                    return left.Item2.CompareTo((object)right.Item2, LanguagePrimitives.GenericComparer);
                }
                case 68: //UtyWeakWhen
                {
                    var left = ((UtyExprs.UtyExpr.UtyWeakWhen)_this).item;
                    var right = ((UtyExprs.UtyExpr.UtyWeakWhen)obj).item;
                    // UtyWeakWhen follows the same two-field order as the other When cases.
                    int result = left.Item1.CompareTo((object)right.Item1, LanguagePrimitives.GenericComparer);
                    if (result != 0)
                        return result;
                    return left.Item2.CompareTo((object)right.Item2, LanguagePrimitives.GenericComparer);
                }
                case 69: //UtyPastAlways
                    // The three single-payload past cases, UtyPastAlways, UtyPastEventual and
                    // UtyPastStrongNext, each compare only their item.
                    return ((UtyExprs.UtyExpr.UtyPastAlways)_this).item.CompareTo((object)((UtyExprs.UtyExpr.UtyPastAlways)obj).item, LanguagePrimitives.GenericComparer);
                case 70: //UtyPastEventual
                    return ((UtyExprs.UtyExpr.UtyPastEventual)_this).item.CompareTo((object)((UtyExprs.UtyExpr.UtyPastEventual)obj).item, LanguagePrimitives.GenericComparer);
                case 71: //UtyPastStrongNext
                    return ((UtyExprs.UtyExpr.UtyPastStrongNext)_this).item.CompareTo((object)((UtyExprs.UtyExpr.UtyPastStrongNext)obj).item, LanguagePrimitives.GenericComparer);
                case 72: //UtyPastStrongUntil
                {
                    var left = ((UtyExprs.UtyExpr.UtyPastStrongUntil)_this).item;
                    var right = ((UtyExprs.UtyExpr.UtyPastStrongUntil)obj).item;
                    // UtyPastStrongUntil orders lexicographically over its two fields.
                    int result = left.Item1.CompareTo((object)right.Item1, LanguagePrimitives.GenericComparer);
                    if (result != 0)
                        return result;
                    return left.Item2.CompareTo((object)right.Item2, LanguagePrimitives.GenericComparer);
                }
                case 73: //UtyPastStrongBefore
                {
                    var left = ((UtyExprs.UtyExpr.UtyPastStrongBefore)_this).item;
                    var right = ((UtyExprs.UtyExpr.UtyPastStrongBefore)obj).item;
                    // UtyPastStrongBefore compares Item1 first and returns any non-zero result
                    // directly.
                    int result = left.Item1.CompareTo((object)right.Item1, LanguagePrimitives.GenericComparer);
                    if (result != 0)
                        return result;
                    return left.Item2.CompareTo((object)right.Item2, LanguagePrimitives.GenericComparer);
                }
                case 74: //UtyPastStrongWhen
                {
                    var left = ((UtyExprs.UtyExpr.UtyPastStrongWhen)_this).item;
                    var right = ((UtyExprs.UtyExpr.UtyPastStrongWhen)obj).item;
                    // UtyPastStrongWhen reaches Item2 only when Item1 is equal.
                    int result = left.Item1.CompareTo((object)right.Item1, LanguagePrimitives.GenericComparer);
                    if (result != 0)
                        return result;
                    return left.Item2.CompareTo((object)right.Item2, LanguagePrimitives.GenericComparer);
                }
                case 75: //UtyPastWeakNext
                    // UtyPastWeakNext is a single-payload case, unlike the two-field past cases
                    // around it.
                    return ((UtyExprs.UtyExpr.UtyPastWeakNext)_this).item.CompareTo((object)((UtyExprs.UtyExpr.UtyPastWeakNext)obj).item, LanguagePrimitives.GenericComparer);
                case 76: //UtyPastWeakUntil
                {
                    var left = ((UtyExprs.UtyExpr.UtyPastWeakUntil)_this).item;
                    var right = ((UtyExprs.UtyExpr.UtyPastWeakUntil)obj).item;
                    // UtyPastWeakUntil follows the two-field order.
                    int result = left.Item1.CompareTo((object)right.Item1, LanguagePrimitives.GenericComparer);
                    if (result != 0)
                        return result;
                    return left.Item2.CompareTo((object)right.Item2, LanguagePrimitives.GenericComparer);
                }
                case 77: //UtyPastWeakBefore
                {
                    var left = ((UtyExprs.UtyExpr.UtyPastWeakBefore)_this).item;
                    var right = ((UtyExprs.UtyExpr.UtyPastWeakBefore)obj).item;
                    // UtyPastWeakBefore orders Item1 before Item2.
                    int result = left.Item1.CompareTo((object)right.Item1, LanguagePrimitives.GenericComparer);
                    if (result != 0)
                        return result;
                    return left.Item2.CompareTo((object)right.Item2, LanguagePrimitives.GenericComparer);
                }
                case 78: //UtyPastWeakWhen
                {
                    var left = ((UtyExprs.UtyExpr.UtyPastWeakWhen)_this).item;
                    var right = ((UtyExprs.UtyExpr.UtyPastWeakWhen)obj).item;
                    // UtyPastWeakWhen compares Item1 first and uses Item2 to break ties.
                    int result = left.Item1.CompareTo((object)right.Item1, LanguagePrimitives.GenericComparer);
                    if (result != 0)
                        return result;
                    return left.Item2.CompareTo((object)right.Item2, LanguagePrimitives.GenericComparer);
                }
                case 79: //UtyExistsPath
                    // UtyExistsPath and UtyForallPath, and the four cases after them, UtyEX,
                    // UtyAX, UtyEY and UtyAY, each compare one payload.
                    return ((UtyExprs.UtyExpr.UtyExistsPath)_this).item.CompareTo((object)((UtyExprs.UtyExpr.UtyExistsPath)obj).item, LanguagePrimitives.GenericComparer);
                case 80: //UtyForallPath
                    return ((UtyExprs.UtyExpr.UtyForallPath)_this).item.CompareTo((object)((UtyExprs.UtyExpr.UtyForallPath)obj).item, LanguagePrimitives.GenericComparer);
                case 81: //UtyEX
                    return ((UtyExprs.UtyExpr.UtyEX)_this).item.CompareTo((object)((UtyExprs.UtyExpr.UtyEX)obj).item, LanguagePrimitives.GenericComparer);
                case 82: //UtyAX
                    return ((UtyExprs.UtyExpr.UtyAX)_this).item.CompareTo((object)((UtyExprs.UtyExpr.UtyAX)obj).item, LanguagePrimitives.GenericComparer);
                case 83: //UtyEY
                    return ((UtyExprs.UtyExpr.UtyEY)_this).item.CompareTo((object)((UtyExprs.UtyExpr.UtyEY)obj).item, LanguagePrimitives.GenericComparer);
                case 84: //UtyAY
                    return ((UtyExprs.UtyExpr.UtyAY)_this).item.CompareTo((object)((UtyExprs.UtyExpr.UtyAY)obj).item, LanguagePrimitives.GenericComparer);
                case 85: //UtyFixEqus
                {
                    // UtyFixEqus, like UtyExp, stores two fields on the case object, so the whole
                    // cast objects are kept and item1 and item2 are read from them.
                    var left = (UtyExprs.UtyExpr.UtyFixEqus)_this;
                    var right = (UtyExprs.UtyExpr.UtyFixEqus)obj;
                    int result = left.item1.CompareTo((object)right.item1, LanguagePrimitives.GenericComparer);
                    // The paired sign tests return any non-zero item1 result as is, which makes
                    // item1 outrank item2.
                    if (result < 0)
                        return result;
                    if (result > 0)
                        return result;
                    // Only equal item1 fields reach here, and item2 then gives the final result.
                    return left.item2.CompareTo((object)right.item2, LanguagePrimitives.GenericComparer);
                }
                case 86: //UtyConcat
                {
                    var left = ((UtyExprs.UtyExpr.UtyConcat)_this).item;
                    var right = ((UtyExprs.UtyExpr.UtyConcat)obj).item;
                    // UtyConcat orders its first part before its second.
                    int result = left.Item1.CompareTo((object)right.Item1, LanguagePrimitives.GenericComparer);
                    if (result != 0)
                        return result;
                    return left.Item2.CompareTo((object)right.Item2, LanguagePrimitives.GenericComparer);
                }
                case 87: //UtyFiniteStar
                    // UtyFiniteStar and UtyOmegaStar are single-payload cases ordered by their
                    // item.
                    return ((UtyExprs.UtyExpr.UtyFiniteStar)_this).item.CompareTo((object)((UtyExprs.UtyExpr.UtyFiniteStar)obj).item, LanguagePrimitives.GenericComparer);
                case 88: //UtyOmegaStar
                    return ((UtyExprs.UtyExpr.UtyOmegaStar)_this).item.CompareTo((object)((UtyExprs.UtyExpr.UtyOmegaStar)obj).item, LanguagePrimitives.GenericComparer);
                // Any tag without a branch, which includes 0 to 4 and anything above 88, returns
                // 0. Two such values with the same tag compare equal whatever they hold, so a case
                // that carries data needs its own branch here to be ordered by that data.
                default: 
                    return 0;
            }
        }
    }
}
