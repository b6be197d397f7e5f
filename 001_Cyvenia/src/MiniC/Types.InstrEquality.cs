/*
 * Decides structural equality between two AbacusInstr union values and turns instruction operands
 * into assembly-style text. AbacusInstrEquals reads the case index from the first value's Tag and
 * casts both values to that case's class. It then compares that case's fields with ==, one at a
 * time, and stops at the first field that differs. The five formatting helpers join two or three
 * operands into a comma-separated string and mark register operands with a leading "$". Each
 * operand is rendered with the invariant culture, so the text does not depend on the machine's
 * locale.
 */
using System;
using System.Xml.Serialization;
using System.Globalization;
using Microsoft.Z3;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Reflection;


namespace Cyvenia.MiniC
{
  public static partial class Types
  {
    /// <summary>
    /// Only _this.Tag picks the branch, so the caller must already know that obj has the same tag.
    /// Each branch casts obj to the class chosen from _this, so an obj of a different case throws
    /// InvalidCastException instead of returning false. No tag comparison happens here. The method
    /// returns true only when every field of the chosen case matches.
    /// </summary>
    internal static bool AbacusInstrEquals(Types.AbacusInstr _this, Types.AbacusInstr obj, Unit unitVar)
    {
      // These case numbers must match the order of the cases in the AbacusInstr union. If a case
      // is added or moved there, a number here could cast to the wrong class.
      switch (_this.Tag)
      {
        // This is the three-field shape that most arithmetic cases share. The fields are compared
        // in the order item1, item2, item3, and && stops at the first mismatch. For example, if
        // the item1 values are equal and the item2 values differ, the condition fails and item3 is
        // never read.
        case 0:
          Types.AbacusInstr.AbcAdd abcAdd1 = (Types.AbacusInstr.AbcAdd) _this;
          Types.AbacusInstr.AbcAdd abcAdd2 = (Types.AbacusInstr.AbcAdd) obj;
          if (abcAdd1.item1 == abcAdd2.item1 && abcAdd1.item2 == abcAdd2.item2)
            return abcAdd1.item3 == abcAdd2.item3;
          // This line is reached when item1 or item2 differs. The same if/return/return false
          // pattern repeats for every three-field case below.
          return false;
        // Cases 1 to 15 repeat the AbcAdd shape for each variant of add, sub, mul and div. Each
        // variant has its own class, so each needs its own cast even though the field checks are
        // the same.
        case 1:
          Types.AbacusInstr.AbcAddU abcAddU1 = (Types.AbacusInstr.AbcAddU) _this;
          Types.AbacusInstr.AbcAddU abcAddU2 = (Types.AbacusInstr.AbcAddU) obj;
          if (abcAddU1.item1 == abcAddU2.item1 && abcAddU1.item2 == abcAddU2.item2)
            return abcAddU1.item3 == abcAddU2.item3;
          return false;
        case 2:
          Types.AbacusInstr.AbcAddI abcAddI1 = (Types.AbacusInstr.AbcAddI) _this;
          Types.AbacusInstr.AbcAddI abcAddI2 = (Types.AbacusInstr.AbcAddI) obj;
          if (abcAddI1.item1 == abcAddI2.item1 && abcAddI1.item2 == abcAddI2.item2)
            return abcAddI1.item3 == abcAddI2.item3;
          return false;
        case 3:
          Types.AbacusInstr.AbcAddIU abcAddIu1 = (Types.AbacusInstr.AbcAddIU) _this;
          Types.AbacusInstr.AbcAddIU abcAddIu2 = (Types.AbacusInstr.AbcAddIU) obj;
          if (abcAddIu1.item1 == abcAddIu2.item1 && abcAddIu1.item2 == abcAddIu2.item2)
            return abcAddIu1.item3 == abcAddIu2.item3;
          return false;
        case 4:
          Types.AbacusInstr.AbcSub abcSub1 = (Types.AbacusInstr.AbcSub) _this;
          Types.AbacusInstr.AbcSub abcSub2 = (Types.AbacusInstr.AbcSub) obj;
          if (abcSub1.item1 == abcSub2.item1 && abcSub1.item2 == abcSub2.item2)
            return abcSub1.item3 == abcSub2.item3;
          return false;
        case 5:
          Types.AbacusInstr.AbcSubU abcSubU1 = (Types.AbacusInstr.AbcSubU) _this;
          Types.AbacusInstr.AbcSubU abcSubU2 = (Types.AbacusInstr.AbcSubU) obj;
          if (abcSubU1.item1 == abcSubU2.item1 && abcSubU1.item2 == abcSubU2.item2)
            return abcSubU1.item3 == abcSubU2.item3;
          return false;
        case 6:
          Types.AbacusInstr.AbcSubI abcSubI1 = (Types.AbacusInstr.AbcSubI) _this;
          Types.AbacusInstr.AbcSubI abcSubI2 = (Types.AbacusInstr.AbcSubI) obj;
          if (abcSubI1.item1 == abcSubI2.item1 && abcSubI1.item2 == abcSubI2.item2)
            return abcSubI1.item3 == abcSubI2.item3;
          return false;
        case 7:
          Types.AbacusInstr.AbcSubIU abcSubIu1 = (Types.AbacusInstr.AbcSubIU) _this;
          Types.AbacusInstr.AbcSubIU abcSubIu2 = (Types.AbacusInstr.AbcSubIU) obj;
          if (abcSubIu1.item1 == abcSubIu2.item1 && abcSubIu1.item2 == abcSubIu2.item2)
            return abcSubIu1.item3 == abcSubIu2.item3;
          return false;
        case 8:
          Types.AbacusInstr.AbcMul abcMul1 = (Types.AbacusInstr.AbcMul) _this;
          Types.AbacusInstr.AbcMul abcMul2 = (Types.AbacusInstr.AbcMul) obj;
          if (abcMul1.item1 == abcMul2.item1 && abcMul1.item2 == abcMul2.item2)
            return abcMul1.item3 == abcMul2.item3;
          return false;
        case 9:
          Types.AbacusInstr.AbcMulU abcMulU1 = (Types.AbacusInstr.AbcMulU) _this;
          Types.AbacusInstr.AbcMulU abcMulU2 = (Types.AbacusInstr.AbcMulU) obj;
          if (abcMulU1.item1 == abcMulU2.item1 && abcMulU1.item2 == abcMulU2.item2)
            return abcMulU1.item3 == abcMulU2.item3;
          return false;
        case 10:
          Types.AbacusInstr.AbcMulI abcMulI1 = (Types.AbacusInstr.AbcMulI) _this;
          Types.AbacusInstr.AbcMulI abcMulI2 = (Types.AbacusInstr.AbcMulI) obj;
          if (abcMulI1.item1 == abcMulI2.item1 && abcMulI1.item2 == abcMulI2.item2)
            return abcMulI1.item3 == abcMulI2.item3;
          return false;
        case 11:
          Types.AbacusInstr.AbcMulIU abcMulIu1 = (Types.AbacusInstr.AbcMulIU) _this;
          Types.AbacusInstr.AbcMulIU abcMulIu2 = (Types.AbacusInstr.AbcMulIU) obj;
          if (abcMulIu1.item1 == abcMulIu2.item1 && abcMulIu1.item2 == abcMulIu2.item2)
            return abcMulIu1.item3 == abcMulIu2.item3;
          return false;
        case 12:
          Types.AbacusInstr.AbcDiv abcDiv1 = (Types.AbacusInstr.AbcDiv) _this;
          Types.AbacusInstr.AbcDiv abcDiv2 = (Types.AbacusInstr.AbcDiv) obj;
          if (abcDiv1.item1 == abcDiv2.item1 && abcDiv1.item2 == abcDiv2.item2)
            return abcDiv1.item3 == abcDiv2.item3;
          return false;
        case 13:
          Types.AbacusInstr.AbcDivU abcDivU1 = (Types.AbacusInstr.AbcDivU) _this;
          Types.AbacusInstr.AbcDivU abcDivU2 = (Types.AbacusInstr.AbcDivU) obj;
          if (abcDivU1.item1 == abcDivU2.item1 && abcDivU1.item2 == abcDivU2.item2)
            return abcDivU1.item3 == abcDivU2.item3;
          return false;
        case 14:
          Types.AbacusInstr.AbcDivI abcDivI1 = (Types.AbacusInstr.AbcDivI) _this;
          Types.AbacusInstr.AbcDivI abcDivI2 = (Types.AbacusInstr.AbcDivI) obj;
          if (abcDivI1.item1 == abcDivI2.item1 && abcDivI1.item2 == abcDivI2.item2)
            return abcDivI1.item3 == abcDivI2.item3;
          return false;
        case 15:
          Types.AbacusInstr.AbcDivIU abcDivIu1 = (Types.AbacusInstr.AbcDivIU) _this;
          Types.AbacusInstr.AbcDivIU abcDivIu2 = (Types.AbacusInstr.AbcDivIU) obj;
          if (abcDivIu1.item1 == abcDivIu2.item1 && abcDivIu1.item2 == abcDivIu2.item2)
            return abcDivIu1.item3 == abcDivIu2.item3;
          return false;
        // Cases 16 to 21 cover the set-on-compare instructions. They have the same three-field
        // shape, so two instructions are equal only when all three fields match.
        case 16:
          Types.AbacusInstr.SetLessThan abcSlt1 = (Types.AbacusInstr.SetLessThan) _this;
          Types.AbacusInstr.SetLessThan abcSlt2 = (Types.AbacusInstr.SetLessThan) obj;
          if (abcSlt1.item1 == abcSlt2.item1 && abcSlt1.item2 == abcSlt2.item2)
            return abcSlt1.item3 == abcSlt2.item3;
          return false;
        case 17:
          Types.AbacusInstr.SetLessThanUnsigned abcSltU1 = (Types.AbacusInstr.SetLessThanUnsigned) _this;
          Types.AbacusInstr.SetLessThanUnsigned abcSltU2 = (Types.AbacusInstr.SetLessThanUnsigned) obj;
          if (abcSltU1.item1 == abcSltU2.item1 && abcSltU1.item2 == abcSltU2.item2)
            return abcSltU1.item3 == abcSltU2.item3;
          return false;
        case 18:
          Types.AbacusInstr.SetLessEqualInstruction abcSle1 = (Types.AbacusInstr.SetLessEqualInstruction) _this;
          Types.AbacusInstr.SetLessEqualInstruction abcSle2 = (Types.AbacusInstr.SetLessEqualInstruction) obj;
          if (abcSle1.item1 == abcSle2.item1 && abcSle1.item2 == abcSle2.item2)
            return abcSle1.item3 == abcSle2.item3;
          return false;
        case 19:
          Types.AbacusInstr.SetLessEqualUnsignedInstruction abcSleU1 = (Types.AbacusInstr.SetLessEqualUnsignedInstruction) _this;
          Types.AbacusInstr.SetLessEqualUnsignedInstruction abcSleU2 = (Types.AbacusInstr.SetLessEqualUnsignedInstruction) obj;
          if (abcSleU1.item1 == abcSleU2.item1 && abcSleU1.item2 == abcSleU2.item2)
            return abcSleU1.item3 == abcSleU2.item3;
          return false;
        case 20:
          Types.AbacusInstr.AbcSeq abcSeq1 = (Types.AbacusInstr.AbcSeq) _this;
          Types.AbacusInstr.AbcSeq abcSeq2 = (Types.AbacusInstr.AbcSeq) obj;
          if (abcSeq1.item1 == abcSeq2.item1 && abcSeq1.item2 == abcSeq2.item2)
            return abcSeq1.item3 == abcSeq2.item3;
          return false;
        case 21:
          Types.AbacusInstr.SetNotEqual abcSne1 = (Types.AbacusInstr.SetNotEqual) _this;
          Types.AbacusInstr.SetNotEqual abcSne2 = (Types.AbacusInstr.SetNotEqual) obj;
          if (abcSne1.item1 == abcSne2.item1 && abcSne1.item2 == abcSne2.item2)
            return abcSne1.item3 == abcSne2.item3;
          return false;
        // The bitwise cases 22 to 24 also compare three fields. The first two are joined in the
        // condition and the third decides the result.
        case 22:
          Types.AbacusInstr.AbcAnd abcAnd1 = (Types.AbacusInstr.AbcAnd) _this;
          Types.AbacusInstr.AbcAnd abcAnd2 = (Types.AbacusInstr.AbcAnd) obj;
          if (abcAnd1.item1 == abcAnd2.item1 && abcAnd1.item2 == abcAnd2.item2)
            return abcAnd1.item3 == abcAnd2.item3;
          return false;
        case 23:
          Types.AbacusInstr.BitOr abcOr1 = (Types.AbacusInstr.BitOr) _this;
          Types.AbacusInstr.BitOr abcOr2 = (Types.AbacusInstr.BitOr) obj;
          if (abcOr1.item1 == abcOr2.item1 && abcOr1.item2 == abcOr2.item2)
            return abcOr1.item3 == abcOr2.item3;
          return false;
        case 24:
          Types.AbacusInstr.AbcXor abcXor1 = (Types.AbacusInstr.AbcXor) _this;
          Types.AbacusInstr.AbcXor abcXor2 = (Types.AbacusInstr.AbcXor) obj;
          if (abcXor1.item1 == abcXor2.item1 && abcXor1.item2 == abcXor2.item2)
            return abcXor1.item3 == abcXor2.item3;
          return false;
        // AbcNeg has only two fields, so item1 is checked in the condition and item2 gives the
        // result.
        case 25:
          Types.AbacusInstr.AbcNeg abcNeg1 = (Types.AbacusInstr.AbcNeg) _this;
          Types.AbacusInstr.AbcNeg abcNeg2 = (Types.AbacusInstr.AbcNeg) obj;
          if (abcNeg1.item1 == abcNeg2.item1)
            return abcNeg1.item2 == abcNeg2.item2;
          return false;
        // AbcShift compares three fields like the arithmetic cases, so every field counts toward
        // equality.
        case 26:
          Types.AbacusInstr.AbcShift abcShift1 = (Types.AbacusInstr.AbcShift) _this;
          Types.AbacusInstr.AbcShift abcShift2 = (Types.AbacusInstr.AbcShift) obj;
          if (abcShift1.item1 == abcShift2.item1 && abcShift1.item2 == abcShift2.item2)
            return abcShift1.item3 == abcShift2.item3;
          return false;
        // The load and store cases 27 to 30 compare three fields each. The fields are checked in
        // the same order as the arithmetic cases.
        case 27:
          Types.AbacusInstr.AbcLoad abcLoad1 = (Types.AbacusInstr.AbcLoad) _this;
          Types.AbacusInstr.AbcLoad abcLoad2 = (Types.AbacusInstr.AbcLoad) obj;
          if (abcLoad1.item1 == abcLoad2.item1 && abcLoad1.item2 == abcLoad2.item2)
            return abcLoad1.item3 == abcLoad2.item3;
          return false;
        case 28:
          Types.AbacusInstr.AbcStore abcStore1 = (Types.AbacusInstr.AbcStore) _this;
          Types.AbacusInstr.AbcStore abcStore2 = (Types.AbacusInstr.AbcStore) obj;
          if (abcStore1.item1 == abcStore2.item1 && abcStore1.item2 == abcStore2.item2)
            return abcStore1.item3 == abcStore2.item3;
          return false;
        case 29:
          Types.AbacusInstr.AbcLoadI abcLoadI1 = (Types.AbacusInstr.AbcLoadI) _this;
          Types.AbacusInstr.AbcLoadI abcLoadI2 = (Types.AbacusInstr.AbcLoadI) obj;
          if (abcLoadI1.item1 == abcLoadI2.item1 && abcLoadI1.item2 == abcLoadI2.item2)
            return abcLoadI1.item3 == abcLoadI2.item3;
          return false;
        case 30:
          Types.AbacusInstr.AbcStoreI abcStoreI1 = (Types.AbacusInstr.AbcStoreI) _this;
          Types.AbacusInstr.AbcStoreI abcStoreI2 = (Types.AbacusInstr.AbcStoreI) obj;
          if (abcStoreI1.item1 == abcStoreI2.item1 && abcStoreI1.item2 == abcStoreI2.item2)
            return abcStoreI1.item3 == abcStoreI2.item3;
          return false;
        // AbcMove has two fields, checked in the same way as AbcNeg.
        case 31:
          Types.AbacusInstr.AbcMove abcMove1 = (Types.AbacusInstr.AbcMove) _this;
          Types.AbacusInstr.AbcMove abcMove2 = (Types.AbacusInstr.AbcMove) obj;
          if (abcMove1.item1 == abcMove2.item1)
            return abcMove1.item2 == abcMove2.item2;
          return false;
        // OverflowInstr has a single field named item, so one == decides the result with no extra
        // condition.
        case 32:
          Types.AbacusInstr.OverflowInstr abcOvf1 = (Types.AbacusInstr.OverflowInstr) _this;
          Types.AbacusInstr.OverflowInstr abcOvf2 = (Types.AbacusInstr.OverflowInstr) obj;
          return abcOvf1.item == abcOvf2.item;
        // Cases 33 and 34 compare three fields each, in the same way as the load and store cases.
        case 33:
          Types.AbacusInstr.AbcLdLink abcLdLink1 = (Types.AbacusInstr.AbcLdLink) _this;
          Types.AbacusInstr.AbcLdLink abcLdLink2 = (Types.AbacusInstr.AbcLdLink) obj;
          if (abcLdLink1.item1 == abcLdLink2.item1 && abcLdLink1.item2 == abcLdLink2.item2)
            return abcLdLink1.item3 == abcLdLink2.item3;
          return false;
        case 34:
          Types.AbacusInstr.AbcStCond abcStCond1 = (Types.AbacusInstr.AbcStCond) _this;
          Types.AbacusInstr.AbcStCond abcStCond2 = (Types.AbacusInstr.AbcStCond) obj;
          if (abcStCond1.item1 == abcStCond2.item1 && abcStCond1.item2 == abcStCond2.item2)
            return abcStCond1.item3 == abcStCond2.item3;
          return false;
        // No case is written for tag 35. That tag therefore falls through to the default branch,
        // and its fields are not compared.
        case 36:
          Types.AbacusInstr.BranchIfZeroInstruction abcBez1 = (Types.AbacusInstr.BranchIfZeroInstruction) _this;
          Types.AbacusInstr.BranchIfZeroInstruction abcBez2 = (Types.AbacusInstr.BranchIfZeroInstruction) obj;
          if (abcBez1.item1 == abcBez2.item1)
            return abcBez1.item2 == abcBez2.item2;
          return false;
        // BranchIfNonZeroInstruction compares its two fields in the same way as
        // BranchIfZeroInstruction above.
        case 37:
          Types.AbacusInstr.BranchIfNonZeroInstruction abcBnz1 = (Types.AbacusInstr.BranchIfNonZeroInstruction) _this;
          Types.AbacusInstr.BranchIfNonZeroInstruction abcBnz2 = (Types.AbacusInstr.BranchIfNonZeroInstruction) obj;
          if (abcBnz1.item1 == abcBnz2.item1)
            return abcBnz1.item2 == abcBnz2.item2;
          return false;
        // The jump cases 38 and 39 each hold one item field, and a single == on that field decides
        // the result.
        case 38:
          Types.AbacusInstr.JumpInstr abcJmp1 = (Types.AbacusInstr.JumpInstr) _this;
          Types.AbacusInstr.JumpInstr abcJmp2 = (Types.AbacusInstr.JumpInstr) obj;
          return abcJmp1.item == abcJmp2.item;
        case 39:
          Types.AbacusInstr.JumpAbsInstr abcJ1 = (Types.AbacusInstr.JumpAbsInstr) _this;
          Types.AbacusInstr.JumpAbsInstr abcJ2 = (Types.AbacusInstr.JumpAbsInstr) obj;
          return abcJ1.item == abcJ2.item;
        // Any tag without a branch above counts as equal as soon as the tags agree, because no
        // field is compared. This holds for tag 35 and for any tag above 39.
        default:
          return true;
      }
    }

    /// <summary>
    /// Formats three register operands, each with a "$" prefix. For example, arguments 1, 2 and 3
    /// give "$1,$2,$3". A null operand adds nothing, so null, 2, 3 gives "$,$2,$3".
    /// </summary>
    internal static string FormatOperands3Dollar<T1, T2, T3>(T1 rd, T2 rl, T3 rr)
    {
      // A value that implements IFormattable uses ToString(null, InvariantCulture), so numbers are
      // written the same way on any locale. Other values use plain ToString. A null reference
      // fails both tests and becomes "", so the separators still appear.
      return "$" + (rd is IFormattable formattableRd ? formattableRd.ToString(null, CultureInfo.InvariantCulture) : (rd != null ? rd.ToString() : "")) + ",$" + (rl is IFormattable formattableRl ? formattableRl.ToString(null, CultureInfo.InvariantCulture) : (rl != null ? rl.ToString() : "")) + ",$" + (rr is IFormattable formattableRr ? formattableRr.ToString(null, CultureInfo.InvariantCulture) : (rr != null ? rr.ToString() : ""));
    }

    /// <summary>
    /// Formats two register operands, each with a "$" prefix. For example, 4 and 5 give "$4,$5".
    /// Nulls and culture are handled in the same way as in FormatOperands3Dollar.
    /// </summary>
    internal static string FormatOperandsPair<T1, T2>(T1 rd, T2 rl)
    {
      return "$" + (rd is IFormattable formattableRd ? formattableRd.ToString(null, CultureInfo.InvariantCulture) : (rd != null ? rd.ToString() : "")) + ",$" + (rl is IFormattable formattableRl ? formattableRl.ToString(null, CultureInfo.InvariantCulture) : (rl != null ? rl.ToString() : ""));
    }

    /// <summary>
    /// Formats two registers followed by a third operand without "$", which fits an immediate
    /// value. For example, 1, 2 and -8 give "$1,$2,-8".
    /// </summary>
    internal static string FormatOperands3<T1, T2, T3>(T1 rd, T2 rl, T3 rr)
    {
      // The third operand is joined with a plain "," instead of ",$". This separator is the only
      // difference from FormatOperands3Dollar.
      return "$" + (rd is IFormattable formattableRd ? formattableRd.ToString(null, CultureInfo.InvariantCulture) : (rd != null ? rd.ToString() : "")) + ",$" + (rl is IFormattable formattableRl ? formattableRl.ToString(null, CultureInfo.InvariantCulture) : (rl != null ? rl.ToString() : "")) + "," + (rr is IFormattable formattableRr ? formattableRr.ToString(null, CultureInfo.InvariantCulture) : (rr != null ? rr.ToString() : ""));
    }

    /// <summary>
    /// Formats one register and one operand without "$". For example, 3 and 100 give "$3,100". A
    /// null second operand leaves a trailing comma, as in "$3,".
    /// </summary>
    internal static string FormatOperandsPairComma<T1, T2>(T1 rd, T2 c)
    {
      // Both operands use the same IFormattable test as the other helpers, so number text does not
      // depend on the current culture.
      return "$" + (rd is IFormattable formattableRd ? formattableRd.ToString(null, CultureInfo.InvariantCulture) : (rd != null ? rd.ToString() : "")) + "," + (c is IFormattable formattableC ? formattableC.ToString(null, CultureInfo.InvariantCulture) : (c != null ? c.ToString() : ""));
    }

    /// <summary>
    /// For the same arguments this builds exactly the same string as FormatOperands3: two "$"
    /// registers, then a plain third operand.
    /// </summary>
    internal static string FormatOperands3Copy<T1, T2, T3>(T1 rd, T2 rl, T3 rr)
    {
      // The concatenation matches FormatOperands3 step by step. If one of the two methods is
      // changed, the other must be changed to match, or callers of the two will start to format
      // differently.
      return "$" + (rd is IFormattable formattableRd ? formattableRd.ToString(null, CultureInfo.InvariantCulture) : (rd != null ? rd.ToString() : "")) + ",$" + (rl is IFormattable formattableRl ? formattableRl.ToString(null, CultureInfo.InvariantCulture) : (rl != null ? rl.ToString() : "")) + "," + (rr is IFormattable formattableRr ? formattableRr.ToString(null, CultureInfo.InvariantCulture) : (rr != null ? rr.ToString() : ""));
    }
  }
}
