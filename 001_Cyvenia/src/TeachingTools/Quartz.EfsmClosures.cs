/*
 * Supplies the F# function objects that Quartz uses to print values and to walk extended finite
 * state machine (EFSM) graphs. The pair formatters turn tuples into text. The curried wrappers let
 * a six-argument action receive its arguments one at a time. The predicates and mappers sort edges
 * by strongly connected component. An edge is a (guard, target index) tuple, and a path is a list
 * of edges paired with its end node. Every graph closure reads `sccIndexValue` through the shared
 * `efsm` array, so any edge target must be a valid index into that array.
 * `PathConcatenationSequence` is a hand-written lazy sequence that joins these paths.
 */
namespace Cyvenia.TeachingTools
{
    using static global::Cyvenia.Core.Expressions;
    using static global::Cyvenia.Core.Names;
    using static global::Cyvenia.Systems.Aif;
    using Microsoft.FSharp.Collections;
    using Microsoft.FSharp.Core;
    using Microsoft.FSharp.Core.CompilerServices;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using Edge = System.Tuple<global::Cyvenia.Core.Expressions.BoolExpr, int>;
    using EdgePath = Microsoft.FSharp.Collections.FSharpList<System.Tuple<global::Cyvenia.Core.Expressions.BoolExpr, int>>;
    using PathToNode = System.Tuple<Microsoft.FSharp.Collections.FSharpList<System.Tuple<global::Cyvenia.Core.Expressions.BoolExpr, int>>, int>;

    public static partial class Quartz
    {
        internal sealed partial class QNameFormatter : FSharpFunc<QName, string>
        {
            internal QNameFormatter()
            {
            }

            internal static readonly QNameFormatter Instance = new QNameFormatter();
        }

        /// <summary>
        /// Renders a pair as an arrow mapping. For example, (3, "x") becomes "  &lt;3 ==&gt;
        /// x&gt;", including the two leading spaces.
        /// </summary>
        internal sealed class ArrowPairFormatter<TFirst, TSecond> : FSharpFunc<Tuple<TFirst, TSecond>, string>
        {
            internal ArrowPairFormatter()
            {
            }

            public override string Invoke(Tuple<TFirst, TSecond> pair)
            {
                return string.Concat("  <", Show(pair.Item1), " ==> ", Show(pair.Item2), ">");
            }

            /// <summary>
            /// `IFormattable` values are printed with the invariant culture, so 1.5 prints as "1.5"
            /// on every machine and never as "1,5". A null item prints as an empty string.
            /// </summary>
            private static string Show(object value)
            {
                if (value is IFormattable formattable)
                {
                    return formattable.ToString(null, CultureInfo.InvariantCulture) ?? "";
                }
                return value?.ToString() ?? "";
            }

            internal static readonly ArrowPairFormatter<TFirst, TSecond> Instance = new ArrowPairFormatter<TFirst, TSecond>();
        }

        /// <summary>
        /// Renders a pair as "first : second". For example, (q, 2) becomes "q : 2". Items are
        /// printed by the same rules as the arrow formatter.
        /// </summary>
        internal sealed class ColonPairFormatter<TFirst, TSecond> : FSharpFunc<Tuple<TFirst, TSecond>, string>
        {
            internal ColonPairFormatter()
            {
            }

            public override string Invoke(Tuple<TFirst, TSecond> pair)
            {
                return string.Concat(Show(pair.Item1), " : ", Show(pair.Item2));
            }

            private static string Show(object value)
            {
                if (value is IFormattable formattable)
                {
                    return formattable.ToString(null, CultureInfo.InvariantCulture) ?? "";
                }
                return value?.ToString() ?? "";
            }

            internal static readonly ColonPairFormatter<TFirst, TSecond> Instance = new ColonPairFormatter<TFirst, TSecond>();
        }

        internal sealed partial class TransferFormatter<T> : FSharpFunc<Tuple<T, Transfer>, string>
        {
            internal TransferFormatter()
            {
            }

            internal static readonly TransferFormatter<T> Instance = new TransferFormatter<T>();
        }

        /// <summary>
        /// Last link of the currying chain. It passes the final string straight to the wrapped
        /// action and returns its `Unit`.
        /// </summary>
        internal sealed class ApplyStringAction : FSharpFunc<string, Unit>
        {
            public FSharpFunc<string, Unit> Action;

            internal ApplyStringAction(FSharpFunc<string, Unit> action)
            {
                Action = action;
            }

            public override Unit Invoke(string text)
            {
                return Action.Invoke(text);
            }
        }

        /// <summary>
        /// Takes one string argument and wraps the partially applied result in `ApplyStringAction`,
        /// which waits for the last string.
        /// </summary>
        internal sealed class CurriedStringAction : FSharpFunc<string, FSharpFunc<string, Unit>>
        {
            public FSharpFunc<string, FSharpFunc<string, Unit>> Action;

            internal CurriedStringAction(FSharpFunc<string, FSharpFunc<string, Unit>> action)
            {
                Action = action;
            }

            public override FSharpFunc<string, Unit> Invoke(string text)
            {
                return new ApplyStringAction(Action.Invoke(text));
            }
        }

        /// <summary>
        /// Applies one int and hands back a wrapper that still expects two strings.
        /// </summary>
        internal sealed class CurriedIntAction : FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>>
        {
            public FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>> Action;

            internal CurriedIntAction(FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>> action)
            {
                Action = action;
            }

            public override FSharpFunc<string, FSharpFunc<string, Unit>> Invoke(int value)
            {
                return new CurriedStringAction(Action.Invoke(value));
            }
        }

        /// <summary>
        /// Applies one int and hands back a wrapper that expects an int and then two strings.
        /// </summary>
        internal sealed class CurriedIntIntAction : FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>>>
        {
            public FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>>> Action;

            internal CurriedIntIntAction(FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>>> action)
            {
                Action = action;
            }

            public override FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>> Invoke(int value)
            {
                return new CurriedIntAction(Action.Invoke(value));
            }
        }

        /// <summary>
        /// Applies one string and hands back a wrapper that expects int, int, string, string.
        /// </summary>
        internal sealed class CurriedStringIntIntAction : FSharpFunc<string, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>>>>
        {
            public FSharpFunc<string, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>>>> Action;

            internal CurriedStringIntIntAction(FSharpFunc<string, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>>>> action)
            {
                Action = action;
            }

            public override FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>>> Invoke(string text)
            {
                return new CurriedIntIntAction(Action.Invoke(text));
            }
        }

        /// <summary>
        /// Outermost wrapper of the chain. Supplying an int, string, int, int, string and string in
        /// that order reaches `Unit`. Each step calls the wrapped function with exactly one
        /// argument and wraps the result in the next smaller wrapper. The underlying action
        /// therefore sees the arguments in the same order and only runs when the last string
        /// arrives.
        /// </summary>
        internal sealed class CurriedIntStringIntIntAction : FSharpFunc<int, FSharpFunc<string, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>>>>>
        {
            public FSharpFunc<int, FSharpFunc<string, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>>>>> Action;

            internal CurriedIntStringIntIntAction(FSharpFunc<int, FSharpFunc<string, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>>>>> action)
            {
                Action = action;
            }

            public override FSharpFunc<string, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>>>> Invoke(int value)
            {
                return new CurriedStringIntIntAction(Action.Invoke(value));
            }
        }

        internal sealed partial class EfsmDotWriter : OptimizedClosures.FSharpFunc<int, NodeOfEFSM, Unit>
        {
            /// <summary>
            /// Holds the output writer and flags captured at construction. One instance serves
            /// every call made with the same settings, and each call supplies a node index together
            /// with its node.
            /// </summary>
            public TextWriter ostr;
            public bool writeStmt;
            public bool writeGAs;
            public bool writeTransfers;
            public string nodeStyle;
            public string edgeStyle;

            internal EfsmDotWriter(TextWriter ostr, bool writeStmt, bool writeGAs, bool writeTransfers, string nodeStyle, string edgeStyle)
            {
                this.ostr = ostr;
                this.writeStmt = writeStmt;
                this.writeGAs = writeGAs;
                this.writeTransfers = writeTransfers;
                this.nodeStyle = nodeStyle;
                this.edgeStyle = edgeStyle;
            }
        }

        /// <summary>
        /// Accepts an edge whose target node lies in component `SccIndex`. It ignores the edge's
        /// first item, so it works for any guard type.
        /// </summary>
        internal sealed class SccMemberPredicate<T> : FSharpFunc<Tuple<T, int>, bool>
        {
            public NodeOfEFSM[] efsm;
            public int SccIndex;

            internal SccMemberPredicate(NodeOfEFSM[] efsm, int sccIndex)
            {
                this.efsm = efsm;
                SccIndex = sccIndex;
            }

            public override bool Invoke(Tuple<T, int> edge)
            {
                // Looks up the target node's component. For example, if `efsm[4].sccIndexValue` is
                // 2, the edge (g, 4) passes when `SccIndex` is 2 and fails otherwise.
                return efsm[edge.Item2].sccIndexValue == SccIndex;
            }
        }

        internal sealed class HasOutgoingEdgePredicate : FSharpFunc<int, bool>
        {
            public NodeOfEFSM[] efsm;

            internal HasOutgoingEdgePredicate(NodeOfEFSM[] efsm)
            {
                this.efsm = efsm;
            }

            /// <summary>
            /// True when node s has at least one edge in its rsdStmtSet that passes LeavesScc for the
            /// node's own component.
            /// </summary>
            public override bool Invoke(int s)
            {
                NodeOfEFSM node = efsm[s];
                int scc = node.sccIndexValue;
                // A fresh `LeavesScc` filter is built for the node's own component on every call.
                // A node with an empty `rsdStmtSet` therefore yields false.
                FSharpSet<Edge> edges = SetModule.Filter<Edge>(LeavesScc<BoolExpr>(efsm, scc), node.rsdStmtSet);
                return !edges.IsEmpty;
            }
        }

        /// <summary>
        /// Accepts an edge whose target lies outside component `sccSource`. For the same component
        /// this is the exact complement of `SccMemberPredicate`.
        /// </summary>
        internal sealed class OutsideSccPredicate<T> : FSharpFunc<Tuple<T, int>, bool>
        {
            public NodeOfEFSM[] efsm;
            public int sccSource;

            internal OutsideSccPredicate(NodeOfEFSM[] efsm, int sccSource)
            {
                this.efsm = efsm;
                this.sccSource = sccSource;
            }

            public override bool Invoke(Tuple<T, int> edge)
            {
                return sccSource != efsm[edge.Item2].sccIndexValue;
            }
        }

        internal sealed class SingleEdgePathBuilder : FSharpFunc<Edge, PathToNode>
        {
            internal SingleEdgePathBuilder()
            {
            }

            /// <summary>
            /// Turns an edge into a path containing just that edge, ending at its target. For
            /// example, (g, 5) becomes ([(g, 5)], 5).
            /// </summary>
            public override PathToNode Invoke(Edge edge)
            {
                BoolExpr guard = edge.Item1;
                int target = edge.Item2;
                return new PathToNode(EdgePath.Cons(new Edge(guard, target), EdgePath.Empty), target);
            }

            internal static readonly SingleEdgePathBuilder Instance = new SingleEdgePathBuilder();
        }

        internal sealed class EdgePathsMapper<T> : OptimizedClosures.FSharpFunc<T, NodeOfEFSM, FSharpSet<PathToNode>>
        {
            public NodeOfEFSM[] efsm;

            internal EdgePathsMapper(NodeOfEFSM[] efsm)
            {
                this.efsm = efsm;
            }

            /// <summary>
            /// The state argument is ignored; only the node's edges accepted by StaysInScc for its own
            /// component become one-edge paths.
            /// </summary>
            public override FSharpSet<PathToNode> Invoke(T state, NodeOfEFSM n)
            {
                int scc = n.sccIndexValue;
                // The edges are filtered first and then mapped. Because the result is a set, edges
                // that produce equal paths collapse into one entry.
                return SetModule.Map<Edge, PathToNode>(SingleEdgePathBuilder.Instance, SetModule.Filter<Edge>(StaysInScc<BoolExpr>(efsm, scc), n.rsdStmtSet));
            }
        }

        /// <summary>
        /// Lazily combines two path sets around `TargetNode`. For each pivot path in `paths_k`, it
        /// walks every path in `paths_s`. An inner path ending at `TargetNode` is extended by the
        /// pivot path and relabelled with the pivot's end node; any other inner path is yielded
        /// unchanged. Example: with `TargetNode` 3, `paths_k` {([e1], 7)} and `paths_s` {([e2], 3),
        /// ([e3], 5)}, it yields ([e2; e1], 7) and ([e3], 5). An empty `paths_k` yields nothing,
        /// and unchanged paths repeat once per pivot.
        /// </summary>
        internal sealed class PathConcatenationSequence : GeneratedSequenceBase<PathToNode>
        {
            /// <summary>
            /// The node whose incoming inner paths get the pivot path appended.
            /// </summary>
            public int TargetNode;
            public FSharpSet<PathToNode> paths_k;
            public FSharpSet<PathToNode> paths_s;
            public int PivotNode;
            /// <summary>
            /// Pivot end node and pivot path taken from the current outer item. They are reset to 0
            /// and null whenever the inner walk ends.
            /// </summary>
            public EdgePath PivotPath;
            public IEnumerator<PathToNode> outerPaths;
            public IEnumerator<PathToNode> innerPaths;
            /// <summary>
            /// State codes: 0 means not started. 1 means the outer enumerator is open with no inner
            /// one. 2 means an inner walk has just begun. 3 and 4 mean the last item was a joined
            /// path or an unchanged path. 5 means finished.
            /// </summary>
            public int State;
            public PathToNode current;

            public PathConcatenationSequence(int targetNode, FSharpSet<PathToNode> paths_k, FSharpSet<PathToNode> paths_s, int pivotNode, EdgePath pivotPath, IEnumerator<PathToNode> outerPaths, IEnumerator<PathToNode> innerPaths, int state, PathToNode current)
            {
                TargetNode = targetNode;
                this.paths_k = paths_k;
                this.paths_s = paths_s;
                PivotNode = pivotNode;
                PivotPath = pivotPath;
                this.outerPaths = outerPaths;
                this.innerPaths = innerPaths;
                State = state;
                this.current = current;
            }

            /// <summary>
            /// Returns 1 after storing the next item in `current`, and 0 once the sequence has
            /// ended. `next` is never assigned.
            /// </summary>
            public override int GenerateNext(ref IEnumerable<PathToNode> next)
            {
                switch (State)
                {
                    // A finished sequence keeps returning 0 on every later call.
                    case 5:
                        current = null;
                        return 0;
                    case 1:
                        return Finish();
                    case 2:
                        EndInnerPaths();
                        break;
                    // After yielding an item, execution resumes the inner walk right where it
                    // stopped.
                    case 3:
                    case 4:
                        break;
                    // State 0 is the first call, so the outer enumerator over `paths_k` is opened
                    // here.
                    default:
                        outerPaths = ((IEnumerable<PathToNode>)paths_k).GetEnumerator();
                        State = 1;
                        break;
                }

                while (true)
                {
                    if (State != 1)
                    {
                        if (innerPaths.MoveNext())
                        {
                            PathToNode entry = innerPaths.Current;
                            int target = entry.Item2;
                            EdgePath path = entry.Item1;
                            // The inner path comes first and the pivot path follows it, so the
                            // joined path starts with the inner edges.
                            if (target == TargetNode)
                            {
                                State = 3;
                                current = new PathToNode(Operators.op_Append<Edge>(path, PivotPath), PivotNode);
                                return 1;
                            }
                            State = 4;
                            current = new PathToNode(path, target);
                            return 1;
                        }
                        // When the inner enumerator is exhausted, it is disposed and the state
                        // returns to 1, so the next outer item is taken.
                        EndInnerPaths();
                    }

                    // Once the outer paths run out, the outer enumerator is disposed and the
                    // sequence ends.
                    if (!outerPaths.MoveNext())
                    {
                        return Finish();
                    }

                    PathToNode pivot = outerPaths.Current;
                    PivotNode = pivot.Item2;
                    PivotPath = pivot.Item1;
                    // A new enumerator over `paths_s` is opened for each pivot, which is why
                    // `paths_s` is walked once in full per outer item.
                    innerPaths = ((IEnumerable<PathToNode>)paths_s).GetEnumerator();
                    State = 2;
                }
            }

            /// <summary>
            /// Disposes the inner enumerator and clears the pivot. This lets the loop advance the
            /// outer enumerator without touching stale pivot data.
            /// </summary>
            private void EndInnerPaths()
            {
                State = 1;
                innerPaths?.Dispose();
                innerPaths = null;
                PivotPath = null;
                PivotNode = 0;
            }

            /// <summary>
            /// Sets state 5 before disposing, so a later call to `GenerateNext` or `Close` sees the
            /// sequence as finished.
            /// </summary>
            private int Finish()
            {
                State = 5;
                outerPaths?.Dispose();
                outerPaths = null;
                current = null;
                return 0;
            }

            /// <summary>
            /// Disposes the inner enumerator, then the outer one, according to the current state,
            /// looping until state 5. Each state is updated before its `Dispose` call. As a result,
            /// a throwing inner dispose still lets the outer one be disposed on the next pass.
            /// </summary>
            public override void Close()
            {
                Exception error = null;
                while (State != 5)
                {
                    try
                    {
                        if (State == 2 || State == 3 || State == 4)
                        {
                            State = 1;
                            innerPaths?.Dispose();
                        }
                        if (State == 1)
                        {
                            State = 5;
                            outerPaths?.Dispose();
                        }
                        State = 5;
                        current = null;
                    }
                    catch (Exception e)
                    {
                        error = e;
                    }
                }
                // After both disposals have been attempted, the last captured exception is
                // rethrown.
                if (error != null)
                {
                    throw error;
                }
            }

            /// <summary>
            /// True only while enumerators may be open, that is, after the first call and before
            /// the end.
            /// </summary>
            public override bool CheckClose => State != 0 && State != 5;

            public override PathToNode LastGenerated => current;

            /// <summary>
            /// Each enumeration gets a new instance in state 0 over the same inputs. Separate
            /// enumerations therefore never share enumerators or progress.
            /// </summary>
            public override IEnumerator<PathToNode> GetFreshEnumerator()
            {
                return new PathConcatenationSequence(TargetNode, paths_k, paths_s, 0, null, null, null, 0, null);
            }
        }
    }
}
