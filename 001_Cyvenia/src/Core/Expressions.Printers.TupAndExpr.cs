/*
 * Builds pretty-printers for expressions out of small function objects, each of which takes either
 * an outer precedence and a text sink (strFn), or just the sink for fixed text. Composite printers
 * keep child printers in fields set by their constructors. When invoked, they pass those children
 * to the shared Printer helpers together with a separator, a keyword or their own precedence
 * number, so nested printers follow nested expressions. Bracketing printers write their own
 * delimiters and print the inner child at a fixed precedence of 1000. Text-only printers are
 * lifted to the precedence-taking shape by wrappers that ignore the precedence, and stateless
 * printers are shared through static Instance fields.
 */
using System;
using System.Diagnostics;
using System.Numerics;

using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

using static Cyvenia.Core.Names;

namespace Cyvenia.Core
{
  public static partial class Expressions
  {
    /// <summary>
    /// Prints Left and Right joined by ": " at precedence 115. TypeAnnotationPrinter5 and
    /// TypeSignaturePrinter make the identical call, so all three give the same output for the same
    /// children.
    /// </summary>
    [Serializable]
    internal sealed class TypedPrinter : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Left;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Right;

      [DebuggerNonUserCode]
      internal TypedPrinter(FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> left, FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> right)
      {
        this.Left = left;
        this.Right = right;
      }

      public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
      {
        // precOut is the precedence of the surrounding context and is handed on unchanged. The 115
        // is this node's own level, compared with 110 for the ternary and 10 for the dot join in
        // this file.
        Printer.prnInfix(115, ": ", Left, Right, precOut, strFn);
        // Unit is a reference type and F# represents unit as null, so default(Unit) is the usual
        // unit result here.
        return default(Unit);
      }
    }

    /// <summary>
    /// Maps an expression to the printer stored on it, for use where a function over Expr is
    /// required.
    /// </summary>
    [Serializable]
    internal sealed class PprinterSelector2 : FSharpFunc<Expr, FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>>
    {
      [DebuggerNonUserCode]
      internal PprinterSelector2() { }

      public override FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Invoke(Expr x)
      {
        // Returns the stored printer without running it, so precedence and sink are supplied later
        // by the caller.
        return x.pprinter;
      }

      /// <summary>
      /// The class has no fields, so one shared instance serves every caller.
      /// </summary>
      internal static readonly PprinterSelector2 Instance = new PprinterSelector2();
    }

    /// <summary>
    /// Prints a list of argument printers through prnFun with an empty head string, whereas
    /// CaseListPrinter3 passes "case" as the head to the same helper.
    /// </summary>
    [Serializable]
    internal sealed class ApplicationPrinter : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit> 
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> Arguments;

      [DebuggerNonUserCode]
      internal ApplicationPrinter(FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> arguments)
      {
        this.Arguments = arguments;
      }

      public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
      {
        Printer.prnFun("", Arguments, precOut, strFn);
        return default(Unit);
      }
    }

    /// <summary>
    /// Three-part printer that passes "?" and ":" as its two separators and 110 as its precedence,
    /// a lower number than the 115 of the ": " infix printers.
    /// </summary>
    [Serializable]
    internal sealed class ConditionalPrinter : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> First;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Second;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Third;

      [DebuggerNonUserCode]
      internal ConditionalPrinter(FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> first, FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> second, FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> third)
      {
        this.First = first;
        this.Second = second;
        this.Third = third;
      }

      public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
      {
        Printer.prnTernary(110, "?", ":", First, Second, Third, precOut, strFn);
        return default(Unit);
      }
    }

    [Serializable]
    internal sealed class ParenthesizedPrinter4 : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> arg;

      [DebuggerNonUserCode]
      internal ParenthesizedPrinter4(FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> arg) 
      {
        this.arg = arg;
      }

      public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
      {
        // Order matters: "(" is written before arg runs and ")" after, so the delimiters and the
        // content reach strFn in that sequence.
        strFn.Invoke("(");
        // InvokeFast applies the curried arg to both arguments at once. The inner part gets 1000
        // whatever precOut is, so precOut 0 or 200 give the same inner output, and 1000 is higher
        // than every other precedence number in this file.
        FSharpFunc<int, FSharpFunc<string, Unit>>.InvokeFast(arg, 1000, strFn);
        // The unit result of writing ")" is returned directly as this printer's result.
        return strFn.Invoke(")");
      }
    }

    /// <summary>
    /// Adapts a (BoolExpr, TupExpr) pair to TupExpr.pprinterCase by unpacking the tuple into its
    /// two arguments.
    /// </summary>
    [Serializable]
    internal sealed class CaseSelectorPrinter : FSharpFunc<Tuple<BoolExpr, TupExpr>, FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>>
    {
      /// <summary>
      /// No constructor assigns this field, so it must be set before Invoke, which calls
      /// pprinterCase on it.
      /// </summary>
      public TupExpr @this;

      public override FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Invoke(Tuple<BoolExpr, TupExpr> tupledArg)
      {
        (var a, var b) = (tupledArg.Item1, tupledArg.Item2);
        return @this.pprinterCase(a, b);
      }
    }

    /// <summary>
    /// Writes the keyword "default" and takes no precedence. Where a precedence-taking printer is
    /// needed, wrap it in PrecedencePrinter or FixedPrinter.
    /// </summary>
    [Serializable]
    internal sealed class DefaultPrinter5 : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
      [DebuggerNonUserCode]
      internal DefaultPrinter5() { }

      public override Unit Invoke(FSharpFunc<string, Unit> strFn)
      {
        return strFn.Invoke("default");
      }

      /// <summary>
      /// Stateless, so a single shared instance is enough.
      /// </summary>
      internal static readonly DefaultPrinter5 Instance = new DefaultPrinter5();
    }

    /// <summary>
    /// Lifts a sink-only printer to the precedence-taking shape. Invoke ignores precOut and returns
    /// the stored printer, so precOut 5 and precOut 500 produce the same text.
    /// </summary>
    [Serializable]
    internal sealed class PrecedencePrinter : FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<FSharpFunc<string, Unit>, Unit> Printer;

      [DebuggerNonUserCode]
      internal PrecedencePrinter(FSharpFunc<FSharpFunc<string, Unit>, Unit> printer)
      {
        this.Printer = printer;
      }

      public override FSharpFunc<FSharpFunc<string, Unit>, Unit> Invoke(int precOut)
      {
        return Printer;
      }
    }

    /// <summary>
    /// Same call as TypedPrinter: Left and Right joined by ": " at precedence 115.
    /// </summary>
    [Serializable]
    internal sealed class TypeAnnotationPrinter5 : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Left;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Right;

      [DebuggerNonUserCode]
      internal TypeAnnotationPrinter5(FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> left, FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> right)
      {
        this.Left = left;
        this.Right = right;
      }

      public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
      {
        Printer.prnInfix(115, ": ", Left, Right, precOut, strFn);
        return default(Unit);
      }
    }

    /// <summary>
    /// Hands its argument printers to prnFun with "case" as the head string, forwarding the
    /// caller's precOut.
    /// </summary>
    [Serializable]
    internal sealed class CaseListPrinter3 : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit> 
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> Arguments;

      [DebuggerNonUserCode]
      internal CaseListPrinter3(FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> arguments)
      {
        this.Arguments = arguments;
      }

      public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
      {
        Printer.prnFun("case", Arguments, precOut, strFn);
        return default(Unit);
      }
    }

    /// <summary>
    /// Works like ParenthesizedPrinter4 but with square brackets; the inner printer again gets 1000
    /// regardless of precOut.
    /// </summary>
    [Serializable]
    internal sealed class ListPrinter : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> arg;

      [DebuggerNonUserCode]
      internal ListPrinter(FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> arg)
      {
        this.arg = arg;
      }

      public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
      {
        strFn.Invoke("[");
        // The content is written between "[" and "]" in that order, through the two-argument
        // InvokeFast path.
        FSharpFunc<int, FSharpFunc<string, Unit>>.InvokeFast(arg, 1000, strFn);
        return strFn.Invoke("]");
      }
    }

    /// <summary>
    /// Writes no text of its own; it passes its element printers and the caller's precOut to
    /// prnSeq.
    /// </summary>
    [Serializable]
    internal sealed class SequencePrinter4 : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit> 
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> Elements;

      [DebuggerNonUserCode]
      internal SequencePrinter4(FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> elements)
      {
        this.Elements = elements;
      }

      public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
      {
        Printer.prnSeq(Elements, precOut, strFn);
        return default(Unit);
      }
    }

    /// <summary>
    /// Writes Text unchanged to the sink, ignoring any precedence; it is usually wrapped by
    /// FixedPrinter or PrecedencePrinter.
    /// </summary>
    [Serializable]
    internal sealed class TextPrinter3 : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string Text;

      [DebuggerNonUserCode]
      internal TextPrinter3(string text) 
      {
        this.Text = text;
      }

      public override Unit Invoke(FSharpFunc<string, Unit> strFn)
      {
        return strFn.Invoke(Text);
      }
    }

    /// <summary>
    /// Behaves exactly like PrecedencePrinter: precOut is ignored and the stored sink-only printer
    /// is returned.
    /// </summary>
    [Serializable]
    internal sealed class FixedPrinter : FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<FSharpFunc<string, Unit>, Unit> Printer;

      [DebuggerNonUserCode]
      internal FixedPrinter(FSharpFunc<FSharpFunc<string, Unit>, Unit> printer)
      {
        this.Printer = printer;
      }

      public override FSharpFunc<FSharpFunc<string, Unit>, Unit> Invoke(int precOut)
      {
        return Printer;
      }
    }

    /// <summary>
    /// Joins Left and Right with "." and no spaces at precedence 10, the lowest precedence number
    /// in this file.
    /// </summary>
    [Serializable]
    internal sealed class QualifiedNamePrinter : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Left;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Right;

      [DebuggerNonUserCode]
      internal QualifiedNamePrinter(FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> left, FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> right)
      {
        this.Left = left;
        this.Right = right;
      }

      public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
      {
        Printer.prnInfix(10, ".", Left, Right, precOut, strFn);
        return default(Unit);
      }
    }

    /// <summary>
    /// Identical call to TypedPrinter and TypeAnnotationPrinter5: ": " at precedence 115.
    /// </summary>
    [Serializable]
    internal sealed class TypeSignaturePrinter : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Left;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Right;

      [DebuggerNonUserCode]
      internal TypeSignaturePrinter(FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> left, FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> right)
      {
        this.Left = left;
        this.Right = right;
      }

      public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
      {
        Printer.prnInfix(115, ": ", Left, Right, precOut, strFn);
        return default(Unit);
      }
    }

    /// <summary>
    /// Writes " -&gt; " with a space on each side, so the printers around it need no padding of
    /// their own.
    /// </summary>
    [Serializable]
    internal sealed class ArrowPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
      [DebuggerNonUserCode]
      internal ArrowPrinter() { }

      public override Unit Invoke(FSharpFunc<string, Unit> strFn)
      {
        return strFn.Invoke(" -> ");
      }

      /// <summary>
      /// Stateless, so one instance is shared.
      /// </summary>
      internal static readonly ArrowPrinter Instance = new ArrowPrinter();
    }

    /// <summary>
    /// Prints a list of sink-only printers as one block, starting with an indent and ending with a
    /// line break.
    /// </summary>
    [Serializable]
    internal sealed class BlockPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> seqL;

      [DebuggerNonUserCode]
      internal BlockPrinter(FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> seqL)
      {
        this.seqL = seqL;
      }

      public override Unit Invoke(FSharpFunc<string, Unit> strFn)
      {
        // Order matters: PrnIndent runs first, then PrnList writes the items of seqL, then "\n" is
        // written, so any text sent to strFn afterwards starts after the line break.
        Printer.PrnIndent(strFn);
        Printer.PrnList(seqL, strFn);
        return strFn.Invoke("\n");
      }
    }

    [Serializable]
    internal sealed partial class NamedExprPrinter : FSharpFunc<Tuple<QName, Expr>, FSharpFunc<FSharpFunc<string, Unit>, Unit>>
    {
      [DebuggerNonUserCode]
      internal NamedExprPrinter() { }
    }
  }
}
