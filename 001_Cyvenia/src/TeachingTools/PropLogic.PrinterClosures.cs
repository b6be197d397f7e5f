/*
 * Adapts curried two-argument F# functions, and a few fixed operations on propositional
 * expressions, into FSharpFunc objects that F# collection and printing functions can take as
 * arguments. Each curry wrapper holds an inner function, applies it to the first argument at once,
 * and wraps the resulting one-argument function in a forwarder that passes the second argument
 * straight through. The stateless adapters each keep one shared static instance, created on first
 * use of the type and reused by every caller. Beyond the inner function held by each wrapper, no
 * state is kept between calls, so one wrapper can serve any number of applications.
 */
using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using BoolExpr = Cyvenia.Core.Expressions.BoolExpr;
using QName = Cyvenia.Core.Names.QName;
using QType = Cyvenia.Core.Types.QType;

namespace Cyvenia.TeachingTools
{
    public static partial class PropLogic
    {
        /// <summary>
        /// Wraps a curried int-then-string action; applying it to an int gives a
        /// StringUnitForwarder that takes the string and runs the action.
        /// </summary>
        [Serializable]
        internal sealed class IntStringUnitCurry : FSharpFunc<int, FSharpFunc<string, Unit>>
        {
            /// <summary>
            /// Set once by the constructor and only read afterwards. A null here surfaces as a
            /// NullReferenceException on the first Invoke, not at construction. The attribute only
            /// hides the field from debugger variable windows.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<string, Unit>> InnerFunc;

            /// <summary>
            /// The debugger steps over this constructor under Just My Code; it only stores the
            /// function it receives.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode]
            internal IntStringUnitCurry(FSharpFunc<int, FSharpFunc<string, Unit>> innerFunc)
            {
                this.InnerFunc = innerFunc;
            }

            /// <summary>
            /// Supplies the first argument. For a wrapped f, Invoke(3) evaluates f(3) now, so any
            /// work f does on its first argument happens here rather than when the string arrives.
            /// </summary>
            public override FSharpFunc<string, Unit> Invoke(int arg)
            {
                FSharpFunc<string, Unit> inner = InnerFunc.Invoke(arg);
                // Wrapping the partial result keeps the second step an FSharpFunc object of a
                // known type; Invoke("x") on it then completes f(3)("x") and returns Unit.
                return new StringUnitForwarder(inner);
            }
        }

        /// <summary>
        /// Single-argument int action that returns whatever the held function returns, adding no
        /// behaviour of its own; IntIntUnitCurry produces it as its second stage.
        /// </summary>
        [Serializable]
        internal sealed class IntUnitForwarder : FSharpFunc<int, Unit>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<int, Unit> InnerFunc;

            [System.Diagnostics.DebuggerNonUserCode]
            internal IntUnitForwarder(FSharpFunc<int, Unit> innerFunc)
            {
                this.InnerFunc = innerFunc;
            }

            /// <summary>
            /// Unit is returned unchanged, so any exception from the held function propagates to
            /// the caller.
            /// </summary>
            public override Unit Invoke(int arg)
            {
                return InnerFunc.Invoke(arg);
            }
        }

        /// <summary>
        /// Curried int-then-int action: Invoke(a) runs the held function on a, and the returned
        /// IntUnitForwarder takes b to finish the call.
        /// </summary>
        [Serializable]
        internal sealed class IntIntUnitCurry : FSharpFunc<int, FSharpFunc<int, Unit>>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<int, Unit>> InnerFunc;

            [System.Diagnostics.DebuggerNonUserCode]
            internal IntIntUnitCurry(FSharpFunc<int, FSharpFunc<int, Unit>> innerFunc)
            {
                this.InnerFunc = innerFunc;
            }

            public override FSharpFunc<int, Unit> Invoke(int arg)
            {
                // The first integer is consumed here; each later call on the returned forwarder
                // reuses this same partial result instead of reapplying a.
                FSharpFunc<int, Unit> inner = InnerFunc.Invoke(arg);
                return new IntUnitForwarder(inner);
            }
        }

        /// <summary>
        /// Behaves exactly like IntUnitForwarder, but is the type produced by IntIntUnitCurryAlt.
        /// </summary>
        [Serializable]
        internal sealed class IntUnitForwarderAlt : FSharpFunc<int, Unit>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<int, Unit> InnerFunc;

            [System.Diagnostics.DebuggerNonUserCode]
            internal IntUnitForwarderAlt(FSharpFunc<int, Unit> innerFunc)
            {
                this.InnerFunc = innerFunc;
            }

            public override Unit Invoke(int arg)
            {
                return InnerFunc.Invoke(arg);
            }
        }

        /// <summary>
        /// Same two-stage int-then-int application as IntIntUnitCurry, differing only in that its
        /// second stage is an IntUnitForwarderAlt.
        /// </summary>
        [Serializable]
        internal sealed class IntIntUnitCurryAlt : FSharpFunc<int, FSharpFunc<int, Unit>>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<int, Unit>> InnerFunc;

            [System.Diagnostics.DebuggerNonUserCode]
            internal IntIntUnitCurryAlt(FSharpFunc<int, FSharpFunc<int, Unit>> innerFunc)
            {
                this.InnerFunc = innerFunc;
            }

            public override FSharpFunc<int, Unit> Invoke(int arg)
            {
                // Applying the first integer here means a wrapped function that fails on some
                // first value fails at this call, before any second integer is supplied.
                FSharpFunc<int, Unit> inner = InnerFunc.Invoke(arg);
                return new IntUnitForwarderAlt(inner);
            }
        }

        /// <summary>
        /// One-argument string action passing its string to the held function; both
        /// IntStringUnitCurry and IntStringUnitCurryAlt produce this type for their second stage.
        /// </summary>
        [Serializable]
        internal sealed class StringUnitForwarder : FSharpFunc<string, Unit>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<string, Unit> InnerFunc;

            [System.Diagnostics.DebuggerNonUserCode]
            internal StringUnitForwarder(FSharpFunc<string, Unit> innerFunc)
            {
                this.InnerFunc = innerFunc;
            }

            public override Unit Invoke(string arg)
            {
                return InnerFunc.Invoke(arg);
            }
        }

        /// <summary>
        /// Curried int-then-string action identical in effect to IntStringUnitCurry; it produces
        /// the same StringUnitForwarder type for its second stage.
        /// </summary>
        [Serializable]
        internal sealed class IntStringUnitCurryAlt : FSharpFunc<int, FSharpFunc<string, Unit>>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<string, Unit>> InnerFunc;

            [System.Diagnostics.DebuggerNonUserCode]
            internal IntStringUnitCurryAlt(FSharpFunc<int, FSharpFunc<string, Unit>> innerFunc)
            {
                this.InnerFunc = innerFunc;
            }

            public override FSharpFunc<string, Unit> Invoke(int arg)
            {
                FSharpFunc<string, Unit> inner = InnerFunc.Invoke(arg);
                return new StringUnitForwarder(inner);
            }
        }

        /// <summary>
        /// Int forwarder produced only by IntIntUnitCurrySecond; its Invoke returns the held
        /// function's result unchanged.
        /// </summary>
        [Serializable]
        internal sealed class IntUnitForwarderSecond : FSharpFunc<int, Unit>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<int, Unit> InnerFunc;

            [System.Diagnostics.DebuggerNonUserCode]
            internal IntUnitForwarderSecond(FSharpFunc<int, Unit> innerFunc)
            {
                this.InnerFunc = innerFunc;
            }

            public override Unit Invoke(int arg)
            {
                return InnerFunc.Invoke(arg);
            }
        }

        /// <summary>
        /// Curried int-then-int action whose second stage is an IntUnitForwarderSecond.
        /// </summary>
        [Serializable]
        internal sealed class IntIntUnitCurrySecond : FSharpFunc<int, FSharpFunc<int, Unit>>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<int, Unit>> InnerFunc;

            [System.Diagnostics.DebuggerNonUserCode]
            internal IntIntUnitCurrySecond(FSharpFunc<int, FSharpFunc<int, Unit>> innerFunc)
            {
                this.InnerFunc = innerFunc;
            }

            public override FSharpFunc<int, Unit> Invoke(int arg)
            {
                FSharpFunc<int, Unit> inner = InnerFunc.Invoke(arg);
                return new IntUnitForwarderSecond(inner);
            }
        }

        /// <summary>
        /// String forwarder produced by IntStringUnitCurrySecond.
        /// </summary>
        [Serializable]
        internal sealed class StringUnitForwarderAlt : FSharpFunc<string, Unit>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<string, Unit> InnerFunc;

            [System.Diagnostics.DebuggerNonUserCode]
            internal StringUnitForwarderAlt(FSharpFunc<string, Unit> innerFunc)
            {
                this.InnerFunc = innerFunc;
            }

            public override Unit Invoke(string arg)
            {
                return InnerFunc.Invoke(arg);
            }
        }

        /// <summary>
        /// Curried int-then-string action; Invoke(n) computes the partial function for n once and
        /// returns it wrapped in a StringUnitForwarderAlt.
        /// </summary>
        [Serializable]
        internal sealed class IntStringUnitCurrySecond : FSharpFunc<int, FSharpFunc<string, Unit>>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<string, Unit>> InnerFunc;

            [System.Diagnostics.DebuggerNonUserCode]
            internal IntStringUnitCurrySecond(FSharpFunc<int, FSharpFunc<string, Unit>> innerFunc)
            {
                this.InnerFunc = innerFunc;
            }

            public override FSharpFunc<string, Unit> Invoke(int arg)
            {
                FSharpFunc<string, Unit> inner = InnerFunc.Invoke(arg);
                return new StringUnitForwarderAlt(inner);
            }
        }

        /// <summary>
        /// String forwarder produced by IntStringUnitCurryThird.
        /// </summary>
        [Serializable]
        internal sealed class StringUnitForwarderSecond : FSharpFunc<string, Unit>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<string, Unit> InnerFunc;

            [System.Diagnostics.DebuggerNonUserCode]
            internal StringUnitForwarderSecond(FSharpFunc<string, Unit> innerFunc)
            {
                this.InnerFunc = innerFunc;
            }

            public override Unit Invoke(string arg)
            {
                return InnerFunc.Invoke(arg);
            }
        }

        /// <summary>
        /// Curried int-then-string action whose second stage is a StringUnitForwarderSecond.
        /// </summary>
        [Serializable]
        internal sealed class IntStringUnitCurryThird : FSharpFunc<int, FSharpFunc<string, Unit>>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<string, Unit>> InnerFunc;

            [System.Diagnostics.DebuggerNonUserCode]
            internal IntStringUnitCurryThird(FSharpFunc<int, FSharpFunc<string, Unit>> innerFunc)
            {
                this.InnerFunc = innerFunc;
            }

            public override FSharpFunc<string, Unit> Invoke(int arg)
            {
                FSharpFunc<string, Unit> inner = InnerFunc.Invoke(arg);
                return new StringUnitForwarderSecond(inner);
            }
        }

        /// <summary>
        /// String forwarder produced by StringStringUnitCurry.
        /// </summary>
        [Serializable]
        internal sealed class StringUnitForwarderThird : FSharpFunc<string, Unit>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<string, Unit> InnerFunc;

            [System.Diagnostics.DebuggerNonUserCode]
            internal StringUnitForwarderThird(FSharpFunc<string, Unit> innerFunc)
            {
                this.InnerFunc = innerFunc;
            }

            public override Unit Invoke(string arg)
            {
                return InnerFunc.Invoke(arg);
            }
        }

        /// <summary>
        /// Curried string-then-string action: Invoke(a) runs the held function on a, and the
        /// StringUnitForwarderThird it returns takes b to finish.
        /// </summary>
        [Serializable]
        internal sealed class StringStringUnitCurry : FSharpFunc<string, FSharpFunc<string, Unit>>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<string, FSharpFunc<string, Unit>> InnerFunc;

            [System.Diagnostics.DebuggerNonUserCode]
            internal StringStringUnitCurry(FSharpFunc<string, FSharpFunc<string, Unit>> innerFunc)
            {
                this.InnerFunc = innerFunc;
            }

            public override FSharpFunc<string, Unit> Invoke(string arg)
            {
                FSharpFunc<string, Unit> inner = InnerFunc.Invoke(arg);
                return new StringUnitForwarderThird(inner);
            }
        }

        /// <summary>
        /// Pairs each equation with the clauses EquationClauses builds from its two sides, keeping
        /// the original pair next to its result so later steps can still tell which equation each
        /// clause set came from.
        /// </summary>
        [Serializable]
        internal sealed class BoolExprPairExpander : FSharpFunc<Tuple<BoolExpr, BoolExpr>, Tuple<Tuple<BoolExpr, BoolExpr>, FSharpSet<FSharpSet<BoolExpr>>>>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal BoolExprPairExpander()
            {
            }

            public override Tuple<Tuple<BoolExpr, BoolExpr>, FSharpSet<FSharpSet<BoolExpr>>> Invoke(Tuple<BoolExpr, BoolExpr> eq)
            {
                // The input tuple is reused as the first element, not rebuilt. Item1 and Item2 go
                // to EquationClauses in that order, so swapping the two sides of an equation
                // changes the call it makes.
                return new Tuple<Tuple<BoolExpr, BoolExpr>, FSharpSet<FSharpSet<BoolExpr>>>(eq, EquationClauses(eq.Item1, eq.Item2));
            }

            /// <summary>
            /// Stateless, so this single instance serves every caller.
            /// </summary>
            internal static readonly BoolExprPairExpander PairExpanderInstance = new BoolExprPairExpander();
        }

        /// <summary>
        /// Turns a name paired with any second value into a boolean variable over that name; the
        /// second value is ignored, so pairs differing only in it give equal-looking variables.
        /// </summary>
        [Serializable]
        internal sealed class QNameToBoolVarMapper<T> : FSharpFunc<Tuple<QName, T>, BoolExpr>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal QNameToBoolVarMapper()
            {
            }

            public override BoolExpr Invoke(Tuple<QName, T> tupledArg)
            {
                // Only Item1 is read; BoolExpr.NewBoolVar builds the variable from the name alone.
                return BoolExpr.NewBoolVar(tupledArg.Item1);
            }

            /// <summary>
            /// Being a static field of a generic class, there is one instance for each type
            /// argument T, created when that closed type is first used.
            /// </summary>
            internal static readonly QNameToBoolVarMapper<T> BoolVarMapperInstance = new QNameToBoolVarMapper<T>();
        }

        /// <summary>
        /// Lets parsing of proposition text be passed wherever a string-to-BoolExpr function is
        /// expected; the parse itself, including how bad input is reported, is done by
        /// Compiler.ParsePropLogicExpr.
        /// </summary>
        [Serializable]
        internal sealed class StringToPropLogicParser : FSharpFunc<string, BoolExpr>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal StringToPropLogicParser()
            {
            }

            /// <summary>
            /// The string goes to the parser unchanged, with no trimming or null check here.
            /// </summary>
            public override BoolExpr Invoke(string s)
            {
                return Cyvenia.Quartz.Compiler.ParsePropLogicExpr(s);
            }

            internal static readonly StringToPropLogicParser ParserInstance = new StringToPropLogicParser();
        }

        /// <summary>
        /// Same parse as StringToPropLogicParser, held in its own type and instance.
        /// </summary>
        [Serializable]
        internal sealed class StringToPropLogicParserAlt : FSharpFunc<string, BoolExpr>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal StringToPropLogicParserAlt()
            {
            }

            public override BoolExpr Invoke(string s)
            {
                return Cyvenia.Quartz.Compiler.ParsePropLogicExpr(s);
            }

            internal static readonly StringToPropLogicParserAlt ParserInstanceAlt = new StringToPropLogicParserAlt();
        }

        /// <summary>
        /// Same mapping as QNameToBoolVarMapper with the second value fixed to QType; the type part
        /// of each pair is discarded.
        /// </summary>
        [Serializable]
        internal sealed class QNameTypedToBoolVarMapper : FSharpFunc<Tuple<QName, QType>, BoolExpr>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal QNameTypedToBoolVarMapper()
            {
            }

            public override BoolExpr Invoke(Tuple<QName, QType> tupledArg)
            {
                // The QType in Item2 is not read, so two variables with one name but different
                // types map to the same constructor call.
                QName name = tupledArg.Item1;
                return BoolExpr.NewBoolVar(name);
            }

            internal static readonly QNameTypedToBoolVarMapper TypedBoolVarMapperInstance = new QNameTypedToBoolVarMapper();
        }

        /// <summary>
        /// Gives the free variables of an expression as a set of boolean variable expressions
        /// rather than as name and type pairs.
        /// </summary>
        [Serializable]
        internal sealed class FreeVarSetExtractor : FSharpFunc<BoolExpr, FSharpSet<BoolExpr>>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal FreeVarSetExtractor()
            {
            }

            public override FSharpSet<BoolExpr> Invoke(BoolExpr e)
            {
                // FVarsBoolExpr yields name and type pairs; Set.map turns each into a BoolVar.
                // Because the result is a set, mapped values that compare equal collapse into one
                // element, so the output can have fewer members than the input, for example two
                // pairs sharing a name but not a type.
                return SetModule.Map<Tuple<QName, QType>, BoolExpr>(QNameTypedToBoolVarMapper.TypedBoolVarMapperInstance, Cyvenia.Core.Expressions.FVarsBoolExpr(e));
            }

            /// <summary>
            /// Shared stateless instance passed wherever a free-variable function value is needed.
            /// </summary>
            internal static readonly FreeVarSetExtractor FreeVarSetExtractorInstance = new FreeVarSetExtractor();
        }

        [Serializable]
        internal sealed partial class BoolExprStringifier : FSharpFunc<BoolExpr, string>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal BoolExprStringifier()
            {
            }

            /// <summary>
            /// Single shared instance; the class holds no fields, so callers can use it
            /// concurrently.
            /// </summary>
            internal static readonly BoolExprStringifier StringifierInstance = new BoolExprStringifier();
        }

        [Serializable]
        internal sealed partial class BoolExprNameStringifier : FSharpFunc<BoolExpr, string>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal BoolExprNameStringifier()
            {
            }

            /// <summary>
            /// Single shared instance of the name-based stringifier, used as a BoolExpr-to-string
            /// function value.
            /// </summary>
            internal static readonly BoolExprNameStringifier NameStringifierInstance = new BoolExprNameStringifier();
        }

        /// <summary>
        /// String-to-string function that returns exactly what the held function returns;
        /// StringStringToStringCurry produces it as its second stage.
        /// </summary>
        [Serializable]
        internal sealed class StringToStringRelay : FSharpFunc<string, string>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<string, string> InnerFunc;

            [System.Diagnostics.DebuggerNonUserCode]
            internal StringToStringRelay(FSharpFunc<string, string> innerFunc)
            {
                this.InnerFunc = innerFunc;
            }

            public override string Invoke(string arg)
            {
                return InnerFunc.Invoke(arg);
            }
        }

        /// <summary>
        /// Curried function of two strings giving a string: Invoke(a) evaluates the held function
        /// on a, and the relay it returns maps b to the final string.
        /// </summary>
        [Serializable]
        internal sealed class StringStringToStringCurry : FSharpFunc<string, FSharpFunc<string, string>>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<string, FSharpFunc<string, string>> InnerFunc;

            [System.Diagnostics.DebuggerNonUserCode]
            internal StringStringToStringCurry(FSharpFunc<string, FSharpFunc<string, string>> innerFunc)
            {
                this.InnerFunc = innerFunc;
            }

            public override FSharpFunc<string, string> Invoke(string arg)
            {
                // For a held f, Invoke("p") computes f("p") once; the relay then gives f("p")("q")
                // for each later "q".
                FSharpFunc<string, string> inner = InnerFunc.Invoke(arg);
                return new StringToStringRelay(inner);
            }
        }

        /// <summary>
        /// String action produced by StringStringUnitCurryAlt, forwarding its argument unchanged.
        /// </summary>
        [Serializable]
        internal sealed class StringUnitRelay : FSharpFunc<string, Unit>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<string, Unit> InnerFunc;

            [System.Diagnostics.DebuggerNonUserCode]
            internal StringUnitRelay(FSharpFunc<string, Unit> innerFunc)
            {
                this.InnerFunc = innerFunc;
            }

            public override Unit Invoke(string arg)
            {
                return InnerFunc.Invoke(arg);
            }
        }

        /// <summary>
        /// Curried string-then-string action whose second stage is a StringUnitRelay.
        /// </summary>
        [Serializable]
        internal sealed class StringStringUnitCurryAlt : FSharpFunc<string, FSharpFunc<string, Unit>>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<string, FSharpFunc<string, Unit>> InnerFunc;

            [System.Diagnostics.DebuggerNonUserCode]
            internal StringStringUnitCurryAlt(FSharpFunc<string, FSharpFunc<string, Unit>> innerFunc)
            {
                this.InnerFunc = innerFunc;
            }

            public override FSharpFunc<string, Unit> Invoke(string arg)
            {
                FSharpFunc<string, Unit> inner = InnerFunc.Invoke(arg);
                return new StringUnitRelay(inner);
            }
        }

        /// <summary>
        /// String action produced by StringStringUnitCurrySecond.
        /// </summary>
        [Serializable]
        internal sealed class StringUnitRelayAlt : FSharpFunc<string, Unit>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<string, Unit> InnerFunc;

            [System.Diagnostics.DebuggerNonUserCode]
            internal StringUnitRelayAlt(FSharpFunc<string, Unit> innerFunc)
            {
                this.InnerFunc = innerFunc;
            }

            public override Unit Invoke(string arg)
            {
                return InnerFunc.Invoke(arg);
            }
        }

        /// <summary>
        /// Curried string-then-string action; the first string is applied immediately and the
        /// second reaches the held function through a StringUnitRelayAlt.
        /// </summary>
        [Serializable]
        internal sealed class StringStringUnitCurrySecond : FSharpFunc<string, FSharpFunc<string, Unit>>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<string, FSharpFunc<string, Unit>> InnerFunc;

            [System.Diagnostics.DebuggerNonUserCode]
            internal StringStringUnitCurrySecond(FSharpFunc<string, FSharpFunc<string, Unit>> innerFunc)
            {
                this.InnerFunc = innerFunc;
            }

            public override FSharpFunc<string, Unit> Invoke(string arg)
            {
                FSharpFunc<string, Unit> inner = InnerFunc.Invoke(arg);
                return new StringUnitRelayAlt(inner);
            }
        }

        /// <summary>
        /// Turns an expression into the int that BDD.BoolExpr2Bdd returns, so the conversion can be
        /// mapped over collections of expressions.
        /// </summary>
        [Serializable]
        internal sealed class BoolExprBddConverter : FSharpFunc<BoolExpr, int>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal BoolExprBddConverter()
            {
            }

            public override int Invoke(BoolExpr e)
            {
                // The whole result comes from BoolExpr2Bdd; nothing is cached here, so each call
                // converts again.
                return Cyvenia.Analysis.BDD.BoolExpr2Bdd(e);
            }

            /// <summary>
            /// Shared instance; holds no state, so reuse across calls changes nothing.
            /// </summary>
            internal static readonly BoolExprBddConverter BddConverterInstance = new BoolExprBddConverter();
        }

        /// <summary>
        /// One-argument string action forwarding to its held function unchanged.
        /// </summary>
        [Serializable]
        internal sealed class StringUnitRelaySecond : FSharpFunc<string, Unit>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<string, Unit> InnerFunc;

            [System.Diagnostics.DebuggerNonUserCode]
            internal StringUnitRelaySecond(FSharpFunc<string, Unit> innerFunc)
            {
                this.InnerFunc = innerFunc;
            }

            public override Unit Invoke(string arg)
            {
                return InnerFunc.Invoke(arg);
            }
        }

        [Serializable]
        internal sealed partial class CurriedStringAction : FSharpFunc<string, FSharpFunc<string, Unit>>
        {
            /// <summary>
            /// Curried string-then-string function this wrapper holds; the constructor stores it as
            /// given.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<string, FSharpFunc<string, Unit>> InnerFunc;

            [System.Diagnostics.DebuggerNonUserCode]
            internal CurriedStringAction(FSharpFunc<string, FSharpFunc<string, Unit>> innerFunc)
            {
                this.InnerFunc = innerFunc;
            }
        }
    }
}
