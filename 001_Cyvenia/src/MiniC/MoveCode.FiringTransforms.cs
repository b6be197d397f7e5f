/*
 * Adapts curried F# functions whose source-row and target-row stages take IEnumerable into curried
 * functions that accept FSharpList at those stages, so a caller holding F# lists can apply them
 * one argument at a time. The arguments go in this order: processing unit, then opcode, then
 * source rows, then target rows. Each Invoke applies its stored inner function to its single
 * argument at once and wraps the partial result in the next adapter, until the target-row stage
 * returns Unit. The two processor-level classes capture a ProcessorState and an FSharpRef set
 * cell, and they call MoveCode.BuildStepPipeline whenever a processing unit is supplied. Three
 * chains share this pattern and differ only in which adapter classes they pass through.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

namespace Cyvenia.MiniC
{
    public static partial class MoveCode
    {
        // Helper classes for captured variables
        [SerializableAttribute()]
        internal sealed class OpCodeTransform : FSharpFunc<OpCodeBED, FSharpFunc<FSharpList<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]>, FSharpFunc<FSharpList<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>>>
        {
            /// <summary>
            /// The curried function being adapted; its later stages take IEnumerable, while this
            /// class's own signature takes FSharpList, which is what lets list-holding callers
            /// apply it.
            /// </summary>
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public FSharpFunc<OpCodeBED, FSharpFunc<IEnumerable<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]>, FSharpFunc<IEnumerable<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>>> OpCodeFunc;
            [DebuggerNonUserCode()]
            internal OpCodeTransform(FSharpFunc<OpCodeBED, FSharpFunc<IEnumerable<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]>, FSharpFunc<IEnumerable<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>>> opCodeFunc)
            {
                this.OpCodeFunc = opCodeFunc;
            }
            /// <summary>
            /// Applies the stored function to the opcode only; the partial result still waits for
            /// source rows and is wrapped in SourceListAdapter so that stage accepts an FSharpList
            /// too.
            /// </summary>
            public override FSharpFunc<FSharpList<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]>, FSharpFunc<FSharpList<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>> Invoke(OpCodeBED opCode)
            {
                var next = OpCodeFunc.Invoke(opCode);
                return new SourceListAdapter(next);
            }
        }

        /// <summary>
        /// Entry of the first chain: every Invoke calls BuildStepPipeline again with the given
        /// unit, reusing the same captured ps and firedPUs each time.
        /// </summary>
        [SerializableAttribute()]
        internal sealed class ProcessorTransform : FSharpFunc<int, FSharpFunc<OpCodeBED, FSharpFunc<FSharpList<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]>, FSharpFunc<FSharpList<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>>>>
        {
            /// <summary>
            /// Captured processor state, passed unchanged into every BuildStepPipeline call made by
            /// this instance.
            /// </summary>
            public ProcessorState<int> ps;
            /// <summary>
            /// The cell itself, not the set it holds, is handed to every BuildStepPipeline call
            /// from this instance, so those calls share one mutable cell rather than each receiving
            /// a separate set value.
            /// </summary>
            public FSharpRef<FSharpSet<int>> firedPUs;

            [DebuggerNonUserCode()]
            internal ProcessorTransform(ProcessorState<int> ps, FSharpRef<FSharpSet<int>> firedPUs)
            {
                this.ps = ps;
                this.firedPUs = firedPUs;
            }
            public override FSharpFunc<OpCodeBED, FSharpFunc<FSharpList<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]>, FSharpFunc<FSharpList<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>>> Invoke(int processingUnit)
            {
                // The type arguments fix sources to SrcAdr and targets to TargetAddress, with int
                // in the other two slots; processingUnit is the only argument that changes between
                // calls.
                var next = MoveCode.BuildStepPipeline<SrcAdr, int, TargetAddress, int>(ps, firedPUs, processingUnit);
                // This chain ends in SourceListAdapter; ProcessorSourceTransform is the otherwise
                // identical variant that ends in the SourceListTransform and TargetListTransform
                // pair.
                return new OpCodeTransform(next);
            }
        }

        /// <summary>
        /// Last link of the second chain: hands the target rows straight to the inner function,
        /// passing the F# list through its IEnumerable interface without copying it.
        /// </summary>
        [SerializableAttribute()]
        internal sealed class TargetListTransform : FSharpFunc<FSharpList<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public FSharpFunc<IEnumerable<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit> TargetListFunc;

            [DebuggerNonUserCode()]
            internal TargetListTransform(FSharpFunc<IEnumerable<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit> targetListFunc)
            {
                this.TargetListFunc = targetListFunc;
            }
            /// <summary>
            /// Each row pairs an array of optional (TargetAddress, int) entries with a plain int;
            /// an empty list is forwarded as is, so any handling of empty input belongs to the
            /// inner function.
            /// </summary>
            public override Unit Invoke(FSharpList<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>> targetRows)
            {
                return TargetListFunc.Invoke(targetRows);
            }
        }

        /// <summary>
        /// Middle link of the second chain; applying it to the source rows gives a function that
        /// still waits for the target rows.
        /// </summary>
        [SerializableAttribute()]
        internal sealed class SourceListTransform : FSharpFunc<FSharpList<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]>, FSharpFunc<FSharpList<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>>
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public FSharpFunc<IEnumerable<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]>, FSharpFunc<IEnumerable<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>> SourceListFunc;

            [DebuggerNonUserCode()]
            internal SourceListTransform(FSharpFunc<IEnumerable<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]>, FSharpFunc<IEnumerable<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>> sourceListFunc)
            {
                this.SourceListFunc = sourceListFunc;
            }
            public override FSharpFunc<FSharpList<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit> Invoke(FSharpList<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]> sourceRows)
            {
                // The inner function sees the list only as an IEnumerable; because F# lists are
                // immutable, it cannot change the caller's rows through this reference.
                var next = SourceListFunc.Invoke(sourceRows);
                // Wrapping the result means the final target-row stage also accepts an FSharpList.
                return new TargetListTransform(next);
            }
        }

        /// <summary>
        /// Opcode stage of the second chain; it has the same structure as OpCodeTransform and
        /// differs only in the adapter it returns.
        /// </summary>
        [SerializableAttribute()]
        internal sealed class OpCodeSourceTransform : FSharpFunc<OpCodeBED, FSharpFunc<FSharpList<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]>, FSharpFunc<FSharpList<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>>>
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public FSharpFunc<OpCodeBED, FSharpFunc<IEnumerable<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]>, FSharpFunc<IEnumerable<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>>> OpCodeFunc;

            [DebuggerNonUserCode()]
            internal OpCodeSourceTransform(FSharpFunc<OpCodeBED, FSharpFunc<IEnumerable<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]>, FSharpFunc<IEnumerable<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>>> opCodeFunc)
            {
                this.OpCodeFunc = opCodeFunc;
            }
            public override FSharpFunc<FSharpList<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]>, FSharpFunc<FSharpList<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>> Invoke(OpCodeBED opCode)
            {
                var next = OpCodeFunc.Invoke(opCode);
                return new SourceListTransform(next);
            }
        }

        /// <summary>
        /// Entry of the second chain; it holds the same captures and makes the same
        /// BuildStepPipeline call as ProcessorTransform.
        /// </summary>
        [SerializableAttribute()]
        internal sealed class ProcessorSourceTransform : FSharpFunc<int, FSharpFunc<OpCodeBED, FSharpFunc<FSharpList<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]>, FSharpFunc<FSharpList<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>>>>
        {
            public ProcessorState<int> ps;
            public FSharpRef<FSharpSet<int>> firedPUs;

            [DebuggerNonUserCode()]
            internal ProcessorSourceTransform(ProcessorState<int> ps, FSharpRef<FSharpSet<int>> firedPUs)
            {
                this.ps = ps;
                this.firedPUs = firedPUs;
            }
            public override FSharpFunc<OpCodeBED, FSharpFunc<FSharpList<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]>, FSharpFunc<FSharpList<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>>> Invoke(int processingUnit)
            {
                // Example: calling Invoke(3), then passing an opcode, a source list and a target
                // list, runs BuildStepPipeline once with unit 3 and applies its result to the
                // three remaining arguments in that order, ending with Unit.
                var next = MoveCode.BuildStepPipeline<SrcAdr, int, TargetAddress, int>(ps, firedPUs, processingUnit);
                return new OpCodeSourceTransform(next);
            }
        }

        /// <summary>
        /// Final link of the third chain; it mirrors TargetListTransform, forwarding the target
        /// list and returning the inner function's Unit.
        /// </summary>
        [SerializableAttribute()]
        internal sealed class TargetListSink : FSharpFunc<FSharpList<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public FSharpFunc<IEnumerable<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit> TargetListFunc;

            [DebuggerNonUserCode()]
            internal TargetListSink(FSharpFunc<IEnumerable<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit> targetListFunc)
            {
                this.TargetListFunc = targetListFunc;
            }
            public override Unit Invoke(FSharpList<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>> targetRows)
            {
                return TargetListFunc.Invoke(targetRows);
            }
        }

        /// <summary>
        /// Source-row stage of the third chain; it returns TargetListSink instead of
        /// TargetListTransform.
        /// </summary>
        [SerializableAttribute()]
        internal sealed class SourceListSink : FSharpFunc<FSharpList<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]>, FSharpFunc<FSharpList<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>>
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public FSharpFunc<IEnumerable<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]>, FSharpFunc<IEnumerable<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>> SourceListFunc;

            [DebuggerNonUserCode()]
            internal SourceListSink(FSharpFunc<IEnumerable<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]>, FSharpFunc<IEnumerable<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>> sourceListFunc)
            {
                this.SourceListFunc = sourceListFunc;
            }
            public override FSharpFunc<FSharpList<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit> Invoke(FSharpList<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]> sourceRows)
            {
                // The inner function is applied to the source rows now, before any target rows
                // exist; only its partial result is kept.
                var next = SourceListFunc.Invoke(sourceRows);
                return new TargetListSink(next);
            }
        }

        /// <summary>
        /// Opcode stage of the third chain; it receives an already built curried function rather
        /// than building one, so it holds no processor state of its own.
        /// </summary>
        [SerializableAttribute()]
        internal sealed class OpCodeTransformStaged : FSharpFunc<OpCodeBED, FSharpFunc<FSharpList<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]>, FSharpFunc<FSharpList<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>>>
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public FSharpFunc<OpCodeBED, FSharpFunc<IEnumerable<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]>, FSharpFunc<IEnumerable<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>>> OpCodeFunc;

            [DebuggerNonUserCode()]
            internal OpCodeTransformStaged(FSharpFunc<OpCodeBED, FSharpFunc<IEnumerable<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]>, FSharpFunc<IEnumerable<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>>> opCodeFunc)
            {
                this.OpCodeFunc = opCodeFunc;
            }
            public override FSharpFunc<FSharpList<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]>, FSharpFunc<FSharpList<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>> Invoke(OpCodeBED opCode)
            {
                // Only the opcode is applied here; the source and target stages are handled by
                // SourceListSink and TargetListSink in turn.
                var next = OpCodeFunc.Invoke(opCode);
                return new SourceListSink(next);
            }
        }

        [SerializableAttribute()]
        internal sealed partial class FiredPuStepper : FSharpFunc<int, FSharpFunc<OpCodeBED, FSharpFunc<FSharpList<Tuple<FSharpOption<SrcAdr>, FSharpOption<int>>[]>, FSharpFunc<FSharpList<Tuple<Tuple<FSharpOption<TargetAddress>, FSharpOption<int>>[], int>>, Unit>>>>
        {
            /// <summary>
            /// Processor state captured together with the fired-unit cell below, the same pair that
            /// the two processor-level entry classes hold.
            /// </summary>
            public ProcessorState<int> Processor;
            /// <summary>
            /// A shared reference cell; any code given this object sees the same cell and does not
            /// get its own copy of the set.
            /// </summary>
            public FSharpRef<FSharpSet<int>> firedPUs;

            [DebuggerNonUserCode()]
            internal FiredPuStepper(ProcessorState<int> processor, FSharpRef<FSharpSet<int>> firedPUs)
            {
                this.Processor = processor;
                this.firedPUs = firedPUs;
            }
        }
    }
}
