/*
 * Provides the F# function objects that the Matrices class uses on linear inequalities and on the
 * text printed about them. The row closures take LinearInequality values. One reads the rows as a
 * coefficient grid by (row, column). Others drop a column or test whether it is zero. One divides
 * a row through by its pivot coefficient, and one checks that zero fits between a row's bounds.
 * The string closures form chains that take two, three or five strings one at a time and forward
 * each to a wrapped function, and small formatters build LaTeX terms and invariant-culture names.
 * Each closure holds only what its constructor receives, and the three without fields each share
 * one static Instance.
 */
using System;
namespace Cyvenia.Analysis
{
    public static partial class Matrices
    {
        /// <summary>
        /// Last stage of the three-string chain that LatexRowPrinter2 starts. It holds the function
        /// already given the first two strings and applies it to the third, passing back the Unit
        /// that call returns.
        /// </summary>
        [global::System.Serializable]
        internal sealed class StringActionHolder : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>
        {
            /// <summary>
            /// Inner is hidden from debugger variable views. It is the result of applying the outer
            /// function to the earlier strings, so here it needs only the final one.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit> Inner;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal StringActionHolder(global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit> inner)
            {
                this.Inner = inner;
            }

            public override global::Microsoft.FSharp.Core.Unit Invoke(string arg40)
            {
                return Inner.Invoke(arg40);
            }
        }

        /// <summary>
        /// Middle stage of the three-string chain. Applying it to the second string applies Inner
        /// to that string at once and wraps the resulting one-string function in a
        /// StringActionHolder.
        /// </summary>
        [global::System.Serializable]
        internal sealed class StringCurryAdapter : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>> Inner;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal StringCurryAdapter(global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>> inner)
            {
                this.Inner = inner;
            }

            public override global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit> Invoke(string arg30)
            {
                // Inner is applied before the wrapper is built, so any work the wrapped function
                // does on a partial argument happens at this step. A null Inner throws here, not
                // at the final string.
                var t = Inner.Invoke(arg30);
                return new StringActionHolder(t);
            }
        }

        /// <summary>
        /// Entry of a three-string chain: s1 gives a StringCurryAdapter, s2 gives a
        /// StringActionHolder, and s3 runs Inner(s1)(s2)(s3). Each stage allocates a new wrapper,
        /// so a partly applied stage can be kept and reused with different later strings.
        /// </summary>
        [global::System.Serializable]
        internal sealed class LatexRowPrinter2 : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>>>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>>> Inner;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal LatexRowPrinter2(global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>>> inner)
            {
                this.Inner = inner;
            }

            public override global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>> Invoke(string arg20)
            {
                var t = Inner.Invoke(arg20);
                return new StringCurryAdapter(t);
            }
        }

        /// <summary>
        /// Two-argument function that reads the rows as a matrix: (r, c) maps to coefficient c of
        /// row r, so Invoke(1, 0) returns Rows[1].coefficients[0]. Deriving from
        /// OptimizedClosures.FSharpFunc lets both indices arrive in one call rather than one at a
        /// time.
        /// </summary>
        [global::System.Serializable]
        internal sealed class InequalityCoefficientGrid : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<int, int, global::Cyvenia.Analysis.Matrices.Rational>
        {
            /// <summary>
            /// Rows is the array reference passed in, not a copy, so later changes to that array or
            /// its rows show through Invoke.
            /// </summary>
            public global::Cyvenia.Analysis.Matrices.LinearInequality[] Rows;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal InequalityCoefficientGrid(global::Cyvenia.Analysis.Matrices.LinearInequality[] liq)
            {
                this.Rows = liq;
            }

            public override global::Cyvenia.Analysis.Matrices.Rational Invoke(int r, int c)
            {
                // An r or c outside the arrays throws IndexOutOfRangeException. Rows with shorter
                // coefficient arrays limit the usable c for those rows only.
                return Rows[r].coefficients[c];
            }
        }

        /// <summary>
        /// Maps a row to a new LinearInequality whose coefficients come from RemoveRational applied
        /// to ColumnIndex. The row's lowerBound and upperBound are carried over as they are.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ColumnDropper : global::Microsoft.FSharp.Core.FSharpFunc<global::Cyvenia.Analysis.Matrices.LinearInequality, global::Cyvenia.Analysis.Matrices.LinearInequality>
        {
            public int ColumnIndex;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ColumnDropper(int j)
            {
                this.ColumnIndex = j;
            }

            public override global::Cyvenia.Analysis.Matrices.LinearInequality Invoke(global::Cyvenia.Analysis.Matrices.LinearInequality lq)
            {
                // Unlike BoundsExtractor, neither the bounds nor the remaining coefficients are
                // scaled here, and the value in the chosen column plays no part in the result.
                return new global::Cyvenia.Analysis.Matrices.LinearInequality(global::Cyvenia.Analysis.Matrices.RemoveRational(ColumnIndex, lq.coefficients), lq.lowerBound, lq.upperBound);
            }
        }

        /// <summary>
        /// Splits a row on PivotColumn into the tuple (a, lower, upper, rest), where a is the row's
        /// coefficient in that column. When a is nonzero, the bounds and the rest are the row
        /// divided through by a, with the bounds reordered for sign. When a is zero, the row's own
        /// values come back unscaled.
        /// </summary>
        [global::System.Serializable]
        internal sealed class BoundsExtractor : global::Microsoft.FSharp.Core.FSharpFunc<global::Cyvenia.Analysis.Matrices.LinearInequality, global::System.Tuple<global::Cyvenia.Analysis.Matrices.Rational, global::Microsoft.FSharp.Core.FSharpOption<global::Cyvenia.Analysis.Matrices.Rational>, global::Microsoft.FSharp.Core.FSharpOption<global::Cyvenia.Analysis.Matrices.Rational>, global::Cyvenia.Analysis.Matrices.Rational[]>>
        {
            /// <summary>
            /// Index into each row's coefficients. It must be below every row's coefficient count,
            /// or the read in Invoke throws.
            /// </summary>
            public int PivotColumn;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal BoundsExtractor(int k)
            {
                this.PivotColumn = k;
            }

            public override global::System.Tuple<global::Cyvenia.Analysis.Matrices.Rational, global::Microsoft.FSharp.Core.FSharpOption<global::Cyvenia.Analysis.Matrices.Rational>, global::Microsoft.FSharp.Core.FSharpOption<global::Cyvenia.Analysis.Matrices.Rational>, global::Cyvenia.Analysis.Matrices.Rational[]> Invoke(global::Cyvenia.Analysis.Matrices.LinearInequality lq)
            {
                global::Cyvenia.Analysis.Matrices.Rational a = lq.coefficients[PivotColumn];
                // Zero cannot be divided by, so this branch returns the original bound options and
                // the unscaled array from RemoveRational. The first tuple item being zero is what
                // marks this case in the result.
                if (global::Cyvenia.Analysis.Matrices.Rational.isZero(a))
                {
                    return new global::System.Tuple<global::Cyvenia.Analysis.Matrices.Rational, global::Microsoft.FSharp.Core.FSharpOption<global::Cyvenia.Analysis.Matrices.Rational>, global::Microsoft.FSharp.Core.FSharpOption<global::Cyvenia.Analysis.Matrices.Rational>, global::Cyvenia.Analysis.Matrices.Rational[]>(a, lq.lowerBound, lq.upperBound, global::Cyvenia.Analysis.Matrices.RemoveRational(PivotColumn, lq.coefficients));
                }
                else
                {
                    // b ends as the scaled lower bound. c is reused, and f later changes role as
                    // well, so read each variable by where it is last assigned.
                    global::Microsoft.FSharp.Core.FSharpOption<global::Cyvenia.Analysis.Matrices.Rational> b;
                    global::Microsoft.FSharp.Core.FSharpOption<global::Cyvenia.Analysis.Matrices.Rational> c;
                    global::Cyvenia.Analysis.Matrices.Rational d;
                    // Any exception in this block gives None, including the one GetValue throws on
                    // a None bound. For example, lowerBound Some 4 with a = -2 gives Some -2,
                    // while a None lower bound stays None.
                    try
                    {
                        d = global::Microsoft.FSharp.Core.OptionModule.GetValue<global::Cyvenia.Analysis.Matrices.Rational>(lq.lowerBound);
                        c = global::Microsoft.FSharp.Core.FSharpOption<global::Cyvenia.Analysis.Matrices.Rational>.Some(d / a);
                    }
                    catch (global::System.Exception)
                    {
                        c = null;
                    }
                    b = c;
                    global::Microsoft.FSharp.Core.FSharpOption<global::Cyvenia.Analysis.Matrices.Rational> f;
                    // Same step for the upper bound: upperBound Some 10 with a = -2 gives Some -5,
                    // and None stays None.
                    try
                    {
                        d = global::Microsoft.FSharp.Core.OptionModule.GetValue<global::Cyvenia.Analysis.Matrices.Rational>(lq.upperBound);
                        f = global::Microsoft.FSharp.Core.FSharpOption<global::Cyvenia.Analysis.Matrices.Rational>.Some(d / a);
                    }
                    catch (global::System.Exception)
                    {
                        f = null;
                    }
                    c = f;
                    global::Microsoft.FSharp.Core.FSharpOption<global::Cyvenia.Analysis.Matrices.Rational> g = null;
                    // Dividing by a negative a reverses an inequality, so the scaled bounds trade
                    // places. With a = -2, lower Some 4 and upper Some 10 scale to b = Some -2 and
                    // c = Some -5, and the else branch makes f = Some -5 the lower and g = Some -2
                    // the upper. A positive a keeps them in place. The test uses F# generic
                    // comparison on Rational.
                    if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericGreaterThanIntrinsic<global::Cyvenia.Analysis.Matrices.Rational>(a, new global::Cyvenia.Analysis.Matrices.Rational(0, 1)))
                    {
                        // From here f holds the new lower bound and g the new upper. The scaled
                        // upper bound that f held before is still in c, so nothing is lost.
                        f = b;
                        g = c;
                    }
                    else
                    {
                        f = c;
                        g = b;
                    }
                    // The null check on RemoveRational's result comes before the loop reads its
                    // Length, so a null array fails with ArgumentNullException rather than a null
                    // dereference.
                    global::Cyvenia.Analysis.Matrices.Rational[] h = global::Cyvenia.Analysis.Matrices.RemoveRational(PivotColumn, lq.coefficients);
                    if ((object)h == null)
                        throw new global::System.ArgumentNullException("array");
                    // Each remaining coefficient is divided by a into a fresh array of the same
                    // length. For example, entries 1 and 6 with a = -2 become -1/2 and -3.
                    global::Cyvenia.Analysis.Matrices.Rational[] i = new global::Cyvenia.Analysis.Matrices.Rational[h.Length];
                    int j = 0;
                    for (; j < i.Length; j = j + 1)
                    {
                        {
                            global::Cyvenia.Analysis.Matrices.Rational[] target = i;
                            int index = j;
                            d = h[j];
                            target[index] = d / a;
                        }
                    }
                    // The nonzero case returns a itself, the sign-ordered scaled bounds, and the
                    // scaled coefficients. Callers can recover the original row by multiplying
                    // back by a.
                    return new global::System.Tuple<global::Cyvenia.Analysis.Matrices.Rational, global::Microsoft.FSharp.Core.FSharpOption<global::Cyvenia.Analysis.Matrices.Rational>, global::Microsoft.FSharp.Core.FSharpOption<global::Cyvenia.Analysis.Matrices.Rational>, global::Cyvenia.Analysis.Matrices.Rational[]>(a, f, g, i);
                }
            }
        }

        /// <summary>
        /// Predicate that is true only when both OptionsInOrder(lowerBound, Some 0) and
        /// OptionsInOrder(Some 0, upperBound) hold. That is, zero lies within the row's bounds as
        /// OptionsInOrder orders options. The second test runs only if the first passes.
        /// </summary>
        [global::System.Serializable]
        internal sealed class BoundsFeasibilityCheck : global::Microsoft.FSharp.Core.FSharpFunc<global::Cyvenia.Analysis.Matrices.LinearInequality, bool>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal BoundsFeasibilityCheck()
            {
            }

            public override bool Invoke(global::Cyvenia.Analysis.Matrices.LinearInequality lq)
            {
                global::Cyvenia.Analysis.Matrices.Rational a = new global::Cyvenia.Analysis.Matrices.Rational(0, 1);
                global::Microsoft.FSharp.Core.FSharpOption<global::Cyvenia.Analysis.Matrices.Rational> b = global::Microsoft.FSharp.Core.FSharpOption<global::Cyvenia.Analysis.Matrices.Rational>.Some(a);
                // Some 0 is the right argument on the lower side and the left argument on the
                // upper side. So how a None bound counts is decided by OptionsInOrder alone, the
                // same way on both sides.
                if (global::Cyvenia.Analysis.Matrices.OptionsInOrder<global::Cyvenia.Analysis.Matrices.Rational>(lq.lowerBound, b))
                {
                    return global::Cyvenia.Analysis.Matrices.OptionsInOrder<global::Cyvenia.Analysis.Matrices.Rational>(b, lq.upperBound);
                }
                else
                {
                    return false;
                }
            }

            /// <summary>
            /// One shared instance is enough because the closure has no fields.
            /// </summary>
            internal static readonly BoundsFeasibilityCheck Instance = new BoundsFeasibilityCheck();
        }

        /// <summary>
        /// Predicate that is true when the row's coefficient at ColumnIndex is zero by
        /// Rational.isZero. A row whose coefficients are too short for that index throws
        /// IndexOutOfRangeException.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ColumnZeroTest : global::Microsoft.FSharp.Core.FSharpFunc<global::Cyvenia.Analysis.Matrices.LinearInequality, bool>
        {
            public int ColumnIndex;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ColumnZeroTest(int j)
            {
                this.ColumnIndex = j;
            }

            public override bool Invoke(global::Cyvenia.Analysis.Matrices.LinearInequality lq)
            {
                return global::Cyvenia.Analysis.Matrices.Rational.isZero(lq.coefficients[ColumnIndex]);
            }
        }

        /// <summary>
        /// Second stage of the two-string chain from CurriedUnitForwarder. It applies the held
        /// function to the second string.
        /// </summary>
        [global::System.Serializable]
        internal sealed class StringUnitForwarder2 : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit> Inner;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal StringUnitForwarder2(global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit> inner)
            {
                this.Inner = inner;
            }

            public override global::Microsoft.FSharp.Core.Unit Invoke(string arg30)
            {
                return Inner.Invoke(arg30);
            }
        }

        /// <summary>
        /// Applying it to the first string applies Inner at once and wraps the result in
        /// StringUnitForwarder2, so f(s1)(s2) runs Inner(s1)(s2).
        /// </summary>
        [global::System.Serializable]
        internal sealed class CurriedUnitForwarder : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>> Inner;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal CurriedUnitForwarder(global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>> inner)
            {
                this.Inner = inner;
            }

            public override global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit> Invoke(string arg20)
            {
                var t = Inner.Invoke(arg20);
                return new StringUnitForwarder2(t);
            }
        }

        /// <summary>
        /// Same test as ColumnZeroTest, on column maxCol: it is true when that coefficient isZero,
        /// and it throws if a row has no entry at maxCol.
        /// </summary>
        [global::System.Serializable]
        internal sealed class MaxColumnZeroTest : global::Microsoft.FSharp.Core.FSharpFunc<global::Cyvenia.Analysis.Matrices.LinearInequality, bool>
        {
            public int maxCol;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal MaxColumnZeroTest(int maxCol)
            {
                this.maxCol = maxCol;
            }

            public override bool Invoke(global::Cyvenia.Analysis.Matrices.LinearInequality lq)
            {
                return global::Cyvenia.Analysis.Matrices.Rational.isZero(lq.coefficients[maxCol]);
            }
        }

        /// <summary>
        /// Maps index i to the LaTeX text of gamma1[i], then " \cdot ", then varsJ[i]. If toLatex
        /// gives "3" and varsJ[i] is "x_2", the result is "3 \cdot x_2". Both arrays need an entry
        /// at i, or IndexOutOfRangeException is thrown.
        /// </summary>
        [global::System.Serializable]
        internal sealed class AlphaTermFormatter : global::Microsoft.FSharp.Core.FSharpFunc<int, string>
        {
            public string[] varsJ;

            public global::Cyvenia.Analysis.Matrices.Rational[] gamma1;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal AlphaTermFormatter(string[] varsJ, global::Cyvenia.Analysis.Matrices.Rational[] gamma1)
            {
                this.varsJ = varsJ;
                this.gamma1 = gamma1;
            }

            public override string Invoke(int i)
            {
                // The backslash is escaped in C#, so the output holds one backslash, the LaTeX
                // \cdot command, with a space on each side.
                return global::Cyvenia.Analysis.Matrices.Rational.toLatex(gamma1[i]) + " \\cdot " + varsJ[i];
            }
        }

        /// <summary>
        /// Same format as AlphaTermFormatter but reads gamma2. No index is skipped here, so a zero
        /// coefficient still produces a term such as "0 \cdot x_1".
        /// </summary>
        [global::System.Serializable]
        internal sealed class BetaTermFormatter : global::Microsoft.FSharp.Core.FSharpFunc<int, string>
        {
            public string[] varsJ;

            public global::Cyvenia.Analysis.Matrices.Rational[] gamma2;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal BetaTermFormatter(string[] varsJ, global::Cyvenia.Analysis.Matrices.Rational[] gamma2)
            {
                this.varsJ = varsJ;
                this.gamma2 = gamma2;
            }

            public override string Invoke(int i)
            {
                return global::Cyvenia.Analysis.Matrices.Rational.toLatex(gamma2[i]) + " \\cdot " + varsJ[i];
            }
        }

        /// <summary>
        /// Last stage of the five-string chain from CombinedRowPrinter. It applies the function
        /// already given four strings to the fifth.
        /// </summary>
        [global::System.Serializable]
        internal sealed class StringActionWrapper : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit> Inner;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal StringActionWrapper(global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit> inner)
            {
                this.Inner = inner;
            }

            public override global::Microsoft.FSharp.Core.Unit Invoke(string arg60)
            {
                return Inner.Invoke(arg60);
            }
        }

        /// <summary>
        /// Fourth stage of the five-string chain. It applies Inner to the fourth string and wraps
        /// the result in StringActionWrapper.
        /// </summary>
        [global::System.Serializable]
        internal sealed class CurriedActionWrapper : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>> Inner;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal CurriedActionWrapper(global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>> inner)
            {
                this.Inner = inner;
            }

            public override global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit> Invoke(string arg50)
            {
                var t = Inner.Invoke(arg50);
                return new StringActionWrapper(t);
            }
        }

        /// <summary>
        /// Third stage of the five-string chain. It applies Inner to the third string and wraps the
        /// result in CurriedActionWrapper.
        /// </summary>
        [global::System.Serializable]
        internal sealed class Curried3StringAdapter : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>>>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>>> Inner;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal Curried3StringAdapter(global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>>> inner)
            {
                this.Inner = inner;
            }

            public override global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>> Invoke(string arg40)
            {
                var t = Inner.Invoke(arg40);
                return new CurriedActionWrapper(t);
            }
        }

        /// <summary>
        /// Second stage of the five-string chain. It applies Inner to the second string and wraps
        /// the result in Curried3StringAdapter.
        /// </summary>
        [global::System.Serializable]
        internal sealed class Curried4StringAdapter : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>>>>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>>>> Inner;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal Curried4StringAdapter(global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>>>> inner)
            {
                this.Inner = inner;
            }

            public override global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>>> Invoke(string arg30)
            {
                var t = Inner.Invoke(arg30);
                return new Curried3StringAdapter(t);
            }
        }

        /// <summary>
        /// Entry of a five-string chain. s1 gives Curried4StringAdapter, s2 gives
        /// Curried3StringAdapter, s3 gives CurriedActionWrapper, s4 gives StringActionWrapper, and
        /// s5 runs Inner(s1)(s2)(s3)(s4)(s5). A full call allocates four wrappers, and Inner is
        /// applied at each stage as its string arrives.
        /// </summary>
        [global::System.Serializable]
        internal sealed class CombinedRowPrinter : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>>>>>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>>>>> Inner;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal CombinedRowPrinter(global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>>>>> inner)
            {
                this.Inner = inner;
            }

            public override global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>>>> Invoke(string arg20)
            {
                var t = Inner.Invoke(arg20);
                return new Curried4StringAdapter(t);
            }
        }

        /// <summary>
        /// Two-argument closure returning x - y, so argument order matters: Invoke(3/4, 1/4) gives
        /// 1/2, and the swapped call gives -1/2. The result and any error come from Rational's
        /// subtraction operator. It is shared through Instance.
        /// </summary>
        [global::System.Serializable]
        internal sealed class RationalSubtraction : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Cyvenia.Analysis.Matrices.Rational, global::Cyvenia.Analysis.Matrices.Rational, global::Cyvenia.Analysis.Matrices.Rational>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal RationalSubtraction()
            {
            }

            public override global::Cyvenia.Analysis.Matrices.Rational Invoke(global::Cyvenia.Analysis.Matrices.Rational x, global::Cyvenia.Analysis.Matrices.Rational y)
            {
                return x - y;
            }

            internal static readonly RationalSubtraction Instance = new RationalSubtraction();
        }

        /// <summary>
        /// Second stage of the two-string chain from CurriedUnitRelay. It applies the held function
        /// to the second string.
        /// </summary>
        [global::System.Serializable]
        internal sealed class StringUnitRelay : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit> Inner;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal StringUnitRelay(global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit> inner)
            {
                this.Inner = inner;
            }

            public override global::Microsoft.FSharp.Core.Unit Invoke(string arg30)
            {
                return Inner.Invoke(arg30);
            }
        }

        /// <summary>
        /// Same shape as CurriedUnitForwarder: f(s1)(s2) applies Inner to s1 at once, wraps the
        /// result in StringUnitRelay, then runs it on s2.
        /// </summary>
        [global::System.Serializable]
        internal sealed class CurriedUnitRelay : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>> Inner;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal CurriedUnitRelay(global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>> inner)
            {
                this.Inner = inner;
            }

            public override global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit> Invoke(string arg20)
            {
                var t = Inner.Invoke(arg20);
                return new StringUnitRelay(t);
            }
        }

        /// <summary>
        /// Generic F# type function. Each call to Specialize&lt;T&gt;() builds a new
        /// InvariantValueFormatter&lt;T&gt; for the requested T, so the single shared Instance
        /// serves every element type.
        /// </summary>
        [global::System.Serializable]
        internal sealed class StringFormatterFactory : global::Microsoft.FSharp.Core.FSharpTypeFunc
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal StringFormatterFactory()
            {
            }

            [global::System.Diagnostics.DebuggerNonUserCode]
            public override object Specialize<T>()
            {
                return new InvariantValueFormatter<T>(this);
            }

            internal static readonly StringFormatterFactory Instance = new StringFormatterFactory();
        }

        /// <summary>
        /// Maps a value of any T to the prefix "x_" followed by the value's text.
        /// </summary>
        [global::System.Serializable]
        internal sealed class InvariantValueFormatter<T> : global::Microsoft.FSharp.Core.FSharpFunc<T, string>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Cyvenia.Analysis.Matrices.StringFormatterFactory Owner;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal InvariantValueFormatter(global::Cyvenia.Analysis.Matrices.StringFormatterFactory b)
            {
                this.Owner = b;
            }

            public override string Invoke(T i)
            {
                var prefix = "x_";
                object boxed = i;
                string text;
                // Boxing lets one set of tests cover both value and reference types. IFormattable
                // values use the default format and the invariant culture, so a double 1.5 gives
                // "x_1.5" under any current culture rather than "x_1,5", and an int 3 gives "x_3".
                if (boxed is global::System.IFormattable formattable)
                    text = formattable.ToString((string)null, global::System.Globalization.CultureInfo.InvariantCulture) ?? "";
                else if (boxed == null)
                    text = "";
                else
                    text = i.ToString() ?? "";
                // A null value, or a ToString that returns null, leaves only the prefix, so the
                // result is "x_" rather than an exception.
                return prefix + text;
            }
        }
    }
}
