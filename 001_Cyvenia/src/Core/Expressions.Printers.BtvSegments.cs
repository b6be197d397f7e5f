/*
 * Closures that print parts of BtvExpr expressions by passing text fragments, in order, to a
 * caller-supplied sink of type string -> unit. There are two shapes. Precedence-aware printers
 * take an int precOut and the sink. Plain printers take only the sink, and the Precedence*
 * adapters lift them into the precedence-aware shape by ignoring the int. Composite printers keep
 * child printers in fields set by their constructors, and on Invoke either delegate to a Printer
 * helper or write fixed brackets around a child printed at 1000. Nothing is emitted until Invoke
 * receives a sink.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;

namespace Cyvenia.Core
{
    public static partial class Expressions
    {
        internal sealed partial class SegmentStartText : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            /// <summary>
            /// The Text field is declared in another part of this partial class. The printer sends
            /// that whole string to the sink as one fragment and returns whatever the sink returns.
            /// </summary>
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                return strFn.Invoke(Text);
            }
        }
        /// <summary>
        /// Adapter from a plain printer to the precedence-aware shape, so literal text can sit in
        /// the same lists and fields as printers that take precedence.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PrecedenceWrapper : FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<FSharpFunc<string, Unit>, Unit> PrintFn;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PrecedenceWrapper(FSharpFunc<FSharpFunc<string, Unit>, Unit> prnFn)
            {
                this.PrintFn = prnFn;
            }
            /// <summary>
            /// The precOut argument is discarded and the stored printer is returned unchanged. Any
            /// precedence passes for text that needs no parentheses.
            /// </summary>
            public override FSharpFunc<FSharpFunc<string, Unit>, Unit> Invoke(int precOut)
            {
                return PrintFn;
            }
        }
        /// <summary>
        /// Holds one ready-made string. Applying it to a sink writes that exact text, with no
        /// separator and no precedence check.
        /// </summary>
        [global::System.Serializable]
        internal sealed class SegmentCountText : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public string Text;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal SegmentCountText(string s)
            {
                this.Text = s;
            }
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                return strFn.Invoke(Text);
            }
        }
        /// <summary>
        /// Same adapter behaviour as PrecedenceWrapper: every precedence value maps to the one
        /// stored printer.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PrecedenceForwarder : FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<FSharpFunc<string, Unit>, Unit> PrintFn;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PrecedenceForwarder(FSharpFunc<FSharpFunc<string, Unit>, Unit> prnFn)
            {
                this.PrintFn = prnFn;
            }
            public override FSharpFunc<FSharpFunc<string, Unit>, Unit> Invoke(int precOut)
            {
                return PrintFn;
            }
        }
        /// <summary>
        /// Two-argument optimized closure, so InvokeFast can pass precOut and the sink in one call
        /// instead of building an intermediate curried function.
        /// </summary>
        [global::System.Serializable]
        internal sealed class InfixColonPrinter : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Left;
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Right;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal InfixColonPrinter(FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> arg1, FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> arg2)
            {
                this.Left = arg1;
                this.Right = arg2;
            }
            /// <summary>
            /// Left and Right are passed to prnInfix unapplied, so prnInfix decides when each side
            /// is printed and with which precedence.
            /// </summary>
            public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
            {
                // The operator text is ":" and the first argument is the fixed 1000. The caller's
                // precOut is passed through as given.
                Printer.prnInfix(1000, ":", Left, Right, precOut, strFn);
                // F# represents unit as null in compiled code, so null is the unit result after
                // the helper has written to the sink.
                return null;
            }
        }
        /// <summary>
        /// Wraps a single child in braces. The braces are always written, whatever precedence the
        /// caller passes.
        /// </summary>
        [global::System.Serializable]
        internal sealed class BracedPrinter2 : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> arg;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal BracedPrinter2(FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> arg)
            {
                this.arg = arg;
            }
            /// <summary>
            /// precOut is not used here: the braces already delimit the child.
            /// </summary>
            public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
            {
                // The opening brace must reach the sink before the child, because the sink
                // receives fragments in call order.
                strFn.Invoke("{");
                // The child gets 1000 in place of the caller's precOut, so the outer precedence
                // does not reach the inner expression. InvokeFast calls the two-argument form
                // directly when the child is an optimized closure.
                FSharpFunc<int, FSharpFunc<string, Unit>>.InvokeFast<Unit>(arg, 1000, strFn);
                // The closing brace is written last, and the sink's own result becomes this
                // printer's result.
                return strFn.Invoke("}");
            }
        }
        /// <summary>
        /// Prints a list of child printers through prnSeq. An empty list is handed over as-is, so
        /// how it renders depends on prnSeq.
        /// </summary>
        [global::System.Serializable]
        internal sealed class SegmentListPrinter : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> Elements;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal SegmentListPrinter(FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> eL)
            {
                this.Elements = eL;
            }
            public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
            {
                // Elements and the caller's precOut go to prnSeq unchanged, so the layout and
                // separators come from that helper.
                Printer.prnSeq(Elements, precOut, strFn);
                return null;
            }
        }
        /// <summary>
        /// Prints a call-style form named "reverse" whose arguments are the stored child printers.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ReverseFunctionPrinter : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> Elements;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ReverseFunctionPrinter(FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> eL)
            {
                this.Elements = eL;
            }
            public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
            {
                // The name string, the argument list and the caller's precOut are all handed to
                // prnFun, which writes the name and arguments to the sink.
                Printer.prnFun("reverse", Elements, precOut, strFn);
                return null;
            }
        }
        /// <summary>
        /// Stores a string and writes it to the sink verbatim when applied.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ReplicateCountText : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public string Text;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ReplicateCountText(string s)
            {
                this.Text = s;
            }
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                return strFn.Invoke(Text);
            }
        }
        /// <summary>
        /// Precedence-ignoring adapter: for every precOut, Invoke returns the same stored plain
        /// printer.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PrecedenceRelay : FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<FSharpFunc<string, Unit>, Unit> PrintFn;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PrecedenceRelay(FSharpFunc<FSharpFunc<string, Unit>, Unit> prnFn)
            {
                this.PrintFn = prnFn;
            }
            public override FSharpFunc<FSharpFunc<string, Unit>, Unit> Invoke(int precOut)
            {
                return PrintFn;
            }
        }
        /// <summary>
        /// Joins two child printers with ":" through prnInfix, with the same arguments as
        /// InfixColonPrinter.
        /// </summary>
        [global::System.Serializable]
        internal sealed class InfixPairPrinter : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Left;
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Right;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal InfixPairPrinter(FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> arg1, FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> arg2)
            {
                this.Left = arg1;
                this.Right = arg2;
            }
            public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
            {
                // Both operands stay unapplied until prnInfix invokes them. The caller's precOut
                // is passed on so prnInfix can compare it with the fixed 1000.
                Printer.prnInfix(1000, ":", Left, Right, precOut, strFn);
                return null;
            }
        }
        /// <summary>
        /// Prints a child inside "{" and "}", resetting the child's precedence to 1000.
        /// </summary>
        [global::System.Serializable]
        internal sealed class BraceGroupPrinter : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> arg;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal BraceGroupPrinter(FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> arg)
            {
                this.arg = arg;
            }
            public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
            {
                // Fragments go out as opening brace, child text, closing brace. Reordering these
                // calls reorders the output.
                strFn.Invoke("{");
                FSharpFunc<int, FSharpFunc<string, Unit>>.InvokeFast<Unit>(arg, 1000, strFn);
                return strFn.Invoke("}");
            }
        }
        /// <summary>
        /// Plain printer for a fixed string, used where no precedence handling is needed.
        /// </summary>
        [global::System.Serializable]
        internal sealed class StringTextPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public string Text;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal StringTextPrinter(string s)
            {
                this.Text = s;
            }
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                return strFn.Invoke(Text);
            }
        }
        /// <summary>
        /// Lets a plain string printer be used wherever the precedence-aware signature is required.
        /// The int argument is dropped.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PrecedenceHolder : FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<FSharpFunc<string, Unit>, Unit> PrintFn;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PrecedenceHolder(FSharpFunc<FSharpFunc<string, Unit>, Unit> prnFn)
            {
                this.PrintFn = prnFn;
            }
            public override FSharpFunc<FSharpFunc<string, Unit>, Unit> Invoke(int precOut)
            {
                return PrintFn;
            }
        }
        /// <summary>
        /// Prints a call-style form named "zeroAdjust" over the stored argument printers.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ZeroAdjustPrinter : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> Elements;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ZeroAdjustPrinter(FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> eL)
            {
                this.Elements = eL;
            }
            public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
            {
                // prnFun receives the stored list in its original order, together with the
                // caller's precOut.
                Printer.prnFun("zeroAdjust", Elements, precOut, strFn);
                return null;
            }
        }
        /// <summary>
        /// Writes one stored string to the sink when applied.
        /// </summary>
        [global::System.Serializable]
        internal sealed class SignAdjustText : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public string Text;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal SignAdjustText(string s)
            {
                this.Text = s;
            }
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                return strFn.Invoke(Text);
            }
        }
        /// <summary>
        /// Adapter that returns the stored plain printer for any precOut value.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PrecedenceCarrier : FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<FSharpFunc<string, Unit>, Unit> PrintFn;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PrecedenceCarrier(FSharpFunc<FSharpFunc<string, Unit>, Unit> prnFn)
            {
                this.PrintFn = prnFn;
            }
            public override FSharpFunc<FSharpFunc<string, Unit>, Unit> Invoke(int precOut)
            {
                return PrintFn;
            }
        }
        /// <summary>
        /// Prints a call-style form named "signAdjust" over the stored argument printers.
        /// </summary>
        [global::System.Serializable]
        internal sealed class SignAdjustPrinter : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> Elements;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal SignAdjustPrinter(FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> eL)
            {
                this.Elements = eL;
            }
            public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
            {
                // All formatting of the name and arguments is left to prnFun. This closure only
                // supplies the name and the list.
                Printer.prnFun("signAdjust", Elements, precOut, strFn);
                return null;
            }
        }
        /// <summary>
        /// Holds the condition, true branch and false branch of a conditional expression and prints
        /// them as a ternary.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ItePartsPrinter : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Condition;
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> WhenTrue;
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> WhenFalse;
            /// <summary>
            /// The constructor arguments are positional: condition first, then the true branch,
            /// then the false branch. Swapping them swaps the printed branches.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ItePartsPrinter(FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> arg1, FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> arg2, FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> arg3)
            {
                this.Condition = arg1;
                this.WhenTrue = arg2;
                this.WhenFalse = arg3;
            }
            public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
            {
                // prnTernary gets the fixed 110 and the separators "?" and ":" along with the
                // three parts, so the output takes the shape condition ? whenTrue : whenFalse as
                // laid out by that helper.
                Printer.prnTernary(110, "?", ":", Condition, WhenTrue, WhenFalse, precOut, strFn);
                return null;
            }
        }
        /// <summary>
        /// Wraps a single child in parentheses. They are written on every call, whatever precOut
        /// is.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ItePrinter : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> arg;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ItePrinter(FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> arg)
            {
                this.arg = arg;
            }
            public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
            {
                // Because the opening parenthesis is emitted unconditionally, callers that already
                // parenthesise would produce doubled parentheses.
                strFn.Invoke("(");
                // The child gets 1000 rather than the caller's precOut, the same reset as in the
                // brace printers, so its own precedence logic sees only that value.
                FSharpFunc<int, FSharpFunc<string, Unit>>.InvokeFast<Unit>(arg, 1000, strFn);
                return strFn.Invoke(")");
            }
        }
        /// <summary>
        /// Function from a (BoolExpr, BtvExpr) pair to a precedence-aware printer. It is built
        /// around one BtvExpr, so it suits mapping over a list of case pairs.
        /// </summary>
        [global::System.Serializable]
        internal sealed class CaseExpressionPrinter : FSharpFunc<Tuple<BoolExpr, BtvExpr>, FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>>
        {
            /// <summary>
            /// The expression whose pprinterCase method builds each printer. It is set once by the
            /// constructor.
            /// </summary>
            public BtvExpr @this;
            internal CaseExpressionPrinter(BtvExpr @this) { this.@this = @this; }
            public override FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Invoke(Tuple<BoolExpr, BtvExpr> tupledArg)
            {
                // The tuple is unpacked so the pair's two items can be passed to pprinterCase as
                // separate arguments.
                BoolExpr a = tupledArg.Item1;
                BtvExpr b = tupledArg.Item2;
                // The printer is returned unapplied. Nothing is written until the caller supplies
                // a precedence and a sink.
                return this.@this.pprinterCase(a, b);
            }
        }
    }
}
