// More of DataflowStaticScheduling: the nodes that may fire
// in a step of the periodic schedule, and the comparison of the record fields after NodeNames.
namespace Cyvenia.TeachingTools {
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using Microsoft.FSharp.Core;

  public static partial class DataflowStaticScheduling {

    /// <summary>
    /// The nodes that still have firings left in the period (rv) and whose input buffers hold at
    /// least the tokens of their current phase (the head of the rate list consumerRates of each buffer).
    /// </summary>
    internal static int[] SelectFirableNodes(CycloStaticDPN dpn, int[] rv, int[][] consumerRates, int[] state) {
      var res = new List<int>();
      foreach (Tuple<int, int[], int[]> equation in dpn.Equations) {
        int node = equation.Item1;
        if (rv[node] <= 0)
          continue;
        bool enough = true;
        foreach (int buf in equation.Item2)
          if (consumerRates[buf].Length > 0 && state[buf] < consumerRates[buf][0])
            enough = false;
        if (enough)
          res.Add(node);
      }
      return res.ToArray();
    }

    internal static int CompareRecordTail(CycloStaticDPN @this, CycloStaticDPN obj, Unit unitVar) {
      return CompareRecordTailWith(LanguagePrimitives.GenericComparer, @this, obj, unitVar);
    }

    // BufferNames, InitialState, Equations, Producers and Consumers in turn
    internal static int CompareRecordTailWith(IComparer comp, CycloStaticDPN @this, CycloStaticDPN obj, Unit unitVar) {
      int c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, @this.BufferNames, obj.BufferNames);
      if (c != 0)
        return c;
      c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, @this.InitialState, obj.InitialState);
      if (c != 0)
        return c;
      c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, @this.Equations, obj.Equations);
      if (c != 0)
        return c;
      c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, @this.Producers, obj.Producers);
      if (c != 0)
        return c;
      return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, @this.Consumers, obj.Consumers);
    }
  }
}
