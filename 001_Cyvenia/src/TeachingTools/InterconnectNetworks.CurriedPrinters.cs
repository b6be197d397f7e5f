/*
 * Adapts curried F# functions whose leading arguments are ints so they can be applied one argument
 * at a time from C#. Each multi-argument adapter's Invoke applies one int to the function it wraps
 * and wraps the partial result in the adapter for one fewer argument. A chain of N ints therefore
 * allocates N adapters before a final forwarder passes the last argument straight through.
 * LogCollector records strings into a shared mutable list cell, and TupleCurryAdapter is a
 * two-argument closure that ignores both arguments.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using RuntimeHelpers = Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers;

namespace Cyvenia.TeachingTools
{
    public static partial class InterconnectNetworks
    {
        /// <summary>
        /// Curried int -&gt; int -&gt; string function that re-wraps its partial result in
        /// StringFuncAdapter at each step. Being Serializable, it serializes Inner as part of its
        /// object graph, so the wrapped function must be serializable too.
        /// </summary>
        [Serializable]
        internal sealed class CurryIntToIntString : FSharpFunc<int, FSharpFunc<int, string>>
        {
            /// <summary>
            /// Wrapped function, hidden from debugger views. The constructor does not check it for
            /// null, so a null value fails with NullReferenceException on the first Invoke rather
            /// than at construction.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<int, string>> Inner;

            /// <summary>
            /// DebuggerNonUserCode lets the debugger step over this constructor, as it does for
            /// every adapter constructor here.
            /// </summary>
            [DebuggerNonUserCode]
            internal CurryIntToIntString(FSharpFunc<int, FSharpFunc<int, string>> inner)
            {
                this.Inner = inner;
            }
            /// <summary>
            /// Applies only the first argument. For f 1 2, Invoke(1) runs Inner.Invoke(1) at once,
            /// so any work the wrapped function does on its first argument happens here and is not
            /// deferred to the second call.
            /// </summary>
            public override FSharpFunc<int, string> Invoke(int value)
            {
                FSharpFunc<int, string> next = Inner.Invoke(value);
                // The partial function is wrapped again rather than returned as is, so the second
                // argument also passes through an adapter.
                return new InterconnectNetworks.StringFuncAdapter(next);
            }
        }
        /// <summary>
        /// Three-argument version that peels one int and hands the rest to CurryIntToIntString. For
        /// g 1 2 3: Invoke(1) wraps Inner(1) in CurryIntToIntString, Invoke(2) wraps that result in
        /// StringFuncAdapter, and the third call reaches the adapter holding Inner(1)(2).
        /// </summary>
        [Serializable]
        internal sealed class CurryIntToIntIntString : FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, string>>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, string>>> Inner;

            [DebuggerNonUserCode]
            internal CurryIntToIntIntString(FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, string>>> inner)
            {
                this.Inner = inner;
            }
            public override FSharpFunc<int, FSharpFunc<int, string>> Invoke(int value)
            {
                // Each call allocates a new wrapper, so a partially applied value can be reused
                // for different next arguments without shared state.
                FSharpFunc<int, FSharpFunc<int, string>> next = Inner.Invoke(value);
                return new InterconnectNetworks.CurryIntToIntString(next);
            }
        }
        /// <summary>
        /// Final stage of the Wrapper chain. It returns whatever the wrapped int -&gt; string
        /// function returns, with no conversion.
        /// </summary>
        [Serializable]
        internal sealed class IntToStringForwarder : FSharpFunc<int, string>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, string> Inner;

            [DebuggerNonUserCode]
            internal IntToStringForwarder(FSharpFunc<int, string> inner)
            {
                this.Inner = inner;
            }
            public override string Invoke(int value)
            {
                return Inner.Invoke(value);
            }
        }
        /// <summary>
        /// Same shape as CurryIntToIntString, but it ends in IntToStringForwarder instead of
        /// StringFuncAdapter. The two chains are not interchangeable if code checks the concrete
        /// type of the returned function.
        /// </summary>
        [Serializable]
        internal sealed class CurryIntToIntStringWrapper : FSharpFunc<int, FSharpFunc<int, string>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<int, string>> Inner;

            [DebuggerNonUserCode]
            internal CurryIntToIntStringWrapper(FSharpFunc<int, FSharpFunc<int, string>> inner)
            {
                this.Inner = inner;
            }
            public override FSharpFunc<int, string> Invoke(int value)
            {
                FSharpFunc<int, string> next = Inner.Invoke(value);
                return new InterconnectNetworks.IntToStringForwarder(next);
            }
        }
        /// <summary>
        /// Three-int-argument entry to the Wrapper chain. The path is this class, then
        /// CurryIntToIntStringWrapper, then IntToStringForwarder, with one Inner.Invoke per
        /// argument.
        /// </summary>
        [Serializable]
        internal sealed class CurryIntToIntIntStringWrapper : FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, string>>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, string>>> Inner;

            [DebuggerNonUserCode]
            internal CurryIntToIntIntStringWrapper(FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, string>>> inner)
            {
                this.Inner = inner;
            }
            public override FSharpFunc<int, FSharpFunc<int, string>> Invoke(int value)
            {
                FSharpFunc<int, FSharpFunc<int, string>> next = Inner.Invoke(value);
                return new InterconnectNetworks.CurryIntToIntStringWrapper(next);
            }
        }
        /// <summary>
        /// Appends each string it receives to a list held in a ref cell that the creator passes in.
        /// Several collectors built on the same cell write into one list.
        /// </summary>
        [Serializable]
        internal sealed class LogCollector : FSharpFunc<string, Unit>
        {
            /// <summary>
            /// Shared cell whose contents are replaced on every call. Readers see the list as of
            /// their last read of contents.
            /// </summary>
            public FSharpRef<FSharpList<string>> Accumulator;

            [DebuggerNonUserCode]
            internal LogCollector(FSharpRef<FSharpList<string>> accumulator)
            {
                this.Accumulator = accumulator;
            }
            public override Unit Invoke(string s)
            {
                // Cons puts the new string at the head, so the list runs newest first. After "a"
                // then "b" it is ["b"; "a"], and a reverse is needed for arrival order. A null
                // string is stored like any other.
                this.Accumulator.contents = FSharpList<string>.Cons(s, this.Accumulator.contents);
                // F# represents the unit value as null in compiled code, so null is the normal
                // result for a unit-returning function.
                return null;
            }
        }
        /// <summary>
        /// Two-argument optimized closure over a tuple and a second value. It does nothing with
        /// either and only returns unit.
        /// </summary>
        [Serializable]
        internal sealed class TupleCurryAdapter<T1, T2, T3, TEdges> : OptimizedClosures.FSharpFunc<Tuple<T1, T2, T3>, TEdges, Unit>
        {
            [DebuggerNonUserCode]
            internal TupleCurryAdapter()
            {
            }
            /// <summary>
            /// Both arguments are discarded. Calling it with any tuple, including null, has no
            /// effect.
            /// </summary>
            public override Unit Invoke(Tuple<T1, T2, T3> tupledArg, TEdges edges)
            {
                return null;
            }
            /// <summary>
            /// One shared instance per combination of type arguments, because static fields of a
            /// generic class are separate for each closed type. The class holds no state, so
            /// sharing the instance is harmless.
            /// </summary>
            internal static readonly InterconnectNetworks.TupleCurryAdapter<T1, T2, T3, TEdges> Instance = new InterconnectNetworks.TupleCurryAdapter<T1, T2, T3, TEdges>();
        }
        /// <summary>
        /// Last step of the Binder chain for string -&gt; unit. It passes the string through and
        /// returns the wrapped function's unit.
        /// </summary>
        [Serializable]
        internal sealed class StringUnitForwarder : FSharpFunc<string, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, Unit> Inner;

            [DebuggerNonUserCode]
            internal StringUnitForwarder(FSharpFunc<string, Unit> inner)
            {
                this.Inner = inner;
            }
            public override Unit Invoke(string value)
            {
                return this.Inner.Invoke(value);
            }
        }
        /// <summary>
        /// Takes one int and returns the string consumer wrapped in StringUnitForwarder.
        /// </summary>
        [Serializable]
        internal sealed class IntToStringUnitBinder : FSharpFunc<int, FSharpFunc<string, Unit>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<string, Unit>> Inner;

            [DebuggerNonUserCode]
            internal IntToStringUnitBinder(FSharpFunc<int, FSharpFunc<string, Unit>> inner)
            {
                this.Inner = inner;
            }
            public override FSharpFunc<string, Unit> Invoke(int value)
            {
                FSharpFunc<string, Unit> next = Inner.Invoke(value);
                return new InterconnectNetworks.StringUnitForwarder(next);
            }
        }
        /// <summary>
        /// Two-int stage of the Binder chain. Its result goes to IntToStringUnitBinder and then to
        /// StringUnitForwarder.
        /// </summary>
        [Serializable]
        internal sealed class IntIntToStringUnitBinder : FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>> Inner;

            [DebuggerNonUserCode]
            internal IntIntToStringUnitBinder(FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>> inner)
            {
                this.Inner = inner;
            }
            public override FSharpFunc<int, FSharpFunc<string, Unit>> Invoke(int value)
            {
                FSharpFunc<int, FSharpFunc<string, Unit>> next = Inner.Invoke(value);
                return new InterconnectNetworks.IntToStringUnitBinder(next);
            }
        }
        /// <summary>
        /// Three-int stage of the Binder chain. Each Invoke lowers the remaining int count by one.
        /// </summary>
        [Serializable]
        internal sealed class IntIntIntToStringUnitBinder : FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>> Inner;

            [DebuggerNonUserCode]
            internal IntIntIntToStringUnitBinder(FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>> inner)
            {
                this.Inner = inner;
            }
            public override FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>> Invoke(int value)
            {
                FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>> next = Inner.Invoke(value);
                return new InterconnectNetworks.IntIntToStringUnitBinder(next);
            }
        }
        /// <summary>
        /// Entry point for four ints and then a string. For h 1 2 3 4 "x", the calls run through
        /// IntIntIntToStringUnitBinder, IntIntToStringUnitBinder, IntToStringUnitBinder and
        /// StringUnitForwarder. That makes five Invoke calls, with Inner evaluated once per int.
        /// </summary>
        [Serializable]
        internal sealed class IntIntIntIntToStringUnitBinder : FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>>> Inner;

            [DebuggerNonUserCode]
            internal IntIntIntIntToStringUnitBinder(FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>>> inner)
            {
                this.Inner = inner;
            }
            public override FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>> Invoke(int value)
            {
                FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>> next = Inner.Invoke(value);
                return new InterconnectNetworks.IntIntIntToStringUnitBinder(next);
            }
        }
        /// <summary>
        /// Final forwarder for the Wrapper chain of string -&gt; unit functions. It behaves like
        /// StringUnitForwarder but is a distinct type.
        /// </summary>
        [Serializable]
        internal sealed class StringUnitWrapper2 : FSharpFunc<string, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, Unit> Inner;

            [DebuggerNonUserCode]
            internal StringUnitWrapper2(FSharpFunc<string, Unit> inner)
            {
                this.Inner = inner;
            }
            public override Unit Invoke(string value)
            {
                return this.Inner.Invoke(value);
            }
        }
        /// <summary>
        /// One int applied, then the string consumer is wrapped in StringUnitWrapper2.
        /// </summary>
        [Serializable]
        internal sealed class IntToStringUnitWrapper : FSharpFunc<int, FSharpFunc<string, Unit>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<string, Unit>> Inner;

            [DebuggerNonUserCode]
            internal IntToStringUnitWrapper(FSharpFunc<int, FSharpFunc<string, Unit>> inner)
            {
                this.Inner = inner;
            }
            public override FSharpFunc<string, Unit> Invoke(int value)
            {
                FSharpFunc<string, Unit> next = Inner.Invoke(value);
                return new InterconnectNetworks.StringUnitWrapper2(next);
            }
        }
        /// <summary>
        /// Two-int stage of the Wrapper chain. It hands its partial result to
        /// IntToStringUnitWrapper.
        /// </summary>
        [Serializable]
        internal sealed class IntIntToStringUnitWrapper : FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>> Inner;

            [DebuggerNonUserCode]
            internal IntIntToStringUnitWrapper(FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>> inner)
            {
                this.Inner = inner;
            }
            public override FSharpFunc<int, FSharpFunc<string, Unit>> Invoke(int value)
            {
                FSharpFunc<int, FSharpFunc<string, Unit>> next = Inner.Invoke(value);
                return new InterconnectNetworks.IntToStringUnitWrapper(next);
            }
        }
        /// <summary>
        /// Three-int stage that feeds IntIntToStringUnitWrapper.
        /// </summary>
        [Serializable]
        internal sealed class IntIntIntToStringUnitWrapper : FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>> Inner;

            [DebuggerNonUserCode]
            internal IntIntIntToStringUnitWrapper(FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>> inner)
            {
                this.Inner = inner;
            }
            public override FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>> Invoke(int value)
            {
                FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>> next = Inner.Invoke(value);
                return new InterconnectNetworks.IntIntToStringUnitWrapper(next);
            }
        }
        /// <summary>
        /// Four-int entry to the Wrapper chain. It mirrors IntIntIntIntToStringUnitBinder step for
        /// step but ends in StringUnitWrapper2.
        /// </summary>
        [Serializable]
        internal sealed class IntIntIntIntToStringUnitWrapper : FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>>> Inner;

            [DebuggerNonUserCode]
            internal IntIntIntIntToStringUnitWrapper(FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>>> inner)
            {
                this.Inner = inner;
            }
            public override FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>> Invoke(int value)
            {
                FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>> next = Inner.Invoke(value);
                return new InterconnectNetworks.IntIntIntToStringUnitWrapper(next);
            }
        }
        /// <summary>
        /// Final forwarder for IntIntUnitBinder. It applies the last int and returns the wrapped
        /// function's unit.
        /// </summary>
        [Serializable]
        internal sealed class IntUnitForwarder : FSharpFunc<int, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, Unit> Inner;

            [DebuggerNonUserCode]
            internal IntUnitForwarder(FSharpFunc<int, Unit> inner)
            {
                this.Inner = inner;
            }
            public override Unit Invoke(int value)
            {
                return this.Inner.Invoke(value);
            }
        }
        /// <summary>
        /// Two-int unit function. The first int goes to Inner, and the resulting one-int function
        /// is wrapped in IntUnitForwarder.
        /// </summary>
        [Serializable]
        internal sealed class IntIntUnitBinder : FSharpFunc<int, FSharpFunc<int, Unit>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<int, Unit>> Inner;

            [DebuggerNonUserCode]
            internal IntIntUnitBinder(FSharpFunc<int, FSharpFunc<int, Unit>> inner)
            {
                this.Inner = inner;
            }
            public override FSharpFunc<int, Unit> Invoke(int value)
            {
                FSharpFunc<int, Unit> next = Inner.Invoke(value);
                return new InterconnectNetworks.IntUnitForwarder(next);
            }
        }
        /// <summary>
        /// Final forwarder used by IntIntUnitWrapper, so it is reached from both IntIntUnitWrapper
        /// and IntIntIntUnitBinder.
        /// </summary>
        [Serializable]
        internal sealed class IntUnitDelegator : FSharpFunc<int, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, Unit> Inner;

            [DebuggerNonUserCode]
            internal IntUnitDelegator(FSharpFunc<int, Unit> inner)
            {
                this.Inner = inner;
            }
            public override Unit Invoke(int value)
            {
                return this.Inner.Invoke(value);
            }
        }
        /// <summary>
        /// Two-int unit function ending in IntUnitDelegator. It also serves as the middle stage of
        /// IntIntIntUnitBinder.
        /// </summary>
        [Serializable]
        internal sealed class IntIntUnitWrapper : FSharpFunc<int, FSharpFunc<int, Unit>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<int, Unit>> Inner;

            [DebuggerNonUserCode]
            internal IntIntUnitWrapper(FSharpFunc<int, FSharpFunc<int, Unit>> inner)
            {
                this.Inner = inner;
            }
            public override FSharpFunc<int, Unit> Invoke(int value)
            {
                FSharpFunc<int, Unit> next = Inner.Invoke(value);
                return new InterconnectNetworks.IntUnitDelegator(next);
            }
        }
        /// <summary>
        /// Three-int unit function. For k 1 2 3 the path is this class, then IntIntUnitWrapper,
        /// then IntUnitDelegator, with Inner applied to 1 here and the later ints applied to
        /// successive partial results.
        /// </summary>
        [Serializable]
        internal sealed class IntIntIntUnitBinder : FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, Unit>>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, Unit>>> Inner;

            [DebuggerNonUserCode]
            internal IntIntIntUnitBinder(FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, Unit>>> inner)
            {
                this.Inner = inner;
            }
            public override FSharpFunc<int, FSharpFunc<int, Unit>> Invoke(int value)
            {
                FSharpFunc<int, FSharpFunc<int, Unit>> next = Inner.Invoke(value);
                return new InterconnectNetworks.IntIntUnitWrapper(next);
            }
        }
        /// <summary>
        /// Final forwarder reached only from IntCurryTwo.
        /// </summary>
        [Serializable]
        internal sealed class IntUnitInvoker : FSharpFunc<int, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, Unit> Inner;

            [DebuggerNonUserCode]
            internal IntUnitInvoker(FSharpFunc<int, Unit> inner)
            {
                this.Inner = inner;
            }
            public override Unit Invoke(int value)
            {
                return this.Inner.Invoke(value);
            }
        }
        /// <summary>
        /// Two-int unit function with the same behavior as IntIntUnitBinder but ending in
        /// IntUnitInvoker, so the concrete type of the partial function differs.
        /// </summary>
        [Serializable]
        internal sealed class IntCurryTwo : FSharpFunc<int, FSharpFunc<int, Unit>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<int, Unit>> Inner;

            [DebuggerNonUserCode]
            internal IntCurryTwo(FSharpFunc<int, FSharpFunc<int, Unit>> inner)
            {
                this.Inner = inner;
            }
            public override FSharpFunc<int, Unit> Invoke(int value)
            {
                FSharpFunc<int, Unit> next = Inner.Invoke(value);
                return new InterconnectNetworks.IntUnitInvoker(next);
            }
        }
    }
}
