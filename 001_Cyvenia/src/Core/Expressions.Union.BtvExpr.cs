/*
 * Implements value semantics for the BtvExpr union: structural equality, hashing and ordering,
 * plus the case tags, tests and factory functions. Every comparison method follows the same
 * pattern. It reads the integer tag of each operand and decides by the tags alone when they
 * differ. When the tags match, it casts both operands to the same case class and then handles the
 * fields in their declared order: nested expressions call their own comparer-taking overloads,
 * plain ints use direct arithmetic, and F# lists and options use FSharp.Core's generic helpers.
 * The parameterless overloads just pass in the default F# comparers.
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
    public abstract partial class BtvExpr : IEquatable<BtvExpr>, IStructuralEquatable, IComparable<BtvExpr>, IComparable, IStructuralComparable
    {
      /// <summary>
      /// These constants carry the same case numbers as the Is* properties, the CompilationMapping
      /// attributes and every switch in this class. When a case is added or renumbered, all of
      /// those places have to stay in step, or values will be compared, hashed or tested as the
      /// wrong case.
      /// </summary>
      public static class Tags
      {
        public const int BtvVar = 0;
        public const int BtvConst = 1;
        public const int BtvOfNat = 2;
        public const int BtvOfInt = 3;
        public const int BtvOfBoolTup = 4;
        public const int BtvOfBoolArr = 5;
        public const int BtvNeg = 6;
        public const int BtvConj = 7;
        public const int BtvDisj = 8;
        public const int BtvImpl = 9;
        public const int BtvEqv = 10;
        public const int BtvAppend = 11;
        public const int BtvSegment = 12;
        public const int BtvReverse = 13;
        public const int BtvReplicate = 14;
        public const int BtvZeroAdjust = 15;
        public const int BtvSignAdjust = 16;
        public const int BtvIte = 17;
        public const int BtvCase = 18;
        public const int BtvNext = 19;
        public const int BtvCont = 20;
        public const int BtvArrAcc = 21;
        public const int BtvTupAcc = 22;
      }
      /// <summary>
      /// Each Is* property compares Tag with the literal number for its case, so it is true for
      /// exactly one case. For example, IsBtvOfInt is true only when Tag is 3, which matches
      /// Tags.BtvOfInt.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsBtvOfInt => Tag == 3;
      /// <summary>
      /// Each New* factory only wraps its arguments in the nested case class and returns it typed
      /// as the base BtvExpr. It checks none of its arguments, so null lists or sub-expressions are
      /// stored as given.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
      [DebuggerNonUserCode]
      public static BtvExpr NewBtvOfBoolTup(FSharpList<BoolExpr> item) => new BtvExpr.BtvOfBoolTup(item);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsBtvOfBoolTup => Tag == 4;
      /// <summary>
      /// The first argument is stored as item1 and the int as item2. Equality, hashing and ordering
      /// all use both, so two values that differ only in the int are distinct.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
      [DebuggerNonUserCode]
      public static BtvExpr NewBtvOfBoolArr(Names.QName item1, int item2) => new BtvExpr.BtvOfBoolArr(item1, item2);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsBtvOfBoolArr => Tag == 5;
      [CompilationMapping(SourceConstructFlags.UnionCase, 6)]
      [DebuggerNonUserCode]
      public static BtvExpr NewBtvNeg(BtvExpr item) => new BtvExpr.BtvNeg(item);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsBtvNeg => Tag == 6;
      [CompilationMapping(SourceConstructFlags.UnionCase, 7)]
      [DebuggerNonUserCode]
      public static BtvExpr NewBtvConj(BtvExpr item1, BtvExpr item2) => new BtvExpr.BtvConj(item1, item2);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsBtvConj => Tag == 7;
      [CompilationMapping(SourceConstructFlags.UnionCase, 8)]
      [DebuggerNonUserCode]
      public static BtvExpr NewBtvDisj(BtvExpr item1, BtvExpr item2) => new BtvExpr.BtvDisj(item1, item2);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsBtvDisj => Tag == 8;
      [CompilationMapping(SourceConstructFlags.UnionCase, 9)]
      [DebuggerNonUserCode]
      public static BtvExpr NewBtvImpl(BtvExpr item1, BtvExpr item2) => new BtvExpr.BtvImpl(item1, item2);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsBtvImpl => Tag == 9;
      [CompilationMapping(SourceConstructFlags.UnionCase, 10)]
      [DebuggerNonUserCode]
      public static BtvExpr NewBtvEqv(BtvExpr item1, BtvExpr item2) => new BtvExpr.BtvEqv(item1, item2);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsBtvEqv => Tag == 10;
      [CompilationMapping(SourceConstructFlags.UnionCase, 11)]
      [DebuggerNonUserCode]
      public static BtvExpr NewBtvAppend(BtvExpr item1, BtvExpr item2) => new BtvExpr.BtvAppend(item1, item2);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsBtvAppend => Tag == 11;
      /// <summary>
      /// The expression is stored as item1 and the two ints as item2 and item3. Comparison orders
      /// by the expression first, then item2, then item3.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 12)]
      [DebuggerNonUserCode]
      public static BtvExpr NewBtvSegment(BtvExpr item1, int item2, int item3) => new BtvExpr.BtvSegment(item1, item2, item3);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsBtvSegment => Tag == 12;
      [CompilationMapping(SourceConstructFlags.UnionCase, 13)]
      [DebuggerNonUserCode]
      public static BtvExpr NewBtvReverse(BtvExpr item) => new BtvExpr.BtvReverse(item);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsBtvReverse => Tag == 13;
      [CompilationMapping(SourceConstructFlags.UnionCase, 14)]
      [DebuggerNonUserCode]
      public static BtvExpr NewBtvReplicate(BoolExpr item1, int item2) => new BtvExpr.BtvReplicate(item1, item2);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsBtvReplicate => Tag == 14;
      /// <summary>
      /// Unlike most cases, the int comes first here (item1) and the expression second (item2). As
      /// a result, ordering checks the int before the nested expression.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 15)]
      [DebuggerNonUserCode]
      public static BtvExpr NewBtvZeroAdjust(int item1, BtvExpr item2) => new BtvExpr.BtvZeroAdjust(item1, item2);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsBtvZeroAdjust => Tag == 15;
      [CompilationMapping(SourceConstructFlags.UnionCase, 16)]
      [DebuggerNonUserCode]
      public static BtvExpr NewBtvSignAdjust(int item1, BtvExpr item2) => new BtvExpr.BtvSignAdjust(item1, item2);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsBtvSignAdjust => Tag == 16;
      [CompilationMapping(SourceConstructFlags.UnionCase, 17)]
      [DebuggerNonUserCode]
      public static BtvExpr NewBtvIte(BoolExpr item1, BtvExpr item2, BtvExpr item3) => new BtvExpr.BtvIte(item1, item2, item3);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsBtvIte => Tag == 17;
      /// <summary>
      /// The list of condition/expression pairs is item1 and the trailing expression is item2.
      /// Equality and ordering check the whole list before they look at item2.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 18)]
      [DebuggerNonUserCode]
      public static BtvExpr NewBtvCase(FSharpList<Tuple<BoolExpr, BtvExpr>> item1, BtvExpr item2) => new BtvExpr.BtvCase(item1, item2);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsBtvCase => Tag == 18;
      [CompilationMapping(SourceConstructFlags.UnionCase, 19)]
      [DebuggerNonUserCode]
      public static BtvExpr NewBtvNext(BtvExpr item) => new BtvExpr.BtvNext(item);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsBtvNext => Tag == 19;
      [CompilationMapping(SourceConstructFlags.UnionCase, 20)]
      [DebuggerNonUserCode]
      public static BtvExpr NewBtvCont(BtvExpr item) => new BtvExpr.BtvCont(item);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsBtvCont => Tag == 20;
      [CompilationMapping(SourceConstructFlags.UnionCase, 21)]
      [DebuggerNonUserCode]
      public static BtvExpr NewBtvArrAcc(ArrExpr item1, NatExpr item2) => new BtvExpr.BtvArrAcc(item1, item2);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsBtvArrAcc => Tag == 21;
      [CompilationMapping(SourceConstructFlags.UnionCase, 22)]
      [DebuggerNonUserCode]
      public static BtvExpr NewBtvTupAcc(TupExpr item1, int item2) => new BtvExpr.BtvTupAcc(item1, item2);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsBtvTupAcc => Tag == 22;
      /// <summary>
      /// Tag returns the stored _tag and is the value that every switch in this class dispatches
      /// on.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public int Tag => _tag;
      /// <summary>
      /// Provides the debugger's display text. It formats the value with F#'s structured printf
      /// specifier %+0.8A.
      /// </summary>
      [SpecialName, DebuggerNonUserCode]
      internal object __DebugDisplay()
      {
        // Builds an F# format function for BtvExpr and applies it to this instance to get the
        // string.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<BtvExpr, string>>(new PrintfFormat<FSharpFunc<BtvExpr, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
      }
      /// <summary>
      /// Orders two BtvExpr values, first by case tag and then field by field within the same case.
      /// The result is negative, zero or positive. The comp argument is passed down to nested
      /// expressions and to the generic list and option comparisons, so one comparer governs the
      /// whole tree.
      /// </summary>
      public int CompareTo(object obj, IComparer comp)
      {
        // This is a direct cast, so a non-null argument that is not a BtvExpr throws
        // InvalidCastException. A null argument becomes a null that.
        BtvExpr that = (BtvExpr)obj;
        if (this != null)
        {
          // A non-null value compared with null returns 1 further down, so null always sorts
          // before any expression.
          if (that != null)
          {
            int tag = _tag;
            int tag2 = that._tag;
            // The fields are compared only when both values are the same case. Otherwise the tag
            // difference below decides the order.
            if (tag == tag2)
            {
              int num;
              switch (Tag)
              {
                case 0:
                  {
                    BtvExpr.BtvVar a = (BtvExpr.BtvVar)this;
                    BtvExpr.BtvVar b = (BtvExpr.BtvVar)that;
                    // For BtvVar the first field decides the order. The optional int is consulted
                    // only when the first fields compare equal.
                    num = a.item1.CompareTo(b.item1, comp);
                    if (num != 0) return num;
                    // FSharp.Core's generic comparison orders the FSharpOption<int> values. Under
                    // F# option ordering, None sorts before Some.
                    return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<int>>(comp, a.item2, b.item2);
                  }
                case 1:
                  {
                    BtvExpr.BtvConst a = (BtvExpr.BtvConst)this;
                    BtvExpr.BtvConst b = (BtvExpr.BtvConst)that;
                    // The bool lists are compared element by element with the generic comparer, so
                    // the first differing position decides the order.
                    return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpList<bool>>(comp, a.item, b.item);
                  }
                case 2:
                  {
                    BtvExpr.BtvOfNat a = (BtvExpr.BtvOfNat)this;
                    BtvExpr.BtvOfNat b = (BtvExpr.BtvOfNat)that;
                    num = a.item1.CompareTo(b.item1, comp);
                    if (num != 0) return num;
                    // The int fields are compared as (a > b) - (a < b), which yields only -1, 0 or
                    // 1 and cannot overflow. For example, a.item2 = 3 and b.item2 = 5 gives 0 - 1
                    // = -1, whereas a raw subtraction could wrap around for extreme values.
                    return ((a.item2 > b.item2) ? 1 : 0) - ((a.item2 < b.item2) ? 1 : 0);
                  }
                case 3:
                  {
                    BtvExpr.BtvOfInt a = (BtvExpr.BtvOfInt)this;
                    BtvExpr.BtvOfInt b = (BtvExpr.BtvOfInt)that;
                    num = a.item1.CompareTo(b.item1, comp);
                    if (num != 0) return num;
                    return ((a.item2 > b.item2) ? 1 : 0) - ((a.item2 < b.item2) ? 1 : 0);
                  }
                case 4:
                  {
                    BtvExpr.BtvOfBoolTup a = (BtvExpr.BtvOfBoolTup)this;
                    BtvExpr.BtvOfBoolTup b = (BtvExpr.BtvOfBoolTup)that;
                    // The lists of BoolExpr are compared element by element through the generic
                    // helper, and each element uses its own comparison with the same comp.
                    return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpList<BoolExpr>>(comp, a.item, b.item);
                  }
                case 5:
                  {
                    BtvExpr.BtvOfBoolArr a = (BtvExpr.BtvOfBoolArr)this;
                    BtvExpr.BtvOfBoolArr b = (BtvExpr.BtvOfBoolArr)that;
                    num = a.item1.CompareTo(b.item1, comp);
                    if (num != 0) return num;
                    return ((a.item2 > b.item2) ? 1 : 0) - ((a.item2 < b.item2) ? 1 : 0);
                  }
                case 6:
                  {
                    BtvExpr.BtvNeg a = (BtvExpr.BtvNeg)this;
                    BtvExpr.BtvNeg b = (BtvExpr.BtvNeg)that;
                    // Single-field cases delegate the whole result to the nested expression's
                    // comparison.
                    return a.item.CompareTo(b.item, comp);
                  }
                case 7:
                  {
                    BtvExpr.BtvConj a = (BtvExpr.BtvConj)this;
                    BtvExpr.BtvConj b = (BtvExpr.BtvConj)that;
                    // Two-expression cases are ordered lexicographically: item2 is compared only
                    // when item1 compares equal.
                    num = a.item1.CompareTo(b.item1, comp);
                    if (num != 0) return num;
                    return a.item2.CompareTo(b.item2, comp);
                  }
                case 8:
                  {
                    BtvExpr.BtvDisj a = (BtvExpr.BtvDisj)this;
                    BtvExpr.BtvDisj b = (BtvExpr.BtvDisj)that;
                    num = a.item1.CompareTo(b.item1, comp);
                    if (num != 0) return num;
                    return a.item2.CompareTo(b.item2, comp);
                  }
                case 9:
                  {
                    BtvExpr.BtvImpl a = (BtvExpr.BtvImpl)this;
                    BtvExpr.BtvImpl b = (BtvExpr.BtvImpl)that;
                    num = a.item1.CompareTo(b.item1, comp);
                    if (num != 0) return num;
                    return a.item2.CompareTo(b.item2, comp);
                  }
                case 10:
                  {
                    BtvExpr.BtvEqv a = (BtvExpr.BtvEqv)this;
                    BtvExpr.BtvEqv b = (BtvExpr.BtvEqv)that;
                    num = a.item1.CompareTo(b.item1, comp);
                    if (num != 0) return num;
                    return a.item2.CompareTo(b.item2, comp);
                  }
                case 11:
                  {
                    BtvExpr.BtvAppend a = (BtvExpr.BtvAppend)this;
                    BtvExpr.BtvAppend b = (BtvExpr.BtvAppend)that;
                    num = a.item1.CompareTo(b.item1, comp);
                    if (num != 0) return num;
                    return a.item2.CompareTo(b.item2, comp);
                  }
                case 12:
                  {
                    BtvExpr.BtvSegment a = (BtvExpr.BtvSegment)this;
                    BtvExpr.BtvSegment b = (BtvExpr.BtvSegment)that;
                    num = a.item1.CompareTo(b.item1, comp);
                    if (num != 0) return num;
                    // BtvSegment is ordered by three keys: the expression, then item2, then item3.
                    // Each int key uses the same overflow-free -1/0/1 form.
                    num = ((a.item2 > b.item2) ? 1 : 0) - ((a.item2 < b.item2) ? 1 : 0);
                    if (num != 0) return num;
                    return ((a.item3 > b.item3) ? 1 : 0) - ((a.item3 < b.item3) ? 1 : 0);
                  }
                case 13:
                  {
                    BtvExpr.BtvReverse a = (BtvExpr.BtvReverse)this;
                    BtvExpr.BtvReverse b = (BtvExpr.BtvReverse)that;
                    return a.item.CompareTo(b.item, comp);
                  }
                case 14:
                  {
                    BtvExpr.BtvReplicate a = (BtvExpr.BtvReplicate)this;
                    BtvExpr.BtvReplicate b = (BtvExpr.BtvReplicate)that;
                    num = a.item1.CompareTo(b.item1, comp);
                    if (num != 0) return num;
                    return ((a.item2 > b.item2) ? 1 : 0) - ((a.item2 < b.item2) ? 1 : 0);
                  }
                case 15:
                  {
                    BtvExpr.BtvZeroAdjust a = (BtvExpr.BtvZeroAdjust)this;
                    BtvExpr.BtvZeroAdjust b = (BtvExpr.BtvZeroAdjust)that;
                    // Here the int field is compared before the nested expression, following this
                    // case's field order.
                    num = ((a.item1 > b.item1) ? 1 : 0) - ((a.item1 < b.item1) ? 1 : 0);
                    if (num != 0) return num;
                    return a.item2.CompareTo(b.item2, comp);
                  }
                case 16:
                  {
                    BtvExpr.BtvSignAdjust a = (BtvExpr.BtvSignAdjust)this;
                    BtvExpr.BtvSignAdjust b = (BtvExpr.BtvSignAdjust)that;
                    num = ((a.item1 > b.item1) ? 1 : 0) - ((a.item1 < b.item1) ? 1 : 0);
                    if (num != 0) return num;
                    return a.item2.CompareTo(b.item2, comp);
                  }
                case 17:
                  {
                    BtvExpr.BtvIte a = (BtvExpr.BtvIte)this;
                    BtvExpr.BtvIte b = (BtvExpr.BtvIte)that;
                    // BtvIte compares the BoolExpr condition first, then the two branch
                    // expressions in order.
                    num = a.item1.CompareTo(b.item1, comp);
                    if (num != 0) return num;
                    num = a.item2.CompareTo(b.item2, comp);
                    if (num != 0) return num;
                    return a.item3.CompareTo(b.item3, comp);
                  }
                case 18:
                  {
                    BtvExpr.BtvCase a = (BtvExpr.BtvCase)this;
                    BtvExpr.BtvCase b = (BtvExpr.BtvCase)that;
                    // The pair list is compared through the generic helper, which compares the
                    // tuples element by element. Inside each tuple it compares the BoolExpr first
                    // and then the BtvExpr.
                    num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpList<Tuple<BoolExpr, BtvExpr>>>(comp, a.item1, b.item1);
                    if (num != 0) return num;
                    return a.item2.CompareTo(b.item2, comp);
                  }
                case 19:
                  {
                    BtvExpr.BtvNext a = (BtvExpr.BtvNext)this;
                    BtvExpr.BtvNext b = (BtvExpr.BtvNext)that;
                    return a.item.CompareTo(b.item, comp);
                  }
                case 20:
                  {
                    BtvExpr.BtvCont a = (BtvExpr.BtvCont)this;
                    BtvExpr.BtvCont b = (BtvExpr.BtvCont)that;
                    return a.item.CompareTo(b.item, comp);
                  }
                case 21:
                  {
                    BtvExpr.BtvArrAcc a = (BtvExpr.BtvArrAcc)this;
                    BtvExpr.BtvArrAcc b = (BtvExpr.BtvArrAcc)that;
                    // The ArrExpr and NatExpr fields use their own comparer-taking CompareTo, and
                    // the second is consulted only when the first is equal.
                    num = a.item1.CompareTo(b.item1, comp);
                    if (num != 0) return num;
                    return a.item2.CompareTo(b.item2, comp);
                  }
                case 22:
                  {
                    BtvExpr.BtvTupAcc a = (BtvExpr.BtvTupAcc)this;
                    BtvExpr.BtvTupAcc b = (BtvExpr.BtvTupAcc)that;
                    num = a.item1.CompareTo(b.item1, comp);
                    if (num != 0) return num;
                    return ((a.item2 > b.item2) ? 1 : 0) - ((a.item2 < b.item2) ? 1 : 0);
                  }
              }
              // This is reached only for a tag outside 0 to 22, because every valid case returns
              // inside the switch. Such values compare as equal.
              return 0;
            }
            // Different cases are ordered by tag number. For example, a BtvConst (tag 1) compared
            // with a BtvNeg (tag 6) returns 1 - 6 = -5, so every BtvConst sorts before every
            // BtvNeg. The result is the raw difference, not just -1 or 1.
            return tag - tag2;
          }
          // The receiver is non-null but the argument is null, so the receiver sorts after it.
          return 1;
        }
        // This is reached only if the receiver reference is null. It returns 0 when both are null
        // and -1 otherwise.
        return (that != null) ? -1 : 0;
      }
      /// <summary>
      /// The typed overload uses F#'s default generic comparer for every nested comparison.
      /// </summary>
      public int CompareTo(BtvExpr obj)
      {
        return CompareTo(obj, LanguagePrimitives.GenericComparer);
      }
      /// <summary>
      /// This non-generic overload casts directly, so a non-null object of another type throws
      /// InvalidCastException instead of returning a result.
      /// </summary>
      public int CompareTo(object obj)
      {
        return CompareTo((BtvExpr)obj);
      }
      /// <summary>
      /// Computes a structural hash. It seeds the running value with the case tag and then folds in
      /// the fields from the last declared field to the first. The same comp is passed to nested
      /// expressions and to the generic list and option hashing. The fields are the same ones
      /// Equals compares, so equal values hash alike under a matching comparer.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp)
      {
        if (this != null)
        {
          // The result stays 0 only for a tag outside the known cases, because every case in the
          // switch returns its own hash.
          int num = 0;
          switch (Tag)
          {
            case 0:
              {
                BtvExpr.BtvVar a = (BtvExpr.BtvVar)this;
                // Seeding with the tag keeps, for example, a BtvNeg and a BtvReverse that wrap the
                // same expression from sharing a hash.
                num = 0;
                // Each step computes num = C + (fieldHash + (num << 6) + (num >> 2)), where C is
                // the constant written here. The arithmetic is unchecked int arithmetic, so
                // overflow wraps silently. For example, with seed 0 the shifted part is 0, so num
                // becomes C plus the option's hash.
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<int>>(comp, a.item2) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (a.item1.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 1:
              {
                BtvExpr.BtvConst a = (BtvExpr.BtvConst)this;
                num = 1;
                // With seed 1, (1 << 6) + (1 >> 2) is 64 + 0 = 64, so the result is C + listHash +
                // 64.
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpList<bool>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 2:
              {
                BtvExpr.BtvOfNat a = (BtvExpr.BtvOfNat)this;
                num = 2;
                // Plain int fields are added to the hash directly. For example, with seed 2, (2 <<
                // 6) + (2 >> 2) is 128 + 0 = 128, so this step gives C + item2 + 128. The result
                // then feeds the item1 step.
                num = -1640531527 + (a.item2 + ((num << 6) + (num >> 2)));
                num = -1640531527 + (a.item1.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 3:
              {
                BtvExpr.BtvOfInt a = (BtvExpr.BtvOfInt)this;
                num = 3;
                num = -1640531527 + (a.item2 + ((num << 6) + (num >> 2)));
                num = -1640531527 + (a.item1.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 4:
              {
                BtvExpr.BtvOfBoolTup a = (BtvExpr.BtvOfBoolTup)this;
                num = 4;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpList<BoolExpr>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 5:
              {
                BtvExpr.BtvOfBoolArr a = (BtvExpr.BtvOfBoolArr)this;
                num = 5;
                num = -1640531527 + (a.item2 + ((num << 6) + (num >> 2)));
                num = -1640531527 + (a.item1.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 6:
              {
                BtvExpr.BtvNeg a = (BtvExpr.BtvNeg)this;
                num = 6;
                // With seed 6, (6 << 6) + (6 >> 2) is 384 + 1 = 385, so a BtvNeg hashes to C +
                // innerHash + 385.
                num = -1640531527 + (a.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 7:
              {
                BtvExpr.BtvConj a = (BtvExpr.BtvConj)this;
                num = 7;
                // item2 is folded in before item1. The shift mixing makes the hash depend on that
                // order, so swapping the operands of a binary case usually changes the hash.
                num = -1640531527 + (a.item2.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (a.item1.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 8:
              {
                BtvExpr.BtvDisj a = (BtvExpr.BtvDisj)this;
                num = 8;
                num = -1640531527 + (a.item2.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (a.item1.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 9:
              {
                BtvExpr.BtvImpl a = (BtvExpr.BtvImpl)this;
                num = 9;
                num = -1640531527 + (a.item2.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (a.item1.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 10:
              {
                BtvExpr.BtvEqv a = (BtvExpr.BtvEqv)this;
                num = 10;
                num = -1640531527 + (a.item2.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (a.item1.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 11:
              {
                BtvExpr.BtvAppend a = (BtvExpr.BtvAppend)this;
                num = 11;
                num = -1640531527 + (a.item2.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (a.item1.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 12:
              {
                BtvExpr.BtvSegment a = (BtvExpr.BtvSegment)this;
                num = 12;
                // Segment folds in item3, then item2, then the expression, which is the reverse of
                // the order the comparison uses.
                num = -1640531527 + (a.item3 + ((num << 6) + (num >> 2)));
                num = -1640531527 + (a.item2 + ((num << 6) + (num >> 2)));
                num = -1640531527 + (a.item1.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 13:
              {
                BtvExpr.BtvReverse a = (BtvExpr.BtvReverse)this;
                num = 13;
                num = -1640531527 + (a.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 14:
              {
                BtvExpr.BtvReplicate a = (BtvExpr.BtvReplicate)this;
                num = 14;
                num = -1640531527 + (a.item2 + ((num << 6) + (num >> 2)));
                num = -1640531527 + (a.item1.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 15:
              {
                BtvExpr.BtvZeroAdjust a = (BtvExpr.BtvZeroAdjust)this;
                num = 15;
                num = -1640531527 + (a.item2.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                // Here the int field is folded in last, after the nested expression, because it is
                // this case's first field.
                num = -1640531527 + (a.item1 + ((num << 6) + (num >> 2)));
                return num;
              }
            case 16:
              {
                BtvExpr.BtvSignAdjust a = (BtvExpr.BtvSignAdjust)this;
                num = 16;
                num = -1640531527 + (a.item2.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (a.item1 + ((num << 6) + (num >> 2)));
                return num;
              }
            case 17:
              {
                BtvExpr.BtvIte a = (BtvExpr.BtvIte)this;
                num = 17;
                // BtvIte folds the else branch, then the then branch, then the condition, each
                // with this BtvExpr's comparer.
                num = -1640531527 + (a.item3.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (a.item2.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (a.item1.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 18:
              {
                BtvExpr.BtvCase a = (BtvExpr.BtvCase)this;
                num = 18;
                num = -1640531527 + (a.item2.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                // The pair list is hashed by the generic helper, which hashes each tuple from its
                // BoolExpr and BtvExpr parts.
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpList<Tuple<BoolExpr, BtvExpr>>>(comp, a.item1) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 19:
              {
                BtvExpr.BtvNext a = (BtvExpr.BtvNext)this;
                num = 19;
                num = -1640531527 + (a.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 20:
              {
                BtvExpr.BtvCont a = (BtvExpr.BtvCont)this;
                num = 20;
                num = -1640531527 + (a.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 21:
              {
                BtvExpr.BtvArrAcc a = (BtvExpr.BtvArrAcc)this;
                num = 21;
                num = -1640531527 + (a.item2.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (a.item1.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 22:
              {
                BtvExpr.BtvTupAcc a = (BtvExpr.BtvTupAcc)this;
                num = 22;
                num = -1640531527 + (a.item2 + ((num << 6) + (num >> 2)));
                num = -1640531527 + (a.item1.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
          }
        }
        // Only a null receiver or a tag outside the switch reaches this point, and both hash to 0.
        return 0;
      }
      /// <summary>
      /// The override is sealed, so the case classes cannot replace it. It hashes with F#'s default
      /// generic equality comparer.
      /// </summary>
      public sealed override int GetHashCode()
      {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }
      /// <summary>
      /// Tests structural equality. It needs the same case tag, and then each field must be equal
      /// under comp, with the fields checked in declared order and stopping at the first mismatch.
      /// </summary>
      public bool Equals(BtvExpr obj, IEqualityComparer comp)
      {
        if (this != null)
        {
          if (obj != null)
          {
            // Values of different cases are never equal, even when they hold identical fields.
            if (_tag == obj._tag)
            {
              switch (Tag)
              {
                case 0:
                  {
                    BtvExpr.BtvVar a = (BtvExpr.BtvVar)this;
                    BtvExpr.BtvVar b = (BtvExpr.BtvVar)obj;
                    // The option fields are compared with the generic helper, so None equals only
                    // None, and two Some values are equal only when they hold the same int.
                    return a.item1.Equals(b.item1, comp) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<int>>(comp, a.item2, b.item2);
                  }
                case 1:
                  {
                    BtvExpr.BtvConst a = (BtvExpr.BtvConst)this;
                    BtvExpr.BtvConst b = (BtvExpr.BtvConst)obj;
                    return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpList<bool>>(comp, a.item, b.item);
                  }
                case 2:
                  {
                    BtvExpr.BtvOfNat a = (BtvExpr.BtvOfNat)this;
                    BtvExpr.BtvOfNat b = (BtvExpr.BtvOfNat)obj;
                    // The int fields are compared with ==. The nested expression is checked first,
                    // and && skips the int test once the expression differs.
                    return a.item1.Equals(b.item1, comp) && a.item2 == b.item2;
                  }
                case 3:
                  {
                    BtvExpr.BtvOfInt a = (BtvExpr.BtvOfInt)this;
                    BtvExpr.BtvOfInt b = (BtvExpr.BtvOfInt)obj;
                    return a.item1.Equals(b.item1, comp) && a.item2 == b.item2;
                  }
                case 4:
                  {
                    BtvExpr.BtvOfBoolTup a = (BtvExpr.BtvOfBoolTup)this;
                    BtvExpr.BtvOfBoolTup b = (BtvExpr.BtvOfBoolTup)obj;
                    // The lists must have the same length and be equal element by element under
                    // comp, as checked by the generic helper.
                    return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpList<BoolExpr>>(comp, a.item, b.item);
                  }
                case 5:
                  {
                    BtvExpr.BtvOfBoolArr a = (BtvExpr.BtvOfBoolArr)this;
                    BtvExpr.BtvOfBoolArr b = (BtvExpr.BtvOfBoolArr)obj;
                    return a.item1.Equals(b.item1, comp) && a.item2 == b.item2;
                  }
                case 6:
                  {
                    BtvExpr.BtvNeg a = (BtvExpr.BtvNeg)this;
                    BtvExpr.BtvNeg b = (BtvExpr.BtvNeg)obj;
                    return a.item.Equals(b.item, comp);
                  }
                case 7:
                  {
                    BtvExpr.BtvConj a = (BtvExpr.BtvConj)this;
                    BtvExpr.BtvConj b = (BtvExpr.BtvConj)obj;
                    return a.item1.Equals(b.item1, comp) && a.item2.Equals(b.item2, comp);
                  }
                case 8:
                  {
                    BtvExpr.BtvDisj a = (BtvExpr.BtvDisj)this;
                    BtvExpr.BtvDisj b = (BtvExpr.BtvDisj)obj;
                    return a.item1.Equals(b.item1, comp) && a.item2.Equals(b.item2, comp);
                  }
                case 9:
                  {
                    BtvExpr.BtvImpl a = (BtvExpr.BtvImpl)this;
                    BtvExpr.BtvImpl b = (BtvExpr.BtvImpl)obj;
                    return a.item1.Equals(b.item1, comp) && a.item2.Equals(b.item2, comp);
                  }
                case 10:
                  {
                    BtvExpr.BtvEqv a = (BtvExpr.BtvEqv)this;
                    BtvExpr.BtvEqv b = (BtvExpr.BtvEqv)obj;
                    return a.item1.Equals(b.item1, comp) && a.item2.Equals(b.item2, comp);
                  }
                case 11:
                  {
                    BtvExpr.BtvAppend a = (BtvExpr.BtvAppend)this;
                    BtvExpr.BtvAppend b = (BtvExpr.BtvAppend)obj;
                    return a.item1.Equals(b.item1, comp) && a.item2.Equals(b.item2, comp);
                  }
                case 12:
                  {
                    BtvExpr.BtvSegment a = (BtvExpr.BtvSegment)this;
                    BtvExpr.BtvSegment b = (BtvExpr.BtvSegment)obj;
                    // BtvSegment is equal only when the expression and both int fields match.
                    return a.item1.Equals(b.item1, comp) && a.item2 == b.item2 && a.item3 == b.item3;
                  }
                case 13:
                  {
                    BtvExpr.BtvReverse a = (BtvExpr.BtvReverse)this;
                    BtvExpr.BtvReverse b = (BtvExpr.BtvReverse)obj;
                    return a.item.Equals(b.item, comp);
                  }
                case 14:
                  {
                    BtvExpr.BtvReplicate a = (BtvExpr.BtvReplicate)this;
                    BtvExpr.BtvReplicate b = (BtvExpr.BtvReplicate)obj;
                    return a.item1.Equals(b.item1, comp) && a.item2 == b.item2;
                  }
                case 15:
                  {
                    BtvExpr.BtvZeroAdjust a = (BtvExpr.BtvZeroAdjust)this;
                    BtvExpr.BtvZeroAdjust b = (BtvExpr.BtvZeroAdjust)obj;
                    return a.item1 == b.item1 && a.item2.Equals(b.item2, comp);
                  }
                case 16:
                  {
                    BtvExpr.BtvSignAdjust a = (BtvExpr.BtvSignAdjust)this;
                    BtvExpr.BtvSignAdjust b = (BtvExpr.BtvSignAdjust)obj;
                    return a.item1 == b.item1 && a.item2.Equals(b.item2, comp);
                  }
                case 17:
                  {
                    BtvExpr.BtvIte a = (BtvExpr.BtvIte)this;
                    BtvExpr.BtvIte b = (BtvExpr.BtvIte)obj;
                    return a.item1.Equals(b.item1, comp) && a.item2.Equals(b.item2, comp) && a.item3.Equals(b.item3, comp);
                  }
                case 18:
                  {
                    BtvExpr.BtvCase a = (BtvExpr.BtvCase)this;
                    BtvExpr.BtvCase b = (BtvExpr.BtvCase)obj;
                    // The pair list is checked in full before the trailing expression. Lists of
                    // different lengths are never equal.
                    return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpList<Tuple<BoolExpr, BtvExpr>>>(comp, a.item1, b.item1) && a.item2.Equals(b.item2, comp);
                  }
                case 19:
                  {
                    BtvExpr.BtvNext a = (BtvExpr.BtvNext)this;
                    BtvExpr.BtvNext b = (BtvExpr.BtvNext)obj;
                    return a.item.Equals(b.item, comp);
                  }
                case 20:
                  {
                    BtvExpr.BtvCont a = (BtvExpr.BtvCont)this;
                    BtvExpr.BtvCont b = (BtvExpr.BtvCont)obj;
                    return a.item.Equals(b.item, comp);
                  }
                case 21:
                  {
                    BtvExpr.BtvArrAcc a = (BtvExpr.BtvArrAcc)this;
                    BtvExpr.BtvArrAcc b = (BtvExpr.BtvArrAcc)obj;
                    return a.item1.Equals(b.item1, comp) && a.item2.Equals(b.item2, comp);
                  }
                case 22:
                  {
                    BtvExpr.BtvTupAcc a = (BtvExpr.BtvTupAcc)this;
                    BtvExpr.BtvTupAcc b = (BtvExpr.BtvTupAcc)obj;
                    return a.item1.Equals(b.item1, comp) && a.item2 == b.item2;
                  }
              }
              // This is reached only for a tag outside the known cases. Two such values with the
              // same tag are treated as equal.
              return true;
            }
            // The tags differ, so the values are different cases and not equal.
            return false;
          }
          // A non-null receiver is never equal to null.
          return false;
        }
        // This is reached only for a null receiver. It is true only when the argument is also
        // null.
        return obj == null;
      }
      /// <summary>
      /// Unlike CompareTo(object), this uses a safe cast, so null and objects of other types both
      /// return false without throwing.
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp)
      {
        BtvExpr that = obj as BtvExpr;
        if (that != null)
        {
          return Equals(that, comp);
        }
        return false;
      }
      /// <summary>
      /// Typed equality uses F#'s ER comparer for every nested comparison, while GetHashCode() uses
      /// the default generic equality comparer.
      /// </summary>
      public bool Equals(BtvExpr obj)
      {
        return Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
      }
      public partial class BtvZeroAdjust : BtvExpr
      {
      }
    }
  }
}
