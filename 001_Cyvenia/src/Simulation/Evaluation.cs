// Cyvenia.Simulation.Evaluation: the values of expressions in one instant of a simulation, under
// the values of the variables in that instant (booleans, naturals and integers as BigInteger,
// reals as double, bitvectors as lists of bits with the most significant bit first).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Numerics;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Cyvenia.Core;
using static Cyvenia.Core.Expressions;
using QName = Cyvenia.Core.Names.QName;
using QType = Cyvenia.Core.Types.QType;

namespace Cyvenia.Simulation
{
    public static class Evaluation
    {
        /// <summary>Print also the hidden variables (locals, labels, flags and abbreviations) of a part.</summary>
        public static bool PrintHiddenFlag = false;

        internal static Exception CannotEvaluate(object e) =>
            new Global.TodoException("simulation cannot evaluate " + e.ToString());

        /// <summary>The value of a variable of type ty that is not assigned and keeps no value.</summary>
        public static object DefaultValue(QType ty)
        {
            switch (ty.Tag)
            {
                case QType.Tags.Qbool: return false;
                case QType.Tags.Qbtv:
                    {
                        FSharpOption<int> n = ((QType.Qbtv)ty).item;
                        return ListModule.Replicate(n == null ? 0 : n.Value, false);
                    }
                case QType.Tags.Qreal: return 0.0;
                case QType.Tags.Qnat:
                case QType.Tags.Qint: return BigInteger.Zero;
                default: throw CannotEvaluate(ty);
            }
        }

        static object Lookup(Dictionary<QName, object> env, QName x, QType ty)
        {
            object v;
            return env.TryGetValue(x, out v) ? v : DefaultValue(ty);
        }

        internal static BigInteger Nat(FSharpList<bool> bl) => BigInteger.Parse(StaticEvaluation.BL2NatDecStr(bl), CultureInfo.InvariantCulture);
        internal static BigInteger Int(FSharpList<bool> bl) => BigInteger.Parse(StaticEvaluation.BL2IntDecStrSign("", "-", bl), CultureInfo.InvariantCulture);

        public static bool EvalBool(Dictionary<QName, object> env, BoolExpr b)
        {
            switch (b.Tag)
            {
                case BoolExpr.Tags.BoolVar: return (bool)Lookup(env, ((BoolExpr.BoolVar)b).item, QType.Qbool);
                case BoolExpr.Tags.BoolConst: return ((BoolExpr.BoolConst)b).item;
                case BoolExpr.Tags.BoolNeg: return !EvalBool(env, ((BoolExpr.BoolNeg)b).item);
                case BoolExpr.Tags.BoolConj: { var c = (BoolExpr.BoolConj)b; return EvalBool(env, c.item1) && EvalBool(env, c.item2); }
                case BoolExpr.Tags.BoolDisj: { var c = (BoolExpr.BoolDisj)b; return EvalBool(env, c.item1) || EvalBool(env, c.item2); }
                case BoolExpr.Tags.BoolImpl: { var c = (BoolExpr.BoolImpl)b; return !EvalBool(env, c.item1) || EvalBool(env, c.item2); }
                case BoolExpr.Tags.BoolEqu: { var c = (BoolExpr.BoolEqu)b; return EvalBool(env, c.item1) == EvalBool(env, c.item2); }
                case BoolExpr.Tags.BtvEqu: { var c = (BoolExpr.BtvEqu)b; return EvalBtv(env, c.item1).Equals(EvalBtv(env, c.item2)); }
                case BoolExpr.Tags.NatEqu: { var c = (BoolExpr.NatEqu)b; return EvalNat(env, c.item1) == EvalNat(env, c.item2); }
                case BoolExpr.Tags.NatLes: { var c = (BoolExpr.NatLes)b; return EvalNat(env, c.item1) < EvalNat(env, c.item2); }
                case BoolExpr.Tags.NatLeq: { var c = (BoolExpr.NatLeq)b; return EvalNat(env, c.item1) <= EvalNat(env, c.item2); }
                case BoolExpr.Tags.IntEqu: { var c = (BoolExpr.IntEqu)b; return EvalInt(env, c.item1) == EvalInt(env, c.item2); }
                case BoolExpr.Tags.IntLes: { var c = (BoolExpr.IntLes)b; return EvalInt(env, c.item1) < EvalInt(env, c.item2); }
                case BoolExpr.Tags.IntLeq: { var c = (BoolExpr.IntLeq)b; return EvalInt(env, c.item1) <= EvalInt(env, c.item2); }
                case BoolExpr.Tags.RealEqu: { var c = (BoolExpr.RealEqu)b; return EvalReal(env, c.item1) == EvalReal(env, c.item2); }
                case BoolExpr.Tags.RealLes: { var c = (BoolExpr.RealLes)b; return EvalReal(env, c.item1) < EvalReal(env, c.item2); }
                case BoolExpr.Tags.RealLeq: { var c = (BoolExpr.RealLeq)b; return EvalReal(env, c.item1) <= EvalReal(env, c.item2); }
                case BoolExpr.Tags.BoolBitOfBtv:
                    {
                        // bit i counted from the least significant bit
                        var c = (BoolExpr.BoolBitOfBtv)b;
                        FSharpList<bool> bits = EvalBtv(env, c.item1);
                        return ListModule.Item(bits.Length - 1 - c.item2, bits);
                    }
                case BoolExpr.Tags.BoolIte: { var c = (BoolExpr.BoolIte)b; return EvalBool(env, c.item1) ? EvalBool(env, c.item2) : EvalBool(env, c.item3); }
                case BoolExpr.Tags.BoolCase:
                    {
                        var c = (BoolExpr.BoolCase)b;
                        foreach (Tuple<BoolExpr, BoolExpr> gc in c.item1)
                            if (EvalBool(env, gc.Item1)) return EvalBool(env, gc.Item2);
                        return EvalBool(env, c.item2);
                    }
                default: throw CannotEvaluate(b);
            }
        }

        public static BigInteger EvalNat(Dictionary<QName, object> env, NatExpr n)
        {
            switch (n.Tag)
            {
                case NatExpr.Tags.NatVar: return (BigInteger)Lookup(env, ((NatExpr.NatVar)n).item1, QType.NewQnat(null));
                case NatExpr.Tags.NatConst: return Nat(((NatExpr.NatConst)n).item);
                case NatExpr.Tags.NatOfBtv: return Nat(EvalBtv(env, ((NatExpr.NatOfBtv)n).item));
                case NatExpr.Tags.IntAbs: return BigInteger.Abs(EvalInt(env, ((NatExpr.IntAbs)n).item));
                case NatExpr.Tags.NatAdd: { var c = (NatExpr.NatAdd)n; return EvalNat(env, c.item1) + EvalNat(env, c.item2); }
                case NatExpr.Tags.NatSub: { var c = (NatExpr.NatSub)n; return BigInteger.Max(BigInteger.Zero, EvalNat(env, c.item1) - EvalNat(env, c.item2)); }
                case NatExpr.Tags.NatMul: { var c = (NatExpr.NatMul)n; return EvalNat(env, c.item1) * EvalNat(env, c.item2); }
                case NatExpr.Tags.NatDiv: { var c = (NatExpr.NatDiv)n; return EvalNat(env, c.item1) / EvalNat(env, c.item2); }
                case NatExpr.Tags.NatMod: { var c = (NatExpr.NatMod)n; return EvalNat(env, c.item1) % EvalNat(env, c.item2); }
                case NatExpr.Tags.NatExp: { var c = (NatExpr.NatExp)n; return BigInteger.Pow(EvalNat(env, c.item1), (int)EvalNat(env, c.item2)); }
                case NatExpr.Tags.NatIte: { var c = (NatExpr.NatIte)n; return EvalBool(env, c.item1) ? EvalNat(env, c.item2) : EvalNat(env, c.item3); }
                case NatExpr.Tags.NatCase:
                    {
                        var c = (NatExpr.NatCase)n;
                        foreach (Tuple<BoolExpr, NatExpr> gc in c.item1)
                            if (EvalBool(env, gc.Item1)) return EvalNat(env, gc.Item2);
                        return EvalNat(env, c.item2);
                    }
                default: throw CannotEvaluate(n);
            }
        }

        public static BigInteger EvalInt(Dictionary<QName, object> env, IntExpr i)
        {
            switch (i.Tag)
            {
                case IntExpr.Tags.IntVar: return (BigInteger)Lookup(env, ((IntExpr.IntVar)i).item1, QType.NewQint(null));
                case IntExpr.Tags.IntConst: return Int(((IntExpr.IntConst)i).item);
                case IntExpr.Tags.IntOfNat: return EvalNat(env, ((IntExpr.IntOfNat)i).item);
                case IntExpr.Tags.IntOfBtv: return Int(EvalBtv(env, ((IntExpr.IntOfBtv)i).item));
                case IntExpr.Tags.IntAdd: { var c = (IntExpr.IntAdd)i; return EvalInt(env, c.item1) + EvalInt(env, c.item2); }
                case IntExpr.Tags.IntSub: { var c = (IntExpr.IntSub)i; return EvalInt(env, c.item1) - EvalInt(env, c.item2); }
                case IntExpr.Tags.IntMul: { var c = (IntExpr.IntMul)i; return EvalInt(env, c.item1) * EvalInt(env, c.item2); }
                case IntExpr.Tags.IntDiv: { var c = (IntExpr.IntDiv)i; return EvalInt(env, c.item1) / EvalInt(env, c.item2); }
                case IntExpr.Tags.IntMod: { var c = (IntExpr.IntMod)i; return EvalInt(env, c.item1) % EvalInt(env, c.item2); }
                case IntExpr.Tags.IntIte: { var c = (IntExpr.IntIte)i; return EvalBool(env, c.item1) ? EvalInt(env, c.item2) : EvalInt(env, c.item3); }
                case IntExpr.Tags.IntCase:
                    {
                        var c = (IntExpr.IntCase)i;
                        foreach (Tuple<BoolExpr, IntExpr> gc in c.item1)
                            if (EvalBool(env, gc.Item1)) return EvalInt(env, gc.Item2);
                        return EvalInt(env, c.item2);
                    }
                default: throw CannotEvaluate(i);
            }
        }

        public static double EvalReal(Dictionary<QName, object> env, RealExpr r)
        {
            switch (r.Tag)
            {
                case RealExpr.Tags.RealVar: return (double)Lookup(env, ((RealExpr.RealVar)r).item, QType.Qreal);
                case RealExpr.Tags.RealConst: return ((RealExpr.RealConst)r).item;
                case RealExpr.Tags.RealOfNat: return (double)EvalNat(env, ((RealExpr.RealOfNat)r).item);
                case RealExpr.Tags.RealOfInt: return (double)EvalInt(env, ((RealExpr.RealOfInt)r).item);
                case RealExpr.Tags.RealAdd: { var c = (RealExpr.RealAdd)r; return EvalReal(env, c.item1) + EvalReal(env, c.item2); }
                case RealExpr.Tags.RealSub: { var c = (RealExpr.RealSub)r; return EvalReal(env, c.item1) - EvalReal(env, c.item2); }
                case RealExpr.Tags.RealMul: { var c = (RealExpr.RealMul)r; return EvalReal(env, c.item1) * EvalReal(env, c.item2); }
                case RealExpr.Tags.RealDiv: { var c = (RealExpr.RealDiv)r; return EvalReal(env, c.item1) / EvalReal(env, c.item2); }
                case RealExpr.Tags.RealIte: { var c = (RealExpr.RealIte)r; return EvalBool(env, c.item1) ? EvalReal(env, c.item2) : EvalReal(env, c.item3); }
                default: throw CannotEvaluate(r);
            }
        }

        static FSharpList<bool> Bitwise(FSharpList<bool> a, FSharpList<bool> b, Func<bool, bool, bool> f) =>
            ListModule.Map2(FSharpFunc<bool, FSharpFunc<bool, bool>>.FromConverter(x => FSharpFunc<bool, bool>.FromConverter(y => f(x, y))), a, b);

        public static FSharpList<bool> EvalBtv(Dictionary<QName, object> env, BtvExpr b)
        {
            switch (b.Tag)
            {
                case BtvExpr.Tags.BtvVar: { var c = (BtvExpr.BtvVar)b; return (FSharpList<bool>)Lookup(env, c.item1, QType.NewQbtv(c.item2)); }
                case BtvExpr.Tags.BtvConst: return ((BtvExpr.BtvConst)b).item;
                case BtvExpr.Tags.BtvNeg: return ListModule.Map(FSharpFunc<bool, bool>.FromConverter(x => !x), EvalBtv(env, ((BtvExpr.BtvNeg)b).item));
                case BtvExpr.Tags.BtvConj: { var c = (BtvExpr.BtvConj)b; return Bitwise(EvalBtv(env, c.item1), EvalBtv(env, c.item2), (x, y) => x && y); }
                case BtvExpr.Tags.BtvDisj: { var c = (BtvExpr.BtvDisj)b; return Bitwise(EvalBtv(env, c.item1), EvalBtv(env, c.item2), (x, y) => x || y); }
                case BtvExpr.Tags.BtvAppend: { var c = (BtvExpr.BtvAppend)b; return ListModule.Append(EvalBtv(env, c.item1), EvalBtv(env, c.item2)); }
                case BtvExpr.Tags.BtvIte: { var c = (BtvExpr.BtvIte)b; return EvalBool(env, c.item1) ? EvalBtv(env, c.item2) : EvalBtv(env, c.item3); }
                default: throw CannotEvaluate(b);
            }
        }

        public static object EvalExpr(Dictionary<QName, object> env, Expr e)
        {
            switch (e.Tag)
            {
                case Expr.Tags.Ebool: return EvalBool(env, ((Expr.Ebool)e).item);
                case Expr.Tags.Ebtv: return EvalBtv(env, ((Expr.Ebtv)e).item);
                case Expr.Tags.Enat: return EvalNat(env, ((Expr.Enat)e).item);
                case Expr.Tags.Eint: return EvalInt(env, ((Expr.Eint)e).item);
                case Expr.Tags.Ereal: return EvalReal(env, ((Expr.Ereal)e).item);
                default: throw CannotEvaluate(e);
            }
        }

        /// <summary>The text of a value: true/false, decimal numbers, 0b... for bitvectors.</summary>
        public static string Value2Str(object v)
        {
            if (v is bool bv) return bv ? "true" : "false";
            if (v is double d) return d.ToString(Global.NumCulture);
            if (v is FSharpList<bool> bits)
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder("0b");
                foreach (bool x in bits) sb.Append(x ? '1' : '0');
                return sb.ToString();
            }
            return v.ToString();
        }
    }
}
