using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using PrintfModule = Microsoft.FSharp.Core.PrintfModule;
using OptionModule = Microsoft.FSharp.Core.OptionModule;
using UnitFormat = Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.Unit, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>;
using StringFormat = Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, string>;

namespace Cyvenia.Analysis
{
    /// <summary>
    /// The implementation of the Simplex algorithm. Basic variables that violate
    /// their bounds are repaired through pivoting operations until a solution has
    /// been found or no pivoting candidates are left.
    /// 
    /// Integer solutions are obtained by solving the rational simplex problem and
    /// branching on a non-integral value by strengthening its upper and lower bounds.
    /// </summary>
    public static partial class Matrices
    {
        ///<summary>
        ///Main procedure that does all the pivoting steps using two auxiliary 
        ///procedures to find pivoting elements and to carry out individual
        ///pivoting steps.
        ///</summary>
        ///<param name="printSteps">Flag, false, if no steps are to be printed during the execution.</param>
        ///<param name="ostr">An output stream to print the steps on.</param>
        ///<param name="gs">The current problem</param>
        ///<param name="maxRow">Number of the row with the highest index.</param>
        ///<param name="maxCol">Number of the column with the highest index.</param>
        ///<returns>True, if a solution has been found.</returns>   
        static internal bool PivotUntilFeasible(bool printSteps, TextWriter ostr, GeneralSimplexProblem gs, int maxRow, int maxCol, Unit unitVar0)
        {
            // Keeps track of whether the algorithm has terminated.
            var termination = false;
            
            // True once the greatest numbered row has been passed with all bounds satisfied,
            // meaning that we found a solution for the current problem.
            var noSol = false;
            var row = 0;

            // Temporal variables to store pivoting element properties.
            FSharpOption<int> col = null;
            var c = new Rational(0, 1);
            
            /* While no solution was found and there are some pivoting candidates left, we have to
            find pivoting candidates and carry out pivoting steps. If there are no pivoting 
            candidates left, then there is no solution. */
            while (!termination)
            {
                var originalRowNumber = gs.BasicIndices[row];
                var rowInfo = CheckBounds(gs, originalRowNumber);
                bool rowUpperOK = rowInfo.Item2;
                bool rowLowerOK = rowInfo.Item1;
                if (rowLowerOK && rowUpperOK)
                {
                    row = row + 1;
                    // Only when every row from 0 through maxRow passes in one scan without a pivot
                    // is a solution reported. At that point noSol is true, despite its name.
                    noSol = row > maxRow;
                    termination = noSol;
                }
                else
                {
                    if (rowLowerOK)
                    {
                        // the upper bound is violated
                        col = FindPivotColumn(gs, maxCol, false, row, 0);
                        // The bound is taken from the original variable index, not from the
                        // tableau row index, because the bound arrays are indexed by variable.
                        c = OptionModule.GetValue(gs.UpperBounds[originalRowNumber]);
                    }
                    else
                    {
                        // the lower bound is violated
                        col = FindPivotColumn(gs, maxCol, true, row, 0);
                        c = OptionModule.GetValue(gs.LowerBounds[originalRowNumber]);
                    }

                    // No column can move the violated variable toward its bound, so the bounds
                    // cannot be met and the method returns false.
                    if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<FSharpOption<int>>(col, null)) // None
                    {
                        noSol = false;
                        termination = true;
                    }
                    else
                    {
                        var c_col = col.Value;
                        
                        Pivot(gs, maxRow, maxCol, row, c_col);
                        
                        // After the pivot, the row's variable has become nonbasic. It is fixed at
                        // the bound it violated, and the basic values are then recomputed from the
                        // nonbasic values.
                        gs.EvalValues[originalRowNumber] = c;       // move the variable onto its violated bound
                        UpdateBasicValues(gs, maxRow, maxCol, null);
                        if (printSteps)
                        {
                            var rowNonBasic = gs.IdxNames[gs.BasicIndices[row]];
                            var colBasic = gs.IdxNames[gs.NonbasicIndices[c_col]];
                            var val = gs.EvalValues[gs.NonbasicIndices[c_col]];
                            FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>> k = PrintfModule.PrintFormatToTextWriter<FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>>>(ostr, new PrintfFormat<FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>>, TextWriter, Unit, Unit, Tuple<string, string, string, string>>("<p> pivoting \\(%s\\) with \\(%s\\) to set \\(%s := %s\\)</p>\n"));
                            // colBasic is passed twice, once as the partner and once as the target
                            // name, to match the four %s placeholders.
                            k.Invoke(rowNonBasic).Invoke(colBasic).Invoke(colBasic).Invoke(Rational.toLatex(val));
                            PrintGeneralSimplexProblemLatex(ostr, gs);
                        }
                        // The scan restarts from row zero after every pivot, because the pivot can
                        // change the value of any basic variable and may break rows that were
                        // already checked.
                        row = 0;
                        noSol = false;
                        termination = false;
                    }
                }
            }
            return noSol;
        }

        ///<summary>
        ///Main procedure driving the pivoting operations and does the initialization as well
        ///as the variable processing.
        ///</summary>
        ///<param name="printSteps">Flag, false, if no steps are to be printed during the execution.</param>
        ///<param name="ostr">An output stream to print the steps on.</param>
        ///<param name="gs">The current problem</param>
        ///<returns>True, if a solution has been found.</returns>   
        public static bool SimplexRatSolve(bool printSteps, TextWriter ostr, GeneralSimplexProblem gs)
        {
            // These are the highest valid indices, not counts. An empty dimension gives -1.
            var maxRow = gs.TabCells.GetLength(0) - 1;
            var maxCol = gs.TabCells.GetLength(1) - 1;

            var noSol = false;

            foreach (var idx in gs.NonbasicIndices)
            {
                FSharpOption<Rational> lowerBound = gs.LowerBounds[idx];
                FSharpOption<Rational> upperBound = gs.UpperBounds[idx];
                // A nonbasic variable starts at one of its bounds. When both bounds exist it
                // starts at the upper one, and with no bounds it starts at zero.
                if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<FSharpOption<Rational>>(lowerBound, null))
                {
                    if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<FSharpOption<Rational>>(upperBound, null))
                    {
                        gs.EvalValues[idx] = new Rational(0, 1);
                        continue;
                    }
                    gs.EvalValues[idx] = upperBound.Value;
                }
                else if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<FSharpOption<Rational>>(upperBound, null))
                {
                    gs.EvalValues[idx] = lowerBound.Value;
                }
                else //neither are null
                {
                    var x = lowerBound.Value;
                    var y = upperBound.Value;
                    // A lower bound above the upper bound makes the problem infeasible before any
                    // pivoting. The loop still finishes the remaining indices before returning.
                    if (LanguagePrimitives.HashCompare.GenericLessOrEqualIntrinsic<Rational>(x, y))
                        gs.EvalValues[idx] = y;
                    else
                        noSol = true;
                }
            }
            if (noSol)
                return false;
            UpdateBasicValues(gs, maxRow, maxCol, null);

            if (printSteps)
            {
                PrintGeneralSimplexProblemLatex(ostr, gs);
            }
            return PivotUntilFeasible(printSteps, ostr, gs, maxRow, maxCol, null);
        }

        ///<summary>
        ///Rounds a non-integral rational number towards negative infinity
        ///</summary> 
        static internal Rational Floor(Rational r)
        {
            // Integer division truncates toward zero, so when numerator and denominator share a
            // sign the quotient is already the floor. Otherwise one is subtracted. This is correct
            // only for non-integral values: -4/2 would give -3. Example: -7/2 truncates to -3, and
            // subtracting one gives -4.
            int x = ((((r.numerator > 0) && (r.denominator > 0)) || ((r.numerator < 0) && (r.denominator < 0))) ? (r.numerator / r.denominator) : checked(r.numerator / r.denominator - 1));
            return new Rational(x, 1);
        }

        ///<summary>
        ///Rounds a non-integral rational number towards positive infinity
        ///</summary> 
        static internal Rational Ceiling(Rational r)
        {
            // This mirrors Floor. With matching signs the truncated quotient is one below the
            // ceiling, so one is added. With differing signs truncation already rounds upward.
            // Example: 7/2 gives 3+1=4, and -7/2 gives -3. An integral input such as 4/1 would
            // wrongly become 5.
            int x = ((((r.numerator > 0) && (r.denominator > 0)) || ((r.numerator < 0) && (r.denominator < 0))) ? checked(r.numerator / r.denominator + 1) : (r.numerator / r.denominator));
            return new Rational(x, 1);
        }

        ///<summary>
        ///Obtains an integer solution using argument that carries the number of recursive calls,
        ///an output stream to print the steps on, and a variable to print the steps.
        ///</summary>
        ///<param name="optMaxCalls">The maximal number of calls that are allowed.</param>
        ///<param name="printSteps">Flag, false, if no steps are to be printed during the execution.</param>
        ///<param name="ostr">An output stream to print the steps on.</param>
        ///<param name="gs">The current system of linear equations</param>
        ///<returns>Some true if a solution has been found, some false if no solution has been found,
        ///and none if the number of recursive calls has been reached.</returns>   
        public static FSharpOption<bool> SimplexIntSolve(FSharpOption<int> optMaxCalls, bool printSteps, TextWriter ostr, GeneralSimplexProblem gs)
        {
            var subSolution = FSharpOption<bool>.Some(SimplexRatSolve(printSteps, ostr, gs));

            // The remaining budget is passed to both branches. Each branch therefore gets one less
            // than this call, and the limit bounds the depth of the recursion rather than the
            // total number of calls.
            var maxCalls = optMaxCalls == null ? null : FSharpOption<int>.Some(checked(optMaxCalls.Value - 1));

            // Reaching Some(0) stops the search even though the rational solve above has already
            // run once at this level. An optMaxCalls of None never stops the search.
            if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<FSharpOption<int>>(optMaxCalls, FSharpOption<int>.Some(0))
                || LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<FSharpOption<bool>>(subSolution, null))
            {
               PrintfModule.PrintFormatToTextWriter<Unit>(ostr, new UnitFormat("<p>given number of recursive calls reached; giving up!</p>\n"));
               return null;
            }
            else if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<FSharpOption<bool>>(subSolution, FSharpOption<bool>.Some(false)))
            {
                PrintfModule.PrintFormatToTextWriter<Unit>(ostr, new UnitFormat("<p>no integer solution found on this branch; backtrack</p>\n"));
                return FSharpOption<bool>.Some(false);
            }
            // else there is a subsolution

           FSharpFunc<Rational, bool> predicate = IntegerPredicates.Instance;
           FSharpOption<int> found;
           try
           {
               // FindIndex throws when no element matches, and that case is turned into None. Any
               // other exception from the predicate would also be read as none found.
               found = FSharpOption<int>.Some(ArrayModule.FindIndex(predicate, gs.EvalValues));
           }
           catch (Exception)
           {
               found = null;
           }
           FSharpOption<int> res = found;

            // No non-integral value means every variable, basic and nonbasic, is integral, so the
            // current assignment is an integer solution.
            if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<FSharpOption<int>>(res, null))
            {
                PrintfModule.PrintFormatToTextWriter<Unit>(ostr, new UnitFormat("<p>integer solution has been found</p>\n"));
                return FSharpOption<bool>.Some(true);
            }

            var c = res.Value;
            var placeholder = gs.IdxNames[c];
            var val = gs.EvalValues[c];
            //bound the value from above by its floor
            var newVal = Floor(val);
            // If the upper bound already equals the floor, this branch was tightened before.
            // Recursing again would repeat the same subproblem, so it is skipped and subSolution
            // keeps the rational result, which is Some(true).
            if (!LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<FSharpOption<Rational>>(gs.UpperBounds[c], FSharpOption<Rational>.Some(newVal)))
            {
                if (printSteps)
                {
                    PrintfModule.PrintFormatToTextWriter<FSharpFunc<string, FSharpFunc<int, Unit>>>(ostr, new PrintfFormat<FSharpFunc<string, FSharpFunc<int, Unit>>, TextWriter, Unit, Unit, Tuple<string, int>>("<p>Strengthen Constraint \\(%s \\leq %d\\)</p>\n")).Invoke(placeholder).Invoke(newVal.numerator);
                }
                FSharpOption<Rational> oldVal = gs.UpperBounds[c];
                gs.UpperBounds[c] = FSharpOption<Rational>.Some(newVal);
                subSolution = SimplexIntSolve(maxCalls, printSteps, ostr, gs);
                // Bounds are shared mutable state across the recursion. The previous upper bound
                // must be restored before the ceiling branch, otherwise both branches would apply
                // at once and the caller would see altered bounds.
                gs.UpperBounds[c] = oldVal;
            }
            //bound the value from below by its ceiling
            if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<FSharpOption<bool>>(subSolution, FSharpOption<bool>.Some(false)))
            {
                var newVal2 = Ceiling(val);
                if (!LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<FSharpOption<Rational>>(gs.LowerBounds[c], FSharpOption<Rational>.Some(newVal2)))
                {
                    if (printSteps)
                    {
                        PrintfModule.PrintFormatToTextWriter<FSharpFunc<int, FSharpFunc<string, Unit>>>(ostr, new PrintfFormat<FSharpFunc<int, FSharpFunc<string, Unit>>, TextWriter, Unit, Unit, Tuple<int, string>>("<p>Strengthen Constraint \\(%d \\leq %s\\)</p>\n")).Invoke(newVal2.numerator).Invoke(placeholder);
                    }
                    FSharpOption<Rational> oldVal = gs.LowerBounds[c];
                    gs.LowerBounds[c] = FSharpOption<Rational>.Some(newVal2);
                    subSolution = SimplexIntSolve(maxCalls, printSteps, ostr, gs);
                    // This restores the lower bound, so after the call gs has the same bounds it
                    // had on entry. EvalValues and the tableau are left as the last solve produced
                    // them.
                    gs.LowerBounds[c] = oldVal;
                }
            }
            return subSolution;
        }

        static internal LinearInequality GetConstraint(GeneralSimplexProblem gs, int n, int i)
        {
            // The bounds are read before n is checked, so a negative n can fail on the array index
            // before the ArgumentException is reached. The bound index i+n places the constraint's
            // own variable after the n column variables.
            var lowerBound = gs.LowerBounds[checked(i + n)];
            var upperBound = gs.UpperBounds[checked(i + n)];
            if (n < 0)
            {
                object[] args = new object[] { LanguagePrimitives.ErrorStrings.InputMustBeNonNegativeString, "count", n };
                string message = string.Format("{0}\n{1} = {2}", args);
                throw new ArgumentException(message, "count");
            }
            // The first n tableau cells of row i become the coefficients.
            var array = new Rational[n];
            for (int j = 0; j < array.Length; j++)
            {
                array[j] = gs.TabCells[i, j];
            }
            return new LinearInequality(array, lowerBound, upperBound);
        }
       
        static internal string ToMathML(Rational r)
        {
            // A zero numerator prints as 0 whatever the denominator is. This check comes before
            // the zero-denominator test, so 0/0 never prints as infinity.
            if (r.numerator == 0)
                return "<mn>0</mn>";

            if (r.denominator == 1)
                return "<mn>" + r.numerator.ToString(CultureInfo.InvariantCulture) + "</mn>";

            // A zero denominator encodes an infinity whose sign is the sign of the numerator.
            if (r.denominator == 0)
                return r.numerator > 0 ? "<mn>+&infin;</mn>" : "<mn>-&infin;</mn>";
            return "<mfrac><mn>" + r.numerator.ToString(CultureInfo.InvariantCulture) + "</mn><mn>" + r.denominator.ToString(CultureInfo.InvariantCulture) + "</mn></mfrac>";
        }

        static internal void WriteInequalitiesMathML(TextWriter ostr, string[] vars, LinearInequality[] liq, Unit unitVar)
        {
            int n = ArrayModule.Length(liq);
            // The column count is taken from the first inequality, so liq must be non-empty and
            // all rows should have that length.
            int n2 = ArrayModule.Length(liq[0].coefficients);
            int num = checked(n - 1);
            int num2 = checked(n2 - 1);
            PrintfModule.PrintFormatToTextWriter<Unit>(ostr, new UnitFormat("<p><math>\n"));
            PrintfModule.PrintFormatToTextWriter<Unit>(ostr, new UnitFormat("<mfenced>\n"));
            PrintfModule.PrintFormatToTextWriter<Unit>(ostr, new UnitFormat("  <mtable>\n"));
            for (int i = 0; i <= num; i = checked(i + 1))
            {
                var lowerBound = liq[i].lowerBound;
                // A missing bound prints as an infinity on the matching side.
                string text = (lowerBound == null) ? "<mn>-&infin;</mn>" : ToMathML(lowerBound.Value);
                var upperBound = liq[i].upperBound;
                string text2 = (upperBound == null) ? "<mn>+&infin;</mn>" : ToMathML(upperBound.Value);
                FSharpFunc<int, string> cellFormatter = new ConstraintCellFormatter(vars, liq, i);
                // With no coefficients the middle term prints as 0. Otherwise the cells are joined
                // with plus-sign cells between them.
                string text3 = (num2 != -1) ? string.Join("<mtd><mo>+</mo></mtd>", Enumerable.Range(0, num2 + 1).Select(j => cellFormatter.Invoke(j))) : "<mn>0</mn>";
                PrintfModule.PrintFormatToTextWriter<Unit>(ostr, new UnitFormat("<mtr>"));
                PrintfModule.PrintFormatToTextWriter<FSharpFunc<string, Unit>>(ostr, new StringFormat("<mtd>%s</mtd>")).Invoke(text);
                PrintfModule.PrintFormatToTextWriter<Unit>(ostr, new UnitFormat("<mtd><mo>&leq;</mo></mtd>"));
                PrintfModule.PrintFormatToTextWriter<FSharpFunc<string, Unit>>(ostr, new StringFormat("%s")).Invoke(text3);
                PrintfModule.PrintFormatToTextWriter<Unit>(ostr, new UnitFormat("<mtd><mo>&leq;</mo></mtd>"));
                PrintfModule.PrintFormatToTextWriter<FSharpFunc<string, Unit>>(ostr, new StringFormat("<mtd>%s</mtd>")).Invoke(text2);
                PrintfModule.PrintFormatToTextWriter<Unit>(ostr, new UnitFormat("</mtr>\n"));
            }
            PrintfModule.PrintFormatToTextWriter<Unit>(ostr, new UnitFormat("  </mtable>\n"));
            PrintfModule.PrintFormatToTextWriter<Unit>(ostr, new UnitFormat("</mfenced>\n"));
            PrintfModule.PrintFormatToTextWriter<Unit>(ostr, new UnitFormat("</math></p>\n"));
        }
    }
}
