/*
 * Defines one group of cases of the AbacusInstr type as nested subclasses, each an immutable
 * holder of plain integers: nine three-integer cases tagged 16 to 24 and a two-integer AbcNeg
 * tagged 25, plus accessors for the case tagged 15. Each constructor hands its tag to the
 * AbacusInstr base constructor and copies its arguments into readonly fields, which ItemN
 * properties then expose. The CompilationMapping attribute on each property repeats the case tag
 * and adds the field's zero-based position, the metadata F# reflection (imported here) reads to
 * take cases apart or build them. Debugger attributes hide the raw fields and show each case
 * through __DebugDisplay and a per-case proxy type.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Reflection;
using Microsoft.FSharp.Collections;

namespace Cyvenia.MiniC
{
    public static partial class Types
    {
        public partial class AbacusInstr : IEquatable<AbacusInstr>, IStructuralEquatable, IComparable<AbacusInstr>, IComparable, IStructuralComparable
        {
            public partial class AbcDivIU : AbacusInstr
            {
                /// <summary>
                /// Exposes the field at position 1 of the case tagged 15; the 15 in the mapping
                /// must match that case's tag.
                /// </summary>
                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 15, 1)]
                public int Item2 => item2;

                /// <summary>
                /// Position 2 of the same case, read straight from item3 with no copying or checks.
                /// </summary>
                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 15, 2)]
                public int Item3 => item3;
            }

            /// <summary>
            /// Case tagged 16, holding only three integers; whatever comparison it stands for is
            /// carried out by code that reads these values, not by this class.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(SetLessThanView))]
            [global::System.Runtime.CompilerServices.SpecialName]
            public class SetLessThan : AbacusInstr
            {
                /// <summary>
                /// Hidden from the debugger's field list so each value shows up once, through the
                /// Item properties or the SetLessThanView proxy, rather than twice.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly int item1;

                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly int item2;

                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly int item3;

                /// <summary>
                /// DynamicDependency tells the trimmer to keep every public and non-public field
                /// and property of AbacusInstr whenever this constructor is kept, so reflection
                /// over the base still finds them. The 16 passed to base is this case's tag and
                /// matches the 16 in the mapping attributes below, so renumbering a case means
                /// changing both together.
                /// </summary>
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AbacusInstr))]
                [DebuggerNonUserCode]
                internal SetLessThan(int item1, int item2, int item3)
                    : base(16)
                {
                    // All three fields are readonly, so an instance is fixed once this constructor
                    // returns; different operands need a new instance.
                    this.item1 = item1;
                    this.item2 = item2;
                    this.item3 = item3;
                }

                /// <summary>
                /// Returns the arguments in the order passed: new SetLessThan(5, 6, 7) gives Item1
                /// 5, Item2 6 and Item3 7, and the mapping indexes 0, 1 and 2 follow the same
                /// order.
                /// </summary>
                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 16, 0)]
                public int Item1 => item1;

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 16, 1)]
                public int Item2 => item2;

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 16, 2)]
                public int Item3 => item3;
            }

            /// <summary>
            /// Case tagged 17 with exactly the same field layout as SetLessThan, so the two can be
            /// told apart only by their tag or runtime type, never by their fields.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(SetLessThanUnsignedView))]
            [global::System.Runtime.CompilerServices.SpecialName]
            public class SetLessThanUnsigned : AbacusInstr
            {
                /// <summary>
                /// Hidden for the same reason as in SetLessThan; SetLessThanUnsignedView is the
                /// type the debugger shows instead.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly int item1;

                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly int item2;

                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly int item3;

                /// <summary>
                /// Passing 17 gives this class its own tag; sharing a tag with another case would
                /// make the two impossible to distinguish by tag.
                /// </summary>
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AbacusInstr))]
                [DebuggerNonUserCode]
                internal SetLessThanUnsigned(int item1, int item2, int item3)
                    : base(17)
                {
                    // Stored exactly as given, with no range checks, so negative or out-of-range
                    // integers are accepted unchanged.
                    this.item1 = item1;
                    this.item2 = item2;
                    this.item3 = item3;
                }

                /// <summary>
                /// Mapping index 0 with tag 17; reflection lists this case's fields in index order,
                /// so reordering properties does not change the field order it reports.
                /// </summary>
                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 17, 0)]
                public int Item1 => item1;

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 17, 1)]
                public int Item2 => item2;

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 17, 2)]
                public int Item3 => item3;
            }

            /// <summary>
            /// Case tagged 18; its debugger proxy is SetLessOrEqualView, whose name differs from
            /// the class name, so a search by class name alone will not find it.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(SetLessOrEqualView))]
            [global::System.Runtime.CompilerServices.SpecialName]
            public class SetLessEqualInstruction : AbacusInstr
            {
                /// <summary>
                /// Raw storage kept out of the debugger view; the property Item1 is the supported
                /// way to read it.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly int item1;

                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly int item2;

                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly int item3;

                /// <summary>
                /// Tag 18 goes to the base constructor; being internal, the constructor cannot be
                /// called from outside this assembly.
                /// </summary>
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AbacusInstr))]
                [DebuggerNonUserCode]
                internal SetLessEqualInstruction(int item1, int item2, int item3)
                    : base(18)
                {
                    // Fields are assigned in parameter order, so item1 always holds the first
                    // constructor argument.
                    this.item1 = item1;
                    this.item2 = item2;
                    this.item3 = item3;
                }

                /// <summary>
                /// Zero-based: index 0 here is the first of the three fields of case 18.
                /// </summary>
                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 18, 0)]
                public int Item1 => item1;

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 18, 1)]
                public int Item2 => item2;

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 18, 2)]
                public int Item3 => item3;
            }

            /// <summary>
            /// Case tagged 19, laid out like case 18 but carrying its own tag and its own proxy,
            /// SetLessOrEqualUnsignedView.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(SetLessOrEqualUnsignedView))]
            [global::System.Runtime.CompilerServices.SpecialName]
            public class SetLessEqualUnsignedInstruction : AbacusInstr
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly int item1;

                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly int item2;

                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly int item3;

                /// <summary>
                /// Base tag 19, matching the mapping attributes on Item1 to Item3 below.
                /// </summary>
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AbacusInstr))]
                [DebuggerNonUserCode]
                internal SetLessEqualUnsignedInstruction(int item1, int item2, int item3)
                    : base(19)
                {
                    // Each of the three assignments is needed; a field left unset would keep its
                    // default of zero for the life of the instance.
                    this.item1 = item1;
                    this.item2 = item2;
                    this.item3 = item3;
                }

                /// <summary>
                /// Mapping (19, 0): tag 19, first field.
                /// </summary>
                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 19, 0)]
                public int Item1 => item1;

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 19, 1)]
                public int Item2 => item2;

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 19, 2)]
                public int Item3 => item3;
            }

            /// <summary>
            /// Case tagged 20, shown in the debugger through the SeqCase proxy type.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(SeqCase))]
            [global::System.Runtime.CompilerServices.SpecialName]
            public class AbcSeq : AbacusInstr
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly int item1;

                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly int item2;

                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly int item3;

                /// <summary>
                /// Tag 20; the trimming hint is the same as on the other constructors in this group
                /// and keeps the base members reachable by reflection.
                /// </summary>
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AbacusInstr))]
                [DebuggerNonUserCode]
                internal AbcSeq(int item1, int item2, int item3)
                    : base(20)
                {
                    // Stores the three operands unchanged; no two of them are required to differ,
                    // so the same integer may be passed more than once.
                    this.item1 = item1;
                    this.item2 = item2;
                    this.item3 = item3;
                }

                /// <summary>
                /// Mapping (20, 0); Item2 and Item3 follow with indexes 1 and 2.
                /// </summary>
                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 20, 0)]
                public int Item1 => item1;

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 20, 1)]
                public int Item2 => item2;

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 20, 2)]
                public int Item3 => item3;
            }

            /// <summary>
            /// Case tagged 21, three integers, shown through SetNotEqualView.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(SetNotEqualView))]
            [global::System.Runtime.CompilerServices.SpecialName]
            public class SetNotEqual : AbacusInstr
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly int item1;

                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly int item2;

                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly int item3;

                /// <summary>
                /// Tag 21 is passed once here and cannot change afterwards, so this class's tag
                /// stays the same for its whole life.
                /// </summary>
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AbacusInstr))]
                [DebuggerNonUserCode]
                internal SetNotEqual(int item1, int item2, int item3)
                    : base(21)
                {
                    // Readonly assignments allowed only inside the constructor.
                    this.item1 = item1;
                    this.item2 = item2;
                    this.item3 = item3;
                }

                /// <summary>
                /// First field of case 21.
                /// </summary>
                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 21, 0)]
                public int Item1 => item1;

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 21, 1)]
                public int Item2 => item2;

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 21, 2)]
                public int Item3 => item3;
            }

            /// <summary>
            /// Case tagged 22 with the AndCase debugger proxy; same three-integer layout as the
            /// cases before it.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(AndCase))]
            [global::System.Runtime.CompilerServices.SpecialName]
            public class AbcAnd : AbacusInstr
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly int item1;

                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly int item2;

                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly int item3;

                /// <summary>
                /// Base tag 22.
                /// </summary>
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AbacusInstr))]
                [DebuggerNonUserCode]
                internal AbcAnd(int item1, int item2, int item3)
                    : base(22)
                {
                    // Values are copied in as given, with nothing in this class validating them.
                    this.item1 = item1;
                    this.item2 = item2;
                    this.item3 = item3;
                }

                /// <summary>
                /// Mapping index 0 of tag 22.
                /// </summary>
                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 22, 0)]
                public int Item1 => item1;

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 22, 1)]
                public int Item2 => item2;

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 22, 2)]
                public int Item3 => item3;
            }

            /// <summary>
            /// Case tagged 23, shown through BitOrView.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(BitOrView))]
            [global::System.Runtime.CompilerServices.SpecialName]
            public class BitOr : AbacusInstr
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly int item1;

                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly int item2;

                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly int item3;

                /// <summary>
                /// Tag 23 is passed to the base constructor; keep it in step with the 23 in the
                /// mappings below.
                /// </summary>
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AbacusInstr))]
                [DebuggerNonUserCode]
                internal BitOr(int item1, int item2, int item3)
                    : base(23)
                {
                    // Operands are stored in the same order they are passed.
                    this.item1 = item1;
                    this.item2 = item2;
                    this.item3 = item3;
                }

                /// <summary>
                /// First field of case 23.
                /// </summary>
                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 23, 0)]
                public int Item1 => item1;

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 23, 1)]
                public int Item2 => item2;

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 23, 2)]
                public int Item3 => item3;
            }

            /// <summary>
            /// Case tagged 24, the last of the three-integer cases here, shown through the XorCase
            /// proxy.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(XorCase))]
            [global::System.Runtime.CompilerServices.SpecialName]
            public class AbcXor : AbacusInstr
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly int item1;

                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly int item2;

                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly int item3;

                /// <summary>
                /// Base tag 24.
                /// </summary>
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AbacusInstr))]
                [DebuggerNonUserCode]
                internal AbcXor(int item1, int item2, int item3)
                    : base(24)
                {
                    // Assigns the three readonly fields; after this the instance cannot change.
                    this.item1 = item1;
                    this.item2 = item2;
                    this.item3 = item3;
                }

                /// <summary>
                /// Mapping (24, 0); tags and indexes continue the pattern of every earlier case.
                /// </summary>
                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 24, 0)]
                public int Item1 => item1;

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 24, 1)]
                public int Item2 => item2;

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 24, 2)]
                public int Item3 => item3;
            }

            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(AbcNegDebugView))]
            [global::System.Runtime.CompilerServices.SpecialName]
            public partial class AbcNeg : AbacusInstr
            {
                /// <summary>
                /// AbcNeg, tagged 25, holds two integers rather than three, so code that treats
                /// cases 16 to 24 alike by reading Item3 cannot handle this case the same way.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly int item1;

                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly int item2;

                /// <summary>
                /// Takes two arguments and passes tag 25, one past the last three-integer case.
                /// </summary>
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AbacusInstr))]
                [DebuggerNonUserCode]
                internal AbcNeg(int item1, int item2)
                    : base(25)
                {
                    // item1 gets the first argument and item2 the second; there is no third field
                    // to set.
                    this.item1 = item1;
                    this.item2 = item2;
                }

                /// <summary>
                /// Mapping (25, 0) marks the first of this case's two fields.
                /// </summary>
                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 25, 0)]
                public int Item1 => item1;
            }
        }
    }
}
