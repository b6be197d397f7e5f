using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Cyvenia.Core;

/// <summary>
/// The parts of Graphs that its functions in Graphs.cs and the graph teaching tool call:
/// levelization of acyclic relations, relations as successor maps, the elimination sequences of the
/// reducibility and (generalized) series-parallel checks, the bottleneck of an augmenting path, and
/// drawing a graph with Graphviz.
/// </summary>
public static partial class Graphs
{
  /// <summary>
  /// Relation given as a set of pairs, as a map from each node with successors to its successors.
  /// </summary>
  public static FSharpMap<a, FSharpSet<a>> Rel2Map<a>(FSharpSet<Tuple<a, a>> rel)
  {
    FSharpMap<a, FSharpSet<a>> m = MapModule.Empty<a, FSharpSet<a>>();
    foreach (Tuple<a, a> e in rel)
    {
      m = m.Add(e.Item1, GetSuccessors(m, e.Item1).Add(e.Item2));
    }
    return m;
  }

  /// <summary>
  /// The levels of the nodes reachable from the roots (rootsOpt, or else the nodes without
  /// predecessors) in an acyclic relation: the level of a node is the length of the longest path
  /// from a root to it. Returns the map from nodes to levels and the array of the levels' node
  /// sets. A cycle among the reachable nodes is an error.
  /// </summary>
  public static Tuple<FSharpMap<a, int>, FSharpSet<a>[]> LevelizeAcyclicRel<a>(FSharpOption<FSharpSet<a>> rootsOpt, FSharpMap<a, FSharpSet<a>> mSuc)
  {
    FSharpSet<a> roots;
    if (rootsOpt != null)
    {
      roots = rootsOpt.Value;
    }
    else
    {
      FSharpSet<a> nodes = SetModule.Empty<a>();
      FSharpSet<a> targets = SetModule.Empty<a>();
      foreach (KeyValuePair<a, FSharpSet<a>> kv in mSuc)
      {
        nodes = nodes.Add(kv.Key) + kv.Value;
        targets = targets + kv.Value;
      }
      roots = nodes - targets;
    }
    // the reachable nodes and, for each, the number of its reachable predecessors
    FSharpSet<a> reach = roots;
    FSharpList<a> todo = SetModule.ToList(roots);
    while (!todo.IsEmpty)
    {
      a x = todo.Head;
      todo = todo.Tail;
      foreach (a y in GetSuccessors(mSuc, x))
      {
        if (!reach.Contains(y))
        {
          reach = reach.Add(y);
          todo = FSharpList<a>.Cons(y, todo);
        }
      }
    }
    FSharpMap<a, int> preds = MapModule.Empty<a, int>();
    foreach (a x in reach)
    {
      foreach (a y in GetSuccessors(mSuc, x))
      {
        preds = preds.Add(y, checked((preds.ContainsKey(y) ? preds[y] : 0) + 1));
      }
    }
    // Kahn's algorithm: a node gets its level when all its predecessors have theirs
    FSharpMap<a, int> levelMap = MapModule.Empty<a, int>();
    List<FSharpSet<a>> levels = new List<FSharpSet<a>>();
    FSharpSet<a> front = SetModule.Filter(FuncConvert.FromFunc((a x) => !preds.ContainsKey(x)), reach);
    int level = 0;
    while (!front.IsEmpty)
    {
      levels.Add(front);
      FSharpSet<a> next = SetModule.Empty<a>();
      foreach (a x in front)
      {
        levelMap = levelMap.Add(x, level);
        foreach (a y in GetSuccessors(mSuc, x))
        {
          int n = checked(preds[y] - 1);
          preds = preds.Add(y, n);
          if (n == 0) next = next.Add(y);
        }
      }
      front = next;
      level = checked(level + 1);
    }
    if (levelMap.Count != reach.Count)
    {
      throw new Global.InternalException("LevelizeAcyclicRel: the relation is cyclic");
    }
    return new Tuple<FSharpMap<a, int>, FSharpSet<a>[]>(levelMap, levels.ToArray());
  }

  /// <summary>
  /// The capacity by which the flow can be augmented along path: the least residual capacity of
  /// its edges in the residual graph rsdg.
  /// </summary>
  internal static int PathCapacity<node>(FSharpRef<FSharpMap<Tuple<node, node>, Tuple<bool, int>>> rsdg, FSharpList<node> path)
  {
    int cap = int.MaxValue;
    node from = path.Head;
    foreach (node to in path.Tail)
    {
      cap = Math.Min(cap, rsdg.contents[Tuple.Create(from, to)].Item2);
      from = to;
    }
    return cap;
  }

  /// <summary>
  /// The predecessor map of a successor map (every node of the relation is a key).
  /// </summary>
  internal static FSharpMap<a, FSharpSet<a>> InvertRel<a>(FSharpSet<a> nodes, FSharpMap<a, FSharpSet<a>> mSuc)
  {
    FSharpMap<a, FSharpSet<a>> mPre = MapModule.Empty<a, FSharpSet<a>>();
    foreach (a x in nodes)
    {
      mPre = mPre.Add(x, SetModule.Empty<a>());
    }
    foreach (KeyValuePair<a, FSharpSet<a>> kv in mSuc)
    {
      foreach (a y in kv.Value)
      {
        mPre = mPre.Add(y, mPre[y].Add(kv.Key));
      }
    }
    return mPre;
  }

  internal static void AddEdge<a>(FSharpRef<FSharpMap<a, FSharpSet<a>>> mSuc, FSharpRef<FSharpMap<a, FSharpSet<a>>> mPre, a x, a y)
  {
    mSuc.contents = mSuc.contents.Add(x, GetSuccessors(mSuc.contents, x).Add(y));
    mPre.contents = mPre.contents.Add(y, GetSuccessors(mPre.contents, y).Add(x));
  }

  /// <summary>
  /// Removes node n with all its edges.
  /// </summary>
  internal static void RemoveNode<a>(FSharpRef<FSharpMap<a, FSharpSet<a>>> mSuc, FSharpRef<FSharpMap<a, FSharpSet<a>>> mPre, a n)
  {
    foreach (a p in GetSuccessors(mPre.contents, n))
    {
      mSuc.contents = mSuc.contents.Add(p, GetSuccessors(mSuc.contents, p).Remove(n));
    }
    foreach (a s in GetSuccessors(mSuc.contents, n))
    {
      mPre.contents = mPre.contents.Add(s, GetSuccessors(mPre.contents, s).Remove(n));
    }
    mSuc.contents = mSuc.contents.Remove(n);
    mPre.contents = mPre.contents.Remove(n);
  }

  /// <summary>
  /// Eliminates nodes of the graph of rel as long as the rule eliminate finds one (self-loops are
  /// removed before each step): eliminate gets the current maps and a node, and rewires the edges
  /// of the node if it can be eliminated. Returns the elimination sequence (each node with the
  /// successor map after its removal), the node set, and the final successor and predecessor maps.
  /// </summary>
  internal static Tuple<FSharpList<Tuple<a, FSharpMap<a, FSharpSet<a>>>>, FSharpSet<a>, FSharpMap<a, FSharpSet<a>>, FSharpMap<a, FSharpSet<a>>> EliminateNodes<a>(
   FSharpSet<Tuple<a, a>> rel, Func<FSharpRef<FSharpMap<a, FSharpSet<a>>>, FSharpRef<FSharpMap<a, FSharpSet<a>>>, a, bool> eliminate)
  {
    FSharpSet<a> nodes = SetModule.Empty<a>();
    foreach (Tuple<a, a> e in rel)
    {
      nodes = nodes.Add(e.Item1).Add(e.Item2);
    }
    FSharpMap<a, FSharpSet<a>> suc0 = Rel2Map(rel);
    foreach (a x in nodes)
    {
      suc0 = suc0.Add(x, GetSuccessors(suc0, x));
    }
    FSharpRef<FSharpMap<a, FSharpSet<a>>> mSuc = new FSharpRef<FSharpMap<a, FSharpSet<a>>>(suc0);
    FSharpRef<FSharpMap<a, FSharpSet<a>>> mPre = new FSharpRef<FSharpMap<a, FSharpSet<a>>>(InvertRel(nodes, suc0));
    FSharpList<Tuple<a, FSharpMap<a, FSharpSet<a>>>> seq = FSharpList<Tuple<a, FSharpMap<a, FSharpSet<a>>>>.Empty;
    bool progress = true;
    while (progress)
    {
      RemoveSelfLoops(mSuc, mPre, null);
      progress = false;
      foreach (KeyValuePair<a, FSharpSet<a>> kv in mSuc.contents)
      {
        if (mSuc.contents.Count > 1 && eliminate(mSuc, mPre, kv.Key))
        {
          RemoveNode(mSuc, mPre, kv.Key);
          seq = FSharpList<Tuple<a, FSharpMap<a, FSharpSet<a>>>>.Cons(new Tuple<a, FSharpMap<a, FSharpSet<a>>>(kv.Key, mSuc.contents), seq);
          progress = true;
          break;
        }
      }
    }
    return new Tuple<FSharpList<Tuple<a, FSharpMap<a, FSharpSet<a>>>>, FSharpSet<a>, FSharpMap<a, FSharpSet<a>>, FSharpMap<a, FSharpSet<a>>>(
     ListModule.Reverse(seq), nodes, mSuc.contents, mPre.contents);
  }

  /// <summary>
  /// Reducibility of a flow graph by the transformations T1 (remove a self-loop) and T2 (a node
  /// with a single predecessor is merged into it: its successors become successors of the
  /// predecessor). The graph is reducible if this ends with a single node.
  /// </summary>
  public static Tuple<FSharpList<Tuple<a, FSharpMap<a, FSharpSet<a>>>>, FSharpSet<a>, FSharpMap<a, FSharpSet<a>>, FSharpMap<a, FSharpSet<a>>> CheckReducible<a>(FSharpSet<Tuple<a, a>> rel)
  {
    return EliminateNodes(rel, (mSuc, mPre, n) =>
    {
      FSharpSet<a> pre = GetSuccessors(mPre.contents, n);
      if (pre.Count != 1) return false;
      a p = pre.MinimumElement;
      foreach (a s in GetSuccessors(mSuc.contents, n))
      {
        AddEdge(mSuc, mPre, p, s);
      }
      return true;
    });
  }

  /// <summary>
  /// A series reduction: a node with a single predecessor p and a single successor s (p and s
  /// distinct) is replaced by the edge from p to s. Parallel edges merge by themselves, as the
  /// maps hold sets.
  /// </summary>
  internal static bool SeriesReduce<a>(FSharpRef<FSharpMap<a, FSharpSet<a>>> mSuc, FSharpRef<FSharpMap<a, FSharpSet<a>>> mPre, a n)
  {
    FSharpSet<a> pre = GetSuccessors(mPre.contents, n);
    FSharpSet<a> suc = GetSuccessors(mSuc.contents, n);
    if (pre.Count != 1 || suc.Count != 1 || pre.Equals(suc)) return false;
    AddEdge(mSuc, mPre, pre.MinimumElement, suc.MinimumElement);
    return true;
  }

  /// <summary>
  /// Series-parallel check of a two-terminal graph: series reductions (and the merging of parallel
  /// edges) until no node can be eliminated; the graph is series-parallel if a single edge remains.
  /// </summary>
  public static Tuple<FSharpList<Tuple<a, FSharpMap<a, FSharpSet<a>>>>, FSharpSet<a>, FSharpMap<a, FSharpSet<a>>, FSharpMap<a, FSharpSet<a>>> CheckSeriesParallel<a>(FSharpSet<Tuple<a, a>> rel)
  {
    return EliminateNodes(rel, (mSuc, mPre, n) => mSuc.contents.Count > 2 && SeriesReduce(mSuc, mPre, n));
  }

  /// <summary>
  /// Generalized series-parallel check: as CheckSeriesParallel, and a dangling node (a single
  /// edge to or from it, and no other) is removed as well.
  /// </summary>
  public static Tuple<FSharpList<Tuple<a, FSharpMap<a, FSharpSet<a>>>>, FSharpSet<a>, FSharpMap<a, FSharpSet<a>>, FSharpMap<a, FSharpSet<a>>> CheckGeneralizedSeriesParallel<a>(FSharpSet<Tuple<a, a>> rel)
  {
    return EliminateNodes(rel, (mSuc, mPre, n) =>
      mSuc.contents.Count > 2 && (GetSuccessors(mPre.contents, n).Count + GetSuccessors(mSuc.contents, n).Count == 1 || SeriesReduce(mSuc, mPre, n)));
  }

  /// <summary>
  /// Draws a graph with Graphviz: writeDot writes the graph in the dot language to the standard
  /// input of the program dotPath (called with -Tsvg), and the SVG it prints is returned, from its
  /// svg element on (so that it can stand inside an HTML page).
  /// </summary>
  public static string getSvgGraph(string dotPath, FSharpFunc<StreamWriter, Unit> writeDot)
  {
    ProcessStartInfo psi = new ProcessStartInfo(dotPath, "-Tsvg")
    {
      UseShellExecute = false,
      RedirectStandardInput = true,
      RedirectStandardOutput = true,
      RedirectStandardError = true,
    };
    using (Process p = Process.Start(psi))
    {
      Task<string> output = p.StandardOutput.ReadToEndAsync();
      Task<string> errors = p.StandardError.ReadToEndAsync();
      writeDot.Invoke(p.StandardInput);
      p.StandardInput.Close();
      string svg = output.Result;
      p.WaitForExit();
      if (p.ExitCode != 0)
      {
        throw new Global.InternalException("getSvgGraph: " + dotPath + " failed: " + errors.Result);
      }
      int i = svg.IndexOf("<svg", StringComparison.Ordinal);
      return i > 0 ? svg.Substring(i) : svg;
    }
  }
}
