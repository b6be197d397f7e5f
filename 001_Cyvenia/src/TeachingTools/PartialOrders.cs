/*
 * Reads a binary relation written as parenthesised pairs, reduces it to the edges of its Hasse
 * diagram and writes that diagram as a Graphviz DOT graph. ParseRelation turns text into a set of
 * string pairs. UndoReflexiveTransitiveClosure keeps only the covering pairs between the given
 * elements. Hasse2Dot prints those pairs as edges. HasseWriter chains the last two steps for a
 * StreamWriter, and the small function classes are the predicates, formatters and curried printers
 * these steps pass to the F# set and printf functions.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;
using System.IO;

namespace Cyvenia.TeachingTools;

[CompilationMapping(SourceConstructFlags.Module)]
public static partial class PartialOrders
{
    /// <summary>
    /// Splits one "a,b" chunk on commas, dropping empty pieces, and returns the first two pieces;
    /// any further pieces are ignored. Spaces are kept, so "a, b" yields "a" and " b". Fewer than
    /// two pieces throws IndexOutOfRangeException, which ParseRelation turns into its own failure.
    /// </summary>
    internal static Tuple<string, string> ParsePair(string ps)
    {
        string[] array = ps.Split([","], StringSplitOptions.RemoveEmptyEntries);
        string item = array[0];
        string item2 = array[1];
        return new Tuple<string, string>(item, item2);
    }

    /// <summary>
    /// Parses text such as "(a,b),(b,c)" or one pair per line into a set of pairs; duplicate pairs
    /// collapse into one, and empty input gives an empty set.
    /// </summary>
    public static FSharpSet<Tuple<string, string>> ParseRelation(string rel)
    {
        try
        {
            // "(", "),(", ")" and the line breaks all act as separators, so "(a,b),(b,c)" splits
            // into "a,b" and "b,c", and "(a,b)\r\n(b,c)" gives the same chunks.
            string[] array = rel.Split(["(", "),(", ")", "\n", "\r"], StringSplitOptions.RemoveEmptyEntries);
            if (array == null)
            {
                throw new ArgumentNullException("array");
            }
            Tuple<string, string>[] array2 = new Tuple<string, string>[array.Length];
            for (int i = 0; i < array2.Length; i++)
            {
                array2[i] = ParsePair(array[i]);
            }
            return SetModule.OfArray(array2);
        }
        catch (Exception)
        {
            // Every exception, including a null input or a chunk without a comma, surfaces to
            // callers as this one failure type, and the inner exception is not kept.
            throw new global::Cyvenia.Core.Global.TeachingToolFailure("Parsing Error in ParseRelation");
        }
    }

    /// <summary>
    /// The covering pairs of the order that rel generates on elements: the pairs (a,b) of rel
    /// with a != b that are not implied by transitivity through a third element.
    /// </summary>
    public static FSharpSet<Tuple<string, string>> UndoReflexiveTransitiveClosure(FSharpSet<string> elements, FSharpSet<Tuple<string, string>> rel)
    {
        // Drops reflexive pairs like (a,a) and pairs whose ends are not both in elements, so the
        // later steps only see strict pairs over the given carrier set.
        FSharpSet<Tuple<string, string>> strict = SetModule.Filter(new PairWithinSetPredicate(elements), SetModule.Filter(FuncConvert.FromFunc((Tuple<string, string> p) => !string.Equals(p.Item1, p.Item2)), rel));
        FSharpSet<Tuple<string, string>> closure = strict;
        // Repeats until a pass adds no pair, which gives the transitive closure of strict; it ends
        // because at most elements squared pairs can ever be added.
        while (true)
        {
            // New pairs go into a copy while the loops read the previous set, so each pass
            // composes only pairs that were present at its start.
            FSharpSet<Tuple<string, string>> closure2 = closure;
            foreach (Tuple<string, string> p in closure)
            {
                foreach (Tuple<string, string> q in closure)
                {
                    // Composes p then q when they meet in the middle, e.g. (a,b) and (b,c) give
                    // (a,c); a pair that would return to its start, such as from (a,b) and (b,a),
                    // is skipped so no self-pairs appear.
                    if (string.Equals(p.Item2, q.Item1) && !string.Equals(p.Item1, q.Item2))
                    {
                        closure2 = closure2.Add(new Tuple<string, string>(p.Item1, q.Item2));
                    }
                }
            }
            if (closure2.Count == closure.Count)
            {
                break;
            }
            closure = closure2;
        }
        // Keeps a strict pair (a,c) only when no third element b has both (a,b) and (b,c) in the
        // closure. For strict = {(a,b),(b,c),(a,c)}, (a,c) is dropped because of b, leaving
        // {(a,b),(b,c)}.
        return SetModule.Filter(FuncConvert.FromFunc((Tuple<string, string> p) => !SetModule.Exists(FuncConvert.FromFunc((string b) => !string.Equals(b, p.Item1) && !string.Equals(b, p.Item2) && closure.Contains(new Tuple<string, string>(p.Item1, b)) && closure.Contains(new Tuple<string, string>(b, p.Item2))), elements)), strict);
    }

    [CompilationArgumentCounts([1, 1])]
    public static void Hasse2Dot(TextWriter ostr, FSharpSet<Tuple<string, string>> rel)
    {
        EdgeWriter clo = new(ostr);
        // Writes a complete DOT digraph to ostr. Only pairs become edges, so an element that
        // appears in no pair is never drawn.
        PrintfModule.PrintFormatToTextWriter<Unit>(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("digraph G {\n"));
        // Bottom-to-top ranking puts the first element of each pair below the second, as in a
        // Hasse diagram.
        PrintfModule.PrintFormatToTextWriter<Unit>(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("  rankdir=BT;\n"));
        // A format with two %s holes yields a curried printer that writes once both strings have
        // been supplied.
        var clo2 = PrintfModule.PrintFormatToTextWriter<FSharpFunc<string, FSharpFunc<string, Unit>>>(ostr, new PrintfFormat<FSharpFunc<string, FSharpFunc<string, Unit>>, TextWriter, Unit, Unit, Tuple<string, string>>("  node[%s,%s];\n"));
        // Fills both holes in one call, writing the node line with the shape and colour attributes
        // first and the font attributes second.
        FSharpFunc<string, string>.InvokeFast<Unit>(new NodeAttributeCurried(clo2), "shape=circle,color=black,style=\"filled\",fillcolor=bisque", "fontname=Courier,fontsize=10,fontcolor=blue");
        PrintfModule.PrintFormatToTextWriter<FSharpFunc<string, Unit>>(ostr, new PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit, string>("  edge[%s];\n")).Invoke("arrowsize=0.5,color=black");
        // Writes one edge line per pair in the set's sorted order; this must come after the
        // default node and edge lines and before the closing brace.
        SetModule.Iterate(clo, rel);
        PrintfModule.PrintFormatToTextWriter<Unit>(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("}\n"));
    }

    /// <summary>
    /// Selects the first component of a pair, as a reusable shared instance.
    /// </summary>
    [Serializable]
    internal sealed class FirstOfPair<T> : FSharpFunc<Tuple<T, T>, T>
    {
        internal static readonly FirstOfPair<T> Instance = new();

        internal FirstOfPair()
        {
        }

        public override T Invoke(Tuple<T, T> tupledArg)
        {
            return tupledArg.Item1;
        }
    }

    /// <summary>
    /// Selects the second component of a pair, as a reusable shared instance.
    /// </summary>
    [Serializable]
    internal sealed class SecondOfPair<T> : FSharpFunc<Tuple<T, T>, T>
    {
        internal static readonly SecondOfPair<T> Instance = new();

        internal SecondOfPair()
        {
        }

        public override T Invoke(Tuple<T, T> tupledArg)
        {
            return tupledArg.Item2;
        }
    }

    /// <summary>
    /// Forwards a string to the wrapped printer stage and returns its Unit result.
    /// </summary>
    [Serializable]
    internal sealed class StringActionBinder : FSharpFunc<string, Unit>
    {
        public FSharpFunc<string, Unit> Inner;

        internal StringActionBinder(FSharpFunc<string, Unit> inner)
        {
            this.Inner = inner;
        }

        public override Unit Invoke(string value)
        {
            return this.Inner.Invoke(value);
        }
    }

    /// <summary>
    /// Applies the first string to the wrapped curried printer and wraps the remaining one-string
    /// stage in a StringActionBinder.
    /// </summary>
    [Serializable]
    internal sealed class CurriedPrinter : FSharpFunc<string, FSharpFunc<string, Unit>>
    {
        public FSharpFunc<string, FSharpFunc<string, Unit>> Inner;

        internal CurriedPrinter(FSharpFunc<string, FSharpFunc<string, Unit>> inner)
        {
            this.Inner = inner;
        }

        public override FSharpFunc<string, Unit> Invoke(string value)
        {
            FSharpFunc<string, Unit> clo3 = this.Inner.Invoke(value);
            return new StringActionBinder(clo3);
        }
    }

    /// <summary>
    /// Writes one pair as "  a -&gt; b" to the writer it was built with; Hasse2Dot passes it to
    /// SetModule.Iterate.
    /// </summary>
    [Serializable]
    internal sealed class EdgeWriter : FSharpFunc<Tuple<string, string>, Unit>
    {
        public TextWriter ostr;

        internal EdgeWriter(TextWriter ostr)
        {
            this.ostr = ostr;
        }

        public override Unit Invoke(Tuple<string, string> tupledArg)
        {
            string item = tupledArg.Item1;
            string item2 = tupledArg.Item2;
            var clo = PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<FSharpFunc<string, FSharpFunc<string, Unit>>, TextWriter, Unit, Unit, Tuple<string, string>>("  %s -> %s\n"));
            // Supplies the source then the target name to the two %s holes of the edge format.
            return FSharpFunc<string, string>.InvokeFast(new CurriedPrinter(clo), item, item2);
        }
    }

    /// <summary>
    /// Forwards a string to the wrapped node-attribute printer stage.
    /// </summary>
    [Serializable]
    internal sealed class StringActionAdapter : FSharpFunc<string, Unit>
    {
        public FSharpFunc<string, Unit> Inner;

        internal StringActionAdapter(FSharpFunc<string, Unit> inner)
        {
            this.Inner = inner;
        }

        public override Unit Invoke(string value)
        {
            return this.Inner.Invoke(value);
        }
    }

    /// <summary>
    /// Curried wrapper for the two-hole node-attribute printer used by Hasse2Dot.
    /// </summary>
    [Serializable]
    internal sealed class NodeAttributeCurried : FSharpFunc<string, FSharpFunc<string, Unit>>
    {
        public FSharpFunc<string, FSharpFunc<string, Unit>> Inner;

        internal NodeAttributeCurried(FSharpFunc<string, FSharpFunc<string, Unit>> inner)
        {
            this.Inner = inner;
        }

        public override FSharpFunc<string, Unit> Invoke(string value)
        {
            FSharpFunc<string, Unit> clo3 = this.Inner.Invoke(value);
            return new StringActionAdapter(clo3);
        }
    }

    /// <summary>
    /// Maps x to (x,x), the diagonal pair that relates an element to itself.
    /// </summary>
    [Serializable]
    internal sealed class DuplicateToPair<T> : FSharpFunc<T, Tuple<T, T>>
    {
        internal static readonly DuplicateToPair<T> Instance = new();

        internal DuplicateToPair()
        {
        }

        public override Tuple<T, T> Invoke(T x)
        {
            return new Tuple<T, T>(x, x);
        }
    }

    /// <summary>
    /// True for x when (x, Target) is in rel, meaning x is related to the fixed target.
    /// </summary>
    [Serializable]
    internal sealed class RelatedToPredicate<T> : FSharpFunc<T, bool>
    {
        public FSharpSet<Tuple<T, T>> rel;

        public T Target;

        internal RelatedToPredicate(FSharpSet<Tuple<T, T>> rel, T target)
        {
            this.rel = rel;
            this.Target = target;
        }

        public override bool Invoke(T x)
        {
            return SetModule.Contains(new Tuple<T, T>(x, this.Target), this.rel);
        }
    }

    [Serializable]
    internal sealed partial class ReachableFromSetPredicate<T> : FSharpFunc<T, bool>
    {
        public FSharpSet<Tuple<T, T>> rel;

        public FSharpSet<T> Domain;

        internal ReachableFromSetPredicate(FSharpSet<Tuple<T, T>> rel, FSharpSet<T> domain)
        {
            this.rel = rel;
            this.Domain = domain;
        }

        public override bool Invoke(T x)
        {
            return SetModule.Exists(new RelatedToPredicate<T>(this.rel, x), this.Domain);
        }
    }

    /// <summary>
    /// True for y when (Source, y) is in rel, meaning the fixed source is related to y.
    /// </summary>
    [Serializable]
    internal sealed class RelatedFromPredicate<T> : FSharpFunc<T, bool>
    {
        public FSharpSet<Tuple<T, T>> rel;

        public T Source;

        internal RelatedFromPredicate(FSharpSet<Tuple<T, T>> rel, T source)
        {
            this.rel = rel;
            this.Source = source;
        }

        public override bool Invoke(T y)
        {
            return SetModule.Contains(new Tuple<T, T>(this.Source, y), this.rel);
        }
    }

    [Serializable]
    internal sealed partial class ReachingSetPredicate<T> : FSharpFunc<T, bool>
    {
        public FSharpSet<Tuple<T, T>> rel;

        public FSharpSet<T> Domain;

        internal ReachingSetPredicate(FSharpSet<Tuple<T, T>> rel, FSharpSet<T> domain)
        {
            this.rel = rel;
            this.Domain = domain;
        }

        public override bool Invoke(T x)
        {
            return SetModule.Exists(new RelatedFromPredicate<T>(this.rel, x), this.Domain);
        }
    }

    /// <summary>
    /// Forwards a string to the wrapped one-string formatting stage and returns the text it builds.
    /// </summary>
    [Serializable]
    internal sealed class StringFuncBinder : FSharpFunc<string, string>
    {
        public FSharpFunc<string, string> Inner;

        internal StringFuncBinder(FSharpFunc<string, string> inner)
        {
            this.Inner = inner;
        }

        public override string Invoke(string value)
        {
            return this.Inner.Invoke(value);
        }
    }

    /// <summary>
    /// Curried wrapper for the two-hole string formatter used by PairToStringFormatter.
    /// </summary>
    [Serializable]
    internal sealed class StringPairFuncCurried : FSharpFunc<string, FSharpFunc<string, string>>
    {
        public FSharpFunc<string, FSharpFunc<string, string>> Inner;

        internal StringPairFuncCurried(FSharpFunc<string, FSharpFunc<string, string>> inner)
        {
            this.Inner = inner;
        }

        public override FSharpFunc<string, string> Invoke(string value)
        {
            FSharpFunc<string, string> clo2 = this.Inner.Invoke(value);
            return new StringFuncBinder(clo2);
        }
    }

    /// <summary>
    /// Renders a pair as "(a,b)", the same text shape that ParseRelation reads back when names
    /// contain no commas, parentheses or line breaks.
    /// </summary>
    [Serializable]
    internal sealed class PairToStringFormatter : FSharpFunc<Tuple<string, string>, string>
    {
        internal static readonly PairToStringFormatter Instance = new();

        internal PairToStringFormatter()
        {
        }

        public override string Invoke(Tuple<string, string> tupledArg)
        {
            string item = tupledArg.Item1;
            string item2 = tupledArg.Item2;
            var clo = PrintfModule.PrintFormatToStringThen(new PrintfFormat<FSharpFunc<string, FSharpFunc<string, string>>, Unit, string, string, Tuple<string, string>>("(%s,%s)"));
            return FSharpFunc<string, string>.InvokeFast(new StringPairFuncCurried(clo), item, item2);
        }
    }

    [Serializable]
    internal sealed class StringFuncAdapter : FSharpFunc<string, string>
    {
        public FSharpFunc<string, string> Inner;

        internal StringFuncAdapter(FSharpFunc<string, string> inner)
        {
            this.Inner = inner;
        }

        public override string Invoke(string value)
        {
            return this.Inner.Invoke(value);
        }
    }

    /// <summary>
    /// Curried wrapper for the last two holes of the three-hole formatter.
    /// </summary>
    [Serializable]
    internal sealed class StringFuncCurried : FSharpFunc<string, FSharpFunc<string, string>>
    {
        public FSharpFunc<string, FSharpFunc<string, string>> Inner;

        internal StringFuncCurried(FSharpFunc<string, FSharpFunc<string, string>> inner)
        {
            this.Inner = inner;
        }

        public override FSharpFunc<string, string> Invoke(string value)
        {
            FSharpFunc<string, string> clo3 = this.Inner.Invoke(value);
            return new StringFuncAdapter(clo3);
        }
    }

    /// <summary>
    /// Applies the first string to a three-hole formatter and wraps the remaining two-string stage
    /// in a StringFuncCurried.
    /// </summary>
    [Serializable]
    internal sealed class StringFuncCurriedThree : FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>>
    {
        public FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>> Inner;

        internal StringFuncCurriedThree(FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>> inner)
        {
            this.Inner = inner;
        }

        public override FSharpFunc<string, FSharpFunc<string, string>> Invoke(string value)
        {
            FSharpFunc<string, FSharpFunc<string, string>> clo2 = this.Inner.Invoke(value);
            return new StringFuncCurried(clo2);
        }
    }

    /// <summary>
    /// Renders a triple as "(a,b,c)".
    /// </summary>
    [Serializable]
    internal sealed class TripleToStringFormatter : FSharpFunc<Tuple<string, string, string>, string>
    {
        internal static readonly TripleToStringFormatter Instance = new();

        internal TripleToStringFormatter()
        {
        }

        public override string Invoke(Tuple<string, string, string> tupledArg)
        {
            string item = tupledArg.Item1;
            string item2 = tupledArg.Item2;
            string item3 = tupledArg.Item3;
            var clo = PrintfModule.PrintFormatToStringThen(new PrintfFormat<FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>>, Unit, string, string, Tuple<string, string, string>>("(%s,%s,%s)"));
            return FSharpFunc<string, string>.InvokeFast(new StringFuncCurriedThree(clo), item, item2, item3);
        }
    }

    /// <summary>
    /// Holds the elements and relation so a caller can later hand it a StreamWriter; on invocation
    /// it reduces the relation to covering pairs and writes their DOT graph.
    /// </summary>
    [Serializable]
    internal sealed class HasseWriter : FSharpFunc<StreamWriter, Unit>
    {
        public FSharpSet<string> elements;

        public FSharpSet<Tuple<string, string>> rel;

        internal HasseWriter(FSharpSet<string> elements, FSharpSet<Tuple<string, string>> rel)
        {
            this.elements = elements;
            this.rel = rel;
        }

        public override Unit Invoke(StreamWriter writer)
        {
            PartialOrders.Hasse2Dot(writer, PartialOrders.UndoReflexiveTransitiveClosure(this.elements, this.rel));
            // Null is the Unit value returned to F# callers.
            return null;
        }
    }

    /// <summary>
    /// Filter used by UndoReflexiveTransitiveClosure: it keeps a pair only when both of its ends
    /// belong to Elements.
    /// </summary>
    [Serializable]
    internal sealed class PairWithinSetPredicate : FSharpFunc<Tuple<string, string>, bool>
    {
        public FSharpSet<string> Elements;

        internal PairWithinSetPredicate(FSharpSet<string> elements)
        {
            this.Elements = elements;
        }

        public override bool Invoke(Tuple<string, string> tupledArg)
        {
            string item = tupledArg.Item1;
            string item2 = tupledArg.Item2;
            if (SetModule.Contains(item, this.Elements))
            {
                return SetModule.Contains(item2, this.Elements);
            }
            return false;
        }
    }
}
