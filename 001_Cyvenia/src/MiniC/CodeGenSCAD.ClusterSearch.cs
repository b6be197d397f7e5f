/*
 * Orders, hashes and tests equality of TwoSAT constraint values, and carries out one decision step
 * of a search over equation clusters. The comparers rank the cases by a fixed tag (Equat above
 * BufOrd above the rest) and then compare fields in order. ComputeHash and AreEqual follow the
 * same case split, so values AreEqual accepts hash alike. RunClusterSearch folds a chosen cluster,
 * possibly negated, into cluster 0 and clears it. It then re-indexes, recounts, checks for a
 * cycle, prints a trace line and sets whether the search continues, writing its results back
 * through the FSharpRef cells the caller passes in.
 */
namespace Cyvenia.MiniC;

using System;
using System.IO;
using System.Collections.Generic;
using System.Collections;
using System.Numerics;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Operators = Microsoft.FSharp.Core.Operators;
using uLong = System.UInt64;

public static partial class CodeGenSCAD
{
    /// <summary>
    /// Orders two Equat values by the integer pair in item1 (first component, then second), then by
    /// the string pair in item2 using ordinal comparison. Both arguments are cast straight to
    /// Equat, and the Unit argument is ignored (callers pass null). Example: pairs (1,5) and (1,3)
    /// tie on 1, then 5 &gt; 3 gives 1, so the strings are never read.
    /// </summary>
    internal static int CompareEquation(TwoSAT @this, TwoSAT obj, Unit unitArg00)
    {
        TwoSAT.Equat Equat1_ = (TwoSAT.Equat)@this;
        TwoSAT.Equat Equat2_ = (TwoSAT.Equat)obj;
        int num;
        Tuple<int, int> tuple = Equat1_.item1;
        Tuple<int, int> tuple2 = Equat2_.item1;
        int i = tuple.Item1;
        int j = tuple.Item2;
        int length = tuple2.Item1;
        int length2 = tuple2.Item2;
        // Each step yields -1, 0 or 1 by subtracting two boolean tests, so unlike i - length it
        // cannot overflow for extreme values.
        int num2 = ((i > length) ? 1 : 0) - ((i < length) ? 1 : 0);
        num = ((num2 != 0) ? num2 : (((j > length2) ? 1 : 0) - ((j < length2) ? 1 : 0)));
        if (num < 0)
        {
            return num;
        }

        if (num > 0)
        {
            return num;
        }

        Tuple<string, string> tuple3 = Equat1_.item2;
        Tuple<string, string> tuple4 = Equat2_.item2;
        string item = tuple3.Item1;
        string item2 = tuple3.Item2;
        string text = tuple4.Item1;
        string text2 = tuple4.Item2;
        // Ordinal comparison depends only on character codes, not culture, and its result may be
        // any negative or positive int, not just -1 or 1.
        i = string.CompareOrdinal(item, text);
        if (i != 0)
        {
            return i;
        }

        return string.CompareOrdinal(item2, text2);
    }

    /// <summary>
    /// Ranks each value (Equat 2, BufOrd 1, any other case 0), and different ranks compare by their
    /// difference, so an Equat against a NodeOrder gives 2 - 0 = 2. Equal ranks fall through to a
    /// field comparison for that case.
    /// </summary>
    internal static int CompareConstraints(TwoSAT thisObj, TwoSAT other, Unit unitArg00)
    {
        int num = 0;
        TwoSAT twoSAT = thisObj;
        int num2;
        if (twoSAT is TwoSAT.Equat)
        {
            num2 = 2;
        }
        else if (twoSAT is TwoSAT.BufOrd)
        {
            num2 = 1;
        }
        else
        {
            num2 = 0;
        }

        num = num2;
        int num3 = 0;
        TwoSAT twoSAT2 = other;
        num3 = ((twoSAT2 is TwoSAT.Equat) ? 2 : ((twoSAT2 is TwoSAT.BufOrd) ? 1 : 0));
        // Only with equal ranks do both arguments share a case, which is what makes casting both
        // of them below valid.
        if (num == num3)
        {
            TwoSAT twoSAT3 = thisObj;
            if (!(twoSAT3 is TwoSAT.NodeOrder))
            {
                if (twoSAT3 is TwoSAT.BufOrd)
                {
                    TwoSAT.BufOrd bufOrd = (TwoSAT.BufOrd)thisObj;
                    TwoSAT.BufOrd bufOrd2 = (TwoSAT.BufOrd)other;
                    // BufOrd values compare item1 first, and item2 only breaks ties, both
                    // ordinally.
                    num3 = string.CompareOrdinal(bufOrd.item1, bufOrd2.item1);
                    if (num3 != 0)
                    {
                        return num3;
                    }

                    return string.CompareOrdinal(bufOrd.item2, bufOrd2.item2);
                }

                if (twoSAT3 is TwoSAT.Equat)
                {
                    return CompareEquation(thisObj, other, null);
                }
            }

            // Rank 0 reaches here and both values are read as NodeOrder; the integer item1 decides
            // first and item2 only breaks ties.
            TwoSAT.NodeOrder nodOrd = (TwoSAT.NodeOrder)thisObj;
            TwoSAT.NodeOrder nodOrd2 = (TwoSAT.NodeOrder)other;
            int num4;
            int i = nodOrd.item1;
            int length = nodOrd2.item1;
            num4 = ((i > length) ? 1 : 0) - ((i < length) ? 1 : 0);
            if (num4 < 0)
            {
                return num4;
            }

            if (num4 > 0)
            {
                return num4;
            }

            i = nodOrd.item2;
            length = nodOrd2.item2;
            return ((i > length) ? 1 : 0) - ((i < length) ? 1 : 0);
        }

        return num - num3;
    }

    /// <summary>
    /// Gives the same ordering as CompareEquation, step for step: the integer pair of item1
    /// lexicographically, then the two strings of item2 ordinally. CompareConstraintsPlain calls it
    /// for the Equat case.
    /// </summary>
    internal static int CompareEquationPlain(TwoSAT @this, TwoSAT objTemp, Unit unitArg00)
    {
        TwoSAT.Equat Equat1_ = (TwoSAT.Equat)@this;
        TwoSAT.Equat Equat2_ = (TwoSAT.Equat)objTemp;
        int num;
        Tuple<int, int> tuple = Equat1_.item1;
        Tuple<int, int> tuple2 = Equat2_.item1;
        int item = tuple.Item1;
        int item2 = tuple.Item2;
        int item3 = tuple2.Item1;
        int item4 = tuple2.Item2;
        int num2 = ((item > item3) ? 1 : 0) - ((item < item3) ? 1 : 0);
        num = ((num2 != 0) ? num2 : (((item2 > item4) ? 1 : 0) - ((item2 < item4) ? 1 : 0)));
        if (num < 0)
        {
            return num;
        }

        if (num > 0)
        {
            return num;
        }

        Tuple<string, string> tuple3 = Equat1_.item2;
        Tuple<string, string> tuple4 = Equat2_.item2;
        string item5 = tuple3.Item1;
        string item6 = tuple3.Item2;
        string text = tuple4.Item1;
        string text2 = tuple4.Item2;
        item = string.CompareOrdinal(item5, text);
        if (item != 0)
        {
            return item;
        }

        return string.CompareOrdinal(item6, text2);
    }


    /// <summary>
    /// Mirrors CompareConstraints: rank Equat 2, BufOrd 1, other 0, then a per-case field
    /// comparison. It delegates Equat to CompareEquationPlain, which orders exactly like
    /// CompareEquation, so both comparers return the same results for the same inputs.
    /// </summary>
    internal static int CompareConstraintsPlain(TwoSAT thisObj, TwoSAT objTemp, Unit unitArg00)
    {
        int num = 0;
        TwoSAT twoSAT = thisObj;
        int num2;
        if (twoSAT is TwoSAT.Equat)
        {
            num2 = 2;
        }
        else if (twoSAT is TwoSAT.BufOrd)
        {
            num2 = 1;
        }
        else
        {
            num2 = 0;
        }

        num = num2;
        int num3 = 0;
        TwoSAT twoSAT2 = objTemp;
        num3 = ((twoSAT2 is TwoSAT.Equat) ? 2 : ((twoSAT2 is TwoSAT.BufOrd) ? 1 : 0));
        if (num == num3)
        {
            TwoSAT twoSAT3 = thisObj;
            if (!(twoSAT3 is TwoSAT.NodeOrder))
            {
                if (twoSAT3 is TwoSAT.BufOrd)
                {
                    TwoSAT.BufOrd bufOrd = (TwoSAT.BufOrd)thisObj;
                    TwoSAT.BufOrd bufOrd2 = (TwoSAT.BufOrd)objTemp;
                    num3 = string.CompareOrdinal(bufOrd.item1, bufOrd2.item1);
                    if (num3 != 0)
                    {
                        return num3;
                    }

                    return string.CompareOrdinal(bufOrd.item2, bufOrd2.item2);
                }

                if (twoSAT3 is TwoSAT.Equat)
                {
                    return CompareEquationPlain(thisObj, objTemp, null);
                }
            }

            TwoSAT.NodeOrder nodOrd = (TwoSAT.NodeOrder)thisObj;
            TwoSAT.NodeOrder nodOrd2 = (TwoSAT.NodeOrder)objTemp;
            int num4;
            int i = nodOrd.item1;
            int length = nodOrd2.item1;
            num4 = ((i > length) ? 1 : 0) - ((i < length) ? 1 : 0);
            if (num4 < 0)
            {
                return num4;
            }

            if (num4 > 0)
            {
                return num4;
            }

            i = nodOrd.item2;
            length = nodOrd2.item2;
            return ((i > length) ? 1 : 0) - ((i < length) ? 1 : 0);
        }

        return num - num3;
    }

    /// <summary>
    /// Starts from a per-case seed (NodeOrder 0, BufOrd 1, Equat 2) and folds in each field h with
    /// num = K + (h + (num &lt;&lt; 6) + (num &gt;&gt; 2)), where K is the constant on each line.
    /// Null strings contribute 0. Because AreEqual compares exactly the fields hashed here, values
    /// it treats as equal get identical hashes.
    /// </summary>
    internal static int ComputeHash(TwoSAT @this, Unit unitArg00)
    {
        int num = 0;
        TwoSAT twoSAT = @this;
        if (!(twoSAT is TwoSAT.NodeOrder))
        {
            if (twoSAT is TwoSAT.BufOrd)
            {
                TwoSAT.BufOrd item2 = (TwoSAT.BufOrd)@this;
                num = 1;
                // item2 is folded in before item1, so the order of these two lines is part of
                // every BufOrd hash value.
                num = -1640531527 + (((item2.item2 != null) ? item2.item2.GetHashCode() : 0) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (((item2.item1 != null) ? item2.item1.GetHashCode() : 0) + ((num << 6) + (num >> 2)));
                return num;
            }

            if (twoSAT is TwoSAT.Equat)
            {
                TwoSAT.Equat item3 = (TwoSAT.Equat)@this;
                num = 2;
                Tuple<string, string> tuple = item3.item2;
                string item4 = tuple.Item1;
                string text = tuple.Item2;
                int num2 = ((item4 != null) ? item4.GetHashCode() : 0);
                // The two string hashes are first combined as (33 * h1) ^ h2, since (h1 << 5) + h1
                // is 33 * h1 and + binds tighter than ^. Swapping the two strings therefore
                // usually changes the hash.
                int num3 = (num2 << 5) + num2;
                int num4 = ((text != null) ? text.GetHashCode() : 0);
                num = -1640531527 + ((num3 ^ num4) + ((num << 6) + (num >> 2)));
                Tuple<int, int> tuple2 = item3.item1;
                num2 = tuple2.Item1;
                // The integer pair is mixed the same way, (33 * a) ^ b, and folded in after the
                // strings.
                num = -1640531527 + (((num2 << 5) + num2 ^ tuple2.Item2) + ((num << 6) + (num >> 2)));
                return num;
            }
        }

        TwoSAT.NodeOrder item = (TwoSAT.NodeOrder)@this;
        num = 0;
        // Because num starts at 0 and both shifts of 0 are 0, this first step reduces to K +
        // item2; item1 is then mixed into that.
        num = -1640531527 + (item.item2 + ((num << 6) + (num >> 2)));
        num = -1640531527 + (item.item1 + ((num << 6) + (num >> 2)));
        return num;
    }

    internal static bool AreEqual(TwoSAT @this, TwoSAT obj, Unit unitArg00)
    {
        TwoSAT twoSAT = @this;
        if (!(twoSAT is TwoSAT.NodeOrder))
        {
            if (twoSAT is TwoSAT.BufOrd)
            {
                TwoSAT.BufOrd bufOrd = (TwoSAT.BufOrd)@this;
                TwoSAT.BufOrd bufOrd2 = (TwoSAT.BufOrd)obj;
                if (string.Equals(bufOrd.item1, bufOrd2.item1))
                {
                    return string.Equals(bufOrd.item2, bufOrd2.item2);
                }

                return false;
            }

            if (twoSAT is TwoSAT.Equat)
            {
                TwoSAT.Equat equat = (TwoSAT.Equat)@this;
                TwoSAT.Equat equat2 = (TwoSAT.Equat)obj;
                Tuple<int, int> tuple = equat.item1;
                Tuple<int, int> tuple2 = equat2.item1;
                int item = tuple.Item1;
                int item2 = tuple.Item2;
                int item3 = tuple2.Item1;
                int item4 = tuple2.Item2;
                if (item == item3 && item2 == item4)
                {
                    Tuple<string, string> tuple3 = equat.item2;
                    Tuple<string, string> tuple4 = equat2.item2;
                    string item5 = tuple3.Item1;
                    string item6 = tuple3.Item2;
                    string text = tuple4.Item1;
                    string text2 = tuple4.Item2;
                    if (string.Equals(item5, text))
                    {
                        return string.Equals(item6, text2);
                    }

                    return false;
                }

                return false;
            }
        }

        TwoSAT.NodeOrder nodOrd = (TwoSAT.NodeOrder)@this;
        TwoSAT.NodeOrder nodOrd2 = (TwoSAT.NodeOrder)obj;
        if (nodOrd.item1 == nodOrd2.item1)
        {
            return nodOrd.item2 == nodOrd2.item2;
        }

        return false;
    }

    /// <summary>
    /// Wraps the two index-map cells and idxS in a ClusterFilterClosure; the FSharpRef cells
    /// themselves are handed over, not the maps they hold right now.
    /// </summary>
    internal static FSharpFunc<Tuple<IEnumerable<Tuple<int, int>>, IEnumerable<Tuple<string, string>>>, Unit> CreateSubsetPruner(FSharpRef<FSharpMap<Tuple<int, int>, FSharpSet<int>>> nodEquCluster, FSharpRef<FSharpMap<Tuple<string, string>, FSharpSet<int>>> bufEquCluster, FSharpSet<int> idxS)
    {
        return new ClusterFilterClosure(nodEquCluster, bufEquCluster, idxS);
    }

    /// <summary>
    /// Builds an IndexSelector over the same two shared index-map cells, with the index i fixed at
    /// construction.
    /// </summary>
    internal static FSharpFunc<Tuple<IEnumerable<Tuple<int, int>>, IEnumerable<Tuple<string, string>>>, FSharpSet<int>> CreateIndexSelector(FSharpRef<FSharpMap<Tuple<int, int>, FSharpSet<int>>> nodEquCluster, FSharpRef<FSharpMap<Tuple<string, string>, FSharpSet<int>>> bufEquCluster, int i)
    {
        return new IndexSelector(nodEquCluster, bufEquCluster, i);
    }

    /// <summary>
    /// Builds a PolarityFilter over the two index-map cells, with pos fixed at construction.
    /// </summary>
    internal static FSharpFunc<Tuple<IEnumerable<Tuple<int, int>>, IEnumerable<Tuple<string, string>>>, FSharpSet<int>> CreatePolarityFilter(FSharpRef<FSharpMap<Tuple<int, int>, FSharpSet<int>>> nodEquCluster, FSharpRef<FSharpMap<Tuple<string, string>, FSharpSet<int>>> bufEquCluster, bool pos)
    {
        return new PolarityFilter(nodEquCluster, bufEquCluster, pos);
    }


    /// <summary>
    /// Writes a trace line to standard output: dL asterisks, then the format " cl[%d]=%d\n" filled,
    /// through TraceWriter, with c and the flag as 1 or 0. Example: dL = 2 gives "**" before the
    /// cluster part, and v = true supplies 1 for the second %d.
    /// </summary>
    internal static void PrintDecisionTrace(int dL, int c, bool v)
    {
        int num = 1;
        int num2 = dL;
        // The loop below is a do-while that runs from 1 to dL inclusive, so this guard is what
        // makes a dL of 0 or less print no asterisks.
        if (num2 >= num)
        {
            do
            {
                PrintfFormat<Unit, TextWriter, Unit, Unit, Unit> printfFormat = new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("*");
                PrintfModule.PrintFormatToTextWriter(Console.Out, printfFormat);
                num++;
            }
            while (num != num2 + 1);
        }

        FSharpFunc<int, FSharpFunc<int, Unit>> arg0 = PrintfModule.PrintFormatToTextWriter(Console.Out, new PrintfFormat<FSharpFunc<int, FSharpFunc<int, Unit>>, TextWriter, Unit, Unit, Tuple<int, int>>(" cl[%d]=%d\n"));
        FSharpFunc<int, FSharpFunc<int, Unit>> func = new TraceWriter(arg0);
        int arg = c;
        // The flag is turned into 1 or 0 because the format prints it with %d.
        int arg2 = (v ? 1 : 0);
        FSharpFunc<int, int>.InvokeFast(func, arg, arg2);
    }

    /// <summary>
    /// Applies decision v to cluster c by folding its contents, negated when v is false, into
    /// cluster 0 and then rebuilding what depends on cluster 0. The order is reduce, union into 0,
    /// clear c, close 0, register index 0, recount, then check cycles. Each step reads the result
    /// of the one before, through the same equCluster array.
    /// </summary>
    internal static void RunClusterSearch(DataflowProcessNetworks.DataflowProcessNetwork dpn, FSharpTypeFunc clReverse, FSharpRef<FSharpMap<Tuple<int, int>, FSharpSet<int>>> nodEquCluster, FSharpRef<FSharpMap<Tuple<string, string>, FSharpSet<int>>> bufEquCluster, FSharpRef<Tuple<FSharpSet<Tuple<int, int>>, FSharpSet<Tuple<string, string>>>[]> equCluster, FSharpRef<int> numNonEmptyCls, FSharpRef<FSharpSet<int>> nonEmptyCls, FSharpRef<FSharpSet<int>> idxCycles, FSharpRef<FSharpList<Tuple<int, bool, int, FSharpSet<int>, Tuple<FSharpSet<Tuple<int, int>>, FSharpSet<Tuple<string, string>>>[], FSharpMap<Tuple<int, int>, FSharpSet<int>>, FSharpMap<Tuple<string, string>, FSharpSet<int>>>>> DecisionStack, FSharpRef<bool> modelSearch, int c, bool v)
    {
        Tuple<FSharpSet<Tuple<int, int>>, FSharpSet<Tuple<string, string>>> tuple;
        // For a false decision, the cluster's contents are transformed by NegateCluster before merging. For
        // a true decision, they are merged unchanged.
        if (!v)
        {
            Tuple<FSharpSet<Tuple<int, int>>, FSharpSet<Tuple<string, string>>> tuple3 = equCluster.contents[c];
            FSharpSet<Tuple<int, int>> item = tuple3.Item1;
            FSharpSet<Tuple<string, string>> item2 = tuple3.Item2;
            tuple = NegateCluster<int, int, string, string>(new Tuple<IEnumerable<Tuple<int, int>>, IEnumerable<Tuple<string, string>>>(item, item2));
        }
        else
        {
            tuple = equCluster.contents[c];
        }

        FSharpFunc<FSharpSet<int>, FSharpFunc<Tuple<FSharpSet<Tuple<int, int>>, FSharpSet<Tuple<string, string>>>, Unit>> func = new ClusterReducer(nodEquCluster, bufEquCluster);
        FSharpSet<int> arg = new FSharpSet<int>(FSharpList<int>.Cons(c, FSharpList<int>.Empty));
        // ClusterReducer gets the singleton set {c} and c's original contents, not the negated
        // copy. It runs before slot c is cleared below, after which those entries are gone from
        // the array.
        FSharpFunc<FSharpSet<int>, Tuple<FSharpSet<Tuple<int, int>>, FSharpSet<Tuple<string, string>>>>.InvokeFast(func, arg, equCluster.contents[c]);
        Tuple<FSharpSet<Tuple<int, int>>, FSharpSet<Tuple<string, string>>>[] contents = equCluster.contents;
        int num = 0;
        Tuple<FSharpSet<Tuple<int, int>>, FSharpSet<Tuple<string, string>>> tuple4 = equCluster.contents[0];
        // Cluster 0 acts as the accumulator: its node and buffer sets are unioned with the chosen,
        // possibly negated, sets of c.
        contents[num] = UnionClusters<Tuple<int, int>, Tuple<string, string>>(tuple4.Item1, tuple4.Item2, tuple.Item1, tuple.Item2);
        Tuple<FSharpSet<Tuple<int, int>>, FSharpSet<Tuple<string, string>>>[] contents2 = equCluster.contents;
        // Slot c is reset to a pair of empty sets rather than removed, so the array keeps its
        // length and every other cluster index stays the same.
        contents2[c] = new Tuple<FSharpSet<Tuple<int, int>>, FSharpSet<Tuple<string, string>>>(new FSharpSet<Tuple<int, int>>(FSharpList<Tuple<int, int>>.Empty), new FSharpSet<Tuple<string, string>>(FSharpList<Tuple<string, string>>.Empty));
        Tuple<FSharpSet<Tuple<int, int>>, FSharpSet<Tuple<string, string>>>[] contents3 = equCluster.contents;
        Tuple<FSharpSet<Tuple<int, int>>, FSharpSet<Tuple<string, string>>> tuple5 = equCluster.contents[0];
        // The merged root is normalised with CloseCluster before its index entries are registered by
        // ClusterLookup, so the maps refer to the final contents.
        contents3[0] = CloseCluster<int, string>(tuple5.Item1, tuple5.Item2);
        FSharpFunc<int, FSharpFunc<Tuple<FSharpSet<Tuple<int, int>>, FSharpSet<Tuple<string, string>>>, FSharpSet<int>>> lookup = new ClusterLookup(nodEquCluster, bufEquCluster);
        FSharpFunc<int, Tuple<FSharpSet<Tuple<int, int>>, FSharpSet<Tuple<string, string>>>>.InvokeFast(lookup, 0, equCluster.contents[0]);
        // The recount runs after cluster 0 is closed and registered, so numNonEmptyCls and
        // nonEmptyCls describe the merged state.
        RecountNonEmptyClusters(clReverse, nodEquCluster, bufEquCluster, equCluster, numNonEmptyCls, nonEmptyCls, 0);
        // Only cluster 0 is checked here. Earlier entries of idxCycles stay, and adding 0 again
        // leaves the set unchanged.
        if (ClusterHasCycle(dpn, equCluster, 0))
        {
            idxCycles.contents = idxCycles.contents.Add(0);
        }

        // The number of asterisks printed is the current number of entries on the decision stack.
        PrintDecisionTrace(DecisionStack.contents.Length, c, v);
        if (idxCycles.contents.IsEmpty)
        {
            // With no cycle recorded, the search goes on while at least one cluster is still
            // non-empty.
            modelSearch.contents = numNonEmptyCls.contents > 0;
        }
        else
        {
            FSharpRef<bool> fSharpRef = modelSearch;
            FSharpList<Tuple<int, bool, int, FSharpSet<int>, Tuple<FSharpSet<Tuple<int, int>>, FSharpSet<Tuple<string, string>>>[], FSharpMap<Tuple<int, int>, FSharpSet<int>>, FSharpMap<Tuple<string, string>, FSharpSet<int>>>> decisionStack = DecisionStack.contents;
            // With a cycle recorded, the search goes on only if the decision stack holds at least
            // one entry, tested by comparing it with the empty list.
            fSharpRef.contents = !decisionStack.Equals(FSharpList<Tuple<int, bool, int, FSharpSet<int>, Tuple<FSharpSet<Tuple<int, int>>, FSharpSet<Tuple<string, string>>>[], FSharpMap<Tuple<int, int>, FSharpSet<int>>, FSharpMap<Tuple<string, string>, FSharpSet<int>>>>.Empty, LanguagePrimitives.GenericEqualityComparer);
        }
    }

    /// <summary>
    /// Returns true when the first element of b accepted by the MatchesFirst predicate built from x
    /// lies strictly before the first element accepted by MatchesSecond built from y.
    /// Array.findIndex throws when no element is accepted, so both predicates must match somewhere
    /// in b. Example: matches at indices 1 and 3 give 1 &lt; 3, so true; the same index gives
    /// false.
    /// </summary>
    internal static bool IsBeforeInArray<T>(T[] b, T x, T y)
    {
        return ArrayModule.FindIndex<T>(new MatchesFirst<T>(x), b) < ArrayModule.FindIndex<T>(new MatchesSecond<T>(y), b);
    }
}
