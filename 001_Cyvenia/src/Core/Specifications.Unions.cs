/*
 * Defines three closed enumerations used by specifications, namely acceptance conditions, fixpoint
 * signs and verification tasks. Each is a sealed class whose cases are singleton objects told
 * apart by an integer tag. The constructor is internal, so code outside the assembly can use only
 * the static case properties. Equality, hashing and ordering all read the tag alone, so order
 * follows declaration position. ToString gives the case name, which the debugger display also
 * uses. The same pattern repeats for each type, so adding a case means changing the Tags
 * constants, a shared instance, an Is property and the ToString switch together.
 */
namespace Cyvenia.Core {
    using System;
    using System.Collections;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using Microsoft.FSharp.Core;

    public static partial class Specifications {
        /// <summary>
        /// Acceptance condition of an omega-automaton. The cases carry no fields: each is one shared instance, read as a static
        /// property, and Tag gives its position in the declaration.
        /// </summary>
        [Serializable]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [CompilationMapping(SourceConstructFlags.SumType)]
        public sealed class AcceptanceType : IEquatable<AcceptanceType>, IStructuralEquatable, IComparable<AcceptanceType>, IComparable, IStructuralComparable {
            /// <summary>
            /// Case index, set at construction and never changed. Equality, hashing, ordering,
            /// ToString and every Is property read only this field, so two instances with the same
            /// tag behave as the same case even if they are different objects.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int _tag;

            /// <summary>
            /// Internal, so code outside the assembly can get values only through the five static
            /// properties. A tag outside 0 to 4 is not rejected here and would print as an empty
            /// string.
            /// </summary>
            [DebuggerNonUserCode]
            internal AcceptanceType(int _tag) {
                this._tag = _tag;
            }

            /// <summary>
            /// Integer constants for switching on Tag. Each must equal the number given to the
            /// matching shared instance and the matching ToString case, so reordering cases means
            /// editing all three places together.
            /// </summary>
            public static class Tags {
                public const int G = 0;
                public const int F = 1;
                public const int GF = 2;
                public const int FG = 3;
                public const int FIN = 4;
            }

            /// <summary>
            /// Built once when the type is initialised and returned by every read of G, so values
            /// taken from the properties can also be compared by reference.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly AcceptanceType _unique_G = new AcceptanceType(0);

            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            public static AcceptanceType G => _unique_G;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsG => this._tag == 0;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly AcceptanceType _unique_F = new AcceptanceType(1);

            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            public static AcceptanceType F => _unique_F;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsF => this._tag == 1;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly AcceptanceType _unique_GF = new AcceptanceType(2);

            [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
            public static AcceptanceType GF => _unique_GF;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsGF => this._tag == 2;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly AcceptanceType _unique_FG = new AcceptanceType(3);

            [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
            public static AcceptanceType FG => _unique_FG;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsFG => this._tag == 3;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly AcceptanceType _unique_FIN = new AcceptanceType(4);

            [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
            public static AcceptanceType FIN => _unique_FIN;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsFIN => this._tag == 4;

            /// <summary>
            /// Position of the case in the declaration, from 0 for G up to 4 for FIN, the same
            /// number as the matching Tags constant.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int Tag => this._tag;

            /// <summary>
            /// Called by the DebuggerDisplay attribute on the class. With the nq specifier the
            /// debugger shows the bare case name, such as GF, without quotes.
            /// </summary>
            [SpecialName, DebuggerNonUserCode]
            internal object __DebugDisplay() {
                return ToString();
            }

            /// <summary>
            /// The case name, as F#'s %A prints a field-less case.
            /// </summary>
            public override string ToString() {
                switch (this._tag) {
                    case 0: return "G";
                    case 1: return "F";
                    case 2: return "GF";
                    case 3: return "FG";
                    case 4: return "FIN";
                }
                // Reached only for a tag outside 0 to 4, which none of the shared instances
                // carries.
                return "";
            }

            /// <summary>
            /// Orders by declaration position using the tag difference. G.CompareTo(FIN) gives 0 -
            /// 4 = -4, so callers may rely only on the sign. A null argument sorts below every case
            /// and gives 1.
            /// </summary>
            public int CompareTo(AcceptanceType obj) {
                if (this != null) {
                    if (obj != null) {
                        return this._tag - obj._tag;
                    }
                    return 1;
                }
                return (obj != null) ? -1 : 0;
            }

            /// <summary>
            /// The cast throws InvalidCastException for an object of another type. A null object
            /// reaches the typed overload and gives 1.
            /// </summary>
            public int CompareTo(object obj) {
                return CompareTo((AcceptanceType)obj);
            }

            /// <summary>
            /// The comparer is not used, since the tag alone decides the order and no case has
            /// fields to compare.
            /// </summary>
            public int CompareTo(object obj, IComparer comp) {
                return CompareTo((AcceptanceType)obj);
            }

            /// <summary>
            /// The hash is the tag itself, so FG hashes to 3 whatever comparer is passed. This
            /// agrees with Equals because both depend only on the tag.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp) {
                return (this != null) ? this._tag : 0;
            }

            public sealed override int GetHashCode() {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// True exactly when both tags match; a null argument is never equal to a case.
            /// </summary>
            public bool Equals(AcceptanceType obj) {
                if (this != null) {
                    return obj != null && this._tag == obj._tag;
                }
                return obj == null;
            }

            /// <summary>
            /// The as-cast turns an object of another type into null, so such an argument gives
            /// false instead of the exception that CompareTo(object) throws.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp) {
                return Equals(obj as AcceptanceType);
            }

            public sealed override bool Equals(object obj) {
                return Equals(obj as AcceptanceType);
            }
        }

        /// <summary>
        /// Sign of a fixpoint equation: least (Mu) or greatest (Nu). The cases carry no fields: each is one shared instance, read as a static
        /// property, and Tag gives its position in the declaration.
        /// </summary>
        [Serializable]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [CompilationMapping(SourceConstructFlags.SumType)]
        public sealed class FixSign : IEquatable<FixSign>, IStructuralEquatable, IComparable<FixSign>, IComparable, IStructuralComparable {
            /// <summary>
            /// Case index with the same role as in AcceptanceType: 0 for Mu, 1 for Nu.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int _tag;

            [DebuggerNonUserCode]
            internal FixSign(int _tag) {
                this._tag = _tag;
            }

            /// <summary>
            /// Mu is 0 and Nu is 1, so in any sort Mu comes before Nu, and Mu.CompareTo(Nu) is -1.
            /// </summary>
            public static class Tags {
                public const int Mu = 0;
                public const int Nu = 1;
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly FixSign _unique_Mu = new FixSign(0);

            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            public static FixSign Mu => _unique_Mu;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsMu => this._tag == 0;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly FixSign _unique_Nu = new FixSign(1);

            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            public static FixSign Nu => _unique_Nu;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNu => this._tag == 1;

            /// <summary>
            /// Upper-case spellings of IsMu and IsNu, as some callers write them.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsMU => this._tag == 0;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNU => this._tag == 1;

            /// <summary>
            /// Reads the same field as both spellings of the Is properties, so IsMu, IsMU and Tag
            /// == Tags.Mu always agree.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int Tag => this._tag;

            [SpecialName, DebuggerNonUserCode]
            internal object __DebugDisplay() {
                return ToString();
            }

            /// <summary>
            /// The case name, as F#'s %A prints a field-less case.
            /// </summary>
            public override string ToString() {
                switch (this._tag) {
                    case 0: return "Mu";
                    case 1: return "Nu";
                }
                // Reached only for a tag other than 0 or 1.
                return "";
            }

            public int CompareTo(FixSign obj) {
                if (this != null) {
                    if (obj != null) {
                        return this._tag - obj._tag;
                    }
                    return 1;
                }
                return (obj != null) ? -1 : 0;
            }

            public int CompareTo(object obj) {
                return CompareTo((FixSign)obj);
            }

            public int CompareTo(object obj, IComparer comp) {
                return CompareTo((FixSign)obj);
            }

            /// <summary>
            /// Mu hashes to 0 and Nu to 1 for any comparer, matching the tag-only Equals.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp) {
                return (this != null) ? this._tag : 0;
            }

            public sealed override int GetHashCode() {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            public bool Equals(FixSign obj) {
                if (this != null) {
                    return obj != null && this._tag == obj._tag;
                }
                return obj == null;
            }

            public bool Equals(object obj, IEqualityComparer comp) {
                return Equals(obj as FixSign);
            }

            public sealed override bool Equals(object obj) {
                return Equals(obj as FixSign);
            }
        }

        /// <summary>
        /// What a specification assertion asks for: prove or disprove for some (E) or all (A) paths. The cases carry no fields: each is one shared instance, read as a static
        /// property, and Tag gives its position in the declaration.
        /// </summary>
        [Serializable]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [CompilationMapping(SourceConstructFlags.SumType)]
        public sealed class VerifTask : IEquatable<VerifTask>, IStructuralEquatable, IComparable<VerifTask>, IComparable, IStructuralComparable {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int _tag;

            [DebuggerNonUserCode]
            internal VerifTask(int _tag) {
                this._tag = _tag;
            }

            /// <summary>
            /// The existential pair takes 0 and 1 and the universal pair takes 2 and 3. Sorting
            /// tasks by this order therefore puts every E task before every A task, with prove
            /// before disprove inside each pair.
            /// </summary>
            public static class Tags {
                public const int ProveE = 0;
                public const int DisProveE = 1;
                public const int ProveA = 2;
                public const int DisProveA = 3;
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly VerifTask _unique_ProveE = new VerifTask(0);

            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            public static VerifTask ProveE => _unique_ProveE;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsProveE => this._tag == 0;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly VerifTask _unique_DisProveE = new VerifTask(1);

            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            public static VerifTask DisProveE => _unique_DisProveE;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsDisProveE => this._tag == 1;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly VerifTask _unique_ProveA = new VerifTask(2);

            [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
            public static VerifTask ProveA => _unique_ProveA;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsProveA => this._tag == 2;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly VerifTask _unique_DisProveA = new VerifTask(3);

            [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
            public static VerifTask DisProveA => _unique_DisProveA;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsDisProveA => this._tag == 3;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int Tag => this._tag;

            [SpecialName, DebuggerNonUserCode]
            internal object __DebugDisplay() {
                return ToString();
            }

            /// <summary>
            /// The case name, as F#'s %A prints a field-less case.
            /// </summary>
            public override string ToString() {
                switch (this._tag) {
                    case 0: return "ProveE";
                    case 1: return "DisProveE";
                    case 2: return "ProveA";
                    case 3: return "DisProveA";
                }
                return "";
            }

            /// <summary>
            /// Tag difference as in the other unions: DisProveA.CompareTo(ProveE) gives 3 - 0 = 3,
            /// and a null argument gives 1.
            /// </summary>
            public int CompareTo(VerifTask obj) {
                if (this != null) {
                    if (obj != null) {
                        return this._tag - obj._tag;
                    }
                    return 1;
                }
                return (obj != null) ? -1 : 0;
            }

            public int CompareTo(object obj) {
                return CompareTo((VerifTask)obj);
            }

            public int CompareTo(object obj, IComparer comp) {
                return CompareTo((VerifTask)obj);
            }

            /// <summary>
            /// ProveE through DisProveA hash to 0 through 3, the same numbers as their tags.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp) {
                return (this != null) ? this._tag : 0;
            }

            public sealed override int GetHashCode() {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            public bool Equals(VerifTask obj) {
                if (this != null) {
                    return obj != null && this._tag == obj._tag;
                }
                return obj == null;
            }

            /// <summary>
            /// An object of another type, or null, gives false rather than an exception.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp) {
                return Equals(obj as VerifTask);
            }

            public sealed override bool Equals(object obj) {
                return Equals(obj as VerifTask);
            }
        }

    }
}
