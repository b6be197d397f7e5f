/*
 * Compile-time arithmetic over bit vectors held as F# lists of bool, with the most significant bit
 * at the head except in BitsToDouble, which reads the head as the lowest bit. A decimal string
 * becomes a digit list, is halved over and over to collect parity bits lowest first, and those
 * bits are reversed. Signed values add a leading sign bit; they are negated by inverting bits and
 * passing them to a carry helper, and redundant sign bits are collapsed. Most routines are pure
 * recursions or loops over immutable lists, and errors they detect are raised as
 * Global.InternalException. The only shared state is the singleton Instance field of each
 * function-object class, which the list mappers reuse.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;

namespace Cyvenia.Core;

/// <summary>Static evaluation of expressions</summary>
public static partial class StaticEvaluation
{
    /// <summary>
    /// Returns quotient and remainder so that the remainder is never negative, whatever the signs
    /// of x and y. C# truncates toward zero, so a negative remainder is moved up by |y| and the
    /// quotient moved by -sign(y) to keep x == a*y + b. A y of 0 throws DivideByZeroException at
    /// the first division.
    /// </summary>
    internal static Tuple<int, int> DivMod(int x, int y)
    {
        var a = x / y;
        var b = x % y;
        // Example: x = -7, y = 2 truncates to a = -3, b = -1, and is adjusted to (-4, 1). For y =
        // -2 the same x gives (3, -1), adjusted to (4, 1).
        return b < 0
            ? new Tuple<int, int>(checked(a - Math.Sign(y)), checked(b + Math.Abs(y)))
            : new Tuple<int, int>(a, b);
    }

    /// <summary>
    /// Halves n until it reaches 1, counting the steps, so 8 gives 3 and 9 also gives 3. Only
    /// positive n ever reaches the base case of 1.
    /// </summary>
    public static int FloorLog2(int n) => n == 1 ? 0 : checked(1 + FloorLog2(n / 2));

    /// <summary>
    /// Uses floor(log2(n - 1)) + 1, so exact powers of two are not rounded up. For example, 4 gives
    /// 1 + FloorLog2(3) = 2, and 5 gives 1 + FloorLog2(4) = 3. n = 1 is handled separately because
    /// n - 1 would be 0.
    /// </summary>
    public static int CeilLog2(int n) => n == 1 ? 0 : checked(1 + FloorLog2(n - 1));

    // --- decimal operations

    internal static FSharpList<int> HalveDigits(int c, FSharpList<int> digits)
    {
        // Long division by two of a digit list, most significant digit first, with c as the carry
        // from the digit before. Each digit's carry to the next is Mod(b, 2), and a carry of 1
        // adds 10 to the next digit before Div by 2. The result has the same length as the input
        // and may start with 0.
        if (digits.IsEmpty)
            return FSharpList<int>.Empty;
        var b = digits.Head;
        var rest = digits.Tail;
        // The carry from the previous digit counts as ten in this position, which is why 10 is
        // added before halving.
        if (c == 1)
            return FSharpList<int>.Cons(Div(checked(10 + b), 2), HalveDigits(Mod(b, 2), rest));
        else
            return FSharpList<int>.Cons(Div(b, 2), HalveDigits(Mod(b, 2), rest));
    }

    /// <summary>
    /// Drops the leading zeros that HalveDigits can produce, but never reduces the list below one
    /// digit. [0,0] becomes [0], [0,1,7] becomes [1,7], and an empty list stays empty.
    /// </summary>
    internal static FSharpList<int> StripLeadingZeros(FSharpList<int> dl)
    {
        while (!dl.IsEmpty && dl.Head == 0)
        {
            // Keeps one zero, so an all-zero number still has a digit for the parity recursion to
            // stop on.
            if (dl.Tail.IsEmpty)
                return FSharpList<int>.Cons(0, FSharpList<int>.Empty);
            dl = dl.Tail;
        }
        return dl;
    }

    /// <summary>
    /// Emits the parity of the decimal number, then recurses on the halved number, so the bits come
    /// out least significant first. The recursion ends only at the single digit 0 or 1.
    /// </summary>
    internal static FSharpList<bool> DecimalDigitsToParityBits(FSharpList<int> dl)
    {
        // A single digit from 2 to 9 falls through to the general case and is halved further.
        if (!dl.IsEmpty && dl.Tail.IsEmpty)
        {
            switch (dl.Head)
            {
                case 0:
                    return FSharpList<bool>.Cons(false, FSharpList<bool>.Empty);
                case 1:
                    return FSharpList<bool>.Cons(true, FSharpList<bool>.Empty);
            }
        }
        // The parity comes from the last digit alone, because 10 is even. An empty list reaches
        // ListModule.Last, which throws.
        return FSharpList<bool>.Cons(
            Mod(ListModule.Last(dl), 2) == 1,
            DecimalDigitsToParityBits(StripLeadingZeros(HalveDigits(0, dl))));
    }

    /// <summary>
    /// Skips leading false bits. An all-false or empty list gives the empty list, which callers
    /// must map back to zero.
    /// </summary>
    internal static FSharpList<bool> NormalizeBits(FSharpList<bool> bl)
    {
        while (true)
        {
            if (bl.IsEmpty)
                return FSharpList<bool>.Empty;
            else if (bl.Head)
                return bl;
            else
                bl = bl.Tail;
        }
    }

    /// <summary>
    /// Converts an unsigned decimal string into a bit list with the most significant bit first and
    /// no leading zeros, with zero as the single bit [false].
    /// </summary>
    public static FSharpList<bool> NatDecStr2BL(string s)
    {
        // Uses char.IsDigit, which tests the Unicode decimal-digit category. An empty string
        // passes this check and then fails later in ListModule.Last.
        if (!StringModule.ForAll(CharIsDigitFn.Instance, s)) throw new Global.InternalException("NatDecStr2BL: not a decimal string");

        FSharpList<char> listOfChars = ArrayModule.ToList(s.ToCharArray());
        FSharpList<int> listOfNums = ListModule.Map(CharToDigitFn.Instance, listOfChars);

        // Reversing puts the most significant bit first, so NormalizeBits can strip zeros from the
        // front.
        var res = NormalizeBits(ListModule.Reverse(DecimalDigitsToParityBits(listOfNums)));

        // For "0" the parity list is [false], normalisation empties it, and this restores [false].
        // Nat2BL(0) therefore yields [false].
        return res.IsEmpty ? FSharpList<bool>.Cons(false, FSharpList<bool>.Empty) : res;
    }

    /// <summary>
    /// Doubles a decimal digit list, most significant first, and adds the carry-in at the least
    /// significant end. It returns the carry out of the top digit and the new digits, which have
    /// the same length as the input. The two branches differ only in the base case: cin is passed
    /// down unchanged and seeds the carry (1 or 0) at the end of the list.
    /// </summary>
    internal static Tuple<int, FSharpList<int>> AddDecimalWithCarry(bool cin, FSharpList<int> DL)
    {
        if (cin)
        {
            if (!DL.IsEmpty)
            {
                var a = DL.Head;
                var t = AddDecimalWithCarry(cin, DL.Tail);
                var cout = t.Item1;
                var zs = t.Item2;
                // Each digit becomes 2a plus the carry from the digits to its right. Example with
                // cin = true and [4,7]: 7 gives q = 15, so digit 5 and carry 1; 4 gives q = 9, so
                // the result is (0, [9,5]), which is 47*2+1.
                var q = checked(a + a + cout);
                var r = q % 10;
                return new Tuple<int, FSharpList<int>>(q / 10, FSharpList<int>.Cons(r, zs));
            }
            else
            {
                // The carry-in enters only here, below the least significant digit. A nonzero
                // carry returned at the top must be prepended by the caller.
                return new Tuple<int, FSharpList<int>>(1, FSharpList<int>.Empty);
            }
        }
        else
        {
            if (!DL.IsEmpty)
            {
                var a = DL.Head;
                var t = AddDecimalWithCarry(cin, DL.Tail);
                var cout = t.Item1;
                var zs = t.Item2;
                var q = checked(a + a + cout);
                var r = q % 10;
                return new Tuple<int, FSharpList<int>>(q / 10, FSharpList<int>.Cons(r, zs));
            }
            else
            {
                return new Tuple<int, FSharpList<int>>(0, FSharpList<int>.Empty);
            }
        }
    }

    /// <summary>
    /// Walks the bits from the head and threads the digit list through DoubleAndAddBit once per bit.
    /// </summary>
    internal static FSharpList<int> AccumulateBits(FSharpList<int> dl, FSharpList<bool> bl)
    {
        while (true)
        {
            // With no bits left, the accumulated digits are returned as they are, so an empty bit
            // list returns the starting list unchanged.
            if (bl.IsEmpty)
                return dl;
            else
            {
                var b = bl.Head;
                var bl2 = bl.Tail;
                var dl2 = DoubleAndAddBit(dl, b);
                bl = bl2;
                dl = dl2;
            }
        }
    }

    /// <summary>
    /// Each digit d becomes the character '0' + d. Values outside 0..9 give non-digit characters,
    /// and a sum below zero makes the checked cast throw OverflowException.
    /// </summary>
    internal static String DigitsToString(FSharpList<int> DL)
    {
        FSharpList<char> a = ListModule.Map(DigitToCharFn.Instance, DL);
        return new string(ListModule.ToArray(a));
    }

    /// <summary>
    /// Goes through the decimal text of i rather than through arithmetic, so the result has the
    /// same shape as NatDecStr2BL's: 0 gives [false] and 1 gives [true].
    /// </summary>
    public static FSharpList<bool> Nat2BL(int i)
        => i < 0 ? throw new Global.InternalException("Nat2BL: argument less than 0") : NatDecStr2BL(i.ToString());

    /// <summary>
    /// int.Parse throws OverflowException when the decimal value does not fit in an int.
    /// </summary>
    public static int BL2Nat(FSharpList<bool> bl) => int.Parse(BL2NatDecStr(bl));

    /// <summary>
    /// Inverts every bit, then reverses the list so AddCarry receives it least significant bit
    /// first with a carry of true. Reversing again restores most-significant-first order.
    /// </summary>
    internal static FSharpList<bool> NegateBits(FSharpList<bool> bl)
    {
        FSharpList<bool> bl2 = ListModule.Map(BoolNotFn.Instance, bl);

        FSharpList<bool> bl3 = AddCarry(true, ListModule.Reverse(bl2));

        FSharpList<bool> bl4 = ListModule.Reverse(bl3);
        return bl4;
    }

    /// <summary>
    /// The head bit is read as the sign. When it is set, the text is the minus prefix followed by
    /// the negated bits read as a natural number. ListModule.Head throws on an empty list.
    /// </summary>
    public static string BL2IntDecStrSign(string plus, string minus, FSharpList<bool> bl) =>
        ListModule.Head(bl) ? minus + BL2NatDecStr(NegateBits(bl)) : plus + BL2NatDecStr(bl);

    /// <summary>
    /// A linear scan that returns true at the first element equal to c0. The argument e takes no
    /// part in the search.
    /// </summary>
    internal static bool ContainsChar<T>(char c0, T e, FSharpList<char> xs1)
    {
        while (true)
        {
            if (xs1.IsEmpty)
                return false;
            else
            {
                var xs2 = xs1.Tail;
                var c = xs1.Head;
                if (c0 == c)
                    return true;
                else
                    xs1 = xs2;
            }
        }
    }

    /// <summary>
    /// Same scan as ContainsChar: returns true as soon as an element equals c0, and false at the
    /// end of the list.
    /// </summary>
    internal static bool HasCharMatch<T>(char c0, T e, FSharpList<char> xs1)
    {
        while (true)
        {
            if (xs1.IsEmpty)
                return false;
            else
            {
                var xs2 = xs1.Tail;
                var c = xs1.Head;
                if (c0 == c)
                    return true;
                else
                    xs1 = xs2;
            }
        }
    }

    /// <summary>
    /// Same shape as NegateBits, but the reversed, inverted bits go to AddCarrySigned instead of
    /// AddCarry.
    /// </summary>
    internal static FSharpList<bool> NegateBitsSigned(FSharpList<bool> bl)
    {
        FSharpList<bool> a = ListModule.Map(BoolInvertFn.Instance, bl);
        FSharpList<bool> a1 = AddCarrySigned(true, ListModule.Reverse(a));
        FSharpList<bool> a2 = ListModule.Reverse(a1);
        return a2;
    }

    /// <summary>
    /// Drops each head element that equals its successor and stops at the first change or at the
    /// last element, so at least one element stays. [false,false,true] becomes [false,true],
    /// [true,true] becomes [true], and empty stays empty.
    /// </summary>
    internal static FSharpList<T> CollapseRepeats<T>(FSharpList<T> bl)
    {
        while (true)
        {
            if (bl.IsEmpty)
                return FSharpList<T>.Empty;
            else
            {
                var bl2 = bl.Tail;
                if (bl2.IsEmpty)
                {
                    var a = bl.Head;
                    return FSharpList<T>.Cons(a, FSharpList<T>.Empty);
                }
                else
                {
                    var bl3 = bl2;
                    var a = bl3.Head;
                    var a_ = bl.Head;
                    // Uses F# generic equality, so any T with structural equality compares by
                    // value.
                    if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(a_, a))
                        bl = bl3;
                    else
                        return bl;
                }
            }
        }
    }

    /// <summary>
    /// Parses a signed decimal string whose first character must be '+' or '-'. It builds a
    /// sign-bit-prefixed magnitude, negates it for '-', and collapses duplicate leading sign bits.
    /// </summary>
    public static FSharpList<bool> IntDecStr2BL(string s)
    {
        // An empty string throws here, because ListModule.Head gets an empty list.
        char x = ListModule.Head(ArrayModule.ToList(s.ToCharArray()));
        bool c = ContainsChar(x, x, FSharpList<char>.Cons('+', FSharpList<char>.Cons('-', FSharpList<char>.Empty)));

        bool c2 = HasCharMatch(x, x, FSharpList<char>.Cons('-', FSharpList<char>.Empty));

        var s2 = c ? s[1..] : throw new Global.InternalException("IntDecStr2BL: integer constant " + s + " has no sign");
        FSharpList<bool> x2 = NatDecStr2BL(s2);
        // Zero stays the single bit [false] and no sign bit is added. Any other magnitude gets a
        // false sign bit, so "+0" yields [false].
        FSharpList<bool> bl =
            x2.Equals(FSharpList<bool>.Cons(false, FSharpList<bool>.Empty))
                ? FSharpList<bool>.Cons(false, FSharpList<bool>.Empty)
                : FSharpList<bool>.Cons(false, x2);

        var bl2 = c2 ? NegateBitsSigned(bl) : bl;
        // Negation can leave several equal leading bits, and collapsing them gives the shortest
        // form with the same sign.
        return CollapseRepeats(bl2);
    }

    /// <summary>
    /// A negative int's text already starts with '-', so only non-negative values need the '+' that
    /// IntDecStr2BL requires.
    /// </summary>
    public static FSharpList<bool> Int2BL(int i) => i < 0 ? IntDecStr2BL(i.ToString()) : IntDecStr2BL("+" + i.ToString());

    /// <summary>
    /// int.Parse accepts the leading '+' or '-' that BL2IntDecStrSign writes.
    /// </summary>
    public static int BL2Int(FSharpList<bool> bl) => int.Parse(BL2IntDecStrSign("+", "-", bl));

    /// <summary>
    /// The index arithmetic always gives l = Length - 1, so the last character is dropped and the
    /// rest is parsed; "42x" parses as "42". A one-character string leaves "" and then fails in
    /// NatDecStr2BL. An empty string also reaches NatDecStr2BL with "".
    /// </summary>
    public static FSharpList<bool> NatConstStr2BL(string s)
    {
        var i = checked(s.Length - 2);
        int j = s.Length;
        int k = (i < 0 + j) ? i : 0 + j - 1;
        int l = k - 0 + 1;
        var m = l <= 0 ? string.Empty : s[0..l];
        return NatDecStr2BL(m);
    }

    /// <summary>
    /// Drops the first character and maps the second, 'o', to "0b" and each octal digit to three
    /// bits. "0o17" becomes "0b001111", which BinBitConst2BL then parses.
    /// </summary>
    public static FSharpList<bool> OctBitConst2BL(string bvs)
    {
        FSharpFunc<char, String> a = OctalDigitToBits.Instance;
        // ListModule.Tail throws on an empty string. The second character must be 'o', because any
        // other non-digit throws in OctalDigitToBits.
        var a2 = ListModule.Map(a, ListModule.Tail(ArrayModule.ToList(bvs.ToCharArray())));
        return BinBitConst2BL(StringModule.Concat("", a2));
    }

    /// <summary>
    /// Works like OctBitConst2BL with four bits per digit and 'x' mapped to "0b", so "0xA" becomes
    /// "0b1010".
    /// </summary>
    public static FSharpList<bool> HexBitConst2BL(string bvs)
    {
        FSharpFunc<char, String> a = HexDigitToBits.Instance;
        var a2 = ListModule.Map(a, ListModule.Tail(ArrayModule.ToList(bvs.ToCharArray())));
        return BinBitConst2BL(StringModule.Concat("", a2));
    }

    /// <summary>
    /// Bit n counts from the least significant end, which is why the list is reversed before
    /// indexing. For [true,false,false], n = 2 gives true and n = 0 gives false.
    /// </summary>
    public static bool StaticBoolBitOfBtv(FSharpList<bool> bl, int n)
    {
        bool b;
        try
        {
            b = ListModule.Reverse(bl)[n];
        }
        catch (Exception e)
        {
            // Any failure, including a negative n or an n past the end, surfaces as
            // InternalException.
            throw new Global.InternalException("StaticBoolBitOfBtv failed");
        }

        return b;
    }

    /// <summary>
    /// Returns the value of the first pair whose condition is true, and b only when no condition
    /// holds.
    /// </summary>
    public static bool StaticBoolCase(FSharpList<Tuple<bool, bool>> cL, bool b)
    {
        while (true)
        {
            if (cL.IsEmpty)
                return b;
            else
            {
                var a = cL.Head;
                var cL2 = cL.Tail;
                var x = a.Item1;
                var res = a.Item2;
                if (x)
                    return res;
                else
                    cL = cL2;
            }
        }
    }

    /// <summary>
    /// Inverts every bit of the vector; the length stays the same.
    /// </summary>
    public static FSharpList<bool> StaticBtvNeg(FSharpList<bool> bl) => ListModule.Map(BoolNegateBtv.Instance, bl);

    /// <summary>
    /// Bitwise AND of two vectors of equal length. The recursion depth equals the length, and any
    /// length mismatch throws when the shorter list runs out.
    /// </summary>
    public static FSharpList<bool> StaticBtvConj(FSharpList<bool> blPair_0, FSharpList<bool> blPair_1)
    {
        if (!blPair_0.IsEmpty)
            if (!blPair_1.IsEmpty)
            {
                var a = blPair_1.Head;
                var b = blPair_0.Head;
                var b_ = blPair_1.Tail;
                var a_ = blPair_0.Tail;
                return FSharpList<bool>.Cons(
                    b && a,
                    StaticBtvConj(a_, b_));
            }
            else
                throw new Global.InternalException($"StaticBtvConj: Lists have different lengths {blPair_0} / {blPair_1}");
        else if (blPair_1.IsEmpty)
            return FSharpList<bool>.Empty;
        else
            throw new Global.InternalException($"StaticBtvConj: Lists have different lengths {blPair_0} / {blPair_1}");
    }

    /// <summary>
    /// Bitwise OR with the same equal-length rule and recursion as StaticBtvConj.
    /// </summary>
    public static FSharpList<bool> StaticBtvDisj(FSharpList<bool> blPair_0, FSharpList<bool> blPair_1)
    {
        if (!blPair_0.IsEmpty)
            if (!blPair_1.IsEmpty)
            {
                var b = blPair_1.Head;
                var a = blPair_0.Head;
                var b2 = blPair_1.Tail;
                var a2 = blPair_0.Tail;
                return FSharpList<bool>.Cons(
                    a || b,
                    StaticBtvDisj(a2, b2));
            }
            else
                throw new Global.InternalException("StaticBtvConj: args of different length");
        else if (blPair_1.IsEmpty)
            return FSharpList<bool>.Empty;
        else
            throw new Global.InternalException("StaticBtvConj: args of different length");
    }

    /// <summary>
    /// Bitwise implication: each output bit is !a || b, so it is false only where the first bit is
    /// set and the second is clear.
    /// </summary>
    public static FSharpList<bool> StaticBtvImpl(FSharpList<bool> blPair_0, FSharpList<bool> blPair_1)
    {
        if (!blPair_0.IsEmpty)
            if (!blPair_1.IsEmpty)
            {
                var b = blPair_1.Head;
                var a = blPair_0.Head;
                var b2 = blPair_1.Tail;
                var a2 = blPair_0.Tail;
                return FSharpList<bool>.Cons(
                    !a || b,
                    StaticBtvImpl(a2, b2));
            }
            else
                throw new Global.InternalException("StaticBtvConj: args of different length");
        else if (blPair_1.IsEmpty)
            return FSharpList<bool>.Empty;
        else
            throw new Global.InternalException("StaticBtvConj: args of different length");
    }

    /// <summary>
    /// Bitwise equivalence: each output bit is true where the two inputs agree.
    /// </summary>
    public static FSharpList<bool> StaticBtvEqv(FSharpList<bool> blPair_0, FSharpList<bool> blPair_1)
    {
        if (!blPair_0.IsEmpty)
            if (!blPair_1.IsEmpty)
            {
                var b = blPair_1.Head;
                var a = blPair_0.Head;
                var b2 = blPair_1.Tail;
                var a2 = blPair_0.Tail;
                return FSharpList<bool>.Cons(
                    a == b,
                    StaticBtvEqv(a2, b2));
            }
            else
                throw new Global.InternalException("StaticBtvConj: args of different length");
        else if (blPair_1.IsEmpty)
            return FSharpList<bool>.Empty;
        else
            throw new Global.InternalException("StaticBtvConj: args of different length");
    }

    /// <summary>
    /// Extracts bits n2 down to n1, numbered from the least significant end, as a
    /// most-significant-first list.
    /// </summary>
    public static FSharpList<bool> StaticBtvSegment(FSharpList<bool> B, int n2, int n1)
    {
        try
        {
            var n = checked(B.Length - 1);
            if (n1 < 0 || n2 > n) throw new ArgumentOutOfRangeException();
            // Bit k sits at list index n - k. For length 8 (n = 7), segment 5:2 is the slice 2..5,
            // four elements.
            return checked(B.GetSlice(FSharpOption<int>.Some(n - n2), FSharpOption<int>.Some(n - n1)));
        }
        catch (Exception e)
        {
            throw new Global.InternalException($"StaticBtvSegment: segment {n2}:{n1} is out of bounds for {B}");
        }
    }

    /// <summary>
    /// Returns n copies of b, or the empty list for n below 1.
    /// </summary>
    public static FSharpList<bool> StaticBtvReplicate(bool b, int n)
    {
        var d = n < 1 ? 0uL : (ulong)(n - 1 + 1L);
        ListCollector<bool> b2 = default;
        for (var i = 0ul; i < d; i++)
        {
            b2.Add(b);
        }

        return b2.Close();
    }

    /// <summary>
    /// Fits bv to width n. When bv is wider, it keeps the lowest n bits; when it is narrower, it
    /// prepends zeros. For [1,0,1], n = 2 gives [0,1] and n = 5 gives [0,0,1,0,1].
    /// </summary>
    public static FSharpList<bool> StaticBtvZeroAdjust(int n, FSharpList<bool> bv)
    {
        var i = bv.Length;
        // Indexing the head makes an empty bv throw, even though this method never uses the value.
        var x = bv[0];
        if (n < i)
            return checked(bv.GetSlice(FSharpOption<int>.Some(i - n), FSharpOption<int>.Some(i - 1)));
        var j = checked(n - i);
        // d is the padding count n - i, which is 0 when the widths already match.
        var d = (0uL < (ulong)(j - 1 + 1L)) ? ((ulong)(j - 1 + 1L)) : 0uL;
        ListCollector<bool> b2 = default;
        for (var i2 = 0ul; i2 < d; i2++)
        {
            b2.Add(false);
        }

        return Operators.op_Append(b2.Close(), bv);
    }

    /// <summary>
    /// Same truncation as StaticBtvZeroAdjust, but widening repeats the current head bit instead of
    /// zero. This is sign extension, so [1,0] at width 4 gives [1,1,1,0].
    /// </summary>
    public static FSharpList<bool> StaticBtvSignAdjust(int n, FSharpList<bool> bv)
    {
        int i = bv.Length;
        bool x = bv[0];
        if (n < i)
            return checked(bv.GetSlice(FSharpOption<int>.Some(i - n), FSharpOption<int>.Some(i - 1)));
        var j = checked(n - i);
        var d = (0uL < (ulong)(j - 1 + 1L)) ? ((ulong)(j - 1 + 1L)) : 0uL;
        ListCollector<bool> b2 = default;
        for (var i2 = 0ul; i2 < d; i2++)
        {
            b2.Add(x);
        }

        return Operators.op_Append(b2.Close(), bv);
    }

    /// <summary>
    /// Returns the bit vector of the first case whose condition is true, or bl when none matches.
    /// </summary>
    public static FSharpList<bool> StaticBtvCase(FSharpList<Tuple<bool, FSharpList<bool>>> caseList, FSharpList<bool> bl)
    {
        while (true)
        {
            if (caseList.IsEmpty)
                return bl;
            else
            {
                var a = caseList.Head;
                var x = a.Item1;
                var t = a.Item2;
                var cL = caseList.Tail;
                if (x)
                    return t;
                else
                    caseList = cL;
            }
        }
    }

    /// <summary>
    /// Strips leading false bits but keeps the last bit, so zero stays one bit wide. [0,0,1,0]
    /// gives [1,0] and [0,0] gives [0].
    /// </summary>
    public static FSharpList<bool> StaticBtvZeroReduct(FSharpList<bool> bl)
    {
        while (true)
        {
            if (bl.IsEmpty)
                return FSharpList<bool>.Empty;
            else
            {
                var bl2 = bl.Tail;
                if (bl2.IsEmpty)
                {
                    var x = bl.Head;
                    return FSharpList<bool>.Cons(x, FSharpList<bool>.Empty);
                }
                else
                {
                    var x = bl.Head;
                    if (x)
                        return bl;
                    else
                    {
                        bl = bl2;
                        continue;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Strips leading bits that equal the next bit, so the sign is kept in one bit. [1,1,0] gives
    /// [1,0] and [0,0,0] gives [0].
    /// </summary>
    public static FSharpList<bool> StaticBtvSignReduct(FSharpList<bool> bl)
    {
        while (true)
        {
            if (bl.IsEmpty)
                return FSharpList<bool>.Empty;
            else
            {
                var bl2 = bl.Tail;
                if (bl2.IsEmpty)
                {
                    var x = bl.Head;
                    return FSharpList<bool>.Cons(x, FSharpList<bool>.Empty);
                }
                else
                {
                    var x2 = bl2.Head;
                    var x1 = bl.Head;
                    if (x1 == x2)
                        bl = bl2;
                    else
                        return bl;
                }
            }
        }
    }

    /// <summary>
    /// Unsigned comparison of equal-length, most-significant-first vectors: the first differing
    /// position decides. Equal vectors give false, and lists of different length throw once one of
    /// them runs out.
    /// </summary>
    internal static bool NatLessThan(FSharpList<bool> blPair0, FSharpList<bool> blPair1)
    {
        while (true)
        {
            if (blPair0.IsEmpty != blPair1.IsEmpty)
                throw new Global.InternalException("StaticNatLes failed");
            if (blPair0.IsEmpty)
                return false;

            bool hd = blPair1.Head;
            bool hd2 = blPair0.Head;
            // At the first difference, the second operand is larger exactly when it has the true
            // bit. For 010 against 011, the result is true.
            if (hd2 != hd)
                return hd;
            blPair1 = blPair1.Tail;
            blPair0 = blPair0.Tail;
        }
    }

    /// <summary>
    /// Same scan as NatLessThan, except that equal vectors give true.
    /// </summary>
    internal static bool NatLessOrEqual(FSharpList<bool> blPair0, FSharpList<bool> blPair1)
    {
        while (true)
        {
            if (blPair0.IsEmpty != blPair1.IsEmpty)
                throw new Global.InternalException("StaticNatLeq failed");
            if (blPair0.IsEmpty)
                return true;

            var l1 = blPair1.Head;
            bool l0 = blPair0.Head;
            if (l0 != l1)
                return l1;
            blPair1 = blPair1.Tail;
            blPair0 = blPair0.Tail;
        }
    }

    /// <summary>
    /// Ripple-carry addition of two equal-length, most-significant-first vectors. It returns the
    /// carry out of the top bit and the sum bits, which have the same length as the inputs.
    /// </summary>
    internal static Tuple<bool, FSharpList<bool>> fullAddChain(
        FSharpList<bool> blPair_0, FSharpList<bool> blPair_1, bool cin)
    {
        if (!blPair_0.IsEmpty)
            if (!blPair_1.IsEmpty)
            {
                var a = blPair_1.Head;
                var b = blPair_0.Head;
                var bl = blPair_1.Tail;
                var blPair_0n = blPair_0.Tail;
                // Recursing before adding makes the addition start at the last, least significant
                // element, where cin enters. The carry then travels toward the head.
                var x = fullAddChain(blPair_0n, bl, cin);
                var cout = x.Item1;
                var ls = x.Item2;
                var x2 = fullAdd(b, a, cout);
                var cout2 = x2.Item1;
                var val = x2.Item2;
                return new Tuple<bool, FSharpList<bool>>(cout2, FSharpList<bool>.Cons(val, ls));
            }
            else
                throw new Global.InternalException("fullAddChain failed");
        else if (blPair_1.IsEmpty)
            return new Tuple<bool, FSharpList<bool>>(cin, FSharpList<bool>.Empty);
        else
            throw new Global.InternalException("fullAddChain failed");
    }

    /// <summary>
    /// Widens a single-bit vector to two bits by prepending false, so the caller can peel off the
    /// last bit and still keep a nonempty prefix. Longer vectors are returned unchanged, and an
    /// empty one throws.
    /// </summary>
    internal static FSharpList<bool> ZeroPadTwoBits(FSharpList<bool> bl)
    {
        if (bl.IsEmpty)
            throw new Global.InternalException("StaticNatMul failed");
        if (bl.Tail.IsEmpty)
        {
            var h = bl.Head;
            return FSharpList<bool>.Cons(false, FSharpList<bool>.Cons(h, FSharpList<bool>.Empty));
        }

        return bl;
    }

    /// <summary>
    /// Processes blPair1 from its last element upward. Each level adds A (when the bit is set) or
    /// zeroA to the accumulator from the level below, using StaticNatAdd. The last bit of that sum
    /// is emitted and the remaining prefix is passed up, so emitted bits come out lowest first,
    /// with the higher part in the accumulator.
    /// </summary>
    internal static Tuple<FSharpList<bool>, FSharpList<bool>> DivModStep(
        FSharpList<bool> zeroA, FSharpList<bool> A, FSharpList<bool> blPair1)
    {
        if (blPair1.IsEmpty)
            return new Tuple<FSharpList<bool>, FSharpList<bool>>(zeroA, FSharpList<bool>.Empty);
        var h = blPair1.Head;
        FSharpList<bool> tl = blPair1.Tail;
        var t = DivModStep(zeroA, A, tl);
        FSharpList<bool> rec1 = t.Item2;
        FSharpList<bool> rec0 = t.Item1;
        var x = h ? A : zeroA;
        // Padding means a one-bit sum such as [true] becomes [false,true], so true is emitted and
        // [false] is kept.
        FSharpList<bool> X = ZeroPadTwoBits(StaticNatAdd(rec0, x));
        bool y = X[checked(X.Length - 1)];
        return new Tuple<FSharpList<bool>, FSharpList<bool>>(
            X.GetSlice(FSharpOption<int>.Some(0), FSharpOption<int>.Some(checked(X.Length - 2))),
            FSharpList<bool>.Cons(y, rec1));
    }

    /// <summary>
    /// Runs n steps. Each step records whether B is at most A (via StaticNatLeq), subtracts B from
    /// A when it is, and shifts B right by dropping its last bit. The recorded bits form the
    /// quotient, most significant first, and the final A is the remainder.
    /// </summary>
    internal static Tuple<FSharpList<bool>, FSharpList<bool>> DivModRecursive(int n, FSharpList<bool> A, FSharpList<bool> B)
    {
        switch (n)
        {
            case 0:
                return new Tuple<FSharpList<bool>, FSharpList<bool>>(FSharpList<bool>.Empty, A);
            default:
                var x = StaticNatLeq(B, A);
                var a = x ? StaticNatSub(A, B) : A;
                // Dropping the last element halves B for the next step, so the divisor moves one
                // position down on each pass.
                var u = DivModRecursive(checked(n - 1), a, B.GetSlice(FSharpOption<int>.Some(0), FSharpOption<int>.Some(checked(B.Length - 2))));
                return new Tuple<FSharpList<bool>, FSharpList<bool>>(FSharpList<bool>.Cons(x, u.Item1), u.Item2);
        }
    }

    /// <summary>
    /// Appends n - 1 zeros to B, which shifts it left so that its lowest bit lines up with A's
    /// highest bit. It then runs one step per bit of A and strips leading zeros from the quotient
    /// and the remainder.
    /// </summary>
    internal static Tuple<FSharpList<bool>, FSharpList<bool>> staticNatDivMod(FSharpList<bool> A, FSharpList<bool> B)
    {
        int n = A.Length;
        var t = StaticBtvReplicate(false, checked(n - 1));
        // This extended divisor is n - 1 bits longer than B itself.
        FSharpList<bool> bl = Operators.op_Append(B, t);
        var X = DivModRecursive(n, A, bl);
        FSharpList<bool> z = X.Item2;
        FSharpList<bool> y = X.Item1;
        return new Tuple<FSharpList<bool>, FSharpList<bool>>(StaticBtvZeroReduct(y), StaticBtvZeroReduct(z));
    }

    /// <summary>
    /// Square-and-multiply over the exponent bits, lowest first. The base is squared and the
    /// exponent shifted right on each recursion, and the result is multiplied by A when the dropped
    /// bit is set. The recursion depth equals the bit length of B.
    /// </summary>
    public static FSharpList<bool> StaticNatExp(FSharpList<bool> A, FSharpList<bool> B)
    {
        FSharpList<bool> a = ListModule.Reverse(B);
        if (a.IsEmpty)
            return FSharpList<bool>.Cons(false, FSharpList<bool>.Empty);
        // For a single exponent bit, 1 gives A and 0 gives [true]. An empty exponent gives
        // [false].
        if (a.Tail.IsEmpty)
            return a.Head ? A : FSharpList<bool>.Cons(true, FSharpList<bool>.Empty);

        bool pb = a.Head;
        FSharpList<bool> pr = a.Tail;
        // For B = [1,0], pb is false and the recursion gets exponent [1], so the result is
        // StaticNatMul(A, A).
        var ps = StaticNatMul(A, A);
        FSharpList<bool> po = StaticNatExp(ps, ListModule.Reverse(pr));
        return pb ? StaticNatMul(A, po) : po;
    }

    /// <summary>
    /// Computes the ceiling of the base-2 logarithm from the length of the zero-stripped vector.
    /// Zero throws and one gives [false].
    /// </summary>
    public static FSharpList<bool> StaticNatLog2(FSharpList<bool> bl)
    {
        FSharpList<bool> A = StaticBtvZeroReduct(bl);
        int n = A.Length;
        FSharpList<bool> bl2 = FSharpList<bool>.Cons(false, FSharpList<bool>.Empty);
        if (A.Equals(bl2))
            throw new Global.InternalException("StaticNatLog2: log2 of zero undefined");
        bl2 = FSharpList<bool>.Cons(true, FSharpList<bool>.Empty);
        // When every bit after the leading one is clear, the value is a power of two and the
        // answer is length - 1; otherwise it is length. For example, [1,0,0] gives 2 and [1,0,1]
        // gives 3.
        return A.Equals(bl2)
            ? FSharpList<bool>.Cons(false, FSharpList<bool>.Empty)
            : ListModule.ForAll(BoolNotPredicate.Instance, ListModule.Tail(A))
            ? Nat2BL(checked(n - 1))
            : Nat2BL(n);
    }

    /// <summary>
    /// Returns the vector of the first true case, or bl as the default.
    /// </summary>
    public static FSharpList<bool> StaticNatCase(FSharpList<Tuple<bool, FSharpList<bool>>> caseList, FSharpList<bool> bl)
    {
        while (true)
        {
            if (caseList.IsEmpty)
                return bl;
            else
            {
                var a = caseList.Head;
                var x = a.Item1;
                var t = a.Item2;
                var cL = caseList.Tail;
                if (x)
                    return t;
                else
                    caseList = cL;
            }
        }
    }

    /// <summary>
    /// Duplicates the element of a one-element list, turning [h] into [h,h]. Longer lists pass
    /// through unchanged, and an empty list throws.
    /// </summary>
    internal static FSharpList<T> SquareIfSingle<T>(FSharpList<T> bl)
    {
        if (bl.IsEmpty)
            throw new Global.InternalException("StaticIntMul failed");
        if (bl.Tail.IsEmpty)
        {
            var h = bl.Head;
            return FSharpList<T>.Cons(h, FSharpList<T>.Cons(h, FSharpList<T>.Empty));
        }

        return bl;
    }

    /// <summary>
    /// Same peel-off recursion as DivModStep, but the sums use StaticIntAdd, and a one-bit sum is
    /// widened by repeating its bit rather than by prepending false. This keeps the sign of the
    /// accumulator.
    /// </summary>
    internal static Tuple<FSharpList<bool>, FSharpList<bool>> MulStep(
        FSharpList<bool> zeroA, FSharpList<bool> A, FSharpList<bool> blPair1)
    {
        if (blPair1.IsEmpty)
            return new Tuple<FSharpList<bool>, FSharpList<bool>>(zeroA, FSharpList<bool>.Empty);
        var hd = blPair1.Head;
        FSharpList<bool> tl = blPair1.Tail;
        var t = MulStep(zeroA, A, tl);
        FSharpList<bool> rec1 = t.Item2;
        FSharpList<bool> rec0 = t.Item1;
        var x = hd ? A : zeroA;
        FSharpList<bool> x2 = StaticIntAdd(rec0, x);
        FSharpList<bool> x3 = SquareIfSingle(x2);
        bool x4 = x3[checked(x3.Length - 1)];
        var y = x4;
        return new Tuple<FSharpList<bool>, FSharpList<bool>>(
            x3.GetSlice(FSharpOption<int>.Some(0), FSharpOption<int>.Some(checked(x3.Length - 2))),
            FSharpList<bool>.Cons(y, rec1));
    }

    /// <summary>
    /// Returns the vector of the first true case, or bl when none matches.
    /// </summary>
    public static FSharpList<bool> StaticIntCase(
        FSharpList<Tuple<bool, FSharpList<bool>>> caseList, FSharpList<bool> bl)
    {
        while (true)
        {
            if (caseList.IsEmpty)
                return bl;
            else
            {
                var a = caseList.Head;
                var x = a.Item1;
                var t = a.Item2;
                var cL = caseList.Tail;
                if (x)
                    return t;
                else
                    caseList = cL;
            }
        }
    }

    /// <summary>
    /// Reads the head as the least significant bit and the last element as a sign bit of weight
    /// minus its power of two, in two's complement. [true,false] gives 1, [false,true] gives -2,
    /// [true,true] gives -1, and empty gives 0.
    /// </summary>
    internal static double BitsToDouble(FSharpList<bool> bl)
    {
        if (bl.IsEmpty)
            return 0.0;
        var bl2 = bl.Head;
        var rest = bl.Tail;
        if (rest.IsEmpty)
        {
            if (bl2)
            {
                return -1.0;
            }

            return 0.0;
        }

        var d = BitsToDouble(rest);
        return bl2 ? 1.0 + 2.0 * d : 2.0 * d;
    }

    /// <summary>
    /// Builds the text "0b" followed by one character per bit, so [true,false,true] becomes
    /// "0b101". It returns a closure that passes this text to whatever string sink it is later
    /// given.
    /// </summary>
    public static FSharpFunc<FSharpFunc<string, Unit>, Unit> PrnBtvBL(FSharpList<bool> bl)
    {
        FSharpFunc<bool, String> a = BoolToText.Instance;
        FSharpList<string> rs = ListModule.Map(a, bl);
        var s = StringModule.Concat("", FSharpList<string>.Cons("0b", rs));
        return new ConstantPrinter(s);
    }

    /// <summary>
    /// Function objects such as this one are stateless singletons; callers use Instance instead of
    /// allocating a new object.
    /// </summary>
    [Serializable]
    internal sealed class CharIsDigitFn : FSharpFunc<char, bool>
    {
        [DebuggerNonUserCode]
        internal CharIsDigitFn()
        {
        }

        public override bool Invoke(char c) => char.IsDigit(c);

        internal static readonly StaticEvaluation.CharIsDigitFn Instance = new StaticEvaluation.CharIsDigitFn();
    }

    /// <summary>
    /// Maps a character to its offset from '0'; only '0' to '9' give values from 0 to 9.
    /// </summary>
    [Serializable]
    internal sealed class CharToDigitFn : FSharpFunc<char, int>
    {
        [DebuggerNonUserCode]
        internal CharToDigitFn()
        {
        }

        public override int Invoke(char c) => c - '0';

        internal static readonly StaticEvaluation.CharToDigitFn Instance = new StaticEvaluation.CharToDigitFn();
    }

    [Serializable]
    internal sealed class DigitToCharFn : FSharpFunc<int, char>
    {
        [DebuggerNonUserCode]
        internal DigitToCharFn()
        {
        }

        public override char Invoke(int d) => checked((char) ('0' + d));

        internal static readonly StaticEvaluation.DigitToCharFn Instance = new StaticEvaluation.DigitToCharFn();
    }

    /// <summary>
    /// Logical negation as a reusable F# function object. BoolInvertFn, BoolNegateBtv and
    /// BoolNotPredicate have the same body.
    /// </summary>
    [Serializable]
    internal sealed class BoolNotFn : FSharpFunc<bool, bool>
    {
        [DebuggerNonUserCode]
        internal BoolNotFn()
        {
        }

        public override bool Invoke(bool value) => !value;

        internal static readonly StaticEvaluation.BoolNotFn Instance = new StaticEvaluation.BoolNotFn();
    }

    [Serializable]
    internal sealed class BoolInvertFn : FSharpFunc<bool, bool>
    {
        [DebuggerNonUserCode]
        internal BoolInvertFn()
        {
        }

        public override bool Invoke(bool value) => !value;

        internal static readonly StaticEvaluation.BoolInvertFn Instance = new StaticEvaluation.BoolInvertFn();
    }

    /// <summary>
    /// True only for the character '1'.
    /// </summary>
    [Serializable]
    internal sealed class CharIsOneFn : FSharpFunc<char, bool>
    {
        [DebuggerNonUserCode]
        internal CharIsOneFn()
        {
        }

        public override bool Invoke(char c) => '1' == c;

        internal static readonly StaticEvaluation.CharIsOneFn Instance = new StaticEvaluation.CharIsOneFn();
    }

    /// <summary>
    /// Maps one octal digit to three bits, most significant first, and maps 'o' to "0b". Any other
    /// character throws.
    /// </summary>
    [Serializable]
    internal sealed class OctalDigitToBits : FSharpFunc<char, String>
    {
        [DebuggerNonUserCode]
        internal OctalDigitToBits()
        {
        }

        public override string Invoke(char d)
        {
            switch (d - 48)
            {
                case 0:
                    return "000";
                case 1:
                    return "001";
                case 2:
                    return "010";
                case 3:
                    return "011";
                case 4:
                    return "100";
                case 5:
                    return "101";
                case 6:
                    return "110";
                case 7:
                    return "111";
                default:
                    // After the digit cases, 'o' is the only other character accepted.
                    switch (d - 111)
                    {
                        case 0:
                            return "0b";
                        default:
                            string str = "OctBitConst2BL: not a valid octal digit: " + d.ToString();
                            throw new Global.InternalException(str);
                    }
            }
        }

        internal static readonly StaticEvaluation.OctalDigitToBits Instance = new StaticEvaluation.OctalDigitToBits();
    }

    /// <summary>
    /// Maps one hex digit to four bits, most significant first, and maps 'x' to "0b". Any other
    /// character throws.
    /// </summary>
    [Serializable]
    internal sealed class HexDigitToBits : FSharpFunc<char, String>
    {
        [DebuggerNonUserCode]
        internal HexDigitToBits()
        {
        }

        public override string Invoke(char d)
        {
            switch (d - 48)
            {
                case 0:
                    return "0000";
                case 1:
                    return "0001";
                case 2:
                    return "0010";
                case 3:
                    return "0011";
                case 4:
                    return "0100";
                case 5:
                    return "0101";
                case 6:
                    return "0110";
                case 7:
                    return "0111";
                case 8:
                    return "1000";
                case 9:
                    return "1001";
                default:
                    // Only uppercase 'A' to 'F' are accepted as hex letters.
                    switch (d - 65)
                    {
                        case 0:
                            return "1010";
                        case 1:
                            return "1011";
                        case 2:
                            return "1100";
                        case 3:
                            return "1101";
                        case 4:
                            return "1110";
                        case 5:
                            return "1111";
                        default:
                            switch (d - 120)
                            {
                                case 0:
                                    return "0b";
                                default:
                                    string str = "HexBitConst2BL: not a valid hex digit: " + d.ToString();
                                    throw new Global.InternalException(str);
                            }
                    }
            }
        }

        internal static readonly StaticEvaluation.HexDigitToBits Instance = new StaticEvaluation.HexDigitToBits();
    }

    [Serializable]
    internal sealed class BoolNegateBtv : FSharpFunc<bool, bool>
    {
        [DebuggerNonUserCode]
        internal BoolNegateBtv()
        {
        }

        public override bool Invoke(bool value) => !value;

        internal static readonly StaticEvaluation.BoolNegateBtv Instance = new StaticEvaluation.BoolNegateBtv();
    }

    [Serializable]
    internal sealed class BoolNotPredicate : FSharpFunc<bool, bool>
    {
        [DebuggerNonUserCode]
        internal BoolNotPredicate()
        {
        }

        public override bool Invoke(bool x) => !x;

        internal static readonly StaticEvaluation.BoolNotPredicate Instance = new StaticEvaluation.BoolNotPredicate();
    }

    /// <summary>
    /// Renders a bit as "1" or "0" for PrnBtvBL.
    /// </summary>
    [Serializable]
    internal sealed class BoolToText : FSharpFunc<bool, String>
    {
        [DebuggerNonUserCode]
        internal BoolToText()
        {
        }

        public override string Invoke(bool b) => b ? "1" : "0";

        internal static readonly StaticEvaluation.BoolToText Instance = new StaticEvaluation.BoolToText();
    }

    /// <summary>
    /// Holds fixed text and writes it to the sink passed to Invoke, so the text is printed only
    /// when the closure is invoked.
    /// </summary>
    [Serializable]
    internal sealed class ConstantPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public string Text;

        [DebuggerNonUserCode]
        internal ConstantPrinter(string s)
        {
            this.Text = s;
        }

        public override Unit Invoke(FSharpFunc<string, Unit> strFn) => strFn.Invoke(this.Text);
    }

    [Serializable]
    internal sealed partial class PendingStringPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
        /// <summary>
        /// Set once by the constructor and passed unchanged to the sink on every Invoke.
        /// DeferredStringPrinter, LazyStringPrinter and TextPrinterClosure have the same body.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public string Text;

        [DebuggerNonUserCode]
        internal PendingStringPrinter(string s)
        {
            this.Text = s;
        }

        public override Unit Invoke(FSharpFunc<string, Unit> strFn) => strFn.Invoke(this.Text);
    }

    [Serializable]
    internal sealed partial class DeferredStringPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public string Text;

        [DebuggerNonUserCode]
        internal DeferredStringPrinter(string s)
        {
            this.Text = s;
        }

        public override Unit Invoke(FSharpFunc<string, Unit> strFn) => strFn.Invoke(this.Text);
    }

    [Serializable]
    internal sealed partial class NatPrinterFactory : FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>
    {
        /// <summary>
        /// Returned as it is by every Invoke; precOut plays no part. IntPrinterFactory and
        /// BitPrinterFactory work the same way.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<FSharpFunc<string, Unit>, Unit> Printer;

        [DebuggerNonUserCode]
        internal NatPrinterFactory(FSharpFunc<FSharpFunc<string, Unit>, Unit> prnFn)
        {
            this.Printer = prnFn;
        }

        public override FSharpFunc<FSharpFunc<string, Unit>, Unit> Invoke(int precOut) => this.Printer;
    }

    [Serializable]
    internal sealed partial class LazyStringPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public string Text;

        [DebuggerNonUserCode]
        internal LazyStringPrinter(string s)
        {
            this.Text = s;
        }

        public override Unit Invoke(FSharpFunc<string, Unit> strFn) => strFn.Invoke(this.Text);
    }

    [Serializable]
    internal sealed partial class IntPrinterFactory : FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<FSharpFunc<string, Unit>, Unit> Printer;

        [DebuggerNonUserCode]
        internal IntPrinterFactory(FSharpFunc<FSharpFunc<string, Unit>, Unit> prnFn)
        {
            this.Printer = prnFn;
        }

        public override FSharpFunc<FSharpFunc<string, Unit>, Unit> Invoke(int precOut) => this.Printer;
    }

    [Serializable]
    internal sealed partial class TextPrinterClosure : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public string Text;

        [DebuggerNonUserCode]
        internal TextPrinterClosure(string s)
        {
            this.Text = s;
        }

        public override Unit Invoke(FSharpFunc<string, Unit> strFn) => strFn.Invoke(this.Text);
    }

    [Serializable]
    internal sealed partial class BitPrinterFactory : FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<FSharpFunc<string, Unit>, Unit> Printer;

        [DebuggerNonUserCode]
        internal BitPrinterFactory(FSharpFunc<FSharpFunc<string, Unit>, Unit> prnFn)
        {
            this.Printer = prnFn;
        }

        public override FSharpFunc<FSharpFunc<string, Unit>, Unit> Invoke(int precOut) => this.Printer;
    }
}
