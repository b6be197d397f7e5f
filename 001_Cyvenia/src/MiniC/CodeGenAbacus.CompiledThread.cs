/*
 * Defines the immutable record that holds one compiled thread, together with the small function
 * objects used alongside it. The record keeps a name, local declarations, a set of temporary
 * names, two string-to-int maps, an int counter and three int-keyed maps for commands, abacus
 * instructions and comment text. Its equality, hashing and ordering are all delegated to the
 * helpers CompareThreads, CompareThreadsWith, ThreadHashCode, ThreadsEqual and ThreadsEqualWith on
 * CodeGenAbacus. The other classes are F# function values: a fold step that adds pairs to a map,
 * curried pass-through wrappers for printf-style sinks, writers that hand basic blocks to the
 * graph exporters, a live-set intersector, a culture-invariant element formatter and a per-line
 * printer of variable sets.
 */
#pragma warning disable 1182

using System;
using System.Runtime.CompilerServices;
using System.Diagnostics;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;


namespace Cyvenia {
  namespace MiniC {
    public static partial class CodeGenAbacus {
      /// <summary>
      /// Every field is set once in the constructor and exposed only through getters, so an
      /// instance never changes after it is built. Any updated thread state has to be a new
      /// instance.
      /// </summary>
      [Serializable]
      [CompilationMapping(SourceConstructFlags.RecordType)]
      public sealed class CompiledThread : IEquatable<CodeGenAbacus.CompiledThread>, IStructuralEquatable, IComparable<CodeGenAbacus.CompiledThread>, IComparable, IStructuralComparable {
        /// <summary>
        /// The backing fields are hidden from the debugger, so a watch window lists the nine public
        /// properties instead of each value twice.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string threadName;
        /// <summary>
        /// This is the only member that is not an immutable F# collection. The array reference
        /// passed to the constructor is stored and returned as is, so a caller that writes into it
        /// changes what every holder of this record sees.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Tuple<string, Types.TypeC>[] localDecls;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpSet<string> tempVars;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpMap<string, int> memoryMap;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpMap<string, int> registerMap;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int nextAddress;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpMap<int, Types.CmdType> commandProgram;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpMap<int, Types.AbacusInstr> abacusProgram;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpMap<int, string> commentMap;
        /// <summary>
        /// The index in each CompilationMapping attribute, 0 through 8, fixes the field order that
        /// F# reflection and the %+A printer use. It matches the order of the constructor
        /// parameters.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public string name {
          [DebuggerNonUserCode]
get {
            return this.threadName;
          }
        }
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public Tuple<string, Types.TypeC>[] locDecls {
          [DebuggerNonUserCode]
get {
            return this.localDecls;
          }
        }
        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public FSharpSet<string> tmpVars {
          [DebuggerNonUserCode]
get {
            return this.tempVars;
          }
        }
        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public FSharpMap<string, int> memMap {
          [DebuggerNonUserCode]
get {
            return this.memoryMap;
          }
        }
        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public FSharpMap<string, int> regMap {
          [DebuggerNonUserCode]
get {
            return this.registerMap;
          }
        }
        [CompilationMapping(SourceConstructFlags.Field, 5)]
        public int NextAddress {
          [DebuggerNonUserCode]
get {
            return this.nextAddress;
          }
        }
        [CompilationMapping(SourceConstructFlags.Field, 6)]
        public FSharpMap<int, Types.CmdType> cmdProg {
          [DebuggerNonUserCode]
get {
            return this.commandProgram;
          }
        }
        [CompilationMapping(SourceConstructFlags.Field, 7)]
        public FSharpMap<int, Types.AbacusInstr> abcProg {
          [DebuggerNonUserCode]
get {
            return this.abacusProgram;
          }
        }
        [CompilationMapping(SourceConstructFlags.Field, 8)]
        public FSharpMap<int, string> comments {
          [DebuggerNonUserCode]
get {
            return this.commentMap;
          }
        }
        /// <summary>
        /// The DynamicDependency attribute keeps all fields and properties of this type when the
        /// assembly is trimmed, so reflection-based printing and comparison still find them. The
        /// arguments are stored by reference with no checks, so null is accepted for any of them.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CodeGenAbacus.CompiledThread))]
        public CompiledThread(string name, Tuple<string, Types.TypeC>[] locDecls, FSharpSet<string> tmpVars, FSharpMap<string, int> memMap, FSharpMap<string, int> regMap, int nxtAdr, FSharpMap<int, Types.CmdType> cmdProg, FSharpMap<int, Types.AbacusInstr> abcProg, FSharpMap<int, string> comments) {
          this.threadName = name;
          this.localDecls = locDecls;
          this.tempVars = tmpVars;
          this.memoryMap = memMap;
          this.registerMap = regMap;
          this.nextAddress = nxtAdr;
          this.commandProgram = cmdProg;
          this.abacusProgram = abcProg;
          this.commentMap = comments;
        }
        /// <summary>
        /// Formats with the F# "%+A" structured printer, which writes the record field by field
        /// with every nested map and set expanded. Output can be long for a large program.
        /// </summary>
        public override string ToString() {
          return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<CodeGenAbacus.CompiledThread, string>>(new PrintfFormat<FSharpFunc<CodeGenAbacus.CompiledThread, string>, Unit, string, string, CodeGenAbacus.CompiledThread>("%+A")).Invoke(this);
        }
        /// <summary>
        /// Ordering comes entirely from CompareThreads. The negative and zero results in the else
        /// branch apply only when the receiver is null.
        /// </summary>
        public int CompareTo(CodeGenAbacus.CompiledThread obj) {
          if (this != null) {
            return Cyvenia.MiniC.CodeGenAbacus.CompareThreads(this, obj, null);
          } else {
            if (obj != null) {
              return -1;
            } else {
              return 0;
            }
          }
        }
        /// <summary>
        /// This uses a direct cast, so a non-null argument of another type throws
        /// InvalidCastException rather than being ordered. A null argument reaches the typed
        /// overload as null.
        /// </summary>
        public int CompareTo(object obj) {
          CodeGenAbacus.CompiledThread cmpTarget = (CodeGenAbacus.CompiledThread) obj;
          return this.CompareTo(cmpTarget);
        }
        /// <summary>
        /// Both the raw object and the cast value are passed on to CompareThreadsWith, together
        /// with the caller's comparer. As in the untyped overload, an argument of another type
        /// throws at the cast.
        /// </summary>
        public int CompareTo(object obj, IComparer comp) {
          CodeGenAbacus.CompiledThread cmpTarget = (CodeGenAbacus.CompiledThread) obj;
          if (this != null) {
            return Cyvenia.MiniC.CodeGenAbacus.CompareThreadsWith(comp, this, obj, cmpTarget, null);
          } else {
            if (cmpTarget != null) {
              return -1;
            } else {
              return 0;
            }
          }
        }
        /// <summary>
        /// The supplied comparer is passed to ThreadHashCode, so the hash of the nested maps and
        /// sets follows that comparer's rules.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp) {
          if (this != null) {
            return Cyvenia.MiniC.CodeGenAbacus.ThreadHashCode(comp, this, null);
          } else {
            return 0;
          }
        }
        /// <summary>
        /// Hashes with the F# generic equality comparer, so the parameterless hash goes through the
        /// same ThreadHashCode path as the comparer overload.
        /// </summary>
        public sealed override int GetHashCode() {
          return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }
        /// <summary>
        /// A null argument returns false here without calling ThreadsEqualWith. Only a non-null
        /// pair reaches the structural comparison.
        /// </summary>
        public bool Equals(CodeGenAbacus.CompiledThread obj, IEqualityComparer comp) {
          if (this != null) {
            if (obj != null) {
              return Cyvenia.MiniC.CodeGenAbacus.ThreadsEqualWith(this, obj, comp, null);
            } else {
              return false;
            }
          } else {
            return obj == null;
          }
        }
        /// <summary>
        /// Unlike the comparer overload, this one passes a null argument on to ThreadsEqual.
        /// </summary>
        public bool Equals(CodeGenAbacus.CompiledThread obj) {
          if (this != null) {
            return Cyvenia.MiniC.CodeGenAbacus.ThreadsEqual(this, obj, null);
          } else {
            return obj == null;
          }
        }
        /// <summary>
        /// The `as` cast turns null and objects of other types into false, so this method never
        /// throws on a foreign argument.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp) {
          CodeGenAbacus.CompiledThread cmpTarget = obj as CodeGenAbacus.CompiledThread;
          if (object.ReferenceEquals(cmpTarget, null)) {
            return false;
          } else {
            return this.Equals(cmpTarget, comp);
          }
        }
        /// <summary>
        /// Same filtering as the comparer overload: null or another type gives false, and anything
        /// else uses the typed Equals.
        /// </summary>
        public sealed override bool Equals(object obj) {
          CodeGenAbacus.CompiledThread cmpTarget = obj as CodeGenAbacus.CompiledThread;
          if (object.ReferenceEquals(cmpTarget, null)) {
            return false;
          } else {
            return this.Equals(cmpTarget);
          }
        }
      }
      /// <summary>
      /// A two-argument fold step (map, pair) -&gt; map. FSharpMap.Add replaces the value of an
      /// existing key, so when folding a list with duplicate keys the last pair wins: folding
      /// [(1,"a"); (1,"b")] into an empty map gives {1 -&gt; "b"}.
      /// </summary>
      [Serializable]
      internal sealed class MapAddFolder<TKey, TValue> : OptimizedClosures.FSharpFunc<FSharpMap<TKey, TValue>, Tuple<TKey, TValue>, FSharpMap<TKey, TValue>> {
        [DebuggerNonUserCode]
        internal MapAddFolder() {
        }
        /// <summary>
        /// The input map is not modified. Add returns a new map, and that becomes the accumulator
        /// for the next pair.
        /// </summary>
        public override FSharpMap<TKey, TValue> Invoke(FSharpMap<TKey, TValue> oldMap, Tuple<TKey, TValue> tupledArg) {
          TKey                  key = tupledArg.Item1;
          TValue                  value = tupledArg.Item2;
          return oldMap.Add(key, value);
        }
        /// <summary>
        /// The class holds no state, so one shared instance per key/value type pair serves every
        /// fold.
        /// </summary>
        internal static readonly CodeGenAbacus.MapAddFolder<TKey, TValue> Instance = new CodeGenAbacus.MapAddFolder<TKey, TValue>();
      }
      /// <summary>
      /// Last link of a curried int -&gt; int -&gt; string chain. It only forwards the string to
      /// the function produced by the earlier two arguments.
      /// </summary>
      [Serializable]
      internal sealed class StringConsumerWrapper : FSharpFunc<string, Unit> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<string, Unit> Inner;
        [DebuggerNonUserCode]
        internal StringConsumerWrapper(FSharpFunc<string, Unit> inner) {
          this.Inner = inner;
        }
        public override Unit Invoke(string arg40) {
          return this.Inner.Invoke(arg40);
        }
      }
      /// <summary>
      /// Applies the inner function to the first int and wraps the partial result. The string stage
      /// is then still a separate object that can be invoked later.
      /// </summary>
      [Serializable]
      internal sealed class IntToStringConsumer : FSharpFunc<int, FSharpFunc<string, Unit>> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<int, FSharpFunc<string, Unit>> Inner;
        [DebuggerNonUserCode]
        internal IntToStringConsumer(FSharpFunc<int, FSharpFunc<string, Unit>> inner) {
          this.Inner = inner;
        }
        public override FSharpFunc<string, Unit> Invoke(int arg30) {
          FSharpFunc<string, Unit> next = this.Inner.Invoke(arg30);
          return new CodeGenAbacus.StringConsumerWrapper(next);
        }
      }
      /// <summary>
      /// Entry point of the chain. Invoke(a), then Invoke(b), then Invoke(s) reaches the inner
      /// function with a, b and s in that order, one argument per object.
      /// </summary>
      [Serializable]
      internal sealed class IntIntToStringConsumer : FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>> Inner;
        [DebuggerNonUserCode]
        internal IntIntToStringConsumer(FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>> inner) {
          this.Inner = inner;
        }
        public override FSharpFunc<int, FSharpFunc<string, Unit>> Invoke(int arg20) {
          FSharpFunc<int, FSharpFunc<string, Unit>> next = this.Inner.Invoke(arg20);
          return new CodeGenAbacus.IntToStringConsumer(next);
        }
      }
      /// <summary>
      /// Same pass-through shape as the consumer chain above: it forwards the final string
      /// unchanged.
      /// </summary>
      [Serializable]
      internal sealed class StringSinkWrapper : FSharpFunc<string, Unit> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<string, Unit> Inner;
        [DebuggerNonUserCode]
        internal StringSinkWrapper(FSharpFunc<string, Unit> inner) {
          this.Inner = inner;
        }
        public override Unit Invoke(string arg40) {
          return this.Inner.Invoke(arg40);
        }
      }
      /// <summary>
      /// Applies the first int and defers the string to StringSinkWrapper.
      /// </summary>
      [Serializable]
      internal sealed class IntToStringSinkAdapter : FSharpFunc<int, FSharpFunc<string, Unit>> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<int, FSharpFunc<string, Unit>> Inner;
        [DebuggerNonUserCode]
        internal IntToStringSinkAdapter(FSharpFunc<int, FSharpFunc<string, Unit>> inner) {
          this.Inner = inner;
        }
        public override FSharpFunc<string, Unit> Invoke(int arg30) {
          FSharpFunc<string, Unit> next = this.Inner.Invoke(arg30);
          return new CodeGenAbacus.StringSinkWrapper(next);
        }
      }
      /// <summary>
      /// Outer stage of a second int -&gt; int -&gt; string forwarding chain built from the two
      /// classes above.
      /// </summary>
      [Serializable]
      internal sealed class IntIntSinkAdapter : FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>> Inner;
        [DebuggerNonUserCode]
        internal IntIntSinkAdapter(FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>> inner) {
          this.Inner = inner;
        }
        public override FSharpFunc<int, FSharpFunc<string, Unit>> Invoke(int arg20) {
          FSharpFunc<int, FSharpFunc<string, Unit>> next = this.Inner.Invoke(arg20);
          return new CodeGenAbacus.IntToStringSinkAdapter(next);
        }
      }
      /// <summary>
      /// Final string stage of a third identical forwarding chain.
      /// </summary>
      [Serializable]
      internal sealed class StringPrinterWrapper : FSharpFunc<string, Unit> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<string, Unit> Inner;
        [DebuggerNonUserCode]
        internal StringPrinterWrapper(FSharpFunc<string, Unit> inner) {
          this.Inner = inner;
        }
        public override Unit Invoke(string arg40) {
          return this.Inner.Invoke(arg40);
        }
      }
      /// <summary>
      /// Applies the int and wraps the rest in StringPrinterWrapper.
      /// </summary>
      [Serializable]
      internal sealed class IntPrinterWrapper : FSharpFunc<int, FSharpFunc<string, Unit>> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<int, FSharpFunc<string, Unit>> Inner;
        [DebuggerNonUserCode]
        internal IntPrinterWrapper(FSharpFunc<int, FSharpFunc<string, Unit>> inner) {
          this.Inner = inner;
        }
        public override FSharpFunc<string, Unit> Invoke(int arg30) {
          FSharpFunc<string, Unit> next = this.Inner.Invoke(arg30);
          return new CodeGenAbacus.StringPrinterWrapper(next);
        }
      }
      /// <summary>
      /// Outer stage: after two ints and a string, the inner function receives all three arguments
      /// unchanged.
      /// </summary>
      [Serializable]
      internal sealed class IntIntPrinterWrapper : FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>> Inner;
        [DebuggerNonUserCode]
        internal IntIntPrinterWrapper(FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>> inner) {
          this.Inner = inner;
        }
        public override FSharpFunc<int, FSharpFunc<string, Unit>> Invoke(int arg20) {
          FSharpFunc<int, FSharpFunc<string, Unit>> next = this.Inner.Invoke(arg20);
          return new CodeGenAbacus.IntPrinterWrapper(next);
        }
      }
      /// <summary>
      /// Captures the basic-block map so that a function taking only a StreamWriter can later write
      /// the control-flow graph. Opening and closing the writer are left to whoever invokes it.
      /// </summary>
      [Serializable]
      internal sealed class ControlFlowDotWriter : FSharpFunc<StreamWriter, Unit> {
        public FSharpMap<int, Compiler.BasicBlock> BasicBlocks;
        [DebuggerNonUserCode]
        internal ControlFlowDotWriter(FSharpMap<int, Compiler.BasicBlock> basicBlocks) {
          this.BasicBlocks = basicBlocks;
        }
        /// <summary>
        /// Null is how F# represents the unit value, so returning null here only signals
        /// completion.
        /// </summary>
        public override Unit Invoke(StreamWriter arg00) {
          Compiler.ControlFlowGraph2DotFile(arg00, this.BasicBlocks);
          return null;
        }
      }
      /// <summary>
      /// Same shape as ControlFlowDotWriter, but it calls the exporter that also covers data flow.
      /// </summary>
      [Serializable]
      internal sealed class ControlDataFlowDotWriter : FSharpFunc<StreamWriter, Unit> {
        public FSharpMap<int, Compiler.BasicBlock> BasicBlocks;
        [DebuggerNonUserCode]
        internal ControlDataFlowDotWriter(FSharpMap<int, Compiler.BasicBlock> basicBlocks) {
          this.BasicBlocks = basicBlocks;
        }
        public override Unit Invoke(StreamWriter arg00) {
          Compiler.ControlDataFlowGraph2DotFile(arg00, this.BasicBlocks);
          return null;
        }
      }
      /// <summary>
      /// Two-argument step that narrows a set of names to those listed for a given line in
      /// mayUsedVars.
      /// </summary>
      [Serializable]
      internal sealed class LiveVarsIntersector : OptimizedClosures.FSharpFunc<int, FSharpSet<string>, FSharpSet<string>> {
        public FSharpMap<int, FSharpSet<string>> mayUsedVars;
        [DebuggerNonUserCode]
        internal LiveVarsIntersector(FSharpMap<int, FSharpSet<string>> mayUsedVars) {
          this.mayUsedVars = mayUsedVars;
        }
        public override FSharpSet<string> Invoke(int line, FSharpSet<string> liveVars) {
          return SetModule.Intersect<string>(liveVars, MapModule.Find<int, FSharpSet<string>>(line, this.mayUsedVars));
        }
      }
      /// <summary>
      /// Turns one set element into text, giving an empty string in place of null.
      /// </summary>
      [Serializable]
      internal sealed class SetElementFormatter<T> : FSharpFunc<T, string> {
        [DebuggerNonUserCode]
        internal SetElementFormatter() {
        }
        /// <summary>
        /// IFormattable values are formatted with InvariantCulture, so a double 1.5 prints as "1.5"
        /// even when the current culture uses a decimal comma.
        /// </summary>
        public override string Invoke(T v) {
          object                  recvObj = v;
          IFormattable                  formattable = recvObj as IFormattable;
          if (formattable != null) {
            string formatted = formattable.ToString(null, CultureInfo.InvariantCulture);
            if (formatted == null) {
              return "";
            } else {
              return formatted;
            }
          }
          // A null value is not IFormattable, so it falls through the first test and is caught
          // here before ToString could be called on it.
          if (recvObj == null) {
            return "";
          }
          // Values that are neither IFormattable nor null use their own ToString, and a null
          // result from that is also turned into "".
          T                  recvObj2 = v;
          string                  result = recvObj2.ToString();
          if (result == null) {
            return "";
          } else {
            return result;
          }
        }
        /// <summary>
        /// The class holds no state, so one cached instance per element type is shared.
        /// </summary>
        internal static readonly CodeGenAbacus.SetElementFormatter<T> Instance = new CodeGenAbacus.SetElementFormatter<T>();
      }
      /// <summary>
      /// String stage of the int -&gt; string chain used by LiveVarsLinePrinter. It forwards the
      /// joined set text to the printf function.
      /// </summary>
      [Serializable]
      internal sealed class StringLinePrinter : FSharpFunc<string, Unit> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<string, Unit> Inner;
        [DebuggerNonUserCode]
        internal StringLinePrinter(FSharpFunc<string, Unit> inner) {
          this.Inner = inner;
        }
        public override Unit Invoke(string arg30) {
          return this.Inner.Invoke(arg30);
        }
      }
      /// <summary>
      /// Applies the line number, then hands the remaining string argument to StringLinePrinter.
      /// </summary>
      [Serializable]
      internal sealed class IntToStringLinePrinter : FSharpFunc<int, FSharpFunc<string, Unit>> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<int, FSharpFunc<string, Unit>> Inner;
        [DebuggerNonUserCode]
        internal IntToStringLinePrinter(FSharpFunc<int, FSharpFunc<string, Unit>> inner) {
          this.Inner = inner;
        }
        public override FSharpFunc<string, Unit> Invoke(int arg20) {
          FSharpFunc<string, Unit> next = this.Inner.Invoke(arg20);
          return new CodeGenAbacus.StringLinePrinter(next);
        }
      }
      /// <summary>
      /// Prints one line of a per-line variable listing to the captured TextWriter, one Invoke call
      /// per line.
      /// </summary>
      [Serializable]
      internal sealed class LiveVarsLinePrinter<T> : OptimizedClosures.FSharpFunc<int, FSharpSet<T>, Unit> {
        public TextWriter Output;
        [DebuggerNonUserCode]
        internal LiveVarsLinePrinter(TextWriter output) {
          this.Output = output;
        }
        /// <summary>
        /// The printf formatter is rebuilt on every call. The writer is only written to, never
        /// flushed or closed.
        /// </summary>
        public override Unit Invoke(int line, FSharpSet<T> vars) {
          FSharpFunc<int, FSharpFunc<string, Unit>> fprintfn = PrintfModule.PrintFormatToTextWriter<FSharpFunc<int, FSharpFunc<string, Unit>>>(this.Output, new PrintfFormat<FSharpFunc<int, FSharpFunc<string, Unit>>, TextWriter, Unit, Unit, Tuple<int, string>>("    %04d : {%s}\n"));
          return FSharpFunc<int, string>.InvokeFast<Unit>(new CodeGenAbacus.IntToStringLinePrinter(fprintfn), line, Cyvenia.MiniC.CodeGenAbacus.JoinSetItems<T>(vars));
        }
      }
    }
  }
  
}
