/*
 * Formats memory-map and label entries as comment lines on a TextWriter, and carries compilation
 * state through a sequence of named thread bodies. Each printing closure builds a printf formatter
 * on its writer and then applies its arguments. The forwarder and curry classes wrap the curried
 * formatter so that two arguments can be applied in one InvokeFast call. ThreadResultClosure takes
 * the accumulated (next address, memory map, compiled threads) tuple and returns a
 * ThreadCompilationClosure that captures it. That closure, given a (name, statement) pair, calls
 * CompileThread with the shared settings and returns the next state tuple.
 */
namespace Cyvenia.MiniC;

using System;
using System.IO;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

public static partial class CodeGenAbacus {

  internal sealed partial class LocalVarPrinter : FSharpFunc<string, Unit> {
    /// <summary>
    /// Writes one line per variable name, for example "//    x : word" for "x"; the trailing
    /// newline in the format keeps each name on its own line.
    /// </summary>
    public override Unit Invoke(string vn) {
      return PrintfModule.PrintFormatToTextWriter<FSharpFunc<string, Unit>>(
        ostr,
        new PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit, string>("//    %s : word \n")).Invoke(vn);
    }
  }

  [Serializable]
  internal sealed class StringActionForwarder : FSharpFunc<string, Unit> {
    /// <summary>
    /// The wrapped function; Invoke passes its argument to it unchanged and returns its result.
    /// </summary>
    public FSharpFunc<string, Unit> Inner;
    internal StringActionForwarder(FSharpFunc<string, Unit> inner) {
      this.Inner = inner;
    }
    public override Unit Invoke(string arg) {
      return Inner.Invoke(arg);
    }
  }

  [Serializable]
  internal sealed class AddressCurryClosure : FSharpFunc<int, FSharpFunc<string, Unit>> {
    public FSharpFunc<int, FSharpFunc<string, Unit>> Inner;
    internal AddressCurryClosure(FSharpFunc<int, FSharpFunc<string, Unit>> inner) {
      this.Inner = inner;
    }
    public override FSharpFunc<string, Unit> Invoke(int arg) {
      // Applies the address first, then wraps the string-taking remainder so the outer call can
      // supply the name as the second argument.
      return new StringActionForwarder(Inner.Invoke(arg));
    }
  }

  [Serializable]
  internal sealed class GlobalMemMapWriter : OptimizedClosures.FSharpFunc<string, int, Unit> {
    /// <summary>
    /// The writer that every call of Invoke prints to.
    /// </summary>
    public TextWriter ostr;
    internal GlobalMemMapWriter(TextWriter ostr) {
      this.ostr = ostr;
    }
    /// <summary>
    /// Produces a line such as "//    Mem[0005] : x" for adr 5 and vn "x". The %04d format pads to
    /// at least four digits, so 12345 prints all five.
    /// </summary>
    public override Unit Invoke(string vn, int adr) {
      FSharpFunc<int, FSharpFunc<string, Unit>> print =
        PrintfModule.PrintFormatToTextWriter<FSharpFunc<int, FSharpFunc<string, Unit>>>(
          ostr,
          new PrintfFormat<FSharpFunc<int, FSharpFunc<string, Unit>>, TextWriter, Unit, Unit, Tuple<int, string>>("//    Mem[%04d] : %s\n"));
      // The format takes the address before the name, so adr and vn are passed here in the reverse
      // of Invoke's parameter order.
      return FSharpFunc<int, string>.InvokeFast<Unit>(new AddressCurryClosure(print), adr, vn);
    }
  }

  [Serializable]
  internal sealed class IntActionForwarder : FSharpFunc<int, Unit> {
    public FSharpFunc<int, Unit> Inner;
    internal IntActionForwarder(FSharpFunc<int, Unit> inner) {
      this.Inner = inner;
    }
    public override Unit Invoke(int arg) {
      return Inner.Invoke(arg);
    }
  }

  [Serializable]
  internal sealed class StringToIntActionClosure : FSharpFunc<string, FSharpFunc<int, Unit>> {
    public FSharpFunc<string, FSharpFunc<int, Unit>> Inner;
    internal StringToIntActionClosure(FSharpFunc<string, FSharpFunc<int, Unit>> inner) {
      this.Inner = inner;
    }
    public override FSharpFunc<int, Unit> Invoke(string arg) {
      // Applies the string first and wraps the int-taking remainder, mirroring AddressCurryClosure
      // with the argument types swapped.
      return new IntActionForwarder(Inner.Invoke(arg));
    }
  }

  [Serializable]
  internal sealed class LabelAddressPrinter : OptimizedClosures.FSharpFunc<string, int, Unit> {
    public TextWriter ostr;
    internal LabelAddressPrinter(TextWriter ostr) {
      this.ostr = ostr;
    }
    /// <summary>
    /// Produces a line such as "//    main -&gt; $3" for vn "main" and idx 3. The format's argument
    /// order matches the parameters here, unlike GlobalMemMapWriter.
    /// </summary>
    public override Unit Invoke(string vn, int idx) {
      FSharpFunc<string, FSharpFunc<int, Unit>> print =
        PrintfModule.PrintFormatToTextWriter<FSharpFunc<string, FSharpFunc<int, Unit>>>(
          ostr,
          new PrintfFormat<FSharpFunc<string, FSharpFunc<int, Unit>>, TextWriter, Unit, Unit, Tuple<string, int>>("//    %s -> $%d\n"));
      return FSharpFunc<string, int>.InvokeFast<Unit>(new StringToIntActionClosure(print), vn, idx);
    }
  }

  // compiles one named thread, continuing from the given address, memory map and threads
  [Serializable]
  internal sealed class ThreadCompilationClosure<TWriter>
    : FSharpFunc<Tuple<string, Types.Statement>, Tuple<int, FSharpMap<string, int>, CompiledThread[]>>
    where TWriter : TextWriter {
    /// <summary>
    /// Optional writer that is passed unchanged to CompileThread.
    /// </summary>
    public FSharpOption<TWriter> ostr;
    public bool PrintOption0;
    public bool PrintOption1;
    public bool PrintOption2;
    public bool PrintOption3;
    public bool UseCgi;
    public Tuple<string, Types.TypeC>[] GlobalDecls;
    public Types.MiniCFunction[] funcArr;
    /// <summary>
    /// State carried in from the previous step: the next address, the memory map and the threads
    /// compiled so far. ThreadResultClosure fills these fields for each step.
    /// </summary>
    public int NextAddress;
    public FSharpMap<string, int> oldMemMap;
    public CompiledThread[] Threads;

    internal ThreadCompilationClosure(FSharpOption<TWriter> ostr, bool printOption0, bool printOption1, bool printOption2, bool printOption3,
                                      bool useCgi, Tuple<string, Types.TypeC>[] globalDecls, Types.MiniCFunction[] funcArr,
                                      int nextAddress, FSharpMap<string, int> oldMemMap, CompiledThread[] threads) {
      this.ostr = ostr;
      this.PrintOption0 = printOption0;
      this.PrintOption1 = printOption1;
      this.PrintOption2 = printOption2;
      this.PrintOption3 = printOption3;
      this.UseCgi = useCgi;
      this.GlobalDecls = globalDecls;
      this.funcArr = funcArr;
      this.NextAddress = nextAddress;
      this.oldMemMap = oldMemMap;
      this.Threads = threads;
    }

    /// <summary>
    /// Unpacks the pair and compiles one thread against the captured state. The returned tuple has
    /// the same shape as the state, so the caller can feed it into the next step.
    /// </summary>
    public override Tuple<int, FSharpMap<string, int>, CompiledThread[]> Invoke(Tuple<string, Types.Statement> tupledArg) {
      string threadName = tupledArg.Item1;
      Types.Statement body = tupledArg.Item2;
      return CompileThread<TWriter>(ostr, PrintOption0, PrintOption1, PrintOption2, PrintOption3, UseCgi, GlobalDecls, funcArr,
                                    NextAddress, oldMemMap, Threads, threadName, body);
    }
  }

  // folding step over the threads: takes the accumulated state and yields the thread compiler
  [Serializable]
  internal sealed class ThreadResultClosure<TWriter>
    : FSharpFunc<Tuple<int, FSharpMap<string, int>, CompiledThread[]>,
                 FSharpFunc<Tuple<string, Types.Statement>, Tuple<int, FSharpMap<string, int>, CompiledThread[]>>>
    where TWriter : TextWriter {
    /// <summary>
    /// Settings that do not change between steps; each ThreadCompilationClosure this creates
    /// receives the same values.
    /// </summary>
    public FSharpOption<TWriter> ostr;
    public bool PrintOption0;
    public bool PrintOption1;
    public bool PrintOption2;
    public bool PrintOption3;
    public bool UseCgi;
    public Tuple<string, Types.TypeC>[] GlobalDecls;
    public Types.MiniCFunction[] funcArr;

    internal ThreadResultClosure(FSharpOption<TWriter> ostr, bool printOption0, bool printOption1, bool printOption2, bool printOption3,
                                 bool useCgi, Tuple<string, Types.TypeC>[] globalDecls, Types.MiniCFunction[] funcArr) {
      this.ostr = ostr;
      this.PrintOption0 = printOption0;
      this.PrintOption1 = printOption1;
      this.PrintOption2 = printOption2;
      this.PrintOption3 = printOption3;
      this.UseCgi = useCgi;
      this.GlobalDecls = globalDecls;
      this.funcArr = funcArr;
    }

    /// <summary>
    /// Splits the accumulated state and captures it in a fresh ThreadCompilationClosure, so each
    /// step starts from the previous step's result.
    /// </summary>
    public override FSharpFunc<Tuple<string, Types.Statement>, Tuple<int, FSharpMap<string, int>, CompiledThread[]>> Invoke(
        Tuple<int, FSharpMap<string, int>, CompiledThread[]> tupledArg) {
      int nextAddress = tupledArg.Item1;
      FSharpMap<string, int> memMap = tupledArg.Item2;
      CompiledThread[] threads = tupledArg.Item3;
      return new ThreadCompilationClosure<TWriter>(ostr, PrintOption0, PrintOption1, PrintOption2, PrintOption3, UseCgi, GlobalDecls, funcArr,
                                                   nextAddress, memMap, threads);
    }
  }
}
