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
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly FSharpSet<Expressions.BoolExpr> _vmc;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly FSharpSet<Expressions.BoolExpr> _vmd;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly FSharpSet<int> _vme;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Expressions.BoolExpr _vmf;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Expressions.BoolExpr _vmg;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly FSharpSet<Expressions.BoolExpr> _vmh;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Expressions.BoolExpr _vmi;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly AcceptanceType _vmj;

            public AutomatonSymb(FSharpSet<Expressions.BoolExpr> vmc, FSharpSet<Expressions.BoolExpr> vmd, FSharpSet<int> vme, Expressions.BoolExpr vmf, Expressions.BoolExpr vmg, FSharpSet<Expressions.BoolExpr> vmh, Expressions.BoolExpr vmi, AcceptanceType vmj) {
                this._vmc = vmc;
                this._vmd = vmd;
                this._vme = vme;
                this._vmf = vmf;
                this._vmg = vmg;
                this._vmh = vmh;
                this._vmi = vmi;
                this._vmj = vmj;
            }

            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public FSharpSet<Expressions.BoolExpr> vmc => this._vmc;

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public FSharpSet<Expressions.BoolExpr> vmd => this._vmd;

            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public FSharpSet<int> vme => this._vme;

            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public Expressions.BoolExpr vmf => this._vmf;

            [CompilationMapping(SourceConstructFlags.Field, 4)]
            public Expressions.BoolExpr vmg => this._vmg;

            [CompilationMapping(SourceConstructFlags.Field, 5)]
            public FSharpSet<Expressions.BoolExpr> vmh => this._vmh;

            [CompilationMapping(SourceConstructFlags.Field, 6)]
            public Expressions.BoolExpr vmi => this._vmi;

            [CompilationMapping(SourceConstructFlags.Field, 7)]
            public AcceptanceType vmj => this._vmj;

            // The same fields under the names the automata code reads them by.
            public FSharpSet<Expressions.BoolExpr> complVars => this._vmc;
            public FSharpSet<Expressions.BoolExpr> now2nextMap => this._vmd;
            public FSharpSet<int> atomsVars => this._vme;
            public Expressions.BoolExpr envConstrs => this._vmf;
            public Expressions.BoolExpr sysConstrs => this._vmg;
            public FSharpSet<Expressions.BoolExpr> Gconjs => this._vmh;
            public Expressions.BoolExpr sysOrNxt => this._vmi;
            public AcceptanceType acceptanceType => this._vmj;

            public int CompareTo(AutomatonSymb obj) {
                return CompareTo(obj, LanguagePrimitives.GenericComparer);
            }

            public int CompareTo(object obj) {
                return CompareTo((AutomatonSymb)obj);
            }

            public int CompareTo(object obj, IComparer comp) {
                AutomatonSymb other = (AutomatonSymb)obj;
                if (this != null) {
                    if (other != null) {
                        int c;
                        c = HashCompare.GenericComparisonWithComparerIntrinsic<FSharpSet<Expressions.BoolExpr>>(comp, this.vmc, other.vmc);
                        if (c != 0) {
                            return c;
                        }
                        c = HashCompare.GenericComparisonWithComparerIntrinsic<FSharpSet<Expressions.BoolExpr>>(comp, this.vmd, other.vmd);
                        if (c != 0) {
                            return c;
                        }
                        c = HashCompare.GenericComparisonWithComparerIntrinsic<FSharpSet<int>>(comp, this.vme, other.vme);
                        if (c != 0) {
                            return c;
                        }
                        c = HashCompare.GenericComparisonWithComparerIntrinsic<Expressions.BoolExpr>(comp, this.vmf, other.vmf);
                        if (c != 0) {
                            return c;
                        }
                        c = HashCompare.GenericComparisonWithComparerIntrinsic<Expressions.BoolExpr>(comp, this.vmg, other.vmg);
                        if (c != 0) {
                            return c;
                        }
                        c = HashCompare.GenericComparisonWithComparerIntrinsic<FSharpSet<Expressions.BoolExpr>>(comp, this.vmh, other.vmh);
                        if (c != 0) {
                            return c;
                        }
                        c = HashCompare.GenericComparisonWithComparerIntrinsic<Expressions.BoolExpr>(comp, this.vmi, other.vmi);
                        if (c != 0) {
                            return c;
                        }
                        return HashCompare.GenericComparisonWithComparerIntrinsic<AcceptanceType>(comp, this.vmj, other.vmj);
                    }
                    return 1;
                }
                return (other != null) ? -1 : 0;
            }

            public int GetHashCode(IEqualityComparer comp) {
                if (this != null) {
                    int num = 0;
                    num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic<AcceptanceType>(comp, this.vmj) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic<Expressions.BoolExpr>(comp, this.vmi) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic<FSharpSet<Expressions.BoolExpr>>(comp, this.vmh) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic<Expressions.BoolExpr>(comp, this.vmg) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic<Expressions.BoolExpr>(comp, this.vmf) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic<FSharpSet<int>>(comp, this.vme) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic<FSharpSet<Expressions.BoolExpr>>(comp, this.vmd) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic<FSharpSet<Expressions.BoolExpr>>(comp, this.vmc) + ((num << 6) + (num >> 2)));
                    return num;
                }
                return 0;
            }

            public sealed override int GetHashCode() {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            public bool Equals(AutomatonSymb obj, IEqualityComparer comp) {
                if (this != null) {
                    return obj != null
                        && HashCompare.GenericEqualityWithComparerIntrinsic<FSharpSet<Expressions.BoolExpr>>(comp, this.vmc, obj.vmc)
                        && HashCompare.GenericEqualityWithComparerIntrinsic<FSharpSet<Expressions.BoolExpr>>(comp, this.vmd, obj.vmd)
                        && HashCompare.GenericEqualityWithComparerIntrinsic<FSharpSet<int>>(comp, this.vme, obj.vme)
                        && HashCompare.GenericEqualityWithComparerIntrinsic<Expressions.BoolExpr>(comp, this.vmf, obj.vmf)
                        && HashCompare.GenericEqualityWithComparerIntrinsic<Expressions.BoolExpr>(comp, this.vmg, obj.vmg)
                        && HashCompare.GenericEqualityWithComparerIntrinsic<FSharpSet<Expressions.BoolExpr>>(comp, this.vmh, obj.vmh)
                        && HashCompare.GenericEqualityWithComparerIntrinsic<Expressions.BoolExpr>(comp, this.vmi, obj.vmi)
                        && HashCompare.GenericEqualityWithComparerIntrinsic<AcceptanceType>(comp, this.vmj, obj.vmj)
                        ;
                }
                return obj == null;
            }

            public bool Equals(object obj, IEqualityComparer comp) {
                return Equals(obj as AutomatonSymb, comp);
            }

            public bool Equals(AutomatonSymb obj) {
                if (this != null) {
                    return obj != null
                        && HashCompare.GenericEqualityERIntrinsic<FSharpSet<Expressions.BoolExpr>>(this.vmc, obj.vmc)
                        && HashCompare.GenericEqualityERIntrinsic<FSharpSet<Expressions.BoolExpr>>(this.vmd, obj.vmd)
                        && HashCompare.GenericEqualityERIntrinsic<FSharpSet<int>>(this.vme, obj.vme)
                        && HashCompare.GenericEqualityERIntrinsic<Expressions.BoolExpr>(this.vmf, obj.vmf)
                        && HashCompare.GenericEqualityERIntrinsic<Expressions.BoolExpr>(this.vmg, obj.vmg)
                        && HashCompare.GenericEqualityERIntrinsic<FSharpSet<Expressions.BoolExpr>>(this.vmh, obj.vmh)
                        && HashCompare.GenericEqualityERIntrinsic<Expressions.BoolExpr>(this.vmi, obj.vmi)
                        && HashCompare.GenericEqualityERIntrinsic<AcceptanceType>(this.vmj, obj.vmj)
                        ;
                }
                return obj == null;
            }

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
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int _vmk;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly bool _vml;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Expressions.BoolExpr _vmm;

            public TransEqu(int vmk, bool vml, Expressions.BoolExpr vmm) {
                this._vmk = vmk;
                this._vml = vml;
                this._vmm = vmm;
            }

            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public int vmk => this._vmk;

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public bool vml => this._vml;

            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public Expressions.BoolExpr vmm => this._vmm;

            public int CompareTo(TransEqu obj) {
                return CompareTo(obj, LanguagePrimitives.GenericComparer);
            }

            public int CompareTo(object obj) {
                return CompareTo((TransEqu)obj);
            }

            public int CompareTo(object obj, IComparer comp) {
                TransEqu other = (TransEqu)obj;
                if (this != null) {
                    if (other != null) {
                        int c;
                        c = HashCompare.GenericComparisonWithComparerIntrinsic<int>(comp, this.vmk, other.vmk);
                        if (c != 0) {
                            return c;
                        }
                        c = HashCompare.GenericComparisonWithComparerIntrinsic<bool>(comp, this.vml, other.vml);
                        if (c != 0) {
                            return c;
                        }
                        return HashCompare.GenericComparisonWithComparerIntrinsic<Expressions.BoolExpr>(comp, this.vmm, other.vmm);
                    }
                    return 1;
                }
                return (other != null) ? -1 : 0;
            }

            public int GetHashCode(IEqualityComparer comp) {
                if (this != null) {
                    int num = 0;
                    num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic<Expressions.BoolExpr>(comp, this.vmm) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic<bool>(comp, this.vml) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic<int>(comp, this.vmk) + ((num << 6) + (num >> 2)));
                    return num;
                }
                return 0;
            }

            public sealed override int GetHashCode() {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            public bool Equals(TransEqu obj, IEqualityComparer comp) {
                if (this != null) {
                    return obj != null
                        && HashCompare.GenericEqualityWithComparerIntrinsic<int>(comp, this.vmk, obj.vmk)
                        && HashCompare.GenericEqualityWithComparerIntrinsic<bool>(comp, this.vml, obj.vml)
                        && HashCompare.GenericEqualityWithComparerIntrinsic<Expressions.BoolExpr>(comp, this.vmm, obj.vmm)
                        ;
                }
                return obj == null;
            }

            public bool Equals(object obj, IEqualityComparer comp) {
                return Equals(obj as TransEqu, comp);
            }

            public bool Equals(TransEqu obj) {
                if (this != null) {
                    return obj != null
                        && HashCompare.GenericEqualityERIntrinsic<int>(this.vmk, obj.vmk)
                        && HashCompare.GenericEqualityERIntrinsic<bool>(this.vml, obj.vml)
                        && HashCompare.GenericEqualityERIntrinsic<Expressions.BoolExpr>(this.vmm, obj.vmm)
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
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int _vmn;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Expressions.BoolExpr _vmo;

            public OutputEqu(int vmn, Expressions.BoolExpr vmo) {
                this._vmn = vmn;
                this._vmo = vmo;
            }

            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public int vmn => this._vmn;

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public Expressions.BoolExpr vmo => this._vmo;

            public int CompareTo(OutputEqu obj) {
                return CompareTo(obj, LanguagePrimitives.GenericComparer);
            }

            public int CompareTo(object obj) {
                return CompareTo((OutputEqu)obj);
            }

            public int CompareTo(object obj, IComparer comp) {
                OutputEqu other = (OutputEqu)obj;
                if (this != null) {
                    if (other != null) {
                        int c;
                        c = HashCompare.GenericComparisonWithComparerIntrinsic<int>(comp, this.vmn, other.vmn);
                        if (c != 0) {
                            return c;
                        }
                        return HashCompare.GenericComparisonWithComparerIntrinsic<Expressions.BoolExpr>(comp, this.vmo, other.vmo);
                    }
                    return 1;
                }
                return (other != null) ? -1 : 0;
            }

            public int GetHashCode(IEqualityComparer comp) {
                if (this != null) {
                    int num = 0;
                    num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic<Expressions.BoolExpr>(comp, this.vmo) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic<int>(comp, this.vmn) + ((num << 6) + (num >> 2)));
                    return num;
                }
                return 0;
            }

            public sealed override int GetHashCode() {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            public bool Equals(OutputEqu obj, IEqualityComparer comp) {
                if (this != null) {
                    return obj != null
                        && HashCompare.GenericEqualityWithComparerIntrinsic<int>(comp, this.vmn, obj.vmn)
                        && HashCompare.GenericEqualityWithComparerIntrinsic<Expressions.BoolExpr>(comp, this.vmo, obj.vmo)
                        ;
                }
                return obj == null;
            }

            public bool Equals(object obj, IEqualityComparer comp) {
                return Equals(obj as OutputEqu, comp);
            }

            public bool Equals(OutputEqu obj) {
                if (this != null) {
                    return obj != null
                        && HashCompare.GenericEqualityERIntrinsic<int>(this.vmn, obj.vmn)
                        && HashCompare.GenericEqualityERIntrinsic<Expressions.BoolExpr>(this.vmo, obj.vmo)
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
            public FSharpSet<Expressions.BoolExpr> PositiveLiterals { get; }
            public FSharpSet<Expressions.BoolExpr> NegativeLiterals { get; }
            public FSharpSet<int> StateIds { get; }
            public FSharpSet<TransEqu> Transitions { get; }
            public FSharpSet<OutputEqu> Outputs { get; }
            public Expressions.BoolExpr Guard { get; }
            public FSharpSet<Expressions.BoolExpr> ExtraLiterals { get; }
            public Expressions.BoolExpr Condition { get; }
            public AcceptanceType Acceptance { get; }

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

            public int CompareTo(DetAutomatonSymb obj) {
                return CompareTo(obj, LanguagePrimitives.GenericComparer);
            }

            public int CompareTo(object obj) {
                return CompareTo((DetAutomatonSymb)obj);
            }

        }

    }
}
