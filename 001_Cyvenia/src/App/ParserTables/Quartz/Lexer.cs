/*
 * Holds the transition tables, accepting states, character tables and mutable run state of a
 * table-driven lexer built on the FSharp.Text.Lexing UnicodeTables type, all hidden from the
 * debugger.
 */
#pragma warning disable 162,219,218,164
#nullable enable
using System.Diagnostics;
using FSharp.Text.Lexing;
namespace App.ParserTables.Quartz
{
    internal static partial class Lexer {
        /// <summary>
        /// Static and mutable, so every caller shares one current state.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static int CurrentState;
        /// <summary>
        /// Readonly fixes only the array references; their elements can still be changed.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly ushort[][] Transitions;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly ushort[] AcceptStates;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly UnicodeTables CharTables;
        /// <summary>
        /// Shared across all callers, like CurrentState.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static int LastAction;
  }
}
#pragma warning restore 162,219,218,164
