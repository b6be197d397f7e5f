// The unions and records of the Types module (TypeC,
// UnaryOp, BinaryOp, LhsExprC, ExprC's cases, Statement's cases, CmdType, MiniCProgram,
// MiniCFunction, ExceptionMiniC), written from the way the rest of MiniC uses them.
using System;
using System.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace Cyvenia.MiniC;

public static partial class Types
{

  [Serializable]
  [CompilationMapping(SourceConstructFlags.SumType)]
  public partial class UnaryOp : IEquatable<UnaryOp>, IStructuralEquatable, IComparable<UnaryOp>, IComparable, IStructuralComparable
  {
    /// <summary>
    /// Tag numbers of the cases of UnaryOp; NotB is the only case, so every UnaryOp has tag 0 and
    /// any two UnaryOp values compare and test equal.
    /// </summary>
    public static class Tags
    {
      public const int NotB = 0;
    }

    /// <summary>
    /// The case number of this value; Tag, the IsX tests, ordering, equality and hashing all read
    /// this one field.
    /// </summary>
    internal readonly int _tag;

    /// <summary>
    /// Internal, so code outside the assembly cannot make a UnaryOp with a tag that has no matching
    /// case.
    /// </summary>
    internal UnaryOp(int _tag)
    {
      this._tag = _tag;
    }

    public int Tag => _tag;

    /// <summary>
    /// Cached instance that the NotB property returns, so reading NotB does not allocate a new
    /// object each time.
    /// </summary>
    internal static readonly UnaryOp _unique_NotB = new UnaryOp(0);
    public static UnaryOp NotB => _unique_NotB;
    public bool IsNotB => Tag == 0;

    /// <summary>
    /// Typed comparison; it routes through the comparer overload with F#'s generic comparer, so all
    /// three CompareTo entry points share one ordering.
    /// </summary>
    public int CompareTo(UnaryOp obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);

    public int CompareTo(object obj) => CompareTo((UnaryOp)obj);

    /// <summary>
    /// Orders by tag first; the case switch is empty because NotB carries no data, so equal tags
    /// give 0. A null argument sorts this value after it (returns 1). An argument of another type
    /// fails the cast with InvalidCastException instead of returning a result.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      UnaryOp that = (UnaryOp)obj;
      if (that == null) return 1;
      if (_tag != that._tag) return _tag < that._tag ? -1 : 1;
      int c;
      switch (_tag)
      {
      }
      return 0;
    }

    /// <summary>
    /// Unlike CompareTo, this uses `as`, so an argument of another type or null gives false instead
    /// of throwing; with no case data, equal tags are enough for equality.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      UnaryOp that = obj as UnaryOp;
      if (that == null || _tag != that._tag) return false;
      switch (_tag)
      {
      }
      return true;
    }

    /// <summary>
    /// Passes F#'s equivalence-relation comparer, the one structural equality uses for IEquatable,
    /// so this agrees with Equals(object, comparer).
    /// </summary>
    public bool Equals(UnaryOp obj) => Equals(obj, LanguagePrimitives.GenericEqualityERComparer);

    public override bool Equals(object obj) => obj is UnaryOp that && Equals(that);

    /// <summary>
    /// The hash is just the tag, which for this single-case union is always 0; that still keeps
    /// equal values on equal hashes.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      int h = _tag;
      switch (_tag)
      {
      }
      return h;
    }

    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
  }

  [Serializable]
  [CompilationMapping(SourceConstructFlags.SumType)]
  public partial class BinaryOp : IEquatable<BinaryOp>, IStructuralEquatable, IComparable<BinaryOp>, IComparable, IStructuralComparable
  {
    /// <summary>
    /// Tag numbers of the binary operators, in three blocks: 0 to 8 for the N operators, 9 to 17
    /// for the Z operators, 18 to 21 for the boolean operators. TypeOfExprC picks a result type
    /// from these numeric ranges, so reordering or inserting a tag changes how expressions are
    /// typed.
    /// </summary>
    public static class Tags
    {
      /// <summary>
      /// Tags 0 to 4 (AddN to ModN) are the arithmetic N operators; TypeOfExprC gives them type
      /// Cnat because their tag is at most ModN. Tags 5 to 8 (LesN to NeqN) fall above ModN and
      /// below AddZ, so they type as Cbool.
      /// </summary>
      public const int AddN = 0;
      public const int SubN = 1;
      public const int MulN = 2;
      public const int DivN = 3;
      public const int ModN = 4;
      public const int LesN = 5;
      public const int LeqN = 6;
      public const int EqqN = 7;
      public const int NeqN = 8;
      /// <summary>
      /// Tags 9 to 13 (AddZ to ModZ) type as Cint in TypeOfExprC. Tags 14 to 17, the Z comparisons,
      /// lie outside that range and type as Cbool. Example: LeqZ has tag 15, above ModZ's 13, so
      /// the result is Cbool.
      /// </summary>
      public const int AddZ = 9;
      public const int SubZ = 10;
      public const int MulZ = 11;
      public const int DivZ = 12;
      public const int ModZ = 13;
      public const int LesZ = 14;
      public const int LeqZ = 15;
      public const int EqqZ = 16;
      public const int NeqZ = 17;
      /// <summary>
      /// Boolean connectives and comparisons; all four tags lie above ModZ, so TypeOfExprC types
      /// them as Cbool.
      /// </summary>
      public const int AndB = 18;
      public const int OrB = 19;
      public const int EqqB = 20;
      public const int NeqB = 21;
    }

    internal readonly int _tag;

    internal BinaryOp(int _tag)
    {
      this._tag = _tag;
    }

    public int Tag => _tag;

    /// <summary>
    /// Each operator has one cached instance returned by its static property; none of the cases
    /// carries data, so the tag alone identifies the operator.
    /// </summary>
    internal static readonly BinaryOp _unique_AddN = new BinaryOp(0);
    public static BinaryOp AddN => _unique_AddN;
    public bool IsAddN => Tag == 0;

    internal static readonly BinaryOp _unique_SubN = new BinaryOp(1);
    public static BinaryOp SubN => _unique_SubN;
    public bool IsSubN => Tag == 1;

    internal static readonly BinaryOp _unique_MulN = new BinaryOp(2);
    public static BinaryOp MulN => _unique_MulN;
    public bool IsMulN => Tag == 2;

    internal static readonly BinaryOp _unique_DivN = new BinaryOp(3);
    public static BinaryOp DivN => _unique_DivN;
    public bool IsDivN => Tag == 3;

    internal static readonly BinaryOp _unique_ModN = new BinaryOp(4);
    public static BinaryOp ModN => _unique_ModN;
    public bool IsModN => Tag == 4;

    internal static readonly BinaryOp _unique_LesN = new BinaryOp(5);
    public static BinaryOp LesN => _unique_LesN;
    public bool IsLesN => Tag == 5;

    internal static readonly BinaryOp _unique_LeqN = new BinaryOp(6);
    public static BinaryOp LeqN => _unique_LeqN;
    public bool IsLeqN => Tag == 6;

    internal static readonly BinaryOp _unique_EqqN = new BinaryOp(7);
    public static BinaryOp EqqN => _unique_EqqN;
    public bool IsEqqN => Tag == 7;

    internal static readonly BinaryOp _unique_NeqN = new BinaryOp(8);
    public static BinaryOp NeqN => _unique_NeqN;
    public bool IsNeqN => Tag == 8;

    internal static readonly BinaryOp _unique_AddZ = new BinaryOp(9);
    public static BinaryOp AddZ => _unique_AddZ;
    public bool IsAddZ => Tag == 9;

    internal static readonly BinaryOp _unique_SubZ = new BinaryOp(10);
    public static BinaryOp SubZ => _unique_SubZ;
    public bool IsSubZ => Tag == 10;

    internal static readonly BinaryOp _unique_MulZ = new BinaryOp(11);
    public static BinaryOp MulZ => _unique_MulZ;
    public bool IsMulZ => Tag == 11;

    internal static readonly BinaryOp _unique_DivZ = new BinaryOp(12);
    public static BinaryOp DivZ => _unique_DivZ;
    public bool IsDivZ => Tag == 12;

    internal static readonly BinaryOp _unique_ModZ = new BinaryOp(13);
    public static BinaryOp ModZ => _unique_ModZ;
    public bool IsModZ => Tag == 13;

    internal static readonly BinaryOp _unique_LesZ = new BinaryOp(14);
    public static BinaryOp LesZ => _unique_LesZ;
    public bool IsLesZ => Tag == 14;

    internal static readonly BinaryOp _unique_LeqZ = new BinaryOp(15);
    public static BinaryOp LeqZ => _unique_LeqZ;
    public bool IsLeqZ => Tag == 15;

    internal static readonly BinaryOp _unique_EqqZ = new BinaryOp(16);
    public static BinaryOp EqqZ => _unique_EqqZ;
    public bool IsEqqZ => Tag == 16;

    internal static readonly BinaryOp _unique_NeqZ = new BinaryOp(17);
    public static BinaryOp NeqZ => _unique_NeqZ;
    public bool IsNeqZ => Tag == 17;

    internal static readonly BinaryOp _unique_AndB = new BinaryOp(18);
    public static BinaryOp AndB => _unique_AndB;
    public bool IsAndB => Tag == 18;

    internal static readonly BinaryOp _unique_OrB = new BinaryOp(19);
    public static BinaryOp OrB => _unique_OrB;
    public bool IsOrB => Tag == 19;

    internal static readonly BinaryOp _unique_EqqB = new BinaryOp(20);
    public static BinaryOp EqqB => _unique_EqqB;
    public bool IsEqqB => Tag == 20;

    internal static readonly BinaryOp _unique_NeqB = new BinaryOp(21);
    public static BinaryOp NeqB => _unique_NeqB;
    public bool IsNeqB => Tag == 21;

    public int CompareTo(BinaryOp obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);

    public int CompareTo(object obj) => CompareTo((BinaryOp)obj);

    /// <summary>
    /// Operators order by tag number, e.g. AddN (0) before SubN (1) and every N operator before any
    /// Z operator. With no case data the empty switch leaves 0 for equal tags. Null sorts first
    /// (returns 1 for this); a non-BinaryOp argument throws on the cast.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      BinaryOp that = (BinaryOp)obj;
      if (that == null) return 1;
      if (_tag != that._tag) return _tag < that._tag ? -1 : 1;
      int c;
      switch (_tag)
      {
      }
      return 0;
    }

    /// <summary>
    /// Two operators are equal exactly when their tags match; null or another type gives false.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      BinaryOp that = obj as BinaryOp;
      if (that == null || _tag != that._tag) return false;
      switch (_tag)
      {
      }
      return true;
    }

    public bool Equals(BinaryOp obj) => Equals(obj, LanguagePrimitives.GenericEqualityERComparer);

    public override bool Equals(object obj) => obj is BinaryOp that && Equals(that);

    /// <summary>
    /// The hash is the tag, 0 to 21, so distinct operators never share a hash.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      int h = _tag;
      switch (_tag)
      {
      }
      return h;
    }

    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
  }

  [Serializable]
  [CompilationMapping(SourceConstructFlags.SumType)]
  public abstract partial class LhsExprC : IEquatable<LhsExprC>, IStructuralEquatable, IComparable<LhsExprC>, IComparable, IStructuralComparable
  {
    /// <summary>
    /// Tag numbers of the three left-hand-side shapes; ordering puts every LhsVar before any
    /// LhsArrAcc and those before any LhsTupAcc.
    /// </summary>
    public static class Tags
    {
      public const int LhsVar = 0;
      public const int LhsArrAcc = 1;
      public const int LhsTupAcc = 2;
    }

    internal readonly int _tag;

    internal LhsExprC(int _tag)
    {
      this._tag = _tag;
    }

    public int Tag => _tag;

    /// <summary>
    /// Factory for a plain variable target; the case constructors are internal, so code outside the
    /// assembly builds cases only through these New methods.
    /// </summary>
    public static LhsExprC NewLhsVar(string item) => new LhsVar(item);
    public bool IsLhsVar => Tag == 0;

    /// <summary>
    /// item1 is the left-hand side being indexed and item2 the index expression; nesting item1
    /// gives multi-level accesses such as an element of an array element.
    /// </summary>
    public static LhsExprC NewLhsArrAcc(LhsExprC item1, ExprC item2) => new LhsArrAcc(item1, item2);
    public bool IsLhsArrAcc => Tag == 1;

    /// <summary>
    /// Like NewLhsArrAcc, but the component is picked by a fixed int stored in the node rather than
    /// by an expression.
    /// </summary>
    public static LhsExprC NewLhsTupAcc(LhsExprC item1, int item2) => new LhsTupAcc(item1, item2);
    public bool IsLhsTupAcc => Tag == 2;

    /// <summary>
    /// Target that is just a variable name; TypeOfLhsExprC looks this name up in the declarations.
    /// </summary>
    [Serializable]
    public class LhsVar : LhsExprC
    {
      internal readonly string item;
      internal LhsVar(string item) : base(0)
      {
        this.item = item;
      }
      public string Item => item;
    }

    /// <summary>
    /// Array element target: item1 must type as a Carray for TypeOfLhsExprC to succeed, and the
    /// element type of that array is the target's type.
    /// </summary>
    [Serializable]
    public class LhsArrAcc : LhsExprC
    {
      internal readonly LhsExprC item1;
      internal readonly ExprC item2;
      internal LhsArrAcc(LhsExprC item1, ExprC item2) : base(1)
      {
        this.item1 = item1;
        this.item2 = item2;
      }
      public LhsExprC Item1 => item1;
      public ExprC Item2 => item2;
    }

    /// <summary>
    /// Tuple component target: item1 must type as a Ctuple and item2 must be below that tuple's
    /// component count, or TypeOfLhsExprC raises ExceptionMiniC.
    /// </summary>
    [Serializable]
    public class LhsTupAcc : LhsExprC
    {
      internal readonly LhsExprC item1;
      internal readonly int item2;
      internal LhsTupAcc(LhsExprC item1, int item2) : base(2)
      {
        this.item1 = item1;
        this.item2 = item2;
      }
      public LhsExprC Item1 => item1;
      public int Item2 => item2;
    }

    public int CompareTo(LhsExprC obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);

    public int CompareTo(object obj) => CompareTo((LhsExprC)obj);

    /// <summary>
    /// Lexicographic order: tag first, then the case's fields left to right, recursing into nested
    /// left-hand sides and expressions through the comparer. Null sorts first (returns 1); a
    /// non-LhsExprC argument throws on the cast.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      LhsExprC that = (LhsExprC)obj;
      if (that == null) return 1;
      if (_tag != that._tag) return _tag < that._tag ? -1 : 1;
      int c;
      switch (_tag)
      {
        case 0:
        {
          LhsVar a = (LhsVar)this, b = (LhsVar)that;
          return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string>(comp, a.item, b.item);
        }
        case 1:
        {
          LhsArrAcc a = (LhsArrAcc)this, b = (LhsArrAcc)that;
          // The base is compared before the index, so a[5] sorts before b[0] whenever a sorts
          // before b, whatever the indexes.
          c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<LhsExprC>(comp, a.item1, b.item1);
          if (c != 0) return c;
          return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<ExprC>(comp, a.item2, b.item2);
        }
        case 2:
        {
          LhsTupAcc a = (LhsTupAcc)this, b = (LhsTupAcc)that;
          c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<LhsExprC>(comp, a.item1, b.item1);
          if (c != 0) return c;
          return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<int>(comp, a.item2, b.item2);
        }
      }
      return 0;
    }

    /// <summary>
    /// Structural equality: same tag, then every field equal in order; the &amp;&amp; chains stop
    /// at the first field that differs.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      LhsExprC that = obj as LhsExprC;
      if (that == null || _tag != that._tag) return false;
      switch (_tag)
      {
        case 0:
        {
          LhsVar a = (LhsVar)this, b = (LhsVar)that;
          return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, a.item, b.item);
        }
        case 1:
        {
          LhsArrAcc a = (LhsArrAcc)this, b = (LhsArrAcc)that;
          return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<LhsExprC>(comp, a.item1, b.item1)
            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ExprC>(comp, a.item2, b.item2);
        }
        case 2:
        {
          LhsTupAcc a = (LhsTupAcc)this, b = (LhsTupAcc)that;
          return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<LhsExprC>(comp, a.item1, b.item1)
            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<int>(comp, a.item2, b.item2);
        }
      }
      return true;
    }

    public bool Equals(LhsExprC obj) => Equals(obj, LanguagePrimitives.GenericEqualityERComparer);

    public override bool Equals(object obj) => obj is LhsExprC that && Equals(that);

    /// <summary>
    /// Folds each field's hash into h, which starts at the tag, using h = C + (fieldHash + (h
    /// &lt;&lt; 6) + (h &gt;&gt; 2)) with the fixed constant C. For LhsArrAcc (tag 1): first h = C
    /// + (hash(item1) + 64 + 0), then the index hash is folded in the same way.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      int h = _tag;
      switch (_tag)
      {
        case 0:
        {
          LhsVar a = (LhsVar)this;
          // For tag 0 the start value is 0, so both shift terms vanish and the hash is C plus the
          // name's hash.
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, a.item) + ((h << 6) + (h >> 2)));
          break;
        }
        case 1:
        {
          LhsArrAcc a = (LhsArrAcc)this;
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<LhsExprC>(comp, a.item1) + ((h << 6) + (h >> 2)));
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ExprC>(comp, a.item2) + ((h << 6) + (h >> 2)));
          break;
        }
        case 2:
        {
          LhsTupAcc a = (LhsTupAcc)this;
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<LhsExprC>(comp, a.item1) + ((h << 6) + (h >> 2)));
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int>(comp, a.item2) + ((h << 6) + (h >> 2)));
          break;
        }
      }
      return h;
    }

    /// <summary>
    /// Uses F#'s default equality comparer, so hashes of nested expressions are computed the same
    /// structural way as Equals compares them.
    /// </summary>
    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
  }

  public abstract partial class ExprC
  {
    /// <summary>
    /// Tag numbers of the expression forms, which also fix their sort order: variables, then
    /// constants, then operator applications, conditionals, calls, accesses and constructors.
    /// </summary>
    public static class Tags
    {
      public const int RhsVar = 0;
      public const int ConstB = 1;
      public const int ConstN = 2;
      public const int ConstZ = 3;
      public const int Apply1 = 4;
      public const int Apply2 = 5;
      public const int CndExpr = 6;
      public const int FunApp = 7;
      public const int RhsArrAcc = 8;
      public const int RhsTupAcc = 9;
      public const int ArrNew = 10;
      public const int TupNew = 11;
    }

    internal readonly int _tag;

    internal ExprC(int _tag)
    {
      this._tag = _tag;
    }

    public int Tag => _tag;

    public static ExprC NewRhsVar(string item) => new RhsVar(item);
    public bool IsRhsVar => Tag == 0;

    public static ExprC NewConstB(bool item) => new ConstB(item);
    public bool IsConstB => Tag == 1;

    /// <summary>
    /// ConstN and ConstZ both store an int and differ only in tag, which TypeOfExprC maps to Cnat
    /// and Cint; ConstN 3 and ConstZ 3 are therefore unequal, and ConstN sorts first.
    /// </summary>
    public static ExprC NewConstN(int item) => new ConstN(item);
    public bool IsConstN => Tag == 2;

    public static ExprC NewConstZ(int item) => new ConstZ(item);
    public bool IsConstZ => Tag == 3;

    public static ExprC NewApply1(UnaryOp item1, ExprC item2) => new Apply1(item1, item2);
    public bool IsApply1 => Tag == 4;

    public static ExprC NewApply2(BinaryOp item1, ExprC item2, ExprC item3) => new Apply2(item1, item2, item3);
    public bool IsApply2 => Tag == 5;

    public static ExprC NewCndExpr(ExprC item1, ExprC item2, ExprC item3) => new CndExpr(item1, item2, item3);
    public bool IsCndExpr => Tag == 6;

    /// <summary>
    /// item1 is the function's name and item2 the argument expressions; TypeOfExprC looks the name
    /// up in the declarations to find a result type.
    /// </summary>
    public static ExprC NewFunApp(string item1, ExprC[] item2) => new FunApp(item1, item2);
    public bool IsFunApp => Tag == 7;

    /// <summary>
    /// The accessed base is stored as an LhsExprC, not an ExprC, so Rhs2LhsExpr can turn this read
    /// into the matching write target without rebuilding the base.
    /// </summary>
    public static ExprC NewRhsArrAcc(LhsExprC item1, ExprC item2) => new RhsArrAcc(item1, item2);
    public bool IsRhsArrAcc => Tag == 8;

    public static ExprC NewRhsTupAcc(LhsExprC item1, int item2) => new RhsTupAcc(item1, item2);
    public bool IsRhsTupAcc => Tag == 9;

    /// <summary>
    /// ArrNew and TupNew hold their elements as an array; comparison, equality and hashing treat
    /// those arrays structurally through F#'s generic functions, not by reference.
    /// </summary>
    public static ExprC NewArrNew(ExprC[] item) => new ArrNew(item);
    public bool IsArrNew => Tag == 10;

    public static ExprC NewTupNew(ExprC[] item) => new TupNew(item);
    public bool IsTupNew => Tag == 11;

    [Serializable]
    public class RhsVar : ExprC
    {
      internal readonly string item;
      internal RhsVar(string item) : base(0)
      {
        this.item = item;
      }
      public string Item => item;
    }

    [Serializable]
    public class ConstB : ExprC
    {
      internal readonly bool item;
      internal ConstB(bool item) : base(1)
      {
        this.item = item;
      }
      public bool Item => item;
    }

    [Serializable]
    public class ConstN : ExprC
    {
      internal readonly int item;
      internal ConstN(int item) : base(2)
      {
        this.item = item;
      }
      public int Item => item;
    }

    [Serializable]
    public class ConstZ : ExprC
    {
      internal readonly int item;
      internal ConstZ(int item) : base(3)
      {
        this.item = item;
      }
      public int Item => item;
    }

    /// <summary>
    /// Unary operator applied to one operand; TypeOfExprC types it Cbool without inspecting the
    /// operand.
    /// </summary>
    [Serializable]
    public class Apply1 : ExprC
    {
      internal readonly UnaryOp item1;
      internal readonly ExprC item2;
      internal Apply1(UnaryOp item1, ExprC item2) : base(4)
      {
        this.item1 = item1;
        this.item2 = item2;
      }
      public UnaryOp Item1 => item1;
      public ExprC Item2 => item2;
    }

    /// <summary>
    /// item1 is the operator and item2, item3 the two operands; the operator's tag alone decides
    /// the result type in TypeOfExprC.
    /// </summary>
    [Serializable]
    public class Apply2 : ExprC
    {
      internal readonly BinaryOp item1;
      internal readonly ExprC item2;
      internal readonly ExprC item3;
      internal Apply2(BinaryOp item1, ExprC item2, ExprC item3) : base(5)
      {
        this.item1 = item1;
        this.item2 = item2;
        this.item3 = item3;
      }
      public BinaryOp Item1 => item1;
      public ExprC Item2 => item2;
      public ExprC Item3 => item3;
    }

    /// <summary>
    /// Three-part conditional expression; TypeOfExprC takes its type only from item2 and does not
    /// type item1 or item3.
    /// </summary>
    [Serializable]
    public class CndExpr : ExprC
    {
      internal readonly ExprC item1;
      internal readonly ExprC item2;
      internal readonly ExprC item3;
      internal CndExpr(ExprC item1, ExprC item2, ExprC item3) : base(6)
      {
        this.item1 = item1;
        this.item2 = item2;
        this.item3 = item3;
      }
      public ExprC Item1 => item1;
      public ExprC Item2 => item2;
      public ExprC Item3 => item3;
    }

    /// <summary>
    /// Call used as an expression; unlike Statement.FunCall it yields a value, whose type
    /// TypeOfExprC reads from the callee's Cfun declaration.
    /// </summary>
    [Serializable]
    public class FunApp : ExprC
    {
      internal readonly string item1;
      internal readonly ExprC[] item2;
      internal FunApp(string item1, ExprC[] item2) : base(7)
      {
        this.item1 = item1;
        this.item2 = item2;
      }
      public string Item1 => item1;
      public ExprC[] Item2 => item2;
    }

    /// <summary>
    /// Read of an array element; TypeOfExprC types it by wrapping its fields in an LhsArrAcc and
    /// typing that.
    /// </summary>
    [Serializable]
    public class RhsArrAcc : ExprC
    {
      internal readonly LhsExprC item1;
      internal readonly ExprC item2;
      internal RhsArrAcc(LhsExprC item1, ExprC item2) : base(8)
      {
        this.item1 = item1;
        this.item2 = item2;
      }
      public LhsExprC Item1 => item1;
      public ExprC Item2 => item2;
    }

    /// <summary>
    /// Read of a tuple component at the fixed index item2; typed through the matching LhsTupAcc.
    /// </summary>
    [Serializable]
    public class RhsTupAcc : ExprC
    {
      internal readonly LhsExprC item1;
      internal readonly int item2;
      internal RhsTupAcc(LhsExprC item1, int item2) : base(9)
      {
        this.item1 = item1;
        this.item2 = item2;
      }
      public LhsExprC Item1 => item1;
      public int Item2 => item2;
    }

    /// <summary>
    /// Array literal; TypeOfExprC gives it the first element's type and the element count as
    /// length.
    /// </summary>
    [Serializable]
    public class ArrNew : ExprC
    {
      internal readonly ExprC[] item;
      internal ArrNew(ExprC[] item) : base(10)
      {
        this.item = item;
      }
      public ExprC[] Item => item;
    }

    /// <summary>
    /// Tuple literal; its type lists each element's type in order.
    /// </summary>
    [Serializable]
    public class TupNew : ExprC
    {
      internal readonly ExprC[] item;
      internal TupNew(ExprC[] item) : base(11)
      {
        this.item = item;
      }
      public ExprC[] Item => item;
    }

    public int CompareTo(ExprC obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);

    public int CompareTo(object obj) => CompareTo((ExprC)obj);

    /// <summary>
    /// Lexicographic order: tag first, then the fields of that case left to right, recursing
    /// through nested expressions, operators and arrays with the same comparer. Null sorts first
    /// (returns 1); a non-ExprC argument throws on the cast.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      ExprC that = (ExprC)obj;
      if (that == null) return 1;
      if (_tag != that._tag) return _tag < that._tag ? -1 : 1;
      int c;
      switch (_tag)
      {
        case 0:
        {
          RhsVar a = (RhsVar)this, b = (RhsVar)that;
          return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string>(comp, a.item, b.item);
        }
        case 1:
        {
          ConstB a = (ConstB)this, b = (ConstB)that;
          return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<bool>(comp, a.item, b.item);
        }
        // Both constant cases compare by their int value, but only after the tag check, so a
        // ConstN never compares against a ConstZ here.
        case 2:
        {
          ConstN a = (ConstN)this, b = (ConstN)that;
          return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<int>(comp, a.item, b.item);
        }
        case 3:
        {
          ConstZ a = (ConstZ)this, b = (ConstZ)that;
          return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<int>(comp, a.item, b.item);
        }
        case 4:
        {
          Apply1 a = (Apply1)this, b = (Apply1)that;
          c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<UnaryOp>(comp, a.item1, b.item1);
          if (c != 0) return c;
          return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<ExprC>(comp, a.item2, b.item2);
        }
        case 5:
        {
          Apply2 a = (Apply2)this, b = (Apply2)that;
          c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<BinaryOp>(comp, a.item1, b.item1);
          if (c != 0) return c;
          c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<ExprC>(comp, a.item2, b.item2);
          if (c != 0) return c;
          return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<ExprC>(comp, a.item3, b.item3);
        }
        case 6:
        {
          CndExpr a = (CndExpr)this, b = (CndExpr)that;
          c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<ExprC>(comp, a.item1, b.item1);
          if (c != 0) return c;
          c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<ExprC>(comp, a.item2, b.item2);
          if (c != 0) return c;
          return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<ExprC>(comp, a.item3, b.item3);
        }
        // Calls order by function name first; the argument arrays are compared only when the names
        // are equal.
        case 7:
        {
          FunApp a = (FunApp)this, b = (FunApp)that;
          c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string>(comp, a.item1, b.item1);
          if (c != 0) return c;
          return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<ExprC[]>(comp, a.item2, b.item2);
        }
        case 8:
        {
          RhsArrAcc a = (RhsArrAcc)this, b = (RhsArrAcc)that;
          c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<LhsExprC>(comp, a.item1, b.item1);
          if (c != 0) return c;
          return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<ExprC>(comp, a.item2, b.item2);
        }
        case 9:
        {
          RhsTupAcc a = (RhsTupAcc)this, b = (RhsTupAcc)that;
          c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<LhsExprC>(comp, a.item1, b.item1);
          if (c != 0) return c;
          return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<int>(comp, a.item2, b.item2);
        }
        case 10:
        {
          ArrNew a = (ArrNew)this, b = (ArrNew)that;
          return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<ExprC[]>(comp, a.item, b.item);
        }
        case 11:
        {
          TupNew a = (TupNew)this, b = (TupNew)that;
          return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<ExprC[]>(comp, a.item, b.item);
        }
      }
      return 0;
    }

    /// <summary>
    /// Structural equality mirroring CompareTo's field order; null or a non-ExprC gives false
    /// instead of throwing.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      ExprC that = obj as ExprC;
      if (that == null || _tag != that._tag) return false;
      switch (_tag)
      {
        case 0:
        {
          RhsVar a = (RhsVar)this, b = (RhsVar)that;
          return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, a.item, b.item);
        }
        case 1:
        {
          ConstB a = (ConstB)this, b = (ConstB)that;
          return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<bool>(comp, a.item, b.item);
        }
        case 2:
        {
          ConstN a = (ConstN)this, b = (ConstN)that;
          return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<int>(comp, a.item, b.item);
        }
        case 3:
        {
          ConstZ a = (ConstZ)this, b = (ConstZ)that;
          return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<int>(comp, a.item, b.item);
        }
        case 4:
        {
          Apply1 a = (Apply1)this, b = (Apply1)that;
          return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<UnaryOp>(comp, a.item1, b.item1)
            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ExprC>(comp, a.item2, b.item2);
        }
        case 5:
        {
          Apply2 a = (Apply2)this, b = (Apply2)that;
          return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<BinaryOp>(comp, a.item1, b.item1)
            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ExprC>(comp, a.item2, b.item2)
            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ExprC>(comp, a.item3, b.item3);
        }
        case 6:
        {
          CndExpr a = (CndExpr)this, b = (CndExpr)that;
          return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ExprC>(comp, a.item1, b.item1)
            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ExprC>(comp, a.item2, b.item2)
            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ExprC>(comp, a.item3, b.item3);
        }
        case 7:
        {
          FunApp a = (FunApp)this, b = (FunApp)that;
          return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, a.item1, b.item1)
            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ExprC[]>(comp, a.item2, b.item2);
        }
        case 8:
        {
          RhsArrAcc a = (RhsArrAcc)this, b = (RhsArrAcc)that;
          return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<LhsExprC>(comp, a.item1, b.item1)
            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ExprC>(comp, a.item2, b.item2);
        }
        case 9:
        {
          RhsTupAcc a = (RhsTupAcc)this, b = (RhsTupAcc)that;
          return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<LhsExprC>(comp, a.item1, b.item1)
            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<int>(comp, a.item2, b.item2);
        }
        case 10:
        {
          ArrNew a = (ArrNew)this, b = (ArrNew)that;
          return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ExprC[]>(comp, a.item, b.item);
        }
        case 11:
        {
          TupNew a = (TupNew)this, b = (TupNew)that;
          return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ExprC[]>(comp, a.item, b.item);
        }
      }
      return true;
    }

    public bool Equals(ExprC obj) => Equals(obj, LanguagePrimitives.GenericEqualityERComparer);

    public override bool Equals(object obj) => obj is ExprC that && Equals(that);

    /// <summary>
    /// Same fold as LhsExprC: h starts at the tag and each field is mixed in with h = C +
    /// (fieldHash + (h &lt;&lt; 6) + (h &gt;&gt; 2)). For ConstN 7 (tag 2): h &lt;&lt; 6 is 128 and
    /// h &gt;&gt; 2 is 0, so the hash is C + (hash of 7 + 128).
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      int h = _tag;
      switch (_tag)
      {
        case 0:
        {
          RhsVar a = (RhsVar)this;
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, a.item) + ((h << 6) + (h >> 2)));
          break;
        }
        case 1:
        {
          ConstB a = (ConstB)this;
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<bool>(comp, a.item) + ((h << 6) + (h >> 2)));
          break;
        }
        case 2:
        {
          ConstN a = (ConstN)this;
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int>(comp, a.item) + ((h << 6) + (h >> 2)));
          break;
        }
        case 3:
        {
          ConstZ a = (ConstZ)this;
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int>(comp, a.item) + ((h << 6) + (h >> 2)));
          break;
        }
        case 4:
        {
          Apply1 a = (Apply1)this;
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<UnaryOp>(comp, a.item1) + ((h << 6) + (h >> 2)));
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ExprC>(comp, a.item2) + ((h << 6) + (h >> 2)));
          break;
        }
        case 5:
        {
          Apply2 a = (Apply2)this;
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<BinaryOp>(comp, a.item1) + ((h << 6) + (h >> 2)));
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ExprC>(comp, a.item2) + ((h << 6) + (h >> 2)));
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ExprC>(comp, a.item3) + ((h << 6) + (h >> 2)));
          break;
        }
        case 6:
        {
          CndExpr a = (CndExpr)this;
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ExprC>(comp, a.item1) + ((h << 6) + (h >> 2)));
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ExprC>(comp, a.item2) + ((h << 6) + (h >> 2)));
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ExprC>(comp, a.item3) + ((h << 6) + (h >> 2)));
          break;
        }
        case 7:
        {
          FunApp a = (FunApp)this;
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, a.item1) + ((h << 6) + (h >> 2)));
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ExprC[]>(comp, a.item2) + ((h << 6) + (h >> 2)));
          break;
        }
        case 8:
        {
          RhsArrAcc a = (RhsArrAcc)this;
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<LhsExprC>(comp, a.item1) + ((h << 6) + (h >> 2)));
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ExprC>(comp, a.item2) + ((h << 6) + (h >> 2)));
          break;
        }
        case 9:
        {
          RhsTupAcc a = (RhsTupAcc)this;
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<LhsExprC>(comp, a.item1) + ((h << 6) + (h >> 2)));
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int>(comp, a.item2) + ((h << 6) + (h >> 2)));
          break;
        }
        case 10:
        {
          ArrNew a = (ArrNew)this;
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ExprC[]>(comp, a.item) + ((h << 6) + (h >> 2)));
          break;
        }
        case 11:
        {
          TupNew a = (TupNew)this;
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ExprC[]>(comp, a.item) + ((h << 6) + (h >> 2)));
          break;
        }
      }
      return h;
    }

    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
  }

  public partial class Statement
  {
    /// <summary>
    /// Tag numbers of the statement forms; they fix the sort order between statements of different
    /// kinds.
    /// </summary>
    public static class Tags
    {
      public const int Nothing = 0;
      public const int SglAssign = 1;
      public const int DblAssign = 2;
      public const int AssertMC = 3;
      public const int FunCall = 4;
      public const int Sequence = 5;
      public const int IfThenElse = 6;
      public const int WhileDo = 7;
      public const int DoWhile = 8;
      public const int ForLoop = 9;
      public const int LocDec = 10;
      public const int Return = 11;
      public const int CSync = 12;
    }














    /// <summary>
    /// Assignment of one expression (item2) to one left-hand side (item1).
    /// </summary>
    [Serializable]
    public class SglAssign : Statement
    {
      internal readonly LhsExprC item1;
      internal readonly ExprC item2;
      internal SglAssign(LhsExprC item1, ExprC item2) : base(1)
      {
        this.item1 = item1;
        this.item2 = item2;
      }
      public LhsExprC Item1 => item1;
      public ExprC Item2 => item2;
    }

    /// <summary>
    /// Two targets (item1, item2) and one expression (item3); all three take part in ordering,
    /// equality and hashing, targets first.
    /// </summary>
    [Serializable]
    public class DblAssign : Statement
    {
      internal readonly LhsExprC item1;
      internal readonly LhsExprC item2;
      internal readonly ExprC item3;
      internal DblAssign(LhsExprC item1, LhsExprC item2, ExprC item3) : base(2)
      {
        this.item1 = item1;
        this.item2 = item2;
        this.item3 = item3;
      }
      public LhsExprC Item1 => item1;
      public LhsExprC Item2 => item2;
      public ExprC Item3 => item3;
    }

    /// <summary>
    /// Assertion over a single expression; it compares by that expression alone.
    /// </summary>
    [Serializable]
    public class AssertMC : Statement
    {
      internal readonly ExprC item;
      internal AssertMC(ExprC item) : base(3)
      {
        this.item = item;
      }
      public ExprC Item => item;
    }

    /// <summary>
    /// Call as a statement: function name plus argument expressions, with the same field layout as
    /// ExprC.FunApp but a separate type.
    /// </summary>
    [Serializable]
    public class FunCall : Statement
    {
      internal readonly string item1;
      internal readonly ExprC[] item2;
      internal FunCall(string item1, ExprC[] item2) : base(4)
      {
        this.item1 = item1;
        this.item2 = item2;
      }
      public string Item1 => item1;
      public ExprC[] Item2 => item2;
    }

    /// <summary>
    /// Binary composition of two statements; longer blocks are nested Sequences, so comparing or
    /// hashing a long block recurses once per statement.
    /// </summary>
    [Serializable]
    public class Sequence : Statement
    {
      internal readonly Statement item1;
      internal readonly Statement item2;
      internal Sequence(Statement item1, Statement item2) : base(5)
      {
        this.item1 = item1;
        this.item2 = item2;
      }
      public Statement Item1 => item1;
      public Statement Item2 => item2;
    }

    /// <summary>
    /// item1 is the test expression, item2 and item3 the two branch statements; equality needs all
    /// three to match.
    /// </summary>
    [Serializable]
    public class IfThenElse : Statement
    {
      internal readonly ExprC item1;
      internal readonly Statement item2;
      internal readonly Statement item3;
      internal IfThenElse(ExprC item1, Statement item2, Statement item3) : base(6)
      {
        this.item1 = item1;
        this.item2 = item2;
        this.item3 = item3;
      }
      public ExprC Item1 => item1;
      public Statement Item2 => item2;
      public Statement Item3 => item3;
    }

    /// <summary>
    /// Expression first, then the body; DoWhile stores the same two kinds of field in the opposite
    /// order.
    /// </summary>
    [Serializable]
    public class WhileDo : Statement
    {
      internal readonly ExprC item1;
      internal readonly Statement item2;
      internal WhileDo(ExprC item1, Statement item2) : base(7)
      {
        this.item1 = item1;
        this.item2 = item2;
      }
      public ExprC Item1 => item1;
      public Statement Item2 => item2;
    }

    /// <summary>
    /// Body first, then the expression; comparison follows that field order, body before
    /// expression.
    /// </summary>
    [Serializable]
    public class DoWhile : Statement
    {
      internal readonly Statement item1;
      internal readonly ExprC item2;
      internal DoWhile(Statement item1, ExprC item2) : base(8)
      {
        this.item1 = item1;
        this.item2 = item2;
      }
      public Statement Item1 => item1;
      public ExprC Item2 => item2;
    }

    /// <summary>
    /// item1 is a variable name, item2 and item3 expressions and item4 the body; ordering compares
    /// them in that sequence.
    /// </summary>
    [Serializable]
    public class ForLoop : Statement
    {
      internal readonly string item1;
      internal readonly ExprC item2;
      internal readonly ExprC item3;
      internal readonly Statement item4;
      internal ForLoop(string item1, ExprC item2, ExprC item3, Statement item4) : base(9)
      {
        this.item1 = item1;
        this.item2 = item2;
        this.item3 = item3;
        this.item4 = item4;
      }
      public string Item1 => item1;
      public ExprC Item2 => item2;
      public ExprC Item3 => item3;
      public Statement Item4 => item4;
    }

    /// <summary>
    /// item1 pairs names with their types and item2 is the statement they are declared for;
    /// comparison looks at the declaration array before the body.
    /// </summary>
    [Serializable]
    public class LocDec : Statement
    {
      internal readonly Tuple<string, TypeC>[] item1;
      internal readonly Statement item2;
      internal LocDec(Tuple<string, TypeC>[] item1, Statement item2) : base(10)
      {
        this.item1 = item1;
        this.item2 = item2;
      }
      public Tuple<string, TypeC>[] Item1 => item1;
      public Statement Item2 => item2;
    }

    /// <summary>
    /// The optional value is an F# option, whose None is represented as null; comparison and
    /// equality go through F#'s generic functions, which accept that null.
    /// </summary>
    [Serializable]
    public class Return : Statement
    {
      internal readonly FSharpOption<ExprC> item;
      internal Return(FSharpOption<ExprC> item) : base(11)
      {
        this.item = item;
      }
      public FSharpOption<ExprC> Item => item;
    }

    /// <summary>
    /// Lexicographic order like the other unions: tag, then fields of the case left to right. Tags
    /// with no entry in the switch, 0 and 12, reach the final return and compare equal once the
    /// tags match. Null sorts first; a non-Statement argument throws on the cast.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      Statement that = (Statement)obj;
      if (that == null) return 1;
      if (_tag != that._tag) return _tag < that._tag ? -1 : 1;
      int c;
      switch (_tag)
      {
        case 1:
        {
          SglAssign a = (SglAssign)this, b = (SglAssign)that;
          c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<LhsExprC>(comp, a.item1, b.item1);
          if (c != 0) return c;
          return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<ExprC>(comp, a.item2, b.item2);
        }
        case 2:
        {
          DblAssign a = (DblAssign)this, b = (DblAssign)that;
          c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<LhsExprC>(comp, a.item1, b.item1);
          if (c != 0) return c;
          c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<LhsExprC>(comp, a.item2, b.item2);
          if (c != 0) return c;
          return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<ExprC>(comp, a.item3, b.item3);
        }
        case 3:
        {
          AssertMC a = (AssertMC)this, b = (AssertMC)that;
          return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<ExprC>(comp, a.item, b.item);
        }
        case 4:
        {
          FunCall a = (FunCall)this, b = (FunCall)that;
          c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string>(comp, a.item1, b.item1);
          if (c != 0) return c;
          return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<ExprC[]>(comp, a.item2, b.item2);
        }
        case 5:
        {
          Sequence a = (Sequence)this, b = (Sequence)that;
          c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Statement>(comp, a.item1, b.item1);
          if (c != 0) return c;
          return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Statement>(comp, a.item2, b.item2);
        }
        case 6:
        {
          IfThenElse a = (IfThenElse)this, b = (IfThenElse)that;
          c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<ExprC>(comp, a.item1, b.item1);
          if (c != 0) return c;
          c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Statement>(comp, a.item2, b.item2);
          if (c != 0) return c;
          return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Statement>(comp, a.item3, b.item3);
        }
        case 7:
        {
          WhileDo a = (WhileDo)this, b = (WhileDo)that;
          c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<ExprC>(comp, a.item1, b.item1);
          if (c != 0) return c;
          return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Statement>(comp, a.item2, b.item2);
        }
        case 8:
        {
          DoWhile a = (DoWhile)this, b = (DoWhile)that;
          c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Statement>(comp, a.item1, b.item1);
          if (c != 0) return c;
          return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<ExprC>(comp, a.item2, b.item2);
        }
        case 9:
        {
          ForLoop a = (ForLoop)this, b = (ForLoop)that;
          c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string>(comp, a.item1, b.item1);
          if (c != 0) return c;
          c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<ExprC>(comp, a.item2, b.item2);
          if (c != 0) return c;
          c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<ExprC>(comp, a.item3, b.item3);
          if (c != 0) return c;
          return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Statement>(comp, a.item4, b.item4);
        }
        case 10:
        {
          LocDec a = (LocDec)this, b = (LocDec)that;
          c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<string, TypeC>[]>(comp, a.item1, b.item1);
          if (c != 0) return c;
          return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Statement>(comp, a.item2, b.item2);
        }
        // F#'s generic comparison orders None before any Some, so a bare Return sorts before one
        // with a value.
        case 11:
        {
          Return a = (Return)this, b = (Return)that;
          return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<ExprC>>(comp, a.item, b.item);
        }
      }
      return 0;
    }

    /// <summary>
    /// Field-by-field equality in the same order as CompareTo; for tags 0 and 12 matching tags
    /// alone give true.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      Statement that = obj as Statement;
      if (that == null || _tag != that._tag) return false;
      switch (_tag)
      {
        case 1:
        {
          SglAssign a = (SglAssign)this, b = (SglAssign)that;
          return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<LhsExprC>(comp, a.item1, b.item1)
            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ExprC>(comp, a.item2, b.item2);
        }
        case 2:
        {
          DblAssign a = (DblAssign)this, b = (DblAssign)that;
          return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<LhsExprC>(comp, a.item1, b.item1)
            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<LhsExprC>(comp, a.item2, b.item2)
            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ExprC>(comp, a.item3, b.item3);
        }
        case 3:
        {
          AssertMC a = (AssertMC)this, b = (AssertMC)that;
          return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ExprC>(comp, a.item, b.item);
        }
        case 4:
        {
          FunCall a = (FunCall)this, b = (FunCall)that;
          return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, a.item1, b.item1)
            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ExprC[]>(comp, a.item2, b.item2);
        }
        case 5:
        {
          Sequence a = (Sequence)this, b = (Sequence)that;
          return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Statement>(comp, a.item1, b.item1)
            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Statement>(comp, a.item2, b.item2);
        }
        case 6:
        {
          IfThenElse a = (IfThenElse)this, b = (IfThenElse)that;
          return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ExprC>(comp, a.item1, b.item1)
            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Statement>(comp, a.item2, b.item2)
            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Statement>(comp, a.item3, b.item3);
        }
        case 7:
        {
          WhileDo a = (WhileDo)this, b = (WhileDo)that;
          return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ExprC>(comp, a.item1, b.item1)
            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Statement>(comp, a.item2, b.item2);
        }
        case 8:
        {
          DoWhile a = (DoWhile)this, b = (DoWhile)that;
          return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Statement>(comp, a.item1, b.item1)
            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ExprC>(comp, a.item2, b.item2);
        }
        case 9:
        {
          ForLoop a = (ForLoop)this, b = (ForLoop)that;
          return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, a.item1, b.item1)
            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ExprC>(comp, a.item2, b.item2)
            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ExprC>(comp, a.item3, b.item3)
            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Statement>(comp, a.item4, b.item4);
        }
        case 10:
        {
          LocDec a = (LocDec)this, b = (LocDec)that;
          return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<string, TypeC>[]>(comp, a.item1, b.item1)
            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Statement>(comp, a.item2, b.item2);
        }
        case 11:
        {
          Return a = (Return)this, b = (Return)that;
          return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<ExprC>>(comp, a.item, b.item);
        }
      }
      return true;
    }

    public bool Equals(Statement obj) => Equals(obj, LanguagePrimitives.GenericEqualityERComparer);

    public override bool Equals(object obj) => obj is Statement that && Equals(that);

    /// <summary>
    /// Starts from the tag and folds in each field with h = C + (fieldHash + (h &lt;&lt; 6) + (h
    /// &gt;&gt; 2)). Tags 0 and 12 have no case here, so their hash is just the tag.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      int h = _tag;
      switch (_tag)
      {
        case 1:
        {
          SglAssign a = (SglAssign)this;
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<LhsExprC>(comp, a.item1) + ((h << 6) + (h >> 2)));
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ExprC>(comp, a.item2) + ((h << 6) + (h >> 2)));
          break;
        }
        case 2:
        {
          DblAssign a = (DblAssign)this;
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<LhsExprC>(comp, a.item1) + ((h << 6) + (h >> 2)));
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<LhsExprC>(comp, a.item2) + ((h << 6) + (h >> 2)));
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ExprC>(comp, a.item3) + ((h << 6) + (h >> 2)));
          break;
        }
        case 3:
        {
          AssertMC a = (AssertMC)this;
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ExprC>(comp, a.item) + ((h << 6) + (h >> 2)));
          break;
        }
        case 4:
        {
          FunCall a = (FunCall)this;
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, a.item1) + ((h << 6) + (h >> 2)));
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ExprC[]>(comp, a.item2) + ((h << 6) + (h >> 2)));
          break;
        }
        case 5:
        {
          Sequence a = (Sequence)this;
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Statement>(comp, a.item1) + ((h << 6) + (h >> 2)));
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Statement>(comp, a.item2) + ((h << 6) + (h >> 2)));
          break;
        }
        case 6:
        {
          IfThenElse a = (IfThenElse)this;
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ExprC>(comp, a.item1) + ((h << 6) + (h >> 2)));
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Statement>(comp, a.item2) + ((h << 6) + (h >> 2)));
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Statement>(comp, a.item3) + ((h << 6) + (h >> 2)));
          break;
        }
        case 7:
        {
          WhileDo a = (WhileDo)this;
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ExprC>(comp, a.item1) + ((h << 6) + (h >> 2)));
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Statement>(comp, a.item2) + ((h << 6) + (h >> 2)));
          break;
        }
        case 8:
        {
          DoWhile a = (DoWhile)this;
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Statement>(comp, a.item1) + ((h << 6) + (h >> 2)));
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ExprC>(comp, a.item2) + ((h << 6) + (h >> 2)));
          break;
        }
        case 9:
        {
          ForLoop a = (ForLoop)this;
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, a.item1) + ((h << 6) + (h >> 2)));
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ExprC>(comp, a.item2) + ((h << 6) + (h >> 2)));
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ExprC>(comp, a.item3) + ((h << 6) + (h >> 2)));
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Statement>(comp, a.item4) + ((h << 6) + (h >> 2)));
          break;
        }
        case 10:
        {
          LocDec a = (LocDec)this;
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Tuple<string, TypeC>[]>(comp, a.item1) + ((h << 6) + (h >> 2)));
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Statement>(comp, a.item2) + ((h << 6) + (h >> 2)));
          break;
        }
        case 11:
        {
          Return a = (Return)this;
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<ExprC>>(comp, a.item) + ((h << 6) + (h >> 2)));
          break;
        }
      }
      return h;
    }

    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
  }

  [Serializable]
  [CompilationMapping(SourceConstructFlags.SumType)]
  public partial class CmdType : IEquatable<CmdType>, IStructuralEquatable, IComparable<CmdType>, IComparable, IStructuralComparable
  {
    /// <summary>
    /// Tag numbers of the flat commands; their operands are plain strings, which isVarname tells
    /// apart as variable names or constants, and jump targets are ints.
    /// </summary>
    public static class Tags
    {
      public const int CmdCopy = 0;
      public const int CmdSglAssign = 1;
      public const int CmdDblAssign = 2;
      public const int CmdAccessArr = 3;
      public const int CmdAssignArr = 4;
      public const int CmdAssignCnd = 5;
      public const int CmdGoto = 6;
      public const int CmdIfGoto = 7;
      public const int CmdAssert = 8;
      public const int CmdReturn = 9;
      public const int CmdSync = 10;
    }

    internal readonly int _tag;

    internal CmdType(int _tag)
    {
      this._tag = _tag;
    }

    public int Tag => _tag;

    /// <summary>
    /// Factory for the two-string copy command; every case except CmdSync is built through a New
    /// method like this one, since the case constructors are internal.
    /// </summary>
    public static CmdType NewCmdCopy(string item1, string item2) => new CmdCopy(item1, item2);
    public bool IsCmdCopy => Tag == 0;

    public static CmdType NewCmdSglAssign(string item1, string item2, BinaryOp item3, string item4) => new CmdSglAssign(item1, item2, item3, item4);
    public bool IsCmdSglAssign => Tag == 1;

    public static CmdType NewCmdDblAssign(string item1, string item2, string item3, BinaryOp item4, string item5) => new CmdDblAssign(item1, item2, item3, item4, item5);
    public bool IsCmdDblAssign => Tag == 2;

    public static CmdType NewCmdAccessArr(string item1, string item2, string item3) => new CmdAccessArr(item1, item2, item3);
    public bool IsCmdAccessArr => Tag == 3;

    public static CmdType NewCmdAssignArr(string item1, string item2, string item3) => new CmdAssignArr(item1, item2, item3);
    public bool IsCmdAssignArr => Tag == 4;

    public static CmdType NewCmdAssignCnd(string item1, string item2, string item3, string item4) => new CmdAssignCnd(item1, item2, item3, item4);
    public bool IsCmdAssignCnd => Tag == 5;

    /// <summary>
    /// Unconditional jump whose int operand is the target; CmdIfGoto adds a string operand before
    /// its target.
    /// </summary>
    public static CmdType NewCmdGoto(int item) => new CmdGoto(item);
    public bool IsCmdGoto => Tag == 6;

    public static CmdType NewCmdIfGoto(string item1, int item2) => new CmdIfGoto(item1, item2);
    public bool IsCmdIfGoto => Tag == 7;

    public static CmdType NewCmdAssert(string item) => new CmdAssert(item);
    public bool IsCmdAssert => Tag == 8;

    public static CmdType NewCmdReturn(string item) => new CmdReturn(item);
    public bool IsCmdReturn => Tag == 9;

    /// <summary>
    /// CmdSync carries no operands, so one cached instance serves for it, like the operator
    /// singletons.
    /// </summary>
    internal static readonly CmdType _unique_CmdSync = new CmdType(10);
    public static CmdType CmdSync => _unique_CmdSync;
    public bool IsCmdSync => Tag == 10;

    [Serializable]
    public class CmdCopy : CmdType
    {
      internal readonly string item1;
      internal readonly string item2;
      internal CmdCopy(string item1, string item2) : base(0)
      {
        this.item1 = item1;
        this.item2 = item2;
      }
      public string Item1 => item1;
      public string Item2 => item2;
    }

    /// <summary>
    /// Three string operands with the operator between the second and the fourth; all five fields
    /// compare in declaration order.
    /// </summary>
    [Serializable]
    public class CmdSglAssign : CmdType
    {
      internal readonly string item1;
      internal readonly string item2;
      internal readonly BinaryOp item3;
      internal readonly string item4;
      internal CmdSglAssign(string item1, string item2, BinaryOp item3, string item4) : base(1)
      {
        this.item1 = item1;
        this.item2 = item2;
        this.item3 = item3;
        this.item4 = item4;
      }
      public string Item1 => item1;
      public string Item2 => item2;
      public BinaryOp Item3 => item3;
      public string Item4 => item4;
    }

    /// <summary>
    /// Three leading strings, then the operator, then one more string; the operator compares after
    /// the first three strings.
    /// </summary>
    [Serializable]
    public class CmdDblAssign : CmdType
    {
      internal readonly string item1;
      internal readonly string item2;
      internal readonly string item3;
      internal readonly BinaryOp item4;
      internal readonly string item5;
      internal CmdDblAssign(string item1, string item2, string item3, BinaryOp item4, string item5) : base(2)
      {
        this.item1 = item1;
        this.item2 = item2;
        this.item3 = item3;
        this.item4 = item4;
        this.item5 = item5;
      }
      public string Item1 => item1;
      public string Item2 => item2;
      public string Item3 => item3;
      public BinaryOp Item4 => item4;
      public string Item5 => item5;
    }

    [Serializable]
    public class CmdAccessArr : CmdType
    {
      internal readonly string item1;
      internal readonly string item2;
      internal readonly string item3;
      internal CmdAccessArr(string item1, string item2, string item3) : base(3)
      {
        this.item1 = item1;
        this.item2 = item2;
        this.item3 = item3;
      }
      public string Item1 => item1;
      public string Item2 => item2;
      public string Item3 => item3;
    }

    [Serializable]
    public class CmdAssignArr : CmdType
    {
      internal readonly string item1;
      internal readonly string item2;
      internal readonly string item3;
      internal CmdAssignArr(string item1, string item2, string item3) : base(4)
      {
        this.item1 = item1;
        this.item2 = item2;
        this.item3 = item3;
      }
      public string Item1 => item1;
      public string Item2 => item2;
      public string Item3 => item3;
    }

    /// <summary>
    /// Four string operands and no operator; ordering and equality consider them left to right.
    /// </summary>
    [Serializable]
    public class CmdAssignCnd : CmdType
    {
      internal readonly string item1;
      internal readonly string item2;
      internal readonly string item3;
      internal readonly string item4;
      internal CmdAssignCnd(string item1, string item2, string item3, string item4) : base(5)
      {
        this.item1 = item1;
        this.item2 = item2;
        this.item3 = item3;
        this.item4 = item4;
      }
      public string Item1 => item1;
      public string Item2 => item2;
      public string Item3 => item3;
      public string Item4 => item4;
    }

    [Serializable]
    public class CmdGoto : CmdType
    {
      internal readonly int item;
      internal CmdGoto(int item) : base(6)
      {
        this.item = item;
      }
      public int Item => item;
    }

    /// <summary>
    /// item1 is a string operand and item2 the int jump target; ordering compares the operand
    /// first.
    /// </summary>
    [Serializable]
    public class CmdIfGoto : CmdType
    {
      internal readonly string item1;
      internal readonly int item2;
      internal CmdIfGoto(string item1, int item2) : base(7)
      {
        this.item1 = item1;
        this.item2 = item2;
      }
      public string Item1 => item1;
      public int Item2 => item2;
    }

    [Serializable]
    public class CmdAssert : CmdType
    {
      internal readonly string item;
      internal CmdAssert(string item) : base(8)
      {
        this.item = item;
      }
      public string Item => item;
    }

    [Serializable]
    public class CmdReturn : CmdType
    {
      internal readonly string item;
      internal CmdReturn(string item) : base(9)
      {
        this.item = item;
      }
      public string Item => item;
    }

    public int CompareTo(CmdType obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);

    public int CompareTo(object obj) => CompareTo((CmdType)obj);

    /// <summary>
    /// Lexicographic order: tag, then each operand in declaration order. CmdSync (tag 10) has no
    /// switch case, so two CmdSync values compare 0. Null sorts first; a non-CmdType argument
    /// throws on the cast.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      CmdType that = (CmdType)obj;
      if (that == null) return 1;
      if (_tag != that._tag) return _tag < that._tag ? -1 : 1;
      int c;
      switch (_tag)
      {
        case 0:
        {
          CmdCopy a = (CmdCopy)this, b = (CmdCopy)that;
          c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string>(comp, a.item1, b.item1);
          if (c != 0) return c;
          return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string>(comp, a.item2, b.item2);
        }
        case 1:
        {
          CmdSglAssign a = (CmdSglAssign)this, b = (CmdSglAssign)that;
          c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string>(comp, a.item1, b.item1);
          if (c != 0) return c;
          c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string>(comp, a.item2, b.item2);
          if (c != 0) return c;
          c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<BinaryOp>(comp, a.item3, b.item3);
          if (c != 0) return c;
          return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string>(comp, a.item4, b.item4);
        }
        case 2:
        {
          CmdDblAssign a = (CmdDblAssign)this, b = (CmdDblAssign)that;
          c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string>(comp, a.item1, b.item1);
          if (c != 0) return c;
          c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string>(comp, a.item2, b.item2);
          if (c != 0) return c;
          c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string>(comp, a.item3, b.item3);
          if (c != 0) return c;
          c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<BinaryOp>(comp, a.item4, b.item4);
          if (c != 0) return c;
          return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string>(comp, a.item5, b.item5);
        }
        case 3:
        {
          CmdAccessArr a = (CmdAccessArr)this, b = (CmdAccessArr)that;
          c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string>(comp, a.item1, b.item1);
          if (c != 0) return c;
          c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string>(comp, a.item2, b.item2);
          if (c != 0) return c;
          return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string>(comp, a.item3, b.item3);
        }
        case 4:
        {
          CmdAssignArr a = (CmdAssignArr)this, b = (CmdAssignArr)that;
          c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string>(comp, a.item1, b.item1);
          if (c != 0) return c;
          c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string>(comp, a.item2, b.item2);
          if (c != 0) return c;
          return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string>(comp, a.item3, b.item3);
        }
        case 5:
        {
          CmdAssignCnd a = (CmdAssignCnd)this, b = (CmdAssignCnd)that;
          c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string>(comp, a.item1, b.item1);
          if (c != 0) return c;
          c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string>(comp, a.item2, b.item2);
          if (c != 0) return c;
          c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string>(comp, a.item3, b.item3);
          if (c != 0) return c;
          return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string>(comp, a.item4, b.item4);
        }
        case 6:
        {
          CmdGoto a = (CmdGoto)this, b = (CmdGoto)that;
          return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<int>(comp, a.item, b.item);
        }
        case 7:
        {
          CmdIfGoto a = (CmdIfGoto)this, b = (CmdIfGoto)that;
          c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string>(comp, a.item1, b.item1);
          if (c != 0) return c;
          return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<int>(comp, a.item2, b.item2);
        }
        case 8:
        {
          CmdAssert a = (CmdAssert)this, b = (CmdAssert)that;
          return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string>(comp, a.item, b.item);
        }
        case 9:
        {
          CmdReturn a = (CmdReturn)this, b = (CmdReturn)that;
          return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string>(comp, a.item, b.item);
        }
      }
      return 0;
    }

    /// <summary>
    /// Operand-by-operand equality; for CmdSync a matching tag alone gives true.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      CmdType that = obj as CmdType;
      if (that == null || _tag != that._tag) return false;
      switch (_tag)
      {
        case 0:
        {
          CmdCopy a = (CmdCopy)this, b = (CmdCopy)that;
          return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, a.item1, b.item1)
            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, a.item2, b.item2);
        }
        case 1:
        {
          CmdSglAssign a = (CmdSglAssign)this, b = (CmdSglAssign)that;
          return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, a.item1, b.item1)
            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, a.item2, b.item2)
            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<BinaryOp>(comp, a.item3, b.item3)
            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, a.item4, b.item4);
        }
        case 2:
        {
          CmdDblAssign a = (CmdDblAssign)this, b = (CmdDblAssign)that;
          return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, a.item1, b.item1)
            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, a.item2, b.item2)
            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, a.item3, b.item3)
            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<BinaryOp>(comp, a.item4, b.item4)
            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, a.item5, b.item5);
        }
        case 3:
        {
          CmdAccessArr a = (CmdAccessArr)this, b = (CmdAccessArr)that;
          return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, a.item1, b.item1)
            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, a.item2, b.item2)
            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, a.item3, b.item3);
        }
        case 4:
        {
          CmdAssignArr a = (CmdAssignArr)this, b = (CmdAssignArr)that;
          return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, a.item1, b.item1)
            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, a.item2, b.item2)
            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, a.item3, b.item3);
        }
        case 5:
        {
          CmdAssignCnd a = (CmdAssignCnd)this, b = (CmdAssignCnd)that;
          return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, a.item1, b.item1)
            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, a.item2, b.item2)
            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, a.item3, b.item3)
            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, a.item4, b.item4);
        }
        case 6:
        {
          CmdGoto a = (CmdGoto)this, b = (CmdGoto)that;
          return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<int>(comp, a.item, b.item);
        }
        case 7:
        {
          CmdIfGoto a = (CmdIfGoto)this, b = (CmdIfGoto)that;
          return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, a.item1, b.item1)
            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<int>(comp, a.item2, b.item2);
        }
        case 8:
        {
          CmdAssert a = (CmdAssert)this, b = (CmdAssert)that;
          return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, a.item, b.item);
        }
        case 9:
        {
          CmdReturn a = (CmdReturn)this, b = (CmdReturn)that;
          return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, a.item, b.item);
        }
      }
      return true;
    }

    public bool Equals(CmdType obj) => Equals(obj, LanguagePrimitives.GenericEqualityERComparer);

    public override bool Equals(object obj) => obj is CmdType that && Equals(that);

    /// <summary>
    /// Starts at the tag and folds each operand in with h = C + (fieldHash + (h &lt;&lt; 6) + (h
    /// &gt;&gt; 2)); CmdSync's hash is its tag, 10.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      int h = _tag;
      switch (_tag)
      {
        case 0:
        {
          CmdCopy a = (CmdCopy)this;
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, a.item1) + ((h << 6) + (h >> 2)));
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, a.item2) + ((h << 6) + (h >> 2)));
          break;
        }
        case 1:
        {
          CmdSglAssign a = (CmdSglAssign)this;
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, a.item1) + ((h << 6) + (h >> 2)));
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, a.item2) + ((h << 6) + (h >> 2)));
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<BinaryOp>(comp, a.item3) + ((h << 6) + (h >> 2)));
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, a.item4) + ((h << 6) + (h >> 2)));
          break;
        }
        case 2:
        {
          CmdDblAssign a = (CmdDblAssign)this;
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, a.item1) + ((h << 6) + (h >> 2)));
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, a.item2) + ((h << 6) + (h >> 2)));
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, a.item3) + ((h << 6) + (h >> 2)));
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<BinaryOp>(comp, a.item4) + ((h << 6) + (h >> 2)));
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, a.item5) + ((h << 6) + (h >> 2)));
          break;
        }
        case 3:
        {
          CmdAccessArr a = (CmdAccessArr)this;
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, a.item1) + ((h << 6) + (h >> 2)));
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, a.item2) + ((h << 6) + (h >> 2)));
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, a.item3) + ((h << 6) + (h >> 2)));
          break;
        }
        case 4:
        {
          CmdAssignArr a = (CmdAssignArr)this;
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, a.item1) + ((h << 6) + (h >> 2)));
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, a.item2) + ((h << 6) + (h >> 2)));
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, a.item3) + ((h << 6) + (h >> 2)));
          break;
        }
        case 5:
        {
          CmdAssignCnd a = (CmdAssignCnd)this;
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, a.item1) + ((h << 6) + (h >> 2)));
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, a.item2) + ((h << 6) + (h >> 2)));
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, a.item3) + ((h << 6) + (h >> 2)));
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, a.item4) + ((h << 6) + (h >> 2)));
          break;
        }
        case 6:
        {
          CmdGoto a = (CmdGoto)this;
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int>(comp, a.item) + ((h << 6) + (h >> 2)));
          break;
        }
        case 7:
        {
          CmdIfGoto a = (CmdIfGoto)this;
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, a.item1) + ((h << 6) + (h >> 2)));
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int>(comp, a.item2) + ((h << 6) + (h >> 2)));
          break;
        }
        case 8:
        {
          CmdAssert a = (CmdAssert)this;
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, a.item) + ((h << 6) + (h >> 2)));
          break;
        }
        case 9:
        {
          CmdReturn a = (CmdReturn)this;
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, a.item) + ((h << 6) + (h >> 2)));
          break;
        }
      }
      return h;
    }

    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
  }

  /// <summary>
  /// Types of MiniC. Tags 0 to 2 are the scalar types (IsScalarType), 5 is the type of a function,
  /// which ExpandFunCallsInMiniC drops from the globals. The data types (all but functions) share
  /// the base VarCType, which MkMemRegMaps tests to give a local its memory.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.SumType)]
  public abstract partial class TypeC : IEquatable<TypeC>, IStructuralEquatable, IComparable<TypeC>, IComparable, IStructuralComparable
  {
    /// <summary>
    /// Tag numbers of the types; scalars sort first (bool, nat, int), then arrays, tuples and
    /// functions.
    /// </summary>
    public static class Tags
    {
      public const int Cbool = 0;
      public const int Cnat = 1;
      public const int Cint = 2;
      public const int Carray = 3;
      public const int Ctuple = 4;
      public const int Cfun = 5;
    }

    internal readonly int _tag;

    internal TypeC(int _tag)
    {
      this._tag = _tag;
    }

    public int Tag => _tag;

    /// <summary>
    /// Abstract base that every TypeC case except Cfun derives from, so a type test against
    /// VarCType holds for exactly those cases.
    /// </summary>
    public abstract class VarCType : TypeC
    {
      internal VarCType(int _tag) : base(_tag) { }
    }

    /// <summary>
    /// One sealed class serves all three scalar types, which differ only in the tag passed in.
    /// </summary>
    internal sealed class _ScalarCase : VarCType
    {
      internal _ScalarCase(int _tag) : base(_tag) { }
    }

    /// <summary>
    /// Each scalar type is one shared instance; comparison, equality and hashing still go by tag,
    /// so they do not rely on the sharing.
    /// </summary>
    internal static readonly TypeC _unique_Cbool = new _ScalarCase(0);
    internal static readonly TypeC _unique_Cnat = new _ScalarCase(1);
    internal static readonly TypeC _unique_Cint = new _ScalarCase(2);
    public static TypeC Cbool => _unique_Cbool;
    public static TypeC Cnat => _unique_Cnat;
    public static TypeC Cint => _unique_Cint;
    public bool IsCbool => Tag == 0;
    public bool IsCnat => Tag == 1;
    public bool IsCint => Tag == 2;
    public static TypeC NewCarray(TypeC item1, int item2) => new Carray(item1, item2);
    public bool IsCarray => Tag == 3;
    public static TypeC NewCtuple(TypeC[] item) => new Ctuple(item);
    public bool IsCtuple => Tag == 4;
    /// <summary>
    /// item1 holds the parameter types and item2 the optional result; a None (null) result is what
    /// ToString prints as "procedure".
    /// </summary>
    public static TypeC NewCfun(TypeC[] item1, FSharpOption<TypeC> item2) => new Cfun(item1, item2);
    public bool IsCfun => Tag == 5;

    /// <summary>Array of item2 elements of type item1.</summary>
    [Serializable]
    public sealed class Carray : VarCType
    {
      internal readonly TypeC item1;
      internal readonly int item2;
      internal Carray(TypeC item1, int item2) : base(3)
      {
        this.item1 = item1;
        this.item2 = item2;
      }
      public TypeC Item1 => item1;
      public int Item2 => item2;
    }

    /// <summary>
    /// Tuple type listing its components in order; Size adds up their sizes, and TypeOfLhsExprC
    /// indexes this array for component access.
    /// </summary>
    [Serializable]
    public sealed class Ctuple : VarCType
    {
      internal readonly TypeC[] item;
      internal Ctuple(TypeC[] item) : base(4)
      {
        this.item = item;
      }
      public TypeC[] Item => item;
    }

    /// <summary>Parameter types and, for a function (not a procedure), the result type.</summary>
    [Serializable]
    public sealed class Cfun : TypeC
    {
      internal readonly TypeC[] item1;
      internal readonly FSharpOption<TypeC> item2;
      internal Cfun(TypeC[] item1, FSharpOption<TypeC> item2) : base(5)
      {
        this.item1 = item1;
        this.item2 = item2;
      }
      public TypeC[] Item1 => item1;
      public FSharpOption<TypeC> Item2 => item2;
    }

    /// <summary>The type in MiniC syntax, e.g. "nat[4]" or "(| nat, int |)".</summary>
    public override string ToString()
    {
      // Scalars map to their keywords; compound types recurse into their parts.
      switch (_tag)
      {
        case 0: return "bool";
        case 1: return "nat";
        case 2: return "int";
        // Appends the length after the element type, so Carray(Carray(Cint, 3), 2) prints as
        // "int[3][2]".
        case 3: return ((Carray)this).item1.ToString() + "[" + ((Carray)this).item2.ToString() + "]";
        case 4: return "(| " + string.Join(", ", Array.ConvertAll(((Ctuple)this).item, t => t.ToString())) + " |)";
        // Any tag above 4 takes this branch and is treated as Cfun. Cfun([Cint, Cbool], Some Cnat)
        // prints "nat(int, bool)", and Cfun([Cnat], None) prints "procedure(nat)".
        default:
        {
          Cfun f = (Cfun)this;
          return (f.item2 == null ? "procedure" : f.item2.Value.ToString()) + "(" + string.Join(", ", Array.ConvertAll(f.item1, t => t.ToString())) + ")";
        }
      }
    }

    /// <summary>Number of memory words a variable of this type takes.</summary>
    public int Size()
    {
      // Sizes are computed recursively from the leaves, each scalar counting one word.
      switch (_tag)
      {
        case 3:
          // Element size times length, inside checked arithmetic so a product beyond int range
          // throws OverflowException instead of wrapping. Example: Carray(Ctuple[Cnat, Cint], 3)
          // is 2 × 3 = 6 words; a length of 0 gives 0.
          return checked(((Carray)this).item1.Size() * ((Carray)this).item2);
        case 4:
          // Sum of the component sizes, using F#'s Array.sumBy over a lambda converted to an F#
          // function; an empty tuple sizes to 0.
          return ArrayModule.SumBy(FuncConvert.FromFunc((TypeC t) => t.Size()), ((Ctuple)this).item);
        case 5:
          // A function type takes no memory words.
          return 0;
        default:
          return 1;
      }
    }

    public int CompareTo(TypeC obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);

    public int CompareTo(object obj) => CompareTo((TypeC)obj);

    /// <summary>
    /// Tag first, then per case: array element type then length, tuple components structurally,
    /// function parameters then result. Scalars need no further check, so the same tag gives 0.
    /// Null sorts first; a non-TypeC argument throws on the cast.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      TypeC that = (TypeC)obj;
      if (that == null) return 1;
      if (_tag != that._tag) return _tag < that._tag ? -1 : 1;
      int c;
      switch (_tag)
      {
        case 3:
        {
          Carray a = (Carray)this, b = (Carray)that;
          c = a.item1.CompareTo(b.item1, comp);
          if (c != 0) return c;
          // Lengths compare only when the element types tie, so nat[4] sorts before nat[5] but
          // after bool[9].
          return a.item2.CompareTo(b.item2);
        }
        case 4:
          return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<TypeC[]>(comp, ((Ctuple)this).item, ((Ctuple)that).item);
        case 5:
        {
          Cfun a = (Cfun)this, b = (Cfun)that;
          c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<TypeC[]>(comp, a.item1, b.item1);
          if (c != 0) return c;
          return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<TypeC>>(comp, a.item2, b.item2);
        }
      }
      return 0;
    }

    /// <summary>
    /// Equality is defined as CompareTo returning 0 under F#'s generic comparer; the comparer
    /// passed in is not used, so every Equals overload agrees with the ordering.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      TypeC that = obj as TypeC;
      return that != null && CompareTo(that, LanguagePrimitives.GenericComparer) == 0;
    }

    public bool Equals(TypeC obj) => Equals(obj, LanguagePrimitives.GenericEqualityERComparer);

    public override bool Equals(object obj) => obj is TypeC that && Equals(that);

    /// <summary>
    /// Scalars hash to their tag; compound types mix a part hash with the fixed constant C and a
    /// tag-derived term.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      switch (_tag)
      {
        case 3:
          // The array length shifted left by 6, plus 3, is added to the element hash. Example:
          // nat[4] gives C + (1 + (256 + 3)), since Cnat hashes to 1 and 4 << 6 is 256.
          return -1640531527 + (((Carray)this).item1.GetHashCode(comp) + ((((Carray)this).item2 << 6) + 3));
        case 4:
          return -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<TypeC[]>(comp, ((Ctuple)this).item) + (4 << 6));
        case 5:
          // Only the parameter types enter the hash, so two function types differing only in
          // result share a hash; Equals still tells them apart.
          return -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<TypeC[]>(comp, ((Cfun)this).item1) + (5 << 6));
      }
      // Cbool, Cnat and Cint hash to 0, 1 and 2.
      return _tag;
    }

    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
  }

  /// <summary>
  /// A function or procedure: name, parameters, result type (None for a procedure) and body.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class MiniCFunction : IEquatable<MiniCFunction>, IStructuralEquatable, IComparable<MiniCFunction>, IComparable, IStructuralComparable
  {
    /// <summary>
    /// The four record fields; all are assigned only by the constructor and read back through the
    /// matching properties.
    /// </summary>
    internal string name;
    internal Tuple<string, TypeC>[] parameters;
    internal FSharpOption<TypeC> result;
    internal Statement body;

    public MiniCFunction(string name, Tuple<string, TypeC>[] parameters, FSharpOption<TypeC> result, Statement body)
    {
      this.name = name;
      this.parameters = parameters;
      this.result = result;
      this.body = body;
    }

    public string Name => name;
    public Tuple<string, TypeC>[] Parameters => parameters;
    public FSharpOption<TypeC> Result => result;
    public Statement Body => body;

    /// <summary>
    /// Packs the fields into one tuple so ordering, equality and hashing are all structural over
    /// name, then parameters, then result, then body.
    /// </summary>
    private Tuple<string, Tuple<string, TypeC>[], FSharpOption<TypeC>, Statement> Fields() => Tuple.Create(name, parameters, result, body);

    public int CompareTo(MiniCFunction obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);
    public int CompareTo(object obj) => CompareTo((MiniCFunction)obj);
    /// <summary>
    /// A null argument sorts this function after it; otherwise both Fields() tuples are compared,
    /// and a non-MiniCFunction argument throws on the cast.
    /// </summary>
    public int CompareTo(object obj, IComparer comp) => obj == null ? 1 : LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, Fields(), ((MiniCFunction)obj).Fields());
    public bool Equals(object obj, IEqualityComparer comp) => obj is MiniCFunction that && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, Fields(), that.Fields());
    public bool Equals(MiniCFunction obj) => Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
    public override bool Equals(object obj) => obj is MiniCFunction that && Equals(that);
    public int GetHashCode(IEqualityComparer comp) => LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, Fields());
    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
  }

  /// <summary>
  /// A MiniC program: shared (global) declarations, functions and threads (Mains).
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class MiniCProgram : IEquatable<MiniCProgram>, IStructuralEquatable, IComparable<MiniCProgram>, IComparable, IStructuralComparable
  {
    /// <summary>
    /// Each global pairs a name with its type, and each entry of mains pairs a name with its
    /// statement.
    /// </summary>
    internal Tuple<string, TypeC>[] globalVars;
    internal MiniCFunction[] functions;
    internal Tuple<string, Statement>[] mains;

    public MiniCProgram(Tuple<string, TypeC>[] globalVars, MiniCFunction[] functions, Tuple<string, Statement>[] mains)
    {
      this.globalVars = globalVars;
      this.functions = functions;
      this.mains = mains;
    }

    public Tuple<string, TypeC>[] GlobalVars => globalVars;
    public MiniCFunction[] Functions => functions;
    public Tuple<string, Statement>[] Mains => mains;

    /// <summary>
    /// Like MiniCFunction.Fields, this tuple makes the record compare, test equal and hash field by
    /// field: globals, then functions, then mains.
    /// </summary>
    private Tuple<Tuple<string, TypeC>[], MiniCFunction[], Tuple<string, Statement>[]> Fields() => Tuple.Create(globalVars, functions, mains);

    public int CompareTo(MiniCProgram obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);
    public int CompareTo(object obj) => CompareTo((MiniCProgram)obj);
    /// <summary>
    /// Null sorts first (returns 1); a non-MiniCProgram argument throws on the cast.
    /// </summary>
    public int CompareTo(object obj, IComparer comp) => obj == null ? 1 : LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, Fields(), ((MiniCProgram)obj).Fields());
    public bool Equals(object obj, IEqualityComparer comp) => obj is MiniCProgram that && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, Fields(), that.Fields());
    public bool Equals(MiniCProgram obj) => Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
    public override bool Equals(object obj) => obj is MiniCProgram that && Equals(that);
    public int GetHashCode(IEqualityComparer comp) => LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, Fields());
    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
  }

  /// <summary>Errors of the MiniC tools (assembler, code generation, checks).</summary>
  [Serializable]
  public class ExceptionMiniC : Exception
  {
    public ExceptionMiniC(string message) : base(message) { }
    /// <summary>
    /// Returns the message passed to the constructor, under the name F# gives to the first field of
    /// an exception.
    /// </summary>
    public string Data0 => Message;
  }

  // Field-by-field helpers of AbcParamsType's order, equality and hash (the first fields are
  // compared in AbcParamsType itself).
  internal static int CompareAbcParamsRest(AbcParamsType @this, AbcParamsType obj, Unit unitVar) => CompareAbcParamsRestWith(@this, obj, null);

  /// <summary>
  /// Compares nine int parameters in the listed order, stopping at the first difference, then the
  /// four flags, with false before true. Example: equal block sizes but setAssoc 2 against 4
  /// returns a negative result at the second entry. dataWidth is not in these arrays.
  /// </summary>
  internal static int CompareAbcParamsRestWith(AbcParamsType @this, AbcParamsType obj, Unit unitVar)
  {
    int[] a = { @this.blockSize, @this.setAssoc, @this.cacheSize, @this.memSize, @this.pipeFetch, @this.pipeDecode, @this.pipeExecute, @this.pipeMemAccess, @this.pipeRegWrite };
    int[] b = { obj.blockSize, obj.setAssoc, obj.cacheSize, obj.memSize, obj.pipeFetch, obj.pipeDecode, obj.pipeExecute, obj.pipeMemAccess, obj.pipeRegWrite };
    for (int i = 0; i < a.Length; i++)
    {
      int c = a[i].CompareTo(b[i]);
      if (c != 0) return c;
    }
    // The flags are compared only when all nine int parameters are equal.
    bool[] p = { @this.regBypass, @this.forwarding, @this.branchInDecode, @this.singleCycle };
    bool[] q = { obj.regBypass, obj.forwarding, obj.branchInDecode, obj.singleCycle };
    for (int i = 0; i < p.Length; i++)
    {
      int c = p[i].CompareTo(q[i]);
      if (c != 0) return c;
    }
    return 0;
  }

  /// <summary>
  /// Folds fourteen values, starting from 0, with h = C + (v + (h &lt;&lt; 6) + (h &gt;&gt; 2));
  /// flags count as 1 or 0. dataWidth goes first, so the first step gives C + dataWidth. Unlike
  /// CompareAbcParamsRestWith, this includes dataWidth.
  /// </summary>
  internal static int AbcParamsHashCode(AbcParamsType @this, Unit unitVar)
  {
    int h = 0;
    foreach (int v in new[] { @this.dataWidth, @this.blockSize, @this.setAssoc, @this.cacheSize, @this.memSize, @this.pipeFetch, @this.pipeDecode, @this.pipeExecute, @this.pipeMemAccess, @this.pipeRegWrite,
                              @this.regBypass ? 1 : 0, @this.forwarding ? 1 : 0, @this.branchInDecode ? 1 : 0, @this.singleCycle ? 1 : 0 })
      h = -1640531527 + (v + ((h << 6) + (h >> 2)));
    return h;
  }

  /// <summary>
  /// Equal when the five pipeline stage values and the four flags all match; the block,
  /// associativity, cache and memory sizes play no part.
  /// </summary>
  internal static bool PipelineParamsEqual(AbcParamsType @this, AbcParamsType obj, Unit unitVar) =>
    @this.pipeFetch == obj.pipeFetch && @this.pipeDecode == obj.pipeDecode && @this.pipeExecute == obj.pipeExecute && @this.pipeMemAccess == obj.pipeMemAccess
    && @this.pipeRegWrite == obj.pipeRegWrite && @this.regBypass == obj.regBypass && @this.forwarding == obj.forwarding && @this.branchInDecode == obj.branchInDecode
    && @this.singleCycle == obj.singleCycle;

  /// <summary>
  /// Adds only the memory size to the pipeline test; cache geometry and dataWidth are still not
  /// compared.
  /// </summary>
  internal static bool MemAndPipelineParamsEqual(AbcParamsType @this, AbcParamsType obj, Unit unitVar) => @this.memSize == obj.memSize && PipelineParamsEqual(@this, obj, null);
  /// <summary>
  /// The left-hand side an expression denotes: a variable, an array element or a tuple component.
  /// </summary>
  public static LhsExprC Rhs2LhsExpr(ExprC e)
  {
    // Only the three readable-and-writable forms map across, keeping their fields as they are.
    switch (e)
    {
      case ExprC.RhsVar v:
        return LhsExprC.NewLhsVar(v.item);
      case ExprC.RhsArrAcc a:
        return LhsExprC.NewLhsArrAcc(a.item1, a.item2);
      case ExprC.RhsTupAcc t:
        return LhsExprC.NewLhsTupAcc(t.item1, t.item2);
      // Constants, operator applications, conditionals, calls and literals have no write target,
      // so they raise ExceptionMiniC.
      default:
        throw new ExceptionMiniC("not a left-hand side expression");
    }
  }

  /// <summary>
  /// Whether an operand of a command is a variable (it starts with a letter or '_'), not a constant.
  /// </summary>
  public static bool isVarname(string x) => !string.IsNullOrEmpty(x) && (char.IsLetter(x[0]) || x[0] == '_');
  /// <summary>
  /// The type of an expression under the declarations decls (with the expression itself); an
  /// undeclared variable raises ExceptionMiniC.
  /// </summary>
  public static Tuple<TypeC, ExprC> TypeOfExprC(FSharpMap<string, TypeC> decls, ExprC e)
  {
    // Types are computed bottom-up by this method together with TypeOfLhsExprC, which calls back
    // into it for variables. Only the RhsVar and access cases, plus the operands Apply2 passes on,
    // can raise ExceptionMiniC.
    TypeC t;
    switch (e)
    {
      case ExprC.RhsVar v:
        // A name missing from decls raises ExceptionMiniC instead of the map's own
        // KeyNotFoundException.
        if (!decls.ContainsKey(v.item))
          throw new ExceptionMiniC("undeclared variable " + v.item);
        t = decls[v.item];
        break;
      // Boolean constants and unary applications are Cbool without their operand being typed.
      case ExprC.ConstB _:
      case ExprC.Apply1 _:
        t = TypeC.Cbool;
        break;
      case ExprC.ConstN _:
        t = TypeC.Cnat;
        break;
      case ExprC.ConstZ _:
        t = TypeC.Cint;
        break;
      case ExprC.Apply2 a:
        // Both operands are typed only so that an undeclared variable inside them raises
        // ExceptionMiniC; their types are discarded and not matched against the operator.
        TypeOfExprC(decls, a.item2);
        TypeOfExprC(decls, a.item3);
        // The type follows the operator's tag range: up to ModN gives Cnat, AddZ to ModZ gives
        // Cint, anything else Cbool. Example: SubZ (10) gives Cint; EqqN (7) is above ModN and
        // outside 9..13, so it gives Cbool.
        t = a.item1.Tag <= BinaryOp.Tags.ModN ? TypeC.Cnat : a.item1.Tag >= BinaryOp.Tags.AddZ && a.item1.Tag <= BinaryOp.Tags.ModZ ? TypeC.Cint : TypeC.Cbool;
        break;
      case ExprC.CndExpr c:
        // A conditional takes the type of item2 only.
        t = TypeOfExprC(decls, c.item2).Item1;
        break;
      case ExprC.FunApp f:
        // If the name is declared as a Cfun with a result type, that type is used. An undeclared
        // name, a non-function declaration or a procedure (null result) falls back to Cnat, with
        // no error raised.
        t = decls.ContainsKey(f.item1) && decls[f.item1] is TypeC.Cfun fun && fun.item2 != null ? fun.item2.Value : TypeC.Cnat;
        break;
      case ExprC.RhsArrAcc a:
        // Array reads are typed by rebuilding the read as a write target. Example: with a declared
        // as nat[4], reading a at index 0 types the base as nat[4] and yields nat.
        t = TypeOfLhsExprC(decls, LhsExprC.NewLhsArrAcc(a.item1, a.item2)).Item1;
        break;
      case ExprC.RhsTupAcc tu:
        t = TypeOfLhsExprC(decls, LhsExprC.NewLhsTupAcc(tu.item1, tu.item2)).Item1;
        break;
      case ExprC.ArrNew a:
        // Element type comes from the first element and the length from the element count, so
        // [ConstZ 1, ConstZ 2] types as int[2]. An empty literal becomes nat[0], and later
        // elements are not typed.
        t = TypeC.NewCarray(a.item.Length > 0 ? TypeOfExprC(decls, a.item[0]).Item1 : TypeC.Cnat, a.item.Length);
        break;
      default:
        // The remaining tag, TupNew, is reached by the cast; each element is typed in order, e.g.
        // (ConstN 1, ConstB true) gives (| nat, bool |).
        t = TypeC.NewCtuple(Array.ConvertAll(((ExprC.TupNew)e).item, x => TypeOfExprC(decls, x).Item1));
        break;
    }
    return Tuple.Create(t, e);
  }

  /// <summary>The type of a left-hand side under the declarations decls (with the left-hand side).</summary>
  public static Tuple<TypeC, LhsExprC> TypeOfLhsExprC(FSharpMap<string, TypeC> decls, LhsExprC lhs)
  {
    // Walks the target from the outside in, recursing to the base first; only the innermost
    // variable is looked up in decls.
    TypeC t;
    switch (lhs)
    {
      case LhsExprC.LhsArrAcc a:
        // The base must type as an array, and the result is its element type; the index expression
        // is not typed here.
        t = TypeOfLhsExprC(decls, a.item1).Item1 is TypeC.Carray arr ? arr.item1 : throw new ExceptionMiniC("array access to a non-array");
        break;
      case LhsExprC.LhsTupAcc tu:
        // The base must be a tuple and the index below its component count. Example: index 1 of (|
        // nat, int |) gives int, while index 2 raises ExceptionMiniC.
        t = TypeOfLhsExprC(decls, tu.item1).Item1 is TypeC.Ctuple tup && tu.item2 < tup.item.Length ? tup.item[tu.item2] : throw new ExceptionMiniC("tuple access to a non-tuple");
        break;
      default:
        // A plain variable is typed through TypeOfExprC, so an undeclared name raises the same
        // "undeclared variable" error in both methods.
        t = TypeOfExprC(decls, ExprC.NewRhsVar(((LhsExprC.LhsVar)lhs).item)).Item1;
        break;
    }
    return Tuple.Create(t, lhs);
  }
}
