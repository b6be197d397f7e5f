/*
 * Writes two-dimensional matrices of doubles, complex numbers and rationals to a TextWriter
 * through Printf.fprintf, as tab-separated text, HTML tables or MathML tables. Every printer walks
 * rows in the outer loop and columns in the inner one. Rational cells are converted one by one
 * through RatToMathMl. The helpers gcd and PowerOfTwo sit alongside the printers.
 */
namespace Cyvenia.Analysis;

using System.IO;

using static Cyvenia.Analysis.BuiltinOperators;

public static partial class Matrices
{
  /// <summary>
  /// Euclid's algorithm replaces (a, b) with (b, a % b) until b is 0, then returns a. For example,
  /// gcd(12, 18) steps through (18, 12), (12, 6) and (6, 0), giving 6.
  /// </summary>
  internal static int gcd(int a, int b)
  {
    while (true)
    {
      if (b == 0)
      {
        return a;
      }
      else
      {
        // The old b is kept here because b is overwritten before a takes its value.
        var b_ = b;
        b = a % b;
        a = b_;
      }
    }
  }

  /// <summary>
  /// Builds 2 to the power i by recursion, with one doubling per level; i = 3 gives 2 * 2 * 2 * 1.0
  /// = 8.0.
  /// </summary>
  internal static double PowerOfTwo(int i)
  {
    if ((i == 0))
    {
      return 1.0;
    }
    else
    {
      // Because of checked, an overflowing subtraction throws instead of wrapping.
      return 2.0 * PowerOfTwo(checked(i - 1));
    };
  }

  public static void PrintMatrixFloat(TextWriter ostr, double[,] m)
  {
    // The bounds are inclusive, so an empty dimension gives -1 and the loops print no cells.
    int rmax = (m.GetLength(0) - 1);
    int cmax = (m.GetLength(1) - 1);
    for (var r = 0; r <= rmax; r += 1)
    {
      for (var c = 0; c <= cmax; c += 1)
      {
        // Each cell is followed by a tab, and each row ends with the newline below.
        Printf.fprintf(ostr, "%3.10g\t", m[r, c]);
      }
      Printf.fprintf(ostr, "\n");
    }
  }

  public static void PrintMatrixFloatToHtml(TextWriter ostr, double[,] m)
  {
    int rmax = (m.GetLength(0) - 1);
    int cmax = (m.GetLength(1) - 1);
    Printf.fprintf(ostr, "<table style=\"border: 1px solid #000000;\" cellspacing=\"8\" >\n");
    for (var r = 0; r <= rmax; r += 1)
    {
      Printf.fprintf(ostr, "<tr>\n");
      for (var c = 0; c <= cmax; c += 1)
      {
        Printf.fprintf(ostr, "<td align=\"right\">% 10.10f</td>", m[r, c]);
      }
      Printf.fprintf(ostr, "</tr>\n");
    }
    Printf.fprintf(ostr, "</table>\n");
  }

  public static void PrintMatrixCplxToHtml(TextWriter ostr, Complex[,] m)
  {
    int rmax = (m.GetLength(0) - 1);
    int cmax = (m.GetLength(1) - 1);
    Printf.fprintf(ostr, "<table style=\"border: 1px solid #000000;\" cellspacing=\"8\" >\n");
    for (var r = 0; r <= rmax; r += 1)
    {
      Printf.fprintf(ostr, "<tr>\n");
      for (var c = 0; c <= cmax; c += 1)
      {
        // Each cell joins the real and imaginary parts with " + " and ends in "i".
        Printf.fprintf(ostr, "<td align=\"right\">% 10.10f + % 10.10fi</td>", m[r, c].RealPart, m[r, c].ImaginaryPart);
      }
      Printf.fprintf(ostr, "</tr>\n");
    }
    Printf.fprintf(ostr, "</table>\n");
  }

  /// <summary>
  /// The cases are tested in order. A zero numerator is caught first, so 0/0 and 0/7 both give a
  /// plain 0. Denominator 1 gives an integer, and denominator 0 gives an infinity signed by the
  /// numerator. Any other value gives a fraction, so 3/4 becomes
  /// &lt;mfrac&gt;&lt;mn&gt;3&lt;/mn&gt;&lt;mn&gt;4&lt;/mn&gt;&lt;/mfrac&gt;.
  /// </summary>
  internal static string RatToMathMl(Rational r)
  {
    if ((r.numerator == 0))
    {
      return "<mn>0</mn>";
    }
    else
    {
      if ((r.denominator == 1))
      {
        // InvariantCulture keeps the digits the same whatever the current culture is.
        return (("<mn>" + r.numerator.ToString(null, System.Globalization.CultureInfo.InvariantCulture)) + "</mn>");
      }
      else
      {
        if ((r.denominator == 0))
        {
          if ((r.numerator > 0))
          {
            return "<mn>+&infin</mn>";
          }
          else
          {
            return "<mn>-&infin</mn>";
          }
        }
        else
        {
          return (((("<mfrac><mn>" + r.numerator.ToString(null, System.Globalization.CultureInfo.InvariantCulture)) + "</mn><mn>") + r.denominator.ToString(null, System.Globalization.CultureInfo.InvariantCulture)) + "</mn></mfrac>");
        };
      };
    };
  }

  public static void PrintMatrixRatToMathML(TextWriter ostr, Rational[,] m)
  {
    int rmax = (m.GetLength(0) - 1);
    int cmax = (m.GetLength(1) - 1);
    Printf.fprintf(ostr, "<mfenced>\n");
    Printf.fprintf(ostr, "  <mtable>\n");
    for (var r = 0; r <= rmax; r += 1)
    {
      Printf.fprintf(ostr, "  <mtr>\n");
      for (var c = 0; c <= cmax; c += 1)
      {
        // The %s slot receives the complete MathML fragment built by RatToMathMl.
        Printf.fprintf(ostr, "<mtd align=\"right\">%s</mtd>", RatToMathMl(m[r, c]));
      }
      Printf.fprintf(ostr, "  </mtr>\n");
    }
    Printf.fprintf(ostr, "  </mtable>\n");
    Printf.fprintf(ostr, "</mfenced>\n");
  }

  public static void PrintMatrixFloatToMathML(TextWriter ostr, double[,] m)
  {
    int rmax = (m.GetLength(0) - 1);
    int cmax = (m.GetLength(1) - 1);
    Printf.fprintf(ostr, "<mfenced>\n");
    Printf.fprintf(ostr, "  <mtable>\n");
    for (var r = 0; r <= rmax; r += 1)
    {
      // This row tag has no newline, so its cells follow on the same line.
      Printf.fprintf(ostr, "  <mtr>");
      for (var c = 0; c <= cmax; c += 1)
      {
        Printf.fprintf(ostr, "<mtd align=\"right\"><mn>% 10.10f</mn></mtd>", m[r, c]);
      }
      Printf.fprintf(ostr, "  </mtr>\n");
    }
    Printf.fprintf(ostr, "  </mtable>\n");
    Printf.fprintf(ostr, "</mfenced>\n");
  }

  public static void PrintMatrixCplxToMathML(TextWriter ostr, Complex[,] m)
  {
    int rmax = (m.GetLength(0) - 1);
    int cmax = (m.GetLength(1) - 1);
    Printf.fprintf(ostr, "<mfenced>\n");
    Printf.fprintf(ostr, "  <mtable>\n");
    for (var r = 0; r <= rmax; r += 1)
    {
      Printf.fprintf(ostr, "  <mtr>\n");
      for (var c = 0; c <= cmax; c += 1)
      {
        // The whole complex value, including " + " and "i", sits inside a single <mn> element.
        Printf.fprintf(ostr, "<mtd align=\"right\"><mn>% 10.10f + % 10.10fi</mn></mtd>", m[r, c].RealPart, m[r, c].ImaginaryPart);
      }
      Printf.fprintf(ostr, "  </mtr>\n");
    }
    Printf.fprintf(ostr, "  </mtable>\n");
    Printf.fprintf(ostr, "</mfenced>\n");
  }
}
