/*
 * Exercises the temporal specification tree: the Mk* smart constructors, which fold constant and
 * equal operands instead of building an operator node, the textual and LaTeX printers,
 * AtomsInwards, which lifts a Boolean connective out of an atom, structural equality and set
 * ordering, and free variables and substitution under fixpoint equations. The small helpers at the
 * top build names, Boolean variables and atoms from strings, so each assertion compares a freshly
 * built tree against what a constructor returns. Equality is structural throughout, so an
 * Atom("a") built separately counts as the same operand as an earlier a.
 */
using System;
using Cyvenia.Core;
using Microsoft.FSharp.Collections;
using Xunit;
using BoolExpr = Cyvenia.Core.Expressions.BoolExpr;
using SpecExpr = Cyvenia.Core.Specifications.SpecExpr;

namespace Cyvenia.Tests.Core
{
    public class SpecificationsTests
    {
        /// <summary>
        /// Interns the string through Names.InsertName and wraps it as a basic qualified name; Var
        /// and Atom build on it, so two calls with the same string give structurally equal values.
        /// </summary>
        private static Names.QName Name(string s) => Names.QName.NewBasicName(Names.InsertName(s));
        private static BoolExpr Var(string s) => BoolExpr.NewBoolVar(Name(s));
        private static SpecExpr Atom(string s) => SpecExpr.NewAtom(Var(s));
        /// <summary>
        /// Constant atoms are the operands that the Mk* constructors recognize as true or false
        /// when folding.
        /// </summary>
        private static SpecExpr Const(bool b) => SpecExpr.NewAtom(BoolExpr.NewBoolConst(b));
        /// <summary>
        /// Binary SpecExpr cases take their two operands as one tuple, which this helper builds.
        /// </summary>
        private static Tuple<SpecExpr, SpecExpr> Pair(SpecExpr a, SpecExpr b) => Tuple.Create(a, b);

        [Fact]
        public void BuildsAndPrintsTemporalSpecifications()
        {
            SpecExpr a = Atom("a"), b = Atom("b");
            // G (a -> [a WW b]) with the operators built by the smart constructors.
            SpecExpr spec = Specifications.MkAlways(SpecExpr.NewSpecImpl(Pair(a, Specifications.MkWeakWhen(a, b))));
            // IsAlways confirms that MkAlways kept an Always node around its non-constant operand
            // rather than folding it away.
            Assert.True(spec.IsAlways);
            // Binary temporal operators print in square brackets with the operator between the
            // operands, and Always prints as a G prefix.
            Assert.Equal("G (a -> [a WW b])", spec.ToString());
            Assert.Equal("[a WB b]", Specifications.MkWeakBefore(a, b).ToString());
            Assert.Equal("[a SB b]", Specifications.MkStrongBefore(a, b).ToString());
            Assert.Equal("[a SW b]", Specifications.MkStrongWhen(a, b).ToString());
            // An atom a & b becomes the specification-level conjunction of two atoms.
            SpecExpr lifted = Specifications.AtomsInwards(SpecExpr.NewAtom(BoolExpr.NewBoolConj(Var("a"), Var("b"))));
            // The lifted form compares equal to a SpecConj built directly from the two atoms.
            Assert.Equal(SpecExpr.NewSpecConj(Pair(a, b)), lifted);
            // A negated conjunction prints its operand inside parentheses after the "!".
            Assert.Equal("!(a & b)", SpecExpr.NewSpecNeg(lifted).ToString());
        }

        [Fact]
        public void WeakBeforeFoldsConstantsAndEqualOperands()
        {
            SpecExpr a = Atom("a"), b = Atom("b");
            // A true phi leaves only the negation of psi, and a false phi turns into G !psi.
            Assert.Equal(SpecExpr.NewSpecNeg(b), Specifications.MkWeakBefore(Const(true), b));
            Assert.Equal(SpecExpr.NewAlways(SpecExpr.NewSpecNeg(b)), Specifications.MkWeakBefore(Const(false), b));
            // A constant psi decides alone, and phi's constant is tested first.
            Assert.Equal(Const(false), Specifications.MkWeakBefore(a, Const(true)));
            Assert.Equal(Const(true), Specifications.MkWeakBefore(a, Const(false)));
            Assert.Equal(Const(false), Specifications.MkWeakBefore(Const(true), Const(true)));
            // Atom("b") is built separately from b, yet it still counts as an equal operand, and
            // it folds to G !b, the same result as a false phi.
            Assert.Equal(SpecExpr.NewAlways(SpecExpr.NewSpecNeg(b)), Specifications.MkWeakBefore(Atom("b"), b));
        }

        [Fact]
        public void StrongBeforeFoldsConstantsAndEqualOperands()
        {
            SpecExpr a = Atom("a"), b = Atom("b");
            // Folding table for strong before: true phi gives !psi, false phi gives false, true
            // psi gives false, false psi gives F phi, and equal operands give false.
            Assert.Equal(SpecExpr.NewSpecNeg(b), Specifications.MkStrongBefore(Const(true), b));
            Assert.Equal(Const(false), Specifications.MkStrongBefore(Const(false), b));
            Assert.Equal(Const(false), Specifications.MkStrongBefore(a, Const(true)));
            Assert.Equal(SpecExpr.NewEventual(a), Specifications.MkStrongBefore(a, Const(false)));
            Assert.Equal(Const(false), Specifications.MkStrongBefore(a, Atom("a")));
            // Distinct non-constant operands keep the StrongBefore node.
            Assert.True(Specifications.MkStrongBefore(a, b).IsStrongBefore);
        }

        [Fact]
        public void WhenOperatorsFoldConstantsAndEqualOperands()
        {
            SpecExpr a = Atom("a"), b = Atom("b");
            // Strong when folds true phi to F psi, false phi to false, true psi to phi, false psi
            // to false, and equal operands to F phi.
            Assert.Equal(SpecExpr.NewEventual(b), Specifications.MkStrongWhen(Const(true), b));
            Assert.Equal(Const(false), Specifications.MkStrongWhen(Const(false), b));
            Assert.Equal(a, Specifications.MkStrongWhen(a, Const(true)));
            Assert.Equal(Const(false), Specifications.MkStrongWhen(a, Const(false)));
            Assert.Equal(SpecExpr.NewEventual(a), Specifications.MkStrongWhen(a, Atom("a")));

            // Weak when differs from strong when in three cases: true phi gives true, false psi
            // gives true, and equal operands give true; false phi gives G !psi.
            Assert.Equal(Const(true), Specifications.MkWeakWhen(Const(true), b));
            Assert.Equal(SpecExpr.NewAlways(SpecExpr.NewSpecNeg(b)), Specifications.MkWeakWhen(Const(false), b));
            Assert.Equal(a, Specifications.MkWeakWhen(a, Const(true)));
            Assert.Equal(Const(true), Specifications.MkWeakWhen(a, Const(false)));
            Assert.Equal(Const(true), Specifications.MkWeakWhen(a, Atom("a")));
            Assert.True(Specifications.MkWeakWhen(a, b).IsWeakWhen);
        }

        [Fact]
        public void AtomsInwardsLiftsOnlyTheOutermostConnective()
        {
            BoolExpr x = Var("x"), y = Var("y");
            // A negation inside an atom becomes a specification-level negation of an atom holding
            // just x.
            Assert.Equal(SpecExpr.NewSpecNeg(SpecExpr.NewAtom(x)), Specifications.AtomsInwards(SpecExpr.NewAtom(BoolExpr.NewBoolNeg(x))));
            // Only the outermost disjunction is lifted; the inner !y stays inside its atom.
            Assert.Equal(SpecExpr.NewSpecDisj(Pair(SpecExpr.NewAtom(x), SpecExpr.NewAtom(BoolExpr.NewBoolNeg(y)))),
                Specifications.AtomsInwards(SpecExpr.NewAtom(BoolExpr.NewBoolDisj(x, BoolExpr.NewBoolNeg(y)))));
            // Implication and equivalence map onto SpecImpl and SpecEqv with each side wrapped as
            // an atom.
            Assert.Equal(SpecExpr.NewSpecImpl(Pair(SpecExpr.NewAtom(x), SpecExpr.NewAtom(y))), Specifications.AtomsInwards(SpecExpr.NewAtom(BoolExpr.NewBoolImpl(x, y))));
            Assert.Equal(SpecExpr.NewSpecEqv(Pair(SpecExpr.NewAtom(x), SpecExpr.NewAtom(y))), Specifications.AtomsInwards(SpecExpr.NewAtom(BoolExpr.NewBoolEqu(x, y))));
            // Variables, constants and non-atoms are returned unchanged.
            Assert.Equal(SpecExpr.NewAtom(x), Specifications.AtomsInwards(SpecExpr.NewAtom(x)));
            SpecExpr next = SpecExpr.NewNext(SpecExpr.NewAtom(BoolExpr.NewBoolNeg(x)));
            // Assert.Same checks reference identity: a Next node is not an atom, so the very same
            // object comes back and nothing below it is rewritten, and GetAtom rejects it with
            // GetAtomFailure.
            Assert.Same(next, Specifications.AtomsInwards(next));
            Assert.Throws<Specifications.GetAtomFailure>(() => Specifications.GetAtom(next));
        }

        [Fact]
        public void SpecificationsCompareStructurally()
        {
            SpecExpr p = SpecExpr.NewWeakUntil(Pair(Atom("p"), SpecExpr.NewPastWeakNext(Atom("q"))));
            SpecExpr p2 = SpecExpr.NewWeakUntil(Pair(Atom("p"), SpecExpr.NewPastWeakNext(Atom("q"))));
            Assert.Equal(p, p2);
            // Separately built equal trees must also hash alike, which F# sets and maps rely on.
            Assert.Equal(p.GetHashCode(), p2.GetHashCode());
            // Swapping PastWeakNext for PastStrongNext in an inner node is enough to make the
            // trees unequal.
            Assert.NotEqual(p, SpecExpr.NewWeakUntil(Pair(Atom("p"), SpecExpr.NewPastStrongNext(Atom("q")))));
            // Different cases order by tag: Atom (0) < Next (13) < WeakUntil (19) < PastWeakNext (28).
            FSharpSet<SpecExpr> set = SetModule.OfArray(new[] { SpecExpr.NewPastWeakNext(Atom("q")), p, SpecExpr.NewNext(Atom("q")), Atom("q"), p2 });
            // p2 equals p, so the set holds four elements, and converting it to a list enumerates
            // them in ascending order; FuncConvert.FromFunc adapts the C# lambda to an F# function
            // for ListModule.Map.
            Assert.Equal(new[] { SpecExpr.Tags.Atom, SpecExpr.Tags.Next, SpecExpr.Tags.WeakUntil, SpecExpr.Tags.PastWeakNext },
                ListModule.ToArray(ListModule.Map(Microsoft.FSharp.Core.FuncConvert.FromFunc<SpecExpr, int>(s => s.Tag), SetModule.ToList(set))));
        }

        [Fact]
        public void PrintsPastAndRegularOperatorsWithTheirLevels()
        {
            SpecExpr a = Atom("a"), b = Atom("b");
            // Past operators print with a P prefix on the future operator's mnemonic, for both
            // binary and unary forms.
            Assert.Equal("[a PSW b]", SpecExpr.NewPastStrongWhen(Pair(a, b)).ToString());
            Assert.Equal("[a PWU b]", SpecExpr.NewPastWeakUntil(Pair(a, b)).ToString());
            Assert.Equal("PWX a", SpecExpr.NewPastWeakNext(a).ToString());
            // Path quantifiers print as E and A prefixes, concatenation prints as an infix @, and
            // FiniteStar prints as a postfix *.
            Assert.Equal("E (a | b)", SpecExpr.NewExistsPath(SpecExpr.NewSpecDisj(Pair(a, b))).ToString());
            Assert.Equal("A [a PWB b]", SpecExpr.NewForallPath(SpecExpr.NewPastWeakBefore(Pair(a, b))).ToString());
            Assert.Equal("a @ b", SpecExpr.NewConcat(Pair(a, b)).ToString());
            Assert.Equal("a*", SpecExpr.NewFiniteStar(a).ToString());
        }

        [Fact]
        public void ConjunctionAndDisjunctionFoldConstants()
        {
            SpecExpr a = Atom("a"), b = Atom("b");
            // Conjunction drops a true operand, collapses to false on a false operand, and keeps a
            // single copy of equal operands; only distinct non-constant operands build a SpecConj
            // node.
            Assert.Equal(a, Specifications.MkSpecConj(Const(true), a));
            Assert.Equal(Const(false), Specifications.MkSpecConj(a, Const(false)));
            Assert.Equal(a, Specifications.MkSpecConj(a, Atom("a")));
            Assert.Equal(SpecExpr.NewSpecConj(Pair(a, b)), Specifications.MkSpecConj(a, b));
            // Disjunction with true collapses to true, and a false operand is dropped.
            Assert.Equal(Const(true), Specifications.MkSpecDisj(a, Const(true)));
            Assert.Equal(b, Specifications.MkSpecDisj(Const(false), b));
            // MkSpecNeg removes a double negation and flips a constant atom.
            Assert.Equal(a, Specifications.MkSpecNeg(Specifications.MkSpecNeg(a)));
            Assert.Equal(Const(false), Specifications.MkSpecNeg(Const(true)));
        }

        [Fact]
        public void FixpointEquationsBindTheirNames()
        {
            Names.QName x = Name("x");
            // The body x & p refers to the name x, which the equation below binds.
            SpecExpr body = SpecExpr.NewSpecConj(Pair(SpecExpr.NewAtom(BoolExpr.NewBoolVar(x)), Atom("p")));
            // F# lists are built from C# with Cons onto Empty; this one holds a single
            // greatest-fixpoint (Nu) equation x = EX (x & p).
            FSharpList<Tuple<Specifications.FixSign, Names.QName, SpecExpr>> eqs =
                FSharpList<Tuple<Specifications.FixSign, Names.QName, SpecExpr>>.Cons(Tuple.Create(Specifications.FixSign.Nu, x, SpecExpr.NewEX(body)), FSharpList<Tuple<Specifications.FixSign, Names.QName, SpecExpr>>.Empty);
            // The formula returned by the fixpoint block is x itself.
            SpecExpr fix = SpecExpr.NewFixEqus(Tuple.Create(eqs, SpecExpr.NewAtom(BoolExpr.NewBoolVar(x))));
            // Only p is free; x is bound by the equation.
            Assert.Equal(SetModule.Singleton(Tuple.Create(Name("p"), Types.QType.Qbool)), Specifications.FVarsSpecExpr(fix));
            // Substituting for a free atom replaces it; a bound name is left alone.
            FSharpMap<Names.QName, SpecExpr> subst = MapModule.OfArray(new[] { Tuple.Create(Name("p"), Atom("q")), Tuple.Create(x, Atom("r")) });
            // In the expected tree, p inside the equation body becomes q, while every occurrence
            // of x stays as it was even though the map also has an entry for x.
            SpecExpr expected = SpecExpr.NewFixEqus(Tuple.Create(
                FSharpList<Tuple<Specifications.FixSign, Names.QName, SpecExpr>>.Cons(Tuple.Create(Specifications.FixSign.Nu, x, SpecExpr.NewEX(SpecExpr.NewSpecConj(Pair(SpecExpr.NewAtom(BoolExpr.NewBoolVar(x)), Atom("q"))))), FSharpList<Tuple<Specifications.FixSign, Names.QName, SpecExpr>>.Empty),
                SpecExpr.NewAtom(BoolExpr.NewBoolVar(x))));
            Assert.Equal(expected, Specifications.SubstSpecExpr(subst, fix));
            // A substituted formula mentioning x would be captured by the binder.
            FSharpMap<Names.QName, SpecExpr> capturing = MapModule.OfArray(new[] { Tuple.Create(Name("p"), SpecExpr.NewAtom(BoolExpr.NewBoolVar(x))) });
            // Capture is reported as Global.InternalException instead of the substituted tree
            // being returned.
            Assert.Throws<Global.InternalException>(() => Specifications.SubstSpecExpr(capturing, fix));
        }

        [Fact]
        public void LatexUsesTheOperatorMacrosWithOperandsReversed()
        {
            SpecExpr a = Atom("a"), b = Atom("b");
            // Weak until is written with the \UNTIL macro, and both it and \ALWAYS nest as
            // arguments.
            Assert.Equal("\\ALWAYS{\\UNTIL{b}{a}}", Specifications.TempLogicExpr2Latex(SpecExpr.NewAlways(SpecExpr.NewWeakUntil(Pair(a, b)))));
            // PastWeakNext is written as \PNEXT, and the reversed operand order also holds for the
            // past strong before macro.
            Assert.Equal("\\PSBEFORE{b}{\\PNEXT{a}}", Specifications.TempLogicExpr2Latex(SpecExpr.NewPastStrongBefore(Pair(SpecExpr.NewPastWeakNext(a), b))));
            // OmegaStar has no LaTeX form and raises Global.InternalException.
            Assert.Throws<Global.InternalException>(() => Specifications.TempLogicExpr2Latex(SpecExpr.NewOmegaStar(a)));
        }
    }
}
