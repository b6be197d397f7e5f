// The MiniC parser's module-level values that Cyvenia.MiniC.Parser reads: the semantic actions
// (reductions), the Tables the interpreter runs on, and the types of the variables declared so far
// in the text being parsed (the parser picks nat or int operators from them). The table arrays
// are in Startup.MiniC.Parser.cs, generated from MiniC/MiniC.y.
using System;
using System.Collections.Generic;
using FSharp.Text.Parsing;
using Microsoft.FSharp.Core;

namespace App.Configuration.Startup.MiniC
{
  internal static partial class Parser
  {
    internal static readonly Lazy<FSharpFunc<IParseState, object>[]> reductions = new Lazy<FSharpFunc<IParseState, object>[]>(Cyvenia.MiniC.Parser.MakeReductions);

    private static Dictionary<string, Cyvenia.MiniC.Types.TypeC> _varTypes;

    internal static Dictionary<string, Cyvenia.MiniC.Types.TypeC> varTypes => _varTypes ??= new Dictionary<string, Cyvenia.MiniC.Types.TypeC>();

    // Built on first use, after the table arrays of the other part of this class.
    internal static Tables<Cyvenia.MiniC.Parser.token> tables => _tables.Value;

    private static readonly Lazy<Tables<Cyvenia.MiniC.Parser.token>> _tables = new Lazy<Tables<Cyvenia.MiniC.Parser.token>>(() => new Tables<Cyvenia.MiniC.Parser.token>
    {
      reductions = reductions.Value,
      endOfInputTag = 59,
      tagOfErrorTerminal = 57,
      numTerminals = 60,
      tagOfToken = FuncConvert.FromFunc<Cyvenia.MiniC.Parser.token, int>(Cyvenia.MiniC.Parser.tagOfToken),
      dataOfToken = FuncConvert.FromFunc<Cyvenia.MiniC.Parser.token, object>(Cyvenia.MiniC.Parser._fsyacc_dataOfToken),
      parseError = FuncConvert.FromAction<ParseErrorContext<Cyvenia.MiniC.Parser.token>>(Cyvenia.MiniC.Parser.my_parse_error),
      actionTableElements = actionTableElements,
      actionTableRowOffsets = actionTableRowOffsets,
      reductionSymbolCounts = reductionSymbolCounts,
      immediateActions = immediateActions,
      gotos = gotos,
      sparseGotoTableRowOffsets = sparseGotoTableRowOffsets,
      stateToProdIdxsTableElements = stateToProdIdxsTableElements,
      stateToProdIdxsTableRowOffsets = stateToProdIdxsTableRowOffsets,
      productionToNonTerminalTable = productionToNonTerminalTable
    });
  }
}
