/*
 * Renders a DepthCall as multi-line text by composing small printer objects, each a function that
 * takes a string sink and pushes its text into it. The printer property assembles the parts in a
 * fixed order: a header of clock and depth names joined by " : ", a block of arguments, five
 * labelled lines for the suspend, abort and strong conditions and the inside and term names, and a
 * final labelled entry for the invariant name, all wrapped in a LabelledBlockPrinter. Building the
 * printer writes nothing; text appears only when the returned function is invoked with a sink, as
 * ToString does through Prn2Str. Label printers are shared stateless singletons, while header and
 * body printers hold the list they print and emit indentation, that list and a newline. Equality
 * with another DepthCall is delegated to Aif.EqualDepthCalls.
 */
using System;
using System.Collections;
using System.Diagnostics;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Reflection;
using Cyvenia.Core;
using static Cyvenia.Core.Names;
using static Cyvenia.Core.Expressions;
using Cyvenia.Systems;

namespace Cyvenia.Systems
{
    public static partial class Aif
    {
        public sealed partial class DepthCall : IEquatable<DepthCall>, IStructuralEquatable, IComparable<DepthCall>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// Builds a fresh printer tree on every get, reading the current clock, depth,
            /// argument, condition and name members, so the result reflects the object at the time
            /// of the call rather than being cached.
            /// </summary>
            public FSharpFunc<FSharpFunc<string, Unit>, Unit> printer
            {
                get
                {
                    // The locals items, name and condition are reused for each section; this is
                    // safe because each list or sub-printer is built and handed to its constructor
                    // before the local is overwritten, and an FSharpList is immutable.
                    FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> parts, items;
                    QName name = this.ClockName;
                    // Every name and condition printer in this getter is obtained by passing the
                    // same argument 1000 to its pprinter, so all sections are rendered alike.
                    FSharpFunc<FSharpFunc<string, Unit>, Unit> clockPrinter = name.pprinter.Invoke(1000);
                    FSharpFunc<FSharpFunc<string, Unit>, Unit> separator = SeparatorPrinter.Instance;
                    name = this.DepthName;
                    // Header contents in order: clock name, " : ", depth name, printed by
                    // NamedHeaderPrinter on one indented line ending with a newline.
                    items = FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Cons(clockPrinter,
                        FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Cons(separator,
                            FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Cons(name.pprinter.Invoke(1000),
                                FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Empty)));
                    FSharpFunc<FSharpFunc<string, Unit>, Unit> header = new NamedHeaderPrinter(items);
                    // Maps every element of Arguments2 through ArgumentPrinter, which calls
                    // Aif.PrnArgument, giving one printer per argument in the same order; an empty
                    // Arguments2 gives an empty list.
                    items = Cyvenia.Core.Printer.PrnMap<FSharpOption<Tuple<Expr, BoolExpr>>, FSharpFunc<FSharpFunc<string, Unit>, Unit>>(ArgumentPrinter.Instance, this.Arguments2);
                    // The argument printers are laid out by PrnBlock rather than as a single
                    // labelled line like the sections below.
                    FSharpFunc<FSharpFunc<string, Unit>, Unit> argumentsBlock = new BlockPrinter(items);
                    FSharpFunc<FSharpFunc<string, Unit>, Unit> suspendLabel = SuspendLabelPrinter.Instance;
                    BoolExpr condition = this.SuspendCondition2;
                    // Each labelled line is a two-item list of a fixed label and the value
                    // printer, wrapped in its own body printer that adds indentation and a
                    // trailing newline.
                    items = FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Cons(suspendLabel,
                        FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Cons(condition.pprinter.Invoke(1000),
                            FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Empty));
                    FSharpFunc<FSharpFunc<string, Unit>, Unit> suspendLine = new SuspendBodyPrinter(items);
                    FSharpFunc<FSharpFunc<string, Unit>, Unit> abortLabel = AbortLabelPrinter.Instance;
                    condition = this.AbortCondition2;
                    items = FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Cons(abortLabel,
                        FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Cons(condition.pprinter.Invoke(1000),
                            FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Empty));
                    FSharpFunc<FSharpFunc<string, Unit>, Unit> abortLine = new AbortBodyPrinter(items);
                    // The strong-condition line uses StringLabelPrinter and StringBodyPrinter,
                    // which print "strg  : " despite their names.
                    FSharpFunc<FSharpFunc<string, Unit>, Unit> strongLabel = StringLabelPrinter.Instance;
                    condition = this.StrongCondition2;
                    items = FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Cons(strongLabel,
                        FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Cons(condition.pprinter.Invoke(1000),
                            FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Empty));
                    FSharpFunc<FSharpFunc<string, Unit>, Unit> strongLine = new StringBodyPrinter(items);
                    FSharpFunc<FSharpFunc<string, Unit>, Unit> insideLabel = InsideLabelPrinter.Instance;
                    name = this.InsideName2;
                    items = FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Cons(insideLabel,
                        FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Cons(name.pprinter.Invoke(1000),
                            FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Empty));
                    FSharpFunc<FSharpFunc<string, Unit>, Unit> insideLine = new InsideBodyPrinter(items);
                    FSharpFunc<FSharpFunc<string, Unit>, Unit> termLabel = TermLabelPrinter.Instance;
                    name = this.TermName;
                    items = FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Cons(termLabel,
                        FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Cons(name.pprinter.Invoke(1000),
                            FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Empty));
                    FSharpFunc<FSharpFunc<string, Unit>, Unit> termLine = new TermBodyPrinter(items);
                    // The invariant entry takes EmptyPrintAction as its label; that class prints
                    // "invar : ", so the label is not empty despite the name.
                    FSharpFunc<FSharpFunc<string, Unit>, Unit> invariantLabel = EmptyPrintAction.Instance;
                    name = this.InvariantName;
                    items = FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Cons(invariantLabel,
                        FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Cons(name.pprinter.Invoke(1000),
                            FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Empty));
                    // Final section order: header, arguments block, susp, abrt, strg, insd, term,
                    // then the invariant entry; reordering this list reorders the printed output.
                    parts = FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Cons(header,
                        FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Cons(argumentsBlock,
                            FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Cons(suspendLine,
                                FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Cons(abortLine,
                                    FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Cons(strongLine,
                                        FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Cons(insideLine,
                                            FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Cons(termLine,
                                                FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Cons(
                                                    new IndentedListPrinter(items), FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Empty))))))));
                    // Nothing has been printed yet; the caller supplies the string sink when
                    // invoking the returned printer.
                    return new LabelledBlockPrinter(parts);
                }
            }
            /// <summary>
            /// Renders the whole printer tree into one string, so the text matches what printer
            /// would emit to any other sink.
            /// </summary>
            public override sealed string ToString()
            {
                return Cyvenia.Core.Printer.Prn2Str(this.printer);
            }
            /// <summary>
            /// Structural comparison is delegated to Aif.EqualDepthCalls, passing null as its third
            /// argument.
            /// </summary>
            public bool Equals(DepthCall obj)
            {
                if (this != null)
                {
                    return Aif.EqualDepthCalls(this, obj, null);
                }
                else
                {
                    // In this branch the result is true only when obj is also null.
                    return !(obj != null);
                }
            }
            /// <summary>
            /// Any object that is not a DepthCall, including null, compares unequal; a DepthCall
            /// goes to the typed Equals above.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                var tmp = obj as DepthCall;
                if (tmp != null)
                {
                    return Equals(tmp);
                }
                else
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Stateless printer that emits the " : " separating the clock and depth names in the
        /// header; one shared instance is used.
        /// </summary>
        [Serializable]
        internal sealed class SeparatorPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            [DebuggerNonUserCode]
            internal SeparatorPrinter()
            {
            }
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                return strFn.Invoke(" : ");
            }
            internal static readonly SeparatorPrinter Instance = new SeparatorPrinter();
        }
        /// <summary>
        /// Prints one header line: indentation from PrnIndent, the held list via PrnList, then a
        /// newline.
        /// </summary>
        [Serializable]
        internal sealed class NamedHeaderPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            /// <summary>
            /// List of printers emitted in order on the header line, fixed when the object is
            /// constructed.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> seqL;
            [DebuggerNonUserCode]
            internal NamedHeaderPrinter(FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> seqL)
            {
                this.seqL = seqL;
            }
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                // Indentation comes before the list, so the line starts at the current indent
                // level kept by Printer.
                Cyvenia.Core.Printer.PrnIndent(strFn);
                Cyvenia.Core.Printer.PrnList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>(this.seqL, strFn);
                // The newline ends the header so the next section starts on its own line.
                return strFn.Invoke("\n");
            }
        }
        /// <summary>
        /// Adapts Aif.PrnArgument to the function shape PrnMap expects, turning one optional
        /// expression and condition pair into a printer.
        /// </summary>
        [Serializable]
        internal sealed class ArgumentPrinter : FSharpFunc<FSharpOption<Tuple<Expr, BoolExpr>>, FSharpFunc<FSharpFunc<string, Unit>, Unit>>
        {
            [DebuggerNonUserCode]
            internal ArgumentPrinter()
            {
            }
            public override FSharpFunc<FSharpFunc<string, Unit>, Unit> Invoke(FSharpOption<Tuple<Expr, BoolExpr>> arg)
            {
                return Aif.PrnArgument(arg);
            }
            internal static readonly ArgumentPrinter Instance = new ArgumentPrinter();
        }
        /// <summary>
        /// Prints the argument printers through PrnBlock, which handles their layout.
        /// </summary>
        [Serializable]
        internal sealed class BlockPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> seqL;
            [DebuggerNonUserCode]
            internal BlockPrinter(FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> seqL)
            {
                this.seqL = seqL;
            }
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                Cyvenia.Core.Printer.PrnBlock<FSharpFunc<FSharpFunc<string, Unit>, Unit>>(this.seqL, strFn);
                // Returns null as the unit value, since F# represents unit as null, matching what
                // strFn.Invoke returns in the other printers.
                return null;
            }
        }
        /// <summary>
        /// Shared stateless label for the suspend condition line.
        /// </summary>
        [Serializable]
        internal sealed class SuspendLabelPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            [DebuggerNonUserCode]
            internal SuspendLabelPrinter()
            {
            }
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                // Each label is padded to eight characters ("susp  : ", "abrt  : ", "strg  : ",
                // "insd  : ", "term  : ", "invar : ") so the values that follow start in the same
                // column; a new label must keep that width to stay aligned.
                return strFn.Invoke("susp  : ");
            }
            internal static readonly SuspendLabelPrinter Instance = new SuspendLabelPrinter();
        }
        /// <summary>
        /// Prints the suspend line: indentation, the label and condition from the held list, then a
        /// newline; the abort, strong, inside and term body printers below have the same shape, so
        /// a format change must be repeated in each.
        /// </summary>
        [Serializable]
        internal sealed class SuspendBodyPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> seqL;
            [DebuggerNonUserCode]
            internal SuspendBodyPrinter(FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> seqL)
            {
                this.seqL = seqL;
            }
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                Cyvenia.Core.Printer.PrnIndent(strFn);
                Cyvenia.Core.Printer.PrnList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>(this.seqL, strFn);
                return strFn.Invoke("\n");
            }
        }
        /// <summary>
        /// Shared stateless label for the abort condition line.
        /// </summary>
        [Serializable]
        internal sealed class AbortLabelPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            [DebuggerNonUserCode]
            internal AbortLabelPrinter()
            {
            }
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                return strFn.Invoke("abrt  : ");
            }
            internal static readonly AbortLabelPrinter Instance = new AbortLabelPrinter();
        }
        /// <summary>
        /// Prints the abort line as indentation, label and condition, then a newline.
        /// </summary>
        [Serializable]
        internal sealed class AbortBodyPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> seqL;
            [DebuggerNonUserCode]
            internal AbortBodyPrinter(FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> seqL)
            {
                this.seqL = seqL;
            }
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                Cyvenia.Core.Printer.PrnIndent(strFn);
                Cyvenia.Core.Printer.PrnList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>(this.seqL, strFn);
                return strFn.Invoke("\n");
            }
        }
        /// <summary>
        /// Shared stateless label for the strong condition line.
        /// </summary>
        [Serializable]
        internal sealed class StringLabelPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            [DebuggerNonUserCode]
            internal StringLabelPrinter()
            {
            }
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                return strFn.Invoke("strg  : ");
            }
            internal static readonly StringLabelPrinter Instance = new StringLabelPrinter();
        }
        /// <summary>
        /// Prints the strong condition line as indentation, label and condition, then a newline.
        /// </summary>
        [Serializable]
        internal sealed class StringBodyPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> seqL;
            [DebuggerNonUserCode]
            internal StringBodyPrinter(FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> seqL)
            {
                this.seqL = seqL;
            }
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                Cyvenia.Core.Printer.PrnIndent(strFn);
                Cyvenia.Core.Printer.PrnList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>(this.seqL, strFn);
                return strFn.Invoke("\n");
            }
        }
        /// <summary>
        /// Shared stateless label for the inside name line.
        /// </summary>
        [Serializable]
        internal sealed class InsideLabelPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            [DebuggerNonUserCode]
            internal InsideLabelPrinter()
            {
            }
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                return strFn.Invoke("insd  : ");
            }
            internal static readonly InsideLabelPrinter Instance = new InsideLabelPrinter();
        }
        /// <summary>
        /// Prints the inside name line as indentation, label and name, then a newline.
        /// </summary>
        [Serializable]
        internal sealed class InsideBodyPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> seqL;
            [DebuggerNonUserCode]
            internal InsideBodyPrinter(FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> seqL)
            {
                this.seqL = seqL;
            }
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                Cyvenia.Core.Printer.PrnIndent(strFn);
                Cyvenia.Core.Printer.PrnList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>(this.seqL, strFn);
                return strFn.Invoke("\n");
            }
        }
        /// <summary>
        /// Shared stateless label for the term name line.
        /// </summary>
        [Serializable]
        internal sealed class TermLabelPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            [DebuggerNonUserCode]
            internal TermLabelPrinter()
            {
            }
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                return strFn.Invoke("term  : ");
            }
            internal static readonly TermLabelPrinter Instance = new TermLabelPrinter();
        }
        /// <summary>
        /// Prints the term name line as indentation, label and name, then a newline.
        /// </summary>
        [Serializable]
        internal sealed class TermBodyPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> seqL;
            [DebuggerNonUserCode]
            internal TermBodyPrinter(FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> seqL)
            {
                this.seqL = seqL;
            }
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                Cyvenia.Core.Printer.PrnIndent(strFn);
                Cyvenia.Core.Printer.PrnList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>(this.seqL, strFn);
                return strFn.Invoke("\n");
            }
        }
        [Serializable]
        internal sealed partial class EmptyPrintAction : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            [DebuggerNonUserCode]
            internal EmptyPrintAction()
            {
            }
            /// <summary>
            /// Emits the label for the invariant entry; unlike the other sections, this entry is
            /// wrapped in IndentedListPrinter rather than a body printer.
            /// </summary>
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                return strFn.Invoke("invar : ");
            }
        }
    }
}
