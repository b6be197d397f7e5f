/*
 * Declares three more cases of the boolean expression tree BoolExpr (BoolCont, BoolArrAcc and
 * BoolTupAcc), plus fourteen sealed view classes that each wrap one case object and expose its
 * stored operands as read-only properties. Each case constructor passes a fixed case number to the
 * BoolExpr base constructor and stores its operands. Public properties only hand those operands
 * back. On every property, the CompilationMapping attribute pairs a case number with a field
 * position, and F# reflection uses these pairs to take a case apart or rebuild it. On every
 * constructor, DynamicDependency keeps BoolExpr's fields and properties alive under trimming, and
 * the debugger attributes hide backing fields and step over these members.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Reflection;
using QNames = Cyvenia.Core.Names.QName;

namespace Cyvenia.Core;

public static partial class Expressions
{
    /// <summary>
    /// Boolean expressions.
    /// </summary>
    public abstract partial class BoolExpr
    {
        public partial class BoolCont : BoolExpr
        {
            /// <summary>
            /// When this constructor survives trimming, the trimmer also keeps every public and
            /// non-public field and property of BoolExpr, so reflection over the case, such as F#
            /// union reflection reading fields by position, still finds them.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BoolExpr))]
            [DebuggerNonUserCode]
            internal BoolCont(BoolExpr item) : base(25) { this.item = item; }
            /// <summary>
            /// Field position 0 of case 25, the only operand; the getter returns the stored
            /// reference as is, with no copy and no null check.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 25, 0)]
            [DebuggerNonUserCode]
            public BoolExpr Item { [DebuggerNonUserCode] get { return this.item; } }
        }

        /// <summary>
        /// Case 26, which pairs an array expression with a natural-number expression; the debugger
        /// shows it through BoolArrAccWrapper and labels it with the string from __DebugDisplay,
        /// printed without quotes because of nq.
        /// </summary>
        [SpecialName]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(BoolArrAccWrapper))]
        [Serializable]
        public class BoolArrAcc : BoolExpr
        {
            /// <summary>
            /// Hidden from the debugger's variable view so only the proxy's rendering of the
            /// operands appears; readonly fixes the value once the constructor has run.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly ArrExpr item1;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly NatExpr item2;
            /// <summary>
            /// Same trimming rule as on the other constructors: keeping this constructor keeps all
            /// of BoolExpr's fields and properties for reflection.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BoolExpr))]
            [DebuggerNonUserCode]
            internal BoolArrAcc(ArrExpr item1, NatExpr item2) : base(26) { this.item1 = item1; this.item2 = item2; }
            /// <summary>
            /// Position 0 of case 26, the array operand.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 26, 0)]
            [DebuggerNonUserCode]
            public ArrExpr Item1 { [DebuggerNonUserCode] get { return this.item1; } }
            /// <summary>
            /// Position 1 of case 26, the natural-number operand. If the constructor parameters are
            /// reordered without swapping these positions, F# reflection will list the fields in
            /// the wrong order.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 26, 1)]
            [DebuggerNonUserCode]
            public NatExpr Item2 { [DebuggerNonUserCode] get { return this.item2; } }
        }

        /// <summary>
        /// Case 27, which pairs a tuple expression with a plain int instead of a second expression
        /// node; like case 26, it is serializable and debugger-displayed through its own wrapper.
        /// </summary>
        [SpecialName]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(BoolTupAccWrapper))]
        [Serializable]
        public class BoolTupAcc : BoolExpr
        {
            /// <summary>
            /// Readonly tuple operand, hidden from the debugger's field list.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly TupExpr item1;
            /// <summary>
            /// A plain int, so unlike the NatExpr operand of BoolArrAcc it holds a fixed number and
            /// not a subexpression; no range check is made, so negative values are stored as given.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int item2;
            /// <summary>
            /// Keeps BoolExpr's fields and properties under trimming whenever this constructor is
            /// kept.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BoolExpr))]
            [DebuggerNonUserCode]
            internal BoolTupAcc(TupExpr item1, int item2) : base(27) { this.item1 = item1; this.item2 = item2; }
            /// <summary>
            /// Position 0 of case 27, the tuple operand.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 27, 0)]
            [DebuggerNonUserCode]
            public TupExpr Item1 { [DebuggerNonUserCode] get { return this.item1; } }
            /// <summary>
            /// Position 1 of case 27, returned as the int that was stored.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 27, 1)]
            [DebuggerNonUserCode]
            public int Item2 { [DebuggerNonUserCode] get { return this.item2; } }
        }

        /// <summary>
        /// Wraps a BoolVar and exposes its single stored name under case number 0; the view keeps
        /// no state of its own, so every read reflects the wrapped object.
        /// </summary>
        [SpecialName]
        internal sealed class BoolVarView
        {
            /// <summary>
            /// Internal and not readonly, so code in the assembly can point the view at a different
            /// BoolVar after construction.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal BoolVar _obj;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BoolExpr))]
            [DebuggerNonUserCode]
            public BoolVarView(BoolVar obj) { this._obj = obj; }

            /// <summary>
            /// Reads BoolVar's internal item field directly; its type QNames is the alias for
            /// Cyvenia.Core.Names.QName set up among the usings.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            [DebuggerNonUserCode]
            public QNames Item { [DebuggerNonUserCode] get { return this._obj.item; } }
        }

        /// <summary>
        /// View for case 1, BoolConst, exposing the stored bool literal.
        /// </summary>
        [SpecialName]
        internal sealed class BoolConstView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal BoolConst _obj;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BoolExpr))]
            [DebuggerNonUserCode]
            public BoolConstView(BoolConst obj) { this._obj = obj; }

            /// <summary>
            /// Position 0 of case 1; the bool is returned by value, so the caller gets a copy.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            [DebuggerNonUserCode]
            public bool Item { [DebuggerNonUserCode] get { return this._obj.item; } }
        }

        /// <summary>
        /// View for case 2, BoolNeg, which has one BoolExpr operand.
        /// </summary>
        [SpecialName]
        internal sealed class BoolNegView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal BoolNeg _obj;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BoolExpr))]
            [DebuggerNonUserCode]
            public BoolNegView(BoolNeg obj) { this._obj = obj; }

            [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
            [DebuggerNonUserCode]
            public BoolExpr Item { [DebuggerNonUserCode] get { return this._obj.item; } }
        }

        /// <summary>
        /// View for case 3, BoolConj, with two BoolExpr operands read in stored order.
        /// </summary>
        [SpecialName]
        internal sealed class BoolConjView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal BoolConj _obj;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BoolExpr))]
            [DebuggerNonUserCode]
            public BoolConjView(BoolConj obj) { this._obj = obj; }

            [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
            [DebuggerNonUserCode]
            public BoolExpr Item1 { [DebuggerNonUserCode] get { return this._obj.item1; } }

            /// <summary>
            /// Position 1 of case 3; Item1 and Item2 map straight to item1 and item2 and never
            /// swap.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 3, 1)]
            [DebuggerNonUserCode]
            public BoolExpr Item2 { [DebuggerNonUserCode] get { return this._obj.item2; } }
        }

        /// <summary>
        /// View for case 4, BoolDisj, built the same way as the case 3 view.
        /// </summary>
        [SpecialName]
        internal sealed class BoolDisjView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal BoolDisj _obj;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BoolExpr))]
            [DebuggerNonUserCode]
            public BoolDisjView(BoolDisj obj) { this._obj = obj; }

            [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
            [DebuggerNonUserCode]
            public BoolExpr Item1 { [DebuggerNonUserCode] get { return this._obj.item1; } }

            [CompilationMapping(SourceConstructFlags.Field, 4, 1)]
            [DebuggerNonUserCode]
            public BoolExpr Item2 { [DebuggerNonUserCode] get { return this._obj.item2; } }
        }

        /// <summary>
        /// View for case 5, BoolImpl, with two BoolExpr operands at positions 0 and 1.
        /// </summary>
        [SpecialName]
        internal sealed class BoolImplView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal BoolImpl _obj;

            /// <summary>
            /// Uses the full DynamicDependencyAttribute name; C# resolves it to the same attribute
            /// as DynamicDependency above, so the trimming effect is the same.
            /// </summary>
            [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BoolExpr))]
            [DebuggerNonUserCode]
            public BoolImplView(BoolImpl obj) { this._obj = obj; }

            [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
            [DebuggerNonUserCode]
            public BoolExpr Item1 { [DebuggerNonUserCode] get { return this._obj.item1; } }

            [CompilationMapping(SourceConstructFlags.Field, 5, 1)]
            [DebuggerNonUserCode]
            public BoolExpr Item2 { [DebuggerNonUserCode] get { return this._obj.item2; } }
        }

        /// <summary>
        /// View for case 6, BoolEqu, comparing two BoolExpr operands.
        /// </summary>
        [SpecialName]
        internal sealed class BoolEquView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal BoolEqu _obj;

            [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BoolExpr))]
            [DebuggerNonUserCode]
            public BoolEquView(BoolEqu obj) { this._obj = obj; }

            [CompilationMapping(SourceConstructFlags.Field, 6, 0)]
            [DebuggerNonUserCode]
            public BoolExpr Item1 { [DebuggerNonUserCode] get { return this._obj.item1; } }

            [CompilationMapping(SourceConstructFlags.Field, 6, 1)]
            [DebuggerNonUserCode]
            public BoolExpr Item2 { [DebuggerNonUserCode] get { return this._obj.item2; } }
        }

        /// <summary>
        /// View for case 7, BtvEqu; its operands are BtvExpr values and not BoolExpr, though the
        /// result case still belongs to BoolExpr.
        /// </summary>
        [SpecialName]
        internal sealed class BtvEquView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal BtvEqu _obj;

            [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BoolExpr))]
            [DebuggerNonUserCode]
            public BtvEquView(BtvEqu obj) { this._obj = obj; }

            [CompilationMapping(SourceConstructFlags.Field, 7, 0)]
            [DebuggerNonUserCode]
            public BtvExpr Item1 { [DebuggerNonUserCode] get { return this._obj.item1; } }

            [CompilationMapping(SourceConstructFlags.Field, 7, 1)]
            [DebuggerNonUserCode]
            public BtvExpr Item2 { [DebuggerNonUserCode] get { return this._obj.item2; } }
        }

        /// <summary>
        /// View for case 8, TupEqu, with two TupExpr operands.
        /// </summary>
        [SpecialName]
        internal sealed class TupEquView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal TupEqu _obj;

            [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BoolExpr))]
            [DebuggerNonUserCode]
            public TupEquView(TupEqu obj) { this._obj = obj; }

            [CompilationMapping(SourceConstructFlags.Field, 8, 0)]
            [DebuggerNonUserCode]
            public TupExpr Item1 { [DebuggerNonUserCode] get { return this._obj.item1; } }

            [CompilationMapping(SourceConstructFlags.Field, 8, 1)]
            [DebuggerNonUserCode]
            public TupExpr Item2 { [DebuggerNonUserCode] get { return this._obj.item2; } }
        }

        /// <summary>
        /// View for case 9, NatEqu, with two NatExpr operands.
        /// </summary>
        [SpecialName]
        internal sealed class NatEquView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal NatEqu _obj;

            [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BoolExpr))]
            [DebuggerNonUserCode]
            public NatEquView(NatEqu obj) { this._obj = obj; }

            [CompilationMapping(SourceConstructFlags.Field, 9, 0)]
            [DebuggerNonUserCode]
            public NatExpr Item1 { [DebuggerNonUserCode] get { return this._obj.item1; } }

            [CompilationMapping(SourceConstructFlags.Field, 9, 1)]
            [DebuggerNonUserCode]
            public NatExpr Item2 { [DebuggerNonUserCode] get { return this._obj.item2; } }
        }

        /// <summary>
        /// View for case 10, NatLes, with NatExpr operands at positions 0 and 1.
        /// </summary>
        [SpecialName]
        internal sealed class NatLesView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal NatLes _obj;

            [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BoolExpr))]
            [DebuggerNonUserCode]
            public NatLesView(NatLes obj) { this._obj = obj; }

            [CompilationMapping(SourceConstructFlags.Field, 10, 0)]
            [DebuggerNonUserCode]
            public NatExpr Item1 { [DebuggerNonUserCode] get { return this._obj.item1; } }

            [CompilationMapping(SourceConstructFlags.Field, 10, 1)]
            [DebuggerNonUserCode]
            public NatExpr Item2 { [DebuggerNonUserCode] get { return this._obj.item2; } }
        }

        /// <summary>
        /// View for case 11, NatLeq, with the same operand types as cases 9 and 10 but its own case
        /// number.
        /// </summary>
        [SpecialName]
        internal sealed class NatLeqView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal NatLeq _obj;

            [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BoolExpr))]
            [DebuggerNonUserCode]
            public NatLeqView(NatLeq obj) { this._obj = obj; }

            [CompilationMapping(SourceConstructFlags.Field, 11, 0)]
            [DebuggerNonUserCode]
            public NatExpr Item1 { [DebuggerNonUserCode] get { return this._obj.item1; } }

            [CompilationMapping(SourceConstructFlags.Field, 11, 1)]
            [DebuggerNonUserCode]
            public NatExpr Item2 { [DebuggerNonUserCode] get { return this._obj.item2; } }
        }

        /// <summary>
        /// View for case 12, IntEqu, with two IntExpr operands.
        /// </summary>
        [SpecialName]
        internal sealed class IntEquView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal IntEqu _obj;

            [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BoolExpr))]
            [DebuggerNonUserCode]
            public IntEquView(IntEqu obj) { this._obj = obj; }

            [CompilationMapping(SourceConstructFlags.Field, 12, 0)]
            [DebuggerNonUserCode]
            public IntExpr Item1 { [DebuggerNonUserCode] get { return this._obj.item1; } }

            [CompilationMapping(SourceConstructFlags.Field, 12, 1)]
            [DebuggerNonUserCode]
            public IntExpr Item2 { [DebuggerNonUserCode] get { return this._obj.item2; } }
        }

        /// <summary>
        /// View for case 13, IntLes; despite the different name suffix, it is built exactly like
        /// the other views: one wrapped object, no state of its own, and no null check.
        /// </summary>
        [SpecialName]
        internal sealed class IntLesDebugProxy
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal IntLes _obj;

            [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BoolExpr))]
            [DebuggerNonUserCode]
            public IntLesDebugProxy(IntLes obj) { this._obj = obj; }

            /// <summary>
            /// Position 0 of case 13, read from IntLes's internal item1 field.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 13, 0)]
            [DebuggerNonUserCode]
            public IntExpr Item1 { [DebuggerNonUserCode] get { return this._obj.item1; } }

            /// <summary>
            /// Position 1 of case 13, read from item2; like every view getter here, it forwards the
            /// stored reference unchanged.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 13, 1)]
            [DebuggerNonUserCode]
            public IntExpr Item2 { [DebuggerNonUserCode] get { return this._obj.item2; } }
        }
    }
}
