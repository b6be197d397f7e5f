/*
 * Defines an F#-style union of leaf and node cases over bit lists, together with its ordering.
 * Values are built through NewChCh96Leaf and NewChCh96Node, and Tag and the Is properties tell the
 * cases apart. CompareTo orders trees first by case and then by contents, using F#'s generic
 * comparer on the bit lists.
 */
using System;
using System.Collections;
using static Cyvenia.Core.Expressions;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Cyvenia.Transform
{
    using Nat = FSharpList<BoolExpr>;

    public static partial class CircuitSynthesis
    {
        // ====================================================================
        #region ChCh96Tree
        // ====================================================================

        /// <summary>
        /// A binary tree of bit lists: a leaf holds one list, a node holds three lists and two subtrees.
        /// </summary>
        [Serializable]
        internal abstract partial class ChCh96Tree : IEquatable<ChCh96Tree>, IStructuralEquatable, IComparable<ChCh96Tree>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// The internal constructor limits the cases to subclasses inside this assembly.
            /// </summary>
            internal ChCh96Tree() { }

            internal static ChCh96Tree NewChCh96Leaf(Nat item) => new ChCh96Leaf(item);

            internal bool IsChCh96Leaf => this is ChCh96Leaf;

            internal static ChCh96Tree NewChCh96Node(Nat item1, Nat item2, Nat item3, ChCh96Tree item4, ChCh96Tree item5)
                => new ChCh96Node(item1, item2, item3, item4, item5);

            internal bool IsChCh96Node => this is ChCh96Node;

            /// <summary>
            /// Leaves get 0 and nodes get 1; CompareTo relies on this so that every leaf sorts
            /// before every node.
            /// </summary>
            internal int Tag => this is ChCh96Node ? 1 : 0;

            /// <summary>
            /// %+A prints the value in F# structured form, showing the case and its contents.
            /// </summary>
            public override string ToString()
                => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ChCh96Tree, string>>(
                    new PrintfFormat<FSharpFunc<ChCh96Tree, string>, Unit, string, string, ChCh96Tree>("%+A")).Invoke(this);

            public int CompareTo(ChCh96Tree obj)
            {
                // A null argument sorts before any tree.
                if (obj == null) return 1;

                int thisTag = Tag;
                int objTag = obj.Tag;
                // Example: comparing a leaf (0) with a node (1) returns -1.
                if (thisTag != objTag) return thisTag - objTag;

                IComparer comparer = LanguagePrimitives.GenericComparer;
                // Both sides have the same tag at this point, so the cast of obj matches this
                // case.
                if (this is ChCh96Leaf leaf)
                    return leaf.item.CompareTo(((ChCh96Leaf)obj).item, comparer);

                var node = (ChCh96Node)this;
                var other = (ChCh96Node)obj;
                int result = node.item1.CompareTo(other.item1, comparer);
                if (result != 0) return result;
                // Only the first list is compared here; on a tie, the rest of the node is left to
                // CompareNodeTail.
                return CompareNodeTail(node, other, null);
            }

            /// <summary>
            /// A null object casts to null and yields 1, while an object that is not a tree makes
            /// the cast throw InvalidCastException.
            /// </summary>
            public int CompareTo(object obj) => CompareTo((ChCh96Tree)obj);
        }
        #endregion
        // ====================================================================
    }
}
