/*
 * Builds pretty-printers for arithmetic and control expressions as F# function objects. Each one
 * takes a precedence level and a string sink, and it writes its text through that sink. The binary
 * operator classes hold left and right sub-printers and pass them, with a fixed precedence and
 * operator text, to Printer.prnInfix. The list-holding classes pass a name and their element
 * printers to Printer.prnFun or Printer.prnSeq. The bracket classes write their delimiters
 * themselves around a child printed at level 1000. Sub-printers share the same
 * precedence-then-sink shape as the classes, so printers nest to any depth.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;
using System.Diagnostics;

namespace Cyvenia.Core;

public static partial class Expressions
{
    /// <summary>
    /// Prints a subtraction at precedence 40, the only binary level here between the multiplicative
    /// group at 30 and the ternary at 110. Deriving from OptimizedClosures.FSharpFunc lets F#
    /// callers supply the precedence and the sink in one Invoke call instead of two curried calls.
    /// </summary>
    [Serializable]
    internal sealed class SubtractionPrinter : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit>
    {
        /// <summary>
        /// Printer for the left operand; it takes a precedence and then the sink, which is the same
        /// shape as this class, so any printer in this file can be stored here.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Left;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Right;

        [DebuggerNonUserCode]
        internal SubtractionPrinter(FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> left, FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> right)
        {
            this.Left = left;
            this.Right = right;
        }

        /// <summary>
        /// precOut is the precedence of the surrounding context and is forwarded unchanged with 40
        /// and "-", leaving Printer.prnInfix to decide how the operands and operator are written.
        /// Returning null is how F# represents unit.
        /// </summary>
        public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
        {
            Printer.prnInfix(40, "-", Left, Right, precOut, strFn);
            return null;
        }
    }

    /// <summary>
    /// Prints a multiplication at level 30; DividePrinter, ModuloPrinter and PowerPrinter below use
    /// this same level and differ only in the operator text they pass.
    /// </summary>
    [Serializable]
    internal sealed class MultiplyPrinter : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Left;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Right;

        [DebuggerNonUserCode]
        internal MultiplyPrinter(FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> left, FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> right)
        {
            this.Left = left;
            this.Right = right;
        }

        public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
        {
            // Left and Right are passed in that order, so swapping the constructor arguments swaps
            // the printed operands.
            Printer.prnInfix(30, "*", Left, Right, precOut, strFn);
            return null;
        }
    }

    /// <summary>
    /// Prints a division; apart from writing "/", it matches MultiplyPrinter exactly.
    /// </summary>
    [Serializable]
    internal sealed class DividePrinter : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Left;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Right;

        [DebuggerNonUserCode]
        internal DividePrinter(FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> left, FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> right)
        {
            this.Left = left;
            this.Right = right;
        }

        public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
        {
            Printer.prnInfix(30, "/", Left, Right, precOut, strFn);
            return null;
        }
    }

    /// <summary>
    /// Prints a modulo at level 30, writing "%".
    /// </summary>
    [Serializable]
    internal sealed class ModuloPrinter : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Left;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Right;

        [DebuggerNonUserCode]
        internal ModuloPrinter(FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> left, FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> right)
        {
            this.Left = left;
            this.Right = right;
        }

        public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
        {
            Printer.prnInfix(30, "%", Left, Right, precOut, strFn);
            return null;
        }
    }

    /// <summary>
    /// Prints a power. It passes 30, the same level as "*", so prnInfix receives no precedence that
    /// sets "**" apart from the other level-30 operators.
    /// </summary>
    [Serializable]
    internal sealed class PowerPrinter : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Left;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Right;

        [DebuggerNonUserCode]
        internal PowerPrinter(FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> left, FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> right)
        {
            this.Left = left;
            this.Right = right;
        }

        public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
        {
            Printer.prnInfix(30, "**", Left, Right, precOut, strFn);
            return null;
        }
    }

    /// <summary>
    /// Prints a log2 call by giving the name "log2" and the argument printers to Printer.prnFun.
    /// The list goes through untouched, so an empty or one-element list is printed however prnFun
    /// handles it.
    /// </summary>
    [Serializable]
    internal sealed class Log2Printer : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> Elements;

        [DebuggerNonUserCode]
        internal Log2Printer(FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> elements)
        {
            this.Elements = elements;
        }

        public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
        {
            Printer.prnFun("log2", Elements, precOut, strFn);
            return null;
        }
    }

    /// <summary>
    /// Prints a conditional from three sub-printers at level 110 via Printer.prnTernary, with "?"
    /// and ":" as the two separators.
    /// </summary>
    [Serializable]
    internal sealed class TernaryPrinter2 : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Condition;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> WhenTrue;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> WhenFalse;

        [DebuggerNonUserCode]
        internal TernaryPrinter2(FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> condition, FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> whenTrue, FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> whenFalse)
        {
            this.Condition = condition;
            this.WhenTrue = whenTrue;
            this.WhenFalse = whenFalse;
        }

        public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
        {
            // The sub-printers go in condition, true-branch, false-branch order; reordering them
            // here or in the constructor would move the printed branches.
            Printer.prnTernary(110, "?", ":", Condition, WhenTrue, WhenFalse, precOut, strFn);
            return null;
        }
    }

    /// <summary>
    /// Wraps a single child printer in round brackets that it writes itself rather than through
    /// Printer.
    /// </summary>
    [Serializable]
    internal sealed class ParenthesizedPrinter2 : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> arg;

        [DebuggerNonUserCode]
        internal ParenthesizedPrinter2(FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> arg)
        {
            this.arg = arg;
        }

        public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
        {
            strFn.Invoke("(");
            // The child is printed at level 1000, above every other level in this file (115 is the
            // next highest), because the brackets written on either side already group it.
            FSharpFunc<int, FSharpFunc<string, Unit>>.InvokeFast(arg, 1000, strFn);
            // Unlike most printers here, this returns the sink's own result for the closing
            // bracket instead of null.
            return strFn.Invoke(")");
        }
    }

    [Serializable]
    internal sealed class CaseArmPrinter : FSharpFunc<Tuple<BoolExpr, NatExpr>, FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>>
    {
        /// <summary>
        /// There is no constructor, so this must be assigned before Invoke, or the call throws
        /// NullReferenceException.
        /// </summary>
        public NatExpr @this;

        public override FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Invoke(Tuple<BoolExpr, NatExpr> tupledArg)
        {
            return @this.pprinterCase(tupledArg.Item1, tupledArg.Item2);
        }
    }

    /// <summary>
    /// Writes the keyword "default". It takes only the sink, so it has no precedence to consult.
    /// </summary>
    [Serializable]
    internal sealed class DefaultPrinter2 : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
        /// <summary>
        /// One shared instance is enough because the printer holds no state.
        /// </summary>
        internal static readonly DefaultPrinter2 Instance = new();

        [DebuggerNonUserCode]
        internal DefaultPrinter2()
        {
        }

        public override Unit Invoke(FSharpFunc<string, Unit> strFn)
        {
            return strFn.Invoke("default");
        }
    }

    /// <summary>
    /// Lifts a sink-only printer to the precedence-taking shape by ignoring precOut and returning
    /// the stored function. For example, DefaultPrinter2.Instance wrapped here can sit in the same
    /// lists as the other printers.
    /// </summary>
    [Serializable]
    internal sealed class PrinterHolder : FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<FSharpFunc<string, Unit>, Unit> PrintFn;

        [DebuggerNonUserCode]
        internal PrinterHolder(FSharpFunc<FSharpFunc<string, Unit>, Unit> printFn)
        {
            this.PrintFn = printFn;
        }

        public override FSharpFunc<FSharpFunc<string, Unit>, Unit> Invoke(int precOut)
        {
            // The same stored function comes back for every precedence, so its output never
            // changes with context.
            return PrintFn;
        }
    }

    /// <summary>
    /// Prints a type annotation as left, ": ", right at level 115, the highest operator level in
    /// this file; the operator text carries its own trailing space.
    /// </summary>
    [Serializable]
    internal sealed class TypeAnnotationPrinter3 : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Left;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Right;

        [DebuggerNonUserCode]
        internal TypeAnnotationPrinter3(FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> left, FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> right)
        {
            this.Left = left;
            this.Right = right;
        }

        public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
        {
            Printer.prnInfix(115, ": ", Left, Right, precOut, strFn);
            return null;
        }
    }

    /// <summary>
    /// Prints a case construct by giving the name "case" and the arm printers, in list order, to
    /// Printer.prnFun.
    /// </summary>
    [Serializable]
    internal sealed class CaseListPrinter : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> Elements;

        [DebuggerNonUserCode]
        internal CaseListPrinter(FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> elements)
        {
            this.Elements = elements;
        }

        public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
        {
            Printer.prnFun("case", Elements, precOut, strFn);
            return null;
        }
    }

    /// <summary>
    /// Prints a next construct by giving the name "next" and the element printers to
    /// Printer.prnFun.
    /// </summary>
    [Serializable]
    internal sealed class NextPrinter3 : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> Elements;

        [DebuggerNonUserCode]
        internal NextPrinter3(FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> elements)
        {
            this.Elements = elements;
        }

        public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
        {
            Printer.prnFun("next", Elements, precOut, strFn);
            return null;
        }
    }

    /// <summary>
    /// Prints a cont construct by giving the name "cont" and the element printers to
    /// Printer.prnFun.
    /// </summary>
    [Serializable]
    internal sealed class ContinuationPrinter2 : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> Elements;

        [DebuggerNonUserCode]
        internal ContinuationPrinter2(FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> elements)
        {
            this.Elements = elements;
        }

        public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
        {
            Printer.prnFun("cont", Elements, precOut, strFn);
            return null;
        }
    }

    /// <summary>
    /// Follows the same pattern as ParenthesizedPrinter2 but with square brackets. The child is
    /// printed at level 1000 between "[" and "]", and the sink's result for "]" is returned.
    /// </summary>
    [Serializable]
    internal sealed class BracketPrinter : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> arg;

        [DebuggerNonUserCode]
        internal BracketPrinter(FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> arg)
        {
            this.arg = arg;
        }

        public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
        {
            strFn.Invoke("[");
            FSharpFunc<int, FSharpFunc<string, Unit>>.InvokeFast(arg, 1000, strFn);
            return strFn.Invoke("]");
        }
    }

    /// <summary>
    /// Gives the whole element list and the outer precedence to Printer.prnSeq, choosing no name or
    /// separator here.
    /// </summary>
    [Serializable]
    internal sealed class SeqPrinter : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> Elements;

        [DebuggerNonUserCode]
        internal SeqPrinter(FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> elements)
        {
            this.Elements = elements;
        }

        public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
        {
            Printer.prnSeq(Elements, precOut, strFn);
            return null;
        }
    }
}
