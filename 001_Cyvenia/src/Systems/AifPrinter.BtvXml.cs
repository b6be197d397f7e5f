/*
 * Represents XML-style output of boolean and bit-vector expressions as F# function values that run
 * only when handed a string sink, which is a function taking each piece of text. Each element
 * class captures an attribute list and a list of child printers. On Invoke it passes them, with a
 * fixed tag name and the sink, to Printer.PrnXMLElem, so a whole tree of printers can be built
 * first and emitted later. Two stateless singletons use AifPrinter to turn a BoolExpr, or a
 * BoolExpr and BtvExpr pair, into such a deferred printer. AppPrinter combines a list of items
 * with a per-item printer through Printer.PrnApp. Construction has no side effects, and text
 * reaches the sink only when Invoke receives it.
 */
namespace Cyvenia.Systems;

using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Cyvenia.Core;
using static Cyvenia.Core.Expressions;

public static partial class AifPrinter
{
    /// <summary>
    /// Curried function object: applying it to a BoolExpr yields a printer that still waits for the
    /// sink, so it can be handed to AppPrinter as prnFn before any text is produced.
    /// </summary>
    [Serializable]
    internal sealed class BoolExprXmlPrinter : FSharpFunc<BoolExpr, FSharpFunc<FSharpFunc<string, Unit>, Unit>>
    {
        internal BoolExprXmlPrinter()
        {
        }

        /// <summary>
        /// Delegates to AifPrinter.PrnXMLBoolExpr without touching a sink; the returned function is
        /// what later receives it.
        /// </summary>
        public override FSharpFunc<FSharpFunc<string, Unit>, Unit> Invoke(BoolExpr boolExpr)
        {
            return AifPrinter.PrnXMLBoolExpr(boolExpr);
        }

        /// <summary>
        /// Holds no state, so one shared instance can serve every use; pass Instance wherever a
        /// BoolExpr printer function is expected.
        /// </summary>
        internal static readonly BoolExprXmlPrinter Instance = new BoolExprXmlPrinter();
    }

    /// <summary>
    /// Deferred printer for a list of BoolExpr values; the public fields are read only when Invoke
    /// runs, so reassigning them after construction changes what is printed.
    /// </summary>
    [Serializable]
    internal sealed class AppPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
        /// <summary>
        /// Items handed, in list order, to Printer.PrnApp together with prnFn.
        /// </summary>
        public FSharpList<BoolExpr> BoolExprs;
        /// <summary>
        /// Per-item printer such as BoolExprXmlPrinter.Instance, which turns each item into a
        /// function on the sink.
        /// </summary>
        public FSharpFunc<BoolExpr, FSharpFunc<FSharpFunc<string, Unit>, Unit>> prnFn;

        internal AppPrinter(FSharpList<BoolExpr> bl, FSharpFunc<BoolExpr, FSharpFunc<FSharpFunc<string, Unit>, Unit>> prnFn)
        {
            this.BoolExprs = bl;
            this.prnFn = prnFn;
        }

        /// <summary>
        /// Forwards the item printer, the list and the sink to Printer.PrnApp; the generic argument
        /// fixes the item type to BoolExpr.
        /// </summary>
        public override Unit Invoke(FSharpFunc<string, Unit> strFn)
        {
            Printer.PrnApp<BoolExpr>(prnFn, BoolExprs, strFn);
            // Null is the compiled form of the F# unit value, so every Invoke in this file returns
            // it after the call that gets the sink.
            return null;
        }
    }

    /// <summary>
    /// First of the element printers; all of them share this shape and differ only in the tag
    /// string passed at Invoke, here btvOfBoolTup.
    /// </summary>
    [Serializable]
    internal sealed class BtvOfBoolTupElement : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
        /// <summary>
        /// Name and value pairs, passed through unchanged to Printer.PrnXMLElem.
        /// </summary>
        public FSharpList<Tuple<string, string>> attributes;
        /// <summary>
        /// Child printers, each a function on the same sink, so nesting is built by putting one
        /// element object into another's list before anything is invoked.
        /// </summary>
        public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

        /// <summary>
        /// Stores both lists as given, without checks; F# lists are immutable, so only reassigning
        /// the fields can change what is printed.
        /// </summary>
        internal BtvOfBoolTupElement(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
        {
            this.attributes = attributes;
            this.childs = childs;
        }

        /// <summary>
        /// The one sink is passed down, so the element and its children all write through the same
        /// function.
        /// </summary>
        public override Unit Invoke(FSharpFunc<string, Unit> strFn)
        {
            Printer.PrnXMLElem("btvOfBoolTup", attributes, childs, strFn);
            return null;
        }
    }

    /// <summary>
    /// Tag neg; the number of children is not checked here, so whatever the childs list holds is
    /// passed on as is.
    /// </summary>
    [Serializable]
    internal sealed class NegElement : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
        public FSharpList<Tuple<string, string>> attributes;
        public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

        internal NegElement(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
        {
            this.attributes = attributes;
            this.childs = childs;
        }

        public override Unit Invoke(FSharpFunc<string, Unit> strFn)
        {
            Printer.PrnXMLElem("neg", attributes, childs, strFn);
            return null;
        }
    }

    /// <summary>
    /// Tag conj; an element holds nothing but its two lists, so one instance may be invoked with
    /// several sinks to emit the same element more than once.
    /// </summary>
    [Serializable]
    internal sealed class ConjElement : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
        public FSharpList<Tuple<string, string>> attributes;
        public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

        internal ConjElement(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
        {
            this.attributes = attributes;
            this.childs = childs;
        }

        public override Unit Invoke(FSharpFunc<string, Unit> strFn)
        {
            Printer.PrnXMLElem("conj", attributes, childs, strFn);
            return null;
        }
    }

    /// <summary>
    /// Tag disj, with the same fields and Invoke as the other elements.
    /// </summary>
    [Serializable]
    internal sealed class DisjElement : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
        public FSharpList<Tuple<string, string>> attributes;
        public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

        internal DisjElement(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
        {
            this.attributes = attributes;
            this.childs = childs;
        }

        public override Unit Invoke(FSharpFunc<string, Unit> strFn)
        {
            Printer.PrnXMLElem("disj", attributes, childs, strFn);
            return null;
        }
    }

    /// <summary>
    /// Tag impl; any meaning carried by child order rests only on the order of the childs list,
    /// which PrnXMLElem receives unchanged.
    /// </summary>
    [Serializable]
    internal sealed class ImplElement : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
        public FSharpList<Tuple<string, string>> attributes;
        public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

        internal ImplElement(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
        {
            this.attributes = attributes;
            this.childs = childs;
        }

        public override Unit Invoke(FSharpFunc<string, Unit> strFn)
        {
            Printer.PrnXMLElem("impl", attributes, childs, strFn);
            return null;
        }
    }

    /// <summary>
    /// Tag equ, with the same fields and Invoke as the other elements.
    /// </summary>
    [Serializable]
    internal sealed class EquElement : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
        public FSharpList<Tuple<string, string>> attributes;
        public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

        internal EquElement(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
        {
            this.attributes = attributes;
            this.childs = childs;
        }

        public override Unit Invoke(FSharpFunc<string, Unit> strFn)
        {
            Printer.PrnXMLElem("equ", attributes, childs, strFn);
            return null;
        }
    }

    /// <summary>
    /// Tag append; adding a new tag means another class of this same shape with its own string.
    /// </summary>
    [Serializable]
    internal sealed class AppendElement : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
        public FSharpList<Tuple<string, string>> attributes;
        public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

        internal AppendElement(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
        {
            this.attributes = attributes;
            this.childs = childs;
        }

        public override Unit Invoke(FSharpFunc<string, Unit> strFn)
        {
            Printer.PrnXMLElem("append", attributes, childs, strFn);
            return null;
        }
    }

    /// <summary>
    /// Tag segment, with the same fields and Invoke as the other elements.
    /// </summary>
    [Serializable]
    internal sealed class SegmentElement : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
        public FSharpList<Tuple<string, string>> attributes;
        public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

        internal SegmentElement(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
        {
            this.attributes = attributes;
            this.childs = childs;
        }

        public override Unit Invoke(FSharpFunc<string, Unit> strFn)
        {
            Printer.PrnXMLElem("segment", attributes, childs, strFn);
            return null;
        }
    }

    /// <summary>
    /// Tag reverse, with the same fields and Invoke as the other elements.
    /// </summary>
    [Serializable]
    internal sealed class ReverseElement : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
        public FSharpList<Tuple<string, string>> attributes;
        public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

        internal ReverseElement(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
        {
            this.attributes = attributes;
            this.childs = childs;
        }

        public override Unit Invoke(FSharpFunc<string, Unit> strFn)
        {
            Printer.PrnXMLElem("reverse", attributes, childs, strFn);
            return null;
        }
    }

    /// <summary>
    /// Tag replicate, with the same fields and Invoke as the other elements.
    /// </summary>
    [Serializable]
    internal sealed class ReplicateElement : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
        public FSharpList<Tuple<string, string>> attributes;
        public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

        internal ReplicateElement(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
        {
            this.attributes = attributes;
            this.childs = childs;
        }

        public override Unit Invoke(FSharpFunc<string, Unit> strFn)
        {
            Printer.PrnXMLElem("replicate", attributes, childs, strFn);
            return null;
        }
    }

    /// <summary>
    /// Tag zeroAdjust; tag strings go to PrnXMLElem exactly as written, capital letters included.
    /// </summary>
    [Serializable]
    internal sealed class ZeroAdjustElement : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
        public FSharpList<Tuple<string, string>> attributes;
        public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

        internal ZeroAdjustElement(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
        {
            this.attributes = attributes;
            this.childs = childs;
        }

        public override Unit Invoke(FSharpFunc<string, Unit> strFn)
        {
            Printer.PrnXMLElem("zeroAdjust", attributes, childs, strFn);
            return null;
        }
    }

    /// <summary>
    /// Tag signAdjust, with the same fields and Invoke as the other elements.
    /// </summary>
    [Serializable]
    internal sealed class SignAdjustElement : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
        public FSharpList<Tuple<string, string>> attributes;
        public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

        internal SignAdjustElement(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
        {
            this.attributes = attributes;
            this.childs = childs;
        }

        public override Unit Invoke(FSharpFunc<string, Unit> strFn)
        {
            Printer.PrnXMLElem("signAdjust", attributes, childs, strFn);
            return null;
        }
    }

    /// <summary>
    /// Tag ite, with the same fields and Invoke as the other elements.
    /// </summary>
    [Serializable]
    internal sealed class IteElement : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
        public FSharpList<Tuple<string, string>> attributes;
        public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

        internal IteElement(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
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
    /// Tag default, with the same fields and Invoke as the other elements.
    /// </summary>
    [Serializable]
    internal sealed class DefaultElement : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
        public FSharpList<Tuple<string, string>> attributes;
        public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

        internal DefaultElement(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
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
    /// Turns one (BoolExpr, BtvExpr) pair into a deferred printer; it takes a tuple rather than two
    /// curried arguments, so its type matches AppPrinter2.ItemPrinter.
    /// </summary>
    [Serializable]
    internal sealed class BtvCaseFunction : FSharpFunc<Tuple<BoolExpr, BtvExpr>, FSharpFunc<FSharpFunc<string, Unit>, Unit>>
    {
        internal BtvCaseFunction()
        {
        }

        /// <summary>
        /// Item1 is the BoolExpr and Item2 the BtvExpr, passed in that order to
        /// AifPrinter.PrnXMLBtvCase; no sink is used yet.
        /// </summary>
        public override FSharpFunc<FSharpFunc<string, Unit>, Unit> Invoke(Tuple<BoolExpr, BtvExpr> tupledArg)
        {
            BoolExpr boolExpr = tupledArg.Item1;
            BtvExpr btvExpr = tupledArg.Item2;
            return AifPrinter.PrnXMLBtvCase(boolExpr, btvExpr);
        }

        /// <summary>
        /// Stateless like BoolExprXmlPrinter.Instance, so this shared instance can stand for every
        /// use of the function.
        /// </summary>
        internal static readonly BtvCaseFunction Instance = new BtvCaseFunction();
    }

    [Serializable]
    internal sealed partial class AppPrinter2 : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
        /// <summary>
        /// Pairs of the same tuple type that ItemPrinter accepts.
        /// </summary>
        public FSharpList<Tuple<BoolExpr, BtvExpr>> Cases;
        /// <summary>
        /// Per-pair printer; its type is exactly that of BtvCaseFunction, so
        /// BtvCaseFunction.Instance fits here.
        /// </summary>
        public FSharpFunc<Tuple<BoolExpr, BtvExpr>, FSharpFunc<FSharpFunc<string, Unit>, Unit>> ItemPrinter;
    }
}
