// Cyvenia.Simulation.Evaluation: the values of expressions in one instant of a simulation, under
// the values of the variables in that instant (booleans, naturals and integers as BigInteger,
// reals as double, bitvectors as lists of bits with the most significant bit first, arrays as
// lists of their elements' values, tuples as arrays of their components' values).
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
    /// <summary>
    /// Every evaluator takes env, the map from variable names to values in the current instant, and
    /// recurses over the expression tree. The typed evaluators call one another for conversions,
    /// comparisons, conditions and accesses, and EvalExpr picks one by the kind of expression.
    /// Values stored in env must already have the representation of their type, or the casts in the
    /// evaluators throw InvalidCastException.
    /// </summary>
    public static class Evaluation
    {
        /// <summary>Print also the hidden variables (locals, labels, flags and abbreviations) of a part.</summary>
        public static bool PrintHiddenFlag = false;

        /// <summary>
        /// Returns the exception rather than throwing it, so callers write "throw
        /// CannotEvaluate(x)" and the compiler sees that each switch default ends there.
        /// </summary>
        internal static Exception CannotEvaluate(object e) =>
            new Global.TodoException("simulation cannot evaluate " + e.ToString());

        /// <summary>The value of a variable of type ty that is not assigned and keeps no value.</summary>
        public static object DefaultValue(QType ty)
        {
            // Arrays and tuples recurse into their element and component types, so nested types
            // get nested defaults.
            switch (ty.Tag)
            {
                case QType.Tags.Qbool: return false;
                case QType.Tags.Qbtv:
                    {
                        // The width is optional; a missing width gives an empty bit list, and a
                        // width of 4 gives four false bits, printed by Value2Str as 0b0000.
                        FSharpOption<int> n = ((QType.Qbtv)ty).item;
                        return ListModule.Replicate(n == null ? 0 : n.Value, false);
                    }
                case QType.Tags.Qreal: return 0.0;
                case QType.Tags.Qnat:
                // Naturals and integers share one representation, so both default to BigInteger
                // zero.
                case QType.Tags.Qint: return BigInteger.Zero;
                case QType.Tags.Qarr:
                    {
                        // Initialize calls DefaultValue once per index, so each element gets its
                        // own value; an array of 3 booleans becomes [false; false; false].
                        Tuple<int, QType> c = ((QType.Qarr)ty).item;
                        return ListModule.Initialize(c.Item1, FSharpFunc<int, object>.FromConverter(i => DefaultValue(c.Item2)));
                    }
                // Components keep their order, so a tuple of a boolean and an integer defaults to
                // the array {false, 0}.
                case QType.Tags.Qtup: return System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(((QType.Qtup)ty).item, DefaultValue));
                default: throw CannotEvaluate(ty);
            }
        }

        /// <summary>
        /// The type is used only when the name is absent from env; a stored value is returned as it
        /// is, whatever the type argument says.
        /// </summary>
        static object Lookup(Dictionary<QName, object> env, QName x, QType ty)
        {
            object v;
            return env.TryGetValue(x, out v) ? v : DefaultValue(ty);
        }

        /// <summary>
        /// Both conversions go through decimal text from StaticEvaluation and parse it with the
        /// invariant culture, so the result does not depend on the thread's culture settings.
        /// </summary>
        internal static BigInteger Nat(FSharpList<bool> bl) => BigInteger.Parse(StaticEvaluation.BL2NatDecStr(bl), CultureInfo.InvariantCulture);
        internal static BigInteger Int(FSharpList<bool> bl) => BigInteger.Parse(StaticEvaluation.BL2IntDecStrSign("", "-", bl), CultureInfo.InvariantCulture);

        public static bool EvalBool(Dictionary<QName, object> env, BoolExpr b)
        {
            // The C# operators && and || short-circuit, so in a conjunction, disjunction or
            // implication the right operand is not evaluated, and cannot throw, when the left one
            // already decides the result.
            switch (b.Tag)
            {
                case BoolExpr.Tags.BoolVar: return (bool)Lookup(env, ((BoolExpr.BoolVar)b).item, QType.Qbool);
                case BoolExpr.Tags.BoolConst: return ((BoolExpr.BoolConst)b).item;
                case BoolExpr.Tags.BoolNeg: return !EvalBool(env, ((BoolExpr.BoolNeg)b).item);
                case BoolExpr.Tags.BoolConj: { var c = (BoolExpr.BoolConj)b; return EvalBool(env, c.item1) && EvalBool(env, c.item2); }
                case BoolExpr.Tags.BoolDisj: { var c = (BoolExpr.BoolDisj)b; return EvalBool(env, c.item1) || EvalBool(env, c.item2); }
                // Implication as (not a) or b: with a false the result is true and b is never
                // evaluated.
                case BoolExpr.Tags.BoolImpl: { var c = (BoolExpr.BoolImpl)b; return !EvalBool(env, c.item1) || EvalBool(env, c.item2); }
                case BoolExpr.Tags.BoolEqu: { var c = (BoolExpr.BoolEqu)b; return EvalBool(env, c.item1) == EvalBool(env, c.item2); }
                // F# lists compare element by element, so two bitvectors are equal only with the
                // same length and the same bits; 0b1 and 0b01 are unequal although they denote the
                // same number.
                case BoolExpr.Tags.BtvEqu: { var c = (BoolExpr.BtvEqu)b; return EvalBtv(env, c.item1).Equals(EvalBtv(env, c.item2)); }
                case BoolExpr.Tags.NatEqu: { var c = (BoolExpr.NatEqu)b; return EvalNat(env, c.item1) == EvalNat(env, c.item2); }
                case BoolExpr.Tags.NatLes: { var c = (BoolExpr.NatLes)b; return EvalNat(env, c.item1) < EvalNat(env, c.item2); }
                case BoolExpr.Tags.NatLeq: { var c = (BoolExpr.NatLeq)b; return EvalNat(env, c.item1) <= EvalNat(env, c.item2); }
                case BoolExpr.Tags.IntEqu: { var c = (BoolExpr.IntEqu)b; return EvalInt(env, c.item1) == EvalInt(env, c.item2); }
                case BoolExpr.Tags.IntLes: { var c = (BoolExpr.IntLes)b; return EvalInt(env, c.item1) < EvalInt(env, c.item2); }
                case BoolExpr.Tags.IntLeq: { var c = (BoolExpr.IntLeq)b; return EvalInt(env, c.item1) <= EvalInt(env, c.item2); }
                // Plain double comparison: NaN is never equal to anything, itself included, and
                // every ordering with NaN is false.
                case BoolExpr.Tags.RealEqu: { var c = (BoolExpr.RealEqu)b; return EvalReal(env, c.item1) == EvalReal(env, c.item2); }
                case BoolExpr.Tags.RealLes: { var c = (BoolExpr.RealLes)b; return EvalReal(env, c.item1) < EvalReal(env, c.item2); }
                case BoolExpr.Tags.RealLeq: { var c = (BoolExpr.RealLeq)b; return EvalReal(env, c.item1) <= EvalReal(env, c.item2); }
                case BoolExpr.Tags.BoolBitOfBtv:
                    {
                        // bit i counted from the least significant bit
                        var c = (BoolExpr.BoolBitOfBtv)b;
                        // The bits are stored most significant first, so the index is mirrored:
                        // for the 4 bits 1011 and index 0, position 4 - 1 - 0 = 3 is read, the
                        // least significant bit. An index at or beyond the width makes the
                        // position negative, and ListModule.Item throws.
                        FSharpList<bool> bits = EvalBtv(env, c.item1);
                        return ListModule.Item(bits.Length - 1 - c.item2, bits);
                    }
                case BoolExpr.Tags.BoolArrAcc: { var c = (BoolExpr.BoolArrAcc)b; return (bool)ArrAcc(env, c.item1, c.item2); }
                case BoolExpr.Tags.BoolTupAcc: { var c = (BoolExpr.BoolTupAcc)b; return (bool)TupAcc(env, c.item1, c.item2); }
                // F# generic equality compares the two object arrays component by component,
                // recursing into nested lists, arrays and numbers; object[].Equals would compare
                // only references.
                case BoolExpr.Tags.TupEqu: { var c = (BoolExpr.TupEqu)b; return LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(EvalTup(env, c.item1), EvalTup(env, c.item2)); }
                case BoolExpr.Tags.BoolIte: { var c = (BoolExpr.BoolIte)b; return EvalBool(env, c.item1) ? EvalBool(env, c.item2) : EvalBool(env, c.item3); }
                case BoolExpr.Tags.BoolCase:
                    {
                        var c = (BoolExpr.BoolCase)b;
                        // Guards are tried in list order; the first true one decides, and later
                        // guards are not evaluated. With no true guard, or an empty list, the
                        // default branch c.item2 is used.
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
                // The type argument only supplies the default for an absent variable, which for
                // naturals is zero.
                case NatExpr.Tags.NatVar: return (BigInteger)Lookup(env, ((NatExpr.NatVar)n).item1, QType.NewQnat(null));
                case NatExpr.Tags.NatConst: return Nat(((NatExpr.NatConst)n).item);
                case NatExpr.Tags.NatOfBtv: return Nat(EvalBtv(env, ((NatExpr.NatOfBtv)n).item));
                case NatExpr.Tags.IntAbs: return BigInteger.Abs(EvalInt(env, ((NatExpr.IntAbs)n).item));
                case NatExpr.Tags.NatAdd: { var c = (NatExpr.NatAdd)n; return EvalNat(env, c.item1) + EvalNat(env, c.item2); }
                // Subtraction is cut off at zero so the result stays a natural: 3 - 5 gives 0.
                case NatExpr.Tags.NatSub: { var c = (NatExpr.NatSub)n; return BigInteger.Max(BigInteger.Zero, EvalNat(env, c.item1) - EvalNat(env, c.item2)); }
                case NatExpr.Tags.NatMul: { var c = (NatExpr.NatMul)n; return EvalNat(env, c.item1) * EvalNat(env, c.item2); }
                // BigInteger division truncates (7 / 2 gives 3), and a zero divisor throws
                // DivideByZeroException; the same holds for the remainder below.
                case NatExpr.Tags.NatDiv: { var c = (NatExpr.NatDiv)n; return EvalNat(env, c.item1) / EvalNat(env, c.item2); }
                case NatExpr.Tags.NatMod: { var c = (NatExpr.NatMod)n; return EvalNat(env, c.item1) % EvalNat(env, c.item2); }
                // The exponent is cast to int; an exponent above int.MaxValue throws
                // OverflowException. For example 2 and 10 give 1024.
                case NatExpr.Tags.NatExp: { var c = (NatExpr.NatExp)n; return BigInteger.Pow(EvalNat(env, c.item1), (int)EvalNat(env, c.item2)); }
                case NatExpr.Tags.NatArrAcc: { var c = (NatExpr.NatArrAcc)n; return (BigInteger)ArrAcc(env, c.item1, c.item2); }
                case NatExpr.Tags.NatTupAcc: { var c = (NatExpr.NatTupAcc)n; return (BigInteger)TupAcc(env, c.item1, c.item2); }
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
                // A natural already has the integer representation, so no conversion is needed.
                case IntExpr.Tags.IntOfNat: return EvalNat(env, ((IntExpr.IntOfNat)i).item);
                case IntExpr.Tags.IntOfBtv: return Int(EvalBtv(env, ((IntExpr.IntOfBtv)i).item));
                case IntExpr.Tags.IntAdd: { var c = (IntExpr.IntAdd)i; return EvalInt(env, c.item1) + EvalInt(env, c.item2); }
                case IntExpr.Tags.IntSub: { var c = (IntExpr.IntSub)i; return EvalInt(env, c.item1) - EvalInt(env, c.item2); }
                case IntExpr.Tags.IntMul: { var c = (IntExpr.IntMul)i; return EvalInt(env, c.item1) * EvalInt(env, c.item2); }
                // BigInteger division truncates toward zero and the remainder takes the dividend's
                // sign: -7 / 2 gives -3 and -7 % 2 gives -1.
                case IntExpr.Tags.IntDiv: { var c = (IntExpr.IntDiv)i; return EvalInt(env, c.item1) / EvalInt(env, c.item2); }
                case IntExpr.Tags.IntMod: { var c = (IntExpr.IntMod)i; return EvalInt(env, c.item1) % EvalInt(env, c.item2); }
                case IntExpr.Tags.IntArrAcc: { var c = (IntExpr.IntArrAcc)i; return (BigInteger)ArrAcc(env, c.item1, c.item2); }
                case IntExpr.Tags.IntTupAcc: { var c = (IntExpr.IntTupAcc)i; return (BigInteger)TupAcc(env, c.item1, c.item2); }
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
                // The BigInteger is rounded to the nearest double, so naturals and integers above
                // 2^53 can lose precision.
                case RealExpr.Tags.RealOfNat: return (double)EvalNat(env, ((RealExpr.RealOfNat)r).item);
                case RealExpr.Tags.RealOfInt: return (double)EvalInt(env, ((RealExpr.RealOfInt)r).item);
                case RealExpr.Tags.RealAdd: { var c = (RealExpr.RealAdd)r; return EvalReal(env, c.item1) + EvalReal(env, c.item2); }
                case RealExpr.Tags.RealSub: { var c = (RealExpr.RealSub)r; return EvalReal(env, c.item1) - EvalReal(env, c.item2); }
                case RealExpr.Tags.RealMul: { var c = (RealExpr.RealMul)r; return EvalReal(env, c.item1) * EvalReal(env, c.item2); }
                // Double division does not throw: a zero divisor gives an infinity or NaN.
                case RealExpr.Tags.RealDiv: { var c = (RealExpr.RealDiv)r; return EvalReal(env, c.item1) / EvalReal(env, c.item2); }
                case RealExpr.Tags.RealArrAcc: { var c = (RealExpr.RealArrAcc)r; return (double)ArrAcc(env, c.item1, c.item2); }
                case RealExpr.Tags.RealTupAcc: { var c = (RealExpr.RealTupAcc)r; return (double)TupAcc(env, c.item1, c.item2); }
                case RealExpr.Tags.RealIte: { var c = (RealExpr.RealIte)r; return EvalBool(env, c.item1) ? EvalReal(env, c.item2) : EvalReal(env, c.item3); }
                default: throw CannotEvaluate(r);
            }
        }

        /// <summary>
        /// Map2 pairs bits by position, so both vectors must have the same width; F# List.map2
        /// throws on lists of different lengths. The operator is wrapped as a curried F# function
        /// because ListModule.Map2 takes one.
        /// </summary>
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
                // The first operand's bits come first, so they become the most significant: 0b10
                // appended with 0b01 gives 0b1001.
                case BtvExpr.Tags.BtvAppend: { var c = (BtvExpr.BtvAppend)b; return ListModule.Append(EvalBtv(env, c.item1), EvalBtv(env, c.item2)); }
                case BtvExpr.Tags.BtvOfNat: { var c = (BtvExpr.BtvOfNat)b; return Bits(EvalNat(env, c.item1), c.item2); }
                case BtvExpr.Tags.BtvOfInt: { var c = (BtvExpr.BtvOfInt)b; return Bits(EvalInt(env, c.item1), c.item2); }
                // The first boolean of the tuple becomes the most significant bit.
                case BtvExpr.Tags.BtvOfBoolTup: return ListModule.Map(FSharpFunc<BoolExpr, bool>.FromConverter(x => EvalBool(env, x)), ((BtvExpr.BtvOfBoolTup)b).item);
                // The segment is cut by the same StaticEvaluation function used outside the
                // simulation, applied to the evaluated bits.
                case BtvExpr.Tags.BtvSegment: { var c = (BtvExpr.BtvSegment)b; return StaticEvaluation.StaticBtvSegment(EvalBtv(env, c.item1), c.item2, c.item3); }
                case BtvExpr.Tags.BtvArrAcc: { var c = (BtvExpr.BtvArrAcc)b; return (FSharpList<bool>)ArrAcc(env, c.item1, c.item2); }
                case BtvExpr.Tags.BtvTupAcc: { var c = (BtvExpr.BtvTupAcc)b; return (FSharpList<bool>)TupAcc(env, c.item1, c.item2); }
                case BtvExpr.Tags.BtvIte: { var c = (BtvExpr.BtvIte)b; return EvalBool(env, c.item1) ? EvalBtv(env, c.item2) : EvalBtv(env, c.item3); }
                default: throw CannotEvaluate(b);
            }
        }

        /// <summary>The len lowest bits of n (two's complement for negative n), most significant first.</summary>
        static FSharpList<bool> Bits(BigInteger n, int len)
        {
            // Bits are produced least significant first and each is prepended, so the finished
            // list is most significant first.
            FSharpList<bool> bits = FSharpList<bool>.Empty;
            // BigInteger shifts right arithmetically, so negative numbers yield two's complement
            // bits. With n = 5 and len = 4, k = 0..3 give 1, 0, 1, 0 and the list is 0101; n = -1
            // with len 3 gives 111; 9 with len 3 keeps only 001; len 0 gives the empty list.
            for (int k = 0; k < len; k++) bits = FSharpList<bool>.Cons(!((n >> k) & BigInteger.One).IsZero, bits);
            return bits;
        }

        /// <summary>
        /// The index is evaluated first, then the whole array, then one element is picked. An index
        /// beyond the array's length makes ListModule.Item throw, and one above int.MaxValue throws
        /// OverflowException on the cast.
        /// </summary>
        static object ArrAcc(Dictionary<QName, object> env, ArrExpr a, NatExpr i) => ListModule.Item((int)EvalNat(env, i), EvalArr(env, a));
        /// <summary>
        /// The component number is fixed in the expression and is not evaluated; the whole tuple is
        /// evaluated and one slot read.
        /// </summary>
        static object TupAcc(Dictionary<QName, object> env, TupExpr t, int k) => EvalTup(env, t)[k];

        public static FSharpList<object> EvalArr(Dictionary<QName, object> env, ArrExpr a)
        {
            switch (a.Tag)
            {
                case ArrExpr.Tags.ArrVar: { var c = (ArrExpr.ArrVar)a; return (FSharpList<object>)Lookup(env, c.item1, QType.NewQarr(c.item2)); }
                // Elements are evaluated one by one through EvalExpr, so each element gets the
                // representation of its own expression kind.
                case ArrExpr.Tags.ArrOfExprL: return ListModule.Map(FSharpFunc<Expr, object>.FromConverter(e => EvalExpr(env, e)), ((ArrExpr.ArrOfExprL)a).item);
                case ArrExpr.Tags.ArrIte: { var c = (ArrExpr.ArrIte)a; return EvalBool(env, c.item1) ? EvalArr(env, c.item2) : EvalArr(env, c.item3); }
                case ArrExpr.Tags.ArrArrAcc: { var c = (ArrExpr.ArrArrAcc)a; return (FSharpList<object>)ArrAcc(env, c.item1, c.item2); }
                case ArrExpr.Tags.ArrTupAcc: { var c = (ArrExpr.ArrTupAcc)a; return (FSharpList<object>)TupAcc(env, c.item1, c.item2); }
                default: throw CannotEvaluate(a);
            }
        }

        public static object[] EvalTup(Dictionary<QName, object> env, TupExpr t)
        {
            switch (t.Tag)
            {
                case TupExpr.Tags.TupVar: { var c = (TupExpr.TupVar)t; return (object[])Lookup(env, c.item1, QType.NewQtup(c.item2)); }
                // Components are evaluated through EvalExpr in order into a new array.
                case TupExpr.Tags.TupOfExprL: return System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(((TupExpr.TupOfExprL)t).item, e => EvalExpr(env, e)));
                case TupExpr.Tags.TupIte: { var c = (TupExpr.TupIte)t; return EvalBool(env, c.item1) ? EvalTup(env, c.item2) : EvalTup(env, c.item3); }
                case TupExpr.Tags.TupArrAcc: { var c = (TupExpr.TupArrAcc)t; return (object[])ArrAcc(env, c.item1, c.item2); }
                case TupExpr.Tags.TupTupAcc: { var c = (TupExpr.TupTupAcc)t; return (object[])TupAcc(env, c.item1, c.item2); }
                default: throw CannotEvaluate(t);
            }
        }

        /// <summary>
        /// The values of store after lhs = v: an array element or tuple component replaces its
        /// place in the value the variable has in store (its default value if it has none there);
        /// indices are evaluated under env.
        /// </summary>
        public static void AssignLhs(Dictionary<QName, object> env, Dictionary<QName, object> store, LhsExpr lhs, object v)
        {
            // Values are never changed in place. For the assignment a[2].1 = v, the component
            // access clones a[2], sets slot 1 and assigns that to a[2]; the array access then
            // builds a new list for a with index 2 replaced and stores it under a. Only the entry
            // of the outermost variable in store changes, so env and any other holder of the old
            // values still see them unchanged.
            switch (lhs.Tag)
            {
                case LhsExpr.Tags.LhsArrAcc:
                    {
                        var c = (LhsExpr.LhsArrAcc)lhs;
                        // The index is evaluated under env, the values of the instant, not under
                        // the values already written to store.
                        int i = (int)EvalNat(env, c.item2);
                        FSharpList<object> old = (FSharpList<object>)ReadLhs(env, store, c.item1);
                        // An index at or beyond the array's length is rejected before store
                        // changes, with a message naming the array expression.
                        if (i >= old.Length) throw new Global.TodoException("simulation: index " + i + " out of the bounds of " + c.item1.ToString());
                        // MapIndexed builds a new list that equals old except at index i, which
                        // holds v.
                        AssignLhs(env, store, c.item1, ListModule.MapIndexed(FSharpFunc<int, FSharpFunc<object, object>>.FromConverter(k => FSharpFunc<object, object>.FromConverter(x => k == i ? v : x)), old));
                        return;
                    }
                case LhsExpr.Tags.LhsTupAcc:
                    {
                        var c = (LhsExpr.LhsTupAcc)lhs;
                        // Clone gives a new array, so the tuple that env or other values may share
                        // stays as it was.
                        object[] t = (object[])((object[])ReadLhs(env, store, c.item1)).Clone();
                        t[c.item2] = v;
                        AssignLhs(env, store, c.item1, t);
                        return;
                    }
                default:
                    // Every other tag is taken as a plain variable, whose entry is added or
                    // overwritten.
                    store[((LhsExpr.LhsVar)lhs).item1] = v;
                    return;
            }
        }

        /// <summary>
        /// The current value of a place is read from store, not env, so several assignments to
        /// parts of one variable in the same step build on each other; the second sees the first's
        /// result. Indices are still evaluated under env.
        /// </summary>
        static object ReadLhs(Dictionary<QName, object> env, Dictionary<QName, object> store, LhsExpr lhs)
        {
            switch (lhs.Tag)
            {
                case LhsExpr.Tags.LhsArrAcc: { var c = (LhsExpr.LhsArrAcc)lhs; return ListModule.Item((int)EvalNat(env, c.item2), (FSharpList<object>)ReadLhs(env, store, c.item1)); }
                case LhsExpr.Tags.LhsTupAcc: { var c = (LhsExpr.LhsTupAcc)lhs; return ((object[])ReadLhs(env, store, c.item1))[c.item2]; }
                // An unassigned variable reads as the default value of its declared type, so
                // assigning one element of an unassigned array starts from an array of defaults.
                default: { var c = (LhsExpr.LhsVar)lhs; return Lookup(store, c.item1, c.item2); }
            }
        }

        /// <summary>
        /// The result is boxed in the representation of its type: bool, BigInteger, double, a list
        /// of bits, a list of objects or an object array.
        /// </summary>
        public static object EvalExpr(Dictionary<QName, object> env, Expr e)
        {
            switch (e.Tag)
            {
                case Expr.Tags.Ebool: return EvalBool(env, ((Expr.Ebool)e).item);
                case Expr.Tags.Ebtv: return EvalBtv(env, ((Expr.Ebtv)e).item);
                case Expr.Tags.Enat: return EvalNat(env, ((Expr.Enat)e).item);
                case Expr.Tags.Eint: return EvalInt(env, ((Expr.Eint)e).item);
                case Expr.Tags.Ereal: return EvalReal(env, ((Expr.Ereal)e).item);
                case Expr.Tags.Earr: return EvalArr(env, ((Expr.Earr)e).item);
                case Expr.Tags.Etup: return EvalTup(env, ((Expr.Etup)e).item);
                // The left-hand expression is turned by Lhs2TypeRhs into a pair whose second item
                // is an ordinary expression, which is then evaluated like any other.
                case Expr.Tags.Elhs: return EvalExpr(env, Lhs2TypeRhs(((Expr.Elhs)e).item).Item2);
                default: throw CannotEvaluate(e);
            }
        }

        /// <summary>The text of a value: true/false, decimal numbers, 0b... for bitvectors, [a, b] for arrays, (a, b) for tuples.</summary>
        public static string Value2Str(object v)
        {
            // Each representation has its own text; for example an array of two 2-bit vectors
            // prints as [0b01, 0b10], and a tuple of true and 3 prints as (true, 3).
            if (v is bool bv) return bv ? "true" : "false";
            // Reals are formatted with Global.NumCulture, so the text does not follow the thread's
            // culture.
            if (v is double d) return d.ToString(Global.NumCulture);
            if (v is FSharpList<bool> bits)
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder("0b");
                // Bits are written most significant first, as stored; the empty bitvector prints
                // as just 0b.
                foreach (bool x in bits) sb.Append(x ? '1' : '0');
                return sb.ToString();
            }
            // Elements and components are printed recursively, so nested arrays and tuples nest
            // their brackets.
            if (v is FSharpList<object> arr) return "[" + string.Join(", ", System.Linq.Enumerable.Select(arr, Value2Str)) + "]";
            if (v is object[] tup) return "(" + string.Join(", ", System.Linq.Enumerable.Select(tup, Value2Str)) + ")";
            // Everything else, such as the BigInteger of a natural or integer, uses its own
            // ToString, which gives decimal digits.
            return v.ToString();
        }
    }
}
