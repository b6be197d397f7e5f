// The ternary values THREE, the base of the TernaryExpression union (tag, Tags, factories, Is*,
// structural equality and order) with its cases TernConst .. TernImpl, the lattice functions leq and
// inf, the lifted functions HasSeveralLiterals and InputLiterals, and the Invoke halves of the closures that lack them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace Cyvenia.TeachingTools
{
  public static partial class TernaryLogic
  {
    /// <summary>
    /// Ternary values: BOT (not yet known) below the two Boolean values FALSE and TRUE, which are
    /// incomparable (information order).
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public sealed class THREE : IEquatable<THREE>, IStructuralEquatable, IComparable<THREE>, IComparable, IStructuralComparable
    {
      /// <summary>
      /// The case number, 0 for BOT, 1 for FALSE and 2 for TRUE as in Tags; equality, ordering,
      /// hashing and ToString read nothing else.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly int _tag;

      /// <summary>
      /// Shared instances returned by the BOT, FALSE and TRUE properties; since Equals compares
      /// tags, another instance built through the internal constructor with the same tag still
      /// counts as equal.
      /// </summary>
      internal static readonly THREE _unique_BOT = new THREE(0);
      internal static readonly THREE _unique_FALSE = new THREE(1);
      internal static readonly THREE _unique_TRUE = new THREE(2);

      [DebuggerNonUserCode]
      internal THREE(int _tag)
      {
        this._tag = _tag;
      }

      /// <summary>
      /// Constants equal to the tags, so a caller can switch on Tag instead of testing IsBOT,
      /// IsFALSE and IsTRUE.
      /// </summary>
      public static class Tags
      {
        public const int BOT = 0;
        public const int FALSE = 1;
        public const int TRUE = 2;
      }

      public int Tag => _tag;

      public static THREE BOT => _unique_BOT;
      public static THREE FALSE => _unique_FALSE;
      public static THREE TRUE => _unique_TRUE;

      public bool IsBOT => _tag == 0;
      public bool IsFALSE => _tag == 1;
      public bool IsTRUE => _tag == 2;

      /// <summary>
      /// Sorts by tag, BOT &lt; FALSE &lt; TRUE, a total order for sets and maps that differs from
      /// the information order of leq, where FALSE and TRUE are incomparable; a null argument sorts
      /// below any value.
      /// </summary>
      public int CompareTo(THREE obj) => obj == null ? 1 : _tag.CompareTo(obj._tag);
      /// <summary>
      /// The cast throws InvalidCastException for an object that is not a THREE; the overload
      /// taking a comparer ignores its comparer and casts the same way.
      /// </summary>
      public int CompareTo(object obj) => CompareTo((THREE)obj);
      public int CompareTo(object obj, IComparer comp) => CompareTo((THREE)obj);
      /// <summary>
      /// The tag doubles as the hash, which keeps hashing consistent with Equals.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp) => _tag;
      public override int GetHashCode() => _tag;
      /// <summary>
      /// An object of another type becomes null through as, so the result is false.
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp) => Equals(obj as THREE);
      public bool Equals(THREE obj) => obj != null && _tag == obj._tag;
      public override bool Equals(object obj) => Equals(obj as THREE);
      public override string ToString() => _tag == 0 ? "BOT" : _tag == 1 ? "FALSE" : "TRUE";
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract partial class TernaryExpression
    {
      /// <summary>
      /// The case number from Tags; CompareTo orders by it before looking at any field.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly int _tag;

      [DebuggerNonUserCode]
      internal TernaryExpression(int _tag)
      {
        this._tag = _tag;
      }

      public static class Tags
      {
        public const int TernConst = 0;
        public const int TernVar = 1;
        public const int TernAbsent = 2;
        public const int TernNeg = 3;
        public const int TernConj = 4;
        public const int TernDisj = 5;
        public const int TernImpl = 6;
        public const int TernEqu = 7;
        public const int TernGuard = 8;
        public const int TernSeqITE = 9;
        public const int TernParITE = 10;
      }

      public int Tag => _tag;

      /// <summary>
      /// Each factory returns the case typed as the base class, so callers tell cases apart by Tag,
      /// the Is properties or a type test.
      /// </summary>
      public static TernaryExpression NewTernConst(THREE item) => new TernConst(item);
      public static TernaryExpression NewTernVar(string item) => new TernVar(item);
      public static TernaryExpression NewTernAbsent(TernaryExpression item) => new TernAbsent(item);
      public static TernaryExpression NewTernNeg(TernaryExpression item) => new TernNeg(item);
      public static TernaryExpression NewTernConj(TernaryExpression item1, TernaryExpression item2) => new TernConj(item1, item2);
      public static TernaryExpression NewTernDisj(TernaryExpression item1, TernaryExpression item2) => new TernDisj(item1, item2);
      public static TernaryExpression NewTernImpl(TernaryExpression item1, TernaryExpression item2) => new TernImpl(item1, item2);
      public static TernaryExpression NewTernEqu(TernaryExpression item1, TernaryExpression item2) => new TernEqu(item1, item2);
      public static TernaryExpression NewTernGuard(TernaryExpression item1, TernaryExpression item2) => new TernGuard(item1, item2);
      public static TernaryExpression NewTernSeqITE(TernaryExpression item1, TernaryExpression item2, TernaryExpression item3) => new TernSeqITE(item1, item2, item3);
      public static TernaryExpression NewTernParITE(TernaryExpression item1, TernaryExpression item2, TernaryExpression item3) => new TernParITE(item1, item2, item3);

      /// <summary>
      /// These read only the tag, which each case constructor fixes through its base call.
      /// </summary>
      public bool IsTernConst => _tag == 0;
      public bool IsTernVar => _tag == 1;
      public bool IsTernAbsent => _tag == 2;
      public bool IsTernNeg => _tag == 3;
      public bool IsTernConj => _tag == 4;
      public bool IsTernDisj => _tag == 5;
      public bool IsTernImpl => _tag == 6;
      public bool IsTernEqu => _tag == 7;
      public bool IsTernGuard => _tag == 8;
      public bool IsTernSeqITE => _tag == 9;
      public bool IsTernParITE => _tag == 10;

      [Serializable]
      [DebuggerTypeProxy(typeof(TernConstProxy))]
      public class TernConst : TernaryExpression
      {
        internal readonly THREE item;
        internal TernConst(THREE item) : base(0) { this.item = item; }
        public THREE Item => item;
      }

      [Serializable]
      [DebuggerTypeProxy(typeof(TernVarProxy))]
      public class TernVar : TernaryExpression
      {
        internal readonly string item;
        internal TernVar(string item) : base(1) { this.item = item; }
        public string Item => item;
      }

      [Serializable]
      [DebuggerTypeProxy(typeof(TernAbsentProxy))]
      public class TernAbsent : TernaryExpression
      {
        internal readonly TernaryExpression item;
        /// <summary>
        /// InputLiterals wraps a variable in this case for a BOT input.
        /// </summary>
        internal TernAbsent(TernaryExpression item) : base(2) { this.item = item; }
        public TernaryExpression Item => item;
      }

      [Serializable]
      [DebuggerTypeProxy(typeof(TernNegProxy))]
      public class TernNeg : TernaryExpression
      {
        internal readonly TernaryExpression item;
        internal TernNeg(TernaryExpression item) : base(3) { this.item = item; }
        public TernaryExpression Item => item;
      }

      [Serializable]
      [DebuggerTypeProxy(typeof(TernConjProxy))]
      public class TernConj : TernaryExpression
      {
        internal readonly TernaryExpression item1, item2;
        internal TernConj(TernaryExpression item1, TernaryExpression item2) : base(4) { this.item1 = item1; this.item2 = item2; }
        public TernaryExpression Item1 => item1;
        public TernaryExpression Item2 => item2;
      }

      [Serializable]
      [DebuggerTypeProxy(typeof(TernDisjProxy))]
      public class TernDisj : TernaryExpression
      {
        internal readonly TernaryExpression item1, item2;
        internal TernDisj(TernaryExpression item1, TernaryExpression item2) : base(5) { this.item1 = item1; this.item2 = item2; }
        public TernaryExpression Item1 => item1;
        public TernaryExpression Item2 => item2;
      }

      [Serializable]
      [DebuggerTypeProxy(typeof(TernImplProxy))]
      public class TernImpl : TernaryExpression
      {
        internal readonly TernaryExpression item1, item2;
        internal TernImpl(TernaryExpression item1, TernaryExpression item2) : base(6) { this.item1 = item1; this.item2 = item2; }
        public TernaryExpression Item1 => item1;
        public TernaryExpression Item2 => item2;
      }

      /// <summary>The fields of an expression in declaration order; equality, order and hashing compare them after the tag.</summary>
      internal object[] Fields()
      {
        // Each case lists its fields in declaration order, so two expressions with equal tags
        // yield arrays of the same length, which the loops in CompareTo and Equals rely on; the
        // default branch covers TernParITE, the one case not matched above.
        switch (this)
        {
          case TernConst e: return new object[] { e.item };
          case TernVar e: return new object[] { e.item };
          case TernAbsent e: return new object[] { e.item };
          case TernNeg e: return new object[] { e.item };
          case TernConj e: return new object[] { e.item1, e.item2 };
          case TernDisj e: return new object[] { e.item1, e.item2 };
          case TernImpl e: return new object[] { e.item1, e.item2 };
          case TernEqu e: return new object[] { e.item1, e.item2 };
          case TernGuard e: return new object[] { e.item1, e.item2 };
          case TernSeqITE e: return new object[] { e.item1, e.item2, e.item3 };
          default:
            TernParITE p = (TernParITE)this;
            return new object[] { p.item1, p.item2, p.item3 };
        }
      }

      /// <summary>
      /// Lexicographic: tag first, then the fields left to right, each compared by the F# generic
      /// comparison with comp. Example: TernVar "x0" against TernNeg(TernVar "x0") gives -1 from
      /// tags 1 and 3; TernVar "x0" against TernVar "x1" falls through to the comparison of the two
      /// strings.
      /// </summary>
      public int CompareTo(object obj, IComparer comp)
      {
        TernaryExpression other = (TernaryExpression)obj;
        // A null other sorts this expression above it; a non-null object of another type has
        // already failed the cast.
        if (other == null) return 1;
        if (_tag != other._tag) return _tag < other._tag ? -1 : 1;
        object[] a = Fields();
        object[] b = other.Fields();
        for (int i = 0; i < a.Length; i++)
        {
          int c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, a[i], b[i]);
          if (c != 0) return c;
        }
        return 0;
      }

      public int CompareTo(TernaryExpression obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);

      public int CompareTo(object obj) => CompareTo((TernaryExpression)obj, LanguagePrimitives.GenericComparer);

      public int GetHashCode(IEqualityComparer comp)
      {
        // Starts from the tag and folds in each field hash in order, so field order matters:
        // TernConj(a, b) and TernConj(b, a) generally hash differently.
        int num = _tag;
        foreach (object f in Fields())
        {
          // Mixes the running value by adding its shifts left by six and right by two to the field
          // hash and a fixed constant.
          num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, f) + ((num << 6) + (num >> 2)));
        }
        return num;
      }

      public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

      public bool Equals(object obj, IEqualityComparer comp)
      {
        // A mismatched type or tag ends the test before Fields is built; a null obj fails the type
        // pattern.
        if (!(obj is TernaryExpression other) || other._tag != _tag) return false;
        object[] a = Fields();
        object[] b = other.Fields();
        for (int i = 0; i < a.Length; i++)
        {
          // Stops at the first field that differs under comp.
          if (!LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, a[i], b[i])) return false;
        }
        return true;
      }

      public bool Equals(TernaryExpression obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

      public override bool Equals(object obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>The information order: BOT lies below FALSE and TRUE, which are only below themselves.</summary>
    public static bool leq(THREE a, THREE b)
    {
      // BOT lies below everything, and a defined value only below an equal one: leq(BOT, TRUE) and
      // leq(FALSE, FALSE) hold, leq(TRUE, FALSE) and leq(TRUE, BOT) do not.
      return a.IsBOT || a.Equals(b);
    }

    /// <summary>The infimum in the information order: a value where both agree, BOT otherwise.</summary>
    public static THREE inf(THREE a, THREE b)
    {
      // inf(TRUE, TRUE) is TRUE, while inf(TRUE, FALSE) and inf(BOT, FALSE) are BOT, the greatest
      // value below both.
      return a.Equals(b) ? a : THREE.BOT;
    }

    /// <summary>Whether a set of literals holds more than one literal (only then the BOT literal is left out).</summary>
    internal static bool HasSeveralLiterals(FSharpSet<TernaryExpression> c)
    {
      // Counts distinct members, since an F# set drops duplicates under the structural equality
      // above.
      return SetModule.Count(c) > 1;
    }

    /// <summary>
    /// The literals of an input vector: its i-th value, read into the index cell, gives the literal
    /// of the variable x_i: x_i for TRUE, ¬x_i for FALSE, and absent(x_i) for BOT.
    /// </summary>
    internal static FSharpSet<TernaryExpression> InputLiterals(FSharpRef<int> idx, FSharpList<THREE> l)
    {
      List<TernaryExpression> literals = new List<TernaryExpression>();
      // Resets the shared cell so numbering restarts at x0 for every vector; after the call it
      // holds the vector length.
      idx.contents = 0;
      foreach (THREE v in l)
      {
        // Variable names follow list position, formatted with the invariant culture so the digits
        // do not depend on the locale.
        TernaryExpression x = TernaryExpression.NewTernVar("x" + idx.contents.ToString(System.Globalization.CultureInfo.InvariantCulture));
        // Example: [TRUE; BOT; FALSE] yields x0, absent(x1) and ¬x2.
        literals.Add(v.IsTRUE ? x : v.IsFALSE ? TernaryExpression.NewTernNeg(x) : TernaryExpression.NewTernAbsent(x));
        // checked turns a wrap past int.MaxValue into an OverflowException.
        idx.contents = checked(idx.contents + 1);
      }
      // Distinct names keep each literal distinct, so the set has one member per input value.
      return SetModule.OfSeq(literals);
    }

    internal sealed partial class ThreeToString
    {
      /// <summary>A ternary value as a table entry: ⊥, 0 or 1.</summary>
      public override string Invoke(THREE v)
      {
        // Unicode ⊥ for BOT and the digits 0 and 1 for FALSE and TRUE.
        return v.IsBOT ? "⊥" : v.IsFALSE ? "0" : "1";
      }
    }

    internal sealed partial class IndexedSetOne
    {
      /// <summary>
      /// Reads the vector through InputLiterals with this closure's own idx cell, which the call
      /// resets and leaves at the vector length.
      /// </summary>
      public override FSharpSet<TernaryExpression> Invoke(FSharpList<THREE> arg00) => InputLiterals(idx, arg00);
    }

    internal sealed partial class IndexedSetTwo
    {
      /// <summary>
      /// Same forwarding as IndexedSetOne, with its own idx cell.
      /// </summary>
      public override FSharpSet<TernaryExpression> Invoke(FSharpList<THREE> arg00) => InputLiterals(idx, arg00);
    }

    internal sealed partial class IndexedSetThree
    {
      /// <summary>
      /// Same forwarding as IndexedSetOne, with its own idx cell.
      /// </summary>
      public override FSharpSet<TernaryExpression> Invoke(FSharpList<THREE> arg00) => InputLiterals(idx, arg00);
    }

    internal sealed partial class StringThreeCurried
    {
      public override FSharpFunc<THREE, Unit> Invoke(string arg20)
      {
        // Applies Inner to the string and wraps the result in a ThreeActionForwarder, giving the
        // function that takes the THREE argument and returns unit.
        return new ThreeActionForwarder(Inner.Invoke(arg20));
      }
    }
  }
}
