/*
 * Each class here is an F# function object that writes one named XML element when it is given an
 * output function taking strings. Most of them pass a fixed element name, their attribute pairs
 * and their child printers to Printer.PrnXMLElem. The children have the same ChildPrinter type as
 * their parent, so a nested logical or arithmetic expression is built as a tree of these objects
 * before anything is written. A printer writes nothing when it is built; output happens only when
 * Invoke is called with a sink. AxElementWriter keeps the same two fields, but its Invoke is not
 * declared in this part of the class.
 */
using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Cyvenia.Core;
using StrFn = Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>;
using ChildPrinter = Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>;

namespace Cyvenia.Systems {
    public static partial class AifPrinter {

        /// printer for btv expressions
        [Serializable]
        internal sealed class BtvExprXml : ChildPrinter {
            /// <summary>
            /// Attribute name and value pairs, held as string tuples and passed to PrnXMLElem
            /// unchanged on every Invoke. The field is public and mutable, so a change made after
            /// construction shows up in later output.
            /// </summary>
            public FSharpList<Tuple<string, string>> attributes;
            /// <summary>
            /// Nested printers for this element's content. They have the same type as this object,
            /// which is what lets any of the classes in this file be a child of any other.
            /// </summary>
            public FSharpList<ChildPrinter> childs;

            /// <summary>
            /// Stores both lists by reference and does no validation. A null list is accepted here
            /// and reaches PrnXMLElem only when Invoke runs.
            /// </summary>
            internal BtvExprXml(FSharpList<Tuple<string, string>> attributes, FSharpList<ChildPrinter> childs) {
                this.attributes = attributes;
                this.childs = childs;
            }

            /// <summary>
            /// Overrides FSharpFunc.Invoke, so F# code can apply this object directly to a string
            /// sink. The sink is forwarded along with the element name, which keeps every piece of
            /// output for the tree going to the caller's one function.
            /// </summary>
            public override Unit Invoke(StrFn strFn) {
                Printer.PrnXMLElem("btvExpr", attributes, childs, strFn);
                // F# represents the single Unit value as null in .NET, so null is the normal
                // result and not a failure.
                return null;
            }
        }

        /// printer for nat expressions
        [Serializable]
        internal sealed class NatExprXml : ChildPrinter {
            public FSharpList<Tuple<string, string>> attributes;
            public FSharpList<ChildPrinter> childs;

            internal NatExprXml(FSharpList<Tuple<string, string>> attributes, FSharpList<ChildPrinter> childs) {
                this.attributes = attributes;
                this.childs = childs;
            }

            /// <summary>
            /// This differs from the btvExpr printer only in the element name it passes. The same
            /// holds for each sibling class, so the element name is the only thing that sets one
            /// class apart from another.
            /// </summary>
            public override Unit Invoke(StrFn strFn) {
                Printer.PrnXMLElem("natExpr", attributes, childs, strFn);
                return null;
            }
        }

        /// printer for int expressions
        [Serializable]
        internal sealed class IntExprXml : ChildPrinter {
            public FSharpList<Tuple<string, string>> attributes;
            public FSharpList<ChildPrinter> childs;

            internal IntExprXml(FSharpList<Tuple<string, string>> attributes, FSharpList<ChildPrinter> childs) {
                this.attributes = attributes;
                this.childs = childs;
            }

            /// <summary>
            /// The integer expression element has the same shape as the other expression printers.
            /// If attributes is empty, only the element name and children go to PrnXMLElem.
            /// </summary>
            public override Unit Invoke(StrFn strFn) {
                Printer.PrnXMLElem("intExpr", attributes, childs, strFn);
                return null;
            }
        }

        /// printer for real expressions
        [Serializable]
        internal sealed class RealExprXml : ChildPrinter {
            public FSharpList<Tuple<string, string>> attributes;
            public FSharpList<ChildPrinter> childs;

            internal RealExprXml(FSharpList<Tuple<string, string>> attributes, FSharpList<ChildPrinter> childs) {
                this.attributes = attributes;
                this.childs = childs;
            }

            /// <summary>
            /// This writes the realExpr element. The number of children is not checked here, so an
            /// empty childs list is passed on as it is.
            /// </summary>
            public override Unit Invoke(StrFn strFn) {
                Printer.PrnXMLElem("realExpr", attributes, childs, strFn);
                return null;
            }
        }

        /// printer for arr expressions
        [Serializable]
        internal sealed class ArrExprXml : ChildPrinter {
            public FSharpList<Tuple<string, string>> attributes;
            public FSharpList<ChildPrinter> childs;

            internal ArrExprXml(FSharpList<Tuple<string, string>> attributes, FSharpList<ChildPrinter> childs) {
                this.attributes = attributes;
                this.childs = childs;
            }

            /// <summary>
            /// This passes its child printers as they are. Nested array expressions come from
            /// placing another ArrExprXml in childs.
            /// </summary>
            public override Unit Invoke(StrFn strFn) {
                Printer.PrnXMLElem("arrExpr", attributes, childs, strFn);
                return null;
            }
        }

        /// printer for tup expressions
        [Serializable]
        internal sealed class TupExprXml : ChildPrinter {
            public FSharpList<Tuple<string, string>> attributes;
            public FSharpList<ChildPrinter> childs;

            internal TupExprXml(FSharpList<Tuple<string, string>> attributes, FSharpList<ChildPrinter> childs) {
                this.attributes = attributes;
                this.childs = childs;
            }

            /// <summary>
            /// The tuple expression element holds its components as children in list order, and
            /// that list is handed to PrnXMLElem unchanged.
            /// </summary>
            public override Unit Invoke(StrFn strFn) {
                Printer.PrnXMLElem("tupExpr", attributes, childs, strFn);
                return null;
            }
        }

        /// printer for left hand sided expressions
        [Serializable]
        internal sealed class LhsExprXml : ChildPrinter {
            public FSharpList<Tuple<string, string>> attributes;
            public FSharpList<ChildPrinter> childs;

            internal LhsExprXml(FSharpList<Tuple<string, string>> attributes, FSharpList<ChildPrinter> childs) {
                this.attributes = attributes;
                this.childs = childs;
            }

            /// <summary>
            /// Left-hand-side expressions use the same mechanism as right-hand ones. Only the
            /// element name lhsExpr marks the difference in the output.
            /// </summary>
            public override Unit Invoke(StrFn strFn) {
                Printer.PrnXMLElem("lhsExpr", attributes, childs, strFn);
                return null;
            }
        }

        /// printer for atoms
        [Serializable]
        internal sealed class AtomExpression : ChildPrinter {
            public FSharpList<Tuple<string, string>> attributes;
            public FSharpList<ChildPrinter> childs;

            internal AtomExpression(FSharpList<Tuple<string, string>> attributes, FSharpList<ChildPrinter> childs) {
                this.attributes = attributes;
                this.childs = childs;
            }

            /// <summary>
            /// Atoms usually carry their information in attributes, but childs is still forwarded.
            /// That means a non-empty list is not rejected.
            /// </summary>
            public override Unit Invoke(StrFn strFn) {
                Printer.PrnXMLElem("atom", attributes, childs, strFn);
                return null;
            }
        }

        /// printer for negation
        [Serializable]
        internal sealed class NegationExpression : ChildPrinter {
            public FSharpList<Tuple<string, string>> attributes;
            public FSharpList<ChildPrinter> childs;

            internal NegationExpression(FSharpList<Tuple<string, string>> attributes, FSharpList<ChildPrinter> childs) {
                this.attributes = attributes;
                this.childs = childs;
            }

            /// <summary>
            /// The neg element is written with whatever children it holds. This class does not
            /// enforce exactly one operand.
            /// </summary>
            public override Unit Invoke(StrFn strFn) {
                Printer.PrnXMLElem("neg", attributes, childs, strFn);
                return null;
            }
        }

        /// printer for conjunction
        [Serializable]
        internal sealed class ConjunctionExpression : ChildPrinter {
            public FSharpList<Tuple<string, string>> attributes;
            public FSharpList<ChildPrinter> childs;

            internal ConjunctionExpression(FSharpList<Tuple<string, string>> attributes, FSharpList<ChildPrinter> childs) {
                this.attributes = attributes;
                this.childs = childs;
            }

            /// <summary>
            /// The conj element is written around every child printer in childs, however many there
            /// are. This class imposes no binary limit.
            /// </summary>
            public override Unit Invoke(StrFn strFn) {
                Printer.PrnXMLElem("conj", attributes, childs, strFn);
                return null;
            }
        }

        /// printer for disjunction
        [Serializable]
        internal sealed class DisjunctionExpression : ChildPrinter {
            public FSharpList<Tuple<string, string>> attributes;
            public FSharpList<ChildPrinter> childs;

            internal DisjunctionExpression(FSharpList<Tuple<string, string>> attributes, FSharpList<ChildPrinter> childs) {
                this.attributes = attributes;
                this.childs = childs;
            }

            /// <summary>
            /// The disj element receives its children with the same count rule as conj, which means
            /// none.
            /// </summary>
            public override Unit Invoke(StrFn strFn) {
                Printer.PrnXMLElem("disj", attributes, childs, strFn);
                return null;
            }
        }

        /// printer for implication
        [Serializable]
        internal sealed class ImplicationExpression : ChildPrinter {
            public FSharpList<Tuple<string, string>> attributes;
            public FSharpList<ChildPrinter> childs;

            internal ImplicationExpression(FSharpList<Tuple<string, string>> attributes, FSharpList<ChildPrinter> childs) {
                this.attributes = attributes;
                this.childs = childs;
            }

            /// <summary>
            /// The impl element keeps its children in list order. The first entry therefore comes
            /// before the second in the list PrnXMLElem receives.
            /// </summary>
            public override Unit Invoke(StrFn strFn) {
                Printer.PrnXMLElem("impl", attributes, childs, strFn);
                return null;
            }
        }

        /// printer for equivalence
        [Serializable]
        internal sealed class EquivalenceExpression : ChildPrinter {
            public FSharpList<Tuple<string, string>> attributes;
            public FSharpList<ChildPrinter> childs;

            internal EquivalenceExpression(FSharpList<Tuple<string, string>> attributes, FSharpList<ChildPrinter> childs) {
                this.attributes = attributes;
                this.childs = childs;
            }

            /// <summary>
            /// The equ element is written with its children passed unchanged to PrnXMLElem.
            /// </summary>
            public override Unit Invoke(StrFn strFn) {
                Printer.PrnXMLElem("equ", attributes, childs, strFn);
                return null;
            }
        }

        /// printer for existential quantification
        [Serializable]
        internal sealed class ExistsExpression : ChildPrinter {
            public FSharpList<Tuple<string, string>> attributes;
            public FSharpList<ChildPrinter> childs;

            internal ExistsExpression(FSharpList<Tuple<string, string>> attributes, FSharpList<ChildPrinter> childs) {
                this.attributes = attributes;
                this.childs = childs;
            }

            /// <summary>
            /// The exists element is written with its attributes and children forwarded unchanged.
            /// This class does not separate bound variables from the body.
            /// </summary>
            public override Unit Invoke(StrFn strFn) {
                Printer.PrnXMLElem("exists", attributes, childs, strFn);
                return null;
            }
        }

        /// printer for universal quantification
        [Serializable]
        internal sealed class ForallExpression : ChildPrinter {
            public FSharpList<Tuple<string, string>> attributes;
            public FSharpList<ChildPrinter> childs;

            internal ForallExpression(FSharpList<Tuple<string, string>> attributes, FSharpList<ChildPrinter> childs) {
                this.attributes = attributes;
                this.childs = childs;
            }

            /// <summary>
            /// The forall element mirrors the exists printer and differs from it only in the
            /// element name.
            /// </summary>
            public override Unit Invoke(StrFn strFn) {
                Printer.PrnXMLElem("forall", attributes, childs, strFn);
                return null;
            }
        }

        /// <summary>
        /// Marking the class Serializable lets a built printer tree be serialized with the standard
        /// .NET serializer along with its lists. This works as long as every child object is
        /// serializable too.
        /// </summary>
        [Serializable]
        internal sealed class ExprElement : ChildPrinter {
            public FSharpList<Tuple<string, string>> attributes;
            public FSharpList<ChildPrinter> childs;

            internal ExprElement(FSharpList<Tuple<string, string>> attributes, FSharpList<ChildPrinter> childs) {
                this.attributes = attributes;
                this.childs = childs;
            }

            /// <summary>
            /// The element name EX is passed exactly as it is written here.
            /// </summary>
            public override Unit Invoke(StrFn strFn) {
                Printer.PrnXMLElem("EX", attributes, childs, strFn);
                return null;
            }
        }

        [Serializable]
        internal sealed partial class AxElementWriter : ChildPrinter {
            /// <summary>
            /// These are the same attribute and child fields as the expression printers. This lets
            /// an instance sit in any childs list that expects a ChildPrinter.
            /// </summary>
            public FSharpList<Tuple<string, string>> attributes;
            public FSharpList<ChildPrinter> childs;

            /// <summary>
            /// This stores the lists the same way the other constructors do. Writing happens only
            /// when the object is later applied to a sink.
            /// </summary>
            internal AxElementWriter(FSharpList<Tuple<string, string>> attributes, FSharpList<ChildPrinter> childs) {
                this.attributes = attributes;
                this.childs = childs;
            }
        }
    }
}
