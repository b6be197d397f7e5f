/*
 * Provides the function objects used to print First and Follow sets of grammar symbols to the
 * console, format productions, test production sets and action tags, and pass captured automaton
 * or parse-tree data to the DOT-writing methods. Each set printer joins set elements with " ∪ "
 * and builds a two-%s printf format bound to Console.Out. It then feeds the symbol text and the
 * joined text through a factory/stage pair that applies the curried printer one argument at a
 * time. Stateless closures are cached in static readonly fields so callers reuse one instance,
 * with one instance per type argument for the generic ones.
 */
using System;
using System.IO;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Cyvenia.TeachingTools
{
  public static partial class Grammars {

    internal sealed partial class ClosureHolder : FSharpFunc<string, Unit> {
        /// <summary>
        /// Wraps a printer that has already received its first string, so the second string can
        /// later be handed straight to it.
        /// </summary>
        internal ClosureHolder(FSharpFunc<string, Unit> inner) {
            Inner = inner;
        }
        /// <summary>
        /// Forwards the argument unchanged and returns whatever the wrapped function returns, which
        /// is Unit for the printers here.
        /// </summary>
        public override Unit Invoke(string second) {
            return Inner.Invoke(second);
        }
    }

    [Serializable]
    internal sealed class FirstPrinterStageFactory : FSharpFunc<string, FSharpFunc<string, Unit>> {
        public FSharpFunc<string, FSharpFunc<string, Unit>> Inner;
        internal FirstPrinterStageFactory(FSharpFunc<string, FSharpFunc<string, Unit>> inner) {
            Inner = inner;
        }
        /// <summary>
        /// Applies the curried function to the first string now and defers the second to the
        /// returned ClosureHolder, so factory(a)(b) behaves like Inner(a)(b).
        /// </summary>
        public override FSharpFunc<string, Unit> Invoke(string first) {
            return new ClosureHolder(Inner.Invoke(first));
        }
    }

    [Serializable]
    internal sealed class FirstPrinterSink : FSharpFunc<string, Unit> {
        public FSharpFunc<string, Unit> Sink;
        internal FirstPrinterSink(FSharpFunc<string, Unit> sink) {
            Sink = sink;
        }
        /// <summary>
        /// Pure forwarding stage; it exists only so FirstPrinterFactory can return a concrete
        /// closure type for the second argument.
        /// </summary>
        public override Unit Invoke(string second) {
            return Sink.Invoke(second);
        }
    }

    [Serializable]
    internal sealed class FirstPrinterFactory : FSharpFunc<string, FSharpFunc<string, Unit>> {
        public FSharpFunc<string, FSharpFunc<string, Unit>> Inner;
        internal FirstPrinterFactory(FSharpFunc<string, FSharpFunc<string, Unit>> inner) {
            Inner = inner;
        }
        /// <summary>
        /// Same two-step pattern as FirstPrinterStageFactory, but the partially applied printer is
        /// wrapped in a FirstPrinterSink; this is the factory FirstSetPrinter uses.
        /// </summary>
        public override FSharpFunc<string, Unit> Invoke(string first) {
            return new FirstPrinterSink(Inner.Invoke(first));
        }
    }

    [Serializable]
    internal sealed class FirstSetPrinter : OptimizedClosures.FSharpFunc<Symbol, FSharpSet<string>, Unit> {
        internal FirstSetPrinter() {
        }
        /// <summary>
        /// Example: for ss = {"a","b"} the joined text is "a ∪ b" and the line written is "
        /// First(X) = a ∪ b", with X being ShowSymbol(n). Elements appear in the set's sorted
        /// order, and an empty set leaves nothing after "= ".
        /// </summary>
        public override Unit Invoke(Symbol n, FSharpSet<string> ss) {
            string joined = string.Join(" ∪ ", SetModule.ToArray<string>(ss));
            // The format holds two %s holes, which is why the printer type is string to (string to
            // Unit) and the tuple type argument lists two strings.
            var format = new PrintfFormat<FSharpFunc<string, FSharpFunc<string, Unit>>, TextWriter, Unit, Unit, Tuple<string, string>>("    First(%s) = %s\n");
            FSharpFunc<string, FSharpFunc<string, Unit>> printer =
                PrintfModule.PrintFormatToTextWriter<FSharpFunc<string, FSharpFunc<string, Unit>>>(Console.Out, format);
            // The factory is not an optimized two-argument closure, so InvokeFast applies it to
            // the symbol text and then applies the returned stage to the joined text.
            return FSharpFunc<string, string>.InvokeFast<Unit>(new FirstPrinterFactory(printer), ShowSymbol(n), joined);
        }
        /// <summary>
        /// The printer keeps no state, so one shared instance serves every call.
        /// </summary>
        internal static readonly FirstSetPrinter SharedFirstPrinter = new FirstSetPrinter();
    }

    [Serializable]
    internal sealed class FollowPrinterStage : FSharpFunc<string, Unit> {
        public FSharpFunc<string, Unit> Sink;
        internal FollowPrinterStage(FSharpFunc<string, Unit> sink) {
            Sink = sink;
        }
        public override Unit Invoke(string second) {
            return Sink.Invoke(second);
        }
    }

    [Serializable]
    internal sealed class FollowPrinterFactory : FSharpFunc<string, FSharpFunc<string, Unit>> {
        public FSharpFunc<string, FSharpFunc<string, Unit>> Inner;
        internal FollowPrinterFactory(FSharpFunc<string, FSharpFunc<string, Unit>> inner) {
            Inner = inner;
        }
        public override FSharpFunc<string, Unit> Invoke(string first) {
            // Follow counterpart of FirstPrinterFactory: applies the printer to the symbol text
            // and leaves the joined set text for the FollowPrinterStage.
            return new FollowPrinterStage(Inner.Invoke(first));
        }
    }

    [Serializable]
    internal sealed class FollowSetPrinter<T> : OptimizedClosures.FSharpFunc<Symbol, Tuple<T, FSharpSet<string>, FSharpSet<string>>, Unit> {
        internal FollowSetPrinter() {
        }
        /// <summary>
        /// Only the second and third tuple elements are printed; the first, of type T, is ignored.
        /// </summary>
        public override Unit Invoke(Symbol n, Tuple<T, FSharpSet<string>, FSharpSet<string>> sets) {
            FSharpSet<string> terminals = sets.Item2;
            FSharpSet<string> others = sets.Item3;
            // The + operator on F# sets is union, so an element present in both sets is printed
            // once. For example, {"a"} and {"a","b"} give "a ∪ b".
            string joined = string.Join(" ∪ ", SetModule.ToArray<string>(terminals + others));
            var format = new PrintfFormat<FSharpFunc<string, FSharpFunc<string, Unit>>, TextWriter, Unit, Unit, Tuple<string, string>>("    Follow(%s) = %s\n");
            FSharpFunc<string, FSharpFunc<string, Unit>> printer =
                PrintfModule.PrintFormatToTextWriter<FSharpFunc<string, FSharpFunc<string, Unit>>>(Console.Out, format);
            return FSharpFunc<string, string>.InvokeFast<Unit>(new FollowPrinterFactory(printer), ShowSymbol(n), joined);
        }
        /// <summary>
        /// A static field in a generic class yields one cached instance for each closed type T.
        /// </summary>
        internal static readonly FollowSetPrinter<T> SharedFollowPrinter = new FollowSetPrinter<T>();
    }

    [Serializable]
    internal sealed class FollowEpsilonStage : FSharpFunc<string, Unit> {
        public FSharpFunc<string, Unit> Sink;
        internal FollowEpsilonStage(FSharpFunc<string, Unit> sink) {
            Sink = sink;
        }
        public override Unit Invoke(string second) {
            return Sink.Invoke(second);
        }
    }

    [Serializable]
    internal sealed class FollowEpsilonFactory : FSharpFunc<string, FSharpFunc<string, Unit>> {
        public FSharpFunc<string, FSharpFunc<string, Unit>> Inner;
        internal FollowEpsilonFactory(FSharpFunc<string, FSharpFunc<string, Unit>> inner) {
            Inner = inner;
        }
        public override FSharpFunc<string, Unit> Invoke(string first) {
            return new FollowEpsilonStage(Inner.Invoke(first));
        }
    }

    [Serializable]
    internal sealed class FollowSetEpsilonPrinter<T> : OptimizedClosures.FSharpFunc<Symbol, Tuple<FSharpSet<string>, T, FSharpSet<string>>, Unit> {
        internal FollowSetEpsilonPrinter() {
        }
        /// <summary>
        /// Reads the first and third tuple elements and ignores the second, of type T.
        /// </summary>
        public override Unit Invoke(Symbol n, Tuple<FSharpSet<string>, T, FSharpSet<string>> sets) {
            FSharpSet<string> terminals = sets.Item1;
            FSharpSet<string> others = sets.Item3;
            // Example: the first element {"x","y"} becomes the single string "{x,y}". An empty
            // first element would become "{}", which the next step keeps out of the output.
            string terminalSet = string.Concat("{", string.Join(",", SetModule.ToArray<string>(terminals)), "}");
            // When the first set is empty, only the third set's elements are printed. Otherwise
            // the braced string joins them as one more element, takes its place in the set's sort
            // order, and collapses if an equal string is already present. If both sets are empty,
            // nothing follows "= ".
            FSharpSet<string> parts = terminals.IsEmpty ? others : others.Add(terminalSet);
            string joined = string.Join(" ∪ ", SetModule.ToArray<string>(parts));
            var format = new PrintfFormat<FSharpFunc<string, FSharpFunc<string, Unit>>, TextWriter, Unit, Unit, Tuple<string, string>>("    Follow(%s) = %s\n");
            FSharpFunc<string, FSharpFunc<string, Unit>> printer =
                PrintfModule.PrintFormatToTextWriter<FSharpFunc<string, FSharpFunc<string, Unit>>>(Console.Out, format);
            return FSharpFunc<string, string>.InvokeFast<Unit>(new FollowEpsilonFactory(printer), ShowSymbol(n), joined);
        }
        internal static readonly FollowSetEpsilonPrinter<T> SharedFollowEpsilonPrinter = new FollowSetEpsilonPrinter<T>();
    }

    [Serializable]
    internal sealed class ProductionFormatter : FSharpFunc<Tuple<Symbol, Symbol[]>, string> {
        internal ProductionFormatter() {
        }
        /// <summary>
        /// Produces, for example, ShowSymbol(lhs) + " -&gt; " + ShowRhs(rhs), relying on those two
        /// methods for symbol and right-hand-side text.
        /// </summary>
        public override string Invoke(Tuple<Symbol, Symbol[]> production) {
            return string.Concat(ShowSymbol(production.Item1), " -> ", ShowRhs(production.Item2));
        }
        internal static readonly ProductionFormatter SharedProductionFormatter = new ProductionFormatter();
    }

    [Serializable]
    internal sealed class SingleProductionTest : FSharpFunc<FSharpSet<Tuple<Symbol, Symbol[]>>, bool> {
        internal SingleProductionTest() {
        }
        public override bool Invoke(FSharpSet<Tuple<Symbol, Symbol[]>> ps) {
            // True only for exactly one production; an empty set or a set of two or more gives
            // false.
            return SetModule.Count<Tuple<Symbol, Symbol[]>>(ps) == 1;
        }
        internal static readonly SingleProductionTest SharedSingleTest = new SingleProductionTest();
    }

    [Serializable]
    internal sealed class ConstantSingleTestFactory : FSharpFunc<Tuple<Symbol, Symbol>, FSharpFunc<FSharpSet<Tuple<Symbol, Symbol[]>>, bool>> {
        internal ConstantSingleTestFactory() {
        }
        /// <summary>
        /// The key is ignored and every key gets the same shared test, which fits callers that
        /// expect a function of key and then set.
        /// </summary>
        public override FSharpFunc<FSharpSet<Tuple<Symbol, Symbol[]>>, bool> Invoke(Tuple<Symbol, Symbol> key) {
            return SingleProductionTest.SharedSingleTest;
        }
        internal static readonly ConstantSingleTestFactory SharedSingleTestFactory = new ConstantSingleTestFactory();
    }

    [Serializable]
    internal sealed class ProductionSinkStage : FSharpFunc<string, Unit> {
        public FSharpFunc<string, Unit> Sink;
        internal ProductionSinkStage(FSharpFunc<string, Unit> sink) {
            Sink = sink;
        }
        public override Unit Invoke(string second) {
            return Sink.Invoke(second);
        }
    }

    [Serializable]
    internal sealed class ProductionSinkFactory : FSharpFunc<string, FSharpFunc<string, Unit>> {
        public FSharpFunc<string, FSharpFunc<string, Unit>> Inner;
        internal ProductionSinkFactory(FSharpFunc<string, FSharpFunc<string, Unit>> inner) {
            Inner = inner;
        }
        public override FSharpFunc<string, Unit> Invoke(string first) {
            return new ProductionSinkStage(Inner.Invoke(first));
        }
    }

    [Serializable]
    internal sealed class LR0AutomatonDotWriter : FSharpFunc<StreamWriter, Unit> {
        /// <summary>
        /// Transition map keyed by a state number and a symbol, yielding the target state number.
        /// </summary>
        public FSharpMap<Tuple<int, Symbol>, int> transRel;
        /// <summary>
        /// Numbered states, each holding a set of three-part item tuples.
        /// </summary>
        public FSharpSet<Tuple<int, FSharpSet<Tuple<Symbol, Symbol[], Symbol[]>>>> states;
        internal LR0AutomatonDotWriter(FSharpMap<Tuple<int, Symbol>, int> transRel, FSharpSet<Tuple<int, FSharpSet<Tuple<Symbol, Symbol[], Symbol[]>>>> states) {
            this.transRel = transRel;
            this.states = states;
        }
        public override Unit Invoke(StreamWriter writer) {
            // The arguments go in as writer, states, then transitions, which reverses the
            // constructor's order. Returning null is how the F# Unit value is represented.
            LR0Automaton2Dot(writer, states, transRel);
            return null;
        }
    }

    [Serializable]
    internal sealed partial class ActionSymbolFormatter : FSharpFunc<ActionSLR1, string> {
        internal ActionSymbolFormatter() {
        }
        /// <summary>
        /// Cached shared instance, so callers do not allocate a new formatter per use.
        /// </summary>
        internal static readonly ActionSymbolFormatter SharedSymbolFormatter = new ActionSymbolFormatter();
    }

    [Serializable]
    internal sealed partial class ActionNameFormatter : FSharpFunc<ActionSLR1, string> {
        internal ActionNameFormatter() {
        }
        internal static readonly ActionNameFormatter SharedNameFormatter = new ActionNameFormatter();
    }

    [Serializable]
    internal sealed class ActionTagTwoTest : FSharpFunc<ActionSLR1, bool> {
        internal ActionTagTwoTest() {
        }
        public override bool Invoke(ActionSLR1 r) {
            // Matches only values whose Tag is 2; every other tag gives false.
            return r.Tag == 2;
        }
        internal static readonly ActionTagTwoTest SharedTagTwoTest = new ActionTagTwoTest();
    }

    [Serializable]
    internal sealed class ActionTagThreeTest : FSharpFunc<ActionSLR1, bool> {
        internal ActionTagThreeTest() {
        }
        public override bool Invoke(ActionSLR1 r) {
            // Matches only values whose Tag is 3, complementing ActionTagTwoTest.
            return r.Tag == 3;
        }
        internal static readonly ActionTagThreeTest SharedTagThreeTest = new ActionTagThreeTest();
    }

    [Serializable]
    internal sealed class IndexedSinkStage : FSharpFunc<string, Unit> {
        public FSharpFunc<string, Unit> Sink;
        internal IndexedSinkStage(FSharpFunc<string, Unit> sink) {
            Sink = sink;
        }
        /// <summary>
        /// Receives the string that follows the integer supplied to IndexedSinkFactory and forwards
        /// it to the partially applied function.
        /// </summary>
        public override Unit Invoke(string second) {
            return Sink.Invoke(second);
        }
    }

    [Serializable]
    internal sealed class IndexedSinkFactory : FSharpFunc<int, FSharpFunc<string, Unit>> {
        public FSharpFunc<int, FSharpFunc<string, Unit>> Inner;
        internal IndexedSinkFactory(FSharpFunc<int, FSharpFunc<string, Unit>> inner) {
            Inner = inner;
        }
        /// <summary>
        /// Same two-step pattern with an int first argument: the integer is applied at once, and
        /// the string is deferred to the IndexedSinkStage.
        /// </summary>
        public override FSharpFunc<string, Unit> Invoke(int first) {
            return new IndexedSinkStage(Inner.Invoke(first));
        }
    }

    [Serializable]
    internal sealed class SinkStage : FSharpFunc<string, Unit> {
        public FSharpFunc<string, Unit> Sink;
        internal SinkStage(FSharpFunc<string, Unit> sink) {
            Sink = sink;
        }
        public override Unit Invoke(string second) {
            return Sink.Invoke(second);
        }
    }

    [Serializable]
    internal sealed class SinkStageFactory : FSharpFunc<int, FSharpFunc<string, Unit>> {
        public FSharpFunc<int, FSharpFunc<string, Unit>> Inner;
        internal SinkStageFactory(FSharpFunc<int, FSharpFunc<string, Unit>> inner) {
            Inner = inner;
        }
        public override FSharpFunc<string, Unit> Invoke(int first) {
            // Identical in behaviour to IndexedSinkFactory except that the deferred string goes
            // through a SinkStage.
            return new SinkStage(Inner.Invoke(first));
        }
    }

    [Serializable]
    internal sealed class ParseTreeDotWriter : FSharpFunc<StreamWriter, Unit> {
        public FSharpSet<Tuple<int, Symbol>> nodes;
        public FSharpSet<Tuple<int, int>> edges;
        internal ParseTreeDotWriter(FSharpSet<Tuple<int, Symbol>> nodes, FSharpSet<Tuple<int, int>> edges) {
            this.nodes = nodes;
            this.edges = edges;
        }
        public override Unit Invoke(StreamWriter writer) {
            // Passes the writer, nodes and edges in that order; null again stands for Unit.
            ParseTreeOfSLR12Dot(writer, nodes, edges);
            return null;
        }
    }

    [Serializable]
    internal sealed class BoundSecondArgument : FSharpFunc<string, Unit> {
        public FSharpFunc<string, Unit> Sink;
        internal BoundSecondArgument(FSharpFunc<string, Unit> sink) {
            Sink = sink;
        }
        public override Unit Invoke(string second) {
            // Forwards the second string to the function that already holds the first.
            return Sink.Invoke(second);
        }
    }

    [Serializable]
    internal sealed partial class PartialApplication : FSharpFunc<string, FSharpFunc<string, Unit>> {
        /// <summary>
        /// Curried two-string function held by this closure.
        /// </summary>
        public FSharpFunc<string, FSharpFunc<string, Unit>> Inner;
    }
  }
}
