/*
 * Draws a carry-ripple addition of two digit vectors as an SVG diagram, and computes ripple
 * subtraction with borrows. printAddCRA takes carries and sums from IntNatAddCRA and writes the
 * SVG header and arrow marker. It then draws one column per digit through DrawAdditionStep and
 * ends with an arrow labelled 0 at the right edge. IntNatSubCRA passes each borrow into the next
 * digit position; with isBC the top digits are read as signed by ReduceDigitAtBound, and the final
 * digit is wrapped by WrapNegativeDigit.
 */
using System;
using System.IO;
using System.Globalization;
using Cyvenia.Core;
using static Cyvenia.Core.Global;

namespace Cyvenia.TeachingTools;

public static partial class ComputerArithmetic
{
    /// <summary>CRA printer.</summary>
    public static void printAddCRA(TextWriter ostr, bool printVars, bool isBC,
        int B, int[] x, int[] y)
    {
        int n = x.Length;
        int m = y.Length;
        var (c, s) = IntNatAddCRA(isBC, B, x, y);

        const int dx = 40;
        int w = dx + dx;
        // Each digit column is w = 80 wide and two extra columns are reserved, so m = 3 gives a
        // width of 400.
        var esX   = checked((m + 2) * w);
        var esY   = 3 * dx;

        // Symbolic labels such as x[3] are longer than single digits, so they get the smaller
        // font.
        string fsize = printVars ? "8px" : "12px";
        string fd1 = $"font-family=\"verdana\" font-size=\"{fsize}\" text-anchor=middle baseline-shift=-6";
        string fd2 = $"font-family=\"verdana\" font-size=\"{fsize}\" text-anchor=middle baseline-shift=+6";
        string fd3 = $"font-family=\"verdana\" font-size=\"{fsize}\" text-anchor=left baseline-shift=-6";

        ostr.Write(string.Format(CultureInfo.InvariantCulture, "<svg id=\"AddCRA\" width=\"{0}\" height=\"{1}\">\n", esX, esY));
        ostr.Write("<!-- marker def for arrows -->\n");
        ostr.Write("<defs>\n");
        // The id must match the url(#myArrow) reference used by the arrow drawn below.
        ostr.Write("  <marker id=\"myArrow\" viewBox=\"0 0 10 10\" refX=\"10\" refY=\"5\"\n");
        ostr.Write("        markerUnits=\"strokeWidth\" orient=\"auto\"\n");
        ostr.Write("        markerWidth=\"4\" markerHeight=\"3\">\n");
        ostr.Write("        <polyline points=\"0,0 10,5 0,10 1,5\" fill=\"blue\" />\n");
        ostr.Write("  </marker>\n");
        ostr.Write("</defs>\n");

        for (int i = 0; i <= m - 1; i++)
        {
            DrawAdditionStep(ostr, printVars, x, y, m, s, c, w, fd1, fd2, fd3, i);
        }

        // The arrow sits to the right of all m+1 columns: m = 3 gives outLen 320, x1 360, xout
        // 380, x2 400, so it points leftward into the digits.
        var (outLen, is1) = new Tuple<int, int>(checked((m - 0 + 1) * w), dx);
        int x1 = checked(outLen + dx);
        int xout = checked(x1 + dx / 2);
        int x2 = checked(x1 + dx);
        int y1 = 40 + 40 / 2;
        ostr.Write(string.Format(CultureInfo.InvariantCulture,
            "<line x1=\"{0}\" y1=\"{1}\" x2=\"{2}\" y2=\"{3}\" {4}/>\n",
            x2, y1, x1, y1, "style=\"stroke:blue;stroke-width:2\" marker-end=\"url(#myArrow)\""));
        ostr.Write(string.Format(CultureInfo.InvariantCulture, "<text x=\"{0}\" y=\"{1}\" {2}>{3}</text>", xout, y1, fd2, "0"));
        ostr.Write("</svg>\n");
    }

    /// <summary>
    /// Under isBC, a top digit at or above the given b stands for a negative value: with B = 10 and
    /// b = 5, 7 becomes -3 and 4 stays 4.
    /// </summary>
    internal static int ReduceDigitAtBound(bool isBC, int B, int b, int x) =>
        isBC ? (x < b ? x : checked(x - B)) : x;

    /// <summary>
    /// Under isBC, a negative final digit is shifted up by B, so -1 becomes 9 when B = 10.
    /// </summary>
    internal static int WrapNegativeDigit(bool isBC, int B, int y) =>
        isBC ? (y >= 0 ? y : checked(y + B)) : y;

    /// <summary>
    /// CRA subtraction: returns the borrow digits and the result digits.
    /// </summary>
    public static Tuple<int[], int[]> IntNatSubCRA(bool isBC, int B, int[] x, int[] y)
    {
        // b is B/2 rounded up, the threshold at which ReduceDigitAtBound treats a top digit as
        // negative.
        int b = checked(B + 1) / 2;
        var n = x.Length;
        var m = y.Length;

        if (n != m)
            throw new TeachingToolFailure("SubCRA: different #digits");

        int[] d = new int[checked(m + 1)];
        for (int i = 0; i < d.Length; i++) d[i] = 0;
        int[] c = new int[checked(m + 1)];
        for (int i = 0; i < c.Length; i++) c[i] = 0;

        for (int i = 0; i <= m - 1; i++)
        {
            int xx = i == m - 1 ? ReduceDigitAtBound(isBC, B, b, x[i]) : x[i];
            int yy = i == m - 1 ? ReduceDigitAtBound(isBC, B, b, y[i]) : y[i];
            // Each borrow d[i] feeds step i, so digits go from index 0 upward; xx = 3, yy = 5,
            // d[i] = 0 gives tmp = -2.
            int tmp = checked(xx - (yy + d[i]));
            var (q, r) = divmod(tmp, B);
            // The negated quotient becomes the next borrow and the remainder becomes the result
            // digit.
            checked { d[i + 1] = -q; }
            c[i] = r;
        }
        // The last borrow, negated, forms the extra top digit c[m].
        c[m] = WrapNegativeDigit(isBC, B, checked(-d[m]));

        return new Tuple<int[], int[]>(d, c);
    }

    /// <summary>
    /// printVars picks a symbolic label such as x[2] instead of the digit's value.
    /// </summary>
    internal static string DigitTextOfX(bool printVars, int[] x, int i) =>
        printVars ? ("x[" + i.ToString(CultureInfo.InvariantCulture) + "]") : dig2str(x[i]);

    internal static string DigitTextOfY(bool printVars, int[] y, int i) =>
        printVars ? ("y[" + i.ToString(CultureInfo.InvariantCulture) + "]") : dig2str(y[i]);

    internal static string DigitTextOfC(bool printVars, int[] c, int i) =>
        printVars ? ("c[" + i.ToString(CultureInfo.InvariantCulture) + "]") : dig2str(c[i]);

    internal static string DigitTextOfS(bool printVars, int[] s, int i) =>
        printVars ? ("s[" + i.ToString(CultureInfo.InvariantCulture) + "]") : dig2str(s[i]);
}
