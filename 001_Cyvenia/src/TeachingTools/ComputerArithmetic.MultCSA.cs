/*
 * Draws a carry-save multiplier for the digit arrays x and y in base B as an SVG diagram written
 * to a TextWriter. printMultCSA gets the cell values from IntNatMultCSA and fixes a grid of
 * 80-unit slots. It then draws m×n multiplier cells, a row of n adder cells below them, and
 * constant 0 inputs above row m-1. The helpers share the grid pitch and the three text attribute
 * strings built once by the caller. Every arrow uses the myArrow marker, which is declared first
 * in the defs block.
 */
using System.IO;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using Microsoft.FSharp.Reflection;

namespace Cyvenia.TeachingTools
{
    public static partial class ComputerArithmetic
    {
        public static void printMultCSA(TextWriter ostr, bool printVars, bool isBC, int B, int[] x, int[] y)
        {
            var m = x.Length;
            var n = y.Length;

            // The tuple is unpacked out of order. Prod and Inputs feed the multiplier cells as pp
            // and cp. C becomes the adder row's p argument (read at index m+j) and S its cr
            // argument.
            var tuple = ComputerArithmetic.IntNatMultCSA(isBC, B, x, y);
            var Prod = tuple.Item1;
            var C = tuple.Item4;
            var S = tuple.Item3;
            var Inputs = tuple.Item2;

            // A smaller font is used when printVars is set, because the labels then come from the
            // label helpers in variable form rather than as digits.
            var font_size = printVars ? "8px" : "12px";

            // The grid pitch is 80: a 40-unit cell plus a 40-unit gap that holds the 40-unit
            // arrows and their labels.
            var gc = checked(40 + 40);
            // The width holds m+n+1 slots and the height m+2 rows. For example, m=3 and n=2 give a
            // width of 480 and a height of 400. Checked arithmetic throws OverflowException rather
            // than wrapping to a negative size.
            var width = checked((m + n + 1) * gc);
            var height = checked((m + 2) * gc);

            var atribut1 = $"font-family=\"verdana\" font-size=\"{font_size}\" text-anchor=middle baseline-shift=-6";
            var atribut2 = $"font-family=\"verdana\" font-size=\"{font_size}\" text-anchor=middle baseline-shift=+6";
            var atribut3 = $"font-family=\"verdana\" font-size=\"{font_size}\" text-anchor=left baseline-shift=-6";

            ostr.Write($"<svg id=\"MultCSA\" width=\"{width}\" height=\"{height}\">\n");
            ostr.Write("<!-- marker def for arrows -->\n");
            ostr.Write("<defs>\n");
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
                    // Cell (i,j) reads x[i], y[j], pp[i,j] and cp[i,j], so pp and cp must be at
                    // least m×n.
                    WriteMultiplierCellSvg(ostr, printVars, x, y, m, n, Prod, Inputs, gc, atribut1, atribut2, atribut3, i, j);
                }
            }

            // adder cells
            for (int i = 0; i <= n - 1; i++)
            {
                // All adder cells go in row m, directly under the last multiplier row (index m-1).
                WriteAdderCellSvg(ostr, printVars, m, n, C, S, gc, atribut1, atribut2, atribut3, m, i);
            }

            // zero carry inputs of the last row
            for (int i = 0; i <= n - 1; i++)
            {
                var pos = CellPosition(m, gc, checked(m - 1), i);
                var x5 = pos.Item1;
                var y5 = pos.Item2;
                // CellPosition gives the rect's top-left corner. The arrow starts 40 units above
                // the cell and ends at its top edge, and the 0 label sits 4 units right of the
                // arrow's midpoint.
                var x6 = checked(x5 + 40 / 2);
                var y6 = checked(y5 - 40);
                var y7 = checked(y5 - 40 / 2);
                ostr.Write($"<line x1=\"{x6}\" y1=\"{y6}\" x2=\"{x6}\" y2=\"{y5}\" style=\"stroke:blue;stroke-width:2\" marker-end=\"url(#myArrow)\"/>\n");
                ostr.Write($"<text x=\"{checked(x6 + 4)}\" y=\"{y7}\" {atribut3}>0</text>");
            }
            ostr.Write("</svg>\n");
        }

        /// <summary>
        /// One multiplier cell (i,j) of the carry-save multiplier: x[i]*y[j] plus its inputs yields
        /// the sum digit pp[i,j] (arrow down) and the carry cp[i,j] (arrow left).
        /// </summary>
        internal static void WriteMultiplierCellSvg(TextWriter ostr, bool printVars, int[] x, int[] y, int m, int n, int[,] pp, int[,] cp,
            int gc, string atribut1, string atribut2, string atribut3, int i, int j)
        {
            var pos = CellPosition(m, gc, i, j);
            var px = pos.Item1;
            var py = pos.Item2;
            var midX = checked(px + 40 / 2);
            var midY = checked(py + 40 / 2);
            ostr.Write($"<rect x=\"{px}\" y=\"{py}\" width=\"40\" height=\"40\" style=\"fill: rgb(220,220,255)\"/>\n");
            ostr.Write($"<text x=\"{midX}\" y=\"{midY}\" {atribut1}>{DigitXLabel(printVars, x, i)}*{DigitYLabel(printVars, y, j)}</text>");
            // The sum arrow crosses the 40-unit gap below the cell, ending at py+80 (the next
            // row's top). Its label sits 4 units right of the arrow, mid-gap at py+60.
            ostr.Write($"<line x1=\"{midX}\" y1=\"{checked(py + 40)}\" x2=\"{midX}\" y2=\"{checked(py + 80)}\" style=\"stroke:blue;stroke-width:2\" marker-end=\"url(#myArrow)\"/>\n");
            ostr.Write($"<text x=\"{checked(midX + 4)}\" y=\"{checked(py + 60)}\" {atribut3}>{CellPpLabel(printVars, pp, i, j)}</text>");
            // The carry arrow leaves the left edge and points 40 units left into the gap, with its
            // label centred at px-20.
            ostr.Write($"<line x1=\"{px}\" y1=\"{midY}\" x2=\"{checked(px - 40)}\" y2=\"{midY}\" style=\"stroke:blue;stroke-width:2\" marker-end=\"url(#myArrow)\"/>\n");
            ostr.Write($"<text x=\"{checked(px - 40 / 2)}\" y=\"{midY}\" {atribut2}>{CellCpLabel(printVars, cp, i, j)}</text>");
        }

        /// <summary>
        /// One adder cell j of the final carry-ripple row (drawn in row 'row', below the
        /// multiplier cells): it yields the product digit p[m+j] (arrow down) and the carry cr[j]
        /// (arrow left).
        /// </summary>
        internal static void WriteAdderCellSvg(TextWriter ostr, bool printVars, int m, int n, int[] p, int[] cr,
            int gc, string atribut1, string atribut2, string atribut3, int row, int j)
        {
            // The adder row is shifted m slots right and 40 units down. For example, m=2 and j=1
            // give px=240 and py=200.
            var px = checked((row + j) * gc);
            var py = checked(row * gc + 40);
            var midX = checked(px + 40 / 2);
            var midY = checked(py + 40 / 2);
            ostr.Write($"<rect x=\"{px}\" y=\"{py}\" width=\"40\" height=\"40\" style=\"fill: rgb(255,220,220)\"/>\n");
            ostr.Write($"<text x=\"{midX}\" y=\"{midY}\" {atribut1}>+</text>");
            ostr.Write($"<line x1=\"{midX}\" y1=\"{checked(py + 40)}\" x2=\"{midX}\" y2=\"{checked(py + 80)}\" style=\"stroke:blue;stroke-width:2\" marker-end=\"url(#myArrow)\"/>\n");
            ostr.Write($"<text x=\"{checked(midX + 4)}\" y=\"{checked(py + 60)}\" {atribut3}>{DigitPLabel(printVars, p, checked(m + j))}</text>");
            // Unlike the multiplier carry, this arrow points right, from the cell's right edge to
            // px+gc, where the next adder cell starts. Its label is centred in the gap at px+60.
            ostr.Write($"<line x1=\"{checked(px + 40)}\" y1=\"{midY}\" x2=\"{checked(px + gc)}\" y2=\"{midY}\" style=\"stroke:blue;stroke-width:2\" marker-end=\"url(#myArrow)\"/>\n");
            ostr.Write($"<text x=\"{checked(px + 60)}\" y=\"{midY}\" {atribut2}>{DigitCrLabel(printVars, cr, j)}</text>");
        }
    }
}
