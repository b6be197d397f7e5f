/*
 * Provides matrix and simplex-tableau helpers: in-place row operations on Rational arrays (finding
 * a pivot row, swapping, scaling, adding a multiple of one row to another), the entry of a pivoted
 * tableau row, ordering of the later simplex-problem fields, parsing of whitespace-separated text
 * into double or Rational matrices, and LaTeX output. Each row operation changes the array it is
 * given and covers columns 0 to maxCol inclusive. Both parsers share SplitMatrixText, and the
 * three printers share one generic writer that takes a per-cell formatter.
 */
namespace Cyvenia.Analysis;

using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using Microsoft.FSharp.Core;

public static partial class Matrices
{
  /// <summary>Some i for the first row i in r..maxRow whose entry in column c is nonzero.</summary>
  internal static FSharpOption<int> FindPivotRow(Rational[,] m, int maxRow, int r, int c)
  {
    for (int i = r; i <= maxRow; i++)
    {
      if (!Rational.isZero(m[i, c]))
      {
        return FSharpOption<int>.Some(i);
      }
    }
    // Returns None when no row from r to maxRow has a nonzero entry in column c, which includes
    // the case r > maxRow.
    return null;
  }

  internal static void SwapRows(Rational[,] m, int maxCol, int r1, int r2)
  {
    for (int c = 0; c <= maxCol; c++)
    {
      Rational t = m[r1, c];
      m[r1, c] = m[r2, c];
      m[r2, c] = t;
    }
  }

  internal static void ScaleRow(Rational[,] m, int maxCol, Rational factor, int r)
  {
    for (int c = 0; c <= maxCol; c++)
    {
      m[r, c] = factor * m[r, c];
    }
  }

  /// <summary>Adds factor times row src to row dst; the source row itself stays as it is.</summary>
  internal static void AddScaledRow(Rational[,] m, int maxCol, Rational factor, int src, int dst)
  {
    // Without this guard, src == dst would scale the row by 1+factor; with it, the call leaves the
    // matrix unchanged.
    if (src != dst)
    {
      for (int c = 0; c <= maxCol; c++)
      {
        m[dst, c] = m[dst, c] + factor * m[src, c];
      }
    }
  }

  internal static double Hypotenuse(double a, double b)
  {
    // This computes sqrt(a*a + b*b) directly, so inputs 3 and 4 give 5.
    return Math.Sqrt(a * a + b * b);
  }

  /// <summary>
  /// Entry jj of row i after pivoting on (i, j): the row is solved for column j's variable, so
  /// column j gets 1/a[i,j] and every other column -a[i,jj]/a[i,j].
  /// </summary>
  internal static Rational PivotRowElement(GeneralSimplexProblem gs, int i, int j, int jj)
  {
    Rational p = gs.TabCells[i, j];
    if (jj == j)
    {
      return Rational.inverse(p);
    }
    // If a[i,j] = 2 and a[i,jj] = 6, the result is -3; for jj == j the result is 1/2.
    return Rational.negate(gs.TabCells[i, jj]) / p;
  }

  /// <summary>True if a &lt;= b, where a missing a is minus and a missing b plus infinity.</summary>
  internal static bool OptionsInOrder<T>(FSharpOption<T> a, FSharpOption<T> b)
  {
    if (a == null || b == null)
    {
      // An absent bound never breaks the order: (None, Some 3) and (Some 3, None) are both in
      // order, while (Some 5, Some 3) is not.
      return true;
    }
    return LanguagePrimitives.HashCompare.GenericLessOrEqualIntrinsic(a.Value, b.Value);
  }

  /// <summary>Order of the fields after idx and tab (see GeneralSimplexProblem.CompareTo).</summary>
  internal static int CompareSimplexProblemRestWith(IComparer comp, GeneralSimplexProblem @this, GeneralSimplexProblem obj, Unit unitVar)
  {
    // The fields are compared in this order: basic indices, nonbasic indices, lower bounds, upper
    // bounds, then evaluated values; the first nonzero result decides.
    int num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, @this.BasicIndices, obj.BasicIndices);
    if (num != 0) return num;
    num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, @this.NonbasicIndices, obj.NonbasicIndices);
    if (num != 0) return num;
    num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, @this.LowerBounds, obj.LowerBounds);
    if (num != 0) return num;
    num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, @this.UpperBounds, obj.UpperBounds);
    if (num != 0) return num;
    return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, @this.EvalValues, obj.EvalValues);
  }

  internal static int CompareSimplexProblemRest(GeneralSimplexProblem @this, GeneralSimplexProblem obj, Unit unitVar)
  {
    return CompareSimplexProblemRestWith(LanguagePrimitives.GenericComparer, @this, obj, unitVar);
  }

  /// <summary>Rows are lines, entries are separated by blanks or tabs.</summary>
  internal static string[][] SplitMatrixText(string s)
  {
    // Splitting on both '\n' and '\r' with empty entries removed means CRLF endings and blank
    // lines add no rows; a line of only blanks splits into nothing and is dropped by the filter.
    return s.Split(new char[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries)
            .Select(line => line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries))
            .Where(row => row.Length > 0).ToArray();
  }

  internal static double[,] ParseMatrixFloat(string s)
  {
    string[][] rows = SplitMatrixText(s);
    // The column count comes from the first row alone, so empty text gives a 0 by 0 matrix, extra
    // entries in longer rows are ignored, and a shorter row throws on rows[r][c].
    int cols = rows.Length == 0 ? 0 : rows[0].Length;
    double[,] m = new double[rows.Length, cols];
    for (int r = 0; r < rows.Length; r++)
    {
      for (int c = 0; c < cols; c++)
      {
        // InvariantCulture makes '.' the decimal separator whatever the current locale.
        m[r, c] = double.Parse(rows[r][c], CultureInfo.InvariantCulture);
      }
    }
    return m;
  }

  internal static Rational[,] ParseMatrixRat(string s)
  {
    string[][] rows = SplitMatrixText(s);
    int cols = rows.Length == 0 ? 0 : rows[0].Length;
    Rational[,] m = new Rational[rows.Length, cols];
    for (int r = 0; r < rows.Length; r++)
    {
      for (int c = 0; c < cols; c++)
      {
        m[r, c] = Rational.parse(rows[r][c]);
      }
    }
    return m;
  }

  internal static void PrintMatrixToLatex<T>(TextWriter ostr, string indent, T[,] m, Func<T, string> cell)
  {
    int rmax = m.GetLength(0) - 1;
    int cmax = m.GetLength(1) - 1;
    // There is one right-aligned column per matrix column, so a 2 by 3 matrix gets {rrr}.
    ostr.Write(indent + "\\left(\\begin{array}{" + new string('r', cmax + 1) + "}\n");
    for (int r = 0; r <= rmax; r++)
    {
      // Every row except the last ends with the LaTeX line break, which keeps an empty row out of
      // the array.
      ostr.Write(indent + "  " + string.Join(" & ", Enumerable.Range(0, cmax + 1).Select(c => cell(m[r, c]))) + (r < rmax ? " \\\\\n" : "\n"));
    }
    // No newline follows \right), so the caller can keep writing on the same line.
    ostr.Write(indent + "\\end{array}\\right)");
  }

  public static void PrintMatrixRatToLatex(TextWriter ostr, string indent, Rational[,] m)
  {
    PrintMatrixToLatex(ostr, indent, m, Rational.toLatex);
  }

  public static void PrintMatrixFloatToLatex(TextWriter ostr, string indent, double[,] m)
  {
    // The format "0.####" keeps at most four decimals and drops trailing zeros: 2.50 prints as
    // "2.5" and 1/3 as "0.3333".
    PrintMatrixToLatex(ostr, indent, m, x => x.ToString("0.####", CultureInfo.InvariantCulture));
  }

  public static void PrintMatrixCplxToLatex(TextWriter ostr, string indent, Complex[,] m)
  {
    PrintMatrixToLatex(ostr, indent, m, x => x.ToString());
  }
}
