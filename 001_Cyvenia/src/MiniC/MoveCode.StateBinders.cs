/*
 * Adapts curried F# step functions so that callers can pass F# lists where the pipeline from
 * MoveCode.BuildStepPipeline takes sequences. Each of the three state binders captures a
 * ProcessorState<int> and a shared FSharpRef<FSharpSet<int>>. When a binder is given an int, it
 * builds that pipeline at once and wraps the result. The wrapper chain then takes an OpCodeBED, a
 * list of source rows and a list of target-row groups, in that order, and the last stage returns
 * Unit. At each stage the inner function is invoked with its argument right away and the result is
 * wrapped again. The wrappers are needed because FSharpFunc is a class with no variance, so a
 * function over IEnumerable cannot stand where a function over FSharpList is expected, even though
 * every list is also a sequence.
 */
using System;
using System.Runtime.CompilerServices;
using System.Diagnostics;
using System.Collections;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace Cyvenia.MiniC
{
  public static partial class MoveCode
  {
    /// <summary>
    /// First stage of a curried closure: it holds the processor state and the fired-set cell until
    /// the int argument arrives, then hands the built pipeline to OpCodeSourceMapper.
    /// </summary>
    [Serializable]
    internal sealed class ProcessorStateBinder : FSharpFunc<int, FSharpFunc<OpCodeBED, FSharpFunc<FSharpList<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]>, FSharpFunc<FSharpList<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>>>>
    {
      /// <summary>
      /// Passed unchanged to BuildStepPipeline on every Invoke, so all pipelines built by one
      /// binder work against the same state object.
      /// </summary>
      public ProcessorState<int> State;

      /// <summary>
      /// A reference cell rather than a plain set, so every closure given the same cell sees one
      /// shared current set, and a set stored into the cell is seen by all of them.
      /// </summary>
      public FSharpRef<FSharpSet<int>> firedPUs;

      [DebuggerNonUserCode]
      internal ProcessorStateBinder(ProcessorState<int> state, FSharpRef<FSharpSet<int>> firedPUs)
      {
        this.State = state;
        this.firedPUs = firedPUs;
      }

      /// <summary>
      /// BuildStepPipeline runs on every call rather than once per binder, so Invoke(3) called
      /// twice builds two separate pipelines over the same State and cell.
      /// </summary>
      public override FSharpFunc<OpCodeBED, FSharpFunc<FSharpList<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]>, FSharpFunc<FSharpList<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>>> Invoke(int arg00)
      {
        FSharpFunc<OpCodeBED, FSharpFunc<IEnumerable<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]>, FSharpFunc<IEnumerable<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>>> a = MoveCode.BuildStepPipeline<SrcAdr, int, TargetAddress, int>(State, firedPUs, arg00);
        return new OpCodeSourceMapper(a);
      }
    }

    /// <summary>
    /// Last stage of the chain wrapped by SourceRowAdapter: takes the list of target-row groups,
    /// each pairing an array of optional TargetAddress and optional int with an int.
    /// </summary>
    [Serializable]
    internal sealed class TargetListAdapter2 : FSharpFunc<FSharpList<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<IEnumerable<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit> Next;

      [DebuggerNonUserCode]
      internal TargetListAdapter2(FSharpFunc<IEnumerable<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit> next)
      {
        this.Next = next;
      }

      public override Unit Invoke(FSharpList<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>> arg30)
      {
        // FSharpList<T> implements IEnumerable<T>, so the list is passed as is by implicit upcast,
        // and the Unit returned here ends the whole curried call.
        return Next.Invoke(arg30);
      }
    }

    /// <summary>
    /// Third stage, built by OpCodeStepBinder: accepts the source rows as an F# list of arrays of
    /// optional SrcAdr and optional int.
    /// </summary>
    [Serializable]
    internal sealed class SourceRowAdapter : FSharpFunc<FSharpList<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]>, FSharpFunc<FSharpList<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<IEnumerable<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]>, FSharpFunc<IEnumerable<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>> Next;

      [DebuggerNonUserCode]
      internal SourceRowAdapter(FSharpFunc<IEnumerable<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]>, FSharpFunc<IEnumerable<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>> next)
      {
        this.Next = next;
      }

      public override FSharpFunc<FSharpList<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit> Invoke(FSharpList<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]> arg20)
      {
        // The inner function is applied to the source list right away and not deferred until the
        // target list arrives, so any work it does on partial application happens here.
        FSharpFunc<IEnumerable<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit> a = Next.Invoke(arg20);
        return new TargetListAdapter2(a);
      }
    }

    /// <summary>
    /// Second stage, built by FiredPUsStateBinder: takes the OpCodeBED and passes it to the
    /// pipeline unchanged.
    /// </summary>
    [Serializable]
    internal sealed class OpCodeStepBinder : FSharpFunc<OpCodeBED, FSharpFunc<FSharpList<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]>, FSharpFunc<FSharpList<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<OpCodeBED, FSharpFunc<IEnumerable<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]>, FSharpFunc<IEnumerable<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>>> Next;

      [DebuggerNonUserCode]
      internal OpCodeStepBinder(FSharpFunc<OpCodeBED, FSharpFunc<IEnumerable<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]>, FSharpFunc<IEnumerable<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>>> next)
      {
        this.Next = next;
      }

      public override FSharpFunc<FSharpList<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]>, FSharpFunc<FSharpList<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>> Invoke(OpCodeBED arg10)
      {
        FSharpFunc<IEnumerable<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]>, FSharpFunc<IEnumerable<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>> a = Next.Invoke(arg10);
        // Wrapping the result gives the caller back the list-typed signature for the next
        // argument, which the sequence-typed function alone could not offer.
        return new SourceRowAdapter(a);
      }
    }

    /// <summary>
    /// Same capture and same BuildStepPipeline call as ProcessorStateBinder, but the result is
    /// wrapped in OpCodeStepBinder, which leads on to the SourceRowAdapter and TargetListAdapter2
    /// stages.
    /// </summary>
    [Serializable]
    internal sealed class FiredPUsStateBinder : FSharpFunc<int, FSharpFunc<OpCodeBED, FSharpFunc<FSharpList<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]>, FSharpFunc<FSharpList<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>>>>
    {
      /// <summary>
      /// Same role as in ProcessorStateBinder: handed unchanged to each pipeline built here.
      /// </summary>
      public ProcessorState<int> State;

      public FSharpRef<FSharpSet<int>> firedPUs;

      [DebuggerNonUserCode]
      internal FiredPUsStateBinder(ProcessorState<int> state, FSharpRef<FSharpSet<int>> firedPUs)
      {
        this.State = state;
        this.firedPUs = firedPUs;
      }

      public override FSharpFunc<OpCodeBED, FSharpFunc<FSharpList<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]>, FSharpFunc<FSharpList<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>>> Invoke(int arg00)
      {
        FSharpFunc<OpCodeBED, FSharpFunc<IEnumerable<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]>, FSharpFunc<IEnumerable<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>>> a = MoveCode.BuildStepPipeline<SrcAdr, int, TargetAddress, int>(State, firedPUs, arg00);
        return new OpCodeStepBinder(a);
      }
    }

    /// <summary>
    /// Final stage of the ProcessorStateStepBinder chain, with the same forwarding as
    /// TargetListAdapter2: the list argument reaches Next as a sequence.
    /// </summary>
    [Serializable]
    internal sealed class TargetRowListAdapter : FSharpFunc<FSharpList<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<IEnumerable<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit> Next;

      [DebuggerNonUserCode]
      internal TargetRowListAdapter(FSharpFunc<IEnumerable<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit> next)
      {
        this.Next = next;
      }

      public override Unit Invoke(FSharpList<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>> arg30)
      {
        return Next.Invoke(arg30);
      }
    }

    /// <summary>
    /// Third stage of the ProcessorStateStepBinder chain, built by OpCodeSourceBinder3. It applies
    /// Next to the source list and wraps the result in TargetRowListAdapter.
    /// </summary>
    [Serializable]
    internal sealed class SourceRowListAdapter : FSharpFunc<FSharpList<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]>, FSharpFunc<FSharpList<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<IEnumerable<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]>, FSharpFunc<IEnumerable<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>> Next;

      [DebuggerNonUserCode]
      internal SourceRowListAdapter(FSharpFunc<IEnumerable<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]>, FSharpFunc<IEnumerable<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>> next)
      {
        this.Next = next;
      }

      public override FSharpFunc<FSharpList<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit> Invoke(FSharpList<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]> arg20)
      {
        FSharpFunc<IEnumerable<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit> a = Next.Invoke(arg20);
        return new TargetRowListAdapter(a);
      }
    }

    /// <summary>
    /// Second stage of the ProcessorStateStepBinder chain. One is built for each int given to that
    /// binder, and each OpCodeBED passed to it yields a new SourceRowListAdapter.
    /// </summary>
    [Serializable]
    internal sealed class OpCodeSourceBinder3 : FSharpFunc<OpCodeBED, FSharpFunc<FSharpList<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]>, FSharpFunc<FSharpList<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<OpCodeBED, FSharpFunc<IEnumerable<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]>, FSharpFunc<IEnumerable<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>>> Next;

      [DebuggerNonUserCode]
      internal OpCodeSourceBinder3(FSharpFunc<OpCodeBED, FSharpFunc<IEnumerable<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]>, FSharpFunc<IEnumerable<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>>> next)
      {
        this.Next = next;
      }

      public override FSharpFunc<FSharpList<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]>, FSharpFunc<FSharpList<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>> Invoke(OpCodeBED arg10)
      {
        FSharpFunc<IEnumerable<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]>, FSharpFunc<IEnumerable<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>> a = Next.Invoke(arg10);
        return new SourceRowListAdapter(a);
      }
    }

    /// <summary>
    /// Third binder with the same captured fields and the same BuildStepPipeline call; it differs
    /// from the other two only in wrapping the result in OpCodeSourceBinder3.
    /// </summary>
    [Serializable]
    internal sealed class ProcessorStateStepBinder : FSharpFunc<int, FSharpFunc<OpCodeBED, FSharpFunc<FSharpList<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]>, FSharpFunc<FSharpList<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>>>>
    {
      public ProcessorState<int> State;

      public FSharpRef<FSharpSet<int>> firedPUs;

      [DebuggerNonUserCode]
      internal ProcessorStateStepBinder(ProcessorState<int> state, FSharpRef<FSharpSet<int>> firedPUs)
      {
        this.State = state;
        this.firedPUs = firedPUs;
      }

      public override FSharpFunc<OpCodeBED, FSharpFunc<FSharpList<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]>, FSharpFunc<FSharpList<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>>> Invoke(int arg00)
      {
        // The type arguments SrcAdr, int, TargetAddress and int fix the pipeline to the row shapes
        // that every adapter in this class expects.
        FSharpFunc<OpCodeBED, FSharpFunc<IEnumerable<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]>, FSharpFunc<IEnumerable<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>>> a = MoveCode.BuildStepPipeline<SrcAdr, int, TargetAddress, int>(State, firedPUs, arg00);
        return new OpCodeSourceBinder3(a);
      }
    }

    /// <summary>
    /// List-to-sequence adapter for the final target-row argument, with the same forwarding as
    /// TargetListAdapter2 and TargetRowListAdapter.
    /// </summary>
    [Serializable]
    internal sealed class TargetRowFuncAdapter : FSharpFunc<FSharpList<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<IEnumerable<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit> Next;

      [DebuggerNonUserCode]
      internal TargetRowFuncAdapter(FSharpFunc<IEnumerable<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit> next)
      {
        this.Next = next;
      }

      public override Unit Invoke(FSharpList<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>> arg30)
      {
        return Next.Invoke(arg30);
      }
    }

    [Serializable]
    internal sealed partial class SourceListMapper3 : FSharpFunc<FSharpList<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]>, FSharpFunc<FSharpList<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>>
    {
      /// <summary>
      /// Hidden from debugger variable views like the other Next fields; holds the sequence-typed
      /// function that a source list is forwarded to, as in SourceRowAdapter.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<IEnumerable<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]>, FSharpFunc<IEnumerable<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>> Next;
    }
  }
}
