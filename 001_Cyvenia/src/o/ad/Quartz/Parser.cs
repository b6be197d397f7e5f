namespace o.ad.Quartz {
  /// <summary>
  /// Every member is a static field, so one set of tables serves every parse in the process. The
  /// attributes hide each field from debugger variable windows.
  /// </summary>
  internal static partial class Parser {
    
    /// <summary>
    /// Unlike the tables, this field is not readonly and can be reassigned after type
    /// initialization, changing it for every parse.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static int ParsedLineNo = 1;
    
    /// <summary>
    /// readonly fixes only the array reference. Elements stay writable, and any change is seen by
    /// all parses.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly ushort[] sqp;
    
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly ushort[] sqq;
    
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly ushort[] sqr;
    
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly ushort[] sqs;
    
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly ushort[] sqt;
    
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly ushort[] squ;
    
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly ushort[] sqv;
    
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly ushort[] sqw;
    
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly ushort[] sqx;
    
    /// <summary>
    /// Lazy defers building the action array until Value is first read.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly global::System.Lazy<global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>[]> sqy;
    
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly global::FSharp.Text.Parsing.Tables<global::Cyvenia.Quartz.Parser.token> sqz;
    
    /// <summary>
    /// Not readonly, like ParsedLineNo.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static int FinalState;
    /// <summary>
    /// The tables of Cyvenia.Quartz.Parser (sqp..sqx in the order Parser.cs reads them: gotos,
    /// sparseGotoTableRowOffsets, stateToProdIdxsTableElements, stateToProdIdxsTableRowOffsets,
    /// actionTableElements, actionTableRowOffsets, reductionSymbolCounts, productionToNonTerminalTable,
    /// immediateActions) are the arrays of Parser.tables.cs, made from src/Quartz/Quartz.y; sqy holds the
    /// semantic actions and sqz the whole table set.
    /// </summary>
    static Parser() {
      sqp = gotos;
      sqq = sparseGotoTableRowOffsets;
      sqr = stateToProdIdxsTableElements;
      sqs = stateToProdIdxsTableRowOffsets;
      sqt = actionTableElements;
      squ = actionTableRowOffsets;
      sqv = reductionSymbolCounts;
      sqw = productionToNonTerminalTable;
      sqx = immediateActions;
      sqy = new global::System.Lazy<global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>[]>(() => global::Cyvenia.Quartz.Parser.ParseActionTable.Instance.Invoke(null));
      sqz = new global::FSharp.Text.Parsing.Tables<global::Cyvenia.Quartz.Parser.token> {
        reductions = sqy.Value,
        endOfInputTag = 169,
        tagOfToken = global::Cyvenia.Quartz.Parser.TokenTagFunc.Instance,
        dataOfToken = global::Cyvenia.Quartz.Parser.TokenDataFunc.Instance,
        actionTableElements = sqt,
        actionTableRowOffsets = squ,
        reductionSymbolCounts = sqv,
        immediateActions = sqx,
        gotos = sqp,
        sparseGotoTableRowOffsets = sqq,
        stateToProdIdxsTableElements = sqr,
        stateToProdIdxsTableRowOffsets = sqs,
        productionToNonTerminalTable = sqw,
        parseError = global::Cyvenia.Quartz.Parser.ParseErrorHandler.Instance,
        numTerminals = 170,
        tagOfErrorTerminal = 167
      };
    }
  }
}
