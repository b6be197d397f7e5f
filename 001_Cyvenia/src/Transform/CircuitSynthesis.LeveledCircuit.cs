/*
 * Holds LeveledCircuit, an F# record-style type with a name, input and output expressions grouped
 * level by level, and per level a set of gates paired with their argument expressions, plus its
 * ordering, structural hashing and printing. Beside it sit small F# function classes that each
 * hold a curried function and, on Invoke, apply one argument and wrap the partial result in the
 * next class of a fixed chain. Each chain ends in a class that returns a string, and every layer
 * passes values through unchanged. A caller passes a curried function to the outermost class of a
 * chain and must apply the arguments one at a time, in order, to reach the string.
 */
using static Cyvenia.Core.Expressions;
using Microsoft.FSharp.Collections;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Cyvenia.Transform
{
    public static partial class CircuitSynthesis
    {
        /// <summary>
        /// Curried two-string wrapper. Each Invoke applies the first string and hands the resulting
        /// one-string function to StringStringAdapter, so the second string reaches the wrapped
        /// function only through that adapter.
        /// </summary>
        [Serializable]
        internal sealed class LiftStringCurry : Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, string>>
        {
            /// <summary>
            /// Curried function applied again on every Invoke; no partial result is cached, so two
            /// calls with the same string run its first stage twice.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, string>> wrappedFunction;

            [System.Diagnostics.DebuggerNonUserCode]
            internal LiftStringCurry(Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, string>> wrappedFunction)
            {
                // Stored as given with no null check, so a null here shows up only as a
                // NullReferenceException on the first Invoke.
                this.wrappedFunction = wrappedFunction;
            }

            public override Microsoft.FSharp.Core.FSharpFunc<string, string> Invoke(string input)
            {
                // Applies only the first argument, so any work the wrapped function does in its
                // first stage happens here, before the second string is known.
                Microsoft.FSharp.Core.FSharpFunc<string, string> tupledArg = wrappedFunction.Invoke(input);
                return new StringStringAdapter(tupledArg);
            }
        }

        /// <summary>
        /// Final stage of the LiftStringCurryOuter chain: passes one string to the held function
        /// and returns its result.
        /// </summary>
        [Serializable]
        internal sealed class ApplyStringFunction : Microsoft.FSharp.Core.FSharpFunc<string, string>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Core.FSharpFunc<string, string> wrappedStringFunction;

            [System.Diagnostics.DebuggerNonUserCode]
            internal ApplyStringFunction(Microsoft.FSharp.Core.FSharpFunc<string, string> wrappedStringFunction)
            {
                this.wrappedStringFunction = wrappedStringFunction;
            }

            /// <summary>
            /// The result is not wrapped again, so the string returned is exactly what the held
            /// function produced, null included.
            /// </summary>
            public override string Invoke(string input)
            {
                return wrappedStringFunction.Invoke(input);
            }
        }

        /// <summary>
        /// Curried two-string wrapper whose partial results are ApplyStringFunction instances. For
        /// example, applying "x" and then "y" calls the wrapped function with "x", calls the
        /// returned function with "y", and yields that string.
        /// </summary>
        [Serializable]
        internal sealed class LiftStringCurryOuter : Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, string>>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, string>> wrappedCurriedFunction;

            [System.Diagnostics.DebuggerNonUserCode]
            internal LiftStringCurryOuter(Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, string>> wrappedCurriedFunction)
            {
                this.wrappedCurriedFunction = wrappedCurriedFunction;
            }

            public override Microsoft.FSharp.Core.FSharpFunc<string, string> Invoke(string input)
            {
                // A new ApplyStringFunction is allocated for each first-argument application, so
                // separate partial applications never share a wrapper object.
                Microsoft.FSharp.Core.FSharpFunc<string, string> tupledArg = wrappedCurriedFunction.Invoke(input);
                return new ApplyStringFunction(tupledArg);
            }
        }

        /// <summary>
        /// Forwards a string to the held function just as ApplyStringFunction does, but is the
        /// final stage that LiftStringCurryNested produces.
        /// </summary>
        [Serializable]
        internal sealed class ApplyStringFunctionOuter : Microsoft.FSharp.Core.FSharpFunc<string, string>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Core.FSharpFunc<string, string> wrappedStringFunctionOuter;

            [System.Diagnostics.DebuggerNonUserCode]
            internal ApplyStringFunctionOuter(Microsoft.FSharp.Core.FSharpFunc<string, string> wrappedStringFunctionOuter)
            {
                this.wrappedStringFunctionOuter = wrappedStringFunctionOuter;
            }

            public override string Invoke(string input)
            {
                return wrappedStringFunctionOuter.Invoke(input);
            }
        }

        /// <summary>
        /// Curried two-string wrapper whose partial results are ApplyStringFunctionOuter instances;
        /// otherwise it behaves like LiftStringCurryOuter.
        /// </summary>
        [Serializable]
        internal sealed class LiftStringCurryNested : Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, string>>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, string>> wrappedCurriedFunctionNested;

            [System.Diagnostics.DebuggerNonUserCode]
            internal LiftStringCurryNested(Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, string>> wrappedCurriedFunctionNested)
            {
                this.wrappedCurriedFunctionNested = wrappedCurriedFunctionNested;
            }

            public override Microsoft.FSharp.Core.FSharpFunc<string, string> Invoke(string input)
            {
                // The partial result comes from the wrapped function's own first stage and is
                // wrapped as it is.
                Microsoft.FSharp.Core.FSharpFunc<string, string> tupledArg = wrappedCurriedFunctionNested.Invoke(input);
                return new ApplyStringFunctionOuter(tupledArg);
            }
        }

        /// <summary>
        /// Final stage of the LiftTwoStringsToBoolExpr chain: takes the BoolExpr and returns the
        /// string the held function gives for it.
        /// </summary>
        [Serializable]
        internal sealed class ApplyBoolExprToString : Microsoft.FSharp.Core.FSharpFunc<BoolExpr, string>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Core.FSharpFunc<BoolExpr, string> wrappedBoolExprFunction;

            [System.Diagnostics.DebuggerNonUserCode]
            internal ApplyBoolExprToString(Microsoft.FSharp.Core.FSharpFunc<BoolExpr, string> wrappedBoolExprFunction)
            {
                this.wrappedBoolExprFunction = wrappedBoolExprFunction;
            }

            public override string Invoke(BoolExpr expr)
            {
                return wrappedBoolExprFunction.Invoke(expr);
            }
        }

        /// <summary>
        /// Middle stage of the string, string, BoolExpr chain: given the second string, it yields
        /// an ApplyBoolExprToString that waits for the BoolExpr.
        /// </summary>
        [Serializable]
        internal sealed class LiftStringToBoolExprFunc : Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<BoolExpr, string>>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<BoolExpr, string>> wrappedStringToBoolFunction;

            [System.Diagnostics.DebuggerNonUserCode]
            internal LiftStringToBoolExprFunc(Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<BoolExpr, string>> wrappedStringToBoolFunction)
            {
                this.wrappedStringToBoolFunction = wrappedStringToBoolFunction;
            }

            public override Microsoft.FSharp.Core.FSharpFunc<BoolExpr, string> Invoke(string input)
            {
                Microsoft.FSharp.Core.FSharpFunc<BoolExpr, string> tupledArg = wrappedStringToBoolFunction.Invoke(input);
                return new ApplyBoolExprToString(tupledArg);
            }
        }

        /// <summary>
        /// Entry point of a chain that takes two strings and then a BoolExpr. Applying s1, s2 and e
        /// in turn builds LiftStringToBoolExprFunc, then ApplyBoolExprToString, and finally returns
        /// wrapped(s1)(s2)(e). The wrapped function is called one stage at a time and never with
        /// all three arguments at once.
        /// </summary>
        [Serializable]
        internal sealed class LiftTwoStringsToBoolExpr : Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<BoolExpr, string>>>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<BoolExpr, string>>> wrappedTwoStringFunction;

            [System.Diagnostics.DebuggerNonUserCode]
            internal LiftTwoStringsToBoolExpr(Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<BoolExpr, string>>> wrappedTwoStringFunction)
            {
                this.wrappedTwoStringFunction = wrappedTwoStringFunction;
            }

            public override Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<BoolExpr, string>> Invoke(string input)
            {
                // partial is the wrapped function already given the first string; it still needs
                // the second string and the BoolExpr.
                Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<BoolExpr, string>> partial = wrappedTwoStringFunction.Invoke(input);
                return new LiftStringToBoolExprFunc(partial);
            }
        }

        /// <summary>
        /// Final stage of the four-BoolExpr chain: applies the last BoolExpr and returns the
        /// resulting string.
        /// </summary>
        [Serializable]
        internal sealed class ApplyBoolExprFunction : Microsoft.FSharp.Core.FSharpFunc<BoolExpr, string>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Core.FSharpFunc<BoolExpr, string> wrappedBoolExprFunctionAlt;

            [System.Diagnostics.DebuggerNonUserCode]
            internal ApplyBoolExprFunction(Microsoft.FSharp.Core.FSharpFunc<BoolExpr, string> wrappedBoolExprFunctionAlt)
            {
                this.wrappedBoolExprFunctionAlt = wrappedBoolExprFunctionAlt;
            }

            public override string Invoke(BoolExpr expr)
            {
                return wrappedBoolExprFunctionAlt.Invoke(expr);
            }
        }

        /// <summary>
        /// Takes the third BoolExpr of the four-argument chain and returns an ApplyBoolExprFunction
        /// that waits for the fourth.
        /// </summary>
        [Serializable]
        internal sealed class LiftBoolExprPairToString : Microsoft.FSharp.Core.FSharpFunc<BoolExpr, Microsoft.FSharp.Core.FSharpFunc<BoolExpr, string>>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Core.FSharpFunc<BoolExpr, Microsoft.FSharp.Core.FSharpFunc<BoolExpr, string>> wrappedBoolExprPairFunction;

            [System.Diagnostics.DebuggerNonUserCode]
            internal LiftBoolExprPairToString(Microsoft.FSharp.Core.FSharpFunc<BoolExpr, Microsoft.FSharp.Core.FSharpFunc<BoolExpr, string>> wrappedBoolExprPairFunction)
            {
                this.wrappedBoolExprPairFunction = wrappedBoolExprPairFunction;
            }

            public override Microsoft.FSharp.Core.FSharpFunc<BoolExpr, string> Invoke(BoolExpr expr)
            {
                Microsoft.FSharp.Core.FSharpFunc<BoolExpr, string> tupledArg = wrappedBoolExprPairFunction.Invoke(expr);
                return new ApplyBoolExprFunction(tupledArg);
            }
        }

        /// <summary>
        /// Takes the second BoolExpr of the four-argument chain and steps down to
        /// LiftBoolExprPairToString.
        /// </summary>
        [Serializable]
        internal sealed class LiftBoolExprTripleFunc : Microsoft.FSharp.Core.FSharpFunc<BoolExpr, Microsoft.FSharp.Core.FSharpFunc<BoolExpr, Microsoft.FSharp.Core.FSharpFunc<BoolExpr, string>>>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Core.FSharpFunc<BoolExpr, Microsoft.FSharp.Core.FSharpFunc<BoolExpr, Microsoft.FSharp.Core.FSharpFunc<BoolExpr, string>>> wrappedBoolExprTripleFunction;

            [System.Diagnostics.DebuggerNonUserCode]
            internal LiftBoolExprTripleFunc(Microsoft.FSharp.Core.FSharpFunc<BoolExpr, Microsoft.FSharp.Core.FSharpFunc<BoolExpr, Microsoft.FSharp.Core.FSharpFunc<BoolExpr, string>>> wrappedBoolExprTripleFunction)
            {
                this.wrappedBoolExprTripleFunction = wrappedBoolExprTripleFunction;
            }

            public override Microsoft.FSharp.Core.FSharpFunc<BoolExpr, Microsoft.FSharp.Core.FSharpFunc<BoolExpr, string>> Invoke(BoolExpr expr)
            {
                Microsoft.FSharp.Core.FSharpFunc<BoolExpr, Microsoft.FSharp.Core.FSharpFunc<BoolExpr, string>> tupledArg = wrappedBoolExprTripleFunction.Invoke(expr);
                return new LiftBoolExprPairToString(tupledArg);
            }
        }

        /// <summary>
        /// Entry point of a chain that takes four BoolExpr values and returns a string. Each Invoke
        /// consumes one argument, stepping from Quad to Triple to Pair to ApplyBoolExprFunction, so
        /// four calls in order are needed before a string appears; stopping early leaves a function
        /// value, not a result.
        /// </summary>
        [Serializable]
        internal sealed class LiftBoolExprQuadFunc : Microsoft.FSharp.Core.FSharpFunc<BoolExpr, Microsoft.FSharp.Core.FSharpFunc<BoolExpr, Microsoft.FSharp.Core.FSharpFunc<BoolExpr, Microsoft.FSharp.Core.FSharpFunc<BoolExpr, string>>>>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Core.FSharpFunc<BoolExpr, Microsoft.FSharp.Core.FSharpFunc<BoolExpr, Microsoft.FSharp.Core.FSharpFunc<BoolExpr, Microsoft.FSharp.Core.FSharpFunc<BoolExpr, string>>>> wrappedBoolExprQuadFunction;

            [System.Diagnostics.DebuggerNonUserCode]
            internal LiftBoolExprQuadFunc(Microsoft.FSharp.Core.FSharpFunc<BoolExpr, Microsoft.FSharp.Core.FSharpFunc<BoolExpr, Microsoft.FSharp.Core.FSharpFunc<BoolExpr, Microsoft.FSharp.Core.FSharpFunc<BoolExpr, string>>>> wrappedBoolExprQuadFunction)
            {
                this.wrappedBoolExprQuadFunction = wrappedBoolExprQuadFunction;
            }

            public override Microsoft.FSharp.Core.FSharpFunc<BoolExpr, Microsoft.FSharp.Core.FSharpFunc<BoolExpr, Microsoft.FSharp.Core.FSharpFunc<BoolExpr, string>>> Invoke(BoolExpr expr)
            {
                // Applies only the first BoolExpr; the other three are still to come through the
                // returned wrapper.
                Microsoft.FSharp.Core.FSharpFunc<BoolExpr, Microsoft.FSharp.Core.FSharpFunc<BoolExpr, Microsoft.FSharp.Core.FSharpFunc<BoolExpr, string>>> tupledArg = wrappedBoolExprQuadFunction.Invoke(expr);
                return new LiftBoolExprTripleFunc(tupledArg);
            }
        }

        /// <summary>
        /// Final stage of the LiftBoolExprToStringCurry chain: applies the second string and
        /// returns the result.
        /// </summary>
        [Serializable]
        internal sealed class ApplyStringFunctionThird : Microsoft.FSharp.Core.FSharpFunc<string, string>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Core.FSharpFunc<string, string> wrappedStringFunctionThird;

            [System.Diagnostics.DebuggerNonUserCode]
            internal ApplyStringFunctionThird(Microsoft.FSharp.Core.FSharpFunc<string, string> wrappedStringFunctionThird)
            {
                this.wrappedStringFunctionThird = wrappedStringFunctionThird;
            }

            public override string Invoke(string input)
            {
                return wrappedStringFunctionThird.Invoke(input);
            }
        }

        /// <summary>
        /// Middle stage of the BoolExpr, string, string chain: applies the first string and yields
        /// ApplyStringFunctionThird.
        /// </summary>
        [Serializable]
        internal sealed class LiftStringCurryThird : Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, string>>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, string>> wrappedStringCurriedFunction;

            [System.Diagnostics.DebuggerNonUserCode]
            internal LiftStringCurryThird(Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, string>> wrappedStringCurriedFunction)
            {
                this.wrappedStringCurriedFunction = wrappedStringCurriedFunction;
            }

            public override Microsoft.FSharp.Core.FSharpFunc<string, string> Invoke(string input)
            {
                Microsoft.FSharp.Core.FSharpFunc<string, string> tupledArg = wrappedStringCurriedFunction.Invoke(input);
                return new ApplyStringFunctionThird(tupledArg);
            }
        }

        /// <summary>
        /// Entry point of a chain that takes a BoolExpr, then two strings. For example, Invoke(e)
        /// gives a LiftStringCurryThird, Invoke("a") on that gives an ApplyStringFunctionThird, and
        /// Invoke("b") returns wrapped(e)("a")("b").
        /// </summary>
        [Serializable]
        internal sealed class LiftBoolExprToStringCurry : Microsoft.FSharp.Core.FSharpFunc<BoolExpr, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, string>>>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Core.FSharpFunc<BoolExpr, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, string>>> wrappedBoolExprCurriedFunction;

            [System.Diagnostics.DebuggerNonUserCode]
            internal LiftBoolExprToStringCurry(Microsoft.FSharp.Core.FSharpFunc<BoolExpr, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, string>>> wrappedBoolExprCurriedFunction)
            {
                this.wrappedBoolExprCurriedFunction = wrappedBoolExprCurriedFunction;
            }

            public override Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, string>> Invoke(BoolExpr expr)
            {
                Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, string>> tupledArg = wrappedBoolExprCurriedFunction.Invoke(expr);
                // The BoolExpr is already bound inside tupledArg, so later stages only ever see
                // strings.
                return new LiftStringCurryThird(tupledArg);
            }
        }

        /// <summary>
        /// Final stage of the LiftBoolExprCurryAlt chain; it forwards one string and returns the
        /// held function's string.
        /// </summary>
        [Serializable]
        internal sealed class ApplyStringFunctionFourth : Microsoft.FSharp.Core.FSharpFunc<string, string>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Core.FSharpFunc<string, string> wrappedStringFunctionFourth;

            [System.Diagnostics.DebuggerNonUserCode]
            internal ApplyStringFunctionFourth(Microsoft.FSharp.Core.FSharpFunc<string, string> wrappedStringFunctionFourth)
            {
                this.wrappedStringFunctionFourth = wrappedStringFunctionFourth;
            }

            public override string Invoke(string input)
            {
                return wrappedStringFunctionFourth.Invoke(input);
            }
        }

        /// <summary>
        /// Middle stage of the LiftBoolExprCurryAlt chain: applies the first string and yields
        /// ApplyStringFunctionFourth.
        /// </summary>
        [Serializable]
        internal sealed class LiftStringCurryFourth : Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, string>>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, string>> wrappedStringCurriedFunctionAlt;

            [System.Diagnostics.DebuggerNonUserCode]
            internal LiftStringCurryFourth(Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, string>> wrappedStringCurriedFunctionAlt)
            {
                this.wrappedStringCurriedFunctionAlt = wrappedStringCurriedFunctionAlt;
            }

            public override Microsoft.FSharp.Core.FSharpFunc<string, string> Invoke(string input)
            {
                Microsoft.FSharp.Core.FSharpFunc<string, string> tupledArg = wrappedStringCurriedFunctionAlt.Invoke(input);
                return new ApplyStringFunctionFourth(tupledArg);
            }
        }

        /// <summary>
        /// Entry point of a second chain of the same BoolExpr, string, string shape, built from its
        /// own Fourth classes rather than the Third ones.
        /// </summary>
        [Serializable]
        internal sealed class LiftBoolExprCurryAlt : Microsoft.FSharp.Core.FSharpFunc<BoolExpr, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, string>>>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Core.FSharpFunc<BoolExpr, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, string>>> wrappedBoolExprCurriedFunctionAlt;

            [System.Diagnostics.DebuggerNonUserCode]
            internal LiftBoolExprCurryAlt(Microsoft.FSharp.Core.FSharpFunc<BoolExpr, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, string>>> wrappedBoolExprCurriedFunctionAlt)
            {
                this.wrappedBoolExprCurriedFunctionAlt = wrappedBoolExprCurriedFunctionAlt;
            }

            public override Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, string>> Invoke(BoolExpr expr)
            {
                Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, string>> tupledArg = wrappedBoolExprCurriedFunctionAlt.Invoke(expr);
                return new LiftStringCurryFourth(tupledArg);
            }
        }

        [Serializable]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
        public sealed partial class LeveledCircuit : IEquatable<LeveledCircuit>, IStructuralEquatable, IComparable<LeveledCircuit>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// Backing field for name; it is the first ordering key, compared ordinally, and the
            /// last value mixed into the hash.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal string Label;

            /// <summary>
            /// Backing field for inputs, an outer list of levels, each an inner list of
            /// expressions; it is the second ordering key.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal FSharpList<FSharpList<BoolExpr>> InputLevels;

            /// <summary>
            /// Backing field for outputs, shaped like InputLevels; it is the third ordering key.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal FSharpList<FSharpList<BoolExpr>> OutputLevels;

            /// <summary>
            /// One set per level of (gate, argument expressions) pairs. Being an F# set, a level
            /// holds no duplicate pair and enumerates its pairs in sorted order. It is the last
            /// ordering key and the first value mixed into the hash.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal FSharpList<Microsoft.FSharp.Collections.FSharpSet<Tuple<CircuitGate, FSharpList<BoolExpr>>>> LevelGates;

            /// <summary>
            /// The CompilationMapping index gives the field's position in the record: 0 to 3 for
            /// name, inputs, outputs and levels, which is also the constructor parameter order.
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
            public string name
            {
                [System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return Label;
                }
            }

            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
            public FSharpList<FSharpList<BoolExpr>> inputs
            {
                [System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return InputLevels;
                }
            }

            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
            public FSharpList<FSharpList<BoolExpr>> outputs
            {
                [System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return OutputLevels;
                }
            }

            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
            public FSharpList<FSharpSet<Tuple<CircuitGate, FSharpList<BoolExpr>>>> levels
            {
                [System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return LevelGates;
                }
            }

            /// <summary>
            /// DynamicDependency keeps this type's fields and properties when the app is trimmed,
            /// so reflection-based printing such as the %+A in ToString can still read them.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(LeveledCircuit))]
            public LeveledCircuit(string name, FSharpList<FSharpList<BoolExpr>> inputs, FSharpList<FSharpList<BoolExpr>> outputs, FSharpList<FSharpSet<Tuple<CircuitGate, FSharpList<BoolExpr>>>> levels)
            {
                // Arguments are stored as given, without null checks or copies. F# lists and sets
                // are immutable, so a list shared with the caller cannot change under the record
                // later.
                Label = name;
                InputLevels = inputs;
                OutputLevels = outputs;
                LevelGates = levels;
            }

            public override string ToString()
            {
                // Formats the whole record with F# structured %+A printing, so the output includes
                // every level and gate, and its size grows with the circuit.
                return Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<Microsoft.FSharp.Core.FSharpFunc<LeveledCircuit, string>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<LeveledCircuit, string>, Microsoft.FSharp.Core.Unit, string, string, LeveledCircuit>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Typed comparison used by IComparable&lt;LeveledCircuit&gt;.
            /// </summary>
            public int CompareTo(LeveledCircuit obj)
            {
                if (this != null)
                {
                    // Delegates to CompareLeveledCircuits with a null comparer. What that does is defined outside
                    // this type.
                    return CompareLeveledCircuits(this, obj, null);
                }

                // Reached only when the receiver is null: a null sorts before any non-null
                // circuit, and two nulls compare equal.
                if (obj != null)
                {
                    return -1;
                }

                return 0;
            }

            public int CompareTo(object obj)
            {
                // The cast throws InvalidCastException for an object of another type; a null
                // argument casts to null and takes the null branches of the typed overload.
                return CompareTo((LeveledCircuit)obj);
            }

            public int CompareTo(object obj, System.Collections.IComparer comp)
            {
                // Structural comparison with a caller-supplied comparer. Keys are compared in
                // field order, Label, InputLevels, OutputLevels, LevelGates, and the first nonzero
                // result is returned.
                LeveledCircuit leveledCircuit = (LeveledCircuit)obj;
                if (this != null)
                {
                    // A null obj falls through to return 1, so any circuit sorts after null.
                    if ((LeveledCircuit)obj != null)
                    {
                        // Ordinal comparison of UTF-16 code units, ignoring culture: "B" sorts
                        // before "a" because 66 is less than 97. The result can be any negative or
                        // positive value, not just -1 or 1, so callers should test only its sign.
                        int num = string.CompareOrdinal(Label, leveledCircuit.Label);
                        if (num < 0)
                        {
                            return num;
                        }

                        if (num > 0)
                        {
                            return num;
                        }

                        // F# list comparison is lexicographic: levels are compared pairwise, a
                        // shorter list that is a prefix of the other sorts first, and comp is
                        // passed down to the BoolExpr elements.
                        int num2 = InputLevels.CompareTo(leveledCircuit.InputLevels, comp);
                        if (num2 < 0)
                        {
                            return num2;
                        }

                        if (num2 > 0)
                        {
                            return num2;
                        }

                        // Reached only when names and inputs both tie.
                        FSharpList<FSharpList<BoolExpr>> fSharpList = OutputLevels;
                        FSharpList<FSharpList<BoolExpr>> fSharpList2 = leveledCircuit.OutputLevels;
                        int num3 = fSharpList.CompareTo(fSharpList2, comp);
                        if (num3 < 0)
                        {
                            return num3;
                        }

                        if (num3 > 0)
                        {
                            return num3;
                        }

                        FSharpList<FSharpSet<Tuple<CircuitGate, FSharpList<BoolExpr>>>> fSharpList3 = LevelGates;
                        FSharpList<Microsoft.FSharp.Collections.FSharpSet<Tuple<CircuitGate, FSharpList<BoolExpr>>>> fSharpList4 = leveledCircuit.LevelGates;
                        // The final key's result is returned as it is, so the two circuits compare
                        // equal only if all four fields tie.
                        return fSharpList3.CompareTo(fSharpList4, comp);
                    }

                    return 1;
                }

                // Receiver is null here; the same null ordering as the typed CompareTo applies.
                if ((LeveledCircuit)obj != null)
                {
                    return -1;
                }

                return 0;
            }

            /// <summary>
            /// Structural hash that mixes the four fields in reverse field order: LevelGates,
            /// OutputLevels, InputLevels, then Label.
            /// </summary>
            public int GetHashCode(System.Collections.IEqualityComparer comp)
            {
                if (this != null)
                {
                    int num = 0;
                    // Each step computes num = -1640531527 + (h + (num << 6) + (num >> 2)). With
                    // num starting at 0, both shifts are 0, so the first step gives -1640531527 +
                    // hash(LevelGates). Reordering the steps changes every hash value.
                    num = -1640531527 + (LevelGates.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (OutputLevels.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (InputLevels.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                    // Label is mixed in last, with the same constant and the same shift pattern as
                    // the list fields.
                    int num2 = -1640531527;
                    string? obj = Label;
                    int hashCode;
                    // A null Label adds 0 instead of throwing.
                    if (obj != null)
                    {
                        // Label uses the string's own hash, not comp, so a custom comparer changes
                        // only the hashes of the list and set fields.
                        hashCode = ((object)obj).GetHashCode();
                    }
                    else
                    {
                        hashCode = 0;
                    }

                    // Mixes the label hash into the value built from the three collections; this
                    // sum is the final hash.
                    num = num2 + (hashCode + ((num << 6) + (num >> 2)));
                    return num;
                }

                // Reached only with a null receiver, which hashes to 0.
                return 0;
            }

            public override sealed int GetHashCode()
            {
                // Uses the F# generic equality comparer, so lists, sets and their BoolExpr and
                // CircuitGate contents are hashed structurally, not by reference.
                return GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
            }
        }
    }
}
