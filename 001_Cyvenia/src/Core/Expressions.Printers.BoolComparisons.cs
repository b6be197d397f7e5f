/*
 * Builds printers for comparison operators and a few helper printers as serializable F# closure
 * objects written in C#. Each comparison class holds printers for its two operands. When invoked
 * with the enclosing expression's precedence and a string sink, it hands both operands to
 * Printer.prnInfix along with its operator text and a fixed precedence of 50. The helper printers
 * do one of four things: wrap a constant string, lift a precedence-independent printer into one
 * that takes a precedence, surround a term with braces, or print a list of terms through
 * Printer.prnSeq. Output goes only through the supplied sink, and a returned null is how F#
 * represents unit.
 */
using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using StrFn = Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>;
using PrnFn = Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>;
using PrecPrnFn = Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>;
using PrecClosure = Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>;

namespace Cyvenia.Core
{
    public static partial class Expressions
    {
        // precOut: precedence of expression in which the term occurs
        [Serializable]
        internal sealed class EqualityInfix : PrecClosure
        {
            /// <summary>
            /// Operand printers, each taking a precedence and then a sink; they are passed
            /// unchanged to Printer.prnInfix.
            /// </summary>
            public PrecPrnFn Left;
            public PrecPrnFn Right;

            /// <summary>
            /// Stores both operands exactly as given, with no null check.
            /// </summary>
            internal EqualityInfix(PrecPrnFn left, PrecPrnFn right)
            {
                this.Left = left;
                this.Right = right;
            }

            /// <summary>
            /// Overriding the two-argument form lets F# callers that supply precOut and strFn
            /// together skip building an intermediate closure.
            /// </summary>
            public override Unit Invoke(int precOut, StrFn strFn)
            {
                // The same 50 is used for ==, < and <= throughout this file, so all three
                // comparisons print at one precedence level relative to precOut.
                Printer.prnInfix(50, "==", Left, Right, precOut, strFn);
                return null;
            }
        }

        /// <summary>
        /// Same output as EqualityInfix: the == operator at precedence 50 over Left and Right.
        /// </summary>
        [Serializable]
        internal sealed class EqualityInfixSecond : PrecClosure
        {
            public PrecPrnFn Left;
            public PrecPrnFn Right;

            internal EqualityInfixSecond(PrecPrnFn left, PrecPrnFn right)
            {
                this.Left = left;
                this.Right = right;
            }

            public override Unit Invoke(int precOut, StrFn strFn)
            {
                Printer.prnInfix(50, "==", Left, Right, precOut, strFn);
                return null;
            }
        }

        /// <summary>
        /// Prints Left &lt; Right through Printer.prnInfix at the same precedence 50 as equality.
        /// </summary>
        [Serializable]
        internal sealed class LessThanInfix : PrecClosure
        {
            public PrecPrnFn Left;
            public PrecPrnFn Right;

            internal LessThanInfix(PrecPrnFn left, PrecPrnFn right)
            {
                this.Left = left;
                this.Right = right;
            }

            public override Unit Invoke(int precOut, StrFn strFn)
            {
                Printer.prnInfix(50, "<", Left, Right, precOut, strFn);
                return null;
            }
        }

        /// <summary>
        /// Prints Left &lt;= Right; the operator text is the only difference from LessThanInfix.
        /// </summary>
        [Serializable]
        internal sealed class LessOrEqualInfix : PrecClosure
        {
            public PrecPrnFn Left;
            public PrecPrnFn Right;

            internal LessOrEqualInfix(PrecPrnFn left, PrecPrnFn right)
            {
                this.Left = left;
                this.Right = right;
            }

            public override Unit Invoke(int precOut, StrFn strFn)
            {
                Printer.prnInfix(50, "<=", Left, Right, precOut, strFn);
                return null;
            }
        }

        /// <summary>
        /// Another == printer with the same behavior as EqualityInfix.
        /// </summary>
        [Serializable]
        internal sealed class EqualityInfixThird : PrecClosure
        {
            public PrecPrnFn Left;
            public PrecPrnFn Right;

            internal EqualityInfixThird(PrecPrnFn left, PrecPrnFn right)
            {
                this.Left = left;
                this.Right = right;
            }

            public override Unit Invoke(int precOut, StrFn strFn)
            {
                Printer.prnInfix(50, "==", Left, Right, precOut, strFn);
                return null;
            }
        }

        /// <summary>
        /// Same behavior as LessThanInfix, printing &lt; at precedence 50.
        /// </summary>
        [Serializable]
        internal sealed class LessThanInfixSecond : PrecClosure
        {
            public PrecPrnFn Left;
            public PrecPrnFn Right;

            internal LessThanInfixSecond(PrecPrnFn left, PrecPrnFn right)
            {
                this.Left = left;
                this.Right = right;
            }

            public override Unit Invoke(int precOut, StrFn strFn)
            {
                Printer.prnInfix(50, "<", Left, Right, precOut, strFn);
                return null;
            }
        }

        /// <summary>
        /// Same behavior as LessOrEqualInfix, printing &lt;= at precedence 50.
        /// </summary>
        [Serializable]
        internal sealed class LessOrEqualInfixSecond : PrecClosure
        {
            public PrecPrnFn Left;
            public PrecPrnFn Right;

            internal LessOrEqualInfixSecond(PrecPrnFn left, PrecPrnFn right)
            {
                this.Left = left;
                this.Right = right;
            }

            public override Unit Invoke(int precOut, StrFn strFn)
            {
                Printer.prnInfix(50, "<=", Left, Right, precOut, strFn);
                return null;
            }
        }

        /// <summary>
        /// Another == printer with the same behavior as EqualityInfix.
        /// </summary>
        [Serializable]
        internal sealed class EqualityInfixFourth : PrecClosure
        {
            public PrecPrnFn Left;
            public PrecPrnFn Right;

            internal EqualityInfixFourth(PrecPrnFn left, PrecPrnFn right)
            {
                this.Left = left;
                this.Right = right;
            }

            public override Unit Invoke(int precOut, StrFn strFn)
            {
                Printer.prnInfix(50, "==", Left, Right, precOut, strFn);
                return null;
            }
        }

        /// <summary>
        /// Same behavior as LessThanInfix.
        /// </summary>
        [Serializable]
        internal sealed class LessThanInfixThird : PrecClosure
        {
            public PrecPrnFn Left;
            public PrecPrnFn Right;

            internal LessThanInfixThird(PrecPrnFn left, PrecPrnFn right)
            {
                this.Left = left;
                this.Right = right;
            }

            public override Unit Invoke(int precOut, StrFn strFn)
            {
                Printer.prnInfix(50, "<", Left, Right, precOut, strFn);
                return null;
            }
        }

        /// <summary>
        /// Same behavior as LessOrEqualInfix.
        /// </summary>
        [Serializable]
        internal sealed class LessOrEqualInfixThird : PrecClosure
        {
            public PrecPrnFn Left;
            public PrecPrnFn Right;

            internal LessOrEqualInfixThird(PrecPrnFn left, PrecPrnFn right)
            {
                this.Left = left;
                this.Right = right;
            }

            public override Unit Invoke(int precOut, StrFn strFn)
            {
                Printer.prnInfix(50, "<=", Left, Right, precOut, strFn);
                return null;
            }
        }

        /// <summary>
        /// Prints a fixed string by passing it to the sink unchanged on every call; for example,
        /// Text "x" yields the single call strFn("x").
        /// </summary>
        [Serializable]
        internal sealed class StringPrinter : PrnFn
        {
            public string Text;

            internal StringPrinter(string text)
            {
                this.Text = text;
            }

            public override Unit Invoke(StrFn strFn)
            {
                // Returns the sink's own result, so the unit value comes from strFn rather than
                // from a literal null.
                return strFn.Invoke(Text);
            }
        }

        /// <summary>
        /// Adapts a printer that takes no precedence into the precedence-taking form that the infix
        /// classes expect for their operands.
        /// </summary>
        [Serializable]
        internal sealed class PrecedenceFixedPrinter : PrecPrnFn
        {
            public PrnFn Printer;

            internal PrecedenceFixedPrinter(PrnFn printer)
            {
                this.Printer = printer;
            }

            /// <summary>
            /// precOut is discarded and the same Printer instance is returned on every call, so the
            /// wrapped output cannot depend on the enclosing precedence.
            /// </summary>
            public override PrnFn Invoke(int precOut)
            {
                return Printer;
            }
        }

        /// <summary>
        /// Wraps a term in braces, writing "{", the term and then "}" to the same sink, in that
        /// order.
        /// </summary>
        [Serializable]
        internal sealed class BracedPrinter : PrecClosure
        {
            public PrecPrnFn arg;

            internal BracedPrinter(PrecPrnFn arg)
            {
                this.arg = arg;
            }

            public override Unit Invoke(int precOut, StrFn strFn)
            {
                strFn.Invoke("{");
                // The inner term receives precedence 1000 instead of precOut, so its output is the
                // same wherever the braced form sits. InvokeFast uses the two-argument Invoke when
                // arg is an optimized closure and otherwise applies the arguments one at a time.
                FSharpFunc<int, StrFn>.InvokeFast<Unit>(arg, 1000, strFn);
                // The closing brace's sink result becomes the return value.
                return strFn.Invoke("}");
            }
        }

        /// <summary>
        /// Prints a list of terms by forwarding the list and the enclosing precedence to
        /// Printer.prnSeq.
        /// </summary>
        [Serializable]
        internal sealed class SequencePrinter : PrecClosure
        {
            /// <summary>
            /// The F# list is stored as passed and handed to Printer.prnSeq on each call.
            /// </summary>
            public FSharpList<PrecPrnFn> Items;

            internal SequencePrinter(FSharpList<PrecPrnFn> items)
            {
                this.Items = items;
            }

            public override Unit Invoke(int precOut, StrFn strFn)
            {
                Printer.prnSeq(Items, precOut, strFn);
                return null;
            }
        }

        /// <summary>
        /// Same behavior as StringPrinter: sends str to the sink once each time it is invoked.
        /// </summary>
        [Serializable]
        internal sealed class LiteralStringPrinter : PrnFn
        {
            public string str;

            internal LiteralStringPrinter(string str)
            {
                this.str = str;
            }

            public override Unit Invoke(StrFn strFn)
            {
                return strFn.Invoke(str);
            }
        }

        /// <summary>
        /// Same behavior as PrecedenceFixedPrinter: precOut is ignored and the stored Printer is
        /// returned.
        /// </summary>
        [Serializable]
        internal sealed class PrecedenceFixedPrinterAlt : PrecPrnFn
        {
            public PrnFn Printer;

            internal PrecedenceFixedPrinterAlt(PrnFn printer)
            {
                this.Printer = printer;
            }

            public override PrnFn Invoke(int precOut)
            {
                return Printer;
            }
        }
    }
}
