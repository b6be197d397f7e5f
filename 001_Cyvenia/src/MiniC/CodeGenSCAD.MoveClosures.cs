/*
 * Holds function objects for the SCAD code generator. BufferFilter is a string predicate over
 * buffer names: it keeps a buffer that is already the first input at its move's target, and
 * otherwise asks AddBufferMove to emit a move. Four wrapper closures turn a curried four-argument
 * function into a chain of one-argument calls, each call returning the next wrapper.
 * ThreadOrderComparer orders node numbers by their thread.
 */
namespace Cyvenia.MiniC {

  using System;
  using Microsoft.FSharp.Core;
  using Microsoft.FSharp.Collections;
  using Microsoft.FSharp.Control;
  using Microsoft.FSharp.Quotations;
  using static DataflowProcessNetworks;

  public static partial class CodeGenSCAD {
    internal sealed partial class BufferFilter : FSharpFunc<string,bool> {
      /// <summary>
      /// Stores its arguments unchanged. The FSharpRef arguments are cells shared with the code
      /// that builds the filter, so each Invoke reads their contents as they are at call time, not
      /// as they were at construction.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal BufferFilter(bool beQuiet, bool constMode, FSharpMap<string,int> varMap, DataflowProcessNetwork dpn, FSharpRef<FSharpList<MoveCode.MoveEdge>> moveProg, FSharpRef<MoveCode.ProcessorState<string>> ps, FSharpRef<FSharpMap<string,MoveCode.MoveEdge>> buf2moveCode, FSharpRef<FSharpMap<string,int>> buf2const, FSharpList<string>[] streamInL, FSharpList<string>[] streamInR, FSharpList<string>[] streamOutL, FSharpList<string>[] streamOutR, FSharpRef<FSharpList<string>> streamLdAdr, FSharpRef<FSharpList<string>> streamLdVal, FSharpRef<FSharpList<string>> streamLdOut) {
        this.beQuiet = beQuiet;
        this.constMode = constMode;
        this.varMap = varMap;
        this.DataflowNetwork = dpn;
        this.moveProg = moveProg;
        this.ProcessorState = ps;
        this.buf2moveCode = buf2moveCode;
        this.buf2const = buf2const;
        this.streamInL = streamInL;
        this.streamInR = streamInR;
        this.streamOutL = streamOutL;
        this.streamOutR = streamOutR;
        this.streamLdAdr = streamLdAdr;
        this.streamLdVal = streamLdVal;
        this.streamLdOut = streamLdOut;
      }
      public override bool Invoke(string tk) {
        // The FSharpMap indexer throws KeyNotFoundException if tk has no move edge, and that
        // exception is not caught here.
        MoveCode.MoveEdge edge = buf2moveCode.contents[tk];
        System.Tuple<FSharpOption<MoveCode.SrcAdr>,FSharpOption<string>>[] sources = Cyvenia.MiniC.CodeGenSCAD.InBufAtTarget(ProcessorState, edge.target);
        bool isSource;
        // Only the first input slot at the edge's target is checked. An empty array or a None name
        // throws, and the catch turns that into "not the source".
        try {
          isSource = string.Equals(tk, OptionModule.GetValue<string>(sources[0].Item2));
        } catch (Exception) {
          isSource = false;
        }
        // True means tk is already the first input at its target, so the caller keeps it and no
        // move is added.
        if (isSource) return true;
        // Follows the edge back to its source. The first output there names the buffer whose own
        // target gives the value to move. Unlike the check above, an empty array or a None here is
        // not caught.
        System.Tuple<FSharpOption<MoveCode.TargetAddress>,FSharpOption<string>>[] targets = Cyvenia.MiniC.CodeGenSCAD.OutBufAtSource(ProcessorState, tk, edge.source);
        string vt_tk = OptionModule.GetValue<string>(targets[0].Item2);
        MoveCode.MoveEdge targetEdge = buf2moveCode.contents[vt_tk];
        string vt_v = OptionModule.GetValue<string>(Cyvenia.MiniC.CodeGenSCAD.PeekTargetValue(streamInL, streamInR, streamLdAdr, streamLdVal, targetEdge.target));
        // The same ref cells are passed on, so any change AddBufferMove makes to the move program
        // or the processor state is seen by the caller. Returning false tells the caller tk was
        // handled by this move.
        Cyvenia.MiniC.CodeGenSCAD.AddBufferMove(beQuiet, constMode, varMap, DataflowNetwork, streamInL, streamInR, streamOutL, streamOutR, moveProg, ProcessorState, buf2moveCode, buf2const, streamLdAdr, streamLdVal, streamLdOut, true, vt_v);
        return false;
      }
    }
    [global::System.Serializable]
    internal sealed class StringFuncClosure : FSharpFunc<string,string> {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<string,string> innerFunc;
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal StringFuncClosure(FSharpFunc<string,string> innerFunc) {
        this.innerFunc = innerFunc;
      }
      /// <summary>
      /// The last link of the chain, which forwards the final string to the wrapped function.
      /// </summary>
      public override string Invoke(string arg40) {
        return innerFunc.Invoke(arg40);
      }
    }
    [global::System.Serializable]
    internal sealed class ProcessFuncClosure : FSharpFunc<DataflowProcess,FSharpFunc<string,string>> {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<DataflowProcess,FSharpFunc<string,string>> processFunc;
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ProcessFuncClosure(FSharpFunc<DataflowProcess,FSharpFunc<string,string>> processFunc) {
        this.processFunc = processFunc;
      }
      /// <summary>
      /// Applies one argument and wraps the partial result, so each call in f idx name proc s
      /// passes through one wrapper.
      /// </summary>
      public override FSharpFunc<string,string> Invoke(DataflowProcess arg30) {
        FSharpFunc<string,string> next = processFunc.Invoke(arg30);
        return new Cyvenia.MiniC.CodeGenSCAD.StringFuncClosure(next);
      }
    }
    [global::System.Serializable]
    internal sealed class NameFuncClosure : FSharpFunc<string,FSharpFunc<DataflowProcess,FSharpFunc<string,string>>> {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<string,FSharpFunc<DataflowProcess,FSharpFunc<string,string>>> nameFunc;
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal NameFuncClosure(FSharpFunc<string,FSharpFunc<DataflowProcess,FSharpFunc<string,string>>> nameFunc) {
        this.nameFunc = nameFunc;
      }
      public override FSharpFunc<DataflowProcess,FSharpFunc<string,string>> Invoke(string arg20) {
        FSharpFunc<DataflowProcess,FSharpFunc<string,string>> next = nameFunc.Invoke(arg20);
        return new Cyvenia.MiniC.CodeGenSCAD.ProcessFuncClosure(next);
      }
    }
    [global::System.Serializable]
    internal sealed class IndexFuncClosure : FSharpFunc<int,FSharpFunc<string,FSharpFunc<DataflowProcess,FSharpFunc<string,string>>>> {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<int,FSharpFunc<string,FSharpFunc<DataflowProcess,FSharpFunc<string,string>>>> indexFunc;
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal IndexFuncClosure(FSharpFunc<int,FSharpFunc<string,FSharpFunc<DataflowProcess,FSharpFunc<string,string>>>> indexFunc) {
        this.indexFunc = indexFunc;
      }
      public override FSharpFunc<string,FSharpFunc<DataflowProcess,FSharpFunc<string,string>>> Invoke(int arg10) {
        FSharpFunc<string,FSharpFunc<DataflowProcess,FSharpFunc<string,string>>> next = indexFunc.Invoke(arg10);
        return new Cyvenia.MiniC.CodeGenSCAD.NameFuncClosure(next);
      }
    }
    [global::System.Serializable]
    internal sealed class ThreadOrderComparer : OptimizedClosures.FSharpFunc<int,int,int> {
      /// <summary>
      /// Maps node numbers to thread numbers. Looking up a node that is missing throws.
      /// </summary>
      public FSharpMap<int,int> threadOf;
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ThreadOrderComparer(FSharpMap<int,int> threadOf) {
        this.threadOf = threadOf;
      }
      /// <summary>
      /// Gives 1 when n1's thread is lower, so sorting puts higher thread numbers first. For
      /// example, with 5→0 and 7→2, Invoke(5,7) returns 1 and 7 sorts before 5. Nodes on the same
      /// thread compare equal.
      /// </summary>
      public override int Invoke(int n1, int n2) {
        int thread1 = threadOf[n1];
        int thread2 = threadOf[n2];
        if (thread1 < thread2) return 1;
        if (thread2 < thread1) return -1;
        return 0;
      }
    }
  }
}
