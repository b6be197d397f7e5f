// Union surface generated from the case list (Tags, New*/static cases, Is*, case classes with
// item fields, structural equality, hashing and order); the functions stand in Types.cs.
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace Cyvenia.Core
{
    public static partial class Types
    {
        /// <summary>
        /// Types of Quartz: bool, bit-vectors (optional width), bounded/unbounded nat and int (optional bound as bit list), real, arrays (size, element type) and tuples.
        /// </summary>
        [Serializable]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [CompilationMapping(SourceConstructFlags.SumType)]
        public partial class QType : IEquatable<QType>, IStructuralEquatable, IComparable<QType>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// Case index shared by QType and its nested case classes. The case classes pass 1, 2,
            /// 3, 5 or 6 to the base constructor, while 0 and 4 belong only to the two shared
            /// instances Qbool and Qreal.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int _tag;
            /// <summary>
            /// Internal, so outside the assembly values come only from Qbool, Qreal and the New*
            /// factories. Each case class supplies its own tag through this constructor.
            /// </summary>
            [DebuggerNonUserCode]
            internal QType(int _tag)
            {
                this._tag = _tag;
            }
            /// <summary>
            /// These numbers must match the base-constructor arguments of the case classes and the
            /// case labels of the switches below. Qreal keeps 4 although it sits between cases that
            /// carry fields.
            /// </summary>
            public static class Tags
            {
                public const int Qbool = 0;
                public const int Qbtv = 1;
                public const int Qnat = 2;
                public const int Qint = 3;
                public const int Qreal = 4;
                public const int Qarr = 5;
                public const int Qtup = 6;
            }
            /// <summary>
            /// Qbool and Qreal are single shared objects, while every New* call builds a fresh
            /// object. Two equal Qint values are therefore usually different references and must be
            /// compared with Equals.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly QType _unique_Qbool = new QType(0);
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            public static QType Qbool => _unique_Qbool;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsQbool => _tag == 0;
            /// <summary>
            /// Builds a new Qbtv holding the option as given. No width is checked, so zero or
            /// negative widths are stored unchanged.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            public static QType NewQbtv(FSharpOption<int> item) => new QType.Qbtv(item);
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsQbtv => _tag == 1;
            /// <summary>
            /// The bound list is compared element by element, so two lists of different length
            /// never make equal types.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
            public static QType NewQnat(FSharpOption<FSharpList<bool>> item) => new QType.Qnat(item);
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsQnat => _tag == 2;
            /// <summary>
            /// Same storage and comparison as Qnat but with a different tag, so a Qnat and a Qint
            /// with the same bound are unequal, and every Qnat sorts before every Qint.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
            public static QType NewQint(FSharpOption<FSharpList<bool>> item) => new QType.Qint(item);
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsQint => _tag == 3;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly QType _unique_Qreal = new QType(4);
            [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
            public static QType Qreal => _unique_Qreal;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsQreal => _tag == 4;
            /// <summary>
            /// The tuple pairs the size with the element type. Equality, hashing and order all go
            /// through the tuple, so the size is compared before the element type.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
            public static QType NewQarr(Tuple<int, QType> item) => new QType.Qarr(item);
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsQarr => _tag == 5;
            /// <summary>
            /// Component types in order. Because the elements are QType values, comparison,
            /// equality and hashing recurse into them, so nested tuples and arrays are handled the
            /// same way.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 6)]
            public static QType NewQtup(FSharpList<QType> item) => new QType.Qtup(item);
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsQtup => _tag == 6;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int Tag => _tag;
            /// <summary>
            /// Called by the DebuggerDisplay attribute, so the debugger shows whatever ToString
            /// returns, without quotes.
            /// </summary>
            [SpecialName, DebuggerNonUserCode]
            internal object __DebugDisplay()
            {
                return ToString();
            }
            /// <summary>
            /// Different cases order by tag difference, so Qbool against Qarr gives 0 - 5 = -5. The
            /// same case compares the stored items with comp, and the field-less Qbool and Qreal
            /// give 0.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                // A non-QType argument throws InvalidCastException here. A null passes the cast
                // and makes this instance compare as greater, giving 1.
                QType that = (QType)obj;
                if (this != null)
                {
                    if (that != null)
                    {
                        int tag = _tag;
                        int tag2 = that._tag;
                        // Cases are compared by tag before any field is touched, so items of
                        // different case classes are never compared with each other.
                        if (tag == tag2)
                        {
                            int num;
                            switch (Tag)
                            {
                                case 1:
                                    {
                                        QType.Qbtv a = (QType.Qbtv)this;
                                        QType.Qbtv b = (QType.Qbtv)that;
                                        // F# generic comparison puts None before Some, so a
                                        // bit-vector without a width sorts below every sized one.
                                        return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<int>>(comp, a.item, b.item);
                                    }
                                case 2:
                                    {
                                        QType.Qnat a = (QType.Qnat)this;
                                        QType.Qnat b = (QType.Qnat)that;
                                        // Bit lists compare element by element with false before
                                        // true, and a shorter list that is a prefix of a longer
                                        // one sorts first.
                                        return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<FSharpList<bool>>>(comp, a.item, b.item);
                                    }
                                case 3:
                                    {
                                        QType.Qint a = (QType.Qint)this;
                                        QType.Qint b = (QType.Qint)that;
                                        return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<FSharpList<bool>>>(comp, a.item, b.item);
                                    }
                                case 5:
                                    {
                                        QType.Qarr a = (QType.Qarr)this;
                                        QType.Qarr b = (QType.Qarr)that;
                                        // Tuple items compare left to right: sizes first, then
                                        // element types only when the sizes are equal, by calling
                                        // back into this method.
                                        return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<int, QType>>(comp, a.item, b.item);
                                    }
                                case 6:
                                    {
                                        QType.Qtup a = (QType.Qtup)this;
                                        QType.Qtup b = (QType.Qtup)that;
                                        return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpList<QType>>(comp, a.item, b.item);
                                    }
                            }
                            // Only Qbool and Qreal get here, and with equal tags and no fields
                            // they are equal.
                            return 0;
                        }
                        return tag - tag2;
                    }
                    return 1;
                }
                return (that != null) ? -1 : 0;
            }
            /// <summary>
            /// The nested items are compared with the F# library's generic comparer.
            /// </summary>
            public int CompareTo(QType obj)
            {
                return CompareTo(obj, LanguagePrimitives.GenericComparer);
            }
            public int CompareTo(object obj)
            {
                return CompareTo((QType)obj);
            }
            /// <summary>
            /// For cases with fields, combines the tag with the item hash. The same comp is passed
            /// down, so nested QType elements hash through this method too.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this != null)
                {
                    int num = 0;
                    switch (Tag)
                    {
                        case 1:
                            {
                                QType.Qbtv a = (QType.Qbtv)this;
                                num = 1;
                                // With num = 1 the mixing term is (1 << 6) + (1 >> 2) = 64, so a
                                // Qbtv hashes to the fixed constant plus its item's hash plus 64.
                                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<int>>(comp, a.item) + ((num << 6) + (num >> 2)));
                                return num;
                            }
                        case 2:
                            {
                                QType.Qnat a = (QType.Qnat)this;
                                num = 2;
                                // For tag 2 the term is (2 << 6) + (2 >> 2) = 128, while a Qint
                                // adds 192. A Qnat and a Qint with the same bound therefore still
                                // hash differently.
                                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<FSharpList<bool>>>(comp, a.item) + ((num << 6) + (num >> 2)));
                                return num;
                            }
                        case 3:
                            {
                                QType.Qint a = (QType.Qint)this;
                                num = 3;
                                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<FSharpList<bool>>>(comp, a.item) + ((num << 6) + (num >> 2)));
                                return num;
                            }
                        case 5:
                            {
                                QType.Qarr a = (QType.Qarr)this;
                                num = 5;
                                // For tag 5 the term is (5 << 6) + (5 >> 2) = 321, added to the
                                // hash of the tuple, which covers both size and element type.
                                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Tuple<int, QType>>(comp, a.item) + ((num << 6) + (num >> 2)));
                                return num;
                            }
                        case 6:
                            {
                                QType.Qtup a = (QType.Qtup)this;
                                num = 6;
                                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpList<QType>>(comp, a.item) + ((num << 6) + (num >> 2)));
                                return num;
                            }
                    }
                    // Qbool and Qreal hash to their tags, 0 and 4.
                    return _tag;
                }
                return 0;
            }
            public sealed override int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }
            /// <summary>
            /// Mirrors CompareTo: tags must match first, and then the items are compared with comp.
            /// The field-less cases are equal on the tag alone, and a null argument gives false.
            /// </summary>
            public bool Equals(QType obj, IEqualityComparer comp)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        if (_tag == obj._tag)
                        {
                            switch (Tag)
                            {
                                case 1:
                                    {
                                        QType.Qbtv a = (QType.Qbtv)this;
                                        QType.Qbtv b = (QType.Qbtv)obj;
                                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<int>>(comp, a.item, b.item);
                                    }
                                case 2:
                                    {
                                        QType.Qnat a = (QType.Qnat)this;
                                        QType.Qnat b = (QType.Qnat)obj;
                                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<FSharpList<bool>>>(comp, a.item, b.item);
                                    }
                                case 3:
                                    {
                                        QType.Qint a = (QType.Qint)this;
                                        QType.Qint b = (QType.Qint)obj;
                                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<FSharpList<bool>>>(comp, a.item, b.item);
                                    }
                                case 5:
                                    {
                                        QType.Qarr a = (QType.Qarr)this;
                                        QType.Qarr b = (QType.Qarr)obj;
                                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<int, QType>>(comp, a.item, b.item);
                                    }
                                case 6:
                                    {
                                        QType.Qtup a = (QType.Qtup)this;
                                        QType.Qtup b = (QType.Qtup)obj;
                                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpList<QType>>(comp, a.item, b.item);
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
            /// An object of another type, or null, gives false rather than an exception, unlike the
            /// CompareTo overloads.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                QType that = obj as QType;
                if (that != null)
                {
                    return Equals(that, comp);
                }
                return false;
            }
            /// <summary>
            /// Goes through the comparer overload using the F# library's ER equality comparer; the
            /// items hold only ints, bools and nested QType values.
            /// </summary>
            public bool Equals(QType obj)
            {
                return Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
            }
            /// <summary>
            /// Delegates to the typed Equals, so values that compare equal here also get equal
            /// results from GetHashCode.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                QType that = obj as QType;
                if (that != null)
                {
                    return Equals(that);
                }
                return false;
            }
            /// <summary>
            /// Case class for tag 1. Its item is read-only and set once in the constructor, so a
            /// value never changes after creation.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class Qbtv : QType
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly FSharpOption<int> item;
                [DebuggerNonUserCode]
                internal Qbtv(FSharpOption<int> item) : base(1)
                {
                    this.item = item;
                }
                [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
                [DebuggerNonUserCode]
                public FSharpOption<int> Item => item;
            }
            /// <summary>
            /// Case class for tag 2; its read-only item is the only state beyond the tag.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class Qnat : QType
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly FSharpOption<FSharpList<bool>> item;
                [DebuggerNonUserCode]
                internal Qnat(FSharpOption<FSharpList<bool>> item) : base(2)
                {
                    this.item = item;
                }
                [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
                [DebuggerNonUserCode]
                public FSharpOption<FSharpList<bool>> Item => item;
            }
            /// <summary>
            /// Case class for tag 3, laid out like Qnat; only the tag passed to the base
            /// constructor differs.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class Qint : QType
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly FSharpOption<FSharpList<bool>> item;
                [DebuggerNonUserCode]
                internal Qint(FSharpOption<FSharpList<bool>> item) : base(3)
                {
                    this.item = item;
                }
                [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
                [DebuggerNonUserCode]
                public FSharpOption<FSharpList<bool>> Item => item;
            }
            /// <summary>
            /// Case class for tag 5. The size is not range-checked, so zero or negative sizes are
            /// stored as given.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class Qarr : QType
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Tuple<int, QType> item;
                [DebuggerNonUserCode]
                internal Qarr(Tuple<int, QType> item) : base(5)
                {
                    this.item = item;
                }
                [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
                [DebuggerNonUserCode]
                public Tuple<int, QType> Item => item;
            }
            /// <summary>
            /// Case class for tag 6. An empty list is accepted and forms a valid value, which
            /// equals any other empty Qtup.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class Qtup : QType
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly FSharpList<QType> item;
                [DebuggerNonUserCode]
                internal Qtup(FSharpList<QType> item) : base(6)
                {
                    this.item = item;
                }
                [CompilationMapping(SourceConstructFlags.Field, 6, 0)]
                [DebuggerNonUserCode]
                public FSharpList<QType> Item => item;
            }
        }
    }
}
