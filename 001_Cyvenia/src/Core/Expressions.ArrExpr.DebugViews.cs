/*
 * Models array and tuple expressions as closed sets of cases, where each case is a subclass that
 * keeps its parts in readonly fields and passes an integer tag to the base constructor. Callers
 * build tuple expressions through the static NewTup factories, then branch on Tag or on the Is
 * properties, which compare the stored tag with the case number. Each debugger view wraps one
 * array-expression case and re-exposes its internal fields, so the watch window shows Item1, Item2
 * and so on while the raw fields stay hidden. A case's tag number appears in its constructor, its
 * Is check and its field-mapping attributes, and all three must agree.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using static Cyvenia.Core.Names;
using static Cyvenia.Core.Types;
namespace Cyvenia.Core
{
    public static partial class Expressions
    {
        public abstract partial class ArrExpr : IEquatable<ArrExpr>, IStructuralEquatable, IComparable<ArrExpr>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// Array-expression case with tag 4, pairing an inner array expression with a NatExpr.
            /// The debugger expands it through ArrArrAccView and takes its one-line summary from
            /// __DebugDisplay.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerTypeProxy(typeof(ArrArrAccView))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class ArrArrAcc : ArrExpr
            {
                /// <summary>
                /// Hidden from the debugger so the value appears only once, through the proxy's
                /// Item1.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly ArrExpr item1;

                /// <summary>
                /// Hidden like item1, and readonly, so the case cannot change after construction.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly NatExpr item2;

                /// <summary>
                /// Internal, so code outside the assembly cannot create this case directly. The 4
                /// passed to base is the tag that identifies it. Both arguments are stored exactly
                /// as given, null included.
                /// </summary>
                [DebuggerNonUserCode]
                internal ArrArrAcc(ArrExpr item1, NatExpr item2) : base(4)
                {
                    this.item1 = item1;
                    this.item2 = item2;
                }

                /// <summary>
                /// The mapping attribute names union case 4, field index 0. The index must match
                /// the constructor's parameter order.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
                [DebuggerNonUserCode]
                public ArrExpr Item1 => item1;

                /// <summary>
                /// Field index 1 of case 4, matching the second constructor parameter.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 4, 1)]
                [DebuggerNonUserCode]
                public NatExpr Item2 => item2;
            }

            public partial class ArrCase : ArrExpr
            {
                /// <summary>
                /// Tag 3 case: a list of condition/array pairs plus one further array expression.
                /// Both references are stored without checks, so an empty list or a null reaches
                /// the fields as given.
                /// </summary>
                [DebuggerNonUserCode]
                internal ArrCase(FSharpList<Tuple<BoolExpr, ArrExpr>> item1, ArrExpr item2) : base(3)
                {
                    this.item1 = item1;
                    this.item2 = item2;
                }

                /// <summary>
                /// Field 0 of case 3. Returns the same list instance the constructor received.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
                [DebuggerNonUserCode]
                public FSharpList<Tuple<BoolExpr, ArrExpr>> Item1 => item1;

                [CompilationMapping(SourceConstructFlags.Field, 3, 1)]
                [DebuggerNonUserCode]
                public ArrExpr Item2 => item2;
            }

            /// <summary>
            /// Tag 5 case: selects from a tuple expression by a plain int rather than a NatExpr.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerTypeProxy(typeof(ArrTupAccView))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class ArrTupAcc : ArrExpr
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly TupExpr item1;

                /// <summary>
                /// A plain int, so the constructor accepts negative values or values past the
                /// tuple's width without complaint.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly int item2;

                /// <summary>
                /// Passes tag 5 to base and stores both values as given.
                /// </summary>
                [DebuggerNonUserCode]
                internal ArrTupAcc(TupExpr item1, int item2) : base(5)
                {
                    this.item1 = item1;
                    this.item2 = item2;
                }

                [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
                [DebuggerNonUserCode]
                public TupExpr Item1 => item1;

                [CompilationMapping(SourceConstructFlags.Field, 5, 1)]
                [DebuggerNonUserCode]
                public int Item2 => item2;
            }

            /// <summary>
            /// Debugger proxy for ArrVar, case 0. The debugger builds it with the inspected object
            /// and lists the proxy's public properties instead of that object's own members.
            /// </summary>
            [SpecialName]
            internal class ArrVarView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal ArrVar _obj;

                [DebuggerNonUserCode]
                public ArrVarView(ArrVar obj)
                {
                    _obj = obj;
                }

                /// <summary>
                /// Reads the wrapped object's internal field on every evaluation, so the view keeps
                /// no copy and always matches the object.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
                [DebuggerNonUserCode]
                public QName Item1 => _obj.item1;

                /// <summary>
                /// The second field of case 0 is an int/QType pair and is shown as one tuple.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 0, 1)]
                [DebuggerNonUserCode]
                public Tuple<int, QType> Item2 => _obj.item2;
            }

            /// <summary>
            /// Proxy for case 1, which has a single field exposed as Item rather than Item1.
            /// </summary>
            [SpecialName]
            internal class ArrOfExprLView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal ArrOfExprL _obj;

                [DebuggerNonUserCode]
                public ArrOfExprLView(ArrOfExprL obj)
                {
                    _obj = obj;
                }

                /// <summary>
                /// Mapping is case 1, field 0. A single-field case uses the name Item.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
                [DebuggerNonUserCode]
                public FSharpList<Expr> Item => _obj.item;
            }

            /// <summary>
            /// Proxy for case 2, which has three fields: a condition and two array expressions.
            /// </summary>
            [SpecialName]
            internal class ArrIteView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal ArrIte _obj;

                [DebuggerNonUserCode]
                public ArrIteView(ArrIte obj)
                {
                    _obj = obj;
                }

                /// <summary>
                /// The three properties map to field indices 0, 1 and 2, in the order of the case's
                /// constructor parameters.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
                [DebuggerNonUserCode]
                public BoolExpr Item1 => _obj.item1;

                [CompilationMapping(SourceConstructFlags.Field, 2, 1)]
                [DebuggerNonUserCode]
                public ArrExpr Item2 => _obj.item2;

                [CompilationMapping(SourceConstructFlags.Field, 2, 2)]
                [DebuggerNonUserCode]
                public ArrExpr Item3 => _obj.item3;
            }

            /// <summary>
            /// Proxy for ArrCase. Its properties repeat ArrCase's own Item1 and Item2, but these
            /// are the ones the debugger displays.
            /// </summary>
            [SpecialName]
            internal class ArrCaseView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal ArrCase _obj;

                [DebuggerNonUserCode]
                public ArrCaseView(ArrCase obj)
                {
                    _obj = obj;
                }

                [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
                [DebuggerNonUserCode]
                public FSharpList<Tuple<BoolExpr, ArrExpr>> Item1 => _obj.item1;

                [CompilationMapping(SourceConstructFlags.Field, 3, 1)]
                [DebuggerNonUserCode]
                public ArrExpr Item2 => _obj.item2;
            }

            /// <summary>
            /// The proxy named in ArrArrAcc's DebuggerTypeProxy attribute. Its mapping numbers must
            /// stay at case 4.
            /// </summary>
            [SpecialName]
            internal class ArrArrAccView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal ArrArrAcc _obj;

                [DebuggerNonUserCode]
                public ArrArrAccView(ArrArrAcc obj)
                {
                    _obj = obj;
                }

                [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
                [DebuggerNonUserCode]
                public ArrExpr Item1 => _obj.item1;

                [CompilationMapping(SourceConstructFlags.Field, 4, 1)]
                [DebuggerNonUserCode]
                public NatExpr Item2 => _obj.item2;
            }

            /// <summary>
            /// The proxy named in ArrTupAcc's DebuggerTypeProxy attribute. Its mapping numbers must
            /// stay at case 5.
            /// </summary>
            [SpecialName]
            internal class ArrTupAccView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal ArrTupAcc _obj;

                [DebuggerNonUserCode]
                public ArrTupAccView(ArrTupAcc obj)
                {
                    _obj = obj;
                }

                [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
                [DebuggerNonUserCode]
                public TupExpr Item1 => _obj.item1;

                /// <summary>
                /// Shows the raw int index as stored, without interpretation.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 5, 1)]
                [DebuggerNonUserCode]
                public int Item2 => _obj.item2;
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [CompilationMapping(SourceConstructFlags.SumType)]
        public abstract partial class TupExpr : IEquatable<TupExpr>, IStructuralEquatable, IComparable<TupExpr>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// The case number, fixed at construction. Tag and every Is property read this one
            /// field.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int _tag;

            /// <summary>
            /// Internal, so only case classes inside this assembly can derive from TupExpr and
            /// choose a tag.
            /// </summary>
            [DebuggerNonUserCode]
            internal TupExpr(int _tag)
            {
                this._tag = _tag;
            }

            /// <summary>
            /// Factory for case 0. It returns the subclass typed as TupExpr, so callers recover the
            /// fields by checking Tag and then casting.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            [DebuggerNonUserCode]
            public static TupExpr NewTupVar(QName item1, FSharpList<QType> item2)
            {
                return new TupVar(item1, item2);
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsTupVar
            {
                [DebuggerNonUserCode]
                get
                {
                    // Tag 0 identifies TupVar. For example, a value from NewTupVar has Tag 0, so
                    // IsTupVar is true and the other five Is properties are false.
                    return Tag == 0;
                }
            }

            /// <summary>
            /// Case 1 wraps a list of general expressions. The list is stored as given, empty
            /// included.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            [DebuggerNonUserCode]
            public static TupExpr NewTupOfExprL(FSharpList<Expr> item)
            {
                return new TupOfExprL(item);
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsTupOfExprL
            {
                [DebuggerNonUserCode]
                get
                {
                    return Tag == 1;
                }
            }

            /// <summary>
            /// Case 2 holds a condition and two tuple expressions. Nothing is evaluated here; the
            /// parts are only stored.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
            [DebuggerNonUserCode]
            public static TupExpr NewTupIte(BoolExpr item1, TupExpr item2, TupExpr item3)
            {
                return new TupIte(item1, item2, item3);
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsTupIte
            {
                [DebuggerNonUserCode]
                get
                {
                    return Tag == 2;
                }
            }

            /// <summary>
            /// Case 3 takes a list of condition/tuple pairs plus a further tuple expression. An
            /// empty list is accepted.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
            [DebuggerNonUserCode]
            public static TupExpr NewTupCase(FSharpList<Tuple<BoolExpr, TupExpr>> item1, TupExpr item2)
            {
                return new TupCase(item1, item2);
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsTupCase
            {
                [DebuggerNonUserCode]
                get
                {
                    return Tag == 3;
                }
            }

            /// <summary>
            /// Case 4 indexes an array expression by a NatExpr. Its tag is the same number as
            /// ArrArrAcc's among array expressions.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
            [DebuggerNonUserCode]
            public static TupExpr NewTupArrAcc(ArrExpr item1, NatExpr item2)
            {
                return new TupArrAcc(item1, item2);
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsTupArrAcc
            {
                [DebuggerNonUserCode]
                get
                {
                    return Tag == 4;
                }
            }

            /// <summary>
            /// Case 5 indexes a tuple expression by a plain int, mirroring ArrTupAcc's tag 5.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
            [DebuggerNonUserCode]
            public static TupExpr NewTupTupAcc(TupExpr item1, int item2)
            {
                return new TupTupAcc(item1, item2);
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsTupTupAcc
            {
                [DebuggerNonUserCode]
                get
                {
                    return Tag == 5;
                }
            }

            /// <summary>
            /// Public read of the tag. The shown factories produce only values 0 through 5.
            /// </summary>
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int Tag
            {
                [DebuggerNonUserCode]
                get
                {
                    return _tag;
                }
            }

            [SpecialName]
            [DebuggerNonUserCode]
            internal object __DebugDisplay()
            {
                // Builds the debugger's one-line text by formatting this value with FSharp.Core's
                // %A structured printer. The format is parsed and applied on each call, so the
                // text is recomputed every time the debugger evaluates it.
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<TupExpr, string>>(new PrintfFormat<FSharpFunc<TupExpr, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
            }
        }
    }
}
