/*
 * Builds deferred XML printers for guarded actions, flow and assertion conditions, absence
 * reactions, data transfers and verification-subtask parts of an AIF model. Each method returns a
 * function that takes a string-consuming sink and returns unit, so calling the method only
 * assembles a printer and nothing is written until that function is applied. An element is
 * assembled from two F# lists: attributes as name/value string pairs, and children as further
 * printers of the same function type. These go either to Printer.PrnXMLElemBlock with a tag name
 * or to a dedicated element printer class. List-valued parts pair a list printer with a shared
 * singleton item printer, and children are consed head-first, so each list keeps its printers in
 * the order written.
 */
using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Cyvenia.Core;
using static Cyvenia.Core.Actions;
using static Cyvenia.Core.Expressions;
using static Cyvenia.Core.Names;
using static Cyvenia.Core.Specifications;
using Action = Cyvenia.Core.Actions.Action;

namespace Cyvenia.Systems
{
    /// <summary>
    /// Serialisation of AIF components
    /// </summary>
    public static partial class AifPrinter
    {
        /// <summary>
        /// Serialisation of a guarded action in AIF format
        /// </summary>
        public static FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit> PrnXMLGrdAction(BoolExpr grd, Action act)
        {
            // The wrapper that will hold the guard has no attributes.
            FSharpList<Tuple<string, string>> a = FSharpList<Tuple<string, string>>.Empty;
            // The guard printer is the only child of that wrapper, so the guard is nested one
            // level deeper than the action.
            FSharpList<FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> c = FSharpList<FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Cons(
                PrnXMLBoolExpr(grd), FSharpList<FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Empty);
            // The guard-action printer gets two children: the wrapped guard first, then the action
            // printer. The action sits beside the wrapper, not inside it, so swapping the two Cons
            // calls would change the order of the output.
            FSharpList<FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> b = FSharpList<FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Cons(
                new AttributedBlockPrinter(a, c),
                FSharpList<FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Cons(
                    PrnXMLAction(act), FSharpList<FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Empty));
            // Combines the guard wrapper and the action printer into one guarded-action printer.
            return new GuardActionPrinter(b);
        }

        /// <summary>
        /// Serialisation of guarded actions in AIF format
        /// </summary>
        public static FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit> PrnXMLGrdActionList(FSharpList<Tuple<BoolExpr, Action>> gaL)
        {
            // Unlike the four tagged list methods below, this method adds no PrnXMLElemBlock
            // wrapper. The result is the list printer itself, driven by the shared item printer
            // instance.
            return new GuardedActionListPrinter(gaL, GuardedActionXmlPrinter.Instance);
        }

        /// <summary>
        /// Serialisation of a list of (variable,predicate) pairs in AIF format
        /// </summary>
        public static FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit> PrnXMLAbbrevs(FSharpList<Tuple<BoolExpr, Action>> a)
        {
            // The abbreviations block carries no attributes.
            FSharpList<Tuple<string, string>> rc1a = FSharpList<Tuple<string, string>>.Empty;

            // The child list always holds exactly one entry, even when a is empty, so how an empty
            // list prints is left entirely to the list printer.
            FSharpList<FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> rc2a = FSharpList<FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Cons(
                new GuardedActionListWriter(a, GuardedActionXmlWriter.Instance), FSharpList<FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Empty);

            // The tag name is the only thing that separates this block from the control-flow,
            // data-flow and assertion blocks, which take the same input type.
            return Printer.PrnXMLElemBlock("abbreviations", rc1a, rc2a);
        }

        /// <summary>
        /// Serialisation of control-flow conditions in AIF format
        /// </summary>
        public static FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit> PrnXMLControlFlow(FSharpList<Tuple<BoolExpr, Action>> cf)
        {
            // The control-flow block carries no attributes.
            FSharpList<Tuple<string, string>> rc1a = FSharpList<Tuple<string, string>>.Empty;

            // The whole list is one child, printed by a set printer paired with its own formatter
            // instance rather than the list printer used for abbreviations.
            FSharpList<FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> rc2a = FSharpList<FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Cons(
                new GuardedActionSetPrinter(cf, GuardedActionXmlFormatter.Instance), FSharpList<FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Empty);

            // Wraps the single child in a ctrlFlow element.
            return Printer.PrnXMLElemBlock("ctrlFlow", rc1a, rc2a);
        }

        /// <summary>
        /// Serialisation of data-flow conditions in AIF format
        /// </summary>
        public static FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit> PrnXMLDataFlow(FSharpList<Tuple<BoolExpr, Action>> df)
        {
            // The data-flow block carries no attributes.
            FSharpList<Tuple<string, string>> rc1a = FSharpList<Tuple<string, string>>.Empty;

            // As with control flow, the list becomes one child, built here from the writer and
            // emitter pair.
            FSharpList<FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> rc2a = FSharpList<FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Cons(
                new GuardedActionSetWriter(df, GuardedActionXmlEmitter.Instance), FSharpList<FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Empty);

            // Wraps the single child in a dataFlow element.
            return Printer.PrnXMLElemBlock("dataFlow", rc1a, rc2a);
        }

        /// <summary>
        /// Serialisation of assertion conditions in AIF format
        /// </summary>
        public static FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit> PrnXMLAssertions(FSharpList<Tuple<BoolExpr, Action>> a)
        {
            // The assertion block carries no attributes.
            FSharpList<Tuple<string, string>> rc1a = FSharpList<Tuple<string, string>>.Empty;

            // The list becomes one child, printed by the renderer pair.
            FSharpList<FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> rc2a = FSharpList<FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Cons(
                new GuardedActionListRenderer(a, GuardedActionXmlRenderer.Instance), FSharpList<FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Empty);

            // Wraps the single child in an asserts element.
            return Printer.PrnXMLElemBlock("asserts", rc1a, rc2a);
        }

        /// <summary>
        /// Serialisation of an absence-reaction constraint in AIF format
        /// </summary>
        public static FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit> PrnXMLAbsenceReaction(Aif.AbsReaction a)
        {
            // The absence-reaction element has no attributes; all of its data is carried by its
            // two children.
            FSharpList<Tuple<string, string>> rc1a = FSharpList<Tuple<string, string>>.Empty;

            // lhs is printed with the left-hand-side printer and value as an ordinary expression, in
            // that order.
            FSharpList<FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> rc2a = FSharpList<FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Cons(
                PrnXMLLhsExpr(a.lhs),
                FSharpList<FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Cons(
                    PrnXMLExpr(a.value), FSharpList<FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Empty));

            // The element printer is placed in a one-item list so that it can be handed to the
            // indented sequence printer, which is the outer layer returned.
            FSharpList<FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> rc3a = FSharpList<FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Cons(
                new AbsReactXmlElementPrinter(rc1a, rc2a),
                FSharpList<FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Empty);

            // The caller receives the sequence printer, not the element printer directly.
            return new IndentedSequencePrinter(rc3a);
        }

        /// <summary>
        /// Serialisation of a list of AIF absence-reaction constraints in AIF format
        /// </summary>
        public static FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit> PrnXMLAbsenceReactions(FSharpList<Aif.AbsReaction> arL)
        {
            // The absReacts block carries no attributes.
            FSharpList<Tuple<string, string>> rc1a = FSharpList<Tuple<string, string>>.Empty;

            // One child prints every reaction, with AbsenceReactionXmlPrinter.Instance as the item
            // printer for each element of arL.
            FSharpList<FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> rc2a = FSharpList<FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Cons(
                new AbsenceReactionListPrinter(arL, AbsenceReactionXmlPrinter.Instance), FSharpList<FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Empty);

            // Wraps the single child in an absReacts element.
            return Printer.PrnXMLElemBlock("absReacts", rc1a, rc2a);
        }

        /// <summary>
        /// Serialisation of a selection in AIF format
        /// </summary>
        public static FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit> PrnXMLSelection(BoolExpr grd, QName qn)
        {
            // A selection carries no attributes.
            FSharpList<Tuple<string, string>> a = FSharpList<Tuple<string, string>>.Empty;

            // The children are the guard printer followed by the qualified-name printer, in that
            // order.
            FSharpList<FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> b = FSharpList<FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Cons(
                PrnXMLBoolExpr(grd),
                FSharpList<FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Cons(
                    PrnXMLQName(qn), FSharpList<FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Empty));

            // Combines the two children into a single selection element printer.
            return new IfXmlElementPrinter(a, b);
        }

        /// <summary>
        /// Serialisation of a data transfer in AIF format
        /// </summary>
        public static FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit> PrnXMLTransfer(Aif.Transfer tf)
        {
            // The storage is the only attribute; everything else about the transfer
            // is a child element.
            FSharpList<Tuple<string, string>> rc1a = FSharpList<Tuple<string, string>>.Cons(
                new Tuple<string, string>("storage", Storage2Lit(tf.storage)), FSharpList<Tuple<string, string>>.Empty);

            // The children are name, type, then the selections. The selection
            // list printer takes its item printer before the list, the reverse of the other list
            // printers here.
            FSharpList<FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> rc2a = FSharpList<FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Cons(
                PrnXMLQName(tf.name),
                FSharpList<FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Cons(
                    PrnXMLQType(tf.type),
                    FSharpList<FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Cons(
                        new SelectionListPrinter(SelectionXmlPrinter.Instance, tf.selections), FSharpList<FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Empty)));

            // The transfer element is wrapped in a one-item list, in the same way as the absence
            // reaction above.
            FSharpList<FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> rc3a = FSharpList<FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Cons(
                new TransferXmlElementPrinter(rc1a, rc2a), FSharpList<FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Empty);

            // Both this method and PrnXMLAbsenceReaction pass a one-element list of the element
            // printer. This one wraps it in IndentedSequenceWriter, while PrnXMLAbsenceReaction
            // uses IndentedSequencePrinter.
            return new IndentedSequenceWriter(rc3a);
        }

        /// <summary>
        /// Serialisation of a list of AIF data transfers in AIF format
        /// </summary>
        public static FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit> PrnXMLTransfers(FSharpList<Aif.Transfer> transfers)
        {
            // This follows the same shape as the other tagged lists but is written inline: empty
            // attributes and one list-printer child, with TransferItemPrinter.Instance printing
            // each transfer.
            return Printer.PrnXMLElemBlock("transfers", FSharpList<Tuple<string, string>>.Empty,
                FSharpList<FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Cons(
                    new TransferListPrinter(transfers, TransferItemPrinter.Instance), FSharpList<FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Empty));
        }

        /// <summary>
        /// Serialisation of a verification task
        /// </summary>
        public static string VerifTask2Lit(VerifTask task)
        {
            // The switch chooses the literal from the union case tag instead of matching on the
            // case type.
            switch (task.Tag)
            {
                // Tag 0 maps to proveE.
                case 0: return "proveE";
                // Tag 1 maps to disproveE.
                case 1: return "disproveE";
                // Tag 2 maps to proveA.
                case 2: return "proveA";
                // Every other tag falls through to disproveA, including 3 and any higher value. A
                // new VerifTask case would therefore print as disproveA unless a branch is added
                // for it.
                default: return "disproveA";
            }
        }

        /// <summary>
        /// Serialisation of assumptions in an AIF verification subtask
        /// </summary>
        public static FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit> PrnXMLAssumptions(FSharpList<QName> asL)
        {
            // The assumptions element carries no attributes.
            FSharpList<Tuple<string, string>> rc1a = FSharpList<Tuple<string, string>>.Empty;

            // One child prints all the names in asL, each through the shared AssumptionItemPrinter
            // instance, so an empty list still gives a one-entry child list.
            FSharpList<FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> rc2a = FSharpList<FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Cons(
                new AssumptionsListPrinter(asL, AssumptionItemPrinter.Instance), FSharpList<FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Empty);

            // The result is built with a dedicated element printer class rather than
            // PrnXMLElemBlock, so no tag name is passed here.
            return new AssumptionsBlockPrinter(rc1a, rc2a);
        }

        /// <summary>
        /// Serialisation of controlled variables in an AIF verification subtask
        /// </summary>
        public static FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit> PrnXMLControlledVars(FSharpList<QName> cvL)
        {
            // The controlled-variables element carries no attributes.
            FSharpList<Tuple<string, string>> rc1a = FSharpList<Tuple<string, string>>.Empty;

            // One child prints all the names in cvL through the shared ControlledVarItemPrinter
            // instance.
            FSharpList<FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> rc2a = FSharpList<FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Cons(
                new ControlledVarsListPrinter(cvL, ControlledVarItemPrinter.Instance), FSharpList<FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Empty);

            // As with assumptions, the element comes from its own printer class instead of a
            // tagged PrnXMLElemBlock call.
            return new ControlledElementPrinter(rc1a, rc2a);
        }
    }
}
