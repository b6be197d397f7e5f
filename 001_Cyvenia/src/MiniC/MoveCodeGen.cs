/*
 * Lets curried F# step functions that take sequences be called with F# lists, passing four
 * arguments in order: processor number, opcode, source slots, then target slots. Each adapter
 * holds the next function of the chain. It forwards its argument to that function unchanged and
 * wraps the returned function in the adapter for the following stage. The two processor-level
 * classes start a chain by calling BuildStepPipeline with their captured state and fired-unit
 * cell, and each later stage only delegates. Each stage calls its continuation as soon as its own
 * argument arrives, so the work of every curried step runs at that point.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using SourceList = Microsoft.FSharp.Collections.FSharpList<System.Tuple<Microsoft.FSharp.Core.FSharpOption<Cyvenia.MiniC.MoveCode.SrcAdr>, Microsoft.FSharp.Core.FSharpOption<int>>[]>;
using SourceSeq = System.Collections.Generic.IEnumerable<System.Tuple<Microsoft.FSharp.Core.FSharpOption<Cyvenia.MiniC.MoveCode.SrcAdr>, Microsoft.FSharp.Core.FSharpOption<int>>[]>;
using TargetList = Microsoft.FSharp.Collections.FSharpList<System.Tuple<System.Tuple<Microsoft.FSharp.Core.FSharpOption<Cyvenia.MiniC.MoveCode.TargetAddress>, Microsoft.FSharp.Core.FSharpOption<int>>[], int>>;
using TargetSeq = System.Collections.Generic.IEnumerable<System.Tuple<System.Tuple<Microsoft.FSharp.Core.FSharpOption<Cyvenia.MiniC.MoveCode.TargetAddress>, Microsoft.FSharp.Core.FSharpOption<int>>[], int>>;

namespace Cyvenia.MiniC;

public static partial class MoveCode
{
    internal sealed partial class SourceListHolder : FSharpFunc<SourceList, FSharpFunc<TargetList, Unit>>
    {
        [DebuggerNonUserCode]
        internal SourceListHolder(FSharpFunc<SourceSeq, FSharpFunc<TargetSeq, Unit>> continuation)
        {
            this.Continuation = continuation;
        }

        /// <summary>
        /// Each list element is an array of pairs of an optional SrcAdr and an optional int. The
        /// list is passed on as the sequence itself, with no copy, because FSharpList implements
        /// IEnumerable.
        /// </summary>
        public override FSharpFunc<TargetList, Unit> Invoke(SourceList sources)
        {
            FSharpFunc<TargetSeq, Unit> next = Continuation.Invoke(sources);
            // Wraps the target-stage function so that the final call can also take a TargetList
            // rather than a sequence.
            return new TargetListTransform(next);
        }
    }

    [Serializable]
    internal sealed class OpCodeBedPipeline : FSharpFunc<OpCodeBED, FSharpFunc<SourceList, FSharpFunc<TargetList, Unit>>>
    {
        /// <summary>
        /// This is the opcode-level function that BuildStepPipeline returns for one processor. It
        /// is hidden from debugger views.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<OpCodeBED, FSharpFunc<SourceSeq, FSharpFunc<TargetSeq, Unit>>> Continuation;

        [DebuggerNonUserCode]
        internal OpCodeBedPipeline(FSharpFunc<OpCodeBED, FSharpFunc<SourceSeq, FSharpFunc<TargetSeq, Unit>>> continuation)
        {
            this.Continuation = continuation;
        }

        public override FSharpFunc<SourceList, FSharpFunc<TargetList, Unit>> Invoke(OpCodeBED opCode)
        {
            // Calling the continuation here applies the opcode at once, and the source stage is
            // then wrapped so that it takes a SourceList.
            FSharpFunc<SourceSeq, FSharpFunc<TargetSeq, Unit>> next = Continuation.Invoke(opCode);
            return new SourceListHolder(next);
        }
    }

    [Serializable]
    internal sealed class PuFiringPipelineFactory : FSharpFunc<int, FSharpFunc<OpCodeBED, FSharpFunc<SourceList, FSharpFunc<TargetList, Unit>>>>
    {
        /// <summary>
        /// This state and the fired-unit ref cell are passed unchanged to BuildStepPipeline for
        /// every processor number. All pipelines built by one factory therefore share the same
        /// state object and the same cell holding the set of fired units.
        /// </summary>
        public ProcessorState<int> State;
        public FSharpRef<FSharpSet<int>> firedPUs;

        [DebuggerNonUserCode]
        internal PuFiringPipelineFactory(ProcessorState<int> state, FSharpRef<FSharpSet<int>> firedPUs)
        {
            this.State = state;
            this.firedPUs = firedPUs;
        }

        public override FSharpFunc<OpCodeBED, FSharpFunc<SourceList, FSharpFunc<TargetList, Unit>>> Invoke(int processor)
        {
            // The type arguments set source addresses to SrcAdr, target addresses to TargetAddress
            // and both value slots to int, which matches the list aliases. For example, Invoke(3)
            // builds the pipeline for processor 3 right away, before any opcode is known.
            FSharpFunc<OpCodeBED, FSharpFunc<SourceSeq, FSharpFunc<TargetSeq, Unit>>> next = BuildStepPipeline<SrcAdr, int, TargetAddress, int>(State, firedPUs, processor);
            return new OpCodeBedPipeline(next);
        }
    }

    [Serializable]
    internal sealed class TgtListSink : FSharpFunc<TargetList, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<TargetSeq, Unit> Continuation;

        [DebuggerNonUserCode]
        internal TgtListSink(FSharpFunc<TargetSeq, Unit> continuation)
        {
            this.Continuation = continuation;
        }

        /// <summary>
        /// Each target element pairs an array of optional TargetAddress and optional int values
        /// with an int. The list object is handed on as the sequence with no enumeration, and the
        /// continuation's Unit is returned.
        /// </summary>
        public override Unit Invoke(TargetList targets)
        {
            return Continuation.Invoke(targets);
        }
    }

    [Serializable]
    internal sealed class SrcListPipeline : FSharpFunc<SourceList, FSharpFunc<TargetList, Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<SourceSeq, FSharpFunc<TargetSeq, Unit>> Continuation;

        [DebuggerNonUserCode]
        internal SrcListPipeline(FSharpFunc<SourceSeq, FSharpFunc<TargetSeq, Unit>> continuation)
        {
            this.Continuation = continuation;
        }

        /// <summary>
        /// The source list reaches the sequence-typed function as the same object, and the function
        /// it returns is wrapped in TgtListSink for the final target call.
        /// </summary>
        public override FSharpFunc<TargetList, Unit> Invoke(SourceList sources)
        {
            FSharpFunc<TargetSeq, Unit> next = Continuation.Invoke(sources);
            return new TgtListSink(next);
        }
    }

    [Serializable]
    internal sealed class OpCodeBedRouter : FSharpFunc<OpCodeBED, FSharpFunc<SourceList, FSharpFunc<TargetList, Unit>>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<OpCodeBED, FSharpFunc<SourceSeq, FSharpFunc<TargetSeq, Unit>>> Continuation;

        [DebuggerNonUserCode]
        internal OpCodeBedRouter(FSharpFunc<OpCodeBED, FSharpFunc<SourceSeq, FSharpFunc<TargetSeq, Unit>>> continuation)
        {
            this.Continuation = continuation;
        }

        /// <summary>
        /// Applies the opcode right away and wraps the result so that the source stage accepts a
        /// SourceList.
        /// </summary>
        public override FSharpFunc<SourceList, FSharpFunc<TargetList, Unit>> Invoke(OpCodeBED opCode)
        {
            FSharpFunc<SourceSeq, FSharpFunc<TargetSeq, Unit>> next = Continuation.Invoke(opCode);
            return new SrcListPipeline(next);
        }
    }

    [Serializable]
    internal sealed class PuFiringRouter : FSharpFunc<int, FSharpFunc<OpCodeBED, FSharpFunc<SourceList, FSharpFunc<TargetList, Unit>>>>
    {
        /// <summary>
        /// This is the same captured pair as in PuFiringPipelineFactory, and it is shared across
        /// every processor number passed to this router.
        /// </summary>
        public ProcessorState<int> State;
        public FSharpRef<FSharpSet<int>> firedPUs;

        [DebuggerNonUserCode]
        internal PuFiringRouter(ProcessorState<int> state, FSharpRef<FSharpSet<int>> firedPUs)
        {
            this.State = state;
            this.firedPUs = firedPUs;
        }

        public override FSharpFunc<OpCodeBED, FSharpFunc<SourceList, FSharpFunc<TargetList, Unit>>> Invoke(int processor)
        {
            // This builds the same kind of pipeline as PuFiringPipelineFactory. The only
            // difference is that the result goes into the OpCodeBedRouter, SrcListPipeline and
            // TgtListSink chain instead.
            FSharpFunc<OpCodeBED, FSharpFunc<SourceSeq, FSharpFunc<TargetSeq, Unit>>> next = BuildStepPipeline<SrcAdr, int, TargetAddress, int>(State, firedPUs, processor);
            return new OpCodeBedRouter(next);
        }
    }

    [Serializable]
    internal sealed class TgtListConsumer : FSharpFunc<TargetList, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<TargetSeq, Unit> Continuation;

        [DebuggerNonUserCode]
        internal TgtListConsumer(FSharpFunc<TargetSeq, Unit> continuation)
        {
            this.Continuation = continuation;
        }

        public override Unit Invoke(TargetList targets)
        {
            // This is the last stage of the chain that OpCodeBedSrcListFactory starts, and it only
            // delegates the target list.
            return Continuation.Invoke(targets);
        }
    }

    [Serializable]
    internal sealed class SrcListRouter : FSharpFunc<SourceList, FSharpFunc<TargetList, Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<SourceSeq, FSharpFunc<TargetSeq, Unit>> Continuation;

        [DebuggerNonUserCode]
        internal SrcListRouter(FSharpFunc<SourceSeq, FSharpFunc<TargetSeq, Unit>> continuation)
        {
            this.Continuation = continuation;
        }

        public override FSharpFunc<TargetList, Unit> Invoke(SourceList sources)
        {
            // Applies the source list and keeps the returned target-stage function for
            // TgtListConsumer.
            FSharpFunc<TargetSeq, Unit> next = Continuation.Invoke(sources);
            return new TgtListConsumer(next);
        }
    }

    /// <summary>
    /// This starts a chain at the opcode stage from an opcode-level function that has already been
    /// built, so it holds no processor state or fired-unit cell of its own.
    /// </summary>
    [Serializable]
    internal sealed class OpCodeBedSrcListFactory : FSharpFunc<OpCodeBED, FSharpFunc<SourceList, FSharpFunc<TargetList, Unit>>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<OpCodeBED, FSharpFunc<SourceSeq, FSharpFunc<TargetSeq, Unit>>> Continuation;

        [DebuggerNonUserCode]
        internal OpCodeBedSrcListFactory(FSharpFunc<OpCodeBED, FSharpFunc<SourceSeq, FSharpFunc<TargetSeq, Unit>>> continuation)
        {
            this.Continuation = continuation;
        }

        public override FSharpFunc<SourceList, FSharpFunc<TargetList, Unit>> Invoke(OpCodeBED opCode)
        {
            // For each opcode, the continuation is applied and the result is wrapped in
            // SrcListRouter, so the remaining two stages accept lists.
            FSharpFunc<SourceSeq, FSharpFunc<TargetSeq, Unit>> next = Continuation.Invoke(opCode);
            return new SrcListRouter(next);
        }
    }
}
