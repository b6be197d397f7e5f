/*
 * Holds the small function objects that the specification code hands to F# list, set and map
 * operations to print parameter blocks, join specifications by conjunction or disjunction, collect
 * free variables and apply substitutions. Each is an FSharpFunc whose Invoke does one step. A
 * printer takes a string sink and writes to it. A free-variable function turns an equation,
 * fixpoint entry or expression into an FSharpSet of (name, type) pairs. A substitution function
 * rebuilds a (sign, name, body) fixpoint entry, keeping sign and name and changing only the body.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.Serialization;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using PrintFn = Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>;
using TypedVar = System.Tuple<Cyvenia.Core.Names.QName, Cyvenia.Core.Types.QType>;
using FixEntry = System.Tuple<Cyvenia.Core.Specifications.FixSign, Cyvenia.Core.Names.QName, Cyvenia.Core.Specifications.SpecExpr>;

namespace Cyvenia.Core
{
    public static partial class Specifications
    {
        internal sealed partial class ParamBlockPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            /// <summary>
            /// Printing is deferred: the constructor only stores the parameter printer and the
            /// child printers, and nothing is written until Invoke is given a string sink.
            /// </summary>
            [DebuggerNonUserCode]
            internal ParamBlockPrinter(PrintFn param, FSharpList<PrintFn> children)
            {
                this.param = param;
                this.Children = children;
            }

            /// <summary>
            /// The whole layout is left to Printer.PrnParamBlock with the stored parts and the
            /// sink; returning null is how F# unit is represented on the .NET side.
            /// </summary>
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                Printer.PrnParamBlock(param, Children, strFn);
                return null;
            }
        }

        /// <summary>
        /// Prints a list of printers as one indented line; the call order (indent, then the items,
        /// then a newline) fixes the layout.
        /// </summary>
        [Serializable]
        internal sealed class IndentedListPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            /// <summary>
            /// Printers for the line's items, handed to PrnList together with the sink; the indent
            /// and the trailing newline are written whatever this list holds.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpList<PrintFn> seqL;

            [DebuggerNonUserCode]
            internal IndentedListPrinter(FSharpList<PrintFn> seqL)
            {
                this.seqL = seqL;
            }

            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                Printer.PrnIndent(strFn);
                Printer.PrnList(seqL, strFn);
                // The unit from writing the newline becomes this printer's own result.
                return strFn.Invoke("\n");
            }
        }

        /// <summary>
        /// Runs the same indent, list and newline steps as IndentedListPrinter over its own list of
        /// printers.
        /// </summary>
        [Serializable]
        internal sealed class IndentedSeqPrinter2 : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpList<PrintFn> seqL;

            [DebuggerNonUserCode]
            internal IndentedSeqPrinter2(FSharpList<PrintFn> seqL)
            {
                this.seqL = seqL;
            }

            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                Printer.PrnIndent(strFn);
                Printer.PrnList(seqL, strFn);
                return strFn.Invoke("\n");
            }
        }

        /// <summary>
        /// Does the same deferred parameter-block printing as ParamBlockPrinter, with its two
        /// fields declared here and hidden from the debugger view.
        /// </summary>
        [Serializable]
        internal sealed class ParamBlockLinePrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public PrintFn param;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpList<PrintFn> Children;

            [DebuggerNonUserCode]
            internal ParamBlockLinePrinter(PrintFn param, FSharpList<PrintFn> children)
            {
                this.param = param;
                this.Children = children;
            }

            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                Printer.PrnParamBlock(param, Children, strFn);
                return null;
            }
        }

        /// <summary>
        /// Takes both operands as one tuple, the shape needed where a function of a pair is
        /// expected, and joins them with MkSpecConj. Item1 stays the left operand, so a reduction
        /// keeps the order of its inputs.
        /// </summary>
        [Serializable]
        internal sealed class ConjunctionCombiner : FSharpFunc<Tuple<SpecExpr, SpecExpr>, SpecExpr>
        {
            [DebuggerNonUserCode]
            internal ConjunctionCombiner()
            {
            }

            public override SpecExpr Invoke(Tuple<SpecExpr, SpecExpr> tupledArg)
            {
                SpecExpr left = tupledArg.Item1;
                SpecExpr right = tupledArg.Item2;
                return Specifications.MkSpecConj(left, right);
            }

            /// <summary>
            /// A single shared instance is enough because the combiner holds no state.
            /// </summary>
            internal static readonly ConjunctionCombiner Instance = new ConjunctionCombiner();
        }

        /// <summary>
        /// Same tupled shape as ConjunctionCombiner, but joins the pair with MkSpecDisj, again
        /// keeping Item1 on the left.
        /// </summary>
        [Serializable]
        internal sealed class DisjunctionCombiner : FSharpFunc<Tuple<SpecExpr, SpecExpr>, SpecExpr>
        {
            [DebuggerNonUserCode]
            internal DisjunctionCombiner()
            {
            }

            public override SpecExpr Invoke(Tuple<SpecExpr, SpecExpr> tupledArg)
            {
                SpecExpr left = tupledArg.Item1;
                SpecExpr right = tupledArg.Item2;
                return Specifications.MkSpecDisj(left, right);
            }

            /// <summary>
            /// Shared instance; the combiner holds no state.
            /// </summary>
            internal static readonly DisjunctionCombiner Instance = new DisjunctionCombiner();
        }

        /// <summary>
        /// An exception that carries no data of its own, so its structural equality treats every
        /// instance as the same value.
        /// </summary>
        [Serializable]
        public class GetAtomFailure : Exception, IStructuralEquatable
        {
            public GetAtomFailure()
            {
            }

            protected GetAtomFailure(SerializationInfo info, StreamingContext context) : base(info, context)
            {
            }

            /// <summary>
            /// The text is produced on each read by formatting the exception itself with the %+A
            /// structured format, not taken from a stored message.
            /// </summary>
            public override string Message
            {
                get
                {
                    return ExtraTopLevelOperators.PrintFormatToString(
                        new PrintfFormat<FSharpFunc<GetAtomFailure, string>, Unit, string, string, GetAtomFailure>("%+A")).Invoke(this);
                }
            }

            /// <summary>
            /// Returns 0 for every instance, which agrees with the Equals overloads treating any
            /// two GetAtomFailure values as equal.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                return 0;
            }

            public override int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// True exactly when obj is a GetAtomFailure; the comparer is not consulted, as there
            /// are no fields to compare.
            /// </summary>
            public bool Equals(Exception obj, IEqualityComparer comp)
            {
                return obj is GetAtomFailure;
            }

            public bool Equals(object obj, IEqualityComparer comp)
            {
                // Null and objects that are not exceptions fail the cast and so compare unequal.
                Exception other = obj as Exception;
                if (other != null)
                {
                    return Equals(other, comp);
                }
                return false;
            }

            public bool Equals(Exception obj)
            {
                return obj is GetAtomFailure;
            }

            public override bool Equals(object obj)
            {
                // Same rule as the comparer overload: only another GetAtomFailure counts as equal.
                Exception other = obj as Exception;
                if (other != null)
                {
                    return Equals(other);
                }
                return false;
            }
        }

        /// <summary>
        /// Turns a fixpoint entry into its name paired with the bool type; sign and body are not
        /// read.
        /// </summary>
        [Serializable]
        internal sealed class FixEntryBoolType : FSharpFunc<FixEntry, TypedVar>
        {
            [DebuggerNonUserCode]
            internal FixEntryBoolType()
            {
            }

            public override TypedVar Invoke(FixEntry tupledArg)
            {
                Names.QName name = tupledArg.Item2;
                return new TypedVar(name, Types.QType.Qbool);
            }

            internal static readonly FixEntryBoolType Instance = new FixEntryBoolType();
        }

        /// <summary>
        /// Yields whatever FVarsSpecExpr returns for the entry's body; the sign and name take no
        /// part in the result.
        /// </summary>
        [Serializable]
        internal sealed class FixSpecFreeVars : FSharpFunc<FixEntry, FSharpSet<TypedVar>>
        {
            [DebuggerNonUserCode]
            internal FixSpecFreeVars()
            {
            }

            public override FSharpSet<TypedVar> Invoke(FixEntry tupledArg)
            {
                SpecExpr spec = tupledArg.Item3;
                return Specifications.FVarsSpecExpr(spec);
            }

            internal static readonly FixSpecFreeVars Instance = new FixSpecFreeVars();
        }

        /// <summary>
        /// Builds a bool-typed variable from an integer index through QName.NewBasicName, so index
        /// 3 gives the pair (NewBasicName 3, Qbool).
        /// </summary>
        [Serializable]
        internal sealed class IndexToBoolVar : FSharpFunc<int, TypedVar>
        {
            [DebuggerNonUserCode]
            internal IndexToBoolVar()
            {
            }

            public override TypedVar Invoke(int qi)
            {
                return new TypedVar(Names.QName.NewBasicName(qi), Types.QType.Qbool);
            }

            internal static readonly IndexToBoolVar Instance = new IndexToBoolVar();
        }

        /// <summary>
        /// Wraps Expressions.FVarsBoolExpr as a function object so it can be mapped over
        /// collections of boolean expressions.
        /// </summary>
        [Serializable]
        internal sealed class BoolExprFreeVars : FSharpFunc<Expressions.BoolExpr, FSharpSet<TypedVar>>
        {
            [DebuggerNonUserCode]
            internal BoolExprFreeVars()
            {
            }

            public override FSharpSet<TypedVar> Invoke(Expressions.BoolExpr expr)
            {
                return Expressions.FVarsBoolExpr(expr);
            }

            internal static readonly BoolExprFreeVars Instance = new BoolExprFreeVars();
        }

        /// <summary>
        /// Same index-to-variable mapping as IndexToBoolVar: a basic name from the index, always
        /// typed bool.
        /// </summary>
        [Serializable]
        internal sealed class IndexToBoolVarAlt : FSharpFunc<int, TypedVar>
        {
            [DebuggerNonUserCode]
            internal IndexToBoolVarAlt()
            {
            }

            public override TypedVar Invoke(int qi)
            {
                return new TypedVar(Names.QName.NewBasicName(qi), Types.QType.Qbool);
            }

            internal static readonly IndexToBoolVarAlt Instance = new IndexToBoolVarAlt();
        }

        /// <summary>
        /// Another function object over FVarsBoolExpr, returning the free-variable set of one
        /// boolean expression.
        /// </summary>
        [Serializable]
        internal sealed class BoolExprVarSet : FSharpFunc<Expressions.BoolExpr, FSharpSet<TypedVar>>
        {
            [DebuggerNonUserCode]
            internal BoolExprVarSet()
            {
            }

            public override FSharpSet<TypedVar> Invoke(Expressions.BoolExpr expr)
            {
                return Expressions.FVarsBoolExpr(expr);
            }

            internal static readonly BoolExprVarSet Instance = new BoolExprVarSet();
        }

        /// <summary>
        /// Only rhs contributes to the result; stateVar is not included here.
        /// </summary>
        [Serializable]
        internal sealed class TransEquFreeVars : FSharpFunc<TransEqu, FSharpSet<TypedVar>>
        {
            [DebuggerNonUserCode]
            internal TransEquFreeVars()
            {
            }

            public override FSharpSet<TypedVar> Invoke(TransEqu eq)
            {
                return Expressions.FVarsBoolExpr(eq.rhs);
            }

            internal static readonly TransEquFreeVars Instance = new TransEquFreeVars();
        }

        /// <summary>
        /// An output equation's free variables come from its right-hand side alone, through
        /// FVarsBoolExpr; no other field of the equation is read.
        /// </summary>
        [Serializable]
        internal sealed class OutputEquFreeVars : FSharpFunc<OutputEqu, FSharpSet<TypedVar>>
        {
            [DebuggerNonUserCode]
            internal OutputEquFreeVars()
            {
            }

            public override FSharpSet<TypedVar> Invoke(OutputEqu eq)
            {
                return Expressions.FVarsBoolExpr(eq.rhs);
            }

            internal static readonly OutputEquFreeVars Instance = new OutputEquFreeVars();
        }

        /// <summary>
        /// The variable is named from stateVar and always typed bool.
        /// </summary>
        [Serializable]
        internal sealed class TransEquVarName : FSharpFunc<TransEqu, TypedVar>
        {
            [DebuggerNonUserCode]
            internal TransEquVarName()
            {
            }

            public override TypedVar Invoke(TransEqu tr)
            {
                // stateVar goes through the same NewBasicName as the indices in IndexToBoolVar, so
                // an equation whose stateVar equals such an index yields an equal pair, and the
                // two kinds of set can be compared or united.
                return new TypedVar(Names.QName.NewBasicName(tr.stateVar), Types.QType.Qbool);
            }

            internal static readonly TransEquVarName Instance = new TransEquVarName();
        }

        /// <summary>
        /// Also just FVarsBoolExpr on its argument, giving one expression's free variables.
        /// </summary>
        [Serializable]
        internal sealed class BoolExprVarSetAlt : FSharpFunc<Expressions.BoolExpr, FSharpSet<TypedVar>>
        {
            [DebuggerNonUserCode]
            internal BoolExprVarSetAlt()
            {
            }

            public override FSharpSet<TypedVar> Invoke(Expressions.BoolExpr expr)
            {
                return Expressions.FVarsBoolExpr(expr);
            }

            internal static readonly BoolExprVarSetAlt Instance = new BoolExprVarSetAlt();
        }

        /// <summary>
        /// Folding step over a map of specifications: for each (key, value) it unions the value's
        /// free variables into the running set s, and the key is never read. With s = {a} and a
        /// value whose free variables are {a, b}, the result is {a, b}; the shared a appears once
        /// because the result is a set.
        /// </summary>
        [Serializable]
        internal sealed class SpecExprVarAccumulator<TKey> : OptimizedClosures.FSharpFunc<FSharpSet<TypedVar>, TKey, SpecExpr, FSharpSet<TypedVar>>
        {
            [DebuggerNonUserCode]
            internal SpecExprVarAccumulator()
            {
            }

            /// <summary>
            /// Deriving from OptimizedClosures lets a fold pass all three arguments in one call
            /// rather than through curried applications.
            /// </summary>
            public override FSharpSet<TypedVar> Invoke(FSharpSet<TypedVar> s, TKey key, SpecExpr tau)
            {
                FSharpSet<TypedVar> vars = Specifications.FVarsSpecExpr(tau);
                return vars + s;
            }

            internal static readonly SpecExprVarAccumulator<TKey> Instance = new SpecExprVarAccumulator<TKey>();
        }

        /// <summary>
        /// Maps a fixpoint entry to (name, bool) and ignores sign and body, like FixEntryBoolType.
        /// </summary>
        [Serializable]
        internal sealed class FixEntryBoolTypeAlt : FSharpFunc<FixEntry, TypedVar>
        {
            [DebuggerNonUserCode]
            internal FixEntryBoolTypeAlt()
            {
            }

            public override TypedVar Invoke(FixEntry tupledArg)
            {
                Names.QName name = tupledArg.Item2;
                return new TypedVar(name, Types.QType.Qbool);
            }

            internal static readonly FixEntryBoolTypeAlt Instance = new FixEntryBoolTypeAlt();
        }

        /// <summary>
        /// Applies the stored name-to-specification map to an entry's body with SubstSpecExpr.
        /// </summary>
        [Serializable]
        internal sealed class SpecSubstitution : FSharpFunc<FixEntry, FixEntry>
        {
            /// <summary>
            /// Set once by the constructor and used for every entry this function is applied to.
            /// </summary>
            public FSharpMap<Names.QName, SpecExpr> Substitution;

            [DebuggerNonUserCode]
            internal SpecSubstitution(FSharpMap<Names.QName, SpecExpr> substitution)
            {
                Substitution = substitution;
            }

            public override FixEntry Invoke(FixEntry tupledArg)
            {
                FixSign sign = tupledArg.Item1;
                Names.QName name = tupledArg.Item2;
                SpecExpr spec = tupledArg.Item3;
                return new FixEntry(sign, name, Specifications.SubstSpecExpr(Substitution, spec));
            }
        }

        /// <summary>
        /// Rewrites an entry's body by passing the stored boolean-expression mapper and the body to
        /// AppToAtoms; how the mapper reaches the parts of the body is decided there.
        /// </summary>
        [Serializable]
        internal sealed class AppToAtomsMapper : FSharpFunc<FixEntry, FixEntry>
        {
            public FSharpFunc<Expressions.BoolExpr, Expressions.BoolExpr> Mapper;

            [DebuggerNonUserCode]
            internal AppToAtomsMapper(FSharpFunc<Expressions.BoolExpr, Expressions.BoolExpr> mapper)
            {
                this.Mapper = mapper;
            }

            public override FixEntry Invoke(FixEntry tupledArg)
            {
                FixSign sign = tupledArg.Item1;
                Names.QName name = tupledArg.Item2;
                SpecExpr spec = tupledArg.Item3;
                return new FixEntry(sign, name, Specifications.AppToAtoms(Mapper, spec));
            }
        }

        /// <summary>
        /// Same fold step as SpecExprVarAccumulator but for a map whose values are plain
        /// expressions, using Expressions.FVarsExpr; again only the values contribute, and the
        /// result grows as a set union.
        /// </summary>
        [Serializable]
        internal sealed class ExprVarAccumulator<TKey> : OptimizedClosures.FSharpFunc<FSharpSet<TypedVar>, TKey, Expressions.Expr, FSharpSet<TypedVar>>
        {
            [DebuggerNonUserCode]
            internal ExprVarAccumulator()
            {
            }

            public override FSharpSet<TypedVar> Invoke(FSharpSet<TypedVar> s, TKey key, Expressions.Expr tau)
            {
                FSharpSet<TypedVar> vars = Expressions.FVarsExpr(tau);
                return vars + s;
            }

            internal static readonly ExprVarAccumulator<TKey> Instance = new ExprVarAccumulator<TKey>();
        }

        /// <summary>
        /// Another entry-to-(name, bool) mapping that reads only Item2 of the tuple.
        /// </summary>
        [Serializable]
        internal sealed class FixEntryBoolTypeSecond : FSharpFunc<FixEntry, TypedVar>
        {
            [DebuggerNonUserCode]
            internal FixEntryBoolTypeSecond()
            {
            }

            public override TypedVar Invoke(FixEntry tupledArg)
            {
                Names.QName name = tupledArg.Item2;
                return new TypedVar(name, Types.QType.Qbool);
            }

            internal static readonly FixEntryBoolTypeSecond Instance = new FixEntryBoolTypeSecond();
        }

        /// <summary>
        /// Substitutes expressions for names inside an entry's body through SubstAtoms, whereas
        /// SpecSubstitution puts whole specifications in place of names.
        /// </summary>
        [Serializable]
        internal sealed class AtomSubstitution : FSharpFunc<FixEntry, FixEntry>
        {
            public FSharpMap<Names.QName, Expressions.Expr> Substitution;

            [DebuggerNonUserCode]
            internal AtomSubstitution(FSharpMap<Names.QName, Expressions.Expr> substitution)
            {
                Substitution = substitution;
            }

            public override FixEntry Invoke(FixEntry tupledArg)
            {
                FixSign sign = tupledArg.Item1;
                Names.QName name = tupledArg.Item2;
                SpecExpr spec = tupledArg.Item3;
                return new FixEntry(sign, name, Specifications.SubstAtoms(Substitution, spec));
            }
        }

        /// <summary>
        /// A key-value function that ignores the key xn and applies the stored map to the value,
        /// the shape a map-over-map step expects: mapping it over a map m gives m with the same
        /// keys and each value substituted.
        /// </summary>
        [Serializable]
        internal sealed class SpecExprSubstitution : OptimizedClosures.FSharpFunc<Names.QName, SpecExpr, SpecExpr>
        {
            public FSharpMap<Names.QName, SpecExpr> Substitution;

            [DebuggerNonUserCode]
            internal SpecExprSubstitution(FSharpMap<Names.QName, SpecExpr> substitution)
            {
                this.Substitution = substitution;
            }

            public override SpecExpr Invoke(Names.QName xn, SpecExpr vx)
            {
                return Specifications.SubstSpecExpr(Substitution, vx);
            }
        }
    }
}
