// More of AbacusSim: the statistics tab of the report
// (printStats), the drawing of a program's control flow with its read-after-write conflicts (ProgramConflicts2Dot),
// and the parts of three printing closures.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using static Cyvenia.MiniC.Types;
using static Cyvenia.MiniC.Abacus;

namespace Cyvenia.TeachingTools
{
    public static partial class AbacusSim
    {
        /// <summary>
        /// The statistics of the run: steps, executed instructions, stall cycles, cycles and cycles
        /// per instruction, taken branches, and the cache hits and misses.
        /// </summary>
        internal static void printStats(AbacusContext context)
        {
            SimulationRun run = context.Simulation;
            int executed = run.executions.Sum();
            int stalls = run.stalls.Sum();
            int taken = run.taken.Sum();
            int hits = run.states.Count(s => s.cacheHit != null && s.cacheHit.Value);
            int misses = run.states.Count(s => s.cacheHit != null && !s.cacheHit.Value);
            context.Output.WriteLine("<div class=\"stats\">");
            context.Output.WriteLine("\t<table>");
            context.Output.Indent += 2;
            context.Output.WriteLine("<tbody>");
            context.Output.WriteLine("\t<tr><td>steps</td><td>{0}</td></tr>", run.steps.Length);
            context.Output.WriteLine("\t<tr><td>executed instructions</td><td>{0}</td></tr>", executed);
            context.Output.WriteLine("\t<tr><td>stall cycles (nops)</td><td>{0}</td></tr>", stalls);
            context.Output.WriteLine("\t<tr><td>cycles</td><td>{0}</td></tr>", executed + stalls);
            context.Output.WriteLine("\t<tr><td>cycles per instruction</td><td>{0}</td></tr>",
                executed == 0 ? "-" : ((double)(executed + stalls) / executed).ToString("0.00", CultureInfo.InvariantCulture));
            context.Output.WriteLine("\t<tr><td>taken branches</td><td>{0}</td></tr>", taken);
            context.Output.WriteLine("\t<tr><td>cache hits/misses</td><td>{0}/{1}</td></tr>", hits, misses);
            if (run.error)
                context.Output.WriteLine("\t<tr><td class=\"error\">error</td><td>the run stopped with an error</td></tr>");
            context.Output.WriteLine("</tbody>");
            context.Output.Indent -= 2;
            context.Output.WriteLine("\t</table>");
            context.Output.WriteLine("</div>");
        }

        /// <summary>
        /// The program as a dot graph: a node per instruction, its control flow edges (nextInstr),
        /// and its read-after-write conflicts (i, j, r: instruction j reads register r written by
        /// instruction i) as dashed red edges.
        /// </summary>
        internal static void ProgramConflicts2Dot(FSharpSet<Tuple<int, int, int>> rawConfl, AbacusInstr[] p, FSharpSet<Tuple<int, int>> nextInstr, StreamWriter sw)
        {
            sw.WriteLine("digraph Program {");
            sw.WriteLine("  node [shape=box,fontname=\"monospace\"];");
            for (int i = 0; i < p.Length; i++)
                sw.WriteLine("  i{0} [label=\"{0:D2}: {1}\"];", i, p[i].ToString().Replace("\"", "\\\""));
            foreach (Tuple<int, int> e in nextInstr)
                sw.WriteLine("  i{0} -> i{1};", e.Item1, e.Item2);
            foreach (Tuple<int, int, int> c in rawConfl)
                sw.WriteLine("  i{0} -> i{1} [style=dashed,color=red,label=\"r{2}\"];", c.Item1, c.Item2, c.Item3);
            sw.WriteLine("}");
        }

        internal sealed partial class PrintLineClosureSix
        {
            public AbacusContext context;

            internal PrintLineClosureSix(AbacusContext context)
            {
                this.context = context;
            }
        }

        [Serializable]
        internal sealed class LineWriterSix : FSharpFunc<string, Unit>
        {
            public FSharpFunc<string, Unit> Inner;

            internal LineWriterSix(FSharpFunc<string, Unit> clo1)
            {
                Inner = clo1;
            }

            public override Unit Invoke(string arg10) => Inner.Invoke(arg10);
        }

        internal sealed class FormatToWriter<T> : FSharpFunc<PrintfFormat<T, TextWriter, Unit, Unit>, T>
        {
            public AbacusContext context;
            public BranchRatioPrinter Specializer;

            internal FormatToWriter(AbacusContext context, BranchRatioPrinter specializer)
            {
                this.context = context;
                Specializer = specializer;
            }

            public override T Invoke(PrintfFormat<T, TextWriter, Unit, Unit> format)
            {
                return PrintfModule.PrintFormatToTextWriter<T>(Specializer.context.Output, format);
            }
        }
    }
}
