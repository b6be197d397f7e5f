/*
 * Defines the gate node types of CircuitGate that carry operands. Scalar gates take single
 * BoolExpr operands and bitvector gates take FSharpList<BoolExpr> operands. Each gate stores its
 * operands in readonly fields set once by an internal constructor, so only code in this assembly
 * can build one, and it never changes afterwards. Read-only ItemN properties expose the operands
 * in constructor argument order. Each constructor here passes its own integer, from 2 to 11, to
 * the CircuitGate base constructor, and no two of these gates share a value.
 */
using static Cyvenia.Core.Expressions;
using Microsoft.FSharp.Collections;

namespace Cyvenia.Transform;

public static partial class CircuitSynthesis
{
    public abstract partial class CircuitGate
    {
        // ------------------------------------------------------------------ //
        // Scalar gates
        // ------------------------------------------------------------------ //

        public partial class AND : CircuitGate
        {
            /// <summary>
            /// AND gives the same Item1/Item2 accessor shape as the other two-operand gates,
            /// returning the item1 and item2 fields.
            /// </summary>
            public BoolExpr Item1 => item1;

            public BoolExpr Item2 => item2;
        }

        public class XOR : CircuitGate
        {
            internal readonly BoolExpr item1;
            internal readonly BoolExpr item2;

            /// <summary>
            /// The constructor stores both references exactly as given, with no null check, and
            /// base(2) gives CircuitGate this gate's own integer.
            /// </summary>
            internal XOR(BoolExpr item1, BoolExpr item2) : base(2)
            {
                this.item1 = item1;
                this.item2 = item2;
            }

            public BoolExpr Item1 => item1;

            public BoolExpr Item2 => item2;
        }

        public class OR : CircuitGate
        {
            internal readonly BoolExpr item1;
            internal readonly BoolExpr item2;

            /// <summary>
            /// OR has the same shape as XOR; only the integer passed to the base constructor, 3,
            /// tells the two types apart at that level.
            /// </summary>
            internal OR(BoolExpr item1, BoolExpr item2) : base(3)
            {
                this.item1 = item1;
                this.item2 = item2;
            }

            public BoolExpr Item1 => item1;

            public BoolExpr Item2 => item2;
        }

        public class HalfAdderGate : CircuitGate
        {
            internal readonly BoolExpr item1;
            internal readonly BoolExpr item2;

            /// <summary>
            /// HalfAdderGate takes two operands, one fewer than FullAdderGate below.
            /// </summary>
            internal HalfAdderGate(BoolExpr item1, BoolExpr item2) : base(4)
            {
                this.item1 = item1;
                this.item2 = item2;
            }

            public BoolExpr Item1 => item1;

            public BoolExpr Item2 => item2;
        }

        public class FullAdderGate : CircuitGate
        {
            internal readonly BoolExpr item1;
            internal readonly BoolExpr item2;
            internal readonly BoolExpr item3;

            /// <summary>
            /// The fields are assigned in argument order, so Item1, Item2 and Item3 return the
            /// first, second and third constructor arguments.
            /// </summary>
            internal FullAdderGate(BoolExpr item1, BoolExpr item2, BoolExpr item3) : base(5)
            {
                this.item1 = item1;
                this.item2 = item2;
                this.item3 = item3;
            }

            public BoolExpr Item1 => item1;

            public BoolExpr Item2 => item2;

            public BoolExpr Item3 => item3;
        }

        // ------------------------------------------------------------------ //
        // Bitvector gates
        // ------------------------------------------------------------------ //

        public class BvNOT : CircuitGate
        {
            /// <summary>
            /// BvNOT is the only gate here with one operand, held in item and exposed as Item
            /// rather than Item1.
            /// </summary>
            internal readonly FSharpList<BoolExpr> item;

            internal BvNOT(FSharpList<BoolExpr> item) : base(6)
            {
                this.item = item;
            }

            public FSharpList<BoolExpr> Item => item;
        }

        public class BvAND : CircuitGate
        {
            internal readonly FSharpList<BoolExpr> item1;
            internal readonly FSharpList<BoolExpr> item2;

            /// <summary>
            /// Both lists are stored as given and their lengths are not compared, so any agreement
            /// in width between them rests with the caller.
            /// </summary>
            internal BvAND(FSharpList<BoolExpr> item1, FSharpList<BoolExpr> item2) : base(7)
            {
                this.item1 = item1;
                this.item2 = item2;
            }

            public FSharpList<BoolExpr> Item1 => item1;

            public FSharpList<BoolExpr> Item2 => item2;
        }

        public class BvXOR : CircuitGate
        {
            internal readonly FSharpList<BoolExpr> item1;
            internal readonly FSharpList<BoolExpr> item2;

            internal BvXOR(FSharpList<BoolExpr> item1, FSharpList<BoolExpr> item2) : base(8)
            {
                this.item1 = item1;
                this.item2 = item2;
            }

            public FSharpList<BoolExpr> Item1 => item1;

            public FSharpList<BoolExpr> Item2 => item2;
        }

        public class BvOR : CircuitGate
        {
            internal readonly FSharpList<BoolExpr> item1;
            internal readonly FSharpList<BoolExpr> item2;

            internal BvOR(FSharpList<BoolExpr> item1, FSharpList<BoolExpr> item2) : base(9)
            {
                this.item1 = item1;
                this.item2 = item2;
            }

            public FSharpList<BoolExpr> Item1 => item1;

            public FSharpList<BoolExpr> Item2 => item2;
        }

        public class BvHA : CircuitGate
        {
            internal readonly FSharpList<BoolExpr> item1;
            internal readonly FSharpList<BoolExpr> item2;

            /// <summary>
            /// BvHA mirrors HalfAdderGate but takes lists of BoolExpr instead of single operands.
            /// </summary>
            internal BvHA(FSharpList<BoolExpr> item1, FSharpList<BoolExpr> item2) : base(10)
            {
                this.item1 = item1;
                this.item2 = item2;
            }

            public FSharpList<BoolExpr> Item1 => item1;

            public FSharpList<BoolExpr> Item2 => item2;
        }

        public class BvFA : CircuitGate
        {
            internal readonly FSharpList<BoolExpr> item1;
            internal readonly FSharpList<BoolExpr> item2;
            /// <summary>
            /// Unlike the two list operands, BvFA's third operand is a single BoolExpr, one value
            /// for the whole gate rather than one per list element.
            /// </summary>
            internal readonly BoolExpr item3;

            internal BvFA(FSharpList<BoolExpr> item1, FSharpList<BoolExpr> item2, BoolExpr item3) : base(11)
            {
                this.item1 = item1;
                this.item2 = item2;
                this.item3 = item3;
            }

            public FSharpList<BoolExpr> Item1 => item1;

            public FSharpList<BoolExpr> Item2 => item2;

            /// <summary>
            /// Item1 and Item2 return the stored lists directly, which is sound because FSharpList
            /// is immutable.
            /// </summary>
            public BoolExpr Item3 => item3;
        }
    }
}
