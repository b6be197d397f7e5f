/*
 * Builds and prints strategy graphs for Mastermind with numColors colors and numPlaces places,
 * where a code is an int array of color numbers. EnumAllCodes lists every code, and ComputeAnswer
 * scores a code against a guess as (exact hits, right color in the wrong place). ComputeGameTree
 * starts from a root holding all codes and repeatedly takes the lowest-numbered unvisited node. It
 * splits that node's codes by the answer its guess would get, and VisitOrCreateNode reuses or
 * creates one node per answer. The caller's nextGuess picks each node's guess, and a table keyed
 * by the remaining code set stores each set's node once. GameTree2Dot writes the finished nodes as
 * a Graphviz digraph, while the entropy, expected-size and part-count helpers score an answer
 * distribution.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Cyvenia.TeachingTools;

public static partial class Mastermind
{
    /// <summary>
    /// Lists all numColors^numPlaces codes in ascending lexicographic order, with the last place
    /// varying fastest: 2 colors and 2 places give 00, 01, 10, 11. With numPlaces 0 the loop test
    /// holds at once, so the list holds only the empty code.
    /// </summary>
    public static FSharpList<int[]> EnumAllCodes(int numColors, int numPlaces)
    {
        var maxPlace = numColors - 1;
        var code = ArrayModule.Create(numPlaces, 0);
        int i;
        var resList = new List<int[]>();
        // The first code is all zeros, which reads the same reversed, so it needs no reversal.
        resList.Add(ArrayModule.Copy(code));
        // Stops once every place holds the highest color, which is the last code.
        while (!ArrayModule.ForAll(FSharpFunc<int, bool>.FromConverter(x => x == maxPlace), code))
        {
            // Odometer step with code[0] as the least significant digit. A place below maxPlace is
            // bumped and i jumps past the end to stop; a place at maxPlace wraps to 0 and carries
            // into the next place.
            i = 0;
            while (i < numPlaces)
            {
                if (code[i] < maxPlace)
                {
                    code[i] += 1;
                    i = numPlaces;
                }
                else
                {
                    code[i] = 0;
                    i += 1;
                }
            }
            // Reversing moves the least significant digit to the end, which gives lexicographic
            // order. The copy keeps later increments from changing entries already stored.
            resList.Add(ArrayModule.Reverse(ArrayModule.Copy(code)));
        }

        // close the list of all possible codes
        return ListModule.OfSeq(resList);
    }

    /// <summary>
    /// The initial guesses that differ up to a renaming of colors and places: one code per
    /// partition of numPlaces into at most numColors parts, namely the sorted code in which color
    /// 0 occurs most often, color 1 next, and so on. With 6 colors and 4 places these are
    /// 0000, 0001, 0011, 0012 and 0123.
    /// </summary>
    public static FSharpList<int[]> ComputeInitialCases(int numColors, int numPlaces)
    {
        // Keeps a code only if it starts with color 0 and each place equals the previous color or
        // exceeds it by exactly one, so the colors form sorted runs in first-use order.
        return ListModule.Filter(FSharpFunc<int[], bool>.FromConverter(c =>
        {
            if (c.Length > 0 && c[0] != 0)
                return false;
            for (var i = 1; i < c.Length; i++)
                if (c[i] < c[i - 1] || c[i] > c[i - 1] + 1)
                    return false;
            // GroupBy keeps first-occurrence order, which for such a sorted code is color order,
            // so counts[i] is how often color i occurs. For example, 0112 gives [1,2,1] and is
            // dropped because color 1 outnumbers color 0.
            var counts = c.GroupBy(x => x).Select(g => g.Count()).ToArray();
            for (var i = 1; i < counts.Length; i++)
                if (counts[i] > counts[i - 1])
                    return false;
            return true;
        }), EnumAllCodes(numColors, numPlaces));
    }

    /// <summary>
    /// Example: code 0012 against guess 0120 has one hit at place 0, and the per-color minima sum
    /// to 2+1+1 = 4, so the answer is (1,3). Colors must be non-negative and guess at least as long
    /// as code, because colors index the count vectors and places index guess.
    /// </summary>
    public static Tuple<int, int> ComputeAnswer(int[] code, int[] guess)
    {
        int numHits;
        int colorVecLen;
        int numPlaces;

        // One slot per color, up to the largest color found in either array.
        colorVecLen = 1 + Math.Max(
            ArrayModule.Max(code), 
            ArrayModule.Max(guess) 
        );

        int[] placeVec = ArrayModule.Create(colorVecLen, 0);
        int[] codeVec = ArrayModule.Create(colorVecLen, 0);

        numPlaces = ArrayModule.Length(code);
        numHits = 0;

        // compute the number of hits and set up vectors codeVec and placeVec
        for (var i = 0; i <= numPlaces - 1; i++)
        {
            // first check if we have a hit
            if (code[i] == guess[i])
                numHits++;

            // if not, we just increment the appropriate places in codeVec and placeVec
            codeVec[code[i]]++;
            // Hits are counted here too, so the summed per-color minima include them; the return
            // subtracts numHits to leave only misplaced colors.
            placeVec[guess[i]]++;
        }

        // compute the number of pseudo-hits
        var numPseudoHits = 0;

        for (var i = 0; i <= colorVecLen - 1; i++)
            numPseudoHits += Math.Min(codeVec[i], placeVec[i]);

        return Tuple.Create(numHits, numPseudoHits - numHits);
    }

    /// <summary>
    /// Shannon entropy in bits of an answer distribution, where each count gives p = count/numCodes
    /// and adds -p*log2(p). Counts 2 and 2 with numCodes 4 give p = 0.5 twice, so the result is
    /// 0.5+0.5 = 1 bit.
    /// </summary>
    internal static double ComputeEntropy<T1, T2>(int numCodes, FSharpMap<Tuple<T1, T2>, int> pDist)
    {
        var lst = MapModule.ToList(pDist);
        var s = new List<double>();
        foreach (var kvp in lst)
        {
            var numberInMap = kvp.Item2;
            var prob = numberInMap / (double)numCodes;
            s.Add(-prob * (Math.Log(prob) / Math.Log(2.0)));
        }
        // An empty map yields 0.0.
        return s.Count == 0 ? 0.0 : s.Sum();
    }

    /// <summary>
    /// Sum of squared part sizes divided by numCodes, which is the expected number of codes left if
    /// every code is equally likely. Counts 3 and 1 with numCodes 4 give (9+1)/4 = 2.5.
    /// </summary>
    internal static double ComputeExpectedSize<T1, T2>(int numCodes, FSharpMap<Tuple<T1, T2>, int> pDist)
    {
        var lst = MapModule.ToList(pDist);
        var s = new List<double>();
        foreach (var kvp in lst)
        {
            var numberInMap = kvp.Item2;
            s.Add(numberInMap * (double)numberInMap);
        }
        return (s.Count == 0 ? 0.0 : s.Sum()) / numCodes;
    }

    /// <summary>
    /// Counts only the map entries whose count is positive.
    /// </summary>
    internal static int CountParts<T1, T2>(FSharpMap<Tuple<T1, T2>, int> pDist)
    {
        var s = 0;
        var lst = MapModule.ToList(pDist);
        foreach (var kvp in lst)
            if (kvp.Item2 > 0)
                s += 1;
        return s;
    }

    /// <summary>
    /// Writes each color as invariant-culture decimal and joins them with no separator, so
    /// [0,0,1,2] becomes "0012". A null array throws ArgumentNullException.
    /// </summary>
    internal static string FormatCode(int[] c)
    {
        string s = "";
        if (c is null)
        {
            throw new ArgumentNullException("array");
        }
        var arr = new string[c.Length];

        for (var i = 0; i <= c.Length - 1; i++)
        {
            arr[i] = c[i].ToString(null, System.Globalization.CultureInfo.InvariantCulture);
        }
        return string.Join(s, arr);
    }

    /// <summary>
    /// Maps one (answer, code set) partition entry to an edge (answer, target node number). The
    /// target is looked up by its sorted code list, and a new node is created, numbered and queued
    /// only when no node with that exact set exists yet.
    /// </summary>
    internal static Tuple<TAnswer, int> VisitOrCreateNode<TAnswer>(
            FSharpFunc<bool, FSharpFunc<FSharpList<int[]>, FSharpFunc<FSharpList<int[]>, int[]>>> nextGuess,
            FSharpList<int[]> codeList,
            FSharpRef<int> nextIndex,
            FSharpRef<FSharpMap<FSharpList<int[]>, GameNode>> NodeTable,
            FSharpRef<FSharpSet<GameNode>> UnvisitedNodes,
            Tuple<TAnswer, FSharpSet<int[]>> tupledArg
    )
    {
        // Set.toList returns codes in ascending order, so equal code sets always give the same
        // list and therefore the same NodeTable key.
        var succCodeListSorted = SetModule.ToList(tupledArg.Item2);

        Tuple<TAnswer, int> res;
        try
        {
            // Map.find throws when the key is absent, so the catch branch is the create path;
            // otherwise the existing node is reused, letting different paths share one node.
            var n = MapModule.Find(succCodeListSorted, NodeTable.Value);
            res = Tuple.Create(tupledArg.Item1, n.NodeNumber);
        }
        catch (Exception)
        {
            // The new node's guess comes from nextGuess called with false, the full code list and
            // the remaining codes. Its edges stay empty until the node is visited.
            var n = new GameNode(nextIndex.Value,
                                 succCodeListSorted,
                                 FSharpFunc<bool, FSharpList<int[]>>.InvokeFast<FSharpList<int[]>, int[]>(nextGuess, false, codeList, succCodeListSorted),
                                 Array.Empty<Tuple<Tuple<int, int>, int>>());
                                 // the empty array of 2-tupels that
                                 // describes the nodes' successor nodes
                                 // and the labels on the edges
            NodeTable.Value = NodeTable.Value.Add(succCodeListSorted, n);
            // Numbers are handed out consecutively from 0, which makes each node's number match
            // its position in the array ComputeGameTree returns.
            nextIndex.Value += 1;

            // A node with a single remaining code is kept out of UnvisitedNodes, so it is never
            // split and keeps no edges.
            if (succCodeListSorted.Length == 1)
            { }
            else
            {
                UnvisitedNodes.Value = UnvisitedNodes.Value.Add(n);
            }
            res = Tuple.Create(tupledArg.Item1, n.NodeNumber);
        }
        return res;
    }

    /// <summary>
    /// `ComputeGameTree` computes for the mastermind game of dimensions `numColors`
    /// and `numPlaces` the next-move function determined by `nextGuess`
    /// </summary>
    public static GameNode[] ComputeGameTree(int numColors, int numPlaces, FSharpFunc<bool, FSharpFunc<FSharpList<int[]>, FSharpFunc<FSharpList<int[]>, int[]>>> nextGuess)
    {
        // set of *all* codes
        var codeList = EnumAllCodes(numColors, numPlaces);
        // Representative first guesses. nextGuess receives true and this list as its second
        // argument here, whereas later calls pass false and the full code list.
        var initialCases = ComputeInitialCases(numColors, numPlaces);

        // create the initial guess
        var initGuess = FSharpFunc<bool, FSharpList<int[]>>.InvokeFast<FSharpList<int[]>, int[]>(nextGuess, true, initialCases, codeList);

        // create the root of the game tree
        var nextIndex = new FSharpRef<int>(0);
        // Maps each sorted remaining-code list to its node. The refs let VisitOrCreateNode update
        // this table, the counter and the worklist in place.
        var NodeTable = new FSharpRef<FSharpMap<FSharpList<int[]>, GameNode>>(MapModule.Empty<FSharpList<int[]>, GameNode>());
        var UnvisitedNodes = new FSharpRef<FSharpSet<GameNode>>(SetModule.Empty<GameNode>());

        // EnumAllCodes already yields ascending order, so this key matches the one
        // VisitOrCreateNode builds for the full set, and a guess that fails to split the root
        // leads back to node 0.
        var root = new GameNode(nextIndex.Value, codeList, // all codes
                                initGuess,
                                Array.Empty<Tuple<Tuple<int, int>, int>>());
        nextIndex.Value += 1;
        UnvisitedNodes.Value = UnvisitedNodes.Value.Add(root);
        NodeTable.Value = NodeTable.Value.Add(codeList, root);

        // traverse the game tree
        while (!UnvisitedNodes.Value.IsEmpty)
        {
            // GameNode comparison checks NodeNumber first and numbers are unique, so the minimum
            // is the oldest queued node and nodes are visited in creation order.
            var b = SetModule.MinElement(UnvisitedNodes.Value);
            Console.Write("visiting node {0} with {1} codes\n", b.index, b.possCodes.Length);

            // If a successor set equals this node's own codes, the table lookup finds this node
            // and it is not queued again.
            UnvisitedNodes.Value = UnvisitedNodes.Value.Remove(b);

            // Groups the node's codes by the answer each would give to the node's guess. With
            // guess 01 over 00, 01, 10, 11 the answers are (1,0), (2,0), (0,2), (1,0), so the
            // parts are {00,11}, {01} and {10}.
            var sCodes = MapModule.Empty<Tuple<int, int>, FSharpSet<int[]>>();

            // compute the preimages for the successor nodes
            foreach (var guess in b.possCodes)
            {
                // The loop variable is a candidate secret passed as the code. Swapping the two
                // arrays would give the same answer, since hits and shared-color counts are
                // symmetric.
                var answer = ComputeAnswer(guess, b.guessCode);

                FSharpSet<int[]> auxSet;
                try
                {
                    auxSet = MapModule.Find(answer, sCodes);
                }
                catch (Exception)
                {
                    // due to the semantics of Map.find we know that we need
                    // to generate the empty set in this case
                    auxSet = SetModule.Empty<int[]>();
                }

                // Add replaces this answer's entry with the enlarged set.
                sCodes = sCodes.Add(answer, auxSet.Add(guess));
            }

            // Creates one edge per answer that some remaining code gives, in ascending answer
            // order.
            b.succNodes = MapModule.ToArray(sCodes)
                .Select(tupledArg => VisitOrCreateNode(nextGuess, codeList, nextIndex, NodeTable, UnvisitedNodes, tupledArg))
                .ToArray();
        }

        // Sorting by index puts node n at position n, so an edge's target number can index this
        // array directly.
        return MapModule.ToArray(NodeTable.Value).Select(x => x.Item2).OrderBy(x => x.index).ToArray();
    }

    /// <summary>
    /// Gives the same text as FormatCode: colors joined with no separator.
    /// </summary>
    internal static string FormatGuessForDot(int[] cl)
    {
        string s = "";
        if (cl is null)
        {
            throw new ArgumentNullException("array");
        }
        var arr = new string[cl.Length];

        for (var i = 0; i <= cl.Length - 1; i++)
            arr[i] = cl[i].ToString(null, System.Globalization.CultureInfo.InvariantCulture);
        return string.Join(s, arr);
    }

    /// <summary>
    /// Writes one node line and one line per outgoing edge. For example, node 0 guessing 0011 with
    /// 1296 codes and an edge to node 3 for answer (1,2) gives N0 [label="0011:1296"] and N0 -&gt;
    /// N3 [label="(1,2)"].
    /// </summary>
    internal static void WriteDotNode(TextWriter ostr, GameNode n)
    {
        // print node
        PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<FSharpFunc<int, FSharpFunc<string, FSharpFunc<
            int, Unit>>>,
            TextWriter,
            Unit,
            Unit, Tuple<int, string, int>>("  N%d [label=\"%s:%d\"]\n")).Invoke(n.index).Invoke(FormatGuessForDot(n.guessCode)).Invoke(n.possCodes.Length);

        // print outgoing edges
        foreach (var (answer, succIndex) in n.succNodes)
            PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int,
            Unit>>>>,
            TextWriter,
            Unit,
            Unit,Tuple<int, int, int, int>>("  N%d -> N%d [label=\"(%d,%d)\"]\n")).Invoke(n.index).Invoke(succIndex).Invoke(answer.Item1).Invoke(answer.Item2);
    }

    /// <summary>
    /// Writes the graph header and shared node and edge styles, then every node in array order,
    /// then the closing brace. The header is already in ostr when a null gt throws.
    /// </summary>
    public static void GameTree2Dot(TextWriter ostr, GameNode[] gt)
    {
        // print dot description
        PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit,
            TextWriter,
            Unit,
            Unit, Unit>("digraph G {\n"));
        PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit,
            TextWriter,
            Unit,
            Unit, Unit>("  ranksep=5;\n"));
        PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<FSharpFunc<string, FSharpFunc<string, Unit>>,
            TextWriter,
            Unit,
            Unit,
            Tuple<string, string>>("  node[%s,%s];\n")).Invoke("shape=rectangle,color=black,style=\"rounded,filled\",fillcolor=bisque").Invoke("fontname=Courier,fontsize=10,fontcolor=blue");
        PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<FSharpFunc<string, Unit>,
            TextWriter,
            Unit,
            Unit,
            string>("  edge[%s];\n")).Invoke("arrowsize=0.5,color=black");

        if (gt is null)
        {
            throw new ArgumentNullException("array");
        }
        for (var i = 0; i <= gt.Length - 1; i++)
            WriteDotNode(ostr, gt[i]);

        PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit,
            TextWriter,
            Unit,
            Unit, Unit>("}\n"));
    }

    /// <summary>
    /// Despite the name, joins colors with an empty separator and gives the same text as
    /// FormatCode.
    /// </summary>
    internal static string FormatCodeSpaced(int[] c)
    {
        string s = "";
        if (c is null)
        {
            throw new ArgumentNullException("array");
        }
        var arr = new string[c.Length];

        for (var i = 0; i <= c.Length - 1; i++)
            arr[i] = c[i].ToString(null, System.Globalization.CultureInfo.InvariantCulture);
        return string.Join(s, arr);
    }

    /// <summary>
    /// Joins colors with an empty separator, giving the same text as FormatCode.
    /// </summary>
    internal static string FormatCodeText(int[] c)
    {
        string s = "";
        if (c is null)
        {
            throw new ArgumentNullException("array");
        }
        var arr = new string[c.Length];

        for (var i = 0; i <= c.Length - 1; i++)
            arr[i] = c[i].ToString(null, System.Globalization.CultureInfo.InvariantCulture);
        return string.Join(s, arr);
    }

    /// <summary>
    /// One node of the strategy graph: its number, the codes still possible, the guess to play
    /// there and its outgoing edges as ((hits, misplaced), target number) pairs. Only the edges can
    /// change after construction, through the succNodes setter that ComputeGameTree uses once per
    /// visited node.
    /// </summary>
    [Serializable]
    public sealed class GameNode : IEquatable<GameNode>, IStructuralEquatable, IComparable<GameNode>, IComparable, IStructuralComparable
    {
        internal int NodeNumber;
        internal FSharpList<int[]> PossibleCodeList;
        internal int[] GuessValue;
        public Tuple<Tuple<int, int>, int>[] SuccessorEdges;

        public GameNode(int index, FSharpList<int[]> possCodes, int[] guessCode, Tuple<Tuple<int, int>, int>[] succNodes)
        {
            NodeNumber = index;
            PossibleCodeList = possCodes;
            GuessValue = guessCode;
            SuccessorEdges = succNodes;
        }

        public int index => NodeNumber;

        public FSharpList<int[]> possCodes => PossibleCodeList;

        public int[] guessCode => GuessValue;

        public Tuple<Tuple<int, int>, int>[] succNodes
        {
            get => SuccessorEdges;
            set => SuccessorEdges = value;
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString(
                new PrintfFormat<FSharpFunc<GameNode, string>, Unit, string, string, GameNode>("%+A")).Invoke(this);
        }

        public int CompareTo(GameNode obj)
        {
            return CompareTo(obj, LanguagePrimitives.GenericComparer);
        }

        public int CompareTo(object obj)
        {
            return CompareTo((GameNode)obj);
        }

        /// <summary>
        /// Orders by NodeNumber first, then by codes, guess and edges using structural comparison.
        /// A null other sorts before this node, and an argument of another type fails the cast.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            var other = (GameNode)obj;
            if (other is null)
                return 1;

            var result = NodeNumber.CompareTo(other.NodeNumber);
            if (result != 0)
                return result;

            result = PossibleCodeList.CompareTo(other.PossibleCodeList, comp);
            if (result != 0)
                return result;

            result = LanguagePrimitives.GenericComparisonWithComparer(comp, GuessValue, other.GuessValue);
            if (result != 0)
                return result;

            return LanguagePrimitives.GenericComparisonWithComparer(comp, SuccessorEdges, other.SuccessorEdges);
        }

        /// <summary>
        /// Folds in edges, guess, codes and number in that order, each step adding a field's hash
        /// to a shifted mix of the running value.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            var hash = 0;
            hash = -1640531527 + (LanguagePrimitives.GenericHashWithComparer(comp, SuccessorEdges) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (LanguagePrimitives.GenericHashWithComparer(comp, GuessValue) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (PossibleCodeList.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (NodeNumber + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        public override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Equal only when all four fields match, with arrays and lists compared element by element
        /// through comp.
        /// </summary>
        public bool Equals(GameNode obj, IEqualityComparer comp)
        {
            if (obj is null)
                return false;

            return NodeNumber == obj.NodeNumber
                && PossibleCodeList.Equals(obj.PossibleCodeList, comp)
                && LanguagePrimitives.GenericEqualityWithComparer(comp, GuessValue, obj.GuessValue)
                && LanguagePrimitives.GenericEqualityWithComparer(comp, SuccessorEdges, obj.SuccessorEdges);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            return obj is GameNode other && Equals(other, comp);
        }

        public bool Equals(GameNode obj)
        {
            return Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
        }

        public override bool Equals(object obj)
        {
            return obj is GameNode other && Equals(other);
        }
    }
}
