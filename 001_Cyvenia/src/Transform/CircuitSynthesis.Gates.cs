// The CircuitGate union's base (tag, Tags, factories, Is*, structural equality and order), its NOT
// case and AND's fields, the debugger views named by attributes, and ChCh96Tree's missing members.
using System;
using System.Collections;
using System.Diagnostics;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using static Cyvenia.Core.Expressions;

namespace Cyvenia.Transform
{
  public static partial class CircuitSynthesis
  {
    /// <summary>
    /// Gates of a circuit. Scalar gates read single wires; bit-vector gates read lists of wires
    /// (least significant bit first). PG combines a lower (g,p) pair with a higher one, MX selects
    /// its third argument when the first wire is true and its second otherwise, SW swaps its two
    /// vectors when the first wire is true.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract partial class CircuitGate : IEquatable<CircuitGate>, IStructuralEquatable, IComparable<CircuitGate>, IComparable, IStructuralComparable
    {
      /// <summary>
      /// Discriminant of the union. Each case's constructor passes its value to the base
      /// constructor, and Fields, CompareTo, GetHashCode and Equals all rely on it to tell the
      /// cases apart.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly int _tag;

      [DebuggerNonUserCode]
      internal CircuitGate(int _tag)
      {
        this._tag = _tag;
      }

      /// <summary>
      /// CompareTo orders gates of different cases by these numbers alone, so any NOT sorts before
      /// any AND whatever their wires. Renumbering changes every sorted order and every hash.
      /// </summary>
      public static class Tags
      {
        public const int NOT = 0;
        public const int AND = 1;
        public const int XOR = 2;
        public const int OR = 3;
        public const int HalfAdderGate = 4;
        public const int FullAdderGate = 5;
        public const int BvNOT = 6;
        public const int BvAND = 7;
        public const int BvXOR = 8;
        public const int BvOR = 9;
        public const int BvHA = 10;
        public const int BvFA = 11;
        public const int PropagateGate = 12;
        public const int MultiplexerGate = 13;
        public const int SwitchGate = 14;
      }

      public int Tag => _tag;

      /// <summary>
      /// The factories return the base type, and several are named after the short case name: NewHA
      /// builds a HalfAdderGate, NewPG a PropagateGate, NewMX a MultiplexerGate and NewSW a
      /// SwitchGate.
      /// </summary>
      public static CircuitGate NewNOT(BoolExpr item) => new NOT(item);
      public static CircuitGate NewAND(BoolExpr item1, BoolExpr item2) => new AND(item1, item2);
      public static CircuitGate NewXOR(BoolExpr item1, BoolExpr item2) => new XOR(item1, item2);
      public static CircuitGate NewOR(BoolExpr item1, BoolExpr item2) => new OR(item1, item2);
      public static CircuitGate NewHA(BoolExpr item1, BoolExpr item2) => new HalfAdderGate(item1, item2);
      public static CircuitGate NewFA(BoolExpr item1, BoolExpr item2, BoolExpr item3) => new FullAdderGate(item1, item2, item3);
      public static CircuitGate NewBvNOT(FSharpList<BoolExpr> item) => new BvNOT(item);
      public static CircuitGate NewBvAND(FSharpList<BoolExpr> item1, FSharpList<BoolExpr> item2) => new BvAND(item1, item2);
      public static CircuitGate NewBvXOR(FSharpList<BoolExpr> item1, FSharpList<BoolExpr> item2) => new BvXOR(item1, item2);
      public static CircuitGate NewBvOR(FSharpList<BoolExpr> item1, FSharpList<BoolExpr> item2) => new BvOR(item1, item2);
      public static CircuitGate NewBvHA(FSharpList<BoolExpr> item1, FSharpList<BoolExpr> item2) => new BvHA(item1, item2);
      public static CircuitGate NewBvFA(FSharpList<BoolExpr> item1, FSharpList<BoolExpr> item2, BoolExpr item3) => new BvFA(item1, item2, item3);
      public static CircuitGate NewPG(BoolExpr item1, BoolExpr item2, BoolExpr item3, BoolExpr item4) => new PropagateGate(item1, item2, item3, item4);
      public static CircuitGate NewMX(BoolExpr item1, FSharpList<BoolExpr> item2, FSharpList<BoolExpr> item3) => new MultiplexerGate(item1, item2, item3);
      public static CircuitGate NewSW(BoolExpr item1, FSharpList<BoolExpr> item2, FSharpList<BoolExpr> item3) => new SwitchGate(item1, item2, item3);

      /// <summary>
      /// These tests use literal numbers rather than Tags, so they must be kept in step both with
      /// Tags and with the base(...) value each case constructor passes.
      /// </summary>
      public bool IsNOT => _tag == 0;
      public bool IsAND => _tag == 1;
      public bool IsXOR => _tag == 2;
      public bool IsOR => _tag == 3;
      public bool IsHA => _tag == 4;
      public bool IsFA => _tag == 5;
      public bool IsBvNOT => _tag == 6;
      public bool IsBvAND => _tag == 7;
      public bool IsBvXOR => _tag == 8;
      public bool IsBvOR => _tag == 9;
      public bool IsBvHA => _tag == 10;
      public bool IsBvFA => _tag == 11;
      public bool IsPG => _tag == 12;
      public bool IsMX => _tag == 13;
      public bool IsSW => _tag == 14;

      [Serializable]
      [DebuggerTypeProxy(typeof(NotDebugView))]
      public class NOT : CircuitGate
      {
        internal readonly BoolExpr item;

        /// <summary>
        /// The 0 must equal Tags.NOT; a mismatch would make IsNOT false and would misorder and
        /// misequate the gate.
        /// </summary>
        internal NOT(BoolExpr item) : base(0)
        {
          this.item = item;
        }

        public BoolExpr Item => item;
      }

      [DebuggerTypeProxy(typeof(AndDebugView))]
      public partial class AND : CircuitGate
      {
        internal readonly BoolExpr item1;
        internal readonly BoolExpr item2;

        /// <summary>
        /// The 1 must equal Tags.AND for IsAND, ordering and equality to agree on this case.
        /// </summary>
        internal AND(BoolExpr item1, BoolExpr item2) : base(1)
        {
          this.item1 = item1;
          this.item2 = item2;
        }
      }

      /// <summary>
      /// Debugger view exposing a PropagateGate's four wires by position, read straight from its
      /// internal fields.
      /// </summary>
      internal class PGView
      {
        internal PropagateGate _obj;
        public PGView(PropagateGate obj) { _obj = obj; }
        public BoolExpr Item1 { get { return _obj.item1; } }
        public BoolExpr Item2 { get { return _obj.item2; } }
        public BoolExpr Item3 { get { return _obj.item3; } }
        public BoolExpr Item4 { get { return _obj.item4; } }
      }

      internal class MuxView
      {
        internal MultiplexerGate _obj;
        public MuxView(MultiplexerGate obj) { _obj = obj; }
        public BoolExpr Item1 { get { return _obj.item1; } }
        public FSharpList<BoolExpr> Item2 { get { return _obj.item2; } }
        public FSharpList<BoolExpr> Item3 { get { return _obj.item3; } }
      }

      internal class SwitchView
      {
        internal SwitchGate _obj;
        public SwitchView(SwitchGate obj) { _obj = obj; }
        public BoolExpr Item1 { get { return _obj.item1; } }
        public FSharpList<BoolExpr> Item2 { get { return _obj.item2; } }
        public FSharpList<BoolExpr> Item3 { get { return _obj.item3; } }
      }

      internal partial class BvOrView
      {
        /// <summary>
        /// Exposes a BvOR gate's second wire vector, read directly from the gate's internal field.
        /// </summary>
        public FSharpList<BoolExpr> Item2 { get { return _obj.item2; } }
      }

      /// <summary>
      /// The fields of a gate in declaration order; equality, order and hashing compare them
      /// after the tag.
      /// </summary>
      internal object[] Fields()
      {
        // The array length depends only on the case, so two gates with equal tags yield arrays of
        // equal length, which the comparison and equality loops rely on when they index b by a's
        // bounds.
        switch (this)
        {
          case NOT g: return new object[] { g.item };
          case AND g: return new object[] { g.item1, g.item2 };
          case XOR g: return new object[] { g.item1, g.item2 };
          case OR g: return new object[] { g.item1, g.item2 };
          case HalfAdderGate g: return new object[] { g.item1, g.item2 };
          case FullAdderGate g: return new object[] { g.item1, g.item2, g.item3 };
          case BvNOT g: return new object[] { g.item };
          case BvAND g: return new object[] { g.item1, g.item2 };
          case BvXOR g: return new object[] { g.item1, g.item2 };
          case BvOR g: return new object[] { g.item1, g.item2 };
          case BvHA g: return new object[] { g.item1, g.item2 };
          case BvFA g: return new object[] { g.item1, g.item2, g.item3 };
          case PropagateGate g: return new object[] { g.item1, g.item2, g.item3, g.item4 };
          case MultiplexerGate g: return new object[] { g.item1, g.item2, g.item3 };
          // The default branch stands for tag 14 only; a gate of any case without its own branch
          // above would fail this cast with InvalidCastException.
          default:
            SwitchGate s = (SwitchGate)this;
            return new object[] { s.item1, s.item2, s.item3 };
        }
      }

      public int CompareTo(object obj, IComparer comp)
      {
        // The cast throws InvalidCastException for a non-gate argument, while null passes through
        // and yields 1, so null sorts before any gate.
        CircuitGate other = (CircuitGate)obj;
        if (other == null) return 1;
        // Different cases compare by tag alone, e.g. a NOT (0) against an OR (3) returns -1
        // without looking at the fields.
        if (_tag != other._tag) return _tag < other._tag ? -1 : 1;
        object[] a = Fields();
        object[] b = other.Fields();
        // With equal tags, fields compare lexicographically in declaration order: AND(a, b)
        // against AND(a, c) ties on a and returns the comparison of b with c.
        for (int i = 0; i < a.Length; i++)
        {
          int c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, a[i], b[i]);
          if (c != 0) return c;
        }
        return 0;
      }

      /// <summary>
      /// With a null argument this returns 1, like the general overload.
      /// </summary>
      public int CompareTo(CircuitGate obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);

      public int CompareTo(object obj) => CompareTo((CircuitGate)obj, LanguagePrimitives.GenericComparer);

      public int GetHashCode(IEqualityComparer comp)
      {
        // Seeding with the tag keeps gates of different cases with identical fields, such as
        // AND(a, b) and OR(a, b), apart in the hash.
        int num = _tag;
        foreach (object f in Fields())
        {
          // Each step mixes the running value, shifted both ways, with the field's hash, so field
          // order matters. For a NOT the seed is 0, and the result is -1640531527 + h, where h is
          // the item's hash.
          num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, f) + ((num << 6) + (num >> 2)));
        }
        return num;
      }

      public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

      public bool Equals(object obj, IEqualityComparer comp)
      {
        // Null, a non-gate or a gate of a different case is unequal. Otherwise the fields compare
        // pairwise under comp, the same fields GetHashCode mixes, so equal gates hash alike under
        // the same comparer.
        if (!(obj is CircuitGate other) || other._tag != _tag) return false;
        object[] a = Fields();
        object[] b = other.Fields();
        for (int i = 0; i < a.Length; i++)
        {
          if (!LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, a[i], b[i])) return false;
        }
        return true;
      }

      public bool Equals(CircuitGate obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

      public override bool Equals(object obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

      /// <summary>
      /// Formats through F#'s structured %+A printer, so the text shows the case and its fields.
      /// </summary>
      public override string ToString() =>
        ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<CircuitGate, string>, Unit, string, string, CircuitGate>("%+A")).Invoke(this);
    }

    internal abstract partial class ChCh96Tree
    {
      [Serializable]
      internal sealed class ChCh96Leaf : ChCh96Tree
      {
        /// <summary>
        /// A leaf holds one wire list and no subtrees.
        /// </summary>
        internal readonly FSharpList<BoolExpr> item;
        internal ChCh96Leaf(FSharpList<BoolExpr> item) { this.item = item; }
        internal FSharpList<BoolExpr> Item => item;
      }

      [Serializable]
      internal sealed class ChCh96Node : ChCh96Tree
      {
        /// <summary>
        /// A node holds three wire lists and two subtrees. Comparison and equality visit them from
        /// item1 to item5; hashing folds them in the reverse order.
        /// </summary>
        internal readonly FSharpList<BoolExpr> item1, item2, item3;
        internal readonly ChCh96Tree item4, item5;
        internal ChCh96Node(FSharpList<BoolExpr> item1, FSharpList<BoolExpr> item2, FSharpList<BoolExpr> item3, ChCh96Tree item4, ChCh96Tree item5)
        {
          this.item1 = item1; this.item2 = item2; this.item3 = item3; this.item4 = item4; this.item5 = item5;
        }
        internal FSharpList<BoolExpr> Item1 => item1;
        internal FSharpList<BoolExpr> Item2 => item2;
        internal FSharpList<BoolExpr> Item3 => item3;
        internal ChCh96Tree Item4 => item4;
        internal ChCh96Tree Item5 => item5;
      }

      /// <summary>
      /// Compares the fields after item1 of two nodes, in order: item2, item3, then the subtrees.
      /// A null comparer means the generic one.
      /// </summary>
      internal static int CompareNodeTail(ChCh96Node node, ChCh96Node other, IComparer comp)
      {
        // Only this tail replaces a null comparer; CompareTo passes comp unchanged to the item1
        // comparison and to the leaf list comparison.
        IComparer comparer = comp ?? LanguagePrimitives.GenericComparer;
        int result = node.item2.CompareTo(other.item2, comparer);
        if (result != 0) return result;
        result = node.item3.CompareTo(other.item3, comparer);
        if (result != 0) return result;
        // Subtree comparison calls back into CompareTo(object, IComparer), so ordering recurses
        // depth-first, with the item4 subtree decided before item5.
        result = node.item4.CompareTo(other.item4, comparer);
        if (result != 0) return result;
        return node.item5.CompareTo(other.item5, comparer);
      }

      public int CompareTo(object obj, IComparer comp)
      {
        ChCh96Tree other = (ChCh96Tree)obj;
        if (other == null) return 1;
        // Only the sign of the difference carries the result, so callers should test it against
        // zero.
        if (Tag != other.Tag) return Tag - other.Tag;
        // The tag check above guarantees that other is a leaf too, so this cast holds.
        if (this is ChCh96Leaf leaf) return leaf.item.CompareTo(((ChCh96Leaf)other).item, comp);
        int result = ((ChCh96Node)this).item1.CompareTo(((ChCh96Node)other).item1, comp);
        return result != 0 ? result : CompareNodeTail((ChCh96Node)this, (ChCh96Node)other, comp);
      }

      public int GetHashCode(IEqualityComparer comp)
      {
        // A leaf's hash is its list's hash, with no tag mixed in.
        if (this is ChCh96Leaf leaf) return leaf.item.GetHashCode(comp);
        ChCh96Node node = (ChCh96Node)this;
        // Node fields fold from item5 back to item1, so item1 is mixed last. The first step, from
        // seed 1, adds (1 << 6) + (1 >> 2) = 64 to item5's hash before adding the constant.
        int num = 1;
        num = -1640531527 + (node.item5.GetHashCode(comp) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (node.item4.GetHashCode(comp) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (node.item3.GetHashCode(comp) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (node.item2.GetHashCode(comp) + ((num << 6) + (num >> 2)));
        return -1640531527 + (node.item1.GetHashCode(comp) + ((num << 6) + (num >> 2)));
      }

      public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

      public bool Equals(object obj, IEqualityComparer comp)
      {
        // Equal tags make the casts below match this value's case. Fields are then tested in
        // order, and the chain stops at the first mismatch, often before it recurses into the
        // subtrees.
        if (!(obj is ChCh96Tree other) || other.Tag != Tag) return false;
        if (this is ChCh96Leaf leaf) return leaf.item.Equals(((ChCh96Leaf)other).item, comp);
        ChCh96Node a = (ChCh96Node)this, b = (ChCh96Node)other;
        return a.item1.Equals(b.item1, comp) && a.item2.Equals(b.item2, comp) && a.item3.Equals(b.item3, comp)
          && a.item4.Equals(b.item4, comp) && a.item5.Equals(b.item5, comp);
      }

      public bool Equals(ChCh96Tree obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

      public override bool Equals(object obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);
    }
  }
}
