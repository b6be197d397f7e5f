/*
 * Builds and configures switching networks for teaching, in two independent paths. The Clos path
 * routes a partial permutation through ConfigureClos, which returns (left, middle, right) routes
 * and logs every move. Those routes feed GetPaullMatrix and then the LaTeX or HTML printers, and
 * CheckAll reruns the routing over every permutation to find the one that logs the most. The Beneš
 * path inverts the permutation and fixes the first and last switch columns by propagating
 * constraints into a shared bool array, where true means a crossed switch. It then shuffles the
 * lines into two half-size permutations, recurses on them and copies their results into the inner
 * columns. CompletePermutation fills the undefined entries of a partial permutation with the
 * unused values.
 */
namespace Cyvenia.TeachingTools
{
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.Linq;
  using Microsoft.FSharp.Core;
  using Microsoft.FSharp.Collections;
  using Cyvenia.Core;

  public static partial class InterconnectNetworks
  {
    /* This is a function that extends a partial permutation into a complete permutation */
    internal static void FillMissingValues(FSharpOption<int>[] pc, int i, FSharpSet<int> miss)
    {
      // Walks pc from index i and gives each empty slot the smallest value still in miss, removing
      // that value as it goes. Missing values therefore land in ascending order on the empty slots
      // from left to right. Recursion stops once miss is empty. Example: [None,2,None,0] with miss
      // {1,3} becomes [1,2,3,0].
      if (miss.IsEmpty)
      {
        return;
      }
      if (pc[i] == null)
      {
        int m = SetModule.MinElement(miss);
        pc[i] = FSharpOption<int>.Some(m);
        FillMissingValues(pc, i + 1, miss.Remove(m));
      }
      else
      {
        FillMissingValues(pc, i + 1, miss);
      }
    }

    /// <summary>
    /// Expects the defined entries to be distinct and in 0..p.Length-1, as IsPartialPermutation
    /// checks. Then the number of missing values equals the number of empty slots, and every slot
    /// is defined before Value is read at the end.
    /// </summary>
    internal static int[] CompletePermutation(FSharpOption<int>[] p)
    {
      // copy array (since it will be mutated by FillMissingValues)
      FSharpOption<int>[] pc = ArrayModule.Copy(p);

      FSharpSet<int> total = new FSharpSet<int>(Enumerable.Range(0, p.Length));

      // An F# None option is represented as null, so removing null from the set of options drops
      // the undefined entries before their values are taken.
      FSharpSet<int> used = SetModule.Map(
        FuncConvert.FromFunc<FSharpOption<int>, int>(x => x.Value),
        SetModule.OfArray(p).Remove(null));

      FSharpSet<int> miss = total - used;

      FillMissingValues(pc, 0, miss);

      // return result
      return pc.Select(x => x.Value).ToArray();
    }

    /* This is a function that computes the Paull matrix for a given permutation network */
    public static FSharpMap<Tuple<int, int>, FSharpSet<TLabel>> GetPaullMatrix<TMiddle, TLabel>(int r1, TMiddle r2, int r3, FSharpSet<Tuple<int, TLabel, int>> edges)
    {
      // Every pair (i, j) with i below r1 and j below r3 gets an entry, which is an empty set when
      // no edge runs from i to j. A cell therefore holds the labels of all edges between that
      // pair; for ConfigureClos routes these are middle switches.
      FSharpMap<Tuple<int, int>, FSharpSet<TLabel>> paull = MapModule.Empty<Tuple<int, int>, FSharpSet<TLabel>>();
      for (int i = 0; i < r1; i++)
      {
        for (int j = 0; j < r3; j++)
        {
          int a = i;
          int b = j;
          // Predicate: does edge connect i and j
          Func<Tuple<int, TLabel, int>, bool> fromto = edge => edge.Item1 == a && edge.Item3 == b;
          FSharpSet<TLabel> predUnderscores = SetModule.Map(
            FuncConvert.FromFunc<Tuple<int, TLabel, int>, TLabel>(edge => edge.Item2),
            SetModule.Filter(FuncConvert.FromFunc(fromto), edges));

          paull = paull.Add(new Tuple<int, int>(i, j), predUnderscores);
        }
      }
      return paull;
    }

    /// <summary>
    /// Writes a TeX bordermatrix to standard output: a header of column numbers, then one row per
    /// left switch with each cell's values comma-separated in ascending set order. A pair missing
    /// from the map makes Find throw and prints like an empty cell, as a single space.
    /// </summary>
    public static void PrintPaullLatex<TMiddle>(int r1, TMiddle r2, int r3, FSharpMap<Tuple<int, int>, FSharpSet<int>> paull)
    {
      Console.Out.Write("\\bordermatrix{\n      & ");

      for (int j = 0; j < r3; j++)
      {
        Console.Out.Write($"{j} & ");
      }

      Console.Out.Write("\\cr\n");

      for (int i = 0; i < r1; i++)
      {
        Console.Out.Write($"    {i} ");
        for (int j = 0; j < r3; j++)
        {
          FSharpSet<int> set;
          try
          {
            set = MapModule.Find(new Tuple<int, int>(i, j), paull);
          }
          catch (Exception)
          {
            set = SetModule.Empty<int>();
          }
          string str = string.Join(",", SetModule.Map(FuncConvert.FromFunc<int, string>(x => x.ToString()), set));
          Console.Out.Write($"& {(str == "" ? " " : str)} ");
        }
        Console.Out.Write("\\cr\n");
      }

      Console.Out.Write("}\n");
    }

    /// <summary>
    /// Uses the same layout and empty-cell handling as PrintPaullLatex, but as an HTML table with
    /// th cells for the row and column numbers.
    /// </summary>
    public static void PrintPaullHtml<TMiddle>(int r1, TMiddle r2, int r3, FSharpMap<Tuple<int, int>, FSharpSet<int>> paull)
    {
      Console.Out.Write("<table>\n");
      Console.Out.Write("  <tr><td></td>");

      for (int j = 0; j < r3; j++)
      {
        Console.Out.Write($"<th>{j}</th>");
      }

      Console.Out.Write("</tr>\n");

      for (int i = 0; i < r1; i++)
      {
        Console.Out.Write($"  <tr><th>{i}</th>");
        for (int j = 0; j < r3; j++)
        {
          FSharpSet<int> set;
          try
          {
            set = MapModule.Find(new Tuple<int, int>(i, j), paull);
          }
          catch (Exception)
          {
            set = SetModule.Empty<int>();
          }
          string str = string.Join(",", SetModule.Map(FuncConvert.FromFunc<int, string>(x => x.ToString()), set));
          Console.Out.Write($"<td>{(str == "" ? " " : str)}</td>");
        }
        Console.Out.Write("</tr>\n");
      }

      Console.Out.Write("</table>\n");
    }

    /// <summary>
    /// Builds a curried two-argument function that ignores both arguments and does nothing.
    /// CheckAll passes it as showState so ConfigureClos displays no intermediate state.
    /// </summary>
    internal static FSharpFunc<Tuple<TA, TB, TC>, FSharpFunc<TD, Unit>> GetTupleCurryAdapter<TA, TB, TC, TD>()
    {
      return FuncConvert.FromFunc<Tuple<TA, TB, TC>, FSharpFunc<TD, Unit>>(edge => FuncConvert.FromAction<TD>(value => { }));
    }

    /* Find the permutation that produces the most log entries */
    public static Tuple<int[], int> CheckAll(int r1, int r2, int r3, int n)
    {
      // Runs ConfigureClos on each permutation of n with every input defined, printing the
      // permutation and how many log lines it produced. Only a strictly larger count replaces the
      // best, so on ties the earliest permutation wins. With no permutations the result is an
      // empty array and 0.
      List<string> logfile = new List<string>();

      int maxres = 0;
      int[] maxperm = Array.Empty<int>();

      FSharpFunc<string, Unit> logfst = FuncConvert.FromAction<string>(str => logfile.Add(str));

      int[][] permutations = Global.Permutations(n);
      foreach (int[] p in permutations)
      {
        // p this is array of natural numbers        0 1 2 3 4...
        foreach (int i in p)
        {
          Console.Out.Write($"{i};");
        }

        FSharpOption<int>[] options = p.Select(x => FSharpOption<int>.Some(x)).ToArray();
        // The logfst closure appends to this shared list, so it must be emptied before each run
        // for Count to measure that run alone.
        logfile.Clear();
        ConfigureClos(GetTupleCurryAdapter<int, int, int, FSharpSet<Tuple<int, int, int>>>(), logfst, r1, r2, r3, options);

        int length = logfile.Count;

        Console.Out.Write($" -> {length} \n");
        if (length > maxres)
        {
          maxres = length;
          maxperm = p;
        }
      }

      return new Tuple<int[], int>(maxperm, maxres);
    }

    /* FirstColumnOutputLine c t is the line on which input t leaves the first column of switches c */
    internal static int FirstColumnOutputLine(bool[,] c, int t)
    {
      return c[t / 2, 0] ? GetPartnerIndex(t) : t;
    }

    /* IsPartialPermutation p holds if the defined values of the partial permutation p are distinct and in 0..|p|-1 */
    internal static bool IsPartialPermutation(FSharpOption<int>[] p)
    {
      // Undefined (null) entries are skipped. Example: [Some 1, None, Some 1] fails because 1
      // repeats, and [Some 2, None] fails because 2 is not below the length 2.
      FSharpOption<int>[] defined = p.Where(x => x != null).ToArray();
      return defined.All(x => 0 <= x.Value && x.Value < p.Length)
        && defined.Select(x => x.Value).Distinct().Count() == defined.Length;
    }

    /* This is Paull's algorithm that configures the Clos network with r1 left, r2 middle and r3
       right switches for the partial permutation perm: it returns the routes (left, middle, right),
       one for each defined input. A route that finds no middle switch free at both of its ends
       swaps a middle switch mA free at its left end with a middle switch mB free at its right end
       along the chain of routes that use them. Each step is written to log, and after each input
       the Paull matrix is handed to showState. */
    public static FSharpSet<Tuple<int, int, int>> ConfigureClos(FSharpFunc<Tuple<int, int, int>, FSharpFunc<FSharpSet<Tuple<int, int, int>>, Unit>> showState, FSharpFunc<string, Unit> log, int r1, int r2, int r3, FSharpOption<int>[] perm)
    {
      // Inputs are grouped n1 per left switch and outputs n3 per right switch, so input j sits on
      // left switch j / n1 and its target on right switch perm[j] / n3. Example: with n = 4 and r1
      // = r3 = 2, input 3 going to output 0 is a route from left 1 to right 0.
      int n = perm.Length;
      int n1 = n / r1;
      int n3 = n / r3;
      FSharpSet<Tuple<int, int, int>> edges = SetModule.Empty<Tuple<int, int, int>>();
      // Both lambdas capture the variable edges, not its current value, so they see every route
      // added or moved later in the loop.
      Func<int, int, bool> usedLeft = (a, m) => edges.Any(e => e.Item1 == a && e.Item2 == m);
      Func<int, int, bool> usedRight = (m, b) => edges.Any(e => e.Item2 == m && e.Item3 == b);
      for (int j = 0; j < n; j++)
      {
        if (perm[j] == null)
          continue;
        int a = j / n1;
        int b = perm[j].Value / n3;
        int[] free = Enumerable.Range(0, r2).Where(m => !usedLeft(a, m) && !usedRight(m, b)).ToArray();
        if (free.Length > 0)
        {
          edges = edges.Add(new Tuple<int, int, int>(a, free[0], b));
          log.Invoke($"<p>input {j}: route from left switch {a} to right switch {b} through middle switch {free[0]}</p>");
        }
        else
        {
          int[] freeA = Enumerable.Range(0, r2).Where(m => !usedLeft(a, m)).ToArray();
          int[] freeB = Enumerable.Range(0, r2).Where(m => !usedRight(m, b)).ToArray();
          // If a has no unused middle link at all, or b has none, no move can help and the method
          // throws.
          if (freeA.Length == 0 || freeB.Length == 0)
            throw new Global.TeachingToolFailure("not enough middle switches for the Clos network");
          int mA = freeA[0];
          int mB = freeB[0];
          log.Invoke($"<p>input {j}: no middle switch is free for left switch {a} and right switch {b}; middle switch {mA} is free at the left, {mB} at the right, so routes are moved between {mA} and {mB}:</p>");
          // the chain: (c, mA, d) becomes (c, mB, d), then (c, mB, d') becomes (c, mA, d'), ...
          int right = b;
          // left starts at -1 so the first search excludes no route. Afterwards each search skips
          // the route just moved, which would otherwise be found again at the same switch.
          int left = -1;
          while (true)
          {
            // mA is free at a but not free at both ends, so a route through mA ends at b. The
            // first pass finds that route; later passes find the route through mA at the right
            // switch reached by the previous move.
            Tuple<int, int, int> e1 = edges.FirstOrDefault(e => e.Item2 == mA && e.Item3 == right && e.Item1 != left);
            if (e1 == null)
              break;
            edges = edges.Remove(e1).Add(new Tuple<int, int, int>(e1.Item1, mB, e1.Item3));
            log.Invoke($"<p>route ({e1.Item1},{mA},{e1.Item3}) is moved to middle switch {mB}</p>");
            left = e1.Item1;
            // The left switch of the route just moved to mB may already carry another route
            // through mB. That route is moved to mA, and e.Item3 != e1.Item3 keeps the search from
            // picking e1 again.
            Tuple<int, int, int> e2 = edges.FirstOrDefault(e => e.Item1 == left && e.Item2 == mB && e.Item3 != e1.Item3);
            if (e2 == null)
              break;
            edges = edges.Remove(e2).Add(new Tuple<int, int, int>(e2.Item1, mA, e2.Item3));
            log.Invoke($"<p>route ({e2.Item1},{mB},{e2.Item3}) is moved to middle switch {mA}</p>");
            right = e2.Item3;
          }
          edges = edges.Add(new Tuple<int, int, int>(a, mA, b));
          log.Invoke($"<p>input {j}: route from left switch {a} to right switch {b} through middle switch {mA}</p>");
        }
        // showState takes the sizes first and the routes second, and is called once after every
        // defined input.
        showState.Invoke(new Tuple<int, int, int>(r1, r2, r3)).Invoke(edges);
      }
      return edges;
    }

    /// <summary>
    /// Returns the other line of the same 2x2 switch: an even n maps to n + 1 and an odd n to n -
    /// 1, so 4 and 5 are partners.
    /// </summary>
    internal static int GetPartnerIndex(int n)
    {
      if (n == 2 * (n / 2))
        return n + 1;
      else
        return n - 1;
    }

    /// <summary>
    /// Computes the floor of log base 2 recursively for n &gt;= 1. Example: 8 gives 3, and 6 gives
    /// 2 via 6, 3, 1.
    /// </summary>
    internal static int Log2Floor(int n)
    {
      if (n == 1) return 0;
      else return 1 + Log2Floor(n / 2);
    }

    /// <summary>
    /// Requires p to be a permutation of 0..p.Length-1. Example: [2,0,1] gives [1,2,0], so pinv[x]
    /// is the input sent to output x.
    /// </summary>
    internal static int[] InvertPermutation(int[] p)
    {
      int length = p.Length;
      int[] pinv = new int[length];
      for (int t = 0; t < length; t++)
      {
        pinv[p[t]] = t;
      }
      return pinv;
    }

    /// <summary>
    /// Fixes first-column switch i to state, removes it from notDeterm, and follows the constraints
    /// this forces; n is log2 of the network size, so column 2n-2 is the last column. ShuffleIndex
    /// sends even lines up and odd lines down, so input 2i takes the upper subnetwork exactly when
    /// state is false.
    /// </summary>
    internal static FSharpSet<int> PropagateConstraints(int[] p, int n, bool[,] c, int[] pinv, int i, bool state, FSharpSet<int> notDeterm)
    {
      FSharpSet<int> newNotDeterm = notDeterm.Remove(i);

      c[i, 0] = state;

      int b = p[2 * i];
      int d = p[2 * i + 1];

      // e and f are the inputs whose outputs share a last-column switch with b and d. Each must
      // use the other subnetwork from its partner, and eState and fState are the first-column
      // settings that achieve this.
      int e = pinv[GetPartnerIndex(b)];
      int f = pinv[GetPartnerIndex(d)];

      bool oppositeState = !state;

      bool fState = state == (f == 2 * (f / 2));
      bool eState = oppositeState == (e == 2 * (e / 2));

      // Sets the last-column switches of b and d so that each output is taken from the subnetwork
      // its input was sent to.
      c[b / 2, 2 * n - 2] = !oppositeState == (b == 2 * (b / 2));
      c[d / 2, 2 * n - 2] = !state == (d == 2 * (d / 2));

      // Switches already determined are skipped, which ends the recursion when a constraint cycle
      // closes. The set returned by the first branch feeds the second, so neither branch redoes
      // the other's switches.
      FSharpSet<int> resultNotDeterm = newNotDeterm.Contains(e / 2)
        ? PropagateConstraints(p, n, c, pinv, e / 2, eState, newNotDeterm)
        : newNotDeterm;

      if (resultNotDeterm.Contains(f / 2))
        return PropagateConstraints(p, n, c, pinv, f / 2, fState, resultNotDeterm);
      else
        return resultNotDeterm;
    }

    /// <summary>
    /// Each call fixes the lowest undetermined first-column switch straight (false) and propagates
    /// from it, repeating until every switch is determined. notDeterm must be non-empty, because
    /// MinElement throws on an empty set.
    /// </summary>
    internal static void ResolveCycles(int[] p, int n, bool[,] c, int[] pinv, FSharpSet<int> notDeterm)
    {
      int i = SetModule.MinElement(notDeterm);
      FSharpSet<int> resultNotDeterm = PropagateConstraints(p, n, c, pinv, i, false, notDeterm);

      if (resultNotDeterm.IsEmpty)
        return;
      else
        ResolveCycles(p, n, c, pinv, resultNotDeterm);
    }

    internal static int ShuffleIndex(int N2, int i)
    {
      if (i < N2)
      {
        if (i == 2 * (i / 2)) return i;
        else return i - 1 + N2;
      }
      else
      {
        if (i == 2 * (i / 2)) return i - N2 + 1;
        else return i;
      }
    }

    internal static int SwitchIndexOf(int N2, int t)
    {
      if (t < N2)
        return 2 * (t / 2);
      else
        return 2 * ((t - N2) / 2) + 1;
    }

    /// <summary>
    /// Returns N/2 rows (switches per column) by 2*log2(N)-1 columns, where true means crossed. p
    /// must be a permutation whose length is a power of two, at least 2. A size-2 network is one
    /// switch, crossed exactly when p swaps its two lines.
    /// </summary>
    public static bool[,] ConfigureBenes(int[] p)
    {
      // if length(p)==2 then
      if (StructuralComparisons.StructuralEqualityComparer.Equals(p, new int[] { 0, 1 }))
        return Array2DModule.CreateBased(0, 0, 1, 1, false);
      else if (StructuralComparisons.StructuralEqualityComparer.Equals(p, new int[] { 1, 0 }))
        return Array2DModule.CreateBased(0, 0, 1, 1, true);
      else
      {
        int N = p.Length;
        int N2 = N / 2;
        int N4 = N / 4;
        int logN = Log2Floor(N);
        bool[,] c = Array2DModule.CreateBased(0, 0, N2, 2 * logN - 1, false);

        int[] pinv = InvertPermutation(p);
        FSharpSet<int> notDeterm = new FSharpSet<int>(Enumerable.Range(0, N2));

        // Sets column 0 and the last column for every cycle before any recursion.
        ResolveCycles(p, logN, c, pinv, notDeterm);

        int[] perm = new int[N];
        for (int t = 0; t < N; t++)
        {
          // perm[x] is the destination of the route on middle-stage line x, found by passing input
          // t through its first-column switch and then the shuffle.
          perm[ShuffleIndex(N2, FirstColumnOutputLine(c, t))] = p[t];
        }

        // Composing perm now to the two top/bottom so that it becomes a Beneš
        int[] upperperm = perm.Take(N2).Select(t => SwitchIndexOf(N2, t)).ToArray();
        int[] lowerperm = perm.Skip(N2).Select(t => SwitchIndexOf(N2, t)).ToArray();

        bool[,] tb = ConfigureBenes(upperperm);
        bool[,] tl = ConfigureBenes(lowerperm);

        // Each subnetwork has N4 switches per column and 2*logN-3 columns. The upper one fills
        // rows 0..N4-1 and the lower one rows N4..N2-1, both shifted right past column 0. Example:
        // N = 8 gives a 4 by 5 grid, with subnetworks in columns 1 to 3.
        for (int i = 0; i < N4; i++)
        {
          for (int j = 1; j <= 2 * logN - 3; j++)
          {
            c[i, j] = tb[i, j - 1];
            c[i + N4, j] = tl[i, j - 1];
          }
        }

        return c;
      }
    }
  }
}
