// The tests' simulator of leveled circuits: the values of all wires of a circuit, given its inputs.
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Cyvenia.Transform;
using static Cyvenia.Core.Expressions;
using static Cyvenia.Core.Global;
using static Cyvenia.Transform.CircuitSynthesis;

namespace Cyvenia.Tests.Transform
{
  using Nat = FSharpList<BoolExpr>;

  static class CircuitSimulation
  {
    /// <summary>Forgets all gates built so far; the next circuit starts from an empty netlist.</summary>
    public static void ResetNetlist()
    {
      CircuitSynthesis.Netlist = new List<Tuple<CircuitGate, Nat>>();
      CircuitSynthesis.OutputsOfGate = new Dictionary<CircuitGate, Nat>(HashIdentity.Structural<CircuitGate>());
      CircuitSynthesis.WireCount = 0;
    }

    /// <summary>The values of a gate's outputs, its input wires valued by val.</summary>
    static FSharpList<bool> EvalGate(Func<BoolExpr, bool> val, CircuitGate g)
    {
      FSharpList<bool> one(bool b) => FSharpList<bool>.Cons(b, FSharpList<bool>.Empty);
      FSharpList<bool> two(bool c, bool s) => ListModule.OfArray(new[] { c, s });
      FSharpList<bool> map2(Nat a, Nat b, Func<bool, bool, bool> f) =>
        ListModule.Map2(FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, bool>>.FromConverter(x => FSharpFunc<BoolExpr, bool>.FromConverter(y => f(val(x), val(y)))), a, b);
      FSharpList<bool> addBits(Nat a, Nat b, bool c)
      {
        List<bool> sum = new List<bool>();
        FSharpList<BoolExpr> rb = b;
        foreach (BoolExpr x in a)
        {
          bool xa = val(x), xb = val(rb.Head);
          rb = rb.Tail;
          sum.Add(xa ^ xb ^ c);
          c = (xa && xb) || (xa && c) || (xb && c);
        }
        sum.Add(c);
        return ListModule.OfSeq(sum);
      }
      switch (g)
      {
        case CircuitGate.NOT x: return one(!val(x.item));
        case CircuitGate.AND x: return one(val(x.item1) && val(x.item2));
        case CircuitGate.XOR x: return one(val(x.item1) ^ val(x.item2));
        case CircuitGate.OR x: return one(val(x.item1) || val(x.item2));
        case CircuitGate.HalfAdderGate x:
          {
            bool a = val(x.item1), b = val(x.item2);
            return two(a && b, a ^ b);
          }
        case CircuitGate.FullAdderGate x:
          {
            bool a = val(x.item1), b = val(x.item2), c = val(x.item3);
            return two((a && b) || (a && c) || (b && c), a ^ b ^ c);
          }
        case CircuitGate.PropagateGate x:
          {
            bool gL = val(x.item1), pL = val(x.item2), gH = val(x.item3), pH = val(x.item4);
            return two(gH || (pH && gL), pL && pH);
          }
        case CircuitGate.BvNOT x: return ListModule.Map(FSharpFunc<BoolExpr, bool>.FromConverter(b => !val(b)), x.item);
        case CircuitGate.BvAND x: return map2(x.item1, x.item2, (a, b) => a && b);
        case CircuitGate.BvXOR x: return map2(x.item1, x.item2, (a, b) => a ^ b);
        case CircuitGate.BvOR x: return map2(x.item1, x.item2, (a, b) => a || b);
        case CircuitGate.BvHA x: return addBits(x.item1, x.item2, false);
        case CircuitGate.BvFA x: return addBits(x.item1, x.item2, val(x.item3));
        case CircuitGate.MultiplexerGate x:
          return ListModule.Map(FSharpFunc<BoolExpr, bool>.FromConverter(b => val(b)), val(x.item1) ? x.item3 : x.item2);
        default:
          {
            CircuitGate.SwitchGate s = (CircuitGate.SwitchGate)g;
            Nat first = val(s.item1) ? s.item3 : s.item2, second = val(s.item1) ? s.item2 : s.item3;
            return ListModule.Map(FSharpFunc<BoolExpr, bool>.FromConverter(b => val(b)), ListModule.Append(first, second));
          }
      }
    }

    /// <summary>
    /// Simulates a leveled circuit: the values of all its wires, given the values of its inputs
    /// in env (constants are valued by themselves).
    /// </summary>
    public static FSharpMap<BoolExpr, bool> SimulateLeveledCircuit(CircuitSynthesis.LeveledCircuit c, FSharpMap<BoolExpr, bool> env)
    {
      FSharpMap<BoolExpr, bool> values = env;
      bool val(BoolExpr w)
      {
        if (w is BoolExpr.BoolConst bc) return bc.item;
        FSharpOption<bool> v = MapModule.TryFind(w, values);
        return v != null ? v.Value : ExternalError<bool>("Circuit Synthesis: the wire " + w.ToString() + " has no value");
      }
      foreach (FSharpSet<Tuple<CircuitGate, Nat>> level in c.levels)
        foreach (Tuple<CircuitGate, Nat> g in level)
        {
          FSharpList<bool> outs = EvalGate(val, g.Item1);
          FSharpList<BoolExpr> ws = g.Item2;
          foreach (bool b in outs)
          {
            values = values.Add(ws.Head, b);
            ws = ws.Tail;
          }
        }
      return values;
    }

  }
}
