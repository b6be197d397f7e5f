/*
 * Defines small serializable F# function objects, nested in RandomGenerator, that either forward
 * calls to another function or turn names, expressions and collections into values and text. The
 * forwarding classes mostly come in pairs: a curried outer class applies its wrapped function to
 * the first argument and wraps the returned one-argument function in a matching action class,
 * which passes the final string on and returns its Unit. The stateless converter and formatter
 * classes each expose one static readonly instance, so callers can reuse one object rather than
 * allocate one per use. The formatters build text through ElementFormatter for single values and
 * RandomGenerator.FormatSet for sets, and add braces and separators around what those return.
 */
using System;
using System.Globalization;
using System.Numerics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using static Cyvenia.Core.Names;
using static Cyvenia.Core.Expressions;

namespace Cyvenia.TeachingTools
{
    public static partial class RandomGenerator
    {
        /// <summary>
        /// Final stage of the string-string chain built by StringCurryBinder: it holds a
        /// one-argument function and hands each string straight to it, returning whatever Unit that
        /// function returns, so behaviour and exceptions are exactly those of the wrapped function.
        /// </summary>
        [Serializable]
        internal sealed class StringActionInvoker : FSharpFunc<string, Unit>
        {
            /// <summary>
            /// Public and settable, so the target can be read or replaced after construction;
            /// Invoke always uses the current value.
            /// </summary>
            public FSharpFunc<string, Unit> WrappedFunc;

            internal StringActionInvoker(FSharpFunc<string, Unit> wrappedFunc)
            {
                WrappedFunc = wrappedFunc;
            }

            public override Unit Invoke(string text)
            {
                return WrappedFunc.Invoke(text);
            }
        }

        /// <summary>
        /// Curried two-string forwarder. Applying it to a first string calls the wrapped function
        /// once with that string and returns a StringActionInvoker around the result, so
        /// f.Invoke("a").Invoke("b") reaches the wrapped function as "a" then "b" with neither
        /// string altered.
        /// </summary>
        [Serializable]
        internal sealed class StringCurryBinder : FSharpFunc<string, FSharpFunc<string, Unit>>
        {
            public FSharpFunc<string, FSharpFunc<string, Unit>> WrappedFunc;

            internal StringCurryBinder(FSharpFunc<string, FSharpFunc<string, Unit>> wrappedFunc)
            {
                WrappedFunc = wrappedFunc;
            }

            public override FSharpFunc<string, Unit> Invoke(string text)
            {
                // The wrapped function's first stage runs here, at partial application, not when
                // the second string arrives; any side effects of that stage happen even if the
                // returned function is never called.
                FSharpFunc<string, Unit> next = WrappedFunc.Invoke(text);
                // A new wrapper is allocated on every call, so two partial applications with the
                // same first string give distinct objects.
                return new StringActionInvoker(next);
            }
        }

        /// <summary>
        /// Single-string forwarder paired with StringCurryRelay; it passes the string unchanged and
        /// returns the wrapped function's Unit.
        /// </summary>
        [Serializable]
        internal sealed class StringActionRelay : FSharpFunc<string, Unit>
        {
            public FSharpFunc<string, Unit> WrappedFunc;

            internal StringActionRelay(FSharpFunc<string, Unit> wrappedFunc)
            {
                WrappedFunc = wrappedFunc;
            }

            public override Unit Invoke(string text)
            {
                return WrappedFunc.Invoke(text);
            }
        }

        /// <summary>
        /// Same two-stage forwarding as StringCurryBinder, but the second stage is wrapped in
        /// StringActionRelay.
        /// </summary>
        [Serializable]
        internal sealed class StringCurryRelay : FSharpFunc<string, FSharpFunc<string, Unit>>
        {
            public FSharpFunc<string, FSharpFunc<string, Unit>> WrappedFunc;

            internal StringCurryRelay(FSharpFunc<string, FSharpFunc<string, Unit>> wrappedFunc)
            {
                WrappedFunc = wrappedFunc;
            }

            public override FSharpFunc<string, Unit> Invoke(string text)
            {
                FSharpFunc<string, Unit> next = WrappedFunc.Invoke(text);
                return new StringActionRelay(next);
            }
        }

        /// <summary>
        /// Single-string forwarder produced by StringCurryHolder; no state besides the wrapped
        /// function.
        /// </summary>
        [Serializable]
        internal sealed class StringActionHolder : FSharpFunc<string, Unit>
        {
            public FSharpFunc<string, Unit> WrappedFunc;

            internal StringActionHolder(FSharpFunc<string, Unit> wrappedFunc)
            {
                WrappedFunc = wrappedFunc;
            }

            public override Unit Invoke(string text)
            {
                return WrappedFunc.Invoke(text);
            }
        }

        /// <summary>
        /// Two-string curried forwarder whose second stage is a StringActionHolder around the
        /// function the first stage returns.
        /// </summary>
        [Serializable]
        internal sealed class StringCurryHolder : FSharpFunc<string, FSharpFunc<string, Unit>>
        {
            public FSharpFunc<string, FSharpFunc<string, Unit>> WrappedFunc;

            internal StringCurryHolder(FSharpFunc<string, FSharpFunc<string, Unit>> wrappedFunc)
            {
                WrappedFunc = wrappedFunc;
            }

            public override FSharpFunc<string, Unit> Invoke(string text)
            {
                FSharpFunc<string, Unit> next = WrappedFunc.Invoke(text);
                return new StringActionHolder(next);
            }
        }

        /// <summary>
        /// String stage produced by IntCurryBinder after its integer has been applied.
        /// </summary>
        [Serializable]
        internal sealed class StringActionWrapper2 : FSharpFunc<string, Unit>
        {
            public FSharpFunc<string, Unit> WrappedFunc;

            internal StringActionWrapper2(FSharpFunc<string, Unit> wrappedFunc)
            {
                WrappedFunc = wrappedFunc;
            }

            public override Unit Invoke(string text)
            {
                return WrappedFunc.Invoke(text);
            }
        }

        /// <summary>
        /// Curried forwarder whose first argument is an int: Invoke(5) calls the wrapped function
        /// with 5 and wraps the string function it returns, so a later Invoke("x") reaches the
        /// original as (5, "x").
        /// </summary>
        [Serializable]
        internal sealed class IntCurryBinder : FSharpFunc<int, FSharpFunc<string, Unit>>
        {
            public FSharpFunc<int, FSharpFunc<string, Unit>> WrappedFunc;

            internal IntCurryBinder(FSharpFunc<int, FSharpFunc<string, Unit>> wrappedFunc)
            {
                WrappedFunc = wrappedFunc;
            }

            public override FSharpFunc<string, Unit> Invoke(int number)
            {
                FSharpFunc<string, Unit> next = WrappedFunc.Invoke(number);
                return new StringActionWrapper2(next);
            }
        }

        /// <summary>
        /// Final string stage used by IntActionBinder, which itself is the middle stage of
        /// IntCurryPairBinder.
        /// </summary>
        [Serializable]
        internal sealed class StringActionForwarder : FSharpFunc<string, Unit>
        {
            public FSharpFunc<string, Unit> WrappedFunc;

            internal StringActionForwarder(FSharpFunc<string, Unit> wrappedFunc)
            {
                WrappedFunc = wrappedFunc;
            }

            public override Unit Invoke(string text)
            {
                return WrappedFunc.Invoke(text);
            }
        }

        /// <summary>
        /// Middle stage of a three-argument chain: it applies one int and returns a
        /// StringActionForwarder for the string that follows.
        /// </summary>
        [Serializable]
        internal sealed class IntActionBinder : FSharpFunc<int, FSharpFunc<string, Unit>>
        {
            public FSharpFunc<int, FSharpFunc<string, Unit>> WrappedFunc;

            internal IntActionBinder(FSharpFunc<int, FSharpFunc<string, Unit>> wrappedFunc)
            {
                WrappedFunc = wrappedFunc;
            }

            public override FSharpFunc<string, Unit> Invoke(int number)
            {
                FSharpFunc<string, Unit> next = WrappedFunc.Invoke(number);
                return new StringActionForwarder(next);
            }
        }

        /// <summary>
        /// Outer stage of an int-int-string forwarder. Tracing f.Invoke(1).Invoke(2).Invoke("s"):
        /// the wrapped function gets 1 here and the result is wrapped in IntActionBinder, which
        /// applies 2 and wraps the result in StringActionForwarder, which finally passes "s"; three
        /// wrapper objects are created along the way.
        /// </summary>
        [Serializable]
        internal sealed class IntCurryPairBinder : FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>
        {
            public FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>> WrappedFunc;

            internal IntCurryPairBinder(FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>> wrappedFunc)
            {
                WrappedFunc = wrappedFunc;
            }

            public override FSharpFunc<int, FSharpFunc<string, Unit>> Invoke(int number)
            {
                FSharpFunc<int, FSharpFunc<string, Unit>> next = WrappedFunc.Invoke(number);
                return new IntActionBinder(next);
            }
        }

        /// <summary>
        /// String stage returned by StringCurryGate.
        /// </summary>
        [Serializable]
        internal sealed class StringActionGate : FSharpFunc<string, Unit>
        {
            public FSharpFunc<string, Unit> WrappedFunc;

            internal StringActionGate(FSharpFunc<string, Unit> wrappedFunc)
            {
                WrappedFunc = wrappedFunc;
            }

            public override Unit Invoke(string text)
            {
                return WrappedFunc.Invoke(text);
            }
        }

        /// <summary>
        /// Curried two-string forwarder pairing with StringActionGate, following the same
        /// apply-then-wrap pattern as StringCurryBinder.
        /// </summary>
        [Serializable]
        internal sealed class StringCurryGate : FSharpFunc<string, FSharpFunc<string, Unit>>
        {
            public FSharpFunc<string, FSharpFunc<string, Unit>> WrappedFunc;

            internal StringCurryGate(FSharpFunc<string, FSharpFunc<string, Unit>> wrappedFunc)
            {
                WrappedFunc = wrappedFunc;
            }

            public override FSharpFunc<string, Unit> Invoke(string text)
            {
                FSharpFunc<string, Unit> next = WrappedFunc.Invoke(text);
                return new StringActionGate(next);
            }
        }

        /// <summary>
        /// String stage returned by StringCurryPasser.
        /// </summary>
        [Serializable]
        internal sealed class StringActionPasser : FSharpFunc<string, Unit>
        {
            public FSharpFunc<string, Unit> WrappedFunc;

            internal StringActionPasser(FSharpFunc<string, Unit> wrappedFunc)
            {
                WrappedFunc = wrappedFunc;
            }

            public override Unit Invoke(string text)
            {
                return WrappedFunc.Invoke(text);
            }
        }

        /// <summary>
        /// Curried two-string forwarder pairing with StringActionPasser.
        /// </summary>
        [Serializable]
        internal sealed class StringCurryPasser : FSharpFunc<string, FSharpFunc<string, Unit>>
        {
            public FSharpFunc<string, FSharpFunc<string, Unit>> WrappedFunc;

            internal StringCurryPasser(FSharpFunc<string, FSharpFunc<string, Unit>> wrappedFunc)
            {
                WrappedFunc = wrappedFunc;
            }

            public override FSharpFunc<string, Unit> Invoke(string text)
            {
                FSharpFunc<string, Unit> next = WrappedFunc.Invoke(text);
                return new StringActionPasser(next);
            }
        }

        /// <summary>
        /// String stage returned by StringCurryCaller.
        /// </summary>
        [Serializable]
        internal sealed class StringActionCaller : FSharpFunc<string, Unit>
        {
            public FSharpFunc<string, Unit> WrappedFunc;

            internal StringActionCaller(FSharpFunc<string, Unit> wrappedFunc)
            {
                WrappedFunc = wrappedFunc;
            }

            public override Unit Invoke(string text)
            {
                return WrappedFunc.Invoke(text);
            }
        }

        /// <summary>
        /// Curried two-string forwarder pairing with StringActionCaller.
        /// </summary>
        [Serializable]
        internal sealed class StringCurryCaller : FSharpFunc<string, FSharpFunc<string, Unit>>
        {
            public FSharpFunc<string, FSharpFunc<string, Unit>> WrappedFunc;

            internal StringCurryCaller(FSharpFunc<string, FSharpFunc<string, Unit>> wrappedFunc)
            {
                WrappedFunc = wrappedFunc;
            }

            public override FSharpFunc<string, Unit> Invoke(string text)
            {
                FSharpFunc<string, Unit> next = WrappedFunc.Invoke(text);
                return new StringActionCaller(next);
            }
        }

        /// <summary>
        /// Maps a string to a QName by passing the int that InsertName returns for it to
        /// QName.NewBasicName; nothing else is stored, so the result depends only on InsertName.
        /// </summary>
        [Serializable]
        internal sealed class StringToQNameConverter : FSharpFunc<string, QName>
        {
            internal StringToQNameConverter()
            {
            }

            public override QName Invoke(string x)
            {
                return QName.NewBasicName(InsertName(x));
            }

            /// <summary>
            /// Shared instance; the class has no fields, so one object serves every caller.
            /// </summary>
            internal static readonly StringToQNameConverter QNameInstance = new StringToQNameConverter();
        }

        /// <summary>
        /// Wraps an existing QName as a BoolExpr variable through BoolExpr.NewBoolVar; the QName is
        /// passed in unchanged.
        /// </summary>
        [Serializable]
        internal sealed class QNameToBoolVarConverter : FSharpFunc<QName, BoolExpr>
        {
            internal QNameToBoolVarConverter()
            {
            }

            public override BoolExpr Invoke(QName item)
            {
                return BoolExpr.NewBoolVar(item);
            }

            internal static readonly QNameToBoolVarConverter BoolVarInstance = new QNameToBoolVarConverter();
        }

        /// <summary>
        /// Performs the same NewBoolVar construction as QNameToBoolVarConverter and has its own
        /// shared instance.
        /// </summary>
        [Serializable]
        internal sealed class QNameToBoolVarAltConverter : FSharpFunc<QName, BoolExpr>
        {
            internal QNameToBoolVarAltConverter()
            {
            }

            public override BoolExpr Invoke(QName item)
            {
                return BoolExpr.NewBoolVar(item);
            }

            internal static readonly QNameToBoolVarAltConverter BoolVarAltInstance = new QNameToBoolVarAltConverter();
        }

        /// <summary>
        /// Wraps any BoolExpr in BoolExpr.NewBoolNext, so applying it twice nests the case twice
        /// rather than leaving the value the same.
        /// </summary>
        [Serializable]
        internal sealed class BoolExprToNextConverter : FSharpFunc<BoolExpr, BoolExpr>
        {
            internal BoolExprToNextConverter()
            {
            }

            public override BoolExpr Invoke(BoolExpr item)
            {
                return BoolExpr.NewBoolNext(item);
            }

            internal static readonly BoolExprToNextConverter BoolNextInstance = new BoolExprToNextConverter();
        }

        /// <summary>
        /// Formats a pair whose second part is optional. With (3, Some "b") it returns "3/b"; with
        /// (3, None) it returns "3" and no slash, because the first element is formatted before the
        /// option is checked.
        /// </summary>
        [Serializable]
        internal sealed class OptionPairFormatter<TFirst, TSecond> : FSharpFunc<Tuple<TFirst, FSharpOption<TSecond>>, string>
        {
            internal OptionPairFormatter()
            {
            }

            public override string Invoke(Tuple<TFirst, FSharpOption<TSecond>> pair)
            {
                TFirst first = pair.Item1;
                FSharpOption<TSecond> second = pair.Item2;
                string firstText = ElementFormatter<TFirst>.GenericValueInstance.Invoke(first);
                // F# represents None as null, so this null test is the None case; the cast to
                // object makes it a plain reference comparison.
                if ((object)second == null)
                {
                    return firstText;
                }
                string secondText = ElementFormatter<TSecond>.GenericValueInstance.Invoke(second.Value);
                // Both parts go through ElementFormatter, so numeric values on either side use
                // invariant-culture text.
                return string.Concat(firstText, "/", secondText);
            }

            /// <summary>
            /// Being a static field of a generic class, there is one such instance per pair of type
            /// arguments.
            /// </summary>
            internal static readonly OptionPairFormatter<TFirst, TSecond> OptionPairInstance = new OptionPairFormatter<TFirst, TSecond>();
        }

        /// <summary>
        /// Returns the int that InsertName gives for the string, for use wherever an F# function
        /// from string to int is needed.
        /// </summary>
        [Serializable]
        internal sealed class StringToNameIndexConverter : FSharpFunc<string, int>
        {
            internal StringToNameIndexConverter()
            {
            }

            public override int Invoke(string s)
            {
                return InsertName(s);
            }

            internal static readonly StringToNameIndexConverter NameIndexInstance = new StringToNameIndexConverter();
        }

        /// <summary>
        /// Reverse direction of StringToNameIndexConverter, returning NameOfIndex for the given
        /// int.
        /// </summary>
        [Serializable]
        internal sealed class NameIndexToStringConverter : FSharpFunc<int, string>
        {
            internal NameIndexToStringConverter()
            {
            }

            public override string Invoke(int j)
            {
                return NameOfIndex(j);
            }

            internal static readonly NameIndexToStringConverter IndexNameInstance = new NameIndexToStringConverter();
        }

        [Serializable]
        internal sealed partial class BoolExprToStringConverter : FSharpFunc<BoolExpr, string>
        {
            internal BoolExprToStringConverter()
            {
            }

            /// <summary>
            /// Single shared instance.
            /// </summary>
            internal static readonly BoolExprToStringConverter BoolExprStringInstance = new BoolExprToStringConverter();
        }

        [Serializable]
        internal sealed partial class StateMapFormatter : FSharpFunc<int, string>
        {
            /// <summary>
            /// Stores the list reference given to the constructor; the list and its maps are F#
            /// immutable collections, so later formatting sees the same states that were passed in.
            /// </summary>
            public FSharpList<FSharpMap<BoolExpr, bool>> stMap;

            internal StateMapFormatter(FSharpList<FSharpMap<BoolExpr, bool>> stMap)
            {
                this.stMap = stMap;
            }
        }

        /// <summary>
        /// Turns any value into text with fixed rules: IFormattable values use invariant culture,
        /// null gives an empty string, anything else uses ToString; it never returns null.
        /// </summary>
        [Serializable]
        internal sealed class ElementFormatter<T> : FSharpFunc<T, string>
        {
            internal ElementFormatter()
            {
            }

            public override string Invoke(T value)
            {
                object boxed = value;
                // Checked before null because a null reference never matches the pattern; this
                // branch makes 1.5 format as "1.5" even under a culture whose decimal separator is
                // a comma.
                if (boxed is IFormattable formattable)
                {
                    // The null-coalescing guards against a ToString override that returns null.
                    return formattable.ToString(null, CultureInfo.InvariantCulture) ?? "";
                }
                // Null includes an F# None or a null reference type, both shown as empty text.
                if (boxed == null)
                {
                    return "";
                }
                return value.ToString() ?? "";
            }

            internal static readonly ElementFormatter<T> GenericValueInstance = new ElementFormatter<T>();
        }

        /// <summary>
        /// Wraps the text from RandomGenerator.FormatSet in braces, so the braces are always
        /// present around whatever FormatSet returns.
        /// </summary>
        [Serializable]
        internal sealed class SetFormatter2<T> : FSharpFunc<FSharpSet<T>, string>
        {
            internal SetFormatter2()
            {
            }

            public override string Invoke(FSharpSet<T> s)
            {
                return "{" + RandomGenerator.FormatSet<T>(s) + "}";
            }

            internal static readonly SetFormatter2<T> SetInstance = new SetFormatter2<T>();
        }

        /// <summary>
        /// Formats a pair of sets as "{" + first + "}\l {" + second + "}", with each set's contents
        /// coming from RandomGenerator.FormatSet.
        /// </summary>
        [Serializable]
        internal sealed class SetPairFormatter<TFirst, TSecond> : FSharpFunc<Tuple<FSharpSet<TFirst>, FSharpSet<TSecond>>, string>
        {
            internal SetPairFormatter()
            {
            }

            public override string Invoke(Tuple<FSharpSet<TFirst>, FSharpSet<TSecond>> pair)
            {
                FSharpSet<TFirst> first = pair.Item1;
                FSharpSet<TSecond> second = pair.Item2;
                // The C# literal "}\\l {" yields a closing brace, a backslash, the letter l, a
                // space and an opening brace between the two sets.
                return string.Concat(new string[] { "{", RandomGenerator.FormatSet<TFirst>(first), "}\\l {", RandomGenerator.FormatSet<TSecond>(second), "}" });
            }

            internal static readonly SetPairFormatter<TFirst, TSecond> SetPairInstance = new SetPairFormatter<TFirst, TSecond>();
        }

        /// <summary>
        /// String stage returned by IntCurryPasser.
        /// </summary>
        [Serializable]
        internal sealed class StringActionPasserTwo : FSharpFunc<string, Unit>
        {
            public FSharpFunc<string, Unit> WrappedFunc;

            internal StringActionPasserTwo(FSharpFunc<string, Unit> wrappedFunc)
            {
                WrappedFunc = wrappedFunc;
            }

            public override Unit Invoke(string text)
            {
                return WrappedFunc.Invoke(text);
            }
        }

        /// <summary>
        /// Int-then-string curried forwarder that wraps its second stage in StringActionPasserTwo,
        /// matching IntCurryBinder's apply-then-wrap steps.
        /// </summary>
        [Serializable]
        internal sealed class IntCurryPasser : FSharpFunc<int, FSharpFunc<string, Unit>>
        {
            public FSharpFunc<int, FSharpFunc<string, Unit>> WrappedFunc;

            internal IntCurryPasser(FSharpFunc<int, FSharpFunc<string, Unit>> wrappedFunc)
            {
                WrappedFunc = wrappedFunc;
            }

            public override FSharpFunc<string, Unit> Invoke(int number)
            {
                FSharpFunc<string, Unit> next = WrappedFunc.Invoke(number);
                return new StringActionPasserTwo(next);
            }
        }
    }
}
