/*
 * Defines a run of cases of the AbacusInstr union: AbcShift through BranchIfNonZeroInstruction
 * (case numbers 26 to 37), plus the Item2 property of AbcNeg (case 25). Each case is a nested
 * subclass that passes its own case number to the AbacusInstr base constructor and keeps its int
 * operands in readonly fields, which only its internal constructor sets. It exposes those operands
 * through get-only Item properties whose CompilationMapping attributes repeat the case number
 * together with a zero-based field index, so F# reflection can pair each property with the right
 * case field. Debugger attributes hide the raw fields and show each value through a per-case view
 * type and the __DebugDisplay method. DynamicDependency keeps AbacusInstr's fields and properties
 * from being trimmed away. A case value cannot be changed after construction; a different operand
 * needs a new instance.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Cyvenia.MiniC;
using Microsoft.FSharp.Core;

namespace Cyvenia.MiniC
{
    public static partial class Types
    {
        public partial class AbacusInstr : IEquatable<AbacusInstr>, IComparable<AbacusInstr>, IComparable, IStructuralEquatable, IStructuralComparable
        {
            public partial class AbcNeg : AbacusInstr
            {
                /// <summary>
                /// Marks Item2 as field index 1 of union case 25, so F# reflection reads it as the
                /// second operand of AbcNeg. The case number must stay equal to the number AbcNeg
                /// passes to the AbacusInstr base constructor, or reflection will pair the property
                /// with the wrong case.
                /// </summary>
                [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 25, 1)]
                [DebuggerNonUserCode]
                public int Item2
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        // Returns the stored operand unchanged. The property has no setter, so the
                        // value fixed at construction is the only one a caller ever sees.
                        return item2;
                    }
                }
            }

            /// <summary>
            /// Serializable lets runtime serializers save and restore the readonly operand fields.
            /// DebuggerTypeProxy makes the debugger show an AbcShiftDebugView in place of this
            /// object. DebuggerDisplay shows the result of __DebugDisplay() without surrounding
            /// quotes, because nq means no quotes.
            /// </summary>
            [Serializable]
            [DebuggerTypeProxy(typeof(global::Cyvenia.MiniC.Types.AbacusInstr.AbcShiftDebugView))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class AbcShift : AbacusInstr
            {
                /// <summary>
                /// Hidden from the debugger's variable windows so each operand is not listed twice;
                /// the debugger shows operands through the Item properties and the proxy view
                /// instead.
                /// </summary>
                [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
                internal readonly int item1;

                [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
                internal readonly int item2;

                [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
                internal readonly int item3;

                /// <summary>
                /// DynamicDependency tells the trimmer to keep every public and non-public field
                /// and property of AbacusInstr whenever this constructor is kept. Reflection-based
                /// display or comparison can then still find those members in a trimmed build.
                /// </summary>
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields |
                    DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Cyvenia.MiniC.Types.AbacusInstr))]
                [DebuggerNonUserCode]
                internal AbcShift(int item1, int item2, int item3)
                    : base(26)
                {
                    // Stores each argument in the field with the same number, and Item1 to Item3
                    // return them in that order. For example, new AbcShift(1, 2, 3) gives Item1 =
                    // 1, Item2 = 2 and Item3 = 3. Crossing two assignments would silently swap
                    // operands for every caller.
                    this.item1 = item1;
                    this.item2 = item2;
                    this.item3 = item3;
                }

                /// <summary>
                /// Field index 0 of case 26 identifies this property as AbcShift's first operand
                /// for F# reflection. The indices 0, 1 and 2 on this class must match the order of
                /// the constructor parameters.
                /// </summary>
                [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 26, 0)]
                [DebuggerNonUserCode]
                public int Item1
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return item1;
                    }
                }

                /// <summary>
                /// Index 1 of case 26: the second constructor argument, returned unchanged.
                /// </summary>
                [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 26, 1)]
                [DebuggerNonUserCode]
                public int Item2
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return item2;
                    }
                }

                /// <summary>
                /// Index 2 of case 26, the last operand of AbcShift. No index 3 exists, so F#
                /// reflection reports exactly three fields for this case.
                /// </summary>
                [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 26, 2)]
                [DebuggerNonUserCode]
                public int Item3
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return item3;
                    }
                }
            }

            /// <summary>
            /// AbcLoad has the same three-int layout as AbcShift but is its own case. Its case
            /// number 27 separates it from AbcShift even when the operands are equal. Its debugger
            /// display goes through AbcLoadDebugView.
            /// </summary>
            [Serializable]
            [DebuggerTypeProxy(typeof(global::Cyvenia.MiniC.Types.AbacusInstr.AbcLoadDebugView))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class AbcLoad : AbacusInstr
            {
                /// <summary>
                /// The three operands are stored as plain ints. The constructor checks no range or
                /// sign, so any int value, including negatives, is accepted and kept as given.
                /// </summary>
                [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
                internal readonly int item1;

                [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
                internal readonly int item2;

                [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
                internal readonly int item3;

                /// <summary>
                /// Keeps AbacusInstr's fields and properties through trimming, the same rule every
                /// case constructor in this file follows.
                /// </summary>
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields |
                    DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Cyvenia.MiniC.Types.AbacusInstr))]
                [DebuggerNonUserCode]
                internal AbcLoad(int item1, int item2, int item3)
                    : base(27)
                {
                    // Assigned once here; readonly prevents any later write, so an AbcLoad keeps
                    // these three values for its whole lifetime.
                    this.item1 = item1;
                    this.item2 = item2;
                    this.item3 = item3;
                }

                /// <summary>
                /// Field 0 of case 27. The 27 must track the base(27) call above; changing one
                /// without the other breaks F# reflection over AbcLoad.
                /// </summary>
                [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 27, 0)]
                [DebuggerNonUserCode]
                public int Item1
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return item1;
                    }
                }

                /// <summary>
                /// Field 1 of case 27, backed by item2.
                /// </summary>
                [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 27, 1)]
                [DebuggerNonUserCode]
                public int Item2
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return item2;
                    }
                }

                /// <summary>
                /// Field 2 of case 27, backed by item3, the third constructor argument.
                /// </summary>
                [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 27, 2)]
                [DebuggerNonUserCode]
                public int Item3
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return item3;
                    }
                }
            }

            /// <summary>
            /// AbcStore uses case number 28 and three int operands, and its debugger view is
            /// AbcStoreDebugView. Equal operand values in an AbcLoad and an AbcStore still belong
            /// to different cases, because each passes a different number to the base constructor.
            /// </summary>
            [Serializable]
            [DebuggerTypeProxy(typeof(global::Cyvenia.MiniC.Types.AbacusInstr.AbcStoreDebugView))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class AbcStore : AbacusInstr
            {
                /// <summary>
                /// Readonly operand storage, hidden from the debugger like the fields of the other
                /// cases.
                /// </summary>
                [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
                internal readonly int item1;

                [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
                internal readonly int item2;

                [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
                internal readonly int item3;

                /// <summary>
                /// Keeps AbacusInstr's members through trimming for reflection-based access.
                /// </summary>
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields |
                       DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Cyvenia.MiniC.Types.AbacusInstr))]
                [DebuggerNonUserCode]
                internal AbcStore(int item1, int item2, int item3)
                    : base(28)
                {
                    // Parameter order maps straight onto item1, item2 and item3; no operand is
                    // reordered or converted.
                    this.item1 = item1;
                    this.item2 = item2;
                    this.item3 = item3;
                }

                /// <summary>
                /// Field 0 of case 28.
                /// </summary>
                [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 28, 0)]
                [DebuggerNonUserCode]
                public int Item1
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return item1;
                    }
                }

                /// <summary>
                /// Field 1 of case 28.
                /// </summary>
                [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 28, 1)]
                [DebuggerNonUserCode]
                public int Item2
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return item2;
                    }
                }

                /// <summary>
                /// Field 2 of case 28, the last of AbcStore's three operands.
                /// </summary>
                [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 28, 2)]
                [DebuggerNonUserCode]
                public int Item3
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return item3;
                    }
                }
            }

            /// <summary>
            /// AbcLoadI uses case number 29, with three int operands shown through
            /// AbcLoadIDebugView. It keeps the same operand count and order as AbcLoad but is a
            /// separate case.
            /// </summary>
            [Serializable]
            [DebuggerTypeProxy(typeof(global::Cyvenia.MiniC.Types.AbacusInstr.AbcLoadIDebugView))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class AbcLoadI : AbacusInstr
            {
                /// <summary>
                /// Set only by the internal constructor, so code outside this assembly cannot build
                /// an AbcLoadI directly with arbitrary operands.
                /// </summary>
                [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
                internal readonly int item1;

                [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
                internal readonly int item2;

                [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
                internal readonly int item3;

                /// <summary>
                /// Keeps AbacusInstr's fields and properties available to reflection after
                /// trimming.
                /// </summary>
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields |
                    DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Cyvenia.MiniC.Types.AbacusInstr))]
                [DebuggerNonUserCode]
                internal AbcLoadI(int item1, int item2, int item3)
                    : base(29)
                {
                    // Copies the three arguments into their readonly fields in order.
                    this.item1 = item1;
                    this.item2 = item2;
                    this.item3 = item3;
                }

                /// <summary>
                /// Field 0 of case 29; the number must match base(29).
                /// </summary>
                [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 29, 0)]
                [DebuggerNonUserCode]
                public int Item1
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return item1;
                    }
                }

                /// <summary>
                /// Field 1 of case 29.
                /// </summary>
                [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 29, 1)]
                [DebuggerNonUserCode]
                public int Item2
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return item2;
                    }
                }

                /// <summary>
                /// Field 2 of case 29.
                /// </summary>
                [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 29, 2)]
                [DebuggerNonUserCode]
                public int Item3
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return item3;
                    }
                }
            }

            /// <summary>
            /// AbcStoreI uses case number 30 and three int operands, and the debugger shows it
            /// through AbcStoreIDebugView.
            /// </summary>
            [Serializable]
            [DebuggerTypeProxy(typeof(global::Cyvenia.MiniC.Types.AbacusInstr.AbcStoreIDebugView))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class AbcStoreI : AbacusInstr
            {
                /// <summary>
                /// Operand fields hidden from the debugger's variable view.
                /// </summary>
                [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
                internal readonly int item1;

                [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
                internal readonly int item2;

                [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
                internal readonly int item3;

                /// <summary>
                /// Keeps AbacusInstr's members through trimming.
                /// </summary>
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields |
                       DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Cyvenia.MiniC.Types.AbacusInstr))]
                [DebuggerNonUserCode]
                internal AbcStoreI(int item1, int item2, int item3)
                    : base(30)
                {
                    // Stores the operands in order; together the readonly fields make each
                    // AbcStoreI immutable.
                    this.item1 = item1;
                    this.item2 = item2;
                    this.item3 = item3;
                }

                /// <summary>
                /// Field 0 of case 30.
                /// </summary>
                [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 30, 0)]
                [DebuggerNonUserCode]
                public int Item1
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return item1;
                    }
                }

                /// <summary>
                /// Field 1 of case 30.
                /// </summary>
                [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 30, 1)]
                [DebuggerNonUserCode]
                public int Item2
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return item2;
                    }
                }

                /// <summary>
                /// Field 2 of case 30.
                /// </summary>
                [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 30, 2)]
                [DebuggerNonUserCode]
                public int Item3
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return item3;
                    }
                }
            }

            /// <summary>
            /// AbcMove uses case number 31 and carries two int operands instead of three, so F#
            /// reflection reports two fields for it. Its debugger view is AbcMoveDebugView.
            /// </summary>
            [Serializable]
            [DebuggerTypeProxy(typeof(global::Cyvenia.MiniC.Types.AbacusInstr.AbcMoveDebugView))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class AbcMove : AbacusInstr
            {
                /// <summary>
                /// Only two operand fields; AbcMove has no item3 and no Item3 property.
                /// </summary>
                [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
                internal readonly int item1;

                [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
                internal readonly int item2;

                /// <summary>
                /// Keeps AbacusInstr's fields and properties through trimming.
                /// </summary>
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields |
                    DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Cyvenia.MiniC.Types.AbacusInstr))]
                [DebuggerNonUserCode]
                internal AbcMove(int item1, int item2)
                    : base(31)
                {
                    // For example, new AbcMove(4, 9) stores 4 in item1 and 9 in item2, so Item1
                    // returns 4 and Item2 returns 9.
                    this.item1 = item1;
                    this.item2 = item2;
                }

                /// <summary>
                /// Field 0 of case 31.
                /// </summary>
                [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 31, 0)]
                [DebuggerNonUserCode]
                public int Item1
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return item1;
                    }
                }

                /// <summary>
                /// Field 1 of case 31, the last of AbcMove's two fields.
                /// </summary>
                [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 31, 1)]
                [DebuggerNonUserCode]
                public int Item2
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return item2;
                    }
                }
            }

            /// <summary>
            /// OverflowInstr uses case number 32 and holds a single int. Its debugger display goes
            /// through AbcOvfDebugView.
            /// </summary>
            [Serializable]
            [DebuggerTypeProxy(typeof(global::Cyvenia.MiniC.Types.AbacusInstr.AbcOvfDebugView))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class OverflowInstr : AbacusInstr
            {
                /// <summary>
                /// The case's only field is named item, without a digit, and the property that
                /// exposes it is named Item.
                /// </summary>
                [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
                internal readonly int item;

                /// <summary>
                /// Keeps AbacusInstr's members through trimming.
                /// </summary>
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields |
                    DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Cyvenia.MiniC.Types.AbacusInstr))]
                [DebuggerNonUserCode]
                internal OverflowInstr(int item)
                    : base(32)
                {
                    // For example, new OverflowInstr(5) stores 5, which Item then returns
                    // unchanged.
                    this.item = item;
                }

                /// <summary>
                /// Field 0 of case 32 and the only field, so F# reflection sees one value for this
                /// case.
                /// </summary>
                [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 32, 0)]
                [DebuggerNonUserCode]
                public int Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return item;
                    }
                }
            }

            /// <summary>
            /// AbcLdLink uses case number 33 with three int operands, shown in the debugger through
            /// AbcLdLinkDebugView.
            /// </summary>
            [Serializable]
            [DebuggerTypeProxy(typeof(global::Cyvenia.MiniC.Types.AbacusInstr.AbcLdLinkDebugView))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class AbcLdLink : AbacusInstr
            {
                /// <summary>
                /// Readonly operand fields, hidden from the debugger's variable view.
                /// </summary>
                [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
                internal readonly int item1;

                [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
                internal readonly int item2;

                [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
                internal readonly int item3;

                /// <summary>
                /// Keeps AbacusInstr's fields and properties through trimming.
                /// </summary>
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields |
                    DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Cyvenia.MiniC.Types.AbacusInstr))]
                [DebuggerNonUserCode]
                internal AbcLdLink(int item1, int item2, int item3)
                    : base(33)
                {
                    // Copies the three arguments in parameter order; nothing is validated.
                    this.item1 = item1;
                    this.item2 = item2;
                    this.item3 = item3;
                }

                /// <summary>
                /// Field 0 of case 33.
                /// </summary>
                [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 33, 0)]
                [DebuggerNonUserCode]
                public int Item1
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return item1;
                    }
                }

                /// <summary>
                /// Field 1 of case 33.
                /// </summary>
                [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 33, 1)]
                [DebuggerNonUserCode]
                public int Item2
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return item2;
                    }
                }

                /// <summary>
                /// Field 2 of case 33.
                /// </summary>
                [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 33, 2)]
                [DebuggerNonUserCode]
                public int Item3
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return item3;
                    }
                }
            }

            /// <summary>
            /// AbcStCond uses case number 34 with three int operands, shown in the debugger through
            /// AbcStCondDebugView.
            /// </summary>
            [Serializable]
            [DebuggerTypeProxy(typeof(global::Cyvenia.MiniC.Types.AbacusInstr.AbcStCondDebugView))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class AbcStCond : AbacusInstr
            {
                /// <summary>
                /// Operand storage that only the constructor writes.
                /// </summary>
                [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
                internal readonly int item1;

                [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
                internal readonly int item2;

                [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
                internal readonly int item3;

                /// <summary>
                /// Keeps AbacusInstr's members through trimming.
                /// </summary>
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields |
                    DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Cyvenia.MiniC.Types.AbacusInstr))]
                [DebuggerNonUserCode]
                internal AbcStCond(int item1, int item2, int item3)
                    : base(34)
                {
                    // Stores the operands in order; later reads through Item1 to Item3 return
                    // exactly these values.
                    this.item1 = item1;
                    this.item2 = item2;
                    this.item3 = item3;
                }

                /// <summary>
                /// Field 0 of case 34.
                /// </summary>
                [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 34, 0)]
                [DebuggerNonUserCode]
                public int Item1
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return item1;
                    }
                }

                /// <summary>
                /// Field 1 of case 34.
                /// </summary>
                [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 34, 1)]
                [DebuggerNonUserCode]
                public int Item2
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return item2;
                    }
                }

                /// <summary>
                /// Field 2 of case 34.
                /// </summary>
                [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 34, 2)]
                [DebuggerNonUserCode]
                public int Item3
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return item3;
                    }
                }
            }

            /// <summary>
            /// BranchIfZeroInstruction passes case number 36 and holds two int operands. Its
            /// debugger view is AbcBezDebugView, and each CompilationMapping on the class must use
            /// 36 as well.
            /// </summary>
            [Serializable]
            [DebuggerTypeProxy(typeof(global::Cyvenia.MiniC.Types.AbacusInstr.AbcBezDebugView))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class BranchIfZeroInstruction : AbacusInstr
            {
                /// <summary>
                /// Two readonly operand fields hidden from the debugger's variable view.
                /// </summary>
                [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
                internal readonly int item1;

                [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
                internal readonly int item2;

                /// <summary>
                /// Keeps AbacusInstr's fields and properties through trimming.
                /// </summary>
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields |
                    DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Cyvenia.MiniC.Types.AbacusInstr))]
                [DebuggerNonUserCode]
                internal BranchIfZeroInstruction(int item1, int item2)
                    : base(36)
                {
                    // For example, new BranchIfZeroInstruction(2, 10) gives Item1 = 2 and Item2 =
                    // 10, stored as given.
                    this.item1 = item1;
                    this.item2 = item2;
                }

                /// <summary>
                /// Field 0 of case 36.
                /// </summary>
                [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 36, 0)]
                [DebuggerNonUserCode]
                public int Item1
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return item1;
                    }
                }

                /// <summary>
                /// Field 1 of case 36.
                /// </summary>
                [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 36, 1)]
                [DebuggerNonUserCode]
                public int Item2
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return item2;
                    }
                }
            }

            /// <summary>
            /// BranchIfNonZeroInstruction passes case number 37, one above BranchIfZeroInstruction,
            /// and has the same two-int layout. Only the case number tells the two apart when their
            /// operands are equal. Its debugger view is AbcBnzDebugView.
            /// </summary>
            [Serializable]
            [DebuggerTypeProxy(typeof(global::Cyvenia.MiniC.Types.AbacusInstr.AbcBnzDebugView))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class BranchIfNonZeroInstruction : AbacusInstr
            {
                /// <summary>
                /// Readonly operand fields, set once in the constructor below.
                /// </summary>
                [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
                internal readonly int item1;

                [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
                internal readonly int item2;

                /// <summary>
                /// Keeps AbacusInstr's members through trimming.
                /// </summary>
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields |
                    DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Cyvenia.MiniC.Types.AbacusInstr))]
                [DebuggerNonUserCode]
                internal BranchIfNonZeroInstruction(int item1, int item2)
                    : base(37)
                {
                    // Stores the two operands in parameter order.
                    this.item1 = item1;
                    this.item2 = item2;
                }

                /// <summary>
                /// Field 0 of case 37; the number must match base(37).
                /// </summary>
                [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 37, 0)]
                [DebuggerNonUserCode]
                public int Item1
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return item1;
                    }
                }

                /// <summary>
                /// Field 1 of case 37, the second and last operand.
                /// </summary>
                [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 37, 1)]
                [DebuggerNonUserCode]
                public int Item2
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return item2;
                    }
                }
            }

        }
    }
}
