/*
 * Adapts curried step functions that take source and target rows as IEnumerable sequences so they
 * can be called with F# lists instead, one curried argument at a time. The processor-level mappers
 * call BuildStepPipeline for a processor number and wrap the result. Each wrapper's Invoke passes
 * its argument to the wrapped function and returns the wrapper for the next stage, from opcode to
 * source list to target list. Because FSharpList implements IEnumerable, each list is passed on as
 * the same instance through an implicit reference conversion, with no copy. Both processor-level
 * mappers hand their stored processor state and fired-unit reference cell to every pipeline they
 * build.
 */
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Cyvenia.MiniC;

using SourceList = FSharpList<Tuple<FSharpOption<MoveCode.SrcAdr>, FSharpOption<int>>[]>;
using SourceSeq = IEnumerable<Tuple<FSharpOption<MoveCode.SrcAdr>, FSharpOption<int>>[]>;
using TargetList = FSharpList<Tuple<Tuple<FSharpOption<MoveCode.TargetAddress>, FSharpOption<int>>[], int>>;
using TargetSeq = IEnumerable<Tuple<Tuple<FSharpOption<MoveCode.TargetAddress>, FSharpOption<int>>[], int>>;

public static partial class MoveCode
{
    internal sealed partial class SourceListMapper3 : FSharpFunc<SourceList, FSharpFunc<TargetList, Unit>>
    {
        /// <summary>
        /// Next is declared in the other part of this partial class. It holds the sequence-based
        /// source stage that an opcode mapper returned.
        /// </summary>
        internal SourceListMapper3(FSharpFunc<SourceSeq, FSharpFunc<TargetSeq, Unit>> next)
        {
            Next = next;
        }

        /// <summary>
        /// Applies the source list to the wrapped function and wraps the resulting target-stage
        /// function in a TargetRowFuncAdapter, whose code is defined elsewhere.
        /// </summary>
        public override FSharpFunc<TargetList, Unit> Invoke(SourceList sources)
        {
            FSharpFunc<TargetSeq, Unit> targetStep = Next.Invoke(sources);
            return new TargetRowFuncAdapter(targetStep);
        }
    }

    /// <summary>
    /// Opcode stage of the chain that ProcessorStateMapper starts. These Serializable classes keep
    /// the functions they wrap in public instance fields, and serialization captures those fields
    /// along with the object.
    /// </summary>
    [Serializable]
    internal sealed class OpCodeSourceMapper2 : FSharpFunc<OpCodeBED, FSharpFunc<SourceList, FSharpFunc<TargetList, Unit>>>
    {
        public FSharpFunc<OpCodeBED, FSharpFunc<SourceSeq, FSharpFunc<TargetSeq, Unit>>> opCodeMapper;

        internal OpCodeSourceMapper2(FSharpFunc<OpCodeBED, FSharpFunc<SourceSeq, FSharpFunc<TargetSeq, Unit>>> opCodeMapper)
        {
            this.opCodeMapper = opCodeMapper;
        }

        public override FSharpFunc<SourceList, FSharpFunc<TargetList, Unit>> Invoke(OpCodeBED opCode)
        {
            // A new SourceListMapper3 is allocated on every call, so each opcode gets its own
            // source stage around the function returned for it.
            FSharpFunc<SourceSeq, FSharpFunc<TargetSeq, Unit>> sourceStep = opCodeMapper.Invoke(opCode);
            return new SourceListMapper3(sourceStep);
        }
    }

    /// <summary>
    /// Entry point of one chain: given a processor number, it builds the sequence pipeline and
    /// wraps it so later stages accept lists. For example, Invoke(3), then an opcode, a source list
    /// and a target list, ends with the pipeline built for processor 3 receiving that opcode and
    /// those two lists.
    /// </summary>
    [Serializable]
    internal sealed class ProcessorStateMapper : FSharpFunc<int, FSharpFunc<OpCodeBED, FSharpFunc<SourceList, FSharpFunc<TargetList, Unit>>>>
    {
        public ProcessorState<int> ps;
        /// <summary>
        /// The reference cell is handed to BuildStepPipeline as the same object, so a set stored
        /// into it is visible to every holder of this cell, including other mappers built with it.
        /// </summary>
        public FSharpRef<FSharpSet<int>> firedPUs;

        internal ProcessorStateMapper(ProcessorState<int> ps, FSharpRef<FSharpSet<int>> firedPUs)
        {
            this.ps = ps;
            this.firedPUs = firedPUs;
        }

        public override FSharpFunc<OpCodeBED, FSharpFunc<SourceList, FSharpFunc<TargetList, Unit>>> Invoke(int processNo)
        {
            // The type arguments fix source addresses as SrcAdr and target addresses as
            // TargetAddress, with int paired values, which matches the SourceList and TargetList
            // aliases.
            FSharpFunc<OpCodeBED, FSharpFunc<SourceSeq, FSharpFunc<TargetSeq, Unit>>> opCodeStep =
                BuildStepPipeline<SrcAdr, int, TargetAddress, int>(ps, firedPUs, processNo);
            return new OpCodeSourceMapper2(opCodeStep);
        }
    }

    /// <summary>
    /// Final stage of the chain started by ProcessorIndexMapper. It returns whatever Unit the
    /// wrapped sink returns.
    /// </summary>
    [Serializable]
    internal sealed class TargetListSink3 : FSharpFunc<TargetList, Unit>
    {
        public FSharpFunc<TargetSeq, Unit> targetSink;

        internal TargetListSink3(FSharpFunc<TargetSeq, Unit> targetSink)
        {
            this.targetSink = targetSink;
        }

        public override Unit Invoke(TargetList targets)
        {
            // TargetList converts to TargetSeq implicitly because FSharpList implements
            // IEnumerable, so the sink receives the list itself.
            return targetSink.Invoke(targets);
        }
    }

    /// <summary>
    /// Source stage created by OpCodeTargetMapper for each opcode.
    /// </summary>
    [Serializable]
    internal sealed class SourceListTargetMapper : FSharpFunc<SourceList, FSharpFunc<TargetList, Unit>>
    {
        public FSharpFunc<SourceSeq, FSharpFunc<TargetSeq, Unit>> sourceTargetMapper;

        internal SourceListTargetMapper(FSharpFunc<SourceSeq, FSharpFunc<TargetSeq, Unit>> sourceTargetMapper)
        {
            this.sourceTargetMapper = sourceTargetMapper;
        }

        public override FSharpFunc<TargetList, Unit> Invoke(SourceList sources)
        {
            FSharpFunc<TargetSeq, Unit> targetStep = sourceTargetMapper.Invoke(sources);
            return new TargetListSink3(targetStep);
        }
    }

    [Serializable]
    internal sealed class OpCodeTargetMapper : FSharpFunc<OpCodeBED, FSharpFunc<SourceList, FSharpFunc<TargetList, Unit>>>
    {
        public FSharpFunc<OpCodeBED, FSharpFunc<SourceSeq, FSharpFunc<TargetSeq, Unit>>> opCodeTargetMapper;

        internal OpCodeTargetMapper(FSharpFunc<OpCodeBED, FSharpFunc<SourceSeq, FSharpFunc<TargetSeq, Unit>>> opCodeTargetMapper)
        {
            this.opCodeTargetMapper = opCodeTargetMapper;
        }

        public override FSharpFunc<SourceList, FSharpFunc<TargetList, Unit>> Invoke(OpCodeBED opCode)
        {
            FSharpFunc<SourceSeq, FSharpFunc<TargetSeq, Unit>> sourceStep = opCodeTargetMapper.Invoke(opCode);
            return new SourceListTargetMapper(sourceStep);
        }
    }

    /// <summary>
    /// Built the same way as ProcessorStateMapper, but its opcode stage ends in TargetListSink3
    /// instead of TargetRowFuncAdapter.
    /// </summary>
    [Serializable]
    internal sealed class ProcessorIndexMapper : FSharpFunc<int, FSharpFunc<OpCodeBED, FSharpFunc<SourceList, FSharpFunc<TargetList, Unit>>>>
    {
        public ProcessorState<int> ps;
        public FSharpRef<FSharpSet<int>> firedPUs;

        internal ProcessorIndexMapper(ProcessorState<int> ps, FSharpRef<FSharpSet<int>> firedPUs)
        {
            this.ps = ps;
            this.firedPUs = firedPUs;
        }

        public override FSharpFunc<OpCodeBED, FSharpFunc<SourceList, FSharpFunc<TargetList, Unit>>> Invoke(int processNo)
        {
            FSharpFunc<OpCodeBED, FSharpFunc<SourceSeq, FSharpFunc<TargetSeq, Unit>>> opCodeStep =
                BuildStepPipeline<SrcAdr, int, TargetAddress, int>(ps, firedPUs, processNo);
            return new OpCodeTargetMapper(opCodeStep);
        }
    }

    /// <summary>
    /// Final stage reached from OpCodeBoundStep through SourceListSequenceMapper.
    /// </summary>
    [Serializable]
    internal sealed class TargetSequenceSink : FSharpFunc<TargetList, Unit>
    {
        public FSharpFunc<TargetSeq, Unit> targetSequenceSink;

        internal TargetSequenceSink(FSharpFunc<TargetSeq, Unit> targetSequenceSink)
        {
            this.targetSequenceSink = targetSequenceSink;
        }

        public override Unit Invoke(TargetList targets)
        {
            return targetSequenceSink.Invoke(targets);
        }
    }

    [Serializable]
    internal sealed class SourceListSequenceMapper : FSharpFunc<SourceList, FSharpFunc<TargetList, Unit>>
    {
        public FSharpFunc<SourceSeq, FSharpFunc<TargetSeq, Unit>> sourceSequenceMapper;

        internal SourceListSequenceMapper(FSharpFunc<SourceSeq, FSharpFunc<TargetSeq, Unit>> sourceSequenceMapper)
        {
            this.sourceSequenceMapper = sourceSequenceMapper;
        }

        public override FSharpFunc<TargetList, Unit> Invoke(SourceList sources)
        {
            FSharpFunc<TargetSeq, Unit> targetStep = sourceSequenceMapper.Invoke(sources);
            return new TargetSequenceSink(targetStep);
        }
    }

    /// <summary>
    /// Opcode stage whose constructor takes the opcode-level sequence function directly instead of
    /// a processor number, so the caller decides which pipeline it wraps.
    /// </summary>
    [Serializable]
    internal sealed class OpCodeBoundStep : FSharpFunc<OpCodeBED, FSharpFunc<SourceList, FSharpFunc<TargetList, Unit>>>
    {
        public FSharpFunc<OpCodeBED, FSharpFunc<SourceSeq, FSharpFunc<TargetSeq, Unit>>> opCodeSequenceMapper;

        internal OpCodeBoundStep(FSharpFunc<OpCodeBED, FSharpFunc<SourceSeq, FSharpFunc<TargetSeq, Unit>>> opCodeSequenceMapper)
        {
            this.opCodeSequenceMapper = opCodeSequenceMapper;
        }

        public override FSharpFunc<SourceList, FSharpFunc<TargetList, Unit>> Invoke(OpCodeBED opCode)
        {
            FSharpFunc<SourceSeq, FSharpFunc<TargetSeq, Unit>> sourceStep = opCodeSequenceMapper.Invoke(opCode);
            return new SourceListSequenceMapper(sourceStep);
        }
    }
}
