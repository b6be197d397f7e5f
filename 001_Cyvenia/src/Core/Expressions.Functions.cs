/*
 * Works on typed expression trees with smart constructors that fold Boolean and bitvector
 * constants, projections out of the generic Expr wrapper, and conversions between left hand sides
 * and the expressions that read them. It also does type and width inference, free-variable sets, a
 * generic tree map, evaluation and LaTeX printing. Options use the F# convention that None is
 * null, so == null and ?? test them. Substitution and rewriting share one path: a leaf function is
 * offered each variable or access node and returns a replacement or null, and the Map functions
 * rebuild every other node around it.
 */
using System;
using System.Globalization;
using System.Text;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using static Cyvenia.Core.Names;
using static Cyvenia.Core.Types;
using TypedVar = System.Tuple<Cyvenia.Core.Names.QName, Cyvenia.Core.Types.QType>;
using ExprLeaf = System.Func<Cyvenia.Core.Expressions.Expr, Microsoft.FSharp.Core.FSharpOption<Cyvenia.Core.Expressions.Expr>>;

namespace Cyvenia.Core
{
  public static partial class Expressions
  {
    // ------------------------------------------------------------------
    // Smart constructors: they fold Boolean constants away.
    // ------------------------------------------------------------------

    internal static bool IsBoolConstOf(BoolExpr b, bool value)
    {
      // A non-constant b always gives false here, so callers read false as "not known to be this
      // constant" rather than as a value.
      return b.IsBoolConst && ((BoolExpr.BoolConst)b).item == value;
    }

    public static BoolExpr MkBoolNeg(BoolExpr b)
    {
      // A constant is flipped directly, so MkBoolNeg(true) is the constant false and no negation
      // node is built.
      if (b.IsBoolConst)
      {
        return BoolExpr.NewBoolConst(!((BoolExpr.BoolConst)b).item);
      }
      if (b.IsBoolNeg)
      {
        // Removes a double negation by returning the inner operand itself: MkBoolNeg(Neg(x)) gives
        // x.
        return ((BoolExpr.BoolNeg)b).item;
      }
      return BoolExpr.NewBoolNeg(b);
    }

    public static BoolExpr MkBoolConj(BoolExpr b1, BoolExpr b2)
    {
      // False absorbs even when the other side is not constant, so MkBoolConj(false, y) is false
      // without looking at y.
      if (IsBoolConstOf(b1, false) || IsBoolConstOf(b2, false))
      {
        return BoolExpr.NewBoolConst(false);
      }
      // True is the identity of conjunction: MkBoolConj(true, y) gives y unchanged, and
      // MkBoolConj(x, true) gives x.
      if (IsBoolConstOf(b1, true))
      {
        return b2;
      }
      if (IsBoolConstOf(b2, true))
      {
        return b1;
      }
      return BoolExpr.NewBoolConj(b1, b2);
    }

    public static BoolExpr MkBoolDisj(BoolExpr b1, BoolExpr b2)
    {
      // Dual of MkBoolConj: true absorbs, so MkBoolDisj(y, true) is true, and false is the
      // identity that is dropped.
      if (IsBoolConstOf(b1, true) || IsBoolConstOf(b2, true))
      {
        return BoolExpr.NewBoolConst(true);
      }
      if (IsBoolConstOf(b1, false))
      {
        return b2;
      }
      if (IsBoolConstOf(b2, false))
      {
        return b1;
      }
      return BoolExpr.NewBoolDisj(b1, b2);
    }

    public static BoolExpr MkBoolImpl(BoolExpr b1, BoolExpr b2)
    {
      // A false premise or a true conclusion makes the implication true whatever the other side
      // is.
      if (IsBoolConstOf(b1, false) || IsBoolConstOf(b2, true))
      {
        return BoolExpr.NewBoolConst(true);
      }
      if (IsBoolConstOf(b1, true))
      {
        return b2;
      }
      if (IsBoolConstOf(b2, false))
      {
        // x -> false folds to the negation of x; MkBoolNeg removes a negation already there, so
        // Neg(a) -> false gives a.
        return MkBoolNeg(b1);
      }
      return BoolExpr.NewBoolImpl(b1, b2);
    }

    public static BoolExpr MkBoolEqu(BoolExpr b1, BoolExpr b2)
    {
      // Equivalence with true is the other side and with false its negation; two constants fold
      // fully, for example (false, false) gives MkBoolNeg(false), which is true.
      if (b1.IsBoolConst)
      {
        return ((BoolExpr.BoolConst)b1).item ? b2 : MkBoolNeg(b2);
      }
      if (b2.IsBoolConst)
      {
        return ((BoolExpr.BoolConst)b2).item ? b1 : MkBoolNeg(b1);
      }
      return BoolExpr.NewBoolEqu(b1, b2);
    }

    public static BoolExpr MkBoolIte(BoolExpr c, BoolExpr b1, BoolExpr b2)
    {
      // A constant condition chooses a branch without looking at the branches.
      if (c.IsBoolConst)
      {
        return ((BoolExpr.BoolConst)c).item ? b1 : b2;
      }
      // A constant branch turns the if-then-else into a connective that the smart constructors
      // fold further; for example c ? true : false becomes MkBoolDisj(c, false), which is c.
      if (b1.IsBoolConst)
      {
        // c ? true : b2 = c | b2 and c ? false : b2 = !c & b2
        return ((BoolExpr.BoolConst)b1).item ? MkBoolDisj(c, b2) : MkBoolConj(MkBoolNeg(c), b2);
      }
      if (b2.IsBoolConst)
      {
        // c ? b1 : true = c -> b1 and c ? b1 : false = c & b1
        return ((BoolExpr.BoolConst)b2).item ? MkBoolImpl(c, b1) : MkBoolConj(c, b1);
      }
      return BoolExpr.NewBoolIte(c, b1, b2);
    }

    /// <summary>
    /// Conjunction of a list, right-nested in list order; the empty list gives true.
    /// </summary>
    public static BoolExpr MkListConj(FSharpList<BoolExpr> bL)
    {
      // The constant folding of MkBoolConj still applies inside the list, so [a; false; b] gives
      // false and [a; true] gives a.
      if (bL.IsEmpty)
      {
        return BoolExpr.NewBoolConst(true);
      }
      // A one-element list gives its element itself, so no conjunction node wraps a single
      // formula.
      if (bL.Tail.IsEmpty)
      {
        return bL.Head;
      }
      // [a; b; c] becomes Conj(a, Conj(b, c)); recursion depth grows with the list length.
      return MkBoolConj(bL.Head, MkListConj(bL.Tail));
    }

    /// <summary>
    /// Disjunction of a list, right-nested in list order; the empty list gives false.
    /// </summary>
    public static BoolExpr MkListDisj(FSharpList<BoolExpr> bL)
    {
      // Mirrors MkListConj: [a; b] gives Disj(a, b), and any true element in the list makes the
      // result true.
      if (bL.IsEmpty)
      {
        return BoolExpr.NewBoolConst(false);
      }
      if (bL.Tail.IsEmpty)
      {
        return bL.Head;
      }
      return MkBoolDisj(bL.Head, MkListDisj(bL.Tail));
    }

    // ------------------------------------------------------------------
    // Projections of Expr
    // ------------------------------------------------------------------

    public static BoolExpr GetBool(Expr e)
    {
      // For a left hand side, Lhs2TypeRhs builds the typed read expression (for a Boolean variable
      // an Ebool), and the projection is retried on it; if that also fails, the projection throws.
      // The other Get functions below follow the same pattern.
      if (e.IsEbool) return ((Expr.Ebool)e).item;
      // The read of a literal array with a constant index can be the stored element itself, which
      // may again be an Elhs, so the recursion goes on until a typed node or the exception.
      if (e.IsElhs) return GetBool(Lhs2TypeRhs(((Expr.Elhs)e).item).Item2);
      // Any other wrapper tag, such as an Enat passed where a Boolean is wanted, throws the
      // internal exception with the expression text.
      throw new Global.InternalException("GetBool: " + e.ToString() + " is not a Boolean expression");
    }

    public static BtvExpr GetBtv(Expr e)
    {
      if (e.IsEbtv) return ((Expr.Ebtv)e).item;
      if (e.IsElhs) return GetBtv(Lhs2TypeRhs(((Expr.Elhs)e).item).Item2);
      throw new Global.InternalException("GetBtv: " + e.ToString() + " is not a bitvector expression");
    }

    public static NatExpr GetNat(Expr e)
    {
      if (e.IsEnat) return ((Expr.Enat)e).item;
      if (e.IsElhs) return GetNat(Lhs2TypeRhs(((Expr.Elhs)e).item).Item2);
      throw new Global.InternalException("GetNat: " + e.ToString() + " is not a nat expression");
    }

    public static IntExpr GetInt(Expr e)
    {
      if (e.IsEint) return ((Expr.Eint)e).item;
      if (e.IsElhs) return GetInt(Lhs2TypeRhs(((Expr.Elhs)e).item).Item2);
      throw new Global.InternalException("GetInt: " + e.ToString() + " is not an int expression");
    }

    public static RealExpr GetReal(Expr e)
    {
      if (e.IsEreal) return ((Expr.Ereal)e).item;
      if (e.IsElhs) return GetReal(Lhs2TypeRhs(((Expr.Elhs)e).item).Item2);
      throw new Global.InternalException("GetReal: " + e.ToString() + " is not a real expression");
    }

    public static ArrExpr GetArr(Expr e)
    {
      if (e.IsEarr) return ((Expr.Earr)e).item;
      if (e.IsElhs) return GetArr(Lhs2TypeRhs(((Expr.Elhs)e).item).Item2);
      throw new Global.InternalException("GetArr: " + e.ToString() + " is not an array expression");
    }

    public static TupExpr GetTup(Expr e)
    {
      if (e.IsEtup) return ((Expr.Etup)e).item;
      if (e.IsElhs) return GetTup(Lhs2TypeRhs(((Expr.Elhs)e).item).Item2);
      throw new Global.InternalException("GetTup: " + e.ToString() + " is not a tuple expression");
    }

    // ------------------------------------------------------------------
    // Variables, accesses and left hand sides of a given type
    // ------------------------------------------------------------------

    /// <summary>
    /// The expression reading variable x of type ty.
    /// </summary>
    internal static Expr MkVarExpr(QName x, QType ty)
    {
      // Types are tested in order: nat and int carry their optional range, btv its optional width,
      // tup its component types. Anything else is taken as an array, and the cast throws
      // InvalidCastException if ty is not Qarr.
      if (ty.IsQbool) return Expr.NewEbool(BoolExpr.NewBoolVar(x));
      if (ty.IsQnat) return Expr.NewEnat(NatExpr.NewNatVar(x, ((QType.Qnat)ty).Item));
      if (ty.IsQint) return Expr.NewEint(IntExpr.NewIntVar(x, ((QType.Qint)ty).Item));
      if (ty.IsQbtv) return Expr.NewEbtv(BtvExpr.NewBtvVar(x, ((QType.Qbtv)ty).Item));
      if (ty.IsQreal) return Expr.NewEreal(RealExpr.NewRealVar(x));
      if (ty.IsQtup) return Expr.NewEtup(TupExpr.NewTupVar(x, ((QType.Qtup)ty).Item));
      return Expr.NewEarr(ArrExpr.NewArrVar(x, ((QType.Qarr)ty).Item));
    }

    /// <summary>
    /// Access a[i] to an array whose elements have type ty; a literal array with a constant
    /// index yields its element.
    /// </summary>
    internal static Expr MkArrAccExpr(QType ty, ArrExpr a, NatExpr i)
    {
      // Folds only when the array is a literal list and the index a constant: for the literal [e0;
      // e1; e2] and index 1 the result is e1 itself, with no access node.
      if (a.IsArrOfExprL && i.IsNatConst)
      {
        FSharpList<Expr> eL = ((ArrExpr.ArrOfExprL)a).item;
        // BL2Nat turns the constant's bit list into the int position used to pick the element.
        int k = StaticEvaluation.BL2Nat(((NatExpr.NatConst)i).item);
        // A constant index not below the length does not throw here; it falls through and builds
        // an ordinary access node.
        if (k < eL.Length) return eL[k];
      }
      // The kind of the access node comes from the element type ty alone, not from the array
      // expression, so callers must pass the element type.
      if (ty.IsQbool) return Expr.NewEbool(BoolExpr.NewBoolArrAcc(a, i));
      if (ty.IsQnat) return Expr.NewEnat(NatExpr.NewNatArrAcc(a, i));
      if (ty.IsQint) return Expr.NewEint(IntExpr.NewIntArrAcc(a, i));
      if (ty.IsQbtv) return Expr.NewEbtv(BtvExpr.NewBtvArrAcc(a, i));
      if (ty.IsQreal) return Expr.NewEreal(RealExpr.NewRealArrAcc(a, i));
      if (ty.IsQtup) return Expr.NewEtup(TupExpr.NewTupArrAcc(a, i));
      return Expr.NewEarr(ArrExpr.NewArrArrAcc(a, i));
    }

    /// <summary>
    /// Access t.k to component k of a tuple, the component having type ty; a literal tuple
    /// yields its component.
    /// </summary>
    public static Expr MkTupAccExpr(QType ty, TupExpr t, int k)
    {
      // For a literal tuple a component in range is returned as is; a k outside 0..Length-1 falls
      // through to an access node instead of throwing.
      if (t.IsTupOfExprL)
      {
        FSharpList<Expr> eL = ((TupExpr.TupOfExprL)t).item;
        if (k >= 0 && k < eL.Length) return eL[k];
      }
      if (ty.IsQbool) return Expr.NewEbool(BoolExpr.NewBoolTupAcc(t, k));
      if (ty.IsQnat) return Expr.NewEnat(NatExpr.NewNatTupAcc(t, k));
      if (ty.IsQint) return Expr.NewEint(IntExpr.NewIntTupAcc(t, k));
      if (ty.IsQbtv) return Expr.NewEbtv(BtvExpr.NewBtvTupAcc(t, k));
      if (ty.IsQreal) return Expr.NewEreal(RealExpr.NewRealTupAcc(t, k));
      if (ty.IsQtup) return Expr.NewEtup(TupExpr.NewTupTupAcc(t, k));
      return Expr.NewEarr(ArrExpr.NewArrTupAcc(t, k));
    }

    /// <summary>
    /// The type of a left hand side and the expression that reads it.
    /// </summary>
    public static Tuple<QType, Expr> Lhs2TypeRhs(LhsExpr lhs)
    {
      // Any tag other than the two accesses is handled as a plain variable, whose declared type is
      // stored in the node.
      switch (lhs.Tag)
      {
        default:
          {
            LhsExpr.LhsVar v = (LhsExpr.LhsVar)lhs;
            return new Tuple<QType, Expr>(v.item2, MkVarExpr(v.item1, v.item2));
          }
        case LhsExpr.Tags.LhsArrAcc:
          {
            LhsExpr.LhsArrAcc v = (LhsExpr.LhsArrAcc)lhs;
            // Works from the inside out: the container's type and read expression come first, then
            // the access is applied to them. For x : tup(bool, nat), the lhs x.1 gives type nat
            // and Enat(NatTupAcc(TupVar x, 1)).
            Tuple<QType, Expr> arr = Lhs2TypeRhs(v.item1);
            if (!arr.Item1.IsQarr)
            {
              throw new Global.InternalException("Lhs2TypeRhs: array access to a non-array " + v.item1.ToString());
            }
            // A Qarr type holds a pair of length and element type; only the element type is needed
            // for the access.
            QType ty = ((QType.Qarr)arr.Item1).Item.Item2;
            // MkArrAccExpr may fold the access when the container reads as a literal array with a
            // constant index.
            return new Tuple<QType, Expr>(ty, MkArrAccExpr(ty, GetArr(arr.Item2), v.item2));
          }
        case LhsExpr.Tags.LhsTupAcc:
          {
            LhsExpr.LhsTupAcc v = (LhsExpr.LhsTupAcc)lhs;
            Tuple<QType, Expr> tup = Lhs2TypeRhs(v.item1);
            // The component index is checked against the declared component list before indexing
            // it, so a bad index raises the internal exception rather than an index error.
            if (!tup.Item1.IsQtup || v.item2 < 0 || v.item2 >= ((QType.Qtup)tup.Item1).Item.Length)
            {
              throw new Global.InternalException("Lhs2TypeRhs: tuple access " + lhs.ToString() + " is out of range");
            }
            QType ty = ((QType.Qtup)tup.Item1).Item[v.item2];
            return new Tuple<QType, Expr>(ty, MkTupAccExpr(ty, GetTup(tup.Item2), v.item2));
          }
      }
    }

    internal static LhsExpr ArrRhs2Lhs(ArrExpr a)
    {
      // Only variables and chains of accesses turn back into left hand sides; literal arrays,
      // if-then-else and case forms give null. The array variable's stored (length, element type)
      // pair rebuilds its Qarr type.
      if (a.IsArrVar) { ArrExpr.ArrVar v = (ArrExpr.ArrVar)a; return LhsExpr.NewLhsVar(v.item1, QType.NewQarr(v.item2)); }
      // A null from the container makes the whole access null, so a[i] over a literal array is not
      // a left hand side.
      if (a.IsArrArrAcc) { ArrExpr.ArrArrAcc v = (ArrExpr.ArrArrAcc)a; LhsExpr l = ArrRhs2Lhs(v.item1); return l == null ? null : LhsExpr.NewLhsArrAcc(l, v.item2); }
      if (a.IsArrTupAcc) { ArrExpr.ArrTupAcc v = (ArrExpr.ArrTupAcc)a; LhsExpr l = TupRhs2Lhs(v.item1); return l == null ? null : LhsExpr.NewLhsTupAcc(l, v.item2); }
      return null;
    }

    internal static LhsExpr TupRhs2Lhs(TupExpr t)
    {
      // Same as ArrRhs2Lhs for tuples: a variable keeps its component types as a Qtup, accesses
      // wrap the converted container, and other forms give null.
      if (t.IsTupVar) { TupExpr.TupVar v = (TupExpr.TupVar)t; return LhsExpr.NewLhsVar(v.item1, QType.NewQtup(v.item2)); }
      if (t.IsTupArrAcc) { TupExpr.TupArrAcc v = (TupExpr.TupArrAcc)t; LhsExpr l = ArrRhs2Lhs(v.item1); return l == null ? null : LhsExpr.NewLhsArrAcc(l, v.item2); }
      if (t.IsTupTupAcc) { TupExpr.TupTupAcc v = (TupExpr.TupTupAcc)t; LhsExpr l = TupRhs2Lhs(v.item1); return l == null ? null : LhsExpr.NewLhsTupAcc(l, v.item2); }
      return null;
    }

    /// <summary>
    /// Both overloads pass null through, so the access cases in TryRhs2Lhs can chain without
    /// checks; the NatExpr overload builds an array access and the int overload a tuple access.
    /// </summary>
    internal static LhsExpr AccLhs(LhsExpr l, NatExpr i) => l == null ? null : LhsExpr.NewLhsArrAcc(l, i);

    internal static LhsExpr AccLhs(LhsExpr l, int k) => l == null ? null : LhsExpr.NewLhsTupAcc(l, k);

    /// <summary>
    /// The left hand side that an expression reads: a variable or an array or tuple access.
    /// </summary>
    public static LhsExpr Rhs2Lhs(Expr e)
    {
      // Used where the expression must be writable; TryRhs2Lhs is the form that returns null
      // instead of throwing.
      LhsExpr lhs = TryRhs2Lhs(e);
      if (lhs == null)
      {
        throw new Global.InternalException("Rhs2Lhs: " + e.ToString() + " is no left hand side");
      }
      return lhs;
    }

    /// <summary>
    /// As Rhs2Lhs, but null for an expression that is no left hand side.
    /// </summary>
    internal static LhsExpr TryRhs2Lhs(Expr e)
    {
      // For each scalar kind a variable becomes an LhsVar whose type is rebuilt from the node (the
      // range for nat and int, the width for btv), and accesses convert their container. Constants
      // and operators break out and give null.
      switch (e.Tag)
      {
        case Expr.Tags.Ebool:
          {
            BoolExpr b = ((Expr.Ebool)e).item;
            if (b.IsBoolVar) return LhsExpr.NewLhsVar(((BoolExpr.BoolVar)b).item, QType.Qbool);
            if (b.IsBoolArrAcc) { BoolExpr.BoolArrAcc v = (BoolExpr.BoolArrAcc)b; return AccLhs(ArrRhs2Lhs(v.item1), v.item2); }
            if (b.IsBoolTupAcc) { BoolExpr.BoolTupAcc v = (BoolExpr.BoolTupAcc)b; return AccLhs(TupRhs2Lhs(v.item1), v.item2); }
            break;
          }
        case Expr.Tags.Ebtv:
          {
            BtvExpr b = ((Expr.Ebtv)e).item;
            if (b.IsBtvVar) { BtvExpr.BtvVar v = (BtvExpr.BtvVar)b; return LhsExpr.NewLhsVar(v.item1, QType.NewQbtv(v.item2)); }
            if (b.IsBtvArrAcc) { BtvExpr.BtvArrAcc v = (BtvExpr.BtvArrAcc)b; return AccLhs(ArrRhs2Lhs(v.item1), v.item2); }
            if (b.IsBtvTupAcc) { BtvExpr.BtvTupAcc v = (BtvExpr.BtvTupAcc)b; return AccLhs(TupRhs2Lhs(v.item1), v.item2); }
            break;
          }
        case Expr.Tags.Enat:
          {
            NatExpr n = ((Expr.Enat)e).item;
            if (n.IsNatVar) { NatExpr.NatVar v = (NatExpr.NatVar)n; return LhsExpr.NewLhsVar(v.item1, QType.NewQnat(v.item2)); }
            if (n.IsNatArrAcc) { NatExpr.NatArrAcc v = (NatExpr.NatArrAcc)n; return AccLhs(ArrRhs2Lhs(v.item1), v.item2); }
            if (n.IsNatTupAcc) { NatExpr.NatTupAcc v = (NatExpr.NatTupAcc)n; return AccLhs(TupRhs2Lhs(v.item1), v.item2); }
            break;
          }
        case Expr.Tags.Eint:
          {
            IntExpr i = ((Expr.Eint)e).item;
            if (i.IsIntVar) { IntExpr.IntVar v = (IntExpr.IntVar)i; return LhsExpr.NewLhsVar(v.item1, QType.NewQint(v.item2)); }
            if (i.IsIntArrAcc) { IntExpr.IntArrAcc v = (IntExpr.IntArrAcc)i; return AccLhs(ArrRhs2Lhs(v.item1), v.item2); }
            if (i.IsIntTupAcc) { IntExpr.IntTupAcc v = (IntExpr.IntTupAcc)i; return AccLhs(TupRhs2Lhs(v.item1), v.item2); }
            break;
          }
        case Expr.Tags.Ereal:
          {
            RealExpr r = ((Expr.Ereal)e).item;
            if (r.IsRealVar) return LhsExpr.NewLhsVar(((RealExpr.RealVar)r).item, QType.Qreal);
            if (r.IsRealArrAcc) { RealExpr.RealArrAcc v = (RealExpr.RealArrAcc)r; return AccLhs(ArrRhs2Lhs(v.item1), v.item2); }
            if (r.IsRealTupAcc) { RealExpr.RealTupAcc v = (RealExpr.RealTupAcc)r; return AccLhs(TupRhs2Lhs(v.item1), v.item2); }
            break;
          }
        case Expr.Tags.Earr:
          return ArrRhs2Lhs(((Expr.Earr)e).item);
        case Expr.Tags.Etup:
          return TupRhs2Lhs(((Expr.Etup)e).item);
        case Expr.Tags.Elhs:
          // An Elhs already holds a left hand side and is returned unchanged.
          return ((Expr.Elhs)e).item;
      }
      return null;
    }

    // ------------------------------------------------------------------
    // Widths and ranges
    // ------------------------------------------------------------------

    internal static FSharpOption<Tuple<int, QType>> TypeOfArrExpr(ArrExpr a)
    {
      // Gives the (length, element type) pair of an array expression, or None (null) when it can't
      // be told. Any tag not listed is an array variable, which stores this pair directly.
      switch (a.Tag)
      {
        default:
          return FSharpOption<Tuple<int, QType>>.Some(((ArrExpr.ArrVar)a).item2);
        case ArrExpr.Tags.ArrOfExprL:
          {
            FSharpList<Expr> eL = ((ArrExpr.ArrOfExprL)a).item;
            // An empty literal array has no element to type, so its type is None.
            if (eL.IsEmpty) return null;
            // Only the first element is typed; the other elements are assumed to have the same
            // type.
            FSharpOption<QType> ty = TypeOfExpr(eL.Head);
            return ty == null ? null : FSharpOption<Tuple<int, QType>>.Some(new Tuple<int, QType>(eL.Length, ty.Value));
          }
        case ArrExpr.Tags.ArrIte:
          {
            ArrExpr.ArrIte v = (ArrExpr.ArrIte)a;
            // Because None is null, ?? takes the else-branch's type only when the then-branch's
            // type is unknown.
            return TypeOfArrExpr(v.item2) ?? TypeOfArrExpr(v.item3);
          }
        case ArrExpr.Tags.ArrCase:
          // Only the expression after the case list is typed; the case branches are not looked at.
          return TypeOfArrExpr(((ArrExpr.ArrCase)a).item2);
        case ArrExpr.Tags.ArrArrAcc:
          {
            FSharpOption<Tuple<int, QType>> ty = TypeOfArrExpr(((ArrExpr.ArrArrAcc)a).item1);
            // An array of arrays gives the inner array's pair; an element that is not an array
            // makes the result None.
            return (ty != null && ty.Value.Item2.IsQarr) ? FSharpOption<Tuple<int, QType>>.Some(((QType.Qarr)ty.Value.Item2).Item) : null;
          }
        case ArrExpr.Tags.ArrTupAcc:
          {
            ArrExpr.ArrTupAcc v = (ArrExpr.ArrTupAcc)a;
            FSharpOption<QType> ty = TupComponentType(v.item1, v.item2);
            return (ty != null && ty.Value.IsQarr) ? FSharpOption<Tuple<int, QType>>.Some(((QType.Qarr)ty.Value).Item) : null;
          }
      }
    }

    internal static FSharpOption<FSharpList<QType>> TypeOfTupExpr(TupExpr t)
    {
      switch (t.Tag)
      {
        default:
          return FSharpOption<FSharpList<QType>>.Some(((TupExpr.TupVar)t).item2);
        case TupExpr.Tags.TupOfExprL:
          {
            FSharpList<QType> tys = FSharpList<QType>.Empty;
            // Walking the list in reverse and consing keeps the original order: for (e0, e1) the
            // loop sees e1 then e0 and builds [t0; t1].
            foreach (Expr e in ListModule.Reverse(((TupExpr.TupOfExprL)t).item))
            {
              FSharpOption<QType> ty = TypeOfExpr(e);
              // One component of unknown type makes the type of the whole tuple unknown.
              if (ty == null) return null;
              tys = FSharpList<QType>.Cons(ty.Value, tys);
            }
            return FSharpOption<FSharpList<QType>>.Some(tys);
          }
        case TupExpr.Tags.TupIte:
          {
            TupExpr.TupIte v = (TupExpr.TupIte)t;
            return TypeOfTupExpr(v.item2) ?? TypeOfTupExpr(v.item3);
          }
        case TupExpr.Tags.TupCase:
          return TypeOfTupExpr(((TupExpr.TupCase)t).item2);
        case TupExpr.Tags.TupArrAcc:
          {
            FSharpOption<Tuple<int, QType>> ty = TypeOfArrExpr(((TupExpr.TupArrAcc)t).item1);
            return (ty != null && ty.Value.Item2.IsQtup) ? FSharpOption<FSharpList<QType>>.Some(((QType.Qtup)ty.Value.Item2).Item) : null;
          }
        case TupExpr.Tags.TupTupAcc:
          {
            TupExpr.TupTupAcc v = (TupExpr.TupTupAcc)t;
            FSharpOption<QType> ty = TupComponentType(v.item1, v.item2);
            return (ty != null && ty.Value.IsQtup) ? FSharpOption<FSharpList<QType>>.Some(((QType.Qtup)ty.Value).Item) : null;
          }
      }
    }

    internal static FSharpOption<QType> ArrElementType(ArrExpr a)
    {
      FSharpOption<Tuple<int, QType>> ty = TypeOfArrExpr(a);
      return ty == null ? null : FSharpOption<QType>.Some(ty.Value.Item2);
    }

    internal static FSharpOption<QType> TupComponentType(TupExpr t, int k)
    {
      FSharpOption<FSharpList<QType>> tys = TypeOfTupExpr(t);
      // An out-of-range component index, or an unknown tuple type, gives None instead of throwing.
      return (tys == null || k < 0 || k >= tys.Value.Length) ? null : FSharpOption<QType>.Some(tys.Value[k]);
    }

    internal static FSharpOption<QType> TypeOfExpr(Expr e)
    {
      switch (e.Tag)
      {
        // Any tag not listed is Ebool.
        default:
          return FSharpOption<QType>.Some(QType.Qbool);
        case Expr.Tags.Ebtv:
          // The width and range options are put into the type as they are, so a Qbtv or Qnat built
          // here may itself hold None.
          return FSharpOption<QType>.Some(QType.NewQbtv(LengthOfBtvExpr(((Expr.Ebtv)e).item)));
        case Expr.Tags.Enat:
          return FSharpOption<QType>.Some(QType.NewQnat(RangeOfNatExpr(((Expr.Enat)e).item)));
        case Expr.Tags.Eint:
          return FSharpOption<QType>.Some(QType.NewQint(RangeOfIntExpr(((Expr.Eint)e).item)));
        case Expr.Tags.Ereal:
          return FSharpOption<QType>.Some(QType.Qreal);
        case Expr.Tags.Earr:
          {
            FSharpOption<Tuple<int, QType>> ty = TypeOfArrExpr(((Expr.Earr)e).item);
            return ty == null ? null : FSharpOption<QType>.Some(QType.NewQarr(ty.Value));
          }
        case Expr.Tags.Etup:
          {
            FSharpOption<FSharpList<QType>> ty = TypeOfTupExpr(((Expr.Etup)e).item);
            return ty == null ? null : FSharpOption<QType>.Some(QType.NewQtup(ty.Value));
          }
        case Expr.Tags.Elhs:
          // For a left hand side the declared type is always known, but Lhs2TypeRhs throws if the
          // lhs is malformed rather than giving None.
          return FSharpOption<QType>.Some(Lhs2TypeRhs(((Expr.Elhs)e).item).Item1);
      }
    }

    /// <summary>
    /// The width of a bitvector expression, if it can be told from the expression.
    /// </summary>
    public static FSharpOption<int> LengthOfBtvExpr(BtvExpr b)
    {
      switch (b.Tag)
      {
        // Any tag not listed is a bitvector variable, whose optional declared width is returned as
        // is.
        default:
          return ((BtvExpr.BtvVar)b).item2;
        case BtvExpr.Tags.BtvConst:
          return FSharpOption<int>.Some(((BtvExpr.BtvConst)b).item.Length);
        case BtvExpr.Tags.BtvOfNat:
          return FSharpOption<int>.Some(((BtvExpr.BtvOfNat)b).item2);
        case BtvExpr.Tags.BtvOfInt:
          return FSharpOption<int>.Some(((BtvExpr.BtvOfInt)b).item2);
        case BtvExpr.Tags.BtvOfBoolTup:
          return FSharpOption<int>.Some(((BtvExpr.BtvOfBoolTup)b).item.Length);
        case BtvExpr.Tags.BtvOfBoolArr:
          return FSharpOption<int>.Some(((BtvExpr.BtvOfBoolArr)b).item2);
        case BtvExpr.Tags.BtvNeg:
          return LengthOfBtvExpr(((BtvExpr.BtvNeg)b).item);
        case BtvExpr.Tags.BtvConj:
          // The bitwise operators take the first operand's width and fall back to the second's,
          // which assumes both operands have the same width.
          return LengthOfBtvExpr(((BtvExpr.BtvConj)b).item1) ?? LengthOfBtvExpr(((BtvExpr.BtvConj)b).item2);
        case BtvExpr.Tags.BtvDisj:
          return LengthOfBtvExpr(((BtvExpr.BtvDisj)b).item1) ?? LengthOfBtvExpr(((BtvExpr.BtvDisj)b).item2);
        case BtvExpr.Tags.BtvImpl:
          return LengthOfBtvExpr(((BtvExpr.BtvImpl)b).item1) ?? LengthOfBtvExpr(((BtvExpr.BtvImpl)b).item2);
        case BtvExpr.Tags.BtvEqv:
          return LengthOfBtvExpr(((BtvExpr.BtvEqv)b).item1) ?? LengthOfBtvExpr(((BtvExpr.BtvEqv)b).item2);
        case BtvExpr.Tags.BtvAppend:
          {
            FSharpOption<int> n1 = LengthOfBtvExpr(((BtvExpr.BtvAppend)b).item1);
            FSharpOption<int> n2 = LengthOfBtvExpr(((BtvExpr.BtvAppend)b).item2);
            // Append's width is the sum of both widths and is known only when both are; the
            // checked sum throws OverflowException if it exceeds int.
            return (n1 == null || n2 == null) ? null : FSharpOption<int>.Some(checked(n1.Value + n2.Value));
          }
        case BtvExpr.Tags.BtvSegment:
          {
            BtvExpr.BtvSegment v = (BtvExpr.BtvSegment)b;
            // A segment from bit n2 down to n1 has n2 - n1 + 1 bits; for 7:4 that is 4. The bounds
            // are not checked here.
            return FSharpOption<int>.Some(checked(v.item2 - v.item3 + 1));
          }
        case BtvExpr.Tags.BtvReverse:
          return LengthOfBtvExpr(((BtvExpr.BtvReverse)b).item);
        case BtvExpr.Tags.BtvReplicate:
          return FSharpOption<int>.Some(((BtvExpr.BtvReplicate)b).item2);
        case BtvExpr.Tags.BtvZeroAdjust:
          return FSharpOption<int>.Some(((BtvExpr.BtvZeroAdjust)b).item1);
        case BtvExpr.Tags.BtvSignAdjust:
          return FSharpOption<int>.Some(((BtvExpr.BtvSignAdjust)b).item1);
        case BtvExpr.Tags.BtvIte:
          return LengthOfBtvExpr(((BtvExpr.BtvIte)b).item2) ?? LengthOfBtvExpr(((BtvExpr.BtvIte)b).item3);
        case BtvExpr.Tags.BtvCase:
          // Only the expression after the case list is looked at, as in the other case forms.
          return LengthOfBtvExpr(((BtvExpr.BtvCase)b).item2);
        case BtvExpr.Tags.BtvNext:
          return LengthOfBtvExpr(((BtvExpr.BtvNext)b).item);
        case BtvExpr.Tags.BtvCont:
          return LengthOfBtvExpr(((BtvExpr.BtvCont)b).item);
        case BtvExpr.Tags.BtvArrAcc:
          {
            FSharpOption<QType> ty = ArrElementType(((BtvExpr.BtvArrAcc)b).item1);
            // The element type of the array must be a bitvector type; its Item is the optional
            // width, returned as is.
            return (ty != null && ty.Value.IsQbtv) ? ((QType.Qbtv)ty.Value).Item : null;
          }
        case BtvExpr.Tags.BtvTupAcc:
          {
            BtvExpr.BtvTupAcc v = (BtvExpr.BtvTupAcc)b;
            FSharpOption<QType> ty = TupComponentType(v.item1, v.item2);
            return (ty != null && ty.Value.IsQbtv) ? ((QType.Qbtv)ty.Value).Item : null;
          }
      }
    }

    /// <summary>
    /// The declared range of a nat expression that reads a variable, an array or a tuple.
    /// </summary>
    public static FSharpOption<FSharpList<bool>> RangeOfNatExpr(NatExpr n)
    {
      // Only forms that read declared storage carry a range; constants, conversions and arithmetic
      // fall to the default and give None.
      switch (n.Tag)
      {
        case NatExpr.Tags.NatVar:
          return ((NatExpr.NatVar)n).item2;
        case NatExpr.Tags.NatIte:
          // The then-branch's range is preferred; the else-branch's range is used only when the
          // first is None.
          return RangeOfNatExpr(((NatExpr.NatIte)n).item2) ?? RangeOfNatExpr(((NatExpr.NatIte)n).item3);
        case NatExpr.Tags.NatCase:
          return RangeOfNatExpr(((NatExpr.NatCase)n).item2);
        case NatExpr.Tags.NatNext:
          return RangeOfNatExpr(((NatExpr.NatNext)n).item);
        case NatExpr.Tags.NatCont:
          return RangeOfNatExpr(((NatExpr.NatCont)n).item);
        case NatExpr.Tags.NatArrAcc:
          {
            FSharpOption<QType> ty = ArrElementType(((NatExpr.NatArrAcc)n).item1);
            return (ty != null && ty.Value.IsQnat) ? ((QType.Qnat)ty.Value).Item : null;
          }
        case NatExpr.Tags.NatTupAcc:
          {
            NatExpr.NatTupAcc v = (NatExpr.NatTupAcc)n;
            FSharpOption<QType> ty = TupComponentType(v.item1, v.item2);
            return (ty != null && ty.Value.IsQnat) ? ((QType.Qnat)ty.Value).Item : null;
          }
        default:
          return null;
      }
    }

    /// <summary>
    /// The declared range of an int expression that reads a variable, an array or a tuple.
    /// </summary>
    public static FSharpOption<FSharpList<bool>> RangeOfIntExpr(IntExpr i)
    {
      switch (i.Tag)
      {
        case IntExpr.Tags.IntVar:
          return ((IntExpr.IntVar)i).item2;
        case IntExpr.Tags.IntIte:
          return RangeOfIntExpr(((IntExpr.IntIte)i).item2) ?? RangeOfIntExpr(((IntExpr.IntIte)i).item3);
        case IntExpr.Tags.IntCase:
          return RangeOfIntExpr(((IntExpr.IntCase)i).item2);
        case IntExpr.Tags.IntNext:
          return RangeOfIntExpr(((IntExpr.IntNext)i).item);
        case IntExpr.Tags.IntCont:
          return RangeOfIntExpr(((IntExpr.IntCont)i).item);
        case IntExpr.Tags.IntArrAcc:
          {
            FSharpOption<QType> ty = ArrElementType(((IntExpr.IntArrAcc)i).item1);
            return (ty != null && ty.Value.IsQint) ? ((QType.Qint)ty.Value).Item : null;
          }
        case IntExpr.Tags.IntTupAcc:
          {
            IntExpr.IntTupAcc v = (IntExpr.IntTupAcc)i;
            FSharpOption<QType> ty = TupComponentType(v.item1, v.item2);
            return (ty != null && ty.Value.IsQint) ? ((QType.Qint)ty.Value).Item : null;
          }
        default:
          return null;
      }
    }

    // ------------------------------------------------------------------
    // Bitvector constructors that compute on constants and Boolean tuples (MSB first)
    // ------------------------------------------------------------------

    /// <summary>
    /// Bit i of the Boolean array qn of length n.
    /// </summary>
    public static BoolExpr BitVar(QName qn, int n, int i)
    {
      // The index is built as a constant through Nat2BL, and the array's type is recorded as n
      // Booleans, so the access reads like any other Boolean array element.
      return BoolExpr.NewBoolArrAcc(ArrExpr.NewArrVar(qn, new Tuple<int, QType>(n, QType.Qbool)), NatExpr.NewNatConst(StaticEvaluation.Nat2BL(i)));
    }

    /// <summary>
    /// The bits of a constant or of a tuple of Booleans, MSB first; None for other forms.
    /// </summary>
    internal static FSharpOption<FSharpList<BoolExpr>> BitsOfBtvExpr(BtvExpr b)
    {
      // The bits come out in the stored MSB-first order. Any other form gives None, so the
      // builders below keep a symbolic node for it.
      if (b.IsBtvOfBoolTup)
      {
        return FSharpOption<FSharpList<BoolExpr>>.Some(((BtvExpr.BtvOfBoolTup)b).item);
      }
      if (b.IsBtvConst)
      {
        // Each constant bit becomes a BoolConst, so constants and Boolean tuples can be handled
        // alike as lists of formulas.
        return FSharpOption<FSharpList<BoolExpr>>.Some(ListModule.Map(FSharpFunc<bool, BoolExpr>.FromConverter(BoolExpr.NewBoolConst), ((BtvExpr.BtvConst)b).item));
      }
      return null;
    }

    public static BtvExpr MkBtvOfBoolTup(FSharpList<BoolExpr> bL)
    {
      // When every bit is constant, the result is folded back to a BtvConst; an empty list also
      // passes ForAll and gives an empty constant.
      if (ListModule.ForAll(FSharpFunc<BoolExpr, bool>.FromConverter(b => b.IsBoolConst), bL))
      {
        return BtvExpr.NewBtvConst(ListModule.Map(FSharpFunc<BoolExpr, bool>.FromConverter(b => ((BoolExpr.BoolConst)b).item), bL));
      }
      return BtvExpr.NewBtvOfBoolTup(bL);
    }

    public static BtvExpr MkBtvOfNat(NatExpr n, int len)
    {
      if (n.IsNatConst)
      {
        FSharpList<bool> bl = ((NatExpr.NatConst)n).item;
        // The code maps an empty bit list to len false bits; any other constant is zero-adjusted
        // to exactly len bits.
        return BtvExpr.NewBtvConst(bl.IsEmpty ? StaticEvaluation.StaticBtvReplicate(false, len) : StaticEvaluation.StaticBtvZeroAdjust(len, bl));
      }
      return BtvExpr.NewBtvOfNat(n, len);
    }

    public static BtvExpr MkBtvOfInt(IntExpr i, int len)
    {
      if (i.IsIntConst)
      {
        FSharpList<bool> bl = ((IntExpr.IntConst)i).item;
        // Same as MkBtvOfNat, except that a non-empty constant is widened with copies of its sign
        // bit.
        return BtvExpr.NewBtvConst(bl.IsEmpty ? StaticEvaluation.StaticBtvReplicate(false, len) : StaticEvaluation.StaticBtvSignAdjust(len, bl));
      }
      return BtvExpr.NewBtvOfInt(i, len);
    }

    public static BtvExpr MkBtvAppend(BtvExpr b1, BtvExpr b2)
    {
      FSharpOption<FSharpList<BoolExpr>> bits1 = BitsOfBtvExpr(b1);
      FSharpOption<FSharpList<BoolExpr>> bits2 = BitsOfBtvExpr(b2);
      // Folds only when both sides have explicit bits; b1 comes first, so constant [1,0] appended
      // with [1] gives [1,0,1], MSB first.
      if (bits1 != null && bits2 != null)
      {
        return MkBtvOfBoolTup(ListModule.Append(bits1.Value, bits2.Value));
      }
      return BtvExpr.NewBtvAppend(b1, b2);
    }

    /// <summary>
    /// Bits n2 down to n1 (counted from the LSB) of b.
    /// </summary>
    public static BtvExpr MkBtvSegment(BtvExpr b, int n2, int n1)
    {
      FSharpOption<FSharpList<BoolExpr>> bits = BitsOfBtvExpr(b);
      if (bits != null)
      {
        // n is the position of the top bit counted from the LSB, so an 8-bit value has n = 7.
        int n = checked(bits.Value.Length - 1);
        // Bounds are checked only when the bits are explicit; a symbolic segment node is built
        // without any check.
        if (n1 < 0 || n2 < n1 || n2 > n)
        {
          throw new Global.InternalException("MkBtvSegment: segment " + n2.ToString() + ":" + n1.ToString() + " is out of bounds for " + b.ToString());
        }
        // Bits are stored MSB first, so bit n2 sits at list index n - n2. For 8 bits and segment
        // 5:2 that skips 2 and takes 4.
        return MkBtvOfBoolTup(ListModule.Take(checked(n2 - n1 + 1), ListModule.Skip(checked(n - n2), bits.Value)));
      }
      return BtvExpr.NewBtvSegment(b, n2, n1);
    }

    public static BtvExpr MkBtvReverse(BtvExpr b)
    {
      FSharpOption<FSharpList<BoolExpr>> bits = BitsOfBtvExpr(b);
      if (bits != null)
      {
        // Reversing the list of explicit bits swaps MSB and LSB; constants fold back through
        // MkBtvOfBoolTup.
        return MkBtvOfBoolTup(ListModule.Reverse(bits.Value));
      }
      return BtvExpr.NewBtvReverse(b);
    }

    public static BtvExpr MkBtvReplicate(BoolExpr b, int n)
    {
      // A negative n is clamped to 0, giving an empty bitvector. The result always goes through
      // MkBtvOfBoolTup, so this builder never makes a BtvReplicate node.
      return MkBtvOfBoolTup(ListModule.Replicate(Math.Max(n, 0), b));
    }

    /// <summary>
    /// Keeps the low n bits, or pads with false bits in front.
    /// </summary>
    public static BtvExpr MkBtvZeroAdjust(int n, BtvExpr b)
    {
      FSharpOption<FSharpList<BoolExpr>> bits = BitsOfBtvExpr(b);
      if (bits != null)
      {
        // The padding bit is the constant false, so a constant input stays constant after
        // adjusting.
        return MkBtvOfBoolTup(AdjustBits(n, BoolExpr.NewBoolConst(false), bits.Value));
      }
      return BtvExpr.NewBtvZeroAdjust(n, b);
    }

    /// <summary>
    /// Keeps the low n bits, or pads with copies of the sign bit in front.
    /// </summary>
    public static BtvExpr MkBtvSignAdjust(int n, BtvExpr b)
    {
      FSharpOption<FSharpList<BoolExpr>> bits = BitsOfBtvExpr(b);
      // An empty bit list has no sign bit to copy, so it keeps a symbolic node instead.
      if (bits != null && !bits.Value.IsEmpty)
      {
        // The head of the MSB-first list is the sign bit; it is copied as a formula, so a symbolic
        // sign bit is repeated as the same formula.
        return MkBtvOfBoolTup(AdjustBits(n, bits.Value.Head, bits.Value));
      }
      return BtvExpr.NewBtvSignAdjust(n, b);
    }

    internal static FSharpList<BoolExpr> AdjustBits(int n, BoolExpr pad, FSharpList<BoolExpr> bits)
    {
      int len = bits.Length;
      // Shrinking keeps the low bits: [a, b, c] with n = 2 skips one bit and gives [b, c].
      if (n < len)
      {
        return ListModule.Skip(checked(len - n), bits);
      }
      // Growing pads in front: [a, b, c] with n = 5 gives [pad, pad, a, b, c]; with n equal to the
      // length the list is unchanged.
      return ListModule.Append(ListModule.Replicate(checked(n - len), pad), bits);
    }

    // ------------------------------------------------------------------
    // Equations
    // ------------------------------------------------------------------

    /// <summary>
    /// The equation e1 = e2 of two expressions of type ty; arrays are compared elementwise.
    /// </summary>
    public static BoolExpr MkEquExpr(QType ty, Expr e1, Expr e2)
    {
      // A Boolean equation goes through MkBoolEqu and may fold; the other scalar kinds and tuples
      // build equation nodes directly. The Get projections throw if an operand is of another kind.
      if (ty.IsQbool) return MkBoolEqu(GetBool(e1), GetBool(e2));
      if (ty.IsQbtv) return BoolExpr.NewBtvEqu(GetBtv(e1), GetBtv(e2));
      if (ty.IsQnat) return BoolExpr.NewNatEqu(GetNat(e1), GetNat(e2));
      if (ty.IsQint) return BoolExpr.NewIntEqu(GetInt(e1), GetInt(e2));
      if (ty.IsQreal) return BoolExpr.NewRealEqu(GetReal(e1), GetReal(e2));
      if (ty.IsQtup) return BoolExpr.NewTupEqu(GetTup(e1), GetTup(e2));
      Tuple<int, QType> arrTy = ((QType.Qarr)ty).Item;
      ArrExpr a1 = GetArr(e1);
      ArrExpr a2 = GetArr(e2);
      FSharpList<BoolExpr> equs = FSharpList<BoolExpr>.Empty;
      // Arrays are compared by unrolling into one equation per element. The loop runs from the
      // last index down so that consing leaves the list in index order 0..n-1.
      for (int i = arrTy.Item1 - 1; i >= 0; i--)
      {
        NatExpr idx = NatExpr.NewNatConst(StaticEvaluation.Nat2BL(i));
        // Each element equation recurses on the element type, so nested arrays unroll fully;
        // accesses into literal arrays fold to the elements themselves.
        equs = FSharpList<BoolExpr>.Cons(MkEquExpr(arrTy.Item2, MkArrAccExpr(arrTy.Item2, a1, idx), MkArrAccExpr(arrTy.Item2, a2, idx)), equs);
      }
      // For length 2 this gives (a[0] = b[0]) and (a[1] = b[1]) right-nested; a length-0 array
      // gives the empty conjunction, true.
      return MkListConj(equs);
    }

    // ------------------------------------------------------------------
    // Free variables
    // ------------------------------------------------------------------

    internal static FSharpSet<TypedVar> FVarsSingleton(QName x, QType ty)
    {
      // A free variable is a pair of name and type, so one name used at two types counts as two
      // elements of the set.
      return SetModule.Singleton(new TypedVar(x, ty));
    }

    internal static FSharpSet<TypedVar> FVarsUnion(FSharpSet<TypedVar> s1, FSharpSet<TypedVar> s2)
    {
      return SetModule.Union(s1, s2);
    }

    internal static FSharpSet<TypedVar> FVarsCases<T>(FSharpList<Tuple<BoolExpr, T>> cases, Func<T, FSharpSet<TypedVar>> fv)
    {
      FSharpSet<TypedVar> s = SetModule.Empty<TypedVar>();
      foreach (Tuple<BoolExpr, T> c in cases)
      {
        // Each case adds both its guard and its branch; fv walks the branch, whatever kind it has.
        s = FVarsUnion(s, FVarsUnion(FVarsBoolExpr(c.Item1), fv(c.Item2)));
      }
      return s;
    }

    internal static FSharpSet<TypedVar> FVarsExprList(FSharpList<Expr> eL)
    {
      FSharpSet<TypedVar> s = SetModule.Empty<TypedVar>();
      foreach (Expr e in eL)
      {
        s = FVarsUnion(s, FVarsExpr(e));
      }
      return s;
    }

    /// <summary>
    /// The free variables of a Boolean expression with their types; quantified variables are
    /// bound.
    /// </summary>
    public static FSharpSet<TypedVar> FVarsBoolExpr(BoolExpr b)
    {
      // Each case unites the variables of its operands; a Boolean variable is the default tag.
      switch (b.Tag)
      {
        default:
          return FVarsSingleton(((BoolExpr.BoolVar)b).item, QType.Qbool);
        case BoolExpr.Tags.BoolConst:
          return SetModule.Empty<TypedVar>();
        case BoolExpr.Tags.BoolNeg:
          return FVarsBoolExpr(((BoolExpr.BoolNeg)b).item);
        case BoolExpr.Tags.BoolConj: { var v = (BoolExpr.BoolConj)b; return FVarsUnion(FVarsBoolExpr(v.item1), FVarsBoolExpr(v.item2)); }
        case BoolExpr.Tags.BoolDisj: { var v = (BoolExpr.BoolDisj)b; return FVarsUnion(FVarsBoolExpr(v.item1), FVarsBoolExpr(v.item2)); }
        case BoolExpr.Tags.BoolImpl: { var v = (BoolExpr.BoolImpl)b; return FVarsUnion(FVarsBoolExpr(v.item1), FVarsBoolExpr(v.item2)); }
        case BoolExpr.Tags.BoolEqu: { var v = (BoolExpr.BoolEqu)b; return FVarsUnion(FVarsBoolExpr(v.item1), FVarsBoolExpr(v.item2)); }
        case BoolExpr.Tags.BtvEqu: { var v = (BoolExpr.BtvEqu)b; return FVarsUnion(FVarsBtvExpr(v.item1), FVarsBtvExpr(v.item2)); }
        case BoolExpr.Tags.TupEqu: { var v = (BoolExpr.TupEqu)b; return FVarsUnion(FVarsTupExpr(v.item1), FVarsTupExpr(v.item2)); }
        case BoolExpr.Tags.NatEqu: { var v = (BoolExpr.NatEqu)b; return FVarsUnion(FVarsNatExpr(v.item1), FVarsNatExpr(v.item2)); }
        case BoolExpr.Tags.NatLes: { var v = (BoolExpr.NatLes)b; return FVarsUnion(FVarsNatExpr(v.item1), FVarsNatExpr(v.item2)); }
        case BoolExpr.Tags.NatLeq: { var v = (BoolExpr.NatLeq)b; return FVarsUnion(FVarsNatExpr(v.item1), FVarsNatExpr(v.item2)); }
        case BoolExpr.Tags.IntEqu: { var v = (BoolExpr.IntEqu)b; return FVarsUnion(FVarsIntExpr(v.item1), FVarsIntExpr(v.item2)); }
        case BoolExpr.Tags.IntLes: { var v = (BoolExpr.IntLes)b; return FVarsUnion(FVarsIntExpr(v.item1), FVarsIntExpr(v.item2)); }
        case BoolExpr.Tags.IntLeq: { var v = (BoolExpr.IntLeq)b; return FVarsUnion(FVarsIntExpr(v.item1), FVarsIntExpr(v.item2)); }
        case BoolExpr.Tags.RealEqu: { var v = (BoolExpr.RealEqu)b; return FVarsUnion(FVarsRealExpr(v.item1), FVarsRealExpr(v.item2)); }
        case BoolExpr.Tags.RealLes: { var v = (BoolExpr.RealLes)b; return FVarsUnion(FVarsRealExpr(v.item1), FVarsRealExpr(v.item2)); }
        case BoolExpr.Tags.RealLeq: { var v = (BoolExpr.RealLeq)b; return FVarsUnion(FVarsRealExpr(v.item1), FVarsRealExpr(v.item2)); }
        // Only the bitvector operand is walked; the other field is not an expression.
        case BoolExpr.Tags.BoolBitOfBtv:
          return FVarsBtvExpr(((BoolExpr.BoolBitOfBtv)b).item1);
        // A quantifier removes only the pair with its own name and type, so the same name used at
        // another type inside the body stays free.
        case BoolExpr.Tags.BoolExists: { var v = (BoolExpr.BoolExists)b; return SetModule.Remove(new TypedVar(v.item1, v.item2), FVarsBoolExpr(v.item3)); }
        case BoolExpr.Tags.BoolForall: { var v = (BoolExpr.BoolForall)b; return SetModule.Remove(new TypedVar(v.item1, v.item2), FVarsBoolExpr(v.item3)); }
        case BoolExpr.Tags.BoolPresent:
          // A presence test reads the left hand side, including any index expressions in it.
          return FVarsLhsExpr(((BoolExpr.BoolPresent)b).item);
        case BoolExpr.Tags.BoolIte: { var v = (BoolExpr.BoolIte)b; return FVarsUnion(FVarsBoolExpr(v.item1), FVarsUnion(FVarsBoolExpr(v.item2), FVarsBoolExpr(v.item3))); }
        case BoolExpr.Tags.BoolCase: { var v = (BoolExpr.BoolCase)b; return FVarsUnion(FVarsCases(v.item1, FVarsBoolExpr), FVarsBoolExpr(v.item2)); }
        case BoolExpr.Tags.BoolNext:
          return FVarsBoolExpr(((BoolExpr.BoolNext)b).item);
        case BoolExpr.Tags.BoolCont:
          return FVarsBoolExpr(((BoolExpr.BoolCont)b).item);
        // An array access adds the variables of both the array and the index; a tuple access below
        // has a plain int index, so only the tuple adds any.
        case BoolExpr.Tags.BoolArrAcc: { var v = (BoolExpr.BoolArrAcc)b; return FVarsUnion(FVarsArrExpr(v.item1), FVarsNatExpr(v.item2)); }
        case BoolExpr.Tags.BoolTupAcc:
          return FVarsTupExpr(((BoolExpr.BoolTupAcc)b).item1);
      }
    }

    public static FSharpSet<TypedVar> FVarsNatExpr(NatExpr n)
    {
      switch (n.Tag)
      {
        // Any tag not listed is a nat variable, recorded with its optional range in its type.
        default: { var v = (NatExpr.NatVar)n; return FVarsSingleton(v.item1, QType.NewQnat(v.item2)); }
        case NatExpr.Tags.NatConst:
          return SetModule.Empty<TypedVar>();
        case NatExpr.Tags.NatOfBtv:
          return FVarsBtvExpr(((NatExpr.NatOfBtv)n).item);
        case NatExpr.Tags.IntAbs:
          return FVarsIntExpr(((NatExpr.IntAbs)n).item);
        case NatExpr.Tags.NatSat:
          // Only item2 is walked; item1 is kept as a plain value and is never mapped as an
          // expression either (see MapNat).
          return FVarsNatExpr(((NatExpr.NatSat)n).item2);
        case NatExpr.Tags.NatAdd: { var v = (NatExpr.NatAdd)n; return FVarsUnion(FVarsNatExpr(v.item1), FVarsNatExpr(v.item2)); }
        case NatExpr.Tags.NatSub: { var v = (NatExpr.NatSub)n; return FVarsUnion(FVarsNatExpr(v.item1), FVarsNatExpr(v.item2)); }
        case NatExpr.Tags.NatMul: { var v = (NatExpr.NatMul)n; return FVarsUnion(FVarsNatExpr(v.item1), FVarsNatExpr(v.item2)); }
        case NatExpr.Tags.NatDiv: { var v = (NatExpr.NatDiv)n; return FVarsUnion(FVarsNatExpr(v.item1), FVarsNatExpr(v.item2)); }
        case NatExpr.Tags.NatMod: { var v = (NatExpr.NatMod)n; return FVarsUnion(FVarsNatExpr(v.item1), FVarsNatExpr(v.item2)); }
        case NatExpr.Tags.NatExp: { var v = (NatExpr.NatExp)n; return FVarsUnion(FVarsNatExpr(v.item1), FVarsNatExpr(v.item2)); }
        case NatExpr.Tags.NatLog2:
          return FVarsNatExpr(((NatExpr.NatLog2)n).item);
        case NatExpr.Tags.NatIte: { var v = (NatExpr.NatIte)n; return FVarsUnion(FVarsBoolExpr(v.item1), FVarsUnion(FVarsNatExpr(v.item2), FVarsNatExpr(v.item3))); }
        case NatExpr.Tags.NatCase: { var v = (NatExpr.NatCase)n; return FVarsUnion(FVarsCases(v.item1, FVarsNatExpr), FVarsNatExpr(v.item2)); }
        case NatExpr.Tags.NatNext:
          return FVarsNatExpr(((NatExpr.NatNext)n).item);
        case NatExpr.Tags.NatCont:
          return FVarsNatExpr(((NatExpr.NatCont)n).item);
        case NatExpr.Tags.NatArrAcc: { var v = (NatExpr.NatArrAcc)n; return FVarsUnion(FVarsArrExpr(v.item1), FVarsNatExpr(v.item2)); }
        case NatExpr.Tags.NatTupAcc:
          return FVarsTupExpr(((NatExpr.NatTupAcc)n).item1);
      }
    }

    public static FSharpSet<TypedVar> FVarsIntExpr(IntExpr i)
    {
      switch (i.Tag)
      {
        default: { var v = (IntExpr.IntVar)i; return FVarsSingleton(v.item1, QType.NewQint(v.item2)); }
        case IntExpr.Tags.IntConst:
          return SetModule.Empty<TypedVar>();
        case IntExpr.Tags.IntOfNat:
          return FVarsNatExpr(((IntExpr.IntOfNat)i).item);
        case IntExpr.Tags.IntOfBtv:
          return FVarsBtvExpr(((IntExpr.IntOfBtv)i).item);
        case IntExpr.Tags.IntSat:
          // As with NatSat, only the operand item2 can hold variables.
          return FVarsIntExpr(((IntExpr.IntSat)i).item2);
        case IntExpr.Tags.IntAdd: { var v = (IntExpr.IntAdd)i; return FVarsUnion(FVarsIntExpr(v.item1), FVarsIntExpr(v.item2)); }
        case IntExpr.Tags.IntSub: { var v = (IntExpr.IntSub)i; return FVarsUnion(FVarsIntExpr(v.item1), FVarsIntExpr(v.item2)); }
        case IntExpr.Tags.IntMul: { var v = (IntExpr.IntMul)i; return FVarsUnion(FVarsIntExpr(v.item1), FVarsIntExpr(v.item2)); }
        case IntExpr.Tags.IntDiv: { var v = (IntExpr.IntDiv)i; return FVarsUnion(FVarsIntExpr(v.item1), FVarsIntExpr(v.item2)); }
        case IntExpr.Tags.IntMod: { var v = (IntExpr.IntMod)i; return FVarsUnion(FVarsIntExpr(v.item1), FVarsIntExpr(v.item2)); }
        case IntExpr.Tags.IntIte: { var v = (IntExpr.IntIte)i; return FVarsUnion(FVarsBoolExpr(v.item1), FVarsUnion(FVarsIntExpr(v.item2), FVarsIntExpr(v.item3))); }
        case IntExpr.Tags.IntCase: { var v = (IntExpr.IntCase)i; return FVarsUnion(FVarsCases(v.item1, FVarsIntExpr), FVarsIntExpr(v.item2)); }
        case IntExpr.Tags.IntNext:
          return FVarsIntExpr(((IntExpr.IntNext)i).item);
        case IntExpr.Tags.IntCont:
          return FVarsIntExpr(((IntExpr.IntCont)i).item);
        case IntExpr.Tags.IntArrAcc: { var v = (IntExpr.IntArrAcc)i; return FVarsUnion(FVarsArrExpr(v.item1), FVarsNatExpr(v.item2)); }
        case IntExpr.Tags.IntTupAcc:
          return FVarsTupExpr(((IntExpr.IntTupAcc)i).item1);
      }
    }

    public static FSharpSet<TypedVar> FVarsRealExpr(RealExpr r)
    {
      switch (r.Tag)
      {
        default:
          return FVarsSingleton(((RealExpr.RealVar)r).item, QType.Qreal);
        case RealExpr.Tags.RealConst:
          return SetModule.Empty<TypedVar>();
        case RealExpr.Tags.RealOfNat:
          return FVarsNatExpr(((RealExpr.RealOfNat)r).item);
        case RealExpr.Tags.RealOfInt:
          return FVarsIntExpr(((RealExpr.RealOfInt)r).item);
        case RealExpr.Tags.RealAdd: { var v = (RealExpr.RealAdd)r; return FVarsUnion(FVarsRealExpr(v.item1), FVarsRealExpr(v.item2)); }
        case RealExpr.Tags.RealSub: { var v = (RealExpr.RealSub)r; return FVarsUnion(FVarsRealExpr(v.item1), FVarsRealExpr(v.item2)); }
        case RealExpr.Tags.RealMul: { var v = (RealExpr.RealMul)r; return FVarsUnion(FVarsRealExpr(v.item1), FVarsRealExpr(v.item2)); }
        case RealExpr.Tags.RealDiv: { var v = (RealExpr.RealDiv)r; return FVarsUnion(FVarsRealExpr(v.item1), FVarsRealExpr(v.item2)); }
        case RealExpr.Tags.RealDrv:
          return FVarsRealExpr(((RealExpr.RealDrv)r).item);
        case RealExpr.Tags.RealSin:
          return FVarsRealExpr(((RealExpr.RealSin)r).item);
        case RealExpr.Tags.RealCos:
          return FVarsRealExpr(((RealExpr.RealCos)r).item);
        case RealExpr.Tags.RealExp: { var v = (RealExpr.RealExp)r; return FVarsUnion(FVarsRealExpr(v.item1), FVarsRealExpr(v.item2)); }
        case RealExpr.Tags.RealLog2:
          return FVarsRealExpr(((RealExpr.RealLog2)r).item);
        case RealExpr.Tags.RealIte: { var v = (RealExpr.RealIte)r; return FVarsUnion(FVarsBoolExpr(v.item1), FVarsUnion(FVarsRealExpr(v.item2), FVarsRealExpr(v.item3))); }
        case RealExpr.Tags.RealCase: { var v = (RealExpr.RealCase)r; return FVarsUnion(FVarsCases(v.item1, FVarsRealExpr), FVarsRealExpr(v.item2)); }
        case RealExpr.Tags.RealNext:
          return FVarsRealExpr(((RealExpr.RealNext)r).item);
        case RealExpr.Tags.RealCont:
          return FVarsRealExpr(((RealExpr.RealCont)r).item);
        case RealExpr.Tags.RealArrAcc: { var v = (RealExpr.RealArrAcc)r; return FVarsUnion(FVarsArrExpr(v.item1), FVarsNatExpr(v.item2)); }
        case RealExpr.Tags.RealTupAcc:
          return FVarsTupExpr(((RealExpr.RealTupAcc)r).item1);
      }
    }

    public static FSharpSet<TypedVar> FVarsBtvExpr(BtvExpr b)
    {
      switch (b.Tag)
      {
        default: { var v = (BtvExpr.BtvVar)b; return FVarsSingleton(v.item1, QType.NewQbtv(v.item2)); }
        case BtvExpr.Tags.BtvConst:
          return SetModule.Empty<TypedVar>();
        case BtvExpr.Tags.BtvOfNat:
          return FVarsNatExpr(((BtvExpr.BtvOfNat)b).item1);
        case BtvExpr.Tags.BtvOfInt:
          return FVarsIntExpr(((BtvExpr.BtvOfInt)b).item1);
        case BtvExpr.Tags.BtvOfBoolTup:
          {
            FSharpSet<TypedVar> s = SetModule.Empty<TypedVar>();
            // A bitvector built from Boolean formulas has the union of their free variables.
            foreach (BoolExpr x in ((BtvExpr.BtvOfBoolTup)b).item) s = FVarsUnion(s, FVarsBoolExpr(x));
            return s;
          }
        // The Boolean array is known only by name and width, so its pair is rebuilt with the type
        // of an array of that many Booleans.
        case BtvExpr.Tags.BtvOfBoolArr: { var v = (BtvExpr.BtvOfBoolArr)b; return FVarsSingleton(v.item1, QType.NewQarr(new Tuple<int, QType>(v.item2, QType.Qbool))); }
        case BtvExpr.Tags.BtvNeg:
          return FVarsBtvExpr(((BtvExpr.BtvNeg)b).item);
        case BtvExpr.Tags.BtvConj: { var v = (BtvExpr.BtvConj)b; return FVarsUnion(FVarsBtvExpr(v.item1), FVarsBtvExpr(v.item2)); }
        case BtvExpr.Tags.BtvDisj: { var v = (BtvExpr.BtvDisj)b; return FVarsUnion(FVarsBtvExpr(v.item1), FVarsBtvExpr(v.item2)); }
        case BtvExpr.Tags.BtvImpl: { var v = (BtvExpr.BtvImpl)b; return FVarsUnion(FVarsBtvExpr(v.item1), FVarsBtvExpr(v.item2)); }
        case BtvExpr.Tags.BtvEqv: { var v = (BtvExpr.BtvEqv)b; return FVarsUnion(FVarsBtvExpr(v.item1), FVarsBtvExpr(v.item2)); }
        case BtvExpr.Tags.BtvAppend: { var v = (BtvExpr.BtvAppend)b; return FVarsUnion(FVarsBtvExpr(v.item1), FVarsBtvExpr(v.item2)); }
        case BtvExpr.Tags.BtvSegment:
          return FVarsBtvExpr(((BtvExpr.BtvSegment)b).item1);
        case BtvExpr.Tags.BtvReverse:
          return FVarsBtvExpr(((BtvExpr.BtvReverse)b).item);
        case BtvExpr.Tags.BtvReplicate:
          // Replicate takes one Boolean formula and a count; only the formula adds variables.
          return FVarsBoolExpr(((BtvExpr.BtvReplicate)b).item1);
        case BtvExpr.Tags.BtvZeroAdjust:
          return FVarsBtvExpr(((BtvExpr.BtvZeroAdjust)b).item2);
        case BtvExpr.Tags.BtvSignAdjust:
          return FVarsBtvExpr(((BtvExpr.BtvSignAdjust)b).item2);
        case BtvExpr.Tags.BtvIte: { var v = (BtvExpr.BtvIte)b; return FVarsUnion(FVarsBoolExpr(v.item1), FVarsUnion(FVarsBtvExpr(v.item2), FVarsBtvExpr(v.item3))); }
        case BtvExpr.Tags.BtvCase: { var v = (BtvExpr.BtvCase)b; return FVarsUnion(FVarsCases(v.item1, FVarsBtvExpr), FVarsBtvExpr(v.item2)); }
        case BtvExpr.Tags.BtvNext:
          return FVarsBtvExpr(((BtvExpr.BtvNext)b).item);
        case BtvExpr.Tags.BtvCont:
          return FVarsBtvExpr(((BtvExpr.BtvCont)b).item);
        case BtvExpr.Tags.BtvArrAcc: { var v = (BtvExpr.BtvArrAcc)b; return FVarsUnion(FVarsArrExpr(v.item1), FVarsNatExpr(v.item2)); }
        case BtvExpr.Tags.BtvTupAcc:
          return FVarsTupExpr(((BtvExpr.BtvTupAcc)b).item1);
      }
    }

    public static FSharpSet<TypedVar> FVarsArrExpr(ArrExpr a)
    {
      switch (a.Tag)
      {
        // Any tag not listed is an array variable; a literal array adds the variables of all its
        // elements.
        default: { var v = (ArrExpr.ArrVar)a; return FVarsSingleton(v.item1, QType.NewQarr(v.item2)); }
        case ArrExpr.Tags.ArrOfExprL:
          return FVarsExprList(((ArrExpr.ArrOfExprL)a).item);
        case ArrExpr.Tags.ArrIte: { var v = (ArrExpr.ArrIte)a; return FVarsUnion(FVarsBoolExpr(v.item1), FVarsUnion(FVarsArrExpr(v.item2), FVarsArrExpr(v.item3))); }
        case ArrExpr.Tags.ArrCase: { var v = (ArrExpr.ArrCase)a; return FVarsUnion(FVarsCases(v.item1, FVarsArrExpr), FVarsArrExpr(v.item2)); }
        case ArrExpr.Tags.ArrArrAcc: { var v = (ArrExpr.ArrArrAcc)a; return FVarsUnion(FVarsArrExpr(v.item1), FVarsNatExpr(v.item2)); }
        case ArrExpr.Tags.ArrTupAcc:
          return FVarsTupExpr(((ArrExpr.ArrTupAcc)a).item1);
      }
    }

    public static FSharpSet<TypedVar> FVarsTupExpr(TupExpr t)
    {
      switch (t.Tag)
      {
        default: { var v = (TupExpr.TupVar)t; return FVarsSingleton(v.item1, QType.NewQtup(v.item2)); }
        case TupExpr.Tags.TupOfExprL:
          return FVarsExprList(((TupExpr.TupOfExprL)t).item);
        case TupExpr.Tags.TupIte: { var v = (TupExpr.TupIte)t; return FVarsUnion(FVarsBoolExpr(v.item1), FVarsUnion(FVarsTupExpr(v.item2), FVarsTupExpr(v.item3))); }
        case TupExpr.Tags.TupCase: { var v = (TupExpr.TupCase)t; return FVarsUnion(FVarsCases(v.item1, FVarsTupExpr), FVarsTupExpr(v.item2)); }
        case TupExpr.Tags.TupArrAcc: { var v = (TupExpr.TupArrAcc)t; return FVarsUnion(FVarsArrExpr(v.item1), FVarsNatExpr(v.item2)); }
        case TupExpr.Tags.TupTupAcc:
          return FVarsTupExpr(((TupExpr.TupTupAcc)t).item1);
      }
    }

    public static FSharpSet<TypedVar> FVarsLhsExpr(LhsExpr lhs)
    {
      switch (lhs.Tag)
      {
        default: { var v = (LhsExpr.LhsVar)lhs; return FVarsSingleton(v.item1, v.item2); }
        // A written array element adds the variables of its index, since the index is read even
        // when the element is written.
        case LhsExpr.Tags.LhsArrAcc: { var v = (LhsExpr.LhsArrAcc)lhs; return FVarsUnion(FVarsLhsExpr(v.item1), FVarsNatExpr(v.item2)); }
        case LhsExpr.Tags.LhsTupAcc:
          return FVarsLhsExpr(((LhsExpr.LhsTupAcc)lhs).item1);
      }
    }

    public static FSharpSet<TypedVar> FVarsExpr(Expr e)
    {
      switch (e.Tag)
      {
        default:
          return FVarsBoolExpr(((Expr.Ebool)e).item);
        case Expr.Tags.Ebtv:
          return FVarsBtvExpr(((Expr.Ebtv)e).item);
        case Expr.Tags.Enat:
          return FVarsNatExpr(((Expr.Enat)e).item);
        case Expr.Tags.Eint:
          return FVarsIntExpr(((Expr.Eint)e).item);
        case Expr.Tags.Ereal:
          return FVarsRealExpr(((Expr.Ereal)e).item);
        case Expr.Tags.Earr:
          return FVarsArrExpr(((Expr.Earr)e).item);
        case Expr.Tags.Etup:
          return FVarsTupExpr(((Expr.Etup)e).item);
        case Expr.Tags.Elhs:
          return FVarsLhsExpr(((Expr.Elhs)e).item);
      }
    }

    // ------------------------------------------------------------------
    // Substitution of variables by expressions
    // ------------------------------------------------------------------

    /// <summary>
    /// The name that rho maps x to, if rho maps it to a variable; otherwise x.
    /// </summary>
    public static QName SubstQName(FSharpMap<QName, Expr> rho, QName x)
    {
      // Renames only when rho maps x to a plain variable; for rho {x -> y} the result is y, but
      // for x mapped to a constant or operator x stays.
      FSharpOption<Expr> e = MapModule.TryFind(x, rho);
      QName y = e == null ? null : VarOfExpr(e.Value);
      return y ?? x;
    }

    /// <summary>
    /// The replacement of a variable, array access or tuple access (as an Expr), if any.
    /// </summary>
    /// <summary>
    /// The name of a variable expression, or null.
    /// </summary>
    internal static QName VarOfExpr(Expr e)
    {
      // Any plain variable of any type gives its name, whether it is a typed node or an Elhs
      // holding an LhsVar; accesses give null.
      LhsExpr lhs = TryRhs2Lhs(e);
      return (lhs != null && lhs.IsLhsVar) ? ((LhsExpr.LhsVar)lhs).item1 : null;
    }

    internal static ExprLeaf SubstLeaf(FSharpMap<QName, Expr> rho)
    {
      // Only plain variables are looked up, so accesses return null and the Map functions go on
      // into their parts, where the container variable gets replaced.
      return e =>
      {
        QName x = VarOfExpr(e);
        return x == null ? null : MapModule.TryFind(x, rho);
      };
    }

    internal static ExprLeaf RewriteLeaf(FSharpMap<LhsExpr, Expr> m)
    {
      return e =>
      {
        // The whole left hand side is the key, so an access such as a[3] can be replaced as a
        // unit. Lookup in the F# map uses structural comparison, so the index must have the same
        // form as in the key.
        LhsExpr lhs = TryRhs2Lhs(e);
        return lhs == null ? null : MapModule.TryFind(lhs, m);
      };
    }

    /// <summary>
    /// Inside a quantifier over x, nothing that reads x is replaced.
    /// </summary>
    internal static ExprLeaf BindLeaf(ExprLeaf leaf, QName x)
    {
      // Blocks the replacement of any node that reads a variable named x at any type; the check is
      // by name only. In exists x. x and y with rho {x -> p, y -> q}, only y is replaced.
      return e => SetModule.Exists(FSharpFunc<TypedVar, bool>.FromConverter(tv => tv.Item1.Equals(x)), FVarsExpr(e)) ? null : leaf(e);
    }

    internal static BtvExpr MapBoolArr(ExprLeaf leaf, QName x, int n)
    {
      // The node holds only a name and a width, so the leaf is asked about an array variable built
      // from them.
      FSharpOption<Expr> e = leaf(Expr.NewEarr(ArrExpr.NewArrVar(x, new Tuple<int, QType>(n, QType.Qbool))));
      if (e == null) return BtvExpr.NewBtvOfBoolArr(x, n);
      ArrExpr a = GetArr(e.Value);
      // A replacement by another array variable just renames; the width n is kept.
      if (a.IsArrVar) return BtvExpr.NewBtvOfBoolArr(((ArrExpr.ArrVar)a).item1, n);
      // A literal array becomes a bitvector of its elements as Boolean formulas; GetBool throws if
      // an element is not Boolean.
      if (a.IsArrOfExprL) return BtvExpr.NewBtvOfBoolTup(ListModule.Map(FSharpFunc<Expr, BoolExpr>.FromConverter(GetBool), ((ArrExpr.ArrOfExprL)a).item));
      throw new Global.InternalException("Subst: " + a.ToString() + " can not replace the Boolean array " + x.ToString());
    }

    /// <summary>
    /// Maps a left hand side; null if a part is replaced by an expression that is no left hand side.
    /// </summary>
    internal static LhsExpr MapLhs(ExprLeaf leaf, LhsExpr lhs)
    {
      switch (lhs.Tag)
      {
        default:
          {
            // Any tag not listed is a plain variable; a replacement must itself read as a left
            // hand side, or the result is null.
            FSharpOption<Expr> e = leaf(Expr.NewElhs(lhs));
            return e == null ? lhs : TryRhs2Lhs(e.Value);
          }
        case LhsExpr.Tags.LhsArrAcc:
          {
            var v = (LhsExpr.LhsArrAcc)lhs;
            // The whole access is offered to the leaf before its parts, so RewriteLeaf can replace
            // a[3] entirely. A replacement that is no left hand side makes the result null.
            FSharpOption<Expr> e = leaf(Expr.NewElhs(lhs));
            if (e != null) return TryRhs2Lhs(e.Value);
            LhsExpr l = MapLhs(leaf, v.item1);
            // Otherwise the container is mapped, and a null from it propagates; the index is
            // mapped as an ordinary nat expression, so it may become any expression.
            return l == null ? null : LhsExpr.NewLhsArrAcc(l, MapNat(leaf, v.item2));
          }
        case LhsExpr.Tags.LhsTupAcc:
          {
            var v = (LhsExpr.LhsTupAcc)lhs;
            FSharpOption<Expr> e = leaf(Expr.NewElhs(lhs));
            if (e != null) return TryRhs2Lhs(e.Value);
            LhsExpr l = MapLhs(leaf, v.item1);
            // The component index is a plain int and is kept as is.
            return l == null ? null : LhsExpr.NewLhsTupAcc(l, v.item2);
          }
      }
    }

    /// <summary>
    /// The three Subst wrappers differ only in the kind of tree mapped; all of them replace plain
    /// variables only.
    /// </summary>
    public static BoolExpr SubstBool(FSharpMap<QName, Expr> rho, BoolExpr b) => MapBool(SubstLeaf(rho), b);
    public static NatExpr SubstNat(FSharpMap<QName, Expr> rho, NatExpr n) => MapNat(SubstLeaf(rho), n);
    public static Expr SubstExpr(FSharpMap<QName, Expr> rho, Expr e) => MapExpr(SubstLeaf(rho), e);

    /// <summary>
    /// Replaces the left hand sides (variables, array and tuple accesses) that m maps.
    /// </summary>
    public static BoolExpr RewriteBool(FSharpMap<LhsExpr, Expr> m, BoolExpr b) => MapBool(RewriteLeaf(m), b);
    /// <summary>
    /// Like RewriteBool for an expression of any kind.
    /// </summary>
    public static Expr RewriteExpr(FSharpMap<LhsExpr, Expr> m, Expr e) => MapExpr(RewriteLeaf(m), e);

    internal static FSharpList<Tuple<BoolExpr, T>> MapCases<T>(ExprLeaf leaf, FSharpList<Tuple<BoolExpr, T>> cases, Func<ExprLeaf, T, T> map)
    {
      // Guards and branches are both mapped, and the cases keep their order.
      return ListModule.Map(FSharpFunc<Tuple<BoolExpr, T>, Tuple<BoolExpr, T>>.FromConverter(c => new Tuple<BoolExpr, T>(MapBool(leaf, c.Item1), map(leaf, c.Item2))), cases);
    }

    internal static FSharpList<Expr> MapExprList(ExprLeaf leaf, FSharpList<Expr> eL)
    {
      // Maps each element of the list on its own, keeping the order.
      return ListModule.Map(FSharpFunc<Expr, Expr>.FromConverter(e => MapExpr(leaf, e)), eL);
    }

    internal static BoolExpr MapBool(ExprLeaf leaf, BoolExpr b)
    {
      // Accesses are offered to the leaf whole first. If that gives null, the switch below reaches
      // their own case and descends, so the leaf is asked only once per node.
      if (b.IsBoolArrAcc || b.IsBoolTupAcc)
      {
        FSharpOption<Expr> e = leaf(Expr.NewEbool(b));
        if (e != null) return GetBool(e.Value);
      }
      // Nodes are rebuilt with the raw constructors, so nothing folds after mapping: with rho {x
      // -> true}, x and y becomes Conj(true, y).
      switch (b.Tag)
      {
        default:
          {
            // Any tag not listed is a Boolean variable; GetBool throws if the leaf replaces it
            // with a non-Boolean expression.
            FSharpOption<Expr> e = leaf(Expr.NewEbool(b));
            return e == null ? b : GetBool(e.Value);
          }
        case BoolExpr.Tags.BoolConst:
          return b;
        case BoolExpr.Tags.BoolNeg:
          return BoolExpr.NewBoolNeg(MapBool(leaf, ((BoolExpr.BoolNeg)b).item));
        case BoolExpr.Tags.BoolConj: { var v = (BoolExpr.BoolConj)b; return BoolExpr.NewBoolConj(MapBool(leaf, v.item1), MapBool(leaf, v.item2)); }
        case BoolExpr.Tags.BoolDisj: { var v = (BoolExpr.BoolDisj)b; return BoolExpr.NewBoolDisj(MapBool(leaf, v.item1), MapBool(leaf, v.item2)); }
        case BoolExpr.Tags.BoolImpl: { var v = (BoolExpr.BoolImpl)b; return BoolExpr.NewBoolImpl(MapBool(leaf, v.item1), MapBool(leaf, v.item2)); }
        case BoolExpr.Tags.BoolEqu: { var v = (BoolExpr.BoolEqu)b; return BoolExpr.NewBoolEqu(MapBool(leaf, v.item1), MapBool(leaf, v.item2)); }
        case BoolExpr.Tags.BtvEqu: { var v = (BoolExpr.BtvEqu)b; return BoolExpr.NewBtvEqu(MapBtv(leaf, v.item1), MapBtv(leaf, v.item2)); }
        case BoolExpr.Tags.TupEqu: { var v = (BoolExpr.TupEqu)b; return BoolExpr.NewTupEqu(MapTup(leaf, v.item1), MapTup(leaf, v.item2)); }
        case BoolExpr.Tags.NatEqu: { var v = (BoolExpr.NatEqu)b; return BoolExpr.NewNatEqu(MapNat(leaf, v.item1), MapNat(leaf, v.item2)); }
        case BoolExpr.Tags.NatLes: { var v = (BoolExpr.NatLes)b; return BoolExpr.NewNatLes(MapNat(leaf, v.item1), MapNat(leaf, v.item2)); }
        case BoolExpr.Tags.NatLeq: { var v = (BoolExpr.NatLeq)b; return BoolExpr.NewNatLeq(MapNat(leaf, v.item1), MapNat(leaf, v.item2)); }
        case BoolExpr.Tags.IntEqu: { var v = (BoolExpr.IntEqu)b; return BoolExpr.NewIntEqu(MapInt(leaf, v.item1), MapInt(leaf, v.item2)); }
        case BoolExpr.Tags.IntLes: { var v = (BoolExpr.IntLes)b; return BoolExpr.NewIntLes(MapInt(leaf, v.item1), MapInt(leaf, v.item2)); }
        case BoolExpr.Tags.IntLeq: { var v = (BoolExpr.IntLeq)b; return BoolExpr.NewIntLeq(MapInt(leaf, v.item1), MapInt(leaf, v.item2)); }
        case BoolExpr.Tags.RealEqu: { var v = (BoolExpr.RealEqu)b; return BoolExpr.NewRealEqu(MapReal(leaf, v.item1), MapReal(leaf, v.item2)); }
        case BoolExpr.Tags.RealLes: { var v = (BoolExpr.RealLes)b; return BoolExpr.NewRealLes(MapReal(leaf, v.item1), MapReal(leaf, v.item2)); }
        case BoolExpr.Tags.RealLeq: { var v = (BoolExpr.RealLeq)b; return BoolExpr.NewRealLeq(MapReal(leaf, v.item1), MapReal(leaf, v.item2)); }
        case BoolExpr.Tags.BoolBitOfBtv: { var v = (BoolExpr.BoolBitOfBtv)b; return BoolExpr.NewBoolBitOfBtv(MapBtv(leaf, v.item1), v.item2); }
        // The bound name and type are kept, and the body is mapped with a leaf that leaves reads
        // of the bound name alone.
        case BoolExpr.Tags.BoolExists: { var v = (BoolExpr.BoolExists)b; return BoolExpr.NewBoolExists(v.item1, v.item2, MapBool(BindLeaf(leaf, v.item1), v.item3)); }
        case BoolExpr.Tags.BoolForall: { var v = (BoolExpr.BoolForall)b; return BoolExpr.NewBoolForall(v.item1, v.item2, MapBool(BindLeaf(leaf, v.item1), v.item3)); }
        case BoolExpr.Tags.BoolPresent:
          // The argument of a presence test must stay a left hand side; if a part is replaced by
          // some other expression, this throws.
          return BoolExpr.NewBoolPresent(MapLhs(leaf, ((BoolExpr.BoolPresent)b).item) ?? throw new Global.InternalException("present: " + b.ToString() + " is no left hand side after substitution"));
        case BoolExpr.Tags.BoolIte: { var v = (BoolExpr.BoolIte)b; return BoolExpr.NewBoolIte(MapBool(leaf, v.item1), MapBool(leaf, v.item2), MapBool(leaf, v.item3)); }
        case BoolExpr.Tags.BoolCase: { var v = (BoolExpr.BoolCase)b; return BoolExpr.NewBoolCase(MapCases(leaf, v.item1, MapBool), MapBool(leaf, v.item2)); }
        case BoolExpr.Tags.BoolNext:
          return BoolExpr.NewBoolNext(MapBool(leaf, ((BoolExpr.BoolNext)b).item));
        case BoolExpr.Tags.BoolCont:
          return BoolExpr.NewBoolCont(MapBool(leaf, ((BoolExpr.BoolCont)b).item));
        case BoolExpr.Tags.BoolArrAcc: { var v = (BoolExpr.BoolArrAcc)b; return BoolExpr.NewBoolArrAcc(MapArr(leaf, v.item1), MapNat(leaf, v.item2)); }
        case BoolExpr.Tags.BoolTupAcc: { var v = (BoolExpr.BoolTupAcc)b; return BoolExpr.NewBoolTupAcc(MapTup(leaf, v.item1), v.item2); }
      }
    }

    internal static NatExpr MapNat(ExprLeaf leaf, NatExpr n)
    {
      if (n.IsNatArrAcc || n.IsNatTupAcc)
      {
        FSharpOption<Expr> e = leaf(Expr.NewEnat(n));
        if (e != null) return GetNat(e.Value);
      }
      switch (n.Tag)
      {
        default:
          {
            // Any tag not listed is a nat variable; a replacement must be a nat expression or
            // GetNat throws.
            FSharpOption<Expr> e = leaf(Expr.NewEnat(n));
            return e == null ? n : GetNat(e.Value);
          }
        case NatExpr.Tags.NatConst:
          return n;
        case NatExpr.Tags.NatOfBtv:
          return NatExpr.NewNatOfBtv(MapBtv(leaf, ((NatExpr.NatOfBtv)n).item));
        case NatExpr.Tags.IntAbs:
          return NatExpr.NewIntAbs(MapInt(leaf, ((NatExpr.IntAbs)n).item));
        // The first field of a saturation is passed unchanged; only the operand is mapped.
        case NatExpr.Tags.NatSat: { var v = (NatExpr.NatSat)n; return NatExpr.NewNatSat(v.item1, MapNat(leaf, v.item2)); }
        case NatExpr.Tags.NatAdd: { var v = (NatExpr.NatAdd)n; return NatExpr.NewNatAdd(MapNat(leaf, v.item1), MapNat(leaf, v.item2)); }
        case NatExpr.Tags.NatSub: { var v = (NatExpr.NatSub)n; return NatExpr.NewNatSub(MapNat(leaf, v.item1), MapNat(leaf, v.item2)); }
        case NatExpr.Tags.NatMul: { var v = (NatExpr.NatMul)n; return NatExpr.NewNatMul(MapNat(leaf, v.item1), MapNat(leaf, v.item2)); }
        case NatExpr.Tags.NatDiv: { var v = (NatExpr.NatDiv)n; return NatExpr.NewNatDiv(MapNat(leaf, v.item1), MapNat(leaf, v.item2)); }
        case NatExpr.Tags.NatMod: { var v = (NatExpr.NatMod)n; return NatExpr.NewNatMod(MapNat(leaf, v.item1), MapNat(leaf, v.item2)); }
        case NatExpr.Tags.NatExp: { var v = (NatExpr.NatExp)n; return NatExpr.NewNatExp(MapNat(leaf, v.item1), MapNat(leaf, v.item2)); }
        case NatExpr.Tags.NatLog2:
          return NatExpr.NewNatLog2(MapNat(leaf, ((NatExpr.NatLog2)n).item));
        case NatExpr.Tags.NatIte: { var v = (NatExpr.NatIte)n; return NatExpr.NewNatIte(MapBool(leaf, v.item1), MapNat(leaf, v.item2), MapNat(leaf, v.item3)); }
        case NatExpr.Tags.NatCase: { var v = (NatExpr.NatCase)n; return NatExpr.NewNatCase(MapCases(leaf, v.item1, MapNat), MapNat(leaf, v.item2)); }
        case NatExpr.Tags.NatNext:
          return NatExpr.NewNatNext(MapNat(leaf, ((NatExpr.NatNext)n).item));
        case NatExpr.Tags.NatCont:
          return NatExpr.NewNatCont(MapNat(leaf, ((NatExpr.NatCont)n).item));
        case NatExpr.Tags.NatArrAcc: { var v = (NatExpr.NatArrAcc)n; return NatExpr.NewNatArrAcc(MapArr(leaf, v.item1), MapNat(leaf, v.item2)); }
        case NatExpr.Tags.NatTupAcc: { var v = (NatExpr.NatTupAcc)n; return NatExpr.NewNatTupAcc(MapTup(leaf, v.item1), v.item2); }
      }
    }

    internal static IntExpr MapInt(ExprLeaf leaf, IntExpr i)
    {
      if (i.IsIntArrAcc || i.IsIntTupAcc)
      {
        FSharpOption<Expr> e = leaf(Expr.NewEint(i));
        if (e != null) return GetInt(e.Value);
      }
      switch (i.Tag)
      {
        default:
          {
            // Any tag not listed is an int variable, looked up whole and projected with GetInt.
            FSharpOption<Expr> e = leaf(Expr.NewEint(i));
            return e == null ? i : GetInt(e.Value);
          }
        case IntExpr.Tags.IntConst:
          return i;
        case IntExpr.Tags.IntOfNat:
          return IntExpr.NewIntOfNat(MapNat(leaf, ((IntExpr.IntOfNat)i).item));
        case IntExpr.Tags.IntOfBtv:
          return IntExpr.NewIntOfBtv(MapBtv(leaf, ((IntExpr.IntOfBtv)i).item));
        case IntExpr.Tags.IntSat: { var v = (IntExpr.IntSat)i; return IntExpr.NewIntSat(v.item1, MapInt(leaf, v.item2)); }
        case IntExpr.Tags.IntAdd: { var v = (IntExpr.IntAdd)i; return IntExpr.NewIntAdd(MapInt(leaf, v.item1), MapInt(leaf, v.item2)); }
        case IntExpr.Tags.IntSub: { var v = (IntExpr.IntSub)i; return IntExpr.NewIntSub(MapInt(leaf, v.item1), MapInt(leaf, v.item2)); }
        case IntExpr.Tags.IntMul: { var v = (IntExpr.IntMul)i; return IntExpr.NewIntMul(MapInt(leaf, v.item1), MapInt(leaf, v.item2)); }
        case IntExpr.Tags.IntDiv: { var v = (IntExpr.IntDiv)i; return IntExpr.NewIntDiv(MapInt(leaf, v.item1), MapInt(leaf, v.item2)); }
        case IntExpr.Tags.IntMod: { var v = (IntExpr.IntMod)i; return IntExpr.NewIntMod(MapInt(leaf, v.item1), MapInt(leaf, v.item2)); }
        case IntExpr.Tags.IntIte: { var v = (IntExpr.IntIte)i; return IntExpr.NewIntIte(MapBool(leaf, v.item1), MapInt(leaf, v.item2), MapInt(leaf, v.item3)); }
        case IntExpr.Tags.IntCase: { var v = (IntExpr.IntCase)i; return IntExpr.NewIntCase(MapCases(leaf, v.item1, MapInt), MapInt(leaf, v.item2)); }
        case IntExpr.Tags.IntNext:
          return IntExpr.NewIntNext(MapInt(leaf, ((IntExpr.IntNext)i).item));
        case IntExpr.Tags.IntCont:
          return IntExpr.NewIntCont(MapInt(leaf, ((IntExpr.IntCont)i).item));
        case IntExpr.Tags.IntArrAcc: { var v = (IntExpr.IntArrAcc)i; return IntExpr.NewIntArrAcc(MapArr(leaf, v.item1), MapNat(leaf, v.item2)); }
        case IntExpr.Tags.IntTupAcc: { var v = (IntExpr.IntTupAcc)i; return IntExpr.NewIntTupAcc(MapTup(leaf, v.item1), v.item2); }
      }
    }

    internal static RealExpr MapReal(ExprLeaf leaf, RealExpr r)
    {
      if (r.IsRealArrAcc || r.IsRealTupAcc)
      {
        FSharpOption<Expr> e = leaf(Expr.NewEreal(r));
        if (e != null) return GetReal(e.Value);
      }
      switch (r.Tag)
      {
        default:
          {
            // Any tag not listed is a real variable, looked up whole and projected with GetReal.
            FSharpOption<Expr> e = leaf(Expr.NewEreal(r));
            return e == null ? r : GetReal(e.Value);
          }
        case RealExpr.Tags.RealConst:
          return r;
        case RealExpr.Tags.RealOfNat:
          return RealExpr.NewRealOfNat(MapNat(leaf, ((RealExpr.RealOfNat)r).item));
        case RealExpr.Tags.RealOfInt:
          return RealExpr.NewRealOfInt(MapInt(leaf, ((RealExpr.RealOfInt)r).item));
        case RealExpr.Tags.RealAdd: { var v = (RealExpr.RealAdd)r; return RealExpr.NewRealAdd(MapReal(leaf, v.item1), MapReal(leaf, v.item2)); }
        case RealExpr.Tags.RealSub: { var v = (RealExpr.RealSub)r; return RealExpr.NewRealSub(MapReal(leaf, v.item1), MapReal(leaf, v.item2)); }
        case RealExpr.Tags.RealMul: { var v = (RealExpr.RealMul)r; return RealExpr.NewRealMul(MapReal(leaf, v.item1), MapReal(leaf, v.item2)); }
        case RealExpr.Tags.RealDiv: { var v = (RealExpr.RealDiv)r; return RealExpr.NewRealDiv(MapReal(leaf, v.item1), MapReal(leaf, v.item2)); }
        case RealExpr.Tags.RealDrv:
          return RealExpr.NewRealDrv(MapReal(leaf, ((RealExpr.RealDrv)r).item));
        case RealExpr.Tags.RealSin:
          return RealExpr.NewRealSin(MapReal(leaf, ((RealExpr.RealSin)r).item));
        case RealExpr.Tags.RealCos:
          return RealExpr.NewRealCos(MapReal(leaf, ((RealExpr.RealCos)r).item));
        case RealExpr.Tags.RealExp: { var v = (RealExpr.RealExp)r; return RealExpr.NewRealExp(MapReal(leaf, v.item1), MapReal(leaf, v.item2)); }
        case RealExpr.Tags.RealLog2:
          return RealExpr.NewRealLog2(MapReal(leaf, ((RealExpr.RealLog2)r).item));
        case RealExpr.Tags.RealIte: { var v = (RealExpr.RealIte)r; return RealExpr.NewRealIte(MapBool(leaf, v.item1), MapReal(leaf, v.item2), MapReal(leaf, v.item3)); }
        case RealExpr.Tags.RealCase: { var v = (RealExpr.RealCase)r; return RealExpr.NewRealCase(MapCases(leaf, v.item1, MapReal), MapReal(leaf, v.item2)); }
        case RealExpr.Tags.RealNext:
          return RealExpr.NewRealNext(MapReal(leaf, ((RealExpr.RealNext)r).item));
        case RealExpr.Tags.RealCont:
          return RealExpr.NewRealCont(MapReal(leaf, ((RealExpr.RealCont)r).item));
        case RealExpr.Tags.RealArrAcc: { var v = (RealExpr.RealArrAcc)r; return RealExpr.NewRealArrAcc(MapArr(leaf, v.item1), MapNat(leaf, v.item2)); }
        case RealExpr.Tags.RealTupAcc: { var v = (RealExpr.RealTupAcc)r; return RealExpr.NewRealTupAcc(MapTup(leaf, v.item1), v.item2); }
      }
    }

    internal static BtvExpr MapBtv(ExprLeaf leaf, BtvExpr b)
    {
      if (b.IsBtvArrAcc || b.IsBtvTupAcc)
      {
        FSharpOption<Expr> e = leaf(Expr.NewEbtv(b));
        if (e != null) return GetBtv(e.Value);
      }
      switch (b.Tag)
      {
        default:
          {
            // Any tag not listed is a bitvector variable, looked up whole and projected with
            // GetBtv.
            FSharpOption<Expr> e = leaf(Expr.NewEbtv(b));
            return e == null ? b : GetBtv(e.Value);
          }
        case BtvExpr.Tags.BtvConst:
          return b;
        case BtvExpr.Tags.BtvOfNat: { var v = (BtvExpr.BtvOfNat)b; return BtvExpr.NewBtvOfNat(MapNat(leaf, v.item1), v.item2); }
        case BtvExpr.Tags.BtvOfInt: { var v = (BtvExpr.BtvOfInt)b; return BtvExpr.NewBtvOfInt(MapInt(leaf, v.item1), v.item2); }
        case BtvExpr.Tags.BtvOfBoolTup:
          return BtvExpr.NewBtvOfBoolTup(ListModule.Map(FSharpFunc<BoolExpr, BoolExpr>.FromConverter(x => MapBool(leaf, x)), ((BtvExpr.BtvOfBoolTup)b).item));
        // This node holds no ArrExpr to descend into, so MapBoolArr asks the leaf about the array
        // name directly.
        case BtvExpr.Tags.BtvOfBoolArr: { var v = (BtvExpr.BtvOfBoolArr)b; return MapBoolArr(leaf, v.item1, v.item2); }
        case BtvExpr.Tags.BtvNeg:
          return BtvExpr.NewBtvNeg(MapBtv(leaf, ((BtvExpr.BtvNeg)b).item));
        case BtvExpr.Tags.BtvConj: { var v = (BtvExpr.BtvConj)b; return BtvExpr.NewBtvConj(MapBtv(leaf, v.item1), MapBtv(leaf, v.item2)); }
        case BtvExpr.Tags.BtvDisj: { var v = (BtvExpr.BtvDisj)b; return BtvExpr.NewBtvDisj(MapBtv(leaf, v.item1), MapBtv(leaf, v.item2)); }
        case BtvExpr.Tags.BtvImpl: { var v = (BtvExpr.BtvImpl)b; return BtvExpr.NewBtvImpl(MapBtv(leaf, v.item1), MapBtv(leaf, v.item2)); }
        case BtvExpr.Tags.BtvEqv: { var v = (BtvExpr.BtvEqv)b; return BtvExpr.NewBtvEqv(MapBtv(leaf, v.item1), MapBtv(leaf, v.item2)); }
        case BtvExpr.Tags.BtvAppend: { var v = (BtvExpr.BtvAppend)b; return BtvExpr.NewBtvAppend(MapBtv(leaf, v.item1), MapBtv(leaf, v.item2)); }
        // The segment bounds are kept as is, and so are the widths of the adjust nodes below; only
        // the operands are mapped.
        case BtvExpr.Tags.BtvSegment: { var v = (BtvExpr.BtvSegment)b; return BtvExpr.NewBtvSegment(MapBtv(leaf, v.item1), v.item2, v.item3); }
        case BtvExpr.Tags.BtvReverse:
          return BtvExpr.NewBtvReverse(MapBtv(leaf, ((BtvExpr.BtvReverse)b).item));
        case BtvExpr.Tags.BtvReplicate: { var v = (BtvExpr.BtvReplicate)b; return BtvExpr.NewBtvReplicate(MapBool(leaf, v.item1), v.item2); }
        case BtvExpr.Tags.BtvZeroAdjust: { var v = (BtvExpr.BtvZeroAdjust)b; return BtvExpr.NewBtvZeroAdjust(v.item1, MapBtv(leaf, v.item2)); }
        case BtvExpr.Tags.BtvSignAdjust: { var v = (BtvExpr.BtvSignAdjust)b; return BtvExpr.NewBtvSignAdjust(v.item1, MapBtv(leaf, v.item2)); }
        case BtvExpr.Tags.BtvIte: { var v = (BtvExpr.BtvIte)b; return BtvExpr.NewBtvIte(MapBool(leaf, v.item1), MapBtv(leaf, v.item2), MapBtv(leaf, v.item3)); }
        case BtvExpr.Tags.BtvCase: { var v = (BtvExpr.BtvCase)b; return BtvExpr.NewBtvCase(MapCases(leaf, v.item1, MapBtv), MapBtv(leaf, v.item2)); }
        case BtvExpr.Tags.BtvNext:
          return BtvExpr.NewBtvNext(MapBtv(leaf, ((BtvExpr.BtvNext)b).item));
        case BtvExpr.Tags.BtvCont:
          return BtvExpr.NewBtvCont(MapBtv(leaf, ((BtvExpr.BtvCont)b).item));
        case BtvExpr.Tags.BtvArrAcc: { var v = (BtvExpr.BtvArrAcc)b; return BtvExpr.NewBtvArrAcc(MapArr(leaf, v.item1), MapNat(leaf, v.item2)); }
        case BtvExpr.Tags.BtvTupAcc: { var v = (BtvExpr.BtvTupAcc)b; return BtvExpr.NewBtvTupAcc(MapTup(leaf, v.item1), v.item2); }
      }
    }

    internal static ArrExpr MapArr(ExprLeaf leaf, ArrExpr a)
    {
      if (a.IsArrArrAcc || a.IsArrTupAcc)
      {
        FSharpOption<Expr> e = leaf(Expr.NewEarr(a));
        if (e != null) return GetArr(e.Value);
      }
      switch (a.Tag)
      {
        default:
          {
            // Any tag not listed is an array variable; the replacement must be an array expression
            // or GetArr throws.
            FSharpOption<Expr> e = leaf(Expr.NewEarr(a));
            return e == null ? a : GetArr(e.Value);
          }
        case ArrExpr.Tags.ArrOfExprL:
          // A literal array is mapped element by element through MapExpr, so elements of any kind
          // are handled.
          return ArrExpr.NewArrOfExprL(MapExprList(leaf, ((ArrExpr.ArrOfExprL)a).item));
        case ArrExpr.Tags.ArrIte: { var v = (ArrExpr.ArrIte)a; return ArrExpr.NewArrIte(MapBool(leaf, v.item1), MapArr(leaf, v.item2), MapArr(leaf, v.item3)); }
        case ArrExpr.Tags.ArrCase: { var v = (ArrExpr.ArrCase)a; return ArrExpr.NewArrCase(MapCases(leaf, v.item1, MapArr), MapArr(leaf, v.item2)); }
        case ArrExpr.Tags.ArrArrAcc: { var v = (ArrExpr.ArrArrAcc)a; return ArrExpr.NewArrArrAcc(MapArr(leaf, v.item1), MapNat(leaf, v.item2)); }
        case ArrExpr.Tags.ArrTupAcc: { var v = (ArrExpr.ArrTupAcc)a; return ArrExpr.NewArrTupAcc(MapTup(leaf, v.item1), v.item2); }
      }
    }

    internal static TupExpr MapTup(ExprLeaf leaf, TupExpr t)
    {
      if (t.IsTupArrAcc || t.IsTupTupAcc)
      {
        FSharpOption<Expr> e = leaf(Expr.NewEtup(t));
        if (e != null) return GetTup(e.Value);
      }
      switch (t.Tag)
      {
        default:
          {
            // Any tag not listed is a tuple variable, looked up whole and projected with GetTup.
            FSharpOption<Expr> e = leaf(Expr.NewEtup(t));
            return e == null ? t : GetTup(e.Value);
          }
        case TupExpr.Tags.TupOfExprL:
          return TupExpr.NewTupOfExprL(MapExprList(leaf, ((TupExpr.TupOfExprL)t).item));
        case TupExpr.Tags.TupIte: { var v = (TupExpr.TupIte)t; return TupExpr.NewTupIte(MapBool(leaf, v.item1), MapTup(leaf, v.item2), MapTup(leaf, v.item3)); }
        case TupExpr.Tags.TupCase: { var v = (TupExpr.TupCase)t; return TupExpr.NewTupCase(MapCases(leaf, v.item1, MapTup), MapTup(leaf, v.item2)); }
        case TupExpr.Tags.TupArrAcc: { var v = (TupExpr.TupArrAcc)t; return TupExpr.NewTupArrAcc(MapArr(leaf, v.item1), MapNat(leaf, v.item2)); }
        case TupExpr.Tags.TupTupAcc: { var v = (TupExpr.TupTupAcc)t; return TupExpr.NewTupTupAcc(MapTup(leaf, v.item1), v.item2); }
      }
    }

    /// <summary>
    /// Substitutes in a left hand side: a replaced variable must be replaced by a left hand side.
    /// </summary>
    public static LhsExpr SubstLhs(FSharpMap<QName, Expr> rho, LhsExpr lhs)
    {
      // A variable replaced by some other expression makes MapLhs give null, which is turned into
      // an exception here.
      LhsExpr lhs2 = MapLhs(SubstLeaf(rho), lhs);
      if (lhs2 == null)
      {
        throw new Global.InternalException("SubstLhs: " + lhs.ToString() + " is no left hand side after substitution");
      }
      return lhs2;
    }

    internal static Expr MapExpr(ExprLeaf leaf, Expr e)
    {
      switch (e.Tag)
      {
        // Any tag not listed is Ebool; each typed node is mapped by its own Map function and
        // wrapped again.
        default:
          return Expr.NewEbool(MapBool(leaf, ((Expr.Ebool)e).item));
        case Expr.Tags.Ebtv:
          return Expr.NewEbtv(MapBtv(leaf, ((Expr.Ebtv)e).item));
        case Expr.Tags.Enat:
          return Expr.NewEnat(MapNat(leaf, ((Expr.Enat)e).item));
        case Expr.Tags.Eint:
          return Expr.NewEint(MapInt(leaf, ((Expr.Eint)e).item));
        case Expr.Tags.Ereal:
          return Expr.NewEreal(MapReal(leaf, ((Expr.Ereal)e).item));
        case Expr.Tags.Earr:
          return Expr.NewEarr(MapArr(leaf, ((Expr.Earr)e).item));
        case Expr.Tags.Etup:
          return Expr.NewEtup(MapTup(leaf, ((Expr.Etup)e).item));
        case Expr.Tags.Elhs:
          {
            LhsExpr lhs = ((Expr.Elhs)e).item;
            // The whole left hand side is offered first, so RewriteLeaf can replace it with any
            // expression, kept as is.
            FSharpOption<Expr> r = leaf(e);
            if (r != null) return r.Value;
            // For Elhs(x[i]) with rho {x -> literal [p; q]}, MapLhs gives null; the read
            // expression from Lhs2TypeRhs is an access on x, which MapArr turns into an access on
            // the literal.
            LhsExpr lhs2 = MapLhs(leaf, lhs);
            // a part replaced by an expression that is no left hand side: read the left hand side
            return lhs2 != null ? Expr.NewElhs(lhs2) : MapExpr(leaf, Lhs2TypeRhs(lhs).Item2);
          }
      }
    }

    // ------------------------------------------------------------------
    // Evaluation and LaTeX output of propositional formulas
    // ------------------------------------------------------------------

    /// <summary>
    /// The value of a propositional formula whose atoms all have a value in rho.
    /// </summary>
    public static bool EvalBoolExpr(FSharpMap<BoolExpr, bool> rho, BoolExpr e)
    {
      // The map is consulted for every subexpression before its tag, so atoms may be variables,
      // comparisons or any other form; keys match structurally.
      FSharpOption<bool> value = MapModule.TryFind(e, rho);
      if (value != null)
      {
        return value.Value;
      }
      switch (e.Tag)
      {
        case BoolExpr.Tags.BoolConst:
          return ((BoolExpr.BoolConst)e).item;
        case BoolExpr.Tags.BoolNeg:
          return !EvalBoolExpr(rho, ((BoolExpr.BoolNeg)e).item);
        // && and || stop early, so an atom with no value on a side that is not needed causes no
        // exception.
        case BoolExpr.Tags.BoolConj: { var v = (BoolExpr.BoolConj)e; return EvalBoolExpr(rho, v.item1) && EvalBoolExpr(rho, v.item2); }
        case BoolExpr.Tags.BoolDisj: { var v = (BoolExpr.BoolDisj)e; return EvalBoolExpr(rho, v.item1) || EvalBoolExpr(rho, v.item2); }
        case BoolExpr.Tags.BoolImpl: { var v = (BoolExpr.BoolImpl)e; return !EvalBoolExpr(rho, v.item1) || EvalBoolExpr(rho, v.item2); }
        case BoolExpr.Tags.BoolEqu: { var v = (BoolExpr.BoolEqu)e; return EvalBoolExpr(rho, v.item1) == EvalBoolExpr(rho, v.item2); }
        case BoolExpr.Tags.BoolIte: { var v = (BoolExpr.BoolIte)e; return EvalBoolExpr(rho, v.item1) ? EvalBoolExpr(rho, v.item2) : EvalBoolExpr(rho, v.item3); }
        case BoolExpr.Tags.BoolCase:
          {
            var v = (BoolExpr.BoolCase)e;
            // The guards are tried in order and the first true one chooses its branch; if none
            // holds, the expression after the list is used.
            foreach (Tuple<BoolExpr, BoolExpr> c in v.item1)
            {
              if (EvalBoolExpr(rho, c.Item1)) return EvalBoolExpr(rho, c.Item2);
            }
            return EvalBoolExpr(rho, v.item2);
          }
      }
      // Any other form, such as an atom missing from rho, a quantifier or an access, throws here.
      throw new Global.InternalException("EvalBoolExpr: no value for " + e.ToString());
    }

    internal static string LatexInfix(int prec, string op, BoolExpr b1, BoolExpr b2, int precOut)
    {
      // Both operands get prec - 1, so an operand of the same operator is put in parentheses: a
      // and (b and c) keeps its parentheses.
      string s = BoolExpr2Latex(b1, prec - 1) + op + BoolExpr2Latex(b2, prec - 1);
      // Smaller numbers bind tighter. For Disj(Conj(a, b), c), the conjunction at 60 is not above
      // 79 and prints without parentheses.
      return prec > precOut ? "(" + s + ")" : s;
    }

    /// <summary>
    /// LaTeX text of a formula (for math mode), with parentheses where precOut requires them.
    /// </summary>
    internal static string BoolExpr2Latex(BoolExpr e, int precOut)
    {
      switch (e.Tag)
      {
        case BoolExpr.Tags.BoolVar:
          {
            string x = ((BoolExpr.BoolVar)e).item.ToString();
            // A one-character name prints as it is; longer names go in \mathit, with underscores
            // escaped.
            return x.Length == 1 ? x : "\\mathit{" + x.Replace("_", "\\_") + "}";
          }
        case BoolExpr.Tags.BoolConst:
          return ((BoolExpr.BoolConst)e).item ? "\\mathsf{true}" : "\\mathsf{false}";
        case BoolExpr.Tags.BoolNeg:
          {
            // The operand gets 20, so a nested negation prints without parentheses and a
            // conjunction under it gets them.
            string s = "\\neg " + BoolExpr2Latex(((BoolExpr.BoolNeg)e).item, 20);
            return 20 > precOut ? "(" + s + ")" : s;
          }
        case BoolExpr.Tags.BoolConj: { var v = (BoolExpr.BoolConj)e; return LatexInfix(60, "\\wedge ", v.item1, v.item2, precOut); }
        case BoolExpr.Tags.BoolDisj: { var v = (BoolExpr.BoolDisj)e; return LatexInfix(80, "\\vee ", v.item1, v.item2, precOut); }
        case BoolExpr.Tags.BoolImpl: { var v = (BoolExpr.BoolImpl)e; return LatexInfix(90, "\\rightarrow ", v.item1, v.item2, precOut); }
        case BoolExpr.Tags.BoolEqu: { var v = (BoolExpr.BoolEqu)e; return LatexInfix(100, "\\leftrightarrow ", v.item1, v.item2, precOut); }
        case BoolExpr.Tags.BoolIte:
          {
            var v = (BoolExpr.BoolIte)e;
            // An if-then-else always has its own parentheses; the else-branch gets 110 so that a
            // nested if-then-else there needs none.
            return "(" + BoolExpr2Latex(v.item1, 109) + "\\;?\\;" + BoolExpr2Latex(v.item2, 109) + "\\;:\\;" + BoolExpr2Latex(v.item3, 110) + ")";
          }
        case BoolExpr.Tags.BoolExists:
          {
            var v = (BoolExpr.BoolExists)e;
            // The body gets 120, so it extends as far right as possible and only a looser context
            // adds parentheses around the quantifier.
            string s = "\\exists " + v.item1.ToString() + ".\\;" + BoolExpr2Latex(v.item3, 120);
            return 120 > precOut ? "(" + s + ")" : s;
          }
        case BoolExpr.Tags.BoolForall:
          {
            var v = (BoolExpr.BoolForall)e;
            string s = "\\forall " + v.item1.ToString() + ".\\;" + BoolExpr2Latex(v.item3, 120);
            return 120 > precOut ? "(" + s + ")" : s;
          }
        case BoolExpr.Tags.BoolNext:
          // The argument gets 1000, above every precedence used, because the function parentheses
          // already delimit it.
          return "\\mathsf{next}(" + BoolExpr2Latex(((BoolExpr.BoolNext)e).item, 1000) + ")";
        default:
          // Any other form prints its ToString text in \mathtt. Backslashes are escaped first so
          // that the backslashes added by the later replacements are not escaped again.
          return "\\mathtt{" + e.ToString().Replace("\\", "\\backslash ").Replace("{", "\\{").Replace("}", "\\}").Replace("_", "\\_").Replace("&", "\\&").Replace("%", "\\%") + "}";
      }
    }

    public static string BoolExpr2Latex(BoolExpr e)
    {
      // Starting at 1000 means no operator gets outer parentheses at the top level; only an
      // if-then-else keeps its own.
      return BoolExpr2Latex(e, 1000);
    }
  }
}
