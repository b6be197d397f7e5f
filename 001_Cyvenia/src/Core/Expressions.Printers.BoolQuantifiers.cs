/*
 * Builds expression pretty-printers as F# closures. Each printer takes the outer precedence as an
 * int plus a string sink (strFn) and writes its text only by calling the sink, so the order of
 * sink calls is the order of the output. Composite printers hold child printers in fields and pass
 * them to shared Printer helpers along with a fixed precedence and a keyword or separator. Wrapper
 * classes turn a text emitter that needs no precedence into the precedence-taking shape by
 * ignoring the int. Every two-argument Invoke returns null, which is how F# Unit is represented at
 * runtime.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace Cyvenia.Core {
  public static partial class Expressions {
    /// <summary>
    /// Printer for an "exists" quantifier. It stores three child printers and passes them in field
    /// order to Printer.prnQuant with precedence 120; prnQuant decides what each child is for.
    /// </summary>
    [Serializable]
    internal sealed class ExistsPrinter : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit> {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> FirstPrinter;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> SecondPrinter;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> ThirdPrinter;
      [DebuggerNonUserCode]
      internal ExistsPrinter(FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> firstPrinter, FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> secondPrinter, FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> thirdPrinter) {
        this.FirstPrinter = firstPrinter;
        this.SecondPrinter = secondPrinter;
        this.ThirdPrinter = thirdPrinter;
      }
      /// <summary>
      /// precOut is the precedence of the surrounding context and is passed on unchanged. The
      /// result of prnQuant is discarded and null is returned as Unit.
      /// </summary>
      public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn) {
        Printer.prnQuant(120, "exists", FirstPrinter, SecondPrinter, ThirdPrinter, precOut, strFn);
        return null;
      }
    }

    /// <summary>
    /// Inner half of a printer after precedence has been applied. It writes the stored string to
    /// the sink as a single piece.
    /// </summary>
    [Serializable]
    internal sealed class TextPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit> {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string str;
      [DebuggerNonUserCode]
      internal TextPrinter(string str) {
        this.str = str;
      }
      public override Unit Invoke(FSharpFunc<string, Unit> strFn) {
        return strFn.Invoke(str);
      }
    }

    /// <summary>
    /// Lifts a text emitter into the precedence-taking printer shape. precOut is ignored, and every
    /// call returns the same stored instance.
    /// </summary>
    [Serializable]
    internal sealed class PrintFunctionWrapper : FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<FSharpFunc<string, Unit>, Unit> PrintFunction;
      [DebuggerNonUserCode]
      internal PrintFunctionWrapper(FSharpFunc<FSharpFunc<string, Unit>, Unit> printFunction) {
        this.PrintFunction = printFunction;
      }
      public override FSharpFunc<FSharpFunc<string, Unit>, Unit> Invoke(int precOut) {
        return PrintFunction;
      }
    }

    /// <summary>
    /// Same as the exists printer except for the keyword "forall". Both quantifiers use precedence
    /// 120, so prnQuant treats them alike.
    /// </summary>
    [Serializable]
    internal sealed class ForAllPrinter : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit> {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> FirstPrinter;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> SecondPrinter;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> ThirdPrinter;
      [DebuggerNonUserCode]
      internal ForAllPrinter(FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> firstPrinter, FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> secondPrinter, FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> thirdPrinter) {
        this.FirstPrinter = firstPrinter;
        this.SecondPrinter = secondPrinter;
        this.ThirdPrinter = thirdPrinter;
      }
      public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn) {
        Printer.prnQuant(120, "forall", FirstPrinter, SecondPrinter, ThirdPrinter, precOut, strFn);
        return null;
      }
    }

    /// <summary>
    /// Function-style printer named "present". The list is passed to Printer.prnFun as it is, so
    /// list order is the order the arguments are given to prnFun.
    /// </summary>
    [Serializable]
    internal sealed class PresentPrinter : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit> {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> Items;
      [DebuggerNonUserCode]
      internal PresentPrinter(FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> items) {
        this.Items = items;
      }
      public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn) {
        Printer.prnFun("present", Items, precOut, strFn);
        return null;
      }
    }

    /// <summary>
    /// Conditional printer using separators "?" and ":" at precedence 110. This is below the 115
    /// used for type annotations and the 120 used for quantifiers.
    /// </summary>
    [Serializable]
    internal sealed class TernaryPrinter : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit> {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> ConditionPrinter;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> ThenPrinter;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> ElsePrinter;
      [DebuggerNonUserCode]
      internal TernaryPrinter(FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> conditionPrinter, FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> thenPrinter, FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> elsePrinter) {
        this.ConditionPrinter = conditionPrinter;
        this.ThenPrinter = thenPrinter;
        this.ElsePrinter = elsePrinter;
      }
      /// <summary>
      /// The three children are passed in condition, then, else order, and the ternary helper
      /// combines them with the two separators.
      /// </summary>
      public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn) {
        Printer.prnTernary(110, "?", ":", ConditionPrinter, ThenPrinter, ElsePrinter, precOut, strFn);
        return null;
      }
    }

    /// <summary>
    /// Wraps a child in round brackets. precOut is ignored, so the brackets are written whatever
    /// the outer precedence is.
    /// </summary>
    [Serializable]
    internal sealed class ParenthesizedPrinter : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit> {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> arg;
      [DebuggerNonUserCode]
      internal ParenthesizedPrinter(FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> arg) {
        this.arg = arg;
      }
      public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn) {
        strFn.Invoke("(");
        // The child is printed at precedence 1000, which is far above the 110 to 120 levels used
        // in this file, so it is printed as if in the tightest context. InvokeFast supplies both
        // curried arguments in one call.
        FSharpFunc<int, FSharpFunc<string, Unit>>.InvokeFast<Unit>(arg, 1000, strFn);
        // The closing bracket is written last, and its sink result serves as the Unit return
        // value.
        return strFn.Invoke(")");
      }
    }

    /// <summary>
    /// Adapter for a BoolExpr pair. It unpacks the tuple and asks the captured expression for the
    /// printer of that case.
    /// </summary>
    [Serializable]
    internal sealed class BoolPairCasePrinter : FSharpFunc<Tuple<BoolExpr, BoolExpr>, FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> {
      /// <summary>
      /// There is no constructor, so this must be assigned before Invoke; otherwise the call on it
      /// fails with a null reference.
      /// </summary>
      public BoolExpr @this;
      public override FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Invoke(Tuple<BoolExpr, BoolExpr> tupledArg) {
        BoolExpr a = tupledArg.Item1;
        BoolExpr b = tupledArg.Item2;
        // The printer built by pprinterCase is returned unapplied, and the caller supplies
        // precedence and sink later.
        return this.@this.pprinterCase(a, b);
      }
    }

    /// <summary>
    /// Emits the fixed word "default". It holds no state, so the single shared Instance is used in
    /// place of new allocations.
    /// </summary>
    [Serializable]
    internal sealed class DefaultPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit> {
      internal static readonly DefaultPrinter Instance = new DefaultPrinter();
      [DebuggerNonUserCode]
      internal DefaultPrinter() {
      }
      public override Unit Invoke(FSharpFunc<string, Unit> strFn) {
        return strFn.Invoke("default");
      }
    }

    /// <summary>
    /// Behaves the same as PrintFunctionWrapper: it ignores precOut and returns the stored emitter.
    /// </summary>
    [Serializable]
    internal sealed class NestedPrintFunctionWrapper : FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<FSharpFunc<string, Unit>, Unit> PrintFunction;
      [DebuggerNonUserCode]
      internal NestedPrintFunctionWrapper(FSharpFunc<FSharpFunc<string, Unit>, Unit> printFunction) {
        this.PrintFunction = printFunction;
      }
      public override FSharpFunc<FSharpFunc<string, Unit>, Unit> Invoke(int precOut) {
        return PrintFunction;
      }
    }

    /// <summary>
    /// Infix printer for a type annotation that places ": " between the left and right children at
    /// precedence 115.
    /// </summary>
    [Serializable]
    internal sealed class TypeAnnotationPrinter : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit> {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> LeftPrinter;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> RightPrinter;
      [DebuggerNonUserCode]
      internal TypeAnnotationPrinter(FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> leftPrinter, FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> rightPrinter) {
        this.LeftPrinter = leftPrinter;
        this.RightPrinter = rightPrinter;
      }
      public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn) {
        // The left child is passed before the right, and prnInfix receives them in that order.
        Printer.prnInfix(115, ": ", LeftPrinter, RightPrinter, precOut, strFn);
        return null;
      }
    }

    /// <summary>
    /// Function-style printer named "case", built like the present printer over a list of argument
    /// printers.
    /// </summary>
    [Serializable]
    internal sealed class CasePrinter : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit> {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> Items;
      [DebuggerNonUserCode]
      internal CasePrinter(FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> items) {
        this.Items = items;
      }
      public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn) {
        Printer.prnFun("case", Items, precOut, strFn);
        return null;
      }
    }

    /// <summary>
    /// Function-style printer named "next", built over a list of argument printers.
    /// </summary>
    [Serializable]
    internal sealed class NextPrinter : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit> {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> Items;
      [DebuggerNonUserCode]
      internal NextPrinter(FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> items) {
        this.Items = items;
      }
      public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn) {
        Printer.prnFun("next", Items, precOut, strFn);
        return null;
      }
    }

    /// <summary>
    /// Function-style printer named "cont", built over a list of argument printers.
    /// </summary>
    [Serializable]
    internal sealed class ContinuationPrinter : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit> {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> Items;
      [DebuggerNonUserCode]
      internal ContinuationPrinter(FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> items) {
        this.Items = items;
      }
      public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn) {
        Printer.prnFun("cont", Items, precOut, strFn);
        return null;
      }
    }

    /// <summary>
    /// Wraps a child in square brackets. Like the parenthesized printer, it ignores precOut and
    /// prints the child at precedence 1000.
    /// </summary>
    [Serializable]
    internal sealed class BracketedPrinter : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit> {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> arg;
      [DebuggerNonUserCode]
      internal BracketedPrinter(FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> arg) {
        this.arg = arg;
      }
      public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn) {
        strFn.Invoke("[");
        FSharpFunc<int, FSharpFunc<string, Unit>>.InvokeFast<Unit>(arg, 1000, strFn);
        return strFn.Invoke("]");
      }
    }

    /// <summary>
    /// Prints a list of printers through Printer.prnSeq. Unlike the function-style printers, it
    /// gives no leading name, and precOut is passed on.
    /// </summary>
    [Serializable]
    internal sealed class SequencePrinter2 : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit> {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> Items;
      [DebuggerNonUserCode]
      internal SequencePrinter2(FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> items) {
        this.Items = items;
      }
      public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn) {
        Printer.prnSeq(Items, precOut, strFn);
        return null;
      }
    }

    /// <summary>
    /// Writes one stored string to the sink, the same as TextPrinter.
    /// </summary>
    [Serializable]
    internal sealed class LiteralStringPrinter2 : FSharpFunc<FSharpFunc<string, Unit>, Unit> {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string Value;
      [DebuggerNonUserCode]
      internal LiteralStringPrinter2(string value) {
        this.Value = value;
      }
      public override Unit Invoke(FSharpFunc<string, Unit> strFn) {
        return strFn.Invoke(Value);
      }
    }

    /// <summary>
    /// Holds one emitter and returns it for every precedence. Nothing is computed or stored per
    /// call beyond that single reference.
    /// </summary>
    [Serializable]
    internal sealed class PrintFunctionCache : FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<FSharpFunc<string, Unit>, Unit> PrintFunction;
      [DebuggerNonUserCode]
      internal PrintFunctionCache(FSharpFunc<FSharpFunc<string, Unit>, Unit> printFunction) {
        this.PrintFunction = printFunction;
      }
      public override FSharpFunc<FSharpFunc<string, Unit>, Unit> Invoke(int precOut) {
        return PrintFunction;
      }
    }
  }
}
