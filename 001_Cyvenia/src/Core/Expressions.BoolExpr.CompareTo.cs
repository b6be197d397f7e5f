/*
 * Gives BoolExpr a total order: two values are ranked first by their case tag, and only when the
 * tags match are the fields of that case compared one after another, with earlier fields deciding
 * before later ones. Most fields go through F# LanguagePrimitives.GenericComparer, so nested
 * expressions are ordered recursively by this same scheme. Two cases compare their second field
 * with its own CompareTo instead. The untyped overload casts and forwards to the typed one, so
 * both give the same answer for BoolExpr arguments.
 */
using System;
using System.Numerics;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace Cyvenia.Core
{
  public static partial class Expressions
  {
    // ============================================================
    // BoolExpr — 28 cases
    // ============================================================
    public abstract partial class BoolExpr : IEquatable<BoolExpr>, System.Collections.IStructuralEquatable,
                                     IComparable<BoolExpr>, IComparable, System.Collections.IStructuralComparable
    {
      /// <summary>
      /// Case index of this value. CompareTo reads it directly on both operands to rank different
      /// cases before it looks at any field.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      internal readonly int _tag;
      public int CompareTo(BoolExpr obj)
      {
        // Any non-null value sorts after null, so null comes first in an ascending sort.
        if (obj is null) return 1;
        int tagA = _tag; int tagB = obj._tag;
        // Only the sign matters to callers. A BoolVar (tag 0) against a BoolConj (tag 3) gives 0 -
        // 3 = -3, so every BoolVar orders before every BoolConj whatever their contents. For tags
        // 0 to 27 the difference stays between -27 and 27, so it cannot overflow.
        if (tagA != tagB) return tagA - tagB;
        // Each branch casts both operands to the same case class, relying on the equal tags
        // established just above.
        switch (Tag)
        {
          case 0: { var a = (BoolVar)this; var b = (BoolVar)obj; return LanguagePrimitives.GenericComparer.Compare(a.item, b.item); }
          // The booleans are mapped to 0 and 1 before comparing, so false orders before true.
          case 1: { var a = (BoolConst)this; var b = (BoolConst)obj; return LanguagePrimitives.GenericComparer.Compare(a.item ? 1 : 0, b.item ? 1 : 0); }
          case 2: { var a = (BoolNeg)this; var b = (BoolNeg)obj; return LanguagePrimitives.GenericComparer.Compare(a.item, b.item); }
          // Two-field cases compare lexicographically. The first field decides unless the two are
          // equal, and only then is the second consulted. For example, two conjunctions whose
          // first operands differ are ordered by those operands alone, whatever their second
          // operands are.
          case 3: { var a = (BoolConj)this; var b = (BoolConj)obj; int cmp; if ((cmp = LanguagePrimitives.GenericComparer.Compare(a.item1, b.item1)) != 0) return cmp; return LanguagePrimitives.GenericComparer.Compare(a.item2, b.item2); }
          case 4: { var a = (BoolDisj)this; var b = (BoolDisj)obj; int cmp; if ((cmp = LanguagePrimitives.GenericComparer.Compare(a.item1, b.item1)) != 0) return cmp; return LanguagePrimitives.GenericComparer.Compare(a.item2, b.item2); }
          case 5: { var a = (BoolImpl)this; var b = (BoolImpl)obj; int cmp; if ((cmp = LanguagePrimitives.GenericComparer.Compare(a.item1, b.item1)) != 0) return cmp; return LanguagePrimitives.GenericComparer.Compare(a.item2, b.item2); }
          case 6: { var a = (BoolEqu)this; var b = (BoolEqu)obj; int cmp; if ((cmp = LanguagePrimitives.GenericComparer.Compare(a.item1, b.item1)) != 0) return cmp; return LanguagePrimitives.GenericComparer.Compare(a.item2, b.item2); }
          case 7: { var a = (BtvEqu)this; var b = (BtvEqu)obj; int cmp; if ((cmp = LanguagePrimitives.GenericComparer.Compare(a.item1, b.item1)) != 0) return cmp; return LanguagePrimitives.GenericComparer.Compare(a.item2, b.item2); }
          case 8: { var a = (TupEqu)this; var b = (TupEqu)obj; int cmp; if ((cmp = LanguagePrimitives.GenericComparer.Compare(a.item1, b.item1)) != 0) return cmp; return LanguagePrimitives.GenericComparer.Compare(a.item2, b.item2); }
          case 9: { var a = (NatEqu)this; var b = (NatEqu)obj; int cmp; if ((cmp = LanguagePrimitives.GenericComparer.Compare(a.item1, b.item1)) != 0) return cmp; return LanguagePrimitives.GenericComparer.Compare(a.item2, b.item2); }
          case 10: { var a = (NatLes)this; var b = (NatLes)obj; int cmp; if ((cmp = LanguagePrimitives.GenericComparer.Compare(a.item1, b.item1)) != 0) return cmp; return LanguagePrimitives.GenericComparer.Compare(a.item2, b.item2); }
          case 11: { var a = (NatLeq)this; var b = (NatLeq)obj; int cmp; if ((cmp = LanguagePrimitives.GenericComparer.Compare(a.item1, b.item1)) != 0) return cmp; return LanguagePrimitives.GenericComparer.Compare(a.item2, b.item2); }
          case 12: { var a = (IntEqu)this; var b = (IntEqu)obj; int cmp; if ((cmp = LanguagePrimitives.GenericComparer.Compare(a.item1, b.item1)) != 0) return cmp; return LanguagePrimitives.GenericComparer.Compare(a.item2, b.item2); }
          case 13: { var a = (IntLes)this; var b = (IntLes)obj; int cmp; if ((cmp = LanguagePrimitives.GenericComparer.Compare(a.item1, b.item1)) != 0) return cmp; return LanguagePrimitives.GenericComparer.Compare(a.item2, b.item2); }
          case 14: { var a = (IntLeq)this; var b = (IntLeq)obj; int cmp; if ((cmp = LanguagePrimitives.GenericComparer.Compare(a.item1, b.item1)) != 0) return cmp; return LanguagePrimitives.GenericComparer.Compare(a.item2, b.item2); }
          case 15: { var a = (RealEqu)this; var b = (RealEqu)obj; int cmp; if ((cmp = LanguagePrimitives.GenericComparer.Compare(a.item1, b.item1)) != 0) return cmp; return LanguagePrimitives.GenericComparer.Compare(a.item2, b.item2); }
          case 16: { var a = (RealLes)this; var b = (RealLes)obj; int cmp; if ((cmp = LanguagePrimitives.GenericComparer.Compare(a.item1, b.item1)) != 0) return cmp; return LanguagePrimitives.GenericComparer.Compare(a.item2, b.item2); }
          case 17: { var a = (RealLeq)this; var b = (RealLeq)obj; int cmp; if ((cmp = LanguagePrimitives.GenericComparer.Compare(a.item1, b.item1)) != 0) return cmp; return LanguagePrimitives.GenericComparer.Compare(a.item2, b.item2); }
          // The second field here is compared through its own CompareTo rather than the generic
          // comparer, but it is still consulted only when the first fields are equal.
          case 18: { var a = (BoolBitOfBtv)this; var b = (BoolBitOfBtv)obj; int cmp; if ((cmp = LanguagePrimitives.GenericComparer.Compare(a.item1, b.item1)) != 0) return cmp; return a.item2.CompareTo(b.item2); }
          // Three-field cases extend the same rule: item1, then item2, then item3, each one
          // consulted only when all earlier fields are equal.
          case 19: { var a = (BoolExists)this; var b = (BoolExists)obj; int cmp; if ((cmp = LanguagePrimitives.GenericComparer.Compare(a.item1, b.item1)) != 0) return cmp; if ((cmp = LanguagePrimitives.GenericComparer.Compare(a.item2, b.item2)) != 0) return cmp; return LanguagePrimitives.GenericComparer.Compare(a.item3, b.item3); }
          case 20: { var a = (BoolForall)this; var b = (BoolForall)obj; int cmp; if ((cmp = LanguagePrimitives.GenericComparer.Compare(a.item1, b.item1)) != 0) return cmp; if ((cmp = LanguagePrimitives.GenericComparer.Compare(a.item2, b.item2)) != 0) return cmp; return LanguagePrimitives.GenericComparer.Compare(a.item3, b.item3); }
          // Single-field cases reduce to one generic comparison of the wrapped value.
          case 21: { var a = (BoolPresent)this; var b = (BoolPresent)obj; return LanguagePrimitives.GenericComparer.Compare(a.item, b.item); }
          case 22: { var a = (BoolIte)this; var b = (BoolIte)obj; int cmp; if ((cmp = LanguagePrimitives.GenericComparer.Compare(a.item1, b.item1)) != 0) return cmp; if ((cmp = LanguagePrimitives.GenericComparer.Compare(a.item2, b.item2)) != 0) return cmp; return LanguagePrimitives.GenericComparer.Compare(a.item3, b.item3); }
          case 23: { var a = (BoolCase)this; var b = (BoolCase)obj; int cmp; if ((cmp = LanguagePrimitives.GenericComparer.Compare(a.item1, b.item1)) != 0) return cmp; return LanguagePrimitives.GenericComparer.Compare(a.item2, b.item2); }
          case 24: { var a = (BoolNext)this; var b = (BoolNext)obj; return LanguagePrimitives.GenericComparer.Compare(a.item, b.item); }
          case 25: { var a = (BoolCont)this; var b = (BoolCont)obj; return LanguagePrimitives.GenericComparer.Compare(a.item, b.item); }
          case 26: { var a = (BoolArrAcc)this; var b = (BoolArrAcc)obj; int cmp; if ((cmp = LanguagePrimitives.GenericComparer.Compare(a.item1, b.item1)) != 0) return cmp; return LanguagePrimitives.GenericComparer.Compare(a.item2, b.item2); }
          // As in case 18, the second field uses its own CompareTo after the first field ties.
          case 27: { var a = (BoolTupAcc)this; var b = (BoolTupAcc)obj; int cmp; if ((cmp = LanguagePrimitives.GenericComparer.Compare(a.item1, b.item1)) != 0) return cmp; return a.item2.CompareTo(b.item2); }
        }
        // Reached only when Tag matches none of the cases above. Two such values with equal tags
        // then compare as equal.
        return 0;
      }
      /// <summary>
      /// A null argument casts to null and yields 1 through the typed overload. An object that is
      /// not a BoolExpr makes the cast throw InvalidCastException.
      /// </summary>
      public int CompareTo(object obj) => CompareTo((BoolExpr)obj);
    }
  }
}
