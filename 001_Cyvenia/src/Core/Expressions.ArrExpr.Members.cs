/*
 * Defines the array-valued expression type as six cases, each a nested class tagged 0 to 5, along
 * with the structural ordering, hashing, equality entry points and printing shared by all of them.
 * Callers build values through the NewX factories, which call the internal case constructors that
 * set the tag. Tag and the IsX properties read the tag back. CompareTo and GetHashCode switch on
 * it, cast to the matching case class and walk its fields. Nested comparisons and hashes go
 * through the F# generic comparer and equality comparer, so they recurse into contained
 * expressions, names and types. Two wrapper classes on RealExpr expose fields of its access cases
 * as read-only properties.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace Cyvenia.Core
{
    public static partial class Expressions
    {
        /// <summary>
        /// Real valued expressions
        /// </summary>
        public abstract partial class RealExpr : IEquatable<RealExpr>, IStructuralEquatable, IComparable, IComparable<RealExpr>, IStructuralComparable
        {
            internal partial class RealArrAccParts
            {
                /// <summary>
                /// Each read goes through the wrapped case object's field, so the property reflects
                /// that object rather than a value captured when the wrapper was built.
                /// </summary>
                public ArrExpr Item1 => _obj.item1;
                public NatExpr Item2 => _obj.item2;
            }

            /// <summary>
            /// Read-only view over a RealTupAcc case: it holds the case object and forwards its two
            /// fields as named properties.
            /// </summary>
            internal class RealTupAccParts
            {
                /// <summary>
                /// Hidden from the debugger so that only Item1 and Item2 appear when a wrapper is
                /// inspected, not the raw case object as well.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal readonly RealExpr.RealTupAcc _obj;
                /// <summary>
                /// Keeps the listed fields and properties of RealExpr from being trimmed whenever
                /// this constructor is kept, because the forwarded fields are reached through
                /// members that a trimmer might otherwise drop.
                /// </summary>
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(RealExpr))]
                public RealTupAccParts(RealExpr.RealTupAcc obj)
                {
                    // Stores the reference without copying, so later reads of Item1 and Item2 see
                    // the fields of this same object.
                    _obj = obj;
                }
                /// <summary>
                /// The tuple expression being accessed.
                /// </summary>
                public TupExpr Item1 => _obj.item1;
                /// <summary>
                /// The integer position inside that tuple; no range check is made here.
                /// </summary>
                public int Item2 => _obj.item2;
            }
        }
        /// <summary>
        /// Array valued expressions
        /// </summary>
        [Serializable]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public abstract partial class ArrExpr : IEquatable<ArrExpr>, IStructuralEquatable, IComparable, IComparable<ArrExpr>, IStructuralComparable
        {
            /// <summary>
            /// Case discriminator fixed at construction: 0 ArrVar, 1 ArrOfExprL, 2 ArrIte, 3
            /// ArrCase, 4 ArrArrAcc, 5 ArrTupAcc. Comparison, hashing and the IsX properties all
            /// depend on this mapping, so a case's number and its class must stay in step.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal readonly int _tag;
            /// <summary>
            /// Keeps public and non-public fields, nested case types and properties of ArrExpr from
            /// trimming, since construction reaches the case classes through this base constructor.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ArrExpr))]
            internal ArrExpr(int _tag)
            {
                // Each case constructor passes its own fixed number here through base(n), and
                // nothing reassigns the field afterwards.
                this._tag = _tag;
            }
            /// <summary>
            /// The CompilationMapping index ties this factory to union case 0; the case
            /// constructors are internal, so factories like this are the public way to build a
            /// value.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            public static ArrExpr NewArrVar(Names.QName item1, Tuple<int, Types.QType> item2) => new ArrExpr.ArrVar(item1, item2);
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsArrVar => Tag == 0;

            /// <summary>
            /// Wraps a list of general expressions as an array literal; the list is stored as
            /// given.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            public static ArrExpr NewArrOfExprL(FSharpList<Expr> item) => new ArrExpr.ArrOfExprL(item);
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsArrOfExprL => Tag == 1;

            /// <summary>
            /// Builds an if-then-else: a boolean condition and two array branches.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
            public static ArrExpr NewArrIte(BoolExpr item1, ArrExpr item2, ArrExpr item3) => new ArrExpr.ArrIte(item1, item2, item3);
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsArrIte => Tag == 2;

            /// <summary>
            /// Builds a guarded choice: a list of (condition, array) pairs plus a final array,
            /// which CompareTo orders after the pair list.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
            public static ArrExpr NewArrCase(FSharpList<Tuple<BoolExpr, ArrExpr>> item1, ArrExpr item2) => new ArrExpr.ArrCase(item1, item2);
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsArrCase => Tag == 3;

            /// <summary>
            /// Builds an access into an array-valued expression at a natural-number index
            /// expression.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
            public static ArrExpr NewArrArrAcc(ArrExpr item1, NatExpr item2) => new ArrExpr.ArrArrAcc(item1, item2);
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsArrArrAcc => Tag == 4;

            /// <summary>
            /// Builds an access into a tuple expression at a fixed integer position.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
            public static ArrExpr NewArrTupAcc(TupExpr item1, int item2) => new ArrExpr.ArrTupAcc(item1, item2);
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsArrTupAcc => Tag == 5;

            /// <summary>
            /// Public read of the discriminator; the switches in CompareTo and GetHashCode dispatch
            /// on this value.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int Tag => _tag;
            /// <summary>
            /// Backs the DebuggerDisplay attributes on the base and case classes.
            /// </summary>
            [SpecialName, DebuggerNonUserCode]
            internal object __DebugDisplay()
            {
                // Formats the value with F# structured printing using the "%+0.8A" format, so the
                // debugger shows the case and its fields rather than calling ToString.
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ArrExpr, string>>(new PrintfFormat<FSharpFunc<ArrExpr, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
            }

            /// <summary>
            /// Orders expressions by case tag first, then field by field within the same case,
            /// stopping at the first field that differs. Nested values are compared with the F#
            /// generic comparer, so the order recurses through the whole expression tree.
            /// </summary>
            public int CompareTo(ArrExpr obj)
            {
                if (this != null)
                {
                    // A null argument is handled at the end of the method: a non-null instance
                    // ranks after it.
                    if (obj != null)
                    {
                        var tag = _tag;
                        var tag2 = obj._tag;
                        // For equal tags both objects are the same case class, which makes the
                        // casts in each branch valid.
                        if (tag == tag2)
                        {
                            switch (Tag)
                            {
                                case 0:
                                    {
                                        // ArrVar compares the name first, then the integer in the
                                        // tuple, then the QType.
                                        var expr = (ArrExpr.ArrVar)this;
                                        var vexpr = (ArrExpr.ArrVar)obj;
                                        var comparer = LanguagePrimitives.GenericComparer;
                                        var x = expr.item1;
                                        var y = vexpr.item1;
                                        int num = x.CompareTo(y, comparer);
                                        // Any nonzero result from the name comparison decides the
                                        // order at once; the tuple is only looked at on a tie.
                                        if (num < 0)
                                        {
                                            return num;
                                        }
                                        if (num > 0)
                                        {
                                            return num;
                                        }
                                        comparer = LanguagePrimitives.GenericComparer;
                                        var tuple = expr.item2;
                                        var tuple2 = vexpr.item2;
                                        int num2 = tuple.Item1;
                                        Types.QType item = tuple.Item2;
                                        int num3 = tuple2.Item1;
                                        Types.QType item2 = tuple2.Item2;
                                        // Yields -1, 0 or 1 without subtracting, so extreme values
                                        // cannot overflow; for 3 against 7 it gives 0 - 1 = -1.
                                        int num4 = ((num2 > num3) ? 1 : 0) - ((num2 < num3) ? 1 : 0);
                                        if (num4 != 0)
                                        {
                                            return num4;
                                        }
                                        return item.CompareTo(item2, comparer);
                                    }
                                case 1:
                                    {
                                        var arrOfExprL = (ArrExpr.ArrOfExprL)this;
                                        var arrOfExprL2 = (ArrExpr.ArrOfExprL)obj;
                                        var comparer2 = LanguagePrimitives.GenericComparer;
                                        var item3 = arrOfExprL.item;
                                        var item4 = arrOfExprL2.item;
                                        // The two expression lists are compared structurally,
                                        // element by element, through the generic comparer.
                                        return item3.CompareTo(item4, comparer2);
                                    }
                                case 2:
                                    {
                                        // ArrIte compares the condition first, then the
                                        // then-branch, then the else-branch.
                                        var arrIte = (ArrExpr.ArrIte)this;
                                        var arrIte2 = (ArrExpr.ArrIte)obj;
                                        var comparer3 = LanguagePrimitives.GenericComparer;
                                        var item5 = arrIte.item1;
                                        var item6 = arrIte2.item1;
                                        int num5 = item5.CompareTo(item6, comparer3);
                                        if (num5 < 0)
                                        {
                                            return num5;
                                        }
                                        if (num5 > 0)
                                        {
                                            return num5;
                                        }
                                        comparer3 = LanguagePrimitives.GenericComparer;
                                        var item7 = arrIte.item2;
                                        var item8 = arrIte2.item2;
                                        int num6 = item7.CompareTo(item8, comparer3);
                                        if (num6 < 0)
                                        {
                                            return num6;
                                        }
                                        if (num6 > 0)
                                        {
                                            return num6;
                                        }
                                        comparer3 = LanguagePrimitives.GenericComparer;
                                        var item9 = arrIte.item3;
                                        var item10 = arrIte2.item3;
                                        return item9.CompareTo(item10, comparer3);
                                    }
                                case 3:
                                    {
                                        // ArrCase compares the pair lists structurally first and
                                        // uses the final array only on a tie.
                                        var caseArr = (ArrExpr.ArrCase)this;
                                        var caseArr2 = (ArrExpr.ArrCase)obj;
                                        var comparer4 = LanguagePrimitives.GenericComparer;
                                        var item11 = caseArr.item1;
                                        var item12 = caseArr2.item1;
                                        int num7 = item11.CompareTo(item12, comparer4);
                                        if (num7 < 0)
                                        {
                                            return num7;
                                        }
                                        if (num7 > 0)
                                        {
                                            return num7;
                                        }
                                        comparer4 = LanguagePrimitives.GenericComparer;
                                        var item13 = caseArr.item2;
                                        var item14 = caseArr2.item2;
                                        return item13.CompareTo(item14, comparer4);
                                    }
                                case 4:
                                    {
                                        // ArrArrAcc compares the accessed array first, then the
                                        // index expression.
                                        var arrArrAcc = (ArrExpr.ArrArrAcc)this;
                                        var arrArrAcc2 = (ArrExpr.ArrArrAcc)obj;
                                        var comparer5 = LanguagePrimitives.GenericComparer;
                                        var item15 = arrArrAcc.item1;
                                        var item16 = arrArrAcc2.item1;
                                        int num8 = item15.CompareTo(item16, comparer5);
                                        if (num8 < 0)
                                        {
                                            return num8;
                                        }
                                        if (num8 > 0)
                                        {
                                            return num8;
                                        }
                                        comparer5 = LanguagePrimitives.GenericComparer;
                                        var item17 = arrArrAcc.item2;
                                        var item18 = arrArrAcc2.item2;
                                        return item17.CompareTo(item18, comparer5);
                                    }
                                case 5:
                                    {
                                        // ArrTupAcc compares the tuple expression first, then the
                                        // integer position.
                                        var arrTupAcc = (ArrExpr.ArrTupAcc)this;
                                        var arrTupAcc2 = (ArrExpr.ArrTupAcc)obj;
                                        var comparer6 = LanguagePrimitives.GenericComparer;
                                        var item19 = arrTupAcc.item1;
                                        var item20 = arrTupAcc2.item1;
                                        int num9 = item19.CompareTo(item20, comparer6);
                                        if (num9 < 0)
                                        {
                                            return num9;
                                        }
                                        if (num9 > 0)
                                        {
                                            return num9;
                                        }
                                        comparer6 = LanguagePrimitives.GenericComparer;
                                        int num10 = arrTupAcc.item2;
                                        int num11 = arrTupAcc2.item2;
                                        // Same overflow-free sign computation as in the ArrVar
                                        // branch; positions 2 and 2 give 0.
                                        return ((num10 > num11) ? 1 : 0) - ((num10 < num11) ? 1 : 0);
                                    }
                            }
                        }
                        // Different cases are ordered by tag, so every ArrVar sorts before every
                        // ArrIte: tags 0 and 2 give -2. Callers should only rely on the sign of
                        // the result.
                        return tag - tag2;
                    }
                    // A non-null instance compared with a null argument ranks after it.
                    return 1;
                }
                if (obj != null)
                {
                    return -1;
                }
                // Two nulls compare equal.
                return 0;
            }
            /// <summary>
            /// Casts before delegating, so an argument that is not an ArrExpr throws
            /// InvalidCastException, while null falls into the null ordering above.
            /// </summary>
            public int CompareTo(object obj)
            {
                return CompareTo((ArrExpr)obj);
            }
            /// <summary>
            /// Starts from the case tag and folds in each field's hash from last to first. Each
            /// step is num = C + (fieldHash + (num &lt;&lt; 6) + (num &gt;&gt; 2)), with C a fixed
            /// constant, so case and field order both affect the result. Nested hashes use the
            /// given comparer.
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
                                var expr = (ArrExpr.ArrVar)this;
                                // Starts from 0, the ArrVar tag. The shift terms are 0 on the
                                // first step, so num2 plus the tuple term is the whole first
                                // value.
                                num = 0;
                                int num2 = -1640531527;
                                var tuple = expr.item2;
                                int item = tuple.Item1;
                                Types.QType item2 = tuple.Item2;
                                // The tuple's integer is multiplied by 33 through (item << 5) +
                                // item and then XORed with the QType hash, because + binds tighter
                                // than ^.
                                num = num2 + (((item << 5) + item ^ item2.GetHashCode(comp)) + ((num << 6) + (num >> 2)));
                                // The name is folded in last, on top of the tuple hash.
                                num = -1640531527 + (expr.item1.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                                return num;
                            }
                        case 1:
                            {
                                var arrOfExprL = (ArrExpr.ArrOfExprL)this;
                                num = 1;
                                // With num = 1 the mixing term is (1 << 6) + (1 >> 2) = 64, so the
                                // result is C + (listHash + 64).
                                num = -1640531527 + (arrOfExprL.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                                return num;
                            }
                        case 2:
                            {
                                var arrIte = (ArrExpr.ArrIte)this;
                                num = 2;
                                // The else-branch is folded in first and the condition last, which
                                // is the reverse of the order CompareTo uses.
                                num = -1640531527 + (arrIte.item3.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                                num = -1640531527 + (arrIte.item2.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                                num = -1640531527 + (arrIte.item1.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                                return num;
                            }
                        case 3:
                            {
                                var caseArr = (ArrExpr.ArrCase)this;
                                num = 3;
                                num = -1640531527 + (caseArr.item2.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                                num = -1640531527 + (caseArr.item1.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                                return num;
                            }
                        case 4:
                            {
                                var arrArrAcc = (ArrExpr.ArrArrAcc)this;
                                num = 4;
                                num = -1640531527 + (arrArrAcc.item2.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                                num = -1640531527 + (arrArrAcc.item1.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                                return num;
                            }
                        case 5:
                            {
                                var arrTupAcc = (ArrExpr.ArrTupAcc)this;
                                num = 5;
                                // The integer position is added directly as its own hash before
                                // the tuple expression is folded in.
                                num = -1640531527 + (arrTupAcc.item2 + ((num << 6) + (num >> 2)));
                                num = -1640531527 + (arrTupAcc.item1.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                                return num;
                            }
                    }
                }
                // Reached only for a null receiver, which hashes to 0.
                return 0;
            }
            /// <summary>
            /// Sealed so that no case class can override it, and it uses the F# generic equality
            /// comparer so hashing agrees with structural equality.
            /// </summary>
            public sealed override int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Anything that is not an ArrExpr, including null, is unequal; an ArrExpr goes to the
            /// typed overload with the same comparer.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                ArrExpr arrExpr = obj as ArrExpr;
                if (arrExpr != null)
                {
                    return Equals(arrExpr, comp);
                }
                return false;
            }
            /// <summary>
            /// Does not use the receiver: it takes the printer functions of a condition and an
            /// array and wraps the pair in a TypedPrinter, returned as a curried function from int
            /// to a string sink.
            /// </summary>
            public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> pprinterCase(BoolExpr t1, ArrExpr t2)
            {
                FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> pprinter = t1.pprinter;
                FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> pprinter2 = t2.pprinter;
                return new TypedPrinter(pprinter, pprinter2);
            }

            public override string ToString()
            {
                // Formats the expression through its pprinter with the integer argument 1000 and
                // turns the printed output into a string with Printer.Prn2Str.
                return Printer.Prn2Str(pprinter.Invoke(1000));
            }

            /// <summary>
            /// Sealed for the same reason as GetHashCode(): any non-ArrExpr argument or null gives
            /// false, and an ArrExpr goes to the typed Equals.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                ArrExpr arrExpr = obj as ArrExpr;
                if (arrExpr != null)
                {
                    return Equals(arrExpr);
                }
                return false;
            }
            /// <summary>
            /// Case 0: a named array variable carrying a qualified name and an (int, QType) pair.
            /// The debugger shows it through ArrVarView.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(ArrExpr.ArrVarView))]
            public class ArrVar : ArrExpr
            {
                /// <summary>
                /// The qualified name; CompareTo orders on it first, and the hash folds it in last.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal readonly Names.QName item1;
                /// <summary>
                /// The (int, QType) pair, compared component by component after the name.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal readonly Tuple<int, Types.QType> item2;
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ArrExpr))]
                internal ArrVar(Names.QName item1, Tuple<int, Types.QType> item2) : base(0)
                {
                    this.item1 = item1;
                    this.item2 = item2;
                }
                /// <summary>
                /// Field(0, 0) marks this as the first field of union case 0 for F# reflection and
                /// pattern matching.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
                public Names.QName Item1 => item1;
                [CompilationMapping(SourceConstructFlags.Field, 0, 1)]
                public Tuple<int, Types.QType> Item2 => item2;
            }
            /// <summary>
            /// Case 1: an array literal holding a list of general expressions.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(ArrExpr.ArrOfExprLView))]
            public class ArrOfExprL : ArrExpr
            {
                /// <summary>
                /// Compared and hashed as one structural list value.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal readonly FSharpList<Expr> item;
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ArrExpr))]
                internal ArrOfExprL(FSharpList<Expr> item) : base(1)
                {
                    this.item = item;
                }
                [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
                public FSharpList<Expr> Item => item;
            }
            /// <summary>
            /// Case 2: a conditional array expression made of a condition and two array branches.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(ArrExpr.ArrIteView))]
            public class ArrIte : ArrExpr
            {
                /// <summary>
                /// The condition; CompareTo looks at it first, and the hash folds it in last.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal readonly BoolExpr item1;
                /// <summary>
                /// The branch taken when the condition holds.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal readonly ArrExpr item2;
                /// <summary>
                /// The branch taken otherwise.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal readonly ArrExpr item3;
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ArrExpr))]
                internal ArrIte(BoolExpr item1, ArrExpr item2, ArrExpr item3) : base(2)
                {
                    this.item1 = item1;
                    this.item2 = item2;
                    this.item3 = item3;
                }
                [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
                public BoolExpr Item1 => item1;
                [CompilationMapping(SourceConstructFlags.Field, 2, 1)]
                public ArrExpr Item2 => item2;
                [CompilationMapping(SourceConstructFlags.Field, 2, 2)]
                public ArrExpr Item3 => item3;
            }
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(ArrExpr.ArrCaseView))]
            public partial class ArrCase : ArrExpr
            {
                /// <summary>
                /// The guarded alternatives as (condition, array) pairs, compared and hashed as one
                /// structural list.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal readonly FSharpList<Tuple<BoolExpr, ArrExpr>> item1;
                /// <summary>
                /// The fallback array, compared only when the pair lists tie.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal readonly ArrExpr item2;
            }
        }
    }
}
