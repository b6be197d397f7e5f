/*
 * Adapts the curried step pipeline returned by MoveCode.BuildStepPipeline so it can be called with
 * F# lists where the pipeline itself takes IEnumerable sequences. A factory captures ps and the
 * firedPUs reference cell, builds a fresh pipeline for each int w, and wraps it. Each later
 * wrapper receives one argument, forwards it to the pipeline's matching stage, and wraps the
 * function that stage returns. The call order is fixed: w, then an OpCodeBED, then a list of
 * source arrays, then a list of target-array/int pairs, which ends in Unit. Every pipeline built
 * from one factory shares the same firedPUs cell.
 */
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;

namespace Cyvenia.MiniC{
  public static partial class MoveCode{

  /// <summary>
  /// First stage of a curried step function that builds the pipeline, but hands it to
  /// OpCodeBoundStep rather than to the adapter chains below.
  /// </summary>
  [Serializable]
  internal sealed class FiredStepBinder : FSharpFunc<int, FSharpFunc<OpCodeBED, FSharpFunc<FSharpList<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]>, FSharpFunc<FSharpList<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>>>>
  {
      /// <summary>
      /// Processor state passed unchanged to every pipeline this binder builds.
      /// </summary>
      public ProcessorState<int> ps;
      /// <summary>
      /// A mutable F# reference cell, not a set value, so every pipeline built here reads and
      /// replaces the same set held in the cell.
      /// </summary>
      public FSharpRef<FSharpSet<int>> firedPUs;
      internal FiredStepBinder(ProcessorState<int> ps, FSharpRef<FSharpSet<int>> firedPUs)
      {
          this.ps = ps;
          this.firedPUs = firedPUs;
      }
      /// <summary>
      /// Builds a new pipeline on each call, so two calls with the same w give two separate
      /// pipeline instances over the same ps and cell.
      /// </summary>
      public override FSharpFunc<OpCodeBED, FSharpFunc<FSharpList<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]>, FSharpFunc<FSharpList<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>>> Invoke(int w)
      {
        FSharpFunc<OpCodeBED, FSharpFunc<IEnumerable<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]>, FSharpFunc<IEnumerable<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>>>
        pipeline = MoveCode.BuildStepPipeline<SrcAdr, int, TargetAddress, int>(ps, firedPUs, w);
        return new OpCodeBoundStep(pipeline);
      }
  }

  /// <summary>
  /// Last stage of the chain that starts at OpCodeStepBinderFactory: it takes the target list and
  /// runs the pipeline's final stage.
  /// </summary>
  [Serializable]
  internal sealed class TgtEnumerableCaster : FSharpFunc<FSharpList<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>
  {
      public FSharpFunc<IEnumerable<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit> Continuation;
      internal TgtEnumerableCaster(FSharpFunc<IEnumerable<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit> continuation)
      {
          this.Continuation = continuation;
      }
      /// <summary>
      /// FSharpList&lt;T&gt; implements IEnumerable&lt;T&gt;, so the list reaches the continuation
      /// through an implicit reference conversion, without a copy or re-enumeration here.
      /// </summary>
      public override Unit Invoke(FSharpList<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>> targets)
      {
        // The Unit returned by the pipeline's final stage is passed straight back to the caller.
        return Continuation.Invoke(targets);
      }
  }

  /// <summary>
  /// Third stage of the chain: it accepts the source list and yields the stage that takes targets.
  /// </summary>
  [Serializable]
  internal sealed class SrcListStepBinder : FSharpFunc<FSharpList<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]>, FSharpFunc<FSharpList<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>>
  {
      public FSharpFunc<IEnumerable<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]>, FSharpFunc<IEnumerable<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>> Continuation;
      internal SrcListStepBinder(FSharpFunc<IEnumerable<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]>, FSharpFunc<IEnumerable<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>> continuation)
      {
          this.Continuation = continuation;
      }
      /// <summary>
      /// Any work the pipeline does on sources happens inside Continuation.Invoke, before the
      /// target stage is wrapped.
      /// </summary>
      public override FSharpFunc<FSharpList<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit> Invoke(FSharpList<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]> sources)
      {
        // The list is passed where the pipeline expects IEnumerable, so the pipeline sees the
        // sources in list order.
        FSharpFunc<IEnumerable<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit> next = Continuation.Invoke(sources);
        // Wrapping the returned function keeps the outward signature list-typed for the final
        // argument as well.
        return new TgtEnumerableCaster(next);
      }
  }

  /// <summary>
  /// Second stage of the OpCodeStepBinderFactory chain: it binds the opcode and returns the
  /// list-typed source stage.
  /// </summary>
  [Serializable]
  internal sealed class OpCodeStepBinder2 : FSharpFunc<OpCodeBED, FSharpFunc<FSharpList<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]>, FSharpFunc<FSharpList<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>>>
  {
      public FSharpFunc<OpCodeBED, FSharpFunc<IEnumerable<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]>, FSharpFunc<IEnumerable<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>>> Continuation;
      internal OpCodeStepBinder2(FSharpFunc<OpCodeBED, FSharpFunc<IEnumerable<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]>, FSharpFunc<IEnumerable<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>>> continuation)
      {
          this.Continuation = continuation;
      }
      public override FSharpFunc<FSharpList<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]>, FSharpFunc<FSharpList<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>> Invoke(OpCodeBED opCode)
      {
        // The opcode goes to the pipeline right away, and the partly applied result is kept in the
        // returned SrcListStepBinder.
        FSharpFunc<IEnumerable<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]>, FSharpFunc<IEnumerable<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>> next = Continuation.Invoke(opCode);
        return new SrcListStepBinder(next);
      }
  }

  /// <summary>
  /// Entry point of one list-typed chain: invoking it with w yields OpCodeStepBinder2, then
  /// SrcListStepBinder, then TgtEnumerableCaster, in that order.
  /// </summary>
  [Serializable]
  internal sealed class OpCodeStepBinderFactory : FSharpFunc<int, FSharpFunc<OpCodeBED, FSharpFunc<FSharpList<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]>, FSharpFunc<FSharpList<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>>>>
  {
      public ProcessorState<int> ps;
      public FSharpRef<FSharpSet<int>> firedPUs;
      internal OpCodeStepBinderFactory(ProcessorState<int> ps, FSharpRef<FSharpSet<int>> firedPUs)
      {
          this.ps = ps;
          this.firedPUs = firedPUs;
      }
      /// <summary>
      /// Same construction as FiredStepBinder.Invoke. Only the wrapper type returned differs.
      /// </summary>
      public override FSharpFunc<OpCodeBED, FSharpFunc<FSharpList<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]>, FSharpFunc<FSharpList<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>>> Invoke(int w)
      {
        // Type arguments fix the source address type to SrcAdr, the target address type to
        // TargetAddress, and both value types to int, to match this factory's signature.
        FSharpFunc<OpCodeBED, FSharpFunc<IEnumerable<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]>, FSharpFunc<IEnumerable<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>>>
        pipeline = MoveCode.BuildStepPipeline<SrcAdr, int, TargetAddress, int>(ps, firedPUs, w);
        return new OpCodeStepBinder2(pipeline);
      }
  }

  /// <summary>
  /// Final stage of the FiredStepBinderFactory chain. It behaves the same as TgtEnumerableCaster:
  /// it upcasts the target list and returns the pipeline's Unit.
  /// </summary>
  [Serializable]
  internal sealed class TgtListCaster : FSharpFunc<FSharpList<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>
  {
      public FSharpFunc<IEnumerable<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit> Continuation;
      internal TgtListCaster(FSharpFunc<IEnumerable<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit> continuation)
      {
          this.Continuation = continuation;
      }
      public override Unit Invoke(FSharpList<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>> targets)
      {
        return Continuation.Invoke(targets);
      }
  }

  /// <summary>
  /// Third stage of the FiredStepBinderFactory chain: it hands the source list to the pipeline and
  /// wraps the result in TgtListCaster.
  /// </summary>
  [Serializable]
  internal sealed class SrcEnumerableCaster : FSharpFunc<FSharpList<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]>, FSharpFunc<FSharpList<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>>
  {
      public FSharpFunc<IEnumerable<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]>, FSharpFunc<IEnumerable<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>> Continuation;
      internal SrcEnumerableCaster(FSharpFunc<IEnumerable<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]>, FSharpFunc<IEnumerable<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>> continuation)
      {
          this.Continuation = continuation;
      }
      /// <summary>
      /// For example, with two source arrays in the list, both reach the pipeline in one call as a
      /// single sequence, not one call per array.
      /// </summary>
      public override FSharpFunc<FSharpList<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit> Invoke(FSharpList<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]> sources)
      {
        FSharpFunc<IEnumerable<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit> next = Continuation.Invoke(sources);
        return new TgtListCaster(next);
      }
  }

  /// <summary>
  /// Second stage of the FiredStepBinderFactory chain: it binds the opcode and wraps the result in
  /// SrcEnumerableCaster.
  /// </summary>
  [Serializable]
  internal sealed class OpCodeAdapter : FSharpFunc<OpCodeBED, FSharpFunc<FSharpList<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]>, FSharpFunc<FSharpList<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>>>
  {
      public FSharpFunc<OpCodeBED, FSharpFunc<IEnumerable<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]>, FSharpFunc<IEnumerable<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>>> Continuation;
      internal OpCodeAdapter(FSharpFunc<OpCodeBED, FSharpFunc<IEnumerable<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]>, FSharpFunc<IEnumerable<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>>> continuation)
      {
          this.Continuation = continuation;
      }
      public override FSharpFunc<FSharpList<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]>, FSharpFunc<FSharpList<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>> Invoke(OpCodeBED opCode)
      {
        FSharpFunc<IEnumerable<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]>, FSharpFunc<IEnumerable<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>> next = Continuation.Invoke(opCode);
        return new SrcEnumerableCaster(next);
      }
  }

  /// <summary>
  /// Entry point of a second chain that mirrors OpCodeStepBinderFactory step for step. Invoking it
  /// with w gives OpCodeAdapter, then SrcEnumerableCaster, then TgtListCaster.
  /// </summary>
  [Serializable]
  internal sealed class FiredStepBinderFactory : FSharpFunc<int, FSharpFunc<OpCodeBED, FSharpFunc<FSharpList<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]>, FSharpFunc<FSharpList<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>>>>
  {
      public ProcessorState<int> ps;
      public FSharpRef<FSharpSet<int>> firedPUs;
      internal FiredStepBinderFactory(ProcessorState<int> ps, FSharpRef<FSharpSet<int>> firedPUs)
      {
          this.ps = ps;
          this.firedPUs = firedPUs;
      }
      /// <summary>
      /// Each w gets its own pipeline, while ps and the firedPUs cell are shared with every
      /// pipeline this factory has built.
      /// </summary>
      public override FSharpFunc<OpCodeBED, FSharpFunc<FSharpList<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]>, FSharpFunc<FSharpList<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>>> Invoke(int w)
      {
        FSharpFunc<OpCodeBED, FSharpFunc<IEnumerable<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]>, FSharpFunc<IEnumerable<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>>>
        pipeline = MoveCode.BuildStepPipeline<SrcAdr, int, TargetAddress, int>(ps, firedPUs, w);
        // The caller supplies the opcode next, through OpCodeAdapter.Invoke.
        return new OpCodeAdapter(pipeline);
      }
  }

  /// <summary>
  /// Has the same shape as the other target casters: the list is upcast to IEnumerable and the
  /// pipeline's final stage runs.
  /// </summary>
  [Serializable]
  internal sealed class TgtSeqCaster : FSharpFunc<FSharpList<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>
  {
      public FSharpFunc<IEnumerable<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit> Continuation;
      internal TgtSeqCaster(FSharpFunc<IEnumerable<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit> continuation)
      {
          this.Continuation = continuation;
      }
      public override Unit Invoke(FSharpList<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>> targets)
      {
        return Continuation.Invoke(targets);
      }
  }

  [Serializable]
  internal sealed partial class SourceListMapper4 : FSharpFunc<FSharpList<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]>, FSharpFunc<FSharpList<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>>
  {
      /// <summary>
      /// The pipeline stage that takes IEnumerable sources, with the same signature as the
      /// Continuation fields of SrcListStepBinder and SrcEnumerableCaster.
      /// </summary>
      public FSharpFunc<IEnumerable<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]>, FSharpFunc<IEnumerable<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>> Continuation;
  }

  }
}
