/*
 * Builds, once per process, the FSharp.Text.Parsing table set that drives the Quartz parser. It
 * pairs the token tag and data functions, the error handler and the semantic actions of
 * Cyvenia.Quartz.Parser with the action, goto and production arrays named in the static
 * constructor. Everything lives in static fields, so every parse in the process shares the same
 * tables and the same writable line counter.
 */
namespace App.ParserTables.Quartz {
  internal static partial class Parser {
    
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static int ParsedLineNo = 1;
    
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly global::System.Lazy<global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>[]> reductions;
    
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly global::FSharp.Text.Parsing.Tables<global::Cyvenia.Quartz.Parser.token> tables;
    
    /// <summary>
    /// Not readonly, like ParsedLineNo.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static int FinalState;
    /// <summary>
    /// The tables of Cyvenia.Quartz.Parser (in the order Parser.cs reads them: gotos,
    /// sparseGotoTableRowOffsets, stateToProdIdxsTableElements, stateToProdIdxsTableRowOffsets,
    /// actionTableElements, actionTableRowOffsets, reductionSymbolCounts, productionToNonTerminalTable,
    /// immediateActions) are the arrays of Parser.tables.cs, made from src/Quartz/Quartz.y; reductions holds the
    /// semantic actions and tables the whole table set.
    /// </summary>
    static Parser() {
      // This must run before tables is built, because the initializer below reads
      // reductions.Value. That read creates the action array while the type is initializing.
      reductions = new global::System.Lazy<global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>[]>(() => global::Cyvenia.Quartz.Parser.ParseActionTable.Instance.Invoke(null));
      // With numTerminals 170, terminal tags run from 0 to 169, so endOfInputTag 169 is the
      // highest tag and the error terminal 167 sits two below it.
      tables = new global::FSharp.Text.Parsing.Tables<global::Cyvenia.Quartz.Parser.token> {
        reductions = reductions.Value,
        endOfInputTag = 169,
        tagOfToken = global::Cyvenia.Quartz.Parser.TokenTagFunc.Instance,
        dataOfToken = global::Cyvenia.Quartz.Parser.TokenDataFunc.Instance,
        actionTableElements = actionTableElements,
        actionTableRowOffsets = actionTableRowOffsets,
        reductionSymbolCounts = reductionSymbolCounts,
        immediateActions = immediateActions,
        gotos = gotos,
        sparseGotoTableRowOffsets = sparseGotoTableRowOffsets,
        stateToProdIdxsTableElements = stateToProdIdxsTableElements,
        stateToProdIdxsTableRowOffsets = stateToProdIdxsTableRowOffsets,
        productionToNonTerminalTable = productionToNonTerminalTable,
        parseError = global::Cyvenia.Quartz.Parser.ParseErrorHandler.Instance,
        numTerminals = 170,
        tagOfErrorTerminal = 167
      };
    }
  }
}
