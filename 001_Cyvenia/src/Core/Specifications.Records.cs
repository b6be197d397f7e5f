/*
 * Defines immutable record types for symbolic automata and their equations, each with structural
 * equality, hashing and ordering. Every record stores readonly values set once by its constructor
 * and exposes them through get-only properties; on the first three records the CompilationMapping
 * index on each property fixes the field order. CompareTo walks the fields in that order and
 * returns the first non-zero result, Equals stops at the first mismatch in the same order, and
 * GetHashCode mixes the fields in reverse order. The overloads without a comparer pass F#'s
 * generic comparer or equality comparer to the overloads that take one, so each operation follows
 * a single field-by-field path.
 */
namespace Cyvenia.Core {
    using System;
    using System.Collections;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using Microsoft.FSharp.Collections;
    using Microsoft.FSharp.Core;
    using HashCompare = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare;

    public static partial class Specifications {
        /// <summary>
        /// Symbolic omega-automaton: literal sets, state variable indices, the constraints of the
        /// environment and the system, the G-conjuncts, the acceptance condition and its type.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class AutomatonSymb : IEquatable<AutomatonSymb>, IStructuralEquatable, IComparable<AutomatonSymb>, IComparable, IStructuralComparable {
            /// <summary>
            /// Backing store for complVars, a set of BoolExpr. The debugger attribute hides it so
            /// the debugger shows the public property instead; the same holds for every underscore
            /// field below.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly FSharpSet<Expressions.BoolExpr> _complVars;

            /// <summary>
            /// Despite its name this is a set of BoolExpr, not a map, so it is ordered and compared
            /// as a set.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly FSharpSet<Expressions.BoolExpr> _now2nextMap;

            /// <summary>
            /// Set of integer indices, compared with F#'s ordering for integer sets.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly FSharpSet<int> _atomsVars;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Expressions.BoolExpr _envConstrs;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Expressions.BoolExpr _sysConstrs;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly FSharpSet<Expressions.BoolExpr> _Gconjs;

            /// <summary>
            /// Single expression, compared and hashed like envConstrs and sysConstrs.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Expressions.BoolExpr _sysOrNxt;

            /// <summary>
            /// Last field in ordering and equality, but the first one mixed into the hash.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly AcceptanceType _acceptanceType;

            /// <summary>
            /// Stores each argument reference as given, with no validation, so null values are
            /// accepted here and only reach the generic comparison, equality and hash helpers
            /// later. FSharpSet is immutable, so sharing the passed sets cannot later change this
            /// record.
            /// </summary>
            public AutomatonSymb(FSharpSet<Expressions.BoolExpr> complVars, FSharpSet<Expressions.BoolExpr> now2nextMap, FSharpSet<int> atomsVars, Expressions.BoolExpr envConstrs, Expressions.BoolExpr sysConstrs, FSharpSet<Expressions.BoolExpr> Gconjs, Expressions.BoolExpr sysOrNxt, AcceptanceType acceptanceType) {
                this._complVars = complVars;
                this._now2nextMap = now2nextMap;
                this._atomsVars = atomsVars;
                this._envConstrs = envConstrs;
                this._sysConstrs = sysConstrs;
                this._Gconjs = Gconjs;
                this._sysOrNxt = sysOrNxt;
                this._acceptanceType = acceptanceType;
            }

            /// <summary>
            /// Index 0 makes complVars the first field that CompareTo and Equals examine.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public FSharpSet<Expressions.BoolExpr> complVars => this._complVars;

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public FSharpSet<Expressions.BoolExpr> now2nextMap => this._now2nextMap;

            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public FSharpSet<int> atomsVars => this._atomsVars;

            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public Expressions.BoolExpr envConstrs => this._envConstrs;

            [CompilationMapping(SourceConstructFlags.Field, 4)]
            public Expressions.BoolExpr sysConstrs => this._sysConstrs;

            [CompilationMapping(SourceConstructFlags.Field, 5)]
            public FSharpSet<Expressions.BoolExpr> Gconjs => this._Gconjs;

            [CompilationMapping(SourceConstructFlags.Field, 6)]
            public Expressions.BoolExpr sysOrNxt => this._sysOrNxt;

            [CompilationMapping(SourceConstructFlags.Field, 7)]
            public AcceptanceType acceptanceType => this._acceptanceType;

            /// <summary>
            /// Uses F#'s generic comparer, so results match the ordering F# sets and sorts use for
            /// this type.
            /// </summary>
            public int CompareTo(AutomatonSymb obj) {
                return CompareTo(obj, LanguagePrimitives.GenericComparer);
            }

            /// <summary>
            /// The cast throws InvalidCastException when obj is some other type; a null obj passes
            /// the cast and is handled by the null checks further down.
            /// </summary>
            public int CompareTo(object obj) {
                return CompareTo((AutomatonSymb)obj);
            }

            /// <summary>
            /// Lexicographic order over the eight fields. For example, if complVars compare equal
            /// and now2nextMap compares negative, the result is that negative value and atomsVars
            /// onward are never evaluated.
            /// </summary>
            public int CompareTo(object obj, IComparer comp) {
                AutomatonSymb other = (AutomatonSymb)obj;
                if (this != null) {
                    if (other != null) {
                        int c;
                        // Each field is compared with the supplied comparer, so a custom IComparer
                        // applies inside nested sets and expressions too.
                        c = HashCompare.GenericComparisonWithComparerIntrinsic<FSharpSet<Expressions.BoolExpr>>(comp, this.complVars, other.complVars);
                        if (c != 0) {
                            return c;
                        }
                        c = HashCompare.GenericComparisonWithComparerIntrinsic<FSharpSet<Expressions.BoolExpr>>(comp, this.now2nextMap, other.now2nextMap);
                        if (c != 0) {
                            return c;
                        }
                        c = HashCompare.GenericComparisonWithComparerIntrinsic<FSharpSet<int>>(comp, this.atomsVars, other.atomsVars);
                        if (c != 0) {
                            return c;
                        }
                        c = HashCompare.GenericComparisonWithComparerIntrinsic<Expressions.BoolExpr>(comp, this.envConstrs, other.envConstrs);
                        if (c != 0) {
                            return c;
                        }
                        c = HashCompare.GenericComparisonWithComparerIntrinsic<Expressions.BoolExpr>(comp, this.sysConstrs, other.sysConstrs);
                        if (c != 0) {
                            return c;
                        }
                        c = HashCompare.GenericComparisonWithComparerIntrinsic<FSharpSet<Expressions.BoolExpr>>(comp, this.Gconjs, other.Gconjs);
                        if (c != 0) {
                            return c;
                        }
                        c = HashCompare.GenericComparisonWithComparerIntrinsic<Expressions.BoolExpr>(comp, this.sysOrNxt, other.sysOrNxt);
                        if (c != 0) {
                            return c;
                        }
                        // All seven earlier fields were equal, so acceptanceType alone decides the
                        // result, including 0 for fully equal records.
                        return HashCompare.GenericComparisonWithComparerIntrinsic<AcceptanceType>(comp, this.acceptanceType, other.acceptanceType);
                    }
                    // A non-null record sorts after null.
                    return 1;
                }
                return (other != null) ? -1 : 0;
            }

            /// <summary>
            /// Mixes the field hashes in the reverse of the equality order, starting from
            /// acceptanceType and ending with complVars. Reordering these lines changes the hash
            /// values but does not break agreement with Equals, since equal records still hash
            /// alike.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp) {
                if (this != null) {
                    int num = 0;
                    // Each step is num = C + (h + (num << 6) + (num >> 2)). With num starting at 0
                    // the first step yields C + h, and each later step folds the running value
                    // back in through the shifts. Because num is an int, >> is an arithmetic shift
                    // that keeps the sign of a negative running value.
                    num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic<AcceptanceType>(comp, this.acceptanceType) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic<Expressions.BoolExpr>(comp, this.sysOrNxt) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic<FSharpSet<Expressions.BoolExpr>>(comp, this.Gconjs) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic<Expressions.BoolExpr>(comp, this.sysConstrs) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic<Expressions.BoolExpr>(comp, this.envConstrs) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic<FSharpSet<int>>(comp, this.atomsVars) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic<FSharpSet<Expressions.BoolExpr>>(comp, this.now2nextMap) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic<FSharpSet<Expressions.BoolExpr>>(comp, this.complVars) + ((num << 6) + (num >> 2)));
                    return num;
                }
                return 0;
            }

            /// <summary>
            /// Uses the same generic equality comparer as the parameterless Equals path, so two
            /// records for which Equals returns true get the same hash, provided their field types
            /// hash consistently with their own equality.
            /// </summary>
            public sealed override int GetHashCode() {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Compares fields in declaration order with the supplied comparer and stops at the
            /// first unequal field; a null obj gives false.
            /// </summary>
            public bool Equals(AutomatonSymb obj, IEqualityComparer comp) {
                if (this != null) {
                    return obj != null
                        && HashCompare.GenericEqualityWithComparerIntrinsic<FSharpSet<Expressions.BoolExpr>>(comp, this.complVars, obj.complVars)
                        && HashCompare.GenericEqualityWithComparerIntrinsic<FSharpSet<Expressions.BoolExpr>>(comp, this.now2nextMap, obj.now2nextMap)
                        && HashCompare.GenericEqualityWithComparerIntrinsic<FSharpSet<int>>(comp, this.atomsVars, obj.atomsVars)
                        && HashCompare.GenericEqualityWithComparerIntrinsic<Expressions.BoolExpr>(comp, this.envConstrs, obj.envConstrs)
                        && HashCompare.GenericEqualityWithComparerIntrinsic<Expressions.BoolExpr>(comp, this.sysConstrs, obj.sysConstrs)
                        && HashCompare.GenericEqualityWithComparerIntrinsic<FSharpSet<Expressions.BoolExpr>>(comp, this.Gconjs, obj.Gconjs)
                        && HashCompare.GenericEqualityWithComparerIntrinsic<Expressions.BoolExpr>(comp, this.sysOrNxt, obj.sysOrNxt)
                        && HashCompare.GenericEqualityWithComparerIntrinsic<AcceptanceType>(comp, this.acceptanceType, obj.acceptanceType)
                        ;
                }
                return obj == null;
            }

            /// <summary>
            /// Unlike CompareTo(object), the as cast turns an object of another type into null, so
            /// the result is false rather than an exception.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp) {
                return Equals(obj as AutomatonSymb, comp);
            }

            /// <summary>
            /// Uses the ER form of F# generic equality with no external comparer; fields are
            /// checked in the same order as the comparer overload.
            /// </summary>
            public bool Equals(AutomatonSymb obj) {
                if (this != null) {
                    return obj != null
                        && HashCompare.GenericEqualityERIntrinsic<FSharpSet<Expressions.BoolExpr>>(this.complVars, obj.complVars)
                        && HashCompare.GenericEqualityERIntrinsic<FSharpSet<Expressions.BoolExpr>>(this.now2nextMap, obj.now2nextMap)
                        && HashCompare.GenericEqualityERIntrinsic<FSharpSet<int>>(this.atomsVars, obj.atomsVars)
                        && HashCompare.GenericEqualityERIntrinsic<Expressions.BoolExpr>(this.envConstrs, obj.envConstrs)
                        && HashCompare.GenericEqualityERIntrinsic<Expressions.BoolExpr>(this.sysConstrs, obj.sysConstrs)
                        && HashCompare.GenericEqualityERIntrinsic<FSharpSet<Expressions.BoolExpr>>(this.Gconjs, obj.Gconjs)
                        && HashCompare.GenericEqualityERIntrinsic<Expressions.BoolExpr>(this.sysOrNxt, obj.sysOrNxt)
                        && HashCompare.GenericEqualityERIntrinsic<AcceptanceType>(this.acceptanceType, obj.acceptanceType)
                        ;
                }
                return obj == null;
            }

            /// <summary>
            /// The as cast makes an object of another type, or null, compare unequal instead of
            /// throwing.
            /// </summary>
            public sealed override bool Equals(object obj) {
                return Equals(obj as AutomatonSymb);
            }
        }

        /// <summary>
        /// Transition equation of a deterministic automaton: state variable index, value and right-hand side.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class TransEqu : IEquatable<TransEqu>, IStructuralEquatable, IComparable<TransEqu>, IComparable, IStructuralComparable {
            /// <summary>
            /// Index of the state variable this equation assigns; first key in ordering.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int _stateVar;

            /// <summary>
            /// Boolean starting value of the state variable; ordered after stateVar, with false
            /// before true.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly bool _initValue;

            /// <summary>
            /// Right-hand side expression; compared only when stateVar and initValue both tie.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Expressions.BoolExpr _rhs;

            /// <summary>
            /// Stores the three values as given; no range check is made on stateVar.
            /// </summary>
            public TransEqu(int stateVar, bool initValue, Expressions.BoolExpr rhs) {
                this._stateVar = stateVar;
                this._initValue = initValue;
                this._rhs = rhs;
            }

            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public int stateVar => this._stateVar;

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public bool initValue => this._initValue;

            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public Expressions.BoolExpr rhs => this._rhs;

            /// <summary>
            /// Delegates to the comparer overload with F#'s generic comparer.
            /// </summary>
            public int CompareTo(TransEqu obj) {
                return CompareTo(obj, LanguagePrimitives.GenericComparer);
            }

            /// <summary>
            /// Throws InvalidCastException for a non-TransEqu argument; null is allowed through.
            /// </summary>
            public int CompareTo(object obj) {
                return CompareTo((TransEqu)obj);
            }

            /// <summary>
            /// For example, an equation on state variable 1 sorts before one on state variable 2
            /// whatever their values or expressions; for equations on the same variable, the one
            /// with initValue false comes first.
            /// </summary>
            public int CompareTo(object obj, IComparer comp) {
                TransEqu other = (TransEqu)obj;
                if (this != null) {
                    if (other != null) {
                        int c;
                        c = HashCompare.GenericComparisonWithComparerIntrinsic<int>(comp, this.stateVar, other.stateVar);
                        if (c != 0) {
                            return c;
                        }
                        c = HashCompare.GenericComparisonWithComparerIntrinsic<bool>(comp, this.initValue, other.initValue);
                        if (c != 0) {
                            return c;
                        }
                        return HashCompare.GenericComparisonWithComparerIntrinsic<Expressions.BoolExpr>(comp, this.rhs, other.rhs);
                    }
                    return 1;
                }
                return (other != null) ? -1 : 0;
            }

            /// <summary>
            /// Mixes rhs, then initValue, then stateVar, which reverses the comparison order; the
            /// first step starts from num = 0, as in AutomatonSymb.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp) {
                if (this != null) {
                    int num = 0;
                    num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic<Expressions.BoolExpr>(comp, this.rhs) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic<bool>(comp, this.initValue) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic<int>(comp, this.stateVar) + ((num << 6) + (num >> 2)));
                    return num;
                }
                return 0;
            }

            /// <summary>
            /// Routes through the generic equality comparer, matching the parameterless Equals.
            /// </summary>
            public sealed override int GetHashCode() {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Short-circuits on stateVar first, so rhs expressions are compared only for equations
            /// on the same state variable with the same initValue.
            /// </summary>
            public bool Equals(TransEqu obj, IEqualityComparer comp) {
                if (this != null) {
                    return obj != null
                        && HashCompare.GenericEqualityWithComparerIntrinsic<int>(comp, this.stateVar, obj.stateVar)
                        && HashCompare.GenericEqualityWithComparerIntrinsic<bool>(comp, this.initValue, obj.initValue)
                        && HashCompare.GenericEqualityWithComparerIntrinsic<Expressions.BoolExpr>(comp, this.rhs, obj.rhs)
                        ;
                }
                return obj == null;
            }

            /// <summary>
            /// Any argument that is not a TransEqu becomes null and yields false.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp) {
                return Equals(obj as TransEqu, comp);
            }

            /// <summary>
            /// ER generic equality on the same three fields, in declaration order.
            /// </summary>
            public bool Equals(TransEqu obj) {
                if (this != null) {
                    return obj != null
                        && HashCompare.GenericEqualityERIntrinsic<int>(this.stateVar, obj.stateVar)
                        && HashCompare.GenericEqualityERIntrinsic<bool>(this.initValue, obj.initValue)
                        && HashCompare.GenericEqualityERIntrinsic<Expressions.BoolExpr>(this.rhs, obj.rhs)
                        ;
                }
                return obj == null;
            }

            public sealed override bool Equals(object obj) {
                return Equals(obj as TransEqu);
            }
        }

        /// <summary>
        /// Output equation of a deterministic automaton: output variable index and right-hand side.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class OutputEqu : IEquatable<OutputEqu>, IStructuralEquatable, IComparable<OutputEqu>, IComparable, IStructuralComparable {
            /// <summary>
            /// Index of the output variable; the primary key when ordering output equations.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int _outputVar;

            /// <summary>
            /// Expression assigned to the output; it only breaks ties between equal outputVar
            /// values.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Expressions.BoolExpr _rhs;

            /// <summary>
            /// Stores both values as given, with no check on outputVar.
            /// </summary>
            public OutputEqu(int outputVar, Expressions.BoolExpr rhs) {
                this._outputVar = outputVar;
                this._rhs = rhs;
            }

            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public int outputVar => this._outputVar;

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public Expressions.BoolExpr rhs => this._rhs;

            /// <summary>
            /// Delegates to the comparer overload using F#'s generic comparer.
            /// </summary>
            public int CompareTo(OutputEqu obj) {
                return CompareTo(obj, LanguagePrimitives.GenericComparer);
            }

            /// <summary>
            /// The cast throws for a non-OutputEqu argument; null reaches the comparer overload.
            /// </summary>
            public int CompareTo(object obj) {
                return CompareTo((OutputEqu)obj);
            }

            /// <summary>
            /// Two-key lexicographic order: outputVar decides unless equal, then rhs. For example,
            /// outputs 3 and 5 order by index alone.
            /// </summary>
            public int CompareTo(object obj, IComparer comp) {
                OutputEqu other = (OutputEqu)obj;
                if (this != null) {
                    if (other != null) {
                        int c;
                        c = HashCompare.GenericComparisonWithComparerIntrinsic<int>(comp, this.outputVar, other.outputVar);
                        if (c != 0) {
                            return c;
                        }
                        return HashCompare.GenericComparisonWithComparerIntrinsic<Expressions.BoolExpr>(comp, this.rhs, other.rhs);
                    }
                    return 1;
                }
                return (other != null) ? -1 : 0;
            }

            /// <summary>
            /// Hashes rhs first, then outputVar, reversing the comparison order; the mixing step is
            /// the same as in the other records.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp) {
                if (this != null) {
                    int num = 0;
                    num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic<Expressions.BoolExpr>(comp, this.rhs) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic<int>(comp, this.outputVar) + ((num << 6) + (num >> 2)));
                    return num;
                }
                return 0;
            }

            /// <summary>
            /// Uses the generic equality comparer so hashing agrees with the parameterless Equals.
            /// </summary>
            public sealed override int GetHashCode() {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Checks outputVar before rhs, so differing indices skip the expression comparison.
            /// </summary>
            public bool Equals(OutputEqu obj, IEqualityComparer comp) {
                if (this != null) {
                    return obj != null
                        && HashCompare.GenericEqualityWithComparerIntrinsic<int>(comp, this.outputVar, obj.outputVar)
                        && HashCompare.GenericEqualityWithComparerIntrinsic<Expressions.BoolExpr>(comp, this.rhs, obj.rhs)
                        ;
                }
                return obj == null;
            }

            /// <summary>
            /// A non-OutputEqu argument becomes null through the as cast, giving false.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp) {
                return Equals(obj as OutputEqu, comp);
            }

            /// <summary>
            /// ER generic equality over outputVar then rhs.
            /// </summary>
            public bool Equals(OutputEqu obj) {
                if (this != null) {
                    return obj != null
                        && HashCompare.GenericEqualityERIntrinsic<int>(this.outputVar, obj.outputVar)
                        && HashCompare.GenericEqualityERIntrinsic<Expressions.BoolExpr>(this.rhs, obj.rhs)
                        ;
                }
                return obj == null;
            }

            public sealed override bool Equals(object obj) {
                return Equals(obj as OutputEqu);
            }
        }

        /// <summary>
        /// Fields and constructor of the deterministic symbolic automaton, in the order in which its
        /// equality, hashing and comparison (Specifications.DetAutomatonSymb.cs) visit them.
        /// </summary>
        public sealed partial class DetAutomatonSymb {
            /// <summary>
            /// Get-only auto-properties, so each value is fixed by the constructor and cannot be
            /// reassigned later.
            /// </summary>
            public FSharpSet<Expressions.BoolExpr> PositiveLiterals { get; }
            public FSharpSet<Expressions.BoolExpr> NegativeLiterals { get; }
            public FSharpSet<int> StateIds { get; }
            public FSharpSet<TransEqu> Transitions { get; }
            public FSharpSet<OutputEqu> Outputs { get; }
            /// <summary>
            /// Single expression, unlike the set-valued properties around it.
            /// </summary>
            public Expressions.BoolExpr Guard { get; }
            public FSharpSet<Expressions.BoolExpr> ExtraLiterals { get; }
            public Expressions.BoolExpr Condition { get; }
            public AcceptanceType Acceptance { get; }

            /// <summary>
            /// Assigns all nine arguments directly to their properties, with no validation or
            /// copying. The FSharpSet arguments are immutable, so sharing them with the caller is
            /// harmless.
            /// </summary>
            public DetAutomatonSymb(FSharpSet<Expressions.BoolExpr> positiveLiterals, FSharpSet<Expressions.BoolExpr> negativeLiterals, FSharpSet<int> stateIds, FSharpSet<TransEqu> transitions, FSharpSet<OutputEqu> outputs, Expressions.BoolExpr guard, FSharpSet<Expressions.BoolExpr> extraLiterals, Expressions.BoolExpr condition, AcceptanceType acceptance) {
                this.PositiveLiterals = positiveLiterals;
                this.NegativeLiterals = negativeLiterals;
                this.StateIds = stateIds;
                this.Transitions = transitions;
                this.Outputs = outputs;
                this.Guard = guard;
                this.ExtraLiterals = extraLiterals;
                this.Condition = condition;
                this.Acceptance = acceptance;
            }

            /// <summary>
            /// Like the other records, passes F#'s generic comparer on to the CompareTo overload
            /// that takes an IComparer.
            /// </summary>
            public int CompareTo(DetAutomatonSymb obj) {
                return CompareTo(obj, LanguagePrimitives.GenericComparer);
            }

            /// <summary>
            /// Casts before delegating, so a non-DetAutomatonSymb argument throws
            /// InvalidCastException while null goes through.
            /// </summary>
            public int CompareTo(object obj) {
                return CompareTo((DetAutomatonSymb)obj);
            }

        }

    }
}
