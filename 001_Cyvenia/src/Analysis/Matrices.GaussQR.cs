/*
 * Performs exact elimination on rational matrices and floating-point factorisations, and can print
 * each step to a TextWriter as LaTeX (the QR routines add HTML headings). GaussJordanColumn does
 * the row reduction in place. GaussJordan wraps it in LaTeX output. InverseMatrixRat runs
 * GaussJordan on an augmented copy, while SolveLinearEquationSystem reduces the caller's matrix
 * itself and reads a null-space basis from it. The LU routines work on jagged arrays, and the two
 * QR routines use Givens rotations for real and complex matrices. The 2x2 eigenvalue and
 * companion-matrix helpers are independent of the rest.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace Cyvenia.Analysis
{
    public static partial class Matrices
    {
        /// <summary>
        /// Reduces m in place, starting at row r and column c; maxRow and maxCol are inclusive last
        /// indices. A pass either moves only c forward, when column c has no candidate, or puts a
        /// pivot at (r, c) and then steps diagonally to (r+1, c+1). It returns when the last column
        /// yields no candidate, or breaks when either index reaches its limit.
        /// </summary>
        internal static void GaussJordanColumn(bool printSteps, TextWriter ostr, Matrices.Rational[,] m, int maxRow, int maxCol, int r, int c)
        {
            while (true)
            {
                // The matrix is printed at the start of every pass, even a pass that only skips an
                // empty column. Each print is followed by an equivalence arrow, so the LaTeX reads
                // as a chain of equivalent homogeneous systems.
                if (printSteps)
                {
                    PrintMatrixRatToLatex(ostr, "  ", m);
                    PrintfModule.PrintFormatToTextWriter<Unit>(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("\n  \\times\\vec{x} = \\vec{0} \\\\\n \\Leftrightarrow\n"));
                }

                // find a row at or below r with a nonzero entry in column c
                FSharpOption<int> pivotRow = FindPivotRow(m, maxRow, r, c);
                if (pivotRow == null)
                {
                    // When no candidate is found, r is kept so the next column is tried for the
                    // same row. Past the last column, the remaining rows get no pivot.
                    if (c < maxCol)
                    {
                        c = c + 1;
                        continue;
                    }
                    return;
                }

                SwapRows(m, maxCol, r, pivotRow.Value);
                var pivot = m[r, c];
                // The reciprocal is built by swapping numerator and denominator, which turns the
                // pivot into 1. For a pivot of 3/4 the factor is 4/3.
                ScaleRow(m, maxCol, new Matrices.Rational(pivot.denominator, pivot.numerator), r);
                for (int row = 0; row <= maxRow; row = row + 1)
                {
                    // Each row's current entry in column c, negated, is the multiplier passed for
                    // the pivot row. A row holding 5 in column c receives -5 times row r.
                    var factor = m[row, c];
                    AddScaledRow(m, maxCol, new Matrices.Rational(-factor.numerator, factor.denominator), r, row);
                }

                // Both indices advance together, so reduction ends once either the last row or the
                // last column has held a pivot position.
                if (r >= maxRow || c >= maxCol)
                {
                    break;
                }
                r = r + 1;
                c = c + 1;
            }
        }

        /// <summary>
        /// Uses the last row and column indices as limits for the in-place reduction. Printed steps
        /// are wrapped in a LaTeX display array, and the final matrix closes the chain.
        /// </summary>
        public static void GaussJordan(bool printSteps, System.IO.TextWriter ostr, Matrices.Rational[,] m)
        {
            int dimR = m.GetLength(0) - 1;
            int dimC = m.GetLength(1) - 1;

            if (printSteps)
            {
                PrintfModule.PrintFormatToTextWriter<Unit>(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("\\[\n\\begin{array}{l}"));
            }

            GaussJordanColumn(printSteps, ostr, m, dimR, dimC, 0, 0);

            if (printSteps)
            {
                PrintMatrixRatToLatex(ostr, "  ", m);
                PrintfModule.PrintFormatToTextWriter<Unit>(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("\n  \\times\\vec{x} = \\vec{0}\n"));
                PrintfModule.PrintFormatToTextWriter<Unit>(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("\\end{array}\n\\]\n"));
            }
        }

        /// <summary>
        /// Reduces the augmented matrix [m | I] and returns its right half, leaving m unchanged.
        /// For example, a 2x2 m becomes a 2x4 bmat whose columns 2 and 3 start as the identity.
        /// </summary>
        public static Matrices.Rational[,] InverseMatrixRat(bool printSteps, System.IO.TextWriter ostr, Matrices.Rational[,] m)
        {
            var zero = new Matrices.Rational(0, 1);
            var one = new Matrices.Rational(1, 1);

            var dimR = m.GetLength(0);
            var dimC = m.GetLength(1);

            var bmat = Microsoft.FSharp.Collections.Array2DModule.CreateBased(0,0,dimR,2*dimC,zero);

            for (int r = 0; r < dimR; r = r + 1)
            {
                for (int c = 0; c < dimC; c = c + 1)
                {
                    bmat[r, c] = m[r, c];
                    // Only diagonal positions receive a 1 in the right half; everything else keeps
                    // the zero fill. This gives the identity block when m is square.
                    if (r == c)
                    {
                        bmat[r, c + dimC] = one;
                    }
                }
            }

            Matrices.GaussJordan(printSteps, ostr, bmat);

            // Columns dimC to 2*dimC-1 of the reduced matrix are copied back to 0-based columns of
            // the result.
            var rmat = Microsoft.FSharp.Collections.Array2DModule.CreateBased(0,0,dimR, dimC, zero);

            for (int r = 0; r < dimR; r = r + 1)
            {
                for (int c = 0; c < dimC; c = c + 1)
                {
                    rmat[r, c] = bmat[r, c + dimC];
                }
            }

            return rmat;
        }

        // detect the index of nonpivot columns
        internal static int IndexInParArray(int[] parVar, int x)
        {
            // Array.findIndex returns the position of the first element equal to x and throws
            // KeyNotFoundException if none matches. The caller only looks up columns taken from
            // nonPivotCols, which are always present here.
            return ArrayModule.FindIndex(FuncConvert.FromFunc<int, bool>(y => y == x), parVar);
        }

        // detect the pivot row which contain the 1 in the variable $x$
        internal static int IndexInDefArray(int[] defVar, int x)
        {
            // For a pivot column x, sv stores x at the row whose pivot lies in that column, so the
            // returned index is that row.
            return ArrayModule.FindIndex(FuncConvert.FromFunc<int, bool>(y => y == x), defVar);
        }

        /// <summary>
        /// Combines the head with the lcm of the tail as h*n/gcd(h,n); an empty list gives 1.
        /// Example [2; 3; 4]: [4] gives 4, [3; 4] gives 12/1 = 12, and the whole list gives 24/2 =
        /// 12. The product is checked, so overflow throws OverflowException instead of wrapping.
        /// Recursion depth equals the list length.
        /// </summary>
        internal static int LcmOf(FSharpList<int> l)
        {
            if (l.IsEmpty) return 1; // base case
            var h = l.Head;
            var t = l.Tail;
            var n = LcmOf(t);
            var m = h;
            return checked(m * n) / gcd(m, n); // lcm
        }

        /// <summary>
        /// Returns the pivot columns, the non-pivot columns, and a dimC by k matrix. Its k columns,
        /// one per free variable, solve m x = 0 and are scaled to whole-number entries. The
        /// caller's m is left in reduced form.
        /// </summary>
        public static Tuple<FSharpSet<int>, FSharpSet<int>, Matrices.Rational[,]> SolveLinearEquationSystem(bool printSteps, System.IO.TextWriter ostr, Matrices.Rational[,] m)
        {
            var dimR = m.GetLength(0);
            var dimC = m.GetLength(1);

            Matrices.GaussJordan(printSteps, ostr, m);

            // sv[row] receives the pivot column of that row; the -1 fill marks a row without a
            // pivot.
            var sv = Microsoft.FSharp.Collections.ArrayModule.Create(dimR, -1);
            var row = 0;
            var col = 0;

            // find pivot columns
            while ((row < dimR) && (col < dimC))
            {
                // Columns are walked left to right, and the first exact 1 in the current row is
                // recorded as its pivot before moving to the next row. A column without such an
                // entry advances only col.
                if (m[row, col].denominator == 1 && m[row, col].numerator == 1)
                {
                    sv[row] = col;
                    row = row + 1;
                }
                col = col + 1;
            }

            // Removing -1 drops the rows without pivots; as a set, repeated -1 entries had already
            // collapsed to one.
            var pivotCols = new FSharpSet<int>(Microsoft.FSharp.Collections.ArrayModule.ToList(sv)).Remove(-1);
            var pivotColsCount = pivotCols.Count;
            var nonPivotColsCount = dimC - pivotColsCount;

            var totalCols = new FSharpSet<int>(Microsoft.FSharp.Core.Operators.OperatorIntrinsics.RangeInt32(0, 1, dimC - 1));
            // ToArray on an F# set yields ascending order, so pivotColIndices lists the free
            // columns from left to right. Position c in it matches solution column c.
            var nonPivotCols = totalCols - pivotCols;
            var pivotColIndices = nonPivotCols.ToArray();
            var solutions = new Matrices.Rational[dimC, nonPivotColsCount];
            for (int r = 0; r < dimC; r = r + 1)
            {
                for (int c = 0; c < nonPivotColsCount; c = c + 1)
                {
                    solutions[r,c] = new Matrices.Rational(0, 1);
                }
            }

            // create the solution matrix
            for (int r = 0; r < dimC; r = r + 1)
            {
                // A pivot variable takes minus its reduced row's entries in the free columns. A
                // free variable is 1 in its own solution column and keeps 0 elsewhere from the
                // zero fill. Example: reduced rows [1 0 2] and [0 1 -1/2] give pivots {0,1}, free
                // {2}, and the column (-2, 1/2, 1).
                if (pivotCols.Contains(r))
                {                   
                    for (int c = 0; c < nonPivotColsCount; c = c + 1)
                    {
                        solutions[r, c] = new Matrices.Rational(0, 1) - m[IndexInDefArray(sv, r), pivotColIndices[c]];
                    }
                }
                else
                {
                    solutions[r, IndexInParArray(pivotColIndices, r)] = new Matrices.Rational(1, 1);
                }
            }

            // scale the solution matrix to avoid fractional coefficients
            var denominators = SetModule.Empty<int>();
            // The set removes duplicate denominators before the lcm; with no free columns it stays
            // empty and the factor is 1. In the example, denominators {1, 2} give 2, and the
            // column becomes (-4, 1, 2).
            for (int r = 0; r < dimC; r = r + 1)
            {
                for (int c = 0; c < nonPivotColsCount; c = c + 1)
                {
                    denominators = denominators.Add(solutions[r,c].denominator);
                }
            }

            var den = LcmOf(SetModule.ToList(denominators));

            for (int r = 0; r < dimC; r = r + 1)
            {
                for (int c = 0; c < nonPivotColsCount; c = c + 1)
                {
                    solutions[r, c] = new Matrices.Rational(den, 1) * solutions[r, c];
                }
            }

            var result = new Tuple<FSharpSet<int>, FSharpSet<int>, Matrices.Rational[,]>(pivotCols, nonPivotCols, solutions);
            return result;
        }

        /// <summary>
        /// Overwrites a square jagged matrix with its Doolittle LU factors: multipliers below the
        /// diagonal, U on and above it. No rows are swapped, so every m[k][k] reached must be
        /// nonzero. With fewer than two rows, m is left unchanged.
        /// </summary>
        public static void luDecomposeInline(Matrices.Rational[][] m)
        {
            var n = m.Length;
            for (int k = 0; k <= n - 2; k++)
            {
                for (int i = k + 1; i <= n - 1; i++)
                {
                    // The multiplier is stored in column k before the update loop, which reads it
                    // back as m[i][k]; reversing the two loops would use the unscaled entry.
                    m[i][k] = m[i][k] / m[k][k];
                }

                for (int i = k + 1; i <= n - 1; i++)
                {
                    for (int j = k + 1; j <= n - 1; j++)
                    {
                        // Only the submatrix below and right of (k, k) changes. Example:
                        // m[k][k]=2, m[i][k]=4, m[k][j]=3, m[i][j]=7 gives multiplier 2 and
                        // m[i][j] = 7 - 2*3 = 1.
                        m[i][j] = m[i][j] - (m[i][k] * m[k][j]);
                    }
                }
            }
        }

        /// <summary>
        /// Solves lMat y = b from the top, reading entries on and below the diagonal and dividing
        /// by each diagonal entry. Example: rows [2 0] and [1 1] with b = (4, 3) give y0 = 4/2 = 2
        /// and y1 = (3 - 1*2)/1 = 1.
        /// </summary>
        public static Matrices.Rational[] fwdSubst(Matrices.Rational[][] lMat, Matrices.Rational[] b)
        {
            int n = lMat.Length;
            var y = new Matrices.Rational[n];
            for (int i = 0; i <= n - 1; i++)
            {
                y[i] = b[i];
                for (int k = 0; k <= i - 1; k++)
                {
                    y[i] = y[i] - (lMat[i][k] * y[k]);
                }
                y[i] = y[i] / lMat[i][i];
            }
            return y;
        }

        /// <summary>
        /// Solves uMat x = y from the bottom, using entries on and above the diagonal; each x[i]
        /// relies on the x[k] already computed for k &gt; i. Example: rows [1 2] and [0 4] with y =
        /// (5, 8) give x1 = 2 and x0 = 5 - 2*2 = 1.
        /// </summary>
        public static Matrices.Rational[] bwdSubst(Matrices.Rational[][] uMat, Matrices.Rational[] y)
        {
            int n = uMat.Length;
            var x = new Matrices.Rational[n];

            for (int i = n - 1; i >= 0; i--)
            {
                x[i] = y[i];
                for (int k = i + 1; k <= n - 1; k++)
                {
                    x[i] = x[i] - (uMat[i][k] * x[k]);
                }
                x[i] = x[i] / uMat[i][i];
            }
            return x;
        }

        /// <summary>
        /// q starts as a copy of m and ends upper triangular, while r starts as the identity and
        /// receives every rotation applied to q's rows. The returned pair is r transposed followed
        /// by q, so their product gives m back up to rounding. m needs at least dimRow rows and
        /// dimCol columns.
        /// </summary>
        public static Tuple<double[,],double[,]> DecomposeQR(bool printSteps, System.IO.TextWriter ostr, int dimRow, int dimCol, double[,] m)
        {
            int mRowMaxIdx = dimRow - 1;
            var q = Microsoft.FSharp.Collections.Array2DModule.Copy(m);

            var r = Microsoft.FSharp.Collections.Array2DModule.InitializeBased(0,0,dimRow,dimRow,FuncConvert.FromFunc<int, int, double>((i,j) => (i == j ? 1.0 : 0.0)));

            for (int iteration = 0; iteration <= dimCol - 1; iteration = iteration + 1)
            {
                // For each column, i runs from the bottom row up to iteration+1, and each step
                // rotates rows i-1 and i to clear q[i, iteration]. Once iteration reaches dimRow-1
                // the range is empty.
                for (int j = 0; j <= mRowMaxIdx - (iteration + 1); j = j + 1)
                {
                    {
                        int i = mRowMaxIdx - j;
                        if (printSteps)
                        {
                            FSharpFunc<int, FSharpFunc<int, Unit>> printIt = PrintfModule.PrintFormatToTextWriter<FSharpFunc<int, FSharpFunc<int, Unit>>>(ostr, new PrintfFormat<FSharpFunc<int, FSharpFunc<int, Unit>>, TextWriter, Unit, Unit, Tuple<int, int>>("<h4>col:%d row:%d</h4>\n"));
                            printIt.Invoke(iteration).Invoke(i);
                        }
                        else
                        { }
                        // A zero entry needs no rotation, and skipping it also avoids a zero len
                        // when both entries are zero.
                        if (q[i, iteration] != 0.0)
                        {
                            int j1 = i - 1;

                            var c1 = q[j1, iteration];
                            var c2 = q[i, iteration];
                            // c and s map (c1, c2) to (len, 0). With c1=3, c2=4 and len 5, c=0.6
                            // and s=-0.8, so the upper entry becomes 0.6*3+0.8*4=5 and the lower
                            // one -0.8*3+0.6*4=0.
                            double len = Hypotenuse(c1, c2);
                            var c = c1 / len;
                            var s = -c2 / len;

                            // Both new values of a column are computed before either is stored,
                            // because each depends on both old rows. r has dimRow columns, q dimCol.
                            for (int k = 0; k <= dimRow - 1; k = k + 1)
                            {
                                var newrothor2 = (((c * r[j1, k]) - (s * r[i, k])));
                                var newrotvert2 = (((s * r[j1, k]) + (c * r[i, k])));
                                r[j1, k] = newrothor2;
                                r[i, k] = newrotvert2;
                            }
                            for (int k = 0; k <= dimCol - 1; k = k + 1)
                            {
                                var newrothor1 = (((c * q[j1, k]) - (s * q[i, k])));
                                var newrotvert1 = (((s * q[j1, k]) + (c * q[i, k])));
                                q[j1, k] = newrothor1;
                                // The cleared entry is stored as exactly 0.0, so rounding residue
                                // does not remain below the diagonal.
                                q[i, k] = (k == iteration ? 0.0 : newrotvert1);
                            }

                            if (printSteps)
                            {
                                PrintfModule.PrintFormatToTextWriter<Unit>(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("\\[\n"));
                                Matrices.PrintMatrixFloatToLatex(ostr, "  ", r);
                                PrintfModule.PrintFormatToTextWriter<Unit>(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("  \\times\n"));
                                Matrices.PrintMatrixFloatToLatex(ostr, "  ", q);
                                PrintfModule.PrintFormatToTextWriter<Unit>(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("\\]\n"));
                            }
                            else
                            { }
                        }
                        else
                        { }
                    }
                }
            }
            var rQ = Microsoft.FSharp.Collections.Array2DModule.InitializeBased(0, 0, dimRow, dimRow, FuncConvert.FromFunc<int, int, double>((i,j) => r[j, i])); // transpose
            var result = new Tuple<double[,], double[,]>(
                rQ, q);
            return result;
        }

        /// <summary>
        /// Performs the same bottom-up Givens elimination on complex matrices. The upper row of
        /// each rotation uses conjugates so that it stays unitary, and the first returned factor is
        /// the conjugate transpose of the accumulated rotations.
        /// </summary>
        public static Tuple<Matrices.Complex[,], Matrices.Complex[,]> DecomposeQRC(bool printSteps, System.IO.TextWriter ostr, int dimRow, int dimCol, Matrices.Complex[,] m)
        {
            int mRowMaxIdx = dimRow - 1;
            var one = new Matrices.Complex(1.0, 0.0); var zero = new Matrices.Complex(0.0, 0.0);
            var r = Microsoft.FSharp.Collections.Array2DModule.InitializeBased(0, 0, dimRow, dimRow, FuncConvert.FromFunc<int, int, Matrices.Complex>((i, j) => (i == j ? one : zero)));
            var q = Microsoft.FSharp.Collections.Array2DModule.Copy(m);

            for (int iteration = 0; iteration <= dimCol - 1; iteration = iteration + 1)
            {
                for (int j = 0; j <= mRowMaxIdx - (iteration + 1); j = j + 1)
                {
                    {
                        int i = mRowMaxIdx - j;
                        if (printSteps)
                        {
                            FSharpFunc<int, FSharpFunc<int, Unit>> printIt = PrintfModule.PrintFormatToTextWriter<FSharpFunc<int, FSharpFunc<int, Unit>>>(ostr, new PrintfFormat<FSharpFunc<int, FSharpFunc<int, Unit>>, TextWriter, Unit, Unit, Tuple<int, int>>("<h4>col:%d row:%d</h4>\n"));
                            printIt.Invoke(iteration).Invoke(i);
                        }
                        else
                        { }
                        // An entry whose modulus is below 1e-99 is treated as zero and skipped,
                        // rather than compared exactly.
                        if (Matrices.Complex.abs(q[i, iteration]) < 1e-99)
                        {
                        }
                        else
                        {
                            int j1 = i - 1;

                            var a = q[j1, iteration];
                            var b = q[i, iteration];
                            // len is the real length sqrt(|a|^2 + |b|^2), so |c|^2 + |s|^2 = 1.
                            // The upper entry becomes conj(a)a/len + conj(b)b/len = len, and the
                            // lower one -ba/len + ab/len cancels to zero.
                            var len = new Matrices.Complex(Math.Sqrt(a.RealPart * a.RealPart + a.ImaginaryPart * a.ImaginaryPart + b.RealPart * b.RealPart + b.ImaginaryPart * b.ImaginaryPart), 0.0);
                            var c = a / len;
                            var s = (zero - b) / len;

                            for (int k = 0; k <= dimRow - 1; k = k + 1)
                            {
                                var newrothor2 = (((Matrices.Complex.conjugate(c)*r[j1, k]) - (Matrices.Complex.conjugate(s)*r[i, k])));
                                var newrotvert2 = (((s*r[j1, k]) + (c*r[i, k])));
                                r[j1, k] = newrothor2;
                                r[i, k] = newrotvert2;
                            }
                            for (int k = 0; k <= dimCol - 1; k = k + 1)
                            {
                                var newrothor1 = (((Matrices.Complex.conjugate(c)*q[j1, k]) - (Matrices.Complex.conjugate(s)*q[i, k])));
                                var newrotvert1 = (((s*q[j1, k]) + (c*q[i, k])));
                                q[j1, k] = newrothor1;
                                q[i, k] = (k == iteration ? zero : newrotvert1);
                            }

                            if (printSteps)
                            {
                                PrintfModule.PrintFormatToTextWriter<Unit>(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("\\[\n"));
                                Matrices.PrintMatrixCplxToLatex(ostr, "  ", r);
                                PrintfModule.PrintFormatToTextWriter<Unit>(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("  \\times\n"));
                                Matrices.PrintMatrixCplxToLatex(ostr, "  ", q);
                                PrintfModule.PrintFormatToTextWriter<Unit>(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("\\]\n"));
                            }
                            else
                            { }
                        }
                    }
                }
            }
            var rQ = Microsoft.FSharp.Collections.Array2DModule.InitializeBased(0, 0, dimRow, dimRow, FuncConvert.FromFunc<int, int, Matrices.Complex>((i, j) => Matrices.Complex.conjugate(r[j, i]))); // conjugate transpose
            var result = new Tuple<Matrices.Complex[,], Matrices.Complex[,]>(
                rQ, q);
            return result;
        }

        /// <summary>
        /// Returns the roots of z^2 - (a+d)z + (ad - bc), the eigenvalues of [[a, b], [c, d]], as m
        /// ± sqrt(m^2 - p), where m is half the trace and p the determinant. The root with the plus
        /// sign comes first.
        /// </summary>
        internal static Tuple<Matrices.Complex, Matrices.Complex> SolveQuadraticComplex(Matrices.Complex a, Matrices.Complex b, Matrices.Complex c, Matrices.Complex d)
        {
            var m = (a + d) / new Matrices.Complex(2.0, 0.0);
            var p = (a * d) - (b * c);
            var rev = (m * m) - p;
            Matrices.Complex sqrtrev;
            // A purely real discriminant is rooted directly, and a negative one gives a purely
            // imaginary root. Example a=d=0, b=1, c=-1: m=0, p=1, rev=-1, sqrtrev=i, and the roots
            // are i and -i.
            if (rev.ImaginaryPart == 0.0) 
            { 
                if (rev.RealPart < 0.0)
                {
                    sqrtrev = new Matrices.Complex(0.0, Math.Sqrt(-rev.RealPart));
                }
                else
                {
                    sqrtrev = new Matrices.Complex(Math.Sqrt(rev.RealPart),0.0);
                }
            }
            else // complex case
            {
                sqrtrev = Matrices.Complex.sqrt(rev);
            }


            return new Tuple<Matrices.Complex, Matrices.Complex>(m + sqrtrev, m - sqrtrev); //the first with plus-sign and second with minus sign
        }

        /// <summary>
        /// p lists coefficients from the constant term up to the leading one, so p[n] divides every
        /// entry and must be nonzero. p needs at least two entries: with one, n is 0 and the final
        /// assignment indexes -1.
        /// </summary>
        public static double[,] CompanionMatrixOfPolynomial(double[] p)
        {
            // find coefficients of the companion matrix C(z) such that det(C- z I) = z^3 + c2 z^2 + c1 z + c0

            int n = Microsoft.FSharp.Collections.ArrayModule.Length(p) - 1; // degree n of the polynomial p
            var cmat = Microsoft.FSharp.Collections.Array2DModule.CreateBased(0, 0, n, n, 0.0);

            // Ones go on the subdiagonal and -p[i]/p[n] in the last column. Example p = [6; -5;
            // 1]: n=2 gives [[0, -6], [1, 5]], whose trace 5 and determinant 6 give z^2 - 5z + 6,
            // with roots 2 and 3.
            for (int i = 0; i <= n - 2; i++ )
            {
                cmat[i+1,i] = 1.0;
                cmat[i,n-1] = -(p[i])/(p[n]);
            }
            cmat[n-1,n-1] = -(p[n-1])/(p[n]);
            return cmat;
        }


    }
}
