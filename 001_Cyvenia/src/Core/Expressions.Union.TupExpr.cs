/*
 * Defines TupExpr as an immutable union of six cases, each a nested subclass whose internal
 * constructor passes its own tag number to the base and stores its payload in readonly fields. The
 * base type supplies ordering, hashing and equality, and all three work the same way: check the
 * case tag first, then walk that case's fields in a fixed order. Nested expression fields use
 * their own comparer-taking methods, and list fields use FSharp.Core's generic helpers. Several
 * cases hold other TupExpr values, so these operations recurse down the expression tree. The
 * parameterless overloads only add FSharp.Core's default comparers and forward to the
 * comparer-taking versions.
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
    public abstract partial class TupExpr : IEquatable<TupExpr>, IStructuralEquatable, IComparable<TupExpr>, IComparable, IStructuralComparable
    {
      /// <summary>
      /// These values must match the number each case constructor passes to base(...) and the case
      /// labels in the switches below, or the switches will cast an instance to the wrong case.
      /// </summary>
      public static class Tags
      {
        public const int TupVar = 0;
        public const int TupOfExprL = 1;
        public const int TupIte = 2;
        public const int TupCase = 3;
        public const int TupArrAcc = 4;
        public const int TupTupAcc = 5;
      }
      /// <summary>
      /// Orders first by case tag and then, within one case, field by field in declaration order,
      /// returning at the first field that differs.
      /// </summary>
      public int CompareTo(object obj, IComparer comp)
      {
        // The direct cast throws InvalidCastException when obj is not a TupExpr, unlike
        // Equals(object), which returns false for such input.
        TupExpr that = (TupExpr)obj;
        if (this != null)
        {
          if (that != null)
          {
            int tag = _tag;
            int tag2 = that._tag;
            // Only same-case values get a field-by-field comparison, since only then does each
            // side have the same fields.
            if (tag == tag2)
            {
              int num;
              switch (Tag)
              {
                case 0:
                  {
                    TupExpr.TupVar a = (TupExpr.TupVar)this;
                    TupExpr.TupVar b = (TupExpr.TupVar)that;
                    // The name decides the order and the QType list breaks ties, so two TupVar
                    // values with equal names are ordered by their lists.
                    num = a.item1.CompareTo(b.item1, comp);
                    if (num != 0) return num;
                    return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpList<Types.QType>>(comp, a.item2, b.item2);
                  }
                case 1:
                  {
                    TupExpr.TupOfExprL a = (TupExpr.TupOfExprL)this;
                    TupExpr.TupOfExprL b = (TupExpr.TupOfExprL)that;
                    // The list helper compares the two lists element by element with the same
                    // comparer, so ordering recurses into each Expr.
                    return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpList<Expr>>(comp, a.item, b.item);
                  }
                case 2:
                  {
                    TupExpr.TupIte a = (TupExpr.TupIte)this;
                    TupExpr.TupIte b = (TupExpr.TupIte)that;
                    num = a.item1.CompareTo(b.item1, comp);
                    if (num != 0) return num;
                    num = a.item2.CompareTo(b.item2, comp);
                    if (num != 0) return num;
                    return a.item3.CompareTo(b.item3, comp);
                  }
                case 3:
                  {
                    TupExpr.TupCase a = (TupExpr.TupCase)this;
                    TupExpr.TupCase b = (TupExpr.TupCase)that;
                    // The whole list of (condition, result) pairs is compared before the trailing
                    // TupExpr, which is used only as a tie-breaker.
                    num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpList<Tuple<BoolExpr, TupExpr>>>(comp, a.item1, b.item1);
                    if (num != 0) return num;
                    return a.item2.CompareTo(b.item2, comp);
                  }
                case 4:
                  {
                    TupExpr.TupArrAcc a = (TupExpr.TupArrAcc)this;
                    TupExpr.TupArrAcc b = (TupExpr.TupArrAcc)that;
                    num = a.item1.CompareTo(b.item1, comp);
                    if (num != 0) return num;
                    return a.item2.CompareTo(b.item2, comp);
                  }
                case 5:
                  {
                    TupExpr.TupTupAcc a = (TupExpr.TupTupAcc)this;
                    TupExpr.TupTupAcc b = (TupExpr.TupTupAcc)that;
                    num = a.item1.CompareTo(b.item1, comp);
                    if (num != 0) return num;
                    // Yields -1, 0 or 1 without subtracting the ints, so it cannot overflow; for
                    // item2 values 3 and 7 it gives 0 - 1 = -1.
                    return ((a.item2 > b.item2) ? 1 : 0) - ((a.item2 < b.item2) ? 1 : 0);
                  }
              }
              // Reached only when Tag is outside 0 to 5, in which case same-tag values compare as
              // equal.
              return 0;
            }
            // Different cases are ordered by tag difference, so a TupVar (0) compared with a
            // TupIte (2) returns -2; callers should rely only on the sign.
            return tag - tag2;
          }
          // A non-null value sorts after null.
          return 1;
        }
        return (that != null) ? -1 : 0;
      }
      /// <summary>
      /// Uses FSharp.Core's default generic comparer for every nested field.
      /// </summary>
      public int CompareTo(TupExpr obj)
      {
        return CompareTo(obj, LanguagePrimitives.GenericComparer);
      }
      public int CompareTo(object obj)
      {
        // Casts, so a non-TupExpr argument throws instead of returning a result.
        return CompareTo((TupExpr)obj);
      }
      /// <summary>
      /// Starts from the case tag and folds in each field's hash, taking the last-declared field
      /// first, so equal tags and fields always give equal hashes.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp)
      {
        if (this != null)
        {
          int num = 0;
          switch (Tag)
          {
            case 0:
              {
                TupExpr.TupVar a = (TupExpr.TupVar)this;
                num = 0;
                // Each step adds the field hash to the running value shifted left 6 and right 2,
                // plus the fixed constant, so both the order and the value of the fields change
                // the result.
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpList<Types.QType>>(comp, a.item2) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (a.item1.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 1:
              {
                TupExpr.TupOfExprL a = (TupExpr.TupOfExprL)this;
                num = 1;
                // With the seed of 1, (1 << 6) + (1 >> 2) = 64, so the result is the constant plus
                // the list hash plus 64.
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpList<Expr>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 2:
              {
                TupExpr.TupIte a = (TupExpr.TupIte)this;
                num = 2;
                num = -1640531527 + (a.item3.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (a.item2.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (a.item1.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 3:
              {
                TupExpr.TupCase a = (TupExpr.TupCase)this;
                num = 3;
                num = -1640531527 + (a.item2.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpList<Tuple<BoolExpr, TupExpr>>>(comp, a.item1) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 4:
              {
                TupExpr.TupArrAcc a = (TupExpr.TupArrAcc)this;
                num = 4;
                num = -1640531527 + (a.item2.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (a.item1.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 5:
              {
                TupExpr.TupTupAcc a = (TupExpr.TupTupAcc)this;
                num = 5;
                // The int field serves as its own hash, with no call on a comparer.
                num = -1640531527 + (a.item2 + ((num << 6) + (num >> 2)));
                num = -1640531527 + (a.item1.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
          }
        }
        // Returned only for a Tag outside 0 to 5.
        return 0;
      }
      public sealed override int GetHashCode()
      {
        // Hashes with GenericEqualityComparer, so values that are equal under Equals land in the
        // same bucket of hash-based collections.
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }
      /// <summary>
      /// Gives true only for the same case with every field pair equal under the given comparer; a
      /// different case or a null argument gives false.
      /// </summary>
      public bool Equals(TupExpr obj, IEqualityComparer comp)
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
                    TupExpr.TupVar a = (TupExpr.TupVar)this;
                    TupExpr.TupVar b = (TupExpr.TupVar)obj;
                    // The && short-circuits, so the QType lists are not compared when the names
                    // already differ.
                    return a.item1.Equals(b.item1, comp) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpList<Types.QType>>(comp, a.item2, b.item2);
                  }
                case 1:
                  {
                    TupExpr.TupOfExprL a = (TupExpr.TupOfExprL)this;
                    TupExpr.TupOfExprL b = (TupExpr.TupOfExprL)obj;
                    return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpList<Expr>>(comp, a.item, b.item);
                  }
                case 2:
                  {
                    TupExpr.TupIte a = (TupExpr.TupIte)this;
                    TupExpr.TupIte b = (TupExpr.TupIte)obj;
                    return a.item1.Equals(b.item1, comp) && a.item2.Equals(b.item2, comp) && a.item3.Equals(b.item3, comp);
                  }
                case 3:
                  {
                    TupExpr.TupCase a = (TupExpr.TupCase)this;
                    TupExpr.TupCase b = (TupExpr.TupCase)obj;
                    // The pair list is checked first, and the trailing TupExpr only when the lists
                    // match.
                    return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpList<Tuple<BoolExpr, TupExpr>>>(comp, a.item1, b.item1) && a.item2.Equals(b.item2, comp);
                  }
                case 4:
                  {
                    TupExpr.TupArrAcc a = (TupExpr.TupArrAcc)this;
                    TupExpr.TupArrAcc b = (TupExpr.TupArrAcc)obj;
                    return a.item1.Equals(b.item1, comp) && a.item2.Equals(b.item2, comp);
                  }
                case 5:
                  {
                    TupExpr.TupTupAcc a = (TupExpr.TupTupAcc)this;
                    TupExpr.TupTupAcc b = (TupExpr.TupTupAcc)obj;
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
      public bool Equals(object obj, IEqualityComparer comp)
      {
        // The as-cast makes both null and a non-TupExpr yield false instead of throwing.
        TupExpr that = obj as TupExpr;
        if (that != null)
        {
          return Equals(that, comp);
        }
        return false;
      }
      public bool Equals(TupExpr obj)
      {
        // Passes GenericEqualityERComparer rather than the comparer used by GetHashCode, so the
        // nested fields are compared with that comparer's rules.
        return Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
      }
      public sealed override bool Equals(object obj)
      {
        // Like the overload taking a comparer, this returns false for null or for any object that
        // is not a TupExpr.
        TupExpr that = obj as TupExpr;
        if (that != null)
        {
          return Equals(that);
        }
        return false;
      }
      /// <summary>
      /// Case 0 holds a QName and a list of QType values.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class TupVar : TupExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Names.QName item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpList<Types.QType> item2;
        /// <summary>
        /// Marks TupExpr's fields and properties as dynamically used, so trimming keeps them for
        /// code that reads them through reflection.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TupExpr))]
        [DebuggerNonUserCode]
        internal TupVar(Names.QName item1, FSharpList<Types.QType> item2) : base(0)
        {
          this.item1 = item1;
          this.item2 = item2;
        }
        /// <summary>
        /// The mapping attribute records the case index (0) and the field position (0); the later
        /// properties use positions 1, 2 and so on, in the same order as comparison.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        [DebuggerNonUserCode]
        public Names.QName Item1 => item1;
        [CompilationMapping(SourceConstructFlags.Field, 0, 1)]
        [DebuggerNonUserCode]
        public FSharpList<Types.QType> Item2 => item2;
      }
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class TupOfExprL : TupExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpList<Expr> item;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TupExpr))]
        [DebuggerNonUserCode]
        internal TupOfExprL(FSharpList<Expr> item) : base(1)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        [DebuggerNonUserCode]
        public FSharpList<Expr> Item => item;
      }
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class TupIte : TupExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly BoolExpr item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly TupExpr item2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly TupExpr item3;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TupExpr))]
        [DebuggerNonUserCode]
        internal TupIte(BoolExpr item1, TupExpr item2, TupExpr item3) : base(2)
        {
          this.item1 = item1;
          this.item2 = item2;
          this.item3 = item3;
        }
        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        [DebuggerNonUserCode]
        public BoolExpr Item1 => item1;
        [CompilationMapping(SourceConstructFlags.Field, 2, 1)]
        [DebuggerNonUserCode]
        public TupExpr Item2 => item2;
        [CompilationMapping(SourceConstructFlags.Field, 2, 2)]
        [DebuggerNonUserCode]
        public TupExpr Item3 => item3;
      }
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class TupCase : TupExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpList<Tuple<BoolExpr, TupExpr>> item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly TupExpr item2;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TupExpr))]
        [DebuggerNonUserCode]
        internal TupCase(FSharpList<Tuple<BoolExpr, TupExpr>> item1, TupExpr item2) : base(3)
        {
          this.item1 = item1;
          this.item2 = item2;
        }
        [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
        [DebuggerNonUserCode]
        public FSharpList<Tuple<BoolExpr, TupExpr>> Item1 => item1;
        [CompilationMapping(SourceConstructFlags.Field, 3, 1)]
        [DebuggerNonUserCode]
        public TupExpr Item2 => item2;
      }
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class TupArrAcc : TupExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ArrExpr item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly NatExpr item2;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TupExpr))]
        [DebuggerNonUserCode]
        internal TupArrAcc(ArrExpr item1, NatExpr item2) : base(4)
        {
          this.item1 = item1;
          this.item2 = item2;
        }
        [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
        [DebuggerNonUserCode]
        public ArrExpr Item1 => item1;
        [CompilationMapping(SourceConstructFlags.Field, 4, 1)]
        [DebuggerNonUserCode]
        public NatExpr Item2 => item2;
      }
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class TupTupAcc : TupExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly TupExpr item1;
        /// <summary>
        /// Compared numerically by sign, tested with ==, and added straight into the hash.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int item2;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TupExpr))]
        [DebuggerNonUserCode]
        internal TupTupAcc(TupExpr item1, int item2) : base(5)
        {
          this.item1 = item1;
          this.item2 = item2;
        }
        [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
        [DebuggerNonUserCode]
        public TupExpr Item1 => item1;
        [CompilationMapping(SourceConstructFlags.Field, 5, 1)]
        [DebuggerNonUserCode]
        public int Item2 => item2;
      }
    }
  }
}
