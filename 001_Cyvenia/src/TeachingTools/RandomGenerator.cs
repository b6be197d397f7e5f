/*
 * Builds random propositional formulas and random temporal specifications of a requested size from
 * a caller's random source and variable list, and translates propositional formulas into CTL
 * specifications. Every generator follows the same recursion. It draws one number k, which picks
 * either a unary operator that spends one unit of length or a binary operator whose remaining
 * length a Split helper divides between its two operands. At length zero it picks a leaf from the
 * prepared atom array. The public specification entry points turn names into atoms and fix delta,
 * the width of [0,1) each operator gets, and the fixed order of NextDouble calls means one seed
 * reproduces one formula.
 */
using System;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Cyvenia.Core;
using static Cyvenia.Core.Expressions;
using static Cyvenia.Core.Specifications;
using static Cyvenia.Core.Names;
using static Cyvenia.Core.Types;

namespace Cyvenia.TeachingTools
{
    public static partial class RandomGenerator
    {
        /// <summary>
        /// Tag values below this are turned into atoms by ConvertBoolToSpec; any higher tag makes
        /// it throw.
        /// </summary>
        private const int FirstUnsupportedBoolExprTag = 19;

        /// <summary>
        /// Splits n into two non-negative parts that add up to n; the first is floor(n * r) with r
        /// in [0,1), so it ranges over 0..n-1 when n &gt; 0 and is 0 when n is 0. Example: n = 5
        /// and r = 0.7 give (3, 2).
        /// </summary>
        internal static Tuple<int, int> SplitLengthForBoolExpr(Random rand, int n)
        {
            int n1 = (int)(n * rand.NextDouble());
            return new Tuple<int, int>(n1, n - n1);
        }

        /// <summary>
        /// Builds a random propositional formula whose length counts its operator nodes: each
        /// operator spends one unit, a negation passes the rest to its operand and a binary
        /// operator splits the rest between its operands. Negation, conjunction, disjunction,
        /// implication and equivalence are each chosen with probability 0.2. Leaves are the
        /// elements of varL themselves, returned by reference.
        /// </summary>
        internal static BoolExpr RandomBoolExpr(Random rand, BoolExpr[] varL, int vLen, int length)
        {
            if (length > 0)
            {
                // k is drawn once and used twice: first to test for negation, then, after the
                // operands are built, to choose among the four binary operators, one band of width
                // 0.2 each.
                double k = rand.NextDouble();
                if (k < 0.2)
                    return BoolExpr.NewBoolNeg(RandomBoolExpr(rand, varL, vLen, length - 1));
                // The split and both operands are drawn only on the binary path, so a negation
                // consumes exactly one NextDouble call before recursing.
                Tuple<int, int> patternInput = SplitLengthForBoolExpr(rand, length - 1);
                int len2 = patternInput.Item2;
                int len1 = patternInput.Item1;
                BoolExpr phi1 = RandomBoolExpr(rand, varL, vLen, len1);
                BoolExpr phi2 = RandomBoolExpr(rand, varL, vLen, len2);
                if (k < 0.4)
                    return BoolExpr.NewBoolConj(phi1, phi2);
                else if (k < 0.6)
                    return BoolExpr.NewBoolDisj(phi1, phi2);
                else if (k < 0.8)
                    return BoolExpr.NewBoolImpl(phi1, phi2);
                else
                    return BoolExpr.NewBoolEqu(phi1, phi2);
            }
            else
            {
                // Leaf index is floor(vLen * r), in 0..vLen-1; vLen must be positive and no larger
                // than varL.Length, otherwise indexing throws IndexOutOfRangeException.
                int k = (int)(vLen * rand.NextDouble());
                return varL[k];
            }
        }

        /// <summary>
        /// Same split rule as SplitLengthForBoolExpr, used by the conjunction/disjunction
        /// generator.
        /// </summary>
        internal static Tuple<int, int> SplitLengthForBoolSubset(Random rand, int n)
        {
            int n1 = (int)(n * rand.NextDouble());
            return new Tuple<int, int>(n1, n - n1);
        }

        /// <summary>
        /// Variant limited to negation, conjunction and disjunction, each taken with probability
        /// about one third: k &lt; 0.333 negates, k &lt; 0.667 conjoins and the rest disjoins.
        /// Length is spent the same way as in RandomBoolExpr.
        /// </summary>
        internal static BoolExpr RandomConjDisjBoolExpr(Random rand, BoolExpr[] varL, int vLen, int length)
        {
            if (length > 0)
            {
                double k = rand.NextDouble();
                if (k < 0.333)
                    return BoolExpr.NewBoolNeg(RandomConjDisjBoolExpr(rand, varL, vLen, length - 1));
                Tuple<int, int> patternInput = SplitLengthForBoolSubset(rand, length - 1);
                int len2 = patternInput.Item2;
                int len1 = patternInput.Item1;
                BoolExpr phi1 = RandomConjDisjBoolExpr(rand, varL, vLen, len1);
                BoolExpr phi2 = RandomConjDisjBoolExpr(rand, varL, vLen, len2);
                // k is the value drawn before the split, so at this point it lies in [0.333, 1).
                if (k < 0.667)
                    return BoolExpr.NewBoolConj(phi1, phi2);
                else
                    return BoolExpr.NewBoolDisj(phi1, phi2);
            }
            else
            {
                // Same leaf rule as RandomBoolExpr: vLen must be positive and within varL.
                int k = (int)(vLen * rand.NextDouble());
                return varL[k];
            }
        }

        /// <summary>
        /// Same split rule, used by the past/future specification generator.
        /// </summary>
        internal static Tuple<int, int> SplitLengthForSpecExpr(Random rand, int n)
        {
            int n1 = (int)(n * rand.NextDouble());
            return new Tuple<int, int>(n1, n - n1);
        }

        /// <summary>
        /// Mixed past and future temporal generator: bands of width delta select, in order,
        /// negation, the four future unary operators, the four past unary operators, then
        /// conjunction. Any k at or above 9 * delta is handed, with delta and both operands, to
        /// PastBinarySpecExpr. With delta = 1/24 from RandomPastLTL, unary operators take 8/24 of
        /// draws, conjunction 1/24, and PastBinarySpecExpr the remaining 15/24.
        /// </summary>
        internal static SpecExpr RandomPastFutureSpecExpr(Random rand, SpecExpr[] atomL, int vLen, double delta, int length)
        {
            if (length > 0)
            {
                double k = rand.NextDouble();
                if (k < delta)
                    return SpecExpr.NewSpecNeg(RandomPastFutureSpecExpr(rand, atomL, vLen, delta, length - 1));
                else if (k < 2.0 * delta)
                    return SpecExpr.NewNext(RandomPastFutureSpecExpr(rand, atomL, vLen, delta, length - 1));
                else if (k < 3.0 * delta)
                    return SpecExpr.NewAlways(RandomPastFutureSpecExpr(rand, atomL, vLen, delta, length - 1));
                else if (k < 4.0 * delta)
                    return SpecExpr.NewEventual(RandomPastFutureSpecExpr(rand, atomL, vLen, delta, length - 1));
                else if (k < 5.0 * delta)
                    return SpecExpr.NewPastStrongNext(RandomPastFutureSpecExpr(rand, atomL, vLen, delta, length - 1));
                else if (k < 6.0 * delta)
                    return SpecExpr.NewPastWeakNext(RandomPastFutureSpecExpr(rand, atomL, vLen, delta, length - 1));
                else if (k < 7.0 * delta)
                    return SpecExpr.NewPastAlways(RandomPastFutureSpecExpr(rand, atomL, vLen, delta, length - 1));
                else if (k < 8.0 * delta)
                    return SpecExpr.NewPastEventual(RandomPastFutureSpecExpr(rand, atomL, vLen, delta, length - 1));
                // Operands are built before the binary choice so that the same k can be passed on
                // to PastBinarySpecExpr.
                Tuple<int, int> patternInput = SplitLengthForSpecExpr(rand, length - 1);
                int len2 = patternInput.Item2;
                int len1 = patternInput.Item1;
                SpecExpr phi1 = RandomPastFutureSpecExpr(rand, atomL, vLen, delta, len1);
                SpecExpr phi2 = RandomPastFutureSpecExpr(rand, atomL, vLen, delta, len2);
                if (k < 9.0 * delta)
                    return SpecExpr.NewSpecConj(Tuple.Create(phi1, phi2));
                return PastBinarySpecExpr(delta, k, phi1, phi2, null);
            }
            else
            {
                int k = (int)(vLen * rand.NextDouble());
                return atomL[k];
            }
        }

        /// <summary>
        /// Wraps each name as a basic QName passed through InsertName, then as a boolean variable
        /// atom, and generates with delta 1/24. A null varL throws ArgumentNullException; an empty
        /// one throws IndexOutOfRangeException at the first leaf, which every call reaches.
        /// </summary>
        public static SpecExpr RandomPastLTL(Random rand, string[] varL, int length)
        {
            if (varL == null)
                throw new ArgumentNullException("array");
            SpecExpr[] atomL = Array.ConvertAll(varL, v => SpecExpr.NewAtom(BoolExpr.NewBoolVar(QName.NewBasicName(InsertName(v)))));
            int vlen = atomL.Length;
            return RandomPastFutureSpecExpr(rand, atomL, vlen, 1.0 / 24.0, length);
        }

        /// <summary>
        /// Same split rule, used by the future-only generator.
        /// </summary>
        internal static Tuple<int, int> SplitLengthForFutureSpec(Random rand, int n)
        {
            int n1 = (int)(n * rand.NextDouble());
            return new Tuple<int, int>(n1, n - n1);
        }

        /// <summary>
        /// Future-only generator: delta bands choose negation, next, always, eventually,
        /// conjunction and disjunction in that order, and k at or above 6 * delta goes to
        /// FutureBinarySpecExpr. With delta = 1/14 from RandomFutureLTL, that leaves 8/14 of draws
        /// to FutureBinarySpecExpr.
        /// </summary>
        internal static SpecExpr RandomFutureSpecExpr(Random rand, SpecExpr[] atomL, int vLen, double delta, int length)
        {
            if (length > 0)
            {
                double k = rand.NextDouble();
                if (k < delta)
                    return SpecExpr.NewSpecNeg(RandomFutureSpecExpr(rand, atomL, vLen, delta, length - 1));
                else if (k < 2.0 * delta)
                    return SpecExpr.NewNext(RandomFutureSpecExpr(rand, atomL, vLen, delta, length - 1));
                else if (k < 3.0 * delta)
                    return SpecExpr.NewAlways(RandomFutureSpecExpr(rand, atomL, vLen, delta, length - 1));
                else if (k < 4.0 * delta)
                    return SpecExpr.NewEventual(RandomFutureSpecExpr(rand, atomL, vLen, delta, length - 1));
                // Reached only when k >= 4 * delta, so each binary node consumes the split draw
                // plus its operands' draws.
                Tuple<int, int> patternInput = SplitLengthForFutureSpec(rand, length - 1);
                int len2 = patternInput.Item2;
                int len1 = patternInput.Item1;
                SpecExpr phi1 = RandomFutureSpecExpr(rand, atomL, vLen, delta, len1);
                SpecExpr phi2 = RandomFutureSpecExpr(rand, atomL, vLen, delta, len2);
                if (k < 5.0 * delta)
                    return SpecExpr.NewSpecConj(Tuple.Create(phi1, phi2));
                else if (k < 6.0 * delta)
                    return SpecExpr.NewSpecDisj(Tuple.Create(phi1, phi2));
                return FutureBinarySpecExpr(delta, k, phi1, phi2, null);
            }
            else
            {
                int k = (int)(vLen * rand.NextDouble());
                return atomL[k];
            }
        }

        /// <summary>
        /// Same atom construction and null check as RandomPastLTL, with delta 1/14.
        /// </summary>
        public static SpecExpr RandomFutureLTL(Random rand, string[] varL, int length)
        {
            if (varL == null)
                throw new ArgumentNullException("array");
            SpecExpr[] atomL = Array.ConvertAll(varL, v => SpecExpr.NewAtom(BoolExpr.NewBoolVar(QName.NewBasicName(InsertName(v)))));
            int vlen = atomL.Length;
            return RandomFutureSpecExpr(rand, atomL, vlen, 1.0 / 14.0, length);
        }

        /// <summary>
        /// Same split rule, used by the generator without propositional operators.
        /// </summary>
        internal static Tuple<int, int> SplitLengthForUntilSpec(Random rand, int n)
        {
            int n1 = (int)(n * rand.NextDouble());
            return new Tuple<int, int>(n1, n - n1);
        }

        /// <summary>
        /// Generator without negation, conjunction or disjunction: next, always and eventually,
        /// then strong and weak until, before and when, one band each. With delta = 1/9 from
        /// RandomFutureLTLwithoutPropLogic the nine bands cover [0,1), so each operator has
        /// probability 1/9. The final else catches k &gt;= 8/9.
        /// </summary>
        internal static SpecExpr RandomUntilSpecExpr(Random rand, SpecExpr[] atomL, int vLen, double delta, int length)
        {
            if (length > 0)
            {
                double k = rand.NextDouble();
                if (k < delta)
                    return SpecExpr.NewNext(RandomUntilSpecExpr(rand, atomL, vLen, delta, length - 1));
                else if (k < 2.0 * delta)
                    return SpecExpr.NewAlways(RandomUntilSpecExpr(rand, atomL, vLen, delta, length - 1));
                else if (k < 3.0 * delta)
                    return SpecExpr.NewEventual(RandomUntilSpecExpr(rand, atomL, vLen, delta, length - 1));
                Tuple<int, int> patternInput = SplitLengthForUntilSpec(rand, length - 1);
                int len2 = patternInput.Item2;
                int len1 = patternInput.Item1;
                SpecExpr phi1 = RandomUntilSpecExpr(rand, atomL, vLen, delta, len1);
                SpecExpr phi2 = RandomUntilSpecExpr(rand, atomL, vLen, delta, len2);
                if (k < 4.0 * delta)
                    return SpecExpr.NewStrongUntil(Tuple.Create(phi1, phi2));
                else if (k < 5.0 * delta)
                    return SpecExpr.NewStrongBefore(Tuple.Create(phi1, phi2));
                else if (k < 6.0 * delta)
                    return SpecExpr.NewStrongWhen(Tuple.Create(phi1, phi2));
                else if (k < 7.0 * delta)
                    return SpecExpr.NewWeakUntil(Tuple.Create(phi1, phi2));
                else if (k < 8.0 * delta)
                    return SpecExpr.NewWeakBefore(Tuple.Create(phi1, phi2));
                else
                    return SpecExpr.NewWeakWhen(Tuple.Create(phi1, phi2));
            }
            else
            {
                int k = (int)(vLen * rand.NextDouble());
                return atomL[k];
            }
        }

        /// <summary>
        /// Builds atoms as in RandomFutureLTL and calls RandomUntilSpecExpr with delta 1/9.
        /// </summary>
        public static SpecExpr RandomFutureLTLwithoutPropLogic(Random rand, string[] varL, int length)
        {
            if (varL == null)
                throw new ArgumentNullException("array");
            SpecExpr[] atomL = Array.ConvertAll(varL, v => SpecExpr.NewAtom(BoolExpr.NewBoolVar(QName.NewBasicName(InsertName(v)))));
            int vlen = atomL.Length;
            return RandomUntilSpecExpr(rand, atomL, vlen, 1.0 / 9.0, length);
        }

        /// <summary>
        /// Same split rule, used by the CTL generator.
        /// </summary>
        internal static Tuple<int, int> SplitLengthForCtlSpec(Random rand, int n)
        {
            int n1 = (int)(n * rand.NextDouble());
            return new Tuple<int, int>(n1, n - n1);
        }

        /// <summary>
        /// CTL generator in which each temporal operator is wrapped in a path quantifier. The bands
        /// give negation, then exists-path next/always/eventually, then forall-path
        /// next/always/eventually, then conjunction, disjunction and implication. k at or above 10
        /// * delta goes to CtlBinarySpecExpr; with delta = 1/14 from RandomCTL, that is 4/14 of
        /// draws.
        /// </summary>
        internal static SpecExpr RandomCtlSpecExpr(Random rand, SpecExpr[] atomL, int vLen, double delta, int length)
        {
            if (length > 0)
            {
                double k = rand.NextDouble();
                if (k < delta)
                    return SpecExpr.NewSpecNeg(RandomCtlSpecExpr(rand, atomL, vLen, delta, length - 1));
                else if (k < 2.0 * delta)
                    return SpecExpr.NewExistsPath(SpecExpr.NewNext(RandomCtlSpecExpr(rand, atomL, vLen, delta, length - 1)));
                else if (k < 3.0 * delta)
                    return SpecExpr.NewExistsPath(SpecExpr.NewAlways(RandomCtlSpecExpr(rand, atomL, vLen, delta, length - 1)));
                else if (k < 4.0 * delta)
                    return SpecExpr.NewExistsPath(SpecExpr.NewEventual(RandomCtlSpecExpr(rand, atomL, vLen, delta, length - 1)));
                else if (k < 5.0 * delta)
                    return SpecExpr.NewForallPath(SpecExpr.NewNext(RandomCtlSpecExpr(rand, atomL, vLen, delta, length - 1)));
                else if (k < 6.0 * delta)
                    return SpecExpr.NewForallPath(SpecExpr.NewAlways(RandomCtlSpecExpr(rand, atomL, vLen, delta, length - 1)));
                else if (k < 7.0 * delta)
                    return SpecExpr.NewForallPath(SpecExpr.NewEventual(RandomCtlSpecExpr(rand, atomL, vLen, delta, length - 1)));
                // Only k >= 7 * delta reaches the split, so quantified unary nodes spend one
                // length unit, like negation.
                Tuple<int, int> patternInput = SplitLengthForCtlSpec(rand, length - 1);
                int len2 = patternInput.Item2;
                int len1 = patternInput.Item1;
                SpecExpr phi1 = RandomCtlSpecExpr(rand, atomL, vLen, delta, len1);
                SpecExpr phi2 = RandomCtlSpecExpr(rand, atomL, vLen, delta, len2);
                if (k < 8.0 * delta)
                    return SpecExpr.NewSpecConj(Tuple.Create(phi1, phi2));
                else if (k < 9.0 * delta)
                    return SpecExpr.NewSpecDisj(Tuple.Create(phi1, phi2));
                else if (k < 10.0 * delta)
                    return SpecExpr.NewSpecImpl(Tuple.Create(phi1, phi2));
                return CtlBinarySpecExpr(delta, k, phi1, phi2, null);
            }
            else
            {
                int k = (int)(vLen * rand.NextDouble());
                return atomL[k];
            }
        }

        /// <summary>
        /// Accepts any sequence of names and copies it to an array first. It has no explicit null
        /// check, so a null varL fails inside ToArray with ArgumentNullException.
        /// </summary>
        public static SpecExpr RandomCTL(Random rand, System.Collections.Generic.IEnumerable<string> varL, int length)
        {
            string[] varList = varL.ToArray();
            SpecExpr[] atomL = Array.ConvertAll(varList, v => SpecExpr.NewAtom(BoolExpr.NewBoolVar(QName.NewBasicName(InsertName(v)))));
            return RandomCtlSpecExpr(rand, atomL, atomL.Length, 1.0 / 14.0, length);
        }

        /// <summary>
        /// Translates a propositional formula into a specification. Conjunction and disjunction map
        /// to their specification forms, while negation and implication are wrapped in forall-path
        /// always, so they must hold in every state reachable from the current one. Equivalence is
        /// rewritten and rerun by the loop, and other tags below FirstUnsupportedBoolExprTag become
        /// atoms unchanged.
        /// </summary>
        internal static SpecExpr ConvertBoolToSpec(BoolExpr phi)
        {
            while (true)
            {
                switch (phi)
                {
                    case BoolExpr.BoolNeg neg:
                        return SpecExpr.NewForallPath(SpecExpr.NewAlways(SpecExpr.NewSpecNeg(ConvertBoolToSpec(neg.Item))));
                    case BoolExpr.BoolConj conj:
                        {
                            SpecExpr phi1 = ConvertBoolToSpec(conj.Item1);
                            SpecExpr phi2 = ConvertBoolToSpec(conj.Item2);
                            return SpecExpr.NewSpecConj(Tuple.Create(phi1, phi2));
                        }
                    case BoolExpr.BoolDisj disj:
                        {
                            SpecExpr phi1 = ConvertBoolToSpec(disj.Item1);
                            SpecExpr phi2 = ConvertBoolToSpec(disj.Item2);
                            return SpecExpr.NewSpecDisj(Tuple.Create(phi1, phi2));
                        }
                    case BoolExpr.BoolImpl impl:
                        {
                            SpecExpr phi1 = ConvertBoolToSpec(impl.Item1);
                            SpecExpr phi2 = ConvertBoolToSpec(impl.Item2);
                            return SpecExpr.NewForallPath(SpecExpr.NewAlways(SpecExpr.NewSpecImpl(Tuple.Create(phi1, phi2))));
                        }
                    case BoolExpr.BoolEqu equ:
                        // Equivalence becomes two implications joined by conjunction, and the loop
                        // continues on the new formula, so a <-> b comes out as SpecConj(AG(a ->
                        // b), AG(b -> a)).
                        phi = BoolExpr.NewBoolConj(BoolExpr.NewBoolImpl(equ.Item1, equ.Item2), BoolExpr.NewBoolImpl(equ.Item2, equ.Item1));
                        break;
                    default:
                        // Any remaining case is kept whole as an atom if its tag is below the
                        // limit; anything else raises TeachingToolFailure.
                        if (phi.Tag < FirstUnsupportedBoolExprTag)
                            return SpecExpr.NewAtom(phi);
                        throw new Global.TeachingToolFailure("IntuitionisticLogic2CTL: unsupported operator");
                }
            }
        }

        /// <summary>
        /// Returns the implication assumption -&gt; translation of phi. The assumption comes from
        /// phi's free variables: QNameMapper reduces each (name, type) pair to its name,
        /// AtomImplyAlways turns each name into a specification, and FoldBalanced combines the list
        /// using SpecConjFolder and an atom of Specifications.True.
        /// </summary>
        public static SpecExpr IntuitionisticLogic2CTL(BoolExpr phi)
        {
            // SetModule.ToList yields the names in the set's ascending order before they are
            // mapped and folded.
            FSharpList<QName> phiAlist = SetModule.ToList(SetModule.Map<Tuple<QName, QType>, QName>(QNameMapper.Instance, FVarsBoolExpr(phi)));
            FSharpList<SpecExpr> pList = ListModule.Map<QName, SpecExpr>(AtomImplyAlways.Instance, phiAlist);
            SpecExpr assumption = Global.FoldBalanced<SpecExpr>(SpecConjFolder.Instance, SpecExpr.NewAtom(Specifications.True), pList);
            return SpecExpr.NewSpecImpl(Tuple.Create(assumption, ConvertBoolToSpec(phi)));
        }

        /// <summary>
        /// Returns the shared SetFormatter&lt;T&gt; instance typed as an F# function from a set of
        /// T to a string.
        /// </summary>
        internal static FSharpFunc<FSharpSet<T>, string> ShowFSharpSetFunction<T>()
        {
            return SetFormatter<T>.Instance;
        }
    }
}
