/*
 * Builds deferred printers for an XML form of declarations: each nested class is a function object
 * that takes a string sink (a function from one string to unit) and writes its piece of output to
 * that sink, so nothing is printed until a caller supplies one. The element classes store a list
 * of name/value attribute pairs and a list of child printers, and pass both with a fixed tag name
 * to Cyvenia.Core.Printer.PrnXMLElem. Children have the same function type as their parent, so
 * elements and indented lists nest freely into trees. The indented list classes call PrnIndent,
 * then PrnList over their stored printers, and then write a newline. The declaration classes turn
 * a (QName, Decl) pair into a printer through AifPrinter.PrnXMLDeclaration, or hand a whole list
 * of pairs and such a converter to PrnApp.
 */
namespace Cyvenia.Systems {
    public static partial class AifPrinter {
        /// <summary>
        /// Printer for one indented line of stored printers, ended by a newline. Its body matches
        /// IndentedBlockList, IndentedSequenceList and IndentedSeqBlock token for token, so the
        /// four give the same text for the same list.
        /// </summary>
        [System.Serializable]
        internal sealed class IndentedItemList : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit> {
            /// <summary>
            /// Printers to write on the line, in list order. Invoke still calls PrnIndent and
            /// writes the newline when this list is empty, because neither of those steps depends
            /// on seqL.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> seqL;
            /// <summary>
            /// Only keeps the reference; no output happens here, so a whole tree of printers can be
            /// built before anything is written.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal IndentedItemList(Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> seqL) {
                this.seqL = seqL;
            }
            /// <summary>
            /// Runs three steps against the one sink strFn, so whatever PrnIndent and PrnList emit
            /// lands in that sink before the newline.
            /// </summary>
            public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit> strFn) {
                // The indent comes first so that it opens the line before any item text.
                Cyvenia.Core.Printer.PrnIndent(strFn);
                // Each stored printer gets this same sink, which is how nested output is spliced
                // into one stream.
                Cyvenia.Core.Printer.PrnList(seqL, strFn);
                // Closes the line; without it, the next text written to the sink would follow on
                // this same line. The sink's own Unit result is returned as the method's result.
                return strFn.Invoke("\n");
            }
        }
        /// <summary>
        /// Printer for an XML element tagged label; its attributes and children are fixed at
        /// construction and written only when Invoke receives a sink.
        /// </summary>
        [System.Serializable]
        internal sealed class LabelElement : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit> {
            /// <summary>
            /// Attribute name/value pairs as F# tuples, passed in list order and unchanged to
            /// PrnXMLElem.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Collections.FSharpList<System.Tuple<string, string>> attributes;
            /// <summary>
            /// Child printers of the same function type, so any element or indented list from this
            /// file can sit inside a label.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> childs;
            /// <summary>
            /// Stores both lists by reference; because F# lists are immutable, the printer's
            /// content cannot change after this point.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal LabelElement(Microsoft.FSharp.Collections.FSharpList<System.Tuple<string, string>> attributes, Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> childs) {
                this.attributes = attributes;
                this.childs = childs;
            }
            /// <summary>
            /// Delegates all formatting to PrnXMLElem with the tag label. The null it returns is
            /// how F# unit is represented in .NET, not a failure signal.
            /// </summary>
            public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit> strFn) {
                Cyvenia.Core.Printer.PrnXMLElem("label", attributes, childs, strFn);
                return null;
            }
        }
        /// <summary>
        /// Line printer with the same three steps as IndentedItemList: indent, stored printers,
        /// newline.
        /// </summary>
        [System.Serializable]
        internal sealed class IndentedBlockList : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit> {
            /// <summary>
            /// Stored printers written between the indent and the newline.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> seqL;
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal IndentedBlockList(Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> seqL) {
                this.seqL = seqL;
            }
            /// <summary>
            /// Order matters: the indent must open and the newline must close the text of the
            /// stored printers, all on the one sink.
            /// </summary>
            public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit> strFn) {
                Cyvenia.Core.Printer.PrnIndent(strFn);
                Cyvenia.Core.Printer.PrnList(seqL, strFn);
                // Returning the sink's own result keeps the Unit return type without a separate
                // null.
                return strFn.Invoke("\n");
            }
        }
        /// <summary>
        /// Printer for an element tagged oracle, built like LabelElement: attributes and children
        /// stored now, written through PrnXMLElem later.
        /// </summary>
        [System.Serializable]
        internal sealed class OracleElement : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit> {
            /// <summary>
            /// Name/value pairs for the oracle tag, kept in the order given.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Collections.FSharpList<System.Tuple<string, string>> attributes;
            /// <summary>
            /// Nested printers written as the content of the oracle element.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> childs;
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal OracleElement(Microsoft.FSharp.Collections.FSharpList<System.Tuple<string, string>> attributes, Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> childs) {
                this.attributes = attributes;
                this.childs = childs;
            }
            /// <summary>
            /// The tag string oracle is the only thing that sets this class apart from the other
            /// element printers.
            /// </summary>
            public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit> strFn) {
                Cyvenia.Core.Printer.PrnXMLElem("oracle", attributes, childs, strFn);
                return null;
            }
        }
        /// <summary>
        /// Another indented line printer; for an equal list its output is identical to that of
        /// IndentedItemList.
        /// </summary>
        [System.Serializable]
        internal sealed class IndentedSequenceList : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit> {
            /// <summary>
            /// Stored printers for the line; an empty list still produces the indent call and the
            /// newline.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> seqL;
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal IndentedSequenceList(Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> seqL) {
                this.seqL = seqL;
            }
            /// <summary>
            /// Same sink for indent, items and newline, so their text stays contiguous and in this
            /// order.
            /// </summary>
            public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit> strFn) {
                Cyvenia.Core.Printer.PrnIndent(strFn);
                Cyvenia.Core.Printer.PrnList(seqL, strFn);
                return strFn.Invoke("\n");
            }
        }
        /// <summary>
        /// Printer for an element tagged abbrev, with stored attributes and children.
        /// </summary>
        [System.Serializable]
        internal sealed class AbbrevElement : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit> {
            /// <summary>
            /// Attribute pairs written on the abbrev tag.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Collections.FSharpList<System.Tuple<string, string>> attributes;
            /// <summary>
            /// Child printers nested inside abbrev; each receives the sink through PrnXMLElem.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> childs;
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal AbbrevElement(Microsoft.FSharp.Collections.FSharpList<System.Tuple<string, string>> attributes, Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> childs) {
                this.attributes = attributes;
                this.childs = childs;
            }
            /// <summary>
            /// Formatting is left entirely to PrnXMLElem; only the tag name is fixed here.
            /// </summary>
            public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit> strFn) {
                Cyvenia.Core.Printer.PrnXMLElem("abbrev", attributes, childs, strFn);
                return null;
            }
        }
        /// <summary>
        /// Fourth indented line printer with the same indent, list, newline sequence as the other
        /// three.
        /// </summary>
        [System.Serializable]
        internal sealed class IndentedSeqBlock : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit> {
            /// <summary>
            /// Printers written between the indent and the trailing newline.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> seqL;
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal IndentedSeqBlock(Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> seqL) {
                this.seqL = seqL;
            }
            /// <summary>
            /// The newline at the end is written by this method itself, not by PrnList, so it
            /// appears even when seqL adds no text.
            /// </summary>
            public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit> strFn) {
                Cyvenia.Core.Printer.PrnIndent(strFn);
                Cyvenia.Core.Printer.PrnList(seqL, strFn);
                return strFn.Invoke("\n");
            }
        }
        /// <summary>
        /// Curried conversion from a (QName, Decl) pair to a printer. Invoke writes nothing: it
        /// only returns the printer that AifPrinter.PrnXMLDeclaration builds, so the caller decides
        /// when and into which sink it runs.
        /// </summary>
        [System.Serializable]
        internal sealed class DeclarationXmlWriter : Microsoft.FSharp.Core.FSharpFunc<System.Tuple<Cyvenia.Core.Names.QName, Cyvenia.Core.Declarations.Decl>, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> {
            /// <summary>
            /// Has no fields, so a single object can serve every call; Instance exists for that
            /// purpose.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal DeclarationXmlWriter() {
            }
            /// <summary>
            /// Unpacks the tuple because PrnXMLDeclaration takes the name and the declaration as
            /// separate arguments.
            /// </summary>
            public override Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit> Invoke(System.Tuple<Cyvenia.Core.Names.QName, Cyvenia.Core.Declarations.Decl> tupledArg) {
                Cyvenia.Core.Names.QName name = tupledArg.Item1;
                Cyvenia.Core.Declarations.Decl decl = tupledArg.Item2;
                // The result is itself a printer awaiting a sink, so declaration output is
                // deferred just like element output.
                return AifPrinter.PrnXMLDeclaration(name, decl);
            }
            /// <summary>
            /// Created once when the class is initialized; sharing it works because the object
            /// holds no state.
            /// </summary>
            internal static readonly AifPrinter.DeclarationXmlWriter Instance = new AifPrinter.DeclarationXmlWriter();
        }
        /// <summary>
        /// Printer for a whole list of declarations: it pairs the list with a function that makes
        /// one printer per (QName, Decl) pair and passes both to PrnApp together with the sink.
        /// </summary>
        [System.Serializable]
        internal sealed class DeclarationListWriter : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit> {
            /// <summary>
            /// The (QName, Decl) pairs to print. Unlike the other fields here, it lacks the
            /// DebuggerBrowsable Never attribute, so it stays visible in a debugger's variable
            /// view.
            /// </summary>
            public Microsoft.FSharp.Collections.FSharpList<System.Tuple<Cyvenia.Core.Names.QName, Cyvenia.Core.Declarations.Decl>> decls;
            /// <summary>
            /// Per-pair printer factory; it has the same type as DeclarationXmlWriter and
            /// DeclarationXmlFormatter, so either Instance fits here.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Core.FSharpFunc<System.Tuple<Cyvenia.Core.Names.QName, Cyvenia.Core.Declarations.Decl>, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> DeclPrinter;
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal DeclarationListWriter(Microsoft.FSharp.Collections.FSharpList<System.Tuple<Cyvenia.Core.Names.QName, Cyvenia.Core.Declarations.Decl>> decls, Microsoft.FSharp.Core.FSharpFunc<System.Tuple<Cyvenia.Core.Names.QName, Cyvenia.Core.Declarations.Decl>, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> declPrinter) {
                this.decls = decls;
                this.DeclPrinter = declPrinter;
            }
            /// <summary>
            /// PrnApp is instantiated at the pair type so that its element type matches both decls
            /// and DeclPrinter; a mismatch in either would not compile.
            /// </summary>
            public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit> strFn) {
                Cyvenia.Core.Printer.PrnApp<System.Tuple<Cyvenia.Core.Names.QName, Cyvenia.Core.Declarations.Decl>>(DeclPrinter, decls, strFn);
                // Unit is returned as null, in keeping with the F# representation of unit.
                return null;
            }
        }
        /// <summary>
        /// Performs the same conversion as DeclarationXmlWriter: it splits the pair and returns
        /// PrnXMLDeclaration's printer without writing anything.
        /// </summary>
        [System.Serializable]
        internal sealed class DeclarationXmlFormatter : Microsoft.FSharp.Core.FSharpFunc<System.Tuple<Cyvenia.Core.Names.QName, Cyvenia.Core.Declarations.Decl>, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal DeclarationXmlFormatter() {
            }
            /// <summary>
            /// The tuple form lets this object fit the FSharpFunc shape that DeclPrinter fields
            /// expect.
            /// </summary>
            public override Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit> Invoke(System.Tuple<Cyvenia.Core.Names.QName, Cyvenia.Core.Declarations.Decl> tupledArg) {
                Cyvenia.Core.Names.QName name = tupledArg.Item1;
                Cyvenia.Core.Declarations.Decl decl = tupledArg.Item2;
                // Both declaration converters reach PrnXMLDeclaration with the same two arguments,
                // so they yield equal printers for equal input.
                return AifPrinter.PrnXMLDeclaration(name, decl);
            }
            /// <summary>
            /// Shared stateless instance, initialized once with the class.
            /// </summary>
            internal static readonly AifPrinter.DeclarationXmlFormatter Instance = new AifPrinter.DeclarationXmlFormatter();
        }
        /// <summary>
        /// List printer identical in shape to DeclarationListWriter: a list of pairs plus a
        /// converter, both handed to PrnApp on Invoke.
        /// </summary>
        [System.Serializable]
        internal sealed class DeclarationListFormatter : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit> {
            /// <summary>
            /// Declarations to print; an empty list is passed to PrnApp unchanged.
            /// </summary>
            public Microsoft.FSharp.Collections.FSharpList<System.Tuple<Cyvenia.Core.Names.QName, Cyvenia.Core.Declarations.Decl>> decls;
            /// <summary>
            /// Converter from a pair to its printer, supplied by the caller at construction.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Core.FSharpFunc<System.Tuple<Cyvenia.Core.Names.QName, Cyvenia.Core.Declarations.Decl>, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> DeclPrinter;
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal DeclarationListFormatter(Microsoft.FSharp.Collections.FSharpList<System.Tuple<Cyvenia.Core.Names.QName, Cyvenia.Core.Declarations.Decl>> decls, Microsoft.FSharp.Core.FSharpFunc<System.Tuple<Cyvenia.Core.Names.QName, Cyvenia.Core.Declarations.Decl>, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> declPrinter) {
                this.decls = decls;
                this.DeclPrinter = declPrinter;
            }
            /// <summary>
            /// The sink given here is forwarded to PrnApp, so every declaration's output goes into
            /// the same stream as the surrounding text.
            /// </summary>
            public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit> strFn) {
                Cyvenia.Core.Printer.PrnApp<System.Tuple<Cyvenia.Core.Names.QName, Cyvenia.Core.Declarations.Decl>>(DeclPrinter, decls, strFn);
                return null;
            }
        }
        /// <summary>
        /// Printer for an element tagged var, with stored attributes and children.
        /// </summary>
        [System.Serializable]
        internal sealed class VarElement : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit> {
            /// <summary>
            /// Attribute pairs written on the var tag.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Collections.FSharpList<System.Tuple<string, string>> attributes;
            /// <summary>
            /// Printers nested inside var; a list with no elements is still passed through as is.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> childs;
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal VarElement(Microsoft.FSharp.Collections.FSharpList<System.Tuple<string, string>> attributes, Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> childs) {
                this.attributes = attributes;
                this.childs = childs;
            }
            /// <summary>
            /// The tag var is fixed here; everything else comes from the caller.
            /// </summary>
            public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit> strFn) {
                Cyvenia.Core.Printer.PrnXMLElem("var", attributes, childs, strFn);
                return null;
            }
        }
        /// <summary>
        /// Printer for an element tagged arrAcc; like the others, it writes only when given a sink.
        /// </summary>
        [System.Serializable]
        internal sealed class ArrayAccessElement : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit> {
            /// <summary>
            /// Attribute pairs written on the arrAcc tag.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Collections.FSharpList<System.Tuple<string, string>> attributes;
            /// <summary>
            /// Nested printers forming the arrAcc element's content.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> childs;
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal ArrayAccessElement(Microsoft.FSharp.Collections.FSharpList<System.Tuple<string, string>> attributes, Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> childs) {
                this.attributes = attributes;
                this.childs = childs;
            }
            /// <summary>
            /// Passes the tag arrAcc with both stored lists to PrnXMLElem.
            /// </summary>
            public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit> strFn) {
                Cyvenia.Core.Printer.PrnXMLElem("arrAcc", attributes, childs, strFn);
                return null;
            }
        }
        /// <summary>
        /// Printer for an element tagged tupAcc, holding attributes and children until it is
        /// invoked.
        /// </summary>
        [System.Serializable]
        internal sealed class TupleAccessElement : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit> {
            /// <summary>
            /// Attribute pairs for the tupAcc tag.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Collections.FSharpList<System.Tuple<string, string>> attributes;
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> childs;
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal TupleAccessElement(Microsoft.FSharp.Collections.FSharpList<System.Tuple<string, string>> attributes, Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> childs) {
                this.attributes = attributes;
                this.childs = childs;
            }
            /// <summary>
            /// The only difference from ArrayAccessElement is the tag string tupAcc.
            /// </summary>
            public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit> strFn) {
                Cyvenia.Core.Printer.PrnXMLElem("tupAcc", attributes, childs, strFn);
                return null;
            }
        }
        /// <summary>
        /// Writes the same var tag as VarElement, so the two cannot be told apart in the output;
        /// any difference comes from the attributes and children the caller supplies.
        /// </summary>
        [System.Serializable]
        internal sealed class VarDeclElement : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit> {
            /// <summary>
            /// Attribute pairs placed on the var tag.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Collections.FSharpList<System.Tuple<string, string>> attributes;
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> childs;
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal VarDeclElement(Microsoft.FSharp.Collections.FSharpList<System.Tuple<string, string>> attributes, Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> childs) {
                this.attributes = attributes;
                this.childs = childs;
            }
            /// <summary>
            /// Same PrnXMLElem call as VarElement.Invoke, tag included.
            /// </summary>
            public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit> strFn) {
                Cyvenia.Core.Printer.PrnXMLElem("var", attributes, childs, strFn);
                return null;
            }
        }
        /// <summary>
        /// Printer for an element tagged boolConst.
        /// </summary>
        [System.Serializable]
        internal sealed class BoolConstElement : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit> {
            /// <summary>
            /// Attribute pairs for boolConst, written in list order.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Collections.FSharpList<System.Tuple<string, string>> attributes;
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> childs;
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal BoolConstElement(Microsoft.FSharp.Collections.FSharpList<System.Tuple<string, string>> attributes, Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> childs) {
                this.attributes = attributes;
                this.childs = childs;
            }
            /// <summary>
            /// Formats boolConst through PrnXMLElem with the stored lists and the given sink.
            /// </summary>
            public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit> strFn) {
                Cyvenia.Core.Printer.PrnXMLElem("boolConst", attributes, childs, strFn);
                return null;
            }
        }
        /// <summary>
        /// Printer for an element tagged neg, whose stored children form its content.
        /// </summary>
        [System.Serializable]
        internal sealed class NegationElement : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit> {
            /// <summary>
            /// Attribute pairs for the neg tag.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Collections.FSharpList<System.Tuple<string, string>> attributes;
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> childs;
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal NegationElement(Microsoft.FSharp.Collections.FSharpList<System.Tuple<string, string>> attributes, Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> childs) {
                this.attributes = attributes;
                this.childs = childs;
            }
            /// <summary>
            /// Delegates to PrnXMLElem with the tag neg; unit comes back as null.
            /// </summary>
            public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit> strFn) {
                Cyvenia.Core.Printer.PrnXMLElem("neg", attributes, childs, strFn);
                return null;
            }
        }
        /// <summary>
        /// Printer for an element tagged conj, whose stored children form its content.
        /// </summary>
        [System.Serializable]
        internal sealed class ConjunctionElement : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit> {
            /// <summary>
            /// Attribute pairs for the conj tag.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Collections.FSharpList<System.Tuple<string, string>> attributes;
            /// <summary>
            /// Child printers nested inside conj, written through the same sink.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> childs;
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal ConjunctionElement(Microsoft.FSharp.Collections.FSharpList<System.Tuple<string, string>> attributes, Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>> childs) {
                this.attributes = attributes;
                this.childs = childs;
            }
            /// <summary>
            /// Passes the tag conj with both stored lists to PrnXMLElem; like every element printer
            /// here, it writes nothing until Invoke is called.
            /// </summary>
            public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit> strFn) {
                Cyvenia.Core.Printer.PrnXMLElem("conj", attributes, childs, strFn);
                return null;
            }
        }
    }
}
