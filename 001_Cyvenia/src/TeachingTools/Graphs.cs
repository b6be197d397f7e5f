/*
 * Serves a web graph tool: GraphTool parses a semicolon-separated edge list from the query string,
 * draws the given graph, and for each requested check prints the reduction sequence returned by
 * Cyvenia.Core.Graphs as a series of drawings. Drawing goes through a curried chain of F#
 * closures: a factory takes the directed flag, a node-set builder takes the nodes, and a wrapper
 * takes the successor map and hands both to DirectedGraphBuilder. That builder adds edgeless nodes
 * to the map. GraphWriterClosure lets getSvgGraph call Graph2Dot to write the dot text, and the
 * string getSvgGraph returns is written to Console.Out. All output, including the HTML headings,
 * goes to Console.Out.
 */
using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Cyvenia.Core;

namespace Cyvenia.TeachingTools
{
  /// <summary>
  /// Implementation of the graph support tools.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Module)]
  public static partial class Graphs
  {
    /// <summary>
    /// Returns true when the key is present. Get yields null for an absent key, so a key given with
    /// an empty value such as "checkReducible=" still yields an empty string and counts as set.
    /// </summary>
    internal static Boolean HasQueryKey(System.Collections.Specialized.NameValueCollection qscoll, String name)
    {
      String a = qscoll.Get(name);
      if (string.Equals(a, null))
      {
        return false;
      }
      return true;
    }

    /// <summary>
    /// Returns the two-argument DirectedGraphBuilder as a curried function of the node sequence and
    /// the successor map. The directed flag only selects dot's graph or digraph form in Graph2Dot.
    /// </summary>
    internal static FSharpFunc<System.Collections.Generic.IEnumerable<String>, FSharpFunc<FSharpMap<String, FSharpSet<String>>, Microsoft.FSharp.Core.Unit>> CreateGraphProcessor(Boolean directed)
    {
      return new Graphs.DirectedGraphBuilder(directed);
    }

    /// <summary>
    /// Prints one drawing per step of reductSeq; each step is an eliminated node paired with a
    /// successor map. The running node set loses each eliminated node in turn, so a drawing shows
    /// the nodes not yet eliminated plus any keys the step's map still has. Example: nodes {A,B,C}
    /// with steps [(B,m1),(C,m2)] draw {A,C} with m1, then {A} with m2.
    /// </summary>
    internal static void PrintReductionSequence(Boolean directed, FSharpSet<String> nodes, FSharpList<System.Tuple<String, FSharpMap<String, FSharpSet<String>>>> reductSeq)
    {
      // An empty F# list has a null tail, so this detects a sequence with no steps.
      if ((object)reductSeq.TailOrNull == null)
      {
        Microsoft.FSharp.Core.PrintfModule.PrintFormatToTextWriter<Microsoft.FSharp.Core.Unit>((System.IO.TextWriter)Console.Out, new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.Unit, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>("None of the nodes can be eliminated!\n"));
      }
      else
      {
        FSharpSet<String> a = nodes;
        FSharpList<System.Tuple<String, FSharpMap<String, FSharpSet<String>>>> b = reductSeq;
        // b is the current list cell and c is its tail. The loop runs while b is a non-empty cell
        // and stops when b reaches the empty list.
        FSharpList<System.Tuple<String, FSharpMap<String, FSharpSet<String>>>> c = b.TailOrNull;
        while ((object)c != null)
        {
          System.Tuple<String, FSharpMap<String, FSharpSet<String>>> d = b.HeadOrDefault;
          String e = d.Item1;
          FSharpMap<String, FSharpSet<String>> f = d.Item2;
          // Removal is cumulative across iterations because a is reassigned, not rebuilt from
          // nodes.
          a = a.Remove(e);
          // The node name is HTML-encoded before it goes into the heading, since node names come
          // from the query string.
          Microsoft.FSharp.Core.PrintfModule.PrintFormatToTextWriter<Microsoft.FSharp.Core.FSharpFunc<String, Microsoft.FSharp.Core.Unit>>((System.IO.TextWriter)Console.Out, new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<String, Microsoft.FSharp.Core.Unit>, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, String>("<h2>Graph after Eliminating Node %s:</h2>\n\n")).Invoke(System.Net.WebUtility.HtmlEncode(e));
          // Runs the curried drawing chain with the directed flag, then the remaining nodes, then
          // the step's map, ending in DirectedGraphBuilder.Invoke.
          FSharpFunc<bool, FSharpFunc<FSharpSet<String>, FSharpFunc<FSharpMap<String, FSharpSet<String>>, Microsoft.FSharp.Core.Unit>>> func = Graphs.DirectedGraphFactory.Instance;
          FSharpFunc<FSharpMap<String, FSharpSet<String>>, Microsoft.FSharp.Core.Unit> i = func.Invoke(directed).Invoke(a);
          i.Invoke(f);
          b = c;
          c = b.TailOrNull;
        }
      }
    }

    /// <summary>
    /// Writes the graph of the successor map in suc as dot graph: its keys are the nodes, and an
    /// undirected graph has each edge once.
    /// </summary>
    internal static void Graph2Dot(Boolean directed, FSharpRef<FSharpMap<String, FSharpSet<String>>> suc, System.IO.TextWriter ostr)
    {
      // Quotes every name as a dot ID, escaping backslashes before quotes; the reverse order would
      // double the backslashes just added for quotes. Example: a"b becomes "a\"b".
      Func<String, String> id = s => "\"" + s.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
      ostr.Write(directed ? "digraph G {\n" : "graph G {\n");
      ostr.Write("  node [shape=circle,fontname=Courier,fontsize=10,style=filled,fillcolor=bisque];\n");
      FSharpSet<System.Tuple<String, String>> undirectedEdges = SetModule.Empty<System.Tuple<String, String>>();
      // Every key gets its own node statement, so a node with an empty successor set is still
      // drawn. Targets that are not keys appear only through edges.
      foreach (System.Collections.Generic.KeyValuePair<String, FSharpSet<String>> kv in suc.contents)
      {
        ostr.Write("  " + id(kv.Key) + ";\n");
        foreach (String t in kv.Value)
        {
          if (directed)
          {
            ostr.Write("  " + id(kv.Key) + " -> " + id(t) + ";\n");
          }
          else
          {
            // Endpoints are put in ordinal order before the pair is added to the set. Example: key
            // "b" with successor "a" and key "a" with successor "b" both give ("a","b"), and a
            // self-loop (a,a) is kept once.
            undirectedEdges = undirectedEdges.Add(string.CompareOrdinal(kv.Key, t) <= 0 ? new System.Tuple<String, String>(kv.Key, t) : new System.Tuple<String, String>(t, kv.Key));
          }
        }
      }
      // Undirected edges are written after all node statements, in the set's sorted order.
      foreach (System.Tuple<String, String> e in undirectedEdges)
      {
        ostr.Write("  " + id(e.Item1) + " -- " + id(e.Item2) + ";\n");
      }
      ostr.Write("}\n");
    }

    /// <summary>
    /// Splits on commas and parentheses, drops empty pieces, and takes the first two pieces as
    /// source and target. For example, "(a, b)" gives ("a","b"). Pieces after the second are
    /// ignored, and input with fewer than two pieces makes a[1] throw IndexOutOfRangeException.
    /// </summary>
    internal static System.Tuple<String, String> ParseEdge(String s)
    {
      String[] a = s.Trim().Split(new char[] { ',', '(', ')' }, StringSplitOptions.RemoveEmptyEntries);
      return new System.Tuple<String, String>(a[0].Trim(), a[1].Trim());
    }

    /// <summary>
    /// Identity function over strings, shared through Instance.
    /// </summary>
    [Serializable()]
    internal sealed class IdentityStringFunction : FSharpFunc<String, String>
    {

      [System.Diagnostics.DebuggerNonUserCode()]
      internal IdentityStringFunction()
      {
      }
      public override String Invoke(String s)
      {
        return s;
      }
      internal static readonly IdentityStringFunction Instance = new IdentityStringFunction();
    }

    /// <summary>
    /// Same behaviour as IdentityStringFunction, as a separate class with its own Instance.
    /// </summary>
    [Serializable()]
    internal sealed class IdentityStringFunctionAlt : FSharpFunc<String, String>
    {

      [System.Diagnostics.DebuggerNonUserCode()]
      internal IdentityStringFunctionAlt()
      {
      }
      public override String Invoke(String s)
      {
        return s;
      }
      internal static readonly IdentityStringFunctionAlt Instance = new IdentityStringFunctionAlt();
    }

    /// <summary>
    /// Binds the directed flag and the successor map so that getSvgGraph can call it with a
    /// StreamWriter. Invoke writes the dot text through Graph2Dot and returns null, the runtime
    /// value of F# unit.
    /// </summary>
    [Serializable()]
    internal sealed class GraphWriterClosure : FSharpFunc<System.IO.StreamWriter, Microsoft.FSharp.Core.Unit>
    {
      public bool directed;
      public FSharpRef<FSharpMap<String, FSharpSet<String>>> Successors;

      [System.Diagnostics.DebuggerNonUserCode()]
      internal GraphWriterClosure(bool directed, FSharpRef<FSharpMap<String, FSharpSet<String>>> suc)
      {
        this.directed = directed;
        this.Successors = suc;
      }
      public override Microsoft.FSharp.Core.Unit Invoke(System.IO.StreamWriter arg00)
      {
        Graphs.Graph2Dot(directed, Successors, arg00);
        return null;
      }
    }

    [Serializable()]
    internal sealed partial class DirectedGraphBuilder : OptimizedClosures.FSharpFunc<System.Collections.Generic.IEnumerable<String>, FSharpMap<String, FSharpSet<String>>, Microsoft.FSharp.Core.Unit>
    {
      /// <summary>
      /// Passed on to GraphWriterClosure, where it selects digraph or graph output.
      /// </summary>
      public bool directed;

      [System.Diagnostics.DebuggerNonUserCode()]
      internal DirectedGraphBuilder(bool directed)
      {
        this.directed = directed;
      }

      /// <summary>
      /// Prints the graph with the given nodes and successor map as SVG drawn by dot; a node
      /// without edges is drawn as well.
      /// </summary>
      public override Microsoft.FSharp.Core.Unit Invoke(System.Collections.Generic.IEnumerable<String> nodes, FSharpMap<String, FSharpSet<String>> suc)
      {
        // suc is an immutable F# map, so Add returns a new map and the caller's map is left
        // unchanged.
        FSharpMap<String, FSharpSet<String>> graph = suc;
        foreach (String n in nodes)
        {
          // Nodes missing from the map get an empty successor set, because Graph2Dot writes node
          // statements only for map keys. Example: nodes {A,B,C} with map {A:{B}} becomes {A:{B},
          // B:{}, C:{}}.
          if (!graph.ContainsKey(n))
          {
            graph = graph.Add(n, SetModule.Empty<String>());
          }
        }
        // The dot executable path is fixed. The string getSvgGraph returns is written to standard
        // output, followed by a newline.
        Console.Out.Write(Cyvenia.Core.Graphs.getSvgGraph("/usr/bin/dot", new GraphWriterClosure(directed, new FSharpRef<FSharpMap<String, FSharpSet<String>>>(graph))) + "\n");
        return null;
      }
    }

    /// <summary>
    /// Forwards the successor map to the wrapped consumer; this is the last stage of the curried
    /// drawing chain.
    /// </summary>
    [Serializable()]
    internal sealed class GraphActionWrapper : FSharpFunc<FSharpMap<String, FSharpSet<String>>, Microsoft.FSharp.Core.Unit>
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<FSharpMap<String, FSharpSet<String>>, Microsoft.FSharp.Core.Unit> Consumer;

      [System.Diagnostics.DebuggerNonUserCode()]
      internal GraphActionWrapper(FSharpFunc<FSharpMap<String, FSharpSet<String>>, Microsoft.FSharp.Core.Unit> clo2)
      {
        this.Consumer = clo2;
      }
      public override Microsoft.FSharp.Core.Unit Invoke(FSharpMap<String, FSharpSet<String>> arg20)
      {
        return Consumer.Invoke(arg20);
      }
    }

    /// <summary>
    /// Applies Builder to the node set, viewed as a sequence, and wraps the resulting one-argument
    /// function in GraphActionWrapper.
    /// </summary>
    [Serializable()]
    internal sealed class NodeSetBuilder : FSharpFunc<FSharpSet<String>, FSharpFunc<FSharpMap<String, FSharpSet<String>>, Microsoft.FSharp.Core.Unit>>
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<System.Collections.Generic.IEnumerable<String>, FSharpFunc<FSharpMap<String, FSharpSet<String>>, Microsoft.FSharp.Core.Unit>> Builder;

      [System.Diagnostics.DebuggerNonUserCode()]
      internal NodeSetBuilder(FSharpFunc<System.Collections.Generic.IEnumerable<String>, FSharpFunc<FSharpMap<String, FSharpSet<String>>, Microsoft.FSharp.Core.Unit>> clo1)
      {
        this.Builder = clo1;
      }
      public override FSharpFunc<FSharpMap<String, FSharpSet<String>>, Microsoft.FSharp.Core.Unit> Invoke(FSharpSet<String> arg10)
      {
        FSharpFunc<FSharpMap<String, FSharpSet<String>>, Microsoft.FSharp.Core.Unit> a = Builder.Invoke((System.Collections.Generic.IEnumerable<String>)arg10);
        return new GraphActionWrapper(a);
      }
    }

    /// <summary>
    /// First stage of the chain: maps the directed flag to a NodeSetBuilder around
    /// CreateGraphProcessor. So Instance.Invoke(d).Invoke(nodes).Invoke(map) ends in
    /// DirectedGraphBuilder.Invoke(nodes, map).
    /// </summary>
    [Serializable()]
    internal sealed class DirectedGraphFactory : FSharpFunc<bool, FSharpFunc<FSharpSet<String>, FSharpFunc<FSharpMap<String, FSharpSet<String>>, Microsoft.FSharp.Core.Unit>>>
    {

      [System.Diagnostics.DebuggerNonUserCode()]
      internal DirectedGraphFactory()
      {
      }
      public override FSharpFunc<FSharpSet<String>, FSharpFunc<FSharpMap<String, FSharpSet<String>>, Microsoft.FSharp.Core.Unit>> Invoke(bool arg00)
      {
        FSharpFunc<System.Collections.Generic.IEnumerable<String>, FSharpFunc<FSharpMap<String, FSharpSet<String>>, Microsoft.FSharp.Core.Unit>> a = Graphs.CreateGraphProcessor(arg00);
        return new NodeSetBuilder(a);
      }
      internal static readonly DirectedGraphFactory Instance = new DirectedGraphFactory();
    }

    /// <summary>
    /// Returns the edge source (Item1); used with SetModule.Map to collect every source node.
    /// </summary>
    [Serializable()]
    internal sealed class FirstItemSelector : FSharpFunc<System.Tuple<String, String>, String>
    {

      [System.Diagnostics.DebuggerNonUserCode()]
      internal FirstItemSelector()
      {
      }
      public override String Invoke(System.Tuple<String, String> tupledArg)
      {
        String a;
        String b;
        a = tupledArg.Item2;
        b = tupledArg.Item1;
        return b;
      }
      internal static readonly FirstItemSelector Instance = new FirstItemSelector();
    }

    /// <summary>
    /// Returns the edge target (Item2); used with SetModule.Map to collect every target node.
    /// </summary>
    [Serializable()]
    internal sealed class SecondItemSelector : FSharpFunc<System.Tuple<String, String>, String>
    {

      [System.Diagnostics.DebuggerNonUserCode()]
      internal SecondItemSelector()
      {
      }
      public override String Invoke(System.Tuple<String, String> tupledArg)
      {
        String a;
        String b;
        a = tupledArg.Item2;
        b = tupledArg.Item1;
        return a;
      }
      internal static readonly SecondItemSelector Instance = new SecondItemSelector();
    }

    /// <summary>
    /// Same forwarding as GraphActionWrapper.
    /// </summary>
    [Serializable()]
    internal sealed class GraphActionWrapperAlt : FSharpFunc<FSharpMap<String, FSharpSet<String>>, Microsoft.FSharp.Core.Unit>
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<FSharpMap<String, FSharpSet<String>>, Microsoft.FSharp.Core.Unit> Consumer;

      [System.Diagnostics.DebuggerNonUserCode()]
      internal GraphActionWrapperAlt(FSharpFunc<FSharpMap<String, FSharpSet<String>>, Microsoft.FSharp.Core.Unit> clo2)
      {
        this.Consumer = clo2;
      }
      public override Microsoft.FSharp.Core.Unit Invoke(FSharpMap<String, FSharpSet<String>> arg20)
      {
        return Consumer.Invoke(arg20);
      }
    }

    /// <summary>
    /// Same as NodeSetBuilder, but it wraps the result in GraphActionWrapperAlt.
    /// </summary>
    [Serializable()]
    internal sealed class NodeSetBuilderAlt : FSharpFunc<FSharpSet<String>, FSharpFunc<FSharpMap<String, FSharpSet<String>>, Microsoft.FSharp.Core.Unit>>
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<System.Collections.Generic.IEnumerable<String>, FSharpFunc<FSharpMap<String, FSharpSet<String>>, Microsoft.FSharp.Core.Unit>> Builder;

      [System.Diagnostics.DebuggerNonUserCode()]
      internal NodeSetBuilderAlt(FSharpFunc<System.Collections.Generic.IEnumerable<String>, FSharpFunc<FSharpMap<String, FSharpSet<String>>, Microsoft.FSharp.Core.Unit>> clo1)
      {
        this.Builder = clo1;
      }
      public override FSharpFunc<FSharpMap<String, FSharpSet<String>>, Microsoft.FSharp.Core.Unit> Invoke(FSharpSet<String> arg10)
      {
        FSharpFunc<FSharpMap<String, FSharpSet<String>>, Microsoft.FSharp.Core.Unit> a = Builder.Invoke((System.Collections.Generic.IEnumerable<String>)arg10);
        return new GraphActionWrapperAlt(a);
      }
    }

    /// <summary>
    /// Builds the same chain as DirectedGraphFactory from the Alt classes. GraphTool uses this one
    /// to draw the given graph.
    /// </summary>
    [Serializable()]
    internal sealed class DirectedGraphFactoryAlt : FSharpFunc<bool, FSharpFunc<FSharpSet<String>, FSharpFunc<FSharpMap<String, FSharpSet<String>>, Microsoft.FSharp.Core.Unit>>>
    {

      [System.Diagnostics.DebuggerNonUserCode()]
      internal DirectedGraphFactoryAlt()
      {
      }
      public override FSharpFunc<FSharpSet<String>, FSharpFunc<FSharpMap<String, FSharpSet<String>>, Microsoft.FSharp.Core.Unit>> Invoke(bool arg00)
      {
        FSharpFunc<System.Collections.Generic.IEnumerable<String>, FSharpFunc<FSharpMap<String, FSharpSet<String>>, Microsoft.FSharp.Core.Unit>> a = Graphs.CreateGraphProcessor(arg00);
        return new NodeSetBuilderAlt(a);
      }
      internal static readonly DirectedGraphFactoryAlt Instance = new DirectedGraphFactoryAlt();
    }

    /// <summary>
    /// The graph support tool.
    /// </summary>
    /// <param name="qscoll">The NameValueCollection of the query string of the URL.</param>
    public static void GraphTool(System.Collections.Specialized.NameValueCollection qscoll)
    {
      // The graph key is required: Get returns null when it is absent, and the Trim below then
      // throws NullReferenceException.
      String a = qscoll.Get("graph");
      bool b = HasQueryKey(qscoll, "checkReducible");
      bool c = HasQueryKey(qscoll, "checkSeriesParallel");
      bool d = HasQueryKey(qscoll, "checkGeneralizedSeriesParallel");
      // Edges are separated by semicolons, and empty entries from doubled or trailing separators
      // are dropped. Example: "(a,b);(b,c);" gives two edge strings.
      String[] e = a.Trim().Split(";", StringSplitOptions.RemoveEmptyEntries);
      System.Tuple<String, String>[] edges = new System.Tuple<String, String>[e.Length];
      for (int idx = 0; idx < edges.Length; idx++)
      {
        edges[idx] = ParseEdge(e[idx]);
      }
      // Because this is a set, a repeated edge counts once.
      FSharpSet<System.Tuple<String, String>> f = Microsoft.FSharp.Collections.SetModule.OfArray<System.Tuple<String, String>>(edges);
      FSharpSet<String> g = Microsoft.FSharp.Collections.SetModule.Map<System.Tuple<String, String>, String>((FSharpFunc<System.Tuple<String, String>, String>)Graphs.FirstItemSelector.Instance, f);
      FSharpSet<String> h = Microsoft.FSharp.Collections.SetModule.Map<System.Tuple<String, String>, String>((FSharpFunc<System.Tuple<String, String>, String>)Graphs.SecondItemSelector.Instance, f);
      // Set union of sources and targets. Nodes come only from edge endpoints, so a node without
      // edges cannot be entered. Example: (a,b);(b,c) gives {a,b,c}.
      FSharpSet<String> i = g + h;
      // Rel2Map's result serves as the successor map for every drawing of the given graph.
      FSharpMap<String, FSharpSet<String>> j = Cyvenia.Core.Graphs.Rel2Map<String>(f);
      Microsoft.FSharp.Core.PrintfModule.PrintFormatToTextWriter<Microsoft.FSharp.Core.Unit>((System.IO.TextWriter)Console.Out, new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.Unit, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>("<h1>Given Graph:</h1>\n\n"));
      FSharpFunc<bool, FSharpFunc<FSharpSet<String>, FSharpFunc<FSharpMap<String, FSharpSet<String>>, Microsoft.FSharp.Core.Unit>>> m = Graphs.DirectedGraphFactoryAlt.Instance;
      // The given graph is always drawn as directed, whichever checks are requested.
      FSharpFunc<FSharpMap<String, FSharpSet<String>>, Microsoft.FSharp.Core.Unit> o = m.Invoke(true).Invoke(i);
      o.Invoke(j);
      // Each requested check runs independently on the same edge set, in a fixed order: reducible,
      // series-parallel, then generalized series-parallel.
      if (b)
      {
        // Item1 is the reduction sequence, and Item2 is the node set handed to
        // PrintReductionSequence as its starting nodes.
        System.Tuple<FSharpList<System.Tuple<String, FSharpMap<String, FSharpSet<String>>>>, FSharpSet<String>, FSharpMap<String, FSharpSet<String>>, FSharpMap<String, FSharpSet<String>>> q = Cyvenia.Core.Graphs.CheckReducible<String>(f);
        FSharpList<System.Tuple<String, FSharpMap<String, FSharpSet<String>>>> r = q.Item1;
        FSharpSet<String> s = q.Item2;
        Microsoft.FSharp.Core.PrintfModule.PrintFormatToTextWriter<Microsoft.FSharp.Core.Unit>((System.IO.TextWriter)Console.Out, new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.Unit, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>("<h1>Checking for Reducible Graph:</h1>\n\n"));
        // Reducibility steps are drawn as directed graphs.
        Graphs.PrintReductionSequence(true, s, r);
      }
      if (c)
      {
        System.Tuple<FSharpList<System.Tuple<String, FSharpMap<String, FSharpSet<String>>>>, FSharpSet<String>, FSharpMap<String, FSharpSet<String>>, FSharpMap<String, FSharpSet<String>>> w = Cyvenia.Core.Graphs.CheckSeriesParallel<String>(f);
        FSharpList<System.Tuple<String, FSharpMap<String, FSharpSet<String>>>> x = w.Item1;
        FSharpSet<String> y = w.Item2;
        Microsoft.FSharp.Core.PrintfModule.PrintFormatToTextWriter<Microsoft.FSharp.Core.Unit>((System.IO.TextWriter)Console.Out, new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.Unit, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>("<h1>Checking for Series-Parallel Graph:</h1>\n\n"));
        // Series-parallel steps are drawn undirected, so Graph2Dot merges opposite edges into one.
        Graphs.PrintReductionSequence(false, y, x);
      }
      if (d)
      {
        System.Tuple<FSharpList<System.Tuple<String, FSharpMap<String, FSharpSet<String>>>>, FSharpSet<String>, FSharpMap<String, FSharpSet<String>>, FSharpMap<String, FSharpSet<String>>> bb = Cyvenia.Core.Graphs.CheckGeneralizedSeriesParallel<String>(f);
        FSharpList<System.Tuple<String, FSharpMap<String, FSharpSet<String>>>> cb = bb.Item1;
        FSharpSet<String> db = bb.Item2;
        Microsoft.FSharp.Core.PrintfModule.PrintFormatToTextWriter<Microsoft.FSharp.Core.Unit>((System.IO.TextWriter)Console.Out, new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.Unit, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>("<h1>Checking for Generalized Series-Parallel Graph:</h1>\n\n"));
        // Generalized series-parallel steps are also drawn undirected.
        Graphs.PrintReductionSequence(false, db, cb);
      }
    }
  }
}
