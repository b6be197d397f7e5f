// The types of the MoveCode module: the targets and
// sources of moves (TargetAddress, SrcAdr), the operations of the processing units (OpCodeBED),
// the processor state (ProcessorState<T>, a slot holds where a value comes from or goes to and the
// value) and the move instructions (MoveEdge).
using System;
using System.Collections;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Cyvenia.MiniC
{
public static partial class MoveCode
{
  [Serializable]
  [CompilationMapping(SourceConstructFlags.SumType)]
  public partial class TargetAddress : IEquatable<TargetAddress>, IStructuralEquatable, IComparable<TargetAddress>, IComparable, IStructuralComparable
  {
    /// <summary>
    /// Tag numbers for the seven TargetAddress cases. They must stay equal to the argument each
    /// case passes to the base constructor, to the Is* property checks and to the case labels in
    /// CompareTo, Equals and GetHashCode; otherwise pattern tests and comparisons silently pick the
    /// wrong case.
    /// </summary>
    public static class Tags
    {
      public const int OpcPU = 0;
      public const int OpcLSU = 1;
      public const int LsuAdr = 2;
      public const int LsuVal = 3;
      public const int CuCnd = 4;
      public const int InL = 5;
      public const int InR = 6;
    }

    /// <summary>
    /// Case discriminator fixed at construction. All comparison, equality and hashing look at it
    /// first, before any payload.
    /// </summary>
    internal readonly int _tag;

    /// <summary>
    /// Internal, so code outside the assembly can only get values through the New* factories and
    /// the static singleton properties below.
    /// </summary>
    internal TargetAddress(int _tag)
    {
      this._tag = _tag;
    }

    public int Tag => _tag;

    /// <summary>
    /// OpcPU, InL and InR carry an int payload, so each call allocates a fresh subclass instance.
    /// Two OpcPU(3) values are equal by Equals but are not the same reference.
    /// </summary>
    public static TargetAddress NewOpcPU(int item) => new OpcPU(item);
    public bool IsOpcPU => Tag == 0;

    /// <summary>
    /// Payload-free cases are built once in static fields, so OpcLSU, LsuAdr, LsuVal and CuCnd
    /// return the same object on every access.
    /// </summary>
    internal static readonly TargetAddress _unique_OpcLSU = new TargetAddress(1);
    public static TargetAddress OpcLSU => _unique_OpcLSU;
    public bool IsOpcLSU => Tag == 1;

    internal static readonly TargetAddress _unique_LsuAdr = new TargetAddress(2);
    public static TargetAddress LsuAdr => _unique_LsuAdr;
    public bool IsLsuAdr => Tag == 2;

    internal static readonly TargetAddress _unique_LsuVal = new TargetAddress(3);
    public static TargetAddress LsuVal => _unique_LsuVal;
    public bool IsLsuVal => Tag == 3;

    internal static readonly TargetAddress _unique_CuCnd = new TargetAddress(4);
    public static TargetAddress CuCnd => _unique_CuCnd;
    public bool IsCuCnd => Tag == 4;

    public static TargetAddress NewInL(int item) => new InL(item);
    public bool IsInL => Tag == 5;

    public static TargetAddress NewInR(int item) => new InR(item);
    public bool IsInR => Tag == 6;

    /// <summary>
    /// Case subclass holding an int item. The tag 0 passed to the base constructor is what makes
    /// IsOpcPU true and routes it to case 0 in the switch statements.
    /// </summary>
    [Serializable]
    public class OpcPU : TargetAddress
    {
      internal readonly int item;
      internal OpcPU(int item) : base(0)
      {
        this.item = item;
      }
      public int Item => item;
    }

    [Serializable]
    public class InL : TargetAddress
    {
      internal readonly int item;
      internal InL(int item) : base(5)
      {
        this.item = item;
      }
      public int Item => item;
    }

    [Serializable]
    public class InR : TargetAddress
    {
      internal readonly int item;
      internal InR(int item) : base(6)
      {
        this.item = item;
      }
      public int Item => item;
    }

    /// <summary>
    /// Typed comparison, using the generic comparer for the int payloads.
    /// </summary>
    public int CompareTo(TargetAddress obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);

    /// <summary>
    /// A null argument passes the cast and reaches the null check, giving 1. An object of another
    /// type makes the cast throw InvalidCastException instead of returning a result.
    /// </summary>
    public int CompareTo(object obj) => CompareTo((TargetAddress)obj);

    /// <summary>
    /// Orders first by tag, then by payload. This makes the order of the Tags constants the sort
    /// order of the cases.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      TargetAddress that = (TargetAddress)obj;
      if (that == null) return 1;
      // A case with a different tag never reaches its payload. For example, OpcPU(9) compared with
      // InL(0) gives -1 from tags 0 and 5 alone.
      if (_tag != that._tag) return _tag < that._tag ? -1 : 1;
      int c;
      switch (_tag)
      {
        // When both values have the same tag, the int items decide. For example, OpcPU(2) against
        // OpcPU(7) compares 2 with 7 and returns a negative value.
        case 0:
        {
          OpcPU a = (OpcPU)this, b = (OpcPU)that;
          return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<int>(comp, a.item, b.item);
        }
        case 5:
        {
          InL a = (InL)this, b = (InL)that;
          return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<int>(comp, a.item, b.item);
        }
        case 6:
        {
          InR a = (InR)this, b = (InR)that;
          return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<int>(comp, a.item, b.item);
        }
      }
      // Only the payload-free tags 1 to 4 get here. Equal tags with no data compare as equal.
      return 0;
    }

    /// <summary>
    /// Structural equality. Unlike CompareTo it uses "as", so null or an object of another type
    /// yields false instead of throwing.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      TargetAddress that = obj as TargetAddress;
      // A tag mismatch decides the result before any cast. The casts to OpcPU, InL or InR below
      // can therefore assume both sides have the same case.
      if (that == null || _tag != that._tag) return false;
      switch (_tag)
      {
        case 0:
        {
          OpcPU a = (OpcPU)this, b = (OpcPU)that;
          return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<int>(comp, a.item, b.item);
        }
        case 5:
        {
          InL a = (InL)this, b = (InL)that;
          return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<int>(comp, a.item, b.item);
        }
        case 6:
        {
          InR a = (InR)this, b = (InR)that;
          return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<int>(comp, a.item, b.item);
        }
      }
      // Reached only by matching payload-free tags (OpcLSU, LsuAdr, LsuVal, CuCnd), which carry
      // nothing more to compare.
      return true;
    }

    /// <summary>
    /// Uses the equivalence-relation comparer, while GetHashCode uses the plain generic comparer.
    /// For int items the two agree, so equal values still hash alike.
    /// </summary>
    public bool Equals(TargetAddress obj) => Equals(obj, LanguagePrimitives.GenericEqualityERComparer);

    /// <summary>
    /// Null or a non-TargetAddress gives false through the type pattern before the typed Equals
    /// runs.
    /// </summary>
    public override bool Equals(object obj) => obj is TargetAddress that && Equals(that);

    /// <summary>
    /// The hash starts from the tag, and payload cases mix in the item's hash. Payload-free cases
    /// therefore hash to their tag number; for example, LsuAdr hashes to 2.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      // Seeding with the tag keeps OpcPU(3), InL(3) and InR(3) from sharing a hash even though
      // their items match.
      int h = _tag;
      switch (_tag)
      {
        case 0:
        {
          OpcPU a = (OpcPU)this;
          // With h = 0 the shift term (h << 6) + (h >> 2) is 0. Since an int hashes to itself,
          // OpcPU(3) hashes to -1640531527 + 3 = -1640531524.
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int>(comp, a.item) + ((h << 6) + (h >> 2)));
          break;
        }
        case 5:
        {
          InL a = (InL)this;
          // Here h starts at 5, so (5 << 6) + (5 >> 2) = 320 + 1 = 321. InL(3) then hashes to
          // -1640531527 + 3 + 321 = -1640531203.
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int>(comp, a.item) + ((h << 6) + (h >> 2)));
          break;
        }
        case 6:
        {
          InR a = (InR)this;
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int>(comp, a.item) + ((h << 6) + (h >> 2)));
          break;
        }
      }
      return h;
    }

    /// <summary>
    /// The default hash uses the generic equality comparer, consistent with the typed Equals for
    /// int payloads.
    /// </summary>
    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
  }

  [Serializable]
  [CompilationMapping(SourceConstructFlags.SumType)]
  public partial class SrcAdr : IEquatable<SrcAdr>, IStructuralEquatable, IComparable<SrcAdr>, IComparable, IStructuralComparable
  {
    /// <summary>
    /// Tag numbers for the three SrcAdr cases. As in TargetAddress, they must match the
    /// base-constructor arguments, the Is* checks and the switch labels, and their order is the
    /// sort order.
    /// </summary>
    public static class Tags
    {
      public const int OutL = 0;
      public const int OutR = 1;
      public const int LsuOut = 2;
    }

    internal readonly int _tag;

    internal SrcAdr(int _tag)
    {
      this._tag = _tag;
    }

    public int Tag => _tag;

    public static SrcAdr NewOutL(int item) => new OutL(item);
    public bool IsOutL => Tag == 0;

    public static SrcAdr NewOutR(int item) => new OutR(item);
    public bool IsOutR => Tag == 1;

    /// <summary>
    /// LsuOut carries no data and is one shared instance. OutL and OutR allocate a new object per
    /// New* call.
    /// </summary>
    internal static readonly SrcAdr _unique_LsuOut = new SrcAdr(2);
    public static SrcAdr LsuOut => _unique_LsuOut;
    public bool IsLsuOut => Tag == 2;

    /// <summary>
    /// Case with tag 0 and an int item. It compares and hashes by that item once tags match.
    /// </summary>
    [Serializable]
    public class OutL : SrcAdr
    {
      internal readonly int item;
      internal OutL(int item) : base(0)
      {
        this.item = item;
      }
      public int Item => item;
    }

    [Serializable]
    public class OutR : SrcAdr
    {
      internal readonly int item;
      internal OutR(int item) : base(1)
      {
        this.item = item;
      }
      public int Item => item;
    }

    public int CompareTo(SrcAdr obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);

    public int CompareTo(object obj) => CompareTo((SrcAdr)obj);

    /// <summary>
    /// Same scheme as TargetAddress: null sorts first (returns 1 from this side), then tags decide,
    /// then items. For example, OutR(0) against OutL(5) gives 1 because tag 1 is greater than tag
    /// 0.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      SrcAdr that = (SrcAdr)obj;
      if (that == null) return 1;
      // Different tags settle the order, so the casts in the switch are safe only because of this
      // check.
      if (_tag != that._tag) return _tag < that._tag ? -1 : 1;
      int c;
      switch (_tag)
      {
        case 0:
        {
          OutL a = (OutL)this, b = (OutL)that;
          return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<int>(comp, a.item, b.item);
        }
        case 1:
        {
          OutR a = (OutR)this, b = (OutR)that;
          return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<int>(comp, a.item, b.item);
        }
      }
      // Only LsuOut reaches this line with a matching tag, and it has no payload, so the result is
      // equal.
      return 0;
    }

    /// <summary>
    /// Null and objects of other types give false. Matching OutL or OutR tags compare their items,
    /// and two LsuOut values are equal by tag alone.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      SrcAdr that = obj as SrcAdr;
      if (that == null || _tag != that._tag) return false;
      switch (_tag)
      {
        case 0:
        {
          OutL a = (OutL)this, b = (OutL)that;
          return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<int>(comp, a.item, b.item);
        }
        case 1:
        {
          OutR a = (OutR)this, b = (OutR)that;
          return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<int>(comp, a.item, b.item);
        }
      }
      // Reached for LsuOut, the only payload-free SrcAdr case.
      return true;
    }

    public bool Equals(SrcAdr obj) => Equals(obj, LanguagePrimitives.GenericEqualityERComparer);

    public override bool Equals(object obj) => obj is SrcAdr that && Equals(that);

    /// <summary>
    /// LsuOut hashes to 2. OutL mixes its item into a tag-0 seed, and OutR into a tag-1 seed.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      int h = _tag;
      switch (_tag)
      {
        case 0:
        {
          OutL a = (OutL)this;
          // For OutL(4), h = 0 gives a zero shift term, so the hash is -1640531527 + 4 =
          // -1640531523.
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int>(comp, a.item) + ((h << 6) + (h >> 2)));
          break;
        }
        case 1:
        {
          OutR a = (OutR)this;
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int>(comp, a.item) + ((h << 6) + (h >> 2)));
          break;
        }
      }
      return h;
    }

    /// <summary>
    /// Default hash, matching the typed Equals for the int items.
    /// </summary>
    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
  }

  [Serializable]
  [CompilationMapping(SourceConstructFlags.SumType)]
  public partial class OpCodeBED : IEquatable<OpCodeBED>, IStructuralEquatable, IComparable<OpCodeBED>, IComparable, IStructuralComparable
  {
    /// <summary>
    /// Twenty-nine operation codes, numbered 0 to 28, none with a payload. Their order here is
    /// their sort order, so ADDN through NEQN (0 to 8) sort before ADDZ through NEQZ (9 to 17),
    /// then the logic, data-movement and memory codes.
    /// </summary>
    public static class Tags
    {
      public const int ADDN = 0;
      public const int SUBN = 1;
      public const int MULN = 2;
      public const int DIVN = 3;
      public const int MODN = 4;
      public const int LESN = 5;
      public const int LEQN = 6;
      public const int EQQN = 7;
      public const int NEQN = 8;
      public const int ADDZ = 9;
      public const int SUBZ = 10;
      public const int MULZ = 11;
      public const int DIVZ = 12;
      public const int MODZ = 13;
      public const int LESZ = 14;
      public const int LEQZ = 15;
      public const int EQQZ = 16;
      public const int NEQZ = 17;
      public const int AND = 18;
      public const int OR = 19;
      public const int XOR = 20;
      public const int NOT = 21;
      public const int COPY = 22;
      public const int DUP = 23;
      public const int SWAP = 24;
      public const int JOIN = 25;
      public const int KILL = 26;
      public const int LOAD = 27;
      public const int STORE = 28;
    }

    /// <summary>
    /// The only state an OpCodeBED holds. Identity, ordering, equality and hash all come from this
    /// number.
    /// </summary>
    internal readonly int _tag;

    internal OpCodeBED(int _tag)
    {
      this._tag = _tag;
    }

    public int Tag => _tag;

    /// <summary>
    /// Every operation code is a single shared instance built once here, so the static properties
    /// never allocate.
    /// </summary>
    internal static readonly OpCodeBED _unique_ADDN = new OpCodeBED(0);
    public static OpCodeBED ADDN => _unique_ADDN;
    public bool IsADDN => Tag == 0;

    internal static readonly OpCodeBED _unique_SUBN = new OpCodeBED(1);
    public static OpCodeBED SUBN => _unique_SUBN;
    public bool IsSUBN => Tag == 1;

    internal static readonly OpCodeBED _unique_MULN = new OpCodeBED(2);
    public static OpCodeBED MULN => _unique_MULN;
    public bool IsMULN => Tag == 2;

    internal static readonly OpCodeBED _unique_DIVN = new OpCodeBED(3);
    public static OpCodeBED DIVN => _unique_DIVN;
    public bool IsDIVN => Tag == 3;

    internal static readonly OpCodeBED _unique_MODN = new OpCodeBED(4);
    public static OpCodeBED MODN => _unique_MODN;
    public bool IsMODN => Tag == 4;

    internal static readonly OpCodeBED _unique_LESN = new OpCodeBED(5);
    public static OpCodeBED LESN => _unique_LESN;
    public bool IsLESN => Tag == 5;

    internal static readonly OpCodeBED _unique_LEQN = new OpCodeBED(6);
    public static OpCodeBED LEQN => _unique_LEQN;
    public bool IsLEQN => Tag == 6;

    internal static readonly OpCodeBED _unique_EQQN = new OpCodeBED(7);
    public static OpCodeBED EQQN => _unique_EQQN;
    public bool IsEQQN => Tag == 7;

    internal static readonly OpCodeBED _unique_NEQN = new OpCodeBED(8);
    public static OpCodeBED NEQN => _unique_NEQN;
    public bool IsNEQN => Tag == 8;

    internal static readonly OpCodeBED _unique_ADDZ = new OpCodeBED(9);
    public static OpCodeBED ADDZ => _unique_ADDZ;
    public bool IsADDZ => Tag == 9;

    internal static readonly OpCodeBED _unique_SUBZ = new OpCodeBED(10);
    public static OpCodeBED SUBZ => _unique_SUBZ;
    public bool IsSUBZ => Tag == 10;

    internal static readonly OpCodeBED _unique_MULZ = new OpCodeBED(11);
    public static OpCodeBED MULZ => _unique_MULZ;
    public bool IsMULZ => Tag == 11;

    internal static readonly OpCodeBED _unique_DIVZ = new OpCodeBED(12);
    public static OpCodeBED DIVZ => _unique_DIVZ;
    public bool IsDIVZ => Tag == 12;

    internal static readonly OpCodeBED _unique_MODZ = new OpCodeBED(13);
    public static OpCodeBED MODZ => _unique_MODZ;
    public bool IsMODZ => Tag == 13;

    internal static readonly OpCodeBED _unique_LESZ = new OpCodeBED(14);
    public static OpCodeBED LESZ => _unique_LESZ;
    public bool IsLESZ => Tag == 14;

    internal static readonly OpCodeBED _unique_LEQZ = new OpCodeBED(15);
    public static OpCodeBED LEQZ => _unique_LEQZ;
    public bool IsLEQZ => Tag == 15;

    internal static readonly OpCodeBED _unique_EQQZ = new OpCodeBED(16);
    public static OpCodeBED EQQZ => _unique_EQQZ;
    public bool IsEQQZ => Tag == 16;

    internal static readonly OpCodeBED _unique_NEQZ = new OpCodeBED(17);
    public static OpCodeBED NEQZ => _unique_NEQZ;
    public bool IsNEQZ => Tag == 17;

    internal static readonly OpCodeBED _unique_AND = new OpCodeBED(18);
    public static OpCodeBED AND => _unique_AND;
    public bool IsAND => Tag == 18;

    internal static readonly OpCodeBED _unique_OR = new OpCodeBED(19);
    public static OpCodeBED OR => _unique_OR;
    public bool IsOR => Tag == 19;

    internal static readonly OpCodeBED _unique_XOR = new OpCodeBED(20);
    public static OpCodeBED XOR => _unique_XOR;
    public bool IsXOR => Tag == 20;

    internal static readonly OpCodeBED _unique_NOT = new OpCodeBED(21);
    public static OpCodeBED NOT => _unique_NOT;
    public bool IsNOT => Tag == 21;

    internal static readonly OpCodeBED _unique_COPY = new OpCodeBED(22);
    public static OpCodeBED COPY => _unique_COPY;
    public bool IsCOPY => Tag == 22;

    internal static readonly OpCodeBED _unique_DUP = new OpCodeBED(23);
    public static OpCodeBED DUP => _unique_DUP;
    public bool IsDUP => Tag == 23;

    internal static readonly OpCodeBED _unique_SWAP = new OpCodeBED(24);
    public static OpCodeBED SWAP => _unique_SWAP;
    public bool IsSWAP => Tag == 24;

    internal static readonly OpCodeBED _unique_JOIN = new OpCodeBED(25);
    public static OpCodeBED JOIN => _unique_JOIN;
    public bool IsJOIN => Tag == 25;

    internal static readonly OpCodeBED _unique_KILL = new OpCodeBED(26);
    public static OpCodeBED KILL => _unique_KILL;
    public bool IsKILL => Tag == 26;

    internal static readonly OpCodeBED _unique_LOAD = new OpCodeBED(27);
    public static OpCodeBED LOAD => _unique_LOAD;
    public bool IsLOAD => Tag == 27;

    internal static readonly OpCodeBED _unique_STORE = new OpCodeBED(28);
    public static OpCodeBED STORE => _unique_STORE;
    public bool IsSTORE => Tag == 28;

    public int CompareTo(OpCodeBED obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);

    public int CompareTo(object obj) => CompareTo((OpCodeBED)obj);

    /// <summary>
    /// No case has data, so the switch below has no arms. Ordering reduces to comparing tags, with
    /// null sorting first.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      OpCodeBED that = (OpCodeBED)obj;
      if (that == null) return 1;
      // For example, MULN (2) against DIVZ (12) returns -1, and STORE (28) against LOAD (27)
      // returns 1.
      if (_tag != that._tag) return _tag < that._tag ? -1 : 1;
      int c;
      switch (_tag)
      {
      }
      // Equal tags mean the same operation code, so they compare as 0.
      return 0;
    }

    /// <summary>
    /// Equality is tag equality. Null or an object of another type gives false.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      OpCodeBED that = obj as OpCodeBED;
      if (that == null || _tag != that._tag) return false;
      switch (_tag)
      {
      }
      // Reached only when both tags match, which for payload-free codes means the two values are
      // equal.
      return true;
    }

    public bool Equals(OpCodeBED obj) => Equals(obj, LanguagePrimitives.GenericEqualityERComparer);

    public override bool Equals(object obj) => obj is OpCodeBED that && Equals(that);

    /// <summary>
    /// With no payloads the hash is the tag itself; for example, ADDN hashes to 0 and STORE to 28.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      int h = _tag;
      switch (_tag)
      {
      }
      // Nothing is mixed in, so equal codes hash alike and different codes hash differently.
      return h;
    }

    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
  }
}
}
