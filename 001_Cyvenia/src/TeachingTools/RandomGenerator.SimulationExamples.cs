/*
 * Builds a LaTeX exercise sheet of random simulation and bisimulation problems. For each problem
 * it generates two random Kripke structures and writes each one as a Graphviz .gv file. Into the
 * .tex file it then writes their tool input, simulation checks in both directions, a bisimulation
 * check, and a minimization of each structure by the quotient under its bisimulation with itself.
 * The .tex refers to PDFs named after the .gv files, so those files have to be rendered to PDF
 * before the document compiles.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Numerics;
using System.Globalization;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

using static Cyvenia.TeachingTools.KripkeStructures;

namespace Cyvenia.TeachingTools
{
  public static partial class RandomGenerator
  {

    /// <summary>
    /// trProb and varL go unchanged to RandomKripkeStructure, and numStates is the size of K1. Each
    /// of the numProblems iterations adds one section, so zero or fewer problems gives a document
    /// with no sections.
    /// </summary>
    public static void RandomSimulationExamples (
      double trProb, Random rand, IEnumerable<string> varL, 
      int numStates, int numProblems)
    {
      // The path is relative, so the file lands in the working directory and is overwritten on
      // each run, as are the .gv files below.
      StreamWriter teachFile = new StreamWriter ("RandomSimulationProblems.tex");

      teachFile.Write ("\\documentclass{scrarticle}\n");
      teachFile.Write ("\\usepackage{graphicx}\n");
      teachFile.Write ("\\begin{document}\n\n");

      for (int i = 1; i<= numProblems; i++) 
      {
        teachFile.Write ("% ==============================================================\n");
        // The braces are doubled because Write with arguments treats this as a format string; for
        // i = 3 it writes \section{Example 3}.
        teachFile.Write ("\\section{{Example {0}}}\n", i);
        teachFile.Write ("% ==============================================================\n");      
        teachFile.Write ("\\subsection{Kripke Structures}\n");

        double e = rand.NextDouble ();
        // K2 gets numStates, numStates-1, numStates-2 or numStates-3 states, each with probability
        // one quarter. For example, e = 0.6 gives numStates-2, so K2 is never larger than K1.
        int num = (e < 0.25) ? numStates :
                      ((e < 0.5) ? numStates-1 : 
                      ((e < 0.75) ? numStates-2 : numStates-3));

        KripkeStructureExpl K1 = RandomKripkeStructure (trProb,rand,varL,numStates);
        KripkeStructureExpl K2 = RandomKripkeStructure (trProb,rand,varL,num);

        string K1Name = "Problem" + i.ToString (System.Globalization.CultureInfo.InvariantCulture) + "_K1";
        StreamWriter file1 = new StreamWriter (K1Name+".gv");
        Kripke2Dot (file1, "S", K1);
        file1.Close ();

        string K2Name = "Problem" + i.ToString (System.Globalization.CultureInfo.InvariantCulture) + "_K2";
        StreamWriter file2 = new StreamWriter (K2Name+".gv");
        Kripke2Dot (file2, "Q", K2);
        file2.Close ();

        teachFile.Write ("\\subsubsection{Kripke Structures $\\mathcal{K}_1$ and $\\mathcal{K}_2$}\n");

        // Here {{{0}.pdf}} expands to {Problem1_K1.pdf} for the first problem.
        teachFile.Write ("\\[ \\includegraphics[scale=0.5]{{{0}.pdf}}  ", K1Name);
        teachFile.Write ("\\includegraphics[scale=0.5]{{{0}.pdf}} \\]\n", K2Name);

        teachFile.Write ("TeachingTool Input for $\\mathcal{K}_1$\n");
        teachFile.Write ("\\begin{verbatim}\n");
        PrintTeachingToolKripke (teachFile, K1);
        teachFile.Write ("\\end{verbatim}\n");

        teachFile.Write ("TeachingTool Input for $\\mathcal{K}_2$\n");
        teachFile.Write ("\\begin{verbatim}\n");
        PrintTeachingToolKripke (teachFile, K2);
        teachFile.Write ("\\end{verbatim}\n");

        teachFile.Write ("\\subsubsection{Minimized Kripke Structures}\n");

        // These Min files are only referenced here; their .gv sources are written further down in
        // this iteration.
        teachFile.Write ("\\[ \\includegraphics[width=0.4\\textwidth]{{{0}Min.pdf}}  ", K1Name);
        teachFile.Write ("\\includegraphics[width=0.4\\textwidth]{{{0}Min.pdf}} \\]\n", K2Name);

        teachFile.Write ("\\subsection{Simulation $\\mathcal{K}_1\\preceq\\mathcal{K}_2$}\n");
        teachFile.Write ("\\begin{verbatim}\n");
        // CheckSimulation writes its trace into teachFile, which is why it sits between the
        // verbatim markers.
        Tuple<bool,FSharpSet<Tuple<int,int>>> r1 = CheckSimulation (teachFile, "S", K1, "Q", K2);
        teachFile.Write ("\\end{verbatim}\n");

        teachFile.Write ("\\subsection{Simulation $\\mathcal{K}_2\\preceq\\mathcal{K}_1$}\n");
        teachFile.Write ("\\begin{verbatim}\n");
        Tuple<bool,FSharpSet<Tuple<int,int>>> r2 = CheckSimulation (teachFile, "Q", K2, "S", K1);
        teachFile.Write ("\\end{verbatim}\n");

        teachFile.Write ("\\subsection{Bisimulation $\\mathcal{K}_1\\approx\\mathcal{K}_2$}\n");
        teachFile.Write ("\\begin{verbatim}\n");
        Tuple<bool,FSharpSet<Tuple<int,int>>> r3 = CheckBisimulation (teachFile, "S", K1, "Q", K2);
        teachFile.Write ("\\end{verbatim}\n");

        teachFile.Write ("\\subsection{Minimize $\\mathcal{K}_1$}\n");
        teachFile.Write ("\\begin{verbatim}\n");
        // Checking K1 against itself yields a relation on K1's own states in Item2, which
        // ComputeQuotient then uses to merge related states.
        Tuple<bool,FSharpSet<Tuple<int,int>>> r1Min = CheckBisimulation (teachFile, "S", K1, "S", K1);
        FSharpSet<Tuple<int,int>> R1Min = r1Min.Item2;
        teachFile.Write ("\\end{verbatim}\n");
        teachFile.Write ("\\begin{verbatim}\n");
        KripkeStructureExpl K1Min = ComputeQuotient (K1, R1Min);
        teachFile.Write ("\\end{verbatim}\n");
        StreamWriter file1Min = new StreamWriter (K1Name+"Min.gv");
        Kripke2Dot (file1Min, "S", K1Min);
        file1Min.Close ();

        teachFile.Write ("\\subsection{Minimize $\\mathcal{K}_2$}\n");
        teachFile.Write ("\\begin{verbatim}\n");
        Tuple<bool,FSharpSet<Tuple<int,int>>> r2Min = CheckBisimulation (teachFile, "Q", K2, "Q", K2);
        FSharpSet<Tuple<int,int>> R2Min = r2Min.Item2;
        teachFile.Write ("\\end{verbatim}\n");
        teachFile.Write ("\\begin{verbatim}\n");
        KripkeStructureExpl K2Min = ComputeQuotient (K2, R2Min);
        teachFile.Write ("\\end{verbatim}\n");
        StreamWriter file2Min = new StreamWriter (K2Name+"Min.gv");
        Kripke2Dot (file2Min, "Q", K2Min);
        file2Min.Close ();

        // Each problem starts on a fresh page.
        teachFile.Write ("\\newpage\n\n\n\n\n\n\n");
      }
      
      teachFile.Write ("\\end{document}\n\n");
      // Closing flushes the buffered LaTeX to disk; without it, the end of the document can be
      // lost.
      teachFile.Close ();
    }

  }
}
