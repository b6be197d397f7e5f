using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Cyvenia.Core;

/// <summary>
/// The parts of the static evaluation that the loops in StaticEvaluation.cs call: integer
/// floor division, the carry helpers of the decimal and two's complement conversions, and the
/// arithmetic on bit lists (most significant bit first; naturals are unsigned and zero-reduced,
/// integers are two's complement and sign-reduced).
/// </summary>
public static partial class StaticEvaluation
{
    /// <summary>
    /// Floored quotient (the first part of DivMod): Div(-7, 2) = -4.
    /// </summary>
    public static int Div(int x, int y) => DivMod(x, y).Item1;

    /// <summary>
    /// Floored remainder (the second part of DivMod), in [0, |y|): Mod(-7, 2) = 1.
    /// </summary>
    public static int Mod(int x, int y) => DivMod(x, y).Item2;

    /// <summary>
    /// Doubles the decimal digit list dl (most significant first) and adds bit b; a carry out of
    /// the top digit becomes a new leading digit.
    /// </summary>
    internal static FSharpList<int> DoubleAndAddBit(FSharpList<int> dl, bool b)
    {
        Tuple<int, FSharpList<int>> t = AddDecimalWithCarry(b, dl);
        return t.Item1 == 0 ? t.Item2 : FSharpList<int>.Cons(t.Item1, t.Item2);
    }

    /// <summary>
    /// Adds the carry to a bit list given least significant bit first, keeping its width (the
    /// carry out of the top bit is dropped); the result is least significant bit first as well.
    /// </summary>
    internal static FSharpList<bool> AddCarry(bool carry, FSharpList<bool> bl)
    {
        if (bl.IsEmpty)
            return FSharpList<bool>.Empty;
        bool b = bl.Head;
        return FSharpList<bool>.Cons(b != carry, AddCarry(b && carry, bl.Tail));
    }

    /// <summary>
    /// Same as AddCarry, used for the signed negation.
    /// </summary>
    internal static FSharpList<bool> AddCarrySigned(bool carry, FSharpList<bool> bl) => AddCarry(carry, bl);

    /// <summary>
    /// The decimal string of a natural number given as a bit list. Example: [true, true, false]
    /// gives "6".
    /// </summary>
    public static string BL2NatDecStr(FSharpList<bool> bl)
        => DigitsToString(AccumulateBits(FSharpList<int>.Cons(0, FSharpList<int>.Empty), bl));

    /// <summary>
    /// The bits of a binary constant "0b...": the first two characters are skipped and each
    /// further character is one bit ('1' true, any other false). Example: "0b0101" gives [false,
    /// true, false, true].
    /// </summary>
    public static FSharpList<bool> BinBitConst2BL(string bvs)
    {
        FSharpList<char> cs = ArrayModule.ToList(bvs.ToCharArray());
        return ListModule.Map(CharIsOneFn.Instance, ListModule.Tail(ListModule.Tail(cs)));
    }

    /// <summary>
    /// Sum bit and carry of three bits: returns (carry, sum).
    /// </summary>
    internal static Tuple<bool, bool> fullAdd(bool a, bool b, bool c)
        => new Tuple<bool, bool>((a && b) || (a && c) || (b && c), a ^ b ^ c);

    /// <summary>
    /// Both lists extended at the head with copies of fill bits to the same length n.
    /// </summary>
    internal static FSharpList<bool> ExtendTo(int n, bool fill, FSharpList<bool> bl)
        => Operators.op_Append(StaticBtvReplicate(fill, Math.Max(0, checked(n - bl.Length))), bl);

    internal static bool SignOf(FSharpList<bool> bl) => !bl.IsEmpty && bl.Head;

    public static FSharpList<bool> StaticNatAdd(FSharpList<bool> A, FSharpList<bool> B)
    {
        int n = Math.Max(A.Length, B.Length);
        Tuple<bool, FSharpList<bool>> r = fullAddChain(ExtendTo(n, false, A), ExtendTo(n, false, B), false);
        return StaticBtvZeroReduct(FSharpList<bool>.Cons(r.Item1, r.Item2));
    }

    /// <summary>
    /// A - B for B &lt;= A (as A + ~B + 1 in the common width); a B greater than A is an error.
    /// </summary>
    public static FSharpList<bool> StaticNatSub(FSharpList<bool> A, FSharpList<bool> B)
    {
        int n = Math.Max(A.Length, B.Length);
        Tuple<bool, FSharpList<bool>> r = fullAddChain(ExtendTo(n, false, A), StaticBtvNeg(ExtendTo(n, false, B)), true);
        if (!r.Item1)
            throw new Global.InternalException("StaticNatSub failed: negative result");
        return StaticBtvZeroReduct(r.Item2);
    }

    public static FSharpList<bool> StaticNatMul(FSharpList<bool> A, FSharpList<bool> B)
    {
        Tuple<FSharpList<bool>, FSharpList<bool>> r = DivModStep(StaticBtvReplicate(false, A.Length), A, B);
        return StaticBtvZeroReduct(Operators.op_Append(r.Item1, r.Item2));
    }


    public static bool StaticNatLes(FSharpList<bool> A, FSharpList<bool> B)
    {
        int n = Math.Max(A.Length, B.Length);
        return NatLessThan(ExtendTo(n, false, A), ExtendTo(n, false, B));
    }

    public static bool StaticNatLeq(FSharpList<bool> A, FSharpList<bool> B)
    {
        int n = Math.Max(A.Length, B.Length);
        return NatLessOrEqual(ExtendTo(n, false, A), ExtendTo(n, false, B));
    }

    public static FSharpList<bool> StaticIntAdd(FSharpList<bool> A, FSharpList<bool> B)
    {
        int n = checked(Math.Max(A.Length, B.Length) + 1);
        Tuple<bool, FSharpList<bool>> r = fullAddChain(ExtendTo(n, SignOf(A), A), ExtendTo(n, SignOf(B), B), false);
        return StaticBtvSignReduct(r.Item2);
    }

    public static FSharpList<bool> StaticIntSub(FSharpList<bool> A, FSharpList<bool> B)
    {
        int n = checked(Math.Max(A.Length, B.Length) + 1);
        Tuple<bool, FSharpList<bool>> r = fullAddChain(ExtendTo(n, SignOf(A), A), StaticBtvNeg(ExtendTo(n, SignOf(B), B)), true);
        return StaticBtvSignReduct(r.Item2);
    }

    internal static FSharpList<bool> StaticIntNeg(FSharpList<bool> A)
        => StaticIntSub(FSharpList<bool>.Cons(false, FSharpList<bool>.Empty), A);

    /// <summary>
    /// Shift-and-add over the bits of a non-negative multiplier: a negative B is handled as
    /// (-A) * (-B).
    /// </summary>
    public static FSharpList<bool> StaticIntMul(FSharpList<bool> A, FSharpList<bool> B)
    {
        if (SignOf(B))
        {
            A = StaticIntNeg(A);
            B = StaticIntNeg(B);
        }
        Tuple<FSharpList<bool>, FSharpList<bool>> r = MulStep(StaticBtvReplicate(false, A.Length), A, B);
        return StaticBtvSignReduct(Operators.op_Append(r.Item1, r.Item2));
    }
}
