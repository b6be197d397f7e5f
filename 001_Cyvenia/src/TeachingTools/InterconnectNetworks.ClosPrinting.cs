/*
 * Prints an HTML report on a three-stage Clos network routing a partial permutation, and the
 * routing table that results. PrintClosConfiguration lists the switch counts and shows the
 * permutation at switch level. It then calls ConfigureClos inside a pre block and keeps the edge
 * set it returns. Next it walks the inputs, asking ExtractMinEdge for a middle-stage switch for
 * each routed input. The edge set is shared through an FSharpRef that ExtractMinEdge shrinks on
 * each call, so the table must be built after ConfigureClos and each edge is handed out once.
 */
using global::System;
using global::System.Collections;
using global::System.Collections.Generic;
using global::System.IO;
using global::System.Runtime.CompilerServices;
using global::System.Runtime.InteropServices;
using global::System.Text.RegularExpressions;
using global::Microsoft.FSharp.Collections;
using global::Microsoft.FSharp.Control;
using global::Microsoft.FSharp.Core;

namespace Cyvenia.TeachingTools
{
    public static partial class InterconnectNetworks
    {
        /// <summary>
        /// Returns the middle value of the smallest edge that EdgeMatcher accepts for (l, r), then
        /// removes (l, t, r) from the shared set so the same tuple is not returned again.
        /// </summary>
        internal static int ExtractMinEdge(FSharpRef<FSharpSet<Tuple<int, int, int>>> edges,
                          int l,
                          int r)
        {
            // The filtered set is a new set; the shared set only changes through the reassignment
            // below.
            FSharpSet<Tuple<int, int, int>> candidates =
              SetModule.Filter<Tuple<int, int, int>>(new InterconnectNetworks.EdgeMatcher(l, r), edges.contents);

            // F# sets order tuples by first item, then second, then third, so this is the smallest
            // candidate under that order. MinElement throws if nothing matched.
            Tuple<int, int, int> e = SetModule.MinElement<Tuple<int, int, int>>(candidates);

            int t = e.Item2;

            edges.contents = edges.contents.Remove(new Tuple<int, int, int>(l, t, r));

            return t;
        }

        /// <summary>
        /// r1, r2 and r3 must be Some and must divide the permutation length for the switch sizes
        /// to come out whole. perm[i] holds the output for input i, or None.
        /// </summary>
        internal static void PrintClosConfiguration(string permString,
                          FSharpOption<int>[] perm,
                          FSharpOption<int> optr1,
                          FSharpOption<int> optr2,
                          FSharpOption<int> optr3,
                          Unit unitVar)
        {
            // GetValue throws on None, so a missing column size ends the report here.
            int r1 = OptionModule.GetValue<int>(optr1);
            int r2 = OptionModule.GetValue<int>(optr2);
            int r3 = OptionModule.GetValue<int>(optr3);
            int n = perm.Length;
            // n1 is inputs per left switch and n3 is outputs per right switch. For example, with 8
            // inputs and r1 = 4, n1 = 2.
            int n1 = n / r1;
            int n3 = n / r3;
            // This string writer is handed to ConfigureClos, so its trace lands inside the pre
            // block printed around that call.
            FSharpFunc<string, Unit> inline_rad =
              InterconnectNetworks.ConsoleStringWriter.PreWriterInstance;
            PrintfModule.PrintFormatToTextWriter(Console.Out, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("<h2>Configuration of Clos Network</h2>\n"));
            PrintfModule.PrintFormatToTextWriter(Console.Out, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("<p>\n"));
            PrintfModule.PrintFormatToTextWriter(Console.Out, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("The specified Clos network has the following kinds of switches:\n"));
            PrintfModule.PrintFormatToTextWriter(Console.Out, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("<ul>\n"));
            // The counts r1, n1 and r2 fill the three %d slots, describing r1 switches of size n1
            // by r2. The middle and right rows follow the same pattern with r2, r1, r3 and r3, r2,
            // n3.
            FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, Unit>>> arg00_5t = PrintfModule.PrintFormatToTextWriter(Console.Out, new PrintfFormat<FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, Unit>>>, TextWriter, Unit, Unit, Tuple<int, int, int>>("  <li>%d %dx%d switches in the left column</li>\n"));
            FSharpFunc<int, int>.InvokeFast<int, Unit>(new InterconnectNetworks.LeftColumnWriter(arg00_5t), r1, n1, r2);
            FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, Unit>>> arg00_5t_2 = PrintfModule.PrintFormatToTextWriter(Console.Out, new PrintfFormat<FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, Unit>>>, TextWriter, Unit, Unit, Tuple<int, int, int>>("  <li>%d %dx%d switches in the middle column</li>\n"));
            FSharpFunc<int, int>.InvokeFast<int, Unit>(new InterconnectNetworks.MiddleColumnWriter(arg00_5t_2), r2, r1, r3);
            FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, Unit>>> arg00_5t_3 = PrintfModule.PrintFormatToTextWriter(Console.Out, new PrintfFormat<FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, Unit>>>, TextWriter, Unit, Unit, Tuple<int, int, int>>("  <li>%d %dx%d switches in the right column</li>\n"));
            FSharpFunc<int, int>.InvokeFast<int, Unit>(new InterconnectNetworks.RightColumnWriter(arg00_5t_3), r3, r2, n3);
            PrintfModule.PrintFormatToTextWriter(Console.Out, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("</ul>\n"));
            PrintfModule.PrintFormatToTextWriter(Console.Out, new PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit, string>("The partial permutation given is %s,\n")).Invoke(permString);
            PrintfModule.PrintFormatToTextWriter(Console.Out, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>(" which means the following routes among the switches:\n"));
            PrintfModule.PrintFormatToTextWriter(Console.Out, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("<table>\n"));
            PrintfModule.PrintFormatToTextWriter(Console.Out, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("  <tr>"));
            // The loop is guarded by the bound check, so an empty permutation prints an empty
            // header row.
            int n2 = checked(n - 1);
            int i = 0;
            if (n2 >= i)
            {
                do
                {
                    // Prints the left switch owning input i. With n1 = 2, inputs 0 to 7 give 0, 0,
                    // 1, 1, 2, 2, 3, 3.
                    PrintfModule.PrintFormatToTextWriter(Console.Out, new PrintfFormat<FSharpFunc<int, Unit>, TextWriter, Unit, Unit, int>("<th>%d</th>")).Invoke(i / n1);
                    ++i;
                }
                while (i != n2 + 1);
            }
            PrintfModule.PrintFormatToTextWriter(Console.Out, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("</tr>\n"));
            PrintfModule.PrintFormatToTextWriter(Console.Out, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("  <tr>"));
            int k = 0;
            int num4 = checked(n - 1);
            if (num4 >= k)
            {
                string u;
                int num1;
                do
                {
                    try
                    {
                        // Prints the right switch of input k's destination. A None entry makes
                        // GetValue throw, and any exception here prints a bottom mark instead.
                        num1 = OptionModule.GetValue<int>(perm[k]) / n3;
                        u = num1.ToString((string)null, (global::System.IFormatProvider)global::System.Globalization.CultureInfo.InvariantCulture);
                    }
                    catch (global::System.Exception)
                    {
                        u = "⊥";
                    }
                    PrintfModule.PrintFormatToTextWriter(Console.Out, new PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit, string>("  <td>%s</td>")).Invoke(u);
                    ++k;
                }
                while (k != num4 + 1);
            }
            PrintfModule.PrintFormatToTextWriter(Console.Out, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("</tr>\n"));
            PrintfModule.PrintFormatToTextWriter(Console.Out, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("</table>\n"));
            PrintfModule.PrintFormatToTextWriter(Console.Out, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("</p>\n"));
            PrintfModule.PrintFormatToTextWriter(Console.Out, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("<pre>\n"));
            // The returned edge set is wrapped in a ref cell so that ExtractMinEdge can remove
            // edges across loop iterations.
            FSharpRef<FSharpSet<Tuple<int, int, int>>> edges =
              new FSharpRef<FSharpSet<Tuple<int, int, int>>>(ConfigureClos(InterconnectNetworks.GetStateUpdater<int>(), inline_rad, r1, r2, r3, perm));
            PrintfModule.PrintFormatToTextWriter(Console.Out, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("</pre>\n"));
            PrintfModule.PrintFormatToTextWriter(Console.Out, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("<h4>Final Routing Table</h4>\n"));
            PrintfModule.PrintFormatToTextWriter(Console.Out, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("<p>\n"));
            PrintfModule.PrintFormatToTextWriter(Console.Out, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("Address s.i means i-th local address of switch s.\n"));
            PrintfModule.PrintFormatToTextWriter(Console.Out, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("</p>\n"));
            PrintfModule.PrintFormatToTextWriter(Console.Out, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("<table>\n"));
            PrintfModule.PrintFormatToTextWriter(Console.Out, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("  <tr><th>i</th>"));
            PrintfModule.PrintFormatToTextWriter(Console.Out, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("<th>lft.in</th><th>lft.out</th>"));
            PrintfModule.PrintFormatToTextWriter(Console.Out, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("<th>mid.in</th><th>mid.out</th>"));
            PrintfModule.PrintFormatToTextWriter(Console.Out, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("<th>rgt.in</th><th>rgt.out</th>"));
            PrintfModule.PrintFormatToTextWriter(Console.Out, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("<th>p[i]</th>"));
            PrintfModule.PrintFormatToTextWriter(Console.Out, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("</tr>\n"));
            int j = 0;
            int num12 = checked(n - 1);
            if (num12 >= j)
            {
                do
                {
                    // F# represents None as null, so this skips inputs with no destination and
                    // they get no table row.
                    if (!LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<FSharpOption<int>>(perm[j], (FSharpOption<int>)null))
                    {
                        // The route runs from left switch j / n1 to right switch perm[j] / n3.
                        int left = j / n1;
                        int right = OptionModule.GetValue<int>(perm[j]) / n3;
                        // The middle switch is drawn from the remaining edges. An input whose
                        // left/right pair has no edge left makes MinElement throw.
                        int routing = InterconnectNetworks.ExtractMinEdge(edges, left, right);

                        PrintfModule.PrintFormatToTextWriter(Console.Out, new PrintfFormat<FSharpFunc<int, Unit>, TextWriter, Unit, Unit, int>("  <tr><th>%d</th>")).Invoke(j);
                        FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, Unit>>>> arg00_6e = PrintfModule.PrintFormatToTextWriter(Console.Out, new PrintfFormat<FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, Unit>>>>, TextWriter, Unit, Unit, Tuple<int, int, int, int>>("<td>%d.%d</td><td>%d.%d</td>"));
                        // The left switch receives on its local port j % n1 and sends out on the
                        // port numbered by the chosen middle switch. For example, j = 5 with n1 =
                        // 2 and middle 0 prints 2.1 and 2.0.
                        FSharpFunc<int, int>.InvokeFast<int, int, Unit>(new InterconnectNetworks.FirstRouteCellWriter(arg00_6e), left, j % n1, left, routing);
                        FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, Unit>>>> arg00_6e_2 = PrintfModule.PrintFormatToTextWriter(Console.Out, new PrintfFormat<FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, Unit>>>>, TextWriter, Unit, Unit, Tuple<int, int, int, int>>("<td>%d.%d</td><td>%d.%d</td>"));
                        // The middle switch takes the route in on the port of its left switch and
                        // out on the port of its right switch.
                        FSharpFunc<int, int>.InvokeFast<int, int, Unit>(new InterconnectNetworks.SecondRouteCellWriter(arg00_6e_2), routing, left, routing, right);
                        FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, Unit>>>> arg00_6e_3 = PrintfModule.PrintFormatToTextWriter(Console.Out, new PrintfFormat<FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, Unit>>>>, TextWriter, Unit, Unit, Tuple<int, int, int, int>>("<td>%d.%d</td><td>%d.%d</td>"));
                        // The right switch receives on the middle switch's port and delivers on
                        // local port perm[j] % n3. For example, perm[5] = 2 with n3 = 2 and middle
                        // 0 gives 1.0 and 1.0.
                        FSharpFunc<int, int>.InvokeFast<int, int, Unit>(new InterconnectNetworks.ThirdRouteCellWriter(arg00_6e_3), right, routing, right, OptionModule.GetValue<int>(perm[j]) % n3);
                        PrintfModule.PrintFormatToTextWriter(Console.Out, new PrintfFormat<FSharpFunc<int, Unit>, TextWriter, Unit, Unit, int>("<td>%d</td>")).Invoke(OptionModule.GetValue<int>(perm[j]));
                        PrintfModule.PrintFormatToTextWriter(Console.Out, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("</tr>\n"));
                    }
                    ++j;
                }
                while (j != num12 + 1);
            }
            PrintfModule.PrintFormatToTextWriter(Console.Out, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("</table>\n"));
        }
    }
}
