/*
 * Gives the debugger readable views of Abacus instruction cases. Each view class wraps one case in
 * a hidden _obj field and shows its operands as read-only Item properties, and XorCase gains such
 * a property for its third operand. The attributes hide the wrapped object, keep the view members
 * out of stepping, and ask trimming to keep the AbacusInstr fields and properties the getters
 * read. InstructionClass is the type Types.GetInstructionClass returns, with one shared instance
 * for each of its four tags.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

namespace Cyvenia.MiniC {
    public static partial class Types {

        /// A simple Abacus machine instruction
        public partial class AbacusInstr {

            internal partial class XorCase {
                /// <summary>
                /// Shows item3 of the wrapped _obj to the debugger as Item3; the getter only reads
                /// and never changes the instruction.
                /// </summary>
                [DebuggerNonUserCode]
                public int Item3 {
                    // The attribute is on the getter as well as the property, so stepping in a
                    // debugger passes over the accessor body itself.
                    [DebuggerNonUserCode]
                    get {
                        return _obj.item3;
                    }
                }
            }

            /// <summary>
            /// Shows a neg instruction. Item1 is the register written and Item2 the register read;
            /// Simulate stores the bitwise not of Item2's unsigned value, masked to the word, in
            /// Item1.
            /// </summary>
            internal class AbcNegDebugView {
                /// <summary>
                /// Hidden from the debugger display, so only the Item properties appear and not the
                /// raw case object behind them.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal AbcNeg _obj;

                /// <summary>
                /// Asks the trimmer to keep the public and non-public fields and properties of
                /// AbacusInstr whenever this constructor is kept, because the getters below read
                /// the case's fields directly.
                /// </summary>
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AbacusInstr))]
                [DebuggerNonUserCode]
                public AbcNegDebugView(AbcNeg obj) {
                    _obj = obj;
                }

                /// <summary>
                /// Destination register; a Machine has eight, so valid indexes run from 0 to 7.
                /// </summary>
                [DebuggerNonUserCode]
                public int Item1 {
                    [DebuggerNonUserCode]
                    get {
                        return _obj.item1;
                    }
                }

                [DebuggerNonUserCode]
                public int Item2 {
                    [DebuggerNonUserCode]
                    get {
                        return _obj.item2;
                    }
                }
            }

            /// <summary>
            /// Shows a shift. Item1 receives the result, Item2 holds the value and Item3 the
            /// register with the count: a non-negative count shifts left, a negative one shifts
            /// right.
            /// </summary>
            internal class AbcShiftDebugView {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal AbcShift _obj;

                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AbacusInstr))]
                [DebuggerNonUserCode]
                public AbcShiftDebugView(AbcShift obj) {
                    _obj = obj;
                }

                [DebuggerNonUserCode]
                public int Item1 {
                    [DebuggerNonUserCode]
                    get {
                        return _obj.item1;
                    }
                }

                [DebuggerNonUserCode]
                public int Item2 {
                    [DebuggerNonUserCode]
                    get {
                        return _obj.item2;
                    }
                }

                /// <summary>
                /// The count register is read as signed, so -1 in it shifts the signed value of
                /// Item2 right by one, and counts beyond 63 are capped at 63.
                /// </summary>
                [DebuggerNonUserCode]
                public int Item3 {
                    [DebuggerNonUserCode]
                    get {
                        return _obj.item3;
                    }
                }
            }

            /// <summary>
            /// Shows a register-form load. Item1 gets the word whose word address is the unsigned
            /// sum of the registers in Item2 and Item3, so RegistersOf lists both as read and Item1
            /// as written.
            /// </summary>
            internal class AbcLoadDebugView {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal AbcLoad _obj;

                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AbacusInstr))]
                [DebuggerNonUserCode]
                public AbcLoadDebugView(AbcLoad obj) {
                    _obj = obj;
                }

                [DebuggerNonUserCode]
                public int Item1 {
                    [DebuggerNonUserCode]
                    get {
                        return _obj.item1;
                    }
                }

                [DebuggerNonUserCode]
                public int Item2 {
                    [DebuggerNonUserCode]
                    get {
                        return _obj.item2;
                    }
                }

                [DebuggerNonUserCode]
                public int Item3 {
                    [DebuggerNonUserCode]
                    get {
                        return _obj.item3;
                    }
                }
            }

            /// <summary>
            /// Shows a register-form store. Here the first operand is read, not written: Item1 is
            /// the register whose value goes to the address summed from Item2 and Item3.
            /// </summary>
            internal class AbcStoreDebugView {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal AbcStore _obj;

                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AbacusInstr))]
                [DebuggerNonUserCode]
                public AbcStoreDebugView(AbcStore obj) {
                    _obj = obj;
                }

                [DebuggerNonUserCode]
                public int Item1 {
                    [DebuggerNonUserCode]
                    get {
                        return _obj.item1;
                    }
                }

                [DebuggerNonUserCode]
                public int Item2 {
                    [DebuggerNonUserCode]
                    get {
                        return _obj.item2;
                    }
                }

                /// <summary>
                /// Second address register; its unsigned value is added to Item2's, and a sum
                /// outside memory ends the run with an error.
                /// </summary>
                [DebuggerNonUserCode]
                public int Item3 {
                    [DebuggerNonUserCode]
                    get {
                        return _obj.item3;
                    }
                }
            }

            /// <summary>
            /// Shows a load with an immediate. Item3 is a constant added to the base register in
            /// Item2, so RegistersOf counts only Item2 as read.
            /// </summary>
            internal class AbcLoadIDebugView {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal AbcLoadI _obj;

                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AbacusInstr))]
                [DebuggerNonUserCode]
                public AbcLoadIDebugView(AbcLoadI obj) {
                    _obj = obj;
                }

                [DebuggerNonUserCode]
                public int Item1 {
                    [DebuggerNonUserCode]
                    get {
                        return _obj.item1;
                    }
                }

                [DebuggerNonUserCode]
                public int Item2 {
                    [DebuggerNonUserCode]
                    get {
                        return _obj.item2;
                    }
                }

                [DebuggerNonUserCode]
                public int Item3 {
                    [DebuggerNonUserCode]
                    get {
                        // Plain constant word offset, not a register index.
                        return _obj.item3;
                    }
                }
            }

            /// <summary>
            /// Shows a store with an immediate offset. RegistersOf lists Item1 (the value) and
            /// Item2 (the base) as read, and no register as written.
            /// </summary>
            internal class AbcStoreIDebugView {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal AbcStoreI _obj;

                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AbacusInstr))]
                [DebuggerNonUserCode]
                public AbcStoreIDebugView(AbcStoreI obj) {
                    _obj = obj;
                }

                [DebuggerNonUserCode]
                public int Item1 {
                    [DebuggerNonUserCode]
                    get {
                        return _obj.item1;
                    }
                }

                [DebuggerNonUserCode]
                public int Item2 {
                    [DebuggerNonUserCode]
                    get {
                        return _obj.item2;
                    }
                }

                [DebuggerNonUserCode]
                public int Item3 {
                    [DebuggerNonUserCode]
                    get {
                        // Constant offset; RandomAbacusProg draws it between 0 and 127, and
                        // Simulate checks the resulting address against memory at run time.
                        return _obj.item3;
                    }
                }
            }

            /// <summary>
            /// Shows mov. Item1 is the register set and Item2 the constant; Simulate masks the
            /// constant to the word width and leaves the overflow register as it was.
            /// </summary>
            internal class AbcMoveDebugView {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal AbcMove _obj;

                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AbacusInstr))]
                [DebuggerNonUserCode]
                public AbcMoveDebugView(AbcMove obj) {
                    _obj = obj;
                }

                [DebuggerNonUserCode]
                public int Item1 {
                    [DebuggerNonUserCode]
                    get {
                        return _obj.item1;
                    }
                }

                [DebuggerNonUserCode]
                public int Item2 {
                    [DebuggerNonUserCode]
                    get {
                        // A value, not a register index: with 8-bit words, 300 would be stored as
                        // 44.
                        return _obj.item2;
                    }
                }
            }

            /// <summary>
            /// Shows ovf. Its single Item is the register that receives a copy of the overflow
            /// register, which holds either the high bits of the last add, sub, mul or shift or the
            /// remainder of the last div.
            /// </summary>
            internal class AbcOvfDebugView {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal OverflowInstr _obj;

                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AbacusInstr))]
                [DebuggerNonUserCode]
                public AbcOvfDebugView(OverflowInstr obj) {
                    _obj = obj;
                }

                [DebuggerNonUserCode]
                public int Item {
                    [DebuggerNonUserCode]
                    get {
                        return _obj.item;
                    }
                }
            }

            /// <summary>
            /// Shows load-linked. It loads like a register load and also arms the machine's link
            /// flag, which the next store-conditional checks.
            /// </summary>
            internal class AbcLdLinkDebugView {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal AbcLdLink _obj;

                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AbacusInstr))]
                [DebuggerNonUserCode]
                public AbcLdLinkDebugView(AbcLdLink obj) {
                    _obj = obj;
                }

                [DebuggerNonUserCode]
                public int Item1 {
                    [DebuggerNonUserCode]
                    get {
                        return _obj.item1;
                    }
                }

                [DebuggerNonUserCode]
                public int Item2 {
                    [DebuggerNonUserCode]
                    get {
                        return _obj.item2;
                    }
                }

                [DebuggerNonUserCode]
                public int Item3 {
                    [DebuggerNonUserCode]
                    get {
                        return _obj.item3;
                    }
                }
            }

            /// <summary>
            /// Shows store-conditional. Item1 supplies the value to store and, after the step,
            /// holds 1 if the store happened or 0 if no load-linked had armed the link.
            /// </summary>
            internal class AbcStCondDebugView {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal AbcStCond _obj;

                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AbacusInstr))]
                [DebuggerNonUserCode]
                public AbcStCondDebugView(AbcStCond obj) {
                    _obj = obj;
                }

                [DebuggerNonUserCode]
                public int Item1 {
                    [DebuggerNonUserCode]
                    get {
                        return _obj.item1;
                    }
                }

                [DebuggerNonUserCode]
                public int Item2 {
                    [DebuggerNonUserCode]
                    get {
                        return _obj.item2;
                    }
                }

                [DebuggerNonUserCode]
                public int Item3 {
                    [DebuggerNonUserCode]
                    get {
                        return _obj.item3;
                    }
                }
            }

            /// <summary>
            /// Shows bez. Item1 is the tested register and Item2 the offset from the branch's own
            /// pc; the branch is taken when the register's unsigned value is 0, and each taken
            /// branch is counted.
            /// </summary>
            internal class AbcBezDebugView {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal BranchIfZeroInstruction _obj;

                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AbacusInstr))]
                [DebuggerNonUserCode]
                public AbcBezDebugView(BranchIfZeroInstruction obj) {
                    _obj = obj;
                }

                [DebuggerNonUserCode]
                public int Item1 {
                    [DebuggerNonUserCode]
                    get {
                        return _obj.item1;
                    }
                }

                [DebuggerNonUserCode]
                public int Item2 {
                    [DebuggerNonUserCode]
                    get {
                        return _obj.item2;
                    }
                }
            }

            /// <summary>
            /// Shows bnz. It has the same operands as bez but is taken when the tested register is
            /// non-zero.
            /// </summary>
            internal class AbcBnzDebugView {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal BranchIfNonZeroInstruction _obj;

                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AbacusInstr))]
                [DebuggerNonUserCode]
                public AbcBnzDebugView(BranchIfNonZeroInstruction obj) {
                    _obj = obj;
                }

                [DebuggerNonUserCode]
                public int Item1 {
                    [DebuggerNonUserCode]
                    get {
                        return _obj.item1;
                    }
                }

                [DebuggerNonUserCode]
                public int Item2 {
                    [DebuggerNonUserCode]
                    get {
                        // Relative offset: at pc 5 an offset of -3 continues at 2.
                        return _obj.item2;
                    }
                }
            }

            /// <summary>
            /// Shows a relative jump. Item is the offset from the jump's own pc, and an offset of 0
            /// is the self-jump that makes Simulate stop after that step.
            /// </summary>
            internal class JumpCase {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal JumpInstr _obj;

                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AbacusInstr))]
                [DebuggerNonUserCode]
                public JumpCase(JumpInstr obj) {
                    _obj = obj;
                }

                [DebuggerNonUserCode]
                public int Item {
                    [DebuggerNonUserCode]
                    get {
                        return _obj.item;
                    }
                }
            }

            /// <summary>
            /// Shows an absolute jump. Item names the register whose unsigned value becomes the
            /// next pc; a value outside the program ends the run at the next loop check.
            /// </summary>
            internal class JumpAbsCase {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal JumpAbsInstr _obj;

                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AbacusInstr))]
                [DebuggerNonUserCode]
                public JumpAbsCase(JumpAbsInstr obj) {
                    _obj = obj;
                }

                [DebuggerNonUserCode]
                public int Item {
                    [DebuggerNonUserCode]
                    get {
                        return _obj.item;
                    }
                }
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
        public sealed partial class InstructionClass : IEquatable<InstructionClass>, System.Collections.IStructuralEquatable, IComparable<InstructionClass>, IComparable, System.Collections.IStructuralComparable
        {
            /// <summary>
            /// Set only by the internal constructor and never changed afterwards; the four shared
            /// instances below carry tags 0 to 3.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int _tag;

            /// <summary>
            /// The constructor is internal, so instances come only from inside the assembly; the
            /// trimming hint keeps the type's fields, nested types and properties.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicNestedTypes | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicNestedTypes | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Cyvenia.MiniC.Types.InstructionClass))]
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal InstructionClass(int _tag)
            {
                this._tag = _tag;
            }

            /// <summary>
            /// Tag 0, the same number as Abacus.InstructionClassTag.Arithmetic.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly Cyvenia.MiniC.Types.InstructionClass _unique_ALU = new Cyvenia.MiniC.Types.InstructionClass(0);
            /// <summary>
            /// Tag 1, the same number as Abacus.InstructionClassTag.Memory.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly Cyvenia.MiniC.Types.InstructionClass _unique_MEM = new Cyvenia.MiniC.Types.InstructionClass(1);
            /// <summary>
            /// Tag 2, the same number as Abacus.InstructionClassTag.Branching.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly Cyvenia.MiniC.Types.InstructionClass _unique_BRC = new Cyvenia.MiniC.Types.InstructionClass(2);
            /// <summary>
            /// Tag 3, the same number as Abacus.InstructionClassTag.Jumping.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly Cyvenia.MiniC.Types.InstructionClass _unique_JMP = new Cyvenia.MiniC.Types.InstructionClass(3);
        }
    }
}
