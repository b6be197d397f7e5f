/*
 * Builds XML output for expression trees out of deferred printers: each nested class is an F#
 * function value that writes one piece of XML when it is invoked with a string sink. Most of them
 * store an element's attribute pairs and child printers, and their Invoke passes a fixed tag name,
 * those lists and the sink to Printer.PrnXMLElem. Children have the same function type, so nodes
 * nest into a tree, and an instance writes nothing until its Invoke is called. BoolCaseXml and
 * AppXml handle a list of BoolExpr pairs, turning each pair into a printer through PrnXMLBoolCase
 * and emitting the list through Printer.PrnApp. ListXml emits a bare sequence through
 * Printer.PrnList.
 */
using System;
using Cyvenia.Core;
using static Cyvenia.Core.Expressions;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Cyvenia.Systems
{
  public static partial class AifPrinter
  {
    internal sealed partial class AttributedElement : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
      /// <summary>
      /// Writes a forall element from this instance's attributes and childs and sends all text to
      /// strFn. It returns null because F# represents the unit value as null at runtime.
      /// </summary>
      public override Unit Invoke(FSharpFunc<string, Unit> strFn)
      {
        Printer.PrnXMLElem("forall", attributes, childs, strFn);
        return null;
      }
    }

    /// <summary>
    /// Printer for a present element. Invoke reads the public attributes and childs fields when it
    /// runs, so assigning either field before invoking changes what gets written.
    /// </summary>
    internal sealed class PresentXml : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
      /// <summary>
      /// Name/value pairs passed to PrnXMLElem as the element's attributes, in list order.
      /// </summary>
      public FSharpList<Tuple<string, string>> attributes;
      /// <summary>
      /// Child printers of the same function type as this class. They are passed with the same
      /// sink, so nested output reaches the same destination as this element.
      /// </summary>
      public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

      /// <summary>
      /// Keeps the given lists as they are. F# lists are immutable, so the caller cannot alter
      /// their contents afterwards.
      /// </summary>
      internal PresentXml(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
      {
        this.attributes = attributes;
        this.childs = childs;
      }

      /// <summary>
      /// Each call writes the element again to whatever sink it is given, so one tree can be
      /// printed several times or to different sinks.
      /// </summary>
      public override Unit Invoke(FSharpFunc<string, Unit> strFn)
      {
        Printer.PrnXMLElem("present", attributes, childs, strFn);
        return null;
      }
    }

    /// <summary>
    /// Same shape as PresentXml, with the tag name fixed to ite.
    /// </summary>
    internal sealed class IteXml : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
      public FSharpList<Tuple<string, string>> attributes;
      public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

      internal IteXml(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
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
    /// Same shape as PresentXml, with the tag name fixed to default.
    /// </summary>
    internal sealed class DefaultXml : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
      public FSharpList<Tuple<string, string>> attributes;
      public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

      internal DefaultXml(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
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
    /// A curried F# function that maps a pair of BoolExpr values to a deferred printer. It has no
    /// fields, so its result depends only on the pair it is given.
    /// </summary>
    internal sealed class BoolCaseXml : FSharpFunc<Tuple<BoolExpr, BoolExpr>, FSharpFunc<FSharpFunc<string, Unit>, Unit>>
    {
      /// <summary>
      /// One shared object serves every caller because the class carries no state. Its type matches
      /// AppXml.ClausePrinter.
      /// </summary>
      internal static readonly BoolCaseXml Instance = new BoolCaseXml();

      internal BoolCaseXml()
      {
      }

      public override FSharpFunc<FSharpFunc<string, Unit>, Unit> Invoke(Tuple<BoolExpr, BoolExpr> tupledArg)
      {
        BoolExpr a = tupledArg.Item1;
        BoolExpr b = tupledArg.Item2;
        // Delegates to PrnXMLBoolCase, passing the first item as a and the second as b in that
        // order, and hands back its printer unchanged.
        return PrnXMLBoolCase(a, b);
      }
    }

    /// <summary>
    /// Prints a list of BoolExpr pairs. ClausePrinter decides the output for each pair, so this
    /// class has no tag name of its own.
    /// </summary>
    internal sealed class AppXml : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
      public FSharpList<Tuple<BoolExpr, BoolExpr>> Clauses;
      /// <summary>
      /// Maps each pair to a printer; any function of this type works, including
      /// BoolCaseXml.Instance.
      /// </summary>
      public FSharpFunc<Tuple<BoolExpr, BoolExpr>, FSharpFunc<FSharpFunc<string, Unit>, Unit>> ClausePrinter;

      internal AppXml(FSharpList<Tuple<BoolExpr, BoolExpr>> clauses, FSharpFunc<Tuple<BoolExpr, BoolExpr>, FSharpFunc<FSharpFunc<string, Unit>, Unit>> clausePrinter)
      {
        this.Clauses = clauses;
        this.ClausePrinter = clausePrinter;
      }

      public override Unit Invoke(FSharpFunc<string, Unit> strFn)
      {
        // The type argument fixes the clause type to the BoolExpr pair. PrnApp receives the
        // per-clause printer, the clause list and the sink.
        Printer.PrnApp<Tuple<BoolExpr, BoolExpr>>(ClausePrinter, Clauses, strFn);
        return null;
      }
    }

    /// <summary>
    /// Same shape as PresentXml, with the tag name fixed to case.
    /// </summary>
    internal sealed class CaseXml : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
      public FSharpList<Tuple<string, string>> attributes;
      public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

      internal CaseXml(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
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
    /// Same shape as PresentXml, with the tag name fixed to next.
    /// </summary>
    internal sealed class NextXml : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
      public FSharpList<Tuple<string, string>> attributes;
      public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

      internal NextXml(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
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
    /// Same shape as PresentXml, with the tag name fixed to cont.
    /// </summary>
    internal sealed class ContXml : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
      public FSharpList<Tuple<string, string>> attributes;
      public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

      internal ContXml(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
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
    /// Same shape as PresentXml, with the tag name fixed to arrAcc; the casing of the tag string is
    /// written exactly as given.
    /// </summary>
    internal sealed class ArrAccXml : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
      public FSharpList<Tuple<string, string>> attributes;
      public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

      internal ArrAccXml(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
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
    /// Same shape as PresentXml, with the tag name fixed to tupAcc.
    /// </summary>
    internal sealed class TupAccXml : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
      public FSharpList<Tuple<string, string>> attributes;
      public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

      internal TupAccXml(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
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
    /// Same shape as PresentXml, with the tag name fixed to if.
    /// </summary>
    internal sealed class IfXml : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
      public FSharpList<Tuple<string, string>> attributes;
      public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

      internal IfXml(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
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
    /// Unlike the element printers, this class carries no attributes and names no tag. It hands its
    /// whole sequence to Printer.PrnList.
    /// </summary>
    internal sealed class ListXml : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
      /// <summary>
      /// The printers for the sequence's items. The list is passed to PrnList unchanged, including
      /// when it is empty.
      /// </summary>
      public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> seqL;

      internal ListXml(FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> seqL)
      {
        this.seqL = seqL;
      }

      /// <summary>
      /// Passes the stored sequence and the sink to PrnList on each call; the sequence is not
      /// consumed, so repeated calls print the same items.
      /// </summary>
      public override Unit Invoke(FSharpFunc<string, Unit> strFn)
      {
        Printer.PrnList(seqL, strFn);
        return null;
      }
    }

    /// <summary>
    /// Same shape as PresentXml, with the tag name fixed to var.
    /// </summary>
    internal sealed class VarXml : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
      public FSharpList<Tuple<string, string>> attributes;
      public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

      internal VarXml(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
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
    /// Same shape as PresentXml, with the tag name fixed to btvConst.
    /// </summary>
    internal sealed class BtvConstXml : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
      public FSharpList<Tuple<string, string>> attributes;
      public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

      internal BtvConstXml(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
      {
        this.attributes = attributes;
        this.childs = childs;
      }

      public override Unit Invoke(FSharpFunc<string, Unit> strFn)
      {
        Printer.PrnXMLElem("btvConst", attributes, childs, strFn);
        return null;
      }
    }

    /// <summary>
    /// Same shape as PresentXml, with the tag name fixed to btvOfNat.
    /// </summary>
    internal sealed class BtvOfNatXml : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
      public FSharpList<Tuple<string, string>> attributes;
      public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

      internal BtvOfNatXml(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
      {
        this.attributes = attributes;
        this.childs = childs;
      }

      public override Unit Invoke(FSharpFunc<string, Unit> strFn)
      {
        Printer.PrnXMLElem("btvOfNat", attributes, childs, strFn);
        return null;
      }
    }

    /// <summary>
    /// Same shape as PresentXml, with the tag name fixed to btvOfInt.
    /// </summary>
    internal sealed class BtvOfIntXml : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
      public FSharpList<Tuple<string, string>> attributes;
      public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

      internal BtvOfIntXml(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
      {
        this.attributes = attributes;
        this.childs = childs;
      }

      public override Unit Invoke(FSharpFunc<string, Unit> strFn)
      {
        Printer.PrnXMLElem("btvOfInt", attributes, childs, strFn);
        return null;
      }
    }

    /// <summary>
    /// Same shape as PresentXml, with the tag name fixed to btvOfBoolArr.
    /// </summary>
    internal sealed class BtvOfBoolArrXml : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
      public FSharpList<Tuple<string, string>> attributes;
      public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

      internal BtvOfBoolArrXml(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
      {
        this.attributes = attributes;
        this.childs = childs;
      }

      public override Unit Invoke(FSharpFunc<string, Unit> strFn)
      {
        // As in each element printer here, the tag name is the only thing that differs from the
        // sibling classes; attributes, children and sink pass through unchanged.
        Printer.PrnXMLElem("btvOfBoolArr", attributes, childs, strFn);
        return null;
      }
    }
  }
}
