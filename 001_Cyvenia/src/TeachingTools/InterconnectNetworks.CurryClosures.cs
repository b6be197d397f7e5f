/*
 * Wraps curried F# functions so that each partial application returns another wrapper, until the
 * last string or int argument reaches the innermost function and runs it for its Unit result. The
 * chains are CurryBind5 or CurryBind5Tail, then CurryBind4 or CurryBind4Tail, then CurryBind4Str,
 * IntStringAction and StringAction; IntPairToStringAction, IntToStringAction and StringActionTail;
 * IntPairAction and IntAction; and CellTextWriter, IntPairActionTail and IntActionTail. Alongside
 * them are stateless closures that append arrays of int pairs, map such arrays through
 * TransformPair or TransformPairB, or sort the result of a given function. The only state is each
 * wrapper's Inner or func1 field, set in its constructor, and the static Instance singletons.
 */
using System;
using Microsoft.FSharp.Core;

namespace Cyvenia.TeachingTools {
	public static partial class InterconnectNetworks {
		/// <summary>
		/// Takes the first of four ints, passes it to Inner at once, and wraps the three-argument
		/// remainder in CurryBind4Str. For a call with 1, 2, 3 and "x", Inner gets 1 here,
		/// CurryBind4Str passes 2 on, IntStringAction passes 3 on, and StringAction finally runs
		/// the function with "x".
		/// </summary>
		[Serializable]
		internal sealed class CurryBind4 : FSharpFunc<int,FSharpFunc<int,FSharpFunc<int,FSharpFunc<string,Unit>>>> {
			[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
			public FSharpFunc<int,FSharpFunc<int,FSharpFunc<int,FSharpFunc<string,Unit>>>> Inner;
			[System.Diagnostics.DebuggerNonUserCode]
			internal CurryBind4(FSharpFunc<int,FSharpFunc<int,FSharpFunc<int,FSharpFunc<string,Unit>>>> inner) {
				this.Inner = inner;
			}
			public override FSharpFunc<int,FSharpFunc<int,FSharpFunc<string,Unit>>> Invoke(int value) {
				// Inner runs its first step now rather than when the string arrives, so any work
				// done on partial application happens at this point.
				FSharpFunc<int,FSharpFunc<int,FSharpFunc<string,Unit>>> next = this.Inner.Invoke(value);
				return new CurryBind4Str(next);
			}
		}
		/// <summary>
		/// Peels off the first of five ints and hands the four-argument remainder to CurryBind4, so
		/// a five-argument chain reuses the four-argument wrappers for every later step.
		/// </summary>
		[Serializable]
		internal sealed class CurryBind5 : FSharpFunc<int,FSharpFunc<int,FSharpFunc<int,FSharpFunc<int,FSharpFunc<string,Unit>>>>> {
			[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
			public FSharpFunc<int,FSharpFunc<int,FSharpFunc<int,FSharpFunc<int,FSharpFunc<string,Unit>>>>> Inner;
			[System.Diagnostics.DebuggerNonUserCode]
			internal CurryBind5(FSharpFunc<int,FSharpFunc<int,FSharpFunc<int,FSharpFunc<int,FSharpFunc<string,Unit>>>>> inner) {
				this.Inner = inner;
			}
			public override FSharpFunc<int,FSharpFunc<int,FSharpFunc<int,FSharpFunc<string,Unit>>>> Invoke(int value) {
				FSharpFunc<int,FSharpFunc<int,FSharpFunc<int,FSharpFunc<string,Unit>>>> next = this.Inner.Invoke(value);
				return new CurryBind4(next);
			}
		}
		/// <summary>
		/// Final link of the CurryBind4Str chain: forwards the string, null included, to Inner
		/// unchanged and returns Inner's Unit.
		/// </summary>
		[Serializable]
		internal sealed class StringAction : FSharpFunc<string,Unit> {
			[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
			public FSharpFunc<string,Unit> Inner;
			[System.Diagnostics.DebuggerNonUserCode]
			internal StringAction(FSharpFunc<string,Unit> inner) {
				this.Inner = inner;
			}
			public override Unit Invoke(string text) {
				return this.Inner.Invoke(text);
			}
		}
		/// <summary>
		/// Takes the last int before the string and wraps the resulting string function in
		/// StringAction.
		/// </summary>
		[Serializable]
		internal sealed class IntStringAction : FSharpFunc<int,FSharpFunc<string,Unit>> {
			[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
			public FSharpFunc<int,FSharpFunc<string,Unit>> Inner;
			[System.Diagnostics.DebuggerNonUserCode]
			internal IntStringAction(FSharpFunc<int,FSharpFunc<string,Unit>> inner) {
				this.Inner = inner;
			}
			public override FSharpFunc<string,Unit> Invoke(int value) {
				FSharpFunc<string,Unit> next = this.Inner.Invoke(value);
				return new StringAction(next);
			}
		}
		/// <summary>
		/// Takes the second-to-last int and wraps the remainder in IntStringAction. CurryBind4 and
		/// CurryBind4Tail both build this type, so their chains are identical from this step on.
		/// </summary>
		[Serializable]
		internal sealed class CurryBind4Str : FSharpFunc<int,FSharpFunc<int,FSharpFunc<string,Unit>>> {
			[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
			public FSharpFunc<int,FSharpFunc<int,FSharpFunc<string,Unit>>> Inner;
			[System.Diagnostics.DebuggerNonUserCode]
			internal CurryBind4Str(FSharpFunc<int,FSharpFunc<int,FSharpFunc<string,Unit>>> inner) {
				this.Inner = inner;
			}
			public override FSharpFunc<int,FSharpFunc<string,Unit>> Invoke(int value) {
				FSharpFunc<int,FSharpFunc<string,Unit>> next = this.Inner.Invoke(value);
				return new IntStringAction(next);
			}
		}
		/// <summary>
		/// Same shape and steps as CurryBind4: one int goes to Inner and the rest is wrapped in
		/// CurryBind4Str. It is reached from CurryBind5Tail.
		/// </summary>
		[Serializable]
		internal sealed class CurryBind4Tail : FSharpFunc<int,FSharpFunc<int,FSharpFunc<int,FSharpFunc<string,Unit>>>> {
			[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
			public FSharpFunc<int,FSharpFunc<int,FSharpFunc<int,FSharpFunc<string,Unit>>>> Inner;
			[System.Diagnostics.DebuggerNonUserCode]
			internal CurryBind4Tail(FSharpFunc<int,FSharpFunc<int,FSharpFunc<int,FSharpFunc<string,Unit>>>> inner) {
				this.Inner = inner;
			}
			public override FSharpFunc<int,FSharpFunc<int,FSharpFunc<string,Unit>>> Invoke(int value) {
				FSharpFunc<int,FSharpFunc<int,FSharpFunc<string,Unit>>> next = this.Inner.Invoke(value);
				return new CurryBind4Str(next);
			}
		}
		/// <summary>
		/// Same as CurryBind5, but the four-argument remainder goes to CurryBind4Tail instead of
		/// CurryBind4.
		/// </summary>
		[Serializable]
		internal sealed class CurryBind5Tail : FSharpFunc<int,FSharpFunc<int,FSharpFunc<int,FSharpFunc<int,FSharpFunc<string,Unit>>>>> {
			[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
			public FSharpFunc<int,FSharpFunc<int,FSharpFunc<int,FSharpFunc<int,FSharpFunc<string,Unit>>>>> Inner;
			[System.Diagnostics.DebuggerNonUserCode]
			internal CurryBind5Tail(FSharpFunc<int,FSharpFunc<int,FSharpFunc<int,FSharpFunc<int,FSharpFunc<string,Unit>>>>> inner) {
				this.Inner = inner;
			}
			public override FSharpFunc<int,FSharpFunc<int,FSharpFunc<int,FSharpFunc<string,Unit>>>> Invoke(int value) {
				FSharpFunc<int,FSharpFunc<int,FSharpFunc<int,FSharpFunc<string,Unit>>>> next = this.Inner.Invoke(value);
				return new CurryBind4Tail(next);
			}
		}
		/// <summary>
		/// Last link of the IntPairAction chain: forwards the int to Inner and returns its Unit.
		/// </summary>
		[Serializable]
		internal sealed class IntAction : FSharpFunc<int,Unit> {
			[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
			public FSharpFunc<int,Unit> Inner;
			[System.Diagnostics.DebuggerNonUserCode]
			internal IntAction(FSharpFunc<int,Unit> inner) {
				this.Inner = inner;
			}
			public override Unit Invoke(int value) {
				return this.Inner.Invoke(value);
			}
		}
		/// <summary>
		/// Takes the first of two ints, applies Inner, and wraps the one-int remainder in
		/// IntAction, so a call with 4 and then 7 runs Inner with 4 here and with 7 inside
		/// IntAction.
		/// </summary>
		[Serializable]
		internal sealed class IntPairAction : FSharpFunc<int,FSharpFunc<int,Unit>> {
			[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
			public FSharpFunc<int,FSharpFunc<int,Unit>> Inner;
			[System.Diagnostics.DebuggerNonUserCode]
			internal IntPairAction(FSharpFunc<int,FSharpFunc<int,Unit>> inner) {
				this.Inner = inner;
			}
			public override FSharpFunc<int,Unit> Invoke(int value) {
				FSharpFunc<int,Unit> next = this.Inner.Invoke(value);
				return new IntAction(next);
			}
		}
		/// <summary>
		/// Last link of the IntPairToStringAction chain. It has the same body as StringAction and
		/// is built only by IntToStringAction.
		/// </summary>
		[Serializable]
		internal sealed class StringActionTail : FSharpFunc<string,Unit> {
			[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
			public FSharpFunc<string,Unit> Inner;
			[System.Diagnostics.DebuggerNonUserCode]
			internal StringActionTail(FSharpFunc<string,Unit> inner) {
				this.Inner = inner;
			}
			public override Unit Invoke(string text) {
				return this.Inner.Invoke(text);
			}
		}
		/// <summary>
		/// Applies the int to Inner and wraps the string function that comes back in
		/// StringActionTail.
		/// </summary>
		[Serializable]
		internal sealed class IntToStringAction : FSharpFunc<int,FSharpFunc<string,Unit>> {
			[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
			public FSharpFunc<int,FSharpFunc<string,Unit>> Inner;
			[System.Diagnostics.DebuggerNonUserCode]
			internal IntToStringAction(FSharpFunc<int,FSharpFunc<string,Unit>> inner) {
				this.Inner = inner;
			}
			public override FSharpFunc<string,Unit> Invoke(int value) {
				FSharpFunc<string,Unit> next = this.Inner.Invoke(value);
				return new StringActionTail(next);
			}
		}
		/// <summary>
		/// Takes the first of two ints before a string and wraps the remainder in
		/// IntToStringAction. For 1, 2 and "a", Inner gets 1 here, IntToStringAction passes 2, and
		/// StringActionTail passes "a".
		/// </summary>
		[Serializable]
		internal sealed class IntPairToStringAction : FSharpFunc<int,FSharpFunc<int,FSharpFunc<string,Unit>>> {
			[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
			public FSharpFunc<int,FSharpFunc<int,FSharpFunc<string,Unit>>> Inner;
			[System.Diagnostics.DebuggerNonUserCode]
			internal IntPairToStringAction(FSharpFunc<int,FSharpFunc<int,FSharpFunc<string,Unit>>> inner) {
				this.Inner = inner;
			}
			public override FSharpFunc<int,FSharpFunc<string,Unit>> Invoke(int value) {
				FSharpFunc<int,FSharpFunc<string,Unit>> next = this.Inner.Invoke(value);
				return new IntToStringAction(next);
			}
		}
		/// <summary>
		/// Last link of the CellTextWriter chain; forwards the int to Inner and returns its Unit.
		/// </summary>
		[Serializable]
		internal sealed class IntActionTail : FSharpFunc<int,Unit> {
			[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
			public FSharpFunc<int,Unit> Inner;
			[System.Diagnostics.DebuggerNonUserCode]
			internal IntActionTail(FSharpFunc<int,Unit> inner) {
				this.Inner = inner;
			}
			public override Unit Invoke(int value) {
				return this.Inner.Invoke(value);
			}
		}
		/// <summary>
		/// Takes the middle int of the CellTextWriter chain and wraps the last-int function in
		/// IntActionTail.
		/// </summary>
		[Serializable]
		internal sealed class IntPairActionTail : FSharpFunc<int,FSharpFunc<int,Unit>> {
			[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
			public FSharpFunc<int,FSharpFunc<int,Unit>> Inner;
			[System.Diagnostics.DebuggerNonUserCode]
			internal IntPairActionTail(FSharpFunc<int,FSharpFunc<int,Unit>> inner) {
				this.Inner = inner;
			}
			public override FSharpFunc<int,Unit> Invoke(int value) {
				FSharpFunc<int,Unit> next = this.Inner.Invoke(value);
				return new IntActionTail(next);
			}
		}
		/// <summary>
		/// Takes the first of three ints, applies Inner, and wraps the two-int remainder in
		/// IntPairActionTail. For 0, 5 and 9, Inner gets 0 here, IntPairActionTail passes 5, and
		/// IntActionTail passes 9.
		/// </summary>
		[Serializable]
		internal sealed class CellTextWriter : FSharpFunc<int,FSharpFunc<int,FSharpFunc<int,Unit>>> {
			[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
			public FSharpFunc<int,FSharpFunc<int,FSharpFunc<int,Unit>>> Inner;
			[System.Diagnostics.DebuggerNonUserCode]
			internal CellTextWriter(FSharpFunc<int,FSharpFunc<int,FSharpFunc<int,Unit>>> inner) {
				this.Inner = inner;
			}
			public override FSharpFunc<int,FSharpFunc<int,Unit>> Invoke(int value) {
				FSharpFunc<int,FSharpFunc<int,Unit>> next = this.Inner.Invoke(value);
				return new IntPairActionTail(next);
			}
		}
		/// <summary>
		/// Two-argument closure that holds no state. Invoke returns a new array with array1's
		/// elements followed by array2's, so lengths 2 and 3 give a length-5 array, and neither
		/// input is changed.
		/// </summary>
		[Serializable]
		internal sealed class PairMerger : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Tuple<int,int>[],Tuple<int,int>[],Tuple<int,int>[]> {
			[System.Diagnostics.DebuggerNonUserCode]
			internal PairMerger() {
			}
			public override Tuple<int,int>[] Invoke(Tuple<int,int>[] array1, Tuple<int,int>[] array2) {
				return Microsoft.FSharp.Collections.ArrayModule.Append<Tuple<int,int>>(array1,array2);
			}
			/// <summary>
			/// One shared instance is enough because the closure has no fields.
			/// </summary>
			internal static readonly PairMerger Instance = new PairMerger();
		}
		/// <summary>
		/// Same body as PairMerger: returns a new array of array1's elements followed by array2's.
		/// </summary>
		[Serializable]
		internal sealed class ArrayMerger : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Tuple<int,int>[],Tuple<int,int>[],Tuple<int,int>[]> {
			[System.Diagnostics.DebuggerNonUserCode]
			internal ArrayMerger() {
			}
			public override Tuple<int,int>[] Invoke(Tuple<int,int>[] array1, Tuple<int,int>[] array2) {
				return Microsoft.FSharp.Collections.ArrayModule.Append<Tuple<int,int>>(array1,array2);
			}
			internal static readonly ArrayMerger Instance = new ArrayMerger();
		}
		/// <summary>
		/// F# type function. Each Specialize&lt;a&gt; call builds a new
		/// TupleSpecializedMapper&lt;a&gt; that maps pairs of a through TransformPair&lt;a&gt;.
		/// </summary>
		[Serializable]
		internal sealed class TypeSpecializer : Microsoft.FSharp.Core.FSharpTypeFunc {
			[System.Diagnostics.DebuggerNonUserCode]
			internal TypeSpecializer() {
			}
			[System.Diagnostics.DebuggerNonUserCode]
			public override object Specialize<a>() {
				// The mapper receives this specializer as its Specializer field.
				return new TupleSpecializedMapper<a>(this);
			}
			internal static readonly TypeSpecializer Instance = new TypeSpecializer();
		}
		/// <summary>
		/// Maps one pair by calling TransformPair&lt;a&gt;. The Specializer field is stored but
		/// never read by Invoke.
		/// </summary>
		[Serializable]
		internal sealed class TupleSpecializedMapper<a> : FSharpFunc<Tuple<a,a>,Tuple<a,a>> {
			[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
			public TypeSpecializer Specializer;
			[System.Diagnostics.DebuggerNonUserCode]
			internal TupleSpecializedMapper(TypeSpecializer b) {
				this.Specializer = b;
			}
			public override Tuple<a,a> Invoke(Tuple<a,a> tupledArg) {
				return InterconnectNetworks.TransformPair<a>(tupledArg);
			}
		}
		/// <summary>
		/// Builds a new array of the same length in which each slot holds TransformPair&lt;int&gt;
		/// applied to the element at the same index of the input. The input array is only read, and
		/// an empty input gives an empty result.
		/// </summary>
		[Serializable]
		internal sealed class TupleArrayCopyMap : FSharpFunc<Tuple<int,int>[],Tuple<int,int>[]> {
			[System.Diagnostics.DebuggerNonUserCode]
			internal TupleArrayCopyMap() {
			}
			public override Tuple<int,int>[] Invoke(Tuple<int,int>[] array) {
				// Rejects a null array before its Length is read.
				if ((object) array == null) {
					throw new ArgumentNullException("array");
				}
				Tuple<int,int>[] result = new Tuple<int,int>[array.Length];
				int index = 0;
				// The loop is bounded by result.Length, which equals array.Length, so each index
				// is valid for both arrays.
				for (; index < result.Length; ) {
					result[index] = InterconnectNetworks.TransformPair<int>(array[index]);
					index = index + 1;
				}
				return result;
			}
			internal static readonly TupleArrayCopyMap Instance = new TupleArrayCopyMap();
		}
		/// <summary>
		/// Runs func1 on the input and sorts what it returns.
		/// </summary>
		[Serializable]
		internal sealed class SortAfterFunc : FSharpFunc<Tuple<int,int>[],Tuple<int,int>[]> {
			[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
			public FSharpFunc<Tuple<int,int>[],Tuple<int,int>[]> func1;
			[System.Diagnostics.DebuggerNonUserCode]
			internal SortAfterFunc(FSharpFunc<Tuple<int,int>[],Tuple<int,int>[]> func1) {
				this.func1 = func1;
			}
			public override Tuple<int,int>[] Invoke(Tuple<int,int>[] x) {
				// F# Array.sort returns a new sorted array and compares tuples by Item1 and then
				// by Item2, so (2,1), (1,5), (1,3) becomes (1,3), (1,5), (2,1). The array func1
				// returned is left unsorted.
				return Microsoft.FSharp.Collections.ArrayModule.Sort<Tuple<int,int>>(this.func1.Invoke(x));
			}
		}
		/// <summary>
		/// Another stateless append closure whose Invoke is identical to PairMerger's.
		/// </summary>
		[Serializable]
		internal sealed class TupleArrayAppendB : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Tuple<int,int>[],Tuple<int,int>[],Tuple<int,int>[]> {
			[System.Diagnostics.DebuggerNonUserCode]
			internal TupleArrayAppendB() {
			}
			public override Tuple<int,int>[] Invoke(Tuple<int,int>[] array1, Tuple<int,int>[] array2) {
				return Microsoft.FSharp.Collections.ArrayModule.Append<Tuple<int,int>>(array1,array2);
			}
			internal static readonly TupleArrayAppendB Instance = new TupleArrayAppendB();
		}
		/// <summary>
		/// Stateless append closure. Despite the name it only concatenates, with array1's elements
		/// first and no reordering.
		/// </summary>
		[Serializable]
		internal sealed class ShuffleMerger : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Tuple<int,int>[],Tuple<int,int>[],Tuple<int,int>[]> {
			[System.Diagnostics.DebuggerNonUserCode]
			internal ShuffleMerger() {
			}
			public override Tuple<int,int>[] Invoke(Tuple<int,int>[] array1, Tuple<int,int>[] array2) {
				return Microsoft.FSharp.Collections.ArrayModule.Append<Tuple<int,int>>(array1,array2);
			}
			internal static readonly ShuffleMerger Instance = new ShuffleMerger();
		}
		/// <summary>
		/// Counterpart of TypeSpecializer whose mappers use TransformPairB. Each
		/// Specialize&lt;a&gt; call returns a new TupleMapper&lt;a&gt;.
		/// </summary>
		[Serializable]
		internal sealed class TupleTypeSpecializer : Microsoft.FSharp.Core.FSharpTypeFunc {
			[System.Diagnostics.DebuggerNonUserCode]
			internal TupleTypeSpecializer() {
			}
			[System.Diagnostics.DebuggerNonUserCode]
			public override object Specialize<a>() {
				return new TupleMapper<a>(this);
			}
			internal static readonly TupleTypeSpecializer Instance = new TupleTypeSpecializer();
		}
		[Serializable]
		internal sealed class TupleMapper<a> : FSharpFunc<Tuple<a,a>,Tuple<a,a>> {
			[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
			public TupleTypeSpecializer Specializer;
			[System.Diagnostics.DebuggerNonUserCode]
			internal TupleMapper(TupleTypeSpecializer b) {
				this.Specializer = b;
			}
			public override Tuple<a,a> Invoke(Tuple<a,a> tupledArg) {
				return InterconnectNetworks.TransformPairB<a>(tupledArg);
			}
		}
		/// <summary>
		/// Same as TupleArrayCopyMap except that each element goes through
		/// TransformPairB&lt;int&gt;. The result is a new array of equal length, and a null array
		/// throws ArgumentNullException.
		/// </summary>
		[Serializable]
		internal sealed class TupleArrayCopyMapB : FSharpFunc<Tuple<int,int>[],Tuple<int,int>[]> {
			[System.Diagnostics.DebuggerNonUserCode]
			internal TupleArrayCopyMapB() {
			}
			public override Tuple<int,int>[] Invoke(Tuple<int,int>[] array) {
				if ((object) array == null) {
					throw new ArgumentNullException("array");
				}
				Tuple<int,int>[] result = new Tuple<int,int>[array.Length];
				int index = 0;
				for (; index < result.Length; ) {
					result[index] = InterconnectNetworks.TransformPairB<int>(array[index]);
					index = index + 1;
				}
				return result;
			}
			internal static readonly TupleArrayCopyMapB Instance = new TupleArrayCopyMapB();
		}
		/// <summary>
		/// Applies func1, then returns a new array that sorts its output by Item1 and then Item2,
		/// just as SortAfterFunc does.
		/// </summary>
		[Serializable]
		internal sealed class SortAfterFuncB : FSharpFunc<Tuple<int,int>[],Tuple<int,int>[]> {
			[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
			public FSharpFunc<Tuple<int,int>[],Tuple<int,int>[]> func1;
			[System.Diagnostics.DebuggerNonUserCode]
			internal SortAfterFuncB(FSharpFunc<Tuple<int,int>[],Tuple<int,int>[]> func1) {
				this.func1 = func1;
			}
			public override Tuple<int,int>[] Invoke(Tuple<int,int>[] x) {
				return Microsoft.FSharp.Collections.ArrayModule.Sort<Tuple<int,int>>(this.func1.Invoke(x));
			}
		}
	}
}
