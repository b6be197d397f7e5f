/*
 * Defines three CircuitGate cases: one with four BoolExpr operands, and two that pair a BoolExpr
 * with two FSharpList<BoolExpr> operands. It also defines small wrapper classes that expose the
 * internal fields of other gate cases as read-only properties. Each gate sets its inputs once,
 * through an internal constructor, into readonly fields that are never reassigned afterward. The
 * wrappers read those fields straight from the object they hold.
 */
using System.Diagnostics;
using static Cyvenia.Core.Expressions;
using Cyvenia.Transform;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace Cyvenia.Transform
{
  public static partial class CircuitSynthesis
  {
    public abstract partial class CircuitGate
    {
      /// <summary>
      /// The debugger displays this gate through PGView instead of its raw fields. This has no
      /// effect on runtime behavior.
      /// </summary>
      [DebuggerTypeProxy(typeof(PGView))]
      public class PropagateGate : CircuitGate
      {
        internal readonly BoolExpr item1, item2, item3, item4;
        /// <summary>
        /// Passes 12 to the CircuitGate constructor. The two list-based gates below pass 13 and 14,
        /// so each case in this file hands the base a different integer.
        /// </summary>
        internal PropagateGate(BoolExpr item1, BoolExpr item2, BoolExpr item3, BoolExpr item4) : base(12) { this.item1 = item1; this.item2 = item2; this.item3 = item3; this.item4 = item4; }
        public BoolExpr Item1 { get { return item1; } }
        public BoolExpr Item2 { get { return item2; } }
        public BoolExpr Item3 { get { return item3; } }
        public BoolExpr Item4 { get { return item4; } }
      }

      [DebuggerTypeProxy(typeof(MuxView))]
      public class MultiplexerGate : CircuitGate
      {
        internal readonly BoolExpr item1;
        /// <summary>
        /// One declaration covers both lists, so both are readonly FSharpList&lt;BoolExpr&gt;. The
        /// constructor does not compare their lengths.
        /// </summary>
        internal readonly FSharpList<BoolExpr> item2, item3;
        internal MultiplexerGate(BoolExpr item1, FSharpList<BoolExpr> item2, FSharpList<BoolExpr> item3) : base(13) { this.item1 = item1; this.item2 = item2; this.item3 = item3; }
        public BoolExpr Item1 { get { return item1; } }
        public FSharpList<BoolExpr> Item2 { get { return item2; } }
        public FSharpList<BoolExpr> Item3 { get { return item3; } }
      }

      [DebuggerTypeProxy(typeof(SwitchView))]
      public class SwitchGate : CircuitGate
      {
        internal readonly BoolExpr item1;
        internal readonly FSharpList<BoolExpr> item2, item3;
        /// <summary>
        /// Has the same field layout as MultiplexerGate and differs only in the integer passed to
        /// the base and in its debugger view. Code that tells the two apart must check the type or
        /// that integer, not the fields.
        /// </summary>
        internal SwitchGate(BoolExpr item1, FSharpList<BoolExpr> item2, FSharpList<BoolExpr> item3) : base(14) { this.item1 = item1; this.item2 = item2; this.item3 = item3; }
        public BoolExpr Item1 { get { return item1; } }
        public FSharpList<BoolExpr> Item2 { get { return item2; } }
        public FSharpList<BoolExpr> Item3 { get { return item3; } }
      }

      internal class NotDebugView
      {
        /// <summary>
        /// Holds a reference to the gate rather than copies of its operands, so Item returns
        /// whatever the wrapped NOT stores.
        /// </summary>
        internal NOT _obj;
        public NotDebugView(NOT obj) { _obj = obj; }
        public BoolExpr Item { get { return _obj.item; } }
      }

      internal class AndDebugView
      {
        internal AND _obj;
        public AndDebugView(AND obj) { _obj = obj; }
        public BoolExpr Item1 { get { return _obj.item1; } }
        public BoolExpr Item2 { get { return _obj.item2; } }
      }

      internal class XorDebugView
      {
        internal XOR _obj;
        public XorDebugView(XOR obj) { _obj = obj; }
        public BoolExpr Item1 { get { return _obj.item1; } }
        public BoolExpr Item2 { get { return _obj.item2; } }
      }

      internal class OrDebugView
      {
        internal OR _obj;
        public OrDebugView(OR obj) { _obj = obj; }
        public BoolExpr Item1 { get { return _obj.item1; } }
        public BoolExpr Item2 { get { return _obj.item2; } }
      }

      internal class HalfAdderDebugView
      {
        /// <summary>
        /// The half- and full-adder views differ only in operand count: two BoolExpr inputs versus
        /// three.
        /// </summary>
        internal HalfAdderGate _obj;
        public HalfAdderDebugView(HalfAdderGate obj) { _obj = obj; }
        public BoolExpr Item1 { get { return _obj.item1; } }
        public BoolExpr Item2 { get { return _obj.item2; } }
      }

      internal class FullAdderDebugView
      {
        internal FullAdderGate _obj;
        public FullAdderDebugView(FullAdderGate obj) { _obj = obj; }
        public BoolExpr Item1 { get { return _obj.item1; } }
        public BoolExpr Item2 { get { return _obj.item2; } }
        public BoolExpr Item3 { get { return _obj.item3; } }
      }

      internal class BvNotDebugView
      {
        internal BvNOT _obj;
        public BvNotDebugView(BvNOT obj) { _obj = obj; }
        /// <summary>
        /// Returns the gate's operand list itself, not a new list built from it.
        /// </summary>
        public FSharpList<BoolExpr> Item { get { return _obj.item; } }
      }

      internal class BvAndDebugView
      {
        internal BvAND _obj;
        public BvAndDebugView(BvAND obj) { _obj = obj; }
        public FSharpList<BoolExpr> Item1 { get { return _obj.item1; } }
        public FSharpList<BoolExpr> Item2 { get { return _obj.item2; } }
      }

      internal class BvXorDebugView
      {
        internal BvXOR _obj;
        public BvXorDebugView(BvXOR obj) { _obj = obj; }
        public FSharpList<BoolExpr> Item1 { get { return _obj.item1; } }
        public FSharpList<BoolExpr> Item2 { get { return _obj.item2; } }
      }

      internal partial class BvOrView
      {
        internal BvOR _obj;
        /// <summary>
        /// Keeps the BvOR passed in and exposes only its first operand list, through Item1.
        /// </summary>
        public BvOrView(BvOR obj) { _obj = obj; }
        public FSharpList<BoolExpr> Item1 { get { return _obj.item1; } }
      }
    }
  }
}
