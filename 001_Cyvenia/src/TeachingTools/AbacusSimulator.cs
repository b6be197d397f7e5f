using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Cyvenia.MiniC;
using static Cyvenia.MiniC.Abacus;
using System.CodeDom.Compiler;
using System.Linq;

#nullable enable
namespace Cyvenia.TeachingTools {
  public static partial class AbacusSim {
    /// <summary>
    /// Counts 1 when memAccessPos points one past instruction i and cacheHit holds true, e.g. memAccessPos 5 matches row
    /// 4.
    /// </summary>
    internal static int CountCacheHits(int i, AbacusState state) {
      return state.memAccessPos - 1 == i && state.cacheHit is { Value: true } ? 1 : 0;
    }
    /// <summary>
    /// Same memAccessPos match but with cacheHit false; a state whose cacheHit has no value counts for neither.
    /// </summary>
    internal static int CountCacheMisses(int i, AbacusState state)
    {
      return state.memAccessPos-1==i && state.cacheHit is {Value:false} ? 1 : 0;
    }

    internal static void printAnalysis(AbacusContext context) {
      context.Output.WriteLine("<div class=\"analysis\">");
      context.Output.WriteLine("\t<table>");
      // The indent rises after the table tag and falls again before its closing tag, so the two
      // changes must stay paired.
      context.Output.Indent += 2;
      context.Output.WriteLine("<thead>");
      context.Output.WriteLine("\t<tr><td></td><td>instruction</td><td>times</td><td>branch/nobranch</td><td>cache hits/misses</td></tr>");
      context.Output.WriteLine("</thead>");
      context.Output.WriteLine("<tbody>");

      for (int i = 0; i < context.InstrArray.Length; i++) {
        context.Output.WriteLine("\t<tr>");
        // D2 pads the index to two digits, e.g. 7 prints as 07.
        context.Output.Write($"\t\t<td>{i:D2}</td>");
        context.Output.Write("\t\t<td class=\"instruction\">");
        context.Output.Write(context.InstrArray[i].ToString());
        context.Output.WriteLine("</td>");
        context.Output.Write("\t\t<td>");
        {
          var executions = context.Simulation.executions[i];
          var stalls = context.Simulation.stalls[i];
          context.Output.Write($"{executions} + {stalls} nops");
        }
        context.Output.WriteLine("</td>");
        context.Output.Write("\t\t<td>");
        // Only branching instructions fill this cell; other rows leave it empty.
        if (Types.GetInstructionClass(context.InstrArray[i]).Tag == InstructionClassTag.Branching) {
          var taken = context.Simulation.taken[i];
          // Not-taken is derived as runs minus taken, e.g. executions 10 and taken 3 print 3/7.
          var nottaken = context.Simulation.executions[i] - taken;
          context.Output.Write($"{taken}/{nottaken}");
        }
        context.Output.WriteLine("</td>");
        context.Output.Write("\t\t<td>");
        // Reduce throws on an empty array, so states must hold at least one state.
        int A = ArrayModule.Reduce(FuncConvert.FromFunc<int, int, int>((l, r) => l+r), context.Simulation.states.Select(state => CountCacheHits(i, state)).ToArray());
        int B = ArrayModule.Reduce(FuncConvert.FromFunc<int, int, int>((l, r) => l+r), context.Simulation.states.Select(state => CountCacheMisses(i, state)).ToArray());
        // The cell stays empty when no state matched this row.
        if (A + B > 0)
        {
          context.Output.Write($"{A}/{B}");
        }
        context.Output.WriteLine("</td>");
        context.Output.WriteLine("\t</tr>");
      }

      context.Output.WriteLine("</tbody>");
      context.Output.Indent -= 2;
      context.Output.WriteLine("\t</table>");
      context.Output.WriteLine("</div>");
    }
  }
}
