/*
 * Decides whether a Kripke structure held as BDDs satisfies its safety property Φ by property
 * directed reachability, writing an HTML trace of each step to a TextWriter. It keeps an array of
 * assertions ψ[0..n] as BDD ids, starting from the initial states. For each final assertion it
 * looks for a state whose successor violates Φ (a CTI). The CTI's cube is then either removed or
 * traced back to a reachable counterexample. The run ends with a proof when two neighbouring
 * assertions coincide, or with a counterexample path. The assertions, the clause list and the
 * verdict cells are F# ref cells shared with the helper methods, which may change them.
 */
using System;
using System.IO;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Cyvenia.TeachingTools
{
    public static partial class ModelCheckingInduction
    {
        public static Tuple<bool, FSharpOption<FSharpList<FSharpList<Cyvenia.Core.Expressions.BoolExpr>>>> PropertyDirectedReachability(TextWriter ostr, KripkeStructureBDD kripke)
        {
            // Pairs each current-state variable with its next-state variable and builds a map from
            // them. Relabel uses this map to turn Φ's negation into bad states over the variables
            // that the transition relation's successor side uses.
            var varPairs = ListModule.Zip(kripke.NowVarExprs, kripke.NxtVarExprs);
            var mapping = BoolExprPairIndexFunc.Instance;
            var dictionary = MapModule.OfList(ListModule.Map(mapping, varPairs));
            // When InitialChecks returns Some, its verdict and list are taken as the final result
            // and the main loop never runs.
            var response = InitialChecks(ostr, dictionary, kripke);
            var badStates = Cyvenia.Analysis.BDD.Relabel(dictionary, Cyvenia.Analysis.BDD.Negate(kripke.SafePhiId));
            FSharpRef<FSharpList<FSharpSet<Cyvenia.Core.Expressions.BoolExpr>>> clauses = new FSharpRef<FSharpList<FSharpSet<Cyvenia.Core.Expressions.BoolExpr>>>(FSharpList<FSharpSet<Cyvenia.Core.Expressions.BoolExpr>>.Empty);
            // The assertion list starts as ψ[0] = Init and ψ[1] = the clauses propagated from Init
            // towards Φ. From here on, each outer pass begins with the array length equal to level
            // + 1.
            FSharpRef<int[]> assertions = new FSharpRef<int[]>(new int[] { kripke.InitPhiId, PropagateClauses(kripke, dictionary, clauses, kripke.InitPhiId, kripke.SafePhiId) });
            int level = 1;
            bool ctisDone = true;
            // The helpers receive finished, holds and lastResln by reference and may set them.
            // That is why the loop conditions test finished.Value again and do not rely on a local
            // flag.
            FSharpRef<bool> finished = new FSharpRef<bool>(response != null);
            FSharpRef<bool> holds = new FSharpRef<bool>(false);
            FSharpRef<FSharpOption<FSharpList<FSharpList<Cyvenia.Core.Expressions.BoolExpr>>>> lastResln = new FSharpRef<FSharpOption<FSharpList<FSharpList<Cyvenia.Core.Expressions.BoolExpr>>>>(null);

            if (finished.Value)
            {
                Tuple<bool, FSharpList<FSharpList<Cyvenia.Core.Expressions.BoolExpr>>> value = response.Value;
                FSharpList<FSharpList<Cyvenia.Core.Expressions.BoolExpr>> item = value.Item2;
                bool verdict = value.Item1;
                holds.Value = verdict;
                lastResln.Value = FSharpOption<FSharpList<FSharpList<Cyvenia.Core.Expressions.BoolExpr>>>.Some(item);
            }

            // Held in a ref cell because FindReachableCounterexample reads and changes it while recursing; it
            // is reset to empty before each top-level search.
            FSharpRef<string> indent = new FSharpRef<string>("  ");

            if (!finished.Value)
            {
                ostr.Write("<h2>Property Directed Reachability</h2>\n");
            }

            // Outer loop: report the current assertions and clauses, run the CTI search on the
            // last assertion, then add one more assertion if no verdict has been reached.
            while (!finished.Value)
            {
                PrintAssertions(ostr, kripke, assertions, null);
                // Tests whether the shared clause list, as last left by PropagateClauses, is
                // empty.
                if (clauses.Value.Equals(FSharpList<FSharpSet<Cyvenia.Core.Expressions.BoolExpr>>.Empty, LanguagePrimitives.GenericEqualityComparer))
                {
                    ostr.Write($"The final assertion ψ[{checked(assertions.Value.Length - 1)}] is equivalent to Φ, ");
                    ostr.Write("since no clauses could be propagated.\n");
                }
                else
                {
                    ostr.Write($"The final assertion ψ[{checked(assertions.Value.Length - 1)}] was obtained by ");
                    ostr.Write("adding the following clauses to Φ:\n");
                    ostr.Write("<ul>\n");
                    foreach (var clause in clauses.Value)
                    {
                        ostr.Write($"<li>{clause2Str(SetModule.ToList(clause))}</li>\n");
                    }
                    ostr.Write("</ul>\n");
                }
                // On the first pass level goes from 1 to 2 while last stays 1, so during the CTI
                // loop last always equals level - 1.
                level = checked(level + 1);
                ctisDone = false;
                // Inner loop: ψ[last] is repeatedly strengthened by blocking cubes until none of
                // its states has a successor in the bad states, or a verdict is set.
                while (!finished.Value && !ctisDone)
                {
                    int last = checked(assertions.Value.Length - 1);
                    ostr.Write($"<h4>Investigating CTIs of ψ[{last}]</h4>\n");
                    // States in ψ[last] with a transition into a Φ-violating state. A result of 0
                    // is treated as the empty set.
                    int ctiBdd = Cyvenia.Analysis.BDD.Apply(Cyvenia.Analysis.BDD.BinBoolOps.CONJ, Cyvenia.Analysis.BDD.Apply(Cyvenia.Analysis.BDD.BinBoolOps.CONJ, assertions.Value[last], kripke.TransPhiId), badStates);

                    if (ctiBdd == 0)
                    {
                        // All successors of ψ[n-1] satisfy Φ
                        ostr.Write($"All successors of ψ[{last}] satisfy the safety property Φ, ");
                        ostr.Write($"thus, there are no counterexamples of length {checked(last + 2)}.\n");
                        ctisDone = true;
                    }
                    else
                    {
                        // Find a counter-example for ψ[n-1]
                        var minModel = getMinimalModel(ctiBdd);
                        // Item1 of the minimal model is the cube inside ψ[last] (named post here).
                        // Item2 is its bad successor (named pre). The message below uses them in
                        // that order.
                        var pre = minModel.Item2;
                        var post = minModel.Item1;
                        ostr.Write($"Cube {cube2Str(post)} ∈ ψ[{last}] has successor cube {cube2Str(pre)} ");
                        ostr.Write("that violates the safety property Φ. Checking its reachability:\n");
                        // Clears the shared indent so that each top-level reachability search
                        // starts its nested output at the left margin.
                        indent.Value = "";
                        // The search starts one level lower, at ψ[last-1], and asks whether post
                        // can be reached. A null result means post was found unreachable.
                        FSharpOption<FSharpList<FSharpList<Cyvenia.Core.Expressions.BoolExpr>>> fSharpOption = FindReachableCounterexample(ostr, kripke, dictionary, assertions, finished, holds, lastResln, indent, checked(last - 1), post);
                        if (fSharpOption == null)
                        {
                            // Remove cube "post" from the final assertion ψ[n-1]
                            int blockingClause = Cyvenia.Analysis.BDD.Negate(Cyvenia.Analysis.BDD.MkListConj(ListModule.Map<Cyvenia.Core.Expressions.BoolExpr, int>(BoolExprBddIndexFunc.Instance, post)));
                            assertions.Value[last] = Cyvenia.Analysis.BDD.Apply(Cyvenia.Analysis.BDD.BinBoolOps.CONJ, assertions.Value[last], blockingClause);
                            ostr.Write($"Removing unreachable cube {cube2Str(post)}");
                            ostr.Write($" from final assertion ψ[{last}]!\n");

                            PrintAssertions(ostr, kripke, assertions, null);
                            // If the strengthened ψ[last] implies ψ[last-1], then ψ[last-1] is
                            // closed under its reachable successors and so is an inductive
                            // invariant that implies Φ.
                            if (Cyvenia.Analysis.BDD.CheckImplies(assertions.Value[last], assertions.Value[checked(last - 1)]))
                            {
                                ostr.Write($"Assertion ψ[{checked(last - 1)}] contains all ");
                                ostr.Write("reachable states (since we added its ");
                                ostr.Write($"successors to define ψ[{last}] and after ");
                                ostr.Write("removing unreachable states got again ");
                                ostr.Write($"ψ[{checked(last - 1)}], it follows that ψ[{checked(last - 1)}] contains ");
                                ostr.Write("all successors of its reachable states).");
                                ostr.Write($"Since ψ[{checked(last - 1)}] implies Φ, we have a proof!\n");
                                ctisDone = true;
                                finished.Value = true;
                                holds.Value = true;
                                lastResln.Value = null;
                            }
                        }
                        else
                        {
                            ostr.Write("A counterexample has been found!\n");
                            ctisDone = true;
                            finished.Value = true;
                            holds.Value = false;
                            // The reported path is the trace to post with the bad successor pre
                            // appended, so the path ends in a state that violates Φ.
                            lastResln.Value = FSharpOption<FSharpList<FSharpList<Cyvenia.Core.Expressions.BoolExpr>>>.Some(Operators.op_Append(fSharpOption.Value, FSharpList<FSharpList<Cyvenia.Core.Expressions.BoolExpr>>.Cons(pre, FSharpList<FSharpList<Cyvenia.Core.Expressions.BoolExpr>>.Empty)));
                            PrintCounterexample(ostr, lastResln.Value.Value);
                        }
                    }
                }
                if (!finished.Value)
                {
                    ostr.Write("Since no assertion is already inductive, we have ");
                    ostr.Write("to increment the inductive assertion list.\n");
                    ostr.Write($"ψ[{level}] is defined by propagating clauses from ψ[{checked(level - 1)}] to Φ:\n");

                    // Builds ψ[level] from ψ[level-1] by propagating clauses. This also replaces
                    // the shared clause list, which the next outer pass prints.
                    int next = PropagateClauses(kripke, dictionary, clauses, assertions.Value[checked(level - 1)], kripke.SafePhiId);
                    // ArrayModule.Append makes a new array, so the ref cell is given the new array
                    // rather than the old one being changed in place. The length becomes level + 1
                    // again.
                    assertions.Value = ArrayModule.Append(assertions.Value, new int[] { next });
                    ctisDone = false;
                    // Compares BDD ids. If the new assertion has the same id as its predecessor,
                    // propagation added nothing and ψ[level-1] is taken as inductive.
                    if (next == assertions.Value[checked(level - 1)])
                    {
                        PrintAssertions(ostr, kripke, assertions, null);
                        ostr.Write($"Assertion ψ[{checked(level - 1)}] contains all reachable ");
                        ostr.Write("states (since we added a superset of its successors ");
                        ostr.Write($"to define ψ[{level}] which was included in ψ[{checked(level - 1)}]. ");
                        ostr.Write($"Since ψ[{checked(level - 1)}]=ψ[{level}] implies Φ, we have a proof!\n");

                        finished.Value = true;
                        holds.Value = true;
                        lastResln.Value = null;
                    }
                }
            }
            // The Item2 value is None after a proof. It is the counterexample path after a
            // refutation, or the list from InitialChecks when that decided the run.
            return new Tuple<bool, FSharpOption<FSharpList<FSharpList<Cyvenia.Core.Expressions.BoolExpr>>>>(holds.Value, lastResln.Value);
        }
    }
}
