/*
 * Builds the arithmetic cases of the AbacusInstr union. Each static New method passes its three
 * int operands to a matching case object. Each Is property tells a case apart by comparing Tag
 * with a fixed number from 0 to 9.
 */
using System;

namespace Cyvenia.MiniC
{
    public static partial class Types
    {
        [Serializable]
        public partial class AbacusInstr
        {
            /// <summary>
            /// The case number is set once in the constructor and, being readonly, never changes
            /// after construction.
            /// </summary>
            internal readonly int _tag;

            /// <summary>
            /// A single shared instance built with case 35 is created once and reused, so every use
            /// refers to the same object.
            /// </summary>
            internal static readonly AbacusInstr _unique_AbcSync = new AbacusInstr(35);

            /// <summary>
            /// The constructor is internal, so only this assembly can create instances. It stores
            /// the tag unchecked, so any int is accepted.
            /// </summary>
            internal AbacusInstr(int _tag)
            {
                this._tag = _tag;
            }

            /// <summary>
            /// Operands pass in order to the AbcAdd constructor with no checks here, so zero or
            /// negative values go through as given.
            /// </summary>
            public static AbacusInstr NewAbcAdd(int item1, int item2, int item3)
            {
                return new AbcAdd(item1, item2, item3);
            }

            public bool IsAbcAdd
            {
                // This is true only when Tag equals 0. An instance with Tag 1 gives false here but
                // true from IsAbcAddU.
                get { return Tag == 0; }
            }

            public static AbacusInstr NewAbcAddU(int item1, int item2, int item3)
            {
                return new AbcAddU(item1, item2, item3);
            }

            public bool IsAbcAddU
            {
                get { return Tag == 1; }
            }

            public static AbacusInstr NewAbcAddI(int item1, int item2, int item3)
            {
                return new AbcAddI(item1, item2, item3);
            }

            public bool IsAbcAddI
            {
                get { return Tag == 2; }
            }

            public static AbacusInstr NewAbcAddIU(int item1, int item2, int item3)
            {
                return new AbcAddIU(item1, item2, item3);
            }

            public bool IsAbcAddIU
            {
                get { return Tag == 3; }
            }

            public static AbacusInstr NewAbcSub(int item1, int item2, int item3)
            {
                return new AbcSub(item1, item2, item3);
            }

            public bool IsAbcSub
            {
                get { return Tag == 4; }
            }

            public static AbacusInstr NewAbcSubU(int item1, int item2, int item3)
            {
                return new AbcSubU(item1, item2, item3);
            }

            public bool IsAbcSubU
            {
                get { return Tag == 5; }
            }

            public static AbacusInstr NewAbcSubI(int item1, int item2, int item3)
            {
                return new AbcSubI(item1, item2, item3);
            }

            public bool IsAbcSubI
            {
                get { return Tag == 6; }
            }

            public static AbacusInstr NewAbcSubIU(int item1, int item2, int item3)
            {
                return new AbcSubIU(item1, item2, item3);
            }

            public bool IsAbcSubIU
            {
                get { return Tag == 7; }
            }

            public static AbacusInstr NewAbcMul(int item1, int item2, int item3)
            {
                return new AbcMul(item1, item2, item3);
            }

            public bool IsAbcMul
            {
                get { return Tag == 8; }
            }

            public static AbacusInstr NewAbcMulU(int item1, int item2, int item3)
            {
                return new AbcMulU(item1, item2, item3);
            }

            public bool IsAbcMulU
            {
                // Tags 10 through 35 fail every Is property in this part, so each of them returns
                // false.
                get { return Tag == 9; }
            }
        }
    }
}
