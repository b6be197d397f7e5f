/*
 * Gives ArrExpr values an ordering and structural equality. ArrExpr is a tagged union: each case
 * is a subclass, and an integer tag tells the cases apart. CompareTo and Equals both compare tags
 * first. When the tags match, they cast both sides to the same case class and walk that case's
 * fields in declaration order, passing the same comparer down to each nested expression's
 * CompareTo or Equals. List and tuple fields go through FSharp.Core's generic comparison and
 * equality helpers, so their elements also see that comparer. The one-argument Equals just
 * supplies a default comparer.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace Cyvenia.Core
{
  public static partial class Expressions
  {
    public abstract partial class ArrExpr : IEquatable<ArrExpr>, IStructuralEquatable, IComparable<ArrExpr>, IComparable, IStructuralComparable
    {
      /// <summary>
      /// Tag numbers of the six cases. The switches below use these same numbers as literals, so
      /// renumbering a case here means changing its branch in both CompareTo and Equals.
      /// </summary>
      public static class Tags
      {
        public const int ArrVar = 0;
        public const int ArrOfExprL = 1;
        public const int ArrIte = 2;
        public const int ArrCase = 3;
        public const int ArrArrAcc = 4;
        public const int ArrTupAcc = 5;
      }
      /// <summary>
      /// Orders two ArrExpr values. A non-null value sorts after null, different cases sort by tag
      /// number, and two values of the same case sort by their first field that differs. Later
      /// fields are never looked at once an earlier one decides.
      /// </summary>
      public int CompareTo(object obj, IComparer comp)
      {
        // A null obj casts to null and takes the null branch below. Any other object that is not
        // an ArrExpr throws InvalidCastException here, before any comparison runs.
        ArrExpr that = (ArrExpr)obj;
        if (this != null)
        {
          if (that != null)
          {
            int tag = _tag;
            int tag2 = that._tag;
            // Equal tags mean both sides are the same case class, so each cast in the branches
            // below succeeds.
            if (tag == tag2)
            {
              int num;
              switch (Tag)
              {
                case 0:
                  {
                    ArrExpr.ArrVar a = (ArrExpr.ArrVar)this;
                    ArrExpr.ArrVar b = (ArrExpr.ArrVar)that;
                    // item1 decides first; the tuple in item2 is compared only when item1 ties.
                    num = a.item1.CompareTo(b.item1, comp);
                    if (num != 0) return num;
                    return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<int, Types.QType>>(comp, a.item2, b.item2);
                  }
                case 1:
                  {
                    ArrExpr.ArrOfExprL a = (ArrExpr.ArrOfExprL)this;
                    ArrExpr.ArrOfExprL b = (ArrExpr.ArrOfExprL)that;
                    return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpList<Expr>>(comp, a.item, b.item);
                  }
                case 2:
                  {
                    ArrExpr.ArrIte a = (ArrExpr.ArrIte)this;
                    ArrExpr.ArrIte b = (ArrExpr.ArrIte)that;
                    num = a.item1.CompareTo(b.item1, comp);
                    if (num != 0) return num;
                    num = a.item2.CompareTo(b.item2, comp);
                    if (num != 0) return num;
                    return a.item3.CompareTo(b.item3, comp);
                  }
                case 3:
                  {
                    ArrExpr.ArrCase a = (ArrExpr.ArrCase)this;
                    ArrExpr.ArrCase b = (ArrExpr.ArrCase)that;
                    // The case list is compared structurally through FSharp.Core, element by
                    // element, and item2 only breaks a tie.
                    num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpList<Tuple<BoolExpr, ArrExpr>>>(comp, a.item1, b.item1);
                    if (num != 0) return num;
                    return a.item2.CompareTo(b.item2, comp);
                  }
                case 4:
                  {
                    ArrExpr.ArrArrAcc a = (ArrExpr.ArrArrAcc)this;
                    ArrExpr.ArrArrAcc b = (ArrExpr.ArrArrAcc)that;
                    num = a.item1.CompareTo(b.item1, comp);
                    if (num != 0) return num;
                    return a.item2.CompareTo(b.item2, comp);
                  }
                case 5:
                  {
                    ArrExpr.ArrTupAcc a = (ArrExpr.ArrTupAcc)this;
                    ArrExpr.ArrTupAcc b = (ArrExpr.ArrTupAcc)that;
                    num = a.item1.CompareTo(b.item1, comp);
                    if (num != 0) return num;
                    // The int item2 yields only -1, 0 or 1: for 3 against 7 this is 0 - 1 = -1,
                    // and no subtraction of the two values takes place.
                    return ((a.item2 > b.item2) ? 1 : 0) - ((a.item2 < b.item2) ? 1 : 0);
                  }
              }
              return 0;
            }
            // Different cases order by tag number. ArrVar against ArrCase gives 0 - 3 = -3, so
            // callers should rely on the sign only.
            return tag - tag2;
          }
          // A null other value sorts before this one.
          return 1;
        }
        return (that != null) ? -1 : 0;
      }
      /// <summary>
      /// Structural equality under a given comparer. Differing tags give false at once. Within a
      /// case, &amp;&amp; stops at the first field that differs.
      /// </summary>
      public bool Equals(ArrExpr obj, IEqualityComparer comp)
      {
        if (this != null)
        {
          if (obj != null)
          {
            if (_tag == obj._tag)
            {
              switch (Tag)
              {
                case 0:
                  {
                    ArrExpr.ArrVar a = (ArrExpr.ArrVar)this;
                    ArrExpr.ArrVar b = (ArrExpr.ArrVar)obj;
                    return a.item1.Equals(b.item1, comp) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<int, Types.QType>>(comp, a.item2, b.item2);
                  }
                case 1:
                  {
                    ArrExpr.ArrOfExprL a = (ArrExpr.ArrOfExprL)this;
                    ArrExpr.ArrOfExprL b = (ArrExpr.ArrOfExprL)obj;
                    return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpList<Expr>>(comp, a.item, b.item);
                  }
                case 2:
                  {
                    ArrExpr.ArrIte a = (ArrExpr.ArrIte)this;
                    ArrExpr.ArrIte b = (ArrExpr.ArrIte)obj;
                    return a.item1.Equals(b.item1, comp) && a.item2.Equals(b.item2, comp) && a.item3.Equals(b.item3, comp);
                  }
                case 3:
                  {
                    ArrExpr.ArrCase a = (ArrExpr.ArrCase)this;
                    ArrExpr.ArrCase b = (ArrExpr.ArrCase)obj;
                    return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpList<Tuple<BoolExpr, ArrExpr>>>(comp, a.item1, b.item1) && a.item2.Equals(b.item2, comp);
                  }
                case 4:
                  {
                    ArrExpr.ArrArrAcc a = (ArrExpr.ArrArrAcc)this;
                    ArrExpr.ArrArrAcc b = (ArrExpr.ArrArrAcc)obj;
                    return a.item1.Equals(b.item1, comp) && a.item2.Equals(b.item2, comp);
                  }
                case 5:
                  {
                    ArrExpr.ArrTupAcc a = (ArrExpr.ArrTupAcc)this;
                    ArrExpr.ArrTupAcc b = (ArrExpr.ArrTupAcc)obj;
                    // The int field is compared by value; the comparer plays no part for it.
                    return a.item1.Equals(b.item1, comp) && a.item2 == b.item2;
                  }
              }
              return true;
            }
            return false;
          }
          return false;
        }
        return obj == null;
      }
      /// <summary>
      /// Passes FSharp.Core's GenericEqualityERComparer into the comparer-taking overload, so
      /// nested lists and tuples are compared with it as well.
      /// </summary>
      public bool Equals(ArrExpr obj)
      {
        return Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
      }
      public partial class ArrCase : ArrExpr
      {
      }
    }
  }
}
