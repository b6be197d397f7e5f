// Module functions of UtyExprs that the closures of UtyExprs.ViewsAndClosures.cs call: free variables, substitution (with its
// name-capture check) and the body of BoundBodyFunc.
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using static Cyvenia.Core.Names;
using static Cyvenia.Core.Specifications;
using static Cyvenia.Core.Types;

namespace Cyvenia.Quartz
{
  public static partial class UtyExprs
  {
    /// <summary>
    /// The variables that occur free in an expression: a bound name (forall, exists, any, the index of a list
    /// conjunction/disjunction/sum, a fixpoint variable) is free only outside its binder; a called name is no
    /// variable.
    /// </summary>
    public static FSharpSet<QName> UtyFrVars(UtyExpr utye)
    {
      // Dispatches on the case number. Each case from 9 to 88 either returns a name, recurses into
      // its subexpressions, or removes the names it binds. Any other tag falls through to the
      // empty set at the end.
      switch (utye.Tag)
      {
        // A variable reference is the only expression leaf that adds a name.
        case 9:
          return SetModule.Singleton<QName>(((UtyExpr.UtyVar)utye).item);
        // Single-operand cases pass their operand's set through unchanged.
        case 10:
          return UtyFrVars(((UtyExpr.UtyNeg)utye).item);
        // Binary cases take the union of both sides, so a name used on both sides appears once.
        // Example: x and (y or x) gives {x} ∪ {x, y} = {x, y}.
        case 11:
          return SetModule.Union<QName>(UtyFrVars(((UtyExpr.UtyConj)utye).item.Item1), UtyFrVars(((UtyExpr.UtyConj)utye).item.Item2));
        case 12:
          return SetModule.Union<QName>(UtyFrVars(((UtyExpr.UtyDisj)utye).item.Item1), UtyFrVars(((UtyExpr.UtyDisj)utye).item.Item2));
        case 13:
          return SetModule.Union<QName>(UtyFrVars(((UtyExpr.UtyImpl)utye).item.Item1), UtyFrVars(((UtyExpr.UtyImpl)utye).item.Item2));
        case 14:
          return SetModule.Union<QName>(UtyFrVars(((UtyExpr.UtyEqv)utye).item.Item1), UtyFrVars(((UtyExpr.UtyEqv)utye).item.Item2));
        case 15:
          return SetModule.Union<QName>(UtyFrVars(((UtyExpr.UtyEqu)utye).item.Item1), UtyFrVars(((UtyExpr.UtyEqu)utye).item.Item2));
        case 16:
          return SetModule.Union<QName>(UtyFrVars(((UtyExpr.UtyLes)utye).item.Item1), UtyFrVars(((UtyExpr.UtyLes)utye).item.Item2));
        case 17:
          return SetModule.Union<QName>(UtyFrVars(((UtyExpr.UtyLeq)utye).item.Item1), UtyFrVars(((UtyExpr.UtyLeq)utye).item.Item2));
        case 18:
          return SetModule.Union<QName>(UtyFrVars(((UtyExpr.UtyAdd)utye).item.Item1), UtyFrVars(((UtyExpr.UtyAdd)utye).item.Item2));
        case 19:
          return SetModule.Union<QName>(UtyFrVars(((UtyExpr.UtySub)utye).item.Item1), UtyFrVars(((UtyExpr.UtySub)utye).item.Item2));
        case 20:
          return SetModule.Union<QName>(UtyFrVars(((UtyExpr.UtyMul)utye).item.Item1), UtyFrVars(((UtyExpr.UtyMul)utye).item.Item2));
        case 21:
          return SetModule.Union<QName>(UtyFrVars(((UtyExpr.UtyDiv)utye).item.Item1), UtyFrVars(((UtyExpr.UtyDiv)utye).item.Item2));
        case 22:
          return SetModule.Union<QName>(UtyFrVars(((UtyExpr.UtyMod)utye).item.Item1), UtyFrVars(((UtyExpr.UtyMod)utye).item.Item2));
        case 23:
          return UtyFrVars(((UtyExpr.UtyAbs)utye).item);
        case 24:
          return SetModule.Union<QName>(UtyFrVars(((UtyExpr.UtySat)utye).item.Item1), UtyFrVars(((UtyExpr.UtySat)utye).item.Item2));
        case 25:
          return UtyFrVars(((UtyExpr.UtyDrv)utye).item);
        case 26:
          return UtyFrVars(((UtyExpr.UtySin)utye).item);
        case 27:
          return UtyFrVars(((UtyExpr.UtyCos)utye).item);
        case 28:
          // UtyExp keeps its two operands in separate fields instead of a tuple; both are
          // searched.
          return SetModule.Union<QName>(UtyFrVars(((UtyExpr.UtyExp)utye).item1), UtyFrVars(((UtyExpr.UtyExp)utye).item2));
        case 29:
          return UtyFrVars(((UtyExpr.UtyLog2)utye).item);
        case 30:
          return SetModule.Union<QName>(UtyFrVars(((UtyExpr.UtyBitOfBtv)utye).item.Item1), UtyFrVars(((UtyExpr.UtyBitOfBtv)utye).item.Item2));
        case 31:
          return SetModule.Union<QName>(UtyFrVars(((UtyExpr.UtyAppend)utye).item.Item1), UtyFrVars(((UtyExpr.UtyAppend)utye).item.Item2));
        case 32:
          // Segment has three operands, all outside any binder, so all three sets are joined.
          return SetModule.Union<QName>(SetModule.Union<QName>(UtyFrVars(((UtyExpr.UtySegment)utye).item.Item1), UtyFrVars(((UtyExpr.UtySegment)utye).item.Item2)), UtyFrVars(((UtyExpr.UtySegment)utye).item.Item3));
        case 33:
          return UtyFrVars(((UtyExpr.UtyReverse)utye).item);
        case 34:
          return SetModule.Union<QName>(UtyFrVars(((UtyExpr.UtyReplicate)utye).item.Item1), UtyFrVars(((UtyExpr.UtyReplicate)utye).item.Item2));
        case 35:
          return SetModule.Union<QName>(UtyFrVars(((UtyExpr.UtyArrAcc)utye).item.Item1), UtyFrVars(((UtyExpr.UtyArrAcc)utye).item.Item2));
        case 36:
          return SetModule.Union<QName>(UtyFrVars(((UtyExpr.UtyTupAcc)utye).item.Item1), UtyFrVars(((UtyExpr.UtyTupAcc)utye).item.Item2));
        case 37:
          // Array literals map each element through FreeVarsSelectorOne and union the resulting
          // sets. An empty literal gives the empty set.
          return SetModule.UnionMany<QName>(ListModule.Map<UtyExpr, FSharpSet<QName>>(FreeVarsSelectorOne.Instance, ((UtyExpr.UtyArr)utye).item));
        case 38:
          return SetModule.UnionMany<QName>(ListModule.Map<UtyExpr, FSharpSet<QName>>(FreeVarsSelectorOne.Instance, ((UtyExpr.UtyTup)utye).item));
        case 39:
          return UtyFrVars(((UtyExpr.UtyPresent)utye).item);
        case 40:
          return UtyFrVars(((UtyExpr.UtyCont)utye).item);
        case 41:
          return SetModule.Union<QName>(SetModule.Union<QName>(UtyFrVars(((UtyExpr.UtyITE)utye).item.Item1), UtyFrVars(((UtyExpr.UtyITE)utye).item.Item2)), UtyFrVars(((UtyExpr.UtyITE)utye).item.Item3));
        case 42:
          // Only the argument list in Item2 is searched. Item1 is the called name and is never
          // added.
          return SetModule.UnionMany<QName>(ListModule.Map<UtyExpr, FSharpSet<QName>>(FreeVarsSelectorTwo.Instance, ((UtyExpr.UtyApply)utye).item.Item2));
        case 43:
          return UtyFrVars(((UtyExpr.UtyBool2Btv)utye).item);
        case 44:
          return SetModule.Union<QName>(UtyFrVars(((UtyExpr.UtyNat2Btv)utye).item.Item1), UtyFrVars(((UtyExpr.UtyNat2Btv)utye).item.Item2));
        case 45:
          return SetModule.Union<QName>(UtyFrVars(((UtyExpr.UtyInt2Btv)utye).item.Item1), UtyFrVars(((UtyExpr.UtyInt2Btv)utye).item.Item2));
        case 46:
          // arr2bv holds a name directly rather than an expression, so that name itself is free.
          return SetModule.Singleton<QName>(((UtyExpr.UtyArr2Btv)utye).item);
        case 47:
          return UtyFrVars(((UtyExpr.UtyTup2Btv)utye).item);
        case 48:
          return UtyFrVars(((UtyExpr.UtyBtv2Nat)utye).item);
        case 49:
          return UtyFrVars(((UtyExpr.UtyBtv2Int)utye).item);
        case 50:
          return UtyFrVars(((UtyExpr.UtyNat2Int)utye).item);
        case 51:
          return UtyFrVars(((UtyExpr.UtyNat2Real)utye).item);
        case 52:
          return UtyFrVars(((UtyExpr.UtyInt2Real)utye).item);
        case 53:
          // Quantifiers remove their bound name Item1 from the body's set, and the type in Item2
          // is not searched. Example: exists x. x < y gives {x, y} minus x = {y}.
          return SetModule.Remove<QName>(((UtyExpr.UtyExists)utye).item.Item1, UtyFrVars(((UtyExpr.UtyExists)utye).item.Item3));
        case 54:
          return SetModule.Remove<QName>(((UtyExpr.UtyForall)utye).item.Item1, UtyFrVars(((UtyExpr.UtyForall)utye).item.Item3));
        case 55:
          return SetModule.Remove<QName>(((UtyExpr.UtyAny)utye).item.Item1, UtyFrVars(((UtyExpr.UtyAny)utye).item.Item3));
        case 56:
          return UtyFrVars(((UtyExpr.UtySizeOf)utye).item);
        case 57:
          // The bounds in Item2 and Item3 lie outside the binder, so the index Item1 is removed
          // only from the body Item4. Example with index i, bounds a and b, body p[i]: {a} ∪ {b} ∪
          // ({p, i} − {i}) = {a, b, p}. An i used inside a bound stays free.
          return SetModule.Union<QName>(SetModule.Union<QName>(UtyFrVars(((UtyExpr.UtyListConj)utye).item.Item2), UtyFrVars(((UtyExpr.UtyListConj)utye).item.Item3)), SetModule.Remove<QName>(((UtyExpr.UtyListConj)utye).item.Item1, UtyFrVars(((UtyExpr.UtyListConj)utye).item.Item4)));
        case 58:
          return SetModule.Union<QName>(SetModule.Union<QName>(UtyFrVars(((UtyExpr.UtyListDisj)utye).item.Item2), UtyFrVars(((UtyExpr.UtyListDisj)utye).item.Item3)), SetModule.Remove<QName>(((UtyExpr.UtyListDisj)utye).item.Item1, UtyFrVars(((UtyExpr.UtyListDisj)utye).item.Item4)));
        case 59:
          return SetModule.Union<QName>(SetModule.Union<QName>(UtyFrVars(((UtyExpr.UtyListSum)utye).item.Item2), UtyFrVars(((UtyExpr.UtyListSum)utye).item.Item3)), SetModule.Remove<QName>(((UtyExpr.UtyListSum)utye).item.Item1, UtyFrVars(((UtyExpr.UtyListSum)utye).item.Item4)));
        case 60:
          // Temporal and path operators with one operand bind no names, so they are handled like
          // any unary operator.
          return UtyFrVars(((UtyExpr.UtyNext)utye).item);
        case 61:
          return UtyFrVars(((UtyExpr.UtyAlways)utye).item);
        case 62:
          return UtyFrVars(((UtyExpr.UtyEventual)utye).item);
        case 63:
          // Binary temporal operators union both sides, as the arithmetic ones do.
          return SetModule.Union<QName>(UtyFrVars(((UtyExpr.UtyStrongUntil)utye).item.Item1), UtyFrVars(((UtyExpr.UtyStrongUntil)utye).item.Item2));
        case 64:
          return SetModule.Union<QName>(UtyFrVars(((UtyExpr.UtyStrongBefore)utye).item.Item1), UtyFrVars(((UtyExpr.UtyStrongBefore)utye).item.Item2));
        case 65:
          return SetModule.Union<QName>(UtyFrVars(((UtyExpr.UtyStrongWhen)utye).item.Item1), UtyFrVars(((UtyExpr.UtyStrongWhen)utye).item.Item2));
        case 66:
          return SetModule.Union<QName>(UtyFrVars(((UtyExpr.UtyWeakUntil)utye).item.Item1), UtyFrVars(((UtyExpr.UtyWeakUntil)utye).item.Item2));
        case 67:
          return SetModule.Union<QName>(UtyFrVars(((UtyExpr.UtyWeakBefore)utye).item.Item1), UtyFrVars(((UtyExpr.UtyWeakBefore)utye).item.Item2));
        case 68:
          return SetModule.Union<QName>(UtyFrVars(((UtyExpr.UtyWeakWhen)utye).item.Item1), UtyFrVars(((UtyExpr.UtyWeakWhen)utye).item.Item2));
        case 69:
          return UtyFrVars(((UtyExpr.UtyPastAlways)utye).item);
        case 70:
          return UtyFrVars(((UtyExpr.UtyPastEventual)utye).item);
        case 71:
          return UtyFrVars(((UtyExpr.UtyPastStrongNext)utye).item);
        case 72:
          return SetModule.Union<QName>(UtyFrVars(((UtyExpr.UtyPastStrongUntil)utye).item.Item1), UtyFrVars(((UtyExpr.UtyPastStrongUntil)utye).item.Item2));
        case 73:
          return SetModule.Union<QName>(UtyFrVars(((UtyExpr.UtyPastStrongBefore)utye).item.Item1), UtyFrVars(((UtyExpr.UtyPastStrongBefore)utye).item.Item2));
        case 74:
          return SetModule.Union<QName>(UtyFrVars(((UtyExpr.UtyPastStrongWhen)utye).item.Item1), UtyFrVars(((UtyExpr.UtyPastStrongWhen)utye).item.Item2));
        case 75:
          return UtyFrVars(((UtyExpr.UtyPastWeakNext)utye).item);
        case 76:
          return SetModule.Union<QName>(UtyFrVars(((UtyExpr.UtyPastWeakUntil)utye).item.Item1), UtyFrVars(((UtyExpr.UtyPastWeakUntil)utye).item.Item2));
        case 77:
          return SetModule.Union<QName>(UtyFrVars(((UtyExpr.UtyPastWeakBefore)utye).item.Item1), UtyFrVars(((UtyExpr.UtyPastWeakBefore)utye).item.Item2));
        case 78:
          return SetModule.Union<QName>(UtyFrVars(((UtyExpr.UtyPastWeakWhen)utye).item.Item1), UtyFrVars(((UtyExpr.UtyPastWeakWhen)utye).item.Item2));
        case 79:
          return UtyFrVars(((UtyExpr.UtyExistsPath)utye).item);
        case 80:
          return UtyFrVars(((UtyExpr.UtyForallPath)utye).item);
        case 81:
          return UtyFrVars(((UtyExpr.UtyEX)utye).item);
        case 82:
          return UtyFrVars(((UtyExpr.UtyAX)utye).item);
        case 83:
          return UtyFrVars(((UtyExpr.UtyEY)utye).item);
        case 84:
          return UtyFrVars(((UtyExpr.UtyAY)utye).item);
        // Fixpoint equations bind all their names at once. The sets of every equation body and of
        // the main expression item2 are joined, and then every equation name is removed from the
        // whole.
        case 85:
        {
          FSharpList<Tuple<FixSign, QName, UtyExpr>> eqs = ((UtyExpr.UtyFixEqus)utye).item1;
          // Example: one equation defining X as X and a, with main expression X, gives ({X, a} ∪
          // {X}) minus {X} = {a}.
          FSharpSet<QName> bodies = SetModule.Union<QName>(SetModule.UnionMany<QName>(ListModule.Map<Tuple<FixSign, QName, UtyExpr>, FSharpSet<QName>>(TripleBodyFreeVars<FixSign, QName>.Instance, eqs)), UtyFrVars(((UtyExpr.UtyFixEqus)utye).item2));
          // Names defined by the equations are removed from the main expression too, not only from
          // the equation bodies.
          return SetModule.Difference<QName>(bodies, SetModule.OfList<QName>(ListModule.Map<Tuple<FixSign, QName, UtyExpr>, QName>(TripleSecondSelector<FixSign, QName, UtyExpr>.Instance, eqs)));
        }
        case 86:
          return SetModule.Union<QName>(UtyFrVars(((UtyExpr.UtyConcat)utye).item.Item1), UtyFrVars(((UtyExpr.UtyConcat)utye).item.Item2));
        case 87:
          return UtyFrVars(((UtyExpr.UtyFiniteStar)utye).item);
        case 88:
          return UtyFrVars(((UtyExpr.UtyOmegaStar)utye).item);
      }
      // Tags 0 to 8 and any tag without an arm give no variables. A new case that holds variables
      // needs an arm here and a matching arm in SubstUty.
      return SetModule.Empty<QName>();
    }

    /// <summary>
    /// True if substituting rho under a binder of xn would go wrong: rho replaces xn itself, or a replacement
    /// mentions xn, which the binder would capture.
    /// </summary>
    public static bool BindingClash<T>(T xn, FSharpMap<QName, UtyExpr> rho)
    {
      // Walks rho in the map's key order and stops at the first clash; an empty rho never clashes.
      // The check reads only rho, not the body, so a mapped name the body never uses still counts
      // as a clash.
      foreach (KeyValuePair<QName, UtyExpr> kv in rho)
      {
        // A key equal to the bound name would have its bound occurrences replaced under the
        // binder. The test is F# structural equality on the boxed values.
        if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<object>(kv.Key, xn)) return true;
        // The free variables of each image are recomputed on every call, so the cost grows with
        // the size of all images in rho. Example: rho = {y ↦ x + 1} with bound name x returns true
        // because the image mentions x.
        foreach (QName y in UtyFrVars(kv.Value))
        {
          if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<object>(y, xn)) return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Shared by every binder case. It checks for a clash and throws before the body is rewritten,
    /// so no partly substituted body is ever returned.
    /// </summary>
    internal static UtyExpr SubstBound(FSharpMap<QName, UtyExpr> rho, QName xn, UtyExpr body)
    {
      if (BindingClash<QName>(xn, rho))
      {
        // The message shows the bound name through its ToString.
        throw new Exception("SubstUty: the bound name " + xn.ToString() + " clashes with the substitution");
      }
      // With no clash, no key of rho equals xn, so the whole of rho can be applied to the body
      // without first removing xn from it.
      return SubstUty(rho, body);
    }

    /// <summary>
    /// Replaces the free variables of utye that rho maps by their images (an array converted by arr2bv is renamed
    /// when its image is a variable). Under a binder the bound names must not clash with rho (BindingClash).
    /// </summary>
    public static UtyExpr SubstUty(FSharpMap<QName, UtyExpr> rho, UtyExpr utye)
    {
      // Replaces all mapped variables simultaneously: images are inserted as they are and are not
      // substituted again. Example: rho = {x ↦ y, y ↦ x} turns x + y into y + x. Most arms build a
      // new node even when nothing inside changes.
      switch (utye.Tag)
      {
        case 9:
        {
          // TryFind gives None, which F# represents as null, for an unmapped variable, and the
          // variable node itself is then returned.
          FSharpOption<UtyExpr> img = MapModule.TryFind<QName, UtyExpr>(((UtyExpr.UtyVar)utye).item, rho);
          return img == null ? utye : img.Value;
        }
        case 10:
          return UtyExpr.NewUtyNeg(SubstUty(rho, ((UtyExpr.UtyNeg)utye).item));
        case 11:
          return UtyExpr.NewUtyConj(Tuple.Create<UtyExpr, UtyExpr>(SubstUty(rho, ((UtyExpr.UtyConj)utye).item.Item1), SubstUty(rho, ((UtyExpr.UtyConj)utye).item.Item2)));
        case 12:
          return UtyExpr.NewUtyDisj(Tuple.Create<UtyExpr, UtyExpr>(SubstUty(rho, ((UtyExpr.UtyDisj)utye).item.Item1), SubstUty(rho, ((UtyExpr.UtyDisj)utye).item.Item2)));
        case 13:
          return UtyExpr.NewUtyImpl(Tuple.Create<UtyExpr, UtyExpr>(SubstUty(rho, ((UtyExpr.UtyImpl)utye).item.Item1), SubstUty(rho, ((UtyExpr.UtyImpl)utye).item.Item2)));
        case 14:
          return UtyExpr.NewUtyEqv(Tuple.Create<UtyExpr, UtyExpr>(SubstUty(rho, ((UtyExpr.UtyEqv)utye).item.Item1), SubstUty(rho, ((UtyExpr.UtyEqv)utye).item.Item2)));
        case 15:
          return UtyExpr.NewUtyEqu(Tuple.Create<UtyExpr, UtyExpr>(SubstUty(rho, ((UtyExpr.UtyEqu)utye).item.Item1), SubstUty(rho, ((UtyExpr.UtyEqu)utye).item.Item2)));
        case 16:
          return UtyExpr.NewUtyLes(Tuple.Create<UtyExpr, UtyExpr>(SubstUty(rho, ((UtyExpr.UtyLes)utye).item.Item1), SubstUty(rho, ((UtyExpr.UtyLes)utye).item.Item2)));
        case 17:
          return UtyExpr.NewUtyLeq(Tuple.Create<UtyExpr, UtyExpr>(SubstUty(rho, ((UtyExpr.UtyLeq)utye).item.Item1), SubstUty(rho, ((UtyExpr.UtyLeq)utye).item.Item2)));
        case 18:
          return UtyExpr.NewUtyAdd(Tuple.Create<UtyExpr, UtyExpr>(SubstUty(rho, ((UtyExpr.UtyAdd)utye).item.Item1), SubstUty(rho, ((UtyExpr.UtyAdd)utye).item.Item2)));
        case 19:
          return UtyExpr.NewUtySub(Tuple.Create<UtyExpr, UtyExpr>(SubstUty(rho, ((UtyExpr.UtySub)utye).item.Item1), SubstUty(rho, ((UtyExpr.UtySub)utye).item.Item2)));
        case 20:
          return UtyExpr.NewUtyMul(Tuple.Create<UtyExpr, UtyExpr>(SubstUty(rho, ((UtyExpr.UtyMul)utye).item.Item1), SubstUty(rho, ((UtyExpr.UtyMul)utye).item.Item2)));
        case 21:
          return UtyExpr.NewUtyDiv(Tuple.Create<UtyExpr, UtyExpr>(SubstUty(rho, ((UtyExpr.UtyDiv)utye).item.Item1), SubstUty(rho, ((UtyExpr.UtyDiv)utye).item.Item2)));
        case 22:
          return UtyExpr.NewUtyMod(Tuple.Create<UtyExpr, UtyExpr>(SubstUty(rho, ((UtyExpr.UtyMod)utye).item.Item1), SubstUty(rho, ((UtyExpr.UtyMod)utye).item.Item2)));
        case 23:
          return UtyExpr.NewUtyAbs(SubstUty(rho, ((UtyExpr.UtyAbs)utye).item));
        case 24:
          return UtyExpr.NewUtySat(Tuple.Create<UtyExpr, UtyExpr>(SubstUty(rho, ((UtyExpr.UtySat)utye).item.Item1), SubstUty(rho, ((UtyExpr.UtySat)utye).item.Item2)));
        case 25:
          return UtyExpr.NewUtyDrv(SubstUty(rho, ((UtyExpr.UtyDrv)utye).item));
        case 26:
          return UtyExpr.NewUtySin(SubstUty(rho, ((UtyExpr.UtySin)utye).item));
        case 27:
          return UtyExpr.NewUtyCos(SubstUty(rho, ((UtyExpr.UtyCos)utye).item));
        case 28:
          // UtyExp is rebuilt from its two separate fields, not from a tuple.
          return UtyExpr.NewUtyExp(SubstUty(rho, ((UtyExpr.UtyExp)utye).item1), SubstUty(rho, ((UtyExpr.UtyExp)utye).item2));
        case 29:
          return UtyExpr.NewUtyLog2(SubstUty(rho, ((UtyExpr.UtyLog2)utye).item));
        case 30:
          return UtyExpr.NewUtyBitOfBtv(Tuple.Create<UtyExpr, UtyExpr>(SubstUty(rho, ((UtyExpr.UtyBitOfBtv)utye).item.Item1), SubstUty(rho, ((UtyExpr.UtyBitOfBtv)utye).item.Item2)));
        case 31:
          return UtyExpr.NewUtyAppend(Tuple.Create<UtyExpr, UtyExpr>(SubstUty(rho, ((UtyExpr.UtyAppend)utye).item.Item1), SubstUty(rho, ((UtyExpr.UtyAppend)utye).item.Item2)));
        case 32:
          return UtyExpr.NewUtySegment(Tuple.Create<UtyExpr, UtyExpr, UtyExpr>(SubstUty(rho, ((UtyExpr.UtySegment)utye).item.Item1), SubstUty(rho, ((UtyExpr.UtySegment)utye).item.Item2), SubstUty(rho, ((UtyExpr.UtySegment)utye).item.Item3)));
        case 33:
          return UtyExpr.NewUtyReverse(SubstUty(rho, ((UtyExpr.UtyReverse)utye).item));
        case 34:
          return UtyExpr.NewUtyReplicate(Tuple.Create<UtyExpr, UtyExpr>(SubstUty(rho, ((UtyExpr.UtyReplicate)utye).item.Item1), SubstUty(rho, ((UtyExpr.UtyReplicate)utye).item.Item2)));
        case 35:
          return UtyExpr.NewUtyArrAcc(Tuple.Create<UtyExpr, UtyExpr>(SubstUty(rho, ((UtyExpr.UtyArrAcc)utye).item.Item1), SubstUty(rho, ((UtyExpr.UtyArrAcc)utye).item.Item2)));
        case 36:
          return UtyExpr.NewUtyTupAcc(Tuple.Create<UtyExpr, UtyExpr>(SubstUty(rho, ((UtyExpr.UtyTupAcc)utye).item.Item1), SubstUty(rho, ((UtyExpr.UtyTupAcc)utye).item.Item2)));
        case 37:
          // List elements are rewritten one by one through a SubstitutionApplierOne built with
          // rho.
          return UtyExpr.NewUtyArr(ListModule.Map<UtyExpr, UtyExpr>(new SubstitutionApplierOne(rho), ((UtyExpr.UtyArr)utye).item));
        case 38:
          return UtyExpr.NewUtyTup(ListModule.Map<UtyExpr, UtyExpr>(new SubstitutionApplierTwo(rho), ((UtyExpr.UtyTup)utye).item));
        case 39:
          return UtyExpr.NewUtyPresent(SubstUty(rho, ((UtyExpr.UtyPresent)utye).item));
        case 40:
          return UtyExpr.NewUtyCont(SubstUty(rho, ((UtyExpr.UtyCont)utye).item));
        case 41:
          return UtyExpr.NewUtyITE(Tuple.Create<UtyExpr, UtyExpr, UtyExpr>(SubstUty(rho, ((UtyExpr.UtyITE)utye).item.Item1), SubstUty(rho, ((UtyExpr.UtyITE)utye).item.Item2), SubstUty(rho, ((UtyExpr.UtyITE)utye).item.Item3)));
        case 42:
          // The called name Item1 is kept as is and only the arguments are substituted, matching
          // UtyFrVars, which does not count the called name.
          return UtyExpr.NewUtyApply(Tuple.Create<QName, FSharpList<UtyExpr>>(((UtyExpr.UtyApply)utye).item.Item1, ListModule.Map<UtyExpr, UtyExpr>(new SubstitutionApplierThree(rho), ((UtyExpr.UtyApply)utye).item.Item2)));
        case 43:
          return UtyExpr.NewUtyBool2Btv(SubstUty(rho, ((UtyExpr.UtyBool2Btv)utye).item));
        case 44:
          return UtyExpr.NewUtyNat2Btv(Tuple.Create<UtyExpr, UtyExpr>(SubstUty(rho, ((UtyExpr.UtyNat2Btv)utye).item.Item1), SubstUty(rho, ((UtyExpr.UtyNat2Btv)utye).item.Item2)));
        case 45:
          return UtyExpr.NewUtyInt2Btv(Tuple.Create<UtyExpr, UtyExpr>(SubstUty(rho, ((UtyExpr.UtyInt2Btv)utye).item.Item1), SubstUty(rho, ((UtyExpr.UtyInt2Btv)utye).item.Item2)));
        // arr2bv holds a bare name, so it can only be renamed. If rho maps the name to a variable,
        // the node is rebuilt with the new name; any other image, or no image, leaves the node
        // unchanged. Example: {a ↦ b} gives arr2bv(b), while {a ↦ b + 1} leaves arr2bv(a).
        case 46:
        {
          FSharpOption<UtyExpr> img = MapModule.TryFind<QName, UtyExpr>(((UtyExpr.UtyArr2Btv)utye).item, rho);
          return img != null && img.Value.IsUtyVar ? UtyExpr.NewUtyArr2Btv(((UtyExpr.UtyVar)img.Value).item) : utye;
        }
        case 47:
          return UtyExpr.NewUtyTup2Btv(SubstUty(rho, ((UtyExpr.UtyTup2Btv)utye).item));
        case 48:
          return UtyExpr.NewUtyBtv2Nat(SubstUty(rho, ((UtyExpr.UtyBtv2Nat)utye).item));
        case 49:
          return UtyExpr.NewUtyBtv2Int(SubstUty(rho, ((UtyExpr.UtyBtv2Int)utye).item));
        case 50:
          return UtyExpr.NewUtyNat2Int(SubstUty(rho, ((UtyExpr.UtyNat2Int)utye).item));
        case 51:
          return UtyExpr.NewUtyNat2Real(SubstUty(rho, ((UtyExpr.UtyNat2Real)utye).item));
        case 52:
          return UtyExpr.NewUtyInt2Real(SubstUty(rho, ((UtyExpr.UtyInt2Real)utye).item));
        case 53:
          // The bound name and its type are kept. Only the body is rewritten, through SubstBound,
          // which throws when rho maps the bound name or one of its images mentions it.
          return UtyExpr.NewUtyExists(Tuple.Create<QName, QType, UtyExpr>(((UtyExpr.UtyExists)utye).item.Item1, ((UtyExpr.UtyExists)utye).item.Item2, SubstBound(rho, ((UtyExpr.UtyExists)utye).item.Item1, ((UtyExpr.UtyExists)utye).item.Item3)));
        case 54:
          return UtyExpr.NewUtyForall(Tuple.Create<QName, QType, UtyExpr>(((UtyExpr.UtyForall)utye).item.Item1, ((UtyExpr.UtyForall)utye).item.Item2, SubstBound(rho, ((UtyExpr.UtyForall)utye).item.Item1, ((UtyExpr.UtyForall)utye).item.Item3)));
        case 55:
          return UtyExpr.NewUtyAny(Tuple.Create<QName, QType, UtyExpr>(((UtyExpr.UtyAny)utye).item.Item1, ((UtyExpr.UtyAny)utye).item.Item2, SubstBound(rho, ((UtyExpr.UtyAny)utye).item.Item1, ((UtyExpr.UtyAny)utye).item.Item3)));
        case 56:
          return UtyExpr.NewUtySizeOf(SubstUty(rho, ((UtyExpr.UtySizeOf)utye).item));
        case 57:
          // The bounds lie outside the binder, are rewritten first and get no clash check. Only
          // the body goes through SubstBound, and a clash there throws away the bounds already
          // rewritten.
          return UtyExpr.NewUtyListConj(Tuple.Create<QName, UtyExpr, UtyExpr, UtyExpr>(((UtyExpr.UtyListConj)utye).item.Item1, SubstUty(rho, ((UtyExpr.UtyListConj)utye).item.Item2), SubstUty(rho, ((UtyExpr.UtyListConj)utye).item.Item3), SubstBound(rho, ((UtyExpr.UtyListConj)utye).item.Item1, ((UtyExpr.UtyListConj)utye).item.Item4)));
        case 58:
          return UtyExpr.NewUtyListDisj(Tuple.Create<QName, UtyExpr, UtyExpr, UtyExpr>(((UtyExpr.UtyListDisj)utye).item.Item1, SubstUty(rho, ((UtyExpr.UtyListDisj)utye).item.Item2), SubstUty(rho, ((UtyExpr.UtyListDisj)utye).item.Item3), SubstBound(rho, ((UtyExpr.UtyListDisj)utye).item.Item1, ((UtyExpr.UtyListDisj)utye).item.Item4)));
        case 59:
          return UtyExpr.NewUtyListSum(Tuple.Create<QName, UtyExpr, UtyExpr, UtyExpr>(((UtyExpr.UtyListSum)utye).item.Item1, SubstUty(rho, ((UtyExpr.UtyListSum)utye).item.Item2), SubstUty(rho, ((UtyExpr.UtyListSum)utye).item.Item3), SubstBound(rho, ((UtyExpr.UtyListSum)utye).item.Item1, ((UtyExpr.UtyListSum)utye).item.Item4)));
        case 60:
          // Temporal and path operators bind nothing, so they recurse with rho unchanged.
          return UtyExpr.NewUtyNext(SubstUty(rho, ((UtyExpr.UtyNext)utye).item));
        case 61:
          return UtyExpr.NewUtyAlways(SubstUty(rho, ((UtyExpr.UtyAlways)utye).item));
        case 62:
          return UtyExpr.NewUtyEventual(SubstUty(rho, ((UtyExpr.UtyEventual)utye).item));
        case 63:
          return UtyExpr.NewUtyStrongUntil(Tuple.Create<UtyExpr, UtyExpr>(SubstUty(rho, ((UtyExpr.UtyStrongUntil)utye).item.Item1), SubstUty(rho, ((UtyExpr.UtyStrongUntil)utye).item.Item2)));
        case 64:
          return UtyExpr.NewUtyStrongBefore(Tuple.Create<UtyExpr, UtyExpr>(SubstUty(rho, ((UtyExpr.UtyStrongBefore)utye).item.Item1), SubstUty(rho, ((UtyExpr.UtyStrongBefore)utye).item.Item2)));
        case 65:
          return UtyExpr.NewUtyStrongWhen(Tuple.Create<UtyExpr, UtyExpr>(SubstUty(rho, ((UtyExpr.UtyStrongWhen)utye).item.Item1), SubstUty(rho, ((UtyExpr.UtyStrongWhen)utye).item.Item2)));
        case 66:
          return UtyExpr.NewUtyWeakUntil(Tuple.Create<UtyExpr, UtyExpr>(SubstUty(rho, ((UtyExpr.UtyWeakUntil)utye).item.Item1), SubstUty(rho, ((UtyExpr.UtyWeakUntil)utye).item.Item2)));
        case 67:
          return UtyExpr.NewUtyWeakBefore(Tuple.Create<UtyExpr, UtyExpr>(SubstUty(rho, ((UtyExpr.UtyWeakBefore)utye).item.Item1), SubstUty(rho, ((UtyExpr.UtyWeakBefore)utye).item.Item2)));
        case 68:
          return UtyExpr.NewUtyWeakWhen(Tuple.Create<UtyExpr, UtyExpr>(SubstUty(rho, ((UtyExpr.UtyWeakWhen)utye).item.Item1), SubstUty(rho, ((UtyExpr.UtyWeakWhen)utye).item.Item2)));
        case 69:
          return UtyExpr.NewUtyPastAlways(SubstUty(rho, ((UtyExpr.UtyPastAlways)utye).item));
        case 70:
          return UtyExpr.NewUtyPastEventual(SubstUty(rho, ((UtyExpr.UtyPastEventual)utye).item));
        case 71:
          return UtyExpr.NewUtyPastStrongNext(SubstUty(rho, ((UtyExpr.UtyPastStrongNext)utye).item));
        case 72:
          return UtyExpr.NewUtyPastStrongUntil(Tuple.Create<UtyExpr, UtyExpr>(SubstUty(rho, ((UtyExpr.UtyPastStrongUntil)utye).item.Item1), SubstUty(rho, ((UtyExpr.UtyPastStrongUntil)utye).item.Item2)));
        case 73:
          return UtyExpr.NewUtyPastStrongBefore(Tuple.Create<UtyExpr, UtyExpr>(SubstUty(rho, ((UtyExpr.UtyPastStrongBefore)utye).item.Item1), SubstUty(rho, ((UtyExpr.UtyPastStrongBefore)utye).item.Item2)));
        case 74:
          return UtyExpr.NewUtyPastStrongWhen(Tuple.Create<UtyExpr, UtyExpr>(SubstUty(rho, ((UtyExpr.UtyPastStrongWhen)utye).item.Item1), SubstUty(rho, ((UtyExpr.UtyPastStrongWhen)utye).item.Item2)));
        case 75:
          return UtyExpr.NewUtyPastWeakNext(SubstUty(rho, ((UtyExpr.UtyPastWeakNext)utye).item));
        case 76:
          return UtyExpr.NewUtyPastWeakUntil(Tuple.Create<UtyExpr, UtyExpr>(SubstUty(rho, ((UtyExpr.UtyPastWeakUntil)utye).item.Item1), SubstUty(rho, ((UtyExpr.UtyPastWeakUntil)utye).item.Item2)));
        case 77:
          return UtyExpr.NewUtyPastWeakBefore(Tuple.Create<UtyExpr, UtyExpr>(SubstUty(rho, ((UtyExpr.UtyPastWeakBefore)utye).item.Item1), SubstUty(rho, ((UtyExpr.UtyPastWeakBefore)utye).item.Item2)));
        case 78:
          return UtyExpr.NewUtyPastWeakWhen(Tuple.Create<UtyExpr, UtyExpr>(SubstUty(rho, ((UtyExpr.UtyPastWeakWhen)utye).item.Item1), SubstUty(rho, ((UtyExpr.UtyPastWeakWhen)utye).item.Item2)));
        case 79:
          return UtyExpr.NewUtyExistsPath(SubstUty(rho, ((UtyExpr.UtyExistsPath)utye).item));
        case 80:
          return UtyExpr.NewUtyForallPath(SubstUty(rho, ((UtyExpr.UtyForallPath)utye).item));
        case 81:
          return UtyExpr.NewUtyEX(SubstUty(rho, ((UtyExpr.UtyEX)utye).item));
        case 82:
          return UtyExpr.NewUtyAX(SubstUty(rho, ((UtyExpr.UtyAX)utye).item));
        case 83:
          return UtyExpr.NewUtyEY(SubstUty(rho, ((UtyExpr.UtyEY)utye).item));
        case 84:
          return UtyExpr.NewUtyAY(SubstUty(rho, ((UtyExpr.UtyAY)utye).item));
        case 85:
        {
          FSharpList<Tuple<FixSign, QName, UtyExpr>> eqs = ((UtyExpr.UtyFixEqus)utye).item1;
          // Checks every equation name against rho before any rewriting. A single clashing name is
          // enough to throw, since each name is bound over every body and over the main
          // expression.
          if (ListModule.Exists<QName>(new BindingClashCheck(rho), ListModule.Map<Tuple<FixSign, QName, UtyExpr>, QName>(FixNameSelector.Instance, eqs)))
          {
            throw new Exception("SubstUty: a fixpoint variable clashes with the substitution");
          }
          // Each equation is rewritten by a TupleSubstitutionMapper built with rho. The main
          // expression item2 is substituted too, because it lies inside the same binders.
          return UtyExpr.NewUtyFixEqus(ListModule.Map<Tuple<FixSign, QName, UtyExpr>, Tuple<FixSign, QName, UtyExpr>>(new TupleSubstitutionMapper(rho), eqs), SubstUty(rho, ((UtyExpr.UtyFixEqus)utye).item2));
        }
        case 86:
          return UtyExpr.NewUtyConcat(Tuple.Create<UtyExpr, UtyExpr>(SubstUty(rho, ((UtyExpr.UtyConcat)utye).item.Item1), SubstUty(rho, ((UtyExpr.UtyConcat)utye).item.Item2)));
        case 87:
          return UtyExpr.NewUtyFiniteStar(SubstUty(rho, ((UtyExpr.UtyFiniteStar)utye).item));
        case 88:
          return UtyExpr.NewUtyOmegaStar(SubstUty(rho, ((UtyExpr.UtyOmegaStar)utye).item));
      }
      // Tags 0 to 8 and any tag without an arm are returned as the same object.
      return utye;
    }

    internal sealed partial class BoundBodyFunc
    {
      /// <summary>
      /// The body with the bound name replaced by the natural constant of the given bits.
      /// </summary>
      public override UtyExpr Invoke(FSharpList<bool> bl)
      {
        // Builds a one-entry map from BoundName to a natural constant made from bl and substitutes
        // it into Body. An inner binder of the same name makes SubstUty throw. An arr2bv of
        // BoundName stays as it is, because the image is not a variable.
        return SubstUty(MapModule.OfList<QName, UtyExpr>(FSharpList<Tuple<QName, UtyExpr>>.Cons(Tuple.Create<QName, UtyExpr>(this.BoundName, UtyExpr.NewUtyNatConst(bl)), FSharpList<Tuple<QName, UtyExpr>>.Empty)), this.Body);
      }
    }
  }
}
