/*
 * Holds the shared static writer option behind ParallelMerging.outStr, which starts as Some of the
 * console output.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Core;

namespace App.Configuration
{
	internal static class WriterState
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal static FSharpOption<System.IO.TextWriter> Writer;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal static int Depth;

		static WriterState()
		{
			Writer = FSharpOption<System.IO.TextWriter>.Some(Console.Out);
		}
	}
}
