// Utils' records ExprMapping and BasicExprFolding, the folds of Boolean, bit-vector, array and
// tuple expressions (foldNatExpr and foldIntExpr stand in Utils.FoldNatInt.cs) and the case folders they use.
using System;
using System.Diagnostics;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using static Cyvenia.Core.Expressions;
using static Cyvenia.Core.Global;

namespace Cyvenia.Transform
{
  public static partial class Utils
  {
    /// <summary>
    /// One function per kind of expression; mapBoolExpr, mapBtvExpr and mapNatExpr send each
    /// direct child of a node through the function of its kind.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class ExprMapping
    {
      /// <summary>
      /// Each field is set once by the constructor and read only through the property of the same
      /// kind below; _MapReal and _MapLhs cover kinds that BasicExprFolding and foldExpr do not
      /// handle.
      /// </summary>
      internal FSharpFunc<BoolExpr, BoolExpr> _MapBool;
      internal FSharpFunc<BtvExpr, BtvExpr> _MapBtv;
      internal FSharpFunc<NatExpr, NatExpr> _MapNat;
      internal FSharpFunc<IntExpr, IntExpr> _MapInt;
      internal FSharpFunc<RealExpr, RealExpr> _MapReal;
      internal FSharpFunc<ArrExpr, ArrExpr> _MapArr;
      internal FSharpFunc<TupExpr, TupExpr> _MapTup;
      internal FSharpFunc<LhsExpr, LhsExpr> _MapLhs;

      /// <summary>
      /// Takes one function per kind in the order Bool, Btv, Nat, Int, Real, Arr, Tup, Lhs, the
      /// same order as the Field indexes of the properties; the arguments are stored as given.
      /// </summary>
      public ExprMapping(FSharpFunc<BoolExpr, BoolExpr> MapBool, FSharpFunc<BtvExpr, BtvExpr> MapBtv, FSharpFunc<NatExpr, NatExpr> MapNat,
        FSharpFunc<IntExpr, IntExpr> MapInt, FSharpFunc<RealExpr, RealExpr> MapReal, FSharpFunc<ArrExpr, ArrExpr> MapArr,
        FSharpFunc<TupExpr, TupExpr> MapTup, FSharpFunc<LhsExpr, LhsExpr> MapLhs)
      {
        _MapBool = MapBool; _MapBtv = MapBtv; _MapNat = MapNat; _MapInt = MapInt;
        _MapReal = MapReal; _MapArr = MapArr; _MapTup = MapTup; _MapLhs = MapLhs;
      }

      [CompilationMapping(SourceConstructFlags.Field, 0)] public FSharpFunc<BoolExpr, BoolExpr> MapBool => _MapBool;
      [CompilationMapping(SourceConstructFlags.Field, 1)] public FSharpFunc<BtvExpr, BtvExpr> MapBtv => _MapBtv;
      [CompilationMapping(SourceConstructFlags.Field, 2)] public FSharpFunc<NatExpr, NatExpr> MapNat => _MapNat;
      [CompilationMapping(SourceConstructFlags.Field, 3)] public FSharpFunc<IntExpr, IntExpr> MapInt => _MapInt;
      [CompilationMapping(SourceConstructFlags.Field, 4)] public FSharpFunc<RealExpr, RealExpr> MapReal => _MapReal;
      [CompilationMapping(SourceConstructFlags.Field, 5)] public FSharpFunc<ArrExpr, ArrExpr> MapArr => _MapArr;
      [CompilationMapping(SourceConstructFlags.Field, 6)] public FSharpFunc<TupExpr, TupExpr> MapTup => _MapTup;
      [CompilationMapping(SourceConstructFlags.Field, 7)] public FSharpFunc<LhsExpr, LhsExpr> MapLhs => _MapLhs;
    }

    /// <summary>
    /// One combining function per kind of expression: it gets the node and the fold results of
    /// its subexpressions (in the order each fold lists them).
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class BasicExprFolding<a>
    {
      /// <summary>
      /// Each function is curried: it is applied first to the node, then to the list of its
      /// children's results. It alone decides the result, so for a leaf it gets an empty list and
      /// must still return a value of type a.
      /// </summary>
      internal FSharpFunc<BoolExpr, FSharpFunc<FSharpList<a>, a>> _BoolFold;
      internal FSharpFunc<BtvExpr, FSharpFunc<FSharpList<a>, a>> _BtvFold;
      internal FSharpFunc<NatExpr, FSharpFunc<FSharpList<a>, a>> _NatFold;
      internal FSharpFunc<IntExpr, FSharpFunc<FSharpList<a>, a>> _IntFold;
      internal FSharpFunc<ArrExpr, FSharpFunc<FSharpList<a>, a>> _ArrFold;
      internal FSharpFunc<TupExpr, FSharpFunc<FSharpList<a>, a>> _TupFold;

      /// <summary>
      /// The constructor order Bool, Btv, Nat, Int, Arr, Tup matches the Field indexes 0 to 5;
      /// there is no entry for real or left-hand side expressions.
      /// </summary>
      public BasicExprFolding(FSharpFunc<BoolExpr, FSharpFunc<FSharpList<a>, a>> BoolFold, FSharpFunc<BtvExpr, FSharpFunc<FSharpList<a>, a>> BtvFold,
        FSharpFunc<NatExpr, FSharpFunc<FSharpList<a>, a>> NatFold, FSharpFunc<IntExpr, FSharpFunc<FSharpList<a>, a>> IntFold,
        FSharpFunc<ArrExpr, FSharpFunc<FSharpList<a>, a>> ArrFold, FSharpFunc<TupExpr, FSharpFunc<FSharpList<a>, a>> TupFold)
      {
        _BoolFold = BoolFold; _BtvFold = BtvFold; _NatFold = NatFold; _IntFold = IntFold; _ArrFold = ArrFold; _TupFold = TupFold;
      }

      [CompilationMapping(SourceConstructFlags.Field, 0)] public FSharpFunc<BoolExpr, FSharpFunc<FSharpList<a>, a>> BoolFold => _BoolFold;
      [CompilationMapping(SourceConstructFlags.Field, 1)] public FSharpFunc<BtvExpr, FSharpFunc<FSharpList<a>, a>> BtvFold => _BtvFold;
      [CompilationMapping(SourceConstructFlags.Field, 2)] public FSharpFunc<NatExpr, FSharpFunc<FSharpList<a>, a>> NatFold => _NatFold;
      [CompilationMapping(SourceConstructFlags.Field, 3)] public FSharpFunc<IntExpr, FSharpFunc<FSharpList<a>, a>> IntFold => _IntFold;
      [CompilationMapping(SourceConstructFlags.Field, 4)] public FSharpFunc<ArrExpr, FSharpFunc<FSharpList<a>, a>> ArrFold => _ArrFold;
      [CompilationMapping(SourceConstructFlags.Field, 5)] public FSharpFunc<TupExpr, FSharpFunc<FSharpList<a>, a>> TupFold => _TupFold;
    }

    /// <summary>Folds a (condition, value) pair of a natural case expression: [condition; value].</summary>
    [Serializable]
    internal sealed class NatCaseFolder<a> : FSharpFunc<Tuple<BoolExpr, NatExpr>, FSharpList<a>>
    {
      /// <summary>
      /// The folding record used for both elements of the pair, kept for the life of the folder.
      /// </summary>
      public BasicExprFolding<a> f;
      internal NatCaseFolder(BasicExprFolding<a> f) { this.f = f; }
      /// <summary>
      /// Returns a two-element list with the condition's result first; the condition is folded
      /// before the value, since C# evaluates the Cons arguments left to right.
      /// </summary>
      public override FSharpList<a> Invoke(Tuple<BoolExpr, NatExpr> c) =>
        FSharpList<a>.Cons(foldBoolExpr<a>(f, c.Item1), FSharpList<a>.Cons(foldNatExpr<a>(f, c.Item2), FSharpList<a>.Empty));
    }

    /// <summary>
    /// Works like NatCaseFolder for integer case expressions: Invoke gives [fold of condition; fold
    /// of integer value], folding the value through foldIntExpr.
    /// </summary>
    [Serializable]
    internal sealed class IntCaseFolder<a> : FSharpFunc<Tuple<BoolExpr, IntExpr>, FSharpList<a>>
    {
      public BasicExprFolding<a> f;
      internal IntCaseFolder(BasicExprFolding<a> f) { this.f = f; }
      public override FSharpList<a> Invoke(Tuple<BoolExpr, IntExpr> c) =>
        FSharpList<a>.Cons(foldBoolExpr<a>(f, c.Item1), FSharpList<a>.Cons(foldIntExpr<a>(f, c.Item2), FSharpList<a>.Empty));
    }

    /// <summary>
    /// Turns its arguments into an F# list in argument order, and gives the empty list when there
    /// are none. C# evaluates the arguments left to right, so every fold below visits children in
    /// field order.
    /// </summary>
    internal static FSharpList<a> FoldList<a>(params a[] xs) => ListModule.OfArray(xs);

    /// <summary>The fold results of the (condition, value) pairs of a case expression, in pair order.</summary>
    internal static FSharpList<a> FoldCases<a, e>(BasicExprFolding<a> f, FSharpList<Tuple<BoolExpr, e>> cases, Func<e, a> fold)
    {
      // Each pair becomes [condition result; value result] and Concat joins them, so the pairs
      // (c1, v1), (c2, v2) give [c1', v1', c2', v2'], and an empty case list gives an empty list.
      return ListModule.Concat(ListModule.Map(FSharpFunc<Tuple<BoolExpr, e>, FSharpList<a>>.FromConverter(c => FoldList(foldBoolExpr<a>(f, c.Item1), fold(c.Item2))), cases));
    }

    /// <summary>The fold of an expression of any kind but real and left-hand side.</summary>
    internal static a foldExpr<a>(BasicExprFolding<a> f, Expr e)
    {
      // Dispatches on the wrapper case and unwraps item; array and tuple literals, whose elements
      // may be of mixed kinds, reach the typed folds this way.
      switch (e)
      {
        case Expr.Ebool x: return foldBoolExpr<a>(f, x.item);
        case Expr.Ebtv x: return foldBtvExpr<a>(f, x.item);
        case Expr.Enat x: return foldNatExpr<a>(f, x.item);
        case Expr.Eint x: return foldIntExpr<a>(f, x.item);
        case Expr.Earr x: return foldArrExpr<a>(f, x.item);
        case Expr.Etup x: return foldTupExpr<a>(f, x.item);
        default: throw new TodoException("foldExpr " + e.ToString());
      }
    }

    /// <summary>
    /// Folds a Boolean expression bottom-up, as foldNatExpr does: the children's results come in
    /// field order, and a case expression lists its default first.
    /// </summary>
    internal static a foldBoolExpr<a>(BasicExprFolding<a> f, BoolExpr b)
    {
      // r collects the children's results in the order each case lists them; f.BoolFold then
      // combines them with the node itself.
      FSharpList<a> r;
      switch (b)
      {
        case BoolExpr.BoolVar _:
        // Variables and constants are leaves, so BoolFold receives them with an empty list.
        case BoolExpr.BoolConst _: r = FSharpList<a>.Empty; break;
        case BoolExpr.BoolNeg x: r = FoldList(foldBoolExpr<a>(f, x.item)); break;
        case BoolExpr.BoolConj x: r = FoldList(foldBoolExpr<a>(f, x.item1), foldBoolExpr<a>(f, x.item2)); break;
        case BoolExpr.BoolDisj x: r = FoldList(foldBoolExpr<a>(f, x.item1), foldBoolExpr<a>(f, x.item2)); break;
        case BoolExpr.BoolImpl x: r = FoldList(foldBoolExpr<a>(f, x.item1), foldBoolExpr<a>(f, x.item2)); break;
        case BoolExpr.BoolEqu x: r = FoldList(foldBoolExpr<a>(f, x.item1), foldBoolExpr<a>(f, x.item2)); break;
        case BoolExpr.BtvEqu x: r = FoldList(foldBtvExpr<a>(f, x.item1), foldBtvExpr<a>(f, x.item2)); break;
        case BoolExpr.TupEqu x: r = FoldList(foldTupExpr<a>(f, x.item1), foldTupExpr<a>(f, x.item2)); break;
        case BoolExpr.NatEqu x: r = FoldList(foldNatExpr<a>(f, x.item1), foldNatExpr<a>(f, x.item2)); break;
        case BoolExpr.NatLes x: r = FoldList(foldNatExpr<a>(f, x.item1), foldNatExpr<a>(f, x.item2)); break;
        case BoolExpr.NatLeq x: r = FoldList(foldNatExpr<a>(f, x.item1), foldNatExpr<a>(f, x.item2)); break;
        case BoolExpr.IntEqu x: r = FoldList(foldIntExpr<a>(f, x.item1), foldIntExpr<a>(f, x.item2)); break;
        case BoolExpr.IntLes x: r = FoldList(foldIntExpr<a>(f, x.item1), foldIntExpr<a>(f, x.item2)); break;
        case BoolExpr.IntLeq x: r = FoldList(foldIntExpr<a>(f, x.item1), foldIntExpr<a>(f, x.item2)); break;
        // Only item1, the bit-vector, is folded; any further fields are not.
        case BoolExpr.BoolBitOfBtv x: r = FoldList(foldBtvExpr<a>(f, x.item1)); break;
        // Quantifiers fold only their body in item3; item1 and item2 are not folded, so BoolFold
        // sees a single result.
        case BoolExpr.BoolExists x: r = FoldList(foldBoolExpr<a>(f, x.item3)); break;
        case BoolExpr.BoolForall x: r = FoldList(foldBoolExpr<a>(f, x.item3)); break;
        case BoolExpr.BoolIte x: r = FoldList(foldBoolExpr<a>(f, x.item1), foldBoolExpr<a>(f, x.item2), foldBoolExpr<a>(f, x.item3)); break;
        // The default in item2 is folded first, then the pairs of item1. A case with pairs (c1,
        // v1), (c2, v2) and default d gives [d', c1', v1', c2', v2'].
        case BoolExpr.BoolCase x: r = FSharpList<a>.Cons(foldBoolExpr<a>(f, x.item2), FoldCases<a, BoolExpr>(f, x.item1, e => foldBoolExpr<a>(f, e))); break;
        case BoolExpr.BoolNext x: r = FoldList(foldBoolExpr<a>(f, x.item)); break;
        case BoolExpr.BoolCont x: r = FoldList(foldBoolExpr<a>(f, x.item)); break;
        // Array access lists the array's result first, then the result of the natural-number
        // index.
        case BoolExpr.BoolArrAcc x: r = FoldList(foldArrExpr<a>(f, x.item1), foldNatExpr<a>(f, x.item2)); break;
        case BoolExpr.BoolTupAcc x: r = FoldList(foldTupExpr<a>(f, x.item1)); break;
        default: throw new TodoException("foldBoolExpr " + b.ToString());
      }
      // InvokeFast applies the curried BoolFold to the node and r in one call, and its result is
      // this node's fold.
      return FSharpFunc<BoolExpr, FSharpList<a>>.InvokeFast<a>(f.BoolFold, b, r);
    }

    /// <summary>
    /// Folds a bit-vector expression the same way: the children's results come in field order, and
    /// BtvCase lists its default first, then each condition and value.
    /// </summary>
    internal static a foldBtvExpr<a>(BasicExprFolding<a> f, BtvExpr b)
    {
      FSharpList<a> r;
      switch (b)
      {
        case BtvExpr.BtvVar _:
        case BtvExpr.BtvConst _:
        // These are leaves as well; BtvOfBoolArr gets an empty list, so whatever it holds is not
        // folded.
        case BtvExpr.BtvOfBoolArr _: r = FSharpList<a>.Empty; break;
        case BtvExpr.BtvOfNat x: r = FoldList(foldNatExpr<a>(f, x.item1)); break;
        case BtvExpr.BtvOfInt x: r = FoldList(foldIntExpr<a>(f, x.item1)); break;
        // Each Boolean in the tuple is folded in list order, so the list is as long as the tuple,
        // and an empty tuple gives an empty list.
        case BtvExpr.BtvOfBoolTup x: r = ListModule.Map(FSharpFunc<BoolExpr, a>.FromConverter(e => foldBoolExpr<a>(f, e)), x.item); break;
        case BtvExpr.BtvNeg x: r = FoldList(foldBtvExpr<a>(f, x.item)); break;
        case BtvExpr.BtvConj x: r = FoldList(foldBtvExpr<a>(f, x.item1), foldBtvExpr<a>(f, x.item2)); break;
        case BtvExpr.BtvDisj x: r = FoldList(foldBtvExpr<a>(f, x.item1), foldBtvExpr<a>(f, x.item2)); break;
        case BtvExpr.BtvImpl x: r = FoldList(foldBtvExpr<a>(f, x.item1), foldBtvExpr<a>(f, x.item2)); break;
        case BtvExpr.BtvEqv x: r = FoldList(foldBtvExpr<a>(f, x.item1), foldBtvExpr<a>(f, x.item2)); break;
        case BtvExpr.BtvAppend x: r = FoldList(foldBtvExpr<a>(f, x.item1), foldBtvExpr<a>(f, x.item2)); break;
        case BtvExpr.BtvSegment x: r = FoldList(foldBtvExpr<a>(f, x.item1)); break;
        case BtvExpr.BtvReverse x: r = FoldList(foldBtvExpr<a>(f, x.item)); break;
        case BtvExpr.BtvReplicate x: r = FoldList(foldBoolExpr<a>(f, x.item1)); break;
        // The adjust cases fold only item2, the bit-vector; item1 is not folded.
        case BtvExpr.BtvZeroAdjust x: r = FoldList(foldBtvExpr<a>(f, x.item2)); break;
        case BtvExpr.BtvSignAdjust x: r = FoldList(foldBtvExpr<a>(f, x.item2)); break;
        case BtvExpr.BtvIte x: r = FoldList(foldBoolExpr<a>(f, x.item1), foldBtvExpr<a>(f, x.item2), foldBtvExpr<a>(f, x.item3)); break;
        case BtvExpr.BtvCase x: r = FSharpList<a>.Cons(foldBtvExpr<a>(f, x.item2), FoldCases<a, BtvExpr>(f, x.item1, e => foldBtvExpr<a>(f, e))); break;
        case BtvExpr.BtvNext x: r = FoldList(foldBtvExpr<a>(f, x.item)); break;
        case BtvExpr.BtvCont x: r = FoldList(foldBtvExpr<a>(f, x.item)); break;
        case BtvExpr.BtvArrAcc x: r = FoldList(foldArrExpr<a>(f, x.item1), foldNatExpr<a>(f, x.item2)); break;
        default: r = FoldList(foldTupExpr<a>(f, ((BtvExpr.BtvTupAcc)b).item1)); break;
      }
      // As in foldBoolExpr, BtvFold combines the node with r in one curried call.
      return FSharpFunc<BtvExpr, FSharpList<a>>.InvokeFast<a>(f.BtvFold, b, r);
    }

    /// <summary>
    /// Folds an array expression in the same scheme, with ArrFold combining; only ArrVar is a leaf.
    /// </summary>
    internal static a foldArrExpr<a>(BasicExprFolding<a> f, ArrExpr arr)
    {
      FSharpList<a> r;
      switch (arr)
      {
        case ArrExpr.ArrVar _: r = FSharpList<a>.Empty; break;
        // A literal's elements go through foldExpr in list order, one result per element; an empty
        // literal gives an empty list.
        case ArrExpr.ArrOfExprL x: r = ListModule.Map(FSharpFunc<Expr, a>.FromConverter(e => foldExpr<a>(f, e)), x.item); break;
        case ArrExpr.ArrIte x: r = FoldList(foldBoolExpr<a>(f, x.item1), foldArrExpr<a>(f, x.item2), foldArrExpr<a>(f, x.item3)); break;
        case ArrExpr.ArrCase x: r = FSharpList<a>.Cons(foldArrExpr<a>(f, x.item2), FoldCases<a, ArrExpr>(f, x.item1, e => foldArrExpr<a>(f, e))); break;
        case ArrExpr.ArrArrAcc x: r = FoldList(foldArrExpr<a>(f, x.item1), foldNatExpr<a>(f, x.item2)); break;
        // Any other kind is cast to ArrTupAcc and its item1 tuple is folded; the cast throws
        // InvalidCastException for a kind that is not ArrTupAcc.
        default: r = FoldList(foldTupExpr<a>(f, ((ArrExpr.ArrTupAcc)arr).item1)); break;
      }
      return FSharpFunc<ArrExpr, FSharpList<a>>.InvokeFast<a>(f.ArrFold, arr, r);
    }

    /// <summary>
    /// Folds a tuple expression the way foldArrExpr folds arrays, with TupFold as the combining
    /// function.
    /// </summary>
    internal static a foldTupExpr<a>(BasicExprFolding<a> f, TupExpr tup)
    {
      FSharpList<a> r;
      switch (tup)
      {
        case TupExpr.TupVar _: r = FSharpList<a>.Empty; break;
        case TupExpr.TupOfExprL x: r = ListModule.Map(FSharpFunc<Expr, a>.FromConverter(e => foldExpr<a>(f, e)), x.item); break;
        case TupExpr.TupIte x: r = FoldList(foldBoolExpr<a>(f, x.item1), foldTupExpr<a>(f, x.item2), foldTupExpr<a>(f, x.item3)); break;
        case TupExpr.TupCase x: r = FSharpList<a>.Cons(foldTupExpr<a>(f, x.item2), FoldCases<a, TupExpr>(f, x.item1, e => foldTupExpr<a>(f, e))); break;
        case TupExpr.TupArrAcc x: r = FoldList(foldArrExpr<a>(f, x.item1), foldNatExpr<a>(f, x.item2)); break;
        // Nested tuple access folds only the inner tuple in item1; all remaining kinds land here
        // and are cast to TupTupAcc.
        default: r = FoldList(foldTupExpr<a>(f, ((TupExpr.TupTupAcc)tup).item1)); break;
      }
      return FSharpFunc<TupExpr, FSharpList<a>>.InvokeFast<a>(f.TupFold, tup, r);
    }
  }
}
