/*
 * Builds temporal specification expressions through smart constructors that fold away trivial
 * operands before creating a node. Each of the four binary constructors tests its operands in a
 * fixed order: first a Boolean constant on the left, then a constant on the right, then structural
 * equality of the two sides. Only if none of these applies does it wrap the pair in a new node.
 * AtomsInwards lifts one top-level Boolean connective out of an atom, and GetAtom unwraps an atom
 * or throws GetAtomFailure.
 */
using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

using Expressions = Cyvenia.Core.Expressions;
using BoolExpr = Cyvenia.Core.Expressions.BoolExpr;
namespace Cyvenia.Core
{
    /// Module for constructing specification expressions
    public static partial class Specifications
    {
        /// <summary>
        /// The left-constant test runs first, so it wins when both sides are constants:
        /// MkWeakBefore(true, false) returns MkSpecNeg of the false atom and never reaches the
        /// right-constant branch.
        /// </summary>
        public static SpecExpr MkWeakBefore(SpecExpr phi, SpecExpr psi)
        {
            // A constant counts only when it is an Atom wrapping BoolConst directly. An atom such
            // as BoolNeg of a constant is not folded here and falls through to the later tests.
            if (phi is SpecExpr.Atom && ((SpecExpr.Atom)phi).item is Expressions.BoolExpr.BoolConst)
            {
                if (((Expressions.BoolExpr.BoolConst)((SpecExpr.Atom)phi).item).item)
                {
                    // weak_before true psi = !psi
                    return MkSpecNeg(psi);
                }
                else
                {
                    // weak_before false psi = AG !psi
                    return MkAlways(MkSpecNeg(psi));
                }
            }
            else if ((psi is SpecExpr.Atom && ((SpecExpr.Atom)psi).item is Expressions.BoolExpr.BoolConst))
            {
                // With a constant right side the result is the opposite constant whatever phi is:
                // a true psi gives the false atom, and a false psi gives the true atom.
                bool psiVal = ((Expressions.BoolExpr.BoolConst)((SpecExpr.Atom)psi).item).item;
                return SpecExpr.NewAtom(Expressions.BoolExpr.NewBoolConst(!psiVal));
            }
            else if (phi.Equals(psi, LanguagePrimitives.GenericEqualityComparer))
            {
                // weak_before phi phi = AG !psi
                return MkAlways(MkSpecNeg(psi));
            }

            // No rule applied, so both operands are kept unchanged, in their original order,
            // inside a WeakBefore node.
            return SpecExpr.NewWeakBefore(Tuple.Create(phi, psi));
        }

        public static SpecExpr MkStrongBefore(SpecExpr phi, SpecExpr psi)
        {
            if (phi is SpecExpr.Atom && ((SpecExpr.Atom)phi).item is Expressions.BoolExpr.BoolConst)
            {
                if (((Expressions.BoolExpr.BoolConst)((SpecExpr.Atom)phi).item).item)
                {
                    // strong_before true psi = !psi
                    return MkSpecNeg(psi);
                }
                else
                {
                    // strong_before false psi = phi
                    return phi;
                }
            }
            else if ((psi is SpecExpr.Atom && ((SpecExpr.Atom)psi).item is Expressions.BoolExpr.BoolConst))
            {
                // The right side is known to be a constant here, so only its Boolean value decides
                // between the two results below.
                bool psiVal = ((Expressions.BoolExpr.BoolConst)((SpecExpr.Atom)psi).item).item;
                if (psiVal)
                {
                    // strong_before phi true = false
                    return SpecExpr.NewAtom(Expressions.BoolExpr.NewBoolConst(false));
                }
                else
                {
                    // strong_before phi false = EF phi
                    return MkEventual(phi);
                }
            }
            else if (phi.Equals(psi, LanguagePrimitives.GenericEqualityComparer))
            {
                // strong_before phi phi = false
                return SpecExpr.NewAtom(Expressions.BoolExpr.NewBoolConst(false));
            }

            return SpecExpr.NewStrongBefore(Tuple.Create(phi, psi));
        }

        /// <summary>
        /// Uses the same test order as the other constructors. When both sides are constants the
        /// phi rules decide, so MkStrongWhen(false, true) returns false.
        /// </summary>
        public static SpecExpr MkStrongWhen(SpecExpr phi, SpecExpr psi)
        {
            if (phi is SpecExpr.Atom && ((SpecExpr.Atom)phi).item is Expressions.BoolExpr.BoolConst)
            {
                if (((Expressions.BoolExpr.BoolConst)((SpecExpr.Atom)phi).item).item)
                {
                    // strong_when true psi = EF psi
                    return MkEventual(psi);
                }
                else
                {
                    // strong_when false psi = false
                    return SpecExpr.NewAtom(Expressions.BoolExpr.NewBoolConst(false));
                }
            }
            else if ((psi is SpecExpr.Atom && ((SpecExpr.Atom)psi).item is Expressions.BoolExpr.BoolConst))
            {
                bool psiVal = ((Expressions.BoolExpr.BoolConst)((SpecExpr.Atom)psi).item).item;
                if (psiVal)
                {
                    // strong_when phi true = phi
                    return phi;
                }
                else
                {
                    // strong_when phi false = false
                    return SpecExpr.NewAtom(Expressions.BoolExpr.NewBoolConst(false));
                }
            }
            else if (phi.Equals(psi, LanguagePrimitives.GenericEqualityComparer))
            {
                // strong_when phi phi = EF phi = EF psi
                return MkEventual(psi);
            }

            // No simplification matched, so the pair is stored as a StrongWhen node with phi
            // first.
            return SpecExpr.NewStrongWhen(Tuple.Create(phi, psi));
        }

        /// <summary>
        /// Constants on both sides are settled by the phi branch. For example, MkWeakWhen(true,
        /// false) returns true before the psi test is reached.
        /// </summary>
        public static SpecExpr MkWeakWhen(SpecExpr phi, SpecExpr psi)
        {
            if (phi is SpecExpr.Atom && ((SpecExpr.Atom)phi).item is Expressions.BoolExpr.BoolConst)
            {
                if (((Expressions.BoolExpr.BoolConst)((SpecExpr.Atom)phi).item).item)
                {
                    // weak_when true psi = true
                    return SpecExpr.NewAtom(Expressions.BoolExpr.NewBoolConst(true));
                }
                else
                {
                    // weak_when false psi = AG !psi
                    return MkAlways(MkSpecNeg(psi));
                }
            }
            else if ((psi is SpecExpr.Atom && ((SpecExpr.Atom)psi).item is Expressions.BoolExpr.BoolConst))
            {
                if (((Expressions.BoolExpr.BoolConst)((SpecExpr.Atom)psi).item).item)
                {
                    // weak_when phi true = phi
                    return phi;
                }
                else
                {
                    // weak_when phi false = true
                    return SpecExpr.NewAtom(Expressions.BoolExpr.NewBoolConst(true));
                }
            }
            else if (phi.Equals(psi, LanguagePrimitives.GenericEqualityComparer))
            {
                // weak_when phi phi = true
                return SpecExpr.NewAtom(Expressions.BoolExpr.NewBoolConst(true));
            }

            // Non-constant, structurally different operands end up in a WeakWhen node unchanged.
            return SpecExpr.NewWeakWhen(Tuple.Create(phi, psi));
        }

        /// Lifts the top-level Boolean connective of an atom
        /// (negation, conjunction, disjunction, implication, equivalence)
        /// to the specification level; other specifications are returned unchanged.
        public static SpecExpr AtomsInwards(SpecExpr spec)
        {
            // Only the outermost connective is lifted. Its operands are rewrapped as atoms without
            // recursion, so Atom(BoolConj(a, BoolNeg b)) becomes SpecConj(Atom a, Atom(BoolNeg
            // b)); a deeper lift needs further calls on the parts.
            if (spec is SpecExpr.Atom)
            {
                switch (((SpecExpr.Atom)spec).item)
                {
                    case Expressions.BoolExpr.BoolNeg item:
                        return SpecExpr.NewSpecNeg(SpecExpr.NewAtom(item.item));
                    case Expressions.BoolExpr.BoolConj item:
                        {
                            var b2 = item.item2;
                            var b1 = item.item1;
                            // Operand order is kept, with item1 on the left. This matters for the
                            // implication case, where swapping the sides would change the meaning.
                            return SpecExpr.NewSpecConj(Tuple.Create(SpecExpr.NewAtom(b1), SpecExpr.NewAtom(b2)));
                        }
                    case Expressions.BoolExpr.BoolDisj item:
                        {
                            var b2 = item.item2;
                            var b1 = item.item1;
                            return SpecExpr.NewSpecDisj(Tuple.Create(SpecExpr.NewAtom(b1), SpecExpr.NewAtom(b2)));
                        }
                    case Expressions.BoolExpr.BoolImpl item:
                        {
                            var b2 = item.item2;
                            var b1 = item.item1;
                            return SpecExpr.NewSpecImpl(Tuple.Create(SpecExpr.NewAtom(b1), SpecExpr.NewAtom(b2)));
                        }
                    case Expressions.BoolExpr.BoolEqu item:
                        {
                            var b2 = item.item2;
                            var b1 = item.item1;
                            return SpecExpr.NewSpecEqv(Tuple.Create(SpecExpr.NewAtom(b1), SpecExpr.NewAtom(b2)));
                        }
                }
            }
            // Non-atoms, and atoms whose top case is any other BoolExpr such as a constant, are
            // returned as the same object.
            return spec;
        }

        /// <summary>
        /// Returns the BoolExpr held by an Atom. Any other specification shape raises
        /// GetAtomFailure, so a non-atom input never yields a value.
        /// </summary>
        internal static BoolExpr GetAtom(SpecExpr spec)
        {
            if (spec is SpecExpr.Atom)
            {
                return ((SpecExpr.Atom)spec).item;
            }
            else
            {
                throw new GetAtomFailure();
            }
        }
    }
}
