/*
 * Builds comparator networks that sort a fixed number of wires. A network is an array of layers,
 * and each layer is an array of wire-index pairs. BestSizeNetwork and BestDepthNetwork answer
 * small widths from literal tables. For wider inputs they sort the lower n/2 and upper n - n/2
 * wires side by side, pad the shallower half in front with empty layers, and then append an
 * odd-even merge built by MkMergeNetwork through the recursive MergeWires. Further helpers read
 * layers of pairs from text, parse optional integers, compute and test powers of two, and return a
 * per-type state updater.
 */
using System;
using System.Linq;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace Cyvenia.TeachingTools
{
public static partial class InterconnectNetworks
{
    /// <summary>
    /// Builds a network for n wires that aims at few comparators rather than few layers. Widths 2
    /// to 24 are answered by a literal table, by delegation to BestDepthNetwork, or by one of
    /// BestSizeNetwork19 to BestSizeNetwork23. Wider inputs are split into two halves, each built
    /// by a recursive call, and then merged. Every path builds new arrays on each call: each table
    /// is created with new inside its case, and the recursive path assembles its result with
    /// ArrayModule.Append and Map2.
    /// </summary>
    public static Tuple<int, int>[][] BestSizeNetwork(int n)
    {
        // Case k of this switch stands for k + 2 wires, so case 0 is 2 wires, case 8 is 10 wires
        // and case 22 is 24 wires. From 25 wires on, the value lands in the default branch.
        switch (n - 2)
        {
            // Cases 0 to 7 cover 2 to 9 wires and reuse the depth tables unchanged. Counted in
            // BestDepthNetwork, those tables hold 1, 3, 5, 9, 12, 16, 19 and 25 comparators, so
            // this method keeps no separate size table for these widths.
            case 0:
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
            case 6:
            case 7:
                return BestDepthNetwork(n);
            // 10 wires: 8 layers with 5 + 4 + 3 + 4 + 4 + 4 + 3 + 2 = 29 comparators. The 10-wire
            // table of BestDepthNetwork has 31 comparators in 7 layers, so this width gets one
            // extra layer for two fewer comparators.
            case 8:
                return new Tuple<int, int>[][]
                {
                    new[] { new Tuple<int, int>(1, 4), new Tuple<int, int>(7, 8), new Tuple<int, int>(2, 3), new Tuple<int, int>(5, 6), new Tuple<int, int>(0, 9) },
                    new[] { new Tuple<int, int>(2, 5), new Tuple<int, int>(0, 7), new Tuple<int, int>(8, 9), new Tuple<int, int>(3, 6) },
                    new[] { new Tuple<int, int>(4, 9), new Tuple<int, int>(0, 1), new Tuple<int, int>(3, 5) },
                    new[] { new Tuple<int, int>(0, 2), new Tuple<int, int>(6, 9), new Tuple<int, int>(4, 7), new Tuple<int, int>(1, 8) },
                    new[] { new Tuple<int, int>(3, 4), new Tuple<int, int>(5, 8), new Tuple<int, int>(6, 7), new Tuple<int, int>(1, 2) },
                    new[] { new Tuple<int, int>(7, 8), new Tuple<int, int>(1, 3), new Tuple<int, int>(2, 5), new Tuple<int, int>(4, 6) },
                    new[] { new Tuple<int, int>(2, 3), new Tuple<int, int>(6, 7), new Tuple<int, int>(4, 5) },
                    new[] { new Tuple<int, int>(3, 4), new Tuple<int, int>(5, 6) }
                };
            // 11 wires: 10 layers with 5 + 5 + 5 + 3 + 4 + 3 + 3 + 3 + 2 + 2 = 35 comparators, the
            // last two layers holding two each. The 11-wire table of BestDepthNetwork also holds
            // 35 comparators, but in 8 layers.
            case 9:
                return new Tuple<int, int>[][]
                {
                    new[] { new Tuple<int, int>(0, 9), new Tuple<int, int>(2, 8), new Tuple<int, int>(3, 7), new Tuple<int, int>(4, 6), new Tuple<int, int>(1, 5) },
                    new[] { new Tuple<int, int>(1, 3), new Tuple<int, int>(2, 4), new Tuple<int, int>(6, 10), new Tuple<int, int>(7, 8), new Tuple<int, int>(5, 9) },
                    new[] { new Tuple<int, int>(0, 6), new Tuple<int, int>(1, 2), new Tuple<int, int>(8, 10), new Tuple<int, int>(5, 7), new Tuple<int, int>(3, 4) },
                    new[] { new Tuple<int, int>(9, 10), new Tuple<int, int>(0, 1), new Tuple<int, int>(6, 8) },
                    new[] { new Tuple<int, int>(2, 6), new Tuple<int, int>(1, 5), new Tuple<int, int>(7, 8), new Tuple<int, int>(4, 9) },
                    new[] { new Tuple<int, int>(2, 3), new Tuple<int, int>(8, 9), new Tuple<int, int>(4, 6) },
                    new[] { new Tuple<int, int>(1, 2), new Tuple<int, int>(3, 5), new Tuple<int, int>(6, 7) },
                    new[] { new Tuple<int, int>(7, 8), new Tuple<int, int>(2, 3), new Tuple<int, int>(4, 6) },
                    new[] { new Tuple<int, int>(5, 6), new Tuple<int, int>(3, 4) },
                    new[] { new Tuple<int, int>(6, 7), new Tuple<int, int>(4, 5) }
                };
            // 12 wires: 9 layers holding 6 + 6 + 4 + 4 + 4 + 4 + 4 + 4 + 3 = 39 comparators, one
            // fewer than the 40 in 8 layers that BestDepthNetwork(12) returns. The default branch
            // uses this table as the lower half of 25 wires, where a = 25 / 2 = 12.
            case 10:
                return new Tuple<int, int>[][]
                {
                    new[] { new Tuple<int, int>(0, 5), new Tuple<int, int>(2, 7), new Tuple<int, int>(4, 10), new Tuple<int, int>(3, 6), new Tuple<int, int>(8, 11), new Tuple<int, int>(1, 9) },
                    new[] { new Tuple<int, int>(5, 6), new Tuple<int, int>(1, 8), new Tuple<int, int>(0, 3), new Tuple<int, int>(2, 4), new Tuple<int, int>(9, 11), new Tuple<int, int>(7, 10) },
                    new[] { new Tuple<int, int>(7, 9), new Tuple<int, int>(10, 11), new Tuple<int, int>(1, 2), new Tuple<int, int>(4, 8) },
                    new[] { new Tuple<int, int>(6, 11), new Tuple<int, int>(0, 1), new Tuple<int, int>(5, 8), new Tuple<int, int>(3, 7) },
                    new[] { new Tuple<int, int>(1, 4), new Tuple<int, int>(2, 5), new Tuple<int, int>(7, 10), new Tuple<int, int>(6, 9) },
                    new[] { new Tuple<int, int>(2, 3), new Tuple<int, int>(4, 6), new Tuple<int, int>(8, 10), new Tuple<int, int>(5, 7) },
                    new[] { new Tuple<int, int>(1, 2), new Tuple<int, int>(9, 10), new Tuple<int, int>(6, 8), new Tuple<int, int>(3, 4) },
                    new[] { new Tuple<int, int>(8, 9), new Tuple<int, int>(2, 3), new Tuple<int, int>(4, 5), new Tuple<int, int>(6, 7) },
                    new[] { new Tuple<int, int>(7, 8), new Tuple<int, int>(5, 6), new Tuple<int, int>(3, 4) }
                };
            // 13 wires: 12 layers holding 45 comparators and ending with the single-comparator
            // layers (4,5) and (5,6); the 13-wire depth table holds 47 comparators in 9 layers.
            // This is the deepest of the half tables used for 25 to 27 wires, so at those widths
            // the other half is padded up to 12 layers.
            case 11:
                return new Tuple<int, int>[][]
                {
                    new[] { new Tuple<int, int>(4, 8), new Tuple<int, int>(0, 9), new Tuple<int, int>(3, 7), new Tuple<int, int>(2, 5), new Tuple<int, int>(6, 11), new Tuple<int, int>(1, 12) },
                    new[] { new Tuple<int, int>(0, 6), new Tuple<int, int>(2, 4), new Tuple<int, int>(5, 8), new Tuple<int, int>(7, 12), new Tuple<int, int>(1, 3), new Tuple<int, int>(10, 11) },
                    new[] { new Tuple<int, int>(9, 11), new Tuple<int, int>(0, 1), new Tuple<int, int>(8, 12), new Tuple<int, int>(3, 6) },
                    new[] { new Tuple<int, int>(8, 10), new Tuple<int, int>(11, 12), new Tuple<int, int>(7, 9), new Tuple<int, int>(4, 6) },
                    new[] { new Tuple<int, int>(2, 8), new Tuple<int, int>(5, 9), new Tuple<int, int>(4, 7), new Tuple<int, int>(10, 11) },
                    new[] { new Tuple<int, int>(0, 2), new Tuple<int, int>(3, 5), new Tuple<int, int>(1, 8), new Tuple<int, int>(6, 9) },
                    new[] { new Tuple<int, int>(3, 4), new Tuple<int, int>(1, 2), new Tuple<int, int>(9, 11), new Tuple<int, int>(6, 10), new Tuple<int, int>(5, 7) },
                    new[] { new Tuple<int, int>(1, 3), new Tuple<int, int>(2, 4), new Tuple<int, int>(9, 10), new Tuple<int, int>(6, 8) },
                    new[] { new Tuple<int, int>(2, 3), new Tuple<int, int>(5, 6), new Tuple<int, int>(7, 8) },
                    new[] { new Tuple<int, int>(3, 5), new Tuple<int, int>(8, 9), new Tuple<int, int>(6, 7) },
                    new[] { new Tuple<int, int>(4, 5) },
                    new[] { new Tuple<int, int>(5, 6) }
                };
            // 14 wires: 11 layers with 7 + 6 + 6 + 5 + 5 + 5 + 5 + 4 + 3 + 4 + 1 = 51 comparators,
            // against 52 comparators in 9 layers for the 14-wire depth table.
            case 12:
                return new Tuple<int, int>[][]
                {
                    new[] { new Tuple<int, int>(0, 6), new Tuple<int, int>(2, 3), new Tuple<int, int>(8, 12), new Tuple<int, int>(4, 5), new Tuple<int, int>(1, 10), new Tuple<int, int>(7, 13), new Tuple<int, int>(9, 11) },
                    new[] { new Tuple<int, int>(3, 6), new Tuple<int, int>(4, 7), new Tuple<int, int>(5, 13), new Tuple<int, int>(1, 8), new Tuple<int, int>(10, 12), new Tuple<int, int>(0, 2) },
                    new[] { new Tuple<int, int>(11, 12), new Tuple<int, int>(0, 9), new Tuple<int, int>(1, 4), new Tuple<int, int>(6, 13), new Tuple<int, int>(2, 7), new Tuple<int, int>(3, 5) },
                    new[] { new Tuple<int, int>(12, 13), new Tuple<int, int>(0, 1), new Tuple<int, int>(9, 10), new Tuple<int, int>(3, 8), new Tuple<int, int>(6, 11) },
                    new[] { new Tuple<int, int>(7, 10), new Tuple<int, int>(5, 8), new Tuple<int, int>(2, 9), new Tuple<int, int>(4, 6), new Tuple<int, int>(1, 3) },
                    new[] { new Tuple<int, int>(8, 12), new Tuple<int, int>(10, 11), new Tuple<int, int>(2, 4), new Tuple<int, int>(3, 9), new Tuple<int, int>(5, 7) },
                    new[] { new Tuple<int, int>(11, 12), new Tuple<int, int>(1, 2), new Tuple<int, int>(8, 10), new Tuple<int, int>(3, 4), new Tuple<int, int>(6, 9) },
                    new[] { new Tuple<int, int>(2, 3), new Tuple<int, int>(10, 11), new Tuple<int, int>(7, 8), new Tuple<int, int>(5, 6) },
                    new[] { new Tuple<int, int>(4, 5), new Tuple<int, int>(8, 9), new Tuple<int, int>(6, 7) },
                    new[] { new Tuple<int, int>(9, 10), new Tuple<int, int>(3, 4), new Tuple<int, int>(5, 6), new Tuple<int, int>(7, 8) },
                    new[] { new Tuple<int, int>(6, 7) }
                };
            // 15 wires: this is the 16-wire table below with its four comparators on wire 15,
            // namely (0,15), (13,15), (10,15) and (14,15), taken out of layers one to four. That
            // leaves 10 layers and 60 - 4 = 56 comparators. Wire 0 first appears in the second
            // layer, through (0,12).
            case 13:
                return new Tuple<int, int>[][]
                {
                    new[] { new Tuple<int, int>(12, 13), new Tuple<int, int>(5, 7), new Tuple<int, int>(3, 11), new Tuple<int, int>(2, 10), new Tuple<int, int>(4, 9), new Tuple<int, int>(6, 8), new Tuple<int, int>(1, 14) },
                    new[] { new Tuple<int, int>(11, 14), new Tuple<int, int>(1, 3), new Tuple<int, int>(7, 10), new Tuple<int, int>(0, 12), new Tuple<int, int>(4, 6), new Tuple<int, int>(2, 5), new Tuple<int, int>(8, 9) },
                    new[] { new Tuple<int, int>(0, 2), new Tuple<int, int>(9, 14), new Tuple<int, int>(1, 4), new Tuple<int, int>(5, 6), new Tuple<int, int>(7, 8), new Tuple<int, int>(11, 13), new Tuple<int, int>(3, 12) },
                    new[] { new Tuple<int, int>(0, 1), new Tuple<int, int>(5, 11), new Tuple<int, int>(9, 10), new Tuple<int, int>(8, 12), new Tuple<int, int>(2, 4), new Tuple<int, int>(6, 13), new Tuple<int, int>(3, 7) },
                    new[] { new Tuple<int, int>(2, 3), new Tuple<int, int>(12, 14), new Tuple<int, int>(10, 13), new Tuple<int, int>(1, 5), new Tuple<int, int>(8, 11), new Tuple<int, int>(4, 9), new Tuple<int, int>(6, 7) },
                    new[] { new Tuple<int, int>(13, 14), new Tuple<int, int>(1, 2), new Tuple<int, int>(3, 5), new Tuple<int, int>(10, 12), new Tuple<int, int>(4, 8), new Tuple<int, int>(7, 9) },
                    new[] { new Tuple<int, int>(12, 13), new Tuple<int, int>(2, 3), new Tuple<int, int>(10, 11), new Tuple<int, int>(5, 6) },
                    new[] { new Tuple<int, int>(4, 5), new Tuple<int, int>(9, 11), new Tuple<int, int>(6, 8), new Tuple<int, int>(7, 10) },
                    new[] { new Tuple<int, int>(11, 12), new Tuple<int, int>(3, 4), new Tuple<int, int>(9, 10), new Tuple<int, int>(5, 6), new Tuple<int, int>(7, 8) },
                    new[] { new Tuple<int, int>(8, 9), new Tuple<int, int>(6, 7) }
                };
            // 16 wires: 10 layers with 8 + 8 + 8 + 8 + 7 + 6 + 4 + 4 + 5 + 2 = 60 comparators; the
            // 16-wire depth table holds 61 in 9 layers. The 15-wire case above is a copy of this
            // table without wire 15 and is kept as its own literal, so an edit here does not reach
            // it.
            case 14:
                return new Tuple<int, int>[][]
                {
                    new[] { new Tuple<int, int>(12, 13), new Tuple<int, int>(5, 7), new Tuple<int, int>(3, 11), new Tuple<int, int>(2, 10), new Tuple<int, int>(0, 15), new Tuple<int, int>(4, 9), new Tuple<int, int>(6, 8), new Tuple<int, int>(1, 14) },
                    new[] { new Tuple<int, int>(11, 14), new Tuple<int, int>(1, 3), new Tuple<int, int>(7, 10), new Tuple<int, int>(0, 12), new Tuple<int, int>(4, 6), new Tuple<int, int>(2, 5), new Tuple<int, int>(8, 9), new Tuple<int, int>(13, 15) },
                    new[] { new Tuple<int, int>(10, 15), new Tuple<int, int>(0, 2), new Tuple<int, int>(9, 14), new Tuple<int, int>(1, 4), new Tuple<int, int>(5, 6), new Tuple<int, int>(7, 8), new Tuple<int, int>(11, 13), new Tuple<int, int>(3, 12) },
                    new[] { new Tuple<int, int>(0, 1), new Tuple<int, int>(14, 15), new Tuple<int, int>(5, 11), new Tuple<int, int>(9, 10), new Tuple<int, int>(8, 12), new Tuple<int, int>(2, 4), new Tuple<int, int>(6, 13), new Tuple<int, int>(3, 7) },
                    new[] { new Tuple<int, int>(2, 3), new Tuple<int, int>(12, 14), new Tuple<int, int>(10, 13), new Tuple<int, int>(1, 5), new Tuple<int, int>(8, 11), new Tuple<int, int>(4, 9), new Tuple<int, int>(6, 7) },
                    new[] { new Tuple<int, int>(13, 14), new Tuple<int, int>(1, 2), new Tuple<int, int>(3, 5), new Tuple<int, int>(10, 12), new Tuple<int, int>(4, 8), new Tuple<int, int>(7, 9) },
                    new[] { new Tuple<int, int>(12, 13), new Tuple<int, int>(2, 3), new Tuple<int, int>(10, 11), new Tuple<int, int>(5, 6) },
                    new[] { new Tuple<int, int>(4, 5), new Tuple<int, int>(9, 11), new Tuple<int, int>(6, 8), new Tuple<int, int>(7, 10) },
                    new[] { new Tuple<int, int>(11, 12), new Tuple<int, int>(3, 4), new Tuple<int, int>(9, 10), new Tuple<int, int>(5, 6), new Tuple<int, int>(7, 8) },
                    new[] { new Tuple<int, int>(8, 9), new Tuple<int, int>(6, 7) }
                };
            // 17 wires: 17 layers holding 71 comparators, the deepest table in this method; the
            // 17-wire depth table has 74 comparators in 10 layers. The last two layers hold one
            // comparator each, (8,9) and then (7,8).
            case 15:
                return new Tuple<int, int>[][]
                {
                    new[] { new Tuple<int, int>(5, 11), new Tuple<int, int>(4, 9), new Tuple<int, int>(7, 12), new Tuple<int, int>(0, 14), new Tuple<int, int>(2, 16), new Tuple<int, int>(1, 15), new Tuple<int, int>(3, 8), new Tuple<int, int>(6, 13) },
                    new[] { new Tuple<int, int>(3, 10), new Tuple<int, int>(8, 13), new Tuple<int, int>(4, 7), new Tuple<int, int>(9, 12), new Tuple<int, int>(0, 2), new Tuple<int, int>(14, 16), new Tuple<int, int>(1, 6) },
                    new[] { new Tuple<int, int>(10, 15), new Tuple<int, int>(3, 5), new Tuple<int, int>(11, 13), new Tuple<int, int>(0, 4), new Tuple<int, int>(12, 16), new Tuple<int, int>(2, 9), new Tuple<int, int>(7, 14) },
                    new[] { new Tuple<int, int>(1, 3), new Tuple<int, int>(13, 15), new Tuple<int, int>(5, 10), new Tuple<int, int>(6, 11) },
                    new[] { new Tuple<int, int>(0, 1), new Tuple<int, int>(15, 16), new Tuple<int, int>(5, 7), new Tuple<int, int>(6, 8), new Tuple<int, int>(2, 3), new Tuple<int, int>(9, 11), new Tuple<int, int>(12, 13) },
                    new[] { new Tuple<int, int>(8, 10), new Tuple<int, int>(4, 6), new Tuple<int, int>(7, 9), new Tuple<int, int>(11, 13), new Tuple<int, int>(1, 2) },
                    new[] { new Tuple<int, int>(8, 14), new Tuple<int, int>(4, 5), new Tuple<int, int>(6, 12) },
                    new[] { new Tuple<int, int>(10, 14), new Tuple<int, int>(1, 8), new Tuple<int, int>(2, 5), new Tuple<int, int>(9, 12), new Tuple<int, int>(6, 7) },
                    new[] { new Tuple<int, int>(14, 15), new Tuple<int, int>(1, 4), new Tuple<int, int>(3, 10) },
                    new[] { new Tuple<int, int>(13, 15), new Tuple<int, int>(11, 14), new Tuple<int, int>(2, 4), new Tuple<int, int>(3, 8), new Tuple<int, int>(10, 12) },
                    new[] { new Tuple<int, int>(13, 14), new Tuple<int, int>(3, 6), new Tuple<int, int>(10, 11), new Tuple<int, int>(7, 8) },
                    new[] { new Tuple<int, int>(3, 4), new Tuple<int, int>(12, 13), new Tuple<int, int>(5, 6), new Tuple<int, int>(8, 9) },
                    new[] { new Tuple<int, int>(11, 12), new Tuple<int, int>(4, 5), new Tuple<int, int>(6, 8) },
                    new[] { new Tuple<int, int>(9, 11), new Tuple<int, int>(5, 7) },
                    new[] { new Tuple<int, int>(6, 7), new Tuple<int, int>(9, 10) },
                    new[] { new Tuple<int, int>(8, 9) },
                    new[] { new Tuple<int, int>(7, 8) }
                };
            // 18 wires: 15 layers holding 9 + 8 + 8 + 7 + 8 + 6 + 5 + 4 + 4 + 4 + 4 + 4 + 3 + 2 +
            // 2 = 78 comparators, against 83 in 11 layers for the 18-wire depth table.
            case 16:
                return new Tuple<int, int>[][]
                {
                    new[] { new Tuple<int, int>(4, 12), new Tuple<int, int>(5, 13), new Tuple<int, int>(0, 7), new Tuple<int, int>(10, 17), new Tuple<int, int>(2, 3), new Tuple<int, int>(14, 15), new Tuple<int, int>(6, 8), new Tuple<int, int>(9, 11), new Tuple<int, int>(1, 16) },
                    new[] { new Tuple<int, int>(2, 6), new Tuple<int, int>(11, 15), new Tuple<int, int>(1, 9), new Tuple<int, int>(8, 16), new Tuple<int, int>(4, 10), new Tuple<int, int>(7, 13), new Tuple<int, int>(3, 12), new Tuple<int, int>(5, 14) },
                    new[] { new Tuple<int, int>(0, 2), new Tuple<int, int>(15, 17), new Tuple<int, int>(1, 4), new Tuple<int, int>(13, 16), new Tuple<int, int>(3, 7), new Tuple<int, int>(10, 14), new Tuple<int, int>(6, 9), new Tuple<int, int>(8, 11) },
                    new[] { new Tuple<int, int>(0, 5), new Tuple<int, int>(12, 17), new Tuple<int, int>(2, 15), new Tuple<int, int>(3, 8), new Tuple<int, int>(9, 14), new Tuple<int, int>(6, 10), new Tuple<int, int>(7, 11) },
                    new[] { new Tuple<int, int>(0, 1), new Tuple<int, int>(16, 17), new Tuple<int, int>(4, 5), new Tuple<int, int>(12, 13), new Tuple<int, int>(2, 6), new Tuple<int, int>(14, 15), new Tuple<int, int>(7, 9), new Tuple<int, int>(8, 10) },
                    new[] { new Tuple<int, int>(1, 4), new Tuple<int, int>(13, 16), new Tuple<int, int>(2, 3), new Tuple<int, int>(11, 15), new Tuple<int, int>(9, 10), new Tuple<int, int>(7, 8) },
                    new[] { new Tuple<int, int>(15, 16), new Tuple<int, int>(1, 2), new Tuple<int, int>(11, 14), new Tuple<int, int>(3, 6), new Tuple<int, int>(8, 9) },
                    new[] { new Tuple<int, int>(13, 14), new Tuple<int, int>(3, 4), new Tuple<int, int>(5, 6), new Tuple<int, int>(11, 12) },
                    new[] { new Tuple<int, int>(14, 15), new Tuple<int, int>(2, 3), new Tuple<int, int>(5, 11), new Tuple<int, int>(6, 12) },
                    new[] { new Tuple<int, int>(10, 12), new Tuple<int, int>(5, 7), new Tuple<int, int>(6, 9), new Tuple<int, int>(8, 11) },
                    new[] { new Tuple<int, int>(12, 14), new Tuple<int, int>(3, 5), new Tuple<int, int>(10, 13), new Tuple<int, int>(4, 7) },
                    new[] { new Tuple<int, int>(12, 13), new Tuple<int, int>(4, 5), new Tuple<int, int>(6, 7), new Tuple<int, int>(10, 11) },
                    new[] { new Tuple<int, int>(9, 12), new Tuple<int, int>(5, 8), new Tuple<int, int>(7, 10) },
                    new[] { new Tuple<int, int>(6, 8), new Tuple<int, int>(9, 11) },
                    new[] { new Tuple<int, int>(9, 10), new Tuple<int, int>(7, 8) }
                };
            // 19 to 23 wires come from separate methods that each return a literal table. Those
            // methods do not read their Unit argument, and null is the value passed for it here.
            case 17:
                return BestSizeNetwork19(null);
            case 18:
                return BestSizeNetwork20(null);
            case 19:
                return BestSizeNetwork21(null);
            case 20:
                return BestSizeNetwork22(null);
            case 21:
                return BestSizeNetwork23(null);
            // 24 wires reuse the depth builder. BestDepthNetwork(24) has no table, so it sorts
            // wires 0..11 and 12..23 with its 12-wire table, 8 layers each run side by side. It
            // then appends MkMergeNetwork(12, 12), which MergeWires builds in 5 layers, for 13
            // layers in all.
            case 22:
                return BestDepthNetwork(24);
            default:
                // From 25 wires on, the halves are a = n / 2 and b = n - a, so b equals a or a +
                // 1; for 25 wires a = 12 and b = 13. From 25 to 48 wires both halves are at most
                // 24 wires and land in the cases above. From 49 wires on, b reaches 25 and the
                // recursion splits again.
                int a = n / 2;
                int b = checked(n - a);
                // Despite its name, smallerNetwork is the network for the a wires and is not
                // necessarily the one with fewer layers. For 27 wires it is the 13-wire table with
                // 12 layers, while the 14-wire table for b has 11.
                Tuple<int, int>[][] smallerNetwork = BestSizeNetwork(a);
                Tuple<int, int>[][] largerNetwork = BestSizeNetwork(b);

                // The network with fewer layers is padded in front with empty layers, so that both
                // networks end with the same layer.
                Tuple<int, int>[][] paddedA;
                // padA is positive only when the upper half has more layers. For 25 wires it is 12
                // - 9 = 3, so three empty layers go in front of the 12-wire table. When padA is
                // zero or negative, the lower network is used as it is.
                int padA = largerNetwork.Length - smallerNetwork.Length;
                Tuple<int, int>[][] tmp = padA > 0 ? ArrayModule.Append(ArrayModule.Create(padA, Array.Empty<Tuple<int, int>>()), smallerNetwork) : smallerNetwork;
                paddedA = tmp;
                // padB mirrors padA and is positive only when the lower half is deeper; for 27
                // wires it is 12 - 11 = 1. At most one of the two is positive, so after padding
                // both arrays have the same length, which Map2 needs because it throws on arrays
                // of different lengths.
                int padB = smallerNetwork.Length - largerNetwork.Length;
                Tuple<int, int>[][] ds;
                // The indices of the second network are shifted by 'a', the number of wires of the first one.
                {
                    // Builds a new array for the upper half instead of changing largerNetwork,
                    // with the same layers in the same order and every wire moved up by a. For 25
                    // wires, a = 12, so the upper half covers wires 12 to 24.
                    Tuple<int, int>[][] array = new Tuple<int, int>[largerNetwork.Length][];
                    for (var i = 0; i < array.Length; i++)
                    {
                        Tuple<int, int>[] array2 = largerNetwork[i];
                        var item = new Tuple<int, int>[array2.Length];
                        var index = i;
                        Tuple<int, int>[][] array3 = array;
                        for (var j = 0; j < item.Length; j++)
                        {
                            Tuple<int, int>[] array4 = item;
                            var index2 = j;
                            Tuple<int, int> tuple = array2[j];
                            int item2 = tuple.Item1;
                            int item3 = tuple.Item2;
                            // Each pair keeps its order, and both ends move by the same offset:
                            // for 25 wires the 13-wire comparator (3,7) becomes (15,19). The
                            // checked additions throw OverflowException instead of wrapping if a
                            // wire index would pass int.MaxValue.
                            array4[index2] = new Tuple<int, int>(checked(item2 + a), checked(item3 + a));
                        }
                        array3[index] = item;
                    }
                    ds = array;
                }
                // The shifted upper half gets padB empty layers in front. For 27 wires that is one
                // empty layer ahead of the 11 shifted layers, giving the 12 that match the lower
                // half.
                Tuple<int, int>[][] tmp2 = padB > 0 ?
                    ArrayModule.Append(ArrayModule.Create(padB, Array.Empty<Tuple<int, int>>()), ds)
                    : ds;
                // Padded network for a as well as shifted network for b are brought together layer by layer, and
                // additionally a merge network is added. In this step the parallel placement of all networks is performed.
                return ArrayModule.Append(ArrayModule.Map2(FuncConvert.FromFunc<Tuple<int, int>[], Tuple<int, int>[], Tuple<int, int>[]>((x, y) => ArrayModule.Append(x, y)), paddedA, tmp2), MkMergeNetwork(a, b));
        }
    }
    /// <summary>
    /// Sorting networks of the best known depth, from the published tables of sorting networks
    /// (17 wires: found by a SAT search after the four layers of a 16 wire Green filter; 20 wires:
    /// found by a SAT search after the first six layers of two 10 wire networks, 19 wires are it
    /// with an end wire removed; 18 wires: the same search after two 9 wire networks; 22 wires: a
    /// 12 wire network of depth 7 whose 0-1 outputs are sorted but for three, beside a sorted 10 wire network,
    /// then five merge layers found by a SAT search, 21 wires are it with a wire removed);
    /// for 2 to 9 wires they also have the best known size, as BestSizeNetwork needs. Other widths
    /// sort the lower n/2 and the upper n-n/2 wires in parallel and merge them with MkMergeNetwork.
    /// </summary>
    public static Tuple<int, int>[][] BestDepthNetwork(int n)
    {
        // Widths 3 to 22 return literal tables. Every other n leaves the switch and reaches the
        // size checks after it.
        switch (n)
        {
            // 3 wires: three comparators, one per layer. Any two comparators on three wires share
            // a wire, so no two of them can sit in the same layer.
            case 3:
                return new Tuple<int, int>[][]
                {
                    new[] { new Tuple<int, int>(0, 2) },
                    new[] { new Tuple<int, int>(0, 1) },
                    new[] { new Tuple<int, int>(1, 2) }
                };
            case 4:
                return new Tuple<int, int>[][]
                {
                    new[] { new Tuple<int, int>(0, 2), new Tuple<int, int>(1, 3) },
                    new[] { new Tuple<int, int>(0, 1), new Tuple<int, int>(2, 3) },
                    new[] { new Tuple<int, int>(1, 2) }
                };
            // 5 wires: 5 layers with 2 + 2 + 2 + 2 + 1 = 9 comparators; BestSizeNetwork(5) returns
            // this same table.
            case 5:
                return new Tuple<int, int>[][]
                {
                    new[] { new Tuple<int, int>(0, 3), new Tuple<int, int>(1, 4) },
                    new[] { new Tuple<int, int>(0, 2), new Tuple<int, int>(1, 3) },
                    new[] { new Tuple<int, int>(0, 1), new Tuple<int, int>(2, 4) },
                    new[] { new Tuple<int, int>(1, 2), new Tuple<int, int>(3, 4) },
                    new[] { new Tuple<int, int>(2, 3) }
                };
            // 6 wires: 5 layers with 3 + 2 + 2 + 3 + 2 = 12 comparators.
            case 6:
                return new Tuple<int, int>[][]
                {
                    new[] { new Tuple<int, int>(0, 5), new Tuple<int, int>(1, 3), new Tuple<int, int>(2, 4) },
                    new[] { new Tuple<int, int>(1, 2), new Tuple<int, int>(3, 4) },
                    new[] { new Tuple<int, int>(0, 3), new Tuple<int, int>(2, 5) },
                    new[] { new Tuple<int, int>(0, 1), new Tuple<int, int>(2, 3), new Tuple<int, int>(4, 5) },
                    new[] { new Tuple<int, int>(1, 2), new Tuple<int, int>(3, 4) }
                };
            // 7 wires: 6 layers with 3 + 3 + 3 + 2 + 2 + 3 = 16 comparators.
            case 7:
                return new Tuple<int, int>[][]
                {
                    new[] { new Tuple<int, int>(0, 6), new Tuple<int, int>(2, 3), new Tuple<int, int>(4, 5) },
                    new[] { new Tuple<int, int>(0, 2), new Tuple<int, int>(1, 4), new Tuple<int, int>(3, 6) },
                    new[] { new Tuple<int, int>(0, 1), new Tuple<int, int>(2, 5), new Tuple<int, int>(3, 4) },
                    new[] { new Tuple<int, int>(1, 2), new Tuple<int, int>(4, 6) },
                    new[] { new Tuple<int, int>(2, 3), new Tuple<int, int>(4, 5) },
                    new[] { new Tuple<int, int>(1, 2), new Tuple<int, int>(3, 4), new Tuple<int, int>(5, 6) }
                };
            // 8 wires: 6 layers with 4 + 4 + 4 + 2 + 2 + 3 = 19 comparators. The first three
            // layers compare wires whose indices differ by 2, then 4, then 1.
            case 8:
                return new Tuple<int, int>[][]
                {
                    new[] { new Tuple<int, int>(0, 2), new Tuple<int, int>(1, 3), new Tuple<int, int>(4, 6), new Tuple<int, int>(5, 7) },
                    new[] { new Tuple<int, int>(0, 4), new Tuple<int, int>(1, 5), new Tuple<int, int>(2, 6), new Tuple<int, int>(3, 7) },
                    new[] { new Tuple<int, int>(0, 1), new Tuple<int, int>(2, 3), new Tuple<int, int>(4, 5), new Tuple<int, int>(6, 7) },
                    new[] { new Tuple<int, int>(2, 4), new Tuple<int, int>(3, 5) },
                    new[] { new Tuple<int, int>(1, 4), new Tuple<int, int>(3, 6) },
                    new[] { new Tuple<int, int>(1, 2), new Tuple<int, int>(3, 4), new Tuple<int, int>(5, 6) }
                };
            // 9 wires: 7 layers with 25 comparators. The first six layers also appear twice in the
            // 18-wire table below, once on wires 0..8 and once shifted by 9 onto wires 9..17.
            case 9:
                return new Tuple<int, int>[][]
                {
                    new[] { new Tuple<int, int>(0, 3), new Tuple<int, int>(1, 7), new Tuple<int, int>(2, 5), new Tuple<int, int>(4, 8) },
                    new[] { new Tuple<int, int>(0, 7), new Tuple<int, int>(2, 4), new Tuple<int, int>(3, 8), new Tuple<int, int>(5, 6) },
                    new[] { new Tuple<int, int>(0, 2), new Tuple<int, int>(1, 3), new Tuple<int, int>(4, 5), new Tuple<int, int>(7, 8) },
                    new[] { new Tuple<int, int>(1, 4), new Tuple<int, int>(3, 6), new Tuple<int, int>(5, 7) },
                    new[] { new Tuple<int, int>(0, 1), new Tuple<int, int>(2, 4), new Tuple<int, int>(3, 5), new Tuple<int, int>(6, 8) },
                    new[] { new Tuple<int, int>(2, 3), new Tuple<int, int>(4, 5), new Tuple<int, int>(6, 7) },
                    new[] { new Tuple<int, int>(1, 2), new Tuple<int, int>(3, 4), new Tuple<int, int>(5, 6) }
                };
            // 10 wires: 7 layers with 5 + 5 + 5 + 5 + 4 + 4 + 3 = 31 comparators. The first six
            // layers appear twice in the 20-wire table, on wires 0..9 and shifted by 10. All seven
            // layers appear, shifted by 12, on wires 12..21 of the 22-wire table.
            case 10:
                return new Tuple<int, int>[][]
                {
                    new[] { new Tuple<int, int>(0, 1), new Tuple<int, int>(2, 5), new Tuple<int, int>(3, 6), new Tuple<int, int>(4, 7), new Tuple<int, int>(8, 9) },
                    new[] { new Tuple<int, int>(0, 6), new Tuple<int, int>(1, 8), new Tuple<int, int>(2, 4), new Tuple<int, int>(3, 9), new Tuple<int, int>(5, 7) },
                    new[] { new Tuple<int, int>(0, 2), new Tuple<int, int>(1, 3), new Tuple<int, int>(4, 5), new Tuple<int, int>(6, 8), new Tuple<int, int>(7, 9) },
                    new[] { new Tuple<int, int>(0, 1), new Tuple<int, int>(2, 7), new Tuple<int, int>(3, 5), new Tuple<int, int>(4, 6), new Tuple<int, int>(8, 9) },
                    new[] { new Tuple<int, int>(1, 2), new Tuple<int, int>(3, 4), new Tuple<int, int>(5, 6), new Tuple<int, int>(7, 8) },
                    new[] { new Tuple<int, int>(1, 3), new Tuple<int, int>(2, 4), new Tuple<int, int>(5, 7), new Tuple<int, int>(6, 8) },
                    new[] { new Tuple<int, int>(2, 3), new Tuple<int, int>(4, 5), new Tuple<int, int>(6, 7) }
                };
            // 11 wires: 8 layers with 35 comparators. The first layer pairs wire i with wire 10 -
            // i for i = 0 to 4 and leaves wire 5 idle.
            case 11:
                return new Tuple<int, int>[][]
                {
                    new[] { new Tuple<int, int>(0, 10), new Tuple<int, int>(1, 9), new Tuple<int, int>(2, 8), new Tuple<int, int>(3, 7), new Tuple<int, int>(4, 6) },
                    new[] { new Tuple<int, int>(0, 4), new Tuple<int, int>(1, 3), new Tuple<int, int>(5, 8), new Tuple<int, int>(6, 9), new Tuple<int, int>(7, 10) },
                    new[] { new Tuple<int, int>(2, 5), new Tuple<int, int>(6, 7), new Tuple<int, int>(8, 10) },
                    new[] { new Tuple<int, int>(0, 1), new Tuple<int, int>(2, 7), new Tuple<int, int>(3, 4), new Tuple<int, int>(5, 6), new Tuple<int, int>(8, 9) },
                    new[] { new Tuple<int, int>(1, 2), new Tuple<int, int>(3, 5), new Tuple<int, int>(4, 6), new Tuple<int, int>(7, 8), new Tuple<int, int>(9, 10) },
                    new[] { new Tuple<int, int>(0, 1), new Tuple<int, int>(2, 7), new Tuple<int, int>(4, 5), new Tuple<int, int>(6, 8) },
                    new[] { new Tuple<int, int>(1, 3), new Tuple<int, int>(2, 4), new Tuple<int, int>(5, 7), new Tuple<int, int>(6, 9) },
                    new[] { new Tuple<int, int>(2, 3), new Tuple<int, int>(4, 5), new Tuple<int, int>(6, 7), new Tuple<int, int>(8, 9) }
                };
            // 12 wires: 8 layers with 40 comparators. As with 11 wires, the first layer pairs each
            // wire i with wire 11 - i.
            case 12:
                return new Tuple<int, int>[][]
                {
                    new[] { new Tuple<int, int>(0, 11), new Tuple<int, int>(1, 10), new Tuple<int, int>(2, 9), new Tuple<int, int>(3, 8), new Tuple<int, int>(4, 7), new Tuple<int, int>(5, 6) },
                    new[] { new Tuple<int, int>(0, 2), new Tuple<int, int>(1, 5), new Tuple<int, int>(6, 10), new Tuple<int, int>(7, 8), new Tuple<int, int>(9, 11) },
                    new[] { new Tuple<int, int>(0, 1), new Tuple<int, int>(2, 7), new Tuple<int, int>(3, 4), new Tuple<int, int>(5, 6), new Tuple<int, int>(8, 11) },
                    new[] { new Tuple<int, int>(1, 3), new Tuple<int, int>(2, 6), new Tuple<int, int>(4, 9), new Tuple<int, int>(5, 7), new Tuple<int, int>(8, 10) },
                    new[] { new Tuple<int, int>(0, 1), new Tuple<int, int>(2, 3), new Tuple<int, int>(4, 5), new Tuple<int, int>(6, 9), new Tuple<int, int>(7, 8), new Tuple<int, int>(10, 11) },
                    new[] { new Tuple<int, int>(1, 2), new Tuple<int, int>(3, 7), new Tuple<int, int>(5, 6), new Tuple<int, int>(8, 9) },
                    new[] { new Tuple<int, int>(2, 4), new Tuple<int, int>(3, 5), new Tuple<int, int>(6, 7), new Tuple<int, int>(8, 10) },
                    new[] { new Tuple<int, int>(1, 2), new Tuple<int, int>(3, 4), new Tuple<int, int>(5, 6), new Tuple<int, int>(7, 8), new Tuple<int, int>(9, 10) }
                };
            // The 13-, 14- and 15-wire tables equal the 16-wire table below with every comparator
            // that touches a wire at or above n taken out. Nothing else differs layer for layer,
            // so all four tables have 9 layers. For 13 wires that leaves 6 + 6 + 5 + 5 + 5 + 5 + 5
            // + 5 + 5 = 47 comparators.
            case 13:
                return new Tuple<int, int>[][]
                {
                    new[] { new Tuple<int, int>(0, 1), new Tuple<int, int>(2, 3), new Tuple<int, int>(4, 5), new Tuple<int, int>(6, 7), new Tuple<int, int>(8, 9), new Tuple<int, int>(10, 11) },
                    new[] { new Tuple<int, int>(0, 2), new Tuple<int, int>(1, 3), new Tuple<int, int>(4, 6), new Tuple<int, int>(5, 7), new Tuple<int, int>(8, 10), new Tuple<int, int>(9, 11) },
                    new[] { new Tuple<int, int>(0, 4), new Tuple<int, int>(1, 5), new Tuple<int, int>(2, 6), new Tuple<int, int>(3, 7), new Tuple<int, int>(8, 12) },
                    new[] { new Tuple<int, int>(0, 8), new Tuple<int, int>(1, 10), new Tuple<int, int>(2, 12), new Tuple<int, int>(3, 5), new Tuple<int, int>(4, 9) },
                    new[] { new Tuple<int, int>(1, 2), new Tuple<int, int>(3, 11), new Tuple<int, int>(4, 8), new Tuple<int, int>(6, 12), new Tuple<int, int>(9, 10) },
                    new[] { new Tuple<int, int>(2, 8), new Tuple<int, int>(3, 12), new Tuple<int, int>(5, 9), new Tuple<int, int>(6, 10), new Tuple<int, int>(7, 11) },
                    new[] { new Tuple<int, int>(1, 4), new Tuple<int, int>(3, 8), new Tuple<int, int>(5, 6), new Tuple<int, int>(7, 10), new Tuple<int, int>(9, 12) },
                    new[] { new Tuple<int, int>(2, 4), new Tuple<int, int>(3, 5), new Tuple<int, int>(6, 8), new Tuple<int, int>(7, 9), new Tuple<int, int>(10, 12) },
                    new[] { new Tuple<int, int>(3, 4), new Tuple<int, int>(5, 6), new Tuple<int, int>(7, 8), new Tuple<int, int>(9, 10), new Tuple<int, int>(11, 12) }
                };
            // 14 wires: 52 comparators in 9 layers; for example, the 16-wire (12,14) and (13,15)
            // are missing from the second layer because they touch wires 14 and 15.
            case 14:
                return new Tuple<int, int>[][]
                {
                    new[] { new Tuple<int, int>(0, 1), new Tuple<int, int>(2, 3), new Tuple<int, int>(4, 5), new Tuple<int, int>(6, 7), new Tuple<int, int>(8, 9), new Tuple<int, int>(10, 11), new Tuple<int, int>(12, 13) },
                    new[] { new Tuple<int, int>(0, 2), new Tuple<int, int>(1, 3), new Tuple<int, int>(4, 6), new Tuple<int, int>(5, 7), new Tuple<int, int>(8, 10), new Tuple<int, int>(9, 11) },
                    new[] { new Tuple<int, int>(0, 4), new Tuple<int, int>(1, 5), new Tuple<int, int>(2, 6), new Tuple<int, int>(3, 7), new Tuple<int, int>(8, 12), new Tuple<int, int>(9, 13) },
                    new[] { new Tuple<int, int>(0, 8), new Tuple<int, int>(1, 10), new Tuple<int, int>(2, 12), new Tuple<int, int>(3, 5), new Tuple<int, int>(4, 9), new Tuple<int, int>(6, 13) },
                    new[] { new Tuple<int, int>(1, 2), new Tuple<int, int>(3, 11), new Tuple<int, int>(4, 8), new Tuple<int, int>(6, 12), new Tuple<int, int>(7, 13), new Tuple<int, int>(9, 10) },
                    new[] { new Tuple<int, int>(2, 8), new Tuple<int, int>(3, 12), new Tuple<int, int>(5, 9), new Tuple<int, int>(6, 10), new Tuple<int, int>(7, 11) },
                    new[] { new Tuple<int, int>(1, 4), new Tuple<int, int>(3, 8), new Tuple<int, int>(5, 6), new Tuple<int, int>(7, 10), new Tuple<int, int>(9, 12), new Tuple<int, int>(11, 13) },
                    new[] { new Tuple<int, int>(2, 4), new Tuple<int, int>(3, 5), new Tuple<int, int>(6, 8), new Tuple<int, int>(7, 9), new Tuple<int, int>(10, 12) },
                    new[] { new Tuple<int, int>(3, 4), new Tuple<int, int>(5, 6), new Tuple<int, int>(7, 8), new Tuple<int, int>(9, 10), new Tuple<int, int>(11, 12) }
                };
            // 15 wires: 7 + 7 + 7 + 7 + 7 + 6 + 6 + 5 + 5 = 57 comparators in 9 layers, four fewer
            // than the 16-wire table: (14,15), (13,15), (11,15) and (7,15) are gone.
            case 15:
                return new Tuple<int, int>[][]
                {
                    new[] { new Tuple<int, int>(0, 1), new Tuple<int, int>(2, 3), new Tuple<int, int>(4, 5), new Tuple<int, int>(6, 7), new Tuple<int, int>(8, 9), new Tuple<int, int>(10, 11), new Tuple<int, int>(12, 13) },
                    new[] { new Tuple<int, int>(0, 2), new Tuple<int, int>(1, 3), new Tuple<int, int>(4, 6), new Tuple<int, int>(5, 7), new Tuple<int, int>(8, 10), new Tuple<int, int>(9, 11), new Tuple<int, int>(12, 14) },
                    new[] { new Tuple<int, int>(0, 4), new Tuple<int, int>(1, 5), new Tuple<int, int>(2, 6), new Tuple<int, int>(3, 7), new Tuple<int, int>(8, 12), new Tuple<int, int>(9, 13), new Tuple<int, int>(10, 14) },
                    new[] { new Tuple<int, int>(0, 8), new Tuple<int, int>(1, 10), new Tuple<int, int>(2, 12), new Tuple<int, int>(3, 5), new Tuple<int, int>(4, 9), new Tuple<int, int>(6, 13), new Tuple<int, int>(11, 14) },
                    new[] { new Tuple<int, int>(1, 2), new Tuple<int, int>(3, 11), new Tuple<int, int>(4, 8), new Tuple<int, int>(5, 14), new Tuple<int, int>(6, 12), new Tuple<int, int>(7, 13), new Tuple<int, int>(9, 10) },
                    new[] { new Tuple<int, int>(2, 8), new Tuple<int, int>(3, 12), new Tuple<int, int>(5, 9), new Tuple<int, int>(6, 10), new Tuple<int, int>(7, 11), new Tuple<int, int>(13, 14) },
                    new[] { new Tuple<int, int>(1, 4), new Tuple<int, int>(3, 8), new Tuple<int, int>(5, 6), new Tuple<int, int>(7, 10), new Tuple<int, int>(9, 12), new Tuple<int, int>(11, 13) },
                    new[] { new Tuple<int, int>(2, 4), new Tuple<int, int>(3, 5), new Tuple<int, int>(6, 8), new Tuple<int, int>(7, 9), new Tuple<int, int>(10, 12) },
                    new[] { new Tuple<int, int>(3, 4), new Tuple<int, int>(5, 6), new Tuple<int, int>(7, 8), new Tuple<int, int>(9, 10), new Tuple<int, int>(11, 12) }
                };
            // 16 wires: 61 comparators in 9 layers. The first three layers compare wires whose
            // indices differ by 1, then 2, then 4, each inside its own block of eight wires. The
            // fourth layer is the first to compare a wire of 0..7 with a wire of 8..15, starting
            // with (0,8).
            case 16:
                return new Tuple<int, int>[][]
                {
                    new[] { new Tuple<int, int>(0, 1), new Tuple<int, int>(2, 3), new Tuple<int, int>(4, 5), new Tuple<int, int>(6, 7), new Tuple<int, int>(8, 9), new Tuple<int, int>(10, 11), new Tuple<int, int>(12, 13), new Tuple<int, int>(14, 15) },
                    new[] { new Tuple<int, int>(0, 2), new Tuple<int, int>(1, 3), new Tuple<int, int>(4, 6), new Tuple<int, int>(5, 7), new Tuple<int, int>(8, 10), new Tuple<int, int>(9, 11), new Tuple<int, int>(12, 14), new Tuple<int, int>(13, 15) },
                    new[] { new Tuple<int, int>(0, 4), new Tuple<int, int>(1, 5), new Tuple<int, int>(2, 6), new Tuple<int, int>(3, 7), new Tuple<int, int>(8, 12), new Tuple<int, int>(9, 13), new Tuple<int, int>(10, 14), new Tuple<int, int>(11, 15) },
                    new[] { new Tuple<int, int>(0, 8), new Tuple<int, int>(1, 10), new Tuple<int, int>(2, 12), new Tuple<int, int>(3, 5), new Tuple<int, int>(4, 9), new Tuple<int, int>(6, 13), new Tuple<int, int>(7, 15), new Tuple<int, int>(11, 14) },
                    new[] { new Tuple<int, int>(1, 2), new Tuple<int, int>(3, 11), new Tuple<int, int>(4, 8), new Tuple<int, int>(5, 14), new Tuple<int, int>(6, 12), new Tuple<int, int>(7, 13), new Tuple<int, int>(9, 10) },
                    new[] { new Tuple<int, int>(2, 8), new Tuple<int, int>(3, 12), new Tuple<int, int>(5, 9), new Tuple<int, int>(6, 10), new Tuple<int, int>(7, 11), new Tuple<int, int>(13, 14) },
                    new[] { new Tuple<int, int>(1, 4), new Tuple<int, int>(3, 8), new Tuple<int, int>(5, 6), new Tuple<int, int>(7, 10), new Tuple<int, int>(9, 12), new Tuple<int, int>(11, 13) },
                    new[] { new Tuple<int, int>(2, 4), new Tuple<int, int>(3, 5), new Tuple<int, int>(6, 8), new Tuple<int, int>(7, 9), new Tuple<int, int>(10, 12) },
                    new[] { new Tuple<int, int>(3, 4), new Tuple<int, int>(5, 6), new Tuple<int, int>(7, 8), new Tuple<int, int>(9, 10), new Tuple<int, int>(11, 12) }
                };
            // 17 wires: 10 layers and 74 comparators. The first four layers leave out wire 8 and
            // give wires 0..7 and 9..16 the same index pattern; the fourth layer compares wire i
            // with wire i + 9 for i = 0 to 7. Wire 8 first enters through (8,13) in layer five.
            case 17:
                return new Tuple<int, int>[][]
                {
                    new[] { new Tuple<int, int>(0, 1), new Tuple<int, int>(2, 3), new Tuple<int, int>(4, 5), new Tuple<int, int>(6, 7), new Tuple<int, int>(9, 10), new Tuple<int, int>(11, 12), new Tuple<int, int>(13, 14), new Tuple<int, int>(15, 16) },
                    new[] { new Tuple<int, int>(0, 2), new Tuple<int, int>(1, 3), new Tuple<int, int>(4, 6), new Tuple<int, int>(5, 7), new Tuple<int, int>(9, 11), new Tuple<int, int>(10, 12), new Tuple<int, int>(13, 15), new Tuple<int, int>(14, 16) },
                    new[] { new Tuple<int, int>(0, 4), new Tuple<int, int>(1, 5), new Tuple<int, int>(2, 6), new Tuple<int, int>(3, 7), new Tuple<int, int>(9, 13), new Tuple<int, int>(10, 14), new Tuple<int, int>(11, 15), new Tuple<int, int>(12, 16) },
                    new[] { new Tuple<int, int>(0, 9), new Tuple<int, int>(1, 10), new Tuple<int, int>(2, 11), new Tuple<int, int>(3, 12), new Tuple<int, int>(4, 13), new Tuple<int, int>(5, 14), new Tuple<int, int>(6, 15), new Tuple<int, int>(7, 16) },
                    new[] { new Tuple<int, int>(2, 9), new Tuple<int, int>(3, 10), new Tuple<int, int>(4, 12), new Tuple<int, int>(5, 6), new Tuple<int, int>(7, 11), new Tuple<int, int>(8, 13), new Tuple<int, int>(14, 15) },
                    new[] { new Tuple<int, int>(3, 8), new Tuple<int, int>(4, 9), new Tuple<int, int>(5, 7), new Tuple<int, int>(6, 14), new Tuple<int, int>(10, 13), new Tuple<int, int>(11, 15) },
                    new[] { new Tuple<int, int>(1, 9), new Tuple<int, int>(3, 5), new Tuple<int, int>(6, 10), new Tuple<int, int>(7, 8), new Tuple<int, int>(11, 13), new Tuple<int, int>(12, 14) },
                    new[] { new Tuple<int, int>(1, 2), new Tuple<int, int>(3, 4), new Tuple<int, int>(5, 7), new Tuple<int, int>(6, 9), new Tuple<int, int>(8, 11), new Tuple<int, int>(10, 12), new Tuple<int, int>(13, 15) },
                    new[] { new Tuple<int, int>(1, 3), new Tuple<int, int>(2, 4), new Tuple<int, int>(5, 6), new Tuple<int, int>(7, 9), new Tuple<int, int>(8, 10), new Tuple<int, int>(11, 12), new Tuple<int, int>(13, 14), new Tuple<int, int>(15, 16) },
                    new[] { new Tuple<int, int>(0, 1), new Tuple<int, int>(2, 3), new Tuple<int, int>(4, 5), new Tuple<int, int>(6, 7), new Tuple<int, int>(8, 9), new Tuple<int, int>(10, 11), new Tuple<int, int>(12, 13), new Tuple<int, int>(14, 15) }
                };
            // 18 wires: 11 layers and 83 comparators. After the six layers copied from the 9-wire
            // table on both groups, five layers follow. Comparators crossing from wires 0..8 to
            // 9..17 appear only in those last five, starting with (0,9) and (8,17).
            case 18:
                return new Tuple<int, int>[][]
                {
                    new[] { new Tuple<int, int>(0, 3), new Tuple<int, int>(1, 7), new Tuple<int, int>(2, 5), new Tuple<int, int>(4, 8), new Tuple<int, int>(9, 12), new Tuple<int, int>(10, 16), new Tuple<int, int>(11, 14), new Tuple<int, int>(13, 17) },
                    new[] { new Tuple<int, int>(0, 7), new Tuple<int, int>(2, 4), new Tuple<int, int>(3, 8), new Tuple<int, int>(5, 6), new Tuple<int, int>(9, 16), new Tuple<int, int>(11, 13), new Tuple<int, int>(12, 17), new Tuple<int, int>(14, 15) },
                    new[] { new Tuple<int, int>(0, 2), new Tuple<int, int>(1, 3), new Tuple<int, int>(4, 5), new Tuple<int, int>(7, 8), new Tuple<int, int>(9, 11), new Tuple<int, int>(10, 12), new Tuple<int, int>(13, 14), new Tuple<int, int>(16, 17) },
                    new[] { new Tuple<int, int>(1, 4), new Tuple<int, int>(3, 6), new Tuple<int, int>(5, 7), new Tuple<int, int>(10, 13), new Tuple<int, int>(12, 15), new Tuple<int, int>(14, 16) },
                    new[] { new Tuple<int, int>(0, 1), new Tuple<int, int>(2, 4), new Tuple<int, int>(3, 5), new Tuple<int, int>(6, 8), new Tuple<int, int>(9, 10), new Tuple<int, int>(11, 13), new Tuple<int, int>(12, 14), new Tuple<int, int>(15, 17) },
                    new[] { new Tuple<int, int>(2, 3), new Tuple<int, int>(4, 5), new Tuple<int, int>(6, 7), new Tuple<int, int>(11, 12), new Tuple<int, int>(13, 14), new Tuple<int, int>(15, 16) },
                    new[] { new Tuple<int, int>(0, 9), new Tuple<int, int>(1, 2), new Tuple<int, int>(3, 4), new Tuple<int, int>(5, 6), new Tuple<int, int>(8, 17), new Tuple<int, int>(10, 11), new Tuple<int, int>(12, 13), new Tuple<int, int>(14, 15) },
                    new[] { new Tuple<int, int>(1, 16), new Tuple<int, int>(2, 11), new Tuple<int, int>(3, 14), new Tuple<int, int>(4, 13), new Tuple<int, int>(5, 12), new Tuple<int, int>(6, 15), new Tuple<int, int>(7, 10), new Tuple<int, int>(8, 9) },
                    new[] { new Tuple<int, int>(1, 5), new Tuple<int, int>(3, 7), new Tuple<int, int>(4, 8), new Tuple<int, int>(6, 11), new Tuple<int, int>(9, 13), new Tuple<int, int>(10, 14), new Tuple<int, int>(12, 16) },
                    new[] { new Tuple<int, int>(1, 3), new Tuple<int, int>(2, 4), new Tuple<int, int>(5, 7), new Tuple<int, int>(6, 8), new Tuple<int, int>(9, 11), new Tuple<int, int>(10, 12), new Tuple<int, int>(13, 15), new Tuple<int, int>(14, 16) },
                    new[] { new Tuple<int, int>(1, 2), new Tuple<int, int>(3, 4), new Tuple<int, int>(5, 6), new Tuple<int, int>(7, 8), new Tuple<int, int>(9, 10), new Tuple<int, int>(11, 12), new Tuple<int, int>(13, 14), new Tuple<int, int>(15, 16) }
                };
            // 19 wires follow the 20-wire table below with wire 0 dropped and every other wire
            // renumbered one down, so (9,19) there is (8,18) here. The only other difference is in
            // the sixth layer, which also lacks the renumbered (1,3), that is (0,2). That leaves
            // 92 comparators in 11 layers.
            case 19:
                return new Tuple<int, int>[][]
                {
                    new[] { new Tuple<int, int>(1, 4), new Tuple<int, int>(2, 5), new Tuple<int, int>(3, 6), new Tuple<int, int>(7, 8), new Tuple<int, int>(9, 10), new Tuple<int, int>(11, 14), new Tuple<int, int>(12, 15), new Tuple<int, int>(13, 16), new Tuple<int, int>(17, 18) },
                    new[] { new Tuple<int, int>(0, 7), new Tuple<int, int>(1, 3), new Tuple<int, int>(2, 8), new Tuple<int, int>(4, 6), new Tuple<int, int>(9, 15), new Tuple<int, int>(10, 17), new Tuple<int, int>(11, 13), new Tuple<int, int>(12, 18), new Tuple<int, int>(14, 16) },
                    new[] { new Tuple<int, int>(0, 2), new Tuple<int, int>(3, 4), new Tuple<int, int>(5, 7), new Tuple<int, int>(6, 8), new Tuple<int, int>(9, 11), new Tuple<int, int>(10, 12), new Tuple<int, int>(13, 14), new Tuple<int, int>(15, 17), new Tuple<int, int>(16, 18) },
                    new[] { new Tuple<int, int>(1, 6), new Tuple<int, int>(2, 4), new Tuple<int, int>(3, 5), new Tuple<int, int>(7, 8), new Tuple<int, int>(9, 10), new Tuple<int, int>(11, 16), new Tuple<int, int>(12, 14), new Tuple<int, int>(13, 15), new Tuple<int, int>(17, 18) },
                    new[] { new Tuple<int, int>(0, 1), new Tuple<int, int>(2, 3), new Tuple<int, int>(4, 5), new Tuple<int, int>(6, 7), new Tuple<int, int>(10, 11), new Tuple<int, int>(12, 13), new Tuple<int, int>(14, 15), new Tuple<int, int>(16, 17) },
                    new[] { new Tuple<int, int>(1, 3), new Tuple<int, int>(4, 6), new Tuple<int, int>(5, 7), new Tuple<int, int>(10, 12), new Tuple<int, int>(11, 13), new Tuple<int, int>(14, 16), new Tuple<int, int>(15, 17) },
                    new[] { new Tuple<int, int>(0, 10), new Tuple<int, int>(1, 15), new Tuple<int, int>(2, 11), new Tuple<int, int>(3, 13), new Tuple<int, int>(4, 14), new Tuple<int, int>(5, 12), new Tuple<int, int>(6, 16), new Tuple<int, int>(7, 9), new Tuple<int, int>(8, 18) },
                    new[] { new Tuple<int, int>(1, 5), new Tuple<int, int>(3, 4), new Tuple<int, int>(6, 11), new Tuple<int, int>(8, 10), new Tuple<int, int>(9, 17), new Tuple<int, int>(12, 15), new Tuple<int, int>(13, 14) },
                    new[] { new Tuple<int, int>(1, 2), new Tuple<int, int>(3, 7), new Tuple<int, int>(4, 8), new Tuple<int, int>(5, 6), new Tuple<int, int>(9, 13), new Tuple<int, int>(10, 14), new Tuple<int, int>(11, 12), new Tuple<int, int>(15, 16) },
                    new[] { new Tuple<int, int>(1, 3), new Tuple<int, int>(2, 4), new Tuple<int, int>(5, 7), new Tuple<int, int>(6, 8), new Tuple<int, int>(9, 11), new Tuple<int, int>(10, 12), new Tuple<int, int>(13, 15), new Tuple<int, int>(14, 16) },
                    new[] { new Tuple<int, int>(0, 1), new Tuple<int, int>(2, 3), new Tuple<int, int>(4, 5), new Tuple<int, int>(6, 7), new Tuple<int, int>(8, 9), new Tuple<int, int>(10, 11), new Tuple<int, int>(12, 13), new Tuple<int, int>(14, 15), new Tuple<int, int>(16, 17) }
                };
            case 20:
                return new Tuple<int, int>[][]
                {
                    new[] { new Tuple<int, int>(0, 1), new Tuple<int, int>(2, 5), new Tuple<int, int>(3, 6), new Tuple<int, int>(4, 7), new Tuple<int, int>(8, 9), new Tuple<int, int>(10, 11), new Tuple<int, int>(12, 15), new Tuple<int, int>(13, 16), new Tuple<int, int>(14, 17), new Tuple<int, int>(18, 19) },
                    new[] { new Tuple<int, int>(0, 6), new Tuple<int, int>(1, 8), new Tuple<int, int>(2, 4), new Tuple<int, int>(3, 9), new Tuple<int, int>(5, 7), new Tuple<int, int>(10, 16), new Tuple<int, int>(11, 18), new Tuple<int, int>(12, 14), new Tuple<int, int>(13, 19), new Tuple<int, int>(15, 17) },
                    new[] { new Tuple<int, int>(0, 2), new Tuple<int, int>(1, 3), new Tuple<int, int>(4, 5), new Tuple<int, int>(6, 8), new Tuple<int, int>(7, 9), new Tuple<int, int>(10, 12), new Tuple<int, int>(11, 13), new Tuple<int, int>(14, 15), new Tuple<int, int>(16, 18), new Tuple<int, int>(17, 19) },
                    new[] { new Tuple<int, int>(0, 1), new Tuple<int, int>(2, 7), new Tuple<int, int>(3, 5), new Tuple<int, int>(4, 6), new Tuple<int, int>(8, 9), new Tuple<int, int>(10, 11), new Tuple<int, int>(12, 17), new Tuple<int, int>(13, 15), new Tuple<int, int>(14, 16), new Tuple<int, int>(18, 19) },
                    new[] { new Tuple<int, int>(1, 2), new Tuple<int, int>(3, 4), new Tuple<int, int>(5, 6), new Tuple<int, int>(7, 8), new Tuple<int, int>(11, 12), new Tuple<int, int>(13, 14), new Tuple<int, int>(15, 16), new Tuple<int, int>(17, 18) },
                    new[] { new Tuple<int, int>(1, 3), new Tuple<int, int>(2, 4), new Tuple<int, int>(5, 7), new Tuple<int, int>(6, 8), new Tuple<int, int>(11, 13), new Tuple<int, int>(12, 14), new Tuple<int, int>(15, 17), new Tuple<int, int>(16, 18) },
                    new[] { new Tuple<int, int>(0, 18), new Tuple<int, int>(1, 11), new Tuple<int, int>(2, 16), new Tuple<int, int>(3, 12), new Tuple<int, int>(4, 14), new Tuple<int, int>(5, 15), new Tuple<int, int>(6, 13), new Tuple<int, int>(7, 17), new Tuple<int, int>(8, 10), new Tuple<int, int>(9, 19) },
                    new[] { new Tuple<int, int>(0, 8), new Tuple<int, int>(2, 6), new Tuple<int, int>(4, 5), new Tuple<int, int>(7, 12), new Tuple<int, int>(9, 11), new Tuple<int, int>(10, 18), new Tuple<int, int>(13, 16), new Tuple<int, int>(14, 15) },
                    new[] { new Tuple<int, int>(2, 3), new Tuple<int, int>(4, 8), new Tuple<int, int>(5, 9), new Tuple<int, int>(6, 7), new Tuple<int, int>(10, 14), new Tuple<int, int>(11, 15), new Tuple<int, int>(12, 13), new Tuple<int, int>(16, 17) },
                    new[] { new Tuple<int, int>(2, 4), new Tuple<int, int>(3, 5), new Tuple<int, int>(6, 8), new Tuple<int, int>(7, 9), new Tuple<int, int>(10, 12), new Tuple<int, int>(11, 13), new Tuple<int, int>(14, 16), new Tuple<int, int>(15, 17) },
                    new[] { new Tuple<int, int>(1, 2), new Tuple<int, int>(3, 4), new Tuple<int, int>(5, 6), new Tuple<int, int>(7, 8), new Tuple<int, int>(9, 10), new Tuple<int, int>(11, 12), new Tuple<int, int>(13, 14), new Tuple<int, int>(15, 16), new Tuple<int, int>(17, 18) }
                };
            // 21 wires: 12 layers with 10 + 10 + 9 + 10 + 9 + 9 + 8 + 7 + 10 + 9 + 8 + 8 = 107
            // comparators. Wires 11 and 12 sit out of the first layer and the last layer.
            case 21:
                return new Tuple<int, int>[][]
                {
                    new[] { new Tuple<int, int>(0, 10), new Tuple<int, int>(1, 11), new Tuple<int, int>(2, 7), new Tuple<int, int>(3, 6), new Tuple<int, int>(4, 5), new Tuple<int, int>(8, 9), new Tuple<int, int>(13, 16), new Tuple<int, int>(14, 17), new Tuple<int, int>(15, 18), new Tuple<int, int>(19, 20) },
                    new[] { new Tuple<int, int>(0, 3), new Tuple<int, int>(1, 4), new Tuple<int, int>(2, 8), new Tuple<int, int>(5, 11), new Tuple<int, int>(6, 10), new Tuple<int, int>(7, 9), new Tuple<int, int>(12, 19), new Tuple<int, int>(13, 15), new Tuple<int, int>(14, 20), new Tuple<int, int>(16, 18) },
                    new[] { new Tuple<int, int>(1, 2), new Tuple<int, int>(3, 6), new Tuple<int, int>(4, 8), new Tuple<int, int>(5, 7), new Tuple<int, int>(9, 11), new Tuple<int, int>(12, 14), new Tuple<int, int>(15, 16), new Tuple<int, int>(17, 19), new Tuple<int, int>(18, 20) },
                    new[] { new Tuple<int, int>(0, 5), new Tuple<int, int>(1, 3), new Tuple<int, int>(2, 4), new Tuple<int, int>(6, 11), new Tuple<int, int>(7, 9), new Tuple<int, int>(8, 10), new Tuple<int, int>(13, 18), new Tuple<int, int>(14, 16), new Tuple<int, int>(15, 17), new Tuple<int, int>(19, 20) },
                    new[] { new Tuple<int, int>(0, 2), new Tuple<int, int>(3, 7), new Tuple<int, int>(4, 6), new Tuple<int, int>(5, 8), new Tuple<int, int>(9, 10), new Tuple<int, int>(12, 13), new Tuple<int, int>(14, 15), new Tuple<int, int>(16, 17), new Tuple<int, int>(18, 19) },
                    new[] { new Tuple<int, int>(0, 1), new Tuple<int, int>(2, 4), new Tuple<int, int>(3, 5), new Tuple<int, int>(6, 7), new Tuple<int, int>(8, 9), new Tuple<int, int>(10, 11), new Tuple<int, int>(13, 15), new Tuple<int, int>(16, 18), new Tuple<int, int>(17, 19) },
                    new[] { new Tuple<int, int>(1, 12), new Tuple<int, int>(2, 3), new Tuple<int, int>(4, 5), new Tuple<int, int>(6, 8), new Tuple<int, int>(7, 9), new Tuple<int, int>(13, 14), new Tuple<int, int>(15, 16), new Tuple<int, int>(17, 18) },
                    new[] { new Tuple<int, int>(0, 13), new Tuple<int, int>(2, 19), new Tuple<int, int>(3, 4), new Tuple<int, int>(5, 6), new Tuple<int, int>(7, 8), new Tuple<int, int>(9, 20), new Tuple<int, int>(11, 18) },
                    new[] { new Tuple<int, int>(0, 1), new Tuple<int, int>(3, 11), new Tuple<int, int>(4, 17), new Tuple<int, int>(5, 16), new Tuple<int, int>(6, 15), new Tuple<int, int>(7, 14), new Tuple<int, int>(8, 13), new Tuple<int, int>(9, 12), new Tuple<int, int>(10, 19), new Tuple<int, int>(18, 20) },
                    new[] { new Tuple<int, int>(2, 6), new Tuple<int, int>(3, 7), new Tuple<int, int>(4, 8), new Tuple<int, int>(5, 9), new Tuple<int, int>(10, 15), new Tuple<int, int>(11, 14), new Tuple<int, int>(12, 16), new Tuple<int, int>(13, 17), new Tuple<int, int>(18, 19) },
                    new[] { new Tuple<int, int>(2, 4), new Tuple<int, int>(3, 5), new Tuple<int, int>(6, 8), new Tuple<int, int>(7, 9), new Tuple<int, int>(10, 13), new Tuple<int, int>(11, 12), new Tuple<int, int>(14, 16), new Tuple<int, int>(15, 17) },
                    new[] { new Tuple<int, int>(2, 3), new Tuple<int, int>(4, 5), new Tuple<int, int>(6, 7), new Tuple<int, int>(8, 9), new Tuple<int, int>(10, 11), new Tuple<int, int>(12, 13), new Tuple<int, int>(14, 15), new Tuple<int, int>(16, 17) }
                };
            // 22 wires: in layers one to seven, wires 12..21 run all seven layers of the 10-wire
            // table shifted by 12, so (0,6) there is (12,18) in layer two. Wires 0..11 start from
            // the mirrored pairs i and 11 - i. No comparator joins the two groups before layer
            // seven, which begins with (1,13) and (10,12). The whole table holds 116 comparators
            // in 12 layers.
            case 22:
                return new Tuple<int, int>[][]
                {
                    new[] { new Tuple<int, int>(0, 11), new Tuple<int, int>(1, 10), new Tuple<int, int>(2, 9), new Tuple<int, int>(3, 8), new Tuple<int, int>(4, 7), new Tuple<int, int>(5, 6), new Tuple<int, int>(12, 13), new Tuple<int, int>(14, 17), new Tuple<int, int>(15, 18), new Tuple<int, int>(16, 19), new Tuple<int, int>(20, 21) },
                    new[] { new Tuple<int, int>(0, 4), new Tuple<int, int>(1, 5), new Tuple<int, int>(2, 3), new Tuple<int, int>(6, 10), new Tuple<int, int>(7, 11), new Tuple<int, int>(8, 9), new Tuple<int, int>(12, 18), new Tuple<int, int>(13, 20), new Tuple<int, int>(14, 16), new Tuple<int, int>(15, 21), new Tuple<int, int>(17, 19) },
                    new[] { new Tuple<int, int>(1, 2), new Tuple<int, int>(3, 5), new Tuple<int, int>(4, 7), new Tuple<int, int>(6, 8), new Tuple<int, int>(9, 10), new Tuple<int, int>(12, 14), new Tuple<int, int>(13, 15), new Tuple<int, int>(16, 17), new Tuple<int, int>(18, 20), new Tuple<int, int>(19, 21) },
                    new[] { new Tuple<int, int>(0, 6), new Tuple<int, int>(1, 4), new Tuple<int, int>(2, 3), new Tuple<int, int>(5, 11), new Tuple<int, int>(7, 10), new Tuple<int, int>(8, 9), new Tuple<int, int>(12, 13), new Tuple<int, int>(14, 19), new Tuple<int, int>(15, 17), new Tuple<int, int>(16, 18), new Tuple<int, int>(20, 21) },
                    new[] { new Tuple<int, int>(0, 2), new Tuple<int, int>(3, 7), new Tuple<int, int>(4, 8), new Tuple<int, int>(5, 6), new Tuple<int, int>(9, 11), new Tuple<int, int>(13, 14), new Tuple<int, int>(15, 16), new Tuple<int, int>(17, 18), new Tuple<int, int>(19, 20) },
                    new[] { new Tuple<int, int>(0, 1), new Tuple<int, int>(2, 3), new Tuple<int, int>(4, 5), new Tuple<int, int>(6, 9), new Tuple<int, int>(7, 8), new Tuple<int, int>(10, 11), new Tuple<int, int>(13, 15), new Tuple<int, int>(14, 16), new Tuple<int, int>(17, 19), new Tuple<int, int>(18, 20) },
                    new[] { new Tuple<int, int>(1, 13), new Tuple<int, int>(2, 4), new Tuple<int, int>(3, 5), new Tuple<int, int>(6, 7), new Tuple<int, int>(8, 9), new Tuple<int, int>(10, 12), new Tuple<int, int>(14, 15), new Tuple<int, int>(16, 17), new Tuple<int, int>(18, 19) },
                    new[] { new Tuple<int, int>(0, 14), new Tuple<int, int>(2, 20), new Tuple<int, int>(3, 4), new Tuple<int, int>(5, 6), new Tuple<int, int>(7, 8), new Tuple<int, int>(9, 21), new Tuple<int, int>(11, 19) },
                    new[] { new Tuple<int, int>(0, 1), new Tuple<int, int>(2, 10), new Tuple<int, int>(3, 11), new Tuple<int, int>(4, 18), new Tuple<int, int>(5, 17), new Tuple<int, int>(6, 16), new Tuple<int, int>(7, 15), new Tuple<int, int>(8, 14), new Tuple<int, int>(9, 13), new Tuple<int, int>(12, 20), new Tuple<int, int>(19, 21) },
                    new[] { new Tuple<int, int>(1, 2), new Tuple<int, int>(3, 7), new Tuple<int, int>(4, 8), new Tuple<int, int>(5, 9), new Tuple<int, int>(6, 10), new Tuple<int, int>(11, 15), new Tuple<int, int>(12, 16), new Tuple<int, int>(13, 17), new Tuple<int, int>(14, 18), new Tuple<int, int>(19, 20) },
                    new[] { new Tuple<int, int>(0, 1), new Tuple<int, int>(3, 5), new Tuple<int, int>(4, 6), new Tuple<int, int>(7, 9), new Tuple<int, int>(8, 10), new Tuple<int, int>(11, 13), new Tuple<int, int>(12, 14), new Tuple<int, int>(15, 17), new Tuple<int, int>(16, 18) },
                    new[] { new Tuple<int, int>(3, 4), new Tuple<int, int>(5, 6), new Tuple<int, int>(7, 8), new Tuple<int, int>(9, 10), new Tuple<int, int>(11, 12), new Tuple<int, int>(13, 14), new Tuple<int, int>(15, 16), new Tuple<int, int>(17, 18) }
                };
        }
        // Widths below 2 need no comparator, so 0, 1 and negative n all get an empty network.
        if (n < 2)
            return Array.Empty<Tuple<int, int>[]>();
        // 2 wires: one layer holding the single comparator (0,1).
        if (n == 2)
            return new Tuple<int, int>[][] { new[] { new Tuple<int, int>(0, 1) } };
        // From 23 wires on there is no table, so this method builds the halves itself. For 23
        // wires the halves are 11 and 12 wires, whose tables hold 8 layers each. They are followed
        // by MkMergeNetwork(11, 12), which MergeWires builds in 5 layers, for 13 layers in all.
        return SortHalvesAndMerge(n, BestDepthNetwork);
    }

    /// <summary>
    /// Sorts the lower n/2 and the upper n-n/2 wires in parallel with the networks that sorter
    /// gives for their widths, and merges them with MkMergeNetwork.
    /// </summary>
    internal static Tuple<int, int>[][] SortHalvesAndMerge(int n, Func<int, Tuple<int, int>[][]> sorter)
    {
        // a = n / 2 rounds down, so the upper half b = n - a is a or a + 1 wires; for n = 23, a =
        // 11 and b = 12.
        int a = n / 2;
        int b = checked(n - a);
        // sorter is called once per half. Passing BestDepthNetwork itself makes the split
        // recursive, so 46 wires become two 23-wire calls that each split again into 11 and 12.
        Tuple<int, int>[][] lower = sorter(a);
        // The upper network comes from sorter for b wires and is passed through ShiftNetwork with
        // offset a. MkMergeNetwork below reads wires a..a+b-1 as the upper sorted run, so the
        // upper network has to end up on exactly those wires.
        Tuple<int, int>[][] upper = ShiftNetwork(a, sorter(b));
        // depth is the layer count of the deeper half. Padding both halves to it, in front, makes
        // them finish on the same layer, so the merge can follow at once. For 23 wires both halves
        // have 8 layers and no padding is added.
        int depth = Math.Max(lower.Length, upper.Length);
        // ArrayModule.Create with a count of 0 gives an empty array, so the half that already has
        // depth layers is appended to nothing and stays as it is.
        Tuple<int, int>[][] paddedLower = ArrayModule.Append(ArrayModule.Create(depth - lower.Length, Array.Empty<Tuple<int, int>>()), lower);
        Tuple<int, int>[][] paddedUpper = ArrayModule.Append(ArrayModule.Create(depth - upper.Length, Array.Empty<Tuple<int, int>>()), upper);
        // Map2 joins layer i of the lower half with layer i of the upper half. The halves use
        // disjoint wire ranges, 0..a-1 and a..n-1, so joining adds no wire the other layer already
        // uses. The merge layers come after all of these because they work on both sorted runs.
        return ArrayModule.Append(ArrayModule.Map2(FuncConvert.FromFunc<Tuple<int, int>[], Tuple<int, int>[], Tuple<int, int>[]>((x, y) => ArrayModule.Append(x, y)), paddedLower, paddedUpper), MkMergeNetwork(a, b));
    }

    /// <summary>
    /// Batcher's odd-even merge of the sorted wires 0..a-1 with the sorted wires a..a+b-1.
    /// </summary>
    public static Tuple<int, int>[][] MkMergeNetwork(int a, int b)
    {
        // x lists the lower run's wires 0..a-1 in order, and y lists the upper run's wires
        // a..a+b-1. For a = 2 and b = 2, x = {0,1} and y = {2,3}, and MergeWires returns the layer
        // [(0,2),(1,3)] followed by [(1,2)].
        int[] x = new int[a];
        for (int i = 0; i < a; i++) x[i] = i;
        int[] y = new int[b];
        // checked makes a + i throw OverflowException instead of wrapping when a run would reach
        // past int.MaxValue.
        for (int i = 0; i < b; i++) y[i] = checked(a + i);
        // If a or b is 0 the result has no layers, because MergeWires returns an empty network
        // when either run is empty.
        return MergeWires(x, y);
    }

    /// <summary>
    /// Merges the sorted wires x with the sorted wires y, so that the values end sorted along x
    /// followed by y: the odd- and even-indexed wires are merged in parallel, then one layer
    /// compares the i-th wire of the even merge with the (i+1)-th of the odd merge.
    /// </summary>
    internal static Tuple<int, int>[][] MergeWires(int[] x, int[] y)
    {
        // An empty run needs no merging: the other run is sorted already, so no comparator is
        // added.
        if (x.Length == 0 || y.Length == 0)
            return Array.Empty<Tuple<int, int>[]>();
        // Two single wires need one comparator between them. MkMergeNetwork and the recursion
        // always hand in x[0] below y[0], so the lower wire index comes first in the pair.
        if (x.Length == 1 && y.Length == 1)
            return new Tuple<int, int>[][] { new[] { new Tuple<int, int>(x[0], y[0]) } };
        // Counting from zero, xOdd takes the elements at indices 0, 2, 4 ... and xEven those at
        // indices 1, 3, 5 .... For x = {0,1,2} that gives xOdd = {0,2} and xEven = {1}; y is split
        // the same way.
        int[] xOdd = x.Where((w, i) => i % 2 == 0).ToArray();
        int[] xEven = x.Where((w, i) => i % 2 == 1).ToArray();
        int[] yOdd = y.Where((w, i) => i % 2 == 0).ToArray();
        int[] yEven = y.Where((w, i) => i % 2 == 1).ToArray();
        // Every wire of x and y goes to exactly one of xOdd, xEven, yOdd and yEven, so the two
        // sub-merges work on disjoint wires and their layers can run at the same time.
        Tuple<int, int>[][] odd = MergeWires(xOdd, yOdd);
        Tuple<int, int>[][] even = MergeWires(xEven, yEven);
        // The sub-merges may differ in depth: for x = {0,1,2} and y = {3,4} they take 2 and 1
        // layers. Layer i joins odd[i] with even[i] and uses an empty array once the shallower one
        // has ended, so the shallower merge runs at the start.
        int depth = Math.Max(odd.Length, even.Length);
        var layers = new System.Collections.Generic.List<Tuple<int, int>[]>();
        for (int i = 0; i < depth; i++)
            layers.Add(ArrayModule.Append(i < odd.Length ? odd[i] : Array.Empty<Tuple<int, int>>(), i < even.Length ? even[i] : Array.Empty<Tuple<int, int>>()));
        // v and w list the wires holding the odd and even sub-merge results, in the order those
        // results end up sorted. Each sub-merge leaves its values sorted along its first argument
        // followed by its second, so v is xOdd then yOdd.
        int[] v = ArrayModule.Append(xOdd, yOdd);
        int[] w = ArrayModule.Append(xEven, yEven);
        var last = new System.Collections.Generic.List<Tuple<int, int>>();
        // Each even-result wire w[i] is compared with the odd-result wire v[i+1] while both exist.
        // For x = {0,1,2} and y = {3,4}, v = {0,2,3} and w = {1,4}, giving (1,2) and (3,4).
        // Math.Min and Math.Max write the lower wire index first.
        for (int i = 0; i < w.Length && i + 1 < v.Length; i++)
            last.Add(new Tuple<int, int>(Math.Min(w[i], v[i + 1]), Math.Max(w[i], v[i + 1])));
        if (last.Count > 0)
            layers.Add(last.ToArray());
        return layers.ToArray();
    }

    // 19 wires, 85 comparators, found by a random search that completes a fixed prefix with comparators and prunes it
    internal static Tuple<int, int>[][] BestSizeNetwork19(Unit unitVar)
    {
        // The first four layers compare wires 0..15 whose indices differ by 1, then 2, then 4,
        // then 8. Wires 16, 17 and 18 are paired only in the first two layers, and comparators
        // such as (0,16) and (9,17) bring them in from layer five on. That gives 14 layers,
        // against 92 comparators in 11 layers for the 19-wire table of BestDepthNetwork.
        return new Tuple<int, int>[][]
        {
            new[] { new Tuple<int, int>(0, 1), new Tuple<int, int>(2, 3), new Tuple<int, int>(4, 5), new Tuple<int, int>(6, 7), new Tuple<int, int>(8, 9), new Tuple<int, int>(10, 11), new Tuple<int, int>(12, 13), new Tuple<int, int>(14, 15), new Tuple<int, int>(16, 17) },
            new[] { new Tuple<int, int>(0, 2), new Tuple<int, int>(1, 3), new Tuple<int, int>(4, 6), new Tuple<int, int>(5, 7), new Tuple<int, int>(8, 10), new Tuple<int, int>(9, 11), new Tuple<int, int>(12, 14), new Tuple<int, int>(13, 15), new Tuple<int, int>(16, 18) },
            new[] { new Tuple<int, int>(0, 4), new Tuple<int, int>(1, 5), new Tuple<int, int>(2, 6), new Tuple<int, int>(3, 7), new Tuple<int, int>(8, 12), new Tuple<int, int>(9, 13), new Tuple<int, int>(10, 14), new Tuple<int, int>(11, 15) },
            new[] { new Tuple<int, int>(0, 8), new Tuple<int, int>(1, 9), new Tuple<int, int>(2, 10), new Tuple<int, int>(3, 11), new Tuple<int, int>(4, 12), new Tuple<int, int>(5, 13), new Tuple<int, int>(6, 14), new Tuple<int, int>(7, 15) },
            new[] { new Tuple<int, int>(0, 16), new Tuple<int, int>(5, 10), new Tuple<int, int>(9, 17), new Tuple<int, int>(11, 14) },
            new[] { new Tuple<int, int>(1, 16), new Tuple<int, int>(3, 9), new Tuple<int, int>(7, 17), new Tuple<int, int>(10, 18) },
            new[] { new Tuple<int, int>(3, 4), new Tuple<int, int>(5, 10), new Tuple<int, int>(6, 16), new Tuple<int, int>(13, 18) },
            new[] { new Tuple<int, int>(2, 5), new Tuple<int, int>(6, 8), new Tuple<int, int>(7, 16), new Tuple<int, int>(10, 12), new Tuple<int, int>(17, 18) },
            new[] { new Tuple<int, int>(1, 6), new Tuple<int, int>(2, 3), new Tuple<int, int>(4, 8), new Tuple<int, int>(7, 9), new Tuple<int, int>(13, 16), new Tuple<int, int>(14, 17), new Tuple<int, int>(15, 18) },
            new[] { new Tuple<int, int>(1, 2), new Tuple<int, int>(3, 6), new Tuple<int, int>(5, 8), new Tuple<int, int>(7, 10), new Tuple<int, int>(9, 12), new Tuple<int, int>(11, 16), new Tuple<int, int>(15, 17) },
            new[] { new Tuple<int, int>(2, 3), new Tuple<int, int>(4, 5), new Tuple<int, int>(6, 7), new Tuple<int, int>(9, 10), new Tuple<int, int>(11, 13), new Tuple<int, int>(12, 14) },
            new[] { new Tuple<int, int>(4, 6), new Tuple<int, int>(5, 7), new Tuple<int, int>(8, 11), new Tuple<int, int>(12, 13), new Tuple<int, int>(14, 16) },
            new[] { new Tuple<int, int>(3, 4), new Tuple<int, int>(5, 6), new Tuple<int, int>(8, 9), new Tuple<int, int>(10, 11), new Tuple<int, int>(13, 14), new Tuple<int, int>(15, 16) },
            new[] { new Tuple<int, int>(7, 8), new Tuple<int, int>(9, 10), new Tuple<int, int>(11, 12) }
        };
    }

    // 20 wires, 91 comparators, found by a random search that completes a fixed prefix with comparators and prunes it
    internal static Tuple<int, int>[][] BestSizeNetwork20(Unit unitVar)
    {
        // Starts the same way on wires 0..15, with wires 16..19 compared as (16,17) and (18,19),
        // then (16,18) and (17,19), in the first two layers. That gives 13 layers, against 99
        // comparators in 11 layers for the 20-wire depth table.
        return new Tuple<int, int>[][]
        {
            new[] { new Tuple<int, int>(0, 1), new Tuple<int, int>(2, 3), new Tuple<int, int>(4, 5), new Tuple<int, int>(6, 7), new Tuple<int, int>(8, 9), new Tuple<int, int>(10, 11), new Tuple<int, int>(12, 13), new Tuple<int, int>(14, 15), new Tuple<int, int>(16, 17), new Tuple<int, int>(18, 19) },
            new[] { new Tuple<int, int>(0, 2), new Tuple<int, int>(1, 3), new Tuple<int, int>(4, 6), new Tuple<int, int>(5, 7), new Tuple<int, int>(8, 10), new Tuple<int, int>(9, 11), new Tuple<int, int>(12, 14), new Tuple<int, int>(13, 15), new Tuple<int, int>(16, 18), new Tuple<int, int>(17, 19) },
            new[] { new Tuple<int, int>(0, 4), new Tuple<int, int>(1, 5), new Tuple<int, int>(2, 6), new Tuple<int, int>(3, 7), new Tuple<int, int>(8, 12), new Tuple<int, int>(9, 13), new Tuple<int, int>(10, 14), new Tuple<int, int>(11, 15) },
            new[] { new Tuple<int, int>(0, 8), new Tuple<int, int>(1, 9), new Tuple<int, int>(2, 10), new Tuple<int, int>(3, 11), new Tuple<int, int>(4, 12), new Tuple<int, int>(5, 13), new Tuple<int, int>(6, 14), new Tuple<int, int>(7, 15) },
            new[] { new Tuple<int, int>(0, 16), new Tuple<int, int>(5, 18), new Tuple<int, int>(7, 19), new Tuple<int, int>(12, 17) },
            new[] { new Tuple<int, int>(2, 5), new Tuple<int, int>(4, 16), new Tuple<int, int>(6, 12), new Tuple<int, int>(7, 14), new Tuple<int, int>(9, 18), new Tuple<int, int>(15, 19) },
            new[] { new Tuple<int, int>(1, 6), new Tuple<int, int>(2, 4), new Tuple<int, int>(3, 16), new Tuple<int, int>(5, 10), new Tuple<int, int>(7, 9), new Tuple<int, int>(11, 18), new Tuple<int, int>(12, 17) },
            new[] { new Tuple<int, int>(3, 8), new Tuple<int, int>(5, 6), new Tuple<int, int>(10, 16), new Tuple<int, int>(13, 17), new Tuple<int, int>(15, 18) },
            new[] { new Tuple<int, int>(1, 3), new Tuple<int, int>(6, 8), new Tuple<int, int>(9, 13), new Tuple<int, int>(10, 12), new Tuple<int, int>(14, 17) },
            new[] { new Tuple<int, int>(1, 2), new Tuple<int, int>(3, 4), new Tuple<int, int>(7, 10), new Tuple<int, int>(9, 16), new Tuple<int, int>(11, 12), new Tuple<int, int>(14, 15), new Tuple<int, int>(17, 18) },
            new[] { new Tuple<int, int>(2, 3), new Tuple<int, int>(4, 6), new Tuple<int, int>(5, 7), new Tuple<int, int>(8, 10), new Tuple<int, int>(9, 11), new Tuple<int, int>(12, 16), new Tuple<int, int>(13, 14), new Tuple<int, int>(15, 17) },
            new[] { new Tuple<int, int>(4, 5), new Tuple<int, int>(6, 7), new Tuple<int, int>(8, 9), new Tuple<int, int>(10, 11), new Tuple<int, int>(12, 13), new Tuple<int, int>(14, 16) },
            new[] { new Tuple<int, int>(3, 4), new Tuple<int, int>(5, 6), new Tuple<int, int>(7, 8), new Tuple<int, int>(9, 10), new Tuple<int, int>(11, 12), new Tuple<int, int>(13, 14), new Tuple<int, int>(15, 16) }
        };
    }

    // 21 wires, 101 comparators, found by a random search that completes a fixed prefix with comparators and prunes it
    internal static Tuple<int, int>[][] BestSizeNetwork21(Unit unitVar)
    {
        // Wire 20 sits out of the first two layers and enters through (16,20) in layer three and
        // (17,20) in layer four, next to the same pattern on 0..15. That gives 14 layers, against
        // 107 comparators in 12 layers for the 21-wire depth table.
        return new Tuple<int, int>[][]
        {
            new[] { new Tuple<int, int>(0, 1), new Tuple<int, int>(2, 3), new Tuple<int, int>(4, 5), new Tuple<int, int>(6, 7), new Tuple<int, int>(8, 9), new Tuple<int, int>(10, 11), new Tuple<int, int>(12, 13), new Tuple<int, int>(14, 15), new Tuple<int, int>(16, 17), new Tuple<int, int>(18, 19) },
            new[] { new Tuple<int, int>(0, 2), new Tuple<int, int>(1, 3), new Tuple<int, int>(4, 6), new Tuple<int, int>(5, 7), new Tuple<int, int>(8, 10), new Tuple<int, int>(9, 11), new Tuple<int, int>(12, 14), new Tuple<int, int>(13, 15), new Tuple<int, int>(16, 18), new Tuple<int, int>(17, 19) },
            new[] { new Tuple<int, int>(0, 4), new Tuple<int, int>(1, 5), new Tuple<int, int>(2, 6), new Tuple<int, int>(3, 7), new Tuple<int, int>(8, 12), new Tuple<int, int>(9, 13), new Tuple<int, int>(10, 14), new Tuple<int, int>(11, 15), new Tuple<int, int>(16, 20) },
            new[] { new Tuple<int, int>(0, 8), new Tuple<int, int>(1, 9), new Tuple<int, int>(2, 10), new Tuple<int, int>(3, 11), new Tuple<int, int>(4, 12), new Tuple<int, int>(5, 13), new Tuple<int, int>(6, 14), new Tuple<int, int>(7, 15), new Tuple<int, int>(17, 20) },
            new[] { new Tuple<int, int>(0, 16), new Tuple<int, int>(9, 17), new Tuple<int, int>(13, 19), new Tuple<int, int>(18, 20) },
            new[] { new Tuple<int, int>(1, 13), new Tuple<int, int>(4, 9), new Tuple<int, int>(5, 18), new Tuple<int, int>(7, 17), new Tuple<int, int>(8, 16), new Tuple<int, int>(11, 20), new Tuple<int, int>(15, 19) },
            new[] { new Tuple<int, int>(1, 8), new Tuple<int, int>(2, 5), new Tuple<int, int>(3, 16), new Tuple<int, int>(6, 11), new Tuple<int, int>(10, 18), new Tuple<int, int>(12, 13), new Tuple<int, int>(15, 17) },
            new[] { new Tuple<int, int>(2, 4), new Tuple<int, int>(3, 8), new Tuple<int, int>(5, 10), new Tuple<int, int>(6, 9), new Tuple<int, int>(7, 16), new Tuple<int, int>(14, 18) },
            new[] { new Tuple<int, int>(1, 2), new Tuple<int, int>(3, 4), new Tuple<int, int>(5, 8), new Tuple<int, int>(7, 12), new Tuple<int, int>(9, 10), new Tuple<int, int>(11, 14), new Tuple<int, int>(13, 16), new Tuple<int, int>(18, 20) },
            new[] { new Tuple<int, int>(2, 3), new Tuple<int, int>(5, 6), new Tuple<int, int>(7, 9), new Tuple<int, int>(10, 12), new Tuple<int, int>(11, 13), new Tuple<int, int>(14, 16), new Tuple<int, int>(15, 18), new Tuple<int, int>(17, 20) },
            new[] { new Tuple<int, int>(4, 7), new Tuple<int, int>(6, 8), new Tuple<int, int>(9, 11), new Tuple<int, int>(12, 15), new Tuple<int, int>(13, 14), new Tuple<int, int>(17, 18), new Tuple<int, int>(19, 20) },
            new[] { new Tuple<int, int>(4, 5), new Tuple<int, int>(6, 7), new Tuple<int, int>(8, 10), new Tuple<int, int>(12, 13), new Tuple<int, int>(14, 15), new Tuple<int, int>(16, 17) },
            new[] { new Tuple<int, int>(3, 4), new Tuple<int, int>(5, 6), new Tuple<int, int>(8, 9), new Tuple<int, int>(10, 11), new Tuple<int, int>(13, 14), new Tuple<int, int>(15, 16), new Tuple<int, int>(17, 18) },
            new[] { new Tuple<int, int>(7, 8), new Tuple<int, int>(9, 10), new Tuple<int, int>(11, 12) }
        };
    }

    // 22 wires, 107 comparators, found by a random search that completes a fixed prefix with comparators and prunes it
    internal static Tuple<int, int>[][] BestSizeNetwork22(Unit unitVar)
    {
        // Wires 20 and 21 enter in the first layer as (20,21). Layers three and four add (16,20)
        // and (17,21), then (17,18) and (19,21). That gives 15 layers, against 116 comparators in
        // 12 layers for the 22-wire depth table.
        return new Tuple<int, int>[][]
        {
            new[] { new Tuple<int, int>(0, 1), new Tuple<int, int>(2, 3), new Tuple<int, int>(4, 5), new Tuple<int, int>(6, 7), new Tuple<int, int>(8, 9), new Tuple<int, int>(10, 11), new Tuple<int, int>(12, 13), new Tuple<int, int>(14, 15), new Tuple<int, int>(16, 17), new Tuple<int, int>(18, 19), new Tuple<int, int>(20, 21) },
            new[] { new Tuple<int, int>(0, 2), new Tuple<int, int>(1, 3), new Tuple<int, int>(4, 6), new Tuple<int, int>(5, 7), new Tuple<int, int>(8, 10), new Tuple<int, int>(9, 11), new Tuple<int, int>(12, 14), new Tuple<int, int>(13, 15), new Tuple<int, int>(16, 18), new Tuple<int, int>(17, 19) },
            new[] { new Tuple<int, int>(0, 4), new Tuple<int, int>(1, 5), new Tuple<int, int>(2, 6), new Tuple<int, int>(3, 7), new Tuple<int, int>(8, 12), new Tuple<int, int>(9, 13), new Tuple<int, int>(10, 14), new Tuple<int, int>(11, 15), new Tuple<int, int>(16, 20), new Tuple<int, int>(17, 21) },
            new[] { new Tuple<int, int>(0, 8), new Tuple<int, int>(1, 9), new Tuple<int, int>(2, 10), new Tuple<int, int>(3, 11), new Tuple<int, int>(4, 12), new Tuple<int, int>(5, 13), new Tuple<int, int>(6, 14), new Tuple<int, int>(7, 15), new Tuple<int, int>(17, 18), new Tuple<int, int>(19, 21) },
            new[] { new Tuple<int, int>(0, 16), new Tuple<int, int>(1, 4), new Tuple<int, int>(2, 17), new Tuple<int, int>(3, 19), new Tuple<int, int>(8, 20), new Tuple<int, int>(10, 18), new Tuple<int, int>(14, 21) },
            new[] { new Tuple<int, int>(3, 12), new Tuple<int, int>(8, 16), new Tuple<int, int>(9, 17), new Tuple<int, int>(13, 19), new Tuple<int, int>(15, 21), new Tuple<int, int>(18, 20) },
            new[] { new Tuple<int, int>(1, 8), new Tuple<int, int>(7, 20), new Tuple<int, int>(10, 16), new Tuple<int, int>(12, 13), new Tuple<int, int>(14, 18) },
            new[] { new Tuple<int, int>(1, 2), new Tuple<int, int>(4, 10), new Tuple<int, int>(5, 14), new Tuple<int, int>(6, 16), new Tuple<int, int>(11, 18), new Tuple<int, int>(15, 20) },
            new[] { new Tuple<int, int>(2, 8), new Tuple<int, int>(3, 5), new Tuple<int, int>(6, 10), new Tuple<int, int>(11, 16), new Tuple<int, int>(14, 17), new Tuple<int, int>(18, 19) },
            new[] { new Tuple<int, int>(3, 9), new Tuple<int, int>(4, 8), new Tuple<int, int>(7, 14), new Tuple<int, int>(11, 12), new Tuple<int, int>(15, 18), new Tuple<int, int>(19, 20) },
            new[] { new Tuple<int, int>(2, 4), new Tuple<int, int>(5, 9), new Tuple<int, int>(6, 8), new Tuple<int, int>(7, 11), new Tuple<int, int>(12, 17), new Tuple<int, int>(14, 16), new Tuple<int, int>(18, 19) },
            new[] { new Tuple<int, int>(3, 6), new Tuple<int, int>(5, 8), new Tuple<int, int>(9, 10), new Tuple<int, int>(13, 14), new Tuple<int, int>(15, 17) },
            new[] { new Tuple<int, int>(3, 4), new Tuple<int, int>(5, 6), new Tuple<int, int>(7, 9), new Tuple<int, int>(10, 12), new Tuple<int, int>(11, 13), new Tuple<int, int>(14, 16) },
            new[] { new Tuple<int, int>(6, 7), new Tuple<int, int>(8, 9), new Tuple<int, int>(10, 11), new Tuple<int, int>(12, 13), new Tuple<int, int>(14, 15), new Tuple<int, int>(16, 17) },
            new[] { new Tuple<int, int>(7, 8), new Tuple<int, int>(9, 10), new Tuple<int, int>(11, 12), new Tuple<int, int>(13, 14), new Tuple<int, int>(15, 16), new Tuple<int, int>(17, 18) }
        };
    }

    // 23 wires, 117 comparators, found by a random search that completes a fixed prefix with comparators and prunes it
    internal static Tuple<int, int>[][] BestSizeNetwork23(Unit unitVar)
    {
        // 16 layers, the deepest of these five tables. Wires 20..22 join in the first three layers
        // through (20,21), (20,22), and then (16,20), (17,21) and (18,22). BestSizeNetwork uses
        // this table for 23 wires, while BestDepthNetwork(23) builds 13 layers by splitting into
        // 11 and 12 wires.
        return new Tuple<int, int>[][]
        {
            new[] { new Tuple<int, int>(0, 1), new Tuple<int, int>(2, 3), new Tuple<int, int>(4, 5), new Tuple<int, int>(6, 7), new Tuple<int, int>(8, 9), new Tuple<int, int>(10, 11), new Tuple<int, int>(12, 13), new Tuple<int, int>(14, 15), new Tuple<int, int>(16, 17), new Tuple<int, int>(18, 19), new Tuple<int, int>(20, 21) },
            new[] { new Tuple<int, int>(0, 2), new Tuple<int, int>(1, 3), new Tuple<int, int>(4, 6), new Tuple<int, int>(5, 7), new Tuple<int, int>(8, 10), new Tuple<int, int>(9, 11), new Tuple<int, int>(12, 14), new Tuple<int, int>(13, 15), new Tuple<int, int>(16, 18), new Tuple<int, int>(17, 19), new Tuple<int, int>(20, 22) },
            new[] { new Tuple<int, int>(0, 4), new Tuple<int, int>(1, 5), new Tuple<int, int>(2, 6), new Tuple<int, int>(3, 7), new Tuple<int, int>(8, 12), new Tuple<int, int>(9, 13), new Tuple<int, int>(10, 14), new Tuple<int, int>(11, 15), new Tuple<int, int>(16, 20), new Tuple<int, int>(17, 21), new Tuple<int, int>(18, 22) },
            new[] { new Tuple<int, int>(0, 8), new Tuple<int, int>(1, 9), new Tuple<int, int>(2, 10), new Tuple<int, int>(3, 11), new Tuple<int, int>(4, 12), new Tuple<int, int>(5, 13), new Tuple<int, int>(6, 14), new Tuple<int, int>(7, 15), new Tuple<int, int>(19, 21) },
            new[] { new Tuple<int, int>(0, 16), new Tuple<int, int>(2, 18), new Tuple<int, int>(3, 17), new Tuple<int, int>(4, 20), new Tuple<int, int>(5, 22), new Tuple<int, int>(7, 19), new Tuple<int, int>(11, 21) },
            new[] { new Tuple<int, int>(1, 2), new Tuple<int, int>(3, 8), new Tuple<int, int>(4, 16), new Tuple<int, int>(5, 10), new Tuple<int, int>(6, 18), new Tuple<int, int>(7, 12), new Tuple<int, int>(9, 20), new Tuple<int, int>(13, 19), new Tuple<int, int>(14, 22), new Tuple<int, int>(15, 21) },
            new[] { new Tuple<int, int>(1, 4), new Tuple<int, int>(2, 16), new Tuple<int, int>(5, 8), new Tuple<int, int>(6, 9), new Tuple<int, int>(10, 17), new Tuple<int, int>(11, 20), new Tuple<int, int>(12, 14), new Tuple<int, int>(19, 22) },
            new[] { new Tuple<int, int>(2, 4), new Tuple<int, int>(5, 6), new Tuple<int, int>(7, 16), new Tuple<int, int>(8, 9), new Tuple<int, int>(11, 18), new Tuple<int, int>(13, 20), new Tuple<int, int>(15, 22) },
            new[] { new Tuple<int, int>(3, 4), new Tuple<int, int>(10, 11), new Tuple<int, int>(13, 14), new Tuple<int, int>(15, 19), new Tuple<int, int>(17, 18), new Tuple<int, int>(21, 22) },
            new[] { new Tuple<int, int>(2, 3), new Tuple<int, int>(4, 7), new Tuple<int, int>(10, 16), new Tuple<int, int>(11, 12), new Tuple<int, int>(13, 17), new Tuple<int, int>(14, 18), new Tuple<int, int>(15, 20) },
            new[] { new Tuple<int, int>(1, 2), new Tuple<int, int>(4, 5), new Tuple<int, int>(6, 10), new Tuple<int, int>(7, 8), new Tuple<int, int>(9, 16), new Tuple<int, int>(11, 13), new Tuple<int, int>(14, 17), new Tuple<int, int>(18, 20) },
            new[] { new Tuple<int, int>(3, 4), new Tuple<int, int>(5, 6), new Tuple<int, int>(8, 10), new Tuple<int, int>(9, 11), new Tuple<int, int>(12, 16), new Tuple<int, int>(19, 20) },
            new[] { new Tuple<int, int>(6, 7), new Tuple<int, int>(8, 9), new Tuple<int, int>(10, 11), new Tuple<int, int>(12, 13), new Tuple<int, int>(15, 16) },
            new[] { new Tuple<int, int>(5, 6), new Tuple<int, int>(7, 8), new Tuple<int, int>(9, 10), new Tuple<int, int>(11, 12), new Tuple<int, int>(14, 15), new Tuple<int, int>(16, 17) },
            new[] { new Tuple<int, int>(13, 14), new Tuple<int, int>(15, 16), new Tuple<int, int>(17, 18) },
            new[] { new Tuple<int, int>(12, 13), new Tuple<int, int>(14, 15) }
        };
    }

    /// <summary>
    /// Returns Some of the parsed value, or null, which F# reads as None, when int.TryParse rejects
    /// s. Rejected input includes null, empty text, non-digits and values outside the int range.
    /// Leading and trailing white space is accepted, so " 42 " gives Some 42, and the sign symbols
    /// come from the current culture.
    /// </summary>
    internal static FSharpOption<int> ParseOptionalInt(string s)
    {
        var result = 0;
        return int.TryParse(s, out result) ? FSharpOption<int>.Some(result) : null;
    }
    /// <summary>
    /// Computes 2 to the power n by recursion, one call per step: n = 3 gives 2 * 2 * 2 * 1 = 8. n
    /// must be 0 or more. At n = 31 the checked multiplication throws OverflowException, so 30 is
    /// the largest n that returns, giving 1073741824.
    /// </summary>
    internal static int PowerOfTwo2(int n)
    {
        return n == 0 ? 1 : checked(2 * PowerOfTwo2(n - 1));
    }
    /// <summary>
    /// Halves n while it is even until it reaches 1 or 2, which count as powers of two. 12 goes 12,
    /// 6, 3 and stops at odd 3 with false; 8 goes 8, 4, 2 and returns true. 0 returns false.
    /// Negative values also end false, because halving them reaches -1, which is odd.
    /// </summary>
    internal static bool IsPowerOfTwo(int n)
    {
        while (true)
        {
            // Switching on n - 1 makes case 0 match n = 1 and case 1 match n = 2.
            switch (n - 1)
            {
                case 0:
                case 1:
                    return true;
                default:
                    // 0 needs its own test because 0 % 2 is 0 and halving would keep it at 0
                    // forever.
                    if (n == 0 || n % 2 != 0)
                    {
                        return false;
                    }
                    n /= 2;
                    break;
            }
        }
    }
    /// <summary>
    /// Reads one comparator from text such as "(3,5)" or "3,5". Commas, parentheses, spaces and
    /// tabs only separate, so the first two remaining tokens become Item1 and Item2 and any further
    /// tokens are ignored. Fewer than two tokens throws IndexOutOfRangeException, and a token that
    /// is not an integer makes int.Parse throw FormatException.
    /// </summary>
    internal static Tuple<int, int> ParsePair(string s)
    {
        string[] array = s.Split(new string[]
        {
                ",",
                "(",
                ")",
                " ",
                "\t"
        }, StringSplitOptions.RemoveEmptyEntries);
        // The two numbers keep the order they are written in, so "(5,3)" gives the pair (5,3).
        return new Tuple<int, int>(int.Parse(array[0].Trim()), int.Parse(array[1].Trim()));
    }
    /// <summary>
    /// Splits s on the given separators and reads each piece as one pair. With
    /// ParseComparatorLayers' separators, which include space and tab, a pair reaches ParsePair
    /// whole only when written without spaces or tabs inside it. "(0,1) (2,3)" gives two pairs,
    /// while "(0, 1)" is split into "(0," and "1)", and ParsePair then throws on "(0,".
    /// </summary>
    internal static Tuple<int, int>[] ParsePairs(string[] whiteSpace, string s)
    {
        string[] array = s.Split(whiteSpace, StringSplitOptions.RemoveEmptyEntries);
        var array2 = new Tuple<int, int>[array.Length];
        for (var i = 0; i < array2.Length; i++)
        {
            array2[i] = ParsePair(array[i]);
        }
        return array2;
    }
    /// <summary>
    /// Each "[" starts a new layer, and the text up to the next "[" is read as that layer's pairs.
    /// For "[(0,2) (1,3)] [(1,2)]" the pieces are "(0,2) (1,3)] " and "(1,2)]", giving the layers
    /// {(0,2),(1,3)} and {(1,2)}. Text before the first "[" forms a layer of its own, an empty one
    /// if it holds only separators such as spaces or line breaks.
    /// </summary>
    internal static Tuple<int, int>[][] ParseComparatorLayers(string s)
    {
        string[] array = s.Split(new string[]
        {
                "["
        }, StringSplitOptions.RemoveEmptyEntries);
        // Inside a layer, pairs may be separated by semicolons, line breaks, spaces or tabs. The
        // closing "]" and any line break after it leave no token behind.
        string[] whiteSpace = new string[]
        {
                ";",
                "\n",
                "\r",
                "[",
                "]",
                " ",
                "\t"
        };
        // One layer per piece, in input order, and that order becomes the layer order of the
        // returned network.
        var array2 = new Tuple<int, int>[array.Length][];
        for (var i = 0; i < array2.Length; i++)
        {
            array2[i] = ParsePairs(whiteSpace, array[i]);
        }
        return array2;
    }
    /// <summary>
    /// Returns the curried function held in WriterInstance of the nested generic
    /// UpdateFunctions&lt;T&gt;. It takes an (int, T, int) tuple and then a set of (int, int, int)
    /// triples. WriterInstance is looked up on UpdateFunctions&lt;T&gt;, so each element type T
    /// reads its own member.
    /// </summary>
    internal static FSharpFunc<Tuple<int, T, int>, FSharpFunc<FSharpSet<Tuple<int, int, int>>, Unit>> GetStateUpdater<T>()
    {
        return InterconnectNetworks.UpdateFunctions<T>.WriterInstance;
    }
    }
}
