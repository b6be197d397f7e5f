/*
 * Defines two serializable MiniC types: InstructionClass, with four cases ALU, MEM, BRC and JMP
 * that carry no data and are told apart only by an integer tag, and AbcParamsType, a mutable
 * record of fourteen integer and boolean parameters. InstructionClass orders, hashes and tests
 * equality by tag alone, so its order follows the tags 0 to 3. AbcParamsType orders by DataWidth
 * first and passes ties to Types.CompareAbcParamsRest or Types.CompareAbcParamsRestWith. Its
 * equality tests the leading size fields inline and passes the rest to Types.PipelineParamsEqual
 * or Types.MemAndPipelineParamsEqual, and its hashing goes to Types.AbcParamsHashCode. Both types
 * print themselves with F# structured %A formatting.
 */
namespace Cyvenia.MiniC;
/// Common data structures of MiniC (serialized form of MiniC)
public static partial class Types {
    /// Serializable representation of an instruction class
    public sealed partial class InstructionClass : System.IEquatable<Types.InstructionClass>,
                                                   System.Collections.IStructuralEquatable,
                                                   System.IComparable<Types.InstructionClass>,
                                                   System.IComparable,
                                                   System.Collections.IStructuralComparable {
        /// <summary>
        /// Returns the stored _unique_ALU instance, whose tag 0 is the lowest in the ordering below
        /// and the value IsALU tests for.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public static Types.InstructionClass ALU {
            // The UnionCase index 0 here matches the _tag value that IsALU checks. The indices of
            // the four cases run from 0 to 3 in declaration order.
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
            [System.Diagnostics.DebuggerNonUserCode]
            get { return _unique_ALU; }
        }
        /// <summary>
        /// True exactly when _tag is 0. The cases carry no data, so any instance with tag 0 equals
        /// ALU under every Equals overload.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsALU {
            [System.Diagnostics.DebuggerNonUserCode]
            get { return this._tag == 0; }
        }
        /// <summary>
        /// Returns the stored _unique_MEM instance, which has tag 1 and so sorts after ALU and
        /// before BRC.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public static Types.InstructionClass MEM {
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1)]
            [System.Diagnostics.DebuggerNonUserCode]
            get { return _unique_MEM; }
        }
        /// <summary>
        /// True exactly when _tag is 1.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsMEM {
            [System.Diagnostics.DebuggerNonUserCode]
            get { return this._tag == 1; }
        }
        /// <summary>
        /// Returns the stored _unique_BRC instance, which has tag 2.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public static Types.InstructionClass BRC {
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 2)]
            [System.Diagnostics.DebuggerNonUserCode]
            get { return _unique_BRC; }
        }
        /// <summary>
        /// True exactly when _tag is 2.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsBRC {
            [System.Diagnostics.DebuggerNonUserCode]
            get { return this._tag == 2; }
        }
        /// <summary>
        /// Returns the stored _unique_JMP instance, which has tag 3, the highest, so it sorts last.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public static Types.InstructionClass JMP {
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 3)]
            [System.Diagnostics.DebuggerNonUserCode]
            get { return _unique_JMP; }
        }
        /// <summary>
        /// True exactly when _tag is 3.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsJMP {
            [System.Diagnostics.DebuggerNonUserCode]
            get { return this._tag == 3; }
        }
        /// <summary>
        /// Exposes the raw tag, 0 for ALU through 3 for JMP. This number is the only input to the
        /// comparison, hashing and equality methods below.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public int Tag {
            [System.Diagnostics.DebuggerNonUserCode]
            get { return _tag; }
        }
        /// <summary>
        /// Formats the value with the F# format string %+0.8A, which differs from the %+A used by
        /// ToString. The text is returned typed as object.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        [System.Diagnostics.DebuggerNonUserCode]
        internal object __DebugDisplay() {
            return Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString(
                new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<Cyvenia.MiniC.Types.InstructionClass, string>, Microsoft.FSharp.Core.Unit, string, string>("%+0.8A")
                                                                                   ).Invoke(this);
        }
        /// <summary>
        /// F# structured formatting prints the case name, for example ALU for tag 0.
        /// </summary>
        public override string ToString() {
            return Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString(
                new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<Cyvenia.MiniC.Types.InstructionClass, string>, Microsoft.FSharp.Core.Unit, string, string, Cyvenia.MiniC.Types.InstructionClass>("%+A")
                                                                                   ).Invoke(this);
        }
        /// <summary>
        /// Orders by the difference of the tags, so the result is not limited to -1, 0 and 1. ALU
        /// (0) against JMP (3) returns 0 - 3 = -3, and JMP against MEM returns 3 - 1 = 2. A null
        /// argument returns 1, so null sorts below every case.
        /// </summary>
        public int CompareTo(Types.InstructionClass obj) {
            // Identity of the two references short-circuits to 0 before any tag is read.
            if (((object)this) == ((object)obj)) {
                return 0;
            } else {
                if (((object)this) == null) {
                    return -1;
                } else {
                    if (((object)obj) == null) {
                        return 1;
                    } else {
                        int tag1 = this._tag;
                        int tag2 = obj._tag;
                        if ((tag1) == (tag2)) {
                            return 0;
                        } else {
                            return ((tag1) - (tag2));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// A plain cast, so a null argument becomes a null InstructionClass and yields 1 from the
        /// typed overload. An object of another type throws InvalidCastException.
        /// </summary>
        public int CompareTo(object obj) {
            return this.CompareTo((Types.InstructionClass)obj);
        }
        /// <summary>
        /// Gives the same tag-difference order as the typed overload, since the cases hold no
        /// fields for a comparer to look at.
        /// </summary>
        public int CompareTo(object obj, System.Collections.IComparer comp) {
            // The cast runs before the null and identity checks, so an argument of another type
            // throws here even though the method takes object.
            Types.InstructionClass other = (Types.InstructionClass)obj;
            if (((object)this) == ((object)obj)) {
                return 0;
            } else {
                if (((object)this) == null) {
                    return -1;
                } else {
                    if (((object)obj) == null) {
                        return 1;
                    } else {
                        int tag1 = this._tag;
                        int tag2 = other._tag;
                        if ((tag1) == (tag2)) {
                            return 0;
                        } else {
                            return ((tag1) - (tag2));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The hash is the tag itself, 0 to 3, which keeps it consistent with Equals: equal tags
        /// always give equal hashes.
        /// </summary>
        public int GetHashCode(System.Collections.IEqualityComparer comp) {
            return this._tag;
        }
        /// <summary>
        /// Routes through the comparer overload with F#'s generic equality comparer. The result is
        /// still just the tag.
        /// </summary>
        public sealed override int GetHashCode() {
            return this.GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
        }
        /// <summary>
        /// Equality is tag equality. Reference identity is checked first as a shortcut, and a null
        /// argument gives false.
        /// </summary>
        public bool Equals(Types.InstructionClass obj, System.Collections.IEqualityComparer comp) {
            if (((object)this) == ((object)obj)) {
                return true;
            } else {
                if (((object)this) == null) {
                    return false;
                } else {
                    if (((object)obj) == null) {
                        return false;
                    } else {
                        return ((this._tag) == (obj._tag));
                    }
                }
            }
        }
        /// <summary>
        /// An argument that is not an InstructionClass, including null, fails the type pattern and
        /// gives false. Otherwise the typed comparer overload decides.
        /// </summary>
        public bool Equals(object obj, System.Collections.IEqualityComparer comp) {
            return ((this == null) ? (((object)obj) == null)
                : ((obj is Types.InstructionClass other) ? (((Types.InstructionClass)this).Equals(other, comp))
                    : false));
        }
        /// <summary>
        /// Makes the same tag test as the comparer overload. This is the IEquatable path used by
        /// the default equality comparer.
        /// </summary>
        public bool Equals(Types.InstructionClass obj) {
            if (((object)this) == ((object)obj)) {
                return true;
            } else {
                if (((object)this) == null) {
                    return false;
                } else {
                    if (((object)obj) == null) {
                        return false;
                    } else {
                        return ((this._tag) == (obj._tag));
                    }
                }
            }
        }
        /// <summary>
        /// The type pattern rejects null and other types before the typed Equals runs.
        /// </summary>
        public sealed override bool Equals(object obj) {
            return (obj is Types.InstructionClass other) && (this.Equals(other));
        }
    }
    /// Serializable representation of parameters for creating an ABC that includes a CPU,
    /// multiple caches, and a main memory. The parameters cover both abstract properties of
    /// hardware as well as properties relevant for the code-level back-ends.
    [System.Serializable]
    [Microsoft.FSharp.Core.CLIMutable]
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
    public sealed class AbcParamsType : System.IEquatable<Types.AbcParamsType>,
                                        System.Collections.IStructuralEquatable,
                                        System.IComparable<Types.AbcParamsType>,
                                        System.IComparable,
                                        System.Collections.IStructuralComparable {
        /// <summary>
        /// Backing fields for the fourteen record properties, in the order of their
        /// CompilationMapping field indices 0 to 13. They are internal, so code in the same
        /// assembly can read and write them without going through the properties.
        /// </summary>
        internal int dataWidth;
        internal int blockSize;
        internal int setAssoc;
        internal int cacheSize;
        internal int memSize;
        internal int pipeFetch;
        internal int pipeDecode;
        internal int pipeExecute;
        /// <summary>
        /// Backs the PipeMemAcs property and is set from the pipeMemAcs constructor parameter. It
        /// is the one field whose name differs from its property and parameter.
        /// </summary>
        internal int pipeMemAccess;
        internal int pipeRegWrite;
        /// <summary>
        /// The four flags start here. Parameterless construction leaves them false, just as it
        /// leaves the integer fields at 0.
        /// </summary>
        internal bool regBypass;
        internal bool forwarding;
        internal bool branchInDecode;
        internal bool singleCycle;
        /// <summary>
        /// Field index 0, the first key in both CompareTo overloads. The setter exists because the
        /// record is CLIMutable, so an instance can be filled in after the parameterless
        /// constructor runs.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
        public int DataWidth {
            [System.Diagnostics.DebuggerNonUserCode]
            get { return this.dataWidth; }
            [System.Diagnostics.DebuggerNonUserCode]
            set { this.dataWidth = value; }
        }
        /// <summary>
        /// Field index 1. Both Equals overloads compare it inline before delegating.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
        public int BlockSize {
            [System.Diagnostics.DebuggerNonUserCode]
            get { return this.blockSize; }
            [System.Diagnostics.DebuggerNonUserCode]
            set { this.blockSize = value; }
        }
        /// <summary>
        /// Field index 2, also compared inline by both Equals overloads.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
        public int SetAssoc {
            [System.Diagnostics.DebuggerNonUserCode]
            get { return this.setAssoc; }
            [System.Diagnostics.DebuggerNonUserCode]
            set { this.setAssoc = value; }
        }
        /// <summary>
        /// Field index 3, the last field that the IEquatable Equals compares inline.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
        public int CacheSize {
            [System.Diagnostics.DebuggerNonUserCode]
            get { return this.cacheSize; }
            [System.Diagnostics.DebuggerNonUserCode]
            set { this.cacheSize = value; }
        }
        /// <summary>
        /// Field index 4. Only the comparer-taking Equals tests it inline; the plain Equals leaves
        /// it out of its inline checks and calls Types.MemAndPipelineParamsEqual.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 4)]
        public int MemSize {
            [System.Diagnostics.DebuggerNonUserCode]
            get { return this.memSize; }
            [System.Diagnostics.DebuggerNonUserCode]
            set { this.memSize = value; }
        }
        /// <summary>
        /// Field indices 5 to 9 are integers that no CompareTo or Equals overload tests inline.
        /// They reach comparison only as part of the whole instance passed to the Types helpers.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 5)]
        public int PipeFetch {
            [System.Diagnostics.DebuggerNonUserCode]
            get { return this.pipeFetch; }
            [System.Diagnostics.DebuggerNonUserCode]
            set { this.pipeFetch = value; }
        }
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 6)]
        public int PipeDecode {
            [System.Diagnostics.DebuggerNonUserCode]
            get { return this.pipeDecode; }
            [System.Diagnostics.DebuggerNonUserCode]
            set { this.pipeDecode = value; }
        }
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 7)]
        public int PipeExecute {
            [System.Diagnostics.DebuggerNonUserCode]
            get { return this.pipeExecute; }
            [System.Diagnostics.DebuggerNonUserCode]
            set { this.pipeExecute = value; }
        }
        /// <summary>
        /// The property name is PipeMemAcs, but it reads and writes the field pipeMemAccess.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 8)]
        public int PipeMemAcs {
            [System.Diagnostics.DebuggerNonUserCode]
            get { return this.pipeMemAccess; }
            [System.Diagnostics.DebuggerNonUserCode]
            set { this.pipeMemAccess = value; }
        }
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 9)]
        public int PipeRegWrite {
            [System.Diagnostics.DebuggerNonUserCode]
            get { return this.pipeRegWrite; }
            [System.Diagnostics.DebuggerNonUserCode]
            set { this.pipeRegWrite = value; }
        }
        /// <summary>
        /// Field indices 10 to 13 are booleans. Like the integers from index 5 on, they are never
        /// tested inline by the comparison methods.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 10)]
        public bool RegBypass {
            [System.Diagnostics.DebuggerNonUserCode]
            get { return this.regBypass; }
            [System.Diagnostics.DebuggerNonUserCode]
            set { this.regBypass = value; }
        }
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 11)]
        public bool Forwarding {
            [System.Diagnostics.DebuggerNonUserCode]
            get { return this.forwarding; }
            [System.Diagnostics.DebuggerNonUserCode]
            set { this.forwarding = value; }
        }
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 12)]
        public bool BranchInDecode {
            [System.Diagnostics.DebuggerNonUserCode]
            get { return this.branchInDecode; }
            [System.Diagnostics.DebuggerNonUserCode]
            set { this.branchInDecode = value; }
        }
        /// <summary>
        /// Field index 13, the last field of the record.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 13)]
        public bool SingleCycle {
            [System.Diagnostics.DebuggerNonUserCode]
            get { return this.singleCycle; }
            [System.Diagnostics.DebuggerNonUserCode]
            set { this.singleCycle = value; }
        }
        
        /// <summary>
        /// DynamicDependency tells the trimmer to keep the public and non-public fields and
        /// properties of this type. The %+A formatting in ToString reads them by reflection.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields
                                                                   | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields
                                                                   | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties
                                                                   | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties,
                                                               typeof(Types.AbcParamsType))]
        public AbcParamsType(int dataWidth,
                             int blockSize,
                             int setAssoc,
                             int cacheSize,
                             int memSize,
                             int pipeFetch,
                             int pipeDecode,
                             int pipeExecute,
                             int pipeMemAcs,
                             int pipeRegWrite,
                             bool regBypass,
                             bool forwarding,
                             bool branchInDecode,
                             bool singleCycle) {
            // Each argument is copied into its field. No value is checked, so zero or negative
            // sizes are stored as given.
            this.dataWidth = dataWidth;
            this.blockSize = blockSize;
            this.setAssoc = setAssoc;
            this.cacheSize = cacheSize;
            this.memSize = memSize;
            this.pipeFetch = pipeFetch;
            this.pipeDecode = pipeDecode;
            this.pipeExecute = pipeExecute;
            // Here the parameter pipeMemAcs is stored into the differently named field
            // pipeMemAccess.
            this.pipeMemAccess = pipeMemAcs;
            this.pipeRegWrite = pipeRegWrite;
            this.regBypass = regBypass;
            this.forwarding = forwarding;
            this.branchInDecode = branchInDecode;
            this.singleCycle = singleCycle;
        }
        /// <summary>
        /// CLIMutable needs this parameterless constructor. It leaves every int at 0 and every bool
        /// false until the setters assign them.
        /// </summary>
        public AbcParamsType() {
        }
        /// <summary>
        /// F# %+A formatting prints the record with each property name and its value.
        /// </summary>
        public override string ToString() {
            return Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString(
                new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<Cyvenia.MiniC.Types.AbcParamsType, string>, Microsoft.FSharp.Core.Unit, string, string, Cyvenia.MiniC.Types.AbcParamsType>("%+A")
                                                                                   ).Invoke(this);
        }
        /// <summary>
        /// Orders by data width first, and a null argument sorts below any instance. For example,
        /// widths 32 against 64 give 0 - 1 = -1, so the first record sorts first whatever its other
        /// fields hold.
        /// </summary>
        public int CompareTo(Types.AbcParamsType obj) {
            if (((object)this) == null) {
                return (((object)obj) == null) ? 0 : -1;
            } else {
                if (((object)obj) == null) {
                    return 1;
                } else {
                    System.Collections.IComparer comp =
                        Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
                    // Two comparisons turned into 0 or 1 give a result of -1, 0 or 1 without
                    // overflow. Subtracting the widths directly would wrap for int.MinValue
                    // against 1.
                    int c = ((this.dataWidth > obj.dataWidth) ? 1 : 0) - ((this.dataWidth < obj.dataWidth) ? 1 : 0);
                    if ((c) < (0)) {
                        return c;
                    } else {
                        if ((c) > (0)) {
                            return c;
                        } else {
                            // Only when data widths tie does the result come from Types.CompareAbcParamsRest.
                            return Types.CompareAbcParamsRest(this, obj, null);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// A plain cast, so an argument of another type throws InvalidCastException. A null
        /// argument becomes a null record and yields 1.
        /// </summary>
        public int CompareTo(object obj) {
            return this.CompareTo((Types.AbcParamsType)obj);
        }
        /// <summary>
        /// The cast runs first, so an argument of another type throws before any null check. A null
        /// argument reaches the check below and yields 1.
        /// </summary>
        public int CompareTo(object obj, System.Collections.IComparer comp) {
            Types.AbcParamsType other = (Types.AbcParamsType)obj;
            if (((object)this) == null) {
                return (((object)other) == null) ? 0 : -1;
            } else {
                if (((object)other) == null) {
                    return 1;
                } else {
                    // Same primary key as the typed overload. On a tie the result comes from
                    // Types.CompareAbcParamsRestWith rather than Types.CompareAbcParamsRest.
                    int c = ((this.dataWidth > other.dataWidth) ? 1 : 0) - ((this.dataWidth < other.dataWidth) ? 1 : 0);
                    if ((c) < (0)) {
                        return c;
                    } else {
                        if ((c) > (0)) {
                            return c;
                        } else {
                            return Types.CompareAbcParamsRestWith(this, other, null);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Hashing is handed to Types.AbcParamsHashCode, with null as its second argument whatever
        /// comparer the caller passes.
        /// </summary>
        public int GetHashCode(System.Collections.IEqualityComparer comp) {
            return Types.AbcParamsHashCode(this, null);
        }
        /// <summary>
        /// Routes through the comparer overload, so both hashing entry points give the same value
        /// for a given instance.
        /// </summary>
        public sealed override int GetHashCode() {
            return this.GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
        }
        /// <summary>
        /// This is the IStructuralEquatable path. A null argument yields false, and the field
        /// checks run only when both sides are present.
        /// </summary>
        public bool Equals(Types.AbcParamsType obj, System.Collections.IEqualityComparer comp) {
            if (((object)this) == ((object)null)) {
                return ((object)obj) == ((object)null);
            } else {
                if (((object)obj) == null) {
                    return false;
                } else {
                    // The five size fields are checked first, and any mismatch returns false
                    // without calling Types.PipelineParamsEqual.
                    if ((this.dataWidth == obj.dataWidth) && (this.blockSize == obj.blockSize) && (this.setAssoc == obj.setAssoc) && (this.cacheSize == obj.cacheSize) && (this.memSize == obj.memSize)) {
                        return Types.PipelineParamsEqual(this, obj, null);
                    } else {
                        return false;
                    }
                }
            }
        }
        /// <summary>
        /// A null argument or one of another type fails the type pattern and gives false. Otherwise
        /// the comparer overload above decides, so memSize is tested inline on this path.
        /// </summary>
        public bool Equals(object obj, System.Collections.IEqualityComparer comp) {
            return ((this == null) ? (((object)obj) == null) : ((obj is Types.AbcParamsType other)
                ? (((Types.AbcParamsType)this).Equals(other, comp))
                : false));
        }
        /// <summary>
        /// Equals(object) below and the default equality comparer for IEquatable both use this
        /// overload, so dictionary and set lookups follow its four-field inline check.
        /// </summary>
        public bool Equals(Types.AbcParamsType obj) {
            if (((object)this) == null) {
                return ((object)obj) == null;
            } else {
                if (((object)obj) == null) {
                    return false;
                } else {
                    // The four fields listed are checked first, and any mismatch returns false
                    // before Types.MemAndPipelineParamsEqual is called.
                    if ((this.dataWidth == obj.dataWidth) && (this.blockSize == obj.blockSize) && (this.setAssoc == obj.setAssoc) && (this.cacheSize == obj.cacheSize)) {
                        return Types.MemAndPipelineParamsEqual(this, obj, null);
                    } else {
                        return false;
                    }
                }
            }
        }
        /// <summary>
        /// Null and other types give false through the type pattern. Matching instances go to the
        /// IEquatable overload above, not to the comparer overload.
        /// </summary>
        public sealed override bool Equals(object obj) {
            return (obj is Types.AbcParamsType other) && (this.Equals(other));
        }
    }
}
