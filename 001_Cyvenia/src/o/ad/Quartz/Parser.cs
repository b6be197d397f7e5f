namespace o.ad.Quartz {
  /// <summary>
  /// Every member is a static field, so one set of tables serves every parse in the process. The
  /// attributes hide each field from debugger variable windows.
  /// </summary>
  internal static class Parser {
    
    /// <summary>
    /// Unlike the tables, this field is not readonly and can be reassigned after type
    /// initialization, changing it for every parse.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static int StateCount;
    
    /// <summary>
    /// readonly fixes only the array reference. Elements stay writable, and any change is seen by
    /// all parses.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly ushort[] ActionValues;
    
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly ushort[] ActionOffsets;
    
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly ushort[] ActionCheck;
    
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly ushort[] GotoValues;
    
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly ushort[] GotoOffsets;
    
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly ushort[] GotoCheck;
    
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly ushort[] ReduceSymbols;
    
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly ushort[] ReduceTargets;
    
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly ushort[] ReduceCounts;
    
    /// <summary>
    /// Lazy defers building the action array until Value is first read.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly global::System.Lazy<global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>[]> SemanticActions;
    
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly global::FSharp.Text.Parsing.Tables<global::Cyvenia.Quartz.Parser.token> ParseTables;
    
    /// <summary>
    /// Not readonly, like StateCount.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static int FinalState;
  }
}
