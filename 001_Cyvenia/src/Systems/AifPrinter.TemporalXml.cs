/*
 * Builds XML output as F# function values: each sealed class derives from FSharpFunc, takes a
 * string sink and returns Unit. Most of them hold a list of attribute name/value pairs and a list
 * of child writers of that same function type, and when invoked pass a fixed tag name, both lists
 * and the sink to Core.Printer.PrnXMLElem. The constructors only store what they are given, so
 * nothing is passed to the printer until Invoke is called with a sink. Because children share the
 * writers' type, writers can be nested inside one another and are handed the same sink.
 * FixEqPrinter and FixEqListPrinter cover tuples of FixSign, QName and SpecExpr: the first turns
 * one tuple into a writer through PrnXMLFixEq, the second hands a whole list and a per-tuple
 * printer to Core.Printer.PrnApp.
 */
using System;
using Microsoft.FSharp.Core;

namespace Cyvenia.Systems;

public static partial class AifPrinter {
    internal sealed partial class AxElementWriter : FSharpFunc<FSharpFunc<string, Unit>, Unit> {
        /// <summary>
        /// The sink is not used here; it is forwarded unchanged, so every element in one tree is
        /// given the same destination.
        /// </summary>
        public override Unit Invoke(FSharpFunc<string, Unit> strFn) {
            // Passes the tag "AX" with the attributes and childs members as they are when Invoke
            // runs, not as they were when the object was built.
            Core.Printer.PrnXMLElem(
                "AX",
                attributes,
                childs,
                strFn
            );
            // default(Unit) is null, the usual runtime form of F# unit, so this is the unit value
            // the FSharpFunc signature promises.
            return default;
        }
    }

    /// <summary>
    /// Serializable, with both lists held in public fields that make up the writer's whole state.
    /// </summary>
    [System.Serializable]
    internal sealed class EyElementWriter : FSharpFunc<FSharpFunc<string, Unit>, Unit> {
        /// <summary>
        /// Hidden from debugger variable views; holds the (name, value) string pairs in the order
        /// the caller built the list.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Collections.FSharpList<Tuple<string, string>> attributes;

        /// <summary>
        /// Child writers have the same function type as this class, so any writer in this file that
        /// returns FSharpFunc&lt;string, Unit&gt; to Unit can appear here, including other element
        /// writers.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Collections.FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

        /// <summary>
        /// Stores both references as given, with no null check and no copy; an empty attribute list
        /// or an empty child list is kept as it is.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        internal EyElementWriter(
            Microsoft.FSharp.Collections.FSharpList<Tuple<string, string>> attributes,
            Microsoft.FSharp.Collections.FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs
        ) {
            this.attributes = attributes;
            this.childs = childs;
        }

        /// <summary>
        /// Same steps as the AX writer, with the tag "EY".
        /// </summary>
        public override Unit Invoke(FSharpFunc<string, Unit> strFn) {
            Core.Printer.PrnXMLElem(
                "EY",
                attributes,
                childs,
                strFn
            );
            // Returns the unit value, so the caller gets nothing back from the printing call.
            return default;
        }
    }

    /// <summary>
    /// Same layout as EyElementWriter; only the tag string passed on Invoke differs.
    /// </summary>
    [System.Serializable]
    internal sealed class AyElementWriter : FSharpFunc<FSharpFunc<string, Unit>, Unit> {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Collections.FSharpList<Tuple<string, string>> attributes;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Collections.FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

        /// <summary>
        /// Stores the lists without validation, so any check on attribute names or values has to
        /// happen before this call.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        internal AyElementWriter(
            Microsoft.FSharp.Collections.FSharpList<Tuple<string, string>> attributes,
            Microsoft.FSharp.Collections.FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs
        ) {
            this.attributes = attributes;
            this.childs = childs;
        }

        public override Unit Invoke(FSharpFunc<string, Unit> strFn) {
            // The tag "AY" is passed verbatim; XML names are case-sensitive, so the upper-case
            // spelling must be kept exactly as it is.
            Core.Printer.PrnXMLElem(
                "AY",
                attributes,
                childs,
                strFn
            );
            return default;
        }
    }

    /// <summary>
    /// Stateless function from a (FixSign, QName, SpecExpr) tuple to a writer; having the same
    /// shape as FixEqListPrinter's prnFn, it can be passed there directly.
    /// </summary>
    [System.Serializable]
    internal sealed class FixEqPrinter : FSharpFunc<
        Tuple<
            Core.Specifications.FixSign,
            Core.Names.QName,
            Core.Specifications.SpecExpr>,
        FSharpFunc<
            FSharpFunc<string, Unit>,
            Unit>> {

        /// <summary>
        /// A single shared instance is enough because the class has no fields, so each call depends
        /// only on its argument.
        /// </summary>
        internal static readonly FixEqPrinter Instance = new();

        /// <summary>
        /// Parameterless and empty; the Instance field above is created through this constructor.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        internal FixEqPrinter() {}

        /// <summary>
        /// Takes the three values as one tuple argument, which lets this object be applied to each
        /// element of a list of such tuples.
        /// </summary>
        public override FSharpFunc<FSharpFunc<string, Unit>, Unit> Invoke(
            Tuple<Core.Specifications.FixSign, Core.Names.QName, Core.Specifications.SpecExpr>
                tupledArg
        ) {
            // Unpacks the tuple in its stored order, sign, name, expression, which is the order
            // PrnXMLFixEq takes its parameters.
            Core.Specifications.FixSign item = tupledArg.Item1;
            Core.Names.QName q = tupledArg.Item2;
            Core.Specifications.SpecExpr eq = tupledArg.Item3;
            // Returns whatever writer PrnXMLFixEq builds, without applying it to a sink here.
            return PrnXMLFixEq(item, q, eq);
        }
    }

    /// <summary>
    /// Captures a list of tuples and a per-tuple printer through a primary constructor; both are
    /// only used when Invoke runs.
    /// </summary>
    [System.Serializable]
    internal sealed class FixEqListPrinter(
        Microsoft.FSharp.Collections.FSharpList<Tuple<Core.Specifications.FixSign, Core.Names.QName, Core.Specifications.SpecExpr>> fixeqs,
        FSharpFunc<Tuple<Core.Specifications.FixSign, Core.Names.QName, Core.Specifications.SpecExpr>, FSharpFunc<FSharpFunc<string, Unit>, Unit>> prnFn
    ) : FSharpFunc<FSharpFunc<string, Unit>, Unit> {
        /// <summary>
        /// Copies the primary-constructor parameter into a public field; unlike the other fields in
        /// this file it is left visible in debugger views.
        /// </summary>
        public Microsoft.FSharp.Collections.FSharpList<Tuple<Core.Specifications.FixSign, Core.Names.QName, Core.Specifications.SpecExpr>> fixeqs = fixeqs;

        /// <summary>
        /// Maps one tuple to a writer, the same signature as FixEqPrinter.Invoke.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<
            Tuple<Core.Specifications.FixSign, Core.Names.QName, Core.Specifications.SpecExpr>,
            FSharpFunc<FSharpFunc<string, Unit>, Unit>> prnFn = prnFn;

        public override Unit Invoke(FSharpFunc<string, Unit> strFn) {
            // Passes the per-tuple printer, the list and the sink to Core.Printer.PrnApp in that
            // argument order; how the list is walked is decided there, not here.
            Core.Printer.PrnApp(
                prnFn,
                fixeqs,
                strFn
            );
            // Returns unit whether the list was empty or not; this method adds no special case for
            // an empty list.
            return default;
        }
    }

    /// <summary>
    /// Element writer for the tag "fixEqus"; a FixEqListPrinter has the child-writer type, so it
    /// can appear among this writer's childs.
    /// </summary>
    [System.Serializable]
    internal sealed class FixEqusWriter : FSharpFunc<FSharpFunc<string, Unit>, Unit> {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Collections.FSharpList<Tuple<string, string>> attributes;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Collections.FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

        [System.Diagnostics.DebuggerNonUserCode]
        internal FixEqusWriter(
            Microsoft.FSharp.Collections.FSharpList<Tuple<string, string>> attributes,
            Microsoft.FSharp.Collections.FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs
        ) {
            // Keeps the caller's lists as they are; if the same list is handed to several writers,
            // each of them reads that one list.
            this.attributes = attributes;
            this.childs = childs;
        }

        public override Unit Invoke(FSharpFunc<string, Unit> strFn) {
            // Passes the lower camel case tag "fixEqus" exactly as spelled, unlike the upper-case
            // AX, EY and AY tags.
            Core.Printer.PrnXMLElem(
                "fixEqus",
                attributes,
                childs,
                strFn
            );
            return default;
        }
    }

    /// <summary>
    /// Same field and constructor layout as the other element writers; the tag passed on Invoke is
    /// "next".
    /// </summary>
    [System.Serializable]
    internal sealed class NextWriter : FSharpFunc<FSharpFunc<string, Unit>, Unit> {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Collections.FSharpList<Tuple<string, string>> attributes;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Collections.FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

        [System.Diagnostics.DebuggerNonUserCode]
        internal NextWriter(
            Microsoft.FSharp.Collections.FSharpList<Tuple<string, string>> attributes,
            Microsoft.FSharp.Collections.FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs
        ) {
            this.attributes = attributes;
            this.childs = childs;
        }

        public override Unit Invoke(FSharpFunc<string, Unit> strFn) {
            // Forwards "next" with the stored lists; the number of children is whatever the caller
            // put in childs, and this method does not check it.
            Core.Printer.PrnXMLElem(
                "next",
                attributes,
                childs,
                strFn
            );
            return default;
        }
    }

    /// <summary>
    /// Writer whose Invoke passes the tag "always".
    /// </summary>
    [System.Serializable]
    internal sealed class AlwaysWriter : FSharpFunc<FSharpFunc<string, Unit>, Unit> {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Collections.FSharpList<Tuple<string, string>> attributes;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Collections.FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

        [System.Diagnostics.DebuggerNonUserCode]
        internal AlwaysWriter(
            Microsoft.FSharp.Collections.FSharpList<Tuple<string, string>> attributes,
            Microsoft.FSharp.Collections.FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs
        ) {
            // Plain field assignments, in the same order as the parameters.
            this.attributes = attributes;
            this.childs = childs;
        }

        public override Unit Invoke(FSharpFunc<string, Unit> strFn) {
            // Same call as the other writers; only the tag literal differs.
            Core.Printer.PrnXMLElem(
                "always",
                attributes,
                childs,
                strFn
            );
            return default;
        }
    }

    /// <summary>
    /// Writer whose Invoke passes the tag "eventual".
    /// </summary>
    [System.Serializable]
    internal sealed class EventualWriter : FSharpFunc<FSharpFunc<string, Unit>, Unit> {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Collections.FSharpList<Tuple<string, string>> attributes;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Collections.FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

        [System.Diagnostics.DebuggerNonUserCode]
        internal EventualWriter(
            Microsoft.FSharp.Collections.FSharpList<Tuple<string, string>> attributes,
            Microsoft.FSharp.Collections.FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs
        ) {
            this.attributes = attributes;
            this.childs = childs;
        }

        public override Unit Invoke(FSharpFunc<string, Unit> strFn) {
            // Passes "eventual" and the current field values; replacing either public field after
            // construction changes what a later call passes.
            Core.Printer.PrnXMLElem(
                "eventual",
                attributes,
                childs,
                strFn
            );
            return default;
        }
    }

    /// <summary>
    /// Writer for the tag "strongUntil"; nothing in this class fixes how many children it holds, so
    /// the list length is up to the code that builds it.
    /// </summary>
    [System.Serializable]
    internal sealed class StrongUntilWriter : FSharpFunc<FSharpFunc<string, Unit>, Unit> {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Collections.FSharpList<Tuple<string, string>> attributes;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Collections.FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

        [System.Diagnostics.DebuggerNonUserCode]
        internal StrongUntilWriter(
            Microsoft.FSharp.Collections.FSharpList<Tuple<string, string>> attributes,
            Microsoft.FSharp.Collections.FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs
        ) {
            this.attributes = attributes;
            this.childs = childs;
        }

        public override Unit Invoke(FSharpFunc<string, Unit> strFn) {
            // Forwards the tag "strongUntil" unchanged, in lower camel case.
            Core.Printer.PrnXMLElem(
                "strongUntil",
                attributes,
                childs,
                strFn
            );
            return default;
        }
    }

    /// <summary>
    /// Writer for the tag "strongBefore".
    /// </summary>
    [System.Serializable]
    internal sealed class StrongBeforeWriter : FSharpFunc<FSharpFunc<string, Unit>, Unit> {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Collections.FSharpList<Tuple<string, string>> attributes;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Collections.FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

        [System.Diagnostics.DebuggerNonUserCode]
        internal StrongBeforeWriter(
            Microsoft.FSharp.Collections.FSharpList<Tuple<string, string>> attributes,
            Microsoft.FSharp.Collections.FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs
        ) {
            this.attributes = attributes;
            this.childs = childs;
        }

        public override Unit Invoke(FSharpFunc<string, Unit> strFn) {
            // Forwards the tag "strongBefore", attributes, children and sink, in the parameter
            // order PrnXMLElem takes.
            Core.Printer.PrnXMLElem(
                "strongBefore",
                attributes,
                childs,
                strFn
            );
            return default;
        }
    }

    /// <summary>
    /// Writer for the tag "strongWhen".
    /// </summary>
    [System.Serializable]
    internal sealed class StrongWhenWriter : FSharpFunc<FSharpFunc<string, Unit>, Unit> {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Collections.FSharpList<Tuple<string, string>> attributes;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Collections.FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

        [System.Diagnostics.DebuggerNonUserCode]
        internal StrongWhenWriter(
            Microsoft.FSharp.Collections.FSharpList<Tuple<string, string>> attributes,
            Microsoft.FSharp.Collections.FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs
        ) {
            this.attributes = attributes;
            this.childs = childs;
        }

        public override Unit Invoke(FSharpFunc<string, Unit> strFn) {
            // Forwards the tag "strongWhen"; the sink is passed through untouched.
            Core.Printer.PrnXMLElem(
                "strongWhen",
                attributes,
                childs,
                strFn
            );
            return default;
        }
    }

    /// <summary>
    /// Writer for the tag "weakUntil", with the same structure as StrongUntilWriter and only a
    /// different tag string.
    /// </summary>
    [System.Serializable]
    internal sealed class WeakUntilWriter : FSharpFunc<FSharpFunc<string, Unit>, Unit> {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Collections.FSharpList<Tuple<string, string>> attributes;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Collections.FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

        [System.Diagnostics.DebuggerNonUserCode]
        internal WeakUntilWriter(
            Microsoft.FSharp.Collections.FSharpList<Tuple<string, string>> attributes,
            Microsoft.FSharp.Collections.FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs
        ) {
            this.attributes = attributes;
            this.childs = childs;
        }

        public override Unit Invoke(FSharpFunc<string, Unit> strFn) {
            // Forwards the tag "weakUntil" with the stored lists.
            Core.Printer.PrnXMLElem(
                "weakUntil",
                attributes,
                childs,
                strFn
            );
            return default;
        }
    }

    /// <summary>
    /// Writer for the tag "weakBefore", paired in shape with StrongBeforeWriter.
    /// </summary>
    [System.Serializable]
    internal sealed class WeakBeforeWriter : FSharpFunc<FSharpFunc<string, Unit>, Unit> {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Collections.FSharpList<Tuple<string, string>> attributes;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Collections.FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

        [System.Diagnostics.DebuggerNonUserCode]
        internal WeakBeforeWriter(
            Microsoft.FSharp.Collections.FSharpList<Tuple<string, string>> attributes,
            Microsoft.FSharp.Collections.FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs
        ) {
            this.attributes = attributes;
            this.childs = childs;
        }

        public override Unit Invoke(FSharpFunc<string, Unit> strFn) {
            // Forwards the tag "weakBefore" with the stored lists.
            Core.Printer.PrnXMLElem(
                "weakBefore",
                attributes,
                childs,
                strFn
            );
            return default;
        }
    }

    /// <summary>
    /// Writer for the tag "weakWhen", paired in shape with StrongWhenWriter.
    /// </summary>
    [System.Serializable]
    internal sealed class WeakWhenWriter : FSharpFunc<FSharpFunc<string, Unit>, Unit> {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Collections.FSharpList<Tuple<string, string>> attributes;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Collections.FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

        [System.Diagnostics.DebuggerNonUserCode]
        internal WeakWhenWriter(
            Microsoft.FSharp.Collections.FSharpList<Tuple<string, string>> attributes,
            Microsoft.FSharp.Collections.FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs
        ) {
            this.attributes = attributes;
            this.childs = childs;
        }

        public override Unit Invoke(FSharpFunc<string, Unit> strFn) {
            // Forwards the tag "weakWhen" with the stored lists.
            Core.Printer.PrnXMLElem(
                "weakWhen",
                attributes,
                childs,
                strFn
            );
            return default;
        }
    }

    /// <summary>
    /// Writer for the tag "pastStrongNext".
    /// </summary>
    [System.Serializable]
    internal sealed class PastStrongNextWriter : FSharpFunc<FSharpFunc<string, Unit>, Unit> {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Collections.FSharpList<Tuple<string, string>> attributes;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Collections.FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

        [System.Diagnostics.DebuggerNonUserCode]
        internal PastStrongNextWriter(
            Microsoft.FSharp.Collections.FSharpList<Tuple<string, string>> attributes,
            Microsoft.FSharp.Collections.FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs
        ) {
            this.attributes = attributes;
            this.childs = childs;
        }

        public override Unit Invoke(FSharpFunc<string, Unit> strFn) {
            // Forwards the tag "pastStrongNext"; the string is written as one camel-case literal,
            // so renaming it changes the element name in the output.
            Core.Printer.PrnXMLElem(
                "pastStrongNext",
                attributes,
                childs,
                strFn
            );
            return default;
        }
    }

    /// <summary>
    /// Writer for the tag "pastAlways".
    /// </summary>
    [System.Serializable]
    internal sealed class PastAlwaysWriter : FSharpFunc<FSharpFunc<string, Unit>, Unit> {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Collections.FSharpList<Tuple<string, string>> attributes;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Collections.FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

        [System.Diagnostics.DebuggerNonUserCode]
        internal PastAlwaysWriter(
            Microsoft.FSharp.Collections.FSharpList<Tuple<string, string>> attributes,
            Microsoft.FSharp.Collections.FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs
        ) {
            this.attributes = attributes;
            this.childs = childs;
        }

        public override Unit Invoke(FSharpFunc<string, Unit> strFn) {
            // Forwards the tag "pastAlways" with the stored attribute pairs and child writers.
            Core.Printer.PrnXMLElem(
                "pastAlways",
                attributes,
                childs,
                strFn
            );
            return default;
        }
    }

    [System.Serializable]
    internal sealed partial class PastEventualElement : FSharpFunc<FSharpFunc<string, Unit>, Unit> {
        /// <summary>
        /// Attribute pairs for this element, held in the same public, debugger-hidden field as the
        /// writers above.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Collections.FSharpList<Tuple<string, string>> attributes;

        /// <summary>
        /// Child writers of the shared function type, so this element can hold, and be held by, any
        /// writer in this file.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Collections.FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;
    }
}
