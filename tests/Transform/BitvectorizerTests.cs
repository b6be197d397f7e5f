using System;
using System.Linq;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Cyvenia.Core;
using Cyvenia.Transform;
using Xunit;
using static Cyvenia.Core.Expressions;

namespace Cyvenia.Tests.Transform
{
    /// <summary>
    /// Bit-blasting turns bit-vectors and numbers into tuples of Boolean expressions (most
    /// significant bit first): constants are computed, variables split into their bits.
    /// </summary>
    public class BitvectorizerTests
    {
        static Names.QName N(string s) => Names.QName.NewBasicName(Names.InsertName(s));
        static FSharpList<T> L<T>(params T[] xs) => ListModule.OfArray(xs);
        static NatExpr Nat(int v) => NatExpr.NewNatConst(StaticEvaluation.Nat2BL(v));
        static IntExpr Int(int v) => IntExpr.NewIntConst(StaticEvaluation.Int2BL(v));

        /// <summary>
        /// A result is either a tuple of bit expressions or a constant whose bools are lifted to
        /// BoolConst; any other shape throws InvalidCastException.
        /// </summary>
        static FSharpList<BoolExpr> Bits(BtvExpr b) =>
            b is BtvExpr.BtvOfBoolTup t ? t.Item : ListModule.Map(FSharpFunc<bool, BoolExpr>.FromConverter(BoolExpr.NewBoolConst), ((BtvExpr.BtvConst)b).Item);

        /// <summary>
        /// Bits come most significant first, so each step computes r = 2*r + bit. For example, bits
        /// 1,0,1 give 1, then 2, then 5.
        /// </summary>
        static long NatValue(NatExpr n, FSharpMap<BoolExpr, bool> rho)
        {
            long r = 0;
            foreach (BoolExpr bit in Bits(((NatExpr.NatOfBtv)n).Item)) r = 2 * r + (EvalBoolExpr(rho, bit) ? 1 : 0);
            return r;
        }

        // The value of a tuple of constant bits.
        static FSharpList<bool> ConstBits(BtvExpr b) =>
            ListModule.Map(FSharpFunc<BoolExpr, bool>.FromConverter(bit => ((BoolExpr.BoolConst)bit).Item), Bits(b));

        /// <summary>
        /// This fails for a result that is not fully constant, since ConstBits casts every bit to
        /// BoolConst.
        /// </summary>
        static long ConstInt(IntExpr i) => StaticEvaluation.BL2Int(ConstBits(((IntExpr.IntOfBtv)i).Item));

        static long ConstNat(NatExpr n) => StaticEvaluation.BL2Nat(ConstBits(((NatExpr.NatOfBtv)n).Item));

        [Fact]
        public void Btv2BitVecSplitsVariablesIntoTheirBits()
        {
            BtvExpr x = BtvExpr.NewBtvVar(N("x"), FSharpOption<int>.Some(3));
            BoolExpr X(int i) => BoolExpr.NewBoolBitOfBtv(x, i);
            // Bit 2 comes first, matching the most-significant-first order.
            Assert.Equal(BtvExpr.NewBtvOfBoolTup(L(X(2), X(1), X(0))), Bitvectorizer.Btv2BitVec(x));
            // x & 0b101 keeps bits 2 and 0; x ++ 0b1 appends a constant bit; bit 1 of x becomes that bit.
            BtvExpr masked = Bitvectorizer.Btv2BitVec(BtvExpr.NewBtvConj(x, BtvExpr.NewBtvConst(L(true, false, true))));
            // The constant 101 has 0 in the middle, so that bit folds to false while bits 2 and 0
            // stay variables.
            Assert.Equal(BtvExpr.NewBtvOfBoolTup(L(X(2), BoolExpr.NewBoolConst(false), X(0))), masked);
            Assert.Equal(BtvExpr.NewBtvOfBoolTup(L(X(2), X(1), X(0), BoolExpr.NewBoolConst(true))),
                Bitvectorizer.Btv2BitVec(BtvExpr.NewBtvAppend(x, BtvExpr.NewBtvConst(L(true)))));
            // The double negation cancels, leaving bit 1 of x itself.
            Assert.Equal(X(1), Bitvectorizer.Bool2BitVec(BoolExpr.NewBoolBitOfBtv(BtvExpr.NewBtvNeg(BtvExpr.NewBtvNeg(x)), 1)));
        }

        [Fact]
        public void Nat2BitVecComputesOnBits()
        {
            Assert.Equal(8, ConstNat(Bitvectorizer.Nat2BitVec(NatExpr.NewNatAdd(Nat(5), Nat(3)))));
            // Natural subtraction saturates, so 3 - 5 gives 0.
            Assert.Equal(0, ConstNat(Bitvectorizer.Nat2BitVec(NatExpr.NewNatSub(Nat(3), Nat(5)))));
            Assert.Equal(42, ConstNat(Bitvectorizer.Nat2BitVec(NatExpr.NewNatMul(Nat(6), Nat(7)))));
            // 13 = 3*4 + 1, so the quotient is 3 and the remainder below is 1.
            Assert.Equal(3, ConstNat(Bitvectorizer.Nat2BitVec(NatExpr.NewNatDiv(Nat(13), Nat(4)))));
            Assert.Equal(1, ConstNat(Bitvectorizer.Nat2BitVec(NatExpr.NewNatMod(Nat(13), Nat(4)))));

            // Variables of range 8 have 3 bits; x + y*2 is a formula over them.
            FSharpOption<FSharpList<bool>> eight = FSharpOption<FSharpList<bool>>.Some(StaticEvaluation.Nat2BL(8));
            NatExpr x = NatExpr.NewNatVar(N("x"), eight), y = NatExpr.NewNatVar(N("y"), eight);
            NatExpr sum = Bitvectorizer.Nat2BitVec(NatExpr.NewNatAdd(x, NatExpr.NewNatMul(y, Nat(2))));
            Assert.Equal(3, Bits(((NatExpr.NatOfBtv)Bitvectorizer.Nat2BitVec(x)).Item).Length);
            for (int vx = 0; vx < 8; vx++)
                for (int vy = 0; vy < 8; vy++)
                {
                    FSharpMap<BoolExpr, bool> rho = MapModule.Empty<BoolExpr, bool>();
                    for (int i = 0; i < 3; i++)
                    {
                        // The keys are the bits that Nat2BitVec produced for x and y, with bit i
                        // carrying bit i of vx or vy. For example, vx = 5 sets bits 0 and 2.
                        rho = rho.Add(BoolExpr.NewBoolBitOfBtv(BtvExpr.NewBtvOfNat(x, 3), i), ((vx >> i) & 1) == 1);
                        rho = rho.Add(BoolExpr.NewBoolBitOfBtv(BtvExpr.NewBtvOfNat(y, 3), i), ((vy >> i) & 1) == 1);
                    }
                    // All 64 pairs are checked. vx + 2*vy reaches 7 + 14 = 21, more than 3 bits
                    // hold, so the tuple of the sum must be wider than its operands.
                    Assert.Equal(vx + 2 * vy, NatValue(sum, rho));
                }
        }

        [Fact]
        public void Int2BitVecComputesInTwosComplement()
        {
            Assert.Equal(-8, ConstInt(Bitvectorizer.Int2BitVec(IntExpr.NewIntSub(Int(-3), Int(5)))));
            Assert.Equal(-21, ConstInt(Bitvectorizer.Int2BitVec(IntExpr.NewIntMul(Int(-3), Int(7)))));
            // Division rounds toward zero, so -7 / 2 gives -3, and the remainder -1 below takes
            // the sign of the dividend.
            Assert.Equal(-3, ConstInt(Bitvectorizer.Int2BitVec(IntExpr.NewIntDiv(Int(-7), Int(2)))));
            Assert.Equal(-1, ConstInt(Bitvectorizer.Int2BitVec(IntExpr.NewIntMod(Int(-7), Int(2)))));
            Assert.Equal(5, ConstInt(Bitvectorizer.Int2BitVec(IntExpr.NewIntOfNat(Nat(5)))));
            // IntAbs yields a natural, so its result is read back with ConstNat.
            Assert.Equal(6, ConstNat(Bitvectorizer.Nat2BitVec(NatExpr.NewIntAbs(Int(-6)))));
            // An integer variable of range 4 has the 3 bits of the numbers -4 .. 3.
            IntExpr i = IntExpr.NewIntVar(N("i"), FSharpOption<FSharpList<bool>>.Some(StaticEvaluation.Nat2BL(4)));
            // -4 .. 3 are exactly the 3-bit two's complement values.
            Assert.Equal(3, Bits(((IntExpr.IntOfBtv)Bitvectorizer.Int2BitVec(i)).Item).Length);
        }

        [Fact]
        public void UnsupportedExpressionsRaiseTodo()
        {
            Assert.Throws<Global.TodoException>(() => Bitvectorizer.Nat2BitVec(NatExpr.NewNatExp(Nat(2), Nat(3))));
            Assert.Throws<Global.TodoException>(() => Bitvectorizer.Btv2BitVec(BtvExpr.NewBtvCont(BtvExpr.NewBtvConst(L(true)))));
        }
    }
}
