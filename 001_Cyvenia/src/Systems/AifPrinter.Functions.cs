/*
 * Turns the AIF model of a system into XML: its types, declarations, typed expression trees,
 * temporal specifications, automata, system parts and proof goals. Each piece becomes a deferred
 * printer, a PrnFn that writes its text to a string sink only when invoked. The PrnXML* functions
 * recurse through the expression unions, one per sort, and call each other wherever a node mixes
 * sorts, such as a bit-vector built from a natural or an access whose index is a natural. Leaf
 * values become attributes through BL2Lit, Pos, Storage2Lit and Flow2Lit, and subterms become
 * child printers gathered by Childs. Nothing is written until WriteXMLSystem or WriteXMLSystemFile
 * invokes the tree built by PrnXMLSystem with a writer. The nested classes below are the element
 * and list-printer objects those trees are built from, plus two console sinks and an end-of-input
 * token.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Cyvenia.Core;
using static Cyvenia.Core.Names;
using static Cyvenia.Core.Types;
using static Cyvenia.Core.Declarations;
using static Cyvenia.Core.Expressions;
using static Cyvenia.Core.Specifications;
using PrnFn = Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>;
using Attrs = Microsoft.FSharp.Collections.FSharpList<System.Tuple<string, string>>;

namespace Cyvenia.Systems
{
    /// <summary>
    /// The top-level printers of AifPrinter whose closures stand in AifPrinter.*Xml.cs: literals,
    /// names, types, declarations, the expression and specification serialisers, system parts,
    /// proof goals and specifications.
    /// </summary>
    public static partial class AifPrinter
    {
        /// <summary>
        /// Keeps the argument order, so children print in the order written at each call site; with
        /// no arguments it gives the empty list.
        /// </summary>
        static FSharpList<PrnFn> Childs(params PrnFn[] childs) => ListModule.OfArray(childs);
        /// <summary>
        /// A one-entry attribute list. A second attribute is added by consing onto such a list,
        /// which puts the consed pair first, as in the flow-then-storage and hi-then-lo pairs
        /// below.
        /// </summary>
        static Attrs Attr(string name, string value) => Attrs.Cons(new Tuple<string, string>(name, value), Attrs.Empty);
        /// <summary>
        /// Shared empty attribute list for elements whose content is only their children.
        /// </summary>
        static Attrs NoAttrs => Attrs.Empty;
        /// <summary>
        /// Integer sizes, positions and widths go through the same bit-list conversion as
        /// constants, so every numeric attribute comes out as a binary literal from BL2Lit.
        /// </summary>
        static string Pos(int n) => BL2Lit(StaticEvaluation.Int2BL(n));

        /// <summary>
        /// A bit list (most significant bit first) as a binary literal "0b...", the form that
        /// StaticEvaluation.BinBitConst2BL reads back.
        /// </summary>
        public static string BL2Lit(FSharpList<bool> bl)
        {
            // Starts with the prefix, so an empty bit list still yields "0b". For example, [true;
            // false; true] appends 1, 0 and 1 and yields "0b101".
            var sb = new System.Text.StringBuilder("0b");
            foreach (bool b in bl) sb.Append(b ? '1' : '0');
            return sb.ToString();
        }

        /// <summary>
        /// Event and Memorized have their own words; every other storage kind falls through to
        /// "continuous", so a new Storage case would print as continuous until it gets its own
        /// test.
        /// </summary>
        public static string Storage2Lit(Storage st)
        {
            if (st.Equals(Storage.Event)) return "event";
            if (st.Equals(Storage.Memorized)) return "memorized";
            return "continuous";
        }

        /// <summary>
        /// The three flags of a constraint, in order, as a binary literal.
        /// </summary>
        public static string ILimit2Lit(bool b1, bool b2, bool b3) => BL2Lit(ListModule.OfArray(new[] { b1, b2, b3 }));

        /// <summary>
        /// Input, Output and InOut map to their words and anything else to "local". Label does not
        /// reach this from PrnXMLDeclaration, which returns before calling it for labels.
        /// </summary>
        static string Flow2Lit(Flow fl)
        {
            if (fl.Equals(Flow.Input)) return "input";
            if (fl.Equals(Flow.Output)) return "output";
            if (fl.Equals(Flow.InOut)) return "inout";
            return "local";
        }

        /// <summary>
        /// Renders the name to a string with its pretty printer at the fixed argument 1000, the
        /// same argument PrnXMLSpecification uses for the observer name. It then emits an empty
        /// "qname" element that carries that string as its name attribute.
        /// </summary>
        public static PrnFn PrnXMLQName(QName qn) => Printer.PrnXMLElem("qname", Attr("name", Printer.Prn2Str(qn.pprinter.Invoke(1000))), FSharpList<PrnFn>.Empty);

        /// <summary>
        /// Tests the cases in turn. Qbool is never tested and is what the final return prints, so
        /// any case not listed here also comes out as "bool".
        /// </summary>
        public static PrnFn PrnXMLQType(QType qt)
        {
            if (qt.IsQnat)
            {
                // An F# None option is the null reference, so a missing bound leaves the element
                // without a size attribute instead of reading .Value.
                FSharpOption<FSharpList<bool>> bound = ((QType.Qnat)qt).Item;
                return Printer.PrnXMLElem("nat", bound == null ? NoAttrs : Attr("size", BL2Lit(bound.Value)), FSharpList<PrnFn>.Empty);
            }
            if (qt.IsQint)
            {
                FSharpOption<FSharpList<bool>> bound = ((QType.Qint)qt).Item;
                return Printer.PrnXMLElem("int", bound == null ? NoAttrs : Attr("size", BL2Lit(bound.Value)), FSharpList<PrnFn>.Empty);
            }
            if (qt.IsQbtv)
            {
                // A bit-vector width is an int, so it goes through Pos, while nat and int bounds
                // are already bit lists and go straight to BL2Lit.
                FSharpOption<int> width = ((QType.Qbtv)qt).Item;
                return Printer.PrnXMLElem("btv", width == null ? NoAttrs : Attr("size", Pos(width.Value)), FSharpList<PrnFn>.Empty);
            }
            // Reals carry no size, so this element never has attributes or children.
            if (qt.IsQreal) return Printer.PrnXMLElem("real", NoAttrs, FSharpList<PrnFn>.Empty);
            // A tuple type prints one child per component type, mapping this function over the
            // component list in order; an empty component list gives an empty "tup" element.
            if (qt.IsQtup) return Printer.PrnXMLElem("tup", NoAttrs, ListModule.Map(FSharpFunc<QType, PrnFn>.FromConverter(PrnXMLQType), ((QType.Qtup)qt).Item));
            if (qt.IsQarr)
            {
                // Item1 is the element count, printed as the size attribute, and Item2 is the
                // element type, printed as the only child.
                Tuple<int, QType> arr = ((QType.Qarr)qt).Item;
                return Printer.PrnXMLElem("arr", Attr("size", Pos(arr.Item1)), Childs(PrnXMLQType(arr.Item2)));
            }
            return Printer.PrnXMLElem("bool", NoAttrs, FSharpList<PrnFn>.Empty);
        }

        /// <summary>
        /// One declaration on its own line: labels as "label" elements, variables as "decl"
        /// elements with their flow and storage.
        /// </summary>
        public static PrnFn PrnXMLDeclaration(QName qn, Decl decl)
        {
            // Labels carry no type, flow or storage, so only the name is printed and the
            // attributes are skipped.
            if (decl.flow.Equals(Flow.Label))
                return new IndentedBlockList(Childs(new LabelElement(NoAttrs, Childs(PrnXMLQName(qn)))));
            // Cons puts flow before storage in the attribute list.
            Attrs attributes = Attrs.Cons(new Tuple<string, string>("flow", Flow2Lit(decl.flow)), Attr("storage", Storage2Lit(decl.storage)));
            // The children are the name followed by the declared type.
            return new IndentedItemList(Childs(Printer.PrnXMLElem("decl", attributes, Childs(PrnXMLQName(qn), PrnXMLQType(decl.type)))));
        }

        /// <summary>
        /// An assignable target prints as a chain of accesses ending in a variable. Each access
        /// wraps the printer of its inner target, so a tuple field taken from an array element
        /// prints as a tuple-access element holding an array-access element holding the variable.
        /// </summary>
        public static PrnFn PrnXMLLhsExpr(LhsExpr lhs)
        {
            switch (lhs.Tag)
            {
                case LhsExpr.Tags.LhsArrAcc:
                {
                    var c = (LhsExpr.LhsArrAcc)lhs;
                    // The children are the inner target followed by the index, which is a natural
                    // expression.
                    return new ArrayAccessElement(NoAttrs, Childs(PrnXMLLhsExpr(c.Item1), PrnXMLNatExpr(c.Item2)));
                }
                case LhsExpr.Tags.LhsTupAcc:
                {
                    var c = (LhsExpr.LhsTupAcc)lhs;
                    // The field position is an int, printed as a binary literal in the pos
                    // attribute; the inner target is the only child.
                    return new TupleAccessElement(Attr("pos", Pos(c.Item2)), Childs(PrnXMLLhsExpr(c.Item1)));
                }
                default:
                {
                    // The default branch relies on LhsVar being the only tag left; a value with
                    // any other tag would make this cast throw InvalidCastException.
                    var c = (LhsExpr.LhsVar)lhs;
                    return new VarElement(NoAttrs, Childs(PrnXMLQName(c.Item1), PrnXMLQType(c.Item2)));
                }
            }
        }

        /// <summary>
        /// Dispatches on the union tag and sends each operand to the printer of that operand's
        /// sort. Comparisons of bit-vectors, tuples, naturals, integers and reals call those sorts'
        /// printers, while connectives, quantifiers, case and conditional recurse back here.
        /// </summary>
        public static PrnFn PrnXMLBoolExpr(BoolExpr b)
        {
            switch (b.Tag)
            {
                case BoolExpr.Tags.BoolConst:
                    // The constant is carried only in the val attribute, as "true" or "false",
                    // with no children.
                    return new BoolConstElement(Attr("val", ((BoolExpr.BoolConst)b).Item ? "true" : "false"), FSharpList<PrnFn>.Empty);
                case BoolExpr.Tags.BoolNeg:
                    return new NegationElement(NoAttrs, Childs(PrnXMLBoolExpr(((BoolExpr.BoolNeg)b).Item)));
                // Binary connectives keep operand order, with the left operand as the first child.
                case BoolExpr.Tags.BoolConj:
                { var c = (BoolExpr.BoolConj)b; return new ConjunctionElement(NoAttrs, Childs(PrnXMLBoolExpr(c.Item1), PrnXMLBoolExpr(c.Item2))); }
                case BoolExpr.Tags.BoolDisj:
                { var c = (BoolExpr.BoolDisj)b; return new Disjunction(NoAttrs, Childs(PrnXMLBoolExpr(c.Item1), PrnXMLBoolExpr(c.Item2))); }
                case BoolExpr.Tags.BoolImpl:
                { var c = (BoolExpr.BoolImpl)b; return new Implication(NoAttrs, Childs(PrnXMLBoolExpr(c.Item1), PrnXMLBoolExpr(c.Item2))); }
                case BoolExpr.Tags.BoolEqu:
                { var c = (BoolExpr.BoolEqu)b; return new Equivalence(NoAttrs, Childs(PrnXMLBoolExpr(c.Item1), PrnXMLBoolExpr(c.Item2))); }
                // Equalities and orderings on other sorts hand both sides to that sort's printer,
                // so the element's children are the two operands in order.
                case BoolExpr.Tags.BtvEqu:
                { var c = (BoolExpr.BtvEqu)b; return new BtvEquality(NoAttrs, Childs(PrnXMLBtvExpr(c.Item1), PrnXMLBtvExpr(c.Item2))); }
                case BoolExpr.Tags.TupEqu:
                { var c = (BoolExpr.TupEqu)b; return new TupleEquality(NoAttrs, Childs(PrnXMLTupExpr(c.Item1), PrnXMLTupExpr(c.Item2))); }
                case BoolExpr.Tags.NatEqu:
                { var c = (BoolExpr.NatEqu)b; return new NaturalEquality(NoAttrs, Childs(PrnXMLNatExpr(c.Item1), PrnXMLNatExpr(c.Item2))); }
                case BoolExpr.Tags.NatLes:
                { var c = (BoolExpr.NatLes)b; return new NaturalLess(NoAttrs, Childs(PrnXMLNatExpr(c.Item1), PrnXMLNatExpr(c.Item2))); }
                case BoolExpr.Tags.NatLeq:
                { var c = (BoolExpr.NatLeq)b; return new NaturalLessOrEqual(NoAttrs, Childs(PrnXMLNatExpr(c.Item1), PrnXMLNatExpr(c.Item2))); }
                case BoolExpr.Tags.IntEqu:
                { var c = (BoolExpr.IntEqu)b; return new IntegerEquality(NoAttrs, Childs(PrnXMLIntExpr(c.Item1), PrnXMLIntExpr(c.Item2))); }
                case BoolExpr.Tags.IntLes:
                { var c = (BoolExpr.IntLes)b; return new IntegerLess(NoAttrs, Childs(PrnXMLIntExpr(c.Item1), PrnXMLIntExpr(c.Item2))); }
                case BoolExpr.Tags.IntLeq:
                { var c = (BoolExpr.IntLeq)b; return new IntegerLessOrEqual(NoAttrs, Childs(PrnXMLIntExpr(c.Item1), PrnXMLIntExpr(c.Item2))); }
                case BoolExpr.Tags.RealEqu:
                { var c = (BoolExpr.RealEqu)b; return new RealEquality(NoAttrs, Childs(PrnXMLRealExpr(c.Item1), PrnXMLRealExpr(c.Item2))); }
                case BoolExpr.Tags.RealLes:
                { var c = (BoolExpr.RealLes)b; return new RealLess(NoAttrs, Childs(PrnXMLRealExpr(c.Item1), PrnXMLRealExpr(c.Item2))); }
                case BoolExpr.Tags.RealLeq:
                { var c = (BoolExpr.RealLeq)b; return new RealLessOrEqual(NoAttrs, Childs(PrnXMLRealExpr(c.Item1), PrnXMLRealExpr(c.Item2))); }
                // Item2 is the bit position, printed in the pos attribute; Item1, the bit-vector,
                // is the only child.
                case BoolExpr.Tags.BoolBitOfBtv:
                { var c = (BoolExpr.BoolBitOfBtv)b; return new BoolBitOfBtv2(Attr("pos", Pos(c.Item2)), Childs(PrnXMLBtvExpr(c.Item1))); }
                // A quantifier prints three children: the bound name, its type, and the body.
                case BoolExpr.Tags.BoolExists:
                { var c = (BoolExpr.BoolExists)b; return new Existential(NoAttrs, Childs(PrnXMLQName(c.Item1), PrnXMLQType(c.Item2), PrnXMLBoolExpr(c.Item3))); }
                // Same three children as the existential case (bound name, type and body), wrapped
                // in a different element object.
                case BoolExpr.Tags.BoolForall:
                { var c = (BoolExpr.BoolForall)b; return new AttributedElement(NoAttrs, Childs(PrnXMLQName(c.Item1), PrnXMLQType(c.Item2), PrnXMLBoolExpr(c.Item3))); }
                case BoolExpr.Tags.BoolPresent:
                    // The operand is an assignable target, so it goes through PrnXMLLhsExpr rather
                    // than an expression printer.
                    return new PresentXml(NoAttrs, Childs(PrnXMLLhsExpr(((BoolExpr.BoolPresent)b).Item)));
                // The children are the condition, the then-branch and the else-branch, in that
                // order.
                case BoolExpr.Tags.BoolIte:
                { var c = (BoolExpr.BoolIte)b; return new IteXml(NoAttrs, Childs(PrnXMLBoolExpr(c.Item1), PrnXMLBoolExpr(c.Item2), PrnXMLBoolExpr(c.Item3))); }
                case BoolExpr.Tags.BoolCase:
                {
                    // Item2 is the default value and Item1 the list of guard and value pairs. The
                    // list is passed along with a shared per-arm printer instead of being printed
                    // here.
                    var c = (BoolExpr.BoolCase)b;
                    // The default value comes first, then the guarded arms in list order.
                    return new CaseXml(NoAttrs, Childs(new DefaultXml(NoAttrs, Childs(PrnXMLBoolExpr(c.Item2))), new AppXml(c.Item1, BoolCaseXml.Instance)));
                }
                case BoolExpr.Tags.BoolNext:
                    return new NextXml(NoAttrs, Childs(PrnXMLBoolExpr(((BoolExpr.BoolNext)b).Item)));
                case BoolExpr.Tags.BoolCont:
                    return new ContXml(NoAttrs, Childs(PrnXMLBoolExpr(((BoolExpr.BoolCont)b).Item)));
                case BoolExpr.Tags.BoolArrAcc:
                { var c = (BoolExpr.BoolArrAcc)b; return new ArrAccXml(NoAttrs, Childs(PrnXMLArrExpr(c.Item1), PrnXMLNatExpr(c.Item2))); }
                case BoolExpr.Tags.BoolTupAcc:
                { var c = (BoolExpr.BoolTupAcc)b; return new TupAccXml(Attr("pos", Pos(c.Item2)), Childs(PrnXMLTupExpr(c.Item1))); }
                default:
                    // A boolean variable carries no type of its own, so Qbool is supplied to print
                    // its type child.
                    return new VarDeclElement(NoAttrs, Childs(PrnXMLQName(((BoolExpr.BoolVar)b).Item), PrnXMLQType(QType.Qbool)));
            }
        }

        /// <summary>
        /// One case arm: an "if" element holding the guard, followed by the value.
        /// </summary>
        public static PrnFn PrnXMLBoolCase(BoolExpr t1, BoolExpr t2) => new ListXml(Childs(new IfXml(NoAttrs, Childs(PrnXMLBoolExpr(t1))), PrnXMLBoolExpr(t2)));

        /// <summary>
        /// Same scheme for bit-vectors. Size, width and position attributes come from ints via Pos,
        /// constants come from bit lists via BL2Lit, and operands of other sorts go to their own
        /// printers.
        /// </summary>
        public static PrnFn PrnXMLBtvExpr(BtvExpr bv)
        {
            switch (bv.Tag)
            {
                case BtvExpr.Tags.BtvConst:
                    // The constant's bits go through BL2Lit, so [true; true; false] prints as val
                    // "0b110".
                    return new BtvConstXml(Attr("val", BL2Lit(((BtvExpr.BtvConst)bv).Item)), FSharpList<PrnFn>.Empty);
                case BtvExpr.Tags.BtvOfNat:
                { var c = (BtvExpr.BtvOfNat)bv; return new BtvOfNatXml(Attr("size", Pos(c.Item2)), Childs(PrnXMLNatExpr(c.Item1))); }
                case BtvExpr.Tags.BtvOfInt:
                { var c = (BtvExpr.BtvOfInt)bv; return new BtvOfIntXml(Attr("size", Pos(c.Item2)), Childs(PrnXMLIntExpr(c.Item1))); }
                case BtvExpr.Tags.BtvOfBoolArr:
                { var c = (BtvExpr.BtvOfBoolArr)bv; return new BtvOfBoolArrXml(Attr("size", Pos(c.Item2)), Childs(PrnXMLQName(c.Item1))); }
                case BtvExpr.Tags.BtvOfBoolTup:
                    // The tuple's components form a list of boolean expressions, passed with the
                    // shared boolean printer so that each component becomes a child.
                    return new BtvOfBoolTupElement(NoAttrs, Childs(new AppPrinter(((BtvExpr.BtvOfBoolTup)bv).Item, BoolExprXmlPrinter.Instance)));
                case BtvExpr.Tags.BtvNeg:
                    return new NegElement(NoAttrs, Childs(PrnXMLBtvExpr(((BtvExpr.BtvNeg)bv).Item)));
                case BtvExpr.Tags.BtvConj:
                { var c = (BtvExpr.BtvConj)bv; return new ConjElement(NoAttrs, Childs(PrnXMLBtvExpr(c.Item1), PrnXMLBtvExpr(c.Item2))); }
                case BtvExpr.Tags.BtvDisj:
                { var c = (BtvExpr.BtvDisj)bv; return new DisjElement(NoAttrs, Childs(PrnXMLBtvExpr(c.Item1), PrnXMLBtvExpr(c.Item2))); }
                case BtvExpr.Tags.BtvImpl:
                { var c = (BtvExpr.BtvImpl)bv; return new ImplElement(NoAttrs, Childs(PrnXMLBtvExpr(c.Item1), PrnXMLBtvExpr(c.Item2))); }
                case BtvExpr.Tags.BtvEqv:
                { var c = (BtvExpr.BtvEqv)bv; return new EquElement(NoAttrs, Childs(PrnXMLBtvExpr(c.Item1), PrnXMLBtvExpr(c.Item2))); }
                case BtvExpr.Tags.BtvAppend:
                { var c = (BtvExpr.BtvAppend)bv; return new AppendElement(NoAttrs, Childs(PrnXMLBtvExpr(c.Item1), PrnXMLBtvExpr(c.Item2))); }
                case BtvExpr.Tags.BtvSegment:
                {
                    var c = (BtvExpr.BtvSegment)bv;
                    // Item2 goes into hi and Item3 into lo, with Cons placing hi before lo; Item1,
                    // the bit-vector being cut, is the only child.
                    return new SegmentElement(Attrs.Cons(new Tuple<string, string>("hi", Pos(c.Item2)), Attr("lo", Pos(c.Item3))), Childs(PrnXMLBtvExpr(c.Item1)));
                }
                case BtvExpr.Tags.BtvReverse:
                    return new ReverseElement(NoAttrs, Childs(PrnXMLBtvExpr(((BtvExpr.BtvReverse)bv).Item)));
                // The boolean Item1 is the value repeated, and Item2 is the repeat count, printed
                // as size.
                case BtvExpr.Tags.BtvReplicate:
                { var c = (BtvExpr.BtvReplicate)bv; return new ReplicateElement(Attr("size", Pos(c.Item2)), Childs(PrnXMLBoolExpr(c.Item1))); }
                // The order here is the reverse of the conversions above: Item1 is the target size
                // and Item2 the bit-vector operand. The sign-adjusting case below uses the same
                // order.
                case BtvExpr.Tags.BtvZeroAdjust:
                { var c = (BtvExpr.BtvZeroAdjust)bv; return new ZeroAdjustElement(Attr("size", Pos(c.Item1)), Childs(PrnXMLBtvExpr(c.Item2))); }
                case BtvExpr.Tags.BtvSignAdjust:
                { var c = (BtvExpr.BtvSignAdjust)bv; return new SignAdjustElement(Attr("size", Pos(c.Item1)), Childs(PrnXMLBtvExpr(c.Item2))); }
                case BtvExpr.Tags.BtvIte:
                { var c = (BtvExpr.BtvIte)bv; return new IteElement(NoAttrs, Childs(PrnXMLBoolExpr(c.Item1), PrnXMLBtvExpr(c.Item2), PrnXMLBtvExpr(c.Item3))); }
                case BtvExpr.Tags.BtvCase:
                {
                    var c = (BtvExpr.BtvCase)bv;
                    // The default comes first, then the arm list with the bit-vector arm printer,
                    // as in the boolean case.
                    return new CaseElement(NoAttrs, Childs(new DefaultElement(NoAttrs, Childs(PrnXMLBtvExpr(c.Item2))), new AppPrinter2(c.Item1, BtvCaseFunction.Instance)));
                }
                case BtvExpr.Tags.BtvNext:
                    return new NextElement(NoAttrs, Childs(PrnXMLBtvExpr(((BtvExpr.BtvNext)bv).Item)));
                case BtvExpr.Tags.BtvCont:
                    return new ContElement(NoAttrs, Childs(PrnXMLBtvExpr(((BtvExpr.BtvCont)bv).Item)));
                // Accesses take their container from the array or tuple printer; array accesses
                // add a natural index as the second child.
                case BtvExpr.Tags.BtvArrAcc:
                { var c = (BtvExpr.BtvArrAcc)bv; return new ArrayAccessElement2(NoAttrs, Childs(PrnXMLArrExpr(c.Item1), PrnXMLNatExpr(c.Item2))); }
                case BtvExpr.Tags.BtvTupAcc:
                { var c = (BtvExpr.BtvTupAcc)bv; return new TupleAccessElement2(Attr("pos", Pos(c.Item2)), Childs(PrnXMLTupExpr(c.Item1))); }
                default:
                {
                    var c = (BtvExpr.BtvVar)bv;
                    // Item2 is the optional width, wrapped as a Qbtv type so that the variable's
                    // type child shows a size only when the width is known.
                    return new VarXml(NoAttrs, Childs(PrnXMLQName(c.Item1), PrnXMLQType(QType.NewQbtv(c.Item2))));
                }
            }
        }

        public static PrnFn PrnXMLBtvCase(BoolExpr t1, BtvExpr t2) => new ListPrinter(Childs(new IfElement(NoAttrs, Childs(PrnXMLBoolExpr(t1))), PrnXMLBtvExpr(t2)));

        /// <summary>
        /// Naturals follow the same scheme. The operand of IntAbs is an integer and that of
        /// NatOfBtv is a bit-vector, so those children come from the integer and bit-vector
        /// printers.
        /// </summary>
        public static PrnFn PrnXMLNatExpr(NatExpr n)
        {
            switch (n.Tag)
            {
                case NatExpr.Tags.NatConst:
                    return new NatConstElement(Attr("val", BL2Lit(((NatExpr.NatConst)n).Item)), FSharpList<PrnFn>.Empty);
                case NatExpr.Tags.NatOfBtv:
                    return new NatOfBtvElement(NoAttrs, Childs(PrnXMLBtvExpr(((NatExpr.NatOfBtv)n).Item)));
                case NatExpr.Tags.IntAbs:
                    return new AbsElement(NoAttrs, Childs(PrnXMLIntExpr(((NatExpr.IntAbs)n).Item)));
                // Unlike the other size attributes, the saturation size Item1 is already a bit
                // list and is printed with BL2Lit directly; Item2 is the saturated operand.
                case NatExpr.Tags.NatSat:
                { var c = (NatExpr.NatSat)n; return new SatElement(Attr("size", BL2Lit(c.Item1)), Childs(PrnXMLNatExpr(c.Item2))); }
                // Arithmetic nodes print the left operand, then the right, so subtraction,
                // division, modulo and power keep their operand order in the XML.
                case NatExpr.Tags.NatAdd:
                { var c = (NatExpr.NatAdd)n; return new AddElement(NoAttrs, Childs(PrnXMLNatExpr(c.Item1), PrnXMLNatExpr(c.Item2))); }
                case NatExpr.Tags.NatSub:
                { var c = (NatExpr.NatSub)n; return new SubElement(NoAttrs, Childs(PrnXMLNatExpr(c.Item1), PrnXMLNatExpr(c.Item2))); }
                case NatExpr.Tags.NatMul:
                { var c = (NatExpr.NatMul)n; return new MulElement(NoAttrs, Childs(PrnXMLNatExpr(c.Item1), PrnXMLNatExpr(c.Item2))); }
                case NatExpr.Tags.NatDiv:
                { var c = (NatExpr.NatDiv)n; return new DivElement(NoAttrs, Childs(PrnXMLNatExpr(c.Item1), PrnXMLNatExpr(c.Item2))); }
                case NatExpr.Tags.NatMod:
                { var c = (NatExpr.NatMod)n; return new ModuleXmlPrinter(NoAttrs, Childs(PrnXMLNatExpr(c.Item1), PrnXMLNatExpr(c.Item2))); }
                case NatExpr.Tags.NatExp:
                { var c = (NatExpr.NatExp)n; return new ExpressionXmlPrinter(NoAttrs, Childs(PrnXMLNatExpr(c.Item1), PrnXMLNatExpr(c.Item2))); }
                case NatExpr.Tags.NatLog2:
                    return new Log2XmlPrinter(NoAttrs, Childs(PrnXMLNatExpr(((NatExpr.NatLog2)n).Item)));
                // The condition comes first, then the two natural branches.
                case NatExpr.Tags.NatIte:
                { var c = (NatExpr.NatIte)n; return new IfThenElseXmlPrinter(NoAttrs, Childs(PrnXMLBoolExpr(c.Item1), PrnXMLNatExpr(c.Item2), PrnXMLNatExpr(c.Item3))); }
                case NatExpr.Tags.NatCase:
                {
                    // The default comes first, then the arms through the natural arm printer, as
                    // in the other case printers.
                    var c = (NatExpr.NatCase)n;
                    return new CaseXmlPrinter(NoAttrs, Childs(new DefaultXmlPrinter(NoAttrs, Childs(PrnXMLNatExpr(c.Item2))), new AppXmlPrinter(c.Item1, NatCaseXmlPrinter.Instance)));
                }
                case NatExpr.Tags.NatNext:
                    return new NextXmlPrinter(NoAttrs, Childs(PrnXMLNatExpr(((NatExpr.NatNext)n).Item)));
                case NatExpr.Tags.NatCont:
                    return new ContinueXmlPrinter(NoAttrs, Childs(PrnXMLNatExpr(((NatExpr.NatCont)n).Item)));
                case NatExpr.Tags.NatArrAcc:
                { var c = (NatExpr.NatArrAcc)n; return new ArrayAccessXmlPrinter(NoAttrs, Childs(PrnXMLArrExpr(c.Item1), PrnXMLNatExpr(c.Item2))); }
                case NatExpr.Tags.NatTupAcc:
                { var c = (NatExpr.NatTupAcc)n; return new TupleAccessXmlPrinter(Attr("pos", Pos(c.Item2)), Childs(PrnXMLTupExpr(c.Item1))); }
                default:
                {
                    // Item2 is the optional bound, printed through a Qnat type so that the
                    // variable's type child has a size attribute only when a bound exists.
                    var c = (NatExpr.NatVar)n;
                    return new VarElement2(NoAttrs, Childs(PrnXMLQName(c.Item1), PrnXMLQType(QType.NewQnat(c.Item2))));
                }
            }
        }

        public static PrnFn PrnXMLNatCase(BoolExpr t1, NatExpr t2) => new ListPrinter2(Childs(new IfXmlPrinter(NoAttrs, Childs(PrnXMLBoolExpr(t1))), PrnXMLNatExpr(t2)));

        /// <summary>
        /// Array expressions are literals built from expression lists, conditionals, case choices,
        /// accesses into arrays or tuples, and variables. Each is printed with its operands as
        /// children in order.
        /// </summary>
        public static PrnFn PrnXMLArrExpr(ArrExpr a)
        {
            switch (a.Tag)
            {
                // The element expressions are handed over as a list with a shared expression
                // printer, giving one child per element.
                case ArrExpr.Tags.ArrOfExprL:
                    return new ArrOfExprListXmlElement(NoAttrs, Childs(new ExprAppPrinter(((ArrExpr.ArrOfExprL)a).Item, ExprXmlPrinter.Instance)));
                case ArrExpr.Tags.ArrIte:
                { var c = (ArrExpr.ArrIte)a; return new IteXmlElement(NoAttrs, Childs(PrnXMLBoolExpr(c.Item1), PrnXMLArrExpr(c.Item2), PrnXMLArrExpr(c.Item3))); }
                case ArrExpr.Tags.ArrCase:
                {
                    var c = (ArrExpr.ArrCase)a;
                    return new CaseXmlNode(NoAttrs, Childs(new DefaultXmlElement(NoAttrs, Childs(PrnXMLArrExpr(c.Item2))), new ArrAppPrinter(c.Item1, ArrCaseXmlPrinter.Instance)));
                }
                case ArrExpr.Tags.ArrArrAcc:
                { var c = (ArrExpr.ArrArrAcc)a; return new ArrayAccessPrinter(NoAttrs, Childs(PrnXMLArrExpr(c.Item1), PrnXMLNatExpr(c.Item2))); }
                case ArrExpr.Tags.ArrTupAcc:
                { var c = (ArrExpr.ArrTupAcc)a; return new TupleAccessPrinter(Attr("pos", Pos(c.Item2)), Childs(PrnXMLTupExpr(c.Item1))); }
                default:
                {
                    // Item2 is the pair of size and element type, rebuilt as a Qarr so that the
                    // variable's type child carries the size attribute and the element type.
                    var c = (ArrExpr.ArrVar)a;
                    return new VarXmlElement(NoAttrs, Childs(PrnXMLQName(c.Item1), PrnXMLQType(QType.NewQarr(c.Item2))));
                }
            }
        }

        public static PrnFn PrnXMLArrCase(BoolExpr t1, ArrExpr t2) => new ListPrinter3(Childs(new IfPrinter2(NoAttrs, Childs(PrnXMLBoolExpr(t1))), PrnXMLArrExpr(t2)));

        /// <summary>
        /// Tuple expressions mirror the array cases: literal, conditional, case, accesses and
        /// variable.
        /// </summary>
        public static PrnFn PrnXMLTupExpr(TupExpr t)
        {
            switch (t.Tag)
            {
                case TupExpr.Tags.TupOfExprL:
                    return new TupOfExprListPrinter(NoAttrs, Childs(new AppPrinter4(((TupExpr.TupOfExprL)t).Item, ExprPrinter.Instance)));
                case TupExpr.Tags.TupIte:
                { var c = (TupExpr.TupIte)t; return new ItePrinter2(NoAttrs, Childs(PrnXMLBoolExpr(c.Item1), PrnXMLTupExpr(c.Item2), PrnXMLTupExpr(c.Item3))); }
                case TupExpr.Tags.TupCase:
                {
                    var c = (TupExpr.TupCase)t;
                    return new CasePrinter2(NoAttrs, Childs(new DefaultPrinter2(NoAttrs, Childs(PrnXMLTupExpr(c.Item2))), new TupCaseListPrinter(c.Item1, TupCasePrinter.Instance)));
                }
                case TupExpr.Tags.TupArrAcc:
                { var c = (TupExpr.TupArrAcc)t; return new ArrayAccessElemPrinter(NoAttrs, Childs(PrnXMLArrExpr(c.Item1), PrnXMLNatExpr(c.Item2))); }
                case TupExpr.Tags.TupTupAcc:
                { var c = (TupExpr.TupTupAcc)t; return new TupleAccessElemPrinter(Attr("pos", Pos(c.Item2)), Childs(PrnXMLTupExpr(c.Item1))); }
                default:
                {
                    // Item2 is the component type list, rebuilt as a Qtup so that the type child
                    // lists one type per component.
                    var c = (TupExpr.TupVar)t;
                    return new VarPrinter(NoAttrs, Childs(PrnXMLQName(c.Item1), PrnXMLQType(QType.NewQtup(c.Item2))));
                }
            }
        }

        public static PrnFn PrnXMLTupCase(BoolExpr t1, TupExpr t2) => new ListElemPrinter(Childs(new IfElemPrinter(NoAttrs, Childs(PrnXMLBoolExpr(t1))), PrnXMLTupExpr(t2)));

        /// <summary>
        /// The acceptance condition of an automaton as a temporal formula over its condition.
        /// </summary>
        static SpecExpr Acceptance(AcceptanceType ty, BoolExpr cond)
        {
            // The condition is wrapped once as an atom, and every acceptance shape below reuses
            // it.
            SpecExpr atom = SpecExpr.NewAtom(cond);
            switch (ty.Tag)
            {
                // For example, a GF automaton with condition c yields Always(Eventual(Atom c)),
                // while FG yields Eventual(Always(Atom c)).
                case AcceptanceType.Tags.G: return SpecExpr.NewAlways(atom);
                case AcceptanceType.Tags.F: return SpecExpr.NewEventual(atom);
                case AcceptanceType.Tags.GF: return SpecExpr.NewAlways(SpecExpr.NewEventual(atom));
                case AcceptanceType.Tags.FG: return SpecExpr.NewEventual(SpecExpr.NewAlways(atom));
                // Every tag other than G, F, GF and FG gives FiniteStar over the atom.
                default: return SpecExpr.NewFiniteStar(atom);
            }
        }

        /// <summary>
        /// The five children print in a fixed order: state variables, the initial condition from
        /// the environment constraints, the transition relation from the system constraints,
        /// fairness from the G conjuncts, and acceptance from the acceptance type and sysOrNxt.
        /// atomsVars is an F# set, so SetModule.ToList yields its state variables in ascending
        /// order.
        /// </summary>
        static FSharpList<PrnFn> AutomatonChilds(AutomatonSymb aut) => Childs(
            PrnXMLStatevars(SetModule.ToList(aut.atomsVars)), PrnXMLInitial(aut.envConstrs), PrnXMLTransRel(aut.sysConstrs),
            PrnXMLFairness(aut.Gconjs), PrnXMLAccept(Acceptance(aut.acceptanceType, aut.sysOrNxt)));

        /// <summary>
        /// Each temporal operator becomes one element with its operands as children in order.
        /// Binary operators keep their pair in a tuple, so c.Item1 and c.Item2 are read from the
        /// case's single Item.
        /// </summary>
        public static PrnFn PrnXMLSpecExpr(SpecExpr phi)
        {
            switch (phi.Tag)
            {
                // The atom is the way back to state formulas, through PrnXMLBoolExpr.
                case SpecExpr.Tags.Atom: return new AtomExpression(NoAttrs, Childs(PrnXMLBoolExpr(((SpecExpr.Atom)phi).Item)));
                case SpecExpr.Tags.SpecNeg: return new NegationExpression(NoAttrs, Childs(PrnXMLSpecExpr(((SpecExpr.SpecNeg)phi).Item)));
                case SpecExpr.Tags.SpecConj: { var c = ((SpecExpr.SpecConj)phi).Item; return new ConjunctionExpression(NoAttrs, Childs(PrnXMLSpecExpr(c.Item1), PrnXMLSpecExpr(c.Item2))); }
                case SpecExpr.Tags.SpecDisj: { var c = ((SpecExpr.SpecDisj)phi).Item; return new DisjunctionExpression(NoAttrs, Childs(PrnXMLSpecExpr(c.Item1), PrnXMLSpecExpr(c.Item2))); }
                case SpecExpr.Tags.SpecImpl: { var c = ((SpecExpr.SpecImpl)phi).Item; return new ImplicationExpression(NoAttrs, Childs(PrnXMLSpecExpr(c.Item1), PrnXMLSpecExpr(c.Item2))); }
                case SpecExpr.Tags.SpecEqv: { var c = ((SpecExpr.SpecEqv)phi).Item; return new EquivalenceExpression(NoAttrs, Childs(PrnXMLSpecExpr(c.Item1), PrnXMLSpecExpr(c.Item2))); }
                // Path quantifiers and the EX, AX, EY and AY operators each take a single
                // sub-formula child.
                case SpecExpr.Tags.ExistsPath: return new ExistsExpression(NoAttrs, Childs(PrnXMLSpecExpr(((SpecExpr.ExistsPath)phi).Item)));
                case SpecExpr.Tags.ForallPath: return new ForallExpression(NoAttrs, Childs(PrnXMLSpecExpr(((SpecExpr.ForallPath)phi).Item)));
                case SpecExpr.Tags.EX: return new ExprElement(NoAttrs, Childs(PrnXMLSpecExpr(((SpecExpr.EX)phi).Item)));
                case SpecExpr.Tags.AX: return new AxElementWriter(NoAttrs, Childs(PrnXMLSpecExpr(((SpecExpr.AX)phi).Item)));
                case SpecExpr.Tags.EY: return new EyElementWriter(NoAttrs, Childs(PrnXMLSpecExpr(((SpecExpr.EY)phi).Item)));
                case SpecExpr.Tags.AY: return new AyElementWriter(NoAttrs, Childs(PrnXMLSpecExpr(((SpecExpr.AY)phi).Item)));
                case SpecExpr.Tags.FixEqus:
                {
                    // A fixpoint form holds a list of equations, printed through a shared
                    // per-equation printer, and the formula they scope over, printed as the second
                    // child.
                    var c = ((SpecExpr.FixEqus)phi).Item;
                    return new FixEqusWriter(NoAttrs, Childs(new FixEqListPrinter(c.Item1, FixEqPrinter.Instance), PrnXMLSpecExpr(c.Item2)));
                }
                // Next, Always and Eventual take one child; the until, before and when forms take
                // two, left operand first.
                case SpecExpr.Tags.Next: return new NextWriter(NoAttrs, Childs(PrnXMLSpecExpr(((SpecExpr.Next)phi).Item)));
                case SpecExpr.Tags.Always: return new AlwaysWriter(NoAttrs, Childs(PrnXMLSpecExpr(((SpecExpr.Always)phi).Item)));
                case SpecExpr.Tags.Eventual: return new EventualWriter(NoAttrs, Childs(PrnXMLSpecExpr(((SpecExpr.Eventual)phi).Item)));
                case SpecExpr.Tags.StrongUntil: { var c = ((SpecExpr.StrongUntil)phi).Item; return new StrongUntilWriter(NoAttrs, Childs(PrnXMLSpecExpr(c.Item1), PrnXMLSpecExpr(c.Item2))); }
                case SpecExpr.Tags.StrongBefore: { var c = ((SpecExpr.StrongBefore)phi).Item; return new StrongBeforeWriter(NoAttrs, Childs(PrnXMLSpecExpr(c.Item1), PrnXMLSpecExpr(c.Item2))); }
                case SpecExpr.Tags.StrongWhen: { var c = ((SpecExpr.StrongWhen)phi).Item; return new StrongWhenWriter(NoAttrs, Childs(PrnXMLSpecExpr(c.Item1), PrnXMLSpecExpr(c.Item2))); }
                case SpecExpr.Tags.WeakUntil: { var c = ((SpecExpr.WeakUntil)phi).Item; return new WeakUntilWriter(NoAttrs, Childs(PrnXMLSpecExpr(c.Item1), PrnXMLSpecExpr(c.Item2))); }
                case SpecExpr.Tags.WeakBefore: { var c = ((SpecExpr.WeakBefore)phi).Item; return new WeakBeforeWriter(NoAttrs, Childs(PrnXMLSpecExpr(c.Item1), PrnXMLSpecExpr(c.Item2))); }
                case SpecExpr.Tags.WeakWhen: { var c = ((SpecExpr.WeakWhen)phi).Item; return new WeakWhenWriter(NoAttrs, Childs(PrnXMLSpecExpr(c.Item1), PrnXMLSpecExpr(c.Item2))); }
                // The past-time operators follow the same one-child and two-child pattern as the
                // future ones.
                case SpecExpr.Tags.PastStrongNext: return new PastStrongNextWriter(NoAttrs, Childs(PrnXMLSpecExpr(((SpecExpr.PastStrongNext)phi).Item)));
                case SpecExpr.Tags.PastAlways: return new PastAlwaysWriter(NoAttrs, Childs(PrnXMLSpecExpr(((SpecExpr.PastAlways)phi).Item)));
                case SpecExpr.Tags.PastEventual: return new PastEventualElement(NoAttrs, Childs(PrnXMLSpecExpr(((SpecExpr.PastEventual)phi).Item)));
                case SpecExpr.Tags.PastStrongUntil: { var c = ((SpecExpr.PastStrongUntil)phi).Item; return new PastStrongUntilElement(NoAttrs, Childs(PrnXMLSpecExpr(c.Item1), PrnXMLSpecExpr(c.Item2))); }
                case SpecExpr.Tags.PastStrongBefore: { var c = ((SpecExpr.PastStrongBefore)phi).Item; return new PastStrongBeforeElement(NoAttrs, Childs(PrnXMLSpecExpr(c.Item1), PrnXMLSpecExpr(c.Item2))); }
                case SpecExpr.Tags.PastStrongWhen: { var c = ((SpecExpr.PastStrongWhen)phi).Item; return new PastStrongWhenElement(NoAttrs, Childs(PrnXMLSpecExpr(c.Item1), PrnXMLSpecExpr(c.Item2))); }
                case SpecExpr.Tags.PastWeakNext: return new PastWeakNextElement(NoAttrs, Childs(PrnXMLSpecExpr(((SpecExpr.PastWeakNext)phi).Item)));
                case SpecExpr.Tags.PastWeakUntil: { var c = ((SpecExpr.PastWeakUntil)phi).Item; return new PastWeakUntilElement(NoAttrs, Childs(PrnXMLSpecExpr(c.Item1), PrnXMLSpecExpr(c.Item2))); }
                case SpecExpr.Tags.PastWeakBefore: { var c = ((SpecExpr.PastWeakBefore)phi).Item; return new PastWeakBeforeElement(NoAttrs, Childs(PrnXMLSpecExpr(c.Item1), PrnXMLSpecExpr(c.Item2))); }
                case SpecExpr.Tags.PastWeakWhen: { var c = ((SpecExpr.PastWeakWhen)phi).Item; return new PastWeakWhenElement(NoAttrs, Childs(PrnXMLSpecExpr(c.Item1), PrnXMLSpecExpr(c.Item2))); }
                // Concat takes two children and the two star forms take one.
                case SpecExpr.Tags.Concat: { var c = ((SpecExpr.Concat)phi).Item; return new ConcatElement(NoAttrs, Childs(PrnXMLSpecExpr(c.Item1), PrnXMLSpecExpr(c.Item2))); }
                case SpecExpr.Tags.FiniteStar: return new FiniteStarElement(NoAttrs, Childs(PrnXMLSpecExpr(((SpecExpr.FiniteStar)phi).Item)));
                case SpecExpr.Tags.OmegaStar: return new OmegaStarElement(NoAttrs, Childs(PrnXMLSpecExpr(((SpecExpr.OmegaStar)phi).Item)));
                // Existential and universal automata share AutomatonChilds, so they differ only in
                // the wrapping element.
                case SpecExpr.Tags.ExistsAuto: return new ExistsAutoElement(NoAttrs, AutomatonChilds(((SpecExpr.ExistsAuto)phi).Item));
                case SpecExpr.Tags.ForallAuto: return new ForallAutoElement(NoAttrs, AutomatonChilds(((SpecExpr.ForallAuto)phi).Item));
                default:
                {
                    // Deterministic automata are the default case. They print state ids, the guard
                    // as the initial condition, transition equations in place of a transition
                    // relation, and acceptance, with no fairness child.
                    DetAutomatonSymb aut = ((SpecExpr.DetermAuto)phi).Item;
                    return new DetAutoElement(NoAttrs, Childs(PrnXMLStatevars(SetModule.ToList(aut.StateIds)), PrnXMLInitial(aut.Guard), PrnXMLTransEqs(aut.Transitions), PrnXMLAccept(Acceptance(aut.Acceptance, aut.Condition))));
                }
            }
        }

        /// <summary>
        /// A system part: its name, interface and local declarations, abbreviations, control
        /// flow, data flow, assertions and invariant.
        /// </summary>
        public static PrnFn PrnXMLSystemPart(Aif.SystemPart part)
        {
            // The part's name comes from its index through NameOfIndex. The children print in the
            // fixed order interface, locals, abbreviations, control flow, data flow, assertions
            // and invariant.
            return Printer.PrnXMLElemBlock("systemPart", Attr("name", NameOfIndex(part.nameIndex)), Childs(
                Printer.PrnXMLElemBlock("interface", NoAttrs, Childs(new DeclarationListWriter(part.interfaceDecls, DeclarationXmlWriter.Instance))),
                Printer.PrnXMLElemBlock("locals", NoAttrs, Childs(new DeclarationListFormatter(part.localDecls, DeclarationXmlFormatter.Instance))),
                PrnXMLAbbrevs(part.abbreviations),
                PrnXMLControlFlow(part.controlFlow),
                PrnXMLDataFlow(part.dataFlow),
                PrnXMLAssertions(part.assertions),
                new IndentedListPrinter2(Childs(new InvariantElementPrinter(NoAttrs, Childs(PrnXMLBoolExpr(part.invariant)))))));
        }

        public static PrnFn PrnXMLProofGoal(ProofGoal pg)
        {
            // An assumption carries only a name and its formula.
            if (pg is ProofGoal.SpecAssume assume)
                return new IndentedBlockPrinter(Childs(new AssumeElementPrinter(NoAttrs, Childs(PrnXMLQName(assume.Item1), PrnXMLSpecExpr(assume.Item2)))));
            // Every goal that is not SpecAssume is cast to SpecAssert; any other case would throw
            // InvalidCastException here.
            var goal = (ProofGoal.SpecAssert)pg;
            // The verification task becomes the task attribute. The children are the name, the
            // assumptions, the formula and then the controlled variables.
            return new IndentedGroupPrinter(Childs(new AssertElementPrinter(Attr("task", VerifTask2Lit(goal.Item2)),
                Childs(PrnXMLQName(goal.Item1), PrnXMLAssumptions(goal.Item3), PrnXMLSpecExpr(goal.Item4), PrnXMLControlledVars(goal.Item5)))));
        }

        public static PrnFn PrnXMLSpecification(Aif.Specification spec)
        {
            // The observer name is rendered like any qname, at argument 1000, and the goals print
            // in list order through a shared proof goal printer.
            return Printer.PrnXMLElemBlock("specification", Attr("observer", Printer.Prn2Str(spec.observer.pprinter.Invoke(1000))),
                Childs(new ProofGoalListPrinter(ProofGoalXmlPrinter.Instance, spec.goals)));
        }

        /// <summary>
        /// A whole system: its parts (one per driver), the specifications it is to satisfy, and
        /// the invariant that holds whichever driver runs it (one of its parts' invariants).
        /// </summary>
        public static PrnFn PrnXMLSystem(Aif.AIFSystem sys, FSharpList<Aif.Specification> specL)
        {
            // Starts from false and disjoins each part's invariant in list order. Parts with
            // invariants I1 and I2 give MkBoolDisj(MkBoolDisj(false, I1), I2), and a system with
            // no parts keeps the constant false.
            BoolExpr invariant = BoolExpr.NewBoolConst(false);
            foreach (Aif.SystemPart part in sys.parts)
                invariant = MkBoolDisj(invariant, part.invariant);
            // The children print as the parts, then the specifications, then the combined
            // invariant.
            return Printer.PrnXMLElemBlock("system", NoAttrs, Childs(
                new SystemPartListPrinter(sys.parts, SystemPartXmlPrinter.Instance),
                new SpecificationListPrinter(specL, SpecificationXmlPrinter.Instance),
                new FuncListHolder(Childs(new InvarXmlPrinter(NoAttrs, Childs(PrnXMLBoolExpr(invariant)))))));
        }

        /// <summary>
        /// Writes the AIF XML of a whole system and its specifications (PrnXMLSystem) to outStream,
        /// which stays open.
        /// </summary>
        public static void WriteXMLSystem(System.IO.TextWriter outStream, Aif.AIFSystem sys, FSharpList<Aif.Specification> specL)
        {
            // Building the printer tree writes nothing; the Invoke call walks it and sends every
            // string to outStream through the wrapper. Nothing here disposes outStream, so the
            // caller keeps ownership of it.
            PrnXMLSystem(sys, specL).Invoke(new StreamStringWriter(outStream));
        }

        /// <summary>
        /// Writes the AIF XML of a whole system and its specifications (PrnXMLSystem) to the file
        /// fileName, which is created or overwritten.
        /// </summary>
        public static void WriteXMLSystemFile(string fileName, Aif.AIFSystem sys, FSharpList<Aif.Specification> specL)
        {
            // The using block disposes the StreamWriter, which flushes buffered text and closes
            // the file even if printing throws, leaving whatever was written up to that point.
            using (System.IO.StreamWriter outStream = new System.IO.StreamWriter(fileName))
                PrnXMLSystem(sys, specL).Invoke(new StreamTextWriter(outStream));
        }

        // The other half of IndexedPrinter (AifPrinter.PastAndAutomataXml).
        internal sealed partial class IndexedPrinter
        {
            /// <summary>
            /// Prints one state variable, given by its int index, through PrnXMLStatevar; Instance
            /// is the shared stateless copy.
            /// </summary>
            public override PrnFn Invoke(int v) => PrnXMLStatevar(v);
            internal static readonly IndexedPrinter Instance = new IndexedPrinter();
        }

        // The other half of AbbrevTableIterator (AifPrinter.CallArgsXml).
        internal sealed partial class AbbrevTableIterator
        {
            /// <summary>
            /// Hidden from the debugger's variable view. This holds the entries to print, each an
            /// optional guard paired with a name.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpList<Tuple<FSharpOption<BoolExpr>, QName>> Abbreviations;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Tuple<FSharpOption<BoolExpr>, QName>, PrnFn> PrintFunction;
            [DebuggerNonUserCode]
            internal AbbrevTableIterator(FSharpList<Tuple<FSharpOption<BoolExpr>, QName>> abbrevs, FSharpFunc<Tuple<FSharpOption<BoolExpr>, QName>, PrnFn> prnFn)
            {
                // Stores the entries together with the function that turns one entry into a
                // printer.
                this.Abbreviations = abbrevs;
                this.PrintFunction = prnFn;
            }
        }

        // The closures of AifPrinter.AutomataAndAbbrevs' functions (PrnXMLStatevars .. PrnXMLAbbrevTable).
        [Serializable]
        internal sealed class IntListPrinter : PrnFn
        {
            /// <summary>
            /// The ints to print, together with the printer for one int; Invoke hands both, with
            /// the sink, to Printer.PrnApp.
            /// </summary>
            public FSharpList<int> vL;
            public FSharpFunc<int, PrnFn> prnFn;
            internal IntListPrinter(FSharpList<int> vL, FSharpFunc<int, PrnFn> prnFn) { this.vL = vL; this.prnFn = prnFn; }
            /// <summary>
            /// Returns null, which is the runtime value of F# unit.
            /// </summary>
            public override Unit Invoke(FSharpFunc<string, Unit> strFn) { Printer.PrnApp<int>(prnFn, vL, strFn); return null; }
        }

        /// <summary>
        /// Base for elements whose tag is fixed by a subclass constructor. The attributes and
        /// children are set at construction and printed by Printer.PrnXMLElem only when Invoke
        /// runs.
        /// </summary>
        [Serializable]
        internal class XmlElement : PrnFn
        {
            public Attrs attributes;
            public FSharpList<PrnFn> childs;
            /// <summary>
            /// Readonly, so a subclass can only choose the tag through the base constructor.
            /// </summary>
            readonly string tag;
            internal XmlElement(string tag, Attrs attributes, FSharpList<PrnFn> childs) { this.tag = tag; this.attributes = attributes; this.childs = childs; }
            public override Unit Invoke(FSharpFunc<string, Unit> strFn) { Printer.PrnXMLElem(tag, attributes, childs, strFn); return null; }
        }

        /// <summary>
        /// Each subclass below only fixes the tag passed to the base, so adding another element
        /// kind needs just one more such line.
        /// </summary>
        [Serializable]
        internal sealed class StatevarsBlock : XmlElement { internal StatevarsBlock(Attrs a, FSharpList<PrnFn> c) : base("statevars", a, c) { } }
        [Serializable]
        internal sealed class InitialBlock : XmlElement { internal InitialBlock(Attrs a, FSharpList<PrnFn> c) : base("initial", a, c) { } }
        [Serializable]
        internal sealed class TransRelBlock : XmlElement { internal TransRelBlock(Attrs a, FSharpList<PrnFn> c) : base("transRel", a, c) { } }
        [Serializable]
        internal sealed class TransEqBlock : XmlElement { internal TransEqBlock(Attrs a, FSharpList<PrnFn> c) : base("transEq", a, c) { } }
        [Serializable]
        internal sealed class TransEqsBlock : XmlElement { internal TransEqsBlock(Attrs a, FSharpList<PrnFn> c) : base("transEqs", a, c) { } }
        [Serializable]
        internal sealed class FairnessBlock : XmlElement { internal FairnessBlock(Attrs a, FSharpList<PrnFn> c) : base("fairness", a, c) { } }
        [Serializable]
        internal sealed class AcceptBlock : XmlElement { internal AcceptBlock(Attrs a, FSharpList<PrnFn> c) : base("accept", a, c) { } }

        /// <summary>
        /// Stateless adapter from a transition equation to its printer, shared through Instance.
        /// </summary>
        [Serializable]
        internal sealed class TransEqsHolder : FSharpFunc<TransEqu, PrnFn>
        {
            public override PrnFn Invoke(TransEqu tr) => PrnXMLTransEq(tr);
            internal static readonly TransEqsHolder Instance = new TransEqsHolder();
        }

        /// <summary>
        /// Same list-printing pattern as IntListPrinter, applied to transition equations.
        /// </summary>
        [Serializable]
        internal sealed class TransEqsIterator : PrnFn
        {
            public FSharpFunc<TransEqu, PrnFn> prnFn;
            public FSharpList<TransEqu> vL;
            internal TransEqsIterator(FSharpFunc<TransEqu, PrnFn> prnFn, FSharpList<TransEqu> vL) { this.prnFn = prnFn; this.vL = vL; }
            public override Unit Invoke(FSharpFunc<string, Unit> strFn) { Printer.PrnApp<TransEqu>(prnFn, vL, strFn); return null; }
        }

        /// <summary>
        /// Stateless adapter from a boolean expression to PrnXMLBoolExpr, shared through Instance.
        /// </summary>
        [Serializable]
        internal sealed class BoolExprPrinter2 : FSharpFunc<BoolExpr, PrnFn>
        {
            public override PrnFn Invoke(BoolExpr e) => PrnXMLBoolExpr(e);
            internal static readonly BoolExprPrinter2 Instance = new BoolExprPrinter2();
        }

        /// <summary>
        /// Prints a list of boolean expressions by handing them to Printer.PrnApp with a single
        /// per-item printer.
        /// </summary>
        [Serializable]
        internal sealed class BoolExprListPrinter : PrnFn
        {
            public FSharpFunc<BoolExpr, PrnFn> prnFn;
            public FSharpList<BoolExpr> vL;
            internal BoolExprListPrinter(FSharpFunc<BoolExpr, PrnFn> prnFn, FSharpList<BoolExpr> vL) { this.prnFn = prnFn; this.vL = vL; }
            public override Unit Invoke(FSharpFunc<string, Unit> strFn) { Printer.PrnApp<BoolExpr>(prnFn, vL, strFn); return null; }
        }

        /// <summary>
        /// This class and AbbrevElementNode each write an "abbrev" element with the attributes and
        /// children given at construction.
        /// </summary>
        [Serializable]
        internal sealed class AbbrevElement2 : PrnFn
        {
            public Attrs attributes;
            public FSharpList<PrnFn> childs;
            internal AbbrevElement2(Attrs attributes, FSharpList<PrnFn> childs) { this.attributes = attributes; this.childs = childs; }
            public override Unit Invoke(FSharpFunc<string, Unit> strFn) { Printer.PrnXMLElem("abbrev", attributes, childs, strFn); return null; }
        }

        [Serializable]
        internal sealed class AbbrevElementNode : PrnFn
        {
            public Attrs attributes;
            public FSharpList<PrnFn> childs;
            internal AbbrevElementNode(Attrs attributes, FSharpList<PrnFn> childs) { this.attributes = attributes; this.childs = childs; }
            public override Unit Invoke(FSharpFunc<string, Unit> strFn) { Printer.PrnXMLElem("abbrev", attributes, childs, strFn); return null; }
        }

        // An abbreviation on its own line: indent, the element, a newline.
        [Serializable]
        internal class IndentedLine : PrnFn
        {
            /// <summary>
            /// The pieces of the line, printed in list order.
            /// </summary>
            public FSharpList<PrnFn> seqL;
            internal IndentedLine(FSharpList<PrnFn> seqL) { this.seqL = seqL; }
            public override Unit Invoke(FSharpFunc<string, Unit> strFn)
            {
                // Indentation comes first, then each piece; the trailing newline's result is what
                // Invoke returns.
                Printer.PrnIndent(strFn);
                Printer.PrnList(seqL, strFn);
                return strFn.Invoke("\n");
            }
        }

        /// <summary>
        /// Both subclasses keep IndentedLine's behaviour unchanged and differ only in type.
        /// </summary>
        [Serializable]
        internal sealed class AbbreviationSkipBlock : IndentedLine { internal AbbreviationSkipBlock(FSharpList<PrnFn> seqL) : base(seqL) { } }
        [Serializable]
        internal sealed class AbbreviationBlock : IndentedLine { internal AbbreviationBlock(FSharpList<PrnFn> seqL) : base(seqL) { } }

        [Serializable]
        internal sealed class AbbrevTableHolder : FSharpFunc<Tuple<FSharpOption<BoolExpr>, QName>, PrnFn>
        {
            /// <summary>
            /// Unpacks the pair of optional guard and name and prints it with PrnXMLAbbreviation.
            /// </summary>
            public override PrnFn Invoke(Tuple<FSharpOption<BoolExpr>, QName> tupledArg) => PrnXMLAbbreviation(tupledArg.Item1, tupledArg.Item2);
            internal static readonly AbbrevTableHolder Instance = new AbbrevTableHolder();
        }

        /// <summary>
        /// The console printers of App.Configuration.PrintingDefaults: IndentedConsoleWriter.Instance writes a string
        /// after n spaces of indentation, ConsoleWriter.Instance writes a string as it is.
        /// </summary>
        [Serializable]
        internal sealed class IndentedConsoleWriter : FSharpFunc<int, FSharpFunc<string, Unit>>
        {
            /// <summary>
            /// Curried: the first call fixes the indentation and the second writes it together with
            /// the string, so Invoke(2) followed by "x" writes "  x". A negative n makes the string
            /// constructor throw ArgumentOutOfRangeException.
            /// </summary>
            public override FSharpFunc<string, Unit> Invoke(int n) => FSharpFunc<string, Unit>.FromConverter(s => { Console.Out.Write(new string(' ', n) + s); return null; });
            internal static readonly FSharpFunc<int, FSharpFunc<string, Unit>> Instance = new IndentedConsoleWriter();
        }

        [Serializable]
        internal sealed class ConsoleWriter : FSharpFunc<string, Unit>
        {
            /// <summary>
            /// Writes the string with no indentation or newline and returns null as the unit
            /// result.
            /// </summary>
            public override Unit Invoke(string s) { Console.Out.Write(s); return null; }
            internal static readonly FSharpFunc<string, Unit> Instance = new ConsoleWriter();
        }
    }

    /// <summary>
    /// The token type of the AIF reader; only its end-of-input case is read
    /// (App.Configuration.PrintingDefaults).
    /// </summary>
    public static class Parser
    {
        /// <summary>
        /// A one-case token type: every instance is EOF, and because the constructor is private,
        /// the static EOF property holds the only instance.
        /// </summary>
        [Serializable]
        public sealed class token : IEquatable<token>, IComparable<token>, IComparable
        {
            public static class Tags
            {
                public const int EOF = 0;
            }
            /// <summary>
            /// Tag and IsEOF are constants because EOF is the only case.
            /// </summary>
            public int Tag => Tags.EOF;
            public bool IsEOF => true;
            public static token EOF { get; } = new token();
            token() { }
            /// <summary>
            /// Every token equals every other, so equality only tells a token apart from null.
            /// </summary>
            public bool Equals(token obj) => obj != null;
            public override bool Equals(object obj) => obj is token;
            /// <summary>
            /// The hash is Tag, which is always zero, consistent with all tokens being equal.
            /// </summary>
            public override int GetHashCode() => Tag;
            /// <summary>
            /// Any token compares equal to any other; a null counts as smaller, giving 1.
            /// </summary>
            public int CompareTo(token obj) => obj == null ? 1 : 0;
            /// <summary>
            /// Casts the argument, so a non-token object throws InvalidCastException, while null
            /// passes through to the null case above.
            /// </summary>
            public int CompareTo(object obj) => CompareTo((token)obj);
        }
    }
}
