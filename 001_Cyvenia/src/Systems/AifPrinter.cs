using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Cyvenia.Core;
using static Cyvenia.Core.Expressions;
using static Cyvenia.Core.Names;
using static Cyvenia.Core.Types;
using XmlPrinter = Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>;

namespace Cyvenia.Systems {

  public static partial class AifPrinter {

    /// <summary>
    /// Turns an integer expression into a composite XML printer: a function that takes a string
    /// sink and returns unit. It branches on the union tag, reads that case's fields and passes a
    /// typed printer an attribute list of name/value string pairs plus a list of child printers.
    /// Child printers are built here by recursive calls for subexpressions, and the children appear
    /// in the order listed in each array.
    /// </summary>
    public static FSharpFunc<FSharpFunc<string, Unit>, Unit> PrnXMLIntExpr(IntExpr intExpr) {
      if (intExpr.Tag == IntExpr.Tags.IntConst) {
        var intConst = (IntExpr.IntConst)intExpr;
        FSharpList<bool> i = intConst.item;
        // A constant has no children; its bit list is rendered through BL2Lit as the single "val"
        // attribute.
        return new IntConstXmlPrinter(ListModule.OfArray(new[] { new Tuple<string, string>("val", BL2Lit(i)) }), FSharpList<XmlPrinter>.Empty);
      }
      if (intExpr.Tag == IntExpr.Tags.IntOfNat) {
        var intOfNat = (IntExpr.IntOfNat)intExpr;
        NatExpr n = intOfNat.item;
        return new IntOfNatXmlPrinter(FSharpList<Tuple<string, string>>.Empty, ListModule.OfArray(new XmlPrinter[] { PrnXMLNatExpr(n) }));
      }
      if (intExpr.Tag == IntExpr.Tags.IntOfBtv) {
        var intOfBtv = (IntExpr.IntOfBtv)intExpr;
        BtvExpr btv = intOfBtv.item;
        return new IntOfBtvPrinter(FSharpList<Tuple<string, string>>.Empty, ListModule.OfArray(new XmlPrinter[] { PrnXMLBtvExpr(btv) }));
      }
      if (intExpr.Tag == IntExpr.Tags.IntSat) {
        var intSat = (IntExpr.IntSat)intExpr;
        IntExpr ie = intSat.item2;
        FSharpList<bool> l = intSat.item1;
        // Saturation carries its bit-list width as a "size" attribute, and the wrapped expression
        // is its only child.
        return new SatPrinter(ListModule.OfArray(new[] { new Tuple<string, string>("size", BL2Lit(l)) }), ListModule.OfArray(new XmlPrinter[] { PrnXMLIntExpr(ie) }));
      }
      if (intExpr.Tag == IntExpr.Tags.IntAdd) {
        var intAdd = (IntExpr.IntAdd)intExpr;
        IntExpr t1 = intAdd.item2;
        IntExpr t2 = intAdd.item1;
        // Children follow field order, item1 then item2, even though the locals are named t2 and
        // t1. Swapping the array entries would reverse the operands in the output. The same
        // applies to subtraction, multiplication, division and modulo below.
        return new AddPrinter(FSharpList<Tuple<string, string>>.Empty, ListModule.OfArray(new XmlPrinter[] { PrnXMLIntExpr(t2), PrnXMLIntExpr(t1) }));
      }
      if (intExpr.Tag == IntExpr.Tags.IntSub) {
        var intSub = (IntExpr.IntSub)intExpr;
        IntExpr t11 = intSub.item2;
        IntExpr t21 = intSub.item1;
        return new SubPrinter(FSharpList<Tuple<string, string>>.Empty, ListModule.OfArray(new XmlPrinter[] { PrnXMLIntExpr(t21), PrnXMLIntExpr(t11) }));
      }
      if (intExpr.Tag == IntExpr.Tags.IntMul) {
        var intMul = (IntExpr.IntMul)intExpr;
        IntExpr t12 = intMul.item2;
        IntExpr t22 = intMul.item1;
        return new MulPrinter(FSharpList<Tuple<string, string>>.Empty, ListModule.OfArray(new XmlPrinter[] { PrnXMLIntExpr(t22), PrnXMLIntExpr(t12) }));
      }
      if (intExpr.Tag == IntExpr.Tags.IntDiv) {
        var intDiv = (IntExpr.IntDiv)intExpr;
        IntExpr t13 = intDiv.item2;
        IntExpr t23 = intDiv.item1;
        return new DivPrinter(FSharpList<Tuple<string, string>>.Empty, ListModule.OfArray(new XmlPrinter[] { PrnXMLIntExpr(t23), PrnXMLIntExpr(t13) }));
      }
      if (intExpr.Tag == IntExpr.Tags.IntMod) {
        var intMod = (IntExpr.IntMod)intExpr;
        IntExpr t14 = intMod.item2;
        IntExpr t24 = intMod.item1;
        return new ModPrinter(FSharpList<Tuple<string, string>>.Empty, ListModule.OfArray(new XmlPrinter[] { PrnXMLIntExpr(t24), PrnXMLIntExpr(t14) }));
      }
      if (intExpr.Tag == IntExpr.Tags.IntIte) {
        var intIte = (IntExpr.IntIte)intExpr;
        IntExpr t2 = intIte.item3;
        IntExpr t1 = intIte.item2;
        BoolExpr c = intIte.item1;
        // Children are the condition, then item2, then item3, so the XML keeps condition,
        // then-branch and else-branch in order.
        return new ItePrinter(FSharpList<Tuple<string, string>>.Empty, ListModule.OfArray(new XmlPrinter[] { PrnXMLBoolExpr(c), PrnXMLIntExpr(t1), PrnXMLIntExpr(t2) }));
      }
      if (intExpr.Tag == IntExpr.Tags.IntCase) {
        var intCase = (IntExpr.IntCase)intExpr;
        IntExpr e = intCase.item2;
        FSharpList<Tuple<BoolExpr, IntExpr>> sel = intCase.item1;
        // The default value is wrapped in its own element and placed before the selector list.
        // AppPrinter3 pairs the (condition, value) list with IntCasePrinter.Shared to print the
        // selections.
        return new CasePrinter(FSharpList<Tuple<string, string>>.Empty, ListModule.OfArray(new XmlPrinter[] { new DefaultPrinter(FSharpList<Tuple<string, string>>.Empty, ListModule.OfArray(new XmlPrinter[] { PrnXMLIntExpr(e) })), new AppPrinter3(sel, IntCasePrinter.Shared) }));
      }
      if (intExpr.Tag == IntExpr.Tags.IntNext) {
        var intNext = (IntExpr.IntNext)intExpr;
        IntExpr e = intNext.item;
        return new NextPrinter(FSharpList<Tuple<string, string>>.Empty, ListModule.OfArray(new XmlPrinter[] { PrnXMLIntExpr(e) }));
      }
      if (intExpr.Tag == IntExpr.Tags.IntCont) {
        var intCont = (IntExpr.IntCont)intExpr;
        IntExpr e = intCont.item;
        return new ContPrinter(FSharpList<Tuple<string, string>>.Empty, ListModule.OfArray(new XmlPrinter[] { PrnXMLIntExpr(e) }));
      }
      if (intExpr.Tag == IntExpr.Tags.IntArrAcc) {
        var intArrAcc = (IntExpr.IntArrAcc)intExpr;
        NatExpr idx = intArrAcc.item2;
        ArrExpr arr = intArrAcc.item1;
        // The array expression is printed before the natural-number index.
        return new ArrAccPrinter(FSharpList<Tuple<string, string>>.Empty, ListModule.OfArray(new XmlPrinter[] { PrnXMLArrExpr(arr), PrnXMLNatExpr(idx) }));
      }
      if (intExpr.Tag == IntExpr.Tags.IntTupAcc) {
        var intTupAcc = (IntExpr.IntTupAcc)intExpr;
        TupExpr te = intTupAcc.item1;
        int pos = intTupAcc.item2;
        // The tuple position is an int, so it is first turned into a bit list with Int2BL and then
        // into the "pos" literal with BL2Lit.
        return new TupAccPrinter(ListModule.OfArray(new[] { new Tuple<string, string>("pos", BL2Lit(StaticEvaluation.Int2BL(pos))) }), ListModule.OfArray(new XmlPrinter[] { PrnXMLTupExpr(te) }));
      }
      // Every tag not matched above is treated as a variable. The cast throws InvalidCastException
      // if another tag reaches this point, so a new union case must get its own branch before this
      // line.
      var intVar = (IntExpr.IntVar)intExpr;
      QName v = intVar.item1;
      FSharpOption<FSharpList<bool>> slc = intVar.item2;
      // The variable's name is printed first, then a Qint type built from the optional slice bits,
      // so the variable's slice information is emitted as part of its type.
      return new VarXmlPrinter(FSharpList<Tuple<string, string>>.Empty, ListModule.OfArray(new XmlPrinter[] { PrnXMLQName(v), PrnXMLQType(QType.NewQint(slc)) }));
    }

    /// <summary>
    /// Prints one case selection: the condition wrapped in an If element, followed by the value as
    /// a sibling. PrintListFunc runs the two printers in sequence, with no enclosing element of its
    /// own.
    /// </summary>
    public static FSharpFunc<FSharpFunc<string, Unit>, Unit> PrnXMLIntCase(BoolExpr t1, IntExpr t2) {
      return new PrintListFunc(ListModule.OfArray(new XmlPrinter[] { new IfPrinter(FSharpList<Tuple<string, string>>.Empty, ListModule.OfArray(new XmlPrinter[] { PrnXMLBoolExpr(t1) })), PrnXMLIntExpr(t2) }));
    }
  }
}
