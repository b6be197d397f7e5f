/*
 * Adapters for curried F# functions (FSharpFunc) that take their arguments one at a time. Each
 * wrapper holds a function in Inner. Its Invoke applies one argument to Inner and wraps the
 * partial result in the wrapper type for the remaining arguments, until a string-to-Unit link
 * passes the last string on and returns Inner's Unit. One such chain runs CellRectangleWriter,
 * IntIntIntStringUnitClosure, IntIntStringUnitClosure, IntStringUnitClosure, StringUnitForwarder2,
 * so arguments reach the wrapped function in the order given and are never read or changed.
 * ZeroBinaryOp and ZeroBinaryOpAlt are stateless two-argument singletons that return 0.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Core;

namespace Cyvenia.TeachingTools;

public static partial class ComputerArithmetic
{
    /// <summary>
    /// Takes an int and then a string after its own int. In the ArrowRightLineWriter chain it
    /// receives the third int and hands the rest to IntStringSinkAdapter.
    /// </summary>
    [Serializable]
    internal sealed class IntIntStringUnitBinder : FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>
    {
        [DebuggerNonUserCode]
        internal IntIntStringUnitBinder(FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>> inner)
        {
            // Inner is stored as given and null is not rejected here, so a null Inner only fails,
            // with NullReferenceException, on the first Invoke.
            this.Inner = inner;
        }

        /// <summary>
        /// Hidden from debugger variable views but still public and writable: reassigning it
        /// redirects later Invoke calls, while wrappers already returned keep the partial result
        /// they were built with.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>> Inner;

        public override FSharpFunc<int, FSharpFunc<string, Unit>> Invoke(int value)
        {
            // Inner runs once per call, so two Invoke calls with different ints give two
            // independent partial functions and two new wrappers.
            FSharpFunc<int, FSharpFunc<string, Unit>> applied = Inner.Invoke(value);
            return new IntStringSinkAdapter(applied);
        }
    }

    /// <summary>
    /// Second link of the ArrowRightLineWriter chain: it receives the second int and passes the
    /// remaining int, int, string steps to IntIntStringUnitBinder.
    /// </summary>
    [Serializable]
    internal sealed class IntIntIntStringUnitBinder : FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>>
    {
        [DebuggerNonUserCode]
        internal IntIntIntStringUnitBinder(FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>> inner)
        {
            this.Inner = inner;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>> Inner;

        public override FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>> Invoke(int value)
        {
            // The partial result still needs two ints and a string; wrapping it keeps each later
            // step going through a binder rather than calling the returned function directly.
            FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>> applied = Inner.Invoke(value);
            return new IntIntStringUnitBinder(applied);
        }
    }

    /// <summary>
    /// Entry point of a five-argument chain: four ints, then a string. Each step passes its
    /// argument to Inner and wraps the result in the next binder. So
    /// w.Invoke(1).Invoke(2).Invoke(3).Invoke(4).Invoke("s") reaches Inner with exactly 1, 2, 3, 4,
    /// "s" in that order. Three wrappers are allocated on the way: IntIntIntStringUnitBinder,
    /// IntIntStringUnitBinder and IntStringSinkAdapter.
    /// </summary>
    [Serializable]
    internal sealed class ArrowRightLineWriter :
        FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>>>
    {
        [DebuggerNonUserCode]
        internal ArrowRightLineWriter(
            FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>>> inner
        )
        {
            this.Inner = inner;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>>> Inner;

        public override FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>> Invoke(
            int value
        )
        {
            // Only the first int is applied here; the other three ints and the string are applied
            // by the wrappers created along the way.
            FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>> applied = Inner.Invoke(value);
            return new IntIntIntStringUnitBinder(applied);
        }
    }

    /// <summary>
    /// Last link of the ArrowRightLabelWriter chain. It forwards the final string and returns
    /// Inner's Unit, so any exception thrown by Inner reaches the caller unchanged.
    /// </summary>
    [Serializable]
    internal sealed class StringUnitClosure : FSharpFunc<string, Unit>
    {
        [DebuggerNonUserCode]
        internal StringUnitClosure(FSharpFunc<string, Unit> inner)
        {
            this.Inner = inner;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<string, Unit> Inner;

        public override Unit Invoke(string value)
        {
            return Inner.Invoke(value);
        }
    }

    /// <summary>
    /// Takes the first of two strings and returns a StringUnitClosure for the second.
    /// </summary>
    [Serializable]
    internal sealed class StringStringUnitClosure : FSharpFunc<string, FSharpFunc<string, Unit>>
    {
        [DebuggerNonUserCode]
        internal StringStringUnitClosure(FSharpFunc<string, FSharpFunc<string, Unit>> inner)
        {
            this.Inner = inner;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<string, FSharpFunc<string, Unit>> Inner;

        public override FSharpFunc<string, Unit> Invoke(string value)
        {
            // Once this string is applied only the last string is missing, so one more call
            // finishes the chain.
            FSharpFunc<string, Unit> applied = Inner.Invoke(value);
            return new StringUnitClosure(applied);
        }
    }

    /// <summary>
    /// Takes an int and then two strings; in the ArrowRightLabelWriter chain this int is the second
    /// argument.
    /// </summary>
    [Serializable]
    internal sealed class IntStringStringUnitClosure : FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>>
    {
        [DebuggerNonUserCode]
        internal IntStringStringUnitClosure(FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>> inner)
        {
            this.Inner = inner;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>> Inner;

        public override FSharpFunc<string, FSharpFunc<string, Unit>> Invoke(int value)
        {
            FSharpFunc<string, FSharpFunc<string, Unit>> applied = Inner.Invoke(value);
            return new StringStringUnitClosure(applied);
        }
    }

    /// <summary>
    /// Entry point for two ints and then two strings. For example
    /// w.Invoke(5).Invoke(7).Invoke("a").Invoke("b") reaches Inner with 5, 7, "a", "b" in that
    /// order, allocating IntStringStringUnitClosure, StringStringUnitClosure and StringUnitClosure
    /// on the way.
    /// </summary>
    [Serializable]
    internal sealed class ArrowRightLabelWriter : FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>>>
    {
        [DebuggerNonUserCode]
        internal ArrowRightLabelWriter(FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>>> inner)
        {
            this.Inner = inner;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>>> Inner;

        public override FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>> Invoke(int value)
        {
            FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>> applied = Inner.Invoke(value);
            return new IntStringStringUnitClosure(applied);
        }
    }

    /// <summary>
    /// As an OptimizedClosures.FSharpFunc&lt;int, int, int&gt; it can be called with both ints in
    /// one Invoke(i, j) instead of one at a time. Both arguments are ignored, so Invoke(3, 4) and
    /// Invoke(-1, int.MaxValue) both give 0.
    /// </summary>
    [Serializable]
    internal sealed class ZeroBinaryOp : OptimizedClosures.FSharpFunc<int, int, int>
    {
        [DebuggerNonUserCode]
        internal ZeroBinaryOp()
        {
        }

        public override int Invoke(int i, int j)
        {
            // No arithmetic is done, so no input can overflow or throw here.
            return 0;
        }

        /// <summary>
        /// One shared instance is enough because the closure holds no state; the internal
        /// constructor still allows more instances inside the assembly.
        /// </summary>
        internal static readonly ZeroBinaryOp Instance = new ZeroBinaryOp();
    }

    /// <summary>
    /// Same behaviour as ZeroBinaryOp under a separate type: 0 for every pair of ints, with its own
    /// shared Instance.
    /// </summary>
    [Serializable]
    internal sealed class ZeroBinaryOpAlt : OptimizedClosures.FSharpFunc<int, int, int>
    {
        [DebuggerNonUserCode]
        internal ZeroBinaryOpAlt()
        {
        }

        public override int Invoke(int i, int j)
        {
            return 0;
        }

        internal static readonly ZeroBinaryOpAlt Instance = new ZeroBinaryOpAlt();
    }

    /// <summary>
    /// Final link of the two-int chain: forwards the second int and returns Inner's Unit.
    /// </summary>
    [Serializable]
    internal sealed class IntUnitClosure : FSharpFunc<int, Unit>
    {
        [DebuggerNonUserCode]
        internal IntUnitClosure(FSharpFunc<int, Unit> inner)
        {
            this.Inner = inner;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<int, Unit> Inner;

        public override Unit Invoke(int value)
        {
            return Inner.Invoke(value);
        }
    }

    /// <summary>
    /// Takes two ints one at a time: w.Invoke(2).Invoke(9) calls Inner with 2, then its result with
    /// 9, allocating one IntUnitClosure in between.
    /// </summary>
    [Serializable]
    internal sealed class IntIntUnitClosure : FSharpFunc<int, FSharpFunc<int, Unit>>
    {
        [DebuggerNonUserCode]
        internal IntIntUnitClosure(FSharpFunc<int, FSharpFunc<int, Unit>> inner)
        {
            this.Inner = inner;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<int, FSharpFunc<int, Unit>> Inner;

        public override FSharpFunc<int, Unit> Invoke(int value)
        {
            FSharpFunc<int, Unit> applied = Inner.Invoke(value);
            return new IntUnitClosure(applied);
        }
    }

    /// <summary>
    /// Final link of the CellRectangleWriter chain: forwards the string and returns Inner's Unit.
    /// </summary>
    [Serializable]
    internal sealed class StringUnitForwarder2 : FSharpFunc<string, Unit>
    {
        [DebuggerNonUserCode]
        internal StringUnitForwarder2(FSharpFunc<string, Unit> inner)
        {
            this.Inner = inner;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<string, Unit> Inner;

        public override Unit Invoke(string value)
        {
            return Inner.Invoke(value);
        }
    }

    /// <summary>
    /// Takes the last int and then the string; in the CellRectangleWriter chain this is the fourth
    /// int.
    /// </summary>
    [Serializable]
    internal sealed class IntStringUnitClosure : FSharpFunc<int, FSharpFunc<string, Unit>>
    {
        [DebuggerNonUserCode]
        internal IntStringUnitClosure(FSharpFunc<int, FSharpFunc<string, Unit>> inner)
        {
            this.Inner = inner;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<int, FSharpFunc<string, Unit>> Inner;

        public override FSharpFunc<string, Unit> Invoke(int value)
        {
            FSharpFunc<string, Unit> applied = Inner.Invoke(value);
            return new StringUnitForwarder2(applied);
        }
    }

    /// <summary>
    /// Takes the third int of the CellRectangleWriter chain and passes the int, string remainder to
    /// IntStringUnitClosure.
    /// </summary>
    [Serializable]
    internal sealed class IntIntStringUnitClosure :
        FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>
    {
        [DebuggerNonUserCode]
        internal IntIntStringUnitClosure(FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>> inner)
        {
            this.Inner = inner;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>> Inner;

        public override FSharpFunc<int, FSharpFunc<string, Unit>> Invoke(int value)
        {
            FSharpFunc<int, FSharpFunc<string, Unit>> applied = Inner.Invoke(value);
            return new IntStringUnitClosure(applied);
        }
    }

    /// <summary>
    /// Takes the second int of the CellRectangleWriter chain; three more Invoke calls remain after
    /// this one.
    /// </summary>
    [Serializable]
    internal sealed class IntIntIntStringUnitClosure :
        FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>>
    {
        [DebuggerNonUserCode]
        internal IntIntIntStringUnitClosure(FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>> inner)
        {
            this.Inner = inner;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>> Inner;

        public override FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>> Invoke(int value)
        {
            FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>> applied = Inner.Invoke(value);
            return new IntIntStringUnitClosure(applied);
        }
    }

    /// <summary>
    /// Entry point for four ints and then a string. For example
    /// w.Invoke(10).Invoke(20).Invoke(30).Invoke(40).Invoke("x") reaches Inner with 10, 20, 30, 40,
    /// "x" in that order, allocating four wrappers: IntIntIntStringUnitClosure,
    /// IntIntStringUnitClosure, IntStringUnitClosure and StringUnitForwarder2.
    /// </summary>
    [Serializable]
    internal sealed class CellRectangleWriter :
        FSharpFunc<
            int,
            FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>>
        >
    {
        [DebuggerNonUserCode]
        internal CellRectangleWriter(
            FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>>> inner
        )
        {
            this.Inner = inner;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<
            int,
            FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>>
        > Inner;

        public override FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>> Invoke(
            int value
        )
        {
            // Only this first int is applied now; if Inner throws, no wrapper is created and the
            // exception goes to the caller.
            FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>> applied = Inner.Invoke(value);
            return new IntIntIntStringUnitClosure(applied);
        }
    }

    /// <summary>
    /// Last link of the IntIntStringStringUnitForwarder chain: forwards the second string and
    /// returns Inner's Unit.
    /// </summary>
    [Serializable]
    internal sealed class StringUnitRelay2 : FSharpFunc<string, Unit>
    {
        [DebuggerNonUserCode]
        internal StringUnitRelay2(FSharpFunc<string, Unit> inner)
        {
            this.Inner = inner;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<string, Unit> Inner;

        public override Unit Invoke(string value)
        {
            return Inner.Invoke(value);
        }
    }

    /// <summary>
    /// Takes the first of the two strings in the IntIntStringStringUnitForwarder chain and wraps
    /// the remainder in StringUnitRelay2.
    /// </summary>
    [Serializable]
    internal sealed class StringStringUnitForwarder : FSharpFunc<string, FSharpFunc<string, Unit>>
    {
        [DebuggerNonUserCode]
        internal StringStringUnitForwarder(FSharpFunc<string, FSharpFunc<string, Unit>> inner)
        {
            this.Inner = inner;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<string, FSharpFunc<string, Unit>> Inner;

        public override FSharpFunc<string, Unit> Invoke(string value)
        {
            FSharpFunc<string, Unit> applied = Inner.Invoke(value);
            return new StringUnitRelay2(applied);
        }
    }

    /// <summary>
    /// Takes the second int of the IntIntStringStringUnitForwarder chain; two string steps follow.
    /// </summary>
    [Serializable]
    internal sealed class IntStringStringUnitForwarder : FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>>
    {
        [DebuggerNonUserCode]
        internal IntStringStringUnitForwarder(FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>> inner)
        {
            this.Inner = inner;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>> Inner;

        public override FSharpFunc<string, FSharpFunc<string, Unit>> Invoke(int value)
        {
            FSharpFunc<string, FSharpFunc<string, Unit>> applied = Inner.Invoke(value);
            return new StringStringUnitForwarder(applied);
        }
    }

    /// <summary>
    /// Entry point for two ints and two strings, like ArrowRightLabelWriter but built from a
    /// separate set of wrapper types. w.Invoke(1).Invoke(2).Invoke("p").Invoke("q") reaches Inner
    /// as 1, 2, "p", "q".
    /// </summary>
    [Serializable]
    internal sealed class IntIntStringStringUnitForwarder :
        FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>>>
    {
        [DebuggerNonUserCode]
        internal IntIntStringStringUnitForwarder(
            FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>>> inner
        )
        {
            this.Inner = inner;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>>> Inner;

        public override FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>> Invoke(
            int value
        )
        {
            FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>> applied = Inner.Invoke(value);
            return new IntStringStringUnitForwarder(applied);
        }
    }

    /// <summary>
    /// Last link after StrStrPartialApplier: forwards the second string and returns Inner's Unit.
    /// </summary>
    [Serializable]
    internal sealed class StringUnitAdapter2 : FSharpFunc<string, Unit>
    {
        [DebuggerNonUserCode]
        internal StringUnitAdapter2(FSharpFunc<string, Unit> inner)
        {
            this.Inner = inner;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<string, Unit> Inner;

        public override Unit Invoke(string value)
        {
            return Inner.Invoke(value);
        }
    }

    /// <summary>
    /// Takes two strings one at a time; after the first, a StringUnitAdapter2 waits for the second.
    /// </summary>
    [Serializable]
    internal sealed class StrStrPartialApplier : FSharpFunc<string, FSharpFunc<string, Unit>>
    {
        [DebuggerNonUserCode]
        internal StrStrPartialApplier(FSharpFunc<string, FSharpFunc<string, Unit>> inner)
        {
            this.Inner = inner;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<string, FSharpFunc<string, Unit>> Inner;

        public override FSharpFunc<string, Unit> Invoke(string value)
        {
            FSharpFunc<string, Unit> applied = Inner.Invoke(value);
            return new StringUnitAdapter2(applied);
        }
    }

    [Serializable]
    internal sealed partial class IntStrStrBinderFirst : FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>>
    {
        [DebuggerNonUserCode]
        internal IntStrStrBinderFirst(FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>> inner)
        {
            this.Inner = inner;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>> Inner;

        /// <summary>
        /// Unlike the other wrappers, the partial result is returned as is and not wrapped, so the
        /// two string steps that follow call the function produced by Inner directly.
        /// </summary>
        public override FSharpFunc<string, FSharpFunc<string, Unit>> Invoke(int value)
        {
            return Inner.Invoke(value);
        }
    }
}
