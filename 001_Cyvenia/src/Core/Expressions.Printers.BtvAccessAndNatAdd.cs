/*
 * Builds the pieces of an expression printer as function objects. Each piece has the curried shape
 * precedence -> string sink -> unit: given the outer precedence and a callback that receives text
 * fragments, it writes its fragments to that callback in order. Leaf pieces hold a fixed string
 * and take only the sink, so wrappers that drop the precedence lift them into the full shape.
 * Composite pieces hold child pieces and pass them, with a keyword, operator or precedence level,
 * to Printer.prnFun, prnInfix or prnSeq, or wrap one child in square brackets. An object holds
 * only what its constructor received, so a tree is built from the leaves up and printed by
 * invoking the root with a precedence and a sink.
 */
using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Cyvenia.Core
{
    public static partial class Expressions
    {
        /// <summary>
        /// Leaf printer that writes the single fragment "default" to the sink. It takes no
        /// precedence, so it fits where a child printer is expected only after a wrapper such as
        /// CaseDefaultPrinter lifts it.
        /// </summary>
        [System.Serializable]
        internal sealed class CaseTable : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal CaseTable()
            {
            }

            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                // The sink's own unit result is passed back unchanged.
                return strFn.Invoke(("default"));
            }

            /// <summary>
            /// The class has no fields, so one shared instance serves every use.
            /// </summary>
            internal static readonly CaseTable Instance = new CaseTable();
        }

        /// <summary>
        /// Lifts a precedence-free printer into the precedence-taking child shape by discarding the
        /// precedence. For example, Invoke(0) and Invoke(1000) return the same PrintFn object, so
        /// the output is identical in any context.
        /// </summary>
        [System.Serializable]
        internal sealed class CaseDefaultPrinter : FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>
        {
            /// <summary>
            /// The wrapped printer. Every call to Invoke returns it unchanged.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<FSharpFunc<string, Unit>, Unit> PrintFn;

            [System.Diagnostics.DebuggerNonUserCode]
            internal CaseDefaultPrinter(FSharpFunc<FSharpFunc<string, Unit>, Unit> prnFn)
            {
                this.PrintFn = prnFn;
            }

            public override FSharpFunc<FSharpFunc<string, Unit>, Unit> Invoke(int precOut)
            {
                return PrintFn;
            }
        }

        /// <summary>
        /// Prints Left, then ": ", then Right through prnInfix at level 115. Because it derives
        /// from the two-argument OptimizedClosures base, a caller using InvokeFast passes the
        /// precedence and sink in one call, and no closure is built for the partial application.
        /// </summary>
        [System.Serializable]
        internal sealed class CaseEntryPrinter : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit>
        {
            /// <summary>
            /// Left operand printer, written before the separator. Right is written after it.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Left;
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Right;

            [System.Diagnostics.DebuggerNonUserCode]
            internal CaseEntryPrinter(FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> arg1, FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> arg2)
            {
                this.Left = arg1;
                this.Right = arg2;
            }

            /// <summary>
            /// The outer precedence and the sink go to prnInfix untouched. Any comparison of 115
            /// with precOut happens inside prnInfix.
            /// </summary>
            public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
            {
                Printer.prnInfix(115, ": ", Left, Right, precOut, strFn);
                // Null is the runtime representation of F# unit, so this returns unit. The result
                // of prnInfix is not used.
                return null;
            }
        }

        /// <summary>
        /// Prints the keyword "case" applied to the child printers in Items through prnFun. Items
        /// keeps the order given to the constructor. How an empty list prints is decided by prnFun.
        /// </summary>
        [System.Serializable]
        internal sealed class CasePrinter2 : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit>
        {
            /// <summary>
            /// Argument printers, in the order prnFun will receive them.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> Items;

            [System.Diagnostics.DebuggerNonUserCode]
            internal CasePrinter2(FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> eL)
            {
                this.Items = eL;
            }

            public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
            {
                Printer.prnFun(("case"), Items, precOut, strFn);
                return null;
            }
        }

        /// <summary>
        /// Same pattern as CasePrinter2, with the keyword "next" in front of its Items.
        /// </summary>
        [System.Serializable]
        internal sealed class NextPrinter2 : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> Items;

            [System.Diagnostics.DebuggerNonUserCode]
            internal NextPrinter2(FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> eL)
            {
                this.Items = eL;
            }

            public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
            {
                Printer.prnFun(("next"), Items, precOut, strFn);
                return null;
            }
        }

        /// <summary>
        /// Same pattern as CasePrinter2, with the keyword "cont" in front of its Items.
        /// </summary>
        [System.Serializable]
        internal sealed class ContPrinter : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> Items;

            [System.Diagnostics.DebuggerNonUserCode]
            internal ContPrinter(FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> eL)
            {
                this.Items = eL;
            }

            public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
            {
                Printer.prnFun(("cont"), Items, precOut, strFn);
                return null;
            }
        }

        /// <summary>
        /// Wraps one child printer in square brackets.
        /// </summary>
        [System.Serializable]
        internal sealed class BracketedPrinter2 : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit>
        {
            /// <summary>
            /// The single printer written between the brackets.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> arg;

            [System.Diagnostics.DebuggerNonUserCode]
            internal BracketedPrinter2(FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> arg)
            {
                this.arg = arg;
            }

            public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
            {
                // The three steps run in a fixed order. If the child writes "x", the sink receives
                // "[", "x", "]", so the brackets always enclose exactly the child's fragments.
                strFn.Invoke(("["));
                // The child gets 1000 instead of precOut, so its output is the same whatever
                // precedence surrounds the brackets. InvokeFast calls the two-argument Invoke
                // directly when the child is an optimized closure, and otherwise applies the
                // arguments one at a time.
                FSharpFunc<int, FSharpFunc<string, Unit>>.InvokeFast<Unit>(arg, 1000, strFn);
                // Returning the closing write's unit result ends the call after "]" has been
                // emitted.
                return strFn.Invoke(("]"));
            }
        }

        /// <summary>
        /// Hands all of Items to prnSeq without a keyword or operator, so the layout of the
        /// sequence depends only on prnSeq.
        /// </summary>
        [System.Serializable]
        internal sealed class ArrAccPrinter : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> Items;

            [System.Diagnostics.DebuggerNonUserCode]
            internal ArrAccPrinter(FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> eL)
            {
                this.Items = eL;
            }

            public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
            {
                // precOut goes straight through, so prnSeq decides how the surrounding precedence
                // affects the sequence.
                Printer.prnSeq(Items, precOut, strFn);
                return null;
            }
        }

        /// <summary>
        /// Leaf printer that writes Text to the sink as one fragment, unchanged. An empty or null
        /// Text is passed on as it is.
        /// </summary>
        [System.Serializable]
        internal sealed class LiteralStringPrinter3 : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public string Text;

            [System.Diagnostics.DebuggerNonUserCode]
            internal LiteralStringPrinter3(string s)
            {
                this.Text = s;
            }

            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                return strFn.Invoke(Text);
            }
        }

        /// <summary>
        /// Same precedence-dropping adapter as CaseDefaultPrinter: every precedence yields the
        /// stored PrintFn.
        /// </summary>
        [System.Serializable]
        internal sealed class PrecedenceIgnoringFnHolder : FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<FSharpFunc<string, Unit>, Unit> PrintFn;

            [System.Diagnostics.DebuggerNonUserCode]
            internal PrecedenceIgnoringFnHolder(FSharpFunc<FSharpFunc<string, Unit>, Unit> prnFn)
            {
                this.PrintFn = prnFn;
            }

            public override FSharpFunc<FSharpFunc<string, Unit>, Unit> Invoke(int precOut)
            {
                return PrintFn;
            }
        }

        /// <summary>
        /// Prints Left "." Right through prnInfix at level 10. The operator string has no spaces,
        /// unlike ": ", which carries its own trailing space.
        /// </summary>
        [System.Serializable]
        internal sealed class DotInfixPrinter2 : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Left;
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Right;

            [System.Diagnostics.DebuggerNonUserCode]
            internal DotInfixPrinter2(FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> arg1, FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> arg2)
            {
                this.Left = arg1;
                this.Right = arg2;
            }

            public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
            {
                // The level passed here is the lowest of the three infix levels in this group: 10
                // for ".", 40 for "+", and 115 for ": ". How each is weighed against precOut is up
                // to prnInfix.
                Printer.prnInfix(10, ".", Left, Right, precOut, strFn);
                return null;
            }
        }

        /// <summary>
        /// Uses the same level 115 and separator ": " as CaseEntryPrinter, so for the same Left and
        /// Right both produce the same fragments.
        /// </summary>
        [System.Serializable]
        internal sealed class AnnotationInfixPrinter : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Left;
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Right;

            [System.Diagnostics.DebuggerNonUserCode]
            internal AnnotationInfixPrinter(FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> arg1, FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> arg2)
            {
                this.Left = arg1;
                this.Right = arg2;
            }

            public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
            {
                Printer.prnInfix(115, ": ", Left, Right, precOut, strFn);
                return null;
            }
        }

        /// <summary>
        /// Leaf printer identical in behaviour to LiteralStringPrinter3: Text goes to the sink as a
        /// single fragment.
        /// </summary>
        [System.Serializable]
        internal sealed class PlainTextPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public string Text;

            [System.Diagnostics.DebuggerNonUserCode]
            internal PlainTextPrinter(string s)
            {
                this.Text = s;
            }

            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                return strFn.Invoke(Text);
            }
        }

        /// <summary>
        /// Another precedence-dropping adapter. The int argument is ignored and the stored printer
        /// is returned.
        /// </summary>
        [System.Serializable]
        internal sealed class PrecedenceIgnoringFnWrapper : FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<FSharpFunc<string, Unit>, Unit> PrintFn;

            [System.Diagnostics.DebuggerNonUserCode]
            internal PrecedenceIgnoringFnWrapper(FSharpFunc<FSharpFunc<string, Unit>, Unit> prnFn)
            {
                this.PrintFn = prnFn;
            }

            public override FSharpFunc<FSharpFunc<string, Unit>, Unit> Invoke(int precOut)
            {
                return PrintFn;
            }
        }

        /// <summary>
        /// Prints the keyword "bv2nat" applied to its Items through prnFun, in the same way as the
        /// case, next and cont printers.
        /// </summary>
        [System.Serializable]
        internal sealed class Bv2NatPrinter : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> Items;

            [System.Diagnostics.DebuggerNonUserCode]
            internal Bv2NatPrinter(FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> eL)
            {
                this.Items = eL;
            }

            /// <summary>
            /// Only the keyword string differs from the other prnFun-based printers. Precedence and
            /// sink go through unchanged.
            /// </summary>
            public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
            {
                Printer.prnFun(("bv2nat"), Items, precOut, strFn);
                return null;
            }
        }

        /// <summary>
        /// Prints the keyword "abs" applied to its Items through prnFun.
        /// </summary>
        [System.Serializable]
        internal sealed class AbsPrinter : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> Items;

            [System.Diagnostics.DebuggerNonUserCode]
            internal AbsPrinter(FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> eL)
            {
                this.Items = eL;
            }

            public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
            {
                Printer.prnFun(("abs"), Items, precOut, strFn);
                return null;
            }
        }

        /// <summary>
        /// Leaf printer that emits Text unchanged, matching PlainTextPrinter and
        /// LiteralStringPrinter3.
        /// </summary>
        [System.Serializable]
        internal sealed class RawTextPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public string Text;

            [System.Diagnostics.DebuggerNonUserCode]
            internal RawTextPrinter(string s)
            {
                this.Text = s;
            }

            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                return strFn.Invoke(Text);
            }
        }

        /// <summary>
        /// Precedence-dropping adapter that returns PrintFn for every precedence value.
        /// </summary>
        [System.Serializable]
        internal sealed class PrecedenceIgnoringFnCarrier : FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<FSharpFunc<string, Unit>, Unit> PrintFn;

            [System.Diagnostics.DebuggerNonUserCode]
            internal PrecedenceIgnoringFnCarrier(FSharpFunc<FSharpFunc<string, Unit>, Unit> prnFn)
            {
                this.PrintFn = prnFn;
            }

            public override FSharpFunc<FSharpFunc<string, Unit>, Unit> Invoke(int precOut)
            {
                return PrintFn;
            }
        }

        /// <summary>
        /// Prints the keyword "sat" applied to its Items through prnFun.
        /// </summary>
        [System.Serializable]
        internal sealed class SatPrinter : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> Items;

            [System.Diagnostics.DebuggerNonUserCode]
            internal SatPrinter(FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> eL)
            {
                this.Items = eL;
            }

            public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
            {
                // Any arity or separator handling for the Items list happens inside prnFun, not
                // here.
                Printer.prnFun(("sat"), Items, precOut, strFn);
                return null;
            }
        }

        /// <summary>
        /// Prints Left "+" Right through prnInfix at level 40, which sits between the "." level of
        /// 10 and the ": " level of 115.
        /// </summary>
        [System.Serializable]
        internal sealed class AddInfixPrinter : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Left;
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Right;

            [System.Diagnostics.DebuggerNonUserCode]
            internal AddInfixPrinter(FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> arg1, FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> arg2)
            {
                this.Left = arg1;
                this.Right = arg2;
            }

            public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
            {
                // The operator string "+" has no spaces, so any spacing around it comes from
                // prnInfix or from the operand printers themselves.
                Printer.prnInfix(40, "+", Left, Right, precOut, strFn);
                return null;
            }
        }
    }
}
