/*
 * Builds XML text for Aif constructs out of small function objects that follow F#'s curried
 * function shape. Item printers take a guarded action, absence reaction or selection tuple and
 * return a deferred writer obtained from PrnXMLGrdAction, PrnXMLAbsenceReaction or
 * PrnXMLSelection. Deferred writers take a string sink and emit text through it. List printers
 * hold a list plus a per-item print function and pass both, with the sink, to Printer.PrnApp.
 * Element printers pass a fixed tag name, attribute pairs and child writers to Printer.PrnXMLElem,
 * while indented sequence printers write an indent, the child list, then a newline.
 */
using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

using Cyvenia.Core;
using static Cyvenia.Core.Expressions;
using static Cyvenia.Core.Names;

using static Cyvenia.Systems.Aif;

using Action = Cyvenia.Core.Actions.Action;

namespace Cyvenia.Systems
{
    public static partial class AifPrinter
    {
        /// <summary>
        /// print a guarded action given as a tuple
        /// </summary>
        [Serializable]
        internal sealed class GuardedActionXmlPrinter : FSharpFunc<Tuple<BoolExpr, Action>, FSharpFunc<FSharpFunc<string, Unit>, Unit>>
        {
            /// <summary>
            /// Shared single instance: the class has no fields, so every caller can reuse this
            /// object instead of allocating a new one.
            /// </summary>
            internal static readonly GuardedActionXmlPrinter Instance = new GuardedActionXmlPrinter();

            /// <summary>
            /// Internal and parameterless, so code outside the assembly cannot create more
            /// instances; inside it, Instance is the intended one.
            /// </summary>
            internal GuardedActionXmlPrinter()
            {
            }

            /// <summary>
            /// First curried stage: the tuple arrives as one argument because F# compiles a tupled
            /// parameter as a single Tuple value, and no sink is needed yet.
            /// </summary>
            public override FSharpFunc<FSharpFunc<string, Unit>, Unit> Invoke(Tuple<BoolExpr, Action> tupledArg)
            {
                BoolExpr guard = tupledArg.Item1;
                Action action = tupledArg.Item2;
                // Returns the writer built for this pair without calling it; the caller later
                // invokes that writer with a string sink, e.g. printer.Invoke(pair).Invoke(sink).
                return PrnXMLGrdAction(guard, action);
            }
        }

        /// <summary>
        /// print a list of guarded actions
        /// </summary>
        [Serializable]
        internal sealed class GuardedActionListPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            /// <summary>
            /// Items to print, kept in their list order; the field is public and not readonly, so a
            /// reassignment before Invoke changes what is printed.
            /// </summary>
            public FSharpList<Tuple<BoolExpr, Action>> GuardedActions;
            /// <summary>
            /// Maps one guarded action to its writer, typically GuardedActionXmlPrinter.Instance or
            /// one of the other item printers in this file with the same signature.
            /// </summary>
            public FSharpFunc<Tuple<BoolExpr, Action>, FSharpFunc<FSharpFunc<string, Unit>, Unit>> PrintFunction;

            internal GuardedActionListPrinter(FSharpList<Tuple<BoolExpr, Action>> guardedActions, FSharpFunc<Tuple<BoolExpr, Action>, FSharpFunc<FSharpFunc<string, Unit>, Unit>> printFunction)
            {
                GuardedActions = guardedActions;
                PrintFunction = printFunction;
            }

            /// <summary>
            /// Second curried stage: nothing is emitted until a sink is supplied, so a tree of such
            /// objects can be built first and run once.
            /// </summary>
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                // Printer.PrnApp receives the per-item function, the list and the sink together
                // and produces the output for every guarded action in the list.
                Printer.PrnApp(PrintFunction, GuardedActions, strFn);
                // Null is how compiled F# code represents the unit value, so returning it here
                // matches the declared Unit result.
                return null;
            }
        }

        /// <summary>
        /// print a guarded action given as a tuple
        /// </summary>
        [Serializable]
        internal sealed class GuardedActionXmlWriter : FSharpFunc<Tuple<BoolExpr, Action>, FSharpFunc<FSharpFunc<string, Unit>, Unit>>
        {
            /// <summary>
            /// Shared single instance of a field-free function object; reusing it avoids one
            /// allocation per call site.
            /// </summary>
            internal static readonly GuardedActionXmlWriter Instance = new GuardedActionXmlWriter();

            internal GuardedActionXmlWriter()
            {
            }

            /// <summary>
            /// Splits the tuple into guard and action and hands them to PrnXMLGrdAction, giving the
            /// same deferred writer that GuardedActionXmlPrinter returns for the same pair.
            /// </summary>
            public override FSharpFunc<FSharpFunc<string, Unit>, Unit> Invoke(Tuple<BoolExpr, Action> tupledArg)
            {
                BoolExpr guard = tupledArg.Item1;
                Action action = tupledArg.Item2;
                return PrnXMLGrdAction(guard, action);
            }
        }

        /// <summary>
        /// print a list of guarded actions
        /// </summary>
        [Serializable]
        internal sealed class GuardedActionListWriter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            /// <summary>
            /// Guarded actions to emit; read only when Invoke runs, not when the object is
            /// constructed.
            /// </summary>
            public FSharpList<Tuple<BoolExpr, Action>> GuardedActions;
            public FSharpFunc<Tuple<BoolExpr, Action>, FSharpFunc<FSharpFunc<string, Unit>, Unit>> PrintFunction;

            internal GuardedActionListWriter(FSharpList<Tuple<BoolExpr, Action>> guardedActions, FSharpFunc<Tuple<BoolExpr, Action>, FSharpFunc<FSharpFunc<string, Unit>, Unit>> printFunction)
            {
                GuardedActions = guardedActions;
                PrintFunction = printFunction;
            }

            /// <summary>
            /// Passes the stored function, the list and the sink to Printer.PrnApp; for an empty
            /// list, what gets written depends entirely on PrnApp.
            /// </summary>
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                Printer.PrnApp(PrintFunction, GuardedActions, strFn);
                return null;
            }
        }

        /// <summary>
        /// print a guarded action given as a tuple
        /// </summary>
        [Serializable]
        internal sealed class GuardedActionXmlFormatter : FSharpFunc<Tuple<BoolExpr, Action>, FSharpFunc<FSharpFunc<string, Unit>, Unit>>
        {
            /// <summary>
            /// Stateless singleton; the internal constructor keeps callers in other assemblies on
            /// this instance.
            /// </summary>
            internal static readonly GuardedActionXmlFormatter Instance = new GuardedActionXmlFormatter();

            internal GuardedActionXmlFormatter()
            {
            }

            /// <summary>
            /// Unpacks Item1 as the guard and Item2 as the action, and returns PrnXMLGrdAction's
            /// writer without invoking it.
            /// </summary>
            public override FSharpFunc<FSharpFunc<string, Unit>, Unit> Invoke(Tuple<BoolExpr, Action> tupledArg)
            {
                BoolExpr guard = tupledArg.Item1;
                Action action = tupledArg.Item2;
                return PrnXMLGrdAction(guard, action);
            }
        }

        /// <summary>
        /// print a list of guarded actions
        /// </summary>
        [Serializable]
        internal sealed class GuardedActionSetPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            /// <summary>
            /// Stored as an FSharpList, so the items and their order are exactly those of the list
            /// given to the constructor.
            /// </summary>
            public FSharpList<Tuple<BoolExpr, Action>> GuardedActions;
            public FSharpFunc<Tuple<BoolExpr, Action>, FSharpFunc<FSharpFunc<string, Unit>, Unit>> PrintFunction;

            internal GuardedActionSetPrinter(FSharpList<Tuple<BoolExpr, Action>> guardedActions, FSharpFunc<Tuple<BoolExpr, Action>, FSharpFunc<FSharpFunc<string, Unit>, Unit>> printFunction)
            {
                GuardedActions = guardedActions;
                PrintFunction = printFunction;
            }

            /// <summary>
            /// Runs only once a sink arrives; the output goes wholly through strFn, and this object
            /// keeps no text of its own.
            /// </summary>
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                Printer.PrnApp(PrintFunction, GuardedActions, strFn);
                return null;
            }
        }

        /// <summary>
        /// print a guarded action given as a tuple
        /// </summary>
        [Serializable]
        internal sealed class GuardedActionXmlEmitter : FSharpFunc<Tuple<BoolExpr, Action>, FSharpFunc<FSharpFunc<string, Unit>, Unit>>
        {
            /// <summary>
            /// Single shared instance; the class has no state to vary between uses.
            /// </summary>
            internal static readonly GuardedActionXmlEmitter Instance = new GuardedActionXmlEmitter();

            internal GuardedActionXmlEmitter()
            {
            }

            /// <summary>
            /// Same two steps as the other guarded action item printers: split the tuple, then
            /// return the PrnXMLGrdAction writer.
            /// </summary>
            public override FSharpFunc<FSharpFunc<string, Unit>, Unit> Invoke(Tuple<BoolExpr, Action> tupledArg)
            {
                BoolExpr guard = tupledArg.Item1;
                Action action = tupledArg.Item2;
                return PrnXMLGrdAction(guard, action);
            }
        }

        /// <summary>
        /// print a list of guarded actions
        /// </summary>
        [Serializable]
        internal sealed class GuardedActionSetWriter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            /// <summary>
            /// List of guard and action pairs; both the list and PrintFunction are public fields,
            /// so they can be swapped before Invoke.
            /// </summary>
            public FSharpList<Tuple<BoolExpr, Action>> GuardedActions;
            public FSharpFunc<Tuple<BoolExpr, Action>, FSharpFunc<FSharpFunc<string, Unit>, Unit>> PrintFunction;

            internal GuardedActionSetWriter(FSharpList<Tuple<BoolExpr, Action>> guardedActions, FSharpFunc<Tuple<BoolExpr, Action>, FSharpFunc<FSharpFunc<string, Unit>, Unit>> printFunction)
            {
                GuardedActions = guardedActions;
                PrintFunction = printFunction;
            }

            /// <summary>
            /// Delegates the whole list to Printer.PrnApp with the stored per-item function and
            /// returns unit as null.
            /// </summary>
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                Printer.PrnApp(PrintFunction, GuardedActions, strFn);
                return null;
            }
        }

        /// <summary>
        /// print a guarded action given as a tuple
        /// </summary>
        [Serializable]
        internal sealed class GuardedActionXmlRenderer : FSharpFunc<Tuple<BoolExpr, Action>, FSharpFunc<FSharpFunc<string, Unit>, Unit>>
        {
            /// <summary>
            /// Shared instance of a field-free function object.
            /// </summary>
            internal static readonly GuardedActionXmlRenderer Instance = new GuardedActionXmlRenderer();

            internal GuardedActionXmlRenderer()
            {
            }

            /// <summary>
            /// The tuple parameter mirrors how F# compiles a function over a pair; Item1 is the
            /// guard and Item2 is the action.
            /// </summary>
            public override FSharpFunc<FSharpFunc<string, Unit>, Unit> Invoke(Tuple<BoolExpr, Action> tupledArg)
            {
                BoolExpr guard = tupledArg.Item1;
                Action action = tupledArg.Item2;
                return PrnXMLGrdAction(guard, action);
            }
        }

        /// <summary>
        /// print a list of guarded actions
        /// </summary>
        [Serializable]
        internal sealed class GuardedActionListRenderer : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            /// <summary>
            /// Pairs printed in list order by PrnApp when Invoke is given a sink.
            /// </summary>
            public FSharpList<Tuple<BoolExpr, Action>> GuardedActions;
            public FSharpFunc<Tuple<BoolExpr, Action>, FSharpFunc<FSharpFunc<string, Unit>, Unit>> PrintFunction;

            internal GuardedActionListRenderer(FSharpList<Tuple<BoolExpr, Action>> guardedActions, FSharpFunc<Tuple<BoolExpr, Action>, FSharpFunc<FSharpFunc<string, Unit>, Unit>> printFunction)
            {
                GuardedActions = guardedActions;
                PrintFunction = printFunction;
            }

            /// <summary>
            /// Second stage of the curried print: the sink is the only input here, and all content
            /// comes from the fields set in the constructor.
            /// </summary>
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                Printer.PrnApp(PrintFunction, GuardedActions, strFn);
                return null;
            }
        }

        /// <summary>
        /// print an absReact element
        /// </summary>
        [Serializable]
        internal sealed class AbsReactXmlElementPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            /// <summary>
            /// Name and value pairs handed unchanged to PrnXMLElem as the element's attributes.
            /// </summary>
            public FSharpList<Tuple<string, string>> attributes;
            /// <summary>
            /// Child writers for the element's body; each has the same sink-taking shape as this
            /// class, so elements can nest to any depth.
            /// </summary>
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

            internal AbsReactXmlElementPrinter(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }

            /// <summary>
            /// Writes the element only when invoked with a sink; building the object just stores
            /// the attribute and child lists.
            /// </summary>
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                // The tag name is fixed to absReact here, while attributes and children come from
                // the fields, so one class serves every absReact element.
                Printer.PrnXMLElem("absReact", attributes, childs, strFn);
                return null;
            }
        }

        /// <summary>
        /// print an indented sequence
        /// </summary>
        [Serializable]
        internal sealed class IndentedSequencePrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            /// <summary>
            /// Writers emitted one after another between the leading indent and the trailing
            /// newline.
            /// </summary>
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> seqL;

            internal IndentedSequencePrinter(FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> seqL)
            {
                this.seqL = seqL;
            }

            /// <summary>
            /// Order matters: indent first, then the sequence, then the newline, so the sequence
            /// begins at the current indent and the line ends after it.
            /// </summary>
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                // Indentation comes from PrnIndent, so the amount is decided there and not in this
                // class.
                Printer.PrnIndent(strFn);
                Printer.PrnList(seqL, strFn);
                // Returns whatever the sink returns for the final newline, which is the unit
                // value, so the newline is the last text this writer produces.
                return strFn.Invoke("\n");
            }
        }

        /// <summary>
        /// print an absence reaction
        /// </summary>
        [Serializable]
        internal sealed class AbsenceReactionXmlPrinter : FSharpFunc<AbsReaction, FSharpFunc<FSharpFunc<string, Unit>, Unit>>
        {
            /// <summary>
            /// Single reusable instance; the class holds no fields.
            /// </summary>
            internal static readonly AbsenceReactionXmlPrinter Instance = new AbsenceReactionXmlPrinter();

            internal AbsenceReactionXmlPrinter()
            {
            }

            /// <summary>
            /// Returns PrnXMLAbsenceReaction's writer for this reaction; nothing is written until
            /// the caller applies it to a sink.
            /// </summary>
            public override FSharpFunc<FSharpFunc<string, Unit>, Unit> Invoke(AbsReaction absReaction)
            {
                return PrnXMLAbsenceReaction(absReaction);
            }
        }

        /// <summary>
        /// print a list of absence reactions
        /// </summary>
        [Serializable]
        internal sealed class AbsenceReactionListPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            /// <summary>
            /// Absence reactions to print, in list order.
            /// </summary>
            public FSharpList<AbsReaction> AbsReactions;
            public FSharpFunc<AbsReaction, FSharpFunc<FSharpFunc<string, Unit>, Unit>> PrintFunction;

            internal AbsenceReactionListPrinter(FSharpList<AbsReaction> absReactions, FSharpFunc<AbsReaction, FSharpFunc<FSharpFunc<string, Unit>, Unit>> printFunction)
            {
                AbsReactions = absReactions;
                PrintFunction = printFunction;
            }

            /// <summary>
            /// Uses the same PrnApp path as the guarded action lists, only with AbsReaction items
            /// and their print function.
            /// </summary>
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                Printer.PrnApp(PrintFunction, AbsReactions, strFn);
                return null;
            }
        }

        /// <summary>
        /// print an if element
        /// </summary>
        [Serializable]
        internal sealed class IfXmlElementPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            /// <summary>
            /// Attribute pairs for the if element, passed unchanged to PrnXMLElem.
            /// </summary>
            public FSharpList<Tuple<string, string>> attributes;
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

            internal IfXmlElementPrinter(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }

            /// <summary>
            /// Emits an element tagged if with the stored attributes and child writers; the
            /// children are run by PrnXMLElem, not here.
            /// </summary>
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                Printer.PrnXMLElem("if", attributes, childs, strFn);
                return null;
            }
        }

        /// <summary>
        /// print a selection given as a tuple
        /// </summary>
        [Serializable]
        internal sealed class SelectionXmlPrinter : FSharpFunc<Tuple<BoolExpr, QName>, FSharpFunc<FSharpFunc<string, Unit>, Unit>>
        {
            /// <summary>
            /// Stateless shared instance for printing guard and name pairs.
            /// </summary>
            internal static readonly SelectionXmlPrinter Instance = new SelectionXmlPrinter();

            internal SelectionXmlPrinter()
            {
            }

            /// <summary>
            /// Item1 is the guard expression and Item2 the qualified name; both go to
            /// PrnXMLSelection, whose writer is returned without being run.
            /// </summary>
            public override FSharpFunc<FSharpFunc<string, Unit>, Unit> Invoke(Tuple<BoolExpr, QName> tupledArg)
            {
                BoolExpr guard = tupledArg.Item1;
                QName name = tupledArg.Item2;
                return PrnXMLSelection(guard, name);
            }
        }

        /// <summary>
        /// print a list of selections
        /// </summary>
        [Serializable]
        internal sealed class SelectionListPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            /// <summary>
            /// Per-selection print function, usually SelectionXmlPrinter.Instance; the constructor
            /// takes it first, before the list, unlike the other list printers.
            /// </summary>
            public FSharpFunc<Tuple<BoolExpr, QName>, FSharpFunc<FSharpFunc<string, Unit>, Unit>> PrintFunction;
            /// <summary>
            /// Guard and name pairs printed in list order by PrnApp.
            /// </summary>
            public FSharpList<Tuple<BoolExpr, QName>> seqL;

            internal SelectionListPrinter(FSharpFunc<Tuple<BoolExpr, QName>, FSharpFunc<FSharpFunc<string, Unit>, Unit>> printFunction, FSharpList<Tuple<BoolExpr, QName>> seqL)
            {
                PrintFunction = printFunction;
                this.seqL = seqL;
            }

            /// <summary>
            /// Hands the function, the pairs and the sink to Printer.PrnApp and returns unit as
            /// null.
            /// </summary>
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                Printer.PrnApp(PrintFunction, seqL, strFn);
                return null;
            }
        }

        /// <summary>
        /// print a transfer element
        /// </summary>
        [Serializable]
        internal sealed class TransferXmlElementPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            /// <summary>
            /// Attribute pairs for the transfer element.
            /// </summary>
            public FSharpList<Tuple<string, string>> attributes;
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

            internal TransferXmlElementPrinter(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }

            /// <summary>
            /// Writes an element tagged transfer through PrnXMLElem; it only differs from the if
            /// and absReact printers in the tag name.
            /// </summary>
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                Printer.PrnXMLElem("transfer", attributes, childs, strFn);
                return null;
            }
        }

        /// <summary>
        /// print an indented sequence
        /// </summary>
        [Serializable]
        internal sealed class IndentedSequenceWriter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            /// <summary>
            /// Child writers run in list order between the indent and the newline.
            /// </summary>
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> seqL;

            internal IndentedSequenceWriter(FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> seqL)
            {
                this.seqL = seqL;
            }

            /// <summary>
            /// Writes the indent, then the sequence, then a newline, in that order, all through the
            /// one sink.
            /// </summary>
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                Printer.PrnIndent(strFn);
                Printer.PrnList(seqL, strFn);
                // Ends the sequence with a newline and passes on the sink's unit result as this
                // writer's return value.
                return strFn.Invoke("\n");
            }
        }
    }
}
