/*
 * Builds XML printers for a compile context and for single actions. Each method returns a function
 * that takes a string callback and emits an element through it. PrnXMLContext wraps each name and
 * condition of the context in its own nested printer. It then gathers those printers, followed by
 * the three call lists, into one "compileContext" block. PrnXMLAction chooses a printer by the
 * action's union case, which sets the element name, an optional attribute and a fixed child order.
 * Both methods rely on PrnXMLElem or PrnXMLElemBlock and on the name, type and expression printers
 * of the same partial class.
 */
using System;
using Cyvenia.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Cyvenia.Systems {
  public static partial class AifPrinter {
    /// <summary>
    /// Builds the printer values only; the callback arrives when the caller applies the result, and
    /// the nested printers are then applied in the order fixed below.
    /// </summary>
    public static FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit> PrnXMLContext(Aif.CompileContext c) {
      // One empty attribute list is shared by every inner wrapper, so none of the wrapped field
      // elements built here carries attributes.
      FSharpList<Tuple<string, string>> noAttributes = FSharpList<Tuple<string, string>>.Empty;
      // Local helper that turns one printer into a one-element F# list, because each wrapper
      // constructor below takes a list of children.
      FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>> Single(FSharpFunc<FSharpFunc<string, Unit>, Unit> item) => FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Cons(item, FSharpList<FSharpFunc<FSharpFunc<string, Unit>, Unit>>.Empty);

      // Each of the eight fields is nested two levels deep: its printer sits inside an element
      // wrapper, which sits inside an outer wrapper, and every pair of wrapper types is different.
      FSharpFunc<FSharpFunc<string, Unit>, Unit> start = new IndentedSeries(Single(new StrategyElement(noAttributes, Single(PrnXMLQName(c.StartName)))));
      FSharpFunc<FSharpFunc<string, Unit>, Unit> prompt = new IndentedRun(Single(new PromptElement(noAttributes, Single(PrnXMLQName(c.PromptName)))));
      FSharpFunc<FSharpFunc<string, Unit>, Unit> abort = new IndentedSet(Single(new AbortElement(noAttributes, Single(PrnXMLQName(c.AbortName)))));
      FSharpFunc<FSharpFunc<string, Unit>, Unit> suspend = new IndentedSequence(Single(new SuspendElement(noAttributes, Single(PrnXMLQName(c.SuspendName)))));
      FSharpFunc<FSharpFunc<string, Unit>, Unit> strongAbort = new IndentedList(Single(new ElementData(noAttributes, Single(PrnXMLQName(c.StrongAbortName)))));
      // The last three fields are conditions, so they go through PrnXMLBoolExpr. The five before
      // them are names and use PrnXMLQName, so changing a field's kind means changing the printer
      // called here.
      FSharpFunc<FSharpFunc<string, Unit>, Unit> instant = new ConstraintBlock(Single(new ConstraintPrinter(noAttributes, Single(PrnXMLBoolExpr(c.InstantCondition)))));
      FSharpFunc<FSharpFunc<string, Unit>, Unit> instantDone = new AssumeBlock(Single(new AssumePrinter(noAttributes, Single(PrnXMLBoolExpr(c.InstantDoneCondition)))));
      FSharpFunc<FSharpFunc<string, Unit>, Unit> terminate = new IndentedBody(Single(new PropertyPrinter(noAttributes, Single(PrnXMLBoolExpr(c.TerminateCondition)))));

      // Array order sets the order of child elements in the output. The eight wrapped fields come
      // first, then the step and the done surface calls (both through PrnXMLSurfaceCalls), and
      // last the depth calls; reordering the array reorders the emitted XML.
      FSharpFunc<FSharpFunc<string, Unit>, Unit>[] children = new FSharpFunc<FSharpFunc<string, Unit>, Unit>[] {
        start,
        prompt,
        abort,
        suspend,
        strongAbort,
        instant,
        instantDone,
        terminate,
        PrnXMLSurfaceCalls(c.SurfaceCallsStepList),
        PrnXMLSurfaceCalls(c.SurfaceCallsDoneList),
        PrnXMLDepthCalls(c.DepthCallsList)
      };
      // ListModule.OfArray turns the array into the F# list that PrnXMLElemBlock takes. The
      // enclosing block element gets no attributes of its own.
      return Cyvenia.Core.Printer.PrnXMLElemBlock("compileContext", FSharpList<Tuple<string, string>>.Empty, ListModule.OfArray(children));
    }

    /// <summary>
    /// Checks the runtime union case with successive type tests, and the first case that matches
    /// returns. Each case reads its payload tuple and builds one element whose children are
    /// printers from the same class.
    /// </summary>
    public static FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit> PrnXMLAction(Cyvenia.Core.Actions.Action action) {
      if (action is Cyvenia.Core.Actions.Action.AssignNow) {
        // The payload holds (lhs, type, expr) as Item1 to Item3, but the element lists its
        // children as type, lhs, expr. Tuple order and output order therefore differ.
        Cyvenia.Core.Types.QType type = ((Cyvenia.Core.Actions.Action.AssignNow)action).item.Item2;
        Cyvenia.Core.Expressions.LhsExpr lhs = ((Cyvenia.Core.Actions.Action.AssignNow)action).item.Item1;
        Cyvenia.Core.Expressions.Expr expr = ((Cyvenia.Core.Actions.Action.AssignNow)action).item.Item3;

        // Example: an AssignNow becomes an "assign" element with the attribute type="now" and
        // three children in order: type, left-hand side, expression.
        return Printer.PrnXMLElem("assign", FSharpList<Tuple<string, string>>.Cons(new Tuple<string, string>("type", "now"), FSharpList<Tuple<string, string>>.Empty), FSharpList<FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Cons(AifPrinter.PrnXMLQType(type), FSharpList<FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Cons(AifPrinter.PrnXMLLhsExpr(lhs), FSharpList<FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Cons(AifPrinter.PrnXMLExpr(expr), FSharpList<FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Empty))));
      }
      // The four assignment cases share one element name and one child order; only the type
      // attribute changes: "now", "nxt", "flw" or "drv".
      if (action is Cyvenia.Core.Actions.Action.AssignNxt) {
        Cyvenia.Core.Types.QType type = ((Cyvenia.Core.Actions.Action.AssignNxt)action).item.Item2;
        Cyvenia.Core.Expressions.LhsExpr lhs = ((Cyvenia.Core.Actions.Action.AssignNxt)action).item.Item1;
        Cyvenia.Core.Expressions.Expr expr = ((Cyvenia.Core.Actions.Action.AssignNxt)action).item.Item3;

        return Printer.PrnXMLElem("assign", FSharpList<Tuple<string, string>>.Cons(new Tuple<string, string>("type", "nxt"), FSharpList<Tuple<string, string>>.Empty), FSharpList<FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Cons(AifPrinter.PrnXMLQType(type), FSharpList<FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Cons(AifPrinter.PrnXMLLhsExpr(lhs), FSharpList<FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Cons(AifPrinter.PrnXMLExpr(expr), FSharpList<FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Empty))));
      }
      // Same shape as AssignNow, with the type attribute set to "flw".
      if (action is Cyvenia.Core.Actions.Action.AssignFlw) {
        Cyvenia.Core.Types.QType type = ((Cyvenia.Core.Actions.Action.AssignFlw)action).item.Item2;
        Cyvenia.Core.Expressions.LhsExpr lhs = ((Cyvenia.Core.Actions.Action.AssignFlw)action).item.Item1;
        Cyvenia.Core.Expressions.Expr expr = ((Cyvenia.Core.Actions.Action.AssignFlw)action).item.Item3;

        return Printer.PrnXMLElem("assign", FSharpList<Tuple<string, string>>.Cons(new Tuple<string, string>("type", "flw"), FSharpList<Tuple<string, string>>.Empty), FSharpList<FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Cons(AifPrinter.PrnXMLQType(type), FSharpList<FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Cons(AifPrinter.PrnXMLLhsExpr(lhs), FSharpList<FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Cons(AifPrinter.PrnXMLExpr(expr), FSharpList<FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Empty))));
      }
      // Same shape again, with the type attribute set to "drv".
      if (action is Cyvenia.Core.Actions.Action.AssignDrv) {
        Cyvenia.Core.Types.QType type = ((Cyvenia.Core.Actions.Action.AssignDrv)action).item.Item2;
        Cyvenia.Core.Expressions.LhsExpr lhs = ((Cyvenia.Core.Actions.Action.AssignDrv)action).item.Item1;
        Cyvenia.Core.Expressions.Expr expr = ((Cyvenia.Core.Actions.Action.AssignDrv)action).item.Item3;

        return Printer.PrnXMLElem("assign", FSharpList<Tuple<string, string>>.Cons(new Tuple<string, string>("type", "drv"), FSharpList<Tuple<string, string>>.Empty), FSharpList<FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Cons(AifPrinter.PrnXMLQType(type), FSharpList<FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Cons(AifPrinter.PrnXMLLhsExpr(lhs), FSharpList<FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Cons(AifPrinter.PrnXMLExpr(expr), FSharpList<FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Empty))));
      }
      // Assert, Assume and Release all produce an element with no attributes whose children are
      // the name followed by the boolean expression. Only the element name tells them apart.
      if (action is Cyvenia.Core.Actions.Action.Assert) {
        Cyvenia.Core.Names.QName name = ((Cyvenia.Core.Actions.Action.Assert)action).item.Item1;
        Cyvenia.Core.Expressions.BoolExpr expr = ((Cyvenia.Core.Actions.Action.Assert)action).item.Item2;

        return Printer.PrnXMLElem("assert", FSharpList<Tuple<string, string>>.Empty, FSharpList<FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Cons(AifPrinter.PrnXMLQName(name), FSharpList<FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Cons(AifPrinter.PrnXMLBoolExpr(expr), FSharpList<FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Empty)));
      }
      // Same two-child shape as Assert, under the element name "assume".
      if (action is Cyvenia.Core.Actions.Action.Assume) {
        Cyvenia.Core.Names.QName name = ((Cyvenia.Core.Actions.Action.Assume)action).item.Item1;
        Cyvenia.Core.Expressions.BoolExpr expr = ((Cyvenia.Core.Actions.Action.Assume)action).item.Item2;

        return Printer.PrnXMLElem("assume", FSharpList<Tuple<string, string>>.Empty, FSharpList<FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Cons(AifPrinter.PrnXMLQName(name), FSharpList<FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Cons(AifPrinter.PrnXMLBoolExpr(expr), FSharpList<FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Empty)));
      }
      if (action is Cyvenia.Core.Actions.Action.Constrain) {
        Cyvenia.Core.Names.QName name = ((Cyvenia.Core.Actions.Action.Constrain)action).item.Item1;
        // The payload carries three flags between the name and the expression. They do not become
        // child elements; they are folded into a single attribute.
        Tuple<bool, bool, bool> strength = ((Cyvenia.Core.Actions.Action.Constrain)action).item.Item2;
        Cyvenia.Core.Expressions.BoolExpr expr = ((Cyvenia.Core.Actions.Action.Constrain)action).item.Item3;

        // ILimit2Lit receives the three flags in tuple order, and its string becomes the "pos"
        // attribute. The children follow the Assert shape: name, then boolean expression.
        return Printer.PrnXMLElem("constrain", FSharpList<Tuple<string, string>>.Cons(new Tuple<string, string>("pos", ILimit2Lit(strength.Item1, strength.Item2, strength.Item3)), FSharpList<Tuple<string, string>>.Empty), FSharpList<FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Cons(AifPrinter.PrnXMLQName(name), FSharpList<FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Cons(AifPrinter.PrnXMLBoolExpr(expr), FSharpList<FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Empty)));
      }
      // Same shape as Assert, under the element name "release".
      if (action is Cyvenia.Core.Actions.Action.Release) {
        Cyvenia.Core.Names.QName name = ((Cyvenia.Core.Actions.Action.Release)action).item.Item1;
        Cyvenia.Core.Expressions.BoolExpr expr = ((Cyvenia.Core.Actions.Action.Release)action).item.Item2;

        return Printer.PrnXMLElem("release", FSharpList<Tuple<string, string>>.Empty, FSharpList<FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Cons(AifPrinter.PrnXMLQName(name), FSharpList<FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Cons(AifPrinter.PrnXMLBoolExpr(expr), FSharpList<FSharpFunc<FSharpFunc<string, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>.Empty)));
      }
      // Reached when the action is none of the eight cases handled above, and also when it is
      // null, because an `is` test is false for null. Callers then get an InvalidCastException
      // rather than an empty printer.
      throw new InvalidCastException();
    }
  }
}
