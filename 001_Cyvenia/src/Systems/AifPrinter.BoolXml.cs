/*
 * Builds deferred XML printers for formula nodes. Each nested class holds an attribute list and a
 * list of child printers, and it writes nothing until Invoke is called with a string sink. Invoke
 * passes a fixed element name, the stored attributes, the stored children and the sink to
 * Printer.PrnXMLElem in a single call. The children have the same function type as the node that
 * holds them, so nodes nest into a tree, and the whole tree is printed by invoking its root. The
 * fields are public and mutable, so the values they hold when Invoke runs are the ones printed.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Cyvenia.Core;

namespace Cyvenia.Systems
{
    public static partial class AifPrinter
    {
        /// <summary>
        /// Node printed under the element name "disj". Invoke reads its fields but never changes
        /// them, so one instance can be invoked any number of times, with the same sink or with
        /// different ones.
        /// </summary>
        [Serializable]
        internal sealed class Disjunction : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            /// <summary>
            /// Keeps both lists by reference and does not check them, so a null list reaches
            /// PrnXMLElem unchanged. DebuggerNonUserCode lets the debugger step over this
            /// constructor.
            /// </summary>
            [DebuggerNonUserCode]
            internal Disjunction(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }
            /// <summary>
            /// strFn receives all of the output. This class never builds a string of its own, so
            /// the caller decides where the text goes.
            /// </summary>
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                Printer.PrnXMLElem("disj", attributes, childs, strFn);
                // Compiled F# code represents unit as null, so returning null is the normal way
                // for a unit-returning Invoke to finish.
                return null;
            }
            /// <summary>
            /// Pairs of strings that are handed to PrnXMLElem as they are. DebuggerBrowsable Never
            /// hides this field from debugger variable views.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpList<Tuple<string, string>> attributes;
            /// <summary>
            /// Child printers of the same function type as this node, which lets nodes nest to any
            /// depth. An empty list is passed on as it is, and nothing here checks how many
            /// children there are.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;
        }
        /// <summary>
        /// Node printed under the element name "impl". Its fields, constructor and Invoke have the
        /// same shape as those of Disjunction. A change to how one node stores or forwards its data
        /// must be copied to its siblings, or the printed output stops being uniform.
        /// </summary>
        [Serializable]
        internal sealed class Implication : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            [DebuggerNonUserCode]
            internal Implication(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                // Nothing here checks how many children there are or in what order they come. The
                // children are printed in whatever order the caller placed them in childs.
                Printer.PrnXMLElem("impl", attributes, childs, strFn);
                return null;
            }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpList<Tuple<string, string>> attributes;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;
        }
        /// <summary>
        /// Node printed under the element name "equ". Like the others, it does nothing at
        /// construction beyond storing its two lists.
        /// </summary>
        [Serializable]
        internal sealed class Equivalence : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            [DebuggerNonUserCode]
            internal Equivalence(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                Printer.PrnXMLElem("equ", attributes, childs, strFn);
                return null;
            }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpList<Tuple<string, string>> attributes;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;
        }
        /// <summary>
        /// Node printed under the element name "btvEqq", spelled as it stands. Editing this string
        /// changes the tag in every document printed from this node.
        /// </summary>
        [Serializable]
        internal sealed class BtvEquality : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            [DebuggerNonUserCode]
            internal BtvEquality(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                Printer.PrnXMLElem("btvEqq", attributes, childs, strFn);
                return null;
            }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpList<Tuple<string, string>> attributes;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;
        }
        /// <summary>
        /// Node printed under the element name "tupEqq", spelled as it stands. Its children are
        /// forwarded unchanged, like those of every other node here.
        /// </summary>
        [Serializable]
        internal sealed class TupleEquality : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            [DebuggerNonUserCode]
            internal TupleEquality(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                Printer.PrnXMLElem("tupEqq", attributes, childs, strFn);
                return null;
            }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpList<Tuple<string, string>> attributes;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;
        }
        /// <summary>
        /// NaturalEquality node, printed under the element name "natEqu". It is the equality member
        /// of the "nat" group, whose less and less-or-equal members follow.
        /// </summary>
        [Serializable]
        internal sealed class NaturalEquality : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            [DebuggerNonUserCode]
            internal NaturalEquality(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                Printer.PrnXMLElem("natEqu", attributes, childs, strFn);
                return null;
            }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpList<Tuple<string, string>> attributes;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;
        }
        /// <summary>
        /// NaturalLess node, printed under the element name "natLes". Its operands come only from
        /// childs, in the order the caller gave them.
        /// </summary>
        [Serializable]
        internal sealed class NaturalLess : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            [DebuggerNonUserCode]
            internal NaturalLess(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                Printer.PrnXMLElem("natLes", attributes, childs, strFn);
                return null;
            }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpList<Tuple<string, string>> attributes;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;
        }
        /// <summary>
        /// NaturalLessOrEqual node, printed under the element name "natLeq".
        /// </summary>
        [Serializable]
        internal sealed class NaturalLessOrEqual : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            [DebuggerNonUserCode]
            internal NaturalLessOrEqual(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                Printer.PrnXMLElem("natLeq", attributes, childs, strFn);
                return null;
            }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpList<Tuple<string, string>> attributes;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;
        }
        /// <summary>
        /// IntegerEquality node, printed under the element name "intEqu". It opens the "int" group,
        /// which mirrors the "nat" group's names with the same Equ/Les/Leq suffixes.
        /// </summary>
        [Serializable]
        internal sealed class IntegerEquality : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            [DebuggerNonUserCode]
            internal IntegerEquality(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                Printer.PrnXMLElem("intEqu", attributes, childs, strFn);
                return null;
            }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpList<Tuple<string, string>> attributes;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;
        }
        /// <summary>
        /// IntegerLess node, printed under the element name "intLes".
        /// </summary>
        [Serializable]
        internal sealed class IntegerLess : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            [DebuggerNonUserCode]
            internal IntegerLess(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                Printer.PrnXMLElem("intLes", attributes, childs, strFn);
                return null;
            }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpList<Tuple<string, string>> attributes;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;
        }
        /// <summary>
        /// IntegerLessOrEqual node, printed under the element name "intLeq".
        /// </summary>
        [Serializable]
        internal sealed class IntegerLessOrEqual : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            [DebuggerNonUserCode]
            internal IntegerLessOrEqual(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                Printer.PrnXMLElem("intLeq", attributes, childs, strFn);
                return null;
            }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpList<Tuple<string, string>> attributes;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;
        }
        /// <summary>
        /// RealEquality node, printed under the element name "realEqu". It opens the third group
        /// with the same Equ/Les/Leq suffixes.
        /// </summary>
        [Serializable]
        internal sealed class RealEquality : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            [DebuggerNonUserCode]
            internal RealEquality(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                Printer.PrnXMLElem("realEqu", attributes, childs, strFn);
                return null;
            }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpList<Tuple<string, string>> attributes;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;
        }
        /// <summary>
        /// RealLess node, printed under the element name "realLes".
        /// </summary>
        [Serializable]
        internal sealed class RealLess : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            [DebuggerNonUserCode]
            internal RealLess(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                Printer.PrnXMLElem("realLes", attributes, childs, strFn);
                return null;
            }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpList<Tuple<string, string>> attributes;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;
        }
        /// <summary>
        /// RealLessOrEqual node, printed under the element name "realLeq".
        /// </summary>
        [Serializable]
        internal sealed class RealLessOrEqual : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            [DebuggerNonUserCode]
            internal RealLessOrEqual(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                Printer.PrnXMLElem("realLeq", attributes, childs, strFn);
                return null;
            }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpList<Tuple<string, string>> attributes;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;
        }
        /// <summary>
        /// Node whose element name, "boolBitOfBtv", lacks the trailing 2 of the class name. A
        /// search of the output for the class name will therefore not find its elements.
        /// </summary>
        [Serializable]
        internal sealed class BoolBitOfBtv2 : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            [DebuggerNonUserCode]
            internal BoolBitOfBtv2(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                // The tag is passed as a literal, so the element name printed does not depend on
                // the class name.
                Printer.PrnXMLElem("boolBitOfBtv", attributes, childs, strFn);
                return null;
            }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpList<Tuple<string, string>> attributes;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;
        }
        /// <summary>
        /// Node printed under the element name "exists". The class has no fields other than
        /// attributes and childs, so anything it prints has to come from those two lists.
        /// </summary>
        [Serializable]
        internal sealed class Existential : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            [DebuggerNonUserCode]
            internal Existential(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                Printer.PrnXMLElem("exists", attributes, childs, strFn);
                return null;
            }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpList<Tuple<string, string>> attributes;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;
        }
        [Serializable]
        internal sealed partial class AttributedElement : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            /// <summary>
            /// Stores the same pair of lists as the other nodes, by reference and without checks.
            /// </summary>
            [DebuggerNonUserCode]
            internal AttributedElement(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                // Kept for later reads by Invoke, so the list is read when printing happens, not
                // at construction.
                this.attributes = attributes;
                this.childs = childs;
            }
            /// <summary>
            /// Attribute pairs with the same type and debugger hiding as in the sibling nodes.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpList<Tuple<string, string>> attributes;
            /// <summary>
            /// Child printers that have this node's own function type, so this node can hold any of
            /// the other nodes in this file.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;
        }
    }
}
