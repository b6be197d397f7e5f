using System.IO;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using Microsoft.FSharp.Reflection;

namespace Cyvenia.TeachingTools
{
    public static partial class ComputerArithmetic
    {
        /// <summary>
        /// Writes the carry-save multiplier for digit vectors x (m digits) and y (n digits) as one
        /// SVG element.
        /// </summary>
        public static void printMultCSA(TextWriter ostr, bool printVars, bool isBC, int B, int[] x, int[] y)
        {
            var m = x.Length;
            var n = y.Length;

            // The tuple order is product, inputs, S, C, so Item3 and Item4 are deliberately
            // swapped below.
            var tuple = ComputerArithmetic.IntNatMultCSA(isBC, B, x, y);
            var Prod = tuple.Item1;
            var C = tuple.Item4;
            var S = tuple.Item3;
            var Inputs = tuple.Item2;

            var font_size = printVars ? "8px" : "12px";

            // Grid pitch of 80 units per cell.
            var gc = checked(40 + 40);
            // One column per product digit plus one, e.g. m=4, n=3 gives 8*80 = 640.
            var width = checked((m + n + 1) * gc);
            // m multiplier rows plus two more rows, e.g. m=4 gives 480.
            var height = checked((m + 2) * gc);

            var atribut1 = $"font-family=\"verdana\" font-size=\"{font_size}\" text-anchor=middle baseline-shift=-6";
            var atribut2 = $"font-family=\"verdana\" font-size=\"{font_size}\" text-anchor=middle baseline-shift=+6";
            var atribut3 = $"font-family=\"verdana\" font-size=\"{font_size}\" text-anchor=left baseline-shift=-6";

            ostr.Write($"<svg id=\"MultCSA\" width=\"{width}\" height=\"{height}\">\n");
            ostr.Write("<!-- marker def for arrows -->\n");
            ostr.Write("<defs>\n");
            // refX/refY sit on the polyline tip, so arrowheads end exactly at the line's end
            // point.
            ostr.Write("  <marker id=\"myArrow\" viewBox=\"0 0 10 10\" refX=\"10\" refY=\"5\"\n");
            ostr.Write("        markerUnits=\"strokeWidth\" orient=\"auto\"\n");
            ostr.Write("        markerWidth=\"4\" markerHeight=\"3\">\n");
            ostr.Write("        <polyline points=\"0,0 10,5 0,10 1,5\" fill=\"blue\" />\n");
            ostr.Write("  </marker>\n");
            ostr.Write("</defs>\n");

            // multiplier cells
            for (int i = 0; i <= m - 1; i++)
            {
                for (int j = 0; j <= n - 1; j++)
                {
                    WriteMultiplierCellSvg(ostr, printVars, x, y, m, n, Prod, Inputs, gc, atribut1, atribut2, atribut3, i, j);
                }
            }

            // adder cells
            for (int i = 0; i <= n - 1; i++)
            {
                // Row index m places the adders directly below the last multiplier row.
                WriteAdderCellSvg(ostr, printVars, m, n, C, S, gc, atribut1, atribut2, atribut3, m, i);
            }

            // zero carry inputs of the last row
            for (int i = 0; i <= n - 1; i++)
            {
                var pos = CellPosition(m, gc, checked(m - 1), i);
                var x5 = pos.Item1;
                var y5 = pos.Item2;
                // Each zero arrow runs 40 units down to the cell position, and its label sits at
                // the midpoint.
                var x6 = checked(x5 + 40 / 2);
                var y6 = checked(y5 - 40);
                var y7 = checked(y5 - 40 / 2);
                ostr.Write($"<line x1=\"{x6}\" y1=\"{y6}\" x2=\"{x6}\" y2=\"{y5}\" style=\"stroke:blue;stroke-width:2\" marker-end=\"url(#myArrow)\"/>\n");
                ostr.Write($"<text x=\"{checked(x6 + 4)}\" y=\"{y7}\" {atribut3}>0</text>");
            }
            ostr.Write("</svg>\n");
        }
    }
}
