/*
 * Adds debugger support to the real-valued cases of Expressions.RealExpr. RealTupAcc keeps a
 * TupExpr and an int in readonly fields hidden from the debugger, and a proxy type and a display
 * method decide how the debugger shows it. Each View class, and RealArrAccParts, wraps one
 * expression node given to its constructor, hides that reference, and exposes the node's internal
 * fields as public read-only properties, so a debugger window lists only the operands. The views
 * read those internal fields directly, so they compile only while the field names in the node
 * classes stay as they are.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using static Cyvenia.Core.Names;

namespace Cyvenia.Core
{
    /// <summary>
    /// Datatype for expressions.
    /// </summary>
    public static partial class Expressions
    {
        public abstract partial class RealExpr
        {
            public partial class RealArrAcc : RealExpr
            {
                /// <summary>
                /// Returns the NatExpr stored in item2; there is no setter, so callers always see
                /// the value fixed when the node was built.
                /// </summary>
                public NatExpr Item2
                {
                    get { return item2; }
                }
            }

            /// <summary>
            /// Serializable lets the node take part in runtime serialization. The proxy replaces
            /// the default field listing in debugger windows, and the one-line display comes from
            /// __DebugDisplay, with nq dropping the surrounding quotes.
            /// </summary>
            [Serializable]
            [DebuggerTypeProxy(typeof(RealTupAccParts))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class RealTupAcc : RealExpr
            {
                /// <summary>
                /// Hidden from debugger browsing, so the proxy's properties are what a maintainer
                /// sees; readonly means only the constructor can set it.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly TupExpr item1;

                /// <summary>
                /// No range check is made here or in the constructor, so any int, including a
                /// negative one, is stored as given.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly int item2;

                /// <summary>
                /// Internal, so only code in this assembly can build the node; every RealTupAcc
                /// passes the same constant to the RealExpr base constructor.
                /// </summary>
                internal RealTupAcc(TupExpr item1, int item2) : base(18)
                {
                    this.item1 = item1;
                    this.item2 = item2;
                }

                /// <summary>
                /// Read-only accessors for the two constructor arguments, returned without any
                /// check or conversion.
                /// </summary>
                public TupExpr Item1
                {
                    get { return item1; }
                }

                public int Item2
                {
                    get { return item2; }
                }
            }

            /// <summary>
            /// Debugger view of a RealVar that shows its QName. Its only constructor takes the node
            /// itself, which is the shape the debugger needs to build a type proxy.
            /// </summary>
            internal class RealVarView
            {
                /// <summary>
                /// Hidden so only Item appears; no null check is made, so a view built on null
                /// throws NullReferenceException when Item is read.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal RealVar _obj;

                public RealVarView(RealVar obj)
                {
                    _obj = obj;
                }

                public QName Item
                {
                    get { return _obj.item; }
                }
            }

            /// <summary>
            /// Shows the double held by a RealConst, exactly as stored, with no formatting or
            /// rounding.
            /// </summary>
            internal class RealConstView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal RealConst _obj;

                public RealConstView(RealConst obj)
                {
                    _obj = obj;
                }

                public double Item
                {
                    get { return _obj.item; }
                }
            }

            /// <summary>
            /// Shows the NatExpr operand that a RealOfNat node converts to a real expression.
            /// </summary>
            internal class RealOfNatView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal RealOfNat _obj;

                public RealOfNatView(RealOfNat obj)
                {
                    _obj = obj;
                }

                public NatExpr Item
                {
                    get { return _obj.item; }
                }
            }

            /// <summary>
            /// Same pattern as RealOfNatView, but the wrapped operand is an IntExpr.
            /// </summary>
            internal class RealOfIntView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal RealOfInt _obj;

                public RealOfIntView(RealOfInt obj)
                {
                    _obj = obj;
                }

                public IntExpr Item
                {
                    get { return _obj.item; }
                }
            }

            /// <summary>
            /// The binary views for RealAdd, RealSub, RealMul and RealDiv share one layout: Item1
            /// and Item2 return the node's item1 and item2 in the order they were stored, with
            /// nothing evaluated.
            /// </summary>
            internal class RealAddView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal RealAdd _obj;

                public RealAddView(RealAdd obj)
                {
                    _obj = obj;
                }

                public RealExpr Item1
                {
                    get { return _obj.item1; }
                }

                public RealExpr Item2
                {
                    get { return _obj.item2; }
                }
            }

            internal class RealSubView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal RealSub _obj;

                public RealSubView(RealSub obj)
                {
                    _obj = obj;
                }

                public RealExpr Item1
                {
                    get { return _obj.item1; }
                }

                public RealExpr Item2
                {
                    get { return _obj.item2; }
                }
            }

            internal class RealMulView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal RealMul _obj;

                public RealMulView(RealMul obj)
                {
                    _obj = obj;
                }

                public RealExpr Item1
                {
                    get { return _obj.item1; }
                }

                public RealExpr Item2
                {
                    get { return _obj.item2; }
                }
            }

            internal class RealDivView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal RealDiv _obj;

                public RealDivView(RealDiv obj)
                {
                    _obj = obj;
                }

                public RealExpr Item1
                {
                    get { return _obj.item1; }
                }

                public RealExpr Item2
                {
                    get { return _obj.item2; }
                }
            }

            /// <summary>
            /// Single-operand view: Item returns the one RealExpr stored in the RealDrv node.
            /// </summary>
            internal class RealDrvView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal RealDrv _obj;

                public RealDrvView(RealDrv obj)
                {
                    _obj = obj;
                }

                public RealExpr Item
                {
                    get { return _obj.item; }
                }
            }

            /// <summary>
            /// The same single-operand layout is used for RealSin and RealCos.
            /// </summary>
            internal class RealSinView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal RealSin _obj;

                public RealSinView(RealSin obj)
                {
                    _obj = obj;
                }

                public RealExpr Item
                {
                    get { return _obj.item; }
                }
            }

            internal class RealCosView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal RealCos _obj;

                public RealCosView(RealCos obj)
                {
                    _obj = obj;
                }

                public RealExpr Item
                {
                    get { return _obj.item; }
                }
            }

            /// <summary>
            /// RealExp holds two RealExpr operands, so it gets the two-property layout of the
            /// arithmetic views and not the single Item of the other function views.
            /// </summary>
            internal class RealExpView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal RealExp _obj;

                public RealExpView(RealExp obj)
                {
                    _obj = obj;
                }

                public RealExpr Item1
                {
                    get { return _obj.item1; }
                }

                public RealExpr Item2
                {
                    get { return _obj.item2; }
                }
            }

            /// <summary>
            /// Single-operand view over the RealExpr held by RealLog2.
            /// </summary>
            internal class RealLog2View
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal RealLog2 _obj;

                public RealLog2View(RealLog2 obj)
                {
                    _obj = obj;
                }

                public RealExpr Item
                {
                    get { return _obj.item; }
                }
            }

            /// <summary>
            /// Three parts, in the order stored: a BoolExpr condition in Item1, then two RealExpr
            /// branches in Item2 and Item3.
            /// </summary>
            internal class RealIteView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal RealIte _obj;

                public RealIteView(RealIte obj)
                {
                    _obj = obj;
                }

                public BoolExpr Item1
                {
                    get { return _obj.item1; }
                }

                public RealExpr Item2
                {
                    get { return _obj.item2; }
                }

                public RealExpr Item3
                {
                    get { return _obj.item3; }
                }
            }

            /// <summary>
            /// Item1 is an F# list of (BoolExpr, RealExpr) pairs and Item2 is one more RealExpr
            /// kept apart from that list, so even an empty list still leaves Item2 to show. F#
            /// lists are immutable, so inspecting them cannot change the node.
            /// </summary>
            internal class RealCaseView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal RealCase _obj;

                public RealCaseView(RealCase obj)
                {
                    _obj = obj;
                }

                public FSharpList<Tuple<BoolExpr, RealExpr>> Item1
                {
                    get { return _obj.item1; }
                }

                public RealExpr Item2
                {
                    get { return _obj.item2; }
                }
            }

            /// <summary>
            /// Single-operand view over the RealExpr held by RealNext.
            /// </summary>
            internal class RealNextView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal RealNext _obj;

                public RealNextView(RealNext obj)
                {
                    _obj = obj;
                }

                public RealExpr Item
                {
                    get { return _obj.item; }
                }
            }

            /// <summary>
            /// Single-operand view over the RealExpr held by RealCont.
            /// </summary>
            internal class RealContView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal RealCont _obj;

                public RealContView(RealCont obj)
                {
                    _obj = obj;
                }

                public RealExpr Item
                {
                    get { return _obj.item; }
                }
            }

            internal partial class RealArrAccParts
            {
                /// <summary>
                /// Holds the RealArrAcc being inspected, hidden from browsing like the _obj fields
                /// of the View classes, so the debugger lists only the members exposed for its
                /// parts.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal RealArrAcc _obj;

                public RealArrAccParts(RealArrAcc obj)
                {
                    _obj = obj;
                }
            }
        }
    }
}
