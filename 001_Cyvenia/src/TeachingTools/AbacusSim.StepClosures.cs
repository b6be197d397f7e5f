/*
 * Provides the F# closure objects that print formatted text to the TextWriter in an
 * AbacusContext's Output. Each generic factory derives from FSharpTypeFunc, so one instance can
 * serve printf formats of any argument type. Its Specialize<T> builds a formatter that passes the
 * format to the F# printf module, either with or without a trailing newline. The fixed-type
 * writers do the same for formats taking a string, an int, or a string then an int, and wrap each
 * curried function that printf returns in a class that only relays its argument. RegisterValueTest
 * is a separate predicate that matches a state by its program counter.
 */
using System;
using System.IO;

using Microsoft.FSharp.Core;

using static Cyvenia.MiniC.Abacus;

namespace Cyvenia.TeachingTools
{
  public static partial class AbacusSim
  {
    /// <summary>
    /// Generic factory for newline-terminated output. Specialize&lt;T&gt; runs once per format
    /// type, so a single instance can serve every argument shape.
    /// </summary>
    internal sealed class LineWriterFactory : FSharpTypeFunc
    {
      /// <summary>
      /// This field is public and mutable. Formatters built by this factory read Output through it
      /// when they are invoked, so reassigning it redirects their output.
      /// </summary>
      public AbacusContext context;

      internal LineWriterFactory(AbacusContext context)
      {
        this.context = context;
      }

      public override object Specialize<T>()
      {
        // Passing this instance lets the formatter reach the factory's context when Invoke runs,
        // not only at construction.
        return new LineWriterFormatter<T>(context, this);
      }
    }

    internal sealed class LineWriterFormatter<T> : FSharpFunc<PrintfFormat<T, TextWriter, Unit, Unit>, T>
    {
      /// <summary>
      /// Set in the constructor but never read by Invoke, which reaches the context through
      /// Specializer instead.
      /// </summary>
      public AbacusContext context;
      public LineWriterFactory Specializer;

      internal LineWriterFormatter(AbacusContext context, LineWriterFactory specializer)
      {
        this.context = context;
        Specializer = specializer;
      }

      public override T Invoke(PrintfFormat<T, TextWriter, Unit, Unit> format)
      {
        // T is the curried function type that the format describes. For a format with one %s hole,
        // T is string -> unit, and applying it writes the formatted text plus a line terminator to
        // Output.
        return PrintfModule.PrintFormatLineToTextWriter<T>(Specializer.context.Output, format);
      }
    }

    /// <summary>
    /// Same shape as LineWriterFactory, but its formatters write without a line terminator, so the
    /// next write continues on the same line.
    /// </summary>
    internal sealed class StepPrintfFunc : FSharpTypeFunc
    {
      public AbacusContext context;

      internal StepPrintfFunc(AbacusContext context)
      {
        this.context = context;
      }

      public override object Specialize<T>()
      {
        // Returns the formatter typed as object, as FSharpTypeFunc requires; the F# caller casts
        // it back to the function type for T.
        return new WriterFormatter<T>(context, this);
      }
    }

    internal sealed class WriterFormatter<T> : FSharpFunc<PrintfFormat<T, TextWriter, Unit, Unit>, T>
    {
      public AbacusContext context;
      public StepPrintfFunc Specializer;

      internal WriterFormatter(AbacusContext context, StepPrintfFunc specializer)
      {
        this.context = context;
        Specializer = specializer;
      }

      public override T Invoke(PrintfFormat<T, TextWriter, Unit, Unit> format)
      {
        // Unlike LineWriterFormatter, no newline is appended here.
        return PrintfModule.PrintFormatToTextWriter<T>(Specializer.context.Output, format);
      }
    }

    internal sealed partial class RegisterValueTest : FSharpFunc<AbacusState, bool>
    {
      /// <summary>
      /// Instruction index compared against the state's pc. Fixing it at construction lets the
      /// closure go anywhere an AbacusState predicate is expected. Example: new
      /// RegisterValueTest(3) yields true only for a state whose pc is 3.
      /// </summary>
      public int num;

      internal RegisterValueTest(int num)
      {
        this.num = num;
      }

      // The state whose program counter is at instruction num.
      public override bool Invoke(AbacusState state) => state.pc == num;
    }

    /// <summary>
    /// Relays a string to the function printf produced and adds no behaviour of its own.
    /// </summary>
    internal sealed class ForwardedStringLine : FSharpFunc<string, Unit>
    {
      public FSharpFunc<string, Unit> Inner;

      internal ForwardedStringLine(FSharpFunc<string, Unit> inner)
      {
        Inner = inner;
      }

      public override Unit Invoke(string value)
      {
        return Inner.Invoke(value);
      }
    }

    /// <summary>
    /// Non-generic writer for a format with one string hole; the printed text ends with a newline.
    /// </summary>
    internal sealed class StartLinkWriter : FSharpFunc<PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit, string>, FSharpFunc<string, Unit>>
    {
      public AbacusContext context;

      internal StartLinkWriter(AbacusContext context)
      {
        this.context = context;
      }

      public override FSharpFunc<string, Unit> Invoke(PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit, string> format)
      {
        // The printf result is wrapped rather than returned directly, so callers get a
        // ForwardedStringLine whose Invoke passes the string through unchanged.
        return new ForwardedStringLine(PrintfModule.PrintFormatLineToTextWriter<FSharpFunc<string, Unit>>(context.Output, format));
      }
    }

    /// <summary>
    /// Relays an int to the function printf produced for an int-hole format.
    /// </summary>
    internal sealed class ForwardedIntLine : FSharpFunc<int, Unit>
    {
      public FSharpFunc<int, Unit> Inner;

      internal ForwardedIntLine(FSharpFunc<int, Unit> inner)
      {
        Inner = inner;
      }

      public override Unit Invoke(int value)
      {
        return Inner.Invoke(value);
      }
    }

    /// <summary>
    /// Writes a format with one int hole without a newline. Example: with format "%d", applying the
    /// result to 7 writes "7" to Output.
    /// </summary>
    internal sealed class CellIndexWriter : FSharpFunc<PrintfFormat<FSharpFunc<int, Unit>, TextWriter, Unit, Unit, int>, FSharpFunc<int, Unit>>
    {
      public AbacusContext context;

      internal CellIndexWriter(AbacusContext context)
      {
        this.context = context;
      }

      public override FSharpFunc<int, Unit> Invoke(PrintfFormat<FSharpFunc<int, Unit>, TextWriter, Unit, Unit, int> format)
      {
        return new ForwardedIntLine(PrintfModule.PrintFormatToTextWriter<FSharpFunc<int, Unit>>(context.Output, format));
      }
    }

    internal sealed class ForwardedStringOutput : FSharpFunc<string, Unit>
    {
      public FSharpFunc<string, Unit> Inner;

      internal ForwardedStringOutput(FSharpFunc<string, Unit> inner)
      {
        Inner = inner;
      }

      public override Unit Invoke(string value)
      {
        return Inner.Invoke(value);
      }
    }

    /// <summary>
    /// Same as StartLinkWriter except that no newline follows the text.
    /// </summary>
    internal sealed class InstructionCellWriter : FSharpFunc<PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit, string>, FSharpFunc<string, Unit>>
    {
      public AbacusContext context;

      internal InstructionCellWriter(AbacusContext context)
      {
        this.context = context;
      }

      public override FSharpFunc<string, Unit> Invoke(PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit, string> format)
      {
        return new ForwardedStringOutput(PrintfModule.PrintFormatToTextWriter<FSharpFunc<string, Unit>>(context.Output, format));
      }
    }

    /// <summary>
    /// Final stage of the string-then-int chain: it forwards the int to the function that already
    /// holds the string.
    /// </summary>
    internal sealed class ForwardedIntAction : FSharpFunc<int, Unit>
    {
      public FSharpFunc<int, Unit> Inner;

      internal ForwardedIntAction(FSharpFunc<int, Unit> inner)
      {
        Inner = inner;
      }

      public override Unit Invoke(int value)
      {
        return Inner.Invoke(value);
      }
    }

    /// <summary>
    /// Middle stage of the curried string-then-int writer. Applying a string yields the int stage,
    /// wrapped so each stage is its own closure object.
    /// </summary>
    internal sealed class StringToIntActionBinder : FSharpFunc<string, FSharpFunc<int, Unit>>
    {
      public FSharpFunc<string, FSharpFunc<int, Unit>> Inner;

      internal StringToIntActionBinder(FSharpFunc<string, FSharpFunc<int, Unit>> inner)
      {
        Inner = inner;
      }

      public override FSharpFunc<int, Unit> Invoke(string value)
      {
        // Inner.Invoke(value) fixes the string argument and returns a function that still waits
        // for the int.
        return new ForwardedIntAction(Inner.Invoke(value));
      }
    }

    /// <summary>
    /// Handles a format taking a string then an int, with no trailing newline; the Tuple&lt;string,
    /// int&gt; parameter records those hole types. Example: with format "%s=%d",
    /// Invoke(format).Invoke("r").Invoke(2) writes "r=2" to Output.
    /// </summary>
    internal sealed class PairLineFormatter : FSharpFunc<PrintfFormat<FSharpFunc<string, FSharpFunc<int, Unit>>, TextWriter, Unit, Unit, Tuple<string, int>>, FSharpFunc<string, FSharpFunc<int, Unit>>>
    {
      public AbacusContext context;

      internal PairLineFormatter(AbacusContext context)
      {
        this.context = context;
      }

      public override FSharpFunc<string, FSharpFunc<int, Unit>> Invoke(PrintfFormat<FSharpFunc<string, FSharpFunc<int, Unit>>, TextWriter, Unit, Unit, Tuple<string, int>> format)
      {
        return new StringToIntActionBinder(PrintfModule.PrintFormatToTextWriter<FSharpFunc<string, FSharpFunc<int, Unit>>>(context.Output, format));
      }
    }

    /// <summary>
    /// Behaves exactly like LineWriterFactory: each specialized formatter appends a line
    /// terminator.
    /// </summary>
    internal sealed class PrintLineFactory : FSharpTypeFunc
    {
      public AbacusContext context;

      internal PrintLineFactory(AbacusContext context)
      {
        this.context = context;
      }

      public override object Specialize<T>()
      {
        // The formatter keeps this factory as Specializer and reads Output from it at call time.
        return new PrintLineFormatter<T>(context, this);
      }
    }

    internal sealed class PrintLineFormatter<T> : FSharpFunc<PrintfFormat<T, TextWriter, Unit, Unit>, T>
    {
      public AbacusContext context;
      public PrintLineFactory Specializer;

      internal PrintLineFormatter(AbacusContext context, PrintLineFactory specializer)
      {
        this.context = context;
        Specializer = specializer;
      }

      public override T Invoke(PrintfFormat<T, TextWriter, Unit, Unit> format)
      {
        return PrintfModule.PrintFormatLineToTextWriter<T>(Specializer.context.Output, format);
      }
    }

    /// <summary>
    /// Behaves like StepPrintfFunc: the specialized formatters write without a line terminator.
    /// </summary>
    internal sealed class IndexFormatter : FSharpTypeFunc
    {
      public AbacusContext context;

      internal IndexFormatter(AbacusContext context)
      {
        this.context = context;
      }

      public override object Specialize<T>()
      {
        return new PrintWriterFormatter<T>(context, this);
      }
    }

    internal sealed class PrintWriterFormatter<T> : FSharpFunc<PrintfFormat<T, TextWriter, Unit, Unit>, T>
    {
      public AbacusContext context;
      public IndexFormatter Specializer;

      internal PrintWriterFormatter(AbacusContext context, IndexFormatter specializer)
      {
        this.context = context;
        Specializer = specializer;
      }

      public override T Invoke(PrintfFormat<T, TextWriter, Unit, Unit> format)
      {
        // Output is read through the factory, so both objects must share the same context for
        // output to reach one writer.
        return PrintfModule.PrintFormatToTextWriter<T>(Specializer.context.Output, format);
      }
    }

    internal sealed class ForwardedStringPrint : FSharpFunc<string, Unit>
    {
      public FSharpFunc<string, Unit> Inner;

      internal ForwardedStringPrint(FSharpFunc<string, Unit> inner)
      {
        Inner = inner;
      }

      public override Unit Invoke(string value)
      {
        return Inner.Invoke(value);
      }
    }

    /// <summary>
    /// Handles one string hole with a newline appended; the result is wrapped in
    /// ForwardedStringPrint.
    /// </summary>
    internal sealed class StepDivWriter : FSharpFunc<PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit, string>, FSharpFunc<string, Unit>>
    {
      public AbacusContext context;

      internal StepDivWriter(AbacusContext context)
      {
        this.context = context;
      }

      public override FSharpFunc<string, Unit> Invoke(PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit, string> format)
      {
        return new ForwardedStringPrint(PrintfModule.PrintFormatLineToTextWriter<FSharpFunc<string, Unit>>(context.Output, format));
      }
    }

    internal sealed class ForwardedStringWrite : FSharpFunc<string, Unit>
    {
      public FSharpFunc<string, Unit> Inner;

      internal ForwardedStringWrite(FSharpFunc<string, Unit> inner)
      {
        Inner = inner;
      }

      public override Unit Invoke(string value)
      {
        return Inner.Invoke(value);
      }
    }

    /// <summary>
    /// Handles one string hole without a newline; the result is wrapped in ForwardedStringWrite.
    /// </summary>
    internal sealed class PrevLinkWriter : FSharpFunc<PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit, string>, FSharpFunc<string, Unit>>
    {
      public AbacusContext context;

      internal PrevLinkWriter(AbacusContext context)
      {
        this.context = context;
      }

      public override FSharpFunc<string, Unit> Invoke(PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit, string> format)
      {
        return new ForwardedStringWrite(PrintfModule.PrintFormatToTextWriter<FSharpFunc<string, Unit>>(context.Output, format));
      }
    }

    internal sealed class ForwardedStringEcho : FSharpFunc<string, Unit>
    {
      public FSharpFunc<string, Unit> Inner;

      internal ForwardedStringEcho(FSharpFunc<string, Unit> inner)
      {
        Inner = inner;
      }

      public override Unit Invoke(string value)
      {
        return Inner.Invoke(value);
      }
    }

    /// <summary>
    /// Same as PrevLinkWriter; only the wrapper type, ForwardedStringEcho, differs.
    /// </summary>
    internal sealed class NextLinkWriter : FSharpFunc<PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit, string>, FSharpFunc<string, Unit>>
    {
      public AbacusContext context;

      internal NextLinkWriter(AbacusContext context)
      {
        this.context = context;
      }

      public override FSharpFunc<string, Unit> Invoke(PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit, string> format)
      {
        return new ForwardedStringEcho(PrintfModule.PrintFormatToTextWriter<FSharpFunc<string, Unit>>(context.Output, format));
      }
    }

    internal sealed class ForwardedStringTail : FSharpFunc<string, Unit>
    {
      public FSharpFunc<string, Unit> Inner;

      internal ForwardedStringTail(FSharpFunc<string, Unit> inner)
      {
        Inner = inner;
      }

      public override Unit Invoke(string value)
      {
        return Inner.Invoke(value);
      }
    }

    /// <summary>
    /// Curried int-then-string adapter. Applying an int to Inner yields a string function, which is
    /// wrapped in ForwardedStringTail. Example: if Inner came from a "%d %s" format,
    /// Invoke(4).Invoke("x") writes "4 x".
    /// </summary>
    internal sealed class IntStringFuncWrapper : FSharpFunc<int, FSharpFunc<string, Unit>>
    {
      public FSharpFunc<int, FSharpFunc<string, Unit>> Inner;

      internal IntStringFuncWrapper(FSharpFunc<int, FSharpFunc<string, Unit>> inner)
      {
        Inner = inner;
      }

      public override FSharpFunc<string, Unit> Invoke(int value)
      {
        return new ForwardedStringTail(Inner.Invoke(value));
      }
    }
  }
}
