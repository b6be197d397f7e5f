/*
 * Default printing hooks: the AifPrinter console writers for indented and plain text, and mutable
 * references for the null text and the end-of-file token. The indent level starts at zero.
 */
namespace App.Configuration {
  using Microsoft.FSharp.Core;

  internal static class PrintingDefaults {
    internal static readonly FSharpFunc<int, FSharpFunc<string, Unit>> IndentPrinter = Cyvenia.Systems.AifPrinter.IndentedConsoleWriter.Instance;
    internal static readonly FSharpFunc<string, Unit> StringPrinter = Cyvenia.Systems.AifPrinter.ConsoleWriter.Instance;
    internal static readonly FSharpRef<string>       NullText =
      new FSharpRef<string>("<null>");
    internal static readonly FSharpRef<Cyvenia.Systems.Parser.token> EofToken =
      new FSharpRef<Cyvenia.Systems.Parser.token>(Cyvenia.Systems.Parser.token.EOF);
    internal static int IndentLevel;
  }
}
