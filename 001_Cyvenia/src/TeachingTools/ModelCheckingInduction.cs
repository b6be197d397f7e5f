/*
 * Extracts satisfying assignments from BDDs stored in the BDD.MemoBdd node table, and renders
 * lists of literals as text. evalBDD follows one path under a given assignment. getModel takes the
 * assignment that BDD.OneSat returns. getMinimalModel asks FindMinimalPathNode for a shortest path
 * to the true leaf, caching each node's result in a map held in a ref cell. Both model functions
 * map (variable index, value) pairs into (BoolExpr, value) pairs, split them with a predicate, and
 * convert each half to a list of BoolExpr.
 */
using System;
using Cyvenia.Analysis;
using static Cyvenia.Core.Expressions;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Cyvenia.TeachingTools
{
  [CompilationMapping(SourceConstructFlags.Module)]
  public static partial class ModelCheckingInduction
  {
    /// <summary>
    /// Walks from bddAdr down to a leaf, taking the high child (highChild) when m maps the node's
    /// variable varIndex to true and the low child (lowChild) otherwise. Every variable met on the path must
    /// be in m, or Find throws.
    /// </summary>
    public static bool evalBDD(FSharpMap<int, bool> m, int bddAdr)
    {
      // Each pass reads one node and moves one level down, so the loop ends only at a leaf. For
      // example, with m = {3 -> true} and a node on variable 3 whose high child is the true leaf,
      // the second pass returns true.
      while (true)
      {
        BDD.BddNode memoBdd = BDD.MemoBdd[bddAdr];
        // 0: constant false leaf, 1: constant true leaf, otherwise an inner node
        switch (GetNodeClass(memoBdd).Tag)
        {
          case 0:
            return false;
          case 1:
            return true;
        }
        if (MapModule.Find<int, bool>(memoBdd.varIndex, m))
        {
          bddAdr = memoBdd.highChild;
          continue;
        }
        bddAdr = memoBdd.lowChild;
      }
    }

    /// <summary>
    /// Supplies the function that getModel maps over the OneSat pairs, turning each variable index
    /// into a BoolExpr while keeping its value.
    /// </summary>
    internal static FSharpFunc<Tuple<int, T>, Tuple<BoolExpr, T>> GetLiteralPairMapper<T>()
    {
      return ModelCheckingInduction.IndexToBoolExprMapper<T>.Instance;
    }

    /// <summary>
    /// Supplies the predicate getModel partitions with; pairs it accepts go to the first list of
    /// the partition.
    /// </summary>
    internal static FSharpFunc<Tuple<BoolExpr, T>, bool> GetTruthPartitionPredicate<T>()
    {
      return ModelCheckingInduction.IsConstantTag<T>.Instance;
    }

    /// <summary>
    /// Removes one BoolNext wrapper from the expression if there is one and passes the second
    /// element through unchanged; any other expression is returned as it is.
    /// </summary>
    internal static Tuple<BoolExpr, T> StripNextWrapper<T>(Tuple<BoolExpr, T> tupledArg)
    {
      BoolExpr item1 = tupledArg.Item1;
      BoolExpr.BoolNext boolNext = item1 as BoolExpr.BoolNext;
      if (boolNext != null)
      {
        BoolExpr boolExpr = boolNext.item;
        T item2 = tupledArg.Item2;
        return new Tuple<BoolExpr, T>(boolExpr, item2);
      }
      BoolExpr boolExpr1 = item1;
      T value = tupledArg.Item2;
      return new Tuple<BoolExpr, T>(boolExpr1, value);
    }

    public static Tuple<FSharpList<BoolExpr>, FSharpList<BoolExpr>> getModel(int phi)
    {
      FSharpFunc<Tuple<BoolExpr, bool>, BoolExpr> fSharpFunc = ModelCheckingInduction.ModelLiteralExtractor.Instance;
      // OneSat yields a map from variable index to value; converting it to a list gives the pairs
      // in ascending index order.
      FSharpList<Tuple<BoolExpr, bool>> fSharpList = ListModule.Map<Tuple<int, bool>, Tuple<BoolExpr, bool>>(ModelCheckingInduction.GetLiteralPairMapper<bool>(), MapModule.ToList<int, bool>(BDD.OneSat(phi)));
      Tuple<FSharpList<Tuple<BoolExpr, bool>>, FSharpList<Tuple<BoolExpr, bool>>> tuples = ListModule.Partition<Tuple<BoolExpr, bool>>(ModelCheckingInduction.GetTruthPartitionPredicate<bool>(), fSharpList);
      FSharpList<Tuple<BoolExpr, bool>> item1 = tuples.Item1;
      FSharpList<Tuple<BoolExpr, bool>> item2 = tuples.Item2;
      FSharpList<BoolExpr> map = ListModule.Map<Tuple<BoolExpr, bool>, BoolExpr>(fSharpFunc, item2);
      // The first returned list comes from the pairs the predicate rejects, mapped by
      // ModelLiteralExtractor; the second comes from those it accepts, mapped by BoolPairToExpr.
      return new Tuple<FSharpList<BoolExpr>, FSharpList<BoolExpr>>(map, ListModule.Map<Tuple<BoolExpr, bool>, BoolExpr>(ModelCheckingInduction.BoolPairToExpr.Instance, item1));
    }

    /// <summary>
    /// Returns (length, literals) for a shortest path from bddAdr to the true leaf. Length counts
    /// decisions, and literals lists the (variable, branch) pairs from this node downward. The
    /// false leaf yields -1, the true leaf 0. Inner nodes are computed once and stored in minPaths,
    /// so shared subgraphs are not walked again.
    /// </summary>
    internal static Tuple<int, FSharpList<Tuple<int, bool>>> FindMinimalPathNode(FSharpRef<FSharpMap<int, Tuple<int, FSharpList<Tuple<int, bool>>>>> minPaths, int bddAdr)
    {
      BDD.BddNode memoBdd = BDD.MemoBdd[bddAdr];
      // 0: constant false leaf, 1: constant true leaf, otherwise an inner node
      switch (GetNodeClass(memoBdd).Tag)
      {
        case 0:
          return new Tuple<int, FSharpList<Tuple<int, bool>>>(-1, FSharpList<Tuple<int, bool>>.Empty);
        case 1:
          return new Tuple<int, FSharpList<Tuple<int, bool>>>(0, FSharpList<Tuple<int, bool>>.Empty);
      }
      Tuple<int, FSharpList<Tuple<int, bool>>> tuples;
      try
      {
        // On a cache hit this returns the stored pair. On a miss Find throws, and the catch
        // computes and stores the entry; any other exception raised here is also treated as a
        // miss.
        tuples = MapModule.Find<int, Tuple<int, FSharpList<Tuple<int, bool>>>>(bddAdr, minPaths.contents);
      }
      catch (Exception)
      {
        Tuple<int, FSharpList<Tuple<int, bool>>> tuples1 = ModelCheckingInduction.FindMinimalPathNode(minPaths, memoBdd.highChild);
        FSharpList<Tuple<int, bool>> item1 = tuples1.Item2;
        int item2 = tuples1.Item1;
        Tuple<int, FSharpList<Tuple<int, bool>>> tuples2 = ModelCheckingInduction.FindMinimalPathNode(minPaths, memoBdd.lowChild);
        FSharpList<Tuple<int, bool>> item3 = tuples2.Item2;
        int item4 = tuples2.Item1;
        int num = 0;
        FSharpList<Tuple<int, bool>> tuples3 = null;
        // The then-branch wins when it reaches true on a strictly shorter path than the else-branch,
        // or when the else-branch reaches only false (-1); a tie picks the else-branch.
        if (item2 >= 0 && (item4 < 0 || item2 < item4))
        {
          // Example: the high child is the true leaf (0) and the low child is the false leaf (-1),
          // so this gives length 1 and path [(var, true)]. Checked arithmetic throws on overflow
          // instead of wrapping.
          num = checked(item2 + 1);
          tuples3 = FSharpList<Tuple<int, bool>>.Cons(new Tuple<int, bool>(memoBdd.varIndex, true), item1);
        }
        else
        {
          num = checked(item4 + 1);
          tuples3 = FSharpList<Tuple<int, bool>>.Cons(new Tuple<int, bool>(memoBdd.varIndex, false), item3);
        }
        FSharpRef<FSharpMap<int, Tuple<int, FSharpList<Tuple<int, bool>>>>> fSharpRef = minPaths;
        Tuple<int, FSharpList<Tuple<int, bool>>> tuples4 = new Tuple<int, FSharpList<Tuple<int, bool>>>(num, tuples3);
        // Storing the entry before returning lets other parents that share this node reuse the
        // result.
        fSharpRef.contents = minPaths.contents.Add(bddAdr, tuples4);
        tuples = new Tuple<int, FSharpList<Tuple<int, bool>>>(num, tuples3);
      }
      return tuples;
    }

    /// <summary>
    /// Counterpart of GetLiteralPairMapper, used by getMinimalModel.
    /// </summary>
    internal static FSharpFunc<Tuple<int, T>, Tuple<BoolExpr, T>> GetPathLiteralPairMapper<T>()
    {
      return ModelCheckingInduction.IndexToBoolExprPairMapper<T>.Instance;
    }

    internal static FSharpFunc<Tuple<BoolExpr, T>, bool> GetPathTruthPredicate<T>()
    {
      return ModelCheckingInduction.IsConstantTagChecker<T>.Instance;
    }

    /// <summary>
    /// Performs the same unwrapping as StripNextWrapper.
    /// </summary>
    internal static Tuple<BoolExpr, T> StripPathNextWrapper<T>(Tuple<BoolExpr, T> tupledArg)
    {
      BoolExpr item1 = tupledArg.Item1;
      BoolExpr.BoolNext boolNext = item1 as BoolExpr.BoolNext;
      if (boolNext != null)
      {
        BoolExpr boolExpr = boolNext.item;
        T item2 = tupledArg.Item2;
        return new Tuple<BoolExpr, T>(boolExpr, item2);
      }
      BoolExpr boolExpr1 = item1;
      T value = tupledArg.Item2;
      return new Tuple<BoolExpr, T>(boolExpr1, value);
    }

    public static Tuple<FSharpList<BoolExpr>, FSharpList<BoolExpr>> getMinimalModel(int phi)
    {
      // A new, empty cache is created on each call, so nothing carries over between calls.
      FSharpRef<FSharpMap<int, Tuple<int, FSharpList<Tuple<int, bool>>>>> fSharpRef = new FSharpRef<FSharpMap<int, Tuple<int, FSharpList<Tuple<int, bool>>>>>(MapModule.Empty<int, Tuple<int, FSharpList<Tuple<int, bool>>>>());
      FSharpFunc<Tuple<BoolExpr, bool>, BoolExpr> fSharpFunc = ModelCheckingInduction.BoolPairTransformer.Instance;
      // Only the literal list of the root result is used. Its pairs run from the root downward,
      // because each level conses its own variable onto its child's path.
      FSharpList<Tuple<BoolExpr, bool>> fSharpList = ListModule.Map<Tuple<int, bool>, Tuple<BoolExpr, bool>>(ModelCheckingInduction.GetPathLiteralPairMapper<bool>(), ModelCheckingInduction.FindMinimalPathNode(fSharpRef, phi).Item2);
      Tuple<FSharpList<Tuple<BoolExpr, bool>>, FSharpList<Tuple<BoolExpr, bool>>> tuples = ListModule.Partition<Tuple<BoolExpr, bool>>(ModelCheckingInduction.GetPathTruthPredicate<bool>(), fSharpList);
      FSharpList<Tuple<BoolExpr, bool>> item1 = tuples.Item1;
      FSharpList<Tuple<BoolExpr, bool>> item2 = tuples.Item2;
      FSharpList<BoolExpr> map = ListModule.Map<Tuple<BoolExpr, bool>, BoolExpr>(fSharpFunc, item2);
      // Uses the same split as getModel: the first list comes from the pairs the predicate
      // rejects, the second from those it accepts.
      return new Tuple<FSharpList<BoolExpr>, FSharpList<BoolExpr>>(map, ListModule.Map<Tuple<BoolExpr, bool>, BoolExpr>(ModelCheckingInduction.MkvBoolToExprFunc.Instance, item1));
    }

    internal static string cube2Str(FSharpList<BoolExpr> c)
    {
      FSharpList<string> strs = ListModule.Map<BoolExpr, string>(ModelCheckingInduction.BoolExprStringFunc.Instance, c);
      // Joins the rendered literals as a conjunction; an empty list gives an empty string.
      return string.Join(" & ", strs);
    }

    internal static string clause2Str(FSharpList<BoolExpr> c)
    {
      FSharpList<string> strs = ListModule.Map<BoolExpr, string>(ModelCheckingInduction.BoolExprLabelFunc.Instance, c);
      // Joins the literals, rendered by BoolExprLabelFunc, as a disjunction.
      return string.Join(" | ", strs);
    }
  }
}
