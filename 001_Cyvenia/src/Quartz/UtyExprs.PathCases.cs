/*
 * Defines a run of UtyExpr union cases. Each case is a nested subclass that keeps its operands in
 * readonly fields and exposes them through Item properties. Small wrapper classes that surface the
 * item field of other cases follow the cases. Every case constructor is internal and passes a
 * fixed integer to the UtyExpr base constructor. The CompilationMapping attribute on each Item
 * property repeats that integer with the field's position, so FSharp.Core reflection can map a
 * property back to its case and slot. No constructor checks or copies its input: values are stored
 * as given and returned unchanged.
 */
using static Cyvenia.Core.Names;
using static Cyvenia.Core.Specifications;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Cyvenia.Quartz
{
    public static partial class UtyExprs
    {
        public partial class UtyExpr : IEquatable<UtyExpr>, System.Collections.IStructuralEquatable, IComparable<UtyExpr>, IComparable, System.Collections.IStructuralComparable
        {
            public partial class UtyPastStrongWhen : UtyExpr
            {
                /// <summary>
                /// Field 0 of the case numbered 74; returns the stored pair as is, so every caller
                /// shares the same Tuple instance.
                /// </summary>
                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 74, 0)]
                public Tuple<UtyExpr, UtyExpr> Item => item;
            }

            /// <summary>
            /// One-operand case. The debugger shows it through the PastWeakNextCase proxy and
            /// labels it with the result of __DebugDisplay(), with quotes removed by the nq
            /// specifier.
            /// </summary>
            [Serializable]
            [DebuggerTypeProxy(typeof(PastWeakNextCase))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [SpecialName]
            public class UtyPastWeakNext : UtyExpr
            {
                /// <summary>
                /// Hidden from debugger variable windows so the operand appears once, through Item
                /// or the proxy; readonly, so the reference cannot change after the constructor
                /// returns.
                /// </summary>
                [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
                internal readonly UtyExpr item;

                /// <summary>
                /// While this constructor survives trimming, DynamicDependency also keeps every
                /// public and non-public field and property of UtyExpr, so reflection over the
                /// union still finds them. Being internal, it cannot be called from outside this
                /// assembly.
                /// </summary>
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(UtyExpr))]
                [DebuggerNonUserCode]
                internal UtyPastWeakNext(UtyExpr item)
                  : base(75)
                    => this.item = item;

                /// <summary>
                /// Field 0 of case 75; hands back exactly the reference the constructor stored,
                /// null included.
                /// </summary>
                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 75, 0)]
                public UtyExpr Item => item;
            }

            /// <summary>
            /// Binary case: both operands travel in one Tuple&lt;UtyExpr, UtyExpr&gt;, so the
            /// tuple's order is the only record of which operand is which.
            /// </summary>
            [Serializable]
            [DebuggerTypeProxy(typeof(PastWeakUntilCase))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [SpecialName]
            public class UtyPastWeakUntil : UtyExpr
            {
                /// <summary>
                /// One readonly tuple rather than two fields, which is why the property below
                /// carries a single field index, 0.
                /// </summary>
                [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
                internal readonly Tuple<UtyExpr, UtyExpr> item;

                /// <summary>
                /// Passes 76 to the base; the CompilationMapping on Item must keep the same number
                /// or reflection would attach the property to another case.
                /// </summary>
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(UtyExpr))]
                [DebuggerNonUserCode]
                internal UtyPastWeakUntil(Tuple<UtyExpr, UtyExpr> item)
                  : base(76)
                    => this.item = item;

                /// <summary>
                /// Returns the tuple unchanged; callers read its Item1 and Item2 for the operands.
                /// </summary>
                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 76, 0)]
                public Tuple<UtyExpr, UtyExpr> Item => item;
            }

            /// <summary>
            /// Same shape as UtyPastWeakUntil but with its own proxy and the number 77. The stored
            /// data has identical types, so code that tells the two apart must test the runtime
            /// type.
            /// </summary>
            [Serializable]
            [DebuggerTypeProxy(typeof(PastWeakBeforeCase))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [SpecialName]
            public class UtyPastWeakBefore : UtyExpr
            {
                [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
                internal readonly Tuple<UtyExpr, UtyExpr> item;

                /// <summary>
                /// Stores the tuple without checks; a null tuple is accepted here and only fails
                /// later, when a caller dereferences Item.
                /// </summary>
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(UtyExpr))]
                [DebuggerNonUserCode]
                internal UtyPastWeakBefore(Tuple<UtyExpr, UtyExpr> item)
                  : base(77)
                    => this.item = item;

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 77, 0)]
                public Tuple<UtyExpr, UtyExpr> Item => item;
            }

            /// <summary>
            /// Binary case numbered 78, built and read exactly like the two cases above it.
            /// </summary>
            [Serializable]
            [DebuggerTypeProxy(typeof(PastWeakWhenCase))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [SpecialName]
            public class UtyPastWeakWhen : UtyExpr
            {
                [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
                internal readonly Tuple<UtyExpr, UtyExpr> item;

                /// <summary>
                /// Written as DynamicDependencyAttribute, which C# resolves to the same attribute
                /// as DynamicDependency by its suffix rule.
                /// </summary>
                [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(UtyExpr))]
                [DebuggerNonUserCode]
                internal UtyPastWeakWhen(Tuple<UtyExpr, UtyExpr> item)
                  : base(78)
                    => this.item = item;

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 78, 0)]
                public Tuple<UtyExpr, UtyExpr> Item => item;
            }

            /// <summary>
            /// One-operand case numbered 79. Its single UtyExpr is reachable only through Item,
            /// since the field is internal.
            /// </summary>
            [Serializable]
            [DebuggerTypeProxy(typeof(ExistsPathCase))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [SpecialName]
            public class UtyExistsPath : UtyExpr
            {
                [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
                internal readonly UtyExpr item;

                /// <summary>
                /// Sets the readonly field once; a second operand cannot be attached later.
                /// </summary>
                [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(UtyExpr))]
                [DebuggerNonUserCode]
                internal UtyExistsPath(UtyExpr item)
                  : base(79)
                    => this.item = item;

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 79, 0)]
                public UtyExpr Item => item;
            }

            /// <summary>
            /// One-operand case numbered 80, parallel to UtyExistsPath; only the class and its
            /// proxy type differ.
            /// </summary>
            [Serializable]
            [DebuggerTypeProxy(typeof(ForallPathCase))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [SpecialName]
            public class UtyForallPath : UtyExpr
            {
                [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
                internal readonly UtyExpr item;

                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(UtyExpr))]
                [DebuggerNonUserCode]
                internal UtyForallPath(UtyExpr item)
                  : base(80)
                    => this.item = item;

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 80, 0)]
                public UtyExpr Item => item;
            }

            /// <summary>
            /// The class name UtyEX and its proxy ExistsNextCase differ in form. Renaming either
            /// one means updating the typeof in DebuggerTypeProxy too, or the debugger falls back
            /// to the default view.
            /// </summary>
            [Serializable]
            [DebuggerTypeProxy(typeof(ExistsNextCase))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [SpecialName]
            public class UtyEX : UtyExpr
            {
                [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
                internal readonly UtyExpr item;

                /// <summary>
                /// Passes 81 to the base, the number its Item mapping repeats.
                /// </summary>
                [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(UtyExpr))]
                [DebuggerNonUserCode]
                internal UtyEX(UtyExpr item)
                  : base(81)
                    => this.item = item;

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 81, 0)]
                public UtyExpr Item => item;
            }

            /// <summary>
            /// One-operand case numbered 82 with proxy AllNextCase; structure identical to UtyEX.
            /// </summary>
            [Serializable]
            [DebuggerTypeProxy(typeof(AllNextCase))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [SpecialName]
            public class UtyAX : UtyExpr
            {
                [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
                internal readonly UtyExpr item;

                [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(UtyExpr))]
                [DebuggerNonUserCode]
                internal UtyAX(UtyExpr item)
                  : base(82)
                    => this.item = item;

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 82, 0)]
                public UtyExpr Item => item;
            }

            /// <summary>
            /// One-operand case numbered 83 with proxy ExistsPreviousCase.
            /// </summary>
            [Serializable]
            [DebuggerTypeProxy(typeof(ExistsPreviousCase))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [SpecialName]
            public class UtyEY : UtyExpr
            {
                [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
                internal readonly UtyExpr item;

                [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(UtyExpr))]
                [DebuggerNonUserCode]
                internal UtyEY(UtyExpr item)
                  : base(83)
                    => this.item = item;

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 83, 0)]
                public UtyExpr Item => item;
            }

            /// <summary>
            /// One-operand case numbered 84 with proxy AllPreviousCase.
            /// </summary>
            [Serializable]
            [DebuggerTypeProxy(typeof(AllPreviousCase))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [SpecialName]
            public class UtyAY : UtyExpr
            {
                [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
                internal readonly UtyExpr item;

                [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(UtyExpr))]
                [DebuggerNonUserCode]
                internal UtyAY(UtyExpr item)
                  : base(84)
                    => this.item = item;

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 84, 0)]
                public UtyExpr Item => item;
            }

            /// <summary>
            /// The only case here with two separate fields instead of one Item. CompilationMapping
            /// numbers them 0 and 1 under case 85, matching the constructor's parameter order.
            /// </summary>
            [Serializable]
            [DebuggerTypeProxy(typeof(FixEqusCase))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [SpecialName]
            public class UtyFixEqus : UtyExpr
            {
                /// <summary>
                /// Immutable F# list of triples, each pairing a FixSign and a QName with an
                /// expression. An empty list is stored like any other, so consumers must handle
                /// zero entries.
                /// </summary>
                [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
                internal readonly FSharpList<Tuple<FixSign, QName, UtyExpr>> item1;
                /// <summary>
                /// Second field of case 85, a single expression kept beside the list.
                /// </summary>
                [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
                internal readonly UtyExpr item2;

                /// <summary>
                /// Takes the list and the expression as two parameters rather than one tuple,
                /// unlike the binary cases.
                /// </summary>
                [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(UtyExpr))]
                [DebuggerNonUserCode]
                internal UtyFixEqus(FSharpList<Tuple<FixSign, QName, UtyExpr>> item1, UtyExpr item2)
                  : base(85)
                {
                    // Both readonly fields must be assigned here because the constructor is the
                    // only place that can set them; their order does not matter.
                    this.item1 = item1;
                    this.item2 = item2;
                }

                /// <summary>
                /// Field 0 of case 85; returns the same list instance, which cannot be mutated
                /// through FSharpList.
                /// </summary>
                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 85, 0)]
                public FSharpList<Tuple<FixSign, QName, UtyExpr>> Item1 => item1;

                /// <summary>
                /// Field 1 of case 85; the index separates it from Item1 under the same case
                /// number.
                /// </summary>
                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 85, 1)]
                public UtyExpr Item2 => item2;
            }

            /// <summary>
            /// Binary case numbered 86, holding its two expressions as one tuple in the order
            /// given.
            /// </summary>
            [Serializable]
            [DebuggerTypeProxy(typeof(ConcatCase))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [SpecialName]
            public class UtyConcat : UtyExpr
            {
                [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
                internal readonly Tuple<UtyExpr, UtyExpr> item;

                /// <summary>
                /// Stores the tuple without inspecting either element.
                /// </summary>
                [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(UtyExpr))]
                [DebuggerNonUserCode]
                internal UtyConcat(Tuple<UtyExpr, UtyExpr> item)
                  : base(86)
                    => this.item = item;

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 86, 0)]
                public Tuple<UtyExpr, UtyExpr> Item => item;
            }

            /// <summary>
            /// One-operand case numbered 87 with proxy FiniteStarCase.
            /// </summary>
            [Serializable]
            [DebuggerTypeProxy(typeof(FiniteStarCase))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [SpecialName]
            public class UtyFiniteStar : UtyExpr
            {
                [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
                internal readonly UtyExpr item;

                [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(UtyExpr))]
                [DebuggerNonUserCode]
                internal UtyFiniteStar(UtyExpr item)
                  : base(87)
                    => this.item = item;

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 87, 0)]
                public UtyExpr Item => item;
            }

            /// <summary>
            /// One-operand case numbered 88 with proxy OmegaStarCase, shaped like UtyFiniteStar;
            /// only the runtime type separates the two.
            /// </summary>
            [Serializable]
            [DebuggerTypeProxy(typeof(OmegaStarCase))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [SpecialName]
            public class UtyOmegaStar : UtyExpr
            {
                [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
                internal readonly UtyExpr item;

                [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(UtyExpr))]
                [DebuggerNonUserCode]
                internal UtyOmegaStar(UtyExpr item)
                  : base(88)
                    => this.item = item;

                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 88, 0)]
                public UtyExpr Item => item;
            }

            /// <summary>
            /// Wraps a UtyBtvConst and republishes its internal item list as a public Item. Reading
            /// Item dereferences _obj, so a wrapper built around null throws NullReferenceException
            /// on access.
            /// </summary>
            [SpecialName]
            internal class BoolConstProxy
            {
                /// <summary>
                /// Mutable internal field: code in this assembly can retarget the wrapper after
                /// construction.
                /// </summary>
                [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
                internal UtyBtvConst _obj;

                /// <summary>
                /// Stores the given case; no copy of its list is made.
                /// </summary>
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(UtyExpr))]
                [DebuggerNonUserCode]
                public BoolConstProxy(UtyBtvConst obj)
                    => _obj = obj;

                /// <summary>
                /// Field 0 of case 5. It returns the wrapped case's list itself, so it reflects
                /// that object rather than a snapshot.
                /// </summary>
                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
                public FSharpList<bool> Item => _obj.item;
            }

            /// <summary>
            /// Same pattern as BoolConstProxy for UtyNatConst, whose item is also a list of bool.
            /// </summary>
            [SpecialName]
            internal class NatConstProxy
            {
                [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
                internal UtyNatConst _obj;

                /// <summary>
                /// Keeps a reference to the wrapped case; no work happens until Item is read.
                /// </summary>
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(UtyExpr))]
                [DebuggerNonUserCode]
                public NatConstProxy(UtyNatConst obj)
                    => _obj = obj;

                /// <summary>
                /// Field 0 of case 6, read straight from the wrapped object.
                /// </summary>
                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 6, 0)]
                public FSharpList<bool> Item => _obj.item;
            }

            /// <summary>
            /// Same pattern again for UtyIntConst, mapped as field 0 of case 7.
            /// </summary>
            [SpecialName]
            internal class IntConstProxy
            {
                [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
                internal UtyIntConst _obj;

                /// <summary>
                /// Stores the reference; a null argument is kept and only fails when Item is read.
                /// </summary>
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(UtyExpr))]
                [DebuggerNonUserCode]
                public IntConstProxy(UtyIntConst obj)
                    => _obj = obj;

                /// <summary>
                /// Returns the wrapped case's item list, with no conversion of its bools.
                /// </summary>
                [DebuggerNonUserCode]
                [CompilationMapping(SourceConstructFlags.Field, 7, 0)]
                public FSharpList<bool> Item => _obj.item;
            }

            [SpecialName]
            internal partial class RealConstCase
            {
                /// <summary>
                /// Holds the UtyRealConst whose data this partial class presents; hidden from
                /// debugger windows like the case fields.
                /// </summary>
                [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
                internal UtyRealConst _obj;

                /// <summary>
                /// Stores the given case as is, matching the other wrappers' constructors.
                /// </summary>
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(UtyExpr))]
                [DebuggerNonUserCode]
                public RealConstCase(UtyRealConst obj)
                    => _obj = obj;
            }
        }
    }
}
