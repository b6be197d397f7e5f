/*
 * Closures that the code generator's printing and graph routines pass around as F# function
 * values. Most of them bind an F# printf format to a TextWriter, which gives a curried function
 * taking one argument per placeholder, and then apply the caller's arguments through chains of
 * small wrappers. Each wrapper applies its inner function to one argument and wraps what comes
 * back, so the text written is the same as calling the printf function directly. The remaining
 * closures hold captured values: a stream, a node set, or a graph with its coloring. A predicate
 * or consumer can then receive just the value it is called with.
 */
using System;
using System.IO;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

using Types = Cyvenia.MiniC.Types;

namespace Cyvenia.MiniC
{
    public static partial class CodeGenAbacus
    {
        /// <summary>
        /// Type function that builds a set printer for any element type; it holds no fields, so the
        /// single DefaultFactory instance can serve every caller.
        /// </summary>
        [Serializable]
        internal sealed class SetPrinterFactory : FSharpTypeFunc
        {
            internal SetPrinterFactory()
            {
            }

            /// <summary>
            /// F# calls Specialize to instantiate a generic function value at a concrete T; each
            /// call returns a fresh SetPrinter&lt;T&gt; linked back to this factory.
            /// </summary>
            public override object Specialize<T>()
            {
                return new SetPrinter<T>(this);
            }

            internal static readonly SetPrinterFactory DefaultFactory = new SetPrinterFactory();
        }

        /// <summary>
        /// Three-argument closure over writer, line and set; deriving from the optimized closure
        /// base lets callers pass all three arguments in one call instead of applying them one by
        /// one.
        /// </summary>
        [Serializable]
        internal sealed class SetPrinter<T> : OptimizedClosures.FSharpFunc<TextWriter, int, FSharpSet<T>, Unit>
        {
            public SetPrinterFactory Factory;

            internal SetPrinter(SetPrinterFactory factory)
            {
                Factory = factory;
            }

            public override Unit Invoke(TextWriter os, int line, FSharpSet<T> vars)
            {
                // A writer-bound function is built from MakeSetWriter<T> on every call, then line
                // and vars are applied together; InvokeFast uses the two-argument fast path when
                // that function supports it and otherwise applies them one after the other.
                return FSharpFunc<int, FSharpSet<T>>.InvokeFast<Unit>(MakeSetWriter<T>(os), line, vars);
            }
        }

        /// <summary>
        /// Last stage of the int → set → unit chain; it passes the set unchanged to the wrapped
        /// action and returns its result.
        /// </summary>
        [Serializable]
        internal sealed class StringSetAction : FSharpFunc<FSharpSet<string>, Unit>
        {
            public FSharpFunc<FSharpSet<string>, Unit> InnerAction;

            internal StringSetAction(FSharpFunc<FSharpSet<string>, Unit> innerAction)
            {
                InnerAction = innerAction;
            }

            public override Unit Invoke(FSharpSet<string> vars)
            {
                return InnerAction.Invoke(vars);
            }
        }

        /// <summary>
        /// Adapts a curried int → set → unit function: applying the line gives the inner action,
        /// which is wrapped, so applying line then set in turn has the same effect as calling the
        /// inner function directly.
        /// </summary>
        [Serializable]
        internal sealed class StringSetActionFactory : FSharpFunc<int, FSharpFunc<FSharpSet<string>, Unit>>
        {
            public FSharpFunc<int, FSharpFunc<FSharpSet<string>, Unit>> InnerFactory;

            internal StringSetActionFactory(FSharpFunc<int, FSharpFunc<FSharpSet<string>, Unit>> innerFactory)
            {
                InnerFactory = innerFactory;
            }

            public override FSharpFunc<FSharpSet<string>, Unit> Invoke(int line)
            {
                FSharpFunc<FSharpSet<string>, Unit> action = InnerFactory.Invoke(line);
                return new StringSetAction(action);
            }
        }

        /// <summary>
        /// Final int stage of the string → int → int → unit chain used by RangeWriter; forwards the
        /// value unchanged.
        /// </summary>
        [Serializable]
        internal sealed class IntAction : FSharpFunc<int, Unit>
        {
            public FSharpFunc<int, Unit> InnerIntAction;

            internal IntAction(FSharpFunc<int, Unit> innerIntAction)
            {
                InnerIntAction = innerIntAction;
            }

            public override Unit Invoke(int value)
            {
                return InnerIntAction.Invoke(value);
            }
        }

        /// <summary>
        /// Middle stage: applies the first int to the inner function and wraps the resulting
        /// one-int action.
        /// </summary>
        [Serializable]
        internal sealed class IntActionFactory : FSharpFunc<int, FSharpFunc<int, Unit>>
        {
            public FSharpFunc<int, FSharpFunc<int, Unit>> InnerIntActionFactory;

            internal IntActionFactory(FSharpFunc<int, FSharpFunc<int, Unit>> innerIntActionFactory)
            {
                InnerIntActionFactory = innerIntActionFactory;
            }

            public override FSharpFunc<int, Unit> Invoke(int value)
            {
                FSharpFunc<int, Unit> action = InnerIntActionFactory.Invoke(value);
                return new IntAction(action);
            }
        }

        /// <summary>
        /// First stage of the chain: applies the string, then wraps the remaining int → int → unit
        /// function in an IntActionFactory.
        /// </summary>
        [Serializable]
        internal sealed class StringIntActionFactory : FSharpFunc<string, FSharpFunc<int, FSharpFunc<int, Unit>>>
        {
            public FSharpFunc<string, FSharpFunc<int, FSharpFunc<int, Unit>>> InnerStringIntFactory;

            internal StringIntActionFactory(FSharpFunc<string, FSharpFunc<int, FSharpFunc<int, Unit>>> innerStringIntFactory)
            {
                InnerStringIntFactory = innerStringIntFactory;
            }

            public override FSharpFunc<int, FSharpFunc<int, Unit>> Invoke(string text)
            {
                FSharpFunc<int, FSharpFunc<int, Unit>> factory = InnerStringIntFactory.Invoke(text);
                return new IntActionFactory(factory);
            }
        }

        /// <summary>
        /// Writes one liveness-style range line per call; the pair argument arrives as a single
        /// tuple and is split into its two bounds.
        /// </summary>
        [Serializable]
        internal sealed class RangeWriter<TWriter> : OptimizedClosures.FSharpFunc<string, Tuple<int, int>, Unit> where TWriter : TextWriter
        {
            public TWriter Writer;

            internal RangeWriter(TWriter writer)
            {
                Writer = writer;
            }

            public override Unit Invoke(string x, Tuple<int, int> tupledArg)
            {
                int from = tupledArg.Item1;
                int to = tupledArg.Item2;
                // Binding the format to Writer returns a curried function whose arguments follow
                // the placeholders in order (%s, %d, %d); the last type parameter of PrintfFormat
                // lists those same types as a tuple.
                FSharpFunc<string, FSharpFunc<int, FSharpFunc<int, Unit>>> printer =
                    PrintfModule.PrintFormatToTextWriter<FSharpFunc<string, FSharpFunc<int, FSharpFunc<int, Unit>>>>(
                        Writer,
                        new PrintfFormat<FSharpFunc<string, FSharpFunc<int, FSharpFunc<int, Unit>>>, TextWriter, Unit, Unit, Tuple<string, int, int>>("    %s : from %d to %d\n"));
                // Applies name, from and to through the wrapper chain; for x = "a" and the pair
                // (3, 7) the writer receives "    a : from 3 to 7" followed by a newline. The
                // format is parsed again on every call.
                return FSharpFunc<string, int>.InvokeFast<int, Unit>(new StringIntActionFactory(printer), x, from, to);
            }
        }

        /// <summary>
        /// Predicate over (name, type) pairs; the name is ignored and only the type is passed to
        /// IsScalarType.
        /// </summary>
        [Serializable]
        internal sealed class VariableTypeTest : FSharpFunc<Tuple<string, Types.TypeC>, bool>
        {
            internal VariableTypeTest()
            {
            }

            public override bool Invoke(Tuple<string, Types.TypeC> tupledArg)
            {
                Types.TypeC typeC = tupledArg.Item2;
                return IsScalarType(typeC);
            }

            /// <summary>
            /// Stateless, so one shared instance is enough.
            /// </summary>
            internal static readonly VariableTypeTest DefaultVariableTypeTest = new VariableTypeTest();
        }

        /// <summary>
        /// Keeps an edge only when both of its endpoints are nodes of the captured set.
        /// </summary>
        [Serializable]
        internal sealed class EdgeInGraphTest : FSharpFunc<Tuple<string, string>, bool>
        {
            public FSharpSet<string> nodesIGraph;

            internal EdgeInGraphTest(FSharpSet<string> nodesIGraph)
            {
                this.nodesIGraph = nodesIGraph;
            }

            public override bool Invoke(Tuple<string, string> tupledArg)
            {
                string source = tupledArg.Item1;
                string target = tupledArg.Item2;
                // Short-circuits: if the source is absent the target is never looked up. With
                // nodes {a, b}, (a, b) gives true, while (a, c) and (c, a) both give false.
                if (SetModule.Contains<string>(source, nodesIGraph))
                {
                    return SetModule.Contains<string>(target, nodesIGraph);
                }
                return false;
            }
        }

        /// <summary>
        /// Three-argument closure shaped like a folder over map entries (state, key, value); the
        /// key is ignored and the larger of the running value and the entry's value is kept.
        /// </summary>
        [Serializable]
        internal sealed class FirstArgSelector<TColor, TVar> : OptimizedClosures.FSharpFunc<TColor, TVar, TColor, TColor>
        {
            internal FirstArgSelector()
            {
            }

            public override TColor Invoke(TColor maxColor, TVar variable, TColor col)
            {
                // Uses F# generic comparison, so any comparable TColor works. With maxColor 2 and
                // col 5 the result is 5, with 5 and 2 it stays 5, and equal values keep maxColor.
                if (LanguagePrimitives.HashCompare.GenericLessThanIntrinsic<TColor>(maxColor, col))
                {
                    return col;
                }
                return maxColor;
            }

            internal static readonly FirstArgSelector<TColor, TVar> DefaultMaxColorSelector = new FirstArgSelector<TColor, TVar>();
        }

        /// <summary>
        /// Final int stage of the string → int → unit chain behind NodeColorWriter; forwards the
        /// value unchanged.
        /// </summary>
        [Serializable]
        internal sealed class IntActionAdapter : FSharpFunc<int, Unit>
        {
            public FSharpFunc<int, Unit> InnerIntConsumer;

            internal IntActionAdapter(FSharpFunc<int, Unit> innerIntConsumer)
            {
                InnerIntConsumer = innerIntConsumer;
            }

            public override Unit Invoke(int value)
            {
                return InnerIntConsumer.Invoke(value);
            }
        }

        /// <summary>
        /// Applies the string to the inner printer and wraps the remaining int action.
        /// </summary>
        [Serializable]
        internal sealed class StringToIntActionFactory : FSharpFunc<string, FSharpFunc<int, Unit>>
        {
            public FSharpFunc<string, FSharpFunc<int, Unit>> InnerStringIntConsumer;

            internal StringToIntActionFactory(FSharpFunc<string, FSharpFunc<int, Unit>> innerStringIntConsumer)
            {
                InnerStringIntConsumer = innerStringIntConsumer;
            }

            public override FSharpFunc<int, Unit> Invoke(string text)
            {
                FSharpFunc<int, Unit> action = InnerStringIntConsumer.Invoke(text);
                return new IntActionAdapter(action);
            }
        }

        /// <summary>
        /// Writes a node's color as a register-style line; the '$' is literal text in the format.
        /// </summary>
        [Serializable]
        internal sealed class NodeColorWriter<TWriter> : OptimizedClosures.FSharpFunc<string, int, Unit> where TWriter : TextWriter
        {
            public TWriter Writer;

            internal NodeColorWriter(TWriter writer)
            {
                Writer = writer;
            }

            public override Unit Invoke(string vn, int col)
            {
                FSharpFunc<string, FSharpFunc<int, Unit>> printer =
                    PrintfModule.PrintFormatToTextWriter<FSharpFunc<string, FSharpFunc<int, Unit>>>(
                        Writer,
                        new PrintfFormat<FSharpFunc<string, FSharpFunc<int, Unit>>, TextWriter, Unit, Unit, Tuple<string, int>>("    %s -> $%d\n"));
                // For vn = "t1" and col = 3 the line written is "    t1 -> $3" followed by a
                // newline.
                return FSharpFunc<string, int>.InvokeFast<Unit>(new StringToIntActionFactory(printer), vn, col);
            }
        }

        /// <summary>
        /// Captures the interference graph and its coloring so that a function receiving only the
        /// open StreamWriter can write the DOT output.
        /// </summary>
        [Serializable]
        internal sealed class DotFileWriter : FSharpFunc<StreamWriter, Unit>
        {
            public FSharpSet<string> nodesIGraph;
            public FSharpSet<Tuple<string, string>> edgesIGraph;
            public FSharpMap<string, int> coloring;

            internal DotFileWriter(FSharpSet<string> nodesIGraph, FSharpSet<Tuple<string, string>> edgesIGraph, FSharpMap<string, int> coloring)
            {
                this.nodesIGraph = nodesIGraph;
                this.edgesIGraph = edgesIGraph;
                this.coloring = coloring;
            }

            public override Unit Invoke(StreamWriter file)
            {
                // The argument order differs from the fields: stream, then coloring, then nodes,
                // then edges.
                InferenceGraph2DotFile(file, coloring, nodesIGraph, edgesIGraph);
                // F# represents unit as null at runtime, so null is the normal return value here.
                return null;
            }
        }

        /// <summary>
        /// Final int stage of the chain behind NodeAddressWriter; forwards the value unchanged.
        /// </summary>
        [Serializable]
        internal sealed class IntConsumer : FSharpFunc<int, Unit>
        {
            public FSharpFunc<int, Unit> InnerIntConsumerValue;

            internal IntConsumer(FSharpFunc<int, Unit> innerIntConsumerValue)
            {
                InnerIntConsumerValue = innerIntConsumerValue;
            }

            public override Unit Invoke(int value)
            {
                return InnerIntConsumerValue.Invoke(value);
            }
        }

        /// <summary>
        /// Applies the string to the inner printer and wraps the remaining int action in an
        /// IntConsumer.
        /// </summary>
        [Serializable]
        internal sealed class StringToIntConsumerFactory : FSharpFunc<string, FSharpFunc<int, Unit>>
        {
            public FSharpFunc<string, FSharpFunc<int, Unit>> InnerStringIntConsumer2;

            internal StringToIntConsumerFactory(FSharpFunc<string, FSharpFunc<int, Unit>> innerStringIntConsumer2)
            {
                InnerStringIntConsumer2 = innerStringIntConsumer2;
            }

            public override FSharpFunc<int, Unit> Invoke(string text)
            {
                FSharpFunc<int, Unit> action = InnerStringIntConsumer2.Invoke(text);
                return new IntConsumer(action);
            }
        }

        /// <summary>
        /// Uses the same "    %s -&gt; $%d" format as NodeColorWriter, so both produce identical
        /// text for the same name and number; only the wrapper chain differs.
        /// </summary>
        [Serializable]
        internal sealed class NodeAddressWriter<TWriter> : OptimizedClosures.FSharpFunc<string, int, Unit> where TWriter : TextWriter
        {
            public TWriter Writer;

            internal NodeAddressWriter(TWriter writer)
            {
                Writer = writer;
            }

            public override Unit Invoke(string vn, int col)
            {
                FSharpFunc<string, FSharpFunc<int, Unit>> printer =
                    PrintfModule.PrintFormatToTextWriter<FSharpFunc<string, FSharpFunc<int, Unit>>>(
                        Writer,
                        new PrintfFormat<FSharpFunc<string, FSharpFunc<int, Unit>>, TextWriter, Unit, Unit, Tuple<string, int>>("    %s -> $%d\n"));
                // Applies name and number together through the wrapper chain, as NodeColorWriter
                // does.
                return FSharpFunc<string, int>.InvokeFast<Unit>(new StringToIntConsumerFactory(printer), vn, col);
            }
        }

        /// <summary>
        /// Final int stage of the chain behind MemoryWriter; forwards the value unchanged.
        /// </summary>
        [Serializable]
        internal sealed class IntConsumerAdapter : FSharpFunc<int, Unit>
        {
            public FSharpFunc<int, Unit> InnerIntConsumer2;

            internal IntConsumerAdapter(FSharpFunc<int, Unit> innerIntConsumer2)
            {
                InnerIntConsumer2 = innerIntConsumer2;
            }

            public override Unit Invoke(int value)
            {
                return InnerIntConsumer2.Invoke(value);
            }
        }

        /// <summary>
        /// Applies the string to the inner printer and wraps the remaining int action in an
        /// IntConsumerAdapter.
        /// </summary>
        [Serializable]
        internal sealed class StringToIntConsumerFactoryAlt : FSharpFunc<string, FSharpFunc<int, Unit>>
        {
            public FSharpFunc<string, FSharpFunc<int, Unit>> InnerStringIntConsumer3;

            internal StringToIntConsumerFactoryAlt(FSharpFunc<string, FSharpFunc<int, Unit>> innerStringIntConsumer3)
            {
                InnerStringIntConsumer3 = innerStringIntConsumer3;
            }

            public override FSharpFunc<int, Unit> Invoke(string text)
            {
                FSharpFunc<int, Unit> action = InnerStringIntConsumer3.Invoke(text);
                return new IntConsumerAdapter(action);
            }
        }

        /// <summary>
        /// Writes a variable's memory slot. %04d zero-pads to at least four digits, so address 12
        /// prints as "    x -&gt; Mem[0012]", while an address with more digits is printed in full.
        /// </summary>
        [Serializable]
        internal sealed class MemoryWriter<TWriter> : OptimizedClosures.FSharpFunc<string, int, Unit> where TWriter : TextWriter
        {
            public TWriter Writer;

            internal MemoryWriter(TWriter writer)
            {
                Writer = writer;
            }

            public override Unit Invoke(string vn, int adr)
            {
                FSharpFunc<string, FSharpFunc<int, Unit>> printer =
                    PrintfModule.PrintFormatToTextWriter<FSharpFunc<string, FSharpFunc<int, Unit>>>(
                        Writer,
                        new PrintfFormat<FSharpFunc<string, FSharpFunc<int, Unit>>, TextWriter, Unit, Unit, Tuple<string, int>>("    %s -> Mem[%04d]\n"));
                return FSharpFunc<string, int>.InvokeFast<Unit>(new StringToIntConsumerFactoryAlt(printer), vn, adr);
            }
        }

        /// <summary>
        /// Final stage of a string → string → unit chain; forwards the text unchanged.
        /// </summary>
        [Serializable]
        internal sealed class StringConsumer : FSharpFunc<string, Unit>
        {
            public FSharpFunc<string, Unit> InnerStringConsumer;

            internal StringConsumer(FSharpFunc<string, Unit> innerStringConsumer)
            {
                InnerStringConsumer = innerStringConsumer;
            }

            public override Unit Invoke(string text)
            {
                return InnerStringConsumer.Invoke(text);
            }
        }

        /// <summary>
        /// Applies the first string to the inner function and wraps the remaining one-string
        /// action.
        /// </summary>
        [Serializable]
        internal sealed class StringToStringConsumerFactory : FSharpFunc<string, FSharpFunc<string, Unit>>
        {
            public FSharpFunc<string, FSharpFunc<string, Unit>> InnerStringStringConsumer;

            internal StringToStringConsumerFactory(FSharpFunc<string, FSharpFunc<string, Unit>> innerStringStringConsumer)
            {
                InnerStringStringConsumer = innerStringStringConsumer;
            }

            public override FSharpFunc<string, Unit> Invoke(string text)
            {
                FSharpFunc<string, Unit> action = InnerStringStringConsumer.Invoke(text);
                return new StringConsumer(action);
            }
        }

        /// <summary>
        /// Type function that captures one output stream; every TupleWriter&lt;T&gt; it produces
        /// writes to that same stream.
        /// </summary>
        [Serializable]
        internal sealed class TupleWriterFactory : FSharpTypeFunc
        {
            public StreamWriter ostr;

            internal TupleWriterFactory(StreamWriter ostr)
            {
                this.ostr = ostr;
            }

            public override object Specialize<T>()
            {
                // Passes both the stream and this factory to the new writer; Invoke later reads
                // the stream through the factory.
                return new TupleWriter<T>(ostr, this);
            }
        }

        /// <summary>
        /// Consumer of (name, value) pairs for any value type, suited to iterating a list of typed
        /// variables.
        /// </summary>
        [Serializable]
        internal sealed class TupleWriter<T> : FSharpFunc<Tuple<string, T>, Unit>
        {
            public StreamWriter ostr;
            public TupleWriterFactory Owner;

            internal TupleWriter(StreamWriter ostr, TupleWriterFactory owner)
            {
                this.ostr = ostr;
                Owner = owner;
            }

            public override Unit Invoke(Tuple<string, T> tupledArg)
            {
                // The stream is read from the owning factory rather than from this object's own
                // field; both are set from the same stream at construction, but since both fields
                // are public they diverge if either is reassigned.
                TupleWriterFactory owner = Owner;
                // The whole tuple is passed on to WriteVarComment<T>, which receives the name and
                // value together.
                WriteVarComment<T>(owner.ostr, tupledArg);
                return null;
            }
        }

        [Serializable]
        internal sealed partial class LocalVarPrinter : FSharpFunc<string, Unit>
        {
            /// <summary>
            /// Stream this printer writes to, fixed when the printer is constructed.
            /// </summary>
            public StreamWriter ostr;

            internal LocalVarPrinter(StreamWriter ostr)
            {
                this.ostr = ostr;
            }
        }
    }
}
