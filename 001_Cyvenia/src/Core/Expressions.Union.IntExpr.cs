/*
 * Models integer-valued expressions as a union of sixteen cases under the abstract IntExpr. Each
 * case has a fixed payload built from other IntExpr nodes, sub-expressions of the BoolExpr,
 * NatExpr, BtvExpr, ArrExpr and TupExpr types, bool lists, a name, or a plain int. Values are
 * built through the static New* factories and told apart by Tag or the Is* properties. Comparison
 * and equality dispatch on the stored tag. Within a case, they check payload fields in declaration
 * order, stop at the first difference, and pass the caller's comparer into nested expressions and
 * F# lists.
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
    public abstract partial class IntExpr : IEquatable<IntExpr>, IStructuralEquatable, IComparable<IntExpr>, IComparable, IStructuralComparable
    {
      /// <summary>
      /// Case number from 0 to 15, fixed by the base constructor call of each case class. The
      /// switches below cast to the subclass this value names.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly int _tag;
      /// <summary>
      /// Keeps IntExpr's fields, properties and nested case classes through trimming, so reflection
      /// can still reach them.
      /// </summary>
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(IntExpr))]
      [DebuggerNonUserCode]
      internal IntExpr(int _tag)
      {
        this._tag = _tag;
      }
      /// <summary>
      /// Tag values for the sixteen cases. They double as the cross-case sort key in CompareTo, so
      /// the listed order is the order in which different cases sort against each other.
      /// </summary>
      public static class Tags
      {
        public const int IntVar = 0;
        public const int IntConst = 1;
        public const int IntOfNat = 2;
        public const int IntOfBtv = 3;
        public const int IntSat = 4;
        public const int IntAdd = 5;
        public const int IntSub = 6;
        public const int IntMul = 7;
        public const int IntDiv = 8;
        public const int IntMod = 9;
        public const int IntIte = 10;
        public const int IntCase = 11;
        public const int IntNext = 12;
        public const int IntCont = 13;
        public const int IntArrAcc = 14;
        public const int IntTupAcc = 15;
      }
      /// <summary>
      /// Case 0 payload is a QName and an optional bool list. FSharpOption represents None as null,
      /// so null is accepted for item2.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
      [DebuggerNonUserCode]
      public static IntExpr NewIntVar(Names.QName item1, FSharpOption<FSharpList<bool>> item2) => new IntExpr.IntVar(item1, item2);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsIntVar => Tag == 0;
      /// <summary>
      /// Case 1 payload is a single bool list, compared and tested for equality as an F# list.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
      [DebuggerNonUserCode]
      public static IntExpr NewIntConst(FSharpList<bool> item) => new IntExpr.IntConst(item);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsIntConst => Tag == 1;
      /// <summary>
      /// Case 2 wraps one NatExpr; comparison and equality recurse into it.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
      [DebuggerNonUserCode]
      public static IntExpr NewIntOfNat(NatExpr item) => new IntExpr.IntOfNat(item);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsIntOfNat => Tag == 2;
      /// <summary>
      /// Case 3 wraps one BtvExpr; comparison and equality recurse into it.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
      [DebuggerNonUserCode]
      public static IntExpr NewIntOfBtv(BtvExpr item) => new IntExpr.IntOfBtv(item);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsIntOfBtv => Tag == 3;
      /// <summary>
      /// Case 4 pairs a bool list with an inner IntExpr. Comparison looks at the list first.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
      [DebuggerNonUserCode]
      public static IntExpr NewIntSat(FSharpList<bool> item1, IntExpr item2) => new IntExpr.IntSat(item1, item2);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsIntSat => Tag == 4;
      /// <summary>
      /// Cases 5 to 9 share one shape, two IntExpr operands, and differ only by tag. So an IntAdd
      /// and an IntSub over the same operands are unequal and order by tag: 5 - 6 = -1.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
      [DebuggerNonUserCode]
      public static IntExpr NewIntAdd(IntExpr item1, IntExpr item2) => new IntExpr.IntAdd(item1, item2);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsIntAdd => Tag == 5;
      [CompilationMapping(SourceConstructFlags.UnionCase, 6)]
      [DebuggerNonUserCode]
      public static IntExpr NewIntSub(IntExpr item1, IntExpr item2) => new IntExpr.IntSub(item1, item2);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsIntSub => Tag == 6;
      [CompilationMapping(SourceConstructFlags.UnionCase, 7)]
      [DebuggerNonUserCode]
      public static IntExpr NewIntMul(IntExpr item1, IntExpr item2) => new IntExpr.IntMul(item1, item2);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsIntMul => Tag == 7;
      [CompilationMapping(SourceConstructFlags.UnionCase, 8)]
      [DebuggerNonUserCode]
      public static IntExpr NewIntDiv(IntExpr item1, IntExpr item2) => new IntExpr.IntDiv(item1, item2);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsIntDiv => Tag == 8;
      [CompilationMapping(SourceConstructFlags.UnionCase, 9)]
      [DebuggerNonUserCode]
      public static IntExpr NewIntMod(IntExpr item1, IntExpr item2) => new IntExpr.IntMod(item1, item2);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsIntMod => Tag == 9;
      /// <summary>
      /// Case 10 holds a BoolExpr and two IntExpr values. Comparison and equality take them in that
      /// order.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 10)]
      [DebuggerNonUserCode]
      public static IntExpr NewIntIte(BoolExpr item1, IntExpr item2, IntExpr item3) => new IntExpr.IntIte(item1, item2, item3);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsIntIte => Tag == 10;
      /// <summary>
      /// Case 11 holds a list of (BoolExpr, IntExpr) pairs plus one more IntExpr. The list is
      /// compared element by element before the trailing IntExpr.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 11)]
      [DebuggerNonUserCode]
      public static IntExpr NewIntCase(FSharpList<Tuple<BoolExpr, IntExpr>> item1, IntExpr item2) => new IntExpr.IntCase(item1, item2);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsIntCase => Tag == 11;
      /// <summary>
      /// Cases 12 and 13 each wrap a single IntExpr and differ only by tag.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 12)]
      [DebuggerNonUserCode]
      public static IntExpr NewIntNext(IntExpr item) => new IntExpr.IntNext(item);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsIntNext => Tag == 12;
      [CompilationMapping(SourceConstructFlags.UnionCase, 13)]
      [DebuggerNonUserCode]
      public static IntExpr NewIntCont(IntExpr item) => new IntExpr.IntCont(item);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsIntCont => Tag == 13;
      /// <summary>
      /// Case 14 pairs an ArrExpr with a NatExpr, compared in that order.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 14)]
      [DebuggerNonUserCode]
      public static IntExpr NewIntArrAcc(ArrExpr item1, NatExpr item2) => new IntExpr.IntArrAcc(item1, item2);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsIntArrAcc => Tag == 14;
      /// <summary>
      /// Case 15 pairs a TupExpr with a plain int, the only case here with a primitive integer in
      /// its payload.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 15)]
      [DebuggerNonUserCode]
      public static IntExpr NewIntTupAcc(TupExpr item1, int item2) => new IntExpr.IntTupAcc(item1, item2);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsIntTupAcc => Tag == 15;
      /// <summary>
      /// Read-only view of _tag used by the Is* properties and the dispatch switches.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public int Tag => _tag;
      /// <summary>
      /// DebuggerDisplay target. It formats the value with FSharp.Core's %A structured printing, so
      /// the debugger shows the nested case tree.
      /// </summary>
      [SpecialName, DebuggerNonUserCode]
      internal object __DebugDisplay()
      {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<IntExpr, string>>(new PrintfFormat<FSharpFunc<IntExpr, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
      }
      /// <summary>
      /// Same ordering scheme as Expr.CompareTo: null below any instance, then by tag, then field
      /// by field within a case, returning the first non-zero result. Each nested comparison gets
      /// the same comparer.
      /// </summary>
      public int CompareTo(object obj, IComparer comp)
      {
        // Direct cast. A non-IntExpr argument throws InvalidCastException; null passes to the null
        // branches.
        IntExpr that = (IntExpr)obj;
        if (this != null)
        {
          if (that != null)
          {
            int tag = _tag;
            int tag2 = that._tag;
            // Equal tags mean both sides are the same case, so the paired casts in each branch
            // match.
            if (tag == tag2)
            {
              int num;
              switch (Tag)
              {
                case 0:
                  {
                    IntExpr.IntVar a = (IntExpr.IntVar)this;
                    IntExpr.IntVar b = (IntExpr.IntVar)that;
                    // Names decide first; the optional bool list is consulted only when the names
                    // tie.
                    num = a.item1.CompareTo(b.item1, comp);
                    if (num != 0) return num;
                    // F# generic comparison on the option: None sorts before any Some, and two
                    // Some values compare their lists.
                    return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<FSharpList<bool>>>(comp, a.item2, b.item2);
                  }
                case 1:
                  {
                    IntExpr.IntConst a = (IntExpr.IntConst)this;
                    IntExpr.IntConst b = (IntExpr.IntConst)that;
                    // Lists compare lexicographically under the caller's comparer. [false; true]
                    // is less than [true] because false < true at the first element, and a proper
                    // prefix sorts before the longer list.
                    return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpList<bool>>(comp, a.item, b.item);
                  }
                case 2:
                  {
                    IntExpr.IntOfNat a = (IntExpr.IntOfNat)this;
                    IntExpr.IntOfNat b = (IntExpr.IntOfNat)that;
                    return a.item.CompareTo(b.item, comp);
                  }
                case 3:
                  {
                    IntExpr.IntOfBtv a = (IntExpr.IntOfBtv)this;
                    IntExpr.IntOfBtv b = (IntExpr.IntOfBtv)that;
                    return a.item.CompareTo(b.item, comp);
                  }
                case 4:
                  {
                    IntExpr.IntSat a = (IntExpr.IntSat)this;
                    IntExpr.IntSat b = (IntExpr.IntSat)that;
                    // The bool list decides first; the inner IntExpr is compared only on a tie.
                    num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpList<bool>>(comp, a.item1, b.item1);
                    if (num != 0) return num;
                    return a.item2.CompareTo(b.item2, comp);
                  }
                case 5:
                  {
                    IntExpr.IntAdd a = (IntExpr.IntAdd)this;
                    IntExpr.IntAdd b = (IntExpr.IntAdd)that;
                    // Left operand first; the right operand breaks ties. Cases 6 to 9 repeat the
                    // same two-step pattern.
                    num = a.item1.CompareTo(b.item1, comp);
                    if (num != 0) return num;
                    return a.item2.CompareTo(b.item2, comp);
                  }
                case 6:
                  {
                    IntExpr.IntSub a = (IntExpr.IntSub)this;
                    IntExpr.IntSub b = (IntExpr.IntSub)that;
                    num = a.item1.CompareTo(b.item1, comp);
                    if (num != 0) return num;
                    return a.item2.CompareTo(b.item2, comp);
                  }
                case 7:
                  {
                    IntExpr.IntMul a = (IntExpr.IntMul)this;
                    IntExpr.IntMul b = (IntExpr.IntMul)that;
                    num = a.item1.CompareTo(b.item1, comp);
                    if (num != 0) return num;
                    return a.item2.CompareTo(b.item2, comp);
                  }
                case 8:
                  {
                    IntExpr.IntDiv a = (IntExpr.IntDiv)this;
                    IntExpr.IntDiv b = (IntExpr.IntDiv)that;
                    num = a.item1.CompareTo(b.item1, comp);
                    if (num != 0) return num;
                    return a.item2.CompareTo(b.item2, comp);
                  }
                case 9:
                  {
                    IntExpr.IntMod a = (IntExpr.IntMod)this;
                    IntExpr.IntMod b = (IntExpr.IntMod)that;
                    num = a.item1.CompareTo(b.item1, comp);
                    if (num != 0) return num;
                    return a.item2.CompareTo(b.item2, comp);
                  }
                case 10:
                  {
                    IntExpr.IntIte a = (IntExpr.IntIte)this;
                    IntExpr.IntIte b = (IntExpr.IntIte)that;
                    // The BoolExpr field decides first, then the two IntExpr fields in order.
                    num = a.item1.CompareTo(b.item1, comp);
                    if (num != 0) return num;
                    num = a.item2.CompareTo(b.item2, comp);
                    if (num != 0) return num;
                    // The third field is reached only when the first two tie.
                    return a.item3.CompareTo(b.item3, comp);
                  }
                case 11:
                  {
                    IntExpr.IntCase a = (IntExpr.IntCase)this;
                    IntExpr.IntCase b = (IntExpr.IntCase)that;
                    // The pair lists compare element by element, each Tuple comparing its BoolExpr
                    // and then its IntExpr under the same comparer. The trailing IntExpr breaks
                    // ties.
                    num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpList<Tuple<BoolExpr, IntExpr>>>(comp, a.item1, b.item1);
                    if (num != 0) return num;
                    return a.item2.CompareTo(b.item2, comp);
                  }
                case 12:
                  {
                    IntExpr.IntNext a = (IntExpr.IntNext)this;
                    IntExpr.IntNext b = (IntExpr.IntNext)that;
                    // Single-child cases recurse straight into the wrapped IntExpr.
                    return a.item.CompareTo(b.item, comp);
                  }
                case 13:
                  {
                    IntExpr.IntCont a = (IntExpr.IntCont)this;
                    IntExpr.IntCont b = (IntExpr.IntCont)that;
                    return a.item.CompareTo(b.item, comp);
                  }
                case 14:
                  {
                    IntExpr.IntArrAcc a = (IntExpr.IntArrAcc)this;
                    IntExpr.IntArrAcc b = (IntExpr.IntArrAcc)that;
                    // The ArrExpr decides first, then the NatExpr.
                    num = a.item1.CompareTo(b.item1, comp);
                    if (num != 0) return num;
                    return a.item2.CompareTo(b.item2, comp);
                  }
                case 15:
                  {
                    IntExpr.IntTupAcc a = (IntExpr.IntTupAcc)this;
                    IntExpr.IntTupAcc b = (IntExpr.IntTupAcc)that;
                    num = a.item1.CompareTo(b.item1, comp);
                    if (num != 0) return num;
                    // Yields -1, 0 or 1 without subtracting the two ints. Item2 values 3 and 5
                    // give 0 - 1 = -1, and int.MinValue against int.MaxValue also gives -1 with no
                    // overflow.
                    return ((a.item2 > b.item2) ? 1 : 0) - ((a.item2 < b.item2) ? 1 : 0);
                  }
              }
              // Reached only for a tag with no matching case; such values compare as equal.
              return 0;
            }
            // Tags are 0–15, so the difference is small. IntConst (1) against IntTupAcc (15) gives
            // 1 - 15 = -14.
            return tag - tag2;
          }
          // A non-null value is greater than a null argument.
          return 1;
        }
        // Only reached when this is null: less than any instance, equal to null.
        return (that != null) ? -1 : 0;
      }
      /// <summary>
      /// Typed entry point using FSharp.Core's GenericComparer for nested comparisons.
      /// </summary>
      public int CompareTo(IntExpr obj)
      {
        return CompareTo(obj, LanguagePrimitives.GenericComparer);
      }
      /// <summary>
      /// Untyped IComparable entry. The cast throws for a non-IntExpr argument and forwards null.
      /// </summary>
      public int CompareTo(object obj)
      {
        return CompareTo((IntExpr)obj);
      }
      /// <summary>
      /// Structural equality: same tag and pairwise-equal fields under the given comparer. Null
      /// equals only null.
      /// </summary>
      public bool Equals(IntExpr obj, IEqualityComparer comp)
      {
        if (this != null)
        {
          if (obj != null)
          {
            // Different tags are never equal, so IntNext(x) and IntCont(x) differ.
            if (_tag == obj._tag)
            {
              switch (Tag)
              {
                case 0:
                  {
                    IntExpr.IntVar a = (IntExpr.IntVar)this;
                    IntExpr.IntVar b = (IntExpr.IntVar)obj;
                    // && short-circuits, so the option is compared only when the names match.
                    return a.item1.Equals(b.item1, comp) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<FSharpList<bool>>>(comp, a.item2, b.item2);
                  }
                case 1:
                  {
                    IntExpr.IntConst a = (IntExpr.IntConst)this;
                    IntExpr.IntConst b = (IntExpr.IntConst)obj;
                    // Bool lists are equal when they have the same length and the same elements in
                    // order.
                    return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpList<bool>>(comp, a.item, b.item);
                  }
                case 2:
                  {
                    IntExpr.IntOfNat a = (IntExpr.IntOfNat)this;
                    IntExpr.IntOfNat b = (IntExpr.IntOfNat)obj;
                    return a.item.Equals(b.item, comp);
                  }
                case 3:
                  {
                    IntExpr.IntOfBtv a = (IntExpr.IntOfBtv)this;
                    IntExpr.IntOfBtv b = (IntExpr.IntOfBtv)obj;
                    return a.item.Equals(b.item, comp);
                  }
                case 4:
                  {
                    IntExpr.IntSat a = (IntExpr.IntSat)this;
                    IntExpr.IntSat b = (IntExpr.IntSat)obj;
                    // The list is checked before the inner IntExpr, which is skipped if the lists
                    // differ.
                    return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpList<bool>>(comp, a.item1, b.item1) && a.item2.Equals(b.item2, comp);
                  }
                case 5:
                  {
                    IntExpr.IntAdd a = (IntExpr.IntAdd)this;
                    IntExpr.IntAdd b = (IntExpr.IntAdd)obj;
                    // Operands must match position by position, so IntAdd(a, b) and IntAdd(b, a)
                    // are unequal unless a equals b.
                    return a.item1.Equals(b.item1, comp) && a.item2.Equals(b.item2, comp);
                  }
                case 6:
                  {
                    IntExpr.IntSub a = (IntExpr.IntSub)this;
                    IntExpr.IntSub b = (IntExpr.IntSub)obj;
                    return a.item1.Equals(b.item1, comp) && a.item2.Equals(b.item2, comp);
                  }
                case 7:
                  {
                    IntExpr.IntMul a = (IntExpr.IntMul)this;
                    IntExpr.IntMul b = (IntExpr.IntMul)obj;
                    return a.item1.Equals(b.item1, comp) && a.item2.Equals(b.item2, comp);
                  }
                case 8:
                  {
                    IntExpr.IntDiv a = (IntExpr.IntDiv)this;
                    IntExpr.IntDiv b = (IntExpr.IntDiv)obj;
                    return a.item1.Equals(b.item1, comp) && a.item2.Equals(b.item2, comp);
                  }
                case 9:
                  {
                    IntExpr.IntMod a = (IntExpr.IntMod)this;
                    IntExpr.IntMod b = (IntExpr.IntMod)obj;
                    return a.item1.Equals(b.item1, comp) && a.item2.Equals(b.item2, comp);
                  }
                case 10:
                  {
                    IntExpr.IntIte a = (IntExpr.IntIte)this;
                    IntExpr.IntIte b = (IntExpr.IntIte)obj;
                    // All three fields must match; evaluation stops at the first mismatch.
                    return a.item1.Equals(b.item1, comp) && a.item2.Equals(b.item2, comp) && a.item3.Equals(b.item3, comp);
                  }
                case 11:
                  {
                    IntExpr.IntCase a = (IntExpr.IntCase)this;
                    IntExpr.IntCase b = (IntExpr.IntCase)obj;
                    // Pair lists must match element by element, each Tuple checking both of its
                    // parts, before the trailing IntExpr is tested.
                    return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpList<Tuple<BoolExpr, IntExpr>>>(comp, a.item1, b.item1) && a.item2.Equals(b.item2, comp);
                  }
                case 12:
                  {
                    IntExpr.IntNext a = (IntExpr.IntNext)this;
                    IntExpr.IntNext b = (IntExpr.IntNext)obj;
                    return a.item.Equals(b.item, comp);
                  }
                case 13:
                  {
                    IntExpr.IntCont a = (IntExpr.IntCont)this;
                    IntExpr.IntCont b = (IntExpr.IntCont)obj;
                    return a.item.Equals(b.item, comp);
                  }
                case 14:
                  {
                    IntExpr.IntArrAcc a = (IntExpr.IntArrAcc)this;
                    IntExpr.IntArrAcc b = (IntExpr.IntArrAcc)obj;
                    return a.item1.Equals(b.item1, comp) && a.item2.Equals(b.item2, comp);
                  }
                case 15:
                  {
                    IntExpr.IntTupAcc a = (IntExpr.IntTupAcc)this;
                    IntExpr.IntTupAcc b = (IntExpr.IntTupAcc)obj;
                    // Plain int equality on the second field, checked after the TupExpr.
                    return a.item1.Equals(b.item1, comp) && a.item2 == b.item2;
                  }
              }
              // A tag with no matching case counts as equal once the tags match.
              return true;
            }
            // Tags differ, so the values are unequal.
            return false;
          }
          // A null argument is never equal to an instance.
          return false;
        }
        // Only reached when this is null: equal just when the argument is null too.
        return obj == null;
      }
      /// <summary>
      /// Typed equality with FSharp.Core's ER comparer, passed down to every nested Equals and list
      /// comparison.
      /// </summary>
      public bool Equals(IntExpr obj)
      {
        return Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
      }
      /// <summary>
      /// Case with tag 4: a bool list followed by an IntExpr, built by NewIntSat.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class IntSat : IntExpr
      {
        /// <summary>
        /// Bool list field, compared before item2.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpList<bool> item1;
        /// <summary>
        /// Inner expression, compared only when the lists tie.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly IntExpr item2;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(IntExpr))]
        [DebuggerNonUserCode]
        internal IntSat(FSharpList<bool> item1, IntExpr item2) : base(4)
        {
          // Stored as given, with no check. The base(4) call above ties this class to Tags.IntSat.
          this.item1 = item1;
          this.item2 = item2;
        }
        /// <summary>
        /// Field 0 of case 4 for FSharp.Core reflection.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
        [DebuggerNonUserCode]
        public FSharpList<bool> Item1 => item1;
        /// <summary>
        /// Field 1 of case 4 for FSharp.Core reflection.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 4, 1)]
        [DebuggerNonUserCode]
        public IntExpr Item2 => item2;
      }
      /// <summary>
      /// Case with tag 5 holding two IntExpr operands, built by NewIntAdd.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class IntAdd : IntExpr
      {
        /// <summary>
        /// Left operand; compared and tested for equality before item2.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly IntExpr item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly IntExpr item2;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(IntExpr))]
        [DebuggerNonUserCode]
        internal IntAdd(IntExpr item1, IntExpr item2) : base(5)
        {
          // Both operands are stored as given; base(5) fixes the tag.
          this.item1 = item1;
          this.item2 = item2;
        }
        [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
        [DebuggerNonUserCode]
        public IntExpr Item1 => item1;
        [CompilationMapping(SourceConstructFlags.Field, 5, 1)]
        [DebuggerNonUserCode]
        public IntExpr Item2 => item2;
      }
      /// <summary>
      /// Case with tag 6; same two-operand shape as IntAdd, set apart only by its tag.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class IntSub : IntExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly IntExpr item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly IntExpr item2;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(IntExpr))]
        [DebuggerNonUserCode]
        internal IntSub(IntExpr item1, IntExpr item2) : base(6)
        {
          // Stored as given; base(6) fixes the tag.
          this.item1 = item1;
          this.item2 = item2;
        }
        [CompilationMapping(SourceConstructFlags.Field, 6, 0)]
        [DebuggerNonUserCode]
        public IntExpr Item1 => item1;
        [CompilationMapping(SourceConstructFlags.Field, 6, 1)]
        [DebuggerNonUserCode]
        public IntExpr Item2 => item2;
      }
      /// <summary>
      /// Case with tag 7 holding two IntExpr operands, built by NewIntMul.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class IntMul : IntExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly IntExpr item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly IntExpr item2;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(IntExpr))]
        [DebuggerNonUserCode]
        internal IntMul(IntExpr item1, IntExpr item2) : base(7)
        {
          // Stored as given; base(7) fixes the tag.
          this.item1 = item1;
          this.item2 = item2;
        }
        [CompilationMapping(SourceConstructFlags.Field, 7, 0)]
        [DebuggerNonUserCode]
        public IntExpr Item1 => item1;
        [CompilationMapping(SourceConstructFlags.Field, 7, 1)]
        [DebuggerNonUserCode]
        public IntExpr Item2 => item2;
      }
      /// <summary>
      /// Case with tag 8 holding two IntExpr operands, built by NewIntDiv.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class IntDiv : IntExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly IntExpr item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly IntExpr item2;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(IntExpr))]
        [DebuggerNonUserCode]
        internal IntDiv(IntExpr item1, IntExpr item2) : base(8)
        {
          // Stored as given, with no check on either operand; base(8) fixes the tag.
          this.item1 = item1;
          this.item2 = item2;
        }
        [CompilationMapping(SourceConstructFlags.Field, 8, 0)]
        [DebuggerNonUserCode]
        public IntExpr Item1 => item1;
        [CompilationMapping(SourceConstructFlags.Field, 8, 1)]
        [DebuggerNonUserCode]
        public IntExpr Item2 => item2;
      }
      /// <summary>
      /// Case with tag 9 holding two IntExpr operands, built by NewIntMod.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class IntMod : IntExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly IntExpr item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly IntExpr item2;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(IntExpr))]
        [DebuggerNonUserCode]
        internal IntMod(IntExpr item1, IntExpr item2) : base(9)
        {
          // Stored as given; base(9) fixes the tag.
          this.item1 = item1;
          this.item2 = item2;
        }
        [CompilationMapping(SourceConstructFlags.Field, 9, 0)]
        [DebuggerNonUserCode]
        public IntExpr Item1 => item1;
        [CompilationMapping(SourceConstructFlags.Field, 9, 1)]
        [DebuggerNonUserCode]
        public IntExpr Item2 => item2;
      }
      /// <summary>
      /// Case with tag 10: one BoolExpr and two IntExpr values, built by NewIntIte.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class IntIte : IntExpr
      {
        /// <summary>
        /// BoolExpr field, compared first; comparison recurses into BoolExpr with the same
        /// comparer.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly BoolExpr item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly IntExpr item2;
        /// <summary>
        /// Last field; reached in comparison only when item1 and item2 both tie.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly IntExpr item3;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(IntExpr))]
        [DebuggerNonUserCode]
        internal IntIte(BoolExpr item1, IntExpr item2, IntExpr item3) : base(10)
        {
          this.item1 = item1;
          this.item2 = item2;
          this.item3 = item3;
        }
        [CompilationMapping(SourceConstructFlags.Field, 10, 0)]
        [DebuggerNonUserCode]
        public BoolExpr Item1 => item1;
        [CompilationMapping(SourceConstructFlags.Field, 10, 1)]
        [DebuggerNonUserCode]
        public IntExpr Item2 => item2;
        [CompilationMapping(SourceConstructFlags.Field, 10, 2)]
        [DebuggerNonUserCode]
        public IntExpr Item3 => item3;
      }
      /// <summary>
      /// Case with tag 11: a list of (BoolExpr, IntExpr) pairs and a trailing IntExpr, built by
      /// NewIntCase.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class IntCase : IntExpr
      {
        /// <summary>
        /// Pair list compared and tested for equality as an F# list, pair by pair, before item2.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpList<Tuple<BoolExpr, IntExpr>> item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly IntExpr item2;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(IntExpr))]
        [DebuggerNonUserCode]
        internal IntCase(FSharpList<Tuple<BoolExpr, IntExpr>> item1, IntExpr item2) : base(11)
        {
          this.item1 = item1;
          // Trailing expression, consulted only after the whole pair list ties.
          this.item2 = item2;
        }
        [CompilationMapping(SourceConstructFlags.Field, 11, 0)]
        [DebuggerNonUserCode]
        public FSharpList<Tuple<BoolExpr, IntExpr>> Item1 => item1;
        [CompilationMapping(SourceConstructFlags.Field, 11, 1)]
        [DebuggerNonUserCode]
        public IntExpr Item2 => item2;
      }
      /// <summary>
      /// Case with tag 12 wrapping a single IntExpr, built by NewIntNext.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class IntNext : IntExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly IntExpr item;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(IntExpr))]
        [DebuggerNonUserCode]
        internal IntNext(IntExpr item) : base(12)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 12, 0)]
        [DebuggerNonUserCode]
        public IntExpr Item => item;
      }
      /// <summary>
      /// Case with tag 13 wrapping a single IntExpr, built by NewIntCont. Against an IntNext it
      /// always sorts higher, since 13 - 12 = 1.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class IntCont : IntExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly IntExpr item;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(IntExpr))]
        [DebuggerNonUserCode]
        internal IntCont(IntExpr item) : base(13)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 13, 0)]
        [DebuggerNonUserCode]
        public IntExpr Item => item;
      }
      /// <summary>
      /// Case with tag 14: an ArrExpr paired with a NatExpr, built by NewIntArrAcc.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class IntArrAcc : IntExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ArrExpr item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly NatExpr item2;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(IntExpr))]
        [DebuggerNonUserCode]
        internal IntArrAcc(ArrExpr item1, NatExpr item2) : base(14)
        {
          // Both fields stored as given; base(14) fixes the tag.
          this.item1 = item1;
          this.item2 = item2;
        }
        [CompilationMapping(SourceConstructFlags.Field, 14, 0)]
        [DebuggerNonUserCode]
        public ArrExpr Item1 => item1;
        [CompilationMapping(SourceConstructFlags.Field, 14, 1)]
        [DebuggerNonUserCode]
        public NatExpr Item2 => item2;
      }
      /// <summary>
      /// Case with tag 15, the highest tag, so it sorts after every other IntExpr case.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class IntTupAcc : IntExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly TupExpr item1;
        /// <summary>
        /// Plain int, compared by sign without subtraction and tested for equality with ==.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int item2;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(IntExpr))]
        [DebuggerNonUserCode]
        internal IntTupAcc(TupExpr item1, int item2) : base(15)
        {
          // Stored as given; no range check is made on item2 here.
          this.item1 = item1;
          this.item2 = item2;
        }
        [CompilationMapping(SourceConstructFlags.Field, 15, 0)]
        [DebuggerNonUserCode]
        public TupExpr Item1 => item1;
        /// <summary>
        /// Field 1 of case 15 for FSharp.Core reflection.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 15, 1)]
        [DebuggerNonUserCode]
        public int Item2 => item2;
      }
    }
  }
}
