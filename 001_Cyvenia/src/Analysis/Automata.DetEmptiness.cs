using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Cyvenia.Core;
using static Cyvenia.Core.Expressions;
using static Cyvenia.Core.Specifications;

namespace Cyvenia.Analysis
{
    public static partial class Automata
    {
        /// <summary>
        /// The reachable states of auto (over all its state variables) whose part over the
        /// variables of the minterms in e is one of them, in a fixed order.
        /// </summary>
        internal static List<FSharpMap<BoolExpr, bool>> DetStates(AutoBdds b, FSharpSet<FSharpSet<BoolExpr>> e)
        {
            int cover = 0;
            foreach (FSharpSet<BoolExpr> m in e)
            {
                cover = BDD.Apply(BDD.BinBoolOps.DISJ, cover, BDD.MkListConj(ListModule.OfSeq(m.Select(BDD.BoolExpr2Bdd))));
            }
            int states = BDD.Apply(BDD.BinBoolOps.CONJ, cover, b.Reachable(b.init));
            return MintermsOfBdd(b.StateIndices, states).Select(b.StateOf).ToList();
        }

        internal static BoolExpr DetVar(string prefix, int k)
        {
            return BoolExpr.NewBoolVar(Names.QName.NewBasicName(Names.InsertName(prefix + k.ToString(System.Globalization.CultureInfo.InvariantCulture))));
        }

        internal static int DetVarId(string prefix, int k)
        {
            return Names.InsertName(prefix + k.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// ∨_j (x_j ∧ guard(s_j, s_k) ∧ (first → start(s_j))): some predecessor in the set x moves
        /// to s_k, at the first step one whose start condition holds with the first input.
        /// </summary>
        internal static BoolExpr DetImage(AutoBdds b, AutomatonSymb auto, List<FSharpMap<BoolExpr, bool>> states, string prefix, int k, BoolExpr first)
        {
            List<BoolExpr> terms = new List<BoolExpr>();
            for (int j = 0; j < states.Count; j++)
            {
                BoolExpr guard = MkBoolConj(b.Guard(auto, states[j], states[k]), MkBoolImpl(first, b.At(auto.envConstrs, states[j])));
                if (BDD.BoolExpr2Bdd(guard) != 0)
                {
                    terms.Add(MkBoolConj(DetVar(prefix, j), guard));
                }
            }
            return MkListDisj(ListModule.OfSeq(terms));
        }

        /// <summary>
        /// Subset construction: one variable qDet&lt;k&gt; per state s_k of e, true when s_k is in the
        /// current subset; it starts as s_k is initial for some input and its next value is whether
        /// a state of the subset moves to s_k under the inputs, at the first step (while
        /// qDet&lt;n&gt;, n the number of states, is true) one initial with the first input.
        /// Accepting: the subset holds an accepting state.
        /// </summary>
        internal static DetAutomatonSymb DetSubsetSymb(string qDet, FSharpSet<FSharpSet<BoolExpr>> e, AutomatonSymb auto)
        {
            AutoBdds b = new AutoBdds(auto);
            List<FSharpMap<BoolExpr, bool>> states = DetStates(b, e);
            List<TransEqu> equs = new List<TransEqu> { new TransEqu(DetVarId(qDet, states.Count), true, BoolExpr.NewBoolConst(false)) };
            List<BoolExpr> accepting = new List<BoolExpr>();
            for (int k = 0; k < states.Count; k++)
            {
                equs.Add(new TransEqu(DetVarId(qDet, k), b.Holds(auto.envConstrs, states[k]), DetImage(b, auto, states, qDet, k, DetVar(qDet, states.Count))));
                if (b.Holds(auto.sysOrNxt, states[k]))
                {
                    accepting.Add(DetVar(qDet, k));
                }
            }
            return new DetAutomatonSymb(auto.complVars, auto.now2nextMap, SetModule.OfSeq(equs.Select(t => t.stateVar)), SetModule.OfSeq(equs), SetModule.Empty<OutputEqu>(), BoolExpr.NewBoolConst(true), auto.Gconjs, MkListDisj(ListModule.OfSeq(accepting)), auto.acceptanceType);
        }

        /// <summary>
        /// Breakpoint construction for FG acceptance: besides the subset variables qDet&lt;k&gt;,
        /// variables bDet&lt;k&gt; hold the runs that stayed in accepting states since the last
        /// breakpoint (the empty set); when it is empty, it restarts from the accepting states
        /// of the subset (the first step as in DetSubsetSymb). Accepting: eventually it is never
        /// empty again.
        /// </summary>
        internal static DetAutomatonSymb DetBreakpointSymb(string qDet, string bDet, FSharpSet<FSharpSet<BoolExpr>> e, AutomatonSymb auto)
        {
            AutoBdds b = new AutoBdds(auto);
            List<FSharpMap<BoolExpr, bool>> states = DetStates(b, e);
            List<TransEqu> equs = new List<TransEqu> { new TransEqu(DetVarId(qDet, states.Count), true, BoolExpr.NewBoolConst(false)) };
            BoolExpr first = DetVar(qDet, states.Count);
            BoolExpr breakpoint = MkBoolNeg(MkListDisj(ListModule.OfSeq(Enumerable.Range(0, states.Count).Select(k => DetVar(bDet, k)))));
            for (int k = 0; k < states.Count; k++)
            {
                bool init = b.Holds(auto.envConstrs, states[k]);
                bool acc = b.Holds(auto.sysOrNxt, states[k]);
                BoolExpr q = DetImage(b, auto, states, qDet, k, first);
                equs.Add(new TransEqu(DetVarId(qDet, k), init, q));
                BoolExpr bNext = acc ? MkBoolIte(breakpoint, q, DetImage(b, auto, states, bDet, k, first)) : BoolExpr.NewBoolConst(false);
                equs.Add(new TransEqu(DetVarId(bDet, k), init && acc, bNext));
            }
            BoolExpr condition = MkBoolNeg(breakpoint);
            return new DetAutomatonSymb(auto.complVars, auto.now2nextMap, SetModule.OfSeq(equs.Select(t => t.stateVar)), SetModule.OfSeq(equs), SetModule.Empty<OutputEqu>(), BoolExpr.NewBoolConst(true), auto.Gconjs, condition, AcceptanceType.FG);
        }

        /// <summary>The expression in the syntax of SMV models.</summary>
        internal static string BoolExpr2Smv(BoolExpr e)
        {
            switch (e)
            {
                case BoolExpr.BoolConst c: return c.Item ? "TRUE" : "FALSE";
                case BoolExpr.BoolNeg n: return "!" + BoolExpr2Smv(n.Item);
                case BoolExpr.BoolConj c: return "(" + BoolExpr2Smv(c.Item1) + " & " + BoolExpr2Smv(c.Item2) + ")";
                case BoolExpr.BoolDisj c: return "(" + BoolExpr2Smv(c.Item1) + " | " + BoolExpr2Smv(c.Item2) + ")";
                case BoolExpr.BoolImpl c: return "(" + BoolExpr2Smv(c.Item1) + " -> " + BoolExpr2Smv(c.Item2) + ")";
                case BoolExpr.BoolEqu c: return "(" + BoolExpr2Smv(c.Item1) + " <-> " + BoolExpr2Smv(c.Item2) + ")";
                case BoolExpr.BoolIte c: return "((" + BoolExpr2Smv(c.Item1) + " & " + BoolExpr2Smv(c.Item2) + ") | (!" + BoolExpr2Smv(c.Item1) + " & " + BoolExpr2Smv(c.Item3) + "))";
                case BoolExpr.BoolNext n: return "next(" + BoolExpr2Smv(n.Item) + ")";
                default: return e.ToString();
            }
        }

        /// <summary>
        /// Writes the automaton as an SMV model: its inputs and state variables, the initial and
        /// transition conditions, its GF constraints as fairness, and the negated acceptance
        /// condition as the LTL property, which holds iff the automaton accepts no word.
        /// </summary>
        internal static void WriteSmvModel(AutomatonSymb auto, TextWriter ostr)
        {
            ostr.Write("MODULE main\nVAR\n");
            foreach (BoolExpr v in auto.complVars.Concat(StateVarsOf(auto)).Distinct())
            {
                ostr.Write("  " + BoolExpr2Smv(v) + " : boolean;\n");
            }
            ostr.Write("INIT\n  " + BoolExpr2Smv(auto.envConstrs) + "\n");
            ostr.Write("TRANS\n  " + BoolExpr2Smv(auto.sysConstrs) + "\n");
            foreach (BoolExpr g in auto.Gconjs)
            {
                ostr.Write("FAIRNESS\n  " + BoolExpr2Smv(g) + "\n");
            }
            string acc = BoolExpr2Smv(auto.sysOrNxt);
            string[] ops = { "G", "F", "G F", "F G", "F" };
            ostr.Write("LTLSPEC\n  !(" + ops[auto.acceptanceType.Tag] + " " + acc + ")\n");
        }

        /// <summary>
        /// Searches an accepting run of the automaton over the assignments of its inputs and state
        /// variables reachable from its initial ones. Returns whether its language is empty, the
        /// numbers of reachable assignments and of steps between them, and otherwise an accepting
        /// run as a lasso: the path to the cycle and the cycle (for FIN a path and no cycle).
        /// </summary>
        public static Tuple<bool, int, int, FSharpOption<Tuple<FSharpList<FSharpMap<BoolExpr, bool>>, FSharpList<FSharpMap<BoolExpr, bool>>>>> CheckEmptiness(AutomatonSymb auto)
        {
            AutoBdds b = new AutoBdds(auto);
            BoolExpr[] vars = auto.complVars.Concat(b.stateVars).Distinct().ToArray();
            FSharpSet<int> varIdx = SetModule.OfSeq(vars.Select(v => BDD.MemoBdd[BDD.BoolExpr2Bdd(v)].varIndex));
            int nowCube = BDD.MkListConj(ListModule.OfSeq(vars.Select(BDD.BoolExpr2Bdd)));
            List<FSharpMap<BoolExpr, bool>> nodes = new List<FSharpMap<BoolExpr, bool>>();
            Dictionary<FSharpMap<BoolExpr, bool>, int> index = new Dictionary<FSharpMap<BoolExpr, bool>, int>();
            Func<FSharpSet<BoolExpr>, int> add = m =>
            {
                FSharpMap<BoolExpr, bool> node = MapModule.OfSeq(vars.Select(v => new Tuple<BoolExpr, bool>(v, m.Contains(v))));
                if (!index.TryGetValue(node, out int k)) { k = nodes.Count; index[node] = k; nodes.Add(node); }
                return k;
            };
            List<int> init = MintermsOfBdd(varIdx, BDD.BoolExpr2Bdd(auto.envConstrs)).Select(add).ToList();
            List<List<int>> succ = new List<List<int>>();
            int steps = 0;
            for (int k = 0; k < nodes.Count; k++)
            {
                int cube = BDD.MkListConj(ListModule.OfSeq(nodes[k].Select(kv => BDD.BoolExpr2Bdd(kv.Value ? kv.Key : BoolExpr.NewBoolNeg(kv.Key)))));
                int img = BDD.Relabel(b.nxt2now, BDD.ExistsAnd(nowCube, b.trans, cube));
                succ.Add(MintermsOfBdd(varIdx, img).Select(add).ToList());
                steps += succ[k].Count;
            }
            int tag = auto.acceptanceType.Tag;
            Func<int, BoolExpr, bool> holds = (k, e) => EvalBoolExpr(nodes[k], e);
            Func<int, bool> acc = k => holds(k, auto.sysOrNxt);
            // nodes of the search are (assignment, flag): for F the flag tells an accepting
            // assignment was passed; with G only accepting assignments are entered
            Func<int, bool> allowed = k => tag != AcceptanceType.Tags.G || acc(k);
            Func<Tuple<int, bool>, IEnumerable<Tuple<int, bool>>> next = x => succ[x.Item1].Where(allowed).Select(k => new Tuple<int, bool>(k, x.Item2 || tag == AcceptanceType.Tags.F && acc(k)));
            List<Tuple<int, bool>> starts = init.Where(allowed).Select(k => new Tuple<int, bool>(k, tag == AcceptanceType.Tags.F && acc(k))).ToList();
            Func<IEnumerable<Tuple<int, bool>>, Func<Tuple<int, bool>, bool>, Func<Tuple<int, bool>, bool>, List<Tuple<int, bool>>> path = (from, within, goal) =>
            {
                Dictionary<Tuple<int, bool>, Tuple<int, bool>> pred = new Dictionary<Tuple<int, bool>, Tuple<int, bool>>();
                HashSet<Tuple<int, bool>> seen = new HashSet<Tuple<int, bool>>(from);
                Queue<Tuple<int, bool>> queue = new Queue<Tuple<int, bool>>(seen);
                while (queue.Count > 0)
                {
                    Tuple<int, bool> x = queue.Dequeue();
                    if (goal(x))
                    {
                        List<Tuple<int, bool>> p = new List<Tuple<int, bool>> { x };
                        while (pred.ContainsKey(p[0])) p.Insert(0, pred[p[0]]);
                        return p;
                    }
                    foreach (Tuple<int, bool> y in next(x))
                    {
                        if (within(y) && seen.Add(y)) { pred[y] = x; queue.Enqueue(y); }
                    }
                }
                return null;
            };
            Func<Tuple<int, bool>, bool> any = x => true;
            List<Tuple<int, bool>> prefix = null, cycle = new List<Tuple<int, bool>>();
            if (tag == AcceptanceType.Tags.FIN)
            {
                prefix = path(starts, any, x => acc(x.Item1));
            }
            else
            {
                Func<Tuple<int, bool>, bool> inCycle = x => tag == AcceptanceType.Tags.FG ? acc(x.Item1) : tag == AcceptanceType.Tags.F ? x.Item2 : true;
                // the assignments each cycle must pass: one of each GF constraint, an accepting one for GF
                List<Func<Tuple<int, bool>, bool>> visits = auto.Gconjs.Select(g => (Func<Tuple<int, bool>, bool>)(x => holds(x.Item1, g))).ToList();
                if (tag == AcceptanceType.Tags.GF) visits.Add(x => acc(x.Item1));
                HashSet<Tuple<int, bool>> reach = new HashSet<Tuple<int, bool>>();
                path(starts, any, x => { reach.Add(x); return false; });
                // the walks keep to the nodes that lead back to x (its strongly connected
                // component), so that no dead end is taken for the nearest node of a condition
                Dictionary<Tuple<int, bool>, HashSet<Tuple<int, bool>>> ahead = new Dictionary<Tuple<int, bool>, HashSet<Tuple<int, bool>>>();
                Func<Tuple<int, bool>, Tuple<int, bool>, bool> leads = (y, x) =>
                {
                    if (!ahead.TryGetValue(y, out HashSet<Tuple<int, bool>> r)) { r = ahead[y] = new HashSet<Tuple<int, bool>>(); path(new[] { y }, inCycle, z => { r.Add(z); return false; }); }
                    return r.Contains(x);
                };
                foreach (Tuple<int, bool> x in reach.Where(inCycle).OrderBy(x => x.Item1))
                {
                    List<Tuple<int, bool>> c = new List<Tuple<int, bool>> { x };
                    Tuple<int, bool> at = x;
                    bool ok = true;
                    foreach (Func<Tuple<int, bool>, bool> v in visits)
                    {
                        List<Tuple<int, bool>> seg = path(new[] { at }, y => inCycle(y) && leads(y, x), v);
                        if (seg == null) { ok = false; break; }
                        c.AddRange(seg.Skip(1));
                        at = seg.Last();
                    }
                    if (ok)
                    {
                        // back to x with at least one step
                        List<Tuple<int, bool>> back = next(at).Where(inCycle).Select(y => path(new[] { y }, inCycle, z => z.Equals(x))).FirstOrDefault(r => r != null);
                        if (back == null) ok = false; else c.AddRange(back.Take(back.Count - 1));
                    }
                    if (ok)
                    {
                        prefix = path(starts, any, y => y.Equals(x));
                        prefix.RemoveAt(prefix.Count - 1);
                        cycle = c;
                        break;
                    }
                }
            }
            if (prefix == null)
            {
                return new Tuple<bool, int, int, FSharpOption<Tuple<FSharpList<FSharpMap<BoolExpr, bool>>, FSharpList<FSharpMap<BoolExpr, bool>>>>>(true, nodes.Count, steps, null);
            }
            Func<IEnumerable<Tuple<int, bool>>, FSharpList<FSharpMap<BoolExpr, bool>>> maps = xs => ListModule.OfSeq(xs.Select(x => nodes[x.Item1]));
            return new Tuple<bool, int, int, FSharpOption<Tuple<FSharpList<FSharpMap<BoolExpr, bool>>, FSharpList<FSharpMap<BoolExpr, bool>>>>>(false, nodes.Count, steps, FSharpOption<Tuple<FSharpList<FSharpMap<BoolExpr, bool>>, FSharpList<FSharpMap<BoolExpr, bool>>>>.Some(new Tuple<FSharpList<FSharpMap<BoolExpr, bool>>, FSharpList<FSharpMap<BoolExpr, bool>>>(maps(prefix), maps(cycle))));
        }

        /// <summary>
        /// The explicit form of a symbolic automaton over all assignments of its state variables:
        /// inputs are the numbers of the assignments of its input variables (the first list),
        /// states those of its state variables (the third list); outputs are not used (the
        /// second list is empty).
        /// </summary>
        public static Tuple<FSharpList<FSharpMap<BoolExpr, bool>>, FSharpList<FSharpMap<BoolExpr, bool>>, FSharpList<FSharpMap<BoolExpr, bool>>, AutomatonExpl<int, int, int>> AutoSymb2AutoExpl(AutomatonSymb auto)
        {
            Tuple<FSharpList<FSharpMap<BoolExpr, bool>>, AutomatonSemi<int>> semi = AutoSymb2AutoSemi(false, auto);
            BoolExpr[] ins = auto.complVars.ToArray();
            List<FSharpMap<BoolExpr, bool>> inputs = Enumerable.Range(0, 1 << ins.Length).Select(k => MapModule.OfSeq(ins.Select((v, j) => new Tuple<BoolExpr, bool>(v, ((k >> j) & 1) == 1)))).ToList();
            FSharpSet<Tuple<int, int, FSharpOption<int>, int>> trans = SetModule.OfSeq(
                from t in semi.Item2.trans
                from i in Enumerable.Range(0, inputs.Count)
                where EvalBoolExpr(inputs[i], t.Item2)
                select new Tuple<int, int, FSharpOption<int>, int>(t.Item1, i, null, t.Item3));
            AutomatonSemi<int> a = semi.Item2;
            AutomatonExpl<int, int, int> expl = new AutomatonExpl<int, int, int>(SetModule.OfSeq(Enumerable.Range(0, inputs.Count)), SetModule.Empty<int>(), a.states, a.init, trans, a.cstrGF, a.accept, a.acptType);
            return new Tuple<FSharpList<FSharpMap<BoolExpr, bool>>, FSharpList<FSharpMap<BoolExpr, bool>>, FSharpList<FSharpMap<BoolExpr, bool>>, AutomatonExpl<int, int, int>>(ListModule.OfSeq(inputs), FSharpList<FSharpMap<BoolExpr, bool>>.Empty, semi.Item1, expl);
        }

        internal static FSharpSet<state> PostExpl<input, output, state>(AutomatonExpl<input, output, state> auto, FSharpSet<state> s, FSharpOption<input> i)
        {
            return SetModule.OfSeq(auto.trans.Where(t => s.Contains(t.Item1) && (i == null || LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(t.Item2, i.Value))).Select(t => t.Item4));
        }

        /// <summary>
        /// The dead ends (states without successor), the states all of whose paths end in a dead
        /// end, and the reachable states of an explicit automaton.
        /// </summary>
        public static Tuple<FSharpSet<state>, FSharpSet<state>, FSharpSet<state>> ComputeSpecialStatesAutoExpl<input, output, state>(AutomatonExpl<input, output, state> auto)
        {
            FSharpSet<state> reach = auto.init;
            while (true)
            {
                FSharpSet<state> next = reach + PostExpl(auto, reach, null);
                if (next.Equals(reach)) break;
                reach = next;
            }
            FSharpSet<state> dead = SetModule.Filter(FuncConvert.FromFunc<state, bool>(s => PostExpl(auto, SetModule.Singleton(s), null).IsEmpty), auto.states);
            FSharpSet<state> live = auto.states;
            while (true)
            {
                FSharpSet<state> l = live;
                FSharpSet<state> next = SetModule.Filter(FuncConvert.FromFunc<state, bool>(s => PostExpl(auto, SetModule.Singleton(s), null).Any(l.Contains)), live);
                if (next.Equals(live)) break;
                live = next;
            }
            return new Tuple<FSharpSet<state>, FSharpSet<state>, FSharpSet<state>>(dead, auto.states - live, reach);
        }

        internal static AutomatonExpl<input, output, S> Explore<input, output, state, S>(AutomatonExpl<input, output, state> auto, S start, Func<S, input, S> step, Func<S, bool> accept, AcceptanceType acpt)
        {
            List<S> states = new List<S> { start };
            HashSet<S> seen = new HashSet<S> { start };
            FSharpSet<Tuple<S, input, FSharpOption<output>, S>> trans = SetModule.Empty<Tuple<S, input, FSharpOption<output>, S>>();
            for (int k = 0; k < states.Count; k++)
            {
                foreach (input i in auto.inputs)
                {
                    S t = step(states[k], i);
                    trans = trans.Add(new Tuple<S, input, FSharpOption<output>, S>(states[k], i, null, t));
                    if (seen.Add(t)) states.Add(t);
                }
            }
            return new AutomatonExpl<input, output, S>(auto.inputs, auto.outputs, SetModule.OfSeq(states), SetModule.Singleton(start), trans, SetModule.Empty<FSharpSet<S>>(), SetModule.OfSeq(states.Where(accept)), acpt);
        }

        /// <summary>
        /// Subset construction: a state is the set of states the runs can be in; with G
        /// acceptance only runs through accepting states are followed and a nonempty set
        /// accepts, otherwise a set with an accepting state does.
        /// </summary>
        public static AutomatonExpl<input, output, FSharpSet<state>> DetSubsetExpl<input, output, state>(AutomatonExpl<input, output, state> auto)
        {
            bool g = auto.acptType.IsG;
            Func<FSharpSet<state>, FSharpSet<state>> keep = s => g ? SetModule.Intersect(s, auto.accept) : s;
            return Explore<input, output, state, FSharpSet<state>>(auto, keep(auto.init), (s, i) => keep(PostExpl(auto, s, FSharpOption<input>.Some(i))), s => g ? !s.IsEmpty : !SetModule.Intersect(s, auto.accept).IsEmpty, auto.acptType);
        }

        /// <summary>
        /// Breakpoint construction (FG acceptance): a state is the subset S and the runs B that
        /// stayed in accepting states since B was last empty, when it restarts from S; the runs
        /// with B eventually never empty are accepted.
        /// </summary>
        public static AutomatonExpl<input, output, Tuple<FSharpSet<state>, FSharpSet<state>>> DetBreakpointExpl<input, output, state>(AutomatonExpl<input, output, state> auto)
        {
            Tuple<FSharpSet<state>, FSharpSet<state>> start = new Tuple<FSharpSet<state>, FSharpSet<state>>(auto.init, SetModule.Intersect(auto.init, auto.accept));
            Func<Tuple<FSharpSet<state>, FSharpSet<state>>, input, Tuple<FSharpSet<state>, FSharpSet<state>>> step = (sb, i) =>
            {
                FSharpSet<state> s = PostExpl(auto, sb.Item1, FSharpOption<input>.Some(i));
                FSharpSet<state> b = SetModule.Intersect(sb.Item2.IsEmpty ? s : PostExpl(auto, sb.Item2, FSharpOption<input>.Some(i)), auto.accept);
                return new Tuple<FSharpSet<state>, FSharpSet<state>>(s, b);
            };
            return Explore<input, output, state, Tuple<FSharpSet<state>, FSharpSet<state>>>(auto, start, step, sb => !sb.Item2.IsEmpty, AcceptanceType.FG);
        }

        /// <summary>
        /// The symbolic automaton of a deterministic one: its state variables start with their
        /// initial values and move by their equations.
        /// </summary>
        public static AutomatonSymb DetAutoSymb2AutoSymb(DetAutomatonSymb det)
        {
            Func<int, BoolExpr> q = i => BoolExpr.NewBoolVar(Names.QName.NewBasicName(i));
            BoolExpr init = MkBoolConj(det.Guard, MkListConj(ListModule.OfSeq(det.Transitions.Select(t => t.initValue ? q(t.stateVar) : MkBoolNeg(q(t.stateVar))))));
            BoolExpr trans = MkListConj(ListModule.OfSeq(det.Transitions.Select(t => MkBoolEqu(BoolExpr.NewBoolNext(q(t.stateVar)), t.rhs))
                .Concat(det.Outputs.Select(o => MkBoolEqu(q(o.outputVar), o.rhs)))));
            return new AutomatonSymb(det.PositiveLiterals, det.NegativeLiterals, det.StateIds, init, trans, det.ExtraLiterals, det.Condition, det.Acceptance);
        }

        internal static string AcceptanceLatex(AcceptanceType a) => new[] { "\\mathsf{G}", "\\mathsf{F}", "\\mathsf{GF}", "\\mathsf{FG}", "\\mathsf{FIN}" }[a.Tag];

        /// <summary>
        /// Writes A_∃(state variables, initial condition, transition relation, acceptance) in
        /// LaTeX; GF constraints follow the acceptance.
        /// </summary>
        public static void PrintLatexAutoSymb(TextWriter ostr, AutomatonSymb auto)
        {
            ostr.Write("\\mathcal{A}_{\\exists}\\left(\\left\\{" + string.Join(",", StateVarsOf(auto).Select(v => BoolExpr2Latex(v))) + "\\right\\},\n");
            ostr.Write("  " + BoolExpr2Latex(auto.envConstrs) + ",\n");
            ostr.Write("  " + BoolExpr2Latex(auto.sysConstrs) + ",\n");
            ostr.Write("  " + AcceptanceLatex(auto.acceptanceType) + "\\left(" + BoolExpr2Latex(auto.sysOrNxt) + "\\right)");
            foreach (BoolExpr g in auto.Gconjs)
            {
                ostr.Write(" \\wedge \\mathsf{GF}\\left(" + BoolExpr2Latex(g) + "\\right)");
            }
            ostr.Write("\\right)\n");
        }

        /// <summary>
        /// Writes fml and the deterministic automaton in LaTeX: an array of its state variables
        /// with their initial values and next-state equations, then its acceptance.
        /// </summary>
        public static void PrintLatexDetAutoSymb(TextWriter ostr, SpecExpr fml, DetAutomatonSymb det)
        {
            ostr.Write(TempLogicExpr2Latex(fml) + " \\wedge \\mathcal{A}_{\\mathsf{det}}\\left(\n\\begin{array}{l}\n");
            foreach (TransEqu t in det.Transitions)
            {
                string q = BoolExpr2Latex(BoolExpr.NewBoolVar(Names.QName.NewBasicName(t.stateVar)));
                ostr.Write("  " + q + " = " + (t.initValue ? "1" : "0") + ";\\ \\mathsf{next}(" + q + ") = " + BoolExpr2Latex(t.rhs) + " \\\\\n");
            }
            ostr.Write("\\end{array},\n  " + AcceptanceLatex(det.Acceptance) + "\\left(" + BoolExpr2Latex(det.Condition) + "\\right)\\right)\n");
        }

        /// <summary>The dead ends, the states all of whose paths end in one, and the reachable states.</summary>
        public static Tuple<FSharpSet<state>, FSharpSet<state>, FSharpSet<state>> ComputeSpecialStatesAutoSemi<state>(AutomatonSemi<state> auto)
        {
            FSharpSet<Tuple<state, int, FSharpOption<int>, state>> trans = SetModule.OfSeq(auto.trans.Select(t => new Tuple<state, int, FSharpOption<int>, state>(t.Item1, 0, null, t.Item3)));
            return ComputeSpecialStatesAutoExpl(new AutomatonExpl<int, int, state>(SetModule.Singleton(0), SetModule.Empty<int>(), auto.states, auto.init, trans, auto.cstrGF, auto.accept, auto.acptType));
        }

        /// <summary>The automaton restricted to its reachable states that have an infinite path.</summary>
        public static AutomatonSemi<state> AutoSemiTrim<state>(AutomatonSemi<state> auto)
        {
            Tuple<FSharpSet<state>, FSharpSet<state>, FSharpSet<state>> special = ComputeSpecialStatesAutoSemi(auto);
            FSharpSet<state> keep = SetModule.Difference(special.Item3, special.Item2);
            FSharpFunc<state, bool> kept = FuncConvert.FromFunc<state, bool>(keep.Contains);
            return new AutomatonSemi<state>(auto.inputs, auto.outputs, keep, SetModule.Filter(kept, auto.init), SetModule.Filter(FuncConvert.FromFunc<Tuple<state, BoolExpr, state>, bool>(t => keep.Contains(t.Item1) && keep.Contains(t.Item3)), auto.trans), SetModule.OfSeq(auto.cstrGF.Select(c => SetModule.Filter(kept, c))), SetModule.Filter(kept, auto.accept), auto.acptType);
        }
    }
}
