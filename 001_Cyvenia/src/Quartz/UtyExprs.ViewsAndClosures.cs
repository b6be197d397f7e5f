/*
 * Adds per-case wrapper classes to the UtyExpr union and defines small FSharpFunc closures that
 * work on UtyExpr values and on tuples that hold them. Each wrapper keeps one case object in a
 * hidden _obj field and exposes that object's stored fields through read-only Item properties, so
 * a case's payload can be read without touching the case type. The stateless closures are reached
 * through a static Instance singleton and either compute free variables with UtyFrVars or pick one
 * tuple component. The other closures keep values passed to their constructor, mostly a
 * substitution map that goes to SubstUty or BindingClash on every Invoke. Because each closure is
 * an FSharpFunc, it can be passed to FSharp.Core list, set and map functions wherever a function
 * value is expected.
 */
namespace Cyvenia.Quartz
{
    using System;
    using System.Collections;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using static Cyvenia.Core.Names;
    using static Cyvenia.Core.Specifications;
    using Microsoft.FSharp.Collections;
    using Microsoft.FSharp.Core;

    public static partial class UtyExprs
    {
        public partial class UtyExpr : IEquatable<UtyExpr>, IStructuralEquatable, IComparable<UtyExpr>, IComparable, IStructuralComparable
        {
            internal partial class PastStrongWhenCase
            {
                /// <summary>
                /// The FSharp.Core CompilationMapping attribute marks this property as field index
                /// 0 of union case number 74. The case's two subexpressions come back together as
                /// one Tuple, not as two properties.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.UnionCase, 74, 0)]
                [DebuggerNonUserCode()]
                public Tuple<UtyExprs.UtyExpr, UtyExprs.UtyExpr> Item
                {
                    // DebuggerNonUserCode makes the debugger step over this getter, so stepping
                    // goes straight back to the caller.
                    [DebuggerNonUserCode()]
                    get
                    {
                        // There is no null check on _obj, so a wrapper holding no case object
                        // throws NullReferenceException here, when Item is read.
                        return this._obj.item;
                    }
                }
            }

            /// <summary>
            /// Wraps a UtyPastWeakNext case object, whose payload is a single subexpression, not a
            /// pair.
            /// </summary>
            [SpecialName]
            internal class PastWeakNextCase
            {
                /// <summary>
                /// DebuggerBrowsable Never hides the raw case object from debugger variable
                /// windows, so only the Item view shows.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal UtyExprs.UtyExpr.UtyPastWeakNext _obj;

                /// <summary>
                /// Whenever trimming keeps this constructor, DynamicDependency also keeps every
                /// public and non-public field and property of UtyExpr.
                /// </summary>
                [DebuggerNonUserCode()]
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(UtyExprs.UtyExpr))]
                public PastWeakNextCase(UtyExprs.UtyExpr.UtyPastWeakNext obj)
                {
                    // Stores the reference as given. Later reads of Item therefore see the same
                    // case object, and a null argument goes unnoticed until Item is read.
                    this._obj = obj;
                }

                /// <summary>
                /// This is field index 0 of case 75. It returns one UtyExpr rather than a Tuple,
                /// matching the single-field payload.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.UnionCase, 75, 0)]
                [DebuggerNonUserCode()]
                public UtyExprs.UtyExpr Item
                {
                    [DebuggerNonUserCode()]
                    get
                    {
                        return this._obj.item;
                    }
                }
            }

            /// <summary>
            /// Wraps a UtyPastWeakUntil case object, whose stored payload is a pair of
            /// subexpressions.
            /// </summary>
            [SpecialName]
            internal class PastWeakUntilCase
            {
                /// <summary>
                /// The only state the wrapper has. All reads go through it, and the wrapper copies
                /// nothing.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal UtyExprs.UtyExpr.UtyPastWeakUntil _obj;

                [DebuggerNonUserCode()]
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(UtyExprs.UtyExpr))]
                public PastWeakUntilCase(UtyExprs.UtyExpr.UtyPastWeakUntil obj)
                {
                    this._obj = obj;
                }

                /// <summary>
                /// Case 76, field 0. Callers get both operands at once as Item1 and Item2 of the
                /// returned Tuple.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.UnionCase, 76, 0)]
                [DebuggerNonUserCode()]
                public Tuple<UtyExprs.UtyExpr, UtyExprs.UtyExpr> Item
                {
                    [DebuggerNonUserCode()]
                    get
                    {
                        return this._obj.item;
                    }
                }
            }

            /// <summary>
            /// Wraps a UtyPastWeakBefore case object. It has the same pair-shaped payload as the
            /// Until and When wrappers around it.
            /// </summary>
            [SpecialName]
            internal class PastWeakBeforeCase
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal UtyExprs.UtyExpr.UtyPastWeakBefore _obj;

                [DebuggerNonUserCode()]
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(UtyExprs.UtyExpr))]
                public PastWeakBeforeCase(UtyExprs.UtyExpr.UtyPastWeakBefore obj)
                {
                    this._obj = obj;
                }

                /// <summary>
                /// Case 77, field 0. The getter returns whatever Tuple the case object holds and
                /// builds no new pair.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.UnionCase, 77, 0)]
                [DebuggerNonUserCode()]
                public Tuple<UtyExprs.UtyExpr, UtyExprs.UtyExpr> Item
                {
                    [DebuggerNonUserCode()]
                    get
                    {
                        return this._obj.item;
                    }
                }
            }

            /// <summary>
            /// Wraps a UtyPastWeakWhen case object with a pair of subexpressions.
            /// </summary>
            [SpecialName]
            internal class PastWeakWhenCase
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal UtyExprs.UtyExpr.UtyPastWeakWhen _obj;

                [DebuggerNonUserCode()]
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(UtyExprs.UtyExpr))]
                public PastWeakWhenCase(UtyExprs.UtyExpr.UtyPastWeakWhen obj)
                {
                    this._obj = obj;
                }

                /// <summary>
                /// Case 78, field 0. The result is the Tuple stored in the case, so its two
                /// components are in the order the case stores them.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.UnionCase, 78, 0)]
                [DebuggerNonUserCode()]
                public Tuple<UtyExprs.UtyExpr, UtyExprs.UtyExpr> Item
                {
                    [DebuggerNonUserCode()]
                    get
                    {
                        return this._obj.item;
                    }
                }
            }

            /// <summary>
            /// Wraps a UtyExistsPath case object, whose payload is one subexpression.
            /// </summary>
            [SpecialName]
            internal class ExistsPathCase
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal UtyExprs.UtyExpr.UtyExistsPath _obj;

                [DebuggerNonUserCode()]
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(UtyExprs.UtyExpr))]
                public ExistsPathCase(UtyExprs.UtyExpr.UtyExistsPath obj)
                {
                    this._obj = obj;
                }

                /// <summary>
                /// Case 79, field 0. A single subexpression is returned directly.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.UnionCase, 79, 0)]
                [DebuggerNonUserCode()]
                public UtyExprs.UtyExpr Item
                {
                    [DebuggerNonUserCode()]
                    get
                    {
                        return this._obj.item;
                    }
                }
            }

            /// <summary>
            /// Wraps a UtyForallPath case object. It has the same single-subexpression shape as
            /// ExistsPathCase, but a different case type and tag.
            /// </summary>
            [SpecialName]
            internal class ForallPathCase
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal UtyExprs.UtyExpr.UtyForallPath _obj;

                [DebuggerNonUserCode()]
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(UtyExprs.UtyExpr))]
                public ForallPathCase(UtyExprs.UtyExpr.UtyForallPath obj)
                {
                    this._obj = obj;
                }

                /// <summary>
                /// Case 80, field 0. Reads straight through _obj.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.UnionCase, 80, 0)]
                [DebuggerNonUserCode()]
                public UtyExprs.UtyExpr Item
                {
                    [DebuggerNonUserCode()]
                    get
                    {
                        return this._obj.item;
                    }
                }
            }

            /// <summary>
            /// Wraps the case type UtyEX. The wrapper's class name differs from the case type's
            /// name, so look up the field type when matching the two.
            /// </summary>
            [SpecialName]
            internal class ExistsNextCase
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal UtyExprs.UtyExpr.UtyEX _obj;

                [DebuggerNonUserCode()]
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(UtyExprs.UtyExpr))]
                public ExistsNextCase(UtyExprs.UtyExpr.UtyEX obj)
                {
                    this._obj = obj;
                }

                /// <summary>
                /// Case 81, field 0. It returns the one subexpression stored in the UtyEX object.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.UnionCase, 81, 0)]
                [DebuggerNonUserCode()]
                public UtyExprs.UtyExpr Item
                {
                    [DebuggerNonUserCode()]
                    get
                    {
                        return this._obj.item;
                    }
                }
            }

            /// <summary>
            /// Wraps the case type UtyAX, with a single-subexpression payload.
            /// </summary>
            [SpecialName]
            internal class AllNextCase
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal UtyExprs.UtyExpr.UtyAX _obj;

                [DebuggerNonUserCode()]
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(UtyExprs.UtyExpr))]
                public AllNextCase(UtyExprs.UtyExpr.UtyAX obj)
                {
                    this._obj = obj;
                }

                /// <summary>
                /// Case 82, field 0.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.UnionCase, 82, 0)]
                [DebuggerNonUserCode()]
                public UtyExprs.UtyExpr Item
                {
                    [DebuggerNonUserCode()]
                    get
                    {
                        return this._obj.item;
                    }
                }
            }

            /// <summary>
            /// Wraps the case type UtyEY.
            /// </summary>
            [SpecialName]
            internal class ExistsPreviousCase
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal UtyExprs.UtyExpr.UtyEY _obj;

                [DebuggerNonUserCode()]
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(UtyExprs.UtyExpr))]
                public ExistsPreviousCase(UtyExprs.UtyExpr.UtyEY obj)
                {
                    this._obj = obj;
                }

                /// <summary>
                /// Case 83, field 0. The getter has no side effects, so repeated reads give the
                /// same reference.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.UnionCase, 83, 0)]
                [DebuggerNonUserCode()]
                public UtyExprs.UtyExpr Item
                {
                    [DebuggerNonUserCode()]
                    get
                    {
                        return this._obj.item;
                    }
                }
            }

            /// <summary>
            /// Wraps the case type UtyAY, the last of the single-operand wrappers before the
            /// list-carrying FixEqus case.
            /// </summary>
            [SpecialName]
            internal class AllPreviousCase
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal UtyExprs.UtyExpr.UtyAY _obj;

                [DebuggerNonUserCode()]
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(UtyExprs.UtyExpr))]
                public AllPreviousCase(UtyExprs.UtyExpr.UtyAY obj)
                {
                    this._obj = obj;
                }

                /// <summary>
                /// Case 84, field 0.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.UnionCase, 84, 0)]
                [DebuggerNonUserCode()]
                public UtyExprs.UtyExpr Item
                {
                    [DebuggerNonUserCode()]
                    get
                    {
                        return this._obj.item;
                    }
                }
            }

            /// <summary>
            /// Wraps a UtyFixEqus case object. It is the only wrapper here with two Item
            /// properties: a list of triples and a separate body.
            /// </summary>
            [SpecialName]
            internal class FixEqusCase
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal UtyExprs.UtyExpr.UtyFixEqus _obj;

                [DebuggerNonUserCode()]
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(UtyExprs.UtyExpr))]
                public FixEqusCase(UtyExprs.UtyExpr.UtyFixEqus obj)
                {
                    this._obj = obj;
                }

                /// <summary>
                /// Field 0 of case 85 is a list of (FixSign, QName, UtyExpr) triples.
                /// FixNameSelector, TupleSubstitutionMapper and TripleBodyFreeVars all take this
                /// same triple type, so they can be mapped over this list.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.UnionCase, 85, 0)]
                [DebuggerNonUserCode()]
                public FSharpList<Tuple<FixSign, QName, UtyExprs.UtyExpr>> Item1
                {
                    [DebuggerNonUserCode()]
                    get
                    {
                        // Returns the list object stored in the case. An empty list is passed
                        // through as is, with no special handling.
                        return this._obj.item1;
                    }
                }

                /// <summary>
                /// Field 1 of case 85 is the single body expression, kept apart from the list of
                /// triples.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.UnionCase, 85, 1)]
                [DebuggerNonUserCode()]
                public UtyExprs.UtyExpr Item2
                {
                    [DebuggerNonUserCode()]
                    get
                    {
                        // Read independently of Item1. The two getters share nothing but _obj.
                        return this._obj.item2;
                    }
                }
            }

            /// <summary>
            /// Wraps a UtyConcat case object, whose payload is a pair of subexpressions.
            /// </summary>
            [SpecialName]
            internal class ConcatCase
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal UtyExprs.UtyExpr.UtyConcat _obj;

                [DebuggerNonUserCode()]
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(UtyExprs.UtyExpr))]
                public ConcatCase(UtyExprs.UtyExpr.UtyConcat obj)
                {
                    this._obj = obj;
                }

                /// <summary>
                /// Case 86, field 0. Both operands come back in the Tuple stored by the case.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.UnionCase, 86, 0)]
                [DebuggerNonUserCode()]
                public Tuple<UtyExprs.UtyExpr, UtyExprs.UtyExpr> Item
                {
                    [DebuggerNonUserCode()]
                    get
                    {
                        return this._obj.item;
                    }
                }
            }

            /// <summary>
            /// Wraps a UtyFiniteStar case object with one subexpression.
            /// </summary>
            [SpecialName]
            internal class FiniteStarCase
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal UtyExprs.UtyExpr.UtyFiniteStar _obj;

                [DebuggerNonUserCode()]
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(UtyExprs.UtyExpr))]
                public FiniteStarCase(UtyExprs.UtyExpr.UtyFiniteStar obj)
                {
                    this._obj = obj;
                }

                /// <summary>
                /// Case 87, field 0.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.UnionCase, 87, 0)]
                [DebuggerNonUserCode()]
                public UtyExprs.UtyExpr Item
                {
                    [DebuggerNonUserCode()]
                    get
                    {
                        return this._obj.item;
                    }
                }
            }

            /// <summary>
            /// Wraps a UtyOmegaStar case object with one subexpression.
            /// </summary>
            [SpecialName]
            internal class OmegaStarCase
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal UtyExprs.UtyExpr.UtyOmegaStar _obj;

                [DebuggerNonUserCode()]
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(UtyExprs.UtyExpr))]
                public OmegaStarCase(UtyExprs.UtyExpr.UtyOmegaStar obj)
                {
                    this._obj = obj;
                }

                /// <summary>
                /// Case 88, field 0. This is the highest case tag among the wrappers shown.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.UnionCase, 88, 0)]
                [DebuggerNonUserCode()]
                public UtyExprs.UtyExpr Item
                {
                    [DebuggerNonUserCode()]
                    get
                    {
                        return this._obj.item;
                    }
                }
            }

        }

        /// <summary>
        /// Maps an expression to its set of free names by calling UtyFrVars. It has no fields, so
        /// one shared instance is enough.
        /// </summary>
        [Serializable]
        internal sealed class FreeVarsSelectorOne : FSharpFunc<UtyExprs.UtyExpr, FSharpSet<QName>>
        {
            [DebuggerNonUserCode()]
            internal FreeVarsSelectorOne()
            {
            }

            public override FSharpSet<QName> Invoke(UtyExprs.UtyExpr utye)
            {
                // The result is exactly what UtyFrVars returns for the argument. Nothing is added
                // or filtered here.
                return UtyFrVars(utye);
            }

            /// <summary>
            /// Created once when the type is initialized and shared by every caller. The internal
            /// constructor leaves this as the usual way to get an instance.
            /// </summary>
            internal static readonly UtyExprs.FreeVarsSelectorOne Instance = new UtyExprs.FreeVarsSelectorOne();
        }

        /// <summary>
        /// Behaves the same as FreeVarsSelectorOne: a stateless wrapper around UtyFrVars with its
        /// own singleton.
        /// </summary>
        [Serializable]
        internal sealed class FreeVarsSelectorTwo : FSharpFunc<UtyExprs.UtyExpr, FSharpSet<QName>>
        {
            [DebuggerNonUserCode()]
            internal FreeVarsSelectorTwo()
            {
            }

            public override FSharpSet<QName> Invoke(UtyExprs.UtyExpr utye)
            {
                return UtyFrVars(utye);
            }

            /// <summary>
            /// This is a distinct singleton object, so reference comparison against
            /// FreeVarsSelectorOne.Instance is false even though the results match.
            /// </summary>
            internal static readonly UtyExprs.FreeVarsSelectorTwo Instance = new UtyExprs.FreeVarsSelectorTwo();
        }

        /// <summary>
        /// A third stateless UtyFrVars wrapper with the same input and result types as the two
        /// above.
        /// </summary>
        [Serializable]
        internal sealed class FreeVarsSelectorThree : FSharpFunc<UtyExprs.UtyExpr, FSharpSet<QName>>
        {
            [DebuggerNonUserCode()]
            internal FreeVarsSelectorThree()
            {
            }

            public override FSharpSet<QName> Invoke(UtyExprs.UtyExpr utye)
            {
                return UtyFrVars(utye);
            }

            internal static readonly UtyExprs.FreeVarsSelectorThree Instance = new UtyExprs.FreeVarsSelectorThree();
        }

        /// <summary>
        /// Takes the free names of only the third component of a triple. The first two components
        /// are ignored whatever their types.
        /// </summary>
        [Serializable]
        internal sealed class TripleBodyFreeVars<TFirst, TSecond> : FSharpFunc<Tuple<TFirst, TSecond, UtyExprs.UtyExpr>, FSharpSet<QName>>
        {
            [DebuggerNonUserCode()]
            internal TripleBodyFreeVars()
            {
            }

            public override FSharpSet<QName> Invoke(Tuple<TFirst, TSecond, UtyExprs.UtyExpr> tupledArg)
            {
                // Only Item3 is examined. For a FixEqus triple (s, x, e) the result is
                // UtyFrVars(e), and x is not removed from it here.
                return UtyFrVars(tupledArg.Item3);
            }

            /// <summary>
            /// Because the class is generic, each pair of type arguments has its own static
            /// Instance.
            /// </summary>
            internal static readonly UtyExprs.TripleBodyFreeVars<TFirst, TSecond> Instance = new UtyExprs.TripleBodyFreeVars<TFirst, TSecond>();
        }

        /// <summary>
        /// Selects the middle component of any triple. For the FixEqus triple type this gives the
        /// QName, just as FixNameSelector does.
        /// </summary>
        [Serializable]
        internal sealed class TripleSecondSelector<TFirst, TSecond, TThird> : FSharpFunc<Tuple<TFirst, TSecond, TThird>, TSecond>
        {
            [DebuggerNonUserCode()]
            internal TripleSecondSelector()
            {
            }

            public override TSecond Invoke(Tuple<TFirst, TSecond, TThird> tupledArg)
            {
                // No work beyond the field read. For (a, b, c) it returns b.
                return tupledArg.Item2;
            }

            internal static readonly UtyExprs.TripleSecondSelector<TFirst, TSecond, TThird> Instance = new UtyExprs.TripleSecondSelector<TFirst, TSecond, TThird>();
        }

        /// <summary>
        /// Takes the free names of the second component of a pair. The first component's type is
        /// left open by TFirst.
        /// </summary>
        [Serializable]
        internal sealed class PairBodyFreeVars<TFirst> : FSharpFunc<Tuple<TFirst, UtyExprs.UtyExpr>, FSharpSet<QName>>
        {
            [DebuggerNonUserCode()]
            internal PairBodyFreeVars()
            {
            }

            public override FSharpSet<QName> Invoke(Tuple<TFirst, UtyExprs.UtyExpr> tupledArg)
            {
                // For a pair (k, e) the result is UtyFrVars(e). The key k does not affect the set.
                return UtyFrVars(tupledArg.Item2);
            }

            internal static readonly UtyExprs.PairBodyFreeVars<TFirst> Instance = new UtyExprs.PairBodyFreeVars<TFirst>();
        }

        /// <summary>
        /// Applies a fixed substitution map to whatever expression it is given. It captures the map
        /// instead of using a singleton, so each map needs its own instance.
        /// </summary>
        [Serializable]
        internal sealed class SubstitutionApplierOne : FSharpFunc<UtyExprs.UtyExpr, UtyExprs.UtyExpr>
        {
            /// <summary>
            /// Public and writable. If this field is reassigned after construction, later Invoke
            /// calls use the new map.
            /// </summary>
            public FSharpMap<QName, UtyExprs.UtyExpr> Substitution;

            [DebuggerNonUserCode()]
            internal SubstitutionApplierOne(FSharpMap<QName, UtyExprs.UtyExpr> rho)
            {
                // Keeps the map reference passed in. FSharpMap is immutable, so the captured
                // contents cannot change unless the field itself is replaced.
                this.Substitution = rho;
            }

            public override UtyExprs.UtyExpr Invoke(UtyExprs.UtyExpr utye)
            {
                // Passes the map first and the expression second to SubstUty, and returns its
                // result unchanged.
                return UtyExprs.SubstUty(this.Substitution, utye);
            }
        }

        /// <summary>
        /// Does the same as SubstitutionApplierOne: a closure over one map that calls SubstUty.
        /// </summary>
        [Serializable]
        internal sealed class SubstitutionApplierTwo : FSharpFunc<UtyExprs.UtyExpr, UtyExprs.UtyExpr>
        {
            public FSharpMap<QName, UtyExprs.UtyExpr> Substitution;

            [DebuggerNonUserCode()]
            internal SubstitutionApplierTwo(FSharpMap<QName, UtyExprs.UtyExpr> rho)
            {
                this.Substitution = rho;
            }

            public override UtyExprs.UtyExpr Invoke(UtyExprs.UtyExpr utye)
            {
                // Each call is independent. The same instance can be applied to many expressions,
                // for example through a list map.
                return UtyExprs.SubstUty(this.Substitution, utye);
            }
        }

        /// <summary>
        /// A third closure over a substitution map with the same Invoke behaviour as the two above.
        /// </summary>
        [Serializable]
        internal sealed class SubstitutionApplierThree : FSharpFunc<UtyExprs.UtyExpr, UtyExprs.UtyExpr>
        {
            public FSharpMap<QName, UtyExprs.UtyExpr> Substitution;

            [DebuggerNonUserCode()]
            internal SubstitutionApplierThree(FSharpMap<QName, UtyExprs.UtyExpr> rho)
            {
                this.Substitution = rho;
            }

            public override UtyExprs.UtyExpr Invoke(UtyExprs.UtyExpr utye)
            {
                // The result depends only on the captured map and the argument.
                return UtyExprs.SubstUty(this.Substitution, utye);
            }
        }

        /// <summary>
        /// Takes the bound name out of a FixEqus-style triple. Mapping it over FixEqusCase.Item1
        /// gives the list of names in the same order.
        /// </summary>
        [Serializable]
        internal sealed class FixNameSelector : FSharpFunc<Tuple<FixSign, QName, UtyExprs.UtyExpr>, QName>
        {
            [DebuggerNonUserCode()]
            internal FixNameSelector()
            {
            }

            public override QName Invoke(Tuple<FixSign, QName, UtyExprs.UtyExpr> tupledArg)
            {
                FixSign item = tupledArg.Item1;
                QName item2 = tupledArg.Item2;
                UtyExprs.UtyExpr item3 = tupledArg.Item3;
                // Only the name is returned. For (s, x, e) the result is x.
                return item2;
            }

            /// <summary>
            /// A single shared instance, since the selector holds no state.
            /// </summary>
            internal static readonly UtyExprs.FixNameSelector Instance = new UtyExprs.FixNameSelector();
        }

        /// <summary>
        /// Rewrites a FixEqus-style triple by substituting into its expression while keeping its
        /// sign and name.
        /// </summary>
        [Serializable]
        internal sealed class TupleSubstitutionMapper : FSharpFunc<Tuple<FixSign, QName, UtyExprs.UtyExpr>, Tuple<FixSign, QName, UtyExprs.UtyExpr>>
        {
            /// <summary>
            /// Public and writable, like the map fields of the substitution appliers.
            /// </summary>
            public FSharpMap<QName, UtyExprs.UtyExpr> Substitution;

            [DebuggerNonUserCode()]
            internal TupleSubstitutionMapper(FSharpMap<QName, UtyExprs.UtyExpr> substitution)
            {
                Substitution = substitution;
            }

            public override Tuple<FixSign, QName, UtyExprs.UtyExpr> Invoke(Tuple<FixSign, QName, UtyExprs.UtyExpr> tupledArg)
            {
                FixSign item = tupledArg.Item1;
                QName item2 = tupledArg.Item2;
                UtyExprs.UtyExpr item3 = tupledArg.Item3;
                // Always builds a new Tuple rather than changing the input. For (s, x, e) and map
                // rho it yields (s, x, SubstUty(rho, e)), with rho applied as given and x not
                // taken out of it first.
                return new Tuple<FixSign, QName, UtyExprs.UtyExpr>(item, item2, UtyExprs.SubstUty(this.Substitution, item3));
            }
        }

        /// <summary>
        /// Gives a yes-or-no answer for a name against a captured substitution map, so it can be
        /// used as a predicate over lists or sets of names.
        /// </summary>
        [Serializable]
        internal sealed class BindingClashCheck : FSharpFunc<QName, bool>
        {
            public FSharpMap<QName, UtyExprs.UtyExpr> Substitution;

            [DebuggerNonUserCode()]
            internal BindingClashCheck(FSharpMap<QName, UtyExprs.UtyExpr> rho)
            {
                // The map is fixed at construction. The name is the only per-call input.
                this.Substitution = rho;
            }

            public override bool Invoke(QName xn)
            {
                // The result comes entirely from BindingClash, called with the name first and the
                // map second. The explicit QName type argument ties the call to QName keys.
                return UtyExprs.BindingClash<QName>(xn, this.Substitution);
            }
        }

        [Serializable]
        internal sealed partial class BoundBodyFunc : FSharpFunc<FSharpList<bool>, UtyExprs.UtyExpr>
        {
            /// <summary>
            /// The name captured at construction and stored alongside the body expression.
            /// </summary>
            public QName BoundName;
            /// <summary>
            /// The expression captured together with BoundName. The closure's result type is
            /// UtyExpr, and its input is an FSharpList of bool.
            /// </summary>
            public UtyExprs.UtyExpr Body;

            /// <summary>
            /// Both arguments are stored without checks, so a null name or body is accepted here.
            /// </summary>
            [DebuggerNonUserCode()]
            internal BoundBodyFunc(QName xn, UtyExprs.UtyExpr t)
            {
                this.BoundName = xn;
                // Body is assigned after BoundName, but neither assignment depends on the other.
                this.Body = t;
            }
        }

    }
}
