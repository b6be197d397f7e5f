/*
 * Circuits are built as gates through CircuitSynthesis, grouped into a leveled circuit by
 * MkLeveledCircuit, and simulated with SimulateLeveledCircuit on an input map; their output wires
 * are then read back as numbers. Wire lists are least significant first: Assign writes bit i of a
 * value to wire i, and Value reads the wires back, in two's complement when signed. CheckBinary
 * runs this cycle for every pair of n-bit operands, and the adders that need a prefix generator
 * are given Serial or Sklanskys. Gates accumulate between calls, and each MkLeveledCircuit takes
 * the gates built since the previous call, so circuits must be built and leveled one after
 * another.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Cyvenia.Core;
using Cyvenia.Transform;
using Xunit;
using static Cyvenia.Core.Expressions;
using BP = System.Tuple<Cyvenia.Core.Expressions.BoolExpr, Cyvenia.Core.Expressions.BoolExpr>;
using Bits = Microsoft.FSharp.Collections.FSharpList<Cyvenia.Core.Expressions.BoolExpr>;
using PPGen = Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<System.Tuple<System.Tuple<Cyvenia.Core.Expressions.BoolExpr, Cyvenia.Core.Expressions.BoolExpr>, System.Tuple<Cyvenia.Core.Expressions.BoolExpr, Cyvenia.Core.Expressions.BoolExpr>>, System.Tuple<Cyvenia.Core.Expressions.BoolExpr, Cyvenia.Core.Expressions.BoolExpr>>, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpList<System.Tuple<Cyvenia.Core.Expressions.BoolExpr, Cyvenia.Core.Expressions.BoolExpr>>, System.Collections.Generic.IEnumerable<System.Tuple<Cyvenia.Core.Expressions.BoolExpr, Cyvenia.Core.Expressions.BoolExpr>>>>;

namespace Cyvenia.Tests.Transform
{
    /// <summary>
    /// Circuits are built into the netlist of CircuitSynthesis, leveled, and simulated on all
    /// inputs of a few bits; their outputs are compared with the arithmetic they implement.
    /// </summary>
    public class CircuitSynthesisTests
    {
        static Names.QName N(string s) => Names.QName.NewBasicName(Names.InsertName(s));
        static BoolExpr B(string s) => BoolExpr.NewBoolVar(N(s));
        /// <summary>
        /// Vars("a", 3) gives a0, a1, a2, with a0 the least significant wire as Assign and Value
        /// use it.
        /// </summary>
        static Bits Vars(string p, int n) => ListModule.OfSeq(Enumerable.Range(0, n).Select(i => B(p + i)));
        static FSharpList<T> L<T>(params T[] xs) => ListModule.OfArray(xs);
        /// <summary>
        /// Bits are listed in the order written, so Bl(1, 0) is [true; false].
        /// </summary>
        static FSharpList<bool> Bl(params int[] bits) => ListModule.OfSeq(bits.Select(b => b == 1));

        // Parallel prefix generators over (generate, propagate) pairs, least significant first:
        // a serial scan, and Sklansky's divide and conquer (which relies on the operator being
        // associative).
        static List<BP> Scan(FSharpFunc<Tuple<BP, BP>, BP> op, List<BP> xs)
        {
            List<BP> res = new List<BP>();
            BP acc = null;
            // res[i] combines x0 through xi from the left. For three pairs that is x0, x0∘x1, then
            // (x0∘x1)∘x2. acc is null only before the first element.
            foreach (BP x in xs) { acc = acc == null ? x : op.Invoke(Tuple.Create(acc, x)); res.Add(acc); }
            return res;
        }

        static List<BP> Sklansky(FSharpFunc<Tuple<BP, BP>, BP> op, List<BP> xs)
        {
            // Zero or one pair is its own prefix list, which ends the recursion.
            if (xs.Count <= 1) return xs;
            // For four pairs h = 2, so lo = [x0, x0∘x1] and hi = [x2, x2∘x3]. For three pairs h =
            // 1, so the halves hold one pair and two pairs.
            int h = xs.Count / 2;
            List<BP> lo = Sklansky(op, xs.GetRange(0, h)), hi = Sklansky(op, xs.GetRange(h, xs.Count - h));
            // The last low prefix is combined with each high prefix. With four pairs this appends
            // (x0∘x1)∘x2 and (x0∘x1)∘(x2∘x3), which equal the serial results only if the operator
            // is associative.
            return lo.Concat(hi.Select(x => op.Invoke(Tuple.Create(lo[h - 1], x)))).ToList();
        }

        /// <summary>
        /// Adapts a C# generator to the curried F# shape the adders take: first the operator, then
        /// an F# list, with a sequence as the result. The list is copied into a List for the C#
        /// code.
        /// </summary>
        static PPGen Gen(Func<FSharpFunc<Tuple<BP, BP>, BP>, List<BP>, List<BP>> g) =>
            FSharpFunc<FSharpFunc<Tuple<BP, BP>, BP>, FSharpFunc<FSharpList<BP>, IEnumerable<BP>>>.FromConverter(op =>
                FSharpFunc<FSharpList<BP>, IEnumerable<BP>>.FromConverter(xs => g(op, xs.ToList())));

        static readonly PPGen Serial = Gen(Scan);
        static readonly PPGen Sklanskys = Gen(Sklansky);

        static FSharpMap<BoolExpr, bool> Assign(FSharpMap<BoolExpr, bool> env, Bits wires, long v)
        {
            int i = 0;
            // v >> i is an arithmetic shift, so a negative value puts its two's complement bits on
            // the wires. For example, -3 on three wires gives true, false, true.
            foreach (BoolExpr w in wires) { env = env.Add(w, ((v >> i) & 1) == 1); i++; }
            return env;
        }

        static long Value(FSharpMap<BoolExpr, bool> vals, Bits wires, bool signed)
        {
            long r = 0;
            int i = 0;
            foreach (BoolExpr w in wires)
            {
                // Constant wires have no entry in the map and are read from the expression itself.
                // Any other wire must have been simulated, or the map lookup throws.
                bool b = w is BoolExpr.BoolConst c ? c.Item : vals[w];
                if (b) r |= 1L << i;
                i++;
            }
            // A set top bit makes the value negative: 101 reads as 5, then 5 - 8 = -3.
            if (signed && wires.Length > 0 && ((r >> (wires.Length - 1)) & 1) == 1) r -= 1L << wires.Length;
            return r;
        }

        /// <summary>
        /// Builds build(a, b) for two operands of n wires each and checks its output on every pair
        /// of n-bit inputs for which expected gives a value.
        /// </summary>
        static void CheckBinary(string what, int n, bool signed, Func<Bits, Bits, Bits> build, Func<long, long, long?> expected)
        {
            Bits a = Vars("a", n), b = Vars("b", n);
            // Value reads every output wire, so the output must be wide enough for every expected
            // result.
            Bits outs = build(a, b);
            // The leveled circuit takes the gates that build has just created.
            CircuitSynthesis.LeveledCircuit c = CircuitSynthesis.MkLeveledCircuit(what, L(a, b), L(outs));
            // For n = 3, signed operands run over -4 .. 3 and unsigned ones over 0 .. 7.
            long lo = signed ? -(1L << (n - 1)) : 0, hi = signed ? (1L << (n - 1)) - 1 : (1L << n) - 1;
            for (long x = lo; x <= hi; x++)
                for (long y = lo; y <= hi; y++)
                {
                    long? exp = expected(x, y);
                    // A null expectation, such as division by zero, skips the pair without
                    // simulating it.
                    if (exp == null) continue;
                    // Each pair starts from an empty map, so no value carries over from the
                    // previous pair.
                    FSharpMap<BoolExpr, bool> vals = CircuitSynthesis.SimulateLeveledCircuit(c, Assign(Assign(MapModule.Empty<BoolExpr, bool>(), a, x), b, y));
                    long got = Value(vals, outs, signed);
                    Assert.True(exp.Value == got, $"{what}: {x}, {y} gives {got}, not {exp.Value}");
                }
        }

        /// <summary>
        /// F# represents the None option as null, so this passes no carry-in.
        /// </summary>
        static FSharpOption<BoolExpr> None => null;

        [Fact]
        public void CircBtvExprBuildsBitwiseOperationsAndSlices()
        {
            BtvExpr x = BtvExpr.NewBtvVar(N("x"), FSharpOption<int>.Some(4));
            // Wire i is bit i of x, least significant first, so Assign maps bit i of v onto it.
            Bits xBits = ListModule.OfSeq(Enumerable.Range(0, 4).Select(i => BoolExpr.NewBoolBitOfBtv(x, i)));
            // (~x <-> 0b1010) and (x[3:2] ++ 0b01): constants are most significant bit first.
            Bits eqv = CircuitSynthesis.CircBtvExpr(BtvExpr.NewBtvEqv(BtvExpr.NewBtvNeg(x), BtvExpr.NewBtvConst(Bl(1, 0, 1, 0))));
            Bits app = CircuitSynthesis.CircBtvExpr(BtvExpr.NewBtvAppend(BtvExpr.NewBtvSegment(x, 3, 2), BtvExpr.NewBtvConst(Bl(0, 1))));
            Bits ite = CircuitSynthesis.CircBtvExpr(BtvExpr.NewBtvIte(BoolExpr.NewBoolBitOfBtv(x, 0), BtvExpr.NewBtvReverse(x), x));
            CircuitSynthesis.LeveledCircuit c = CircuitSynthesis.MkLeveledCircuit("btv", L(xBits), L(eqv, app, ite));
            for (long v = 0; v < 16; v++)
            {
                FSharpMap<BoolExpr, bool> vals = CircuitSynthesis.SimulateLeveledCircuit(c, Assign(MapModule.Empty<BoolExpr, bool>(), xBits, v));
                // ~x equivalent to 1010 is the negation of their XOR, cut to four bits. For v = 0
                // that is 1010, which is 10.
                Assert.Equal(~(~v ^ 0b1010) & 15, Value(vals, eqv, false));
                // x[3:2] lands in the two high bits with 01 below them. For example, v = 13 (1101)
                // gives 1101 again.
                Assert.Equal(((v >> 2) & 3) << 2 | 1, Value(vals, app, false));
                // Reverses the four bits: v = 1 gives 8, and v = 6 stays 6.
                long rev = ((v & 1) << 3) | ((v & 2) << 1) | ((v & 4) >> 1) | ((v & 8) >> 3);
                // The condition is bit 0, so odd values come out reversed and even ones unchanged.
                Assert.Equal((v & 1) == 1 ? rev : v, Value(vals, ite, false));
            }
        }

        [Fact]
        public void AddersAdd()
        {
            CheckBinary("CRA", 3, false, (a, b) => CircuitSynthesis.CircNatAddCRA(a, b, None), (x, y) => x + y);
            // A constant true carry-in adds one to every sum.
            CheckBinary("CRA+1", 3, false, (a, b) => CircuitSynthesis.CircNatAddCRA(a, b, FSharpOption<BoolExpr>.Some(BoolExpr.NewBoolConst(true))), (x, y) => x + y + 1);
            CheckBinary("CLA serial", 3, false, (a, b) => CircuitSynthesis.CircNatAddCLA<IEnumerable<BP>, BoolExpr>(Serial, a, b, None), (x, y) => x + y);
            // Four bits make the Sklansky recursion split into halves of two.
            CheckBinary("CLA Sklansky", 4, false, (a, b) => CircuitSynthesis.CircNatAddCLA<IEnumerable<BP>, BoolExpr>(Sklanskys, a, b, None), (x, y) => x + y);
            // The carry in is a wire of its own: here the lowest bit of a, added to a and b.
            CheckBinary("CLA carry in", 3, false, (a, b) => CircuitSynthesis.CircNatAddCLA<IEnumerable<BP>, BoolExpr>(Sklanskys, a, b, FSharpOption<BoolExpr>.Some(a.Head)), (x, y) => x + y + (x & 1));
        }

        [Fact]
        public void SubtractorsSubtract()
        {
            // Natural subtraction gives 0 when the subtrahend is the greater.
            CheckBinary("NatSubCRA", 3, false, (a, b) => CircuitSynthesis.CircNatSubCRA(a, b), (x, y) => Math.Max(x - y, 0));
            // The carry-lookahead subtractor must agree with the ripple one, saturating at 0 as
            // well.
            CheckBinary("NatSubCLA", 3, false, (a, b) => CircuitSynthesis.CircNatSubCLA<IEnumerable<BP>, BoolExpr>(Sklanskys, a, b), (x, y) => Math.Max(x - y, 0));
            // The operands are signed, so Value reads the difference in two's complement, and the
            // expectation is the plain integer difference of operands in -4 .. 3.
            CheckBinary("IntSubCLA", 3, true, (a, b) => CircuitSynthesis.CircIntSubCLA<IEnumerable<BP>, BoolExpr>(Serial, a, b), (x, y) => x - y);
        }

        [Fact]
        public void MultipliersMultiply()
        {
            // The unsigned multipliers come first. CSA and Wallace take a signed flag instead of
            // having separate variants.
            CheckBinary("NatMulCRA", 3, false, CircuitSynthesis.CircNatMulCRA, (x, y) => x * y);
            CheckBinary("NatMulCSA", 3, false, (a, b) => CircuitSynthesis.CircMulCSA(false, a, b), (x, y) => x * y);
            CheckBinary("NatMulWallace", 3, false, (a, b) => CircuitSynthesis.CircMulWallace<IEnumerable<BP>, BoolExpr>(Serial, false, a, b), (x, y) => x * y);
            // Dadda is checked over four bits with the Sklansky generator.
            CheckBinary("NatMulDadda", 4, false, (a, b) => CircuitSynthesis.CircNatMulDadda<IEnumerable<BP>, BoolExpr>(Sklanskys, a, b), (x, y) => x * y);
            CheckBinary("NatMulGreedy", 3, false, (a, b) => CircuitSynthesis.CircNatMulGreedy<IEnumerable<BP>, BoolExpr>(Serial, a, b), (x, y) => x * y);
            // From here on, the same products are checked on signed operands, each in -4 .. 3.
            CheckBinary("IntMulCRA", 3, true, CircuitSynthesis.CircIntMulCRA, (x, y) => x * y);
            CheckBinary("IntMulCSA", 3, true, (a, b) => CircuitSynthesis.CircMulCSA(true, a, b), (x, y) => x * y);
            CheckBinary("IntMulWallace", 3, true, (a, b) => CircuitSynthesis.CircMulWallace<IEnumerable<BP>, BoolExpr>(Serial, true, a, b), (x, y) => x * y);
            CheckBinary("IntMulDadda", 3, true, (a, b) => CircuitSynthesis.CircIntMulDadda<IEnumerable<BP>, BoolExpr>(Serial, a, b), (x, y) => x * y);
            CheckBinary("IntMulGreedy", 3, true, (a, b) => CircuitSynthesis.CircIntMulGreedy<IEnumerable<BP>, BoolExpr>(Serial, a, b), (x, y) => x * y);
        }

        [Fact]
        public void DividersDivide()
        {
            // The dividers take an adder object instead of a prefix generator, and ClaAdder wraps
            // one.
            var cra = CircuitSynthesis.CraAdder.Instance;
            var cla = new CircuitSynthesis.ClaAdder(Sklanskys);
            // C# division truncates toward zero and % takes the sign of the dividend, and these
            // expectations serve both the unsigned and the signed checks below. y = 0 returns
            // null, so that pair is skipped.
            Func<long, long, long?> div = (x, y) => y == 0 ? null : x / y;
            Func<long, long, long?> mod = (x, y) => y == 0 ? null : x % y;
            // Item1 is compared with the quotient and Item2 with the remainder.
            CheckBinary("NatDivNPF", 3, false, (a, b) => CircuitSynthesis.CircNatDivModNPF(null, cra, a, b).Item1, div);
            CheckBinary("NatModNPF", 3, false, (a, b) => CircuitSynthesis.CircNatDivModNPF(null, cra, a, b).Item2, mod);
            CheckBinary("NatDivRST", 3, false, (a, b) => CircuitSynthesis.CircNatDivModRST(null, cla, a, b).Item1, div);
            CheckBinary("NatModRST", 3, false, (a, b) => CircuitSynthesis.CircNatDivModRST(null, cla, a, b).Item2, mod);
            CheckBinary("NatDivNRL", 3, false, (a, b) => CircuitSynthesis.CircNatDivModNRL(null, cra, a, b).Item1, div);
            // The NRL remainder is checked with the lookahead adder, and the quotient above with
            // the ripple one.
            CheckBinary("NatModNRL", 3, false, (a, b) => CircuitSynthesis.CircNatDivModNRL(null, cla, a, b).Item2, mod);
            // Integer quotients round toward zero.
            CheckBinary("IntDivNPF", 3, true, (a, b) => CircuitSynthesis.CircIntDivNPF(cra, a, b), div);
            // RstDivider is invoked as an object on the two operand lists.
            CheckBinary("IntDivRST", 3, true, (a, b) => new CircuitSynthesis.RstDivider(cla).Invoke(a, b), div);
        }

        [Fact]
        public void NatAndIntExpressionsBecomeCircuits()
        {
            // Range 8 gives 3 bits, as checked below.
            FSharpOption<FSharpList<bool>> eight = FSharpOption<FSharpList<bool>>.Some(StaticEvaluation.Nat2BL(8));
            NatExpr x = NatExpr.NewNatVar(N("x"), eight), y = NatExpr.NewNatVar(N("y"), eight);
            // Range 4 for an int means -4 .. 3, again 3 bits.
            IntExpr i = IntExpr.NewIntVar(N("i"), FSharpOption<FSharpList<bool>>.Some(StaticEvaluation.Nat2BL(4)));
            Bits xb = CircuitSynthesis.CircNatExpr(x), yb = CircuitSynthesis.CircNatExpr(y), ib = CircuitSynthesis.CircIntExpr(i);
            Assert.Equal(3, xb.Length);
            Assert.Equal(3, ib.Length);
            // x*y - 3, x mod (y+1), (x<y) -> i, and (i - x) / 2.
            Bits e1 = CircuitSynthesis.CircNatExpr(NatExpr.NewNatSub(NatExpr.NewNatMul(x, y), NatExpr.NewNatConst(StaticEvaluation.Nat2BL(3))));
            // Adding 1 keeps the divisor at least 1, so the modulus is defined for every y.
            Bits e2 = CircuitSynthesis.CircNatExpr(NatExpr.NewNatMod(x, NatExpr.NewNatAdd(y, NatExpr.NewNatConst(StaticEvaluation.Nat2BL(1)))));
            // A Boolean expression yields one wire, which is wrapped in a list of its own to serve
            // as an output.
            BoolExpr e3 = CircuitSynthesis.CircBoolExpr(BoolExpr.NewBoolImpl(BoolExpr.NewNatLes(x, y), BoolExpr.NewIntLes(IntExpr.NewIntConst(StaticEvaluation.Int2BL(0)), i)));
            Bits e4 = CircuitSynthesis.CircIntExpr(IntExpr.NewIntDiv(IntExpr.NewIntSub(i, IntExpr.NewIntOfNat(x)), IntExpr.NewIntConst(StaticEvaluation.Int2BL(2))));
            // There are three input wire lists and four outputs, and the gates of all four
            // expressions are leveled together.
            CircuitSynthesis.LeveledCircuit c = CircuitSynthesis.MkLeveledCircuit("expr", L(xb, yb, ib), L(e1, e2, L(e3), e4));
            for (long vx = 0; vx < 8; vx++)
                for (long vy = 0; vy < 8; vy++)
                    for (long vi = -4; vi < 4; vi++)
                    {
                        FSharpMap<BoolExpr, bool> vals = CircuitSynthesis.SimulateLeveledCircuit(c,
                            Assign(Assign(Assign(MapModule.Empty<BoolExpr, bool>(), xb, vx), yb, vy), ib, vi));
                        // x*y - 3 saturates at 0; for example, x = 1 and y = 2 give 0.
                        Assert.Equal(Math.Max(vx * vy - 3, 0), Value(vals, e1, false));
                        Assert.Equal(vx % (vy + 1), Value(vals, e2, false));
                        // The single wire, read as a number, is 1 exactly when the implication
                        // holds.
                        Assert.Equal(!(vx < vy) || 0 < vi, Value(vals, L(e3), false) == 1);
                        // C# integer division truncates toward zero, as the circuit must: i = -3
                        // and x = 2 give -5 / 2 = -2.
                        Assert.Equal((vi - vx) / 2, Value(vals, e4, true));
                    }
        }

        [Fact]
        public void LeveledCircuitsPlaceGatesAfterTheirInputsAndWriteDot()
        {
            BoolExpr a = B("a"), b = B("b"), c = B("c");
            // (a|b) & !c: OR and NOT read inputs only, AND reads both of them.
            BoolExpr y = CircuitSynthesis.CircBoolExpr(BoolExpr.NewBoolConj(BoolExpr.NewBoolDisj(a, b), BoolExpr.NewBoolNeg(c)));
            // The same gate built again is the same gate with the same output.
            Assert.Equal(y, CircuitSynthesis.CircBoolExpr(BoolExpr.NewBoolConj(BoolExpr.NewBoolDisj(a, b), BoolExpr.NewBoolNeg(c))));
            // In the dot text, a gate node is named G_ plus the printed form of its output wire.
            string or = "\"G_" + CircuitSynthesis.CircBoolExpr(BoolExpr.NewBoolDisj(a, b)) + "\"";
            CircuitSynthesis.LeveledCircuit lc = CircuitSynthesis.MkLeveledCircuit("f", L(L(a, b, c)), L(L(y)));
            // OR and NOT read only inputs and fill level 0; AND reads both of them and forms level
            // 1.
            Assert.Equal(2, lc.levels.Length);
            Assert.Equal(2, lc.levels[0].Count);
            Assert.Single(lc.levels[1]);
            // A level is a set of gates, and this level's only member is the AND.
            Assert.True(lc.levels[1].MinimumElement.Item1.IsAND);

            StringWriter w = new StringWriter();
            // The graph is written to any TextWriter; here a StringWriter captures it.
            CircuitSynthesis.WriteLeveledCircuit(w, lc);
            string dot = w.ToString();
            string and = "\"G_" + y + "\"";
            Assert.StartsWith("digraph \"f\" {", dot);
            Assert.Contains("    " + or + " [label=\"∨\",shape=rectangle,color=black,style=\"filled\",fillcolor=bisque];", dot);
            Assert.Contains("    \"a\" -> " + or + ";", dot);
            Assert.Contains("    " + or + " -> " + and + ";", dot);
            // Outputs are numbered nodes, with out_0 for the first.
            Assert.Contains(and + " -> \"out_0\";", dot);
            Assert.EndsWith("}\n", dot);

            // A gate reading a wire that is neither an input nor made by a gate has no level (the
            // gates are built again: f took them).
            y = CircuitSynthesis.CircBoolExpr(BoolExpr.NewBoolConj(BoolExpr.NewBoolDisj(a, b), BoolExpr.NewBoolNeg(c)));
            // g lacks input c, so the NOT gate reading c cannot be placed, and leveling fails with
            // this message.
            Exception e = Assert.ThrowsAny<Exception>(() => CircuitSynthesis.MkLeveledCircuit("g", L(L(a, b)), L(L(y))));
            Assert.Contains("neither an input nor a gate output", e.Message);
        }

        [Fact]
        public void CircuitsAreBuiltAndLeveledOneAfterAnother()
        {
            // Each leveled circuit holds the gates built since the one before, a gate built again
            // included.
            BoolExpr a = B("a"), b = B("b"), c = B("c"), d = B("d");
            BoolExpr and = CircuitSynthesis.CircBoolExpr(BoolExpr.NewBoolConj(a, b));
            // Only the AND is pending, so h1 has a single level.
            Assert.Single(CircuitSynthesis.MkLeveledCircuit("h1", L(L(a, b)), L(L(and))).levels);
            BoolExpr or = CircuitSynthesis.CircBoolExpr(BoolExpr.NewBoolDisj(c, d));
            Assert.Single(CircuitSynthesis.MkLeveledCircuit("h2", L(L(c, d)), L(L(or))).levels);
            // Built again after h2 was leveled, the AND is pending once more, so h3 gets exactly
            // one level holding one gate.
            BoolExpr and2 = CircuitSynthesis.CircBoolExpr(BoolExpr.NewBoolConj(a, b));
            CircuitSynthesis.LeveledCircuit h3 = CircuitSynthesis.MkLeveledCircuit("h3", L(L(a, b)), L(L(and2)));
            Assert.Single(Assert.Single(h3.levels));
            // The value 3 sets both a and b, so the AND's wire is true.
            Assert.True(CircuitSynthesis.SimulateLeveledCircuit(h3, Assign(MapModule.Empty<BoolExpr, bool>(), L(a, b), 3))[and2]);
        }
    }
}
