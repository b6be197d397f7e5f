/*
 * Curried F# function objects that build and run one firing step of a move-code processor.
 * FiringStepFactory, or its object-typed twin, takes a unit index and asks BuildStepPipeline for a
 * function over the shared processor state and fired-unit set. Each later stage takes one more
 * argument (an opcode, then a source list, then a target list), forwards it to the inner function
 * and wraps what comes back. Lists are passed where the inner functions expect sequences, since an
 * FSharpList is a sequence. MoveIssueFiring issues one move instruction and counts it, and the
 * remaining classes are singleton exception handlers, per-type buffer formatters and plain
 * forwarding wrappers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;


namespace Cyvenia.MiniC
{
  public static partial class MoveCode
  {
    internal sealed partial class SourceListMapper4 : FSharpFunc<FSharpList<Tuple<FSharpOption<SrcAdr>,FSharpOption<int>>[]>,FSharpFunc<FSharpList<Tuple<Tuple<FSharpOption<TargetAddress>,FSharpOption<int>>[],int>>,Unit>>
    {
      /// <summary>
      /// Third stage of the typed firing chain: it receives the source list and returns a function
      /// that waits for the target list. Its continuation is the function OpCodeMapper got back
      /// after applying the opcode.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal SourceListMapper4(FSharpFunc<IEnumerable<Tuple<FSharpOption<SrcAdr>,FSharpOption<int>>[]>,FSharpFunc<IEnumerable<Tuple<Tuple<FSharpOption<TargetAddress>,FSharpOption<int>>[],int>>,Unit>> continuation)
      {
        this.Continuation = continuation;
      }

      /// <summary>
      /// Applies the continuation to the source list directly, because an FSharpList already is an
      /// IEnumerable of the same element type, so no conversion is needed.
      /// </summary>
      public override FSharpFunc<FSharpList<Tuple<Tuple<FSharpOption<TargetAddress>,FSharpOption<int>>[],int>>,Unit> Invoke(FSharpList<Tuple<FSharpOption<SrcAdr>,FSharpOption<int>>[]> sources)
      {
        FSharpFunc<IEnumerable<Tuple<Tuple<FSharpOption<TargetAddress>,FSharpOption<int>>[],int>>,Unit> next;
        FSharpFunc<IEnumerable<Tuple<FSharpOption<SrcAdr>,FSharpOption<int>>[]>,FSharpFunc<IEnumerable<Tuple<Tuple<FSharpOption<TargetAddress>,FSharpOption<int>>[],int>>,Unit>> continuation = Continuation;
        next = continuation.Invoke(sources);
        // A new TgtSeqCaster is built on each call, so every source list gets its own partially
        // applied function that takes the target list last.
        return new TgtSeqCaster(next);
      }
    }

    /// <summary>
    /// Second stage of the typed chain: it takes an opcode and returns the stage that takes the
    /// source list.
    /// </summary>
    [Serializable]
    internal sealed class OpCodeMapper : FSharpFunc<OpCodeBED,FSharpFunc<FSharpList<Tuple<FSharpOption<SrcAdr>,FSharpOption<int>>[]>,FSharpFunc<FSharpList<Tuple<Tuple<FSharpOption<TargetAddress>,FSharpOption<int>>[],int>>,Unit>>>
    {
      /// <summary>
      /// Function produced by BuildStepPipeline for one unit index, still waiting for the opcode,
      /// the sources and the targets, the last two as sequences.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<OpCodeBED,FSharpFunc<IEnumerable<Tuple<FSharpOption<SrcAdr>,FSharpOption<int>>[]>,FSharpFunc<IEnumerable<Tuple<Tuple<FSharpOption<TargetAddress>,FSharpOption<int>>[],int>>,Unit>>> opCodeMapper;
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal OpCodeMapper(FSharpFunc<OpCodeBED,FSharpFunc<IEnumerable<Tuple<FSharpOption<SrcAdr>,FSharpOption<int>>[]>,FSharpFunc<IEnumerable<Tuple<Tuple<FSharpOption<TargetAddress>,FSharpOption<int>>[],int>>,Unit>>> opCodeMapper)
      {
        this.opCodeMapper = opCodeMapper;
      }

      /// <summary>
      /// Applies the opcode, then wraps the resulting sequence-typed function in SourceListMapper4
      /// so the next argument can be given as a list.
      /// </summary>
      public override FSharpFunc<FSharpList<Tuple<FSharpOption<SrcAdr>,FSharpOption<int>>[]>,FSharpFunc<FSharpList<Tuple<Tuple<FSharpOption<TargetAddress>,FSharpOption<int>>[],int>>,Unit>> Invoke(OpCodeBED opCode)
      {
        FSharpFunc<IEnumerable<Tuple<FSharpOption<SrcAdr>,FSharpOption<int>>[]>,FSharpFunc<IEnumerable<Tuple<Tuple<FSharpOption<TargetAddress>,FSharpOption<int>>[],int>>,Unit>> next;
        FSharpFunc<OpCodeBED,FSharpFunc<IEnumerable<Tuple<FSharpOption<SrcAdr>,FSharpOption<int>>[]>,FSharpFunc<IEnumerable<Tuple<Tuple<FSharpOption<TargetAddress>,FSharpOption<int>>[],int>>,Unit>>> mapper = opCodeMapper;
        next = mapper.Invoke(opCode);
        return new MoveCode.SourceListMapper4(next);
      }
    }

    /// <summary>
    /// First stage of the typed chain, specialized for SrcAdr sources and TargetAddress targets
    /// that carry int values; it turns a unit index into the opcode stage.
    /// </summary>
    [Serializable]
    internal sealed class FiringStepFactory : FSharpFunc<int,FSharpFunc<OpCodeBED,FSharpFunc<FSharpList<Tuple<FSharpOption<SrcAdr>,FSharpOption<int>>[]>,FSharpFunc<FSharpList<Tuple<Tuple<FSharpOption<TargetAddress>,FSharpOption<int>>[],int>>,Unit>>>>
    {
      /// <summary>
      /// Processor state captured once; every pipeline this factory builds receives this same
      /// object.
      /// </summary>
      public ProcessorState<int> processorState;
      /// <summary>
      /// Mutable cell holding the set of unit indices already fired; the cell itself is passed on,
      /// so any new set written to its contents is seen by every holder of the cell.
      /// </summary>
      public FSharpRef<Microsoft.FSharp.Collections.FSharpSet<int>> firedPUs;
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal FiringStepFactory(ProcessorState<int> processorState,FSharpRef<Microsoft.FSharp.Collections.FSharpSet<int>> firedPUs)
      {
        this.processorState = processorState; this.firedPUs = firedPUs;
      }

      public override FSharpFunc<OpCodeBED,FSharpFunc<FSharpList<Tuple<FSharpOption<SrcAdr>,FSharpOption<int>>[]>,FSharpFunc<FSharpList<Tuple<Tuple<FSharpOption<TargetAddress>,FSharpOption<int>>[],int>>,Unit>>> Invoke(int unitIndex)
      {
        FSharpFunc<OpCodeBED,FSharpFunc<IEnumerable<Tuple<FSharpOption<SrcAdr>,FSharpOption<int>>[]>,FSharpFunc<IEnumerable<Tuple<Tuple<FSharpOption<TargetAddress>,FSharpOption<int>>[],int>>,Unit>>> next;
        int index = unitIndex;
        // Builds the per-unit pipeline from the captured state and fired set; the unit index is
        // the only value that differs between calls.
        next = MoveCode.BuildStepPipeline<SrcAdr,int,TargetAddress,int>(processorState,firedPUs,index);
        // Wrapping lets the caller pass the opcode next, and the source list after it.
        return new OpCodeMapper(next);
      }
    }

    /// <summary>
    /// Last stage of the object-typed chain: it takes the target list and runs the step.
    /// </summary>
    [Serializable]
    internal sealed class ObjectSinkMapper : FSharpFunc<FSharpList<Tuple<Tuple<FSharpOption<object>,FSharpOption<object>>[],object>>,Unit>
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<IEnumerable<Tuple<Tuple<FSharpOption<object>,FSharpOption<object>>[],object>>,Unit> sink;
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ObjectSinkMapper(FSharpFunc<IEnumerable<Tuple<Tuple<FSharpOption<object>,FSharpOption<object>>[],object>>,Unit> sink)
      {
        this.sink = sink;
      }

      /// <summary>
      /// Passes the list straight to the sink, which accepts any sequence; the result is Unit, so
      /// the caller gets no value back.
      /// </summary>
      public override Unit Invoke(FSharpList<Tuple<Tuple<FSharpOption<object>,FSharpOption<object>>[],object>> targets)
      {
        return this.sink.Invoke(targets);
      }
    }

    /// <summary>
    /// Third stage of the object-typed chain: it applies the source list and returns the target
    /// stage.
    /// </summary>
    [Serializable]
    internal sealed class ObjectSourceMapper : FSharpFunc<FSharpList<Tuple<FSharpOption<SrcAdr>,FSharpOption<int>>[]>,FSharpFunc<FSharpList<Tuple<Tuple<FSharpOption<object>,FSharpOption<object>>[],object>>,Unit>>
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<IEnumerable<Tuple<FSharpOption<SrcAdr>,FSharpOption<int>>[]>,FSharpFunc<IEnumerable<Tuple<Tuple<FSharpOption<object>,FSharpOption<object>>[],object>>,Unit>> sourceMapper;
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ObjectSourceMapper(FSharpFunc<IEnumerable<Tuple<FSharpOption<SrcAdr>,FSharpOption<int>>[]>,FSharpFunc<IEnumerable<Tuple<Tuple<FSharpOption<object>,FSharpOption<object>>[],object>>,Unit>> sourceMapper)
      {
        this.sourceMapper = sourceMapper;
      }

      /// <summary>
      /// Same pattern as SourceListMapper4, except that the result is wrapped in ObjectSinkMapper,
      /// whose target tuples use object for both options and for the trailing value.
      /// </summary>
      public override FSharpFunc<FSharpList<Tuple<Tuple<FSharpOption<object>,FSharpOption<object>>[],object>>,Unit> Invoke(FSharpList<Tuple<FSharpOption<SrcAdr>,FSharpOption<int>>[]> sources)
      {
        FSharpFunc<IEnumerable<Tuple<Tuple<FSharpOption<object>,FSharpOption<object>>[],object>>,Unit> next;
        FSharpFunc<IEnumerable<Tuple<FSharpOption<SrcAdr>,FSharpOption<int>>[]>,FSharpFunc<IEnumerable<Tuple<Tuple<FSharpOption<object>,FSharpOption<object>>[],object>>,Unit>> mapper = sourceMapper;
        next = mapper.Invoke(sources);
        return new ObjectSinkMapper(next);
      }
    }

    /// <summary>
    /// Opcode stage of the object-typed chain.
    /// </summary>
    [Serializable]
    internal sealed class OpCodeObjectMapper : FSharpFunc<OpCodeBED,FSharpFunc<FSharpList<Tuple<FSharpOption<SrcAdr>,FSharpOption<int>>[]>,FSharpFunc<FSharpList<Tuple<Tuple<FSharpOption<object>,FSharpOption<object>>[],object>>,Unit>>>
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<OpCodeBED,FSharpFunc<IEnumerable<Tuple<FSharpOption<SrcAdr>,FSharpOption<int>>[]>,FSharpFunc<IEnumerable<Tuple<Tuple<FSharpOption<object>,FSharpOption<object>>[],object>>,Unit>>> opCodeMapper;
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal OpCodeObjectMapper(FSharpFunc<OpCodeBED,FSharpFunc<IEnumerable<Tuple<FSharpOption<SrcAdr>,FSharpOption<int>>[]>,FSharpFunc<IEnumerable<Tuple<Tuple<FSharpOption<object>,FSharpOption<object>>[],object>>,Unit>>> opCodeMapper)
      {
        this.opCodeMapper = opCodeMapper;
      }

      /// <summary>
      /// Applies the opcode and wraps the result in ObjectSourceMapper so the source list can
      /// follow as a list.
      /// </summary>
      public override FSharpFunc<FSharpList<Tuple<FSharpOption<SrcAdr>,FSharpOption<int>>[]>,FSharpFunc<FSharpList<Tuple<Tuple<FSharpOption<object>,FSharpOption<object>>[],object>>,Unit>> Invoke(OpCodeBED opCode)
      {
        FSharpFunc<IEnumerable<Tuple<FSharpOption<SrcAdr>,FSharpOption<int>>[]>,FSharpFunc<IEnumerable<Tuple<Tuple<FSharpOption<object>,FSharpOption<object>>[],object>>,Unit>> next;
        FSharpFunc<OpCodeBED,FSharpFunc<IEnumerable<Tuple<FSharpOption<SrcAdr>,FSharpOption<int>>[]>,FSharpFunc<IEnumerable<Tuple<Tuple<FSharpOption<object>,FSharpOption<object>>[],object>>,Unit>>> mapper = opCodeMapper;
        next = mapper.Invoke(opCode);
        return new MoveCode.ObjectSourceMapper(next);
      }
    }

    /// <summary>
    /// Object-typed twin of FiringStepFactory: BuildStepPipeline is instantiated with object as the
    /// target address and value types, so the targets are untyped.
    /// </summary>
    [Serializable]
    internal sealed class ObjectFiringStepFactory : FSharpFunc<int,FSharpFunc<OpCodeBED,FSharpFunc<FSharpList<Tuple<FSharpOption<SrcAdr>,FSharpOption<int>>[]>,FSharpFunc<FSharpList<Tuple<Tuple<FSharpOption<object>,FSharpOption<object>>[],object>>,Unit>>>>
    {
      public ProcessorState<int> processorState;
      public FSharpRef<Microsoft.FSharp.Collections.FSharpSet<int>> firedPUs;
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ObjectFiringStepFactory(ProcessorState<int> processorState,FSharpRef<Microsoft.FSharp.Collections.FSharpSet<int>> firedPUs)
      {
        this.processorState = processorState; this.firedPUs = firedPUs;
      }

      public override FSharpFunc<OpCodeBED,FSharpFunc<FSharpList<Tuple<FSharpOption<SrcAdr>,FSharpOption<int>>[]>,FSharpFunc<FSharpList<Tuple<Tuple<FSharpOption<object>,FSharpOption<object>>[],object>>,Unit>>> Invoke(int unitIndex)
      {
        FSharpFunc<OpCodeBED,FSharpFunc<IEnumerable<Tuple<FSharpOption<SrcAdr>,FSharpOption<int>>[]>,FSharpFunc<IEnumerable<Tuple<Tuple<FSharpOption<object>,FSharpOption<object>>[],object>>,Unit>>> next;
        int index = unitIndex;
        // Same captured state and fired-set cell as in the typed factory; only the last two type
        // arguments differ.
        next = MoveCode.BuildStepPipeline<SrcAdr,int,object,object>(processorState,firedPUs,index);
        return new OpCodeObjectMapper(next);
      }
    }

    /// <summary>
    /// Thunk that issues one move instruction from a program against a processor state and records
    /// whether the control unit stalled.
    /// </summary>
    [Serializable]
    internal sealed class MoveIssueFiring : FSharpFunc<Unit,IEnumerable<Tuple<int[],int,ProcessorState<int>,ProcessorState<int>,ProcessorState<int>>>>
    {
      /// <summary>
      /// Move program handed to IssueNextMoveInstr on each call.
      /// </summary>
      public FSharpList<MoveEdge> mvProg;
      /// <summary>
      /// One-element array used as a shared counter; only index 0 is read or written.
      /// </summary>
      public int[] numFirings;
      public ProcessorState<int> ps;
      /// <summary>
      /// Reference cell that receives the stall result of the latest call; each call overwrites it.
      /// </summary>
      public FSharpRef<bool> StalledCU;
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal MoveIssueFiring(FSharpList<MoveEdge> mvProg,int[] numFirings,ProcessorState<int> ps,FSharpRef<bool> StalledCU)
      {
        this.mvProg = mvProg; this.numFirings = numFirings; this.ps = ps; this.StalledCU = StalledCU;
      }

      public override IEnumerable<Tuple<int[],int,ProcessorState<int>,ProcessorState<int>,ProcessorState<int>>> Invoke(Unit unitVar)
      {
        bool stalled;
        ProcessorState<int> state = ps;
        FSharpList<MoveEdge> program = mvProg;
        // The issue call returns the stall flag, and it is stored before the counter is bumped, so
        // the flag is set even if the increment then throws.
        stalled = MoveCode.IssueNextMoveInstr(program,state);
        StalledCU.contents = stalled;
        int[] counter = numFirings;
        // Checked addition: if counter[0] is int.MaxValue this throws OverflowException and
        // counter[0] keeps its old value; otherwise, for example, 4 becomes 5.
        int num = checked (counter[0] + 1);
        counter[0] = num;
        // Yields nothing; the caller sees the outcome only through StalledCU and numFirings.
        return Microsoft.FSharp.Collections.SeqModule.Empty<Tuple<int[],int,ProcessorState<int>,ProcessorState<int>,ProcessorState<int>>>();
      }
    }

    [Serializable]
    internal sealed partial class ExceptionIgnoreHandler : FSharpFunc<Exception,IEnumerable<Tuple<int[],int,ProcessorState<int>,ProcessorState<int>,ProcessorState<int>>>>
    {
      /// <summary>
      /// Handler from an exception to a sequence of the same tuple type that MoveIssueFiring
      /// returns; one shared instance is kept in Instance.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ExceptionIgnoreHandler()
      {
      }

      /// <summary>
      /// Single shared instance, set once by the static constructor below.
      /// </summary>
      internal static readonly ExceptionIgnoreHandler Instance;
      static ExceptionIgnoreHandler()
      {
        MoveCode.ExceptionIgnoreHandler.Instance = new ExceptionIgnoreHandler();
      }
    }

    /// <summary>
    /// Exception handler that discards any exception and yields an empty sequence, the same empty
    /// result MoveIssueFiring gives on success.
    /// </summary>
    [Serializable]
    internal sealed class ExceptionToEmptyHandler : FSharpFunc<Exception,IEnumerable<Tuple<int[],int,ProcessorState<int>,ProcessorState<int>,ProcessorState<int>>>>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ExceptionToEmptyHandler()
      {
      }

      /// <summary>
      /// The exception is not inspected, rethrown or logged; every input gives an empty sequence.
      /// </summary>
      public override IEnumerable<Tuple<int[],int,ProcessorState<int>,ProcessorState<int>,ProcessorState<int>>> Invoke(Exception matchValue)
      {
        return Microsoft.FSharp.Collections.SeqModule.Empty<Tuple<int[],int,ProcessorState<int>,ProcessorState<int>,ProcessorState<int>>>();
      }
      /// <summary>
      /// Created once in the static constructor; callers share this instance instead of making new
      /// ones.
      /// </summary>
      internal static readonly ExceptionToEmptyHandler Instance;
      static ExceptionToEmptyHandler()
      {
        MoveCode.ExceptionToEmptyHandler.Instance = new ExceptionToEmptyHandler();
      }
    }

    /// <summary>
    /// Type function that, for each element type T, hands out a formatter for sequences of optional
    /// T.
    /// </summary>
    [Serializable]
    internal sealed class OptionBufferSpecializer : FSharpTypeFunc
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal OptionBufferSpecializer()
      {
      }

      [global::System.Diagnostics.DebuggerNonUserCode]
      public override object Specialize<T>()
      {
        // Each Specialize call builds a new formatter linked back to this specializer; none are
        // cached.
        return new MoveCode.OptionBufferFormatter<T>(this);
      }

      internal static readonly OptionBufferSpecializer Instance;
      static OptionBufferSpecializer()
      {
        MoveCode.OptionBufferSpecializer.Instance = new OptionBufferSpecializer();
      }
    }

    /// <summary>
    /// Turns a sequence of optional T values into a string by calling FormatOptionBuffer for T.
    /// </summary>
    [Serializable]
    internal sealed class OptionBufferFormatter<T> : FSharpFunc<IEnumerable<FSharpOption<T>>,string>
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public OptionBufferSpecializer specializer;
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal OptionBufferFormatter(OptionBufferSpecializer specializer)
      {
        this.specializer = specializer;
      }

      public override string Invoke(IEnumerable<FSharpOption<T>> buf)
      {
        // Delegates to FormatOptionBuffer with the same type argument and returns its string
        // unchanged.
        return MoveCode.FormatOptionBuffer<T>(buf);
      }
    }

    /// <summary>
    /// Forwarding wrapper that exposes an inner int-to-string function as its own function object.
    /// </summary>
    [Serializable]
    internal sealed class IntToStringFunc : FSharpFunc<int,string>
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<int,string> inner;
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal IntToStringFunc(FSharpFunc<int,string> inner)
      {
        this.inner = inner;
      }

      public override string Invoke(int value)
      {
        return this.inner.Invoke(value);
      }
    }

    /// <summary>
    /// Two-argument formatter in curried form: given a value of T, it returns a function from int
    /// to string.
    /// </summary>
    [Serializable]
    internal sealed class ValueToIntStringFunc<T> : FSharpFunc<T,FSharpFunc<int,string>>
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<T,FSharpFunc<int,string>> mapper;
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ValueToIntStringFunc(FSharpFunc<T,FSharpFunc<int,string>> mapper)
      {
        this.mapper = mapper;
      }

      /// <summary>
      /// Applies the value to the mapper, then wraps the partial result in IntToStringFunc so the
      /// int argument can be supplied later.
      /// </summary>
      public override FSharpFunc<int,string> Invoke(T value)
      {
        FSharpFunc<int,string> next;
        FSharpFunc<T,FSharpFunc<int,string>> current = mapper;
        next = current.Invoke(value);
        return new MoveCode.IntToStringFunc(next);
      }
    }

    /// <summary>
    /// Type function like OptionBufferSpecializer, but it produces formatters for pairs of an
    /// optional T and an optional int.
    /// </summary>
    [Serializable]
    internal sealed class TupleBufferSpecializer : FSharpTypeFunc
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal TupleBufferSpecializer()
      {
      }

      [global::System.Diagnostics.DebuggerNonUserCode]
      public override object Specialize<T>()
      {
        // A new formatter is made per specialization, linked back to this specializer.
        return new MoveCode.TupleBufferFormatter2<T>(this);
      }

      internal static readonly TupleBufferSpecializer Instance;
      static TupleBufferSpecializer()
      {
        MoveCode.TupleBufferSpecializer.Instance = new TupleBufferSpecializer();
      }
    }

    /// <summary>
    /// Turns a sequence of pairs of an optional T and an optional int into a string by calling
    /// FormatTupleBuffer for T.
    /// </summary>
    [Serializable]
    internal sealed class TupleBufferFormatter2<T> : FSharpFunc<IEnumerable<Tuple<FSharpOption<T>,FSharpOption<int>>>,string>
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public TupleBufferSpecializer specializer;
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal TupleBufferFormatter2(TupleBufferSpecializer specializer)
      {
        this.specializer = specializer;
      }

      public override string Invoke(IEnumerable<Tuple<FSharpOption<T>,FSharpOption<int>>> buf)
      {
        return MoveCode.FormatTupleBuffer<T>(buf);
      }
    }

    /// <summary>
    /// Forwarding wrapper around an int-to-Unit function.
    /// </summary>
    [Serializable]
    internal sealed class IntToUnitFunc : FSharpFunc<int,Unit>
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<int,Unit> mapper;
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal IntToUnitFunc(FSharpFunc<int,Unit> mapper)
      {
        this.mapper = mapper;
      }

      public override Unit Invoke(int value)
      {
        return this.mapper.Invoke(value);
      }
    }

    [Serializable]
    internal sealed partial class IntPairToUnitFunc : FSharpFunc<int,FSharpFunc<int,Unit>>
    {
      /// <summary>
      /// Curried function of two ints that returns Unit; the wrapped function takes the first int
      /// and yields the function for the second.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<int,FSharpFunc<int,Unit>> mapper;
    }
  }
}
