// The parts of the Abacus instruction union: Tag, Tags,
// the AbcSync case, the factories and tests of cases 10 to 39, the case classes of cases 0 to 5,
// 38 and 39, the missing debugger views, the equality and order (through CompareInstr,
// AbacusInstrEquals and ComputeInstructionHash) and the assembler text of an instruction
// (ToString, in the syntax IO.ParseAbacusProgram reads).
using System;
using System.Collections;
using System.Diagnostics;
using Microsoft.FSharp.Core;

namespace Cyvenia.MiniC
{
    public static partial class Types
    {
        public partial class AbacusInstr
        {
            /// <summary>
            /// The constants give each case of the union its number, 0 to 39, and CompareTo orders
            /// instructions of different cases by exactly these numbers. The same values appear as
            /// literals in each case class's base(...) call, in every Is test and in the ToString
            /// switch. Changing a value here therefore means changing it in all of those places, or
            /// the Is tests and the switch stop matching the classes.
            /// </summary>
            public static class Tags
            {
                /// <summary>
                /// Cases 0 to 15 come in groups of four per operation (add, sub, mul, div), ordered
                /// plain, U, I, IU. A case's number is the group's first number plus 0, 1, 2 or 3;
                /// for example AbcDivI is 12 + 2 = 14 and AbcSubIU is 4 + 3 = 7.
                /// </summary>
                public const int AbcAdd = 0;
                public const int AbcAddU = 1;
                public const int AbcAddI = 2;
                public const int AbcAddIU = 3;
                public const int AbcSub = 4;
                public const int AbcSubU = 5;
                public const int AbcSubI = 6;
                public const int AbcSubIU = 7;
                public const int AbcMul = 8;
                public const int AbcMulU = 9;
                public const int AbcMulI = 10;
                public const int AbcMulIU = 11;
                public const int AbcDiv = 12;
                public const int AbcDivU = 13;
                public const int AbcDivI = 14;
                public const int AbcDivIU = 15;
                /// <summary>
                /// The set-on-compare cases run from 16 to 21; each less-than and less-equal case
                /// has its U variant one number above it, followed by seq and sne.
                /// </summary>
                public const int AbcSlt = 16;
                public const int AbcSltU = 17;
                public const int AbcSle = 18;
                public const int AbcSleU = 19;
                public const int AbcSeq = 20;
                public const int AbcSne = 21;
                public const int AbcAnd = 22;
                public const int AbcOr = 23;
                public const int AbcXor = 24;
                public const int AbcNeg = 25;
                public const int AbcShift = 26;
                public const int AbcLoad = 27;
                public const int AbcStore = 28;
                public const int AbcLoadI = 29;
                public const int AbcStoreI = 30;
                public const int AbcMove = 31;
                public const int AbcOvf = 32;
                public const int AbcLdLink = 33;
                public const int AbcStCond = 34;
                /// <summary>
                /// The sync case has no New factory in this class; its instance is read from the
                /// AbcSync property below, and ToString handles it without a cast.
                /// </summary>
                public const int AbcSync = 35;
                /// <summary>
                /// Cases 36 to 39 are the control transfers: bez and bnz carry two operands, j and
                /// jmp carry one.
                /// </summary>
                public const int AbcBez = 36;
                public const int AbcBnz = 37;
                public const int AbcJ = 38;
                public const int AbcJmp = 39;
            }

            /// <summary>
            /// Tag returns _tag, the number each case class hands to the base constructor. All Is
            /// tests, both equality paths, both CompareTo paths and the ToString switch branch on
            /// this number rather than on type tests.
            /// </summary>
            public int Tag => _tag;

            /// <summary>
            /// Every read returns the value held in _unique_AbcSync, so all uses of the sync case
            /// share one object. IsAbcSync and ToString's case 35 work from the tag alone and never
            /// cast to a case class.
            /// </summary>
            public static AbacusInstr AbcSync => _unique_AbcSync;

            /// <summary>
            /// Each New factory constructs its case class with the operands in the given order and
            /// returns it typed as the base AbacusInstr. The case constructors shown in this class
            /// are internal, so code outside the assembly builds instructions through these
            /// factories. The Is test beside each factory is true exactly when Tag equals the
            /// number listed for that case in Tags.
            /// </summary>
            public static AbacusInstr NewAbcMulI(int item1, int item2, int item3) => new AbcMulI(item1, item2, item3);
            public bool IsAbcMulI => Tag == 10;

            public static AbacusInstr NewAbcMulIU(int item1, int item2, int item3) => new AbcMulIU(item1, item2, item3);
            public bool IsAbcMulIU => Tag == 11;

            public static AbacusInstr NewAbcDiv(int item1, int item2, int item3) => new AbcDiv(item1, item2, item3);
            public bool IsAbcDiv => Tag == 12;

            public static AbacusInstr NewAbcDivU(int item1, int item2, int item3) => new AbcDivU(item1, item2, item3);
            public bool IsAbcDivU => Tag == 13;

            public static AbacusInstr NewAbcDivI(int item1, int item2, int item3) => new AbcDivI(item1, item2, item3);
            public bool IsAbcDivI => Tag == 14;

            public static AbacusInstr NewAbcDivIU(int item1, int item2, int item3) => new AbcDivIU(item1, item2, item3);
            public bool IsAbcDivIU => Tag == 15;

            /// <summary>
            /// Factory and test names follow the Tags names, but the class built can be named
            /// differently, here SetLessThan. ToString's case 16 casts to that same class, so the
            /// factory and the switch must keep naming the same type.
            /// </summary>
            public static AbacusInstr NewAbcSlt(int item1, int item2, int item3) => new SetLessThan(item1, item2, item3);
            public bool IsAbcSlt => Tag == 16;

            public static AbacusInstr NewAbcSltU(int item1, int item2, int item3) => new SetLessThanUnsigned(item1, item2, item3);
            public bool IsAbcSltU => Tag == 17;

            /// <summary>
            /// The less-equal factory builds SetLessEqualInstruction, which ToString's case 18
            /// prints as sle; its U form builds SetLessEqualUnsignedInstruction, printed by case
            /// 19.
            /// </summary>
            public static AbacusInstr NewAbcSle(int item1, int item2, int item3) => new SetLessEqualInstruction(item1, item2, item3);
            public bool IsAbcSle => Tag == 18;

            public static AbacusInstr NewAbcSleU(int item1, int item2, int item3) => new SetLessEqualUnsignedInstruction(item1, item2, item3);
            public bool IsAbcSleU => Tag == 19;

            public static AbacusInstr NewAbcSeq(int item1, int item2, int item3) => new AbcSeq(item1, item2, item3);
            public bool IsAbcSeq => Tag == 20;

            /// <summary>
            /// The sne factory builds SetNotEqual, which ToString reads back in case 21.
            /// </summary>
            public static AbacusInstr NewAbcSne(int item1, int item2, int item3) => new SetNotEqual(item1, item2, item3);
            public bool IsAbcSne => Tag == 21;

            public static AbacusInstr NewAbcAnd(int item1, int item2, int item3) => new AbcAnd(item1, item2, item3);
            public bool IsAbcAnd => Tag == 22;

            /// <summary>
            /// NewAbcOr builds BitOr, which ToString's case 23 prints with the mnemonic "or".
            /// </summary>
            public static AbacusInstr NewAbcOr(int item1, int item2, int item3) => new BitOr(item1, item2, item3);
            public bool IsAbcOr => Tag == 23;

            public static AbacusInstr NewAbcXor(int item1, int item2, int item3) => new AbcXor(item1, item2, item3);
            public bool IsAbcXor => Tag == 24;

            /// <summary>
            /// Neg takes two operands, matching the two fields that ToString's case 25 reads from
            /// AbcNeg.
            /// </summary>
            public static AbacusInstr NewAbcNeg(int item1, int item2) => new AbcNeg(item1, item2);
            public bool IsAbcNeg => Tag == 25;

            /// <summary>
            /// The shift case is built with three operands, and ToString prints it under the
            /// mnemonic "sft".
            /// </summary>
            public static AbacusInstr NewAbcShift(int item1, int item2, int item3) => new AbcShift(item1, item2, item3);
            public bool IsAbcShift => Tag == 26;

            public static AbacusInstr NewAbcLoad(int item1, int item2, int item3) => new AbcLoad(item1, item2, item3);
            public bool IsAbcLoad => Tag == 27;

            public static AbacusInstr NewAbcStore(int item1, int item2, int item3) => new AbcStore(item1, item2, item3);
            public bool IsAbcStore => Tag == 28;

            public static AbacusInstr NewAbcLoadI(int item1, int item2, int item3) => new AbcLoadI(item1, item2, item3);
            public bool IsAbcLoadI => Tag == 29;

            public static AbacusInstr NewAbcStoreI(int item1, int item2, int item3) => new AbcStoreI(item1, item2, item3);
            public bool IsAbcStoreI => Tag == 30;

            /// <summary>
            /// Move takes two operands and is printed by case 31 through FormatOperandsPairComma, a
            /// different helper from the FormatOperandsPair that neg uses.
            /// </summary>
            public static AbacusInstr NewAbcMove(int item1, int item2) => new AbcMove(item1, item2);
            public bool IsAbcMove => Tag == 31;

            /// <summary>
            /// Ovf takes a single int and is built as OverflowInstr. ToString's case 32 writes that
            /// operand after a "$", so NewAbcOvf(4) prints as "ovf $4".
            /// </summary>
            public static AbacusInstr NewAbcOvf(int item) => new OverflowInstr(item);
            public bool IsAbcOvf => Tag == 32;

            public static AbacusInstr NewAbcLdLink(int item1, int item2, int item3) => new AbcLdLink(item1, item2, item3);
            public bool IsAbcLdLink => Tag == 33;

            public static AbacusInstr NewAbcStCond(int item1, int item2, int item3) => new AbcStCond(item1, item2, item3);
            public bool IsAbcStCond => Tag == 34;
            /// <summary>
            /// IsAbcSync has no factory beside it because this case is the shared value returned by
            /// the AbcSync property.
            /// </summary>
            public bool IsAbcSync => Tag == 35;

            /// <summary>
            /// The branch factories take two operands each and build BranchIfZeroInstruction and
            /// BranchIfNonZeroInstruction, printed by cases 36 and 37 through
            /// FormatOperandsPairComma.
            /// </summary>
            public static AbacusInstr NewAbcBez(int item1, int item2) => new BranchIfZeroInstruction(item1, item2);
            public bool IsAbcBez => Tag == 36;

            public static AbacusInstr NewAbcBnz(int item1, int item2) => new BranchIfNonZeroInstruction(item1, item2);
            public bool IsAbcBnz => Tag == 37;

            /// <summary>
            /// NewAbcJ builds a JumpInstr, whose constructor passes 38, and ToString prints its
            /// operand without a prefix, so NewAbcJ(12) prints as "j 12".
            /// </summary>
            public static AbacusInstr NewAbcJ(int item) => new JumpInstr(item);
            public bool IsAbcJ => Tag == 38;

            /// <summary>
            /// NewAbcJmp builds a JumpAbsInstr, whose constructor passes 39. Its text differs from
            /// j only by the "$" before the operand, so NewAbcJmp(12) prints as "jmp $12".
            /// </summary>
            public static AbacusInstr NewAbcJmp(int item) => new JumpAbsInstr(item);
            public bool IsAbcJmp => Tag == 39;

            /// <summary>
            /// Case 0 holds three operands in readonly fields that only the internal constructor
            /// assigns. The fields are internal so that ToString in this class can read them
            /// directly, while the Item properties give read-only access from outside.
            /// </summary>
            [Serializable]
            public class AbcAdd : AbacusInstr
            {
                internal readonly int item1;
                internal readonly int item2;
                internal readonly int item3;
                /// <summary>
                /// The number passed to base must equal Tags.AbcAdd and ToString's case 0, which
                /// casts to AbcAdd on that number. Passing, say, 1 would send ToString to case 1,
                /// where the cast to AbcAddU throws InvalidCastException.
                /// </summary>
                internal AbcAdd(int item1, int item2, int item3) : base(0)
                {
                    this.item1 = item1;
                    this.item2 = item2;
                    this.item3 = item3;
                }
                /// <summary>
                /// Item1 to Item3 follow the constructor's argument order, which is also the order
                /// ToString passes them to the formatting helper.
                /// </summary>
                public int Item1 => item1;
                public int Item2 => item2;
                public int Item3 => item3;
            }

            /// <summary>
            /// Case 1 has the same layout as AbcAdd and differs only in its tag. Because Equals
            /// compares tags before operands, an AbcAdd and an AbcAddU with identical operands are
            /// unequal, and CompareTo puts the AbcAdd first.
            /// </summary>
            [Serializable]
            public class AbcAddU : AbacusInstr
            {
                internal readonly int item1;
                internal readonly int item2;
                internal readonly int item3;
                /// <summary>
                /// Base number 1 must agree with Tags.AbcAddU and ToString's case 1.
                /// </summary>
                internal AbcAddU(int item1, int item2, int item3) : base(1)
                {
                    this.item1 = item1;
                    this.item2 = item2;
                    this.item3 = item3;
                }
                public int Item1 => item1;
                public int Item2 => item2;
                public int Item3 => item3;
            }

            /// <summary>
            /// Case 2 keeps the same three-int layout, but ToString prints it through
            /// FormatOperands3 instead of the FormatOperands3Dollar used for add and addu.
            /// </summary>
            [Serializable]
            public class AbcAddI : AbacusInstr
            {
                internal readonly int item1;
                internal readonly int item2;
                internal readonly int item3;
                /// <summary>
                /// Base number 2 must agree with Tags.AbcAddI and ToString's case 2.
                /// </summary>
                internal AbcAddI(int item1, int item2, int item3) : base(2)
                {
                    this.item1 = item1;
                    this.item2 = item2;
                    this.item3 = item3;
                }
                public int Item1 => item1;
                public int Item2 => item2;
                public int Item3 => item3;
            }

            /// <summary>
            /// Case 3 is the U variant of AbcAddI and is printed as "addiu" through
            /// FormatOperands3.
            /// </summary>
            [Serializable]
            public class AbcAddIU : AbacusInstr
            {
                internal readonly int item1;
                internal readonly int item2;
                internal readonly int item3;
                /// <summary>
                /// Base number 3 must agree with Tags.AbcAddIU and ToString's case 3.
                /// </summary>
                internal AbcAddIU(int item1, int item2, int item3) : base(3)
                {
                    this.item1 = item1;
                    this.item2 = item2;
                    this.item3 = item3;
                }
                public int Item1 => item1;
                public int Item2 => item2;
                public int Item3 => item3;
            }

            /// <summary>
            /// Case 4 is the register form of sub and is printed through FormatOperands3Dollar.
            /// </summary>
            [Serializable]
            public class AbcSub : AbacusInstr
            {
                internal readonly int item1;
                internal readonly int item2;
                internal readonly int item3;
                /// <summary>
                /// Base number 4 must agree with Tags.AbcSub and ToString's case 4.
                /// </summary>
                internal AbcSub(int item1, int item2, int item3) : base(4)
                {
                    this.item1 = item1;
                    this.item2 = item2;
                    this.item3 = item3;
                }
                public int Item1 => item1;
                public int Item2 => item2;
                public int Item3 => item3;
            }

            /// <summary>
            /// Case 38 carries one operand. The DebuggerTypeProxy attribute makes the debugger
            /// display an instance through JumpCase instead of through its own members.
            /// </summary>
            [Serializable]
            [DebuggerTypeProxy(typeof(JumpCase))]
            public class JumpInstr : AbacusInstr
            {
                internal readonly int item;
                /// <summary>
                /// Base number 38 must agree with Tags.AbcJ, IsAbcJ and ToString's case 38, which
                /// casts to JumpInstr.
                /// </summary>
                internal JumpInstr(int item) : base(38)
                {
                    this.item = item;
                }
                public int Item => item;
            }

            /// <summary>
            /// Case 39 carries one operand like JumpInstr but is a separate class with its own tag,
            /// so a j and a jmp with the same operand are unequal. The debugger displays it through
            /// JumpAbsCase.
            /// </summary>
            [Serializable]
            [DebuggerTypeProxy(typeof(JumpAbsCase))]
            public class JumpAbsInstr : AbacusInstr
            {
                internal readonly int item;
                /// <summary>
                /// Base number 39 must agree with Tags.AbcJmp, IsAbcJmp and ToString's case 39.
                /// </summary>
                internal JumpAbsInstr(int item) : base(39)
                {
                    this.item = item;
                }
                public int Item => item;
            }

            public partial class AbcSubU : AbacusInstr
            {
                internal readonly int item1;
                /// <summary>
                /// The constructor takes the three operands of case 5, assigns all three, and
                /// passes 5 so that ToString's case 5 casts to AbcSubU.
                /// </summary>
                internal AbcSubU(int item1, int item2, int item3) : base(5)
                {
                    this.item1 = item1;
                    this.item2 = item2;
                    this.item3 = item3;
                }
                public int Item1 => item1;
            }

            /// <summary>
            /// Each view class holds a reference to one case object and reads that object's
            /// internal fields on every property get, so it reflects the object rather than a copy.
            /// Because those fields are readonly, what a view shows never changes for a given
            /// object. This one wraps AbcSubI, case 6.
            /// </summary>
            internal class SubImmediateInstrView
            {
                /// <summary>
                /// _obj is not readonly and is stored as given. A view built with null stores it,
                /// and every Item getter then throws NullReferenceException.
                /// </summary>
                internal AbcSubI _obj;
                public SubImmediateInstrView(AbcSubI obj) { _obj = obj; }
                public int Item1 => _obj.item1;
                public int Item2 => _obj.item2;
                public int Item3 => _obj.item3;
            }

            /// <summary>
            /// Wraps AbcSubIU, case 7, reading its three operands in constructor order.
            /// </summary>
            internal class SubImmediateUnsignedInstrView
            {
                internal AbcSubIU _obj;
                public SubImmediateUnsignedInstrView(AbcSubIU obj) { _obj = obj; }
                public int Item1 => _obj.item1;
                public int Item2 => _obj.item2;
                public int Item3 => _obj.item3;
            }

            /// <summary>
            /// Wraps AbcMul, case 8, the register form printed as "mul".
            /// </summary>
            internal class MulInstrView
            {
                internal AbcMul _obj;
                public MulInstrView(AbcMul obj) { _obj = obj; }
                public int Item1 => _obj.item1;
                public int Item2 => _obj.item2;
                public int Item3 => _obj.item3;
            }

            /// <summary>
            /// Wraps AbcMulU, case 9.
            /// </summary>
            internal class MulUnsignedInstrView
            {
                internal AbcMulU _obj;
                public MulUnsignedInstrView(AbcMulU obj) { _obj = obj; }
                public int Item1 => _obj.item1;
                public int Item2 => _obj.item2;
                public int Item3 => _obj.item3;
            }

            /// <summary>
            /// Wraps AbcMulI, case 10, the immediate form that ToString prints through
            /// FormatOperands3.
            /// </summary>
            internal class MulImmediateInstrView
            {
                internal AbcMulI _obj;
                public MulImmediateInstrView(AbcMulI obj) { _obj = obj; }
                public int Item1 => _obj.item1;
                public int Item2 => _obj.item2;
                public int Item3 => _obj.item3;
            }

            /// <summary>
            /// Follows the same shape as the View classes despite the Case suffix, and wraps
            /// AbcMulIU, case 11.
            /// </summary>
            internal class MulIUCase
            {
                internal AbcMulIU _obj;
                public MulIUCase(AbcMulIU obj) { _obj = obj; }
                public int Item1 => _obj.item1;
                public int Item2 => _obj.item2;
                public int Item3 => _obj.item3;
            }

            /// <summary>
            /// Wraps AbcDiv, case 12; DivUCase, DivICase and DivIUCase below wrap cases 13 to 15 in
            /// the same way.
            /// </summary>
            internal class DivCase
            {
                internal AbcDiv _obj;
                public DivCase(AbcDiv obj) { _obj = obj; }
                public int Item1 => _obj.item1;
                public int Item2 => _obj.item2;
                public int Item3 => _obj.item3;
            }

            internal class DivUCase
            {
                internal AbcDivU _obj;
                public DivUCase(AbcDivU obj) { _obj = obj; }
                public int Item1 => _obj.item1;
                public int Item2 => _obj.item2;
                public int Item3 => _obj.item3;
            }

            internal class DivICase
            {
                internal AbcDivI _obj;
                public DivICase(AbcDivI obj) { _obj = obj; }
                public int Item1 => _obj.item1;
                public int Item2 => _obj.item2;
                public int Item3 => _obj.item3;
            }

            internal class DivIUCase
            {
                internal AbcDivIU _obj;
                public DivIUCase(AbcDivIU obj) { _obj = obj; }
                public int Item1 => _obj.item1;
                public int Item2 => _obj.item2;
                public int Item3 => _obj.item3;
            }

            /// <summary>
            /// Wraps SetLessThan, the class that NewAbcSlt builds for case 16.
            /// </summary>
            internal class SetLessThanView
            {
                internal SetLessThan _obj;
                public SetLessThanView(SetLessThan obj) { _obj = obj; }
                public int Item1 => _obj.item1;
                public int Item2 => _obj.item2;
                public int Item3 => _obj.item3;
            }

            /// <summary>
            /// Wraps SetLessThanUnsigned, built by NewAbcSltU for case 17.
            /// </summary>
            internal class SetLessThanUnsignedView
            {
                internal SetLessThanUnsigned _obj;
                public SetLessThanUnsignedView(SetLessThanUnsigned obj) { _obj = obj; }
                public int Item1 => _obj.item1;
                public int Item2 => _obj.item2;
                public int Item3 => _obj.item3;
            }

            /// <summary>
            /// Wraps SetLessEqualInstruction, built by NewAbcSle for case 18.
            /// </summary>
            internal class SetLessOrEqualView
            {
                internal SetLessEqualInstruction _obj;
                public SetLessOrEqualView(SetLessEqualInstruction obj) { _obj = obj; }
                public int Item1 => _obj.item1;
                public int Item2 => _obj.item2;
                public int Item3 => _obj.item3;
            }

            /// <summary>
            /// Wraps SetLessEqualUnsignedInstruction, built by NewAbcSleU for case 19.
            /// </summary>
            internal class SetLessOrEqualUnsignedView
            {
                internal SetLessEqualUnsignedInstruction _obj;
                public SetLessOrEqualUnsignedView(SetLessEqualUnsignedInstruction obj) { _obj = obj; }
                public int Item1 => _obj.item1;
                public int Item2 => _obj.item2;
                public int Item3 => _obj.item3;
            }

            /// <summary>
            /// Wraps AbcSeq, case 20.
            /// </summary>
            internal class SeqCase
            {
                internal AbcSeq _obj;
                public SeqCase(AbcSeq obj) { _obj = obj; }
                public int Item1 => _obj.item1;
                public int Item2 => _obj.item2;
                public int Item3 => _obj.item3;
            }

            /// <summary>
            /// Wraps SetNotEqual, built by NewAbcSne for case 21.
            /// </summary>
            internal class SetNotEqualView
            {
                internal SetNotEqual _obj;
                public SetNotEqualView(SetNotEqual obj) { _obj = obj; }
                public int Item1 => _obj.item1;
                public int Item2 => _obj.item2;
                public int Item3 => _obj.item3;
            }

            /// <summary>
            /// Wraps AbcAnd, case 22.
            /// </summary>
            internal class AndCase
            {
                internal AbcAnd _obj;
                public AndCase(AbcAnd obj) { _obj = obj; }
                public int Item1 => _obj.item1;
                public int Item2 => _obj.item2;
                public int Item3 => _obj.item3;
            }

            /// <summary>
            /// Wraps BitOr, the class NewAbcOr builds for case 23.
            /// </summary>
            internal class BitOrView
            {
                internal BitOr _obj;
                public BitOrView(BitOr obj) { _obj = obj; }
                public int Item1 => _obj.item1;
                public int Item2 => _obj.item2;
                public int Item3 => _obj.item3;
            }

            internal partial class XorCase
            {
                /// <summary>
                /// Wraps AbcXor, case 24, and exposes its first two operands.
                /// </summary>
                internal AbcXor _obj;
                public XorCase(AbcXor obj) { _obj = obj; }
                public int Item1 => _obj.item1;
                public int Item2 => _obj.item2;
            }

            /// <summary>
            /// Orders first by tag, so two different cases compare by their Tags numbers alone. For
            /// example, an AbcMulI (10) against an AbcDiv (12) gives -1 without looking at
            /// operands; only equal tags reach CompareInstr. A null argument gives 1, so null sorts
            /// before every instruction.
            /// </summary>
            public int CompareTo(AbacusInstr obj)
            {
                if (obj == null) return 1;
                if (_tag != obj._tag) return _tag < obj._tag ? -1 : 1;
                return CompareInstr(this, obj, null);
            }

            /// <summary>
            /// Relies on the cast. A null argument passes through it and the typed overload returns
            /// 1, while an object of any other type makes the cast throw InvalidCastException.
            /// </summary>
            public int CompareTo(object obj) => CompareTo((AbacusInstr)obj);

            /// <summary>
            /// The comparer argument is not passed on. The same null and tag-first rules apply, and
            /// only equal tags reach CompareInstr2, called with a null comparer; an object that is
            /// not an AbacusInstr makes the cast throw.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                AbacusInstr that = (AbacusInstr)obj;
                if (that == null) return 1;
                if (_tag != that._tag) return _tag < that._tag ? -1 : 1;
                return CompareInstr2(this, that, null);
            }

            /// <summary>
            /// Null gives false, and different tags give false before AbacusInstrEquals runs. That
            /// helper is therefore only ever asked to compare two instances of the same case.
            /// </summary>
            public bool Equals(AbacusInstr obj) => obj != null && _tag == obj._tag && AbacusInstrEquals(this, obj, null);

            /// <summary>
            /// The comparer is ignored. Null or any object that is not an AbacusInstr gives false;
            /// otherwise the result is the same as the typed Equals.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp) => obj is AbacusInstr that && Equals(that);

            /// <summary>
            /// The pattern test rejects null and other types, then defers to the typed Equals, so
            /// both object overloads agree with it for every argument.
            /// </summary>
            public override bool Equals(object obj) => obj is AbacusInstr that && Equals(that);

            /// <summary>
            /// The comparer is ignored here too. Both hash overloads make the same
            /// ComputeInstructionHash call, so an instance hashes the same whether a collection
            /// uses a comparer or the plain override.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp) => ComputeInstructionHash(this, null);

            public override int GetHashCode() => ComputeInstructionHash(this, null);

            /// <summary>The instruction in assembler syntax, e.g. "add $1,$2,$3" or "addi $1,$2,-8".</summary>
            public override string ToString()
            {
                // Each case casts this to the class whose constructor passes that number, so the
                // cast succeeds only while those numbers and this switch agree. Register-form
                // arithmetic, the compares, the logic cases, sft, ld, st, ll and sc print through
                // FormatOperands3Dollar. The immediate forms (addi to diviu, ldi, sti) print
                // through FormatOperands3.
                switch (_tag)
                {
                    // Each block below pairs a mnemonic with its operand helper. The cast reaches
                    // the internal fields directly rather than going through the Item properties.
                    case 0:
                    {
                        AbcAdd x = (AbcAdd)this;
                        return "add " + FormatOperands3Dollar(x.item1, x.item2, x.item3);
                    }
                    case 1:
                    {
                        AbcAddU x = (AbcAddU)this;
                        return "addu " + FormatOperands3Dollar(x.item1, x.item2, x.item3);
                    }
                    case 2:
                    {
                        AbcAddI x = (AbcAddI)this;
                        return "addi " + FormatOperands3(x.item1, x.item2, x.item3);
                    }
                    case 3:
                    {
                        AbcAddIU x = (AbcAddIU)this;
                        return "addiu " + FormatOperands3(x.item1, x.item2, x.item3);
                    }
                    case 4:
                    {
                        AbcSub x = (AbcSub)this;
                        return "sub " + FormatOperands3Dollar(x.item1, x.item2, x.item3);
                    }
                    case 5:
                    {
                        AbcSubU x = (AbcSubU)this;
                        return "subu " + FormatOperands3Dollar(x.item1, x.item2, x.item3);
                    }
                    case 6:
                    {
                        AbcSubI x = (AbcSubI)this;
                        return "subi " + FormatOperands3(x.item1, x.item2, x.item3);
                    }
                    case 7:
                    {
                        AbcSubIU x = (AbcSubIU)this;
                        return "subiu " + FormatOperands3(x.item1, x.item2, x.item3);
                    }
                    case 8:
                    {
                        AbcMul x = (AbcMul)this;
                        return "mul " + FormatOperands3Dollar(x.item1, x.item2, x.item3);
                    }
                    case 9:
                    {
                        AbcMulU x = (AbcMulU)this;
                        return "mulu " + FormatOperands3Dollar(x.item1, x.item2, x.item3);
                    }
                    case 10:
                    {
                        AbcMulI x = (AbcMulI)this;
                        return "muli " + FormatOperands3(x.item1, x.item2, x.item3);
                    }
                    case 11:
                    {
                        AbcMulIU x = (AbcMulIU)this;
                        return "muliu " + FormatOperands3(x.item1, x.item2, x.item3);
                    }
                    case 12:
                    {
                        AbcDiv x = (AbcDiv)this;
                        return "div " + FormatOperands3Dollar(x.item1, x.item2, x.item3);
                    }
                    case 13:
                    {
                        AbcDivU x = (AbcDivU)this;
                        return "divu " + FormatOperands3Dollar(x.item1, x.item2, x.item3);
                    }
                    case 14:
                    {
                        AbcDivI x = (AbcDivI)this;
                        return "divi " + FormatOperands3(x.item1, x.item2, x.item3);
                    }
                    case 15:
                    {
                        AbcDivIU x = (AbcDivIU)this;
                        return "diviu " + FormatOperands3(x.item1, x.item2, x.item3);
                    }
                    case 16:
                    {
                        SetLessThan x = (SetLessThan)this;
                        return "slt " + FormatOperands3Dollar(x.item1, x.item2, x.item3);
                    }
                    case 17:
                    {
                        SetLessThanUnsigned x = (SetLessThanUnsigned)this;
                        return "sltu " + FormatOperands3Dollar(x.item1, x.item2, x.item3);
                    }
                    case 18:
                    {
                        SetLessEqualInstruction x = (SetLessEqualInstruction)this;
                        return "sle " + FormatOperands3Dollar(x.item1, x.item2, x.item3);
                    }
                    case 19:
                    {
                        SetLessEqualUnsignedInstruction x = (SetLessEqualUnsignedInstruction)this;
                        return "sleu " + FormatOperands3Dollar(x.item1, x.item2, x.item3);
                    }
                    case 20:
                    {
                        AbcSeq x = (AbcSeq)this;
                        return "seq " + FormatOperands3Dollar(x.item1, x.item2, x.item3);
                    }
                    case 21:
                    {
                        SetNotEqual x = (SetNotEqual)this;
                        return "sne " + FormatOperands3Dollar(x.item1, x.item2, x.item3);
                    }
                    case 22:
                    {
                        AbcAnd x = (AbcAnd)this;
                        return "and " + FormatOperands3Dollar(x.item1, x.item2, x.item3);
                    }
                    case 23:
                    {
                        BitOr x = (BitOr)this;
                        return "or " + FormatOperands3Dollar(x.item1, x.item2, x.item3);
                    }
                    case 24:
                    {
                        AbcXor x = (AbcXor)this;
                        return "xor " + FormatOperands3Dollar(x.item1, x.item2, x.item3);
                    }
                    // Neg is the only two-operand case printed through FormatOperandsPair; mov,
                    // bez and bnz use FormatOperandsPairComma.
                    case 25:
                    {
                        AbcNeg x = (AbcNeg)this;
                        return "neg " + FormatOperandsPair(x.item1, x.item2);
                    }
                    case 26:
                    {
                        // The mnemonic written for the shift case is "sft".
                        AbcShift x = (AbcShift)this;
                        return "sft " + FormatOperands3Dollar(x.item1, x.item2, x.item3);
                    }
                    case 27:
                    {
                        AbcLoad x = (AbcLoad)this;
                        return "ld " + FormatOperands3Dollar(x.item1, x.item2, x.item3);
                    }
                    case 28:
                    {
                        AbcStore x = (AbcStore)this;
                        return "st " + FormatOperands3Dollar(x.item1, x.item2, x.item3);
                    }
                    case 29:
                    {
                        // Load and store immediate print through FormatOperands3, unlike ld and st
                        // above, which use the Dollar variant.
                        AbcLoadI x = (AbcLoadI)this;
                        return "ldi " + FormatOperands3(x.item1, x.item2, x.item3);
                    }
                    case 30:
                    {
                        AbcStoreI x = (AbcStoreI)this;
                        return "sti " + FormatOperands3(x.item1, x.item2, x.item3);
                    }
                    case 31:
                    {
                        AbcMove x = (AbcMove)this;
                        return "mov " + FormatOperandsPairComma(x.item1, x.item2);
                    }
                    // This block builds the text itself rather than calling a helper: a "$"
                    // followed by the int's ToString, so an operand of 4 prints as "ovf $4".
                    case 32:
                    {
                        OverflowInstr x = (OverflowInstr)this;
                        return "ovf " + "$" + x.item.ToString();
                    }
                    case 33:
                    {
                        AbcLdLink x = (AbcLdLink)this;
                        // ll and sc print three operands through FormatOperands3Dollar, the same
                        // helper as ld and st.
                        return "ll " + FormatOperands3Dollar(x.item1, x.item2, x.item3);
                    }
                    case 34:
                    {
                        AbcStCond x = (AbcStCond)this;
                        return "sc " + FormatOperands3Dollar(x.item1, x.item2, x.item3);
                    }
                    // Sync has no operands and prints fixed text without casting.
                    case 35: return "sync";
                    case 36:
                    {
                        BranchIfZeroInstruction x = (BranchIfZeroInstruction)this;
                        return "bez " + FormatOperandsPairComma(x.item1, x.item2);
                    }
                    case 37:
                    {
                        BranchIfNonZeroInstruction x = (BranchIfNonZeroInstruction)this;
                        return "bnz " + FormatOperandsPairComma(x.item1, x.item2);
                    }
                    // The operand is written bare, so 12 prints as "j 12".
                    case 38:
                    {
                        JumpInstr x = (JumpInstr)this;
                        return "j " + x.item.ToString();
                    }
                    // The operand is prefixed with "$", so 12 prints as "jmp $12"; this prefix is
                    // the only textual difference from j.
                    case 39:
                    {
                        JumpAbsInstr x = (JumpAbsInstr)this;
                        return "jmp " + "$" + x.item.ToString();
                    }
                }
                // A tag outside 0 to 39 matches no case and yields the empty string rather than an
                // exception.
                return "";
            }
        }
    }
}
