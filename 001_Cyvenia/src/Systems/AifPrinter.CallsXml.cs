/*
 * Builds XML output for call data as deferred printers: each class here is an F# function that
 * takes a string sink and writes to it only when invoked, so element trees can be assembled first
 * and emitted later. Element classes hold attributes and child printers and pass them, under a
 * fixed tag, to Printer.PrnXMLElem, while block classes write an indent, a list of printers and a
 * newline. Stateless adapters with a shared Instance wrap the static AifPrinter.PrnXML* functions
 * as per-item printers, and list classes hand such a printer, their items and the sink to
 * Printer.PrnApp.
 */
using System;
using Cyvenia;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Cyvenia.Core;
using static Cyvenia.Core.Expressions;
namespace Cyvenia.Systems
{
  public static partial class AifPrinter
  {
    internal sealed partial class DepthCallStartBlock : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
      /// <summary>
      /// Writes the indent, then every printer in seqL, then a newline, all to the same sink.
      /// Because the newline comes last, the block ends its own line and the next output starts on
      /// a fresh one.
      /// </summary>
      public override Unit Invoke(FSharpFunc<string, Unit> strFn)
      {
        Printer.PrnIndent(strFn);
        Printer.PrnList(seqL, strFn);
        // The Unit returned by the sink's newline call is used as this function's own result.
        return strFn.Invoke("\n");
      }
    }

    /// <summary>
    /// Deferred printer for one element with the tag "term". Attributes are name/value string
    /// pairs, and childs are nested printers passed along unchanged.
    /// </summary>
    internal sealed class DepthCallEnd : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
      /// <summary>
      /// Public and mutable, but in these classes it is set only by the constructor.
      /// </summary>
      public FSharpList<Tuple<string, string>> attributes;
      public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;
      internal DepthCallEnd(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
      {
        this.attributes = attributes;
        this.childs = childs;
      }
      public override Unit Invoke(FSharpFunc<string, Unit> strFn)
      {
        // The tag is fixed here. The stored attributes and childs are passed as they are, and the
        // sink is passed last.
        Printer.PrnXMLElem("term", attributes, childs, strFn);
        // null is how F# represents the unit value at runtime, so returning it is the normal way
        // to end a unit-returning Invoke override.
        return null;
      }
    }

    /// <summary>
    /// Has the same indent, list and newline shape as DepthCallStartBlock, but its list comes in
    /// through the constructor.
    /// </summary>
    internal sealed class DepthCallEndBlock : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
      public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> seqL;
      internal DepthCallEndBlock(FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> seqL)
      {
        this.seqL = seqL;
      }
      public override Unit Invoke(FSharpFunc<string, Unit> strFn)
      {
        Printer.PrnIndent(strFn);
        Printer.PrnList(seqL, strFn);
        return strFn.Invoke("\n");
      }
    }

    /// <summary>
    /// Same as DepthCallEnd except for the tag "invar".
    /// </summary>
    internal sealed class DepthCallLimit : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
      public FSharpList<Tuple<string, string>> attributes;
      public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;
      internal DepthCallLimit(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
      {
        this.attributes = attributes;
        this.childs = childs;
      }
      public override Unit Invoke(FSharpFunc<string, Unit> strFn)
      {
        Printer.PrnXMLElem("invar", attributes, childs, strFn);
        return null;
      }
    }

    internal sealed class DepthCallLimitBlock : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
      public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> seqL;
      internal DepthCallLimitBlock(FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> seqL)
      {
        this.seqL = seqL;
      }
      public override Unit Invoke(FSharpFunc<string, Unit> strFn)
      {
        Printer.PrnIndent(strFn);
        Printer.PrnList(seqL, strFn);
        return strFn.Invoke("\n");
      }
    }

    /// <summary>
    /// Stateless wrapper that turns the static AifPrinter.PrnXMLArg into an F# function value, so
    /// it can be stored as the per-item printer of DepthCallOutputs and handed to PrnApp.
    /// </summary>
    internal sealed class ArgPrinter : FSharpFunc<FSharpOption<Tuple<Expr, BoolExpr>>, FSharpFunc<FSharpFunc<string, Unit>, Unit>>
    {
      internal ArgPrinter()
      {
      }
      /// <summary>
      /// Forwards the optional (Expr, BoolExpr) pair unchanged. There is no None check here, so
      /// that case is left to PrnXMLArg.
      /// </summary>
      public override FSharpFunc<FSharpFunc<string, Unit>, Unit> Invoke(FSharpOption<Tuple<Expr, BoolExpr>> arg)
      {
        return AifPrinter.PrnXMLArg(arg);
      }

      /// <summary>
      /// The class has no fields, so one shared instance serves every caller and no new wrapper has
      /// to be allocated.
      /// </summary>
      internal static readonly ArgPrinter Instance = new ArgPrinter();
    }

    /// <summary>
    /// Prints a list of optional argument pairs by giving PrnApp the stored per-item printer and
    /// the list. Nothing is written until Invoke receives a sink.
    /// </summary>
    internal sealed class DepthCallOutputs : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
      public FSharpFunc<FSharpOption<Tuple<Expr, BoolExpr>>, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Printer;
      /// <summary>
      /// Items may be None, and the list reaches PrnApp as is, with no filtering here.
      /// </summary>
      public FSharpList<FSharpOption<Tuple<Expr, BoolExpr>>> seqL;
      internal DepthCallOutputs(FSharpFunc<FSharpOption<Tuple<Expr, BoolExpr>>, FSharpFunc<FSharpFunc<string, Unit>, Unit>> prnFn, FSharpList<FSharpOption<Tuple<Expr, BoolExpr>>> seqL)
      {
        this.Printer = prnFn;
        this.seqL = seqL;
      }
      public override Unit Invoke(FSharpFunc<string, Unit> strFn)
      {
        // Inside this class the name Printer means the field, which hides the static
        // Cyvenia.Core.Printer. That is why the helper is written with its full namespace, and
        // shortening it would not compile. PrnApp gets the field's per-item printer, the list of
        // optional argument pairs and the sink.
        Cyvenia.Core.Printer.PrnApp(Printer, seqL, strFn);
        return null;
      }
    }

    /// <summary>
    /// Adapter like ArgPrinter for surface calls; it forwards each call to
    /// AifPrinter.PrnXMLSurfaceCall.
    /// </summary>
    internal sealed class SurfaceCallPrinter : FSharpFunc<Aif.SurfaceCall, FSharpFunc<FSharpFunc<string, Unit>, Unit>>
    {
      internal SurfaceCallPrinter()
      {
      }
      public override FSharpFunc<FSharpFunc<string, Unit>, Unit> Invoke(Aif.SurfaceCall c)
      {
        return AifPrinter.PrnXMLSurfaceCall(c);
      }

      internal static readonly SurfaceCallPrinter Instance = new SurfaceCallPrinter();
    }

    /// <summary>
    /// Pairs a list of surface calls with the printer to apply to each one, so both can travel
    /// together until a sink is available.
    /// </summary>
    internal sealed class SurfaceCallList : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
      public FSharpList<Aif.SurfaceCall> surfaceCalls;
      public FSharpFunc<Aif.SurfaceCall, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Printer;
      internal SurfaceCallList(FSharpList<Aif.SurfaceCall> surfaceCalls, FSharpFunc<Aif.SurfaceCall, FSharpFunc<FSharpFunc<string, Unit>, Unit>> prnFn)
      {
        this.surfaceCalls = surfaceCalls;
        this.Printer = prnFn;
      }
      public override Unit Invoke(FSharpFunc<string, Unit> strFn)
      {
        // Here too the field Printer hides Cyvenia.Core.Printer, so the helper needs its full
        // namespace.
        Cyvenia.Core.Printer.PrnApp(Printer, surfaceCalls, strFn);
        return null;
      }
    }

    /// <summary>
    /// Adapter for depth calls that forwards to AifPrinter.PrnXMLDepthCall. Its type matches the
    /// Printer field of DepthCallList.
    /// </summary>
    internal sealed class DepthCallPrinter : FSharpFunc<Aif.DepthCall, FSharpFunc<FSharpFunc<string, Unit>, Unit>>
    {
      internal DepthCallPrinter()
      {
      }
      public override FSharpFunc<FSharpFunc<string, Unit>, Unit> Invoke(Aif.DepthCall c)
      {
        return AifPrinter.PrnXMLDepthCall(c);
      }

      internal static readonly DepthCallPrinter Instance = new DepthCallPrinter();
    }

    /// <summary>
    /// Follows the same pattern as SurfaceCallList, but for depth calls. The constructor takes the
    /// list as dpthCD and stores it in DepthCalls.
    /// </summary>
    internal sealed class DepthCallList : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
      public FSharpList<Aif.DepthCall> DepthCalls;
      public FSharpFunc<Aif.DepthCall, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Printer;
      internal DepthCallList(FSharpList<Aif.DepthCall> dpthCD, FSharpFunc<Aif.DepthCall, FSharpFunc<FSharpFunc<string, Unit>, Unit>> prnFn)
      {
        this.DepthCalls = dpthCD;
        this.Printer = prnFn;
      }
      public override Unit Invoke(FSharpFunc<string, Unit> strFn)
      {
        // The field Printer hides Cyvenia.Core.Printer in this class as well, which is why the
        // full namespace is needed.
        Cyvenia.Core.Printer.PrnApp(Printer, DepthCalls, strFn);
        return null;
      }
    }

    /// <summary>
    /// Element printer with the tag "strt". It differs from the other element classes only in the
    /// tag string it passes to PrnXMLElem.
    /// </summary>
    internal sealed class StrategyElement : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
      public FSharpList<Tuple<string, string>> attributes;
      public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;
      internal StrategyElement(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
      {
        this.attributes = attributes;
        this.childs = childs;
      }
      public override Unit Invoke(FSharpFunc<string, Unit> strFn)
      {
        Printer.PrnXMLElem("strt", attributes, childs, strFn);
        return null;
      }
    }

    /// <summary>
    /// Behaves the same as DepthCallEndBlock: it writes the indent, every printer in seqL in list
    /// order, and then a newline.
    /// </summary>
    internal sealed class IndentedSeries : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
      public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> seqL;
      internal IndentedSeries(FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> seqL)
      {
        this.seqL = seqL;
      }
      public override Unit Invoke(FSharpFunc<string, Unit> strFn)
      {
        Printer.PrnIndent(strFn);
        Printer.PrnList(seqL, strFn);
        return strFn.Invoke("\n");
      }
    }

    /// <summary>
    /// Element printer with the tag "prmt", built the same way as StrategyElement.
    /// </summary>
    internal sealed class PromptElement : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
      public FSharpList<Tuple<string, string>> attributes;
      public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;
      internal PromptElement(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
      {
        this.attributes = attributes;
        this.childs = childs;
      }
      public override Unit Invoke(FSharpFunc<string, Unit> strFn)
      {
        Printer.PrnXMLElem("prmt", attributes, childs, strFn);
        return null;
      }
    }

    /// <summary>
    /// Another indent, list and newline block. Even with an empty seqL, the indent and newline
    /// calls still happen.
    /// </summary>
    internal sealed class IndentedRun : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
      public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> seqL;
      internal IndentedRun(FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> seqL)
      {
        this.seqL = seqL;
      }
      public override Unit Invoke(FSharpFunc<string, Unit> strFn)
      {
        Printer.PrnIndent(strFn);
        Printer.PrnList(seqL, strFn);
        return strFn.Invoke("\n");
      }
    }

    /// <summary>
    /// Element printer with the tag "abrt".
    /// </summary>
    internal sealed class AbortElement : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
      public FSharpList<Tuple<string, string>> attributes;
      public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;
      internal AbortElement(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
      {
        this.attributes = attributes;
        this.childs = childs;
      }
      public override Unit Invoke(FSharpFunc<string, Unit> strFn)
      {
        Printer.PrnXMLElem("abrt", attributes, childs, strFn);
        return null;
      }
    }

    /// <summary>
    /// An indent, list and newline block that behaves the same as IndentedRun.
    /// </summary>
    internal sealed class IndentedSet : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
      public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> seqL;
      internal IndentedSet(FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> seqL)
      {
        this.seqL = seqL;
      }
      public override Unit Invoke(FSharpFunc<string, Unit> strFn)
      {
        Printer.PrnIndent(strFn);
        Printer.PrnList(seqL, strFn);
        return strFn.Invoke("\n");
      }
    }

    /// <summary>
    /// Element printer with the tag "susp". As with every element class, nothing is cached, so a
    /// second Invoke writes the element again.
    /// </summary>
    internal sealed class SuspendElement : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
      public FSharpList<Tuple<string, string>> attributes;
      public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;
      internal SuspendElement(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
      {
        this.attributes = attributes;
        this.childs = childs;
      }
      public override Unit Invoke(FSharpFunc<string, Unit> strFn)
      {
        Printer.PrnXMLElem("susp", attributes, childs, strFn);
        return null;
      }
    }

    /// <summary>
    /// Indent, list and newline block. PrnIndent gets the sink before PrnList does, so the indent
    /// it writes comes before the first item.
    /// </summary>
    internal sealed class IndentedSequence : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
      public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> seqL;
      internal IndentedSequence(FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> seqL)
      {
        this.seqL = seqL;
      }
      public override Unit Invoke(FSharpFunc<string, Unit> strFn)
      {
        Printer.PrnIndent(strFn);
        Printer.PrnList(seqL, strFn);
        return strFn.Invoke("\n");
      }
    }

    internal sealed partial class ElementData : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
    }

  }
}
