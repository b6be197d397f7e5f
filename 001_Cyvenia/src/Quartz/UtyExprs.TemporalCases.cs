/*
 * Defines the UtyExpr union cases numbered 57 to 74. Each case is a subclass that passes its case
 * number to the UtyExpr constructor and holds one read-only payload. Payloads come in three
 * shapes: a QName with three UtyExpr values (cases 57 to 59), a single UtyExpr (60 to 62 and 69 to
 * 71), or a pair of UtyExpr values (63 to 68 and 72 to 74). Every constructor is internal and
 * stores its argument without checking it. Where an Item property is declared, its
 * CompilationMapping attribute lets F# reflection read that property as field 0 of the matching
 * case.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Microsoft.FSharp.Core;
using static Cyvenia.Core.Names;

namespace Cyvenia.Quartz
{
    public static partial class UtyExprs
    {
        public partial class UtyExpr : IEquatable<UtyExpr>, IStructuralEquatable, IComparable<UtyExpr>, IComparable, IStructuralComparable
        {
            public partial class UtyListConj : UtyExpr
            {
                /// <summary>
                /// Builds case 57 from a single tuple holding a QName and three UtyExpr values. The
                /// argument is stored by reference and is not checked for null, so a null argument
                /// gives a case whose Item is null.
                /// </summary>
                [DebuggerNonUserCode]
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(UtyExpr))]
                internal UtyListConj(Tuple<QName, UtyExpr, UtyExpr, UtyExpr> item)
                    : base(57)
                {
                    // Nothing is copied or validated here. System.Tuple components are read-only,
                    // so the payload can change only if the UtyExpr objects inside it change.
                    this.item = item;
                }

                /// <summary>
                /// The arguments 57 and 0 tell F# reflection that Item is field 0 of union case 57.
                /// The 57 must stay equal to the number passed to base above, or reflection over
                /// the union would pair this property with the wrong case.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 57, 0)]
                [DebuggerNonUserCode]
                public Tuple<QName, UtyExpr, UtyExpr, UtyExpr> Item => item;
            }

            /// <summary>
            /// Case 58 has exactly the same payload shape as case 57, so the two can be told apart
            /// only by class and case number, not by what the tuple holds.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class UtyListDisj : UtyExpr
            {
                /// <summary>
                /// Hidden from the debugger's variable windows, so the payload appears once,
                /// through Item, instead of twice.
                /// </summary>
                [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
                internal readonly Tuple<QName, UtyExpr, UtyExpr, UtyExpr> item;

                /// <summary>
                /// The DynamicDependency attribute makes the trimmer keep UtyExpr's public and
                /// non-public fields and properties whenever this constructor is kept. Without it,
                /// members that are reached only through reflection could be removed.
                /// </summary>
                [DebuggerNonUserCode]
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(UtyExpr))]
                internal UtyListDisj(Tuple<QName, UtyExpr, UtyExpr, UtyExpr> item)
                    : base(58)
                {
                    // Stores the caller's tuple instance as it is, so the same reference later
                    // comes back from Item.
                    this.item = item;
                }

                /// <summary>
                /// Returns the stored tuple itself, not a copy. A ReferenceEquals check against the
                /// constructor argument therefore succeeds.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 58, 0)]
                [DebuggerNonUserCode]
                public Tuple<QName, UtyExpr, UtyExpr, UtyExpr> Item => item;
            }

            /// <summary>
            /// Case 59 is the last of the three cases, 57 to 59, that carry a QName. Every later
            /// case in this file holds only UtyExpr values.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class UtyListSum : UtyExpr
            {
                /// <summary>
                /// Read-only after construction, so each case keeps the payload it was built with
                /// for its whole lifetime.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Tuple<QName, UtyExpr, UtyExpr, UtyExpr> item;

                /// <summary>
                /// Passes 59 to the base constructor. Its CompilationMapping attribute below uses
                /// the same 59.
                /// </summary>
                [DebuggerNonUserCode]
                [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(UtyExpr))]
                internal UtyListSum(Tuple<QName, UtyExpr, UtyExpr, UtyExpr> item)
                    : base(59)
                {
                    this.item = item;
                }

                /// <summary>
                /// Exposes Item1 through Item4 in the order the caller built the tuple. This code
                /// never reorders them.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 59, 0)]
                [DebuggerNonUserCode]
                public Tuple<QName, UtyExpr, UtyExpr, UtyExpr> Item => item;
            }

            /// <summary>
            /// Case 60 begins the single-operand layout. Its payload is one UtyExpr rather than a
            /// tuple, so Item returns the operand directly.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class UtyNext : UtyExpr
            {
                /// <summary>
                /// Holds the operand itself. There is no wrapping tuple to unpack.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly UtyExpr item;

                /// <summary>
                /// A null operand is accepted and stored as null. Any null checks must happen
                /// before this constructor is called.
                /// </summary>
                [DebuggerNonUserCode]
                [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(UtyExpr))]
                internal UtyNext(UtyExpr item)
                    : base(60)
                {
                    this.item = item;
                }

                /// <summary>
                /// Field index 0 of case 60. A single-operand case still numbers its one field from
                /// zero.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 60, 0)]
                [DebuggerNonUserCode]
                public UtyExpr Item => item;
            }

            /// <summary>
            /// Case 61 has the same single-operand layout as case 60, so moving an operand from one
            /// case to the other needs no reshaping.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class UtyAlways : UtyExpr
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly UtyExpr item;

                /// <summary>
                /// Passes 61 to the base constructor. This must match the 61 in the attribute on
                /// Item.
                /// </summary>
                [DebuggerNonUserCode]
                [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(UtyExpr))]
                internal UtyAlways(UtyExpr item)
                    : base(61)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 61, 0)]
                [DebuggerNonUserCode]
                public UtyExpr Item => item;
            }

            /// <summary>
            /// Case 62 is the last of the first run of single-operand cases, 60 to 62.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class UtyEventual : UtyExpr
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly UtyExpr item;

                /// <summary>
                /// Stores the operand under case number 62. The debugger hides the field and shows
                /// it through Item.
                /// </summary>
                [DebuggerNonUserCode]
                [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(UtyExpr))]
                internal UtyEventual(UtyExpr item)
                    : base(62)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 62, 0)]
                [DebuggerNonUserCode]
                public UtyExpr Item => item;
            }

            /// <summary>
            /// Case 63 begins the two-operand cases, which hold a Tuple of two UtyExpr values.
            /// Item1 and Item2 keep whatever order the caller used, and nothing here swaps or
            /// normalises them.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class UtyStrongUntil : UtyExpr
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Tuple<UtyExpr, UtyExpr> item;

                /// <summary>
                /// A pair whose components are null is stored unchanged. Only the tuple reference
                /// itself is kept.
                /// </summary>
                [DebuggerNonUserCode]
                [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(UtyExpr))]
                internal UtyStrongUntil(Tuple<UtyExpr, UtyExpr> item)
                    : base(63)
                {
                    this.item = item;
                }

                /// <summary>
                /// Field 0 of case 63 is the whole pair. F# reflection sees one tuple-valued field,
                /// not two separate fields.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 63, 0)]
                [DebuggerNonUserCode]
                public Tuple<UtyExpr, UtyExpr> Item => item;
            }

            /// <summary>
            /// Case 64 has the same pair layout as case 63 and differs only in class and number.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class UtyStrongBefore : UtyExpr
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Tuple<UtyExpr, UtyExpr> item;

                /// <summary>
                /// Passes 64 to the base constructor.
                /// </summary>
                [DebuggerNonUserCode]
                [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(UtyExpr))]
                internal UtyStrongBefore(Tuple<UtyExpr, UtyExpr> item)
                    : base(64)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 64, 0)]
                [DebuggerNonUserCode]
                public Tuple<UtyExpr, UtyExpr> Item => item;
            }

            /// <summary>
            /// Case 65 has the same pair layout. The number 65 appears both in the base call and in
            /// the mapping attribute.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class UtyStrongWhen : UtyExpr
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Tuple<UtyExpr, UtyExpr> item;

                [DebuggerNonUserCode]
                [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(UtyExpr))]
                internal UtyStrongWhen(Tuple<UtyExpr, UtyExpr> item)
                    : base(65)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 65, 0)]
                [DebuggerNonUserCode]
                public Tuple<UtyExpr, UtyExpr> Item => item;
            }

            /// <summary>
            /// Case 66 continues the pair layout that runs through 68.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class UtyWeakUntil : UtyExpr
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Tuple<UtyExpr, UtyExpr> item;

                /// <summary>
                /// Stores the pair under case number 66.
                /// </summary>
                [DebuggerNonUserCode]
                [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(UtyExpr))]
                internal UtyWeakUntil(Tuple<UtyExpr, UtyExpr> item)
                    : base(66)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 66, 0)]
                [DebuggerNonUserCode]
                public Tuple<UtyExpr, UtyExpr> Item => item;
            }

            /// <summary>
            /// Case 67 has the pair layout, with the same order rules as case 63.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class UtyWeakBefore : UtyExpr
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Tuple<UtyExpr, UtyExpr> item;

                /// <summary>
                /// Passes 67 to the base constructor, matching the attribute on Item.
                /// </summary>
                [DebuggerNonUserCode]
                [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(UtyExpr))]
                internal UtyWeakBefore(Tuple<UtyExpr, UtyExpr> item)
                    : base(67)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 67, 0)]
                [DebuggerNonUserCode]
                public Tuple<UtyExpr, UtyExpr> Item => item;
            }

            /// <summary>
            /// Case 68 ends the first run of pair cases. Case 69 returns to a single operand.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class UtyWeakWhen : UtyExpr
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Tuple<UtyExpr, UtyExpr> item;

                /// <summary>
                /// Stores the pair under case number 68.
                /// </summary>
                [DebuggerNonUserCode]
                [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(UtyExpr))]
                internal UtyWeakWhen(Tuple<UtyExpr, UtyExpr> item)
                    : base(68)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 68, 0)]
                [DebuggerNonUserCode]
                public Tuple<UtyExpr, UtyExpr> Item => item;
            }

            /// <summary>
            /// Case 69 returns to the single-operand layout, which it shares with cases 70 and 71.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class UtyPastAlways : UtyExpr
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly UtyExpr item;

                /// <summary>
                /// Passes 69 to the base constructor. A mismatch with the attribute below would
                /// mislabel this case under reflection.
                /// </summary>
                [DebuggerNonUserCode]
                [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(UtyExpr))]
                internal UtyPastAlways(UtyExpr item)
                    : base(69)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 69, 0)]
                [DebuggerNonUserCode]
                public UtyExpr Item => item;
            }

            /// <summary>
            /// Case 70 has the single-operand layout.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class UtyPastEventual : UtyExpr
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly UtyExpr item;

                [DebuggerNonUserCode]
                [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(UtyExpr))]
                internal UtyPastEventual(UtyExpr item)
                    : base(70)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 70, 0)]
                [DebuggerNonUserCode]
                public UtyExpr Item => item;
            }

            /// <summary>
            /// Case 71 is the last single-operand case in this file.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class UtyPastStrongNext : UtyExpr
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly UtyExpr item;

                /// <summary>
                /// Stores the operand under case number 71.
                /// </summary>
                [DebuggerNonUserCode]
                [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(UtyExpr))]
                internal UtyPastStrongNext(UtyExpr item)
                    : base(71)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 71, 0)]
                [DebuggerNonUserCode]
                public UtyExpr Item => item;
            }

            /// <summary>
            /// Case 72 starts the final run of pair cases, 72 to 74.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class UtyPastStrongUntil : UtyExpr
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Tuple<UtyExpr, UtyExpr> item;

                /// <summary>
                /// Passes 72 to the base constructor.
                /// </summary>
                [DebuggerNonUserCode]
                [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(UtyExpr))]
                internal UtyPastStrongUntil(Tuple<UtyExpr, UtyExpr> item)
                    : base(72)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 72, 0)]
                [DebuggerNonUserCode]
                public Tuple<UtyExpr, UtyExpr> Item => item;
            }

            /// <summary>
            /// Case 73 has the pair layout.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class UtyPastStrongBefore : UtyExpr
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Tuple<UtyExpr, UtyExpr> item;

                /// <summary>
                /// Stores the pair under case number 73.
                /// </summary>
                [DebuggerNonUserCode]
                [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(UtyExpr))]
                internal UtyPastStrongBefore(Tuple<UtyExpr, UtyExpr> item)
                    : base(73)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 73, 0)]
                [DebuggerNonUserCode]
                public Tuple<UtyExpr, UtyExpr> Item => item;
            }

            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(PastStrongWhenCase))]
            public partial class UtyPastStrongWhen : UtyExpr
            {
                /// <summary>
                /// Case 74 holds its pair in this field. The DebuggerTypeProxy on the class makes
                /// the debugger show a PastStrongWhenCase view of the object instead of its raw
                /// fields.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Tuple<UtyExpr, UtyExpr> item;

                /// <summary>
                /// Passes 74, the highest case number in this file, to the base constructor.
                /// </summary>
                [DebuggerNonUserCode]
                [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(UtyExpr))]
                internal UtyPastStrongWhen(Tuple<UtyExpr, UtyExpr> item)
                    : base(74)
                {
                    // Stores the pair without copying it, the same way every other case here
                    // stores its payload.
                    this.item = item;
                }
            }
        }
    }
}
