/*
 * Closure objects that together form a precedence-aware pretty printer for expressions. A
 * PrecPrinter takes the precedence of the surrounding context and a string sink, and writes text
 * fragments to that sink in order. Leaf printers write fixed or stored text. Holder classes lift a
 * StrPrinter to a PrecPrinter by ignoring the precedence. Composite printers keep their child
 * PrecPrinters in fields and pass them, with a precedence constant and the caller's precOut and
 * sink, to Printer helpers, or they invoke them directly between delimiters. No state is shared
 * between instances beyond each object's own public, mutable fields.
 */
using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using StrPrinter = Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>;
using PrecPrinter = Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>;

namespace Cyvenia.Core
{
    public static partial class Expressions
    {
        // Printer that ignores the surrounding precedence
        [Serializable]
        internal sealed class PrecedenceFixedPrinter2 : PrecPrinter
        {
            /// <summary>
            /// The same StrPrinter is returned for every precedence, so this text is never
            /// parenthesized by the context.
            /// </summary>
            public StrPrinter prnFn;

            internal PrecedenceFixedPrinter2(StrPrinter prnFn)
            {
                this.prnFn = prnFn;
            }

            /// <summary>
            /// precOut is accepted only to fit the PrecPrinter shape and is otherwise unused.
            /// </summary>
            public override StrPrinter Invoke(int precOut)
            {
                return prnFn;
            }
        }

        // Binary infix operator "." between two printers
        [Serializable]
        internal sealed class DotInfixPrinter4 : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit>
        {
            /// <summary>
            /// Left and Right are the operand printers, handed unchanged to prnInfix.
            /// </summary>
            public PrecPrinter Left;
            public PrecPrinter Right;

            internal DotInfixPrinter4(PrecPrinter left, PrecPrinter right)
            {
                this.Left = left;
                this.Right = right;
            }

            public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
            {
                // 10 is the precedence given to "." here. Whether parentheses appear is decided
                // inside prnInfix from this value and precOut.
                Printer.prnInfix(10, ".", Left, Right, precOut, strFn);
                // F# represents the unit value as null, so this is the normal unit result.
                return null;
            }
        }

        // Binary infix operator ": " between two printers
        [Serializable]
        internal sealed class ColonInfixPrinter2 : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit>
        {
            public PrecPrinter Left;
            public PrecPrinter Right;

            internal ColonInfixPrinter2(PrecPrinter left, PrecPrinter right)
            {
                this.Left = left;
                this.Right = right;
            }

            public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
            {
                // 115 is the precedence for ": ". It uses the same operator text and value as
                // AnnotatedInfixPrinter, so both produce identical output for the same operands.
                Printer.prnInfix(115, ": ", Left, Right, precOut, strFn);
                return null;
            }
        }

        // Selects the pretty printer of an expression
        [Serializable]
        internal sealed class PprinterSelector : FSharpFunc<Expressions.Expr, PrecPrinter>
        {
            internal PprinterSelector()
            {
            }

            public override PrecPrinter Invoke(Expressions.Expr x)
            {
                // Returns the printer already stored on the expression. A null x throws
                // NullReferenceException.
                return x.pprinter;
            }

            /// <summary>
            /// The class has no fields, so one shared instance serves every call.
            /// </summary>
            internal static readonly Expressions.PprinterSelector Instance = new Expressions.PprinterSelector();
        }

        [Serializable]
        internal sealed class ArrayPrinter : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit>
        {
            /// <summary>
            /// Element printers in the order they are printed. The list is passed whole to prnArr.
            /// </summary>
            public FSharpList<PrecPrinter> Elements;

            internal ArrayPrinter(FSharpList<PrecPrinter> elements)
            {
                this.Elements = elements;
            }

            public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
            {
                // Layout and separators for the elements are left entirely to prnArr. This class
                // only forwards the list, precOut and the sink.
                Printer.prnArr(Elements, precOut, strFn);
                return null;
            }
        }

        // Conditional expression printed as (c ? t : e)
        [Serializable]
        internal sealed class TernaryPrinter4 : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit>
        {
            /// <summary>
            /// Condition, WhenTrue and WhenFalse are printed in that order around the "?" and ":"
            /// markers by prnTernary.
            /// </summary>
            public PrecPrinter Condition;
            public PrecPrinter WhenTrue;
            public PrecPrinter WhenFalse;

            internal TernaryPrinter4(PrecPrinter condition, PrecPrinter whenTrue, PrecPrinter whenFalse)
            {
                this.Condition = condition;
                this.WhenTrue = whenTrue;
                this.WhenFalse = whenFalse;
            }

            public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
            {
                // 110 is the precedence of the conditional form. For example, condition c, true
                // branch t and false branch e are passed with markers "?" and ":".
                Printer.prnTernary(110, "?", ":", Condition, WhenTrue, WhenFalse, precOut, strFn);
                return null;
            }
        }

        [Serializable]
        internal sealed class ParenthesizedPrinter3 : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit>
        {
            /// <summary>
            /// Inner printer written between the parentheses.
            /// </summary>
            public PrecPrinter arg;

            internal ParenthesizedPrinter3(PrecPrinter arg)
            {
                this.arg = arg;
            }

            public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
            {
                // The opening parenthesis is written before the inner text, so the sink receives
                // "(", the inner fragments, then ")".
                strFn.Invoke("(");
                // A fixed 1000 replaces the caller's precOut. Output inside the explicit
                // parentheses therefore does not depend on the surrounding context.
                FSharpFunc<int, FSharpFunc<string, Unit>>.InvokeFast<Unit>(arg, 1000, strFn);
                // The unit from the final sink call becomes this method's result.
                return strFn.Invoke(")");
            }
        }

        [Serializable]
        internal sealed class CasePrinter4 : FSharpFunc<Tuple<Expressions.BoolExpr, Expressions.ArrExpr>, PrecPrinter>
        {
            /// <summary>
            /// No constructor sets this field, so it must be assigned before Invoke. Otherwise the
            /// call throws NullReferenceException.
            /// </summary>
            public Expressions.ArrExpr @this;

            public override PrecPrinter Invoke(Tuple<Expressions.BoolExpr, Expressions.ArrExpr> tupledArg)
            {
                Expressions.BoolExpr condition = tupledArg.Item1;
                Expressions.ArrExpr value = tupledArg.Item2;
                // The tuple is split into the condition and value, and the printer comes from the
                // stored ArrExpr's pprinterCase.
                return this.@this.pprinterCase(condition, value);
            }
        }

        [Serializable]
        internal sealed class DefaultPrinter4 : StrPrinter
        {
            internal DefaultPrinter4()
            {
            }

            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                // Writes the keyword "default" as a single fragment, whatever the context.
                return strFn.Invoke("default");
            }

            /// <summary>
            /// Stateless, so a single instance is reused.
            /// </summary>
            internal static readonly Expressions.DefaultPrinter4 Instance = new Expressions.DefaultPrinter4();
        }

        [Serializable]
        internal sealed class PrecedenceFunctionHolder : PrecPrinter
        {
            /// <summary>
            /// Returned for every precedence, the same way as in PrecedenceFixedPrinter2.
            /// </summary>
            public StrPrinter prnFn;

            internal PrecedenceFunctionHolder(StrPrinter prnFn)
            {
                this.prnFn = prnFn;
            }

            public override StrPrinter Invoke(int precOut)
            {
                return prnFn;
            }
        }

        [Serializable]
        internal sealed class AnnotatedInfixPrinter : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit>
        {
            public PrecPrinter Left;
            public PrecPrinter Right;

            internal AnnotatedInfixPrinter(PrecPrinter left, PrecPrinter right)
            {
                this.Left = left;
                this.Right = right;
            }

            public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
            {
                // Same precedence (115) and text as ColonInfixPrinter2.
                Printer.prnInfix(115, ": ", Left, Right, precOut, strFn);
                return null;
            }
        }

        [Serializable]
        internal sealed class CaseListPrinter2 : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit>
        {
            /// <summary>
            /// Case printers passed together to prnFun under the name "case".
            /// </summary>
            public FSharpList<PrecPrinter> Cases;

            internal CaseListPrinter2(FSharpList<PrecPrinter> cases)
            {
                this.Cases = cases;
            }

            public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
            {
                // prnFun receives the name "case", the case printers, precOut and the sink. How
                // the cases are arranged is decided there.
                Printer.prnFun("case", Cases, precOut, strFn);
                return null;
            }
        }

        [Serializable]
        internal sealed class StringPrinter3 : StrPrinter
        {
            /// <summary>
            /// Written to the sink exactly as stored, with no escaping or precedence check.
            /// </summary>
            public string Text;

            internal StringPrinter3(string text)
            {
                this.Text = text;
            }

            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                return strFn.Invoke(Text);
            }
        }

        [Serializable]
        internal sealed class PrinterFunctionHolder : PrecPrinter
        {
            /// <summary>
            /// Another precedence-independent holder. Invoke returns this StrPrinter for any
            /// precOut.
            /// </summary>
            public StrPrinter prnFn;

            internal PrinterFunctionHolder(StrPrinter prnFn)
            {
                this.prnFn = prnFn;
            }

            public override StrPrinter Invoke(int precOut)
            {
                return prnFn;
            }
        }

        [Serializable]
        internal sealed class BracketedPrinter4 : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit>
        {
            /// <summary>
            /// Inner printer written between the square brackets.
            /// </summary>
            public PrecPrinter arg;

            internal BracketedPrinter4(PrecPrinter arg)
            {
                this.arg = arg;
            }

            public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
            {
                // This follows the parenthesized printer's sequence, but with "[" and "]" as
                // delimiters.
                strFn.Invoke("[");
                // A fixed 1000 is used here as well, so the caller's precOut has no effect on the
                // bracketed contents.
                FSharpFunc<int, FSharpFunc<string, Unit>>.InvokeFast<Unit>(arg, 1000, strFn);
                return strFn.Invoke("]");
            }
        }

        [Serializable]
        internal sealed class SequencePrinter3 : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit>
        {
            /// <summary>
            /// Items are forwarded in list order to prnSeq.
            /// </summary>
            public FSharpList<PrecPrinter> Items;

            internal SequencePrinter3(FSharpList<PrecPrinter> items)
            {
                this.Items = items;
            }

            public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
            {
                // Separators and any parenthesization for the sequence come from prnSeq, which
                // also receives precOut.
                Printer.prnSeq(Items, precOut, strFn);
                return null;
            }
        }

        [Serializable]
        internal sealed class LiteralPrinter : StrPrinter
        {
            /// <summary>
            /// Emitted in a single sink call, exactly like StringPrinter3.
            /// </summary>
            public string Value;

            internal LiteralPrinter(string value)
            {
                this.Value = value;
            }

            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                return strFn.Invoke(Value);
            }
        }

        [Serializable]
        internal sealed class PrinterProvider2 : PrecPrinter
        {
            /// <summary>
            /// Returned unchanged for every precedence value.
            /// </summary>
            public StrPrinter prnFn;

            internal PrinterProvider2(StrPrinter prnFn)
            {
                this.prnFn = prnFn;
            }

            public override StrPrinter Invoke(int precOut)
            {
                return prnFn;
            }
        }

        [Serializable]
        internal sealed class QualifiedInfixPrinter : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit>
        {
            public PrecPrinter Left;
            public PrecPrinter Right;

            internal QualifiedInfixPrinter(PrecPrinter left, PrecPrinter right)
            {
                this.Left = left;
                this.Right = right;
            }

            public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
            {
                // Same precedence 10 and "." text as DotInfixPrinter4, so both give identical
                // output for the same operands.
                Printer.prnInfix(10, ".", Left, Right, precOut, strFn);
                return null;
            }
        }
    }
}
