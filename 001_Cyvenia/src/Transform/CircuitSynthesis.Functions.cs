// The functions of CircuitSynthesis that its closures and CircBtvExpr call: the netlist
// (AddNewGate, ReadWires), leveled circuits, and the synthesis of Boolean, natural and integer
// expressions with adders, subtractors, multipliers and dividers. Bit lists of circuits are
// least significant bit first; integers are two's complement (the last bit is the sign).
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using static Cyvenia.Core.Expressions;
using static Cyvenia.Core.Global;
using Cyvenia.Core;

namespace Cyvenia.Transform
{
  using Nat = FSharpList<BoolExpr>;
  using BoolPair = Tuple<BoolExpr, BoolExpr>;
  using PGOp = FSharpFunc<Tuple<Tuple<BoolExpr, BoolExpr>, Tuple<BoolExpr, BoolExpr>>, Tuple<BoolExpr, BoolExpr>>;
  using AddCirc = FSharpFunc<FSharpList<BoolExpr>, FSharpFunc<FSharpList<BoolExpr>, FSharpFunc<FSharpOption<BoolExpr>, FSharpList<BoolExpr>>>>;

  public static partial class CircuitSynthesis
  {
    // ------------------------------------------------------------------
    // The netlist: every gate built so far with its output wires
    // ------------------------------------------------------------------

    /// <summary>Gates in the order they were built, with their output wires.</summary>
    internal static List<Tuple<CircuitGate, Nat>> Netlist = new List<Tuple<CircuitGate, Nat>>();

    /// <summary>Outputs of the gates built so far: a gate built twice is built once.</summary>
    internal static Dictionary<CircuitGate, Nat> OutputsOfGate = new Dictionary<CircuitGate, Nat>(HashIdentity.Structural<CircuitGate>());

    internal static int WireCount = 0;

    /// <summary>Number of output wires of a gate.</summary>
    internal static int NumberOfOutputs(CircuitGate g)
    {
      switch (g)
      {
        case CircuitGate.HalfAdderGate _:
        case CircuitGate.FullAdderGate _:
        case CircuitGate.PropagateGate _:
          return 2;
        case CircuitGate.BvNOT bn: return bn.item.Length;
        case CircuitGate.BvAND ba: return ba.item1.Length;
        case CircuitGate.BvXOR bx: return bx.item1.Length;
        case CircuitGate.BvOR bo: return bo.item1.Length;
        case CircuitGate.BvHA bh: return checked(bh.item1.Length + 1);
        case CircuitGate.BvFA bf: return checked(bf.item1.Length + 1);
        case CircuitGate.MultiplexerGate mx: return mx.item2.Length;
        case CircuitGate.SwitchGate sw: return checked(2 * sw.item2.Length);
        default: return 1;
      }
    }

    /// <summary>
    /// Adds a gate to the netlist and returns its output wires, fresh variables "_w_k". A gate
    /// that is already in the netlist is not added again: its outputs are returned.
    /// </summary>
    public static Nat AddNewGate(CircuitGate g)
    {
      if (OutputsOfGate.TryGetValue(g, out Nat known))
        return known;
      int n = NumberOfOutputs(g);
      PrefixedVarFactory<int> mkWire = new PrefixedVarFactory<int>("_w");
      BoolExpr[] outs = new BoolExpr[n];
      for (int i = 0; i < n; i++)
      {
        WireCount = checked(WireCount + 1);
        outs[i] = mkWire.Invoke(WireCount);
      }
      Nat outputs = ListModule.OfArray(outs);
      OutputsOfGate[g] = outputs;
      Netlist.Add(new Tuple<CircuitGate, Nat>(g, outputs));
      return outputs;
    }

    /// <summary>The wires a gate reads.</summary>
    public static FSharpSet<BoolExpr> ReadWires(CircuitGate g)
    {
      FSharpList<BoolExpr> one(BoolExpr b) => FSharpList<BoolExpr>.Cons(b, FSharpList<BoolExpr>.Empty);
      FSharpList<BoolExpr> wires;
      switch (g)
      {
        case CircuitGate.NOT x: wires = one(x.item); break;
        case CircuitGate.AND x: wires = ListModule.OfArray(new[] { x.item1, x.item2 }); break;
        case CircuitGate.XOR x: wires = ListModule.OfArray(new[] { x.item1, x.item2 }); break;
        case CircuitGate.OR x: wires = ListModule.OfArray(new[] { x.item1, x.item2 }); break;
        case CircuitGate.HalfAdderGate x: wires = ListModule.OfArray(new[] { x.item1, x.item2 }); break;
        case CircuitGate.FullAdderGate x: wires = ListModule.OfArray(new[] { x.item1, x.item2, x.item3 }); break;
        case CircuitGate.PropagateGate x: wires = ListModule.OfArray(new[] { x.item1, x.item2, x.item3, x.item4 }); break;
        case CircuitGate.BvNOT x: wires = x.item; break;
        case CircuitGate.BvAND x: wires = ListModule.Append(x.item1, x.item2); break;
        case CircuitGate.BvXOR x: wires = ListModule.Append(x.item1, x.item2); break;
        case CircuitGate.BvOR x: wires = ListModule.Append(x.item1, x.item2); break;
        case CircuitGate.BvHA x: wires = ListModule.Append(x.item1, x.item2); break;
        case CircuitGate.BvFA x: wires = FSharpList<BoolExpr>.Cons(x.item3, ListModule.Append(x.item1, x.item2)); break;
        case CircuitGate.MultiplexerGate x: wires = FSharpList<BoolExpr>.Cons(x.item1, ListModule.Append(x.item2, x.item3)); break;
        default:
          CircuitGate.SwitchGate s = (CircuitGate.SwitchGate)g;
          wires = FSharpList<BoolExpr>.Cons(s.item1, ListModule.Append(s.item2, s.item3));
          break;
      }
      return new FSharpSet<BoolExpr>(wires);
    }

    /// <summary>Order of leveled circuits (LeveledCircuit.CompareTo); a null comparer is the generic one.</summary>
    internal static int CompareLeveledCircuits(LeveledCircuit c1, LeveledCircuit c2, System.Collections.IComparer comp)
    {
      return c1.CompareTo(c2, comp ?? LanguagePrimitives.GenericComparer);
    }

    internal static string DotId(string s) => "\"" + s.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";

    /// <summary>The dot node id of a gate: "G_" and its output wires joined by "_".</summary>
    internal static string GateNodeId(Nat outputs)
    {
      return DotId("G_" + string.Join("_", ListModule.Map(ObjectToStringFunc<BoolExpr>.Instance, outputs)));
    }

    /// <summary>The dot node a wire comes from: its gate's node, or the wire's own node for an input.</summary>
    internal static string WireSourceNode(FSharpRef<FSharpMap<BoolExpr, string>> GateOfWire, BoolExpr wire)
    {
      FSharpOption<string> gate = MapModule.TryFind(wire, GateOfWire.contents);
      return gate != null ? gate.Value : DotId(wire.ToString());
    }

    /// <summary>n Boolean variables prefix_0 .. prefix_(n-1).</summary>
    internal static Nat PrefixedVars<T>(int quantity, int valueLimit, int length, string prefix, int n)
    {
      return ListModule.Map(new PrefixedVarFactory<int>(prefix), ListModule.OfSeq(System.Linq.Enumerable.Range(0, Math.Max(n, 0))));
    }

    // ------------------------------------------------------------------
    // Leveled circuits
    // ------------------------------------------------------------------

    /// <summary>
    /// The gates of the netlist sorted into levels: a gate is in the first level where all wires
    /// it reads are known, i.e. are inputs, constants or outputs of gates of earlier levels.
    /// The circuit takes the netlist's gates: the next circuit starts from an empty netlist.
    /// </summary>
    public static LeveledCircuit MkLeveledCircuit(string name, FSharpList<Nat> inputs, FSharpList<Nat> outputs)
    {
      FSharpSet<BoolExpr> known = new FSharpSet<BoolExpr>(ListModule.Concat(inputs));
      FSharpList<Tuple<CircuitGate, Nat>> pending = ListModule.OfSeq(Netlist);
      Netlist.Clear();
      OutputsOfGate.Clear();
      foreach (Tuple<CircuitGate, Nat> gate in pending)
        foreach (BoolExpr w in ReadWires(gate.Item1))
          if (w.IsBoolConst) known = known.Add(w);
      FSharpRef<FSharpSet<BoolExpr>> knowValues = new FSharpRef<FSharpSet<BoolExpr>>(known);
      List<FSharpSet<Tuple<CircuitGate, Nat>>> levels = new List<FSharpSet<Tuple<CircuitGate, Nat>>>();
      while (!pending.IsEmpty)
      {
        Tuple<FSharpList<Tuple<CircuitGate, Nat>>, FSharpList<Tuple<CircuitGate, Nat>>> split =
          ListModule.Partition(new IsSubsetOfKnownValues<Nat>(knowValues), pending);
        if (split.Item1.IsEmpty)
          return ExternalError<LeveledCircuit>("Circuit Synthesis: a gate of " + name + " reads a wire that is neither an input nor a gate output");
        levels.Add(new FSharpSet<Tuple<CircuitGate, Nat>>(split.Item1));
        knowValues.contents = SetModule.Union(knowValues.contents, SetModule.UnionMany(ListModule.Map(TupleListToSet<CircuitGate, BoolExpr>.Instance, split.Item1)));
        pending = split.Item2;
      }
      return new LeveledCircuit(name, inputs, outputs, ListModule.OfSeq(levels));
    }

    /// <summary>
    /// Writes a leveled circuit as a dot graph: input nodes, the gates level by level (each level
    /// on one rank), and output nodes fed by the wires they read.
    /// </summary>
    public static void WriteLeveledCircuit(TextWriter ostr, LeveledCircuit c)
    {
      FSharpRef<FSharpMap<BoolExpr, string>> GateOfWire = new FSharpRef<FSharpMap<BoolExpr, string>>(MapModule.Empty<BoolExpr, string>());
      ostr.Write("digraph " + DotId(c.name) + " {\n");
      ostr.Write("    rankdir=TB;\n");
      foreach (Nat group in c.inputs)
        foreach (BoolExpr x in group)
          ostr.Write("    " + DotId(x.ToString()) + " [shape=plaintext];\n");
      foreach (FSharpSet<Tuple<CircuitGate, Nat>> level in c.levels)
      {
        ostr.Write("    { rank=same;");
        foreach (Tuple<CircuitGate, Nat> g in level)
          ostr.Write(" " + GateNodeId(g.Item2) + ";");
        ostr.Write(" }\n");
        foreach (Tuple<CircuitGate, Nat> g in level)
        {
          WriteGateGraph(ostr, GateOfWire, g.Item1, g.Item2);
          foreach (BoolExpr w in g.Item2)
            GateOfWire.contents = GateOfWire.contents.Add(w, GateNodeId(g.Item2));
        }
      }
      int k = 0;
      foreach (Nat group in c.outputs)
        foreach (BoolExpr y in group)
        {
          string outNode = DotId("out_" + k.ToString());
          k = checked(k + 1);
          ostr.Write("    " + outNode + " [label=" + DotId(y.ToString()) + ",shape=plaintext];\n");
          ostr.Write("    " + WireSourceNode(GateOfWire, y) + " -> " + outNode + ";\n");
        }
      ostr.Write("}\n");
    }

    // ------------------------------------------------------------------
    // Simulation of leveled circuits
    // ------------------------------------------------------------------

    /// <summary>The values of a gate's outputs, given getVal, the values of the wires it reads.</summary>
    internal static FSharpList<bool> EvalGate(FSharpFunc<BoolExpr, bool> getVal, CircuitGate g)
    {
      ValueListMapper vals = new ValueListMapper(getVal);
      FSharpList<bool> bits(params bool[] bs) => ListModule.OfArray(bs);
      FSharpList<bool> map2(Nat a, Nat b, Func<bool, bool, bool> f) =>
        ListModule.Map2(FSharpFunc<bool, FSharpFunc<bool, bool>>.FromConverter(x => FSharpFunc<bool, bool>.FromConverter(y => f(x, y))), vals.Invoke(a), vals.Invoke(b));
      FSharpList<bool> addBits(Nat a, Nat b, bool c)
      {
        List<bool> sum = new List<bool>();
        FSharpList<bool> rb = vals.Invoke(b);
        foreach (bool xa in vals.Invoke(a))
        {
          bool xb = rb.Head;
          rb = rb.Tail;
          sum.Add(xa ^ xb ^ c);
          c = (xa && xb) || (xa && c) || (xb && c);
        }
        sum.Add(c);
        return ListModule.OfSeq(sum);
      }
      switch (g)
      {
        case CircuitGate.NOT x: return bits(!getVal.Invoke(x.item));
        case CircuitGate.AND x: return bits(getVal.Invoke(x.item1) && getVal.Invoke(x.item2));
        case CircuitGate.XOR x: return bits(getVal.Invoke(x.item1) ^ getVal.Invoke(x.item2));
        case CircuitGate.OR x: return bits(getVal.Invoke(x.item1) || getVal.Invoke(x.item2));
        case CircuitGate.HalfAdderGate x:
          {
            bool a = getVal.Invoke(x.item1), b = getVal.Invoke(x.item2);
            return bits(a && b, a ^ b);
          }
        case CircuitGate.FullAdderGate x:
          {
            bool a = getVal.Invoke(x.item1), b = getVal.Invoke(x.item2), c = getVal.Invoke(x.item3);
            return bits((a && b) || (a && c) || (b && c), a ^ b ^ c);
          }
        case CircuitGate.PropagateGate x:
          {
            bool gL = getVal.Invoke(x.item1), pL = getVal.Invoke(x.item2), gH = getVal.Invoke(x.item3), pH = getVal.Invoke(x.item4);
            return bits(gH || (pH && gL), pL && pH);
          }
        case CircuitGate.BvNOT x: return ListModule.Map(FSharpFunc<bool, bool>.FromConverter(b => !b), vals.Invoke(x.item));
        case CircuitGate.BvAND x: return map2(x.item1, x.item2, (a, b) => a && b);
        case CircuitGate.BvXOR x: return map2(x.item1, x.item2, (a, b) => a ^ b);
        case CircuitGate.BvOR x: return map2(x.item1, x.item2, (a, b) => a || b);
        case CircuitGate.BvHA x: return addBits(x.item1, x.item2, false);
        case CircuitGate.BvFA x: return addBits(x.item1, x.item2, getVal.Invoke(x.item3));
        case CircuitGate.MultiplexerGate x: return vals.Invoke(getVal.Invoke(x.item1) ? x.item3 : x.item2);
        default:
          {
            CircuitGate.SwitchGate s = (CircuitGate.SwitchGate)g;
            bool sel = getVal.Invoke(s.item1);
            return vals.Invoke(ListModule.Append(sel ? s.item3 : s.item2, sel ? s.item2 : s.item3));
          }
      }
    }

    /// <summary>
    /// Simulates a leveled circuit: the values of all its wires (and of the constants), given the
    /// values of its inputs in env. A wire with no value raises KeyNotFoundException.
    /// </summary>
    public static FSharpMap<BoolExpr, bool> SimulateLeveledCircuit(LeveledCircuit c, FSharpMap<BoolExpr, bool> env)
    {
      FSharpMap<BoolExpr, bool> values = env.Add(False, false).Add(True, true);
      foreach (FSharpSet<Tuple<CircuitGate, Nat>> level in c.levels)
        foreach (Tuple<CircuitGate, Nat> g in level)
        {
          FSharpList<BoolExpr> ws = g.Item2;
          foreach (bool b in EvalGate(new EnvironmentLookup(values), g.Item1))
          {
            values = values.Add(ws.Head, b);
            ws = ws.Tail;
          }
        }
      return values;
    }

    // ------------------------------------------------------------------
    // Helpers over wires
    // ------------------------------------------------------------------

    internal static BoolExpr False => BoolExpr.NewBoolConst(false);
    internal static BoolExpr True => BoolExpr.NewBoolConst(true);
    internal static BoolExpr NotW(BoolExpr a) => AddNewGate(CircuitGate.NewNOT(a))[0];
    internal static BoolExpr AndW(BoolExpr a, BoolExpr b) => AddNewGate(CircuitGate.NewAND(a, b))[0];
    internal static BoolExpr OrW(BoolExpr a, BoolExpr b) => AddNewGate(CircuitGate.NewOR(a, b))[0];
    internal static BoolExpr XorW(BoolExpr a, BoolExpr b) => AddNewGate(CircuitGate.NewXOR(a, b))[0];

    /// <summary>Carry and sum of a half adder.</summary>
    internal static BoolPair HalfAdd(BoolExpr a, BoolExpr b)
    {
      Nat o = AddNewGate(CircuitGate.NewHA(a, b));
      return new BoolPair(o[0], o[1]);
    }

    /// <summary>Carry and sum of a full adder.</summary>
    internal static BoolPair FullAdd(BoolExpr a, BoolExpr b, BoolExpr c)
    {
      Nat o = AddNewGate(CircuitGate.NewFA(a, b, c));
      return new BoolPair(o[0], o[1]);
    }

    /// <summary>The low width bits of x, padded at the top with fill.</summary>
    internal static Nat Adjust(Nat x, int width, BoolExpr fill)
    {
      if (x.Length >= width) return ListModule.Take(width, x);
      return ListModule.Append(x, ListModule.Replicate(checked(width - x.Length), fill));
    }

    internal static Nat ZeroExt(Nat x, int width) => Adjust(x, width, False);

    internal static Nat SignExt(Nat x, int width) => Adjust(x, width, x.IsEmpty ? False : ListModule.Last(x));

    internal static Nat NotEach(Nat x) => ListModule.Map(FSharpFunc<BoolExpr, BoolExpr>.FromConverter(NotW), x);

    internal static Nat AddWith(AddCirc addCirc, Nat x1, Nat x2, FSharpOption<BoolExpr> cIn) =>
      FSharpFunc<Nat, Nat>.InvokeFast(addCirc, x1, x2, cIn);

    /// <summary>Bitwise choice: c ? t : e, both of the same width.</summary>
    internal static Nat Mux(BoolExpr c, Nat e, Nat t) => AddNewGate(CircuitGate.NewMX(c, e, t));

    /// <summary>Two's complement negation in the width of x.</summary>
    internal static Nat Negate(Nat x) => ListModule.Take(x.Length, CircNatAddCRA(NotEach(x), ZeroExt(FSharpList<BoolExpr>.Empty, x.Length), FSharpOption<BoolExpr>.Some(True)));

    /// <summary>x1 &lt;= x2 (unsigned), from the carry out of x2 - x1.</summary>
    internal static BoolExpr NatLeqW(Nat x1, Nat x2)
    {
      int n = Math.Max(x1.Length, x2.Length);
      return CircNatAddCRA(ZeroExt(x2, n), NotEach(ZeroExt(x1, n)), FSharpOption<BoolExpr>.Some(True))[n];
    }

    internal static BoolExpr EqualW(Nat x1, Nat x2)
    {
      BoolExpr eq = True;
      FSharpList<BoolExpr> r = x2;
      foreach (BoolExpr a in x1)
      {
        eq = AndW(eq, NotW(XorW(a, r.Head)));
        r = r.Tail;
      }
      return eq;
    }

    /// <summary>x1 &lt;= x2 (two's complement).</summary>
    internal static BoolExpr IntLeqW(Nat x1, Nat x2)
    {
      int n = checked(Math.Max(x1.Length, x2.Length) + 1);
      Nat d = CircIntSubCRA(SignExt(x2, n), SignExt(x1, n));
      return NotW(d[checked(n - 1)]);
    }

    /// <summary>x1 - x2 in two's complement, one bit wider than the wider operand.</summary>
    internal static Nat CircIntSubCRA(Nat x1, Nat x2)
    {
      int n = checked(Math.Max(x1.Length, x2.Length) + 1);
      return ListModule.Take(n, CircNatAddCRA(SignExt(x1, n), NotEach(SignExt(x2, n)), FSharpOption<BoolExpr>.Some(True)));
    }

    // ------------------------------------------------------------------
    // Expressions
    // ------------------------------------------------------------------

    /// <summary>The wire of a Boolean expression.</summary>
    public static BoolExpr CircBoolExpr(BoolExpr b)
    {
      switch (b)
      {
        case BoolExpr.BoolVar _:
        case BoolExpr.BoolConst _:
          return b;
        case BoolExpr.BoolNeg x: return NotW(CircBoolExpr(x.item));
        case BoolExpr.BoolConj x: return AndW(CircBoolExpr(x.item1), CircBoolExpr(x.item2));
        case BoolExpr.BoolDisj x: return OrW(CircBoolExpr(x.item1), CircBoolExpr(x.item2));
        case BoolExpr.BoolImpl x: return OrW(NotW(CircBoolExpr(x.item1)), CircBoolExpr(x.item2));
        case BoolExpr.BoolEqu x: return NotW(XorW(CircBoolExpr(x.item1), CircBoolExpr(x.item2)));
        case BoolExpr.BtvEqu x: return EqualW(CircBtvExpr(x.item1), CircBtvExpr(x.item2));
        case BoolExpr.NatEqu x:
          {
            Nat a = CircNatExpr(x.item1), c = CircNatExpr(x.item2);
            int n = Math.Max(a.Length, c.Length);
            return EqualW(ZeroExt(a, n), ZeroExt(c, n));
          }
        case BoolExpr.NatLeq x: return NatLeqW(CircNatExpr(x.item1), CircNatExpr(x.item2));
        case BoolExpr.NatLes x: return NotW(NatLeqW(CircNatExpr(x.item2), CircNatExpr(x.item1)));
        case BoolExpr.IntEqu x:
          {
            Nat a = CircIntExpr(x.item1), c = CircIntExpr(x.item2);
            int n = Math.Max(a.Length, c.Length);
            return EqualW(SignExt(a, n), SignExt(c, n));
          }
        case BoolExpr.IntLeq x: return IntLeqW(CircIntExpr(x.item1), CircIntExpr(x.item2));
        case BoolExpr.IntLes x: return NotW(IntLeqW(CircIntExpr(x.item2), CircIntExpr(x.item1)));
        case BoolExpr.BoolBitOfBtv x:
          {
            Nat bits = CircBtvExpr(x.item1);
            if (x.item2 < 0 || x.item2 >= bits.Length)
              return ExternalError<BoolExpr>($"Circuit Synthesis: {b} reads a bit out of range");
            return bits[x.item2];
          }
        case BoolExpr.BoolIte x:
          return Mux(CircBoolExpr(x.item1), ListModule.Singleton(CircBoolExpr(x.item3)), ListModule.Singleton(CircBoolExpr(x.item2)))[0];
        case BoolExpr.BoolCase x:
          {
            BoolExpr result = CircBoolExpr(x.item2);
            foreach (Tuple<BoolExpr, BoolExpr> entry in ListModule.Reverse(x.item1))
              result = Mux(CircBoolExpr(entry.Item1), ListModule.Singleton(result), ListModule.Singleton(CircBoolExpr(entry.Item2)))[0];
            return result;
          }
        default:
          return ExternalError<BoolExpr>($"Circuit Synthesis: {b} can not be synthesized");
      }
    }

    /// <summary>Bits needed for the numbers 0 .. bound-1 (at least one).</summary>
    internal static int WidthOfBound(FSharpList<bool> bound)
    {
      System.Numerics.BigInteger v = System.Numerics.BigInteger.Zero;
      foreach (bool b in bound) v = v * 2 + (b ? 1 : 0);
      v = v - 1;
      int n = 0;
      while (v > 0) { n++; v = v / 2; }
      return Math.Max(n, 1);
    }

    /// <summary>The bits of a natural number expression, least significant first.</summary>
    public static Nat CircNatExpr(NatExpr e)
    {
      switch (e)
      {
        case NatExpr.NatVar x:
          {
            if (x.item2 == null)
              return ExternalError<Nat>($"Circuit Synthesis: {e} has no finite type");
            int w = WidthOfBound(x.item2.Value);
            BtvExpr v = BtvExpr.NewBtvOfNat(e, w);
            return ListModule.OfSeq(System.Linq.Enumerable.Select(System.Linq.Enumerable.Range(0, w), i => BoolExpr.NewBoolBitOfBtv(v, i)));
          }
        case NatExpr.NatConst x:
          return ListModule.Map(BoolConstBuilder.SharedBoolConstBuilder, ListModule.Reverse(x.item));
        case NatExpr.NatOfBtv x:
          return CircBtvExpr(x.item);
        case NatExpr.IntAbs x:
          {
            Nat i = CircIntExpr(x.item);
            return Mux(ListModule.Last(i), i, Negate(i));
          }
        case NatExpr.NatSat x:
          {
            int w = StaticEvaluation.BL2Nat(x.item1);
            Nat a = CircNatExpr(x.item2);
            if (a.Length <= w) return a;
            BoolExpr over = False;
            foreach (BoolExpr h in ListModule.Skip(w, a)) over = OrW(over, h);
            return Mux(over, ListModule.Take(w, a), ListModule.Replicate(w, True));
          }
        case NatExpr.NatAdd x: return CircNatAddCRA(CircNatExpr(x.item1), CircNatExpr(x.item2), null);
        case NatExpr.NatSub x: return CircNatSubCRA(CircNatExpr(x.item1), CircNatExpr(x.item2));
        case NatExpr.NatMul x: return CircNatMulCRA(CircNatExpr(x.item1), CircNatExpr(x.item2));
        case NatExpr.NatDiv x: return CircNatDivModRST(null, CraAdder.Instance, CircNatExpr(x.item1), CircNatExpr(x.item2)).Item1;
        case NatExpr.NatMod x: return CircNatDivModRST(null, CraAdder.Instance, CircNatExpr(x.item1), CircNatExpr(x.item2)).Item2;
        case NatExpr.NatIte x:
          {
            Nat t = CircNatExpr(x.item2), f = CircNatExpr(x.item3);
            int n = Math.Max(t.Length, f.Length);
            return Mux(CircBoolExpr(x.item1), ZeroExt(f, n), ZeroExt(t, n));
          }
        case NatExpr.NatCase x:
          {
            Nat result = CircNatExpr(x.item2);
            foreach (Tuple<BoolExpr, NatExpr> entry in ListModule.Reverse(x.item1))
            {
              Nat bits = CircNatExpr(entry.Item2);
              int n = Math.Max(bits.Length, result.Length);
              result = Mux(CircBoolExpr(entry.Item1), ZeroExt(result, n), ZeroExt(bits, n));
            }
            return result;
          }
        default:
          return ExternalError<Nat>($"Circuit Synthesis: {e} can not be synthesized");
      }
    }

    /// <summary>The bits of an integer expression in two's complement, least significant first.</summary>
    public static Nat CircIntExpr(IntExpr e)
    {
      switch (e)
      {
        case IntExpr.IntVar x:
          {
            if (x.item2 == null)
              return ExternalError<Nat>($"Circuit Synthesis: {e} has no finite type");
            int w = checked(WidthOfBound(x.item2.Value) + 1);
            BtvExpr v = BtvExpr.NewBtvOfInt(e, w);
            return ListModule.OfSeq(System.Linq.Enumerable.Select(System.Linq.Enumerable.Range(0, w), i => BoolExpr.NewBoolBitOfBtv(v, i)));
          }
        case IntExpr.IntConst x:
          return ListModule.Map(BoolConstBuilder.SharedBoolConstBuilder, ListModule.Reverse(x.item));
        case IntExpr.IntOfNat x:
          return ListModule.Append(CircNatExpr(x.item), ListModule.Singleton(False));
        case IntExpr.IntOfBtv x:
          return CircBtvExpr(x.item);
        case IntExpr.IntSat x:
          {
            int w = StaticEvaluation.BL2Nat(x.item1);
            Nat a = CircIntExpr(x.item2);
            if (a.Length <= w || w == 0) return a;
            BoolExpr sign = ListModule.Last(a);
            BoolExpr fits = True;
            foreach (BoolExpr h in ListModule.Skip(checked(w - 1), a)) fits = AndW(fits, NotW(XorW(h, sign)));
            Nat limit = ListModule.Append(ListModule.Replicate(checked(w - 1), NotW(sign)), ListModule.Singleton(sign));
            return Mux(fits, limit, ListModule.Take(w, a));
          }
        case IntExpr.IntAdd x:
          {
            Nat a = CircIntExpr(x.item1), b = CircIntExpr(x.item2);
            int n = checked(Math.Max(a.Length, b.Length) + 1);
            return ListModule.Take(n, CircNatAddCRA(SignExt(a, n), SignExt(b, n), null));
          }
        case IntExpr.IntSub x: return CircIntSubCRA(CircIntExpr(x.item1), CircIntExpr(x.item2));
        case IntExpr.IntMul x: return CircIntMulCRA(CircIntExpr(x.item1), CircIntExpr(x.item2));
        case IntExpr.IntDiv x: return CircIntDivRST(CraAdder.Instance, CircIntExpr(x.item1), CircIntExpr(x.item2));
        case IntExpr.IntMod x: return IntDivMod(CircIntExpr(x.item1), CircIntExpr(x.item2), false, CraAdder.Instance).Item2;
        case IntExpr.IntIte x:
          {
            Nat t = CircIntExpr(x.item2), f = CircIntExpr(x.item3);
            int n = Math.Max(t.Length, f.Length);
            return Mux(CircBoolExpr(x.item1), SignExt(f, n), SignExt(t, n));
          }
        case IntExpr.IntCase x:
          {
            Nat result = CircIntExpr(x.item2);
            foreach (Tuple<BoolExpr, IntExpr> entry in ListModule.Reverse(x.item1))
            {
              Nat bits = CircIntExpr(entry.Item2);
              int n = Math.Max(bits.Length, result.Length);
              result = Mux(CircBoolExpr(entry.Item1), SignExt(result, n), SignExt(bits, n));
            }
            return result;
          }
        default:
          return ExternalError<Nat>($"Circuit Synthesis: {e} can not be synthesized");
      }
    }

    // ------------------------------------------------------------------
    // Adders and subtractors
    // ------------------------------------------------------------------

    /// <summary>
    /// Ripple carry adder: x1 + x2 (+ cIn), one bit wider than the wider operand (the last bit is
    /// the carry out).
    /// </summary>
    public static Nat CircNatAddCRA(Nat x1, Nat x2, FSharpOption<BoolExpr> cIn)
    {
      int n = Math.Max(x1.Length, x2.Length);
      Nat a = ZeroExt(x1, n), b = ZeroExt(x2, n);
      BoolExpr carry = cIn?.Value;
      List<BoolExpr> sum = new List<BoolExpr>();
      for (int i = 0; i < n; i++)
      {
        BoolPair cs = carry == null ? HalfAdd(a.Head, b.Head) : FullAdd(a.Head, b.Head, carry);
        sum.Add(cs.Item2);
        carry = cs.Item1;
        a = a.Tail;
        b = b.Tail;
      }
      sum.Add(carry ?? False);
      return ListModule.OfSeq(sum);
    }

    /// <summary>
    /// Carry lookahead adder: x1 + x2 (+ cIn), one bit wider than the wider operand. ppGen builds
    /// the parallel prefix network over the (generate, propagate) pairs of the bits (least
    /// significant first) with the given operator, which combines a lower pair with a higher one;
    /// the first components of its prefixes are the carries.
    /// </summary>
    public static Nat CircNatAddCLA<a, b>(FSharpFunc<PGOp, FSharpFunc<FSharpList<BoolPair>, a>> ppGen, Nat x1, Nat x2, FSharpOption<BoolExpr> cIn)
      where a : IEnumerable<Tuple<BoolExpr, b>>
    {
      int n = Math.Max(x1.Length, x2.Length);
      BoolExpr[] xa = ListModule.ToArray(ZeroExt(x1, n)), xb = ListModule.ToArray(ZeroExt(x2, n));
      BoolExpr[] p = new BoolExpr[n];
      List<BoolPair> pairs = new List<BoolPair>();
      if (cIn != null) pairs.Add(new BoolPair(cIn.Value, False));
      for (int i = 0; i < n; i++)
      {
        p[i] = XorW(xa[i], xb[i]);
        pairs.Add(new BoolPair(AndW(xa[i], xb[i]), p[i]));
      }
      if (n == 0) return ListModule.Singleton(cIn != null ? cIn.Value : False);
      List<BoolExpr> carries = new List<BoolExpr>();
      if (cIn == null) carries.Add(False);
      foreach (Tuple<BoolExpr, b> prefix in ppGen.Invoke(PgGateDirectPair.Instance).Invoke(ListModule.OfSeq(pairs)))
        carries.Add(prefix.Item1);
      List<BoolExpr> sum = new List<BoolExpr>();
      for (int i = 0; i < n; i++)
        sum.Add(carries[i].IsBoolConst && !((BoolExpr.BoolConst)carries[i]).item ? p[i] : XorW(p[i], carries[i]));
      sum.Add(carries[n]);
      return ListModule.OfSeq(sum);
    }

    /// <summary>
    /// x1 - x2 of naturals with ripple carry adders, in the width of the wider operand; the
    /// result is 0 when x2 is greater than x1.
    /// </summary>
    public static Nat CircNatSubCRA(Nat x1, Nat x2)
    {
      int n = Math.Max(x1.Length, x2.Length);
      Nat d = CircNatAddCRA(ZeroExt(x1, n), NotEach(ZeroExt(x2, n)), FSharpOption<BoolExpr>.Some(True));
      BoolExpr noBorrow = d[n];
      return ListModule.Map(FSharpFunc<BoolExpr, BoolExpr>.FromConverter(bit => AndW(bit, noBorrow)), ListModule.Take(n, d));
    }

    /// <summary>As CircNatSubCRA, with a carry lookahead adder.</summary>
    public static Nat CircNatSubCLA<a, b>(FSharpFunc<PGOp, FSharpFunc<FSharpList<BoolPair>, a>> ppGen, Nat x1, Nat x2)
      where a : IEnumerable<Tuple<BoolExpr, b>>
    {
      int n = Math.Max(x1.Length, x2.Length);
      Nat d = CircNatAddCLA<a, b>(ppGen, ZeroExt(x1, n), NotEach(ZeroExt(x2, n)), FSharpOption<BoolExpr>.Some(True));
      BoolExpr noBorrow = d[n];
      return ListModule.Map(FSharpFunc<BoolExpr, BoolExpr>.FromConverter(bit => AndW(bit, noBorrow)), ListModule.Take(n, d));
    }

    /// <summary>x1 - x2 of integers with a carry lookahead adder, one bit wider than the wider operand.</summary>
    public static Nat CircIntSubCLA<a, b>(FSharpFunc<PGOp, FSharpFunc<FSharpList<BoolPair>, a>> ppGen, Nat x1, Nat x2)
      where a : IEnumerable<Tuple<BoolExpr, b>>
    {
      int n = checked(Math.Max(x1.Length, x2.Length) + 1);
      return ListModule.Take(n, CircNatAddCLA<a, b>(ppGen, SignExt(x1, n), NotEach(SignExt(x2, n)), FSharpOption<BoolExpr>.Some(True)));
    }

    // ------------------------------------------------------------------
    // Multipliers: results have n1+n2 bits
    // ------------------------------------------------------------------

    /// <summary>
    /// Columns of the partial products x1_i * x2_j with i+j below width: column k holds the bits
    /// of weight 2^k. Signed operands are first sign-extended to the width.
    /// </summary>
    internal static List<BoolExpr>[] PartialProducts(bool signed, Nat x1, Nat x2, int width)
    {
      BoolExpr[] a = ListModule.ToArray(signed ? SignExt(x1, width) : x1);
      BoolExpr[] b = ListModule.ToArray(signed ? SignExt(x2, width) : x2);
      List<BoolExpr>[] cols = new List<BoolExpr>[width];
      for (int k = 0; k < width; k++) cols[k] = new List<BoolExpr>();
      for (int j = 0; j < b.Length; j++)
        for (int i = 0; i < a.Length && i + j < width; i++)
          cols[i + j].Add(AndW(a[i], b[j]));
      return cols;
    }

    /// <summary>Ripple carry array multiplier: one row of partial products per bit of x2.</summary>
    internal static Nat MulCRA(bool signed, Nat x1, Nat x2)
    {
      int width = checked(x1.Length + x2.Length);
      BoolExpr[] a = ListModule.ToArray(signed ? SignExt(x1, width) : x1);
      BoolExpr[] b = ListModule.ToArray(signed ? SignExt(x2, width) : x2);
      Nat acc = ZeroExt(FSharpList<BoolExpr>.Empty, width);
      for (int j = 0; j < b.Length && j < width; j++)
      {
        List<BoolExpr> row = new List<BoolExpr>();
        for (int i = 0; i < a.Length && i + j < width; i++) row.Add(AndW(a[i], b[j]));
        Nat high = CircNatAddCRA(ListModule.Skip(j, acc), ListModule.OfSeq(row), null);
        acc = ListModule.Append(ListModule.Take(j, acc), ListModule.Take(checked(width - j), high));
      }
      return acc;
    }

    public static Nat CircNatMulCRA(Nat x1, Nat x2) => MulCRA(false, x1, x2);

    public static Nat CircIntMulCRA(Nat x1, Nat x2) => MulCRA(true, x1, x2);

    /// <summary>
    /// Carry save array multiplier: the rows of partial products are added in carry save form
    /// (a full adder per column and row), and a ripple carry adder adds sums and carries at the
    /// end. signed multiplies two's complement numbers.
    /// </summary>
    public static Nat CircMulCSA(bool signed, Nat x1, Nat x2)
    {
      int width = checked(x1.Length + x2.Length);
      BoolExpr[] a = ListModule.ToArray(signed ? SignExt(x1, width) : x1);
      BoolExpr[] b = ListModule.ToArray(signed ? SignExt(x2, width) : x2);
      BoolExpr[] s = new BoolExpr[width], c = new BoolExpr[width];
      for (int j = 0; j < b.Length && j < width; j++)
      {
        BoolExpr[] ns = new BoolExpr[width], nc = new BoolExpr[width];
        for (int k = 0; k < width; k++)
        {
          List<BoolExpr> bits = new List<BoolExpr>();
          if (s[k] != null) bits.Add(s[k]);
          if (c[k] != null) bits.Add(c[k]);
          int i = k - j;
          if (i >= 0 && i < a.Length) bits.Add(AndW(a[i], b[j]));
          BoolExpr carry = null;
          if (bits.Count == 3) { BoolPair cs = FullAdd(bits[0], bits[1], bits[2]); ns[k] = cs.Item2; carry = cs.Item1; }
          else if (bits.Count == 2) { BoolPair cs = HalfAdd(bits[0], bits[1]); ns[k] = cs.Item2; carry = cs.Item1; }
          else if (bits.Count == 1) ns[k] = bits[0];
          if (carry != null && k + 1 < width) nc[k + 1] = carry;
        }
        s = ns;
        c = nc;
      }
      Nat sl = ListModule.OfSeq(System.Linq.Enumerable.Select(s, x => x ?? False));
      Nat cl = ListModule.OfSeq(System.Linq.Enumerable.Select(c, x => x ?? False));
      return ListModule.Take(width, CircNatAddCRA(sl, cl, null));
    }

    /// <summary>
    /// Reduces columns of bits with full adders (and half adders where halfAdders allows) until
    /// every column holds at most two bits, and adds the two remaining rows with a carry
    /// lookahead adder. limit gives the greatest height allowed after a stage (Dadda), or is null
    /// for reducing every column as far as possible in each stage.
    /// </summary>
    internal static Nat MulTree<a, b>(FSharpFunc<PGOp, FSharpFunc<FSharpList<BoolPair>, a>> ppGen, List<BoolExpr>[] cols, bool halfAdders, bool dadda)
      where a : IEnumerable<Tuple<BoolExpr, b>>
    {
      int width = cols.Length;
      Func<List<BoolExpr>[], int> height = cs => System.Linq.Enumerable.Max(System.Linq.Enumerable.Append(System.Linq.Enumerable.Select(cs, col => col.Count), 0));
      List<int> targets = new List<int> { 2 };
      while (targets[targets.Count - 1] < height(cols)) targets.Add(targets[targets.Count - 1] * 3 / 2);
      int t = targets.Count - 1;
      while (height(cols) > 2)
      {
        if (dadda) t = Math.Max(t - 1, 0);
        List<BoolExpr>[] next = new List<BoolExpr>[width];
        for (int k = 0; k < width; k++) next[k] = new List<BoolExpr>();
        for (int k = 0; k < width; k++)
        {
          List<BoolExpr> col = cols[k];
          int idx = 0;
          if (dadda)
          {
            // Dadda: only as many adders as needed to bring the column (with the carries coming
            // in from column k-1) down to the target height.
            int d = targets[t];
            int h = col.Count + next[k].Count;
            while (h > d && col.Count - idx >= 2)
            {
              BoolPair cs;
              if (h - d >= 2 && col.Count - idx >= 3) { cs = FullAdd(col[idx], col[idx + 1], col[idx + 2]); idx += 3; h -= 2; }
              else { cs = HalfAdd(col[idx], col[idx + 1]); idx += 2; h -= 1; }
              next[k].Add(cs.Item2);
              if (k + 1 < width) next[k + 1].Add(cs.Item1);
            }
          }
          else
          {
            while (col.Count - idx >= 3)
            {
              BoolPair cs = FullAdd(col[idx], col[idx + 1], col[idx + 2]);
              idx += 3;
              next[k].Add(cs.Item2);
              if (k + 1 < width) next[k + 1].Add(cs.Item1);
            }
            if (halfAdders && col.Count - idx == 2 && col.Count > 2)
            {
              BoolPair cs = HalfAdd(col[idx], col[idx + 1]);
              idx += 2;
              next[k].Add(cs.Item2);
              if (k + 1 < width) next[k + 1].Add(cs.Item1);
            }
          }
          for (; idx < col.Count; idx++) next[k].Add(col[idx]);
        }
        cols = next;
      }
      Nat r1 = ListModule.OfSeq(System.Linq.Enumerable.Select(cols, col => col.Count > 0 ? col[0] : False));
      Nat r2 = ListModule.OfSeq(System.Linq.Enumerable.Select(cols, col => col.Count > 1 ? col[1] : False));
      return ListModule.Take(width, CircNatAddCLA<a, b>(ppGen, r1, r2, null));
    }

    /// <summary>Wallace tree multiplier (full and half adders in every stage); signed multiplies two's complement numbers.</summary>
    public static Nat CircMulWallace<a, b>(FSharpFunc<PGOp, FSharpFunc<FSharpList<BoolPair>, a>> ppGen, bool signed, Nat x1, Nat x2)
      where a : IEnumerable<Tuple<BoolExpr, b>>
    {
      int width = checked(x1.Length + x2.Length);
      return MulTree<a, b>(ppGen, PartialProducts(signed, x1, x2, width), true, false);
    }

    /// <summary>Dadda tree multiplier of naturals.</summary>
    public static Nat CircNatMulDadda<a, b>(FSharpFunc<PGOp, FSharpFunc<FSharpList<BoolPair>, a>> ppGen, Nat x1, Nat x2)
      where a : IEnumerable<Tuple<BoolExpr, b>>
    {
      int width = checked(x1.Length + x2.Length);
      return MulTree<a, b>(ppGen, PartialProducts(false, x1, x2, width), true, true);
    }

    /// <summary>Multiplier of naturals reducing the columns greedily with full adders only.</summary>
    public static Nat CircNatMulGreedy<a, b>(FSharpFunc<PGOp, FSharpFunc<FSharpList<BoolPair>, a>> ppGen, Nat x1, Nat x2)
      where a : IEnumerable<Tuple<BoolExpr, b>>
    {
      int width = checked(x1.Length + x2.Length);
      return MulTree<a, b>(ppGen, PartialProducts(false, x1, x2, width), false, false);
    }

    public static Nat CircIntMulDadda<a, b>(FSharpFunc<PGOp, FSharpFunc<FSharpList<BoolPair>, a>> ppGen, Nat x1, Nat x2)
      where a : IEnumerable<Tuple<BoolExpr, b>>
    {
      int width = checked(x1.Length + x2.Length);
      return MulTree<a, b>(ppGen, PartialProducts(true, x1, x2, width), true, true);
    }

    public static Nat CircIntMulGreedy<a, b>(FSharpFunc<PGOp, FSharpFunc<FSharpList<BoolPair>, a>> ppGen, Nat x1, Nat x2)
      where a : IEnumerable<Tuple<BoolExpr, b>>
    {
      int width = checked(x1.Length + x2.Length);
      return MulTree<a, b>(ppGen, PartialProducts(true, x1, x2, width), false, false);
    }

    // ------------------------------------------------------------------
    // Dividers: quotient in the width of x1, remainder in the width of x2
    // ------------------------------------------------------------------

    /// <summary>
    /// Shared loop of the restoring and non-performing dividers: in each step the partial
    /// remainder takes the next bit of x1, x2 is subtracted with addCirc, and the quotient bit is
    /// the carry out (no borrow). restore adds x2 back with addCirc when the subtraction failed;
    /// otherwise a multiplexer keeps the remainder of before the subtraction. rInit is the initial
    /// partial remainder (zero if None).
    /// </summary>
    internal static Tuple<Nat, Nat> DivModLoop(bool restore, FSharpOption<Nat> rInit, AddCirc addCirc, Nat x1, Nat x2)
    {
      int m = x2.Length;
      Nat r = ZeroExt(rInit == null ? FSharpList<BoolExpr>.Empty : rInit.Value, m);
      Nat d = ZeroExt(x2, checked(m + 1));
      Nat notD = NotEach(d);
      BoolExpr[] a = ListModule.ToArray(x1);
      BoolExpr[] q = new BoolExpr[a.Length];
      for (int i = a.Length - 1; i >= 0; i--)
      {
        Nat shifted = FSharpList<BoolExpr>.Cons(a[i], r);
        Nat diff = AddWith(addCirc, shifted, notD, FSharpOption<BoolExpr>.Some(True));
        q[i] = diff[checked(m + 1)];
        Nat low = ListModule.Take(checked(m + 1), diff);
        Nat kept = restore ? ListModule.Take(checked(m + 1), AddWith(addCirc, low, d, null)) : shifted;
        r = ListModule.Take(m, Mux(q[i], kept, low));
      }
      return new Tuple<Nat, Nat>(ListModule.OfArray(q), r);
    }

    /// <summary>Non-performing divider of naturals: quotient and remainder.</summary>
    public static Tuple<Nat, Nat> CircNatDivModNPF(FSharpOption<Nat> rInit, AddCirc addCirc, Nat x1, Nat x2) =>
      DivModLoop(false, rInit, addCirc, x1, x2);

    /// <summary>Restoring divider of naturals: quotient and remainder.</summary>
    public static Tuple<Nat, Nat> CircNatDivModRST(FSharpOption<Nat> rInit, AddCirc addCirc, Nat x1, Nat x2) =>
      DivModLoop(true, rInit, addCirc, x1, x2);

    /// <summary>
    /// Non-restoring divider of naturals: the signed partial remainder has x2 subtracted when it
    /// is not negative and added otherwise; a final step corrects a negative remainder.
    /// </summary>
    public static Tuple<Nat, Nat> CircNatDivModNRL(FSharpOption<Nat> rInit, AddCirc addCirc, Nat x1, Nat x2)
    {
      int m = x2.Length;
      int w = checked(m + 2);
      Nat r = ZeroExt(rInit == null ? FSharpList<BoolExpr>.Empty : rInit.Value, w);
      Nat d = ZeroExt(x2, w);
      BoolExpr[] a = ListModule.ToArray(x1);
      BoolExpr[] q = new BoolExpr[a.Length];
      for (int i = a.Length - 1; i >= 0; i--)
      {
        BoolExpr subtract = NotW(ListModule.Last(r));
        Nat shifted = FSharpList<BoolExpr>.Cons(a[i], ListModule.Take(checked(w - 1), r));
        Nat operand = ListModule.Map(FSharpFunc<BoolExpr, BoolExpr>.FromConverter(bit => XorW(bit, subtract)), d);
        r = ListModule.Take(w, AddWith(addCirc, shifted, operand, FSharpOption<BoolExpr>.Some(subtract)));
        q[i] = NotW(ListModule.Last(r));
      }
      Nat corrected = ListModule.Take(w, AddWith(addCirc, r, d, null));
      r = Mux(ListModule.Last(r), r, corrected);
      return new Tuple<Nat, Nat>(ListModule.OfArray(q), ListModule.Take(m, r));
    }

    /// <summary>
    /// Division of integers rounding toward zero (the remainder has the sign of x1), through the
    /// unsigned divider on the absolute values; the quotient is one bit wider than x1.
    /// </summary>
    internal static Tuple<Nat, Nat> IntDivMod(Nat x1, Nat x2, bool performing, AddCirc addCirc)
    {
      BoolExpr s1 = ListModule.Last(x1), s2 = ListModule.Last(x2);
      Nat a1 = Mux(s1, x1, Negate(x1)), a2 = Mux(s2, x2, Negate(x2));
      Tuple<Nat, Nat> qr = performing ? CircNatDivModNPF(null, addCirc, a1, a2) : CircNatDivModRST(null, addCirc, a1, a2);
      Nat q = ZeroExt(qr.Item1, checked(x1.Length + 1));
      Nat r = ZeroExt(qr.Item2, checked(x2.Length + 1));
      return new Tuple<Nat, Nat>(Mux(XorW(s1, s2), q, Negate(q)), Mux(s1, r, Negate(r)));
    }

    /// <summary>Quotient of integers with the non-performing divider.</summary>
    public static Nat CircIntDivNPF(AddCirc natAddCirc, Nat x1, Nat x2) => IntDivMod(x1, x2, true, natAddCirc).Item1;

    /// <summary>Quotient of integers with the restoring divider.</summary>
    public static Nat CircIntDivRST(AddCirc natAddCirc, Nat x1, Nat x2) => IntDivMod(x1, x2, false, natAddCirc).Item1;

    // ------------------------------------------------------------------
    // Sorting
    // ------------------------------------------------------------------

    /// <summary>
    /// Sorting network of insertion (bubble) form: cncGen(ternary) applied to a list of two
    /// values gives them in order; every adjacent pair is compared, from the first to the last,
    /// as often as needed.
    /// </summary>
    public static FSharpList<Nat> TernarySeqSorter(FSharpFunc<bool, FSharpFunc<FSharpList<Nat>, FSharpList<Nat>>> cncGen, bool ternary, FSharpList<Nat> x)
    {
      Nat[] v = ListModule.ToArray(x);
      FSharpFunc<FSharpList<Nat>, FSharpList<Nat>> cnc = cncGen.Invoke(ternary);
      for (int i = v.Length - 1; i > 0; i--)
        for (int j = 0; j < i; j++)
        {
          FSharpList<Nat> sorted = cnc.Invoke(ListModule.OfArray(new[] { v[j], v[j + 1] }));
          v[j] = sorted[0];
          v[j + 1] = sorted[1];
        }
      return ListModule.OfArray(v);
    }

    // ------------------------------------------------------------------
    // Closures whose other half is missing
    // ------------------------------------------------------------------

    [Serializable]
    internal sealed class BoolConstBuilder : FSharpFunc<bool, BoolExpr>
    {
      internal BoolConstBuilder() { }
      public override BoolExpr Invoke(bool b) => BoolExpr.NewBoolConst(b);
      internal static readonly BoolConstBuilder SharedBoolConstBuilder = new BoolConstBuilder();
    }

    [Serializable]
    internal sealed class BoolExprCircuitConverter : FSharpFunc<BoolExpr, BoolExpr>
    {
      internal BoolExprCircuitConverter() { }
      public override BoolExpr Invoke(BoolExpr b) => CircBoolExpr(b);
      internal static readonly BoolExprCircuitConverter SharedBoolExprCircuitConverter = new BoolExprCircuitConverter();
    }

    [Serializable]
    internal sealed class StringUnitClosure : FSharpFunc<string, Unit>
    {
      public FSharpFunc<string, Unit> Wrapped;
      internal StringUnitClosure(FSharpFunc<string, Unit> wrapped) { Wrapped = wrapped; }
      public override Unit Invoke(string second) => Wrapped.Invoke(second);
    }

    [Serializable]
    internal sealed class StringStringAdapter : FSharpFunc<string, string>
    {
      public FSharpFunc<string, string> Wrapped;
      internal StringStringAdapter(FSharpFunc<string, string> wrapped) { Wrapped = wrapped; }
      public override string Invoke(string input) => Wrapped.Invoke(input);
    }

    [Serializable]
    internal sealed class BoolCurry2Second : FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>>
    {
      public FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>> Target;
      internal BoolCurry2Second(FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>> target) { Target = target; }
      public override FSharpFunc<BoolExpr, Unit> Invoke(BoolExpr arg) => new BoolExprAction2(Target.Invoke(arg));
    }

    internal sealed partial class BoolCurry3First
    {
      public override FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, Unit>> Invoke(BoolExpr arg) => new BoolCurry2Second(Inner.Invoke(arg));
    }

    internal sealed partial class StringCurry3B
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal StringCurry3B(FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>> target) { Target = target; }
      public override FSharpFunc<string, FSharpFunc<string, Unit>> Invoke(string arg) => new StringCurry2B(Target.Invoke(arg));
    }

    [Serializable]
    internal sealed partial class ClaSubtractor
    {
      public FSharpFunc<PGOp, FSharpFunc<FSharpList<BoolPair>, IEnumerable<BoolPair>>> ppGen;
    }

    [Serializable]
    internal sealed partial class BoolToConstFunc
    {
      internal BoolToConstFunc() { }
    }

    internal sealed partial class CircuitGateLabel
    {
      /// <summary>The symbol of a gate, as in its dot node.</summary>
      public override string Invoke(CircuitGate g)
      {
        switch (g.Tag)
        {
          case CircuitGate.Tags.NOT: case CircuitGate.Tags.BvNOT: return "¬";
          case CircuitGate.Tags.AND: case CircuitGate.Tags.BvAND: return "∧";
          case CircuitGate.Tags.XOR: case CircuitGate.Tags.BvXOR: return "⊕";
          case CircuitGate.Tags.OR: case CircuitGate.Tags.BvOR: return "∨";
          case CircuitGate.Tags.HalfAdderGate: case CircuitGate.Tags.BvHA: return "HA";
          case CircuitGate.Tags.FullAdderGate: case CircuitGate.Tags.BvFA: return "FA";
          case CircuitGate.Tags.PropagateGate: return "PG";
          case CircuitGate.Tags.MultiplexerGate: return "MX";
          default: return "SW";
        }
      }
    }

    internal sealed partial class BoolExprText
    {
      public override string Invoke(BoolExpr e) => e.ToString();
    }

    internal sealed partial class BoolExprKey
    {
      public override string Invoke(BoolExpr e) => e.ToString();
    }

    internal sealed partial class BoolExprDisplay
    {
      public override string Invoke(BoolExpr e) => e.ToString();
    }

    internal sealed partial class BoolExprToString
    {
      public override string Invoke(BoolExpr e) => e.ToString();
    }
  }
}
