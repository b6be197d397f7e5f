/*
 * Computes a digit-by-digit product of two digit arrays in base B and writes an SVG drawing of a
 * grid of multiplier cells to a TextWriter. IntNatMultCSA fills a grid in which each cell takes
 * x[i]*y[j] plus one value from the row above and one diagonal value, and splits the sum by B. A
 * final rippling pass along the last row then produces the high digits. When isBC is set, the last
 * digit of each operand and of the result is shifted by B, using the halfB threshold. The label
 * helpers print either an indexed variable name or the digit itself, and CellPosition maps a grid
 * index to pixel coordinates.
 */
using System;
using System.IO;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace Cyvenia.TeachingTools;

public static partial class ComputerArithmetic
{
  /// <summary>
  /// Writes one complete svg element in a fixed order: the opening tag sized from nx and ny, the
  /// arrow marker definitions, every cell, zero-input arrows on the last row and last column, and
  /// then the closing tag. Checked arithmetic throws OverflowException on very large inputs instead
  /// of emitting wrapped coordinates.
  /// </summary>
  public static void printMultCRA(TextWriter ostr, bool printVars, bool isBC, int B, int[] x, int[] y)
  {
    int nx = x.Length;
    int ny = y.Length;
    // The components are read as Item1 into cp, Item2 into pp and Item3 into cr. These arrays are
    // passed unchanged to every cell drawing.
    Tuple<int[,], int[,], int[]> tuple = ComputerArithmetic.IntNatMultCRA(isBC, B, x, y);
    int[,] cp = tuple.Item1;
    int[] cr = tuple.Item3;
    int[,] pp = tuple.Item2;
    string fontSpecForLeftMostOut;
    // Variable-name labels such as "cp[3,2]" are longer than single digits, so they get the
    // smaller 8px font to fit between the 40px cells.
    if (printVars)
    {
      fontSpecForLeftMostOut = "8px";
    }
    else
    {
      fontSpecForLeftMostOut = "12px";
    }
    // One grid step is 80 px: a 40px cell plus a 40px gap that holds an arrow and its label. For
    // example, nx=3 and ny=2 give a width of (3+2+1)*80=480 and a height of (3+2)*80=400.
    int unit2 = checked(40 + 40);
    int width = checked((nx + ny + 1) * unit2);
    int height = checked((nx + 2) * unit2);
    string fontCra = "font-family=\"verdana\" font-size=\"" + fontSpecForLeftMostOut + "\" text-anchor=middle baseline-shift=-6";
    string fontPrd = "font-family=\"verdana\" font-size=\"" + fontSpecForLeftMostOut + "\" text-anchor=middle baseline-shift=+6";
    string extFont = "font-family=\"verdana\" font-size=\"" + fontSpecForLeftMostOut + "\" text-anchor=left baseline-shift=-6";
    FSharpFunc<int, FSharpFunc<int, Unit>> value;
    // The F# format is curried over its two %d holes, and InvokeFast then applies width and height
    // in one call.
    value = PrintfModule.PrintFormatToTextWriter<FSharpFunc<int, FSharpFunc<int, Unit>>>(
        ostr, new PrintfFormat<FSharpFunc<int, FSharpFunc<int, Unit>>, TextWriter, Unit, Unit, Tuple<int, int>>(
                  "<svg id=\"MultCRA\" width=\"%d\" height=\"%d\">\n"));
    FSharpFunc<int, int>.InvokeFast<Unit>(value, width, height);
    // The marker has to be defined inside defs before any line refers to it through url(#myArrow).
    PrintfModule.PrintFormatToTextWriter<Unit>(
        ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>(
                  "<!-- marker def for arrows -->\n"));
    PrintfModule.PrintFormatToTextWriter<Unit>(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("<defs>\n"));
    PrintfModule.PrintFormatToTextWriter<Unit>(
        ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>(
                  "  <marker id=\"myArrow\" viewBox=\"0 0 10 10\" refX=\"10\" refY=\"5\"\n"));
    PrintfModule.PrintFormatToTextWriter<Unit>(
        ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>(
                  "        markerUnits=\"strokeWidth\" orient=\"auto\"\n"));
    PrintfModule.PrintFormatToTextWriter<Unit>(
        ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("        markerWidth=\"4\" markerHeight=\"3\">\n"));
    PrintfModule.PrintFormatToTextWriter<Unit>(
        ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>(
                  "        <polyline points=\"0,0 10,5 0,10 1,5\" fill=\"blue\" />\n"));
    PrintfModule.PrintFormatToTextWriter<Unit>(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("  </marker>\n"));
    PrintfModule.PrintFormatToTextWriter<Unit>(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("</defs>\n"));
    // Every (i,j) pair is drawn, so nx*ny cells appear. Each cell adds its own outgoing arrows.
    for (int i = 0; i < nx; i++)
    {
      for (int j = 0; j < ny; j++)
      {
        ComputerArithmetic.DrawMultiplicationCell(ostr, printVars, x, y, nx, ny,
                      cp, cr, pp, unit2, fontCra, fontPrd, extFont, i, j);
      }
    }
    for (int j = 0; j < ny; j++)
    {
      // For each column, the row with index nx-1 gets a vertical arrow that ends at the returned
      // y. The arrow starts 40 px higher, at x offset 20, and is labelled with the constant "0".
      Tuple<int, int> position = ComputerArithmetic.GridPosition(nx, unit2, checked(nx - 1), j);
      int coordX0 = position.Item1;
      int coordY0 = position.Item2;
      int endX = checked(coordX0 + 40 / 2);
      int startY = checked(coordY0 - 40);
      int coefY = checked(coordY0 - 40 / 2);
      FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>>>
      value2 = PrintfModule.PrintFormatToTextWriter<FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>>>>(
           ostr, new PrintfFormat<FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>>>,
               TextWriter, Unit, Unit, Tuple<int, int, int, int, string>>(
                 "<line x1=\"%d\" y1=\"%d\" x2=\"%d\" y2=\"%d\" %s/>\n"));
      FSharpFunc<int, int>.InvokeFast<int, int, string, Unit>(value2, endX, startY, endX, coordY0,
          "style=\"stroke:blue;stroke-width:2\" marker-end=\"url(#myArrow)\"");
      FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>>>
      value3 = PrintfModule.PrintFormatToTextWriter<FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>>>>(
           ostr, new PrintfFormat<FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>>>, TextWriter,
               Unit, Unit, Tuple<int, int, string, string>>(
                 "<text x=\"%d\" y=\"%d\" %s>%s</text>"));
      // The label sits 4 px right of the arrow and halfway along it.
      FSharpFunc<int, int>.InvokeFast<string, string, Unit>(
          value3, checked(endX + 4), coefY,
          extFont, "0");
    }
    for (int i = 0; i < nx; i++)
    {
      // For each row, the column with index ny-1 gets a horizontal arrow. It runs from x+80 back
      // to x+40, so the marker points left toward the cell, and it is labelled "0" at its
      // midpoint.
      Tuple<int, int> position2 = ComputerArithmetic.GridPosition(nx, unit2, i, checked(ny - 1));
      int coordX0 = position2.Item1;
      int coordY0 = position2.Item2;
      int endX = checked(coordX0 + 40);
      int textX = checked(endX + 40 / 2);
      int startX = checked(endX + 40);
      int endY = checked(coordY0 + 40 / 2);
      FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>>>
      value4 = PrintfModule.PrintFormatToTextWriter<FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>>>>(
           ostr, new PrintfFormat<FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>>>,
               TextWriter, Unit, Unit, Tuple<int, int, int, int, string>>(
                 "<line x1=\"%d\" y1=\"%d\" x2=\"%d\" y2=\"%d\" %s/>\n"));
      FSharpFunc<int, int>.InvokeFast<int, int, string, Unit>(
          value4, startX, endY, endX, endY,
          "style=\"stroke:blue;stroke-width:2\" marker-end=\"url(#myArrow)\"");
      FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>>>
      value5 = PrintfModule.PrintFormatToTextWriter<FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>>>>(
           ostr, new PrintfFormat<FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>>>, TextWriter,
               Unit, Unit, Tuple<int, int, string, string>>(
                 "<text x=\"%d\" y=\"%d\" %s>%s</text>"));
      FSharpFunc<int, int>.InvokeFast<string, string, Unit>(
          value5, textX, endY,
          fontPrd, "0");
    }
    // The closing tag must be written last. Anything written after it would fall outside the svg
    // element.
    PrintfModule.PrintFormatToTextWriter<Unit>(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("</svg>\n"));
  }
  /// <summary>
  /// One cell (i,j) of the carry-ripple multiplier: it computes x[i]*y[j] plus its two inputs and
  /// yields cp[i,j] (arrow down) and pp[i,j] (arrow right). The cells of column 0 yield the
  /// product digits p[i], the cells of the last column also the digit cp[i,ny].
  /// </summary>
  internal static void DrawMultiplicationCell(TextWriter ostr, bool printVars, int[] x, int[] y, int nx, int ny,
      int[,] cp, int[] p, int[,] pp, int unit2, string fontCra, string fontPrd, string extFont, int i, int j)
  {
    Tuple<int, int> position = ComputerArithmetic.GridPosition(nx, unit2, i, j);
    int px = position.Item1;
    int py = position.Item2;
    // Cells are 40 px square, so adding 20 puts the cell's own label at its centre.
    int midX = checked(px + 40 / 2);
    int midY = checked(py + 40 / 2);
    string arrow = "style=\"stroke:blue;stroke-width:2\" marker-end=\"url(#myArrow)\"";
    ostr.Write(FormattableString.Invariant($"<rect x=\"{px}\" y=\"{py}\" width=\"40\" height=\"40\" style=\"fill: rgb(220,220,255)\"/>\n"));
    ostr.Write(FormattableString.Invariant($"<text x=\"{midX}\" y=\"{midY}\" {fontCra}>{DigitLabelX(printVars, x, i)}*{DigitLabelY(printVars, y, j)}</text>"));
    // In column 0 the downward label also names the product digit, giving a label such as
    // "cp[i,0]=p[i]".
    string cpLabel = (j == 0) ? CellLabelCp(printVars, cp, i, j) + "=" + DigitLabelP(printVars, p, i) : CellLabelCp(printVars, cp, i, j);
    // The downward arrow fills the 40px gap below the cell, from py+40 to py+80, and its label
    // sits halfway at py+60.
    ostr.Write(FormattableString.Invariant($"<line x1=\"{midX}\" y1=\"{checked(py + 40)}\" x2=\"{midX}\" y2=\"{checked(py + 80)}\" {arrow}/>\n"));
    ostr.Write(FormattableString.Invariant($"<text x=\"{checked(midX + 4)}\" y=\"{checked(py + 60)}\" {extFont}>{cpLabel}</text>"));
    // The sideways arrow runs from the cell's right edge, px+40, to px+unit2, and its label sits
    // at px+60.
    ostr.Write(FormattableString.Invariant($"<line x1=\"{checked(px + 40)}\" y1=\"{midY}\" x2=\"{checked(px + unit2)}\" y2=\"{midY}\" {arrow}/>\n"));
    ostr.Write(FormattableString.Invariant($"<text x=\"{checked(px + 60)}\" y=\"{midY}\" {fontPrd}>{CellLabelPp(printVars, pp, i, j)}</text>"));
    // Only cells in the last column print the extra value cp[i,ny], placed 4 px above the cell.
    if (j == checked(ny - 1))
    {
      ostr.Write(FormattableString.Invariant($"<text x=\"{midX}\" y=\"{checked(py - 4)}\" {fontPrd}>{CellLabelCp(printVars, cp, i, ny)}</text>"));
    }
  }
  /// <summary>
  /// With isBC set, values at or above b are moved down by B. For example, B=10 and b=5 map 7 to -3
  /// and leave 4 as 4. Without isBC, the value passes through unchanged.
  /// </summary>
  internal static int WrapDigitX(bool isBC, int B, int b, int x)
  {
    int res;
    if (isBC)
    {
      if (x < b)
      {
        res = x;
      }
      else
      {
        res = checked(x - B);
      }
    }
    else
    {
      res = x;
    }
    return res;
  }
  /// <summary>
  /// This reverses WrapDigitX for negative values. With isBC set and B=10, -3 becomes 7, while
  /// values of zero or more are unchanged.
  /// </summary>
  internal static int WrapDigitY(bool isBC, int B, int y)
  {
    int res;
    if (isBC)
    {
      if (y < 0)
      {
        res = checked(y + B);
      }
      else
      {
        res = y;
      }
    }
    else
    {
      res = y;
    }
    return res;
  }
  public static Tuple<int[,], int[,], int[], int[]> IntNatMultCSA(bool isBC, int B, int[] x, int[] y)
  {
    // Integer division rounds up for odd B. For example, B=10 gives 5 and B=3 gives 2.
    int halfB = checked(B + 1) / 2;
    int nx = x.Length;
    int ny = y.Length;
    int[,] pp = Array2DModule.InitializeBased<int>(0, 0, nx, ny, ComputerArithmetic.ZeroBinaryOp.Instance);
    int[,] cp = Array2DModule.InitializeBased<int>(0, 0, nx, ny, ComputerArithmetic.ZeroBinaryOpAlt.Instance);
    int[] cr = ArrayModule.Create<int>(ny, 0);
    int[] p = ArrayModule.Create<int>(checked(nx + ny), 0);
    for (int i = 0; i < nx; i++)
    {
      for (int j = 0; j < ny; j++)
      {
        // Only the last digit of each operand is passed through WrapDigitX. Every other digit is
        // used as stored.
        int xi = ((i == checked(nx - 1)) ? ComputerArithmetic.WrapDigitX(isBC, B, halfB, x[i]) : x[i]);
        int yj = ((j == checked(ny - 1)) ? ComputerArithmetic.WrapDigitX(isBC, B, halfB, y[j]) : y[j]);
        int ppIn;
        // The diagonal input pp[i-1,j+1] comes from the previous row and the next column. Row 0
        // has no previous row, and the last column has no next column, so both receive 0.
        if (i == 0)
        {
          ppIn = 0;
        }
        else if (j == checked(ny - 1))
        {
          ppIn = 0;
        }
        else
        {
          ppIn = pp[checked(i - 1), checked(j + 1)];
        }
        // The second input comes straight from the cell above, in the same column. Row 0 receives
        // 0.
        int cpIn = ((i == 0) ? 0 : cp[checked(i - 1), j]);
        // For example, with B=10, xi=7, yj=8, ppIn=3 and cpIn=2, the sum passed to divmod is 61.
        // Item1 of the result is stored in cp and Item2 in pp.
        Tuple<int, int> tuple_quotient_and_remainder = ComputerArithmetic.divmod(
                      checked(xi * yj + ppIn + cpIn), B);
        cp[i, j] = tuple_quotient_and_remainder.Item1;
        pp[i, j] = tuple_quotient_and_remainder.Item2;
      }
    }
    // The low nx result digits are read directly from column 0 of pp, one per row.
    for (int i = 0; i < nx; i++)
    {
      p[i] = pp[i, 0];
    }
    // Walks the last row from j=0 upward, adding the diagonal pp value, that cell's cp and the
    // previous carry cr[j-1]. Each step writes digit nx+j and passes its carry on, so the loop
    // order matters.
    for (int j = 0; j < ny; j++)
    {
      int ppIn = ((j == checked(ny - 1)) ? 0 : pp[checked(nx - 1), checked(j + 1)]);
      int crIn = ((j == 0) ? 0 : cr[checked(j - 1)]);
      int sum = checked(ppIn + cp[nx - 1, j] + crIn);
      Tuple<int, int> tuple = ComputerArithmetic.divmod(sum, B);
      int digit = tuple.Item2;
      cr[j] = tuple.Item1;
      // Only the top result digit, at index nx+ny-1, goes through WrapDigitY. The final carry
      // cr[ny-1] stays in cr and is not added to p.
      p[checked(nx + j)] = ((j == checked(ny - 1)) ? ComputerArithmetic.WrapDigitY(isBC, B, digit) : digit);
    }
    // The returned order is pp, cp, cr, p.
    return new Tuple<int[,], int[,], int[], int[]>(pp, cp, cr, p);
  }
  /// <summary>
  /// When printVars is set, the array is never indexed, so the label "x[i]" is produced even for an
  /// out-of-range i. The index is formatted with the invariant culture so labels read the same on
  /// every locale.
  /// </summary>
  internal static string DigitXLabel(bool printVars, int[] x, int i)
  {
    string res;
    if (printVars)
    {
      res = "x[" + i.ToString(null, System.Globalization.CultureInfo.InvariantCulture) + "]";
    }
    else
    {
      res = dig2str(x[i]);
    }
    return res;
  }
  internal static string DigitYLabel(bool printVars, int[] y, int j)
  {
    string res;
    if (printVars)
    {
      res = "y[" + j.ToString(null, System.Globalization.CultureInfo.InvariantCulture) + "]";
    }
    else
    {
      res = dig2str(y[j]);
    }
    return res;
  }
  internal static string DigitPLabel(bool printVars, int[] p, int k)
  {
    string res;
    if (printVars)
    {
      res = "p[" + k.ToString(null, System.Globalization.CultureInfo.InvariantCulture) + "]";
    }
    else
    {
      res = dig2str(p[k]);
    }
    return res;
  }
  internal static string DigitCrLabel(bool printVars, int[] cr, int i)
  {
    string res;
    if (printVars)
    {
      res = "cr[" + i.ToString(null, System.Globalization.CultureInfo.InvariantCulture) + "]";
    }
    else
    {
      res = dig2str(cr[i]);
    }
    return res;
  }
  /// <summary>
  /// This is the two-index form of the label helpers, producing "cp[i,j]" or the stored digit.
  /// </summary>
  internal static string CellCpLabel(bool printVars, int[,] cp, int i, int j)
  {
    string res;
    if (printVars)
    {
      res = "cp[" + i.ToString(null, System.Globalization.CultureInfo.InvariantCulture) + ","
              + j.ToString(null, System.Globalization.CultureInfo.InvariantCulture) + "]";
    }
    else
    {
      res = dig2str(cp[i, j]);
    }
    return res;
  }
  internal static string CellPpLabel(bool printVars, int[,] pp, int i, int j)
  {
    string res;
    if (printVars)
    {
      res = "pp[" + i.ToString(null, System.Globalization.CultureInfo.InvariantCulture) + ","
              + j.ToString(null, System.Globalization.CultureInfo.InvariantCulture) + "]";
    }
    else
    {
      res = dig2str(pp[i, j]);
    }
    return res;
  }
  /// <summary>
  /// The x position grows with i+j, and y shrinks as i rises, so each row is shifted one step right
  /// of the row below it. For example, with M=3, unit2=80, i=0 and j=1, x=(0+1+1)*80=160 and
  /// y=(3-0-1)*80+40=200.
  /// </summary>
  internal static Tuple<int, int> CellPosition(int M, int unit2, int i, int j)
  {
    int x = checked((i + j + 1) * unit2);
    int b = checked((M - i - 1) * unit2 + 40);
    return new Tuple<int, int>(x, b);
  }
}
