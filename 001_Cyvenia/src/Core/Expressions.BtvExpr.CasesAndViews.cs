/*
 * Defines the BtvExpr cases with tags 15 to 22, and wrapper view classes that expose the fields of
 * cases 0 to 6 plus BtvConj. Each case's internal constructor passes its tag to the BtvExpr base
 * constructor and stores its operands once. Read-only Item properties then expose those operands,
 * so no member here changes a node after it is built. Each property's CompilationMapping attribute
 * pairs the case tag with the field's position, letting reflection-based tooling match a property
 * to its case and slot. Each view class wraps one case object and reads that object's internal
 * fields directly.
 */
namespace Cyvenia.Core
{
  using System;
  using System.Collections;
  using System.Diagnostics;
  using System.Diagnostics.CodeAnalysis;
  using Microsoft.FSharp.Core;
  using Microsoft.FSharp.Collections;

  public static partial class Expressions
  {
    public abstract partial class BtvExpr : IEquatable<BtvExpr>, IStructuralEquatable, IComparable<BtvExpr>, IComparable, IStructuralComparable
    {
      public partial class BtvZeroAdjust : BtvExpr
      {
        /// <summary>
        /// DynamicDependency tells the trimmer that keeping this constructor also requires
        /// BtvExpr's public and non-public fields and properties. Without it, reflection over a
        /// trimmed build could miss them.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BtvExpr))]
        [DebuggerNonUserCode]
        internal BtvZeroAdjust(int item1, BtvExpr item2) : base(15)
        {
          // The integer and sub-expression are stored unchanged, with no range or null check. So a
          // negative first value or a null second operand is accepted as given.
          this.item1 = item1;
          this.item2 = item2;
        }

        /// <summary>
        /// Case 15, field 0: the first number must equal the tag passed to base(15), and the second
        /// is the zero-based field position. Changing either would misroute reflection that reads
        /// cases by these numbers.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 15, 0)]
        [DebuggerNonUserCode]
        public int Item1 {
          [DebuggerNonUserCode]
          get { return item1; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 15, 1)]
        [DebuggerNonUserCode]
        public BtvExpr Item2 {
          [DebuggerNonUserCode]
          get { return item2; }
        }
      }

      /// <summary>
      /// The debugger calls __DebugDisplay and shows its result without quotes (nq) instead of the
      /// default type name.
      /// </summary>
      [Serializable]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class BtvSignAdjust : BtvExpr
      {
        /// <summary>
        /// Never-browsable hides the raw field in the debugger, so only the matching Item property
        /// appears.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly BtvExpr item2;

        /// <summary>
        /// The tag 16 is this case's identity in the base class. It must stay distinct from every
        /// other case's tag and match the CompilationMapping numbers on its properties.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BtvExpr))]
        [DebuggerNonUserCode]
        internal BtvSignAdjust(int item1, BtvExpr item2) : base(16)
        {
          this.item1 = item1;
          this.item2 = item2;
        }

        /// <summary>
        /// Case 16, field 0, matching the tag given to the base constructor.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 16, 0)]
        [DebuggerNonUserCode]
        public int Item1 {
          [DebuggerNonUserCode]
          get { return item1; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 16, 1)]
        [DebuggerNonUserCode]
        public BtvExpr Item2 {
          [DebuggerNonUserCode]
          get { return item2; }
        }
      }

      /// <summary>
      /// The if-then-else-shaped case holds one BoolExpr and two BtvExpr operands, in the order the
      /// constructor receives them.
      /// </summary>
      [Serializable]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class BtvIte : BtvExpr
      {
        /// <summary>
        /// Field 0 is the BoolExpr, unlike the other two slots, which hold BtvExpr values.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly BoolExpr item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly BtvExpr item2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly BtvExpr item3;

        /// <summary>
        /// The constructor takes its three arguments in field order 0, 1, 2, matching the
        /// CompilationMapping indices below.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BtvExpr))]
        [DebuggerNonUserCode]
        internal BtvIte(BoolExpr item1, BtvExpr item2, BtvExpr item3) : base(17)
        {
          this.item1 = item1;
          this.item2 = item2;
          this.item3 = item3;
        }

        /// <summary>
        /// Case 17, field 0: the BoolExpr operand.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 17, 0)]
        [DebuggerNonUserCode]
        public BoolExpr Item1 {
          [DebuggerNonUserCode]
          get { return item1; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 17, 1)]
        [DebuggerNonUserCode]
        public BtvExpr Item2 {
          [DebuggerNonUserCode]
          get { return item2; }
        }

        /// <summary>
        /// Case 17, field 2: the third operand, the last slot of this case.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 17, 2)]
        [DebuggerNonUserCode]
        public BtvExpr Item3 {
          [DebuggerNonUserCode]
          get { return item3; }
        }
      }

      /// <summary>
      /// Holds a list of (BoolExpr, BtvExpr) pairs plus one separate BtvExpr.
      /// </summary>
      [Serializable]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class BtvCase : BtvExpr
      {
        /// <summary>
        /// An immutable F# list of tuples. An empty list is accepted by the constructor, in which
        /// case only item2 carries a sub-expression.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpList<Tuple<BoolExpr, BtvExpr>> item1;
        /// <summary>
        /// Kept separately from the pair list rather than as one more pair.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly BtvExpr item2;

        /// <summary>
        /// Tag 18. The list reference is stored as is, so any code holding the same list sees the
        /// same pairs, which cannot change because F# lists are immutable.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BtvExpr))]
        [DebuggerNonUserCode]
        internal BtvCase(FSharpList<Tuple<BoolExpr, BtvExpr>> item1, BtvExpr item2) : base(18)
        {
          this.item1 = item1;
          this.item2 = item2;
        }

        /// <summary>
        /// Case 18, field 0: the pair list.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 18, 0)]
        [DebuggerNonUserCode]
        public FSharpList<Tuple<BoolExpr, BtvExpr>> Item1 {
          [DebuggerNonUserCode]
          get { return item1; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 18, 1)]
        [DebuggerNonUserCode]
        public BtvExpr Item2 {
          [DebuggerNonUserCode]
          get { return item2; }
        }
      }

      /// <summary>
      /// A single-operand case wrapping one BtvExpr.
      /// </summary>
      [Serializable]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class BtvNext : BtvExpr
      {
        /// <summary>
        /// A single field is named item rather than item1, and its property is likewise Item.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly BtvExpr item;

        /// <summary>
        /// Tag 19. With one field, the property mapping uses index 0 only.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BtvExpr))]
        [DebuggerNonUserCode]
        internal BtvNext(BtvExpr item) : base(19)
        {
          this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 19, 0)]
        [DebuggerNonUserCode]
        public BtvExpr Item {
          [DebuggerNonUserCode]
          get { return item; }
        }
      }

      /// <summary>
      /// Another single-operand case, structurally identical to BtvNext but with its own tag 20.
      /// Tag comparison, not field shape, tells the two apart.
      /// </summary>
      [Serializable]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class BtvCont : BtvExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly BtvExpr item;

        /// <summary>
        /// Tag 20 must stay different from 19, or the two single-operand cases would be
        /// indistinguishable by tag.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BtvExpr))]
        [DebuggerNonUserCode]
        internal BtvCont(BtvExpr item) : base(20)
        {
          this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 20, 0)]
        [DebuggerNonUserCode]
        public BtvExpr Item {
          [DebuggerNonUserCode]
          get { return item; }
        }
      }

      /// <summary>
      /// Pairs an ArrExpr with a NatExpr index expression.
      /// </summary>
      [Serializable]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class BtvArrAcc : BtvExpr
      {
        /// <summary>
        /// The array operand, field 0.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ArrExpr item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly NatExpr item2;

        /// <summary>
        /// Tag 21. Both operands are stored without checking that the index fits the array.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BtvExpr))]
        [DebuggerNonUserCode]
        internal BtvArrAcc(ArrExpr item1, NatExpr item2) : base(21)
        {
          this.item1 = item1;
          this.item2 = item2;
        }

        /// <summary>
        /// Case 21, field 0: the array expression. Field 1 below is the NatExpr.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 21, 0)]
        [DebuggerNonUserCode]
        public ArrExpr Item1 {
          [DebuggerNonUserCode]
          get { return item1; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 21, 1)]
        [DebuggerNonUserCode]
        public NatExpr Item2 {
          [DebuggerNonUserCode]
          get { return item2; }
        }
      }

      /// <summary>
      /// Pairs a TupExpr with a plain int position, fixed at construction rather than computed from
      /// an expression.
      /// </summary>
      [Serializable]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class BtvTupAcc : BtvExpr
      {
        /// <summary>
        /// The tuple operand, field 0.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly TupExpr item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int item2;

        /// <summary>
        /// Tag 22, the highest case tag in this file. The int position is stored without a bounds
        /// check against the tuple's size.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BtvExpr))]
        [DebuggerNonUserCode]
        internal BtvTupAcc(TupExpr item1, int item2) : base(22)
        {
          this.item1 = item1;
          this.item2 = item2;
        }

        [CompilationMapping(SourceConstructFlags.Field, 22, 0)]
        [DebuggerNonUserCode]
        public TupExpr Item1 {
          [DebuggerNonUserCode]
          get { return item1; }
        }

        /// <summary>
        /// Case 22, field 1: the literal int position.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 22, 1)]
        [DebuggerNonUserCode]
        public int Item2 {
          [DebuggerNonUserCode]
          get { return item2; }
        }
      }

      /// <summary>
      /// Wraps a BtvVar so its two fields appear as Item1 and Item2. The mapping attributes below
      /// name case 0.
      /// </summary>
      internal class BtvVarDebugView
      {
        /// <summary>
        /// The wrapped case object. It is hidden so only its fields, surfaced through the
        /// properties, are shown.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal BtvVar _obj;

        /// <summary>
        /// Stores the given BtvVar without a copy, so the view always reflects that same object.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BtvExpr))]
        [DebuggerNonUserCode]
        public BtvVarDebugView(BtvVar obj)
        {
          _obj = obj;
        }

        /// <summary>
        /// Case 0, field 0: the qualified name.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        [DebuggerNonUserCode]
        public Names.QName Item1 {
          [DebuggerNonUserCode]
          get { return _obj.item1; }
        }

        /// <summary>
        /// Case 0, field 1: an F# option of int, so it may hold no value.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0, 1)]
        [DebuggerNonUserCode]
        public FSharpOption<int> Item2 {
          [DebuggerNonUserCode]
          get { return _obj.item2; }
        }
      }

      /// <summary>
      /// View for case 1, which has a single field.
      /// </summary>
      internal class BtvConstDebugView
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal BtvConst _obj;

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BtvExpr))]
        [DebuggerNonUserCode]
        public BtvConstDebugView(BtvConst obj)
        {
          _obj = obj;
        }

        /// <summary>
        /// Case 1, field 0: a list of bools read straight from the wrapped object.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        [DebuggerNonUserCode]
        public FSharpList<bool> Item {
          [DebuggerNonUserCode]
          get { return _obj.item; }
        }
      }

      /// <summary>
      /// View for case 2, a NatExpr paired with an int.
      /// </summary>
      internal class BtvOfNatDebugView
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal BtvOfNat _obj;

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BtvExpr))]
        [DebuggerNonUserCode]
        public BtvOfNatDebugView(BtvOfNat obj)
        {
          _obj = obj;
        }

        /// <summary>
        /// Case 2, field 0: the NatExpr operand. The int at field 1 follows.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        [DebuggerNonUserCode]
        public NatExpr Item1 {
          [DebuggerNonUserCode]
          get { return _obj.item1; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 2, 1)]
        [DebuggerNonUserCode]
        public int Item2 {
          [DebuggerNonUserCode]
          get { return _obj.item2; }
        }
      }

      /// <summary>
      /// View for case 3, the IntExpr counterpart of case 2 with the same int second field.
      /// </summary>
      internal class BtvOfIntDebugView
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal BtvOfInt _obj;

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BtvExpr))]
        [DebuggerNonUserCode]
        public BtvOfIntDebugView(BtvOfInt obj)
        {
          _obj = obj;
        }

        /// <summary>
        /// Case 3, field 0: the IntExpr operand.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
        [DebuggerNonUserCode]
        public IntExpr Item1 {
          [DebuggerNonUserCode]
          get { return _obj.item1; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 3, 1)]
        [DebuggerNonUserCode]
        public int Item2 {
          [DebuggerNonUserCode]
          get { return _obj.item2; }
        }
      }

      /// <summary>
      /// View for case 4, whose single field is a list of BoolExpr.
      /// </summary>
      internal class BtvOfBoolTupDebugView
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal BtvOfBoolTup _obj;

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BtvExpr))]
        [DebuggerNonUserCode]
        public BtvOfBoolTupDebugView(BtvOfBoolTup obj)
        {
          _obj = obj;
        }

        /// <summary>
        /// Case 4, field 0: the BoolExpr list, returned as the same list reference the object
        /// holds.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
        [DebuggerNonUserCode]
        public FSharpList<BoolExpr> Item {
          [DebuggerNonUserCode]
          get { return _obj.item; }
        }
      }

      /// <summary>
      /// View for case 5, a qualified name paired with an int.
      /// </summary>
      internal class BtvOfBoolArrDebugView
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal BtvOfBoolArr _obj;

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BtvExpr))]
        [DebuggerNonUserCode]
        public BtvOfBoolArrDebugView(BtvOfBoolArr obj)
        {
          _obj = obj;
        }

        /// <summary>
        /// Case 5, field 0: the name. Field 1 is the int.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
        [DebuggerNonUserCode]
        public Names.QName Item1 {
          [DebuggerNonUserCode]
          get { return _obj.item1; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 5, 1)]
        [DebuggerNonUserCode]
        public int Item2 {
          [DebuggerNonUserCode]
          get { return _obj.item2; }
        }
      }

      /// <summary>
      /// View for case 6, a single BtvExpr operand.
      /// </summary>
      internal class BtvNegDebugView
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal BtvNeg _obj;

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BtvExpr))]
        [DebuggerNonUserCode]
        public BtvNegDebugView(BtvNeg obj)
        {
          _obj = obj;
        }

        /// <summary>
        /// Case 6, field 0: the nested BtvExpr, which the debugger can expand in turn.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 6, 0)]
        [DebuggerNonUserCode]
        public BtvExpr Item {
          [DebuggerNonUserCode]
          get { return _obj.item; }
        }
      }

      internal partial class BtvConjDebugView
      {
        /// <summary>
        /// Holds the BtvConj being shown. This class is partial, so its properties live in its
        /// other parts.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal BtvConj _obj;

        /// <summary>
        /// Stores the BtvConj reference, which the view's properties read from.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BtvExpr))]
        [DebuggerNonUserCode]
        public BtvConjDebugView(BtvConj obj)
        {
          _obj = obj;
        }
      }
    }
  }
}
