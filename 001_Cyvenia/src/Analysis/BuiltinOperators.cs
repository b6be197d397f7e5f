namespace Cyvenia.Analysis;

using System.IO;
using Microsoft.FSharp.Core;

/// <summary>
/// The F# printing operators that Matrices.cs calls as Printf.fprintf: each overload runs F#'s own
/// printf on the format string, typed by the arguments given.
/// </summary>
public static class BuiltinOperators
{
  public static class Printf
  {
    public static void fprintf(TextWriter ostr, string format)
    {
      PrintfModule.PrintFormatToTextWriter<Unit>(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit>(format));
    }

    public static void fprintf<A>(TextWriter ostr, string format, A a)
    {
      PrintfModule.PrintFormatToTextWriter<FSharpFunc<A, Unit>>(ostr, new PrintfFormat<FSharpFunc<A, Unit>, TextWriter, Unit, Unit>(format)).Invoke(a);
    }

    public static void fprintf<A, B>(TextWriter ostr, string format, A a, B b)
    {
      PrintfModule.PrintFormatToTextWriter<FSharpFunc<A, FSharpFunc<B, Unit>>>(ostr, new PrintfFormat<FSharpFunc<A, FSharpFunc<B, Unit>>, TextWriter, Unit, Unit>(format)).Invoke(a).Invoke(b);
    }
  }
}
