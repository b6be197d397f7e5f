/*
 * Declares nested subclasses of the abstract BoolExpr. Each one is an immutable node: its operands
 * sit in readonly fields, an internal constructor sets them, and read-only Item properties expose
 * them. The constructors shown pass a fixed integer, 13 through 24 in declaration order, to the
 * BoolExpr constructor. Every CompilationMapping attribute in each of those classes repeats that
 * number as the case number, with the second number giving the field's position from 0. Several
 * cases take other BoolExpr nodes as operands, so nodes form trees that are built bottom-up,
 * because a parent's children must exist before its constructor runs.
 */
namespace Cyvenia.Core
{
    using System;
    using System.Collections;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Numerics;
    using System.Runtime.CompilerServices;
    using Microsoft.FSharp.Collections;
    using Microsoft.FSharp.Core;

    public static partial class Expressions
    {
        public abstract partial class BoolExpr : IEquatable<BoolExpr>, IStructuralEquatable, IComparable<BoolExpr>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// IntLes carries two IntExpr operands under tag 13. Item1 and Item2 return them in the
            /// order the constructor received them, so callers that build or read this node must
            /// agree on which side is first.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [SpecialName]
            [DebuggerTypeProxy(typeof(BoolExpr.IntLesDebugProxy))]
            public class IntLes : BoolExpr
            {
                /// <summary>
                /// DebuggerBrowsable Never hides this raw field from the debugger's variable view,
                /// so a debugging session shows the proxy type named on the class instead.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly IntExpr item1;
                /// <summary>
                /// The second operand, returned by Item2. Like item1, it is assigned once in the
                /// constructor and never changes afterwards.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly IntExpr item2;

                /// <summary>
                /// DynamicDependency asks the trimmer to keep BoolExpr's public and non-public
                /// fields and properties whenever this constructor is kept. Reflection over a
                /// surviving node therefore still finds its base members. Being internal, the
                /// constructor cannot be called from outside the assembly.
                /// </summary>
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BoolExpr))]
                [DebuggerNonUserCode]
                internal IntLes(IntExpr item1, IntExpr item2) : base(13) { this.item1 = item1; this.item2 = item2; }

                /// <summary>
                /// The pair (13, 0) marks this property as field 0 of case 13, which matches the
                /// tag passed to the base constructor. Changing the tag without the attribute, or
                /// the reverse, leaves the two disagreeing.
                /// </summary>
                [DebuggerNonUserCode]
                [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 13, 0)]
                public IntExpr Item1 { [DebuggerNonUserCode] get { return this.item1; } }

                /// <summary>
                /// Field position 1 of case 13, backed by item2.
                /// </summary>
                [DebuggerNonUserCode]
                [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 13, 1)]
                public IntExpr Item2 { [DebuggerNonUserCode] get { return this.item2; } }
            }

            /// <summary>
            /// IntLeq has the same shape as IntLes, two IntExpr operands in declaration order, but
            /// its tag is 14. Only the class and tag tell the two apart, not the field types.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [SpecialName]
            [DebuggerTypeProxy(typeof(BoolExpr.IntLeqDebugProxy))]
            public class IntLeq : BoolExpr
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly IntExpr item1;
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly IntExpr item2;

                /// <summary>
                /// The constructor assigns the references exactly as given and tests neither of
                /// them. A null argument is therefore stored, and the matching Item property later
                /// returns it.
                /// </summary>
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BoolExpr))]
                [DebuggerNonUserCode]
                internal IntLeq(IntExpr item1, IntExpr item2) : base(14) { this.item1 = item1; this.item2 = item2; }

                /// <summary>
                /// Position 0 of case 14. The first number must stay equal to the 14 passed to the
                /// base constructor.
                /// </summary>
                [DebuggerNonUserCode]
                [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 14, 0)]
                public IntExpr Item1 { [DebuggerNonUserCode] get { return this.item1; } }

                /// <summary>
                /// Position 1 of case 14.
                /// </summary>
                [DebuggerNonUserCode]
                [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 14, 1)]
                public IntExpr Item2 { [DebuggerNonUserCode] get { return this.item2; } }
            }

            /// <summary>
            /// RealEqu holds two RealExpr operands instead of IntExpr and carries tag 15. Code that
            /// walks a tree reaches RealExpr subtrees only through cases such as this one and the
            /// two that follow.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [SpecialName]
            [DebuggerTypeProxy(typeof(BoolExpr.RealEquDebugProxy))]
            public class RealEqu : BoolExpr
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly RealExpr item1;
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly RealExpr item2;

                /// <summary>
                /// Passes 15 to BoolExpr. The mapping attributes on both properties below repeat
                /// that value.
                /// </summary>
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BoolExpr))]
                [DebuggerNonUserCode]
                internal RealEqu(RealExpr item1, RealExpr item2) : base(15) { this.item1 = item1; this.item2 = item2; }

                /// <summary>
                /// Field 0 of case 15, backed by item1.
                /// </summary>
                [DebuggerNonUserCode]
                [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 15, 0)]
                public RealExpr Item1 { [DebuggerNonUserCode] get { return this.item1; } }

                /// <summary>
                /// Field 1 of case 15, backed by item2.
                /// </summary>
                [DebuggerNonUserCode]
                [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 15, 1)]
                public RealExpr Item2 { [DebuggerNonUserCode] get { return this.item2; } }
            }

            /// <summary>
            /// RealLes stores two RealExpr operands under tag 16, with the same layout as RealEqu.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [SpecialName]
            [DebuggerTypeProxy(typeof(BoolExpr.RealLesDebugProxy))]
            public class RealLes : BoolExpr
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly RealExpr item1;
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly RealExpr item2;

                /// <summary>
                /// Tag 16 goes to the base constructor. Arguments are stored without checks, in the
                /// order given.
                /// </summary>
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BoolExpr))]
                [DebuggerNonUserCode]
                internal RealLes(RealExpr item1, RealExpr item2) : base(16) { this.item1 = item1; this.item2 = item2; }

                /// <summary>
                /// Position 0 of case 16.
                /// </summary>
                [DebuggerNonUserCode]
                [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 16, 0)]
                public RealExpr Item1 { [DebuggerNonUserCode] get { return this.item1; } }

                /// <summary>
                /// Position 1 of case 16.
                /// </summary>
                [DebuggerNonUserCode]
                [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 16, 1)]
                public RealExpr Item2 { [DebuggerNonUserCode] get { return this.item2; } }
            }

            /// <summary>
            /// RealLeq stores two RealExpr operands under tag 17. RealEqu, RealLes and RealLeq
            /// differ only by class and tag.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [SpecialName]
            [DebuggerTypeProxy(typeof(BoolExpr.RealLeqDebugProxy))]
            public class RealLeq : BoolExpr
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly RealExpr item1;
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly RealExpr item2;

                /// <summary>
                /// Tag 17. Both references are kept as passed.
                /// </summary>
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BoolExpr))]
                [DebuggerNonUserCode]
                internal RealLeq(RealExpr item1, RealExpr item2) : base(17) { this.item1 = item1; this.item2 = item2; }

                /// <summary>
                /// Position 0 of case 17.
                /// </summary>
                [DebuggerNonUserCode]
                [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 17, 0)]
                public RealExpr Item1 { [DebuggerNonUserCode] get { return this.item1; } }

                /// <summary>
                /// Position 1 of case 17.
                /// </summary>
                [DebuggerNonUserCode]
                [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 17, 1)]
                public RealExpr Item2 { [DebuggerNonUserCode] get { return this.item2; } }
            }

            /// <summary>
            /// BoolBitOfBtv pairs a BtvExpr with a plain int rather than a second expression. Item2
            /// is a value type and can never be null.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [SpecialName]
            [DebuggerTypeProxy(typeof(BoolExpr.BoolBitOfBtvDebugProxy))]
            public class BoolBitOfBtv : BoolExpr
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly BtvExpr item1;
                /// <summary>
                /// The int is stored as given. The constructor does not compare it with anything in
                /// item1, so negative or large values are accepted.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly int item2;

                /// <summary>
                /// Tag 18 is passed to BoolExpr.
                /// </summary>
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BoolExpr))]
                [DebuggerNonUserCode]
                internal BoolBitOfBtv(BtvExpr item1, int item2) : base(18) { this.item1 = item1; this.item2 = item2; }

                /// <summary>
                /// Position 0 of case 18, returning the BtvExpr.
                /// </summary>
                [DebuggerNonUserCode]
                [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 18, 0)]
                public BtvExpr Item1 { [DebuggerNonUserCode] get { return this.item1; } }

                /// <summary>
                /// Position 1 of case 18, returning the int by value, so callers get a copy they
                /// cannot use to alter the node.
                /// </summary>
                [DebuggerNonUserCode]
                [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 18, 1)]
                public int Item2 { [DebuggerNonUserCode] get { return this.item2; } }
            }

            /// <summary>
            /// BoolExists holds three operands, a QName, a QType and a nested BoolExpr, in that
            /// order under tag 19.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [SpecialName]
            [DebuggerTypeProxy(typeof(BoolExpr.BoolExistsDebugProxy))]
            public class BoolExists : BoolExpr
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Names.QName item1;
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Types.QType item2;
                /// <summary>
                /// The nested BoolExpr makes this case recursive: any walker over the tree has to
                /// descend into item3 to see the whole expression.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly BoolExpr item3;

                /// <summary>
                /// Tag 19. The three arguments are stored as given and are not checked against one
                /// another.
                /// </summary>
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BoolExpr))]
                [DebuggerNonUserCode]
                internal BoolExists(Names.QName item1, Types.QType item2, BoolExpr item3) : base(19) { this.item1 = item1; this.item2 = item2; this.item3 = item3; }

                /// <summary>
                /// Position 0 of case 19, returning the Names.QName.
                /// </summary>
                [DebuggerNonUserCode]
                [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 19, 0)]
                public Names.QName Item1 { [DebuggerNonUserCode] get { return this.item1; } }

                /// <summary>
                /// Position 1 of case 19, returning the Types.QType.
                /// </summary>
                [DebuggerNonUserCode]
                [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 19, 1)]
                public Types.QType Item2 { [DebuggerNonUserCode] get { return this.item2; } }

                /// <summary>
                /// Position 2 of case 19, returning the nested BoolExpr.
                /// </summary>
                [DebuggerNonUserCode]
                [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 19, 2)]
                public BoolExpr Item3 { [DebuggerNonUserCode] get { return this.item3; } }
            }

            /// <summary>
            /// BoolForall has the same three fields in the same order as BoolExists and differs
            /// only by class and tag 20. Code separating the two must test the type or tag, because
            /// the field shapes match.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [SpecialName]
            [DebuggerTypeProxy(typeof(BoolExpr.BoolForallDebugProxy))]
            public class BoolForall : BoolExpr
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Names.QName item1;
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Types.QType item2;
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly BoolExpr item3;

                /// <summary>
                /// Tag 20. The arguments are assigned in order to item1, item2 and item3.
                /// </summary>
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BoolExpr))]
                [DebuggerNonUserCode]
                internal BoolForall(Names.QName item1, Types.QType item2, BoolExpr item3) : base(20) { this.item1 = item1; this.item2 = item2; this.item3 = item3; }

                /// <summary>
                /// Position 0 of case 20.
                /// </summary>
                [DebuggerNonUserCode]
                [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 20, 0)]
                public Names.QName Item1 { [DebuggerNonUserCode] get { return this.item1; } }

                /// <summary>
                /// Position 1 of case 20.
                /// </summary>
                [DebuggerNonUserCode]
                [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 20, 1)]
                public Types.QType Item2 { [DebuggerNonUserCode] get { return this.item2; } }

                /// <summary>
                /// Position 2 of case 20, the nested subtree.
                /// </summary>
                [DebuggerNonUserCode]
                [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 20, 2)]
                public BoolExpr Item3 { [DebuggerNonUserCode] get { return this.item3; } }
            }

            /// <summary>
            /// BoolPresent wraps a single LhsExpr under tag 21. With one field, its property is
            /// named Item rather than Item1.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [SpecialName]
            [DebuggerTypeProxy(typeof(BoolExpr.BoolPresentDebugProxy))]
            public class BoolPresent : BoolExpr
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly LhsExpr item;

                /// <summary>
                /// Tag 21. The LhsExpr is stored without a check.
                /// </summary>
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BoolExpr))]
                [DebuggerNonUserCode]
                internal BoolPresent(LhsExpr item) : base(21) { this.item = item; }

                /// <summary>
                /// Position 0 of case 21, the only field of this case.
                /// </summary>
                [DebuggerNonUserCode]
                [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 21, 0)]
                public LhsExpr Item { [DebuggerNonUserCode] get { return this.item; } }
            }

            /// <summary>
            /// BoolIte holds three BoolExpr operands under tag 22, and every one of them is a
            /// subtree a walker has to visit.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [SpecialName]
            [DebuggerTypeProxy(typeof(BoolExpr.BoolIteDebugProxy))]
            public class BoolIte : BoolExpr
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly BoolExpr item1;
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly BoolExpr item2;
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly BoolExpr item3;

                /// <summary>
                /// Tag 22. The constructor stores the three nodes in argument order.
                /// </summary>
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BoolExpr))]
                [DebuggerNonUserCode]
                internal BoolIte(BoolExpr item1, BoolExpr item2, BoolExpr item3) : base(22) { this.item1 = item1; this.item2 = item2; this.item3 = item3; }

                /// <summary>
                /// Position 0 of case 22.
                /// </summary>
                [DebuggerNonUserCode]
                [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 22, 0)]
                public BoolExpr Item1 { [DebuggerNonUserCode] get { return this.item1; } }

                /// <summary>
                /// Position 1 of case 22.
                /// </summary>
                [DebuggerNonUserCode]
                [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 22, 1)]
                public BoolExpr Item2 { [DebuggerNonUserCode] get { return this.item2; } }

                /// <summary>
                /// Position 2 of case 22.
                /// </summary>
                [DebuggerNonUserCode]
                [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 22, 2)]
                public BoolExpr Item3 { [DebuggerNonUserCode] get { return this.item3; } }
            }

            /// <summary>
            /// BoolCase stores an FSharpList of BoolExpr pairs plus one more BoolExpr, under tag
            /// 23. FSharpList is immutable, so the pairs cannot be added, removed or reordered
            /// after construction.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [SpecialName]
            [DebuggerTypeProxy(typeof(BoolExpr.BoolCaseDebugProxy))]
            public class BoolCase : BoolExpr
            {
                /// <summary>
                /// Each System.Tuple holds two BoolExpr nodes, read through its own Item1 and
                /// Item2. The list keeps the pairs in the order the caller built them.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly FSharpList<Tuple<BoolExpr, BoolExpr>> item1;
                /// <summary>
                /// With an empty list this field is the node's only subexpression.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly BoolExpr item2;

                /// <summary>
                /// Tag 23. Both the list and the separate BoolExpr are kept as passed.
                /// </summary>
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BoolExpr))]
                [DebuggerNonUserCode]
                internal BoolCase(FSharpList<Tuple<BoolExpr, BoolExpr>> item1, BoolExpr item2) : base(23) { this.item1 = item1; this.item2 = item2; }

                /// <summary>
                /// Position 0 of case 23, returning the list itself rather than a copy.
                /// </summary>
                [DebuggerNonUserCode]
                [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 23, 0)]
                public FSharpList<Tuple<BoolExpr, BoolExpr>> Item1 { [DebuggerNonUserCode] get { return this.item1; } }

                /// <summary>
                /// Position 1 of case 23.
                /// </summary>
                [DebuggerNonUserCode]
                [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 23, 1)]
                public BoolExpr Item2 { [DebuggerNonUserCode] get { return this.item2; } }
            }

            /// <summary>
            /// BoolNext wraps one BoolExpr under tag 24, which is enough to make it recursive.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [SpecialName]
            [DebuggerTypeProxy(typeof(BoolExpr.BoolNextDebugProxy))]
            public class BoolNext : BoolExpr
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly BoolExpr item;

                /// <summary>
                /// Tag 24. This is the last numbered case constructor declared in this file.
                /// </summary>
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BoolExpr))]
                [DebuggerNonUserCode]
                internal BoolNext(BoolExpr item) : base(24) { this.item = item; }

                /// <summary>
                /// Position 0 of case 24, exposed as Item because the case has one field.
                /// </summary>
                [DebuggerNonUserCode]
                [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 24, 0)]
                public BoolExpr Item { [DebuggerNonUserCode] get { return this.item; } }
            }

            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [SpecialName]
            [DebuggerTypeProxy(typeof(BoolExpr.BoolContDebugProxy))]
            public partial class BoolCont : BoolExpr
            {
                /// <summary>
                /// Readonly like the other case fields, so only a BoolCont constructor can assign
                /// it. It is also hidden from the debugger's variable view.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly BoolExpr item;
            }
        }
    }
}
