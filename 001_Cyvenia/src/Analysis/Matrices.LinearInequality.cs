/*
 * Defines the LinearInequality record, which pairs a vector of Rational coefficients with an
 * optional lower and upper bound and gives it structural equality, hashing and ordering. It also
 * defines small F# function objects that render values as text for that record. Some prefix a
 * value with "x_" or "y_". Some read coefficient j of inequality i and pair it with the name
 * vars[j], as plain text, MathML or LaTeX. Others forward curried string or int arguments one at a
 * time to an inner printer. The term renderers capture the inequality array, the name array and a
 * row index i, and each call reads both arrays afresh, so j must be a valid index into vars and
 * into liq[i]'s coefficient array.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;

using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace Cyvenia.Analysis
{
    /// <summary>
    /// Contains type definitions for matrices and exports 
    /// various convenience functions for working with matrices
    /// and linear programming problems.
    /// </summary>
    public static partial class Matrices
    {
        internal sealed partial class TypeFuncSpecializer : FSharpTypeFunc
        {
            /// <summary>
            /// Shared singleton of the type function that TypeSpecializedFunc instances keep a
            /// reference to.
            /// </summary>
            internal static readonly TypeFuncSpecializer Instance = new TypeFuncSpecializer();
        }

        [Serializable]
        internal sealed class TypeSpecializedFunc<T> : FSharpFunc<T, string>
        {
            public TypeFuncSpecializer TypeFunc;

            internal TypeSpecializedFunc(TypeFuncSpecializer typeFunc)
            {
                this.TypeFunc = typeFunc;
            }

            /// <summary>
            /// Uses invariant-culture formatting for IFormattable values, so decimal separators do
            /// not depend on the current thread's culture.
            /// </summary>
            public override string Invoke(T i)
            {
                object value = i;
                string text;
                if (value is IFormattable formattable)
                {
                    text = formattable.ToString(null, CultureInfo.InvariantCulture);
                }
                else if (value == null)
                {
                    text = null;
                }
                else
                {
                    text = i.ToString();
                }

                // A null value gives an empty suffix, so the result is never null: Invoke(3) gives
                // "x_3", 1.5 as a double gives "x_1.5", and a null string gives "x_".
                return "x_" + (text ?? "");
            }
        }

        [Serializable]
        internal sealed class YFormatterTypeFunc : FSharpTypeFunc
        {
            internal YFormatterTypeFunc()
            {
            }

            /// <summary>
            /// Creates a new YFormatter for each requested T, all pointing back at this shared type
            /// function.
            /// </summary>
            public override object Specialize<T>()
            {
                return new YFormatter<T>(this);
            }

            internal static readonly YFormatterTypeFunc Instance = new YFormatterTypeFunc();
        }

        [Serializable]
        internal sealed class YFormatter<T> : FSharpFunc<T, string>
        {
            public YFormatterTypeFunc TypeFunc;

            internal YFormatter(YFormatterTypeFunc typeFunc)
            {
                this.TypeFunc = typeFunc;
            }

            /// <summary>
            /// Same formatting rules as TypeSpecializedFunc, but with a "y_" prefix: 7 gives "y_7"
            /// and null gives "y_".
            /// </summary>
            public override string Invoke(T i)
            {
                object value = i;
                string text;
                if (value is IFormattable formattable)
                {
                    text = formattable.ToString(null, CultureInfo.InvariantCulture);
                }
                else if (value == null)
                {
                    text = null;
                }
                else
                {
                    text = i.ToString();
                }

                return "y_" + (text ?? "");
            }
        }

        /// <summary>
        /// Two-argument function over rows stored as (option, coefficient array, option) tuples, so
        /// callers can invoke it with both indices in one step rather than through currying.
        /// </summary>
        [Serializable]
        internal sealed class CoefficientLookup : OptimizedClosures.FSharpFunc<int, int, Rational>
        {
            public Tuple<FSharpOption<Rational>, Rational[], FSharpOption<Rational>>[] rows;

            internal CoefficientLookup(Tuple<FSharpOption<Rational>, Rational[], FSharpOption<Rational>>[] rows)
            {
                this.rows = rows;
            }

            /// <summary>
            /// Reads only the middle item and ignores both options. An i or j outside the arrays
            /// throws IndexOutOfRangeException, and a null row throws NullReferenceException.
            /// </summary>
            public override Rational Invoke(int i, int j)
            {
                Tuple<FSharpOption<Rational>, Rational[], FSharpOption<Rational>> row = rows[i];
                return row.Item2[j];
            }
        }

        /// <summary>
        /// Innermost link of the four-string adapter chain; it hands the last string to the wrapped
        /// function and returns its Unit result.
        /// </summary>
        [Serializable]
        internal sealed class StringActionAdapter2 : FSharpFunc<string, Unit>
        {
            public FSharpFunc<string, Unit> Inner;

            internal StringActionAdapter2(FSharpFunc<string, Unit> inner)
            {
                this.Inner = inner;
            }

            public override Unit Invoke(string value)
            {
                return Inner.Invoke(value);
            }
        }

        [Serializable]
        internal sealed class StringCurriedAdapter2 : FSharpFunc<string, FSharpFunc<string, Unit>>
        {
            public FSharpFunc<string, FSharpFunc<string, Unit>> Inner;

            internal StringCurriedAdapter2(FSharpFunc<string, FSharpFunc<string, Unit>> inner)
            {
                this.Inner = inner;
            }

            /// <summary>
            /// Applies one string to the inner function and wraps the remaining one-argument
            /// function, so the chain ends in a StringActionAdapter2.
            /// </summary>
            public override FSharpFunc<string, Unit> Invoke(string value)
            {
                FSharpFunc<string, Unit> next = Inner.Invoke(value);
                return new StringActionAdapter2(next);
            }
        }

        [Serializable]
        internal sealed class StringCurriedAdapter3 : FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>
        {
            public FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>> Inner;

            internal StringCurriedAdapter3(FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>> inner)
            {
                this.Inner = inner;
            }

            /// <summary>
            /// Consumes the second-to-last layer: after this call and then StringCurriedAdapter2,
            /// only one more string is needed.
            /// </summary>
            public override FSharpFunc<string, FSharpFunc<string, Unit>> Invoke(string value)
            {
                FSharpFunc<string, FSharpFunc<string, Unit>> next = Inner.Invoke(value);
                return new StringCurriedAdapter2(next);
            }
        }

        [Serializable]
        internal sealed class PivotStepPrinter : FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>>
        {
            public FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>> Inner;

            internal PivotStepPrinter(FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>> inner)
            {
                this.Inner = inner;
            }

            /// <summary>
            /// Outermost of four nested adapters, taking four strings one per call. Each Invoke
            /// passes its string to the inner curried function and wraps what comes back in the
            /// next smaller adapter, so a full application a b c d reaches Inner with the same four
            /// strings in order.
            /// </summary>
            public override FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>> Invoke(string value)
            {
                FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>> next = Inner.Invoke(value);
                return new StringCurriedAdapter3(next);
            }
        }

        [Serializable]
        internal sealed class IntegerPredicates : FSharpFunc<Rational, bool>
        {
            internal IntegerPredicates()
            {
            }

            /// <summary>
            /// Tests only the stored denominator field: a value held as 3/2 gives true and one held
            /// as 4/1 gives false.
            /// </summary>
            public override bool Invoke(Rational r)
            {
                return !(r.denominator == 1);
            }

            internal static readonly IntegerPredicates Instance = new IntegerPredicates();
        }

        [Serializable]
        internal sealed class IntActionAdapter : FSharpFunc<int, Unit>
        {
            public FSharpFunc<int, Unit> Inner;

            internal IntActionAdapter(FSharpFunc<int, Unit> inner)
            {
                this.Inner = inner;
            }

            /// <summary>
            /// Final step of the string-then-int chain; it passes the int through unchanged.
            /// </summary>
            public override Unit Invoke(int value)
            {
                return Inner.Invoke(value);
            }
        }

        [Serializable]
        internal sealed class StringIntCurriedAdapter : FSharpFunc<string, FSharpFunc<int, Unit>>
        {
            public FSharpFunc<string, FSharpFunc<int, Unit>> Inner;

            internal StringIntCurriedAdapter(FSharpFunc<string, FSharpFunc<int, Unit>> inner)
            {
                this.Inner = inner;
            }

            /// <summary>
            /// Applies the string, then wraps the resulting int function so the second argument
            /// also goes through an adapter.
            /// </summary>
            public override FSharpFunc<int, Unit> Invoke(string value)
            {
                FSharpFunc<int, Unit> next = Inner.Invoke(value);
                return new IntActionAdapter(next);
            }
        }

        [Serializable]
        internal sealed class StringActionForwarder2 : FSharpFunc<string, Unit>
        {
            public FSharpFunc<string, Unit> Inner;

            internal StringActionForwarder2(FSharpFunc<string, Unit> inner)
            {
                this.Inner = inner;
            }

            /// <summary>
            /// Final step of the int-then-string chain; it forwards the string to the wrapped
            /// function.
            /// </summary>
            public override Unit Invoke(string value)
            {
                return Inner.Invoke(value);
            }
        }

        [Serializable]
        internal sealed class IntStringCurriedAdapter : FSharpFunc<int, FSharpFunc<string, Unit>>
        {
            public FSharpFunc<int, FSharpFunc<string, Unit>> Inner;

            internal IntStringCurriedAdapter(FSharpFunc<int, FSharpFunc<string, Unit>> inner)
            {
                this.Inner = inner;
            }

            /// <summary>
            /// Applies the int first and wraps the remaining string function, mirroring
            /// StringIntCurriedAdapter with the argument order swapped.
            /// </summary>
            public override FSharpFunc<string, Unit> Invoke(int value)
            {
                FSharpFunc<string, Unit> next = Inner.Invoke(value);
                return new StringActionForwarder2(next);
            }
        }

        /// <summary>
        /// Immutable record form of a linear constraint: a coefficient vector with optional bounds
        /// on its product with the variables. Equality, hashing and ordering look at all three
        /// fields, so two inequalities with the same coefficients but different bounds are distinct
        /// keys in sets or dictionaries.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class LinearInequality : IEquatable<LinearInequality>, IStructuralEquatable, IComparable<LinearInequality>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// The getter returns this stored array without copying it, so writes made through the
            /// vector property change this record's equality, ordering and hash.
            /// </summary>
            internal readonly Rational[] coefficients;

            /// <summary>
            /// None means no lower bound; in ordering, None sorts before any Some value.
            /// </summary>
            internal readonly FSharpOption<Rational> lowerBound;

            /// <summary>
            /// None means no upper bound; it is compared last, after the coefficients and the lower
            /// bound.
            /// </summary>
            internal readonly FSharpOption<Rational> upperBound;

            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public Rational[] vector { get { return coefficients; } }

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public FSharpOption<Rational> lower { get { return lowerBound; } }

            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public FSharpOption<Rational> upper { get { return upperBound; } }

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(LinearInequality))]
            public LinearInequality(Rational[] vector, FSharpOption<Rational> lower, FSharpOption<Rational> upper)
            {
                this.coefficients = vector;
                this.lowerBound = lower;
                this.upperBound = upper;
            }

            /// <summary>
            /// Uses F# structured "%A" formatting with the "+" flag, so the text lists the record's
            /// fields, including the array contents.
            /// </summary>
            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<LinearInequality, string>>(new PrintfFormat<FSharpFunc<LinearInequality, string>, Unit, string, string, LinearInequality>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Orders by coefficient vector first, then lower bound, then upper bound, and returns
            /// the first nonzero result. The arrays are compared structurally, element by element,
            /// not by reference. A null argument compares as smaller, so the result is 1.
            /// </summary>
            public int CompareTo(LinearInequality obj)
            {
                if (this != null)
                {
                    if ((object)obj != null)
                    {
                        int num;
                        if ((num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Rational[]>(LanguagePrimitives.GenericComparer, this.coefficients, obj.coefficients)) != 0)
                        {
                            return num;
                        }

                        if ((num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<Rational>>(LanguagePrimitives.GenericComparer, this.lowerBound, obj.lowerBound)) != 0)
                        {
                            return num;
                        }

                        // Reached only when the coefficients and lower bounds compare equal, so
                        // the upper bound alone decides the result.
                        return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<Rational>>(LanguagePrimitives.GenericComparer, this.upperBound, obj.upperBound);
                    }

                    return 1;
                }

                if ((object)obj != null)
                {
                    return -1;
                }

                return 0;
            }

            public int CompareTo(object obj)
            {
                // A non-null argument of another type throws InvalidCastException here, unlike
                // Equals(object), which returns false for it.
                return this.CompareTo((LinearInequality)obj);
            }

            public int CompareTo(object obj, IComparer comp)
            {
                // Same field order as CompareTo(LinearInequality), but every field comparison goes
                // through the supplied comparer instead of the default generic comparer.
                LinearInequality y = (LinearInequality)obj;
                if (this != null)
                {
                    if ((object)(LinearInequality)obj != null)
                    {
                        int num;
                        if ((num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Rational[]>(comp, this.coefficients, y.coefficients)) != 0)
                        {
                            return num;
                        }

                        if ((num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<Rational>>(comp, this.lowerBound, y.lowerBound)) != 0)
                        {
                            return num;
                        }

                        return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<Rational>>(comp, this.upperBound, y.upperBound);
                    }

                    return 1;
                }

                if ((object)(LinearInequality)obj != null)
                {
                    return -1;
                }

                return 0;
            }

            /// <summary>
            /// Starts from 0 and folds in the upper bound, then the lower bound, then the
            /// coefficients. Each step adds the field hash to the running value shifted left by 6
            /// plus shifted right by 2, then adds the fixed constant. The arithmetic is unchecked,
            /// so it wraps on overflow rather than throwing.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this != null)
                {
                    int num = 0;
                    // With num still 0, the shift terms vanish, so after this line num is just the
                    // constant plus the upper bound's hash.
                    num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<Rational>>(comp, this.upperBound) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<Rational>>(comp, this.lowerBound) + ((num << 6) + (num >> 2)));
                    // The coefficient array is hashed by its contents through comp, so equal
                    // arrays held in different instances give the same hash.
                    num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Rational[]>(comp, this.coefficients) + ((num << 6) + (num >> 2)));
                    return num;
                }

                return 0;
            }

            public sealed override int GetHashCode()
            {
                // Uses the default F# generic equality comparer, so hashing stays consistent with
                // Equals(LinearInequality), which compares fields structurally.
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            public bool Equals(LinearInequality obj, IEqualityComparer comp)
            {
                if (this != null)
                {
                    if ((object)obj != null)
                    {
                        // The && chain stops at the first field that differs, so the bounds are
                        // only compared when the coefficient vectors match.
                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Rational[]>(comp, this.coefficients, obj.coefficients) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<Rational>>(comp, this.lowerBound, obj.lowerBound) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<Rational>>(comp, this.upperBound, obj.upperBound);
                    }

                    return false;
                }

                // Reached only through the null-this branch: it is true just when the other
                // argument is also null.
                return (object)obj == null;
            }

            public bool Equals(object obj, IEqualityComparer comp)
            {
                // Any argument that is not a LinearInequality, null included, gives false without
                // throwing.
                LinearInequality linearInequality = obj as LinearInequality;
                if (linearInequality != null)
                {
                    return this.Equals(linearInequality, comp);
                }

                return false;
            }

            public bool Equals(LinearInequality obj)
            {
                if (this != null)
                {
                    if ((object)obj != null)
                    {
                        // Same field order and short-circuiting as the comparer overload, but it
                        // uses F# generic equality directly instead of a caller-supplied comparer.
                        return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Rational[]>(this.coefficients, obj.coefficients) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<Rational>>(this.lowerBound, obj.lowerBound) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<Rational>>(this.upperBound, obj.upperBound);
                    }

                    return false;
                }

                return (object)obj == null;
            }

            public sealed override bool Equals(object obj)
            {
                // Overrides object.Equals to match GetHashCode; it delegates to the typed overload
                // once the type check passes.
                LinearInequality linearInequality = obj as LinearInequality;
                if (linearInequality != null)
                {
                    return this.Equals(linearInequality);
                }

                return false;
            }
        }

        [Serializable]
        internal sealed partial class InequalityTermClosure : FSharpFunc<int, string>
        {
            /// <summary>
            /// Variable names indexed in step with each inequality's coefficient positions; vars[j]
            /// labels coefficient j.
            /// </summary>
            public string[] vars;

            public LinearInequality[] liq;

            public int i;

            internal InequalityTermClosure(string[] vars, LinearInequality[] liq, int i)
            {
                this.vars = vars;
                this.liq = liq;
                this.i = i;
            }

            /// <summary>
            /// Builds one plain-text term: if coefficient j of inequality i prints as "2" and
            /// vars[j] is "x", the result is "2*x". Because liq[i] is read on every call, a change
            /// to that array element after construction shows up in later terms.
            /// </summary>
            public override string Invoke(int j)
            {
                return liq[i].coefficients[j].ToString() + "*" + vars[j];
            }
        }

        [Serializable]
        internal sealed class StringUnitForwarder : FSharpFunc<string, Unit>
        {
            public FSharpFunc<string, Unit> Inner;

            internal StringUnitForwarder(FSharpFunc<string, Unit> inner)
            {
                this.Inner = inner;
            }

            /// <summary>
            /// Innermost forwarder of the three-string chain; it passes the final string straight
            /// to the wrapped function.
            /// </summary>
            public override Unit Invoke(string value)
            {
                return Inner.Invoke(value);
            }
        }

        [Serializable]
        internal sealed class StringCurriedForwarder2 : FSharpFunc<string, FSharpFunc<string, Unit>>
        {
            public FSharpFunc<string, FSharpFunc<string, Unit>> Inner;

            internal StringCurriedForwarder2(FSharpFunc<string, FSharpFunc<string, Unit>> inner)
            {
                this.Inner = inner;
            }

            /// <summary>
            /// Applies one string and wraps the one-argument remainder, so the chain's last call
            /// goes through StringUnitForwarder.
            /// </summary>
            public override FSharpFunc<string, Unit> Invoke(string value)
            {
                FSharpFunc<string, Unit> next = Inner.Invoke(value);
                return new StringUnitForwarder(next);
            }
        }

        [Serializable]
        internal sealed class StringCurriedForwarder3 : FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>
        {
            public FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>> Inner;

            internal StringCurriedForwarder3(FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>> inner)
            {
                this.Inner = inner;
            }

            /// <summary>
            /// Outer link of a three-string chain: each call applies one argument and wraps the
            /// rest, ending in StringUnitForwarder.
            /// </summary>
            public override FSharpFunc<string, FSharpFunc<string, Unit>> Invoke(string value)
            {
                FSharpFunc<string, FSharpFunc<string, Unit>> next = Inner.Invoke(value);
                return new StringCurriedForwarder2(next);
            }
        }

        [Serializable]
        internal sealed class ConstraintCellFormatter : FSharpFunc<int, string>
        {
            public string[] vars;

            public LinearInequality[] liq;

            public int i;

            internal ConstraintCellFormatter(string[] vars, LinearInequality[] liq, int i)
            {
                this.vars = vars;
                this.liq = liq;
                this.i = i;
            }

            /// <summary>
            /// Produces one MathML table cell: the coefficient's MathML, a middle-dot operator,
            /// then vars[j] as an identifier. For vars[j] = "x" the cell reads
            /// "&lt;mtd&gt;…&lt;mo&gt;&amp;middot;&lt;/mo&gt;&lt;mi&gt;x&lt;/mi&gt;&lt;/mtd&gt;",
            /// with the coefficient's MathML in place of the dots.
            /// </summary>
            public override string Invoke(int j)
            {
                return string.Concat(new string[] { "<mtd>", Matrices.ToMathML(liq[i].coefficients[j]), "<mo>&middot;</mo><mi>", vars[j], "</mi></mtd>" });
            }
        }

        [Serializable]
        internal sealed class LatexTermRenderer : FSharpFunc<int, string>
        {
            public string[] vars;

            public LinearInequality[] liq;

            public int i;

            internal LatexTermRenderer(string[] vars, LinearInequality[] liq, int i)
            {
                this.vars = vars;
                this.liq = liq;
                this.i = i;
            }

            /// <summary>
            /// Produces one LaTeX term: the coefficient's LaTeX, then " \cdot ", then the variable
            /// name. With vars = ["a", "b"] and j = 1, the result is coefficient 1 of row i in
            /// LaTeX, followed by " \cdot b".
            /// </summary>
            public override string Invoke(int j)
            {
                return Rational.toLatex(liq[i].coefficients[j]) + " \\cdot " + vars[j];
            }
        }
    }
}
