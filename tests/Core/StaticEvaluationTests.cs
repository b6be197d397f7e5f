/*
 * Tests constant folding on bit lists, F# lists of bool with the most significant bit first, which
 * stand for naturals, two's complement integers and bitvectors. Values go in as decimal strings,
 * base-prefixed constants or ints, pass through the Static* arithmetic, comparison and bitwise
 * functions, and are read back with BL2Nat, BL2Int or a decimal string converter. Bad input and
 * out-of-range requests are raised as Global.InternalException.
 */
using System;
using System.Linq;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Cyvenia.Core;
using Xunit;

namespace Cyvenia.Tests.Core
{
    public class StaticEvaluationTests
    {
        // bit lists written as strings of 0 and 1, most significant bit first
        static FSharpList<bool> BL(string s) => ListModule.OfSeq(s.Select(c => c == '1'));
        /// <summary>
        /// S is the inverse of BL, so results can be compared as readable 0/1 strings.
        /// </summary>
        static string S(FSharpList<bool> bl) => string.Concat(bl.Select(b => b ? "1" : "0"));

        [Fact]
        public void ConstantsToBitListsAndBack()
        {
            // Naturals take the minimal width: 6 needs exactly three bits, with no leading zero.
            Assert.Equal("110", S(StaticEvaluation.NatDecStr2BL("6")));
            Assert.Equal("6", StaticEvaluation.BL2NatDecStr(BL("110")));
            // A binary constant keeps every digit, including leading zeros, so 0b0101 stays four
            // bits wide.
            Assert.Equal("0101", S(StaticEvaluation.BinBitConst2BL("0b0101")));
            // Each octal digit gives three bits, 1 as 001 and 7 as 111, and each hex digit gives
            // four, so 0x1F is 0001 1111.
            Assert.Equal("001111", S(StaticEvaluation.OctBitConst2BL("0o17")));
            Assert.Equal("00011111", S(StaticEvaluation.HexBitConst2BL("0x1F")));
            // -6 in minimal two's complement is 1010, that is -8 + 2.
            Assert.Equal("1010", S(StaticEvaluation.IntDecStr2BL("-6")));
            // The two strings passed in are the sign prefixes; for a negative value the second one
            // is put in front of the magnitude.
            Assert.Equal("-6", StaticEvaluation.BL2IntDecStrSign("+", "-", BL("1010")));
            // PrnBtvBL prints the bitvector as a 0b constant with all its bits, leading zeros
            // included.
            Assert.Equal("0b0101", Printer.Prn2Str(StaticEvaluation.PrnBtvBL(BL("0101"))));
            // beyond the range of int: the conversions work on decimal digit lists
            string big = "123456789012345678901234567890";
            Assert.Equal(big, StaticEvaluation.BL2NatDecStr(StaticEvaluation.NatDecStr2BL(big)));
            // Both int round trips return the starting value, -1000 through two's complement and
            // 1000 as a natural.
            Assert.Equal(-1000, StaticEvaluation.BL2Int(StaticEvaluation.Int2BL(-1000)));
            Assert.Equal(1000, StaticEvaluation.BL2Nat(StaticEvaluation.Nat2BL(1000)));
        }

        [Fact]
        public void ZeroIsOneBitAndBadDigitsFail()
        {
            // Zero reduces to a single 0 bit rather than an empty list, both from a decimal string
            // and back to one.
            Assert.Equal("0", S(StaticEvaluation.NatDecStr2BL("000")));
            Assert.Equal("0", StaticEvaluation.BL2NatDecStr(BL("000")));
            Assert.Throws<Global.InternalException>(() => StaticEvaluation.NatDecStr2BL("12a"));
            // The unsigned "12" is rejected by the integer reader, while "-6" above is accepted.
            Assert.Throws<Global.InternalException>(() => StaticEvaluation.IntDecStr2BL("12"));
        }

        [Fact]
        public void FloorDivisionAndModulo()
        {
            // Division and modulo satisfy a = b * Div + Mod with a non-negative Mod: -7 = 2 * (-4)
            // + 1 and -7 = (-2) * 4 + 1.
            Assert.Equal(-4, StaticEvaluation.Div(-7, 2));
            Assert.Equal(1, StaticEvaluation.Mod(-7, 2));
            Assert.Equal(4, StaticEvaluation.Div(-7, -2));
            Assert.Equal(3, StaticEvaluation.Mod(7, 4));
        }

        [Fact]
        public void NatArithmeticFoldsConstants()
        {
            FSharpList<bool> n(int i) => StaticEvaluation.Nat2BL(i);
            int v(FSharpList<bool> bl) => StaticEvaluation.BL2Nat(bl);
            Assert.Equal(1000, v(StaticEvaluation.StaticNatAdd(n(999), n(1))));
            Assert.Equal(7, v(StaticEvaluation.StaticNatSub(n(8), n(1))));
            // 8 - 1 comes back as the three-bit 111, not padded to the four bits of 8.
            Assert.Equal("111", S(StaticEvaluation.StaticNatSub(n(8), n(1))));
            Assert.Equal(391, v(StaticEvaluation.StaticNatMul(n(17), n(23))));
            // staticNatDivMod returns the quotient and remainder as a pair: 100 = 7 * 14 + 2.
            Assert.Equal(14, v(StaticEvaluation.staticNatDivMod(n(100), n(7)).Item1));
            Assert.Equal(2, v(StaticEvaluation.staticNatDivMod(n(100), n(7)).Item2));
            Assert.Equal(243, v(StaticEvaluation.StaticNatExp(n(3), n(5))));
            // The base-two logarithm rounds up: 9 lies above 2^3 = 8, so the result is 4.
            Assert.Equal(4, v(StaticEvaluation.StaticNatLog2(n(9))));
            Assert.True(StaticEvaluation.StaticNatLeq(n(3), n(12)));
            // Les is strict and Leq is not, so equal operands fail Les.
            Assert.False(StaticEvaluation.StaticNatLes(n(12), n(12)));
            // a natural difference below zero is an error
            Assert.Throws<Global.InternalException>(() => StaticEvaluation.StaticNatSub(n(1), n(2)));
        }

        [Fact]
        public void IntArithmeticInTwosComplement()
        {
            FSharpList<bool> z(int i) => StaticEvaluation.Int2BL(i);
            int v(FSharpList<bool> bl) => StaticEvaluation.BL2Int(bl);
            // The operand lists have different widths, 5 as 0101 and -8 as 1000, and the sums and
            // products still come out right.
            Assert.Equal(-3, v(StaticEvaluation.StaticIntAdd(z(5), z(-8))));
            Assert.Equal(13, v(StaticEvaluation.StaticIntSub(z(5), z(-8))));
            Assert.Equal(-40, v(StaticEvaluation.StaticIntMul(z(5), z(-8))));
            Assert.Equal(42, v(StaticEvaluation.StaticIntMul(z(-6), z(-7))));
            // results are sign-reduced: -8 needs 4 bits
            Assert.Equal("1000", S(StaticEvaluation.StaticIntSub(z(0), z(8))));
        }

        [Fact]
        public void BitvectorConstantFolding()
        {
            // Conjunction, disjunction and negation work bit by bit at the operands' common width.
            Assert.Equal("1001", S(StaticEvaluation.StaticBtvConj(BL("1101"), BL("1011"))));
            Assert.Equal("1111", S(StaticEvaluation.StaticBtvDisj(BL("1101"), BL("1011"))));
            Assert.Equal("0010", S(StaticEvaluation.StaticBtvNeg(BL("1101"))));
            // Zero adjust pads with zeros at the front to the requested width, while sign adjust
            // repeats the top bit, so 101 becomes 11101.
            Assert.Equal("00101", S(StaticEvaluation.StaticBtvZeroAdjust(5, BL("101"))));
            Assert.Equal("11101", S(StaticEvaluation.StaticBtvSignAdjust(5, BL("101"))));
            // Bit indices count from the least significant end: in 100, bit 2 is set and bit 0 is
            // clear.
            Assert.True(StaticEvaluation.StaticBoolBitOfBtv(BL("100"), 2));
            Assert.False(StaticEvaluation.StaticBoolBitOfBtv(BL("100"), 0));
        }

        [Fact]
        public void BitvectorSegmentOutOfBoundsFails()
        {
            // Segment 5:2 takes bits 5 down to 2 of 10110010, counted from the right, which are 1,
            // 1, 0 and 0.
            Assert.Equal("1100", S(StaticEvaluation.StaticBtvSegment(BL("10110010"), 5, 2)));
            // A high index of 9 lies beyond the eight-bit width, and the message names the
            // requested segment.
            var e = Assert.Throws<Global.InternalException>(() => StaticEvaluation.StaticBtvSegment(BL("10110010"), 9, 2));
            Assert.Contains("segment 9:2 is out of bounds", e.Message);
            // A negative low index is rejected as well.
            Assert.Throws<Global.InternalException>(() => StaticEvaluation.StaticBtvSegment(BL("10110010"), 5, -1));
        }
    }
}
