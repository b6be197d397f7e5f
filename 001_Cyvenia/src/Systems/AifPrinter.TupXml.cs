/*
 * Builds deferred XML printers for expression nodes. Each class is an F# function value that
 * stores its content when built and writes nothing until it is invoked with a string sink. Most
 * classes pair a fixed tag with an attribute list and child printers and pass them to
 * Printer.PrnXMLElem. The children are printers of the same shape, so nested elements form a tree
 * that the sink receives once the outermost printer runs. The list classes go to Printer.PrnList,
 * the application classes pair a list with a per-item function for Printer.PrnApp, and two
 * stateless adapters turn an expression or a guard/value pair into such a printer.
 */
using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Cyvenia.Core;
using static Cyvenia.Core.Expressions;

namespace Cyvenia.Systems;

public static partial class AifPrinter
{
    // ==================================================================
    // EXPRESSION PRINTERS
    // ==================================================================

    internal sealed partial class ArrayAccessPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
        /// <summary>
        /// The constructor only stores its arguments, so building a tree of these printers writes
        /// nothing; the sink chosen at Invoke decides where the text goes.
        /// </summary>
        internal ArrayAccessPrinter(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
        {
            this.attributes = attributes;
            this.childs = childs;
        }

        /// <summary>
        /// Runs the element printer against the given sink; the same instance can be invoked again
        /// with another sink and will emit the same element.
        /// </summary>
        public override Unit Invoke(FSharpFunc<string, Unit> strFn)
        {
            Printer.PrnXMLElem("arrAcc", attributes, childs, strFn);
            // F# represents the unit value as null in compiled code, so null is the normal result
            // of a side-effecting F# function here.
            return null;
        }
    }

    [Serializable]
    internal sealed class TupleAccessPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
        /// <summary>
        /// These fields are public and mutable, so reassigning them before Invoke changes what gets
        /// printed.
        /// </summary>
        public FSharpList<Tuple<string, string>> attributes;
        public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

        internal TupleAccessPrinter(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
        {
            this.attributes = attributes;
            this.childs = childs;
        }

        public override Unit Invoke(FSharpFunc<string, Unit> strFn)
        {
            // Emits under the "tupAcc" tag, the same tag TupleAccessElemPrinter uses, so both give
            // identical output for identical attributes and children.
            Printer.PrnXMLElem("tupAcc", attributes, childs, strFn);
            return null;
        }
    }

    [Serializable]
    internal sealed class IfPrinter2 : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
        public FSharpList<Tuple<string, string>> attributes;
        public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

        internal IfPrinter2(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
        {
            this.attributes = attributes;
            this.childs = childs;
        }

        public override Unit Invoke(FSharpFunc<string, Unit> strFn)
        {
            // Uses the "if" tag, as IfElemPrinter does.
            Printer.PrnXMLElem("if", attributes, childs, strFn);
            return null;
        }
    }

    [Serializable]
    internal sealed class ListPrinter3 : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
        /// <summary>
        /// Holds already-built child printers rather than raw expressions, so no conversion happens
        /// at this level.
        /// </summary>
        public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> seqL;

        internal ListPrinter3(FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> seqL)
        {
            this.seqL = seqL;
        }

        public override Unit Invoke(FSharpFunc<string, Unit> strFn)
        {
            // The whole list and the sink go to Printer.PrnList in one call; this class adds no
            // tag of its own.
            Printer.PrnList(seqL, strFn);
            return null;
        }
    }

    [Serializable]
    internal sealed class VarPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
        public FSharpList<Tuple<string, string>> attributes;
        public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

        internal VarPrinter(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
        {
            this.attributes = attributes;
            this.childs = childs;
        }

        public override Unit Invoke(FSharpFunc<string, Unit> strFn)
        {
            Printer.PrnXMLElem("var", attributes, childs, strFn);
            return null;
        }
    }

    [Serializable]
    internal sealed class ExprPrinter : FSharpFunc<Expr, FSharpFunc<FSharpFunc<string, Unit>, Unit>>
    {
        /// <summary>
        /// The adapter keeps no state, so one shared instance is enough wherever an
        /// expression-to-printer function is needed.
        /// </summary>
        internal static readonly ExprPrinter Instance = new ExprPrinter();

        internal ExprPrinter()
        {
        }

        public override FSharpFunc<FSharpFunc<string, Unit>, Unit> Invoke(Expr expr)
        {
            // Returns a printer for the expression without writing anything; the output happens
            // only when the returned function is given a sink.
            return PrnXMLExpr(expr);
        }
    }

    [Serializable]
    internal sealed class AppPrinter4 : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
        /// <summary>
        /// The raw expressions are kept unconverted; PrintFn turns them into printers.
        /// </summary>
        public FSharpList<Expr> ExprList;
        public FSharpFunc<Expr, FSharpFunc<FSharpFunc<string, Unit>, Unit>> PrintFn;

        internal AppPrinter4(FSharpList<Expr> exprList, FSharpFunc<Expr, FSharpFunc<FSharpFunc<string, Unit>, Unit>> printFn)
        {
            ExprList = exprList;
            PrintFn = printFn;
        }

        public override Unit Invoke(FSharpFunc<string, Unit> strFn)
        {
            // PrintFn is not applied in the constructor, so any conversion of the expressions
            // happens inside Printer.PrnApp during this call.
            Printer.PrnApp<Expr>(PrintFn, ExprList, strFn);
            return null;
        }
    }

    [Serializable]
    internal sealed class TupOfExprListPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
        public FSharpList<Tuple<string, string>> attributes;
        public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

        internal TupOfExprListPrinter(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
        {
            this.attributes = attributes;
            this.childs = childs;
        }

        public override Unit Invoke(FSharpFunc<string, Unit> strFn)
        {
            // Emits under the "tupOfExprL" tag.
            Printer.PrnXMLElem("tupOfExprL", attributes, childs, strFn);
            return null;
        }
    }

    [Serializable]
    internal sealed class ItePrinter2 : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
        public FSharpList<Tuple<string, string>> attributes;
        public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

        internal ItePrinter2(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
        {
            this.attributes = attributes;
            this.childs = childs;
        }

        public override Unit Invoke(FSharpFunc<string, Unit> strFn)
        {
            // Emits under the "ite" tag, separate from the plain "if" tag used by IfPrinter2.
            Printer.PrnXMLElem("ite", attributes, childs, strFn);
            return null;
        }
    }

    [Serializable]
    internal sealed class DefaultPrinter2 : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
        public FSharpList<Tuple<string, string>> attributes;
        public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

        internal DefaultPrinter2(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
        {
            this.attributes = attributes;
            this.childs = childs;
        }

        public override Unit Invoke(FSharpFunc<string, Unit> strFn)
        {
            // Emits under the "default" tag.
            Printer.PrnXMLElem("default", attributes, childs, strFn);
            return null;
        }
    }

    [Serializable]
    internal sealed class TupCasePrinter : FSharpFunc<Tuple<BoolExpr, TupExpr>, FSharpFunc<FSharpFunc<string, Unit>, Unit>>
    {
        /// <summary>
        /// The adapter keeps no state, so one shared instance is enough.
        /// </summary>
        internal static readonly TupCasePrinter Instance = new TupCasePrinter();

        internal TupCasePrinter()
        {
        }

        /// <summary>
        /// Takes the guard and value as a single tuple, which lets it serve as the per-item
        /// function of TupCaseListPrinter over a list of pairs.
        /// </summary>
        public override FSharpFunc<FSharpFunc<string, Unit>, Unit> Invoke(Tuple<BoolExpr, TupExpr> tupledArg)
        {
            // Item1 is the boolean guard and Item2 the tuple value; both are passed to
            // PrnXMLTupCase in that order.
            BoolExpr guard = tupledArg.Item1;
            TupExpr value = tupledArg.Item2;
            return PrnXMLTupCase(guard, value);
        }
    }

    [Serializable]
    internal sealed class TupCaseListPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
        /// <summary>
        /// Each pair is a guard condition and the tuple value tied to it.
        /// </summary>
        public FSharpList<Tuple<BoolExpr, TupExpr>> Cases;
        public FSharpFunc<Tuple<BoolExpr, TupExpr>, FSharpFunc<FSharpFunc<string, Unit>, Unit>> PrintFn;

        internal TupCaseListPrinter(FSharpList<Tuple<BoolExpr, TupExpr>> cases, FSharpFunc<Tuple<BoolExpr, TupExpr>, FSharpFunc<FSharpFunc<string, Unit>, Unit>> printFn)
        {
            Cases = cases;
            PrintFn = printFn;
        }

        public override Unit Invoke(FSharpFunc<string, Unit> strFn)
        {
            // This is the same PrnApp path as AppPrinter4, with the generic parameter set to the
            // guard/value pair, so the cases are converted only at print time.
            Printer.PrnApp<Tuple<BoolExpr, TupExpr>>(PrintFn, Cases, strFn);
            return null;
        }
    }

    [Serializable]
    internal sealed class CasePrinter2 : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
        public FSharpList<Tuple<string, string>> attributes;
        public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

        internal CasePrinter2(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
        {
            this.attributes = attributes;
            this.childs = childs;
        }

        public override Unit Invoke(FSharpFunc<string, Unit> strFn)
        {
            // Emits under the "case" tag.
            Printer.PrnXMLElem("case", attributes, childs, strFn);
            return null;
        }
    }

    [Serializable]
    internal sealed class ArrayAccessElemPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
        public FSharpList<Tuple<string, string>> attributes;
        public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

        internal ArrayAccessElemPrinter(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
        {
            this.attributes = attributes;
            this.childs = childs;
        }

        public override Unit Invoke(FSharpFunc<string, Unit> strFn)
        {
            // Uses the same "arrAcc" tag as ArrayAccessPrinter, so both classes emit identical
            // elements for the same input.
            Printer.PrnXMLElem("arrAcc", attributes, childs, strFn);
            return null;
        }
    }

    [Serializable]
    internal sealed class TupleAccessElemPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
        public FSharpList<Tuple<string, string>> attributes;
        public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

        internal TupleAccessElemPrinter(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
        {
            this.attributes = attributes;
            this.childs = childs;
        }

        public override Unit Invoke(FSharpFunc<string, Unit> strFn)
        {
            // Uses the same "tupAcc" tag as TupleAccessPrinter.
            Printer.PrnXMLElem("tupAcc", attributes, childs, strFn);
            return null;
        }
    }

    [Serializable]
    internal sealed class IfElemPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
        public FSharpList<Tuple<string, string>> attributes;
        public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

        internal IfElemPrinter(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
        {
            this.attributes = attributes;
            this.childs = childs;
        }

        public override Unit Invoke(FSharpFunc<string, Unit> strFn)
        {
            // Uses the same "if" tag as IfPrinter2.
            Printer.PrnXMLElem("if", attributes, childs, strFn);
            return null;
        }
    }

    [Serializable]
    internal sealed class ListElemPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
        public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> seqL;

        internal ListElemPrinter(FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> seqL)
        {
            this.seqL = seqL;
        }

        public override Unit Invoke(FSharpFunc<string, Unit> strFn)
        {
            // Behaves like ListPrinter3: the child printers go to Printer.PrnList with the sink
            // and get no surrounding tag.
            Printer.PrnList(seqL, strFn);
            return null;
        }
    }

    [Serializable]
    internal sealed class BoolExprPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
        public FSharpList<Tuple<string, string>> attributes;
        public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

        internal BoolExprPrinter(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
        {
            this.attributes = attributes;
            this.childs = childs;
        }

        public override Unit Invoke(FSharpFunc<string, Unit> strFn)
        {
            // Emits under the "boolExpr" tag, with the condition's content supplied entirely
            // through the stored attributes and children.
            Printer.PrnXMLElem("boolExpr", attributes, childs, strFn);
            return null;
        }
    }
}
