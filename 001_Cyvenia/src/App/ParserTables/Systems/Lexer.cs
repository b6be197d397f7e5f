/*
 * Holds static state for a table-driven lexer built on FSharp.Text.Lexing: reference cells,
 * transition and accept tables, Unicode tables and a current state, all hidden from debugger
 * variable views.
 */
using System.Diagnostics;
using FSharp.Text.Lexing;
using Microsoft.FSharp.Core;

namespace App.ParserTables.Systems;

internal static partial class Lexer
{
  /// <summary>
  /// The field is readonly, but the FSharpRef cell's contents stay mutable, so the counter can
  /// change without reassigning the field.
  /// </summary>
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal static readonly FSharpRef<int> CommentDepth;

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal static readonly FSharpRef<string> StringBuffer;

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal static readonly ushort[][] TransitionTable;

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal static readonly ushort[] AcceptTable;

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal static readonly UnicodeTables UnicodeCategories;

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal static int LexState;
}
