/*
 * Defines BoolExpr, a tagged union of 28 cases numbered 0 to 27 in Tags. Each case is a nested
 * subclass that passes its fixed tag to the internal constructor and keeps its operands in
 * readonly fields exposed through Item properties. The static New* methods build cases, and the
 * Is* properties test the stored tag. CompareTo, GetHashCode and Equals each switch on the tag,
 * cast to the matching case class and visit that case's fields, recursing into nested expressions
 * with the same comparer, so all three look at the same fields. Two values can only compare equal,
 * or be ordered by their contents, when they are the same case.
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
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public abstract partial class BoolExpr : IEquatable<BoolExpr>, IStructuralEquatable, IComparable<BoolExpr>, IComparable, IStructuralComparable
    {
      /// <summary>
      /// Tells the trimmer to keep BoolExpr's public and non-public fields, nested types and
      /// properties. Without it, trimming could drop case classes or fields that are reached only
      /// by reflection.
      /// </summary>
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BoolExpr))]
      [DebuggerNonUserCode]
      internal BoolExpr(int _tag)
      {
        // This stored tag is what every switch in CompareTo, GetHashCode and Equals dispatches on.
        this._tag = _tag;
      }
      /// <summary>
      /// Public tag numbers 0 to 27. Each constant equals the base(...) argument of its case class
      /// and the first CompilationMapping argument on that case's factory, so the three must change
      /// together.
      /// </summary>
      public static class Tags
      {
        public const int BoolVar = 0;
        public const int BoolConst = 1;
        public const int BoolNeg = 2;
        public const int BoolConj = 3;
        public const int BoolDisj = 4;
        public const int BoolImpl = 5;
        public const int BoolEqu = 6;
        public const int BtvEqu = 7;
        public const int TupEqu = 8;
        public const int NatEqu = 9;
        public const int NatLes = 10;
        public const int NatLeq = 11;
        public const int IntEqu = 12;
        public const int IntLes = 13;
        public const int IntLeq = 14;
        public const int RealEqu = 15;
        public const int RealLes = 16;
        public const int RealLeq = 17;
        public const int BoolBitOfBtv = 18;
        public const int BoolExists = 19;
        public const int BoolForall = 20;
        public const int BoolPresent = 21;
        public const int BoolIte = 22;
        public const int BoolCase = 23;
        public const int BoolNext = 24;
        public const int BoolCont = 25;
        public const int BoolArrAcc = 26;
        public const int BoolTupAcc = 27;
      }
      /// <summary>
      /// Factory for tag 0. The same number appears in the UnionCase mapping, in the Tags constant
      /// and in the BoolVar constructor's base call.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
      [DebuggerNonUserCode]
      public static BoolExpr NewBoolVar(Names.QName item) => new BoolExpr.BoolVar(item);
      /// <summary>
      /// True only when the stored tag is 0. Each Is* property below follows the same pattern with
      /// its own case number.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsBoolVar => Tag == 0;
      [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
      [DebuggerNonUserCode]
      public static BoolExpr NewBoolConst(bool item) => new BoolExpr.BoolConst(item);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsBoolConst => Tag == 1;
      [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
      [DebuggerNonUserCode]
      public static BoolExpr NewBoolNeg(BoolExpr item) => new BoolExpr.BoolNeg(item);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsBoolNeg => Tag == 2;
      [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
      [DebuggerNonUserCode]
      public static BoolExpr NewBoolConj(BoolExpr item1, BoolExpr item2) => new BoolExpr.BoolConj(item1, item2);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsBoolConj => Tag == 3;
      [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
      [DebuggerNonUserCode]
      public static BoolExpr NewBoolDisj(BoolExpr item1, BoolExpr item2) => new BoolExpr.BoolDisj(item1, item2);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsBoolDisj => Tag == 4;
      [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
      [DebuggerNonUserCode]
      public static BoolExpr NewBoolImpl(BoolExpr item1, BoolExpr item2) => new BoolExpr.BoolImpl(item1, item2);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsBoolImpl => Tag == 5;
      [CompilationMapping(SourceConstructFlags.UnionCase, 6)]
      [DebuggerNonUserCode]
      public static BoolExpr NewBoolEqu(BoolExpr item1, BoolExpr item2) => new BoolExpr.BoolEqu(item1, item2);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsBoolEqu => Tag == 6;
      [CompilationMapping(SourceConstructFlags.UnionCase, 7)]
      [DebuggerNonUserCode]
      public static BoolExpr NewBtvEqu(BtvExpr item1, BtvExpr item2) => new BoolExpr.BtvEqu(item1, item2);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsBtvEqu => Tag == 7;
      [CompilationMapping(SourceConstructFlags.UnionCase, 8)]
      [DebuggerNonUserCode]
      public static BoolExpr NewTupEqu(TupExpr item1, TupExpr item2) => new BoolExpr.TupEqu(item1, item2);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsTupEqu => Tag == 8;
      [CompilationMapping(SourceConstructFlags.UnionCase, 9)]
      [DebuggerNonUserCode]
      public static BoolExpr NewNatEqu(NatExpr item1, NatExpr item2) => new BoolExpr.NatEqu(item1, item2);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsNatEqu => Tag == 9;
      [CompilationMapping(SourceConstructFlags.UnionCase, 10)]
      [DebuggerNonUserCode]
      public static BoolExpr NewNatLes(NatExpr item1, NatExpr item2) => new BoolExpr.NatLes(item1, item2);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsNatLes => Tag == 10;
      [CompilationMapping(SourceConstructFlags.UnionCase, 11)]
      [DebuggerNonUserCode]
      public static BoolExpr NewNatLeq(NatExpr item1, NatExpr item2) => new BoolExpr.NatLeq(item1, item2);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsNatLeq => Tag == 11;
      [CompilationMapping(SourceConstructFlags.UnionCase, 12)]
      [DebuggerNonUserCode]
      public static BoolExpr NewIntEqu(IntExpr item1, IntExpr item2) => new BoolExpr.IntEqu(item1, item2);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsIntEqu => Tag == 12;
      [CompilationMapping(SourceConstructFlags.UnionCase, 13)]
      [DebuggerNonUserCode]
      public static BoolExpr NewIntLes(IntExpr item1, IntExpr item2) => new BoolExpr.IntLes(item1, item2);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsIntLes => Tag == 13;
      [CompilationMapping(SourceConstructFlags.UnionCase, 14)]
      [DebuggerNonUserCode]
      public static BoolExpr NewIntLeq(IntExpr item1, IntExpr item2) => new BoolExpr.IntLeq(item1, item2);
      /// <summary>
      /// Orders two BoolExpr values. Null sorts first, different cases order by tag, and the same
      /// case orders lexicographically by its fields, with each nested expression compared by its
      /// own CompareTo using the same comparer.
      /// </summary>
      public int CompareTo(object obj, IComparer comp)
      {
        // A null obj becomes a null that and takes the null branch. A non-null object that is not
        // a BoolExpr throws InvalidCastException here.
        BoolExpr that = (BoolExpr)obj;
        if (this != null)
        {
          if (that != null)
          {
            int tag = _tag;
            int tag2 = that._tag;
            // Only equal tags reach the switch, so each branch's casts to one case class succeed.
            if (tag == tag2)
            {
              int num;
              switch (Tag)
              {
                case 0:
                  {
                    BoolExpr.BoolVar a = (BoolExpr.BoolVar)this;
                    BoolExpr.BoolVar b = (BoolExpr.BoolVar)that;
                    // A single QName field: its comparison is the whole result.
                    return a.item.CompareTo(b.item, comp);
                  }
                case 1:
                  {
                    BoolExpr.BoolConst a = (BoolExpr.BoolConst)this;
                    BoolExpr.BoolConst b = (BoolExpr.BoolConst)that;
                    // Maps each bool to 0 or 1 and yields -1, 0 or 1. For false against true: (0 >
                    // 1 ? 1 : 0) - (0 < 1 ? 1 : 0) = 0 - 1 = -1, so false sorts first.
                    return ((a.item ? 1 : 0) > (b.item ? 1 : 0) ? 1 : 0) - ((a.item ? 1 : 0) < (b.item ? 1 : 0) ? 1 : 0);
                  }
                case 2:
                  {
                    BoolExpr.BoolNeg a = (BoolExpr.BoolNeg)this;
                    BoolExpr.BoolNeg b = (BoolExpr.BoolNeg)that;
                    // Negations order exactly as their operands do.
                    return a.item.CompareTo(b.item, comp);
                  }
                case 3:
                  {
                    BoolExpr.BoolConj a = (BoolExpr.BoolConj)this;
                    BoolExpr.BoolConj b = (BoolExpr.BoolConj)that;
                    // item2 is consulted only when item1 ties. For example, a conjunction whose
                    // left side sorts lower comes first, whatever its right side is.
                    num = a.item1.CompareTo(b.item1, comp);
                    if (num != 0) return num;
                    return a.item2.CompareTo(b.item2, comp);
                  }
                case 4:
                  {
                    BoolExpr.BoolDisj a = (BoolExpr.BoolDisj)this;
                    BoolExpr.BoolDisj b = (BoolExpr.BoolDisj)that;
                    num = a.item1.CompareTo(b.item1, comp);
                    if (num != 0) return num;
                    return a.item2.CompareTo(b.item2, comp);
                  }
                case 5:
                  {
                    BoolExpr.BoolImpl a = (BoolExpr.BoolImpl)this;
                    BoolExpr.BoolImpl b = (BoolExpr.BoolImpl)that;
                    num = a.item1.CompareTo(b.item1, comp);
                    if (num != 0) return num;
                    return a.item2.CompareTo(b.item2, comp);
                  }
                case 6:
                  {
                    BoolExpr.BoolEqu a = (BoolExpr.BoolEqu)this;
                    BoolExpr.BoolEqu b = (BoolExpr.BoolEqu)that;
                    num = a.item1.CompareTo(b.item1, comp);
                    if (num != 0) return num;
                    return a.item2.CompareTo(b.item2, comp);
                  }
                case 7:
                  {
                    BoolExpr.BtvEqu a = (BoolExpr.BtvEqu)this;
                    BoolExpr.BtvEqu b = (BoolExpr.BtvEqu)that;
                    // Same two-field pattern as the connectives, using BtvExpr's comparison on
                    // each side.
                    num = a.item1.CompareTo(b.item1, comp);
                    if (num != 0) return num;
                    return a.item2.CompareTo(b.item2, comp);
                  }
                case 8:
                  {
                    BoolExpr.TupEqu a = (BoolExpr.TupEqu)this;
                    BoolExpr.TupEqu b = (BoolExpr.TupEqu)that;
                    num = a.item1.CompareTo(b.item1, comp);
                    if (num != 0) return num;
                    return a.item2.CompareTo(b.item2, comp);
                  }
                case 9:
                  {
                    BoolExpr.NatEqu a = (BoolExpr.NatEqu)this;
                    BoolExpr.NatEqu b = (BoolExpr.NatEqu)that;
                    num = a.item1.CompareTo(b.item1, comp);
                    if (num != 0) return num;
                    return a.item2.CompareTo(b.item2, comp);
                  }
                case 10:
                  {
                    BoolExpr.NatLes a = (BoolExpr.NatLes)this;
                    BoolExpr.NatLes b = (BoolExpr.NatLes)that;
                    num = a.item1.CompareTo(b.item1, comp);
                    if (num != 0) return num;
                    return a.item2.CompareTo(b.item2, comp);
                  }
                case 11:
                  {
                    BoolExpr.NatLeq a = (BoolExpr.NatLeq)this;
                    BoolExpr.NatLeq b = (BoolExpr.NatLeq)that;
                    num = a.item1.CompareTo(b.item1, comp);
                    if (num != 0) return num;
                    return a.item2.CompareTo(b.item2, comp);
                  }
                case 12:
                  {
                    BoolExpr.IntEqu a = (BoolExpr.IntEqu)this;
                    BoolExpr.IntEqu b = (BoolExpr.IntEqu)that;
                    num = a.item1.CompareTo(b.item1, comp);
                    if (num != 0) return num;
                    return a.item2.CompareTo(b.item2, comp);
                  }
                case 13:
                  {
                    BoolExpr.IntLes a = (BoolExpr.IntLes)this;
                    BoolExpr.IntLes b = (BoolExpr.IntLes)that;
                    num = a.item1.CompareTo(b.item1, comp);
                    if (num != 0) return num;
                    return a.item2.CompareTo(b.item2, comp);
                  }
                case 14:
                  {
                    BoolExpr.IntLeq a = (BoolExpr.IntLeq)this;
                    BoolExpr.IntLeq b = (BoolExpr.IntLeq)that;
                    num = a.item1.CompareTo(b.item1, comp);
                    if (num != 0) return num;
                    return a.item2.CompareTo(b.item2, comp);
                  }
                case 15:
                  {
                    BoolExpr.RealEqu a = (BoolExpr.RealEqu)this;
                    BoolExpr.RealEqu b = (BoolExpr.RealEqu)that;
                    num = a.item1.CompareTo(b.item1, comp);
                    if (num != 0) return num;
                    return a.item2.CompareTo(b.item2, comp);
                  }
                case 16:
                  {
                    BoolExpr.RealLes a = (BoolExpr.RealLes)this;
                    BoolExpr.RealLes b = (BoolExpr.RealLes)that;
                    num = a.item1.CompareTo(b.item1, comp);
                    if (num != 0) return num;
                    return a.item2.CompareTo(b.item2, comp);
                  }
                case 17:
                  {
                    BoolExpr.RealLeq a = (BoolExpr.RealLeq)this;
                    BoolExpr.RealLeq b = (BoolExpr.RealLeq)that;
                    num = a.item1.CompareTo(b.item1, comp);
                    if (num != 0) return num;
                    return a.item2.CompareTo(b.item2, comp);
                  }
                case 18:
                  {
                    BoolExpr.BoolBitOfBtv a = (BoolExpr.BoolBitOfBtv)this;
                    BoolExpr.BoolBitOfBtv b = (BoolExpr.BoolBitOfBtv)that;
                    num = a.item1.CompareTo(b.item1, comp);
                    if (num != 0) return num;
                    // The int item2 is turned into -1, 0 or 1 without subtracting the two values.
                    // For 5 against 2 this gives 1 - 0 = 1.
                    return ((a.item2 > b.item2) ? 1 : 0) - ((a.item2 < b.item2) ? 1 : 0);
                  }
                case 19:
                  {
                    BoolExpr.BoolExists a = (BoolExpr.BoolExists)this;
                    BoolExpr.BoolExists b = (BoolExpr.BoolExists)that;
                    // Three fields, compared in order item1, item2, item3. Each one is reached
                    // only when all earlier ones are equal.
                    num = a.item1.CompareTo(b.item1, comp);
                    if (num != 0) return num;
                    num = a.item2.CompareTo(b.item2, comp);
                    if (num != 0) return num;
                    return a.item3.CompareTo(b.item3, comp);
                  }
                case 20:
                  {
                    BoolExpr.BoolForall a = (BoolExpr.BoolForall)this;
                    BoolExpr.BoolForall b = (BoolExpr.BoolForall)that;
                    num = a.item1.CompareTo(b.item1, comp);
                    if (num != 0) return num;
                    num = a.item2.CompareTo(b.item2, comp);
                    if (num != 0) return num;
                    return a.item3.CompareTo(b.item3, comp);
                  }
                case 21:
                  {
                    BoolExpr.BoolPresent a = (BoolExpr.BoolPresent)this;
                    BoolExpr.BoolPresent b = (BoolExpr.BoolPresent)that;
                    // Single-field case; the operand's own ordering decides.
                    return a.item.CompareTo(b.item, comp);
                  }
                case 22:
                  {
                    BoolExpr.BoolIte a = (BoolExpr.BoolIte)this;
                    BoolExpr.BoolIte b = (BoolExpr.BoolIte)that;
                    num = a.item1.CompareTo(b.item1, comp);
                    if (num != 0) return num;
                    num = a.item2.CompareTo(b.item2, comp);
                    if (num != 0) return num;
                    return a.item3.CompareTo(b.item3, comp);
                  }
                case 23:
                  {
                    BoolExpr.BoolCase a = (BoolExpr.BoolCase)this;
                    BoolExpr.BoolCase b = (BoolExpr.BoolCase)that;
                    // The list of pairs is compared structurally through FSharp.Core with the same
                    // comparer, element by element, and item2 breaks a tie.
                    num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpList<Tuple<BoolExpr, BoolExpr>>>(comp, a.item1, b.item1);
                    if (num != 0) return num;
                    return a.item2.CompareTo(b.item2, comp);
                  }
                case 24:
                  {
                    BoolExpr.BoolNext a = (BoolExpr.BoolNext)this;
                    BoolExpr.BoolNext b = (BoolExpr.BoolNext)that;
                    return a.item.CompareTo(b.item, comp);
                  }
                case 25:
                  {
                    BoolExpr.BoolCont a = (BoolExpr.BoolCont)this;
                    BoolExpr.BoolCont b = (BoolExpr.BoolCont)that;
                    return a.item.CompareTo(b.item, comp);
                  }
                case 26:
                  {
                    BoolExpr.BoolArrAcc a = (BoolExpr.BoolArrAcc)this;
                    BoolExpr.BoolArrAcc b = (BoolExpr.BoolArrAcc)that;
                    num = a.item1.CompareTo(b.item1, comp);
                    if (num != 0) return num;
                    return a.item2.CompareTo(b.item2, comp);
                  }
                case 27:
                  {
                    BoolExpr.BoolTupAcc a = (BoolExpr.BoolTupAcc)this;
                    BoolExpr.BoolTupAcc b = (BoolExpr.BoolTupAcc)that;
                    num = a.item1.CompareTo(b.item1, comp);
                    if (num != 0) return num;
                    // The second field is an int compared by value, in the same way as in
                    // BoolBitOfBtv.
                    return ((a.item2 > b.item2) ? 1 : 0) - ((a.item2 < b.item2) ? 1 : 0);
                  }
              }
              // Reached only by a tag that has no branch above; such values compare as equal.
              return 0;
            }
            // Different cases order by tag number. BoolConst against BoolNeg gives 1 - 2 = -1, and
            // BoolVar against BoolTupAcc gives 0 - 27 = -27. Tags stay within 0 to 27, so the
            // subtraction cannot overflow.
            return tag - tag2;
          }
          // A null other value sorts before this one.
          return 1;
        }
        return (that != null) ? -1 : 0;
      }
      /// <summary>
      /// Hashes a value from its tag and fields. Each case starts num at its tag number, then folds
      /// in each field from last to first with num = C + (fieldHash + (num &lt;&lt; 6) + (num
      /// &gt;&gt; 2)), where C is the constant -1640531527. Nested expressions hash with the same
      /// comparer, and int or bool fields are added directly.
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
                BoolExpr.BoolVar a = (BoolExpr.BoolVar)this;
                num = 0;
                // BoolVar seeds with 0. Because (0 << 6) + (0 >> 2) is 0, the result is just C
                // plus the QName's hash.
                num = -1640531527 + (a.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 1:
              {
                BoolExpr.BoolConst a = (BoolExpr.BoolConst)this;
                num = 1;
                // For BoolConst(true): num starts at 1, (1 << 6) + (1 >> 2) = 64, adding the field
                // gives 65, and C + 65 = -1640531462. BoolConst(false) gives -1640531463.
                num = -1640531527 + ((a.item ? 1 : 0) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 2:
              {
                BoolExpr.BoolNeg a = (BoolExpr.BoolNeg)this;
                num = 2;
                num = -1640531527 + (a.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 3:
              {
                BoolExpr.BoolConj a = (BoolExpr.BoolConj)this;
                num = 3;
                // item2 is folded in before item1, so BoolConj(a, b) and BoolConj(b, a) usually
                // hash differently. This matches Equals treating them as different values.
                num = -1640531527 + (a.item2.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (a.item1.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 4:
              {
                BoolExpr.BoolDisj a = (BoolExpr.BoolDisj)this;
                num = 4;
                num = -1640531527 + (a.item2.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (a.item1.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 5:
              {
                BoolExpr.BoolImpl a = (BoolExpr.BoolImpl)this;
                num = 5;
                num = -1640531527 + (a.item2.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (a.item1.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 6:
              {
                BoolExpr.BoolEqu a = (BoolExpr.BoolEqu)this;
                num = 6;
                num = -1640531527 + (a.item2.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (a.item1.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 7:
              {
                BoolExpr.BtvEqu a = (BoolExpr.BtvEqu)this;
                num = 7;
                num = -1640531527 + (a.item2.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (a.item1.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 8:
              {
                BoolExpr.TupEqu a = (BoolExpr.TupEqu)this;
                num = 8;
                num = -1640531527 + (a.item2.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (a.item1.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 9:
              {
                BoolExpr.NatEqu a = (BoolExpr.NatEqu)this;
                num = 9;
                num = -1640531527 + (a.item2.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (a.item1.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 10:
              {
                BoolExpr.NatLes a = (BoolExpr.NatLes)this;
                num = 10;
                num = -1640531527 + (a.item2.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (a.item1.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 11:
              {
                BoolExpr.NatLeq a = (BoolExpr.NatLeq)this;
                num = 11;
                num = -1640531527 + (a.item2.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (a.item1.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 12:
              {
                BoolExpr.IntEqu a = (BoolExpr.IntEqu)this;
                num = 12;
                num = -1640531527 + (a.item2.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (a.item1.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 13:
              {
                BoolExpr.IntLes a = (BoolExpr.IntLes)this;
                num = 13;
                num = -1640531527 + (a.item2.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (a.item1.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 14:
              {
                BoolExpr.IntLeq a = (BoolExpr.IntLeq)this;
                num = 14;
                num = -1640531527 + (a.item2.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (a.item1.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 15:
              {
                BoolExpr.RealEqu a = (BoolExpr.RealEqu)this;
                num = 15;
                num = -1640531527 + (a.item2.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (a.item1.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 16:
              {
                BoolExpr.RealLes a = (BoolExpr.RealLes)this;
                num = 16;
                num = -1640531527 + (a.item2.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (a.item1.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 17:
              {
                BoolExpr.RealLeq a = (BoolExpr.RealLeq)this;
                num = 17;
                num = -1640531527 + (a.item2.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (a.item1.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 18:
              {
                BoolExpr.BoolBitOfBtv a = (BoolExpr.BoolBitOfBtv)this;
                num = 18;
                // The int item2 goes in as its own value, not through a hash call.
                num = -1640531527 + (a.item2 + ((num << 6) + (num >> 2)));
                num = -1640531527 + (a.item1.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 19:
              {
                BoolExpr.BoolExists a = (BoolExpr.BoolExists)this;
                num = 19;
                // Three-field cases fold item3, then item2, then item1, each step shifting the
                // running value before adding the next field.
                num = -1640531527 + (a.item3.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (a.item2.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (a.item1.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 20:
              {
                BoolExpr.BoolForall a = (BoolExpr.BoolForall)this;
                num = 20;
                num = -1640531527 + (a.item3.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (a.item2.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (a.item1.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 21:
              {
                BoolExpr.BoolPresent a = (BoolExpr.BoolPresent)this;
                num = 21;
                num = -1640531527 + (a.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 22:
              {
                BoolExpr.BoolIte a = (BoolExpr.BoolIte)this;
                num = 22;
                num = -1640531527 + (a.item3.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (a.item2.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (a.item1.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 23:
              {
                BoolExpr.BoolCase a = (BoolExpr.BoolCase)this;
                num = 23;
                num = -1640531527 + (a.item2.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                // The list of pairs is hashed structurally through FSharp.Core with the same
                // comparer, after item2 has been folded in.
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpList<Tuple<BoolExpr, BoolExpr>>>(comp, a.item1) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 24:
              {
                BoolExpr.BoolNext a = (BoolExpr.BoolNext)this;
                num = 24;
                num = -1640531527 + (a.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 25:
              {
                BoolExpr.BoolCont a = (BoolExpr.BoolCont)this;
                num = 25;
                num = -1640531527 + (a.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 26:
              {
                BoolExpr.BoolArrAcc a = (BoolExpr.BoolArrAcc)this;
                num = 26;
                num = -1640531527 + (a.item2.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (a.item1.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 27:
              {
                BoolExpr.BoolTupAcc a = (BoolExpr.BoolTupAcc)this;
                num = 27;
                num = -1640531527 + (a.item2 + ((num << 6) + (num >> 2)));
                num = -1640531527 + (a.item1.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
          }
        }
        // Reached only by a tag that has no branch above; such values all hash to 0.
        return 0;
      }
      /// <summary>
      /// Sealed so no case class can override it. It hashes the same fields that Equals compares,
      /// using FSharp.Core's GenericEqualityComparer.
      /// </summary>
      public sealed override int GetHashCode()
      {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }
      /// <summary>
      /// Structural equality under a given comparer. Differing tags give false before any field is
      /// touched, and &amp;&amp; stops at the first field that differs.
      /// </summary>
      public bool Equals(BoolExpr obj, IEqualityComparer comp)
      {
        if (this != null)
        {
          if (obj != null)
          {
            // The tag check guards the casts in each branch. Values of different cases are never
            // equal, even when their fields match.
            if (_tag == obj._tag)
            {
              switch (Tag)
              {
                case 0:
                  {
                    BoolExpr.BoolVar a = (BoolExpr.BoolVar)this;
                    BoolExpr.BoolVar b = (BoolExpr.BoolVar)obj;
                    return a.item.Equals(b.item, comp);
                  }
                case 1:
                  {
                    BoolExpr.BoolConst a = (BoolExpr.BoolConst)this;
                    BoolExpr.BoolConst b = (BoolExpr.BoolConst)obj;
                    // Plain bool comparison; the comparer is not used for it.
                    return a.item == b.item;
                  }
                case 2:
                  {
                    BoolExpr.BoolNeg a = (BoolExpr.BoolNeg)this;
                    BoolExpr.BoolNeg b = (BoolExpr.BoolNeg)obj;
                    return a.item.Equals(b.item, comp);
                  }
                case 3:
                  {
                    BoolExpr.BoolConj a = (BoolExpr.BoolConj)this;
                    BoolExpr.BoolConj b = (BoolExpr.BoolConj)obj;
                    return a.item1.Equals(b.item1, comp) && a.item2.Equals(b.item2, comp);
                  }
                case 4:
                  {
                    BoolExpr.BoolDisj a = (BoolExpr.BoolDisj)this;
                    BoolExpr.BoolDisj b = (BoolExpr.BoolDisj)obj;
                    return a.item1.Equals(b.item1, comp) && a.item2.Equals(b.item2, comp);
                  }
                case 5:
                  {
                    BoolExpr.BoolImpl a = (BoolExpr.BoolImpl)this;
                    BoolExpr.BoolImpl b = (BoolExpr.BoolImpl)obj;
                    return a.item1.Equals(b.item1, comp) && a.item2.Equals(b.item2, comp);
                  }
                case 6:
                  {
                    BoolExpr.BoolEqu a = (BoolExpr.BoolEqu)this;
                    BoolExpr.BoolEqu b = (BoolExpr.BoolEqu)obj;
                    return a.item1.Equals(b.item1, comp) && a.item2.Equals(b.item2, comp);
                  }
                case 7:
                  {
                    BoolExpr.BtvEqu a = (BoolExpr.BtvEqu)this;
                    BoolExpr.BtvEqu b = (BoolExpr.BtvEqu)obj;
                    return a.item1.Equals(b.item1, comp) && a.item2.Equals(b.item2, comp);
                  }
                case 8:
                  {
                    BoolExpr.TupEqu a = (BoolExpr.TupEqu)this;
                    BoolExpr.TupEqu b = (BoolExpr.TupEqu)obj;
                    return a.item1.Equals(b.item1, comp) && a.item2.Equals(b.item2, comp);
                  }
                case 9:
                  {
                    BoolExpr.NatEqu a = (BoolExpr.NatEqu)this;
                    BoolExpr.NatEqu b = (BoolExpr.NatEqu)obj;
                    return a.item1.Equals(b.item1, comp) && a.item2.Equals(b.item2, comp);
                  }
                case 10:
                  {
                    BoolExpr.NatLes a = (BoolExpr.NatLes)this;
                    BoolExpr.NatLes b = (BoolExpr.NatLes)obj;
                    return a.item1.Equals(b.item1, comp) && a.item2.Equals(b.item2, comp);
                  }
                case 11:
                  {
                    BoolExpr.NatLeq a = (BoolExpr.NatLeq)this;
                    BoolExpr.NatLeq b = (BoolExpr.NatLeq)obj;
                    return a.item1.Equals(b.item1, comp) && a.item2.Equals(b.item2, comp);
                  }
                case 12:
                  {
                    BoolExpr.IntEqu a = (BoolExpr.IntEqu)this;
                    BoolExpr.IntEqu b = (BoolExpr.IntEqu)obj;
                    return a.item1.Equals(b.item1, comp) && a.item2.Equals(b.item2, comp);
                  }
                case 13:
                  {
                    BoolExpr.IntLes a = (BoolExpr.IntLes)this;
                    BoolExpr.IntLes b = (BoolExpr.IntLes)obj;
                    return a.item1.Equals(b.item1, comp) && a.item2.Equals(b.item2, comp);
                  }
                case 14:
                  {
                    BoolExpr.IntLeq a = (BoolExpr.IntLeq)this;
                    BoolExpr.IntLeq b = (BoolExpr.IntLeq)obj;
                    return a.item1.Equals(b.item1, comp) && a.item2.Equals(b.item2, comp);
                  }
                case 15:
                  {
                    BoolExpr.RealEqu a = (BoolExpr.RealEqu)this;
                    BoolExpr.RealEqu b = (BoolExpr.RealEqu)obj;
                    return a.item1.Equals(b.item1, comp) && a.item2.Equals(b.item2, comp);
                  }
                case 16:
                  {
                    BoolExpr.RealLes a = (BoolExpr.RealLes)this;
                    BoolExpr.RealLes b = (BoolExpr.RealLes)obj;
                    return a.item1.Equals(b.item1, comp) && a.item2.Equals(b.item2, comp);
                  }
                case 17:
                  {
                    BoolExpr.RealLeq a = (BoolExpr.RealLeq)this;
                    BoolExpr.RealLeq b = (BoolExpr.RealLeq)obj;
                    return a.item1.Equals(b.item1, comp) && a.item2.Equals(b.item2, comp);
                  }
                case 18:
                  {
                    BoolExpr.BoolBitOfBtv a = (BoolExpr.BoolBitOfBtv)this;
                    BoolExpr.BoolBitOfBtv b = (BoolExpr.BoolBitOfBtv)obj;
                    // The bit index item2 is an int and must match exactly, alongside an equal
                    // item1.
                    return a.item1.Equals(b.item1, comp) && a.item2 == b.item2;
                  }
                case 19:
                  {
                    BoolExpr.BoolExists a = (BoolExpr.BoolExists)this;
                    BoolExpr.BoolExists b = (BoolExpr.BoolExists)obj;
                    return a.item1.Equals(b.item1, comp) && a.item2.Equals(b.item2, comp) && a.item3.Equals(b.item3, comp);
                  }
                case 20:
                  {
                    BoolExpr.BoolForall a = (BoolExpr.BoolForall)this;
                    BoolExpr.BoolForall b = (BoolExpr.BoolForall)obj;
                    return a.item1.Equals(b.item1, comp) && a.item2.Equals(b.item2, comp) && a.item3.Equals(b.item3, comp);
                  }
                case 21:
                  {
                    BoolExpr.BoolPresent a = (BoolExpr.BoolPresent)this;
                    BoolExpr.BoolPresent b = (BoolExpr.BoolPresent)obj;
                    return a.item.Equals(b.item, comp);
                  }
                case 22:
                  {
                    BoolExpr.BoolIte a = (BoolExpr.BoolIte)this;
                    BoolExpr.BoolIte b = (BoolExpr.BoolIte)obj;
                    return a.item1.Equals(b.item1, comp) && a.item2.Equals(b.item2, comp) && a.item3.Equals(b.item3, comp);
                  }
                case 23:
                  {
                    BoolExpr.BoolCase a = (BoolExpr.BoolCase)this;
                    BoolExpr.BoolCase b = (BoolExpr.BoolCase)obj;
                    // The case lists must match element by element under the same comparer, and
                    // item2 must also be equal.
                    return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpList<Tuple<BoolExpr, BoolExpr>>>(comp, a.item1, b.item1) && a.item2.Equals(b.item2, comp);
                  }
                case 24:
                  {
                    BoolExpr.BoolNext a = (BoolExpr.BoolNext)this;
                    BoolExpr.BoolNext b = (BoolExpr.BoolNext)obj;
                    return a.item.Equals(b.item, comp);
                  }
                case 25:
                  {
                    BoolExpr.BoolCont a = (BoolExpr.BoolCont)this;
                    BoolExpr.BoolCont b = (BoolExpr.BoolCont)obj;
                    return a.item.Equals(b.item, comp);
                  }
                case 26:
                  {
                    BoolExpr.BoolArrAcc a = (BoolExpr.BoolArrAcc)this;
                    BoolExpr.BoolArrAcc b = (BoolExpr.BoolArrAcc)obj;
                    return a.item1.Equals(b.item1, comp) && a.item2.Equals(b.item2, comp);
                  }
                case 27:
                  {
                    BoolExpr.BoolTupAcc a = (BoolExpr.BoolTupAcc)this;
                    BoolExpr.BoolTupAcc b = (BoolExpr.BoolTupAcc)obj;
                    return a.item1.Equals(b.item1, comp) && a.item2 == b.item2;
                  }
              }
              // Reached only by a tag that has no branch above; such values count as equal.
              return true;
            }
            return false;
          }
          return false;
        }
        return obj == null;
      }
      /// <summary>
      /// Entry point for IStructuralEquatable. A null obj or an object of another type fails the
      /// as-cast and gives false.
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp)
      {
        BoolExpr that = obj as BoolExpr;
        if (that != null)
        {
          return Equals(that, comp);
        }
        return false;
      }
      /// <summary>
      /// Passes FSharp.Core's GenericEqualityERComparer to the comparer-taking overload, so nested
      /// lists and tuples are compared with it too.
      /// </summary>
      public bool Equals(BoolExpr obj)
      {
        return Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
      }
      /// <summary>
      /// Sealed override. Non-BoolExpr objects and null give false; everything else goes through
      /// the typed Equals and its default comparer.
      /// </summary>
      public sealed override bool Equals(object obj)
      {
        BoolExpr that = obj as BoolExpr;
        if (that != null)
        {
          return Equals(that);
        }
        return false;
      }
      /// <summary>
      /// Case class for tag 0. The debugger shows the result of __DebugDisplay() without quotes,
      /// and shows members through BoolVarView.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      [DebuggerTypeProxy(typeof(BoolVarView))]
      public class BoolVar : BoolExpr
      {
        /// <summary>
        /// Set once in the constructor and read through Item. It is hidden from the debugger's
        /// field list.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Names.QName item;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BoolExpr))]
        [DebuggerNonUserCode]
        internal BoolVar(Names.QName item) : base(0)
        {
          this.item = item;
        }
        /// <summary>
        /// The mapping's arguments, case 0 and field 0, let FSharp.Core reflection tie this
        /// property to the union case's first field.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        [DebuggerNonUserCode]
        public Names.QName Item => item;
      }
      /// <summary>
      /// Case class for tag 1, holding a single bool.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      [DebuggerTypeProxy(typeof(BoolConstView))]
      public class BoolConst : BoolExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly bool item;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BoolExpr))]
        [DebuggerNonUserCode]
        internal BoolConst(bool item) : base(1)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        [DebuggerNonUserCode]
        public bool Item => item;
      }
      /// <summary>
      /// Case class for tag 2, holding one nested BoolExpr in item.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      [DebuggerTypeProxy(typeof(BoolNegView))]
      public class BoolNeg : BoolExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly BoolExpr item;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BoolExpr))]
        [DebuggerNonUserCode]
        internal BoolNeg(BoolExpr item) : base(2)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        [DebuggerNonUserCode]
        public BoolExpr Item => item;
      }
      /// <summary>
      /// Case class for tag 3 with two BoolExpr operands. The order of item1 and item2 matters for
      /// equality, ordering and hashing.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      [DebuggerTypeProxy(typeof(BoolConjView))]
      public class BoolConj : BoolExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly BoolExpr item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly BoolExpr item2;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BoolExpr))]
        [DebuggerNonUserCode]
        internal BoolConj(BoolExpr item1, BoolExpr item2) : base(3)
        {
          this.item1 = item1;
          this.item2 = item2;
        }
        /// <summary>
        /// Mapping (3, 0) marks the first field of case 3, and (3, 1) below marks the second.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
        [DebuggerNonUserCode]
        public BoolExpr Item1 => item1;
        [CompilationMapping(SourceConstructFlags.Field, 3, 1)]
        [DebuggerNonUserCode]
        public BoolExpr Item2 => item2;
      }
      /// <summary>
      /// Case class for tag 4, with the same two-operand layout as BoolConj.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      [DebuggerTypeProxy(typeof(BoolDisjView))]
      public class BoolDisj : BoolExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly BoolExpr item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly BoolExpr item2;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BoolExpr))]
        [DebuggerNonUserCode]
        internal BoolDisj(BoolExpr item1, BoolExpr item2) : base(4)
        {
          this.item1 = item1;
          this.item2 = item2;
        }
        [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
        [DebuggerNonUserCode]
        public BoolExpr Item1 => item1;
        [CompilationMapping(SourceConstructFlags.Field, 4, 1)]
        [DebuggerNonUserCode]
        public BoolExpr Item2 => item2;
      }
      /// <summary>
      /// Case class for tag 5. Its operands stay in the given order, so BoolImpl(a, b) and
      /// BoolImpl(b, a) are different values.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      [DebuggerTypeProxy(typeof(BoolImplView))]
      public class BoolImpl : BoolExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly BoolExpr item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly BoolExpr item2;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BoolExpr))]
        [DebuggerNonUserCode]
        internal BoolImpl(BoolExpr item1, BoolExpr item2) : base(5)
        {
          this.item1 = item1;
          this.item2 = item2;
        }
        [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
        [DebuggerNonUserCode]
        public BoolExpr Item1 => item1;
        [CompilationMapping(SourceConstructFlags.Field, 5, 1)]
        [DebuggerNonUserCode]
        public BoolExpr Item2 => item2;
      }
      /// <summary>
      /// Case class for tag 6, with two BoolExpr operands.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      [DebuggerTypeProxy(typeof(BoolEquView))]
      public class BoolEqu : BoolExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly BoolExpr item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly BoolExpr item2;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BoolExpr))]
        [DebuggerNonUserCode]
        internal BoolEqu(BoolExpr item1, BoolExpr item2) : base(6)
        {
          this.item1 = item1;
          this.item2 = item2;
        }
        [CompilationMapping(SourceConstructFlags.Field, 6, 0)]
        [DebuggerNonUserCode]
        public BoolExpr Item1 => item1;
        [CompilationMapping(SourceConstructFlags.Field, 6, 1)]
        [DebuggerNonUserCode]
        public BoolExpr Item2 => item2;
      }
      /// <summary>
      /// Case class for tag 7. Its operands are BtvExpr values rather than BoolExpr.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      [DebuggerTypeProxy(typeof(BtvEquView))]
      public class BtvEqu : BoolExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly BtvExpr item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly BtvExpr item2;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BoolExpr))]
        [DebuggerNonUserCode]
        internal BtvEqu(BtvExpr item1, BtvExpr item2) : base(7)
        {
          this.item1 = item1;
          this.item2 = item2;
        }
        [CompilationMapping(SourceConstructFlags.Field, 7, 0)]
        [DebuggerNonUserCode]
        public BtvExpr Item1 => item1;
        [CompilationMapping(SourceConstructFlags.Field, 7, 1)]
        [DebuggerNonUserCode]
        public BtvExpr Item2 => item2;
      }
      /// <summary>
      /// Case class for tag 8, holding two TupExpr operands.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      [DebuggerTypeProxy(typeof(TupEquView))]
      public class TupEqu : BoolExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly TupExpr item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly TupExpr item2;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BoolExpr))]
        [DebuggerNonUserCode]
        internal TupEqu(TupExpr item1, TupExpr item2) : base(8)
        {
          this.item1 = item1;
          this.item2 = item2;
        }
        [CompilationMapping(SourceConstructFlags.Field, 8, 0)]
        [DebuggerNonUserCode]
        public TupExpr Item1 => item1;
        [CompilationMapping(SourceConstructFlags.Field, 8, 1)]
        [DebuggerNonUserCode]
        public TupExpr Item2 => item2;
      }
      /// <summary>
      /// Case class for tag 9, holding two NatExpr operands.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      [DebuggerTypeProxy(typeof(NatEquView))]
      public class NatEqu : BoolExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly NatExpr item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly NatExpr item2;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BoolExpr))]
        [DebuggerNonUserCode]
        internal NatEqu(NatExpr item1, NatExpr item2) : base(9)
        {
          this.item1 = item1;
          this.item2 = item2;
        }
        [CompilationMapping(SourceConstructFlags.Field, 9, 0)]
        [DebuggerNonUserCode]
        public NatExpr Item1 => item1;
        [CompilationMapping(SourceConstructFlags.Field, 9, 1)]
        [DebuggerNonUserCode]
        public NatExpr Item2 => item2;
      }
      /// <summary>
      /// Case class for tag 10. Its shape matches NatEqu and NatLeq; only the tag tells them apart.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      [DebuggerTypeProxy(typeof(NatLesView))]
      public class NatLes : BoolExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly NatExpr item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly NatExpr item2;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BoolExpr))]
        [DebuggerNonUserCode]
        internal NatLes(NatExpr item1, NatExpr item2) : base(10)
        {
          this.item1 = item1;
          this.item2 = item2;
        }
        [CompilationMapping(SourceConstructFlags.Field, 10, 0)]
        [DebuggerNonUserCode]
        public NatExpr Item1 => item1;
        [CompilationMapping(SourceConstructFlags.Field, 10, 1)]
        [DebuggerNonUserCode]
        public NatExpr Item2 => item2;
      }
      /// <summary>
      /// Case class for tag 11, holding two NatExpr operands in the given order.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      [DebuggerTypeProxy(typeof(NatLeqView))]
      public class NatLeq : BoolExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly NatExpr item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly NatExpr item2;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BoolExpr))]
        [DebuggerNonUserCode]
        internal NatLeq(NatExpr item1, NatExpr item2) : base(11)
        {
          this.item1 = item1;
          this.item2 = item2;
        }
        [CompilationMapping(SourceConstructFlags.Field, 11, 0)]
        [DebuggerNonUserCode]
        public NatExpr Item1 => item1;
        [CompilationMapping(SourceConstructFlags.Field, 11, 1)]
        [DebuggerNonUserCode]
        public NatExpr Item2 => item2;
      }
      /// <summary>
      /// Case class for tag 12, holding two IntExpr operands.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      [DebuggerTypeProxy(typeof(IntEquView))]
      public class IntEqu : BoolExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly IntExpr item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly IntExpr item2;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BoolExpr))]
        [DebuggerNonUserCode]
        internal IntEqu(IntExpr item1, IntExpr item2) : base(12)
        {
          this.item1 = item1;
          this.item2 = item2;
        }
        /// <summary>
        /// Mapping (12, 0) and (12, 1) identify the two fields of case 12 for FSharp.Core
        /// reflection.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 12, 0)]
        [DebuggerNonUserCode]
        public IntExpr Item1 => item1;
        [CompilationMapping(SourceConstructFlags.Field, 12, 1)]
        [DebuggerNonUserCode]
        public IntExpr Item2 => item2;
      }
      public partial class BoolCont : BoolExpr
      {
      }
    }
  }
}
