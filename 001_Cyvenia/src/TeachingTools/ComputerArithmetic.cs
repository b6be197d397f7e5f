/*
 * Implements radix-B arithmetic for teaching on digit arrays stored least significant digit first.
 * A number is read either as a natural or as a B-complement integer, where a leading digit at or
 * above (B+1)/2 marks a negative value. Conversions go through BigInteger: DigitsToNat evaluates
 * digits, NatToDigits writes them back, and RadixComplement plus SignReduce turn a magnitude into
 * a shortest complement form. SignExtend and the Equalize helpers bring operands to a common
 * length, which IntNatAddCRA requires before its ripple-carry loop. ParseNumber and num2Str read
 * and write the text form <[digits]>B with the most significant digit first, and they report
 * failures as TeachingToolFailure.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Numerics;
using Microsoft.FSharp.Collections;
using static Cyvenia.Core.Global;

namespace Cyvenia.TeachingTools
{
    public static partial class ComputerArithmetic
    {
        // divmod x y = (q,r), where x=yq+r and 0<=r<|y|
        internal static Tuple<int, int> divmod(int x, int y)
        {
            // C# division truncates toward zero, so for negative x the remainder can be negative,
            // and the branch below moves it into 0..|y|-1. Example: divmod(-7, 2) first gets q=-3,
            // r=-1, then returns (-4, 1); divmod(-7, -2) gets q=3, r=-1 and returns (4, 1).
            int q = x / y;
            int r = x % y;

            if (r < 0) 
            {
                if (y < 0)
                    return checked(new Tuple<int, int>(q + 1, r - y));
                else
                    return checked(new Tuple<int, int>(q - 1, y + r));
            }
            else
                return new Tuple<int, int>(q, r);
        }

        // ZeroReduce(x) deletes zero in the MSB digit
        public static int[] ZeroReduce(int[] x)
        {
            // Scans down from the most significant end past zero digits, and k stops at 0 so an
            // all-zero array yields {0}. Example: [4,0,0] trims to [4]. The result is always a new
            // array.
            int k = checked(x.Length - 1);
            while (k > 0 && x[k] == 0)
                k = checked(k - 1);
            if (x[k] == 0)
                return new int[] {0};
            int num2 = checked(k + 1);
            int[] clone = new int[num2];
            Array.Copy(x, 0, clone, 0, num2);
            return clone;
        }

        // SignReduce deletes sign extension
        public static int[] SignReduce(int B, int[] x)
        {
            // p is the smallest leading digit that reads as negative, e.g. 5 for B=10 and 1 for
            // B=2.
            int p = checked(((B + 1)) / 2);
            int k = checked(x.Length - 1);

            // A leading 0 is a positive sign extension. Zeros are dropped, but one is kept when
            // the next digit is at least p, since that digit alone would read as negative. Example
            // with B=10: [3,7,0,0] becomes [3,7,0], while [3,2,0,0] becomes [3,2].
            if (x[k] == 0)
            {
                while (k > 0 && x[k] == 0)
                    k = checked(k - 1);
                if (x[k] == 0)
                    return new int[] {0};

                int num2;
                if (x[k] < p)
                    num2 = checked(k + 1);
                else
                    num2 = Math.Min(checked(k + 2), x.Length);
                int[] clone = new int[num2];
                Array.Copy(x, 0, clone, 0, num2);
                return clone;
            }
            else if (x[k] == checked(B - 1))
            {
                // A leading B-1 is a negative sign extension and is dropped the same way, keeping
                // one B-1 when the next digit is below p. Example with B=10: [3,2,9,9] becomes
                // [3,2,9], [7,9] becomes [7], and all nines become {B-1}.
                while (k > 0 && x[k] == checked(B - 1))
                    k = checked(k - 1);
                if (x[k] == checked(B - 1))
                    return new int[] {checked(B - 1)};

                int num3;
                if (x[k] < p)
                    num3 = Math.Min(checked(k + 2), x.Length);
                else
                    num3 = checked(k + 1);
                int[] clone2 = new int[num3];
                Array.Copy(x, 0, clone2, 0, num3);
                return clone2;
            }
            else
            {
                // Any other leading digit has no extension to remove, so the input array itself is
                // returned, not a copy.
                return x;
            }
        }

        // eta(B) n x yields x extended to length n+|x|
        public static int[] SignExtend(int B, int n, int[] x)
        {
            // The current leading digit decides the fill. Below (B+1)/2 the number is non-negative
            // and is padded with 0; otherwise it is padded with B-1, which keeps its complement
            // value. Example with B=10, n=2: [7] becomes [7,9,9], still -3.
            int k = checked(((B + 1)) / 2);

            int a;
            if (x[checked(x.Length - 1)] < k)
                a = 0;
            else
                a = checked(B - 1);

            return ArrayModule.Append<int>(x, ArrayModule.Create<int>(n, a));
        }

        // extend to same length by zero-extension
        public static Tuple<int[], int[]> ZeroEqualize(int[] x, int[] y)
        {
            // Only the shorter array receives zeros, so both results have length max(|x|,|y|).
            // Zero extension keeps the value only for naturals; SignEqualize below is the
            // complement-number counterpart.
            int m = x.Length;
            int n = y.Length;
            int maxlen;

            if (m < n)
                maxlen = n;
            else
                maxlen = m;

            int q = checked(maxlen - m);
            int[] extx = ArrayModule.Append(x, ArrayModule.Create(q, 0));
            q = checked(maxlen - n);
            int[] exty = ArrayModule.Append(y, ArrayModule.Create(q, 0));

            return new Tuple<int[], int[]>(extx, exty);
        }

        // extend to same length by sign-extension
        public static Tuple<int[], int[]> SignEqualize(int B, int[] x, int[] y)
        {
            int m = x.Length;
            int n = y.Length;
            int maxlen;
            if (m < n)
                maxlen = n;
            else
                maxlen = m;

            // q is zero for the longer operand, so only the shorter one is sign-extended. Example
            // with B=10: [7] and [1,2,0] give [7,9,9] and [1,2,0].
            int q = checked(maxlen - m);
            int[] extx = SignExtend(B, q, x);
            q = checked(maxlen - n);
            int[] exty = SignExtend(B, q, y);
            return new Tuple<int[], int[]>(extx, exty);
        }

        // negnat x B = x if x<B/2 || x-B otherwise
        internal static int NormalizeBorrowDigit(int oldB, int oldB2, int x)
        {
            // Digits at or above oldB2 map to x-oldB. With oldB=10 and oldB2=5, 7 becomes -3 while
            // 4 stays 4.
            if (x < oldB2) return x;
            else return checked(x - oldB);
        }

        // Integer to 2-complement number
        public static int[] Int2ComplementNumber(int x, int radixBase)
        {
            // requires radixBase>=2 base of the radix number
            int n;

            // The magnitude is taken with checked negation, so int.MinValue raises
            // OverflowException.
            if (x < 0)
                n = checked(-x);
            else
                n = x;

            // Reading the single digit n in base 1 makes DigitsToNat return n itself, so this step
            // only splits |x| into base-radixBase digits.
            int[] nat = ChangeBaseOfRadixNumber(new int[] {n}, 1, radixBase).Item2;
            // The appended 0 gives a non-negative leading digit before complementing. Example with
            // radixBase=10: x=-3 gives [3,0], complement [7,9], reduced to [7]. x=5 gives [5,0],
            // which SignReduce keeps because 5 alone would read as negative.
            int[] nat0 = ArrayModule.Append(nat, new int[] {0});
            if (x < 0)
                return SignReduce(radixBase, RadixComplement(radixBase, nat0));
            else 
                return SignReduce(radixBase, nat0);
        }

        // digit to string
        // digits larger than 35 not supported
        internal static string dig2str(int x)
        {
            // Digits 10 to 35 map to 'A' to 'Z', since 55 + 10 is the code of 'A'.
            if (x < 10) 
                return x.ToString(CultureInfo.InvariantCulture);
            else if (x < 36)
                return char.ConvertFromUtf32(checked(x + 55));
            else
                throw new TeachingToolFailure("dig2str: digit>35");
        }

        internal static string digit2Str(int[] x)
        {
            // The array is reversed so the most significant digit is printed first.
            return string.Concat(ArrayModule.Reverse<int>(x).Select(dig2str));
        }

        public static string num2Str(int[] x, int B)
        {
            // Up to base 35 each digit is one character, e.g. [3,2,1] with B=10 gives <[123]>10.
            // Above that, digits are decimal numbers joined by semicolons, e.g. <[1;20;3]>40.
            if (B <= 35) 
                return string.Format(CultureInfo.InvariantCulture, "<[{0}]>{1}", string.Concat(ArrayModule.Reverse<int>(x).Select(dig2str)), B);
            else 
                return string.Format(CultureInfo.InvariantCulture, "<[{0}]>{1}", string.Join(";", ArrayModule.Reverse<int>(x).Select(a => a.ToString(CultureInfo.InvariantCulture))), B);
        }

        internal static int ParseDigitChar(char c)
        {
            // Only uppercase letters are accepted; 'A' is 10 and 'Z' is 35.
            if ('0' <= c && c <= '9')
                return checked(c - '0');
            else if ('A' <= c && c <= 'Z')
                return checked(c - 'A' + 10);
            else
                throw new TeachingToolFailure("parseDigit: digit>'Z'");
        }

        public static Tuple<int[], int> ParseNumber(string s)
        {
            try {
                // After spaces are removed, the text <[1A]>16 splits on the bracket characters
                // into the digit part "1A" and the radix "16".
                string filteredString = s.Replace(" ", "");
                string[] segments = filteredString.Split(new char[] { '<', '>', '[', ']', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                int radix = int.Parse(segments[1]);
                // A digit part with ';' or ',' separators, or any radix above 35, is read as one
                // decimal number per digit; otherwise each character is one digit. Example: "1A"
                // in base 16 gives [1,10], reversed to the stored order [10,1].
                string[] nums = segments[0].Split(new char[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries);
                int[] digits;
                if (radix <= 35 && nums.Length == 1)
                    digits = nums[0].ToCharArray().Select(ParseDigitChar).ToArray();
                else
                    digits = nums.Select(a => int.Parse(a)).ToArray();
                // Every digit must be below the radix. Any exception in the block ends in the same
                // TeachingToolFailure, whether it is this one, a bad integer or a missing segment.
                if (digits.All(a => a < radix))
                    return new Tuple<int[], int>(digits.Reverse().ToArray(), radix);
                else
                    throw new TeachingToolFailure("ParseNumber: digits>=base");
            }
            catch (Exception) { throw new TeachingToolFailure("ParseNumber: digits>=base"); }
        }

        internal static int AdjustLeadingDigit(bool isBC, int B, int b, int x)
        {
            // The leading digit is read as signed only in complement mode (isBC), with b as the
            // threshold; e.g. B=10, b=5 maps 9 to -1.
            if (!(isBC)) return x;
            else
            {
                // negnat x B = x if x<B/2 || x-B otherwise
                if (x < b) return x;
                else return checked(x - B);
            }
        }

        internal static int NormalizeSignedDigit(bool isBC, int B, int y)
        {
            // This is the inverse mapping for the final sum digit: a negative carry out becomes
            // the digit y+B, e.g. -1 becomes 9 for B=10.
            if (!(isBC)) return y;
            else
            {
                // negnat0 x B = x if x>=0 || x+B otherwise
                if (y >= 0) return y;
                else return checked(y + B);
            }
        }

        internal static string FormatDigitX(bool printVars, int[] x, int i)
        {
            // With printVars the digit is shown by name, e.g. x[2]; otherwise it is shown by its
            // character from dig2str. The three helpers below do the same for y, c and s.
            if (printVars)
                return string.Format(CultureInfo.InvariantCulture, "x[{0}]", i);
            else
                return dig2str(x[i]);
        }

        internal static string FormatDigitY(bool printVars, int[] y, int i)
        {
            if (printVars)
                return string.Format(CultureInfo.InvariantCulture, "y[{0}]", i);
            else
                return dig2str(y[i]);
        }

        internal static string FormatDigitC(bool printVars, int[] c, int i)
        {
            if (printVars)
                return string.Format(CultureInfo.InvariantCulture, "c[{0}]", i);
            else
                return dig2str(c[i]);
        }

        internal static string FormatDigitS(bool printVars, int[] s, int i)
        {
            if (printVars)
                return string.Format(CultureInfo.InvariantCulture, "s[{0}]", i);
            else
                return dig2str(s[i]);
        }

        public static Tuple<int[], int[]> IntNatAddCRA(bool isBC, int B, int[] x, int[] y)
        {
            int p = checked(((B + 1)) / 2);
            int m = x.Length;
            int n = y.Length;
            // Operands must already have equal length, e.g. from ZeroEqualize or SignEqualize.
            if (m == n)
            {
                // ok
            }
            else
            {
                throw new TeachingToolFailure("IntNatAddCRA: different #digits");
            }
            // c[i] is the carry into position i and s holds the sum digits. Both have one more
            // slot than the operands, so the final carry becomes the extra leading digit.
            int[] c = ArrayModule.ZeroCreate<int>(checked(n + 1));
            int[] s = ArrayModule.ZeroCreate<int>(checked(n + 1));
            int i = 0;
            while (i != checked(n - 1) + 1)
            {
                int a;
                // Only the leading digit of each operand is made signed, so in complement mode a
                // carry of -1 can arise.
                if (i == checked(n - 1))
                {
                    a = AdjustLeadingDigit(isBC, B, p, x[i]);
                }
                else
                {
                    a = x[i];
                }
                int xn = a;

                int b;
                if (i == checked(n - 1))
                {
                    b = AdjustLeadingDigit(isBC, B, p, y[i]);
                }
                else
                {
                    b = y[i];
                }
                int yn = b;

                // divmod keeps the sum digit in 0..B-1 and passes the rest, possibly negative, on
                // as the next carry.
                int z3 = checked(xn + yn + c[i]);
                Tuple<int, int> valueTuple = divmod(z3, B);
                int item3 = valueTuple.Item1;
                int item4 = valueTuple.Item2;
                c[checked(i + 1)] = item3;
                s[i] = item4;
                i = checked(i + 1);
            }
            // Example with isBC, B=10: x=[0,9] and y=[0,9] are each -10. Position 1 sums
            // -1-1+0=-2, so c[2]=-1 and s[1]=8. s[2] becomes 9, and [0,8,9] is -20 in 3-digit
            // complement. Without isBC, [9,9]+[1,0] gives [0,0,1].
            s[n] = NormalizeSignedDigit(isBC, B, c[n]);
            return new Tuple<int[], int[]>(c, s);
        }

        // digits of a natural number to base B (LSMSD); zero has the single digit 0
        internal static int[] NatToDigits(BigInteger value, int B)
        {
            var digits = new System.Collections.Generic.List<int>();
            // The do-while runs at least once, so zero yields the single digit 0. Example: 13 in
            // base 2 gives [1,0,1,1].
            do
            {
                digits.Add((int)(value % B));
                value = value / B;
            } while (value > 0);
            return digits.ToArray();
        }

        // value of a radix-B number given by its digits (LSMSD)
        internal static BigInteger DigitsToNat(int[] x, int B)
        {
            BigInteger value = BigInteger.Zero;
            // Horner evaluation runs from the most significant digit; [3,2,1] with B=10 gives 123,
            // and an empty array gives 0.
            for (int i = checked(x.Length - 1); i >= 0; i--)
                value = value * B + x[i];
            return value;
        }

        // ChangeBaseOfRadixNumber x oldB newB = (value of x, digits of that value to base newB)
        public static Tuple<BigInteger, int[]> ChangeBaseOfRadixNumber(int[] x, int oldB, int newB)
        {
            // The value is computed once and returned with its new digits. Both are treated as
            // naturals, with no sign handling.
            BigInteger value = DigitsToNat(x, oldB);
            return new Tuple<BigInteger, int[]>(value, NatToDigits(value, newB));
        }

        // the same for B-complement numbers: x is read as oldB-complement number, and its value
        // is written as newB-complement number
        public static Tuple<BigInteger, int[]> ChangeBaseOfComplementNumber(int[] x, int oldB, int newB)
        {
            BigInteger value = DigitsToNat(x, oldB);
            // A leading digit at or above (oldB+1)/2 marks a negative number, whose value is the
            // unsigned value minus oldB^|x|; e.g. [7] in base 10 is 7-10=-3.
            if (x[checked(x.Length - 1)] >= checked(oldB + 1) / 2)
                value = value - BigInteger.Pow(oldB, x.Length);
            // As in Int2ComplementNumber, the magnitude gets a leading 0 before complementing.
            // Example: -3 to base 2 gives [1,1,0], complement [1,0,1] (5-8=-3), which SignReduce
            // keeps at full length.
            int[] nat0 = ArrayModule.Append(NatToDigits(BigInteger.Abs(value), newB), new int[] {0});
            if (value < 0)
                return new Tuple<BigInteger, int[]>(value, SignReduce(newB, RadixComplement(newB, nat0)));
            else
                return new Tuple<BigInteger, int[]>(value, SignReduce(newB, nat0));
        }

        // RadixComplement B x is the B-complement of x with the same number of digits, i.e., B^|x| - x
        internal static int[] RadixComplement(int B, int[] x)
        {
            int n = x.Length;
            int[] z = new int[n];
            // Turning each digit into B-1-x[i] gives B^n-1-x, and the initial carry of 1 adds the
            // missing 1. Example with B=10: [3,0] gives [7,9], i.e. 100-3=97. A carry out of the
            // top digit is dropped, so all zeros map to all zeros.
            int carry = 1;
            for (int i = 0; i < n; i++)
            {
                Tuple<int, int> qr = divmod(checked(B - 1 - x[i] + carry), B);
                carry = qr.Item1;
                z[i] = qr.Item2;
            }
            return z;
        }
    }
}
