/*
 * Writes the SVG fragment for one column i of an addition diagram: a shaded box, an "x+y" label, a
 * vertical arrow down to the sum digit, and a leftward carry arrow into the next column. All
 * coordinates are derived from i, so higher columns sit further left. The last column instead
 * bends the carry down into an extra sum digit s[N]. The arrowheads refer to a marker with id
 * "myArrow", which the surrounding SVG must define.
 */
using System;
using System.IO;

namespace Cyvenia.TeachingTools;

public static partial class ComputerArithmetic
{
    internal static void DrawAdditionStep(
        TextWriter ostr, bool printVars, int[] x, int[] y, int N, int[] s, int[] c, int unit2,
        string styleText1, string styleText2, string styleText3, int i)
    {
        const int size = 40;
        // The box's left edge, with checked arithmetic so overflow throws. For example, N=4 and
        // unit2=50 give 250 for i=0 and 100 for i=3.
        var clientWidth = checked((N - i + 1) * unit2);
        int box_mid = checked(clientWidth - size);
        // box_left and box_right lie 20 on either side of clientWidth, so box_right is the
        // horizontal centre of the 40-wide rect.
        int box_left = checked(clientWidth - size / 2);
        int box_right = checked(clientWidth + size / 2);
        int box_out_left = checked(box_left - size);
        // With size 40 these rows come out at 60, 80, 100 and 120.
        int arrow_upcarry_y = size + size / 2;
        int uparrow_y = size + size;
        int arrow_ret_y = uparrow_y + size / 2;
        int uparrow_end_y = uparrow_y + size;

        ostr.Write(FormattableString.Invariant($"<rect x=\"{clientWidth}\" y=\"{size}\" width=\"{size}\" height=\"{size}\" style=\"fill: rgb(220,220,255)\"/>\n"));

        ostr.Write(FormattableString.Invariant($"<text x=\"{box_right}\" y=\"{arrow_upcarry_y}\" {styleText1}>{string.Concat(FormatDigitX(printVars, x, i), "+", FormatDigitY(printVars, y, i))}</text>"));
        ostr.Write(FormattableString.Invariant($"<line x1=\"{box_right}\" y1=\"{uparrow_y}\" x2=\"{box_right}\" y2=\"{uparrow_end_y}\" style=\"stroke:blue;stroke-width:2\" marker-end=\"url(#myArrow)\"/>\n"));
        ostr.Write(FormattableString.Invariant($"<text x=\"{checked(box_right + 4)}\" y=\"{arrow_ret_y}\" {styleText3}>{FormatDigitS(printVars, s, i)}</text>"));

        // Only the top column has no neighbour to carry into, so its carry c[N] turns down to
        // become the extra sum digit s[N].
        if (i == checked(N - 1))
        {
            ostr.Write(FormattableString.Invariant($"<line x1=\"{clientWidth}\" y1=\"{arrow_upcarry_y}\" x2=\"{box_out_left}\" y2=\"{arrow_upcarry_y}\" style=\"stroke:blue;stroke-width:2\"/>\n"));
            ostr.Write(FormattableString.Invariant($"<text x=\"{box_left}\" y=\"{arrow_upcarry_y}\" {styleText2}>{FormatDigitC(printVars, c, N)}</text>"));

            ostr.Write(FormattableString.Invariant($"<line x1=\"{box_out_left}\" y1=\"{arrow_upcarry_y}\" x2=\"{box_out_left}\" y2=\"{uparrow_end_y}\" style=\"stroke:blue;stroke-width:2\" marker-end=\"url(#myArrow)\"/>\n"));
            ostr.Write(FormattableString.Invariant($"<text x=\"{checked(box_out_left + 4)}\" y=\"{arrow_ret_y}\" {styleText3}>{FormatDigitS(printVars, s, N)}</text>"));

            return;
        }

        // Otherwise the carry arrow ends at clientWidth-40, the right edge of the next column's
        // box when unit2 is 40, and is labelled with c[i+1].
        ostr.Write(FormattableString.Invariant($"<line x1=\"{clientWidth}\" y1=\"{arrow_upcarry_y}\" x2=\"{box_mid}\" y2=\"{arrow_upcarry_y}\" style=\"stroke:blue;stroke-width:2\" marker-end=\"url(#myArrow)\"/>\n"));
        ostr.Write(FormattableString.Invariant($"<text x=\"{box_left}\" y=\"{arrow_upcarry_y}\" {styleText2}>{FormatDigitC(printVars, c, checked(i + 1))}</text>"));
    }
}
