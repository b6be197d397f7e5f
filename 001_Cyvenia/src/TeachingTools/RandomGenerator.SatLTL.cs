/*
 * Builds a LaTeX exercise sheet of random LTL examples and writes it to RandomSatLTL.tex, with one
 * Graphviz .gv file per drawn automaton or run. For each of numProblems examples it draws a random
 * future-time formula and simplifies it. It translates the formula to an ω-automaton, prints that
 * automaton symbolically and as a diagram, and checks emptiness for the formula and for its
 * negation. When withDet is set it also tries a deterministic automaton. The code writes only .gv
 * files, but the LaTeX includes .pdf files with the same base names, so those PDFs must exist
 * before the document compiles.
 */
using System;
using System.Globalization;
using System.IO;
using Microsoft.FSharp.Core;
using static Cyvenia.Analysis.Automata;
using static Cyvenia.Analysis.BDD;
using static Cyvenia.Analysis.TemporalLogic;
using static Cyvenia.Core.Expressions;
using static Cyvenia.Core.Specifications;
using MapModuleFs = Microsoft.FSharp.Collections.MapModule;
using SetModuleFs = Microsoft.FSharp.Collections.SetModule;
using OptionModuleFs = Microsoft.FSharp.Core.OptionModule;

namespace Cyvenia.TeachingTools
{

    /// <summary>this module contains some functions for generating random examples</summary>
    public static partial class RandomGenerator
    {
        public static void RandomSatLTL(Random rand, bool withDet, string[] varL, int length, int numProblems)
        {
            // Opened relative to the current working directory; the same name is used on every
            // call, so a later call replaces the earlier sheet.
            var f1 = new StreamWriter("RandomSatLTL.tex");

            // body
            f1.Write("\\documentclass{scrarticle}\n\n");
            f1.Write("\\usepackage{graphicx}\n");
            // The two flags are set to match the P and S prefixes of each macro name. The integer
            // is the operand count: 1 for X, G and F, and 2 for U, W and B.
            WriteNewCommandDefinition(f1, false, false, 1, "\\NEXT", "X");
            WriteNewCommandDefinition(f1, false, false, 1, "\\ALWAYS", "G");
            WriteNewCommandDefinition(f1, false, false, 1, "\\EVENTUAL", "F");
            WriteNewCommandDefinition(f1, false, false, 2, "\\UNTIL", "U");
            WriteNewCommandDefinition(f1, false, false, 2, "\\WHEN", "W");
            WriteNewCommandDefinition(f1, false, false, 2, "\\BEFORE", "B");
            WriteNewCommandDefinition(f1, false, true, 2, "\\SUNTIL", "U");
            WriteNewCommandDefinition(f1, false, true, 2, "\\SWHEN", "W");
            WriteNewCommandDefinition(f1, false, true, 2, "\\SBEFORE", "B");
            WriteNewCommandDefinition(f1, true, false, 1, "\\PNEXT", "X");
            WriteNewCommandDefinition(f1, true, true, 1, "\\PSNEXT", "X");
            WriteNewCommandDefinition(f1, true, false, 1, "\\PALWAYS", "G");
            WriteNewCommandDefinition(f1, true, false, 1, "\\PEVENTUAL", "F");
            WriteNewCommandDefinition(f1, true, false, 2, "\\PUNTIL", "U");
            WriteNewCommandDefinition(f1, true, false, 2, "\\PWHEN", "W");
            WriteNewCommandDefinition(f1, true, false, 2, "\\PBEFORE", "B");
            WriteNewCommandDefinition(f1, true, true, 2, "\\PSUNTIL", "U");
            WriteNewCommandDefinition(f1, true, true, 2, "\\PSWHEN", "W");
            WriteNewCommandDefinition(f1, true, true, 2, "\\PSBEFORE", "B");
            f1.Write("\\begin{document}\n\n");

            // generate experiments
            for (var j = 1; j <= numProblems; j++)
            {
                // Each example becomes its own numbered section, so Example j lines up with the
                // file names built from j below.
                f1.Write("% ==============================================================\n");
                f1.Write("\\section{Example " + j.ToString(CultureInfo.InvariantCulture) + "}\n");
                f1.Write("% ==============================================================\n");

                // A new formula is drawn from the shared Random for each example, so the same seed
                // and arguments reproduce the whole sheet.
                var exLTL0 = RandomFutureLTL(rand, varL, length);

                // print input formula
                f1.Write("\\begin{enumerate}\n");
                // The input formula is always printed, and the simplified formula only when it
                // differs, so Φ appears in the sheet only when simplification changed something.
                f1.Write("\\item formula $\\Psi := " + TempLogicExpr2Latex(exLTL0) + "$\n");

                // try to simplify
                var exLTL1 = SimplifyLTL(exLTL0);
                // The empty else branch leaves the sheet unchanged when simplification had no
                // effect.
                if (!exLTL1.Equals(exLTL0))
                    f1.Write("\\item simplified formula $\\Phi := " + TempLogicExpr2Latex(exLTL1) + "$\n");
                else { }

                // print to console for debugging
                if (exLTL1.Equals(exLTL0))
                    Console.Out.Write(
                        "{0,3} : {1}\n", j, exLTL1);
                else
                    Console.Out.Write(
                        "{0,3} : {1}; simplified to {2}\n", j, exLTL0, exLTL1);

                // compute omega automaton
                var aut = LTL2Omega(true, exLTL1);

                // print omega automaton as a latex formula
                f1.Write("\\item $\\omega$-automaton:\n");
                // The automaton is printed as an equivalence with Φ inside one display-math block;
                // the opening and closing brackets must stay paired around PrintLatexAutoSymb.
                f1.Write("\\[\n");
                f1.Write("\\Phi \\Leftrightarrow ");
                // Writes into the same stream as the rest of the sheet, so it must run between the
                // two display-math delimiters.
                PrintLatexAutoSymb(f1, aut);
                f1.Write("\\]\n");

                // print omega automaton as a state transition diagram
                f1.Write("\\item state transition diagram:\n");

                // save Dot-file
                var autX1 = AutoSymb2AutoSemi(true, new AutomatonSymb(
                    aut.complVars,
                    aut.now2nextMap,
                    aut.atomsVars,
                    aut.envConstrs,
                    aut.sysConstrs,
                    SetModuleFs.Empty<BoolExpr>(),
                    aut.sysOrNxt,
                    aut.acceptanceType));

                // autX1 comes from a copy of aut that has an empty BoolExpr set in place of the
                // field between sysConstrs and sysOrNxt. Item1 is the label data for the states,
                // and Item2 is the semi-symbolic automaton that gets drawn.
                var mgL = autX1.Item1;
                var autX2 = autX1.Item2;

                // Wraps the label data as an F# function from state number to text, which
                // AutoSemi2Dot calls for each state.
                FSharpFunc<int, string> lg = new AutomatonStateLabeler(mgL);

                // For example, j = 3 gives LTL3_Auto.gv, and the sheet then includes
                // LTL3_Auto.pdf.
                var fileName = "LTL" + j.ToString(CultureInfo.InvariantCulture) + "_Auto";
                var fh = new StreamWriter(fileName + ".gv");
                AutoSemi2Dot(fh, lg, autX2);
                fh.Close();

                // include .pdf-file
                f1.Write("\\[\\includegraphics[scale=0.5]{" + fileName + ".pdf}\\]\n");

                // check Emptiness
                f1.Write("\\item accepting run/satisfying model:\n");
                // Only Item1 and Item4 of the result are used. When Item1 is false, the code reads
                // Item4.Value, so it relies on Item4 holding a run in that case.
                var resCheckEmptiness1 = CheckEmptiness(aut);
                var isSat1              = resCheckEmptiness1.Item1;
                var optCntrEx1          = resCheckEmptiness1.Item4;
                if (isSat1)
                    f1.Write("no model exists!\n");
                else
                {
                    // generate expressions for state variables
                    var explVarZL1 = ExplainStateVars();
                    // Turns the state-variable explanations, keyed by number, into LaTeX strings
                    // for the table columns.
                    var showS1 = MapModuleFs.Map<int, SpecExpr, string>(QuantifierLatexFormatter.Instance, explVarZL1);

                    // print the run as a latex table
                    f1.Write("\\[\n");
                    // The two parts of the run are passed both to the table and to the Dot file,
                    // so the printed table and the drawing show the same run.
                    PrintCounterExampleAsLatexTable(f1, aut, showS1, optCntrEx1.Value.Item1, optCntrEx1.Value.Item2);
                    f1.Write("\\]\n");

                    // save counter example to file
                    var fileName2       = "LTL" + j.ToString(CultureInfo.InvariantCulture) + "_Sat";
                    var fh2             = new StreamWriter(fileName2 + ".gv");
                    Witness2DotFile(optCntrEx1.Value.Item1, optCntrEx1.Value.Item2, fh2);
                    fh2.Close();

                    // include .pdf-file
                    f1.Write("\\[\\includegraphics[scale=0.5]{" + fileName2 + ".pdf}\\]\n");
                }

                // check satisfiability of negation of the omega automaton
                f1.Write("\\item accepting run/satisfying model:\n");
                // Negating the simplified formula and checking the resulting automaton yields a
                // run on which Φ does not hold.
                var autN = LTL2Omega(true, SpecExpr.NewSpecNeg(exLTL1));
                var resCheckEmptiness2 = CheckEmptiness(autN);
                var isSat2              = resCheckEmptiness2.Item1;
                var optCntrEx2          = resCheckEmptiness2.Item4;
                if (isSat2)
                    f1.Write("no counterexample exists!\n");
                else
                {
                    // generate expressions for state variables
                    var explVarZL2 = ExplainStateVars();
                    // Built again for the negated automaton, since its state variables come from a
                    // separate translation.
                    var showS2 = MapModuleFs.Map<int, SpecExpr, string>(QuantifierLatexPrinter.Instance, explVarZL2);

                    // print the run as a latex table
                    f1.Write("\\[\n");
                    // Uses autN rather than aut, because the run belongs to the automaton of the
                    // negation.
                    PrintCounterExampleAsLatexTable(f1, autN, showS2, optCntrEx2.Value.Item1, optCntrEx2.Value.Item2);
                    f1.Write("\\]\n");

                    // save counter example to file
                    var fileName2       = "LTL" + j.ToString(CultureInfo.InvariantCulture) + "_Unsat";
                    var fh2             = new StreamWriter(fileName2 + ".gv");
                    Witness2DotFile(optCntrEx2.Value.Item1, optCntrEx2.Value.Item2, fh2);
                    fh2.Close();

                    // include .pdf-file
                    f1.Write("\\[\\includegraphics[scale=0.5]{" + fileName2 + ".pdf}\\]\n");
                }

                // if desired, compute nondeterministic automaton and also to a deterministic automaton
                if (withDet)
                {
                    // compute deterministic automaton
                    try
                    {
                        // Item1 is the deterministic automaton and Item2 is the extra value that
                        // PrintLatexDetAutoSymb needs alongside it.
                        var pdetAuxMaxState = LTL2DetOmega(exLTL1);
                        var pDetAuxMaxState = pdetAuxMaxState.Item2;
                        var detaut = pdetAuxMaxState.Item1;

                        // print it as a state transition diagram
                        f1.Write("\\item Deterministic Automaton\n");

                        // print as latex table
                        f1.Write("\\[");
                        // This formula is always printed when the construction succeeds; the
                        // diagram below depends on the state count.
                        PrintLatexDetAutoSymb(f1, pDetAuxMaxState, detaut);
                        f1.Write("\\]\n");

                        // convert to a DFA where transitions are described by BDDs
                        // if necessary, add a dummy state so that the DFA is complete
                        if (SetModuleFs.Count(detaut.StateIds) <= 10)
                        {
                            // This part runs only when the automaton has at most ten states;
                            // larger ones are shown only as the LaTeX formula above. The automaton
                            // is converted back to symbolic form first, so that the same drawing
                            // path can be used.
                            var autSymb             = DetAutoSymb2AutoSymb(detaut);
                            var statesAndHelpStates = ComputeSpecialStatesAutoSymb(autSymb);
                            var ss                  = statesAndHelpStates.Item1;
                            var s0                  = statesAndHelpStates.Item2;
                            var sh                  = statesAndHelpStates.Item3;
                            // The minterms of the conjunction of s0 and sh over ss are the
                            // starting points from which reachable states are enumerated.
                            var mintermL            = MintermsOfBdd(ss, Apply(BinBoolOps.CONJ, s0, sh));
                            // The same empty BoolExpr set is put in place here as for the
                            // nondeterministic drawing.
                            var autX3               = AutoSymb2AutoSemiWithReachableStates(true, mintermL, new AutomatonSymb(autSymb.complVars, autSymb.now2nextMap, autSymb.atomsVars, autSymb.envConstrs, autSymb.sysConstrs, SetModuleFs.Empty<BoolExpr>(), autSymb.sysOrNxt, autSymb.acceptanceType));
                            var mgL2                = autX3.Item1;
                            var autX4               = autX3.Item2;

                            // trim automaton
                            var autX5 = AutoSemiTrim(autX4);

                            // Labels the trimmed automaton's states through mgL2, which comes from
                            // the deterministic conversion.
                            FSharpFunc<int, string> lg2 = new DetAutomatonStateLabeler(mgL2);

                            // Reuses fileName and fh. For example, j = 3 gives LTL3_DetAuto.gv.
                            fileName = "LTL" + j.ToString(CultureInfo.InvariantCulture) + "_DetAuto";
                            fh = new StreamWriter(fileName + ".gv");
                            AutoSemi2Dot(fh, lg2, autX5);
                            fh.Close();
                            // The include goes inside the size check, so the sheet refers to a
                            // deterministic diagram only when the .gv file was written.
                            f1.Write("\\[\\includegraphics[scale=0.5]{" + fileName + ".pdf}\\]\n");
                        }
                        else { }
                    }
                    catch (Exception exc)
                    {
                        // Any exception from the deterministic steps is discarded, and processing
                        // continues with the end of this example.
                        _ = exc;
                    }
                }
                else { }

                // Closes the enumerate environment opened for this example, whether or not the
                // deterministic steps succeeded.
                f1.Write("\\end{enumerate}\n");
            }

            // end of file
            f1.Write("\\end{document}\n\n");

            // close file
            f1.Close();
        }
    }
}
