/*
 * Turns a real-valued expression tree into a printer: a function over a string consumer, built
 * from XML element objects. Each branch of PrnXMLRealExpr matches one RealExpr case and collects
 * two things, an attribute list of name/value pairs and an ordered list of child printers. It then
 * wraps both in that case's element type. Children come from eager recursive calls to this method
 * or to the Nat, Int, Bool, Arr, Tup and QName printers, so the whole tree is walked when the
 * printer is built. PrnXMLRealCase builds the printer for one condition/value arm of a case
 * expression.
 */
using System;

using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

using Cyvenia.Core;
using static Cyvenia.Core.Types;
using static Cyvenia.Core.Names;
using static Cyvenia.Core.Expressions;

namespace Cyvenia.Systems
{
    public static partial class AifPrinter
    {
        #region Expressions

        
        /// <summary>
        /// Tests the union cases one at a time in a fixed order and returns from the first match,
        /// so every branch but the last must return. The child list's order is the order the
        /// element receives its operands, so swapping Cons arguments changes the output.
        /// </summary>
        public static FSharpFunc<FSharpFunc<string, Unit>, Unit> PrnXMLRealExpr(RealExpr realExpr) {
            FSharpList<Tuple<string, string>> attributes; 
            FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> subfunctions;
            // item2, item4 and item5 are shared across branches and reassigned in each. Inside a
            // branch, item4 always holds the case's later field (item2 or item3) and item5 its
            // earlier one, the reverse of what the names suggest.
            NatExpr item2;
            RealExpr item4;
            RealExpr item5;
            // A variable prints its qualified name followed by an explicit real type element. It
            // has no attributes.
            if (realExpr.IsRealVar) {
                RealExpr.RealVar tmp = (RealExpr.RealVar) realExpr; 
                QName item = tmp.item;
                attributes = FSharpList<Tuple<string, string>>.Empty;
                // Child order is name first, then the Qreal type.
                subfunctions = FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Cons(PrnXMLQName(item), FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Cons(PrnXMLQType(QType.Qreal), FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Empty));
                return new RealVarXml(attributes, subfunctions);
            }
            // A constant is the only case whose value travels as an attribute rather than as
            // children.
            if (realExpr.IsRealConst) {
                RealExpr.RealConst tmp1 = (RealExpr.RealConst) realExpr;
                double item1 = tmp1.item;
                // The double is formatted with F#'s %e specifier, scientific notation, and stored
                // under the single attribute "val". The element has no child printers.
                attributes = FSharpList<Tuple<string, string>>.Cons(new Tuple<string, string>("val", PrintfModule.PrintFormatToStringThen<FSharpFunc<double, string>>(new PrintfFormat<FSharpFunc<double, string>, Unit, string, string, double>("%e")).Invoke(item1)), FSharpList<Tuple<string, string>>.Empty);
                subfunctions = FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Empty;
                return new RealConstElementFunc(attributes, subfunctions);
            }
            // A natural-to-real conversion has one child, printed by the natural-number expression
            // printer.
            if (realExpr.IsRealOfNat) {
                RealExpr.RealOfNat tmp2 = (RealExpr.RealOfNat) realExpr;
                item2 = tmp2.item;
                attributes = FSharpList<Tuple<string, string>>.Empty;
                subfunctions = FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Cons(PrnXMLNatExpr(item2), FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Empty);
                return new RealOfNatElementFunc(attributes, subfunctions);
            }
            // An integer-to-real conversion has one child, printed by the integer expression
            // printer.
            if (realExpr.IsRealOfInt) {
                RealExpr.RealOfInt tmp3 = (RealExpr.RealOfInt) realExpr;
                IntExpr item3 = tmp3.item;
                attributes = FSharpList<Tuple<string, string>>.Empty;
                subfunctions = FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Cons(PrnXMLIntExpr(item3), FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Empty);
                return new RealOfIntElementFunc(attributes, subfunctions);
            }
            // Binary arithmetic cases (add, sub, mul, div, and the two-operand exp) all share one
            // shape. The left operand (item1, held in item5) is consed first and the right operand
            // (item2, held in item4) second.
            if (realExpr.IsRealAdd) {
                RealExpr.RealAdd tmp4 = (RealExpr.RealAdd) realExpr;
                item4 = tmp4.item2;
                item5 = tmp4.item1;
                attributes = FSharpList<Tuple<string, string>>.Empty;
                // For a + b the child list is [printer(a); printer(b)]. Both sub-printers are
                // built here, before the element object exists.
                subfunctions = FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Cons(PrnXMLRealExpr(item5), FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Cons(PrnXMLRealExpr(item4), FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Empty));
                return new AddElementFunc(attributes, subfunctions);
            }
            // Same two-child layout as addition, with item1 as the minuend and item2 as the
            // subtrahend.
            if (realExpr.IsRealSub) {
                RealExpr.RealSub tmp5 = (RealExpr.RealSub) realExpr;
                item4 = tmp5.item2;
                item5 = tmp5.item1;
                attributes = FSharpList<Tuple<string, string>>.Empty;
                subfunctions = FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Cons(PrnXMLRealExpr(item5), FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Cons(PrnXMLRealExpr(item4), FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Empty));
                return new RealSubXml(attributes, subfunctions);
            }
            if (realExpr.IsRealMul) {
                RealExpr.RealMul tmp6 = (RealExpr.RealMul) realExpr;
                item4 = tmp6.item2;
                item5 = tmp6.item1;
                attributes = FSharpList<Tuple<string, string>>.Empty;
                subfunctions = FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Cons(PrnXMLRealExpr(item5), FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Cons(PrnXMLRealExpr(item4), FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Empty));
                return new MulElementFunc(attributes, subfunctions);
            }
            // Same two-child layout, with item1 as the dividend and item2 as the divisor. Nothing
            // here checks for a zero divisor.
            if (realExpr.IsRealDiv)  {
                RealExpr.RealDiv tmp7 = (RealExpr.RealDiv) realExpr;
                item4 = tmp7.item2;
                item5 = tmp7.item1;
                attributes = FSharpList<Tuple<string, string>>.Empty;
                subfunctions = FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Cons(PrnXMLRealExpr(item5), FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Cons(PrnXMLRealExpr(item4), FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Empty));
                return new DivElementFunc(attributes, subfunctions);
            }
            // Unary cases (derivative, sin, cos, log2, next, cont) each wrap exactly one
            // recursively printed operand and carry no attributes.
            if (realExpr.IsRealDrv) {
                RealExpr.RealDrv tmp8 = (RealExpr.RealDrv) realExpr;
                item4 = tmp8.item;
                attributes = FSharpList<Tuple<string, string>>.Empty;
                subfunctions = FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Cons(PrnXMLRealExpr(item4), FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Empty);
                return new DerElementFunc(attributes, subfunctions);
            }
            if (realExpr.IsRealSin) {
                RealExpr.RealSin tmp9 = (RealExpr.RealSin) realExpr;
                item4 = tmp9.item;
                attributes = FSharpList<Tuple<string, string>>.Empty;
                subfunctions = FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Cons(PrnXMLRealExpr(item4), FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Empty);
                return new RealSinXml(attributes, subfunctions);
            }
            if (realExpr.IsRealCos) {
                RealExpr.RealCos tmp10 = (RealExpr.RealCos) realExpr;
                item4 = tmp10.item;
                attributes = FSharpList<Tuple<string, string>>.Empty;
                subfunctions = FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Cons(PrnXMLRealExpr(item4), FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Empty);
                return new CosElementFunc(attributes, subfunctions);
            }
            // Takes two real operands and emits them in item1-then-item2 order, like the
            // arithmetic cases.
            if (realExpr.IsRealExp) {
                RealExpr.RealExp tmp11 = (RealExpr.RealExp) realExpr;
                item4 = tmp11.item2;
                item5 = tmp11.item1;
                attributes = FSharpList<Tuple<string, string>>.Empty;
                subfunctions = FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Cons(PrnXMLRealExpr(item5), FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Cons(PrnXMLRealExpr(item4), FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Empty));
                return new ExpElementFunc(attributes, subfunctions);
            }
            if (realExpr.IsRealLog2) {
                RealExpr.RealLog2 tmp12 = (RealExpr.RealLog2) realExpr;
                item4 = tmp12.item;
                attributes = FSharpList<Tuple<string, string>>.Empty;
                subfunctions = FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Cons(PrnXMLRealExpr(item4), FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Empty);
                return new LogElementFunc(attributes, subfunctions);
            }
            // If-then-else emits three children in this order: the boolean condition from item1,
            // the then-value from item2 (item5), and the else-value from item3 (item4).
            if (realExpr.IsRealIte) {
                RealExpr.RealIte tmp13 = (RealExpr.RealIte) realExpr;
                item4 = tmp13.item3;
                item5 = tmp13.item2;
                BoolExpr item6 = tmp13.item1;
                attributes = FSharpList<Tuple<string, string>>.Empty;
                subfunctions = FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Cons(PrnXMLBoolExpr(item6), FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Cons(PrnXMLRealExpr(item5), FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Cons(PrnXMLRealExpr(item4), FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Empty)));
                return new IteElementFunc(attributes, subfunctions);
            }
            // A case expression stores its arms in item1 and its default value in item2. The
            // default is emitted as the first child, ahead of the arms, even though it is the
            // case's later field.
            if (realExpr.IsRealCase) {
                RealExpr.RealCase tmp14 = (RealExpr.RealCase) realExpr;
                item4 = tmp14.item2;
                FSharpList<Tuple<BoolExpr, RealExpr>> item7 = tmp14.item1;
                attributes = FSharpList<Tuple<string, string>>.Empty;
                FSharpList<Tuple<string, string>> attributes2 = FSharpList<Tuple<string, string>>.Empty;
                // The default value is wrapped in its own attribute-less element, so it appears as
                // a nested element rather than a bare expression.
                FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> subfunctions2 = FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Cons(PrnXMLRealExpr(item4), FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Empty);
                CaseDefaultXml defaultCase = new CaseDefaultXml(attributes2, subfunctions2);
                // The arm list is not expanded here. It is handed, with the
                // CaseArmFormatter.Instance function, to CaseArmsXml, which holds the list and the
                // per-arm formatter. An empty arm list is passed through unchanged.
                FSharpFunc<Tuple<BoolExpr, RealExpr>, FSharpFunc<FSharpFunc<string, Unit>, Unit>> prnPair = CaseArmFormatter.Instance;
                // Child order is the default element first, then the arms element.
                subfunctions = FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Cons(defaultCase, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Cons(new CaseArmsXml(item7, prnPair), FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Empty));
                return new CaseXmlElement(attributes, subfunctions);
            }
            if (realExpr.IsRealNext) {
                RealExpr.RealNext tmp15 = (RealExpr.RealNext) realExpr;
                item4 = tmp15.item;
                attributes = FSharpList<Tuple<string, string>>.Empty;
                subfunctions = FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Cons(PrnXMLRealExpr(item4), FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Empty);
                return new NextXmlElement(attributes, subfunctions);
            }
            if (realExpr.IsRealCont) {
                RealExpr.RealCont tmp16 = (RealExpr.RealCont) realExpr;
                item4 = tmp16.item;
                attributes = FSharpList<Tuple<string, string>>.Empty;
                subfunctions = FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Cons(PrnXMLRealExpr(item4), FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Empty);
                return new ContXmlElement(attributes, subfunctions);
            }
            // An array access emits the array expression from item1 first, then the natural-number
            // index from item2. The index is not evaluated or bounds-checked here.
            if (realExpr.IsRealArrAcc) {
                RealExpr.RealArrAcc tmp17 = (RealExpr.RealArrAcc) realExpr;
                item2 = tmp17.item2;
                ArrExpr item8 = tmp17.item1;
                attributes = FSharpList<Tuple<string, string>>.Empty;
                subfunctions = FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Cons(PrnXMLArrExpr(item8), FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Cons(PrnXMLNatExpr(item2), FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Empty));
                return new ArrAccXmlElement(attributes, subfunctions);
            }
            // Reached by any case not matched above. The cast succeeds only for a tuple access;
            // any other case makes it throw InvalidCastException. A new RealExpr case therefore
            // needs its own branch before this point.
            RealExpr.RealTupAcc tmp18 = (RealExpr.RealTupAcc) realExpr;
            TupExpr item9 = tmp18.item1;
            int item10 = tmp18.item2;
            // The integer position is not printed directly. It goes through
            // StaticEvaluation.Int2BL and then BL2Lit, and the resulting text becomes the single
            // "pos" attribute.
            attributes = FSharpList<Tuple<string, string>>.Cons(new Tuple<string, string>("pos", BL2Lit(StaticEvaluation.Int2BL(item10))), FSharpList<Tuple<string, string>>.Empty);
            // The tuple expression is the only child; the position lives in the attribute rather
            // than in a child printer.
            subfunctions = FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Cons(PrnXMLTupExpr(item9), FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Empty);
            return new RealTupAccXml(attributes, subfunctions);
        }


        /// <summary>
        /// Prints one arm of a case expression as a group of two printers: a head element holding
        /// the condition t1, then the value t2 printed directly. The pair is wrapped in
        /// CaseBodyXml.
        /// </summary>
        public static FSharpFunc<FSharpFunc<string, Unit>, Unit> PrnXMLRealCase(BoolExpr t1, RealExpr t2) {
            FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> group;
            FSharpList<Tuple<string, string>> attributes = FSharpList<Tuple<string, string>>.Empty;
            // The condition is wrapped in an attribute-less head element, unlike the value, which
            // is added without a wrapper.
            FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> subfunctions2 = FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Cons(PrnXMLBoolExpr(t1), FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Empty);
            CaseHeadXml caseHead = new CaseHeadXml(attributes, subfunctions2);
            // Order matters: the head with the condition comes first, and the recursively printed
            // value second.
            group = FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Cons(caseHead, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Cons(PrnXMLRealExpr(t2), FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Empty));
            return new CaseBodyXml(group);
        }
        #endregion
    }
}
