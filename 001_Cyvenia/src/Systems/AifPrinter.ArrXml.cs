/*
 * Builds XML output for the AIF printer as deferred F# function values: each nested class stores
 * its data at construction and writes nothing until Invoke receives a string sink (a function from
 * string to Unit). Element classes store an attribute list and child printers, and differ only in
 * the literal tag name they pass with them to Printer.PrnXMLElem. List classes pair a list with a
 * per-item printer for Printer.PrnApp. ExprXmlPrinter and ArrCaseXmlPrinter are stateless adapters
 * into AifPrinter.PrnXMLExpr and AifPrinter.PrnXMLArrCase. Because the children are themselves
 * such functions, a whole tree can be built first and then written through one sink.
 */
using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using static Cyvenia.Core.Types;
using static Cyvenia.Core.Declarations;
using static Cyvenia.Core.Expressions;
using Cyvenia.Core;
using Printer = Cyvenia.Core.Printer;
namespace Cyvenia.Systems
{
    /// This module implements writing of AIF, XML encoded AST files.
    public static partial class AifPrinter
    {
        /// <summary>
        /// Holds a list of (guard, real value) cases and the function that turns one case into a
        /// printer; nothing is printed until Invoke runs.
        /// </summary>
        internal sealed class CaseArmsXml : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            /// <summary>
            /// Public and mutable, but assigned only in the constructor here; changing it after
            /// construction changes what a later Invoke prints.
            /// </summary>
            public FSharpList<Tuple<BoolExpr, RealExpr>> Cases;
            /// <summary>
            /// Curried printer: applying it to one case yields another function that still waits
            /// for the string sink.
            /// </summary>
            public FSharpFunc<Tuple<BoolExpr, RealExpr>, FSharpFunc<FSharpFunc<string, Unit>, Unit>> CasePrinter;
            internal CaseArmsXml(FSharpList<Tuple<BoolExpr, RealExpr>> cl, FSharpFunc<Tuple<BoolExpr, RealExpr>, FSharpFunc<FSharpFunc<string, Unit>, Unit>> prnFn)
            {
                this.Cases = cl;
                this.CasePrinter = prnFn;
            }
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                // Passes the stored per-case printer, the case list and the caller's sink together
                // to Printer.PrnApp, so the same sink reaches every case's output.
                Printer.PrnApp<Tuple<BoolExpr, RealExpr>>(CasePrinter, Cases, strFn);
                // F# represents the unit value as null at runtime, so returning null is the normal
                // way for a C# override to return Unit.
                return null;
            }
        }

        /// <summary>
        /// Element printer for the "case" tag; the attributes and child printers are captured now
        /// and handed to Printer.PrnXMLElem only when a sink is supplied.
        /// </summary>
        internal sealed class CaseXmlElement : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            public FSharpList<Tuple<string, string>> attributes;
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;
            internal CaseXmlElement(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                Printer.PrnXMLElem("case", attributes, childs, strFn);
                return null;
            }
        }

        /// <summary>
        /// Element printer for the "next" tag, with the same capture-then-invoke pattern as
        /// CaseXmlElement.
        /// </summary>
        internal sealed class NextXmlElement : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            public FSharpList<Tuple<string, string>> attributes;
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;
            internal NextXmlElement(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                Printer.PrnXMLElem("next", attributes, childs, strFn);
                return null;
            }
        }

        /// <summary>
        /// Element printer for the "cont" tag.
        /// </summary>
        internal sealed class ContXmlElement : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            public FSharpList<Tuple<string, string>> attributes;
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;
            internal ContXmlElement(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                Printer.PrnXMLElem("cont", attributes, childs, strFn);
                return null;
            }
        }

        /// <summary>
        /// Element printer for the "arrAcc" tag.
        /// </summary>
        internal sealed class ArrAccXmlElement : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            public FSharpList<Tuple<string, string>> attributes;
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;
            internal ArrAccXmlElement(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                Printer.PrnXMLElem("arrAcc", attributes, childs, strFn);
                return null;
            }
        }

        /// <summary>
        /// Element printer whose tag is "tupAcc", although the class name refers to real tuples.
        /// </summary>
        internal sealed class RealTupAccXml : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            public FSharpList<Tuple<string, string>> attributes;
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;
            internal RealTupAccXml(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                Printer.PrnXMLElem("tupAcc", attributes, childs, strFn);
                return null;
            }
        }

        /// <summary>
        /// Element printer whose literal tag is "if", not "case"; changing the string changes the
        /// emitted markup for every use of this class.
        /// </summary>
        internal sealed class CaseHeadXml : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            public FSharpList<Tuple<string, string>> attributes;
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;
            internal CaseHeadXml(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                Printer.PrnXMLElem("if", attributes, childs, strFn);
                return null;
            }
        }

        /// <summary>
        /// Unlike the element classes, holds only a list of child printers and adds no tag of its
        /// own.
        /// </summary>
        internal sealed class CaseBodyXml : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> seqL;
            internal CaseBodyXml(FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> seqL)
            {
                this.seqL = seqL;
            }
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                // Sends the whole child list to Printer.PrnList with the sink; an empty list
                // passes straight through to that call.
                Printer.PrnList(seqL, strFn);
                return null;
            }
        }

        /// <summary>
        /// Element printer for the "var" tag.
        /// </summary>
        internal sealed class VarXmlElement : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            public FSharpList<Tuple<string, string>> attributes;
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;
            internal VarXmlElement(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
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

        /// <summary>
        /// Stateless adapter that lets AifPrinter.PrnXMLExpr be passed where an F# function value
        /// over Expr is required, for example as ExprAppPrinter's per-item printer.
        /// </summary>
        internal sealed class ExprXmlPrinter : FSharpFunc<Expr, FSharpFunc<FSharpFunc<string, Unit>, Unit>>
        {
            internal ExprXmlPrinter() { }
            public override FSharpFunc<FSharpFunc<string, Unit>, Unit> Invoke(Expr expr)
            {
                // Returns the printer for the expression without invoking it, so no output is
                // written at this point.
                return AifPrinter.PrnXMLExpr(expr);
            }
            /// <summary>
            /// A single shared instance is enough because the class has no fields.
            /// </summary>
            internal static readonly ExprXmlPrinter Instance = new ExprXmlPrinter();
        }

        /// <summary>
        /// Pairs a list of expressions with the function that makes a printer for each one,
        /// deferring the output until a sink is supplied.
        /// </summary>
        internal sealed class ExprAppPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            public FSharpList<Expr> Exprs;
            public FSharpFunc<Expr, FSharpFunc<FSharpFunc<string, Unit>, Unit>> ExprPrinter;
            internal ExprAppPrinter(FSharpList<Expr> eL, FSharpFunc<Expr, FSharpFunc<FSharpFunc<string, Unit>, Unit>> prnFn)
            {
                this.Exprs = eL;
                this.ExprPrinter = prnFn;
            }
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                // Printer.PrnApp receives the expression printer, the list and the sink in one
                // call.
                Printer.PrnApp<Expr>(ExprPrinter, Exprs, strFn);
                return null;
            }
        }

        /// <summary>
        /// Element printer for the "arrOfExprL" tag.
        /// </summary>
        internal sealed class ArrOfExprListXmlElement : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            public FSharpList<Tuple<string, string>> attributes;
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;
            internal ArrOfExprListXmlElement(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                Printer.PrnXMLElem("arrOfExprL", attributes, childs, strFn);
                return null;
            }
        }

        /// <summary>
        /// Element printer for the "ite" tag.
        /// </summary>
        internal sealed class IteXmlElement : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            public FSharpList<Tuple<string, string>> attributes;
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;
            internal IteXmlElement(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                Printer.PrnXMLElem("ite", attributes, childs, strFn);
                return null;
            }
        }

        /// <summary>
        /// Element printer for the "default" tag.
        /// </summary>
        internal sealed class DefaultXmlElement : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            public FSharpList<Tuple<string, string>> attributes;
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;
            internal DefaultXmlElement(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                Printer.PrnXMLElem("default", attributes, childs, strFn);
                return null;
            }
        }

        /// <summary>
        /// Stateless adapter that takes a (guard, array value) tuple as its one argument, so it can
        /// be used as ArrAppPrinter's per-case printer.
        /// </summary>
        internal sealed class ArrCaseXmlPrinter : FSharpFunc<Tuple<BoolExpr, ArrExpr>, FSharpFunc<FSharpFunc<string, Unit>, Unit>>
        {
            internal ArrCaseXmlPrinter() { }
            public override FSharpFunc<FSharpFunc<string, Unit>, Unit> Invoke(Tuple<BoolExpr, ArrExpr> tupledArg)
            {
                // Splits the tuple into the two arguments that AifPrinter.PrnXMLArrCase takes;
                // Item1 must be the guard and Item2 the array expression.
                BoolExpr guard = tupledArg.Item1;
                ArrExpr value = tupledArg.Item2;
                return AifPrinter.PrnXMLArrCase(guard, value);
            }
            /// <summary>
            /// Shared instance, safe to reuse because the class keeps no state between calls.
            /// </summary>
            internal static readonly ArrCaseXmlPrinter Instance = new ArrCaseXmlPrinter();
        }

        /// <summary>
        /// Array-valued counterpart of CaseArmsXml: the same PrnApp call, but over (guard, array
        /// expression) cases.
        /// </summary>
        internal sealed class ArrAppPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            public FSharpList<Tuple<BoolExpr, ArrExpr>> Cases;
            public FSharpFunc<Tuple<BoolExpr, ArrExpr>, FSharpFunc<FSharpFunc<string, Unit>, Unit>> CasePrinter;
            internal ArrAppPrinter(FSharpList<Tuple<BoolExpr, ArrExpr>> cl, FSharpFunc<Tuple<BoolExpr, ArrExpr>, FSharpFunc<FSharpFunc<string, Unit>, Unit>> prnFn)
            {
                this.Cases = cl;
                this.CasePrinter = prnFn;
            }
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                // The per-case printer receives each tuple whole, which is why ArrCaseXmlPrinter
                // unpacks the tuple itself.
                Printer.PrnApp<Tuple<BoolExpr, ArrExpr>>(CasePrinter, Cases, strFn);
                return null;
            }
        }

        /// <summary>
        /// Writes the same "case" tag as CaseXmlElement through the same call, so output from
        /// either class has the same form.
        /// </summary>
        internal sealed class CaseXmlNode : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            public FSharpList<Tuple<string, string>> attributes;
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;
            internal CaseXmlNode(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                Printer.PrnXMLElem("case", attributes, childs, strFn);
                return null;
            }
        }

        internal sealed partial class ArrayAccessPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            /// <summary>
            /// Attribute string pairs and child printers for this printer; the attributes are
            /// stored as a list of tuples, so their order is kept.
            /// </summary>
            public FSharpList<Tuple<string, string>> attributes;
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;
        }
    }
}
