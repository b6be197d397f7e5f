/*
 * Builds F# printf-style line writers that print to an AbacusContext's Output. Each
 * PrintLineClosure takes a format whose only placeholder is a string, and PrintfModule turns it
 * into a function bound to context.Output. The closure then wraps that function in its matching
 * LineWriter, whose Invoke passes each string on to it. Output is read when the closure runs, not
 * when a LineWriter is later called.
 */
using System;
using System.Diagnostics;
using System.IO;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Cyvenia.TeachingTools;

public static partial class AbacusSim {
  internal sealed partial class PrintLineClosureSix : FSharpFunc<PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit, string>, FSharpFunc<string, Unit>> {
    /// <summary>
    /// Applying a format with a single string placeholder, such as "Total: %s", returns a writer.
    /// Calling that writer with "42" prints the line "Total: 42" and a newline.
    /// </summary>
    public override FSharpFunc<string, Unit> Invoke(PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit, string> arg00) {
      FSharpFunc<string, Unit> clo1;
      // The five-parameter format type derives from the four-parameter one, so this is an implicit
      // upcast. That form is the one PrintFormatLineToTextWriter accepts.
      PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit> format = arg00;
      // context.Output is passed in here, so the TextWriter is fixed at this moment. If Output is
      // replaced afterwards, the returned writer still prints to the old one.
      clo1 = PrintfModule.PrintFormatLineToTextWriter(context.Output, format);
      return new LineWriterSix(clo1);
    }
  }

  /// <summary>
  /// The attributes only change serialization and what the debugger shows; calls behave the same
  /// without them. Inner is hidden from debugger views, and the debugger steps over the
  /// constructor.
  /// </summary>
  [Serializable]
  internal sealed class LineWriterOne : FSharpFunc<string, Unit> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<string, Unit> Inner;

    [DebuggerNonUserCode]
    internal LineWriterOne(FSharpFunc<string, Unit> clo1) {
      this.Inner = clo1;
    }

    /// <summary>
    /// No work happens here beyond forwarding the string. Inner does the formatting, writes the
    /// newline and returns unit.
    /// </summary>
    public override Unit Invoke(string arg10) {
      return Inner.Invoke(arg10);
    }
  }

  [Serializable]
  internal sealed class PrintLineClosureOne : FSharpFunc<PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit, string>, FSharpFunc<string, Unit>> {
    /// <summary>
    /// The context shared with the code that built this closure. Only its Output property is read,
    /// once per call to Invoke.
    /// </summary>
    public AbacusContext context;

    [DebuggerNonUserCode]
    internal PrintLineClosureOne(AbacusContext context) {
      this.context = context;
    }

    public override FSharpFunc<string, Unit> Invoke(PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit, string> arg00) {
      FSharpFunc<string, Unit> clo1;
      PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit> format = arg00;
      // The writer returned by PrintfModule already holds both the TextWriter and the format. The
      // LineWriter wrapper adds no behaviour of its own.
      clo1 = PrintfModule.PrintFormatLineToTextWriter(context.Output, format);
      return new LineWriterOne(clo1);
    }
  }

  [Serializable]
  internal sealed class LineWriterTwo : FSharpFunc<string, Unit> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<string, Unit> Inner;

    [DebuggerNonUserCode]
    internal LineWriterTwo(FSharpFunc<string, Unit> clo1) {
      this.Inner = clo1;
    }

    /// <summary>
    /// Forwards the string to the printf function unchanged, so the output matches a direct call to
    /// it.
    /// </summary>
    public override Unit Invoke(string arg10) {
      return Inner.Invoke(arg10);
    }
  }

  [Serializable]
  internal sealed class PrintLineClosureTwo : FSharpFunc<PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit, string>, FSharpFunc<string, Unit>> {
    public AbacusContext context;

    [DebuggerNonUserCode]
    internal PrintLineClosureTwo(AbacusContext context) {
      this.context = context;
    }

    /// <summary>
    /// Does the same as PrintLineClosureOne except that the result is wrapped in a LineWriterTwo.
    /// Each closure returns a fresh wrapper on every call.
    /// </summary>
    public override FSharpFunc<string, Unit> Invoke(PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit, string> arg00) {
      FSharpFunc<string, Unit> clo1;
      PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit> format = arg00;
      clo1 = PrintfModule.PrintFormatLineToTextWriter(context.Output, format);
      return new LineWriterTwo(clo1);
    }
  }

  [Serializable]
  internal sealed class LineWriterThree : FSharpFunc<string, Unit> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<string, Unit> Inner;

    [DebuggerNonUserCode]
    internal LineWriterThree(FSharpFunc<string, Unit> clo1) {
      this.Inner = clo1;
    }

    public override Unit Invoke(string arg10) {
      return Inner.Invoke(arg10);
    }
  }

  [Serializable]
  internal sealed class PrintLineClosureThree : FSharpFunc<PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit, string>, FSharpFunc<string, Unit>> {
    public AbacusContext context;

    [DebuggerNonUserCode]
    internal PrintLineClosureThree(AbacusContext context) {
      this.context = context;
    }

    /// <summary>
    /// Reads context.Output at call time, so a context whose Output is null at that moment yields
    /// no usable writer.
    /// </summary>
    public override FSharpFunc<string, Unit> Invoke(PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit, string> arg00) {
      FSharpFunc<string, Unit> clo1;
      PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit> format = arg00;
      clo1 = PrintfModule.PrintFormatLineToTextWriter(context.Output, format);
      return new LineWriterThree(clo1);
    }
  }

  [Serializable]
  internal sealed class LineWriterFour : FSharpFunc<string, Unit> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<string, Unit> Inner;

    [DebuggerNonUserCode]
    internal LineWriterFour(FSharpFunc<string, Unit> clo1) {
      this.Inner = clo1;
    }

    /// <summary>
    /// Forwards straight to the function built by PrintLineClosureFour, which prints one formatted
    /// line per call.
    /// </summary>
    public override Unit Invoke(string arg10) {
      return Inner.Invoke(arg10);
    }
  }

  [Serializable]
  internal sealed class PrintLineClosureFour : FSharpFunc<PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit, string>, FSharpFunc<string, Unit>> {
    public AbacusContext context;

    [DebuggerNonUserCode]
    internal PrintLineClosureFour(AbacusContext context) {
      this.context = context;
    }

    /// <summary>
    /// The format's type parameters require exactly one string argument. Formats with other
    /// placeholders cannot be passed here.
    /// </summary>
    public override FSharpFunc<string, Unit> Invoke(PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit, string> arg00) {
      FSharpFunc<string, Unit> clo1;
      PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit> format = arg00;
      clo1 = PrintfModule.PrintFormatLineToTextWriter(context.Output, format);
      return new LineWriterFour(clo1);
    }
  }

  [Serializable]
  internal sealed class LineWriterFive : FSharpFunc<string, Unit> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<string, Unit> Inner;

    [DebuggerNonUserCode]
    internal LineWriterFive(FSharpFunc<string, Unit> clo1) {
      this.Inner = clo1;
    }

    /// <summary>
    /// One call prints one line. Calling the writer repeatedly prints one line per call to the same
    /// TextWriter.
    /// </summary>
    public override Unit Invoke(string arg10) {
      return Inner.Invoke(arg10);
    }
  }

  [Serializable]
  internal sealed class PrintLineClosureFive : FSharpFunc<PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit, string>, FSharpFunc<string, Unit>> {
    public AbacusContext context;

    [DebuggerNonUserCode]
    internal PrintLineClosureFive(AbacusContext context) {
      this.context = context;
    }

    /// <summary>
    /// Last of the closure classes shown, built like the others. PrintLineClosureFive returns a
    /// LineWriterFive around a new function bound to context.Output.
    /// </summary>
    public override FSharpFunc<string, Unit> Invoke(PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit, string> arg00) {
      FSharpFunc<string, Unit> clo1;
      PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit> format = arg00;
      clo1 = PrintfModule.PrintFormatLineToTextWriter(context.Output, format);
      return new LineWriterFive(clo1);
    }
  }
}
