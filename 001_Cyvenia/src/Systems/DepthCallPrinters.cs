/*
 * Holds DepthCall, a nine-value record with F#-style structural ordering, equality and hashing,
 * and a set of small function objects that print text. The record checks its leading name fields
 * inline and hands every tie to helpers on Aif (CompareDepthCallRest, CompareDepthCallRestWith,
 * EqualDepthCallRest, HashDepthCall), so those helpers and the inline checks together define when
 * two records match. Each writer is an FSharpFunc that takes a string sink and pushes its output
 * into it only when Invoke runs, so building a writer prints nothing and text appears in the order
 * writers are invoked. The list writers capture further writers and print them between an indent
 * and a newline, which lets nested output be assembled ahead of time and printed later.
 */
namespace Cyvenia.Systems
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using Microsoft.FSharp.Collections;
    using Microsoft.FSharp.Core;
    using Cyvenia.Core;
    using static Cyvenia.Core.Expressions;
    using static Cyvenia.Core.Names;

    public static partial class Aif
    {
        [CompilationMapping(SourceConstructFlags.RecordType)]
        [Serializable]
        public sealed partial class DepthCall : IEquatable<DepthCall>, IStructuralEquatable, IComparable<DepthCall>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// The nine backing fields below are internal and not readonly; within this type only
            /// the constructor writes them, and the public properties only read them.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal QName DepthName;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal QName ClockName;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal BoolExpr SuspendCondition2;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal BoolExpr AbortCondition2;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal BoolExpr StrongCondition2;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal QName InsideName2;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal QName TermName;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal QName InvariantName;
            /// <summary>
            /// Each argument slot is optional: None leaves a position empty, while Some carries an
            /// expression paired with a boolean expression.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FSharpList<FSharpOption<Tuple<Expr, BoolExpr>>> Arguments2;

            /// <summary>
            /// The index in CompilationMapping gives this property's position among the record
            /// fields, 0 through 8, matching the constructor's parameter order; F# reflection reads
            /// these indices to order record fields, so renumbering one without the others would
            /// misalign values.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public QName nameM
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.DepthName;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public QName nameI
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.ClockName;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public BoolExpr SuspendCondition
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.SuspendCondition2;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public BoolExpr AbortCondition
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.AbortCondition2;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 4)]
            public BoolExpr StrongCondition
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.StrongCondition2;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 5)]
            public QName InsideName
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.InsideName2;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 6)]
            public QName TerminationName
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.TermName;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 7)]
            public QName invar
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.InvariantName;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 8)]
            public FSharpList<FSharpOption<Tuple<Expr, BoolExpr>>> Arguments
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.Arguments2;
                }
            }

            /// <summary>
            /// DynamicDependency keeps every public and non-public field and property of DepthCall
            /// from being trimmed, so reflection that reaches them only by name still finds them.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(DepthCall))]
            public DepthCall(QName nameM, QName nameI, BoolExpr susp, BoolExpr abrt, BoolExpr strg, QName insd, QName term, QName invar, FSharpList<FSharpOption<Tuple<Expr, BoolExpr>>> args)
            {
                // Values are stored as given, with no null checks; the argument list is kept by
                // reference rather than rebuilt.
                this.DepthName = nameM;
                this.ClockName = nameI;
                this.SuspendCondition2 = susp;
                this.AbortCondition2 = abrt;
                this.StrongCondition2 = strg;
                this.InsideName2 = insd;
                this.TermName = term;
                this.InvariantName = invar;
                this.Arguments2 = args;
            }

            /// <summary>
            /// Orders by DepthName first, using the generic comparer; only on a tie do the
            /// remaining fields decide, through CompareDepthCallRest. A null record sorts before any non-null one,
            /// and two nulls compare equal.
            /// </summary>
            public int CompareTo(DepthCall obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        int a;
                        // GenericComparer is F#'s default structural comparer, so this overload
                        // needs no comparer from the caller.
                        IComparer b = LanguagePrimitives.GenericComparer;
                        QName c = this.DepthName;
                        QName d = obj.DepthName;
                        a = c.CompareTo(d, b);
                        // Example: if this.DepthName orders before obj.DepthName, a is negative
                        // and is returned at once, whatever the other fields hold; only a equal to
                        // 0 reaches the tie-break call.
                        if (a < 0)
                        {
                            return a;
                        }
                        if (a > 0)
                        {
                            return a;
                        }
                        return Aif.CompareDepthCallRest(this, obj, null);
                    }
                    else
                    {
                        return 1;
                    }
                }
                else
                {
                    if (obj != null)
                    {
                        return -1;
                    }
                    return 0;
                }
            }

            public int CompareTo(object obj)
            {
                // The cast throws InvalidCastException when obj is some other type; a null obj
                // casts to null and then takes the branch that returns 1, so this record sorts
                // after null.
                DepthCall obj2 = (DepthCall)obj;
                return this.CompareTo(obj2);
            }

            /// <summary>
            /// Same shape as CompareTo(DepthCall), but the caller's comparer is used for DepthName
            /// and is also passed to CompareDepthCallRestWith, so it, not GenericComparer, governs
            /// the tie-break as well.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                DepthCall obj2 = (DepthCall)obj;
                // The cast above has the same rule as CompareTo(object): any non-DepthCall throws,
                // and null ends in the 1 or 0 branch.
                if (this != null)
                {
                    if (obj2 != null)
                    {
                        int a;
                        QName b = this.DepthName;
                        QName c = obj2.DepthName;
                        a = b.CompareTo(c, comp);
                        if (a < 0)
                        {
                            return a;
                        }
                        if (a > 0)
                        {
                            return a;
                        }
                        return Aif.CompareDepthCallRestWith(comp, this, obj2, null);
                    }
                    else
                    {
                        return 1;
                    }
                }
                else
                {
                    if (obj2 != null)
                    {
                        return -1;
                    }
                    return 0;
                }
            }

            /// <summary>
            /// The whole hash comes from HashDepthCall with the given comparer; a null record hashes to 0.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this != null)
                {
                    return Aif.HashDepthCall(comp, this, null);
                }
                else
                {
                    return 0;
                }
            }

            /// <summary>
            /// Hashes through F#'s generic equality comparer. Any change to the fields compared in
            /// Equals has to be matched in HashDepthCall, so that equal records still hash alike.
            /// </summary>
            public sealed override int GetHashCode()
            {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// DepthName and ClockName are checked first, so a mismatch on either name returns
            /// before the other fields are compared in EqualDepthCallRest. Two null references are equal, and null
            /// never equals a non-null record.
            /// </summary>
            public bool Equals(DepthCall obj, IEqualityComparer comp)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        QName a;
                        QName b;
                        a = this.DepthName;
                        b = obj.DepthName;
                        if (a.Equals(b, comp))
                        {
                            a = this.ClockName;
                            b = obj.ClockName;
                            if (a.Equals(b, comp))
                            {
                                return Aif.EqualDepthCallRest(this, obj, comp, null);
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                // Reached only when this is null, so the result is true exactly when obj is null
                // too.
                return obj == null;
            }

            public bool Equals(object obj, IEqualityComparer comp)
            {
                // Using as rather than a cast means null or any other type yields false instead of
                // throwing, unlike the CompareTo overloads that take object.
                DepthCall other = obj as DepthCall;
                if (other != null)
                {
                    return this.Equals(other, comp);
                }
                return false;
            }
        }

        /// <summary>
        /// Prints one indented group: PrnIndent first, then every captured writer through PrnList,
        /// then a closing newline; the list is fixed at construction, so invoking the writer twice
        /// prints the same items twice.
        /// </summary>
        [Serializable]
        internal sealed class IndentedListWriter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> seqL;

            [DebuggerNonUserCode]
            internal IndentedListWriter(FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> seqL)
            {
                this.seqL = seqL;
            }

            /// <summary>
            /// The result is whatever the sink returns for the final newline, so the order indent,
            /// items, newline is also the order in which strFn sees its calls.
            /// </summary>
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                Printer.PrnIndent(strFn);
                Printer.PrnList(seqL, strFn);
                return strFn.Invoke("\n");
            }
        }

        /// <summary>
        /// Stateless label writer; the shared Instance avoids a new object per use, and the label
        /// ends in a space so whatever prints next follows on the same line.
        /// </summary>
        [Serializable]
        internal sealed class ParamLabelWriter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            [DebuggerNonUserCode]
            internal ParamLabelWriter()
            {
            }

            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                return strFn.Invoke("prmt : ");
            }

            internal static readonly ParamLabelWriter Instance = new ParamLabelWriter();
        }

        /// <summary>
        /// Same sequence as IndentedListWriter: indent, captured writers, newline; the two differ
        /// only in type, so a change to this line layout has to be made in each of the three
        /// indented writers to keep output consistent.
        /// </summary>
        [Serializable]
        internal sealed class IndentedBodyWriter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> seqL;

            [DebuggerNonUserCode]
            internal IndentedBodyWriter(FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> seqL)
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
        /// Emits the inst label; like ParamLabelWriter it holds no state, so the single Instance
        /// can be shared by every caller.
        /// </summary>
        [Serializable]
        internal sealed class InstanceLabelWriter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            [DebuggerNonUserCode]
            internal InstanceLabelWriter()
            {
            }

            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                return strFn.Invoke("inst : ");
            }

            internal static readonly InstanceLabelWriter Instance = new InstanceLabelWriter();
        }

        /// <summary>
        /// Third copy of the indent, items, newline pattern; which of the three a caller builds
        /// decides only the runtime type, not the text produced.
        /// </summary>
        [Serializable]
        internal sealed class IndentedSequenceWriter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> seqL;

            [DebuggerNonUserCode]
            internal IndentedSequenceWriter(FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> seqL)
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
        /// Prints its Body writers as a block titled surface call; PrnLabelledBlock receives the
        /// sink and does all of the printing, including the title.
        /// </summary>
        [Serializable]
        internal sealed class SurfaceCallWriter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> Body;

            [DebuggerNonUserCode]
            internal SurfaceCallWriter(FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> ch)
            {
                // The constructor parameter is named ch but lands in Body; the list is kept by
                // reference, not copied.
                this.Body = ch;
            }

            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                Printer.PrnLabelledBlock("surface call", this.Body, strFn);
                // null is how F# represents the unit value at run time, so returning it satisfies
                // the Unit result without another call to the sink.
                return null;
            }
        }
    }
}
