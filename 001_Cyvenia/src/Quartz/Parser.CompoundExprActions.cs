/*
 * Turns the values of already-reduced grammar symbols into UtyExpr syntax-tree nodes for compound
 * expressions, one small function object per production. Each rule class is an FSharpFunc from
 * IParseState to Object. Its Invoke reads the needed right-hand-side values by position with
 * GetInput, casts each to the type that production yields, and returns the new node boxed as
 * Object. Positions that hold only keywords or punctuation are skipped, so each GetInput index
 * must match where that symbol sits in its production. Three unwrap functions turn option-wrapped
 * elements into plain expressions before the array, tuple and apply rules build their lists. Each
 * class keeps one shared Instance, created in its static constructor.
 */
using System;
using FSharp.Text.Lexing;
using FSharp.Text.Parsing;
using System.Numerics;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using static Cyvenia.Core.Names;

namespace Cyvenia.Quartz
{
  using static UtyExprs;

  public static partial class Parser
  {
    /// <summary>
    /// Builds a segment node from a list operand at position 1 and an index at position 4. The
    /// middle child is not parsed but synthesized as size(list) minus one.
    /// </summary>
    [Serializable]
    internal sealed class SegmentRule : FSharpFunc<IParseState,Object> {
        [System.Diagnostics.DebuggerNonUserCode]
        internal SegmentRule() {}
        public override Object Invoke(IParseState parseState) {
            // The same list node object is used twice: once as the segment's source and once
            // inside the synthesized size expression, so both children refer to one subtree.
            UtyExprs.UtyExpr list = ((UtyExprs.UtyExpr)(parseState.GetInput(1)));
// The natural constant is a one-element bit list whose only bit is set, which is 1. For a list of
// length 5, the middle child evaluates to 5 - 1 = 4, giving the triple (list, 4, idx) in that
// order.
UtyExprs.UtyExpr idx = ((UtyExprs.UtyExpr)(parseState.GetInput(4))); return UtyExprs.UtyExpr.NewUtySegment(new Tuple<UtyExprs.UtyExpr, UtyExprs.UtyExpr, UtyExprs.UtyExpr>(list, UtyExprs.UtyExpr.NewUtySub(new Tuple<UtyExprs.UtyExpr, UtyExprs.UtyExpr>(UtyExprs.UtyExpr.NewUtySizeOf(list), UtyExprs.UtyExpr.NewUtyNatConst(FSharpList<bool>.Cons(true, FSharpList<bool>.Empty)))), idx)); 

        }
        /// <summary>
        /// Shared singleton that the parser tables can hand out for this production. Invoke keeps
        /// no per-call state, so one object serves every reduction.
        /// </summary>
        internal static readonly Parser.SegmentRule Instance;
        /// <summary>
        /// Runs once before first use, so Instance is never null when a reduction reads it.
        /// </summary>
        static SegmentRule() {
            Parser.SegmentRule.Instance = (new Parser.SegmentRule());
        }
    }

    [Serializable]
    internal sealed class ReverseRule : FSharpFunc<IParseState,Object> {
        [System.Diagnostics.DebuggerNonUserCode]
        internal ReverseRule() {}
        public override Object Invoke(IParseState parseState) {
            // Only position 3 carries a value here; the symbols before and after it are read by no
            // code in this rule.
            UtyExprs.UtyExpr list = ((UtyExprs.UtyExpr)(parseState.GetInput(3))); return UtyExprs.UtyExpr.NewUtyReverse(list); 

        }
        internal static readonly Parser.ReverseRule Instance;
        static ReverseRule() {
            Parser.ReverseRule.Instance = (new Parser.ReverseRule());
        }
    }

    /// <summary>
    /// Pairs an operand with a repeat count. The operand comes from position 2 and the count from
    /// position 4.
    /// </summary>
    [Serializable]
    internal sealed class ReplicateRule : FSharpFunc<IParseState,Object> {
        [System.Diagnostics.DebuggerNonUserCode]
        internal ReplicateRule() {}
        public override Object Invoke(IParseState parseState) {
            UtyExprs.UtyExpr arg = ((UtyExprs.UtyExpr)(parseState.GetInput(2)));
// Tuple order is (arg, num). Swapping the two GetInput positions would make the count the
// replicated value.
UtyExprs.UtyExpr num = ((UtyExprs.UtyExpr)(parseState.GetInput(4))); return UtyExprs.UtyExpr.NewUtyReplicate(new Tuple<UtyExprs.UtyExpr, UtyExprs.UtyExpr>(arg, num)); 

        }
        internal static readonly Parser.ReplicateRule Instance;
        static ReplicateRule() {
            Parser.ReplicateRule.Instance = (new Parser.ReplicateRule());
        }
    }

    /// <summary>
    /// Indexes into an array: target at position 1 and index at position 3, so position 2 is a
    /// separator symbol that carries no value.
    /// </summary>
    [Serializable]
    internal sealed class ArrayAccessRule : FSharpFunc<IParseState,Object> {
        [System.Diagnostics.DebuggerNonUserCode]
        internal ArrayAccessRule() {}
        public override Object Invoke(IParseState parseState) {
            UtyExprs.UtyExpr target = ((UtyExprs.UtyExpr)(parseState.GetInput(1)));
UtyExprs.UtyExpr index = ((UtyExprs.UtyExpr)(parseState.GetInput(3))); return UtyExprs.UtyExpr.NewUtyArrAcc(new Tuple<UtyExprs.UtyExpr, UtyExprs.UtyExpr>(target, index)); 

        }
        internal static readonly Parser.ArrayAccessRule Instance;
        static ArrayAccessRule() {
            Parser.ArrayAccessRule.Instance = (new Parser.ArrayAccessRule());
        }
    }

    /// <summary>
    /// Unwraps one optional element for ArrayExprRule's list mapping.
    /// </summary>
    [Serializable]
    internal sealed class ExprOptionUnwrap : FSharpFunc<FSharpOption<UtyExprs.UtyExpr>,UtyExprs.UtyExpr> {
        [System.Diagnostics.DebuggerNonUserCode]
        internal ExprOptionUnwrap() {}
        public override UtyExprs.UtyExpr Invoke(FSharpOption<UtyExprs.UtyExpr> option) {
            // OptionModule.GetValue throws ArgumentException on None. A missing element therefore
            // aborts the reduction instead of producing a node with a hole.
            return OptionModule.GetValue<UtyExprs.UtyExpr>(option);
        }
        internal static readonly Parser.ExprOptionUnwrap Instance;
        static ExprOptionUnwrap() {
            Parser.ExprOptionUnwrap.Instance = (new Parser.ExprOptionUnwrap());
        }
    }

    /// <summary>
    /// Builds an array literal from a first element at position 2 and the remaining elements at
    /// position 4.
    /// </summary>
    [Serializable]
    internal sealed class ArrayExprRule : FSharpFunc<IParseState,Object> {
        [System.Diagnostics.DebuggerNonUserCode]
        internal ArrayExprRule() {}
        public override Object Invoke(IParseState parseState) {
            FSharpOption<UtyExprs.UtyExpr> e = ((FSharpOption<UtyExprs.UtyExpr>)(parseState.GetInput(2)));
// The first element is consed onto the rest before mapping, so the result always has at least one
// element and keeps source order. Example: e = Some a, es = [Some b; Some c] gives UtyArr [a; b;
// c]. Any None in the list throws from the unwrap step.
FSharpList<FSharpOption<UtyExprs.UtyExpr>> es = ((FSharpList<FSharpOption<UtyExprs.UtyExpr>>)(parseState.GetInput(4))); return UtyExprs.UtyExpr.NewUtyArr(ListModule.Map<FSharpOption<UtyExprs.UtyExpr>, UtyExprs.UtyExpr>(Parser.ExprOptionUnwrap.Instance, FSharpList<FSharpOption<UtyExprs.UtyExpr>>.Cons(e, es))); 

        }
        internal static readonly Parser.ArrayExprRule Instance;
        static ArrayExprRule() {
            Parser.ArrayExprRule.Instance = (new Parser.ArrayExprRule());
        }
    }

    /// <summary>
    /// Same shape as ArrayAccessRule, with the target at position 1 and the index at position 3,
    /// but it produces a tuple-access node.
    /// </summary>
    [Serializable]
    internal sealed class TupleAccessRule : FSharpFunc<IParseState,Object> {
        [System.Diagnostics.DebuggerNonUserCode]
        internal TupleAccessRule() {}
        public override Object Invoke(IParseState parseState) {
            UtyExprs.UtyExpr target = ((UtyExprs.UtyExpr)(parseState.GetInput(1)));
UtyExprs.UtyExpr index = ((UtyExprs.UtyExpr)(parseState.GetInput(3))); return UtyExprs.UtyExpr.NewUtyTupAcc(new Tuple<UtyExprs.UtyExpr, UtyExprs.UtyExpr>(target, index)); 

        }
        internal static readonly Parser.TupleAccessRule Instance;
        static TupleAccessRule() {
            Parser.TupleAccessRule.Instance = (new Parser.TupleAccessRule());
        }
    }

    /// <summary>
    /// Has the same body as ExprOptionUnwrap, but keeps a separate singleton used only by
    /// TupleExprRule. It also throws on None.
    /// </summary>
    [Serializable]
    internal sealed class TupleOptionUnwrap : FSharpFunc<FSharpOption<UtyExprs.UtyExpr>,UtyExprs.UtyExpr> {
        [System.Diagnostics.DebuggerNonUserCode]
        internal TupleOptionUnwrap() {}
        public override UtyExprs.UtyExpr Invoke(FSharpOption<UtyExprs.UtyExpr> option) {
            return OptionModule.GetValue<UtyExprs.UtyExpr>(option);
        }
        internal static readonly Parser.TupleOptionUnwrap Instance;
        static TupleOptionUnwrap() {
            Parser.TupleOptionUnwrap.Instance = (new Parser.TupleOptionUnwrap());
        }
    }

    /// <summary>
    /// Builds a tuple literal. It reads the same positions as ArrayExprRule (first element at 2,
    /// rest at 4) and only the node case differs.
    /// </summary>
    [Serializable]
    internal sealed class TupleExprRule : FSharpFunc<IParseState,Object> {
        [System.Diagnostics.DebuggerNonUserCode]
        internal TupleExprRule() {}
        public override Object Invoke(IParseState parseState) {
            FSharpOption<UtyExprs.UtyExpr> e = ((FSharpOption<UtyExprs.UtyExpr>)(parseState.GetInput(2)));
// Consing e first guarantees a non-empty tuple and keeps element order. For example, Some x and
// [Some y] give UtyTup [x; y].
FSharpList<FSharpOption<UtyExprs.UtyExpr>> es = ((FSharpList<FSharpOption<UtyExprs.UtyExpr>>)(parseState.GetInput(4))); return UtyExprs.UtyExpr.NewUtyTup(ListModule.Map<FSharpOption<UtyExprs.UtyExpr>, UtyExprs.UtyExpr>(Parser.TupleOptionUnwrap.Instance, FSharpList<FSharpOption<UtyExprs.UtyExpr>>.Cons(e, es))); 

        }
        internal static readonly Parser.TupleExprRule Instance;
        static TupleExprRule() {
            Parser.TupleExprRule.Instance = (new Parser.TupleExprRule());
        }
    }

    /// <summary>
    /// Reads condition, then-branch and else-branch from positions 2, 4 and 6. Each branch sits
    /// after a keyword symbol that carries no value here.
    /// </summary>
    [Serializable]
    internal sealed class IfThenElseRule : FSharpFunc<IParseState,Object> {
        [System.Diagnostics.DebuggerNonUserCode]
        internal IfThenElseRule() {}
        public override Object Invoke(IParseState parseState) {
            UtyExprs.UtyExpr c = ((UtyExprs.UtyExpr)(parseState.GetInput(2)));
UtyExprs.UtyExpr t = ((UtyExprs.UtyExpr)(parseState.GetInput(4)));
// Tuple order (c, t, e) follows the source order. Reordering the positions would swap the branches
// silently, because all three are UtyExpr.
UtyExprs.UtyExpr e = ((UtyExprs.UtyExpr)(parseState.GetInput(6))); return UtyExprs.UtyExpr.NewUtyITE(new Tuple<UtyExprs.UtyExpr, UtyExprs.UtyExpr, UtyExprs.UtyExpr>(c, t, e)); 

        }
        internal static readonly Parser.IfThenElseRule Instance;
        static IfThenElseRule() {
            Parser.IfThenElseRule.Instance = (new Parser.IfThenElseRule());
        }
    }

    /// <summary>
    /// Unwraps each optional argument for ApplyRule. It throws on None, like the other two unwrap
    /// functions.
    /// </summary>
    [Serializable]
    internal sealed class ApplyOptionUnwrap : FSharpFunc<FSharpOption<UtyExprs.UtyExpr>,UtyExprs.UtyExpr> {
        [System.Diagnostics.DebuggerNonUserCode]
        internal ApplyOptionUnwrap() {}
        public override UtyExprs.UtyExpr Invoke(FSharpOption<UtyExprs.UtyExpr> option) {
            return OptionModule.GetValue<UtyExprs.UtyExpr>(option);
        }
        internal static readonly Parser.ApplyOptionUnwrap Instance;
        static ApplyOptionUnwrap() {
            Parser.ApplyOptionUnwrap.Instance = (new Parser.ApplyOptionUnwrap());
        }
    }

    /// <summary>
    /// Builds a call of a qualified name on an argument list. The name comes from position 1 and
    /// the arguments from position 3.
    /// </summary>
    [Serializable]
    internal sealed class ApplyRule : FSharpFunc<IParseState,Object> {
        [System.Diagnostics.DebuggerNonUserCode]
        internal ApplyRule() {}
        public override Object Invoke(IParseState parseState) {
            QName header = ((QName)(parseState.GetInput(1)));
// Unlike the array and tuple rules, no first element is consed here. An empty argument list at
// position 3 gives an apply node with no arguments, and order is kept by the map.
FSharpList<FSharpOption<UtyExprs.UtyExpr>> args = ((FSharpList<FSharpOption<UtyExprs.UtyExpr>>)(parseState.GetInput(3))); return UtyExprs.UtyExpr.NewUtyApply(new Tuple<QName, FSharpList<UtyExprs.UtyExpr>>(header, ListModule.Map<FSharpOption<UtyExprs.UtyExpr>, UtyExprs.UtyExpr>(Parser.ApplyOptionUnwrap.Instance, args))); 

        }
        internal static readonly Parser.ApplyRule Instance;
        static ApplyRule() {
            Parser.ApplyRule.Instance = (new Parser.ApplyRule());
        }
    }

    [Serializable]
    internal sealed class NextRule : FSharpFunc<IParseState,Object> {
        [System.Diagnostics.DebuggerNonUserCode]
        internal NextRule() {}
        public override Object Invoke(IParseState parseState) {
            // Wraps the single operand at position 3.
            UtyExprs.UtyExpr v = ((UtyExprs.UtyExpr)(parseState.GetInput(3))); return UtyExprs.UtyExpr.NewUtyNext(v); 

        }
        internal static readonly Parser.NextRule Instance;
        static NextRule() {
            Parser.NextRule.Instance = (new Parser.NextRule());
        }
    }

    /// <summary>
    /// Converts a natural-number operand to a bit vector. The value is at position 3 and the length
    /// at position 5, and they are stored as (val, len).
    /// </summary>
    [Serializable]
    internal sealed class Nat2BtvRule : FSharpFunc<IParseState,Object> {
        [System.Diagnostics.DebuggerNonUserCode]
        internal Nat2BtvRule() {}
        public override Object Invoke(IParseState parseState) {
            UtyExprs.UtyExpr val = ((UtyExprs.UtyExpr)(parseState.GetInput(3)));
UtyExprs.UtyExpr len = ((UtyExprs.UtyExpr)(parseState.GetInput(5))); return UtyExprs.UtyExpr.NewUtyNat2Btv(new Tuple<UtyExprs.UtyExpr, UtyExprs.UtyExpr>(val, len)); 

        }
        internal static readonly Parser.Nat2BtvRule Instance;
        static Nat2BtvRule() {
            Parser.Nat2BtvRule.Instance = (new Parser.Nat2BtvRule());
        }
    }

    /// <summary>
    /// Has the same positions and tuple order as Nat2BtvRule, but for an integer operand.
    /// </summary>
    [Serializable]
    internal sealed class Int2BtvRule : FSharpFunc<IParseState,Object> {
        [System.Diagnostics.DebuggerNonUserCode]
        internal Int2BtvRule() {}
        public override Object Invoke(IParseState parseState) {
            UtyExprs.UtyExpr val = ((UtyExprs.UtyExpr)(parseState.GetInput(3)));
UtyExprs.UtyExpr len = ((UtyExprs.UtyExpr)(parseState.GetInput(5))); return UtyExprs.UtyExpr.NewUtyInt2Btv(new Tuple<UtyExprs.UtyExpr, UtyExprs.UtyExpr>(val, len)); 

        }
        internal static readonly Parser.Int2BtvRule Instance;
        static Int2BtvRule() {
            Parser.Int2BtvRule.Instance = (new Parser.Int2BtvRule());
        }
    }

    /// <summary>
    /// The operand at position 3 is a QName, not a UtyExpr, so this conversion applies to a name
    /// only and not to an arbitrary expression.
    /// </summary>
    [Serializable]
    internal sealed class Arr2BtvRule : FSharpFunc<IParseState,Object> {
        [System.Diagnostics.DebuggerNonUserCode]
        internal Arr2BtvRule() {}
        public override Object Invoke(IParseState parseState) {
            QName arr = ((QName)(parseState.GetInput(3))); return UtyExprs.UtyExpr.NewUtyArr2Btv(arr); 

        }
        internal static readonly Parser.Arr2BtvRule Instance;
        static Arr2BtvRule() {
            Parser.Arr2BtvRule.Instance = (new Parser.Arr2BtvRule());
        }
    }

    /// <summary>
    /// Unlike Arr2BtvRule, this takes a full expression at position 3 and not a name.
    /// </summary>
    [Serializable]
    internal sealed class Tup2BtvRule : FSharpFunc<IParseState,Object> {
        [System.Diagnostics.DebuggerNonUserCode]
        internal Tup2BtvRule() {}
        public override Object Invoke(IParseState parseState) {
            UtyExprs.UtyExpr tup = ((UtyExprs.UtyExpr)(parseState.GetInput(3))); return UtyExprs.UtyExpr.NewUtyTup2Btv(tup); 

        }
        internal static readonly Parser.Tup2BtvRule Instance;
        static Tup2BtvRule() {
            Parser.Tup2BtvRule.Instance = (new Parser.Tup2BtvRule());
        }
    }

    /// <summary>
    /// This and the following conversion and math rules (Btv2Int through Log2) share one shape:
    /// they read one expression from position 3 and wrap it in their own node case.
    /// </summary>
    [Serializable]
    internal sealed class Btv2NatRule : FSharpFunc<IParseState,Object> {
        [System.Diagnostics.DebuggerNonUserCode]
        internal Btv2NatRule() {}
        public override Object Invoke(IParseState parseState) {
            UtyExprs.UtyExpr val = ((UtyExprs.UtyExpr)(parseState.GetInput(3))); return UtyExprs.UtyExpr.NewUtyBtv2Nat(val); 

        }
        internal static readonly Parser.Btv2NatRule Instance;
        static Btv2NatRule() {
            Parser.Btv2NatRule.Instance = (new Parser.Btv2NatRule());
        }
    }

    [Serializable]
    internal sealed class Btv2IntRule : FSharpFunc<IParseState,Object> {
        [System.Diagnostics.DebuggerNonUserCode]
        internal Btv2IntRule() {}
        public override Object Invoke(IParseState parseState) {
            UtyExprs.UtyExpr val = ((UtyExprs.UtyExpr)(parseState.GetInput(3))); return UtyExprs.UtyExpr.NewUtyBtv2Int(val); 

        }
        internal static readonly Parser.Btv2IntRule Instance;
        static Btv2IntRule() {
            Parser.Btv2IntRule.Instance = (new Parser.Btv2IntRule());
        }
    }

    /// <summary>
    /// Only the node case differs from Btv2NatRule. The operand is again read from position 3.
    /// </summary>
    [Serializable]
    internal sealed class Nat2IntRule : FSharpFunc<IParseState,Object> {
        [System.Diagnostics.DebuggerNonUserCode]
        internal Nat2IntRule() {}
        public override Object Invoke(IParseState parseState) {
            UtyExprs.UtyExpr val = ((UtyExprs.UtyExpr)(parseState.GetInput(3))); return UtyExprs.UtyExpr.NewUtyNat2Int(val); 

        }
        internal static readonly Parser.Nat2IntRule Instance;
        static Nat2IntRule() {
            Parser.Nat2IntRule.Instance = (new Parser.Nat2IntRule());
        }
    }

    /// <summary>
    /// Wraps the position-3 operand in a natural-to-real conversion node.
    /// </summary>
    [Serializable]
    internal sealed class Nat2RealRule : FSharpFunc<IParseState,Object> {
        [System.Diagnostics.DebuggerNonUserCode]
        internal Nat2RealRule() {}
        public override Object Invoke(IParseState parseState) {
            UtyExprs.UtyExpr val = ((UtyExprs.UtyExpr)(parseState.GetInput(3))); return UtyExprs.UtyExpr.NewUtyNat2Real(val); 

        }
        internal static readonly Parser.Nat2RealRule Instance;
        static Nat2RealRule() {
            Parser.Nat2RealRule.Instance = (new Parser.Nat2RealRule());
        }
    }

    /// <summary>
    /// Wraps the position-3 operand in an integer-to-real conversion node.
    /// </summary>
    [Serializable]
    internal sealed class Int2RealRule : FSharpFunc<IParseState,Object> {
        [System.Diagnostics.DebuggerNonUserCode]
        internal Int2RealRule() {}
        public override Object Invoke(IParseState parseState) {
            UtyExprs.UtyExpr val = ((UtyExprs.UtyExpr)(parseState.GetInput(3))); return UtyExprs.UtyExpr.NewUtyInt2Real(val); 

        }
        internal static readonly Parser.Int2RealRule Instance;
        static Int2RealRule() {
            Parser.Int2RealRule.Instance = (new Parser.Int2RealRule());
        }
    }

    /// <summary>
    /// Wraps the position-3 operand in a sine node.
    /// </summary>
    [Serializable]
    internal sealed class SinRule : FSharpFunc<IParseState,Object> {
        [System.Diagnostics.DebuggerNonUserCode]
        internal SinRule() {}
        public override Object Invoke(IParseState parseState) {
            UtyExprs.UtyExpr val = ((UtyExprs.UtyExpr)(parseState.GetInput(3))); return UtyExprs.UtyExpr.NewUtySin(val); 

        }
        internal static readonly Parser.SinRule Instance;
        static SinRule() {
            Parser.SinRule.Instance = (new Parser.SinRule());
        }
    }

    /// <summary>
    /// Wraps the position-3 operand in a cosine node.
    /// </summary>
    [Serializable]
    internal sealed class CosRule : FSharpFunc<IParseState,Object> {
        [System.Diagnostics.DebuggerNonUserCode]
        internal CosRule() {}
        public override Object Invoke(IParseState parseState) {
            UtyExprs.UtyExpr val = ((UtyExprs.UtyExpr)(parseState.GetInput(3))); return UtyExprs.UtyExpr.NewUtyCos(val); 

        }
        internal static readonly Parser.CosRule Instance;
        static CosRule() {
            Parser.CosRule.Instance = (new Parser.CosRule());
        }
    }

    /// <summary>
    /// Wraps the position-3 operand in a base-two logarithm node.
    /// </summary>
    [Serializable]
    internal sealed class Log2Rule : FSharpFunc<IParseState,Object> {
        [System.Diagnostics.DebuggerNonUserCode]
        internal Log2Rule() {}
        public override Object Invoke(IParseState parseState) {
            UtyExprs.UtyExpr val = ((UtyExprs.UtyExpr)(parseState.GetInput(3))); return UtyExprs.UtyExpr.NewUtyLog2(val); 

        }
        internal static readonly Parser.Log2Rule Instance;
        static Log2Rule() {
            Parser.Log2Rule.Instance = (new Parser.Log2Rule());
        }
    }

    /// <summary>
    /// Reads a base from position 3 and a power from position 5.
    /// </summary>
    [Serializable]
    internal sealed class ExpRule : FSharpFunc<IParseState,Object> {
        [System.Diagnostics.DebuggerNonUserCode]
        internal ExpRule() {}
        public override Object Invoke(IParseState parseState) {
            UtyExprs.UtyExpr arg = ((UtyExprs.UtyExpr)(parseState.GetInput(3)));
// NewUtyExp takes its two fields as separate arguments and not as a Tuple, unlike the other
// two-operand rules here.
UtyExprs.UtyExpr pow = ((UtyExprs.UtyExpr)(parseState.GetInput(5))); return UtyExprs.UtyExpr.NewUtyExp(arg, pow); 

        }
        internal static readonly Parser.ExpRule Instance;
        static ExpRule() {
            Parser.ExpRule.Instance = (new Parser.ExpRule());
        }
    }

    [Serializable]
    internal sealed class SizeOfRule : FSharpFunc<IParseState,Object> {
        [System.Diagnostics.DebuggerNonUserCode]
        internal SizeOfRule() {}
        public override Object Invoke(IParseState parseState) {
            // Produces the same node kind that SegmentRule builds internally for its upper bound,
            // here from an explicit operand at position 3.
            UtyExprs.UtyExpr arg = ((UtyExprs.UtyExpr)(parseState.GetInput(3))); return UtyExprs.UtyExpr.NewUtySizeOf(arg); 

        }
        internal static readonly Parser.SizeOfRule Instance;
        static SizeOfRule() {
            Parser.SizeOfRule.Instance = (new Parser.SizeOfRule());
        }
    }

    /// <summary>
    /// Builds a conjunction over a list from a binder at position 2 and the list expression at
    /// position 3.
    /// </summary>
    [Serializable]
    internal sealed class ListConjRule : FSharpFunc<IParseState,Object> {
        [System.Diagnostics.DebuggerNonUserCode]
        internal ListConjRule() {}
        public override Object Invoke(IParseState parseState) {
            // The binder value is a 4-tuple from its own production.
            Tuple<int, QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr> bindArg = ((Tuple<int, QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr>)(parseState.GetInput(2)));
// Item1, the int, is dropped. The node keeps only the name and the two expressions in their
// original order, followed by the list.
UtyExprs.UtyExpr list = ((UtyExprs.UtyExpr)(parseState.GetInput(3))); return UtyExprs.UtyExpr.NewUtyListConj(new Tuple<QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr, UtyExprs.UtyExpr>(bindArg.Item2, bindArg.Item3, bindArg.Item4, list)); 

        }
        internal static readonly Parser.ListConjRule Instance;
        static ListConjRule() {
            Parser.ListConjRule.Instance = (new Parser.ListConjRule());
        }
    }

    /// <summary>
    /// Has the same inputs and the same dropping of Item1 as ListConjRule, but produces a
    /// disjunction node.
    /// </summary>
    [Serializable]
    internal sealed class ListDisjRule : FSharpFunc<IParseState,Object> {
        [System.Diagnostics.DebuggerNonUserCode]
        internal ListDisjRule() {}
        public override Object Invoke(IParseState parseState) {
            // Position 2 must hold the same 4-tuple type as in ListConjRule, or the cast fails.
            Tuple<int, QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr> bindArg = ((Tuple<int, QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr>)(parseState.GetInput(2)));
UtyExprs.UtyExpr list = ((UtyExprs.UtyExpr)(parseState.GetInput(3))); return UtyExprs.UtyExpr.NewUtyListDisj(new Tuple<QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr, UtyExprs.UtyExpr>(bindArg.Item2, bindArg.Item3, bindArg.Item4, list)); 

        }
        internal static readonly Parser.ListDisjRule Instance;
        static ListDisjRule() {
            Parser.ListDisjRule.Instance = (new Parser.ListDisjRule());
        }
    }

    /// <summary>
    /// Has the same inputs and field mapping as ListConjRule, but produces a sum node.
    /// </summary>
    [Serializable]
    internal sealed class ListSumRule : FSharpFunc<IParseState,Object> {
        [System.Diagnostics.DebuggerNonUserCode]
        internal ListSumRule() {}
        public override Object Invoke(IParseState parseState) {
            Tuple<int, QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr> bindArg = ((Tuple<int, QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr>)(parseState.GetInput(2)));
// The result tuple is (name, expr, expr, list). As in the conjunction and disjunction rules, the
// int in Item1 plays no part in the node.
UtyExprs.UtyExpr list = ((UtyExprs.UtyExpr)(parseState.GetInput(3))); return UtyExprs.UtyExpr.NewUtyListSum(new Tuple<QName, UtyExprs.UtyExpr, UtyExprs.UtyExpr, UtyExprs.UtyExpr>(bindArg.Item2, bindArg.Item3, bindArg.Item4, list)); 

        }
        internal static readonly Parser.ListSumRule Instance;
        static ListSumRule() {
            Parser.ListSumRule.Instance = (new Parser.ListSumRule());
        }
    }

    [Serializable]
    internal sealed partial class PlaceholderRule : FSharpFunc<IParseState,Object> {
        /// <summary>
        /// This part of the partial class adds only the internal constructor.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        internal PlaceholderRule() {}
    }
  }
}
