// Union surface generated from the case list (Tags, New*/static cases, Is*, case classes with
// item fields, structural equality, hashing and order); the functions stand in Names.cs.
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace Cyvenia.Core
{
    public static partial class Names
    {
        /// <summary>
        /// Qualified names: an interned base name, possibly wrapped by the package, generic, instance, incarnation, derivation or type-map that introduced it.
        /// </summary>
        [Serializable]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [CompilationMapping(SourceConstructFlags.SumType)]
        public abstract partial class QName : IEquatable<QName>, IStructuralEquatable, IComparable<QName>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// Identifies which of the seven cases this is, 0 to 6 as in Tags. Each case class
            /// constructor sets it once, and Tag, the Is* properties and every switch below read
            /// it.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int _tag;
            /// <summary>
            /// Internal, so only the nested case classes and this assembly can derive from QName,
            /// each passing its own fixed tag.
            /// </summary>
            [DebuggerNonUserCode]
            internal QName(int _tag)
            {
                // Never reassigned after construction, so a name keeps its case for life.
                this._tag = _tag;
            }
            /// <summary>
            /// CompareTo orders names of different cases by the difference of these numbers, so the
            /// order of the constants is also the sort order between cases.
            /// </summary>
            public static class Tags
            {
                public const int BasicName = 0;
                public const int PackagedName = 1;
                public const int GenericName = 2;
                public const int InstancedName = 3;
                public const int IncarnatedName = 4;
                public const int DerivedName = 5;
                public const int TypemapName = 6;
            }
            /// <summary>
            /// The case constructors are internal, so code outside the assembly builds names only
            /// through these New* factories.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            public static QName NewBasicName(int item) => new QName.BasicName(item);
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsBasicName => _tag == 0;
            /// <summary>
            /// Both the int list and the int take part in equality, hashing and order.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            public static QName NewPackagedName(FSharpList<int> item1, int item2) => new QName.PackagedName(item1, item2);
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsPackagedName => _tag == 1;
            /// <summary>
            /// GenericName, InstancedName, IncarnatedName and DerivedName have the same shape, an
            /// int paired with an inner QName, and differ only in tag. Equal payloads under
            /// different cases are therefore still unequal names.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
            public static QName NewGenericName(Tuple<int, QName> item) => new QName.GenericName(item);
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsGenericName => _tag == 2;
            [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
            public static QName NewInstancedName(Tuple<int, QName> item) => new QName.InstancedName(item);
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsInstancedName => _tag == 3;
            [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
            public static QName NewIncarnatedName(Tuple<int, QName> item) => new QName.IncarnatedName(item);
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsIncarnatedName => _tag == 4;
            [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
            public static QName NewDerivedName(Tuple<int, QName> item) => new QName.DerivedName(item);
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsDerivedName => _tag == 5;
            /// <summary>
            /// Comparing and hashing this case also relies on the structural comparison and hashing
            /// of Types.QType.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 6)]
            public static QName NewTypemapName(Tuple<int, Types.QType, QName> item) => new QName.TypemapName(item);
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsTypemapName => _tag == 6;
            /// <summary>
            /// Same value as the field; the switches below branch on it.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int Tag => _tag;
            /// <summary>
            /// Backs the DebuggerDisplay attribute on QName and on each case class, so the debugger
            /// shows what ToString returns.
            /// </summary>
            [SpecialName, DebuggerNonUserCode]
            internal object __DebugDisplay()
            {
                return ToString();
            }
            /// <summary>
            /// Orders first by case tag, then by payload within one case. obj is cast directly, so
            /// a non-QName argument throws InvalidCastException. comp is handed down into nested
            /// list, tuple and name comparisons.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                QName that = (QName)obj;
                if (this != null)
                {
                    if (that != null)
                    {
                        int tag = _tag;
                        int tag2 = that._tag;
                        // Same case: compare payloads. Different cases skip to tag - tag2.
                        if (tag == tag2)
                        {
                            int num;
                            switch (Tag)
                            {
                                case 0:
                                    {
                                        QName.BasicName a = (QName.BasicName)this;
                                        QName.BasicName b = (QName.BasicName)that;
                                        // Yields -1, 0 or 1 without subtracting the ints, a
                                        // subtraction that could overflow. For example, items 3
                                        // and 7 give 0 - 1 = -1.
                                        return ((a.item > b.item) ? 1 : 0) - ((a.item < b.item) ? 1 : 0);
                                    }
                                case 1:
                                    {
                                        QName.PackagedName a = (QName.PackagedName)this;
                                        QName.PackagedName b = (QName.PackagedName)that;
                                        // The list decides first, element by element as F# lists
                                        // compare. item2 only breaks ties.
                                        num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpList<int>>(comp, a.item1, b.item1);
                                        if (num != 0) return num;
                                        return ((a.item2 > b.item2) ? 1 : 0) - ((a.item2 < b.item2) ? 1 : 0);
                                    }
                                case 2:
                                    {
                                        QName.GenericName a = (QName.GenericName)this;
                                        QName.GenericName b = (QName.GenericName)that;
                                        // Tuple comparison checks the int first and only on a tie
                                        // recurses into the inner QName through this same method.
                                        return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<int, QName>>(comp, a.item, b.item);
                                    }
                                case 3:
                                    {
                                        QName.InstancedName a = (QName.InstancedName)this;
                                        QName.InstancedName b = (QName.InstancedName)that;
                                        return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<int, QName>>(comp, a.item, b.item);
                                    }
                                case 4:
                                    {
                                        QName.IncarnatedName a = (QName.IncarnatedName)this;
                                        QName.IncarnatedName b = (QName.IncarnatedName)that;
                                        return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<int, QName>>(comp, a.item, b.item);
                                    }
                                case 5:
                                    {
                                        QName.DerivedName a = (QName.DerivedName)this;
                                        QName.DerivedName b = (QName.DerivedName)that;
                                        return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<int, QName>>(comp, a.item, b.item);
                                    }
                                case 6:
                                    {
                                        QName.TypemapName a = (QName.TypemapName)this;
                                        QName.TypemapName b = (QName.TypemapName)that;
                                        return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<int, Types.QType, QName>>(comp, a.item, b.item);
                                    }
                            }
                            // Not reached for the tags the case classes set.
                            return 0;
                        }
                        // Tags lie in 0 to 6, so the difference cannot overflow. A BasicName (0)
                        // against a TypemapName (6) gives -6, so the BasicName sorts first.
                        return tag - tag2;
                    }
                    // A non-null name sorts after null.
                    return 1;
                }
                return (that != null) ? -1 : 0;
            }
            /// <summary>
            /// Uses the F# generic comparer, which the nested comparisons then receive.
            /// </summary>
            public int CompareTo(QName obj)
            {
                return CompareTo(obj, LanguagePrimitives.GenericComparer);
            }
            /// <summary>
            /// A null argument is handled as in the comparer overload, and a non-QName argument
            /// throws at the cast.
            /// </summary>
            public int CompareTo(object obj)
            {
                return CompareTo((QName)obj);
            }
            /// <summary>
            /// Starts from the tag and mixes each payload hash into it with shifts and an additive
            /// constant. Equal payloads of different cases therefore usually hash differently.
            /// Equal names share tag and payloads, so they always get equal hashes, as Equals
            /// requires.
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
                                QName.BasicName a = (QName.BasicName)this;
                                num = 0;
                                // For item 5: num = -1640531527 + (5 + (0 << 6) + (0 >> 2)) =
                                // -1640531522.
                                num = -1640531527 + (a.item + ((num << 6) + (num >> 2)));
                                return num;
                            }
                        case 1:
                            {
                                QName.PackagedName a = (QName.PackagedName)this;
                                num = 1;
                                // With num = 1 the shift term is 64 + 0, so this step gives
                                // -1640531527 + item2 + 64. The list's hash is then mixed in the
                                // same way on top of that result.
                                num = -1640531527 + (a.item2 + ((num << 6) + (num >> 2)));
                                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpList<int>>(comp, a.item1) + ((num << 6) + (num >> 2)));
                                return num;
                            }
                        case 2:
                            {
                                QName.GenericName a = (QName.GenericName)this;
                                num = 2;
                                // The tuple's hash covers both the int and the inner name,
                                // recursing through this method with the same comparer.
                                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Tuple<int, QName>>(comp, a.item) + ((num << 6) + (num >> 2)));
                                return num;
                            }
                        case 3:
                            {
                                QName.InstancedName a = (QName.InstancedName)this;
                                num = 3;
                                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Tuple<int, QName>>(comp, a.item) + ((num << 6) + (num >> 2)));
                                return num;
                            }
                        case 4:
                            {
                                QName.IncarnatedName a = (QName.IncarnatedName)this;
                                num = 4;
                                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Tuple<int, QName>>(comp, a.item) + ((num << 6) + (num >> 2)));
                                return num;
                            }
                        case 5:
                            {
                                QName.DerivedName a = (QName.DerivedName)this;
                                num = 5;
                                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Tuple<int, QName>>(comp, a.item) + ((num << 6) + (num >> 2)));
                                return num;
                            }
                        case 6:
                            {
                                QName.TypemapName a = (QName.TypemapName)this;
                                num = 6;
                                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Tuple<int, Types.QType, QName>>(comp, a.item) + ((num << 6) + (num >> 2)));
                                return num;
                            }
                    }
                    // Reached only for a tag outside 0 to 6, which no case class sets.
                    return _tag;
                }
                return 0;
            }
            /// <summary>
            /// Sealed so case classes cannot override it apart from Equals(object) below. Uses the
            /// F# generic equality comparer.
            /// </summary>
            public sealed override int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }
            /// <summary>
            /// Two names are equal only when the tags match and every payload field is equal. comp
            /// is passed to nested list and tuple equality, which recurse into inner names.
            /// </summary>
            public bool Equals(QName obj, IEqualityComparer comp)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        // Different cases are never equal, even with identical payloads.
                        if (_tag == obj._tag)
                        {
                            switch (Tag)
                            {
                                case 0:
                                    {
                                        QName.BasicName a = (QName.BasicName)this;
                                        QName.BasicName b = (QName.BasicName)obj;
                                        return a.item == b.item;
                                    }
                                case 1:
                                    {
                                        QName.PackagedName a = (QName.PackagedName)this;
                                        QName.PackagedName b = (QName.PackagedName)obj;
                                        // Short-circuits, so item2 is checked only when the lists
                                        // are equal.
                                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpList<int>>(comp, a.item1, b.item1) && a.item2 == b.item2;
                                    }
                                case 2:
                                    {
                                        QName.GenericName a = (QName.GenericName)this;
                                        QName.GenericName b = (QName.GenericName)obj;
                                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<int, QName>>(comp, a.item, b.item);
                                    }
                                case 3:
                                    {
                                        QName.InstancedName a = (QName.InstancedName)this;
                                        QName.InstancedName b = (QName.InstancedName)obj;
                                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<int, QName>>(comp, a.item, b.item);
                                    }
                                case 4:
                                    {
                                        QName.IncarnatedName a = (QName.IncarnatedName)this;
                                        QName.IncarnatedName b = (QName.IncarnatedName)obj;
                                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<int, QName>>(comp, a.item, b.item);
                                    }
                                case 5:
                                    {
                                        QName.DerivedName a = (QName.DerivedName)this;
                                        QName.DerivedName b = (QName.DerivedName)obj;
                                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<int, QName>>(comp, a.item, b.item);
                                    }
                                case 6:
                                    {
                                        QName.TypemapName a = (QName.TypemapName)this;
                                        QName.TypemapName b = (QName.TypemapName)obj;
                                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<int, Types.QType, QName>>(comp, a.item, b.item);
                                    }
                            }
                            // Not reached for the tags the case classes set.
                            return true;
                        }
                        return false;
                    }
                    return false;
                }
                // Reached only if this were null; it is then equal only to null.
                return obj == null;
            }
            /// <summary>
            /// Any non-QName argument, null included, is unequal.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                QName that = obj as QName;
                if (that != null)
                {
                    return Equals(that, comp);
                }
                return false;
            }
            /// <summary>
            /// Uses the F# equivalence-relation comparer, under which nested floating-point NaN
            /// counts as equal to itself.
            /// </summary>
            public bool Equals(QName obj)
            {
                return Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
            }
            /// <summary>
            /// Routes through Equals(QName), so Dictionary and HashSet keys see the same equality
            /// as typed callers.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                QName that = obj as QName;
                if (that != null)
                {
                    return Equals(that);
                }
                return false;
            }
            /// <summary>
            /// The case with tag 0; its single int payload is compared, hashed and tested for
            /// equality by value.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class BasicName : QName
            {
                /// <summary>
                /// Readonly, so the name cannot change after construction and its hash stays stable
                /// while it is a dictionary key.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly int item;
                /// <summary>
                /// Passes tag 0, matching Tags.BasicName. Each case constructor's base argument
                /// must equal its Tags constant, or the Is* properties, the casts in the switches
                /// and the ordering all break.
                /// </summary>
                [DebuggerNonUserCode]
                internal BasicName(int item) : base(0)
                {
                    this.item = item;
                }
                [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
                [DebuggerNonUserCode]
                public int Item => item;
            }
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class PackagedName : QName
            {
                /// <summary>
                /// Compared before item2, but mixed into the hash after it.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly FSharpList<int> item1;
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly int item2;
                [DebuggerNonUserCode]
                internal PackagedName(FSharpList<int> item1, int item2) : base(1)
                {
                    this.item1 = item1;
                    this.item2 = item2;
                }
                [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
                [DebuggerNonUserCode]
                public FSharpList<int> Item1 => item1;
                [CompilationMapping(SourceConstructFlags.Field, 1, 1)]
                [DebuggerNonUserCode]
                public int Item2 => item2;
            }
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class GenericName : QName
            {
                /// <summary>
                /// The int and the inner QName; nesting these cases builds a chain that equality,
                /// hashing and order walk recursively.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Tuple<int, QName> item;
                [DebuggerNonUserCode]
                internal GenericName(Tuple<int, QName> item) : base(2)
                {
                    this.item = item;
                }
                [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
                [DebuggerNonUserCode]
                public Tuple<int, QName> Item => item;
            }
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class InstancedName : QName
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Tuple<int, QName> item;
                [DebuggerNonUserCode]
                internal InstancedName(Tuple<int, QName> item) : base(3)
                {
                    this.item = item;
                }
                [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
                [DebuggerNonUserCode]
                public Tuple<int, QName> Item => item;
            }
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class IncarnatedName : QName
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Tuple<int, QName> item;
                [DebuggerNonUserCode]
                internal IncarnatedName(Tuple<int, QName> item) : base(4)
                {
                    this.item = item;
                }
                [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
                [DebuggerNonUserCode]
                public Tuple<int, QName> Item => item;
            }
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class DerivedName : QName
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Tuple<int, QName> item;
                [DebuggerNonUserCode]
                internal DerivedName(Tuple<int, QName> item) : base(5)
                {
                    this.item = item;
                }
                [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
                [DebuggerNonUserCode]
                public Tuple<int, QName> Item => item;
            }
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class TypemapName : QName
            {
                /// <summary>
                /// Compared component by component: the int, then the QType, then the inner name.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Tuple<int, Types.QType, QName> item;
                /// <summary>
                /// Passes tag 6, matching Tags.TypemapName, which the Is* property and the switch
                /// cases rely on.
                /// </summary>
                [DebuggerNonUserCode]
                internal TypemapName(Tuple<int, Types.QType, QName> item) : base(6)
                {
                    this.item = item;
                }
                [CompilationMapping(SourceConstructFlags.Field, 6, 0)]
                [DebuggerNonUserCode]
                public Tuple<int, Types.QType, QName> Item => item;
            }
        }
    }
}
