/*
 * Builds the closure objects from which printed text is put together. Each one takes an outer
 * precedence and a string sink, and writes text to that sink. The bracket writers emit a single
 * "[" or "]" and take no precedence. The precedence-holder classes wrap such a sink-only function
 * so that it fits the int-first shape shared by every list element and operand. Sequence printers
 * hand a list of these elements to Printer.prnSeq. The infix and prefix printers pass their
 * operator text, a fixed level and their operands to Printer.prnInfix or Printer.prnPrefix. No
 * object holds anything beyond the references captured at construction, and the bracket writers
 * are shared singletons.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;


namespace Cyvenia.Core
{
    public static partial class Specifications
    {
        /// <summary>
        /// Adapts a function that only needs a string sink into the int -&gt; (string -&gt; unit)
        /// -&gt; unit shape. A bracket writer can then sit in an element list or operand slot next
        /// to printers that do use precedence.
        /// </summary>
        [Serializable()]
        internal sealed class PrecedenceFnHolder : FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> {
            /// <summary>
            /// The wrapped sink-only function; it is returned unchanged on every call.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<FSharpFunc<string, Unit>, Unit> PrintFn;

            [DebuggerNonUserCode]
            internal PrecedenceFnHolder(FSharpFunc<FSharpFunc<string, Unit>, Unit> prnFn) {
                this.PrintFn = prnFn;
            }

            /// <summary>
            /// The outer precedence is ignored, so the wrapped output is the same at any nesting
            /// level. Calling Invoke(5) and Invoke(0) both return the same PrintFn reference.
            /// </summary>
            public override FSharpFunc<FSharpFunc<string, Unit>, Unit> Invoke(int precOut) {
                return PrintFn;
            }
        }

        /// <summary>
        /// Derives from OptimizedClosures.FSharpFunc so that callers supplying both arguments at
        /// once reach the two-argument Invoke directly. Applying one argument at a time still works
        /// through the base class.
        /// </summary>
        [Serializable()]
        internal sealed class SequencePrinter : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit> {
            /// <summary>
            /// Each element takes the outer precedence and a sink, the same shape this printer has
            /// itself, so sequences can nest inside other sequences or operators.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> Elements;

            [DebuggerNonUserCode]
            internal SequencePrinter(FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> eL) {
                this.Elements = eL;
            }

            /// <summary>
            /// Passes the caller's precOut through untouched, so prnSeq decides how the elements
            /// react to the surrounding level.
            /// </summary>
            public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn) {
                Printer.prnSeq(Elements, precOut, strFn);
                // F# represents its unit value as null, so returning null is the normal unit
                // result for an F# caller.
                return null;
            }
        }

        /// <summary>
        /// Writes only "[" and carries no fields. It must be wrapped in one of the
        /// precedence-holder classes before it can serve as an element of the int-first type.
        /// </summary>
        [Serializable()]
        internal sealed class OpenBracketPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit> {
            [DebuggerNonUserCode]
            internal OpenBracketPrinter() { }

            /// <summary>
            /// Returns whatever the sink returns, which is the unit value.
            /// </summary>
            public override Unit Invoke(FSharpFunc<string, Unit> strFn) {
                return strFn.Invoke("[");
            }

            /// <summary>
            /// A single shared instance is enough because the class has no state. Reusing it avoids
            /// an allocation at each use.
            /// </summary>
            internal static readonly OpenBracketPrinter Instance = new OpenBracketPrinter();
        }

        /// <summary>
        /// Same behaviour as PrecedenceFnHolder: it returns its stored sink function for any
        /// precedence.
        /// </summary>
        [Serializable()]
        internal sealed class PrecedenceFnWrapper : FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<FSharpFunc<string, Unit>, Unit> PrintFn;

            [DebuggerNonUserCode]
            internal PrecedenceFnWrapper(FSharpFunc<FSharpFunc<string, Unit>, Unit> prnFn) {
                this.PrintFn = prnFn;
            }

            public override FSharpFunc<FSharpFunc<string, Unit>, Unit> Invoke(int precOut) {
                return PrintFn;
            }
        }

        /// <summary>
        /// Prints two operands around the " PSW " token through prnInfix. Both operands have the
        /// full precedence-taking type, so either one can itself be an infix, prefix or sequence
        /// printer.
        /// </summary>
        [Serializable()]
        internal sealed class InfixPswPrinter : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit> {
            /// <summary>
            /// Left operand, passed to prnInfix before Right.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Left;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Right;

            [DebuggerNonUserCode]
            internal InfixPswPrinter(FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> arg1, FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> arg2) {
                this.Left = arg1;
                this.Right = arg2;
            }

            /// <summary>
            /// Both arguments arrive in one call; the base class turns one-at-a-time application
            /// into this form.
            /// </summary>
            public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn) {
                // The spaces are part of the token string itself, so the token is handed to
                // prnInfix already padded on both sides. The value 120 is shared by the PSW, PWU
                // and PWB printers, and prnInfix receives it together with the caller's precOut.
                Printer.prnInfix(120, " PSW ", Left, Right, precOut, strFn);
                return null;
            }
        }

        /// <summary>
        /// The counterpart of OpenBracketPrinter; it writes only "]" to the sink.
        /// </summary>
        [Serializable()]
        internal sealed class CloseBracketPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit> {
            [DebuggerNonUserCode]
            internal CloseBracketPrinter() { }

            public override Unit Invoke(FSharpFunc<string, Unit> strFn) {
                return strFn.Invoke("]");
            }

            /// <summary>
            /// This is a shared stateless singleton like the opening bracket instance.
            /// </summary>
            internal static readonly CloseBracketPrinter Instance = new CloseBracketPrinter();
        }

        /// <summary>
        /// Holds a sink-only function and returns it whatever precedence is asked for, exactly as
        /// PrecedenceFnHolder does.
        /// </summary>
        [Serializable()]
        internal sealed class PrecedenceFnCarrier : FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<FSharpFunc<string, Unit>, Unit> PrintFn;

            [DebuggerNonUserCode]
            internal PrecedenceFnCarrier(FSharpFunc<FSharpFunc<string, Unit>, Unit> prnFn) {
                this.PrintFn = prnFn;
            }

            public override FSharpFunc<FSharpFunc<string, Unit>, Unit> Invoke(int precOut) {
                return PrintFn;
            }
        }

        /// <summary>
        /// Prints through prnSeq in the same way as SequencePrinter. Its Elements list is kept as
        /// given, and the ordering is left to prnSeq.
        /// </summary>
        [Serializable()]
        internal sealed class ElementListPrinter : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> Elements;

            [DebuggerNonUserCode]
            internal ElementListPrinter(FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> eL) {
                this.Elements = eL;
            }

            /// <summary>
            /// Forwards precOut and the sink unchanged.
            /// </summary>
            public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn) {
                Printer.prnSeq(Elements, precOut, strFn);
                return null;
            }
        }

        /// <summary>
        /// Prints the "PWX " token in front of a single operand through Printer.prnPrefix. The
        /// token has a trailing space only, because text follows it on the right side alone.
        /// </summary>
        [Serializable()]
        internal sealed class PrefixPwxPrinter : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> arg;

            [DebuggerNonUserCode]
            internal PrefixPwxPrinter(FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> arg) {
                this.arg = arg;
            }

            public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn) {
                // Passes 110 rather than the 120 used by the infix printers, together with the
                // caller's precOut.
                Printer.prnPrefix(110, "PWX ", arg, precOut, strFn);
                return null;
            }
        }

        /// <summary>
        /// Emits "[" just as OpenBracketPrinter does, and is exposed through its own singleton.
        /// </summary>
        [Serializable()]
        internal sealed class OpenBracketWriter : FSharpFunc<FSharpFunc<string, Unit>, Unit> {
            [DebuggerNonUserCode]
            internal OpenBracketWriter() { }

            public override Unit Invoke(FSharpFunc<string, Unit> strFn) {
                return strFn.Invoke("[");
            }

            /// <summary>
            /// This shared instance is safe to reuse because the class captures nothing.
            /// </summary>
            internal static readonly OpenBracketWriter Instance = new OpenBracketWriter();
        }

        /// <summary>
        /// Another adapter that ignores precedence and returns the stored PrintFn. It lets a
        /// sink-only writer occupy an element or operand position.
        /// </summary>
        [Serializable()]
        internal sealed class PrecedenceFnStore : FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<FSharpFunc<string, Unit>, Unit> PrintFn;

            [DebuggerNonUserCode]
            internal PrecedenceFnStore(FSharpFunc<FSharpFunc<string, Unit>, Unit> prnFn) {
                this.PrintFn = prnFn;
            }

            public override FSharpFunc<FSharpFunc<string, Unit>, Unit> Invoke(int precOut) {
                return PrintFn;
            }
        }

        /// <summary>
        /// An infix printer of the same form as InfixPswPrinter, but with the " PWU " token.
        /// </summary>
        [Serializable()]
        internal sealed class InfixPwuPrinter : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Left;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Right;

            [DebuggerNonUserCode]
            internal InfixPwuPrinter(FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> arg1, FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> arg2) {
                this.Left = arg1;
                this.Right = arg2;
            }

            public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn) {
                // Uses the same level, 120, and the same padded-token convention as the other
                // infix printers.
                Printer.prnInfix(120, " PWU ", Left, Right, precOut, strFn);
                return null;
            }
        }

        /// <summary>
        /// Writes "]" only; it pairs with OpenBracketWriter.
        /// </summary>
        [Serializable()]
        internal sealed class CloseBracketWriter : FSharpFunc<FSharpFunc<string, Unit>, Unit> {
            [DebuggerNonUserCode]
            internal CloseBracketWriter() { }

            public override Unit Invoke(FSharpFunc<string, Unit> strFn) {
                return strFn.Invoke("]");
            }

            internal static readonly CloseBracketWriter Instance = new CloseBracketWriter();
        }

        /// <summary>
        /// Returns its captured sink function for any outer precedence, so the value it wraps
        /// prints the same way at every level.
        /// </summary>
        [Serializable()]
        internal sealed class PrecedenceFnSlot : FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<FSharpFunc<string, Unit>, Unit> PrintFn;

            [DebuggerNonUserCode]
            internal PrecedenceFnSlot(FSharpFunc<FSharpFunc<string, Unit>, Unit> prnFn) {
                this.PrintFn = prnFn;
            }

            /// <summary>
            /// precOut is accepted only to match the int-first function type.
            /// </summary>
            public override FSharpFunc<FSharpFunc<string, Unit>, Unit> Invoke(int precOut) {
                return PrintFn;
            }
        }

        /// <summary>
        /// Hands its element list to prnSeq together with the caller's precOut and sink.
        /// </summary>
        [Serializable()]
        internal sealed class ElementSeqPrinter : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> Elements;

            [DebuggerNonUserCode]
            internal ElementSeqPrinter(FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> eL) {
                this.Elements = eL;
            }

            public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn) {
                Printer.prnSeq(Elements, precOut, strFn);
                return null;
            }
        }

        /// <summary>
        /// Emits "[" as a stateless function of the sink alone.
        /// </summary>
        [Serializable()]
        internal sealed class OpenBracketEmitter : FSharpFunc<FSharpFunc<string, Unit>, Unit> {
            [DebuggerNonUserCode]
            internal OpenBracketEmitter() { }

            public override Unit Invoke(FSharpFunc<string, Unit> strFn) {
                return strFn.Invoke("[");
            }

            internal static readonly OpenBracketEmitter Instance = new OpenBracketEmitter();
        }

        /// <summary>
        /// Wraps a sink-only function so it can be used where an int-first printer is required. The
        /// integer argument is discarded.
        /// </summary>
        [Serializable()]
        internal sealed class PrecedenceFnBox : FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<FSharpFunc<string, Unit>, Unit> PrintFn;

            [DebuggerNonUserCode]
            internal PrecedenceFnBox(FSharpFunc<FSharpFunc<string, Unit>, Unit> prnFn) {
                this.PrintFn = prnFn;
            }

            public override FSharpFunc<FSharpFunc<string, Unit>, Unit> Invoke(int precOut) {
                return PrintFn;
            }
        }

        /// <summary>
        /// An infix printer of the same form as the PSW and PWU printers, with the " PWB " token.
        /// </summary>
        [Serializable()]
        internal sealed class InfixPwbPrinter : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Left;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Right;

            [DebuggerNonUserCode]
            internal InfixPwbPrinter(FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> arg1, FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> arg2) {
                this.Left = arg1;
                this.Right = arg2;
            }

            /// <summary>
            /// Left and Right are read at call time, not copied at construction, so the printer
            /// uses whatever these public fields hold when it runs.
            /// </summary>
            public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn) {
                // The level is again 120, matching the other two infix operators.
                Printer.prnInfix(120, " PWB ", Left, Right, precOut, strFn);
                return null;
            }
        }

        /// <summary>
        /// Writes "]" only, as the partner of OpenBracketEmitter.
        /// </summary>
        [Serializable()]
        internal sealed class CloseBracketEmitter : FSharpFunc<FSharpFunc<string, Unit>, Unit> {
            [DebuggerNonUserCode]
            internal CloseBracketEmitter() { }

            public override Unit Invoke(FSharpFunc<string, Unit> strFn) {
                return strFn.Invoke("]");
            }

            internal static readonly CloseBracketEmitter Instance = new CloseBracketEmitter();
        }

        /// <summary>
        /// Returns the stored PrintFn for any precedence, like the other holder classes.
        /// </summary>
        [Serializable()]
        internal sealed class PrecedenceFnCell : FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<FSharpFunc<string, Unit>, Unit> PrintFn;

            [DebuggerNonUserCode]
            internal PrecedenceFnCell(FSharpFunc<FSharpFunc<string, Unit>, Unit> prnFn) {
                this.PrintFn = prnFn;
            }

            public override FSharpFunc<FSharpFunc<string, Unit>, Unit> Invoke(int precOut) {
                return PrintFn;
            }
        }

        /// <summary>
        /// A sequence printer identical in behaviour to ElementSeqPrinter, delegating to prnSeq.
        /// </summary>
        [Serializable()]
        internal sealed class ElementSeqWriter : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> Elements;

            [DebuggerNonUserCode]
            internal ElementSeqWriter(FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> eL) {
                this.Elements = eL;
            }

            /// <summary>
            /// The result of prnSeq is not used; unit is returned through the null below.
            /// </summary>
            public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn) {
                Printer.prnSeq(Elements, precOut, strFn);
                return null;
            }
        }

        /// <summary>
        /// Emits "[" and holds no fields.
        /// </summary>
        [Serializable()]
        internal sealed class OpenBracketTagger : FSharpFunc<FSharpFunc<string, Unit>, Unit> {
            [DebuggerNonUserCode]
            internal OpenBracketTagger() { }

            public override Unit Invoke(FSharpFunc<string, Unit> strFn) {
                return strFn.Invoke("[");
            }

            /// <summary>
            /// This is a single reusable instance, since the class has no state.
            /// </summary>
            internal static readonly OpenBracketTagger Instance = new OpenBracketTagger();
        }

        /// <summary>
        /// The last precedence adapter: it captures a sink-only function and yields it for any
        /// outer precedence.
        /// </summary>
        [Serializable()]
        internal sealed class PrecedenceFnRef : FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<FSharpFunc<string, Unit>, Unit> PrintFn;

            [DebuggerNonUserCode]
            internal PrecedenceFnRef(FSharpFunc<FSharpFunc<string, Unit>, Unit> prnFn) {
                this.PrintFn = prnFn;
            }

            /// <summary>
            /// The argument is not read; the same PrintFn is returned on every call.
            /// </summary>
            public override FSharpFunc<FSharpFunc<string, Unit>, Unit> Invoke(int precOut) {
                return PrintFn;
            }
        }
    }
}
