/*
 * Models real-valued expressions as a closed set of nineteen cases. Each case is a nested subclass
 * of the abstract RealExpr that keeps its operands in readonly fields and passes a fixed integer
 * tag to the base constructor. Callers build values through the static New* factories, test the
 * case with the Is* properties or Tag, and then cast to the nested class to read Item, Item1 and
 * so on. Ordering, hashing and equality each switch on the shared tag first and then walk the
 * operands of the matching case, recursing into child expressions. The tag numbers in Tags, the
 * factory attributes, the constructors and the three switch statements must stay in step.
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
    public abstract partial class RealExpr : IEquatable<RealExpr>, IStructuralEquatable, IComparable<RealExpr>, IComparable, IStructuralComparable
    {
      /// <summary>
      /// Case index of this value. The subclass constructor sets it once, and Tag reads it, so it
      /// decides which branch every switch below takes and which nested class a cast may target.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly int _tag;
      /// <summary>
      /// Tells the trimmer to keep the fields, properties and nested case classes of RealExpr, so
      /// code that reaches them through reflection, such as the %A formatting in __DebugDisplay,
      /// still finds them in a trimmed build.
      /// </summary>
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(RealExpr))]
      [DebuggerNonUserCode]
      internal RealExpr(int _tag)
      {
        // The constructor is internal, so only case classes in this assembly choose a tag. Nothing
        // in this type changes the tag after construction.
        this._tag = _tag;
      }
      /// <summary>
      /// These constants repeat the numbers hard-coded in the factories' CompilationMapping
      /// attributes, the subclasses' base(...) calls and the switch cases. If one is changed
      /// without the others, Is* checks, casts and ordering stop agreeing.
      /// </summary>
      public static class Tags
      {
        /// <summary>
        /// For example, IsRealVar compares Tag with 0, the same value RealVar's constructor passes
        /// to base(0).
        /// </summary>
        public const int RealVar = 0;
        public const int RealConst = 1;
        public const int RealOfNat = 2;
        public const int RealOfInt = 3;
        public const int RealAdd = 4;
        public const int RealSub = 5;
        public const int RealMul = 6;
        public const int RealDiv = 7;
        public const int RealDrv = 8;
        public const int RealSin = 9;
        public const int RealCos = 10;
        public const int RealExp = 11;
        public const int RealLog2 = 12;
        public const int RealIte = 13;
        public const int RealCase = 14;
        public const int RealNext = 15;
        public const int RealCont = 16;
        public const int RealArrAcc = 17;
        public const int RealTupAcc = 18;
      }
      /// <summary>
      /// Each factory returns the base type, so callers hold a RealExpr and must check the case
      /// before casting. The UnionCase index in the attribute has to match the tag the constructor
      /// passes.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
      [DebuggerNonUserCode]
      public static RealExpr NewRealVar(Names.QName item) => new RealExpr.RealVar(item);
      /// <summary>
      /// A true result from any Is* property means the cast to the matching nested class will
      /// succeed, because each tag is produced by exactly one constructor.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsRealVar => Tag == 0;
      /// <summary>
      /// RealConst keeps a raw double. Its ordering, hashing and equality go through the F# generic
      /// primitives with the caller's comparer rather than through double's own methods.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
      [DebuggerNonUserCode]
      public static RealExpr NewRealConst(double item) => new RealExpr.RealConst(item);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsRealConst => Tag == 1;
      [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
      [DebuggerNonUserCode]
      public static RealExpr NewRealOfNat(NatExpr item) => new RealExpr.RealOfNat(item);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsRealOfNat => Tag == 2;
      [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
      [DebuggerNonUserCode]
      public static RealExpr NewRealOfInt(IntExpr item) => new RealExpr.RealOfInt(item);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsRealOfInt => Tag == 3;
      /// <summary>
      /// Binary cases keep operand order. RealAdd(a, b) and RealAdd(b, a) are different values
      /// under Equals and CompareTo unless a equals b.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
      [DebuggerNonUserCode]
      public static RealExpr NewRealAdd(RealExpr item1, RealExpr item2) => new RealExpr.RealAdd(item1, item2);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsRealAdd => Tag == 4;
      [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
      [DebuggerNonUserCode]
      public static RealExpr NewRealSub(RealExpr item1, RealExpr item2) => new RealExpr.RealSub(item1, item2);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsRealSub => Tag == 5;
      [CompilationMapping(SourceConstructFlags.UnionCase, 6)]
      [DebuggerNonUserCode]
      public static RealExpr NewRealMul(RealExpr item1, RealExpr item2) => new RealExpr.RealMul(item1, item2);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsRealMul => Tag == 6;
      [CompilationMapping(SourceConstructFlags.UnionCase, 7)]
      [DebuggerNonUserCode]
      public static RealExpr NewRealDiv(RealExpr item1, RealExpr item2) => new RealExpr.RealDiv(item1, item2);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsRealDiv => Tag == 7;
      [CompilationMapping(SourceConstructFlags.UnionCase, 8)]
      [DebuggerNonUserCode]
      public static RealExpr NewRealDrv(RealExpr item) => new RealExpr.RealDrv(item);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsRealDrv => Tag == 8;
      [CompilationMapping(SourceConstructFlags.UnionCase, 9)]
      [DebuggerNonUserCode]
      public static RealExpr NewRealSin(RealExpr item) => new RealExpr.RealSin(item);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsRealSin => Tag == 9;
      [CompilationMapping(SourceConstructFlags.UnionCase, 10)]
      [DebuggerNonUserCode]
      public static RealExpr NewRealCos(RealExpr item) => new RealExpr.RealCos(item);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsRealCos => Tag == 10;
      [CompilationMapping(SourceConstructFlags.UnionCase, 11)]
      [DebuggerNonUserCode]
      public static RealExpr NewRealExp(RealExpr item1, RealExpr item2) => new RealExpr.RealExp(item1, item2);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsRealExp => Tag == 11;
      [CompilationMapping(SourceConstructFlags.UnionCase, 12)]
      [DebuggerNonUserCode]
      public static RealExpr NewRealLog2(RealExpr item) => new RealExpr.RealLog2(item);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsRealLog2 => Tag == 12;
      /// <summary>
      /// RealIte takes a BoolExpr first and then two RealExpr operands. All three take part in
      /// equality, ordering and hashing.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 13)]
      [DebuggerNonUserCode]
      public static RealExpr NewRealIte(BoolExpr item1, RealExpr item2, RealExpr item3) => new RealExpr.RealIte(item1, item2, item3);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsRealIte => Tag == 13;
      /// <summary>
      /// RealCase pairs an F# list of (BoolExpr, RealExpr) tuples with a separate RealExpr. The
      /// list is compared and hashed structurally, element by element, so the order of the pairs
      /// matters.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 14)]
      [DebuggerNonUserCode]
      public static RealExpr NewRealCase(FSharpList<Tuple<BoolExpr, RealExpr>> item1, RealExpr item2) => new RealExpr.RealCase(item1, item2);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsRealCase => Tag == 14;
      [CompilationMapping(SourceConstructFlags.UnionCase, 15)]
      [DebuggerNonUserCode]
      public static RealExpr NewRealNext(RealExpr item) => new RealExpr.RealNext(item);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsRealNext => Tag == 15;
      [CompilationMapping(SourceConstructFlags.UnionCase, 16)]
      [DebuggerNonUserCode]
      public static RealExpr NewRealCont(RealExpr item) => new RealExpr.RealCont(item);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsRealCont => Tag == 16;
      /// <summary>
      /// RealArrAcc combines an ArrExpr with a NatExpr. The last case, RealTupAcc, has a plain int
      /// as its second operand, which the switches below handle inline instead of calling a method
      /// on it.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 17)]
      [DebuggerNonUserCode]
      public static RealExpr NewRealArrAcc(ArrExpr item1, NatExpr item2) => new RealExpr.RealArrAcc(item1, item2);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsRealArrAcc => Tag == 17;
      [CompilationMapping(SourceConstructFlags.UnionCase, 18)]
      [DebuggerNonUserCode]
      public static RealExpr NewRealTupAcc(TupExpr item1, int item2) => new RealExpr.RealTupAcc(item1, item2);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsRealTupAcc => Tag == 18;
      /// <summary>
      /// Every Is* property and every switch below reads the case through this property.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public int Tag => _tag;
      /// <summary>
      /// The DebuggerDisplay attributes on RealExpr and on each case class call this method. It
      /// renders the whole tree with F# structured formatting, so a deep expression can yield a
      /// long string in the debugger.
      /// </summary>
      [SpecialName, DebuggerNonUserCode]
      internal object __DebugDisplay()
      {
        // The format string is first turned into a printer function that takes a RealExpr, and
        // that function is then invoked on this value.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<RealExpr, string>>(new PrintfFormat<FSharpFunc<RealExpr, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
      }
      /// <summary>
      /// Orders first by case tag, then by the case's operands from left to right, returning at the
      /// first non-zero result. The comparer is passed down to the children so that the whole tree
      /// uses the same rules. A null argument sorts below any instance.
      /// </summary>
      public int CompareTo(object obj, IComparer comp)
      {
        // This is a hard cast. An argument of any other type throws InvalidCastException instead
        // of returning a sign, while null passes through and is handled further down.
        RealExpr that = (RealExpr)obj;
        if (this != null)
        {
          if (that != null)
          {
            int tag = _tag;
            int tag2 = that._tag;
            // Only when both sides are the same case can both be cast to the same nested class.
            // Mixed cases skip the switch and are ordered by tag alone.
            if (tag == tag2)
            {
              int num;
              switch (Tag)
              {
                case 0:
                  {
                    RealExpr.RealVar a = (RealExpr.RealVar)this;
                    RealExpr.RealVar b = (RealExpr.RealVar)that;
                    return a.item.CompareTo(b.item, comp);
                  }
                case 1:
                  {
                    RealExpr.RealConst a = (RealExpr.RealConst)this;
                    RealExpr.RealConst b = (RealExpr.RealConst)that;
                    // The doubles are compared through the F# generic comparison with the supplied
                    // comparer, not through double.CompareTo.
                    return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<double>(comp, a.item, b.item);
                  }
                case 2:
                  {
                    RealExpr.RealOfNat a = (RealExpr.RealOfNat)this;
                    RealExpr.RealOfNat b = (RealExpr.RealOfNat)that;
                    return a.item.CompareTo(b.item, comp);
                  }
                case 3:
                  {
                    RealExpr.RealOfInt a = (RealExpr.RealOfInt)this;
                    RealExpr.RealOfInt b = (RealExpr.RealOfInt)that;
                    return a.item.CompareTo(b.item, comp);
                  }
                case 4:
                  {
                    RealExpr.RealAdd a = (RealExpr.RealAdd)this;
                    RealExpr.RealAdd b = (RealExpr.RealAdd)that;
                    // The comparison is lexicographic: item2 is consulted only when item1 ties.
                    // For example, RealAdd(x, c1) against RealAdd(y, c2) is decided by x against y
                    // alone whenever those differ.
                    num = a.item1.CompareTo(b.item1, comp);
                    if (num != 0) return num;
                    return a.item2.CompareTo(b.item2, comp);
                  }
                case 5:
                  {
                    RealExpr.RealSub a = (RealExpr.RealSub)this;
                    RealExpr.RealSub b = (RealExpr.RealSub)that;
                    num = a.item1.CompareTo(b.item1, comp);
                    if (num != 0) return num;
                    return a.item2.CompareTo(b.item2, comp);
                  }
                case 6:
                  {
                    RealExpr.RealMul a = (RealExpr.RealMul)this;
                    RealExpr.RealMul b = (RealExpr.RealMul)that;
                    num = a.item1.CompareTo(b.item1, comp);
                    if (num != 0) return num;
                    return a.item2.CompareTo(b.item2, comp);
                  }
                case 7:
                  {
                    RealExpr.RealDiv a = (RealExpr.RealDiv)this;
                    RealExpr.RealDiv b = (RealExpr.RealDiv)that;
                    num = a.item1.CompareTo(b.item1, comp);
                    if (num != 0) return num;
                    return a.item2.CompareTo(b.item2, comp);
                  }
                case 8:
                  {
                    RealExpr.RealDrv a = (RealExpr.RealDrv)this;
                    RealExpr.RealDrv b = (RealExpr.RealDrv)that;
                    return a.item.CompareTo(b.item, comp);
                  }
                case 9:
                  {
                    RealExpr.RealSin a = (RealExpr.RealSin)this;
                    RealExpr.RealSin b = (RealExpr.RealSin)that;
                    return a.item.CompareTo(b.item, comp);
                  }
                case 10:
                  {
                    RealExpr.RealCos a = (RealExpr.RealCos)this;
                    RealExpr.RealCos b = (RealExpr.RealCos)that;
                    return a.item.CompareTo(b.item, comp);
                  }
                case 11:
                  {
                    RealExpr.RealExp a = (RealExpr.RealExp)this;
                    RealExpr.RealExp b = (RealExpr.RealExp)that;
                    num = a.item1.CompareTo(b.item1, comp);
                    if (num != 0) return num;
                    return a.item2.CompareTo(b.item2, comp);
                  }
                case 12:
                  {
                    RealExpr.RealLog2 a = (RealExpr.RealLog2)this;
                    RealExpr.RealLog2 b = (RealExpr.RealLog2)that;
                    return a.item.CompareTo(b.item, comp);
                  }
                case 13:
                  {
                    RealExpr.RealIte a = (RealExpr.RealIte)this;
                    RealExpr.RealIte b = (RealExpr.RealIte)that;
                    num = a.item1.CompareTo(b.item1, comp);
                    if (num != 0) return num;
                    // The three-operand case follows the same pattern: the condition decides
                    // first, then the second operand, then the third.
                    num = a.item2.CompareTo(b.item2, comp);
                    if (num != 0) return num;
                    return a.item3.CompareTo(b.item3, comp);
                  }
                case 14:
                  {
                    RealExpr.RealCase a = (RealExpr.RealCase)this;
                    RealExpr.RealCase b = (RealExpr.RealCase)that;
                    // The tuple list is compared with F# structural list comparison, pairwise from
                    // the head. If one list is a prefix of the other, the shorter one sorts first.
                    // Only on a tie is the trailing RealExpr compared.
                    num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpList<Tuple<BoolExpr, RealExpr>>>(comp, a.item1, b.item1);
                    if (num != 0) return num;
                    return a.item2.CompareTo(b.item2, comp);
                  }
                case 15:
                  {
                    RealExpr.RealNext a = (RealExpr.RealNext)this;
                    RealExpr.RealNext b = (RealExpr.RealNext)that;
                    return a.item.CompareTo(b.item, comp);
                  }
                case 16:
                  {
                    RealExpr.RealCont a = (RealExpr.RealCont)this;
                    RealExpr.RealCont b = (RealExpr.RealCont)that;
                    return a.item.CompareTo(b.item, comp);
                  }
                case 17:
                  {
                    RealExpr.RealArrAcc a = (RealExpr.RealArrAcc)this;
                    RealExpr.RealArrAcc b = (RealExpr.RealArrAcc)that;
                    num = a.item1.CompareTo(b.item1, comp);
                    if (num != 0) return num;
                    return a.item2.CompareTo(b.item2, comp);
                  }
                case 18:
                  {
                    RealExpr.RealTupAcc a = (RealExpr.RealTupAcc)this;
                    RealExpr.RealTupAcc b = (RealExpr.RealTupAcc)that;
                    num = a.item1.CompareTo(b.item1, comp);
                    if (num != 0) return num;
                    // Produces 1, 0 or -1 from two bools rather than by subtracting the ints. For
                    // example, 5 against 3 gives 1 - 0 = 1. int.MinValue against 1 gives 0 - 1 =
                    // -1, where a plain difference would wrap around to a positive number.
                    return ((a.item2 > b.item2) ? 1 : 0) - ((a.item2 < b.item2) ? 1 : 0);
                  }
              }
              // Reached only for a tag outside 0 to 18. The constructors never produce such a tag,
              // so in practice every same-case pair returns from inside the switch.
              return 0;
            }
            // Different cases are ordered by the difference of their tags. RealConst (1) against
            // RealAdd (4) returns -3, so constants sort before sums. Tags stay within 0 to 18, so
            // this subtraction cannot overflow. Callers should rely only on the sign.
            return tag - tag2;
          }
          // A null argument is treated as smaller than any instance.
          return 1;
        }
        // Two nulls compare as equal, and null sorts before any instance.
        return (that != null) ? -1 : 0;
      }
      /// <summary>
      /// Uses the F# GenericComparer, and that comparer is handed unchanged to every child
      /// comparison in the tree.
      /// </summary>
      public int CompareTo(RealExpr obj)
      {
        return CompareTo(obj, LanguagePrimitives.GenericComparer);
      }
      /// <summary>
      /// The non-generic IComparable entry point. The cast throws for a non-RealExpr argument. Null
      /// reaches the typed overload and yields 1.
      /// </summary>
      public int CompareTo(object obj)
      {
        return CompareTo((RealExpr)obj);
      }
      /// <summary>
      /// Seeds num with the case tag, then folds in each operand's hash from the last operand to
      /// the first using num = -1640531527 + (h + (num &lt;&lt; 6) + (num &gt;&gt; 2)). The
      /// arithmetic runs unchecked, so large values wrap silently. Because of the tag seed, cases
      /// with identical operands still hash differently.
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
                RealExpr.RealVar a = (RealExpr.RealVar)this;
                num = 0;
                // With seed 0, both shift terms are 0, so the result is -1640531527 plus the
                // name's hash.
                num = -1640531527 + (a.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 1:
              {
                RealExpr.RealConst a = (RealExpr.RealConst)this;
                num = 1;
                // With seed 1, (1 << 6) + (1 >> 2) = 64 + 0 = 64, so the result is -1640531527 + h
                // + 64.
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<double>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 2:
              {
                RealExpr.RealOfNat a = (RealExpr.RealOfNat)this;
                num = 2;
                num = -1640531527 + (a.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 3:
              {
                RealExpr.RealOfInt a = (RealExpr.RealOfInt)this;
                num = 3;
                num = -1640531527 + (a.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 4:
              {
                RealExpr.RealAdd a = (RealExpr.RealAdd)this;
                num = 4;
                // With seed 4, (4 << 6) + (4 >> 2) = 256 + 1 = 257. item2 is folded in first, then
                // item1 is folded in using the updated num, so swapping the two operands normally
                // changes the hash.
                num = -1640531527 + (a.item2.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (a.item1.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 5:
              {
                RealExpr.RealSub a = (RealExpr.RealSub)this;
                num = 5;
                num = -1640531527 + (a.item2.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (a.item1.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 6:
              {
                RealExpr.RealMul a = (RealExpr.RealMul)this;
                num = 6;
                num = -1640531527 + (a.item2.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (a.item1.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 7:
              {
                RealExpr.RealDiv a = (RealExpr.RealDiv)this;
                num = 7;
                num = -1640531527 + (a.item2.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (a.item1.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 8:
              {
                RealExpr.RealDrv a = (RealExpr.RealDrv)this;
                num = 8;
                num = -1640531527 + (a.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 9:
              {
                RealExpr.RealSin a = (RealExpr.RealSin)this;
                num = 9;
                // RealSin and RealCos over the same operand differ only in their seed. Tag 9 gives
                // 576 + 2 = 578 and tag 10 gives 640 + 2 = 642, so the two hashes differ by 64.
                num = -1640531527 + (a.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 10:
              {
                RealExpr.RealCos a = (RealExpr.RealCos)this;
                num = 10;
                num = -1640531527 + (a.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 11:
              {
                RealExpr.RealExp a = (RealExpr.RealExp)this;
                num = 11;
                num = -1640531527 + (a.item2.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (a.item1.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 12:
              {
                RealExpr.RealLog2 a = (RealExpr.RealLog2)this;
                num = 12;
                num = -1640531527 + (a.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 13:
              {
                RealExpr.RealIte a = (RealExpr.RealIte)this;
                num = 13;
                // The last operand goes in first and the condition goes in last, following the
                // same reverse order as the binary cases.
                num = -1640531527 + (a.item3.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (a.item2.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (a.item1.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 14:
              {
                RealExpr.RealCase a = (RealExpr.RealCase)this;
                num = 14;
                num = -1640531527 + (a.item2.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                // The tuple list is hashed with the F# generic structural hash under the same
                // comparer, after the trailing RealExpr has been folded in.
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpList<Tuple<BoolExpr, RealExpr>>>(comp, a.item1) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 15:
              {
                RealExpr.RealNext a = (RealExpr.RealNext)this;
                num = 15;
                num = -1640531527 + (a.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 16:
              {
                RealExpr.RealCont a = (RealExpr.RealCont)this;
                num = 16;
                num = -1640531527 + (a.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 17:
              {
                RealExpr.RealArrAcc a = (RealExpr.RealArrAcc)this;
                num = 17;
                num = -1640531527 + (a.item2.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (a.item1.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 18:
              {
                RealExpr.RealTupAcc a = (RealExpr.RealTupAcc)this;
                num = 18;
                // The int operand is used directly as its own hash value.
                num = -1640531527 + (a.item2 + ((num << 6) + (num >> 2)));
                num = -1640531527 + (a.item1.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
          }
        }
        // Reached only when no case matches, which the constructors never allow for an instance.
        return 0;
      }
      /// <summary>
      /// Sealed so that no case class can change it. It uses the F# GenericEqualityComparer, and
      /// the same comparer flows into every child's hash.
      /// </summary>
      public sealed override int GetHashCode()
      {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }
      /// <summary>
      /// True only when both sides have the same tag and every operand is equal under comp. The
      /// &amp;&amp; chains stop at the first mismatch, so later operands are not visited.
      /// </summary>
      public bool Equals(RealExpr obj, IEqualityComparer comp)
      {
        if (this != null)
        {
          if (obj != null)
          {
            // Values of different cases are never equal, even when their operands match.
            // RealSin(x) and RealCos(x) return false here.
            if (_tag == obj._tag)
            {
              switch (Tag)
              {
                case 0:
                  {
                    RealExpr.RealVar a = (RealExpr.RealVar)this;
                    RealExpr.RealVar b = (RealExpr.RealVar)obj;
                    return a.item.Equals(b.item, comp);
                  }
                case 1:
                  {
                    RealExpr.RealConst a = (RealExpr.RealConst)this;
                    RealExpr.RealConst b = (RealExpr.RealConst)obj;
                    // The doubles are tested with the F# generic equality under the supplied
                    // comparer. How NaN behaves therefore depends on which comparer the caller
                    // passes.
                    return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<double>(comp, a.item, b.item);
                  }
                case 2:
                  {
                    RealExpr.RealOfNat a = (RealExpr.RealOfNat)this;
                    RealExpr.RealOfNat b = (RealExpr.RealOfNat)obj;
                    return a.item.Equals(b.item, comp);
                  }
                case 3:
                  {
                    RealExpr.RealOfInt a = (RealExpr.RealOfInt)this;
                    RealExpr.RealOfInt b = (RealExpr.RealOfInt)obj;
                    return a.item.Equals(b.item, comp);
                  }
                case 4:
                  {
                    RealExpr.RealAdd a = (RealExpr.RealAdd)this;
                    RealExpr.RealAdd b = (RealExpr.RealAdd)obj;
                    return a.item1.Equals(b.item1, comp) && a.item2.Equals(b.item2, comp);
                  }
                case 5:
                  {
                    RealExpr.RealSub a = (RealExpr.RealSub)this;
                    RealExpr.RealSub b = (RealExpr.RealSub)obj;
                    return a.item1.Equals(b.item1, comp) && a.item2.Equals(b.item2, comp);
                  }
                case 6:
                  {
                    RealExpr.RealMul a = (RealExpr.RealMul)this;
                    RealExpr.RealMul b = (RealExpr.RealMul)obj;
                    return a.item1.Equals(b.item1, comp) && a.item2.Equals(b.item2, comp);
                  }
                case 7:
                  {
                    RealExpr.RealDiv a = (RealExpr.RealDiv)this;
                    RealExpr.RealDiv b = (RealExpr.RealDiv)obj;
                    return a.item1.Equals(b.item1, comp) && a.item2.Equals(b.item2, comp);
                  }
                case 8:
                  {
                    RealExpr.RealDrv a = (RealExpr.RealDrv)this;
                    RealExpr.RealDrv b = (RealExpr.RealDrv)obj;
                    return a.item.Equals(b.item, comp);
                  }
                case 9:
                  {
                    RealExpr.RealSin a = (RealExpr.RealSin)this;
                    RealExpr.RealSin b = (RealExpr.RealSin)obj;
                    return a.item.Equals(b.item, comp);
                  }
                case 10:
                  {
                    RealExpr.RealCos a = (RealExpr.RealCos)this;
                    RealExpr.RealCos b = (RealExpr.RealCos)obj;
                    return a.item.Equals(b.item, comp);
                  }
                case 11:
                  {
                    RealExpr.RealExp a = (RealExpr.RealExp)this;
                    RealExpr.RealExp b = (RealExpr.RealExp)obj;
                    return a.item1.Equals(b.item1, comp) && a.item2.Equals(b.item2, comp);
                  }
                case 12:
                  {
                    RealExpr.RealLog2 a = (RealExpr.RealLog2)this;
                    RealExpr.RealLog2 b = (RealExpr.RealLog2)obj;
                    return a.item.Equals(b.item, comp);
                  }
                case 13:
                  {
                    RealExpr.RealIte a = (RealExpr.RealIte)this;
                    RealExpr.RealIte b = (RealExpr.RealIte)obj;
                    return a.item1.Equals(b.item1, comp) && a.item2.Equals(b.item2, comp) && a.item3.Equals(b.item3, comp);
                  }
                case 14:
                  {
                    RealExpr.RealCase a = (RealExpr.RealCase)this;
                    RealExpr.RealCase b = (RealExpr.RealCase)obj;
                    // The tuple lists must match pair by pair and have the same length. Only then
                    // is the trailing RealExpr compared.
                    return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpList<Tuple<BoolExpr, RealExpr>>>(comp, a.item1, b.item1) && a.item2.Equals(b.item2, comp);
                  }
                case 15:
                  {
                    RealExpr.RealNext a = (RealExpr.RealNext)this;
                    RealExpr.RealNext b = (RealExpr.RealNext)obj;
                    return a.item.Equals(b.item, comp);
                  }
                case 16:
                  {
                    RealExpr.RealCont a = (RealExpr.RealCont)this;
                    RealExpr.RealCont b = (RealExpr.RealCont)obj;
                    return a.item.Equals(b.item, comp);
                  }
                case 17:
                  {
                    RealExpr.RealArrAcc a = (RealExpr.RealArrAcc)this;
                    RealExpr.RealArrAcc b = (RealExpr.RealArrAcc)obj;
                    return a.item1.Equals(b.item1, comp) && a.item2.Equals(b.item2, comp);
                  }
                case 18:
                  {
                    RealExpr.RealTupAcc a = (RealExpr.RealTupAcc)this;
                    RealExpr.RealTupAcc b = (RealExpr.RealTupAcc)obj;
                    // The int operand is compared with a plain ==, which needs no comparer.
                    return a.item1.Equals(b.item1, comp) && a.item2 == b.item2;
                  }
              }
              // Reached only for a tag outside the listed cases.
              return true;
            }
            return false;
          }
          return false;
        }
        // Reached only when this is null. In that case, equal only to another null.
        return obj == null;
      }
      /// <summary>
      /// The IStructuralEquatable entry point. A null argument or one of another type returns false
      /// without calling the typed overload.
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp)
      {
        RealExpr that = obj as RealExpr;
        if (that != null)
        {
          return Equals(that, comp);
        }
        return false;
      }
      /// <summary>
      /// Uses the F# GenericEqualityERComparer, which treats a double NaN as equal to itself. This
      /// keeps the relation reflexive, so expressions holding NaN constants still work as
      /// dictionary keys.
      /// </summary>
      public bool Equals(RealExpr obj)
      {
        return Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
      }
      /// <summary>
      /// Sealed so that every case shares this equality. It narrows with as, so an argument of
      /// another type yields false instead of throwing.
      /// </summary>
      public sealed override bool Equals(object obj)
      {
        RealExpr that = obj as RealExpr;
        if (that != null)
        {
          return Equals(that);
        }
        return false;
      }
      /// <summary>
      /// Case 0 wraps a Names.QName. Its constructor hard-wires tag 0.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      [DebuggerTypeProxy(typeof(RealVarView))]
      public class RealVar : RealExpr
      {
        /// <summary>
        /// Internal rather than private so that the switch code in RealExpr can read the operand
        /// directly, without going through Item.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Names.QName item;
        /// <summary>
        /// Keeps RealExpr's fields and properties through trimming whenever this constructor is
        /// kept.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(RealExpr))]
        [DebuggerNonUserCode]
        internal RealVar(Names.QName item) : base(0)
        {
          this.item = item;
        }
        /// <summary>
        /// Field index 0 of case 0. This is how F# reflection maps Item back to the case's single
        /// operand.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        [DebuggerNonUserCode]
        public Names.QName Item => item;
      }
      /// <summary>
      /// Case 1 holds a double. Its constructor passes tag 1.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      [DebuggerTypeProxy(typeof(RealConstView))]
      public class RealConst : RealExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly double item;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(RealExpr))]
        [DebuggerNonUserCode]
        internal RealConst(double item) : base(1)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        [DebuggerNonUserCode]
        public double Item => item;
      }
      /// <summary>
      /// Case 2 wraps a NatExpr. Ordering, equality and hashing defer to NatExpr's own
      /// comparer-taking methods.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      [DebuggerTypeProxy(typeof(RealOfNatView))]
      public class RealOfNat : RealExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly NatExpr item;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(RealExpr))]
        [DebuggerNonUserCode]
        internal RealOfNat(NatExpr item) : base(2)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        [DebuggerNonUserCode]
        public NatExpr Item => item;
      }
      /// <summary>
      /// Case 3 wraps an IntExpr and otherwise follows the same pattern as case 2.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      [DebuggerTypeProxy(typeof(RealOfIntView))]
      public class RealOfInt : RealExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly IntExpr item;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(RealExpr))]
        [DebuggerNonUserCode]
        internal RealOfInt(IntExpr item) : base(3)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
        [DebuggerNonUserCode]
        public IntExpr Item => item;
      }
      /// <summary>
      /// Case 4 holds two RealExpr operands in order. item1 leads in comparison and equality, and
      /// it is folded in last when hashing.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      [DebuggerTypeProxy(typeof(RealAddView))]
      public class RealAdd : RealExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly RealExpr item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly RealExpr item2;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(RealExpr))]
        [DebuggerNonUserCode]
        internal RealAdd(RealExpr item1, RealExpr item2) : base(4)
        {
          // There is no null check here. A null operand is stored as given, and the CompareTo,
          // GetHashCode and Equals switches call methods on it, which would then throw
          // NullReferenceException.
          this.item1 = item1;
          this.item2 = item2;
        }
        [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
        [DebuggerNonUserCode]
        public RealExpr Item1 => item1;
        /// <summary>
        /// Field index 1 of case 4, the second operand.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 4, 1)]
        [DebuggerNonUserCode]
        public RealExpr Item2 => item2;
      }
      /// <summary>
      /// Case 5 has the same two-operand layout and ordering rules as case 4, under tag 5.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      [DebuggerTypeProxy(typeof(RealSubView))]
      public class RealSub : RealExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly RealExpr item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly RealExpr item2;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(RealExpr))]
        [DebuggerNonUserCode]
        internal RealSub(RealExpr item1, RealExpr item2) : base(5)
        {
          this.item1 = item1;
          this.item2 = item2;
        }
        [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
        [DebuggerNonUserCode]
        public RealExpr Item1 => item1;
        [CompilationMapping(SourceConstructFlags.Field, 5, 1)]
        [DebuggerNonUserCode]
        public RealExpr Item2 => item2;
      }
      /// <summary>
      /// Case 6 is another two-operand case, under tag 6.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      [DebuggerTypeProxy(typeof(RealMulView))]
      public class RealMul : RealExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly RealExpr item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly RealExpr item2;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(RealExpr))]
        [DebuggerNonUserCode]
        internal RealMul(RealExpr item1, RealExpr item2) : base(6)
        {
          this.item1 = item1;
          this.item2 = item2;
        }
        [CompilationMapping(SourceConstructFlags.Field, 6, 0)]
        [DebuggerNonUserCode]
        public RealExpr Item1 => item1;
        [CompilationMapping(SourceConstructFlags.Field, 6, 1)]
        [DebuggerNonUserCode]
        public RealExpr Item2 => item2;
      }
      /// <summary>
      /// Case 7 is a two-operand case under tag 7. It stores its operands exactly as given, with no
      /// checks of its own.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      [DebuggerTypeProxy(typeof(RealDivView))]
      public class RealDiv : RealExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly RealExpr item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly RealExpr item2;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(RealExpr))]
        [DebuggerNonUserCode]
        internal RealDiv(RealExpr item1, RealExpr item2) : base(7)
        {
          this.item1 = item1;
          this.item2 = item2;
        }
        [CompilationMapping(SourceConstructFlags.Field, 7, 0)]
        [DebuggerNonUserCode]
        public RealExpr Item1 => item1;
        [CompilationMapping(SourceConstructFlags.Field, 7, 1)]
        [DebuggerNonUserCode]
        public RealExpr Item2 => item2;
      }
      /// <summary>
      /// Case 8 is a single-operand case whose child is another RealExpr.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      [DebuggerTypeProxy(typeof(RealDrvView))]
      public class RealDrv : RealExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly RealExpr item;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(RealExpr))]
        [DebuggerNonUserCode]
        internal RealDrv(RealExpr item) : base(8)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 8, 0)]
        [DebuggerNonUserCode]
        public RealExpr Item => item;
      }
      /// <summary>
      /// Case 9 has one RealExpr operand. It is separated from case 10 only by its tag.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      [DebuggerTypeProxy(typeof(RealSinView))]
      public class RealSin : RealExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly RealExpr item;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(RealExpr))]
        [DebuggerNonUserCode]
        internal RealSin(RealExpr item) : base(9)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 9, 0)]
        [DebuggerNonUserCode]
        public RealExpr Item => item;
      }
      /// <summary>
      /// Case 10 has one RealExpr operand, under tag 10.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      [DebuggerTypeProxy(typeof(RealCosView))]
      public class RealCos : RealExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly RealExpr item;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(RealExpr))]
        [DebuggerNonUserCode]
        internal RealCos(RealExpr item) : base(10)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 10, 0)]
        [DebuggerNonUserCode]
        public RealExpr Item => item;
      }
      /// <summary>
      /// Case 11 takes two RealExpr operands, unlike the single-operand RealLog2. It is therefore
      /// compared and hashed as an ordered pair.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      [DebuggerTypeProxy(typeof(RealExpView))]
      public class RealExp : RealExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly RealExpr item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly RealExpr item2;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(RealExpr))]
        [DebuggerNonUserCode]
        internal RealExp(RealExpr item1, RealExpr item2) : base(11)
        {
          this.item1 = item1;
          this.item2 = item2;
        }
        [CompilationMapping(SourceConstructFlags.Field, 11, 0)]
        [DebuggerNonUserCode]
        public RealExpr Item1 => item1;
        [CompilationMapping(SourceConstructFlags.Field, 11, 1)]
        [DebuggerNonUserCode]
        public RealExpr Item2 => item2;
      }
      /// <summary>
      /// Case 12 has one RealExpr operand, under tag 12.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      [DebuggerTypeProxy(typeof(RealLog2View))]
      public class RealLog2 : RealExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly RealExpr item;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(RealExpr))]
        [DebuggerNonUserCode]
        internal RealLog2(RealExpr item) : base(12)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 12, 0)]
        [DebuggerNonUserCode]
        public RealExpr Item => item;
      }
      /// <summary>
      /// Case 13 holds a BoolExpr and two RealExpr operands, stored in the order the factory
      /// receives them.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      [DebuggerTypeProxy(typeof(RealIteView))]
      public class RealIte : RealExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly BoolExpr item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly RealExpr item2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly RealExpr item3;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(RealExpr))]
        [DebuggerNonUserCode]
        internal RealIte(BoolExpr item1, RealExpr item2, RealExpr item3) : base(13)
        {
          // The stored order is the order used for comparison and equality: condition, then item2,
          // then item3.
          this.item1 = item1;
          this.item2 = item2;
          this.item3 = item3;
        }
        [CompilationMapping(SourceConstructFlags.Field, 13, 0)]
        [DebuggerNonUserCode]
        public BoolExpr Item1 => item1;
        [CompilationMapping(SourceConstructFlags.Field, 13, 1)]
        [DebuggerNonUserCode]
        public RealExpr Item2 => item2;
        [CompilationMapping(SourceConstructFlags.Field, 13, 2)]
        [DebuggerNonUserCode]
        public RealExpr Item3 => item3;
      }
      /// <summary>
      /// Case 14 holds a list of (BoolExpr, RealExpr) pairs and a separate RealExpr.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      [DebuggerTypeProxy(typeof(RealCaseView))]
      public class RealCase : RealExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpList<Tuple<BoolExpr, RealExpr>> item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly RealExpr item2;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(RealExpr))]
        [DebuggerNonUserCode]
        internal RealCase(FSharpList<Tuple<BoolExpr, RealExpr>> item1, RealExpr item2) : base(14)
        {
          // The list is kept by reference. F# lists cannot be changed in place, so no later code
          // can alter this value's pairs through that list.
          this.item1 = item1;
          this.item2 = item2;
        }
        [CompilationMapping(SourceConstructFlags.Field, 14, 0)]
        [DebuggerNonUserCode]
        public FSharpList<Tuple<BoolExpr, RealExpr>> Item1 => item1;
        [CompilationMapping(SourceConstructFlags.Field, 14, 1)]
        [DebuggerNonUserCode]
        public RealExpr Item2 => item2;
      }
      /// <summary>
      /// Case 15 has one RealExpr operand, under tag 15.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      [DebuggerTypeProxy(typeof(RealNextView))]
      public class RealNext : RealExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly RealExpr item;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(RealExpr))]
        [DebuggerNonUserCode]
        internal RealNext(RealExpr item) : base(15)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 15, 0)]
        [DebuggerNonUserCode]
        public RealExpr Item => item;
      }
      /// <summary>
      /// Case 16 has one RealExpr operand, under tag 16.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      [DebuggerTypeProxy(typeof(RealContView))]
      public class RealCont : RealExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly RealExpr item;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(RealExpr))]
        [DebuggerNonUserCode]
        internal RealCont(RealExpr item) : base(16)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 16, 0)]
        [DebuggerNonUserCode]
        public RealExpr Item => item;
      }
      public partial class RealArrAcc : RealExpr
      {
        /// <summary>
        /// Case 17's array operand. It is compared and tested for equality before item2, and folded
        /// into the hash after item2.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ArrExpr item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly NatExpr item2;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(RealExpr))]
        [DebuggerNonUserCode]
        internal RealArrAcc(ArrExpr item1, NatExpr item2) : base(17)
        {
          // Both operands are stored without null checks, like the other cases.
          this.item1 = item1;
          this.item2 = item2;
        }
        /// <summary>
        /// Field index 0 of case 17.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 17, 0)]
        [DebuggerNonUserCode]
        public ArrExpr Item1 => item1;
      }
    }
  }
}
