/*
 * Formats floating-point numbers in base B for teaching: console messages say whether an exponent
 * is in range, and HTML strings show a number in scientific form, as a sign/exponent/mantissa
 * digit layout, or as its decimal value. Numbers arrive as an F# option of (sign, mantissa digits,
 * exponent), and the two layout formatters turn None into "NaN". To build the stored exponent, the
 * bias is added, the result is converted to base B digits and zero-padded to eDigits, and the
 * digits are then either shown or fed to FromFloatingPoint. The nested sealed classes are curried
 * F# function adapters that pass printf-style formatters one argument at a time.
 */
using System;
using System.Globalization;
using System.IO;
using System.Numerics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Cyvenia.TeachingTools
{
    public static partial class ComputerArithmetic
    {
        /// <summary>
        /// Writes an explanation to Console.Out for one of three cases: exp above maxExp, exp
        /// within [minExp, maxExp], or exp below minExp. The third case is passed to
        /// ReportExponentOutOfRange. The branches are tested in that order, so with minExp &gt;
        /// maxExp any exp not above maxExp counts as inside if it is at least minExp. tupledArg0
        /// and tupledArg1 are not read.
        /// </summary>
        internal static void CheckExponentRange<T>(int mDigits, int minExp, int maxExp, T tupledArg0, int[] tupledArg1, int exp)
        {
            PrintfFormat<Unit, TextWriter, Unit, Unit, Unit> message;
            // Example: maxExp = 127 and exp = 130 prints the "too big" text, ending with "exponent
            // 130 is greater than the maximal exponent 127.", and returns at once.
            if (exp > maxExp) {
               message = new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("The given number is outside the range of representable \n");
               PrintfModule.PrintFormatToTextWriter<Unit>(Console.Out, message);
               message = new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("numbers (the absolute value is too big), since its \n");
               PrintfModule.PrintFormatToTextWriter<Unit>(Console.Out, message);
               PrintfFormat<FSharpFunc<int, FSharpFunc<int, Unit>>, TextWriter, Unit, Unit> tooBigFormat = new PrintfFormat<FSharpFunc<int, FSharpFunc<int, Unit>>, TextWriter, Unit, Unit, Tuple<int, int>>("exponent %d is greater than the maximal exponent %d.\n");
               FSharpFunc<int, FSharpFunc<int, Unit>> printTooBig = PrintfModule.PrintFormatToTextWriter<FSharpFunc<int, FSharpFunc<int, Unit>>>(Console.Out, tooBigFormat);
               // The curried printer is wrapped in IntPairSinkAdapter, and InvokeFast applies exp
               // and then maxExp to fill the two %d slots in order.
               FSharpFunc<int, int>.InvokeFast<Unit>(new IntPairSinkAdapter(printTooBig), exp, maxExp);
               return;
            }
            // Reached only when exp <= maxExp, so this test alone completes the range check.
            if (minExp <= exp) {
               message = new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("The given number is inside the range of representable \n");
               PrintfModule.PrintFormatToTextWriter<Unit>(Console.Out, message);
               // The "&isin;" in this text stays an HTML entity in the console output. It renders
               // as the element sign only when the output is shown as HTML.
               PrintfFormat<FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, Unit>>>, TextWriter, Unit, Unit> insideFormat = new PrintfFormat<FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, Unit>>>, TextWriter, Unit, Unit, Tuple<int, int, int>>("normalized numbers since %d&isin;{%d,...,%d}. \n");
               FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, Unit>>> printInside = PrintfModule.PrintFormatToTextWriter<FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, Unit>>>>(Console.Out, insideFormat);
               // The three %d slots get exp, minExp and maxExp in that order.
               FSharpFunc<int, int>.InvokeFast<int, Unit>(printInside, exp, minExp, maxExp);
               return;
            }
            // The remaining case, exp < minExp, goes to the shared out-of-range reporter with a
            // null final argument.
            ReportExponentOutOfRange(mDigits, minExp, maxExp, exp, null);
        }

        /// <summary>
        /// Builds "sign&lt;d.ddd&gt;_B * B&lt;sup&gt;e&lt;/sup&gt;" with colored strong tags for
        /// sign, mantissa and exponent. r must be Some, because r.Value is read without a check,
        /// and its sign field is ignored in favor of isNegative. The unitVar argument is not read.
        /// </summary>
        internal static string FormatHtmlNumber(bool isNegative, int B, int mDigits, FSharpOption<Tuple<bool, int[], int>> r, Unit unitVar)
        {
            int[] mantissa = r.Value.Item2;
            int exponent = r.Value.Item3;
            string sign;
            if (isNegative) {
               sign = "-";
            } else {
               sign = "+";
            }
            string signHtml = string.Concat("<strong style=\"color: red;\">", sign, "</strong>");
            // Mantissa digits are least significant first, so index mDigits - 1 is the digit
            // before the point. The array must hold at least mDigits entries, or this indexing
            // throws.
            int leadingDigit = mantissa[checked(mDigits - 1)];
            string leadingHtml = string.Concat("<strong style=\"color: blue;\">", leadingDigit.ToString(null, CultureInfo.InvariantCulture), "</strong>");
            // The fraction is the mDigits - 1 digits below the leading one, indices 0 through
            // mDigits - 2. Example: mDigits = 4 takes indices 0, 1 and 2. With mDigits = 1 the
            // count is 0 and the fraction is empty.
            int lastIndex = checked(mDigits - 2);
            if (lastIndex >= mantissa.Length) {
               lastIndex = mantissa.Length - 1;
            }
            int count = lastIndex + 1;
            int[] fraction;
            if (count <= 0) {
               fraction = Array.Empty<int>();
            } else {
               fraction = new int[count];
               Array.Copy(mantissa, 0, fraction, 0, count);
            }
            string fractionHtml = string.Concat("<strong style=\"color: blue;\">", JoinDigitsReversed(fraction), "</strong>");
            string exponentHtml = string.Concat("<strong style=\"color: green;\">", exponent.ToString(null, CultureInfo.InvariantCulture), "</strong>");
            // The format has five %s/%d slots before the last %s: sign, leading digit, fraction, B
            // as the subscript and B again as the power base. InvokeFast fills the first five and
            // Invoke supplies the exponent HTML.
            FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, string>>>>>> format = PrintfModule.PrintFormatToStringThen<FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, string>>>>>>>(new PrintfFormat<FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, string>>>>>>, Unit, string, string, Tuple<string, string, string, int, int, string>>("%s<%s.%s>_%d * %d<sup>%s</sup>"));
            FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, string>>>>>> closure = format;
            return FSharpFunc<string, string>.InvokeFast<string, int, int, FSharpFunc<string, string>>(closure, signHtml, leadingHtml, fractionHtml, B, B).Invoke(exponentHtml);
        }

        /// <summary>
        /// Returns the digits of e + bias in base B, padded with zeros up to eDigits. The addition
        /// is checked, so an int overflow throws OverflowException.
        /// </summary>
        internal static int[] ComputeExponentDigits(int B, int eDigits, int bias, int e)
        {
            Tuple<BigInteger, int[]> converted = ChangeBaseOfRadixNumber(new []{checked(e + bias)}, 1, B);
            int[] digits = converted.Item2;
            // A result already eDigits long or longer comes back unchanged, without truncation.
            if (ArrayModule.Length(digits) >= eDigits) {
               return digits;
            }
            // The zeros go at the end of the array. With least-significant-first digits that is
            // the high end, so the value stays the same. Example: [1,0,1] with eDigits = 5 becomes
            // [1,0,1,0,0].
            int padding = checked(eDigits - ArrayModule.Length(digits));
            return ArrayModule.Append(digits, ArrayModule.Create<int>(padding, 0));
        }

        /// <summary>
        /// Renders the stored layout: the sign as "1" for negative and "0" otherwise, then the
        /// biased exponent digits and the mantissa digits, each in its own colored strong tag.
        /// </summary>
        internal static string FormatSignExponentMantissa(bool isNegative, int B, int eDigits, int bias, FSharpOption<Tuple<bool, int[], int>> r)
        {
            // None is shown as NaN; no other field is examined for that case.
            if (r == null) {
               return "NaN";
            }
            int[] mantissa = r.Value.Item2;
            int exponent = r.Value.Item3;
            string sign;
            if (isNegative) {
               sign = "1";
            } else {
               sign = "0";
            }
            string signHtml = string.Concat("<strong style=\"color: red;\">", sign, "</strong>");
            // The bias is added here, so the exponent is shown in its stored, biased form.
            int[] exponentDigits = ComputeExponentDigits(B, eDigits, bias, exponent);
            return string.Concat(new string[]{signHtml, "<strong style=\"color: green;\">", JoinDigitsReversed(exponentDigits), "</strong>", "<strong style=\"color: blue;\">", JoinDigitsReversed(mantissa), "</strong>"});
        }

        /// <summary>
        /// Returns the decimal value of r in F# %g form, or "NaN" for None. Unlike the HTML
        /// formatters, it takes the sign from the tuple itself.
        /// </summary>
        internal static string FormatFloatingValue(int B, int eDigits, int bias, FSharpOption<Tuple<bool, int[], int>> r)
        {
            // F# None is represented as null, so generic equality with null detects the NaN case.
            if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<FSharpOption<Tuple<bool, int[], int>>>(r, null)) {
               return "NaN";
            }
            Tuple<bool, int[], int> number = OptionModule.GetValue(r);
            bool isNegative = number.Item1;
            int[] mantissa = number.Item2;
            int exponent = number.Item3;
            // The same biasing and zero-padding as ComputeExponentDigits. FromFloatingPoint then
            // recomputes the bias from the padded length, so the value is right only when the
            // caller's bias equals B^eDigits / 2 - 1 and the digits did not exceed eDigits.
            Tuple<BigInteger, int[]> converted = ChangeBaseOfRadixNumber(new []{checked(exponent + bias)}, 1, B);
            int[] digits = converted.Item2;
            int[] exponentDigits;
            if (ArrayModule.Length(digits) >= eDigits) {
               exponentDigits = digits;
            } else {
               int padding = checked(eDigits - ArrayModule.Length(digits));
               exponentDigits = ArrayModule.Append(digits, ArrayModule.Create<int>(padding, 0));
            }
            return PrintfModule.PrintFormatToStringThen<FSharpFunc<double, string>>(new PrintfFormat<FSharpFunc<double, string>, Unit, string, string, double>("%g")).Invoke(FromFloatingPoint(isNegative, exponentDigits, mantissa, B));
        }

        /// <summary>
        /// The value of a floating point number to base B with the given sign, biased exponent
        /// digits and mantissa digits (both least significant first). The mantissa has one digit
        /// before the point (its most significant one), and the bias is B^eDigits/2 - 1 as in
        /// IEEE 754 (127 for B=2, eDigits=8).
        /// </summary>
        internal static double FromFloatingPoint(bool isNegative, int[] exponentDigits, int[] mantissa, int B)
        {
            // The biased exponent is read from its digits as an integer.
            BigInteger biased = DigitsToNat(exponentDigits, B);
            // Integer division rounds down for odd B^n. Example: B = 10 with two digits gives 100
            // / 2 - 1 = 49.
            BigInteger bias = BigInteger.Pow(B, exponentDigits.Length) / 2 - 1;
            // The mantissa is read below as a whole integer, so its length minus one is subtracted
            // to put one digit before the point. Example: B = 2, biased 130 gives 3; mantissa 1101
            // (value 13, length 4) gives 3 - 3 = 0, so the result is 13 = 1.101b * 2^3. The
            // conversion of a BigInteger outside int range throws.
            int exponent = checked((int)(biased - bias) - (mantissa.Length - 1));
            double value = (double)DigitsToNat(mantissa, B) * Math.Pow(B, exponent);
            return isNegative ? -value : value;
        }

        /// <summary>
        /// Returns the digits most significant first as decimal text with no separators. Example:
        /// [3,2,1] gives "123", and an empty array gives "".
        /// </summary>
        internal static string DigitsToString(int[] digits)
        {
            int[] reversed = ArrayModule.Reverse(digits);
            string[] parts = new string[reversed.Length];
            for (int index = 0; index < parts.Length; index++) {
               parts[index] = reversed[index].ToString(null, CultureInfo.InvariantCulture);
            }
            return string.Join("", parts);
        }

        /// <summary>
        /// An F# predicate that tests a single digit against the base. Only the upper bound is
        /// checked, so a negative digit also yields true.
        /// </summary>
        [Serializable]
        internal sealed class DigitBelowBase : FSharpFunc<int, bool>
        {
            public int radixBase;

            [System.Diagnostics.DebuggerNonUserCode]
            internal DigitBelowBase(int radixBase)
            {
               this.radixBase = radixBase;
            }

            /// <summary>
            /// Example: radixBase = 2 accepts 0 and 1 and rejects 2.
            /// </summary>
            public override bool Invoke(int digit)
            {
               return digit < radixBase;
            }
        }

        /// <summary>
        /// The last link of a curried int chain: Invoke hands its value to Wrapped and returns
        /// Wrapped's result.
        /// </summary>
        [Serializable]
        internal sealed class IntSinkAdapter : FSharpFunc<int, Unit>
        {
            /// <summary>
            /// Hidden from the debugger's variable view. DebuggerNonUserCode on the constructor
            /// makes the debugger step over it.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<int, Unit> Wrapped;

            [System.Diagnostics.DebuggerNonUserCode]
            internal IntSinkAdapter(FSharpFunc<int, Unit> wrapped)
            {
               this.Wrapped = wrapped;
            }

            public override Unit Invoke(int value)
            {
               return Wrapped.Invoke(value);
            }
        }

        /// <summary>
        /// A curried two-int sink. Invoke applies the first int to Wrapped and wraps the partial
        /// application in IntSinkAdapter, which takes the second int. CheckExponentRange uses it to
        /// feed exp and maxExp.
        /// </summary>
        [Serializable]
        internal sealed class IntPairSinkAdapter : FSharpFunc<int, FSharpFunc<int, Unit>>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<int, Unit>> Wrapped;

            [System.Diagnostics.DebuggerNonUserCode]
            internal IntPairSinkAdapter(FSharpFunc<int, FSharpFunc<int, Unit>> wrapped)
            {
               this.Wrapped = wrapped;
            }

            /// <summary>
            /// A new adapter is created on every call, so each partial application carries its own
            /// Wrapped.
            /// </summary>
            public override FSharpFunc<int, Unit> Invoke(int value)
            {
               FSharpFunc<int, Unit> next = Wrapped.Invoke(value);
               return new IntSinkAdapter(next);
            }
        }

        /// <summary>
        /// The final string step in the chain that starts at FourIntStringSinkAdapter; it forwards
        /// the string to Wrapped unchanged.
        /// </summary>
        [Serializable]
        internal sealed class StringSink : FSharpFunc<string, Unit>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<string, Unit> Wrapped;

            [System.Diagnostics.DebuggerNonUserCode]
            internal StringSink(FSharpFunc<string, Unit> wrapped)
            {
               this.Wrapped = wrapped;
            }

            public override Unit Invoke(string value)
            {
               return Wrapped.Invoke(value);
            }
        }

        /// <summary>
        /// Takes one int, then returns a StringSink for the trailing string argument.
        /// </summary>
        [Serializable]
        internal sealed class IntStringSinkAdapter : FSharpFunc<int, FSharpFunc<string, Unit>>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<string, Unit>> Wrapped;

            [System.Diagnostics.DebuggerNonUserCode]
            internal IntStringSinkAdapter(FSharpFunc<int, FSharpFunc<string, Unit>> wrapped)
            {
               this.Wrapped = wrapped;
            }

            public override FSharpFunc<string, Unit> Invoke(int value)
            {
               FSharpFunc<string, Unit> next = Wrapped.Invoke(value);
               return new StringSink(next);
            }
        }

        /// <summary>
        /// Two ints then a string. After the first int, the rest is handed to IntStringSinkAdapter.
        /// </summary>
        [Serializable]
        internal sealed class IntIntStringSinkAdapter : FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>> Wrapped;

            [System.Diagnostics.DebuggerNonUserCode]
            internal IntIntStringSinkAdapter(FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>> wrapped)
            {
               this.Wrapped = wrapped;
            }

            public override FSharpFunc<int, FSharpFunc<string, Unit>> Invoke(int value)
            {
               FSharpFunc<int, FSharpFunc<string, Unit>> next = Wrapped.Invoke(value);
               return new IntStringSinkAdapter(next);
            }
        }

        /// <summary>
        /// Three ints then a string, peeled one int per call into IntIntStringSinkAdapter.
        /// </summary>
        [Serializable]
        internal sealed class IntIntIntStringSinkAdapter : FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>> Wrapped;

            [System.Diagnostics.DebuggerNonUserCode]
            internal IntIntIntStringSinkAdapter(FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>> wrapped)
            {
               this.Wrapped = wrapped;
            }

            public override FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>> Invoke(int value)
            {
               FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>> next = Wrapped.Invoke(value);
               return new IntIntStringSinkAdapter(next);
            }
        }

        /// <summary>
        /// Head of the longest chain: four ints then a string. Each Invoke consumes one argument
        /// and returns the adapter for the rest, ending in StringSink.
        /// </summary>
        [Serializable]
        internal sealed class FourIntStringSinkAdapter : FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>>>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>>> Wrapped;

            [System.Diagnostics.DebuggerNonUserCode]
            internal FourIntStringSinkAdapter(FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>>> wrapped)
            {
               this.Wrapped = wrapped;
            }

            public override FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>> Invoke(int value)
            {
               FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>> next = Wrapped.Invoke(value);
               return new IntIntIntStringSinkAdapter(next);
            }
        }

        /// <summary>
        /// Last link of the two-string chain; it passes the second string to Wrapped.
        /// </summary>
        [Serializable]
        internal sealed class StringSinkRelay : FSharpFunc<string, Unit>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<string, Unit> Wrapped;

            [System.Diagnostics.DebuggerNonUserCode]
            internal StringSinkRelay(FSharpFunc<string, Unit> wrapped)
            {
               this.Wrapped = wrapped;
            }

            public override Unit Invoke(string value)
            {
               return Wrapped.Invoke(value);
            }
        }

        /// <summary>
        /// Applies the first of two strings and returns a StringSinkRelay that waits for the
        /// second.
        /// </summary>
        [Serializable]
        internal sealed class StringPairSink : FSharpFunc<string, FSharpFunc<string, Unit>>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<string, FSharpFunc<string, Unit>> Wrapped;

            [System.Diagnostics.DebuggerNonUserCode]
            internal StringPairSink(FSharpFunc<string, FSharpFunc<string, Unit>> wrapped)
            {
               this.Wrapped = wrapped;
            }

            public override FSharpFunc<string, Unit> Invoke(string value)
            {
               FSharpFunc<string, Unit> next = Wrapped.Invoke(value);
               return new StringSinkRelay(next);
            }
        }

        /// <summary>
        /// One int followed by two strings; after the int it continues in StringPairSink.
        /// </summary>
        [Serializable]
        internal sealed class IntStringPairSink : FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>> Wrapped;

            [System.Diagnostics.DebuggerNonUserCode]
            internal IntStringPairSink(FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>> wrapped)
            {
               this.Wrapped = wrapped;
            }

            public override FSharpFunc<string, FSharpFunc<string, Unit>> Invoke(int value)
            {
               FSharpFunc<string, FSharpFunc<string, Unit>> next = Wrapped.Invoke(value);
               return new StringPairSink(next);
            }
        }

        /// <summary>
        /// Head of the int, int, string, string chain. Each call strips one argument, in the order
        /// IntIntStringPairSink, IntStringPairSink, StringPairSink, StringSinkRelay.
        /// </summary>
        [Serializable]
        internal sealed class IntIntStringPairSink : FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>>>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>>> Wrapped;

            [System.Diagnostics.DebuggerNonUserCode]
            internal IntIntStringPairSink(FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>>> wrapped)
            {
               this.Wrapped = wrapped;
            }

            public override FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>> Invoke(int value)
            {
               FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>> next = Wrapped.Invoke(value);
               return new IntStringPairSink(next);
            }
        }

        /// <summary>
        /// The string end of the chain started by IntStringSinkHolder; it forwards to Wrapped.
        /// </summary>
        [Serializable]
        internal sealed class StringSinkForwarder : FSharpFunc<string, Unit>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<string, Unit> Wrapped;

            [System.Diagnostics.DebuggerNonUserCode]
            internal StringSinkForwarder(FSharpFunc<string, Unit> wrapped)
            {
               this.Wrapped = wrapped;
            }

            public override Unit Invoke(string value)
            {
               return Wrapped.Invoke(value);
            }
        }

        [Serializable]
        internal sealed partial class IntStringSinkHolder : FSharpFunc<int, FSharpFunc<string, Unit>>
        {
            /// <summary>
            /// The curried int-then-string function that Invoke applies before wrapping the rest in
            /// StringSinkForwarder. Unlike the other adapters, this class's constructor has no
            /// DebuggerNonUserCode.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<string, Unit>> Wrapped;

            internal IntStringSinkHolder(FSharpFunc<int, FSharpFunc<string, Unit>> wrapped)
            {
               this.Wrapped = wrapped;
            }

            public override FSharpFunc<string, Unit> Invoke(int value)
            {
               return new StringSinkForwarder(Wrapped.Invoke(value));
            }
        }
    }
}
