/*
 * Builds a LaTeX file of random model-checking exercises. Each problem gets a random Kripke
 * structure, written as a Graphviz file and as tool input, and eight random CTL formulas. Each
 * formula gets a global model-checking trace plus one local check tree per initial state, each
 * tree in its own .gv file. The .tex includes .pdf files named after those .gv files, so the
 * graphs must be rendered to PDF before the document compiles. The remaining members supply label
 * formatters for sets, set pairs and option tuples, and write an automaton graph with its include
 * line.
 */
using System;
using System.Collections.Generic;

namespace Cyvenia.TeachingTools
{
    /// <summary>
    /// Random problem generators.
    /// </summary>
    public static partial class RandomGenerator
    {
        /// <summary>
        /// Writes RandomModelCheckingProblems.tex, Problem{i}.gv and
        /// Problem{i}Property{j}_State{s}.gv to the current directory and replaces any existing
        /// files; with numProblems of zero the document has no sections.
        /// </summary>
        public static void RandomModelCheckingExamples(
            double trProb,
            Random rand,
            IEnumerable<string> varL,
            int numStates,
            int numProblems)
        {
            // The invariant culture keeps the numbers in file names and headings the same on every
            // machine culture.
            var inv = System.Globalization.CultureInfo.InvariantCulture;
            var texFile = new System.IO.StreamWriter("RandomModelCheckingProblems.tex");
            texFile.Write("\\documentclass{scrarticle}\n");
            texFile.Write("\\usepackage{graphicx}\n");
            texFile.Write("\\begin{document}\n\n");

            for (int i = 1; i <= numProblems; i++)
            {
                texFile.Write("% =====================================================\n");
                texFile.Write("\\section{Example " + i.ToString(inv) + "}\n");
                texFile.Write("% =====================================================\n");
                texFile.Write("\\subsection{Kripke Structure}\n");

                var kripke = RandomKripkeStructure(trProb, rand, varL, numStates);
                string fileName = "Problem" + i.ToString(inv);

                var kripkeFile = new System.IO.StreamWriter(fileName + ".gv");
                KripkeStructures.Kripke2Dot(kripkeFile, "s", kripke);
                kripkeFile.Close();

                texFile.Write("\\[ \\includegraphics[width=0.6\\textwidth]");
                texFile.Write("{" + fileName + ".pdf} \\]\n");
                texFile.Write("TeachingTool Input for $\\mathcal{K}_1$\n");
                texFile.Write("\\begin{verbatim}\n");
                PrintTeachingToolKripke(texFile, kripke);
                texFile.Write("\\end{verbatim}\n");

                // j runs from 1 to 8, so each problem always gets eight properties, each a CTL
                // formula of depth bound 3.
                for (int j = 1; j < 9; j++)
                {
                    Cyvenia.Core.Specifications.SpecExpr phi = RandomCTL(rand, varL, 3);
                    texFile.Write("\\subsubsection{Global Model Checking}\n");
                    texFile.Write("\\begin{verbatim}\n");
                    ModelCheckingExplicit.ComputeStates(
                        Microsoft.FSharp.Core.FSharpOption<System.IO.StreamWriter>.Some(texFile), "s", kripke, phi);
                    texFile.Write("\\end{verbatim}\n");
                    texFile.Write("\\subsubsection{Local Model Checking}\n");

                    // Only state numbers 0 to numStates-1 that are in InitStates get a tree; for
                    // example, with numStates 4 and initial states {0,2}, only _State0 and _State2
                    // files are written.
                    for (int s = 0; s < numStates; s++)
                    {
                        if (Microsoft.FSharp.Collections.SetModule.Contains(s, kripke.InitStates))
                        {
                            var localResult = ModelCheckingExplicit.LocalModelChecking(false, kripke, s, phi);
                            // Only the check tree is used here; the other items of the result are
                            // ignored.
                            var checkTree = localResult.Item3;
                            string treeName = fileName + "Property" + j.ToString(inv) + "_State" + s.ToString(inv);

                            var treeFile = new System.IO.StreamWriter(treeName + ".gv");
                            ModelCheckingExplicit.LocalModelCheckTree2Dot(treeFile, "s", checkTree);
                            treeFile.Close();

                            texFile.Write("\\[ \\includegraphics[width=0.6\\textwidth]");
                            texFile.Write("{" + treeName + ".pdf} \\]\n");
                        }
                    }
                }

                texFile.Write("\\newpage\n\n\n\n\n\n\n");
            }

            texFile.Write("\\end{document}\n\n");
            texFile.Close();
        }

        /// <summary>
        /// SetModule.Map yields a set of strings, so equal labels collapse and the output follows
        /// string order rather than numeric order, e.g. 10 sorts before 2.
        /// </summary>
        internal static string FormatIntSet(Microsoft.FSharp.Collections.FSharpSet<int> s) =>
            string.Join(",", Microsoft.FSharp.Collections.SetModule.Map(
                IndexedNameFormatter.Instance,
                s));

        internal static Microsoft.FSharp.Core.FSharpFunc<Tuple<TFirst, Microsoft.FSharp.Core.FSharpOption<TSecond>>, string> GetTupleOptionFormatter<TFirst, TSecond>() =>
            OptionPairFormatter<TFirst, TSecond>.OptionPairInstance;

        internal static void WriteAutomatonDot<TState, TFirst, TSecond>(
            System.IO.StreamWriter ostr,
            string filename,
            Microsoft.FSharp.Core.FSharpFunc<TState, string> stateStr,
            Cyvenia.Analysis.Automata.AutomatonExpl<TFirst, TSecond, TState> autoExpl)
        {
            // The using block closes the .gv file before the include line is written; that line
            // references the .pdf with the same base name.
            using (var neustr = new System.IO.StreamWriter(filename + ".gv"))
            {
                Cyvenia.Analysis.Automata.AutoExpl2Dot<TState, TFirst, TSecond>(true, neustr, stateStr, GetTupleOptionFormatter<TFirst, TSecond>(), autoExpl);
            }
            ostr.Write("\\[ \\includegraphics[scale=0.5]{" + filename + ".pdf} \\]\n");
        }

        /// <summary>
        /// Like FormatIntSet, labels are deduplicated and joined with commas in string order.
        /// </summary>
        internal static string FormatSet<T>(Microsoft.FSharp.Collections.FSharpSet<T> sSet) =>
            string.Join(",", Microsoft.FSharp.Collections.SetModule.Map(
                ElementFormatter<T>.GenericValueInstance,
                sSet));

        /// <summary>
        /// Returns a shared cached formatter instance instead of creating a new one per call.
        /// </summary>
        internal static Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpSet<T>, string> GetSetFormatter<T>() =>
            SetFormatter2<T>.SetInstance;

        internal static Microsoft.FSharp.Core.FSharpFunc<Tuple<Microsoft.FSharp.Collections.FSharpSet<TFirst>, Microsoft.FSharp.Collections.FSharpSet<TSecond>>, string> GetSetPairFormatter<TFirst, TSecond>() =>
            SetPairFormatter<TFirst, TSecond>.SetPairInstance;
    }
}
