using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using System.IO;
using Cyvenia.Core;
using static Cyvenia.Core.Expressions;
using static Cyvenia.Core.Specifications;

namespace Cyvenia.Analysis
{
    public static partial class Automata
    {
        internal sealed partial class TransRelEnumerationClosure<input, state>
        {
            /// <summary>
            /// Multiplies each relation of trSet1 with each of trSet2 (through operTable), records
            /// the input words of each product, and collects the products not seen before.
            /// </summary>
            public override Unit Invoke(IEnumerable<FSharpSet<Tuple<state, state>>> trSet2)
            {
                foreach (FSharpSet<Tuple<state, state>> tr1 in trSet1)
                {
                    foreach (FSharpSet<Tuple<state, state>> tr2 in trSet2)
                    {
                        Tuple<FSharpSet<Tuple<state, state>>, FSharpSet<Tuple<state, state>>> key = new Tuple<FSharpSet<Tuple<state, state>>, FSharpSet<Tuple<state, state>>>(tr1, tr2);
                        FSharpOption<FSharpSet<Tuple<state, state>>> known = operTable.contents.TryFind(key);
                        FSharpSet<Tuple<state, state>> product = known != null ? known.Value : FSharpFunc<FSharpSet<Tuple<state, state>>, FSharpSet<Tuple<state, state>>>.InvokeFast(TransRelMultiplier<state>.Instance, tr1, tr2);
                        operTable.contents = operTable.contents.Add(key, product);
                        FSharpSet<FSharpList<input>> words1 = assocTable.contents.TryFind(tr1)?.Value ?? SetModule.Empty<FSharpList<input>>();
                        FSharpSet<FSharpList<input>> words2 = assocTable.contents.TryFind(tr2)?.Value ?? SetModule.Empty<FSharpList<input>>();
                        FSharpSet<FSharpList<input>> words = assocTable.contents.TryFind(product)?.Value ?? SetModule.Empty<FSharpList<input>>();
                        foreach (FSharpList<input> w1 in words1)
                            foreach (FSharpList<input> w2 in words2)
                                words = words.Add(ListModule.Append(w1, w2));
                        assocTable.contents = assocTable.contents.Add(product, words);
                        if (!allTransRels.contents.Contains(product))
                        {
                            allTransRels.contents = allTransRels.contents.Add(product);
                            newTransRels.contents = newTransRels.contents.Add(product);
                        }
                    }
                }
                return null;
            }
        }

        internal sealed partial class BddTransRelUpdater
        {
            /// <summary>
            /// Composes each relation of trSet1 with each of trSet2 over the middle variables and
            /// collects the products not seen before.
            /// </summary>
            public override Unit Invoke(IEnumerable<int> trSet2)
            {
                foreach (int tr1 in trSet1)
                {
                    foreach (int tr2 in trSet2)
                    {
                        Tuple<int, int> key = new Tuple<int, int>(tr1, tr2);
                        FSharpOption<int> known = operTable.contents.TryFind(key);
                        int product = known != null ? known.Value : BDD.ExistsAnd(midStVarBdd, BDD.Relabel(nxt2mid.contents, tr1), BDD.Relabel(now2mid.contents, tr2));
                        operTable.contents = operTable.contents.Add(key, product);
                        if (!allTransRels.contents.Contains(product))
                        {
                            allTransRels.contents = allTransRels.contents.Add(product);
                            newTransRels.contents = newTransRels.contents.Add(product);
                        }
                    }
                }
                return null;
            }
        }

        internal sealed partial class EmptyIntToTextFunction
        {
            public override string Invoke(int i) => "";
        }

        internal sealed partial class GuardMapList
        {
            /// <summary>The label of state i: its assignment.</summary>
            public override string Invoke(int i) => StateLabel(stateE[i]);
        }

        internal sealed partial class IdxSetBddFilter
        {
            /// <summary>
            /// The minterms over idxSet of a path: the literals of the path, each variable of
            /// idxSet that the path leaves open taken both ways; variables outside idxSet dropped.
            /// </summary>
            public override FSharpSet<FSharpSet<BoolExpr>> Invoke(FSharpMap<int, bool> path)
            {
                FSharpSet<FSharpSet<BoolExpr>> minterms = SetModule.Singleton(SetModule.Empty<BoolExpr>());
                foreach (int i in idxSet)
                {
                    BoolExpr x = BDD.Index2BoolExpr[i];
                    FSharpOption<bool> v = path.TryFind(i);
                    FSharpSet<FSharpSet<BoolExpr>> next = SetModule.Empty<FSharpSet<BoolExpr>>();
                    foreach (FSharpSet<BoolExpr> m in minterms)
                    {
                        if (v == null || v.Value) next = next.Add(m.Add(x));
                        if (v == null || !v.Value) next = next.Add(m.Add(BoolExpr.NewBoolNeg(x)));
                    }
                    minterms = next;
                }
                return minterms;
            }
        }

        internal sealed partial class GoodBddMatcher
        {
            /// <summary>e where it lies within the good states, false elsewhere.</summary>
            public override BoolExpr Invoke(BoolExpr e) => BDD.CheckImplies(BDD.BoolExpr2Bdd(e), goodBdd) ? e : BoolExpr.NewBoolConst(false);
        }

        internal sealed partial class CubeBddPredicate
        {
            /// <summary>True for a state set that meets the cube.</summary>
            public override bool Invoke(int bddAdr) => BDD.Apply(BDD.BinBoolOps.CONJ, cubeBdd, bddAdr) != 0;
        }

        internal sealed partial class StringActionUnitForwarder
        {
            internal StringActionUnitForwarder(FSharpFunc<string, Unit> inner)
            {
                InnerFunction = inner;
            }

            public override Unit Invoke(string s) => InnerFunction.Invoke(s);
        }

        internal sealed partial class StringUnitCurriedK
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>> Inner;

            internal StringUnitCurriedK(FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>> inner)
            {
                Inner = inner;
            }
        }

        /// <summary>Applies a curried printer of a state number, a label and extra attributes.</summary>
        [Serializable]
        internal sealed class DotStatePrinter : OptimizedClosures.FSharpFunc<int, string, string, Unit>
        {
            public FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>> printer;

            internal DotStatePrinter(FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>> printer) { this.printer = printer; }

            public override Unit Invoke(int idx, string label, string attrs) => printer.Invoke(idx).Invoke(label).Invoke(attrs);
        }

        [Serializable]
        internal sealed class NodeStyleWriter : OptimizedClosures.FSharpFunc<string, string, Unit>
        {
            public FSharpFunc<string, FSharpFunc<string, Unit>> printer;

            internal NodeStyleWriter(FSharpFunc<string, FSharpFunc<string, Unit>> printer) { this.printer = printer; }

            public override Unit Invoke(string shape, string font) => printer.Invoke(shape).Invoke(font);
        }

        [Serializable]
        internal sealed class EdgeWriter : OptimizedClosures.FSharpFunc<int, int, Unit>
        {
            public FSharpFunc<int, FSharpFunc<int, Unit>> printer;

            internal EdgeWriter(FSharpFunc<int, FSharpFunc<int, Unit>> printer) { this.printer = printer; }

            public override Unit Invoke(int source, int target) => printer.Invoke(source).Invoke(target);
        }

        [Serializable]
        internal sealed class CycleBackEdgeWriter : OptimizedClosures.FSharpFunc<int, int, Unit>
        {
            public FSharpFunc<int, FSharpFunc<int, Unit>> printer;

            internal CycleBackEdgeWriter(FSharpFunc<int, FSharpFunc<int, Unit>> printer) { this.printer = printer; }

            public override Unit Invoke(int source, int target) => printer.Invoke(source).Invoke(target);
        }

        /// <summary>Composes tr1 with a second relation: the pairs (x, z) with (x, y) in tr1 and (y, z) in it.</summary>
        [Serializable]
        internal sealed class TransRelComposer<a, b, c> : FSharpFunc<IEnumerable<Tuple<b, c>>, FSharpSet<Tuple<a, c>>>
        {
            public IEnumerable<Tuple<a, b>> tr1;

            internal TransRelComposer(IEnumerable<Tuple<a, b>> tr1) { this.tr1 = tr1; }

            public override FSharpSet<Tuple<a, c>> Invoke(IEnumerable<Tuple<b, c>> tr2)
            {
                return SetModule.OfSeq(from p in tr1 from q in tr2 where LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(p.Item2, q.Item1) select new Tuple<a, c>(p.Item1, q.Item2));
            }
        }

        /// <summary>
        /// The states with a successor in phi: ∃ inputs, next. trRel ∧ phi[now := next]
        /// (inoutVarBdd and nxtAtomsBdd are the cubes of the quantified variables).
        /// </summary>
        internal static int ComputePreImage(int inoutVarBdd, int nxtAtomsBdd, int trRel, FSharpRef<FSharpMap<int, int>> now2nxt, int phi)
        {
            return BDD.Exists(inoutVarBdd, BDD.ExistsAnd(nxtAtomsBdd, trRel, BDD.Relabel(now2nxt.contents, phi)));
        }

        /// <summary>The numBits lowest bits of idx, the least significant first.</summary>
        internal static FSharpList<bool> IntToBits(int numBits, int idx)
        {
            return ListModule.OfSeq(Enumerable.Range(0, numBits).Select(i => ((idx >> i) & 1) == 1));
        }

        /// <summary>The state variables of a symbolic automaton, in the order of their name indices.</summary>
        internal static BoolExpr[] StateVarsOf(AutomatonSymb auto)
        {
            return auto.atomsVars.Select(i => BoolExpr.NewBoolVar(Names.QName.NewBasicName(i))).ToArray();
        }

        /// <summary>
        /// BDDs of a symbolic automaton: the cubes of its inputs, current and next state
        /// variables, the renamings between current and next, its transition relation, initial
        /// states (inputs quantified) and accepting states.
        /// </summary>
        internal sealed class AutoBdds
        {
            internal BoolExpr[] stateVars;
            internal int inputCube, nowCube, nxtCube, trans, init, accept;
            internal FSharpMap<int, int> now2nxt, nxt2now;

            internal AutoBdds(AutomatonSymb auto)
            {
                trans = BDD.BoolExpr2Bdd(auto.sysConstrs);
                // an input read under next belongs to the next step: it is renamed like a state variable
                FSharpSet<int> support = BDD.Support(trans);
                stateVars = StateVarsOf(auto).Concat(auto.complVars.Where(v => support.Contains(BDD.MemoBdd[BDD.BoolExpr2Bdd(BoolExpr.NewBoolNext(v))].varIndex))).ToArray();
                now2nxt = MapModule.Empty<int, int>();
                nxt2now = MapModule.Empty<int, int>();
                nowCube = 1;
                nxtCube = 1;
                foreach (BoolExpr v in stateVars)
                {
                    int now = BDD.BoolExpr2Bdd(v);
                    int nxt = BDD.BoolExpr2Bdd(BoolExpr.NewBoolNext(v));
                    nowCube = BDD.Apply(BDD.BinBoolOps.CONJ, nowCube, now);
                    nxtCube = BDD.Apply(BDD.BinBoolOps.CONJ, nxtCube, nxt);
                    now2nxt = now2nxt.Add(BDD.MemoBdd[now].varIndex, BDD.MemoBdd[nxt].varIndex);
                    nxt2now = nxt2now.Add(BDD.MemoBdd[nxt].varIndex, BDD.MemoBdd[now].varIndex);
                }
                inputCube = BDD.MkListConj(ListModule.OfSeq(auto.complVars.Where(v => !stateVars.Contains(v)).Select(BDD.BoolExpr2Bdd)));
                init = BDD.Exists(inputCube, BDD.BoolExpr2Bdd(auto.envConstrs));
                accept = BDD.Exists(inputCube, BDD.BoolExpr2Bdd(auto.sysOrNxt));
            }

            internal int Pre(int phi) => ComputePreImage(inputCube, nxtCube, trans, new FSharpRef<FSharpMap<int, int>>(now2nxt), phi);

            internal int Post(int phi) => BDD.Relabel(nxt2now, BDD.Exists(inputCube, BDD.ExistsAnd(nowCube, trans, phi)));

            internal int Reachable(int start)
            {
                int r = start;
                while (true)
                {
                    int next = BDD.Apply(BDD.BinBoolOps.DISJ, r, Post(r));
                    if (next == r) return r;
                    r = next;
                }
            }

            /// <summary>The states with an infinite path (greatest fixpoint of Z = Pre(Z)).</summary>
            internal int Live()
            {
                int z = 1;
                while (true)
                {
                    int next = Pre(z);
                    if (next == z) return z;
                    z = next;
                }
            }

            internal FSharpSet<int> StateIndices => SetModule.OfSeq(stateVars.Select(v => BDD.MemoBdd[BDD.BoolExpr2Bdd(v)].varIndex));

            /// <summary>A minterm (literal set) over the state variables as a map.</summary>
            internal FSharpMap<BoolExpr, bool> StateOf(FSharpSet<BoolExpr> minterm)
            {
                return MapModule.OfSeq(stateVars.Select(v => new Tuple<BoolExpr, bool>(v, minterm.Contains(v))));
            }

            internal int BddOf(FSharpMap<BoolExpr, bool> state)
            {
                return BDD.MkListConj(ListModule.OfSeq(state.Select(kv => BDD.BoolExpr2Bdd(kv.Value ? kv.Key : BoolExpr.NewBoolNeg(kv.Key)))));
            }

            internal static FSharpSet<BoolExpr> TrueVars(FSharpMap<BoolExpr, bool> state) => SetModule.OfSeq(state.Where(kv => kv.Value).Select(kv => kv.Key));

            /// <summary>The input condition of the transitions from s to t (with the inputs s holds).</summary>
            internal BoolExpr Guard(AutomatonSymb auto, FSharpMap<BoolExpr, bool> s, FSharpMap<BoolExpr, bool> t)
            {
                BoolExpr inputs = MkListConj(ListModule.OfSeq(s.Where(kv => auto.complVars.Contains(kv.Key)).Select(kv => kv.Value ? kv.Key : MkBoolNeg(kv.Key))));
                return MkBoolConj(inputs, SubstituteStateVars(SetModule.OfSeq(stateVars), TrueVars(s), TrueVars(t), auto.sysConstrs));
            }

            /// <summary>e with the state variables set as in s: a condition on the inputs.</summary>
            internal BoolExpr At(BoolExpr e, FSharpMap<BoolExpr, bool> s)
            {
                return SubstituteStateVars(SetModule.OfSeq(stateVars), TrueVars(s), SetModule.Empty<BoolExpr>(), e);
            }

            internal bool Holds(BoolExpr e, FSharpMap<BoolExpr, bool> s)
            {
                return BDD.BoolExpr2Bdd(At(e, s)) != 0;
            }
        }

        /// <summary>
        /// The state variable indices, the reachable states and the states with an infinite path
        /// of a symbolic automaton (as BDDs).
        /// </summary>
        public static Tuple<FSharpSet<int>, int, int> ComputeSpecialStatesAutoSymb(AutomatonSymb auto)
        {
            AutoBdds b = new AutoBdds(auto);
            return new Tuple<FSharpSet<int>, int, int>(b.StateIndices, b.Reachable(b.init), b.Live());
        }

        /// <summary>
        /// Enumerates the states reachable from start (all states if start is None) with their
        /// transitions guarded by input conditions; states are numbered in the order found.
        /// </summary>
        internal static Tuple<FSharpList<FSharpMap<BoolExpr, bool>>, AutomatonSemi<int>> AutoSymb2AutoSemiFrom(bool onlyReachable, FSharpOption<FSharpSet<FSharpSet<BoolExpr>>> start, AutomatonSymb auto)
        {
            AutoBdds b = new AutoBdds(auto);
            List<FSharpMap<BoolExpr, bool>> states = new List<FSharpMap<BoolExpr, bool>>();
            Dictionary<FSharpMap<BoolExpr, bool>, int> index = new Dictionary<FSharpMap<BoolExpr, bool>, int>();
            Func<FSharpMap<BoolExpr, bool>, int> add = st =>
            {
                if (!index.TryGetValue(st, out int k))
                {
                    k = states.Count;
                    index[st] = k;
                    states.Add(st);
                }
                return k;
            };
            IEnumerable<FSharpSet<BoolExpr>> first = start != null ? start.Value
                : onlyReachable ? MintermsOfBdd(b.StateIndices, b.init)
                : MintermsOfBdd(b.StateIndices, 1);
            foreach (FSharpSet<BoolExpr> m in first)
            {
                add(b.StateOf(m));
            }
            FSharpSet<Tuple<int, BoolExpr, int>> trans = SetModule.Empty<Tuple<int, BoolExpr, int>>();
            for (int k = 0; k < states.Count; k++)
            {
                FSharpMap<BoolExpr, bool> s = states[k];
                int post = b.Post(b.BddOf(s));
                foreach (FSharpSet<BoolExpr> m in MintermsOfBdd(b.StateIndices, post))
                {
                    FSharpMap<BoolExpr, bool> t = b.StateOf(m);
                    BoolExpr guard = b.Guard(auto, s, t);
                    if (BDD.BoolExpr2Bdd(guard) != 0)
                    {
                        trans = trans.Add(new Tuple<int, BoolExpr, int>(k, guard, add(t)));
                    }
                }
            }
            FSharpSet<int> all = SetModule.OfSeq(Enumerable.Range(0, states.Count));
            FSharpSet<int> init = SetModule.Filter(FuncConvert.FromFunc<int, bool>(k => b.Holds(auto.envConstrs, states[k])), all);
            FSharpSet<int> accept = SetModule.Filter(FuncConvert.FromFunc<int, bool>(k => b.Holds(auto.sysOrNxt, states[k])), all);
            FSharpSet<FSharpSet<int>> gf = SetModule.OfSeq(auto.Gconjs.Select(g => SetModule.Filter(FuncConvert.FromFunc<int, bool>(k => b.Holds(g, states[k])), all)));
            AutomatonSemi<int> semi = new AutomatonSemi<int>(auto.complVars, auto.now2nextMap, all, init, trans, gf, accept, auto.acceptanceType);
            return new Tuple<FSharpList<FSharpMap<BoolExpr, bool>>, AutomatonSemi<int>>(ListModule.OfSeq(states), semi);
        }

        /// <summary>
        /// The semi-symbolic form of a symbolic automaton: numbered states (all of them, or with
        /// onlyReachable those reachable from the initial states), each with its assignment of
        /// the state variables (the list), and transitions guarded by input conditions.
        /// </summary>
        public static Tuple<FSharpList<FSharpMap<BoolExpr, bool>>, AutomatonSemi<int>> AutoSymb2AutoSemi(bool onlyReachable, AutomatonSymb auto)
        {
            return AutoSymb2AutoSemiFrom(onlyReachable, null, auto);
        }

        /// <summary>Like AutoSymb2AutoSemi, with the states reachable from the given minterms.</summary>
        public static Tuple<FSharpList<FSharpMap<BoolExpr, bool>>, AutomatonSemi<int>> AutoSymb2AutoSemiWithReachableStates(bool onlyReachable, FSharpSet<FSharpSet<BoolExpr>> minterms, AutomatonSymb auto)
        {
            return AutoSymb2AutoSemiFrom(onlyReachable, FSharpOption<FSharpSet<FSharpSet<BoolExpr>>>.Some(minterms), auto);
        }

        internal static string DotEscape(string s) => s.Replace("\\", "\\\\").Replace("\"", "\\\"");

        /// <summary>
        /// Writes a semi-symbolic automaton as a dot graph: initial states with an entry arrow,
        /// accepting states with a double outline, edges labelled by their guards.
        /// </summary>
        public static void AutoSemi2Dot<state>(TextWriter ostr, FSharpFunc<state, string> stateStr, AutomatonSemi<state> auto)
        {
            ostr.Write("digraph G {\n  rankdir=LR;\n  node[shape=circle,fontname=Courier,fontsize=10];\n  edge[fontname=Courier,fontsize=10];\n");
            List<state> states = auto.states.ToList();
            for (int i = 0; i < states.Count; i++)
            {
                string attrs = auto.accept.Contains(states[i]) ? ",peripheries=2" : "";
                ostr.Write("  s{0} [label=\"{1}\"{2}];\n", i, DotEscape(stateStr.Invoke(states[i])), attrs);
                if (auto.init.Contains(states[i]))
                {
                    ostr.Write("  init{0} [shape=point,label=\"\"];\n  init{0} -> s{0};\n", i);
                }
            }
            foreach (Tuple<state, BoolExpr, state> t in auto.trans)
            {
                ostr.Write("  s{0} -> s{1} [label=\"{2}\"];\n", states.IndexOf(t.Item1), states.IndexOf(t.Item3), DotEscape(t.Item2.ToString()));
            }
            ostr.Write("}\n");
        }

        /// <summary>
        /// Writes an explicit automaton as a dot graph; edges are labelled by their input and
        /// output (edgeStr), and with grouped set those between the same states are joined.
        /// </summary>
        public static void AutoExpl2Dot<state, input, output>(bool grouped, TextWriter ostr, FSharpFunc<state, string> stateStr, FSharpFunc<Tuple<input, FSharpOption<output>>, string> edgeStr, AutomatonExpl<input, output, state> auto)
        {
            ostr.Write("digraph G {\n  rankdir=LR;\n  node[shape=circle,fontname=Courier,fontsize=10];\n  edge[fontname=Courier,fontsize=10];\n");
            List<state> states = auto.states.ToList();
            for (int i = 0; i < states.Count; i++)
            {
                string attrs = auto.accept.Contains(states[i]) ? ",peripheries=2" : "";
                ostr.Write("  s{0} [label=\"{1}\"{2}];\n", i, DotEscape(stateStr.Invoke(states[i])), attrs);
                if (auto.init.Contains(states[i]))
                {
                    ostr.Write("  init{0} [shape=point,label=\"\"];\n  init{0} -> s{0};\n", i);
                }
            }
            IEnumerable<Tuple<int, int, string>> edges = auto.trans.Select(t => new Tuple<int, int, string>(states.IndexOf(t.Item1), states.IndexOf(t.Item4), edgeStr.Invoke(new Tuple<input, FSharpOption<output>>(t.Item2, t.Item3))));
            if (grouped)
            {
                edges = edges.GroupBy(e => new Tuple<int, int>(e.Item1, e.Item2)).Select(g => new Tuple<int, int, string>(g.Key.Item1, g.Key.Item2, string.Join(",", g.Select(e => e.Item3))));
            }
            foreach (Tuple<int, int, string> e in edges)
            {
                ostr.Write("  s{0} -> s{1} [label=\"{2}\"];\n", e.Item1, e.Item2, DotEscape(e.Item3));
            }
            ostr.Write("}\n");
        }

        /// <summary>The literals of an assignment, e.g. "a !b".</summary>
        internal static string StateLabel(FSharpMap<BoolExpr, bool> cb)
        {
            return string.Join(" ", cb.Select(kv => (kv.Value ? "" : "!") + kv.Key.ToString()));
        }
    }
}
