/*
 * Represents specification formulas as a closed set of 38 cases, each a nested subclass of
 * SpecExpr that holds exactly one read-only field and carries a fixed integer tag from 0 to 37.
 * The static New… factories wrap a value in the matching subclass, whose internal constructor
 * passes its tag to the base; the Is… properties and Tag read that tag back. CompareTo,
 * GetHashCode and Equals each check the tag first, then cast both sides to the subclass it names
 * and hand the field to FSharp.Core's generic comparison, hashing or equality, so nested SpecExpr
 * values are handled recursively. The same tag number appears in Tags, in each constructor's base
 * call, in the CompilationMapping attributes and in every switch, and all of these must stay in
 * step.
 */
namespace Cyvenia.Core {
    using System;
    using System.Collections;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using Microsoft.FSharp.Collections;
    using Microsoft.FSharp.Core;
    using HashCompare = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare;

    public static partial class Specifications {
        public abstract partial class SpecExpr {
            /// <summary>
            /// Builds the tag-20 case from a pair of subformulas. The tuple reference is stored as
            /// given. The attribute's case number 20 must agree with Tags.WeakBefore and with the
            /// base(20) call in the WeakBefore constructor.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 20)]
            [DebuggerNonUserCode]
            public static SpecExpr NewWeakBefore(Tuple<SpecExpr, SpecExpr> item) => new SpecExpr.WeakBefore(item);

            /// <summary>
            /// True exactly when _tag is 20, which only the WeakBefore constructor sets. Testing
            /// the integer is cheaper than a type test, and the attribute keeps this flag out of
            /// debugger variable views.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsWeakBefore => this._tag == 20;

            /// <summary>
            /// Builds the tag-21 case from a pair of subformulas, wrapping it in WeakWhen; like
            /// every factory here it returns the base type, so callers recover the case through Tag
            /// or a cast.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 21)]
            [DebuggerNonUserCode]
            public static SpecExpr NewWeakWhen(Tuple<SpecExpr, SpecExpr> item) => new SpecExpr.WeakWhen(item);

            /// <summary>
            /// Reads the tag stored by the constructor; 21 is set only by WeakWhen, so a true
            /// result makes a cast to WeakWhen valid.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsWeakWhen => this._tag == 21;

            /// <summary>
            /// Builds the tag-22 case around a single subformula. Unlike the pair cases, the
            /// argument is a SpecExpr itself, not a tuple.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 22)]
            [DebuggerNonUserCode]
            public static SpecExpr NewPastStrongNext(SpecExpr item) => new SpecExpr.PastStrongNext(item);

            /// <summary>
            /// True only for objects whose _tag is 22, i.e. those built by PastStrongNext's
            /// constructor.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsPastStrongNext => this._tag == 22;

            /// <summary>
            /// Wraps one subformula in the tag-23 case PastAlways; the argument becomes the case's
            /// Item unchanged.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 23)]
            [DebuggerNonUserCode]
            public static SpecExpr NewPastAlways(SpecExpr item) => new SpecExpr.PastAlways(item);

            /// <summary>
            /// Compares the stored tag with 23; like the other Is… flags it performs no type test
            /// and no allocation.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsPastAlways => this._tag == 23;

            /// <summary>
            /// Wraps one subformula in the tag-24 case PastEventual.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 24)]
            [DebuggerNonUserCode]
            public static SpecExpr NewPastEventual(SpecExpr item) => new SpecExpr.PastEventual(item);

            /// <summary>
            /// True only when _tag is 24, the value PastEventual passes to the base constructor.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsPastEventual => this._tag == 24;

            /// <summary>
            /// Builds the tag-25 case from a pair; the first tuple component is compared before the
            /// second in CompareTo, so operand order matters for sorting.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 25)]
            [DebuggerNonUserCode]
            public static SpecExpr NewPastStrongUntil(Tuple<SpecExpr, SpecExpr> item) => new SpecExpr.PastStrongUntil(item);

            /// <summary>
            /// Tag test for 25; a true result guarantees the object is a PastStrongUntil.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsPastStrongUntil => this._tag == 25;

            /// <summary>
            /// Builds the tag-26 case PastStrongBefore from a pair of subformulas.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 26)]
            [DebuggerNonUserCode]
            public static SpecExpr NewPastStrongBefore(Tuple<SpecExpr, SpecExpr> item) => new SpecExpr.PastStrongBefore(item);

            /// <summary>
            /// Tag test for 26, matching the base(26) call in PastStrongBefore.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsPastStrongBefore => this._tag == 26;

            /// <summary>
            /// Builds the tag-27 case PastStrongWhen from a pair of subformulas.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 27)]
            [DebuggerNonUserCode]
            public static SpecExpr NewPastStrongWhen(Tuple<SpecExpr, SpecExpr> item) => new SpecExpr.PastStrongWhen(item);

            /// <summary>
            /// Tag test for 27, matching the base(27) call in PastStrongWhen.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsPastStrongWhen => this._tag == 27;

            /// <summary>
            /// Wraps one subformula in the tag-28 case PastWeakNext; structurally it is identical
            /// to PastStrongNext but carries a different tag, so the two never compare equal even
            /// with the same Item.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 28)]
            [DebuggerNonUserCode]
            public static SpecExpr NewPastWeakNext(SpecExpr item) => new SpecExpr.PastWeakNext(item);

            /// <summary>
            /// Tag test for 28; distinguishes PastWeakNext from PastStrongNext (22), whose field
            /// type is the same.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsPastWeakNext => this._tag == 28;

            /// <summary>
            /// Builds the tag-29 case PastWeakUntil from a pair of subformulas.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 29)]
            [DebuggerNonUserCode]
            public static SpecExpr NewPastWeakUntil(Tuple<SpecExpr, SpecExpr> item) => new SpecExpr.PastWeakUntil(item);

            /// <summary>
            /// Tag test for 29, matching the base(29) call in PastWeakUntil.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsPastWeakUntil => this._tag == 29;

            /// <summary>
            /// Builds the tag-30 case PastWeakBefore from a pair of subformulas.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 30)]
            [DebuggerNonUserCode]
            public static SpecExpr NewPastWeakBefore(Tuple<SpecExpr, SpecExpr> item) => new SpecExpr.PastWeakBefore(item);

            /// <summary>
            /// Tag test for 30, matching the base(30) call in PastWeakBefore.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsPastWeakBefore => this._tag == 30;

            /// <summary>
            /// Builds the tag-31 case PastWeakWhen from a pair of subformulas.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 31)]
            [DebuggerNonUserCode]
            public static SpecExpr NewPastWeakWhen(Tuple<SpecExpr, SpecExpr> item) => new SpecExpr.PastWeakWhen(item);

            /// <summary>
            /// Tag test for 31, matching the base(31) call in PastWeakWhen.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsPastWeakWhen => this._tag == 31;

            /// <summary>
            /// Builds the tag-32 case Concat from a pair; the tuple's order is kept, and CompareTo
            /// orders two Concat values by their first part before their second.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 32)]
            [DebuggerNonUserCode]
            public static SpecExpr NewConcat(Tuple<SpecExpr, SpecExpr> item) => new SpecExpr.Concat(item);

            /// <summary>
            /// Tag test for 32, matching the base(32) call in Concat.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsConcat => this._tag == 32;

            /// <summary>
            /// Wraps one subformula in the tag-33 case FiniteStar.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 33)]
            [DebuggerNonUserCode]
            public static SpecExpr NewFiniteStar(SpecExpr item) => new SpecExpr.FiniteStar(item);

            /// <summary>
            /// Tag test for 33; FiniteStar and OmegaStar share a field type, so only the tag tells
            /// them apart.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsFiniteStar => this._tag == 33;

            /// <summary>
            /// Wraps one subformula in the tag-34 case OmegaStar.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 34)]
            [DebuggerNonUserCode]
            public static SpecExpr NewOmegaStar(SpecExpr item) => new SpecExpr.OmegaStar(item);

            /// <summary>
            /// Tag test for 34, matching the base(34) call in OmegaStar.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsOmegaStar => this._tag == 34;

            /// <summary>
            /// Builds the tag-35 case ExistsAuto from an AutomatonSymb, not a SpecExpr; comparison
            /// and equality for this case go through AutomatonSymb's own structural behaviour.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 35)]
            [DebuggerNonUserCode]
            public static SpecExpr NewExistsAuto(AutomatonSymb item) => new SpecExpr.ExistsAuto(item);

            /// <summary>
            /// Tag test for 35; ExistsAuto and ForallAuto hold the same field type and differ only
            /// by tag.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsExistsAuto => this._tag == 35;

            /// <summary>
            /// Builds the tag-36 case ForallAuto from an AutomatonSymb.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 36)]
            [DebuggerNonUserCode]
            public static SpecExpr NewForallAuto(AutomatonSymb item) => new SpecExpr.ForallAuto(item);

            /// <summary>
            /// Tag test for 36, matching the base(36) call in ForallAuto.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsForallAuto => this._tag == 36;

            /// <summary>
            /// Builds the tag-37 case DetermAuto, the only case holding a DetAutomatonSymb; 37 is
            /// the highest tag, so DetermAuto values sort after every other case.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 37)]
            [DebuggerNonUserCode]
            public static SpecExpr NewDetermAuto(DetAutomatonSymb item) => new SpecExpr.DetermAuto(item);

            /// <summary>
            /// Tag test for 37, matching the base(37) call in DetermAuto.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsDetermAuto => this._tag == 37;

            /// <summary>
            /// Exposes the raw case number, 0 to 37, so callers can switch on it and compare
            /// against the Tags constants instead of running type tests.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int Tag => this._tag;

            /// <summary>
            /// Named values for the tags that Tag returns. Each constant must equal the number its
            /// case class passes to the base constructor and the number in that case's
            /// CompilationMapping attribute; the order also fixes how cases sort, since CompareTo
            /// orders unlike cases by tag.
            /// </summary>
            public static class Tags {
                /// <summary>
                /// Atom has the lowest tag, so any Atom sorts before every other case, and it is
                /// the only case whose field is a BoolExpr.
                /// </summary>
                public const int Atom = 0;
                public const int SpecNeg = 1;
                public const int SpecConj = 2;
                public const int SpecDisj = 3;
                public const int SpecImpl = 4;
                public const int SpecEqv = 5;
                public const int ExistsPath = 6;
                public const int ForallPath = 7;
                public const int EX = 8;
                public const int AX = 9;
                public const int EY = 10;
                public const int AY = 11;
                /// <summary>
                /// FixEqus is the only case whose field combines a list with a formula; its
                /// comparison runs over the list of triples first and the trailing SpecExpr second.
                /// </summary>
                public const int FixEqus = 12;
                public const int Next = 13;
                public const int Always = 14;
                public const int Eventual = 15;
                public const int StrongUntil = 16;
                public const int StrongBefore = 17;
                public const int StrongWhen = 18;
                public const int WeakUntil = 19;
                public const int WeakBefore = 20;
                public const int WeakWhen = 21;
                public const int PastStrongNext = 22;
                public const int PastAlways = 23;
                public const int PastEventual = 24;
                public const int PastStrongUntil = 25;
                public const int PastStrongBefore = 26;
                public const int PastStrongWhen = 27;
                public const int PastWeakNext = 28;
                public const int PastWeakUntil = 29;
                public const int PastWeakBefore = 30;
                public const int PastWeakWhen = 31;
                /// <summary>
                /// Concat, FiniteStar and OmegaStar sit between the past-time cases and the
                /// automaton cases; renumbering any of them changes the sort order of existing
                /// values.
                /// </summary>
                public const int Concat = 32;
                public const int FiniteStar = 33;
                public const int OmegaStar = 34;
                /// <summary>
                /// The last three tags hold automaton symbols instead of subformulas.
                /// </summary>
                public const int ExistsAuto = 35;
                public const int ForallAuto = 36;
                public const int DetermAuto = 37;
            }

            /// <summary>
            /// Builds the text the debugger shows for each case through the DebuggerDisplay
            /// attributes below, whose nq specifier drops the surrounding quotes.
            /// </summary>
            [SpecialName, DebuggerNonUserCode]
            internal object __DebugDisplay() {
                // Runs F#'s structured %A formatting, with the flags in the format string, over
                // this value and returns the resulting string.
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<SpecExpr, string>>(new PrintfFormat<FSharpFunc<SpecExpr, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
            }

            /// <summary>
            /// Orders by case tag first, then by the case's single field; a non-null value sorts
            /// above null.
            /// </summary>
            public int CompareTo(SpecExpr obj) {
                // Uses F#'s generic comparer, so nested fields of any type are compared
                // structurally through the overload that takes a comparer.
                return CompareTo(obj, LanguagePrimitives.GenericComparer);
            }

            /// <summary>
            /// Non-generic entry point; the direct cast throws InvalidCastException when obj is not
            /// a SpecExpr, while a null obj passes through as a null SpecExpr.
            /// </summary>
            public int CompareTo(object obj) {
                // Routes back through CompareTo(SpecExpr) and so ends up in the comparer-taking
                // overload with the generic comparer.
                return CompareTo((SpecExpr)obj);
            }

            /// <summary>
            /// Core of all ordering: cases with different tags order by tag number, cases with
            /// equal tags order by their single field using the supplied comparer, and nulls are
            /// placed below non-null values.
            /// </summary>
            public int CompareTo(object obj, IComparer comp) {
                // A direct cast, so passing an object of another type throws rather than returning
                // a result.
                SpecExpr other = (SpecExpr)obj;
                if (this != null) {
                    // A null other makes this value the greater one.
                    if (other != null) {
                        // Both tags are read from the private field before any cast, so no type
                        // test is needed.
                        int tag = this._tag;
                        int tag2 = other._tag;
                        // Only equal tags reach the field comparison; the casts inside the switch
                        // are valid because matching tags guarantee both objects are the same
                        // subclass.
                        if (tag == tag2) {
                            switch (tag) {
                                // Atom values order by their BoolExpr through the supplied
                                // comparer.
                                case 0: return HashCompare.GenericComparisonWithComparerIntrinsic<Expressions.BoolExpr>(comp, ((Atom)this).item, ((Atom)other).item);
                                // Single-formula cases recurse: comparing two SpecNeg values
                                // compares the wrapped SpecExpr values, which in turn start again
                                // with their tags.
                                case 1: return HashCompare.GenericComparisonWithComparerIntrinsic<SpecExpr>(comp, ((SpecNeg)this).item, ((SpecNeg)other).item);
                                // Pair cases compare the tuples structurally: the first components
                                // first, and the second components only when the first compare as
                                // zero. For two SpecConj values whose first parts are equal, the
                                // result comes from their second parts.
                                case 2: return HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<SpecExpr, SpecExpr>>(comp, ((SpecConj)this).item, ((SpecConj)other).item);
                                case 3: return HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<SpecExpr, SpecExpr>>(comp, ((SpecDisj)this).item, ((SpecDisj)other).item);
                                case 4: return HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<SpecExpr, SpecExpr>>(comp, ((SpecImpl)this).item, ((SpecImpl)other).item);
                                case 5: return HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<SpecExpr, SpecExpr>>(comp, ((SpecEqv)this).item, ((SpecEqv)other).item);
                                case 6: return HashCompare.GenericComparisonWithComparerIntrinsic<SpecExpr>(comp, ((ExistsPath)this).item, ((ExistsPath)other).item);
                                case 7: return HashCompare.GenericComparisonWithComparerIntrinsic<SpecExpr>(comp, ((ForallPath)this).item, ((ForallPath)other).item);
                                case 8: return HashCompare.GenericComparisonWithComparerIntrinsic<SpecExpr>(comp, ((EX)this).item, ((EX)other).item);
                                case 9: return HashCompare.GenericComparisonWithComparerIntrinsic<SpecExpr>(comp, ((AX)this).item, ((AX)other).item);
                                case 10: return HashCompare.GenericComparisonWithComparerIntrinsic<SpecExpr>(comp, ((EY)this).item, ((EY)other).item);
                                case 11: return HashCompare.GenericComparisonWithComparerIntrinsic<SpecExpr>(comp, ((AY)this).item, ((AY)other).item);
                                // Compares the list of (FixSign, QName, SpecExpr) triples before
                                // the trailing formula; F# lists compare element by element, and a
                                // list that is a strict prefix of another sorts first.
                                case 12: return HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<FSharpList<Tuple<FixSign, Names.QName, SpecExpr>>, SpecExpr>>(comp, ((FixEqus)this).item, ((FixEqus)other).item);
                                case 13: return HashCompare.GenericComparisonWithComparerIntrinsic<SpecExpr>(comp, ((Next)this).item, ((Next)other).item);
                                case 14: return HashCompare.GenericComparisonWithComparerIntrinsic<SpecExpr>(comp, ((Always)this).item, ((Always)other).item);
                                case 15: return HashCompare.GenericComparisonWithComparerIntrinsic<SpecExpr>(comp, ((Eventual)this).item, ((Eventual)other).item);
                                case 16: return HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<SpecExpr, SpecExpr>>(comp, ((StrongUntil)this).item, ((StrongUntil)other).item);
                                case 17: return HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<SpecExpr, SpecExpr>>(comp, ((StrongBefore)this).item, ((StrongBefore)other).item);
                                case 18: return HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<SpecExpr, SpecExpr>>(comp, ((StrongWhen)this).item, ((StrongWhen)other).item);
                                case 19: return HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<SpecExpr, SpecExpr>>(comp, ((WeakUntil)this).item, ((WeakUntil)other).item);
                                case 20: return HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<SpecExpr, SpecExpr>>(comp, ((WeakBefore)this).item, ((WeakBefore)other).item);
                                case 21: return HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<SpecExpr, SpecExpr>>(comp, ((WeakWhen)this).item, ((WeakWhen)other).item);
                                case 22: return HashCompare.GenericComparisonWithComparerIntrinsic<SpecExpr>(comp, ((PastStrongNext)this).item, ((PastStrongNext)other).item);
                                case 23: return HashCompare.GenericComparisonWithComparerIntrinsic<SpecExpr>(comp, ((PastAlways)this).item, ((PastAlways)other).item);
                                case 24: return HashCompare.GenericComparisonWithComparerIntrinsic<SpecExpr>(comp, ((PastEventual)this).item, ((PastEventual)other).item);
                                case 25: return HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<SpecExpr, SpecExpr>>(comp, ((PastStrongUntil)this).item, ((PastStrongUntil)other).item);
                                case 26: return HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<SpecExpr, SpecExpr>>(comp, ((PastStrongBefore)this).item, ((PastStrongBefore)other).item);
                                case 27: return HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<SpecExpr, SpecExpr>>(comp, ((PastStrongWhen)this).item, ((PastStrongWhen)other).item);
                                case 28: return HashCompare.GenericComparisonWithComparerIntrinsic<SpecExpr>(comp, ((PastWeakNext)this).item, ((PastWeakNext)other).item);
                                case 29: return HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<SpecExpr, SpecExpr>>(comp, ((PastWeakUntil)this).item, ((PastWeakUntil)other).item);
                                case 30: return HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<SpecExpr, SpecExpr>>(comp, ((PastWeakBefore)this).item, ((PastWeakBefore)other).item);
                                case 31: return HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<SpecExpr, SpecExpr>>(comp, ((PastWeakWhen)this).item, ((PastWeakWhen)other).item);
                                case 32: return HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<SpecExpr, SpecExpr>>(comp, ((Concat)this).item, ((Concat)other).item);
                                case 33: return HashCompare.GenericComparisonWithComparerIntrinsic<SpecExpr>(comp, ((FiniteStar)this).item, ((FiniteStar)other).item);
                                case 34: return HashCompare.GenericComparisonWithComparerIntrinsic<SpecExpr>(comp, ((OmegaStar)this).item, ((OmegaStar)other).item);
                                // Automaton cases compare their AutomatonSymb values through the
                                // same comparer; ExistsAuto and ForallAuto never reach each
                                // other's branch because their tags differ.
                                case 35: return HashCompare.GenericComparisonWithComparerIntrinsic<AutomatonSymb>(comp, ((ExistsAuto)this).item, ((ExistsAuto)other).item);
                                case 36: return HashCompare.GenericComparisonWithComparerIntrinsic<AutomatonSymb>(comp, ((ForallAuto)this).item, ((ForallAuto)other).item);
                                // DetermAuto compares DetAutomatonSymb values, a different type
                                // from the two cases above.
                                case 37: return HashCompare.GenericComparisonWithComparerIntrinsic<DetAutomatonSymb>(comp, ((DetermAuto)this).item, ((DetermAuto)other).item);
                            }
                        }
                        // Different tags order by case number, for example WeakBefore (20) against
                        // Concat (32) gives 20 - 32 = -12. Tags lie in 0 to 37, so the subtraction
                        // cannot overflow, but only the sign carries meaning.
                        return tag - tag2;
                    }
                    // This is non-null and other is null, so this sorts above.
                    return 1;
                }
                // Null against null is equal; null against a value sorts below it.
                return (other != null) ? -1 : 0;
            }

            /// <summary>
            /// Hashes the field with the given comparer and mixes in the tag, so two cases holding
            /// equal fields, such as Next x and Always x, usually get different hashes.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp) {
                if (this != null) {
                    // Keeps the tag for the final mixing step, separate from the field hash h.
                    int num = this._tag;
                    // h stays 0 if the tag matches no branch, leaving only the tag in the result.
                    int h = 0;
                    switch (this._tag) {
                        // Atom hashes its BoolExpr with the supplied comparer.
                        case 0: h = HashCompare.GenericHashWithComparerIntrinsic<Expressions.BoolExpr>(comp, ((Atom)this).item); break;
                        // Single-formula cases hash the wrapped SpecExpr, which recurses into this
                        // method for the nested value.
                        case 1: h = HashCompare.GenericHashWithComparerIntrinsic<SpecExpr>(comp, ((SpecNeg)this).item); break;
                        // Pair cases hash the tuple structurally, so both components contribute to
                        // h.
                        case 2: h = HashCompare.GenericHashWithComparerIntrinsic<Tuple<SpecExpr, SpecExpr>>(comp, ((SpecConj)this).item); break;
                        case 3: h = HashCompare.GenericHashWithComparerIntrinsic<Tuple<SpecExpr, SpecExpr>>(comp, ((SpecDisj)this).item); break;
                        case 4: h = HashCompare.GenericHashWithComparerIntrinsic<Tuple<SpecExpr, SpecExpr>>(comp, ((SpecImpl)this).item); break;
                        case 5: h = HashCompare.GenericHashWithComparerIntrinsic<Tuple<SpecExpr, SpecExpr>>(comp, ((SpecEqv)this).item); break;
                        case 6: h = HashCompare.GenericHashWithComparerIntrinsic<SpecExpr>(comp, ((ExistsPath)this).item); break;
                        case 7: h = HashCompare.GenericHashWithComparerIntrinsic<SpecExpr>(comp, ((ForallPath)this).item); break;
                        case 8: h = HashCompare.GenericHashWithComparerIntrinsic<SpecExpr>(comp, ((EX)this).item); break;
                        case 9: h = HashCompare.GenericHashWithComparerIntrinsic<SpecExpr>(comp, ((AX)this).item); break;
                        case 10: h = HashCompare.GenericHashWithComparerIntrinsic<SpecExpr>(comp, ((EY)this).item); break;
                        case 11: h = HashCompare.GenericHashWithComparerIntrinsic<SpecExpr>(comp, ((AY)this).item); break;
                        // Hashes the whole (list, formula) tuple, so every triple in the list and
                        // the trailing formula all contribute.
                        case 12: h = HashCompare.GenericHashWithComparerIntrinsic<Tuple<FSharpList<Tuple<FixSign, Names.QName, SpecExpr>>, SpecExpr>>(comp, ((FixEqus)this).item); break;
                        case 13: h = HashCompare.GenericHashWithComparerIntrinsic<SpecExpr>(comp, ((Next)this).item); break;
                        case 14: h = HashCompare.GenericHashWithComparerIntrinsic<SpecExpr>(comp, ((Always)this).item); break;
                        case 15: h = HashCompare.GenericHashWithComparerIntrinsic<SpecExpr>(comp, ((Eventual)this).item); break;
                        case 16: h = HashCompare.GenericHashWithComparerIntrinsic<Tuple<SpecExpr, SpecExpr>>(comp, ((StrongUntil)this).item); break;
                        case 17: h = HashCompare.GenericHashWithComparerIntrinsic<Tuple<SpecExpr, SpecExpr>>(comp, ((StrongBefore)this).item); break;
                        case 18: h = HashCompare.GenericHashWithComparerIntrinsic<Tuple<SpecExpr, SpecExpr>>(comp, ((StrongWhen)this).item); break;
                        case 19: h = HashCompare.GenericHashWithComparerIntrinsic<Tuple<SpecExpr, SpecExpr>>(comp, ((WeakUntil)this).item); break;
                        case 20: h = HashCompare.GenericHashWithComparerIntrinsic<Tuple<SpecExpr, SpecExpr>>(comp, ((WeakBefore)this).item); break;
                        case 21: h = HashCompare.GenericHashWithComparerIntrinsic<Tuple<SpecExpr, SpecExpr>>(comp, ((WeakWhen)this).item); break;
                        case 22: h = HashCompare.GenericHashWithComparerIntrinsic<SpecExpr>(comp, ((PastStrongNext)this).item); break;
                        case 23: h = HashCompare.GenericHashWithComparerIntrinsic<SpecExpr>(comp, ((PastAlways)this).item); break;
                        case 24: h = HashCompare.GenericHashWithComparerIntrinsic<SpecExpr>(comp, ((PastEventual)this).item); break;
                        case 25: h = HashCompare.GenericHashWithComparerIntrinsic<Tuple<SpecExpr, SpecExpr>>(comp, ((PastStrongUntil)this).item); break;
                        case 26: h = HashCompare.GenericHashWithComparerIntrinsic<Tuple<SpecExpr, SpecExpr>>(comp, ((PastStrongBefore)this).item); break;
                        case 27: h = HashCompare.GenericHashWithComparerIntrinsic<Tuple<SpecExpr, SpecExpr>>(comp, ((PastStrongWhen)this).item); break;
                        case 28: h = HashCompare.GenericHashWithComparerIntrinsic<SpecExpr>(comp, ((PastWeakNext)this).item); break;
                        case 29: h = HashCompare.GenericHashWithComparerIntrinsic<Tuple<SpecExpr, SpecExpr>>(comp, ((PastWeakUntil)this).item); break;
                        case 30: h = HashCompare.GenericHashWithComparerIntrinsic<Tuple<SpecExpr, SpecExpr>>(comp, ((PastWeakBefore)this).item); break;
                        case 31: h = HashCompare.GenericHashWithComparerIntrinsic<Tuple<SpecExpr, SpecExpr>>(comp, ((PastWeakWhen)this).item); break;
                        case 32: h = HashCompare.GenericHashWithComparerIntrinsic<Tuple<SpecExpr, SpecExpr>>(comp, ((Concat)this).item); break;
                        case 33: h = HashCompare.GenericHashWithComparerIntrinsic<SpecExpr>(comp, ((FiniteStar)this).item); break;
                        case 34: h = HashCompare.GenericHashWithComparerIntrinsic<SpecExpr>(comp, ((OmegaStar)this).item); break;
                        // ExistsAuto and ForallAuto produce the same h for the same symbol; only
                        // the tag term at the end tells them apart.
                        case 35: h = HashCompare.GenericHashWithComparerIntrinsic<AutomatonSymb>(comp, ((ExistsAuto)this).item); break;
                        case 36: h = HashCompare.GenericHashWithComparerIntrinsic<AutomatonSymb>(comp, ((ForallAuto)this).item); break;
                        case 37: h = HashCompare.GenericHashWithComparerIntrinsic<DetAutomatonSymb>(comp, ((DetermAuto)this).item); break;
                    }
                    // Combines h with a shifted tag in unchecked arithmetic, so any overflow
                    // wraps. For tag 20 and h = 0: (20 << 6) + (20 >> 2) = 1280 + 5 = 1285, and
                    // -1640531527 + 1285 = -1640530242.
                    return -1640531527 + (h + ((num << 6) + (num >> 2)));
                }
                // The null branch hashes to 0.
                return 0;
            }

            /// <summary>
            /// Sealed so no case class can override hashing and break agreement with Equals.
            /// </summary>
            public sealed override int GetHashCode() {
                // Passes F#'s generic equality comparer, so nested fields are hashed structurally
                // rather than by reference.
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Structural equality driven by the supplied comparer: tags must match, then the
            /// single fields of both objects must be equal under that comparer.
            /// </summary>
            public bool Equals(SpecExpr obj, IEqualityComparer comp) {
                if (this != null) {
                    // A null obj never equals a non-null value.
                    if (obj != null) {
                        // Different tags mean different cases, so the fields are never examined
                        // and no cast can fail.
                        if (this._tag != obj._tag) {
                            return false;
                        }
                        switch (this._tag) {
                            // Atom values are equal when their BoolExpr fields are equal under the
                            // comparer.
                            case 0: return HashCompare.GenericEqualityWithComparerIntrinsic<Expressions.BoolExpr>(comp, ((Atom)this).item, ((Atom)obj).item);
                            // Single-formula cases recurse into the wrapped SpecExpr, checking its
                            // tag and field in turn.
                            case 1: return HashCompare.GenericEqualityWithComparerIntrinsic<SpecExpr>(comp, ((SpecNeg)this).item, ((SpecNeg)obj).item);
                            // Pair cases compare both tuple components; both must be equal.
                            case 2: return HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<SpecExpr, SpecExpr>>(comp, ((SpecConj)this).item, ((SpecConj)obj).item);
                            case 3: return HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<SpecExpr, SpecExpr>>(comp, ((SpecDisj)this).item, ((SpecDisj)obj).item);
                            case 4: return HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<SpecExpr, SpecExpr>>(comp, ((SpecImpl)this).item, ((SpecImpl)obj).item);
                            case 5: return HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<SpecExpr, SpecExpr>>(comp, ((SpecEqv)this).item, ((SpecEqv)obj).item);
                            case 6: return HashCompare.GenericEqualityWithComparerIntrinsic<SpecExpr>(comp, ((ExistsPath)this).item, ((ExistsPath)obj).item);
                            case 7: return HashCompare.GenericEqualityWithComparerIntrinsic<SpecExpr>(comp, ((ForallPath)this).item, ((ForallPath)obj).item);
                            case 8: return HashCompare.GenericEqualityWithComparerIntrinsic<SpecExpr>(comp, ((EX)this).item, ((EX)obj).item);
                            case 9: return HashCompare.GenericEqualityWithComparerIntrinsic<SpecExpr>(comp, ((AX)this).item, ((AX)obj).item);
                            case 10: return HashCompare.GenericEqualityWithComparerIntrinsic<SpecExpr>(comp, ((EY)this).item, ((EY)obj).item);
                            case 11: return HashCompare.GenericEqualityWithComparerIntrinsic<SpecExpr>(comp, ((AY)this).item, ((AY)obj).item);
                            // FixEqus values are equal only when the equation lists have the same
                            // length with equal triples in the same order and the trailing
                            // formulas are equal.
                            case 12: return HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<FSharpList<Tuple<FixSign, Names.QName, SpecExpr>>, SpecExpr>>(comp, ((FixEqus)this).item, ((FixEqus)obj).item);
                            case 13: return HashCompare.GenericEqualityWithComparerIntrinsic<SpecExpr>(comp, ((Next)this).item, ((Next)obj).item);
                            case 14: return HashCompare.GenericEqualityWithComparerIntrinsic<SpecExpr>(comp, ((Always)this).item, ((Always)obj).item);
                            case 15: return HashCompare.GenericEqualityWithComparerIntrinsic<SpecExpr>(comp, ((Eventual)this).item, ((Eventual)obj).item);
                            case 16: return HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<SpecExpr, SpecExpr>>(comp, ((StrongUntil)this).item, ((StrongUntil)obj).item);
                            case 17: return HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<SpecExpr, SpecExpr>>(comp, ((StrongBefore)this).item, ((StrongBefore)obj).item);
                            case 18: return HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<SpecExpr, SpecExpr>>(comp, ((StrongWhen)this).item, ((StrongWhen)obj).item);
                            case 19: return HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<SpecExpr, SpecExpr>>(comp, ((WeakUntil)this).item, ((WeakUntil)obj).item);
                            case 20: return HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<SpecExpr, SpecExpr>>(comp, ((WeakBefore)this).item, ((WeakBefore)obj).item);
                            case 21: return HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<SpecExpr, SpecExpr>>(comp, ((WeakWhen)this).item, ((WeakWhen)obj).item);
                            case 22: return HashCompare.GenericEqualityWithComparerIntrinsic<SpecExpr>(comp, ((PastStrongNext)this).item, ((PastStrongNext)obj).item);
                            case 23: return HashCompare.GenericEqualityWithComparerIntrinsic<SpecExpr>(comp, ((PastAlways)this).item, ((PastAlways)obj).item);
                            case 24: return HashCompare.GenericEqualityWithComparerIntrinsic<SpecExpr>(comp, ((PastEventual)this).item, ((PastEventual)obj).item);
                            case 25: return HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<SpecExpr, SpecExpr>>(comp, ((PastStrongUntil)this).item, ((PastStrongUntil)obj).item);
                            case 26: return HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<SpecExpr, SpecExpr>>(comp, ((PastStrongBefore)this).item, ((PastStrongBefore)obj).item);
                            case 27: return HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<SpecExpr, SpecExpr>>(comp, ((PastStrongWhen)this).item, ((PastStrongWhen)obj).item);
                            case 28: return HashCompare.GenericEqualityWithComparerIntrinsic<SpecExpr>(comp, ((PastWeakNext)this).item, ((PastWeakNext)obj).item);
                            case 29: return HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<SpecExpr, SpecExpr>>(comp, ((PastWeakUntil)this).item, ((PastWeakUntil)obj).item);
                            case 30: return HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<SpecExpr, SpecExpr>>(comp, ((PastWeakBefore)this).item, ((PastWeakBefore)obj).item);
                            case 31: return HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<SpecExpr, SpecExpr>>(comp, ((PastWeakWhen)this).item, ((PastWeakWhen)obj).item);
                            case 32: return HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<SpecExpr, SpecExpr>>(comp, ((Concat)this).item, ((Concat)obj).item);
                            case 33: return HashCompare.GenericEqualityWithComparerIntrinsic<SpecExpr>(comp, ((FiniteStar)this).item, ((FiniteStar)obj).item);
                            case 34: return HashCompare.GenericEqualityWithComparerIntrinsic<SpecExpr>(comp, ((OmegaStar)this).item, ((OmegaStar)obj).item);
                            // Automaton cases defer to their symbol types' equality through the
                            // comparer.
                            case 35: return HashCompare.GenericEqualityWithComparerIntrinsic<AutomatonSymb>(comp, ((ExistsAuto)this).item, ((ExistsAuto)obj).item);
                            case 36: return HashCompare.GenericEqualityWithComparerIntrinsic<AutomatonSymb>(comp, ((ForallAuto)this).item, ((ForallAuto)obj).item);
                            case 37: return HashCompare.GenericEqualityWithComparerIntrinsic<DetAutomatonSymb>(comp, ((DetermAuto)this).item, ((DetermAuto)obj).item);
                        }
                        // Reached only for a tag outside 0 to 37, which none of the case classes
                        // here set.
                        return false;
                    }
                    // Non-null this against null obj is unequal.
                    return false;
                }
                // Two nulls are equal.
                return obj == null;
            }

            /// <summary>
            /// Non-generic form used by structural-equality callers that pass their own comparer.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp) {
                // The as cast turns null and objects of other types into null, so this overload
                // returns false for them instead of throwing.
                SpecExpr other = obj as SpecExpr;
                if (other != null) {
                    // Passes the comparer on so nested fields use the same equality rules.
                    return Equals(other, comp);
                }
                return false;
            }

            /// <summary>
            /// Parameterless equality, used by Equals(object) and IEquatable callers; it uses
            /// FSharp.Core's equivalence-relation equality, under which a floating-point NaN inside
            /// a field is treated as equal to itself, keeping this method reflexive.
            /// </summary>
            public bool Equals(SpecExpr obj) {
                if (this != null) {
                    if (obj != null) {
                        // The tag check runs first, so values of different cases are unequal
                        // whatever their fields hold.
                        if (this._tag != obj._tag) {
                            return false;
                        }
                        switch (this._tag) {
                            // Same per-case field comparison as the comparer overload, but with
                            // equivalence-relation semantics and no external comparer.
                            case 0: return HashCompare.GenericEqualityERIntrinsic<Expressions.BoolExpr>(((Atom)this).item, ((Atom)obj).item);
                            case 1: return HashCompare.GenericEqualityERIntrinsic<SpecExpr>(((SpecNeg)this).item, ((SpecNeg)obj).item);
                            case 2: return HashCompare.GenericEqualityERIntrinsic<Tuple<SpecExpr, SpecExpr>>(((SpecConj)this).item, ((SpecConj)obj).item);
                            case 3: return HashCompare.GenericEqualityERIntrinsic<Tuple<SpecExpr, SpecExpr>>(((SpecDisj)this).item, ((SpecDisj)obj).item);
                            case 4: return HashCompare.GenericEqualityERIntrinsic<Tuple<SpecExpr, SpecExpr>>(((SpecImpl)this).item, ((SpecImpl)obj).item);
                            case 5: return HashCompare.GenericEqualityERIntrinsic<Tuple<SpecExpr, SpecExpr>>(((SpecEqv)this).item, ((SpecEqv)obj).item);
                            case 6: return HashCompare.GenericEqualityERIntrinsic<SpecExpr>(((ExistsPath)this).item, ((ExistsPath)obj).item);
                            case 7: return HashCompare.GenericEqualityERIntrinsic<SpecExpr>(((ForallPath)this).item, ((ForallPath)obj).item);
                            case 8: return HashCompare.GenericEqualityERIntrinsic<SpecExpr>(((EX)this).item, ((EX)obj).item);
                            case 9: return HashCompare.GenericEqualityERIntrinsic<SpecExpr>(((AX)this).item, ((AX)obj).item);
                            case 10: return HashCompare.GenericEqualityERIntrinsic<SpecExpr>(((EY)this).item, ((EY)obj).item);
                            case 11: return HashCompare.GenericEqualityERIntrinsic<SpecExpr>(((AY)this).item, ((AY)obj).item);
                            // Compares the list of triples and the trailing formula together as
                            // one tuple.
                            case 12: return HashCompare.GenericEqualityERIntrinsic<Tuple<FSharpList<Tuple<FixSign, Names.QName, SpecExpr>>, SpecExpr>>(((FixEqus)this).item, ((FixEqus)obj).item);
                            case 13: return HashCompare.GenericEqualityERIntrinsic<SpecExpr>(((Next)this).item, ((Next)obj).item);
                            case 14: return HashCompare.GenericEqualityERIntrinsic<SpecExpr>(((Always)this).item, ((Always)obj).item);
                            case 15: return HashCompare.GenericEqualityERIntrinsic<SpecExpr>(((Eventual)this).item, ((Eventual)obj).item);
                            case 16: return HashCompare.GenericEqualityERIntrinsic<Tuple<SpecExpr, SpecExpr>>(((StrongUntil)this).item, ((StrongUntil)obj).item);
                            case 17: return HashCompare.GenericEqualityERIntrinsic<Tuple<SpecExpr, SpecExpr>>(((StrongBefore)this).item, ((StrongBefore)obj).item);
                            case 18: return HashCompare.GenericEqualityERIntrinsic<Tuple<SpecExpr, SpecExpr>>(((StrongWhen)this).item, ((StrongWhen)obj).item);
                            case 19: return HashCompare.GenericEqualityERIntrinsic<Tuple<SpecExpr, SpecExpr>>(((WeakUntil)this).item, ((WeakUntil)obj).item);
                            case 20: return HashCompare.GenericEqualityERIntrinsic<Tuple<SpecExpr, SpecExpr>>(((WeakBefore)this).item, ((WeakBefore)obj).item);
                            case 21: return HashCompare.GenericEqualityERIntrinsic<Tuple<SpecExpr, SpecExpr>>(((WeakWhen)this).item, ((WeakWhen)obj).item);
                            case 22: return HashCompare.GenericEqualityERIntrinsic<SpecExpr>(((PastStrongNext)this).item, ((PastStrongNext)obj).item);
                            case 23: return HashCompare.GenericEqualityERIntrinsic<SpecExpr>(((PastAlways)this).item, ((PastAlways)obj).item);
                            case 24: return HashCompare.GenericEqualityERIntrinsic<SpecExpr>(((PastEventual)this).item, ((PastEventual)obj).item);
                            case 25: return HashCompare.GenericEqualityERIntrinsic<Tuple<SpecExpr, SpecExpr>>(((PastStrongUntil)this).item, ((PastStrongUntil)obj).item);
                            case 26: return HashCompare.GenericEqualityERIntrinsic<Tuple<SpecExpr, SpecExpr>>(((PastStrongBefore)this).item, ((PastStrongBefore)obj).item);
                            case 27: return HashCompare.GenericEqualityERIntrinsic<Tuple<SpecExpr, SpecExpr>>(((PastStrongWhen)this).item, ((PastStrongWhen)obj).item);
                            case 28: return HashCompare.GenericEqualityERIntrinsic<SpecExpr>(((PastWeakNext)this).item, ((PastWeakNext)obj).item);
                            case 29: return HashCompare.GenericEqualityERIntrinsic<Tuple<SpecExpr, SpecExpr>>(((PastWeakUntil)this).item, ((PastWeakUntil)obj).item);
                            case 30: return HashCompare.GenericEqualityERIntrinsic<Tuple<SpecExpr, SpecExpr>>(((PastWeakBefore)this).item, ((PastWeakBefore)obj).item);
                            case 31: return HashCompare.GenericEqualityERIntrinsic<Tuple<SpecExpr, SpecExpr>>(((PastWeakWhen)this).item, ((PastWeakWhen)obj).item);
                            case 32: return HashCompare.GenericEqualityERIntrinsic<Tuple<SpecExpr, SpecExpr>>(((Concat)this).item, ((Concat)obj).item);
                            case 33: return HashCompare.GenericEqualityERIntrinsic<SpecExpr>(((FiniteStar)this).item, ((FiniteStar)obj).item);
                            case 34: return HashCompare.GenericEqualityERIntrinsic<SpecExpr>(((OmegaStar)this).item, ((OmegaStar)obj).item);
                            case 35: return HashCompare.GenericEqualityERIntrinsic<AutomatonSymb>(((ExistsAuto)this).item, ((ExistsAuto)obj).item);
                            case 36: return HashCompare.GenericEqualityERIntrinsic<AutomatonSymb>(((ForallAuto)this).item, ((ForallAuto)obj).item);
                            case 37: return HashCompare.GenericEqualityERIntrinsic<DetAutomatonSymb>(((DetermAuto)this).item, ((DetermAuto)obj).item);
                        }
                        // Only a tag outside 0 to 37 falls through to here.
                        return false;
                    }
                    return false;
                }
                // Two nulls compare equal; null against a value does not.
                return obj == null;
            }

            /// <summary>
            /// Sealed so case classes cannot change equality; it must stay consistent with the
            /// sealed GetHashCode above.
            /// </summary>
            public sealed override bool Equals(object obj) {
                // Anything that is not a SpecExpr, including null, yields false through the as
                // cast.
                SpecExpr other = obj as SpecExpr;
                if (other != null) {
                    // Delegates to the equivalence-relation overload, not the comparer one.
                    return Equals(other);
                }
                return false;
            }

            /// <summary>
            /// Case 0: wraps a BoolExpr, making it the leaf through which plain boolean expressions
            /// enter a specification. It has the lowest tag, so Atom values sort before every other
            /// case.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class Atom : SpecExpr {
                /// <summary>
                /// The wrapped BoolExpr; readonly, so the case cannot change after construction. It
                /// is hidden from debugger variable views, and Item exposes the same value.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Expressions.BoolExpr item;

                /// <summary>
                /// The DynamicDependency attribute keeps SpecExpr's public and non-public fields
                /// and properties from being trimmed whenever this constructor is kept, since
                /// structured formatting and structural operations reach them by reflection.
                /// </summary>
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SpecExpr))]
                internal Atom(Expressions.BoolExpr item) : base(0) {
                    // The base(0) call above sets the tag that Is-tests and every switch rely on;
                    // the field is stored unchecked, so a null item is accepted.
                    this.item = item;
                }

                /// <summary>
                /// The attribute marks this as field 0 of case 0 for F# reflection; the numbers
                /// must agree with the tag.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
                public Expressions.BoolExpr Item => item;
            }

            /// <summary>
            /// Case 1: holds one subformula. Equality and ordering recurse into that subformula.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class SpecNeg : SpecExpr {
                /// <summary>
                /// The wrapped subformula; stored as passed, including null.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly SpecExpr item;

                /// <summary>
                /// Internal, so code outside the assembly creates this case only through a factory
                /// method.
                /// </summary>
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SpecExpr))]
                internal SpecNeg(SpecExpr item) : base(1) {
                    this.item = item;
                }

                /// <summary>
                /// Read-only access to the subformula; there is no setter, so the case is immutable
                /// once built.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
                public SpecExpr Item => item;
            }

            /// <summary>
            /// Case 2: holds a pair of subformulas as one Tuple, so equality, hashing and ordering
            /// treat the pair as a unit, first component before second.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class SpecConj : SpecExpr {
                /// <summary>
                /// The pair; Tuple is immutable, so the operands cannot be swapped after
                /// construction.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Tuple<SpecExpr, SpecExpr> item;

                /// <summary>
                /// Stores the tuple reference given; no copying happens here.
                /// </summary>
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SpecExpr))]
                internal SpecConj(Tuple<SpecExpr, SpecExpr> item) : base(2) {
                    this.item = item;
                }

                /// <summary>
                /// Exposes the pair; callers read Item1 and Item2 for the two operands.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
                public Tuple<SpecExpr, SpecExpr> Item => item;
            }

            /// <summary>
            /// Case 3: same shape as case 2, a pair of subformulas, but with its own tag, so a
            /// SpecDisj never equals a SpecConj with the same operands.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class SpecDisj : SpecExpr {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Tuple<SpecExpr, SpecExpr> item;

                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SpecExpr))]
                internal SpecDisj(Tuple<SpecExpr, SpecExpr> item) : base(3) {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
                public Tuple<SpecExpr, SpecExpr> Item => item;
            }

            /// <summary>
            /// Case 4: a pair of subformulas. Because the tuple order is kept, swapping the
            /// operands gives a value that is not equal to the original.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class SpecImpl : SpecExpr {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Tuple<SpecExpr, SpecExpr> item;

                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SpecExpr))]
                internal SpecImpl(Tuple<SpecExpr, SpecExpr> item) : base(4) {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
                public Tuple<SpecExpr, SpecExpr> Item => item;
            }

            /// <summary>
            /// Case 5: a pair of subformulas with tag 5; it is the last of the pair cases before
            /// the single-formula group starting at tag 6.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class SpecEqv : SpecExpr {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Tuple<SpecExpr, SpecExpr> item;

                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SpecExpr))]
                internal SpecEqv(Tuple<SpecExpr, SpecExpr> item) : base(5) {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
                public Tuple<SpecExpr, SpecExpr> Item => item;
            }

            /// <summary>
            /// Case 6: wraps one subformula; its tag alone separates it from case 7, which has the
            /// same field type.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class ExistsPath : SpecExpr {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly SpecExpr item;

                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SpecExpr))]
                internal ExistsPath(SpecExpr item) : base(6) {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 6, 0)]
                public SpecExpr Item => item;
            }

            /// <summary>
            /// Case 7: wraps one subformula, sorting right after case 6.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class ForallPath : SpecExpr {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly SpecExpr item;

                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SpecExpr))]
                internal ForallPath(SpecExpr item) : base(7) {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 7, 0)]
                public SpecExpr Item => item;
            }

            /// <summary>
            /// Case 8: a single-formula case whose name is two letters; only its tag and field are
            /// given here.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class EX : SpecExpr {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly SpecExpr item;

                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SpecExpr))]
                internal EX(SpecExpr item) : base(8) {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 8, 0)]
                public SpecExpr Item => item;
            }

            /// <summary>
            /// Case 9: a single-formula case holding one SpecExpr with tag 9.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class AX : SpecExpr {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly SpecExpr item;

                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SpecExpr))]
                internal AX(SpecExpr item) : base(9) {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 9, 0)]
                public SpecExpr Item => item;
            }

            /// <summary>
            /// Case 10: a single-formula case holding one SpecExpr with tag 10.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class EY : SpecExpr {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly SpecExpr item;

                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SpecExpr))]
                internal EY(SpecExpr item) : base(10) {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 10, 0)]
                public SpecExpr Item => item;
            }

            /// <summary>
            /// Case 11: a single-formula case holding one SpecExpr with tag 11.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class AY : SpecExpr {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly SpecExpr item;

                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SpecExpr))]
                internal AY(SpecExpr item) : base(11) {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 11, 0)]
                public SpecExpr Item => item;
            }

            /// <summary>
            /// Case 12: holds a list of (FixSign, QName, SpecExpr) triples together with a trailing
            /// SpecExpr, all in one tuple. It is the only case whose field nests a list, so its
            /// equality and hashing cost grows with the list's length.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class FixEqus : SpecExpr {
                /// <summary>
                /// An immutable F# list paired with a formula; an empty list is a valid value and
                /// sorts before any non-empty list during comparison.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Tuple<FSharpList<Tuple<FixSign, Names.QName, SpecExpr>>, SpecExpr> item;

                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SpecExpr))]
                internal FixEqus(Tuple<FSharpList<Tuple<FixSign, Names.QName, SpecExpr>>, SpecExpr> item) : base(12) {
                    this.item = item;
                }

                /// <summary>
                /// Exposes the whole tuple; Item1 is the list of triples and Item2 the trailing
                /// formula.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 12, 0)]
                public Tuple<FSharpList<Tuple<FixSign, Names.QName, SpecExpr>>, SpecExpr> Item => item;
            }

            /// <summary>
            /// Case 13: wraps one subformula with tag 13.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class Next : SpecExpr {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly SpecExpr item;

                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SpecExpr))]
                internal Next(SpecExpr item) : base(13) {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 13, 0)]
                public SpecExpr Item => item;
            }

            /// <summary>
            /// Case 14: wraps one subformula with tag 14.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class Always : SpecExpr {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly SpecExpr item;

                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SpecExpr))]
                internal Always(SpecExpr item) : base(14) {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 14, 0)]
                public SpecExpr Item => item;
            }

            /// <summary>
            /// Case 15: wraps one subformula with tag 15.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class Eventual : SpecExpr {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly SpecExpr item;

                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SpecExpr))]
                internal Eventual(SpecExpr item) : base(15) {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 15, 0)]
                public SpecExpr Item => item;
            }

            /// <summary>
            /// Case 16: the first of six pair cases (16 to 21) that share the Tuple&lt;SpecExpr,
            /// SpecExpr&gt; field type and differ only by tag.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class StrongUntil : SpecExpr {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Tuple<SpecExpr, SpecExpr> item;

                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SpecExpr))]
                internal StrongUntil(Tuple<SpecExpr, SpecExpr> item) : base(16) {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 16, 0)]
                public Tuple<SpecExpr, SpecExpr> Item => item;
            }

            /// <summary>
            /// Case 17: a pair of subformulas with tag 17.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class StrongBefore : SpecExpr {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Tuple<SpecExpr, SpecExpr> item;

                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SpecExpr))]
                internal StrongBefore(Tuple<SpecExpr, SpecExpr> item) : base(17) {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 17, 0)]
                public Tuple<SpecExpr, SpecExpr> Item => item;
            }

            /// <summary>
            /// Case 18: a pair of subformulas with tag 18.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class StrongWhen : SpecExpr {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Tuple<SpecExpr, SpecExpr> item;

                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SpecExpr))]
                internal StrongWhen(Tuple<SpecExpr, SpecExpr> item) : base(18) {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 18, 0)]
                public Tuple<SpecExpr, SpecExpr> Item => item;
            }

            /// <summary>
            /// Case 19: a pair of subformulas with tag 19.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class WeakUntil : SpecExpr {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Tuple<SpecExpr, SpecExpr> item;

                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SpecExpr))]
                internal WeakUntil(Tuple<SpecExpr, SpecExpr> item) : base(19) {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 19, 0)]
                public Tuple<SpecExpr, SpecExpr> Item => item;
            }

            /// <summary>
            /// Case 20: a pair of subformulas, created through NewWeakBefore and recognised through
            /// IsWeakBefore.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class WeakBefore : SpecExpr {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Tuple<SpecExpr, SpecExpr> item;

                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SpecExpr))]
                internal WeakBefore(Tuple<SpecExpr, SpecExpr> item) : base(20) {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 20, 0)]
                public Tuple<SpecExpr, SpecExpr> Item => item;
            }

            /// <summary>
            /// Case 21: a pair of subformulas, created through NewWeakWhen and recognised through
            /// IsWeakWhen.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class WeakWhen : SpecExpr {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Tuple<SpecExpr, SpecExpr> item;

                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SpecExpr))]
                internal WeakWhen(Tuple<SpecExpr, SpecExpr> item) : base(21) {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 21, 0)]
                public Tuple<SpecExpr, SpecExpr> Item => item;
            }

            /// <summary>
            /// Case 22: wraps one subformula; created through NewPastStrongNext.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class PastStrongNext : SpecExpr {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly SpecExpr item;

                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SpecExpr))]
                internal PastStrongNext(SpecExpr item) : base(22) {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 22, 0)]
                public SpecExpr Item => item;
            }

            /// <summary>
            /// Case 23: wraps one subformula; created through NewPastAlways.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class PastAlways : SpecExpr {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly SpecExpr item;

                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SpecExpr))]
                internal PastAlways(SpecExpr item) : base(23) {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 23, 0)]
                public SpecExpr Item => item;
            }

            /// <summary>
            /// Case 24: wraps one subformula; created through NewPastEventual.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class PastEventual : SpecExpr {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly SpecExpr item;

                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SpecExpr))]
                internal PastEventual(SpecExpr item) : base(24) {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 24, 0)]
                public SpecExpr Item => item;
            }

            /// <summary>
            /// Case 25: a pair of subformulas. From this case on, the debugger shows the case
            /// through the proxy type named in its DebuggerTypeProxy attribute instead of its raw
            /// fields.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(SpecExpr.PastStrongUntilCase))]
            public class PastStrongUntil : SpecExpr {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Tuple<SpecExpr, SpecExpr> item;

                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SpecExpr))]
                internal PastStrongUntil(Tuple<SpecExpr, SpecExpr> item) : base(25) {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 25, 0)]
                public Tuple<SpecExpr, SpecExpr> Item => item;
            }

            /// <summary>
            /// Case 26: a pair of subformulas, shown in the debugger through its named proxy type.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(SpecExpr.PastStrongBeforeCase))]
            public class PastStrongBefore : SpecExpr {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Tuple<SpecExpr, SpecExpr> item;

                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SpecExpr))]
                internal PastStrongBefore(Tuple<SpecExpr, SpecExpr> item) : base(26) {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 26, 0)]
                public Tuple<SpecExpr, SpecExpr> Item => item;
            }

            /// <summary>
            /// Case 27: a pair of subformulas, shown in the debugger through its named proxy type.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(SpecExpr.PastStrongWhenCase))]
            public class PastStrongWhen : SpecExpr {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Tuple<SpecExpr, SpecExpr> item;

                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SpecExpr))]
                internal PastStrongWhen(Tuple<SpecExpr, SpecExpr> item) : base(27) {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 27, 0)]
                public Tuple<SpecExpr, SpecExpr> Item => item;
            }

            /// <summary>
            /// Case 28: wraps one subformula; shares its field type with case 22 but not its tag,
            /// so the two never compare equal.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(SpecExpr.PastWeakNextCase))]
            public class PastWeakNext : SpecExpr {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly SpecExpr item;

                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SpecExpr))]
                internal PastWeakNext(SpecExpr item) : base(28) {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 28, 0)]
                public SpecExpr Item => item;
            }

            /// <summary>
            /// Case 29: a pair of subformulas with tag 29.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(SpecExpr.PastWeakUntilCase))]
            public class PastWeakUntil : SpecExpr {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Tuple<SpecExpr, SpecExpr> item;

                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SpecExpr))]
                internal PastWeakUntil(Tuple<SpecExpr, SpecExpr> item) : base(29) {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 29, 0)]
                public Tuple<SpecExpr, SpecExpr> Item => item;
            }

            /// <summary>
            /// Case 30: a pair of subformulas with tag 30.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(SpecExpr.PastWeakBeforeCase))]
            public class PastWeakBefore : SpecExpr {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Tuple<SpecExpr, SpecExpr> item;

                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SpecExpr))]
                internal PastWeakBefore(Tuple<SpecExpr, SpecExpr> item) : base(30) {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 30, 0)]
                public Tuple<SpecExpr, SpecExpr> Item => item;
            }

            /// <summary>
            /// Case 31: a pair of subformulas with tag 31, the last of the past-time group.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(SpecExpr.PastWeakWhenCase))]
            public class PastWeakWhen : SpecExpr {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Tuple<SpecExpr, SpecExpr> item;

                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SpecExpr))]
                internal PastWeakWhen(Tuple<SpecExpr, SpecExpr> item) : base(31) {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 31, 0)]
                public Tuple<SpecExpr, SpecExpr> Item => item;
            }

            /// <summary>
            /// Case 32: a pair of subformulas kept in order; Concat(a, b) and Concat(b, a) are
            /// different values unless a equals b.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(SpecExpr.ConcatCase))]
            public class Concat : SpecExpr {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Tuple<SpecExpr, SpecExpr> item;

                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SpecExpr))]
                internal Concat(Tuple<SpecExpr, SpecExpr> item) : base(32) {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 32, 0)]
                public Tuple<SpecExpr, SpecExpr> Item => item;
            }

            /// <summary>
            /// Case 33: wraps one subformula with tag 33.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(SpecExpr.FiniteStarCase))]
            public class FiniteStar : SpecExpr {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly SpecExpr item;

                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SpecExpr))]
                internal FiniteStar(SpecExpr item) : base(33) {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 33, 0)]
                public SpecExpr Item => item;
            }

            /// <summary>
            /// Case 34: wraps one subformula; it has the same field type as case 33 and sorts just
            /// after it.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(SpecExpr.OmegaStarCase))]
            public class OmegaStar : SpecExpr {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly SpecExpr item;

                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SpecExpr))]
                internal OmegaStar(SpecExpr item) : base(34) {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 34, 0)]
                public SpecExpr Item => item;
            }

            /// <summary>
            /// Case 35: holds an AutomatonSymb rather than a formula, so recursion through equality
            /// and ordering stops here and moves into the symbol's own structural behaviour.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(SpecExpr.ExistsAutoCase))]
            public class ExistsAuto : SpecExpr {
                /// <summary>
                /// The automaton symbol; hidden from debugger variable views like the other fields.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly AutomatonSymb item;

                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SpecExpr))]
                internal ExistsAuto(AutomatonSymb item) : base(35) {
                    this.item = item;
                }

                /// <summary>
                /// Exposes the symbol as field 0 of case 35 for F# reflection.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 35, 0)]
                public AutomatonSymb Item => item;
            }

            /// <summary>
            /// Case 36: holds an AutomatonSymb with tag 36; an ExistsAuto and a ForallAuto holding
            /// the same symbol are unequal and usually hash differently.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(SpecExpr.ForallAutoCase))]
            public class ForallAuto : SpecExpr {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly AutomatonSymb item;

                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SpecExpr))]
                internal ForallAuto(AutomatonSymb item) : base(36) {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 36, 0)]
                public AutomatonSymb Item => item;
            }

            /// <summary>
            /// Case 37: holds a DetAutomatonSymb and has the highest tag, so it sorts after every
            /// other case.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(SpecExpr.DetermAutoCase))]
            public class DetermAuto : SpecExpr {
                /// <summary>
                /// The only field of type DetAutomatonSymb among all the cases.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly DetAutomatonSymb item;

                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SpecExpr))]
                internal DetermAuto(DetAutomatonSymb item) : base(37) {
                    this.item = item;
                }

                /// <summary>
                /// Exposes the symbol as field 0 of case 37 for F# reflection.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 37, 0)]
                public DetAutomatonSymb Item => item;
            }

        }
    }
}
