/*
 * Function objects passed to F# Set, Map and fold functions, covering live ranges, conflict edges,
 * node degrees, DOT output, address assignment and instruction building. LineRangeUpdater and
 * ActiveLineVarIterator share one FSharpRef to an immutable map of per-variable (low, high) line
 * ranges, and each update swaps in a new map. NodeDegreeNeighbors first filters the edge set with
 * PairContainsPredicate and then maps the result through PairOtherSelector. The folders thread an
 * (address, map) state through declarations. The instruction factories turn an int triple into an
 * AbacusInstr.
 */
using System;
using System.Diagnostics;
using System.IO;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Cyvenia.MiniC
{
    public static partial class CodeGenAbacus
    {
        /// <summary>
        /// Curried wrapper over a three-argument function. Applying the first int calls Inner right
        /// away and wraps the partial result in IntCurriedStringActionSixth, so any work Inner does
        /// on that int runs at this point, not later.
        /// </summary>
        [Serializable]
        internal sealed class IntIntStringApplier : FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>
        {
            /// <summary>
            /// The wrapped function. It is public and mutable, so reassigning it after construction
            /// changes what later calls reach.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>> Inner;

            [DebuggerNonUserCode]
            internal IntIntStringApplier(FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>> inner)
            {
                this.Inner = inner;
            }

            /// <summary>
            /// Gets its result by applying Inner to the int and wrapping the returned two-argument
            /// function. It does not use any state beyond Inner.
            /// </summary>
            public override FSharpFunc<int, FSharpFunc<string, Unit>> Invoke(int value)
            {
                FSharpFunc<int, FSharpFunc<string, Unit>> partial = this.Inner.Invoke(value);
                return new CodeGenAbacus.IntCurriedStringActionSixth(partial);
            }
        }

        /// <summary>
        /// Last stage of the IntIntStringApplierAlt → IntStringActionFactory chain, holding the
        /// function left after both ints have been applied.
        /// </summary>
        [Serializable]
        internal sealed class StringActionInvoker : FSharpFunc<string, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, Unit> Inner;

            [DebuggerNonUserCode]
            internal StringActionInvoker(FSharpFunc<string, Unit> inner)
            {
                this.Inner = inner;
            }

            /// <summary>
            /// Forwards the string to Inner and returns its unit result, so the full chain behaves
            /// exactly like the original three-argument function once all arguments are supplied.
            /// </summary>
            public override Unit Invoke(string text)
            {
                return this.Inner.Invoke(text);
            }
        }

        /// <summary>
        /// Middle stage of the curried chain: takes the second int and hands the remaining string
        /// step to StringActionInvoker.
        /// </summary>
        [Serializable]
        internal sealed class IntStringActionFactory : FSharpFunc<int, FSharpFunc<string, Unit>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<string, Unit>> Inner;

            [DebuggerNonUserCode]
            internal IntStringActionFactory(FSharpFunc<int, FSharpFunc<string, Unit>> inner)
            {
                this.Inner = inner;
            }

            /// <summary>
            /// Inner is called as soon as the int arrives, and the resulting string action is
            /// wrapped rather than returned bare.
            /// </summary>
            public override FSharpFunc<string, Unit> Invoke(int value)
            {
                FSharpFunc<string, Unit> partial = this.Inner.Invoke(value);
                return new CodeGenAbacus.StringActionInvoker(partial);
            }
        }

        /// <summary>
        /// Same first stage as IntIntStringApplier, but it continues through IntStringActionFactory
        /// and StringActionInvoker instead of IntCurriedStringActionSixth.
        /// </summary>
        [Serializable]
        internal sealed class IntIntStringApplierAlt : FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>> Inner;

            [DebuggerNonUserCode]
            internal IntIntStringApplierAlt(FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>> inner)
            {
                this.Inner = inner;
            }

            /// <summary>
            /// Applies the first int to Inner now and defers the remaining int and string to
            /// IntStringActionFactory.
            /// </summary>
            public override FSharpFunc<int, FSharpFunc<string, Unit>> Invoke(int value)
            {
                FSharpFunc<int, FSharpFunc<string, Unit>> partial = this.Inner.Invoke(value);
                return new CodeGenAbacus.IntStringActionFactory(partial);
            }
        }

        /// <summary>
        /// Per-variable action that widens the variable's (low, high) line range in the shared map
        /// so the range covers one more line.
        /// </summary>
        [Serializable]
        internal sealed class LineRangeUpdater : FSharpFunc<string, Unit>
        {
            /// <summary>
            /// Shared reference to an immutable map. Every update replaces the map held in
            /// contents, so all holders of the same ref see the change.
            /// </summary>
            public FSharpRef<FSharpMap<string, Tuple<int, int>>> rangeMap;

            /// <summary>
            /// The line number that each call folds into the range of the variable it is given.
            /// </summary>
            public int line;

            [DebuggerNonUserCode]
            internal LineRangeUpdater(FSharpRef<FSharpMap<string, Tuple<int, int>>> rangeMap, int line)
            {
                this.rangeMap = rangeMap;
                this.line = line;
            }

            public override Unit Invoke(string x)
            {
                try
                {
                    // MapModule.Find throws KeyNotFoundException for a variable not yet in the
                    // map, which sends control to the catch block below.
                    var tupleElem = MapModule.Find<string, Tuple<int, int>>(x, rangeMap.contents);
                    int item = tupleElem.Item1;
                    int item2 = tupleElem.Item2;
                    // Taking the min and max keeps low ≤ high, provided the stored range already
                    // has low ≤ high.
                    int low = item < line ? item : line;
                    int high = item2 > line ? item2 : line;
                    FSharpRef<FSharpMap<string, Tuple<int, int>>> rangeRef = this.rangeMap;
                    Tuple<int, int> value = new Tuple<int, int>(low, high);
                    FSharpMap<string, Tuple<int, int>> current = this.rangeMap.contents;
                    // Map.Add replaces the existing binding for x, so each variable keeps exactly
                    // one range entry.
                    rangeRef.contents = current.Add(x, value);
                }
                catch (Exception)
                {
                    // First sighting of the variable, reached on any exception from the try block
                    // and not just a missing key: the range starts and ends at this line.
                    FSharpRef<FSharpMap<string, Tuple<int, int>>> rangeRef2 = this.rangeMap;
                    Tuple<int, int> value2 = new Tuple<int, int>(this.line, this.line);
                    FSharpMap<string, Tuple<int, int>> current = this.rangeMap.contents;
                    rangeRef2.contents = current.Add(x, value2);
                }
                // unit's value is null when seen from C#, so null is the required result here.
                return null;
            }
        }

        /// <summary>
        /// Two-argument callback taking a line and the set of variables for that line. It records
        /// that line into the range of every variable in the set.
        /// </summary>
        [Serializable]
        internal sealed class ActiveLineVarIterator : OptimizedClosures.FSharpFunc<int, FSharpSet<string>, Unit>
        {
            public FSharpRef<FSharpMap<string, Tuple<int, int>>> rangeMap;

            [DebuggerNonUserCode]
            internal ActiveLineVarIterator(FSharpRef<FSharpMap<string, Tuple<int, int>>> rangeMap)
            {
                this.rangeMap = rangeMap;
            }

            /// <summary>
            /// Builds the per-line action once through RecordRangeAt, then iterates the set with
            /// it. An empty set leaves the shared map unchanged.
            /// </summary>
            public override Unit Invoke(int line, FSharpSet<string> activeLineVars)
            {
                // Every call through the same rangeMap ref accumulates into one map, so ranges
                // grow across all lines visited.
                SetModule.Iterate<string>(CodeGenAbacus.RecordRangeAt(this.rangeMap, line), activeLineVars);
                return null;
            }
        }

        /// <summary>
        /// Pairs a captured value with each argument it receives. Mapped over a set, it yields
        /// tuples that all have the captured value first.
        /// </summary>
        [Serializable]
        internal sealed class DuplicatePairFunc<T> : FSharpFunc<T, Tuple<T, T>>
        {
            public T Value;

            [DebuggerNonUserCode]
            internal DuplicatePairFunc(T value)
            {
                this.Value = value;
            }

            /// <summary>
            /// The pair order is (captured Value, argument). Example: Value "a" applied to "b"
            /// gives ("a", "b").
            /// </summary>
            public override Tuple<T, T> Invoke(T other)
            {
                return new Tuple<T, T>(this.Value, other);
            }
        }

        /// <summary>
        /// Fold step that collects conflict pairs over all lines. It reads the same liveVars and
        /// usedVars maps at each line, and its command argument is not used.
        /// </summary>
        [Serializable]
        internal sealed class ConflictSetAccumulator<TCmd> : OptimizedClosures.FSharpFunc<FSharpSet<Tuple<string, string>>, int, TCmd, FSharpSet<Tuple<string, string>>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpMap<int, FSharpSet<string>> liveVars;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpMap<int, FSharpSet<string>> usedVars;

            [DebuggerNonUserCode]
            internal ConflictSetAccumulator(FSharpMap<int, FSharpSet<string>> liveVars, FSharpMap<int, FSharpSet<string>> usedVars)
            {
                this.liveVars = liveVars;
                this.usedVars = usedVars;
            }

            /// <summary>
            /// Asks ConflictEdgesAt for the pairs at line l and merges them into the running set.
            /// Set union drops any pair that is already present, so repeated conflicts across lines
            /// are stored once.
            /// </summary>
            public override FSharpSet<Tuple<string, string>> Invoke(FSharpSet<Tuple<string, string>> confset, int l, TCmd cmd)
            {
                FSharpSet<Tuple<string, string>> lineConflicts = CodeGenAbacus.ConflictEdgesAt(this.liveVars, this.usedVars, l);
                return confset + lineConflicts;
            }
        }

        /// <summary>
        /// Edge test: true when the target is either end of the pair. This treats each stored pair
        /// as an undirected edge.
        /// </summary>
        [Serializable]
        internal sealed class PairContainsPredicate<T> : FSharpFunc<Tuple<T, T>, bool>
        {
            public T Target;

            [DebuggerNonUserCode]
            internal PairContainsPredicate(T target)
            {
                this.Target = target;
            }

            /// <summary>
            /// Uses F# generic equality, so the nodes are compared structurally, not by reference.
            /// </summary>
            public override bool Invoke(Tuple<T, T> tupledArg)
            {
                T item = tupledArg.Item1;
                T item2 = tupledArg.Item2;
                bool isFirst = LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<T>(this.Target, item);
                return isFirst || LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<T>(this.Target, item2);
            }
        }

        /// <summary>
        /// Returns the end of a pair opposite to the target. It is meant for pairs that already
        /// passed PairContainsPredicate.
        /// </summary>
        [Serializable]
        internal sealed class PairOtherSelector<T> : FSharpFunc<Tuple<T, T>, T>
        {
            public T Target;

            [DebuggerNonUserCode]
            internal PairOtherSelector(T target)
            {
                this.Target = target;
            }

            public override T Invoke(Tuple<T, T> tupledArg)
            {
                T item = tupledArg.Item1;
                T item2 = tupledArg.Item2;
                // If the target equals Item1, Item2 is returned; otherwise Item1 is returned, even
                // when the target matches neither end. A self pair (v, v) returns v.
                return LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<T>(this.Target, item) ? item2 : item;
            }
        }

        /// <summary>
        /// Computes one node's entry of (node, degree, neighbour set) from the whole edge set,
        /// scanning all edges on each call.
        /// </summary>
        [Serializable]
        internal sealed class NodeDegreeNeighbors<T> : FSharpFunc<T, Tuple<T, int, FSharpSet<T>>>
        {
            public FSharpSet<Tuple<T, T>> edgesIG;

            [DebuggerNonUserCode]
            internal NodeDegreeNeighbors(FSharpSet<Tuple<T, T>> edgesIG)
            {
                this.edgesIG = edgesIG;
            }

            public override Tuple<T, int, FSharpSet<T>> Invoke(T v)
            {
                // Keeps only the edges that touch v.
                FSharpSet<Tuple<T, T>> incidentEdges = SetModule.Filter<Tuple<T, T>>(new CodeGenAbacus.PairContainsPredicate<T>(v), this.edgesIG);
                // Set.Map removes duplicates, so if both (a, b) and (b, a) are stored, b is
                // counted once. The degree is therefore the number of distinct neighbours.
                FSharpSet<T> neighbors = SetModule.Map<Tuple<T, T>, T>(new CodeGenAbacus.PairOtherSelector<T>(v), incidentEdges);
                // Example: edges {(a, b), (c, a), (b, c)} and v = a give incident edges {(a, b),
                // (c, a)}, neighbours {b, c} and the result (a, 2, {b, c}).
                return new Tuple<T, int, FSharpSet<T>>(v, SetModule.Count<T>(neighbors), neighbors);
            }
        }

        /// <summary>
        /// Updates one (node, degree, neighbours) entry after Element is taken out, recomputing the
        /// degree from the new set instead of decrementing the old one.
        /// </summary>
        [Serializable]
        internal sealed class EdgeRemovalCounter<TElem, TNode, TDegree> : FSharpFunc<Tuple<TNode, TDegree, FSharpSet<TElem>>, Tuple<TNode, int, FSharpSet<TElem>>>
        {
            public TElem Element;

            [DebuggerNonUserCode]
            internal EdgeRemovalCounter(TElem element)
            {
                this.Element = element;
            }

            public override Tuple<TNode, int, FSharpSet<TElem>> Invoke(Tuple<TNode, TDegree, FSharpSet<TElem>> tupledArg)
            {
                TNode item = tupledArg.Item1;
                FSharpSet<TElem> item2 = tupledArg.Item3;
                // Removing an element that is not a neighbour leaves the set, and so the
                // recomputed degree, unchanged.
                FSharpSet<TElem> remaining = item2.Remove(this.Element);
                // The incoming degree is discarded, and the result's degree type is always int.
                // Example: (x, 3, {a, b, c}) with Element b gives (x, 2, {a, c}).
                return new Tuple<TNode, int, FSharpSet<TElem>>(item, SetModule.Count<TElem>(remaining), remaining);
            }
        }

        /// <summary>
        /// Comparer on (node, degree, rest) entries: ascending by degree, with ties broken by node.
        /// The third items are ignored, so entries with different neighbour sets can compare equal.
        /// </summary>
        [Serializable]
        internal sealed class DegreeOrder<TNode, TDegree, TRest1, TRest2> : OptimizedClosures.FSharpFunc<Tuple<TNode, TDegree, TRest1>, Tuple<TNode, TDegree, TRest2>, int>
        {
            [DebuggerNonUserCode]
            internal DegreeOrder()
            {
            }

            /// <summary>
            /// Returns −1, 1 or 0. It returns 0 only when both degree and node are equal. Example:
            /// (x, 2, _) against (y, 2, _) with x &lt; y gives −1, and (z, 1, _) against (a, 4, _)
            /// gives −1 because degree decides first.
            /// </summary>
            public override int Invoke(Tuple<TNode, TDegree, TRest1> tupledArg, Tuple<TNode, TDegree, TRest2> other)
            {
                TNode item = tupledArg.Item1;
                TDegree item2 = tupledArg.Item2;
                TNode item3 = other.Item1;
                TDegree item4 = other.Item2;
                // Each comparison uses F# generic less-than in both directions to tell less,
                // greater and equal apart.
                bool degreeLess = LanguagePrimitives.HashCompare.GenericLessThanIntrinsic<TDegree>(item2, item4);
                int result;
                if (degreeLess)
                {
                    result = -1;
                }
                else
                {
                    bool degreeGreater = LanguagePrimitives.HashCompare.GenericLessThanIntrinsic<TDegree>(item4, item2);
                    if (degreeGreater)
                    {
                        result = 1;
                    }
                    else
                    {
                        // The node tie-break makes the ordering among equal-degree entries depend
                        // only on the nodes, not on input order.
                        bool nodeLess = LanguagePrimitives.HashCompare.GenericLessThanIntrinsic<TNode>(item, item3);
                        if (nodeLess)
                        {
                            result = -1;
                        }
                        else
                        {
                            bool nodeGreater = LanguagePrimitives.HashCompare.GenericLessThanIntrinsic<TNode>(item3, item);
                            result = (nodeGreater ? 1 : 0);
                        }
                    }
                }
                return result;
            }

            /// <summary>
            /// Holds no state, so one shared instance per type combination serves every call.
            /// </summary>
            internal static readonly CodeGenAbacus.DegreeOrder<TNode, TDegree, TRest1, TRest2> Instance = new CodeGenAbacus.DegreeOrder<TNode, TDegree, TRest1, TRest2>();
        }

        /// <summary>
        /// Turns a node into its colour index through the supplied map.
        /// </summary>
        [Serializable]
        internal sealed class ColorLookup<TNode> : FSharpFunc<TNode, int>
        {
            public FSharpMap<TNode, int> colorMap;

            [DebuggerNonUserCode]
            internal ColorLookup(FSharpMap<TNode, int> colorMap)
            {
                this.colorMap = colorMap;
            }

            public override int Invoke(TNode node)
            {
                // Map lookup raises KeyNotFoundException for a node that has no colour, so every
                // node passed in must already be in colorMap.
                return MapModule.Find<TNode, int>(node, this.colorMap);
            }
        }

        /// <summary>
        /// Writes one Graphviz DOT node statement per variable, filled with the colour that
        /// ColorName gives for the variable's colour index.
        /// </summary>
        [Serializable]
        internal sealed class DotNodeWriter : FSharpFunc<string, Unit>
        {
            public TextWriter ostr;

            public FSharpMap<string, int> colorMap;

            [DebuggerNonUserCode]
            internal DotNodeWriter(TextWriter ostr, FSharpMap<string, int> colorMap)
            {
                this.ostr = ostr;
                this.colorMap = colorMap;
            }

            /// <summary>
            /// The lookup throws for an uncoloured variable before anything is written, so no
            /// partial line is emitted.
            /// </summary>
            public override Unit Invoke(string v)
            {
                int colorIndex = MapModule.Find<string, int>(v, this.colorMap);
                string colorName = CodeGenAbacus.ColorName(colorIndex);
                string attributes = "shape=circle,style=filled,fontsize=14,fillcolor=" + colorName;
                // The name is written unquoted as the node id and quoted as the label. Example: v
                // "x" becomes `  x
                // [shape=circle,style=filled,fontsize=14,fillcolor=<colour>,label="x"];`.
                this.ostr.WriteLine("  " + v + " [" + attributes + ",label=\"" + v + "\"];");
                return null;
            }
        }

        /// <summary>
        /// Writes one DOT edge statement per pair.
        /// </summary>
        [Serializable]
        internal sealed class DotEdgeWriter : FSharpFunc<Tuple<string, string>, Unit>
        {
            public TextWriter ostr;

            [DebuggerNonUserCode]
            internal DotEdgeWriter(TextWriter ostr)
            {
                this.ostr = ostr;
            }

            public override Unit Invoke(Tuple<string, string> tupledArg)
            {
                string item = tupledArg.Item1;
                string item2 = tupledArg.Item2;
                // `--` is the DOT undirected edge operator, so (a, b) and (b, a) would draw the
                // same connection twice.
                this.ostr.WriteLine("  " + item + " -- " + item2 + ";");
                return null;
            }
        }

        /// <summary>
        /// Fold step over (name, type) declarations whose state is (next free address, name →
        /// address map).
        /// </summary>
        [Serializable]
        internal sealed class ColorStateFolder : OptimizedClosures.FSharpFunc<Tuple<int, FSharpMap<string, int>>, Tuple<string, Types.TypeC>, Tuple<int, FSharpMap<string, int>>>
        {
            [DebuggerNonUserCode]
            internal ColorStateFolder()
            {
            }

            /// <summary>
            /// Overflow in the address sum throws OverflowException. Example: state (0, {}) then
            /// ("a", size 2) gives (2, {a→0}); then ("b", size 1) gives (3, {a→0, b→2}). A repeated
            /// name rebinds to the later address, but the earlier space stays used.
            /// </summary>
            public override Tuple<int, FSharpMap<string, int>> Invoke(Tuple<int, FSharpMap<string, int>> tupledArg, Tuple<string, Types.TypeC> decl)
            {
                // The variable gets the current address; the next one starts after its size.
                return new Tuple<int, FSharpMap<string, int>>(checked(tupledArg.Item1 + decl.Item2.Size()), tupledArg.Item2.Add(decl.Item1, tupledArg.Item1));
            }

            internal static readonly CodeGenAbacus.ColorStateFolder Instance = new CodeGenAbacus.ColorStateFolder();
        }

        /// <summary>
        /// Two-argument predicate that keeps entries by their int value alone.
        /// </summary>
        [Serializable]
        internal sealed class ColumnLimitFilter : OptimizedClosures.FSharpFunc<string, int, bool>
        {
            [DebuggerNonUserCode]
            internal ColumnLimitFilter()
            {
            }

            public override bool Invoke(string vn, int col)
            {
                // The name is ignored. Example: an entry with 6 is kept, and one with 7 is
                // dropped.
                return col < 7;
            }

            internal static readonly CodeGenAbacus.ColumnLimitFilter Instance = new CodeGenAbacus.ColumnLimitFilter();
        }

        /// <summary>
        /// Projects a (name, int) pair to its name.
        /// </summary>
        [Serializable]
        internal sealed class FirstItemSelector : FSharpFunc<Tuple<string, int>, string>
        {
            [DebuggerNonUserCode]
            internal FirstItemSelector()
            {
            }

            public override string Invoke(Tuple<string, int> tupledArg)
            {
                return tupledArg.Item1;
            }

            internal static readonly CodeGenAbacus.FirstItemSelector Instance = new CodeGenAbacus.FirstItemSelector();
        }

        /// <summary>
        /// Filter over (name, type) declarations against the regVars name set.
        /// </summary>
        [Serializable]
        internal sealed class LocalVarFilter : FSharpFunc<Tuple<string, Types.TypeC>, bool>
        {
            public FSharpSet<string> regVars;

            [DebuggerNonUserCode]
            internal LocalVarFilter(FSharpSet<string> regVars)
            {
                this.regVars = regVars;
            }

            public override bool Invoke(Tuple<string, Types.TypeC> tupledArg)
            {
                string item = tupledArg.Item1;
                // Keeps a declaration only when its name is absent from regVars. With an empty
                // set, every declaration passes.
                return !SetModule.Contains<string>(item, this.regVars);
            }
        }

        /// <summary>
        /// Same address fold as ColorStateFolder: each kept declaration gets the running address,
        /// and the address then advances by the type's Size().
        /// </summary>
        [Serializable]
        internal sealed class LocalAllocator : OptimizedClosures.FSharpFunc<Tuple<int, FSharpMap<string, int>>, Tuple<string, Types.TypeC>, Tuple<int, FSharpMap<string, int>>>
        {
            [DebuggerNonUserCode]
            internal LocalAllocator()
            {
            }

            /// <summary>
            /// Declaration order decides the layout, since each address depends on the sizes of
            /// every earlier declaration. The checked sum throws on overflow.
            /// </summary>
            public override Tuple<int, FSharpMap<string, int>> Invoke(Tuple<int, FSharpMap<string, int>> tupledArg, Tuple<string, Types.TypeC> decl)
            {
                // The variable gets the current address; the next one starts after its size.
                return new Tuple<int, FSharpMap<string, int>>(checked(tupledArg.Item1 + decl.Item2.Size()), tupledArg.Item2.Add(decl.Item1, tupledArg.Item1));
            }

            internal static readonly CodeGenAbacus.LocalAllocator Instance = new CodeGenAbacus.LocalAllocator();
        }

        /// <summary>
        /// Address fold where every variable takes exactly one slot whatever its type.
        /// </summary>
        [Serializable]
        internal sealed class AddressFolder<TVar> : OptimizedClosures.FSharpFunc<Tuple<int, FSharpMap<TVar, int>>, TVar, Tuple<int, FSharpMap<TVar, int>>>
        {
            [DebuggerNonUserCode]
            internal AddressFolder()
            {
            }

            /// <summary>
            /// Example: state (5, {}) then t1 then t2 gives (7, {t1→5, t2→6}).
            /// </summary>
            public override Tuple<int, FSharpMap<TVar, int>> Invoke(Tuple<int, FSharpMap<TVar, int>> tupledArg, TVar tmpVar)
            {
                int item = tupledArg.Item1;
                FSharpMap<TVar, int> item2 = tupledArg.Item2;
                checked
                {
                    // The checked increment throws OverflowException instead of wrapping past
                    // int.MaxValue. A repeated variable is rebound to the new slot.
                    Tuple<int, FSharpMap<TVar, int>> result = new Tuple<int, FSharpMap<TVar, int>>(item + 1, item2.Add(tmpVar, item));
                    return result;
                }
            }

            internal static readonly CodeGenAbacus.AddressFolder<TVar> Instance = new CodeGenAbacus.AddressFolder<TVar>();
        }

        /// <summary>
        /// Builds an AbcAddU instruction, passing the triple's three ints in order as the
        /// constructor arguments. Each factory below follows the same pattern with its own
        /// instruction case.
        /// </summary>
        [Serializable]
        internal sealed class AddUnsignedInstrFactory : FSharpFunc<Tuple<int, int, int>, Types.AbacusInstr>
        {
            [DebuggerNonUserCode]
            internal AddUnsignedInstrFactory()
            {
            }

            public override Types.AbacusInstr Invoke(Tuple<int, int, int> tupledArg)
            {
                return Types.AbacusInstr.NewAbcAddU(tupledArg.Item1, tupledArg.Item2, tupledArg.Item3);
            }

            internal static readonly CodeGenAbacus.AddUnsignedInstrFactory Instance = new CodeGenAbacus.AddUnsignedInstrFactory();
        }

        /// <summary>
        /// Builds an AbcAddIU instruction from the triple, with items passed in order.
        /// </summary>
        [Serializable]
        internal sealed class AddImmediateInstrFactory : FSharpFunc<Tuple<int, int, int>, Types.AbacusInstr>
        {
            [DebuggerNonUserCode]
            internal AddImmediateInstrFactory()
            {
            }

            public override Types.AbacusInstr Invoke(Tuple<int, int, int> tupledArg)
            {
                return Types.AbacusInstr.NewAbcAddIU(tupledArg.Item1, tupledArg.Item2, tupledArg.Item3);
            }

            internal static readonly CodeGenAbacus.AddImmediateInstrFactory Instance = new CodeGenAbacus.AddImmediateInstrFactory();
        }

        /// <summary>
        /// Builds an AbcSubU instruction from the triple, with items passed in order.
        /// </summary>
        [Serializable]
        internal sealed class SubUnsignedInstrFactory : FSharpFunc<Tuple<int, int, int>, Types.AbacusInstr>
        {
            [DebuggerNonUserCode]
            internal SubUnsignedInstrFactory()
            {
            }

            public override Types.AbacusInstr Invoke(Tuple<int, int, int> tupledArg)
            {
                return Types.AbacusInstr.NewAbcSubU(tupledArg.Item1, tupledArg.Item2, tupledArg.Item3);
            }

            internal static readonly CodeGenAbacus.SubUnsignedInstrFactory Instance = new CodeGenAbacus.SubUnsignedInstrFactory();
        }

        /// <summary>
        /// Builds an AbcSubIU instruction from the triple, with items passed in order.
        /// </summary>
        [Serializable]
        internal sealed class SubImmediateInstrFactory : FSharpFunc<Tuple<int, int, int>, Types.AbacusInstr>
        {
            [DebuggerNonUserCode]
            internal SubImmediateInstrFactory()
            {
            }

            public override Types.AbacusInstr Invoke(Tuple<int, int, int> tupledArg)
            {
                return Types.AbacusInstr.NewAbcSubIU(tupledArg.Item1, tupledArg.Item2, tupledArg.Item3);
            }

            internal static readonly CodeGenAbacus.SubImmediateInstrFactory Instance = new CodeGenAbacus.SubImmediateInstrFactory();
        }

        /// <summary>
        /// Builds an AbcMulU instruction from the triple, with items passed in order.
        /// </summary>
        [Serializable]
        internal sealed class MulUnsignedInstrFactory : FSharpFunc<Tuple<int, int, int>, Types.AbacusInstr>
        {
            [DebuggerNonUserCode]
            internal MulUnsignedInstrFactory()
            {
            }

            public override Types.AbacusInstr Invoke(Tuple<int, int, int> tupledArg)
            {
                return Types.AbacusInstr.NewAbcMulU(tupledArg.Item1, tupledArg.Item2, tupledArg.Item3);
            }

            internal static readonly CodeGenAbacus.MulUnsignedInstrFactory Instance = new CodeGenAbacus.MulUnsignedInstrFactory();
        }

        /// <summary>
        /// Builds an AbcMulIU instruction from the triple, with items passed in order.
        /// </summary>
        [Serializable]
        internal sealed class MulImmediateInstrFactory : FSharpFunc<Tuple<int, int, int>, Types.AbacusInstr>
        {
            [DebuggerNonUserCode]
            internal MulImmediateInstrFactory()
            {
            }

            public override Types.AbacusInstr Invoke(Tuple<int, int, int> tupledArg)
            {
                return Types.AbacusInstr.NewAbcMulIU(tupledArg.Item1, tupledArg.Item2, tupledArg.Item3);
            }

            internal static readonly CodeGenAbacus.MulImmediateInstrFactory Instance = new CodeGenAbacus.MulImmediateInstrFactory();
        }

        /// <summary>
        /// Builds an AbcDivU instruction from the triple, with items passed in order.
        /// </summary>
        [Serializable]
        internal sealed class DivUnsignedInstrFactory : FSharpFunc<Tuple<int, int, int>, Types.AbacusInstr>
        {
            [DebuggerNonUserCode]
            internal DivUnsignedInstrFactory()
            {
            }

            public override Types.AbacusInstr Invoke(Tuple<int, int, int> tupledArg)
            {
                return Types.AbacusInstr.NewAbcDivU(tupledArg.Item1, tupledArg.Item2, tupledArg.Item3);
            }

            internal static readonly CodeGenAbacus.DivUnsignedInstrFactory Instance = new CodeGenAbacus.DivUnsignedInstrFactory();
        }

        /// <summary>
        /// Builds an AbcDivIU instruction from the triple, with items passed in order.
        /// </summary>
        [Serializable]
        internal sealed class DivImmediateInstrFactory : FSharpFunc<Tuple<int, int, int>, Types.AbacusInstr>
        {
            [DebuggerNonUserCode]
            internal DivImmediateInstrFactory()
            {
            }

            public override Types.AbacusInstr Invoke(Tuple<int, int, int> tupledArg)
            {
                return Types.AbacusInstr.NewAbcDivIU(tupledArg.Item1, tupledArg.Item2, tupledArg.Item3);
            }

            internal static readonly CodeGenAbacus.DivImmediateInstrFactory Instance = new CodeGenAbacus.DivImmediateInstrFactory();
        }

        /// <summary>
        /// Also builds an AbcDivU instruction, giving the same result as DivUnsignedInstrFactory
        /// for the same triple.
        /// </summary>
        [Serializable]
        internal sealed class DivUnsignedAltInstrFactory : FSharpFunc<Tuple<int, int, int>, Types.AbacusInstr>
        {
            [DebuggerNonUserCode]
            internal DivUnsignedAltInstrFactory()
            {
            }

            public override Types.AbacusInstr Invoke(Tuple<int, int, int> tupledArg)
            {
                return Types.AbacusInstr.NewAbcDivU(tupledArg.Item1, tupledArg.Item2, tupledArg.Item3);
            }

            internal static readonly CodeGenAbacus.DivUnsignedAltInstrFactory Instance = new CodeGenAbacus.DivUnsignedAltInstrFactory();
        }

        /// <summary>
        /// Also builds an AbcDivIU instruction, giving the same result as DivImmediateInstrFactory
        /// for the same triple.
        /// </summary>
        [Serializable]
        internal sealed class DivImmediateAltInstrFactory : FSharpFunc<Tuple<int, int, int>, Types.AbacusInstr>
        {
            [DebuggerNonUserCode]
            internal DivImmediateAltInstrFactory()
            {
            }

            public override Types.AbacusInstr Invoke(Tuple<int, int, int> tupledArg)
            {
                return Types.AbacusInstr.NewAbcDivIU(tupledArg.Item1, tupledArg.Item2, tupledArg.Item3);
            }

            internal static readonly CodeGenAbacus.DivImmediateAltInstrFactory Instance = new CodeGenAbacus.DivImmediateAltInstrFactory();
        }

        /// <summary>
        /// Builds an AbcSltU instruction from the triple, with items passed in order.
        /// </summary>
        [Serializable]
        internal sealed class BitAndInstrFactory : FSharpFunc<Tuple<int, int, int>, Types.AbacusInstr>
        {
            [DebuggerNonUserCode]
            internal BitAndInstrFactory()
            {
            }

            public override Types.AbacusInstr Invoke(Tuple<int, int, int> tupledArg)
            {
                return Types.AbacusInstr.NewAbcSltU(tupledArg.Item1, tupledArg.Item2, tupledArg.Item3);
            }

            internal static readonly CodeGenAbacus.BitAndInstrFactory Instance = new CodeGenAbacus.BitAndInstrFactory();
        }

        /// <summary>
        /// Builds an AbcSleU instruction from the triple, with items passed in order.
        /// </summary>
        [Serializable]
        internal sealed class BitOrInstrFactory : FSharpFunc<Tuple<int, int, int>, Types.AbacusInstr>
        {
            [DebuggerNonUserCode]
            internal BitOrInstrFactory()
            {
            }

            public override Types.AbacusInstr Invoke(Tuple<int, int, int> tupledArg)
            {
                return Types.AbacusInstr.NewAbcSleU(tupledArg.Item1, tupledArg.Item2, tupledArg.Item3);
            }

            internal static readonly CodeGenAbacus.BitOrInstrFactory Instance = new CodeGenAbacus.BitOrInstrFactory();
        }

        /// <summary>
        /// Builds an AbcSeq instruction from the triple, with items passed in order.
        /// </summary>
        [Serializable]
        internal sealed class BitXorInstrFactory : FSharpFunc<Tuple<int, int, int>, Types.AbacusInstr>
        {
            [DebuggerNonUserCode]
            internal BitXorInstrFactory()
            {
            }

            public override Types.AbacusInstr Invoke(Tuple<int, int, int> tupledArg)
            {
                return Types.AbacusInstr.NewAbcSeq(tupledArg.Item1, tupledArg.Item2, tupledArg.Item3);
            }

            internal static readonly CodeGenAbacus.BitXorInstrFactory Instance = new CodeGenAbacus.BitXorInstrFactory();
        }
    }
}
