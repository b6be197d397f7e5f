/*
 * Orders two AbacusInstr values of the same union case by their integer fields and returns -1, 0
 * or 1. It switches on the first value's Tag, casts both arguments to that case's class, and
 * compares item1, then item2, then item3 where the case has them, stopping at the first field that
 * differs. Each field step computes (a > b) - (a < b), which cannot overflow the way a - b can.
 * Callers must already know both values share a case, because the second argument's Tag is never
 * read. Any tag without its own case, such as 35, falls to the default and compares as 0.
 */
namespace Cyvenia.MiniC
{
  public static partial class Types
  {
    internal static int CompareInstr(AbacusInstr @this, AbacusInstr obj, Microsoft.FSharp.Core.Unit unitVar)
    {
      // Only @this.Tag picks the branch. Each field step is antisymmetric, so for two values of
      // one case, swapping the arguments negates the result.
      switch (@this.Tag)
      {
        case 0:
          {
            // This cast matches the Tag just switched on. The cast of obj on the next line is
            // where a value of a different case throws InvalidCastException.
            AbacusInstr.AbcAdd abcAdd = (AbacusInstr.AbcAdd)@this;
            // A null obj passes this cast, because casting null to a class succeeds, and then
            // throws NullReferenceException when item1 is read on the line below.
            AbacusInstr.AbcAdd abcAdd2 = (AbacusInstr.AbcAdd)obj;
            int item = abcAdd.item1;
            int item2 = abcAdd2.item1;
            // Sign without subtraction: for 3 and 5 this gives 0 - 1 = -1, and for 7 and 7 it
            // gives 0 - 0 = 0. Plain 3 - 5 would also work, but int.MaxValue - (-1) wraps to
            // int.MinValue, whose sign is wrong. This form gives 1 there.
            int num = ((item > item2) ? 1 : 0) - ((item < item2) ? 1 : 0);
            // When the first fields differ they decide the result. Later fields are read only to
            // break a tie.
            if (num != 0)
            {
              return num;
            }
            // The locals are reused here. item2 now holds @this's second field, item3 holds obj's
            // second field, and item receives the step result. Keep these roles straight when
            // editing any branch written in this style.
            item2 = abcAdd.item2;
            int item3 = abcAdd2.item2;
            item = ((item2 > item3) ? 1 : 0) - ((item2 < item3) ? 1 : 0);
            if (item != 0)
            {
              return item;
            }
            item2 = abcAdd.item3;
            item3 = abcAdd2.item3;
            // Worked tie-break: (4, 2, 9) against (4, 2, 1) gives 0 on item1, 0 on item2, then 9 >
            // 1 gives 1. If all three fields match, the result is 0, so two values with equal
            // fields compare as equal.
            return ((item2 > item3) ? 1 : 0) - ((item2 < item3) ? 1 : 0);
          }
        // AbcAddU uses the same three-step order. (0, 5, 5) against (1, 0, 0) returns -1 from
        // item1 alone, even though the later fields of the first value are larger.
        case 1:
          {
            AbacusInstr.AbcAddU abcAddU = (AbacusInstr.AbcAddU)@this;
            AbacusInstr.AbcAddU abcAddU2 = (AbacusInstr.AbcAddU)obj;
            int item = abcAddU.item1;
            int item2 = abcAddU2.item1;
            int num = ((item > item2) ? 1 : 0) - ((item < item2) ? 1 : 0);
            if (num != 0)
            {
              return num;
            }
            item2 = abcAddU.item2;
            int item3 = abcAddU2.item2;
            item = ((item2 > item3) ? 1 : 0) - ((item2 < item3) ? 1 : 0);
            if (item != 0)
            {
              return item;
            }
            item2 = abcAddU.item3;
            item3 = abcAddU2.item3;
            return ((item2 > item3) ? 1 : 0) - ((item2 < item3) ? 1 : 0);
          }
        // Fields are compared as signed int. For AbcAddI, -2 against 3 in item1 gives 0 - 1 = -1.
        case 2:
          {
            AbacusInstr.AbcAddI abcAddI = (AbacusInstr.AbcAddI)@this;
            AbacusInstr.AbcAddI abcAddI2 = (AbacusInstr.AbcAddI)obj;
            int item = abcAddI.item1;
            int item2 = abcAddI2.item1;
            int num = ((item > item2) ? 1 : 0) - ((item < item2) ? 1 : 0);
            if (num != 0)
            {
              return num;
            }
            item2 = abcAddI.item2;
            int item3 = abcAddI2.item2;
            item = ((item2 > item3) ? 1 : 0) - ((item2 < item3) ? 1 : 0);
            if (item != 0)
            {
              return item;
            }
            item2 = abcAddI.item3;
            item3 = abcAddI2.item3;
            return ((item2 > item3) ? 1 : 0) - ((item2 < item3) ? 1 : 0);
          }
        // For AbcAddIU as well, the comparison is plain signed int ordering, so a field holding -1
        // sorts below one holding 0.
        case 3:
          {
            AbacusInstr.AbcAddIU abcAddIU = (AbacusInstr.AbcAddIU)@this;
            AbacusInstr.AbcAddIU abcAddIU2 = (AbacusInstr.AbcAddIU)obj;
            int item = abcAddIU.item1;
            int item2 = abcAddIU2.item1;
            int num = ((item > item2) ? 1 : 0) - ((item < item2) ? 1 : 0);
            if (num != 0)
            {
              return num;
            }
            item2 = abcAddIU.item2;
            int item3 = abcAddIU2.item2;
            item = ((item2 > item3) ? 1 : 0) - ((item2 < item3) ? 1 : 0);
            if (item != 0)
            {
              return item;
            }
            item2 = abcAddIU.item3;
            item3 = abcAddIU2.item3;
            return ((item2 > item3) ? 1 : 0) - ((item2 < item3) ? 1 : 0);
          }
        // AbcSub has the same field layout as the AbcAdd cases but a different tag. Since this
        // method compares only values of the same case, it never orders an AbcAdd against an
        // AbcSub.
        case 4:
          {
            AbacusInstr.AbcSub abcSub = (AbacusInstr.AbcSub)@this;
            AbacusInstr.AbcSub abcSub2 = (AbacusInstr.AbcSub)obj;
            int item = abcSub.item1;
            int item2 = abcSub2.item1;
            int num = ((item > item2) ? 1 : 0) - ((item < item2) ? 1 : 0);
            if (num != 0)
            {
              return num;
            }
            item2 = abcSub.item2;
            int item3 = abcSub2.item2;
            item = ((item2 > item3) ? 1 : 0) - ((item2 < item3) ? 1 : 0);
            if (item != 0)
            {
              return item;
            }
            item2 = abcSub.item3;
            item3 = abcSub2.item3;
            return ((item2 > item3) ? 1 : 0) - ((item2 < item3) ? 1 : 0);
          }
        // AbcSubU example where item3 decides: (6, 6, -4) against (6, 6, -3) ties twice, then -4 <
        // -3 gives -1.
        case 5:
          {
            AbacusInstr.AbcSubU abcSubU = (AbacusInstr.AbcSubU)@this;
            AbacusInstr.AbcSubU abcSubU2 = (AbacusInstr.AbcSubU)obj;
            int item = abcSubU.item1;
            int item2 = abcSubU2.item1;
            int num = ((item > item2) ? 1 : 0) - ((item < item2) ? 1 : 0);
            if (num != 0)
            {
              return num;
            }
            item2 = abcSubU.item2;
            int item3 = abcSubU2.item2;
            item = ((item2 > item3) ? 1 : 0) - ((item2 < item3) ? 1 : 0);
            if (item != 0)
            {
              return item;
            }
            item2 = abcSubU.item3;
            item3 = abcSubU2.item3;
            return ((item2 > item3) ? 1 : 0) - ((item2 < item3) ? 1 : 0);
          }
        // Field order outranks magnitude. For AbcSubI, (1, 2, 0) against (2, 1, 0) returns -1
        // because item1 is checked before item2.
        case 6:
          {
            AbacusInstr.AbcSubI abcSubI = (AbacusInstr.AbcSubI)@this;
            AbacusInstr.AbcSubI abcSubI2 = (AbacusInstr.AbcSubI)obj;
            int item = abcSubI.item1;
            int item2 = abcSubI2.item1;
            int num = ((item > item2) ? 1 : 0) - ((item < item2) ? 1 : 0);
            if (num != 0)
            {
              return num;
            }
            item2 = abcSubI.item2;
            int item3 = abcSubI2.item2;
            item = ((item2 > item3) ? 1 : 0) - ((item2 < item3) ? 1 : 0);
            if (item != 0)
            {
              return item;
            }
            item2 = abcSubI.item3;
            item3 = abcSubI2.item3;
            return ((item2 > item3) ? 1 : 0) - ((item2 < item3) ? 1 : 0);
          }
        // Because of the early returns, item3 of AbcSubIU is never read when item1 or item2
        // already differ.
        case 7:
          {
            AbacusInstr.AbcSubIU abcSubIU = (AbacusInstr.AbcSubIU)@this;
            AbacusInstr.AbcSubIU abcSubIU2 = (AbacusInstr.AbcSubIU)obj;
            int item = abcSubIU.item1;
            int item2 = abcSubIU2.item1;
            int num = ((item > item2) ? 1 : 0) - ((item < item2) ? 1 : 0);
            if (num != 0)
            {
              return num;
            }
            item2 = abcSubIU.item2;
            int item3 = abcSubIU2.item2;
            item = ((item2 > item3) ? 1 : 0) - ((item2 < item3) ? 1 : 0);
            if (item != 0)
            {
              return item;
            }
            item2 = abcSubIU.item3;
            item3 = abcSubIU2.item3;
            return ((item2 > item3) ? 1 : 0) - ((item2 < item3) ? 1 : 0);
          }
        // Extreme values for AbcMul: int.MinValue against int.MaxValue gives 0 - 1 = -1.
        // Subtraction would wrap to 1 and reverse the order.
        case 8:
          {
            AbacusInstr.AbcMul abcMul = (AbacusInstr.AbcMul)@this;
            AbacusInstr.AbcMul abcMul2 = (AbacusInstr.AbcMul)obj;
            int item = abcMul.item1;
            int item2 = abcMul2.item1;
            int num = ((item > item2) ? 1 : 0) - ((item < item2) ? 1 : 0);
            if (num != 0)
            {
              return num;
            }
            item2 = abcMul.item2;
            int item3 = abcMul2.item2;
            item = ((item2 > item3) ? 1 : 0) - ((item2 < item3) ? 1 : 0);
            if (item != 0)
            {
              return item;
            }
            item2 = abcMul.item3;
            item3 = abcMul2.item3;
            return ((item2 > item3) ? 1 : 0) - ((item2 < item3) ? 1 : 0);
          }
        // Only the three fields named here take part for AbcMulU. A field added to its class would
        // not affect ordering unless a step for it were added to this branch.
        case 9:
          {
            AbacusInstr.AbcMulU abcMulU = (AbacusInstr.AbcMulU)@this;
            AbacusInstr.AbcMulU abcMulU2 = (AbacusInstr.AbcMulU)obj;
            int item = abcMulU.item1;
            int item2 = abcMulU2.item1;
            int num = ((item > item2) ? 1 : 0) - ((item < item2) ? 1 : 0);
            if (num != 0)
            {
              return num;
            }
            item2 = abcMulU.item2;
            int item3 = abcMulU2.item2;
            item = ((item2 > item3) ? 1 : 0) - ((item2 < item3) ? 1 : 0);
            if (item != 0)
            {
              return item;
            }
            item2 = abcMulU.item3;
            item3 = abcMulU2.item3;
            return ((item2 > item3) ? 1 : 0) - ((item2 < item3) ? 1 : 0);
          }
        // AbcMulI: (10, 20, 30) against (10, 20, 30) passes all three steps with 0 and returns 0.
        case 10:
          {
            AbacusInstr.AbcMulI abcMulI = (AbacusInstr.AbcMulI)@this;
            AbacusInstr.AbcMulI abcMulI2 = (AbacusInstr.AbcMulI)obj;
            int item = abcMulI.item1;
            int item2 = abcMulI2.item1;
            int num = ((item > item2) ? 1 : 0) - ((item < item2) ? 1 : 0);
            if (num != 0)
            {
              return num;
            }
            item2 = abcMulI.item2;
            int item3 = abcMulI2.item2;
            item = ((item2 > item3) ? 1 : 0) - ((item2 < item3) ? 1 : 0);
            if (item != 0)
            {
              return item;
            }
            item2 = abcMulI.item3;
            item3 = abcMulI2.item3;
            return ((item2 > item3) ? 1 : 0) - ((item2 < item3) ? 1 : 0);
          }
        // AbcMulIU: (8, -1, 0) against (8, 0, 0) ties on item1, then -1 < 0 returns -1 without
        // reading item3.
        case 11:
          {
            AbacusInstr.AbcMulIU abcMulIU = (AbacusInstr.AbcMulIU)@this;
            AbacusInstr.AbcMulIU abcMulIU2 = (AbacusInstr.AbcMulIU)obj;
            int item = abcMulIU.item1;
            int item2 = abcMulIU2.item1;
            int num = ((item > item2) ? 1 : 0) - ((item < item2) ? 1 : 0);
            if (num != 0)
            {
              return num;
            }
            item2 = abcMulIU.item2;
            int item3 = abcMulIU2.item2;
            item = ((item2 > item3) ? 1 : 0) - ((item2 < item3) ? 1 : 0);
            if (item != 0)
            {
              return item;
            }
            item2 = abcMulIU.item3;
            item3 = abcMulIU2.item3;
            return ((item2 > item3) ? 1 : 0) - ((item2 < item3) ? 1 : 0);
          }
        // Zero has no special meaning in these steps. For AbcDiv, (0, 0, 0) against (0, 0, 0)
        // returns 0, and (0, 0, 1) against (0, 0, 0) returns 1.
        case 12:
          {
            AbacusInstr.AbcDiv abcDiv = (AbacusInstr.AbcDiv)@this;
            AbacusInstr.AbcDiv abcDiv2 = (AbacusInstr.AbcDiv)obj;
            int item = abcDiv.item1;
            int item2 = abcDiv2.item1;
            int num = ((item > item2) ? 1 : 0) - ((item < item2) ? 1 : 0);
            if (num != 0)
            {
              return num;
            }
            item2 = abcDiv.item2;
            int item3 = abcDiv2.item2;
            item = ((item2 > item3) ? 1 : 0) - ((item2 < item3) ? 1 : 0);
            if (item != 0)
            {
              return item;
            }
            item2 = abcDiv.item3;
            item3 = abcDiv2.item3;
            return ((item2 > item3) ? 1 : 0) - ((item2 < item3) ? 1 : 0);
          }
        // AbcDivU: (2, 3, 4) against (2, 3, 5) returns -1 from the final step.
        case 13:
          {
            AbacusInstr.AbcDivU abcDivU = (AbacusInstr.AbcDivU)@this;
            AbacusInstr.AbcDivU abcDivU2 = (AbacusInstr.AbcDivU)obj;
            int item = abcDivU.item1;
            int item2 = abcDivU2.item1;
            int num = ((item > item2) ? 1 : 0) - ((item < item2) ? 1 : 0);
            if (num != 0)
            {
              return num;
            }
            item2 = abcDivU.item2;
            int item3 = abcDivU2.item2;
            item = ((item2 > item3) ? 1 : 0) - ((item2 < item3) ? 1 : 0);
            if (item != 0)
            {
              return item;
            }
            item2 = abcDivU.item3;
            item3 = abcDivU2.item3;
            return ((item2 > item3) ? 1 : 0) - ((item2 < item3) ? 1 : 0);
          }
        // AbcDivI: (-7, 0, 0) against (-8, 0, 0) returns 1, because -7 > -8 in signed order.
        case 14:
          {
            AbacusInstr.AbcDivI abcDivI = (AbacusInstr.AbcDivI)@this;
            AbacusInstr.AbcDivI abcDivI2 = (AbacusInstr.AbcDivI)obj;
            int item = abcDivI.item1;
            int item2 = abcDivI2.item1;
            int num = ((item > item2) ? 1 : 0) - ((item < item2) ? 1 : 0);
            if (num != 0)
            {
              return num;
            }
            item2 = abcDivI.item2;
            int item3 = abcDivI2.item2;
            item = ((item2 > item3) ? 1 : 0) - ((item2 < item3) ? 1 : 0);
            if (item != 0)
            {
              return item;
            }
            item2 = abcDivI.item3;
            item3 = abcDivI2.item3;
            return ((item2 > item3) ? 1 : 0) - ((item2 < item3) ? 1 : 0);
          }
        // AbcDivIU: (1, 1, 1) against (0, 9, 9) returns 1 at the first step.
        case 15:
          {
            AbacusInstr.AbcDivIU abcDivIU = (AbacusInstr.AbcDivIU)@this;
            AbacusInstr.AbcDivIU abcDivIU2 = (AbacusInstr.AbcDivIU)obj;
            int item = abcDivIU.item1;
            int item2 = abcDivIU2.item1;
            int num = ((item > item2) ? 1 : 0) - ((item < item2) ? 1 : 0);
            if (num != 0)
            {
              return num;
            }
            item2 = abcDivIU.item2;
            int item3 = abcDivIU2.item2;
            item = ((item2 > item3) ? 1 : 0) - ((item2 < item3) ? 1 : 0);
            if (item != 0)
            {
              return item;
            }
            item2 = abcDivIU.item3;
            item3 = abcDivIU2.item3;
            return ((item2 > item3) ? 1 : 0) - ((item2 < item3) ? 1 : 0);
          }
        // SetLessThan lacks the Abc prefix but has the same item1/item2/item3 layout, so its
        // branch is the same three-step comparison.
        case 16:
          {
            AbacusInstr.SetLessThan setLessThan = (AbacusInstr.SetLessThan)@this;
            AbacusInstr.SetLessThan setLessThan2 = (AbacusInstr.SetLessThan)obj;
            int item = setLessThan.item1;
            int item2 = setLessThan2.item1;
            int num = ((item > item2) ? 1 : 0) - ((item < item2) ? 1 : 0);
            if (num != 0)
            {
              return num;
            }
            item2 = setLessThan.item2;
            int item3 = setLessThan2.item2;
            item = ((item2 > item3) ? 1 : 0) - ((item2 < item3) ? 1 : 0);
            if (item != 0)
            {
              return item;
            }
            item2 = setLessThan.item3;
            item3 = setLessThan2.item3;
            return ((item2 > item3) ? 1 : 0) - ((item2 < item3) ? 1 : 0);
          }
        // SetLessThanUnsigned also uses signed int comparison on its fields. (3, 3, 3) against (3,
        // 4, 0) returns -1 at item2.
        case 17:
          {
            AbacusInstr.SetLessThanUnsigned setLessThanUnsigned = (AbacusInstr.SetLessThanUnsigned)@this;
            AbacusInstr.SetLessThanUnsigned setLessThanUnsigned2 = (AbacusInstr.SetLessThanUnsigned)obj;
            int item = setLessThanUnsigned.item1;
            int item2 = setLessThanUnsigned2.item1;
            int num = ((item > item2) ? 1 : 0) - ((item < item2) ? 1 : 0);
            if (num != 0)
            {
              return num;
            }
            item2 = setLessThanUnsigned.item2;
            int item3 = setLessThanUnsigned2.item2;
            item = ((item2 > item3) ? 1 : 0) - ((item2 < item3) ? 1 : 0);
            if (item != 0)
            {
              return item;
            }
            item2 = setLessThanUnsigned.item3;
            item3 = setLessThanUnsigned2.item3;
            return ((item2 > item3) ? 1 : 0) - ((item2 < item3) ? 1 : 0);
          }
        // SetLessEqualInstruction follows the same three-field order. Equal fields at every
        // position return 0.
        case 18:
          {
            AbacusInstr.SetLessEqualInstruction setLessEqual = (AbacusInstr.SetLessEqualInstruction)@this;
            AbacusInstr.SetLessEqualInstruction setLessEqual2 = (AbacusInstr.SetLessEqualInstruction)obj;
            int item = setLessEqual.item1;
            int item2 = setLessEqual2.item1;
            int num = ((item > item2) ? 1 : 0) - ((item < item2) ? 1 : 0);
            if (num != 0)
            {
              return num;
            }
            item2 = setLessEqual.item2;
            int item3 = setLessEqual2.item2;
            item = ((item2 > item3) ? 1 : 0) - ((item2 < item3) ? 1 : 0);
            if (item != 0)
            {
              return item;
            }
            item2 = setLessEqual.item3;
            item3 = setLessEqual2.item3;
            return ((item2 > item3) ? 1 : 0) - ((item2 < item3) ? 1 : 0);
          }
        // SetLessEqualUnsignedInstruction: (5, 0, 2) against (5, 0, -2) reaches item3, and 2 > -2
        // returns 1.
        case 19:
          {
            AbacusInstr.SetLessEqualUnsignedInstruction setLessEqualUnsigned = (AbacusInstr.SetLessEqualUnsignedInstruction)@this;
            AbacusInstr.SetLessEqualUnsignedInstruction setLessEqualUnsigned2 = (AbacusInstr.SetLessEqualUnsignedInstruction)obj;
            int item = setLessEqualUnsigned.item1;
            int item2 = setLessEqualUnsigned2.item1;
            int num = ((item > item2) ? 1 : 0) - ((item < item2) ? 1 : 0);
            if (num != 0)
            {
              return num;
            }
            item2 = setLessEqualUnsigned.item2;
            int item3 = setLessEqualUnsigned2.item2;
            item = ((item2 > item3) ? 1 : 0) - ((item2 < item3) ? 1 : 0);
            if (item != 0)
            {
              return item;
            }
            item2 = setLessEqualUnsigned.item3;
            item3 = setLessEqualUnsigned2.item3;
            return ((item2 > item3) ? 1 : 0) - ((item2 < item3) ? 1 : 0);
          }
        // AbcSeq: (0, 1, 0) against (0, 0, 100) returns 1 at item2, so item3 is not compared.
        case 20:
          {
            AbacusInstr.AbcSeq abcSeq = (AbacusInstr.AbcSeq)@this;
            AbacusInstr.AbcSeq abcSeq2 = (AbacusInstr.AbcSeq)obj;
            int item = abcSeq.item1;
            int item2 = abcSeq2.item1;
            int num = ((item > item2) ? 1 : 0) - ((item < item2) ? 1 : 0);
            if (num != 0)
            {
              return num;
            }
            item2 = abcSeq.item2;
            int item3 = abcSeq2.item2;
            item = ((item2 > item3) ? 1 : 0) - ((item2 < item3) ? 1 : 0);
            if (item != 0)
            {
              return item;
            }
            item2 = abcSeq.item3;
            item3 = abcSeq2.item3;
            return ((item2 > item3) ? 1 : 0) - ((item2 < item3) ? 1 : 0);
          }
        // SetNotEqual follows the same three-step layout. (4, 4, 4) against (5, 4, 4) returns -1.
        case 21:
          {
            AbacusInstr.SetNotEqual setNotEqual = (AbacusInstr.SetNotEqual)@this;
            AbacusInstr.SetNotEqual setNotEqual2 = (AbacusInstr.SetNotEqual)obj;
            int item = setNotEqual.item1;
            int item2 = setNotEqual2.item1;
            int num = ((item > item2) ? 1 : 0) - ((item < item2) ? 1 : 0);
            if (num != 0)
            {
              return num;
            }
            item2 = setNotEqual.item2;
            int item3 = setNotEqual2.item2;
            item = ((item2 > item3) ? 1 : 0) - ((item2 < item3) ? 1 : 0);
            if (item != 0)
            {
              return item;
            }
            item2 = setNotEqual.item3;
            item3 = setNotEqual2.item3;
            return ((item2 > item3) ? 1 : 0) - ((item2 < item3) ? 1 : 0);
          }
        // AbcAnd: (int.MaxValue, 0, 0) against (-1, 0, 0) returns 1 at item1, a case where
        // subtraction would have overflowed.
        case 22:
          {
            AbacusInstr.AbcAnd abcAnd = (AbacusInstr.AbcAnd)@this;
            AbacusInstr.AbcAnd abcAnd2 = (AbacusInstr.AbcAnd)obj;
            int item = abcAnd.item1;
            int item2 = abcAnd2.item1;
            int num = ((item > item2) ? 1 : 0) - ((item < item2) ? 1 : 0);
            if (num != 0)
            {
              return num;
            }
            item2 = abcAnd.item2;
            int item3 = abcAnd2.item2;
            item = ((item2 > item3) ? 1 : 0) - ((item2 < item3) ? 1 : 0);
            if (item != 0)
            {
              return item;
            }
            item2 = abcAnd.item3;
            item3 = abcAnd2.item3;
            return ((item2 > item3) ? 1 : 0) - ((item2 < item3) ? 1 : 0);
          }
        // BitOr has the three-field layout. (2, 2, 2) against (2, 2, 2) returns 0.
        case 23:
          {
            AbacusInstr.BitOr bitOr = (AbacusInstr.BitOr)@this;
            AbacusInstr.BitOr bitOr2 = (AbacusInstr.BitOr)obj;
            int item = bitOr.item1;
            int item2 = bitOr2.item1;
            int num = ((item > item2) ? 1 : 0) - ((item < item2) ? 1 : 0);
            if (num != 0)
            {
              return num;
            }
            item2 = bitOr.item2;
            int item3 = bitOr2.item2;
            item = ((item2 > item3) ? 1 : 0) - ((item2 < item3) ? 1 : 0);
            if (item != 0)
            {
              return item;
            }
            item2 = bitOr.item3;
            item3 = bitOr2.item3;
            return ((item2 > item3) ? 1 : 0) - ((item2 < item3) ? 1 : 0);
          }
        // AbcXor: (9, 8, 7) against (9, 8, 6) returns 1 at the last step.
        case 24:
          {
            AbacusInstr.AbcXor abcXor = (AbacusInstr.AbcXor)@this;
            AbacusInstr.AbcXor abcXor2 = (AbacusInstr.AbcXor)obj;
            int item = abcXor.item1;
            int item2 = abcXor2.item1;
            int num = ((item > item2) ? 1 : 0) - ((item < item2) ? 1 : 0);
            if (num != 0)
            {
              return num;
            }
            item2 = abcXor.item2;
            int item3 = abcXor2.item2;
            item = ((item2 > item3) ? 1 : 0) - ((item2 < item3) ? 1 : 0);
            if (item != 0)
            {
              return item;
            }
            item2 = abcXor.item3;
            item3 = abcXor2.item3;
            return ((item2 > item3) ? 1 : 0) - ((item2 < item3) ? 1 : 0);
          }
        // AbcNeg has only item1 and item2, so this branch has two steps. Its results range over
        // -1, 0 and 1 like the others.
        case 25:
          {
            AbacusInstr.AbcNeg abcNeg = (AbacusInstr.AbcNeg)@this;
            AbacusInstr.AbcNeg abcNeg2 = (AbacusInstr.AbcNeg)obj;
            int item = abcNeg.item1;
            int item2 = abcNeg2.item1;
            int num = ((item > item2) ? 1 : 0) - ((item < item2) ? 1 : 0);
            if (num != 0)
            {
              return num;
            }
            // This branch reuses item and item2 for the second fields instead of introducing
            // item3. item now holds @this's item2 and item2 holds obj's item2.
            item = abcNeg.item2;
            item2 = abcNeg2.item2;
            return ((item > item2) ? 1 : 0) - ((item < item2) ? 1 : 0);
          }
        // AbcShift returns to the three-field layout. (1, 0, 31) against (1, 0, 32) returns -1.
        case 26:
          {
            AbacusInstr.AbcShift abcShift = (AbacusInstr.AbcShift)@this;
            AbacusInstr.AbcShift abcShift2 = (AbacusInstr.AbcShift)obj;
            int item = abcShift.item1;
            int item2 = abcShift2.item1;
            int num = ((item > item2) ? 1 : 0) - ((item < item2) ? 1 : 0);
            if (num != 0)
            {
              return num;
            }
            item2 = abcShift.item2;
            int item3 = abcShift2.item2;
            item = ((item2 > item3) ? 1 : 0) - ((item2 < item3) ? 1 : 0);
            if (item != 0)
            {
              return item;
            }
            item2 = abcShift.item3;
            item3 = abcShift2.item3;
            return ((item2 > item3) ? 1 : 0) - ((item2 < item3) ? 1 : 0);
          }
        // AbcLoad: (6, 0, -8) against (6, 0, 8) returns -1 at item3.
        case 27:
          {
            AbacusInstr.AbcLoad abcLoad = (AbacusInstr.AbcLoad)@this;
            AbacusInstr.AbcLoad abcLoad2 = (AbacusInstr.AbcLoad)obj;
            int item = abcLoad.item1;
            int item2 = abcLoad2.item1;
            int num = ((item > item2) ? 1 : 0) - ((item < item2) ? 1 : 0);
            if (num != 0)
            {
              return num;
            }
            item2 = abcLoad.item2;
            int item3 = abcLoad2.item2;
            item = ((item2 > item3) ? 1 : 0) - ((item2 < item3) ? 1 : 0);
            if (item != 0)
            {
              return item;
            }
            item2 = abcLoad.item3;
            item3 = abcLoad2.item3;
            return ((item2 > item3) ? 1 : 0) - ((item2 < item3) ? 1 : 0);
          }
        // AbcStore: (2, 5, 0) against (2, 4, 99) returns 1 at item2.
        case 28:
          {
            AbacusInstr.AbcStore abcStore = (AbacusInstr.AbcStore)@this;
            AbacusInstr.AbcStore abcStore2 = (AbacusInstr.AbcStore)obj;
            int item = abcStore.item1;
            int item2 = abcStore2.item1;
            int num = ((item > item2) ? 1 : 0) - ((item < item2) ? 1 : 0);
            if (num != 0)
            {
              return num;
            }
            item2 = abcStore.item2;
            int item3 = abcStore2.item2;
            item = ((item2 > item3) ? 1 : 0) - ((item2 < item3) ? 1 : 0);
            if (item != 0)
            {
              return item;
            }
            item2 = abcStore.item3;
            item3 = abcStore2.item3;
            return ((item2 > item3) ? 1 : 0) - ((item2 < item3) ? 1 : 0);
          }
        // AbcLoadI: (0, 0, 0) against (0, 0, 1) returns -1 at item3.
        case 29:
          {
            AbacusInstr.AbcLoadI abcLoadI = (AbacusInstr.AbcLoadI)@this;
            AbacusInstr.AbcLoadI abcLoadI2 = (AbacusInstr.AbcLoadI)obj;
            int item = abcLoadI.item1;
            int item2 = abcLoadI2.item1;
            int num = ((item > item2) ? 1 : 0) - ((item < item2) ? 1 : 0);
            if (num != 0)
            {
              return num;
            }
            item2 = abcLoadI.item2;
            int item3 = abcLoadI2.item2;
            item = ((item2 > item3) ? 1 : 0) - ((item2 < item3) ? 1 : 0);
            if (item != 0)
            {
              return item;
            }
            item2 = abcLoadI.item3;
            item3 = abcLoadI2.item3;
            return ((item2 > item3) ? 1 : 0) - ((item2 < item3) ? 1 : 0);
          }
        // AbcStoreI: (-1, -1, -1) against (-1, -1, -1) returns 0.
        case 30:
          {
            AbacusInstr.AbcStoreI abcStoreI = (AbacusInstr.AbcStoreI)@this;
            AbacusInstr.AbcStoreI abcStoreI2 = (AbacusInstr.AbcStoreI)obj;
            int item = abcStoreI.item1;
            int item2 = abcStoreI2.item1;
            int num = ((item > item2) ? 1 : 0) - ((item < item2) ? 1 : 0);
            if (num != 0)
            {
              return num;
            }
            item2 = abcStoreI.item2;
            int item3 = abcStoreI2.item2;
            item = ((item2 > item3) ? 1 : 0) - ((item2 < item3) ? 1 : 0);
            if (item != 0)
            {
              return item;
            }
            item2 = abcStoreI.item3;
            item3 = abcStoreI2.item3;
            return ((item2 > item3) ? 1 : 0) - ((item2 < item3) ? 1 : 0);
          }
        // AbcMove compares two fields in the same way as AbcNeg. (3, 1) against (3, 2) returns -1.
        case 31:
          {
            AbacusInstr.AbcMove abcMove = (AbacusInstr.AbcMove)@this;
            AbacusInstr.AbcMove abcMove2 = (AbacusInstr.AbcMove)obj;
            int item = abcMove.item1;
            int item2 = abcMove2.item1;
            int num = ((item > item2) ? 1 : 0) - ((item < item2) ? 1 : 0);
            if (num != 0)
            {
              return num;
            }
            item = abcMove.item2;
            item2 = abcMove2.item2;
            return ((item > item2) ? 1 : 0) - ((item < item2) ? 1 : 0);
          }
        // OverflowInstr has one field, named item rather than item1, so a single step produces the
        // result. 12 against 4 returns 1.
        case 32:
          {
            AbacusInstr.OverflowInstr overflowInstr = (AbacusInstr.OverflowInstr)@this;
            AbacusInstr.OverflowInstr overflowInstr2 = (AbacusInstr.OverflowInstr)obj;
            int item = overflowInstr.item;
            int item2 = overflowInstr2.item;
            return ((item > item2) ? 1 : 0) - ((item < item2) ? 1 : 0);
          }
        // AbcLdLink: (1, 2, 3) against (1, 3, 0) returns -1 at item2.
        case 33:
          {
            AbacusInstr.AbcLdLink abcLdLink = (AbacusInstr.AbcLdLink)@this;
            AbacusInstr.AbcLdLink abcLdLink2 = (AbacusInstr.AbcLdLink)obj;
            int item = abcLdLink.item1;
            int item2 = abcLdLink2.item1;
            int num = ((item > item2) ? 1 : 0) - ((item < item2) ? 1 : 0);
            if (num != 0)
            {
              return num;
            }
            item2 = abcLdLink.item2;
            int item3 = abcLdLink2.item2;
            item = ((item2 > item3) ? 1 : 0) - ((item2 < item3) ? 1 : 0);
            if (item != 0)
            {
              return item;
            }
            item2 = abcLdLink.item3;
            item3 = abcLdLink2.item3;
            return ((item2 > item3) ? 1 : 0) - ((item2 < item3) ? 1 : 0);
          }
        // AbcStCond is the last three-field case. (0, 0, 5) against (0, 0, 5) returns 0.
        case 34:
          {
            AbacusInstr.AbcStCond abcStCond = (AbacusInstr.AbcStCond)@this;
            AbacusInstr.AbcStCond abcStCond2 = (AbacusInstr.AbcStCond)obj;
            int item = abcStCond.item1;
            int item2 = abcStCond2.item1;
            int num = ((item > item2) ? 1 : 0) - ((item < item2) ? 1 : 0);
            if (num != 0)
            {
              return num;
            }
            item2 = abcStCond.item2;
            int item3 = abcStCond2.item2;
            item = ((item2 > item3) ? 1 : 0) - ((item2 < item3) ? 1 : 0);
            if (item != 0)
            {
              return item;
            }
            item2 = abcStCond.item3;
            item3 = abcStCond2.item3;
            return ((item2 > item3) ? 1 : 0) - ((item2 < item3) ? 1 : 0);
          }
        // Tags jump from 34 to 36 here. A value with Tag 35 has no branch and goes to the default.
        // BranchIfZeroInstruction compares two fields: (7, -2) against (7, 3) returns -1.
        case 36:
          {
            AbacusInstr.BranchIfZeroInstruction branchIfZero = (AbacusInstr.BranchIfZeroInstruction)@this;
            AbacusInstr.BranchIfZeroInstruction branchIfZero2 = (AbacusInstr.BranchIfZeroInstruction)obj;
            int item = branchIfZero.item1;
            int item2 = branchIfZero2.item1;
            int num = ((item > item2) ? 1 : 0) - ((item < item2) ? 1 : 0);
            if (num != 0)
            {
              return num;
            }
            item = branchIfZero.item2;
            item2 = branchIfZero2.item2;
            return ((item > item2) ? 1 : 0) - ((item < item2) ? 1 : 0);
          }
        // BranchIfNonZeroInstruction: (0, 10) against (-1, 10) returns 1 at item1.
        case 37:
          {
            AbacusInstr.BranchIfNonZeroInstruction branchIfNonZero = (AbacusInstr.BranchIfNonZeroInstruction)@this;
            AbacusInstr.BranchIfNonZeroInstruction branchIfNonZero2 = (AbacusInstr.BranchIfNonZeroInstruction)obj;
            int item = branchIfNonZero.item1;
            int item2 = branchIfNonZero2.item1;
            int num = ((item > item2) ? 1 : 0) - ((item < item2) ? 1 : 0);
            if (num != 0)
            {
              return num;
            }
            item = branchIfNonZero.item2;
            item2 = branchIfNonZero2.item2;
            return ((item > item2) ? 1 : 0) - ((item < item2) ? 1 : 0);
          }
        // JumpInstr compares its single item field. -4 against -4 returns 0.
        case 38:
          {
            AbacusInstr.JumpInstr jumpInstr = (AbacusInstr.JumpInstr)@this;
            AbacusInstr.JumpInstr jumpInstr2 = (AbacusInstr.JumpInstr)obj;
            int item = jumpInstr.item;
            int item2 = jumpInstr2.item;
            return ((item > item2) ? 1 : 0) - ((item < item2) ? 1 : 0);
          }
        // JumpAbsInstr compares its single item field. 100 against 200 returns -1.
        case 39:
          {
            AbacusInstr.JumpAbsInstr jumpAbsInstr = (AbacusInstr.JumpAbsInstr)@this;
            AbacusInstr.JumpAbsInstr jumpAbsInstr2 = (AbacusInstr.JumpAbsInstr)obj;
            int item = jumpAbsInstr.item;
            int item2 = jumpAbsInstr2.item;
            return ((item > item2) ? 1 : 0) - ((item < item2) ? 1 : 0);
          }
        // Any Tag without a branch above, including 35, returns 0 without casting or reading
        // fields. Two such values of the same case therefore always compare as equal here.
        default:
          return 0;
      }
    }
  }
}
