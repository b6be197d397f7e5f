/*
 * Holds the data types for BDD-based model checking by induction. KripkeStructureBDD is an F#
 * record: it stores state-index encodings, the current- and next-step variable expressions, and
 * three integer ids for the initial, transition and safety formulas. NodeClass is a union of three
 * cases that carry no data. The remaining types are small stateless function objects. They map,
 * filter or rewrite (BoolExpr, value) pairs by calling ExtractModelLiteral, StripNextWrapper,
 * TransformBoolPair or the BDD.Index2BoolExpr table. Equality, ordering and hashing use the
 * FSharp.Core structural helpers, so these values behave like F# values in maps, sets and
 * comparisons.
 */
#pragma warning disable 1182
#pragma warning disable 1591

using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using static Cyvenia.Core.Expressions;
using Cyvenia.Analysis;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Cyvenia.TeachingTools
{
    public static partial class ModelCheckingInduction
    {
        /// <summary>
        /// Returns the shared GenericToStringFunc&lt;T&gt;.Instance for the requested T rather than
        /// building a new formatter on each call.
        /// </summary>
        internal static FSharpFunc<T, string> GetStringFormatter<T>()
        {
            return GenericToStringFunc<T>.Instance;
        }

        /// Represents Kripke structures by means of BDDs
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class KripkeStructureBDD : IEquatable<KripkeStructureBDD>, IStructuralEquatable, IComparable<KripkeStructureBDD>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// Array of int-to-bool maps, kept exactly as the constructor received it and exposed
            /// read-only through stateIdxEnc. It is the first key in ordering and the last value
            /// folded into the hash.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FSharpMap<int, bool>[] StateIndexMaps;
            /// <summary>
            /// Expressions for the current-step variables. Next-step counterparts live in
            /// NxtVarExprs. Both lists take part in equality and hashing.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FSharpList<BoolExpr> NowVarExprs;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FSharpList<BoolExpr> NxtVarExprs;
            /// <summary>
            /// The three formula ids are plain ints. Equality compares them with ==, and they are
            /// the first values mixed into GetHashCode.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal int InitPhiId;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal int TransPhiId;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal int SafePhiId;

            /// <summary>
            /// The Field indexes 0 to 5 fix the record's field order (stateIdxEnc, nowVars,
            /// nxtVars, phiInit, phiTrans, phiSafe) for F# reflection and the %A printer.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public FSharpMap<int, bool>[] stateIdxEnc
            {
                [DebuggerNonUserCode]
                get { return StateIndexMaps; }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public FSharpList<BoolExpr> nowVars
            {
                [DebuggerNonUserCode]
                get { return NowVarExprs; }
            }

            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public FSharpList<BoolExpr> nxtVars
            {
                [DebuggerNonUserCode]
                get { return NxtVarExprs; }
            }

            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public int phiInit
            {
                [DebuggerNonUserCode]
                get { return InitPhiId; }
            }

            [CompilationMapping(SourceConstructFlags.Field, 4)]
            public int phiTrans
            {
                [DebuggerNonUserCode]
                get { return TransPhiId; }
            }

            [CompilationMapping(SourceConstructFlags.Field, 5)]
            public int phiSafe
            {
                [DebuggerNonUserCode]
                get { return SafePhiId; }
            }

            /// <summary>
            /// DynamicDependency keeps every field and property of this type when the app is
            /// trimmed, so reflection-based printing and comparison still find them. The
            /// constructor assigns its arguments directly and does no validation.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields |
                               DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(KripkeStructureBDD))]
            public KripkeStructureBDD(FSharpMap<int, bool>[] stateIdxEnc, FSharpList<BoolExpr> nowVars, FSharpList<BoolExpr> nxtVars, int phiInit, int phiTrans, int phiSafe)
            {
                // Only the array reference is stored, not a copy, so later changes to the caller's
                // array show up in this record and in its equality and hash.
                StateIndexMaps = stateIdxEnc;
                NowVarExprs = nowVars;
                NxtVarExprs = nxtVars;
                InitPhiId = phiInit;
                TransPhiId = phiTrans;
                SafePhiId = phiSafe;
            }

            /// <summary>
            /// Formats the whole record with the F# "%+A" structured printer, which lists each
            /// field by name.
            /// </summary>
            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<KripkeStructureBDD, string>>(
                    new PrintfFormat<FSharpFunc<KripkeStructureBDD, string>, Unit, string, string, KripkeStructureBDD>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Orders lexicographically: StateIndexMaps first, then NowVarExprs, and only when both
            /// tie does it hand over to CompareRemainingFields.
            /// </summary>
            public int CompareTo(KripkeStructureBDD obj)
            {
                // A null argument sorts below any instance, so x.CompareTo(null) is 1.
                if (obj == null)
                {
                    return 1;
                }
                // Uses LanguagePrimitives.GenericComparer so the array of maps is compared
                // structurally, element by element, not by reference.
                int result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpMap<int, bool>[]>(LanguagePrimitives.GenericComparer, StateIndexMaps, obj.StateIndexMaps);
                if (result != 0)
                {
                    return result;
                }
                result = NowVarExprs.CompareTo((object)obj.NowVarExprs, LanguagePrimitives.GenericComparer);
                if (result != 0)
                {
                    return result;
                }
                // Hands the remaining ordering to CompareRemainingFields with a null third
                // argument. The comparer-taking overload uses CompareRemainingFieldsWithComparer
                // instead.
                return CompareRemainingFields(this, obj, null);
            }

            /// <summary>
            /// The cast throws InvalidCastException for an object of another type, while a null
            /// object becomes a null record and returns 1.
            /// </summary>
            public int CompareTo(object obj)
            {
                return CompareTo((KripkeStructureBDD)obj);
            }

            /// <summary>
            /// Same key order as CompareTo(KripkeStructureBDD), but every comparison goes through
            /// the supplied comparer, so structural sorting by outer F# code stays consistent.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                KripkeStructureBDD other = (KripkeStructureBDD)obj;
                if (other == null)
                {
                    return 1;
                }
                int result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpMap<int, bool>[]>(comp, StateIndexMaps, other.StateIndexMaps);
                if (result != 0)
                {
                    return result;
                }
                result = NowVarExprs.CompareTo((object)other.NowVarExprs, comp);
                if (result != 0)
                {
                    return result;
                }
                return CompareRemainingFieldsWithComparer(comp, this, other, null);
            }

            /// <summary>
            /// Folds all six fields into one int, starting from zero. Each step computes hash =
            /// -1640531527 + field + (hash &lt;&lt; 6) + (hash &gt;&gt; 2). The fields go in
            /// reverse declaration order: SafePhiId first, StateIndexMaps last.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                int hash = 0;
                // Worked step: with hash = 0 and SafePhiId = 5, the shifts add nothing and hash
                // becomes -1640531527 + 5 = -1640531522. The next step then shifts that value
                // before adding TransPhiId.
                hash = -1640531527 + (SafePhiId + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (TransPhiId + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (InitPhiId + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (NxtVarExprs.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (NowVarExprs.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                // The map array is hashed structurally through the comparer, so two arrays with
                // equal contents give the same contribution.
                hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpMap<int, bool>[]>(comp, StateIndexMaps) + ((hash << 6) + (hash >> 2)));
                return hash;
            }

            /// <summary>
            /// The parameterless hash reuses the comparer-based hash with F#'s
            /// GenericEqualityComparer, so both entry points give the same value.
            /// </summary>
            public sealed override int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Equal only when all six fields match. The map array and both lists are compared
            /// through the supplied comparer, and the ints are compared directly. &amp;&amp; stops
            /// at the first mismatch.
            /// </summary>
            public bool Equals(KripkeStructureBDD obj, IEqualityComparer comp)
            {
                if (obj == null)
                {
                    return false;
                }
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpMap<int, bool>[]>(comp, StateIndexMaps, obj.StateIndexMaps)
                    && NowVarExprs.Equals((object)obj.NowVarExprs, comp)
                    && NxtVarExprs.Equals((object)obj.NxtVarExprs, comp)
                    && InitPhiId == obj.InitPhiId
                    && TransPhiId == obj.TransPhiId
                    && SafePhiId == obj.SafePhiId;
            }

            /// <summary>
            /// Any non-record or null argument gives false rather than throwing.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                KripkeStructureBDD other = obj as KripkeStructureBDD;
                if (other != null)
                {
                    return Equals(other, comp);
                }
                return false;
            }

            /// <summary>
            /// Same six-field check, but through F#'s ER generic equality intrinsic instead of a
            /// caller-supplied comparer.
            /// </summary>
            public bool Equals(KripkeStructureBDD obj)
            {
                if (obj == null)
                {
                    return false;
                }
                return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpMap<int, bool>[]>(StateIndexMaps, obj.StateIndexMaps)
                    && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<BoolExpr>>(NowVarExprs, obj.NowVarExprs)
                    && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<BoolExpr>>(NxtVarExprs, obj.NxtVarExprs)
                    && InitPhiId == obj.InitPhiId
                    && TransPhiId == obj.TransPhiId
                    && SafePhiId == obj.SafePhiId;
            }

            /// <summary>
            /// Overrides object.Equals so that collections which use Equals and GetHashCode see
            /// structural equality.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                KripkeStructureBDD other = obj as KripkeStructureBDD;
                if (other != null)
                {
                    return Equals(other);
                }
                return false;
            }
        }

        /// <summary>
        /// F# union with three cases that carry no data: LeafF, LeafT and NodeI. Because there is
        /// no payload, the integer tag alone decides equality, ordering and hashing.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [CompilationMapping(SourceConstructFlags.SumType | SourceConstructFlags.NonPublicRepresentation)]
        internal sealed class NodeClass : IEquatable<NodeClass>, IStructuralEquatable, IComparable<NodeClass>, IComparable, IStructuralComparable
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int _tag;
            /// <summary>
            /// Each case is a single shared instance created once, so LeafF, LeafT and NodeI always
            /// return the same objects for their tags 0, 1 and 2.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly NodeClass _unique_LeafF = new NodeClass(0);
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly NodeClass _unique_LeafT = new NodeClass(1);
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly NodeClass _unique_NodeI = new NodeClass(2);

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields |
                               DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes |
                               DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NodeClass))]
            [DebuggerNonUserCode]
            internal NodeClass(int _tag)
            {
                // The tag is the only state. Nothing outside the three static instances in this
                // class calls this internal constructor.
                this._tag = _tag;
            }

            internal static NodeClass LeafF
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
                [DebuggerNonUserCode]
                get { return _unique_LeafF; }
            }

            internal bool IsLeafF
            {
                [DebuggerNonUserCode]
                get { return Tag == 0; }
            }

            internal static NodeClass LeafT
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
                [DebuggerNonUserCode]
                get { return _unique_LeafT; }
            }

            internal bool IsLeafT
            {
                [DebuggerNonUserCode]
                get { return Tag == 1; }
            }

            internal static NodeClass NodeI
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
                [DebuggerNonUserCode]
                get { return _unique_NodeI; }
            }

            internal bool IsNodeI
            {
                [DebuggerNonUserCode]
                get { return Tag == 2; }
            }

            internal int Tag
            {
                [DebuggerNonUserCode]
                get { return _tag; }
            }

            [DebuggerNonUserCode]
            internal object __DebugDisplay()
            {
                // Debugger view printed with "%+0.8A", referenced by the DebuggerDisplay attribute
                // on the class.
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<NodeClass, string>>(
                    new PrintfFormat<FSharpFunc<NodeClass, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
            }

            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<NodeClass, string>>(
                    new PrintfFormat<FSharpFunc<NodeClass, string>, Unit, string, string, NodeClass>("%+A")).Invoke(this);
            }

            public int CompareTo(NodeClass obj)
            {
                if (obj == null)
                {
                    return 1;
                }
                // Ordering is the tag difference. For example, NodeI (2) against LeafF (0) gives
                // 2, and LeafT (1) against NodeI (2) gives -1, so the order is LeafF < LeafT <
                // NodeI.
                return _tag == obj._tag ? 0 : _tag - obj._tag;
            }

            public int CompareTo(object obj)
            {
                return CompareTo((NodeClass)obj);
            }

            public int CompareTo(object obj, IComparer comp)
            {
                NodeClass other = (NodeClass)obj;
                if (other == null)
                {
                    return 1;
                }
                return _tag == other._tag ? 0 : _tag - other._tag;
            }

            public int GetHashCode(IEqualityComparer comp)
            {
                // The hash is the tag itself (0, 1 or 2). The comparer is ignored because there is
                // no payload to hash.
                return _tag;
            }

            public sealed override int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Two nodes are equal exactly when their tags match. A null argument is never equal.
            /// </summary>
            internal bool Equals(NodeClass obj, IEqualityComparer comp)
            {
                if (obj == null)
                {
                    return false;
                }
                return _tag == obj._tag;
            }

            public bool Equals(object obj, IEqualityComparer comp)
            {
                NodeClass other = obj as NodeClass;
                if (other != null)
                {
                    return Equals(other, comp);
                }
                return false;
            }

            public bool Equals(NodeClass obj)
            {
                if (obj == null)
                {
                    return false;
                }
                return _tag == obj._tag;
            }

            public sealed override bool Equals(object obj)
            {
                NodeClass other = obj as NodeClass;
                if (other != null)
                {
                    return Equals(other);
                }
                return false;
            }
        }

        /// <summary>
        /// Turns an (index, value) pair into (BDD.Index2BoolExpr[index], value). The index is
        /// looked up in that table and the value passes through unchanged.
        /// </summary>
        [Serializable]
        internal sealed class IndexToBoolExprMapper<T> : FSharpFunc<Tuple<int, T>, Tuple<BoolExpr, T>>
        {
            [DebuggerNonUserCode]
            internal IndexToBoolExprMapper()
            {
            }

            public override Tuple<BoolExpr, T> Invoke(Tuple<int, T> tupledArg)
            {
                int index = tupledArg.Item1;
                T value = tupledArg.Item2;
                return new Tuple<BoolExpr, T>(BDD.Index2BoolExpr[index], value);
            }

            /// <summary>
            /// One shared, stateless instance per T. Callers use Instance instead of constructing
            /// new mappers.
            /// </summary>
            internal static readonly IndexToBoolExprMapper<T> Instance = new IndexToBoolExprMapper<T>();
        }

        /// <summary>
        /// Wraps ExtractModelLiteral as an F# function value so it can be passed to list or map
        /// higher-order functions.
        /// </summary>
        [Serializable]
        internal sealed class ModelLiteralExtractor : FSharpFunc<Tuple<BoolExpr, bool>, BoolExpr>
        {
            [DebuggerNonUserCode]
            internal ModelLiteralExtractor()
            {
            }

            public override BoolExpr Invoke(Tuple<BoolExpr, bool> tupledArg)
            {
                return ExtractModelLiteral(tupledArg);
            }

            internal static readonly ModelLiteralExtractor Instance = new ModelLiteralExtractor();
        }

        [Serializable]
        internal sealed class IsConstantTag<T> : FSharpFunc<Tuple<BoolExpr, T>, bool>
        {
            [DebuggerNonUserCode]
            internal IsConstantTag()
            {
            }

            public override bool Invoke(Tuple<BoolExpr, T> tupledArg)
            {
                // Keeps a pair only when its BoolExpr's Tag equals 24. The second item of the pair
                // is not examined.
                return tupledArg.Item1.Tag == 24;
            }

            internal static readonly IsConstantTag<T> Instance = new IsConstantTag<T>();
        }

        /// <summary>
        /// Generic F# function value. Each Specialize&lt;T&gt; call produces a PairMapper&lt;T&gt;
        /// for the requested type argument.
        /// </summary>
        [Serializable]
        internal sealed class IdentityTypeFunc : FSharpTypeFunc
        {
            [DebuggerNonUserCode]
            internal IdentityTypeFunc()
            {
            }

            [DebuggerNonUserCode]
            public override object Specialize<T>()
            {
                // Allocates a new PairMapper<T> on every call and passes this instance to it.
                return new PairMapper<T>(this);
            }

            internal static readonly IdentityTypeFunc Instance = new IdentityTypeFunc();
        }

        [Serializable]
        internal sealed class PairMapper<T> : FSharpFunc<Tuple<BoolExpr, T>, Tuple<BoolExpr, T>>
        {
            /// <summary>
            /// The type function that created this mapper, stored when the mapper is built.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IdentityTypeFunc SpecializeFactory;

            [DebuggerNonUserCode]
            internal PairMapper(IdentityTypeFunc factory)
            {
                SpecializeFactory = factory;
            }

            public override Tuple<BoolExpr, T> Invoke(Tuple<BoolExpr, T> tupledArg)
            {
                // Applies StripNextWrapper<T> to the whole (BoolExpr, T) pair and returns its
                // result as the new pair.
                return StripNextWrapper<T>(tupledArg);
            }
        }

        [Serializable]
        internal sealed class BoolPairToExpr : FSharpFunc<Tuple<BoolExpr, bool>, BoolExpr>
        {
            [DebuggerNonUserCode]
            internal BoolPairToExpr()
            {
            }

            public override BoolExpr Invoke(Tuple<BoolExpr, bool> x)
            {
                // Order matters here: the pair first goes through StripNextWrapper<bool>, and only
                // the stripped pair is handed to ExtractModelLiteral.
                return ExtractModelLiteral(StripNextWrapper<bool>(x));
            }

            internal static readonly BoolPairToExpr Instance = new BoolPairToExpr();
        }

        [Serializable]
        internal sealed class IndexToBoolExprPairMapper<T> : FSharpFunc<Tuple<int, T>, Tuple<BoolExpr, T>>
        {
            [DebuggerNonUserCode]
            internal IndexToBoolExprPairMapper()
            {
            }

            public override Tuple<BoolExpr, T> Invoke(Tuple<int, T> tupledArg)
            {
                int index = tupledArg.Item1;
                T value = tupledArg.Item2;
                // Does the same lookup as IndexToBoolExprMapper: the int is replaced by its
                // BDD.Index2BoolExpr entry and the value is carried through.
                return new Tuple<BoolExpr, T>(BDD.Index2BoolExpr[index], value);
            }

            internal static readonly IndexToBoolExprPairMapper<T> Instance = new IndexToBoolExprPairMapper<T>();
        }

        [Serializable]
        internal sealed class BoolPairTransformer : FSharpFunc<Tuple<BoolExpr, bool>, BoolExpr>
        {
            [DebuggerNonUserCode]
            internal BoolPairTransformer()
            {
            }

            /// <summary>
            /// Passes the (BoolExpr, bool) pair to TransformBoolPair and returns the expression it
            /// produces.
            /// </summary>
            public override BoolExpr Invoke(Tuple<BoolExpr, bool> tupledArg)
            {
                return TransformBoolPair(tupledArg);
            }

            internal static readonly BoolPairTransformer Instance = new BoolPairTransformer();
        }

        [Serializable]
        internal sealed class IsConstantTagChecker<T> : FSharpFunc<Tuple<BoolExpr, T>, bool>
        {
            [DebuggerNonUserCode]
            internal IsConstantTagChecker()
            {
            }

            public override bool Invoke(Tuple<BoolExpr, T> tupledArg)
            {
                // Same test as IsConstantTag: true only when Item1.Tag is 24, whatever the second
                // item holds.
                return tupledArg.Item1.Tag == 24;
            }

            internal static readonly IsConstantTagChecker<T> Instance = new IsConstantTagChecker<T>();
        }

        [Serializable]
        internal sealed partial class PathPartitionTypeFunc : FSharpTypeFunc
        {
            /// <summary>
            /// Holds no state. Instances of this type function are interchangeable.
            /// </summary>
            [DebuggerNonUserCode]
            internal PathPartitionTypeFunc()
            {
            }
        }
    }
}
