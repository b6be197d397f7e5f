/*
 * Defines the concrete cases of BtvExpr as nested subclasses, each holding its operands in
 * readonly fields that an internal constructor sets once and that Item, Item1, Item2 or Item3
 * properties read back. Each constructor passes a distinct integer tag to the BtvExpr base
 * constructor. The CompilationMapping attributes on the properties carry that same tag as the case
 * number plus each field's zero-based position, which F# reflection uses to map a property to its
 * case and field. Several cases hold further BtvExpr values, so a value forms a tree whose leaves
 * pair NatExpr, IntExpr, BoolExpr, a BoolExpr list or a QName with ints.
 */
using System;
using System.Collections;
using System.Diagnostics;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace Cyvenia.Core {
public static partial class Expressions {
  public abstract partial class BtvExpr : IEquatable<BtvExpr>, IStructuralEquatable, IComparable<BtvExpr>, IComparable, IStructuralComparable {
    /// <summary>
    /// Pairs a NatExpr with an int and passes tag 2 to the base. Its CompilationMapping attributes
    /// repeat 2 as the case number, with positions 0 and 1, so reflection sees Item1 before Item2.
    /// </summary>
    [Serializable]
    [DebuggerTypeProxy(typeof(BtvOfNatDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class BtvOfNat : BtvExpr {
      /// <summary>
      /// Raw fields are hidden from the debugger so each value shows once, through the properties
      /// or the BtvOfNatDebugView proxy.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly NatExpr item1;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly int item2;
      /// <summary>
      /// Both arguments are stored without checks, so a null item1 or a negative item2 is kept
      /// exactly as given.
      /// </summary>
      internal BtvOfNat(NatExpr item1, int item2) : base(2) { this.item1 = item1; this.item2 = item2; }
      [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
      public NatExpr Item1 => this.item1;
      [CompilationMapping(SourceConstructFlags.Field, 2, 1)]
      public int Item2 => this.item2;
    }
    /// <summary>
    /// Same shape as BtvOfNat with an IntExpr and tag 3. A tag changed here must also change in
    /// both CompilationMapping attributes, or reflection will assign these fields to a different
    /// case.
    /// </summary>
    [Serializable]
    [DebuggerTypeProxy(typeof(BtvOfIntDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class BtvOfInt : BtvExpr {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly IntExpr item1;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly int item2;
      internal BtvOfInt(IntExpr item1, int item2) : base(3) { this.item1 = item1; this.item2 = item2; }
      [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
      public IntExpr Item1 => this.item1;
      [CompilationMapping(SourceConstructFlags.Field, 3, 1)]
      public int Item2 => this.item2;
    }
    [Serializable]
    [DebuggerTypeProxy(typeof(BtvOfBoolTupDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class BtvOfBoolTup : BtvExpr {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly FSharpList<BoolExpr> item;
      /// <summary>
      /// Tag 4 with a single field at position 0, so the property is Item rather than Item1. The
      /// list is stored as received and may be empty.
      /// </summary>
      internal BtvOfBoolTup(FSharpList<BoolExpr> item) : base(4) { this.item = item; }
      [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
      public FSharpList<BoolExpr> Item => this.item;
    }
    /// <summary>
    /// Pairs a QName with an int under tag 5, following the same two-field layout as BtvOfNat.
    /// </summary>
    [Serializable]
    [DebuggerTypeProxy(typeof(BtvOfBoolArrDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class BtvOfBoolArr : BtvExpr {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly Names.QName item1;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly int item2;
      internal BtvOfBoolArr(Names.QName item1, int item2) : base(5) { this.item1 = item1; this.item2 = item2; }
      [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
      public Names.QName Item1 => this.item1;
      [CompilationMapping(SourceConstructFlags.Field, 5, 1)]
      public int Item2 => this.item2;
    }
    [Serializable]
    [DebuggerTypeProxy(typeof(BtvNegDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class BtvNeg : BtvExpr {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly BtvExpr item;
      /// <summary>
      /// Tag 6 wraps exactly one BtvExpr, so this case nests any other case, including itself, to
      /// any depth.
      /// </summary>
      internal BtvNeg(BtvExpr item) : base(6) { this.item = item; }
      [CompilationMapping(SourceConstructFlags.Field, 6, 0)]
      public BtvExpr Item => this.item;
    }
    [Serializable]
    [DebuggerTypeProxy(typeof(BtvConjDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class BtvConj : BtvExpr {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly BtvExpr item1;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly BtvExpr item2;
      /// <summary>
      /// Tag 7, two BtvExpr operands at positions 0 and 1. The cases tagged 8 through 11 below keep
      /// this same two-operand layout and differ only in class and tag.
      /// </summary>
      internal BtvConj(BtvExpr item1, BtvExpr item2) : base(7) { this.item1 = item1; this.item2 = item2; }
      [CompilationMapping(SourceConstructFlags.Field, 7, 0)]
      public BtvExpr Item1 => this.item1;
      [CompilationMapping(SourceConstructFlags.Field, 7, 1)]
      public BtvExpr Item2 => this.item2;
    }
    /// <summary>
    /// From here on the cases carry DebuggerDisplay but no DebuggerTypeProxy, so expanding one in
    /// the debugger lists its public properties.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class BtvDisj : BtvExpr {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly BtvExpr item1;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly BtvExpr item2;
      /// <summary>
      /// Tag 8; operand order is kept as passed, Item1 first and Item2 second.
      /// </summary>
      internal BtvDisj(BtvExpr item1, BtvExpr item2) : base(8) { this.item1 = item1; this.item2 = item2; }
      [CompilationMapping(SourceConstructFlags.Field, 8, 0)]
      public BtvExpr Item1 => this.item1;
      [CompilationMapping(SourceConstructFlags.Field, 8, 1)]
      public BtvExpr Item2 => this.item2;
    }
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class BtvImpl : BtvExpr {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly BtvExpr item1;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly BtvExpr item2;
      /// <summary>
      /// Tag 9; operands are stored in the order passed, and nothing in this class swaps or
      /// compares them.
      /// </summary>
      internal BtvImpl(BtvExpr item1, BtvExpr item2) : base(9) { this.item1 = item1; this.item2 = item2; }
      [CompilationMapping(SourceConstructFlags.Field, 9, 0)]
      public BtvExpr Item1 => this.item1;
      [CompilationMapping(SourceConstructFlags.Field, 9, 1)]
      public BtvExpr Item2 => this.item2;
    }
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class BtvEqv : BtvExpr {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly BtvExpr item1;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly BtvExpr item2;
      /// <summary>
      /// Tag 10, two BtvExpr operands stored in argument order.
      /// </summary>
      internal BtvEqv(BtvExpr item1, BtvExpr item2) : base(10) { this.item1 = item1; this.item2 = item2; }
      [CompilationMapping(SourceConstructFlags.Field, 10, 0)]
      public BtvExpr Item1 => this.item1;
      [CompilationMapping(SourceConstructFlags.Field, 10, 1)]
      public BtvExpr Item2 => this.item2;
    }
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class BtvAppend : BtvExpr {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly BtvExpr item1;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly BtvExpr item2;
      /// <summary>
      /// Tag 11, two BtvExpr operands stored in argument order.
      /// </summary>
      internal BtvAppend(BtvExpr item1, BtvExpr item2) : base(11) { this.item1 = item1; this.item2 = item2; }
      [CompilationMapping(SourceConstructFlags.Field, 11, 0)]
      public BtvExpr Item1 => this.item1;
      [CompilationMapping(SourceConstructFlags.Field, 11, 1)]
      public BtvExpr Item2 => this.item2;
    }
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class BtvSegment : BtvExpr {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly BtvExpr item1;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly int item2;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly int item3;
      /// <summary>
      /// Tag 12, one BtvExpr at position 0 and two ints at positions 1 and 2. No check relates the
      /// two ints to each other or to the operand, so any pair, including a reversed or negative
      /// one, is stored.
      /// </summary>
      internal BtvSegment(BtvExpr item1, int item2, int item3) : base(12) { this.item1 = item1; this.item2 = item2; this.item3 = item3; }
      [CompilationMapping(SourceConstructFlags.Field, 12, 0)]
      public BtvExpr Item1 => this.item1;
      [CompilationMapping(SourceConstructFlags.Field, 12, 1)]
      public int Item2 => this.item2;
      [CompilationMapping(SourceConstructFlags.Field, 12, 2)]
      public int Item3 => this.item3;
    }
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class BtvReverse : BtvExpr {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly BtvExpr item;
      /// <summary>
      /// Tag 13, a single BtvExpr exposed as Item at position 0.
      /// </summary>
      internal BtvReverse(BtvExpr item) : base(13) { this.item = item; }
      [CompilationMapping(SourceConstructFlags.Field, 13, 0)]
      public BtvExpr Item => this.item;
    }
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class BtvReplicate : BtvExpr {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly BoolExpr item1;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly int item2;
      /// <summary>
      /// Tag 14, a BoolExpr paired with an int; a zero or negative item2 is stored unchanged.
      /// </summary>
      internal BtvReplicate(BoolExpr item1, int item2) : base(14) { this.item1 = item1; this.item2 = item2; }
      [CompilationMapping(SourceConstructFlags.Field, 14, 0)]
      public BoolExpr Item1 => this.item1;
      [CompilationMapping(SourceConstructFlags.Field, 14, 1)]
      public int Item2 => this.item2;
    }
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public partial class BtvZeroAdjust : BtvExpr {
      /// <summary>
      /// Here the int comes first and the BtvExpr second, the reverse of cases such as BtvOfNat or
      /// BtvSegment, so code reading item1 and item2 must not assume the expression is the first
      /// field.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly int item1;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly BtvExpr item2;
    }
  }
}
}
