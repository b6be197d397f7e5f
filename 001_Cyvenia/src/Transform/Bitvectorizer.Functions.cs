// The functions of Bitvectorizer that Btv2BitVec, Nat2BitVec and Int2BitVec call. A bit-blasted
// expression is a tuple of Boolean expressions, most significant bit first (BtvOfBoolTup, or
// BtvConst when all bits are constant), wrapped by NatOfBtv or IntOfBtv for numbers; integers are
// two's complement. Operations on such tuples become Boolean formulas on their bits; operands
// whose bits are not known are left as operations.
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Cyvenia.Core;
using static Cyvenia.Core.Expressions;

namespace Cyvenia.Transform
{
  using Bits = FSharpList<BoolExpr>;

  public static partial class Bitvectorizer
  {
    // ------------------------------------------------------------------
    // Bits of bit-blasted expressions (most significant first) and back
    // ------------------------------------------------------------------

    internal static BoolExpr F => BoolExpr.NewBoolConst(false);
    /// <summary>
    /// Constant true, used as carry-in for negation and subtraction and as fill for all-ones
    /// values.
    /// </summary>
    internal static BoolExpr T => BoolExpr.NewBoolConst(true);
    /// <summary>
    /// Exclusive or written as the negated equivalence; AddBits uses it for sum bits.
    /// </summary>
    internal static BoolExpr Xor(BoolExpr a, BoolExpr b) => MkBoolNeg(MkBoolEqu(a, b));

    /// <summary>
    /// Bits are available only when the vector is a tuple of Boolean expressions or a constant; any
    /// other form yields None (null), and callers then keep the operation unexpanded.
    /// </summary>
    internal static FSharpOption<Bits> BitsOfBtv(BtvExpr b)
    {
      if (b is BtvExpr.BtvOfBoolTup t) return FSharpOption<Bits>.Some(t.item);
      // Constant bits become BoolConst expressions in the same most-significant-first order.
      if (b is BtvExpr.BtvConst c) return FSharpOption<Bits>.Some(ListModule.Map(FSharpFunc<bool, BoolExpr>.FromConverter(BoolExpr.NewBoolConst), c.item));
      return null;
    }

    internal static FSharpOption<Bits> BitsOfNat(NatExpr n)
    {
      // A natural wrapping a tuple or constant vector goes through BitsOfBtv; any other wrapped
      // vector gives None as well.
      if (n is NatExpr.NatOfBtv nb) return BitsOfBtv(nb.item);
      if (n is NatExpr.NatConst c) return FSharpOption<Bits>.Some(ListModule.Map(FSharpFunc<bool, BoolExpr>.FromConverter(BoolExpr.NewBoolConst), c.item));
      return null;
    }

    internal static FSharpOption<Bits> BitsOfInt(IntExpr i)
    {
      if (i is IntExpr.IntOfBtv ib) return BitsOfBtv(ib.item);
      if (i is IntExpr.IntConst c) return FSharpOption<Bits>.Some(ListModule.Map(FSharpFunc<bool, BoolExpr>.FromConverter(BoolExpr.NewBoolConst), c.item));
      return null;
    }

    internal static NatExpr NatOfBits(Bits msbFirst) => NatExpr.NewNatOfBtv(MkBtvOfBoolTup(msbFirst));

    internal static IntExpr IntOfBits(Bits msbFirst) => IntExpr.NewIntOfBtv(MkBtvOfBoolTup(msbFirst));

    /// <summary>Least significant bit first, as an array.</summary>
    internal static BoolExpr[] Lsb(Bits msbFirst) => ListModule.ToArray(ListModule.Reverse(msbFirst));

    /// <summary>
    /// Inverse of Lsb: Lsb turns [b2; b1; b0] into {b0, b1, b2}, and Msb turns that back.
    /// </summary>
    internal static Bits Msb(IEnumerable<BoolExpr> lsbFirst) => ListModule.Reverse(ListModule.OfSeq(lsbFirst));

    /// <summary>The low n bits of x (least significant first), extended with fill.</summary>
    internal static BoolExpr[] Ext(BoolExpr[] x, int n, BoolExpr fill)
    {
      // Truncates when n is below the length and pads the high end otherwise: with x = {a, b}
      // least significant first, Ext(x, 4, F) is {a, b, F, F} and Ext(x, 1, F) is {a}; passing
      // Sign(x) as fill sign-extends.
      BoolExpr[] r = new BoolExpr[n];
      for (int i = 0; i < n; i++) r[i] = i < x.Length ? x[i] : fill;
      return r;
    }

    /// <summary>
    /// The top bit of a least-significant-first array; an empty array counts as non-negative.
    /// </summary>
    internal static BoolExpr Sign(BoolExpr[] x) => x.Length == 0 ? F : x[x.Length - 1];

    /// <summary>x + y + cin in n bits, and the carry out.</summary>
    internal static Tuple<BoolExpr[], BoolExpr> AddBits(BoolExpr[] x, BoolExpr[] y, BoolExpr cin, int n)
    {
      // A ripple-carry adder: operands shorter than n are padded with F, so signed callers must
      // sign-extend with Ext first, and bits of x or y at or above n are ignored.
      BoolExpr[] s = new BoolExpr[n];
      BoolExpr c = cin;
      for (int i = 0; i < n; i++)
      {
        BoolExpr a = i < x.Length ? x[i] : F, b = i < y.Length ? y[i] : F;
        s[i] = Xor(Xor(a, b), c);
        // The carry out is a·b ∨ c·(a⊕b); for a = b = 1 and c = 0 the sum bit is 0 and the carry
        // 1.
        c = MkBoolDisj(MkBoolConj(a, b), MkBoolConj(c, Xor(a, b)));
      }
      // The final carry is returned apart from the n sum bits; subtraction callers read it as x ≥
      // y.
      return new Tuple<BoolExpr[], BoolExpr>(s, c);
    }

    internal static BoolExpr[] NotBits(BoolExpr[] x) => Array.ConvertAll(x, MkBoolNeg);

    /// <summary>
    /// The width comes from t, so e needs at least as many bits; callers extend both to one width
    /// first.
    /// </summary>
    internal static BoolExpr[] IteBits(BoolExpr c, BoolExpr[] t, BoolExpr[] e)
    {
      BoolExpr[] r = new BoolExpr[t.Length];
      for (int i = 0; i < t.Length; i++) r[i] = MkBoolIte(c, t[i], e[i]);
      return r;
    }

    /// <summary>
    /// Two's complement negation ~x + 1 in the width of x: 001 becomes 110 + 1 = 111, and the most
    /// negative value 100 maps to itself.
    /// </summary>
    internal static BoolExpr[] NegBits(BoolExpr[] x) => AddBits(NotBits(x), new BoolExpr[0], T, x.Length).Item1;

    /// <summary>Product of x and y in n bits (shift and add).</summary>
    internal static BoolExpr[] MulBits(BoolExpr[] x, BoolExpr[] y, int n)
    {
      // Starts from n false bits; each bit y[j] adds x shifted left by j and ANDed with y[j], all
      // modulo 2^n. Rows for j ≥ n would be all zero, so the loop stops there. Example: x = 3, y =
      // 2 gives a zero row for j = 0 and the row 6 for j = 1.
      BoolExpr[] acc = Ext(new BoolExpr[0], n, F);
      for (int j = 0; j < y.Length && j < n; j++)
      {
        BoolExpr[] row = new BoolExpr[n];
        for (int k = 0; k < n; k++) row[k] = k - j >= 0 && k - j < x.Length ? MkBoolConj(x[k - j], y[j]) : F;
        acc = AddBits(acc, row, F, n).Item1;
      }
      return acc;
    }

    /// <summary>Quotient (width of x) and remainder (width of y) of naturals by restoring division.</summary>
    internal static Tuple<BoolExpr[], BoolExpr[]> DivModBits(BoolExpr[] x, BoolExpr[] y)
    {
      // m is the width of y: the partial remainder r keeps m bits, and the divisor d is
      // zero-extended to m + 1 bits to match the shifted remainder.
      int m = y.Length;
      BoolExpr[] r = Ext(new BoolExpr[0], m, F);
      BoolExpr[] d = Ext(y, m + 1, F);
      BoolExpr[] q = new BoolExpr[x.Length];
      // Walks x from its most significant bit, forming shifted = 2·r + x[i] in m + 1 bits.
      for (int i = x.Length - 1; i >= 0; i--)
      {
        BoolExpr[] shifted = new BoolExpr[m + 1];
        shifted[0] = x[i];
        Array.Copy(r, 0, shifted, 1, m);
        // shifted + ~d + 1 carries out exactly when shifted ≥ d, so the carry is the quotient bit.
        Tuple<BoolExpr[], BoolExpr> diff = AddBits(shifted, NotBits(d), T, m + 1);
        q[i] = diff.Item2;
        // Keeps the difference when the quotient bit is set and the shifted value otherwise;
        // cutting to m bits loses nothing since the kept value is below the divisor. When y's bits
        // are all false every step carries, so the quotient is all ones and the remainder is x cut
        // to m bits.
        r = Ext(IteBits(q[i], diff.Item1, shifted), m, F);
      }
      return new Tuple<BoolExpr[], BoolExpr[]>(q, r);
    }

    /// <summary>Quotient and remainder of two's complement numbers, rounding toward zero.</summary>
    internal static Tuple<BoolExpr[], BoolExpr[]> IntDivModBits(BoolExpr[] x, BoolExpr[] y)
    {
      // Divides the magnitudes unsigned: each operand is negated when its sign bit is set.
      BoolExpr s1 = Sign(x), s2 = Sign(y);
      Tuple<BoolExpr[], BoolExpr[]> qr = DivModBits(IteBits(s1, NegBits(x), x), IteBits(s2, NegBits(y), y));
      // The magnitudes are non-negative, so zero-extending by one bit makes room for the sign:
      // with 3-bit x = -4 (100) and y = -1 (111) the quotient 100 becomes 0100, which is +4.
      BoolExpr[] q = Ext(qr.Item1, x.Length + 1, F), r = Ext(qr.Item2, y.Length + 1, F);
      // The quotient is negative when exactly one operand is and the remainder takes the
      // dividend's sign: -7 by 2 gives magnitudes 3 and 1, hence -3 and -1.
      return new Tuple<BoolExpr[], BoolExpr[]>(IteBits(Xor(s1, s2), NegBits(q), q), IteBits(s1, NegBits(r), r));
    }

    // ------------------------------------------------------------------
    // Variables and the other kinds of expressions
    // ------------------------------------------------------------------

    /// <summary>The n bits of a bit-vector expression, each as BoolBitOfBtv.</summary>
    public static BtvExpr VectorizeBtv(BtvExpr b, int n)
    {
      // Bit i is BoolBitOfBtv(b, i) with i counted from the least significant end, the same
      // indexing Bool2BitVec resolves.
      List<BoolExpr> bits = new List<BoolExpr>();
      for (int i = 0; i < n; i++) bits.Add(BoolExpr.NewBoolBitOfBtv(b, i));
      return MkBtvOfBoolTup(Msb(bits));
    }

    /// <summary>The n bits of a natural number expression, each as a bit of BtvOfNat.</summary>
    public static NatExpr VectorizeNat(NatExpr e, int n)
    {
      // The cast assumes MkBtvOfBoolTup returned the tuple case; any other case makes it throw
      // InvalidCastException.
      BtvExpr.BtvOfBoolTup bits = (BtvExpr.BtvOfBoolTup)VectorizeBtv(BtvExpr.NewBtvOfNat(e, n), n);
      return NatExpr.NewNatOfBtv(bits);
    }

    /// <summary>The n bits of an integer expression (two's complement), each as a bit of BtvOfInt.</summary>
    public static IntExpr VectorizeInt(IntExpr e, int n)
    {
      BtvExpr.BtvOfBoolTup bits = (BtvExpr.BtvOfBoolTup)VectorizeBtv(BtvExpr.NewBtvOfInt(e, n), n);
      return IntExpr.NewIntOfBtv(bits);
    }

    /// <summary>
    /// Dispatches on the sort of the expression; any other case is returned as is.
    /// </summary>
    internal static Expr Expr2BitVec(Expr e)
    {
      switch (e)
      {
        case Expr.Ebool x: return Expr.NewEbool(Bool2BitVec(x.item));
        case Expr.Ebtv x: return Expr.NewEbtv(Btv2BitVec(x.item));
        case Expr.Enat x: return Expr.NewEnat(Nat2BitVec(x.item));
        case Expr.Eint x: return Expr.NewEint(Int2BitVec(x.item));
        case Expr.Earr x: return Expr.NewEarr(Arr2BitVec(x.item));
        case Expr.Etup x: return Expr.NewEtup(Tup2BitVec(x.item));
        default: return e;
      }
    }

    /// <summary>
    /// The per-sort functions handed to Utils.mapBoolExpr; reals and left-hand sides pass through
    /// unchanged.
    /// </summary>
    internal static readonly Utils.ExprMapping BitVecMapping = new Utils.ExprMapping(
      FSharpFunc<BoolExpr, BoolExpr>.FromConverter(Bool2BitVec), FSharpFunc<BtvExpr, BtvExpr>.FromConverter(Btv2BitVec),
      FSharpFunc<NatExpr, NatExpr>.FromConverter(Nat2BitVec), FSharpFunc<IntExpr, IntExpr>.FromConverter(Int2BitVec),
      FSharpFunc<RealExpr, RealExpr>.FromConverter(r => r), FSharpFunc<ArrExpr, ArrExpr>.FromConverter(Arr2BitVec),
      FSharpFunc<TupExpr, TupExpr>.FromConverter(Tup2BitVec), FSharpFunc<LhsExpr, LhsExpr>.FromConverter(l => l));

    /// <summary>
    /// Bit-blasts the bit-vectors and numbers inside a Boolean expression; a bit of a bit-blasted
    /// bit-vector becomes that bit.
    /// </summary>
    public static BoolExpr Bool2BitVec(BoolExpr b)
    {
      // A bit selector blasts its vector first; if the bits are known and the index is in range,
      // index i from the least significant end is element Length - 1 - i of the
      // most-significant-first list, so with bits [b2; b1; b0] bit 0 is b0.
      if (b is BoolExpr.BoolBitOfBtv bit)
      {
        BtvExpr v = Btv2BitVec(bit.item1);
        FSharpOption<Bits> bits = BitsOfBtv(v);
        if (bits != null && bit.item2 >= 0 && bit.item2 < bits.Value.Length)
          return bits.Value[bits.Value.Length - 1 - bit.item2];
        // Unknown bits or an index outside the width keep the selector, now over the blasted
        // vector.
        return BoolExpr.NewBoolBitOfBtv(v, bit.item2);
      }
      // Variables and constants hold no numbers and are returned without the mapping.
      if (b is BoolExpr.BoolVar || b is BoolExpr.BoolConst) return b;
      return Utils.mapBoolExpr(BitVecMapping, b);
    }

    public static ArrExpr Arr2BitVec(ArrExpr a)
    {
      switch (a)
      {
        // Array elements, conditions, nested arrays and natural indices are blasted; the index of
        // a tuple access stays as is, and other cases are returned unchanged.
        case ArrExpr.ArrOfExprL x: return ArrExpr.NewArrOfExprL(ListModule.Map(FSharpFunc<Expr, Expr>.FromConverter(Expr2BitVec), x.item));
        case ArrExpr.ArrIte x: return ArrExpr.NewArrIte(Bool2BitVec(x.item1), Arr2BitVec(x.item2), Arr2BitVec(x.item3));
        case ArrExpr.ArrCase x:
          return ArrExpr.NewArrCase(ListModule.Map(FSharpFunc<Tuple<BoolExpr, ArrExpr>, Tuple<BoolExpr, ArrExpr>>.FromConverter(c => Tuple.Create(Bool2BitVec(c.Item1), Arr2BitVec(c.Item2))), x.item1), Arr2BitVec(x.item2));
        case ArrExpr.ArrArrAcc x: return ArrExpr.NewArrArrAcc(Arr2BitVec(x.item1), Nat2BitVec(x.item2));
        case ArrExpr.ArrTupAcc x: return ArrExpr.NewArrTupAcc(Tup2BitVec(x.item1), x.item2);
        default: return a;
      }
    }

    public static TupExpr Tup2BitVec(TupExpr t)
    {
      switch (t)
      {
        // Same recursion as Arr2BitVec, for tuples.
        case TupExpr.TupOfExprL x: return TupExpr.NewTupOfExprL(ListModule.Map(FSharpFunc<Expr, Expr>.FromConverter(Expr2BitVec), x.item));
        case TupExpr.TupIte x: return TupExpr.NewTupIte(Bool2BitVec(x.item1), Tup2BitVec(x.item2), Tup2BitVec(x.item3));
        case TupExpr.TupCase x:
          return TupExpr.NewTupCase(ListModule.Map(FSharpFunc<Tuple<BoolExpr, TupExpr>, Tuple<BoolExpr, TupExpr>>.FromConverter(c => Tuple.Create(Bool2BitVec(c.Item1), Tup2BitVec(c.Item2))), x.item1), Tup2BitVec(x.item2));
        case TupExpr.TupArrAcc x: return TupExpr.NewTupArrAcc(Arr2BitVec(x.item1), Nat2BitVec(x.item2));
        case TupExpr.TupTupAcc x: return TupExpr.NewTupTupAcc(Tup2BitVec(x.item1), x.item2);
        default: return t;
      }
    }

    // ------------------------------------------------------------------
    // Bit-vector operations
    // ------------------------------------------------------------------

    internal static BtvExpr BitwiseBtv(BtvExpr b1, BtvExpr b2, Func<BoolExpr, BoolExpr, BoolExpr> op, Func<BtvExpr, BtvExpr, BtvExpr> keep)
    {
      FSharpOption<Bits> x = BitsOfBtv(b1), y = BitsOfBtv(b2);
      // Different widths also keep the operation, since ListModule.Map2 throws on lists of unequal
      // length; keep receives the operands as passed in.
      if (x == null || y == null || x.Value.Length != y.Value.Length) return keep(b1, b2);
      return MkBtvOfBoolTup(ListModule.Map2(FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, BoolExpr>>.FromConverter(a => FSharpFunc<BoolExpr, BoolExpr>.FromConverter(c => op(a, c))), x.Value, y.Value));
    }

    /// <summary>
    /// Bitwise complement, not arithmetic negation: every bit is negated and the width is
    /// unchanged.
    /// </summary>
    public static BtvExpr BtvNeg2BitVec(BtvExpr b)
    {
      FSharpOption<Bits> x = BitsOfBtv(b);
      return x == null ? BtvExpr.NewBtvNeg(b) : MkBtvOfBoolTup(ListModule.Map(FSharpFunc<BoolExpr, BoolExpr>.FromConverter(MkBoolNeg), x.Value));
    }

    public static BtvExpr BtvConj2BitVec(BtvExpr b1, BtvExpr b2) => BitwiseBtv(b1, b2, MkBoolConj, BtvExpr.NewBtvConj);
    public static BtvExpr BtvDisj2BitVec(BtvExpr b1, BtvExpr b2) => BitwiseBtv(b1, b2, MkBoolDisj, BtvExpr.NewBtvDisj);
    public static BtvExpr BtvImpl2BitVec(BtvExpr b1, BtvExpr b2) => BitwiseBtv(b1, b2, MkBoolImpl, BtvExpr.NewBtvImpl);
    public static BtvExpr BtvEqv2BitVec(BtvExpr b1, BtvExpr b2) => BitwiseBtv(b1, b2, MkBoolEqu, BtvExpr.NewBtvEqv);

    /// <summary>
    /// The same condition c selects each bit pair; if either branch has unknown bits, the
    /// unexpanded BtvIte is kept.
    /// </summary>
    public static BtvExpr BtvIte2BitVec(BoolExpr c, BtvExpr b1, BtvExpr b2) =>
      BitwiseBtv(b1, b2, (t, e) => MkBoolIte(c, t, e), (t, e) => BtvExpr.NewBtvIte(c, t, e));

    public static FSharpList<Tuple<BoolExpr, BtvExpr>> BtvCaseList2BitVec(FSharpList<Tuple<BoolExpr, BtvExpr>> cases) =>
      ListModule.Map(FSharpFunc<Tuple<BoolExpr, BtvExpr>, Tuple<BoolExpr, BtvExpr>>.FromConverter(c => Tuple.Create(Bool2BitVec(c.Item1), Btv2BitVec(c.Item2))), cases);

    /// <summary>The first case whose condition holds, else the default: nested choices when all bits are known.</summary>
    public static BtvExpr BtvCase2BitVec(FSharpList<Tuple<BoolExpr, BtvExpr>> cases, BtvExpr dflt)
    {
      // Folds from the last case: for cases [(c1, v1); (c2, v2)] and default d it builds c2 ? v2 :
      // d, then c1 ? v1 : that, so the first true condition wins. Any step without known bits
      // returns the whole case expression unchanged.
      BtvExpr result = dflt;
      foreach (Tuple<BoolExpr, BtvExpr> c in ListModule.Reverse(cases))
      {
        result = BtvIte2BitVec(c.Item1, c.Item2, result);
        if (BitsOfBtv(result) == null) return BtvExpr.NewBtvCase(cases, dflt);
      }
      return result;
    }

    /// <summary>The next value of each bit; constant bits stay.</summary>
    public static BtvExpr BitVecBtvNext(BtvExpr b)
    {
      // A constant vector is returned whole; a tuple gets BoolNext on each non-constant bit; any
      // other vector is wrapped in BtvNext.
      if (b.IsBtvConst) return b;
      if (b is BtvExpr.BtvOfBoolTup t)
        return MkBtvOfBoolTup(ListModule.Map(FSharpFunc<BoolExpr, BoolExpr>.FromConverter(bit => bit.IsBoolConst ? bit : BoolExpr.NewBoolNext(bit)), t.item));
      return BtvExpr.NewBtvNext(b);
    }

    // ------------------------------------------------------------------
    // Natural numbers
    // ------------------------------------------------------------------

    internal static NatExpr NatOp(NatExpr n1, NatExpr n2, Func<BoolExpr[], BoolExpr[], IEnumerable<BoolExpr>> op, Func<NatExpr, NatExpr, NatExpr> keep)
    {
      FSharpOption<Bits> x = BitsOfNat(n1), y = BitsOfNat(n2);
      // Without known bits on both sides, keep rebuilds the unexpanded operation; otherwise op
      // works on least-significant-first arrays and its result is turned back.
      if (x == null || y == null) return keep(n1, n2);
      return NatOfBits(Msb(op(Lsb(x.Value), Lsb(y.Value))));
    }

    /// <summary>x + y, one bit wider than the wider operand.</summary>
    public static NatExpr BitVecNatAdd(NatExpr n1, NatExpr n2) => NatOp(n1, n2, (x, y) =>
    {
      int n = Math.Max(x.Length, y.Length);
      Tuple<BoolExpr[], BoolExpr> s = AddBits(x, y, F, n);
      // Ext fills the single new top position with the carry out: 3 + 1 in two bits gives sum 00
      // and carry 1, hence 100 = 4.
      return Ext(s.Item1, n + 1, s.Item2);
    }, NatExpr.NewNatAdd);

    /// <summary>x - y in the width of the wider operand; 0 when y is greater than x.</summary>
    public static NatExpr BitVecNatSub(NatExpr n1, NatExpr n2) => NatOp(n1, n2, (x, y) =>
    {
      int n = Math.Max(x.Length, y.Length);
      // Both are zero-extended to n bits before ~y, since AddBits would pad ~y with false instead
      // of true.
      Tuple<BoolExpr[], BoolExpr> d = AddBits(Ext(x, n, F), NotBits(Ext(y, n, F)), T, n);
      // The carry out is 1 exactly when x ≥ y, so ANDing every bit with it clamps at zero: 2 - 3
      // in two bits gives 10 + 00 + 1 = 11 with carry 0, hence 00.
      return Array.ConvertAll(d.Item1, bit => MkBoolConj(bit, d.Item2));
    }, NatExpr.NewNatSub);

    /// <summary>
    /// The sum of the widths always holds the product, as (2^a - 1)(2^b - 1) &lt; 2^(a+b).
    /// </summary>
    public static NatExpr BitVecNatMul(NatExpr n1, NatExpr n2) => NatOp(n1, n2, (x, y) => MulBits(x, y, x.Length + y.Length), NatExpr.NewNatMul);

    /// <summary>
    /// The quotient has the width of n1 and the remainder that of n2; with all-false divisor bits
    /// DivModBits yields all ones and n1 cut to that width.
    /// </summary>
    public static NatExpr BitVecNatDiv(NatExpr n1, NatExpr n2) => NatOp(n1, n2, (x, y) => DivModBits(x, y).Item1, NatExpr.NewNatDiv);

    public static NatExpr BitVecNatMod(NatExpr n1, NatExpr n2) => NatOp(n1, n2, (x, y) => DivModBits(x, y).Item2, NatExpr.NewNatMod);

    /// <summary>The number in w bits, or 2^w - 1 if it needs more (w is given as a bit list).</summary>
    public static NatExpr BitVecNatSat(FSharpList<bool> width, NatExpr n)
    {
      FSharpOption<Bits> x = BitsOfNat(n);
      if (x == null) return NatExpr.NewNatSat(width, n);
      int w = StaticEvaluation.BL2Nat(width);
      BoolExpr[] a = Lsb(x.Value);
      // A number no wider than w is returned as given, not rebuilt.
      if (a.Length <= w) return n;
      BoolExpr over = F;
      // over is set when any bit at position w or above is: with w = 2, 101 (5) saturates to 11
      // (3), while 011 keeps its low bits 11.
      for (int i = w; i < a.Length; i++) over = MkBoolDisj(over, a[i]);
      return NatOfBits(Msb(IteBits(over, Ext(new BoolExpr[0], w, T), Ext(a, w, F))));
    }

    public static NatExpr BitVecNatNext(NatExpr n)
    {
      if (n is NatExpr.NatConst) return n;
      // Only tuple or constant vectors go through BitVecBtvNext; other wrapped vectors fall
      // through to NatNext.
      if (n is NatExpr.NatOfBtv nb && (nb.item.IsBtvOfBoolTup || nb.item.IsBtvConst)) return NatExpr.NewNatOfBtv(BitVecBtvNext(nb.item));
      return NatExpr.NewNatNext(n);
    }

    /// <summary>The absolute value of an integer, as a natural in the width of the integer.</summary>
    public static NatExpr BitVecIntAbs(IntExpr i)
    {
      FSharpOption<Bits> x = BitsOfInt(i);
      if (x == null) return NatExpr.NewIntAbs(i);
      BoolExpr[] a = Lsb(x.Value);
      // Negates when the sign bit is set and reads the result unsigned: 3-bit 101 (-3) gives 011
      // (3), and 100 (-4) stays 100, read as 4.
      return NatOfBits(Msb(IteBits(Sign(a), NegBits(a), a)));
    }

    public static NatExpr NatIte2BitVec(BoolExpr c, NatExpr n1, NatExpr n2) => NatOp(n1, n2, (x, y) =>
    {
      int n = Math.Max(x.Length, y.Length);
      // Naturals are zero-extended to a common width before the per-bit choice.
      return IteBits(c, Ext(x, n, F), Ext(y, n, F));
    }, (t, e) => NatExpr.NewNatIte(c, t, e));

    public static FSharpList<Tuple<BoolExpr, NatExpr>> NatCaseList2BitVec(FSharpList<Tuple<BoolExpr, NatExpr>> cases) =>
      ListModule.Map(FSharpFunc<Tuple<BoolExpr, NatExpr>, Tuple<BoolExpr, NatExpr>>.FromConverter(c => Tuple.Create(Bool2BitVec(c.Item1), Nat2BitVec(c.Item2))), cases);

    /// <summary>
    /// Folds the cases as BtvCase2BitVec does, keeping the whole case when a step has unknown bits.
    /// </summary>
    public static NatExpr NatCase2BitVec(FSharpList<Tuple<BoolExpr, NatExpr>> cases, NatExpr dflt)
    {
      NatExpr result = dflt;
      foreach (Tuple<BoolExpr, NatExpr> c in ListModule.Reverse(cases))
      {
        result = NatIte2BitVec(c.Item1, c.Item2, result);
        if (BitsOfNat(result) == null) return NatExpr.NewNatCase(cases, dflt);
      }
      return result;
    }

    // ------------------------------------------------------------------
    // Integers
    // ------------------------------------------------------------------

    internal static IntExpr IntOp(IntExpr i1, IntExpr i2, Func<BoolExpr[], BoolExpr[], IEnumerable<BoolExpr>> op, Func<IntExpr, IntExpr, IntExpr> keep)
    {
      // Same shape as NatOp, with results wrapped as integers.
      FSharpOption<Bits> x = BitsOfInt(i1), y = BitsOfInt(i2);
      if (x == null || y == null) return keep(i1, i2);
      return IntOfBits(Msb(op(Lsb(x.Value), Lsb(y.Value))));
    }

    /// <summary>x + y, one bit wider than the wider operand.</summary>
    public static IntExpr BitVecIntAdd(IntExpr i1, IntExpr i2) => IntOp(i1, i2, (x, y) =>
    {
      int n = Math.Max(x.Length, y.Length) + 1;
      // Sign-extending both to one bit more than the wider operand prevents overflow: 01 + 01 in
      // two bits becomes 001 + 001 = 010 = 2.
      return AddBits(Ext(x, n, Sign(x)), Ext(y, n, Sign(y)), F, n).Item1;
    }, IntExpr.NewIntAdd);

    public static IntExpr BitVecIntSub(IntExpr i1, IntExpr i2) => IntOp(i1, i2, (x, y) =>
    {
      int n = Math.Max(x.Length, y.Length) + 1;
      // x + ~y + 1 after sign extension: -2 - 1 in two bits becomes 110 + 110 + 1 = 1101, of which
      // the three sum bits 101 are -3.
      return AddBits(Ext(x, n, Sign(x)), NotBits(Ext(y, n, Sign(y))), T, n).Item1;
    }, IntExpr.NewIntSub);

    public static IntExpr BitVecIntMul(IntExpr i1, IntExpr i2) => IntOp(i1, i2, (x, y) =>
    {
      int n = x.Length + y.Length;
      // Sign-extending both to the sum of widths makes the product modulo 2^n exact: -1 · -1 in
      // two bits is 1111 · 1111 mod 16 = 0001.
      return MulBits(Ext(x, n, Sign(x)), Ext(y, n, Sign(y)), n);
    }, IntExpr.NewIntMul);

    /// <summary>Quotient rounding toward zero, one bit wider than the dividend.</summary>
    public static IntExpr BitVecIntDiv(IntExpr i1, IntExpr i2) => IntOp(i1, i2, (x, y) => IntDivModBits(x, y).Item1, IntExpr.NewIntDiv);

    /// <summary>Remainder with the sign of the dividend.</summary>
    public static IntExpr BitVecIntMod(IntExpr i1, IntExpr i2) => IntOp(i1, i2, (x, y) => IntDivModBits(x, y).Item2, IntExpr.NewIntMod);

    /// <summary>The number in w bits, or the bound of w bits it exceeds (w is given as a bit list).</summary>
    public static IntExpr BitVecIntSat(FSharpList<bool> width, IntExpr i)
    {
      FSharpOption<Bits> x = BitsOfInt(i);
      if (x == null) return IntExpr.NewIntSat(width, i);
      int w = StaticEvaluation.BL2Nat(width);
      BoolExpr[] a = Lsb(x.Value);
      // Width zero is returned unchanged, which also keeps limit[w - 1] in range.
      if (a.Length <= w || w == 0) return i;
      BoolExpr s = Sign(a);
      BoolExpr fits = T;
      // The value fits in w bits when every bit from w - 1 upward equals the sign: with w = 3,
      // 01010 (10) fails at bit 3 and saturates to 011 (3), while 11110 (-2) fits and becomes 110.
      for (int k = w - 1; k < a.Length; k++) fits = MkBoolConj(fits, MkBoolEqu(a[k], s));
      BoolExpr[] limit = Ext(new BoolExpr[0], w, MkBoolNeg(s));
      // The bound has the sign at the top and its negation below: 011…1 is the largest w-bit
      // value, 100…0 the smallest.
      limit[w - 1] = s;
      return IntOfBits(Msb(IteBits(fits, Ext(a, w, F), limit)));
    }

    public static IntExpr BitVecIntNext(IntExpr i)
    {
      if (i is IntExpr.IntConst) return i;
      // Constants and tuple vectors step as in BitVecNatNext; anything else becomes IntNext.
      if (i is IntExpr.IntOfBtv ib && (ib.item.IsBtvOfBoolTup || ib.item.IsBtvConst)) return IntExpr.NewIntOfBtv(BitVecBtvNext(ib.item));
      return IntExpr.NewIntNext(i);
    }

    public static IntExpr IntIte2BitVec(BoolExpr c, IntExpr i1, IntExpr i2) => IntOp(i1, i2, (x, y) =>
    {
      int n = Math.Max(x.Length, y.Length);
      // Unlike the natural case, integers are sign-extended so a negative branch keeps its value
      // in the wider width.
      return IteBits(c, Ext(x, n, Sign(x)), Ext(y, n, Sign(y)));
    }, (t, e) => IntExpr.NewIntIte(c, t, e));

    public static FSharpList<Tuple<BoolExpr, IntExpr>> IntCaseList2BitVec(FSharpList<Tuple<BoolExpr, IntExpr>> cases) =>
      ListModule.Map(FSharpFunc<Tuple<BoolExpr, IntExpr>, Tuple<BoolExpr, IntExpr>>.FromConverter(c => Tuple.Create(Bool2BitVec(c.Item1), Int2BitVec(c.Item2))), cases);

    /// <summary>
    /// Folds the cases as BtvCase2BitVec does, keeping the whole case when a step has unknown bits.
    /// </summary>
    public static IntExpr IntCase2BitVec(FSharpList<Tuple<BoolExpr, IntExpr>> cases, IntExpr dflt)
    {
      IntExpr result = dflt;
      foreach (Tuple<BoolExpr, IntExpr> c in ListModule.Reverse(cases))
      {
        result = IntIte2BitVec(c.Item1, c.Item2, result);
        if (BitsOfInt(result) == null) return IntExpr.NewIntCase(cases, dflt);
      }
      return result;
    }
  }
}
