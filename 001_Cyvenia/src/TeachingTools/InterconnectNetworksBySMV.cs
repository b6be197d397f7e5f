/*
 * Builds and runs a NuSMV search for sorting networks. SortingNetworkTool reads the wire count,
 * the level count, a partial network and options from a query collection. PredeterminedModules
 * then turns the network and the half rules into fixed slots in casMap, an optional size bound
 * becomes a cardinality constraint in wffConstr, and WriteSMV prints the model into NuSMV's
 * standard input. The settings shared between these steps are static properties backed by fields
 * of BoolExprCache, so casMap and wffConstr must be emptied and refilled before WriteSMV runs, and
 * runs that overlap in time share them. ParseNetworkString and ReadNetworkFromFile read bracketed
 * network text, and MakeXVar, MakeYVar and MakeGVar build BoolExpr variables named with the same
 * text WriteSMV prints. The nested FSharpFunc classes are function objects: curried adapters,
 * conjoin and negate steps over sets of BoolExpr, and SmvWriterAction, which carries n and d to
 * WriteSMV.
 */
namespace Cyvenia.TeachingTools;

using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using App.Configuration;
using Cyvenia.Core;
using static Cyvenia.Core.Expressions;
using static Cyvenia.Core.Names;

using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Reflection;
using Microsoft.FSharp.Control;

[CompilationMapping(SourceConstructFlags.Module)]
public static partial class InterconnectNetworksBySMV
{
  /// <summary>
  /// Read by PredeterminedModules and set by SortingNetworkTool from the query. The value lives in
  /// BoolExprCache.UseSubsumption, so a write through either name changes both.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Value)]
  public static bool onlyFinalCrossHalves
  {
    get
    {
      return BoolExprCache.UseSubsumption;
    }

    set
    {
      BoolExprCache.UseSubsumption = value;
    }
  }

  /// <summary>
  /// Backed by BoolExprCache.TraceEnabled. Every get and set goes straight to that static field, so
  /// the value is shared by every caller in the process.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Value)]
  public static bool fullLevels
  {
    get
    {
      return BoolExprCache.TraceEnabled;
    }

    set
    {
      BoolExprCache.TraceEnabled = value;
    }
  }

  /// <summary>
  /// Backed by BoolExprCache.ReachabilityComputed. Like the other flags here, it holds no state of
  /// its own.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Value)]
  public static bool useInitialPB
  {
    get
    {
      return BoolExprCache.ReachabilityComputed;
    }

    set
    {
      BoolExprCache.ReachabilityComputed = value;
    }
  }

  /// <summary>
  /// Backed by BoolExprCache.ProofFound. Reads and writes pass through unchanged.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Value)]
  public static bool useFinalHC
  {
    get
    {
      return BoolExprCache.ProofFound;
    }

    set
    {
      BoolExprCache.ProofFound = value;
    }
  }

  /// <summary>
  /// Backed by BoolExprCache.CheckingEnabled, which is shared process-wide like the other flags.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Value)]
  public static bool useHalfOf
  {
    get
    {
      return BoolExprCache.CheckingEnabled;
    }

    set
    {
      BoolExprCache.CheckingEnabled = value;
    }
  }

  /// <summary>
  /// Backed by BoolExprCache.Minimized. A set here is seen by any code that reads that field.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Value)]
  public static bool halfOfAsDNF
  {
    get
    {
      return BoolExprCache.Minimized;
    }

    set
    {
      BoolExprCache.Minimized = value;
    }
  }

  /// <summary>
  /// Optional bound on the number of comparators in the whole network. Null, which is how
  /// FSharpOption represents None, means no bound. SortingNetworkTool sets it from Size and then
  /// reads it to build wffConstr. It is stored in BoolExprCache.CurrentDepth.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Value)]
  public static global::Microsoft.FSharp.Core.FSharpOption<int> useSizeConstr
  {
    get
    {
      return BoolExprCache.CurrentDepth;
    }

    set
    {
      BoolExprCache.CurrentDepth = value;
    }
  }

  /// <summary>
  /// Backed by BoolExprCache.IsBoundReached. Reads and writes go straight to that field.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Value)]
  public static bool flattenLevels
  {
    get
    {
      return BoolExprCache.IsBoundReached;
    }

    set
    {
      BoolExprCache.IsBoundReached = value;
    }
  }

  /// <summary>
  /// When true, WriteSMV leaves out its header comment line. The value is stored in
  /// BoolExprCache.HasCounterexample.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Value)]
  public static bool noComments
  {
    get
    {
      return BoolExprCache.HasCounterexample;
    }

    set
    {
      BoolExprCache.HasCounterexample = value;
    }
  }

  /// <summary>
  /// Slot table keyed (i, j, level) for a comparator on wires i and j. True fixes the comparator as
  /// present and false fixes it as absent; both are written as DEFINE constants, and a key that is
  /// missing stays a free FROZENVAR. F# maps are immutable, so every change assigns a new map back
  /// here, into BoolExprCache.TripleResultCache.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Value)]
  public static global::Microsoft.FSharp.Collections.FSharpMap<global::System.Tuple<int, int, int>, bool> casMap
  {
    get
    {
      return BoolExprCache.TripleResultCache;
    }

    set
    {
      BoolExprCache.TripleResultCache = value;
    }
  }

  /// <summary>
  /// Maps a pair of ints to a set of (set of BoolExpr, BoolExpr) pairs together with one more
  /// BoolExpr. The map is stored in BoolExprCache.PairSetCache.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Value)]
  public static global::Microsoft.FSharp.Collections.FSharpMap<global::System.Tuple<int, int>, global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpSet<global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpSet<BoolExpr>, BoolExpr>>, BoolExpr>> outEqsMap
  {
    get
    {
      return BoolExprCache.PairSetCache;
    }

    set
    {
      BoolExprCache.PairSetCache = value;
    }
  }

  /// <summary>
  /// Expressions that WriteSMV writes as INVAR lines, ahead of halfOfConstr. SortingNetworkTool
  /// empties this list on every run and puts the size constraint here when Size is given.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Value)]
  public static global::Microsoft.FSharp.Collections.FSharpList<BoolExpr> wffConstr
  {
    get
    {
      return BoolExprCache.PendingExprs;
    }

    set
    {
      BoolExprCache.PendingExprs = value;
    }
  }

  /// <summary>
  /// Further INVAR expressions, written after wffConstr. SortingNetworkTool does not reset this
  /// list, so whatever it holds when WriteSMV runs goes into the model.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Value)]
  public static global::Microsoft.FSharp.Collections.FSharpList<BoolExpr> halfOfConstr
  {
    get
    {
      return BoolExprCache.ProcessedExprs;
    }

    set
    {
      BoolExprCache.ProcessedExprs = value;
    }
  }

  /// <summary>
  /// One-dimensional array of BoolExpr, stored in BoolExprCache.BoolExprBuffer.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Value)]
  public static BoolExpr[] xVar
  {
    get
    {
      return BoolExprCache.BoolExprBuffer;
    }

    set
    {
      BoolExprCache.BoolExprBuffer = value;
    }
  }

  /// <summary>
  /// Jagged two-dimensional array of BoolExpr, stored in BoolExprCache.BoolExprRows.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Value)]
  public static BoolExpr[][] yVar
  {
    get
    {
      return BoolExprCache.BoolExprRows;
    }

    set
    {
      BoolExprCache.BoolExprRows = value;
    }
  }

  /// <summary>
  /// Three-dimensional array that ExchangeGHalves indexes as [wire][wire][level]. For even n it
  /// reaches wire n-1 and level d-2, so it must be filled at least that far before that call.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Value)]
  public static BoolExpr[][][] gVar
  {
    get
    {
      return BoolExprCache.BoolExprCubes;
    }

    set
    {
      BoolExprCache.BoolExprCubes = value;
    }
  }

  /// <summary>
  /// Fills casMap with fixed slots. Each comparator of the network is fixed present, and every
  /// other slot on that level sharing one of its wires is fixed absent. On the last level, pairs
  /// within one half are fixed absent; with onlyFinalCrossHalves, so are the cross-half pairs on
  /// the other levels. Map.Add replaces an existing key, so the later write for a key wins, and the
  /// order of the steps below decides the result. The caller must empty casMap first and pass the
  /// same n and d as WriteSMV.
  /// </summary>
  [global::Microsoft.FSharp.Core.CompilationArgumentCountsAttribute(new int[]{1, 1, 1})]
  public static void PredeterminedModules(int d, int n, global::System.Tuple<int, int>[][] casNet)
  {
    // The position in casNet is the level, so casNet[0] is level 0. Levels at d or beyond are
    // still entered here; WriteSMV skips them later.
    int level = 0;
    while (level < casNet.Length)
    {
      global::System.Tuple<int, int>[] ones = casNet[level];
      int index = 0;
      while (index < ones.Length)
      {
        var tuple = ones[index];
        int second = tuple.Item2;
        int first = tuple.Item1;
        // Every pair i < j sharing a wire with this comparator is fixed absent on this level,
        // since a wire takes part in at most one comparator per level. The comparator's own pair
        // is among them and is set true right after.
        int i = 0;
        int iLast = n - 1;
        if (iLast >= i)
        {
          while (true)
          {
            int j = i + 1;
            int jLast = n - 1;
            if (jLast >= j)
            {
              while (true)
              {
                // For n = 4 and comparator (0,1), this marks (0,1), (0,2), (0,3), (1,2) and (1,3)
                // false and leaves (2,3) untouched, so a comparator (2,3) on the same level keeps
                // its own true entry.
                if (i == first || j == first || i == second || j == second)
                {
                  var tupleItem = new global::System.Tuple<int, int, int>(i, j, level);
                  casMap = casMap.Add(tupleItem, false);
                }
                if (j == jLast)
                  break;
                j = j + 1;
              }
            }
            if (i == iLast)
              break;
            i = i + 1;
          }
        }
        // Written after the false marks so that this key ends up true. A later comparator on the
        // same level that shares a wire writes false over it again.
        var tupleItem3 = new global::System.Tuple<int, int, int>(first, second, level);
        casMap = casMap.Add(tupleItem3, true);
        // A comparator applied twice in a row leaves the wires as the first application left them,
        // so the same pair is ruled out on the neighbouring levels. The write for level - 1 comes
        // after that level was processed and replaces a true entry there. A true entry on level +
        // 1 is written later and wins.
        if (level > 0)
        {
          int neighbourLevel = level - 1;
          var tupleItem4 = new global::System.Tuple<int, int, int>(first, second, neighbourLevel);
          casMap = casMap.Add(tupleItem4, false);
        }
        if (level + 1 < d)
        {
          int neighbourLevel = level + 1;
          var tupleItem5 = new global::System.Tuple<int, int, int>(first, second, neighbourLevel);
          casMap = casMap.Add(tupleItem5, false);
        }
        if (index == ones.Length - 1)
          break;
        index = index + 1;
      }
      level = level + 1;
    }
    // Last level, lower half: with n/2 rounded down, n = 5 gives wires 0 and 1 here. Every pair
    // inside the half is fixed absent, for example (0,1,d-1) when n = 4.
    int low = 0;
    int lowLast = n / 2 - 1;
    if (lowLast >= low)
    {
      while (true)
      {
        int high = low + 1;
        int highLast = n / 2 - 1;
        if (highLast >= high)
        {
          while (true)
          {
            int lastLevel = d - 1;
            var tupleItem6 = new global::System.Tuple<int, int, int>(low, high, lastLevel);
            casMap = casMap.Add(tupleItem6, false);
            if (high == highLast)
              break;
            high = high + 1;
          }
        }
        if (low == lowLast)
          break;
        low = low + 1;
      }
    }
    // Last level, upper half, from n/2 to n-1: for n = 5 these are (2,3), (2,4) and (3,4). After
    // both loops, only pairs crossing the halves stay open on the last level, even over network
    // entries written earlier.
    int upper = n / 2;
    int upperLast = n - 1;
    if (upperLast >= upper)
    {
      while (true)
      {
        int high = upper + 1;
        int highLast = n - 1;
        if (highLast >= high)
        {
          while (true)
          {
            int lastLevel = d - 1;
            var tupleItem7 = new global::System.Tuple<int, int, int>(upper, high, lastLevel);
            casMap = casMap.Add(tupleItem7, false);
            if (high == highLast)
              break;
            high = high + 1;
          }
        }
        if (upper == upperLast)
          break;
        upper = upper + 1;
      }
    }

    // Cross-half pairs, with low < n/2 <= high, are fixed absent on levels 0 to d-2, so such
    // comparators can appear only on the last level. For n = 4 and d = 3, (0,2), (0,3), (1,2) and
    // (1,3) are closed on levels 0 and 1, which makes 8 keys. With d = 1 the loop does not run.
    if (onlyFinalCrossHalves)
    {
      int crossLevel = 0;
      int crossLevelLast = d - 2;
      if (crossLevelLast >= crossLevel)
      {
        while (true)
        {
          int lowWire = 0;
          int lowWireLast = n / 2 - 1;
          if (lowWireLast >= lowWire)
          {
            while (true)
            {
              int highWire = n / 2;
              int highWireLast = n - 1;
              if (highWireLast >= highWire)
              {
                while (true)
                {
                  var tupleItem8 = new global::System.Tuple<int, int, int>(lowWire, highWire, crossLevel);
                  casMap = casMap.Add(tupleItem8, false);
                  if (highWire == highWireLast)
                    break;
                  highWire = highWire + 1;
                }
              }
              if (lowWire == lowWireLast)
                break;
              lowWire = lowWire + 1;
            }
          }
          if (crossLevel == crossLevelLast)
            break;
          crossLevel = crossLevel + 1;
        }
      }
    }
  }

  /// <summary>
  /// Parses the first two numbers of a token such as "(3,5)" into (3, 5). Brackets, commas, spaces
  /// and tabs act only as separators, and any number after the second is ignored, so "(3,5,7)" also
  /// gives (3, 5). A token with fewer than two numbers throws IndexOutOfRangeException; a
  /// non-number throws FormatException.
  /// </summary>
  internal static global::System.Tuple<int, int> ParsePointPair(string s)
  {
    string[] array = s.Split(new string[]{",", "(", ")", " ", "\t"}, StringSplitOptions.RemoveEmptyEntries);
    string s2 = array[0];
    int item = int.Parse(s2.Trim());
    s2 = array[1];
    return new global::System.Tuple<int, int>(item, int.Parse(s2.Trim()));
  }

  /// <summary>
  /// Splits one level's text on the given separators and parses each token as a pair. Space and tab
  /// are separators, so a pair must be written without them: "(0, 1)" splits into "(0," and "1)",
  /// and ParsePointPair then finds one number and throws.
  /// </summary>
  internal static global::System.Tuple<int, int>[] ParsePointPairList(string[] whiteSpace, string s)
  {
    string[] array = s.Split(whiteSpace, StringSplitOptions.RemoveEmptyEntries);
    if (array == null)
    {
      throw new ArgumentNullException("array");
    }
    global::System.Tuple<int, int>[] array2 = new global::System.Tuple<int, int>[array.Length];
    for (int i = 0; i < array2.Length; i++)
    {
      array2[i] = ParsePointPair(array[i]);
    }
    return array2;
  }

  /// <summary>
  /// Reads a network level by level, where each level opens with "[". For example,
  /// "[(0,2)]\n[(1,3);(0,1)]" gives (0,2) on level 0 and (1,3), (0,1) on level 1. The whole file is
  /// read before parsing, and a missing file makes the StreamReader constructor throw.
  /// </summary>
  public static global::System.Tuple<int, int>[][] ReadNetworkFromFile(string inFile)
  {
    StreamReader readerInput = new StreamReader(inFile);
    string s = readerInput.ReadToEnd();
    readerInput.Close();
    // Text before the first "[" counts as a level of its own. "\n[(0,1)]" gives an empty level 0
    // and (0,1) on level 1, because the newline chunk parses to no pairs.
    string[] array = s.Split(new string[]{"["}, StringSplitOptions.RemoveEmptyEntries);
    // "]" and line breaks are separators too, so the closing bracket and the newline left at the
    // end of each chunk vanish.
    string[] whiteSpace = new string[]{";", "\n", "\r", "[", "]", " ", "\t"};
    if (array == null)
    {
      throw new ArgumentNullException("array");
    }
    global::System.Tuple<int, int>[][] array2 = new global::System.Tuple<int, int>[array.Length][];
    for (int i = 0; i < array2.Length; i++)
    {
      array2[i] = ParsePointPairList(whiteSpace, array[i]);
    }
    return array2;
  }

  /// <summary>
  /// Builds the Boolean variable named "x_" followed by i's text, passing the name through
  /// Names.InsertName. For example, 3 gives x_3, the name WriteSMV declares for input wire 3; a
  /// null i gives just x_.
  /// </summary>
  internal static BoolExpr MakeXVar<T>(T i)
  {
    string value = "x_";
    string text;
    // IFormattable values are formatted with the invariant culture, so the name does not change
    // with the thread's culture.
    IFormattable formattable = i as IFormattable;
    if (formattable != null)
    {
      string formatted = formattable.ToString(null, CultureInfo.InvariantCulture);
      text = ((formatted != null) ? formatted : "");
    }
    else if ((object)i == null)
    {
      text = "";
    }
    else
    {
      string formatted = i.ToString();
      text = ((formatted != null) ? formatted : "");
    }
    text = value + text;
    return BoolExpr.NewBoolVar(QName.NewBasicName(Names.InsertName(text)));
  }

  /// <summary>
  /// Builds the variable "y_i_k" from both arguments, formatted the same way as in MakeXVar. For
  /// example, (2, 1) gives y_2_1, the text WriteSMV uses for wire 2 after one level; a null part is
  /// left empty, so (null, 1) gives y__1.
  /// </summary>
  internal static BoolExpr MakeYVar<TFirst, TSecond>(TFirst i, TSecond k)
  {
    string value = "y_";
    string text;
    IFormattable formattable = i as IFormattable;
    if (formattable != null)
    {
      string formatted = formattable.ToString(null, CultureInfo.InvariantCulture);
      text = ((formatted != null) ? formatted : "");
    }
    else if ((object)i == null)
    {
      text = "";
    }
    else
    {
      string formatted = i.ToString();
      text = ((formatted != null) ? formatted : "");
    }

    string value2 = "_";
    string text3;
    IFormattable formattable2 = k as IFormattable;
    if (formattable2 != null)
    {
      string formatted2 = formattable2.ToString(null, CultureInfo.InvariantCulture);
      text3 = ((formatted2 != null) ? formatted2 : "");
    }
    else if ((object)k == null)
    {
      text3 = "";
    }
    else
    {
      string formatted2 = k.ToString();
      text3 = ((formatted2 != null) ? formatted2 : "");
    }

    text = value + text + value2 + text3;
    return BoolExpr.NewBoolVar(QName.NewBasicName(Names.InsertName(text)));
  }

  /// <summary>
  /// Builds the comparator variable g_i_j_k for wires i and j on level k.
  /// </summary>
  internal static BoolExpr MakeGVar(int i, int j, int k)
  {
    string arg;
    // The F# format "g_%d_%d_%d" yields a curried function of three ints. The format object is
    // built anew on each call.
    FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, string>>> format = PrintfModule.PrintFormatToStringThen<FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, string>>>>(new PrintfFormat<FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, string>>>, Unit, string, string, global::System.Tuple<int, int, int>>("g_%d_%d_%d"));
    // IntTripleToStringFunc wraps the curried function so that InvokeFast can apply i, j and k one
    // after another. For example, (0, 1, 2) gives g_0_1_2, the same text WriteSMV prints for that
    // slot.
    arg = FSharpFunc<int, int>.InvokeFast<int, string>(new InterconnectNetworksBySMV.IntTripleToStringFunc(format), i, j, k);
    return BoolExpr.NewBoolVar(QName.NewBasicName(Names.InsertName(arg)));
  }

  /// <summary>
  /// On every level but the last, makes each lower-half comparator slot (row, col) and its
  /// upper-half mirror (row + n/2, col + n/2) hold one and the same BoolExpr. For example, with n =
  /// 4 the slots (0,1) and (2,3) are paired.
  /// </summary>
  internal static void ExchangeGHalves(int d, int n, Unit unitVar)
  {
      int halfN = n / 2;
      int k = 0;
      int kLast = d - 2;
      if (kLast >= k)
      {
        while (true)
        {
          int row = 0;
          int rowLast = halfN - 1;
          if (rowLast >= row)
          {
            while (true)
            {
              int col = row + 1;
              int colLast = halfN - 1;
              if (colLast >= col)
              {
                while (true)
                {
                  // The direction of the copy depends on the union case of the upper slot: when
                  // its Tag is 1, the upper expression is copied down; otherwise the lower one is
                  // copied up.
                  if (gVar[row + halfN][col + halfN][k].Tag == 1)
                  {
                    var array2 = gVar[row];
                    var array3 = array2[col];
                    var array4 = gVar[row + halfN];
                    var array5 = array4[col + halfN];
                    array3[k] = array5[k];
                  }
                  else
                  {
                    var array = gVar[row + halfN];
                    var array6 = array[col + halfN];
                    array6[k] = gVar[row][col][k];
                  }
                  if (col == colLast)
                    break;
                  col = col + 1;
                }
              }
              if (row == rowLast)
                break;
              row = row + 1;
            }
          }
          if (k == kLast)
            break;
          k = k + 1;
        }
      }
  }

  /// <summary>
  /// Returns every assignment of the listed variables with exactly k of them true, each as a nested
  /// conjunction of literals in list order. SortingNetworkTool joins these into a disjunction for
  /// the size bound. For m variables there are C(m, k) terms of m literals each, so the list grows
  /// fast. A k below 0 or above m gives an empty list, because no single-variable case then
  /// matches.
  /// </summary>
  internal static FSharpList<BoolExpr> BuildCardinalityConstraints(int k, int len, FSharpList<BoolExpr> eL)
  {
    FSharpList<BoolExpr> list;
    // TailOrNull is null only for the empty list, so an empty input yields no assignment at all,
    // not one empty conjunction.
    if ((object)eL.TailOrNull != null)
    {
      list = eL;
    }
    else
    {
      return FSharpList<BoolExpr>.Empty;
    }
    BoolExpr head;
    // A single variable: k = 0 makes it false and k = 1 makes it true.
    if (list.TailOrNull.TailOrNull == null)
    {
      head = list.HeadOrDefault;
      if (k == 0)
      {
        FSharpList<BoolExpr> empty = FSharpList<BoolExpr>.Empty;
        BoolExpr item = BoolExpr.NewBoolNeg(head);
        return FSharpList<BoolExpr>.Cons(item, empty);
      }
      if (k == 1)
      {
        FSharpList<BoolExpr> empty = FSharpList<BoolExpr>.Empty;
        return FSharpList<BoolExpr>.Cons(head, empty);
      }
      // Any other k cannot be met with one variable, which is how out-of-range counts die out
      // along the recursion.
      return FSharpList<BoolExpr>.Empty;
    }
    FSharpList<BoolExpr> tail = list.TailOrNull;
    head = list.HeadOrDefault;
    BoolExpr negatedHead = BoolExpr.NewBoolNeg(head);
    // Assignments in which the head is false: the tail still needs all k true values. ConjoinFirst
    // puts the negated head in front of each of them.
    FSharpList<BoolExpr> withoutHead = Microsoft.FSharp.Collections.ListModule.Map(new InterconnectNetworksBySMV.ConjoinFirst(negatedHead), InterconnectNetworksBySMV.BuildCardinalityConstraints(k, len - 1, tail));
    if (k == 0)
    {
      return withoutHead;
    }
    // Assignments in which the head is true follow, with k - 1 true values left for the tail. For
    // [a; b] and k = 1 the result is [¬a ∧ b; a ∧ ¬b].
    return Microsoft.FSharp.Core.Operators.op_Append(withoutHead, Microsoft.FSharp.Collections.ListModule.Map(new InterconnectNetworksBySMV.ConjoinSecond(head), InterconnectNetworksBySMV.BuildCardinalityConstraints(k - 1, len - 1, tail)));
  }

  /// <summary>
  /// Reads the two numbers after the first underscore-separated part of a value's text: y_2_3 gives
  /// (2, 3), and g_0_1_2 gives only (0, 1), dropping the level. Text with fewer than three parts,
  /// or parts that are not numbers, is reported on the console and the exception is raised again.
  /// </summary>
  internal static global::System.Tuple<int, int> ParseCellCoordinates<T>(T v)
  {
    global::System.Tuple<int, int> result;
    try
    {
      string name;
      T value = v;
      IFormattable formattable = value as IFormattable;
      if (formattable != null)
      {
        string text = formattable.ToString(null, CultureInfo.InvariantCulture);
        name = ((text != null) ? text : "");
      }
      else if ((object)value == null)
      {
        name = "";
      }
      else
      {
        string text = value.ToString();
        name = ((text != null) ? text : "");
      }
      // The text is split on every underscore, so a prefix that itself contains "_" moves the
      // numbers to other positions.
      string[] array = name.Split(new char[]{'_'});
      result = new global::System.Tuple<int, int>(int.Parse(array[1]), int.Parse(array[2]));
    }
    catch (Exception ex)
    {
      PrintfModule.PrintFormatToTextWriter<FSharpFunc<T, Unit>>(Console.Out, new PrintfFormat<FSharpFunc<T, Unit>, TextWriter, Unit, Unit, T>("getCoordinates failed on %O\n")).Invoke(v);
      throw ex;
    }
    return result;
  }

  /// <summary>
  /// Returns the largest entry, or 0 when the array is null or empty: the argument exceptions
  /// raised for those two cases are caught and turned into 0. For example, [3, 1, 4] gives 4, and
  /// negative entries are kept, so [-2, -5] gives -2.
  /// </summary>
  internal static int MaxValueOrZero(int[] x)
  {
    int result;
    try
    {
      if (x == null)
      {
        throw new ArgumentNullException("array");
      }
      if (x.Length <= 0)
      {
        throw new ArgumentException(LanguagePrimitives.ErrorStrings.InputArrayEmptyString, "array");
      }
      int max = x[0];
      for (int i = 1; i < x.Length; i++)
      {
        int candidate = x[i];
        if (candidate > max)
        {
          max = candidate;
        }
      }
      result = max;
    }
    catch (Exception)
    {
      result = 0;
    }
    return result;
  }

  /// <summary>
  /// The number of wires a comparator (i, j) needs: the greater of its wires.
  /// </summary>
  internal static int ComputeBoundValue(int i, int j)
  {
    // For (2, 5) this returns 5, and (5, 2) gives the same value.
    return Math.Max(i, j);
  }

  /// <summary>
  /// Writes the SMV model of the search for a sorting network with n wires and d levels: the
  /// comparator g_i_j_k (wires i &lt; j, level k) is a frozen variable unless casMap fixes it, the
  /// inputs x_i are free in every step, y_i_k is wire i after k levels, a wire is in one comparator
  /// per level at most (and wffConstr and halfOfConstr hold), and the specification claims that no
  /// choice of comparators sorts all inputs, so that a counterexample is a sorting network.
  /// </summary>
  internal static void WriteSMV(TextWriter ostr, int n, int d)
  {
    // These builders use invariant formatting and produce the same text as MakeGVar and MakeYVar.
    Func<int, int, int, string> g = (i, j, k) => string.Format(CultureInfo.InvariantCulture, "g_{0}_{1}_{2}", i, j, k);
    Func<int, int, string> y = (i, k) => string.Format(CultureInfo.InvariantCulture, "y_{0}_{1}", i, k);
    ostr.Write("MODULE main\n");
    // With noComments set, the header line is left out. Everything after "--" is an SMV comment,
    // so the model is the same either way.
    if (!noComments)
    {
      ostr.Write(string.Format(CultureInfo.InvariantCulture, "-- sorting networks with {0} wires and {1} levels\n", n, d));
    }
    // Frozen variables keep their initial value on every step, so one choice of comparators holds
    // for the whole run while the inputs change. Slots with a casMap entry are not declared here
    // but become constants below; n = 4 and d = 3 give 18 slots in all.
    ostr.Write("FROZENVAR\n");
    for (int k = 0; k < d; k++)
      for (int i = 0; i < n; i++)
        for (int j = i + 1; j < n; j++)
          if (!casMap.ContainsKey(new global::System.Tuple<int, int, int>(i, j, k)))
            ostr.Write("  " + g(i, j, k) + " : boolean;\n");
    // Plain state variables with no assignment, so the model checker may pick any input vector in
    // each state and one run covers all 2^n inputs.
    ostr.Write("VAR\n");
    for (int i = 0; i < n; i++)
      ostr.Write(string.Format(CultureInfo.InvariantCulture, "  x_{0} : boolean;\n", i));
    ostr.Write("DEFINE\n");
    // Each fixed slot becomes a constant. An entry with a wire of n or more, or a level of d or
    // more, is skipped. The y cases read g only with the smaller wire first, so an entry keyed (3,
    // 1, k) defines a name the model never reads.
    foreach (var entry in casMap)
    {
      if (entry.Key.Item1 < n && entry.Key.Item2 < n && entry.Key.Item3 < d)
        ostr.Write("  " + g(entry.Key.Item1, entry.Key.Item2, entry.Key.Item3) + " := " + (entry.Value ? "TRUE" : "FALSE") + ";\n");
    }
    // At level 0 every wire carries its own input.
    for (int i = 0; i < n; i++)
      ostr.Write(string.Format(CultureInfo.InvariantCulture, "  {0} := x_{1};\n", y(i, 0), i));
    // y_i_(k+1) takes the first case that holds. With a comparator to a higher wire j, the lower
    // wire gets the AND of both values; with one to a lower wire, the higher wire gets the OR.
    // Without a comparator, the value passes on.
    for (int k = 0; k < d; k++)
    {
      for (int i = 0; i < n; i++)
      {
        ostr.Write("  " + y(i, k + 1) + " := case\n");
        for (int j = 0; j < n; j++)
        {
          // For example, with y_0_k = 1, y_1_k = 0 and g_0_1_k TRUE, wire 0 gets 1 & 0 = 0 and
          // wire 1 gets 0 | 1 = 1, so the smaller value moves to the lower wire.
          if (j > i)
            ostr.Write("    " + g(i, j, k) + " : " + y(i, k) + " & " + y(j, k) + ";\n");
          else if (j < i)
            ostr.Write("    " + g(j, i, k) + " : " + y(j, k) + " | " + y(i, k) + ";\n");
        }
        // The TRUE branch must stay last: it always matches, and it keeps the wire's value when no
        // comparator on this level touches it.
        ostr.Write("    TRUE : " + y(i, k) + ";\n  esac;\n");
      }
    }
    // At most one comparator per wire and level: for wire i, every two slots that touch it are
    // excluded together. Two distinct slots share at most one wire, so each exclusion is written
    // once. With n = 4, each wire has 3 slots, which gives 3 lines per wire and 12 per level.
    for (int k = 0; k < d; k++)
    {
      for (int i = 0; i < n; i++)
      {
        var touching = new global::System.Collections.Generic.List<string>();
        for (int j = 0; j < n; j++)
          if (j != i)
            touching.Add(j > i ? g(i, j, k) : g(j, i, k));
        for (int a = 0; a < touching.Count; a++)
          for (int b = a + 1; b < touching.Count; b++)
            ostr.Write("INVAR !(" + touching[a] + " & " + touching[b] + ")\n");
      }
    }
    // Extra invariants, wffConstr first, each printed with BoolExpr.ToString. An empty list writes
    // nothing.
    foreach (BoolExpr c in ListModule.Append(wffConstr, halfOfConstr))
      ostr.Write("INVAR " + c.ToString() + "\n");
    // Sorted output means no 1 sits above a 0 on the next wire. For n = 3 the condition is !(y_0_d
    // & !y_1_d) & !(y_1_d & !y_2_d). With one wire there is no pair, the condition is TRUE, and
    // !AG(TRUE) is false at once.
    var sorted = new global::System.Collections.Generic.List<string>();
    for (int i = 0; i + 1 < n; i++)
      sorted.Add("!(" + y(i, d) + " & !" + y(i + 1, d) + ")");
    ostr.Write("SPEC !AG(" + (sorted.Count == 0 ? "TRUE" : string.Join(" & ", sorted)) + ")\n");
  }

  /// <summary>
  /// Maps each comparator (i, j) to max(i, j), so [(0,3);(2,1)] gives [3, 2]. A null array throws
  /// ArgumentNullException, and an empty one gives an empty array.
  /// </summary>
  internal static int[] ComputeBoundValues(global::System.Tuple<int, int>[] array)
  {
    if (array == null)
    {
      throw new ArgumentNullException("array");
    }
    int[] array2 = new int[array.Length];
    for (int i = 0; i < array2.Length; i++)
    {
      var item = array[i];
      array2[i] = InterconnectNetworksBySMV.ComputeBoundValue(item.Item1, item.Item2);
    }
    return array2;
  }

  /// <summary>
  /// True when the key is present at all, whatever its value. Get returns null only for a missing
  /// key, so an empty value or "false" still counts as set.
  /// </summary>
  internal static bool HasQueryParam(NameValueCollection qscoll, string name)
  {
    string text = qscoll.Get(name);
    if (string.Equals(text, null))
    {
      return false;
    }
    return true;
  }

  /// <summary>
  /// Reads Wires (n), Levels (d), Network (the comparators fixed in advance, level by level as
  /// ParseNetworkString reads them, e.g. "[(0,1);(2,3)][(0,2);(1,3)]"; may be empty), the flag
  /// onlyFinalCrossHalves and, if given and not empty, Size (the number of comparators of the whole
  /// network), fixes the slots of the search by the network, and writes the SMV model of the search
  /// for a sorting network with n wires and d levels to the model checker NuSMV (found on the
  /// PATH), whose answer is written to standard output: the specification is false if the network
  /// can be completed to a sorting network, and its counterexample then gives the comparators
  /// g_i_j_k that are TRUE.
  /// </summary>
  public static void SortingNetworkTool(NameValueCollection qscoll)
  {
    // Wires, Levels and Network must be present: Get returns null for a missing key, and Trim then
    // throws NullReferenceException. A value that is not an integer throws FormatException.
    int n = int.Parse(qscoll.Get("Wires").Trim());
    int d = int.Parse(qscoll.Get("Levels").Trim());
    // An empty Network gives zero levels, so only the half rules of PredeterminedModules fix any
    // slots.
    global::System.Tuple<int, int>[][] casNet = ParseNetworkString(qscoll.Get("Network").Trim());
    // This must be set before PredeterminedModules, which reads it. Presence alone counts, so
    // onlyFinalCrossHalves=false still turns the rule on.
    onlyFinalCrossHalves = HasQueryParam(qscoll, "onlyFinalCrossHalves");
    // casMap is process-wide, so it is emptied before each run; otherwise fixed slots from an
    // earlier request would stay in the model.
    casMap = MapModule.Empty<global::System.Tuple<int, int, int>, bool>();
    PredeterminedModules(d, n, casNet);
    // a form sends its empty Size field too: then there is no size constraint
    useSizeConstr = HasQueryParam(qscoll, "Size") && qscoll.Get("Size").Trim() != "" ? FSharpOption<int>.Some(int.Parse(qscoll.Get("Size").Trim())) : null;
    // Emptied for the same reason, and refilled only when a size is given.
    wffConstr = FSharpList<BoolExpr>.Empty;
    if (useSizeConstr != null)
    {
      // the slots that casMap fixes are not variables of the model: the free ones hold the
      // comparators that the fixed ones do not
      int size = useSizeConstr.Value;
      // gL collects the free slots in ascending order of level, then i, then j, because the loops
      // run backwards and Cons adds at the front. Each slot fixed TRUE counts toward Size: with
      // Size = 5 and two fixed comparators, exactly 3 free slots must be chosen.
      FSharpList<BoolExpr> gL = FSharpList<BoolExpr>.Empty;
      for (int k = d - 1; k >= 0; k--)
        for (int i = n - 1; i >= 0; i--)
          for (int j = n - 1; j > i; j--)
          {
            FSharpOption<bool> fixedSlot = casMap.TryFind(new global::System.Tuple<int, int, int>(i, j, k));
            if (fixedSlot == null)
              gL = FSharpList<BoolExpr>.Cons(MakeGVar(i, j, k), gL);
            else if (fixedSlot.Value)
              size = size - 1;
          }
      // The disjunction of all assignments with exactly size free slots true becomes one
      // invariant. If size falls below 0 or exceeds the number of free slots,
      // BuildCardinalityConstraints returns an empty list. Otherwise the number of terms is C(m,
      // size) for m free slots.
      wffConstr = FSharpList<BoolExpr>.Cons(MkListDisj(BuildCardinalityConstraints(size, gL.Length, gL)), FSharpList<BoolExpr>.Empty);
    }
    // NuSMV is started without arguments and reads the model from standard input. Redirecting its
    // streams requires UseShellExecute to be false.
    ProcessStartInfo psi = new ProcessStartInfo("NuSMV")
    {
      UseShellExecute = false,
      RedirectStandardInput = true,
      RedirectStandardOutput = true,
      RedirectStandardError = true,
    };
    string answer;
    using (Process p = Process.Start(psi))
    {
      // Both readers start before the model is written. If NuSMV filled an output pipe that nobody
      // read, it would block, and the write below would wait forever.
      global::System.Threading.Tasks.Task<string> output = p.StandardOutput.ReadToEndAsync();
      global::System.Threading.Tasks.Task<string> errors = p.StandardError.ReadToEndAsync();
      // SmvWriterAction calls WriteSMV with n and d on NuSMV's standard input.
      new SmvWriterAction(n, d).Invoke(p.StandardInput);
      // Closing standard input ends the model text, and NuSMV needs that end before it can start
      // checking. Until then, the reads cannot finish.
      p.StandardInput.Close();
      // Result blocks until each stream ends. Error text follows the normal output.
      answer = output.Result + errors.Result;
      p.WaitForExit();
    }
    // The answer is HTML-encoded inside a pre block, so characters such as < and & in NuSMV's
    // output show up as text in the page.
    Console.Out.Write("<pre>\n" + global::System.Net.WebUtility.HtmlEncode(answer) + "</pre>\n");
  }

  /// <summary>
  /// Same parsing as ParsePointPair; this copy serves ParsePointPairListText and, through it,
  /// ParseNetworkString.
  /// </summary>
  internal static global::System.Tuple<int, int> ParsePointPairText(string s)
  {
    string[] array = s.Split(new string[]{",", "(", ")", " ", "\t"}, StringSplitOptions.RemoveEmptyEntries);
    string s2 = array[0];
    int item = int.Parse(s2.Trim());
    s2 = array[1];
    return new global::System.Tuple<int, int>(item, int.Parse(s2.Trim()));
  }

  /// <summary>
  /// Same rules as ParsePointPairList: tokens are split on the given separators, so pairs must be
  /// written without spaces inside.
  /// </summary>
  internal static global::System.Tuple<int, int>[] ParsePointPairListText(string[] whiteSpace, string s)
  {
    string[] array = s.Split(whiteSpace, StringSplitOptions.RemoveEmptyEntries);
    if (array == null)
    {
      throw new ArgumentNullException("array");
    }
    global::System.Tuple<int, int>[] array2 = new global::System.Tuple<int, int>[array.Length];
    for (int i = 0; i < array2.Length; i++)
    {
      array2[i] = InterconnectNetworksBySMV.ParsePointPairText(array[i]);
    }
    return array2;
  }

  /// <summary>
  /// Parses a network from a string with the rules of ReadNetworkFromFile. An empty string gives
  /// zero levels, and text before the first "[" forms a level of its own.
  /// </summary>
  internal static global::System.Tuple<int, int>[][] ParseNetworkString(string s)
  {
    string[] array = s.Split(new string[]{"["}, StringSplitOptions.RemoveEmptyEntries);
    string[] whiteSpace = new string[]{";", "\n", "\r", "[", "]", " ", "\t"};
    if (array == null)
    {
      throw new ArgumentNullException("array");
    }
    global::System.Tuple<int, int>[][] array2 = new global::System.Tuple<int, int>[array.Length][];
    for (int i = 0; i < array2.Length; i++)
    {
      array2[i] = ParsePointPairListText(whiteSpace, array[i]);
    }
    return array2;
  }

	/// <summary>
	/// Last link of the curried chain that MakeGVar builds: applies the wrapped function to the
	/// final int and returns the finished string.
	/// </summary>
	[Serializable]
	internal sealed class IntToStringFunc : FSharpFunc<int, string>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<int, string> Wrapped;

		[DebuggerNonUserCode]
		internal IntToStringFunc(FSharpFunc<int, string> wrapped)
		{
			this.Wrapped = wrapped;
		}

		public override string Invoke(int arg)
		{
			return this.Wrapped.Invoke(arg);
		}
	}

	/// <summary>
	/// Middle link: applies the wrapped function to one int and wraps the function it returns in
	/// IntToStringFunc, so the last argument passes through that link.
	/// </summary>
	[Serializable]
	internal sealed class IntPairToStringFunc : FSharpFunc<int, FSharpFunc<int, string>>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<int, FSharpFunc<int, string>> Wrapped;

		[DebuggerNonUserCode]
		internal IntPairToStringFunc(FSharpFunc<int, FSharpFunc<int, string>> wrapped)
		{
			this.Wrapped = wrapped;
		}

		public override FSharpFunc<int, string> Invoke(int arg)
		{
			FSharpFunc<int, string> silentParam = this.Wrapped.Invoke(arg);
			return new IntToStringFunc(silentParam);
		}
	}

	/// <summary>
	/// Outer link that MakeGVar hands to InvokeFast. Invoke takes the first int and wraps the rest
	/// in IntPairToStringFunc, so 0, 1, 2 end in the string g_0_1_2.
	/// </summary>
	[Serializable]
	internal sealed class IntTripleToStringFunc : FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, string>>>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, string>>> Wrapped;

		[DebuggerNonUserCode]
		internal IntTripleToStringFunc(FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, string>>> wrapped)
		{
			this.Wrapped = wrapped;
		}

		public override FSharpFunc<int, FSharpFunc<int, string>> Invoke(int arg)
		{
			FSharpFunc<int, FSharpFunc<int, string>> silentParam = this.Wrapped.Invoke(arg);
			return new IntPairToStringFunc(silentParam);
		}
	}

	/// <summary>
	/// BuildCardinalityConstraints maps this over the tail's assignments, so each one t becomes
	/// Conj(negated head, t): the case where the head variable is false. FixedOperand holds the
	/// negation given to the constructor.
	/// </summary>
	[Serializable]
	internal sealed class ConjoinFirst : FSharpFunc<BoolExpr, BoolExpr>
	{
		public BoolExpr FixedOperand;

		[DebuggerNonUserCode]
		internal ConjoinFirst(BoolExpr ne)
		{
			this.FixedOperand = ne;
		}

		public override BoolExpr Invoke(BoolExpr t)
		{
			return BoolExpr.NewBoolConj(this.FixedOperand, t);
		}
	}

	/// <summary>
	/// Counterpart of ConjoinFirst for the case where the head variable is true: each assignment t
	/// becomes Conj(head, t).
	/// </summary>
	[Serializable]
	internal sealed class ConjoinSecond : FSharpFunc<BoolExpr, BoolExpr>
	{
		public BoolExpr FixedOperand;

		[DebuggerNonUserCode]
		internal ConjoinSecond(BoolExpr e)
		{
			this.FixedOperand = e;
		}

		public override BoolExpr Invoke(BoolExpr t)
		{
			return BoolExpr.NewBoolConj(this.FixedOperand, t);
		}
	}

	/// <summary>
	/// Ignores the second part of a (set, value) pair and returns the set's elements as a list, in
	/// the set's ascending order. The class is stateless, so one shared Instance serves all
	/// callers.
	/// </summary>
	[Serializable]
	internal sealed class SetToList<T> : FSharpFunc<global::System.Tuple<FSharpSet<BoolExpr>, T>, FSharpList<BoolExpr>>
	{
		[DebuggerNonUserCode]
		internal SetToList()
		{
		}

		public override FSharpList<BoolExpr> Invoke(global::System.Tuple<FSharpSet<BoolExpr>, T> x)
		{
			return SetModule.ToList<BoolExpr>(x.Item1);
		}

		internal static readonly InterconnectNetworksBySMV.SetToList<T> Instance = new InterconnectNetworksBySMV.SetToList<T>();
	}

	/// <summary>
	/// Runs Inner on a (set, value) pair and joins the resulting list with MkListConj. With
	/// SetToList as Inner, the result is the conjunction of the set's elements.
	/// </summary>
	[Serializable]
	internal sealed class SetToConjunction<T> : FSharpFunc<global::System.Tuple<FSharpSet<BoolExpr>, T>, BoolExpr>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<global::System.Tuple<FSharpSet<BoolExpr>, T>, FSharpList<BoolExpr>> Inner;

		[DebuggerNonUserCode]
		internal SetToConjunction(FSharpFunc<global::System.Tuple<FSharpSet<BoolExpr>, T>, FSharpList<BoolExpr>> inner)
		{
			this.Inner = inner;
		}

		public override BoolExpr Invoke(global::System.Tuple<FSharpSet<BoolExpr>, T> x)
		{
			FSharpList<BoolExpr> silentParam = this.Inner.Invoke(x);
			return global::Cyvenia.Core.Expressions.MkListConj(silentParam);
		}
	}

	/// <summary>
	/// Negates whatever Inner returns for the pair. Stacked on SetToConjunction, it yields the
	/// negated conjunction of the set.
	/// </summary>
	[Serializable]
	internal sealed class SetToNegation<T> : FSharpFunc<global::System.Tuple<FSharpSet<BoolExpr>, T>, BoolExpr>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<global::System.Tuple<FSharpSet<BoolExpr>, T>, BoolExpr> Inner;

		[DebuggerNonUserCode]
		internal SetToNegation(FSharpFunc<global::System.Tuple<FSharpSet<BoolExpr>, T>, BoolExpr> inner)
		{
			this.Inner = inner;
		}

		public override BoolExpr Invoke(global::System.Tuple<FSharpSet<BoolExpr>, T> x)
		{
			return BoolExpr.NewBoolNeg(this.Inner.Invoke(x));
		}
	}

	/// <summary>
	/// Behaves like SetToList: returns the pair's set as an ordered list and ignores the second
	/// item. One shared Instance is enough.
	/// </summary>
	[Serializable]
	internal sealed class SetItemToList<T> : FSharpFunc<global::System.Tuple<FSharpSet<BoolExpr>, T>, FSharpList<BoolExpr>>
	{
		[DebuggerNonUserCode]
		internal SetItemToList()
		{
		}

		public override FSharpList<BoolExpr> Invoke(global::System.Tuple<FSharpSet<BoolExpr>, T> x)
		{
			return SetModule.ToList<BoolExpr>(x.Item1);
		}

		internal static readonly InterconnectNetworksBySMV.SetItemToList<T> Instance = new InterconnectNetworksBySMV.SetItemToList<T>();
	}

	/// <summary>
	/// Like SetToConjunction: conjoins the list that Inner yields for a (set, value) pair.
	/// </summary>
	[Serializable]
	internal sealed class SetItemToConjunction<T> : FSharpFunc<global::System.Tuple<FSharpSet<BoolExpr>, T>, BoolExpr>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<global::System.Tuple<FSharpSet<BoolExpr>, T>, FSharpList<BoolExpr>> Inner;

		[DebuggerNonUserCode]
		internal SetItemToConjunction(FSharpFunc<global::System.Tuple<FSharpSet<BoolExpr>, T>, FSharpList<BoolExpr>> inner)
		{
			this.Inner = inner;
		}

		public override BoolExpr Invoke(global::System.Tuple<FSharpSet<BoolExpr>, T> x)
		{
			FSharpList<BoolExpr> silentParam = this.Inner.Invoke(x);
			return global::Cyvenia.Core.Expressions.MkListConj(silentParam);
		}
	}

	/// <summary>
	/// Like SetToNegation: wraps Inner's result in a negation.
	/// </summary>
	[Serializable]
	internal sealed class SetItemToNegation<T> : FSharpFunc<global::System.Tuple<FSharpSet<BoolExpr>, T>, BoolExpr>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<global::System.Tuple<FSharpSet<BoolExpr>, T>, BoolExpr> Inner;

		[DebuggerNonUserCode]
		internal SetItemToNegation(FSharpFunc<global::System.Tuple<FSharpSet<BoolExpr>, T>, BoolExpr> inner)
		{
			this.Inner = inner;
		}

		public override BoolExpr Invoke(global::System.Tuple<FSharpSet<BoolExpr>, T> x)
		{
			return BoolExpr.NewBoolNeg(this.Inner.Invoke(x));
		}
	}

	/// <summary>
	/// Passes one int to the wrapped action and returns its Unit result. This is the last link
	/// below IntPairToUnitFunc.
	/// </summary>
	[Serializable]
	internal sealed class IntToUnitFunc : FSharpFunc<int, Unit>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<int, Unit> Wrapped;

		[DebuggerNonUserCode]
		internal IntToUnitFunc(FSharpFunc<int, Unit> wrapped)
		{
			this.Wrapped = wrapped;
		}

		public override Unit Invoke(int arg)
		{
			return this.Wrapped.Invoke(arg);
		}
	}

	/// <summary>
	/// First link of a two-int action: applies the first int and wraps the remaining one-int action
	/// in IntToUnitFunc.
	/// </summary>
	[Serializable]
	internal sealed class IntPairToUnitFunc : FSharpFunc<int, FSharpFunc<int, Unit>>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<int, FSharpFunc<int, Unit>> Wrapped;

		[DebuggerNonUserCode]
		internal IntPairToUnitFunc(FSharpFunc<int, FSharpFunc<int, Unit>> wrapped)
		{
			this.Wrapped = wrapped;
		}

		public override FSharpFunc<int, Unit> Invoke(int arg)
		{
			FSharpFunc<int, Unit> silentParam = this.Wrapped.Invoke(arg);
			return new InterconnectNetworksBySMV.IntToUnitFunc(silentParam);
		}
	}

	/// <summary>
	/// Turns a tupled pair into the conjunction Item1 ∧ Item2, for callers that hold both operands
	/// as one tuple. It is stateless, with one shared Instance.
	/// </summary>
	[Serializable]
	internal sealed class PairConjunction : FSharpFunc<global::System.Tuple<BoolExpr, BoolExpr>, BoolExpr>
	{
		[DebuggerNonUserCode]
		internal PairConjunction()
		{
		}

		public override BoolExpr Invoke(global::System.Tuple<BoolExpr, BoolExpr> tupledArg)
		{
			return BoolExpr.NewBoolConj(tupledArg.Item1, tupledArg.Item2);
		}

		internal static readonly InterconnectNetworksBySMV.PairConjunction Instance = new InterconnectNetworksBySMV.PairConjunction();
	}

	/// <summary>
	/// Turns a tupled pair into the disjunction Item1 ∨ Item2. It is stateless, with one shared
	/// Instance.
	/// </summary>
	[Serializable]
	internal sealed class PairDisjunction : FSharpFunc<global::System.Tuple<BoolExpr, BoolExpr>, BoolExpr>
	{
		[DebuggerNonUserCode]
		internal PairDisjunction()
		{
		}

		public override BoolExpr Invoke(global::System.Tuple<BoolExpr, BoolExpr> tupledArg)
		{
			return BoolExpr.NewBoolDisj(tupledArg.Item1, tupledArg.Item2);
		}

		internal static readonly InterconnectNetworksBySMV.PairDisjunction Instance = new InterconnectNetworksBySMV.PairDisjunction();
	}

	/// <summary>
	/// Same conjunction of a tupled pair as PairConjunction, with its own shared Instance.
	/// </summary>
	[Serializable]
	internal sealed class PairConjunctionAlt : FSharpFunc<global::System.Tuple<BoolExpr, BoolExpr>, BoolExpr>
	{
		[DebuggerNonUserCode]
		internal PairConjunctionAlt()
		{
		}

		public override BoolExpr Invoke(global::System.Tuple<BoolExpr, BoolExpr> tupledArg)
		{
			return BoolExpr.NewBoolConj(tupledArg.Item1, tupledArg.Item2);
		}

		internal static readonly InterconnectNetworksBySMV.PairConjunctionAlt Instance = new InterconnectNetworksBySMV.PairConjunctionAlt();
	}

	/// <summary>
	/// Same disjunction of a tupled pair as PairDisjunction, with its own shared Instance.
	/// </summary>
	[Serializable]
	internal sealed class PairDisjunctionAlt : FSharpFunc<global::System.Tuple<BoolExpr, BoolExpr>, BoolExpr>
	{
		[DebuggerNonUserCode]
		internal PairDisjunctionAlt()
		{
		}

		public override BoolExpr Invoke(global::System.Tuple<BoolExpr, BoolExpr> tupledArg)
		{
			return BoolExpr.NewBoolDisj(tupledArg.Item1, tupledArg.Item2);
		}

		internal static readonly InterconnectNetworksBySMV.PairDisjunctionAlt Instance = new InterconnectNetworksBySMV.PairDisjunctionAlt();
	}

	/// <summary>
	/// For one level's comparator pairs, returns the largest wire index any comparator touches,
	/// through ComputeBoundValues and MaxValueOrZero. For example, [(0,3);(1,2)] gives 3, and an
	/// empty level gives 0.
	/// </summary>
	[Serializable]
	internal sealed class PairArrayToMax : FSharpFunc<global::System.Tuple<int, int>[], int>
	{
		[DebuggerNonUserCode]
		internal PairArrayToMax()
		{
		}

		public override int Invoke(global::System.Tuple<int, int>[] x)
		{
			return InterconnectNetworksBySMV.MaxValueOrZero(InterconnectNetworksBySMV.ComputeBoundValues(x));
		}

		internal static readonly InterconnectNetworksBySMV.PairArrayToMax Instance = new InterconnectNetworksBySMV.PairArrayToMax();
	}

	/// <summary>
	/// Last link of a two-int action chain: hands the int to the wrapped action unchanged.
	/// </summary>
	[Serializable]
	internal sealed class IntToUnitAdapter : FSharpFunc<int, Unit>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<int, Unit> Wrapped;

		[DebuggerNonUserCode]
		internal IntToUnitAdapter(FSharpFunc<int, Unit> wrapped)
		{
			this.Wrapped = wrapped;
		}

		public override Unit Invoke(int arg)
		{
			return this.Wrapped.Invoke(arg);
		}
	}

	/// <summary>
	/// Applies the first int and wraps the resulting one-int action in IntToUnitAdapter.
	/// </summary>
	[Serializable]
	internal sealed class IntPairToUnitAdapter : FSharpFunc<int, FSharpFunc<int, Unit>>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<int, FSharpFunc<int, Unit>> Wrapped;

		[DebuggerNonUserCode]
		internal IntPairToUnitAdapter(FSharpFunc<int, FSharpFunc<int, Unit>> wrapped)
		{
			this.Wrapped = wrapped;
		}

		public override FSharpFunc<int, Unit> Invoke(int arg)
		{
			FSharpFunc<int, Unit> silentParam = this.Wrapped.Invoke(arg);
			return new InterconnectNetworksBySMV.IntToUnitAdapter(silentParam);
		}
	}

	/// <summary>
	/// Forwards one int to the wrapped action; the last link below IntPairToUnitWrapper.
	/// </summary>
	[Serializable]
	internal sealed class IntToUnitWrapper : FSharpFunc<int, Unit>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<int, Unit> Wrapped;

		[DebuggerNonUserCode]
		internal IntToUnitWrapper(FSharpFunc<int, Unit> wrapped)
		{
			this.Wrapped = wrapped;
		}

		public override Unit Invoke(int arg)
		{
			return this.Wrapped.Invoke(arg);
		}
	}

	/// <summary>
	/// Applies the first int and keeps the rest of the call wrapped in IntToUnitWrapper.
	/// </summary>
	[Serializable]
	internal sealed class IntPairToUnitWrapper : FSharpFunc<int, FSharpFunc<int, Unit>>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<int, FSharpFunc<int, Unit>> Wrapped;

		[DebuggerNonUserCode]
		internal IntPairToUnitWrapper(FSharpFunc<int, FSharpFunc<int, Unit>> wrapped)
		{
			this.Wrapped = wrapped;
		}

		public override FSharpFunc<int, Unit> Invoke(int arg)
		{
			FSharpFunc<int, Unit> silentParam = this.Wrapped.Invoke(arg);
			return new InterconnectNetworksBySMV.IntToUnitWrapper(silentParam);
		}
	}

	/// <summary>
	/// Last link of the chain of three ints and a bool: hands the bool to the wrapped action.
	/// </summary>
	[Serializable]
	internal sealed class BoolToUnitFunc : FSharpFunc<bool, Unit>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<bool, Unit> Wrapped;

		[DebuggerNonUserCode]
		internal BoolToUnitFunc(FSharpFunc<bool, Unit> wrapped)
		{
			this.Wrapped = wrapped;
		}

		public override Unit Invoke(bool arg)
		{
			return this.Wrapped.Invoke(arg);
		}
	}

	/// <summary>
	/// Takes the third int and wraps the remaining bool action in BoolToUnitFunc.
	/// </summary>
	[Serializable]
	internal sealed class IntToBoolUnitFunc : FSharpFunc<int, FSharpFunc<bool, Unit>>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<int, FSharpFunc<bool, Unit>> Wrapped;

		[DebuggerNonUserCode]
		internal IntToBoolUnitFunc(FSharpFunc<int, FSharpFunc<bool, Unit>> wrapped)
		{
			this.Wrapped = wrapped;
		}

		public override FSharpFunc<bool, Unit> Invoke(int arg)
		{
			FSharpFunc<bool, Unit> silentParam = this.Wrapped.Invoke(arg);
			return new BoolToUnitFunc(silentParam);
		}
	}

	/// <summary>
	/// Takes the second int and wraps the rest in IntToBoolUnitFunc.
	/// </summary>
	[Serializable]
	internal sealed class IntPairToBoolUnitFunc : FSharpFunc<int, FSharpFunc<int, FSharpFunc<bool, Unit>>>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<int, FSharpFunc<int, FSharpFunc<bool, Unit>>> Wrapped;

		[DebuggerNonUserCode]
		internal IntPairToBoolUnitFunc(FSharpFunc<int, FSharpFunc<int, FSharpFunc<bool, Unit>>> wrapped)
		{
			this.Wrapped = wrapped;
		}

		public override FSharpFunc<int, FSharpFunc<bool, Unit>> Invoke(int arg)
		{
			FSharpFunc<int, FSharpFunc<bool, Unit>> silentParam = this.Wrapped.Invoke(arg);
			return new IntToBoolUnitFunc(silentParam);
		}
	}

	/// <summary>
	/// Outer link of an action taking three ints and then a bool, the same shape as a casMap key
	/// and its value. Each Invoke applies one argument and wraps what remains.
	/// </summary>
	[Serializable]
	internal sealed class IntTripleToBoolUnitFunc : FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<bool, Unit>>>>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<bool, Unit>>>> Wrapped;

		[DebuggerNonUserCode]
		internal IntTripleToBoolUnitFunc(FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<bool, Unit>>>> wrapped)
		{
			this.Wrapped = wrapped;
		}

		public override FSharpFunc<int, FSharpFunc<int, FSharpFunc<bool, Unit>>> Invoke(int arg)
		{
			FSharpFunc<int, FSharpFunc<int, FSharpFunc<bool, Unit>>> silentParam = this.Wrapped.Invoke(arg);
			return new IntPairToBoolUnitFunc(silentParam);
		}
	}

	/// <summary>
	/// Forwards one int to the wrapped action; the last link below IntPairToUnitStep.
	/// </summary>
	[Serializable]
	internal sealed class IntToUnitStep : FSharpFunc<int, Unit>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<int, Unit> Wrapped;

		[DebuggerNonUserCode]
		internal IntToUnitStep(FSharpFunc<int, Unit> wrapped)
		{
			this.Wrapped = wrapped;
		}

		public override Unit Invoke(int arg)
		{
			return this.Wrapped.Invoke(arg);
		}
	}

	/// <summary>
	/// Applies the first int and wraps the remaining one-int action in IntToUnitStep.
	/// </summary>
	[Serializable]
	internal sealed class IntPairToUnitStep : FSharpFunc<int, FSharpFunc<int, Unit>>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<int, FSharpFunc<int, Unit>> Wrapped;

		[DebuggerNonUserCode]
		internal IntPairToUnitStep(FSharpFunc<int, FSharpFunc<int, Unit>> wrapped)
		{
			this.Wrapped = wrapped;
		}

		public override FSharpFunc<int, Unit> Invoke(int arg)
		{
			FSharpFunc<int, Unit> silentParam = this.Wrapped.Invoke(arg);
			return new InterconnectNetworksBySMV.IntToUnitStep(silentParam);
		}
	}

	/// <summary>
	/// Keeps every expression except the constant true. The test is structural equality, so an
	/// expression that is only logically true, such as a ∨ ¬a, still passes.
	/// </summary>
	[Serializable]
	internal sealed class IsNotTrueFilter : FSharpFunc<BoolExpr, bool>
	{
		[DebuggerNonUserCode]
		internal IsNotTrueFilter()
		{
		}

		public override bool Invoke(BoolExpr x)
		{
			BoolExpr Item = BoolExpr.NewBoolConst(true);
			return !x.Equals(Item, LanguagePrimitives.GenericEqualityComparer);
		}

		internal static readonly InterconnectNetworksBySMV.IsNotTrueFilter Instance = new InterconnectNetworksBySMV.IsNotTrueFilter();
	}

	/// <summary>
	/// Last link of a two-int action that ends with a BoolExpr: hands the expression to the wrapped
	/// action.
	/// </summary>
	[Serializable]
	internal sealed class BoolExprToUnitFunc : FSharpFunc<BoolExpr, Unit>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<BoolExpr, Unit> Wrapped;

		[DebuggerNonUserCode]
		internal BoolExprToUnitFunc(FSharpFunc<BoolExpr, Unit> wrapped)
		{
			this.Wrapped = wrapped;
		}

		public override Unit Invoke(BoolExpr arg)
		{
			return this.Wrapped.Invoke(arg);
		}
	}

	/// <summary>
	/// Applies the second int and wraps the remaining BoolExpr action in BoolExprToUnitFunc.
	/// </summary>
	[Serializable]
	internal sealed class IntToBoolExprUnitFunc : FSharpFunc<int, FSharpFunc<BoolExpr, Unit>>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<int, FSharpFunc<BoolExpr, Unit>> Wrapped;

		[DebuggerNonUserCode]
		internal IntToBoolExprUnitFunc(FSharpFunc<int, FSharpFunc<BoolExpr, Unit>> wrapped)
		{
			this.Wrapped = wrapped;
		}

		public override FSharpFunc<BoolExpr, Unit> Invoke(int arg)
		{
			FSharpFunc<BoolExpr, Unit> silentParam = this.Wrapped.Invoke(arg);
			return new InterconnectNetworksBySMV.BoolExprToUnitFunc(silentParam);
		}
	}

	/// <summary>
	/// Outer link taking two ints and then a BoolExpr. Each Invoke applies one argument and keeps
	/// the rest wrapped.
	/// </summary>
	[Serializable]
	internal sealed class IntPairToBoolExprUnitFunc : FSharpFunc<int, FSharpFunc<int, FSharpFunc<BoolExpr, Unit>>>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<int, FSharpFunc<int, FSharpFunc<BoolExpr, Unit>>> Wrapped;

		[DebuggerNonUserCode]
		internal IntPairToBoolExprUnitFunc(FSharpFunc<int, FSharpFunc<int, FSharpFunc<BoolExpr, Unit>>> wrapped)
		{
			this.Wrapped = wrapped;
		}

		public override FSharpFunc<int, FSharpFunc<BoolExpr, Unit>> Invoke(int arg)
		{
			FSharpFunc<int, FSharpFunc<BoolExpr, Unit>> silentParam = this.Wrapped.Invoke(arg);
			return new InterconnectNetworksBySMV.IntToBoolExprUnitFunc(silentParam);
		}
	}

	/// <summary>
	/// Turns a (set, expression) pair into (conjunction of the set's elements, same expression).
	/// The set is listed in ascending order before MkListConj joins it.
	/// </summary>
	[Serializable]
	internal sealed class SetBoolToConjPair : FSharpFunc<global::System.Tuple<FSharpSet<BoolExpr>, BoolExpr>, global::System.Tuple<BoolExpr, BoolExpr>>
	{
		[DebuggerNonUserCode]
		internal SetBoolToConjPair()
		{
		}

		public override global::System.Tuple<BoolExpr, BoolExpr> Invoke(global::System.Tuple<FSharpSet<BoolExpr>, BoolExpr> tupledArg)
		{
			FSharpSet<BoolExpr> Item = tupledArg.Item1;
			BoolExpr Item2 = tupledArg.Item2;
			return new global::System.Tuple<BoolExpr, BoolExpr>(global::Cyvenia.Core.Expressions.MkListConj(SetModule.ToList<BoolExpr>(Item)), Item2);
		}

		internal static readonly InterconnectNetworksBySMV.SetBoolToConjPair Instance = new InterconnectNetworksBySMV.SetBoolToConjPair();
	}

	/// <summary>
	/// Forwards one int to the wrapped action; the last link below IntPairToUnitRelay.
	/// </summary>
	[Serializable]
	internal sealed class IntToUnitRelay : FSharpFunc<int, Unit>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<int, Unit> Wrapped;

		[DebuggerNonUserCode]
		internal IntToUnitRelay(FSharpFunc<int, Unit> wrapped)
		{
			this.Wrapped = wrapped;
		}

		public override Unit Invoke(int arg)
		{
			return this.Wrapped.Invoke(arg);
		}
	}

	/// <summary>
	/// Applies the first int and wraps the rest in IntToUnitRelay.
	/// </summary>
	[Serializable]
	internal sealed class IntPairToUnitRelay : FSharpFunc<int, FSharpFunc<int, Unit>>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<int, FSharpFunc<int, Unit>> Wrapped;

		[DebuggerNonUserCode]
		internal IntPairToUnitRelay(FSharpFunc<int, FSharpFunc<int, Unit>> wrapped)
		{
			this.Wrapped = wrapped;
		}

		public override FSharpFunc<int, Unit> Invoke(int arg)
		{
			FSharpFunc<int, Unit> silentParam = this.Wrapped.Invoke(arg);
			return new InterconnectNetworksBySMV.IntToUnitRelay(silentParam);
		}
	}

	/// <summary>
	/// Hands a BoolExpr to the wrapped action; the last link below BoolExprPairToUnitFunc.
	/// </summary>
	[Serializable]
	internal sealed class BoolExprToUnitRelay : FSharpFunc<BoolExpr, Unit>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<BoolExpr, Unit> Wrapped;

		[DebuggerNonUserCode]
		internal BoolExprToUnitRelay(FSharpFunc<BoolExpr, Unit> wrapped)
		{
			this.Wrapped = wrapped;
		}

		public override Unit Invoke(BoolExpr arg)
		{
			return this.Wrapped.Invoke(arg);
		}
	}

	/// <summary>
	/// Action on two BoolExpr values, taken one at a time: applies the first and wraps the rest in
	/// BoolExprToUnitRelay.
	/// </summary>
	[Serializable]
	internal sealed class BoolExprPairToUnitFunc : FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>> Wrapped;

		[DebuggerNonUserCode]
		internal BoolExprPairToUnitFunc(FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>> wrapped)
		{
			this.Wrapped = wrapped;
		}

		public override FSharpFunc<BoolExpr, Unit> Invoke(BoolExpr arg)
		{
			FSharpFunc<BoolExpr, Unit> silentParam = this.Wrapped.Invoke(arg);
			return new InterconnectNetworksBySMV.BoolExprToUnitRelay(silentParam);
		}
	}

	/// <summary>
	/// Hands a BoolExpr to the wrapped action; the last link below IntToBoolExprSink.
	/// </summary>
	[Serializable]
	internal sealed class BoolExprToUnitSink : FSharpFunc<BoolExpr, Unit>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<BoolExpr, Unit> Wrapped;

		[DebuggerNonUserCode]
		internal BoolExprToUnitSink(FSharpFunc<BoolExpr, Unit> wrapped)
		{
			this.Wrapped = wrapped;
		}

		public override Unit Invoke(BoolExpr arg)
		{
			return this.Wrapped.Invoke(arg);
		}
	}

	/// <summary>
	/// Applies an int and wraps the remaining BoolExpr action in BoolExprToUnitSink.
	/// </summary>
	[Serializable]
	internal sealed class IntToBoolExprSink : FSharpFunc<int, FSharpFunc<BoolExpr, Unit>>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<int, FSharpFunc<BoolExpr, Unit>> Wrapped;

		[DebuggerNonUserCode]
		internal IntToBoolExprSink(FSharpFunc<int, FSharpFunc<BoolExpr, Unit>> wrapped)
		{
			this.Wrapped = wrapped;
		}

		public override FSharpFunc<BoolExpr, Unit> Invoke(int arg)
		{
			FSharpFunc<BoolExpr, Unit> silentParam = this.Wrapped.Invoke(arg);
			return new InterconnectNetworksBySMV.BoolExprToUnitSink(silentParam);
		}
	}

	/// <summary>
	/// Outer link taking two ints and then a BoolExpr, built from IntToBoolExprSink and
	/// BoolExprToUnitSink.
	/// </summary>
	[Serializable]
	internal sealed class IntPairToBoolExprSink : FSharpFunc<int, FSharpFunc<int, FSharpFunc<BoolExpr, Unit>>>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<int, FSharpFunc<int, FSharpFunc<BoolExpr, Unit>>> Wrapped;

		[DebuggerNonUserCode]
		internal IntPairToBoolExprSink(FSharpFunc<int, FSharpFunc<int, FSharpFunc<BoolExpr, Unit>>> wrapped)
		{
			this.Wrapped = wrapped;
		}

		public override FSharpFunc<int, FSharpFunc<BoolExpr, Unit>> Invoke(int arg)
		{
			FSharpFunc<int, FSharpFunc<BoolExpr, Unit>> silentParam = this.Wrapped.Invoke(arg);
			return new InterconnectNetworksBySMV.IntToBoolExprSink(silentParam);
		}
	}

	/// <summary>
	/// Same mapping as SetBoolToConjPair: the set part becomes its conjunction and the expression
	/// stays as it is.
	/// </summary>
	[Serializable]
	internal sealed class SetBoolToConjPairAlt : FSharpFunc<global::System.Tuple<FSharpSet<BoolExpr>, BoolExpr>, global::System.Tuple<BoolExpr, BoolExpr>>
	{
		[DebuggerNonUserCode]
		internal SetBoolToConjPairAlt()
		{
		}

		public override global::System.Tuple<BoolExpr, BoolExpr> Invoke(global::System.Tuple<FSharpSet<BoolExpr>, BoolExpr> tupledArg)
		{
			FSharpSet<BoolExpr> Item = tupledArg.Item1;
			BoolExpr Item2 = tupledArg.Item2;
			return new global::System.Tuple<BoolExpr, BoolExpr>(global::Cyvenia.Core.Expressions.MkListConj(SetModule.ToList<BoolExpr>(Item)), Item2);
		}

		internal static readonly InterconnectNetworksBySMV.SetBoolToConjPairAlt Instance = new InterconnectNetworksBySMV.SetBoolToConjPairAlt();
	}

	/// <summary>
	/// Forwards one int to the wrapped action; the last link below IntPairToUnitTap.
	/// </summary>
	[Serializable]
	internal sealed class IntToUnitTap : FSharpFunc<int, Unit>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<int, Unit> Wrapped;

		[DebuggerNonUserCode]
		internal IntToUnitTap(FSharpFunc<int, Unit> wrapped)
		{
			this.Wrapped = wrapped;
		}

		public override Unit Invoke(int arg)
		{
			return this.Wrapped.Invoke(arg);
		}
	}

	/// <summary>
	/// Applies the first int and wraps the rest in IntToUnitTap.
	/// </summary>
	[Serializable]
	internal sealed class IntPairToUnitTap : FSharpFunc<int, FSharpFunc<int, Unit>>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<int, FSharpFunc<int, Unit>> Wrapped;

		[DebuggerNonUserCode]
		internal IntPairToUnitTap(FSharpFunc<int, FSharpFunc<int, Unit>> wrapped)
		{
			this.Wrapped = wrapped;
		}

		public override FSharpFunc<int, Unit> Invoke(int arg)
		{
			FSharpFunc<int, Unit> silentParam = this.Wrapped.Invoke(arg);
			return new InterconnectNetworksBySMV.IntToUnitTap(silentParam);
		}
	}

	/// <summary>
	/// Hands a BoolExpr to the wrapped action; the last link below BoolExprPairToUnitTap.
	/// </summary>
	[Serializable]
	internal sealed class BoolExprToUnitTap : FSharpFunc<BoolExpr, Unit>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<BoolExpr, Unit> Wrapped;

		[DebuggerNonUserCode]
		internal BoolExprToUnitTap(FSharpFunc<BoolExpr, Unit> wrapped)
		{
			this.Wrapped = wrapped;
		}

		public override Unit Invoke(BoolExpr arg)
		{
			return this.Wrapped.Invoke(arg);
		}
	}

	/// <summary>
	/// Action on two BoolExpr values: applies the first and wraps the remaining one in
	/// BoolExprToUnitTap.
	/// </summary>
	[Serializable]
	internal sealed class BoolExprPairToUnitTap : FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>> Wrapped;

		[DebuggerNonUserCode]
		internal BoolExprPairToUnitTap(FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>> wrapped)
		{
			this.Wrapped = wrapped;
		}

		public override FSharpFunc<BoolExpr, Unit> Invoke(BoolExpr arg)
		{
			FSharpFunc<BoolExpr, Unit> silentParam = this.Wrapped.Invoke(arg);
			return new InterconnectNetworksBySMV.BoolExprToUnitTap(silentParam);
		}
	}

	/// <summary>
	/// Last link of a two-string function: applies the wrapped function to the final string.
	/// </summary>
	[Serializable]
	internal sealed class StringToStringFunc : FSharpFunc<string, string>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<string, string> Wrapped;

		[DebuggerNonUserCode]
		internal StringToStringFunc(FSharpFunc<string, string> wrapped)
		{
			this.Wrapped = wrapped;
		}

		public override string Invoke(string arg)
		{
			return this.Wrapped.Invoke(arg);
		}
	}

	/// <summary>
	/// Applies the first string and wraps the resulting function in StringToStringFunc.
	/// </summary>
	[Serializable]
	internal sealed class StringPairToStringFunc : FSharpFunc<string, FSharpFunc<string, string>>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<string, FSharpFunc<string, string>> Wrapped;

		[DebuggerNonUserCode]
		internal StringPairToStringFunc(FSharpFunc<string, FSharpFunc<string, string>> wrapped)
		{
			this.Wrapped = wrapped;
		}

		public override FSharpFunc<string, string> Invoke(string arg)
		{
			FSharpFunc<string, string> silentParam = this.Wrapped.Invoke(arg);
			return new InterconnectNetworksBySMV.StringToStringFunc(silentParam);
		}
	}

	/// <summary>
	/// Forwards the final string to the wrapped function; the last link below
	/// StringPairToStringWrapper.
	/// </summary>
	[Serializable]
	internal sealed class StringToStringWrapper : FSharpFunc<string, string>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<string, string> Wrapped;

		[DebuggerNonUserCode]
		internal StringToStringWrapper(FSharpFunc<string, string> wrapped)
		{
			this.Wrapped = wrapped;
		}

		public override string Invoke(string arg)
		{
			return this.Wrapped.Invoke(arg);
		}
	}

	/// <summary>
	/// Applies the first string and keeps the rest wrapped in StringToStringWrapper.
	/// </summary>
	[Serializable]
	internal sealed class StringPairToStringWrapper : FSharpFunc<string, FSharpFunc<string, string>>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<string, FSharpFunc<string, string>> Wrapped;

		[DebuggerNonUserCode]
		internal StringPairToStringWrapper(FSharpFunc<string, FSharpFunc<string, string>> wrapped)
		{
			this.Wrapped = wrapped;
		}

		public override FSharpFunc<string, string> Invoke(string arg)
		{
			FSharpFunc<string, string> silentParam = this.Wrapped.Invoke(arg);
			return new InterconnectNetworksBySMV.StringToStringWrapper(silentParam);
		}
	}

	/// <summary>
	/// Forwards the final string to the wrapped function; the last link below
	/// StringPairToStringAdapter.
	/// </summary>
	[Serializable]
	internal sealed class StringToStringAdapter : FSharpFunc<string, string>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<string, string> Wrapped;

		[DebuggerNonUserCode]
		internal StringToStringAdapter(FSharpFunc<string, string> wrapped)
		{
			this.Wrapped = wrapped;
		}

		public override string Invoke(string arg)
		{
			return this.Wrapped.Invoke(arg);
		}
	}

	/// <summary>
	/// Applies the first string and wraps the rest in StringToStringAdapter.
	/// </summary>
	[Serializable]
	internal sealed class StringPairToStringAdapter : FSharpFunc<string, FSharpFunc<string, string>>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<string, FSharpFunc<string, string>> Wrapped;

		[DebuggerNonUserCode]
		internal StringPairToStringAdapter(FSharpFunc<string, FSharpFunc<string, string>> wrapped)
		{
			this.Wrapped = wrapped;
		}

		public override FSharpFunc<string, string> Invoke(string arg)
		{
			FSharpFunc<string, string> silentParam = this.Wrapped.Invoke(arg);
			return new InterconnectNetworksBySMV.StringToStringAdapter(silentParam);
		}
	}

	/// <summary>
	/// Forwards the final string to the wrapped function; the last link below
	/// StringPairToStringRelay.
	/// </summary>
	[Serializable]
	internal sealed class StringToStringRelay : FSharpFunc<string, string>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<string, string> Wrapped;

		[DebuggerNonUserCode]
		internal StringToStringRelay(FSharpFunc<string, string> wrapped)
		{
			this.Wrapped = wrapped;
		}

		public override string Invoke(string arg)
		{
			return this.Wrapped.Invoke(arg);
		}
	}

	/// <summary>
	/// Applies the first string and wraps the rest in StringToStringRelay.
	/// </summary>
	[Serializable]
	internal sealed class StringPairToStringRelay : FSharpFunc<string, FSharpFunc<string, string>>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<string, FSharpFunc<string, string>> Wrapped;

		[DebuggerNonUserCode]
		internal StringPairToStringRelay(FSharpFunc<string, FSharpFunc<string, string>> wrapped)
		{
			this.Wrapped = wrapped;
		}

		public override FSharpFunc<string, string> Invoke(string arg)
		{
			FSharpFunc<string, string> silentParam = this.Wrapped.Invoke(arg);
			return new InterconnectNetworksBySMV.StringToStringRelay(silentParam);
		}
	}

	/// <summary>
	/// Forwards the final string to the wrapped function; the last link below
	/// StringPairToStringTap.
	/// </summary>
	[Serializable]
	internal sealed class StringToStringTap : FSharpFunc<string, string>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<string, string> Wrapped;

		[DebuggerNonUserCode]
		internal StringToStringTap(FSharpFunc<string, string> wrapped)
		{
			this.Wrapped = wrapped;
		}

		public override string Invoke(string arg)
		{
			return this.Wrapped.Invoke(arg);
		}
	}

	/// <summary>
	/// Applies the first string and wraps the rest in StringToStringTap.
	/// </summary>
	[Serializable]
	internal sealed class StringPairToStringTap : FSharpFunc<string, FSharpFunc<string, string>>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<string, FSharpFunc<string, string>> Wrapped;

		[DebuggerNonUserCode]
		internal StringPairToStringTap(FSharpFunc<string, FSharpFunc<string, string>> wrapped)
		{
			this.Wrapped = wrapped;
		}

		public override FSharpFunc<string, string> Invoke(string arg)
		{
			FSharpFunc<string, string> silentParam = this.Wrapped.Invoke(arg);
			return new InterconnectNetworksBySMV.StringToStringTap(silentParam);
		}
	}

	/// <summary>
	/// Forwards the final string to the wrapped function; the last link below
	/// StringPairToStringSink.
	/// </summary>
	[Serializable]
	internal sealed class StringToStringSink : FSharpFunc<string, string>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<string, string> Wrapped;

		[DebuggerNonUserCode]
		internal StringToStringSink(FSharpFunc<string, string> wrapped)
		{
			this.Wrapped = wrapped;
		}

		public override string Invoke(string arg)
		{
			return this.Wrapped.Invoke(arg);
		}
	}

	/// <summary>
	/// Applies the first string and wraps the rest in StringToStringSink.
	/// </summary>
	[Serializable]
	internal sealed class StringPairToStringSink : FSharpFunc<string, FSharpFunc<string, string>>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<string, FSharpFunc<string, string>> Wrapped;

		[DebuggerNonUserCode]
		internal StringPairToStringSink(FSharpFunc<string, FSharpFunc<string, string>> wrapped)
		{
			this.Wrapped = wrapped;
		}

		public override FSharpFunc<string, string> Invoke(string arg)
		{
			FSharpFunc<string, string> silentParam = this.Wrapped.Invoke(arg);
			return new InterconnectNetworksBySMV.StringToStringSink(silentParam);
		}
	}

	/// <summary>
	/// Last link of the three-string chain: applies the wrapped function to the final string.
	/// </summary>
	[Serializable]
	internal sealed class StringToStringChain : FSharpFunc<string, string>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<string, string> Wrapped;

		[DebuggerNonUserCode]
		internal StringToStringChain(FSharpFunc<string, string> wrapped)
		{
			this.Wrapped = wrapped;
		}

		public override string Invoke(string arg)
		{
			return this.Wrapped.Invoke(arg);
		}
	}

	/// <summary>
	/// Middle link: applies the second string and wraps the rest in StringToStringChain.
	/// </summary>
	[Serializable]
	internal sealed class StringPairToStringChain : FSharpFunc<string, FSharpFunc<string, string>>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<string, FSharpFunc<string, string>> Wrapped;

		[DebuggerNonUserCode]
		internal StringPairToStringChain(FSharpFunc<string, FSharpFunc<string, string>> wrapped)
		{
			this.Wrapped = wrapped;
		}

		public override FSharpFunc<string, string> Invoke(string arg)
		{
			FSharpFunc<string, string> silentParam = this.Wrapped.Invoke(arg);
			return new InterconnectNetworksBySMV.StringToStringChain(silentParam);
		}
	}

	/// <summary>
	/// Outer link of a function of three strings. Each Invoke applies one string and passes the
	/// rest down through StringPairToStringChain and StringToStringChain.
	/// </summary>
	[Serializable]
	internal sealed class StringTripleToStringChain : FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>> Wrapped;

		[DebuggerNonUserCode]
		internal StringTripleToStringChain(FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>> wrapped)
		{
			this.Wrapped = wrapped;
		}

		public override FSharpFunc<string, FSharpFunc<string, string>> Invoke(string arg)
		{
			FSharpFunc<string, FSharpFunc<string, string>> silentParam = this.Wrapped.Invoke(arg);
			return new InterconnectNetworksBySMV.StringPairToStringChain(silentParam);
		}
	}

	/// <summary>
	/// Last link below BoolExprPairToStringFunc: applies the wrapped function to the second
	/// BoolExpr and returns the text.
	/// </summary>
	[Serializable]
	internal sealed class BoolExprToStringFunc : FSharpFunc<BoolExpr, string>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<BoolExpr, string> Wrapped;

		[DebuggerNonUserCode]
		internal BoolExprToStringFunc(FSharpFunc<BoolExpr, string> wrapped)
		{
			this.Wrapped = wrapped;
		}

		public override string Invoke(BoolExpr arg)
		{
			return this.Wrapped.Invoke(arg);
		}
	}

	/// <summary>
	/// Applies the first BoolExpr and wraps the rest in BoolExprToStringFunc, so InvokeFast can
	/// feed both operands in turn.
	/// </summary>
	[Serializable]
	internal sealed class BoolExprPairToStringFunc : FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, string>>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, string>> Wrapped;

		[DebuggerNonUserCode]
		internal BoolExprPairToStringFunc(FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, string>> wrapped)
		{
			this.Wrapped = wrapped;
		}

		public override FSharpFunc<BoolExpr, string> Invoke(BoolExpr arg)
		{
			FSharpFunc<BoolExpr, string> silentParam = this.Wrapped.Invoke(arg);
			return new InterconnectNetworksBySMV.BoolExprToStringFunc(silentParam);
		}
	}

	/// <summary>
	/// Formats a pair of expressions as "a : b; ", the shape of one branch in an SMV case block,
	/// with each part written through %O, which uses its ToString. It is stateless, with one shared
	/// Instance.
	/// </summary>
	[Serializable]
	internal sealed class PairToPrettyString : FSharpFunc<global::System.Tuple<BoolExpr, BoolExpr>, string>
	{
		[DebuggerNonUserCode]
		internal PairToPrettyString()
		{
		}

		public override string Invoke(global::System.Tuple<BoolExpr, BoolExpr> tupledArg)
		{
			BoolExpr Item = tupledArg.Item1;
			BoolExpr Item2 = tupledArg.Item2;
			FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, string>> format = PrintfModule.PrintFormatToStringThen<FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, string>>>(new PrintfFormat<FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, string>>, Unit, string, string, global::System.Tuple<BoolExpr, BoolExpr>>("%O : %O; "));
			return FSharpFunc<BoolExpr, BoolExpr>.InvokeFast<string>(new InterconnectNetworksBySMV.BoolExprPairToStringFunc(format), Item, Item2);
		}

		internal static readonly InterconnectNetworksBySMV.PairToPrettyString Instance = new InterconnectNetworksBySMV.PairToPrettyString();
	}

	/// <summary>
	/// Last link of an int-int-string action: hands the string to the wrapped action.
	/// </summary>
	[Serializable]
	internal sealed class StringToUnitFunc : FSharpFunc<string, Unit>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<string, Unit> Wrapped;

		[DebuggerNonUserCode]
		internal StringToUnitFunc(FSharpFunc<string, Unit> wrapped)
		{
			this.Wrapped = wrapped;
		}

		public override Unit Invoke(string arg)
		{
			return this.Wrapped.Invoke(arg);
		}
	}

	/// <summary>
	/// Applies an int and wraps the remaining string action in StringToUnitFunc.
	/// </summary>
	[Serializable]
	internal sealed class IntToStringUnitFunc : FSharpFunc<int, FSharpFunc<string, Unit>>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<int, FSharpFunc<string, Unit>> Wrapped;

		[DebuggerNonUserCode]
		internal IntToStringUnitFunc(FSharpFunc<int, FSharpFunc<string, Unit>> wrapped)
		{
			this.Wrapped = wrapped;
		}

		public override FSharpFunc<string, Unit> Invoke(int arg)
		{
			FSharpFunc<string, Unit> silentParam = this.Wrapped.Invoke(arg);
			return new InterconnectNetworksBySMV.StringToUnitFunc(silentParam);
		}
	}

	/// <summary>
	/// Outer link taking two ints and then a string, each applied in turn.
	/// </summary>
	[Serializable]
	internal sealed class IntPairToStringUnitFunc : FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>> Wrapped;

		[DebuggerNonUserCode]
		internal IntPairToStringUnitFunc(FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>> wrapped)
		{
			this.Wrapped = wrapped;
		}

		public override FSharpFunc<int, FSharpFunc<string, Unit>> Invoke(int arg)
		{
			FSharpFunc<int, FSharpFunc<string, Unit>> silentParam = this.Wrapped.Invoke(arg);
			return new InterconnectNetworksBySMV.IntToStringUnitFunc(silentParam);
		}
	}

	/// <summary>
	/// Same mapping as SetBoolToConjPair: the set becomes its conjunction and the expression passes
	/// through.
	/// </summary>
	[Serializable]
	internal sealed class SetBoolToConjPairB : FSharpFunc<global::System.Tuple<FSharpSet<BoolExpr>, BoolExpr>, global::System.Tuple<BoolExpr, BoolExpr>>
	{
		[DebuggerNonUserCode]
		internal SetBoolToConjPairB()
		{
		}

		public override global::System.Tuple<BoolExpr, BoolExpr> Invoke(global::System.Tuple<FSharpSet<BoolExpr>, BoolExpr> tupledArg)
		{
			FSharpSet<BoolExpr> Item = tupledArg.Item1;
			BoolExpr Item2 = tupledArg.Item2;
			return new global::System.Tuple<BoolExpr, BoolExpr>(global::Cyvenia.Core.Expressions.MkListConj(SetModule.ToList<BoolExpr>(Item)), Item2);
		}

		internal static readonly InterconnectNetworksBySMV.SetBoolToConjPairB Instance = new InterconnectNetworksBySMV.SetBoolToConjPairB();
	}

	/// <summary>
	/// Forwards one int to the wrapped action; the last link below IntPairToUnitEcho.
	/// </summary>
	[Serializable]
	internal sealed class IntToUnitEcho : FSharpFunc<int, Unit>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<int, Unit> Wrapped;

		[DebuggerNonUserCode]
		internal IntToUnitEcho(FSharpFunc<int, Unit> wrapped)
		{
			this.Wrapped = wrapped;
		}

		public override Unit Invoke(int arg)
		{
			return this.Wrapped.Invoke(arg);
		}
	}

	/// <summary>
	/// Applies the first int and wraps the rest in IntToUnitEcho.
	/// </summary>
	[Serializable]
	internal sealed class IntPairToUnitEcho : FSharpFunc<int, FSharpFunc<int, Unit>>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<int, FSharpFunc<int, Unit>> Wrapped;

		[DebuggerNonUserCode]
		internal IntPairToUnitEcho(FSharpFunc<int, FSharpFunc<int, Unit>> wrapped)
		{
			this.Wrapped = wrapped;
		}

		public override FSharpFunc<int, Unit> Invoke(int arg)
		{
			FSharpFunc<int, Unit> silentParam = this.Wrapped.Invoke(arg);
			return new InterconnectNetworksBySMV.IntToUnitEcho(silentParam);
		}
	}

	/// <summary>
	/// Hands the final string to the wrapped action; the last link below StringToStringUnitFunc.
	/// </summary>
	[Serializable]
	internal sealed class StringToUnitWrapper : FSharpFunc<string, Unit>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<string, Unit> Wrapped;

		[DebuggerNonUserCode]
		internal StringToUnitWrapper(FSharpFunc<string, Unit> wrapped)
		{
			this.Wrapped = wrapped;
		}

		public override Unit Invoke(string arg)
		{
			return this.Wrapped.Invoke(arg);
		}
	}

	/// <summary>
	/// Action on two strings: applies the first and wraps the remaining one in StringToUnitWrapper.
	/// </summary>
	[Serializable]
	internal sealed class StringToStringUnitFunc : FSharpFunc<string, FSharpFunc<string, Unit>>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<string, FSharpFunc<string, Unit>> Wrapped;

		[DebuggerNonUserCode]
		internal StringToStringUnitFunc(FSharpFunc<string, FSharpFunc<string, Unit>> wrapped)
		{
			this.Wrapped = wrapped;
		}

		public override FSharpFunc<string, Unit> Invoke(string arg)
		{
			FSharpFunc<string, Unit> silentParam = this.Wrapped.Invoke(arg);
			return new InterconnectNetworksBySMV.StringToUnitWrapper(silentParam);
		}
	}

	/// <summary>
	/// Same mapping as SetBoolToConjPair, with its own shared Instance.
	/// </summary>
	[Serializable]
	internal sealed class SetBoolToConjPairC : FSharpFunc<global::System.Tuple<FSharpSet<BoolExpr>, BoolExpr>, global::System.Tuple<BoolExpr, BoolExpr>>
	{
		[DebuggerNonUserCode]
		internal SetBoolToConjPairC()
		{
		}

		public override global::System.Tuple<BoolExpr, BoolExpr> Invoke(global::System.Tuple<FSharpSet<BoolExpr>, BoolExpr> tupledArg)
		{
			FSharpSet<BoolExpr> Item = tupledArg.Item1;
			BoolExpr Item2 = tupledArg.Item2;
			return new global::System.Tuple<BoolExpr, BoolExpr>(global::Cyvenia.Core.Expressions.MkListConj(SetModule.ToList<BoolExpr>(Item)), Item2);
		}

		internal static readonly InterconnectNetworksBySMV.SetBoolToConjPairC Instance = new InterconnectNetworksBySMV.SetBoolToConjPairC();
	}

	/// <summary>
	/// Forwards one int to the wrapped action; the last link below IntPairToUnitRecorder.
	/// </summary>
	[Serializable]
	internal sealed class IntToUnitRecorder : FSharpFunc<int, Unit>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<int, Unit> Wrapped;

		[DebuggerNonUserCode]
		internal IntToUnitRecorder(FSharpFunc<int, Unit> wrapped)
		{
			this.Wrapped = wrapped;
		}

		public override Unit Invoke(int arg)
		{
			return this.Wrapped.Invoke(arg);
		}
	}

	/// <summary>
	/// Applies the first int and wraps the rest in IntToUnitRecorder.
	/// </summary>
	[Serializable]
	internal sealed class IntPairToUnitRecorder : FSharpFunc<int, FSharpFunc<int, Unit>>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<int, FSharpFunc<int, Unit>> Wrapped;

		[DebuggerNonUserCode]
		internal IntPairToUnitRecorder(FSharpFunc<int, FSharpFunc<int, Unit>> wrapped)
		{
			this.Wrapped = wrapped;
		}

		public override FSharpFunc<int, Unit> Invoke(int arg)
		{
			FSharpFunc<int, Unit> silentParam = this.Wrapped.Invoke(arg);
			return new InterconnectNetworksBySMV.IntToUnitRecorder(silentParam);
		}
	}

	/// <summary>
	/// Hands the final string to the wrapped action; the last link below StringPairToUnitRecorder.
	/// </summary>
	[Serializable]
	internal sealed class StringToUnitRecorder : FSharpFunc<string, Unit>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<string, Unit> Wrapped;

		[DebuggerNonUserCode]
		internal StringToUnitRecorder(FSharpFunc<string, Unit> wrapped)
		{
			this.Wrapped = wrapped;
		}

		public override Unit Invoke(string arg)
		{
			return this.Wrapped.Invoke(arg);
		}
	}

	/// <summary>
	/// Action on two strings: applies the first and wraps the rest in StringToUnitRecorder.
	/// </summary>
	[Serializable]
	internal sealed class StringPairToUnitRecorder : FSharpFunc<string, FSharpFunc<string, Unit>>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<string, FSharpFunc<string, Unit>> Wrapped;

		[DebuggerNonUserCode]
		internal StringPairToUnitRecorder(FSharpFunc<string, FSharpFunc<string, Unit>> wrapped)
		{
			this.Wrapped = wrapped;
		}

		public override FSharpFunc<string, Unit> Invoke(string arg)
		{
			FSharpFunc<string, Unit> silentParam = this.Wrapped.Invoke(arg);
			return new InterconnectNetworksBySMV.StringToUnitRecorder(silentParam);
		}
	}

	[Serializable]
	internal sealed class IntToStringAdapter : FSharpFunc<int, string>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<int, string> Wrapped;

		[DebuggerNonUserCode]
		internal IntToStringAdapter(FSharpFunc<int, string> wrapped)
		{
			this.Wrapped = wrapped;
		}

		public override string Invoke(int arg)
		{
			return this.Wrapped.Invoke(arg);
		}
	}

	/// <summary>
	/// Applies the first int and wraps the rest in IntToStringAdapter.
	/// </summary>
	[Serializable]
	internal sealed class IntPairToStringAdapter : FSharpFunc<int, FSharpFunc<int, string>>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<int, FSharpFunc<int, string>> Wrapped;

		[DebuggerNonUserCode]
		internal IntPairToStringAdapter(FSharpFunc<int, FSharpFunc<int, string>> wrapped)
		{
			this.Wrapped = wrapped;
		}

		public override FSharpFunc<int, string> Invoke(int arg)
		{
			FSharpFunc<int, string> silentParam = this.Wrapped.Invoke(arg);
			return new InterconnectNetworksBySMV.IntToStringAdapter(silentParam);
		}
	}

	/// <summary>
	/// Carries n and d so that SortingNetworkTool can pass the model writer around as one action on
	/// NuSMV's standard input. GridSize is the wire count and LevelCount is the level count.
	/// </summary>
	[Serializable]
	internal sealed class SmvWriterAction : FSharpFunc<StreamWriter, Unit>
	{
		public int GridSize;

		public int LevelCount;

		[DebuggerNonUserCode]
		internal SmvWriterAction(int n, int d)
		{
			this.GridSize = n;
			this.LevelCount = d;
		}

		public override Unit Invoke(StreamWriter arg00)
		{
			InterconnectNetworksBySMV.WriteSMV(arg00, this.GridSize, this.LevelCount);
			// F# represents the Unit value as null, so returning null completes the action.
			return null;
		}
	}
}
