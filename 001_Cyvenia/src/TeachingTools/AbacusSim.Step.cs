/*
 * Renders one recorded simulation step as an HTML table, with the instruction list, registers,
 * cache lines and main memory side by side. Row i shows entry i of each of these. The step shown
 * is the state at index num, and the pc of the state before it marks the instruction that produced
 * it. Prev and next links point to anchors built from IdPrefix and the neighbouring step numbers.
 * Each Indent increase is paired with a matching decrease, so the writer ends at the indent it
 * started with.
 */
using System.Linq;
using static Cyvenia.MiniC.Abacus;

namespace Cyvenia.TeachingTools;

public static partial class AbacusSim
{
	internal static void printStep(AbacusContext context, int num)
	{
		// Step 0 has no earlier state, so instruction 0 is highlighted; otherwise the pc of state
		// num-1 is the instruction just executed.
		int prev = ((num > 0) ? context.Simulation.states[checked(num - 1)].pc : 0);
		AbacusState state = context.Simulation.states[num];
		// Rows run up to the longest of the four arrays so nothing is cut off, and shorter columns
		// get empty cells; lengths 12, 8, 16 and 32 give max 31, so rows 0 to 31.
		int max = checked(new[] { context.InstrArray.Length, state.regs.Length, state.cache.Length, state.main.Length }.Max() - 1);
		context.Output.WriteLine("<div class=\"step\" id=\"{0}\">", context.IdPrefix + "_step" + num);
		context.Output.WriteLine("\t<table class=\"step\">");
		// This +2 is undone by the -2 after the footer, keeping thead, tbody and tfoot indented
		// under the table tag.
		context.Output.Indent = checked(context.Output.Indent + 2);
		context.Output.WriteLine("<thead>");
		context.Output.Write("\t<tr><td colspan=\"3\">");
		// The first step gets no prev link and the last step gets no next link; their cells stay
		// empty so the header keeps its column spans.
		if (num > 0)
		{
			context.Output.Write("<a href=\"#{0}\">prev</a>", context.IdPrefix + "_step" + checked(num - 1));
		}
		context.Output.Write("</td><td colspan=\"2\">");
		if (num < checked(context.Simulation.states.Length - 1))
		{
			context.Output.Write("<a href=\"#{0}\">next</a>", context.IdPrefix + "_step" + checked(num + 1));
		}
		context.Output.WriteLine("</td></tr>");
		context.Output.WriteLine("\t<tr><td colspan=\"5\">step {0} after instruction [{1}] {2} </td></tr>", num, prev, state.instr);
		context.Output.WriteLine("\t<tr><td>instruction</td><td>register</td><td>tag</td><td>block[set]: cache</td><td>memory</td></tr>");
		context.Output.WriteLine("</thead>");
		context.Output.WriteLine("<tbody>");
		context.Output.Indent = checked(context.Output.Indent + 1);
		for (int i = 0; i <= max; i = checked(i + 1))
		{
			context.Output.WriteLine("<tr>");
			context.Output.Indent = checked(context.Output.Indent + 1);
			if (context.InstrArray.Length > i)
			{
				if (i == prev)
				{
					context.Output.Write("<td class=\"active instruction\">");
				}
				else
				{
					context.Output.Write("<td class=\"instruction\">");
				}
				context.Output.Write("{0:D2}: ", i);
				context.Output.Write(context.InstrArray[i].ToString());
				context.Output.WriteLine("</td>");
			}
			else
			{
				context.Output.WriteLine("<td class=\"instruction\"></td>");
			}
			if (state.regs.Length > i)
			{
				context.Output.Write("<td class=\"register\">");
				context.Output.Write("{0:D2}: ", i);
				context.Output.Write(FormatHexBytes(state.regs[i]));
				context.Output.WriteLine("</td>");
			}
			else
			{
				context.Output.WriteLine("<td class=\"register\"></td>");
			}
			if (state.cache.Length > i)
			{
				// Integer division groups cache lines into blocks; with BlockSize 4, lines 0
				// to 3 show block 00 and line 5 shows block 01.
				int block = i / context.AbcParams.BlockSize;
				cacheBlock cb = state.cache[i];
				context.Output.Write("<td class=\"cache tag\">");
				// The tag is printed as hexadecimal, right-aligned in eight characters, so tags of
				// different lengths line up.
				context.Output.Write("{0,8:X}", cb.tag);
				context.Output.WriteLine("</td>");
				// The valid and dirty flags become extra CSS classes, which the footer legend
				// explains as light gray and gray background.
				context.Output.Write("<td class=\"cache{0}{1}\">", cb.valid ? " valid" : "", cb.dirty ? " dirty" : "");
				context.Output.Write("{0:D2}[{1:D2}]: ", i, block);
				context.Output.Write(FormatHexBytes(cb.data));
				context.Output.WriteLine("</td>");
			}
			else
			{
				context.Output.WriteLine("<td class=\"cache tag\"></td>");
				context.Output.WriteLine("<td class=\"cache\"></td>");
			}
			if (state.main.Length > i)
			{
				context.Output.Write("<td class=\"memory\">");
				context.Output.Write("{0:D2}: ", i);
				context.Output.Write(FormatHexBytes(state.main[i]));
				context.Output.WriteLine("</td>");
			}
			else
			{
				context.Output.WriteLine("<td class=\"memory\"></td>");
			}
			context.Output.Indent = checked(context.Output.Indent - 1);
			context.Output.WriteLine("</tr>");
		}
		context.Output.Indent = checked(context.Output.Indent - 1);
		context.Output.WriteLine("</tbody>");
		context.Output.WriteLine("<tfoot>");
		context.Output.Write("\t<tr>");
		context.Output.Write("<td></td>");
		// The pc and overflow belong to the whole state rather than to any row, so they go in the
		// footer under the register column.
		context.Output.Write("<td>pc: {0:D4}<br />overflow: {1}</td>", state.pc, FormatHexBytes(state.overflow));
		context.Output.Write("<td></td>");
		context.Output.Write("<td>light gray: invalid<br />gray background: dirty</td>");
		context.Output.Write("<td></td></tr>");
		context.Output.WriteLine("</tfoot>");
		context.Output.Indent = checked(context.Output.Indent - 2);
		context.Output.WriteLine("\t</table>");
		context.Output.WriteLine("</div>");
	}
}
