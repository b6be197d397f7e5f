/*
 * Translates linear temporal logic formulas into symbolic omega-automata, into deterministic
 * automata for safety formulas, or into CTL fixpoint formulas paired with an automaton, and prints
 * runs of such automata as tables. Each translation starts with StartAbbreviations, which clears
 * the shared TemporalCache. ElimPast then turns past subformulas into atoms over memory variables.
 * Abbreviate gives each future temporal subformula a fresh state variable _q<n> and records its
 * transition equation and fairness condition in TemporalCache.ConstraintsByFormula.
 * OmegaOfAbbreviations builds an AutomatonSymb from whatever that map holds, so one translation
 * must finish before the next starts, and ExplainStateVars describes only the latest one.
 * SimplifyLTL, IsSafety and IsPropositional are pure helpers over the formula tree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using static Cyvenia.Core.Expressions;
using static Cyvenia.Core.Specifications;
using System.IO;
using Cyvenia.Core;
using App.Configuration;

namespace Cyvenia.Analysis
{
    public static partial class TemporalLogic
    {
        /// <summary>
        /// True if phi holding on a path makes it hold on every suffix of the path: G formulas,
        /// constants, and conjunctions and disjunctions of such.
        /// </summary>
        public static bool IsSuffixClosed(SpecExpr phi)
        {
            // Only the root shape decides: G of anything counts, and conjunctions and disjunctions
            // count only when both sides do. Next, F, U, negations and implications fall to the
            // default and give false.
            switch (phi.Tag)
            {
                case SpecExpr.Tags.Always:
                    return true;
                case SpecExpr.Tags.Atom:
                    // A constant atom holds on every path alike. An atom over variables speaks
                    // about the first state only, so it can hold on a path and fail on a suffix.
                    return ((SpecExpr.Atom)phi).Item is BoolExpr.BoolConst;
                case SpecExpr.Tags.SpecConj:
                    return IsSuffixClosed(((SpecExpr.SpecConj)phi).Item.Item1) && IsSuffixClosed(((SpecExpr.SpecConj)phi).Item.Item2);
                case SpecExpr.Tags.SpecDisj:
                    return IsSuffixClosed(((SpecExpr.SpecDisj)phi).Item.Item1) && IsSuffixClosed(((SpecExpr.SpecDisj)phi).Item.Item2);
                default:
                    return false;
            }
        }

        /// <summary>e one step later: next applied to its variables.</summary>
        internal static BoolExpr MkNext(BoolExpr e)
        {
            // Pushes next down through the connectives so that it lands on leaves only: MkNext(a &
            // !b) yields next(a) & !next(b). Constants do not depend on time and stay bare.
            switch (e)
            {
                case BoolExpr.BoolConst _: return e;
                case BoolExpr.BoolNeg n: return MkBoolNeg(MkNext(n.Item));
                case BoolExpr.BoolConj c: return MkBoolConj(MkNext(c.Item1), MkNext(c.Item2));
                case BoolExpr.BoolDisj c: return MkBoolDisj(MkNext(c.Item1), MkNext(c.Item2));
                case BoolExpr.BoolImpl c: return MkBoolImpl(MkNext(c.Item1), MkNext(c.Item2));
                case BoolExpr.BoolEqu c: return MkBoolEqu(MkNext(c.Item1), MkNext(c.Item2));
                case BoolExpr.BoolIte c: return MkBoolIte(MkNext(c.Item1), MkNext(c.Item2), MkNext(c.Item3));
                // Any other expression, a variable or an existing BoolNext alike, gets one
                // BoolNext wrapper, so a BoolNext input becomes next(next(..)).
                default: return BoolExpr.NewBoolNext(e);
            }
        }

        /// <summary>
        /// Lets the tuple-taking union constructors such as SpecExpr.NewSpecConj be called with two
        /// separate operands.
        /// </summary>
        internal static SpecExpr Pair(Func<Tuple<SpecExpr, SpecExpr>, SpecExpr> mk, SpecExpr a, SpecExpr b) => mk(new Tuple<SpecExpr, SpecExpr>(a, b));

        /// <summary>
        /// The propositional abbreviation of phi: each temporal subformula becomes a state
        /// variable _q&lt;n&gt; whose constraint (kept in TemporalCache.ConstraintsByFormula) is a
        /// transition equation q &lt;-&gt; (fixpoint step) and a fairness condition that holds
        /// infinitely often on runs where q tells the truth; an eventuality (least fixpoint) is a
        /// liveness, an invariance (greatest fixpoint) a safety constraint.
        /// </summary>
        internal static BoolExpr Abbreviate(SpecExpr phi)
        {
            // Propositional connectives are translated structurally and never get a state variable
            // of their own, so they bypass the cache.
            switch (phi.Tag)
            {
                case SpecExpr.Tags.Atom: return ((SpecExpr.Atom)phi).Item;
                case SpecExpr.Tags.SpecNeg: return MkBoolNeg(Abbreviate(((SpecExpr.SpecNeg)phi).Item));
                case SpecExpr.Tags.SpecConj: { var t = ((SpecExpr.SpecConj)phi).Item; return MkBoolConj(Abbreviate(t.Item1), Abbreviate(t.Item2)); }
                case SpecExpr.Tags.SpecDisj: { var t = ((SpecExpr.SpecDisj)phi).Item; return MkBoolDisj(Abbreviate(t.Item1), Abbreviate(t.Item2)); }
                case SpecExpr.Tags.SpecImpl: { var t = ((SpecExpr.SpecImpl)phi).Item; return MkBoolImpl(Abbreviate(t.Item1), Abbreviate(t.Item2)); }
                case SpecExpr.Tags.SpecEqv: { var t = ((SpecExpr.SpecEqv)phi).Item; return MkBoolEqu(Abbreviate(t.Item1), Abbreviate(t.Item2)); }
                // Before and when are first rewritten to until, so the until formula, not the
                // original, becomes the cache key for the new variable.
                case SpecExpr.Tags.StrongBefore: case SpecExpr.Tags.WeakBefore: case SpecExpr.Tags.StrongWhen: case SpecExpr.Tags.WeakWhen: return Abbreviate(UntilForm(phi));
            }
            // A formula already abbreviated since StartAbbreviations reuses its variable (Item3 of
            // the head tuple). Repeated occurrences of one subformula therefore share one state
            // variable and one constraint.
            FSharpOption<FSharpList<Tuple<bool, int, BoolExpr, BoolExpr, BoolExpr, ConstraintType>>> known = TemporalCache.ConstraintsByFormula.TryFind(phi);
            if (known != null)
            {
                return known.Value.Head.Item3;
            }
            BoolExpr a, b;
            // Operands are abbreviated before AddStateVar runs, so inner subformulas get lower _q
            // numbers. For G F p with NextId at 0, F p becomes _q0 and G F p becomes _q1.
            switch (phi.Tag)
            {
                case SpecExpr.Tags.Next:
                    a = Abbreviate(((SpecExpr.Next)phi).Item);
                    // The step ignores q, so the equation is q <-> (a shifted one step). The
                    // fairness condition is the constant true, which OmegaOfAbbreviations drops.
                    return AddStateVar(phi, q => MkNext(a), q => BoolExpr.NewBoolConst(true), ConstraintType.Safety);
                case SpecExpr.Tags.Always:
                    a = Abbreviate(((SpecExpr.Always)phi).Item);
                    // q <-> a & next(q) is the greatest fixpoint of G. The fairness q | !a must
                    // hold infinitely often, which rejects runs where q stays false from some
                    // point on although a holds at every later step.
                    return AddStateVar(phi, q => MkBoolConj(a, BoolExpr.NewBoolNext(q)), q => MkBoolDisj(q, MkBoolNeg(a)), ConstraintType.Safety);
                case SpecExpr.Tags.Eventual:
                    a = Abbreviate(((SpecExpr.Eventual)phi).Item);
                    // The equation q <-> a | next(q) alone also allows q to stay true forever
                    // while a never holds. The liveness fairness !q | a, holding infinitely often,
                    // forbids that, so a true q means a really occurs.
                    return AddStateVar(phi, q => MkBoolDisj(a, BoolExpr.NewBoolNext(q)), q => MkBoolDisj(MkBoolNeg(q), a), ConstraintType.Liveness);
                case SpecExpr.Tags.StrongUntil:
                    a = Abbreviate(((SpecExpr.StrongUntil)phi).Item.Item1);
                    b = Abbreviate(((SpecExpr.StrongUntil)phi).Item.Item2);
                    // Same equation shape as F, with b as the goal and a required on the way. The
                    // fairness !q | b forces a promised b to arrive.
                    return AddStateVar(phi, q => MkBoolDisj(b, MkBoolConj(a, BoolExpr.NewBoolNext(q))), q => MkBoolDisj(MkBoolNeg(q), b), ConstraintType.Liveness);
                case SpecExpr.Tags.WeakUntil:
                    a = Abbreviate(((SpecExpr.WeakUntil)phi).Item.Item1);
                    b = Abbreviate(((SpecExpr.WeakUntil)phi).Item.Item2);
                    // The weak variant shares the equation. Its fairness q | !a | b rejects only
                    // runs where q stays false while a holds forever and b never comes, which is
                    // exactly the G a case that W accepts.
                    return AddStateVar(phi, q => MkBoolDisj(b, MkBoolConj(a, BoolExpr.NewBoolNext(q))), q => MkBoolDisj(MkBoolDisj(q, MkBoolNeg(a)), b), ConstraintType.Safety);
                default:
                    // Past operators and every other unhandled tag land here, so ElimPast must
                    // remove all past operators before Abbreviate sees a formula.
                    throw new Cyvenia.Core.Global.InternalException("LTL2Omega: no future LTL formula: " + phi.ToString());
            }
        }

        /// <summary>A before or when formula as the until formula it stands for.</summary>
        internal static SpecExpr UntilForm(SpecExpr phi)
        {
            // With operands (a, b), StrongBefore becomes StrongUntil(!b, a & !b) and WeakBefore
            // the same with WeakUntil. StrongWhen becomes StrongUntil(!b, a & b) and WeakWhen the
            // same with WeakUntil. Any other formula gives null, so callers pass only these four
            // tags.
            switch (phi)
            {
                case SpecExpr.StrongBefore f: return Pair(SpecExpr.NewStrongUntil, SpecExpr.NewSpecNeg(f.Item.Item2), Pair(SpecExpr.NewSpecConj, f.Item.Item1, SpecExpr.NewSpecNeg(f.Item.Item2)));
                case SpecExpr.WeakBefore f: return Pair(SpecExpr.NewWeakUntil, SpecExpr.NewSpecNeg(f.Item.Item2), Pair(SpecExpr.NewSpecConj, f.Item.Item1, SpecExpr.NewSpecNeg(f.Item.Item2)));
                case SpecExpr.StrongWhen f: return Pair(SpecExpr.NewStrongUntil, SpecExpr.NewSpecNeg(f.Item.Item2), Pair(SpecExpr.NewSpecConj, f.Item.Item1, f.Item.Item2));
                case SpecExpr.WeakWhen f: return Pair(SpecExpr.NewWeakUntil, SpecExpr.NewSpecNeg(f.Item.Item2), Pair(SpecExpr.NewSpecConj, f.Item.Item1, f.Item.Item2));
                default: return null;
            }
        }

        /// <summary>
        /// A new state variable q abbreviating phi, with the equation q &lt;-&gt; step(q) (with
        /// memory set: next(q) &lt;-&gt; step(q)) and its fairness condition.
        /// </summary>
        internal static BoolExpr AddStateVar(SpecExpr phi, Func<BoolExpr, BoolExpr> step, Func<BoolExpr, BoolExpr> fair, ConstraintType kind, bool memory = false)
        {
            // The counter supplies the n of _q<n>, formatted with InvariantCulture so the digits
            // do not depend on the current culture. Names.InsertName returns the index that
            // identifies the variable from here on.
            int id = Names.InsertName("_q" + TemporalCache.NextId.ToString(System.Globalization.CultureInfo.InvariantCulture));
            TemporalCache.NextId = TemporalCache.NextId + 1;
            BoolExpr q = BoolExpr.NewBoolVar(Names.QName.NewBasicName(id));
            // Tuple layout read elsewhere: Item1 is the liveness flag, Item2 the name index, Item3
            // the variable, Item4 the transition equation, Item5 the fairness condition and Item6
            // the kind. With memory the equation constrains next(q), so q in the first state is
            // left to PastStart.
            Tuple<bool, int, BoolExpr, BoolExpr, BoolExpr, ConstraintType> c = new Tuple<bool, int, BoolExpr, BoolExpr, BoolExpr, ConstraintType>(kind.IsLiveness, id, q, MkBoolEqu(memory ? BoolExpr.NewBoolNext(q) : q, step(q)), fair(q), kind);
            // Map.Add replaces any existing entry for phi, so each key holds a one-element list
            // and readers take its Head.
            TemporalCache.ConstraintsByFormula = TemporalCache.ConstraintsByFormula.Add(phi, FSharpList<Tuple<bool, int, BoolExpr, BoolExpr, BoolExpr, ConstraintType>>.Cons(c, FSharpList<Tuple<bool, int, BoolExpr, BoolExpr, BoolExpr, ConstraintType>>.Empty));
            TemporalCache.PendingStates = TemporalCache.PendingStates.Add(new Tuple<int, BoolExpr>(id, q));
            return q;
        }

        /// <summary>The operands of a propositional, future or past operator; none for other formulas.</summary>
        internal static SpecExpr[] Operands(SpecExpr phi)
        {
            // Atoms and any tag not listed give an empty array, which ends the recursion of
            // InnermostPast, Occurs and AbstractSubFormula. The BoolExpr inside an atom is never
            // searched.
            switch (phi)
            {
                case SpecExpr.SpecNeg f: return new[] { f.Item };
                case SpecExpr.Next f: return new[] { f.Item };
                case SpecExpr.Always f: return new[] { f.Item };
                case SpecExpr.Eventual f: return new[] { f.Item };
                case SpecExpr.PastStrongNext f: return new[] { f.Item };
                case SpecExpr.PastWeakNext f: return new[] { f.Item };
                case SpecExpr.PastAlways f: return new[] { f.Item };
                case SpecExpr.PastEventual f: return new[] { f.Item };
                case SpecExpr.SpecConj f: return new[] { f.Item.Item1, f.Item.Item2 };
                case SpecExpr.SpecDisj f: return new[] { f.Item.Item1, f.Item.Item2 };
                case SpecExpr.SpecImpl f: return new[] { f.Item.Item1, f.Item.Item2 };
                case SpecExpr.SpecEqv f: return new[] { f.Item.Item1, f.Item.Item2 };
                case SpecExpr.StrongUntil f: return new[] { f.Item.Item1, f.Item.Item2 };
                case SpecExpr.StrongBefore f: return new[] { f.Item.Item1, f.Item.Item2 };
                case SpecExpr.StrongWhen f: return new[] { f.Item.Item1, f.Item.Item2 };
                case SpecExpr.WeakUntil f: return new[] { f.Item.Item1, f.Item.Item2 };
                case SpecExpr.WeakBefore f: return new[] { f.Item.Item1, f.Item.Item2 };
                case SpecExpr.WeakWhen f: return new[] { f.Item.Item1, f.Item.Item2 };
                case SpecExpr.PastStrongUntil f: return new[] { f.Item.Item1, f.Item.Item2 };
                case SpecExpr.PastStrongBefore f: return new[] { f.Item.Item1, f.Item.Item2 };
                case SpecExpr.PastStrongWhen f: return new[] { f.Item.Item1, f.Item.Item2 };
                case SpecExpr.PastWeakUntil f: return new[] { f.Item.Item1, f.Item.Item2 };
                case SpecExpr.PastWeakBefore f: return new[] { f.Item.Item1, f.Item.Item2 };
                case SpecExpr.PastWeakWhen f: return new[] { f.Item.Item1, f.Item.Item2 };
                default: return new SpecExpr[0];
            }
        }

        /// <summary>
        /// These two tables give constructors by tag so AbstractSubFormula's default case can
        /// rebuild a node around new operands. PastEventual and the past strong and weak until and
        /// before tags are not listed; AbstractSubFormula handles them with dedicated function
        /// classes before it reaches a lookup.
        /// </summary>
        internal static readonly Dictionary<int, Func<SpecExpr, SpecExpr>> UnaryOps = new Dictionary<int, Func<SpecExpr, SpecExpr>>
        {
            [SpecExpr.Tags.SpecNeg] = SpecExpr.NewSpecNeg, [SpecExpr.Tags.Next] = SpecExpr.NewNext, [SpecExpr.Tags.Always] = SpecExpr.NewAlways,
            [SpecExpr.Tags.Eventual] = SpecExpr.NewEventual, [SpecExpr.Tags.PastStrongNext] = SpecExpr.NewPastStrongNext,
            [SpecExpr.Tags.PastWeakNext] = SpecExpr.NewPastWeakNext, [SpecExpr.Tags.PastAlways] = SpecExpr.NewPastAlways,
        };

        internal static readonly Dictionary<int, Func<Tuple<SpecExpr, SpecExpr>, SpecExpr>> BinaryOps = new Dictionary<int, Func<Tuple<SpecExpr, SpecExpr>, SpecExpr>>
        {
            [SpecExpr.Tags.SpecConj] = SpecExpr.NewSpecConj, [SpecExpr.Tags.SpecDisj] = SpecExpr.NewSpecDisj, [SpecExpr.Tags.SpecImpl] = SpecExpr.NewSpecImpl,
            [SpecExpr.Tags.SpecEqv] = SpecExpr.NewSpecEqv, [SpecExpr.Tags.StrongUntil] = SpecExpr.NewStrongUntil, [SpecExpr.Tags.StrongBefore] = SpecExpr.NewStrongBefore,
            [SpecExpr.Tags.StrongWhen] = SpecExpr.NewStrongWhen, [SpecExpr.Tags.WeakUntil] = SpecExpr.NewWeakUntil, [SpecExpr.Tags.WeakBefore] = SpecExpr.NewWeakBefore,
            [SpecExpr.Tags.WeakWhen] = SpecExpr.NewWeakWhen, [SpecExpr.Tags.PastStrongWhen] = SpecExpr.NewPastStrongWhen, [SpecExpr.Tags.PastWeakWhen] = SpecExpr.NewPastWeakWhen,
        };

        /// <summary>
        /// Relies on the past tags forming one contiguous range from PastStrongNext to
        /// PastWeakWhen. Any tag numbered inside that range counts as past.
        /// </summary>
        internal static bool IsPast(SpecExpr phi) => phi.Tag >= SpecExpr.Tags.PastStrongNext && phi.Tag <= SpecExpr.Tags.PastWeakWhen;

        /// <summary>A past subformula of phi without past operators below it, or null.</summary>
        internal static SpecExpr InnermostPast(SpecExpr phi)
        {
            // Operands are searched first, left to right, so a past formula is returned only when
            // none of its operands contains one. For a & PastAlways(PastStrongNext b) the result
            // is PastStrongNext b. Null means phi has no past operator.
            foreach (SpecExpr op in Operands(phi))
            {
                SpecExpr p = InnermostPast(op);
                if (p != null) return p;
            }
            return IsPast(phi) ? phi : null;
        }

        /// <summary>
        /// Uses structural equality over SpecExpr only. Because Operands stops at atoms, an
        /// occurrence hidden inside an atom's BoolExpr is not found.
        /// </summary>
        internal static bool Occurs(SpecExpr psi, SpecExpr phi) => phi.Equals(psi) || Operands(phi).Any(op => Occurs(psi, op));

        /// <summary>
        /// phi as a function of its subformula psi: x -&gt; phi with x for each occurrence of psi,
        /// rebuilt from the occurrences outward (the past operators by their closures).
        /// </summary>
        internal static FSharpFunc<SpecExpr, SpecExpr> AbstractSubFormula(SpecExpr psi, SpecExpr phi)
        {
            // Two shortcuts bound the work: the occurrence itself becomes the identity, and a
            // subtree without psi becomes a constant function that returns that same phi object.
            if (phi.Equals(psi)) return FuncConvert.FromFunc<SpecExpr, SpecExpr>(x => x);
            if (!Occurs(psi, phi)) return FuncConvert.FromFunc<SpecExpr, SpecExpr>(x => phi);
            SpecExpr[] ops = Operands(phi);
            FSharpFunc<SpecExpr, SpecExpr>[] fs = ops.Select(op => AbstractSubFormula(psi, op)).ToArray();
            // fixedLeft marks a binary operator whose left operand cannot change under
            // substitution, so the dedicated past classes can keep that operand as it is.
            bool fixedLeft = ops.Length == 2 && !Occurs(psi, ops[0]);
            switch (phi.Tag)
            {
                case SpecExpr.Tags.PastEventual: return new PastEventualFunc(fs[0]);
                case SpecExpr.Tags.PastStrongUntil: return fixedLeft ? new PastStrongUntilFixedLeft(ops[0], fs[1]) : (FSharpFunc<SpecExpr, SpecExpr>)new PastStrongUntilFunc(fs[0], fs[1]);
                case SpecExpr.Tags.PastWeakUntil: return fixedLeft ? new PastWeakUntilFixedLeft(ops[0], fs[1]) : (FSharpFunc<SpecExpr, SpecExpr>)new PastWeakUntilFunc(fs[0], fs[1]);
                case SpecExpr.Tags.PastStrongBefore: return fixedLeft ? new PastStrongBeforeFixedLeft(ops[0], fs[1]) : (FSharpFunc<SpecExpr, SpecExpr>)new PastStrongBeforeFunc(fs[0], fs[1]);
                case SpecExpr.Tags.PastWeakBefore: return fixedLeft ? new PastWeakBeforeFixedLeft(ops[0], fs[1]) : (FSharpFunc<SpecExpr, SpecExpr>)new PastWeakBeforeFunc(fs[0], fs[1]);
                default:
                    // Each call of the returned function invokes the operand functions again and
                    // builds fresh nodes. With psi = p and phi = q & X p, applying it to r gives q
                    // & X r.
                    return ops.Length == 1 ? FuncConvert.FromFunc<SpecExpr, SpecExpr>(x => UnaryOps[phi.Tag](fs[0].Invoke(x)))
                        : FuncConvert.FromFunc<SpecExpr, SpecExpr>(x => BinaryOps[phi.Tag](new Tuple<SpecExpr, SpecExpr>(fs[0].Invoke(x), fs[1].Invoke(x))));
            }
        }

        /// <summary>
        /// Replaces the past subformulas of phi, innermost first, by their values over a memory
        /// variable m that holds the subformula's value one step earlier (for the previous
        /// operators: their operand's). Its transition equation (in equs) starts m false for the
        /// strong operators, true for the weak ones (and historically); m abbreviates the
        /// subformula under the strong or weak previous operator.
        /// </summary>
        internal static SpecExpr ElimPast(SpecExpr phi, List<TransEqu> equs)
        {
            // Each pass replaces every occurrence of the chosen innermost past formula psi, so the
            // loop ends once InnermostPast finds none. At that point the operands of psi are free
            // of past operators, which is what lets Abbreviate handle them.
            for (SpecExpr psi = InnermostPast(phi); psi != null; psi = InnermostPast(phi))
            {
                SpecExpr[] ops = Operands(psi);
                // Abbreviating the operands may itself add future state variables, which are
                // numbered before the memory variable created below.
                BoolExpr a = Abbreviate(ops[0]), b = ops.Length == 2 ? Abbreviate(ops[1]) : null;
                // Weak previous, historically and the weak binary operators start their memory
                // true; strong ones start it false. The binary test relies on the weak tags being
                // numbered from PastWeakUntil on.
                bool weak = psi.IsPastWeakNext || psi.IsPastAlways || psi.Tag >= SpecExpr.Tags.PastWeakUntil;
                Func<BoolExpr, BoolExpr> value;
                // value(m) gives psi's value now, with m standing for psi's value one step
                // earlier. PastEventual gives a | m, the until forms b | (a & m), and the previous
                // operators use m as it is.
                switch (psi.Tag)
                {
                    case SpecExpr.Tags.PastAlways: value = m => MkBoolConj(a, m); break;
                    case SpecExpr.Tags.PastEventual: value = m => MkBoolDisj(a, m); break;
                    case SpecExpr.Tags.PastStrongUntil: case SpecExpr.Tags.PastWeakUntil: value = m => MkBoolDisj(b, MkBoolConj(a, m)); break;
                    case SpecExpr.Tags.PastStrongBefore: case SpecExpr.Tags.PastWeakBefore: value = m => MkBoolConj(MkBoolNeg(b), MkBoolDisj(a, m)); break;
                    case SpecExpr.Tags.PastStrongWhen: case SpecExpr.Tags.PastWeakWhen: value = m => MkBoolDisj(MkBoolConj(a, b), MkBoolConj(MkBoolNeg(b), m)); break;
                    default: value = m => m; break;
                }
                bool previous = psi.IsPastStrongNext || psi.IsPastWeakNext;
                // For previous operators, m must hold a's last value, so the step is a and the
                // cache key is psi itself. For the others the step is value, so next(m) takes
                // psi's current value, and the key is psi wrapped in a previous operator of the
                // same strength.
                Func<BoolExpr, BoolExpr> step = previous ? (Func<BoolExpr, BoolExpr>)(m => a) : value;
                SpecExpr memo = previous ? psi : weak ? SpecExpr.NewPastWeakNext(psi) : SpecExpr.NewPastStrongNext(psi);
                // Example: psi = PastStrongNext a gives a memory m with next(m) <-> a and initial
                // value false. Then psi is false at step 0 and afterwards equals a's value one
                // step earlier.
                BoolExpr mem = AddStateVar(memo, step, m => BoolExpr.NewBoolConst(true), ConstraintType.Safety, true);
                // The index is read back from the cache entry just stored under memo. TransEqu
                // keeps the variable, its initial value (true when weak) and its step expression.
                equs.Add(new TransEqu(TemporalCache.ConstraintsByFormula[memo].Head.Item2, weak, step(mem)));
                // psi is replaced by an atom holding value(m), so enclosing operators now see a
                // propositional formula over m.
                phi = AbstractSubFormula(psi, phi).Invoke(SpecExpr.NewAtom(value(mem)));
            }
            return phi;
        }

        /// <summary>
        /// Collects the leaves that are neither constants nor connectives, such as variables.
        /// next(v) contributes v itself, so a variable used now and at the next step is counted
        /// once.
        /// </summary>
        internal static void CollectVars(BoolExpr e, HashSet<BoolExpr> vars)
        {
            switch (e)
            {
                case BoolExpr.BoolConst _: return;
                case BoolExpr.BoolNeg n: CollectVars(n.Item, vars); return;
                case BoolExpr.BoolConj c: CollectVars(c.Item1, vars); CollectVars(c.Item2, vars); return;
                case BoolExpr.BoolDisj c: CollectVars(c.Item1, vars); CollectVars(c.Item2, vars); return;
                case BoolExpr.BoolImpl c: CollectVars(c.Item1, vars); CollectVars(c.Item2, vars); return;
                case BoolExpr.BoolEqu c: CollectVars(c.Item1, vars); CollectVars(c.Item2, vars); return;
                case BoolExpr.BoolIte c: CollectVars(c.Item1, vars); CollectVars(c.Item2, vars); CollectVars(c.Item3, vars); return;
                case BoolExpr.BoolNext n: CollectVars(n.Item, vars); return;
                default: vars.Add(e); return;
            }
        }

        /// <summary>
        /// The symbolic omega-automaton of an LTL formula with future and past operators: its
        /// state variables abbreviate the temporal subformulas (see ElimPast for the past ones),
        /// it starts where the abbreviated formula holds (and the past ones' memories start), moves by their
        /// transition equations, and accepts the runs meeting all their fairness conditions
        /// infinitely often (one condition: GF acceptance; none: every run, G true). With
        /// newVars the numbering of the state variables starts again at _q0.
        /// </summary>
        public static AutomatonSymb LTL2Omega(bool newVars, SpecExpr phi)
        {
            // Order matters: the cache is reset first, and ElimPast runs before Abbreviate because
            // Abbreviate throws on past operators.
            StartAbbreviations(newVars);
            List<TransEqu> past = new List<TransEqu>();
            BoolExpr init = Abbreviate(ElimPast(phi, past));
            // Example: for F p with newVars set, _q0 gets _q0 <-> p | next(_q0) and fairness !_q0
            // | p. That single condition yields GF acceptance with it as the condition, and p
            // becomes an input.
            return OmegaOfAbbreviations(MkBoolConj(init, PastStart(past)));
        }

        internal static void StartAbbreviations(bool newVars)
        {
            // Without newVars the counter continues, so the new _q names differ from those handed
            // out by earlier translations.
            if (newVars)
            {
                TemporalCache.NextId = 0;
            }
            // The formula map and the pending set are cleared on every start, so no constraint
            // from an earlier translation reaches OmegaOfAbbreviations or ExplainStateVars.
            // Version grows by one on each start.
            TemporalCache.ConstraintsByFormula = MapModule.Empty<SpecExpr, FSharpList<Tuple<bool, int, BoolExpr, BoolExpr, BoolExpr, ConstraintType>>>();
            TemporalCache.PendingStates = SetModule.Empty<Tuple<int, BoolExpr>>();
            TemporalCache.Version = TemporalCache.Version + 1;
        }

        /// <summary>The initial values of the memory variables of past subformulas.</summary>
        internal static BoolExpr PastStart(List<TransEqu> past)
        {
            // Each memory variable contributes itself when its initial value is true (weak
            // operators) or its negation when false, giving for example m0 & !m1.
            return MkListConj(ListModule.OfSeq(past.Select(t => t.initValue ? BoolExpr.NewBoolVar(Names.QName.NewBasicName(t.stateVar)) : MkBoolNeg(BoolExpr.NewBoolVar(Names.QName.NewBasicName(t.stateVar))))));
        }

        /// <summary>The automaton of the abbreviations made since StartAbbreviations, starting where init holds.</summary>
        internal static AutomatonSymb OmegaOfAbbreviations(BoolExpr init)
        {
            // Sorting by name index lists the constraints in creation order, so inner subformulas
            // come first in the transition conjunction.
            List<Tuple<bool, int, BoolExpr, BoolExpr, BoolExpr, ConstraintType>> cs = TemporalCache.ConstraintsByFormula.SelectMany(kv => kv.Value).OrderBy(c => c.Item2).ToList();
            HashSet<BoolExpr> vars = new HashSet<BoolExpr>();
            CollectVars(init, vars);
            foreach (var c in cs) CollectVars(c.Item4, vars);
            FSharpSet<BoolExpr> stateVars = SetModule.OfSeq(cs.Select(c => c.Item3));
            // Inputs are the variables of init and of the equations that are not state variables.
            // For G (p -> F r) these are p and r.
            FSharpSet<BoolExpr> inputs = SetModule.OfSeq(vars.Where(v => !stateVars.Contains(v)));
            BoolExpr trans = MkListConj(ListModule.OfSeq(cs.Select(c => c.Item4)));
            // Fairness conditions that are the constant true, from X and from past memories, are
            // dropped. Because the result is a set, identical conditions of different variables
            // merge into one.
            FSharpSet<BoolExpr> fair = SetModule.OfSeq(cs.Select(c => c.Item5).Where(f => !(f is BoolExpr.BoolConst k && k.Item)));
            FSharpSet<int> ids = SetModule.OfSeq(cs.Select(c => c.Item2));
            // The three cases differ only in where the conditions go. None yields G with an empty
            // set; one goes alone as the single GF condition with an empty set; several go into
            // the set, with true as the condition.
            if (fair.IsEmpty)
            {
                return new AutomatonSymb(inputs, SetModule.Empty<BoolExpr>(), ids, init, trans, fair, BoolExpr.NewBoolConst(true), AcceptanceType.G);
            }
            if (fair.Count == 1)
            {
                return new AutomatonSymb(inputs, SetModule.Empty<BoolExpr>(), ids, init, trans, SetModule.Empty<BoolExpr>(), fair.MinimumElement, AcceptanceType.GF);
            }
            return new AutomatonSymb(inputs, SetModule.Empty<BoolExpr>(), ids, init, trans, fair, BoolExpr.NewBoolConst(true), AcceptanceType.GF);
        }

        /// <summary>The subformula each state variable of the last translation abbreviates, by name index.</summary>
        public static FSharpMap<int, SpecExpr> ExplainStateVars()
        {
            // Memory variables of past subformulas are keyed by their wrapped form, so they are
            // explained as a previous-operator formula over psi rather than psi itself.
            return MapModule.OfSeq(TemporalCache.ConstraintsByFormula.SelectMany(kv => kv.Value.Select(c => new Tuple<int, SpecExpr>(c.Item2, kv.Key))));
        }

        /// <summary>
        /// True if phi is a safety formula: G and W (weak until) occur only positively, F and U
        /// only negatively (under negation, e.g. !F a = G !a), X anywhere.
        /// </summary>
        internal static bool IsSafety(SpecExpr phi, bool positive)
        {
            // positive tracks negation parity: SpecNeg flips it, and an implication flips it for
            // its premise. !F a reaches Eventual with positive false and is accepted; G F a
            // reaches Eventual with positive true and is rejected.
            switch (phi.Tag)
            {
                case SpecExpr.Tags.Atom: return true;
                case SpecExpr.Tags.SpecNeg: return IsSafety(((SpecExpr.SpecNeg)phi).Item, !positive);
                case SpecExpr.Tags.SpecConj: return IsSafety(((SpecExpr.SpecConj)phi).Item.Item1, positive) && IsSafety(((SpecExpr.SpecConj)phi).Item.Item2, positive);
                case SpecExpr.Tags.SpecDisj: return IsSafety(((SpecExpr.SpecDisj)phi).Item.Item1, positive) && IsSafety(((SpecExpr.SpecDisj)phi).Item.Item2, positive);
                case SpecExpr.Tags.SpecImpl: return IsSafety(((SpecExpr.SpecImpl)phi).Item.Item1, !positive) && IsSafety(((SpecExpr.SpecImpl)phi).Item.Item2, positive);
                // An equivalence uses each side in both polarities, so only a formula without
                // temporal operators is accepted.
                case SpecExpr.Tags.SpecEqv: return IsPropositional(phi);
                case SpecExpr.Tags.Next: return IsSafety(((SpecExpr.Next)phi).Item, positive);
                case SpecExpr.Tags.Always: return positive && IsSafety(((SpecExpr.Always)phi).Item, true);
                case SpecExpr.Tags.WeakUntil: return positive && IsSafety(((SpecExpr.WeakUntil)phi).Item.Item1, true) && IsSafety(((SpecExpr.WeakUntil)phi).Item.Item2, true);
                case SpecExpr.Tags.Eventual: return !positive && IsSafety(((SpecExpr.Eventual)phi).Item, false);
                case SpecExpr.Tags.StrongUntil: return !positive && IsSafety(((SpecExpr.StrongUntil)phi).Item.Item1, false) && IsSafety(((SpecExpr.StrongUntil)phi).Item.Item2, false);
                // Before, when, past and any other tags are not classified and count as
                // non-safety.
                default: return false;
            }
        }

        /// <summary>
        /// A deterministic automaton of a safety formula phi (see IsSafety), with phi's
        /// abbreviation: in phi's automaton every state variable of G or W only needs to be true
        /// where it is used, so its fairness condition can be dropped and every run of the
        /// transition relation accepted; the subset construction then makes it deterministic.
        /// </summary>
        public static Tuple<DetAutomatonSymb, SpecExpr> LTL2DetOmega(SpecExpr phi)
        {
            // Any other formula throws InternalException before the cache is touched.
            if (!IsSafety(phi, true))
            {
                throw new Cyvenia.Core.Global.InternalException("LTL2DetOmega: no safety formula");
            }
            // newVars is true, so numbering restarts at _q0 and NextId afterwards equals the
            // number of state variables made here.
            AutomatonSymb auto = LTL2Omega(true, phi);
            // Keeps the first five fields of the automaton and replaces the fairness set, the
            // condition and the acceptance type with empty, true and G.
            AutomatonSymb safe = new AutomatonSymb(auto.complVars, auto.now2nextMap, auto.atomsVars, auto.envConstrs, auto.sysConstrs, SetModule.Empty<BoolExpr>(), BoolExpr.NewBoolConst(true), AcceptanceType.G);
            // A further name _qF<n>, numbered after the last state variable, is registered, and
            // its index is passed to DeterminizeAutoSymb along with the prefixes _d and _b.
            int qIdx = Names.InsertName("_qF" + TemporalCache.NextId.ToString(System.Globalization.CultureInfo.InvariantCulture));
            // The second item wraps auto.envConstrs, the initial condition that
            // OmegaOfAbbreviations built from phi's abbreviation and the past memories' start.
            return new Tuple<DetAutomatonSymb, SpecExpr>(Automata.DeterminizeAutoSymb(qIdx, "_d", "_b", safe), SpecExpr.NewAtom(auto.envConstrs));
        }

        /// <summary>
        /// E phi in CTL (EX and fixpoint equations), with the automaton whose state variables
        /// abbreviate the subformulas that have no such form (as in LTL2Omega, past ones
        /// included): the CTL formula holds in the initial states of the automaton's product with
        /// a structure where E phi holds. Without state variables, E phi equals the CTL formula.
        /// </summary>
        public static Tuple<AutomatonSymb, SpecExpr> LTL2OmegaCTL(bool newVars, SpecExpr phi)
        {
            StartAbbreviations(newVars);
            List<TransEqu> past = new List<TransEqu>();
            int fixVars = 0;
            // Fixpoint variables are named _x0, _x1 and so on. The counter is local to this call,
            // so each call restarts at _x0 independently of NextId.
            Func<Names.QName> fresh = () => Names.QName.NewBasicName(Names.InsertName("_x" + (fixVars++).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            SpecExpr ctl = ExistsCTL(ElimPast(phi, past), fresh);
            // The automaton's initial condition is only the past memories' start, because the CTL
            // formula carries the translated phi. Its state variables are the ones ExistsCTL
            // created through Abbreviate.
            return new Tuple<AutomatonSymb, SpecExpr>(OmegaOfAbbreviations(PastStart(past)), ctl);
        }

        /// <summary>
        /// The CTL formula of E phi: E over a disjunction splits, a state formula leaves E, E X
        /// phi = EX E phi, E F phi = mu x. E phi | EX x, and with a state formula a, E G a =
        /// nu x. a &amp; EX x, E [a SU b] = mu x. E b | a &amp; EX x, E [a WU b] the same with nu;
        /// negations move inwards first. Any other subformula is abbreviated (Abbreviate).
        /// </summary>
        internal static SpecExpr ExistsCTL(SpecExpr phi, Func<Names.QName> fresh)
        {
            Func<SpecExpr, SpecExpr> E = f => ExistsCTL(f, fresh);
            Func<SpecExpr, SpecExpr> not = SpecExpr.NewSpecNeg;
            Func<SpecExpr, SpecExpr, SpecExpr> or = (x, y) => Pair(SpecExpr.NewSpecDisj, x, y), and = (x, y) => Pair(SpecExpr.NewSpecConj, x, y);
            // fix(sign, body) draws a fresh x and returns the one-equation system x = body(EX x)
            // under that sign, with x as its value. fix(Mu, ex => p | ex) is mu x. p | EX x.
            Func<FixSign, Func<SpecExpr, SpecExpr>, SpecExpr> fix = (sign, body) =>
            {
                Names.QName x = fresh();
                SpecExpr ax = SpecExpr.NewAtom(BoolExpr.NewBoolVar(x));
                return SpecExpr.NewFixEqus(new Tuple<FSharpList<Tuple<FixSign, Names.QName, SpecExpr>>, SpecExpr>(ListModule.OfSeq(new[] { new Tuple<FixSign, Names.QName, SpecExpr>(sign, x, body(SpecExpr.NewEX(ax))) }), ax));
            };
            // A propositional formula is a state formula, so E of it is the formula itself.
            if (IsPropositional(phi))
            {
                return phi;
            }
            SpecExpr[] ops = Operands(phi);
            switch (phi.Tag)
            {
                case SpecExpr.Tags.SpecNeg:
                {
                    // A negation is pushed one level inward and translated again. Negations of
                    // other shapes, such as until or equivalence, leave the switch and are
                    // abbreviated as a whole at the end.
                    SpecExpr[] inner = Operands(ops[0]);
                    switch (ops[0].Tag)
                    {
                        case SpecExpr.Tags.SpecNeg: return E(inner[0]);
                        case SpecExpr.Tags.Next: return E(SpecExpr.NewNext(not(inner[0])));
                        case SpecExpr.Tags.Always: return E(SpecExpr.NewEventual(not(inner[0])));
                        case SpecExpr.Tags.Eventual: return E(SpecExpr.NewAlways(not(inner[0])));
                        case SpecExpr.Tags.SpecDisj: return E(and(not(inner[0]), not(inner[1])));
                        case SpecExpr.Tags.SpecConj: return E(or(not(inner[0]), not(inner[1])));
                        case SpecExpr.Tags.SpecImpl: return E(and(inner[0], not(inner[1])));
                    }
                    break;
                }
                case SpecExpr.Tags.SpecDisj: return or(E(ops[0]), E(ops[1]));
                // An implication is treated as !a | b, so E splits over it like a disjunction.
                case SpecExpr.Tags.SpecImpl: return or(E(not(ops[0])), E(ops[1]));
                case SpecExpr.Tags.SpecConj:
                    // E distributes over a conjunction only when one side is a state formula;
                    // otherwise the whole conjunction is abbreviated, since E (f & g) differs from
                    // E f & E g.
                    if (IsPropositional(ops[0])) return and(ops[0], E(ops[1]));
                    if (IsPropositional(ops[1])) return and(E(ops[0]), ops[1]);
                    break;
                case SpecExpr.Tags.Next: return SpecExpr.NewEX(E(ops[0]));
                // The operand is translated before fix draws its name, so inner fixpoint variables
                // get lower _x numbers.
                case SpecExpr.Tags.Eventual: { SpecExpr b = E(ops[0]); return fix(FixSign.Mu, ex => or(b, ex)); }
                case SpecExpr.Tags.Always:
                    // G with a temporal operand has no fixpoint form here and falls through to
                    // abbreviation.
                    if (IsPropositional(ops[0])) return fix(FixSign.Nu, ex => and(ops[0], ex));
                    break;
                case SpecExpr.Tags.StrongUntil:
                case SpecExpr.Tags.WeakUntil:
                    if (IsPropositional(ops[0]))
                    {
                        SpecExpr b = E(ops[1]);
                        // Strong until is a least fixpoint, so b must eventually come; weak until
                        // is a greatest fixpoint, so a may hold forever.
                        return fix(phi.IsStrongUntil ? FixSign.Mu : FixSign.Nu, ex => or(b, and(ops[0], ex)));
                    }
                    break;
                case SpecExpr.Tags.StrongBefore: case SpecExpr.Tags.WeakBefore: case SpecExpr.Tags.StrongWhen: case SpecExpr.Tags.WeakWhen:
                    return E(UntilForm(phi));
            }
            // Example: for E G F p, the operand of G is not propositional, so G F p is
            // abbreviated. Its constraints go into the automaton, and the CTL formula is just that
            // variable's atom.
            return SpecExpr.NewAtom(Abbreviate(phi));
        }

        /// <summary>
        /// Atoms and the four connectives over them. Any temporal, past or fixpoint node makes the
        /// whole formula non-propositional.
        /// </summary>
        internal static bool IsPropositional(SpecExpr phi)
        {
            switch (phi.Tag)
            {
                case SpecExpr.Tags.Atom: return true;
                case SpecExpr.Tags.SpecNeg: return IsPropositional(((SpecExpr.SpecNeg)phi).Item);
                case SpecExpr.Tags.SpecConj: return IsPropositional(((SpecExpr.SpecConj)phi).Item.Item1) && IsPropositional(((SpecExpr.SpecConj)phi).Item.Item2);
                case SpecExpr.Tags.SpecDisj: return IsPropositional(((SpecExpr.SpecDisj)phi).Item.Item1) && IsPropositional(((SpecExpr.SpecDisj)phi).Item.Item2);
                case SpecExpr.Tags.SpecImpl: return IsPropositional(((SpecExpr.SpecImpl)phi).Item.Item1) && IsPropositional(((SpecExpr.SpecImpl)phi).Item.Item2);
                case SpecExpr.Tags.SpecEqv: return IsPropositional(((SpecExpr.SpecEqv)phi).Item.Item1) && IsPropositional(((SpecExpr.SpecEqv)phi).Item.Item2);
                default: return false;
            }
        }

        /// <summary>
        /// Simplifies bottom up: double negation, constants in the connectives and under the
        /// temporal operators, and G G, F F, G F G, F G F collapse.
        /// </summary>
        public static SpecExpr SimplifyLTL(SpecExpr phi)
        {
            // constant yields the truth value of a constant atom and null otherwise, so comparing
            // a non-constant with true or false gives false.
            Func<SpecExpr, bool?> constant = f => f is SpecExpr.Atom at && at.Item is BoolExpr.BoolConst c ? c.Item : (bool?)null;
            SpecExpr T = SpecExpr.NewAtom(BoolExpr.NewBoolConst(true)), F = SpecExpr.NewAtom(BoolExpr.NewBoolConst(false));
            switch (phi.Tag)
            {
                case SpecExpr.Tags.SpecNeg:
                {
                    SpecExpr a = SimplifyLTL(((SpecExpr.SpecNeg)phi).Item);
                    if (a is SpecExpr.SpecNeg n) return n.Item;
                    // Double negation is removed after the operand is simplified, so !!G p becomes
                    // G p.
                    if (constant(a) != null) return constant(a).Value ? F : T;
                    return SpecExpr.NewSpecNeg(a);
                }
                case SpecExpr.Tags.SpecConj:
                {
                    SpecExpr a = SimplifyLTL(((SpecExpr.SpecConj)phi).Item.Item1), b = SimplifyLTL(((SpecExpr.SpecConj)phi).Item.Item2);
                    if (constant(a) == false || constant(b) == false) return F;
                    // Equal operands collapse into one: p & p gives p. The disjunction below does
                    // the same.
                    if (constant(a) == true || a.Equals(b)) return b;
                    if (constant(b) == true) return a;
                    return Pair(SpecExpr.NewSpecConj, a, b);
                }
                case SpecExpr.Tags.SpecDisj:
                {
                    SpecExpr a = SimplifyLTL(((SpecExpr.SpecDisj)phi).Item.Item1), b = SimplifyLTL(((SpecExpr.SpecDisj)phi).Item.Item2);
                    if (constant(a) == true || constant(b) == true) return T;
                    if (constant(a) == false || a.Equals(b)) return b;
                    if (constant(b) == false) return a;
                    return Pair(SpecExpr.NewSpecDisj, a, b);
                }
                case SpecExpr.Tags.SpecImpl:
                {
                    SpecExpr a = SimplifyLTL(((SpecExpr.SpecImpl)phi).Item.Item1), b = SimplifyLTL(((SpecExpr.SpecImpl)phi).Item.Item2);
                    if (constant(a) == false || constant(b) == true || a.Equals(b)) return T;
                    if (constant(a) == true) return b;
                    // a -> false becomes !a, simplified again so that a negated a loses its double
                    // negation.
                    if (constant(b) == false) return SimplifyLTL(SpecExpr.NewSpecNeg(a));
                    return Pair(SpecExpr.NewSpecImpl, a, b);
                }
                case SpecExpr.Tags.SpecEqv:
                {
                    SpecExpr a = SimplifyLTL(((SpecExpr.SpecEqv)phi).Item.Item1), b = SimplifyLTL(((SpecExpr.SpecEqv)phi).Item.Item2);
                    if (a.Equals(b)) return T;
                    if (constant(a) == true) return b;
                    if (constant(b) == true) return a;
                    return Pair(SpecExpr.NewSpecEqv, a, b);
                }
                case SpecExpr.Tags.Next:
                {
                    SpecExpr a = SimplifyLTL(((SpecExpr.Next)phi).Item);
                    // X of a constant is that constant.
                    return constant(a) != null ? a : SpecExpr.NewNext(a);
                }
                case SpecExpr.Tags.Always:
                {
                    SpecExpr a = SimplifyLTL(((SpecExpr.Always)phi).Item);
                    // G of a constant is the constant, G G a is G a, and G F G a is F G a; the
                    // already simplified operand is returned.
                    if (constant(a) != null || a is SpecExpr.Always) return a;
                    if (a is SpecExpr.Eventual ev && ev.Item is SpecExpr.Always) return a;
                    return SpecExpr.NewAlways(a);
                }
                case SpecExpr.Tags.Eventual:
                {
                    SpecExpr a = SimplifyLTL(((SpecExpr.Eventual)phi).Item);
                    // Likewise F F a is F a, and F G F a is G F a.
                    if (constant(a) != null || a is SpecExpr.Eventual) return a;
                    if (a is SpecExpr.Always al && al.Item is SpecExpr.Eventual) return a;
                    return SpecExpr.NewEventual(a);
                }
                case SpecExpr.Tags.StrongUntil:
                {
                    SpecExpr a = SimplifyLTL(((SpecExpr.StrongUntil)phi).Item.Item1), b = SimplifyLTL(((SpecExpr.StrongUntil)phi).Item.Item2);
                    // A constant goal decides the until: a U true is true and a U false is false.
                    // With a true the result is F b, with a false it is b.
                    if (constant(b) != null) return b;
                    if (constant(a) == true) return SpecExpr.NewEventual(b);
                    if (constant(a) == false) return b;
                    return Pair(SpecExpr.NewStrongUntil, a, b);
                }
                case SpecExpr.Tags.WeakUntil:
                {
                    SpecExpr a = SimplifyLTL(((SpecExpr.WeakUntil)phi).Item.Item1), b = SimplifyLTL(((SpecExpr.WeakUntil)phi).Item.Item2);
                    if (constant(b) == true || constant(a) == true) return T;
                    // a W false is G a, simplified again so that shapes such as G G collapse.
                    if (constant(b) == false) return SimplifyLTL(SpecExpr.NewAlways(a));
                    if (constant(a) == false) return b;
                    return Pair(SpecExpr.NewWeakUntil, a, b);
                }
                default:
                    // Atoms, before, when and past formulas are returned untouched, subformulas
                    // included.
                    return phi;
            }
        }

        /// <summary>
        /// A step whose map has no entry for v prints an empty cell; otherwise 1 or 0.
        /// </summary>
        internal static string ValueOf(FSharpMap<BoolExpr, bool> m, BoolExpr v) => m.TryFind(v) == null ? "" : m[v] ? "1" : "0";

        /// <summary>The rows of a run table: the inputs, then the state variables with what they abbreviate.</summary>
        internal static List<Tuple<string, BoolExpr>> RunTableRows(AutomatonSymb aut, Func<int, string> explain)
        {
            // Input rows come first, labelled by the variable's text. State rows follow in
            // ascending name index, because F# sets enumerate in order, each labelled with its
            // variable and explain's text.
            List<Tuple<string, BoolExpr>> rows = aut.complVars.Select(v => new Tuple<string, BoolExpr>(v.ToString(), v)).ToList();
            foreach (int i in aut.atomsVars)
            {
                BoolExpr q = BoolExpr.NewBoolVar(Names.QName.NewBasicName(i));
                rows.Add(new Tuple<string, BoolExpr>(q.ToString() + explain(i), q));
            }
            return rows;
        }

        /// <summary>
        /// Writes an accepting run (initPath, then cyclePath repeated) as a LaTeX array: one row
        /// per input and state variable (with showS's text for the latter), one column per step,
        /// the cycle's columns after a double rule.
        /// </summary>
        public static void PrintCounterExampleAsLatexTable(TextWriter ostr, AutomatonSymb aut, FSharpMap<int, string> showS, FSharpList<FSharpMap<BoolExpr, bool>> initPath, FSharpList<FSharpMap<BoolExpr, bool>> cyclePath)
        {
            List<Tuple<string, BoolExpr>> rows = RunTableRows(aut, i => showS.TryFind(i) == null ? "" : " = " + showS[i]);
            // Column layout: one l column for labels, one c per prefix step, a double rule, then
            // one c per cycle step. With 2 prefix steps and 1 cycle step it is {|l|cc||c|}.
            ostr.Write("\\begin{array}{|l|" + new string('c', initPath.Length) + "||" + new string('c', cyclePath.Length) + "|}\n\\hline\n");
            // Step numbers run on from the prefix into the cycle: 0, 1 and 2 in that example.
            ostr.Write(" & " + string.Join(" & ", Enumerable.Range(0, initPath.Length + cyclePath.Length)) + " \\\\\n\\hline\n");
            foreach (Tuple<string, BoolExpr> row in rows)
            {
                // Each row concatenates the prefix maps and the cycle maps in order, one cell per
                // step.
                ostr.Write(row.Item1 + " & " + string.Join(" & ", initPath.Concat(cyclePath).Select(m => ValueOf(m, row.Item2))) + " \\\\\n");
            }
            ostr.Write("\\hline\n\\end{array}\n");
        }

        /// <summary>Like PrintCounterExampleAsLatexTable, as an HTML table on standard output.</summary>
        public static void PrintCounterExampleAsHtmlTable(AutomatonSymb aut, FSharpMap<int, SpecExpr> showS, FSharpList<FSharpMap<BoolExpr, bool>> initPath, FSharpList<FSharpMap<BoolExpr, bool>> cyclePath)
        {
            // Always writes to Console.Out. The explanations of state variables are HTML-encoded
            // because a formula's text may contain characters such as < or &.
            TextWriter ostr = Console.Out;
            List<Tuple<string, BoolExpr>> rows = RunTableRows(aut, i => showS.TryFind(i) == null ? "" : " = " + System.Net.WebUtility.HtmlEncode(showS[i].ToString()));
            ostr.Write("<table border=\"1\">\n<tr><th></th>");
            for (int t = 0; t < initPath.Length + cyclePath.Length; t++)
            {
                // Cycle step headers get a grey background to mark where the repeated part starts.
                ostr.Write(t < initPath.Length ? "<th>{0}</th>" : "<th style=\"background-color:#ddd\">{0}</th>", t);
            }
            ostr.Write("</tr>\n");
            foreach (Tuple<string, BoolExpr> row in rows)
            {
                ostr.Write("<tr><td>" + row.Item1 + "</td>" + string.Concat(initPath.Concat(cyclePath).Select(m => "<td>" + ValueOf(m, row.Item2) + "</td>")) + "</tr>\n");
            }
            ostr.Write("</table>\n");
        }

        /// <summary>How a state variable of a formula's automaton constrains the runs.</summary>
        [Serializable]
        public sealed class ConstraintType : IEquatable<ConstraintType>, System.Collections.IStructuralEquatable, IComparable<ConstraintType>, IComparable, System.Collections.IStructuralComparable
        {
            /// <summary>
            /// Tag numbers of the two cases; CompareTo orders Safety before Liveness.
            /// </summary>
            public static class Tags
            {
                public const int Safety = 0;
                public const int Liveness = 1;
            }

            /// <summary>
            /// The only state of an instance; equality, hashing and ordering all use it, so
            /// instances with the same tag behave alike.
            /// </summary>
            internal readonly int _tag;

            internal ConstraintType(int tag) { _tag = tag; }

            public int Tag => _tag;

            /// <summary>
            /// Shared instances returned by Safety and Liveness. Since the constructor is internal,
            /// code outside the assembly gets only these.
            /// </summary>
            internal static readonly ConstraintType _unique_Safety = new ConstraintType(0);
            internal static readonly ConstraintType _unique_Liveness = new ConstraintType(1);

            /// <summary>No fairness constraint: the transition equation suffices.</summary>
            public static ConstraintType Safety => _unique_Safety;
            /// <summary>The variable must not stay true forever (an eventuality must be met).</summary>
            public static ConstraintType Liveness => _unique_Liveness;

            public bool IsSafety => _tag == 0;
            public bool IsLiveness => _tag == 1;

            /// <summary>
            /// A null argument sorts before any instance. The object overloads cast, so an argument
            /// of another type raises InvalidCastException.
            /// </summary>
            public int CompareTo(ConstraintType obj) => obj == null ? 1 : _tag.CompareTo(obj._tag);
            public int CompareTo(object obj) => CompareTo((ConstraintType)obj);
            public int CompareTo(object obj, System.Collections.IComparer comp) => CompareTo((ConstraintType)obj);
            public int GetHashCode(System.Collections.IEqualityComparer comp) => _tag;
            public override int GetHashCode() => _tag;
            public bool Equals(object obj, System.Collections.IEqualityComparer comp) => Equals(obj as ConstraintType);
            /// <summary>
            /// A null argument, or one of another type (which as turns into null), gives false.
            /// </summary>
            public bool Equals(ConstraintType obj) => obj != null && _tag == obj._tag;
            public override bool Equals(object obj) => Equals(obj as ConstraintType);
        }
    }
}
