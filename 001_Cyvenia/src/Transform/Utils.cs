/*
 * Rebuilds one node of a boolean, bit-vector or natural-number expression tree with the same case
 * it had. Each direct subexpression is passed through the matching callback of an ExprMapping.
 * Names, types, widths, indices and constant bits are copied unchanged. The three methods never
 * recurse on their own, so how deep a rewrite goes depends entirely on whether the callbacks in m
 * descend further. Each method tries the cases in turn with as-casts and returns at the first
 * match, and the last case is a hard cast, so any new case must be added above it.
 */
using System;
using System.Linq;
using System.Numerics;

using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

using static Cyvenia.Core.Global;
using static Cyvenia.Core.Types;
using static Cyvenia.Core.Names;
using static Cyvenia.Core.Expressions;

namespace Cyvenia.Transform
{
    public static partial class Utils
    {
        /// <summary>
        /// Returns a new BoolExpr of the same case as bexpr. BoolExpr children go through
        /// m.MapBool, and children of other sorts go through the mapper for their sort (MapBtv,
        /// MapTup, MapNat, MapInt, MapReal, MapArr or MapLhs). Only one level is handled. For
        /// BoolConj(p, BoolNeg q), m.MapBool is called on p and on BoolNeg q, and q is reached only
        /// if m.MapBool itself descends into BoolNeg.
        /// </summary>
        internal static BoolExpr mapBoolExpr(ExprMapping m, BoolExpr bexpr) {
            {
                // Variables and constants have no subexpressions, so they are rebuilt from their
                // name or value alone and m is never called for them; the result is a new node,
                // not the input reference.
                var boolVar = bexpr as BoolExpr.BoolVar;
                if (boolVar != null) {
                    QName xi = boolVar.item;
                    return BoolExpr.NewBoolVar(xi);
                }
            }
            {
                var boolConst = bexpr as BoolExpr.BoolConst;
                if (boolConst != null) {
                    bool b = boolConst.item;
                    return BoolExpr.NewBoolConst(b);
                }
            }
            {
                var neg = bexpr as BoolExpr.BoolNeg;
                if (neg != null) {
                    BoolExpr phi = neg.item;
                    return BoolExpr.NewBoolNeg(m.MapBool.Invoke(phi));
                }
            }
            {
                var conj = bexpr as BoolExpr.BoolConj;
                if (conj != null) {
                    BoolExpr psi = conj.item2;
                    BoolExpr phi = conj.item1;
                    // Both operands are mapped, left operand first, because C# evaluates call
                    // arguments left to right. This order only matters if the callbacks have side
                    // effects, and it holds for every binary case in the three methods.
                    return BoolExpr.NewBoolConj(m.MapBool.Invoke(phi), m.MapBool.Invoke(psi));
                }
            }
            {
                var disj = bexpr as BoolExpr.BoolDisj;
                if (disj != null) {
                    BoolExpr psi = disj.item2;
                    BoolExpr phi = disj.item1;
                    return BoolExpr.NewBoolDisj(m.MapBool.Invoke(phi), m.MapBool.Invoke(psi));
                }
            }
            {
                var impl = bexpr as BoolExpr.BoolImpl;
                if (impl != null) {
                    BoolExpr psi = impl.item2;
                    BoolExpr phi = impl.item1;
                    return BoolExpr.NewBoolImpl(m.MapBool.Invoke(phi), m.MapBool.Invoke(psi));
                }
            }
            {
                var equ = bexpr as BoolExpr.BoolEqu;
                if (equ != null) {
                    BoolExpr psi = equ.item2;
                    BoolExpr phi = equ.item1;
                    return BoolExpr.NewBoolEqu(m.MapBool.Invoke(phi), m.MapBool.Invoke(psi));
                }
            }
            {
                var btvEqu = bexpr as BoolExpr.BtvEqu;
                if (btvEqu != null) {
                    BtvExpr right = btvEqu.item2;
                    BtvExpr left = btvEqu.item1;
                    // Comparisons between other sorts keep a BoolExpr node but send each side
                    // through the mapper for that side's sort. Here that is MapBtv, and the tuple,
                    // Nat, Int and Real comparisons below follow the same pattern with their own
                    // mappers.
                    return BoolExpr.NewBtvEqu(m.MapBtv.Invoke(left), m.MapBtv.Invoke(right));
                }
            }
            {
                var tupEqu = bexpr as BoolExpr.TupEqu;
                if (tupEqu != null) {
                    TupExpr right = tupEqu.item2;
                    TupExpr left = tupEqu.item1;
                    return BoolExpr.NewTupEqu(m.MapTup.Invoke(left), m.MapTup.Invoke(right));
                }
            }
            {
                var natEqu = bexpr as BoolExpr.NatEqu;
                if (natEqu != null) {
                    NatExpr right = natEqu.item2;
                    NatExpr left = natEqu.item1;
                    return BoolExpr.NewNatEqu(m.MapNat.Invoke(left), m.MapNat.Invoke(right));
                }
            }
            {
                var natLes = bexpr as BoolExpr.NatLes;
                if (natLes != null) {
                    NatExpr right = natLes.item2;
                    NatExpr left = natLes.item1;
                    return BoolExpr.NewNatLes(m.MapNat.Invoke(left), m.MapNat.Invoke(right));
                }
            }
            {
                var natLeq = bexpr as BoolExpr.NatLeq;
                if (natLeq != null) {
                    NatExpr right = natLeq.item2;
                    NatExpr left = natLeq.item1;
                    return BoolExpr.NewNatLeq(m.MapNat.Invoke(left), m.MapNat.Invoke(right));
                }
            }
            {
                var intEqu = bexpr as BoolExpr.IntEqu;
                if (intEqu != null) {
                    IntExpr right = intEqu.item2;
                    IntExpr left = intEqu.item1;
                    return BoolExpr.NewIntEqu(m.MapInt.Invoke(left), m.MapInt.Invoke(right));
                }
            }
            {
                var intLes = bexpr as BoolExpr.IntLes;
                if (intLes != null) {
                    IntExpr right = intLes.item2;
                    IntExpr left = intLes.item1;
                    return BoolExpr.NewIntLes(m.MapInt.Invoke(left), m.MapInt.Invoke(right));
                }
            }
            {
                var intLeq = bexpr as BoolExpr.IntLeq;
                if (intLeq != null) {
                    IntExpr right = intLeq.item2;
                    IntExpr left = intLeq.item1;
                    return BoolExpr.NewIntLeq(m.MapInt.Invoke(left), m.MapInt.Invoke(right));
                }
            }
            {
                var realEqu = bexpr as BoolExpr.RealEqu;
                if (realEqu != null) {
                    RealExpr right = realEqu.item2;
                    RealExpr left = realEqu.item1;
                    return BoolExpr.NewRealEqu(m.MapReal.Invoke(left), m.MapReal.Invoke(right));
                }
            }
            {
                var realLes = bexpr as BoolExpr.RealLes;
                if (realLes != null) {
                    RealExpr right = realLes.item2;
                    RealExpr left = realLes.item1;
                    return BoolExpr.NewRealLes(m.MapReal.Invoke(left), m.MapReal.Invoke(right));
                }
            }
            {
                var realLeq = bexpr as BoolExpr.RealLeq;
                if (realLeq != null) {
                    RealExpr right = realLeq.item2;
                    RealExpr left = realLeq.item1;
                    return BoolExpr.NewRealLeq(m.MapReal.Invoke(left), m.MapReal.Invoke(right));
                }
            }
            {
                // The bound name n and its type tau are copied, and only the body is mapped.
                // Nothing here tells m.MapBool that n is bound inside phi, so any renaming or
                // substitution the callback performs also reaches occurrences of n in the body.
                var exists = bexpr as BoolExpr.BoolExists;
                if (exists != null) {
                    QName n = exists.item1;
                    QType tau = exists.item2;
                    BoolExpr phi = exists.item3;
                    return BoolExpr.NewBoolExists(n, tau, m.MapBool.Invoke(phi));
                }
            }
            {
                var forall = bexpr as BoolExpr.BoolForall;
                if (forall != null) {
                    QName n = forall.item1;
                    QType tau = forall.item2;
                    BoolExpr phi = forall.item3;
                    return BoolExpr.NewBoolForall(n, tau, m.MapBool.Invoke(phi));
                }
            }
            {
                var bitOfBtv = bexpr as BoolExpr.BoolBitOfBtv;
                if (bitOfBtv != null) {
                    int n = bitOfBtv.item2;
                    BtvExpr bvec = bitOfBtv.item1;
                    // Only the bit vector goes through MapBtv; the bit position n is a plain int
                    // and is copied as is, so it is not adjusted if the mapped vector has a
                    // different width.
                    return BoolExpr.NewBoolBitOfBtv(m.MapBtv.Invoke(bvec), n);
                }
            }
            {
                var present = bexpr as BoolExpr.BoolPresent;
                if (present != null) {
                    LhsExpr lhs = present.item;
                    // The argument is an LhsExpr, so it goes through MapLhs rather than through
                    // any of the expression mappers.
                    return BoolExpr.NewBoolPresent(m.MapLhs.Invoke(lhs));
                }
            }
            {
                var ite = bexpr as BoolExpr.BoolIte;
                if (ite != null) {
                    BoolExpr elbr = ite.item3;
                    BoolExpr ifbr = ite.item2;
                    BoolExpr cond = ite.item1;
                    // Condition, then-branch and else-branch are all BoolExpr here, so all three
                    // use MapBool, in that order; the bit-vector and natural-number versions below
                    // map only the condition with MapBool.
                    return BoolExpr.NewBoolIte(m.MapBool.Invoke(cond), m.MapBool.Invoke(ifbr), m.MapBool.Invoke(elbr));
                }
            }
            {
                var boolCase = bexpr as BoolExpr.BoolCase;
                if (boolCase != null) {
                    FSharpList<Tuple<BoolExpr, BoolExpr>> branches = boolCase.item1;
                    BoolExpr elbr = boolCase.item2;
                    // The branch list is mapped pair by pair with F# List.map, which keeps its
                    // length and order, and each pair's guard and value both go through MapBool.
                    // An empty branch list yields an empty list while the else branch is still
                    // mapped. Because the mapped list is the first argument, every branch is
                    // mapped before the else branch.
                    var mapBranch = FSharpFunc<Tuple<BoolExpr, BoolExpr>, Tuple<BoolExpr, BoolExpr>>.FromConverter(
                        branch => Tuple.Create(m.MapBool.Invoke(branch.Item1), m.MapBool.Invoke(branch.Item2)));
                    return BoolExpr.NewBoolCase(ListModule.Map(mapBranch, branches), m.MapBool.Invoke(elbr));
                }
            }
            {
                // Next and Cont each wrap one subexpression of the same sort and are rebuilt
                // around its mapped form, with the wrapper itself unchanged.
                var next = bexpr as BoolExpr.BoolNext;
                if (next != null) {
                    BoolExpr bx = next.item;
                    return BoolExpr.NewBoolNext(m.MapBool.Invoke(bx));
                }
            }
            {
                var cont = bexpr as BoolExpr.BoolCont;
                if (cont != null) {
                    BoolExpr bx = cont.item;
                    return BoolExpr.NewBoolCont(m.MapBool.Invoke(bx));
                }
            }
            {
                var arrAcc = bexpr as BoolExpr.BoolArrAcc;
                if (arrAcc != null) {
                    NatExpr index = arrAcc.item2;
                    ArrExpr arr = arrAcc.item1;
                    // The array goes through MapArr and the index, a NatExpr, through MapNat, with
                    // the array mapped first.
                    return BoolExpr.NewBoolArrAcc(m.MapArr.Invoke(arr), m.MapNat.Invoke(index));
                }
            }
            {
                // Any case not matched above is taken to be BoolTupAcc. For any other case the
                // hard cast throws InvalidCastException, and a null bexpr passes the cast but then
                // throws NullReferenceException on the field read. The tuple is mapped with MapTup
                // while the component index stays a plain int.
                var tupAcc = (BoolExpr.BoolTupAcc)bexpr;
                int index = tupAcc.item2;
                TupExpr tvec = tupAcc.item1;
                return BoolExpr.NewBoolTupAcc(m.MapTup.Invoke(tvec), index);
            }
        }

        /// <summary>
        /// Performs the same one-level rebuild for bit-vector expressions: BtvExpr children go
        /// through m.MapBtv, and children of other sorts go through MapNat, MapInt, MapBool, MapArr
        /// or MapTup. Integer parameters such as widths, segment bounds, replication counts and
        /// adjust amounts are copied, not mapped. As in mapBoolExpr, a null input or an unmatched
        /// case throws at the final cast.
        /// </summary>
        internal static BtvExpr mapBtvExpr(ExprMapping m, BtvExpr btvexpr) {
            {
                var btvVar = btvexpr as BtvExpr.BtvVar;
                if (btvVar != null) {
                    QName xi = btvVar.item1;
                    FSharpOption<int> size = btvVar.item2;
                    // The name and the optional width are reused as they are, so when item2 is
                    // None the new variable also carries no width.
                    return BtvExpr.NewBtvVar(xi, size);
                }
            }
            {
                var btvConst = btvexpr as BtvExpr.BtvConst;
                if (btvConst != null) {
                    // The constant carries only its bits, so it is rebuilt from them alone.
                    FSharpList<bool> number = btvConst.item;
                    return BtvExpr.NewBtvConst(number);
                }
            }
            {
                var ofNat = btvexpr as BtvExpr.BtvOfNat;
                if (ofNat != null) {
                    int width = ofNat.item2;
                    NatExpr nexpr = ofNat.item1;
                    // Conversion from a natural number keeps the target width and maps only the
                    // number through MapNat; the integer conversion below does the same with
                    // MapInt.
                    return BtvExpr.NewBtvOfNat(m.MapNat.Invoke(nexpr), width);
                }
            }
            {
                var ofInt = btvexpr as BtvExpr.BtvOfInt;
                if (ofInt != null) {
                    int width = ofInt.item2;
                    IntExpr iexpr = ofInt.item1;
                    return BtvExpr.NewBtvOfInt(m.MapInt.Invoke(iexpr), width);
                }
            }
            {
                var ofBoolTup = btvexpr as BtvExpr.BtvOfBoolTup;
                if (ofBoolTup != null) {
                    FSharpList<BoolExpr> bexprs = ofBoolTup.item;
                    // m.MapBool is handed to List.map directly as an F# function, so each bit
                    // expression is mapped in list order and the result has the same length; an
                    // empty list stays empty.
                    return BtvExpr.NewBtvOfBoolTup(ListModule.Map(m.MapBool, bexprs));
                }
            }
            {
                var ofBoolArr = btvexpr as BtvExpr.BtvOfBoolArr;
                if (ofBoolArr != null) {
                    throw new TodoException("MapBtvExpr m(BtvOfBoolArr(qn,n))");
                }
            }
            {
                var neg = btvexpr as BtvExpr.BtvNeg;
                if (neg != null) {
                    BtvExpr phi = neg.item;
                    return BtvExpr.NewBtvNeg(m.MapBtv.Invoke(phi));
                }
            }
            {
                var conj = btvexpr as BtvExpr.BtvConj;
                if (conj != null) {
                    BtvExpr psi = conj.item2;
                    BtvExpr phi = conj.item1;
                    return BtvExpr.NewBtvConj(m.MapBtv.Invoke(phi), m.MapBtv.Invoke(psi));
                }
            }
            {
                var disj = btvexpr as BtvExpr.BtvDisj;
                if (disj != null) {
                    BtvExpr psi = disj.item2;
                    BtvExpr phi = disj.item1;
                    return BtvExpr.NewBtvDisj(m.MapBtv.Invoke(phi), m.MapBtv.Invoke(psi));
                }
            }
            {
                var impl = btvexpr as BtvExpr.BtvImpl;
                if (impl != null) {
                    BtvExpr psi = impl.item2;
                    BtvExpr phi = impl.item1;
                    return BtvExpr.NewBtvImpl(m.MapBtv.Invoke(phi), m.MapBtv.Invoke(psi));
                }
            }
            {
                var eqv = btvexpr as BtvExpr.BtvEqv;
                if (eqv != null) {
                    BtvExpr psi = eqv.item2;
                    BtvExpr phi = eqv.item1;
                    return BtvExpr.NewBtvEqv(m.MapBtv.Invoke(phi), m.MapBtv.Invoke(psi));
                }
            }
            {
                var append = btvexpr as BtvExpr.BtvAppend;
                if (append != null) {
                    BtvExpr bvec2 = append.item2;
                    BtvExpr bvec1 = append.item1;
                    return BtvExpr.NewBtvAppend(m.MapBtv.Invoke(bvec1), m.MapBtv.Invoke(bvec2));
                }
            }
            {
                var segment = btvexpr as BtvExpr.BtvSegment;
                if (segment != null) {
                    BtvExpr bvec = segment.item1;
                    int from = segment.item2;
                    int to_ = segment.item3;
                    // Only the source vector is mapped; the from and to_ positions are copied
                    // unchanged into the new segment.
                    return BtvExpr.NewBtvSegment(m.MapBtv.Invoke(bvec), from, to_);
                }
            }
            {
                var reverse = btvexpr as BtvExpr.BtvReverse;
                if (reverse != null) {
                    BtvExpr bvec = reverse.item;
                    return BtvExpr.NewBtvReverse(m.MapBtv.Invoke(bvec));
                }
            }
            {
                var replicate = btvexpr as BtvExpr.BtvReplicate;
                if (replicate != null) {
                    int n = replicate.item2;
                    BoolExpr bexpr = replicate.item1;
                    // The single bit expression goes through MapBool, and n, the replication
                    // count, is kept.
                    return BtvExpr.NewBtvReplicate(m.MapBool.Invoke(bexpr), n);
                }
            }
            {
                var zeroAdjust = btvexpr as BtvExpr.BtvZeroAdjust;
                if (zeroAdjust != null) {
                    BtvExpr b = zeroAdjust.item2;
                    int n = zeroAdjust.item1;
                    // Here the count is the first constructor argument and the vector the second,
                    // the reverse of the segment and replicate cases; the sign-adjust case below
                    // has the same layout.
                    return BtvExpr.NewBtvZeroAdjust(n, m.MapBtv.Invoke(b));
                }
            }
            {
                var signAdjust = btvexpr as BtvExpr.BtvSignAdjust;
                if (signAdjust != null) {
                    BtvExpr b = signAdjust.item2;
                    int n = signAdjust.item1;
                    return BtvExpr.NewBtvSignAdjust(n, m.MapBtv.Invoke(b));
                }
            }
            {
                var ite = btvexpr as BtvExpr.BtvIte;
                if (ite != null) {
                    BtvExpr elbr = ite.item3;
                    BtvExpr ifbr = ite.item2;
                    BoolExpr cond = ite.item1;
                    // The condition is boolean and goes through MapBool, while both branches are
                    // bit vectors and go through MapBtv.
                    return BtvExpr.NewBtvIte(m.MapBool.Invoke(cond), m.MapBtv.Invoke(ifbr), m.MapBtv.Invoke(elbr));
                }
            }
            {
                var btvCase = btvexpr as BtvExpr.BtvCase;
                if (btvCase != null) {
                    FSharpList<Tuple<BoolExpr, BtvExpr>> branches = btvCase.item1;
                    BtvExpr elbr = btvCase.item2;
                    var mapBranch = FSharpFunc<Tuple<BoolExpr, BtvExpr>, Tuple<BoolExpr, BtvExpr>>.FromConverter(
                        branch => Tuple.Create(m.MapBool.Invoke(branch.Item1), m.MapBtv.Invoke(branch.Item2)));
                    // Guards go through MapBool and branch values through MapBtv, pair by pair in
                    // list order, and all branches are mapped before the else branch.
                    return BtvExpr.NewBtvCase(ListModule.Map(mapBranch, branches), m.MapBtv.Invoke(elbr));
                }
            }
            {
                var next = btvexpr as BtvExpr.BtvNext;
                if (next != null) {
                    BtvExpr bx = next.item;
                    return BtvExpr.NewBtvNext(m.MapBtv.Invoke(bx));
                }
            }
            {
                var cont = btvexpr as BtvExpr.BtvCont;
                if (cont != null) {
                    BtvExpr bx = cont.item;
                    return BtvExpr.NewBtvCont(m.MapBtv.Invoke(bx));
                }
            }
            {
                var arrAcc = btvexpr as BtvExpr.BtvArrAcc;
                if (arrAcc != null) {
                    NatExpr index = arrAcc.item2;
                    ArrExpr arr = arrAcc.item1;
                    return BtvExpr.NewBtvArrAcc(m.MapArr.Invoke(arr), m.MapNat.Invoke(index));
                }
            }
            {
                // Any case not matched above is taken to be BtvTupAcc. The cast throws for any
                // other case, and a null btvexpr throws at the field read. Only the tuple is
                // mapped, and the index is copied.
                var tupAcc = (BtvExpr.BtvTupAcc)btvexpr;
                int index = tupAcc.item2;
                TupExpr tvec = tupAcc.item1;
                return BtvExpr.NewBtvTupAcc(m.MapTup.Invoke(tvec), index);
            }
        }

        /// <summary>
        /// Performs the same one-level rebuild for natural-number expressions. NatExpr children go
        /// through m.MapNat, and MapBtv, MapInt, MapBool, MapArr and MapTup handle children of
        /// those sorts. No arithmetic is evaluated or simplified, so a NatAdd of two constants
        /// comes back as a NatAdd of whatever m.MapNat returns for each constant.
        /// </summary>
        internal static NatExpr mapNatExpr(ExprMapping m, NatExpr natexpr) {
            {
                var natVar = natexpr as NatExpr.NatVar;
                if (natVar != null) {
                    QName xi = natVar.item1;
                    FSharpOption<FSharpList<bool>> size = natVar.item2;
                    // The optional size here is a list of bits rather than an int, and it is
                    // reused unchanged along with the name.
                    return NatExpr.NewNatVar(xi, size);
                }
            }
            {
                var natConst = natexpr as NatExpr.NatConst;
                if (natConst != null) {
                    FSharpList<bool> number = natConst.item;
                    // The constant's bit list is reused rather than copied; F# lists are
                    // immutable, so the input and the result can share it.
                    return NatExpr.NewNatConst(number);
                }
            }
            {
                var ofBtv = natexpr as NatExpr.NatOfBtv;
                if (ofBtv != null) {
                    BtvExpr bexpr = ofBtv.item;
                    // The bit-vector operand goes through MapBtv and the conversion node itself is
                    // kept.
                    return NatExpr.NewNatOfBtv(m.MapBtv.Invoke(bexpr));
                }
            }
            {
                var intAbs = natexpr as NatExpr.IntAbs;
                if (intAbs != null) {
                    IntExpr iexpr = intAbs.item;
                    // This case yields a natural number but its operand is an IntExpr, so the
                    // operand goes through MapInt.
                    return NatExpr.NewIntAbs(m.MapInt.Invoke(iexpr));
                }
            }
            {
                var sat = natexpr as NatExpr.NatSat;
                if (sat != null) {
                    NatExpr msexpr = sat.item2;
                    FSharpList<bool> op = sat.item1;
                    // The bound is copied unchanged and never goes through m.
                    return NatExpr.NewNatSat(op, m.MapNat.Invoke(msexpr));
                }
            }
            {
                var add = natexpr as NatExpr.NatAdd;
                if (add != null) {
                    NatExpr m2 = add.item2;
                    NatExpr m1 = add.item1;
                    // Addition and the subtraction, multiplication, division, modulus and exponent
                    // cases below all rebuild the same operator around MapNat applied to the left
                    // operand, then the right.
                    return NatExpr.NewNatAdd(m.MapNat.Invoke(m1), m.MapNat.Invoke(m2));
                }
            }
            {
                var sub = natexpr as NatExpr.NatSub;
                if (sub != null) {
                    NatExpr m2 = sub.item2;
                    NatExpr m1 = sub.item1;
                    return NatExpr.NewNatSub(m.MapNat.Invoke(m1), m.MapNat.Invoke(m2));
                }
            }
            {
                var mul = natexpr as NatExpr.NatMul;
                if (mul != null) {
                    NatExpr m2 = mul.item2;
                    NatExpr m1 = mul.item1;
                    return NatExpr.NewNatMul(m.MapNat.Invoke(m1), m.MapNat.Invoke(m2));
                }
            }
            {
                var div = natexpr as NatExpr.NatDiv;
                if (div != null) {
                    NatExpr m2 = div.item2;
                    NatExpr m1 = div.item1;
                    return NatExpr.NewNatDiv(m.MapNat.Invoke(m1), m.MapNat.Invoke(m2));
                }
            }
            {
                var mod = natexpr as NatExpr.NatMod;
                if (mod != null) {
                    NatExpr m2 = mod.item2;
                    NatExpr m1 = mod.item1;
                    return NatExpr.NewNatMod(m.MapNat.Invoke(m1), m.MapNat.Invoke(m2));
                }
            }
            {
                var exp = natexpr as NatExpr.NatExp;
                if (exp != null) {
                    NatExpr m2 = exp.item2;
                    NatExpr m1 = exp.item1;
                    return NatExpr.NewNatExp(m.MapNat.Invoke(m1), m.MapNat.Invoke(m2));
                }
            }
            {
                var log2 = natexpr as NatExpr.NatLog2;
                if (log2 != null) {
                    NatExpr msexpr = log2.item;
                    // The logarithm has one operand, which goes through MapNat.
                    return NatExpr.NewNatLog2(m.MapNat.Invoke(msexpr));
                }
            }
            {
                var ite = natexpr as NatExpr.NatIte;
                if (ite != null) {
                    NatExpr elbr = ite.item3;
                    NatExpr ifbr = ite.item2;
                    BoolExpr cond = ite.item1;
                    // The condition goes through MapBool and both branches through MapNat, in
                    // condition, then, else order.
                    return NatExpr.NewNatIte(m.MapBool.Invoke(cond), m.MapNat.Invoke(ifbr), m.MapNat.Invoke(elbr));
                }
            }
            {
                var natCase = natexpr as NatExpr.NatCase;
                if (natCase != null) {
                    FSharpList<Tuple<BoolExpr, NatExpr>> branches = natCase.item1;
                    NatExpr elbr = natCase.item2;
                    var mapBranch = FSharpFunc<Tuple<BoolExpr, NatExpr>, Tuple<BoolExpr, NatExpr>>.FromConverter(
                        branch => Tuple.Create(m.MapBool.Invoke(branch.Item1), m.MapNat.Invoke(branch.Item2)));
                    // Guards go through MapBool and values through MapNat, pair by pair in list
                    // order, and the else branch is mapped after every branch.
                    return NatExpr.NewNatCase(ListModule.Map(mapBranch, branches), m.MapNat.Invoke(elbr));
                }
            }
            {
                var next = natexpr as NatExpr.NatNext;
                if (next != null) {
                    NatExpr bx = next.item;
                    return NatExpr.NewNatNext(m.MapNat.Invoke(bx));
                }
            }
            {
                var cont = natexpr as NatExpr.NatCont;
                if (cont != null) {
                    NatExpr bx = cont.item;
                    return NatExpr.NewNatCont(m.MapNat.Invoke(bx));
                }
            }
            {
                var arrAcc = natexpr as NatExpr.NatArrAcc;
                if (arrAcc != null) {
                    NatExpr index = arrAcc.item2;
                    ArrExpr arr = arrAcc.item1;
                    // The array goes through MapArr before the NatExpr index goes through MapNat.
                    return NatExpr.NewNatArrAcc(m.MapArr.Invoke(arr), m.MapNat.Invoke(index));
                }
            }
            {
                // Any case not matched above is taken to be NatTupAcc. The cast throws for any
                // other case, and a null natexpr throws at the field read. The tuple goes through
                // MapTup while the int index is copied.
                var tupAcc = (NatExpr.NatTupAcc)natexpr;
                int index = tupAcc.item2;
                TupExpr tvec = tupAcc.item1;
                return NatExpr.NewNatTupAcc(m.MapTup.Invoke(tvec), index);
            }
        }
    }
}
