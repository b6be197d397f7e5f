/*
 * Evaluates a tree of recorded BDD operations down to an integer node id, and logs each rewrite
 * step in a shared call table along the way. Arguments are evaluated first, bottom-up, and then
 * the operation name picks a case. Terminal inputs (ids 0 and 1) are answered at once. Some cases
 * rewrite the call into a smaller one and loop; the rest are passed to ExpandBddCall with the
 * evaluated arguments. Each rewrite adds an entry keyed by the original call, whose list runs from
 * the rewritten call to a BddArg holding the precomputed result vRes. Node ids are looked up in
 * BDD.MemoBdd for their variable index and children.
 */
#pragma warning disable 1591

using System;
using Cyvenia.Analysis;
using static Cyvenia.Core.Expressions;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Cyvenia.TeachingTools
{
    // Propositional logic with free Boolean variables
    public static partial class PropLogic
    {
        /// <summary>
        /// Returns the node id that an expression stands for. vComp holds the variable index that
        /// only Compose reads. callTable is updated in place through its ref cell: each Add yields
        /// a new immutable map, which is stored back into contents. In the cases that rewrite, the
        /// value returned is the vRes already carried inside the call, so those cases add table
        /// entries rather than build BDDs themselves.
        /// </summary>
        internal static int EvaluateBddCall(FSharpOption<int> vComp, FSharpRef<FSharpMap<BddCallExpr, FSharpList<BddCallExpr>>> callTable, BddCallExpr call)
        {
            // The loop stands in for tail recursion: a case that rewrites the call sets call to
            // the new expression and continues, so chains of rewrites do not deepen the stack.
            while (true)
            {
                // A node expression already carries its result in Item4. Its branches are visited
                // only so their steps reach the table, and a branch already present as a key is
                // skipped.
                if (call is BddCallExpr.BddCallNode node)
                {
                    int nodeRes = node.Item.Item4;
                    BddCallExpr highCall = node.Item.Item2;
                    BddCallExpr lowCall = node.Item.Item3;
                    bool highKnown = callTable.contents.ContainsKey(highCall);
                    bool lowKnown = callTable.contents.ContainsKey(lowCall);
                    if (!highKnown)
                    {
                        EvaluateBddCall(vComp, callTable, highCall);
                    }
                    if (!lowKnown)
                    {
                        EvaluateBddCall(vComp, callTable, lowCall);
                    }
                    return nodeRes;
                }

                // Anything that is neither a node nor an apply is taken as a BddArg, a plain node
                // id returned as is; any other case would fail the cast.
                if (!(call is BddCallExpr.BddCallApply apply))
                {
                    return ((BddCallExpr.BddArg)call).Item;
                }

                string vCallName = apply.Item1;
                BddCallExpr[] args = apply.Item2;
                int vRes = apply.Item3;
                // Arguments are evaluated before the switch, so nested calls are logged innermost
                // first and every case below sees plain node ids in vArgs.
                int[] vArgs = Array.ConvertAll(args, arg => EvaluateBddCall(vComp, callTable, arg));

                switch (vCallName)
                {
                    case "Compose":
                    {
                        // n is the index of the composed variable; GetValue throws if vComp is
                        // None, so Compose needs it set. vArgs[1] is the function being composed
                        // into, and vArgs[0] becomes the condition of the ITE below.
                        int n = OptionModule.GetValue(vComp);
                        if (vArgs[1] <= 1) return vArgs[1]; // terminal
                        var vNode = BDD.MemoBdd[vArgs[1]];
                        int m = vNode.varIndex;
                        // When n is above the top variable m, vArgs[1] is returned unchanged; when
                        // n is below m, the call is expanded.
                        if (n > m) return vArgs[1]; // terminal
                        if (n == m)
                        {
                            // At the composed variable, the call becomes ITE(vArgs[0], high child,
                            // low child), and the loop evaluates that ITE next.
                            BddCallExpr result = BddCallExpr.NewBddCallApply("ITE", Array.ConvertAll(new[] { vArgs[0], vNode.highChild, vNode.lowChild }, BddCallExpr.NewBddArg), vRes);
                            // The entry maps the original call to its rewrite followed by
                            // BddArg(vRes), the result known in advance. Add on an F# map replaces
                            // any earlier entry for the same key.
                            callTable.contents = callTable.contents.Add(call, ListModule.OfArray(new[] { result, BddCallExpr.NewBddArg(vRes) }));
                            call = result;
                            continue;
                        }
                        return ExpandBddCall(vComp, callTable, call, vCallName, vArgs, vRes);
                    }

                    case "Constrain":
                    {
                        // vArgs[0] is f and vArgs[1] is g. A false f gives 0, while a true f or a
                        // terminal g leaves g as the answer.
                        if (vArgs[0] == 0)
                            return 0; // terminal
                        if (vArgs[0] == 1 || vArgs[1] <= 1)
                            return vArgs[1]; // terminal
                        var vNode = BDD.MemoBdd[vArgs[0]];
                        var vNode2 = BDD.MemoBdd[vArgs[1]];
                        // Both operands are cofactored on the higher of their two top variables,
                        // and an operand whose top is not n takes itself as both cofactors.
                        // Example: f has top 6 with high child 3 and low child 0, and g has top 4.
                        // Then n is 6, gHigh and gLow are both g, and since fLow is 0 the call
                        // becomes Constrain(3, g).
                        int n = Math.Max(vNode.varIndex, vNode2.varIndex);
                        int fHigh, fLow;
                        if (vNode.varIndex == n)
                        {
                            fHigh = vNode.highChild;
                            fLow = vNode.lowChild;
                        }
                        else
                        {
                            fHigh = vArgs[0];
                            fLow = vArgs[0];
                        }
                        int gHigh, gLow;
                        if (vNode2.varIndex == n)
                        {
                            gHigh = vNode2.highChild;
                            gLow = vNode2.lowChild;
                        }
                        else
                        {
                            gHigh = vArgs[1];
                            gLow = vArgs[1];
                        }
                        // If one cofactor of f is 0, the call reduces to Constrain on the other
                        // pair of cofactors and is logged like the Compose rewrite. When neither
                        // cofactor is 0, the call is expanded.
                        if (fLow == 0)
                        {
                            BddCallExpr result = BddCallExpr.NewBddCallApply(vCallName, Array.ConvertAll(new[] { fHigh, gHigh }, BddCallExpr.NewBddArg), vRes);
                            callTable.contents = callTable.contents.Add(call, ListModule.OfArray(new[] { result, BddCallExpr.NewBddArg(vRes) }));
                            call = result;
                            continue;
                        }
                        if (fHigh == 0)
                        {
                            BddCallExpr result = BddCallExpr.NewBddCallApply(vCallName, Array.ConvertAll(new[] { fLow, gLow }, BddCallExpr.NewBddArg), vRes);
                            callTable.contents = callTable.contents.Add(call, ListModule.OfArray(new[] { result, BddCallExpr.NewBddArg(vRes) }));
                            call = result;
                            continue;
                        }
                        return ExpandBddCall(vComp, callTable, call, vCallName, vArgs, vRes);
                    }

                    case "Restrict":
                    {
                        // Same terminal rules, cofactoring and zero-cofactor reductions as
                        // Constrain; the cases differ only after these checks.
                        if (vArgs[0] == 0)
                            return 0; // terminal
                        if (vArgs[0] == 1 || vArgs[1] <= 1)
                            return vArgs[1]; // terminal
                        var vNode = BDD.MemoBdd[vArgs[0]];
                        var vNode2 = BDD.MemoBdd[vArgs[1]];
                        int n = Math.Max(vNode.varIndex, vNode2.varIndex);
                        int fHigh, fLow;
                        if (vNode.varIndex == n)
                        {
                            fHigh = vNode.highChild;
                            fLow = vNode.lowChild;
                        }
                        else
                        {
                            fHigh = vArgs[0];
                            fLow = vArgs[0];
                        }
                        int gHigh, gLow;
                        if (vNode2.varIndex == n)
                        {
                            gHigh = vNode2.highChild;
                            gLow = vNode2.lowChild;
                        }
                        else
                        {
                            gHigh = vArgs[1];
                            gLow = vArgs[1];
                        }
                        if (fLow == 0)
                        {
                            BddCallExpr result = BddCallExpr.NewBddCallApply(vCallName, Array.ConvertAll(new[] { fHigh, gHigh }, BddCallExpr.NewBddArg), vRes);
                            callTable.contents = callTable.contents.Add(call, ListModule.OfArray(new[] { result, BddCallExpr.NewBddArg(vRes) }));
                            call = result;
                            continue;
                        }
                        if (fHigh == 0)
                        {
                            BddCallExpr result = BddCallExpr.NewBddCallApply(vCallName, Array.ConvertAll(new[] { fLow, gLow }, BddCallExpr.NewBddArg), vRes);
                            callTable.contents = callTable.contents.Add(call, ListModule.OfArray(new[] { result, BddCallExpr.NewBddArg(vRes) }));
                            call = result;
                            continue;
                        }
                        // When g's top variable is n, the call is expanded, so the code below runs
                        // only when n belongs to f alone.
                        if (n == vNode2.varIndex)
                        {
                            return ExpandBddCall(vComp, callTable, call, vCallName, vArgs, vRes);
                        }

                        // Here f is replaced by fLow OR fHigh, computed as e. The entry lists
                        // Restrict over the OR call, then Restrict over e, then the result. The OR
                        // call is evaluated for its own steps before the loop continues with
                        // Restrict(e, g).
                        int e = BDD.Apply(BDD.BinBoolOps.DISJ, fLow, fHigh);
                        BddCallExpr orCall = BddCallExpr.NewBddCallApply("OR", new[] { BddCallExpr.NewBddArg(fLow), BddCallExpr.NewBddArg(fHigh) }, e);
                        BddCallExpr restrictCall = BddCallExpr.NewBddCallApply("Restrict", new[] { orCall, BddCallExpr.NewBddArg(vArgs[1]) }, vRes);
                        BddCallExpr restrictArg = BddCallExpr.NewBddCallApply("Restrict", new[] { BddCallExpr.NewBddArg(e), BddCallExpr.NewBddArg(vArgs[1]) }, vRes);
                        callTable.contents = callTable.contents.Add(call, ListModule.OfArray(new[] { restrictCall, restrictArg, BddCallExpr.NewBddArg(vRes) }));
                        EvaluateBddCall(vComp, callTable, orCall);
                        call = restrictArg;
                        continue;
                    }

                    case "Exists":
                    {
                        // vArgs[0] is the variable set and vArgs[1] the function. A terminal on
                        // either side returns the function as is.
                        if (vArgs[0] <= 1 || vArgs[1] <= 1) return vArgs[1]; // terminal
                        var vNode = BDD.MemoBdd[vArgs[0]];
                        var vNode2 = BDD.MemoBdd[vArgs[1]];
                        // A set variable above the function's top variable is dropped, and the
                        // call continues with Exists over the set's high child and the same
                        // function.
                        if (vNode.varIndex > vNode2.varIndex)
                        {
                            BddCallExpr result = BddCallExpr.NewBddCallApply(vCallName, Array.ConvertAll(new[] { vNode.highChild, vArgs[1] }, BddCallExpr.NewBddArg), vRes);
                            callTable.contents = callTable.contents.Add(call, ListModule.OfArray(new[] { result, BddCallExpr.NewBddArg(vRes) }));
                            call = result;
                            continue;
                        }
                        // When both tops match, the variable is eliminated by OR-ing the two
                        // cofactors. Each cofactor keeps quantifying the rest of the set, which is
                        // vNode.highChild.
                        if (vNode.varIndex == vNode2.varIndex)
                        {
                            BddCallExpr[] lowArgs = Array.ConvertAll(new[] { vNode.highChild, vNode2.lowChild }, BddCallExpr.NewBddArg);
                            int lowValue = BDD.Exists(vNode.highChild, vNode2.lowChild);
                            BddCallExpr lowCall = BddCallExpr.NewBddCallApply("Exists", lowArgs, lowValue);
                            BddCallExpr[] highArgs = Array.ConvertAll(new[] { vNode.highChild, vNode2.highChild }, BddCallExpr.NewBddArg);
                            int highValue = BDD.Exists(vNode.highChild, vNode2.highChild);
                            BddCallExpr highCall = BddCallExpr.NewBddCallApply("Exists", highArgs, highValue);
                            BddCallExpr combinedCall = BddCallExpr.NewBddCallApply("OR", new[] { highCall, lowCall }, vRes);
                            BddCallExpr combinedArg = BddCallExpr.NewBddCallApply("OR", new[] { BddCallExpr.NewBddArg(highValue), BddCallExpr.NewBddArg(lowValue) }, vRes);
                            callTable.contents = callTable.contents.Add(call, ListModule.OfArray(new[] { combinedCall, combinedArg, BddCallExpr.NewBddArg(vRes) }));
                            // The low branch is evaluated before the high one, so its entries land
                            // in the table first. The loop then finishes with the OR over the two
                            // precomputed values.
                            EvaluateBddCall(vComp, callTable, lowCall);
                            EvaluateBddCall(vComp, callTable, highCall);
                            call = combinedArg;
                            continue;
                        }
                        {
                            // The function's top variable is below no set variable here, so it is
                            // kept. A node over that variable is built with Exists of the whole
                            // set on each child, both branches are evaluated for their steps, and
                            // vRes is returned directly instead of looping.
                            BddCallExpr[] lowArgs = Array.ConvertAll(new[] { vArgs[0], vNode2.lowChild }, BddCallExpr.NewBddArg);
                            int lowValue = BDD.Exists(vArgs[0], vNode2.lowChild);
                            BddCallExpr lowCall = BddCallExpr.NewBddCallApply("Exists", lowArgs, lowValue);
                            BddCallExpr[] highArgs = Array.ConvertAll(new[] { vArgs[0], vNode2.highChild }, BddCallExpr.NewBddArg);
                            int highValue = BDD.Exists(vArgs[0], vNode2.highChild);
                            BddCallExpr highCall = BddCallExpr.NewBddCallApply("Exists", highArgs, highValue);
                            BoolExpr e = BDD.Index2BoolExpr[vNode2.varIndex];
                            BddCallExpr nodeCall = BddCallExpr.NewBddCallNode(new Tuple<BoolExpr, BddCallExpr, BddCallExpr, int>(e, highCall, lowCall, vRes));
                            BddCallExpr nodeArg = BddCallExpr.NewBddCallNode(new Tuple<BoolExpr, BddCallExpr, BddCallExpr, int>(e, BddCallExpr.NewBddArg(highValue), BddCallExpr.NewBddArg(lowValue), vRes));
                            callTable.contents = callTable.contents.Add(call, ListModule.OfArray(new[] { nodeCall, nodeArg, BddCallExpr.NewBddArg(vRes) }));
                            EvaluateBddCall(vComp, callTable, lowCall);
                            EvaluateBddCall(vComp, callTable, highCall);
                            return vRes;
                        }
                    }

                    case "Forall":
                    {
                        // Mirrors Exists step for step, with AND in place of OR when the two tops
                        // match.
                        if (vArgs[0] <= 1 || vArgs[1] <= 1) return vArgs[1]; // terminal
                        var vNode = BDD.MemoBdd[vArgs[0]];
                        var vNode2 = BDD.MemoBdd[vArgs[1]];
                        if (vNode.varIndex > vNode2.varIndex)
                        {
                            BddCallExpr result = BddCallExpr.NewBddCallApply(vCallName, Array.ConvertAll(new[] { vNode.highChild, vArgs[1] }, BddCallExpr.NewBddArg), vRes);
                            callTable.contents = callTable.contents.Add(call, ListModule.OfArray(new[] { result, BddCallExpr.NewBddArg(vRes) }));
                            call = result;
                            continue;
                        }
                        if (vNode.varIndex == vNode2.varIndex)
                        {
                            BddCallExpr[] lowArgs = Array.ConvertAll(new[] { vNode.highChild, vNode2.lowChild }, BddCallExpr.NewBddArg);
                            int lowValue = BDD.Forall(vNode.highChild, vNode2.lowChild);
                            BddCallExpr lowCall = BddCallExpr.NewBddCallApply("Forall", lowArgs, lowValue);
                            BddCallExpr[] highArgs = Array.ConvertAll(new[] { vNode.highChild, vNode2.highChild }, BddCallExpr.NewBddArg);
                            int highValue = BDD.Forall(vNode.highChild, vNode2.highChild);
                            BddCallExpr highCall = BddCallExpr.NewBddCallApply("Forall", highArgs, highValue);
                            BddCallExpr combinedCall = BddCallExpr.NewBddCallApply("AND", new[] { highCall, lowCall }, vRes);
                            BddCallExpr combinedArg = BddCallExpr.NewBddCallApply("AND", new[] { BddCallExpr.NewBddArg(highValue), BddCallExpr.NewBddArg(lowValue) }, vRes);
                            callTable.contents = callTable.contents.Add(call, ListModule.OfArray(new[] { combinedCall, combinedArg, BddCallExpr.NewBddArg(vRes) }));
                            // As in Exists, the low branch is logged first, and the loop then
                            // evaluates the AND over the precomputed values.
                            EvaluateBddCall(vComp, callTable, lowCall);
                            EvaluateBddCall(vComp, callTable, highCall);
                            call = combinedArg;
                            continue;
                        }
                        {
                            // The function's top variable stays as a node whose branches apply
                            // Forall over the whole set to each child, and vRes is returned
                            // without looping.
                            BddCallExpr[] lowArgs = Array.ConvertAll(new[] { vArgs[0], vNode2.lowChild }, BddCallExpr.NewBddArg);
                            int lowValue = BDD.Forall(vArgs[0], vNode2.lowChild);
                            BddCallExpr lowCall = BddCallExpr.NewBddCallApply("Forall", lowArgs, lowValue);
                            BddCallExpr[] highArgs = Array.ConvertAll(new[] { vArgs[0], vNode2.highChild }, BddCallExpr.NewBddArg);
                            int highValue = BDD.Forall(vArgs[0], vNode2.highChild);
                            BddCallExpr highCall = BddCallExpr.NewBddCallApply("Forall", highArgs, highValue);
                            BoolExpr e = BDD.Index2BoolExpr[vNode2.varIndex];
                            BddCallExpr nodeCall = BddCallExpr.NewBddCallNode(new Tuple<BoolExpr, BddCallExpr, BddCallExpr, int>(e, highCall, lowCall, vRes));
                            BddCallExpr nodeArg = BddCallExpr.NewBddCallNode(new Tuple<BoolExpr, BddCallExpr, BddCallExpr, int>(e, BddCallExpr.NewBddArg(highValue), BddCallExpr.NewBddArg(lowValue), vRes));
                            callTable.contents = callTable.contents.Add(call, ListModule.OfArray(new[] { nodeCall, nodeArg, BddCallExpr.NewBddArg(vRes) }));
                            EvaluateBddCall(vComp, callTable, lowCall);
                            EvaluateBddCall(vComp, callTable, highCall);
                            return vRes;
                        }
                    }

                    case "AND":
                    case "OR":
                    case "IMPL":
                    case "EQUIV":
                    {
                        // The truth table is applied here only when both operands are terminals; a
                        // single terminal operand still sends the call to ExpandBddCall. Example:
                        // IMPL with 1 and 0 gives 0, and with 0 and 1 gives 1.
                        if (vArgs[0] <= 1 && vArgs[1] <= 1) // terminal
                        {
                            switch (vCallName)
                            {
                                case "AND":
                                    return vArgs[0] == 1 && vArgs[1] == 1 ? 1 : 0;
                                case "OR":
                                    return vArgs[0] == 0 && vArgs[1] == 0 ? 0 : 1;
                                case "IMPL":
                                    return vArgs[0] == 1 && vArgs[1] == 0 ? 0 : 1;
                                case "EQUIV":
                                    return vArgs[0] == vArgs[1] ? 1 : 0;
                                // The outer labels admit only the four names above, so this branch
                                // is not reached.
                                default:
                                    return 0;
                            }
                        }
                        return ExpandBddCall(vComp, callTable, call, vCallName, vArgs, vRes);
                    }

                    case "ITE":
                    {
                        // ITE(cond, then, else) is settled at once when the condition is terminal
                        // or both branches are the same node; otherwise it is expanded.
                        if (vArgs[0] == 1) return vArgs[1];
                        if (vArgs[0] == 0) return vArgs[2];
                        if (vArgs[1] == vArgs[2]) return vArgs[1];
                        return ExpandBddCall(vComp, callTable, call, vCallName, vArgs, vRes);
                    }

                    default:
                        // An unrecognised operation name gets no table entry of its own: its
                        // arguments have already been evaluated, and the precomputed vRes is
                        // returned.
                        return vRes;
                }
            }
        }
    }
}
