/*
 * Orders two AbacusInstr values that share a case tag, returning -1, 0 or 1. CompareInstr2
 * switches on the tag of the first value and casts both arguments to the matching case type. It
 * then compares that case's integer fields in declaration order and returns at the first field
 * that differs. Each field test uses ordered comparisons rather than subtraction, so the result is
 * always -1, 0 or 1 and cannot overflow. The method keeps no state. The caller must already have
 * matched the two tags, because the cast of the second argument is not checked beforehand.
 */
#pragma warning disable 1182
namespace Cyvenia.MiniC
{
    using System.Reflection.Emit;
    using System.Runtime.CompilerServices;
    using Microsoft.FSharp.Core;
    using Microsoft.FSharp.Collections;

    using Operators = Microsoft.FSharp.Core.Operators;
    using Printf = Microsoft.FSharp.Core.PrintfModule;

  
    
    public static partial class Types {

        internal static int CompareInstr2(Cyvenia.MiniC.Types.AbacusInstr @this, Cyvenia.MiniC.Types.AbacusInstr objTemp, Microsoft.FSharp.Core.Unit unitVar) {
            // The tag alone selects which case type both arguments are cast to and how many fields
            // are compared: three for most cases, two for AbcNeg, AbcMove and the two branch
            // cases, and one for OverflowInstr, JumpInstr and JumpAbsInstr.
            switch (@this.Tag) {
                case 0 : {
                    // Both casts rely on objTemp having tag 0 as well; a different case would fail
                    // here with InvalidCastException rather than return an ordering.
                    Cyvenia.MiniC.Types.AbacusInstr.AbcAdd _x5 = ((Cyvenia.MiniC.Types.AbacusInstr.AbcAdd)(@this));
                    Cyvenia.MiniC.Types.AbacusInstr.AbcAdd _y5 = ((Cyvenia.MiniC.Types.AbacusInstr.AbcAdd)(objTemp));
                    int c;
                    // item1 is the most significant key, so a difference here decides the result
                    // even if item2 and item3 differ the other way. Example: (2,0,0) against
                    // (1,9,9) gives 1.
                    int _xline695 = _x5.item1;
                    int _yline695 = _y5.item1;
                    // The nested conditional maps the pair to exactly 1, -1 or 0. Plain
                    // subtraction could overflow, for example int.MinValue - 1, and return the
                    // wrong sign; these comparisons cannot.
                    c = (_xline695 > _yline695 ? 1 : (_xline695 < _yline695 ? -1 : 0));
                    // A nonzero result is returned straight away, so later fields are read only
                    // while every earlier field is equal.
                    if (c < 0) {
                        return c;
                    }
                    else if (c > 0) {
                        return c;
                    }
                    else {
                        // The local first declared for objTemp's item1 is reused here to hold
                        // @this's item2. From here on it stands for the @this side, and the newly
                        // declared local holds objTemp's value.
                        _yline695 = _x5.item2;
                        int _yline696 = _y5.item2;
                        int c_1;
                        // Reached only when item1 is equal on both sides. Example: (5,3,0) against
                        // (5,7,0) gives c_1 = -1, and that is returned without reading item3.
                        c_1 = (_yline695 > _yline696 ? 1 : (_yline695 < _yline696 ? -1 : 0));
                        if (c_1 < 0) {
                            return c_1;
                        }
                        else if (c_1 > 0) {
                            return c_1;
                        }
                        else {
                            // item3 is the last key, so its three-way result is returned as is.
                            // Example: (5,7,8) against (5,7,8) ends here with 0, meaning the two
                            // instructions are equal under this ordering.
                            _yline695 = _x5.item3;
                            int _yline697 = _y5.item3;
                            return (_yline695 > _yline697 ? 1 : (_yline695 < _yline697 ? -1 : 0));
                        }
                    }
                    break;
                }
                // Tag 1, AbcAddU, uses the same three-key order as tag 0: item1, then item2, then
                // item3, each compared as a signed int.
                case 1 : {
                    Cyvenia.MiniC.Types.AbacusInstr.AbcAddU _x6 = ((Cyvenia.MiniC.Types.AbacusInstr.AbcAddU)(@this));
                    Cyvenia.MiniC.Types.AbacusInstr.AbcAddU _y6 = ((Cyvenia.MiniC.Types.AbacusInstr.AbcAddU)(objTemp));
                    int c_2;
                    // The fields are compared as signed ints even though the case name ends in U.
                    // Example: item1 = -1 against item1 = 0 gives -1 here.
                    int _xline699 = _x6.item1;
                    int _yline699 = _y6.item1;
                    c_2 = (_xline699 > _yline699 ? 1 : (_xline699 < _yline699 ? -1 : 0));
                    if (c_2 < 0) {
                        return c_2;
                    }
                    else if (c_2 > 0) {
                        return c_2;
                    }
                    else {
                        // As in tag 0, the reused local now holds @this's item2 and the new local
                        // holds objTemp's item2.
                        _yline699 = _x6.item2;
                        int _yline700 = _y6.item2;
                        int c_3;
                        c_3 = (_yline699 > _yline700 ? 1 : (_yline699 < _yline700 ? -1 : 0));
                        if (c_3 < 0) {
                            return c_3;
                        }
                        else if (c_3 > 0) {
                            return c_3;
                        }
                        else {
                            // Only reached after item1 and item2 both tie, so the final return is
                            // the whole comparison's result.
                            _yline699 = _x6.item3;
                            int _yline701 = _y6.item3;
                            return (_yline699 > _yline701 ? 1 : (_yline699 < _yline701 ? -1 : 0));
                        }
                    }
                    break;
                }
                // Tag 2, AbcAddI, is compared on item1, item2 and item3 in that order, with the
                // first difference deciding.
                case 2 : {
                    Cyvenia.MiniC.Types.AbacusInstr.AbcAddI _x7 = ((Cyvenia.MiniC.Types.AbacusInstr.AbcAddI)(@this));
                    Cyvenia.MiniC.Types.AbacusInstr.AbcAddI _y7 = ((Cyvenia.MiniC.Types.AbacusInstr.AbcAddI)(objTemp));
                    int c_4;
                    int _xline703 = _x7.item1;
                    int _yline703 = _y7.item1;
                    // Example: item1 values 10 and 10 tie, so the result falls through to item2;
                    // values 10 and 11 return -1 here.
                    c_4 = (_xline703 > _yline703 ? 1 : (_xline703 < _yline703 ? -1 : 0));
                    if (c_4 < 0) {
                        return c_4;
                    }
                    else if (c_4 > 0) {
                        return c_4;
                    }
                    else {
                        // The same local is reassigned to @this's item2. A maintainer editing this
                        // step must keep the @this value on the left of each comparison, or the
                        // sign of the result flips.
                        _yline703 = _x7.item2;
                        int _yline704 = _y7.item2;
                        int c_5;
                        c_5 = (_yline703 > _yline704 ? 1 : (_yline703 < _yline704 ? -1 : 0));
                        if (c_5 < 0) {
                            return c_5;
                        }
                        else if (c_5 > 0) {
                            return c_5;
                        }
                        else {
                            // item3 decides only when the first two fields tie. Example: (0,0,-4)
                            // against (0,0,4) gives -1.
                            _yline703 = _x7.item3;
                            int _yline705 = _y7.item3;
                            return (_yline703 > _yline705 ? 1 : (_yline703 < _yline705 ? -1 : 0));
                        }
                    }
                    break;
                }
                // Tag 3, AbcAddIU, follows the same item1, item2, item3 order. A different tag on
                // objTemp throws at the cast below instead of comparing.
                case 3 : {
                    Cyvenia.MiniC.Types.AbacusInstr.AbcAddIU _x8 = ((Cyvenia.MiniC.Types.AbacusInstr.AbcAddIU)(@this));
                    Cyvenia.MiniC.Types.AbacusInstr.AbcAddIU _y8 = ((Cyvenia.MiniC.Types.AbacusInstr.AbcAddIU)(objTemp));
                    int c_6;
                    int _xline707 = _x8.item1;
                    int _yline707 = _y8.item1;
                    // Example: item1 = int.MaxValue against item1 = int.MinValue gives 1 without
                    // the overflow that subtracting them would cause.
                    c_6 = (_xline707 > _yline707 ? 1 : (_xline707 < _yline707 ? -1 : 0));
                    if (c_6 < 0) {
                        return c_6;
                    }
                    else if (c_6 > 0) {
                        return c_6;
                    }
                    else {
                        // Reached only when item1 is equal on both sides, so item2 becomes the
                        // deciding key.
                        _yline707 = _x8.item2;
                        int _yline708 = _y8.item2;
                        int c_7;
                        c_7 = (_yline707 > _yline708 ? 1 : (_yline707 < _yline708 ? -1 : 0));
                        if (c_7 < 0) {
                            return c_7;
                        }
                        else if (c_7 > 0) {
                            return c_7;
                        }
                        else {
                            // Final key: its three-way comparison is returned directly, so 0 here
                            // means all three fields match.
                            _yline707 = _x8.item3;
                            int _yline709 = _y8.item3;
                            return (_yline707 > _yline709 ? 1 : (_yline707 < _yline709 ? -1 : 0));
                        }
                    }
                    break;
                }
                // Tag 4, AbcSub, is ordered by item1, then item2, then item3.
                case 4 : {
                    Cyvenia.MiniC.Types.AbacusInstr.AbcSub _x9 = ((Cyvenia.MiniC.Types.AbacusInstr.AbcSub)(@this));
                    Cyvenia.MiniC.Types.AbacusInstr.AbcSub _y9 = ((Cyvenia.MiniC.Types.AbacusInstr.AbcSub)(objTemp));
                    int c_8;
                    int _xline711 = _x9.item1;
                    int _yline711 = _y9.item1;
                    // Negative and positive results both return immediately. Only a 0 lets the
                    // comparison go on to item2.
                    c_8 = (_xline711 > _yline711 ? 1 : (_xline711 < _yline711 ? -1 : 0));
                    if (c_8 < 0) {
                        return c_8;
                    }
                    else if (c_8 > 0) {
                        return c_8;
                    }
                    else {
                        // The reused local holds @this's item2 from here on, and the fresh local
                        // holds objTemp's.
                        _yline711 = _x9.item2;
                        int _yline712 = _y9.item2;
                        int c_9;
                        c_9 = (_yline711 > _yline712 ? 1 : (_yline711 < _yline712 ? -1 : 0));
                        if (c_9 < 0) {
                            return c_9;
                        }
                        else if (c_9 > 0) {
                            return c_9;
                        }
                        else {
                            // Example: (1,1,2) against (1,1,1) reaches this step and returns 1.
                            _yline711 = _x9.item3;
                            int _yline713 = _y9.item3;
                            return (_yline711 > _yline713 ? 1 : (_yline711 < _yline713 ? -1 : 0));
                        }
                    }
                    break;
                }
                // Tag 5, AbcSubU, uses the same three signed-int keys in order.
                case 5 : {
                    Cyvenia.MiniC.Types.AbacusInstr.AbcSubU _x10 = ((Cyvenia.MiniC.Types.AbacusInstr.AbcSubU)(@this));
                    Cyvenia.MiniC.Types.AbacusInstr.AbcSubU _y10 = ((Cyvenia.MiniC.Types.AbacusInstr.AbcSubU)(objTemp));
                    int c_10;
                    int _xline715 = _x10.item1;
                    int _yline715 = _y10.item1;
                    // Example: item1 = 0 against item1 = -3 gives 1, because the values are
                    // compared as signed ints.
                    c_10 = (_xline715 > _yline715 ? 1 : (_xline715 < _yline715 ? -1 : 0));
                    if (c_10 < 0) {
                        return c_10;
                    }
                    else if (c_10 > 0) {
                        return c_10;
                    }
                    else {
                        // Tie on item1 moves the comparison to item2. The local names stay shared
                        // between the @this and objTemp sides, so each assignment's source shows
                        // which side it holds.
                        _yline715 = _x10.item2;
                        int _yline716 = _y10.item2;
                        int c_11;
                        c_11 = (_yline715 > _yline716 ? 1 : (_yline715 < _yline716 ? -1 : 0));
                        if (c_11 < 0) {
                            return c_11;
                        }
                        else if (c_11 > 0) {
                            return c_11;
                        }
                        else {
                            // The item3 result is the method's result for this tag.
                            _yline715 = _x10.item3;
                            int _yline717 = _y10.item3;
                            return (_yline715 > _yline717 ? 1 : (_yline715 < _yline717 ? -1 : 0));
                        }
                    }
                    break;
                }
                // Tag 6, AbcSubI, is ordered lexicographically over item1, item2, item3.
                case 6 : {
                    Cyvenia.MiniC.Types.AbacusInstr.AbcSubI _x11 = ((Cyvenia.MiniC.Types.AbacusInstr.AbcSubI)(@this));
                    Cyvenia.MiniC.Types.AbacusInstr.AbcSubI _y11 = ((Cyvenia.MiniC.Types.AbacusInstr.AbcSubI)(objTemp));
                    int c_12;
                    int _xline719 = _x11.item1;
                    int _yline719 = _y11.item1;
                    // The three-way result returns as soon as it is nonzero; this keeps later
                    // field reads from affecting an already decided order.
                    c_12 = (_xline719 > _yline719 ? 1 : (_xline719 < _yline719 ? -1 : 0));
                    if (c_12 < 0) {
                        return c_12;
                    }
                    else if (c_12 > 0) {
                        return c_12;
                    }
                    else {
                        // Example: (4,-1,9) against (4,2,0) gives -1 at this step, and item3 is
                        // never read.
                        _yline719 = _x11.item2;
                        int _yline720 = _y11.item2;
                        int c_13;
                        c_13 = (_yline719 > _yline720 ? 1 : (_yline719 < _yline720 ? -1 : 0));
                        if (c_13 < 0) {
                            return c_13;
                        }
                        else if (c_13 > 0) {
                            return c_13;
                        }
                        else {
                            // Only equal item1 and item2 lead here, and item3 then settles the
                            // order.
                            _yline719 = _x11.item3;
                            int _yline721 = _y11.item3;
                            return (_yline719 > _yline721 ? 1 : (_yline719 < _yline721 ? -1 : 0));
                        }
                    }
                    break;
                }
                // Tag 7, AbcSubIU, compares item1, item2 and item3 in that order, as in the other
                // three-field cases.
                case 7 : {
                    Cyvenia.MiniC.Types.AbacusInstr.AbcSubIU _x12 = ((Cyvenia.MiniC.Types.AbacusInstr.AbcSubIU)(@this));
                    Cyvenia.MiniC.Types.AbacusInstr.AbcSubIU _y12 = ((Cyvenia.MiniC.Types.AbacusInstr.AbcSubIU)(objTemp));
                    int c_14;
                    int _xline723 = _x12.item1;
                    int _yline723 = _y12.item1;
                    // The result is exactly -1, 0 or 1, so callers can test its sign or compare it
                    // to those values directly.
                    c_14 = (_xline723 > _yline723 ? 1 : (_xline723 < _yline723 ? -1 : 0));
                    if (c_14 < 0) {
                        return c_14;
                    }
                    else if (c_14 > 0) {
                        return c_14;
                    }
                    else {
                        // The reused local takes @this's item2, while objTemp's item2 goes into
                        // the new local.
                        _yline723 = _x12.item2;
                        int _yline724 = _y12.item2;
                        int c_15;
                        c_15 = (_yline723 > _yline724 ? 1 : (_yline723 < _yline724 ? -1 : 0));
                        if (c_15 < 0) {
                            return c_15;
                        }
                        else if (c_15 > 0) {
                            return c_15;
                        }
                        else {
                            // Example: (3,3,3) against (3,3,3) returns 0 here.
                            _yline723 = _x12.item3;
                            int _yline725 = _y12.item3;
                            return (_yline723 > _yline725 ? 1 : (_yline723 < _yline725 ? -1 : 0));
                        }
                    }
                    break;
                }
                // Tag 8, AbcMul, uses the three fields item1, item2, item3 as successive sort
                // keys.
                case 8 : {
                    Cyvenia.MiniC.Types.AbacusInstr.AbcMul _x13 = ((Cyvenia.MiniC.Types.AbacusInstr.AbcMul)(@this));
                    Cyvenia.MiniC.Types.AbacusInstr.AbcMul _y13 = ((Cyvenia.MiniC.Types.AbacusInstr.AbcMul)(objTemp));
                    int c_16;
                    int _xline727 = _x13.item1;
                    int _yline727 = _y13.item1;
                    // Example: item1 values 7 and 2 give 1 at once, whatever item2 and item3 hold.
                    c_16 = (_xline727 > _yline727 ? 1 : (_xline727 < _yline727 ? -1 : 0));
                    if (c_16 < 0) {
                        return c_16;
                    }
                    else if (c_16 > 0) {
                        return c_16;
                    }
                    else {
                        // Reached only on an item1 tie, so item2 is the next deciding key.
                        _yline727 = _x13.item2;
                        int _yline728 = _y13.item2;
                        int c_17;
                        c_17 = (_yline727 > _yline728 ? 1 : (_yline727 < _yline728 ? -1 : 0));
                        if (c_17 < 0) {
                            return c_17;
                        }
                        else if (c_17 > 0) {
                            return c_17;
                        }
                        else {
                            // The last three-way result is returned unchanged for this tag.
                            _yline727 = _x13.item3;
                            int _yline729 = _y13.item3;
                            return (_yline727 > _yline729 ? 1 : (_yline727 < _yline729 ? -1 : 0));
                        }
                    }
                    break;
                }
                // Tag 9, AbcMulU, keeps the same key order, with the fields compared as signed
                // ints.
                case 9 : {
                    Cyvenia.MiniC.Types.AbacusInstr.AbcMulU _x14 = ((Cyvenia.MiniC.Types.AbacusInstr.AbcMulU)(@this));
                    Cyvenia.MiniC.Types.AbacusInstr.AbcMulU _y14 = ((Cyvenia.MiniC.Types.AbacusInstr.AbcMulU)(objTemp));
                    int c_18;
                    int _xline731 = _x14.item1;
                    int _yline731 = _y14.item1;
                    // Nonzero returns end the comparison here, so only the first differing field
                    // matters.
                    c_18 = (_xline731 > _yline731 ? 1 : (_xline731 < _yline731 ? -1 : 0));
                    if (c_18 < 0) {
                        return c_18;
                    }
                    else if (c_18 > 0) {
                        return c_18;
                    }
                    else {
                        // The same local is reassigned to @this's item2, and the new local reads
                        // objTemp's.
                        _yline731 = _x14.item2;
                        int _yline732 = _y14.item2;
                        int c_19;
                        c_19 = (_yline731 > _yline732 ? 1 : (_yline731 < _yline732 ? -1 : 0));
                        if (c_19 < 0) {
                            return c_19;
                        }
                        else if (c_19 > 0) {
                            return c_19;
                        }
                        else {
                            // Example: (0,1,5) against (0,1,6) falls through to this step and
                            // gives -1.
                            _yline731 = _x14.item3;
                            int _yline733 = _y14.item3;
                            return (_yline731 > _yline733 ? 1 : (_yline731 < _yline733 ? -1 : 0));
                        }
                    }
                    break;
                }
                // Tag 10, AbcMulI, is compared on item1, then item2, then item3.
                case 10 : {
                    Cyvenia.MiniC.Types.AbacusInstr.AbcMulI _x15 = ((Cyvenia.MiniC.Types.AbacusInstr.AbcMulI)(@this));
                    Cyvenia.MiniC.Types.AbacusInstr.AbcMulI _y15 = ((Cyvenia.MiniC.Types.AbacusInstr.AbcMulI)(objTemp));
                    int c_20;
                    int _xline735 = _x15.item1;
                    int _yline735 = _y15.item1;
                    // Example: item1 = -2 against item1 = -2 ties and moves on to item2.
                    c_20 = (_xline735 > _yline735 ? 1 : (_xline735 < _yline735 ? -1 : 0));
                    if (c_20 < 0) {
                        return c_20;
                    }
                    else if (c_20 > 0) {
                        return c_20;
                    }
                    else {
                        // The comparison reaches item2 only when item1 is equal on both sides.
                        _yline735 = _x15.item2;
                        int _yline736 = _y15.item2;
                        int c_21;
                        c_21 = (_yline735 > _yline736 ? 1 : (_yline735 < _yline736 ? -1 : 0));
                        if (c_21 < 0) {
                            return c_21;
                        }
                        else if (c_21 > 0) {
                            return c_21;
                        }
                        else {
                            // item3 is the tie-breaker of last resort for this case, and its
                            // result is returned directly.
                            _yline735 = _x15.item3;
                            int _yline737 = _y15.item3;
                            return (_yline735 > _yline737 ? 1 : (_yline735 < _yline737 ? -1 : 0));
                        }
                    }
                    break;
                }
                // Tag 11, AbcMulIU, orders by the same three fields in declaration order.
                case 11 : {
                    Cyvenia.MiniC.Types.AbacusInstr.AbcMulIU _x16 = ((Cyvenia.MiniC.Types.AbacusInstr.AbcMulIU)(@this));
                    Cyvenia.MiniC.Types.AbacusInstr.AbcMulIU _y16 = ((Cyvenia.MiniC.Types.AbacusInstr.AbcMulIU)(objTemp));
                    int c_22;
                    int _xline739 = _x16.item1;
                    int _yline739 = _y16.item1;
                    // The three-way form cannot overflow, even for item1 = int.MinValue against
                    // int.MaxValue, which yields -1.
                    c_22 = (_xline739 > _yline739 ? 1 : (_xline739 < _yline739 ? -1 : 0));
                    if (c_22 < 0) {
                        return c_22;
                    }
                    else if (c_22 > 0) {
                        return c_22;
                    }
                    else {
                        // @this's item2 is stored in the reused local, and objTemp's in the new
                        // one.
                        _yline739 = _x16.item2;
                        int _yline740 = _y16.item2;
                        int c_23;
                        c_23 = (_yline739 > _yline740 ? 1 : (_yline739 < _yline740 ? -1 : 0));
                        if (c_23 < 0) {
                            return c_23;
                        }
                        else if (c_23 > 0) {
                            return c_23;
                        }
                        else {
                            // Only equal first and second fields reach this final test.
                            _yline739 = _x16.item3;
                            int _yline741 = _y16.item3;
                            return (_yline739 > _yline741 ? 1 : (_yline739 < _yline741 ? -1 : 0));
                        }
                    }
                    break;
                }
                // Tag 12, AbcDiv, compares item1, item2 and item3 lexicographically.
                case 12 : {
                    Cyvenia.MiniC.Types.AbacusInstr.AbcDiv _x17 = ((Cyvenia.MiniC.Types.AbacusInstr.AbcDiv)(@this));
                    Cyvenia.MiniC.Types.AbacusInstr.AbcDiv _y17 = ((Cyvenia.MiniC.Types.AbacusInstr.AbcDiv)(objTemp));
                    int c_24;
                    int _xline743 = _x17.item1;
                    int _yline743 = _y17.item1;
                    // Example: (8,0,0) against (9,0,0) returns -1 here, so the later fields do not
                    // matter.
                    c_24 = (_xline743 > _yline743 ? 1 : (_xline743 < _yline743 ? -1 : 0));
                    if (c_24 < 0) {
                        return c_24;
                    }
                    else if (c_24 > 0) {
                        return c_24;
                    }
                    else {
                        // On an item1 tie the comparison continues with item2, using the same
                        // pattern of reused locals as the earlier cases.
                        _yline743 = _x17.item2;
                        int _yline744 = _y17.item2;
                        int c_25;
                        c_25 = (_yline743 > _yline744 ? 1 : (_yline743 < _yline744 ? -1 : 0));
                        if (c_25 < 0) {
                            return c_25;
                        }
                        else if (c_25 > 0) {
                            return c_25;
                        }
                        else {
                            // item3's result decides the order when everything before it is equal.
                            _yline743 = _x17.item3;
                            int _yline745 = _y17.item3;
                            return (_yline743 > _yline745 ? 1 : (_yline743 < _yline745 ? -1 : 0));
                        }
                    }
                    break;
                }
                // Tag 13, AbcDivU, uses the same three keys, each compared as a signed int.
                case 13 : {
                    Cyvenia.MiniC.Types.AbacusInstr.AbcDivU _x18 = ((Cyvenia.MiniC.Types.AbacusInstr.AbcDivU)(@this));
                    Cyvenia.MiniC.Types.AbacusInstr.AbcDivU _y18 = ((Cyvenia.MiniC.Types.AbacusInstr.AbcDivU)(objTemp));
                    int c_26;
                    int _xline747 = _x18.item1;
                    int _yline747 = _y18.item1;
                    // A nonzero result returns immediately, and 0 continues to the next field.
                    c_26 = (_xline747 > _yline747 ? 1 : (_xline747 < _yline747 ? -1 : 0));
                    if (c_26 < 0) {
                        return c_26;
                    }
                    else if (c_26 > 0) {
                        return c_26;
                    }
                    else {
                        // The reused local now carries @this's item2, and the newly declared local
                        // carries objTemp's.
                        _yline747 = _x18.item2;
                        int _yline748 = _y18.item2;
                        int c_27;
                        c_27 = (_yline747 > _yline748 ? 1 : (_yline747 < _yline748 ? -1 : 0));
                        if (c_27 < 0) {
                            return c_27;
                        }
                        else if (c_27 > 0) {
                            return c_27;
                        }
                        else {
                            // Example: (2,2,-1) against (2,2,0) returns -1 at this step.
                            _yline747 = _x18.item3;
                            int _yline749 = _y18.item3;
                            return (_yline747 > _yline749 ? 1 : (_yline747 < _yline749 ? -1 : 0));
                        }
                    }
                    break;
                }
                // Tag 14, AbcDivI, orders by item1, then item2, then item3.
                case 14 : {
                    Cyvenia.MiniC.Types.AbacusInstr.AbcDivI _x19 = ((Cyvenia.MiniC.Types.AbacusInstr.AbcDivI)(@this));
                    Cyvenia.MiniC.Types.AbacusInstr.AbcDivI _y19 = ((Cyvenia.MiniC.Types.AbacusInstr.AbcDivI)(objTemp));
                    int c_28;
                    int _xline751 = _x19.item1;
                    int _yline751 = _y19.item1;
                    // Example: item1 values 100 and 99 give 1 at once.
                    c_28 = (_xline751 > _yline751 ? 1 : (_xline751 < _yline751 ? -1 : 0));
                    if (c_28 < 0) {
                        return c_28;
                    }
                    else if (c_28 > 0) {
                        return c_28;
                    }
                    else {
                        // Reached only on equal item1 values.
                        _yline751 = _x19.item2;
                        int _yline752 = _y19.item2;
                        int c_29;
                        c_29 = (_yline751 > _yline752 ? 1 : (_yline751 < _yline752 ? -1 : 0));
                        if (c_29 < 0) {
                            return c_29;
                        }
                        else if (c_29 > 0) {
                            return c_29;
                        }
                        else {
                            // The final three-way comparison is the method's answer for this tag.
                            _yline751 = _x19.item3;
                            int _yline753 = _y19.item3;
                            return (_yline751 > _yline753 ? 1 : (_yline751 < _yline753 ? -1 : 0));
                        }
                    }
                    break;
                }
                // Tag 15, AbcDivIU, follows the same three-key lexicographic order.
                case 15 : {
                    Cyvenia.MiniC.Types.AbacusInstr.AbcDivIU _x20 = ((Cyvenia.MiniC.Types.AbacusInstr.AbcDivIU)(@this));
                    Cyvenia.MiniC.Types.AbacusInstr.AbcDivIU _y20 = ((Cyvenia.MiniC.Types.AbacusInstr.AbcDivIU)(objTemp));
                    int c_30;
                    int _xline755 = _x20.item1;
                    int _yline755 = _y20.item1;
                    // The result is limited to -1, 0 and 1 no matter how far apart the two values
                    // are.
                    c_30 = (_xline755 > _yline755 ? 1 : (_xline755 < _yline755 ? -1 : 0));
                    if (c_30 < 0) {
                        return c_30;
                    }
                    else if (c_30 > 0) {
                        return c_30;
                    }
                    else {
                        // The @this side's item2 is held in the reused local from here on.
                        _yline755 = _x20.item2;
                        int _yline756 = _y20.item2;
                        int c_31;
                        c_31 = (_yline755 > _yline756 ? 1 : (_yline755 < _yline756 ? -1 : 0));
                        if (c_31 < 0) {
                            return c_31;
                        }
                        else if (c_31 > 0) {
                            return c_31;
                        }
                        else {
                            // Example: (6,6,6) against (6,6,7) reaches this step and gives -1.
                            _yline755 = _x20.item3;
                            int _yline757 = _y20.item3;
                            return (_yline755 > _yline757 ? 1 : (_yline755 < _yline757 ? -1 : 0));
                        }
                    }
                    break;
                }
                // Tag 16, SetLessThan, is compared on its three int fields in declaration order.
                case 16 : {
                    Cyvenia.MiniC.Types.AbacusInstr.SetLessThan _x21 = ((Cyvenia.MiniC.Types.AbacusInstr.SetLessThan)(@this));
                    Cyvenia.MiniC.Types.AbacusInstr.SetLessThan _y21 = ((Cyvenia.MiniC.Types.AbacusInstr.SetLessThan)(objTemp));
                    int c_32;
                    int _xline759 = _x21.item1;
                    int _yline759 = _y21.item1;
                    // These fields are compared as plain ints, independent of what the instruction
                    // itself tests.
                    c_32 = (_xline759 > _yline759 ? 1 : (_xline759 < _yline759 ? -1 : 0));
                    if (c_32 < 0) {
                        return c_32;
                    }
                    else if (c_32 > 0) {
                        return c_32;
                    }
                    else {
                        // The comparison moves to item2 only after an item1 tie, with the reused
                        // local taking @this's value.
                        _yline759 = _x21.item2;
                        int _yline760 = _y21.item2;
                        int c_33;
                        c_33 = (_yline759 > _yline760 ? 1 : (_yline759 < _yline760 ? -1 : 0));
                        if (c_33 < 0) {
                            return c_33;
                        }
                        else if (c_33 > 0) {
                            return c_33;
                        }
                        else {
                            // Last key for this case. Example: (1,2,3) against (1,2,3) gives 0.
                            _yline759 = _x21.item3;
                            int _yline761 = _y21.item3;
                            return (_yline759 > _yline761 ? 1 : (_yline759 < _yline761 ? -1 : 0));
                        }
                    }
                    break;
                }
                // Tag 17, SetLessThanUnsigned, still compares its fields as signed ints, ordered
                // item1, item2, item3.
                case 17 : {
                    Cyvenia.MiniC.Types.AbacusInstr.SetLessThanUnsigned _x22 = ((Cyvenia.MiniC.Types.AbacusInstr.SetLessThanUnsigned)(@this));
                    Cyvenia.MiniC.Types.AbacusInstr.SetLessThanUnsigned _y22 = ((Cyvenia.MiniC.Types.AbacusInstr.SetLessThanUnsigned)(objTemp));
                    int c_34;
                    int _xline763 = _x22.item1;
                    int _yline763 = _y22.item1;
                    // Example: item1 = -1 against item1 = 1 gives -1 here, since no unsigned
                    // reinterpretation is applied.
                    c_34 = (_xline763 > _yline763 ? 1 : (_xline763 < _yline763 ? -1 : 0));
                    if (c_34 < 0) {
                        return c_34;
                    }
                    else if (c_34 > 0) {
                        return c_34;
                    }
                    else {
                        // Equal item1 values lead to the item2 comparison.
                        _yline763 = _x22.item2;
                        int _yline764 = _y22.item2;
                        int c_35;
                        c_35 = (_yline763 > _yline764 ? 1 : (_yline763 < _yline764 ? -1 : 0));
                        if (c_35 < 0) {
                            return c_35;
                        }
                        else if (c_35 > 0) {
                            return c_35;
                        }
                        else {
                            // item3 is compared only when the first two keys tie, and its result
                            // is returned unchanged.
                            _yline763 = _x22.item3;
                            int _yline765 = _y22.item3;
                            return (_yline763 > _yline765 ? 1 : (_yline763 < _yline765 ? -1 : 0));
                        }
                    }
                    break;
                }
                // Tag 18, SetLessEqualInstruction, uses the same three ordered keys.
                case 18 : {
                    Cyvenia.MiniC.Types.AbacusInstr.SetLessEqualInstruction _x23 = ((Cyvenia.MiniC.Types.AbacusInstr.SetLessEqualInstruction)(@this));
                    Cyvenia.MiniC.Types.AbacusInstr.SetLessEqualInstruction _y23 = ((Cyvenia.MiniC.Types.AbacusInstr.SetLessEqualInstruction)(objTemp));
                    int c_36;
                    int _xline767 = _x23.item1;
                    int _yline767 = _y23.item1;
                    // Any difference in item1 decides the result without reading further fields.
                    c_36 = (_xline767 > _yline767 ? 1 : (_xline767 < _yline767 ? -1 : 0));
                    if (c_36 < 0) {
                        return c_36;
                    }
                    else if (c_36 > 0) {
                        return c_36;
                    }
                    else {
                        // @this's item2 goes into the reused local and objTemp's into the new one,
                        // so the left operand stays on the @this side.
                        _yline767 = _x23.item2;
                        int _yline768 = _y23.item2;
                        int c_37;
                        c_37 = (_yline767 > _yline768 ? 1 : (_yline767 < _yline768 ? -1 : 0));
                        if (c_37 < 0) {
                            return c_37;
                        }
                        else if (c_37 > 0) {
                            return c_37;
                        }
                        else {
                            // Example: (0,0,1) against (0,0,0) ends here with 1.
                            _yline767 = _x23.item3;
                            int _yline769 = _y23.item3;
                            return (_yline767 > _yline769 ? 1 : (_yline767 < _yline769 ? -1 : 0));
                        }
                    }
                    break;
                }
                // Tag 19, SetLessEqualUnsignedInstruction, orders by item1, item2, item3, each
                // compared as a signed int.
                case 19 : {
                    Cyvenia.MiniC.Types.AbacusInstr.SetLessEqualUnsignedInstruction _x24 = ((Cyvenia.MiniC.Types.AbacusInstr.SetLessEqualUnsignedInstruction)(@this));
                    Cyvenia.MiniC.Types.AbacusInstr.SetLessEqualUnsignedInstruction _y24 = ((Cyvenia.MiniC.Types.AbacusInstr.SetLessEqualUnsignedInstruction)(objTemp));
                    int c_38;
                    int _xline771 = _x24.item1;
                    int _yline771 = _y24.item1;
                    // Example: item1 = 4 against item1 = 4 ties, so the comparison goes on to
                    // item2.
                    c_38 = (_xline771 > _yline771 ? 1 : (_xline771 < _yline771 ? -1 : 0));
                    if (c_38 < 0) {
                        return c_38;
                    }
                    else if (c_38 > 0) {
                        return c_38;
                    }
                    else {
                        // The comparison reaches item2 only on an item1 tie.
                        _yline771 = _x24.item2;
                        int _yline772 = _y24.item2;
                        int c_39;
                        c_39 = (_yline771 > _yline772 ? 1 : (_yline771 < _yline772 ? -1 : 0));
                        if (c_39 < 0) {
                            return c_39;
                        }
                        else if (c_39 > 0) {
                            return c_39;
                        }
                        else {
                            // The final item3 comparison returns the overall result for this tag.
                            _yline771 = _x24.item3;
                            int _yline773 = _y24.item3;
                            return (_yline771 > _yline773 ? 1 : (_yline771 < _yline773 ? -1 : 0));
                        }
                    }
                    break;
                }
                // Tag 20, AbcSeq, is compared on three fields in declaration order.
                case 20 : {
                    Cyvenia.MiniC.Types.AbacusInstr.AbcSeq _x25 = ((Cyvenia.MiniC.Types.AbacusInstr.AbcSeq)(@this));
                    Cyvenia.MiniC.Types.AbacusInstr.AbcSeq _y25 = ((Cyvenia.MiniC.Types.AbacusInstr.AbcSeq)(objTemp));
                    int c_40;
                    int _xline775 = _x25.item1;
                    int _yline775 = _y25.item1;
                    // A nonzero result here returns at once, and only a tie reads item2.
                    c_40 = (_xline775 > _yline775 ? 1 : (_xline775 < _yline775 ? -1 : 0));
                    if (c_40 < 0) {
                        return c_40;
                    }
                    else if (c_40 > 0) {
                        return c_40;
                    }
                    else {
                        // The reused local now holds @this's item2, so both locals in this step
                        // come from different sides.
                        _yline775 = _x25.item2;
                        int _yline776 = _y25.item2;
                        int c_41;
                        c_41 = (_yline775 > _yline776 ? 1 : (_yline775 < _yline776 ? -1 : 0));
                        if (c_41 < 0) {
                            return c_41;
                        }
                        else if (c_41 > 0) {
                            return c_41;
                        }
                        else {
                            // Example: (9,9,9) against (9,9,8) returns 1 here.
                            _yline775 = _x25.item3;
                            int _yline777 = _y25.item3;
                            return (_yline775 > _yline777 ? 1 : (_yline775 < _yline777 ? -1 : 0));
                        }
                    }
                    break;
                }
                // Tag 21, SetNotEqual, uses the usual three-key lexicographic order.
                case 21 : {
                    Cyvenia.MiniC.Types.AbacusInstr.SetNotEqual _x26 = ((Cyvenia.MiniC.Types.AbacusInstr.SetNotEqual)(@this));
                    Cyvenia.MiniC.Types.AbacusInstr.SetNotEqual _y26 = ((Cyvenia.MiniC.Types.AbacusInstr.SetNotEqual)(objTemp));
                    int c_42;
                    int _xline779 = _x26.item1;
                    int _yline779 = _y26.item1;
                    // Example: item1 = 0 against item1 = 5 gives -1 without reading item2 or
                    // item3.
                    c_42 = (_xline779 > _yline779 ? 1 : (_xline779 < _yline779 ? -1 : 0));
                    if (c_42 < 0) {
                        return c_42;
                    }
                    else if (c_42 > 0) {
                        return c_42;
                    }
                    else {
                        // Equal item1 values send the comparison to item2.
                        _yline779 = _x26.item2;
                        int _yline780 = _y26.item2;
                        int c_43;
                        c_43 = (_yline779 > _yline780 ? 1 : (_yline779 < _yline780 ? -1 : 0));
                        if (c_43 < 0) {
                            return c_43;
                        }
                        else if (c_43 > 0) {
                            return c_43;
                        }
                        else {
                            // item3 settles the order when both earlier keys are equal.
                            _yline779 = _x26.item3;
                            int _yline781 = _y26.item3;
                            return (_yline779 > _yline781 ? 1 : (_yline779 < _yline781 ? -1 : 0));
                        }
                    }
                    break;
                }
                // Tag 22, AbcAnd, compares item1, item2 and item3 in that order.
                case 22 : {
                    Cyvenia.MiniC.Types.AbacusInstr.AbcAnd _x27 = ((Cyvenia.MiniC.Types.AbacusInstr.AbcAnd)(@this));
                    Cyvenia.MiniC.Types.AbacusInstr.AbcAnd _y27 = ((Cyvenia.MiniC.Types.AbacusInstr.AbcAnd)(objTemp));
                    int c_44;
                    int _xline783 = _x27.item1;
                    int _yline783 = _y27.item1;
                    // The nested conditional keeps the result in {-1, 0, 1} for every pair of
                    // ints.
                    c_44 = (_xline783 > _yline783 ? 1 : (_xline783 < _yline783 ? -1 : 0));
                    if (c_44 < 0) {
                        return c_44;
                    }
                    else if (c_44 > 0) {
                        return c_44;
                    }
                    else {
                        // The reused local is reassigned to @this's item2 before the second
                        // comparison.
                        _yline783 = _x27.item2;
                        int _yline784 = _y27.item2;
                        int c_45;
                        c_45 = (_yline783 > _yline784 ? 1 : (_yline783 < _yline784 ? -1 : 0));
                        if (c_45 < 0) {
                            return c_45;
                        }
                        else if (c_45 > 0) {
                            return c_45;
                        }
                        else {
                            // Example: (3,4,5) against (3,4,5) returns 0, meaning equal.
                            _yline783 = _x27.item3;
                            int _yline785 = _y27.item3;
                            return (_yline783 > _yline785 ? 1 : (_yline783 < _yline785 ? -1 : 0));
                        }
                    }
                    break;
                }
                // Tag 23, BitOr, is ordered by its three int fields, first difference wins.
                case 23 : {
                    Cyvenia.MiniC.Types.AbacusInstr.BitOr _x28 = ((Cyvenia.MiniC.Types.AbacusInstr.BitOr)(@this));
                    Cyvenia.MiniC.Types.AbacusInstr.BitOr _y28 = ((Cyvenia.MiniC.Types.AbacusInstr.BitOr)(objTemp));
                    int c_46;
                    int _xline787 = _x28.item1;
                    int _yline787 = _y28.item1;
                    // Example: item1 values -7 and -8 give 1, because -7 is the larger signed
                    // value.
                    c_46 = (_xline787 > _yline787 ? 1 : (_xline787 < _yline787 ? -1 : 0));
                    if (c_46 < 0) {
                        return c_46;
                    }
                    else if (c_46 > 0) {
                        return c_46;
                    }
                    else {
                        // The comparison continues at item2 only after an item1 tie.
                        _yline787 = _x28.item2;
                        int _yline788 = _y28.item2;
                        int c_47;
                        c_47 = (_yline787 > _yline788 ? 1 : (_yline787 < _yline788 ? -1 : 0));
                        if (c_47 < 0) {
                            return c_47;
                        }
                        else if (c_47 > 0) {
                            return c_47;
                        }
                        else {
                            // The last key's three-way result is returned directly.
                            _yline787 = _x28.item3;
                            int _yline789 = _y28.item3;
                            return (_yline787 > _yline789 ? 1 : (_yline787 < _yline789 ? -1 : 0));
                        }
                    }
                    break;
                }
                // Tag 24, AbcXor, follows the same item1, item2, item3 order.
                case 24 : {
                    Cyvenia.MiniC.Types.AbacusInstr.AbcXor _x29 = ((Cyvenia.MiniC.Types.AbacusInstr.AbcXor)(@this));
                    Cyvenia.MiniC.Types.AbacusInstr.AbcXor _y29 = ((Cyvenia.MiniC.Types.AbacusInstr.AbcXor)(objTemp));
                    int c_48;
                    int _xline791 = _x29.item1;
                    int _yline791 = _y29.item1;
                    // The first nonzero field comparison becomes the method's result.
                    c_48 = (_xline791 > _yline791 ? 1 : (_xline791 < _yline791 ? -1 : 0));
                    if (c_48 < 0) {
                        return c_48;
                    }
                    else if (c_48 > 0) {
                        return c_48;
                    }
                    else {
                        // @this's item2 is placed in the reused local, and objTemp's in the newly
                        // declared one.
                        _yline791 = _x29.item2;
                        int _yline792 = _y29.item2;
                        int c_49;
                        c_49 = (_yline791 > _yline792 ? 1 : (_yline791 < _yline792 ? -1 : 0));
                        if (c_49 < 0) {
                            return c_49;
                        }
                        else if (c_49 > 0) {
                            return c_49;
                        }
                        else {
                            // Example: (1,0,0) against (1,0,2) reaches this step and gives -1.
                            _yline791 = _x29.item3;
                            int _yline793 = _y29.item3;
                            return (_yline791 > _yline793 ? 1 : (_yline791 < _yline793 ? -1 : 0));
                        }
                    }
                    break;
                }
                // Tag 25, AbcNeg, has only two compared fields, item1 and item2, so the comparison
                // stops one step earlier than in the three-field cases.
                case 25 : {
                    Cyvenia.MiniC.Types.AbacusInstr.AbcNeg _x30 = ((Cyvenia.MiniC.Types.AbacusInstr.AbcNeg)(@this));
                    Cyvenia.MiniC.Types.AbacusInstr.AbcNeg _y30 = ((Cyvenia.MiniC.Types.AbacusInstr.AbcNeg)(objTemp));
                    int c_50;
                    int _xline795 = _x30.item1;
                    int _yline795 = _y30.item1;
                    // Example: item1 values 2 and 3 return -1 here.
                    c_50 = (_xline795 > _yline795 ? 1 : (_xline795 < _yline795 ? -1 : 0));
                    if (c_50 < 0) {
                        return c_50;
                    }
                    else if (c_50 > 0) {
                        return c_50;
                    }
                    else {
                        // With no third field, the item2 comparison is returned directly. Example:
                        // (4,1) against (4,1) gives 0.
                        _yline795 = _x30.item2;
                        int _yline796 = _y30.item2;
                        return (_yline795 > _yline796 ? 1 : (_yline795 < _yline796 ? -1 : 0));
                    }
                    break;
                }
                // Tag 26, AbcShift, returns to the three-field pattern: item1, then item2, then
                // item3.
                case 26 : {
                    Cyvenia.MiniC.Types.AbacusInstr.AbcShift _x31 = ((Cyvenia.MiniC.Types.AbacusInstr.AbcShift)(@this));
                    Cyvenia.MiniC.Types.AbacusInstr.AbcShift _y31 = ((Cyvenia.MiniC.Types.AbacusInstr.AbcShift)(objTemp));
                    int c_51;
                    int _xline799 = _x31.item1;
                    int _yline799 = _y31.item1;
                    // Only a tie on item1 lets the comparison read item2.
                    c_51 = (_xline799 > _yline799 ? 1 : (_xline799 < _yline799 ? -1 : 0));
                    if (c_51 < 0) {
                        return c_51;
                    }
                    else if (c_51 > 0) {
                        return c_51;
                    }
                    else {
                        // The reused local takes @this's item2, keeping @this on the left of the
                        // comparison.
                        _yline799 = _x31.item2;
                        int _yline800 = _y31.item2;
                        int c_52;
                        c_52 = (_yline799 > _yline800 ? 1 : (_yline799 < _yline800 ? -1 : 0));
                        if (c_52 < 0) {
                            return c_52;
                        }
                        else if (c_52 > 0) {
                            return c_52;
                        }
                        else {
                            // Example: (0,5,-2) against (0,5,-3) returns 1 at this final step.
                            _yline799 = _x31.item3;
                            int _yline801 = _y31.item3;
                            return (_yline799 > _yline801 ? 1 : (_yline799 < _yline801 ? -1 : 0));
                        }
                    }
                    break;
                }
                // Tag 27, AbcLoad, is compared on three int fields in declaration order.
                case 27 : {
                    Cyvenia.MiniC.Types.AbacusInstr.AbcLoad _x32 = ((Cyvenia.MiniC.Types.AbacusInstr.AbcLoad)(@this));
                    Cyvenia.MiniC.Types.AbacusInstr.AbcLoad _y32 = ((Cyvenia.MiniC.Types.AbacusInstr.AbcLoad)(objTemp));
                    int c_53;
                    int _xline803 = _x32.item1;
                    int _yline803 = _y32.item1;
                    // Example: item1 = 12 against item1 = 3 returns 1 immediately.
                    c_53 = (_xline803 > _yline803 ? 1 : (_xline803 < _yline803 ? -1 : 0));
                    if (c_53 < 0) {
                        return c_53;
                    }
                    else if (c_53 > 0) {
                        return c_53;
                    }
                    else {
                        // Equal item1 values lead to the item2 comparison.
                        _yline803 = _x32.item2;
                        int _yline804 = _y32.item2;
                        int c_54;
                        c_54 = (_yline803 > _yline804 ? 1 : (_yline803 < _yline804 ? -1 : 0));
                        if (c_54 < 0) {
                            return c_54;
                        }
                        else if (c_54 > 0) {
                            return c_54;
                        }
                        else {
                            // item3 is the final key and its result is returned unchanged.
                            _yline803 = _x32.item3;
                            int _yline805 = _y32.item3;
                            return (_yline803 > _yline805 ? 1 : (_yline803 < _yline805 ? -1 : 0));
                        }
                    }
                    break;
                }
                // Tag 28, AbcStore, follows the same three-key order as AbcLoad.
                case 28 : {
                    Cyvenia.MiniC.Types.AbacusInstr.AbcStore _x33 = ((Cyvenia.MiniC.Types.AbacusInstr.AbcStore)(@this));
                    Cyvenia.MiniC.Types.AbacusInstr.AbcStore _y33 = ((Cyvenia.MiniC.Types.AbacusInstr.AbcStore)(objTemp));
                    int c_55;
                    int _xline807 = _x33.item1;
                    int _yline807 = _y33.item1;
                    // Any nonzero result returns at once, so only the first differing field
                    // counts.
                    c_55 = (_xline807 > _yline807 ? 1 : (_xline807 < _yline807 ? -1 : 0));
                    if (c_55 < 0) {
                        return c_55;
                    }
                    else if (c_55 > 0) {
                        return c_55;
                    }
                    else {
                        // @this's item2 is stored in the reused local from here on.
                        _yline807 = _x33.item2;
                        int _yline808 = _y33.item2;
                        int c_56;
                        c_56 = (_yline807 > _yline808 ? 1 : (_yline807 < _yline808 ? -1 : 0));
                        if (c_56 < 0) {
                            return c_56;
                        }
                        else if (c_56 > 0) {
                            return c_56;
                        }
                        else {
                            // Example: (1,1,1) against (1,1,2) gives -1 here.
                            _yline807 = _x33.item3;
                            int _yline809 = _y33.item3;
                            return (_yline807 > _yline809 ? 1 : (_yline807 < _yline809 ? -1 : 0));
                        }
                    }
                    break;
                }
                // Tag 29, AbcLoadI, orders by item1, item2 and item3.
                case 29 : {
                    Cyvenia.MiniC.Types.AbacusInstr.AbcLoadI _x34 = ((Cyvenia.MiniC.Types.AbacusInstr.AbcLoadI)(@this));
                    Cyvenia.MiniC.Types.AbacusInstr.AbcLoadI _y34 = ((Cyvenia.MiniC.Types.AbacusInstr.AbcLoadI)(objTemp));
                    int c_57;
                    int _xline811 = _x34.item1;
                    int _yline811 = _y34.item1;
                    // Example: item1 values 0 and 0 tie, so the comparison goes on to item2.
                    c_57 = (_xline811 > _yline811 ? 1 : (_xline811 < _yline811 ? -1 : 0));
                    if (c_57 < 0) {
                        return c_57;
                    }
                    else if (c_57 > 0) {
                        return c_57;
                    }
                    else {
                        // The comparison reaches item2 only after an item1 tie.
                        _yline811 = _x34.item2;
                        int _yline812 = _y34.item2;
                        int c_58;
                        c_58 = (_yline811 > _yline812 ? 1 : (_yline811 < _yline812 ? -1 : 0));
                        if (c_58 < 0) {
                            return c_58;
                        }
                        else if (c_58 > 0) {
                            return c_58;
                        }
                        else {
                            // The item3 comparison returns the overall result for this case.
                            _yline811 = _x34.item3;
                            int _yline813 = _y34.item3;
                            return (_yline811 > _yline813 ? 1 : (_yline811 < _yline813 ? -1 : 0));
                        }
                    }
                    break;
                }
                // Tag 30, AbcStoreI, uses the same three fields as ordered keys.
                case 30 : {
                    Cyvenia.MiniC.Types.AbacusInstr.AbcStoreI _x35 = ((Cyvenia.MiniC.Types.AbacusInstr.AbcStoreI)(@this));
                    Cyvenia.MiniC.Types.AbacusInstr.AbcStoreI _y35 = ((Cyvenia.MiniC.Types.AbacusInstr.AbcStoreI)(objTemp));
                    int c_59;
                    int _xline815 = _x35.item1;
                    int _yline815 = _y35.item1;
                    // The three-way test gives exactly -1, 0 or 1, even at the int range limits.
                    c_59 = (_xline815 > _yline815 ? 1 : (_xline815 < _yline815 ? -1 : 0));
                    if (c_59 < 0) {
                        return c_59;
                    }
                    else if (c_59 > 0) {
                        return c_59;
                    }
                    else {
                        // The reused local now holds @this's item2, and the new local holds
                        // objTemp's.
                        _yline815 = _x35.item2;
                        int _yline816 = _y35.item2;
                        int c_60;
                        c_60 = (_yline815 > _yline816 ? 1 : (_yline815 < _yline816 ? -1 : 0));
                        if (c_60 < 0) {
                            return c_60;
                        }
                        else if (c_60 > 0) {
                            return c_60;
                        }
                        else {
                            // Example: (7,8,9) against (7,8,9) returns 0.
                            _yline815 = _x35.item3;
                            int _yline817 = _y35.item3;
                            return (_yline815 > _yline817 ? 1 : (_yline815 < _yline817 ? -1 : 0));
                        }
                    }
                    break;
                }
                // Tag 31, AbcMove, compares only item1 and item2.
                case 31 : {
                    Cyvenia.MiniC.Types.AbacusInstr.AbcMove _x36 = ((Cyvenia.MiniC.Types.AbacusInstr.AbcMove)(@this));
                    Cyvenia.MiniC.Types.AbacusInstr.AbcMove _y36 = ((Cyvenia.MiniC.Types.AbacusInstr.AbcMove)(objTemp));
                    int c_61;
                    int _xline819 = _x36.item1;
                    int _yline819 = _y36.item1;
                    // Example: item1 values 5 and 6 give -1 without reading item2.
                    c_61 = (_xline819 > _yline819 ? 1 : (_xline819 < _yline819 ? -1 : 0));
                    if (c_61 < 0) {
                        return c_61;
                    }
                    else if (c_61 > 0) {
                        return c_61;
                    }
                    else {
                        // The second field is the last key, so its result is returned directly.
                        // Example: (5,2) against (5,1) gives 1.
                        _yline819 = _x36.item2;
                        int _yline820 = _y36.item2;
                        return (_yline819 > _yline820 ? 1 : (_yline819 < _yline820 ? -1 : 0));
                    }
                    break;
                }
                // Tag 32, OverflowInstr, has a single field named item rather than item1, and it
                // is the only key.
                case 32 : {
                    Cyvenia.MiniC.Types.AbacusInstr.OverflowInstr _x37 = ((Cyvenia.MiniC.Types.AbacusInstr.OverflowInstr)(@this));
                    Cyvenia.MiniC.Types.AbacusInstr.OverflowInstr _y37 = ((Cyvenia.MiniC.Types.AbacusInstr.OverflowInstr)(objTemp));
                    int c_62;
                    int _xline823 = _x37.item;
                    int _yline823 = _y37.item;
                    // Example: item values 3 and 3 give c_62 = 0, and the method returns 0.
                    c_62 = (_xline823 > _yline823 ? 1 : (_xline823 < _yline823 ? -1 : 0));
                    if (c_62 < 0) {
                        return c_62;
                    }
                    else if (c_62 > 0) {
                        return c_62;
                    }
                    else {
                        // With one field, a tie on item means the two instructions compare as
                        // equal.
                        return 0;
                    }
                    break;
                }
                // Tag 33, AbcLdLink, is ordered by item1, item2 and item3.
                case 33 : {
                    Cyvenia.MiniC.Types.AbacusInstr.AbcLdLink _x38 = ((Cyvenia.MiniC.Types.AbacusInstr.AbcLdLink)(@this));
                    Cyvenia.MiniC.Types.AbacusInstr.AbcLdLink _y38 = ((Cyvenia.MiniC.Types.AbacusInstr.AbcLdLink)(objTemp));
                    int c_63;
                    int _xline826 = _x38.item1;
                    int _yline826 = _y38.item1;
                    // A difference in item1 decides the result immediately.
                    c_63 = (_xline826 > _yline826 ? 1 : (_xline826 < _yline826 ? -1 : 0));
                    if (c_63 < 0) {
                        return c_63;
                    }
                    else if (c_63 > 0) {
                        return c_63;
                    }
                    else {
                        // The reused local is set to @this's item2 before comparing against
                        // objTemp's.
                        _yline826 = _x38.item2;
                        int _yline827 = _y38.item2;
                        int c_64;
                        c_64 = (_yline826 > _yline827 ? 1 : (_yline826 < _yline827 ? -1 : 0));
                        if (c_64 < 0) {
                            return c_64;
                        }
                        else if (c_64 > 0) {
                            return c_64;
                        }
                        else {
                            // Example: (2,3,4) against (2,3,5) gives -1 at this step.
                            _yline826 = _x38.item3;
                            int _yline828 = _y38.item3;
                            return (_yline826 > _yline828 ? 1 : (_yline826 < _yline828 ? -1 : 0));
                        }
                    }
                    break;
                }
                // Tag 34, AbcStCond, uses the same three ordered keys as AbcLdLink.
                case 34 : {
                    Cyvenia.MiniC.Types.AbacusInstr.AbcStCond _x39 = ((Cyvenia.MiniC.Types.AbacusInstr.AbcStCond)(@this));
                    Cyvenia.MiniC.Types.AbacusInstr.AbcStCond _y39 = ((Cyvenia.MiniC.Types.AbacusInstr.AbcStCond)(objTemp));
                    int c_65;
                    int _xline830 = _x39.item1;
                    int _yline830 = _y39.item1;
                    // Only a tie on item1 reaches the item2 comparison.
                    c_65 = (_xline830 > _yline830 ? 1 : (_xline830 < _yline830 ? -1 : 0));
                    if (c_65 < 0) {
                        return c_65;
                    }
                    else if (c_65 > 0) {
                        return c_65;
                    }
                    else {
                        // @this's item2 goes into the reused local, and objTemp's into the fresh
                        // one.
                        _yline830 = _x39.item2;
                        int _yline831 = _y39.item2;
                        int c_66;
                        c_66 = (_yline830 > _yline831 ? 1 : (_yline830 < _yline831 ? -1 : 0));
                        if (c_66 < 0) {
                            return c_66;
                        }
                        else if (c_66 > 0) {
                            return c_66;
                        }
                        else {
                            // The final item3 result is returned. Example: (0,0,0) against (0,0,0)
                            // gives 0.
                            _yline830 = _x39.item3;
                            int _yline832 = _y39.item3;
                            return (_yline830 > _yline832 ? 1 : (_yline830 < _yline832 ? -1 : 0));
                        }
                    }
                    break;
                }
                // Tag 36, BranchIfZeroInstruction, compares two fields, item1 then item2.
                case 36 : {
                    Cyvenia.MiniC.Types.AbacusInstr.BranchIfZeroInstruction _x40 = ((Cyvenia.MiniC.Types.AbacusInstr.BranchIfZeroInstruction)(@this));
                    Cyvenia.MiniC.Types.AbacusInstr.BranchIfZeroInstruction _y40 = ((Cyvenia.MiniC.Types.AbacusInstr.BranchIfZeroInstruction)(objTemp));
                    int c_67;
                    int _xline835 = _x40.item1;
                    int _yline835 = _y40.item1;
                    // Example: item1 values -1 and 2 give -1 straight away.
                    c_67 = (_xline835 > _yline835 ? 1 : (_xline835 < _yline835 ? -1 : 0));
                    if (c_67 < 0) {
                        return c_67;
                    }
                    else if (c_67 > 0) {
                        return c_67;
                    }
                    else {
                        // item2 is the last key for this case, so its three-way result is returned
                        // directly.
                        _yline835 = _x40.item2;
                        int _yline836 = _y40.item2;
                        return (_yline835 > _yline836 ? 1 : (_yline835 < _yline836 ? -1 : 0));
                    }
                    break;
                }
                // Tag 37, BranchIfNonZeroInstruction, uses the same two-key order as tag 36.
                case 37 : {
                    Cyvenia.MiniC.Types.AbacusInstr.BranchIfNonZeroInstruction _x41 = ((Cyvenia.MiniC.Types.AbacusInstr.BranchIfNonZeroInstruction)(@this));
                    Cyvenia.MiniC.Types.AbacusInstr.BranchIfNonZeroInstruction _y41 = ((Cyvenia.MiniC.Types.AbacusInstr.BranchIfNonZeroInstruction)(objTemp));
                    int c_68;
                    int _xline838 = _x41.item1;
                    int _yline838 = _y41.item1;
                    // A nonzero item1 result ends the comparison here.
                    c_68 = (_xline838 > _yline838 ? 1 : (_xline838 < _yline838 ? -1 : 0));
                    if (c_68 < 0) {
                        return c_68;
                    }
                    else if (c_68 > 0) {
                        return c_68;
                    }
                    else {
                        // Example: (4,10) against (4,-10) reaches this step and gives 1.
                        _yline838 = _x41.item2;
                        int _yline839 = _y41.item2;
                        return (_yline838 > _yline839 ? 1 : (_yline838 < _yline839 ? -1 : 0));
                    }
                    break;
                }
                // Tag 38, JumpInstr, is compared on its single field named item.
                case 38 : {
                    Cyvenia.MiniC.Types.AbacusInstr.JumpInstr _x42 = ((Cyvenia.MiniC.Types.AbacusInstr.JumpInstr)(@this));
                    Cyvenia.MiniC.Types.AbacusInstr.JumpInstr _y42 = ((Cyvenia.MiniC.Types.AbacusInstr.JumpInstr)(objTemp));
                    int c_69;
                    int _xline841 = _x42.item;
                    int _yline841 = _y42.item;
                    // Example: item values 20 and 30 return -1.
                    c_69 = (_xline841 > _yline841 ? 1 : (_xline841 < _yline841 ? -1 : 0));
                    if (c_69 < 0) {
                        return c_69;
                    }
                    else if (c_69 > 0) {
                        return c_69;
                    }
                    else {
                        // Equal item values make the two jumps compare as equal.
                        return 0;
                    }
                    break;
                }
                // Tag 39, JumpAbsInstr, also has one field named item and orders by it alone.
                case 39 : {
                    Cyvenia.MiniC.Types.AbacusInstr.JumpAbsInstr _x43 = ((Cyvenia.MiniC.Types.AbacusInstr.JumpAbsInstr)(@this));
                    Cyvenia.MiniC.Types.AbacusInstr.JumpAbsInstr _y43 = ((Cyvenia.MiniC.Types.AbacusInstr.JumpAbsInstr)(objTemp));
                    int c_70;
                    int _xline843 = _x43.item;
                    int _yline843 = _y43.item;
                    // The three-way test keeps the result at -1, 0 or 1 for any pair of values.
                    c_70 = (_xline843 > _yline843 ? 1 : (_xline843 < _yline843 ? -1 : 0));
                    if (c_70 < 0) {
                        return c_70;
                    }
                    else if (c_70 > 0) {
                        return c_70;
                    }
                    else {
                        // A tie on the only field returns 0.
                        return 0;
                    }
                    break;
                }
                // Any tag not matched above, such as 35 or any value past 39, reads no fields and
                // returns 0, so such values compare as equal here.
                default : {
                    return 0;
                    break;
                }
            }
        }
    }
}
