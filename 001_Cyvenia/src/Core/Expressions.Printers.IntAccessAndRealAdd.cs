/*
 * Builds the closure objects of a precedence-aware pretty printer for expressions. A PPrinter
 * takes the surrounding precedence and returns a PrnFn, which writes its text piece by piece into
 * a string sink (StrFn). Leaf objects hold fixed text, and the wrapper classes lift that text to a
 * PPrinter that ignores precedence. Composite objects hold child printers and pass them to
 * Printer.prnInfix, prnFun or prnSeq with an operator text, a function name and a binding
 * strength. Bracketing objects write their delimiters around an inner printer, and CaseFactory
 * turns a condition/value pair into a printer through its owner's pprinterCase.
 */
using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Reflection;
using Printf = Microsoft.FSharp.Core.ExtraTopLevelOperators;
using StrFn = Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>;
using PrnFn = Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>;
using PPrinter = Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>;
namespace Cyvenia.Core
{
  public static partial class Expressions
  {
    /* pretty printer */

    internal sealed partial class OperandHolder : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<int, StrFn, Unit>
    {
      /// <summary>
      /// Keeps the inner printer that Invoke prints inside parentheses.
      /// </summary>
      internal OperandHolder(PPrinter arg)
      {
        this.arg = arg;
      }

      /// <summary>
      /// precOut is ignored, so the parentheses are written at any surrounding precedence.
      /// </summary>
      public override Unit Invoke(int precOut, StrFn strFn)
      {
        strFn.Invoke("(");
        // Gives the inner printer 1000 as its outer precedence, higher than every operator
        // strength in this file (10, 40, 115). If the inner printer writes "x+y", the sink
        // receives "(", then its pieces, then ")".
        FSharpFunc<int, StrFn>.InvokeFast(arg, 1000, strFn);
        return strFn.Invoke(")");
      }
    }

    /// <summary>
    /// Wraps pprinterCase of one IntExpr as an F# function from a tupled pair, so any code that
    /// takes such a function can build case printers from it.
    /// </summary>
    internal sealed class CaseFactory : FSharpFunc<Tuple<BoolExpr, IntExpr>, PPrinter>
    {
      public IntExpr Owner;

      internal CaseFactory(IntExpr owner) { this.Owner = owner; }

      public override PPrinter Invoke(Tuple<BoolExpr, IntExpr> tupledArg)
      {
        BoolExpr a = tupledArg.Item1;
        IntExpr b = tupledArg.Item2;
        // Splits the tuple into the two separate arguments that pprinterCase expects.
        return Owner.pprinterCase(a, b);
      }
    }

    internal sealed class DefaultPrinter3 : PrnFn
    {
      internal DefaultPrinter3()
      {
      }

      public override Unit Invoke(StrFn strFn)
      {
        return strFn.Invoke("default");
      }

      /// <summary>
      /// DefaultPrinter3 has no state, so this single shared instance serves every use.
      /// </summary>
      internal static readonly DefaultPrinter3 Instance = new DefaultPrinter3();
    }

    internal sealed class ConstantPrinterFn : PPrinter
    {
      public PrnFn PrintFn;

      internal ConstantPrinterFn(PrnFn printFn)
      {
        PrintFn = printFn;
      }

      /// <summary>
      /// Returns the same PrnFn for any precOut, so the wrapped text prints the same way at every
      /// precedence level.
      /// </summary>
      public override PrnFn Invoke(int precOut)
      {
        return PrintFn;
      }
    }

    internal sealed class ColonInfixPrinter : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<int, StrFn, Unit>
    {
      public PPrinter Left;
      public PPrinter Right;

      internal ColonInfixPrinter(PPrinter left, PPrinter right)
      {
        Left = left;
        Right = right;
      }

      public override Unit Invoke(int precOut, StrFn strFn)
      {
        // Strength 115 for ": " is passed to prnInfix together with precOut. Returning null gives
        // the F# unit value.
        Printer.prnInfix(115, ": ", Left, Right, precOut, strFn);
        return null;
      }
    }

    internal sealed class CasePrinter3 : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<int, StrFn, Unit>
    {
      /// <summary>
      /// Argument printers that prnFun prints under the name "case".
      /// </summary>
      public FSharpList<PPrinter> Items;

      internal CasePrinter3(FSharpList<PPrinter> items)
      {
        Items = items;
      }

      public override Unit Invoke(int precOut, StrFn strFn)
      {
        Printer.prnFun("case", Items, precOut, strFn);
        return null;
      }
    }

    internal sealed class NextPrinter4 : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<int, StrFn, Unit>
    {
      public FSharpList<PPrinter> Items;

      internal NextPrinter4(FSharpList<PPrinter> items)
      {
        Items = items;
      }

      public override Unit Invoke(int precOut, StrFn strFn)
      {
        Printer.prnFun("next", Items, precOut, strFn);
        return null;
      }
    }

    internal sealed class ContPrinter2 : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<int, StrFn, Unit>
    {
      public FSharpList<PPrinter> Items;

      internal ContPrinter2(FSharpList<PPrinter> items)
      {
        Items = items;
      }

      public override Unit Invoke(int precOut, StrFn strFn)
      {
        Printer.prnFun("cont", Items, precOut, strFn);
        return null;
      }
    }

    internal sealed class BracketedPrinter3 : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<int, StrFn, Unit>
    {
      public PPrinter arg;

      internal BracketedPrinter3(PPrinter arg)
      {
        this.arg = arg;
      }

      public override Unit Invoke(int precOut, StrFn strFn)
      {
        strFn.Invoke("[");
        // Works like OperandHolder but writes square brackets, again printing the inner part at
        // 1000.
        FSharpFunc<int, StrFn>.InvokeFast(arg, 1000, strFn);
        return strFn.Invoke("]");
      }
    }

    internal sealed class SeqPrinter2 : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<int, StrFn, Unit>
    {
      public FSharpList<PPrinter> Items;

      internal SeqPrinter2(FSharpList<PPrinter> items)
      {
        Items = items;
      }

      public override Unit Invoke(int precOut, StrFn strFn)
      {
        // The list and precOut go to prnSeq unchanged, and this class adds no separators of its
        // own.
        Printer.prnSeq(Items, precOut, strFn);
        return null;
      }
    }

    internal sealed class StringPrinter2 : PrnFn
    {
      /// <summary>
      /// Written to the sink as a single piece with nothing added.
      /// </summary>
      public string Text;

      internal StringPrinter2(string text)
      {
        Text = text;
      }

      public override Unit Invoke(StrFn strFn)
      {
        return strFn.Invoke(Text);
      }
    }

    internal sealed class PrinterFnWrapper : PPrinter
    {
      public PrnFn PrintFn;

      internal PrinterFnWrapper(PrnFn printFn)
      {
        PrintFn = printFn;
      }

      /// <summary>
      /// Behaves like ConstantPrinterFn and returns the stored PrnFn whatever precedence it is
      /// given.
      /// </summary>
      public override PrnFn Invoke(int precOut)
      {
        return PrintFn;
      }
    }

    internal sealed class DotInfixPrinter3 : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<int, StrFn, Unit>
    {
      public PPrinter Left;
      public PPrinter Right;

      internal DotInfixPrinter3(PPrinter left, PPrinter right)
      {
        Left = left;
        Right = right;
      }

      public override Unit Invoke(int precOut, StrFn strFn)
      {
        // "." gets strength 10, the lowest value used in this file, against 40 for "+" and "-" and
        // 115 for ": ".
        Printer.prnInfix(10, ".", Left, Right, precOut, strFn);
        return null;
      }
    }

    internal sealed class AnnotationPrinter : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<int, StrFn, Unit>
    {
      public PPrinter Left;
      public PPrinter Right;

      internal AnnotationPrinter(PPrinter left, PPrinter right)
      {
        Left = left;
        Right = right;
      }

      public override Unit Invoke(int precOut, StrFn strFn)
      {
        // Passes the same arguments as ColonInfixPrinter, so both print ": " in the same way.
        Printer.prnInfix(115, ": ", Left, Right, precOut, strFn);
        return null;
      }
    }

    internal sealed class TextPrinter2 : PrnFn
    {
      public string str;

      internal TextPrinter2(string str)
      {
        this.str = str;
      }

      public override Unit Invoke(StrFn strFn)
      {
        // Behaves like StringPrinter2 and writes the stored string as one piece.
        return strFn.Invoke(str);
      }
    }

    internal sealed class PrinterFnProvider : PPrinter
    {
      public PrnFn PrintFn;

      internal PrinterFnProvider(PrnFn printFn)
      {
        PrintFn = printFn;
      }

      public override PrnFn Invoke(int precOut)
      {
        // A third copy of the constant wrapper pattern that returns the stored PrnFn for any
        // precOut.
        return PrintFn;
      }
    }

    internal sealed class Nat2RealPrinter : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<int, StrFn, Unit>
    {
      public FSharpList<PPrinter> Items;

      internal Nat2RealPrinter(FSharpList<PPrinter> items)
      {
        Items = items;
      }

      public override Unit Invoke(int precOut, StrFn strFn)
      {
        // "nat2real" is the name that prnFun prints before its argument printers.
        Printer.prnFun("nat2real", Items, precOut, strFn);
        return null;
      }
    }

    internal sealed class Int2RealPrinter : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<int, StrFn, Unit>
    {
      public FSharpList<PPrinter> Items;

      internal Int2RealPrinter(FSharpList<PPrinter> items)
      {
        Items = items;
      }

      public override Unit Invoke(int precOut, StrFn strFn)
      {
        // Same as Nat2RealPrinter except for the printed name "int2real".
        Printer.prnFun("int2real", Items, precOut, strFn);
        return null;
      }
    }

    internal sealed class AddInfixPrinter2 : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<int, StrFn, Unit>
    {
      public PPrinter Left;
      public PPrinter Right;

      internal AddInfixPrinter2(PPrinter left, PPrinter right)
      {
        Left = left;
        Right = right;
      }

      public override Unit Invoke(int precOut, StrFn strFn)
      {
        // "+" and "-" both pass strength 40, so they share one level. How a mixed chain such as
        // a-b+c is grouped depends on prnInfix.
        Printer.prnInfix(40, "+", Left, Right, precOut, strFn);
        return null;
      }
    }

    internal sealed class SubtractInfixPrinter : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<int, StrFn, Unit>
    {
      public PPrinter Left;
      public PPrinter Right;

      internal SubtractInfixPrinter(PPrinter left, PPrinter right)
      {
        Left = left;
        Right = right;
      }

      public override Unit Invoke(int precOut, StrFn strFn)
      {
        // Differs from AddInfixPrinter2 only in the operator text.
        Printer.prnInfix(40, "-", Left, Right, precOut, strFn);
        return null;
      }
    }
  }
}
