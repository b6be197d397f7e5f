/*
 * Builds closures that pretty-print expression nodes. Each printer takes an outer precedence and a
 * sink that receives output text. Leaf classes hold one string and pass it straight to the sink,
 * and a separate adapter class lifts such a leaf into the two-argument shape by ignoring the
 * precedence. Operator classes hold child printers and pass them, with a fixed precedence number
 * and operator text, to Printer.prnInfix or Printer.prnTernary. Call classes pass a fixed name and
 * a list of argument printers to Printer.prnFun. No state is shared between instances: each
 * closure's fields are set in its constructor, so child printers must exist before the parent that
 * holds them.
 */
namespace Cyvenia.Core
{
    using Microsoft.FSharp.Collections;
    using Microsoft.FSharp.Core;
    using System;
    using System.Diagnostics;

    public static partial class Expressions
    {
        /// <summary>
        /// Leaf printer for a stored string. Its Invoke takes only the sink, so an adapter such as
        /// PrecedenceHolder2 is needed to fit it where a precedence-first child printer is
        /// expected.
        /// </summary>
        [Serializable]
        internal sealed class StringLiteralPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            /// <summary>
            /// The text is written as given. The debugger attribute only hides the field from
            /// debugger views, and a null value reaches the sink as null because this class does no
            /// check.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public string Text;

            /// <summary>
            /// Debuggers step over this constructor, which only stores its argument.
            /// </summary>
            [DebuggerNonUserCode]
            internal StringLiteralPrinter(string text)
            {
                this.Text = text;
            }

            /// <summary>
            /// Returns whatever the sink returns. If strFn is null, the call throws
            /// NullReferenceException before anything is written.
            /// </summary>
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                return strFn.Invoke(this.Text);
            }
        }

        /// <summary>
        /// Adapter from a sink-only printer to the precedence-first shape used by the operator
        /// classes' child fields.
        /// </summary>
        [Serializable]
        internal sealed class PrecedenceHolder2 : FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<FSharpFunc<string, Unit>, Unit> PrintFn;

            [DebuggerNonUserCode]
            internal PrecedenceHolder2(FSharpFunc<FSharpFunc<string, Unit>, Unit> printFn)
            {
                this.PrintFn = printFn;
            }

            /// <summary>
            /// precOut is discarded, so a leaf never reacts to its surroundings. For example, new
            /// PrecedenceHolder2(p).Invoke(5) and .Invoke(200) both return the same stored p.
            /// Nothing is printed until the returned function receives a sink.
            /// </summary>
            public override FSharpFunc<FSharpFunc<string, Unit>, Unit> Invoke(int precOut)
            {
                return this.PrintFn;
            }
        }

        /// <summary>
        /// Derives from OptimizedClosures.FSharpFunc, so F# callers can supply precedence and sink
        /// in one call, while the base class provides the curried one-argument form.
        /// </summary>
        [Serializable]
        internal sealed class DotPrinter : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit>
        {
            /// <summary>
            /// Printer for the operand before the operator text. It and Right are forwarded to
            /// prnInfix unchanged.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Left;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Right;

            [DebuggerNonUserCode]
            internal DotPrinter(FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> left, FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> right)
            {
                this.Left = left;
                this.Right = right;
            }

            /// <summary>
            /// Passes precedence 10, the smallest number among the operators in this file, together
            /// with the caller's precOut, which this class never inspects itself.
            /// </summary>
            public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
            {
                Printer.prnInfix(10, ".", this.Left, this.Right, precOut, strFn);
                // F# represents the unit value as null on the .NET side, so null is the normal
                // result here and not a failure.
                return null;
            }
        }

        /// <summary>
        /// Infix printer that joins two child printers with a colon separator.
        /// </summary>
        [Serializable]
        internal sealed class TypeAnnotationPrinter4 : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Left;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Right;

            [DebuggerNonUserCode]
            internal TypeAnnotationPrinter4(FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> left, FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> right)
            {
                this.Left = left;
                this.Right = right;
            }

            public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
            {
                // Precedence 115 is the largest number in this file, above the ternary's 110. The
                // separator carries its own trailing space, unlike the bare symbols the other
                // infix classes pass.
                Printer.prnInfix(115, ": ", this.Left, this.Right, precOut, strFn);
                return null;
            }
        }

        /// <summary>
        /// Behaves exactly like StringLiteralPrinter: the stored text goes to the sink unchanged,
        /// so the two differ only in type.
        /// </summary>
        [Serializable]
        internal sealed class IdentifierPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public string Text;

            [DebuggerNonUserCode]
            internal IdentifierPrinter(string text)
            {
                this.Text = text;
            }

            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                return strFn.Invoke(this.Text);
            }
        }

        /// <summary>
        /// Same body as PrecedenceHolder2: precOut is ignored and the stored PrintFn is returned as
        /// is.
        /// </summary>
        [Serializable]
        internal sealed class PrecedenceProvider : FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<FSharpFunc<string, Unit>, Unit> PrintFn;

            [DebuggerNonUserCode]
            internal PrecedenceProvider(FSharpFunc<FSharpFunc<string, Unit>, Unit> printFn)
            {
                this.PrintFn = printFn;
            }

            public override FSharpFunc<FSharpFunc<string, Unit>, Unit> Invoke(int precOut)
            {
                return this.PrintFn;
            }
        }

        /// <summary>
        /// Call-style printer with the name fixed as nat2int. All of Arguments is handed to prnFun
        /// as one list, keeping its order.
        /// </summary>
        [Serializable]
        internal sealed class Nat2IntCallPrinter : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit>
        {
            /// <summary>
            /// An F# list of argument printers. An empty list is forwarded as is, since this class
            /// does no check.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> Arguments;

            [DebuggerNonUserCode]
            internal Nat2IntCallPrinter(FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> arguments)
            {
                this.Arguments = arguments;
            }

            /// <summary>
            /// precOut is passed to prnFun along with the name, so any decision about wrapping the
            /// call is left to prnFun.
            /// </summary>
            public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
            {
                Printer.prnFun("nat2int", this.Arguments, precOut, strFn);
                return null;
            }
        }

        /// <summary>
        /// Same as Nat2IntCallPrinter except that the name passed to prnFun is bv2int.
        /// </summary>
        [Serializable]
        internal sealed class Bv2IntCallPrinter : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> Arguments;

            [DebuggerNonUserCode]
            internal Bv2IntCallPrinter(FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> arguments)
            {
                this.Arguments = arguments;
            }

            public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
            {
                Printer.prnFun("bv2int", this.Arguments, precOut, strFn);
                return null;
            }
        }

        /// <summary>
        /// Third leaf class with the same body as StringLiteralPrinter and IdentifierPrinter.
        /// </summary>
        [Serializable]
        internal sealed class SymbolPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public string Text;

            [DebuggerNonUserCode]
            internal SymbolPrinter(string text)
            {
                this.Text = text;
            }

            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                return strFn.Invoke(this.Text);
            }
        }

        /// <summary>
        /// Third adapter with the same body as PrecedenceHolder2 and PrecedenceProvider.
        /// </summary>
        [Serializable]
        internal sealed class PrecedenceSelector : FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<FSharpFunc<string, Unit>, Unit> PrintFn;

            [DebuggerNonUserCode]
            internal PrecedenceSelector(FSharpFunc<FSharpFunc<string, Unit>, Unit> printFn)
            {
                this.PrintFn = printFn;
            }

            public override FSharpFunc<FSharpFunc<string, Unit>, Unit> Invoke(int precOut)
            {
                return this.PrintFn;
            }
        }

        /// <summary>
        /// Call printer for the name sat. Like the other call printers, it adds no precedence
        /// number of its own.
        /// </summary>
        [Serializable]
        internal sealed class SatCallPrinter : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> Arguments;

            [DebuggerNonUserCode]
            internal SatCallPrinter(FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> arguments)
            {
                this.Arguments = arguments;
            }

            public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
            {
                Printer.prnFun("sat", this.Arguments, precOut, strFn);
                return null;
            }
        }

        /// <summary>
        /// Addition printer. It shares precedence 40 with SubtractPrinter, so prnInfix receives the
        /// same level for + and -.
        /// </summary>
        [Serializable]
        internal sealed class AddPrinter : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Left;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Right;

            [DebuggerNonUserCode]
            internal AddPrinter(FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> left, FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> right)
            {
                this.Left = left;
                this.Right = right;
            }

            public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
            {
                // Numbers used in this file, from smallest to largest: . at 10, then * / % at 30,
                // + - at 40, the ternary at 110, and the annotation at 115. Changing one value
                // moves that operator relative to all the others in whatever comparison prnInfix
                // makes.
                Printer.prnInfix(40, "+", this.Left, this.Right, precOut, strFn);
                return null;
            }
        }

        /// <summary>
        /// Subtraction printer. It differs from AddPrinter only in the operator text.
        /// </summary>
        [Serializable]
        internal sealed class SubtractPrinter : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Left;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Right;

            [DebuggerNonUserCode]
            internal SubtractPrinter(FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> left, FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> right)
            {
                // Left and Right keep their constructor order. That order matters here because the
                // two operands of a subtraction cannot be swapped.
                this.Left = left;
                this.Right = right;
            }

            public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
            {
                Printer.prnInfix(40, "-", this.Left, this.Right, precOut, strFn);
                return null;
            }
        }

        /// <summary>
        /// Multiplication printer at precedence 30, a smaller number than the 40 used for + and -.
        /// </summary>
        [Serializable]
        internal sealed class MultiplyPrinter2 : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Left;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Right;

            [DebuggerNonUserCode]
            internal MultiplyPrinter2(FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> left, FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> right)
            {
                this.Left = left;
                this.Right = right;
            }

            public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
            {
                Printer.prnInfix(30, "*", this.Left, this.Right, precOut, strFn);
                return null;
            }
        }

        /// <summary>
        /// Division printer at the same level, 30, as MultiplyPrinter2 and ModuloPrinter2.
        /// </summary>
        [Serializable]
        internal sealed class DividePrinter2 : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Left;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Right;

            [DebuggerNonUserCode]
            internal DividePrinter2(FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> left, FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> right)
            {
                this.Left = left;
                this.Right = right;
            }

            public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
            {
                Printer.prnInfix(30, "/", this.Left, this.Right, precOut, strFn);
                return null;
            }
        }

        /// <summary>
        /// Modulo printer. The percent sign is the only thing that distinguishes it from
        /// DividePrinter2.
        /// </summary>
        [Serializable]
        internal sealed class ModuloPrinter2 : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Left;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Right;

            [DebuggerNonUserCode]
            internal ModuloPrinter2(FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> left, FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> right)
            {
                this.Left = left;
                this.Right = right;
            }

            public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
            {
                Printer.prnInfix(30, "%", this.Left, this.Right, precOut, strFn);
                return null;
            }
        }

        /// <summary>
        /// Conditional printer with three child printers. It is the only class here that goes
        /// through prnTernary instead of prnInfix or prnFun.
        /// </summary>
        [Serializable]
        internal sealed class TernaryPrinter3 : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit>
        {
            /// <summary>
            /// The three children are passed to prnTernary in the order Condition, WhenTrue,
            /// WhenFalse, after the separators ? and :.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Condition;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> WhenTrue;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> WhenFalse;

            [DebuggerNonUserCode]
            internal TernaryPrinter3(FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> condition, FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> whenTrue, FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> whenFalse)
            {
                this.Condition = condition;
                this.WhenTrue = whenTrue;
                this.WhenFalse = whenFalse;
            }

            public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
            {
                // Precedence 110 sits above every arithmetic level and just below the annotation's
                // 115.
                Printer.prnTernary(110, "?", ":", this.Condition, this.WhenTrue, this.WhenFalse, precOut, strFn);
                return null;
            }
        }

        [Serializable]
        internal sealed partial class OperandHolder : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit>
        {
            /// <summary>
            /// Operand printer kept by this closure, in the same precedence-then-sink shape as the
            /// other classes' child fields. Like every field in this file, it is public and can be
            /// reassigned.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> arg;
        }
    }
}
