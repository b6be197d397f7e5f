/*
 * Generates a LaTeX handout of random automaton exercises. For each example it draws random
 * propositional formulas for the initial states, the accepting states and the transition relation.
 * It builds a symbolic automaton from these formulas, converts it to an explicit one, and writes
 * the symbolic form, the explicit graph, its special state sets and two determinizations of it
 * into one file. A draw whose explicit automaton has no initial or no accepting state is dropped
 * and drawn again. All output goes through one StreamWriter, opened at the start and closed after
 * \end{document}, so the preamble, the sections and the footer must be written in that order.
 */
using System.Collections;
using System;
using System.Numerics;
using Microsoft.FSharp.Core;
using Operators = Microsoft.FSharp.Core.Operators;
using Unchecked = Microsoft.FSharp.Core.Operators.Unchecked;
using System.Collections.Generic;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Reflection;
using RequireQualifiedAccessAttribute = Microsoft.FSharp.Core.RequireQualifiedAccessAttribute;
using EntryPointAttribute = Microsoft.FSharp.Core.EntryPointAttribute;
using InlineIfLambdaAttribute = Microsoft.FSharp.Core.InlineIfLambdaAttribute;
using CompilationRepresentationAttribute = Microsoft.FSharp.Core.CompilationRepresentationAttribute;
using CompilationRepresentationFlags = Microsoft.FSharp.Core.CompilationRepresentationFlags;
using IComparer = System.Collections.IComparer;
using FSPrintf      = Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<int,Microsoft.FSharp.Core.Unit>,System.IO.TextWriter,Microsoft.FSharp.Core.Unit,Microsoft.FSharp.Core.Unit>;

#nullable disable

namespace Cyvenia.TeachingTools
{
    public static partial class RandomGenerator
    {
        /// <summary>
        /// Builds one LaTeX file of random exercises. `problem` starts at 1 and must pass
        /// `numProblems`, so the loop runs until `numProblems` automata have passed the check
        /// below. `RandomAutomata.tex` in the working directory is overwritten on each call.
        /// </summary>
        [CompilationArgumentCounts(new int[] { 1, 1, 1, 1, 1, 1 })]
        public static void RandomAutomataDeterminizationExamples(System.Random rand, FSharpList<string> inVars, FSharpList<string> stVars, int stLen, int trLen, int numProblems)
        {
            // State variables come first in vars, so positions 0..stVars.Length-1 are state
            // variables and the rest are inputs; every slice below depends on this order. For
            // example, stVars [p;q] and inVars [a] give vars [p;q;a].
            var vars = Operators.op_Append(stVars, inVars);
            var varqs = Microsoft.FSharp.Collections.ListModule.Map<string, Cyvenia.Core.Names.QName>(StringToQNameConverter.QNameInstance, vars);
            // Despite its name, stLits is built from the slice starting at stVars.Length, which
            // holds the input variables; with the example above it holds only the literal for a.
            var stLits = Microsoft.FSharp.Collections.ListModule.Map<Cyvenia.Core.Names.QName, Cyvenia.Core.Expressions.BoolExpr>(QNameToBoolVarConverter.BoolVarInstance, varqs.GetSlice(FSharpOption<int>.Some(stVars.Length), null as FSharpOption<int>));
            // The slice 0..stVars.Length-1 includes both ends, so it covers exactly the state
            // variables (p and q above), each mapped through the alternative BoolVar converter.
            var stPrLits = Microsoft.FSharp.Collections.ListModule.Map<Cyvenia.Core.Names.QName, Cyvenia.Core.Expressions.BoolExpr>(QNameToBoolVarAltConverter.BoolVarAltInstance, varqs.GetSlice(FSharpOption<int>.Some(0), FSharpOption<int>.Some(checked(stVars.Length - 1))));
            // A second copy of each state literal is passed through the next converter; these
            // next-state literals are what the transition relation may refer to.
            var stNxLits = Microsoft.FSharp.Collections.ListModule.Map<Cyvenia.Core.Expressions.BoolExpr, Cyvenia.Core.Expressions.BoolExpr>(BoolExprToNextConverter.BoolNextInstance, stPrLits);
            // Transition formulas draw from current-state, input and next-state literals together,
            // in that order; with the example the pool holds five literals: p, q, a and the next
            // forms of p and q.
            var trLits = Operators.op_Append(stPrLits, Operators.op_Append(stLits, stNxLits));

            // The path is relative, so the file is created in the current working directory and
            // any earlier file of that name is replaced.
            var fout = new System.IO.StreamWriter("RandomAutomata.tex");
            // The preamble is written once, before any example; every section below assumes the
            // document is already open.
            Microsoft.FSharp.Core.PrintfModule.PrintFormatToTextWriter(fout, new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.Unit, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>("\\documentclass{scrarticle}\n"));
            Microsoft.FSharp.Core.PrintfModule.PrintFormatToTextWriter(fout, new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.Unit, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>("\\usepackage{graphicx}\n"));
            // Defines \next so that \next{x} typesets as x followed by a prime.
            Microsoft.FSharp.Core.PrintfModule.PrintFormatToTextWriter(fout, new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.Unit, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>("\\newcommand{\\next}[1]{#1'}\n"));
            Microsoft.FSharp.Core.PrintfModule.PrintFormatToTextWriter(fout, new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.Unit, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>("\\begin{document}\n\n"));
            Microsoft.FSharp.Core.PrintfModule.PrintFormatToTextWriter(fout, new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.Unit, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>("\\setlength{\\itemsep}{-1mm}\n\n"));

            // problem counts kept examples, not draws; it starts at 1 so that it also serves as
            // the example number in the heading.
            int problem = 1;
            // The loop ends only once numProblems examples have been written; with numProblems
            // zero or negative no draw is made, and the file holds just the preamble and
            // \end{document}.
            while (problem <= numProblems)
            {
                // The initial and accepting formulas use only current-state literals, each with
                // size stLen, while the transition formula uses the wider pool with size trLen;
                // rand is shared, so the three draws consume the generator in this order.
                var initial = RandomPropLogic(rand, Microsoft.FSharp.Collections.ArrayModule.OfList<Cyvenia.Core.Expressions.BoolExpr>(stPrLits), stLen);
                var accept = RandomPropLogic(rand, Microsoft.FSharp.Collections.ArrayModule.OfList<Cyvenia.Core.Expressions.BoolExpr>(stPrLits), stLen);
                var transition = RandomPropLogic(rand, Microsoft.FSharp.Collections.ArrayModule.OfList<Cyvenia.Core.Expressions.BoolExpr>(trLits), trLen);
                // sqLits holds the input-variable literals (see stLits above); emptyLits is an
                // empty set passed in the second constructor slot.
                var sqLits = new FSharpSet<Cyvenia.Core.Expressions.BoolExpr>(stLits);
                var emptyLits = new FSharpSet<Cyvenia.Core.Expressions.BoolExpr>(FSharpList<Cyvenia.Core.Expressions.BoolExpr>.Empty);

                Cyvenia.Core.Specifications.AutomatonSymb symbaut;
                // Maps the names of the state variables to their name indices, using the same
                // 0..stVars.Length-1 range as stPrLits.
                var stSet = new FSharpSet<int>(Microsoft.FSharp.Collections.ListModule.Map<string,int>(StringToNameIndexConverter.NameIndexInstance, vars.GetSlice(FSharpOption<int>.Some(0), FSharpOption<int>.Some(checked(stVars.Length - 1)))));
                // The symbolic automaton is given an empty set in its sixth slot and acceptance
                // kind G; only the three drawn formulas change between iterations.
                symbaut = new Cyvenia.Core.Specifications.AutomatonSymb(sqLits, emptyLits, stSet, initial, transition, new FSharpSet<Cyvenia.Core.Expressions.BoolExpr>(FSharpList<Cyvenia.Core.Expressions.BoolExpr>.Empty), accept, Cyvenia.Core.Specifications.AcceptanceType.G);
                // The conversion returns a tuple. Only two of its items are used here: the third
                // item, which StateMapFormatter uses to label states, and the fourth, the explicit
                // automaton.
                var conv = Cyvenia.Analysis.Automata.AutoSymb2AutoExpl(symbaut);
                var init2labels = conv.Item3;
                var automaton = conv.Item4;
                // A draw with no initial or no accepting state writes nothing and does not advance
                // problem, so the next iteration draws again.
                if (!(automaton.InitStates.IsEmpty) && !(automaton.AcceptStates.IsEmpty))
                {
                    // Only a kept draw gets a section, numbered before the counter moves on.
                    Microsoft.FSharp.Core.PrintfModule.PrintFormatToTextWriter(fout, new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.Unit, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>("%% =====================================================\n"));
                    // FSPrintf is the int-taking format type; Invoke supplies problem, so the
                    // first kept draw is headed Example 1.
                    Microsoft.FSharp.Core.PrintfModule.PrintFormatToTextWriter(fout, new FSPrintf("\\section{Example %d}\n")).Invoke(problem);
                    // In an F# format string %% prints a single %, so these rule lines become
                    // LaTeX comments that only frame the section in the source.
                    Microsoft.FSharp.Core.PrintfModule.PrintFormatToTextWriter(fout, new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.Unit, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>("%% =====================================================\n"));
                    // checked makes an overflow of the counter throw instead of wrapping.
                    problem = checked(problem + 1);

                    // The variable lists are read back from the built automaton's atomsVars and
                    // complVars rather than from the arguments, and joined with commas, for
                    // example p,q.
                    var stVarText = System.String.Join(",", Microsoft.FSharp.Collections.SetModule.Map<int, string>(NameIndexToStringConverter.IndexNameInstance, symbaut.atomsVars));
                    var inVarText = System.String.Join(",", Microsoft.FSharp.Collections.SetModule.Map<Cyvenia.Core.Expressions.BoolExpr, string>(BoolExprToStringConverter.BoolExprStringInstance, symbaut.complVars));
                    Microsoft.FSharp.Core.PrintfModule.PrintFormatToTextWriter(fout, new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.Unit, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>("\\subsection{Symbolic Representation}\n"));
                    Microsoft.FSharp.Core.PrintfModule.PrintFormatToTextWriter(fout, new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.Unit, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>("\\begin{itemize}\n"));
                    Microsoft.FSharp.Core.PrintfModule.PrintFormatToTextWriter(fout, new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<string,Microsoft.FSharp.Core.Unit>,System.IO.TextWriter,Microsoft.FSharp.Core.Unit,Microsoft.FSharp.Core.Unit,string>("\\item state variables: $%s$\n")).Invoke(stVarText);
                    Microsoft.FSharp.Core.PrintfModule.PrintFormatToTextWriter(fout, new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<string,Microsoft.FSharp.Core.Unit>,System.IO.TextWriter,Microsoft.FSharp.Core.Unit,Microsoft.FSharp.Core.Unit,string>("\\item input variables: $%s$\n")).Invoke(inVarText);
                    // Each formula is typeset by BoolExpr2Latex inside $...$, so the returned
                    // string must be valid math-mode LaTeX.
                    Microsoft.FSharp.Core.PrintfModule.PrintFormatToTextWriter(fout, new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<string,Microsoft.FSharp.Core.Unit>,System.IO.TextWriter,Microsoft.FSharp.Core.Unit,Microsoft.FSharp.Core.Unit,string>("\\item initial states: $%s$\n")).Invoke(Cyvenia.Core.Expressions.BoolExpr2Latex(initial));
                    Microsoft.FSharp.Core.PrintfModule.PrintFormatToTextWriter(fout, new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<string,Microsoft.FSharp.Core.Unit>,System.IO.TextWriter,Microsoft.FSharp.Core.Unit,Microsoft.FSharp.Core.Unit,string>("\\item transition relation: $%s$\n")).Invoke(Cyvenia.Core.Expressions.BoolExpr2Latex(transition));
                    Microsoft.FSharp.Core.PrintfModule.PrintFormatToTextWriter(fout, new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<string,Microsoft.FSharp.Core.Unit>,System.IO.TextWriter,Microsoft.FSharp.Core.Unit,Microsoft.FSharp.Core.Unit,string>("\\item accepting states: $%s$\n")).Invoke(Cyvenia.Core.Expressions.BoolExpr2Latex(accept));
                    Microsoft.FSharp.Core.PrintfModule.PrintFormatToTextWriter(fout, new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.Unit, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>("\\end{itemize}\n"));

                    // problem has already been advanced above, so the example headed Example 1 is
                    // named Automaton2, the next Automaton3, and so on; the name prefixes all
                    // three graphs of this example.
                    string name = "Automaton" + problem.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    // States of the explicit automaton are ints; print_fn turns each one into a
                    // label, using the data taken from the conversion.
                    FSharpFunc<int, string> print_fn = new StateMapFormatter(init2labels);
                    Microsoft.FSharp.Core.PrintfModule.PrintFormatToTextWriter(fout, new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.Unit, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>("\\subsection{Explicit Representation}\n"));
                    // Writes the explicit automaton under the plain name; the two determinized
                    // versions below reuse the name with the suffixes _RS and _BP, so the three
                    // graphs get distinct names.
                    WriteAutomatonDot<int, int, int>(fout, name, print_fn, automaton);

                    // The result is a triple, and the three assignments below rely on its order:
                    // first the deadends, second the finally-deadends, third the reachable states.
                    var specials = Cyvenia.Analysis.Automata.ComputeSpecialStatesAutoExpl<int,int,int>(automaton);
                    var reachables = specials.Item3;
                    var finalDeadends = specials.Item2;
                    var deadends = specials.Item1;

                    Microsoft.FSharp.Core.PrintfModule.PrintFormatToTextWriter(fout, new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.Unit, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>("\\begin{itemize}\n"));
                    // Each set is printed inside literal braces; the doubled backslashes in the
                    // format produce \{ and \} in the LaTeX.
                    Microsoft.FSharp.Core.PrintfModule.PrintFormatToTextWriter(fout, new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<string,Microsoft.FSharp.Core.Unit>,System.IO.TextWriter,Microsoft.FSharp.Core.Unit,Microsoft.FSharp.Core.Unit,string>("\\item initial states: $\\{%s\\}$\n")).Invoke(FormatSet<int>(automaton.InitStates));
                    Microsoft.FSharp.Core.PrintfModule.PrintFormatToTextWriter(fout, new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<string,Microsoft.FSharp.Core.Unit>,System.IO.TextWriter,Microsoft.FSharp.Core.Unit,Microsoft.FSharp.Core.Unit,string>("\\item accepting states: $\\{%s\\}$\n")).Invoke(FormatSet<int>(automaton.AcceptStates));
                    Microsoft.FSharp.Core.PrintfModule.PrintFormatToTextWriter(fout, new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<string,Microsoft.FSharp.Core.Unit>,System.IO.TextWriter,Microsoft.FSharp.Core.Unit,Microsoft.FSharp.Core.Unit,string>("\\item reachable states: $\\{%s\\}$\n")).Invoke(FormatSet<int>(reachables));
                    Microsoft.FSharp.Core.PrintfModule.PrintFormatToTextWriter(fout, new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<string,Microsoft.FSharp.Core.Unit>,System.IO.TextWriter,Microsoft.FSharp.Core.Unit,Microsoft.FSharp.Core.Unit,string>("\\item deadend states: $\\{%s\\}$\n")).Invoke(FormatSet<int>(deadends));
                    Microsoft.FSharp.Core.PrintfModule.PrintFormatToTextWriter(fout, new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<string,Microsoft.FSharp.Core.Unit>,System.IO.TextWriter,Microsoft.FSharp.Core.Unit,Microsoft.FSharp.Core.Unit,string>("\\item finally deadend states: $\\{%s\\}$\n")).Invoke(FormatSet<int>(finalDeadends));
                    Microsoft.FSharp.Core.PrintfModule.PrintFormatToTextWriter(fout, new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.Unit, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>("\\end{itemize}\n"));

                    Microsoft.FSharp.Core.PrintfModule.PrintFormatToTextWriter(fout, new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.Unit, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>("\\subsection{Subset Determinization}\n"));
                    // Subset determinization yields states that are sets of original states, so
                    // the set formatter labels them instead of print_fn.
                    var resSub = Cyvenia.Analysis.Automata.DetSubsetExpl<int,int,int>(automaton);
                    WriteAutomatonDot<FSharpSet<int>, int, int>(fout, name + "_RS", GetSetFormatter<int>(), resSub);

                    Microsoft.FSharp.Core.PrintfModule.PrintFormatToTextWriter(fout, new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.Unit, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>("\\subsection{Breakpoint Determinization}\n"));
                    // Breakpoint determinization yields states that are pairs of state sets, which
                    // the pair formatter labels.
                    var resBP = Cyvenia.Analysis.Automata.DetBreakpointExpl<int,int,int>(automaton);
                    WriteAutomatonDot<System.Tuple<FSharpSet<int>, FSharpSet<int>>, int, int>(fout, name + "_BP", GetSetPairFormatter<int,int>(), resBP);
                    // Each example ends on its own page.
                    Microsoft.FSharp.Core.PrintfModule.PrintFormatToTextWriter(fout, new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.Unit, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>("\\newpage\n\n\n\n"));
                }
            }

            // Written after the loop. Close then flushes the writer, so the file is complete only
            // once the method returns normally.
            Microsoft.FSharp.Core.PrintfModule.PrintFormatToTextWriter(fout, new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.Unit, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>("\\end{document}\n"));
            fout.Close();
        }
    }
}
