/*
 * Computes a structural hash code for UtyExpr values using a comparer supplied by the caller.
 * GetHashCode switches on the node's Tag, hashes the node's payload, and passes that payload hash
 * through HashMix with the tag number as the seed. Payloads that are tuples are folded by
 * HashExprPair, HashExprTriple or HashBoundQuad, which hash each part in order and merge the
 * results with HashCombine, so a node's hash depends on its whole subtree. The same comparer is
 * passed down every nested call, and the helpers keep no state of their own.
 */
using System;
using System.Collections;
using static Cyvenia.Core.Names;
using Microsoft.FSharp.Core;

namespace Cyvenia.Quartz
{
    public static partial class UtyExprs
    {
        public partial class UtyExpr
        {
            /// <summary>
            /// Hashes the node by its case tag and its payload, handing comp to every nested
            /// GetHashCode call so the caller's comparer applies throughout the tree.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                // A null receiver hashes to 0 rather than reaching the switch.
                if (this == null)
                {
                    return 0;
                }
                // Each case seeds HashMix with its own tag number, so nodes with identical
                // payloads but different cases start from different seeds; for example, UtyConj
                // and UtyDisj over the same two operands are mixed with seeds 11 and 12.
                switch (this.Tag)
                {
                    // Single-item cases hash their item directly; the multi-item cases below go
                    // through the tuple helpers or HashCombine.
                    case 5:
                        return HashMix(5, ((UtyBtvConst)this).item.GetHashCode(comp));
                    case 6:
                        return HashMix(6, ((UtyNatConst)this).item.GetHashCode(comp));
                    case 7:
                        return HashMix(7, ((UtyIntConst)this).item.GetHashCode(comp));
                    case 8:
                        // The double payload is hashed through F#'s generic hashing with comp, not
                        // a GetHashCode(comp) method on the item.
                        return HashMix(8, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<double>(comp, ((UtyRealConst)this).item));
                    case 9:
                        return HashMix(9, ((UtyVar)this).item.GetHashCode(comp));
                    case 10:
                        return HashMix(10, ((UtyNeg)this).item.GetHashCode(comp));
                    case 11:
                        // The binary cases pass a Tuple<UtyExpr, UtyExpr> to HashExprPair, which
                        // hashes the left operand first; swapping the operands usually changes the
                        // result.
                        return HashMix(11, HashExprPair(((UtyConj)this).item, comp));
                    case 12:
                        return HashMix(12, HashExprPair(((UtyDisj)this).item, comp));
                    case 13:
                        return HashMix(13, HashExprPair(((UtyImpl)this).item, comp));
                    case 14:
                        return HashMix(14, HashExprPair(((UtyEqv)this).item, comp));
                    case 15:
                        return HashMix(15, HashExprPair(((UtyEqu)this).item, comp));
                    case 16:
                        return HashMix(16, HashExprPair(((UtyLes)this).item, comp));
                    case 17:
                        return HashMix(17, HashExprPair(((UtyLeq)this).item, comp));
                    case 18:
                        return HashMix(18, HashExprPair(((UtyAdd)this).item, comp));
                    case 19:
                        return HashMix(19, HashExprPair(((UtySub)this).item, comp));
                    case 20:
                        return HashMix(20, HashExprPair(((UtyMul)this).item, comp));
                    case 21:
                        return HashMix(21, HashExprPair(((UtyDiv)this).item, comp));
                    case 22:
                        return HashMix(22, HashExprPair(((UtyMod)this).item, comp));
                    case 23:
                        return HashMix(23, ((UtyAbs)this).item.GetHashCode(comp));
                    case 24:
                        return HashMix(24, HashExprPair(((UtySat)this).item, comp));
                    case 25:
                        return HashMix(25, ((UtyDrv)this).item.GetHashCode(comp));
                    case 26:
                        return HashMix(26, ((UtySin)this).item.GetHashCode(comp));
                    case 27:
                        return HashMix(27, ((UtyCos)this).item.GetHashCode(comp));
                    case 28:
                        {
                            // This case holds two separate fields rather than one tuple, so it is
                            // hashed in two steps.
                            UtyExp utyExp = (UtyExp)this;
                            // item2 is mixed with the tag first, and that result becomes the seed
                            // for mixing in item1, so the two fields are not interchangeable in
                            // the hash.
                            return HashMix(HashMix(28, utyExp.item2.GetHashCode(comp)), utyExp.item1.GetHashCode(comp));
                        }
                    case 29:
                        return HashMix(29, ((UtyLog2)this).item.GetHashCode(comp));
                    case 30:
                        return HashMix(30, HashExprPair(((UtyBitOfBtv)this).item, comp));
                    case 31:
                        return HashMix(31, HashExprPair(((UtyAppend)this).item, comp));
                    case 32:
                        // The three-part payload is folded left to right by HashExprTriple before
                        // the tag is mixed in.
                        return HashMix(32, HashExprTriple(((UtySegment)this).item, comp));
                    case 33:
                        return HashMix(33, ((UtyReverse)this).item.GetHashCode(comp));
                    case 34:
                        return HashMix(34, HashExprPair(((UtyReplicate)this).item, comp));
                    case 35:
                        return HashMix(35, HashExprPair(((UtyArrAcc)this).item, comp));
                    case 36:
                        return HashMix(36, HashExprPair(((UtyTupAcc)this).item, comp));
                    case 37:
                        return HashMix(37, ((UtyArr)this).item.GetHashCode(comp));
                    case 38:
                        return HashMix(38, ((UtyTup)this).item.GetHashCode(comp));
                    case 39:
                        return HashMix(39, ((UtyPresent)this).item.GetHashCode(comp));
                    case 40:
                        return HashMix(40, ((UtyCont)this).item.GetHashCode(comp));
                    case 41:
                        return HashMix(41, HashExprTriple(((UtyITE)this).item, comp));
                    case 42:
                        {
                            // The parts of this tuple are hashed inline with HashCombine, because
                            // their types are not those accepted by HashExprPair.
                            var apply = ((UtyApply)this).item;
                            return HashMix(42, HashCombine(apply.Item1.GetHashCode(comp), apply.Item2.GetHashCode(comp)));
                        }
                    case 43:
                        return HashMix(43, ((UtyBool2Btv)this).item.GetHashCode(comp));
                    case 44:
                        return HashMix(44, HashExprPair(((UtyNat2Btv)this).item, comp));
                    case 45:
                        return HashMix(45, HashExprPair(((UtyInt2Btv)this).item, comp));
                    case 46:
                        return HashMix(46, ((UtyArr2Btv)this).item.GetHashCode(comp));
                    case 47:
                        return HashMix(47, ((UtyTup2Btv)this).item.GetHashCode(comp));
                    case 48:
                        return HashMix(48, ((UtyBtv2Nat)this).item.GetHashCode(comp));
                    case 49:
                        return HashMix(49, ((UtyBtv2Int)this).item.GetHashCode(comp));
                    case 50:
                        return HashMix(50, ((UtyNat2Int)this).item.GetHashCode(comp));
                    case 51:
                        return HashMix(51, ((UtyNat2Real)this).item.GetHashCode(comp));
                    case 52:
                        return HashMix(52, ((UtyInt2Real)this).item.GetHashCode(comp));
                    case 53:
                        {
                            var exists = ((UtyExists)this).item;
                            // Three parts are folded left to right: Item1 is combined with Item2,
                            // and that result is combined with Item3; UtyForall and UtyAny below
                            // use the same fold.
                            return HashMix(53, HashCombine(HashCombine(exists.Item1.GetHashCode(comp), exists.Item2.GetHashCode(comp)), exists.Item3.GetHashCode(comp)));
                        }
                    case 54:
                        {
                            var forall = ((UtyForall)this).item;
                            return HashMix(54, HashCombine(HashCombine(forall.Item1.GetHashCode(comp), forall.Item2.GetHashCode(comp)), forall.Item3.GetHashCode(comp)));
                        }
                    case 55:
                        {
                            var any = ((UtyAny)this).item;
                            return HashMix(55, HashCombine(HashCombine(any.Item1.GetHashCode(comp), any.Item2.GetHashCode(comp)), any.Item3.GetHashCode(comp)));
                        }
                    case 56:
                        return HashMix(56, ((UtySizeOf)this).item.GetHashCode(comp));
                    case 57:
                        // Payloads of a QName plus three expressions go through HashBoundQuad,
                        // which pairs the parts rather than folding them left to right.
                        return HashMix(57, HashBoundQuad(((UtyListConj)this).item, comp));
                    case 58:
                        return HashMix(58, HashBoundQuad(((UtyListDisj)this).item, comp));
                    case 59:
                        return HashMix(59, HashBoundQuad(((UtyListSum)this).item, comp));
                    case 60:
                        return HashMix(60, ((UtyNext)this).item.GetHashCode(comp));
                    case 61:
                        return HashMix(61, ((UtyAlways)this).item.GetHashCode(comp));
                    case 62:
                        return HashMix(62, ((UtyEventual)this).item.GetHashCode(comp));
                    case 63:
                        return HashMix(63, HashExprPair(((UtyStrongUntil)this).item, comp));
                    case 64:
                        return HashMix(64, HashExprPair(((UtyStrongBefore)this).item, comp));
                    case 65:
                        return HashMix(65, HashExprPair(((UtyStrongWhen)this).item, comp));
                    case 66:
                        return HashMix(66, HashExprPair(((UtyWeakUntil)this).item, comp));
                    case 67:
                        return HashMix(67, HashExprPair(((UtyWeakBefore)this).item, comp));
                    case 68:
                        return HashMix(68, HashExprPair(((UtyWeakWhen)this).item, comp));
                    case 69:
                        return HashMix(69, ((UtyPastAlways)this).item.GetHashCode(comp));
                    case 70:
                        return HashMix(70, ((UtyPastEventual)this).item.GetHashCode(comp));
                    case 71:
                        return HashMix(71, ((UtyPastStrongNext)this).item.GetHashCode(comp));
                    case 72:
                        return HashMix(72, HashExprPair(((UtyPastStrongUntil)this).item, comp));
                    case 73:
                        return HashMix(73, HashExprPair(((UtyPastStrongBefore)this).item, comp));
                    case 74:
                        return HashMix(74, HashExprPair(((UtyPastStrongWhen)this).item, comp));
                    case 75:
                        return HashMix(75, ((UtyPastWeakNext)this).item.GetHashCode(comp));
                    case 76:
                        return HashMix(76, HashExprPair(((UtyPastWeakUntil)this).item, comp));
                    case 77:
                        return HashMix(77, HashExprPair(((UtyPastWeakBefore)this).item, comp));
                    case 78:
                        return HashMix(78, HashExprPair(((UtyPastWeakWhen)this).item, comp));
                    case 79:
                        return HashMix(79, ((UtyExistsPath)this).item.GetHashCode(comp));
                    case 80:
                        return HashMix(80, ((UtyForallPath)this).item.GetHashCode(comp));
                    case 81:
                        return HashMix(81, ((UtyEX)this).item.GetHashCode(comp));
                    case 82:
                        return HashMix(82, ((UtyAX)this).item.GetHashCode(comp));
                    case 83:
                        return HashMix(83, ((UtyEY)this).item.GetHashCode(comp));
                    case 84:
                        return HashMix(84, ((UtyAY)this).item.GetHashCode(comp));
                    case 85:
                        {
                            UtyFixEqus utyFixEqus = (UtyFixEqus)this;
                            // Same two-step shape as the case-28 branch: item2 is mixed with the
                            // tag first, then item1 is mixed in using that result as the seed.
                            return HashMix(HashMix(85, utyFixEqus.item2.GetHashCode(comp)), utyFixEqus.item1.GetHashCode(comp));
                        }
                    case 86:
                        return HashMix(86, HashExprPair(((UtyConcat)this).item, comp));
                    case 87:
                        return HashMix(87, ((UtyFiniteStar)this).item.GetHashCode(comp));
                    case 88:
                        return HashMix(88, ((UtyOmegaStar)this).item.GetHashCode(comp));
                    // Any tag not listed, including the tags below 5, hashes to the raw tag value
                    // with no payload contribution.
                    default:
                        return this._tag;
                }
            }

            /// <summary>
            /// Mixes a payload hash into a seed; every branch uses it with the tag as seed, and the
            /// case-28 and case-85 branches feed one result back in as the next seed.
            /// </summary>
            private static int HashMix(int seed, int hash)
            {
                // Worked example: HashMix(5, 100) gives seed<<6 = 320 and seed>>2 = 1, so 100 +
                // 321 = 421, and adding the constant yields -1640531106. The additions can
                // overflow, and in C#'s default unchecked context they wrap instead of throwing.
                return -1640531527 + (hash + ((seed << 6) + (seed >> 2)));
            }

            /// <summary>
            /// Order-sensitive merge of two hashes, used by all three tuple helpers and by the
            /// inline multi-part cases.
            /// </summary>
            private static int HashCombine(int first, int second)
            {
                // Multiplies first by 33 through a shift and an add, then XORs in second. For
                // example, HashCombine(3, 7) is 99 ^ 7 = 100, while HashCombine(7, 3) is 231 ^ 3 =
                // 228.
                return ((first << 5) + first) ^ second;
            }

            /// <summary>
            /// Both operands are UtyExpr, so this calls GetHashCode(comp) on each child, and
            /// hashing recurses down both subtrees.
            /// </summary>
            private static int HashExprPair(Tuple<UtyExpr, UtyExpr> pair, IEqualityComparer comp)
            {
                return HashCombine(pair.Item1.GetHashCode(comp), pair.Item2.GetHashCode(comp));
            }

            /// <summary>
            /// Left fold over three expressions, used for UtySegment and UtyITE.
            /// </summary>
            private static int HashExprTriple(Tuple<UtyExpr, UtyExpr, UtyExpr> triple, IEqualityComparer comp)
            {
                // The first two parts are merged before the third, so for parts a, b, c the result
                // is HashCombine(HashCombine(a, b), c).
                int head = HashCombine(triple.Item1.GetHashCode(comp), triple.Item2.GetHashCode(comp));
                return HashCombine(head, triple.Item3.GetHashCode(comp));
            }

            /// <summary>
            /// Hashes a QName and three expressions, used by the list conjunction, disjunction and
            /// sum cases.
            /// </summary>
            private static int HashBoundQuad(Tuple<QName, UtyExpr, UtyExpr, UtyExpr> quad, IEqualityComparer comp)
            {
                // The first two parts and the last two parts are combined as separate pairs,
                // giving HashCombine(HashCombine(1, 2), HashCombine(3, 4)) rather than the left
                // fold used in HashExprTriple.
                int head = HashCombine(quad.Item1.GetHashCode(comp), quad.Item2.GetHashCode(comp));
                int tail = HashCombine(quad.Item3.GetHashCode(comp), quad.Item4.GetHashCode(comp));
                // Merging the two pair hashes keeps the result sensitive to which half each part
                // came from.
                return HashCombine(head, tail);
            }
        }
    }
}
