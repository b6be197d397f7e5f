/*
 * Turns a bit-vector expression into a list of circuit bits, one BoolExpr per position, with index
 * 0 as the least significant bit. It does this by recursing over the expression tree. Bitwise
 * operators add gates through AddNewGate, one position at a time. Width changes pad or cut at the
 * high end, and selections become MX gates. Tags with no circuit form are sent to ExternalError.
 */
using System;
using System.Linq;
using static Cyvenia.Core.Expressions;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using static Cyvenia.Core.Global;

namespace Cyvenia.Transform
{
  public static partial class CircuitSynthesis
  {
    public static FSharpList<BoolExpr> CircBtvExpr(BtvExpr expr)
    {
      // Pads the high end with fill up to width, or keeps only bits 0 to width-1. For example,
      // three bits at width 5 gain two fills, and at width 2 keep bits 0 and 1.
      FSharpList<BoolExpr> Resize(FSharpList<BoolExpr> bits, int width, BoolExpr fill)
      {
        if (bits.Length < width)
          return ListModule.Append(bits, ListModule.Replicate(width - bits.Length, fill));
        return bits.GetSlice(FSharpOption<int>.Some(0), FSharpOption<int>.Some(width - 1));
      }

      // Builds one gate for each index and keeps only that gate's first output. The caller's left
      // operand sets count, so any right operand must be at least that long.
      FSharpList<BoolExpr> GateEach(int count, Func<int, CircuitGate> gateAt)
      {
        ListCollector<BoolExpr> collector = new ListCollector<BoolExpr>();
        for (int j = 0; j < count; j++)
          collector.Add(AddNewGate(gateAt(j))[0]);
        return collector.Close();
      }

      switch (expr.Tag)
      {
        case BtvExpr.Tags.BtvVar:
        {
          BtvExpr.BtvVar btvVar = (BtvExpr.BtvVar)expr;
          FSharpOption<int> length = btvVar.Item2;
          // An empty option means the variable's width is unknown, so the bits cannot be
          // enumerated.
          if (length == null)
          {
            return ExternalError<FSharpList<BoolExpr>>($"Circuit Synthesis: {expr} has no finite type");
          }
          ListCollector<BoolExpr> listCollector = new ListCollector<BoolExpr>();
          int width = length.Value;
          for (int i = 0; i < width; i++)
            listCollector.Add(BoolExpr.NewBoolBitOfBtv(expr, i));
          return listCollector.Close();
        }
        case BtvExpr.Tags.BtvConst:
          // The constant is reversed because it holds its most significant bit first, and this
          // list puts the least significant bit first.
          return ListModule.Map(BoolConstBuilder.SharedBoolConstBuilder, ListModule.Reverse(((BtvExpr.BtvConst)expr).Item));
        case BtvExpr.Tags.BtvOfNat:
        {
          BtvExpr.BtvOfNat ofNat = (BtvExpr.BtvOfNat)expr;
          int width = ofNat.Item2;
          FSharpList<BoolExpr> bits = CircNatExpr(ofNat.Item1);
          // Natural numbers are zero-extended.
          return Resize(bits, width, BoolExpr.NewBoolConst(false));
        }
        case BtvExpr.Tags.BtvOfInt:
        {
          BtvExpr.BtvOfInt ofInt = (BtvExpr.BtvOfInt)expr;
          int width = ofInt.Item2;
          FSharpList<BoolExpr> bits = CircIntExpr(ofInt.Item1);
          // The sign is the highest bit, so this expects CircIntExpr to return at least one bit.
          // Widening copies the sign into the new positions.
          BoolExpr sign = bits[bits.Length - 1];
          return Resize(bits, width, sign);
        }
        case BtvExpr.Tags.BtvOfBoolTup:
          // The tuple is reversed so its last element lands at position 0, in the same way as
          // BtvConst.
          return ListModule.Map(BoolExprCircuitConverter.SharedBoolExprCircuitConverter, ListModule.Reverse(((BtvExpr.BtvOfBoolTup)expr).Item));
        case BtvExpr.Tags.BtvOfBoolArr:
          return ExternalError<FSharpList<BoolExpr>>("array/tuple access will be implemented soon");
        case BtvExpr.Tags.BtvNeg:
        {
          FSharpList<BoolExpr> bits = CircBtvExpr(((BtvExpr.BtvNeg)expr).Item);
          return GateEach(bits.Length, j => CircuitGate.NewNOT(bits[j]));
        }
        case BtvExpr.Tags.BtvConj:
        {
          BtvExpr.BtvConj conj = (BtvExpr.BtvConj)expr;
          FSharpList<BoolExpr> left = CircBtvExpr(conj.Item1);
          FSharpList<BoolExpr> right = CircBtvExpr(conj.Item2);
          return GateEach(left.Length, j => CircuitGate.NewAND(left[j], right[j]));
        }
        case BtvExpr.Tags.BtvDisj:
        {
          BtvExpr.BtvDisj disj = (BtvExpr.BtvDisj)expr;
          FSharpList<BoolExpr> left = CircBtvExpr(disj.Item1);
          FSharpList<BoolExpr> right = CircBtvExpr(disj.Item2);
          return GateEach(left.Length, j => CircuitGate.NewOR(left[j], right[j]));
        }
        case BtvExpr.Tags.BtvImpl:
        {
          BtvExpr.BtvImpl impl = (BtvExpr.BtvImpl)expr;
          FSharpList<BoolExpr> left = CircBtvExpr(impl.Item1);
          FSharpList<BoolExpr> right = CircBtvExpr(impl.Item2);
          // Implication is built as NOT left OR right, one bit at a time, using two gates per
          // position.
          FSharpList<BoolExpr> negated = GateEach(left.Length, j => CircuitGate.NewNOT(left[j]));
          return GateEach(left.Length, j => CircuitGate.NewOR(negated[j], right[j]));
        }
        case BtvExpr.Tags.BtvEqv:
        {
          BtvExpr.BtvEqv eqv = (BtvExpr.BtvEqv)expr;
          FSharpList<BoolExpr> left = CircBtvExpr(eqv.Item1);
          FSharpList<BoolExpr> right = CircBtvExpr(eqv.Item2);
          // Equivalence is built as XOR followed by NOT, so each output bit is true where the two
          // operands agree.
          FSharpList<BoolExpr> differs = GateEach(left.Length, j => CircuitGate.NewXOR(left[j], right[j]));
          return GateEach(left.Length, j => CircuitGate.NewNOT(differs[j]));
        }
        case BtvExpr.Tags.BtvAppend:
        {
          BtvExpr.BtvAppend append = (BtvExpr.BtvAppend)expr;
          // The bits of Item2 come first, which puts them at the low positions.
          return ListModule.Append(CircBtvExpr(append.Item2), CircBtvExpr(append.Item1));
        }
        case BtvExpr.Tags.BtvSegment:
        {
          BtvExpr.BtvSegment segment = (BtvExpr.BtvSegment)expr;
          // The slice runs from Item3 (low) up to Item2 (high), both inclusive. For example, Item2
          // = 7 and Item3 = 4 gives bits 4 to 7, four in all.
          return CircBtvExpr(segment.Item1).GetSlice(FSharpOption<int>.Some(segment.Item3), FSharpOption<int>.Some(segment.Item2));
        }
        case BtvExpr.Tags.BtvReverse:
          return ListModule.Reverse(CircBtvExpr(((BtvExpr.BtvReverse)expr).Item));
        case BtvExpr.Tags.BtvReplicate:
        {
          BtvExpr.BtvReplicate replicate = (BtvExpr.BtvReplicate)expr;
          int count = replicate.Item2;
          // The one bit is computed once and shared by every position. A count of zero or less
          // gives an empty list.
          BoolExpr bit = CircBoolExpr(replicate.Item1);
          ListCollector<BoolExpr> listCollector = new ListCollector<BoolExpr>();
          for (int i = 1; i <= count; i++)
            listCollector.Add(bit);
          return listCollector.Close();
        }
        case BtvExpr.Tags.BtvZeroAdjust:
        {
          BtvExpr.BtvZeroAdjust zeroAdjust = (BtvExpr.BtvZeroAdjust)expr;
          int width = zeroAdjust.Item1;
          FSharpList<BoolExpr> bits = CircBtvExpr(zeroAdjust.Item2);
          return Resize(bits, width, BoolExpr.NewBoolConst(false));
        }
        case BtvExpr.Tags.BtvSignAdjust:
        {
          BtvExpr.BtvSignAdjust signAdjust = (BtvExpr.BtvSignAdjust)expr;
          int width = signAdjust.Item1;
          FSharpList<BoolExpr> bits = CircBtvExpr(signAdjust.Item2);
          BoolExpr sign = bits[bits.Length - 1];
          return Resize(bits, width, sign);
        }
        case BtvExpr.Tags.BtvIte:
        {
          BtvExpr.BtvIte ite = (BtvExpr.BtvIte)expr;
          BoolExpr condition = CircBoolExpr(ite.Item1);
          FSharpList<BoolExpr> thenBits = CircBtvExpr(ite.Item2);
          FSharpList<BoolExpr> elseBits = CircBtvExpr(ite.Item3);
          // The else bits come before the then bits. BtvCase uses the same order, putting its
          // fallback before the bits of the case.
          return AddNewGate(CircuitGate.NewMX(condition, elseBits, thenBits));
        }
        case BtvExpr.Tags.BtvCase:
        {
          BtvExpr.BtvCase btvCase = (BtvExpr.BtvCase)expr;
          FSharpList<Tuple<BoolExpr, BtvExpr>> cases = btvCase.Item1;
          FSharpList<BoolExpr> result = CircBtvExpr(btvCase.Item2);
          // Walking the cases from last to first wraps the fallback so that earlier cases end up
          // outermost and so take priority. For example, with cases (c1,e1) and (c2,e2) and
          // fallback d, the result is MX(c1, MX(c2, d, e2), e1).
          for (int i = cases.Length - 1; i >= 0; i--)
          {
            Tuple<BoolExpr, BtvExpr> entry = cases[i];
            BoolExpr condition = CircBoolExpr(entry.Item1);
            FSharpList<BoolExpr> bits = CircBtvExpr(entry.Item2);
            result = AddNewGate(CircuitGate.NewMX(condition, result, bits));
          }
          return result;
        }
        case BtvExpr.Tags.BtvTupAcc:
        case BtvExpr.Tags.BtvArrAcc:
          return ExternalError<FSharpList<BoolExpr>>("array/tuple access will be implemented soon");
        // Any other tag has no circuit form here and is reported as having no finite type.
        default:
          return ExternalError<FSharpList<BoolExpr>>($"Circuit Synthesis: {expr} has no finite type");
      }
    }
  }
}
