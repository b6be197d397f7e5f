// The missing part of the untyped expression union UtyExprs.UtyExpr (89 cases; tags 0-4 the constants true, false,
// instant, inside, terminate; 5-88 as CompareExprs and GetHashCode number them): Tags, Tag, the constant cases, the
// factories, Is tests and case classes the other UtyExprs files lack, and structural equality and order.
using System;
using System.Collections;
using System.Diagnostics;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using static Cyvenia.Core.Names;
using static Cyvenia.Core.Specifications;
using static Cyvenia.Core.Types;

namespace Cyvenia.Quartz
{
  public static partial class UtyExprs
  {
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public partial class UtyExpr
    {
      /// <summary>
      /// Integer tags for all 89 cases, numbered 0 to 88 with no gaps. Each value must match three
      /// other places: the number the matching case class passes to base(...), the number in its
      /// CompilationMapping UnionCase attribute, and the case label in Equals. CompareTo also
      /// relies on tags below 5 being the data-free constants. If one number changes without the
      /// others, the Is tests, Tag, equality and ordering stop agreeing about which case an object
      /// is.
      /// </summary>
      public static class Tags
      {
        /// <summary>
        /// Tags 0 to 4 are the five constant cases. They carry no data and share one instance each,
        /// so they have no nested subclass, and Equals and CompareTo settle them by tag alone.
        /// </summary>
        public const int UtyTrue = 0;
        public const int UtyFalse = 1;
        public const int UtyInstant = 2;
        public const int UtyInside = 3;
        public const int UtyTerminate = 4;
        /// <summary>
        /// From tag 5 upward every case carries data and has its own nested subclass. UtyBtvConst,
        /// UtyNatConst and UtyIntConst all hold a list of bools. Because their tags differ, two of
        /// them built from the same list are still unequal.
        /// </summary>
        public const int UtyBtvConst = 5;
        public const int UtyNatConst = 6;
        public const int UtyIntConst = 7;
        public const int UtyRealConst = 8;
        public const int UtyVar = 9;
        /// <summary>
        /// Tags 10 to 30 are operators over sub-expressions. Unary ones hold a single UtyExpr, and
        /// binary ones hold a single Tuple&lt;UtyExpr, UtyExpr&gt;. UtyExp (28) is the only one
        /// here that stores its two operands as two separate fields.
        /// </summary>
        public const int UtyNeg = 10;
        public const int UtyConj = 11;
        public const int UtyDisj = 12;
        public const int UtyImpl = 13;
        public const int UtyEqv = 14;
        public const int UtyEqu = 15;
        public const int UtyLes = 16;
        public const int UtyLeq = 17;
        public const int UtyAdd = 18;
        public const int UtySub = 19;
        public const int UtyMul = 20;
        public const int UtyDiv = 21;
        public const int UtyMod = 22;
        public const int UtyAbs = 23;
        public const int UtySat = 24;
        public const int UtyDrv = 25;
        public const int UtySin = 26;
        public const int UtyCos = 27;
        public const int UtyExp = 28;
        public const int UtyLog2 = 29;
        public const int UtyBitOfBtv = 30;
        public const int UtyAppend = 31;
        public const int UtySegment = 32;
        public const int UtyReverse = 33;
        public const int UtyReplicate = 34;
        public const int UtyArrAcc = 35;
        public const int UtyTupAcc = 36;
        /// <summary>
        /// UtyArr and UtyTup hold an F# list of sub-expressions, and Equals compares those lists
        /// element by element in order.
        /// </summary>
        public const int UtyArr = 37;
        public const int UtyTup = 38;
        public const int UtyPresent = 39;
        public const int UtyCont = 40;
        public const int UtyITE = 41;
        public const int UtyApply = 42;
        public const int UtyBool2Btv = 43;
        public const int UtyNat2Btv = 44;
        public const int UtyInt2Btv = 45;
        public const int UtyArr2Btv = 46;
        public const int UtyTup2Btv = 47;
        public const int UtyBtv2Nat = 48;
        public const int UtyBtv2Int = 49;
        public const int UtyNat2Int = 50;
        public const int UtyNat2Real = 51;
        public const int UtyInt2Real = 52;
        /// <summary>
        /// UtyExists, UtyForall and UtyAny each hold a (QName, QType, UtyExpr) triple, and Equals
        /// compares the triple as one tuple.
        /// </summary>
        public const int UtyExists = 53;
        public const int UtyForall = 54;
        public const int UtyAny = 55;
        public const int UtySizeOf = 56;
        /// <summary>
        /// Tags 57 to 59 hold a four-part (QName, UtyExpr, UtyExpr, UtyExpr) tuple, as their Equals
        /// cases show.
        /// </summary>
        public const int UtyListConj = 57;
        public const int UtyListDisj = 58;
        public const int UtyListSum = 59;
        /// <summary>
        /// Tags 60 to 84 hold either one sub-expression or a pair. Single: 60-62, 69-71, 75 and
        /// 79-84. Pair: 63-68, 72-74 and 76-78.
        /// </summary>
        public const int UtyNext = 60;
        public const int UtyAlways = 61;
        public const int UtyEventual = 62;
        public const int UtyStrongUntil = 63;
        public const int UtyStrongBefore = 64;
        public const int UtyStrongWhen = 65;
        public const int UtyWeakUntil = 66;
        public const int UtyWeakBefore = 67;
        public const int UtyWeakWhen = 68;
        public const int UtyPastAlways = 69;
        public const int UtyPastEventual = 70;
        public const int UtyPastStrongNext = 71;
        public const int UtyPastStrongUntil = 72;
        public const int UtyPastStrongBefore = 73;
        public const int UtyPastStrongWhen = 74;
        public const int UtyPastWeakNext = 75;
        public const int UtyPastWeakUntil = 76;
        public const int UtyPastWeakBefore = 77;
        public const int UtyPastWeakWhen = 78;
        public const int UtyExistsPath = 79;
        public const int UtyForallPath = 80;
        public const int UtyEX = 81;
        public const int UtyAX = 82;
        public const int UtyEY = 83;
        public const int UtyAY = 84;
        /// <summary>
        /// UtyFixEqus (85) is the only case besides UtyExp with two separate fields. It holds a
        /// list of (FixSign, QName, UtyExpr) triples and a body expression.
        /// </summary>
        public const int UtyFixEqus = 85;
        public const int UtyConcat = 86;
        public const int UtyFiniteStar = 87;
        public const int UtyOmegaStar = 88;
      }

      /// <summary>
      /// The case number of this object, set once in the constructor and never changed afterwards.
      /// Tag, every Is test, Equals and CompareTo read this field instead of testing the runtime
      /// type. Each subclass constructor passes its own fixed number, so two objects with equal
      /// tags are instances of the same case class. That is why Equals can cast both sides to that
      /// class without checking.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly int _tag;

      /// <summary>
      /// Internal, so code outside the assembly gets cases only through the static constant
      /// properties and the New factories. It cannot create an object with an arbitrary tag.
      /// </summary>
      internal UtyExpr(int _tag)
      {
        this._tag = _tag;
      }

      /// <summary>
      /// Callers can switch on this value against the Tags constants. For example,
      /// NewUtyConj(Tuple.Create(a, b)).Tag is 11, which equals Tags.UtyConj.
      /// </summary>
      public int Tag => _tag;

      /// <summary>
      /// Each constant case gets one shared instance during the type's static initialization, and
      /// its property hands back that same object on every call. So UtyTrue is reference-equal to
      /// UtyTrue. Equality does not depend on this, though: Equals treats any two objects with the
      /// same tag below 5 as equal.
      /// </summary>
      internal static readonly UtyExpr _unique_UtyTrue = new UtyExpr(0);
      /// <summary>
      /// CompilationMapping marks the property as union case 0, so F# reflection and F# code
      /// consuming the compiled type see it as that case. The number must stay in step with the
      /// tag.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
      public static UtyExpr UtyTrue => _unique_UtyTrue;
      /// <summary>
      /// Is tests compare only the stored tag, so they cost one integer comparison and need no type
      /// test. IsUtyTrue is true exactly for objects built with tag 0.
      /// </summary>
      public bool IsUtyTrue => _tag == 0;
      internal static readonly UtyExpr _unique_UtyFalse = new UtyExpr(1);
      [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
      public static UtyExpr UtyFalse => _unique_UtyFalse;
      public bool IsUtyFalse => _tag == 1;
      /// <summary>
      /// UtyInstant and UtyInside follow the same singleton pattern as UtyTrue. Their tags, 2 and
      /// 3, decide their place in the ordering: UtyFalse.CompareTo(UtyInstant) is -1 because 1 &lt;
      /// 2.
      /// </summary>
      internal static readonly UtyExpr _unique_UtyInstant = new UtyExpr(2);
      [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
      public static UtyExpr UtyInstant => _unique_UtyInstant;
      public bool IsUtyInstant => _tag == 2;
      internal static readonly UtyExpr _unique_UtyInside = new UtyExpr(3);
      [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
      public static UtyExpr UtyInside => _unique_UtyInside;
      public bool IsUtyInside => _tag == 3;
      internal static readonly UtyExpr _unique_UtyTerminate = new UtyExpr(4);
      [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
      public static UtyExpr UtyTerminate => _unique_UtyTerminate;
      public bool IsUtyTerminate => _tag == 4;
      /// <summary>
      /// Data-carrying cases are built by New factories that allocate a fresh subclass instance on
      /// every call. Two calls with equal arguments therefore give distinct objects that still
      /// compare equal under Equals. The bool list is stored as given: this code checks neither its
      /// length nor its contents, and an empty list is accepted.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
      public static UtyExpr NewUtyBtvConst(FSharpList<bool> item) => new UtyBtvConst(item);
      public bool IsUtyBtvConst => _tag == 5;
      [CompilationMapping(SourceConstructFlags.UnionCase, 6)]
      public static UtyExpr NewUtyNatConst(FSharpList<bool> item) => new UtyNatConst(item);
      public bool IsUtyNatConst => _tag == 6;
      [CompilationMapping(SourceConstructFlags.UnionCase, 7)]
      public static UtyExpr NewUtyIntConst(FSharpList<bool> item) => new UtyIntConst(item);
      public bool IsUtyIntConst => _tag == 7;
      /// <summary>
      /// The double is stored unchanged, including NaN and infinities. Whether two NaN constants
      /// are equal depends on the comparer that reaches Equals; the Equals(UtyExpr) remark explains
      /// this.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 8)]
      public static UtyExpr NewUtyRealConst(double item) => new UtyRealConst(item);
      public bool IsUtyRealConst => _tag == 8;
      /// <summary>
      /// Only the QName is stored. Two variables are equal exactly when their QNames are equal
      /// under the comparer given to Equals.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 9)]
      public static UtyExpr NewUtyVar(QName item) => new UtyVar(item);
      public bool IsUtyVar => _tag == 9;
      /// <summary>
      /// Unary cases keep a reference to their operand. Because the field is readonly, a node's
      /// child never changes after construction, which lets several trees share a sub-expression.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 10)]
      public static UtyExpr NewUtyNeg(UtyExpr item) => new UtyNeg(item);
      public bool IsUtyNeg => _tag == 10;
      /// <summary>
      /// Binary cases take both operands packed in one Tuple&lt;UtyExpr, UtyExpr&gt;, such as
      /// NewUtyConj(Tuple.Create(a, b)), and keep that tuple object as their single field. The
      /// components are not checked for null here.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 11)]
      public static UtyExpr NewUtyConj(Tuple<UtyExpr, UtyExpr> item) => new UtyConj(item);
      public bool IsUtyConj => _tag == 11;
      [CompilationMapping(SourceConstructFlags.UnionCase, 12)]
      public static UtyExpr NewUtyDisj(Tuple<UtyExpr, UtyExpr> item) => new UtyDisj(item);
      public bool IsUtyDisj => _tag == 12;
      [CompilationMapping(SourceConstructFlags.UnionCase, 13)]
      public static UtyExpr NewUtyImpl(Tuple<UtyExpr, UtyExpr> item) => new UtyImpl(item);
      public bool IsUtyImpl => _tag == 13;
      [CompilationMapping(SourceConstructFlags.UnionCase, 14)]
      public static UtyExpr NewUtyEqv(Tuple<UtyExpr, UtyExpr> item) => new UtyEqv(item);
      public bool IsUtyEqv => _tag == 14;
      [CompilationMapping(SourceConstructFlags.UnionCase, 15)]
      public static UtyExpr NewUtyEqu(Tuple<UtyExpr, UtyExpr> item) => new UtyEqu(item);
      public bool IsUtyEqu => _tag == 15;
      [CompilationMapping(SourceConstructFlags.UnionCase, 16)]
      public static UtyExpr NewUtyLes(Tuple<UtyExpr, UtyExpr> item) => new UtyLes(item);
      public bool IsUtyLes => _tag == 16;
      [CompilationMapping(SourceConstructFlags.UnionCase, 17)]
      public static UtyExpr NewUtyLeq(Tuple<UtyExpr, UtyExpr> item) => new UtyLeq(item);
      public bool IsUtyLeq => _tag == 17;
      [CompilationMapping(SourceConstructFlags.UnionCase, 18)]
      public static UtyExpr NewUtyAdd(Tuple<UtyExpr, UtyExpr> item) => new UtyAdd(item);
      public bool IsUtyAdd => _tag == 18;
      [CompilationMapping(SourceConstructFlags.UnionCase, 19)]
      public static UtyExpr NewUtySub(Tuple<UtyExpr, UtyExpr> item) => new UtySub(item);
      public bool IsUtySub => _tag == 19;
      [CompilationMapping(SourceConstructFlags.UnionCase, 20)]
      public static UtyExpr NewUtyMul(Tuple<UtyExpr, UtyExpr> item) => new UtyMul(item);
      public bool IsUtyMul => _tag == 20;
      [CompilationMapping(SourceConstructFlags.UnionCase, 21)]
      public static UtyExpr NewUtyDiv(Tuple<UtyExpr, UtyExpr> item) => new UtyDiv(item);
      public bool IsUtyDiv => _tag == 21;
      [CompilationMapping(SourceConstructFlags.UnionCase, 22)]
      public static UtyExpr NewUtyMod(Tuple<UtyExpr, UtyExpr> item) => new UtyMod(item);
      public bool IsUtyMod => _tag == 22;
      /// <summary>
      /// UtyAbs takes a single operand, unlike the tuple-taking arithmetic cases just before it.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 23)]
      public static UtyExpr NewUtyAbs(UtyExpr item) => new UtyAbs(item);
      public bool IsUtyAbs => _tag == 23;
      [CompilationMapping(SourceConstructFlags.UnionCase, 24)]
      public static UtyExpr NewUtySat(Tuple<UtyExpr, UtyExpr> item) => new UtySat(item);
      public bool IsUtySat => _tag == 24;
      [CompilationMapping(SourceConstructFlags.UnionCase, 25)]
      public static UtyExpr NewUtyDrv(UtyExpr item) => new UtyDrv(item);
      public bool IsUtyDrv => _tag == 25;
      [CompilationMapping(SourceConstructFlags.UnionCase, 26)]
      public static UtyExpr NewUtySin(UtyExpr item) => new UtySin(item);
      public bool IsUtySin => _tag == 26;
      [CompilationMapping(SourceConstructFlags.UnionCase, 27)]
      public static UtyExpr NewUtyCos(UtyExpr item) => new UtyCos(item);
      public bool IsUtyCos => _tag == 27;
      /// <summary>
      /// Unlike its binary neighbours, NewUtyExp takes two separate arguments and stores them in
      /// two fields, Item1 and Item2. Equals compares these one after the other.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 28)]
      public static UtyExpr NewUtyExp(UtyExpr item1, UtyExpr item2) => new UtyExp(item1, item2);
      public bool IsUtyExp => _tag == 28;
      [CompilationMapping(SourceConstructFlags.UnionCase, 29)]
      public static UtyExpr NewUtyLog2(UtyExpr item) => new UtyLog2(item);
      public bool IsUtyLog2 => _tag == 29;
      [CompilationMapping(SourceConstructFlags.UnionCase, 30)]
      public static UtyExpr NewUtyBitOfBtv(Tuple<UtyExpr, UtyExpr> item) => new UtyBitOfBtv(item);
      public bool IsUtyBitOfBtv => _tag == 30;
      /// <summary>
      /// Builds a UtyAppend with tag 31. Its two operands are packed in one tuple, like the other
      /// binary cases.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 31)]
      public static UtyExpr NewUtyAppend(Tuple<UtyExpr, UtyExpr> item) => new UtyAppend(item);
      /// <summary>
      /// Tests for tag 62, Tags.UtyEventual.
      /// </summary>
      public bool IsUtyEventual => _tag == 62;
      /// <summary>
      /// Strong and weak Until, Before and When all take their two operands as one tuple. Each case
      /// has its own tag, so for example a StrongUntil and a WeakUntil over the same pair are never
      /// equal.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 63)]
      public static UtyExpr NewUtyStrongUntil(Tuple<UtyExpr, UtyExpr> item) => new UtyStrongUntil(item);
      public bool IsUtyStrongUntil => _tag == 63;
      [CompilationMapping(SourceConstructFlags.UnionCase, 64)]
      public static UtyExpr NewUtyStrongBefore(Tuple<UtyExpr, UtyExpr> item) => new UtyStrongBefore(item);
      public bool IsUtyStrongBefore => _tag == 64;
      [CompilationMapping(SourceConstructFlags.UnionCase, 65)]
      public static UtyExpr NewUtyStrongWhen(Tuple<UtyExpr, UtyExpr> item) => new UtyStrongWhen(item);
      public bool IsUtyStrongWhen => _tag == 65;
      [CompilationMapping(SourceConstructFlags.UnionCase, 66)]
      public static UtyExpr NewUtyWeakUntil(Tuple<UtyExpr, UtyExpr> item) => new UtyWeakUntil(item);
      public bool IsUtyWeakUntil => _tag == 66;
      [CompilationMapping(SourceConstructFlags.UnionCase, 67)]
      public static UtyExpr NewUtyWeakBefore(Tuple<UtyExpr, UtyExpr> item) => new UtyWeakBefore(item);
      public bool IsUtyWeakBefore => _tag == 67;
      [CompilationMapping(SourceConstructFlags.UnionCase, 68)]
      public static UtyExpr NewUtyWeakWhen(Tuple<UtyExpr, UtyExpr> item) => new UtyWeakWhen(item);
      public bool IsUtyWeakWhen => _tag == 68;
      /// <summary>
      /// UtyPastAlways, UtyPastEventual and the two Past Next cases take a single operand. The Past
      /// Until, Before and When cases take a tuple pair.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 69)]
      public static UtyExpr NewUtyPastAlways(UtyExpr item) => new UtyPastAlways(item);
      public bool IsUtyPastAlways => _tag == 69;
      [CompilationMapping(SourceConstructFlags.UnionCase, 70)]
      public static UtyExpr NewUtyPastEventual(UtyExpr item) => new UtyPastEventual(item);
      public bool IsUtyPastEventual => _tag == 70;
      [CompilationMapping(SourceConstructFlags.UnionCase, 71)]
      public static UtyExpr NewUtyPastStrongNext(UtyExpr item) => new UtyPastStrongNext(item);
      public bool IsUtyPastStrongNext => _tag == 71;
      [CompilationMapping(SourceConstructFlags.UnionCase, 72)]
      public static UtyExpr NewUtyPastStrongUntil(Tuple<UtyExpr, UtyExpr> item) => new UtyPastStrongUntil(item);
      public bool IsUtyPastStrongUntil => _tag == 72;
      [CompilationMapping(SourceConstructFlags.UnionCase, 73)]
      public static UtyExpr NewUtyPastStrongBefore(Tuple<UtyExpr, UtyExpr> item) => new UtyPastStrongBefore(item);
      public bool IsUtyPastStrongBefore => _tag == 73;
      [CompilationMapping(SourceConstructFlags.UnionCase, 74)]
      public static UtyExpr NewUtyPastStrongWhen(Tuple<UtyExpr, UtyExpr> item) => new UtyPastStrongWhen(item);
      public bool IsUtyPastStrongWhen => _tag == 74;
      [CompilationMapping(SourceConstructFlags.UnionCase, 75)]
      public static UtyExpr NewUtyPastWeakNext(UtyExpr item) => new UtyPastWeakNext(item);
      public bool IsUtyPastWeakNext => _tag == 75;
      [CompilationMapping(SourceConstructFlags.UnionCase, 76)]
      public static UtyExpr NewUtyPastWeakUntil(Tuple<UtyExpr, UtyExpr> item) => new UtyPastWeakUntil(item);
      public bool IsUtyPastWeakUntil => _tag == 76;
      [CompilationMapping(SourceConstructFlags.UnionCase, 77)]
      public static UtyExpr NewUtyPastWeakBefore(Tuple<UtyExpr, UtyExpr> item) => new UtyPastWeakBefore(item);
      public bool IsUtyPastWeakBefore => _tag == 77;
      [CompilationMapping(SourceConstructFlags.UnionCase, 78)]
      public static UtyExpr NewUtyPastWeakWhen(Tuple<UtyExpr, UtyExpr> item) => new UtyPastWeakWhen(item);
      public bool IsUtyPastWeakWhen => _tag == 78;
      /// <summary>
      /// Tags 79 to 84 each wrap exactly one sub-expression.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 79)]
      public static UtyExpr NewUtyExistsPath(UtyExpr item) => new UtyExistsPath(item);
      public bool IsUtyExistsPath => _tag == 79;
      [CompilationMapping(SourceConstructFlags.UnionCase, 80)]
      public static UtyExpr NewUtyForallPath(UtyExpr item) => new UtyForallPath(item);
      public bool IsUtyForallPath => _tag == 80;
      [CompilationMapping(SourceConstructFlags.UnionCase, 81)]
      public static UtyExpr NewUtyEX(UtyExpr item) => new UtyEX(item);
      public bool IsUtyEX => _tag == 81;
      [CompilationMapping(SourceConstructFlags.UnionCase, 82)]
      public static UtyExpr NewUtyAX(UtyExpr item) => new UtyAX(item);
      public bool IsUtyAX => _tag == 82;
      [CompilationMapping(SourceConstructFlags.UnionCase, 83)]
      public static UtyExpr NewUtyEY(UtyExpr item) => new UtyEY(item);
      public bool IsUtyEY => _tag == 83;
      [CompilationMapping(SourceConstructFlags.UnionCase, 84)]
      public static UtyExpr NewUtyAY(UtyExpr item) => new UtyAY(item);
      public bool IsUtyAY => _tag == 84;
      /// <summary>
      /// Takes the list of (FixSign, QName, UtyExpr) triples and the body as two arguments, stored
      /// in two fields. As far as this code goes, the list may be empty.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 85)]
      public static UtyExpr NewUtyFixEqus(FSharpList<Tuple<FixSign, QName, UtyExpr>> item1, UtyExpr item2) => new UtyFixEqus(item1, item2);
      public bool IsUtyFixEqus => _tag == 85;
      [CompilationMapping(SourceConstructFlags.UnionCase, 86)]
      public static UtyExpr NewUtyConcat(Tuple<UtyExpr, UtyExpr> item) => new UtyConcat(item);
      public bool IsUtyConcat => _tag == 86;
      /// <summary>
      /// UtyFiniteStar and UtyOmegaStar each wrap one sub-expression and differ only in tag.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 87)]
      public static UtyExpr NewUtyFiniteStar(UtyExpr item) => new UtyFiniteStar(item);
      public bool IsUtyFiniteStar => _tag == 87;
      [CompilationMapping(SourceConstructFlags.UnionCase, 88)]
      public static UtyExpr NewUtyOmegaStar(UtyExpr item) => new UtyOmegaStar(item);
      public bool IsUtyOmegaStar => _tag == 88;

      /// <summary>
      /// Case class for tag 5, and the pattern every case class repeats. It has an internal
      /// readonly backing field hidden from the debugger, an internal constructor that passes the
      /// case number to the base, and a public read-only Item property marked with its case and
      /// field index. Serializable is repeated on each subclass because the attribute is not
      /// inherited from UtyExpr.
      /// </summary>
      [Serializable]
      public class UtyBtvConst : UtyExpr
      {
        /// <summary>
        /// DebuggerBrowsable(Never) hides the raw field, so a debugger shows the value only once,
        /// through Item.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpList<bool> item;
        /// <summary>
        /// base(5) sets the tag that IsUtyBtvConst and Equals case 5 rely on. Outside the assembly
        /// this case is built with NewUtyBtvConst.
        /// </summary>
        internal UtyBtvConst(FSharpList<bool> item) : base(5)
        {
          this.item = item;
        }
        /// <summary>
        /// Field(5, 0) marks Item as field 0 of union case 5 for F# reflection. Cases with two
        /// fields number them 0 and 1, as UtyExp does.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
        public FSharpList<bool> Item => item;
      }

      /// <summary>
      /// Same shape as UtyBtvConst but tagged 6, so the two are distinguished by tag even when
      /// their lists match.
      /// </summary>
      [Serializable]
      public class UtyNatConst : UtyExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpList<bool> item;
        internal UtyNatConst(FSharpList<bool> item) : base(6)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 6, 0)]
        public FSharpList<bool> Item => item;
      }

      /// <summary>
      /// Tag 7. It holds a bool list like tags 5 and 6.
      /// </summary>
      [Serializable]
      public class UtyIntConst : UtyExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpList<bool> item;
        internal UtyIntConst(FSharpList<bool> item) : base(7)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 7, 0)]
        public FSharpList<bool> Item => item;
      }

      /// <summary>
      /// Tag 8. It holds a plain double, compared through the comparer passed to Equals.
      /// </summary>
      [Serializable]
      public class UtyRealConst : UtyExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly double item;
        internal UtyRealConst(double item) : base(8)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 8, 0)]
        public double Item => item;
      }

      /// <summary>
      /// Tag 9. It holds a QName rather than a sub-expression, so it is a leaf of the tree.
      /// </summary>
      [Serializable]
      public class UtyVar : UtyExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly QName item;
        internal UtyVar(QName item) : base(9)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 9, 0)]
        public QName Item => item;
      }

      /// <summary>
      /// Tag 10. It holds one sub-expression; Equals recurses into it.
      /// </summary>
      [Serializable]
      public class UtyNeg : UtyExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly UtyExpr item;
        internal UtyNeg(UtyExpr item) : base(10)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 10, 0)]
        public UtyExpr Item => item;
      }

      /// <summary>
      /// Tag 11. The two operands live in one tuple, and Equals compares them in order. Conj(a, b)
      /// and Conj(b, a) are equal only if a equals b: no reordering is applied.
      /// </summary>
      [Serializable]
      public class UtyConj : UtyExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<UtyExpr, UtyExpr> item;
        internal UtyConj(Tuple<UtyExpr, UtyExpr> item) : base(11)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 11, 0)]
        public Tuple<UtyExpr, UtyExpr> Item => item;
      }

      /// <summary>
      /// Tag 12. It has the same tuple shape as UtyConj.
      /// </summary>
      [Serializable]
      public class UtyDisj : UtyExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<UtyExpr, UtyExpr> item;
        internal UtyDisj(Tuple<UtyExpr, UtyExpr> item) : base(12)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 12, 0)]
        public Tuple<UtyExpr, UtyExpr> Item => item;
      }

      /// <summary>
      /// Tag 13. Operand order is significant in equality.
      /// </summary>
      [Serializable]
      public class UtyImpl : UtyExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<UtyExpr, UtyExpr> item;
        internal UtyImpl(Tuple<UtyExpr, UtyExpr> item) : base(13)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 13, 0)]
        public Tuple<UtyExpr, UtyExpr> Item => item;
      }

      [Serializable]
      public class UtyEqv : UtyExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<UtyExpr, UtyExpr> item;
        internal UtyEqv(Tuple<UtyExpr, UtyExpr> item) : base(14)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 14, 0)]
        public Tuple<UtyExpr, UtyExpr> Item => item;
      }

      [Serializable]
      public class UtyEqu : UtyExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<UtyExpr, UtyExpr> item;
        internal UtyEqu(Tuple<UtyExpr, UtyExpr> item) : base(15)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 15, 0)]
        public Tuple<UtyExpr, UtyExpr> Item => item;
      }

      [Serializable]
      public class UtyLes : UtyExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<UtyExpr, UtyExpr> item;
        internal UtyLes(Tuple<UtyExpr, UtyExpr> item) : base(16)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 16, 0)]
        public Tuple<UtyExpr, UtyExpr> Item => item;
      }

      /// <summary>
      /// Tag 17. It is tuple-shaped like the other comparison cases (15 and 16).
      /// </summary>
      [Serializable]
      public class UtyLeq : UtyExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<UtyExpr, UtyExpr> item;
        internal UtyLeq(Tuple<UtyExpr, UtyExpr> item) : base(17)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 17, 0)]
        public Tuple<UtyExpr, UtyExpr> Item => item;
      }

      /// <summary>
      /// Tag 18. The arithmetic cases 18 to 22 all hold a Tuple&lt;UtyExpr, UtyExpr&gt;.
      /// </summary>
      [Serializable]
      public class UtyAdd : UtyExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<UtyExpr, UtyExpr> item;
        internal UtyAdd(Tuple<UtyExpr, UtyExpr> item) : base(18)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 18, 0)]
        public Tuple<UtyExpr, UtyExpr> Item => item;
      }

      [Serializable]
      public class UtySub : UtyExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<UtyExpr, UtyExpr> item;
        internal UtySub(Tuple<UtyExpr, UtyExpr> item) : base(19)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 19, 0)]
        public Tuple<UtyExpr, UtyExpr> Item => item;
      }

      [Serializable]
      public class UtyMul : UtyExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<UtyExpr, UtyExpr> item;
        internal UtyMul(Tuple<UtyExpr, UtyExpr> item) : base(20)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 20, 0)]
        public Tuple<UtyExpr, UtyExpr> Item => item;
      }

      [Serializable]
      public class UtyDiv : UtyExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<UtyExpr, UtyExpr> item;
        internal UtyDiv(Tuple<UtyExpr, UtyExpr> item) : base(21)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 21, 0)]
        public Tuple<UtyExpr, UtyExpr> Item => item;
      }

      [Serializable]
      public class UtyMod : UtyExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<UtyExpr, UtyExpr> item;
        internal UtyMod(Tuple<UtyExpr, UtyExpr> item) : base(22)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 22, 0)]
        public Tuple<UtyExpr, UtyExpr> Item => item;
      }

      /// <summary>
      /// Tag 23. It holds a single operand.
      /// </summary>
      [Serializable]
      public class UtyAbs : UtyExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly UtyExpr item;
        internal UtyAbs(UtyExpr item) : base(23)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 23, 0)]
        public UtyExpr Item => item;
      }

      /// <summary>
      /// Tag 24. It holds a tuple pair.
      /// </summary>
      [Serializable]
      public class UtySat : UtyExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<UtyExpr, UtyExpr> item;
        internal UtySat(Tuple<UtyExpr, UtyExpr> item) : base(24)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 24, 0)]
        public Tuple<UtyExpr, UtyExpr> Item => item;
      }

      [Serializable]
      public class UtyDrv : UtyExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly UtyExpr item;
        internal UtyDrv(UtyExpr item) : base(25)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 25, 0)]
        public UtyExpr Item => item;
      }

      [Serializable]
      public class UtySin : UtyExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly UtyExpr item;
        internal UtySin(UtyExpr item) : base(26)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 26, 0)]
        public UtyExpr Item => item;
      }

      [Serializable]
      public class UtyCos : UtyExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly UtyExpr item;
        internal UtyCos(UtyExpr item) : base(27)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 27, 0)]
        public UtyExpr Item => item;
      }

      /// <summary>
      /// Tag 28. It is the only operator case whose operands are two fields instead of one tuple.
      /// </summary>
      [Serializable]
      public class UtyExp : UtyExpr
      {
        /// <summary>
        /// First operand, exposed as Item1 (field index 0).
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly UtyExpr item1;
        /// <summary>
        /// Second operand, exposed as Item2 (field index 1).
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly UtyExpr item2;
        /// <summary>
        /// Both fields are assigned here and never again.
        /// </summary>
        internal UtyExp(UtyExpr item1, UtyExpr item2) : base(28)
        {
          this.item1 = item1;
          this.item2 = item2;
        }
        /// <summary>
        /// Field(28, 0) and Field(28, 1) give F# reflection the field order, Item1 then Item2.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 28, 0)]
        public UtyExpr Item1 => item1;
        [CompilationMapping(SourceConstructFlags.Field, 28, 1)]
        public UtyExpr Item2 => item2;
      }

      [Serializable]
      public class UtyLog2 : UtyExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly UtyExpr item;
        internal UtyLog2(UtyExpr item) : base(29)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 29, 0)]
        public UtyExpr Item => item;
      }

      /// <summary>
      /// Tag 30. It holds a tuple pair of sub-expressions.
      /// </summary>
      [Serializable]
      public class UtyBitOfBtv : UtyExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<UtyExpr, UtyExpr> item;
        internal UtyBitOfBtv(Tuple<UtyExpr, UtyExpr> item) : base(30)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 30, 0)]
        public Tuple<UtyExpr, UtyExpr> Item => item;
      }

      [Serializable]
      public class UtyAppend : UtyExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<UtyExpr, UtyExpr> item;
        internal UtyAppend(Tuple<UtyExpr, UtyExpr> item) : base(31)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 31, 0)]
        public Tuple<UtyExpr, UtyExpr> Item => item;
      }

      /// <summary>
      /// Tag 32. It holds a triple of sub-expressions, compared as one tuple in order.
      /// </summary>
      [Serializable]
      public class UtySegment : UtyExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<UtyExpr, UtyExpr, UtyExpr> item;
        internal UtySegment(Tuple<UtyExpr, UtyExpr, UtyExpr> item) : base(32)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 32, 0)]
        public Tuple<UtyExpr, UtyExpr, UtyExpr> Item => item;
      }

      [Serializable]
      public class UtyReverse : UtyExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly UtyExpr item;
        internal UtyReverse(UtyExpr item) : base(33)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 33, 0)]
        public UtyExpr Item => item;
      }

      /// <summary>
      /// Tag 34. It holds a tuple pair.
      /// </summary>
      [Serializable]
      public class UtyReplicate : UtyExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<UtyExpr, UtyExpr> item;
        internal UtyReplicate(Tuple<UtyExpr, UtyExpr> item) : base(34)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 34, 0)]
        public Tuple<UtyExpr, UtyExpr> Item => item;
      }

      /// <summary>
      /// Tag 35. It holds a pair, and operand order matters in equality, as with other tuple cases.
      /// </summary>
      [Serializable]
      public class UtyArrAcc : UtyExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<UtyExpr, UtyExpr> item;
        internal UtyArrAcc(Tuple<UtyExpr, UtyExpr> item) : base(35)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 35, 0)]
        public Tuple<UtyExpr, UtyExpr> Item => item;
      }

      [Serializable]
      public class UtyTupAcc : UtyExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<UtyExpr, UtyExpr> item;
        internal UtyTupAcc(Tuple<UtyExpr, UtyExpr> item) : base(36)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 36, 0)]
        public Tuple<UtyExpr, UtyExpr> Item => item;
      }

      /// <summary>
      /// Tag 37. It holds an F# list of elements. Lists of different lengths are unequal, and so
      /// are lists with the same elements in another order.
      /// </summary>
      [Serializable]
      public class UtyArr : UtyExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpList<UtyExpr> item;
        internal UtyArr(FSharpList<UtyExpr> item) : base(37)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 37, 0)]
        public FSharpList<UtyExpr> Item => item;
      }

      /// <summary>
      /// Tag 38. It has the same list shape as UtyArr but a different tag, so an array and a tuple
      /// with the same elements are unequal.
      /// </summary>
      [Serializable]
      public class UtyTup : UtyExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpList<UtyExpr> item;
        internal UtyTup(FSharpList<UtyExpr> item) : base(38)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 38, 0)]
        public FSharpList<UtyExpr> Item => item;
      }

      [Serializable]
      public class UtyPresent : UtyExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly UtyExpr item;
        internal UtyPresent(UtyExpr item) : base(39)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 39, 0)]
        public UtyExpr Item => item;
      }

      [Serializable]
      public class UtyCont : UtyExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly UtyExpr item;
        internal UtyCont(UtyExpr item) : base(40)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 40, 0)]
        public UtyExpr Item => item;
      }

      /// <summary>
      /// Tag 41. It holds a triple of sub-expressions, compared component by component.
      /// </summary>
      [Serializable]
      public class UtyITE : UtyExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<UtyExpr, UtyExpr, UtyExpr> item;
        internal UtyITE(Tuple<UtyExpr, UtyExpr, UtyExpr> item) : base(41)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 41, 0)]
        public Tuple<UtyExpr, UtyExpr, UtyExpr> Item => item;
      }

      /// <summary>
      /// Tag 42. It holds a QName paired with a list of argument expressions. Equality needs the
      /// same name and equal arguments in the same order.
      /// </summary>
      [Serializable]
      public class UtyApply : UtyExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<QName, FSharpList<UtyExpr>> item;
        internal UtyApply(Tuple<QName, FSharpList<UtyExpr>> item) : base(42)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 42, 0)]
        public Tuple<QName, FSharpList<UtyExpr>> Item => item;
      }

      [Serializable]
      public class UtyBool2Btv : UtyExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly UtyExpr item;
        internal UtyBool2Btv(UtyExpr item) : base(43)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 43, 0)]
        public UtyExpr Item => item;
      }

      /// <summary>
      /// Tag 44. It holds a pair. UtyInt2Btv (45) has the same shape.
      /// </summary>
      [Serializable]
      public class UtyNat2Btv : UtyExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<UtyExpr, UtyExpr> item;
        internal UtyNat2Btv(Tuple<UtyExpr, UtyExpr> item) : base(44)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 44, 0)]
        public Tuple<UtyExpr, UtyExpr> Item => item;
      }

      [Serializable]
      public class UtyInt2Btv : UtyExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<UtyExpr, UtyExpr> item;
        internal UtyInt2Btv(Tuple<UtyExpr, UtyExpr> item) : base(45)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 45, 0)]
        public Tuple<UtyExpr, UtyExpr> Item => item;
      }

      /// <summary>
      /// Tag 46. Its payload is a QName, not a sub-expression, unlike the other conversion cases.
      /// </summary>
      [Serializable]
      public class UtyArr2Btv : UtyExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly QName item;
        internal UtyArr2Btv(QName item) : base(46)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 46, 0)]
        public QName Item => item;
      }

      /// <summary>
      /// Tag 47. It holds one sub-expression, as do the conversion cases 48 to 52.
      /// </summary>
      [Serializable]
      public class UtyTup2Btv : UtyExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly UtyExpr item;
        internal UtyTup2Btv(UtyExpr item) : base(47)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 47, 0)]
        public UtyExpr Item => item;
      }

      [Serializable]
      public class UtyBtv2Nat : UtyExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly UtyExpr item;
        internal UtyBtv2Nat(UtyExpr item) : base(48)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 48, 0)]
        public UtyExpr Item => item;
      }

      [Serializable]
      public class UtyBtv2Int : UtyExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly UtyExpr item;
        internal UtyBtv2Int(UtyExpr item) : base(49)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 49, 0)]
        public UtyExpr Item => item;
      }

      [Serializable]
      public class UtyNat2Int : UtyExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly UtyExpr item;
        internal UtyNat2Int(UtyExpr item) : base(50)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 50, 0)]
        public UtyExpr Item => item;
      }

      [Serializable]
      public class UtyNat2Real : UtyExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly UtyExpr item;
        internal UtyNat2Real(UtyExpr item) : base(51)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 51, 0)]
        public UtyExpr Item => item;
      }

      [Serializable]
      public class UtyInt2Real : UtyExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly UtyExpr item;
        internal UtyInt2Real(UtyExpr item) : base(52)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 52, 0)]
        public UtyExpr Item => item;
      }

      /// <summary>
      /// Tag 53. It holds a QName, a QType and a body. Equality compares all three literally, so
      /// two bodies that differ only in the bound QName are unequal.
      /// </summary>
      [Serializable]
      public class UtyExists : UtyExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<QName, QType, UtyExpr> item;
        internal UtyExists(Tuple<QName, QType, UtyExpr> item) : base(53)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 53, 0)]
        public Tuple<QName, QType, UtyExpr> Item => item;
      }

      /// <summary>
      /// Tag 54. It has the same triple shape as UtyExists.
      /// </summary>
      [Serializable]
      public class UtyForall : UtyExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<QName, QType, UtyExpr> item;
        internal UtyForall(Tuple<QName, QType, UtyExpr> item) : base(54)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 54, 0)]
        public Tuple<QName, QType, UtyExpr> Item => item;
      }

      /// <summary>
      /// Tag 55. It has the same triple shape as UtyExists and UtyForall.
      /// </summary>
      [Serializable]
      public class UtyAny : UtyExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<QName, QType, UtyExpr> item;
        internal UtyAny(Tuple<QName, QType, UtyExpr> item) : base(55)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 55, 0)]
        public Tuple<QName, QType, UtyExpr> Item => item;
      }

      /// <summary>
      /// Tag 56. It holds one sub-expression.
      /// </summary>
      [Serializable]
      public class UtySizeOf : UtyExpr
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly UtyExpr item;
        internal UtySizeOf(UtyExpr item) : base(56)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 56, 0)]
        public UtyExpr Item => item;
      }

      public partial class UtyListConj
      {
        /// <summary>
        /// A four-part tuple that Equals case 57 compares as one value, component by component in
        /// order.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Tuple<QName, UtyExpr, UtyExpr, UtyExpr> item;
      }

      internal partial class PastStrongWhenCase
      {
        /// <summary>
        /// Holds the UtyPastStrongWhen this wrapper was built with. The field is not readonly, so
        /// code in the assembly can reassign it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal UtyPastStrongWhen _obj;

        /// <summary>
        /// Stores the given reference as is; no copy of the case object is made.
        /// </summary>
        public PastStrongWhenCase(UtyPastStrongWhen obj)
        {
          _obj = obj;
        }
      }

      /// <summary>
      /// Order: the tag first, then, within one case, CompareExprs.
      /// </summary>
      public int CompareTo(UtyExpr obj)
      {
        // Null sorts before every expression, so x.CompareTo(null) is 1.
        if (obj == null) return 1;
        // The tag decides first, whatever the contents. For example, a UtyNeg compared with any
        // UtyConj gives -1 because 10 < 11.
        if (_tag != obj._tag) return _tag < obj._tag ? -1 : 1;
        // Tags below 5 carry no data, so an equal tag means equal. CompareExprs is never reached
        // for constants.
        if (_tag < 5) return 0;
        // Only two data cases with the same tag get here. They are handed to CompareExprs with a
        // null third argument.
        return CompareExprs(this, obj, null);
      }

      /// <summary>
      /// The cast throws InvalidCastException for an object that is not a UtyExpr. Null casts to
      /// null and yields 1.
      /// </summary>
      public int CompareTo(object obj) => CompareTo((UtyExpr)obj);

      /// <summary>
      /// The comparer argument is not passed on, so the result is the same as CompareTo(UtyExpr).
      /// </summary>
      public int CompareTo(object obj, IComparer comp) => CompareTo((UtyExpr)obj);

      /// <summary>
      /// Structural equality. The comparer is handed to the comparison of every stored field,
      /// including nested UtyExpr values, which F#'s generic equality compares with that same
      /// comparer. So a whole tree is compared under one comparer.
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp)
      {
        // The as-cast gives null for any object that is not a UtyExpr. Together with the tag test
        // below, such an object and any other case compare unequal.
        UtyExpr that = obj as UtyExpr;
        if (that == null || _tag != that._tag) return false;
        switch (_tag)
        {
          // Bool lists compare element by element. [true; false] equals [true; false], but [true]
          // and [true; false] differ in length and are unequal.
          case 5:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpList<bool>>(comp, ((UtyBtvConst)this).item, ((UtyBtvConst)that).item);
          case 6:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpList<bool>>(comp, ((UtyNatConst)this).item, ((UtyNatConst)that).item);
          case 7:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpList<bool>>(comp, ((UtyIntConst)this).item, ((UtyIntConst)that).item);
          case 8:
            // The double is compared through comp. Under the ER comparer used by Equals(UtyExpr),
            // NaN equals NaN. Under GenericEqualityComparer, NaN is unequal to itself.
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<double>(comp, ((UtyRealConst)this).item, ((UtyRealConst)that).item);
          case 9:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<QName>(comp, ((UtyVar)this).item, ((UtyVar)that).item);
          case 10:
            // One sub-expression: equality recurses into the child.
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<UtyExpr>(comp, ((UtyNeg)this).item, ((UtyNeg)that).item);
          case 11:
            // Tuples compare component-wise, left operand then right, with the same comparer.
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<UtyExpr, UtyExpr>>(comp, ((UtyConj)this).item, ((UtyConj)that).item);
          case 12:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<UtyExpr, UtyExpr>>(comp, ((UtyDisj)this).item, ((UtyDisj)that).item);
          case 13:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<UtyExpr, UtyExpr>>(comp, ((UtyImpl)this).item, ((UtyImpl)that).item);
          case 14:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<UtyExpr, UtyExpr>>(comp, ((UtyEqv)this).item, ((UtyEqv)that).item);
          case 15:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<UtyExpr, UtyExpr>>(comp, ((UtyEqu)this).item, ((UtyEqu)that).item);
          case 16:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<UtyExpr, UtyExpr>>(comp, ((UtyLes)this).item, ((UtyLes)that).item);
          case 17:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<UtyExpr, UtyExpr>>(comp, ((UtyLeq)this).item, ((UtyLeq)that).item);
          case 18:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<UtyExpr, UtyExpr>>(comp, ((UtyAdd)this).item, ((UtyAdd)that).item);
          case 19:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<UtyExpr, UtyExpr>>(comp, ((UtySub)this).item, ((UtySub)that).item);
          case 20:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<UtyExpr, UtyExpr>>(comp, ((UtyMul)this).item, ((UtyMul)that).item);
          case 21:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<UtyExpr, UtyExpr>>(comp, ((UtyDiv)this).item, ((UtyDiv)that).item);
          case 22:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<UtyExpr, UtyExpr>>(comp, ((UtyMod)this).item, ((UtyMod)that).item);
          case 23:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<UtyExpr>(comp, ((UtyAbs)this).item, ((UtyAbs)that).item);
          case 24:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<UtyExpr, UtyExpr>>(comp, ((UtySat)this).item, ((UtySat)that).item);
          case 25:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<UtyExpr>(comp, ((UtyDrv)this).item, ((UtyDrv)that).item);
          case 26:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<UtyExpr>(comp, ((UtySin)this).item, ((UtySin)that).item);
          case 27:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<UtyExpr>(comp, ((UtyCos)this).item, ((UtyCos)that).item);
          case 28:
            // The two fields are joined with a short-circuit &&, so if Item1 differs, Item2 is not
            // examined.
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<UtyExpr>(comp, ((UtyExp)this).item1, ((UtyExp)that).item1) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<UtyExpr>(comp, ((UtyExp)this).item2, ((UtyExp)that).item2);
          case 29:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<UtyExpr>(comp, ((UtyLog2)this).item, ((UtyLog2)that).item);
          case 30:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<UtyExpr, UtyExpr>>(comp, ((UtyBitOfBtv)this).item, ((UtyBitOfBtv)that).item);
          case 31:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<UtyExpr, UtyExpr>>(comp, ((UtyAppend)this).item, ((UtyAppend)that).item);
          case 32:
            // The triple is compared as one tuple, all three parts in order.
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<UtyExpr, UtyExpr, UtyExpr>>(comp, ((UtySegment)this).item, ((UtySegment)that).item);
          case 33:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<UtyExpr>(comp, ((UtyReverse)this).item, ((UtyReverse)that).item);
          case 34:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<UtyExpr, UtyExpr>>(comp, ((UtyReplicate)this).item, ((UtyReplicate)that).item);
          case 35:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<UtyExpr, UtyExpr>>(comp, ((UtyArrAcc)this).item, ((UtyArrAcc)that).item);
          case 36:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<UtyExpr, UtyExpr>>(comp, ((UtyTupAcc)this).item, ((UtyTupAcc)that).item);
          case 37:
            // Equal only when both lists have the same length and equal elements at each position.
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpList<UtyExpr>>(comp, ((UtyArr)this).item, ((UtyArr)that).item);
          case 38:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpList<UtyExpr>>(comp, ((UtyTup)this).item, ((UtyTup)that).item);
          case 39:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<UtyExpr>(comp, ((UtyPresent)this).item, ((UtyPresent)that).item);
          case 40:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<UtyExpr>(comp, ((UtyCont)this).item, ((UtyCont)that).item);
          case 41:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<UtyExpr, UtyExpr, UtyExpr>>(comp, ((UtyITE)this).item, ((UtyITE)that).item);
          case 42:
            // Both the applied name and the argument list must match.
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<QName, FSharpList<UtyExpr>>>(comp, ((UtyApply)this).item, ((UtyApply)that).item);
          case 43:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<UtyExpr>(comp, ((UtyBool2Btv)this).item, ((UtyBool2Btv)that).item);
          case 44:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<UtyExpr, UtyExpr>>(comp, ((UtyNat2Btv)this).item, ((UtyNat2Btv)that).item);
          case 45:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<UtyExpr, UtyExpr>>(comp, ((UtyInt2Btv)this).item, ((UtyInt2Btv)that).item);
          case 46:
            // Only the QName is compared here.
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<QName>(comp, ((UtyArr2Btv)this).item, ((UtyArr2Btv)that).item);
          case 47:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<UtyExpr>(comp, ((UtyTup2Btv)this).item, ((UtyTup2Btv)that).item);
          case 48:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<UtyExpr>(comp, ((UtyBtv2Nat)this).item, ((UtyBtv2Nat)that).item);
          case 49:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<UtyExpr>(comp, ((UtyBtv2Int)this).item, ((UtyBtv2Int)that).item);
          case 50:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<UtyExpr>(comp, ((UtyNat2Int)this).item, ((UtyNat2Int)that).item);
          case 51:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<UtyExpr>(comp, ((UtyNat2Real)this).item, ((UtyNat2Real)that).item);
          case 52:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<UtyExpr>(comp, ((UtyInt2Real)this).item, ((UtyInt2Real)that).item);
          case 53:
            // Bound name, type and body are compared literally, so renaming the bound QName makes
            // two otherwise identical binders unequal.
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<QName, QType, UtyExpr>>(comp, ((UtyExists)this).item, ((UtyExists)that).item);
          case 54:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<QName, QType, UtyExpr>>(comp, ((UtyForall)this).item, ((UtyForall)that).item);
          case 55:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<QName, QType, UtyExpr>>(comp, ((UtyAny)this).item, ((UtyAny)that).item);
          case 56:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<UtyExpr>(comp, ((UtySizeOf)this).item, ((UtySizeOf)that).item);
          case 57:
            // The four-part tuples are compared as a whole. The same shape applies to cases 58 and
            // 59.
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<QName, UtyExpr, UtyExpr, UtyExpr>>(comp, ((UtyListConj)this).item, ((UtyListConj)that).item);
          case 58:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<QName, UtyExpr, UtyExpr, UtyExpr>>(comp, ((UtyListDisj)this).item, ((UtyListDisj)that).item);
          case 59:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<QName, UtyExpr, UtyExpr, UtyExpr>>(comp, ((UtyListSum)this).item, ((UtyListSum)that).item);
          case 60:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<UtyExpr>(comp, ((UtyNext)this).item, ((UtyNext)that).item);
          case 61:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<UtyExpr>(comp, ((UtyAlways)this).item, ((UtyAlways)that).item);
          case 62:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<UtyExpr>(comp, ((UtyEventual)this).item, ((UtyEventual)that).item);
          case 63:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<UtyExpr, UtyExpr>>(comp, ((UtyStrongUntil)this).item, ((UtyStrongUntil)that).item);
          case 64:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<UtyExpr, UtyExpr>>(comp, ((UtyStrongBefore)this).item, ((UtyStrongBefore)that).item);
          case 65:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<UtyExpr, UtyExpr>>(comp, ((UtyStrongWhen)this).item, ((UtyStrongWhen)that).item);
          case 66:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<UtyExpr, UtyExpr>>(comp, ((UtyWeakUntil)this).item, ((UtyWeakUntil)that).item);
          case 67:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<UtyExpr, UtyExpr>>(comp, ((UtyWeakBefore)this).item, ((UtyWeakBefore)that).item);
          case 68:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<UtyExpr, UtyExpr>>(comp, ((UtyWeakWhen)this).item, ((UtyWeakWhen)that).item);
          case 69:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<UtyExpr>(comp, ((UtyPastAlways)this).item, ((UtyPastAlways)that).item);
          case 70:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<UtyExpr>(comp, ((UtyPastEventual)this).item, ((UtyPastEventual)that).item);
          case 71:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<UtyExpr>(comp, ((UtyPastStrongNext)this).item, ((UtyPastStrongNext)that).item);
          case 72:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<UtyExpr, UtyExpr>>(comp, ((UtyPastStrongUntil)this).item, ((UtyPastStrongUntil)that).item);
          case 73:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<UtyExpr, UtyExpr>>(comp, ((UtyPastStrongBefore)this).item, ((UtyPastStrongBefore)that).item);
          case 74:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<UtyExpr, UtyExpr>>(comp, ((UtyPastStrongWhen)this).item, ((UtyPastStrongWhen)that).item);
          case 75:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<UtyExpr>(comp, ((UtyPastWeakNext)this).item, ((UtyPastWeakNext)that).item);
          case 76:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<UtyExpr, UtyExpr>>(comp, ((UtyPastWeakUntil)this).item, ((UtyPastWeakUntil)that).item);
          case 77:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<UtyExpr, UtyExpr>>(comp, ((UtyPastWeakBefore)this).item, ((UtyPastWeakBefore)that).item);
          case 78:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<UtyExpr, UtyExpr>>(comp, ((UtyPastWeakWhen)this).item, ((UtyPastWeakWhen)that).item);
          case 79:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<UtyExpr>(comp, ((UtyExistsPath)this).item, ((UtyExistsPath)that).item);
          case 80:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<UtyExpr>(comp, ((UtyForallPath)this).item, ((UtyForallPath)that).item);
          case 81:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<UtyExpr>(comp, ((UtyEX)this).item, ((UtyEX)that).item);
          case 82:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<UtyExpr>(comp, ((UtyAX)this).item, ((UtyAX)that).item);
          case 83:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<UtyExpr>(comp, ((UtyEY)this).item, ((UtyEY)that).item);
          case 84:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<UtyExpr>(comp, ((UtyAY)this).item, ((UtyAY)that).item);
          case 85:
            // The triple list is compared first, and the body only if the lists match. The lists
            // must agree in length and in order.
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpList<Tuple<FixSign, QName, UtyExpr>>>(comp, ((UtyFixEqus)this).item1, ((UtyFixEqus)that).item1) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<UtyExpr>(comp, ((UtyFixEqus)this).item2, ((UtyFixEqus)that).item2);
          case 86:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<UtyExpr, UtyExpr>>(comp, ((UtyConcat)this).item, ((UtyConcat)that).item);
          case 87:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<UtyExpr>(comp, ((UtyFiniteStar)this).item, ((UtyFiniteStar)that).item);
          case 88:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<UtyExpr>(comp, ((UtyOmegaStar)this).item, ((UtyOmegaStar)that).item);
        }
        // Reached for tags 0 to 4, which have no data. Once the tags matched, two constants of the
        // same case are equal even if they are distinct instances.
        return true;
      }

      /// <summary>
      /// Typed equality always uses F#'s ER comparer, which makes Equals reflexive even for a
      /// UtyRealConst holding NaN.
      /// </summary>
      public bool Equals(UtyExpr obj) => Equals(obj, LanguagePrimitives.GenericEqualityERComparer);

      /// <summary>
      /// The pattern test fails for null and for objects of other types, so Equals(null) is false
      /// and nothing is cast.
      /// </summary>
      public override bool Equals(object obj) => obj is UtyExpr that && Equals(that);

      /// <summary>
      /// Hashes through the comparer-taking overload with GenericEqualityComparer, so the hash
      /// follows the same per-field structure that Equals compares.
      /// </summary>
      public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

      /// <summary>
      /// Formats this expression with F#'s structured %A printer, with the + flag, by applying the
      /// printf function built from the format string to this object.
      /// </summary>
      public override string ToString() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<UtyExpr, string>>(new PrintfFormat<FSharpFunc<UtyExpr, string>, Unit, string, string, UtyExpr>("%+A")).Invoke(this);
    }
  }
}
