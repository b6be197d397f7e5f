/*
 * Builds binary prefix-code trees and uses them in worked coding-theory examples. The Shannon–Fano
 * builder splits a probability list recursively, and the Huffman builder merges the two lightest
 * trees repeatedly. BinCodeTree2Encoding turns a tree into a symbol-to-code-word map, which
 * encoding, average length and the HTML table all rely on; decoding walks the tree directly.
 * Further sections print step-by-step GF(2) division for a CRC, enumerate all codewords of a
 * binary generator matrix, build Fibonacci codes from greedy Fibonacci sums, and narrow
 * arithmetic-coding intervals. Many methods write HTML or LaTeX fragments straight to Console.Out,
 * so the output's order is the order of the calls.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using FSharpUnit = Microsoft.FSharp.Core.Unit;

namespace Cyvenia.TeachingTools;

public static partial class Encodings
{
    #region encoding
    [System.Serializable]
    [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    public abstract partial class BinCodeTree : IEquatable<BinCodeTree>, IStructuralEquatable,
                                     IComparable<BinCodeTree>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// A tree is either a Leaf holding one symbol or a Node holding a pair of subtrees. Tag,
        /// CompareTo, GetHashCode and Equals treat any instance that is not a Node as tag 0 and
        /// then cast it to Leaf.
        /// </summary>
        internal BinCodeTree()
        {
        }

        public static BinCodeTree NewLeaf(char item)
        {
            return new Leaf(item);
        }

        public bool IsLeaf
        {
            get
            {
                return this is Leaf;
            }
        }

        public static BinCodeTree NewNode(Tuple<BinCodeTree, BinCodeTree> item)
        {
            return new Node(item);
        }

        public bool IsNode
        {
            get
            {
                return this is Node;
            }
        }

        /// <summary>
        /// Leaf is 0 and Node is 1. CompareTo uses this order, so every leaf sorts before every
        /// node.
        /// </summary>
        public int Tag
        {
            get
            {
                return this is Node ? 1 : 0;
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        internal object __DebugDisplay()
        {
            // Debugger display string from the F# structured "%A" formatter, with the width and
            // flags given in the format.
            return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<BinCodeTree, string>, FSharpUnit, string, string, string>("%+0.8A")).Invoke(this);
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<BinCodeTree, string>, FSharpUnit, string, string, BinCodeTree>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Orders a null before any tree and leaves before nodes. Two leaves compare by the char
        /// code of their symbols, and two nodes compare lexicographically: the left subtrees first,
        /// then the right ones only on a tie. For example, Leaf 'a' &lt; Leaf 'b' &lt; Node(a,b)
        /// &lt; Node(b,a).
        /// </summary>
        public int CompareTo(BinCodeTree obj)
        {
            if (this is not null)
            {
                if (obj is not null)
                {
                    int tag1 = this is Node ? 1 : 0;
                    int tag2 = obj is Node ? 1 : 0;
                    if (tag1 == tag2)
                    {
                        IComparer comp = LanguagePrimitives.GenericComparer;

                        if (this is Leaf)
                        {
                            var thisL = (Leaf)this;
                            var objL = (Leaf)obj;
                            char thisItem = thisL.item;
                            char objItem = objL.item;
                            // Gives 1, 0 or -1 without subtracting char codes, so the result is
                            // always one of these three.
                            return (thisItem > objItem ? 1 : 0) - (thisItem < objItem ? 1 : 0);
                        }

                        var thisN = (Node)this;
                        var objN = (Node)obj;
                        Tuple<BinCodeTree, BinCodeTree> thisItems = thisN.item;
                        Tuple<BinCodeTree, BinCodeTree> objItems = objN.item;
                        BinCodeTree thisFst = thisItems.Item1;
                        BinCodeTree thisSnd = thisItems.Item2;
                        BinCodeTree thatFst = objItems.Item1;
                        BinCodeTree thatSnd = objItems.Item2;
                        // The two-argument overload casts back to BinCodeTree and lands in this
                        // method again, so the recursion runs down both trees in step.
                        int result = thisFst.CompareTo(thatFst, comp);
                        return result != 0 ? result : thisSnd.CompareTo(thatSnd, comp);
                    }

                    return tag1 - tag2;
                }

                return 1;
            }
            else
            {
                if (obj is not null)
                {
                    return -1;
                }

                return 0;
            }
        }

        public int CompareTo(object obj)
        {
            return CompareTo((BinCodeTree)obj);
        }

        /// <summary>
        /// The comparer argument is ignored; ordering always follows the structural rule above. A
        /// non-BinCodeTree argument fails on the cast.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            return CompareTo((BinCodeTree)obj);
        }

        public bool Equals(BinCodeTree obj, IEqualityComparer comp)
        {
            return Equals(obj);
        }

        /// <summary>
        /// The hash is consistent with Equals: equal leaves share a symbol and equal nodes share
        /// equal subtrees, so both get the same value. The comparer is passed down to the subtrees
        /// but not otherwise used.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this is not null)
            {
                int tag = 0;
                if (this is Leaf)
                {
                    var thisL = (Leaf)this;
                    tag = 0;
                    int seed = -1640531527;
                    char item = thisL.item;
                    // Repeats the 16-bit char in both halves of the int. For example, 'A' (65)
                    // gives 65 << 16 | 65 = 4259905.
                    int itemHash = item << 16 | item;
                    return unchecked(seed + (itemHash + ((tag << 6) + (tag >> 2))));
                }

                var thisN = (Node)this;
                tag = 1;
                int nodeSeed = -1640531527;
                Tuple<BinCodeTree, BinCodeTree> items = thisN.item;
                BinCodeTree first = items.Item1;
                BinCodeTree second = items.Item2;
                int hashCode = first.GetHashCode(comp);
                // Operator precedence makes this ((h << 5) + h) ^ h2, so swapping the two subtrees
                // usually changes the hash. All arithmetic here wraps rather than throws.
                int combined = unchecked((hashCode << 5) + hashCode ^ second.GetHashCode(comp));
                return unchecked(nodeSeed + (combined + ((tag << 6) + (tag >> 2))));
            }

            return 0;
        }

        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            return obj is BinCodeTree binCodeTree && this.Equals(binCodeTree, comp);
        }

        /// <summary>
        /// Structural equality: trees are equal when they have the same shape and the same symbols
        /// at the same leaves. Tuple equality on Node.item calls Equals on each subtree in turn.
        /// </summary>
        public bool Equals(BinCodeTree obj)
        {
            if (this is not null)
            {
                if (obj is not null)
                {
                    int tag1 = this is Node ? 1 : 0;
                    int tag2 = obj is Node ? 1 : 0;
                    if (tag1 == tag2)
                    {
                        if (this is Leaf)
                        {
                            var thisL = (Leaf)this;
                            var objL = (Leaf)obj;
                            return thisL.item == objL.item;
                        }

                        var thisN = (Node)this;
                        var objN = (Node)obj;
                        return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(thisN.item, objN.item);
                    }

                    return false;
                }

                return false;
            }

            if (obj is not null)
            {
                return false;
            }

            return true;
        }

        public sealed override bool Equals(object obj)
        {
            return obj is BinCodeTree binCodeTree && Equals(binCodeTree);
        }

        [System.Serializable]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Diagnostics.DebuggerTypeProxy(typeof(BinCodeTree.LeafDebugView))]
        [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class Leaf : BinCodeTree
        {
            /// <summary>
            /// The symbol this leaf encodes. Its code word is the path of 0s and 1s from the root
            /// down to this leaf.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly char item;

            [System.Diagnostics.DebuggerNonUserCode]
            internal Leaf(char item)
            {
                this.item = item;
            }

            public char Item
            {
                [System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return item;
                }
            }
        }

        [System.Serializable]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Diagnostics.DebuggerTypeProxy(typeof(BinCodeTree.NodeDebugView))]
        [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class Node : BinCodeTree
        {
            /// <summary>
            /// Item1 is the subtree reached by bit '0' and Item2 the one reached by bit '1'.
            /// CollectCodeWords and DecodeWord both rely on this.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly Tuple<BinCodeTree, BinCodeTree> item;

            [System.Diagnostics.DebuggerNonUserCode]
            internal Node(Tuple<BinCodeTree, BinCodeTree> item)
            {
                this.item = item;
            }

            public Tuple<BinCodeTree, BinCodeTree> Item
            {
                [System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return item;
                }
            }
        }

        /// <summary>
        /// The debugger shows this object in place of a Leaf, through the DebuggerTypeProxy
        /// attribute on Leaf, so that only Item is listed.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal class LeafDebugView
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal Leaf _obj;

            [System.Diagnostics.DebuggerNonUserCode]
            public LeafDebugView(Leaf obj)
            {
                _obj = obj;
            }

            public char Item
            {
                [System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return _obj.item;
                }
            }
        }

        /// <summary>
        /// The debugger proxy for Node, listing only the pair of subtrees.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal class NodeDebugView
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal Node _obj;

            [System.Diagnostics.DebuggerNonUserCode]
            public NodeDebugView(Node obj)
            {
                _obj = obj;
            }

            public Tuple<BinCodeTree, BinCodeTree> Item
            {
                [System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return _obj.item;
                }
            }
        }
    }

    /// <summary>
    /// Returns each leaf's symbol with its path, left subtree first, by appending "0" on the way to
    /// the left and "1" on the way to the right. For Node(a, Node(b, c)) it gives [(a,"0");
    /// (b,"10"); (c,"11")]. A tree that is a single leaf yields the empty code word.
    /// </summary>
    internal static FSharpList<Tuple<char, string>> CollectCodeWords(string prefix, BinCodeTree codeTree)
    {
        if (codeTree is BinCodeTree.Node)
        {
            var node = (BinCodeTree.Node)codeTree;
            BinCodeTree rightTree = node.item.Item2;
            BinCodeTree leftTree = node.item.Item1;
            // Appending copies the whole left list at every node, so the cost grows with tree
            // depth times the number of leaves.
            return ListModule.Append(CollectCodeWords(prefix + "0", leftTree), CollectCodeWords(prefix + "1", rightTree));
        }

        var leaf = (BinCodeTree.Leaf)codeTree;
        return FSharpList<Tuple<char, string>>.Cons(Tuple.Create(leaf.item, prefix), FSharpList<Tuple<char, string>>.Empty);
    }

    /// <summary>
    /// Maps every character of s to its code word and joins them with ":". Using the tree above,
    /// "abc" gives "0:10:11" and the empty string gives "". A character that is missing from the
    /// tree makes the lookup throw, and that error comes out as TeachingToolFailure.
    /// </summary>
    public static string EncodeWord(BinCodeTree codeTree, string s)
    {
        try
        {
            FSharpMap<char, string> encoding = BinCodeTree2Encoding(codeTree);
            string separator = ":";
            var symbols = s.ToCharArray();
            var codeWords = new string[symbols.Length];
            int i = 0;
            int count = codeWords.Length;
            while (i < count)
            {
                codeWords[i] = MapModule.Find(symbols[i], encoding);
                i++;
            }

            return string.Join(separator, codeWords);
        }
        catch (Exception)
        {
            throw new Cyvenia.Core.Global.TeachingToolFailure("word cannot be encoded (wrong characters?)");
        }
    }

    /// <summary>
    /// codeTree is always the root, and code is the subtree reached so far; callers start with both
    /// set to the root. Bit '0' goes left and any other character goes right. Each time a leaf is
    /// reached its symbol is emitted and decoding starts again at the root. For example, with a=0,
    /// b=10, c=11, "010" decodes to "ab".
    /// </summary>
    internal static string DecodeWord(BinCodeTree codeTree, BinCodeTree code, string s)
    {
        if (codeTree is BinCodeTree.Leaf)
        {
            // A lone leaf has the empty code word (see CollectCodeWords), so no bit is read and
            // the bits cannot tell how many symbols there were: decoding ends.
            return "";
        }
        while (!(code is BinCodeTree.Leaf))
        {
            var node = (BinCodeTree.Node)code;
            BinCodeTree rightTree = node.item.Item2;
            BinCodeTree leftTree = node.item.Item1;
            // Bits that run out partway down a path produce no symbol, so a trailing incomplete
            // code word is silently dropped.
            if (string.Equals(s, ""))
            {
                return "";
            }

            BinCodeTree nextCode = s[0] == '0' ? leftTree : rightTree;
            int length = s.Length;
            // count works out to s.Length - 1, so rest is s without its first bit; a one-bit s
            // leaves the empty string.
            int lastIndex = 0 + length - 1;
            int count = lastIndex - 1 + 1;
            string rest;

            if (count <= 0)
            {
                rest = string.Empty;
            }
            else
            {
                rest = s.Substring(1, count);
            }

            s = rest;
            code = nextCode;
        }

        var leaf = (BinCodeTree.Leaf)code;
        char symbol = leaf.item;
        // Recursion depth grows with the number of decoded symbols.
        return symbol.ToString() + DecodeWord(codeTree, codeTree, s);
    }
    /// <summary>
    /// The code table of a code tree: each symbol with its code word.
    /// </summary>
    public static FSharpMap<char, string> BinCodeTree2Encoding(BinCodeTree codeTree)
    {
        // Map.ofList keeps the last pair for a repeated key, so if a symbol appears on two leaves,
        // the later one (the more right-hand one) wins.
        return MapModule.OfList(CollectCodeWords("", codeTree));
    }
    #endregion
    #region shannon fano
    /// <summary>
    /// The expected code-word length, that is, the sum of p times the code-word length over
    /// probList. For a=0.5 with "0", and b=0.25 and c=0.25 with two-bit words, this gives 0.5 + 0.5
    /// + 0.5 = 1.5. A symbol that is in the list but not in the tree makes the lookup throw.
    /// </summary>
    public static double AverageSize(FSharpList<Tuple<char, double>> probList, BinCodeTree codeTree)
    {
        FSharpMap<char, string> encoding = BinCodeTree2Encoding(codeTree);
        FSharpFunc<Tuple<char, double>, double> mapping = FuncConvert.FromFunc<Tuple<char, double>, double>(
            pair => pair.Item2 * StringModule.Length(MapModule.Find(pair.Item1, encoding)));
        FSharpList<double> list = ListModule.Map(mapping, probList);

        // Only the empty list has a null tail, so an empty probList yields 0.0. The loop below
        // adds every element, the last one included.
        if (list.TailOrNull is null)
        {
            return 0.0;
        }

        double sum = 0.0;
        FSharpList<double> current = list;
        FSharpList<double> tail = current.TailOrNull;

        while (tail is not null)
        {
            double head = current.HeadOrDefault;
            sum += head;
            current = tail;
            tail = current.TailOrNull;
        }

        return sum;
    }

    /// <summary>
    /// The entropy term -p·log2(p) of one pair. For example, p = 0.5 gives 0.5 and p = 0.25 gives
    /// 0.5. For p = 0, the product of 0 and negative infinity is NaN.
    /// </summary>
    internal static FSharpFunc<Tuple<TSymbol, double>, double> GetEntropyWeight<TSymbol>()
    {
        return FuncConvert.FromFunc<Tuple<TSymbol, double>, double>(
            pair => -pair.Item2 * (Math.Log(pair.Item2) / Math.Log(2.0)));
    }

    /// <summary>
    /// Writes the DOT nodes and edges of the subtree cT, children before their parent. It returns
    /// the highest node number used so far, the subtree's total probability, and the DOT name of
    /// the subtree's root. Leaves do not use up a number; each inner node takes the right subtree's
    /// returned count plus 1. For Node(a, Node(b, c)) started at 0, the inner node becomes _n1 and
    /// the root _n2.
    /// </summary>
    internal static Tuple<int, double, string> WriteDotNodes(FSharpList<Tuple<char, double>> probList, TextWriter ostr, string nodeStyle, int i, BinCodeTree cT)
    {
        string name;

        if (cT is BinCodeTree.Node)
        {
            var node = (BinCodeTree.Node)cT;
            BinCodeTree rightTree = node.item.Item2;
            BinCodeTree leftTree = node.item.Item1;
            Tuple<int, double, string> left = WriteDotNodes(probList, ostr, nodeStyle, i, leftTree); //left recursion returns a tuple
            name = left.Item3;
            double leftProb = left.Item2;
            int leftCount = left.Item1;
            // The right subtree continues numbering from where the left one stopped, which keeps
            // the _n names unique across the tree.
            Tuple<int, double, string> right = WriteDotNodes(probList, ostr, nodeStyle, leftCount, rightTree); //then right recursion
            string rightName = right.Item3;
            double rightProb = right.Item2;
            int rightCount = right.Item1;
            int count = checked(rightCount + 1);
            double prob = leftProb + rightProb;
            string text = "_n" + count.ToString(CultureInfo.InvariantCulture);
            FSharpFunc<string, string>.InvokeFast(ExtraTopLevelOperators.PrintFormatToTextWriter(ostr, new PrintfFormat<FSharpFunc<string, FSharpFunc<string, FSharpFunc<double, FSharpUnit>>>, TextWriter, FSharpUnit, FSharpUnit, Tuple<string, string, double>>("  %s [%s,label=%g];\n")), text, nodeStyle, prob);
            // The edge to the '0' child is drawn dotted and the edge to the '1' child solid.
            FSharpFunc<string, string>.InvokeFast(ExtraTopLevelOperators.PrintFormatToTextWriter(ostr, new PrintfFormat<FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpUnit>>>, TextWriter, FSharpUnit, FSharpUnit, Tuple<string, string, string>>("  %s -> %s [%s,style=dotted];\n")), text, name, "arrowsize=0.5,color=black");
            FSharpFunc<string, string>.InvokeFast(ExtraTopLevelOperators.PrintFormatToTextWriter(ostr, new PrintfFormat<FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpUnit>>>, TextWriter, FSharpUnit, FSharpUnit, Tuple<string, string, string>>("  %s -> %s [%s];\n")), text, rightName, "arrowsize=0.5,color=black");
            return new Tuple<int, double, string>(count, prob, text);
        }

        var leaf = (BinCodeTree.Leaf)cT;
        char symbol = leaf.item;
        // A blank symbol is shown as BLANK. Backslashes and quotes are escaped so that the quoted
        // DOT identifier stays valid. Two leaves with the same symbol would share a single DOT
        // node.
        string label = ((symbol == ' ') ? "BLANK" : symbol.ToString());
        name = "\"" + label.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
        FSharpFunc<string, string>.InvokeFast(ExtraTopLevelOperators.PrintFormatToTextWriter(ostr, new PrintfFormat<FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpUnit>>>, TextWriter, FSharpUnit, FSharpUnit, Tuple<string, string, string>>("  %s [%s,label=%s];\n")), name, nodeStyle, name);
        // Builds a map from probList for every leaf; a leaf whose symbol is missing from probList
        // makes Find throw.
        return new Tuple<int, double, string>(i, MapModule.Find(symbol, MapModule.OfList(probList)), name);
    }

    /// <summary>
    /// Writes a complete DOT digraph: the header, then every node and edge in post-order, then the
    /// closing brace. Inner nodes are labelled with their summed probability.
    /// </summary>
    public static void BinCodeTree2Dot(FSharpList<Tuple<char, double>> probList, BinCodeTree codeTree, TextWriter ostr)
    {
        string nodeStyle = "fontname=Courier,fontsize=10,fontcolor=blue" + "," + "shape=rectangle,color=black,style=\"rounded,filled\",fillcolor=bisque";
        ExtraTopLevelOperators.PrintFormatToTextWriter(ostr, new PrintfFormat<FSharpUnit, TextWriter, FSharpUnit, FSharpUnit, FSharpUnit>("digraph G {\n"));
        WriteDotNodes(probList, ostr, nodeStyle, 0, codeTree);
        ExtraTopLevelOperators.PrintFormatToTextWriter(ostr, new PrintfFormat<FSharpUnit, TextWriter, FSharpUnit, FSharpUnit, FSharpUnit>("}\n"));
    }

    /// <summary>
    /// Writes an HTML table with one row per symbol. The rows come in the map's key order, which is
    /// ascending char code, not tree order.
    /// </summary>
    public static void PrintCodeAsHtmlTable(TextWriter ostr, BinCodeTree codeTree)
    {
        FSharpMap<char, string> encoding = BinCodeTree2Encoding(codeTree);
        FSharpFunc<char, FSharpFunc<string, FSharpUnit>> printPair = FuncConvert.FromFunc<char, string, FSharpUnit>(
            (c, s) => FSharpFunc<char, string>.InvokeFast(ExtraTopLevelOperators.PrintFormatToTextWriter(ostr, new PrintfFormat<FSharpFunc<char, FSharpFunc<string, FSharpUnit>>, TextWriter, FSharpUnit, FSharpUnit, Tuple<char, string>>("<tr><td>%c</td><td>%s</td></tr>\n")), c, s));
        ExtraTopLevelOperators.PrintFormatToTextWriter(ostr, new PrintfFormat<FSharpUnit, TextWriter, FSharpUnit, FSharpUnit, FSharpUnit>("<table>\n"));
        ExtraTopLevelOperators.PrintFormatToTextWriter(ostr, new PrintfFormat<FSharpUnit, TextWriter, FSharpUnit, FSharpUnit, FSharpUnit>("<tr><th>symbol</th><th>encoding</th></tr>\n"));
        MapModule.Iterate(printPair, encoding);
        ExtraTopLevelOperators.PrintFormatToTextWriter(ostr, new PrintfFormat<FSharpUnit, TextWriter, FSharpUnit, FSharpUnit, FSharpUnit>("</table>\n"));
    }

    /// <summary>
    /// Formats only the first element of a pair. Values that support it are formatted with
    /// invariant culture, and null becomes "". The second element is never shown.
    /// </summary>
    internal static FSharpFunc<Tuple<TFirst, TSecond>, string> GetPairStringConverter<TFirst, TSecond>()
    {
        return FuncConvert.FromFunc<Tuple<TFirst, TSecond>, string>(pair =>
        {
            object value = pair.Item1;

            if (value is IFormattable formattable)
            {
                return formattable.ToString(null, CultureInfo.InvariantCulture) ?? "";
            }

            return value?.ToString() ?? "";
        });
    }

    internal static string FormatPairList<TFirst, TSecond>(FSharpList<Tuple<TFirst, TSecond>> pL)
    {
        // Joins the formatted first elements, so a probability list prints as its symbols alone,
        // for example "[a;b;c]".
        return "[" + string.Join(";", (System.Collections.Generic.IEnumerable<string>)ListModule.Map(GetPairStringConverter<TFirst, TSecond>(), pL)) + "]";
    }

    /// <summary>
    /// Shannon–Fano: splits the list, in its given order, where the running sum comes closest to
    /// sum/2, and builds both halves recursively. The heavier half is always put on the '0' side.
    /// Each split is printed to Console.Out as an HTML list item. For [(a,0.4);(b,0.35);(c,0.25)]
    /// the split is [a] against [b;c], which gives a=1, b=00, c=01. An empty list fails inside
    /// SplitByProbability.
    /// </summary>
    internal static BinCodeTree BuildShannonFanoTree(double sum, FSharpList<Tuple<char, double>> probL)
    {
        if (probL.Length == 1)
        {
            return BinCodeTree.NewLeaf(ListModule.Head(probL).Item1);
        }

        Tuple<double, FSharpList<Tuple<char, double>>, FSharpList<Tuple<char, double>>> split = SplitByProbability<char>(sum / 2.0, 0.0, probL);
        double leftSum = split.Item1;
        FSharpList<Tuple<char, double>> rightList = split.Item3;
        FSharpList<Tuple<char, double>> leftList = split.Item2;
        string allText = FormatPairList(probL);
        string leftText = FormatPairList(leftList);
        string rightText = FormatPairList(rightList);
        FSharpFunc<string, string>.InvokeFast(ExtraTopLevelOperators.PrintFormatToTextWriter(Console.Out, new PrintfFormat<FSharpFunc<string, FSharpFunc<string, FSharpFunc<double, FSharpFunc<string, FSharpFunc<double, FSharpUnit>>>>>, TextWriter, FSharpUnit, FSharpUnit, Tuple<string, string, double, string, double>>("<li>splitting %s into %s with P=%g and %s with P=%g</li>\n")), allText, leftText, leftSum, rightText, sum - leftSum);
        double rightSum = sum - leftSum;

        // On a tie the first part stays on the '0' side.
        if (leftSum < rightSum)
        {
            return BinCodeTree.NewNode(Tuple.Create(BuildShannonFanoTree(rightSum, rightList), BuildShannonFanoTree(leftSum, leftList)));
        }

        return BinCodeTree.NewNode(Tuple.Create(BuildShannonFanoTree(leftSum, leftList), BuildShannonFanoTree(rightSum, rightList)));
    }

    /// <summary>
    /// Returns 1 when x's weight is smaller, so sorting with it puts larger weights first.
    /// GetPairReverseComparer below has the same body.
    /// </summary>
    internal static FSharpFunc<Tuple<TFirst, TWeight>, FSharpFunc<Tuple<TOther, TWeight>, int>> GetPairAscendingComparer<TFirst, TWeight, TOther>()
    {
        return FuncConvert.FromFunc<Tuple<TFirst, TWeight>, Tuple<TOther, TWeight>, int>((x, y) =>
        {
            if (LanguagePrimitives.HashCompare.GenericLessThanIntrinsic(x.Item2, y.Item2))
            {
                return 1;
            }

            if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(x.Item2, y.Item2))
            {
                return 0;
            }

            return -1;
        });
    }

    /// <summary>
    /// Returns -1 when x's weight is smaller, so sorting with it puts smaller weights first;
    /// HuffmanCodeTree sorts with it.
    /// </summary>
    internal static FSharpFunc<Tuple<TFirst, TWeight>, FSharpFunc<Tuple<TOther, TWeight>, int>> GetPairDescendingComparer<TFirst, TWeight, TOther>()
    {
        return FuncConvert.FromFunc<Tuple<TFirst, TWeight>, Tuple<TOther, TWeight>, int>((x, y) =>
        {
            if (LanguagePrimitives.HashCompare.GenericLessThanIntrinsic(x.Item2, y.Item2))
            {
                return -1;
            }

            if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(x.Item2, y.Item2))
            {
                return 0;
            }

            return 1;
        });
    }

    /// <summary>
    /// Parses one "symbol,probability" entry: the symbol is the first character of the text before
    /// the comma. Because commas separate the fields, the probability text cannot contain a comma,
    /// whatever NumCulture's decimal separator is. Fewer than two non-empty fields makes the
    /// indexing throw.
    /// </summary>
    internal static Tuple<char, double> ParseProbabilityPair(NumberFormatInfo NumCulture, string s)
    {
        string[] parts = s.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        char symbol = parts[0][0];
        string probText = parts[1];
        return Tuple.Create(symbol, double.Parse(probText, NumCulture));
    }

    internal static FSharpFunc<Tuple<TFirst, TWeight>, FSharpFunc<Tuple<TOther, TWeight>, int>> GetPairReverseComparer<TFirst, TWeight, TOther>()
    {
        return FuncConvert.FromFunc<Tuple<TFirst, TWeight>, Tuple<TOther, TWeight>, int>((x, y) =>
        {
            if (LanguagePrimitives.HashCompare.GenericLessThanIntrinsic(x.Item2, y.Item2))
            {
                return 1;
            }

            if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(x.Item2, y.Item2))
            {
                return 0;
            }

            return -1;
        });
    }

    /// <summary>
    /// Writes one HTML table row with a symbol and its probability to Console.Out.
    /// </summary>
    internal static void WriteProbabilityRow(char c, double p)
    {
        FSharpFunc<char, double>.InvokeFast(ExtraTopLevelOperators.PrintFormatToTextWriter(Console.Out, new PrintfFormat<FSharpFunc<char, FSharpFunc<double, FSharpUnit>>, TextWriter, FSharpUnit, FSharpUnit, Tuple<char, double>>("<tr><td>%c</td><td>%g</td></tr>\n")), c, p);
    }

    /// <summary>
    /// Turns Fibonacci indices into a readable sum, for example [2;4] gives "Fib[2]+Fib[4]". A null
    /// array throws ArgumentNullException.
    /// </summary>
    internal static string FormatFibonacciLabels(int[] indices)
    {
        string separator = "+";

        if (indices == null)
        {
            throw new System.ArgumentNullException("array");
        }

        var labels = new string[indices.Length];
        int i = 0;
        int count = labels.Length;

        while (i < count)
        {
            labels[i] = PrintfModule.PrintFormatToStringThen(new PrintfFormat<FSharpFunc<int, string>, FSharpUnit, string, string, int>("Fib[%d]")).Invoke(indices[i]);
            i++;
        }

        return string.Join(separator, labels);
    }

    /// <summary>
    /// Concatenates the items with no separator, so the chars ['1';'0';'1'] give "101". Values that
    /// support it are formatted with invariant culture, and null items become "".
    /// </summary>
    internal static string JoinFormattedItems<TItem>(TItem[] x)
    {
        string separator = "";

        if (x == null)
        {
            throw new System.ArgumentNullException("array");
        }

        var texts = new string[x.Length];
        int i = 0;
        int count = texts.Length;

        while (i < count)
        {
            object value = x[i];

            if (value is IFormattable formattable)
            {
                texts[i] = formattable.ToString(null, CultureInfo.InvariantCulture) ?? "";
            }
            else
            {
                texts[i] = value?.ToString() ?? "";
            }

            i++;
        }

        return string.Join(separator, texts);
    }

    /// <summary>
    /// Splits probL (in its order) into a first part, whose probability sum is as close to half
    /// as possible, and the rest; both parts are non-empty if probL has two elements or more.
    /// Returns the sum of the first part and the two parts.
    /// </summary>
    internal static Tuple<double, FSharpList<Tuple<T, double>>, FSharpList<Tuple<T, double>>> SplitByProbability<T>(double half, double sum, FSharpList<Tuple<T, double>> probL)
    {
        // sum enters as the probability already taken before probL begins; BuildShannonFanoTree
        // passes 0.
        var left = new ListCollector<Tuple<T, double>>();
        FSharpList<Tuple<T, double>> rest = probL;
        do
        {
            sum += rest.Head.Item2;
            left.Add(rest.Head);
            rest = rest.Tail;
        } while (!rest.IsEmpty && !rest.Tail.IsEmpty && Math.Abs(sum + rest.Head.Item2 - half) < Math.Abs(sum - half));
        return Tuple.Create(sum, left.Close(), rest);
    }
    #endregion
    #region CRC
    // Appends (n-1) zeros at the end, then computes CRC
    public static string CyclicReduncdancyCheck(string codeWord, string crcWord)
    {
        // Long division over GF(2) on '0'/'1' strings. The code word is padded with (generator
        // length - 1) zeros, and at each of its first codeLength positions the generator is xored
        // in when the leading bit there is set. The array's tail is then the remainder. Each step
        // prints the divisor used, a rule and the new remainder to Console.Out, indented one more
        // space per step.
        int codeLength = StringModule.Length(codeWord);
        int length = StringModule.Length(crcWord);
        // An empty crcWord makes this length -1, and the array creation throws.
        char[] zeroPadding = ArrayModule.Create(checked(length - 1), '0');
        char[] zeroWord = ArrayModule.Create(length, '0');
        char[] array = ArrayModule.Append(codeWord.ToCharArray(), zeroPadding);
        char[] generator = crcWord.ToCharArray();
        string indent = "    ";
        string separatorLine = string.Join("", ArrayModule.Create(length, "-"));
        FSharpFunc<string, string>.InvokeFast(ExtraTopLevelOperators.PrintFormatToTextWriter(Console.Out, new PrintfFormat<FSharpFunc<string, FSharpFunc<string, FSharpUnit>>, TextWriter, FSharpUnit, FSharpUnit, Tuple<string, string>>("%s%s\n")), indent, WebUtility.HtmlEncode(JoinFormattedItems(array)));
        int step = 0;
        // The highest index of step + j is codeLength + length - 2, the last index of the padded
        // array, so the xor never runs past its end.
        int lastStep = checked(codeLength - 1);

        while (step <= lastStep)
        {
            // A leading '0' shows subtraction of the all-zero word and changes nothing. Any other
            // character counts as set.
            bool isZero = array[step] == '0';
            FSharpFunc<string, string>.InvokeFast(ExtraTopLevelOperators.PrintFormatToTextWriter(Console.Out, new PrintfFormat<FSharpFunc<string, FSharpFunc<string, FSharpUnit>>, TextWriter, FSharpUnit, FSharpUnit, Tuple<string, string>>("%s%s\n")), indent, WebUtility.HtmlEncode(JoinFormattedItems<char>(isZero ? zeroWord : generator)));
            FSharpFunc<string, string>.InvokeFast(ExtraTopLevelOperators.PrintFormatToTextWriter(Console.Out, new PrintfFormat<FSharpFunc<string, FSharpFunc<string, FSharpUnit>>, TextWriter, FSharpUnit, FSharpUnit, Tuple<string, string>>("%s%s\n")), indent, separatorLine);

            if (!isZero)
            {
                int j = 0;
                int lastBit = checked(length - 1);

                while (j <= lastBit)
                {
                    int position = checked(step + j);
                    char c;

                    // Equal characters give '0' and different ones '1', which is xor on '0'/'1'
                    // strings.
                    if (array[position] == generator[j])
                    {
                        c = '0';
                    }
                    else
                    {
                        c = '1';
                    }

                    array[position] = c;
                    j++;
                }
            }

            indent += " ";
            FSharpFunc<string, string>.InvokeFast(ExtraTopLevelOperators.PrintFormatToTextWriter(Console.Out, new PrintfFormat<FSharpFunc<string, FSharpFunc<string, FSharpUnit>>, TextWriter, FSharpUnit, FSharpUnit, Tuple<string, string>>("%s%s\n")), indent, separatorLine);
            // Prints the working remainder from the next position on, because the leading bit just
            // handled is now always '0' when the generator starts with '1'.
            FSharpFunc<string, string>.InvokeFast(ExtraTopLevelOperators.PrintFormatToTextWriter(Console.Out, new PrintfFormat<FSharpFunc<string, FSharpFunc<string, FSharpUnit>>, TextWriter, FSharpUnit, FSharpUnit, Tuple<string, string>>("%s%s\n")), indent, WebUtility.HtmlEncode(JoinFormattedItems(array.Skip(checked(step + 1)).ToArray())));
            step++;
        }

        // For example, code word "1101" with generator "101" is padded to "110100" and reduced to
        // "000010", so the remainder is "10". Dividing x^5+x^4+x^2 by x^2+1 gives the same
        // remainder, x.
        return JoinFormattedItems(array.Skip(codeLength).ToArray());
    }

    /// <summary>
    /// Reads "codeWord" and "crcWord" from the query collection and prints an HTML explanation. The
    /// division trace goes inside a &lt;pre&gt; block, so the &lt;pre&gt; tags must be printed
    /// right before and right after the call that writes the trace. The remainder and the code word
    /// with the remainder appended follow.
    /// </summary>
    public static void CyclicRedundancyCheckTool(System.Collections.Specialized.NameValueCollection qscoll)
    {
        string codeWord = qscoll.Get("codeWord");
        string crcWord = qscoll.Get("crcWord");
        ExtraTopLevelOperators.PrintFormatToTextWriter(Console.Out, new PrintfFormat<FSharpUnit, TextWriter, FSharpUnit, FSharpUnit, FSharpUnit>("<h1>Cyclic Redundancy Check</h1>\n"));
        FSharpFunc<string, string>.InvokeFast(ExtraTopLevelOperators.PrintFormatToTextWriter(Console.Out, new PrintfFormat<FSharpFunc<string, FSharpFunc<string, FSharpUnit>>, TextWriter, FSharpUnit, FSharpUnit, Tuple<string, string>>("Given code word cw=%s and the generator word g=%s, \n")), WebUtility.HtmlEncode(codeWord), WebUtility.HtmlEncode(crcWord));
        ExtraTopLevelOperators.PrintFormatToTextWriter(Console.Out, new PrintfFormat<FSharpUnit, TextWriter, FSharpUnit, FSharpUnit, FSharpUnit>("whose bits are coefficients of polynomials over GF(2). \n"));
        ExtraTopLevelOperators.PrintFormatToTextWriter(Console.Out, new PrintfFormat<FSharpUnit, TextWriter, FSharpUnit, FSharpUnit, FSharpUnit>("The \"checksum\" is obtained by polynomial division where "));
        ExtraTopLevelOperators.PrintFormatToTextWriter(Console.Out, new PrintfFormat<FSharpUnit, TextWriter, FSharpUnit, FSharpUnit, FSharpUnit>("subtraction is done bit bitwise xor operations. To this end, "));
        ExtraTopLevelOperators.PrintFormatToTextWriter(Console.Out, new PrintfFormat<FSharpUnit, TextWriter, FSharpUnit, FSharpUnit, FSharpUnit>(""));
        ExtraTopLevelOperators.PrintFormatToTextWriter(Console.Out, new PrintfFormat<FSharpUnit, TextWriter, FSharpUnit, FSharpUnit, FSharpUnit>("<pre>\n"));
        string text = CyclicReduncdancyCheck(codeWord, crcWord);
        ExtraTopLevelOperators.PrintFormatToTextWriter(Console.Out, new PrintfFormat<FSharpUnit, TextWriter, FSharpUnit, FSharpUnit, FSharpUnit>("</pre>\n"));
        ExtraTopLevelOperators.PrintFormatToTextWriter(Console.Out, new PrintfFormat<FSharpFunc<string, FSharpUnit>, TextWriter, FSharpUnit, FSharpUnit, string>("The remainder is %s can be used as checksum, i.e. \n")).Invoke(WebUtility.HtmlEncode(text));
        ExtraTopLevelOperators.PrintFormatToTextWriter(Console.Out, new PrintfFormat<FSharpFunc<string, FSharpUnit>, TextWriter, FSharpUnit, FSharpUnit, string>("the code word with redundancy bits is %s.\n")).Invoke(WebUtility.HtmlEncode(codeWord + text));
        ExtraTopLevelOperators.PrintFormatToTextWriter(Console.Out, new PrintfFormat<FSharpUnit, TextWriter, FSharpUnit, FSharpUnit, FSharpUnit>("By construction, this word can be divided by the generator "));
        ExtraTopLevelOperators.PrintFormatToTextWriter(Console.Out, new PrintfFormat<FSharpUnit, TextWriter, FSharpUnit, FSharpUnit, FSharpUnit>("polynomial.\n"));
    }
    #endregion
    #region Hamming
    /// <summary>
    /// Rows may be separated by spaces, semicolons, commas or line breaks, so "1001;0101" gives two
    /// rows. Row lengths are not checked against each other.
    /// </summary>
    internal static bool[][] ParseBoolMatrix(string gS)
    {
        string[] rows = gS.Split(new[] { ' ', ';', ',', '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
        var matrix = new bool[rows.Length][];
        int i = 0;
        int count = matrix.Length;

        while (i < count)
        {
            matrix[i] = ParseBitVector(rows[i]);
            i++;
        }

        return matrix;
    }

    /// <summary>
    /// Writes each bit as '1' or '0' with no separator, so [true;false;true] gives "101".
    /// </summary>
    internal static string FormatBitVector(bool[] bv)
    {
        string separator = "";

        if (bv == null)
        {
            throw new System.ArgumentNullException("array");
        }

        var bits = new string[bv.Length];
        int i = 0;
        int count = bits.Length;

        while (i < count)
        {
            bits[i] = (bv[i] ? "1" : "0");
            i++;
        }

        return string.Join(separator, bits);
    }

    internal static bool IsIdentityMatrix(bool[][] m)
    {
        bool isIdentity = true;
        int size = ArrayModule.Length(m);
        int row = 0;
        int last = checked(size - 1);

        while (row <= last)
        {
            int column = 0;

            while (column <= last)
            {
                isIdentity = (isIdentity ? (m[row][column] == (row == column)) : false);
                column++;
            }

            row++;
        }

        return isIdentity;
    }

    /// <summary>
    /// The Hamming weight: the number of true bits.
    /// </summary>
    internal static int CountSetBits(bool[] bv)
    {
        int count = 0;
        int i = 0;

        while (i < bv.Length)
        {
            if (bv[i])
            {
                count = checked(count + 1);
            }

            i++;
        }

        return count;
    }

    /// <summary>
    /// Encodes every one of the 2^rows message words with generator m and returns the minimum
    /// weight of the non-zero codewords with the full list of (word, codeword, weight). For a
    /// linear code this minimum weight is also the minimum distance. The list starts with the
    /// all-zero word, which is why it is skipped before taking the minimum. The work doubles with
    /// each extra row.
    /// </summary>
    internal static Tuple<int, Tuple<bool[], bool[], int>[]> FindMinimumDistanceCodes(bool[][] m)
    {
        var collector = new ArrayCollector<Tuple<bool[], bool[], int>>();
        int rows = ArrayModule.Length(m);
        int columns = ArrayModule.Length(m[0]);
        FSharpRef<bool[]> counter = new FSharpRef<bool[]>(ArrayModule.Create(rows, false));
        FSharpRef<int> position = new FSharpRef<int>(0);
        FSharpRef<bool> finished = new FSharpRef<bool>(false);

        while (!finished.contents)
        {
            // The counter stores its lowest bit first, and reversing it puts the most significant
            // bit first. For two rows the words come out as 00, 01, 10, 11.
            bool[] word = ArrayModule.Reverse(counter.contents);
            bool[] codeWord = MultiplyByMatrix(word, m);
            int weight = CountSetBits(codeWord);
            collector.Add(new Tuple<bool[], bool[], int>(word, codeWord, weight));
            // The all-ones word is recorded before the loop ends, and the increment below is
            // skipped for it. The carry loop therefore always meets a false bit before position
            // reaches rows, even though it reads the bit before checking the bound.
            finished.contents = ArrayModule.ForAll(FuncConvert.FromFunc<bool, bool>(b => b), counter.contents);

            if (!finished.contents)
            {
                position.contents = 0;

                while (counter.contents[position.contents] && position.contents < rows)
                {
                    counter.contents[position.contents] = false;
                    position.contents = checked(position.contents + 1);
                }

                if (position.contents < rows)
                {
                    counter.contents[position.contents] = true;
                }
            }
        }

        var allCodes = collector.Close();
        var nonZeroCodes = ArrayModule.Skip(1, allCodes);
        var weights = new int[nonZeroCodes.Length];
        int i = 0;
        int count = weights.Length;

        while (i < count)
        {
            weights[i] = nonZeroCodes[i].Item3;
            i++;
        }

        // This can be reached only with no rows, and then m[0] above has already thrown.
        if (weights.Length == 0)
        {
            throw new System.ArgumentException(LanguagePrimitives.ErrorStrings.InputArrayEmptyString, "array");
        }

        int minWeight = weights[0];
        int k = 1;

        while (k < weights.Length)
        {
            int current = weights[k];

            if (current < minWeight)
            {
                minWeight = current;
            }

            k++;
        }

        return Tuple.Create(minWeight, allCodes);
    }

    /// <summary>
    /// Prints m as a LaTeX array inside \left( and \right), with one centred column per entry of
    /// the first row. Entries are joined by " &amp; " and each row ends with "\\".
    /// </summary>
    internal static void WriteLatexMatrix(string indent, bool[][] m)
    {
        int rows = ArrayModule.Length(m);
        int columns = ArrayModule.Length(m[0]);
        string columnSpec = string.Join("", ArrayModule.Create(columns, "c"));
        ExtraTopLevelOperators.PrintFormatToTextWriter(Console.Out, new PrintfFormat<FSharpFunc<string, FSharpUnit>, TextWriter, FSharpUnit, FSharpUnit, string>("%s\\left(\n")).Invoke(indent);
        FSharpFunc<string, string>.InvokeFast(ExtraTopLevelOperators.PrintFormatToTextWriter(Console.Out, new PrintfFormat<FSharpFunc<string, FSharpFunc<string, FSharpUnit>>, TextWriter, FSharpUnit, FSharpUnit, Tuple<string, string>>("%s\\begin{array}{%s}\n")), indent, columnSpec);
        int lastRow = checked(rows - 1);

        for (int i = 0; i <= lastRow; i++)
        {
            ExtraTopLevelOperators.PrintFormatToTextWriter(Console.Out, new PrintfFormat<FSharpFunc<string, FSharpUnit>, TextWriter, FSharpUnit, FSharpUnit, string>("%s")).Invoke(indent);
            int j = 0;
            int lastColumn = checked(columns - 1);

            while (j <= lastColumn)
            {
                ExtraTopLevelOperators.PrintFormatToTextWriter(Console.Out, new PrintfFormat<FSharpFunc<string, FSharpUnit>, TextWriter, FSharpUnit, FSharpUnit, string>("%s")).Invoke(m[i][j] ? "1" : "0");

                if (j < checked(columns - 1))
                {
                    ExtraTopLevelOperators.PrintFormatToTextWriter(Console.Out, new PrintfFormat<FSharpUnit, TextWriter, FSharpUnit, FSharpUnit, FSharpUnit>(" & "));
                }

                j++;
            }

            ExtraTopLevelOperators.PrintFormatToTextWriter(Console.Out, new PrintfFormat<FSharpUnit, TextWriter, FSharpUnit, FSharpUnit, FSharpUnit>("\\\\\n"));
        }

        ExtraTopLevelOperators.PrintFormatToTextWriter(Console.Out, new PrintfFormat<FSharpFunc<string, FSharpUnit>, TextWriter, FSharpUnit, FSharpUnit, string>("%s\\end{array}\n")).Invoke(indent);
        ExtraTopLevelOperators.PrintFormatToTextWriter(Console.Out, new PrintfFormat<FSharpFunc<string, FSharpUnit>, TextWriter, FSharpUnit, FSharpUnit, string>("%s\\right)\n")).Invoke(indent);
    }

    /// <summary>
    /// "101" gives [true,false,true]; any character other than '1' is a cleared bit.
    /// </summary>
    internal static bool[] ParseBitVector(string s)
    {
        return ArrayModule.Map(FuncConvert.FromFunc<char, bool>(c => c == '1'), s.Trim().ToCharArray());
    }

    /// <summary>
    /// The code word of message word for the generator matrix m over GF(2): bit j is the xor of
    /// word[i] and m[i][j] over all rows i.
    /// </summary>
    internal static bool[] MultiplyByMatrix(bool[] word, bool[][] m)
    {
        // The message word must have at least as many bits as m has rows; any extra bits are
        // ignored. For example, [1,1] with rows 101 and 011 gives 110.
        int columns = ArrayModule.Length(m[0]);
        var codeWord = new bool[columns];
        for (int j = 0; j < columns; j++)
        {
            bool bit = false;
            for (int i = 0; i < m.Length; i++)
            {
                bit = bit != (word[i] && m[i][j]);
            }
            codeWord[j] = bit;
        }
        return codeWord;
    }
    #endregion
    #region Fibonacci and arithmetic
    /// <summary>
    /// Arithmetic coding: narrows [pL, pR) once for each symbol of the word, starting at index i.
    /// Each symbol's (left, right) pair from lrMap is a fraction of the current width. Every
    /// intermediate interval is stored in probArr, and the final one is returned. With a→(0,0.5)
    /// and b→(0.5,1), "ab" narrows (0,1) to (0,0.5) and then to (0.25,0.5). i must be below wLen,
    /// and wLen must not exceed the word's length.
    /// </summary>
    internal static Tuple<double, double> ComputeArithmeticInterval(string wordToEncode, int wLen, FSharpMap<char, Tuple<double, double>> lrMap, Tuple<double, double>[] probArr, int i, double pL, double pR)
    {
        while (true)
        {
            double width = pR - pL;
            Tuple<double, double> bounds = MapModule.Find(wordToEncode[i], lrMap);
            double right = bounds.Item2;
            double left = bounds.Item1;
            double pLnew = pL + left * width;
            double pRnew = pL + right * width;
            probArr[i] = Tuple.Create(pLnew, pRnew);

            if (checked(i + 1) == wLen)
            {
                return Tuple.Create(pLnew, pRnew);
            }

            i = checked(i + 1);
            pL = pLnew;
            pR = pRnew;
        }
    }

    /// <summary>
    /// Conses f0 + f1 onto fSeq while f1 ≤ n, so the list ends up newest first and holds one
    /// Fibonacci number above n. Started with [1;0], 0 and 1, and n = 5, it returns
    /// [8;5;3;2;1;1;0].
    /// </summary>
    internal static FSharpList<int> GenerateFibonacciSequence(int n, FSharpList<int> fSeq, int f0, int f1)
    {
        while (true)
        {
            if (f1 > n)
            {
                return fSeq;
            }

            int next = checked(f0 + f1);
            fSeq = FSharpList<int>.Cons(next, fSeq);
            f0 = f1;
            f1 = next;
        }
    }

    /// <summary>
    /// Finds, for each k in 0..n-1, greedy Fibonacci indices that sum to k. Each index points into
    /// the ascending array [0,1,1,2,3,...]. It also finds each k's code string. n must be at least
    /// 2 because entries 0 and 1 are set directly.
    /// </summary>
    public static Tuple<int[], int[][], string[]> FibonacciCode(int n)
    {
        int[] bitsIntArray = ArrayModule.OfList(ListModule.Reverse(GenerateFibonacciSequence(n, FSharpList<int>.Cons(1, FSharpList<int>.Cons(0, FSharpList<int>.Empty)), 0, 1)));
        int fibCount = ArrayModule.Length(bitsIntArray);
        int[][] codeList = ArrayModule.Create(n, Array.Empty<int>());
        codeList[0] = new[] { 0 };
        // Index 2 (value 1) stands for 1; the duplicate 1 at index 1 is never used. For k ≥ 2 the
        // search always stops at index 3 or above.
        codeList[1] = new[] { 2 };
        int last = checked(n - 1);

        for (int k = 2; k <= last; k++)
        {
            int index = checked(fibCount - 1);

            // Scans down from the top for the largest Fibonacci number not above k. The array
            // always holds one number larger than n, so the scan starts above every k.
            while (bitsIntArray[index] > k)
            {
                index = checked(index - 1);
            }

            if (k == bitsIntArray[index])
            {
                codeList[k] = new[] { index };
            }
            else
            {
                // k is the chosen number plus a remainder whose indices are already known. For
                // example, with k = 4 the search picks index 4 (value 3), and the remainder 1
                // contributes [2], giving [2;4].
                codeList[k] = ArrayModule.Append(codeList[checked(k - bitsIntArray[index])], new[] { index });
            }
        }

        var codeStrings = new string[n];

        for (int k = 0; k < codeStrings.Length; k++)
        {
            codeStrings[k] = FormatFibonacciCode(codeList, k);
        }

        return Tuple.Create(bitsIntArray, codeList, codeStrings);
    }

    /// <summary>
    /// Gives each symbol its position in the list, counting from i. The head's entry is added after
    /// the tail's, so a symbol that appears twice keeps its first position. An empty list gives an
    /// empty map.
    /// </summary>
    internal static FSharpMap<TSymbol, int> AssignSymbolIndices<TSymbol, TWeight>(int i, FSharpList<Tuple<TSymbol, TWeight>> pL)
    {
        if (pL.TailOrNull is null)
        {
            return MapModule.Empty<TSymbol, int>();
        }

        FSharpList<Tuple<TSymbol, TWeight>> tail = pL.TailOrNull;
        TSymbol symbol = pL.HeadOrDefault.Item1;
        return AssignSymbolIndices<TSymbol, TWeight>(checked(i + 1), tail).Add(symbol, i);
    }

    /// <summary>
    /// Indices count from 1, so the first symbol of probList takes codes[1] ("11") and the code "0"
    /// at index 0 is never used. codes needs more entries than probList has. A character missing
    /// from probList makes Find throw. For example, with codes ["0";"11";"011"] and symbols e then
    /// t, "te" gives [2;1] and "011:11".
    /// </summary>
    public static Tuple<int[], string> FibonacciEncode(FSharpList<Tuple<char, double>> probList, string[] codes, string wordToEncode)
    {
        FSharpMap<char, int> indexMap = AssignSymbolIndices<char, double>(1, probList);
        var symbols = wordToEncode.ToCharArray();
        int[] indices = new int[symbols.Length];
        int i = 0;
        int count = indices.Length;

        while (i < count)
        {
            indices[i] = MapModule.Find(symbols[i], indexMap);
            i++;
        }

        var codeWords = new string[indices.Length];
        int j = 0;

        while (j < codeWords.Length)
        {
            codeWords[j] = codes[indices[j]];
            j++;
        }

        return Tuple.Create(indices, string.Join(":", codeWords));
    }

    /// <summary>
    /// The Fibonacci code of k from its indices codeList[k] into the Fibonacci numbers: one bit per
    /// index 2, 3, ... up to the largest one used, followed by the closing 1. [2,4] gives "1011".
    /// The number 0 has no Fibonacci code and gets "0".
    /// </summary>
    internal static string FormatFibonacciCode(int[][] codeList, int k)
    {
        int[] indices = codeList[k];
        int maxIndex = ArrayModule.Max(indices);
        if (maxIndex < 2)
        {
            return "0";
        }
        var bits = new char[checked(maxIndex - 1)];
        for (int j = 2; j <= maxIndex; j++)
        {
            bits[checked(j - 2)] = ArrayModule.Contains(j, indices) ? '1' : '0';
        }
        return new string(bits) + "1";
    }
    #endregion
    #region Huffman
    /// <summary>
    /// Counts each character in a map and divides each count by the string length, so "abca" gives
    /// a 0.5, b 0.25, c 0.25. The result is ordered by char code, not by first appearance. An empty
    /// string gives an empty list.
    /// </summary>
    internal static FSharpList<Tuple<char, double>> ComputeProbabilities(string s)
    {
        FSharpRef<FSharpMap<char, int>> histoMap = new FSharpRef<FSharpMap<char, int>>(MapModule.Empty<char, int>());

        for (int index = 0; index <= s.Length - 1; index++)
        {
            char key = s[index];
            int count;

            try
            {
                // A character not yet counted makes Find throw, and that case is taken as a count
                // of 0.
                count = MapModule.Find(key, histoMap.contents);
            }
            catch (Exception)
            {
                count = 0;
            }

            int newCount = checked(count + 1);
            histoMap.contents = histoMap.contents.Add(key, newCount);
        }

        double length = s.Length;
        var listCollector = new ListCollector<Tuple<char, double>>();
        FSharpList<Tuple<char, int>> current = MapModule.ToList(histoMap.contents);
        FSharpList<Tuple<char, int>> tail = current.TailOrNull;

        while (tail is not null)
        {
            Tuple<char, int> head = current.HeadOrDefault;
            int count = head.Item2;
            char symbol = head.Item1;
            listCollector.Add(Tuple.Create(symbol, count / length));
            current = tail;
            tail = current.TailOrNull;
        }

        return listCollector.Close();
    }

    /// <summary>
    /// Huffman: sorts the leaves by ascending weight, then repeatedly merges the two lightest
    /// trees. The lighter one becomes the '0' child, and the merged tree is inserted back in weight
    /// order. For a 0.5 and b, c 0.25 each (b ahead of c), b and c merge into one tree of weight
    /// 0.5, which goes after a; the result is a=0, b=10, c=11. An empty list makes trees[0] throw.
    /// </summary>
    public static BinCodeTree HuffmanCodeTree(FSharpList<Tuple<char, double>> probList)
    {
        FSharpList<Tuple<char, double>> sortedList = ListModule.SortWith(GetPairDescendingComparer<char, double, char>(), probList);
        FSharpList<Tuple<BinCodeTree, double>> trees = ListModule.Map(
            FuncConvert.FromFunc<Tuple<char, double>, Tuple<BinCodeTree, double>>(pair => Tuple.Create(BinCodeTree.NewLeaf(pair.Item1), pair.Item2)),
            sortedList);

        while (trees.Length > 1)
        {
            Tuple<BinCodeTree, double> first = trees[0];
            double firstWeight = first.Item2;
            BinCodeTree firstTree = first.Item1;
            Tuple<BinCodeTree, double> second = trees[1];
            double secondWeight = second.Item2;
            BinCodeTree secondTree = second.Item1;
            // Because the merged tree goes after trees of the same weight, existing trees are
            // merged before newer ones whenever weights tie.
            trees = InsertByWeight<BinCodeTree, double>(BinCodeTree.NewNode(Tuple.Create(firstTree, secondTree)), firstWeight + secondWeight, trees.GetSlice(FSharpOption<int>.Some(2), null));
        }

        return trees[0].Item1;
    }

    /// <summary>
    /// Inserts (x, w) into a list sorted by ascending weight, after the entries of the same weight.
    /// </summary>
    internal static FSharpList<Tuple<T, W>> InsertByWeight<T, W>(T x, W w, FSharpList<Tuple<T, W>> l)
    {
        // The recursion is one level deep for each element passed, since l is walked one element
        // at a time.
        if (l.IsEmpty || LanguagePrimitives.HashCompare.GenericLessThanIntrinsic(w, l.Head.Item2))
        {
            return FSharpList<Tuple<T, W>>.Cons(Tuple.Create(x, w), l);
        }
        return FSharpList<Tuple<T, W>>.Cons(l.Head, InsertByWeight(x, w, l.Tail));
    }
    #endregion
}
