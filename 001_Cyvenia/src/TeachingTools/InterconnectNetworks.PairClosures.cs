/*
 * Function objects for working with links stored as Tuple<int, int> pairs and arrays of them, plus
 * chains of one-argument wrappers for curried int and string actions. TransformPair and
 * TransformPairB put a link's two ends in order, and ProjectElement and SelectElement pick its
 * first or second end. The array classes apply these helpers to every element and always return a
 * new array. SortedTupleArrayFunc runs a supplied array transform and then sorts the result, and
 * several two-argument closures concatenate two link arrays. The wrapper chains take one argument
 * per call, each wrapping the function its inner object returns in the next smaller wrapper, until
 * a string-taking class forwards the final call.
 */
using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace Cyvenia.TeachingTools
{
    public static partial class InterconnectNetworks
    {
        /// <summary>
        /// Concatenates two link arrays: ArrayModule.Append builds a new array with array1's
        /// elements followed by array2's, so [(1,2)] and [(3,4)] give [(1,2),(3,4)]. Because it
        /// derives from OptimizedClosures.FSharpFunc, F# callers can pass both arrays in one call
        /// instead of one at a time.
        /// </summary>
        [Serializable]
        internal sealed class TupleArrayAppendClosure : OptimizedClosures.FSharpFunc<Tuple<int, int>[], Tuple<int, int>[], Tuple<int, int>[]>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal TupleArrayAppendClosure()
            {
            }
            public override Tuple<int, int>[] Invoke(Tuple<int, int>[] array1, Tuple<int, int>[] array2)
            {
                // Neither input is changed; two empty inputs give an empty array, and a null array
                // makes Append throw.
                return ArrayModule.Append<Tuple<int, int>>(array1, array2);
            }
            /// <summary>
            /// The class has no fields, so this single shared instance serves every caller.
            /// </summary>
            internal static readonly TupleArrayAppendClosure Instance = new TupleArrayAppendClosure();
        }
        /// <summary>
        /// A generic function value: Specialize&lt;T&gt; turns it into a concrete
        /// TuplePairFunc&lt;T&gt; for the requested element type.
        /// </summary>
        [Serializable]
        internal sealed class TuplePairTypeFunc : FSharpTypeFunc
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal TuplePairTypeFunc()
            {
            }
            [System.Diagnostics.DebuggerNonUserCode]
            public override object Specialize<T>()
            {
                // A new TuplePairFunc<T> is allocated on every call; nothing is cached per type.
                return new TuplePairFunc<T>(this);
            }
            internal static readonly TuplePairTypeFunc Instance = new TuplePairTypeFunc();
        }
        /// <summary>
        /// One-argument function that puts a link's smaller end first by delegating to
        /// TransformPair.
        /// </summary>
        [Serializable]
        internal sealed class TuplePairFunc<T> : FSharpFunc<Tuple<T, T>, Tuple<T, T>>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public TuplePairTypeFunc Owner;
            [System.Diagnostics.DebuggerNonUserCode]
            internal TuplePairFunc(TuplePairTypeFunc owner)
            {
                Owner = owner;
            }
            public override Tuple<T, T> Invoke(Tuple<T, T> tupledArg)
            {
                return TransformPair<T>(tupledArg);
            }
        }
        /// <summary>
        /// Appends array2 after array1 in the order given, returning a new array exactly as
        /// TupleArrayAppendClosure does; the element order of each input is kept.
        /// </summary>
        [Serializable]
        internal sealed class ReverseMerger : OptimizedClosures.FSharpFunc<Tuple<int, int>[], Tuple<int, int>[], Tuple<int, int>[]>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal ReverseMerger()
            {
            }
            public override Tuple<int, int>[] Invoke(Tuple<int, int>[] array1, Tuple<int, int>[] array2)
            {
                return ArrayModule.Append<Tuple<int, int>>(array1, array2);
            }
            /// <summary>
            /// Stateless, so one shared instance is enough.
            /// </summary>
            internal static readonly ReverseMerger Instance = new ReverseMerger();
        }
        /// <summary>
        /// Another two-argument closure with the same behaviour: a new array holding array1's
        /// links, then array2's.
        /// </summary>
        [Serializable]
        internal sealed class TupleArrayJoinClosure : OptimizedClosures.FSharpFunc<Tuple<int, int>[], Tuple<int, int>[], Tuple<int, int>[]>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal TupleArrayJoinClosure()
            {
            }
            public override Tuple<int, int>[] Invoke(Tuple<int, int>[] array1, Tuple<int, int>[] array2)
            {
                return ArrayModule.Append<Tuple<int, int>>(array1, array2);
            }
            internal static readonly TupleArrayJoinClosure Instance = new TupleArrayJoinClosure();
        }
        /// <summary>
        /// A link with its smaller end first: (3,1) becomes (1,3).
        /// </summary>
        internal static Tuple<T, T> TransformPair<T>(Tuple<T, T> p)
        {
            // GenericLessThanIntrinsic uses F# generic comparison on T, and a new tuple is built
            // only when Item2 < Item1. An already ordered or equal-ended link such as (1,3) or
            // (2,2) comes back as the same instance p. A null p throws when Item2 is read.
            return LanguagePrimitives.HashCompare.GenericLessThanIntrinsic(p.Item2, p.Item1) ? new Tuple<T, T>(p.Item2, p.Item1) : p;
        }

        /// <summary>
        /// A link with its greater end first: (1,3) becomes (3,1).
        /// </summary>
        internal static Tuple<T, T> TransformPairB<T>(Tuple<T, T> p)
        {
            // The mirror test swaps only when Item1 < Item2, so (3,1) and (2,2) are returned as
            // the same instance and (1,3) becomes a new (3,1).
            return LanguagePrimitives.HashCompare.GenericLessThanIntrinsic(p.Item1, p.Item2) ? new Tuple<T, T>(p.Item2, p.Item1) : p;
        }

        /// <summary>
        /// The first end of a link.
        /// </summary>
        internal static T ProjectElement<T>(Tuple<T, T> p)
        {
            // A null p throws here; no check is made.
            return p.Item1;
        }

        /// <summary>
        /// The second end of a link.
        /// </summary>
        internal static T SelectElement<T>(Tuple<T, T> p)
        {
            return p.Item2;
        }

        /// <summary>
        /// Generic function value whose Specialize&lt;T&gt; creates a TupleSelectFunc&lt;T&gt;, a
        /// function returning a link's second end.
        /// </summary>
        [Serializable]
        internal sealed class TupleSelectTypeFunc : FSharpTypeFunc
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal TupleSelectTypeFunc()
            {
            }
            [System.Diagnostics.DebuggerNonUserCode]
            public override object Specialize<T>()
            {
                // Allocates a fresh function object on each call.
                return new TupleSelectFunc<T>(this);
            }
            internal static readonly TupleSelectTypeFunc Instance = new TupleSelectTypeFunc();
        }
        /// <summary>
        /// Returns Item2 of its argument through SelectElement.
        /// </summary>
        [Serializable]
        internal sealed class TupleSelectFunc<T> : FSharpFunc<Tuple<T, T>, T>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public TupleSelectTypeFunc Owner;
            [System.Diagnostics.DebuggerNonUserCode]
            internal TupleSelectFunc(TupleSelectTypeFunc owner)
            {
                Owner = owner;
            }
            public override T Invoke(Tuple<T, T> tupledArg)
            {
                return SelectElement<T>(tupledArg);
            }
        }
        /// <summary>
        /// Puts every link of an array in order. For example, [(3,1),(2,5)] maps to [(1,3),(2,5)],
        /// and the already ordered (2,5) is the same tuple object in both arrays.
        /// </summary>
        [Serializable]
        internal sealed class TupleArrayMapFunc : FSharpFunc<Tuple<int, int>[], Tuple<int, int>[]>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal TupleArrayMapFunc()
            {
            }
            public override Tuple<int, int>[] Invoke(Tuple<int, int>[] array)
            {
                // The explicit check reports a null array as ArgumentNullException rather than
                // failing later at array.Length.
                if (array == null)
                {
                    throw new System.ArgumentNullException("array");
                }
                // The result has the input's length, so an empty input gives an empty output, and
                // the input array itself is never written.
                Tuple<int, int>[] result = new Tuple<int, int>[array.Length];
                for (int i = 0; i < result.Length; i++)
                {
                    // A null element makes TransformPair throw, leaving the partly filled result
                    // unused.
                    result[i] = TransformPair<int>(array[i]);
                }
                return result;
            }
            internal static readonly TupleArrayMapFunc Instance = new TupleArrayMapFunc();
        }
        /// <summary>
        /// Collects the first end of every link: [(1,3),(2,5)] becomes [1,2].
        /// </summary>
        [Serializable]
        internal sealed class TupleArrayToIntArrayProjection : FSharpFunc<Tuple<int, int>[], int[]>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal TupleArrayToIntArrayProjection()
            {
            }
            public override int[] Invoke(Tuple<int, int>[] array)
            {
                if (array == null)
                {
                    throw new System.ArgumentNullException("array");
                }
                // Same length as the input, filled in index order; an empty input returns an empty
                // int array.
                int[] result = new int[array.Length];
                for (int i = 0; i < result.Length; i++)
                {
                    result[i] = ProjectElement<int>(array[i]);
                }
                return result;
            }
            internal static readonly TupleArrayToIntArrayProjection Instance = new TupleArrayToIntArrayProjection();
        }
        /// <summary>
        /// Collects the second end of every link: [(1,3),(2,5)] becomes [3,5].
        /// </summary>
        [Serializable]
        internal sealed class TupleArrayToIntArrayFunc : FSharpFunc<Tuple<int, int>[], int[]>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal TupleArrayToIntArrayFunc()
            {
            }
            public override int[] Invoke(Tuple<int, int>[] array)
            {
                if (array == null)
                {
                    throw new System.ArgumentNullException("array");
                }
                int[] result = new int[array.Length];
                for (int i = 0; i < result.Length; i++)
                {
                    // A null element throws at the Item2 access inside SelectElement.
                    result[i] = SelectElement<int>(array[i]);
                }
                return result;
            }
            internal static readonly TupleArrayToIntArrayFunc Instance = new TupleArrayToIntArrayFunc();
        }
        /// <summary>
        /// Runs the stored array transform and then sorts what it returns. With func1 set to
        /// TupleArrayMapFunc.Instance, [(3,1),(2,5),(1,2)] first becomes [(1,3),(2,5),(1,2)] and
        /// then [(1,2),(1,3),(2,5)], because tuples compare by their first item and then by their
        /// second.
        /// </summary>
        [Serializable]
        internal sealed class SortedTupleArrayFunc : FSharpFunc<Tuple<int, int>[], Tuple<int, int>[]>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<Tuple<int, int>[], Tuple<int, int>[]> func1;
            [System.Diagnostics.DebuggerNonUserCode]
            internal SortedTupleArrayFunc(FSharpFunc<Tuple<int, int>[], Tuple<int, int>[]> func1)
            {
                this.func1 = func1;
            }
            public override Tuple<int, int>[] Invoke(Tuple<int, int>[] x)
            {
                // ArrayModule.Sort returns a sorted copy, so the array func1 returned is left in
                // its unsorted order.
                return ArrayModule.Sort<Tuple<int, int>>(func1.Invoke(x));
            }
        }
        /// <summary>
        /// One more concatenating closure: array1's links, then array2's, in a newly allocated
        /// array.
        /// </summary>
        [Serializable]
        internal sealed class TupleArrayConcatClosure : OptimizedClosures.FSharpFunc<Tuple<int, int>[], Tuple<int, int>[], Tuple<int, int>[]>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal TupleArrayConcatClosure()
            {
            }
            public override Tuple<int, int>[] Invoke(Tuple<int, int>[] array1, Tuple<int, int>[] array2)
            {
                return ArrayModule.Append<Tuple<int, int>>(array1, array2);
            }
            internal static readonly TupleArrayConcatClosure Instance = new TupleArrayConcatClosure();
        }
        /// <summary>
        /// Ignores its int argument and always returns the one jagged array given to the
        /// constructor. Every call hands out the same reference, so a change made through one
        /// result is seen by all later calls.
        /// </summary>
        [Serializable]
        internal sealed class ConstantBlockFunc : FSharpFunc<int, Tuple<int, int>[][]>
        {
            /// <summary>
            /// Captured once at construction and never replaced by this class.
            /// </summary>
            public Tuple<int, int>[][] dowdBlock;
            [System.Diagnostics.DebuggerNonUserCode]
            internal ConstantBlockFunc(Tuple<int, int>[][] dowdBlock)
            {
                this.dowdBlock = dowdBlock;
            }
            public override Tuple<int, int>[][] Invoke(int i)
            {
                return dowdBlock;
            }
        }
        /// <summary>
        /// Returns its bool argument unchanged: true gives true, false gives false.
        /// </summary>
        [Serializable]
        internal sealed class BoolIdentityFunc : FSharpFunc<bool, bool>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal BoolIdentityFunc()
            {
            }
            public override bool Invoke(bool i)
            {
                return i;
            }
            internal static readonly BoolIdentityFunc Instance = new BoolIdentityFunc();
        }
        /// <summary>
        /// Generic function value whose Specialize&lt;T&gt; creates a TupleProjectFunc&lt;T&gt;, a
        /// function returning a link's first end.
        /// </summary>
        [Serializable]
        internal sealed class TupleProjectTypeFunc : FSharpTypeFunc
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal TupleProjectTypeFunc()
            {
            }
            [System.Diagnostics.DebuggerNonUserCode]
            public override object Specialize<T>()
            {
                return new TupleProjectFunc<T>(this);
            }
            internal static readonly TupleProjectTypeFunc Instance = new TupleProjectTypeFunc();
        }
        /// <summary>
        /// Returns Item1 of its argument through ProjectElement.
        /// </summary>
        [Serializable]
        internal sealed class TupleProjectFunc<T> : FSharpFunc<Tuple<T, T>, T>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public TupleProjectTypeFunc Owner;
            [System.Diagnostics.DebuggerNonUserCode]
            internal TupleProjectFunc(TupleProjectTypeFunc owner)
            {
                Owner = owner;
            }
            public override T Invoke(Tuple<T, T> tupledArg)
            {
                return ProjectElement<T>(tupledArg);
            }
        }
        /// <summary>
        /// Curried two-int action taken one argument at a time: the first int goes to Inner, and
        /// the function Inner returns is wrapped in an IntUnitWrapper, which passes the second int
        /// straight on.
        /// </summary>
        [Serializable]
        internal sealed class IntToIntUnitWrapper : FSharpFunc<int, FSharpFunc<int, Unit>>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<int, Unit>> Inner;
            [System.Diagnostics.DebuggerNonUserCode]
            internal IntToIntUnitWrapper(FSharpFunc<int, FSharpFunc<int, Unit>> inner)
            {
                this.Inner = inner;
            }
            public override FSharpFunc<int, Unit> Invoke(int value)
            {
                // Any effect Inner has on partial application happens here, once per first
                // argument.
                FSharpFunc<int, Unit> next = Inner.Invoke(value);
                // A new wrapper per call, so one partial result can be reused with different
                // second arguments without any shared state.
                return new IntUnitWrapper(next);
            }
        }
        /// <summary>
        /// Curried int, int, string action: the first int goes to Inner, and the result is wrapped
        /// in IntStringUnitWrapper, which then wraps in StringUnitWrapper for the final string.
        /// </summary>
        [Serializable]
        internal sealed class IntIntStringUnitWrapper : FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>> Inner;
            [System.Diagnostics.DebuggerNonUserCode]
            internal IntIntStringUnitWrapper(FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>> inner)
            {
                this.Inner = inner;
            }
            /// <summary>
            /// For a call with 1, 2 and "x", this step handles 1, IntStringUnitWrapper handles 2,
            /// and StringUnitWrapper passes "x" on.
            /// </summary>
            public override FSharpFunc<int, FSharpFunc<string, Unit>> Invoke(int value)
            {
                FSharpFunc<int, FSharpFunc<string, Unit>> next = Inner.Invoke(value);
                return new IntStringUnitWrapper(next);
            }
        }
        /// <summary>
        /// Final link of the Partial chain: it forwards the string to the function produced by the
        /// earlier steps and returns that function's Unit result.
        /// </summary>
        [Serializable]
        internal sealed class StringUnitSinkWrapper : FSharpFunc<string, Unit>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<string, Unit> Inner;
            [System.Diagnostics.DebuggerNonUserCode]
            internal StringUnitSinkWrapper(FSharpFunc<string, Unit> inner)
            {
                this.Inner = inner;
            }
            public override Unit Invoke(string text)
            {
                return Inner.Invoke(text);
            }
        }
        /// <summary>
        /// Takes the last int of the Partial chain and wraps the string-taking function Inner
        /// returns in StringUnitSinkWrapper.
        /// </summary>
        [Serializable]
        internal sealed class IntStringUnitPartial : FSharpFunc<int, FSharpFunc<string, Unit>>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<string, Unit>> Inner;
            [System.Diagnostics.DebuggerNonUserCode]
            internal IntStringUnitPartial(FSharpFunc<int, FSharpFunc<string, Unit>> inner)
            {
                this.Inner = inner;
            }
            public override FSharpFunc<string, Unit> Invoke(int value)
            {
                FSharpFunc<string, Unit> next = Inner.Invoke(value);
                return new StringUnitSinkWrapper(next);
            }
        }
        /// <summary>
        /// Takes one int, applies it to Inner, and hands the remaining int-then-string function to
        /// IntStringUnitPartial.
        /// </summary>
        [Serializable]
        internal sealed class IntIntStringUnitPartial : FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>> Inner;
            [System.Diagnostics.DebuggerNonUserCode]
            internal IntIntStringUnitPartial(FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>> inner)
            {
                this.Inner = inner;
            }
            public override FSharpFunc<int, FSharpFunc<string, Unit>> Invoke(int value)
            {
                FSharpFunc<int, FSharpFunc<string, Unit>> next = Inner.Invoke(value);
                return new IntStringUnitPartial(next);
            }
        }
        /// <summary>
        /// Takes one int and passes the remaining two-int-then-string function to
        /// IntIntStringUnitPartial.
        /// </summary>
        [Serializable]
        internal sealed class IntIntIntStringUnitPartial : FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>> Inner;
            [System.Diagnostics.DebuggerNonUserCode]
            internal IntIntIntStringUnitPartial(FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>> inner)
            {
                this.Inner = inner;
            }
            public override FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>> Invoke(int value)
            {
                FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>> next = Inner.Invoke(value);
                return new IntIntStringUnitPartial(next);
            }
        }
        /// <summary>
        /// Entry point of the longest chain, for four ints and a string. Calling it with 1, 2, 3, 4
        /// and "s" goes through IntIntIntStringUnitPartial, IntIntStringUnitPartial,
        /// IntStringUnitPartial and StringUnitSinkWrapper. Each step applies one argument to its
        /// Inner and wraps the returned function.
        /// </summary>
        [Serializable]
        internal sealed class IntIntIntIntStringUnitPartial : FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>>>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>>> Inner;
            [System.Diagnostics.DebuggerNonUserCode]
            internal IntIntIntIntStringUnitPartial(FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>>> inner)
            {
                this.Inner = inner;
            }
            public override FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>> Invoke(int value)
            {
                // Inner's partial application runs as soon as the first int arrives, before any
                // later argument is known.
                FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>> next = Inner.Invoke(value);
                return new IntIntIntStringUnitPartial(next);
            }
        }
        /// <summary>
        /// Last step of the two-int chain: forwards the int to Inner and returns its Unit result
        /// unchanged.
        /// </summary>
        [Serializable]
        internal sealed class IntUnitWrapper : FSharpFunc<int, Unit>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<int, Unit> Inner;
            [System.Diagnostics.DebuggerNonUserCode]
            internal IntUnitWrapper(FSharpFunc<int, Unit> inner)
            {
                this.Inner = inner;
            }
            public override Unit Invoke(int value)
            {
                return Inner.Invoke(value);
            }
        }
        /// <summary>
        /// Applies an int to Inner and wraps the string-taking function Inner returns in
        /// StringUnitWrapper.
        /// </summary>
        [Serializable]
        internal sealed class IntStringUnitWrapper : FSharpFunc<int, FSharpFunc<string, Unit>>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<string, Unit>> Inner;
            [System.Diagnostics.DebuggerNonUserCode]
            internal IntStringUnitWrapper(FSharpFunc<int, FSharpFunc<string, Unit>> inner)
            {
                this.Inner = inner;
            }
            public override FSharpFunc<string, Unit> Invoke(int value)
            {
                FSharpFunc<string, Unit> next = Inner.Invoke(value);
                return new StringUnitWrapper(next);
            }
        }
        /// <summary>
        /// Forwards the final string to Inner and returns whatever Unit value Inner gives back.
        /// </summary>
        [Serializable]
        internal sealed class StringUnitWrapper : FSharpFunc<string, Unit>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<string, Unit> Inner;
            [System.Diagnostics.DebuggerNonUserCode]
            internal StringUnitWrapper(FSharpFunc<string, Unit> inner)
            {
                this.Inner = inner;
            }
            public override Unit Invoke(string text)
            {
                return Inner.Invoke(text);
            }
        }
        /// <summary>
        /// Final link of the Tail chain, forwarding the string to the function the earlier int
        /// steps produced.
        /// </summary>
        [Serializable]
        internal sealed class StringUnitTailWrapper : FSharpFunc<string, Unit>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<string, Unit> Inner;
            [System.Diagnostics.DebuggerNonUserCode]
            internal StringUnitTailWrapper(FSharpFunc<string, Unit> inner)
            {
                this.Inner = inner;
            }
            public override Unit Invoke(string text)
            {
                return Inner.Invoke(text);
            }
        }
        /// <summary>
        /// Applies the last int of the Tail chain and wraps the result in StringUnitTailWrapper.
        /// </summary>
        [Serializable]
        internal sealed class IntStringUnitTailPartial : FSharpFunc<int, FSharpFunc<string, Unit>>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<string, Unit>> Inner;
            [System.Diagnostics.DebuggerNonUserCode]
            internal IntStringUnitTailPartial(FSharpFunc<int, FSharpFunc<string, Unit>> inner)
            {
                this.Inner = inner;
            }
            public override FSharpFunc<string, Unit> Invoke(int value)
            {
                FSharpFunc<string, Unit> next = Inner.Invoke(value);
                return new StringUnitTailWrapper(next);
            }
        }
        /// <summary>
        /// Applies one int and hands the remaining int-then-string function to
        /// IntStringUnitTailPartial.
        /// </summary>
        [Serializable]
        internal sealed class IntIntStringUnitTailPartial : FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>> Inner;
            [System.Diagnostics.DebuggerNonUserCode]
            internal IntIntStringUnitTailPartial(FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>> inner)
            {
                this.Inner = inner;
            }
            public override FSharpFunc<int, FSharpFunc<string, Unit>> Invoke(int value)
            {
                FSharpFunc<int, FSharpFunc<string, Unit>> next = Inner.Invoke(value);
                return new IntStringUnitTailPartial(next);
            }
        }
        /// <summary>
        /// Entry point of the Tail chain for three ints and a string: each Invoke applies one int
        /// to its Inner and passes the returned function one level down, ending in
        /// StringUnitTailWrapper.
        /// </summary>
        [Serializable]
        internal sealed class IntIntIntStringUnitTailPartial : FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>> Inner;
            [System.Diagnostics.DebuggerNonUserCode]
            internal IntIntIntStringUnitTailPartial(FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>> inner)
            {
                this.Inner = inner;
            }
            public override FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>> Invoke(int value)
            {
                // Allocates a new wrapper per call, so applying the same first int twice gives two
                // independent partial functions.
                FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>> next = Inner.Invoke(value);
                return new IntIntStringUnitTailPartial(next);
            }
        }
    }
}
