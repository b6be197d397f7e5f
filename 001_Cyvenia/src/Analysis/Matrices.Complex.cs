/*
 * Defines a complex-number class with arithmetic, square root and text output, along with many
 * small F# function objects used by the surrounding Matrices code. The curried wrappers each hold
 * an inner curried FSharpFunc. Applying one argument calls the inner function and wraps what it
 * returns in the next wrapper class, so every stage of a chained call passes through one of these
 * objects until the last argument reaches the innermost function. The two-index closures take a
 * row and a column and produce a matrix element. They either read from a jagged or rectangular
 * array (two of them swap the indices) or compute identity and diagonal values. Two predicates
 * test an int for equality with a captured bound.
 */
using System;
using System.Globalization;
using Microsoft.FSharp.Core;

namespace Cyvenia.Analysis
{
    public static partial class Matrices
    {
        internal sealed partial class CurriedTermFormatter : FSharpFunc<int, FSharpFunc<int, string>>
        {
            internal CurriedTermFormatter(FSharpFunc<int, FSharpFunc<int, string>> inner)
            {
                this.Inner = inner;
            }
            /// <summary>
            /// Applies the stored function to the row. The resulting one-argument function is
            /// wrapped in a ColumnTermFormatter instead of being returned directly, so the next
            /// call also goes through a wrapper object.
            /// </summary>
            public override FSharpFunc<int, string> Invoke(int row)
            {
                FSharpFunc<int, string> formatter = this.Inner.Invoke(row);
                return new ColumnTermFormatter(formatter);
            }
        }

        /// <summary>
        /// A three-stage curried formatter taking text, then two ints. For example,
        /// f.Invoke("x").Invoke(1).Invoke(2) goes through this class, then CurriedTermFormatter,
        /// then ColumnTermFormatter, and only then reaches the inner function that builds the
        /// string.
        /// </summary>
        [Serializable]
        internal sealed class FractionFormatter : FSharpFunc<string, FSharpFunc<int, FSharpFunc<int, string>>>
        {
            public FSharpFunc<string, FSharpFunc<int, FSharpFunc<int, string>>> Inner;
            internal FractionFormatter(FSharpFunc<string, FSharpFunc<int, FSharpFunc<int, string>>> inner)
            {
                this.Inner = inner;
            }
            /// <summary>
            /// Partially applies the inner function to the text and wraps the two-int remainder, so
            /// that the row stage is handled by CurriedTermFormatter.
            /// </summary>
            public override FSharpFunc<int, FSharpFunc<int, string>> Invoke(string text)
            {
                FSharpFunc<int, FSharpFunc<int, string>> formatter = this.Inner.Invoke(text);
                return new CurriedTermFormatter(formatter);
            }
        }

        [Serializable]
        public partial class Complex
        {
            /// <summary>
            /// Both parts are internal mutable fields, but the public surface reads them only
            /// through getter-only properties. Every operator and helper below allocates a new
            /// Complex and leaves its operands unchanged.
            /// </summary>
            internal double RealPart;
            internal double ImaginaryPart;
            public Complex(double re, double im)
            {
                this.RealPart = re;
                this.ImaginaryPart = im;
            }
            public double Real
            {
                get
                {
                    return this.RealPart;
                }
            }
            public double Imaginary
            {
                get
                {
                    return this.ImaginaryPart;
                }

            }
            /// <summary>
            /// The modulus is computed directly as sqrt(re² + im²). For 3+4i this gives sqrt(9 +
            /// 16) = 5. Parts larger than about 1.3e154 square to infinity, so the result is
            /// infinity even when the true modulus would fit in a double.
            /// </summary>
            public static double abs(Complex c)
            {
                return Math.Sqrt(c.RealPart * c.RealPart + c.ImaginaryPart * c.ImaginaryPart);
            }
            public static Complex operator +(Complex c1, Complex c2)
            {
                double re = c1.RealPart + c2.RealPart;
                double im = c1.ImaginaryPart + c2.ImaginaryPart;
                return new Complex(re, im);
            }
            public static Complex operator -(Complex c1, Complex c2)
            {
                double re = c1.RealPart - c2.RealPart;
                double im = c1.ImaginaryPart - c2.ImaginaryPart;
                return new Complex(re, im);
            }
            /// <summary>
            /// Uses (a+bi)(c+di) = (ac − bd) + (ad + bc)i. For example, (1+2i)(3+4i) = (3 − 8) + (4
            /// + 6)i = −5+10i.
            /// </summary>
            public static Complex operator *(Complex c1, Complex c2)
            {
                double re = c1.RealPart * c2.RealPart - c1.ImaginaryPart * c2.ImaginaryPart;
                double im = c1.RealPart * c2.ImaginaryPart + c1.ImaginaryPart * c2.RealPart;
                return new Complex(re, im);
            }
            /// <summary>
            /// Multiplies the numerator by the divisor's conjugate and divides by |c2|². For
            /// (1+2i)/(3+4i): n = 25, re = (3 + 8)/25 = 0.44, im = (6 − 4)/25 = 0.08. A zero
            /// divisor makes n zero, so the parts come out as infinity or NaN under IEEE double
            /// rules; no exception is thrown.
            /// </summary>
            public static Complex operator /(Complex c1, Complex c2)
            {
                double n = c2.RealPart * c2.RealPart + c2.ImaginaryPart * c2.ImaginaryPart;
                double re = (c1.RealPart * c2.RealPart + c1.ImaginaryPart * c2.ImaginaryPart) / n;
                double im = (c1.ImaginaryPart * c2.RealPart - c1.RealPart * c2.ImaginaryPart) / n;
                return new Complex(re, im);
            }
            /// <summary>
            /// Computes the conjugate divided by |c|². For example, 1/(3+4i) = 3/25 − (4/25)i =
            /// 0.12−0.16i. For zero input both parts are 0/0, which gives NaN.
            /// </summary>
            public static Complex reciprocal(Complex c)
            {
                double n = c.RealPart * c.RealPart + c.ImaginaryPart * c.ImaginaryPart;
                double re = c.RealPart / n;
                double im = -c.ImaginaryPart / n;
                return new Complex(re, im);
            }
            /// <summary>
            /// Negating only the imaginary part flips the value across the real axis. Multiplying c
            /// by this result gives |c|² with zero imaginary part.
            /// </summary>
            public static Complex conjugate(Complex c)
            {
                return new Complex(c.RealPart, -c.ImaginaryPart);
            }
            /// <summary>
            /// The comparison is exact, so a rounding residue such as 1e-17 counts as nonzero.
            /// Negative zero compares equal to 0.0 and still counts as zero.
            /// </summary>
            public static bool isZero(Complex c)
            {
                return c.RealPart == 0.0 && c.ImaginaryPart == 0.0;
            }
            /// <summary>
            /// Returns the principal root using half-angle formulas. The real part is sqrt((|c| +
            /// re)/2), and the imaginary part is sqrt((|c| − re)/2) carrying the sign of c's
            /// imaginary part, so the result squares back to c. Example 3+4i: n = 5, re = sqrt(4) =
            /// 2, im = sqrt(1) = 1, giving 2+i. Example −4: n = 4, re = 0, im = 2, giving 2i.
            /// Negative zero fails the &lt; 0.0 test, so it takes the positive branch.
            /// </summary>
            public static Complex sqrt(Complex c)
            {
                double n = Math.Sqrt(c.RealPart * c.RealPart + c.ImaginaryPart * c.ImaginaryPart);
                double re = Math.Sqrt((n + c.RealPart) / 2.0);
                double im = (c.ImaginaryPart < 0.0) ? -Math.Sqrt((n - c.RealPart) / 2.0) : Math.Sqrt((n - c.RealPart) / 2.0);
                return new Complex(re, im);
            }
            /// <summary>
            /// Invariant culture keeps '.' as the decimal separator on every locale. The checks run
            /// in order: 0+0i prints "0" because the first test wins, 3i prints "3i", and 1−2i
            /// prints "1+-2i" because "+" is always inserted and the minus sign comes from the
            /// number itself.
            /// </summary>
            public override string ToString()
            {
                if (this.ImaginaryPart == 0)
                {
                    return this.RealPart.ToString(CultureInfo.InvariantCulture);
                }
                if (this.RealPart == 0)
                {
                    return this.ImaginaryPart.ToString(CultureInfo.InvariantCulture) + "i";
                }
                return this.RealPart.ToString(CultureInfo.InvariantCulture) + "+" + this.ImaginaryPart.ToString(CultureInfo.InvariantCulture) + "i";
            }
        }

        /// <summary>
        /// The final stage of a two-argument double action. It passes the value to the inner
        /// function and returns that function's Unit result unchanged.
        /// </summary>
        [Serializable]
        internal sealed class DoubleActionInvoker : FSharpFunc<double, Unit>
        {
            public FSharpFunc<double, Unit> Inner;
            internal DoubleActionInvoker(FSharpFunc<double, Unit> inner)
            {
                this.Inner = inner;
            }
            public override Unit Invoke(double value)
            {
                return this.Inner.Invoke(value);
            }
        }

        /// <summary>
        /// Applying the first double yields a DoubleActionInvoker around the inner partial result.
        /// As a result, f.Invoke(x).Invoke(y) reaches the inner curried action with both values, in
        /// that order.
        /// </summary>
        [Serializable]
        internal sealed class DoubleCurriedActionAdapter : FSharpFunc<double, FSharpFunc<double, Unit>>
        {
            public FSharpFunc<double, FSharpFunc<double, Unit>> Inner;
            internal DoubleCurriedActionAdapter(FSharpFunc<double, FSharpFunc<double, Unit>> inner)
            {
                this.Inner = inner;
            }
            public override FSharpFunc<double, Unit> Invoke(double value)
            {
                FSharpFunc<double, Unit> action = this.Inner.Invoke(value);
                return new DoubleActionInvoker(action);
            }
        }

        /// <summary>
        /// Behaves the same as DoubleActionInvoker. This is the last stage created by
        /// DoubleCurriedActionForwarder.
        /// </summary>
        [Serializable]
        internal sealed class DoubleActionForwarder : FSharpFunc<double, Unit>
        {
            public FSharpFunc<double, Unit> Inner;
            internal DoubleActionForwarder(FSharpFunc<double, Unit> inner)
            {
                this.Inner = inner;
            }
            public override Unit Invoke(double value)
            {
                return this.Inner.Invoke(value);
            }
        }

        /// <summary>
        /// Applies the first double to the inner function and wraps the remainder in
        /// DoubleActionForwarder.
        /// </summary>
        [Serializable]
        internal sealed class DoubleCurriedActionForwarder : FSharpFunc<double, FSharpFunc<double, Unit>>
        {
            public FSharpFunc<double, FSharpFunc<double, Unit>> Inner;
            internal DoubleCurriedActionForwarder(FSharpFunc<double, FSharpFunc<double, Unit>> inner)
            {
                this.Inner = inner;
            }
            public override FSharpFunc<double, Unit> Invoke(double value)
            {
                FSharpFunc<double, Unit> action = this.Inner.Invoke(value);
                return new DoubleActionForwarder(action);
            }
        }

        /// <summary>
        /// The final stage for a two-string action. It forwards the second string to the partially
        /// applied inner function.
        /// </summary>
        [Serializable]
        internal sealed class StringActionInvoker : FSharpFunc<string, Unit>
        {
            public FSharpFunc<string, Unit> Inner;
            internal StringActionInvoker(FSharpFunc<string, Unit> inner)
            {
                this.Inner = inner;
            }
            public override Unit Invoke(string text)
            {
                return this.Inner.Invoke(text);
            }
        }

        /// <summary>
        /// Applies the first string and returns a StringActionInvoker, so the second call still
        /// goes through a wrapper object.
        /// </summary>
        [Serializable]
        internal sealed class StringCurriedActionAdapter : FSharpFunc<string, FSharpFunc<string, Unit>>
        {
            public FSharpFunc<string, FSharpFunc<string, Unit>> Inner;
            internal StringCurriedActionAdapter(FSharpFunc<string, FSharpFunc<string, Unit>> inner)
            {
                this.Inner = inner;
            }
            public override FSharpFunc<string, Unit> Invoke(string text)
            {
                FSharpFunc<string, Unit> action = this.Inner.Invoke(text);
                return new StringActionInvoker(action);
            }
        }

        /// <summary>
        /// The last stage paired with StringCurriedActionForwarder. It simply delegates to the
        /// inner function.
        /// </summary>
        [Serializable]
        internal sealed class StringActionForwarder : FSharpFunc<string, Unit>
        {
            public FSharpFunc<string, Unit> Inner;
            internal StringActionForwarder(FSharpFunc<string, Unit> inner)
            {
                this.Inner = inner;
            }
            public override Unit Invoke(string text)
            {
                return this.Inner.Invoke(text);
            }
        }

        /// <summary>
        /// Applies the first string to the inner function and wraps the remainder in
        /// StringActionForwarder.
        /// </summary>
        [Serializable]
        internal sealed class StringCurriedActionForwarder : FSharpFunc<string, FSharpFunc<string, Unit>>
        {
            public FSharpFunc<string, FSharpFunc<string, Unit>> Inner;
            internal StringCurriedActionForwarder(FSharpFunc<string, FSharpFunc<string, Unit>> inner)
            {
                this.Inner = inner;
            }
            public override FSharpFunc<string, Unit> Invoke(string text)
            {
                FSharpFunc<string, Unit> action = this.Inner.Invoke(text);
                return new StringActionForwarder(action);
            }
        }

        /// <summary>
        /// The last stage paired with StringCurriedActionCaller. It delegates the string to the
        /// inner function.
        /// </summary>
        [Serializable]
        internal sealed class StringActionCaller : FSharpFunc<string, Unit>
        {
            public FSharpFunc<string, Unit> Inner;
            internal StringActionCaller(FSharpFunc<string, Unit> inner)
            {
                this.Inner = inner;
            }
            public override Unit Invoke(string text)
            {
                return this.Inner.Invoke(text);
            }
        }

        /// <summary>
        /// Applies the first string and wraps the partially applied result in StringActionCaller.
        /// </summary>
        [Serializable]
        internal sealed class StringCurriedActionCaller : FSharpFunc<string, FSharpFunc<string, Unit>>
        {
            public FSharpFunc<string, FSharpFunc<string, Unit>> Inner;
            internal StringCurriedActionCaller(FSharpFunc<string, FSharpFunc<string, Unit>> inner)
            {
                this.Inner = inner;
            }
            public override FSharpFunc<string, Unit> Invoke(string text)
            {
                FSharpFunc<string, Unit> action = this.Inner.Invoke(text);
                return new StringActionCaller(action);
            }
        }

        /// <summary>
        /// The last stage paired with DoubleCurriedActionCaller. It delegates the value to the
        /// inner function.
        /// </summary>
        [Serializable]
        internal sealed class DoubleActionCaller : FSharpFunc<double, Unit>
        {
            public FSharpFunc<double, Unit> Inner;
            internal DoubleActionCaller(FSharpFunc<double, Unit> inner)
            {
                this.Inner = inner;
            }
            public override Unit Invoke(double value)
            {
                return this.Inner.Invoke(value);
            }
        }

        /// <summary>
        /// Applies the first double and wraps the remainder in DoubleActionCaller.
        /// </summary>
        [Serializable]
        internal sealed class DoubleCurriedActionCaller : FSharpFunc<double, FSharpFunc<double, Unit>>
        {
            public FSharpFunc<double, FSharpFunc<double, Unit>> Inner;
            internal DoubleCurriedActionCaller(FSharpFunc<double, FSharpFunc<double, Unit>> inner)
            {
                this.Inner = inner;
            }
            public override FSharpFunc<double, Unit> Invoke(double value)
            {
                FSharpFunc<double, Unit> action = this.Inner.Invoke(value);
                return new DoubleActionCaller(action);
            }
        }

        /// <summary>
        /// Looks up an element as rows[i][j], with the row first. The two-argument closure form
        /// receives both indices in one call. Rows may differ in length, and an index outside a row
        /// throws IndexOutOfRangeException.
        /// </summary>
        [Serializable]
        internal sealed class DoubleJaggedMatrix : OptimizedClosures.FSharpFunc<int, int, double>
        {
            public double[][] rows;
            internal DoubleJaggedMatrix(double[][] rows)
            {
                this.rows = rows;
            }
            public override double Invoke(int i, int j)
            {
                return this.rows[i][j];
            }
        }

        /// <summary>
        /// Same row-then-column lookup as DoubleJaggedMatrix, but over Rational values. The element
        /// is returned as stored, with no conversion.
        /// </summary>
        [Serializable]
        internal sealed class RationalJaggedMatrix : OptimizedClosures.FSharpFunc<int, int, Rational>
        {
            public Rational[][] rows;
            internal RationalJaggedMatrix(Rational[][] rows)
            {
                this.rows = rows;
            }
            public override Rational Invoke(int i, int j)
            {
                return this.rows[i][j];
            }
        }

        /// <summary>
        /// Turns each real entry into a complex number with zero imaginary part, keeping the source
        /// orientation. For example, Values[1,2] = 5.0 becomes 5+0i at (1,2).
        /// </summary>
        [Serializable]
        internal sealed class DoubleArrayComplexMatrix : OptimizedClosures.FSharpFunc<int, int, Complex>
        {
            public double[,] Values;
            internal DoubleArrayComplexMatrix(double[,] values)
            {
                this.Values = values;
            }
            public override Complex Invoke(int i, int j)
            {
                double re = this.Values[i, j];
                return new Complex(re, 0.0);
            }
        }

        [Serializable]
        internal sealed partial class IntPredicateClosureA : FSharpFunc<int, bool>
        {
            /// <summary>
            /// Invoke returns true only when its argument exactly equals this captured value.
            /// </summary>
            public int Bound;
            internal IntPredicateClosureA(int bound)
            {
                this.Bound = bound;
            }
            public override bool Invoke(int y)
            {
                return y == this.Bound;
            }
        }

        [Serializable]
        internal sealed partial class DefinitionEqualsPredicate : FSharpFunc<int, bool>
        {
            /// <summary>
            /// Holds the value compared against. Invoke is true for exactly one integer.
            /// </summary>
            public int Bound;
            internal DefinitionEqualsPredicate(int bound)
            {
                this.Bound = bound;
            }
            public override bool Invoke(int y)
            {
                return y == this.Bound;
            }
        }

        /// <summary>
        /// A stateless identity initializer: 1.0 where the row equals the column, 0.0 elsewhere.
        /// For example, (2,2) gives 1.0 and (2,3) gives 0.0.
        /// </summary>
        [Serializable]
        internal sealed class IdentityInitializer : OptimizedClosures.FSharpFunc<int, int, double>
        {
            internal IdentityInitializer()
            {
            }
            public override double Invoke(int r, int c)
            {
                if (r == c)
                {
                    return 1.0;
                }
                return 0.0;
            }
            /// <summary>
            /// Because the closure holds no state, this single shared instance can serve every
            /// identity build.
            /// </summary>
            internal static readonly IdentityInitializer Instance = new IdentityInitializer();
        }

        /// <summary>
        /// The last stage of a two-int action. It hands the value to the partially applied inner
        /// function.
        /// </summary>
        [Serializable]
        internal sealed class IntActionInvoker : FSharpFunc<int, Unit>
        {
            public FSharpFunc<int, Unit> Inner;
            internal IntActionInvoker(FSharpFunc<int, Unit> inner)
            {
                this.Inner = inner;
            }
            public override Unit Invoke(int value)
            {
                return this.Inner.Invoke(value);
            }
        }

        /// <summary>
        /// Applies the first int and wraps the remainder in IntActionInvoker.
        /// </summary>
        [Serializable]
        internal sealed class IntCurriedActionAdapter : FSharpFunc<int, FSharpFunc<int, Unit>>
        {
            public FSharpFunc<int, FSharpFunc<int, Unit>> Inner;
            internal IntCurriedActionAdapter(FSharpFunc<int, FSharpFunc<int, Unit>> inner)
            {
                this.Inner = inner;
            }
            public override FSharpFunc<int, Unit> Invoke(int value)
            {
                FSharpFunc<int, Unit> action = this.Inner.Invoke(value);
                return new IntActionInvoker(action);
            }
        }

        /// <summary>
        /// Reads Source[c, r] with the indices swapped, so a matrix initialized from this gets the
        /// transpose. For example, result (0,1) is Source[1,0]. For an m×n source, the target must
        /// be n×m, or the lookup goes out of range.
        /// </summary>
        [Serializable]
        internal sealed class CopyFloatElement : OptimizedClosures.FSharpFunc<int, int, double>
        {
            public double[,] Source;
            internal CopyFloatElement(double[,] source)
            {
                this.Source = source;
            }
            public override double Invoke(int r, int c)
            {
                return this.Source[c, r];
            }
        }

        /// <summary>
        /// Returns DiagonalValue on cells where r equals c and OffDiagonalValue everywhere else.
        /// With 1+0i and 0+0i this yields a complex identity. Because Complex is a class, each cell
        /// returns the same shared instance for its category.
        /// </summary>
        [Serializable]
        internal sealed class DiagonalComplexMatrix : OptimizedClosures.FSharpFunc<int, int, Complex>
        {
            public Complex DiagonalValue;
            public Complex OffDiagonalValue;
            internal DiagonalComplexMatrix(Complex diagonalValue, Complex offDiagonalValue)
            {
                this.DiagonalValue = diagonalValue;
                this.OffDiagonalValue = offDiagonalValue;
            }
            public override Complex Invoke(int r, int c)
            {
                if (r == c)
                {
                    return this.DiagonalValue;
                }
                return this.OffDiagonalValue;
            }
        }

        /// <summary>
        /// The last stage paired with IntCurriedActionForwarder. It delegates the int to the inner
        /// function.
        /// </summary>
        [Serializable]
        internal sealed class IntActionForwarder : FSharpFunc<int, Unit>
        {
            public FSharpFunc<int, Unit> Inner;
            internal IntActionForwarder(FSharpFunc<int, Unit> inner)
            {
                this.Inner = inner;
            }
            public override Unit Invoke(int value)
            {
                return this.Inner.Invoke(value);
            }
        }

        /// <summary>
        /// Applies the first int to the inner function and wraps the remainder in
        /// IntActionForwarder.
        /// </summary>
        [Serializable]
        internal sealed class IntCurriedActionForwarder : FSharpFunc<int, FSharpFunc<int, Unit>>
        {
            public FSharpFunc<int, FSharpFunc<int, Unit>> Inner;
            internal IntCurriedActionForwarder(FSharpFunc<int, FSharpFunc<int, Unit>> inner)
            {
                this.Inner = inner;
            }
            public override FSharpFunc<int, Unit> Invoke(int value)
            {
                FSharpFunc<int, Unit> action = this.Inner.Invoke(value);
                return new IntActionForwarder(action);
            }
        }

        /// <summary>
        /// Like CopyFloatElement, this reads Source[c, r] and so produces a plain transpose.
        /// Imaginary parts keep their sign, because no conjugate is taken.
        /// </summary>
        [Serializable]
        internal sealed class ComplexElementFromMatrix : OptimizedClosures.FSharpFunc<int, int, Complex>
        {
            public Complex[,] Source;
            internal ComplexElementFromMatrix(Complex[,] source)
            {
                this.Source = source;
            }
            public override Complex Invoke(int r, int c)
            {
                return this.Source[c, r];
            }
        }

        /// <summary>
        /// The last stage paired with StringCurriedActionCallerB. It delegates the string to the
        /// inner function.
        /// </summary>
        [Serializable]
        internal sealed class StringActionCallerB : FSharpFunc<string, Unit>
        {
            public FSharpFunc<string, Unit> Inner;
            internal StringActionCallerB(FSharpFunc<string, Unit> inner)
            {
                this.Inner = inner;
            }
            public override Unit Invoke(string text)
            {
                return this.Inner.Invoke(text);
            }
        }

        /// <summary>
        /// Applies the first string and wraps the remainder in StringActionCallerB.
        /// </summary>
        [Serializable]
        internal sealed class StringCurriedActionCallerB : FSharpFunc<string, FSharpFunc<string, Unit>>
        {
            public FSharpFunc<string, FSharpFunc<string, Unit>> Inner;
            internal StringCurriedActionCallerB(FSharpFunc<string, FSharpFunc<string, Unit>> inner)
            {
                this.Inner = inner;
            }
            public override FSharpFunc<string, Unit> Invoke(string text)
            {
                FSharpFunc<string, Unit> action = this.Inner.Invoke(text);
                return new StringActionCallerB(action);
            }
        }

        /// <summary>
        /// A one-argument string action that forwards to its inner function and returns the Unit it
        /// produces.
        /// </summary>
        [Serializable]
        internal sealed class StringActionCallerC : FSharpFunc<string, Unit>
        {
            public FSharpFunc<string, Unit> Inner;
            internal StringActionCallerC(FSharpFunc<string, Unit> inner)
            {
                this.Inner = inner;
            }
            public override Unit Invoke(string text)
            {
                return this.Inner.Invoke(text);
            }
        }

        [Serializable]
        internal sealed partial class StringCurriedActionCallerC : FSharpFunc<string, FSharpFunc<string, Unit>>
        {
            /// <summary>
            /// Holds the two-stage string action that this wrapper applies one string at a time.
            /// </summary>
            public FSharpFunc<string, FSharpFunc<string, Unit>> Inner;
            internal StringCurriedActionCallerC(FSharpFunc<string, FSharpFunc<string, Unit>> inner)
            {
                this.Inner = inner;
            }
        }
    }
}
