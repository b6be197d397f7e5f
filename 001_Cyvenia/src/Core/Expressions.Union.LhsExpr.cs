/*
 * Defines left-hand-side expressions as a closed set of three cases: a qualified name with its
 * type, and two cases that each wrap another left-hand side with either a NatExpr or a plain int.
 * Each case is a subclass with an internal constructor that stamps a fixed integer tag on the
 * base, so instances come only from the static New methods or this assembly. Ordering, equality
 * and hashing all dispatch on that tag first. They then cast both operands to the matching case
 * and go field by field, recursing through nested values down to the LhsVar at their root. The
 * typed entry points forward to overloads taking an explicit comparer, supplying FSharp.Core's
 * LanguagePrimitives comparers.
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
    public abstract partial class LhsExpr : IEquatable<LhsExpr>, IStructuralEquatable, IComparable<LhsExpr>, IComparable, IStructuralComparable
    {
      /// <summary>
      /// Case discriminator fixed at construction to 0, 1 or 2 as listed in Tags; every comparison,
      /// equality test and hash reads it before casting, so each case constructor must pass its
      /// matching number.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly int _tag;
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(LhsExpr))]
      [DebuggerNonUserCode]
      internal LhsExpr(int _tag)
      {
        this._tag = _tag;
      }
      /// <summary>
      /// Public names for the tag values; the switches below use the literal numbers, so these must
      /// stay in step with the base(...) calls in each case constructor.
      /// </summary>
      public static class Tags
      {
        public const int LhsVar = 0;
        public const int LhsArrAcc = 1;
        public const int LhsTupAcc = 2;
      }
      /// <summary>
      /// The New methods are the public way to build each case, and the Is properties test Tag
      /// against the same numbers the constructors pass.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
      [DebuggerNonUserCode]
      public static LhsExpr NewLhsVar(Names.QName item1, Types.QType item2) => new LhsExpr.LhsVar(item1, item2);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsLhsVar => Tag == 0;
      [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
      [DebuggerNonUserCode]
      public static LhsExpr NewLhsArrAcc(LhsExpr item1, NatExpr item2) => new LhsExpr.LhsArrAcc(item1, item2);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsLhsArrAcc => Tag == 1;
      [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
      [DebuggerNonUserCode]
      public static LhsExpr NewLhsTupAcc(LhsExpr item1, int item2) => new LhsExpr.LhsTupAcc(item1, item2);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsLhsTupAcc => Tag == 2;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public int Tag => _tag;
      /// <summary>
      /// Formats the value with FSharp.Core's printf using the %+0.8A pattern, feeding the
      /// DebuggerDisplay attributes on this type and its cases.
      /// </summary>
      [SpecialName, DebuggerNonUserCode]
      internal object __DebugDisplay()
      {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<LhsExpr, string>>(new PrintfFormat<FSharpFunc<LhsExpr, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
      }
      /// <summary>
      /// Orders first by tag, then within a case by item1, and by item2 only on a tie. Differing
      /// tags return their difference, e.g. LhsVar (0) against LhsTupAcc (2) gives -2, so callers
      /// should test only the sign. A null argument sorts lowest: a non-null instance against null
      /// returns 1.
      /// </summary>
      public int CompareTo(object obj, IComparer comp)
      {
        LhsExpr that = (LhsExpr)obj;
        if (this != null)
        {
          if (that != null)
          {
            int tag = _tag;
            int tag2 = that._tag;
            if (tag == tag2)
            {
              int num;
              switch (Tag)
              {
                case 0:
                  {
                    LhsExpr.LhsVar a = (LhsExpr.LhsVar)this;
                    LhsExpr.LhsVar b = (LhsExpr.LhsVar)that;
                    num = a.item1.CompareTo(b.item1, comp);
                    if (num != 0) return num;
                    return a.item2.CompareTo(b.item2, comp);
                  }
                case 1:
                  {
                    LhsExpr.LhsArrAcc a = (LhsExpr.LhsArrAcc)this;
                    LhsExpr.LhsArrAcc b = (LhsExpr.LhsArrAcc)that;
                    // For this case and the next, item1 is itself an LhsExpr, so this call
                    // recurses until an LhsVar is reached.
                    num = a.item1.CompareTo(b.item1, comp);
                    if (num != 0) return num;
                    return a.item2.CompareTo(b.item2, comp);
                  }
                case 2:
                  {
                    LhsExpr.LhsTupAcc a = (LhsExpr.LhsTupAcc)this;
                    LhsExpr.LhsTupAcc b = (LhsExpr.LhsTupAcc)that;
                    num = a.item1.CompareTo(b.item1, comp);
                    if (num != 0) return num;
                    // The int index is compared without subtraction, so the result is always -1, 0
                    // or 1; e.g. 5 against 3 gives 1 - 0 = 1.
                    return ((a.item2 > b.item2) ? 1 : 0) - ((a.item2 < b.item2) ? 1 : 0);
                  }
              }
              // Reached only if the tag lies outside the three cases.
              return 0;
            }
            return tag - tag2;
          }
          return 1;
        }
        return (that != null) ? -1 : 0;
      }
      /// <summary>
      /// Uses FSharp.Core's generic comparer so field comparisons follow its structural rules.
      /// </summary>
      public int CompareTo(LhsExpr obj)
      {
        return CompareTo(obj, LanguagePrimitives.GenericComparer);
      }
      /// <summary>
      /// A non-null argument that is not an LhsExpr throws InvalidCastException at this cast.
      /// </summary>
      public int CompareTo(object obj)
      {
        return CompareTo((LhsExpr)obj);
      }
      /// <summary>
      /// Seeds with the tag, then folds in item2 and then item1, each step computing -1640531527 +
      /// field hash + (num &lt;&lt; 6) + (num &gt;&gt; 2). For an LhsTupAcc with index 3, the seed
      /// 2 gives 2 &lt;&lt; 6 = 128 and 2 &gt;&gt; 2 = 0, so after the first step num is
      /// -1640531527 + 3 + 128 = -1640531396. Seeding with the tag makes the same fields hash
      /// differently under different cases.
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
                LhsExpr.LhsVar a = (LhsExpr.LhsVar)this;
                num = 0;
                num = -1640531527 + (a.item2.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (a.item1.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 1:
              {
                LhsExpr.LhsArrAcc a = (LhsExpr.LhsArrAcc)this;
                num = 1;
                num = -1640531527 + (a.item2.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (a.item1.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
            case 2:
              {
                LhsExpr.LhsTupAcc a = (LhsExpr.LhsTupAcc)this;
                num = 2;
                // The int index serves directly as its own hash value.
                num = -1640531527 + (a.item2 + ((num << 6) + (num >> 2)));
                num = -1640531527 + (a.item1.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
              }
          }
        }
        return 0;
      }
      /// <summary>
      /// Sealed, so every case hashes through the tag-seeded scheme above.
      /// </summary>
      public sealed override int GetHashCode()
      {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }
      /// <summary>
      /// True only when tags match and both fields match for that case; a null argument gives
      /// false. The &amp;&amp; skips item2 once item1 differs, and nested values recurse through
      /// item1.
      /// </summary>
      public bool Equals(LhsExpr obj, IEqualityComparer comp)
      {
        if (this != null)
        {
          if (obj != null)
          {
            if (_tag == obj._tag)
            {
              switch (Tag)
              {
                case 0:
                  {
                    LhsExpr.LhsVar a = (LhsExpr.LhsVar)this;
                    LhsExpr.LhsVar b = (LhsExpr.LhsVar)obj;
                    return a.item1.Equals(b.item1, comp) && a.item2.Equals(b.item2, comp);
                  }
                case 1:
                  {
                    LhsExpr.LhsArrAcc a = (LhsExpr.LhsArrAcc)this;
                    LhsExpr.LhsArrAcc b = (LhsExpr.LhsArrAcc)obj;
                    return a.item1.Equals(b.item1, comp) && a.item2.Equals(b.item2, comp);
                  }
                case 2:
                  {
                    LhsExpr.LhsTupAcc a = (LhsExpr.LhsTupAcc)this;
                    LhsExpr.LhsTupAcc b = (LhsExpr.LhsTupAcc)obj;
                    return a.item1.Equals(b.item1, comp) && a.item2 == b.item2;
                  }
              }
              return true;
            }
            return false;
          }
          return false;
        }
        return obj == null;
      }
      /// <summary>
      /// Returns false for null or any object that is not an LhsExpr, rather than throwing as
      /// CompareTo does.
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp)
      {
        LhsExpr that = obj as LhsExpr;
        if (that != null)
        {
          return Equals(that, comp);
        }
        return false;
      }
      /// <summary>
      /// Passes GenericEqualityERComparer, a different FSharp.Core comparer from the
      /// GenericEqualityComparer used by GetHashCode().
      /// </summary>
      public bool Equals(LhsExpr obj)
      {
        return Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
      }
      /// <summary>
      /// Sealed and routed through the typed Equals, so all three cases share one definition of
      /// equality.
      /// </summary>
      public sealed override bool Equals(object obj)
      {
        LhsExpr that = obj as LhsExpr;
        if (that != null)
        {
          return Equals(that);
        }
        return false;
      }
      /// <summary>
      /// Root case pairing a QName with a QType; it holds no nested LhsExpr, so recursion in
      /// comparison, equality and hashing stops here.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class LhsVar : LhsExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Names.QName item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Types.QType item2;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(LhsExpr))]
        [DebuggerNonUserCode]
        internal LhsVar(Names.QName item1, Types.QType item2) : base(0)
        {
          this.item1 = item1;
          this.item2 = item2;
        }
        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        [DebuggerNonUserCode]
        public Names.QName Item1 => item1;
        [CompilationMapping(SourceConstructFlags.Field, 0, 1)]
        [DebuggerNonUserCode]
        public Types.QType Item2 => item2;
      }
      /// <summary>
      /// Wraps another LhsExpr with a NatExpr; because item1 may be any case, values of this kind
      /// can nest to any depth.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class LhsArrAcc : LhsExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly LhsExpr item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly NatExpr item2;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(LhsExpr))]
        [DebuggerNonUserCode]
        internal LhsArrAcc(LhsExpr item1, NatExpr item2) : base(1)
        {
          this.item1 = item1;
          this.item2 = item2;
        }
        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        [DebuggerNonUserCode]
        public LhsExpr Item1 => item1;
        [CompilationMapping(SourceConstructFlags.Field, 1, 1)]
        [DebuggerNonUserCode]
        public NatExpr Item2 => item2;
      }
      /// <summary>
      /// Wraps another LhsExpr with a plain int item2, which ordering, equality and hashing use
      /// directly as a number rather than through the supplied comparer.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class LhsTupAcc : LhsExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly LhsExpr item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int item2;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(LhsExpr))]
        [DebuggerNonUserCode]
        internal LhsTupAcc(LhsExpr item1, int item2) : base(2)
        {
          this.item1 = item1;
          this.item2 = item2;
        }
        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        [DebuggerNonUserCode]
        public LhsExpr Item1 => item1;
        [CompilationMapping(SourceConstructFlags.Field, 2, 1)]
        [DebuggerNonUserCode]
        public int Item2 => item2;
      }
    }
  }
}
