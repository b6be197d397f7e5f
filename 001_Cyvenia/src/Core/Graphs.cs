using System;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Cyvenia.Core;

/// Utility functions to compute graphs
public static partial class Graphs
{
  /// <summary>Make a relation transitively reduced</summary>
  ///
  /// <param name="rootsOpt">Optional set of roots of the graph</param>
  /// <param name="mSuc">Relation represented as a map, mapping nodes to their successors</param>
  /// <returns>Transitivly reduced relation</returns>
  public static FSharpMap<a, FSharpSet<a>> TransReduceRel<a>(FSharpOption<FSharpSet<a>> rootsOpt, FSharpMap<a, FSharpSet<a>> mSuc)
  {
    // Only for its failure on a cyclic relation: the reduction needs no levels.
    LevelizeAcyclicRel(rootsOpt, mSuc);
    return MapModule.Map(new ImpliedSuccessorFilter<a>(mSuc), mSuc);
  }

  /// <summary>Topologically sorted nodes of a graph</summary>
  ///
  /// <param name="rootsOpt">Optional set of roots of the graph</param>
  /// <param name="mSuc">Relation of the graph represented as a map,
  /// mapping nodes to their successors</param>
  /// <returns>All nodes of the graph in ascending order</returns>
  public static a[] TotalOrderRel<a>(
   FSharpOption<FSharpSet<a>> rootsOpt,
   FSharpMap<a, FSharpSet<a>> mSuc)
  {
    var tuple = LevelizeAcyclicRel(rootsOpt, mSuc);
    FSharpSet<a>[] levelArray = tuple.Item2;

    // Levels are concatenated in array order; within each level, nodes follow the set's sorted
    // order.
    return ArrayModule.Concat(levelArray.Select(level => level.ToArray()));
  }

  ////////////////////////////////////////////////////////////////////////
  // The following functions belong actually to a flow network library: //

  internal static FSharpFunc<b, FSharpFunc<FSharpSet<a>, FSharpSet<a>>> MakeSuccessorDifference<a, b>(
   FSharpRef<FSharpMap<a, FSharpSet<a>>> dom) =>
    new ExcludeReachableSets<a, b>(dom);

  // The following is certainly not very efficient, but should work. Worst
  // case behavior is O(|V||E|) = O(|V|^3).

  /// <summary>Does a path exist in a relation?</summary>
  ///
  /// <param name="rel">Relation represented as a map, mapping nodes to their successors</param>
  /// <param name="x0">First node</param>
  /// <param name="x1">Second node</param>
  /// <returns>Is node 1 reachable from node 0?</returns>
  public static bool ReachableRel<a>(a x0, a x1, FSharpMap<a, FSharpSet<a>> rel)
  {
    // reduce to "fast" equality comparison
    if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(x1, x0)) return true;
    // now recursively search for the end node
    FSharpSet<a> front = new FSharpSet<a>(FSharpList<a>.Cons(x0, FSharpList<a>.Empty));
    FSharpSet<a> visited = SetModule.Empty<a>();
    var found = false;
    while (!(found || front.IsEmpty))
    {
      var d = SetModule.MinElement(front);
      FSharpSet<a> succs;
      try
      {
        succs = rel[d];
      }
      catch
      {
        succs = new FSharpSet<a>(FSharpList<a>.Empty);
      }
      visited = visited.Add(d);
      // Only unvisited successors join the front, so each node is expanded at most once and cycles
      // terminate.
      front = (succs - visited) + front.Remove(d);
      // The search stops as soon as x1 is a direct successor of the node just expanded, without
      // expanding x1 itself.
      found = succs.Contains(x1);
    }
    return found;
  }

  internal static FSharpSet<a> GetSuccessors<a>(FSharpMap<a, FSharpSet<a>> graph, a v)
  {
    FSharpSet<a> set;
    try
    {
      set = graph[v];
    }
    catch
    {
      set = SetModule.Empty<a>();
    }
    return set;
  }

  internal static void AdjustFlowAlongPath<node>(
   FSharpRef<FSharpMap<Tuple<node, node>, int>> flow,
   FSharpRef<FSharpMap<Tuple<node, node>, Tuple<bool, int>>> rsdg, FSharpList<node> path)
  {
    // The same increment from PathCapacity is applied to every edge of the path, so all edges change by the
    // same amount.
    var capacity = PathCapacity(rsdg, path);
    node from = path[0];
    FSharpList<node> tail = ListModule.Tail(path);
    foreach (node to in tail)
    {
      // Every consecutive pair on the path must be a key of rsdg, or the lookup throws.
      bool forward = rsdg.contents[Tuple.Create(from, to)].Item1;
      if (forward)
      {
        var lflow = flow.contents[Tuple.Create(from, to)];
        flow.contents = flow.contents.Add(Tuple.Create(from, to), checked(lflow + capacity));
      }
      else
      {
        var lflow = flow.contents[Tuple.Create(to, from)];
        flow.contents = flow.contents.Add(Tuple.Create(to, from), checked(lflow - capacity));
      }
      from = to;
    }
  }

  internal static FSharpList<a> RemoveSelfLoops<a>(
   FSharpRef<FSharpMap<a, FSharpSet<a>>> mSuc, FSharpRef<FSharpMap<a, FSharpSet<a>>> mPre, Unit unitVar0)
  {
    FSharpList<a> st = FSharpList<a>.Empty;
    // A snapshot is iterated so that rewriting mSuc.contents inside the loop does not disturb the
    // enumeration.
    FSharpList<Tuple<a, FSharpSet<a>>> list = MapModule.ToList(mSuc.contents);

    foreach (Tuple<a, FSharpSet<a>> tuple in list)
    {
      var dels = tuple.Item2;
      var d = tuple.Item1;
      if (dels.Contains(d))
      {
        FSharpSet<a> dmap;
        try
        {
          dmap = mPre.contents[d];
        }
        catch
        {
          dmap = new FSharpSet<a>(FSharpList<a>.Empty);
        }
        mSuc.contents = mSuc.contents.Add(d, dels.Remove(d));
        // The self-edge is removed from the predecessor set too, keeping both maps consistent with
        // each other.
        mPre.contents = mPre.contents.Add(d, dmap.Remove(d));
        // The returned list holds the nodes that had self-loops, most recently found first.
        st = FSharpList<a>.Cons(d, st);
      }
    }
    return st;
  }

  internal sealed class ImpliedSuccessorFilter<a> : OptimizedClosures.FSharpFunc<a, FSharpSet<a>, FSharpSet<a>>
  {
    public FSharpMap<a, FSharpSet<a>> mSuc;

    internal ImpliedSuccessorFilter(FSharpMap<a, FSharpSet<a>> mSuc)
    {
      this.mSuc = mSuc;
    }

    public override FSharpSet<a> Invoke(a x, FSharpSet<a> xSuc)
    {
      // A successor is dropped only if it is reachable through another successor. For example,
      // with edges a->b, b->c, a->c, the edge a->c is removed.
      return new FSharpSet<a>(xSuc.Where(y => !xSuc.Remove(y).Any(z => ReachableRel(z, y, mSuc))));
    }
  }

  internal sealed class SuccessorsWithoutSelf<a> : FSharpFunc<a, FSharpSet<a>>
  {
    public FSharpRef<FSharpMap<a, FSharpSet<a>>> dom;

    internal SuccessorsWithoutSelf(FSharpRef<FSharpMap<a, FSharpSet<a>>> dom)
    {
      this.dom = dom;
    }

    /// <summary>
    /// A node absent from dom makes this throw; it is not treated as empty.
    /// </summary>
    public override FSharpSet<a> Invoke(a x) => dom.contents[x].Remove(x);
  }

  internal sealed class ExcludeReachableSets<a, b> : OptimizedClosures.FSharpFunc<b, FSharpSet<a>, FSharpSet<a>>
  {
    public FSharpRef<FSharpMap<a, FSharpSet<a>>> dom;

    internal ExcludeReachableSets(FSharpRef<FSharpMap<a, FSharpSet<a>>> dom)
    {
      this.dom = dom;
    }

    public override FSharpSet<a> Invoke(b d, FSharpSet<a> ds)
    {
      // Each element of ds is mapped to its dom set minus itself, and the union of those sets is
      // removed from ds; the d argument is never used. A missing key in dom throws.
      FSharpSet<a> reached = SetModule.UnionMany(SetModule.Map(new SuccessorsWithoutSelf<a>(dom), ds));
      return ds - reached;
    }
  }
}
