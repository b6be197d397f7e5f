/*
 * Rewrites boolean-vector, natural and integer expression trees into bit-level form by recursive
 * descent over each union variant. Btv2BitVec, Nat2BitVec and Int2BitVec call one another, and
 * Bool2BitVec, Arr2BitVec and Tup2BitVec, on subexpressions first. They then hand the converted
 * operands to a matching combining helper that builds the result. Leaves whose width can be known
 * (variables, array accesses and tuple accesses) go to VectorizeBtv, VectorizeNat or VectorizeInt,
 * with a width taken from a declared length or from a range bound. Constants become tuples of
 * boolean constants.
 */
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using System.Numerics;
using System.Linq;
using Cyvenia.Core;
using static Cyvenia.Core.Expressions;

namespace Cyvenia.Transform
{
    public static partial class Bitvectorizer
    {
        // Builds the bit variables of a boolean array from index i down to 0
        internal static FSharpList<BoolExpr> BitVarList(Cyvenia.Core.Names.QName qn, int n, int i)
        {
            // Recursion stops at index 0, so i is expected to be nonnegative. The result has i + 1
            // elements with the highest index at the head: for i = 2 it is [BitVar(qn, n, 2),
            // BitVar(qn, n, 1), BitVar(qn, n, 0)].
            if (i == 0)
            {
                return FSharpList<BoolExpr>.Cons(BitVar(qn, n, 0), FSharpList<BoolExpr>.Empty);
            }
            else
            {
                return FSharpList<BoolExpr>.Cons(BitVar(qn, n, i), BitVarList(qn, n, checked(i - 1)));
            }
        }

        /// <summary>
        /// Dispatches on the BtvExpr variant with a chain of type tests. In composite variants,
        /// operands that are expressions are converted recursively before the combining helper
        /// runs, so each helper receives already converted children.
        /// </summary>
        public static BtvExpr Btv2BitVec(BtvExpr btvExpr)
        {
            if (btvExpr is BtvExpr.BtvVar varExpr)
            {
                // item2 is the declared width as an F# option, where null is None. With a width,
                // the variable is rebuilt and expanded to n bits. Without one, it is rebuilt as an
                // unsized variable and not expanded.
                if (varExpr.item2 != null)
                {
                    int n = varExpr.item2.Value;
                    return VectorizeBtv(BtvExpr.NewBtvVar(varExpr.item1, FSharpOption<int>.Some(n)), n);
                }
                return BtvExpr.NewBtvVar(varExpr.item1, null);
            }
            if (btvExpr is BtvExpr.BtvConst cExpr)
            {
                // Each constant bit becomes a BoolConst, so a constant of k bits yields a
                // k-element tuple through MkBtvOfBoolTup.
                return MkBtvOfBoolTup(ListModule.Map<bool, BoolExpr>(FSharpFunc<bool, BoolExpr>.FromConverter(BoolExpr.NewBoolConst), cExpr.item));
            }
            if (btvExpr is BtvExpr.BtvOfBoolTup btooExpr)
            {
                // A bit tuple keeps its shape, and only each element is converted with
                // Bool2BitVec.
                return MkBtvOfBoolTup(ListModule.Map<BoolExpr, BoolExpr>(FSharpFunc<BoolExpr, BoolExpr>.FromConverter(Bool2BitVec), btooExpr.item));
            }
            if (btvExpr is BtvExpr.BtvOfNat btonExpr)
            {
                // Only the natural operand is converted; the second component is carried over
                // untouched, as in the BtvOfInt case below.
                return MkBtvOfNat(Nat2BitVec(btonExpr.item1), btonExpr.item2);
            }
            if (btvExpr is BtvExpr.BtvOfInt btoiExpr)
            {
                return MkBtvOfInt(Int2BitVec(btoiExpr.item1), btoiExpr.item2);
            }
            if (btvExpr is BtvExpr.BtvOfBoolArr btoaExpr)
            {
                var qn = btoaExpr.item1;
                int n = btoaExpr.item2;
                // A boolean array of size n is spelled out directly as its n bit variables from
                // index n - 1 down to 0. For example, n = 4 gives BitVar indices 3, 2, 1, 0.
                return BtvExpr.NewBtvOfBoolTup(BitVarList(qn, n, checked(n - 1)));
            }
            if (btvExpr is BtvExpr.BtvNeg negExpr)
            {
                return BtvNeg2BitVec(Btv2BitVec(negExpr.item));
            }
            if (btvExpr is BtvExpr.BtvConj conjExpr)
            {
                return BtvConj2BitVec(Btv2BitVec(conjExpr.item1), Btv2BitVec(conjExpr.item2));
            }
            if (btvExpr is BtvExpr.BtvDisj disjExpr)
            {
                return BtvDisj2BitVec(Btv2BitVec(disjExpr.item1), Btv2BitVec(disjExpr.item2));
            }
            if (btvExpr is BtvExpr.BtvImpl implExpr)
            {
                return BtvImpl2BitVec(Btv2BitVec(implExpr.item1), Btv2BitVec(implExpr.item2));
            }
            if (btvExpr is BtvExpr.BtvEqv eqvExpr)
            {
                return BtvEqv2BitVec(Btv2BitVec(eqvExpr.item1), Btv2BitVec(eqvExpr.item2));
            }
            if (btvExpr is BtvExpr.BtvAppend appExpr)
            {
                return MkBtvAppend(Btv2BitVec(appExpr.item1), Btv2BitVec(appExpr.item2));
            }
            if (btvExpr is BtvExpr.BtvSegment segExpr)
            {
                // Only the source vector is converted; the other two components are passed through
                // unchanged.
                return MkBtvSegment(Btv2BitVec(segExpr.item1), segExpr.item2, segExpr.item3);
            }
            if (btvExpr is BtvExpr.BtvReverse revExpr)
            {
                return MkBtvReverse(Btv2BitVec(revExpr.item));
            }
            if (btvExpr is BtvExpr.BtvReplicate repExpr)
            {
                // The replicated element is a boolean, so it goes through Bool2BitVec, and the
                // count is kept as given.
                return MkBtvReplicate(Bool2BitVec(repExpr.item1), repExpr.item2);
            }
            if (btvExpr is BtvExpr.BtvZeroAdjust zaExpr)
            {
                return MkBtvZeroAdjust(zaExpr.item1, Btv2BitVec(zaExpr.item2));
            }
            if (btvExpr is BtvExpr.BtvSignAdjust saExpr)
            {
                return MkBtvSignAdjust(saExpr.item1, Btv2BitVec(saExpr.item2));
            }
            if (btvExpr is BtvExpr.BtvIte iteExpr)
            {
                // The condition is a boolean expression converted with Bool2BitVec, and both
                // branches are converted with Btv2BitVec.
                return BtvIte2BitVec(Bool2BitVec(iteExpr.item1), Btv2BitVec(iteExpr.item2), Btv2BitVec(iteExpr.item3));
            }
            if (btvExpr is BtvExpr.BtvCase caseExpr)
            {
                // The case list is converted as a whole by BtvCaseList2BitVec, and the second
                // component is converted separately.
                return BtvCase2BitVec(BtvCaseList2BitVec(caseExpr.item1), Btv2BitVec(caseExpr.item2));
            }
            if (btvExpr is BtvExpr.BtvArrAcc accExpr)
            {
                // The width is measured on the access rebuilt from its unconverted parts, before
                // the array and index are converted. A null result means no width could be
                // determined, and then the converted access is returned without vectorizing.
                var lenberExpr = LengthOfBtvExpr(BtvExpr.NewBtvArrAcc(accExpr.item1, accExpr.item2));
                if (lenberExpr == null)
                {
                    return BtvExpr.NewBtvArrAcc(Arr2BitVec(accExpr.item1), Nat2BitVec(accExpr.item2));
                }
                else
                {
                    int n = lenberExpr.Value;
                    return VectorizeBtv(BtvExpr.NewBtvArrAcc(Arr2BitVec(accExpr.item1), Nat2BitVec(accExpr.item2)), n);
                }
            }
            if (btvExpr is BtvExpr.BtvNext nrtExpr)
            {
                return BitVecBtvNext(Btv2BitVec(nrtExpr.item));
            }
            if (btvExpr is BtvExpr.BtvCont contExpr)
            {
                throw new Cyvenia.Core.Global.TodoException("BtvCont");
            }
            if (btvExpr is BtvExpr.BtvTupAcc tupAccExpr)
            {
                TupExpr tup = tupAccExpr.item1;
                int index = tupAccExpr.item2;
                // The tuple is converted first. Then a tuple access typed as Qbtv with no width is
                // built and read back as a BtvExpr through GetBtv. Unlike the array case, the
                // width is measured on this converted access.
                BtvExpr tupAccBtv = GetBtv(MkTupAccExpr(Cyvenia.Core.Types.QType.NewQbtv(null), Tup2BitVec(tup), index));
                
                FSharpOption<int> lenOpt = LengthOfBtvExpr(tupAccBtv);
                if (lenOpt != null)
                {
                    return VectorizeBtv(tupAccBtv, lenOpt.Value);
                }
                // With no known width, the converted access is returned as is.
                return tupAccBtv;
            }
            
            // Any variant not matched by the tests above is returned unchanged.
            return btvExpr;
        }

        /// <summary>
        /// Mirrors Btv2BitVec for natural expressions. Here widths come from range bounds held as
        /// bit lists rather than from a declared length.
        /// </summary>
        public static NatExpr Nat2BitVec(NatExpr natExpr)
        {
            if (natExpr is NatExpr.NatVar varExpr)
            {
                if (varExpr.item2 != null)
                {
                    var bits = varExpr.item2.Value;
                    // The option holds the variable's range as a bit list. The one-element list
                    // [true] is 1, so this computes range minus one, the largest value the
                    // variable can take. The length of that list becomes the width: a range of 8
                    // gives the width of the encoding of 7.
                    FSharpList<bool> sub = StaticEvaluation.StaticNatSub(bits, FSharpList<bool>.Cons(true, FSharpList<bool>.Empty));
                    return VectorizeNat(NatExpr.NewNatVar(varExpr.item1, FSharpOption<FSharpList<bool>>.Some(bits)), sub.Length);
                }
                return NatExpr.NewNatVar(varExpr.item1, null);
            }
            if (natExpr is NatExpr.NatConst cExpr)
            {
                // A natural constant becomes NatOfBtv over a tuple of BoolConst bits, giving it
                // the same shape a converted bit vector has.
                return NatExpr.NewNatOfBtv(BtvExpr.NewBtvOfBoolTup(ListModule.Map<bool, BoolExpr>(FSharpFunc<bool, BoolExpr>.FromConverter(BoolExpr.NewBoolConst), cExpr.item)));
            }
            if (natExpr is NatExpr.NatOfBtv noExpr)
            {
                return NatExpr.NewNatOfBtv(Btv2BitVec(noExpr.item));
            }
            if (natExpr is NatExpr.IntAbs iaExpr)
            {
                // The absolute value of an integer is a natural, so its operand is converted by
                // Int2BitVec.
                return BitVecIntAbs(Int2BitVec(iaExpr.item));
            }
            if (natExpr is NatExpr.NatSat sExpr)
            {
                return BitVecNatSat(sExpr.item1, Nat2BitVec(sExpr.item2));
            }
            if (natExpr is NatExpr.NatAdd addExpr)
            {
                return BitVecNatAdd(Nat2BitVec(addExpr.item1), Nat2BitVec(addExpr.item2));
            }
            if (natExpr is NatExpr.NatSub subExpr)
            {
                return BitVecNatSub(Nat2BitVec(subExpr.item1), Nat2BitVec(subExpr.item2));
            }
            if (natExpr is NatExpr.NatMul mulExpr)
            {
                return BitVecNatMul(Nat2BitVec(mulExpr.item1), Nat2BitVec(mulExpr.item2));
            }
            if (natExpr is NatExpr.NatDiv divExpr)
            {
                return BitVecNatDiv(Nat2BitVec(divExpr.item1), Nat2BitVec(divExpr.item2));
            }
            if (natExpr is NatExpr.NatMod modExpr)
            {
                return BitVecNatMod(Nat2BitVec(modExpr.item1), Nat2BitVec(modExpr.item2));
            }
            if (natExpr is NatExpr.NatExp expExpr)
            {
                throw new Cyvenia.Core.Global.TodoException("NatExp");
            }
            if (natExpr is NatExpr.NatLog2 lExpr)
            {
                throw new Cyvenia.Core.Global.TodoException("NatLog2");
            }
            if (natExpr is NatExpr.NatIte natIteExpr)
            {
                return NatIte2BitVec(Bool2BitVec(natIteExpr.item1), Nat2BitVec(natIteExpr.item2), Nat2BitVec(natIteExpr.item3));
            }
            if (natExpr is NatExpr.NatCase natCaseExpr)
            {
                return NatCase2BitVec(NatCaseList2BitVec(natCaseExpr.item1), Nat2BitVec(natCaseExpr.item2));
            }
            if (natExpr is NatExpr.NatArrAcc natnaExpr)
            {
                // The range is measured on the access rebuilt from its unconverted array and
                // index. With no range, the converted access is returned without vectorizing.
                var lenOpt = RangeOfNatExpr(NatExpr.NewNatArrAcc(natnaExpr.item1, natnaExpr.item2));
                if (lenOpt == null)
                {
                    return NatExpr.NewNatArrAcc(Arr2BitVec(natnaExpr.item1), Nat2BitVec(natnaExpr.item2));
                }
                else
                {
                    var len = lenOpt.Value;
                    NatExpr newNaExp = NatExpr.NewNatArrAcc(Arr2BitVec(natnaExpr.item1), Nat2BitVec(natnaExpr.item2));
                    // The width is derived as in the NatVar case: the length of the list for range
                    // minus one.
                    FSharpList<bool> sub = StaticEvaluation.StaticNatSub(len, FSharpList<bool>.Cons(true, FSharpList<bool>.Empty));
                    return VectorizeNat(newNaExp, sub.Length);
                }
            }
            if (natExpr is NatExpr.NatNext nrtExpr)
            {
                return BitVecNatNext(Nat2BitVec(nrtExpr.item));
            }
            if (natExpr is NatExpr.NatCont ncontExpr)
            {
                throw new Cyvenia.Core.Global.TodoException("NatCont");
            }
            if (natExpr is NatExpr.NatTupAcc natTaExpr)
            {
                TupExpr tup = natTaExpr.item1;
                int index = natTaExpr.item2;
                // The converted tuple is accessed with a Qnat type of unknown range and read back
                // through GetNat. The range is then taken from this converted access.
                NatExpr nat = GetNat(MkTupAccExpr(Cyvenia.Core.Types.QType.NewQnat(null), Tup2BitVec(tup), index));
                
                var lenOpt = RangeOfNatExpr(nat);
                if (lenOpt != null)
                {
                    var len = lenOpt.Value;
                    FSharpList<bool> sub = StaticEvaluation.StaticNatSub(len, FSharpList<bool>.Cons(true, FSharpList<bool>.Empty));
                    return VectorizeNat(nat, sub.Length);
                }
                return nat;
            }
            
            // Unmatched variants pass through unchanged, as in Btv2BitVec.
            return natExpr;
        }

        /// <summary>
        /// Mirrors Nat2BitVec for integers. Widths come from subtracting a range, read as
        /// nonnegative, from zero and taking the length of the result.
        /// </summary>
        public static IntExpr Int2BitVec(IntExpr intExpr)
        {
            if (intExpr is IntExpr.IntVar varExpr)
            {
                if (varExpr.item2 != null)
                {
                    var bits = varExpr.item2.Value;
                    // The range gets a leading false, the same bit the IntOfNat case adds when
                    // turning a natural's bits into an integer's, so it is read as a nonnegative
                    // value. StaticIntSub subtracts it from zero ([false]), and the length of that
                    // negated list is the width passed to VectorizeInt.
                    FSharpList<bool> sub = StaticEvaluation.StaticIntSub(
                        FSharpList<bool>.Cons(false, FSharpList<bool>.Empty),
                        FSharpList<bool>.Cons(false, bits)
                    );
                    return VectorizeInt(IntExpr.NewIntVar(varExpr.item1, FSharpOption<FSharpList<bool>>.Some(bits)), sub.Length);
                }
                return IntExpr.NewIntVar(varExpr.item1, null);
            }
            if (intExpr is IntExpr.IntConst cExpr)
            {
                // Integer constant bits are copied into BoolConst elements as they are, with no
                // extra leading bit, unlike the IntOfNat case below.
                return IntExpr.NewIntOfBtv(BtvExpr.NewBtvOfBoolTup(ListModule.Map<bool, BoolExpr>(FSharpFunc<bool, BoolExpr>.FromConverter(BoolExpr.NewBoolConst), cExpr.item)));
            }
            if (intExpr is IntExpr.IntOfNat natExpr)
            {
                NatExpr bitMap = Nat2BitVec(natExpr.item);
                // When the natural converts to a plain bit tuple, a leading false bit is added and
                // the result is read as an integer tuple. For example, natural bits [b2, b1, b0]
                // become [false, b2, b1, b0]. Any other shape stays wrapped in IntOfNat around the
                // converted natural.
                if (bitMap is NatExpr.NatOfBtv noExpr && noExpr.item is BtvExpr.BtvOfBoolTup btovExpr)
                {
                    return IntExpr.NewIntOfBtv(BtvExpr.NewBtvOfBoolTup(
                        FSharpList<BoolExpr>.Cons(
                            BoolExpr.NewBoolConst(false), 
                            btovExpr.item
                        )
                    ));
                }
                return IntExpr.NewIntOfNat(bitMap);
            }
            if (intExpr is IntExpr.IntOfBtv nobExpr)
            {
                return IntExpr.NewIntOfBtv(Btv2BitVec(nobExpr.item));
            }
            if (intExpr is IntExpr.IntSat sExpr)
            {
                return BitVecIntSat(sExpr.item1, Int2BitVec(sExpr.item2));
            }
            if (intExpr is IntExpr.IntAdd addExpr)
            {
                return BitVecIntAdd(Int2BitVec(addExpr.item1), Int2BitVec(addExpr.item2));
            }
            if (intExpr is IntExpr.IntSub subExpr)
            {
                return BitVecIntSub(Int2BitVec(subExpr.item1), Int2BitVec(subExpr.item2));
            }
            if (intExpr is IntExpr.IntMul mulExpr)
            {
                return BitVecIntMul(Int2BitVec(mulExpr.item1), Int2BitVec(mulExpr.item2));
            }
            if (intExpr is IntExpr.IntDiv divExpr)
            {
                return BitVecIntDiv(Int2BitVec(divExpr.item1), Int2BitVec(divExpr.item2));
            }
            if (intExpr is IntExpr.IntMod modExpr)
            {
                return BitVecIntMod(Int2BitVec(modExpr.item1), Int2BitVec(modExpr.item2));
            }
            if (intExpr is IntExpr.IntIte intIteExpr)
            {
                // The condition goes through Bool2BitVec, and both branches go through Int2BitVec
                // before IntIte2BitVec combines them.
                return IntIte2BitVec(Bool2BitVec(intIteExpr.item1), Int2BitVec(intIteExpr.item2), Int2BitVec(intIteExpr.item3));
            }
            if (intExpr is IntExpr.IntCase intCaseExpr)
            {
                return IntCase2BitVec(IntCaseList2BitVec(intCaseExpr.item1), Int2BitVec(intCaseExpr.item2));
            }
            if (intExpr is IntExpr.IntNext nrtExpr)
            {
                return BitVecIntNext(Int2BitVec(nrtExpr.item));
            }
            if (intExpr is IntExpr.IntCont contExpr)
            {
                throw new Cyvenia.Core.Global.TodoException("IntCont");
            }
            if (intExpr is IntExpr.IntArrAcc intAccExpr)
            {
                // As with naturals, the range is measured on the unconverted access. Without a
                // range, the converted access is returned without vectorizing.
                var lenOpt = RangeOfIntExpr(IntExpr.NewIntArrAcc(intAccExpr.item1, intAccExpr.item2));
                if (lenOpt == null)
                {
                    return IntExpr.NewIntArrAcc(Arr2BitVec(intAccExpr.item1), Nat2BitVec(intAccExpr.item2));
                }
                else
                {
                    var len = lenOpt.Value;
                    IntExpr newIntExp = IntExpr.NewIntArrAcc(Arr2BitVec(intAccExpr.item1), Nat2BitVec(intAccExpr.item2));
                    // The width derivation matches the IntVar case: zero minus the range with a
                    // leading false, measured by list length.
                    FSharpList<bool> subVal = StaticEvaluation.StaticIntSub(
                        FSharpList<bool>.Cons(false, FSharpList<bool>.Empty),
                        FSharpList<bool>.Cons(false, len)
                    );
                    return VectorizeInt(newIntExp, subVal.Length);
                }
            }
            if (intExpr is IntExpr.IntTupAcc tupAccExpr)
            {
                TupExpr tup = tupAccExpr.item1;
                int index = tupAccExpr.item2;
                // Built as a Qint tuple access over the converted tuple; its range is measured
                // after conversion, and without one the access is returned as built.
                IntExpr i = GetInt(MkTupAccExpr(Cyvenia.Core.Types.QType.NewQint(null), Tup2BitVec(tup), index));
                
                var lenOpt = RangeOfIntExpr(i);
                if (lenOpt != null)
                {
                    var len = lenOpt.Value;
                    FSharpList<bool> subVal = StaticEvaluation.StaticIntSub(
                        FSharpList<bool>.Cons(false, FSharpList<bool>.Empty),
                        FSharpList<bool>.Cons(false, len)
                    );
                    return VectorizeInt(i, subVal.Length);
                }
                return i;
            }
            
            // Any integer variant not matched above is returned unchanged.
            return intExpr;
        }
    }
}
