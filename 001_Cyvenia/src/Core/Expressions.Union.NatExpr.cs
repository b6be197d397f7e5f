/*
 * Represents NatExpr as a tree of 18 case classes nested inside an abstract base. Each case holds
 * readonly fields: other NatExprs, BoolExpr, IntExpr, ArrExpr, TupExpr or BtvExpr nodes, bool
 * lists, an optional bool list, a QName or an int. The base class gives the whole tree structural
 * ordering, equality and hashing. Each of these reads the case tag, casts to the matching
 * subclass, and visits the fields, calling the same method on nested expressions with the caller's
 * comparer. Case objects come only from internal constructors, each passing its Tags number to the
 * base, and outside code reads them through the Item properties.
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
    public abstract partial class NatExpr : IEquatable<NatExpr>, IStructuralEquatable, IComparable<NatExpr>, IComparable, IStructuralComparable
    {
      /// <summary>
      /// One integer per case. Each case constructor passes the same number to the base
      /// constructor, and CompareTo, GetHashCode and Equals switch on these numbers, so a constant,
      /// a constructor argument and a switch label must all change together. Tag order also decides
      /// how different cases sort relative to each other, and each tag seeds its case's hash.
      /// </summary>
      public static class Tags
      {
        /// <summary>
        /// Lowest tag, so in CompareTo a NatVar sorts before a node of any other case.
        /// </summary>
        public const int NatVar = 0;
        public const int NatConst = 1;
        public const int NatOfBtv = 2;
        public const int IntAbs = 3;
        public const int NatSat = 4;
        public const int NatAdd = 5;
        public const int NatSub = 6;
        public const int NatMul = 7;
        public const int NatDiv = 8;
        public const int NatMod = 9;
        public const int NatExp = 10;
        public const int NatLog2 = 11;
        public const int NatIte = 12;
        public const int NatCase = 13;
        public const int NatNext = 14;
        public const int NatCont = 15;
        public const int NatArrAcc = 16;
        /// <summary>
        /// Highest tag, so a NatTupAcc sorts after a node of any other case.
        /// </summary>
        public const int NatTupAcc = 17;
      }
      /// <summary>
      /// Orders two trees structurally. Nodes of different cases are ordered by tag, and nodes of
      /// the same case compare their fields in declaration order, where the first nonzero result
      /// decides. The comparer is passed into every nested CompareTo and generic comparison, so a
      /// custom IComparer applies at every depth.
      /// </summary>
      public int CompareTo(object obj, IComparer comp)
      {
        // A plain cast, so an obj that is not a NatExpr throws InvalidCastException instead of
        // returning a result. A null obj passes through and is handled below.
        NatExpr that = (NatExpr)obj;
        if (this != null)
        {
          if (that != null)
          {
            // Both raw tags are read first so that a mismatch can be settled by subtraction
            // without looking at any field.
            int tag = _tag;
            int tag2 = that._tag;
            // Only when the tags match is it safe to cast both sides to the same subclass in the
            // switch below.
            if (tag == tag2)
            {
              int num;
              // The case labels are the Tags values. Each branch casts this and that to that
              // case's class, which relies on the tag and the runtime class agreeing.
              switch (Tag)
              {
                case 0:
                  {
                    NatExpr.NatVar a = (NatExpr.NatVar)this;
                    NatExpr.NatVar b = (NatExpr.NatVar)that;
                    // The QName decides first. The optional bool list is consulted only for two
                    // NatVars with equal names.
                    num = a.item1.CompareTo(b.item1, comp);
                    if (num != 0) return num;
                    // Generic comparison handles None and Some on either side, so a NatVar with no
                    // list and one with a list can still be ordered.
                    return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<FSharpList<bool>>>(comp, a.item2, b.item2);
                  }
                case 1:
                  {
                    NatExpr.NatConst a = (NatExpr.NatConst)this;
                    NatExpr.NatConst b = (NatExpr.NatConst)that;
                    // F# lists compare lexicographically, element by element, with false below
                    // true. For example, [false; true] against [true] is settled at the first
                    // element as -1, and a list that is a strict prefix of another sorts first.
                    return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpList<bool>>(comp, a.item, b.item);
                  }
                case 2:
                  {
                    NatExpr.NatOfBtv a = (NatExpr.NatOfBtv)this;
                    NatExpr.NatOfBtv b = (NatExpr.NatOfBtv)that;
                    // Single-field cases simply hand the decision to the nested expression's own
                    // CompareTo.
                    return a.item.CompareTo(b.item, comp);
                  }
                case 3:
                  {
                    NatExpr.IntAbs a = (NatExpr.IntAbs)this;
                    NatExpr.IntAbs b = (NatExpr.IntAbs)that;
                    return a.item.CompareTo(b.item, comp);
                  }
                case 4:
                  {
                    NatExpr.NatSat a = (NatExpr.NatSat)this;
                    NatExpr.NatSat b = (NatExpr.NatSat)that;
                    // The bool list is compared before the nested NatExpr, so two NatSat nodes
                    // with different lists are ordered without visiting their subtrees.
                    num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpList<bool>>(comp, a.item1, b.item1);
                    if (num != 0) return num;
                    return a.item2.CompareTo(b.item2, comp);
                  }
                case 5:
                  {
                    NatExpr.NatAdd a = (NatExpr.NatAdd)this;
                    NatExpr.NatAdd b = (NatExpr.NatAdd)that;
                    // Same pattern as the other two-operand cases from tag 5 to tag 10: the left
                    // operand decides unless it compares equal. For example, NatAdd(x, y) against
                    // NatAdd(x, z) comes down to y compared with z.
                    num = a.item1.CompareTo(b.item1, comp);
                    if (num != 0) return num;
                    return a.item2.CompareTo(b.item2, comp);
                  }
                case 6:
                  {
                    NatExpr.NatSub a = (NatExpr.NatSub)this;
                    NatExpr.NatSub b = (NatExpr.NatSub)that;
                    num = a.item1.CompareTo(b.item1, comp);
                    if (num != 0) return num;
                    return a.item2.CompareTo(b.item2, comp);
                  }
                case 7:
                  {
                    NatExpr.NatMul a = (NatExpr.NatMul)this;
                    NatExpr.NatMul b = (NatExpr.NatMul)that;
                    num = a.item1.CompareTo(b.item1, comp);
                    if (num != 0) return num;
                    return a.item2.CompareTo(b.item2, comp);
                  }
                case 8:
                  {
                    NatExpr.NatDiv a = (NatExpr.NatDiv)this;
                    NatExpr.NatDiv b = (NatExpr.NatDiv)that;
                    num = a.item1.CompareTo(b.item1, comp);
                    if (num != 0) return num;
                    return a.item2.CompareTo(b.item2, comp);
                  }
                case 9:
                  {
                    NatExpr.NatMod a = (NatExpr.NatMod)this;
                    NatExpr.NatMod b = (NatExpr.NatMod)that;
                    num = a.item1.CompareTo(b.item1, comp);
                    if (num != 0) return num;
                    return a.item2.CompareTo(b.item2, comp);
                  }
                case 10:
                  {
                    NatExpr.NatExp a = (NatExpr.NatExp)this;
                    NatExpr.NatExp b = (NatExpr.NatExp)that;
                    num = a.item1.CompareTo(b.item1, comp);
                    if (num != 0) return num;
                    return a.item2.CompareTo(b.item2, comp);
                  }
                case 11:
                  {
                    NatExpr.NatLog2 a = (NatExpr.NatLog2)this;
                    NatExpr.NatLog2 b = (NatExpr.NatLog2)that;
                    return a.item.CompareTo(b.item, comp);
                  }
                case 12:
                  {
                    NatExpr.NatIte a = (NatExpr.NatIte)this;
                    NatExpr.NatIte b = (NatExpr.NatIte)that;
                    // Three fields are checked in order: the BoolExpr, then the second NatExpr,
                    // then the third.
                    num = a.item1.CompareTo(b.item1, comp);
                    if (num != 0) return num;
                    num = a.item2.CompareTo(b.item2, comp);
                    if (num != 0) return num;
                    return a.item3.CompareTo(b.item3, comp);
                  }
                case 13:
                  {
                    NatExpr.NatCase a = (NatExpr.NatCase)this;
                    NatExpr.NatCase b = (NatExpr.NatCase)that;
                    // The list of (BoolExpr, NatExpr) pairs is compared lexicographically, and
                    // each pair compares its BoolExpr before its NatExpr. The trailing NatExpr
                    // only matters when the two lists are equal in full.
                    num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpList<Tuple<BoolExpr, NatExpr>>>(comp, a.item1, b.item1);
                    if (num != 0) return num;
                    return a.item2.CompareTo(b.item2, comp);
                  }
                case 14:
                  {
                    NatExpr.NatNext a = (NatExpr.NatNext)this;
                    NatExpr.NatNext b = (NatExpr.NatNext)that;
                    // As with every single-field case, NatNext and NatCont each hold one NatExpr,
                    // but they never meet in this switch because their tags differ.
                    return a.item.CompareTo(b.item, comp);
                  }
                case 15:
                  {
                    NatExpr.NatCont a = (NatExpr.NatCont)this;
                    NatExpr.NatCont b = (NatExpr.NatCont)that;
                    return a.item.CompareTo(b.item, comp);
                  }
                case 16:
                  {
                    NatExpr.NatArrAcc a = (NatExpr.NatArrAcc)this;
                    NatExpr.NatArrAcc b = (NatExpr.NatArrAcc)that;
                    num = a.item1.CompareTo(b.item1, comp);
                    if (num != 0) return num;
                    return a.item2.CompareTo(b.item2, comp);
                  }
                case 17:
                  {
                    NatExpr.NatTupAcc a = (NatExpr.NatTupAcc)this;
                    NatExpr.NatTupAcc b = (NatExpr.NatTupAcc)that;
                    num = a.item1.CompareTo(b.item1, comp);
                    if (num != 0) return num;
                    // Gives -1, 0 or 1 without subtracting the two ints, so extreme values cannot
                    // overflow. For example, 3 against 5 gives 0 - 1 = -1, and int.MaxValue
                    // against -1 gives 1 - 0 = 1.
                    return ((a.item2 > b.item2) ? 1 : 0) - ((a.item2 < b.item2) ? 1 : 0);
                  }
              }
              // Reached only for a tag with no case label, and then the two nodes count as equal.
              return 0;
            }
            // Cases of different kinds are ordered by tag difference. For example, NatAdd (5)
            // against NatMul (7) gives -2, so the NatAdd sorts first. Callers should test only the
            // sign.
            return tag - tag2;
          }
          // A non-null node sorts after null.
          return 1;
        }
        return (that != null) ? -1 : 0;
      }
      /// <summary>
      /// Uses the F# generic comparer, which is the default for structural ordering.
      /// </summary>
      public int CompareTo(NatExpr obj)
      {
        return CompareTo(obj, LanguagePrimitives.GenericComparer);
      }
      /// <summary>
      /// Casts, then uses the typed overload. A null obj therefore returns 1, and a non-NatExpr obj
      /// throws InvalidCastException.
      /// </summary>
      public int CompareTo(object obj)
      {
        return CompareTo((NatExpr)obj);
      }
      /// <summary>
      /// Builds the hash by seeding num with the case's tag and then folding in field hashes, last
      /// declared field first. Each step is num = C + (fieldHash + (num &lt;&lt; 6) + (num &gt;&gt;
      /// 2)), with the same constant C every time. Nested expressions receive comp, so the same
      /// comparer drives the hash all the way down.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp)
      {
        if (this != null)
        {
          int num = 0;
          // Each case branch returns directly. The final return 0 is reached only for a tag with
          // no label.
          switch (Tag)
          {
            case 0:
              {
                NatExpr.NatVar a = (NatExpr.NatVar)this;
                num = 0;
                // Hashes item2 before item1, the reverse of the order CompareTo uses. Generic
                // hashing accepts None for the optional list.
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<FSharpList<bool>>>(comp, a.item2) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (a.item1.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 1:
              {
                NatExpr.NatConst a = (NatExpr.NatConst)this;
                // Worked step for NatConst: num = 1, so (1 << 6) + (1 >> 2) = 64 + 0 = 64, giving
                // C + listHash + 64. In the default unchecked context these int sums wrap on
                // overflow and never throw.
                num = 1;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpList<bool>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 2:
              {
                NatExpr.NatOfBtv a = (NatExpr.NatOfBtv)this;
                num = 2;
                num = -1640531527 + (a.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 3:
              {
                NatExpr.IntAbs a = (NatExpr.IntAbs)this;
                num = 3;
                num = -1640531527 + (a.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 4:
              {
                NatExpr.NatSat a = (NatExpr.NatSat)this;
                num = 4;
                // Folds the nested NatExpr in first and the bool list second, matching the
                // reverse-field order used by every case.
                num = -1640531527 + (a.item2.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpList<bool>>(comp, a.item1) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 5:
              {
                NatExpr.NatAdd a = (NatExpr.NatAdd)this;
                num = 5;
                // The shifts make the step order-sensitive, so swapping the two operands normally
                // changes the hash. NatAdd(x, y) and NatSub(x, y) also start from different seeds,
                // 5 and 6.
                num = -1640531527 + (a.item2.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (a.item1.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 6:
              {
                NatExpr.NatSub a = (NatExpr.NatSub)this;
                num = 6;
                num = -1640531527 + (a.item2.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (a.item1.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 7:
              {
                NatExpr.NatMul a = (NatExpr.NatMul)this;
                num = 7;
                num = -1640531527 + (a.item2.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (a.item1.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 8:
              {
                NatExpr.NatDiv a = (NatExpr.NatDiv)this;
                num = 8;
                num = -1640531527 + (a.item2.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (a.item1.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 9:
              {
                NatExpr.NatMod a = (NatExpr.NatMod)this;
                num = 9;
                num = -1640531527 + (a.item2.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (a.item1.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 10:
              {
                NatExpr.NatExp a = (NatExpr.NatExp)this;
                num = 10;
                num = -1640531527 + (a.item2.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (a.item1.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 11:
              {
                NatExpr.NatLog2 a = (NatExpr.NatLog2)this;
                num = 11;
                num = -1640531527 + (a.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 12:
              {
                NatExpr.NatIte a = (NatExpr.NatIte)this;
                num = 12;
                // All three fields are folded in, from item3 back to item1.
                num = -1640531527 + (a.item3.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (a.item2.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (a.item1.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 13:
              {
                NatExpr.NatCase a = (NatExpr.NatCase)this;
                num = 13;
                num = -1640531527 + (a.item2.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                // The list of pairs is hashed by generic hashing, which covers each BoolExpr and
                // NatExpr in the tuples, after the trailing NatExpr.
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpList<Tuple<BoolExpr, NatExpr>>>(comp, a.item1) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 14:
              {
                NatExpr.NatNext a = (NatExpr.NatNext)this;
                num = 14;
                num = -1640531527 + (a.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 15:
              {
                NatExpr.NatCont a = (NatExpr.NatCont)this;
                num = 15;
                num = -1640531527 + (a.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 16:
              {
                NatExpr.NatArrAcc a = (NatExpr.NatArrAcc)this;
                num = 16;
                num = -1640531527 + (a.item2.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (a.item1.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 17:
              {
                NatExpr.NatTupAcc a = (NatExpr.NatTupAcc)this;
                num = 17;
                // The int is used as its own hash. Worked seed step: (17 << 6) + (17 >> 2) = 1088
                // + 4 = 1092, so num = C + item2 + 1092 before item1 is folded in.
                num = -1640531527 + (a.item2 + ((num << 6) + (num >> 2)));
                num = -1640531527 + (a.item1.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
          }
        }
        return 0;
      }
      /// <summary>
      /// Uses GenericEqualityComparer. The method is sealed, so no case class can override it and
      /// break agreement with Equals.
      /// </summary>
      public sealed override int GetHashCode()
      {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }
      /// <summary>
      /// Structural equality: the two nodes must have the same tag and every field must match. The
      /// &amp;&amp; chains stop at the first differing field, so deep subtrees further along are
      /// not visited once a mismatch is found.
      /// </summary>
      public bool Equals(NatExpr obj, IEqualityComparer comp)
      {
        if (this != null)
        {
          if (obj != null)
          {
            // Different tags give false right away, even for cases with the same field shape. For
            // example, NatNext(x) and NatCont(x) are unequal.
            if (_tag == obj._tag)
            {
              switch (Tag)
              {
                case 0:
                  {
                    NatExpr.NatVar a = (NatExpr.NatVar)this;
                    NatExpr.NatVar b = (NatExpr.NatVar)obj;
                    // The QName is tested first. Some [] and None count as different, because an
                    // empty list inside Some is still a value.
                    return a.item1.Equals(b.item1, comp) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<FSharpList<bool>>>(comp, a.item2, b.item2);
                  }
                case 1:
                  {
                    NatExpr.NatConst a = (NatExpr.NatConst)this;
                    NatExpr.NatConst b = (NatExpr.NatConst)obj;
                    // List equality requires the same length and equal elements in the same
                    // positions.
                    return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpList<bool>>(comp, a.item, b.item);
                  }
                case 2:
                  {
                    NatExpr.NatOfBtv a = (NatExpr.NatOfBtv)this;
                    NatExpr.NatOfBtv b = (NatExpr.NatOfBtv)obj;
                    return a.item.Equals(b.item, comp);
                  }
                case 3:
                  {
                    NatExpr.IntAbs a = (NatExpr.IntAbs)this;
                    NatExpr.IntAbs b = (NatExpr.IntAbs)obj;
                    return a.item.Equals(b.item, comp);
                  }
                case 4:
                  {
                    NatExpr.NatSat a = (NatExpr.NatSat)this;
                    NatExpr.NatSat b = (NatExpr.NatSat)obj;
                    // The bool list is checked before the nested NatExpr, the same order CompareTo
                    // uses.
                    return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpList<bool>>(comp, a.item1, b.item1) && a.item2.Equals(b.item2, comp);
                  }
                case 5:
                  {
                    NatExpr.NatAdd a = (NatExpr.NatAdd)this;
                    NatExpr.NatAdd b = (NatExpr.NatAdd)obj;
                    // The left operands are compared first, so a difference there skips the right
                    // subtree.
                    return a.item1.Equals(b.item1, comp) && a.item2.Equals(b.item2, comp);
                  }
                case 6:
                  {
                    NatExpr.NatSub a = (NatExpr.NatSub)this;
                    NatExpr.NatSub b = (NatExpr.NatSub)obj;
                    return a.item1.Equals(b.item1, comp) && a.item2.Equals(b.item2, comp);
                  }
                case 7:
                  {
                    NatExpr.NatMul a = (NatExpr.NatMul)this;
                    NatExpr.NatMul b = (NatExpr.NatMul)obj;
                    return a.item1.Equals(b.item1, comp) && a.item2.Equals(b.item2, comp);
                  }
                case 8:
                  {
                    NatExpr.NatDiv a = (NatExpr.NatDiv)this;
                    NatExpr.NatDiv b = (NatExpr.NatDiv)obj;
                    return a.item1.Equals(b.item1, comp) && a.item2.Equals(b.item2, comp);
                  }
                case 9:
                  {
                    NatExpr.NatMod a = (NatExpr.NatMod)this;
                    NatExpr.NatMod b = (NatExpr.NatMod)obj;
                    return a.item1.Equals(b.item1, comp) && a.item2.Equals(b.item2, comp);
                  }
                case 10:
                  {
                    NatExpr.NatExp a = (NatExpr.NatExp)this;
                    NatExpr.NatExp b = (NatExpr.NatExp)obj;
                    return a.item1.Equals(b.item1, comp) && a.item2.Equals(b.item2, comp);
                  }
                case 11:
                  {
                    NatExpr.NatLog2 a = (NatExpr.NatLog2)this;
                    NatExpr.NatLog2 b = (NatExpr.NatLog2)obj;
                    return a.item.Equals(b.item, comp);
                  }
                case 12:
                  {
                    NatExpr.NatIte a = (NatExpr.NatIte)this;
                    NatExpr.NatIte b = (NatExpr.NatIte)obj;
                    // All three fields must match, checked BoolExpr first.
                    return a.item1.Equals(b.item1, comp) && a.item2.Equals(b.item2, comp) && a.item3.Equals(b.item3, comp);
                  }
                case 13:
                  {
                    NatExpr.NatCase a = (NatExpr.NatCase)this;
                    NatExpr.NatCase b = (NatExpr.NatCase)obj;
                    // The pair lists must match element by element, and only then is the trailing
                    // NatExpr compared.
                    return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpList<Tuple<BoolExpr, NatExpr>>>(comp, a.item1, b.item1) && a.item2.Equals(b.item2, comp);
                  }
                case 14:
                  {
                    NatExpr.NatNext a = (NatExpr.NatNext)this;
                    NatExpr.NatNext b = (NatExpr.NatNext)obj;
                    return a.item.Equals(b.item, comp);
                  }
                case 15:
                  {
                    NatExpr.NatCont a = (NatExpr.NatCont)this;
                    NatExpr.NatCont b = (NatExpr.NatCont)obj;
                    return a.item.Equals(b.item, comp);
                  }
                case 16:
                  {
                    NatExpr.NatArrAcc a = (NatExpr.NatArrAcc)this;
                    NatExpr.NatArrAcc b = (NatExpr.NatArrAcc)obj;
                    return a.item1.Equals(b.item1, comp) && a.item2.Equals(b.item2, comp);
                  }
                case 17:
                  {
                    NatExpr.NatTupAcc a = (NatExpr.NatTupAcc)this;
                    NatExpr.NatTupAcc b = (NatExpr.NatTupAcc)obj;
                    // The int field is compared by value with ==, after the tuple expression.
                    return a.item1.Equals(b.item1, comp) && a.item2 == b.item2;
                  }
              }
              // Reached only for a tag with no case label, and then the nodes count as equal.
              return true;
            }
            return false;
          }
          return false;
        }
        return obj == null;
      }
      /// <summary>
      /// Uses as instead of a cast, so a null or non-NatExpr argument gives false rather than
      /// throwing. This differs from CompareTo(object).
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp)
      {
        NatExpr that = obj as NatExpr;
        if (that != null)
        {
          return Equals(that, comp);
        }
        return false;
      }
      /// <summary>
      /// Uses the ER variant of the generic equality comparer, while GetHashCode() uses
      /// GenericEqualityComparer.
      /// </summary>
      public bool Equals(NatExpr obj)
      {
        return Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
      }
      /// <summary>
      /// Sealed, so every case shares this logic. A null or non-NatExpr argument returns false.
      /// </summary>
      public sealed override bool Equals(object obj)
      {
        NatExpr that = obj as NatExpr;
        if (that != null)
        {
          return Equals(that);
        }
        return false;
      }
      /// <summary>
      /// Case with tag 0. It holds a QName and an optional bool list. The debugger shows the result
      /// of __DebugDisplay instead of the raw fields.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class NatVar : NatExpr
      {
        /// <summary>
        /// Hidden from the debugger's field view. Outside code reads it through Item1.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Names.QName item1;
        /// <summary>
        /// None and Some of a list are distinct values for Equals, CompareTo and GetHashCode.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpOption<FSharpList<bool>> item2;
        /// <summary>
        /// DynamicDependency keeps NatExpr's fields and properties when the assembly is trimmed.
        /// The internal constructor limits creation to this assembly, and the 0 passed to the base
        /// matches Tags.NatVar.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NatExpr))]
        [DebuggerNonUserCode]
        internal NatVar(Names.QName item1, FSharpOption<FSharpList<bool>> item2) : base(0)
        {
          this.item1 = item1;
          this.item2 = item2;
        }
        /// <summary>
        /// CompilationMapping marks this property as field 0 of union case 0 for F# reflection. The
        /// two indices must match the case tag and the field's position.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        [DebuggerNonUserCode]
        public Names.QName Item1 => item1;
        /// <summary>
        /// Field 1 of case 0. It exposes the optional bool list as stored.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0, 1)]
        [DebuggerNonUserCode]
        public FSharpOption<FSharpList<bool>> Item2 => item2;
      }
      /// <summary>
      /// Case with tag 1. Its only payload is a bool list.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class NatConst : NatExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpList<bool> item;
        /// <summary>
        /// Passes 1, matching Tags.NatConst. The list is stored without checks, so an empty list is
        /// allowed.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NatExpr))]
        [DebuggerNonUserCode]
        internal NatConst(FSharpList<bool> item) : base(1)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        [DebuggerNonUserCode]
        public FSharpList<bool> Item => item;
      }
      /// <summary>
      /// Case with tag 2. It wraps a single BtvExpr.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class NatOfBtv : NatExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly BtvExpr item;
        /// <summary>
        /// Passes 2, matching Tags.NatOfBtv.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NatExpr))]
        [DebuggerNonUserCode]
        internal NatOfBtv(BtvExpr item) : base(2)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        [DebuggerNonUserCode]
        public BtvExpr Item => item;
      }
      /// <summary>
      /// Case with tag 3. It wraps an IntExpr, which is the only field type here drawn from
      /// IntExpr.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class IntAbs : NatExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly IntExpr item;
        /// <summary>
        /// Passes 3, matching Tags.IntAbs.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NatExpr))]
        [DebuggerNonUserCode]
        internal IntAbs(IntExpr item) : base(3)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
        [DebuggerNonUserCode]
        public IntExpr Item => item;
      }
      /// <summary>
      /// Case with tag 4. It pairs a bool list with a nested NatExpr.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class NatSat : NatExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpList<bool> item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly NatExpr item2;
        /// <summary>
        /// Passes 4, matching Tags.NatSat. Field order here is the order used by CompareTo and
        /// Equals.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NatExpr))]
        [DebuggerNonUserCode]
        internal NatSat(FSharpList<bool> item1, NatExpr item2) : base(4)
        {
          this.item1 = item1;
          this.item2 = item2;
        }
        [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
        [DebuggerNonUserCode]
        public FSharpList<bool> Item1 => item1;
        [CompilationMapping(SourceConstructFlags.Field, 4, 1)]
        [DebuggerNonUserCode]
        public NatExpr Item2 => item2;
      }
      /// <summary>
      /// Case with tag 5, with two NatExpr operands. Item1 is compared first, and Item2 is hashed
      /// first.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class NatAdd : NatExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly NatExpr item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly NatExpr item2;
        /// <summary>
        /// Passes 5, matching Tags.NatAdd.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NatExpr))]
        [DebuggerNonUserCode]
        internal NatAdd(NatExpr item1, NatExpr item2) : base(5)
        {
          this.item1 = item1;
          this.item2 = item2;
        }
        [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
        [DebuggerNonUserCode]
        public NatExpr Item1 => item1;
        [CompilationMapping(SourceConstructFlags.Field, 5, 1)]
        [DebuggerNonUserCode]
        public NatExpr Item2 => item2;
      }
      /// <summary>
      /// Case with tag 6, with the same two-operand shape as NatAdd. It is told apart from NatAdd
      /// only by its tag.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class NatSub : NatExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly NatExpr item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly NatExpr item2;
        /// <summary>
        /// Passes 6, matching Tags.NatSub.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NatExpr))]
        [DebuggerNonUserCode]
        internal NatSub(NatExpr item1, NatExpr item2) : base(6)
        {
          this.item1 = item1;
          this.item2 = item2;
        }
        [CompilationMapping(SourceConstructFlags.Field, 6, 0)]
        [DebuggerNonUserCode]
        public NatExpr Item1 => item1;
        [CompilationMapping(SourceConstructFlags.Field, 6, 1)]
        [DebuggerNonUserCode]
        public NatExpr Item2 => item2;
      }
      /// <summary>
      /// Case with tag 7, another two-operand node.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class NatMul : NatExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly NatExpr item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly NatExpr item2;
        /// <summary>
        /// Passes 7, matching Tags.NatMul.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NatExpr))]
        [DebuggerNonUserCode]
        internal NatMul(NatExpr item1, NatExpr item2) : base(7)
        {
          this.item1 = item1;
          this.item2 = item2;
        }
        [CompilationMapping(SourceConstructFlags.Field, 7, 0)]
        [DebuggerNonUserCode]
        public NatExpr Item1 => item1;
        [CompilationMapping(SourceConstructFlags.Field, 7, 1)]
        [DebuggerNonUserCode]
        public NatExpr Item2 => item2;
      }
      /// <summary>
      /// Case with tag 8, another two-operand node.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class NatDiv : NatExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly NatExpr item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly NatExpr item2;
        /// <summary>
        /// Passes 8, matching Tags.NatDiv.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NatExpr))]
        [DebuggerNonUserCode]
        internal NatDiv(NatExpr item1, NatExpr item2) : base(8)
        {
          this.item1 = item1;
          this.item2 = item2;
        }
        [CompilationMapping(SourceConstructFlags.Field, 8, 0)]
        [DebuggerNonUserCode]
        public NatExpr Item1 => item1;
        [CompilationMapping(SourceConstructFlags.Field, 8, 1)]
        [DebuggerNonUserCode]
        public NatExpr Item2 => item2;
      }
      /// <summary>
      /// Case with tag 9, another two-operand node.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class NatMod : NatExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly NatExpr item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly NatExpr item2;
        /// <summary>
        /// Passes 9, matching Tags.NatMod.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NatExpr))]
        [DebuggerNonUserCode]
        internal NatMod(NatExpr item1, NatExpr item2) : base(9)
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
      /// Case with tag 10, the last of the two-operand NatExpr nodes.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class NatExp : NatExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly NatExpr item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly NatExpr item2;
        /// <summary>
        /// Passes 10, matching Tags.NatExp.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NatExpr))]
        [DebuggerNonUserCode]
        internal NatExp(NatExpr item1, NatExpr item2) : base(10)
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
      /// Case with tag 11, holding a single NatExpr.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class NatLog2 : NatExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly NatExpr item;
        /// <summary>
        /// Passes 11, matching Tags.NatLog2.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NatExpr))]
        [DebuggerNonUserCode]
        internal NatLog2(NatExpr item) : base(11)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 11, 0)]
        [DebuggerNonUserCode]
        public NatExpr Item => item;
      }
      /// <summary>
      /// Case with tag 12. It holds one BoolExpr and two NatExprs, compared and tested in that
      /// order.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class NatIte : NatExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly BoolExpr item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly NatExpr item2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly NatExpr item3;
        /// <summary>
        /// Passes 12, matching Tags.NatIte.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NatExpr))]
        [DebuggerNonUserCode]
        internal NatIte(BoolExpr item1, NatExpr item2, NatExpr item3) : base(12)
        {
          this.item1 = item1;
          this.item2 = item2;
          this.item3 = item3;
        }
        /// <summary>
        /// Field 0 of case 12. This is the BoolExpr that CompareTo and Equals look at first.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 12, 0)]
        [DebuggerNonUserCode]
        public BoolExpr Item1 => item1;
        [CompilationMapping(SourceConstructFlags.Field, 12, 1)]
        [DebuggerNonUserCode]
        public NatExpr Item2 => item2;
        [CompilationMapping(SourceConstructFlags.Field, 12, 2)]
        [DebuggerNonUserCode]
        public NatExpr Item3 => item3;
      }
      /// <summary>
      /// Case with tag 13. It holds a list of (BoolExpr, NatExpr) pairs and a trailing NatExpr.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class NatCase : NatExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpList<Tuple<BoolExpr, NatExpr>> item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly NatExpr item2;
        /// <summary>
        /// Passes 13, matching Tags.NatCase. The pair list may be empty, and then only the trailing
        /// NatExpr tells two nodes apart.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NatExpr))]
        [DebuggerNonUserCode]
        internal NatCase(FSharpList<Tuple<BoolExpr, NatExpr>> item1, NatExpr item2) : base(13)
        {
          this.item1 = item1;
          this.item2 = item2;
        }
        [CompilationMapping(SourceConstructFlags.Field, 13, 0)]
        [DebuggerNonUserCode]
        public FSharpList<Tuple<BoolExpr, NatExpr>> Item1 => item1;
        [CompilationMapping(SourceConstructFlags.Field, 13, 1)]
        [DebuggerNonUserCode]
        public NatExpr Item2 => item2;
      }
      /// <summary>
      /// Case with tag 14, wrapping one NatExpr.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class NatNext : NatExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly NatExpr item;
        /// <summary>
        /// Passes 14, matching Tags.NatNext.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NatExpr))]
        [DebuggerNonUserCode]
        internal NatNext(NatExpr item) : base(14)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 14, 0)]
        [DebuggerNonUserCode]
        public NatExpr Item => item;
      }
      /// <summary>
      /// Case with tag 15, wrapping one NatExpr. It has the same shape as NatNext but never equals
      /// a NatNext.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class NatCont : NatExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly NatExpr item;
        /// <summary>
        /// Passes 15, matching Tags.NatCont.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NatExpr))]
        [DebuggerNonUserCode]
        internal NatCont(NatExpr item) : base(15)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 15, 0)]
        [DebuggerNonUserCode]
        public NatExpr Item => item;
      }
      /// <summary>
      /// Case with tag 16. It pairs an ArrExpr with a NatExpr, and the ArrExpr decides ordering
      /// first.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class NatArrAcc : NatExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ArrExpr item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly NatExpr item2;
        /// <summary>
        /// Passes 16, matching Tags.NatArrAcc.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NatExpr))]
        [DebuggerNonUserCode]
        internal NatArrAcc(ArrExpr item1, NatExpr item2) : base(16)
        {
          this.item1 = item1;
          this.item2 = item2;
        }
        [CompilationMapping(SourceConstructFlags.Field, 16, 0)]
        [DebuggerNonUserCode]
        public ArrExpr Item1 => item1;
        [CompilationMapping(SourceConstructFlags.Field, 16, 1)]
        [DebuggerNonUserCode]
        public NatExpr Item2 => item2;
      }
      /// <summary>
      /// Case with tag 17. It pairs a TupExpr with a plain int, the only non-expression scalar
      /// field in the union.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class NatTupAcc : NatExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly TupExpr item1;
        /// <summary>
        /// Stored exactly as given, including negative values. It is compared with the
        /// overflow-free sign trick and hashed as its own value.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int item2;
        /// <summary>
        /// Passes 17, matching Tags.NatTupAcc.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NatExpr))]
        [DebuggerNonUserCode]
        internal NatTupAcc(TupExpr item1, int item2) : base(17)
        {
          this.item1 = item1;
          this.item2 = item2;
        }
        [CompilationMapping(SourceConstructFlags.Field, 17, 0)]
        [DebuggerNonUserCode]
        public TupExpr Item1 => item1;
        /// <summary>
        /// Field 1 of case 17. It exposes the stored int unchanged.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 17, 1)]
        [DebuggerNonUserCode]
        public int Item2 => item2;
      }
    }
  }
}
