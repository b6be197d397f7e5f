/*
 * Writes SVG diagrams of multistage switching networks and builds the link lists of such networks
 * one stage at a time. printBanyanPerfectShuffleToSVG turns a matrix of switch states into a grid
 * of switches through DrawSwitch, which uses DrawRect and DrawLine. It then draws the wiring
 * between columns and labels every line. The Build*Links methods split a list of lines into halves
 * and recurse down to two lines. They join the two halves' stage arrays stage by stage and add one
 * outer stage before or after. ShiftNetwork and ArrayAppendMany renumber and flatten stage arrays,
 * SetSpan and StrokeStyle are layout and colour helpers, no method here uses static fields, and
 * SetSpan changes the arrays handed to it.
 */
using System;
using System.IO;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace Cyvenia.TeachingTools
{
    public static partial class InterconnectNetworks
    {
        /// <summary>
        /// Shifts both endpoints by the 20-unit page margin and writes one SVG line with a fixed
        /// thin black stroke; checked arithmetic makes a coordinate within 20 of int.MaxValue throw
        /// OverflowException rather than wrap.
        /// </summary>
        internal static void DrawLine(TextWriter ostr, int x1, int y1, int x2, int y2)
        {
            int num = checked(x1 + 20);
            int num2 = checked(x2 + 20);
            int num3 = checked(y1 + 20);
            int num4 = checked(y2 + 20);
            PrintfFormat<FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>>>, TextWriter, Unit, Unit, Tuple<int, int, int, int, string>> f1 = new PrintfFormat<FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>>>, TextWriter, Unit, Unit, Tuple<int, int, int, int, string>>("<line x1=\"%d\" y1=\"%d\" x2=\"%d\" y2=\"%d\" style=\"%s\"/>\n");
            FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>>> printer = PrintfModule.PrintFormatToTextWriter<FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>>>>(ostr, f1);
            // The values go in the format's order x1, y1, x2, y2, so shifted y1 (num3) comes
            // before shifted x2 (num2).
            FSharpFunc<int, int>.InvokeFast<int, int, string, Unit>(new InterconnectNetworks.CurryBind5(printer), num, num3, num2, num4, "stroke:black;stroke-width:1;stroke-linecap:round;fill-opacity:0.1;stroke-opacity:1.0");
        }

        /// <summary>
        /// Only the corner is shifted by the margin; width and height are sizes and are written as
        /// given.
        /// </summary>
        internal static void DrawRect(TextWriter ostr, int x, int y, int w, int h, string fillColor)
        {
            int num = checked(x + 20);
            int num2 = checked(y + 20);
            PrintfFormat<FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>>>, TextWriter, Unit, Unit, Tuple<int, int, int, int, string>> f1 = new PrintfFormat<FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>>>, TextWriter, Unit, Unit, Tuple<int, int, int, int, string>>("<rect x=\"%d\" y=\"%d\" width=\"%d\" height=\"%d\" style=\"%s\"/>\n");
            FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>>> printer = PrintfModule.PrintFormatToTextWriter<FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>>>>(ostr, f1);
            // fillColor is glued directly in front of the stroke style, so it has to be empty or
            // end in a semicolon, as "fill:red;" does.
            FSharpFunc<int, int>.InvokeFast<int, int, string, Unit>(new InterconnectNetworks.CurryBind5Tail(printer), num, num2, w, h, fillColor + "stroke:black;stroke-width:1;stroke-linecap:round;fill-opacity:0.1;stroke-opacity:1.0");
        }

        /// <summary>
        /// Draws the two-line switch at row i, column j; its upper line sits at y = 40i and its
        /// lower line at 40i + 20, before the margin is added.
        /// </summary>
        internal static void DrawSwitch(TextWriter ostr, int swWidth, int swSize, int colWidth, int i, int j, FSharpOption<bool> state)
        {
            // Some(true) gives red and Some(false) green, while None, which arrives as null, gives
            // no fill; object.Equals compares option values structurally, so a freshly built
            // Some(true) still matches.
            string text = object.Equals(state, FSharpOption<bool>.Some(true)) ? "fill:red;" : (object.Equals(state, FSharpOption<bool>.Some(false)) ? "fill:green;" : "");
            checked
            {
                // With the sizes printBanyanPerfectShuffleToSVG passes (swWidth 36, swSize 28,
                // colWidth 76), switch i=1, j=0 gets a left edge of 40, a right edge of 76 and
                // lines at y 40 and 60, with a box from (44, 36) to (72, 64) that encloses both
                // lines with 4 units to spare.
                int num = j * colWidth + 40;
                int num2 = num + swWidth;
                int num3 = 2 * i * 20;
                int num4 = num3 + 20;
                InterconnectNetworks.DrawRect(ostr, num + 4, num3 - 4, swSize, swSize, text);
                // Four 8-unit stubs join the lines to the box edges; the inner path is drawn below
                // only when the state is set, so a None switch shows stubs alone.
                InterconnectNetworks.DrawLine(ostr, num, num3, num + 2 * 4, num3);
                InterconnectNetworks.DrawLine(ostr, num2 - 2 * 4, num3, num2, num3);
                InterconnectNetworks.DrawLine(ostr, num, num4, num + 2 * 4, num4);
                InterconnectNetworks.DrawLine(ostr, num2 - 2 * 4, num4, num2, num4);
                if (object.Equals(state, FSharpOption<bool>.Some(true)))
                {
                    // Crossed state: each input runs to the opposite output, top-left to
                    // bottom-right and bottom-left to top-right.
                    InterconnectNetworks.DrawLine(ostr, num + 2 * 4, num3, num2 - 2 * 4, num4);
                    InterconnectNetworks.DrawLine(ostr, num + 2 * 4, num4, num2 - 2 * 4, num3);
                    return;
                }
                if (object.Equals(state, FSharpOption<bool>.Some(false)))
                {
                    // Straight state: each line runs through at its own height.
                    InterconnectNetworks.DrawLine(ostr, num + 2 * 4, num3, num2 - 2 * 4, num3);
                    InterconnectNetworks.DrawLine(ostr, num + 2 * 4, num4, num2 - 2 * 4, num4);
                }
            }
        }

        /// <summary>
        /// c is indexed [switch row, column], and p labels the inputs, so it needs at least two
        /// entries per switch row or the label loop indexes past its end; ostr receives a complete
        /// SVG document but is neither flushed nor closed.
        /// </summary>
        [CompilationArgumentCounts(new int[]
        {
            1,
            1,
            1,
            1
        })]
        public static void printBanyanPerfectShuffleToSVG(bool inverse, TextWriter ostr, FSharpOption<int>[] p, FSharpOption<bool>[,] c)
        {
            int length = c.GetLength(0);
            int length2 = c.GetLength(1);
            // 36 is the switch width, 28 the box size and 76 the column pitch, which is a switch
            // plus a 40-unit gap for wiring.
            int num = 20 + 4 * 4;
            int num2 = num - 2 * 4;
            int num3 = num + 40;
            // One spare column and row of room on each side: 4 switch rows by 3 columns gives a
            // 380 by 240 canvas.
            int num4 = checked((length2 + 2) * num3);
            int num5 = checked((length + 2) * 2 * 20);
            PrintfModule.PrintFormatToTextWriter<Unit>(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n"));
            PrintfModule.PrintFormatToTextWriter<Unit>(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("<svg xmlns=\"http://www.w3.org/2000/svg\" version=\"1.1\""));
            FSharpFunc<int, FSharpFunc<int, Unit>> arg = PrintfModule.PrintFormatToTextWriter<FSharpFunc<int, FSharpFunc<int, Unit>>>(ostr, new PrintfFormat<FSharpFunc<int, FSharpFunc<int, Unit>>, TextWriter, Unit, Unit, Tuple<int, int>>(" width=\"%dpx\" height=\"%dpx\">\n"));
            FSharpFunc<int, int>.InvokeFast<Unit>(new InterconnectNetworks.IntPairAction(arg), num4, num5);
            int num6 = length - 1;
            for (int k = 0; k <= num6; k++)
            {
                int num7 = length2 - 1;
                for (int l = 0; l <= num7; l++)
                {
                    InterconnectNetworks.DrawSwitch(ostr, num, num2, num3, k, l, c[k, l]);
                }
            }
            // One shuffle parameter is used per gap between columns: forward it runs 1, 2, …,
            // columns-1, inverse it runs from columns-1 down to 1; ShuffleIndex2's result is taken
            // as the line each wire ends on.
            int num8 = length2 - 1;
            if (!inverse) num8 = 1;
            int num9 = 0;
            int num10 = length2 - 2;
            // The guard turns the do-while into a for loop, so with fewer than two columns no
            // wiring is drawn, and with no rows no wire is drawn.
            if (num10 >= num9)
            {
                do {
                    int num11 = 0;
                    int num12 = checked(2 * length - 1);
                    if (num12 >= num11)
                    {
                        do {
                            int num13 = InterconnectNetworks.ShuffleIndex2(num8, num11);
                            // A wire leaves the right edge of column num9, at (num9+1)*76, and
                            // ends 40 units later at the next column's left edge; line m sits at y
                            // = 20m, matching DrawSwitch's 40i and 40i + 20.
                            int num14 = checked((num9 + 1) * num3);
                            checked
                            {
                                InterconnectNetworks.DrawLine(ostr, num14, num11 * 20, num14 + 40, num13 * 20);
                            }
                            num11++;
                        } while (num11 != num12 + 1);
                    }
                    if (inverse)
                    {
                        num8 = checked(num8 - 1);
                    }
                    else
                    {
                        num8 = checked(num8 + 1);
                    }
                    num9++;
                } while (num9 != num10 + 1);
            }
            int num15 = 0;
            int num16 = checked(2 * length - 1);
            if (num16 >= num15)
            {
                do {
                    int num17 = checked(num15 * 20);
                    string text;
                    // A None label is null and prints as "_"; InvariantCulture keeps the digits
                    // the same whatever the current culture is.
                    if (p[num15] == null)
                    {
                        text = "_";
                    }
                    else
                    {
                        int value = p[num15].Value;
                        text = value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    }
                    string arg2 = text;
                    PrintfFormat<FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>, TextWriter, Unit, Unit, Tuple<int, int, string>> f1 = new PrintfFormat<FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>, TextWriter, Unit, Unit, Tuple<int, int, string>>("<text x=\"2\" y=\"%d\">%d ➜ %s</text>\n");
                    FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>> arg3 = PrintfModule.PrintFormatToTextWriter<FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>>(ostr, f1);
                    // Text is not routed through DrawLine, so the 20-unit margin is added by hand
                    // to put label m at the height of wire m.
                    FSharpFunc<int, int>.InvokeFast<string, Unit>(new InterconnectNetworks.IntPairToStringAction(arg3), checked(num17 + 20), num15, arg2);
                    num15++;
                } while (num15 != num16 + 1);
            }
            int num18 = 0;
            int num19 = checked(2 * length - 1);
            if (num19 >= num18)
            {
                do {
                    // Output labels start 20 units right of the last column's right edge
                    // (columns*76) and show only the line number.
                    int num20 = checked(length2 * num3);
                    int num21 = checked(num18 * 20);
                    PrintfFormat<FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, Unit>>>, TextWriter, Unit, Unit, Tuple<int, int, int>> f2 = new PrintfFormat<FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, Unit>>>, TextWriter, Unit, Unit, Tuple<int, int, int>>("<text x=\"%d\" y=\"%d\">%d</text>\n");
                    FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, Unit>>> arg4 = PrintfModule.PrintFormatToTextWriter<FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, Unit>>>>(ostr, f2);
                    checked
                    {
                        FSharpFunc<int, int>.InvokeFast<int, Unit>(new InterconnectNetworks.CellTextWriter(arg4), num20 + 20, num21 + 20, num18);
                    }
                    num18++;
                } while (num18 != num19 + 1);
            }
            PrintfModule.PrintFormatToTextWriter<Unit>(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("</svg>\n"));
        }

        /// <summary>
        /// Computes 2^n by recursion; n may be 0 to 30, since 2^31 throws OverflowException under
        /// checked, and a negative n never reaches the n == 0 base case.
        /// </summary>
        internal static int Pow2(int n)
        {
            if (n == 0)
            {
                return 1;
            }
            return checked(2 * InterconnectNetworks.Pow2(n - 1));
        }

        /// <summary>
        /// Returns one array of links per stage for the lines in x; stages are built from the
        /// outside in, so the stage joining the two halves comes first.
        /// </summary>
        internal static Tuple<int, int>[][] BuildShuffleLinks(int len, int[] x)
        {
            if (len == 2)
            {
                return new Tuple<int, int>[][]
                {
                    new Tuple<int, int>[] { new Tuple<int, int>(x[0], x[1]) }
                };
            }
            // Splits x into x[0..num-1] and x[num..]; for len 8 these are x[0..3] and x[4..7], and
            // len has to equal x.Length and be a power of two, because Zip and Map2 fail when the
            // halves differ in length.
            int num = len / 2;
            int[] array;
            {
                int num2 = checked(num - 1);
                int num3 = x.Length;
                int num7 = (num2 < num3) ? num2 : (num3 - 1);
                int num8 = num7 + 1;
                array = (num8 <= 0) ? Array.Empty<int>() : new int[num8];
                if (num8 > 0)
                    Array.Copy(x, 0, array, 0, num8);
            }
            int[] array2;
            {
                int num3 = x.Length;
                int num5 = (num >= 0) ? num : 0;
                int num8 = num3 - 1 - num5 + 1;
                array2 = (num8 <= 0) ? Array.Empty<int>() : new int[num8];
                if (num8 > 0)
                    Array.Copy(x, num5, array2, 0, num8);
            }
            // Pairs x[i] with x[num+i]; for x = [0..7] that is (0,4), (1,5), (2,6), (3,7).
            Tuple<int, int>[] first = ArrayModule.Zip<int, int>(array, array2);
            Tuple<int, int>[][] left = InterconnectNetworks.BuildShuffleLinks(num, array);
            Tuple<int, int>[][] right = InterconnectNetworks.BuildShuffleLinks(num, array2);
            // Both halves have equal length, so they recurse to the same depth, and stage k of the
            // left half is combined with stage k of the right.
            Tuple<int, int>[][] second = ArrayModule.Map2<Tuple<int, int>[], Tuple<int, int>[], Tuple<int, int>[]>(InterconnectNetworks.PairMerger.Instance, left, right);
            // The outer stage is put in front of the merged inner stages, giving log2(len) stages
            // in all.
            return ArrayModule.Append<Tuple<int, int>[]>(new Tuple<int, int>[][]
            {
                first
            }, second);
        }

        /// <summary>
        /// Uses the same split and recursion as BuildShuffleLinks but puts the stage joining the
        /// halves last; for len 4 it gives the ArrayMerger combination of [(0,1)] and [(2,3)]
        /// followed by the stage built from [0,1] and [2,3].
        /// </summary>
        internal static Tuple<int, int>[][] BuildBanyanLinks(int len, int[] x)
        {
            if (len == 2)
            {
                return new Tuple<int, int>[][]
                {
                    new Tuple<int, int>[] { new Tuple<int, int>(x[0], x[1]) }
                };
            }
            int num = len / 2;
            int[] array;
            {
                int num2 = checked(num - 1);
                int num3 = x.Length;
                int num7 = (num2 < num3) ? num2 : (num3 - 1);
                int num8 = num7 + 1;
                array = (num8 <= 0) ? Array.Empty<int>() : new int[num8];
                if (num8 > 0)
                    Array.Copy(x, 0, array, 0, num8);
            }
            int[] array2;
            {
                int num3 = x.Length;
                int num5 = (num >= 0) ? num : 0;
                int num8 = num3 - 1 - num5 + 1;
                array2 = (num8 <= 0) ? Array.Empty<int>() : new int[num8];
                if (num8 > 0)
                    Array.Copy(x, num5, array2, 0, num8);
            }
            Tuple<int, int>[][] left = InterconnectNetworks.BuildBanyanLinks(num, array);
            Tuple<int, int>[][] right = InterconnectNetworks.BuildBanyanLinks(num, array2);
            Tuple<int, int>[][] array3 = ArrayModule.Map2<Tuple<int, int>[], Tuple<int, int>[], Tuple<int, int>[]>(InterconnectNetworks.ArrayMerger.Instance, left, right);
            Tuple<int, int>[][] array6 = InterconnectNetworks.BanyanOuterStages(array, array2);
            return ArrayModule.Append<Tuple<int, int>[]>(array3, array6);
        }

        /// <summary>
        /// The stage joining two banyan halves: line i of the first half with line i of the
        /// second, each link with its smaller line first, in ascending order.
        /// </summary>
        internal static Tuple<int, int>[][] BanyanOuterStages(int[] x, int[] y)
        {
            // Zip fails if x and y differ in length, and the sort compares tuples on Item1, then
            // Item2.
            return new Tuple<int, int>[][] { ArrayModule.Sort(ArrayModule.Map(FuncConvert.FromFunc<Tuple<int, int>, Tuple<int, int>>(TransformPair<int>), ArrayModule.Zip(x, y))) };
        }

        /// <summary>
        /// The stage joining two halves of len lines each: line i of the first half with line
        /// len-1-i of the second, each link with its greater line first, in ascending order.
        /// </summary>
        internal static Tuple<int, int>[][] BaseOuterStages(int len, int[] x, int[] y)
        {
            // Index len-1-i walks y backwards, so x and y each need at least len entries; for len
            // 2, x = [0,1] and y = [2,3] give (0,3) and (1,2) before TransformPairB reorders them.
            Tuple<int, int>[] links = new Tuple<int, int>[len];
            for (int i = 0; i < len; i++)
            {
                links[i] = TransformPairB<int>(new Tuple<int, int>(x[i], y[checked(len - 1 - i)]));
            }
            return new Tuple<int, int>[][] { ArrayModule.Sort(links) };
        }

        /// <summary>
        /// Same computation and limits as Pow2.
        /// </summary>
        internal static int TwoPower(int n)
        {
            if (n == 0)
            {
                return 1;
            }
            return checked(2 * InterconnectNetworks.TwoPower(n - 1));
        }

        /// <summary>
        /// Same split and recursion again, combined with ShuffleMerger, and closed by the mirrored
        /// stage from BaseOuterStages over the two halves of num lines each.
        /// </summary>
        internal static Tuple<int, int>[][] BuildBaseLinks(int len, int[] x)
        {
            if (len == 2)
            {
                return new Tuple<int, int>[][]
                {
                    new Tuple<int, int>[] { new Tuple<int, int>(x[0], x[1]) }
                };
            }
            int num = len / 2;
            int[] array;
            {
                int num2 = checked(num - 1);
                int num3 = x.Length;
                int num7 = (num2 < num3) ? num2 : (num3 - 1);
                int num8 = num7 + 1;
                array = (num8 <= 0) ? Array.Empty<int>() : new int[num8];
                if (num8 > 0)
                    Array.Copy(x, 0, array, 0, num8);
            }
            int[] array2;
            {
                int num3 = x.Length;
                int num5 = (num >= 0) ? num : 0;
                int num8 = num3 - 1 - num5 + 1;
                array2 = (num8 <= 0) ? Array.Empty<int>() : new int[num8];
                if (num8 > 0)
                    Array.Copy(x, num5, array2, 0, num8);
            }
            Tuple<int, int>[][] left = InterconnectNetworks.BuildBaseLinks(num, array);
            Tuple<int, int>[][] right = InterconnectNetworks.BuildBaseLinks(num, array2);
            Tuple<int, int>[][] array3 = ArrayModule.Map2<Tuple<int, int>[], Tuple<int, int>[], Tuple<int, int>[]>(InterconnectNetworks.ShuffleMerger.Instance, left, right);
            Tuple<int, int>[][] array6 = InterconnectNetworks.BaseOuterStages(num, array, array2);
            return ArrayModule.Append<Tuple<int, int>[]>(array3, array6);
        }

        /// <summary>
        /// Same computation and limits as Pow2.
        /// </summary>
        internal static int PowerOfTwoValue(int n)
        {
            if (n == 0)
            {
                return 1;
            }
            return checked(2 * InterconnectNetworks.PowerOfTwoValue(n - 1));
        }

        /// <summary>
        /// Counts halvings down to 2, giving k for n = 2^k, so 8 gives 3; an n whose halving skips
        /// 2, such as 1 or 3, reaches 0 and keeps recursing on 0.
        /// </summary>
        internal static int Log2Stages(int n)
        {
            if (n == 2)
            {
                return 1;
            }
            return checked(1 + InterconnectNetworks.Log2Stages(n / 2));
        }

        /// <summary>
        /// Same computation and limits as Pow2.
        /// </summary>
        internal static int TwoToThe2(int n)
        {
            if (n == 0)
            {
                return 1;
            }
            return checked(2 * InterconnectNetworks.TwoToThe2(n - 1));
        }

        /// <summary>
        /// The stage joining the halves comes first, as in BuildShuffleLinks, but it pairs x[i]
        /// with x[len-1-i]; for x = [0..7] that is (0,7), (1,6), (2,5), (3,4).
        /// </summary>
        internal static Tuple<int, int>[][] BuildReverseShuffleLinks(int len, int[] x)
        {
            if (len == 2)
            {
                return new Tuple<int, int>[][]
                {
                    new Tuple<int, int>[] { new Tuple<int, int>(x[0], x[1]) }
                };
            }
            int num = len / 2;
            int[] array;
            {
                int num2 = checked(num - 1);
                int num3 = x.Length;
                int num7 = (num2 < num3) ? num2 : (num3 - 1);
                int num8 = num7 + 1;
                array = (num8 <= 0) ? Array.Empty<int>() : new int[num8];
                if (num8 > 0)
                    Array.Copy(x, 0, array, 0, num8);
            }
            int[] array3;
            {
                int num3 = x.Length;
                int num5 = (num >= 0) ? num : 0;
                int num8 = num3 - 1 - num5 + 1;
                array3 = (num8 <= 0) ? Array.Empty<int>() : new int[num8];
                if (num8 > 0)
                    Array.Copy(x, num5, array3, 0, num8);
            }
            Tuple<int, int>[] first = ArrayModule.Zip<int, int>(array, ArrayModule.Reverse<int>(array3));
            Tuple<int, int>[][] left = InterconnectNetworks.BuildReverseShuffleLinks(num, array);
            Tuple<int, int>[][] right = InterconnectNetworks.BuildReverseShuffleLinks(num, array3);
            Tuple<int, int>[][] second = ArrayModule.Map2<Tuple<int, int>[], Tuple<int, int>[], Tuple<int, int>[]>(InterconnectNetworks.ReverseMerger.Instance, left, right);
            return ArrayModule.Append<Tuple<int, int>[]>(new Tuple<int, int>[][]
            {
                first
            }, second);
        }

        /// <summary>
        /// Same computation and limits as Pow2.
        /// </summary>
        internal static int ExpTwo(int n)
        {
            if (n == 0)
            {
                return 1;
            }
            return checked(2 * InterconnectNetworks.ExpTwo(n - 1));
        }

        /// <summary>
        /// Builds a new jagged array in which both lines of every link are raised by n, so (0,1)
        /// with n = 4 becomes (4,5); net itself is left as it was, and a null net or null stage
        /// throws ArgumentNullException.
        /// </summary>
        internal static Tuple<int, int>[][] ShiftNetwork(int n, Tuple<int, int>[][] net)
        {
            if (net == null)
            {
                throw new System.ArgumentNullException("array");
            }
            int count = net.Length;
            Tuple<int, int>[][] array2;
            {
                int num = 0;
                Tuple<int, int>[][] array = new Tuple<int, int>[count][];
                while (num < array.Length)
                {
                    Tuple<int, int>[][] array3 = array;
                    int num2 = num;
                    Tuple<int, int>[] array4 = net[num];
                    if (array4 == null)
                    {
                        throw new System.ArgumentNullException("array");
                    }
                    Tuple<int, int>[] array5 = new Tuple<int, int>[array4.Length];
                    int num3 = num2;
                    Tuple<int, int>[][] array6 = array3;
                    int num4 = 0;
                    while (num4 < array5.Length)
                    {
                        Tuple<int, int>[] array7 = array5;
                        int num5 = num4;
                        Tuple<int, int> tuple = array4[num4];
                        int item = tuple.Item1;
                        int item2 = tuple.Item2;
                        // Checked addition throws OverflowException when a shifted line number
                        // leaves the int range.
                        array7[num5] = checked(new Tuple<int, int>(item + n, item2 + n));
                        num4++;
                    }
                    array6[num3] = array5;
                    num++;
                }
                array2 = array;
            }
            return array2;
        }

        /// <summary>
        /// Concatenates x[k] through x[len1] by recursion, so three stages become Append(x[0],
        /// Append(x[1], x[2])); at k == len1 the stage array itself is returned, not a copy.
        /// </summary>
        internal static Tuple<int, int>[] AppendFrom(Tuple<int, int>[][] x, int len1, int k)
        {
            if (k == len1)
            {
                return x[k];
            }
            return Microsoft.FSharp.Collections.ArrayModule.Append<Tuple<int, int>>(x[k], InterconnectNetworks.AppendFrom(x, len1, checked(k + 1)));
        }

        internal static Tuple<int, int>[] ArrayAppendMany(Tuple<int, int>[][] x)
        {
            checked
            {
                // An empty x gives len -1, and AppendFrom then reads x[0] and throws
                // IndexOutOfRangeException; a single-stage x returns that stage's own array.
                int len = ArrayModule.Length<Tuple<int, int>[]>(x) - 1;
                Tuple<int, int>[] result = InterconnectNetworks.AppendFrom(x, len, 0);
                return result;
            }
        }

        /// <summary>
        /// Gives every entry xC[idxLow..idxUp] the same value, xDist past the largest of them, and
        /// orders xV[idxLow] and xV[idxUp] in place; with xC = [10,30,20,5], xDist 15 and range
        /// 1..2, xC becomes [10,45,45,5] and 45 is returned.
        /// </summary>
        internal static Tuple<T, int, int, int, int, int> SetSpan<T>(int xDist, int[] xC, int[] xV, T col, int idxLow, int idxUp)
        {
            int num = 0;
            int[] array;
            {
                int num2 = xC.Length;
                int num3 = (idxLow >= 0) ? idxLow : 0;
                int num4 = num3;
                int num5 = (idxUp < 0 + num2) ? idxUp : (0 + num2 - 1);
                int num6 = num5;
                int num7 = num6 - num3 + 1;
                array = 
                    ((num7 <= 0) ? System.Array.Empty<int>() : new int[num7]);
                if (num7 > 0)
                    Array.Copy(xC, num4, array, 0, num7);
            }
            // Reduces to the largest value; an empty slice, as from idxLow > idxUp or a range
            // wholly past xC's end, throws ArgumentException before xC is changed.
            int x = ((array != null) ? ((array.Length == 0) ? throw new System.ArgumentException(global::Microsoft.FSharp.Core.LanguagePrimitives.ErrorStrings.InputArrayEmptyString, "array") : array[0]) : throw new System.ArgumentNullException("array"));
            for (int i = 1; i < array.Length; i++)
            {
                int num8 = array[i];
                if (num8 > x)
                {
                    x = num8;
                }
            }
            num = x;
            x = checked(num + xDist);
            int num10;
            int num11;
            checked
            {
                int num9 = idxLow;
                num10 = idxUp;
                num11 = num9;
            }
            // This loop is not clamped like the slice above, so an idxUp at or past xC.Length
            // throws IndexOutOfRangeException part way through the writes.
            while (num11 <= num10)
            {
                xC[num11] = x;
                num11++;
            }
            // Puts the smaller value at idxLow, so xV[1] = 7 and xV[2] = 3 become 3 and 7, and the
            // tuple returns them in that order.
            int num12 = xV[idxLow];
            int num13 = xV[idxUp];
            int num14 = 0;
            int num15;
            if (num12 < num13)
            {
                num14 = num12;
                num15 = num13;
            }
            else
            {
                num14 = num13;
                num15 = num12;
            }
            xV[idxLow] = num14;
            xV[idxUp] = num15;
            return new global::System.Tuple<T, int, int, int, int, int>(col, x, idxLow, idxUp, num14, num15);
        }

        /// <summary>
        /// Negative col gives black, even col red and odd col green, so 3 gives
        /// "stroke:green;stroke-width:2;fill:black"; the evenness test, col/2*2 == col, is only
        /// reached for col ≥ 0.
        /// </summary>
        internal static string StrokeStyle(int col)
        {
            string text = "stroke:";
            string str;
            if (col < 0)
            {
                str = "black";
            }
            else if (checked(col / 2 * 2) == col)
            {
                str = "red";
            }
            else
            {
                str = "green";
            }
            return text + str + ";stroke-width:2;fill:black";
        }
    }
}
