/*
 * Teaching-tool support for explicit Kripke structures. KripkeStructuresTool reads K1, and K2 when
 * needed, from query parameters through ParseKripkeStructure. That parser folds label lines with
 * StateLabelParser, splits transitions with ParseTransition and rejects any structure that fails
 * IsWellFormed. For Simulation and Bisimulation the tool prints an empty HTML comparison table and
 * hands the work to RandomGenerator; helpers here refine a relation of state pairs by repeated
 * filtering until it stops changing, and collapse a structure through a relation. For CTL, K1
 * becomes propositional formulas for initial states and transitions, and CheckCtlFormula encodes
 * state sets with minterm variables in BDDs built after BDD.Initialize fixes the variable order;
 * PrintBddDnf prints the three results. The nested classes are closures: predicates, projections
 * and wrappers that feed curried printf formats one argument at a time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Microsoft.FSharp.Collections;
using Cyvenia.Core;
using Cyvenia.Analysis;
using static Cyvenia.Core.Global;
using static Cyvenia.Core.Expressions;

namespace Cyvenia.TeachingTools
{
    [CompilationMapping(SourceConstructFlags.Module)]
    public static partial class KripkeStructures
    {
        /// <summary>
        /// Splits one transition token such as "0-&gt;1" at "-&gt;", commas, spaces and line
        /// breaks, drops empty pieces, and returns the first two pieces as (source, target). "2
        /// -&gt; 3" also gives (2,3), and any pieces after the second are ignored. A token with
        /// fewer than two pieces throws IndexOutOfRangeException, and a non-numeric piece throws
        /// FormatException from int.Parse.
        /// </summary>
        internal static Tuple<int, int> ParseTransition(string s)
        {
            string[] array = s.Split(new string[5] { "->", ",", " ", "\n", "\r" }, StringSplitOptions.RemoveEmptyEntries);
            int item = int.Parse(array[0]);
            int item2 = int.Parse(array[1]);
            return new Tuple<int, int>(item, item2);
        }

        /// <summary>
        /// Accepts k only when every label is a subset of k.vars, and every initial state and both
        /// ends of every transition are no greater than the last label index. State numbers are
        /// therefore read as indexes into k.label. All three checks run before their results are
        /// combined.
        /// </summary>
        internal static bool IsWellFormed(KripkeStructureExpl k)
        {
            bool flag = ArrayModule.ForAll(new VarSubsetCheck(k), k.label);
            // With three labels lastState is 2, so a transition (1,3) fails. With an empty label
            // array lastState is -1, and any initial state or transition makes the result false.
            int lastState = checked(k.label.Length - 1);
            FSharpFunc<int, bool> predicate = new StateBoundCheck(lastState);
            FSharpFunc<Tuple<int, int>, bool> predicate2 = new TransitionBoundCheck(lastState);
            bool flag2 = SetModule.ForAll(predicate2, k.trans);
            bool result = SetModule.ForAll(predicate, k.init);
            if (flag && flag2)
            {
                return result;
            }

            return false;
        }

        /// <summary>
        /// Formats a label set as "{a;b}". FSharpSet enumerates in sorted order, so {b,a} also
        /// gives "{a;b}", and the empty set gives "{}".
        /// </summary>
        internal static string Label2String(FSharpSet<string> s)
        {
            return "{" + string.Join(";", s) + "}";
        }

        /// <summary>
        /// Names each state by the prefix plus its invariant-culture number and joins the names in
        /// braces.
        /// </summary>
        public static string StateSet2String(string statePrefix, FSharpSet<int> s)
        {
            // The names are collected into a set of strings, so they come out in string order:
            // prefix "S" with {2,10} gives "{S10;S2}", not "{S2;S10}".
            FSharpSet<string> arg = SetModule.Map(new StateNamer(statePrefix), s);
            return "{" + string.Join(";", arg) + "}";
        }

        /// <summary>
        /// Returns false when any two states carry equal label sets, comparing every pair i&lt;j
        /// with F# structural equality on the sets. A structure with zero or one state returns true
        /// because the outer loop never starts. Labels [{a},{b},{a}] give false through the pair
        /// (0,2).
        /// </summary>
        public static bool CheckUniqueLabels(KripkeStructureExpl k)
        {
            int num = checked(k.label.Length - 1);
            bool flag = true;
            int i = 0;
            checked
            {
                // The outer index stops one short of the last state, so the inner index j = i+1
                // always has a partner. The do-while loops need these explicit bound checks before
                // they are entered.
                int num2 = num - 1;
                if (i <= num2)
                {
                    do
                    {
                        int j = i + 1;
                        int num3 = num;
                        if (j <= num3)
                        {
                            do
                            {
                                // Once flag is false it stays false, but both loops still run to
                                // the end without an early exit.
                                flag = ((!flag) ? false : (!LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(k.label[i], k.label[j])));
                                j++;
                            }
                            while (j != num3 + 1);
                        }

                        i++;
                    }
                    while (i != num2 + 1);
                }

                return flag;
            }
        }

        /// <summary>
        /// Returns the shared curried set-union closure. mkSymbolicRepresentation uses it as the
        /// fold function to gather every variable that appears in some label.
        /// </summary>
        internal static FSharpFunc<FSharpSet<a>, FSharpFunc<FSharpSet<a>, FSharpSet<a>>> SetUnionFunc<a>()
        {
            return SetUnionOp<a>.Instance;
        }

        /// <summary>
        /// Builds the literal conjunction for state i over allVars in list order. A variable in the
        /// label gives " v" with a leading space, an absent one gives "!v", and primed writes the
        /// name as "next(v)". For allVars [a;b] and label {a}, the unprimed form is " a&amp;!b" and
        /// the primed form " next(a)&amp;!next(b)". An empty allVars gives an empty string, and an
        /// i outside the label array throws IndexOutOfRangeException.
        /// </summary>
        internal static string LabelConjunction(KripkeStructureExpl k, FSharpList<string> allVars, bool primed, int i)
        {
            FSharpSet<string> li = k.label[i];
            FSharpFunc<string, string> func = new LabelLiteral(primed, li);
            // KripkeStructuresTool parses this text with ParsePropLogicExpr, so the "&", "!" and
            // "next(...)" spelling has to stay readable by that parser.
            return string.Join("&", ListModule.Map(func, allVars));
        }

        /// <summary>
        /// Builds one disjunct per transition: the unprimed literals of its source, "&amp;", then
        /// the primed literals of its target. The disjuncts are joined with " |\n".
        /// </summary>
        public static string mkSymbolicRepresentation(KripkeStructureExpl k)
        {
            // Variables come from the union of all labels, not from k.vars, so a declared variable
            // that no state carries is left out. With labels [{a};{}] and trans {(0,1)}, the
            // result is " a&!next(a)".
            FSharpSet<string> arg = ArrayModule.Fold(SetUnionFunc<string>(), SetModule.Empty<string>(), k.label);
            FSharpList<string> allVars = SetModule.ToList(arg);
            FSharpFunc<Tuple<int, int>, string> projection = new TransitionFormula(k, allVars);
            // The disjuncts pass through a set of strings, so they are sorted as text and
            // identical disjuncts merge into one.
            return string.Join(" |\n", SetModule.Map(projection, k.trans));
        }

        /// <summary>
        /// Writes k as a Graphviz digraph in a fixed order: the header, the default node and edge
        /// attributes, one node line per label index, one edge line per transition, then the
        /// closing brace. With prefix "S", the output contains lines such as `  S0
        /// [label="S0:{a}",peripheries=2]` and `  S0 -&gt; S1`.
        /// </summary>
        public static void Kripke2Dot(TextWriter ostr, string statePrefix, KripkeStructureExpl k)
        {
            FSharpFunc<Tuple<int, int>, Unit> action = new TransitionPrinter(ostr, statePrefix);
            FSharpFunc<int, FSharpFunc<FSharpSet<string>, Unit>> action2 = new StateLabelPrinter(ostr, statePrefix, k);
            ExtraTopLevelOperators.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("digraph G {\n"));
            FSharpFunc<string, FSharpFunc<string, Unit>> nodeFormat = ExtraTopLevelOperators.PrintFormatToTextWriter(ostr, new PrintfFormat<FSharpFunc<string, FSharpFunc<string, Unit>>, TextWriter, Unit, Unit, Tuple<string, string>>("  node[%s,%s];\n"));
            // Fills both %s fields of the node-defaults line in one call. The two attribute
            // strings style every node in the graph.
            FSharpFunc<string, string>.InvokeFast(new PrefixPairUnitWrapper(nodeFormat), "shape=rectangle,color=black,style=\"rounded,filled\",fillcolor=bisque", "fontname=Courier,fontsize=10,fontcolor=blue");
            // Writes the edge defaults line "  edge[arrowsize=0.5,color=black];".
            ExtraTopLevelOperators.PrintFormatToTextWriter(ostr, new PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit, string>("  edge[%s];\n")).Invoke("arrowsize=0.5,color=black");
            // IterateIndexed passes each label together with its array index, and that index is
            // the state number printed in the node line.
            ArrayModule.IterateIndexed(action2, k.label);
            // Edges follow the sorted order of k.trans and always come after all node lines.
            SetModule.Iterate(action, k.trans);
            ExtraTopLevelOperators.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("}\n"));
        }

        /// <summary>
        /// Compares two states only on the variables both structures know: the label of s1 cut to
        /// k2.vars against the label of s2 cut to k1.vars. With k1.vars {a,b}, k2.vars {b,c}, and
        /// labels {a,b} and {b}, both sides cut to {b}, so they match. A variable that only one
        /// structure declares never affects the result.
        /// </summary>
        internal static bool SharedLabelsMatch(KripkeStructureExpl k1, KripkeStructureExpl k2, int s1, int s2)
        {
            return LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(SetModule.Intersect(k1.label[s1], k2.vars), SetModule.Intersect(k2.label[s2], k1.vars));
        }

        /// <summary>
        /// Wraps l in a SetMembershipTest closure. SimulationMatcher passes that closure to
        /// SetModule.Filter over the partners of a k1 successor.
        /// </summary>
        internal static FSharpFunc<a, bool> MembershipPredicate<a>(FSharpSet<a> l)
        {
            return new SetMembershipTest<a>(l);
        }

        /// <summary>
        /// Returns the image of i under a relation of pairs: it keeps the pairs whose first item
        /// equals i and collects their second items as a set. For rel {(0,1),(0,2),(1,0)} and i = 0
        /// the result is {1,2}; an i with no pair gives the empty set. CheckSIM uses it on
        /// transitions, and SimulationMatcher uses it on the candidate relation.
        /// </summary>
        internal static FSharpSet<b> SuccessorsOf<a, b>(FSharpSet<Tuple<a, b>> rel, a i)
        {
            return SetModule.Map(PairSecondSelector<a, b>.Instance, SetModule.Filter(new PairFirstEquals<a, b>(i), rel));
        }

        /// <summary>
        /// Holds when every successor i2 of i in k1 passes SimulationMatcher. That test looks up
        /// i2's partners in simRel and filters them with MembershipPredicate over j's successors in
        /// k2. Labels are not compared here. A state i with no successors passes, because ForAll
        /// over the empty set is true.
        /// </summary>
        internal static bool CheckSIM(KripkeStructureExpl k1, KripkeStructureExpl k2, FSharpSet<Tuple<int, int>> simRel, int i, int j)
        {
            FSharpSet<int> sucI = SuccessorsOf(k1.trans, i);
            FSharpSet<int> sucJ = SuccessorsOf(k2.trans, j);
            return SetModule.ForAll(new SimulationMatcher(simRel, sucJ), sucI);
        }

        /// <summary>
        /// Runs the CheckSIM test in both directions. The first call matches i's successors against
        /// j's under simRel. The second matches j's successors against i's under the reversed
        /// relation, which lets CheckSIM read k2 as the first structure. Both calls run before the
        /// results are combined.
        /// </summary>
        internal static bool CheckBISIM(KripkeStructureExpl k1, KripkeStructureExpl k2, FSharpSet<Tuple<int, int>> simRel, int i, int j)
        {
            // Swapping every pair turns {(0,5)} into {(5,0)}, so the second call can look up
            // partners of k2 states.
            FSharpSet<Tuple<int, int>> arg = SetModule.Map(PairSwapper.Instance, simRel);
            bool flag = CheckSIM(k1, k2, simRel, i, j);
            bool flag2 = CheckSIM(k2, k1, arg, j, i);
            if (flag)
            {
                return flag2;
            }

            return false;
        }

        /// <summary>
        /// Wraps rel in a RelationLookup closure from a state to a set. TransitionToSuccessors,
        /// TransitionSuccessorsMapper and SetRelationOp build their lookups through it.
        /// </summary>
        internal static FSharpFunc<a, FSharpSet<b>> RelationImageFunc<a, b>(IEnumerable<Tuple<a, b>> rel)
        {
            return new RelationLookup<a, b>(rel);
        }

        /// <summary>
        /// Packs the pair (i, j) with i's set from TransitionToSuccessors over k1.trans and j's set
        /// from TransitionSuccessorsMapper over k2.trans. PrintSimPair prints exactly this
        /// four-part tuple.
        /// </summary>
        internal static Tuple<int, int, FSharpSet<int>, FSharpSet<int>> SuccessorPairs(KripkeStructureExpl k1, KripkeStructureExpl k2, FSharpTypeFunc sucE, int i, int j)
        {
            int item = i;
            int item2 = j;
            // InvokeFast applies the curried closure to the transition set and then to the state
            // in one call.
            FSharpSet<int> item3 = FSharpFunc<FSharpSet<Tuple<int, int>>, int>.InvokeFast(TransitionToSuccessors.Instance, k1.trans, i);
            return new Tuple<int, int, FSharpSet<int>, FSharpSet<int>>(item, item2, item3, FSharpFunc<FSharpSet<Tuple<int, int>>, int>.InvokeFast(TransitionSuccessorsMapper.Instance, k2.trans, j));
        }

        /// <summary>
        /// Prints one pair as two arrow lines: the k1 state with its successor set, then the k2
        /// state with its successor set. A "    |     " line separates them, and two blank lines
        /// follow. With prefixes S and Q, the output looks like "    S0 --&gt; {S1;S2}" and then "
        /// Q0 --&gt; {Q1}".
        /// </summary>
        internal static void PrintSimPair<a, b>(TextWriter ostr, string prefix1, string prefix2, Tuple<a, b, FSharpSet<int>, FSharpSet<int>> tupledArg)
        {
            a item = tupledArg.Item1;
            b item2 = tupledArg.Item2;
            FSharpSet<int> item3 = tupledArg.Item3;
            FSharpSet<int> item4 = tupledArg.Item4;
            // The three %s fields are prefix, state number and successor set.
            // StringStringUnitWrapperC feeds them one at a time so that InvokeFast can pass all
            // three together.
            FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>> func = ExtraTopLevelOperators.PrintFormatToTextWriter(ostr, new PrintfFormat<FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>, TextWriter, Unit, Unit, Tuple<string, string, string>>("    %s%s --> %s\n"));
            StringStringUnitWrapperC printer = new StringStringUnitWrapperC(func);
            string arg = prefix1;
            object obj = item;
            // The state is formatted with the invariant culture when it is IFormattable, otherwise
            // with ToString. A null becomes an empty string.
            string item5 = ((obj is IFormattable) ? ((IFormattable)obj).ToString(null, CultureInfo.InvariantCulture) : obj?.ToString()) ?? "";
            // StateSet2String gives the successor set in string order with the same prefix, such
            // as "{S1;S2}".
            FSharpFunc<string, string>.InvokeFast(printer, arg, item5, StateSet2String(prefix1, item3));
            ExtraTopLevelOperators.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("    |     \n"));
            // A fresh printf closure is built for the second line, because the first closure is
            // used up once all three arguments are applied.
            func = ExtraTopLevelOperators.PrintFormatToTextWriter(ostr, new PrintfFormat<FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>, TextWriter, Unit, Unit, Tuple<string, string, string>>("    %s%s --> %s\n"));
            StringStringStringUnitWrapper printer2 = new StringStringStringUnitWrapper(func);
            string arg2 = prefix2;
            obj = item2;
            string item6 = ((obj is IFormattable) ? ((IFormattable)obj).ToString(null, CultureInfo.InvariantCulture) : obj?.ToString()) ?? "";
            FSharpFunc<string, string>.InvokeFast(printer2, arg2, item6, StateSet2String(prefix2, item4));
            ExtraTopLevelOperators.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("\n\n"));
        }

        /// <summary>
        /// Prints a successor diagram for each pair that MkInitialRel(k1, k2) returns, in set
        /// order.
        /// </summary>
        public static void printSimDiagrams(TextWriter ostr, string prefix1, KripkeStructureExpl k1, string prefix2, KripkeStructureExpl k2)
        {
            FSharpTypeFunc converter = SetTypeFunc.Instance;
            FSharpSet<Tuple<int, int>> fSharpSet = MkInitialRel(k1, k2);
            SimPairPrinter action2 = new SimPairPrinter(ostr, prefix1, k1, prefix2, k2, converter);
            FSharpSet<Tuple<int, int>> table;
            // Equality here is F# structural equality, which compares the label arrays element by
            // element rather than by reference.
            if (k1.Equals(k2, LanguagePrimitives.GenericEqualityComparer))
            {
                // When k1 and k2 are equal, only pairs with first < second are kept. A structure
                // compared with itself therefore skips the diagonal and prints each unordered pair
                // once: {(0,0),(0,1),(1,0)} leaves only (0,1).
                table = SetModule.Filter(PairLessThan.Instance, fSharpSet);
            }
            else
            {
                table = fSharpSet;
            }

            SetModule.Iterate(action2, table);
        }

        /// <summary>
        /// Returns a formatter that writes a pair as "(S0,Q1)" for prefixes S and Q.
        /// ComputeSimulation uses it for its step lines.
        /// </summary>
        internal static FSharpFunc<Tuple<a, b>, string> PairToStringFunc<a, b>(string prefix1, string prefix2)
        {
            return new PairFormatter<a, b>(prefix1, prefix2);
        }

        /// <summary>
        /// Refines h down to its greatest fixed point. Each round keeps the pairs that pass
        /// CheckSIM against the whole current h, and the loop stops when a round removes nothing.
        /// Filter only shrinks a finite set, so the loop ends after at most |h| + 1 rounds. Each
        /// distinct relation is printed once as "  step i: {...}", with the final one last.
        /// </summary>
        internal static FSharpSet<Tuple<int, int>> ComputeSimulation(TextWriter ostr, string prefix1, KripkeStructureExpl K1, string prefix2, KripkeStructureExpl K2, int i, FSharpSet<Tuple<int, int>> h)
        {
            while (true)
            {
                // SimPairCheck captures h from before the round, so every pair in one round is
                // judged against the same relation, not against the partly filtered result.
                FSharpSet<Tuple<int, int>> fSharpSet = SetModule.Filter(new SimPairCheck(K1, K2, h), h);
                // The new set is a subset of h, so structural equality here means no pair was
                // removed in this round.
                if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(fSharpSet, h))
                {
                    // The fixed point is printed with the current step number before it is
                    // returned. Example: an h of 3 pairs that loses one prints step 0 with 3
                    // pairs, then step 1 with 2 pairs, and returns those 2.
                    FSharpFunc<int, FSharpFunc<string, Unit>> format = ExtraTopLevelOperators.PrintFormatToTextWriter(ostr, new PrintfFormat<FSharpFunc<int, FSharpFunc<string, Unit>>, TextWriter, Unit, Unit, Tuple<int, string>>("  step %d: {%s}\n"));
                    string arg = string.Join(";", SetModule.Map(PairToStringFunc<int, int>(prefix1, prefix2), h));
                    FSharpFunc<int, string>.InvokeFast(new IntStringUnitWrapperB(format), i, arg);
                    return h;
                }

                // This branch prints the relation that was just tested, before it is replaced by
                // the smaller one.
                FSharpFunc<int, FSharpFunc<string, Unit>> format2 = ExtraTopLevelOperators.PrintFormatToTextWriter(ostr, new PrintfFormat<FSharpFunc<int, FSharpFunc<string, Unit>>, TextWriter, Unit, Unit, Tuple<int, string>>("  step %d: {%s}\n"));
                string arg2 = string.Join(";", SetModule.Map(PairToStringFunc<int, int>(prefix1, prefix2), h));
                FSharpFunc<int, string>.InvokeFast(new IntStringUnitWrapperC(format2), i, arg2);
                // Checked arithmetic makes the step counter throw OverflowException instead of
                // wrapping.
                int num = checked(i + 1);
                h = fSharpSet;
                i = num;
            }
        }

        /// <summary>
        /// True when sigma relates i to at least one initial state of K2, because SimSuccessorCheck
        /// accepts only pairs (i, j) with j in K2.init. With sigma {(0,2)} and K2.init {2}, i = 0
        /// gives true and i = 1 gives false.
        /// </summary>
        internal static bool HasSimPartner(KripkeStructureExpl K2, FSharpSet<Tuple<int, int>> sigma, int i)
        {
            return SetModule.Exists(new SimSuccessorCheck(K2, i), sigma);
        }

        /// <summary>
        /// Gives the same "(S0,Q1)" text as PairToStringFunc. ComputeBisimulation uses it for its
        /// step lines.
        /// </summary>
        internal static FSharpFunc<Tuple<a, b>, string> PairLabelFormatter<a, b>(string prefix1, string prefix2)
        {
            return new PairFormatterB<a, b>(prefix1, prefix2);
        }

        /// <summary>
        /// The same greatest-fixed-point loop as ComputeSimulation, except each round keeps only
        /// pairs that pass CheckBISIM, the two-way test, against the relation as it stood at the
        /// start of the round. Printing, termination and the step counter work the same way.
        /// </summary>
        internal static FSharpSet<Tuple<int, int>> ComputeBisimulation(TextWriter ostr, string prefix1, KripkeStructureExpl K1, string prefix2, KripkeStructureExpl K2, int i, FSharpSet<Tuple<int, int>> h)
        {
            while (true)
            {
                FSharpSet<Tuple<int, int>> fSharpSet = SetModule.Filter(new BisimPairCheck(K1, K2, h), h);
                if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(fSharpSet, h))
                {
                    FSharpFunc<int, FSharpFunc<string, Unit>> format = ExtraTopLevelOperators.PrintFormatToTextWriter(ostr, new PrintfFormat<FSharpFunc<int, FSharpFunc<string, Unit>>, TextWriter, Unit, Unit, Tuple<int, string>>("  step %d: {%s}\n"));
                    string arg = string.Join(";", SetModule.Map(PairLabelFormatter<int, int>(prefix1, prefix2), h));
                    FSharpFunc<int, string>.InvokeFast(new IntStringUnitWrapperD(format), i, arg);
                    return h;
                }

                FSharpFunc<int, FSharpFunc<string, Unit>> format2 = ExtraTopLevelOperators.PrintFormatToTextWriter(ostr, new PrintfFormat<FSharpFunc<int, FSharpFunc<string, Unit>>, TextWriter, Unit, Unit, Tuple<int, string>>("  step %d: {%s}\n"));
                string arg2 = string.Join(";", SetModule.Map(PairLabelFormatter<int, int>(prefix1, prefix2), h));
                FSharpFunc<int, string>.InvokeFast(new IntStringUnitWrapperE(format2), i, arg2);
                int num = checked(i + 1);
                h = fSharpSet;
                i = num;
            }
        }

        /// <summary>
        /// True when sigma pairs i with some initial state of K2. BisimSuccessorCheck applies the
        /// same test as SimSuccessorCheck.
        /// </summary>
        internal static bool HasBisimPartner(KripkeStructureExpl K2, FSharpSet<Tuple<int, int>> sigma, int i)
        {
            return SetModule.Exists(new BisimSuccessorCheck(K2, i), sigma);
        }

        /// <summary>
        /// The mirror of HasBisimPartner from the other side: true when sigma has a pair (i, j)
        /// whose i is an initial state of K1. With sigma {(1,3)} and K1.init {1}, j = 3 gives true.
        /// </summary>
        internal static bool HasBisimPredecessor(KripkeStructureExpl K1, FSharpSet<Tuple<int, int>> sigma, int j)
        {
            return SetModule.Exists(new PairPredecessorCheck(K1, j), sigma);
        }

        /// <summary>
        /// Returns the shared fold function that ComputeQuotient uses to map each state to its
        /// smallest related state.
        /// </summary>
        internal static FSharpFunc<FSharpMap<a, a>, FSharpFunc<Tuple<a, a>, FSharpMap<a, a>>> MapRelationAdderFunc<a>()
        {
            return MapRelationAdder<a>.Instance;
        }

        /// <summary>
        /// Maps i through sigmaMap and falls back to i itself when i has no entry, so states the
        /// relation never mapped keep their number. With {2-&gt;0}, 2 gives 0 and 3 gives 3.
        /// </summary>
        internal static int LookupState(FSharpMap<int, int> sigmaMap, int i)
        {
            try
            {
                return MapModule.Find(i, sigmaMap);
            }
            catch (Exception)
            {
                // The catch turns the KeyNotFoundException from MapModule.Find into that identity
                // fallback.
                return i;
            }
        }

        /// <summary>
        /// Renumbers initial states and both ends of each transition through the map from each
        /// state x to the smallest y &lt;= x with (x, y) in sigma. When sigma is an equivalence on
        /// k's states, each state maps to the smallest member of its class.
        /// </summary>
        public static KripkeStructureExpl ComputeQuotient(KripkeStructureExpl k, FSharpSet<Tuple<int, int>> sigma)
        {
            // Folding the sorted pairs {(0,0),(0,1),(1,0),(1,1)} gives {0->0, 1->0}.
            FSharpMap<int, int> sigmaMap = SetModule.Fold(MapRelationAdderFunc<int>(), MapModule.Empty<int, int>(), sigma);
            FSharpFunc<int, int> projection = new SigmaLookupFunc(sigmaMap);
            FSharpFunc<Tuple<int, int>, Tuple<int, int>> projection2 = new SigmaPairLookup(sigmaMap);
            // Transitions that become equal after renumbering merge in the set, so (1,1) and (0,0)
            // both end as (0,0). vars and the label array are reused unchanged, so a merged state
            // keeps its label entry even though no initial state or transition names it any more.
            return new KripkeStructureExpl(k.vars, SetModule.Map(projection, k.init), k.label, SetModule.Map(projection2, k.trans));
        }

        /// <summary>
        /// Returns the shared fold function that gives pairs consecutive numbers in fold order.
        /// </summary>
        internal static FSharpFunc<Tuple<FSharpMap<Tuple<a, b>, int>, int>, FSharpFunc<Tuple<a, b>, Tuple<FSharpMap<Tuple<a, b>, int>, int>>> IndexedPairAccumulatorFunc<a, b>()
        {
            return IndexedPairAccumulator<a, b>.Instance;
        }

        /// <summary>
        /// Writes an HTML table to Console.Out for the student to fill. It has one header cell per
        /// K2 state (prefix2 plus index) and one row per K1 state headed by prefix1 plus index, and
        /// every cell is empty. K1 with 2 states and K2 with 3 states give 2 rows of 3 empty cells.
        /// </summary>
        internal static void PrintComparisonTable(string prefix1, KripkeStructureExpl k1, string prefix2, KripkeStructureExpl k2)
        {
            int num;
            int num2;
            checked
            {
                // Checked subtraction gives -1 for an empty label array, and then the loops below
                // write no cells for that side.
                num = k1.label.Length - 1;
                num2 = k2.label.Length - 1;
            }
            Console.Out.Write("<table>\n");
            Console.Out.Write("<tr><th></th>\n");
            for (int j = 0; j <= num2; j++)
            {
                Console.Out.Write("    <th>" + prefix2 + j.ToString(CultureInfo.InvariantCulture) + "</th>");
            }
            Console.Out.Write("\n</tr>\n");
            for (int i = 0; i <= num; i++)
            {
                Console.Out.Write("<tr><th>" + prefix1 + i.ToString(CultureInfo.InvariantCulture) + "</th>\n");
                for (int j = 0; j <= num2; j++)
                {
                    Console.Out.Write("    <td></td>");
                }
                Console.Out.Write("\n</tr>\n");
            }
            Console.Out.Write("</table>\n");
        }

        /// <summary>
        /// The Kripke structure page: K1 and K2 as RandomGenerator's PrintTeachingToolKripke
        /// writes them (lines "Variables: a,b", "Initial States: 0", "Labels:", one line "i: a,b"
        /// a state, "Transitions: 0->1, 1->0"), each well formed, and the task KripkeTask.
        /// Simulation (K1 simulated by K2) and Bisimulation print the table of the states to fill
        /// in and the steps of the greatest (bi)simulation with the verdict. CTL checks AG Formula
        /// (EG Formula when the query has EG), Formula propositional, on K1 by the sets of its
        /// states (minterm variables _m) that are witnesses: their DNF, then its existential and
        /// universal projections.
        /// </summary>
        public static void KripkeStructuresTool(NameValueCollection qscoll)
        {
            // NameValueCollection.Get returns null for an absent key, so a request without
            // KripkeTask throws here before any output. Trim accepts spaces around the task name.
            string task = qscoll.Get("KripkeTask").Trim();
            // K1 is parsed and validated first, because every task uses it.
            KripkeStructureExpl k1 = ParseKripkeStructure(qscoll.Get("K1"));
            // string.Equals compares ordinally, so only the exact spellings "CTL", "Simulation"
            // and "Bisimulation" select a branch.
            if (string.Equals(task, "CTL"))
            {
                // The CTL branch works over k1.vars in sorted order. A declared variable that is
                // absent from a label appears negated in that state's cube.
                FSharpList<string> allVars = SetModule.ToList(k1.vars);
                // Each state's cube is written as text by LabelConjunction and parsed back into a
                // BoolExpr, so formula syntax is handled in one place.
                Func<int, Core.Expressions.BoolExpr> cube = i => Cyvenia.Quartz.Compiler.ParsePropLogicExpr(LabelConjunction(k1, allVars, false, i));
                // The initial-state predicate is the disjunction of the cubes of all initial
                // states, in the set's sorted order.
                Core.Expressions.BoolExpr initStates = Expressions.MkListDisj(ListModule.OfSeq(System.Linq.Enumerable.Select(k1.init, cube)));
                // The transition relation is, for each transition, the source cube joined with the
                // target cube rewritten by ConvertOldToNew. That rewrite wraps every variable in
                // next, so one formula covers current and next values together.
                Core.Expressions.BoolExpr transRel = Expressions.MkListDisj(ListModule.OfSeq(System.Linq.Enumerable.Select(k1.trans, t => Expressions.MkBoolConj(cube(t.Item1), ConvertOldToNew(cube(t.Item2))))));
                // Each declared name becomes a plain variable. CheckCtlFormula derives both the
                // next-state variables and the number of minterm variables from this set.
                FSharpSet<Core.Expressions.BoolExpr> atomL = SetModule.OfSeq(System.Linq.Enumerable.Select(allVars, x => BoolExpr.NewBoolVar(Names.QName.NewBasicName(Names.InsertName(x)))));
                // The EG key only has to be present; its value is not read. The Formula parameter
                // is trimmed and parsed as propositional logic, and an absent Formula key makes
                // Trim throw.
                Tuple<int, int, int> res = CheckCtlFormula(initStates, transRel, atomL, HasQueryParam(qscoll, "EG"), Cyvenia.Quartz.Compiler.ParsePropLogicExpr(qscoll.Get("Formula").Trim()));
                // Prints the three results in order: the witness condition over the minterm
                // variables, its existential projection, then its universal projection. Each one
                // is a <pre> block of DNF.
                PrintBddDnf(res.Item1);
                PrintBddDnf(res.Item2);
                PrintBddDnf(res.Item3);
                return;
            }
            // K2 is parsed only for the comparison tasks, so a CTL request needs no K2 parameter.
            KripkeStructureExpl k2 = ParseKripkeStructure(qscoll.Get("K2"));
            // The table and the <pre> wrapper are written for any task other than CTL. A task
            // matching neither check below leaves an empty <pre> block after the table.
            PrintComparisonTable("S", k1, "Q", k2);
            Console.Out.Write("<pre>\n");
            if (string.Equals(task, "Simulation"))
            {
                RandomGenerator.CheckSimulation(Console.Out, "S", k1, "Q", k2);
            }
            if (string.Equals(task, "Bisimulation"))
            {
                RandomGenerator.CheckBisimulation(Console.Out, "S", k1, "Q", k2);
            }
            Console.Out.Write("</pre>\n");
        }

        // a Kripke structure as PrintTeachingToolKripke writes it
        internal static KripkeStructureExpl ParseKripkeStructure(string s)
        {
            // Splitting at both \n and \r and dropping empty entries accepts either line-ending
            // style and ignores blank lines.
            string[] lines = s.Split(new char[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
            // field(name) takes the first line whose trimmed text starts with "name:" and keeps
            // the text after the first colon, up to a second colon if there is one. It then splits
            // that text at commas and spaces, so "Variables: a,b" gives ["a","b"]. If no line
            // matches, Array.Find returns null and the call throws NullReferenceException. Because
            // spaces also split, each transition in the Transitions line has to be written without
            // inner spaces, such as "0->1".
            Func<string, string[]> field = name => Array.Find(lines, l => l.Trim().StartsWith(name + ":")).Split(':')[1].Split(new char[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
            // Every line is offered to StateLabelParser, which keeps only lines whose first token
            // is an integer. Header lines such as "Variables: a,b" or "Labels:" drop out through
            // its catch.
            FSharpList<Tuple<int, FSharpSet<string>>> labels = ArrayModule.Fold(StateLabelParser.Instance, FSharpList<Tuple<int, FSharpSet<string>>>.Empty, lines);
            // Labels are sorted by state number and laid out in that order. The array index equals
            // the state number only when the label lines number the states 0..n-1 once each; two
            // lines with the same number produce two entries. Initial states go through IntParser,
            // and transitions through ParseTransition.
            KripkeStructureExpl k = new KripkeStructureExpl(SetModule.OfArray(field("Variables")),
                SetModule.OfArray(ArrayModule.Map(IntParser.Instance, field("Initial States"))),
                ArrayModule.Map(LabelSetSelector.Instance, ListModule.ToArray(ListModule.Sort(labels))),
                SetModule.OfArray(ArrayModule.Map(FuncConvert.FromFunc<string, Tuple<int, int>>(ParseTransition), field("Transitions"))));
            // A structure that breaks any rule of IsWellFormed raises TeachingToolFailure with a
            // message naming those rules, before any task output is written.
            if (!IsWellFormed(k))
            {
                throw new TeachingToolFailure("The Kripke structure is not well formed: labels must use its variables, and initial states and transitions its states.");
            }
            return k;
        }

        /// <summary>
        /// Returns true when the key is present, whatever its value, even one with no characters.
        /// NameValueCollection.Get returns null for an absent key.
        /// </summary>
        internal static bool HasQueryName(NameValueCollection qscoll, string name)
        {
            string text = qscoll.Get(name);
            if (string.Equals(text, null))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Performs the same test as HasQueryName. KripkeStructuresTool calls this one for the EG
        /// flag.
        /// </summary>
        internal static bool HasQueryParam(NameValueCollection qscoll, string name)
        {
            string text = qscoll.Get(name);
            if (string.Equals(text, null))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Rewrites a current-state formula into next-state form by wrapping each variable v as
        /// next(v). Every other node is rebuilt with the same shape: constants are copied, and
        /// quantifiers keep their bound name and type while only their body is converted. Example:
        /// a &amp; !b becomes next(a) &amp; !next(b), and next(a) becomes next(next(a)). Any other
        /// node kind throws InternalException.
        /// </summary>
        internal static Core.Expressions.BoolExpr ConvertOldToNew(Core.Expressions.BoolExpr phi)
        {
            if (phi is BoolExpr.BoolVar)
            {
                BoolExpr.BoolVar boolVar = (BoolExpr.BoolVar)phi;
                Names.QName item = boolVar.item;
                return BoolExpr.NewBoolNext(BoolExpr.NewBoolVar(item));
            }

            if (phi is BoolExpr.BoolConst)
            {
                BoolExpr.BoolConst boolConst = (BoolExpr.BoolConst)phi;
                return BoolExpr.NewBoolConst(boolConst.item);
            }

            if (phi is BoolExpr.BoolNeg)
            {
                BoolExpr.BoolNeg boolNeg = (BoolExpr.BoolNeg)phi;
                Core.Expressions.BoolExpr item2 = boolNeg.item;
                return BoolExpr.NewBoolNeg(ConvertOldToNew(item2));
            }

            if (phi is BoolExpr.BoolConj)
            {
                BoolExpr.BoolConj boolConj = (BoolExpr.BoolConj)phi;
                Core.Expressions.BoolExpr item = boolConj.item2;
                Core.Expressions.BoolExpr item3 = boolConj.item1;
                return BoolExpr.NewBoolConj(ConvertOldToNew(item3), ConvertOldToNew(item));
            }

            if (phi is BoolExpr.BoolDisj)
            {
                BoolExpr.BoolDisj boolDisj = (BoolExpr.BoolDisj)phi;
                Core.Expressions.BoolExpr item = boolDisj.item2;
                Core.Expressions.BoolExpr item3 = boolDisj.item1;
                return BoolExpr.NewBoolDisj(ConvertOldToNew(item3), ConvertOldToNew(item));
            }

            if (phi is BoolExpr.BoolImpl)
            {
                BoolExpr.BoolImpl boolImpl = (BoolExpr.BoolImpl)phi;
                Core.Expressions.BoolExpr item = boolImpl.item2;
                Core.Expressions.BoolExpr item3 = boolImpl.item1;
                return BoolExpr.NewBoolImpl(ConvertOldToNew(item3), ConvertOldToNew(item));
            }

            if (phi is BoolExpr.BoolEqu)
            {
                BoolExpr.BoolEqu boolEqu = (BoolExpr.BoolEqu)phi;
                Core.Expressions.BoolExpr item = boolEqu.item2;
                Core.Expressions.BoolExpr item3 = boolEqu.item1;
                return BoolExpr.NewBoolEqu(ConvertOldToNew(item3), ConvertOldToNew(item));
            }

            if (phi is BoolExpr.BoolIte)
            {
                BoolExpr.BoolIte boolIte = (BoolExpr.BoolIte)phi;
                Core.Expressions.BoolExpr item = boolIte.item3;
                Core.Expressions.BoolExpr item4 = boolIte.item2;
                Core.Expressions.BoolExpr item3 = boolIte.item1;
                return BoolExpr.NewBoolIte(ConvertOldToNew(item3), ConvertOldToNew(item4), ConvertOldToNew(item));
            }

            if (phi is BoolExpr.BoolNext)
            {
                BoolExpr.BoolNext boolNext = (BoolExpr.BoolNext)phi;
                Core.Expressions.BoolExpr item = boolNext.item;
                return BoolExpr.NewBoolNext(ConvertOldToNew(item));
            }

            if (phi is BoolExpr.BoolExists)
            {
                BoolExpr.BoolExists boolExists = (BoolExpr.BoolExists)phi;
                Core.Expressions.BoolExpr item = boolExists.item3;
                // The bound name is kept as it is; only the body is rewritten.
                return BoolExpr.NewBoolExists(boolExists.item1, boolExists.item2, ConvertOldToNew(item));
            }

            if (phi is BoolExpr.BoolForall)
            {
                BoolExpr.BoolForall boolForall = (BoolExpr.BoolForall)phi;
                Core.Expressions.BoolExpr item = boolForall.item3;
                return BoolExpr.NewBoolForall(boolForall.item1, boolForall.item2, ConvertOldToNew(item));
            }

            throw new InternalException("old2new: no propositional logic");
        }

        /// <summary>
        /// Reverses ConvertOldToNew by one level. next(v) for a variable v becomes v, plain
        /// variables stay as they are, and all other nodes are rebuilt with converted children.
        /// Example: next(a) &amp; !b becomes a &amp; !b. Any other node kind throws
        /// InternalException.
        /// </summary>
        internal static Core.Expressions.BoolExpr ConvertNewToOld(Core.Expressions.BoolExpr phi)
        {
            if (phi is BoolExpr.BoolNext)
            {
                BoolExpr.BoolNext boolNext = (BoolExpr.BoolNext)phi;
                // Only a next directly around a variable is removed here. A next around a compound
                // formula does not match this test and reaches the last branch, which keeps the
                // next and converts its inside.
                if (boolNext.item is BoolExpr.BoolVar)
                {
                    Names.QName item = ((BoolExpr.BoolVar)boolNext.item).item;
                    return BoolExpr.NewBoolVar(item);
                }
            }

            if (phi is BoolExpr.BoolVar)
            {
                Names.QName item = ((BoolExpr.BoolVar)phi).item;
                return BoolExpr.NewBoolVar(item);
            }

            if (phi is BoolExpr.BoolConst)
            {
                bool item2 = ((BoolExpr.BoolConst)phi).item;
                return BoolExpr.NewBoolConst(item2);
            }

            if (phi is BoolExpr.BoolNeg)
            {
                Core.Expressions.BoolExpr item3 = ((BoolExpr.BoolNeg)phi).item;
                return BoolExpr.NewBoolNeg(ConvertNewToOld(item3));
            }

            if (phi is BoolExpr.BoolConj)
            {
                BoolExpr.BoolConj boolConj = (BoolExpr.BoolConj)phi;
                Core.Expressions.BoolExpr item = boolConj.item2;
                Core.Expressions.BoolExpr item3 = boolConj.item1;
                return BoolExpr.NewBoolConj(ConvertNewToOld(item3), ConvertNewToOld(item));
            }

            if (phi is BoolExpr.BoolDisj)
            {
                BoolExpr.BoolDisj boolDisj = (BoolExpr.BoolDisj)phi;
                Core.Expressions.BoolExpr item = boolDisj.item2;
                Core.Expressions.BoolExpr item3 = boolDisj.item1;
                return BoolExpr.NewBoolDisj(ConvertNewToOld(item3), ConvertNewToOld(item));
            }

            if (phi is BoolExpr.BoolImpl)
            {
                BoolExpr.BoolImpl boolImpl = (BoolExpr.BoolImpl)phi;
                Core.Expressions.BoolExpr item = boolImpl.item2;
                Core.Expressions.BoolExpr item3 = boolImpl.item1;
                return BoolExpr.NewBoolImpl(ConvertNewToOld(item3), ConvertNewToOld(item));
            }

            if (phi is BoolExpr.BoolEqu)
            {
                BoolExpr.BoolEqu boolEqu = (BoolExpr.BoolEqu)phi;
                Core.Expressions.BoolExpr item = boolEqu.item2;
                Core.Expressions.BoolExpr item3 = boolEqu.item1;
                return BoolExpr.NewBoolEqu(ConvertNewToOld(item3), ConvertNewToOld(item));
            }

            if (phi is BoolExpr.BoolIte)
            {
                BoolExpr.BoolIte boolIte = (BoolExpr.BoolIte)phi;
                Core.Expressions.BoolExpr item = boolIte.item3;
                Core.Expressions.BoolExpr item4 = boolIte.item2;
                Core.Expressions.BoolExpr item3 = boolIte.item1;
                return BoolExpr.NewBoolIte(ConvertNewToOld(item3), ConvertNewToOld(item4), ConvertNewToOld(item));
            }

            if (phi is BoolExpr.BoolExists)
            {
                BoolExpr.BoolExists boolExists = (BoolExpr.BoolExists)phi;
                Core.Expressions.BoolExpr item = boolExists.item3;
                Types.QType item4 = boolExists.item2;
                Names.QName item3 = boolExists.item1;
                return BoolExpr.NewBoolExists(item3, item4, ConvertNewToOld(item));
            }

            if (phi is BoolExpr.BoolForall)
            {
                BoolExpr.BoolForall boolForall = (BoolExpr.BoolForall)phi;
                Core.Expressions.BoolExpr item = boolForall.item3;
                Types.QType item4 = boolForall.item2;
                Names.QName item3 = boolForall.item1;
                return BoolExpr.NewBoolForall(item3, item4, ConvertNewToOld(item));
            }

            if (phi is BoolExpr.BoolNext)
            {
                Core.Expressions.BoolExpr item = ((BoolExpr.BoolNext)phi).item;
                return BoolExpr.NewBoolNext(ConvertNewToOld(item));
            }

            throw new InternalException("new2old: no propositional logic");
        }

        /// <summary>
        /// Replaces every subterm structurally equal to vExpr with vConst and rebuilds the
        /// connectives through the Mk* constructors. Example: vExpr a, vConst true and phi a &amp;
        /// b give MkBoolConj(true, b). Quantifier bodies are searched as well, and variables,
        /// constants and any other node kinds are returned unchanged.
        /// </summary>
        internal static Core.Expressions.BoolExpr SubstituteExpr(Core.Expressions.BoolExpr vExpr, Core.Expressions.BoolExpr vConst, Core.Expressions.BoolExpr phi)
        {
            // The whole-node test comes first, so vExpr may itself be next(v). That lets
            // EliminateQuantifiers substitute next-state variables as well as plain ones.
            if (phi.Equals(vExpr, LanguagePrimitives.GenericEqualityComparer))
            {
                return vConst;
            }

            if (phi is BoolExpr.BoolNeg)
            {
                BoolExpr.BoolNeg boolNeg = (BoolExpr.BoolNeg)phi;
                Core.Expressions.BoolExpr item = boolNeg.item;
                return Expressions.MkBoolNeg(SubstituteExpr(vExpr, vConst, item));
            }

            if (phi is BoolExpr.BoolConj)
            {
                BoolExpr.BoolConj boolConj = (BoolExpr.BoolConj)phi;
                Core.Expressions.BoolExpr item = boolConj.item2;
                Core.Expressions.BoolExpr item2 = boolConj.item1;
                return Expressions.MkBoolConj(SubstituteExpr(vExpr, vConst, item2), SubstituteExpr(vExpr, vConst, item));
            }

            if (phi is BoolExpr.BoolDisj)
            {
                BoolExpr.BoolDisj boolDisj = (BoolExpr.BoolDisj)phi;
                Core.Expressions.BoolExpr item = boolDisj.item2;
                Core.Expressions.BoolExpr item2 = boolDisj.item1;
                return Expressions.MkBoolDisj(SubstituteExpr(vExpr, vConst, item2), SubstituteExpr(vExpr, vConst, item));
            }

            if (phi is BoolExpr.BoolImpl)
            {
                BoolExpr.BoolImpl boolImpl = (BoolExpr.BoolImpl)phi;
                Core.Expressions.BoolExpr item = boolImpl.item2;
                Core.Expressions.BoolExpr item2 = boolImpl.item1;
                return Expressions.MkBoolImpl(SubstituteExpr(vExpr, vConst, item2), SubstituteExpr(vExpr, vConst, item));
            }

            if (phi is BoolExpr.BoolEqu)
            {
                BoolExpr.BoolEqu boolEqu = (BoolExpr.BoolEqu)phi;
                Core.Expressions.BoolExpr item = boolEqu.item2;
                Core.Expressions.BoolExpr item2 = boolEqu.item1;
                return Expressions.MkBoolEqu(SubstituteExpr(vExpr, vConst, item2), SubstituteExpr(vExpr, vConst, item));
            }

            if (phi is BoolExpr.BoolIte)
            {
                BoolExpr.BoolIte boolIte = (BoolExpr.BoolIte)phi;
                Core.Expressions.BoolExpr item = boolIte.item3;
                Core.Expressions.BoolExpr item3 = boolIte.item2;
                Core.Expressions.BoolExpr item2 = boolIte.item1;
                return Expressions.MkBoolIte(SubstituteExpr(vExpr, vConst, item2), SubstituteExpr(vExpr, vConst, item3), SubstituteExpr(vExpr, vConst, item));
            }

            // A next node that did not equal vExpr is copied as it is; the search does not look
            // inside it.
            if (phi is BoolExpr.BoolNext)
            {
                BoolExpr.BoolNext boolNext = (BoolExpr.BoolNext)phi;
                return BoolExpr.NewBoolNext(boolNext.item);
            }

            if (phi is BoolExpr.BoolExists)
            {
                BoolExpr.BoolExists boolExists = (BoolExpr.BoolExists)phi;
                Core.Expressions.BoolExpr item = boolExists.item3;
                return BoolExpr.NewBoolExists(boolExists.item1, boolExists.item2, SubstituteExpr(vExpr, vConst, item));
            }

            if (phi is BoolExpr.BoolForall)
            {
                BoolExpr.BoolForall boolForall = (BoolExpr.BoolForall)phi;
                Core.Expressions.BoolExpr item = boolForall.item3;
                return BoolExpr.NewBoolForall(boolForall.item1, boolForall.item2, SubstituteExpr(vExpr, vConst, item));
            }

            return phi;
        }

        /// <summary>
        /// Writes the quantifier prefix in front of the formula. quantS "E" with variables [x;y]
        /// and phi p gives "Ex.Ey.p", and an empty list gives only the text of phi. Items use
        /// invariant-culture formatting when they are IFormattable, otherwise ToString, and null
        /// prints as nothing.
        /// </summary>
        internal static string QuantifiedText<d, e>(string quantS, FSharpList<d> varL, e phi)
        {
            if (varL.TailOrNull != null)
            {
                FSharpList<d> tailOrNull = varL;
                FSharpList<d> item = tailOrNull.TailOrNull;
                d headOrDefault = tailOrNull.HeadOrDefault;
                string arg = quantS;
                object obj = headOrDefault;
                string arg2 = ((obj is IFormattable) ? ((IFormattable)obj).ToString(null, CultureInfo.InvariantCulture) : obj?.ToString()) ?? "";
                return arg + arg2 + "." + QuantifiedText(quantS, item, phi);
            }

            object obj2 = phi;
            return ((obj2 is IFormattable) ? ((IFormattable)obj2).ToString(null, CultureInfo.InvariantCulture) : obj2?.ToString()) ?? "";
        }

        /// <summary>
        /// Produces the same text as QuantifiedText, wrapped as "new2old(...)" when printNew2Old is
        /// set.
        /// </summary>
        internal static string QuantifiedTextPrinted<a, b, c>(bool printNew2Old, string quantS, a boolOp, FSharpList<b> varL, c phi)
        {
            if (printNew2Old)
            {
                return "new2old(" + QuantifiedText<b, c>(quantS, varL, phi) + ")";
            }

            return QuantifiedText<b, c>(quantS, varL, phi);
        }

        /// <summary>
        /// Removes the variables of varL from the front, one at a time, by expansion. The head is
        /// set to true and to false, and the two results are combined with boolOp: a disjunction
        /// gives the existential step and a conjunction the universal step. DisjunctionCombiner and
        /// ConjunctionCombiner match the type boolOp needs. An empty varL returns phi without
        /// printing anything.
        /// </summary>
        internal static Core.Expressions.BoolExpr EliminateQuantifiers(bool printNew2Old, string quantS, FSharpFunc<Tuple<Core.Expressions.BoolExpr, Core.Expressions.BoolExpr>, Core.Expressions.BoolExpr> boolOp, FSharpList<Core.Expressions.BoolExpr> varL, Core.Expressions.BoolExpr phi)
        {
            while (varL.TailOrNull != null)
            {
                FSharpList<Core.Expressions.BoolExpr> fSharpList = varL;
                FSharpList<Core.Expressions.BoolExpr> tailOrNull = fSharpList.TailOrNull;
                Core.Expressions.BoolExpr headOrDefault = fSharpList.HeadOrDefault;
                // Example: varL [a], boolOp disjunction and phi a & b give l = MkBoolConj(true,
                // b), r = MkBoolConj(false, b), and the result MkBoolDisj(l, r).
                Core.Expressions.BoolExpr l = SubstituteExpr(headOrDefault, BoolExpr.NewBoolConst(true), phi);
                Core.Expressions.BoolExpr r = SubstituteExpr(headOrDefault, BoolExpr.NewBoolConst(false), phi);
                Core.Expressions.BoolExpr boolExpr = boolOp.Invoke(new Tuple<Core.Expressions.BoolExpr, Core.Expressions.BoolExpr>(l, r));
                // After each step it prints "\n  = " and the formula still quantified over the
                // remaining variables, so the printed derivation shows one step per line.
                ExtraTopLevelOperators.PrintFormatToTextWriter(Console.Out, new PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit, string>("\n  = %s")).Invoke(QuantifiedTextPrinted(printNew2Old, quantS, boolOp, tailOrNull, boolExpr));
                varL = tailOrNull;
                phi = boolExpr;
            }

            return phi;
        }

        /// <summary>
        /// Builds the conjunction of minterm variable _mi with IndexCube(varL, i). For i = 3 the
        /// variable is "_m3", the same name MintermVarFactory builds for index 3.
        /// </summary>
        internal static Core.Expressions.BoolExpr MintermVar(FSharpList<Core.Expressions.BoolExpr> varL, int i)
        {
            string arg = "_m" + i.ToString(CultureInfo.InvariantCulture);
            Core.Expressions.BoolExpr item = BoolExpr.NewBoolVar(Names.QName.NewBasicName(Names.InsertName(arg)));
            Core.Expressions.BoolExpr boolExpr = IndexCube(varL, i);
            return Expressions.MkBoolConj(item, boolExpr);
        }

        /// <summary>
        /// Reverses varList and builds one MintermVar term for every index from 0 to 2^n - 1, where
        /// n is the list length, then joins the terms in a disjunction. Two variables give four
        /// terms, _m0 to _m3; an empty list gives the single term for index 0. This count matches
        /// the minterm variables CheckCtlFormula creates for the same atoms.
        /// </summary>
        internal static Core.Expressions.BoolExpr MintermDisjunction(FSharpList<Core.Expressions.BoolExpr> varList)
        {
            FSharpList<Core.Expressions.BoolExpr> fSharpList = ListModule.Reverse(varList);
            int length = fSharpList.Length;
            // 2^n is computed as 1 << n below 31 and with PowInt32 above. A list length is never
            // negative, so only those two branches can run.
            int num = ((length < 0 || length >= 31) ? ((length >= 0) ? Operators.OperatorIntrinsics.PowInt32(2, length) : (1 / Operators.OperatorIntrinsics.PowInt32(2, length))) : (1 << length));
            FSharpList<Core.Expressions.BoolExpr> value;
            int val = checked(num - 1);
            // The inclusive range 0..val has val + 1 elements, and a negative val would give none.
            long num2 = ((val < 0) ? 0L : (val - 0 + 1L));
            ulong num3 = (ulong)num2;
            ListCollector<Core.Expressions.BoolExpr> listCollector = default(ListCollector<Core.Expressions.BoolExpr>);
            ulong num4 = 0uL;
            int i = 0;
            while (num4 < num3)
            {
                listCollector.Add(MintermVar(fSharpList, i));
                i++;
                num4++;
            }
            value = listCollector.Close();
            return Expressions.MkListDisj(value);
        }

        /// <summary>
        /// Encodes a set of states through minterm variables _m0.._m(2^n - 1), where n is the
        /// number of atoms. Let M be the MintermDisjunction over the atoms and M' the same over the
        /// next atoms. W is the universal closure over current and next atoms of (init -&gt; M) and
        /// (M -&gt; phi and S). S requires that all successors (AG) or some successor (EG) satisfy
        /// M'. The result is W, the existential projection over the _m of (W and M), and the
        /// universal projection of (W -&gt; M).
        /// </summary>
        internal static Tuple<int, int, int> CheckCtlFormula(Core.Expressions.BoolExpr initStates, Core.Expressions.BoolExpr transRel, FSharpSet<Core.Expressions.BoolExpr> atomL, bool doEG, Core.Expressions.BoolExpr phi)
        {
            // Two atoms give count 2 and four minterm variables _m0.._m3, so the BDD has 2 + 2 + 4
            // = 8 variables.
            int count = SetModule.Count(atomL);
            MintermVarFactory x = MintermVarFactory.Instance;
            // 2^count uses the same shift-or-power rule as MintermDisjunction, so both sides agree
            // on the number of minterm variables.
            int num = ((count >= 0 && count < 31) ? (1 << count) : ((count < 0) ? (1 / Operators.OperatorIntrinsics.PowInt32(2, count)) : Operators.OperatorIntrinsics.PowInt32(2, count)));
            int last = checked(num - 1);
            long num2 = ((last < 0) ? 0L : (last - 0 + 1L));
            ulong num3 = (ulong)num2;
            ListCollector<int> listCollector = default(ListCollector<int>);
            ulong num4 = 0uL;
            int k = 0;
            while (num4 < num3)
            {
                listCollector.Add(k);
                k++;
                num4++;
            }
            // The minterm variables are listed in index order, _m0 first.
            FSharpList<Core.Expressions.BoolExpr> fSharpList = ListModule.Map(x, listCollector.Close());
            // The atoms come in the set's sorted order, and the next-state list keeps that same
            // order.
            FSharpList<Core.Expressions.BoolExpr> fSharpList2 = SetModule.ToList(atomL);
            FSharpList<Core.Expressions.BoolExpr> f = ListModule.Map(NextWrapper.Instance, fSharpList2);
            // The order list is the reverse of atoms, next atoms and minterm variables: for atoms
            // [a;b] it is [_m3;_m2;_m1;_m0;next(b);next(a);b;a]. Initialize runs before any
            // BoolExpr2Bdd call in this method.
            BDD.Initialize(ListModule.Reverse(Operators.op_Append(fSharpList2, Operators.op_Append(f, fSharpList))));
            // These conjunctions of variables are passed as the first argument of BDD.Exists and
            // BDD.Forall: bddAdr for the minterm variables, bddAdr2 for all current and next
            // atoms, and bddAdr3 for the next atoms only.
            int bddAdr = BDD.BoolExpr2Bdd(Expressions.MkListConj(fSharpList));
            int bddAdr2 = BDD.BoolExpr2Bdd(Expressions.MkListConj(Operators.op_Append(fSharpList2, f)));
            int bddAdr3 = BDD.BoolExpr2Bdd(Expressions.MkListConj(f));
            // phi is the user's formula, and it goes through the same variable order as everything
            // else.
            int bddAdr4 = BDD.BoolExpr2Bdd(phi);
            int bddAdr5 = BDD.BoolExpr2Bdd(initStates);
            int bddAdr6 = BDD.BoolExpr2Bdd(transRel);
            // The list is reversed here and reversed again inside MintermDisjunction, so IndexCube
            // sees the atoms in their sorted order. bddAdr8 is the same disjunction over the next
            // atoms.
            int bddAdr7 = BDD.BoolExpr2Bdd(MintermDisjunction(ListModule.Reverse(fSharpList2)));
            int bddAdr8 = BDD.BoolExpr2Bdd(MintermDisjunction(ListModule.Reverse(f)));
            // Initial condition: every valuation that satisfies initStates must also satisfy M.
            int val = BDD.Apply(BDD.BinBoolOps.IMPL, bddAdr5, bddAdr7);
            // AG successor condition: over all next valuations, a transition implies M'.
            int val2 = BDD.Forall(bddAdr3, BDD.Apply(BDD.BinBoolOps.IMPL, bddAdr6, bddAdr8));
            // EG successor condition: some next valuation has a transition together with M'.
            int val3 = BDD.Exists(bddAdr3, BDD.Apply(BDD.BinBoolOps.CONJ, bddAdr6, bddAdr8));
            int i;
            if (doEG)
            {
                i = val3;
            }
            else
            {
                i = val2;
            }

            int bddAdr9 = i;
            // Every valuation that satisfies M must satisfy phi and the chosen successor
            // condition.
            int val4 = BDD.Apply(BDD.BinBoolOps.IMPL, bddAdr7, BDD.Apply(BDD.BinBoolOps.CONJ, bddAdr4, bddAdr9));
            int val5 = BDD.Apply(BDD.BinBoolOps.CONJ, val, val4);
            // Quantifying away all current and next atoms leaves a condition on the minterm
            // variables alone, as long as phi uses only the atoms.
            int bddAdr10 = BDD.Forall(bddAdr2, val5);
            // Both projections quantify away the minterm variables and leave formulas over the
            // current atoms.
            int item = BDD.Exists(bddAdr, BDD.Apply(BDD.BinBoolOps.CONJ, bddAdr10, bddAdr7));
            int item2 = BDD.Forall(bddAdr, BDD.Apply(BDD.BinBoolOps.IMPL, bddAdr10, bddAdr7));
            // KripkeStructuresTool prints Item1, Item2 and Item3 in this order.
            return new Tuple<int, int, int>(bddAdr10, item, item2);
        }

        /// <summary>
        /// Returns the shared closure that puts "s" in front of a value's text, so 3 gives "s3".
        /// </summary>
        internal static FSharpFunc<a, string> StringifyFunc<a>()
        {
            return ToStringPrefixed<a>.Instance;
        }

        /// <summary>
        /// Prints the canonical DNF of the BDD at bddAdr inside a &lt;pre&gt; block.
        /// </summary>
        internal static void PrintBddDnf(int bddAdr)
        {
            FSharpSet<FSharpSet<Core.Expressions.BoolExpr>> fSharpSet = BDD.CanonicalDNFofBDD(bddAdr);
            FSharpFunc<Core.Expressions.BoolExpr, string> projection = LiteralToString.Instance;
            // Each cube becomes its literals joined by " ∧ " through CubeToString with
            // LiteralToString. Because the result is a set of strings, the cubes come out in
            // string order and identical texts merge.
            FSharpSet<string> fSharpSet2 = SetModule.Map(new CubeToString(projection), fSharpSet);
            // Cubes are joined by " ∨ " and a line break, and an empty DNF prints "<pre></pre>".
            string value = string.Join(" ∨ \n", fSharpSet2);
            ExtraTopLevelOperators.PrintFormatToTextWriter(Console.Out, new PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit, string>("<pre>%s</pre>\n")).Invoke(value);
        }

        /// <summary>
        /// Record of an explicit Kripke structure: the variable set, the initial states, a label
        /// array indexed by state number, and the transition pairs. Equality and ordering compare
        /// the fields in the order vars, init, label, trans, and arrays are compared element by
        /// element through F# generic comparison.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class KripkeStructureExpl : IEquatable<KripkeStructureExpl>, IStructuralEquatable, IComparable<KripkeStructureExpl>, IComparable, IStructuralComparable
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FSharpSet<string> VarSet;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FSharpSet<int> InitStates;

            /// <summary>
            /// Index i holds the label set of state i. The array length fixes the number of states
            /// that IsWellFormed accepts.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FSharpSet<string>[] StateLabels;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FSharpSet<Tuple<int, int>> TransRelation;

            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public FSharpSet<string> vars
            {
                [DebuggerNonUserCode]
                get
                {
                    return VarSet;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public FSharpSet<int> init
            {
                [DebuggerNonUserCode]
                get
                {
                    return InitStates;
                }
            }

            /// <summary>
            /// Returns the record's own array, so callers read the same label sets the record
            /// holds.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public FSharpSet<string>[] label
            {
                [DebuggerNonUserCode]
                get
                {
                    return StateLabels;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public FSharpSet<Tuple<int, int>> trans
            {
                [DebuggerNonUserCode]
                get
                {
                    return TransRelation;
                }
            }

            /// <summary>
            /// The constructor stores the references it is given. The label array is shared with
            /// the caller, so changing an element afterwards also changes this structure.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(KripkeStructureExpl))]
            public KripkeStructureExpl(FSharpSet<string> vars, FSharpSet<int> init, FSharpSet<string>[] label, FSharpSet<Tuple<int, int>> trans)
            {
                VarSet = vars;
                InitStates = init;
                StateLabels = label;
                TransRelation = trans;
            }

            /// <summary>
            /// Uses F#'s %+A structured printing of the record.
            /// </summary>
            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<KripkeStructureExpl, string>, Unit, string, string, KripkeStructureExpl>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Orders by vars first, then init, the label array and the transitions, returning at
            /// the first field that differs. A null argument sorts before this instance, which
            /// gives 1.
            /// </summary>
            public int CompareTo(KripkeStructureExpl obj)
            {
                if (obj == null)
                {
                    return 1;
                }

                int num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, VarSet, obj.VarSet);
                if (num != 0)
                {
                    return num;
                }

                int num2 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, InitStates, obj.InitStates);
                if (num2 != 0)
                {
                    return num2;
                }

                int num3 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, StateLabels, obj.StateLabels);
                if (num3 != 0)
                {
                    return num3;
                }

                return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, TransRelation, obj.TransRelation);
            }

            public int CompareTo(object obj)
            {
                // The cast throws InvalidCastException for an object of another type. A null casts
                // to null and yields 1.
                return CompareTo((KripkeStructureExpl)obj);
            }

            /// <summary>
            /// Uses the same field order as CompareTo(KripkeStructureExpl), but with the caller's
            /// comparer for each field, as IStructuralComparable callers need.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                KripkeStructureExpl kripkeStructureExpl = (KripkeStructureExpl)obj;
                if (kripkeStructureExpl == null)
                {
                    return 1;
                }

                int num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, VarSet, kripkeStructureExpl.VarSet);
                if (num != 0)
                {
                    return num;
                }

                int num2 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, InitStates, kripkeStructureExpl.InitStates);
                if (num2 != 0)
                {
                    return num2;
                }

                int num3 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, StateLabels, kripkeStructureExpl.StateLabels);
                if (num3 != 0)
                {
                    return num3;
                }

                return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, TransRelation, kripkeStructureExpl.TransRelation);
            }

            /// <summary>
            /// Mixes the field hashes with a shift-and-add step in the order trans, label, init,
            /// vars. Structures that are equal under comp give equal hashes, because each field
            /// hash uses the same comparer.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                int num = 0;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, TransRelation) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, StateLabels) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, InitStates) + ((num << 6) + (num >> 2)));
                return -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, VarSet) + ((num << 6) + (num >> 2)));
            }

            public sealed override int GetHashCode()
            {
                // The parameterless hash uses F#'s generic equality comparer, the same one
                // printSimDiagrams passes to Equals.
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// A null argument compares unequal. Otherwise all four fields must be equal under
            /// comp, checked in order and stopping at the first difference.
            /// </summary>
            public bool Equals(KripkeStructureExpl obj, IEqualityComparer comp)
            {
                if (obj != null)
                {
                    return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, VarSet, obj.VarSet)
                        && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, InitStates, obj.InitStates)
                        && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, StateLabels, obj.StateLabels)
                        && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, TransRelation, obj.TransRelation);
                }

                return false;
            }

            public bool Equals(object obj, IEqualityComparer comp)
            {
                return obj is KripkeStructureExpl other && Equals(other, comp);
            }

            /// <summary>
            /// Uses F# equality-relation semantics for each field. These differ from the comparer
            /// form only for floating-point NaN, which none of these field types holds.
            /// </summary>
            public bool Equals(KripkeStructureExpl obj)
            {
                if (obj != null)
                {
                    return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(VarSet, obj.VarSet)
                        && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(InitStates, obj.InitStates)
                        && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(StateLabels, obj.StateLabels)
                        && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(TransRelation, obj.TransRelation);
                }

                return false;
            }

            public sealed override bool Equals(object obj)
            {
                return obj is KripkeStructureExpl other && Equals(other);
            }
        }

        /// <summary>
        /// Closure around int.Parse for the Initial States tokens: "0" gives 0, and a non-numeric
        /// token throws FormatException.
        /// </summary>
        [Serializable]
        internal sealed class IntParser : FSharpFunc<string, int>
        {
            [DebuggerNonUserCode]
            internal IntParser()
            {
            }

            public override int Invoke(string s)
            {
                return int.Parse(s);
            }

            internal static readonly IntParser Instance = new IntParser();
        }

        /// <summary>
        /// Fold function for ParseKripkeStructure. It adds (state, label set) to the front of the
        /// list for a line whose first token parses as an integer. It returns the list unchanged
        /// for any line that throws, so header and transition lines drop out. Entries end up in
        /// reverse line order, and the sort that follows puts them back in state order.
        /// </summary>
        [Serializable]
        internal sealed class StateLabelParser : OptimizedClosures.FSharpFunc<FSharpList<Tuple<int, FSharpSet<string>>>, string, FSharpList<Tuple<int, FSharpSet<string>>>>
        {
            [DebuggerNonUserCode]
            internal StateLabelParser()
            {
            }

            public override FSharpList<Tuple<int, FSharpSet<string>>> Invoke(FSharpList<Tuple<int, FSharpSet<string>>> l, string s)
            {
                FSharpList<Tuple<int, FSharpSet<string>>> result;
                try
                {
                    // Colons, commas and spaces all split, so "1: a,b" gives ["1","a","b"] and
                    // "0:" gives ["0"].
                    string[] array = s.Split(new char[5] { ':', ',', ' ', '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
                    int item = int.Parse(array[0]);
                    // The tokens after the first form the label, and a single token gives an empty
                    // label. A line of spaces only splits to nothing, throws at the index above,
                    // and is skipped by the catch.
                    int num = array.Length - 1;
                    string[] varn;
                    if (num <= 0)
                    {
                        varn = Array.Empty<string>();
                    }
                    else
                    {
                        string[] array2 = new string[num];
                        Array.Copy(array, 1, array2, 0, num);
                        varn = array2;
                    }
                    result = FSharpList<Tuple<int, FSharpSet<string>>>.Cons(new Tuple<int, FSharpSet<string>>(item, SetModule.OfArray(varn)), l);
                }
                catch (Exception)
                {
                    result = l;
                }
                return result;
            }

            internal static readonly StateLabelParser Instance = new StateLabelParser();
        }

        /// <summary>
        /// Drops the state number from a parsed label entry once the entries are sorted, leaving
        /// only the label set for the array.
        /// </summary>
        [Serializable]
        internal sealed class LabelSetSelector : FSharpFunc<Tuple<int, FSharpSet<string>>, FSharpSet<string>>
        {
            [DebuggerNonUserCode]
            internal LabelSetSelector()
            {
            }

            public override FSharpSet<string> Invoke(Tuple<int, FSharpSet<string>> tupledArg)
            {
                return tupledArg.Item2;
            }

            internal static readonly LabelSetSelector Instance = new LabelSetSelector();
        }

        /// <summary>
        /// Predicate for IsWellFormed that holds when a label set is a subset of the structure's
        /// variables. With vars {a,b}, {a} passes and {c} fails.
        /// </summary>
        [Serializable]
        internal sealed class VarSubsetCheck : FSharpFunc<FSharpSet<string>, bool>
        {
            public KripkeStructureExpl Structure;

            [DebuggerNonUserCode]
            internal VarSubsetCheck(KripkeStructureExpl k)
            {
                this.Structure = k;
            }

            public override bool Invoke(FSharpSet<string> lv)
            {
                return SetModule.IsSubset(lv, Structure.VarSet);
            }
        }

        /// <summary>
        /// Predicate for IsWellFormed on initial states: true when the state number is no greater
        /// than lastState.
        /// </summary>
        [Serializable]
        internal sealed class StateBoundCheck : FSharpFunc<int, bool>
        {
            public int lastState;

            [DebuggerNonUserCode]
            internal StateBoundCheck(int lastState)
            {
                this.lastState = lastState;
            }

            public override bool Invoke(int i)
            {
                return i <= lastState;
            }
        }

        /// <summary>
        /// Predicate for IsWellFormed on transitions: both ends must be no greater than lastState.
        /// With lastState 2, (2,0) passes and (0,3) fails.
        /// </summary>
        [Serializable]
        internal sealed class TransitionBoundCheck : FSharpFunc<Tuple<int, int>, bool>
        {
            public int lastState;

            [DebuggerNonUserCode]
            internal TransitionBoundCheck(int lastState)
            {
                this.lastState = lastState;
            }

            public override bool Invoke(Tuple<int, int> tupledArg)
            {
                int item = tupledArg.Item1;
                int item2 = tupledArg.Item2;
                if (item <= lastState)
                {
                    return item2 <= lastState;
                }

                return false;
            }
        }

        /// <summary>
        /// Maps a state number to the prefix plus invariant-culture digits, so "S" and 12 give
        /// "S12".
        /// </summary>
        [Serializable]
        internal sealed class StateNamer : FSharpFunc<int, string>
        {
            public string statePrefix;

            [DebuggerNonUserCode]
            internal StateNamer(string statePrefix)
            {
                this.statePrefix = statePrefix;
            }

            public override string Invoke(int i)
            {
                return statePrefix + i.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Two-argument union closure. Starting from the empty set, it adds each label in turn.
        /// </summary>
        [Serializable]
        internal sealed class SetUnionOp<a> : OptimizedClosures.FSharpFunc<FSharpSet<a>, FSharpSet<a>, FSharpSet<a>>
        {
            [DebuggerNonUserCode]
            internal SetUnionOp()
            {
            }

            public override FSharpSet<a> Invoke(FSharpSet<a> vars, FSharpSet<a> vS)
            {
                return vars + vS;
            }

            internal static readonly SetUnionOp<a> Instance = new SetUnionOp<a>();
        }

        /// <summary>
        /// Literal maker for LabelConjunction. A variable in Labels gets a leading space where an
        /// absent one gets "!", and primed wraps the name in next(...).
        /// </summary>
        [Serializable]
        internal sealed class LabelLiteral : FSharpFunc<string, string>
        {
            public bool primed;

            public FSharpSet<string> Labels;

            [DebuggerNonUserCode]
            internal LabelLiteral(bool primed, FSharpSet<string> li)
            {
                this.primed = primed;
                this.Labels = li;
            }

            public override string Invoke(string v)
            {
                string text;
                if (primed)
                {
                    text = "next(" + v + ")";
                }
                else
                {
                    text = v;
                }

                string text2 = text;
                if (SetModule.Contains(v, Labels))
                {
                    return " " + text2;
                }

                return "!" + text2;
            }
        }

        /// <summary>
        /// Projection for mkSymbolicRepresentation: the unprimed literals of the source, "&amp;",
        /// then the primed literals of the target, over the same variable list.
        /// </summary>
        [Serializable]
        internal sealed class TransitionFormula : FSharpFunc<Tuple<int, int>, string>
        {
            public KripkeStructureExpl Structure;

            public FSharpList<string> allVars;

            [DebuggerNonUserCode]
            internal TransitionFormula(KripkeStructureExpl k, FSharpList<string> allVars)
            {
                this.Structure = k;
                this.allVars = allVars;
            }

            public override string Invoke(Tuple<int, int> tupledArg)
            {
                int item = tupledArg.Item1;
                int item2 = tupledArg.Item2;
                return LabelConjunction(Structure, allVars, primed: false, item) + "&" + LabelConjunction(Structure, allVars, primed: true, item2);
            }
        }

        /// <summary>
        /// The four classes from here through StringIntStringUnitWrapper each apply one curried
        /// argument of the "  %s%d -&gt; %s%d" printf closure and wrap what remains. This lets
        /// TransitionPrinter pass all four arguments in a single InvokeFast call.
        /// </summary>
        [Serializable]
        internal sealed class IntUnitWrapper : FSharpFunc<int, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, Unit> InnerFunc;

            [DebuggerNonUserCode]
            internal IntUnitWrapper(FSharpFunc<int, Unit> innerFunc)
            {
                this.InnerFunc = innerFunc;
            }

            public override Unit Invoke(int arg50)
            {
                return InnerFunc.Invoke(arg50);
            }
        }

        [Serializable]
        internal sealed class StringToIntUnitWrapper : FSharpFunc<string, FSharpFunc<int, Unit>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, FSharpFunc<int, Unit>> InnerFunc;

            [DebuggerNonUserCode]
            internal StringToIntUnitWrapper(FSharpFunc<string, FSharpFunc<int, Unit>> innerFunc)
            {
                this.InnerFunc = innerFunc;
            }

            public override FSharpFunc<int, Unit> Invoke(string arg40)
            {
                FSharpFunc<int, Unit> clo = InnerFunc.Invoke(arg40);
                return new IntUnitWrapper(clo);
            }
        }

        [Serializable]
        internal sealed class IntStringUnitWrapper : FSharpFunc<int, FSharpFunc<string, FSharpFunc<int, Unit>>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<string, FSharpFunc<int, Unit>>> InnerFunc;

            [DebuggerNonUserCode]
            internal IntStringUnitWrapper(FSharpFunc<int, FSharpFunc<string, FSharpFunc<int, Unit>>> innerFunc)
            {
                this.InnerFunc = innerFunc;
            }

            public override FSharpFunc<string, FSharpFunc<int, Unit>> Invoke(int arg30)
            {
                FSharpFunc<string, FSharpFunc<int, Unit>> clo = InnerFunc.Invoke(arg30);
                return new StringToIntUnitWrapper(clo);
            }
        }

        /// <summary>
        /// Outermost link of that chain: the first prefix gives IntStringUnitWrapper, then
        /// StringToIntUnitWrapper, then IntUnitWrapper for the target number.
        /// </summary>
        [Serializable]
        internal sealed class StringIntStringUnitWrapper : FSharpFunc<string, FSharpFunc<int, FSharpFunc<string, FSharpFunc<int, Unit>>>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, FSharpFunc<int, FSharpFunc<string, FSharpFunc<int, Unit>>>> InnerFunc;

            [DebuggerNonUserCode]
            internal StringIntStringUnitWrapper(FSharpFunc<string, FSharpFunc<int, FSharpFunc<string, FSharpFunc<int, Unit>>>> innerFunc)
            {
                this.InnerFunc = innerFunc;
            }

            public override FSharpFunc<int, FSharpFunc<string, FSharpFunc<int, Unit>>> Invoke(string arg20)
            {
                FSharpFunc<int, FSharpFunc<string, FSharpFunc<int, Unit>>> clo = InnerFunc.Invoke(arg20);
                return new IntStringUnitWrapper(clo);
            }
        }

        /// <summary>
        /// Writes one Graphviz edge line such as "  S0 -&gt; S1" for a transition, using the same
        /// prefix on both ends.
        /// </summary>
        [Serializable]
        internal sealed class TransitionPrinter : FSharpFunc<Tuple<int, int>, Unit>
        {
            public TextWriter ostr;

            public string statePrefix;

            [DebuggerNonUserCode]
            internal TransitionPrinter(TextWriter ostr, string statePrefix)
            {
                this.ostr = ostr;
                this.statePrefix = statePrefix;
            }

            public override Unit Invoke(Tuple<int, int> tupledArg)
            {
                int item = tupledArg.Item1;
                int item2 = tupledArg.Item2;
                FSharpFunc<string, FSharpFunc<int, FSharpFunc<string, FSharpFunc<int, Unit>>>> format = ExtraTopLevelOperators.PrintFormatToTextWriter(ostr, new PrintfFormat<FSharpFunc<string, FSharpFunc<int, FSharpFunc<string, FSharpFunc<int, Unit>>>>, TextWriter, Unit, Unit, Tuple<string, int, string, int>>("  %s%d -> %s%d\n"));
                return FSharpFunc<string, int>.InvokeFast(new StringIntStringUnitWrapper(format), statePrefix, item, statePrefix, item2);
            }
        }

        /// <summary>
        /// StringUnitWrapper, StringStringUnitWrapper, IntStringStringUnitWrapper and
        /// StringIntStringStringUnitWrapper form the same kind of chain for the node format, whose
        /// fields are prefix, number, label text and extra attributes.
        /// </summary>
        [Serializable]
        internal sealed class StringUnitWrapper : FSharpFunc<string, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, Unit> InnerFunc;

            [DebuggerNonUserCode]
            internal StringUnitWrapper(FSharpFunc<string, Unit> innerFunc)
            {
                this.InnerFunc = innerFunc;
            }

            public override Unit Invoke(string arg50)
            {
                return InnerFunc.Invoke(arg50);
            }
        }

        [Serializable]
        internal sealed class StringStringUnitWrapper : FSharpFunc<string, FSharpFunc<string, Unit>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, FSharpFunc<string, Unit>> InnerFunc;

            [DebuggerNonUserCode]
            internal StringStringUnitWrapper(FSharpFunc<string, FSharpFunc<string, Unit>> innerFunc)
            {
                this.InnerFunc = innerFunc;
            }

            public override FSharpFunc<string, Unit> Invoke(string arg40)
            {
                FSharpFunc<string, Unit> clo = InnerFunc.Invoke(arg40);
                return new StringUnitWrapper(clo);
            }
        }

        [Serializable]
        internal sealed class IntStringStringUnitWrapper : FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>> InnerFunc;

            [DebuggerNonUserCode]
            internal IntStringStringUnitWrapper(FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>> innerFunc)
            {
                this.InnerFunc = innerFunc;
            }

            public override FSharpFunc<string, FSharpFunc<string, Unit>> Invoke(int arg30)
            {
                FSharpFunc<string, FSharpFunc<string, Unit>> clo = InnerFunc.Invoke(arg30);
                return new StringStringUnitWrapper(clo);
            }
        }

        [Serializable]
        internal sealed class StringIntStringStringUnitWrapper : FSharpFunc<string, FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>>> InnerFunc;

            [DebuggerNonUserCode]
            internal StringIntStringStringUnitWrapper(FSharpFunc<string, FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>>> innerFunc)
            {
                this.InnerFunc = innerFunc;
            }

            public override FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>> Invoke(string arg20)
            {
                FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>> clo = InnerFunc.Invoke(arg20);
                return new IntStringStringUnitWrapper(clo);
            }
        }

        /// <summary>
        /// Writes one Graphviz node line per state: the prefix plus index as the node name, a label
        /// such as "S0:{a;b}", and ",peripheries=2" for initial states, which Graphviz draws with a
        /// double border. Example: `  S0 [label="S0:{a}",peripheries=2]`.
        /// </summary>
        [Serializable]
        internal sealed class StateLabelPrinter : OptimizedClosures.FSharpFunc<int, FSharpSet<string>, Unit>
        {
            public TextWriter ostr;

            public string statePrefix;

            public KripkeStructureExpl k;

            [DebuggerNonUserCode]
            internal StateLabelPrinter(TextWriter ostr, string statePrefix, KripkeStructureExpl k)
            {
                this.ostr = ostr;
                this.statePrefix = statePrefix;
                this.k = k;
            }

            public override Unit Invoke(int sIdx, FSharpSet<string> sLab)
            {
                bool flag = SetModule.Contains(sIdx, k.InitStates);
                string arg;
                if (flag)
                {
                    arg = ",peripheries=2";
                }
                else
                {
                    arg = "";
                }

                string arg2 = arg;
                // The label lists the state's variables in sorted order, joined by ";".
                string text = statePrefix + sIdx.ToString(CultureInfo.InvariantCulture) + ":" + "{" + string.Join(";", sLab) + "}";
                FSharpFunc<string, FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>>> format = ExtraTopLevelOperators.PrintFormatToTextWriter(ostr, new PrintfFormat<FSharpFunc<string, FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>>>, TextWriter, Unit, Unit, Tuple<string, int, string, string>>("  %s%d [label=\"%s\"%s]\n"));
                return FSharpFunc<string, int>.InvokeFast(new StringIntStringStringUnitWrapper(format), statePrefix, sIdx, text, arg2);
            }
        }

        /// <summary>
        /// PrefixUnitWrapper and PrefixPairUnitWrapper feed the two attribute strings of the "
        /// node[%s,%s];" line in Kripke2Dot.
        /// </summary>
        [Serializable]
        internal sealed class PrefixUnitWrapper : FSharpFunc<string, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, Unit> InnerFunc;

            [DebuggerNonUserCode]
            internal PrefixUnitWrapper(FSharpFunc<string, Unit> innerFunc)
            {
                this.InnerFunc = innerFunc;
            }

            public override Unit Invoke(string arg30)
            {
                return InnerFunc.Invoke(arg30);
            }
        }

        [Serializable]
        internal sealed class PrefixPairUnitWrapper : FSharpFunc<string, FSharpFunc<string, Unit>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, FSharpFunc<string, Unit>> InnerFunc;

            [DebuggerNonUserCode]
            internal PrefixPairUnitWrapper(FSharpFunc<string, FSharpFunc<string, Unit>> innerFunc)
            {
                this.InnerFunc = innerFunc;
            }

            public override FSharpFunc<string, Unit> Invoke(string arg20)
            {
                FSharpFunc<string, Unit> clo = InnerFunc.Invoke(arg20);
                return new PrefixUnitWrapper(clo);
            }
        }

        [Serializable]
        internal sealed partial class SetMembershipTest<a> : FSharpFunc<a, bool>
        {
            /// <summary>
            /// The set captured by MembershipPredicate; in CheckSIM it is the successor set of j in
            /// k2.
            /// </summary>
            public FSharpSet<a> Set;

            [DebuggerNonUserCode]
            internal SetMembershipTest(FSharpSet<a> l)
            {
                this.Set = l;
            }
        }

        /// <summary>
        /// Projection to the second item of a pair, applied by SuccessorsOf after filtering.
        /// </summary>
        [Serializable]
        internal sealed class PairSecondSelector<a, b> : FSharpFunc<Tuple<a, b>, b>
        {
            [DebuggerNonUserCode]
            internal PairSecondSelector()
            {
            }

            public override b Invoke(Tuple<a, b> tupledArg)
            {
                return tupledArg.Item2;
            }

            internal static readonly PairSecondSelector<a, b> Instance = new PairSecondSelector<a, b>();
        }

        /// <summary>
        /// Filter predicate for SuccessorsOf: true when a pair's first item equals Target under F#
        /// generic equality.
        /// </summary>
        [Serializable]
        internal sealed class PairFirstEquals<a, b> : FSharpFunc<Tuple<a, b>, bool>
        {
            public a Target;

            [DebuggerNonUserCode]
            internal PairFirstEquals(a i)
            {
                this.Target = i;
            }

            public override bool Invoke(Tuple<a, b> tupledArg)
            {
                a item = tupledArg.Item1;
                return LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(item, Target);
            }
        }

        /// <summary>
        /// Per-successor test inside CheckSIM. It takes the partners of k1 successor i2 in simRel
        /// and succeeds when filtering them with MembershipPredicate(SuccessorsOfJ) leaves at least
        /// one. A successor with no partner in simRel fails at once, because the filtered set is
        /// empty.
        /// </summary>
        [Serializable]
        internal sealed class SimulationMatcher : FSharpFunc<int, bool>
        {
            public FSharpSet<Tuple<int, int>> simRel;

            public FSharpSet<int> SuccessorsOfJ;

            [DebuggerNonUserCode]
            internal SimulationMatcher(FSharpSet<Tuple<int, int>> simRel, FSharpSet<int> suc_j)
            {
                this.simRel = simRel;
                this.SuccessorsOfJ = suc_j;
            }

            public override bool Invoke(int i2)
            {
                FSharpSet<int> set = SuccessorsOf(simRel, i2);
                return !SetModule.Filter(MembershipPredicate(SuccessorsOfJ), set).IsEmpty;
            }
        }

        /// <summary>
        /// Reverses each pair so CheckBISIM can read the relation from the second structure's side:
        /// (0,5) becomes (5,0).
        /// </summary>
        [Serializable]
        internal sealed class PairSwapper : FSharpFunc<Tuple<int, int>, Tuple<int, int>>
        {
            [DebuggerNonUserCode]
            internal PairSwapper()
            {
            }

            public override Tuple<int, int> Invoke(Tuple<int, int> tupledArg)
            {
                int item = tupledArg.Item1;
                int item2 = tupledArg.Item2;
                return new Tuple<int, int>(item2, item);
            }

            internal static readonly PairSwapper Instance = new PairSwapper();
        }

        [Serializable]
        internal sealed partial class RelationLookup<a, b> : FSharpFunc<a, FSharpSet<b>>
        {
            public IEnumerable<Tuple<a, b>> rel;

            [DebuggerNonUserCode]
            internal RelationLookup(IEnumerable<Tuple<a, b>> rel)
            {
                this.rel = rel;
            }
        }

        /// <summary>
        /// Generic type function. Specializing it at two types gives SetRelationOp, a two-argument
        /// closure from a relation and a state to that state's image through RelationImageFunc.
        /// printSimDiagrams passes its instance on to SimPairPrinter.
        /// </summary>
        [Serializable]
        internal sealed class SetTypeFunc : FSharpTypeFunc
        {
            [DebuggerNonUserCode]
            internal SetTypeFunc()
            {
            }

            [DebuggerNonUserCode]
            public override object Specialize<a>()
            {
                return new SetTypeFuncSpecializer<a>(this);
            }

            internal static readonly SetTypeFunc Instance = new SetTypeFunc();
        }

        /// <summary>
        /// Second stage of that type function: it fixes the second type argument and keeps the
        /// first stage as Owner.
        /// </summary>
        [Serializable]
        internal sealed class SetTypeFuncSpecializer<a> : FSharpTypeFunc
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public SetTypeFunc Owner;

            [DebuggerNonUserCode]
            internal SetTypeFuncSpecializer(SetTypeFunc owner)
            {
                Owner = owner;
            }

            [DebuggerNonUserCode]
            public override object Specialize<b>()
            {
                return new SetRelationOp<a, b>(Owner, this);
            }
        }

        /// <summary>
        /// Looks up the image of s in rel, building a fresh RelationLookup on every call.
        /// </summary>
        [Serializable]
        internal sealed class SetRelationOp<a, b> : OptimizedClosures.FSharpFunc<IEnumerable<Tuple<a, b>>, a, FSharpSet<b>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public SetTypeFunc Owner;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public SetTypeFuncSpecializer<a> Inner;

            [DebuggerNonUserCode]
            internal SetRelationOp(SetTypeFunc owner, SetTypeFuncSpecializer<a> inner)
            {
                Owner = owner;
                Inner = inner;
            }

            public override FSharpSet<b> Invoke(IEnumerable<Tuple<a, b>> rel, a s)
            {
                return RelationImageFunc<a, b>(rel).Invoke(s);
            }
        }

        /// <summary>
        /// Holds the lookup that RelationImageFunc returns for k1's transition set, and passes each
        /// state to it.
        /// </summary>
        [Serializable]
        internal sealed class SuccessorSetWrapper : FSharpFunc<int, FSharpSet<int>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpSet<int>> InnerFunc;

            [DebuggerNonUserCode]
            internal SuccessorSetWrapper(FSharpFunc<int, FSharpSet<int>> innerFunc)
            {
                this.InnerFunc = innerFunc;
            }

            public override FSharpSet<int> Invoke(int arg10)
            {
                return InnerFunc.Invoke(arg10);
            }
        }

        /// <summary>
        /// Curried successor function for k1 in SuccessorPairs: it takes the transition set first,
        /// then the state.
        /// </summary>
        [Serializable]
        internal sealed class TransitionToSuccessors : FSharpFunc<FSharpSet<Tuple<int, int>>, FSharpFunc<int, FSharpSet<int>>>
        {
            [DebuggerNonUserCode]
            internal TransitionToSuccessors()
            {
            }

            public override FSharpFunc<int, FSharpSet<int>> Invoke(FSharpSet<Tuple<int, int>> arg00)
            {
                FSharpFunc<int, FSharpSet<int>> clo = RelationImageFunc<int, int>(arg00);
                return new SuccessorSetWrapper(clo);
            }

            internal static readonly TransitionToSuccessors Instance = new TransitionToSuccessors();
        }

        /// <summary>
        /// Behaves the same as SuccessorSetWrapper, on the k2 side.
        /// </summary>
        [Serializable]
        internal sealed class SuccessorSetWrapperB : FSharpFunc<int, FSharpSet<int>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpSet<int>> InnerFunc;

            [DebuggerNonUserCode]
            internal SuccessorSetWrapperB(FSharpFunc<int, FSharpSet<int>> innerFunc)
            {
                this.InnerFunc = innerFunc;
            }

            public override FSharpSet<int> Invoke(int arg10)
            {
                return InnerFunc.Invoke(arg10);
            }
        }

        /// <summary>
        /// Curried successor function for k2 in SuccessorPairs. It behaves the same as
        /// TransitionToSuccessors.
        /// </summary>
        [Serializable]
        internal sealed class TransitionSuccessorsMapper : FSharpFunc<FSharpSet<Tuple<int, int>>, FSharpFunc<int, FSharpSet<int>>>
        {
            [DebuggerNonUserCode]
            internal TransitionSuccessorsMapper()
            {
            }

            public override FSharpFunc<int, FSharpSet<int>> Invoke(FSharpSet<Tuple<int, int>> arg00)
            {
                FSharpFunc<int, FSharpSet<int>> clo = RelationImageFunc<int, int>(arg00);
                return new SuccessorSetWrapperB(clo);
            }

            internal static readonly TransitionSuccessorsMapper Instance = new TransitionSuccessorsMapper();
        }

        /// <summary>
        /// StringUnitWrapperB, StringStringUnitWrapperB and StringStringUnitWrapperC feed prefix,
        /// state number and successor set into the first "%s%s --&gt; %s" line of PrintSimPair.
        /// </summary>
        [Serializable]
        internal sealed class StringUnitWrapperB : FSharpFunc<string, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, Unit> InnerFunc;

            [DebuggerNonUserCode]
            internal StringUnitWrapperB(FSharpFunc<string, Unit> innerFunc)
            {
                this.InnerFunc = innerFunc;
            }

            public override Unit Invoke(string arg40)
            {
                return InnerFunc.Invoke(arg40);
            }
        }

        [Serializable]
        internal sealed class StringStringUnitWrapperB : FSharpFunc<string, FSharpFunc<string, Unit>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, FSharpFunc<string, Unit>> InnerFunc;

            [DebuggerNonUserCode]
            internal StringStringUnitWrapperB(FSharpFunc<string, FSharpFunc<string, Unit>> innerFunc)
            {
                this.InnerFunc = innerFunc;
            }

            public override FSharpFunc<string, Unit> Invoke(string arg30)
            {
                FSharpFunc<string, Unit> clo = InnerFunc.Invoke(arg30);
                return new StringUnitWrapperB(clo);
            }
        }

        [Serializable]
        internal sealed class StringStringUnitWrapperC : FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>> InnerFunc;

            [DebuggerNonUserCode]
            internal StringStringUnitWrapperC(FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>> innerFunc)
            {
                this.InnerFunc = innerFunc;
            }

            public override FSharpFunc<string, FSharpFunc<string, Unit>> Invoke(string arg20)
            {
                FSharpFunc<string, FSharpFunc<string, Unit>> clo = InnerFunc.Invoke(arg20);
                return new StringStringUnitWrapperB(clo);
            }
        }

        /// <summary>
        /// StringUnitWrapperC, StringStringUnitWrapperD and StringStringStringUnitWrapper do the
        /// same for the second line of PrintSimPair.
        /// </summary>
        [Serializable]
        internal sealed class StringUnitWrapperC : FSharpFunc<string, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, Unit> InnerFunc;

            [DebuggerNonUserCode]
            internal StringUnitWrapperC(FSharpFunc<string, Unit> innerFunc)
            {
                this.InnerFunc = innerFunc;
            }

            public override Unit Invoke(string arg40)
            {
                return InnerFunc.Invoke(arg40);
            }
        }

        [Serializable]
        internal sealed class StringStringUnitWrapperD : FSharpFunc<string, FSharpFunc<string, Unit>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, FSharpFunc<string, Unit>> InnerFunc;

            [DebuggerNonUserCode]
            internal StringStringUnitWrapperD(FSharpFunc<string, FSharpFunc<string, Unit>> innerFunc)
            {
                this.InnerFunc = innerFunc;
            }

            public override FSharpFunc<string, Unit> Invoke(string arg30)
            {
                FSharpFunc<string, Unit> clo = InnerFunc.Invoke(arg30);
                return new StringUnitWrapperC(clo);
            }
        }

        [Serializable]
        internal sealed class StringStringStringUnitWrapper : FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>> InnerFunc;

            [DebuggerNonUserCode]
            internal StringStringStringUnitWrapper(FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>> innerFunc)
            {
                this.InnerFunc = innerFunc;
            }

            public override FSharpFunc<string, FSharpFunc<string, Unit>> Invoke(string arg20)
            {
                FSharpFunc<string, FSharpFunc<string, Unit>> clo = InnerFunc.Invoke(arg20);
                return new StringStringUnitWrapperD(clo);
            }
        }

        /// <summary>
        /// Type function whose two-stage specialization gives PrintPairClosure, a printer for
        /// SuccessorPairs tuples bound to one writer and one pair of prefixes.
        /// </summary>
        [Serializable]
        internal sealed class PrintPairTypeFunc : FSharpTypeFunc
        {
            public TextWriter ostr;

            public string prefix1;

            public string prefix2;

            [DebuggerNonUserCode]
            internal PrintPairTypeFunc(TextWriter ostr, string prefix1, string prefix2)
            {
                this.ostr = ostr;
                this.prefix1 = prefix1;
                this.prefix2 = prefix2;
            }

            [DebuggerNonUserCode]
            public override object Specialize<a>()
            {
                return new PrintPairSpecializer<a>(ostr, prefix1, prefix2, this);
            }
        }

        /// <summary>
        /// First specialization stage. It copies the writer and prefixes and keeps the outer type
        /// function as Parent.
        /// </summary>
        [Serializable]
        internal sealed class PrintPairSpecializer<a> : FSharpTypeFunc
        {
            public TextWriter ostr;

            public string prefix1;

            public string prefix2;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public PrintPairTypeFunc Parent;

            [DebuggerNonUserCode]
            internal PrintPairSpecializer(TextWriter ostr, string prefix1, string prefix2, PrintPairTypeFunc parent)
            {
                this.ostr = ostr;
                this.prefix1 = prefix1;
                this.prefix2 = prefix2;
                Parent = parent;
            }

            [DebuggerNonUserCode]
            public override object Specialize<b>()
            {
                return new PrintPairClosure<a, b>(ostr, prefix1, prefix2, Parent, this);
            }
        }

        /// <summary>
        /// Prints one SuccessorPairs tuple through PrintSimPair. It reads the writer and prefixes
        /// from the outer type function through Inner.Parent, which holds the values passed down at
        /// specialization.
        /// </summary>
        [Serializable]
        internal sealed class PrintPairClosure<a, b> : FSharpFunc<Tuple<a, b, FSharpSet<int>, FSharpSet<int>>, Unit>
        {
            public TextWriter ostr;

            public string prefix1;

            public string prefix2;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public PrintPairTypeFunc Parent;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public PrintPairSpecializer<a> Inner;

            [DebuggerNonUserCode]
            internal PrintPairClosure(TextWriter ostr, string prefix1, string prefix2, PrintPairTypeFunc parent, PrintPairSpecializer<a> inner)
            {
                this.ostr = ostr;
                this.prefix1 = prefix1;
                this.prefix2 = prefix2;
                Parent = parent;
                Inner = inner;
            }

            public override Unit Invoke(Tuple<a, b, FSharpSet<int>, FSharpSet<int>> tupledArg)
            {
                PrintPairTypeFunc arg = Inner.Parent;
                PrintSimPair(arg.ostr, arg.prefix1, arg.prefix2, tupledArg);
                return null;
            }
        }

        /// <summary>
        /// Per-pair action of printSimDiagrams: it gathers the two successor sets of the pair with
        /// SuccessorPairs and prints them.
        /// </summary>
        [Serializable]
        internal sealed class SimPairPrinter : FSharpFunc<Tuple<int, int>, Unit>
        {
            public TextWriter ostr;

            public string prefix1;

            public KripkeStructureExpl k1;

            public string prefix2;

            public KripkeStructureExpl k2;

            public FSharpTypeFunc SuccessorFunc;

            [DebuggerNonUserCode]
            internal SimPairPrinter(TextWriter ostr, string prefix1, KripkeStructureExpl k1, string prefix2, KripkeStructureExpl k2, FSharpTypeFunc sucE)
            {
                this.ostr = ostr;
                this.prefix1 = prefix1;
                this.k1 = k1;
                this.prefix2 = prefix2;
                this.k2 = k2;
                this.SuccessorFunc = sucE;
            }

            public override Unit Invoke(Tuple<int, int> x)
            {
                PrintSimPair(ostr, prefix1, prefix2, SuccessorPairs(k1, k2, SuccessorFunc, x.Item1, x.Item2));
                return null;
            }
        }

        /// <summary>
        /// Keeps pairs whose first state is below the second: (0,1) stays, while (1,0) and (1,1)
        /// are dropped.
        /// </summary>
        [Serializable]
        internal sealed class PairLessThan : FSharpFunc<Tuple<int, int>, bool>
        {
            [DebuggerNonUserCode]
            internal PairLessThan()
            {
            }

            public override bool Invoke(Tuple<int, int> tupledArg)
            {
                int item = tupledArg.Item1;
                int item2 = tupledArg.Item2;
                return item < item2;
            }

            internal static readonly PairLessThan Instance = new PairLessThan();
        }

        /// <summary>
        /// Builds "(" prefix1 item1 "," prefix2 item2 ")", so prefixes S and Q with (0,1) give
        /// "(S0,Q1)". Items use the same invariant-culture formatting as PrintSimPair.
        /// </summary>
        [Serializable]
        internal sealed class PairFormatter<a, b> : FSharpFunc<Tuple<a, b>, string>
        {
            public string prefix1;

            public string prefix2;

            [DebuggerNonUserCode]
            internal PairFormatter(string prefix1, string prefix2)
            {
                this.prefix1 = prefix1;
                this.prefix2 = prefix2;
            }

            public override string Invoke(Tuple<a, b> tupledArg)
            {
                a item = tupledArg.Item1;
                b item2 = tupledArg.Item2;
                string[] array = new string[7];
                array[0] = "(";
                array[1] = prefix1;
                object obj = item;
                array[2] = ((obj is IFormattable) ? ((IFormattable)obj).ToString(null, CultureInfo.InvariantCulture) : obj?.ToString()) ?? "";
                array[3] = ",";
                array[4] = prefix2;
                object obj2 = item2;
                array[5] = ((obj2 is IFormattable) ? ((IFormattable)obj2).ToString(null, CultureInfo.InvariantCulture) : obj2?.ToString()) ?? "";
                array[6] = ")";
                return string.Concat(array);
            }
        }

        /// <summary>
        /// Filter predicate for one round of ComputeSimulation. Relation is that round's h, so the
        /// round uses a fixed relation.
        /// </summary>
        [Serializable]
        internal sealed class SimPairCheck : FSharpFunc<Tuple<int, int>, bool>
        {
            public KripkeStructureExpl K1;

            public KripkeStructureExpl K2;

            public FSharpSet<Tuple<int, int>> Relation;

            [DebuggerNonUserCode]
            internal SimPairCheck(KripkeStructureExpl K1, KripkeStructureExpl K2, FSharpSet<Tuple<int, int>> h)
            {
                this.K1 = K1;
                this.K2 = K2;
                this.Relation = h;
            }

            public override bool Invoke(Tuple<int, int> tupledArg)
            {
                int item = tupledArg.Item1;
                int item2 = tupledArg.Item2;
                return CheckSIM(K1, K2, Relation, item, item2);
            }
        }

        /// <summary>
        /// UnitWrapperB with IntStringUnitWrapperB, and the C pair, pass step number and relation
        /// text into the "  step %d: {%s}" lines of ComputeSimulation. The D and E pairs do the
        /// same for ComputeBisimulation.
        /// </summary>
        [Serializable]
        internal sealed class UnitWrapperB : FSharpFunc<string, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, Unit> InnerFunc;

            [DebuggerNonUserCode]
            internal UnitWrapperB(FSharpFunc<string, Unit> innerFunc)
            {
                this.InnerFunc = innerFunc;
            }

            public override Unit Invoke(string arg30)
            {
                return InnerFunc.Invoke(arg30);
            }
        }

        [Serializable]
        internal sealed class IntStringUnitWrapperB : FSharpFunc<int, FSharpFunc<string, Unit>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<string, Unit>> InnerFunc;

            [DebuggerNonUserCode]
            internal IntStringUnitWrapperB(FSharpFunc<int, FSharpFunc<string, Unit>> innerFunc)
            {
                this.InnerFunc = innerFunc;
            }

            public override FSharpFunc<string, Unit> Invoke(int arg20)
            {
                FSharpFunc<string, Unit> clo = InnerFunc.Invoke(arg20);
                return new UnitWrapperB(clo);
            }
        }

        [Serializable]
        internal sealed class UnitWrapperC : FSharpFunc<string, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, Unit> InnerFunc;

            [DebuggerNonUserCode]
            internal UnitWrapperC(FSharpFunc<string, Unit> innerFunc)
            {
                this.InnerFunc = innerFunc;
            }

            public override Unit Invoke(string arg30)
            {
                return InnerFunc.Invoke(arg30);
            }
        }

        [Serializable]
        internal sealed class IntStringUnitWrapperC : FSharpFunc<int, FSharpFunc<string, Unit>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<string, Unit>> InnerFunc;

            [DebuggerNonUserCode]
            internal IntStringUnitWrapperC(FSharpFunc<int, FSharpFunc<string, Unit>> innerFunc)
            {
                this.InnerFunc = innerFunc;
            }

            public override FSharpFunc<string, Unit> Invoke(int arg20)
            {
                FSharpFunc<string, Unit> clo = InnerFunc.Invoke(arg20);
                return new UnitWrapperC(clo);
            }
        }

        /// <summary>
        /// Predicate of HasSimPartner: a pair qualifies when its first state is State and its
        /// second is an initial state of K2. (1,3) qualifies for State 1 when 3 is in K2.init.
        /// </summary>
        [Serializable]
        internal sealed class SimSuccessorCheck : FSharpFunc<Tuple<int, int>, bool>
        {
            public KripkeStructureExpl K2;

            public int State;

            [DebuggerNonUserCode]
            internal SimSuccessorCheck(KripkeStructureExpl K2, int i)
            {
                this.K2 = K2;
                this.State = i;
            }

            public override bool Invoke(Tuple<int, int> tupledArg)
            {
                int item = tupledArg.Item1;
                int item2 = tupledArg.Item2;
                if (item == State)
                {
                    return SetModule.Contains(item2, K2.InitStates);
                }

                return false;
            }
        }

        [Serializable]
        internal sealed partial class SimSuccessorPredicate : FSharpFunc<int, bool>
        {
            public KripkeStructureExpl K2;

            public FSharpSet<Tuple<int, int>> sigma;

            [DebuggerNonUserCode]
            internal SimSuccessorPredicate(KripkeStructureExpl K2, FSharpSet<Tuple<int, int>> sigma)
            {
                this.K2 = K2;
                this.sigma = sigma;
            }
        }

        [Serializable]
        internal sealed partial class BisimSuccessorPredicate : FSharpFunc<int, bool>
        {
            public KripkeStructureExpl K2;

            public FSharpSet<Tuple<int, int>> sigma;

            [DebuggerNonUserCode]
            internal BisimSuccessorPredicate(KripkeStructureExpl K2, FSharpSet<Tuple<int, int>> sigma)
            {
                this.K2 = K2;
                this.sigma = sigma;
            }
        }

        /// <summary>
        /// Gives the same text as PairFormatter, for ComputeBisimulation's step lines.
        /// </summary>
        [Serializable]
        internal sealed class PairFormatterB<a, b> : FSharpFunc<Tuple<a, b>, string>
        {
            public string prefix1;

            public string prefix2;

            [DebuggerNonUserCode]
            internal PairFormatterB(string prefix1, string prefix2)
            {
                this.prefix1 = prefix1;
                this.prefix2 = prefix2;
            }

            public override string Invoke(Tuple<a, b> tupledArg)
            {
                a item = tupledArg.Item1;
                b item2 = tupledArg.Item2;
                string[] array = new string[7];
                array[0] = "(";
                array[1] = prefix1;
                object obj = item;
                array[2] = ((obj is IFormattable) ? ((IFormattable)obj).ToString(null, CultureInfo.InvariantCulture) : obj?.ToString()) ?? "";
                array[3] = ",";
                array[4] = prefix2;
                object obj2 = item2;
                array[5] = ((obj2 is IFormattable) ? ((IFormattable)obj2).ToString(null, CultureInfo.InvariantCulture) : obj2?.ToString()) ?? "";
                array[6] = ")";
                return string.Concat(array);
            }
        }

        /// <summary>
        /// Filter predicate for one round of ComputeBisimulation. It judges each pair against that
        /// round's h with CheckBISIM.
        /// </summary>
        [Serializable]
        internal sealed class BisimPairCheck : FSharpFunc<Tuple<int, int>, bool>
        {
            public KripkeStructureExpl K1;

            public KripkeStructureExpl K2;

            public FSharpSet<Tuple<int, int>> Relation;

            [DebuggerNonUserCode]
            internal BisimPairCheck(KripkeStructureExpl K1, KripkeStructureExpl K2, FSharpSet<Tuple<int, int>> h)
            {
                this.K1 = K1;
                this.K2 = K2;
                this.Relation = h;
            }

            public override bool Invoke(Tuple<int, int> tupledArg)
            {
                int item = tupledArg.Item1;
                int item2 = tupledArg.Item2;
                return CheckBISIM(K1, K2, Relation, item, item2);
            }
        }

        [Serializable]
        internal sealed class UnitWrapperD : FSharpFunc<string, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, Unit> InnerFunc;

            [DebuggerNonUserCode]
            internal UnitWrapperD(FSharpFunc<string, Unit> innerFunc)
            {
                this.InnerFunc = innerFunc;
            }

            public override Unit Invoke(string arg30)
            {
                return InnerFunc.Invoke(arg30);
            }
        }

        [Serializable]
        internal sealed class IntStringUnitWrapperD : FSharpFunc<int, FSharpFunc<string, Unit>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<string, Unit>> InnerFunc;

            [DebuggerNonUserCode]
            internal IntStringUnitWrapperD(FSharpFunc<int, FSharpFunc<string, Unit>> innerFunc)
            {
                this.InnerFunc = innerFunc;
            }

            public override FSharpFunc<string, Unit> Invoke(int arg20)
            {
                FSharpFunc<string, Unit> clo = InnerFunc.Invoke(arg20);
                return new UnitWrapperD(clo);
            }
        }

        [Serializable]
        internal sealed class UnitWrapperE : FSharpFunc<string, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, Unit> InnerFunc;

            [DebuggerNonUserCode]
            internal UnitWrapperE(FSharpFunc<string, Unit> innerFunc)
            {
                this.InnerFunc = innerFunc;
            }

            public override Unit Invoke(string arg30)
            {
                return InnerFunc.Invoke(arg30);
            }
        }

        [Serializable]
        internal sealed class IntStringUnitWrapperE : FSharpFunc<int, FSharpFunc<string, Unit>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, FSharpFunc<string, Unit>> InnerFunc;

            [DebuggerNonUserCode]
            internal IntStringUnitWrapperE(FSharpFunc<int, FSharpFunc<string, Unit>> innerFunc)
            {
                this.InnerFunc = innerFunc;
            }

            public override FSharpFunc<string, Unit> Invoke(int arg20)
            {
                FSharpFunc<string, Unit> clo = InnerFunc.Invoke(arg20);
                return new UnitWrapperE(clo);
            }
        }

        /// <summary>
        /// Predicate of HasBisimPartner: the first item must equal State and the second must be
        /// initial in K2.
        /// </summary>
        [Serializable]
        internal sealed class BisimSuccessorCheck : FSharpFunc<Tuple<int, int>, bool>
        {
            public KripkeStructureExpl K2;

            public int State;

            [DebuggerNonUserCode]
            internal BisimSuccessorCheck(KripkeStructureExpl K2, int i)
            {
                this.K2 = K2;
                this.State = i;
            }

            public override bool Invoke(Tuple<int, int> tupledArg)
            {
                int item = tupledArg.Item1;
                int item2 = tupledArg.Item2;
                if (item == State)
                {
                    return SetModule.Contains(item2, K2.InitStates);
                }

                return false;
            }
        }

        [Serializable]
        internal sealed partial class BisimInitPredicate : FSharpFunc<int, bool>
        {
            public KripkeStructureExpl K2;

            public FSharpSet<Tuple<int, int>> sigma;

            [DebuggerNonUserCode]
            internal BisimInitPredicate(KripkeStructureExpl K2, FSharpSet<Tuple<int, int>> sigma)
            {
                this.K2 = K2;
                this.sigma = sigma;
            }
        }

        /// <summary>
        /// Predicate of HasBisimPredecessor: the second item must equal State and the first must be
        /// initial in K1. (2,4) qualifies for State 4 when 2 is in K1.init.
        /// </summary>
        [Serializable]
        internal sealed class PairPredecessorCheck : FSharpFunc<Tuple<int, int>, bool>
        {
            public KripkeStructureExpl K1;

            public int State;

            [DebuggerNonUserCode]
            internal PairPredecessorCheck(KripkeStructureExpl K1, int j)
            {
                this.K1 = K1;
                this.State = j;
            }

            public override bool Invoke(Tuple<int, int> tupledArg)
            {
                int item = tupledArg.Item1;
                int item2 = tupledArg.Item2;
                if (item2 == State)
                {
                    return SetModule.Contains(item, K1.InitStates);
                }

                return false;
            }
        }

        [Serializable]
        internal sealed partial class PredecessorPredicate : FSharpFunc<int, bool>
        {
            public KripkeStructureExpl K1;

            public FSharpSet<Tuple<int, int>> sigma;

            [DebuggerNonUserCode]
            internal PredecessorPredicate(KripkeStructureExpl K1, FSharpSet<Tuple<int, int>> sigma)
            {
                this.K1 = K1;
                this.sigma = sigma;
            }
        }

        [Serializable]
        internal sealed partial class BisimSuccessorPredicateB : FSharpFunc<int, bool>
        {
            public KripkeStructureExpl K2;

            public FSharpSet<Tuple<int, int>> sigma;

            [DebuggerNonUserCode]
            internal BisimSuccessorPredicateB(KripkeStructureExpl K2, FSharpSet<Tuple<int, int>> sigma)
            {
                this.K2 = K2;
                this.sigma = sigma;
            }
        }

        [Serializable]
        internal sealed partial class BisimPredecessorPredicate : FSharpFunc<int, bool>
        {
            public KripkeStructureExpl K1;

            public FSharpSet<Tuple<int, int>> sigma;

            [DebuggerNonUserCode]
            internal BisimPredecessorPredicate(KripkeStructureExpl K1, FSharpSet<Tuple<int, int>> sigma)
            {
                this.K1 = K1;
                this.sigma = sigma;
            }
        }

        /// <summary>
        /// Fold function of ComputeQuotient. A pair (x, y) with x &lt; y is skipped. Otherwise x is
        /// mapped to y unless it already maps to something smaller, so x ends with the smallest y
        /// &lt;= x related to it. Either order of (2,1) and (2,0) leaves 2 -&gt; 0.
        /// </summary>
        [Serializable]
        internal sealed class MapRelationAdder<a> : OptimizedClosures.FSharpFunc<FSharpMap<a, a>, Tuple<a, a>, FSharpMap<a, a>>
        {
            [DebuggerNonUserCode]
            internal MapRelationAdder()
            {
            }

            public override FSharpMap<a, a> Invoke(FSharpMap<a, a> m, Tuple<a, a> tupledArg)
            {
                a item = tupledArg.Item1;
                a item2 = tupledArg.Item2;
                if (LanguagePrimitives.HashCompare.GenericLessThanIntrinsic(item, item2))
                {
                    return m;
                }

                try
                {
                    if (LanguagePrimitives.HashCompare.GenericLessThanIntrinsic(MapModule.Find(item, m), item2))
                    {
                        return m;
                    }

                    // Map.Add replaces an existing key, so a smaller y overwrites a larger one.
                    return m.Add(item, item2);
                }
                catch (Exception)
                {
                    // The catch handles the KeyNotFoundException that Find throws on the first
                    // pair for x.
                    return m.Add(item, item2);
                }
            }

            internal static readonly MapRelationAdder<a> Instance = new MapRelationAdder<a>();
        }

        /// <summary>
        /// Renumbers one state through LookupState, for the initial states in ComputeQuotient.
        /// </summary>
        [Serializable]
        internal sealed class SigmaLookupFunc : FSharpFunc<int, int>
        {
            public FSharpMap<int, int> sigmaMap;

            [DebuggerNonUserCode]
            internal SigmaLookupFunc(FSharpMap<int, int> sigmaMap)
            {
                this.sigmaMap = sigmaMap;
            }

            public override int Invoke(int i)
            {
                return LookupState(sigmaMap, i);
            }
        }

        /// <summary>
        /// Renumbers both ends of a transition through LookupState, so (3,2) with {3-&gt;1} becomes
        /// (1,2).
        /// </summary>
        [Serializable]
        internal sealed class SigmaPairLookup : FSharpFunc<Tuple<int, int>, Tuple<int, int>>
        {
            public FSharpMap<int, int> sigmaMap;

            [DebuggerNonUserCode]
            internal SigmaPairLookup(FSharpMap<int, int> sigmaMap)
            {
                this.sigmaMap = sigmaMap;
            }

            public override Tuple<int, int> Invoke(Tuple<int, int> tupledArg)
            {
                int item = tupledArg.Item1;
                int item2 = tupledArg.Item2;
                return new Tuple<int, int>(LookupState(sigmaMap, item), LookupState(sigmaMap, item2));
            }
        }

        /// <summary>
        /// Fold step that gives each pair the current counter and then increments it. Starting from
        /// (empty, 0), the pairs (0,0) and (1,2) end as {(0,0)-&gt;0, (1,2)-&gt;1} with the counter
        /// at 2. A pair seen twice gets the newer number and still advances the counter.
        /// </summary>
        [Serializable]
        internal sealed class IndexedPairAccumulator<a, b> : OptimizedClosures.FSharpFunc<Tuple<FSharpMap<Tuple<a, b>, int>, int>, Tuple<a, b>, Tuple<FSharpMap<Tuple<a, b>, int>, int>>
        {
            [DebuggerNonUserCode]
            internal IndexedPairAccumulator()
            {
            }

            public override Tuple<FSharpMap<Tuple<a, b>, int>, int> Invoke(Tuple<FSharpMap<Tuple<a, b>, int>, int> tupledArg, Tuple<a, b> c)
            {
                FSharpMap<Tuple<a, b>, int> item = tupledArg.Item1;
                int item2 = tupledArg.Item2;
                a item3 = c.Item1;
                b item4 = c.Item2;
                Tuple<a, b> key = new Tuple<a, b>(item3, item4);
                return new Tuple<FSharpMap<Tuple<a, b>, int>, int>(item.Add(key, item2), checked(item2 + 1));
            }

            internal static readonly IndexedPairAccumulator<a, b> Instance = new IndexedPairAccumulator<a, b>();
        }

        /// <summary>
        /// Maps one state pair to its number through StateOfPair and mapToStates.
        /// </summary>
        [Serializable]
        internal sealed class MapStatePairLookup : FSharpFunc<Tuple<int, int>, int>
        {
            public FSharpMap<Tuple<int, int>, int> mapToStates;

            [DebuggerNonUserCode]
            internal MapStatePairLookup(FSharpMap<Tuple<int, int>, int> mapToStates)
            {
                this.mapToStates = mapToStates;
            }

            public override int Invoke(Tuple<int, int> tupledArg)
            {
                return StateOfPair(mapToStates, tupledArg);
            }
        }

        /// <summary>
        /// Maps a transition between pairs to a transition between the pairs' numbers through
        /// StateOfPair.
        /// </summary>
        [Serializable]
        internal sealed class PairStateMapper : FSharpFunc<Tuple<Tuple<int, int>, Tuple<int, int>>, Tuple<int, int>>
        {
            public FSharpMap<Tuple<int, int>, int> mapToStates;

            [DebuggerNonUserCode]
            internal PairStateMapper(FSharpMap<Tuple<int, int>, int> mapToStates)
            {
                this.mapToStates = mapToStates;
            }

            public override Tuple<int, int> Invoke(Tuple<Tuple<int, int>, Tuple<int, int>> tupledArg)
            {
                Tuple<int, int> item = tupledArg.Item1;
                Tuple<int, int> item2 = tupledArg.Item2;
                return new Tuple<int, int>(StateOfPair(mapToStates, item), StateOfPair(mapToStates, item2));
            }
        }

        /// <summary>
        /// Keeps pairs whose first state is initial in k1 and whose second state is initial in k2.
        /// </summary>
        [Serializable]
        internal sealed class InitPairCheck : FSharpFunc<Tuple<int, int>, bool>
        {
            public KripkeStructureExpl k1;

            public KripkeStructureExpl k2;

            [DebuggerNonUserCode]
            internal InitPairCheck(KripkeStructureExpl k1, KripkeStructureExpl k2)
            {
                this.k1 = k1;
                this.k2 = k2;
            }

            public override bool Invoke(Tuple<int, int> tupledArg)
            {
                int item = tupledArg.Item1;
                int item2 = tupledArg.Item2;
                if (SetModule.Contains(item, k1.InitStates))
                {
                    return SetModule.Contains(item2, k2.InitStates);
                }

                return false;
            }
        }

        /// <summary>
        /// Writer action that renders k1 as Graphviz with prefix S.
        /// </summary>
        [Serializable]
        internal sealed class Kripke2DotK1Writer : FSharpFunc<StreamWriter, Unit>
        {
            public KripkeStructureExpl k1;

            [DebuggerNonUserCode]
            internal Kripke2DotK1Writer(KripkeStructureExpl k1)
            {
                this.k1 = k1;
            }

            public override Unit Invoke(StreamWriter arg00)
            {
                Kripke2Dot(arg00, "S", k1);
                return null;
            }
        }

        /// <summary>
        /// Writer action that renders k2 as Graphviz with prefix Q.
        /// </summary>
        [Serializable]
        internal sealed class Kripke2DotK2Writer : FSharpFunc<StreamWriter, Unit>
        {
            public KripkeStructureExpl k2;

            [DebuggerNonUserCode]
            internal Kripke2DotK2Writer(KripkeStructureExpl k2)
            {
                this.k2 = k2;
            }

            public override Unit Invoke(StreamWriter arg00)
            {
                Kripke2Dot(arg00, "Q", k2);
                return null;
            }
        }

        /// <summary>
        /// Writer action that renders k12 with the combined prefix "SQ".
        /// </summary>
        [Serializable]
        internal sealed class Kripke2DotK12Writer : FSharpFunc<StreamWriter, Unit>
        {
            public KripkeStructureExpl k12;

            [DebuggerNonUserCode]
            internal Kripke2DotK12Writer(KripkeStructureExpl k12)
            {
                this.k12 = k12;
            }

            public override Unit Invoke(StreamWriter arg00)
            {
                Kripke2Dot(arg00, "S" + "Q", k12);
                return null;
            }
        }

        /// <summary>
        /// Writer action that renders the quotient of k1 with prefix S.
        /// </summary>
        [Serializable]
        internal sealed class Kripke2DotQuotient1Writer : FSharpFunc<StreamWriter, Unit>
        {
            public KripkeStructureExpl k1Quotient;

            [DebuggerNonUserCode]
            internal Kripke2DotQuotient1Writer(KripkeStructureExpl k1Quotient)
            {
                this.k1Quotient = k1Quotient;
            }

            public override Unit Invoke(StreamWriter arg00)
            {
                Kripke2Dot(arg00, "S", k1Quotient);
                return null;
            }
        }

        /// <summary>
        /// Writer action that renders the quotient of k2 with prefix Q.
        /// </summary>
        [Serializable]
        internal sealed class Kripke2DotQuotient2Writer : FSharpFunc<StreamWriter, Unit>
        {
            public KripkeStructureExpl k2Quotient;

            [DebuggerNonUserCode]
            internal Kripke2DotQuotient2Writer(KripkeStructureExpl k2Quotient)
            {
                this.k2Quotient = k2Quotient;
            }

            public override Unit Invoke(StreamWriter arg00)
            {
                Kripke2Dot(arg00, "Q", k2Quotient);
                return null;
            }
        }

        /// <summary>
        /// UnitWrapperF and StringStringUnitWrapperE apply the two string arguments of a curried
        /// printf closure one at a time.
        /// </summary>
        [Serializable]
        internal sealed class UnitWrapperF : FSharpFunc<string, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, Unit> InnerFunc;

            [DebuggerNonUserCode]
            internal UnitWrapperF(FSharpFunc<string, Unit> innerFunc)
            {
                this.InnerFunc = innerFunc;
            }

            public override Unit Invoke(string arg20)
            {
                return InnerFunc.Invoke(arg20);
            }
        }

        [Serializable]
        internal sealed class StringStringUnitWrapperE : FSharpFunc<string, FSharpFunc<string, Unit>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, FSharpFunc<string, Unit>> InnerFunc;

            [DebuggerNonUserCode]
            internal StringStringUnitWrapperE(FSharpFunc<string, FSharpFunc<string, Unit>> innerFunc)
            {
                this.InnerFunc = innerFunc;
            }

            public override FSharpFunc<string, Unit> Invoke(string arg10)
            {
                FSharpFunc<string, Unit> clo = InnerFunc.Invoke(arg10);
                return new UnitWrapperF(clo);
            }
        }

        /// <summary>
        /// Closure form of ParsePropLogicExpr. PropLogicParserB behaves the same way.
        /// </summary>
        [Serializable]
        internal sealed class PropLogicParser : FSharpFunc<string, Core.Expressions.BoolExpr>
        {
            [DebuggerNonUserCode]
            internal PropLogicParser()
            {
            }

            public override Core.Expressions.BoolExpr Invoke(string s)
            {
                return Cyvenia.Quartz.Compiler.ParsePropLogicExpr(s);
            }

            internal static readonly PropLogicParser Instance = new PropLogicParser();
        }

        [Serializable]
        internal sealed class PropLogicParserB : FSharpFunc<string, Core.Expressions.BoolExpr>
        {
            [DebuggerNonUserCode]
            internal PropLogicParserB()
            {
            }

            public override Core.Expressions.BoolExpr Invoke(string s)
            {
                return Cyvenia.Quartz.Compiler.ParsePropLogicExpr(s);
            }

            internal static readonly PropLogicParserB Instance = new PropLogicParserB();
        }

        /// <summary>
        /// Builds the minterm variable _mi for index i; CheckCtlFormula maps it over 0..2^n - 1,
        /// and index 0 gives "_m0".
        /// </summary>
        [Serializable]
        internal sealed class MintermVarFactory : FSharpFunc<int, Core.Expressions.BoolExpr>
        {
            [DebuggerNonUserCode]
            internal MintermVarFactory()
            {
            }

            public override Core.Expressions.BoolExpr Invoke(int i)
            {
                string arg = "_m" + i.ToString(CultureInfo.InvariantCulture);
                return BoolExpr.NewBoolVar(Names.QName.NewBasicName(Names.InsertName(arg)));
            }

            internal static readonly MintermVarFactory Instance = new MintermVarFactory();
        }

        /// <summary>
        /// Wraps a formula in next. CheckCtlFormula maps it over the atoms to get the next-state
        /// variables, and NextWrapperB behaves the same way.
        /// </summary>
        [Serializable]
        internal sealed class NextWrapper : FSharpFunc<Core.Expressions.BoolExpr, Core.Expressions.BoolExpr>
        {
            [DebuggerNonUserCode]
            internal NextWrapper()
            {
            }

            public override Core.Expressions.BoolExpr Invoke(Core.Expressions.BoolExpr Item)
            {
                return BoolExpr.NewBoolNext(Item);
            }

            internal static readonly NextWrapper Instance = new NextWrapper();
        }

        [Serializable]
        internal sealed class NextWrapperB : FSharpFunc<Core.Expressions.BoolExpr, Core.Expressions.BoolExpr>
        {
            [DebuggerNonUserCode]
            internal NextWrapperB()
            {
            }

            public override Core.Expressions.BoolExpr Invoke(Core.Expressions.BoolExpr Item)
            {
                return BoolExpr.NewBoolNext(Item);
            }

            internal static readonly NextWrapperB Instance = new NextWrapperB();
        }

        /// <summary>
        /// Closure form of Names.InsertName.
        /// </summary>
        [Serializable]
        internal sealed class VarIdInserter : FSharpFunc<string, int>
        {
            [DebuggerNonUserCode]
            internal VarIdInserter()
            {
            }

            public override int Invoke(string s)
            {
                return Names.InsertName(s);
            }

            internal static readonly VarIdInserter Instance = new VarIdInserter();
        }

        [Serializable]
        internal sealed partial class StateMapFormatter : FSharpFunc<int, string>
        {
            public FSharpList<FSharpMap<Core.Expressions.BoolExpr, bool>> states;

            [DebuggerNonUserCode]
            internal StateMapFormatter(FSharpList<FSharpMap<Core.Expressions.BoolExpr, bool>> states)
            {
                this.states = states;
            }
        }

        /// <summary>
        /// Writer action that renders a semi automaton as Graphviz through AutoSemi2Dot, naming
        /// states with stateStr.
        /// </summary>
        [Serializable]
        internal sealed class AutomatonDotWriter : FSharpFunc<StreamWriter, Unit>
        {
            public Cyvenia.Analysis.Automata.AutomatonSemi<int> autoSemi;

            public FSharpFunc<int, string> stateStr;

            [DebuggerNonUserCode]
            internal AutomatonDotWriter(Cyvenia.Analysis.Automata.AutomatonSemi<int> autoSemi, FSharpFunc<int, string> stateStr)
            {
                this.autoSemi = autoSemi;
                this.stateStr = stateStr;
            }

            public override Unit Invoke(StreamWriter arg00)
            {
                Cyvenia.Analysis.Automata.AutoSemi2Dot(arg00, stateStr, autoSemi);
                return null;
            }
        }

        /// <summary>
        /// Text of a value with "s" in front, using invariant-culture formatting when the value is
        /// IFormattable. 7 gives "s7" and null gives "s".
        /// </summary>
        [Serializable]
        internal sealed class ToStringPrefixed<a> : FSharpFunc<a, string>
        {
            [DebuggerNonUserCode]
            internal ToStringPrefixed()
            {
            }

            public override string Invoke(a i)
            {
                string text = "s";
                object obj = i;
                string item = ((obj is IFormattable) ? ((IFormattable)obj).ToString(null, CultureInfo.InvariantCulture) : obj?.ToString()) ?? "";
                return text + item;
            }

            internal static readonly ToStringPrefixed<a> Instance = new ToStringPrefixed<a>();
        }

        /// <summary>
        /// Disjunction combiner that gives the existential step of EliminateQuantifiers.
        /// DisjunctionCombinerB, C and D behave the same way.
        /// </summary>
        [Serializable]
        internal sealed class DisjunctionCombiner : FSharpFunc<Tuple<Core.Expressions.BoolExpr, Core.Expressions.BoolExpr>, Core.Expressions.BoolExpr>
        {
            [DebuggerNonUserCode]
            internal DisjunctionCombiner()
            {
            }

            public override Core.Expressions.BoolExpr Invoke(Tuple<Core.Expressions.BoolExpr, Core.Expressions.BoolExpr> tupledArg)
            {
                Core.Expressions.BoolExpr item = tupledArg.Item1;
                Core.Expressions.BoolExpr item2 = tupledArg.Item2;
                return Expressions.MkBoolDisj(item, item2);
            }

            internal static readonly DisjunctionCombiner Instance = new DisjunctionCombiner();
        }

        [Serializable]
        internal sealed class DisjunctionCombinerB : FSharpFunc<Tuple<Core.Expressions.BoolExpr, Core.Expressions.BoolExpr>, Core.Expressions.BoolExpr>
        {
            [DebuggerNonUserCode]
            internal DisjunctionCombinerB()
            {
            }

            public override Core.Expressions.BoolExpr Invoke(Tuple<Core.Expressions.BoolExpr, Core.Expressions.BoolExpr> tupledArg)
            {
                Core.Expressions.BoolExpr item = tupledArg.Item1;
                Core.Expressions.BoolExpr item2 = tupledArg.Item2;
                return Expressions.MkBoolDisj(item, item2);
            }

            internal static readonly DisjunctionCombinerB Instance = new DisjunctionCombinerB();
        }

        /// <summary>
        /// Conjunction combiner that gives the universal step of EliminateQuantifiers.
        /// ConjunctionCombinerB, C and D behave the same way.
        /// </summary>
        [Serializable]
        internal sealed class ConjunctionCombiner : FSharpFunc<Tuple<Core.Expressions.BoolExpr, Core.Expressions.BoolExpr>, Core.Expressions.BoolExpr>
        {
            [DebuggerNonUserCode]
            internal ConjunctionCombiner()
            {
            }

            public override Core.Expressions.BoolExpr Invoke(Tuple<Core.Expressions.BoolExpr, Core.Expressions.BoolExpr> tupledArg)
            {
                Core.Expressions.BoolExpr item = tupledArg.Item1;
                Core.Expressions.BoolExpr item2 = tupledArg.Item2;
                return Expressions.MkBoolConj(item, item2);
            }

            internal static readonly ConjunctionCombiner Instance = new ConjunctionCombiner();
        }

        [Serializable]
        internal sealed class ConjunctionCombinerB : FSharpFunc<Tuple<Core.Expressions.BoolExpr, Core.Expressions.BoolExpr>, Core.Expressions.BoolExpr>
        {
            [DebuggerNonUserCode]
            internal ConjunctionCombinerB()
            {
            }

            public override Core.Expressions.BoolExpr Invoke(Tuple<Core.Expressions.BoolExpr, Core.Expressions.BoolExpr> tupledArg)
            {
                Core.Expressions.BoolExpr item = tupledArg.Item1;
                Core.Expressions.BoolExpr item2 = tupledArg.Item2;
                return Expressions.MkBoolConj(item, item2);
            }

            internal static readonly ConjunctionCombinerB Instance = new ConjunctionCombinerB();
        }

        [Serializable]
        internal sealed class DisjunctionCombinerC : FSharpFunc<Tuple<Core.Expressions.BoolExpr, Core.Expressions.BoolExpr>, Core.Expressions.BoolExpr>
        {
            [DebuggerNonUserCode]
            internal DisjunctionCombinerC()
            {
            }

            public override Core.Expressions.BoolExpr Invoke(Tuple<Core.Expressions.BoolExpr, Core.Expressions.BoolExpr> tupledArg)
            {
                Core.Expressions.BoolExpr item = tupledArg.Item1;
                Core.Expressions.BoolExpr item2 = tupledArg.Item2;
                return Expressions.MkBoolDisj(item, item2);
            }

            internal static readonly DisjunctionCombinerC Instance = new DisjunctionCombinerC();
        }

        [Serializable]
        internal sealed class DisjunctionCombinerD : FSharpFunc<Tuple<Core.Expressions.BoolExpr, Core.Expressions.BoolExpr>, Core.Expressions.BoolExpr>
        {
            [DebuggerNonUserCode]
            internal DisjunctionCombinerD()
            {
            }

            public override Core.Expressions.BoolExpr Invoke(Tuple<Core.Expressions.BoolExpr, Core.Expressions.BoolExpr> tupledArg)
            {
                Core.Expressions.BoolExpr item = tupledArg.Item1;
                Core.Expressions.BoolExpr item2 = tupledArg.Item2;
                return Expressions.MkBoolDisj(item, item2);
            }

            internal static readonly DisjunctionCombinerD Instance = new DisjunctionCombinerD();
        }

        [Serializable]
        internal sealed class ConjunctionCombinerC : FSharpFunc<Tuple<Core.Expressions.BoolExpr, Core.Expressions.BoolExpr>, Core.Expressions.BoolExpr>
        {
            [DebuggerNonUserCode]
            internal ConjunctionCombinerC()
            {
            }

            public override Core.Expressions.BoolExpr Invoke(Tuple<Core.Expressions.BoolExpr, Core.Expressions.BoolExpr> tupledArg)
            {
                Core.Expressions.BoolExpr item = tupledArg.Item1;
                Core.Expressions.BoolExpr item2 = tupledArg.Item2;
                return Expressions.MkBoolConj(item, item2);
            }

            internal static readonly ConjunctionCombinerC Instance = new ConjunctionCombinerC();
        }

        [Serializable]
        internal sealed class ConjunctionCombinerD : FSharpFunc<Tuple<Core.Expressions.BoolExpr, Core.Expressions.BoolExpr>, Core.Expressions.BoolExpr>
        {
            [DebuggerNonUserCode]
            internal ConjunctionCombinerD()
            {
            }

            public override Core.Expressions.BoolExpr Invoke(Tuple<Core.Expressions.BoolExpr, Core.Expressions.BoolExpr> tupledArg)
            {
                Core.Expressions.BoolExpr item = tupledArg.Item1;
                Core.Expressions.BoolExpr item2 = tupledArg.Item2;
                return Expressions.MkBoolConj(item, item2);
            }

            internal static readonly ConjunctionCombinerD Instance = new ConjunctionCombinerD();
        }

        [Serializable]
        internal sealed partial class LiteralToString : FSharpFunc<Core.Expressions.BoolExpr, string>
        {
            [DebuggerNonUserCode]
            internal LiteralToString()
            {
            }

            internal static readonly LiteralToString Instance = new LiteralToString();
        }

        /// <summary>
        /// Turns one DNF cube into text, with its literal strings joined by " ∧ ". The set of
        /// strings sorts the literals and merges equal texts.
        /// </summary>
        [Serializable]
        internal sealed class CubeToString : FSharpFunc<FSharpSet<Core.Expressions.BoolExpr>, string>
        {
            public FSharpFunc<Core.Expressions.BoolExpr, string> lit2Str;

            [DebuggerNonUserCode]
            internal CubeToString(FSharpFunc<Core.Expressions.BoolExpr, string> lit2Str)
            {
                this.lit2Str = lit2Str;
            }

            public override string Invoke(FSharpSet<Core.Expressions.BoolExpr> mt)
            {
                return string.Join(" ∧ ", SetModule.Map(lit2Str, mt));
            }
        }
    }
}
