// Union surface generated from the case list (Tags, New*/static cases, Is*, case classes with
// item fields, structural equality, hashing and order); the functions stand in Actions.cs.
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace Cyvenia.Core
{
    public static partial class Actions
    {
        /// <summary>
        /// Actions of guarded commands: the four kinds of assignments (immediate, delayed, flow, drive), named assertions, assumptions, constraints and releases.
        /// </summary>
        [Serializable]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [CompilationMapping(SourceConstructFlags.SumType)]
        public abstract partial class Action : IEquatable<Action>, IStructuralEquatable, IComparable<Action>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// Case index of this action, set once by the constructor from the case class being
            /// built. Every Is* property, Tag, CompareTo, GetHashCode and Equals branches on it,
            /// and each cast in their switches relies on it matching the runtime case class.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int _tag;
            /// <summary>
            /// Internal, so no subclass can be made outside this assembly. Each case class here
            /// passes its own fixed index, from AssignNow 0 up to Release 7.
            /// </summary>
            [DebuggerNonUserCode]
            internal Action(int _tag)
            {
                this._tag = _tag;
            }
            /// <summary>
            /// Names for the values _tag can take, in case order. Ordering between different kinds
            /// follows these numbers, so renumbering them changes how CompareTo sorts actions of
            /// different kinds.
            /// </summary>
            public static class Tags
            {
                public const int AssignNow = 0;
                public const int AssignNxt = 1;
                public const int AssignFlw = 2;
                public const int AssignDrv = 3;
                public const int Assert = 4;
                public const int Assume = 5;
                public const int Constrain = 6;
                public const int Release = 7;
            }
            /// <summary>
            /// Each New* factory only wraps its tuple in the matching case class and stores it as
            /// given. CompilationMapping ties the factory to the case index, which equals the Tags
            /// constant.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            public static Action NewAssignNow(Tuple<Expressions.LhsExpr, Types.QType, Expressions.Expr> item) => new Action.AssignNow(item);
            /// <summary>
            /// Each Is* property compares _tag with a literal that must stay equal to the case's
            /// Tags constant and to the index its case class passes to the base constructor.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsAssignNow => _tag == 0;
            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            public static Action NewAssignNxt(Tuple<Expressions.LhsExpr, Types.QType, Expressions.Expr> item) => new Action.AssignNxt(item);
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsAssignNxt => _tag == 1;
            [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
            public static Action NewAssignFlw(Tuple<Expressions.LhsExpr, Types.QType, Expressions.Expr> item) => new Action.AssignFlw(item);
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsAssignFlw => _tag == 2;
            [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
            public static Action NewAssignDrv(Tuple<Expressions.LhsExpr, Types.QType, Expressions.Expr> item) => new Action.AssignDrv(item);
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsAssignDrv => _tag == 3;
            /// <summary>
            /// Assert, Assume and Release carry the same pair of a name and a boolean expression,
            /// so only the tag tells them apart. A Release and an Assert with equal items are still
            /// unequal and sort apart.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
            public static Action NewAssert(Tuple<Names.QName, Expressions.BoolExpr> item) => new Action.Assert(item);
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsAssert => _tag == 4;
            /// <summary>
            /// NewAssume and NewAssert take the same tuple type, so calling the wrong factory still
            /// compiles, and the result then prints and compares as the other kind.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
            public static Action NewAssume(Tuple<Names.QName, Expressions.BoolExpr> item) => new Action.Assume(item);
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsAssume => _tag == 5;
            /// <summary>
            /// Constrain alone carries a nested triple of boolean flags between the name and the
            /// expression, and equality, hashing and order all take the three flags into account
            /// through the item tuple.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 6)]
            public static Action NewConstrain(Tuple<Names.QName, Tuple<bool, bool, bool>, Expressions.BoolExpr> item) => new Action.Constrain(item);
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsConstrain => _tag == 6;
            [CompilationMapping(SourceConstructFlags.UnionCase, 7)]
            public static Action NewRelease(Tuple<Names.QName, Expressions.BoolExpr> item) => new Action.Release(item);
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsRelease => _tag == 7;
            /// <summary>
            /// Public read of _tag. Compare it against the Tags constants, as PrnAction and
            /// AssignmentOf do, rather than against bare numbers.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int Tag => _tag;
            /// <summary>
            /// Target of the DebuggerDisplay attribute on Action and on each case class, so the
            /// debugger shows the ToString text that Actions.cs builds with PrnAction.
            /// </summary>
            [SpecialName, DebuggerNonUserCode]
            internal object __DebugDisplay()
            {
                return ToString();
            }
            /// <summary>
            /// Orders first by case index, then, within one case, by the item tuples through the
            /// given comparer; null sorts before any action. Example: an Assert (4) against an
            /// AssignNow (0) returns 4 - 0 = 4, so every assignment sorts before every assertion
            /// whatever their contents.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                // Direct cast: an argument that is not an Action throws InvalidCastException
                // rather than returning a result, while null stays null.
                Action that = (Action)obj;
                if (this != null)
                {
                    if (that != null)
                    {
                        // Both tags are read from the fields before switching, so a branch runs
                        // only when this and that are the same case class and both casts in it
                        // succeed.
                        int tag = _tag;
                        int tag2 = that._tag;
                        if (tag == tag2)
                        {
                            int num;
                            // Each branch casts both sides to the same case class and compares
                            // their whole item tuples with the comparer passed in. Within a case,
                            // the result is whatever generic comparison of the tuple elements
                            // gives.
                            switch (Tag)
                            {
                                case 0:
                                    {
                                        Action.AssignNow a = (Action.AssignNow)this;
                                        Action.AssignNow b = (Action.AssignNow)that;
                                        return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<Expressions.LhsExpr, Types.QType, Expressions.Expr>>(comp, a.item, b.item);
                                    }
                                case 1:
                                    {
                                        Action.AssignNxt a = (Action.AssignNxt)this;
                                        Action.AssignNxt b = (Action.AssignNxt)that;
                                        return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<Expressions.LhsExpr, Types.QType, Expressions.Expr>>(comp, a.item, b.item);
                                    }
                                case 2:
                                    {
                                        Action.AssignFlw a = (Action.AssignFlw)this;
                                        Action.AssignFlw b = (Action.AssignFlw)that;
                                        return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<Expressions.LhsExpr, Types.QType, Expressions.Expr>>(comp, a.item, b.item);
                                    }
                                case 3:
                                    {
                                        Action.AssignDrv a = (Action.AssignDrv)this;
                                        Action.AssignDrv b = (Action.AssignDrv)that;
                                        return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<Expressions.LhsExpr, Types.QType, Expressions.Expr>>(comp, a.item, b.item);
                                    }
                                case 4:
                                    {
                                        Action.Assert a = (Action.Assert)this;
                                        Action.Assert b = (Action.Assert)that;
                                        return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<Names.QName, Expressions.BoolExpr>>(comp, a.item, b.item);
                                    }
                                case 5:
                                    {
                                        Action.Assume a = (Action.Assume)this;
                                        Action.Assume b = (Action.Assume)that;
                                        return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<Names.QName, Expressions.BoolExpr>>(comp, a.item, b.item);
                                    }
                                case 6:
                                    {
                                        Action.Constrain a = (Action.Constrain)this;
                                        Action.Constrain b = (Action.Constrain)that;
                                        // For Constrain the tuple comparison also covers the
                                        // nested flag triple. Because F# tuple comparison goes
                                        // element by element, two constraints with the same name
                                        // are ordered by their flags before their expressions.
                                        return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<Names.QName, Tuple<bool, bool, bool>, Expressions.BoolExpr>>(comp, a.item, b.item);
                                    }
                                case 7:
                                    {
                                        Action.Release a = (Action.Release)this;
                                        Action.Release b = (Action.Release)that;
                                        return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<Names.QName, Expressions.BoolExpr>>(comp, a.item, b.item);
                                    }
                            }
                            // Reached only if _tag lies outside 0 to 7, which none of the case
                            // classes here produce.
                            return 0;
                        }
                        // Different cases: tags lie in 0 to 7, so the difference stays within -7
                        // to 7 and cannot overflow. For example, Release (7) against Assume (5)
                        // gives 2.
                        return tag - tag2;
                    }
                    // A non-null action sorts after null.
                    return 1;
                }
                return (that != null) ? -1 : 0;
            }
            /// <summary>
            /// The typed overload uses F#'s generic comparer, so sorting a list of actions follows
            /// F# structural comparison of the items.
            /// </summary>
            public int CompareTo(Action obj)
            {
                return CompareTo(obj, LanguagePrimitives.GenericComparer);
            }
            /// <summary>
            /// Non-generic IComparable entry. It casts like the structural overload, so a
            /// non-Action argument throws InvalidCastException.
            /// </summary>
            public int CompareTo(object obj)
            {
                return CompareTo((Action)obj);
            }
            /// <summary>
            /// Combines the case index with the item's hash. Equal items in different cases, such
            /// as an Assert and an Assume with the same pair, thus get hashes that differ by a
            /// fixed amount.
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
                                Action.AssignNow a = (Action.AssignNow)this;
                                // Each branch seeds num with its case index and returns
                                // -1640531527 + item hash + (num << 6) + (num >> 2), with int
                                // arithmetic wrapping in the default unchecked context. For
                                // AssignNow num is 0, so the result is -1640531527 + h, where h is
                                // the item hash.
                                num = 0;
                                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Tuple<Expressions.LhsExpr, Types.QType, Expressions.Expr>>(comp, a.item) + ((num << 6) + (num >> 2)));
                                return num;
                            }
                        case 1:
                            {
                                Action.AssignNxt a = (Action.AssignNxt)this;
                                // For AssignNxt, seed 1 adds (1 << 6) + (1 >> 2) = 64 + 0 = 64 to
                                // the same sum.
                                num = 1;
                                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Tuple<Expressions.LhsExpr, Types.QType, Expressions.Expr>>(comp, a.item) + ((num << 6) + (num >> 2)));
                                return num;
                            }
                        case 2:
                            {
                                Action.AssignFlw a = (Action.AssignFlw)this;
                                // Seed 2 adds 128 + 0 = 128, so an AssignFlw and an AssignNow with
                                // the same item differ by 128 in hash.
                                num = 2;
                                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Tuple<Expressions.LhsExpr, Types.QType, Expressions.Expr>>(comp, a.item) + ((num << 6) + (num >> 2)));
                                return num;
                            }
                        case 3:
                            {
                                Action.AssignDrv a = (Action.AssignDrv)this;
                                // Seed 3 adds 192 + 0 = 192.
                                num = 3;
                                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Tuple<Expressions.LhsExpr, Types.QType, Expressions.Expr>>(comp, a.item) + ((num << 6) + (num >> 2)));
                                return num;
                            }
                        case 4:
                            {
                                Action.Assert a = (Action.Assert)this;
                                // From seed 4 on, num >> 2 is nonzero: Assert adds 256 + 1 = 257.
                                num = 4;
                                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Tuple<Names.QName, Expressions.BoolExpr>>(comp, a.item) + ((num << 6) + (num >> 2)));
                                return num;
                            }
                        case 5:
                            {
                                Action.Assume a = (Action.Assume)this;
                                // Seed 5 adds 320 + 1 = 321, so an Assume and an Assert with equal
                                // items differ by 64 in hash.
                                num = 5;
                                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Tuple<Names.QName, Expressions.BoolExpr>>(comp, a.item) + ((num << 6) + (num >> 2)));
                                return num;
                            }
                        case 6:
                            {
                                Action.Constrain a = (Action.Constrain)this;
                                // Seed 6 adds 384 + 1 = 385, and the item hash here includes the
                                // three flags.
                                num = 6;
                                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Tuple<Names.QName, Tuple<bool, bool, bool>, Expressions.BoolExpr>>(comp, a.item) + ((num << 6) + (num >> 2)));
                                return num;
                            }
                        case 7:
                            {
                                Action.Release a = (Action.Release)this;
                                // Seed 7 adds 448 + 1 = 449.
                                num = 7;
                                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Tuple<Names.QName, Expressions.BoolExpr>>(comp, a.item) + ((num << 6) + (num >> 2)));
                                return num;
                            }
                    }
                    // Fallback for a tag outside 0 to 7, which none of the case classes here
                    // produce.
                    return _tag;
                }
                return 0;
            }
            /// <summary>
            /// Sealed, so no case class can replace the hash. It delegates to the structural
            /// overload with F#'s GenericEqualityComparer.
            /// </summary>
            public sealed override int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }
            /// <summary>
            /// Equal only when both are the same case and their item tuples are equal under comp. A
            /// different case returns false without looking at the items, and a null obj returns
            /// false.
            /// </summary>
            public bool Equals(Action obj, IEqualityComparer comp)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        if (_tag == obj._tag)
                        {
                            // Same per-case casts as CompareTo; the tag check above guarantees
                            // that both sides are the same case class.
                            switch (Tag)
                            {
                                case 0:
                                    {
                                        Action.AssignNow a = (Action.AssignNow)this;
                                        Action.AssignNow b = (Action.AssignNow)obj;
                                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<Expressions.LhsExpr, Types.QType, Expressions.Expr>>(comp, a.item, b.item);
                                    }
                                case 1:
                                    {
                                        Action.AssignNxt a = (Action.AssignNxt)this;
                                        Action.AssignNxt b = (Action.AssignNxt)obj;
                                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<Expressions.LhsExpr, Types.QType, Expressions.Expr>>(comp, a.item, b.item);
                                    }
                                case 2:
                                    {
                                        Action.AssignFlw a = (Action.AssignFlw)this;
                                        Action.AssignFlw b = (Action.AssignFlw)obj;
                                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<Expressions.LhsExpr, Types.QType, Expressions.Expr>>(comp, a.item, b.item);
                                    }
                                case 3:
                                    {
                                        Action.AssignDrv a = (Action.AssignDrv)this;
                                        Action.AssignDrv b = (Action.AssignDrv)obj;
                                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<Expressions.LhsExpr, Types.QType, Expressions.Expr>>(comp, a.item, b.item);
                                    }
                                case 4:
                                    {
                                        Action.Assert a = (Action.Assert)this;
                                        Action.Assert b = (Action.Assert)obj;
                                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<Names.QName, Expressions.BoolExpr>>(comp, a.item, b.item);
                                    }
                                case 5:
                                    {
                                        Action.Assume a = (Action.Assume)this;
                                        Action.Assume b = (Action.Assume)obj;
                                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<Names.QName, Expressions.BoolExpr>>(comp, a.item, b.item);
                                    }
                                case 6:
                                    {
                                        Action.Constrain a = (Action.Constrain)this;
                                        Action.Constrain b = (Action.Constrain)obj;
                                        // Two constraints are equal only with equal names, equal
                                        // flag triples and equal expressions.
                                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<Names.QName, Tuple<bool, bool, bool>, Expressions.BoolExpr>>(comp, a.item, b.item);
                                    }
                                case 7:
                                    {
                                        Action.Release a = (Action.Release)this;
                                        Action.Release b = (Action.Release)obj;
                                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<Names.QName, Expressions.BoolExpr>>(comp, a.item, b.item);
                                    }
                            }
                            // Only for a tag outside 0 to 7; such values would then be equal by
                            // tag alone.
                            return true;
                        }
                        return false;
                    }
                    return false;
                }
                return obj == null;
            }
            /// <summary>
            /// IStructuralEquatable entry: a null or non-Action obj gives false, unlike CompareTo,
            /// which casts and throws.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                Action that = obj as Action;
                if (that != null)
                {
                    return Equals(that, comp);
                }
                return false;
            }
            /// <summary>
            /// Typed equality passes F#'s GenericEqualityERComparer, the equivalence-relation form
            /// of F# generic equality, to the item comparison.
            /// </summary>
            public bool Equals(Action obj)
            {
                return Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
            }
            /// <summary>
            /// Sealed override used by collections such as Dictionary and HashSet. Null and other
            /// types give false, and two distinct Action objects with the same tag and equal items
            /// are equal.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                Action that = obj as Action;
                if (that != null)
                {
                    return Equals(that);
                }
                return false;
            }
            /// <summary>
            /// Case class for the immediate assignment. Its internal constructor fixes tag 0, so
            /// outside this assembly instances come only from NewAssignNow.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class AssignNow : Action
            {
                /// <summary>
                /// The only payload field: left-hand side, type and right-hand expression.
                /// CompareTo, Equals and GetHashCode read it directly, as do AssignmentOf and
                /// PrnAction in Actions.cs.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Tuple<Expressions.LhsExpr, Types.QType, Expressions.Expr> item;
                [DebuggerNonUserCode]
                internal AssignNow(Tuple<Expressions.LhsExpr, Types.QType, Expressions.Expr> item) : base(0)
                {
                    this.item = item;
                }
                /// <summary>
                /// Field(0, 0) marks this as field 0 of case 0 for F# reflection; the property
                /// returns the stored tuple itself.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
                [DebuggerNonUserCode]
                public Tuple<Expressions.LhsExpr, Types.QType, Expressions.Expr> Item => item;
            }
            /// <summary>
            /// Case class for the delayed assignment, tag 1. It has the same layout as AssignNow,
            /// so only the tag separates the two in equality and order.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class AssignNxt : Action
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Tuple<Expressions.LhsExpr, Types.QType, Expressions.Expr> item;
                [DebuggerNonUserCode]
                internal AssignNxt(Tuple<Expressions.LhsExpr, Types.QType, Expressions.Expr> item) : base(1)
                {
                    this.item = item;
                }
                [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
                [DebuggerNonUserCode]
                public Tuple<Expressions.LhsExpr, Types.QType, Expressions.Expr> Item => item;
            }
            /// <summary>
            /// Flow assignment case, tag 2, with the same payload as the other assignments.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class AssignFlw : Action
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Tuple<Expressions.LhsExpr, Types.QType, Expressions.Expr> item;
                [DebuggerNonUserCode]
                internal AssignFlw(Tuple<Expressions.LhsExpr, Types.QType, Expressions.Expr> item) : base(2)
                {
                    this.item = item;
                }
                [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
                [DebuggerNonUserCode]
                public Tuple<Expressions.LhsExpr, Types.QType, Expressions.Expr> Item => item;
            }
            /// <summary>
            /// Drive assignment case, tag 3. AssignmentOf reaches it through its default branch, so
            /// it must stay the last of the assignment cases that function handles.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class AssignDrv : Action
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Tuple<Expressions.LhsExpr, Types.QType, Expressions.Expr> item;
                [DebuggerNonUserCode]
                internal AssignDrv(Tuple<Expressions.LhsExpr, Types.QType, Expressions.Expr> item) : base(3)
                {
                    this.item = item;
                }
                [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
                [DebuggerNonUserCode]
                public Tuple<Expressions.LhsExpr, Types.QType, Expressions.Expr> Item => item;
            }
            /// <summary>
            /// Assert case, tag 4, holding a name and a boolean expression.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class Assert : Action
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Tuple<Names.QName, Expressions.BoolExpr> item;
                [DebuggerNonUserCode]
                internal Assert(Tuple<Names.QName, Expressions.BoolExpr> item) : base(4)
                {
                    this.item = item;
                }
                [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
                [DebuggerNonUserCode]
                public Tuple<Names.QName, Expressions.BoolExpr> Item => item;
            }
            /// <summary>
            /// Assume case, tag 5, with the same payload type as Assert and Release.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class Assume : Action
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Tuple<Names.QName, Expressions.BoolExpr> item;
                [DebuggerNonUserCode]
                internal Assume(Tuple<Names.QName, Expressions.BoolExpr> item) : base(5)
                {
                    this.item = item;
                }
                [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
                [DebuggerNonUserCode]
                public Tuple<Names.QName, Expressions.BoolExpr> Item => item;
            }
            /// <summary>
            /// Constrain case, tag 6, whose item adds the nested flag triple. PrnAction reads it
            /// directly rather than through AssignmentOf.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class Constrain : Action
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Tuple<Names.QName, Tuple<bool, bool, bool>, Expressions.BoolExpr> item;
                [DebuggerNonUserCode]
                internal Constrain(Tuple<Names.QName, Tuple<bool, bool, bool>, Expressions.BoolExpr> item) : base(6)
                {
                    this.item = item;
                }
                [CompilationMapping(SourceConstructFlags.Field, 6, 0)]
                [DebuggerNonUserCode]
                public Tuple<Names.QName, Tuple<bool, bool, bool>, Expressions.BoolExpr> Item => item;
            }
            /// <summary>
            /// Release case, tag 7, the highest tag, so releases sort after every other kind of
            /// action.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class Release : Action
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Tuple<Names.QName, Expressions.BoolExpr> item;
                [DebuggerNonUserCode]
                internal Release(Tuple<Names.QName, Expressions.BoolExpr> item) : base(7)
                {
                    this.item = item;
                }
                [CompilationMapping(SourceConstructFlags.Field, 7, 0)]
                [DebuggerNonUserCode]
                public Tuple<Names.QName, Expressions.BoolExpr> Item => item;
            }
        }
    }
}
