/*
 * Runs four quick checks on a BDD-encoded Kripke structure before any PDR loop starts, and writes
 * each step to the given writer as an HTML list. The safety and initial-state predicates are first
 * renamed to next-state variables through the supplied map, so implications over the transition
 * relation can compare a state with its successor. Two checks look for counterexamples of length 1
 * and 2 and take a witness from the BDD of the failing implication. The other two test whether the
 * initial states or the safety property are inductive. One optional result is carried through all
 * four blocks, a later proof never overwrites a counterexample already found, and that result
 * picks the closing summary paragraph.
 */
using System;
using System.IO;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using static Cyvenia.Core.Expressions;
using Cyvenia.Analysis;

namespace Cyvenia.TeachingTools
{
    public static partial class ModelCheckingInduction
    {
        /// <summary>
        /// Returns null (F# None) when nothing is settled, Some(false, trace) with a one- or
        /// two-state counterexample when Φ fails early, or Some(true, empty) when an induction
        /// argument already proves Φ. The map has to rename every current-state variable of the
        /// safety and initial predicates to its next-state counterpart, or the primed formulas
        /// below would mix variable sets.
        /// </summary>
        public static FSharpOption<Tuple<bool, FSharpList<FSharpList<BoolExpr>>>> InitialChecks(TextWriter ostr, FSharpMap<int, int> now2nxtMap, KripkeStructureBDD kripke)
        {
            // Primed copies Φ(x') and 𝒥(x'): lh is the conclusion of the second and fourth checks,
            // lf of the third.
            int lh = BDD.Relabel(now2nxtMap, kripke.SafePhiId);
            int lf = BDD.Relabel(now2nxtMap, kripke.InitPhiId);

            // Starts as null, meaning no conclusion yet; each later block either sets it or leaves
            // it alone.
            FSharpOption<Tuple<bool, FSharpList<FSharpList<BoolExpr>>>> k_ec = null;
            PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("<h2>Initial Setup</h2>\n"));
            PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("<ul>\n"));
            {
                // The implication 𝒥 ➞ Φ counts as valid only when its BDD id is 1, which the
                // branch below treats as the constant true.
                int ll = BDD.Apply(BDD.BinBoolOps.IMPL, kripke.InitPhiId, kripke.SafePhiId);
                PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("<li>Checking Safety of Initial States 𝒥(x) ➞ Φ(x):<br>\n"));
                if (ll == 1)
                {
                    PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("All initial states satisfy the safety property, \n"));
                    PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("so there is no counterexample of length 1.</li>\n"));
                }
                else
                {
                    // Negating the implication gives the states where 𝒥 holds but Φ fails; the
                    // returned model is read as a pair of cubes, and for this one-state check only
                    // the current-state half, Item1, is used.
                    Tuple<FSharpList<BoolExpr>, FSharpList<BoolExpr>> model = getModel(BDD.Negate(ll));
                    FSharpList<BoolExpr> pre = model.Item1;
                    string preStr = cube2Str(pre);
                    PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit, string>("Initial state %s violates Φ, so Φ is not valid.</li>\n")).Invoke(preStr);
                    // Records a length-1 trace holding just the violating initial state; the false
                    // flag marks Φ as refuted.
                    k_ec = FSharpOption<Tuple<bool, FSharpList<FSharpList<BoolExpr>>>>.Some(new Tuple<bool, FSharpList<FSharpList<BoolExpr>>>(
                        false, FSharpList<FSharpList<BoolExpr>>.Cons(pre, FSharpList<FSharpList<BoolExpr>>.Empty)
                    ));
                }
            }

            {
                // Conjoins the initial states with the transition relation and requires the
                // successor to satisfy the primed Φ; if this fails, some initial state reaches an
                // unsafe state in one step.
                int ll = BDD.Apply(BDD.BinBoolOps.IMPL, BDD.Apply(BDD.BinBoolOps.CONJ, kripke.InitPhiId, kripke.TransPhiId), lh);
                PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("<li>Checking Safety of Successors of Initial States 𝒥(x) ⋀ 𝓡(x,x') ➞ Φ(x'):<br>\n"));
                if (ll == 1)
                {
                    PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("All successors of initial states satisfy the safety \n"));
                    PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("property, so there is no counterexample of length 2.</li>\n"));
                }
                else
                {
                    // Both halves of the model matter here: Item1 is the initial state and Item2
                    // its unsafe successor, and they are printed and stored in that order.
                    Tuple<FSharpList<BoolExpr>, FSharpList<BoolExpr>> model = getModel(BDD.Negate(ll));
                    FSharpList<BoolExpr> post = model.Item2;
                    FSharpList<BoolExpr> pre = model.Item1;
                    string preStr = cube2Str(pre);
                    string posStr = cube2Str(post);
                    PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit, string>("State %s which is a successor state of initial state ")).Invoke(preStr);
                    PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit, string>("%s violates Φ, so Φ is not valid.</li>\n")).Invoke(posStr);
                    // This assignment is unconditional, so when both counterexample checks fail,
                    // this length-2 trace replaces the length-1 trace from the first block.
                    k_ec = FSharpOption<Tuple<bool, FSharpList<FSharpList<BoolExpr>>>>.Some(new Tuple<bool, FSharpList<FSharpList<BoolExpr>>>(
                        false, FSharpList<FSharpList<BoolExpr>>.Cons(pre, FSharpList<FSharpList<BoolExpr>>.Cons(post, FSharpList<FSharpList<BoolExpr>>.Empty))
                    ));
                }
            }

            {
                // Unlike the first two blocks, this uses CheckImplies and only gets a bool, so no
                // witness is extracted; if 𝒥 is closed under 𝓡, every reachable state stays inside
                // 𝒥.
                bool initInductive = BDD.CheckImplies(BDD.Apply(BDD.BinBoolOps.CONJ, kripke.InitPhiId, kripke.TransPhiId), lf);
                PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("<li>Checking Inductiveness of Initial States 𝒥(x) ⋀ 𝓡(x,x') ➞ 𝒥(x'):<br>\n"));
                if (initInductive)
                {
                    PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("All states reachable from initial states are also "));
                    PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("initial states. Since we already checked that all "));
                    PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("initial states satisfy Φ, the induction proof "));
                    PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("was successul: Φ is a valid safety property.</li>\n"));
                    // The ?? keeps any counterexample found earlier, so a closed 𝒥 is recorded as
                    // a proof only when neither counterexample check produced a result.
                    k_ec = k_ec ?? FSharpOption<Tuple<bool, FSharpList<FSharpList<BoolExpr>>>>.Some(new Tuple<bool, FSharpList<FSharpList<BoolExpr>>>(
                        true, FSharpList<FSharpList<BoolExpr>>.Empty
                    ));
                }
                else
                {
                    PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("There are initial states have successor states that "));
                    PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("are not initial states. Hence, the reachable states "));
                    PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("have to be approximated by a sequence of assertions "));
                    PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("ψ[...].</li>\n"));
                }
            }

            {
                // Tests whether Φ is closed under 𝓡; together with 𝒥 ➞ Φ from the first check,
                // this is the simple induction argument named in the message.
                bool safeInductive = BDD.CheckImplies(BDD.Apply(BDD.BinBoolOps.CONJ, kripke.SafePhiId, kripke.TransPhiId), lh);
                PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("<li>Checking Inductiveness of the Safety Property Φ(x) ⋀ 𝓡(x,x') ➞ Φ(x'):<br>\n"));
                if (safeInductive)
                {
                    PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("The safety property Φ is inductive, and since it includes "));
                    PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("the initial states 𝒥(x), the simple induction proof "));
                    PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("was successul: Φ is a valid safety property.</li>\n"));
                    // Again ?? leaves any earlier result in place, whether a counterexample or a
                    // proof already set by the third block.
                    k_ec = k_ec ?? FSharpOption<Tuple<bool, FSharpList<FSharpList<BoolExpr>>>>.Some(new Tuple<bool, FSharpList<FSharpList<BoolExpr>>>(
                        true, FSharpList<FSharpList<BoolExpr>>.Empty
                    ));
                }
                else
                {
                    PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("There safety property Φ is not inductive, so that we "));
                    PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("have to find inductive assertions ψ[...] proving Φ.</li>\n"));
                }
            }
            PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("</ul>\n"));


            // Null here means no counterexample of length 1 or 2 was found and neither 𝒥 nor Φ is
            // inductive, so the caller still has to run the PDR loop.
            if (k_ec == null)
            {
                PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("<p>\n"));
                PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("Summary: Initial checks were not conclusive: there are "));
                PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("neither counterexamples of length 1 nor 2, so the "));
                PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("initial checks did not disprove Φ, and neither is 𝒥(x) "));
                PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("nor Φ(x) inductive, so that we have also no proof for "));
                PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("Φ. Hence, we have to start the PDR loop with ψ[0]=𝒥 "));
                PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("and ψ[1]=Narrow(ψ[0],Φ), which means adding those "));
                PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("clauses of ψ[0] to Φ that cover all successors of ψ[0].\n"));
                PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("</p>\n"));
                // Returns null, the F# representation of None, which tells the caller the checks
                // were inconclusive.
                return k_ec;
            }

            PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("<p>\n"));
            PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("Summary: Initial checks were conclusive: there is no "));
            PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("need to start the PDR loop.\n"));
            PrintfModule.PrintFormatToTextWriter(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("</p>\n"));

            // Hands the caller either the counterexample trace with false, or true with an empty
            // list for a successful proof.
            return k_ec;
        }
    }
}
