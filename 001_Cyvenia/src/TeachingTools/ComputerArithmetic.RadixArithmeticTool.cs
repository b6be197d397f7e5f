/*
 * Renders an HTML teaching page that shows radix-B arithmetic on two digit strings.
 * RadixArithmeticTool reads X, Y, the operation name and the radix from a query collection. It
 * turns each string into a digit array through HexDigitValue, least significant digit first, and
 * checks the digits of both arrays before any operation is shown. The operation name then moves
 * down a chain: NatAdd and NatSub are handled in place, WriteNatOperation takes NatMul, NatDiv and
 * IntAdd, and WriteIntOperation takes IntSub, IntMul and IntDiv. All sections go to Console.Out,
 * and the closing body and html tags follow whichever branch ran.
 */
using System;

namespace Cyvenia.TeachingTools;

public static partial class ComputerArithmetic
{
    /// <summary>
    /// Maps one digit character to its value: uppercase A to F give 10 to 15, and decimal digits
    /// give their own value, so '7' gives 7. Any other character, lowercase 'a' to 'f' and spaces
    /// included, yields int.MaxValue instead of throwing. Bad input therefore reaches the digit
    /// checks in RadixArithmeticTool as a value, not as an exception.
    /// </summary>
    internal static int HexDigitValue(char c)
    {
        if (c == 'A') {
            return 10;
        }
        if (c == 'B') {
            return 11;
        }
        if (c == 'C') {
            return 12;
        }
        if (c == 'D') {
            return 13;
        }
        if (c == 'E') {
            return 14;
        }
        if (c == 'F') {
            return 15;
        }
        // A one-character string parses only when it is a decimal digit; a lone '+' or '-' fails
        // and falls to int.MaxValue.
        return int.TryParse(c.ToString(), out var d) ? d : int.MaxValue;
    }

    /// <summary>
    /// Prints the signed, B-complement operations. The parameters come in the order y1, x1, y2, x2,
    /// so every caller must pass each pair with the y array first; WriteNatOperation forwards them
    /// in that same order. An op that matches none of the three names writes nothing.
    /// </summary>
    internal static void WriteIntOperation(string op, int B, int[] x, int[] y, int[] y1, int[] x1, int[] y2, int[] x2, System.IO.TextWriter ostr, Microsoft.FSharp.Core.Unit unitVar)
    {
        if (string.Equals(op, "IntSub")) {
            Microsoft.FSharp.Core.PrintfModule.PrintFormatToTextWriter<Microsoft.FSharp.Core.Unit>(ostr, (Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.Unit, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>)new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.Unit, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>("<h1>General Scheme of Carry-Ripple Subtraction</h1>\n"));
            // In every pair of print calls, the first flag is true for the general-scheme section
            // and false for the worked section. The second flag is true here, matching the
            // B-complement headings.
            printSubCRA(ostr, true, true, B, x1, y1);
            Microsoft.FSharp.Core.PrintfModule.PrintFormatToTextWriter<Microsoft.FSharp.Core.Unit>(ostr, (Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.Unit, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>)new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.Unit, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>("<h1>Carry-Ripple Subtraction of B-Complement Numbers</h1>\n"));
            // Subtraction uses pair 1 for the general scheme and pair 2 for the worked example.
            // From RadixArithmeticTool these are the ZeroEqualize and SignEqualize results.
            printSubCRA(ostr, false, true, B, x2, y2);
            return;
        }
        if (string.Equals(op, "IntMul")) {
            Microsoft.FSharp.Core.PrintfModule.PrintFormatToTextWriter<Microsoft.FSharp.Core.Unit>(ostr, (Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.Unit, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>)new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.Unit, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>("<h1>General Scheme of Carry-Ripple Multiplication</h1>\n"));
            // Multiplication ignores both equalized pairs and uses the raw x and y in all four
            // sections: carry-ripple first, then carry-save, each as general scheme followed by
            // worked example.
            printMultCRA(ostr, true, true, B, x, y);
            Microsoft.FSharp.Core.PrintfModule.PrintFormatToTextWriter<Microsoft.FSharp.Core.Unit>(ostr, (Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.Unit, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>)new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.Unit, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>("<h1>Carry-Ripple Multiplication of B-Complement Numbers</h1>\n"));
            printMultCRA(ostr, false, true, B, x, y);
            Microsoft.FSharp.Core.PrintfModule.PrintFormatToTextWriter<Microsoft.FSharp.Core.Unit>(ostr, (Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.Unit, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>)new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.Unit, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>("<h1>General Scheme of Carry-Save Multiplication</h1>\n"));
            printMultCSA(ostr, true, true, B, x, y);
            Microsoft.FSharp.Core.PrintfModule.PrintFormatToTextWriter<Microsoft.FSharp.Core.Unit>(ostr, (Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.Unit, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>)new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.Unit, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>("<h1>Carry-Save Multiplication of B-Complement Numbers</h1>\n"));
            printMultCSA(ostr, false, true, B, x, y);
            return;
        }
        if (string.Equals(op, "IntDiv")) {
            Microsoft.FSharp.Core.PrintfModule.PrintFormatToTextWriter<Microsoft.FSharp.Core.Unit>(ostr, (Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.Unit, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>)new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.Unit, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>("<h1>Restoring Division of B-Complement Numbers</h1>\n"));
            // The division trace sits between pre tags, so the whitespace IntDivRestore writes is
            // kept as written in the HTML.
            Microsoft.FSharp.Core.PrintfModule.PrintFormatToTextWriter<Microsoft.FSharp.Core.Unit>(ostr, (Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.Unit, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>)new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.Unit, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>("<pre>\n"));
            IntDivRestore(ostr, true, B, x, y);
            Microsoft.FSharp.Core.PrintfModule.PrintFormatToTextWriter<Microsoft.FSharp.Core.Unit>(ostr, (Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.Unit, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>)new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.Unit, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>("</pre>\n"));
        }
    }

    /// <summary>
    /// Second link of the dispatch chain. It handles NatMul and NatDiv with the second flag false,
    /// under radix-B headings, and IntAdd with it true. Any other name goes unchanged to
    /// WriteIntOperation. NatAdd and NatSub never arrive here from RadixArithmeticTool, because
    /// that method matches them first.
    /// </summary>
    internal static void WriteNatOperation(string op, int B, int[] x, int[] y, int[] y1, int[] x1, int[] y2, int[] x2, System.IO.TextWriter ostr, Microsoft.FSharp.Core.Unit unitVar)
    {
        if (string.Equals(op, "NatMul")) {
            Microsoft.FSharp.Core.PrintfModule.PrintFormatToTextWriter<Microsoft.FSharp.Core.Unit>(ostr, (Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.Unit, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>)new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.Unit, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>("<h1>General Scheme of Carry-Ripple Multiplication</h1>\n"));
            printMultCRA(ostr, true, false, B, x, y);
            Microsoft.FSharp.Core.PrintfModule.PrintFormatToTextWriter<Microsoft.FSharp.Core.Unit>(ostr, (Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.Unit, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>)new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.Unit, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>("<h1>Carry-Ripple Multiplication of Radix-B Numbers</h1>\n"));
            printMultCRA(ostr, false, false, B, x, y);
            Microsoft.FSharp.Core.PrintfModule.PrintFormatToTextWriter<Microsoft.FSharp.Core.Unit>(ostr, (Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.Unit, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>)new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.Unit, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>("<h1>General Scheme of Carry-Save Multiplication</h1>\n"));
            printMultCSA(ostr, true, false, B, x, y);
            Microsoft.FSharp.Core.PrintfModule.PrintFormatToTextWriter<Microsoft.FSharp.Core.Unit>(ostr, (Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.Unit, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>)new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.Unit, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>("<h1>Carry-Save Multiplication of Radix-B Numbers</h1>\n"));
            printMultCSA(ostr, false, false, B, x, y);
            return;
        }
        if (string.Equals(op, "NatDiv")) {
            Microsoft.FSharp.Core.PrintfModule.PrintFormatToTextWriter<Microsoft.FSharp.Core.Unit>(ostr, (Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.Unit, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>)new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.Unit, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>("<h1>Restoring Division of radix-B Numbers</h1>\n"));
            Microsoft.FSharp.Core.PrintfModule.PrintFormatToTextWriter<Microsoft.FSharp.Core.Unit>(ostr, (Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.Unit, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>)new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.Unit, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>("<pre>\n"));
            // Division, like multiplication, works on the raw x and y rather than either equalized
            // pair.
            NatDivRestore(ostr, true, B, x, y);
            Microsoft.FSharp.Core.PrintfModule.PrintFormatToTextWriter<Microsoft.FSharp.Core.Unit>(ostr, (Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.Unit, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>)new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.Unit, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>("</pre>\n"));
            return;
        }
        if (string.Equals(op, "IntAdd")) {
            Microsoft.FSharp.Core.PrintfModule.PrintFormatToTextWriter<Microsoft.FSharp.Core.Unit>(ostr, (Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.Unit, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>)new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.Unit, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>("<h1>General Scheme of Carry-Ripple Addition</h1>\n"));
            // IntAdd splits its arrays as IntSub does: pair 1 feeds the general scheme and pair 2
            // the worked complement addition.
            printAddCRA(ostr, true, true, B, x1, y1);
            Microsoft.FSharp.Core.PrintfModule.PrintFormatToTextWriter<Microsoft.FSharp.Core.Unit>(ostr, (Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.Unit, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>)new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.Unit, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>("<h1>Carry-Ripple Addition of B-Complement Numbers</h1>\n"));
            printAddCRA(ostr, false, true, B, x2, y2);
            return;
        }
        // The same eight arrays are forwarded in the same y-before-x order. Null is passed as the
        // unit argument, because F# represents unit as null.
        WriteIntOperation(op, B, x, y, y1, x1, y2, x2, ostr, null);
    }

    /// <summary>
    /// Entry point; it expects the keys X, Y, oper and radix. NameValueCollection.Get returns null
    /// for a missing key, so Trim then throws NullReferenceException. A non-numeric radix makes
    /// int.Parse throw FormatException.
    /// </summary>
    public static void RadixArithmeticTool(System.Collections.Specialized.NameValueCollection qscoll)
    {
        var X = qscoll.Get("X").Trim();
        var Y = qscoll.Get("Y").Trim();
        var oper = qscoll.Get("oper").Trim();
        var radix = int.Parse(qscoll.Get("radix").Trim());
        // Reversing before mapping puts the least significant digit at index 0: X = "1A" becomes
        // the chars 'A','1' and then the digits [10, 1]. An empty X gives an empty array.
        var x = Microsoft.FSharp.Collections.ArrayModule.Map<char, int>(Microsoft.FSharp.Core.FSharpFunc<char, int>.FromConverter(HexDigitValue), Microsoft.FSharp.Collections.ArrayModule.Reverse<char>(X.ToCharArray()));
        var y = Microsoft.FSharp.Collections.ArrayModule.Map<char, int>(Microsoft.FSharp.Core.FSharpFunc<char, int>.FromConverter(HexDigitValue), Microsoft.FSharp.Collections.ArrayModule.Reverse<char>(Y.ToCharArray()));
        // ZeroEqualize gets the raw digit arrays, and its results xP, yP feed the unsigned add and
        // subtract and the general-scheme pair. SignEqualize also receives the radix, and its
        // results feed only the worked B-complement add and subtract. Both run before validation,
        // on arrays that may still hold int.MaxValue.
        var (xP, yP) = ZeroEqualize(x, y);
        var (xest, yest) = SignEqualize(radix, x, y);
        var ostr = System.Console.Out;
        // Validation checks the raw x and y, not the equalized copies. ForAll is true for an empty
        // array, so an empty X or Y passes this test. An operation is printed only when both
        // arrays pass.
        if (
            Microsoft.FSharp.Collections.ArrayModule.ForAll<int>((Microsoft.FSharp.Core.FSharpFunc<int, bool>)new ComputerArithmetic.XDigitValidator(radix), x) &&
            Microsoft.FSharp.Collections.ArrayModule.ForAll<int>((Microsoft.FSharp.Core.FSharpFunc<int, bool>)new ComputerArithmetic.YDigitValidator(radix), y)
        ) {
            // NatAdd and NatSub are matched first. They use the zero-equalized pair for both the
            // general and the worked section, with the second flag false.
            if (string.Equals(oper, "NatAdd")) {
                Microsoft.FSharp.Core.PrintfModule.PrintFormatToTextWriter<Microsoft.FSharp.Core.Unit>(ostr, (Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.Unit, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>)new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.Unit, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>("<h1>General Scheme of Carry-Ripple Addition</h1>\n"));
                printAddCRA(ostr, true, false, radix, xP, yP);
                Microsoft.FSharp.Core.PrintfModule.PrintFormatToTextWriter<Microsoft.FSharp.Core.Unit>(ostr, (Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.Unit, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>)new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.Unit, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>("<h1>Carry-Ripple Addition of Radix-B Numbers</h1>\n"));
                printAddCRA(ostr, false, false, radix, xP, yP);
            } else if (string.Equals(oper, "NatSub")) {
                Microsoft.FSharp.Core.PrintfModule.PrintFormatToTextWriter<Microsoft.FSharp.Core.Unit>(ostr, (Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.Unit, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>)new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.Unit, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>("<h1>General Scheme of Carry-Ripple Subtraction</h1>\n"));
                printSubCRA(ostr, true, false, radix, xP, yP);
                Microsoft.FSharp.Core.PrintfModule.PrintFormatToTextWriter<Microsoft.FSharp.Core.Unit>(ostr, (Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.Unit, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>)new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.Unit, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>("<h1>Carry-Ripple Subtraction of Radix-B Numbers</h1>\n"));
                printSubCRA(ostr, false, false, radix, xP, yP);
            } else {
                // Every other name goes down the chain. The arrays are passed as (yP, xP) and
                // (yest, xest) to fit the y-before-x parameters, so y1/x1 receive the ZeroEqualize
                // results and y2/x2 the SignEqualize results. A name that no link matches prints
                // no section.
                WriteNatOperation(oper, radix, x, y, yP, xP, yest, xest, ostr, null);
            }
        } else {
            // Each failing operand gets its own message, so both lines appear when both operands
            // are bad. The raw text is HTML-encoded before it goes into the page. The curried
            // printf takes the string first and then the radix: if X = 2G fails for radix 16, the
            // line reads "X = 2G is not to base B=16".
            if (!Microsoft.FSharp.Collections.ArrayModule.ForAll<int>((Microsoft.FSharp.Core.FSharpFunc<int, bool>)new ComputerArithmetic.XDigitValidator(radix), x)) {
                Microsoft.FSharp.Core.PrintfModule.PrintFormatToTextWriter<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.Unit>>>(ostr, (Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.Unit>>, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>)new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.Unit>>, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, System.Tuple<string, int>>("X = %s is not to base B=%d\n")).Invoke(System.Net.WebUtility.HtmlEncode(X)).Invoke(radix);
            }
            // This test is independent of the X test above rather than an else branch, so a bad Y
            // is reported even when X is also bad.
            if (
                Microsoft.FSharp.Collections.ArrayModule.ForAll<int>(
                    (Microsoft.FSharp.Core.FSharpFunc<int, bool>)new ComputerArithmetic.YDigitValidator(radix), y) == false) {
                Microsoft.FSharp.Core.PrintfModule.PrintFormatToTextWriter<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.Unit>>>(ostr, (Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.Unit>>, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>)new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.Unit>>, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, System.Tuple<string, int>>("Y = %s is not to base B=%d\n")).Invoke(System.Net.WebUtility.HtmlEncode(Y)).Invoke(radix);
            }
        }
        // The closing tags are written on every path that reaches this point: after the sections,
        // after the error messages, and after an unmatched operation name.
        Microsoft.FSharp.Core.PrintfModule.PrintFormatToTextWriter<Microsoft.FSharp.Core.Unit>(ostr, (Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.Unit, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>)new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.Unit, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>("</body>\n"));
        Microsoft.FSharp.Core.PrintfModule.PrintFormatToTextWriter<Microsoft.FSharp.Core.Unit>(ostr, (Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.Unit, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>)new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.Unit, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>("</html>\n"));
    }
}
