/*
 * Builds XML text for system descriptions from deferred printer closures: each class is an F#
 * function object that, once given a string sink (an FSharpFunc<string,Unit>), writes its piece of
 * output through that sink. Item printers are stateless singletons that turn one transfer,
 * qualified name, system part, proof goal or specification into such a closure by calling the
 * matching AifPrinter.PrnXML* method. List printers pair a list with an item printer and pass
 * both, with the sink, to Printer.PrnApp. Element printers pass a fixed tag, attribute pairs and
 * child closures to Printer.PrnXMLElem. Indented printers write an indent, their child closures
 * and a newline. Nothing is written when these objects are built; output starts only when Invoke
 * receives a sink.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

using Cyvenia.Core;
using static Cyvenia.Core.Names;
using static Cyvenia.Core.Specifications;

namespace Cyvenia.Systems {

    public static partial class AifPrinter {

        /// <summary>
        /// Curried printer for one transfer: the first call takes the transfer, and the closure it
        /// returns takes the sink. It has no fields, so the single Instance below can be shared by
        /// every caller.
        /// </summary>
        [Serializable]
        internal sealed class TransferItemPrinter : FSharpFunc<Aif.Transfer,FSharpFunc<FSharpFunc<string,Unit>,Unit>> {
            [DebuggerNonUserCode]
            internal TransferItemPrinter() {
            }
            public override FSharpFunc<FSharpFunc<string,Unit>,Unit> Invoke(Aif.Transfer tf) {
                // Only builds the closure; no text for tf reaches any sink until the returned
                // function is invoked with one.
                return AifPrinter.PrnXMLTransfer(tf);
            }
            /// <summary>
            /// Shared because the class carries no state; it fits the prnFn parameter of
            /// TransferListPrinter.
            /// </summary>
            internal static readonly TransferItemPrinter Instance = new TransferItemPrinter();
        }

        /// <summary>
        /// Defers printing of a whole transfer list: the list and item printer are captured now,
        /// and the sink arrives later through Invoke.
        /// </summary>
        [Serializable]
        internal sealed class TransferListPrinter : FSharpFunc<FSharpFunc<string,Unit>,Unit> {
            public FSharpList<Aif.Transfer> transfers;
            /// <summary>
            /// Maps each transfer to its own closure. This class never calls it directly; it is
            /// handed to Printer.PrnApp together with the list.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)] public FSharpFunc<Aif.Transfer,FSharpFunc<FSharpFunc<string,Unit>,Unit>> PrintFn;
            [DebuggerNonUserCode]
            internal TransferListPrinter(FSharpList<Aif.Transfer> transfers, FSharpFunc<Aif.Transfer,FSharpFunc<FSharpFunc<string,Unit>,Unit>> prnFn) {
                this.transfers = transfers;
                this.PrintFn = prnFn;
            }
            public override Unit Invoke(FSharpFunc<string,Unit> strFn) {
                Printer.PrnApp<Aif.Transfer>(PrintFn, transfers, strFn);
                // null is the compiled form of F#'s unit value, so returning it here is the same
                // as returning (); the other Invoke methods that return null rely on this too.
                return null;
            }
        }

        /// <summary>
        /// Same delegation as ControlledVarItemPrinter: both use PrnXMLQName, so a name prints the
        /// same in either place and only the enclosing element differs.
        /// </summary>
        [Serializable]
        internal sealed class AssumptionItemPrinter : FSharpFunc<QName,FSharpFunc<FSharpFunc<string,Unit>,Unit>> {
            [DebuggerNonUserCode]
            internal AssumptionItemPrinter() {
            }
            public override FSharpFunc<FSharpFunc<string,Unit>,Unit> Invoke(QName qname) {
                return AifPrinter.PrnXMLQName(qname);
            }
            internal static readonly AssumptionItemPrinter Instance = new AssumptionItemPrinter();
        }

        /// <summary>
        /// Holds the assumption names for later printing; an empty list is still a valid value and
        /// is passed to PrnApp unchanged.
        /// </summary>
        [Serializable]
        internal sealed class AssumptionsListPrinter : FSharpFunc<FSharpFunc<string,Unit>,Unit> {
            public FSharpList<QName> QNames;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)] public FSharpFunc<QName,FSharpFunc<FSharpFunc<string,Unit>,Unit>> PrintFn;
            [DebuggerNonUserCode]
            internal AssumptionsListPrinter(FSharpList<QName> asL, FSharpFunc<QName,FSharpFunc<FSharpFunc<string,Unit>,Unit>> prnFn) {
                this.QNames = asL;
                this.PrintFn = prnFn;
            }
            /// <summary>
            /// The sink is passed straight through, so every name lands in the same output as the
            /// enclosing element.
            /// </summary>
            public override Unit Invoke(FSharpFunc<string,Unit> strFn) {
                Printer.PrnApp<QName>(PrintFn, QNames, strFn);
                return null;
            }
        }

        /// <summary>
        /// Emits an element tagged "assumptions". Each tuple in attributes is one name/value pair,
        /// and each entry in childs is a printer closure. All of them, together with the sink, go
        /// to PrnXMLElem.
        /// </summary>
        [Serializable]
        internal sealed class AssumptionsBlockPrinter : FSharpFunc<FSharpFunc<string,Unit>,Unit> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)] public FSharpList<Tuple<String, String>> attributes;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)] public FSharpList<FSharpFunc<FSharpFunc<string,Unit>,Unit>> childs;
            [DebuggerNonUserCode]
            internal AssumptionsBlockPrinter(FSharpList<Tuple<String, String>> attributes, FSharpList<FSharpFunc<FSharpFunc<string,Unit>,Unit>> childs) {
                this.attributes = attributes;
                this.childs = childs;
            }
            public override Unit Invoke(FSharpFunc<string,Unit> strFn) {
                // The tag is fixed here, so this class is the only place to change if the element
                // name must differ.
                Printer.PrnXMLElem("assumptions", attributes, childs, strFn);
                return null;
            }
        }

        /// <summary>
        /// Curried printer for one controlled variable name; stateless like the other item
        /// printers, so Instance is reused.
        /// </summary>
        [Serializable]
        internal sealed class ControlledVarItemPrinter : FSharpFunc<QName,FSharpFunc<FSharpFunc<string,Unit>,Unit>> {
            [DebuggerNonUserCode]
            internal ControlledVarItemPrinter() {
            }
            public override FSharpFunc<FSharpFunc<string,Unit>,Unit> Invoke(QName qname) {
                return AifPrinter.PrnXMLQName(qname);
            }
            internal static readonly ControlledVarItemPrinter Instance = new ControlledVarItemPrinter();
        }

        /// <summary>
        /// Counterpart of AssumptionsListPrinter for controlled variables; the two have the same
        /// shape but are separate types, so a change to one does not reach the other.
        /// </summary>
        [Serializable]
        internal sealed class ControlledVarsListPrinter : FSharpFunc<FSharpFunc<string,Unit>,Unit> {
            public FSharpList<QName> QNames;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)] public FSharpFunc<QName,FSharpFunc<FSharpFunc<string,Unit>,Unit>> PrintFn;
            [DebuggerNonUserCode]
            internal ControlledVarsListPrinter(FSharpList<QName> cvL, FSharpFunc<QName,FSharpFunc<FSharpFunc<string,Unit>,Unit>> prnFn) {
                this.QNames = cvL;
                this.PrintFn = prnFn;
            }
            public override Unit Invoke(FSharpFunc<string,Unit> strFn) {
                Printer.PrnApp<QName>(PrintFn, QNames, strFn);
                return null;
            }
        }

        /// <summary>
        /// Wraps its children in a "controlled" element; attributes and childs are captured at
        /// construction and used only when Invoke gets a sink.
        /// </summary>
        [Serializable]
        internal sealed class ControlledElementPrinter : FSharpFunc<FSharpFunc<string,Unit>,Unit> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)] public FSharpList<Tuple<String, String>> attributes;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)] public FSharpList<FSharpFunc<FSharpFunc<string,Unit>,Unit>> childs;
            [DebuggerNonUserCode]
            internal ControlledElementPrinter(FSharpList<Tuple<String, String>> attributes, FSharpList<FSharpFunc<FSharpFunc<string,Unit>,Unit>> childs) {
                this.attributes = attributes;
                this.childs = childs;
            }
            public override Unit Invoke(FSharpFunc<string,Unit> strFn) {
                Printer.PrnXMLElem("controlled", attributes, childs, strFn);
                return null;
            }
        }

        /// <summary>
        /// Wraps its children in an "invar" element, using the same attribute/child layout as the
        /// other element printers.
        /// </summary>
        [Serializable]
        internal sealed class InvariantElementPrinter : FSharpFunc<FSharpFunc<string,Unit>,Unit> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)] public FSharpList<Tuple<String, String>> attributes;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)] public FSharpList<FSharpFunc<FSharpFunc<string,Unit>,Unit>> childs;
            [DebuggerNonUserCode]
            internal InvariantElementPrinter(FSharpList<Tuple<String, String>> attributes, FSharpList<FSharpFunc<FSharpFunc<string,Unit>,Unit>> childs) {
                this.attributes = attributes;
                this.childs = childs;
            }
            public override Unit Invoke(FSharpFunc<string,Unit> strFn) {
                Printer.PrnXMLElem("invar", attributes, childs, strFn);
                return null;
            }
        }

        /// <summary>
        /// Prints one indented line built from a list of closures. IndentedBlockPrinter and
        /// IndentedGroupPrinter have identical bodies, so an edit to one must be copied to the
        /// others if they are to stay alike.
        /// </summary>
        [Serializable]
        internal sealed class IndentedListPrinter2 : FSharpFunc<FSharpFunc<string,Unit>,Unit> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)] public FSharpList<FSharpFunc<FSharpFunc<string,Unit>,Unit>> seqL;
            [DebuggerNonUserCode]
            internal IndentedListPrinter2(FSharpList<FSharpFunc<FSharpFunc<string,Unit>,Unit>> seqL) {
                this.seqL = seqL;
            }
            public override Unit Invoke(FSharpFunc<string,Unit> strFn) {
                // The order matters: the indent must be written first, then whatever PrnList
                // writes for the list, then a single "\n". For a two-item list, the sink gets the
                // indent, the output for both items, and one newline.
                Printer.PrnIndent(strFn);
                Printer.PrnList(seqL, strFn);
                // Returns whatever the sink returns for the newline, which is the unit value.
                return strFn.Invoke("\n");
            }
        }

        /// <summary>
        /// Fits the printer type while writing nothing; invoking it never touches the sink, so it
        /// can sit anywhere a closure is needed without changing output.
        /// </summary>
        [Serializable]
        internal sealed class EmptyPrinter : FSharpFunc<FSharpFunc<string,Unit>,Unit> {
            [DebuggerNonUserCode]
            internal EmptyPrinter() {
            }
            public override Unit Invoke(FSharpFunc<string,Unit> strFn) {
                return null;
            }
            internal static readonly EmptyPrinter Instance = new EmptyPrinter();
        }

        /// <summary>
        /// Curried printer for one system part, delegating to PrnXMLSystemPart; shared through
        /// Instance because it holds no state.
        /// </summary>
        [Serializable]
        internal sealed class SystemPartXmlPrinter : FSharpFunc<Aif.SystemPart,FSharpFunc<FSharpFunc<string,Unit>,Unit>> {
            [DebuggerNonUserCode]
            internal SystemPartXmlPrinter() {
            }
            public override FSharpFunc<FSharpFunc<string,Unit>,Unit> Invoke(Aif.SystemPart part) {
                return AifPrinter.PrnXMLSystemPart(part);
            }
            internal static readonly SystemPartXmlPrinter Instance = new SystemPartXmlPrinter();
        }

        [Serializable]
        internal sealed class SystemPartListPrinter : FSharpFunc<FSharpFunc<string,Unit>,Unit> {
            /// <summary>
            /// The system parts to print, named driverL; the order of this list is the order given
            /// to PrnApp.
            /// </summary>
            public FSharpList<Aif.SystemPart> driverL;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)] public FSharpFunc<Aif.SystemPart,FSharpFunc<FSharpFunc<string,Unit>,Unit>> PrintFn;
            [DebuggerNonUserCode]
            internal SystemPartListPrinter(FSharpList<Aif.SystemPart> driverL, FSharpFunc<Aif.SystemPart,FSharpFunc<FSharpFunc<string,Unit>,Unit>> prnFn) {
                this.driverL = driverL;
                this.PrintFn = prnFn;
            }
            public override Unit Invoke(FSharpFunc<string,Unit> strFn) {
                Printer.PrnApp<Aif.SystemPart>(PrintFn, driverL, strFn);
                return null;
            }
        }

        /// <summary>
        /// Wraps its children in an "assume" element; the attribute pairs and child closures are
        /// fixed at construction.
        /// </summary>
        [Serializable]
        internal sealed class AssumeElementPrinter : FSharpFunc<FSharpFunc<string,Unit>,Unit> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)] public FSharpList<Tuple<String, String>> attributes;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)] public FSharpList<FSharpFunc<FSharpFunc<string,Unit>,Unit>> childs;
            [DebuggerNonUserCode]
            internal AssumeElementPrinter(FSharpList<Tuple<String, String>> attributes, FSharpList<FSharpFunc<FSharpFunc<string,Unit>,Unit>> childs) {
                this.attributes = attributes;
                this.childs = childs;
            }
            public override Unit Invoke(FSharpFunc<string,Unit> strFn) {
                Printer.PrnXMLElem("assume", attributes, childs, strFn);
                return null;
            }
        }

        /// <summary>
        /// Same indent, list, newline sequence as IndentedListPrinter2, kept as a separate type.
        /// </summary>
        [Serializable]
        internal sealed class IndentedBlockPrinter : FSharpFunc<FSharpFunc<string,Unit>,Unit> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)] public FSharpList<FSharpFunc<FSharpFunc<string,Unit>,Unit>> seqL;
            [DebuggerNonUserCode]
            internal IndentedBlockPrinter(FSharpList<FSharpFunc<FSharpFunc<string,Unit>,Unit>> seqL) {
                this.seqL = seqL;
            }
            public override Unit Invoke(FSharpFunc<string,Unit> strFn) {
                Printer.PrnIndent(strFn);
                Printer.PrnList(seqL, strFn);
                return strFn.Invoke("\n");
            }
        }

        /// <summary>
        /// Wraps its children in an "assert" element, with the same layout as the "assume" printer
        /// above.
        /// </summary>
        [Serializable]
        internal sealed class AssertElementPrinter : FSharpFunc<FSharpFunc<string,Unit>,Unit> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)] public FSharpList<Tuple<String, String>> attributes;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)] public FSharpList<FSharpFunc<FSharpFunc<string,Unit>,Unit>> childs;
            [DebuggerNonUserCode]
            internal AssertElementPrinter(FSharpList<Tuple<String, String>> attributes, FSharpList<FSharpFunc<FSharpFunc<string,Unit>,Unit>> childs) {
                this.attributes = attributes;
                this.childs = childs;
            }
            public override Unit Invoke(FSharpFunc<string,Unit> strFn) {
                Printer.PrnXMLElem("assert", attributes, childs, strFn);
                return null;
            }
        }

        /// <summary>
        /// Third copy of the indent, list, newline printer; its output differs from the other two
        /// only through the seqL it is given.
        /// </summary>
        [Serializable]
        internal sealed class IndentedGroupPrinter : FSharpFunc<FSharpFunc<string,Unit>,Unit> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)] public FSharpList<FSharpFunc<FSharpFunc<string,Unit>,Unit>> seqL;
            [DebuggerNonUserCode]
            internal IndentedGroupPrinter(FSharpList<FSharpFunc<FSharpFunc<string,Unit>,Unit>> seqL) {
                this.seqL = seqL;
            }
            public override Unit Invoke(FSharpFunc<string,Unit> strFn) {
                Printer.PrnIndent(strFn);
                Printer.PrnList(seqL, strFn);
                return strFn.Invoke("\n");
            }
        }

        /// <summary>
        /// Curried printer for one proof goal, delegating to PrnXMLProofGoal; reused through
        /// Instance.
        /// </summary>
        [Serializable]
        internal sealed class ProofGoalXmlPrinter : FSharpFunc<ProofGoal,FSharpFunc<FSharpFunc<string,Unit>,Unit>> {
            [DebuggerNonUserCode]
            internal ProofGoalXmlPrinter() {
            }
            public override FSharpFunc<FSharpFunc<string,Unit>,Unit> Invoke(ProofGoal pg) {
                return AifPrinter.PrnXMLProofGoal(pg);
            }
            internal static readonly ProofGoalXmlPrinter Instance = new ProofGoalXmlPrinter();
        }

        [Serializable]
        internal sealed class ProofGoalListPrinter : FSharpFunc<FSharpFunc<string,Unit>,Unit> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)] public FSharpFunc<ProofGoal,FSharpFunc<FSharpFunc<string,Unit>,Unit>> PrintFn;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)] public FSharpList<ProofGoal> seqL;
            [DebuggerNonUserCode]
            internal ProofGoalListPrinter(FSharpFunc<ProofGoal,FSharpFunc<FSharpFunc<string,Unit>,Unit>> prnFn, FSharpList<ProofGoal> seqL) {
                this.PrintFn = prnFn;
                this.seqL = seqL;
            }
            public override Unit Invoke(FSharpFunc<string,Unit> strFn) {
                // The item function and list are passed to PrnApp in the same order as in the
                // other list printers, whatever order the constructor uses.
                Printer.PrnApp<ProofGoal>(PrintFn, seqL, strFn);
                return null;
            }
        }

        /// <summary>
        /// Curried printer for one specification, delegating to PrnXMLSpecification; stateless and
        /// shared through Instance.
        /// </summary>
        [Serializable]
        internal sealed class SpecificationXmlPrinter : FSharpFunc<Aif.Specification,FSharpFunc<FSharpFunc<string,Unit>,Unit>> {
            [DebuggerNonUserCode]
            internal SpecificationXmlPrinter() {
            }
            public override FSharpFunc<FSharpFunc<string,Unit>,Unit> Invoke(Aif.Specification spec) {
                return AifPrinter.PrnXMLSpecification(spec);
            }
            internal static readonly SpecificationXmlPrinter Instance = new SpecificationXmlPrinter();
        }

        /// <summary>
        /// Defers printing of a specification list; specL and PrintFn are set once in the
        /// constructor and read only in Invoke.
        /// </summary>
        [Serializable]
        internal sealed class SpecificationListPrinter : FSharpFunc<FSharpFunc<string,Unit>,Unit> {
            public FSharpList<Aif.Specification> specL;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)] public FSharpFunc<Aif.Specification,FSharpFunc<FSharpFunc<string,Unit>,Unit>> PrintFn;
            [DebuggerNonUserCode]
            internal SpecificationListPrinter(FSharpList<Aif.Specification> specL, FSharpFunc<Aif.Specification,FSharpFunc<FSharpFunc<string,Unit>,Unit>> prnFn) {
                this.specL = specL;
                this.PrintFn = prnFn;
            }
            public override Unit Invoke(FSharpFunc<string,Unit> strFn) {
                Printer.PrnApp<Aif.Specification>(PrintFn, specL, strFn);
                return null;
            }
        }

        [Serializable]
        internal sealed partial class FuncListHolder : FSharpFunc<FSharpFunc<string,Unit>,Unit> {
            /// <summary>
            /// Holds a list of printer closures with the same type as the seqL field of the
            /// indented printers, and is hidden from the debugger the same way.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)] public FSharpList<FSharpFunc<FSharpFunc<string,Unit>,Unit>> seqL;
        }
    }
}
