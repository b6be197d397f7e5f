/*
 * Reads matrices and vectors from text and writes simplex problems as MathML. Each matrix parser
 * tries one number format and, if it throws, falls back to the other and converts cell by cell.
 * FormatRational turns one rational into MathML markup, and PrintGeneralSimplexProblemMathML uses
 * it for every tableau cell, value and bound. The printed output shows the basic variables equal
 * to the tableau times the nonbasic variables, then a table of each variable's lower bound,
 * current value and upper bound.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Globalization;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace Cyvenia.Analysis
{
    public static partial class Matrices
    {
        /// <summary>
        /// Any exception from the float parse triggers the rational parse. If that also fails, its
        /// exception reaches the caller.
        /// </summary>
        internal static double[,] ParseFloatMatrix(string s)
        {
            try
            {
                return ParseMatrixFloat(s);
            }
            catch (Exception)
            {
                Matrices.Rational[,] matrix = ParseMatrixRat(s);
                // The result is zero-based with the same row and column counts as the rational
                // matrix, and each cell is filled through RationalToDoubleFunc.
                return Array2DModule.InitializeBased<double>(0, 0, matrix.GetLength(0), matrix.GetLength(1), new Matrices.RationalToDoubleFunc(matrix));
            }
        }

        /// <summary>
        /// Mirrors ParseFloatMatrix, with the rational parse tried first and the float parse as the
        /// fallback.
        /// </summary>
        internal static Matrices.Rational[,] ParseRationalMatrix(string s)
        {
            try
            {
                return ParseMatrixRat(s);
            }
            catch (Exception)
            {
                double[,] array = ParseMatrixFloat(s);
                return Array2DModule.InitializeBased<Matrices.Rational>(0, 0, array.GetLength(0), array.GetLength(1), new Matrices.DoubleToRationalFunc(array));
            }
        }

        internal static double[] ParseVector(string s)
        {
            // Runs of separators count as one, because empty entries are dropped, so an empty or
            // blank string yields an empty array. Tabs are not separators and stay inside tokens.
            string[] array = s.Split(new char[]
            {
                '\n',
                '\r',
                ' '
            }, StringSplitOptions.RemoveEmptyEntries);
            double[] array2 = new double[array.Length];
            int i = 0;
            while (i < array2.Length)
            {
                // double.Parse with no format provider reads each token under the current culture,
                // and a token it cannot read throws.
                array2[i] = double.Parse(array[i]);
                i++;
            }
            // Tokens come back in written order, so "1 2 3" yields [1, 2, 3]; index 0 holds the
            // first number written.
            return array2;
        }

        /// <summary>
        /// Folds the hashes of seven fields into one value in a fixed order, from EvalValues first
        /// to IdxNames last. Equal problems under comp give equal hashes, and swapping the values
        /// of two fields changes the result.
        /// </summary>
        internal static int HashSimplexProblem(IEqualityComparer comp, Matrices.GeneralSimplexProblem @this, Unit unitVar)
        {
            int num = 0;
            // Each step adds the field's hash to the running value shifted left 6 plus shifted
            // right 2, then adds the constant. Because num starts at 0, the first step reduces to
            // the constant plus the EvalValues hash.
            num = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Matrices.Rational[]>(comp, @this.EvalValues) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<Matrices.Rational>[]>(comp, @this.UpperBounds) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<Matrices.Rational>[]>(comp, @this.LowerBounds) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int[]>(comp, @this.NonbasicIndices) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int[]>(comp, @this.BasicIndices) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Matrices.Rational[,]>(comp, @this.TabCells) + ((num << 6) + (num >> 2)));
            return -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string[]>(comp, @this.IdxNames) + ((num << 6) + (num >> 2)));
        }

        internal static string FormatRational(Matrices.Rational r)
        {
            string text;
            // The zero test comes first, so any rational with numerator 0 prints as 0 whatever its
            // denominator.
            if (r.numerator == 0)
            {
                text = "<mn>0</mn>";
            }
            else if (r.denominator == 1)
            {
                text = "<mn>" + r.numerator.ToString(null, CultureInfo.InvariantCulture) + "</mn>";
            }
            else if (r.denominator == 0)
            {
                // A zero denominator is shown as infinity carrying the numerator's sign, so 5/0
                // gives +∞ and -5/0 gives -∞.
                if (r.numerator > 0)
                {
                    text = "<mn>+&infin;</mn>";
                }
                else
                {
                    text = "<mn>-&infin;</mn>";
                }
            }
            else
            {
                // Every other value becomes a fraction, so 3/4 gives
                // <mfrac><mn>3</mn><mn>4</mn></mfrac>. The invariant culture keeps the digits the
                // same on any machine.
                text = string.Concat(new string[]
                {
                    "<mfrac><mn>",
                    r.numerator.ToString(null, CultureInfo.InvariantCulture),
                    "</mn><mn>",
                    r.denominator.ToString(null, CultureInfo.InvariantCulture),
                    "</mn></mfrac>"
                });
            }
            return text;
        }

        /// <summary>
        /// Tableau rows pair with BasicIndices and columns with NonbasicIndices. Each entry of
        /// those arrays indexes IdxNames, so those arrays need at least as many entries as there
        /// are rows and columns.
        /// </summary>
        public static void PrintGeneralSimplexProblemMathML(TextWriter ostr, Matrices.GeneralSimplexProblem gs)
        {
            // These are the last indexes, not counts. An empty tableau gives -1 for both, so every
            // loop body is skipped.
            int num = checked(gs.TabCells.GetLength(0) - 1);
            int num2 = checked(gs.TabCells.GetLength(1) - 1);
            ostr.Write("<p><math>\n");
            ostr.Write("<mfenced><mtable>\n");
            for (int i = 0; i <= num; i++)
            {
                ostr.Write("<mtr><mtd><mi>{0}</mi></mtd></mtr>", gs.IdxNames[gs.BasicIndices[i]]);
            }
            ostr.Write("</mtable></mfenced>\n");
            ostr.Write("<mo>=</mo>");
            ostr.Write("<mfenced>\n");
            ostr.Write("  <mtable>\n");
            for (int i = 0; i <= num; i++)
            {
                ostr.Write("  <mtr>\n");
                for (int j = 0; j <= num2; j++)
                {
                    ostr.Write("<mtd align=\"right\">{0}</mtd>", FormatRational(gs.TabCells[i, j]));
                }
                ostr.Write("  </mtr>\n");
            }
            ostr.Write("  </mtable>\n");
            ostr.Write("</mfenced>\n");
            ostr.Write("<mo>&times;</mo>");
            ostr.Write("<mfenced><mtable>\n");
            for (int i = 0; i <= num2; i++)
            {
                ostr.Write("<mtr><mtd><mi>{0}</mi></mtd></mtr>", gs.IdxNames[gs.NonbasicIndices[i]]);
            }
            ostr.Write("</mtable></mfenced>\n");
            ostr.Write("<mo>&wedge;</mo>");
            ostr.Write("<mfenced><mtable>\n");
            // The bounds table covers all rows plus columns. A 2×3 tableau gives num 1 and num2 2,
            // so last is 4 and five variables are listed, and EvalValues, both bound arrays and
            // IdxNames need that many entries.
            int last = checked(num + num2 + 1);
            for (int i = 0; i <= last; i++)
            {
                string value = FormatRational(gs.EvalValues[i]);
                FSharpOption<Matrices.Rational> lower = gs.LowerBounds[i];
                string lowerText;
                // A null option means no bound on that side, which is printed as -∞ here and as +∞
                // for the upper bound.
                if (lower == null)
                {
                    lowerText = "<mn>-&infin;</mn>";
                }
                else
                {
                    lowerText = FormatRational(lower.Value);
                }
                FSharpOption<Matrices.Rational> upper = gs.UpperBounds[i];
                string upperText;
                if (upper == null)
                {
                    upperText = "<mn>+&infin;</mn>";
                }
                else
                {
                    upperText = FormatRational(upper.Value);
                }
                ostr.Write("    <mtr>");
                ostr.Write("<mtd>{0} </mtd>", lowerText);
                ostr.Write("<mtd><mo>&leq;</mo></mtd>");
                ostr.Write("<mtd><mi>{0}</mi></mtd>", gs.IdxNames[i]);
                ostr.Write("<mtd><mo>:=</mo></mtd>");
                ostr.Write("<mtd> {0} </mtd>", value);
                ostr.Write("<mtd><mo>&leq;</mo></mtd>");
                ostr.Write("<mtd> {0} </mtd>", upperText);
                ostr.Write("</mtr>");
            }
            ostr.Write("</mtable></mfenced>\n");
            ostr.Write("</math></p>\n");
        }
    }
}
