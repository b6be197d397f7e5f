/*
 * Renders HTML navigation for an abacus simulation report into context.Output: a nav bar with one
 * link per recorded step, and an overview table that lists each instruction with a link to a step
 * found by FindFirstOccurrenceStep. Both writers build anchors as context.IdPrefix plus "_step"
 * and a number, so their links target the same anchor scheme. FormatHexBytes separately turns a
 * byte block into dotted hex text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using static Cyvenia.MiniC.Abacus;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace Cyvenia.TeachingTools
{
  public static partial class AbacusSim
  {
    /// <summary>
    /// Writes a fixed overview link, then one list item per entry in context.Simulation.steps, then
    /// an ERROR item when the simulation's error flag is set.
    /// </summary>
    internal static void printNavBar(AbacusSim.AbacusContext context)
    {
      FSharpTypeFunc navEntryFormat = (FSharpTypeFunc) new AbacusSim.ContextTypeFunc(context);
      context.Output.WriteLine("<div class=\"navbar\">");
      context.Output.WriteLine("\t<ul>");
      context.Output.WriteLine("\t\t<li><a href=\"#\">overview</a></li>");
      context.Output.WriteLine("\t\t<li>steps:</li>");
      // The indent is raised only around the step entries and lowered again after the error item;
      // the two changes must stay balanced, or everything written later stays shifted.
      context.Output.Indent += 2;
      for (int index = 0; index < context.Simulation.steps.Length; ++index)
      {
        FSharpFunc<PrintfFormat<FSharpFunc<string, FSharpFunc<int, Unit>>, TextWriter, Unit, Unit>, FSharpFunc<string, FSharpFunc<int, Unit>>> printFormat = (FSharpFunc<PrintfFormat<FSharpFunc<string, FSharpFunc<int, Unit>>, TextWriter, Unit, Unit>, FSharpFunc<string, FSharpFunc<int, Unit>>>) (object) navEntryFormat.Specialize<FSharpFunc<string, FSharpFunc<int, Unit>>>();
        // Each link's target is IdPrefix + "_step" + index and its label is the index padded to
        // two digits, e.g. prefix "p" and index 4 give href "#p_step4" and text "04".
        FSharpFunc<PrintfFormat<FSharpFunc<string, FSharpFunc<int, Unit>>, TextWriter, Unit, Unit, Tuple<string, int>>, string>.InvokeFast<int, Unit>(new AbacusSim.NavStepLinkWriter(context), new PrintfFormat<FSharpFunc<string, FSharpFunc<int, Unit>>, TextWriter, Unit, Unit, Tuple<string, int>>("<li><a href=\"#%s\">%02d</a></li>"), context.IdPrefix + PrintfModule.PrintFormatToStringThen<FSharpFunc<int, string>>(new PrintfFormat<FSharpFunc<int, string>, Unit, string, string, int>("_step%d")).Invoke(index), index);
      }
      // Checked after the loop, so the error item always follows the last step link.
      if (context.Simulation.error)
        context.Output.WriteLine("<li class=\"error\">ERROR</li>");
      context.Output.Indent -= 2;
      context.Output.WriteLine("\t</ul>");
      context.Output.WriteLine("</div>");
    }

    internal static FSharpFunc<AbacusState, bool> CreateStatePredicate(int num) => new AbacusSim.RegisterValueTest(num);

    /// <summary>
    /// Returns Some(0) for num 0 without looking at any step, which matches the start link to
    /// "_step0" in printStepOverview. Otherwise it returns the 1-based position of the first step
    /// that the predicate accepts, or None (null) when no step does.
    /// </summary>
    internal static FSharpOption<int> FindFirstOccurrenceStep(
      AbacusSim.AbacusContext context,
      int num)
    {
      if (num == 0)
        return FSharpOption<int>.Some(0);
      FSharpFunc<AbacusState, bool> valueFilter = AbacusSim.CreateStatePredicate(num);
      AbacusState[] array = context.Simulation.steps;
      if (array == null)
        throw new ArgumentNullException(nameof (array));
      bool flag = false;
      int index;
      // The loop stops at the first match and only settles whether any match exists; its index is
      // not used afterwards.
      for (index = 0; !flag && index < array.Length; ++index)
        flag = valueFilter.Invoke(array[index]);
      // FindIndex scans again with a new predicate to get the 0-based position, and 1 is added
      // under checked arithmetic; a first match at steps[2] gives Some(3).
      return !flag ? (FSharpOption<int>) null : FSharpOption<int>.Some(checked (ArrayModule.FindIndex<AbacusState>(AbacusSim.CreateStatePredicate(num), context.Simulation.steps) + 1));
    }

    /// <summary>
    /// Writes a table with an optional start link, a header row, and one row per instruction in
    /// context.InstrArray.
    /// </summary>
    internal static void printStepOverview(AbacusSim.AbacusContext context)
    {
      FSharpTypeFunc tableHeadFormat = (FSharpTypeFunc) new AbacusSim.LineWriterFactory(context);
      FSharpTypeFunc headFormat = (FSharpTypeFunc) new AbacusSim.StepPrintfFunc(context);
      context.Output.WriteLine("<div class=\"step default\">");
      context.Output.WriteLine("\t<table class=\"step\">");
      context.Output.Indent += 2;
      context.Output.WriteLine("<thead>");
      // The start link to "_step0" is written only when at least one step was recorded.
      if (context.Simulation.steps.Length > 0)
      {
        FSharpFunc<PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit>, FSharpFunc<string, Unit>> printFormat0 = (FSharpFunc<PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit>, FSharpFunc<string, Unit>>) (object) tableHeadFormat.Specialize<FSharpFunc<string, Unit>>();
        FSharpFunc<PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit, string>, string>.InvokeFast<Unit>(new AbacusSim.StartLinkWriter(context), new PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit, string>("\t<tr><td colspan=\"2\"></td><td><a href=\"#%s\">start</a></td></tr>"), context.IdPrefix + "_step0");
      }
      context.Output.WriteLine("\t<tr><td></td><td>instruction</td><td>first occurence in step</td>");
      context.Output.WriteLine("</thead>");
      context.Output.WriteLine("<tbody>");
      for (int index1 = 0; index1 < context.InstrArray.Length; ++index1)
      {
        context.Output.Write("\t<tr>");
        FSharpFunc<PrintfFormat<FSharpFunc<int, Unit>, TextWriter, Unit, Unit>, FSharpFunc<int, Unit>> printFormat1 = (FSharpFunc<PrintfFormat<FSharpFunc<int, Unit>, TextWriter, Unit, Unit>, FSharpFunc<int, Unit>>) (object) headFormat.Specialize<FSharpFunc<int, Unit>>();
        FSharpFunc<PrintfFormat<FSharpFunc<int, Unit>, TextWriter, Unit, Unit, int>, int>.InvokeFast<Unit>(new AbacusSim.CellIndexWriter(context), new PrintfFormat<FSharpFunc<int, Unit>, TextWriter, Unit, Unit, int>("<td>%02d</td>"), index1);
        FSharpFunc<PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit>, FSharpFunc<string, Unit>> printFormat2 = (FSharpFunc<PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit>, FSharpFunc<string, Unit>>) (object) headFormat.Specialize<FSharpFunc<string, Unit>>();
        FSharpFunc<PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit, string>, string>.InvokeFast<Unit>(new AbacusSim.InstructionCellWriter(context), new PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit, string>("<td class=\"instruction\">%s</td>"), context.InstrArray[index1].ToString());
        context.Output.Write("<td>");
        // The instruction's own index is passed as num, so instruction 0 always links to step 0.
        FSharpOption<int> fsharpOption = AbacusSim.FindFirstOccurrenceStep(context, index1);
        // None leaves the third cell empty, but the cell is still opened and closed so every row
        // keeps three cells.
        if (fsharpOption != null)
        {
          int num = fsharpOption.Value;
          FSharpFunc<PrintfFormat<FSharpFunc<string, FSharpFunc<int, Unit>>, TextWriter, Unit, Unit>, FSharpFunc<string, FSharpFunc<int, Unit>>> printFormat3 = (FSharpFunc<PrintfFormat<FSharpFunc<string, FSharpFunc<int, Unit>>, TextWriter, Unit, Unit>, FSharpFunc<string, FSharpFunc<int, Unit>>>) (object) headFormat.Specialize<FSharpFunc<string, FSharpFunc<int, Unit>>>();
          // For num 3 this writes a link to "#" + IdPrefix + "_step3" with the text " 3 ".
          FSharpFunc<PrintfFormat<FSharpFunc<string, FSharpFunc<int, Unit>>, TextWriter, Unit, Unit, Tuple<string, int>>, string>.InvokeFast<int, Unit>(new AbacusSim.PairLineFormatter(context), new PrintfFormat<FSharpFunc<string, FSharpFunc<int, Unit>>, TextWriter, Unit, Unit, Tuple<string, int>>("\t<a href=\"#%s\"> %d </a>"), context.IdPrefix + PrintfModule.PrintFormatToStringThen<FSharpFunc<int, string>>(new PrintfFormat<FSharpFunc<int, string>, Unit, string, string, int>("_step%d")).Invoke(num), num);
        }
        context.Output.Write("</td>");
        context.Output.WriteLine("</tr>");
      }
      context.Output.WriteLine("</tbody>");
      context.Output.Indent -= 2;
      context.Output.WriteLine("\t</table>");
      context.Output.WriteLine("</div>");
    }

    /// <summary>
    /// Renders the bytes in reverse order as dot-separated two-digit hex, e.g. [0x01, 0xAB] gives
    /// "AB.01", and an empty array gives "".
    /// </summary>
    internal static string FormatHexBytes(byte[] block)
    {
      byte[] reversed = ArrayModule.Reverse<byte>(block);
      if (reversed == null)
        throw new ArgumentNullException("array");
      string[] parts = new string[reversed.Length];
      for (int index = 0; index < parts.Length; ++index)
        parts[index] = PrintfModule.PrintFormatToStringThen<FSharpFunc<byte, string>>(new PrintfFormat<FSharpFunc<byte, string>, Unit, string, string, byte>("%02X")).Invoke(reversed[index]);
      return StringModule.Concat(".", (IEnumerable<string>) parts);
    }
  }
}
