/*
 * Builds, walks, prints and compares the temporal and fixpoint formulas of the specification
 * language. The folding constructors (negation, conjunction, disjunction, G, F) reduce Boolean
 * constants before they wrap an operand. BinaryItem and UnaryItem split a formula into its
 * operands, and MapSubSpecs, FVarsSpecExpr and the substitutions rely on that split while handling
 * atoms, fixpoint equations and automata themselves. The substitutions drop the names a fixpoint
 * block binds from their map and throw InternalException on capture. Two printers turn a formula
 * into text: a recursive LaTeX writer, and a precedence printer built eagerly from the operands'
 * printers and run by ToString. ProofGoal is a two-case union with structural equality, hashing
 * and ordering over its fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using HashCompare = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare;
using StrFn = Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>;
using PrnFn = Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>;
using PrecPrn = Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>;
using TypedVar = System.Tuple<Cyvenia.Core.Names.QName, Cyvenia.Core.Types.QType>;
using FixEntry = System.Tuple<Cyvenia.Core.Specifications.FixSign, Cyvenia.Core.Names.QName, Cyvenia.Core.Specifications.SpecExpr>;

namespace Cyvenia.Core
{
    public static partial class Specifications
    {
        /// <summary>
        /// The Boolean constant true (one shared instance, see BoolConstants).
        /// </summary>
        public static Expressions.BoolExpr True => global::App.Configuration.BoolConstants.TrueConst;

        /// <summary>
        /// The constant of an atom that holds a Boolean constant, or null for any other formula.
        /// </summary>
        private static FSharpOption<bool> ConstOfSpec(SpecExpr phi)
        {
            // Both tests are needed. Only an Atom whose BoolExpr is a BoolConst counts, so an atom
            // that holds a variable or any other Boolean expression falls through to null.
            if (phi is SpecExpr.Atom && ((SpecExpr.Atom)phi).item is Expressions.BoolExpr.BoolConst)
            {
                // Wraps the constant in Some. Callers compare the option against null because the
                // F# None value is represented by null.
                return FSharpOption<bool>.Some(((Expressions.BoolExpr.BoolConst)((SpecExpr.Atom)phi).item).item);
            }
            // Because null is the F# None, the test ConstOfSpec(phi) != null in the callers means
            // that phi is a constant atom.
            return null;
        }

        /// <summary>
        /// Builds the atom true or false. MkSpecNeg uses it for a negated constant, which is a new
        /// value and not one of its operands.
        /// </summary>
        private static SpecExpr SpecConst(bool b)
        {
            return SpecExpr.NewAtom(Expressions.BoolExpr.NewBoolConst(b));
        }

        /// <summary>
        /// Negation that folds a constant atom and removes a double negation.
        /// </summary>
        public static SpecExpr MkSpecNeg(SpecExpr phi)
        {
            // Example: phi = Atom(BoolConst true) gives c = Some true, and the result is a fresh
            // atom false. Constants are folded before the double-negation test below.
            FSharpOption<bool> c = ConstOfSpec(phi);
            if (c != null)
            {
                return SpecConst(!c.Value);
            }
            // Only one negation is peeled off. For phi = neg p the result is p, and p itself is
            // not normalised further.
            if (phi is SpecExpr.SpecNeg)
            {
                return ((SpecExpr.SpecNeg)phi).item;
            }
            // Anything else is wrapped as it is, including a negated conjunction; the negation is
            // not pushed inward.
            return SpecExpr.NewSpecNeg(phi);
        }

        /// <summary>
        /// Conjunction that folds constant atoms (true is the unit, false absorbs) and equal
        /// operands.
        /// </summary>
        public static SpecExpr MkSpecConj(SpecExpr phi, SpecExpr psi)
        {
            // The left constant is tested before the right one, so with two constants phi decides
            // the result. true and x returns x itself, even when x is a constant too; false and x
            // returns phi, the false atom.
            FSharpOption<bool> c1 = ConstOfSpec(phi);
            if (c1 != null)
            {
                // An existing operand is returned rather than a new atom, so the result may share
                // structure with the arguments.
                return c1.Value ? psi : phi;
            }
            FSharpOption<bool> c2 = ConstOfSpec(psi);
            if (c2 != null)
            {
                // Example: MkSpecConj(p, false) returns psi, the false atom, and MkSpecConj(p,
                // true) returns p.
                return c2.Value ? phi : psi;
            }
            // Structural equality through the F# generic comparer, so two equal formulas built
            // separately fold to one operand. p and neg p are not recognised as contradictory, and
            // the test runs only after both constant tests have failed.
            if (phi.Equals(psi, LanguagePrimitives.GenericEqualityComparer))
            {
                return phi;
            }
            // No reordering or flattening happens. MkSpecConj(a, MkSpecConj(b, c)) keeps its
            // nested shape, and an equal operand is found only when both sides are equal as
            // wholes.
            return SpecExpr.NewSpecConj(Tuple.Create(phi, psi));
        }

        /// <summary>
        /// Disjunction that folds constant atoms (false is the unit, true absorbs) and equal
        /// operands.
        /// </summary>
        public static SpecExpr MkSpecDisj(SpecExpr phi, SpecExpr psi)
        {
            // This mirrors MkSpecConj with the roles of true and false swapped. true or x returns
            // phi, the true atom, and false or x returns x.
            FSharpOption<bool> c1 = ConstOfSpec(phi);
            if (c1 != null)
            {
                return c1.Value ? phi : psi;
            }
            FSharpOption<bool> c2 = ConstOfSpec(psi);
            if (c2 != null)
            {
                // Example: MkSpecDisj(p, true) returns psi, the true atom, and MkSpecDisj(p,
                // false) returns p.
                return c2.Value ? psi : phi;
            }
            // Same structural equality test as in MkSpecConj. It is reached only when neither
            // operand is a constant atom.
            if (phi.Equals(psi, LanguagePrimitives.GenericEqualityComparer))
            {
                return phi;
            }
            return SpecExpr.NewSpecDisj(Tuple.Create(phi, psi));
        }

        /// <summary>
        /// G phi; a constant is its own invariant and G G phi is G phi.
        /// </summary>
        public static SpecExpr MkAlways(SpecExpr phi)
        {
            // Only an outermost Always collapses, so F G p or neg G p are wrapped again. A
            // constant atom is returned as it is rather than wrapped.
            if (ConstOfSpec(phi) != null || phi is SpecExpr.Always)
            {
                return phi;
            }
            return SpecExpr.NewAlways(phi);
        }

        /// <summary>
        /// F phi; a constant stays as it is and F F phi is F phi.
        /// </summary>
        public static SpecExpr MkEventual(SpecExpr phi)
        {
            // As in MkAlways, only the outermost case is tested, so MkEventual(G F p) gives F G F
            // p.
            if (ConstOfSpec(phi) != null || phi is SpecExpr.Eventual)
            {
                return phi;
            }
            return SpecExpr.NewEventual(phi);
        }

        /// <summary>
        /// Rebuilds a formula whose direct subformulas are mapped by f; atoms, fixpoint equations
        /// and automata are left to the caller.
        /// </summary>
        private static SpecExpr MapSubSpecs(FSharpFunc<SpecExpr, SpecExpr> f, SpecExpr phi)
        {
            // Unary cases are rebuilt with the raw constructors, not with MkSpecNeg or MkAlways,
            // so nothing is folded. If f turns the operand of a negation into true, the result is
            // neg true.
            switch (phi.Tag)
            {
                case SpecExpr.Tags.SpecNeg: return SpecExpr.NewSpecNeg(f.Invoke(((SpecExpr.SpecNeg)phi).item));
                case SpecExpr.Tags.ExistsPath: return SpecExpr.NewExistsPath(f.Invoke(((SpecExpr.ExistsPath)phi).item));
                case SpecExpr.Tags.ForallPath: return SpecExpr.NewForallPath(f.Invoke(((SpecExpr.ForallPath)phi).item));
                case SpecExpr.Tags.EX: return SpecExpr.NewEX(f.Invoke(((SpecExpr.EX)phi).item));
                case SpecExpr.Tags.AX: return SpecExpr.NewAX(f.Invoke(((SpecExpr.AX)phi).item));
                case SpecExpr.Tags.EY: return SpecExpr.NewEY(f.Invoke(((SpecExpr.EY)phi).item));
                case SpecExpr.Tags.AY: return SpecExpr.NewAY(f.Invoke(((SpecExpr.AY)phi).item));
                case SpecExpr.Tags.Next: return SpecExpr.NewNext(f.Invoke(((SpecExpr.Next)phi).item));
                case SpecExpr.Tags.Always: return SpecExpr.NewAlways(f.Invoke(((SpecExpr.Always)phi).item));
                case SpecExpr.Tags.Eventual: return SpecExpr.NewEventual(f.Invoke(((SpecExpr.Eventual)phi).item));
                case SpecExpr.Tags.PastStrongNext: return SpecExpr.NewPastStrongNext(f.Invoke(((SpecExpr.PastStrongNext)phi).item));
                case SpecExpr.Tags.PastAlways: return SpecExpr.NewPastAlways(f.Invoke(((SpecExpr.PastAlways)phi).item));
                case SpecExpr.Tags.PastEventual: return SpecExpr.NewPastEventual(f.Invoke(((SpecExpr.PastEventual)phi).item));
                case SpecExpr.Tags.PastWeakNext: return SpecExpr.NewPastWeakNext(f.Invoke(((SpecExpr.PastWeakNext)phi).item));
                case SpecExpr.Tags.FiniteStar: return SpecExpr.NewFiniteStar(f.Invoke(((SpecExpr.FiniteStar)phi).item));
                case SpecExpr.Tags.OmegaStar: return SpecExpr.NewOmegaStar(f.Invoke(((SpecExpr.OmegaStar)phi).item));
            }
            // Every case that is not unary arrives here. BinaryItem returns null for atoms,
            // fixpoint equations and automata, which come back unchanged, so a caller that must
            // enter them has to handle them before calling MapSubSpecs.
            Tuple<SpecExpr, SpecExpr> p = BinaryItem(phi);
            if (p == null)
            {
                return phi;
            }
            // The left operand is mapped before the right one. This order matters only if f has
            // side effects.
            Tuple<SpecExpr, SpecExpr> q = Tuple.Create(f.Invoke(p.Item1), f.Invoke(p.Item2));
            // This second switch picks the constructor for the mapped pair. Its tags must match
            // the binary cases of BinaryItem.
            switch (phi.Tag)
            {
                case SpecExpr.Tags.SpecConj: return SpecExpr.NewSpecConj(q);
                case SpecExpr.Tags.SpecDisj: return SpecExpr.NewSpecDisj(q);
                case SpecExpr.Tags.SpecImpl: return SpecExpr.NewSpecImpl(q);
                case SpecExpr.Tags.SpecEqv: return SpecExpr.NewSpecEqv(q);
                case SpecExpr.Tags.StrongUntil: return SpecExpr.NewStrongUntil(q);
                case SpecExpr.Tags.StrongBefore: return SpecExpr.NewStrongBefore(q);
                case SpecExpr.Tags.StrongWhen: return SpecExpr.NewStrongWhen(q);
                case SpecExpr.Tags.WeakUntil: return SpecExpr.NewWeakUntil(q);
                case SpecExpr.Tags.WeakBefore: return SpecExpr.NewWeakBefore(q);
                case SpecExpr.Tags.WeakWhen: return SpecExpr.NewWeakWhen(q);
                case SpecExpr.Tags.PastStrongUntil: return SpecExpr.NewPastStrongUntil(q);
                case SpecExpr.Tags.PastStrongBefore: return SpecExpr.NewPastStrongBefore(q);
                case SpecExpr.Tags.PastStrongWhen: return SpecExpr.NewPastStrongWhen(q);
                case SpecExpr.Tags.PastWeakUntil: return SpecExpr.NewPastWeakUntil(q);
                case SpecExpr.Tags.PastWeakBefore: return SpecExpr.NewPastWeakBefore(q);
                case SpecExpr.Tags.PastWeakWhen: return SpecExpr.NewPastWeakWhen(q);
                // Reached only for Concat, the one binary case of BinaryItem that is not listed
                // above.
                default: return SpecExpr.NewConcat(q);
            }
        }

        /// <summary>
        /// The operand pair of a binary case, or null for the other cases.
        /// </summary>
        private static Tuple<SpecExpr, SpecExpr> BinaryItem(SpecExpr phi)
        {
            // This case list must stay in step with MapSubSpecs and FVarsSpecExpr. There, a binary
            // case missing here would be treated as unary or left unchanged.
            switch (phi.Tag)
            {
                case SpecExpr.Tags.SpecConj: return ((SpecExpr.SpecConj)phi).item;
                case SpecExpr.Tags.SpecDisj: return ((SpecExpr.SpecDisj)phi).item;
                case SpecExpr.Tags.SpecImpl: return ((SpecExpr.SpecImpl)phi).item;
                case SpecExpr.Tags.SpecEqv: return ((SpecExpr.SpecEqv)phi).item;
                case SpecExpr.Tags.StrongUntil: return ((SpecExpr.StrongUntil)phi).item;
                case SpecExpr.Tags.StrongBefore: return ((SpecExpr.StrongBefore)phi).item;
                case SpecExpr.Tags.StrongWhen: return ((SpecExpr.StrongWhen)phi).item;
                case SpecExpr.Tags.WeakUntil: return ((SpecExpr.WeakUntil)phi).item;
                case SpecExpr.Tags.WeakBefore: return ((SpecExpr.WeakBefore)phi).item;
                case SpecExpr.Tags.WeakWhen: return ((SpecExpr.WeakWhen)phi).item;
                case SpecExpr.Tags.PastStrongUntil: return ((SpecExpr.PastStrongUntil)phi).item;
                case SpecExpr.Tags.PastStrongBefore: return ((SpecExpr.PastStrongBefore)phi).item;
                case SpecExpr.Tags.PastStrongWhen: return ((SpecExpr.PastStrongWhen)phi).item;
                case SpecExpr.Tags.PastWeakUntil: return ((SpecExpr.PastWeakUntil)phi).item;
                case SpecExpr.Tags.PastWeakBefore: return ((SpecExpr.PastWeakBefore)phi).item;
                case SpecExpr.Tags.PastWeakWhen: return ((SpecExpr.PastWeakWhen)phi).item;
                case SpecExpr.Tags.Concat: return ((SpecExpr.Concat)phi).item;
            }
            // null marks atoms, fixpoint equations, automata and the unary cases.
            return null;
        }

        /// <summary>
        /// The only operand of a unary case, or null for the other cases.
        /// </summary>
        private static SpecExpr UnaryItem(SpecExpr phi)
        {
            // Counterpart of BinaryItem for the one-operand cases. FVarsSpecExpr uses both lists
            // to walk every operator that binds nothing.
            switch (phi.Tag)
            {
                case SpecExpr.Tags.SpecNeg: return ((SpecExpr.SpecNeg)phi).item;
                case SpecExpr.Tags.ExistsPath: return ((SpecExpr.ExistsPath)phi).item;
                case SpecExpr.Tags.ForallPath: return ((SpecExpr.ForallPath)phi).item;
                case SpecExpr.Tags.EX: return ((SpecExpr.EX)phi).item;
                case SpecExpr.Tags.AX: return ((SpecExpr.AX)phi).item;
                case SpecExpr.Tags.EY: return ((SpecExpr.EY)phi).item;
                case SpecExpr.Tags.AY: return ((SpecExpr.AY)phi).item;
                case SpecExpr.Tags.Next: return ((SpecExpr.Next)phi).item;
                case SpecExpr.Tags.Always: return ((SpecExpr.Always)phi).item;
                case SpecExpr.Tags.Eventual: return ((SpecExpr.Eventual)phi).item;
                case SpecExpr.Tags.PastStrongNext: return ((SpecExpr.PastStrongNext)phi).item;
                case SpecExpr.Tags.PastAlways: return ((SpecExpr.PastAlways)phi).item;
                case SpecExpr.Tags.PastEventual: return ((SpecExpr.PastEventual)phi).item;
                case SpecExpr.Tags.PastWeakNext: return ((SpecExpr.PastWeakNext)phi).item;
                case SpecExpr.Tags.FiniteStar: return ((SpecExpr.FiniteStar)phi).item;
                case SpecExpr.Tags.OmegaStar: return ((SpecExpr.OmegaStar)phi).item;
            }
            // null for atoms, fixpoint equations, automata and the binary cases. FVarsSpecExpr
            // calls this only after it has handled all of those.
            return null;
        }

        /// <summary>
        /// Turns each state index into a typed variable through toVar. Indices that map to the same
        /// pair merge into one element of the result set.
        /// </summary>
        private static FSharpSet<TypedVar> BoolVarsOfIndices(FSharpFunc<int, TypedVar> toVar, FSharpSet<int> indices)
        {
            return SetModule.Map<int, TypedVar>(toVar, indices);
        }

        /// <summary>
        /// Unions the free variables of every expression in bs. An empty bs gives the empty set.
        /// </summary>
        private static FSharpSet<TypedVar> FVarsOfBoolSet(FSharpFunc<Expressions.BoolExpr, FSharpSet<TypedVar>> fv, FSharpSet<Expressions.BoolExpr> bs)
        {
            return SetModule.UnionMany<TypedVar>(SetModule.Map<Expressions.BoolExpr, FSharpSet<TypedVar>>(fv, bs));
        }

        /// <summary>
        /// Free variables of a formula with their types. Fixpoint equations bind their names and
        /// automata bind their state variables (and a deterministic automaton also the names of its
        /// transition equations); all of these are typed bool.
        /// </summary>
        public static FSharpSet<TypedVar> FVarsSpecExpr(SpecExpr phi)
        {
            // The binding cases come first because they must subtract the names they bind. Every
            // other case only unions its operands' variables.
            switch (phi.Tag)
            {
                case SpecExpr.Tags.Atom:
                    return Expressions.FVarsBoolExpr(((SpecExpr.Atom)phi).item);
                case SpecExpr.Tags.FixEqus:
                    {
                        FSharpList<FixEntry> eqs = ((SpecExpr.FixEqus)phi).item.Item1;
                        SpecExpr body = ((SpecExpr.FixEqus)phi).item.Item2;
                        // Bound names are collected as name and type pairs, so the later set
                        // difference removes only a free occurrence that has both the same name
                        // and the same type.
                        FSharpSet<TypedVar> bound = SetModule.OfList<TypedVar>(ListModule.Map<FixEntry, TypedVar>(FixEntryBoolType.Instance, eqs));
                        // The equations' right-hand sides are in the scope of the binders, as is
                        // the body. A name that is used in one equation and defined by any
                        // equation of the same block is therefore not free, whatever the order of
                        // the equations.
                        FSharpSet<TypedVar> free = SetModule.UnionMany<TypedVar>(ListModule.Map<FixEntry, FSharpSet<TypedVar>>(FixSpecFreeVars.Instance, eqs)) + FVarsSpecExpr(body);
                        // Example: the block mu x. (x or p) with body x gives free {x, p} and
                        // bound {x}, so the result is {p}, each with its type.
                        return free - bound;
                    }
                case SpecExpr.Tags.ExistsAuto:
                case SpecExpr.Tags.ForallAuto:
                    {
                        // Both quantified automaton cases share one record type. The case decides
                        // which variable helper and which free-variable helper are used below.
                        AutomatonSymb a = phi.IsExistsAuto ? ((SpecExpr.ExistsAuto)phi).item : ((SpecExpr.ForallAuto)phi).item;
                        // atomsVars are integer indices. They become the bound variables of the
                        // automaton.
                        FSharpSet<TypedVar> bound = BoolVarsOfIndices(phi.IsExistsAuto ? (FSharpFunc<int, TypedVar>)IndexToBoolVar.Instance : IndexToBoolVarAlt.Instance, a.atomsVars);
                        FSharpFunc<Expressions.BoolExpr, FSharpSet<TypedVar>> fv = phi.IsExistsAuto ? (FSharpFunc<Expressions.BoolExpr, FSharpSet<TypedVar>>)BoolExprFreeVars.Instance : BoolExprVarSet.Instance;
                        // Free variables come from every expression set and every constraint of
                        // the automaton record. The state variables are removed from the union
                        // afterwards, so a constraint that mentions a state does not leak it.
                        FSharpSet<TypedVar> free = FVarsOfBoolSet(fv, a.complVars) + FVarsOfBoolSet(fv, a.now2nextMap) + FVarsOfBoolSet(fv, a.Gconjs)
                            + fv.Invoke(a.envConstrs) + fv.Invoke(a.sysConstrs) + fv.Invoke(a.sysOrNxt);
                        return free - bound;
                    }
                case SpecExpr.Tags.DetermAuto:
                    {
                        DetAutomatonSymb d = ((SpecExpr.DetermAuto)phi).item;
                        FSharpFunc<Expressions.BoolExpr, FSharpSet<TypedVar>> fv = BoolExprVarSetAlt.Instance;
                        // A deterministic automaton binds its state indices and also the variable
                        // of each transition equation.
                        FSharpSet<TypedVar> bound = BoolVarsOfIndices(IndexToBoolVarAlt.Instance, d.StateIds)
                            + SetModule.Map<TransEqu, TypedVar>(TransEquVarName.Instance, d.Transitions);
                        // Literals, the right-hand sides of transitions and outputs, the guard and
                        // the condition all contribute. The transitions' own variables are then
                        // removed by the difference.
                        FSharpSet<TypedVar> free = FVarsOfBoolSet(fv, d.PositiveLiterals) + FVarsOfBoolSet(fv, d.NegativeLiterals) + FVarsOfBoolSet(fv, d.ExtraLiterals)
                            + SetModule.UnionMany<TypedVar>(SetModule.Map<TransEqu, FSharpSet<TypedVar>>(TransEquFreeVars.Instance, d.Transitions))
                            + SetModule.UnionMany<TypedVar>(SetModule.Map<OutputEqu, FSharpSet<TypedVar>>(OutputEquFreeVars.Instance, d.Outputs))
                            + fv.Invoke(d.Guard) + fv.Invoke(d.Condition);
                        return free - bound;
                    }
            }
            // The remaining cases are plain operators that bind nothing, so the variables of their
            // operands are unioned.
            Tuple<SpecExpr, SpecExpr> p = BinaryItem(phi);
            if (p != null)
            {
                return FVarsSpecExpr(p.Item1) + FVarsSpecExpr(p.Item2);
            }
            // For a unary case, the variables of its single operand are returned.
            return FVarsSpecExpr(UnaryItem(phi));
        }

        /// <summary>
        /// Replaces the atoms that are a variable of the map's domain by the map's formula.
        /// Fixpoint equations keep their binders: their names leave the map, and a substituted
        /// formula whose free variables would be captured by a binder raises InternalException.
        /// </summary>
        public static SpecExpr SubstSpecExpr(FSharpMap<Names.QName, SpecExpr> subst, SpecExpr phi)
        {
            // Substitution is a single pass. A formula taken from the map is inserted as it is and
            // is not substituted again.
            switch (phi.Tag)
            {
                case SpecExpr.Tags.Atom:
                    {
                        Expressions.BoolExpr b = ((SpecExpr.Atom)phi).item;
                        // Only an atom that is exactly a Boolean variable is replaced. A variable
                        // inside a larger Boolean expression stays unchanged; SubstAtoms reaches
                        // those.
                        if (b is Expressions.BoolExpr.BoolVar && subst.ContainsKey(((Expressions.BoolExpr.BoolVar)b).item))
                        {
                            return subst[((Expressions.BoolExpr.BoolVar)b).item];
                        }
                        return phi;
                    }
                case SpecExpr.Tags.FixEqus:
                    {
                        FSharpList<FixEntry> eqs = ((SpecExpr.FixEqus)phi).item.Item1;
                        // The names defined by the equations shadow the map in the whole block,
                        // equations and body alike.
                        FSharpSet<TypedVar> bound = SetModule.OfList<TypedVar>(ListModule.Map<FixEntry, TypedVar>(FixEntryBoolTypeAlt.Instance, eqs));
                        FSharpMap<Names.QName, SpecExpr> inner = subst;
                        // Removing a name that is not in the map leaves the map unchanged, so the
                        // bound names need not occur in it.
                        foreach (TypedVar v in bound)
                        {
                            inner = inner.Remove(v.Item1);
                        }
                        // Collects the free variables of every formula still left in the map.
                        // These are the variables that would end up under the block's binders.
                        FSharpSet<TypedVar> range = MapModule.Fold<Names.QName, SpecExpr, FSharpSet<TypedVar>>(SpecExprVarAccumulator<Names.QName>.Instance, SetModule.Empty<TypedVar>(), inner);
                        // Example: the map {y -> x} and a block that binds x. y stays in the map,
                        // its formula's free x meets the bound x, and the call throws instead of
                        // renaming. As in FVarsSpecExpr, only pairs with equal name and type
                        // count.
                        if (!SetModule.Intersect<TypedVar>(range, bound).IsEmpty)
                        {
                            throw new Global.InternalException("SubstSpecExpr: substitution captured by a fixpoint variable");
                        }
                        // Equations and body are rewritten with the reduced map, and the order of
                        // the equations is kept.
                        return SpecExpr.NewFixEqus(Tuple.Create(ListModule.Map<FixEntry, FixEntry>(new SpecSubstitution(inner), eqs), SubstSpecExpr(inner, ((SpecExpr.FixEqus)phi).item.Item2)));
                    }
                case SpecExpr.Tags.ExistsAuto:
                case SpecExpr.Tags.ForallAuto:
                case SpecExpr.Tags.DetermAuto:
                    // Automata are returned unchanged, so no name inside them is substituted.
                    return phi;
            }
            // Operators bind nothing, so the same map is passed down to every operand.
            return MapSubSpecs(FuncConvert.FromFunc<SpecExpr, SpecExpr>(x => SubstSpecExpr(subst, x)), phi);
        }

        /// <summary>
        /// Substitutes expressions for variables inside every atom (Expressions.SubstBool). The
        /// names bound by fixpoint equations leave the map; capture raises InternalException.
        /// Automata are left unchanged.
        /// </summary>
        public static SpecExpr SubstAtoms(FSharpMap<Names.QName, Expressions.Expr> subst, SpecExpr phi)
        {
            // Mirrors SubstSpecExpr, but the map holds expressions, and the substitution happens
            // inside every atom through Expressions.SubstBool rather than by replacing whole
            // atoms.
            switch (phi.Tag)
            {
                case SpecExpr.Tags.Atom:
                    // Every atom is rebuilt, even one that mentions no variable of the map.
                    return SpecExpr.NewAtom(Expressions.SubstBool(subst, ((SpecExpr.Atom)phi).item));
                case SpecExpr.Tags.FixEqus:
                    {
                        FSharpList<FixEntry> eqs = ((SpecExpr.FixEqus)phi).item.Item1;
                        // As in SubstSpecExpr, the fixpoint names shadow the map in the whole
                        // block.
                        FSharpSet<TypedVar> bound = SetModule.OfList<TypedVar>(ListModule.Map<FixEntry, TypedVar>(FixEntryBoolTypeSecond.Instance, eqs));
                        FSharpMap<Names.QName, Expressions.Expr> inner = subst;
                        foreach (TypedVar v in bound)
                        {
                            inner = inner.Remove(v.Item1);
                        }
                        // Free variables of the expressions still in the map. A bound name among
                        // them would be captured, which the next test rejects.
                        FSharpSet<TypedVar> range = MapModule.Fold<Names.QName, Expressions.Expr, FSharpSet<TypedVar>>(ExprVarAccumulator<Names.QName>.Instance, SetModule.Empty<TypedVar>(), inner);
                        if (!SetModule.Intersect<TypedVar>(range, bound).IsEmpty)
                        {
                            throw new Global.InternalException("SubstAtoms: substitution captured by a fixpoint variable");
                        }
                        // Equations and body are rewritten with the reduced map, and the order of
                        // the equations is kept.
                        return SpecExpr.NewFixEqus(Tuple.Create(ListModule.Map<FixEntry, FixEntry>(new AtomSubstitution(inner), eqs), SubstAtoms(inner, ((SpecExpr.FixEqus)phi).item.Item2)));
                    }
                case SpecExpr.Tags.ExistsAuto:
                case SpecExpr.Tags.ForallAuto:
                case SpecExpr.Tags.DetermAuto:
                    return phi;
            }
            // Operators bind nothing, so the unreduced map is passed on to each operand.
            return MapSubSpecs(FuncConvert.FromFunc<SpecExpr, SpecExpr>(x => SubstAtoms(subst, x)), phi);
        }

        /// <summary>
        /// Applies f to every atom of the formula, fixpoint equations included; automata are left
        /// unchanged.
        /// </summary>
        public static SpecExpr AppToAtoms(FSharpFunc<Expressions.BoolExpr, Expressions.BoolExpr> f, SpecExpr phi)
        {
            // Unlike the substitutions, this respects no binder. f also sees the atoms inside
            // fixpoint equations, including those that mention a fixpoint name.
            switch (phi.Tag)
            {
                case SpecExpr.Tags.Atom:
                    return SpecExpr.NewAtom(f.Invoke(((SpecExpr.Atom)phi).item));
                case SpecExpr.Tags.FixEqus:
                    // Each equation is rewritten by the mapper, and then the body by recursion
                    // with the same f.
                    return SpecExpr.NewFixEqus(Tuple.Create(ListModule.Map<FixEntry, FixEntry>(new AppToAtomsMapper(f), ((SpecExpr.FixEqus)phi).item.Item1), AppToAtoms(f, ((SpecExpr.FixEqus)phi).item.Item2)));
                case SpecExpr.Tags.ExistsAuto:
                case SpecExpr.Tags.ForallAuto:
                case SpecExpr.Tags.DetermAuto:
                    return phi;
            }
            // All other operators are rebuilt with f applied to the atoms below them, without any
            // folding.
            return MapSubSpecs(FuncConvert.FromFunc<SpecExpr, SpecExpr>(x => AppToAtoms(f, x)), phi);
        }

        /// <summary>
        /// LaTeX text of a temporal logic formula. The temporal operators are written with the
        /// macros \NEXT, \ALWAYS, \UNTIL, \SUNTIL, \PNEXT, ... that the documents define in their
        /// preamble; a binary macro prints its second argument first, so the operands are passed in
        /// reverse order. Fixpoint equations print as mu or nu x. body; ... and then their result;
        /// regular operators and automata have no such form.
        /// </summary>
        public static string TempLogicExpr2Latex(SpecExpr phi)
        {
            // Each case writes its operands by recursion. Only the infix connectives and fixpoint
            // blocks add parentheses; prefix operators and macros rely on their operand or on
            // braces.
            switch (phi.Tag)
            {
                case SpecExpr.Tags.Atom: return Expressions.BoolExpr2Latex(((SpecExpr.Atom)phi).item);
                // No parentheses are added around the operand. A binary operand brings its own
                // from LatexInfix.
                case SpecExpr.Tags.SpecNeg: return "\\neg " + TempLogicExpr2Latex(((SpecExpr.SpecNeg)phi).item);
                case SpecExpr.Tags.SpecConj: return LatexInfix(" \\wedge ", ((SpecExpr.SpecConj)phi).item);
                case SpecExpr.Tags.SpecDisj: return LatexInfix(" \\vee ", ((SpecExpr.SpecDisj)phi).item);
                case SpecExpr.Tags.SpecImpl: return LatexInfix(" \\rightarrow ", ((SpecExpr.SpecImpl)phi).item);
                case SpecExpr.Tags.SpecEqv: return LatexInfix(" \\leftrightarrow ", ((SpecExpr.SpecEqv)phi).item);
                case SpecExpr.Tags.ExistsPath: return "\\mathsf{E}" + TempLogicExpr2Latex(((SpecExpr.ExistsPath)phi).item);
                case SpecExpr.Tags.ForallPath: return "\\mathsf{A}" + TempLogicExpr2Latex(((SpecExpr.ForallPath)phi).item);
                case SpecExpr.Tags.EX: return "\\mathsf{EX}" + TempLogicExpr2Latex(((SpecExpr.EX)phi).item);
                case SpecExpr.Tags.AX: return "\\mathsf{AX}" + TempLogicExpr2Latex(((SpecExpr.AX)phi).item);
                case SpecExpr.Tags.EY: return "\\mathsf{EY}" + TempLogicExpr2Latex(((SpecExpr.EY)phi).item);
                case SpecExpr.Tags.AY: return "\\mathsf{AY}" + TempLogicExpr2Latex(((SpecExpr.AY)phi).item);
                case SpecExpr.Tags.FixEqus:
                {
                    var f = ((SpecExpr.FixEqus)phi).item;
                    // Example: the equations mu x. p and nu y. x with body y give (\mu x.\,p;\ \nu
                    // y.\,x;\ y), where x, y and p stand for their LaTeX texts. The names go
                    // through BoolExpr2Latex as Boolean variables.
                    return "(" + string.Concat(ListModule.Map(FuncConvert.FromFunc<Tuple<FixSign, Names.QName, SpecExpr>, string>(e => (e.Item1.IsMu ? "\\mu " : "\\nu ") + Expressions.BoolExpr2Latex(Expressions.BoolExpr.NewBoolVar(e.Item2)) + ".\\," + TempLogicExpr2Latex(e.Item3) + ";\\ "), f.Item1)) + TempLogicExpr2Latex(f.Item2) + ")";
                }
                case SpecExpr.Tags.Next: return LatexUnary("\\NEXT", ((SpecExpr.Next)phi).item);
                case SpecExpr.Tags.Always: return LatexUnary("\\ALWAYS", ((SpecExpr.Always)phi).item);
                case SpecExpr.Tags.Eventual: return LatexUnary("\\EVENTUAL", ((SpecExpr.Eventual)phi).item);
                // Operands are swapped by LatexBinary: StrongUntil(a, b) becomes \SUNTIL{b}{a}.
                case SpecExpr.Tags.StrongUntil: return LatexBinary("\\SUNTIL", ((SpecExpr.StrongUntil)phi).item);
                case SpecExpr.Tags.StrongBefore: return LatexBinary("\\SBEFORE", ((SpecExpr.StrongBefore)phi).item);
                case SpecExpr.Tags.StrongWhen: return LatexBinary("\\SWHEN", ((SpecExpr.StrongWhen)phi).item);
                case SpecExpr.Tags.WeakUntil: return LatexBinary("\\UNTIL", ((SpecExpr.WeakUntil)phi).item);
                case SpecExpr.Tags.WeakBefore: return LatexBinary("\\BEFORE", ((SpecExpr.WeakBefore)phi).item);
                case SpecExpr.Tags.WeakWhen: return LatexBinary("\\WHEN", ((SpecExpr.WeakWhen)phi).item);
                case SpecExpr.Tags.PastStrongNext: return LatexUnary("\\PSNEXT", ((SpecExpr.PastStrongNext)phi).item);
                case SpecExpr.Tags.PastAlways: return LatexUnary("\\PALWAYS", ((SpecExpr.PastAlways)phi).item);
                case SpecExpr.Tags.PastEventual: return LatexUnary("\\PEVENTUAL", ((SpecExpr.PastEventual)phi).item);
                case SpecExpr.Tags.PastStrongUntil: return LatexBinary("\\PSUNTIL", ((SpecExpr.PastStrongUntil)phi).item);
                case SpecExpr.Tags.PastStrongBefore: return LatexBinary("\\PSBEFORE", ((SpecExpr.PastStrongBefore)phi).item);
                case SpecExpr.Tags.PastStrongWhen: return LatexBinary("\\PSWHEN", ((SpecExpr.PastStrongWhen)phi).item);
                case SpecExpr.Tags.PastWeakNext: return LatexUnary("\\PNEXT", ((SpecExpr.PastWeakNext)phi).item);
                case SpecExpr.Tags.PastWeakUntil: return LatexBinary("\\PUNTIL", ((SpecExpr.PastWeakUntil)phi).item);
                case SpecExpr.Tags.PastWeakBefore: return LatexBinary("\\PBEFORE", ((SpecExpr.PastWeakBefore)phi).item);
                case SpecExpr.Tags.PastWeakWhen: return LatexBinary("\\PWHEN", ((SpecExpr.PastWeakWhen)phi).item);
            }
            // Concat, FiniteStar, OmegaStar and the three automaton cases reach this throw.
            throw new Global.InternalException("TempLogicExpr2Latex: no temporal logic formula");
        }

        private static string LatexInfix(string op, Tuple<SpecExpr, SpecExpr> p)
        {
            // The result is always parenthesised, so nesting stays unambiguous without any
            // precedence levels.
            return "(" + TempLogicExpr2Latex(p.Item1) + op + TempLogicExpr2Latex(p.Item2) + ")";
        }

        private static string LatexUnary(string macro, SpecExpr phi)
        {
            // Braces delimit the argument, so no parentheses are needed around it.
            return macro + "{" + TempLogicExpr2Latex(phi) + "}";
        }

        private static string LatexBinary(string macro, Tuple<SpecExpr, SpecExpr> p)
        {
            // Item2 goes in the first brace and Item1 in the second, matching the argument order
            // of the macros.
            return macro + "{" + TempLogicExpr2Latex(p.Item2) + "}{" + TempLogicExpr2Latex(p.Item1) + "}";
        }

        /// <summary>
        /// A precedence printer from a function of the surrounding precedence and the sink.
        /// </summary>
        private static PrecPrn PrecFn(Func<int, StrFn, Unit> f)
        {
            // Curries a C# two-argument function into the F# form int -> (string -> unit) -> unit
            // that Printer expects. The first call fixes the surrounding precedence, and the
            // second supplies the string sink.
            return FuncConvert.FromFunc<int, PrnFn>(precOut => FuncConvert.FromFunc<StrFn, Unit>(strFn => f(precOut, strFn)));
        }

        /// <summary>
        /// Prefix temporal operator at level 110, as PWX is printed.
        /// </summary>
        private static PrecPrn PrnTempPrefix(string op, SpecExpr phi)
        {
            // The operand's printer is built now, when this printer is constructed, and not when
            // it prints. Building a formula's printer therefore walks its whole tree once.
            PrecPrn arg = phi.pprinter;
            // The lambda returns null because F# represents its unit value by null.
            return PrecFn((precOut, strFn) => { Printer.prnPrefix(110, op, arg, precOut, strFn); return null; });
        }

        /// <summary>
        /// Binary temporal operator at level 120 between brackets, as [a PSW b] is printed.
        /// </summary>
        private static PrecPrn PrnTempInfix(string op, Tuple<SpecExpr, SpecExpr> p)
        {
            // Both operand printers are built eagerly, as in PrnTempPrefix.
            PrecPrn left = p.Item1.pprinter;
            PrecPrn right = p.Item2.pprinter;
            // The infix part prints at level 120. The brackets around it come from separate
            // printers in the sequence.
            PrecPrn infix = PrecFn((precOut, strFn) => { Printer.prnInfix(120, op, left, right, precOut, strFn); return null; });
            // The sequence prints its parts in list order: open bracket, infix operator with both
            // operands, close bracket.
            return new SequencePrinter(ListModule.OfArray(new PrecPrn[] { new PrecedenceFnHolder(OpenBracketPrinter.Instance), infix, new PrecedenceFnHolder(CloseBracketPrinter.Instance) }));
        }

        /// <summary>
        /// [left op right] through the closures of one bracketed past operator.
        /// </summary>
        private static PrecPrn PrnBracketed(PrecPrn open, PrecPrn infix, PrecPrn close, Func<FSharpList<PrecPrn>, PrecPrn> seq)
        {
            // The caller supplies the three parts and the sequence constructor. Each bracketed
            // past operator thus keeps its own printer classes, while the order open, infix, close
            // is fixed here.
            return seq(ListModule.OfArray(new PrecPrn[] { open, infix, close }));
        }

        public abstract partial class SpecExpr
        {
            /// <summary>
            /// Precedence printer of the formula: the Boolean connectives at 210 to 250, the
            /// temporal operators at 110 (prefix) and 120 (binary, in brackets), the regular
            /// operators at 400, fixpoint equations one per line, automata as calls.
            /// </summary>
            public PrecPrn pprinter
            {
                get
                {
                    // Each access builds a new printer tree by reading the operands' pprinter
                    // recursively. Nothing is cached, so every call repeats this work.
                    switch (this.Tag)
                    {
                        case Tags.Atom: return ((Atom)this).item.pprinter;
                        // Negation and the four binary connectives use their dedicated printer
                        // classes, given the operands' printers.
                        case Tags.SpecNeg: return new NegationPrinter(((SpecNeg)this).item.pprinter);
                        case Tags.SpecConj: return new ConjunctionPrinter(((SpecConj)this).item.Item1.pprinter, ((SpecConj)this).item.Item2.pprinter);
                        case Tags.SpecDisj: return new DisjunctionPrinter(((SpecDisj)this).item.Item1.pprinter, ((SpecDisj)this).item.Item2.pprinter);
                        case Tags.SpecImpl: return new ImplicationPrinter(((SpecImpl)this).item.Item1.pprinter, ((SpecImpl)this).item.Item2.pprinter);
                        case Tags.SpecEqv: return new EquivalencePrinter(((SpecEqv)this).item.Item1.pprinter, ((SpecEqv)this).item.Item2.pprinter);
                        case Tags.ExistsPath: return new ExistsPrinter(((ExistsPath)this).item.pprinter);
                        // The A path quantifier goes through PrefixPrinter, whose Invoke below
                        // prints it at level 210.
                        case Tags.ForallPath: return new PrefixPrinter(((ForallPath)this).item.pprinter);
                        // The branching-time next operators take the same level 110 prefix form as
                        // the linear ones.
                        case Tags.EX: return PrnTempPrefix("EX ", ((EX)this).item);
                        case Tags.AX: return PrnTempPrefix("AX ", ((AX)this).item);
                        case Tags.EY: return PrnTempPrefix("EY ", ((EY)this).item);
                        case Tags.AY: return PrnTempPrefix("AY ", ((AY)this).item);
                        case Tags.FixEqus:
                            {
                                // One printer per equation, in list order, followed by the body's
                                // printer as the last element; prnSeq prints them in that order.
                                FSharpList<PrecPrn> eqs = ListModule.Map<FixEntry, PrecPrn>(FuncConvert.FromFunc<FixEntry, PrecPrn>(PrnFixEqu), ((FixEqus)this).item.Item1);
                                FSharpList<PrecPrn> all = ListModule.Append<PrecPrn>(eqs, FSharpList<PrecPrn>.Cons(((FixEqus)this).item.Item2.pprinter, FSharpList<PrecPrn>.Empty));
                                return PrecFn((precOut, strFn) => { Printer.prnSeq(all, precOut, strFn); return null; });
                            }
                        // The linear future operators print as X, G and F prefixes and the binary
                        // ones in brackets.
                        case Tags.Next: return PrnTempPrefix("X ", ((Next)this).item);
                        case Tags.Always: return PrnTempPrefix("G ", ((Always)this).item);
                        case Tags.Eventual: return PrnTempPrefix("F ", ((Eventual)this).item);
                        case Tags.StrongUntil: return PrnTempInfix(" SU ", ((StrongUntil)this).item);
                        case Tags.StrongBefore: return PrnTempInfix(" SB ", ((StrongBefore)this).item);
                        case Tags.StrongWhen: return PrnTempInfix(" SW ", ((StrongWhen)this).item);
                        case Tags.WeakUntil: return PrnTempInfix(" WU ", ((WeakUntil)this).item);
                        case Tags.WeakBefore: return PrnTempInfix(" WB ", ((WeakBefore)this).item);
                        case Tags.WeakWhen: return PrnTempInfix(" WW ", ((WeakWhen)this).item);
                        case Tags.PastStrongNext: return PrnTempPrefix("PSX ", ((PastStrongNext)this).item);
                        case Tags.PastAlways: return PrnTempPrefix("PG ", ((PastAlways)this).item);
                        case Tags.PastEventual: return PrnTempPrefix("PF ", ((PastEventual)this).item);
                        case Tags.PastStrongUntil: return PrnTempInfix(" PSU ", ((PastStrongUntil)this).item);
                        case Tags.PastStrongBefore: return PrnTempInfix(" PSB ", ((PastStrongBefore)this).item);
                        // From here on, the bracketed past operators build their open, infix and
                        // close printers from dedicated classes, but through PrnBracketed they
                        // take the same shape as PrnTempInfix.
                        case Tags.PastStrongWhen:
                            {
                                Tuple<SpecExpr, SpecExpr> p = ((PastStrongWhen)this).item;
                                return PrnBracketed(new PrecedenceFnWrapper(OpenBracketPrinter.Instance), new InfixPswPrinter(p.Item1.pprinter, p.Item2.pprinter), new PrecedenceFnCarrier(CloseBracketPrinter.Instance), l => new ElementListPrinter(l));
                            }
                        // Weak past next has its own prefix printer class instead of
                        // PrnTempPrefix.
                        case Tags.PastWeakNext: return new PrefixPwxPrinter(((PastWeakNext)this).item.pprinter);
                        case Tags.PastWeakUntil:
                            {
                                Tuple<SpecExpr, SpecExpr> p = ((PastWeakUntil)this).item;
                                return PrnBracketed(new PrecedenceFnStore(OpenBracketWriter.Instance), new InfixPwuPrinter(p.Item1.pprinter, p.Item2.pprinter), new PrecedenceFnSlot(CloseBracketWriter.Instance), l => new ElementSeqPrinter(l));
                            }
                        case Tags.PastWeakBefore:
                            {
                                Tuple<SpecExpr, SpecExpr> p = ((PastWeakBefore)this).item;
                                return PrnBracketed(new PrecedenceFnBox(OpenBracketEmitter.Instance), new InfixPwbPrinter(p.Item1.pprinter, p.Item2.pprinter), new PrecedenceFnCell(CloseBracketEmitter.Instance), l => new ElementSeqWriter(l));
                            }
                        case Tags.PastWeakWhen:
                            {
                                Tuple<SpecExpr, SpecExpr> p = ((PastWeakWhen)this).item;
                                return PrnBracketed(new PrecedenceFnRef(OpenBracketTagger.Instance), new PwwInfixPrinter(p.Item1.pprinter, p.Item2.pprinter), new PrecedencePrinter(ClosingBracketPrinter.Instance), l => new SequencePrinter2(l));
                            }
                        // The regular operators: concatenation as an infix, and finite and
                        // infinite repetition as postfixes.
                        case Tags.Concat: return new AtInfixPrinter(((Concat)this).item.Item1.pprinter, ((Concat)this).item.Item2.pprinter);
                        case Tags.FiniteStar: return new StarPostfixPrinter(((FiniteStar)this).item.pprinter);
                        case Tags.OmegaStar: return new WPostfixPrinter(((OmegaStar)this).item.pprinter);
                        case Tags.ExistsAuto:
                            {
                                AutomatonSymb a = ((ExistsAuto)this).item;
                                // State indices become Boolean variables and then text. The names
                                // form a set, so duplicate names merge, and string.Join lists them
                                // in the set's sorted order, separated by commas.
                                string states = string.Join(",", SetModule.Map<Expressions.BoolExpr, string>(BoolExprNameFormatter.Instance, SetModule.Map<int, Expressions.BoolExpr>(NamedBoolVarFactory.Instance, a.atomsVars)));
                                // The acceptance type becomes text through its formatter before it
                                // joins the argument list.
                                string acceptance = ValueToStringFormatter<AcceptanceType>.Instance.Invoke(a.acceptanceType);
                                // Argument order: the state list, environment constraints, system
                                // constraints, the acceptance text, then sysOrNxt.
                                return new ExistsAutoPrinter(ListModule.OfArray(new PrecPrn[] { new PrecedencePrinterB(new TextContinuation(states)), a.envConstrs.pprinter, a.sysConstrs.pprinter, new PrecedencePrinterC(new TextContinuationB(acceptance)), a.sysOrNxt.pprinter }));
                            }
                        case Tags.ForallAuto:
                            {
                                AutomatonSymb a = ((ForallAuto)this).item;
                                // Same layout as in ExistsAuto, built with the ForallAuto classes.
                                string states = string.Join(",", SetModule.Map<Expressions.BoolExpr, string>(BoolExprLabelFormatter.Instance, SetModule.Map<int, Expressions.BoolExpr>(NamedBoolVarFactoryB.Instance, a.atomsVars)));
                                string acceptance = InvariantValueFormatter<AcceptanceType>.Instance.Invoke(a.acceptanceType);
                                return new ForallAutoPrinter(ListModule.OfArray(new PrecPrn[] { new PrecedencePrinterD(new TextContinuationC(states)), a.envConstrs.pprinter, a.sysConstrs.pprinter, new PrecedencePrinterE(new TextContinuationD(acceptance)), a.sysOrNxt.pprinter }));
                            }
                        // The last case, DetermAuto, is taken by the default branch.
                        default:
                            {
                                DetAutomatonSymb d = ((DetermAuto)this).item;
                                string acceptance = CultureValueFormatter<AcceptanceType>.Instance.Invoke(d.Acceptance);
                                // The transition and output binders receive this formula as their
                                // stored instance before they are placed in the list printers.
                                TransEquPrinterBinder transFn = new TransEquPrinterBinder();
                                transFn.@this = this;
                                PprinterOutputEqFn outFn = new PprinterOutputEqFn();
                                outFn.Expr = this;
                                // Transitions and outputs are listed in their sets' sorted order
                                // through SetModule.ToList, followed by guard, condition and the
                                // acceptance text.
                                return new DetAutoPrinter(ListModule.OfArray(new PrecPrn[] {
                                    new TransEquListPrinter(transFn, SetModule.ToList(d.Transitions)),
                                    new ListPrinter(outFn, SetModule.ToList(d.Outputs)),
                                    d.Guard.pprinter,
                                    d.Condition.pprinter,
                                    new PrecedencePrinter2(new StringPrinter(acceptance)) }));
                            }
                    }
                }
            }

            /// <summary>
            /// One fixpoint equation on a line of its own: mu x : bool. phi (or nu).
            /// </summary>
            private static PrecPrn PrnFixEqu(FixEntry eq)
            {
                // Name and body printers are built before the quantifier is chosen.
                PrecPrn name = eq.Item2.pprinter;
                PrecPrn body = eq.Item3.pprinter;
                // mu and nu equations differ only in the quantifier printer and the sequence
                // wrapper around it. Both print the type as the text bool.
                if (eq.Item1.IsMu)
                {
                    PrecPrn mu = new MuQuantifierPrinter(name, new PrecedencePrinterB2(new TextPrinter("bool")), body);
                    return new IndentedSeqPrinter(FSharpList<PrecPrn>.Cons(mu, FSharpList<PrecPrn>.Empty));
                }
                PrecPrn nu = new NuQuantifierPrinter(name, new PrecedencePrinterC2(new LabelPrinter("bool")), body);
                return new SeqBlockPrinter(FSharpList<PrecPrn>.Cons(nu, FSharpList<PrecPrn>.Empty));
            }

            /// <summary>
            /// transEq(x, value, rhs) for a transition equation.
            /// </summary>
            public PrecPrn pprinterTransEq(TransEqu tr)
            {
                // The state variable is an integer index, turned into a name by Names.NameOfIndex.
                PrecPrn name = new PrecedencePrinterD2(new SymbolPrinter(Names.NameOfIndex(tr.stateVar)));
                // initValue is wrapped in a BoolConst so that the constant printer can be reused
                // for it.
                return new TransEqPrinter(ListModule.OfArray(new PrecPrn[] { name, Expressions.BoolExpr.NewBoolConst(tr.initValue).pprinter, tr.rhs.pprinter }));
            }

            /// <summary>
            /// outputEq(y, rhs) for an output equation.
            /// </summary>
            public PrecPrn pprinterOutputEq(OutputEqu eq)
            {
                // The output variable is an index, named through Names.NameOfIndex as in
                // pprinterTransEq.
                PrecPrn name = new PrecedencePrinterE2(new KeywordPrinter(Names.NameOfIndex(eq.outputVar)));
                return new OutputEqPrinter(ListModule.OfArray(new PrecPrn[] { name, eq.rhs.pprinter }));
            }

            /// <summary>
            /// The formula's text at the outermost level 1000.
            /// </summary>
            public override string ToString()
            {
                // Invoke(1000) fixes the precedence and returns a function that still waits for a
                // string sink; Printer.Prn2Str takes that function.
                return Printer.Prn2Str(this.pprinter.Invoke(1000));
            }
        }

        /// <summary>
        /// Proof goal of a module: an assumption, or an assertion with its verification task, the
        /// assumptions it may use and the names it requires. It is the checked form of
        /// UtyStmts.UtyProofGoal.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.SumType)]
        public abstract class ProofGoal : IEquatable<ProofGoal>, IStructuralEquatable, IComparable<ProofGoal>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// Case number: 0 for SpecAssume, 1 for SpecAssert. Comparison and equality test it
            /// before any field.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int _tag;

            /// <summary>
            /// Internal, so only this assembly can derive cases. The two nested case classes pass 0
            /// and 1.
            /// </summary>
            internal ProofGoal(int _tag)
            {
                this._tag = _tag;
            }

            /// <summary>
            /// These constants are the values that _tag holds and that the case constructors pass
            /// to the base.
            /// </summary>
            public static class Tags
            {
                public const int SpecAssume = 0;
                public const int SpecAssert = 1;
            }

            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            public static ProofGoal NewSpecAssume(Names.QName item1, SpecExpr item2) => new SpecAssume(item1, item2);

            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            public static ProofGoal NewSpecAssert(Names.QName item1, VerifTask item2, FSharpList<Names.QName> item3, SpecExpr item4, FSharpList<Names.QName> item5) => new SpecAssert(item1, item2, item3, item4, item5);

            public bool IsSpecAssume => this._tag == 0;

            public bool IsSpecAssert => this._tag == 1;

            public int Tag => this._tag;

            /// <summary>
            /// The case's fields in declaration order, for the structural members below.
            /// </summary>
            private object[] Fields()
            {
                // The field array has a fixed length per case, two for SpecAssume and five for
                // SpecAssert. Equal tags therefore give equal lengths in the loops below.
                if (this is SpecAssume)
                {
                    SpecAssume a = (SpecAssume)this;
                    return new object[] { a.item1, a.item2 };
                }
                SpecAssert s = (SpecAssert)this;
                return new object[] { s.item1, s.item2, s.item3, s.item4, s.item5 };
            }

            /// <summary>
            /// Uses the F# generic comparer for the fields.
            /// </summary>
            public int CompareTo(ProofGoal obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);

            public int CompareTo(object obj) => CompareTo((ProofGoal)obj);

            /// <summary>
            /// Any goal is greater than null. Then the lower tag comes first: SpecAssume before
            /// SpecAssert, since 0 - 1 = -1. Then the fields are compared left to right, and the
            /// first nonzero result decides.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                // An argument that is not a ProofGoal fails this cast with InvalidCastException.
                ProofGoal other = (ProofGoal)obj;
                if (other == null)
                {
                    return 1;
                }
                if (this._tag != other._tag)
                {
                    return this._tag - other._tag;
                }
                object[] x = Fields();
                object[] y = other.Fields();
                for (int i = 0; i < x.Length; i++)
                {
                    int c = HashCompare.GenericComparisonWithComparerIntrinsic<object>(comp, x[i], y[i]);
                    if (c != 0)
                    {
                        return c;
                    }
                }
                return 0;
            }

            /// <summary>
            /// Starts from the tag and folds each field's hash into the running value with two
            /// shifts and an added constant. Field order changes the result, and the tag keeps the
            /// cases apart.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                int num = this._tag;
                foreach (object f in Fields())
                {
                    num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic<object>(comp, f) + ((num << 6) + (num >> 2)));
                }
                return num;
            }

            /// <summary>
            /// Hashes with the F# generic equality comparer.
            /// </summary>
            public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

            /// <summary>
            /// Different cases are never equal. Within a case, the fields are compared in order,
            /// and the first mismatch ends the loop.
            /// </summary>
            public bool Equals(ProofGoal obj, IEqualityComparer comp)
            {
                if (obj == null || this._tag != obj._tag)
                {
                    return false;
                }
                object[] x = Fields();
                object[] y = obj.Fields();
                for (int i = 0; i < x.Length; i++)
                {
                    if (!HashCompare.GenericEqualityWithComparerIntrinsic<object>(comp, x[i], y[i]))
                    {
                        return false;
                    }
                }
                return true;
            }

            /// <summary>
            /// An object that is not a ProofGoal becomes null through as, and so compares unequal.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp) => Equals(obj as ProofGoal, comp);

            /// <summary>
            /// Uses the ER comparer, under which a float NaN equals itself, unlike under
            /// GenericEqualityComparer.
            /// </summary>
            public bool Equals(ProofGoal obj) => Equals(obj, LanguagePrimitives.GenericEqualityERComparer);

            /// <summary>
            /// Equality for an arbitrary object goes through the same ER comparison.
            /// </summary>
            public sealed override bool Equals(object obj) => Equals(obj as ProofGoal);

            /// <summary>
            /// The assumption case: the goal's name and its formula.
            /// </summary>
            [Serializable]
            public class SpecAssume : ProofGoal
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal readonly Names.QName item1;
                [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal readonly SpecExpr item2;

                internal SpecAssume(Names.QName item1, SpecExpr item2) : base(0)
                {
                    this.item1 = item1;
                    this.item2 = item2;
                }

                /// <summary>
                /// CompilationMapping records the case number and the field index, which F#
                /// reflection uses to find the fields.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
                public Names.QName Item1 => item1;
                [CompilationMapping(SourceConstructFlags.Field, 0, 1)]
                public SpecExpr Item2 => item2;
            }

            /// <summary>
            /// The assertion case: name, verification task, a name list, the formula and a second
            /// name list. Comparison and hashing visit the fields in this order.
            /// </summary>
            [Serializable]
            public class SpecAssert : ProofGoal
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal readonly Names.QName item1;
                [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal readonly VerifTask item2;
                [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal readonly FSharpList<Names.QName> item3;
                [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal readonly SpecExpr item4;
                [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal readonly FSharpList<Names.QName> item5;

                internal SpecAssert(Names.QName item1, VerifTask item2, FSharpList<Names.QName> item3, SpecExpr item4, FSharpList<Names.QName> item5) : base(1)
                {
                    this.item1 = item1;
                    this.item2 = item2;
                    this.item3 = item3;
                    this.item4 = item4;
                    this.item5 = item5;
                }

                [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
                public Names.QName Item1 => item1;
                [CompilationMapping(SourceConstructFlags.Field, 1, 1)]
                public VerifTask Item2 => item2;
                [CompilationMapping(SourceConstructFlags.Field, 1, 2)]
                public FSharpList<Names.QName> Item3 => item3;
                [CompilationMapping(SourceConstructFlags.Field, 1, 3)]
                public SpecExpr Item4 => item4;
                [CompilationMapping(SourceConstructFlags.Field, 1, 4)]
                public FSharpList<Names.QName> Item5 => item5;
            }
        }

        // Missing halves of partial closures in Specifications.CaseViewsAndConnectives/.AutomatonPrinters,
        // Specifications.Printers and Specifications.FreeVarsAndSubst.
        public abstract partial class SpecExpr
        {
            internal partial class PastStrongUntilCase
            {
                /// <summary>
                /// The PastStrongUntil case object that this holder refers to, hidden from the
                /// debugger.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal PastStrongUntil _obj;
            }
        }

        internal sealed partial class PrefixPrinter
        {
            /// <summary>
            /// Prints the A quantifier as a prefix at level 210, with arg as the printer of its
            /// operand.
            /// </summary>
            public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
            {
                // The A path quantifier, the counterpart of ExistsPrinter's "E ".
                Printer.prnPrefix(210, "A ", arg, precOut, strFn);
                // null is the F# unit value.
                return null;
            }
        }

        internal sealed partial class BoolExprNameFormatter
        {
            /// <summary>
            /// Names a state variable for ExistsAuto's state list through the expression's own
            /// ToString.
            /// </summary>
            public override string Invoke(Expressions.BoolExpr e)
            {
                return e.ToString();
            }
        }

        internal sealed partial class BoolExprLabelFormatter
        {
            /// <summary>
            /// Names a state variable for ForallAuto's state list through the expression's own
            /// ToString, as BoolExprNameFormatter does.
            /// </summary>
            public override string Invoke(Expressions.BoolExpr e)
            {
                return e.ToString();
            }
        }

        internal sealed partial class StringTransformSecond
        {
            /// <summary>
            /// Passes the input to Inner and returns its result unchanged.
            /// </summary>
            public override string Invoke(string input)
            {
                return Inner.Invoke(input);
            }
        }

        internal sealed partial class ParamBlockPrinter
        {
            /// <summary>
            /// Printer function stored for the block's parameter, hidden from the debugger.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public PrnFn param;

            /// <summary>
            /// The child printer functions of the block, hidden from the debugger.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpList<PrnFn> Children;
        }
    }
}
