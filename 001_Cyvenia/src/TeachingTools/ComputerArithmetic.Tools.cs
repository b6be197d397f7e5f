using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Numerics;

namespace Cyvenia.TeachingTools;

/// <summary>
/// Utilities for presenting basic computer arithmetic.
/// </summary>
public static partial class ComputerArithmetic
{
    /// <summary>
    /// Prints a number as the sum of its digits times powers of the base.
    /// </summary>
    /// <param name="xName">Display name of the number.</param>
    /// <param name="radixB">Base displayed along the expansion.</param>
    /// <param name="xVec">Digits with the least significant digit first.</param>
    internal static void WriteResidueExpansion(string xName, string radixB, ComputerArithmetic.ArithmeticNumber[] xVec) {
        // xVec must be non-empty: with no digits, last is -1 and xVec[last] throws. The highest
        // index holds the most significant digit, so it is printed first with the name and "=".
        int last = checked(xVec.Length - 1);
        // The leading term has its own format so that " + " appears only between terms. For
        // example, xVec = [1,0,1] with base "2" prints "x = 1 * 2^2 + 0 * 2^1 + 1 * 2^0".
        FSharpFunc<string, FSharpFunc<ComputerArithmetic.ArithmeticNumber, FSharpFunc<string, FSharpFunc<int, Unit>>>> leadingTerm = ExtraTopLevelOperators.PrintFormatToTextWriter<FSharpFunc<string, FSharpFunc<ComputerArithmetic.ArithmeticNumber, FSharpFunc<string, FSharpFunc<int, Unit>>>>>(Console.Out, new PrintfFormat<FSharpFunc<string, FSharpFunc<ComputerArithmetic.ArithmeticNumber, FSharpFunc<string, FSharpFunc<int, Unit>>>>, TextWriter, Unit, Unit, Tuple<string, ComputerArithmetic.ArithmeticNumber, string, int>>("     %s = %O * %s^%d"));
        FSharpFunc<string, ComputerArithmetic.ArithmeticNumber>.InvokeFast(leadingTerm, xName, xVec[last], radixB, last);
        // Counts down so that the powers are printed in descending order. Index last was already
        // printed above.
        for (int i = checked(xVec.Length - 2); i >= 0; i--) {
            FSharpFunc<ComputerArithmetic.ArithmeticNumber, FSharpFunc<string, FSharpFunc<int, Unit>>> term = ExtraTopLevelOperators.PrintFormatToTextWriter<FSharpFunc<ComputerArithmetic.ArithmeticNumber, FSharpFunc<string, FSharpFunc<int, Unit>>>>(Console.Out, new PrintfFormat<FSharpFunc<ComputerArithmetic.ArithmeticNumber, FSharpFunc<string, FSharpFunc<int, Unit>>>, TextWriter, Unit, Unit, Tuple<ComputerArithmetic.ArithmeticNumber, string, int>>(" + %O * %s^%d"));
            FSharpFunc<ComputerArithmetic.ArithmeticNumber, string>.InvokeFast(term, xVec[i], radixB, i);
        }
        // Ends the expansion line. A single-digit vector skips the loop and prints only the
        // leading term.
        ExtraTopLevelOperators.PrintFormatToTextWriter<Unit>(Console.Out, new PrintfFormat<Unit, TextWriter, Unit, Unit>("\n"));
    }

    /// <summary>
    /// Computes the integer binary logarithm.
    /// </summary>
    /// <param name="i">A positive number.</param>
    /// <returns>The largest <c>k</c> with <c>2^k &lt;= i</c>.</returns>
    internal static int Log2(int i) {
        // i must be at least 1. Halving rounds down, so each step adds one until 1 is reached. For
        // example, Log2(10) = 1 + Log2(5) = 2 + Log2(2) = 3 + Log2(1) = 3.
        if (i == 1)
            return 0;
        else
          return checked(1 + ComputerArithmetic.Log2(i / 2));
    }

    /// <summary>
    /// HTML-tool entry point for decoding a residue number system vector.
    /// </summary>
    /// <param name="qscoll">Query-string payload from the tool endpoint.</param>
    public static void ResidueArithmeticTool(NameValueCollection qscoll) {
        // Moduli are comma-separated. Empty entries from doubled or trailing commas are dropped,
        // and any other non-numeric entry makes BigInteger.Parse throw.
        BigInteger[] ms = qscoll.Get("Primes").Trim().Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries).Select(BigInteger.Parse).ToArray();
        // Several residue vectors may be given, separated by ";" or line breaks (either CR or LF).
        // Each vector's residues are separated by commas.
        string[][] xss = qscoll.Get("RNSNumbers").Trim().Split(new[] { ";", "\n", "\r" }, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries)).ToArray();
        BigInteger[][] x = xss.Select(xs => xs.Select(BigInteger.Parse).ToArray()).ToArray();
        // Each row of x is one residue vector, read against the moduli in ms in the same order.
        BigInteger[] a = ComputerArithmetic.DecodeRNS(false, ms, x);
        // Closes the page after the decoding output.
        ExtraTopLevelOperators.PrintFormatToTextWriter<Unit>(Console.Out, new PrintfFormat<Unit, TextWriter, Unit, Unit>("</body>\n"));
        ExtraTopLevelOperators.PrintFormatToTextWriter<Unit>(Console.Out, new PrintfFormat<Unit, TextWriter, Unit, Unit>("</html>\n"));
    }

    /// <summary>
    /// HTML-tool entry point for converting a radix number between two bases.
    /// </summary>
    /// <param name="qscoll">Query-string payload from the tool endpoint.</param>
    public static void RadixBaseConverterTool(NameValueCollection qscoll)
    {
        string numberFormat = qscoll.Get("numberFormat").Trim();
        int oldBase = int.Parse(qscoll.Get("oldB").Trim());
        int newBase = int.Parse(qscoll.Get("newB").Trim());
        string num = qscoll.Get("num").Trim();
        // ParseNumber takes the "<[digits]>base" notation. For example, num "1,0,1" with oldB 2
        // becomes "<[1,0,1]>2". The base is formatted with the invariant culture so the text does
        // not depend on the server locale.
        int[] digits = ComputerArithmetic.ParseNumber($"<[{num}]>{oldBase.ToString(CultureInfo.InvariantCulture)}").Item1;
        // The comparison is ordinal and case-sensitive. Any numberFormat other than exactly
        // "Radix-B" is converted as a B-complement number. Item1 is the decimal value and Item2
        // the digits in the new base.
        Tuple<BigInteger, int[]> tuple = string.Equals(numberFormat, "Radix-B") ? ComputerArithmetic.ChangeBaseOfRadixNumber(digits, oldBase, newBase) : ComputerArithmetic.ChangeBaseOfComplementNumber(digits, oldBase, newBase);
        int[] newDigits = tuple.Item2;
        BigInteger value = tuple.Item1;
        string oldStr = ComputerArithmetic.num2Str(digits, oldBase);
        string newStr = ComputerArithmetic.num2Str(newDigits, newBase);
        // Must test the same string as the conversion above, so that the heading matches the
        // conversion actually done.
        if (string.Equals(numberFormat, "Radix-B"))
        {
            ExtraTopLevelOperators.PrintFormatToTextWriter<Unit>(Console.Out, new PrintfFormat<Unit, TextWriter, Unit, Unit>("<h1>Base Conversion for Radix-B Numbers</h1>\n"));
            FSharpFunc<int, string>.InvokeFast(ExtraTopLevelOperators.PrintFormatToTextWriter<FSharpFunc<int, FSharpFunc<string, FSharpFunc<BigInteger, Unit>>>>(Console.Out, new PrintfFormat<FSharpFunc<int, FSharpFunc<string, FSharpFunc<BigInteger, Unit>>>, TextWriter, Unit, Unit, Tuple<int, string, BigInteger>>("The given radix-%d number %s is %O in decimal \n")), oldBase, oldStr, value);
            FSharpFunc<int, string>.InvokeFast(ExtraTopLevelOperators.PrintFormatToTextWriter<FSharpFunc<int, FSharpFunc<string, Unit>>>(Console.Out, new PrintfFormat<FSharpFunc<int, FSharpFunc<string, Unit>>, TextWriter, Unit, Unit, Tuple<int, string>>("and it is the radix-%d number %s.\n")), newBase, newStr);
        }
        else
        {
            ExtraTopLevelOperators.PrintFormatToTextWriter<Unit>(Console.Out, new PrintfFormat<Unit, TextWriter, Unit, Unit>("<h1>Base Conversion for B-Complement Numbers</h1>\n"));
            // This branch shows the user's input text, HTML-encoded, where the radix branch shows
            // the parsed digits.
            FSharpFunc<int, string>.InvokeFast(ExtraTopLevelOperators.PrintFormatToTextWriter<FSharpFunc<int, FSharpFunc<string, FSharpFunc<BigInteger, Unit>>>>(Console.Out, new PrintfFormat<FSharpFunc<int, FSharpFunc<string, FSharpFunc<BigInteger, Unit>>>, TextWriter, Unit, Unit, Tuple<int, string, BigInteger>>("%d-complement number %s is %O in decimal \n")), oldBase, WebUtility.HtmlEncode(num), value);
            FSharpFunc<int, string>.InvokeFast(ExtraTopLevelOperators.PrintFormatToTextWriter<FSharpFunc<int, FSharpFunc<string, Unit>>>(Console.Out, new PrintfFormat<FSharpFunc<int, FSharpFunc<string, Unit>>, TextWriter, Unit, Unit, Tuple<int, string>>("and it is the %d-complement number %s.\n")), newBase, newStr);
        }
    }

    /// <summary>
    /// Writes digits as one string, most significant digit first.
    /// </summary>
    /// <param name="x">Digits with the least significant digit first.</param>
    /// <returns>The concatenated digits in reverse order.</returns>
    internal static string JoinDigitsReversed(int[] x) {
        // Digits are stored least significant first, so they are reversed for display. For
        // example, [3,2,1] gives "123". Digits above 9 run together without a separator.
        return string.Join("", ArrayModule.Reverse<int>(x).Select(i => i.ToString(CultureInfo.InvariantCulture)).ToArray());
    }

    /// <summary>
    /// Denormalises a floating-point mantissa whose exponent is below <c>minExp</c>.
    /// </summary>
    /// <param name="mDigits">Number of digits in the mantissa.</param>
    /// <param name="minExp">Minimal exponent allowed by the format.</param>
    /// <param name="sign">Sign flag.</param>
    /// <param name="mantissa">Mantissa digits with the least significant digit first.</param>
    /// <param name="exp">Original exponent.</param>
    /// <returns>The unchanged number, or the mantissa shifted so that the exponent becomes <c>minExp</c>.</returns>
    internal static FSharpOption<Tuple<TSign, int[], int>> Denormalize<TSign>(int mDigits, int minExp, TSign sign, int[] mantissa, int exp, Unit unitVar) {
        // An exponent already within range leaves the number unchanged.
        if (minExp <= exp)
            return FSharpOption<Tuple<TSign, int[], int>>.Some(new Tuple<TSign, int[], int>(sign, mantissa, exp));
        // When the shift is at least the mantissa length, every digit would be shifted out. The
        // result is then an all-zero mantissa at minExp.
        if (mDigits <= checked(minExp - exp))
            return FSharpOption<Tuple<TSign, int[], int>>.Some(new Tuple<TSign, int[], int>(sign, ArrayModule.Create<int>(mDigits, 0), minExp));
        else {
            // Each step the exponent is raised costs one low-order mantissa digit. For example,
            // mDigits 4, minExp -3, exp -5 gives shift 2, and mantissa [d0,d1,d2,d3] becomes
            // [d2,d3,0,0].
            int shift = checked(minExp - exp);
            int[] array = ArrayModule.Create<int>(shift, 0);
            // Because digits are least significant first, dropping the front drops the lowest
            // digits. The zeros go on the high end, so the length stays equal to the original
            // length.
            int[] item = ArrayModule.Append<int>(shift < mantissa.Length ? mantissa[shift..] : Array.Empty<int>(), array);
            return FSharpOption<Tuple<TSign, int[], int>>.Some(new Tuple<TSign, int[], int>(sign, item, minExp));
        }
    }

    /// <summary>
    /// Prints the out-of-range explanation for numbers below the exponent range.
    /// </summary>
    /// <param name="mDigits">Number of digits in the mantissa.</param>
    /// <param name="minExp">Minimal exponent allowed by the format.</param>
    /// <param name="maxExp">Maximal exponent allowed by the format.</param>
    /// <param name="exp">Original exponent.</param>
    internal static void ReportExponentOutOfRange(int mDigits, int minExp, int maxExp, int exp, Unit unitVar) {
        // This uses the same test as Denormalize: the shift minExp - exp must be smaller than
        // mDigits for some digits to survive. For example, mDigits 4, minExp -3 and exp -5 takes
        // this branch, but exp -8 (shift 5) takes the zero branch.
        if (mDigits > checked(minExp - exp))
        {
            ExtraTopLevelOperators.PrintFormatToTextWriter<Unit>(Console.Out, new PrintfFormat<Unit, TextWriter, Unit, Unit>("The given number is outside the range of representable \n"));
            // The exponent, minExp and maxExp are passed curried in that order to fill the three
            // %d placeholders.
            ExtraTopLevelOperators.PrintFormatToTextWriter<FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, Unit>>>>(Console.Out, new PrintfFormat<FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, Unit>>>, TextWriter, Unit, Unit, Tuple<int, int, int>>("normalized numbers since %d&notin;{%d,...,%d}. \n")).Invoke(exp).Invoke(minExp).Invoke(maxExp);
            ExtraTopLevelOperators.PrintFormatToTextWriter<Unit>(Console.Out, new PrintfFormat<Unit, TextWriter, Unit, Unit>("However, since the difference between the exponent and \n"));
            ExtraTopLevelOperators.PrintFormatToTextWriter<Unit>(Console.Out, new PrintfFormat<Unit, TextWriter, Unit, Unit>("the minimally allowed exponent is less than or equal to \n"));
            ExtraTopLevelOperators.PrintFormatToTextWriter<Unit>(Console.Out, new PrintfFormat<Unit, TextWriter, Unit, Unit>("the number of digits of the mantissa, we can denormalize \n"));
            ExtraTopLevelOperators.PrintFormatToTextWriter<Unit>(Console.Out, new PrintfFormat<Unit, TextWriter, Unit, Unit>("the number and will still obtain a non-zero number with \n"));
            ExtraTopLevelOperators.PrintFormatToTextWriter<Unit>(Console.Out, new PrintfFormat<Unit, TextWriter, Unit, Unit>("some informative digits in the mantissa.\n"));
        }
        else
        {
            ExtraTopLevelOperators.PrintFormatToTextWriter<Unit>(Console.Out, new PrintfFormat<Unit, TextWriter, Unit, Unit>("The given number is outside the range of representable \n"));
            ExtraTopLevelOperators.PrintFormatToTextWriter<FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, Unit>>>>(Console.Out, new PrintfFormat<FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, Unit>>>, TextWriter, Unit, Unit, Tuple<int, int, int>>("normalized numbers since %d&notin;{%d,...,%d}, \n")).Invoke(exp).Invoke(minExp).Invoke(maxExp);
            ExtraTopLevelOperators.PrintFormatToTextWriter<Unit>(Console.Out, new PrintfFormat<Unit, TextWriter, Unit, Unit>("and even denormalization will shift out all non-zero \n"));
            ExtraTopLevelOperators.PrintFormatToTextWriter<Unit>(Console.Out, new PrintfFormat<Unit, TextWriter, Unit, Unit>("digits outside the mantissa. The result will therefore \n"));
            ExtraTopLevelOperators.PrintFormatToTextWriter<Unit>(Console.Out, new PrintfFormat<Unit, TextWriter, Unit, Unit>("be denormalized to number zero. \n"));
        }
    }
}
