/*
 * Builds a tree of deferred XML printers, where each node is an F# function value that writes
 * nothing until it is invoked with a string sink. Each tag-specific class stores an attribute list
 * and a list of child printers when constructed. When invoked, it hands a fixed element tag, those
 * lists and the sink to Printer.PrnXMLElem. Because the children have the same function type as
 * the parents, a whole expression or module tree can be built first and written later in a single
 * call. NatCaseXmlPrinter and AppXmlPrinter handle lists of (BoolExpr, NatExpr) clauses, and
 * ListPrinter2 forwards a bare child list to Printer.PrnList.
 */
using System;
using Cyvenia.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Cyvenia.Systems
{
    public static partial class AifPrinter
    {
        /// <summary>
        /// Deferred printer for an element tagged "mod". The constructor only stores its arguments,
        /// so building one does no output work. Each child can itself be any printer in this file,
        /// which lets a module element wrap expression elements to any depth.
        /// </summary>
        [Serializable]
        internal sealed class ModuleXmlPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            /// <summary>
            /// Attribute pairs for the element, passed unchanged and in list order to PrnXMLElem on
            /// every Invoke.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpList<Tuple<string, string>> attributes;
            /// <summary>
            /// Child printers of the same function type as this class. They receive the same sink
            /// through PrnXMLElem, so all nested output goes to one destination.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ModuleXmlPrinter(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }
            /// <summary>
            /// Sends the "mod" tag, the stored lists and the caller's sink to PrnXMLElem. It
            /// returns null because F# represents unit as null, and callers must not read the
            /// result. Invoking the same instance twice writes the element twice, since nothing
            /// here records that it already ran.
            /// </summary>
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                Printer.PrnXMLElem("mod", attributes, childs, strFn);
                return null;
            }
        }

        /// <summary>
        /// Same shape as ModuleXmlPrinter but with the tag "exp". Only the literal tag string
        /// passed on differs between these element classes.
        /// </summary>
        [Serializable]
        internal sealed class ExpressionXmlPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpList<Tuple<string, string>> attributes;
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ExpressionXmlPrinter(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }
            /// <summary>
            /// Writes the "exp" element through strFn. The fields are public and mutable, so a
            /// change after construction shows up in later invocations.
            /// </summary>
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                Printer.PrnXMLElem("exp", attributes, childs, strFn);
                return null;
            }
        }

        /// <summary>
        /// Element printer for the tag "log2", built from attributes and children like the others.
        /// </summary>
        [Serializable]
        internal sealed class Log2XmlPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpList<Tuple<string, string>> attributes;
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal Log2XmlPrinter(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }
            /// <summary>
            /// Sends "log2" and the stored lists to PrnXMLElem with the caller's sink, then returns
            /// unit as null.
            /// </summary>
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                Printer.PrnXMLElem("log2", attributes, childs, strFn);
                return null;
            }
        }

        /// <summary>
        /// Element printer for the tag "ite". It has no fixed count of children: this class passes
        /// on whatever list it was given, in that order.
        /// </summary>
        [Serializable]
        internal sealed class IfThenElseXmlPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpList<Tuple<string, string>> attributes;
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal IfThenElseXmlPrinter(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }
            /// <summary>
            /// Writes the "ite" element. The order of childs is the order in which the nested parts
            /// reach PrnXMLElem.
            /// </summary>
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                Printer.PrnXMLElem("ite", attributes, childs, strFn);
                return null;
            }
        }

        /// <summary>
        /// Element printer for the tag "default". It is built like the other tag classes and
        /// differs only in the string it passes on.
        /// </summary>
        [Serializable]
        internal sealed class DefaultXmlPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpList<Tuple<string, string>> attributes;
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal DefaultXmlPrinter(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }
            /// <summary>
            /// Emits the "default" element through the sink. The attributes may be an empty F#
            /// list, which is passed on as is.
            /// </summary>
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                Printer.PrnXMLElem("default", attributes, childs, strFn);
                return null;
            }
        }

        /// <summary>
        /// Stateless function that maps one (BoolExpr, NatExpr) clause to a printer. F# passes a
        /// tupled argument as a single System.Tuple, so it takes the pair as one value rather than
        /// two parameters.
        /// </summary>
        [global::System.Serializable]
        internal sealed class NatCaseXmlPrinter : FSharpFunc<Tuple<Core.Expressions.BoolExpr, Core.Expressions.NatExpr>, FSharpFunc<FSharpFunc<string, Unit>, Unit>>
        {
            /// <summary>
            /// One shared instance is enough because the class captures no state. Callers such as
            /// AppXmlPrinter can reuse it for every clause.
            /// </summary>
            internal static readonly NatCaseXmlPrinter Instance = new NatCaseXmlPrinter();

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal NatCaseXmlPrinter()
            {
            }
            /// <summary>
            /// Splits the tuple and delegates to PrnXMLNatCase. The result is another printer that
            /// still has to be invoked with a sink, so calling this method alone only selects what
            /// will be printed. For example, a list of three clauses mapped through this method
            /// gives three printers that have not yet produced any output.
            /// </summary>
            public override FSharpFunc<FSharpFunc<string, Unit>, Unit> Invoke(Tuple<Core.Expressions.BoolExpr, Core.Expressions.NatExpr> tupledArg)
            {
                Core.Expressions.BoolExpr be = tupledArg.Item1;
                Core.Expressions.NatExpr nat = tupledArg.Item2;
                return PrnXMLNatCase(be, nat);
            }
        }

        /// <summary>
        /// Printer for a clause list. It pairs the raw clauses with the function that turns each
        /// clause into a printer and leaves the conversion to Printer.PrnApp.
        /// </summary>
        [global::System.Serializable]
        internal sealed class AppXmlPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            /// <summary>
            /// The (BoolExpr, NatExpr) clauses in their stored order. Unlike the other fields in
            /// this file, it has no DebuggerBrowsable attribute, so it stays visible in the
            /// debugger.
            /// </summary>
            public FSharpList<Tuple<Core.Expressions.BoolExpr, Core.Expressions.NatExpr>> Clauses;
            /// <summary>
            /// Maps one clause to its printer. Any function of this type fits, including
            /// NatCaseXmlPrinter.Instance.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<Tuple<Core.Expressions.BoolExpr, Core.Expressions.NatExpr>, FSharpFunc<FSharpFunc<string, Unit>, Unit>> ItemPrinter;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal AppXmlPrinter(FSharpList<Tuple<Core.Expressions.BoolExpr, Core.Expressions.NatExpr>> clauses, FSharpFunc<Tuple<Core.Expressions.BoolExpr, Core.Expressions.NatExpr>, FSharpFunc<FSharpFunc<string, Unit>, Unit>> itemPrinter)
            {
                this.Clauses = clauses;
                this.ItemPrinter = itemPrinter;
            }
            /// <summary>
            /// Delegates to PrnApp with the clause tuple type as its type argument, passing the
            /// item mapper, the clause list and the sink together so the conversion happens at
            /// print time.
            /// </summary>
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                Printer.PrnApp<Tuple<Core.Expressions.BoolExpr, Core.Expressions.NatExpr>>(ItemPrinter, Clauses, strFn);
                return null;
            }
        }

        /// <summary>
        /// Element printer for the tag "case". Its attributes and children are stored as given and
        /// forwarded on each call.
        /// </summary>
        [Serializable]
        internal sealed class CaseXmlPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpList<Tuple<string, string>> attributes;
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal CaseXmlPrinter(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }
            /// <summary>
            /// Writes the "case" element through strFn and returns unit as null.
            /// </summary>
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                Printer.PrnXMLElem("case", attributes, childs, strFn);
                return null;
            }
        }

        /// <summary>
        /// Element printer for the tag "next", built the same way as the other tag classes.
        /// </summary>
        [Serializable]
        internal sealed class NextXmlPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpList<Tuple<string, string>> attributes;
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal NextXmlPrinter(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }
            /// <summary>
            /// Forwards "next", the stored attributes and the child printers to PrnXMLElem with the
            /// caller's sink.
            /// </summary>
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                Printer.PrnXMLElem("next", attributes, childs, strFn);
                return null;
            }
        }

        /// <summary>
        /// Element printer whose tag is the short form "cont", not the full class name.
        /// </summary>
        [Serializable]
        internal sealed class ContinueXmlPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpList<Tuple<string, string>> attributes;
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ContinueXmlPrinter(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }
            /// <summary>
            /// Emits the "cont" element. Any reader of the output must expect the tag "cont".
            /// </summary>
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                Printer.PrnXMLElem("cont", attributes, childs, strFn);
                return null;
            }
        }

        /// <summary>
        /// Element printer for the tag "arrAcc". Its children are arbitrary printers supplied by
        /// the caller.
        /// </summary>
        [Serializable]
        internal sealed class ArrayAccessXmlPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpList<Tuple<string, string>> attributes;
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ArrayAccessXmlPrinter(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }
            /// <summary>
            /// Writes "arrAcc" through PrnXMLElem. The order of childs decides the order in which
            /// the nested parts reach the sink.
            /// </summary>
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                Printer.PrnXMLElem("arrAcc", attributes, childs, strFn);
                return null;
            }
        }

        /// <summary>
        /// Element printer for the tag "tupAcc", with the same two captured lists as the other tag
        /// classes.
        /// </summary>
        [Serializable]
        internal sealed class TupleAccessXmlPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpList<Tuple<string, string>> attributes;
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal TupleAccessXmlPrinter(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }
            /// <summary>
            /// Sends "tupAcc", the attributes and the children to PrnXMLElem with the caller's
            /// sink.
            /// </summary>
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                Printer.PrnXMLElem("tupAcc", attributes, childs, strFn);
                return null;
            }
        }

        /// <summary>
        /// Element printer for the tag "if". It is a separate class from IfThenElseXmlPrinter,
        /// whose tag is "ite", so the two give different element names.
        /// </summary>
        [Serializable]
        internal sealed class IfXmlPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpList<Tuple<string, string>> attributes;
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal IfXmlPrinter(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }
            /// <summary>
            /// Writes the "if" element. The result is always null, the F# representation of unit.
            /// </summary>
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                Printer.PrnXMLElem("if", attributes, childs, strFn);
                return null;
            }
        }

        /// <summary>
        /// Printer for a plain sequence of child printers. It passes no tag and no attributes, so
        /// any wrapping is left to Printer.PrnList.
        /// </summary>
        [Serializable]
        internal sealed class ListPrinter2 : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            /// <summary>
            /// The child printers in the order they are handed to PrnList. Each expects the same
            /// sink.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> seqL;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ListPrinter2(FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> seqL)
            {
                this.seqL = seqL;
            }
            /// <summary>
            /// Passes the list and the sink to PrnList. An empty F# list is forwarded as is rather
            /// than handled here.
            /// </summary>
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                Printer.PrnList(seqL, strFn);
                return null;
            }
        }

        /// <summary>
        /// Element printer for the tag "var". Any details are carried in attributes or children,
        /// because the tag string is fixed.
        /// </summary>
        [Serializable]
        internal sealed class VarXmlPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpList<Tuple<string, string>> attributes;
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal VarXmlPrinter(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }
            /// <summary>
            /// Writes the "var" element through the sink and returns unit as null.
            /// </summary>
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                Printer.PrnXMLElem("var", attributes, childs, strFn);
                return null;
            }
        }

        /// <summary>
        /// Element printer for the tag "intConst", taking attributes and children like the others.
        /// </summary>
        [Serializable]
        internal sealed class IntConstXmlPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpList<Tuple<string, string>> attributes;
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal IntConstXmlPrinter(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }
            /// <summary>
            /// Forwards "intConst" with the stored lists to PrnXMLElem. Any constant value reaches
            /// the output only through those lists.
            /// </summary>
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                Printer.PrnXMLElem("intConst", attributes, childs, strFn);
                return null;
            }
        }

        /// <summary>
        /// Element printer for the tag "intOfNat". Its children are any printers of the shared
        /// function type.
        /// </summary>
        [Serializable]
        internal sealed class IntOfNatXmlPrinter : FSharpFunc<FSharpFunc<string, Unit>, Unit>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpList<Tuple<string, string>> attributes;
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal IntOfNatXmlPrinter(FSharpList<Tuple<string, string>> attributes, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> childs)
            {
                this.attributes = attributes;
                this.childs = childs;
            }
            /// <summary>
            /// Emits the "intOfNat" element through strFn. As with every printer here, output
            /// happens only when this method runs, not when the object is built.
            /// </summary>
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                Printer.PrnXMLElem("intOfNat", attributes, childs, strFn);
                return null;
            }
        }
    }
}
