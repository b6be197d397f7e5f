/*
 * Wraps AIF tag names and child lists as F# function objects. Each class takes a string sink strFn
 * in Invoke and produces output only through calls that receive that sink. Element classes hand a
 * fixed tag, their attribute pairs and their child functions to PrnXMLElem. Block classes call
 * PrnIndent, then PrnList over their items, then send a newline straight to strFn. Because
 * children have the same function type as these classes, elements and blocks nest into trees that
 * are built first and printed later with one sink. Fields are public, mutable and read only when
 * Invoke runs, so edits made after construction show up in the printed output.
 */
using System;
using Cyvenia.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using static Cyvenia.Core.Printer;

namespace Cyvenia.Systems
{
    // This module contains some functions for generating event transition system  programs (in a
    // data format called AIF) that describe the behaviour of sequential programs or of
    // event transition systems.
    public static partial class AifPrinter
    {
        // prints a "strg" element
        [Serializable]
        internal sealed partial class ElementData : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            /// <summary>
            /// Name/value pairs passed unchanged to PrnXMLElem; the constructor does no null or
            /// duplicate check, so whatever the caller supplies reaches the printer as is.
            /// </summary>
            public FSharpList<Tuple<string, string>> attributes;
            /// <summary>
            /// Nested printers of the same function type as this class, so any element or block can
            /// appear here; they are handed on in list order.
            /// </summary>
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

            /// <summary>
            /// Only stores its arguments; nothing is printed until Invoke is called, and the same
            /// instance can be invoked again with a different sink.
            /// </summary>
            internal ElementData(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }

            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                // The tag is fixed to "strg"; attributes and children are read from the fields at
                // call time, not from values captured at construction.
                PrnXMLElem("strg", attributes, childs, strFn);
                // F# represents the unit value as null in .NET, so this is the normal unit result
                // rather than a missing value.
                return null;
            }
        }

        // prints an indented list of nested items
        [Serializable]
        internal sealed class IndentedList : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            /// <summary>
            /// Items printed in list order after a single indentation call; the list is held by
            /// reference and read only when Invoke runs.
            /// </summary>
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> seqL;

            /// <summary>
            /// Stores the list without copying or checking it, so a later reassignment of seqL
            /// changes what the next Invoke prints.
            /// </summary>
            internal IndentedList(FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> seqL)
            {
                this.seqL = seqL;
            }

            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                // Runs once before the items, so the whole list follows one indentation rather
                // than one per item; moving it after PrnList would put the indentation at the end.
                PrnIndent(strFn);
                PrnList(seqL, strFn);
                // Ends the block with a newline written directly to the sink and returns the
                // sink's own Unit result, where the element classes return null.
                return strFn.Invoke("\n");
            }
        }

        // prints an "inst" element
        [Serializable]
        internal sealed class ConstraintPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            /// <summary>
            /// Same roles as in ElementData: attribute pairs and child printers forwarded to
            /// PrnXMLElem when Invoke runs.
            /// </summary>
            public FSharpList<Tuple<string, string>> attributes;
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

            internal ConstraintPrinter(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }

            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                // Differs from ElementData only in the tag string "inst"; with equal fields, the
                // two produce calls that differ only in that tag.
                PrnXMLElem("inst", attributes, childs, strFn);
                return null;
            }
        }

        // prints an indented list of nested items
        [Serializable]
        internal sealed class ConstraintBlock : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> seqL;

            /// <summary>
            /// Stores the item list for later printing; no output happens here.
            /// </summary>
            internal ConstraintBlock(FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> seqL)
            {
                this.seqL = seqL;
            }

            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                // Performs the same three steps in the same order as IndentedList (indent, items,
                // newline), so the two classes are interchangeable for output.
                PrnIndent(strFn);
                PrnList(seqL, strFn);
                return strFn.Invoke("\n");
            }
        }

        // prints an "insd" element
        [Serializable]
        internal sealed class AssumePrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            public FSharpList<Tuple<string, string>> attributes;
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

            internal AssumePrinter(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }

            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                // Uses the tag "insd", which is distinct from the "assume" tag used by
                // AssumeElement further down.
                PrnXMLElem("insd", attributes, childs, strFn);
                return null;
            }
        }

        // prints an indented list of nested items
        [Serializable]
        internal sealed class AssumeBlock : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> seqL;

            internal AssumeBlock(FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> seqL)
            {
                this.seqL = seqL;
            }

            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                // Same indent, list and newline sequence as the other block classes; only the
                // instance type differs.
                PrnIndent(strFn);
                PrnList(seqL, strFn);
                return strFn.Invoke("\n");
            }
        }

        // prints a "term" element
        [Serializable]
        internal sealed class PropertyPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            public FSharpList<Tuple<string, string>> attributes;
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

            internal PropertyPrinter(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }

            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                // Uses the tag "term"; children may be any mix of elements and blocks, since they
                // share one function type.
                PrnXMLElem("term", attributes, childs, strFn);
                return null;
            }
        }

        // prints an indented list of nested items
        [Serializable]
        internal sealed class IndentedBody : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> seqL;

            internal IndentedBody(FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> seqL)
            {
                this.seqL = seqL;
            }

            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                // Indentation, then the items, then a newline sent directly to strFn, with the
                // sink's result returned.
                PrnIndent(strFn);
                PrnList(seqL, strFn);
                return strFn.Invoke("\n");
            }
        }

        // prints an "assign" element
        [Serializable]
        internal sealed class AssignElement : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            public FSharpList<Tuple<string, string>> attributes;
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

            internal AssignElement(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }

            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                // Uses the "assign" tag, which is shared by four classes in this group.
                PrnXMLElem("assign", attributes, childs, strFn);
                return null;
            }
        }

        // prints an "assign" element
        [Serializable]
        internal sealed class AssignCopyElement : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            public FSharpList<Tuple<string, string>> attributes;
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

            internal AssignCopyElement(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }

            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                // Passes the same "assign" tag as AssignElement, so for equal attributes and
                // children the output of this class matches AssignElement's.
                PrnXMLElem("assign", attributes, childs, strFn);
                return null;
            }
        }

        // prints an "assign" element
        [Serializable]
        internal sealed class AssignFlwElement : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            public FSharpList<Tuple<string, string>> attributes;
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

            internal AssignFlwElement(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }

            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                // Also uses "assign"; the output depends only on the fields, not on which of the
                // four assign classes was built.
                PrnXMLElem("assign", attributes, childs, strFn);
                return null;
            }
        }

        // prints an "assign" element
        [Serializable]
        internal sealed class AssignDrvElement : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            public FSharpList<Tuple<string, string>> attributes;
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

            internal AssignDrvElement(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }

            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                // The fourth class using "assign"; its attributes and children are forwarded at
                // call time like the others.
                PrnXMLElem("assign", attributes, childs, strFn);
                return null;
            }
        }

        // prints an "assert" element
        [Serializable]
        internal sealed class AssertElement : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            public FSharpList<Tuple<string, string>> attributes;
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

            internal AssertElement(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }

            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                // Uses the tag "assert"; as in every element class, the sink is passed along with
                // the children rather than written to here.
                PrnXMLElem("assert", attributes, childs, strFn);
                return null;
            }
        }

        // prints an "assume" element
        [Serializable]
        internal sealed class AssumeElement : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            public FSharpList<Tuple<string, string>> attributes;
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

            internal AssumeElement(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }

            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                // Uses the tag "assume", which is different from the "insd" tag printed by
                // AssumePrinter.
                PrnXMLElem("assume", attributes, childs, strFn);
                return null;
            }
        }

        // prints a "constrain" element
        [Serializable]
        internal sealed class ConstrainElement : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            public FSharpList<Tuple<string, string>> attributes;
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

            internal ConstrainElement(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }

            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                // Uses the tag "constrain", which is separate from the "inst" tag printed by
                // ConstraintPrinter.
                PrnXMLElem("constrain", attributes, childs, strFn);
                return null;
            }
        }

        // prints a "release" element
        [Serializable]
        internal sealed class ReleaseElement : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            public FSharpList<Tuple<string, string>> attributes;
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

            internal ReleaseElement(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }

            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                // Uses the tag "release"; the unit result is returned as null after PrnXMLElem
                // completes.
                PrnXMLElem("release", attributes, childs, strFn);
                return null;
            }
        }

        // prints an "if" element
        [Serializable]
        internal sealed class AttributedBlockPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            public FSharpList<Tuple<string, string>> attributes;
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;

            internal AttributedBlockPrinter(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }

            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                // Uses the tag "if"; the children, read at call time, supply everything nested
                // inside it.
                PrnXMLElem("if", attributes, childs, strFn);
                return null;
            }
        }

        // prints an indented list of nested items
        [Serializable]
        internal sealed class GuardActionPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> seqL;

            /// <summary>
            /// Stores the item list; like every block class, it has no attributes field and no tag.
            /// </summary>
            internal GuardActionPrinter(FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> seqL)
            {
                this.seqL = seqL;
            }

            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                // The same indent, list and newline order as the other block classes; the final
                // newline is written after all items, even when the list holds just one.
                PrnIndent(strFn);
                PrnList(seqL, strFn);
                return strFn.Invoke("\n");
            }
        }
    }
}
