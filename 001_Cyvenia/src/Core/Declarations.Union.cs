// Union surface generated from the case list (Tags, New*/static cases, Is*, case classes with
// item fields, structural equality, hashing and order); the functions stand in Declarations.cs.
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace Cyvenia.Core
{
    public static partial class Declarations
    {
        /// <summary>
        /// Direction of a declared variable: interface input/output/inout, local variable, or control-flow label.
        /// </summary>
        [Serializable]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [CompilationMapping(SourceConstructFlags.SumType)]
        public sealed partial class Flow : IEquatable<Flow>, IStructuralEquatable, IComparable<Flow>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// Case index and the only state of a Flow value. No case carries data, so equality,
            /// hashing and order all reduce to this number.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int _tag;
            /// <summary>
            /// Internal constructor. The five static fields below are the instances that the union
            /// hands out, one per tag.
            /// </summary>
            [DebuggerNonUserCode]
            internal Flow(int _tag)
            {
                this._tag = _tag;
            }
            /// <summary>
            /// Tag values in case order. CompareTo orders flows by them, so Input sorts first and
            /// Label last.
            /// </summary>
            public static class Tags
            {
                public const int Input = 0;
                public const int Output = 1;
                public const int InOut = 2;
                public const int LocVar = 3;
                public const int Label = 4;
            }
            /// <summary>
            /// Each case has one shared instance, created in the static initializer and returned by
            /// its case property. Another instance with the same tag can come only from code in
            /// this assembly calling the constructor, and it still compares equal by tag.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly Flow _unique_Input = new Flow(0);
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            public static Flow Input => _unique_Input;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsInput => _tag == 0;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly Flow _unique_Output = new Flow(1);
            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            public static Flow Output => _unique_Output;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsOutput => _tag == 1;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly Flow _unique_InOut = new Flow(2);
            [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
            public static Flow InOut => _unique_InOut;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsInOut => _tag == 2;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly Flow _unique_LocVar = new Flow(3);
            [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
            public static Flow LocVar => _unique_LocVar;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsLocVar => _tag == 3;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly Flow _unique_Label = new Flow(4);
            [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
            public static Flow Label => _unique_Label;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsLabel => _tag == 4;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int Tag => _tag;
            /// <summary>
            /// DebuggerDisplay target; returns ToString's text.
            /// </summary>
            [SpecialName, DebuggerNonUserCode]
            internal object __DebugDisplay()
            {
                return ToString();
            }
            /// <summary>
            /// With no item to compare, equal tags give 0 and different tags give their difference;
            /// for example, Output (1) against Label (4) gives -3. comp is not consulted, and a
            /// non-Flow argument throws InvalidCastException at the cast.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                Flow that = (Flow)obj;
                if (this != null)
                {
                    if (that != null)
                    {
                        int tag = _tag;
                        int tag2 = that._tag;
                        if (tag == tag2)
                        {
                            return 0;
                        }
                        // Tags lie in 0 to 4, so the difference stays within -4 to 4.
                        return tag - tag2;
                    }
                    // A non-null flow sorts after null.
                    return 1;
                }
                return (that != null) ? -1 : 0;
            }
            public int CompareTo(Flow obj)
            {
                return CompareTo(obj, LanguagePrimitives.GenericComparer);
            }
            public int CompareTo(object obj)
            {
                return CompareTo((Flow)obj);
            }
            /// <summary>
            /// The hash is the tag itself, from Input 0 up to Label 4, whatever comparer is passed.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this != null)
                {
                    int num = 0;
                    return _tag;
                }
                return 0;
            }
            /// <summary>
            /// Sealed; the object hash goes through the structural overload and gives the same tag
            /// value.
            /// </summary>
            public sealed override int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }
            /// <summary>
            /// Two flows are equal exactly when their tags match; a null obj gives false.
            /// </summary>
            public bool Equals(Flow obj, IEqualityComparer comp)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        if (_tag == obj._tag)
                        {
                            return true;
                        }
                        return false;
                    }
                    return false;
                }
                return obj == null;
            }
            /// <summary>
            /// A null or non-Flow object gives false rather than throwing.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                Flow that = obj as Flow;
                if (that != null)
                {
                    return Equals(that, comp);
                }
                return false;
            }
            /// <summary>
            /// Passes the ER comparer, which the tag test below ignores.
            /// </summary>
            public bool Equals(Flow obj)
            {
                return Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
            }
            /// <summary>
            /// Object equality used by collections, with the same tag test as above.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                Flow that = obj as Flow;
                if (that != null)
                {
                    return Equals(that);
                }
                return false;
            }
        }

        /// <summary>
        /// Storage class of a declared variable: event (no memory), memorized, or continuous (hybrid).
        /// </summary>
        [Serializable]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [CompilationMapping(SourceConstructFlags.SumType)]
        public sealed partial class Storage : IEquatable<Storage>, IStructuralEquatable, IComparable<Storage>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// Only state of a Storage value, as for Flow: the three cases carry no data, so the
            /// tag drives equality, hash and order.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int _tag;
            [DebuggerNonUserCode]
            internal Storage(int _tag)
            {
                this._tag = _tag;
            }
            /// <summary>
            /// Case order Event, Memorized, Continuous sets the sort order, so Event sorts before
            /// Continuous, with CompareTo giving 0 - 2 = -2.
            /// </summary>
            public static class Tags
            {
                public const int Event = 0;
                public const int Memorized = 1;
                public const int Continuous = 2;
            }
            /// <summary>
            /// One shared instance per case, created in the static initializer and returned by the
            /// case property.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly Storage _unique_Event = new Storage(0);
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            public static Storage Event => _unique_Event;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsEvent => _tag == 0;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly Storage _unique_Memorized = new Storage(1);
            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            public static Storage Memorized => _unique_Memorized;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsMemorized => _tag == 1;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly Storage _unique_Continuous = new Storage(2);
            [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
            public static Storage Continuous => _unique_Continuous;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsContinuous => _tag == 2;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int Tag => _tag;
            [SpecialName, DebuggerNonUserCode]
            internal object __DebugDisplay()
            {
                return ToString();
            }
            /// <summary>
            /// Same tag-only ordering as Flow. Tags lie in 0 to 2, so results stay within -2 to 2,
            /// and a non-Storage argument throws at the cast.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                Storage that = (Storage)obj;
                if (this != null)
                {
                    if (that != null)
                    {
                        int tag = _tag;
                        int tag2 = that._tag;
                        if (tag == tag2)
                        {
                            return 0;
                        }
                        return tag - tag2;
                    }
                    // A non-null storage sorts after null.
                    return 1;
                }
                return (that != null) ? -1 : 0;
            }
            public int CompareTo(Storage obj)
            {
                return CompareTo(obj, LanguagePrimitives.GenericComparer);
            }
            public int CompareTo(object obj)
            {
                return CompareTo((Storage)obj);
            }
            /// <summary>
            /// The hash equals the tag: Event 0, Memorized 1, Continuous 2.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this != null)
                {
                    int num = 0;
                    return _tag;
                }
                return 0;
            }
            /// <summary>
            /// Sealed object hash, taken through the structural overload.
            /// </summary>
            public sealed override int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }
            /// <summary>
            /// Equal exactly when the tags match; a null obj gives false.
            /// </summary>
            public bool Equals(Storage obj, IEqualityComparer comp)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        if (_tag == obj._tag)
                        {
                            return true;
                        }
                        return false;
                    }
                    return false;
                }
                return obj == null;
            }
            /// <summary>
            /// A null or non-Storage object gives false.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                Storage that = obj as Storage;
                if (that != null)
                {
                    return Equals(that, comp);
                }
                return false;
            }
            /// <summary>
            /// The comparer argument does not affect the tag test.
            /// </summary>
            public bool Equals(Storage obj)
            {
                return Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
            }
            /// <summary>
            /// Used by collections; gives the same result as the typed Equals for Storage arguments
            /// and false otherwise.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                Storage that = obj as Storage;
                if (that != null)
                {
                    return Equals(that);
                }
                return false;
            }
        }
    }
}
