using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Cyvenia.Core;
using static Cyvenia.Core.Specifications;
using BoolExpr = Cyvenia.Core.Expressions.BoolExpr;
using KripkeStructureExpl = Cyvenia.TeachingTools.KripkeStructures.KripkeStructureExpl;

namespace Cyvenia.TeachingTools
{
    public static partial class RandomGenerator
    {
        /// <summary>
        /// A random Kripke structure over varL with numStates states: each variable holds in a
        /// state with probability 1/2, each transition exists with probability trProb, every
        /// state keeps at least one successor, and state 0 is the initial state.
        /// </summary>
        public static KripkeStructureExpl RandomKripkeStructure(double trProb, Random rand, IEnumerable<string> varL, int numStates)
        {
            string[] vars = varL.ToArray();
            FSharpSet<string>[] label = new FSharpSet<string>[numStates];
            List<Tuple<int, int>> trans = new List<Tuple<int, int>>();
            for (int s = 0; s < numStates; s++)
            {
                label[s] = SetModule.OfSeq(vars.Where(v => rand.NextDouble() < 0.5));
            }
            for (int s = 0; s < numStates; s++)
            {
                bool hasSuccessor = false;
                for (int t = 0; t < numStates; t++)
                {
                    if (rand.NextDouble() < trProb)
                    {
                        trans.Add(new Tuple<int, int>(s, t));
                        hasSuccessor = true;
                    }
                }
                if (!hasSuccessor) trans.Add(new Tuple<int, int>(s, rand.Next(numStates)));
            }
            return new KripkeStructureExpl(SetModule.OfSeq(vars), SetModule.Singleton(0), label, SetModule.OfSeq(trans));
        }

        /// <summary>
        /// Writes a Kripke structure in the input form of the Kripke structure teaching tool: the
        /// variables, the initial states, one label line per state and the transitions "i->j".
        /// </summary>
        internal static void PrintTeachingToolKripke(StreamWriter ostr, KripkeStructureExpl k)
        {
            ostr.Write("Variables: " + string.Join(",", k.vars) + "\n");
            ostr.Write("Initial States: " + string.Join(",", k.init.Select(i => i.ToString(System.Globalization.CultureInfo.InvariantCulture))) + "\n");
            ostr.Write("Labels:\n");
            for (int s = 0; s < k.label.Length; s++)
            {
                ostr.Write(s.ToString(System.Globalization.CultureInfo.InvariantCulture) + ": " + string.Join(",", k.label[s]) + "\n");
            }
            ostr.Write("Transitions: " + string.Join(", ", k.trans.Select(t => t.Item1.ToString(System.Globalization.CultureInfo.InvariantCulture) + "->" + t.Item2.ToString(System.Globalization.CultureInfo.InvariantCulture))) + "\n");
        }

        /// <summary>
        /// Computes the greatest simulation of K1 by K2 (written step by step to ostr) and whether
        /// every initial state of K1 is simulated by an initial state of K2.
        /// </summary>
        internal static Tuple<bool, FSharpSet<Tuple<int, int>>> CheckSimulation(TextWriter ostr, string prefix1, KripkeStructureExpl K1, string prefix2, KripkeStructureExpl K2)
        {
            FSharpSet<Tuple<int, int>> sigma = KripkeStructures.ComputeSimulation(ostr, prefix1, K1, prefix2, K2, 0, KripkeStructures.MkInitialRel(K1, K2));
            bool holds = SetModule.ForAll(new KripkeStructures.SimSuccessorPredicate(K2, sigma), K1.init);
            ostr.Write(holds ? "simulation holds\n" : "simulation does not hold\n");
            return new Tuple<bool, FSharpSet<Tuple<int, int>>>(holds, sigma);
        }

        /// <summary>
        /// Computes the greatest bisimulation between K1 and K2 (written step by step to ostr) and
        /// whether every initial state of either structure has a bisimilar initial state in the other.
        /// </summary>
        internal static Tuple<bool, FSharpSet<Tuple<int, int>>> CheckBisimulation(TextWriter ostr, string prefix1, KripkeStructureExpl K1, string prefix2, KripkeStructureExpl K2)
        {
            FSharpSet<Tuple<int, int>> sigma = KripkeStructures.ComputeBisimulation(ostr, prefix1, K1, prefix2, K2, 0, KripkeStructures.MkInitialRel(K1, K2));
            bool holds = SetModule.ForAll(new KripkeStructures.BisimInitPredicate(K2, sigma), K1.init)
                && SetModule.ForAll(new KripkeStructures.BisimPredecessorPredicate(K1, sigma), K2.init);
            ostr.Write(holds ? "bisimulation holds\n" : "bisimulation does not hold\n");
            return new Tuple<bool, FSharpSet<Tuple<int, int>>>(holds, sigma);
        }

        /// <summary>A random formula of the given number of connectives over the literals: conjunctions and disjunctions.</summary>
        internal static BoolExpr RandomPropLogic(Random rand, BoolExpr[] lits, int length)
        {
            if (length <= 0) return lits[(int)(lits.Length * rand.NextDouble())];
            double k = rand.NextDouble();
            Tuple<int, int> split = SplitLengthForBoolExpr(rand, length - 1);
            BoolExpr phi1 = RandomPropLogic(rand, lits, split.Item1);
            BoolExpr phi2 = RandomPropLogic(rand, lits, split.Item2);
            return k < 0.5 ? BoolExpr.NewBoolConj(phi1, phi2) : BoolExpr.NewBoolDisj(phi1, phi2);
        }

        /// <summary>Writes the next-state variables of a formula's text as primed current-state variables.</summary>
        internal static string RenameStateVars(FSharpList<BoolExpr> nowL, FSharpList<BoolExpr> nxtL, string s)
        {
            foreach (Tuple<BoolExpr, BoolExpr> p in ListModule.Zip(nowL, nxtL))
            {
                s = s.Replace(p.Item2.ToString(), p.Item1.ToString() + "'");
            }
            return s;
        }

        /// <summary>The binary operators that RandomPastFutureSpecExpr draws for k at or above 9 delta.</summary>
        internal static SpecExpr PastBinarySpecExpr(double delta, double k, SpecExpr phi1, SpecExpr phi2, Unit unitVar)
        {
            Tuple<SpecExpr, SpecExpr> a = Tuple.Create(phi1, phi2);
            if (k < 10.0 * delta) return SpecExpr.NewSpecDisj(a);
            if (k < 11.0 * delta) return SpecExpr.NewSpecImpl(a);
            if (k < 12.0 * delta) return SpecExpr.NewSpecEqv(a);
            if (k < 13.0 * delta) return SpecExpr.NewStrongUntil(a);
            if (k < 14.0 * delta) return SpecExpr.NewStrongBefore(a);
            if (k < 15.0 * delta) return SpecExpr.NewStrongWhen(a);
            if (k < 16.0 * delta) return SpecExpr.NewWeakUntil(a);
            if (k < 17.0 * delta) return SpecExpr.NewWeakBefore(a);
            if (k < 18.0 * delta) return SpecExpr.NewWeakWhen(a);
            if (k < 19.0 * delta) return SpecExpr.NewPastStrongUntil(a);
            if (k < 20.0 * delta) return SpecExpr.NewPastStrongBefore(a);
            if (k < 21.0 * delta) return SpecExpr.NewPastStrongWhen(a);
            if (k < 22.0 * delta) return SpecExpr.NewPastWeakUntil(a);
            if (k < 23.0 * delta) return SpecExpr.NewPastWeakBefore(a);
            return SpecExpr.NewPastWeakWhen(a);
        }

        /// <summary>The binary operators that RandomFutureSpecExpr draws for k at or above 6 delta.</summary>
        internal static SpecExpr FutureBinarySpecExpr(double delta, double k, SpecExpr phi1, SpecExpr phi2, Unit unitVar)
        {
            Tuple<SpecExpr, SpecExpr> a = Tuple.Create(phi1, phi2);
            if (k < 7.0 * delta) return SpecExpr.NewSpecImpl(a);
            if (k < 8.0 * delta) return SpecExpr.NewSpecEqv(a);
            if (k < 9.0 * delta) return SpecExpr.NewStrongUntil(a);
            if (k < 10.0 * delta) return SpecExpr.NewStrongBefore(a);
            if (k < 11.0 * delta) return SpecExpr.NewStrongWhen(a);
            if (k < 12.0 * delta) return SpecExpr.NewWeakUntil(a);
            if (k < 13.0 * delta) return SpecExpr.NewWeakBefore(a);
            return SpecExpr.NewWeakWhen(a);
        }

        /// <summary>The binary operators that RandomCtlSpecExpr draws for k at or above 10 delta: equivalence and the until operators under E and A.</summary>
        internal static SpecExpr CtlBinarySpecExpr(double delta, double k, SpecExpr phi1, SpecExpr phi2, Unit unitVar)
        {
            Tuple<SpecExpr, SpecExpr> a = Tuple.Create(phi1, phi2);
            if (k < 11.0 * delta) return SpecExpr.NewSpecEqv(a);
            if (k < 12.0 * delta) return SpecExpr.NewExistsPath(SpecExpr.NewStrongUntil(a));
            if (k < 13.0 * delta) return SpecExpr.NewForallPath(SpecExpr.NewStrongUntil(a));
            return SpecExpr.NewExistsPath(SpecExpr.NewWeakUntil(a));
        }

        internal sealed class IndexedNameFormatter : FSharpFunc<int, string>
        {
            internal IndexedNameFormatter() { }
            public override string Invoke(int i) => i.ToString(System.Globalization.CultureInfo.InvariantCulture);
            internal static readonly IndexedNameFormatter Instance = new IndexedNameFormatter();
        }

        internal sealed class EmptyTupleFormatter<a, b> : FSharpFunc<Tuple<a, b>, string>
        {
            internal EmptyTupleFormatter() { }
            public override string Invoke(Tuple<a, b> p) => "(" + p.Item1 + "," + p.Item2 + ")";
            internal static readonly EmptyTupleFormatter<a, b> Instance = new EmptyTupleFormatter<a, b>();
        }

        internal sealed class PrefixedFormatter<a> : FSharpFunc<a, string>
        {
            internal PrefixedFormatter() { }
            public override string Invoke(a x) => x == null ? "" : x.ToString();
            internal static readonly PrefixedFormatter<a> Instance = new PrefixedFormatter<a>();
        }

        internal sealed class SetFormatter<T> : FSharpFunc<FSharpSet<T>, string>
        {
            internal SetFormatter() { }
            public override string Invoke(FSharpSet<T> s) => "{" + FormatSet<T>(s) + "}";
            internal static readonly SetFormatter<T> Instance = new SetFormatter<T>();
        }

        /// <summary>Takes the three arguments of a curried string, int, string printer one at a time.</summary>
        internal sealed class StringPartialClosure : FSharpFunc<string, FSharpFunc<int, FSharpFunc<string, Unit>>>
        {
            public FSharpFunc<string, FSharpFunc<int, FSharpFunc<string, Unit>>> Inner;
            internal StringPartialClosure(FSharpFunc<string, FSharpFunc<int, FSharpFunc<string, Unit>>> inner) { this.Inner = inner; }
            public override FSharpFunc<int, FSharpFunc<string, Unit>> Invoke(string s) => Inner.Invoke(s);
        }

        internal sealed class StringIntStringClosure : FSharpFunc<string, FSharpFunc<int, FSharpFunc<string, Unit>>>
        {
            public FSharpFunc<string, FSharpFunc<int, FSharpFunc<string, Unit>>> Inner;
            internal StringIntStringClosure(FSharpFunc<string, FSharpFunc<int, FSharpFunc<string, Unit>>> inner) { this.Inner = inner; }
            public override FSharpFunc<int, FSharpFunc<string, Unit>> Invoke(string s) => Inner.Invoke(s);
        }

        /// <summary>The label of a state of an explicit automaton: the assignment of its state variables.</summary>
        internal sealed class AutomatonStateLabeler : FSharpFunc<int, string>
        {
            public FSharpList<FSharpMap<BoolExpr, bool>> mgL;
            internal AutomatonStateLabeler(FSharpList<FSharpMap<BoolExpr, bool>> mgL) { this.mgL = mgL; }
            public override string Invoke(int i) => KripkeStructures.StateAssignmentLabel(mgL, i);
        }

        internal sealed class DetAutomatonStateLabeler : FSharpFunc<int, string>
        {
            public FSharpList<FSharpMap<BoolExpr, bool>> mgL;
            internal DetAutomatonStateLabeler(FSharpList<FSharpMap<BoolExpr, bool>> mgL) { this.mgL = mgL; }
            public override string Invoke(int i) => KripkeStructures.StateAssignmentLabel(mgL, i);
        }

        /// <summary>The LaTeX text of the formula that a state variable of the LTL translation stands for.</summary>
        internal sealed class QuantifierLatexFormatter : OptimizedClosures.FSharpFunc<int, SpecExpr, string>
        {
            internal QuantifierLatexFormatter() { }
            public override string Invoke(int i, SpecExpr e) => TempLogicExpr2Latex(e);
            internal static readonly QuantifierLatexFormatter Instance = new QuantifierLatexFormatter();
        }

        internal sealed class QuantifierLatexPrinter : OptimizedClosures.FSharpFunc<int, SpecExpr, string>
        {
            internal QuantifierLatexPrinter() { }
            public override string Invoke(int i, SpecExpr e) => TempLogicExpr2Latex(e);
            internal static readonly QuantifierLatexPrinter Instance = new QuantifierLatexPrinter();
        }

        internal sealed partial class GenericToStringFunc<a>
        {
            public override string Invoke(a x) => x == null ? "" : x.ToString();

            internal static readonly GenericToStringFunc<a> Instance = new GenericToStringFunc<a>();
        }

        internal sealed partial class BoolExprToStringConverter
        {
            public override string Invoke(BoolExpr e) => e.ToString();
        }

        internal sealed partial class StateMapFormatter
        {
            public override string Invoke(int i) => KripkeStructures.StateAssignmentLabel(stMap, i);
        }
    }
}
