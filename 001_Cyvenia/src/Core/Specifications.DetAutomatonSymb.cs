/*
 * Defines structural ordering, hashing and equality for DetAutomatonSymb, along with the case
 * factories and case tests for the SpecExpr union. DetAutomatonSymb's CompareTo, Equals and
 * GetHashCode each cover the same nine fields: PositiveLiterals, NegativeLiterals, StateIds,
 * Transitions, Outputs, Guard, ExtraLiterals, Condition and Acceptance. The set-typed fields go
 * through the F# LanguagePrimitives.HashCompare generic helpers, and Guard, Condition and
 * Acceptance use their own comparer-aware methods. The overloads that take an IComparer or
 * IEqualityComparer pass it to every field, while the parameterless Equals uses the ER helpers and
 * the parameterless GetHashCode goes through the F# generic equality comparer. SpecExpr keeps one
 * integer _tag, set once by its internal constructor, and each IsX property compares that tag with
 * a fixed case number from 0 to 19.
 */
namespace Cyvenia.Core {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;
    using System.Security;
    using Microsoft.FSharp.Collections;
    using Microsoft.FSharp.Control;
    using Microsoft.FSharp.Core;
    using Microsoft.FSharp.Core.CompilerServices;
    using Microsoft.FSharp.Linq;
    using Microsoft.FSharp.Linq.RuntimeHelpers;
    using Microsoft.FSharp.Quotations;
    using Microsoft.FSharp.Reflection;


    public static partial class Specifications {
        public sealed partial class DetAutomatonSymb : IEquatable<DetAutomatonSymb>, IStructuralEquatable, IComparable<DetAutomatonSymb>, IComparable, IStructuralComparable {
            /// <summary>
            /// Orders two instances lexicographically over the nine fields, in the same order
            /// Equals checks them. The first field that differs decides the result, and later
            /// fields are never looked at. For example, two automata with different
            /// PositiveLiterals sets compare by those sets alone, even if their Transitions differ
            /// too. The unconditional cast means any argument that is not a DetAutomatonSymb throws
            /// InvalidCastException before anything is compared.
            /// </summary>
            public int CompareTo(object obj, IComparer comp) {
                DetAutomatonSymb a = ((DetAutomatonSymb)obj);
                if ((this)!= null) {
                    // A null argument sorts before any instance, so this branch falls through to
                    // return 1 below.
                    if ((DetAutomatonSymb)obj != null) {
                        // PositiveLiterals is the primary sort key, and every comparison goes
                        // through the caller's comparer so that custom ordering reaches nested
                        // values.
                        int c = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpSet<Expressions.BoolExpr>>(comp, this . PositiveLiterals, a . PositiveLiterals);
                        // A nonzero result is returned exactly as the helper gave it, not
                        // normalised to -1 or 1, so callers must test only its sign.
                        if (c < 0) {
                            return c;
                        }
                        else {
                            if (c > 0) {
                                return c;
                            }
                        }
                        // NegativeLiterals is the second key and is reached only when the
                        // PositiveLiterals sets compare equal.
                        int c_1 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpSet<Expressions.BoolExpr>>(comp, this . NegativeLiterals, a . NegativeLiterals);
                        if (c_1 < 0) {
                            return c_1;
                        }
                        else {
                            if (c_1 > 0) {
                                return c_1;
                            }
                        }
                        // StateIds is compared as a set of ints, so two automata whose state sets
                        // differ only in one id are ordered by F#'s ordering of sets.
                        int d = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpSet<int>>(comp, this . StateIds, a . StateIds);
                        if (d < 0) {
                            return d;
                        }
                        else {
                            if (d > 0) {
                                return d;
                            }
                        }
                        // Transitions is the fourth key and is compared element-wise as a set of
                        // TransEqu values using the same comparer.
                        int c_2 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpSet<Specifications.TransEqu>>(comp, this . Transitions, a . Transitions);
                        if (c_2 < 0) {
                            return c_2;
                        }
                        else {
                            if (c_2 > 0) {
                                return c_2;
                            }
                        }
                        // Outputs is the fifth key. Reordering these blocks would change how
                        // automata sort inside any F# Set or Map that holds them.
                        int d_1 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpSet<Specifications.OutputEqu>>(comp, this . Outputs, a . Outputs);
                        if (d_1 < 0) {
                            return d_1;
                        }
                        else {
                            if (d_1 > 0) {
                                return d_1;
                            }
                        }
                        // Guard is a single BoolExpr rather than a set, and it is still compared
                        // through the generic helper with the caller's comparer.
                        int f = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Expressions.BoolExpr>(comp, this . Guard, a . Guard);
                        if (f < 0) {
                            return f;
                        }
                        else {
                            if (f > 0) {
                                return f;
                            }
                        }
                        int e;
                        // ExtraLiterals comes after Guard in the ordering, even though it is a set
                        // of BoolExpr like the first two keys.
                        e = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpSet<Expressions.BoolExpr>>(comp, this . ExtraLiterals, a . ExtraLiterals);
                        if (e < 0) {
                            return e;
                        }
                        else {
                            if (e > 0) {
                                return e;
                            }
                        }
                        // Condition is the last BoolExpr key before the final tie-breaker.
                        int e_1 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Expressions.BoolExpr>(comp, this . Condition, a . Condition);
                        if (e_1 < 0) {
                            return e_1;
                        }
                        else {
                            if (e_1 > 0) {
                                return e_1;
                            }
                        }
                        // Acceptance is the final tie-breaker, and its own CompareTo result is
                        // returned unchanged. The method returns 0 only when all nine fields
                        // compare equal.
                        return (this.Acceptance).CompareTo(a.Acceptance, comp);
                    }
                    else {
                        // A non-null instance is greater than a null argument.
                        return 1;
                    }
                }
                else {
                    // Completes the null ordering: null sorts before any instance, and two nulls
                    // compare as equal (0).
                    return ((DetAutomatonSymb)obj != null)? -1 : 0;
                }
            }

            /// <summary>
            /// Folds the nine field hashes into one int, starting from 0 and taking the fields in
            /// reverse of the comparison order (Acceptance first, PositiveLiterals last). Each step
            /// computes -1640531527 + (fieldHash + (h &lt;&lt; 6) + (h &gt;&gt; 2)). For example,
            /// if Acceptance hashes to 5, the first step gives -1640531527 + (5 + 0 + 0) =
            /// -1640531522, and the next step shifts that value before adding Condition's hash.
            /// Arithmetic wraps on overflow in the default unchecked context, and &gt;&gt; on a
            /// negative value keeps the sign.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp) {
                if ((this)!= null) {
                    int combinedHash = 0;
                    // Because combinedHash is still 0 here, the shift terms add nothing, and
                    // Acceptance contributes only its own hash plus the constant.
                    combinedHash = ((-1640531527) + (this . Acceptance . GetHashCode(comp) + (((combinedHash << 6) + (combinedHash >> 2 )))));
                    combinedHash = ((-1640531527) + (this . Condition . GetHashCode(comp) + (((combinedHash << 6) + (combinedHash >> 2 )))));
                    // Set-typed fields are hashed through the F# generic hash helper with the same
                    // comparer. This keeps the hash consistent with Equals(obj, comp), which
                    // compares these sets through that comparer.
                    combinedHash = ((-1640531527) + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpSet<Expressions.BoolExpr>>(comp, this . ExtraLiterals) + (((combinedHash << 6) + (combinedHash >> 2)))));
                    combinedHash = ((-1640531527) + (this . Guard . GetHashCode(comp) + (((combinedHash << 6) + (combinedHash >> 2)))));
                    combinedHash = ((-1640531527) + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpSet<Specifications.OutputEqu>>(comp, this . Outputs) + ((((combinedHash << 6)) + (combinedHash >> 2 )))));
                    // Each step shifts the running value, so the order of these lines matters.
                    // Swapping two of them changes every hash produced, though equal objects still
                    // hash alike.
                    combinedHash = ((-1640531527) + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpSet<Specifications.TransEqu>>(comp, this . Transitions) + (((combinedHash << 6) + (combinedHash >> 2)))));
                    combinedHash = ((-1640531527) + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpSet<int>>(comp, this . StateIds) + (((combinedHash << 6) + (combinedHash >> 2)))));
                    combinedHash = ((-1640531527) + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpSet<Expressions.BoolExpr>>(comp, this . NegativeLiterals) + (((combinedHash << 6) + (combinedHash >> 2 )))));
                    // PositiveLiterals is folded in last. Its hash affects the result without
                    // being mixed by any later shift.
                    combinedHash = ((-1640531527) + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpSet<Expressions.BoolExpr>>(comp, this . PositiveLiterals) + (((combinedHash << 6) + (combinedHash >> 2 )))));
                    return combinedHash;
                }
                else {
                    // The null branch hashes to 0, matching the treatment of null in the equality
                    // and comparison methods.
                    return 0;
                }
            }
        
            /// <summary>
            /// Routes the standard hash through the F# generic equality comparer, so the field
            /// combination above is used for dictionaries and sets as well. Because the method is
            /// sealed, case types or subclasses cannot replace it.
            /// </summary>
            public sealed override int GetHashCode() {
                return LanguagePrimitives.GenericEqualityComparer.GetHashCode(this);
            }
            
            /// <summary>
            /// Checks the nine fields in the same order as CompareTo and returns false at the first
            /// one that differs, so later fields are not evaluated. Set fields use the
            /// comparer-aware generic equality helper, and Guard, Condition and Acceptance use
            /// their own Equals with the same comparer.
            /// </summary>
            public bool Equals(DetAutomatonSymb obj, IEqualityComparer comp) {
                if ((this)!= null) {
                    // A null argument is never equal to an instance.
                    if (obj != null) {
                        if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpSet<Expressions.BoolExpr>>(comp, this . PositiveLiterals, obj.PositiveLiterals)) {
                            if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpSet<Expressions.BoolExpr>>(comp, this . NegativeLiterals, obj.NegativeLiterals)) {
                                if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpSet<int>>(comp, this . StateIds, obj.StateIds)) {
                                    if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpSet<Specifications.TransEqu>>(comp, this . Transitions, obj.Transitions)) {
                                        if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpSet<Specifications.OutputEqu>>(comp, this . Outputs, obj.Outputs)) {
                                            // Guard is compared through its own Equals overload,
                                            // so whatever comparer the caller supplied also
                                            // governs BoolExpr equality.
                                            if ((this . Guard).Equals(obj.Guard, comp)) {
                                                if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpSet<Expressions.BoolExpr>>(comp, this . ExtraLiterals, obj.ExtraLiterals)) {
                                                    if ((this . Condition).Equals(obj.Condition, comp)) {
                                                        // Equality holds only if Acceptance also matches,
                                                        // after all eight earlier fields have passed.
                                                        return (this . Acceptance).Equals(obj.Acceptance, comp);
                                                    }
                                                    else {
                                                        return false;
                                                    }
                                                }
                                                else {
                                                    return false;
                                                }
                                            }
                                            else {
                                                return false;
                                            }
                                        }
                                        else {
                                            return false;
                                        }
                                    }
                                    else {
                                        return false;
                                    }
                                }
                                else {
                                    return false;
                                }
                            }
                            else {
                                return false;
                            }
                        }
                        else {
                            return false;
                        }
                    }
                    else {
                        return false;
                    }
                }
                else {
                    // In the null branch, the result is true only when the argument is null as
                    // well.
                    return (obj == null);
                }
            }
            
            /// <summary>
            /// Turns any argument that is not a DetAutomatonSymb, including null, into null before
            /// delegating. Such arguments therefore compare unequal to an instance instead of
            /// throwing.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp) {
                DetAutomatonSymb c = (this) as DetAutomatonSymb;
                if (c != null) {
                    return (c).Equals(((obj is DetAutomatonSymb)? ((DetAutomatonSymb)obj) : null), comp);
                }
                else {
                    return false;
                }
            }
            
            /// <summary>
            /// Checks the same nine fields in the same order as the comparer overload, but uses the
            /// F# ER equality helpers, which treat NaN as equal to itself. Guard, Condition and
            /// Acceptance use their parameterless Equals. Any change to the field list must be made
            /// in both Equals overloads, CompareTo and GetHashCode together, or equal values could
            /// hash or sort differently.
            /// </summary>
            public bool Equals(DetAutomatonSymb obj) {
                if ((this)!= null) {
                    if (obj != null) {
                        // The ER helper is used here instead of a supplied comparer, so this
                        // overload does not depend on how the caller compares nested values.
                        if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpSet<Expressions.BoolExpr>>(this . PositiveLiterals, obj.PositiveLiterals)) {
                            if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpSet<Expressions.BoolExpr>>(this . NegativeLiterals, obj.NegativeLiterals)) {
                                if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpSet<int>>(this . StateIds, obj.StateIds)) {
                                    if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpSet<Specifications.TransEqu>>(this . Transitions, obj.Transitions)) {
                                        if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpSet<Specifications.OutputEqu>>(this . Outputs, obj.Outputs)) {
                                            if ((this . Guard).Equals(obj.Guard)) {
                                                if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpSet<Expressions.BoolExpr>>(this . ExtraLiterals, obj.ExtraLiterals)) {
                                                    if ((this . Condition).Equals(obj.Condition)) {
                                                        return (this . Acceptance).Equals(obj.Acceptance);
                                                    }
                                                    else {
                                                        return false;
                                                    }
                                                }
                                                else {
                                                    return false;
                                                }
                                            }
                                            else {
                                                return false;
                                            }
                                        }
                                        else {
                                            return false;
                                        }
                                    }
                                    else {
                                        return false;
                                    }
                                }
                                else {
                                    return false;
                                }
                            }
                            else {
                                return false;
                            }
                        }
                        else {
                            return false;
                        }
                    }
                    else {
                        return false;
                    }
                }
                else {
                    // Two nulls are treated as equal, matching the 0 that CompareTo returns for
                    // that pair.
                    return (obj == null);
                }
            }

            /// <summary>
            /// Overrides object equality by casting a matching argument and passing anything else
            /// as null, so the result is false for foreign types. Because it is sealed, every
            /// SpecExpr-style or derived use of this type keeps field-wise equality.
            /// </summary>
            public sealed override bool Equals(object obj) {
                DetAutomatonSymb a = (this)as DetAutomatonSymb;
                if (a != null) {
                    return (a).Equals((obj is DetAutomatonSymb)? ((DetAutomatonSymb)obj) : null);
                }
                else {
                    return false;
                }
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
        [CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
        public abstract partial class SpecExpr : IEquatable<SpecExpr>, IStructuralEquatable, IComparable<SpecExpr>, IComparable, IStructuralComparable {
            /// <summary>
            /// Holds the case number fixed at construction. Every IsX property reads only this
            /// value, so a case created with the wrong tag would be reported as a different case.
            /// The field is hidden from the debugger's browsable view.
            /// </summary>
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            internal readonly int _tag;

            /// <summary>
            /// Only code in this assembly can call this constructor, and it just stores the tag.
            /// The DynamicDependency attribute tells the .NET trimmer to keep the type's fields,
            /// nested types and properties, which reflection over the union relies on.
            /// </summary>
            [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SpecExpr))]
            [DebuggerNonUserCode()]
            internal SpecExpr(int _tag) {
                this._tag =_tag;
            }
            
            /// <summary>
            /// The UnionCase mapping attribute links this factory to case number 0. The factory
            /// wraps a single BoolExpr and returns it as a SpecExpr.Atom.
            /// </summary>
            [CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
            [DebuggerNonUserCode()]
            public static SpecExpr NewAtom(Expressions.BoolExpr item) {
                return new SpecExpr.Atom(item);
            }
            
            /// <summary>
            /// True only when _tag is 0, the number that the CompilationMapping attribute on
            /// NewAtom assigns to Atom.
            /// </summary>
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never),System.Diagnostics.DebuggerNonUserCodeAttribute]
            public bool IsAtom {
                [DebuggerNonUserCode()]
                get { return this._tag == 0; }
            }
            
            /// <summary>
            /// Wraps one SpecExpr operand as case 1. The factory passes the argument through
            /// without checking it.
            /// </summary>
            [CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1)]
            [DebuggerNonUserCode()]
            public static SpecExpr NewSpecNeg(Specifications.SpecExpr item) {
                return new SpecExpr.SpecNeg(item);
            }
            
            /// <summary>
            /// Tests for tag 1. The IsX properties compare only integers, so they are cheap enough
            /// to use in place of type tests.
            /// </summary>
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never),System.Diagnostics.DebuggerNonUserCodeAttribute]
            public bool IsSpecNeg {
                [DebuggerNonUserCode()]
                get { return this._tag == 1; }
            }
            
            /// <summary>
            /// Binary cases such as this one take their two operands as one Tuple&lt;SpecExpr,
            /// SpecExpr&gt;, not as two parameters. Callers must build the pair before calling the
            /// factory.
            /// </summary>
            [CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 2)]
            [DebuggerNonUserCode()]
            public static SpecExpr NewSpecConj(Tuple<Specifications.SpecExpr, Specifications.SpecExpr> item) {
                return new SpecExpr.SpecConj(item);
            }
            
            /// <summary>
            /// True only when _tag is 2.
            /// </summary>
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never),System.Diagnostics.DebuggerNonUserCodeAttribute]
            public bool IsSpecConj {
                [DebuggerNonUserCode()]
                get { return this._tag == 2; }
            }
            
            /// <summary>
            /// Case 3 has the same pair-shaped argument as NewSpecConj.
            /// </summary>
            [CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 3)]
            [DebuggerNonUserCode()]
            public static SpecExpr NewSpecDisj(Tuple<Specifications.SpecExpr, Specifications.SpecExpr> item) {
                return new SpecExpr.SpecDisj(item);
            }
            
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never),System.Diagnostics.DebuggerNonUserCodeAttribute]
            public bool IsSpecDisj {
                [DebuggerNonUserCode()]
                get { return this._tag == 3; }
            }
            
            /// <summary>
            /// Case 4 also takes its operands as a single pair. The tuple is handed to the case
            /// constructor unchanged.
            /// </summary>
            [CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 4)]
            [DebuggerNonUserCode()]
            public static SpecExpr NewSpecImpl(Tuple<Specifications.SpecExpr, Specifications.SpecExpr> item) {
                return new SpecExpr.SpecImpl(item);
            }
            
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never),System.Diagnostics.DebuggerNonUserCodeAttribute]
            public bool IsSpecImpl {
                [DebuggerNonUserCode()]
                get { return this._tag == 4; }
            }
            
            /// <summary>
            /// Case 5 completes the pair-taking cases numbered 2 to 5.
            /// </summary>
            [CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 5)]
            [DebuggerNonUserCode()]
            public static SpecExpr NewSpecEqv(Tuple<Specifications.SpecExpr, Specifications.SpecExpr> item) {
                return new SpecExpr.SpecEqv(item);
            }
            
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never),System.Diagnostics.DebuggerNonUserCodeAttribute]
            public bool IsSpecEqv {
                [DebuggerNonUserCode()]
                get { return this._tag == 5; }
            }
            
            /// <summary>
            /// Case 6 takes one SpecExpr operand, like NewSpecNeg.
            /// </summary>
            [CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 6)]
            [DebuggerNonUserCode()]
            public static SpecExpr NewExistsPath(Specifications.SpecExpr item) {
                return new SpecExpr.ExistsPath(item);
            }
            
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never),System.Diagnostics.DebuggerNonUserCodeAttribute]
            public bool IsExistsPath {
                [DebuggerNonUserCode()]
                get { return this._tag == 6; }
            }
            
            /// <summary>
            /// Case 7 is a single-operand case whose mapping number is 7.
            /// </summary>
            [CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 7)]
            [DebuggerNonUserCode()]
            public static SpecExpr NewForallPath(Specifications.SpecExpr item) {
                return new SpecExpr.ForallPath(item);
            }
            
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never),System.Diagnostics.DebuggerNonUserCodeAttribute]
            public bool IsForallPath {
                [DebuggerNonUserCode()]
                get { return this._tag == 7; }
            }
            
            /// <summary>
            /// Cases 8 to 11 (EX, AX, EY, AY) each wrap exactly one SpecExpr. Their tags run
            /// consecutively, so each IsX property below checks one of those numbers.
            /// </summary>
            [CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 8)]
            [DebuggerNonUserCode()]
            public static SpecExpr NewEX(Specifications.SpecExpr item) {
                return new SpecExpr.EX(item);
            }
            
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never),System.Diagnostics.DebuggerNonUserCodeAttribute]
            public bool IsEX {
                [DebuggerNonUserCode()]
                get { return this._tag == 8; }
            }
            
            /// <summary>
            /// Case 9 has one operand, and the operand is stored without any change.
            /// </summary>
            [CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 9)]
            [DebuggerNonUserCode()]
            public static SpecExpr NewAX(Specifications.SpecExpr item) {
                return new SpecExpr.AX(item);
            }
            
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never),System.Diagnostics.DebuggerNonUserCodeAttribute]
            public bool IsAX {
                [DebuggerNonUserCode()]
                get { return this._tag == 9; }
            }
            
            /// <summary>
            /// Case 10 has one operand.
            /// </summary>
            [CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 10)]
            [DebuggerNonUserCode()]
            public static SpecExpr NewEY(Specifications.SpecExpr item) {
                return new SpecExpr.EY(item);
            }
            
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never),System.Diagnostics.DebuggerNonUserCodeAttribute]
            public bool IsEY {
                [DebuggerNonUserCode()]
                get { return this._tag == 10; }
            }
            
            /// <summary>
            /// Case 11 is the last of the four consecutive single-operand cases.
            /// </summary>
            [CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 11)]
            [DebuggerNonUserCode()]
            public static SpecExpr NewAY(Specifications.SpecExpr item) {
                return new SpecExpr.AY(item);
            }
            
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never),System.Diagnostics.DebuggerNonUserCodeAttribute]
            public bool IsAY {
                [DebuggerNonUserCode()]
                get { return this._tag == 11; }
            }
            
            /// <summary>
            /// Case 12 is the only factory here whose argument contains an FSharpList. It takes a
            /// pair made of a list of (FixSign, QName, SpecExpr) triples and a trailing SpecExpr,
            /// and an empty list is passed through like any other.
            /// </summary>
            [CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 12)]
            [DebuggerNonUserCode()]
            public static SpecExpr NewFixEqus(Tuple<FSharpList<Tuple<Specifications.FixSign, Names.QName, Specifications.SpecExpr>>, Specifications.SpecExpr> item) {
                return new SpecExpr.FixEqus(item);
            }
            
            /// <summary>
            /// True only when _tag is 12. Code that matches this case reads the list and the
            /// trailing expression from the FixEqus case type.
            /// </summary>
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never),System.Diagnostics.DebuggerNonUserCodeAttribute]
            public bool IsFixEqus {
                [DebuggerNonUserCode()]
                get { return this._tag == 12; }
            }
            
            /// <summary>
            /// Cases 13 to 15 (Next, Always, Eventual) each wrap a single SpecExpr.
            /// </summary>
            [CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 13)]
            [DebuggerNonUserCode()]
            public static SpecExpr NewNext(Specifications.SpecExpr item) {
                return new SpecExpr.Next(item);
            }
            
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never),System.Diagnostics.DebuggerNonUserCodeAttribute]
            public bool IsNext {
                [DebuggerNonUserCode()]
                get { return this._tag == 13; }
            }
            
            /// <summary>
            /// Case 14 has one operand.
            /// </summary>
            [CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 14)]
            [DebuggerNonUserCode()]
            public static SpecExpr NewAlways(Specifications.SpecExpr item) {
                return new SpecExpr.Always(item);
            }
            
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never),System.Diagnostics.DebuggerNonUserCodeAttribute]
            public bool IsAlways {
                [DebuggerNonUserCode()]
                get { return this._tag == 14; }
            }
            
            /// <summary>
            /// Case 15 has one operand.
            /// </summary>
            [CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 15)]
            [DebuggerNonUserCode()]
            public static SpecExpr NewEventual(Specifications.SpecExpr item) {
                return new SpecExpr.Eventual(item);
            }
            
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never),System.Diagnostics.DebuggerNonUserCodeAttribute]
            public bool IsEventual {
                [DebuggerNonUserCode()]
                get { return this._tag == 15; }
            }
            
            /// <summary>
            /// Cases 16 to 19 go back to the pair-shaped Tuple&lt;SpecExpr, SpecExpr&gt; argument
            /// used by cases 2 to 5.
            /// </summary>
            [CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 16)]
            [DebuggerNonUserCode()]
            public static SpecExpr NewStrongUntil(Tuple<Specifications.SpecExpr, Specifications.SpecExpr> item) {
                return new SpecExpr.StrongUntil(item);
            }
            
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never),System.Diagnostics.DebuggerNonUserCodeAttribute]
            public bool IsStrongUntil {
                [DebuggerNonUserCode()]
                get { return this._tag == 16; }
            }
            
            /// <summary>
            /// Case 17 takes its two operands as one pair.
            /// </summary>
            [CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 17)]
            [DebuggerNonUserCode()]
            public static SpecExpr NewStrongBefore(Tuple<Specifications.SpecExpr, Specifications.SpecExpr> item) {
                return new SpecExpr.StrongBefore(item);
            }
            
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never),System.Diagnostics.DebuggerNonUserCodeAttribute]
            public bool IsStrongBefore {
                [DebuggerNonUserCode()]
                get { return this._tag == 17; }
            }
            
            /// <summary>
            /// Case 18 takes its two operands as one pair.
            /// </summary>
            [CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 18)]
            [DebuggerNonUserCode()]
            public static SpecExpr NewStrongWhen(Tuple<Specifications.SpecExpr, Specifications.SpecExpr> item) {
                return new SpecExpr.StrongWhen(item);
            }
            
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never),System.Diagnostics.DebuggerNonUserCodeAttribute]
            public bool IsStrongWhen {
                [DebuggerNonUserCode()]
                get { return this._tag == 18; }
            }
            
            /// <summary>
            /// Case 19 carries the highest tag, so any tag above 19 matches none of the IsX
            /// properties.
            /// </summary>
            [CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 19)]
            [DebuggerNonUserCode()]
            public static SpecExpr NewWeakUntil(Tuple<Specifications.SpecExpr, Specifications.SpecExpr> item) {
                return new SpecExpr.WeakUntil(item);
            }
            
            /// <summary>
            /// True only when _tag is 19.
            /// </summary>
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never),System.Diagnostics.DebuggerNonUserCodeAttribute]
            public bool IsWeakUntil {
                [DebuggerNonUserCode()]
                get { return this._tag == 19; }
            }
        }
    }
}
