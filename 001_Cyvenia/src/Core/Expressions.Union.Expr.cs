/*
 * Represents an expression as one of eight cases, each a subclass of the abstract Expr that wraps
 * one sub-expression of type BoolExpr, BtvExpr, NatExpr, IntExpr, RealExpr, ArrExpr, TupExpr or
 * LhsExpr. The case constructors are internal, so outside code builds values through the static
 * New* factories. It tells the cases apart with Tag or the Is* properties, then casts to the case
 * class to read Item. The integer tag stored in the base drives comparison (tag first, then item),
 * hashing (tag mixed with the item's hash) and equality (same tag and equal items). The comparer
 * given to these methods is passed unchanged into the wrapped item.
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
    public abstract partial class Expr : IEquatable<Expr>, IStructuralEquatable, IComparable<Expr>, IComparable, IStructuralComparable
    {
      /// <summary>
      /// Case number set once by the base constructor and never reassigned. It holds the value the
      /// case subclass passes to base(...), and the switches in CompareTo, GetHashCode and Equals
      /// dispatch on it.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly int _tag;
      /// <summary>
      /// Tells the .NET trimmer to keep Expr's fields, properties and nested case classes.
      /// Reflection-based printing and FSharp.Core union reflection can then still find the cases
      /// and their items in a trimmed build.
      /// </summary>
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Expr))]
      [DebuggerNonUserCode]
      internal Expr(int _tag)
      {
        // Each case class here passes its own constant, which keeps a tag and its runtime subclass
        // in step. The paired casts in the comparison, hashing and equality switches depend on
        // that.
        this._tag = _tag;
      }
      /// <summary>
      /// Public names for the tag values, so callers can switch on Tag without bare numbers. The
      /// numbers also set the cross-case sort order in CompareTo, so renumbering them changes how
      /// lists of mixed cases sort.
      /// </summary>
      public static class Tags
      {
        public const int Ebool = 0;
        public const int Ebtv = 1;
        public const int Enat = 2;
        public const int Eint = 3;
        public const int Ereal = 4;
        public const int Earr = 5;
        public const int Etup = 6;
        public const int Elhs = 7;
      }
      /// <summary>
      /// Factory for the tag 0 case. The CompilationMapping index lets FSharp.Core reflection map
      /// this method to union case 0.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
      [DebuggerNonUserCode]
      public static Expr NewEbool(BoolExpr item) => new Expr.Ebool(item);
      /// <summary>
      /// Tests the stored tag instead of doing a type check. It is true for a value made by
      /// NewEbool.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsEbool => Tag == 0;
      [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
      [DebuggerNonUserCode]
      public static Expr NewEbtv(BtvExpr item) => new Expr.Ebtv(item);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsEbtv => Tag == 1;
      [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
      [DebuggerNonUserCode]
      public static Expr NewEnat(NatExpr item) => new Expr.Enat(item);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsEnat => Tag == 2;
      [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
      [DebuggerNonUserCode]
      public static Expr NewEint(IntExpr item) => new Expr.Eint(item);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsEint => Tag == 3;
      [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
      [DebuggerNonUserCode]
      public static Expr NewEreal(RealExpr item) => new Expr.Ereal(item);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsEreal => Tag == 4;
      /// <summary>
      /// Tag 5 factory. Like the other New* methods, it stores the argument as given, with no
      /// check.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
      [DebuggerNonUserCode]
      public static Expr NewEarr(ArrExpr item) => new Expr.Earr(item);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsEarr => Tag == 5;
      [CompilationMapping(SourceConstructFlags.UnionCase, 6)]
      [DebuggerNonUserCode]
      public static Expr NewEtup(TupExpr item) => new Expr.Etup(item);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsEtup => Tag == 6;
      [CompilationMapping(SourceConstructFlags.UnionCase, 7)]
      [DebuggerNonUserCode]
      public static Expr NewElhs(LhsExpr item) => new Expr.Elhs(item);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsElhs => Tag == 7;
      /// <summary>
      /// Read-only view of _tag. The Is* properties and every switch below read the case through
      /// it.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public int Tag => _tag;
      /// <summary>
      /// Target of the DebuggerDisplay attributes on Expr and its case classes. It builds the text
      /// with FSharp.Core's printf formatter using a %A structured format, so the debugger shows
      /// the value in union-case form.
      /// </summary>
      [SpecialName, DebuggerNonUserCode]
      internal object __DebugDisplay()
      {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Expr, string>>(new PrintfFormat<FSharpFunc<Expr, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
      }
      /// <summary>
      /// Total order over Expr. Values with different tags are ordered by tag alone, values with
      /// the same tag by their wrapped items, recursing with the same comparer. A null argument
      /// sorts below any instance.
      /// </summary>
      public int CompareTo(object obj, IComparer comp)
      {
        // Direct cast. An argument that is not an Expr throws InvalidCastException, while null
        // passes through to the null branches below.
        Expr that = (Expr)obj;
        if (this != null)
        {
          if (that != null)
          {
            int tag = _tag;
            int tag2 = that._tag;
            // Equal tags mean both sides are the same case, which makes the paired casts inside
            // the switch valid.
            if (tag == tag2)
            {
              int num;
              switch (Tag)
              {
                case 0:
                  {
                    Expr.Ebool a = (Expr.Ebool)this;
                    Expr.Ebool b = (Expr.Ebool)that;
                    // The item's own CompareTo gets the caller's comparer, so a custom comparer
                    // reaches every level of a nested expression.
                    return a.item.CompareTo(b.item, comp);
                  }
                case 1:
                  {
                    Expr.Ebtv a = (Expr.Ebtv)this;
                    Expr.Ebtv b = (Expr.Ebtv)that;
                    return a.item.CompareTo(b.item, comp);
                  }
                case 2:
                  {
                    Expr.Enat a = (Expr.Enat)this;
                    Expr.Enat b = (Expr.Enat)that;
                    return a.item.CompareTo(b.item, comp);
                  }
                case 3:
                  {
                    Expr.Eint a = (Expr.Eint)this;
                    Expr.Eint b = (Expr.Eint)that;
                    return a.item.CompareTo(b.item, comp);
                  }
                case 4:
                  {
                    Expr.Ereal a = (Expr.Ereal)this;
                    Expr.Ereal b = (Expr.Ereal)that;
                    return a.item.CompareTo(b.item, comp);
                  }
                case 5:
                  {
                    Expr.Earr a = (Expr.Earr)this;
                    Expr.Earr b = (Expr.Earr)that;
                    return a.item.CompareTo(b.item, comp);
                  }
                case 6:
                  {
                    Expr.Etup a = (Expr.Etup)this;
                    Expr.Etup b = (Expr.Etup)that;
                    return a.item.CompareTo(b.item, comp);
                  }
                case 7:
                  {
                    Expr.Elhs a = (Expr.Elhs)this;
                    Expr.Elhs b = (Expr.Elhs)that;
                    return a.item.CompareTo(b.item, comp);
                  }
              }
              // Reached only for a tag with no matching case; such values compare as equal.
              return 0;
            }
            // Cross-case order comes from the tag difference. An Ebool (0) against an Enat (2)
            // gives 0 - 2 = -2, so an Ebool sorts before an Enat whatever their contents. Tags lie
            // in 0–7, so the result stays small.
            return tag - tag2;
          }
          // A non-null value is greater than a null argument.
          return 1;
        }
        return (that != null) ? -1 : 0;
      }
      /// <summary>
      /// Typed entry point that uses FSharp.Core's GenericComparer for the nested comparisons.
      /// </summary>
      public int CompareTo(Expr obj)
      {
        return CompareTo(obj, LanguagePrimitives.GenericComparer);
      }
      /// <summary>
      /// Untyped IComparable entry. The cast throws for a non-Expr argument and forwards null
      /// unchanged.
      /// </summary>
      public int CompareTo(object obj)
      {
        return CompareTo((Expr)obj);
      }
      /// <summary>
      /// Hash built from the case number and the item's hash under the given comparer. For an Enat
      /// (tag 2) the seed is 2, and (2 &lt;&lt; 6) + (2 &gt;&gt; 2) = 128 + 0 = 128, so the result
      /// is -1640531527 + itemHash + 128. Equal values get equal hashes because Equals also
      /// requires equal tags and equal items.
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
                Expr.Ebool a = (Expr.Ebool)this;
                num = 0;
                // Tag 0 seeds with 0, so both shifts give 0 and the result is the constant plus
                // the item's hash.
                num = -1640531527 + (a.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 1:
              {
                Expr.Ebtv a = (Expr.Ebtv)this;
                num = 1;
                // Tag 1 adds (1 << 6) + (1 >> 2) = 64 + 0 = 64, which puts the case number into
                // the hash alongside the item's own hash.
                num = -1640531527 + (a.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 2:
              {
                Expr.Enat a = (Expr.Enat)this;
                num = 2;
                num = -1640531527 + (a.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 3:
              {
                Expr.Eint a = (Expr.Eint)this;
                num = 3;
                num = -1640531527 + (a.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 4:
              {
                Expr.Ereal a = (Expr.Ereal)this;
                num = 4;
                num = -1640531527 + (a.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 5:
              {
                Expr.Earr a = (Expr.Earr)this;
                num = 5;
                num = -1640531527 + (a.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 6:
              {
                Expr.Etup a = (Expr.Etup)this;
                num = 6;
                num = -1640531527 + (a.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 7:
              {
                Expr.Elhs a = (Expr.Elhs)this;
                num = 7;
                num = -1640531527 + (a.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
          }
        }
        // Fallback for a tag with no matching case.
        return 0;
      }
      /// <summary>
      /// Sealed, so case subclasses cannot replace it. It uses FSharp.Core's
      /// GenericEqualityComparer for the items, which keeps the hash in line with structural
      /// equality on them.
      /// </summary>
      public sealed override int GetHashCode()
      {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }
      /// <summary>
      /// Structural equality: both sides must have the same tag, and their items must be equal
      /// under the given comparer. Null equals only null.
      /// </summary>
      public bool Equals(Expr obj, IEqualityComparer comp)
      {
        if (this != null)
        {
          if (obj != null)
          {
            // Different tags are never equal, even when the two items would compare equal.
            if (_tag == obj._tag)
            {
              switch (Tag)
              {
                case 0:
                  {
                    Expr.Ebool a = (Expr.Ebool)this;
                    Expr.Ebool b = (Expr.Ebool)obj;
                    // Item equality runs with the caller's comparer, carrying it down the nested
                    // tree.
                    return a.item.Equals(b.item, comp);
                  }
                case 1:
                  {
                    Expr.Ebtv a = (Expr.Ebtv)this;
                    Expr.Ebtv b = (Expr.Ebtv)obj;
                    return a.item.Equals(b.item, comp);
                  }
                case 2:
                  {
                    Expr.Enat a = (Expr.Enat)this;
                    Expr.Enat b = (Expr.Enat)obj;
                    return a.item.Equals(b.item, comp);
                  }
                case 3:
                  {
                    Expr.Eint a = (Expr.Eint)this;
                    Expr.Eint b = (Expr.Eint)obj;
                    return a.item.Equals(b.item, comp);
                  }
                case 4:
                  {
                    Expr.Ereal a = (Expr.Ereal)this;
                    Expr.Ereal b = (Expr.Ereal)obj;
                    return a.item.Equals(b.item, comp);
                  }
                case 5:
                  {
                    Expr.Earr a = (Expr.Earr)this;
                    Expr.Earr b = (Expr.Earr)obj;
                    return a.item.Equals(b.item, comp);
                  }
                case 6:
                  {
                    Expr.Etup a = (Expr.Etup)this;
                    Expr.Etup b = (Expr.Etup)obj;
                    return a.item.Equals(b.item, comp);
                  }
                case 7:
                  {
                    Expr.Elhs a = (Expr.Elhs)this;
                    Expr.Elhs b = (Expr.Elhs)obj;
                    return a.item.Equals(b.item, comp);
                  }
              }
              // A tag with no matching case counts as equal once the tags match.
              return true;
            }
            return false;
          }
          return false;
        }
        // Reached only when this is null: equal just when the argument is null too.
        return obj == null;
      }
      /// <summary>
      /// IStructuralEquatable entry. Anything that is not an Expr, null included, is unequal.
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp)
      {
        Expr that = obj as Expr;
        if (that != null)
        {
          return Equals(that, comp);
        }
        return false;
      }
      /// <summary>
      /// Typed equality uses FSharp.Core's ER comparer, under which floating-point NaN compared
      /// through it equals itself. The comparer is passed to every nested Equals.
      /// </summary>
      public bool Equals(Expr obj)
      {
        return Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
      }
      /// <summary>
      /// Object override used by hash-based collections. Non-Expr arguments give false; Expr
      /// arguments go through the typed Equals above.
      /// </summary>
      public sealed override bool Equals(object obj)
      {
        Expr that = obj as Expr;
        if (that != null)
        {
          return Equals(that);
        }
        return false;
      }
      /// <summary>
      /// Case with tag 0, wrapping one BoolExpr, created through NewEbool.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class Ebool : Expr
      {
        /// <summary>
        /// Payload read by the base class's comparison, hashing and equality switches, and exposed
        /// through Item.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly BoolExpr item;
        /// <summary>
        /// Keeps Expr's fields and properties for reflection when trimming, as the base
        /// constructor's attribute does.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Expr))]
        [DebuggerNonUserCode]
        internal Ebool(BoolExpr item) : base(0)
        {
          // Set once. The base(0) call ties this subclass to Tags.Ebool.
          this.item = item;
        }
        /// <summary>
        /// Marked as field 0 of case 0 for FSharp.Core reflection; gives public read-only access to
        /// the payload.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        [DebuggerNonUserCode]
        public BoolExpr Item => item;
      }
      /// <summary>
      /// Case with tag 1 wrapping a BtvExpr, built by NewEbtv.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class Ebtv : Expr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly BtvExpr item;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Expr))]
        [DebuggerNonUserCode]
        internal Ebtv(BtvExpr item) : base(1)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        [DebuggerNonUserCode]
        public BtvExpr Item => item;
      }
      /// <summary>
      /// Case with tag 2 wrapping a NatExpr, built by NewEnat.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class Enat : Expr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly NatExpr item;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Expr))]
        [DebuggerNonUserCode]
        internal Enat(NatExpr item) : base(2)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        [DebuggerNonUserCode]
        public NatExpr Item => item;
      }
      /// <summary>
      /// Case with tag 3 wrapping an IntExpr, built by NewEint. Comparing two of these recurses
      /// into IntExpr.CompareTo.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class Eint : Expr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly IntExpr item;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Expr))]
        [DebuggerNonUserCode]
        internal Eint(IntExpr item) : base(3)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
        [DebuggerNonUserCode]
        public IntExpr Item => item;
      }
      /// <summary>
      /// Case with tag 4 wrapping a RealExpr, built by NewEreal.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class Ereal : Expr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly RealExpr item;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Expr))]
        [DebuggerNonUserCode]
        internal Ereal(RealExpr item) : base(4)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
        [DebuggerNonUserCode]
        public RealExpr Item => item;
      }
      /// <summary>
      /// Case with tag 5 wrapping an ArrExpr, built by NewEarr.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class Earr : Expr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ArrExpr item;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Expr))]
        [DebuggerNonUserCode]
        internal Earr(ArrExpr item) : base(5)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
        [DebuggerNonUserCode]
        public ArrExpr Item => item;
      }
      /// <summary>
      /// Case with tag 6 wrapping a TupExpr, built by NewEtup.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class Etup : Expr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly TupExpr item;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Expr))]
        [DebuggerNonUserCode]
        internal Etup(TupExpr item) : base(6)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 6, 0)]
        [DebuggerNonUserCode]
        public TupExpr Item => item;
      }
      /// <summary>
      /// Case with tag 7 wrapping an LhsExpr, built by NewElhs. It has the highest tag, so it sorts
      /// after every other case.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class Elhs : Expr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly LhsExpr item;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Expr))]
        [DebuggerNonUserCode]
        internal Elhs(LhsExpr item) : base(7)
        {
          this.item = item;
        }
        /// <summary>
        /// Field 0 of case 7 for FSharp.Core reflection.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 7, 0)]
        [DebuggerNonUserCode]
        public LhsExpr Item => item;
      }
    }
  }
}
