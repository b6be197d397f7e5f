/*
 * Searches backwards through a chain of assertions ψ[i] for a path from the initial states into a
 * given cube of states, and writes each step as nested HTML list items. Each level picks one
 * predecessor cube inside ψ[i], using a minimal model of a BDD conjunction with the transition
 * relation, and then recursively asks whether that cube is reachable from ψ[i-1], down to the
 * initial states at index -1. A predecessor that cannot be reached is removed from ψ[1..i]. The
 * assertion array, the decided, proved and counterexample cells and the indent string are shared
 * by reference across all recursive calls.
 */
using System;
using System.IO;
using System.Linq;
using Cyvenia.Analysis;
using static Cyvenia.Core.Expressions;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Cyvenia.TeachingTools
{
    public static partial class ModelCheckingInduction
    {
        /// <summary>
        /// Returns null when no state of c can be reached this way, otherwise Some trace of cubes.
        /// For example, a call with i = 1 recurses to 0 and then to -1; a hit at the initial states
        /// returns one cube, and each level on the way back appends its target cube, giving three
        /// cubes.
        /// </summary>
        internal static FSharpOption<FSharpList<FSharpList<BoolExpr>>> FindReachableCounterexample(
            TextWriter ostr,
            KripkeStructureBDD kripke,
            FSharpMap<int, int> now2nxtMap,
            FSharpRef<int[]> asrtL,
            FSharpRef<bool> decided,
            FSharpRef<bool> proved,
            FSharpRef<FSharpOption<FSharpList<FSharpList<BoolExpr>>>> counterexample,
            FSharpRef<string> reachIndent,
            int i,
            FSharpList<BoolExpr> c)
        {
            int cubeBdd = BDD.MkListConj(ListModule.Map(BoolExprBddIndexFunc.Instance, c));
            string cubeStr = cube2Str(c);
            string stateSetStr = bdd2StateSetStr(kripke.StateIndexMaps, cubeBdd);
            ostr.Write("{0}<ul>\n", reachIndent.contents);
            ostr.Write("{0}<li>checking reachability of {1} = {2} from ψ[{3}]</li>\n", reachIndent.contents, cubeStr, stateSetStr, i);
            // Index -1 stands below ψ[0], so only the initial states are tested here, with no
            // transition step.
            if (i < 0)
            {
                int initCube = BDD.Apply(BDD.BinBoolOps.CONJ, kripke.InitPhiId, cubeBdd);
                // A conjunction of 0 is taken as empty, meaning no initial state lies in the cube.
                if (initCube == 0)
                {
                    ostr.Write("{0}<li>initial states in {1}? no</li>\n", reachIndent.contents, cubeStr);
                    ostr.Write("{0}</ul>\n", reachIndent.contents);
                    return null;
                }
                FSharpList<BoolExpr> initModel = getMinimalModel(initCube).Item1;
                ostr.Write("{0}<li>initial states in {1}? yes: {2}</li>\n", reachIndent.contents, cubeStr, cube2Str(initModel));
                ostr.Write("{0}</ul>\n", reachIndent.contents);
                return FSharpOption<FSharpList<FSharpList<BoolExpr>>>.Some(FSharpList<FSharpList<BoolExpr>>.Cons(getMinimalModel(initCube).Item1, FSharpList<FSharpList<BoolExpr>>.Empty));
            }
            bool searching = true;
            FSharpOption<FSharpList<FSharpList<BoolExpr>>> result = null;
            while (searching)
            {
                // Predecessors are states of ψ[i] outside the cube whose successor, given by the
                // relabelled next-state copy of the cube, lies inside it.
                int notCube = BDD.Negate(cubeBdd);
                int nextCube = BDD.Relabel(now2nxtMap, cubeBdd);
                int predecessors = BDD.MkListConj(FSharpList<int>.Cons(asrtL.contents[i], FSharpList<int>.Cons(notCube, FSharpList<int>.Cons(kripke.TransPhiId, FSharpList<int>.Cons(nextCube, FSharpList<int>.Empty)))));
                if (predecessors == 0)
                {
                    ostr.Write("{0}<li>no state of {1} can be reached from ψ[{2}]</li>\n", reachIndent.contents, cubeStr, i);
                    searching = false;
                    result = null;
                    continue;
                }
                // Item1 holds the current-state literals and Item2 the next-state literals of one
                // satisfying assignment.
                Tuple<FSharpList<BoolExpr>, FSharpList<BoolExpr>> model = getMinimalModel(predecessors);
                FSharpList<BoolExpr> targetCube = model.Item2;
                FSharpList<BoolExpr> predCube = model.Item1;
                string predStr = cube2Str(predCube);
                string targetStr = cube2Str(targetCube);
                ostr.Write("{0}<li>cube {1} in ψ[{2}] can reach cube {3} in {4}</li>\n", reachIndent.contents, predStr, i, targetStr, cubeStr);
                // The indent is shared through the reference, so it is deepened only for the
                // recursive call and restored afterwards.
                string savedIndent = reachIndent.contents;
                reachIndent.contents = "  " + reachIndent.contents;
                var trace = FindReachableCounterexample(ostr, kripke, now2nxtMap, asrtL, decided, proved, counterexample, reachIndent, i - 1, predCube);
                reachIndent.contents = savedIndent;
                if (trace == null)
                {
                    ostr.Write("{0}<li>cube {1} in ψ[{2}] cannot be reached ", reachIndent.contents, predStr, i);
                    ostr.Write("from initial states and is removed from ψ[{0}]</li>\n", i);
                    // The unreachable cube is removed from every ψ[j] with 1 ≤ j ≤ i, and ψ[0] is
                    // left as it is. The next pass of the outer loop recomputes the predecessors
                    // from the pruned ψ[i].
                    int predBdd = BDD.MkListConj(ListModule.Map(BoolExprBddIndexFunc.Instance, predCube));
                    int j = 1;
                    int last = i;
                    if (last >= j)
                    {
                        while (true)
                        {
                            asrtL.contents[j] = BDD.Apply(BDD.BinBoolOps.CONJ, asrtL.contents[j], BDD.Negate(predBdd));
                            // If the pruned ψ[j] implies ψ[j-1], the chain has reached a fixpoint
                            // and the proof cells are set, while the loop over j still runs up to
                            // i.
                            if (BDD.CheckImplies(asrtL.contents[j], asrtL.contents[j - 1]))
                            {
                                ostr.Write("{0}<li>Assertion ψ[{1}] contains all ", reachIndent.contents, j - 1);
                                ostr.Write("reachable states (since we added its ");
                                ostr.Write("successors to define ψ[{0}] and after ", j);
                                ostr.Write("removing unreachable states got again ");
                                ostr.Write("ψ[{0}], it follows that ψ[{1}] contains ", j - 1, j - 1);
                                ostr.Write("all successors of its reachable states).");
                                ostr.Write("Since ψ[{0}] implies Φ, we have a proof!</li>\n", j - 1);
                                decided.contents = true;
                                proved.contents = true;
                                counterexample.contents = null;
                            }
                            if (j == last)
                            {
                                break;
                            }
                            j++;
                        }
                    }
                }
                else
                {
                    ostr.Write("{0}<li>cube {1} in ψ[{2}] can be reached ", reachIndent.contents, predStr, i);
                    ostr.Write("from initial states and can reach cube {0} of {1}</li>\n", targetStr, cubeStr);
                    searching = false;
                    // The predecessor's trace ends in predCube, so appending this level's target
                    // cube extends the path by one transition into c.
                    result = FSharpOption<FSharpList<FSharpList<BoolExpr>>>.Some(Operators.op_Append(trace.Value, FSharpList<FSharpList<BoolExpr>>.Cons(targetCube, FSharpList<FSharpList<BoolExpr>>.Empty)));
                }
            }
            // Closes the list opened at the top; the i < 0 branch closes its own list before
            // returning.
            ostr.Write("{0}</ul>\n", reachIndent.contents);
            return result;
        }
    }
}
