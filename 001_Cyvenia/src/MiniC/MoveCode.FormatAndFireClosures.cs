/*
 * Builds the F# function values behind MoveCode's slot-buffer formatting and per-processor step
 * calls. Three patterns recur. Type-function chains take one generic type argument per Specialize
 * call, passing captured fields and back-links down until a concrete function value is produced.
 * Curried adapters apply an inner function to their first argument and wrap what comes back in a
 * forwarding wrapper. List adapters let functions over IEnumerable take FSharpList arguments. The
 * processor chain carries one ProcessorState and one FSharpRef cell of fired indices from its root
 * to the final step closure, and type arguments must be supplied in the order a, b, c, d.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace Cyvenia.MiniC
{
  public static partial class MoveCode
  {
    internal sealed partial class PartialApplyFirst<b, c> : FSharpFunc<b, FSharpFunc<c, string>>
    {
        /// <summary>
        /// Splits a two-argument application into two stages. The first argument goes to clo1 right
        /// away, and the second is taken later by the PartialApplySecond wrapper around clo1's
        /// result. Each call runs clo1's first stage again; nothing is cached between calls.
        /// </summary>
        public override FSharpFunc<c, string> Invoke(b arg10)
        {
            // This is evaluated eagerly here, so any work or exception in clo1's first stage
            // happens when the first argument is applied, not when the second arrives.
            FSharpFunc<c, string> inner = this.clo1.Invoke(arg10);
            return new PartialApplySecond<c>(inner);
        }
    }
    /// <summary>
    /// Stateless root of a two-step generic chain for the slot-buffer formatter. For example,
    /// Instance.Specialize&lt;int&gt;() gives a SpecializedTypeFunction&lt;int&gt;. Calling
    /// .Specialize&lt;string&gt;() on that gives a function from
    /// IEnumerable&lt;Tuple&lt;FSharpOption&lt;int&gt;, FSharpOption&lt;string&gt;&gt;&gt; to
    /// string.
    /// </summary>
    [Serializable]
    internal sealed class RootTypeFunction : FSharpTypeFunc
    {
        /// <summary>
        /// A single shared instance is enough because the class holds no fields, so every caller
        /// can specialise from the same object.
        /// </summary>
        internal static readonly RootTypeFunction Instance = new RootTypeFunction();
        [DebuggerNonUserCode]
        internal RootTypeFunction()
        {
        }
        [DebuggerNonUserCode]
        public override object Specialize<b>()
        {
            // Fixes the first type argument only. The back-reference to this root lets the next
            // level pass the root to the formatter.
            return new SpecializedTypeFunction<b>(this);
        }
    }
    [Serializable]
    internal sealed class SpecializedTypeFunction<b> : FSharpTypeFunc
    {
        /// <summary>
        /// Hidden from debugger variable windows; it exists only to link this level back to the
        /// root of the chain.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public RootTypeFunction RootSpecializer;
        [DebuggerNonUserCode]
        internal SpecializedTypeFunction(RootTypeFunction root)
        {
            this.RootSpecializer = root;
        }
        [DebuggerNonUserCode]
        public override object Specialize<c>()
        {
            // The second Specialize fixes the pair's right-hand type and ends the chain. It
            // returns a ready-to-call function rather than another type function.
            return new TupleBufferFormatter<b, c>(this.RootSpecializer, this);
        }
    }
    /// <summary>
    /// Formats a sequence of optional pairs into a string by delegating to FormatSlotBuffer. Either side of a
    /// pair may be None.
    /// </summary>
    [Serializable]
    internal sealed class TupleBufferFormatter<b, c> : FSharpFunc<System.Collections.Generic.IEnumerable<System.Tuple<Microsoft.FSharp.Core.FSharpOption<b>, FSharpOption<c>>>, string>
    {
        /// <summary>
        /// The formatter stores both chain levels, but its Invoke reads neither, so its output
        /// depends only on the buffer passed in.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public RootTypeFunction RootFunction;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public SpecializedTypeFunction<b> TypeFunction;
        [DebuggerNonUserCode]
        internal TupleBufferFormatter(RootTypeFunction root, SpecializedTypeFunction<b> typeFunction)
        {
            this.RootFunction = root;
            this.TypeFunction = typeFunction;
        }
        public override string Invoke(System.Collections.Generic.IEnumerable<System.Tuple<FSharpOption<b>, FSharpOption<c>>> buf)
        {
            // The whole result comes from FormatSlotBuffer with the same type arguments, and the
            // sequence is passed on as received. Empty or null input is handled however
            // FormatSlotBuffer handles it, not here.
            return MoveCode.FormatSlotBuffer<b, c>(buf);
        }
    }
    /// <summary>
    /// Forwards its int argument unchanged to Target and returns Target's string. It only gives the
    /// second stage of IntToIntStringCurry a distinct function type.
    /// </summary>
    [Serializable]
    internal sealed class IntToStringWrapper : FSharpFunc<int, string>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<int, string> Target;
        [DebuggerNonUserCode]
        internal IntToStringWrapper(FSharpFunc<int, string> target)
        {
            this.Target = target;
        }
        public override string Invoke(int arg20)
        {
            return this.Target.Invoke(arg20);
        }
    }
    /// <summary>
    /// Curried int -&gt; int -&gt; string adapter. Applying the first int calls Outer at once, and
    /// the returned wrapper passes the second int on. For example, Invoke(3) runs Outer's first
    /// stage with 3, and a later Invoke(5) on the result calls that inner function with 5.
    /// </summary>
    [Serializable]
    internal sealed class IntToIntStringCurry : FSharpFunc<int, FSharpFunc<int, string>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<int, FSharpFunc<int, string>> Outer;
        [DebuggerNonUserCode]
        internal IntToIntStringCurry(FSharpFunc<int, FSharpFunc<int, string>> outer)
        {
            this.Outer = outer;
        }
        public override FSharpFunc<int, string> Invoke(int arg10)
        {
            // Outer's first stage runs on every call to this method; partial applications with the
            // same int are not shared.
            FSharpFunc<int, string> inner = this.Outer.Invoke(arg10);
            return new IntToStringWrapper(inner);
        }
    }
    /// <summary>
    /// Second-stage forwarder for IntStringCurry: returns Target's result for the same string with
    /// no change.
    /// </summary>
    [Serializable]
    internal sealed class StringFuncAdapter : FSharpFunc<string, string>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<string, string> Target;
        [DebuggerNonUserCode]
        internal StringFuncAdapter(FSharpFunc<string, string> target)
        {
            this.Target = target;
        }
        public override string Invoke(string arg20)
        {
            return this.Target.Invoke(arg20);
        }
    }
    /// <summary>
    /// Curried int -&gt; string -&gt; string adapter. The first int goes to Outer now, and the
    /// string goes to the wrapped inner function later. IntStringCurryB through IntStringCurryE
    /// follow the same shape, each paired with its own forwarder type.
    /// </summary>
    [Serializable]
    internal sealed class IntStringCurry : FSharpFunc<int, FSharpFunc<string, string>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<int, FSharpFunc<string, string>> Outer;
        [DebuggerNonUserCode]
        internal IntStringCurry(FSharpFunc<int, FSharpFunc<string, string>> outer)
        {
            this.Outer = outer;
        }
        public override FSharpFunc<string, string> Invoke(int arg10)
        {
            // The inner function is fetched once per first-argument application. It is then held
            // by the wrapper, so later string arguments reuse it.
            FSharpFunc<string, string> inner = this.Outer.Invoke(arg10);
            return new StringFuncAdapter(inner);
        }
    }
    /// <summary>
    /// Identical in behaviour to StringFuncAdapter; it is the second stage paired with
    /// IntStringCurryB.
    /// </summary>
    [Serializable]
    internal sealed class StringFuncForwarder : FSharpFunc<string, string>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<string, string> Target;
        [DebuggerNonUserCode]
        internal StringFuncForwarder(FSharpFunc<string, string> target)
        {
            this.Target = target;
        }
        public override string Invoke(string arg20)
        {
            return this.Target.Invoke(arg20);
        }
    }
    /// <summary>
    /// Same two-stage application as IntStringCurry, differing only in the forwarder type it
    /// returns.
    /// </summary>
    [Serializable]
    internal sealed class IntStringCurryB : FSharpFunc<int, FSharpFunc<string, string>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<int, FSharpFunc<string, string>> Outer;
        [DebuggerNonUserCode]
        internal IntStringCurryB(FSharpFunc<int, FSharpFunc<string, string>> outer)
        {
            this.Outer = outer;
        }
        public override FSharpFunc<string, string> Invoke(int arg10)
        {
            FSharpFunc<string, string> inner = this.Outer.Invoke(arg10);
            return new StringFuncForwarder(inner);
        }
    }
    /// <summary>
    /// Second-stage forwarder paired with IntStringCurryC; the string passes to Target unchanged.
    /// </summary>
    [Serializable]
    internal sealed class StringFuncDelegator : FSharpFunc<string, string>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<string, string> Target;
        [DebuggerNonUserCode]
        internal StringFuncDelegator(FSharpFunc<string, string> target)
        {
            this.Target = target;
        }
        public override string Invoke(string arg20)
        {
            return this.Target.Invoke(arg20);
        }
    }
    /// <summary>
    /// Same two-stage application as IntStringCurry, returning a StringFuncDelegator around Outer's
    /// first-stage result.
    /// </summary>
    [Serializable]
    internal sealed class IntStringCurryC : FSharpFunc<int, FSharpFunc<string, string>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<int, FSharpFunc<string, string>> Outer;
        [DebuggerNonUserCode]
        internal IntStringCurryC(FSharpFunc<int, FSharpFunc<string, string>> outer)
        {
            this.Outer = outer;
        }
        public override FSharpFunc<string, string> Invoke(int arg10)
        {
            FSharpFunc<string, string> inner = this.Outer.Invoke(arg10);
            return new StringFuncDelegator(inner);
        }
    }
    /// <summary>
    /// Second-stage forwarder paired with IntStringCurryD; no conversion or check is applied to the
    /// string.
    /// </summary>
    [Serializable]
    internal sealed class StringFuncRelay : FSharpFunc<string, string>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<string, string> Target;
        [DebuggerNonUserCode]
        internal StringFuncRelay(FSharpFunc<string, string> target)
        {
            this.Target = target;
        }
        public override string Invoke(string arg20)
        {
            return this.Target.Invoke(arg20);
        }
    }
    /// <summary>
    /// Same two-stage application as IntStringCurry, returning a StringFuncRelay around Outer's
    /// first-stage result.
    /// </summary>
    [Serializable]
    internal sealed class IntStringCurryD : FSharpFunc<int, FSharpFunc<string, string>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<int, FSharpFunc<string, string>> Outer;
        [DebuggerNonUserCode]
        internal IntStringCurryD(FSharpFunc<int, FSharpFunc<string, string>> outer)
        {
            this.Outer = outer;
        }
        public override FSharpFunc<string, string> Invoke(int arg10)
        {
            FSharpFunc<string, string> inner = this.Outer.Invoke(arg10);
            return new StringFuncRelay(inner);
        }
    }
    /// <summary>
    /// Second-stage forwarder paired with IntStringCurryE; Target's result is returned as is.
    /// </summary>
    [Serializable]
    internal sealed class StringFuncPassThrough : FSharpFunc<string, string>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<string, string> Target;
        [DebuggerNonUserCode]
        internal StringFuncPassThrough(FSharpFunc<string, string> target)
        {
            this.Target = target;
        }
        public override string Invoke(string arg20)
        {
            return this.Target.Invoke(arg20);
        }
    }
    /// <summary>
    /// Last of the five int -&gt; string -&gt; string curried adapters; its only difference is the
    /// StringFuncPassThrough wrapper it builds.
    /// </summary>
    [Serializable]
    internal sealed class IntStringCurryE : FSharpFunc<int, FSharpFunc<string, string>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<int, FSharpFunc<string, string>> Outer;
        [DebuggerNonUserCode]
        internal IntStringCurryE(FSharpFunc<int, FSharpFunc<string, string>> outer)
        {
            this.Outer = outer;
        }
        public override FSharpFunc<string, string> Invoke(int arg10)
        {
            FSharpFunc<string, string> inner = this.Outer.Invoke(arg10);
            return new StringFuncPassThrough(inner);
        }
    }
    [Serializable]
    internal sealed partial class ProcessorFiredClosure<a, b, c, d> : OptimizedClosures.FSharpFunc<OpCodeBED, System.Collections.Generic.IEnumerable<System.Tuple<FSharpOption<a>, FSharpOption<b>>[]>, System.Collections.Generic.IEnumerable<System.Tuple<System.Tuple<FSharpOption<c>, FSharpOption<d>>[], d>>, Microsoft.FSharp.Core.Unit>
    {
        /// <summary>
        /// Captured state for one processor step. firedPUs is a ref cell, so a change to its
        /// contents made through any holder of the same cell is seen by all the others.
        /// </summary>
        public MoveCode.ProcessorState<int> ps;
        public Microsoft.FSharp.Core.FSharpRef<FSharpSet<int>> firedPUs;
        public int puIdx;
        [DebuggerNonUserCode]
        internal ProcessorFiredClosure(MoveCode.ProcessorState<int> ps, FSharpRef<FSharpSet<int>> firedPUs, int puIdx)
        {
            this.ps = ps;
            this.firedPUs = firedPUs;
            this.puIdx = puIdx;
        }
    }
    /// <summary>
    /// Root of a four-level generic chain that captures ps and firedPUs. Calling Specialize for a,
    /// b, c and d in that order yields a ProcessorStepClosure. That closure takes puIdx, the opcode
    /// and the two sequences in one call.
    /// </summary>
    [Serializable]
    internal sealed class ProcessorTypeFunction : FSharpTypeFunc
    {
        public MoveCode.ProcessorState<int> ps;
        public Microsoft.FSharp.Core.FSharpRef<FSharpSet<int>> firedPUs;
        [DebuggerNonUserCode]
        internal ProcessorTypeFunction(MoveCode.ProcessorState<int> ps, FSharpRef<FSharpSet<int>> firedPUs)
        {
            this.ps = ps;
            this.firedPUs = firedPUs;
        }
        [DebuggerNonUserCode]
        public override object Specialize<a>()
        {
            // Each level copies ps and firedPUs and links to the levels before it, so the final
            // closure can reach the root.
            return new ProcessorTypeFunction1<a>(this.ps, this.firedPUs, this);
        }
    }
    [Serializable]
    internal sealed class ProcessorTypeFunction1<a> : FSharpTypeFunc
    {
        public MoveCode.ProcessorState<int> ps;
        public Microsoft.FSharp.Core.FSharpRef<FSharpSet<int>> firedPUs;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public ProcessorTypeFunction Root;
        [DebuggerNonUserCode]
        internal ProcessorTypeFunction1(MoveCode.ProcessorState<int> ps, FSharpRef<FSharpSet<int>> firedPUs, ProcessorTypeFunction root)
        {
            this.ps = ps;
            this.firedPUs = firedPUs;
            this.Root = root;
        }
        [DebuggerNonUserCode]
        public override object Specialize<b>()
        {
            // Fixes the second type argument, keeping the root and this level as back-links for
            // the later levels.
            return new ProcessorTypeFunction2<a, b>(this.ps, this.firedPUs, this.Root, this);
        }
    }
    [Serializable]
    internal sealed class ProcessorTypeFunction2<a, b> : FSharpTypeFunc
    {
        public MoveCode.ProcessorState<int> ps;
        public Microsoft.FSharp.Core.FSharpRef<FSharpSet<int>> firedPUs;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public ProcessorTypeFunction Root;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public ProcessorTypeFunction1<a> Middle;
        [DebuggerNonUserCode]
        internal ProcessorTypeFunction2(MoveCode.ProcessorState<int> ps, FSharpRef<FSharpSet<int>> firedPUs, ProcessorTypeFunction root, ProcessorTypeFunction1<a> middle)
        {
            this.ps = ps;
            this.firedPUs = firedPUs;
            this.Root = root;
            this.Middle = middle;
        }
        [DebuggerNonUserCode]
        public override object Specialize<c>()
        {
            // Fixes the third type argument. The next Specialize is the last one and returns a
            // callable closure instead of another type function.
            return new ProcessorTypeFunction3<a, b, c>(this.ps, this.firedPUs, this.Root, this.Middle, this);
        }
    }
    [Serializable]
    internal sealed class ProcessorTypeFunction3<a, b, c> : FSharpTypeFunc
    {
        public MoveCode.ProcessorState<int> ps;
        public Microsoft.FSharp.Core.FSharpRef<FSharpSet<int>> firedPUs;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public ProcessorTypeFunction Root;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public ProcessorTypeFunction1<a> Middle;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public ProcessorTypeFunction2<a, b> Inner;
        [DebuggerNonUserCode]
        internal ProcessorTypeFunction3(MoveCode.ProcessorState<int> ps, FSharpRef<FSharpSet<int>> firedPUs, ProcessorTypeFunction root, ProcessorTypeFunction1<a> middle, ProcessorTypeFunction2<a, b> inner)
        {
            this.ps = ps;
            this.firedPUs = firedPUs;
            this.Root = root;
            this.Middle = middle;
            this.Inner = inner;
        }
        [DebuggerNonUserCode]
        public override object Specialize<d>()
        {
            // Fixing d ends the chain. The closure gets all three earlier levels so its Invoke can
            // walk back to the root.
            return new ProcessorStepClosure<a, b, c, d>(this.ps, this.firedPUs, this.Root, this.Middle, this.Inner, this);
        }
    }
    /// <summary>
    /// Four-argument step function: a processor index, an opcode, a sequence of optional-pair
    /// arrays, and a sequence of write entries. It returns Unit, so any effect happens inside the
    /// pipeline it builds, through ps and firedPUs.
    /// </summary>
    [Serializable]
    internal sealed class ProcessorStepClosure<a, b, c, d> : OptimizedClosures.FSharpFunc<int, OpCodeBED, System.Collections.Generic.IEnumerable<System.Tuple<FSharpOption<a>, FSharpOption<b>>[]>, System.Collections.Generic.IEnumerable<System.Tuple<System.Tuple<FSharpOption<c>, FSharpOption<d>>[], d>>, Microsoft.FSharp.Core.Unit>
    {
        public MoveCode.ProcessorState<int> ps;
        public Microsoft.FSharp.Core.FSharpRef<FSharpSet<int>> firedPUs;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public ProcessorTypeFunction Root;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public ProcessorTypeFunction1<a> Level1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public ProcessorTypeFunction2<a, b> Level2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public ProcessorTypeFunction3<a, b, c> Level3;
        [DebuggerNonUserCode]
        internal ProcessorStepClosure(MoveCode.ProcessorState<int> ps, FSharpRef<FSharpSet<int>> firedPUs, ProcessorTypeFunction root, ProcessorTypeFunction1<a> level1, ProcessorTypeFunction2<a, b> level2, ProcessorTypeFunction3<a, b, c> level3)
        {
            this.ps = ps;
            this.firedPUs = firedPUs;
            this.Root = root;
            this.Level1 = level1;
            this.Level2 = level2;
            this.Level3 = level3;
        }
        public override Microsoft.FSharp.Core.Unit Invoke(int puIdx, OpCodeBED opc, System.Collections.Generic.IEnumerable<System.Tuple<FSharpOption<a>, FSharpOption<b>>[]> rmL, System.Collections.Generic.IEnumerable<System.Tuple<System.Tuple<FSharpOption<c>, FSharpOption<d>>[], d>> yWriteL)
        {
            // Walks Level3 -> Inner -> Middle -> Root to get the root, then reads ps and firedPUs
            // from the root rather than from this closure's own fields. Every level was given the
            // same values at construction. Because the fields are public, a later reassignment on
            // the root would be seen here, but one on this closure would not.
            ProcessorTypeFunction root;
            ProcessorTypeFunction1<a> level1;
            ProcessorTypeFunction2<a, b> level2;
            ProcessorTypeFunction3<a, b, c> level3 = this.Level3;
            level2 = level3.Inner;
            level1 = level2.Middle;
            root = level1.Root;
            // Builds a fresh pipeline for puIdx on every call, then applies opc, rmL and yWriteL
            // together through InvokeFast. InvokeFast takes the multi-argument path when the
            // pipeline supports it and otherwise applies the arguments one at a time.
            return FSharpFunc<OpCodeBED, System.Collections.Generic.IEnumerable<System.Tuple<FSharpOption<a>, FSharpOption<b>>[]>>.InvokeFast<System.Collections.Generic.IEnumerable<System.Tuple<System.Tuple<FSharpOption<c>, FSharpOption<d>>[], d>>, Microsoft.FSharp.Core.Unit>(MoveCode.BuildStepPipeline<a, b, c, d>(root.ps, root.firedPUs, puIdx), opc, rmL, yWriteL);
        }
    }
    /// <summary>
    /// Lets a function that accepts an IEnumerable of write entries take an FSharpList instead.
    /// FSharpList implements IEnumerable, so the cast is a reference conversion and Inner receives
    /// the same list.
    /// </summary>
    [Serializable]
    internal sealed class ListToUnitAdapter : FSharpFunc<FSharpList<System.Tuple<System.Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<System.Collections.Generic.IEnumerable<System.Tuple<System.Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit> Inner;
        [DebuggerNonUserCode]
        internal ListToUnitAdapter(FSharpFunc<System.Collections.Generic.IEnumerable<System.Tuple<System.Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit> inner)
        {
            this.Inner = inner;
        }
        /// <summary>
        /// The cast cannot fail for a non-null list because of that interface relationship; a null
        /// list reaches Inner as null.
        /// </summary>
        public override Microsoft.FSharp.Core.Unit Invoke(FSharpList<System.Tuple<System.Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>> arg30)
        {
            return this.Inner.Invoke((System.Collections.Generic.IEnumerable<System.Tuple<System.Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>)arg30);
        }
    }
    /// <summary>
    /// Two-argument list adapter: both the source list and the write list are accepted as
    /// FSharpList while Inner works on IEnumerable. The first argument is passed on now, and the
    /// second through ListToUnitAdapter.
    /// </summary>
    [Serializable]
    internal sealed class SourceListAdapter : FSharpFunc<FSharpList<System.Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]>, FSharpFunc<FSharpList<System.Tuple<System.Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<System.Collections.Generic.IEnumerable<System.Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]>, FSharpFunc<System.Collections.Generic.IEnumerable<System.Tuple<System.Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>> Inner;
        [DebuggerNonUserCode]
        internal SourceListAdapter(FSharpFunc<System.Collections.Generic.IEnumerable<System.Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]>, FSharpFunc<System.Collections.Generic.IEnumerable<System.Tuple<System.Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>> inner)
        {
            this.Inner = inner;
        }
        public override FSharpFunc<FSharpList<System.Tuple<System.Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit> Invoke(FSharpList<System.Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]> arg20)
        {
            // Inner's first stage runs as soon as the source list is applied. Its result is
            // wrapped so the second, write-entry list can also be given as an FSharpList.
            FSharpFunc<System.Collections.Generic.IEnumerable<System.Tuple<System.Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Microsoft.FSharp.Core.Unit> next = this.Inner.Invoke((System.Collections.Generic.IEnumerable<System.Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]>)arg20);
            return new ListToUnitAdapter(next);
        }
    }
  }
}
