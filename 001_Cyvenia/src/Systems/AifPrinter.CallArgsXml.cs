/*
 * Defines small printer objects that each capture their inputs at construction and write text only
 * when Invoke is called with a string sink (StrFn). Element printers store an attribute list and a
 * child list, and pass them with a fixed tag to PrnXMLElem; the tag is the only difference between
 * them. Indented printers write indentation, their list of printables and a trailing newline.
 * Because construction only stores fields, these objects can be nested as children of one another
 * and rendered later in one pass through the same sink.
 */
namespace Cyvenia.Systems;

using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Cyvenia.Core;
using static Cyvenia.Core.Expressions;
using static Cyvenia.Core.Names;
using static Cyvenia.Core.Printer;
using StrFn = Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>;
using Printable = Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>;

/**
 * Pretty printer for the Cyvenia Intermediate Format
 */
public static partial class AifPrinter
{
    //-----------------------------------------------------------------------------
    //  Pretty Printing
    //-----------------------------------------------------------------------------

    internal sealed partial class AbbrevTableIterator : Printable
    {
        /// <summary>
        /// Hands PrintFunction and Abbreviations to PrnApp with the same sink, so all of their
        /// output goes to strFn; null is returned because F# represents the unit value as null.
        /// </summary>
        public override Unit Invoke(StrFn strFn)
        {
            PrnApp(PrintFunction, Abbreviations, strFn);
            return null;
        }
    }

    // <arg> element without children
    internal sealed class ArgElementPrinter : Printable
    {
        /// <summary>
        /// Tag attributes as string pairs, passed unchanged to PrnXMLElem in list order.
        /// </summary>
        public FSharpList<Tuple<string, string>> attributes;
        /// <summary>
        /// Nested printables that PrnXMLElem renders as the element's content; each receives the
        /// same sink when rendered.
        /// </summary>
        public FSharpList<Printable> childs;

        internal ArgElementPrinter(FSharpList<Tuple<string, string>> attributes, FSharpList<Printable> childs)
        {
            this.attributes = attributes;
            this.childs = childs;
        }

        /// <summary>
        /// Writes an element tagged "arg"; the sink's own return values are discarded and null
        /// stands for unit.
        /// </summary>
        public override Unit Invoke(StrFn strFn)
        {
            PrnXMLElem("arg", attributes, childs, strFn);
            return null;
        }
    }

    // <arg> element with a conditional expression as child
    internal sealed class ArgBlock : Printable
    {
        public FSharpList<Tuple<string, string>> attributes;
        public FSharpList<Printable> childs;

        internal ArgBlock(FSharpList<Tuple<string, string>> attributes, FSharpList<Printable> childs)
        {
            this.attributes = attributes;
            this.childs = childs;
        }

        /// <summary>
        /// Produces the same "arg" output as ArgElementPrinter for equal inputs; only the class
        /// differs, so callers can keep the two cases apart.
        /// </summary>
        public override Unit Invoke(StrFn strFn)
        {
            PrnXMLElem("arg", attributes, childs, strFn);
            return null;
        }
    }

    /// <summary>
    /// Element printer with the tag "strt"; fields are stored as given, without copying or checks.
    /// </summary>
    internal sealed class StartElementPrinter : Printable
    {
        public FSharpList<Tuple<string, string>> attributes;
        public FSharpList<Printable> childs;

        internal StartElementPrinter(FSharpList<Tuple<string, string>> attributes, FSharpList<Printable> childs)
        {
            this.attributes = attributes;
            this.childs = childs;
        }

        public override Unit Invoke(StrFn strFn)
        {
            PrnXMLElem("strt", attributes, childs, strFn);
            return null;
        }
    }

    internal sealed class IndentedListPrinter : Printable
    {
        public FSharpList<Printable> seqL;

        internal IndentedListPrinter(FSharpList<Printable> seqL)
        {
            this.seqL = seqL;
        }

        /// <summary>
        /// The order is fixed: indentation first, then every entry of seqL, then a newline, so
        /// whatever prints next starts on a fresh line.
        /// </summary>
        public override Unit Invoke(StrFn strFn)
        {
            PrnIndent(strFn);
            PrnList(seqL, strFn);
            // Returning the newline call's result passes on the sink's unit value, the same as the
            // null returned by the element printers.
            return strFn.Invoke("\n");
        }
    }

    /// <summary>
    /// Element printer with the tag "prmt", built the same way as the other element printers.
    /// </summary>
    internal sealed class ParamElementPrinter : Printable
    {
        public FSharpList<Tuple<string, string>> attributes;
        public FSharpList<Printable> childs;

        internal ParamElementPrinter(FSharpList<Tuple<string, string>> attributes, FSharpList<Printable> childs)
        {
            this.attributes = attributes;
            this.childs = childs;
        }

        public override Unit Invoke(StrFn strFn)
        {
            PrnXMLElem("prmt", attributes, childs, strFn);
            return null;
        }
    }

    /// <summary>
    /// Same output shape as IndentedListPrinter: indentation, the list, then a newline.
    /// </summary>
    internal sealed class IndentedSeqPrinter : Printable
    {
        public FSharpList<Printable> seqL;

        internal IndentedSeqPrinter(FSharpList<Printable> seqL)
        {
            this.seqL = seqL;
        }

        public override Unit Invoke(StrFn strFn)
        {
            PrnIndent(strFn);
            PrnList(seqL, strFn);
            return strFn.Invoke("\n");
        }
    }

    /// <summary>
    /// Element printer with the tag "inst"; its children are commonly indented printers, which keep
    /// each child on its own line.
    /// </summary>
    internal sealed class InstElementPrinter : Printable
    {
        public FSharpList<Tuple<string, string>> attributes;
        public FSharpList<Printable> childs;

        internal InstElementPrinter(FSharpList<Tuple<string, string>> attributes, FSharpList<Printable> childs)
        {
            this.attributes = attributes;
            this.childs = childs;
        }

        public override Unit Invoke(StrFn strFn)
        {
            PrnXMLElem("inst", attributes, childs, strFn);
            return null;
        }
    }

    /// <summary>
    /// Another indented list printer with the same indent-list-newline order as the ones above.
    /// </summary>
    internal sealed class IndentedItemsPrinter : Printable
    {
        public FSharpList<Printable> seqL;

        internal IndentedItemsPrinter(FSharpList<Printable> seqL)
        {
            this.seqL = seqL;
        }

        public override Unit Invoke(StrFn strFn)
        {
            PrnIndent(strFn);
            PrnList(seqL, strFn);
            return strFn.Invoke("\n");
        }
    }

    /// <summary>
    /// F# function object that turns an optional (Expr, BoolExpr) pair into a Printable by calling
    /// PrnXMLArg.
    /// </summary>
    internal sealed class ArgPrinterFunction : FSharpFunc<FSharpOption<Tuple<Expr, BoolExpr>>, Printable>
    {
        /// <summary>
        /// It holds no state, so this one instance can be shared wherever the function is needed.
        /// </summary>
        internal static readonly ArgPrinterFunction Instance = new ArgPrinterFunction();

        internal ArgPrinterFunction()
        {
        }

        public override Printable Invoke(FSharpOption<Tuple<Expr, BoolExpr>> arg)
        {
            // The option is passed on unopened, so PrnXMLArg itself handles both the None and the
            // Some cases.
            return PrnXMLArg(arg);
        }
    }

    /// <summary>
    /// Defers a PrnApp call: the function and the argument list are stored now and combined only
    /// when a sink is supplied.
    /// </summary>
    internal sealed class AppListPrinter : Printable
    {
        public FSharpFunc<FSharpOption<Tuple<Expr, BoolExpr>>, Printable> PrintFunction;
        /// <summary>
        /// Each entry is an optional (Expr, BoolExpr) pair, matching the input type of
        /// PrintFunction.
        /// </summary>
        public FSharpList<FSharpOption<Tuple<Expr, BoolExpr>>> seqL;

        internal AppListPrinter(FSharpFunc<FSharpOption<Tuple<Expr, BoolExpr>>, Printable> printFunction, FSharpList<FSharpOption<Tuple<Expr, BoolExpr>>> seqL)
        {
            this.PrintFunction = printFunction;
            this.seqL = seqL;
        }

        public override Unit Invoke(StrFn strFn)
        {
            // PrnApp receives the stored function, the list and the sink together; no output
            // happens before this call.
            PrnApp(PrintFunction, seqL, strFn);
            return null;
        }
    }

    /// <summary>
    /// Element printer with the tag "abrt".
    /// </summary>
    internal sealed class AbortElementPrinter : Printable
    {
        public FSharpList<Tuple<string, string>> attributes;
        public FSharpList<Printable> childs;

        internal AbortElementPrinter(FSharpList<Tuple<string, string>> attributes, FSharpList<Printable> childs)
        {
            this.attributes = attributes;
            this.childs = childs;
        }

        public override Unit Invoke(StrFn strFn)
        {
            PrnXMLElem("abrt", attributes, childs, strFn);
            return null;
        }
    }

    /// <summary>
    /// Indented body printer: indentation, seqL, then a newline.
    /// </summary>
    internal sealed class DepthCallBody : Printable
    {
        public FSharpList<Printable> seqL;

        internal DepthCallBody(FSharpList<Printable> seqL)
        {
            this.seqL = seqL;
        }

        public override Unit Invoke(StrFn strFn)
        {
            PrnIndent(strFn);
            PrnList(seqL, strFn);
            return strFn.Invoke("\n");
        }
    }

    /// <summary>
    /// Element printer with the tag "susp", despite the class name.
    /// </summary>
    internal sealed class DepthCallWhen : Printable
    {
        public FSharpList<Tuple<string, string>> attributes;
        public FSharpList<Printable> childs;

        internal DepthCallWhen(FSharpList<Tuple<string, string>> attributes, FSharpList<Printable> childs)
        {
            this.attributes = attributes;
            this.childs = childs;
        }

        public override Unit Invoke(StrFn strFn)
        {
            // Attributes and children are handed to PrnXMLElem exactly as they were stored by the
            // constructor.
            PrnXMLElem("susp", attributes, childs, strFn);
            return null;
        }
    }

    /// <summary>
    /// Indented block with the same indent-list-newline order as the other block printers.
    /// </summary>
    internal sealed class DepthCallWhenBlock : Printable
    {
        public FSharpList<Printable> seqL;

        internal DepthCallWhenBlock(FSharpList<Printable> seqL)
        {
            this.seqL = seqL;
        }

        public override Unit Invoke(StrFn strFn)
        {
            PrnIndent(strFn);
            PrnList(seqL, strFn);
            return strFn.Invoke("\n");
        }
    }

    /// <summary>
    /// Element printer with the tag "strg".
    /// </summary>
    internal sealed class DepthCallSource : Printable
    {
        public FSharpList<Tuple<string, string>> attributes;
        public FSharpList<Printable> childs;

        internal DepthCallSource(FSharpList<Tuple<string, string>> attributes, FSharpList<Printable> childs)
        {
            this.attributes = attributes;
            this.childs = childs;
        }

        public override Unit Invoke(StrFn strFn)
        {
            PrnXMLElem("strg", attributes, childs, strFn);
            return null;
        }
    }

    /// <summary>
    /// Indented block printer; output follows the order of the entries in seqL.
    /// </summary>
    internal sealed class DepthCallSourceBlock : Printable
    {
        public FSharpList<Printable> seqL;

        internal DepthCallSourceBlock(FSharpList<Printable> seqL)
        {
            this.seqL = seqL;
        }

        public override Unit Invoke(StrFn strFn)
        {
            PrnIndent(strFn);
            PrnList(seqL, strFn);
            return strFn.Invoke("\n");
        }
    }

    /// <summary>
    /// Element printer with the tag "insd".
    /// </summary>
    internal sealed class DepthCallStart : Printable
    {
        public FSharpList<Tuple<string, string>> attributes;
        public FSharpList<Printable> childs;

        internal DepthCallStart(FSharpList<Tuple<string, string>> attributes, FSharpList<Printable> childs)
        {
            this.attributes = attributes;
            this.childs = childs;
        }

        public override Unit Invoke(StrFn strFn)
        {
            PrnXMLElem("insd", attributes, childs, strFn);
            return null;
        }
    }

    internal sealed partial class DepthCallStartBlock : Printable
    {
        /// <summary>
        /// Printables stored at construction for this block to write out.
        /// </summary>
        public FSharpList<Printable> seqL;

        internal DepthCallStartBlock(FSharpList<Printable> seqL)
        {
            this.seqL = seqL;
        }
    }

} // end module AIF
