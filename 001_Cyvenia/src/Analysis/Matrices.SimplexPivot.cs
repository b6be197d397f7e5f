/*
 * Works with a simplex tableau in which each row writes one basic variable as a linear combination
 * of the nonbasic variables, alongside each variable's current value and optional lower and upper
 * bounds. ParseConstraintLine and ParseBound read bounded rows from text, and
 * PrintGeneralSimplexProblemLatex renders the whole state as one LaTeX equation. FindPivotColumn
 * searches a row for a nonbasic variable that can move that row's sum in a needed direction. Pivot
 * then exchanges a basic and a nonbasic variable by rewriting the tableau and swapping their index
 * entries. Pivot leaves EvalValues alone, so basic values match the new tableau only after
 * UpdateBasicValues recomputes them from the nonbasic values.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;
using System.IO;

namespace Cyvenia.Analysis;

public static partial class Matrices
{
    /// <summary>
    /// Writes one display-math block: the column of basic variable names equals the tableau times
    /// the column of nonbasic names, joined by a wedge to a table giving each variable's bounds and
    /// current value.
    /// </summary>
    [CompilationArgumentCounts(new int[] { 1, 1 })]
    public static void PrintGeneralSimplexProblemLatex(TextWriter ostr, Matrices.GeneralSimplexProblem gs)
    {
        // num and num2 are inclusive last row and column indices; a tableau with zero rows gives
        // -1, and the guards below then skip the do-while loops.
        int num = checked(gs.TabCells.GetLength(0) - 1);
        int num2 = checked(gs.TabCells.GetLength(1) - 1);
        ExtraTopLevelOperators.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("\\[\n"));
        ExtraTopLevelOperators.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("\\left(\\begin{array}{c}"));

        int num3 = 0;
        int num4 = num;
        if (num4 >= num3)
        {
            do
            {
                // Row k of the tableau belongs to the basic variable BasicIndices[k], so names
                // print in row order.
                ExtraTopLevelOperators.PrintFormatToTextWriter(ostr, new PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit, Unit>("%s\\\\")).Invoke(gs.IdxNames[gs.BasicIndices[num3]]);
                num3++;
            }
            while (num3 != num4 + 1);
        }
        ExtraTopLevelOperators.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("\\end{array}\\right)\n"));
        ExtraTopLevelOperators.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("=\n"));
        // Column spec with one centered column per tableau column, so 3 columns give ccc.
        string text = string.Join("", ArrayModule.Create(checked(num2 + 1), "c"));
        ExtraTopLevelOperators.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("\\left(\n"));
        ExtraTopLevelOperators.PrintFormatToTextWriter(ostr, new PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit, Unit>("\\begin{array}{%s}\n")).Invoke(text);
        num3 = 0;
        num4 = num;
        if (num4 >= num3)
        {
            int num5;
            do
            {
                int num6 = 0;
                num5 = num2;
                if (num5 >= num6)
                {
                    do
                    {
                        ExtraTopLevelOperators.PrintFormatToTextWriter(ostr, new PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit, Unit>("%s")).Invoke(Matrices.Rational.toLatex(gs.TabCells[num3, num6]));
                        // The separator goes only between cells, so each row ends without a
                        // trailing ampersand before its line break.
                        if (num6 < num2)
                        {
                            ExtraTopLevelOperators.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>(" & "));
                        }
                        num6++;
                    }
                    while (num6 != num5 + 1);
                }
                ExtraTopLevelOperators.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("\\\\\n"));
                num3++;
            }
            while (num3 != num4 + 1);
        }
        ExtraTopLevelOperators.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("\\end{array}\n"));
        ExtraTopLevelOperators.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("\\right)\n"));
        ExtraTopLevelOperators.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("\\times\n"));
        ExtraTopLevelOperators.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("\\left(\\begin{array}{c}"));
        num3 = 0;
        num4 = num2;
        if (num4 >= num3)
        {
            do
            {
                // Column k of the tableau multiplies the nonbasic variable NonbasicIndices[k],
                // matching the order in which the matrix columns were printed.
                ExtraTopLevelOperators.PrintFormatToTextWriter(ostr, new PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit, Unit>("%s\\\\")).Invoke(gs.IdxNames[gs.NonbasicIndices[num3]]);
                num3++;
            }
            while (num3 != num4 + 1);
        }
        ExtraTopLevelOperators.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("\\end{array}\\right)\n"));
        ExtraTopLevelOperators.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("\\wedge\n"));
        ExtraTopLevelOperators.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("\\left(\n"));
        ExtraTopLevelOperators.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("\\begin{array}{ccccc}\n"));
        num3 = 0;
        // Row count plus column count minus one: with 2 rows and 3 columns (num 1, num2 2) this
        // lists variable indices 0 through 4.
        num4 = checked(num + num2 + 1);
        if (num4 >= num3)
        {
            do
            {
                string variable = Matrices.Rational.toLatex(gs.EvalValues[num3]);
                FSharpOption<Matrices.Rational> value = gs.LowerBounds[num3];
                string left;
                // A missing bound is an F# None, which is null at runtime, and prints as infinity.
                if (Operators.Equals(value, null))
                {
                    left = "-\\infty";
                }
                else
                {
                    left = Matrices.Rational.toLatex(OptionModule.GetValue(value));
                }
                string arg = left;
                value = gs.UpperBounds[num3];
                string right;
                if (Operators.Equals(value, null))
                {
                    right = "+\\infty";
                }
                else
                {
                    right = Matrices.Rational.toLatex(OptionModule.GetValue(value));
                }
                // The four placeholders are filled in the order lower bound, name, value, upper
                // bound, so a row reads like 0 & \leq & x := 3 & \leq & +\infty.
                ExtraTopLevelOperators.PrintFormatToTextWriter(ostr, new PrintfFormat<FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>>, TextWriter, Unit, Unit, Tuple<string, string, string, string>>("%s & \\leq & %s := %s & \\leq & %s \\\\\n")).Invoke(arg)
                    .Invoke(gs.IdxNames[num3])
                    .Invoke(variable)
                    .Invoke(right);
                num3++;
            }
            while (num3 != num4 + 1);
        }
        ExtraTopLevelOperators.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("\\end{array}\n"));
        ExtraTopLevelOperators.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("\\right)\n"));
        ExtraTopLevelOperators.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("\\]\n"));
    }

    /// <summary>
    /// Maps the infinity spellings -oo, +oo and oo to None, meaning no bound on that side; any
    /// other token goes to Rational.parse. All three spellings give the same None, so which side is
    /// unbounded is known only from the token's position.
    /// </summary>
    internal static FSharpOption<Matrices.Rational> ParseBound(string bs)
    {
        if (string.Equals(bs, "-oo"))
        {
            return null;
        }
        if (string.Equals(bs, "+oo") || string.Equals(bs, "oo"))
        {
            return null;
        }
        return new FSharpOption<Matrices.Rational>(Matrices.Rational.parse(bs));
    }

    /// <summary>
    /// Reads a line of the form lower &lt;= c1 c2 ... &lt;= upper. Splitting on spaces, tabs and
    /// &lt;= with empties removed turns 0 &lt;= 1 -2 &lt;= 5 into four tokens: lower 0,
    /// coefficients [1, -2], upper 5. The first and last tokens are always taken as bounds; with
    /// exactly two tokens there are no coefficients, and with one token both bounds come from it.
    /// </summary>
    internal static Tuple<FSharpOption<Matrices.Rational>, Matrices.Rational[], FSharpOption<Matrices.Rational>> ParseConstraintLine(string rs)
    {
        string[] array = rs.Split(new string[] { " ", "\t", "<=" }, StringSplitOptions.RemoveEmptyEntries);
        int result = ArrayModule.Length(array);
        FSharpOption<Matrices.Rational> item = Matrices.ParseBound(array[0]);
        FSharpOption<Matrices.Rational> item2 = Matrices.ParseBound(array[checked(result - 1)]);
        // GetSubArray takes a start and a count, so this keeps tokens 1 through result - 2.
        string[] array2 = result > 2 ? ArrayModule.GetSubArray(array, 1, checked(result - 2)) : Array.Empty<string>();
        Matrices.Rational[] array3 = new Matrices.Rational[array2.Length];
        int num = 0;
        while (num < array3.Length)
        {
            array3[num] = Matrices.Rational.parse(array2[num]);
            num++;
        }
        return new Tuple<FSharpOption<Matrices.Rational>, Matrices.Rational[], FSharpOption<Matrices.Rational>>(item, array3, item2);
    }

    /// <summary>
    /// Builds the replacement contents of row i for a pivot on column j, one PivotRowElement call
    /// per tableau column, without writing to the tableau.
    /// </summary>
    internal static Matrices.Rational[] ComputePivotRow(Matrices.GeneralSimplexProblem gs, int i, int j)
    {
        int length = gs.TabCells.GetLength(1);
        Matrices.Rational[] array = new Matrices.Rational[length];
        int jj = 0;
        while (jj < array.Length)
        {
            array[jj] = Matrices.PivotRowElement(gs, i, j, jj);
            jj++;
        }
        return array;
    }

    /// <summary>
    /// Exchanges the basic variable of row i with the nonbasic variable of column j, where maxRow
    /// and maxCol are inclusive last indices. The new row i is computed in full first, because the
    /// other rows read from it while row i itself is being overwritten.
    /// </summary>
    internal static void Pivot(Matrices.GeneralSimplexProblem gs, int maxRow, int maxCol, int i, int j)
    {
        Matrices.Rational[] array = Matrices.ComputePivotRow(gs, i, j);
        int num = 0;
        int num2 = maxRow;
        if (num2 >= num)
        {
            do
            {
                // The old pivot-column entry of this row is read before the inner loop, because
                // that loop rewrites column j of this same row and the columns after j still need
                // the old value.
                Matrices.Rational arg = gs.TabCells[num, j];
                int num3 = 0;
                int num4 = maxCol;
                if (num4 >= num3)
                {
                    do
                    {
                        if (num == i)
                        {
                            gs.TabCells[num, num3] = array[num3];
                        }
                        else if (num3 == j)
                        {
                            // In every other row, column j becomes the old cell times array[j];
                            // any other column k adds the old column-j entry times array[k]. With
                            // an old column-j entry of 2, array[k] of 3 and a cell of 1, the cell
                            // becomes 7.
                            gs.TabCells[num, num3] = gs.TabCells[num, num3] * array[j];
                        }
                        else
                        {
                            gs.TabCells[num, num3] = gs.TabCells[num, num3] + arg * array[num3];
                        }
                        num3++;
                    }
                    while (num3 != num4 + 1);
                }
                num++;
            }
            while (num != num2 + 1);
        }
        // Swaps the index entries so that row i now belongs to the former nonbasic variable and
        // column j to the former basic one.
        num = gs.BasicIndices[i];
        num2 = gs.NonbasicIndices[j];
        gs.BasicIndices[i] = num2;
        gs.NonbasicIndices[j] = num;
    }

    /// <summary>
    /// Value of the basic variable of row i: the dot product of that row with the current values of
    /// the nonbasic variables, in column order. Row [2, -1] with nonbasic values 3 and 4 gives 2*3
    /// - 1*4 = 2. The sum starts at 0/1, so a maxCol of -1 returns zero.
    /// </summary>
    internal static Matrices.Rational ComputeBasicValue(Matrices.GeneralSimplexProblem gs, int maxCol, int i)
    {
        Matrices.Rational rat = new Matrices.Rational(0, 1);
        int num = 0;
        int num2 = maxCol;
        if (num2 >= num)
        {
            do
            {
                rat = rat + gs.TabCells[i, num] * gs.EvalValues[gs.NonbasicIndices[num]];
                num++;
            }
            while (num != num2 + 1);
        }
        return rat;
    }

    /// <summary>
    /// Rewrites EvalValues for the basic variable of each row 0 through maxRow, using only the
    /// nonbasic values read by ComputeBasicValue.
    /// </summary>
    internal static void UpdateBasicValues(Matrices.GeneralSimplexProblem gs, int maxRow, int maxCol, Unit unitVar0)
    {
        int num = 0;
        int num2 = maxRow;
        if (num2 >= num)
        {
            do
            {
                gs.EvalValues[gs.BasicIndices[num]] = Matrices.ComputeBasicValue(gs, maxCol, num);
                num++;
            }
            while (num != num2 + 1);
        }
    }

    /// <summary>
    /// Returns (lower satisfied, upper satisfied) for variable vi. The comparisons are inclusive,
    /// so a value equal to a bound passes, and a missing bound always passes.
    /// </summary>
    internal static Tuple<bool, bool> CheckBounds(Matrices.GeneralSimplexProblem gs, int vi)
    {
        Matrices.Rational rat = gs.EvalValues[vi];
        FSharpOption<Matrices.Rational> value = gs.LowerBounds[vi];
        FSharpOption<Matrices.Rational> value2 = gs.UpperBounds[vi];
        bool item;
        if (Operators.Equals(value, null))
        {
            item = true;
        }
        else
        {
            item = LanguagePrimitives.HashCompare.GenericLessOrEqualIntrinsic(OptionModule.GetValue(value), rat);
        }
        bool item2;
        if (Operators.Equals(value2, null))
        {
            item2 = true;
        }
        else
        {
            item2 = LanguagePrimitives.HashCompare.GenericLessOrEqualIntrinsic(rat, OptionModule.GetValue(value2));
        }
        return new Tuple<bool, bool>(item, item2);
    }

    /// <summary>
    /// Scans columns from col_j through maxCol and returns the first whose nonbasic variable can
    /// move to push row row_i's sum in the required direction, or None if no column qualifies. A
    /// variable may rise if it is below its upper bound or has none, and may fall if it is above
    /// its lower bound or has none; the strict comparisons mean a variable sitting on a bound
    /// cannot move past it.
    /// </summary>
    internal static FSharpOption<int> FindPivotColumn(Matrices.GeneralSimplexProblem gs, int maxCol, bool lowViolate, int row_i, int col_j)
    {
        while (true)
        {
            int num = gs.NonbasicIndices[col_j];
            Matrices.Rational rat = gs.EvalValues[num];
            FSharpOption<Matrices.Rational> value = gs.LowerBounds[num];
            FSharpOption<Matrices.Rational> value2 = gs.UpperBounds[num];
            Matrices.Rational rat2 = gs.TabCells[row_i, col_j];
            bool flag = Operators.Equals(value2, null) || LanguagePrimitives.HashCompare.GenericLessThanIntrinsic(rat, OptionModule.GetValue(value2));
            bool flag2 = Operators.Equals(value, null) || LanguagePrimitives.HashCompare.GenericGreaterThanIntrinsic(rat, OptionModule.GetValue(value));
            bool flag3 = LanguagePrimitives.HashCompare.GenericGreaterThanIntrinsic(rat2, new Matrices.Rational(0, 1));
            bool flag4 = LanguagePrimitives.HashCompare.GenericLessThanIntrinsic(rat2, new Matrices.Rational(0, 1));
            // With lowViolate true the sum must rise: a positive coefficient with a variable that
            // can rise, or a negative coefficient with one that can fall. Otherwise the signs swap
            // roles. A zero coefficient never qualifies. For example, lowViolate true, coefficient
            // -2, value 1 and lower bound 0 qualifies.
            bool flag5 = lowViolate ? (flag3 && flag ? true : (flag4 ? flag2 : false)) : (flag4 && flag ? true : (flag3 ? flag2 : false));
            if (flag5)
            {
                return new FSharpOption<int>(col_j);
            }
            // The limit is tested after the column check, so the starting col_j is always examined
            // once.
            if (col_j >= maxCol)
            {
                break;
            }
            col_j = checked(col_j + 1);
        }
        return null;
    }
}
