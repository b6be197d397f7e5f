/*
 * Builds deferred XML printers for expressions as F# function objects that take a string sink. The
 * abstract base stores a tag, attribute pairs and child printers, and its Invoke passes them with
 * the sink to Printer.PrnXMLElem. Each sealed subclass only fixes the tag. Because children are
 * sink-taking printers too, a whole tree can be built first and written by invoking its root with
 * a sink. IntCasePrinter turns one (condition, value) pair into a printer through PrnXMLIntCase,
 * and AppPrinter3 hands a case list and a per-case printer function to Printer.PrnApp.
 */
using System;

using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

using Cyvenia.Core;
using static Cyvenia.Core.Expressions;

namespace Cyvenia.Systems
{
  public static partial class AifPrinter
  {
    //**************************************************************************
    // Print expressions in XML-format.
    //**************************************************************************

    // Prints an XML element with a fixed tag, its attributes and its children.
    [Serializable]
    internal abstract class XmlElementPrinter : FSharpFunc<FSharpFunc<string,Unit>,Unit>
    {
      /// <summary>
      /// The tag is private and readonly, so the only way to set it is a subclass passing it
      /// through the protected constructor.
      /// </summary>
      private readonly string tag;
      /// <summary>
      /// Attributes and childs are public and mutable, and Invoke reads both at call time, so
      /// reassigning either after construction changes what the next call prints.
      /// </summary>
      public FSharpList<Tuple<string,string>> attributes;
      public FSharpList<FSharpFunc<FSharpFunc<string,Unit>,Unit>> childs;

      protected XmlElementPrinter(string tag, FSharpList<Tuple<string,string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string,Unit>,Unit>> childs)
      {
        this.tag = tag;
        this.attributes = attributes;
        this.childs = childs;
      }

      /// <summary>
      /// Nothing is written until this runs. F# represents unit as null, so returning null is the
      /// unit result and not a missing value.
      /// </summary>
      public override Unit Invoke(FSharpFunc<string,Unit> strFn)
      {
        Printer.PrnXMLElem(tag, attributes, childs, strFn);
        return null;
      }
    }

    /// <summary>
    /// Tag "intOfBtv". Like the other subclasses, it adds no state or behaviour beyond the tag
    /// string.
    /// </summary>
    [Serializable]
    internal sealed class IntOfBtvPrinter : XmlElementPrinter
    {
      internal IntOfBtvPrinter(FSharpList<Tuple<string,string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string,Unit>,Unit>> childs)
        : base("intOfBtv", attributes, childs) { }
    }

    [Serializable]
    internal sealed class SatPrinter : XmlElementPrinter
    {
      internal SatPrinter(FSharpList<Tuple<string,string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string,Unit>,Unit>> childs)
        : base("sat", attributes, childs) { }
    }

    [Serializable]
    internal sealed class AddPrinter : XmlElementPrinter
    {
      internal AddPrinter(FSharpList<Tuple<string,string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string,Unit>,Unit>> childs)
        : base("add", attributes, childs) { }
    }

    [Serializable]
    internal sealed class SubPrinter : XmlElementPrinter
    {
      internal SubPrinter(FSharpList<Tuple<string,string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string,Unit>,Unit>> childs)
        : base("sub", attributes, childs) { }
    }

    [Serializable]
    internal sealed class MulPrinter : XmlElementPrinter
    {
      internal MulPrinter(FSharpList<Tuple<string,string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string,Unit>,Unit>> childs)
        : base("mul", attributes, childs) { }
    }

    [Serializable]
    internal sealed class DivPrinter : XmlElementPrinter
    {
      internal DivPrinter(FSharpList<Tuple<string,string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string,Unit>,Unit>> childs)
        : base("div", attributes, childs) { }
    }

    [Serializable]
    internal sealed class ModPrinter : XmlElementPrinter
    {
      internal ModPrinter(FSharpList<Tuple<string,string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string,Unit>,Unit>> childs)
        : base("mod", attributes, childs) { }
    }

    [Serializable]
    internal sealed class ItePrinter : XmlElementPrinter
    {
      internal ItePrinter(FSharpList<Tuple<string,string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string,Unit>,Unit>> childs)
        : base("ite", attributes, childs) { }
    }

    /// <summary>
    /// Tag "default". Its attributes and children are supplied by the caller, just as for the
    /// operator elements above.
    /// </summary>
    [Serializable]
    internal sealed class DefaultPrinter : XmlElementPrinter
    {
      internal DefaultPrinter(FSharpList<Tuple<string,string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string,Unit>,Unit>> childs)
        : base("default", attributes, childs) { }
    }

    // Prints one guarded case (condition, value) of an integer expression.
    [Serializable]
    internal sealed class IntCasePrinter : FSharpFunc<Tuple<BoolExpr,IntExpr>,FSharpFunc<FSharpFunc<string,Unit>,Unit>>
    {
      /// <summary>
      /// The class holds no fields, so one shared instance can serve every caller.
      /// </summary>
      internal static readonly IntCasePrinter Shared = new IntCasePrinter();

      internal IntCasePrinter() { }

      /// <summary>
      /// Splits the F# tupled argument into condition and value and forwards both to PrnXMLIntCase,
      /// returning that result as a sink-taking printer.
      /// </summary>
      public override FSharpFunc<FSharpFunc<string,Unit>,Unit> Invoke(Tuple<BoolExpr,IntExpr> tupledArg)
      {
        BoolExpr cond = tupledArg.Item1;
        IntExpr value = tupledArg.Item2;
        return PrnXMLIntCase(cond, value);
      }
    }

    /// <summary>
    /// Wraps an application of a case printer over a list of guarded integer cases so it can be
    /// passed around as a single child printer.
    /// </summary>
    [Serializable]
    internal sealed class AppPrinter3 : FSharpFunc<FSharpFunc<string,Unit>,Unit>
    {
      /// <summary>
      /// Both fields are public and read when Invoke runs, so changing them after construction
      /// changes the output.
      /// </summary>
      public FSharpList<Tuple<BoolExpr,IntExpr>> Cases;
      public FSharpFunc<Tuple<BoolExpr,IntExpr>,FSharpFunc<FSharpFunc<string,Unit>,Unit>> PrintFn;

      internal AppPrinter3(FSharpList<Tuple<BoolExpr,IntExpr>> cases, FSharpFunc<Tuple<BoolExpr,IntExpr>,FSharpFunc<FSharpFunc<string,Unit>,Unit>> printFn)
      {
        this.Cases = cases;
        this.PrintFn = printFn;
      }

      public override Unit Invoke(FSharpFunc<string,Unit> strFn)
      {
        // The explicit type argument ties PrnApp to (condition, value) pairs, matching the input
        // type of PrintFn.
        Printer.PrnApp<Tuple<BoolExpr,IntExpr>>(PrintFn, Cases, strFn);
        return null;
      }
    }

    /// <summary>
    /// Tag "case". This is a plain element printer, separate from IntCasePrinter, which maps a case
    /// pair to a printer.
    /// </summary>
    [Serializable]
    internal sealed class CasePrinter : XmlElementPrinter
    {
      internal CasePrinter(FSharpList<Tuple<string,string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string,Unit>,Unit>> childs)
        : base("case", attributes, childs) { }
    }

    [Serializable]
    internal sealed class NextPrinter : XmlElementPrinter
    {
      internal NextPrinter(FSharpList<Tuple<string,string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string,Unit>,Unit>> childs)
        : base("next", attributes, childs) { }
    }

    [Serializable]
    internal sealed class ContPrinter : XmlElementPrinter
    {
      internal ContPrinter(FSharpList<Tuple<string,string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string,Unit>,Unit>> childs)
        : base("cont", attributes, childs) { }
    }

    [Serializable]
    internal sealed class ArrAccPrinter : XmlElementPrinter
    {
      internal ArrAccPrinter(FSharpList<Tuple<string,string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string,Unit>,Unit>> childs)
        : base("arrAcc", attributes, childs) { }
    }

    [Serializable]
    internal sealed class TupAccPrinter : XmlElementPrinter
    {
      internal TupAccPrinter(FSharpList<Tuple<string,string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string,Unit>,Unit>> childs)
        : base("tupAcc", attributes, childs) { }
    }

    /// <summary>
    /// Tag "if", a different element from the "ite" tag written by ItePrinter.
    /// </summary>
    [Serializable]
    internal sealed class IfPrinter : XmlElementPrinter
    {
      internal IfPrinter(FSharpList<Tuple<string,string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string,Unit>,Unit>> childs)
        : base("if", attributes, childs) { }
    }
  }
}
