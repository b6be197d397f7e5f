/*
 * Computes switch settings for a network of two-input switches that routes each input line to a
 * wanted output line, and writes such a network as an SVG drawing. ConfigureInverseBanyanButterfly
 * sets the first column from the wanted outputs and moves every request along the wiring into an
 * upper or lower half-size subnetwork. It then recurses on both halves and copies their columns
 * behind its own; ConfigureBanyan handles the two-line base. Results are arrays indexed [switch,
 * column] holding state None for unused, 0, 2 or 4 for straight and 1, 3 or 5 for crossed.
 * printBanyanButterflyToSVG takes such an array with the request and draws the switches, the wires
 * between columns and the line labels, using InverseShuffleIndex for the wiring and Log2 and
 * PowerOfTwo for index arithmetic.
 */
using System;
using System.IO;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Cyvenia.TeachingTools
{
    public static partial class InterconnectNetworks
    {
        /// <summary>
        /// Returns an array of p.Length / 2 rows, one per switch of a column, by Log2(p.Length)
        /// columns. p[i] is the output line input i wants, or None. Column 0 is set here; each
        /// request is then moved to the input it reaches in the upper or lower half-size
        /// subnetwork, and both halves are configured recursively into the later columns. Expects a
        /// power-of-two length of at least 2; for 8 inputs the result is 4 by 3 and each half is 2
        /// by 2.
        /// </summary>
        public static FSharpOption<int>[,] ConfigureInverseBanyanButterfly(FSharpOption<int>[] p)
        {
            // Two lines make a single switch, the recursion's base; ConfigureBanyan decides it
            // with threshold 1, which is what bound would be here.
            if (p.Length == 2)
            {
                return InterconnectNetworks.ConfigureBanyan(p, null);
            }
            int length = p.Length;
            // bound is both the input count of each subnetwork and the threshold: wanted outputs
            // below it belong to the upper subnetwork, the rest to the lower one.
            int bound = checked(length / 2);
            // num1 is the switch count per column of each subnetwork and also the row where the
            // lower subnetwork's states start in the result.
            int num1 = checked(length / 4);
            int PowerOfTwo = InterconnectNetworks.LastPowerOfTwo(length);
            // Only column 0 is set by this call; cells start as None and the copy loop at the end
            // fills columns 1 onward.
            FSharpOption<int>[,] array = Array2DModule.CreateBased<FSharpOption<int>>(0, 0, bound, PowerOfTwo, (FSharpOption<int>)null);
            int num2 = checked(bound - 1);
            for (int index = 0; index <= num2; ++index)
            {
                FSharpOption<int> a = p[checked(2 * index)];
                FSharpOption<int> y1 = p[checked(2 * index + 1)];
                // State 4 or 5 means only the lower input has a request: 4 keeps it straight on
                // the odd line toward the lower subnetwork, 5 crosses it toward the upper one.
                if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<FSharpOption<int>>(a, (FSharpOption<int>)null))
                {
                    if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<FSharpOption<int>>(y1, (FSharpOption<int>)null))
                    {
                        array[index, 0] = (FSharpOption<int>)null;
                    }
                    else
                    {
                        int int32 = OptionModule.GetValue<int>(y1);
                        array[index, 0] = !(int32 < bound) ? FSharpOption<int>.Some(4) : FSharpOption<int>.Some(5);
                    }
                }
                else
                {
                    int int32_1 = OptionModule.GetValue<int>(a);
                    if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<FSharpOption<int>>(y1, (FSharpOption<int>)null))
                    {
                        // Only the upper input has a request: straight (2) when it wants the upper
                        // half, crossed (3) otherwise.
                        array[index, 0] = int32_1 >= bound ? FSharpOption<int>.Some(3) : FSharpOption<int>.Some(2);
                    }
                    else
                    {
                        int int32_2 = OptionModule.GetValue<int>(y1);
                        // 0 (straight) or 1 (crossed) when the two inputs want different halves;
                        // when both want the same half the upper input decides through 2 or 3 and
                        // the lower input goes to the other subnetwork. With bound 4: a = 1, y = 6
                        // gives 0; a = 5, y = 2 gives 1; a = 1, y = 3 gives 2.
                        if (int32_1 < bound && int32_2 >= bound)
                            array[index, 0] = FSharpOption<int>.Some(0);
                        else if (int32_2 < bound && int32_1 >= bound)
                            array[index, 0] = FSharpOption<int>.Some(1);
                        else
                            array[index, 0] = int32_1 >= bound ? FSharpOption<int>.Some(3) : FSharpOption<int>.Some(2);
                    }
                }
            }
            // q1 holds the requests in the order of the next stage's inputs; its first bound
            // entries feed the upper subnetwork, the rest the lower one.
            FSharpOption<int>[] q1 = ArrayModule.Create<FSharpOption<int>>(length, (FSharpOption<int>)null);
            int num3 = checked(length - 1);
            for (int index = 0; index <= num3; ++index)
            {
                try
                {
                    q1[InterconnectNetworks.findWherePathContinues(bound, OptionModule.GetValue<int>(InterconnectNetworks.StateAt(array, index)))] = p[index];
                }
                catch (Exception)
                {
                }
            }
            FSharpOption<int>[] source1;
            // source1 is a fresh copy of q1[0..bound), the upper subnetwork's requests, whose
            // wanted outputs are already below bound.
            if (ArrayModule.GetSubArray<FSharpOption<int>>(q1, 0, bound) != null)
            {
                FSharpOption<int>[] subArray = ArrayModule.GetSubArray<FSharpOption<int>>(q1, 0, bound);
                int x = subArray.Length;
                FSharpOption<int>[] destinationArray = new FSharpOption<int>[x];
                Array.Copy((Array)subArray, 0, (Array)destinationArray, 0, x);
                source1 = destinationArray;
            }
            else
            {
                source1 = new FSharpOption<int>[0];
            }
            int num4 = checked(bound - 1);
            int num5 = checked(length - 1);
            FSharpOption<int>[] source2;
            // The count num5 - num4 equals length - bound, which is bound, so source2 is
            // q1[bound..length), the lower subnetwork's requests.
            if (ArrayModule.GetSubArray<FSharpOption<int>>(q1, bound, checked((int)((long)num5 - (long)num4))) != null)
            {
                FSharpOption<int>[] subArray = ArrayModule.GetSubArray<FSharpOption<int>>(q1, bound, checked((int)((long)num5 - (long)num4)));
                int x = subArray.Length;
                FSharpOption<int>[] destinationArray = new FSharpOption<int>[x];
                Array.Copy((Array)subArray, 0, (Array)destinationArray, 0, x);
                source2 = destinationArray;
            }
            else
            {
                source2 = new FSharpOption<int>[0];
            }
            FSharpOption<int>[] source3 = source2;
            if (source3 == null)
                throw new ArgumentNullException("array");
            // Each lower request is shifted down by bound through reverser so the recursive call
            // sees outputs counted from 0; with bound 4, Some 6 becomes Some 2.
            FSharpOption<int>[] destinationArray1 = new FSharpOption<int>[source3.Length];
            int num6 = 0;
            while (num6 < destinationArray1.Length)
            {
                destinationArray1[num6] = InterconnectNetworks.reverser(bound, source3[num6]);
                checked { ++num6; }
            }
            FSharpOption<int>[] destinationArray2 = destinationArray1;
            // Each recursive call returns a (bound / 2) by (PowerOfTwo - 1) array, the block size
            // copied below.
            FSharpOption<int>[,] a1 = InterconnectNetworks.ConfigureInverseBanyanButterfly(source1);
            FSharpOption<int>[,] b = InterconnectNetworks.ConfigureInverseBanyanButterfly(destinationArray2);
            int num7 = checked(num1 - 1);
            // Subnetwork column index2 - 1 becomes column index2 here; upper results fill rows
            // 0..num1-1 and lower results rows num1..bound-1. For 8 inputs, a1[1,0] goes to
            // array[1,1] and b[1,0] to array[3,1].
            for (int index1 = 0; index1 <= num7; ++index1)
            {
                int num8 = checked(PowerOfTwo - 1);
                for (int index2 = 1; index2 <= num8; ++index2)
                {
                    array[index1, index2] = a1[index1, checked(index2 - 1)];
                    checked { array[index1 + num1, index2] = b[index1, index2 - 1]; }
                }
            }
            return array;
        }

        /// <summary>
        /// Configures a banyan network for the routing request p, with the switch states of
        /// ConfigureInverseBanyanButterfly. A single switch decides by the wanted outputs: when
        /// both inputs want the same output, the upper input decides.
        /// </summary>
        public static FSharpOption<int>[,] ConfigureBanyan(FSharpOption<int>[] p, Unit unitVar)
        {
            // Any other length goes to ConfigureInverseBanyanButterfly, which calls back here only
            // for length 2, so the two calls never bounce back and forth.
            if (p.Length != 2)
            {
                return InterconnectNetworks.ConfigureInverseBanyanButterfly(p);
            }
            FSharpOption<int> a = p[0];
            FSharpOption<int> b = p[1];
            FSharpOption<int> state;
            // Same state rules as column 0 of ConfigureInverseBanyanButterfly with threshold 1:
            // output 0 is the upper line, 1 and above the lower. E.g. a = 1, b = 0 gives 1
            // (crossed); a = None, b = 0 gives 5.
            if (a == null)
                state = (b == null) ? null : FSharpOption<int>.Some(b.Value >= 1 ? 4 : 5);
            else if (b == null)
                state = FSharpOption<int>.Some(a.Value >= 1 ? 3 : 2);
            else if (a.Value < 1 && b.Value >= 1)
                state = FSharpOption<int>.Some(0);
            else if (b.Value < 1 && a.Value >= 1)
                state = FSharpOption<int>.Some(1);
            else
                state = FSharpOption<int>.Some(a.Value >= 1 ? 3 : 2);
            // The 1 by 1 result has the shape of one switch column, so the caller copies it as a
            // block like any larger result.
            return Array2DModule.CreateBased<FSharpOption<int>>(0, 0, 1, 1, state);
        }

        /// <summary>
        /// The number of stages of a network with n lines: the exponent of the largest power of
        /// two not above n, e.g. 3 for 8.
        /// </summary>
        internal static int LastPowerOfTwo(int n)
        {
            return InterconnectNetworks.Log2(n);
        }

        /// <summary>
        /// The output line of the first column that input i takes with the switch states of
        /// column 0 of c, or None if its switch is unused. Crossed states (1, 3, 5) swap the lines;
        /// an unused input of a switch takes the line its partner leaves free.
        /// </summary>
        internal static FSharpOption<int> StateAt(FSharpOption<int>[,] c, int i)
        {
            // sw is the switch holding input i; only column 0 is read, so the result is the line
            // the input leaves the first column on.
            int sw = i / 2;
            FSharpOption<int> state = c[sw, 0];
            if (state == null)
                return null;
            bool crossed = state.Value == 1 || state.Value == 3 || state.Value == 5;
            bool upper = i % 2 == 0;
            return FSharpOption<int>.Some(checked(2 * sw + ((upper == crossed) ? 1 : 0)));
        }

        /// <summary>
        /// The input of the next stage that output line adr of the first column is wired to: even
        /// lines go to the upper subnetwork and odd ones to the lower one (of bound inputs each),
        /// at the position given by the wiring drawn by InverseShuffleIndex.
        /// </summary>
        internal static int findWherePathContinues(int bound, int adr)
        {
            int sw = adr / 2;
            int half = adr % 2;
            int w = InterconnectNetworks.Log2(bound);
            // pos rotates the w bits of sw one place left, the same wiring as InverseShuffleIndex
            // with bit w for the first gap. E.g. bound 4, adr 4: sw 2, half 0, pos 0 + 1, result
            // 1; adr 3: sw 1, half 1, pos 2, result 6. With bound 1, w is 0 and pos is 0.
            int pos = w == 0 ? 0 : (checked(sw * 2) % bound) + sw / InterconnectNetworks.PowerOfTwo(w - 1);
            return checked(half * bound + pos);
        }

        /// <summary>
        /// Makes a wanted output of the lower subnetwork relative to it: Some v becomes Some
        /// (v - bound), None stays None.
        /// </summary>
        internal static FSharpOption<int> reverser(int bound, FSharpOption<int> x)
        {
            if (x == null)
                return null;
            return FSharpOption<int>.Some(checked(x.Value - bound));
        }

        /// <summary>
        /// Swaps bit 0 and bit w of adr and keeps the others: num2 is bit w, num3 bit 0, and the
        /// sum removes each from its place and adds it at the other's. E.g. w = 2: adr 1 gives 4,
        /// adr 6 gives 3, adr 5 stays 5. Applying it twice returns adr.
        /// </summary>
        internal static int InverseShuffleIndex(int w, int adr)
        {
            int num1 = InterconnectNetworks.PowerOfTwo(w);
            int num2 = adr / num1 % 2;
            int num3 = adr % 2;
            return checked(adr - num2 * num1 - num3 + num3 * num1 + num2);
        }

        /// <summary>
        /// All four coordinates get the 20 px margin here, so callers pass positions without it.
        /// </summary>
        internal static void WriteSvgLine(TextWriter ostr, int x1, int y1, int x2, int y2)
        {
            FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>>> print = PrintfModule.PrintFormatToTextWriter<FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>>>>(ostr, new PrintfFormat<FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>>>, TextWriter, Unit, Unit, Tuple<int, int, int, int, string>>("<line x1=\"%d\" y1=\"%d\" x2=\"%d\" y2=\"%d\" style=\"%s\"/>\n"));
            FSharpFunc<int, int>.InvokeFast(print, checked (x1 + 20), checked (y1 + 20), checked (x2 + 20), checked (y2 + 20), "stroke:black;stroke-width:1;stroke-linecap:round;fill-opacity:0.1;stroke-opacity:1.0");
        }

        /// <summary>
        /// Only x and y get the 20 px margin; width and height are sizes. fillColor is put before
        /// the shared stroke style, so it must be empty or end in a semicolon, as WriteSwitch
        /// passes it.
        /// </summary>
        internal static void WriteSvgRect(TextWriter ostr, int x, int y, int w, int h, string fillColor)
        {
            FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>>> print = PrintfModule.PrintFormatToTextWriter<FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>>>>(ostr, new PrintfFormat<FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>>>, TextWriter, Unit, Unit, Tuple<int, int, int, int, string>>("<rect x=\"%d\" y=\"%d\" width=\"%d\" height=\"%d\" style=\"%s\"/>\n"));
            FSharpFunc<int, int>.InvokeFast(print, checked (x + 20), checked (y + 20), w, h, fillColor + "stroke:black;stroke-width:1;stroke-linecap:round;fill-opacity:0.1;stroke-opacity:1.0");
        }

        internal static void WriteSwitch(
          TextWriter ostr,
          int swWidth,
          int swSize,
          int colWidth,
          int i,
          int j,
          FSharpOption<int> state)
        {
            // Crossed states 1, 3 and 5 are filled red, straight states 0, 2 and 4 green, and None
            // gets no fill.
            string color = !(LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<FSharpOption<int>>(state, FSharpOption<int>.Some(1)) | LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<FSharpOption<int>>(state, FSharpOption<int>.Some(3)) | LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<FSharpOption<int>>(state, FSharpOption<int>.Some(5))) ? (!(LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<FSharpOption<int>>(state, FSharpOption<int>.Some(0)) | LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<FSharpOption<int>>(state, FSharpOption<int>.Some(2)) | LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<FSharpOption<int>>(state, FSharpOption<int>.Some(4))) ? "" : "fill:green;") : "fill:red;";
            int x1 = checked (j * colWidth + 40);
            int x2 = checked (x1 + swWidth);
            int y1 = checked (2 * i * 20);
            int y2 = checked (y1 + 20);
            // The box sits 4 px right of the switch start and 4 px above the upper line; the four
            // 8 px stubs mark both ends of both lines.
            InterconnectNetworks.WriteSvgRect(ostr, checked (x1 + 4), checked (y1 - 4), swSize, swSize, color);
            InterconnectNetworks.WriteSvgLine(ostr, x1, y1, checked (x1 + 2 * 4), y1);
            InterconnectNetworks.WriteSvgLine(ostr, checked (x2 - 2 * 4), y1, x2, y1);
            InterconnectNetworks.WriteSvgLine(ostr, x1, y2, checked (x1 + 2 * 4), y2);
            InterconnectNetworks.WriteSvgLine(ostr, checked (x2 - 2 * 4), y2, x2, y2);
            // The upper input's path: straight for 0 and 2, diagonal down to the lower line for 1
            // and 3; states 4 and 5 have no upper input and draw none.
            if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<FSharpOption<int>>(state, FSharpOption<int>.Some(0)) | LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<FSharpOption<int>>(state, FSharpOption<int>.Some(2)))
                InterconnectNetworks.WriteSvgLine(ostr, checked (x1 + 2 * 4), y1, checked (x2 - 2 * 4), y1);
            else if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<FSharpOption<int>>(state, FSharpOption<int>.Some(1)) || LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<FSharpOption<int>>(state, FSharpOption<int>.Some(3)))
                InterconnectNetworks.WriteSvgLine(ostr, checked (x1 + 2 * 4), y1, checked (x2 - 2 * 4), y2);
            // The lower input's path: straight for 0 and 4, diagonal up for 1 and 5; for 2, 3 and
            // None nothing more is drawn.
            if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<FSharpOption<int>>(state, FSharpOption<int>.Some(0)) || LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<FSharpOption<int>>(state, FSharpOption<int>.Some(4)))
            {
                InterconnectNetworks.WriteSvgLine(ostr, checked (x1 + 2 * 4), y2, checked (x2 - 2 * 4), y2);
            }
            else
            {
                if (!LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<FSharpOption<int>>(state, FSharpOption<int>.Some(1)) && !LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<FSharpOption<int>>(state, FSharpOption<int>.Some(5)))
                    return;
                InterconnectNetworks.WriteSvgLine(ostr, checked (x1 + 2 * 4), y2, checked (x2 - 2 * 4), y1);
            }
        }

        /// <summary>
        /// Writes a whole SVG document for configuration c (rows are switches, columns are stages)
        /// and request p, which needs at least 2 * c.GetLength(0) entries. inverse selects the
        /// order of the wiring between columns.
        /// </summary>
        [CompilationArgumentCounts(new int[] { 1, 1, 1, 1 })]
        public static void printBanyanButterflyToSVG(
          bool inverse,
          TextWriter ostr,
          FSharpOption<int>[] p,
          FSharpOption<int>[,] c)
        {
            int length = c.GetLength(0);
            int PowerOfTwo = c.GetLength(1);
            // A switch is 36 px wide with a 28 px box and each column takes 76 px, so switch
            // column j spans j*76+40 to (j+1)*76 before the margin.
            int ShufflerWidth = checked (20 + 4 * 4);
            int SwtShufflerWidth = checked (ShufflerWidth - 2 * 4);
            int ColumnWidth = checked (ShufflerWidth + 40);
            // One column width and two switch rows of space are added; for 8 inputs c is 4 by 3
            // and the image is 380 by 240 px.
            int ImageWidth = checked ((PowerOfTwo + 2) * ColumnWidth);
            int ImageHeight = checked ((length + 2) * 2 * 20);
            PrintfModule.PrintFormatToTextWriter<Unit>(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n"));
            PrintfModule.PrintFormatToTextWriter<Unit>(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("<svg xmlns=\"http://www.w3.org/2000/svg\" version=\"1.1\""));
            FSharpFunc<int, FSharpFunc<int, Unit>> printSize = PrintfModule.PrintFormatToTextWriter<FSharpFunc<int, FSharpFunc<int, Unit>>>(ostr, new PrintfFormat<FSharpFunc<int, FSharpFunc<int, Unit>>, TextWriter, Unit, Unit, Tuple<int, int>>(" width=\"%dpx\" height=\"%dpx\">\n"));
            FSharpFunc<int, int>.InvokeFast(printSize, ImageWidth, ImageHeight);
            int num1 = checked (length - 1);
            for (int index1 = 0; index1 <= num1; ++index1)
            {
                int num2 = checked (PowerOfTwo - 1);
                for (int index2 = 0; index2 <= num2; ++index2)
                    InterconnectNetworks.WriteSwitch(ostr, ShufflerWidth, SwtShufflerWidth, ColumnWidth, index1, index2, c[index1, index2]);
            }
            int num3 = checked (PowerOfTwo - 1);
            // num4 is the bit InverseShuffleIndex swaps with bit 0 in each gap: inverse counts
            // down from PowerOfTwo - 1 to 1, otherwise up from 1. With 3 columns, inverse uses 2
            // then 1, and the first gap then matches findWherePathContinues.
            int num4 = !inverse ? 1 : num3;
            int num5 = checked (PowerOfTwo - 2);
            for (int index1 = 0; index1 <= num5; ++index1)
            {
                int num6 = checked (2 * length - 1);
                for (int index2 = 0; index2 <= num6; ++index2)
                {
                    // Each wire runs from line index2 at the right end of column index1 to line
                    // node at the left end of column index1 + 1, 40 px further right.
                    int node = InterconnectNetworks.InverseShuffleIndex(num4, index2);
                    int x = checked ((index1 + 1) * ColumnWidth);
                    int y1 = checked (index2 * 20);
                    int y2 = checked (node * 20);
                    InterconnectNetworks.WriteSvgLine(ostr, x, y1, checked (x + 40), y2);
                }
                num4 = !inverse ? checked (num4 + 1) : checked (num4 - 1);
            }
            int num7 = checked (2 * length - 1);
            for (int index = 0; index <= num7; ++index)
            {
                int num2 = checked (index * 20);
                string str;
                // Input labels read line ➜ wanted output, with _ for an unused input; the
                // invariant culture keeps digits independent of the machine's locale, and y + 20
                // matches the shifted line.
                if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<FSharpOption<int>>(p[index], (FSharpOption<int>)null))
                {
                    str = "_";
                }
                else
                {
                    int int32 = OptionModule.GetValue<int>(p[index]);
                    str = int32.ToString((string)null, (IFormatProvider)global::System.Globalization.CultureInfo.InvariantCulture);
                }
                string arg = str;
                FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>> printInput = PrintfModule.PrintFormatToTextWriter<FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>>(ostr, new PrintfFormat<FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>, TextWriter, Unit, Unit, Tuple<int, int, string>>("<text x=\"2\" y=\"%d\">%d ➜ %s</text>\n"));
                FSharpFunc<int, int>.InvokeFast(printInput, checked (num2 + 20), index, arg);
            }
            int num8 = checked (2 * length - 1);
            for (int index = 0; index <= num8; ++index)
            {
                // Output labels start at the shifted right end of the last column, one per line,
                // numbered from 0.
                int x = checked (PowerOfTwo * ColumnWidth);
                int num9 = checked (index * 20);
                FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, Unit>>> printOutput = PrintfModule.PrintFormatToTextWriter<FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, Unit>>>>(ostr, new PrintfFormat<FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, Unit>>>, TextWriter, Unit, Unit, Tuple<int, int, int>>("<text x=\"%d\" y=\"%d\">%d</text>\n"));
                FSharpFunc<int, int>.InvokeFast(printOutput, checked (x + 20), checked (num9 + 20), index);
            }
            // Closes the root element; ostr is neither flushed nor closed here.
            PrintfModule.PrintFormatToTextWriter<Unit>(ostr, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("</svg>\n"));
        }
        
        /// <summary>
        /// Rounds down: 8 gives 3, 6 gives 2. Expects n of at least 1.
        /// </summary>
        internal static int Log2(int n)
        {
            return n == 1 ? 0 : checked(InterconnectNetworks.Log2(n / 2) + 1);
        }

        internal static FSharpOption<bool>[,] ConfigureBanyanPerfectShuffle(FSharpOption<int>[] p)
        {
            if (p.Length == 2)
            {
                FSharpOption<int> fsOpt;
                if (p != null && p.Length == 2)
                {
                    // For two lines the state is a bool, true for crossed: the upper input decides
                    // if it has a request (true when it wants output 1), else the lower one (true
                    // when it wants output 0), and None when neither has one.
                    if (p[0] != null)
                    {
                        fsOpt = p[0];
                        int y = fsOpt.Value;
                        bool flag2 = y == 1;
                        return Array2DModule.CreateBased<FSharpOption<bool>>(0, 0, 1, 1, FSharpOption<bool>.Some(flag2));
                    }
                    if (p[1] != null)
                    {
                        fsOpt = p[1];
                        int y = fsOpt.Value;
                        bool flag3 = y == 0;
                        return Array2DModule.CreateBased<FSharpOption<bool>>(0, 0, 1, 1, FSharpOption<bool>.Some(flag3));
                    }
                }
                return Array2DModule.CreateBased<FSharpOption<bool>>(0, 0, 1, 1, (FSharpOption<bool>)null);
            }
            int length = p.Length;
            int x = length / 2;
            int PowerOfTwo = InterconnectNetworks.Log2(length);
            return Array2DModule.CreateBased<FSharpOption<bool>>(0, 0, x, PowerOfTwo, (FSharpOption<bool>)null);
        }

        /// <summary>
        /// 2 to the n by repeated doubling; n = 0 gives 1, and the checked product throws
        /// OverflowException from n = 31 on.
        /// </summary>
        internal static int PowerOfTwo(int n)
        {
            return n == 0 ? 1 : checked(2 * InterconnectNetworks.PowerOfTwo(n - 1));
        }

        /// <summary>
        /// Same result as PowerOfTwo; ShuffleIndex2 uses this one.
        /// </summary>
        internal static int TwoToThe(int n)
        {
            return n == 0 ? 1 : checked(2 * InterconnectNetworks.TwoToThe(n - 1));
        }

        /// <summary>
        /// Rotates the low w + 1 bits of adr one place left and keeps higher bits: bit w moves to
        /// bit 0 and bits 0..w-1 move up one. E.g. w = 2: adr 5 (101) gives 3 (011), adr 4 gives 1,
        /// adr 8 stays 8.
        /// </summary>
        internal static int ShuffleIndex2(int w, int adr)
        {
            int num1 = InterconnectNetworks.TwoToThe(w);
            // num2 holds the bits below w, num4 the bits above w and num5 bit w itself.
            int num2 = adr % num1;
            int num3 = adr / num1;
            int num4 = num3 / 2;
            int num5 = num3 % 2;
            return checked((num4 * num1 + num2) * 2 + num5);
        }
    }
}
