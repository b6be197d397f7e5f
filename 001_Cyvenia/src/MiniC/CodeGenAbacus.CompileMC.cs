/*
 * Prints readable listings of a compiled MiniC program and drives the compilation of its threads.
 * CompileMC builds the starting address and memory map from the global variables. It then folds a
 * closure over the program's mains, carrying the next free address, the memory map and the growing
 * thread array from each step into the next. WriteCmdProgramsToFile and
 * WriteAbacusProgramsToStream take such results and print them as comment banners, variable lists
 * and per-thread code. The nested closures give empty or per-successor live-variable sets and
 * format values with the invariant culture.
 */
using System;
using System.IO;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace Cyvenia.MiniC
{
  public static partial class CodeGenAbacus
  {
    /// <summary>
    /// Writes one "//    name : type" line for a declaration pair. The type text comes from
    /// invariant-culture formatting when the value is IFormattable, and from ToString otherwise, so
    /// the listing is the same under any current culture.
    /// </summary>
    static internal void WriteVarComment<a>(StreamWriter ostr, Tuple<string,a> tupledArg)
    {
      var t0 = tupledArg.Item1;
      var t1 = tupledArg.Item2;
      var ps = PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<FSharpFunc<string, FSharpFunc<string, Unit>>, TextWriter, Unit, Unit, Tuple<string, string>>("//    %s : %s\n"));
      FSharpFunc<string, FSharpFunc<string, Unit>> printer = new StringToStringConsumerFactory(ps);
      string tyName = null;
      // A null second item fails this type test and reaches the else branch, where it becomes an
      // empty string; a formatter that returns null is also turned into an empty string.
      if (t1 is IFormattable i) {
        tyName = i.ToString(null, System.Globalization.CultureInfo.InvariantCulture);
        if (tyName == null) tyName = "";
      } else {
        var ty = (object)t1;
        tyName = ty?.ToString() ?? "";
      }
      FSharpFunc<string, string>.InvokeFast(printer, t0, tyName);
    }

    /// <summary>
    /// Prints a banner naming the thread, its local declarations as comment lines and then its
    /// temporaries. It then builds the control/data flow graph from the thread's command program
    /// and prints its basic blocks.
    /// </summary>
    static internal void WriteThreadCmdCode(StreamWriter ostr, FSharpTypeFunc printVarDcl, CompiledThread th)
    {
      PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit>("// <><><><><><><><><><><><><><><><><><><><><><><><>\n"));
      PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit>("// Cmd Code for Thread %s\n")).Invoke(th.threadName);
      PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit>("// <><><><><><><><><><><><><><><><><><><><><><><><>\n"));
      PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit>("// -- local variables:  \n"));
      FSharpFunc<string, Unit> fMayVars = new LocalVarPrinter(ostr);
      foreach (var item in th.localDecls)
        WriteVarComment(ostr, item);
      // F# sets iterate in ascending order, so temporaries come out sorted by name rather than in
      // creation order.
      SetModule.Iterate(fMayVars, th.tempVars);
      PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit>("// -- Cmd instructions:  \n"));
      // The graph is rebuilt from commandProgram on every call; nothing is cached between threads.
      Compiler.PrintBasicBlocks(ostr, Compiler.ComputeControlDataFlowGraph(th.commandProgram));
    }

    [CompilationArgumentCounts(new int[] { 1, 1, 3 })]
    static public void WriteCmdProgramsToFile<a, b, c>(string filename, Tuple<string, a>[] glbDcl, b nxtAdr, c memMap, CompiledThread[] cpThrds)
    {
      // The StreamWriter creates or overwrites the file. The Close call at the end flushes its
      // buffered text, so output written before that point may not yet be on disk.
      var file = new StreamWriter(filename);

      PrintfModule.PrintFormatToTextWriter(file, new PrintfFormat<Unit, TextWriter, Unit, Unit>("// <><><><><><><><><><><><><><><><><><><><><><><><><><>\n"));
      PrintfModule.PrintFormatToTextWriter(file, new PrintfFormat<Unit, TextWriter, Unit, Unit>("// global/shared variables: \n"));
      PrintfModule.PrintFormatToTextWriter(file, new PrintfFormat<Unit, TextWriter, Unit, Unit>("// <><><><><><><><><><><><><><><><><><><><><><><><><><>\n"));
      FSharpTypeFunc fPrintVarDcl = new TupleWriterFactory(file);
      // Global declarations are listed once, before any thread. Threads follow in array order,
      // each with its own banner.
      foreach (var item in glbDcl) WriteVarComment(file, item);
      foreach (var th in cpThrds) WriteThreadCmdCode(file, fPrintVarDcl, th);

      PrintfModule.PrintFormatToTextWriter(file, new PrintfFormat<Unit, TextWriter, Unit, Unit>("// <><><><><><><><><><><><><><><><><><><><><><><><>\n"));
      file.Close();
    }

    /// <summary>
    /// Prints one thread's register allocation and then its assembler program. The program is
    /// indented with four spaces and annotated from the thread's commentMap.
    /// </summary>
    static internal void WriteThreadListing(TextWriter ostr, CompiledThread th)
    {
      PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit>("// <><><><><><><><><><><><><><><><><><><><><><><><><><><><><><><><><><><><><><>\n"));
      PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit>("// Register Allocation for Thread %s\n")).Invoke(th.threadName);
      PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit>("// <><><><><><><><><><><><><><><><><><><><><><><><><><><><><><><><><><><><><><>\n"));
      FSharpFunc<string, FSharpFunc<int, Unit>> printVarAlloc = new LabelAddressPrinter(ostr);
      // Map iteration follows ascending key order, so variables are listed alphabetically, each
      // with its allocated number.
      MapModule.Iterate(printVarAlloc, th.registerMap);
      PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit>("// <><><><><><><><><><><><><><><><><><><><><><><><><><><><><><><><><><><><><><>\n"));
      PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit>("// Assembler Instructions for Thread %s\n")).Invoke(th.threadName);
      PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit>("// <><><><><><><><><><><><><><><><><><><><><><><><><><><><><><><><><><><><><><>\n"));
      IO.PrintAbacusProgram("    ", ostr, th.abacusProgram, th.commentMap);
    }

    [CompilationArgumentCounts(new int[] { 1, 3 })]
    static public void WriteAbacusProgramsToStream(TextWriter ostr, int nxtAdr, FSharpMap<string, int> memMap, CompiledThread[] cpThrds)
    {
      PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit>("// <><><><><><><><><><><><><><><><><><><><><><><><><><><><><><><><><><><><><><>\n"));
      PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit>("// Memory Mapping of Global and Other Variables:       \n"));
      PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit>("// <><><><><><><><><><><><><><><><><><><><><><><><><><><><><><><><><><><><><><>\n"));
      FSharpFunc<string, FSharpFunc<int, Unit>> printMemMap = new GlobalMemMapWriter(ostr);
      MapModule.Iterate(printMemMap, memMap);
      // nxtAdr is the next free address, so the last used one is one less: nxtAdr 12 prints
      // Mem[0011]. The checked subtraction throws OverflowException only for int.MinValue.
      PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<FSharpFunc<int, Unit>, TextWriter, Unit, Unit>("//    Mem[%04d] : last allocated address\n")).Invoke(checked(nxtAdr - 1));
      PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit>("// <><><><><><><><><><><><><><><><><><><><><><><><><><><><><><><><><><><><><><>\n"));
      // Memory size counts two bytes per address: nxtAdr 12 gives MemSize 24. The checked multiply
      // throws OverflowException once nxtAdr exceeds int.MaxValue / 2.
      var mSize = checked(2 * nxtAdr);
      PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<FSharpFunc<int, Unit>, TextWriter, Unit, Unit>("#const MemSize  %6d  // size of physical main memory in bytes\n")).Invoke(mSize);
      // These three cache constants are fixed text, not derived from the program.
      PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit>("#const CacheSize     0  // size of data cache in bytes\n"));
      PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit>("#const BlockSize     2  // number of bytes in a block\n"));
      PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit>("#const SetAssoc      1  // number of blocks in a set\n"));
      foreach (var th in cpThrds) WriteThreadListing(ostr, th);
      PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit>("// <><><><><><><><><><><><><><><><><><><><><><><><><><><><><><><><><><><><><><>\n"));
    }

    /// <summary>
    /// The optional writer, the four print flags and cgi go unchanged into the per-thread closure,
    /// along with the globals and functions. Returns the final next free address, the final memory
    /// map and the compiled threads.
    /// </summary>
    [CompilationArgumentCounts(new int[] { 1, 4, 1, 1 })]
    static public Tuple<int, FSharpMap<string, int>, CompiledThread[]> CompileMC<a>(FSharpOption<a> ostr, bool prnOptions_0, bool prnOptions_1, bool prnOptions_2, bool prnOptions_3, bool cgi, Types.MiniCProgram mcp) where a : TextWriter
    {
      var t0 = mcp.GlobalVars;
      // Item1 is the first free address after the globals, and Item2 maps each global name to its
      // address.
      var t1 = MkMemMaps(t0);
      var initNxt = t1.Item1;
      var initMem = t1.Item2;
      var funs = mcp.Functions;
      FSharpFunc<Tuple<int, FSharpMap<string, int>, CompiledThread[]>, FSharpFunc<Tuple<string, Types.Statement>, Tuple<int, FSharpMap<string, int>, CompiledThread[]>>> f =
        new ThreadResultClosure<a>(ostr, prnOptions_0, prnOptions_1, prnOptions_2, prnOptions_3, cgi, t0, funs);
        // Threads are compiled in the order of mcp.Mains. Each step takes the next free address and
        // memory map left by the step before, so threads share global addresses and never get
        // overlapping ones.
        var t = ArrayModule.Fold<Tuple<string, Types.Statement>, Tuple<int, FSharpMap<string, int>, CompiledThread[]>> (f,
          new Tuple<int, FSharpMap<string, int>, CompiledThread[]>(initNxt, initMem, new CompiledThread[] { }),
        mcp.Mains);
      // Copies the fold's result into a fresh tuple holding the same three values.
      return new Tuple<int, FSharpMap<string, int>, CompiledThread[]>(t.Item1, t.Item2, t.Item3);
    }

    /// <summary>
    /// A two-argument closure that ignores both its label and its command and always returns an
    /// empty set. Instance lets callers reuse a single object.
    /// </summary>
    [Serializable]
    internal sealed class EmptyMayVarsFunc : OptimizedClosures.FSharpFunc<int, Types.CmdType, FSharpSet<string>>
    {
      internal EmptyMayVarsFunc()
      {
      }

      public override FSharpSet<string> Invoke(int l, Types.CmdType c)
      {
        return SetModule.Empty<string>();
      }

      internal static readonly EmptyMayVarsFunc Instance = new EmptyMayVarsFunc();
    }

    /// <summary>
    /// Same shape as EmptyMayVarsFunc: it returns an empty set for any label and command, and is
    /// shared through Instance.
    /// </summary>
    [Serializable]
    internal sealed class EmptyMustVarsFunc : OptimizedClosures.FSharpFunc<int, Types.CmdType, FSharpSet<string>>
    {
      internal EmptyMustVarsFunc()
      {
      }

      public override FSharpSet<string> Invoke(int l, Types.CmdType c)
      {
        return SetModule.Empty<string>();
      }

      internal static readonly EmptyMustVarsFunc Instance = new EmptyMustVarsFunc();
    }

    /// <summary>
    /// Bound to one command line, it gives the variables live on the edge to a successor. These are
    /// the may-live set at that successor minus what the command writes.
    /// </summary>
    [Serializable]
    internal sealed class MayLiveVarsFunc : FSharpFunc<int, FSharpSet<string>>
    {
      public FSharpMap<int, Types.CmdType> cmdp;
      /// <summary>
      /// Held as a ref cell, so each Invoke reads the map's contents at call time, including
      /// updates made after this closure was built.
      /// </summary>
      public FSharpRef<FSharpMap<int, FSharpSet<string>>> mayVarMap;
      public int line;

      internal MayLiveVarsFunc(FSharpMap<int, Types.CmdType> cmdp, FSharpRef<FSharpMap<int, FSharpSet<string>>> mayVarMap, int line)
      {
        this.cmdp = cmdp;
        this.mayVarMap = mayVarMap;
        this.line = line;
      }

      /// <summary>
      /// Example: successor's set {x, y} and a command writing x give {y}. MapModule.Find throws
      /// KeyNotFoundException if line is not in cmdp.
      /// </summary>
      public override FSharpSet<string> Invoke(int successor)
      {
        var vars = MayVarsAt(mayVarMap, successor);
        var written = Types.WrittenByCmd(MapModule.Find(line, cmdp));
        return vars - written;
      }
    }

    /// <summary>
    /// Must-live counterpart of MayLiveVarsFunc. It reads mstVarMap through MustVarsAt and removes
    /// the variables written by the command at line.
    /// </summary>
    [Serializable]
    internal sealed class MustLiveVarsFunc : FSharpFunc<int, FSharpSet<string>>
    {
      public FSharpMap<int, Types.CmdType> cmdp;
      public FSharpRef<FSharpMap<int, FSharpSet<string>>> mstVarMap;
      public int line;

      internal MustLiveVarsFunc(FSharpMap<int, Types.CmdType> cmdp, FSharpRef<FSharpMap<int, FSharpSet<string>>> mstVarMap, int line)
      {
        this.cmdp = cmdp;
        this.mstVarMap = mstVarMap;
        this.line = line;
      }

      /// <summary>
      /// Set difference again: successor's must set {a, b} with a command writing b gives {a}.
      /// </summary>
      public override FSharpSet<string> Invoke(int successor)
      {
        var vars = MustVarsAt(mstVarMap, successor);
        var written = Types.WrittenByCmd(MapModule.Find(line, cmdp));
        return vars - written;
      }
    }

    [Serializable]
    internal sealed partial class InvariantFormatter<b> : FSharpFunc<b, string>
    {
      internal InvariantFormatter()
      {
      }

      /// <summary>
      /// Formats IFormattable values with the invariant culture, others with ToString, and null as
      /// an empty string. This matches the rule WriteVarComment applies inline.
      /// </summary>
      public override string Invoke(b x)
      {
        object o = x;
        return o is IFormattable f ? f.ToString(null, System.Globalization.CultureInfo.InvariantCulture) : (o == null ? "" : o.ToString());
      }
    }
  }
}
