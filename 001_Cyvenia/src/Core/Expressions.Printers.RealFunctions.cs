/*
 * Builds the text of real-valued expressions from closures that each print one node shape. Every
 * formatter here is a curried printer taking a precedence level and a sink (a FSharpFunc<string,
 * Unit>) and passing text fragments to that sink. Child printers are captured in fields when the
 * closure is built, so a whole expression becomes a tree of closures; invoking the root with a
 * precedence and a sink walks that tree. Most nodes forward their operator text, a fixed
 * precedence number, their children and the caller's precedence to Printer helpers. The bracketing
 * nodes instead write the delimiters themselves.
 */
namespace Cyvenia.Core {

using System;
using System.Diagnostics;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

public static partial class Expressions
{
  /// <summary>
  /// Printer for a product node; it derives from the two-argument optimized closure base, so
  /// callers using InvokeFast can pass precedence and sink in one call instead of building an
  /// intermediate closure.
  /// </summary>
  [Serializable]
  internal sealed class MultiplyFormatter : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>
  {
    [DebuggerNonUserCode]
    internal MultiplyFormatter(FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Left, FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Right)
    {
      this.Left = Left;
      this.Right = Right;
    }

    /// <summary>
    /// precOut is the precedence supplied by the enclosing printer; it is passed on unchanged so
    /// Printer.prnInfix can compare it with this node's own level.
    /// </summary>
    public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
    {
      // Uses level 30, the same number DivideFormatter uses, so products and quotients go to
      // prnInfix at one shared level.
      Printer.prnInfix(30, "*", this.Left, this.Right, precOut, strFn);
      // F# represents unit as null in .NET, so this cast is the normal way to return unit.
      return (Unit) null;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Left;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Right;
  }

  /// <summary>
  /// Printer for a quotient node; apart from the "/" symbol it matches MultiplyFormatter, including
  /// the level 30 it hands to prnInfix.
  /// </summary>
  [Serializable]
  internal sealed class DivideFormatter : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>
  {
    [DebuggerNonUserCode]
    internal DivideFormatter(FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Left, FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Right)
    {
      this.Left = Left;
      this.Right = Right;
    }

    public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
    {
      Printer.prnInfix(30, "/", this.Left, this.Right, precOut, strFn);
      return (Unit) null;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Left;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Right;
  }

  /// <summary>
  /// Printer for a postfix prime applied to one operand, stored in arg.
  /// </summary>
  [Serializable]
  internal sealed class PrimeFormatter : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>
  {
    [DebuggerNonUserCode]
    internal PrimeFormatter(FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> arg) => this.arg = arg;

    public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
    {
      // Level 10 is the smallest precedence number any formatter here passes to a Printer helper.
      Printer.prnPostfix(10, "'", this.arg, precOut, strFn);
      return (Unit) null;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> arg;
  }

  /// <summary>
  /// Printer for a sine call; Elements holds the argument printers, which Printer.prnFun receives
  /// together with the function name.
  /// </summary>
  [Serializable]
  internal sealed class SineFormatter : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>
  {
    [DebuggerNonUserCode]
    internal SineFormatter(FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> Elements) => this.Elements = Elements;

    public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
    {
      Printer.prnFun("sin", this.Elements, precOut, strFn);
      return (Unit) null;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> Elements;
  }

  /// <summary>
  /// Same shape as SineFormatter, with the name "cos" given to prnFun.
  /// </summary>
  [Serializable]
  internal sealed class CosineFormatter : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>
  {
    [DebuggerNonUserCode]
    internal CosineFormatter(FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> Elements) => this.Elements = Elements;

    public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
    {
      Printer.prnFun("cos", this.Elements, precOut, strFn);
      return (Unit) null;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> Elements;
  }

  /// <summary>
  /// Same shape as SineFormatter, with the name "exp" given to prnFun.
  /// </summary>
  [Serializable]
  internal sealed class ExponentialFormatter : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>
  {
    [DebuggerNonUserCode]
    internal ExponentialFormatter(FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> Elements) => this.Elements = Elements;

    public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
    {
      Printer.prnFun("exp", this.Elements, precOut, strFn);
      return (Unit) null;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> Elements;
  }

  /// <summary>
  /// Same shape as SineFormatter, with the name "log" given to prnFun.
  /// </summary>
  [Serializable]
  internal sealed class LogarithmFormatter : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>
  {
    [DebuggerNonUserCode]
    internal LogarithmFormatter(FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> Elements) => this.Elements = Elements;

    public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
    {
      Printer.prnFun("log", this.Elements, precOut, strFn);
      return (Unit) null;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> Elements;
  }

  /// <summary>
  /// Printer for a conditional node built from three child printers: condition, true branch and
  /// false branch.
  /// </summary>
  [Serializable]
  internal sealed class ConditionalFormatter : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>
  {
    [DebuggerNonUserCode]
    internal ConditionalFormatter(
      FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Condition,
      FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> WhenTrue,
      FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> WhenFalse)
    {
      this.Condition = Condition;
      this.WhenTrue = WhenTrue;
      this.WhenFalse = WhenFalse;
    }

    public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
    {
      // Passes level 110, the separators "?" and ":", and the three children in condition, true,
      // false order; prnTernary gets them in that order.
      Printer.prnTernary(110, "?", ":", this.Condition, this.WhenTrue, this.WhenFalse, precOut, strFn);
      return (Unit) null;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Condition;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> WhenTrue;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> WhenFalse;
  }

  /// <summary>
  /// Wraps its single child in round brackets and ignores the precOut it receives.
  /// </summary>
  [Serializable]
  internal sealed class ParenthesesFormatter : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>
  {
    [DebuggerNonUserCode]
    internal ParenthesesFormatter(FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> arg) => this.arg = arg;

    public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
    {
      // The opening bracket goes to the sink before the child prints, and the closing bracket
      // after, so the fragments arrive in reading order.
      strFn.Invoke("(");
      // The child is printed at level 1000 whatever the outer precOut was, because the brackets
      // already delimit it. For example, an outer precOut of 30 still leaves the child printed at
      // 1000. InvokeFast calls the two-argument Invoke directly when arg is an optimized closure,
      // and otherwise applies the arguments one at a time.
      FSharpFunc<int, FSharpFunc<string, Unit>>.InvokeFast<Unit>(this.arg, 1000, strFn);
      // The sink's result for ")" becomes this printer's return value.
      return strFn.Invoke(")");
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> arg;
  }

  [Serializable]
  internal sealed class CaseInvoker : FSharpFunc<Tuple<Expressions.BoolExpr, Expressions.RealExpr>, FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>>
  {
    /// <summary>
    /// Has no constructor parameter; it must be assigned before Invoke is called, or the call to
    /// pprinterCase is made on a null reference and throws.
    /// </summary>
    public Expressions.RealExpr @this;

    public override FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Invoke(
      Tuple<Expressions.BoolExpr, Expressions.RealExpr> tupledArg)
    {
      Expressions.BoolExpr item = tupledArg.Item1;
      Expressions.RealExpr mtd = tupledArg.Item2;
      // The pair is unpacked in order: Item1 is the boolean condition and Item2 is the real value.
      return this.@this.pprinterCase(item, mtd);
    }
  }

  /// <summary>
  /// Sink-only printer with no precedence argument that writes the word "default".
  /// </summary>
  [Serializable]
  internal sealed class DefaultFormatter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
  {
    [DebuggerNonUserCode]
    internal DefaultFormatter()
    {
    }

    public override Unit Invoke(FSharpFunc<string, Unit> strFn) => strFn.Invoke("default");

    /// <summary>
    /// One shared instance is enough because the class holds no state.
    /// </summary>
    internal static readonly Expressions.DefaultFormatter DefaultInstance = new Expressions.DefaultFormatter();
  }

  /// <summary>
  /// Adapts a printer that takes only a sink to the precedence-taking shape the other formatters
  /// expect.
  /// </summary>
  [Serializable]
  internal sealed class PrinterProvider : FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>
  {
    [DebuggerNonUserCode]
    internal PrinterProvider(FSharpFunc<FSharpFunc<string, Unit>, Unit> prnFn) => this.prnFn = prnFn;

    /// <summary>
    /// The precedence is dropped and the same stored printer is returned for every precOut. For
    /// example, Invoke(5) and Invoke(1000) both yield prnFn.
    /// </summary>
    public override FSharpFunc<FSharpFunc<string, Unit>, Unit> Invoke(int precOut) => this.prnFn;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<FSharpFunc<string, Unit>, Unit> prnFn;
  }

  /// <summary>
  /// Printer for an annotated expression: Left and Right are printed around ": " through prnInfix.
  /// </summary>
  [Serializable]
  internal sealed class TypeAnnotationFormatter : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>
  {
    [DebuggerNonUserCode]
    internal TypeAnnotationFormatter(FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Left, FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Right)
    {
      this.Left = Left;
      this.Right = Right;
    }

    public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
    {
      // Level 115 is the largest precedence number any formatter here passes to a Printer helper.
      // The separator includes its trailing space, so none is added after it.
      Printer.prnInfix(115, ": ", this.Left, this.Right, precOut, strFn);
      return (Unit) null;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Left;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> Right;
  }

  /// <summary>
  /// Printer for a case form; its argument printers go to prnFun under the name "case".
  /// </summary>
  [Serializable]
  internal sealed class CaseFormatter : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>
  {
    [DebuggerNonUserCode]
    internal CaseFormatter(FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> Elements) => this.Elements = Elements;

    /// <summary>
    /// In this file, printers for (condition, value) pairs come from CaseInvoker.
    /// </summary>
    public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
    {
      Printer.prnFun("case", this.Elements, precOut, strFn);
      return (Unit) null;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> Elements;
  }

  /// <summary>
  /// Same shape as the other prnFun wrappers, under the name "next".
  /// </summary>
  [Serializable]
  internal sealed class NextFormatter : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>
  {
    [DebuggerNonUserCode]
    internal NextFormatter(FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> Elements) => this.Elements = Elements;

    public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
    {
      Printer.prnFun("next", this.Elements, precOut, strFn);
      return (Unit) null;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> Elements;
  }

  /// <summary>
  /// Same shape as the other prnFun wrappers; the name given to prnFun is the short form "cont".
  /// </summary>
  [Serializable]
  internal sealed class ContinueFormatter : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>
  {
    [DebuggerNonUserCode]
    internal ContinueFormatter(FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> Elements) => this.Elements = Elements;

    public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
    {
      Printer.prnFun("cont", this.Elements, precOut, strFn);
      return (Unit) null;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> Elements;
  }

  /// <summary>
  /// Like ParenthesesFormatter but with square brackets. It also ignores precOut and prints its
  /// child at level 1000.
  /// </summary>
  [Serializable]
  internal sealed class BracketFormatter : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>
  {
    [DebuggerNonUserCode]
    internal BracketFormatter(FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> arg) => this.arg = arg;

    public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
    {
      // The "[" fragment goes to the sink before the child prints, so the child's text lands
      // between the two brackets.
      strFn.Invoke("[");
      FSharpFunc<int, FSharpFunc<string, Unit>>.InvokeFast<Unit>(this.arg, 1000, strFn);
      return strFn.Invoke("]");
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> arg;
  }

  /// <summary>
  /// Prints a list of element printers through Printer.prnSeq. Unlike the prnFun wrappers it passes
  /// no name, only the elements and the caller's precedence.
  /// </summary>
  [Serializable]
  internal sealed class SequenceFormatter : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<string, Unit>, Unit>
  {
    [DebuggerNonUserCode]
    internal SequenceFormatter(FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> Elements) => this.Elements = Elements;

    public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
    {
      Printer.prnSeq(this.Elements, precOut, strFn);
      return (Unit) null;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpList<FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>> Elements;
  }

  /// <summary>
  /// Sink-only printer for fixed text; it is usually wrapped in PrinterProvider so it fits the
  /// precedence-taking shape.
  /// </summary>
  [Serializable]
  internal sealed class LiteralFormatter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
  {
    [DebuggerNonUserCode]
    internal LiteralFormatter(string Text) => this.Text = Text;

    /// <summary>
    /// Text is handed to the sink unchanged, and the sink's result is returned.
    /// </summary>
    public override Unit Invoke(FSharpFunc<string, Unit> strFn) => strFn.Invoke(this.Text);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public string Text;
  }
}
}
