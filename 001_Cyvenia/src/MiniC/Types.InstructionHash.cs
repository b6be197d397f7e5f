/*
 * Computes an int hash for an AbacusInstr value by switching on its Tag, seeding a running value
 * with the tag number, and folding in each of that case's item fields with a fixed shift-and-add
 * step. Fields are folded from the highest-numbered item down to item1. Most cases fold three
 * fields; AbcNeg, AbcMove and the two branch cases fold two; OverflowInstr, JumpInstr and
 * JumpAbsInstr fold one. Each case seeds with its own tag, so two variants holding identical
 * operands still start from different values. No state is shared between calls, and a tag with no
 * matching case returns the tag itself.
 */
namespace  Cyvenia.MiniC
{
  public static partial class Types
  {
    internal static int ComputeInstructionHash(global::Cyvenia.MiniC.Types.AbacusInstr
      @this, 
      global::Microsoft.FSharp.Core.Unit unitVar)
    {
      // Only a placeholder; every case overwrites it with its own tag before any field is mixed
      // in. The fallback at the end returns _tag directly and never reads num.
      var num = 0; 
      // Tag picks the case, and each case casts @this to the nested type that matches that number.
      // The hash therefore relies on Tag and the runtime subclass agreeing. If they disagree, the
      // cast throws InvalidCastException rather than producing a hash.
      switch (@this.Tag)
      {
        case 0:
        {
          // This cast succeeds only when @this really is AbcAdd. That holds whenever Tag reports 0
          // consistently.
          global::Cyvenia.MiniC.Types.AbacusInstr.AbcAdd abcAdd = (global::Cyvenia.MiniC.Types.AbacusInstr.AbcAdd) @this;
          // The seed is the tag number, which for this case is 0. The shifted terms in the first
          // step therefore add nothing, and the first result is just the constant plus item3. For
          // example, item3 = 2 gives -1640531525.
          num = 0;
          // (num << 6) discards the top bits of the running value. (num >> 2) is an arithmetic
          // shift on int, so a negative running value keeps its sign bits. Intermediate sums can
          // exceed the int range; in an unchecked context, the C# default, they wrap around
          // instead of throwing.
          num = ((-1640531527 + abcAdd.item3) + ((num << 6) + (num >> 2)));
          // The step is not symmetric in its inputs, because the shifts apply only to the
          // accumulated value and never to the newly added field. Swapping item2 and item3
          // therefore generally changes the result, so reordering these lines changes every stored
          // or compared hash.
          num = ((-1640531527 + abcAdd.item2) + ((num << 6) + (num >> 2)));
          num = ((-1640531527 + abcAdd.item1) + ((num << 6) + (num >> 2)));
          // Each case returns directly, so control never reaches the fallback after the switch for
          // tags 0 to 34 and 36 to 39.
          return num;
        }
        case 1:
        {
          global::Cyvenia.MiniC.Types.AbacusInstr.AbcAddU AbcAddU = (global::Cyvenia.MiniC.Types.AbacusInstr.AbcAddU) @this;
          // The seed 1 rather than 0 is the only thing separating AbcAddU from AbcAdd. With equal
          // item1, item2 and item3, the two variants start from different values and, after the
          // same three steps, usually end with different hashes.
          num = 1;
          num = ((-1640531527 + AbcAddU.item3) + ((num << 6) + (num >> 2)));
          num = ((-1640531527 + AbcAddU.item2) + ((num << 6) + (num >> 2)));
          num = ((-1640531527 + AbcAddU.item1) + ((num << 6) + (num >> 2)));
          return num;
        }
        case 2:
        {
          global::Cyvenia.MiniC.Types.AbacusInstr.AbcAddI AbcAddI = (global::Cyvenia.MiniC.Types.AbacusInstr.AbcAddI) @this;
          num = 2;
          num = ((-1640531527 + AbcAddI.item3) + ((num << 6) + (num >> 2)));
          num = ((-1640531527 + AbcAddI.item2) + ((num << 6) + (num >> 2)));
          num = ((-1640531527 + AbcAddI.item1) + ((num << 6) + (num >> 2)));
          return num;
        }
        case 3:
        {
          global::Cyvenia.MiniC.Types.AbacusInstr.AbcAddIU abcAddIU = (global::Cyvenia.MiniC.Types.AbacusInstr.AbcAddIU) @this;
          num = 3;
          // The same three-step fold runs here, seeded with 3. The fields keep the same order as
          // every other three-field case: item3 first, item1 last.
          num = ((-1640531527 + abcAddIU.item3) + ((num << 6) + (num >> 2)));
          num = ((-1640531527 + abcAddIU.item2) + ((num << 6) + (num >> 2)));
          num = ((-1640531527 + abcAddIU.item1) + ((num << 6) + (num >> 2)));
          return num;
        }
        case 4:
        {
          global::Cyvenia.MiniC.Types.AbacusInstr.AbcSub abcSub = (global::Cyvenia.MiniC.Types.AbacusInstr.AbcSub) @this;
          num = 4;
          num = ((-1640531527 + abcSub.item3) + ((num << 6) + (num >> 2)));
          num = ((-1640531527 + abcSub.item2) + ((num << 6) + (num >> 2)));
          num = ((-1640531527 + abcSub.item1) + ((num << 6) + (num >> 2)));
          return num;
        }
        case 5:
        {
          global::Cyvenia.MiniC.Types.AbacusInstr.AbcSubU abcSubU = (global::Cyvenia.MiniC.Types.AbacusInstr.AbcSubU) @this;
          num = 5;
          num = ((-1640531527 + abcSubU.item3) + ((num << 6) + (num >> 2)));
          num = ((-1640531527 + abcSubU.item2) + ((num << 6) + (num >> 2)));
          num = ((-1640531527 + abcSubU.item1) + ((num << 6) + (num >> 2)));
          return num;
        }
        case 6:
        {
          global::Cyvenia.MiniC.Types.AbacusInstr.AbcSubI AbcSubI = (global::Cyvenia.MiniC.Types.AbacusInstr.AbcSubI) @this;
          num = 6;
          num = ((-1640531527 + AbcSubI.item3) + ((num << 6) + (num >> 2)));
          num = ((-1640531527 + AbcSubI.item2) + ((num << 6) + (num >> 2)));
          num = ((-1640531527 + AbcSubI.item1) + ((num << 6) + (num >> 2)));
          return num;
        }
        case 7:
        {
          global::Cyvenia.MiniC.Types.AbacusInstr.AbcSubIU AbcSubIU = (global::Cyvenia.MiniC.Types.AbacusInstr.AbcSubIU) @this;
          num = 7;
          num = ((-1640531527 + AbcSubIU.item3) + ((num << 6) + (num >> 2)));
          num = ((-1640531527 + AbcSubIU.item2) + ((num << 6) + (num >> 2)));
          num = ((-1640531527 + AbcSubIU.item1) + ((num << 6) + (num >> 2)));
          return num;
        }
        case 8:
        {
          global::Cyvenia.MiniC.Types.AbacusInstr.AbcMul abcMul = (global::Cyvenia.MiniC.Types.AbacusInstr.AbcMul) @this;
          num = 8;
          num = ((-1640531527 + abcMul.item3) + ((num << 6) + (num >> 2)));
          num = ((-1640531527 + abcMul.item2) + ((num << 6) + (num >> 2)));
          num = ((-1640531527 + abcMul.item1) + ((num << 6) + (num >> 2)));
          return num;
        }
        case 9:
        {
          global::Cyvenia.MiniC.Types.AbacusInstr.AbcMulU AbcMulU = (global::Cyvenia.MiniC.Types.AbacusInstr.AbcMulU) @this;
          num = 9;
          num = ((-1640531527 + AbcMulU.item3) + ((num << 6) + (num >> 2)));
          num = ((-1640531527 + AbcMulU.item2) + ((num << 6) + (num >> 2)));
          num = ((-1640531527 + AbcMulU.item1) + ((num << 6) + (num >> 2)));
          return num;
        }
        case 10:
        {
          global::Cyvenia.MiniC.Types.AbacusInstr.AbcMulI AbcMulI = (global::Cyvenia.MiniC.Types.AbacusInstr.AbcMulI) @this;
          num = 10;
          num = ((-1640531527 + AbcMulI.item3) + ((num << 6) + (num >> 2)));
          num = ((-1640531527 + AbcMulI.item2) + ((num << 6) + (num >> 2)));
          num = ((-1640531527 + AbcMulI.item1) + ((num << 6) + (num >> 2)));
          return num;
        }
        case 11:
        {
          global::Cyvenia.MiniC.Types.AbacusInstr.AbcMulIU AbcMulIU = (global::Cyvenia.MiniC.Types.AbacusInstr.AbcMulIU) @this;
          num = 11;
          num = ((-1640531527 + AbcMulIU.item3) + ((num << 6) + (num >> 2)));
          num = ((-1640531527 + AbcMulIU.item2) + ((num << 6) + (num >> 2)));
          num = ((-1640531527 + AbcMulIU.item1) + ((num << 6) + (num >> 2)));
          return num;
        }
        case 12:
        {
          global::Cyvenia.MiniC.Types.AbacusInstr.AbcDiv AbcDiv = (global::Cyvenia.MiniC.Types.AbacusInstr.AbcDiv) @this;
          num = 12;
          num = ((-1640531527 + AbcDiv.item3) + ((num << 6) + (num >> 2)));
          num = ((-1640531527 + AbcDiv.item2) + ((num << 6) + (num >> 2)));
          num = ((-1640531527 + AbcDiv.item1) + ((num << 6) + (num >> 2)));
          return num;
        }
        case 13:
        {
          global::Cyvenia.MiniC.Types.AbacusInstr.AbcDivU abcDivU = (global::Cyvenia.MiniC.Types.AbacusInstr.AbcDivU) @this;
          num = 13;
          num = ((-1640531527 + abcDivU.item3) + ((num << 6) + (num >> 2)));
          num = ((-1640531527 + abcDivU.item2) + ((num << 6) + (num >> 2)));
          num = ((-1640531527 + abcDivU.item1) + ((num << 6) + (num >> 2)));
          return num;
        }
        case 14:
        {
          global::Cyvenia.MiniC.Types.AbacusInstr.AbcDivI abcDivI = (global::Cyvenia.MiniC.Types.AbacusInstr.AbcDivI) @this;
          num = 14;
          num = ((-1640531527 + abcDivI.item3) + ((num << 6) + (num >> 2)));
          num = ((-1640531527 + abcDivI.item2) + ((num << 6) + (num >> 2)));
          num = ((-1640531527 + abcDivI.item1) + ((num << 6) + (num >> 2)));
          return num;
        }
        case 15:
        {
          global::Cyvenia.MiniC.Types.AbacusInstr.AbcDivIU AbcDivIU = (global::Cyvenia.MiniC.Types.AbacusInstr.AbcDivIU) @this;
          num = 15;
          num = ((-1640531527 + AbcDivIU.item3) + ((num << 6) + (num >> 2)));
          num = ((-1640531527 + AbcDivIU.item2) + ((num << 6) + (num >> 2)));
          num = ((-1640531527 + AbcDivIU.item1) + ((num << 6) + (num >> 2)));
          return num;
        }
        case 16:
        {
          global::Cyvenia.MiniC.Types.AbacusInstr.SetLessThan setLessThan = (global::Cyvenia.MiniC.Types.AbacusInstr.SetLessThan) @this;
          // The comparison variants, tags 16 to 21, reuse the arithmetic cases' scheme unchanged.
          // Only the seed tells them apart from an arithmetic instruction with the same three
          // operands.
          num = 16;
          num = ((-1640531527 + setLessThan.item3) + ((num << 6) + (num >> 2)));
          num = ((-1640531527 + setLessThan.item2) + ((num << 6) + (num >> 2)));
          num = ((-1640531527 + setLessThan.item1) + ((num << 6) + (num >> 2)));
          return num;
        }
        case 17:
        {
          global::Cyvenia.MiniC.Types.AbacusInstr.SetLessThanUnsigned setLessThanUnsigned = (global::Cyvenia.MiniC.Types.AbacusInstr.SetLessThanUnsigned) @this;
          num = 17;
          num = ((-1640531527 + setLessThanUnsigned.item3) + ((num << 6) + (num >> 2)));
          num = ((-1640531527 + setLessThanUnsigned.item2) + ((num << 6) + (num >> 2)));
          num = ((-1640531527 + setLessThanUnsigned.item1) + ((num << 6) + (num >> 2)));
          return num;
        }
        case 18:
        {
          global::Cyvenia.MiniC.Types.AbacusInstr.SetLessEqualInstruction setLessEqual = (global::Cyvenia.MiniC.Types.AbacusInstr.SetLessEqualInstruction) @this;
          num = 18;
          num = ((-1640531527 + setLessEqual.item3) + ((num << 6) + (num >> 2)));
          num = ((-1640531527 + setLessEqual.item2) + ((num << 6) + (num >> 2)));
          num = ((-1640531527 + setLessEqual.item1) + ((num << 6) + (num >> 2)));
          return num;
        }
        case 19:
        {
          global::Cyvenia.MiniC.Types.AbacusInstr.SetLessEqualUnsignedInstruction setLessEqualUnsigned = (global::Cyvenia.MiniC.Types.AbacusInstr.SetLessEqualUnsignedInstruction) @this;
          num = 19;
          num = ((-1640531527 + setLessEqualUnsigned.item3) + ((num << 6) + (num >> 2)));
          num = ((-1640531527 + setLessEqualUnsigned.item2) + ((num << 6) + (num >> 2)));
          num = ((-1640531527 + setLessEqualUnsigned.item1) + ((num << 6) + (num >> 2)));
          return num;
        }
        case 20:
        {
          global::Cyvenia.MiniC.Types.AbacusInstr.AbcSeq abcSeq = (global::Cyvenia.MiniC.Types.AbacusInstr.AbcSeq) @this;
          num = 20;
          num = ((-1640531527 + abcSeq.item3) + ((num << 6) + (num >> 2)));
          num = ((-1640531527 + abcSeq.item2) + ((num << 6) + (num >> 2)));
          num = ((-1640531527 + abcSeq.item1) + ((num << 6) + (num >> 2)));
          return num;
        }
        case 21:
        {
          global::Cyvenia.MiniC.Types.AbacusInstr.SetNotEqual setNotEqual = (global::Cyvenia.MiniC.Types.AbacusInstr.SetNotEqual) @this;
          num = 21;
          num = ((-1640531527 + setNotEqual.item3) + ((num << 6) + (num >> 2)));
          num = ((-1640531527 + setNotEqual.item2) + ((num << 6) + (num >> 2)));
          num = ((-1640531527 + setNotEqual.item1) + ((num << 6) + (num >> 2)));
          return num;
        }
        case 22:
        {
          global::Cyvenia.MiniC.Types.AbacusInstr.AbcAnd abcAnd = (global::Cyvenia.MiniC.Types.AbacusInstr.AbcAnd) @this;
          num = 22;
          num = ((-1640531527 + abcAnd.item3) + ((num << 6) + (num >> 2)));
          num = ((-1640531527 + abcAnd.item2) + ((num << 6) + (num >> 2)));
          num = ((-1640531527 + abcAnd.item1) + ((num << 6) + (num >> 2)));
          return num;
        }
        case 23:
        {
          global::Cyvenia.MiniC.Types.AbacusInstr.BitOr bitOr = (global::Cyvenia.MiniC.Types.AbacusInstr.BitOr) @this;
          num = 23;
          num = ((-1640531527 + bitOr.item3) + ((num << 6) + (num >> 2)));
          num = ((-1640531527 + bitOr.item2) + ((num << 6) + (num >> 2)));
          num = ((-1640531527 + bitOr.item1) + ((num << 6) + (num >> 2)));
          return num;
        }
        case 24:
        {
          global::Cyvenia.MiniC.Types.AbacusInstr.AbcXor abcXor = (global::Cyvenia.MiniC.Types.AbacusInstr.AbcXor) @this;
          num = 24;
          num = ((-1640531527 + abcXor.item3) + ((num << 6) + (num >> 2)));
          num = ((-1640531527 + abcXor.item2) + ((num << 6) + (num >> 2)));
          num = ((-1640531527 + abcXor.item1) + ((num << 6) + (num >> 2)));
          return num;
        }
        case 25:
        {
          global::Cyvenia.MiniC.Types.AbacusInstr.AbcNeg abcNeg = (global::Cyvenia.MiniC.Types.AbacusInstr.AbcNeg) @this;
          num = 25;
          // AbcNeg exposes only item1 and item2, so this case takes two steps. It starts with
          // item2, keeping the highest-field-first order used by the three-field cases.
          num = ((-1640531527 + abcNeg.item2) + ((num << 6) + (num >> 2)));
          num = ((-1640531527 + abcNeg.item1) + ((num << 6) + (num >> 2)));
          return num;
        }
        case 26:
        {
          global::Cyvenia.MiniC.Types.AbacusInstr.AbcShift abcShift = (global::Cyvenia.MiniC.Types.AbacusInstr.AbcShift) @this;
          num = 26;
          num = ((-1640531527 + abcShift.item3) + ((num << 6) + (num >> 2)));
          num = ((-1640531527 + abcShift.item2) + ((num << 6) + (num >> 2)));
          num = ((-1640531527 + abcShift.item1) + ((num << 6) + (num >> 2)));
          return num;
        }
        case 27:
        {
          global::Cyvenia.MiniC.Types.AbacusInstr.AbcLoad AbcLoad = (global::Cyvenia.MiniC.Types.AbacusInstr.AbcLoad) @this;
          num = 27;
          num = ((-1640531527 + AbcLoad.item3) + ((num << 6) + (num >> 2)));
          num = ((-1640531527 + AbcLoad.item2) + ((num << 6) + (num >> 2)));
          num = ((-1640531527 + AbcLoad.item1) + ((num << 6) + (num >> 2)));
          return num;
        }
        case 28:
        {
          global::Cyvenia.MiniC.Types.AbacusInstr.AbcStore AbcStore = (global::Cyvenia.MiniC.Types.AbacusInstr.AbcStore) @this;
          num = 28;
          num = ((-1640531527 + AbcStore.item3) + ((num << 6) + (num >> 2)));
          num = ((-1640531527 + AbcStore.item2) + ((num << 6) + (num >> 2)));
          num = ((-1640531527 + AbcStore.item1) + ((num << 6) + (num >> 2)));
          return num;
        }
        case 29:
        {
          global::Cyvenia.MiniC.Types.AbacusInstr.AbcLoadI AbcLoadI = (global::Cyvenia.MiniC.Types.AbacusInstr.AbcLoadI) @this;
          num = 29;
          num = ((-1640531527 + AbcLoadI.item3) + ((num << 6) + (num >> 2)));
          num = ((-1640531527 + AbcLoadI.item2) + ((num << 6) + (num >> 2)));
          num = ((-1640531527 + AbcLoadI.item1) + ((num << 6) + (num >> 2)));
          return num;
        }
        case 30:
        {
          global::Cyvenia.MiniC.Types.AbacusInstr.AbcStoreI AbcStoreI = (global::Cyvenia.MiniC.Types.AbacusInstr.AbcStoreI) @this;
          num = 30;
          num = ((-1640531527 + AbcStoreI.item3) + ((num << 6) + (num >> 2)));
          num = ((-1640531527 + AbcStoreI.item2) + ((num << 6) + (num >> 2)));
          num = ((-1640531527 + AbcStoreI.item1) + ((num << 6) + (num >> 2)));
          return num;
        }
        case 31:
        {
          global::Cyvenia.MiniC.Types.AbacusInstr.AbcMove abcMove = (global::Cyvenia.MiniC.Types.AbacusInstr.AbcMove) @this;
          num = 31;
          // AbcMove also folds two fields, item2 then item1. It uses the seed 31, so a move and a
          // negate with equal operands start from different values.
          num = ((-1640531527 + abcMove.item2) + ((num << 6) + (num >> 2)));
          num = ((-1640531527 + abcMove.item1) + ((num << 6) + (num >> 2)));
          return num;
        }
        case 32:
        {
          global::Cyvenia.MiniC.Types.AbacusInstr.OverflowInstr overflowInstr = (global::Cyvenia.MiniC.Types.AbacusInstr.OverflowInstr) @this;
          num = 32;
          // A single step folds the one field, item. For example, with item = 5: 32 << 6 = 2048
          // and 32 >> 2 = 8, giving 2056. Then -1640531527 + 5 + 2056 = -1640529466, which is
          // returned.
          num = ((-1640531527 + overflowInstr.item) + ((num << 6) + (num >> 2)));
          return num;
        }
        case 33:
        {
          global::Cyvenia.MiniC.Types.AbacusInstr.AbcLdLink abcLdLink = (global::Cyvenia.MiniC.Types.AbacusInstr.AbcLdLink) @this;
          num = 33;
          num = ((-1640531527 + abcLdLink.item3) + ((num << 6) + (num >> 2)));
          num = ((-1640531527 + abcLdLink.item2) + ((num << 6) + (num >> 2)));
          num = ((-1640531527 + abcLdLink.item1) + ((num << 6) + (num >> 2)));
          return num;
        }
        case 34:
        {
          global::Cyvenia.MiniC.Types.AbacusInstr.AbcStCond abcStCond = (global::Cyvenia.MiniC.Types.AbacusInstr.AbcStCond) @this;
          num = 34;
          num = ((-1640531527 + abcStCond.item3) + ((num << 6) + (num >> 2)));
          num = ((-1640531527 + abcStCond.item2) + ((num << 6) + (num >> 2)));
          num = ((-1640531527 + abcStCond.item1) + ((num << 6) + (num >> 2)));
          return num;
        }
        // Tag 35 has no case in this switch. An instruction with that tag reaches the fallback and
        // hashes to 35, regardless of any fields it carries.
        case 36:
        {
          global::Cyvenia.MiniC.Types.AbacusInstr.BranchIfZeroInstruction branchIfZero = (global::Cyvenia.MiniC.Types.AbacusInstr.BranchIfZeroInstruction) @this;
          num = 36;
          // The branch variants fold item2 before item1, like every other two-field case. Tags 36
          // and 37 seed them, so the zero and non-zero branch variants with the same operands
          // start apart.
          num = ((-1640531527 + branchIfZero.item2) + ((num << 6) + (num >> 2)));
          num = ((-1640531527 + branchIfZero.item1) + ((num << 6) + (num >> 2)));
          return num;
        }
        case 37:
        {
          global::Cyvenia.MiniC.Types.AbacusInstr.BranchIfNonZeroInstruction branchIfNonZero = (global::Cyvenia.MiniC.Types.AbacusInstr.BranchIfNonZeroInstruction) @this;
          num = 37;
          num = ((-1640531527 + branchIfNonZero.item2) + ((num << 6) + (num >> 2)));
          num = ((-1640531527 + branchIfNonZero.item1) + ((num << 6) + (num >> 2)));
          return num;
        }
        case 38:
        {
          global::Cyvenia.MiniC.Types.AbacusInstr.JumpInstr jumpInstr = (global::Cyvenia.MiniC.Types.AbacusInstr.JumpInstr) @this;
          num = 38;
          // JumpInstr folds its one field, item. For example, with item = 0: 38 << 6 = 2432 and 38
          // >> 2 = 9, giving 2441. Then -1640531527 + 0 + 2441 = -1640529086.
          num = ((-1640531527 + jumpInstr.item) + ((num << 6) + (num >> 2)));
          return num;
        }
        case 39:
        {
          global::Cyvenia.MiniC.Types.AbacusInstr.JumpAbsInstr jumpAbsInstr = (global::Cyvenia.MiniC.Types.AbacusInstr.JumpAbsInstr) @this;
          num = 39;
          // This is the same one-step fold as JumpInstr, but seeded with 39 instead of 38. The
          // shifted seed is 2496 + 9 = 2505 rather than 2441, so equal item values always differ
          // by 64 here, even after wrap-around.
          num = ((-1640531527 + jumpAbsInstr.item) + ((num << 6) + (num >> 2)));
          return num;
        }
      }
      
      
      // Reached only for a tag that matches no case: 35, or any value outside 0 to 39. The raw
      // _tag is returned with no fields mixed in, so all such instructions with the same tag share
      // one hash.
      return @this._tag;
    }
  }
}
