/*
 * Wraps XML-style element output for AifPrinter in F# function objects that are built first and
 * run later. Each class stores an attribute list and a child list and is itself a function that
 * takes a string sink. When invoked, it passes one fixed tag name, its two lists and the sink to
 * Cyvenia.Core.Printer.PrnXMLElem. Children have the same function type, so a whole tree can be
 * assembled from these classes and rendered by applying the root to one sink. IndexedPrinter maps
 * an int to a function of that same sink-taking type.
 */
namespace Cyvenia.Systems
{
    using Microsoft.FSharp.Collections;
    using Microsoft.FSharp.Control;
    using Microsoft.FSharp.Core;
    using System;

    public static partial class AifPrinter
    {
        internal sealed partial class PastEventualElement : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            /// <summary>
            /// DebuggerNonUserCode makes the debugger step over this constructor, which only copies
            /// its two arguments into fields and emits nothing, so building a large tree of
            /// elements produces no output until Invoke runs.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal PastEventualElement(FSharpList<global::System.Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }

            /// <summary>
            /// Output is deferred until a caller applies this object to a string sink. Each call
            /// passes the same stored lists to PrnXMLElem again and caches nothing, so invoking an
            /// element twice requests the element twice.
            /// </summary>
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                global::Cyvenia.Core.Printer.PrnXMLElem("pastEventual", attributes, childs, strFn);
                // At runtime F# represents the unit value as null, so returning null is how this
                // C# override of an FSharpFunc returning Unit completes normally.
                return null;
            }
        }

        /// <summary>
        /// Serializable lets this closure type go through .NET serialization, provided the values
        /// held in its attribute and child lists can be serialized too.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PastStrongUntilElement : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            /// <summary>
            /// String pairs handed unchanged to PrnXMLElem. An empty F# list is a valid value and
            /// simply carries no pairs; nothing here checks for duplicates.
            /// </summary>
            public FSharpList<global::System.Tuple<string, string>> attributes;

            /// <summary>
            /// Each child has the same type as this class's base,
            /// FSharpFunc&lt;FSharpFunc&lt;string, Unit&gt;, Unit&gt;. Any element class in this
            /// file, including another PastStrongUntilElement, can therefore be nested here, and
            /// nesting depth is limited only by what PrnXMLElem handles.
            /// </summary>
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal PastStrongUntilElement(FSharpList<global::System.Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }

            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                // The literal "pastStrongUntil" is all that separates this class's output from its
                // siblings. The sink strFn is passed down with childs, so children receive the
                // same destination as their parent.
                global::Cyvenia.Core.Printer.PrnXMLElem("pastStrongUntil", attributes, childs, strFn);
                return null;
            }
        }

        /// <summary>
        /// Holds the "pastStrongBefore" element. It has the same layout as the other element
        /// classes: the tag is fixed in Invoke, and only the attribute and child lists vary per
        /// instance.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PastStrongBeforeElement : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            /// <summary>
            /// These fields are public and mutable, and Invoke reads them at call time. Reassigning
            /// attributes or childs after construction therefore changes what a later Invoke passes
            /// to PrnXMLElem.
            /// </summary>
            public FSharpList<global::System.Tuple<string, string>> attributes;

            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal PastStrongBeforeElement(FSharpList<global::System.Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }

            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                // Only the tag name differs from the strong-until variant above; rendering the
                // children is left entirely to PrnXMLElem.
                global::Cyvenia.Core.Printer.PrnXMLElem("pastStrongBefore", attributes, childs, strFn);
                return null;
            }
        }

        /// <summary>
        /// Holds the "pastStrongWhen" element. The attribute and child lists are taken as built by
        /// the caller and are not inspected or reordered here.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PastStrongWhenElement : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            public FSharpList<global::System.Tuple<string, string>> attributes;

            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal PastStrongWhenElement(FSharpList<global::System.Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }

            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                global::Cyvenia.Core.Printer.PrnXMLElem("pastStrongWhen", attributes, childs, strFn);
                return null;
            }
        }

        /// <summary>
        /// Holds the "pastWeakNext" element. Its child list is the same type as in every sibling,
        /// so nothing in this class limits how many operands a caller attaches.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PastWeakNextElement : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            public FSharpList<global::System.Tuple<string, string>> attributes;

            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal PastWeakNextElement(FSharpList<global::System.Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }

            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                global::Cyvenia.Core.Printer.PrnXMLElem("pastWeakNext", attributes, childs, strFn);
                return null;
            }
        }

        /// <summary>
        /// Holds the "pastWeakUntil" element. It mirrors PastStrongUntilElement and differs only in
        /// the tag string written in Invoke.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PastWeakUntilElement : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            public FSharpList<global::System.Tuple<string, string>> attributes;

            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal PastWeakUntilElement(FSharpList<global::System.Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }

            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                global::Cyvenia.Core.Printer.PrnXMLElem("pastWeakUntil", attributes, childs, strFn);
                return null;
            }
        }

        /// <summary>
        /// Holds the "pastWeakBefore" element. Like its siblings, it captures both lists at
        /// construction and defers all output to Invoke.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PastWeakBeforeElement : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            public FSharpList<global::System.Tuple<string, string>> attributes;

            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal PastWeakBeforeElement(FSharpList<global::System.Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }

            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                global::Cyvenia.Core.Printer.PrnXMLElem("pastWeakBefore", attributes, childs, strFn);
                return null;
            }
        }

        /// <summary>
        /// Holds the "pastWeakWhen" element. This is the last of the weak past-operator classes,
        /// each a copy of the same pattern with its own tag literal.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PastWeakWhenElement : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            public FSharpList<global::System.Tuple<string, string>> attributes;

            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal PastWeakWhenElement(FSharpList<global::System.Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }

            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                global::Cyvenia.Core.Printer.PrnXMLElem("pastWeakWhen", attributes, childs, strFn);
                return null;
            }
        }

        /// <summary>
        /// Holds the "concat" element. childs is kept exactly as built, so the order of operands
        /// passed to PrnXMLElem is the order in which the caller assembled the F# list.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ConcatElement : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            public FSharpList<global::System.Tuple<string, string>> attributes;

            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal ConcatElement(FSharpList<global::System.Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }

            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                // No separator or extra content is added between operands here; whatever
                // PrnXMLElem does with the child list is the whole rendering.
                global::Cyvenia.Core.Printer.PrnXMLElem("concat", attributes, childs, strFn);
                return null;
            }
        }

        /// <summary>
        /// Holds the "finiteStar" element, a separate tag from "omegaStar" below. Code that reads
        /// the output can tell the two apart by tag name alone.
        /// </summary>
        [global::System.Serializable]
        internal sealed class FiniteStarElement : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            public FSharpList<global::System.Tuple<string, string>> attributes;

            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal FiniteStarElement(FSharpList<global::System.Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }

            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                global::Cyvenia.Core.Printer.PrnXMLElem("finiteStar", attributes, childs, strFn);
                return null;
            }
        }

        /// <summary>
        /// Holds the "omegaStar" element, built and invoked exactly like FiniteStarElement apart
        /// from the tag literal.
        /// </summary>
        [global::System.Serializable]
        internal sealed class OmegaStarElement : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            public FSharpList<global::System.Tuple<string, string>> attributes;

            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal OmegaStarElement(FSharpList<global::System.Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }

            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                global::Cyvenia.Core.Printer.PrnXMLElem("omegaStar", attributes, childs, strFn);
                return null;
            }
        }

        /// <summary>
        /// Holds the "existsAuto" element. Its children are ordinary element closures, so any tree
        /// built from this file's classes can be attached under it.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ExistsAutoElement : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            public FSharpList<global::System.Tuple<string, string>> attributes;

            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal ExistsAutoElement(FSharpList<global::System.Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }

            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                global::Cyvenia.Core.Printer.PrnXMLElem("existsAuto", attributes, childs, strFn);
                return null;
            }
        }

        /// <summary>
        /// Holds the "forallAuto" element, with the same layout as ExistsAutoElement and a
        /// different tag.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ForallAutoElement : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            public FSharpList<global::System.Tuple<string, string>> attributes;

            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal ForallAutoElement(FSharpList<global::System.Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }

            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                global::Cyvenia.Core.Printer.PrnXMLElem("forallAuto", attributes, childs, strFn);
                return null;
            }
        }

        /// <summary>
        /// Holds the "detAuto" element. Like the others, it stores its lists unchanged and renders
        /// them only when applied to a sink.
        /// </summary>
        [global::System.Serializable]
        internal sealed class DetAutoElement : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            public FSharpList<global::System.Tuple<string, string>> attributes;

            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal DetAutoElement(FSharpList<global::System.Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }

            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                global::Cyvenia.Core.Printer.PrnXMLElem("detAuto", attributes, childs, strFn);
                return null;
            }
        }

        /// <summary>
        /// The class names of the two fixpoint blocks do not spell their tags. FixEqSignedBlock
        /// writes "mu" and FixEqBlock writes "nu", so trace output by searching for the tag string
        /// rather than the class name.
        /// </summary>
        [global::System.Serializable]
        internal sealed class FixEqSignedBlock : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            public FSharpList<global::System.Tuple<string, string>> attributes;

            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal FixEqSignedBlock(FSharpList<global::System.Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }

            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                global::Cyvenia.Core.Printer.PrnXMLElem("mu", attributes, childs, strFn);
                return null;
            }
        }

        [global::System.Serializable]
        internal sealed class FixEqBlock : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            public FSharpList<global::System.Tuple<string, string>> attributes;

            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal FixEqBlock(FSharpList<global::System.Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }

            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                // The tag is the single literal "nu"; changing it changes the element name for
                // every FixEqBlock instance.
                global::Cyvenia.Core.Printer.PrnXMLElem("nu", attributes, childs, strFn);
                return null;
            }
        }

        /// <summary>
        /// Holds the element tagged "var". The class name and the tag differ, as with the fixpoint
        /// blocks.
        /// </summary>
        [global::System.Serializable]
        internal sealed class StatevarElement : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            public FSharpList<global::System.Tuple<string, string>> attributes;

            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal StatevarElement(FSharpList<global::System.Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }

            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                // The sink strFn is passed straight through, so a "var" element lands in the same
                // output stream as the element that contains it.
                global::Cyvenia.Core.Printer.PrnXMLElem("var", attributes, childs, strFn);
                return null;
            }
        }

        [global::System.Serializable]
        internal sealed partial class IndexedPrinter : FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>>
        {
            /// <summary>
            /// The constructor is parameterless and copies no state. As an FSharpFunc&lt;int,
            /// FSharpFunc&lt;FSharpFunc&lt;string, Unit&gt;, Unit&gt;&gt;, an instance takes an int
            /// and returns a function of the same sink-taking type as the element classes above.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal IndexedPrinter()
            {
            }
        }
    }
}
