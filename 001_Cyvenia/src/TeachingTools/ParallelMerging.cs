/*
 * Sorts integer arrays by recursive merge sort and logs each step as nested HTML list items, and
 * extracts ranges from a jagged array of blocks. ParallelMergeSort splits its input in two, sorts
 * each half recursively, then merges the halves through MergeAndLog. MergeAndLog calls
 * SequentialMerging and writes a Merge line through outStr. Sort lines go straight to Console.Out,
 * so redirecting outStr moves only the Merge lines. MergeBlock and MergeFromBlocks copy out the
 * elements lying between two block positions.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using App.Configuration;

namespace Cyvenia.TeachingTools
{
	[CompilationMapping(SourceConstructFlags.Module)]
	public static partial class ParallelMerging
	{

		/// <summary>
		/// Merges with two pointers, taking the smaller head each step and taking from b when the
		/// heads are equal, then appends what is left of the unfinished array; the output is sorted
		/// only if a and b are. Example: a=[1,4], b=[2,3] gives [1,2,3,4].
		/// </summary>
		[CompilationArgumentCounts(new int[]{1, 1})]
		public static int[] SequentialMerging(int[] a, int[] b)
		{
			ArrayCollector<int> collector = default;
			FSharpRef<int> fsharpRef2 = new FSharpRef<int>(0);
			FSharpRef<int> fsharpRef3 = new FSharpRef<int>(0);
			while (fsharpRef2.contents < a.Length && fsharpRef3.contents < b.Length)
			{
				if (a[fsharpRef2.contents] < b[fsharpRef3.contents])
				{
					collector.Add(a[fsharpRef2.contents]);
					fsharpRef2.contents = checked(fsharpRef2.contents + 1);
				}
				else
				{
					collector.Add(b[fsharpRef3.contents]);
					fsharpRef3.contents = checked(fsharpRef3.contents + 1);
				}
			}
			// At most one of these two tail loops runs, because the first loop ends only when one
			// array is used up.
			while (fsharpRef2.contents < a.Length)
			{
				collector.Add(a[fsharpRef2.contents]);
				fsharpRef2.contents = checked(fsharpRef2.contents + 1);
			}
			while (fsharpRef3.contents < b.Length)
			{
				collector.Add(b[fsharpRef3.contents]);
				fsharpRef3.contents = checked(fsharpRef3.contents + 1);
			}
			return collector.Close();
		}

		/// <summary>
		/// The two halves are sorted one after the other on the calling thread. Arrays shorter than
		/// 4, including empty ones, are sorted with OrderBy; longer ones are split at num/2, so
		/// length 5 gives left x[0..1] and right x[2..4].
		/// </summary>
		public static int[] ParallelMergeSort(int[] x)
		{
			int num = x.Length;
			if (num < 4)
			{
				int[] array = x.OrderBy((int fsX) => fsX).ToArray<int>();
				PrintfFormat<FSharpFunc<string, FSharpFunc<string, Unit>>, TextWriter, Unit, Unit, Tuple<string, string>> printfFormat = new PrintfFormat<FSharpFunc<string, FSharpFunc<string, Unit>>, TextWriter, Unit, Unit, Tuple<string, string>>("<li> Sort([%s]) = [%s]</li>\n");
				// The two-%s format is fed one string at a time through CurriedLogClosure, and the
				// line is complete only after both the input text and the sorted text are passed.
				ParallelMerging.CurriedLogClosure logClosure = new ParallelMerging.CurriedLogClosure(PrintfModule.PrintFormatToTextWriter<FSharpFunc<string, FSharpFunc<string, Unit>>>(Console.Out, printfFormat));
				string t = String.Join(",", x.Select((int y) => y.ToString(System.Globalization.CultureInfo.InvariantCulture)));
				FSharpFunc<string, Unit> obj = logClosure.Invoke(t);
				string v = String.Join(",", array.Select((int z) => z.ToString(System.Globalization.CultureInfo.InvariantCulture)));
				obj.Invoke(v);
				return array;
			}
			string u = String.Join(",", x.Select((int y) => y.ToString(System.Globalization.CultureInfo.InvariantCulture)));
			PrintfModule.PrintFormatToTextWriter<FSharpFunc<string, Unit>>(Console.Out, new PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit, string>("<li> Sort([%s]) proceeds recursively :\n")).Invoke(u);
			PrintfModule.PrintFormatToTextWriter<Unit>(Console.Out, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("<ul>\n"));
			// This is the last index of the left half; for num >= 4 it is at least 1 and below
			// num, so the clamp to Length-1 has no effect here.
			int num2 = checked(num / 2 - 1);
			int num3 = x.Length;
			int num4;
			if (num2 < 0 + num3)
			{
				num4 = num2;
			}
			else
			{
				num4 = 0 + num3 - 1;
			}
			int num5 = num4;
			int num6 = num5 - 0 + 1;
			int[] array2;
			if (num6 <= 0)
			{
				array2 = Array.Empty<int>();
			}
			else
			{
				int[] array3 = new int[num6];
				Array.Copy(x, 0, array3, 0, num6);
				array2 = array3;
			}
			int[] array4 = ParallelMergeSort(array2);
			PrintfModule.PrintFormatToTextWriter<Unit>(Console.Out, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("</ul>\n"));
			PrintfModule.PrintFormatToTextWriter<Unit>(Console.Out, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("<ul>\n"));
			int num7 = x.Length;
			int num8;
			// num/2 is never negative, so the right half starts at num/2 and holds the remaining
			// num - num/2 elements.
			if (num / 2 >= 0)
			{
				num8 = num / 2;
			}
			else
			{
				num8 = 0;
			}
			int num9 = num8;
			num5 = 0 + num7 - 1;
			num6 = num5 - num9 + 1;
			int[] array5;
			if (num6 <= 0)
			{
				array5 = Array.Empty<int>();
			}
			else
			{
				int[] array6 = new int[num6];
				Array.Copy(x, num9, array6, 0, num6);
				array5 = array6;
			}
			int[] array7 = ParallelMergeSort(array5);
			PrintfModule.PrintFormatToTextWriter<Unit>(Console.Out, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("</ul>\n"));
			PrintfModule.PrintFormatToTextWriter<Unit>(Console.Out, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("<ul>\n"));
			// Both halves are nonempty and shorter than x, so the recursion ends.
			int[] result = ParallelMerging.MergeAndLog(array4, array7, null);
			PrintfModule.PrintFormatToTextWriter<Unit>(Console.Out, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("</ul>\n"));
			PrintfModule.PrintFormatToTextWriter<Unit>(Console.Out, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("</li>\n"));
			return result;
		}

		/// <summary>
		/// Merges a and b, then writes one Merge list item through WriteToOutStr; the merge result is
		/// returned unchanged.
		/// </summary>
		internal static int[] MergeAndLog(int[] a, int[] b, Microsoft.FSharp.Core.Unit unitVar)
		{
			int[] array = ParallelMerging.SequentialMerging(a, b);
			string t = String.Join(",", a.Select((int x) => x.ToString(System.Globalization.CultureInfo.InvariantCulture)));
			string s = String.Join(",", b.Select((int x) => x.ToString(System.Globalization.CultureInfo.InvariantCulture)));
			string v = String.Join(",", array.Select((int x) => x.ToString(System.Globalization.CultureInfo.InvariantCulture)));
			ParallelMerging.WriteToOutStr(String.Concat(new string[] { "<li> Merge([", t, "],[", s, "]) = [", v, "]</li>\n" }));
			return array;
		}

		/// <summary>
		/// Writes s to outStr, if there is one.
		/// </summary>
		internal static void WriteToOutStr(string s)
		{
			// An F# None option is represented as null, so this check skips writing when outStr is
			// None.
			if (outStr != null)
			{
				outStr.Value.Write(s);
			}
		}

		/// <summary>
		/// Reads and writes WriterState.Writer, so setting it changes the writer used by every
		/// later WriteToOutStr call.
		/// </summary>
		[CompilationMapping(SourceConstructFlags.Value)]
		public static FSharpOption<TextWriter> outStr
		{
			get
			{
				return WriterState.Writer;
			}
			set
			{
				WriterState.Writer = value;
			}
		}

		/// <summary>
		/// Returns the index of the first true entry, or flags.Length when none is true; an empty
		/// array gives 0.
		/// </summary>
		internal static int FindFirstTrue(bool[] flags)
		{
			int num = 0;
			while (num < flags.Length && !flags[num])
			{
				num = checked(num + 1);
			}
			return num;
		}

		/// <summary>
		/// Concatenates the elements from (startBlock, startOffset) inclusive up to
		/// (blockIndex[i+1], firstIndex[i+1]) exclusive: the rest of the start block, each whole
		/// block in between, then a prefix of the end block. Example: with blocks
		/// [[1,2,3],[4,5],[6,7,8]], start (0,1) and end (2,2), the result is [2,3,4,5,6,7].
		/// </summary>
		internal static int[] MergeFromBlocks(int[][] blocks, int[] blockIndex, int[] firstIndex, int i, int startBlock, int startOffset, Microsoft.FSharp.Core.Unit unitVar)
		{
			int[] first = blocks[startBlock];
			int from;
			if (startOffset >= 0)
			{
				from = startOffset;
			}
			else
			{
				from = 0;
			}
			int count = 0 + first.Length - 1 - from + 1;
			int[] result;
			if (count <= 0)
			{
				result = Array.Empty<int>();
			}
			else
			{
				int[] head = new int[count];
				Array.Copy(first, from, head, 0, count);
				result = head;
			}
			for (int k = checked(startBlock + 1); k < blockIndex[checked(i + 1)]; k = checked(k + 1))
			{
				result = ArrayModule.Append<int>(result, blocks[k]);
			}
			int[] last = blocks[blockIndex[checked(i + 1)]];
			// An end offset of 0 gives -1 and an empty tail, and offsets past the block are
			// clamped to its length.
			int to = checked(firstIndex[i + 1] - 1);
			int end;
			if (to < 0 + last.Length)
			{
				end = to;
			}
			else
			{
				end = 0 + last.Length - 1;
			}
			count = end - 0 + 1;
			int[] tail;
			if (count <= 0)
			{
				tail = Array.Empty<int>();
			}
			else
			{
				int[] part = new int[count];
				Array.Copy(last, 0, part, 0, count);
				tail = part;
			}
			result = ArrayModule.Append<int>(result, tail);
			return result;
		}

		/// <summary>
		/// Returns segment i, running from (blockIndex[i], firstIndex[i]) up to (blockIndex[i+1],
		/// firstIndex[i+1]) exclusive; i = -1 starts at block 0, offset 0. Example: for i=-1 with
		/// blockIndex[0]=0 and firstIndex[0]=2, the result is the first two elements of block 0.
		/// </summary>
		internal static int[] MergeBlock(int[][] blocks, int[] blockIndex, int[] firstIndex, int i)
		{
			int startBlock;
			if (i < 0)
			{
				startBlock = 0;
			}
			else
			{
				startBlock = blockIndex[i];
			}
			int startOffset;
			if (i < 0)
			{
				startOffset = 0;
			}
			else
			{
				startOffset = firstIndex[i];
			}
			// When the start and end fall in the same block, one slice is returned, and it is
			// empty if the end offset is not past the start.
			if (startBlock == blockIndex[checked(i + 1)])
			{
				int[] block = blocks[startBlock];
				int to = checked(firstIndex[i + 1] - 1);
				int from;
				if (startOffset >= 0)
				{
					from = startOffset;
				}
				else
				{
					from = 0;
				}
				int end;
				if (to < 0 + block.Length)
				{
					end = to;
				}
				else
				{
					end = 0 + block.Length - 1;
				}
				int count = end - from + 1;
				if (count <= 0)
				{
					return Array.Empty<int>();
				}
				int[] slice = new int[count];
				Array.Copy(block, from, slice, 0, count);
				return slice;
			}
			return MergeFromBlocks(blocks, blockIndex, firstIndex, i, startBlock, startOffset, null);
		}

		/// <summary>
		/// Applies the wrapped curried writer to the first string and returns a LogClosure that
		/// waits for the second.
		/// </summary>
		[Serializable]
		internal sealed class CurriedLogClosure : FSharpFunc<string, FSharpFunc<string, Unit>>
		{
			[DebuggerNonUserCode]
			internal CurriedLogClosure(FSharpFunc<string, FSharpFunc<string, Unit>> callback)
			{
				this.Callback = callback;
			}

			public override FSharpFunc<string, Unit> Invoke(string arg10)
			{
				FSharpFunc<string, Unit> next = this.Callback.Invoke(arg10);
				return new LogClosure(next);
			}

			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpFunc<string, FSharpFunc<string, Unit>> Callback;
		}

		/// <summary>
		/// Passes the second string to the partially applied writer, which completes the output.
		/// </summary>
		[Serializable]
		internal sealed class LogClosure : FSharpFunc<string, Unit>
		{
			[DebuggerNonUserCode]
			internal LogClosure(FSharpFunc<string, Unit> callback)
			{
				this.Callback = callback;
			}

			public override Unit Invoke(string arg20)
			{
				return this.Callback.Invoke(arg20);
			}

			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpFunc<string, Unit> Callback;
		}
	}
} // namespace Cyvenia.TeachingTools
