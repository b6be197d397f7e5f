/*
 * Wraps PropLogic operations as F# function objects so they can be passed to F# library calls such
 * as SetModule.Map, or to code that takes a writer callback. Three kinds recur. Singletons with no
 * state map a BoolExpr, or a set of them, to a string, an int or a CanonicalRMNF result. Writer
 * objects capture diagram data in fields when built and render it as DOT only when Invoke receives
 * a stream. Curried wrappers apply a held function to the first argument and wrap the partial
 * result, so the second argument passes straight through; Invoke methods typed Unit return null,
 * the .NET form of the F# unit value.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.IO;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

using Cyvenia.Core;
using Cyvenia.Analysis;
using BoolExpr = Cyvenia.Core.Expressions.BoolExpr;
using QName = Cyvenia.Core.Names.QName;
using QType = Cyvenia.Core.Types.QType;

namespace Cyvenia.TeachingTools
{
  public static partial class PropLogic
  {
    internal sealed partial class CurriedStringAction : FSharpFunc<string, FSharpFunc<string, Unit>>
    {
      /// <summary>
      /// Feeds the first string to InnerFunc right away and wraps the one-argument action it
      /// returns in StringUnitRelaySecond. A call with two strings therefore reaches InnerFunc in
      /// the same order, but InnerFunc runs at this first step, not when the second string arrives.
      /// </summary>
      public override FSharpFunc<string, Unit> Invoke(string arg10)
      {
        var inner = this.InnerFunc.Invoke(arg10);
        return new PropLogic.StringUnitRelaySecond(inner);
      }
    }
    /// <summary>
    /// Adapts PropLogic.CanonicalRMNF to an F# function value whose result is a set of sets of
    /// BoolExpr; the class has no fields, so the one shared CanonicalRmnfInstance serves every
    /// caller.
    /// </summary>
    [Serializable]
    internal sealed class CanonicalRmnfFunction : FSharpFunc<BoolExpr, FSharpSet<FSharpSet<BoolExpr>>>
    {
      internal static readonly PropLogic.CanonicalRmnfFunction CanonicalRmnfInstance = new PropLogic.CanonicalRmnfFunction();

      [DebuggerNonUserCode]
      internal CanonicalRmnfFunction()
      {
      }
      public override FSharpSet<FSharpSet<BoolExpr>> Invoke(BoolExpr phi)
      {
        return PropLogic.CanonicalRMNF(phi);
      }
    }
    /// <summary>
    /// Captures the FDD node list, node map and false-leaf flag when built, so DOT output can be
    /// produced later once a stream exists; the fields are public, and any change made before
    /// Invoke runs is what gets drawn.
    /// </summary>
    [Serializable]
    internal sealed class FddDotWriter : FSharpFunc<StreamWriter, Unit>
    {
      public bool showFalseFddLeaf;

      /// <summary>
      /// Keys are triples of a BoolExpr and two ints, mapped to ints; the map is passed to FDD2Dot
      /// unchanged.
      /// </summary>
      public FSharpMap<Tuple<BoolExpr, int, int>, int> fddMap;

      public FSharpList<int> fddL;

      [DebuggerNonUserCode]
      internal FddDotWriter(bool showFalseFddLeaf, FSharpMap<Tuple<BoolExpr, int, int>, int> fddMap, FSharpList<int> fddL)
      {
        this.showFalseFddLeaf = showFalseFddLeaf;
        this.fddMap = fddMap;
        this.fddL = fddL;
      }

      /// <summary>
      /// The argument order for FDD2Dot (stream, flag, list, map) differs from the constructor's
      /// (flag, map, list), so keep the two in step when editing. Returns null, the F# unit value,
      /// after writing.
      /// </summary>
      public override Unit Invoke(StreamWriter arg00)
      {
        PropLogic.FDD2Dot(arg00, this.showFalseFddLeaf, this.fddL, this.fddMap);
        return null;
      }
    }
    /// <summary>
    /// Passes the int straight to InnerAction and returns its result; StringIntActionCurry builds
    /// one of these as its second stage.
    /// </summary>
    [Serializable]
    internal sealed class IntActionWrapper : FSharpFunc<int, Unit>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, Unit> InnerAction;

      [DebuggerNonUserCode]
      internal IntActionWrapper(FSharpFunc<int, Unit> InnerAction)
      {
        this.InnerAction = InnerAction;
      }

      public override Unit Invoke(int arg20)
      {
        return this.InnerAction.Invoke(arg20);
      }
    }
    [Serializable]
    internal sealed class StringIntActionCurry : FSharpFunc<string, FSharpFunc<int, Unit>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<string, FSharpFunc<int, Unit>> InnerFunc;

      [DebuggerNonUserCode]
      internal StringIntActionCurry(FSharpFunc<string, FSharpFunc<int, Unit>> InnerFunc)
      {
        this.InnerFunc = InnerFunc;
      }

      /// <summary>
      /// Applies InnerFunc to the string at once and wraps the int action it returns, so a call
      /// with "x" then 3 runs InnerFunc("x") first and the wrapper with 3 second.
      /// </summary>
      public override FSharpFunc<int, Unit> Invoke(string arg10)
      {
        var inner = this.InnerFunc.Invoke(arg10);
        return new PropLogic.IntActionWrapper(inner);
      }
    }
    [Serializable]
    internal sealed partial class BoolExprLabelFunction : FSharpFunc<BoolExpr, string>
    {
      /// <summary>
      /// Shared labelling function that BoolSetFormatter maps over each member of a set.
      /// </summary>
      internal static readonly PropLogic.BoolExprLabelFunction BoolExprLabelInstance = new PropLogic.BoolExprLabelFunction();

      [DebuggerNonUserCode]
      internal BoolExprLabelFunction()
      {
      }
    }
    [Serializable]
    internal sealed class BoolSetFormatter : FSharpFunc<FSharpSet<BoolExpr>, string>
    {
      internal static readonly PropLogic.BoolSetFormatter BoolSetFormatterInstance = new PropLogic.BoolSetFormatter();

      [DebuggerNonUserCode]
      internal BoolSetFormatter()
      {
      }

      /// <summary>
      /// Labels every member, joins the labels with commas and adds braces: labels a and b give
      /// {a,b}, an empty set gives {}. SetModule.Map builds a new set, so labels come out in sorted
      /// string order and two members with the same label appear only once.
      /// </summary>
      public override string Invoke(FSharpSet<BoolExpr> vs)
      {
        return "{" + string.Join(",", SetModule.Map(PropLogic.BoolExprLabelFunction.BoolExprLabelInstance, vs)) + "}";
      }
    }
    [Serializable]
    internal sealed class StringActionForwarder : FSharpFunc<string, Unit>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<string, Unit> InnerAction;

      [DebuggerNonUserCode]
      internal StringActionForwarder(FSharpFunc<string, Unit> InnerAction)
      {
        this.InnerAction = InnerAction;
      }

      /// <summary>
      /// Forwards the string unchanged; it is the second stage built by IntStringActionCurry.
      /// </summary>
      public override Unit Invoke(string arg20)
      {
        return this.InnerAction.Invoke(arg20);
      }
    }
    [Serializable]
    internal sealed class IntStringActionCurry : FSharpFunc<int, FSharpFunc<string, Unit>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, FSharpFunc<string, Unit>> InnerFunc;

      [DebuggerNonUserCode]
      internal IntStringActionCurry(FSharpFunc<int, FSharpFunc<string, Unit>> InnerFunc)
      {
        this.InnerFunc = InnerFunc;
      }

      public override FSharpFunc<string, Unit> Invoke(int arg10)
      {
        // Runs InnerFunc on the int immediately and wraps the string action it returns, so the
        // string argument is handled by that returned action.
        var inner = this.InnerFunc.Invoke(arg10);
        return new PropLogic.StringActionForwarder(inner);
      }
    }
    [Serializable]
    internal sealed class BoolExprToBddIndex : FSharpFunc<BoolExpr, int>
    {
      /// <summary>
      /// Has no fields, so one shared instance is enough.
      /// </summary>
      internal static readonly PropLogic.BoolExprToBddIndex BoolExprToBddIndexInstance = new PropLogic.BoolExprToBddIndex();

      [DebuggerNonUserCode]
      internal BoolExprToBddIndex()
      {
      }

      public override int Invoke(BoolExpr e)
      {
        // Returns the int that BDD.BoolExpr2Bdd produces; BddListDotWriter and SingleBddDotWriter
        // hold ints of this kind.
        return BDD.BoolExpr2Bdd(e);
      }
    }
    /// <summary>
    /// Same shape as FddDotWriter and also renders through FDD2Dot, with the ZDD list and map in
    /// the positions the FDD data takes there.
    /// </summary>
    [Serializable]
    internal sealed class ZddDotWriter : FSharpFunc<StreamWriter, Unit>
    {
      public bool showFalseZddLeaf;

      public FSharpMap<Tuple<BoolExpr, int, int>, int> zddMap;

      public FSharpList<int> zddL;

      [DebuggerNonUserCode]
      internal ZddDotWriter(bool showFalseZddLeaf, FSharpMap<Tuple<BoolExpr, int, int>, int> zddMap, FSharpList<int> zddL)
      {
        this.showFalseZddLeaf = showFalseZddLeaf;
        this.zddMap = zddMap;
        this.zddL = zddL;
      }

      public override Unit Invoke(StreamWriter arg00)
      {
        PropLogic.FDD2Dot(arg00, this.showFalseZddLeaf, this.zddL, this.zddMap);
        return null;
      }
    }
    [Serializable]
    internal sealed class IntActionRebinder : FSharpFunc<int, Unit>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, Unit> InnerAction;

      [DebuggerNonUserCode]
      internal IntActionRebinder(FSharpFunc<int, Unit> InnerAction)
      {
        this.InnerAction = InnerAction;
      }

      public override Unit Invoke(int arg20)
      {
        // Forwards the int unchanged; StringIntActionCurryAlt creates one per string it receives.
        return this.InnerAction.Invoke(arg20);
      }
    }
    [Serializable]
    internal sealed class StringIntActionCurryAlt : FSharpFunc<string, FSharpFunc<int, Unit>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<string, FSharpFunc<int, Unit>> InnerFunc;

      [DebuggerNonUserCode]
      internal StringIntActionCurryAlt(FSharpFunc<string, FSharpFunc<int, Unit>> InnerFunc)
      {
        this.InnerFunc = InnerFunc;
      }

      public override FSharpFunc<int, Unit> Invoke(string arg10)
      {
        // Evaluates InnerFunc on the string before the int is known and wraps the resulting action
        // in IntActionRebinder.
        var inner = this.InnerFunc.Invoke(arg10);
        return new PropLogic.IntActionRebinder(inner);
      }
    }
    [Serializable]
    internal sealed partial class BoolExprTextFunction : FSharpFunc<BoolExpr, string>
    {
      /// <summary>
      /// Shared text function that BoolSetTextFormatter maps over set members.
      /// </summary>
      internal static readonly PropLogic.BoolExprTextFunction BoolExprTextInstance = new PropLogic.BoolExprTextFunction();

      [DebuggerNonUserCode]
      internal BoolExprTextFunction()
      {
      }
    }
    [Serializable]
    internal sealed class BoolSetTextFormatter : FSharpFunc<FSharpSet<BoolExpr>, string>
    {
      internal static readonly PropLogic.BoolSetTextFormatter BoolSetTextInstance = new PropLogic.BoolSetTextFormatter();

      [DebuggerNonUserCode]
      internal BoolSetTextFormatter()
      {
      }

      public override string Invoke(FSharpSet<BoolExpr> vs)
      {
        // Works like BoolSetFormatter but uses the text function, so an empty set gives {}.
        // Members whose texts match collapse into one entry, because the mapped result is itself a
        // set.
        return "{" + string.Join(",", SetModule.Map(PropLogic.BoolExprTextFunction.BoolExprTextInstance, vs)) + "}";
      }
    }
    [Serializable]
    internal sealed class StringActionRelay : FSharpFunc<string, Unit>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<string, Unit> InnerAction;

      [DebuggerNonUserCode]
      internal StringActionRelay(FSharpFunc<string, Unit> InnerAction)
      {
        this.InnerAction = InnerAction;
      }

      public override Unit Invoke(string arg20)
      {
        // Passes the string through to InnerAction; built by IntStringActionCurryAlt.
        return this.InnerAction.Invoke(arg20);
      }
    }
    [Serializable]
    internal sealed class IntStringActionCurryAlt : FSharpFunc<int, FSharpFunc<string, Unit>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, FSharpFunc<string, Unit>> InnerFunc;

      [DebuggerNonUserCode]
      internal IntStringActionCurryAlt(FSharpFunc<int, FSharpFunc<string, Unit>> InnerFunc)
      {
        this.InnerFunc = InnerFunc;
      }

      public override FSharpFunc<string, Unit> Invoke(int arg10)
      {
        // Calls InnerFunc with the int at once; only the returned action waits for the string.
        var inner = this.InnerFunc.Invoke(arg10);
        return new PropLogic.StringActionRelay(inner);
      }
    }
    [Serializable]
    internal sealed class BoolExprBddIndexer : FSharpFunc<BoolExpr, int>
    {
      /// <summary>
      /// Stateless, so callers share this instance.
      /// </summary>
      internal static readonly PropLogic.BoolExprBddIndexer BoolExprBddIndexerInstance = new PropLogic.BoolExprBddIndexer();

      [DebuggerNonUserCode]
      internal BoolExprBddIndexer()
      {
      }

      public override int Invoke(BoolExpr e)
      {
        // Delegates to BDD.BoolExpr2Bdd and returns its int result unchanged.
        return BDD.BoolExpr2Bdd(e);
      }
    }
    /// <summary>
    /// Holds a list of BDD ints and the false-leaf flag until a stream is supplied.
    /// </summary>
    [Serializable]
    internal sealed class BddListDotWriter : FSharpFunc<StreamWriter, Unit>
    {
      public bool showFalseBddLeaf;

      public FSharpList<int> bddL;

      [DebuggerNonUserCode]
      internal BddListDotWriter(bool showFalseBddLeaf, FSharpList<int> bddL)
      {
        this.showFalseBddLeaf = showFalseBddLeaf;
        this.bddL = bddL;
      }

      public override Unit Invoke(StreamWriter arg00)
      {
        // A StreamWriter is a TextWriter, so the stream is passed as is. The second argument to
        // WriteBddList2DotFile is fixed at false here; only the first comes from showFalseBddLeaf.
        TextWriter outStr = arg00;
        BDD.WriteBddList2DotFile(this.showFalseBddLeaf, false, this.bddL, outStr);
        return null;
      }
    }
    /// <summary>
    /// Keeps the graph until Invoke supplies a stream, then hands both to
    /// SatSolver.ShannonGraph2Dot.
    /// </summary>
    [Serializable]
    internal sealed class ShannonGraphDotWriter : FSharpFunc<StreamWriter, Unit>
    {
      public SatSolver.ShannonGraph phiSHG;

      [DebuggerNonUserCode]
      internal ShannonGraphDotWriter(SatSolver.ShannonGraph phiSHG)
      {
        this.phiSHG = phiSHG;
      }

      public override Unit Invoke(StreamWriter arg00)
      {
        // Returns null as the unit value after writing.
        SatSolver.ShannonGraph2Dot(arg00, this.phiSHG);
        return null;
      }
    }
    [Serializable]
    internal sealed class SequentProofDotWriter : FSharpFunc<StreamWriter, Unit>
    {
      /// <summary>
      /// Proof tree rendered by SequentProofTree2Dot once a stream arrives.
      /// </summary>
      public PropLogic.SequentProofTree proof;

      [DebuggerNonUserCode]
      internal SequentProofDotWriter(PropLogic.SequentProofTree proof)
      {
        this.proof = proof;
      }

      public override Unit Invoke(StreamWriter arg00)
      {
        PropLogic.SequentProofTree2Dot(arg00, this.proof);
        return null;
      }
    }
    [Serializable]
    internal sealed class BoolExprLatexFunction : FSharpFunc<BoolExpr, string>
    {
      internal static readonly PropLogic.BoolExprLatexFunction BoolExprLatexInstance = new PropLogic.BoolExprLatexFunction();

      [DebuggerNonUserCode]
      internal BoolExprLatexFunction()
      {
      }

      public override string Invoke(BoolExpr e)
      {
        // Delegates to Expressions.BoolExpr2Latex; BoolSetLatexFormatter maps this instance over
        // set members.
        return Expressions.BoolExpr2Latex(e);
      }
    }
    [Serializable]
    internal sealed class BoolSetLatexFormatter : FSharpFunc<FSharpSet<BoolExpr>, string>
    {
      internal static readonly PropLogic.BoolSetLatexFormatter BoolSetLatexInstance = new PropLogic.BoolSetLatexFormatter();

      [DebuggerNonUserCode]
      internal BoolSetLatexFormatter()
      {
      }

      public override string Invoke(FSharpSet<BoolExpr> c)
      {
        // The braces are escaped as \{ and \} because bare braces group in LaTeX and would not
        // print. An empty set therefore gives \{\}, and members whose LaTeX strings match appear
        // once, in sorted order.
        return "\\{" + string.Join(",", SetModule.Map(PropLogic.BoolExprLatexFunction.BoolExprLatexInstance, c)) + "\\}";
      }
    }
    [Serializable]
    internal sealed class StringActionDelegate : FSharpFunc<string, Unit>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<string, Unit> InnerAction;

      [DebuggerNonUserCode]
      internal StringActionDelegate(FSharpFunc<string, Unit> InnerAction)
      {
        this.InnerAction = InnerAction;
      }

      public override Unit Invoke(string arg20)
      {
        // Forwards the string unchanged; StringPairCurry builds one per first string.
        return this.InnerAction.Invoke(arg20);
      }
    }
    [Serializable]
    internal sealed class StringPairCurry : FSharpFunc<string, FSharpFunc<string, Unit>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<string, FSharpFunc<string, Unit>> InnerFunc;

      [DebuggerNonUserCode]
      internal StringPairCurry(FSharpFunc<string, FSharpFunc<string, Unit>> InnerFunc)
      {
        this.InnerFunc = InnerFunc;
      }

      public override FSharpFunc<string, Unit> Invoke(string arg10)
      {
        // Applies InnerFunc to the first string immediately, so its side effects happen before the
        // second string is supplied.
        var inner = this.InnerFunc.Invoke(arg10);
        return new PropLogic.StringActionDelegate(inner);
      }
    }
    [Serializable]
    internal sealed class StringActionInvoker : FSharpFunc<string, Unit>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<string, Unit> InnerAction;

      [DebuggerNonUserCode]
      internal StringActionInvoker(FSharpFunc<string, Unit> InnerAction)
      {
        this.InnerAction = InnerAction;
      }

      public override Unit Invoke(string arg20)
      {
        // Forwards the string unchanged; built by StringPairCurryAlt.
        return this.InnerAction.Invoke(arg20);
      }
    }
    [Serializable]
    internal sealed class StringPairCurryAlt : FSharpFunc<string, FSharpFunc<string, Unit>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<string, FSharpFunc<string, Unit>> InnerFunc;

      [DebuggerNonUserCode]
      internal StringPairCurryAlt(FSharpFunc<string, FSharpFunc<string, Unit>> InnerFunc)
      {
        this.InnerFunc = InnerFunc;
      }

      public override FSharpFunc<string, Unit> Invoke(string arg10)
      {
        // Same two-step pattern as StringPairCurry, with StringActionInvoker as the second stage.
        var inner = this.InnerFunc.Invoke(arg10);
        return new PropLogic.StringActionInvoker(inner);
      }
    }
    [Serializable]
    internal sealed class ConsoleStringPrinter : FSharpFunc<string, Unit>
    {
      internal static readonly PropLogic.ConsoleStringPrinter ConsoleStringPrinterInstance = new PropLogic.ConsoleStringPrinter();

      [DebuggerNonUserCode]
      internal ConsoleStringPrinter()
      {
      }

      public override Unit Invoke(string s)
      {
        // Prints through F# printf with the %s format to Console.Out, so the string is written as
        // is, with no trailing newline; a new format object is built on every call.
        var format = new PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit, string>("%s");
        return PrintfModule.PrintFormatToTextWriter(Console.Out, format).Invoke(s);
      }
    }
    [Serializable]
    internal sealed class QNameToBoolVar : FSharpFunc<Tuple<QName, QType>, BoolExpr>
    {
      internal static readonly PropLogic.QNameToBoolVar QNameToBoolVarInstance = new PropLogic.QNameToBoolVar();

      [DebuggerNonUserCode]
      internal QNameToBoolVar()
      {
      }

      /// <summary>
      /// Only the QName decides the result. Two pairs with the same name but different types give
      /// equal BoolVar expressions, so the type cannot tell such variables apart.
      /// </summary>
      public override BoolExpr Invoke(Tuple<QName, QType> tupledArg)
      {
        var qn = tupledArg.Item1;
        var qt = tupledArg.Item2;
        return BoolExpr.NewBoolVar(qn);
      }
    }
    [Serializable]
    internal sealed class QNameToBoolVarCopy : FSharpFunc<Tuple<QName, QType>, BoolExpr>
    {
      internal static readonly PropLogic.QNameToBoolVarCopy QNameToBoolVarCopyInstance = new PropLogic.QNameToBoolVarCopy();

      [DebuggerNonUserCode]
      internal QNameToBoolVarCopy()
      {
      }

      /// <summary>
      /// Builds the same BoolVar from the name as QNameToBoolVar; the type again plays no part.
      /// </summary>
      public override BoolExpr Invoke(Tuple<QName, QType> tupledArg)
      {
        var qn = tupledArg.Item1;
        var qt = tupledArg.Item2;
        return BoolExpr.NewBoolVar(qn);
      }
    }
    /// <summary>
    /// Takes a TextWriter rather than a StreamWriter, so TextWriterActionAdapter or
    /// TextWriterActionBridge can wrap it wherever a StreamWriter callback is expected.
    /// </summary>
    [Serializable]
    internal sealed class SingleBddDotWriter : FSharpFunc<TextWriter, Unit>
    {
      public bool showFalseLeaf;

      public int bddAdr;

      [DebuggerNonUserCode]
      internal SingleBddDotWriter(bool showFalseLeaf, int bddAdr)
      {
        this.showFalseLeaf = showFalseLeaf;
        this.bddAdr = bddAdr;
      }

      public override Unit Invoke(TextWriter outStr)
      {
        // Wraps the single address in a one-element list so the list writer can draw it; the
        // false-leaf flag comes from the field, and the second flag is fixed at false.
        BDD.WriteBddList2DotFile(this.showFalseLeaf, false, ListModule.OfArray(new[] { this.bddAdr }), outStr);
        return null;
      }
    }
    [Serializable]
    internal sealed class TextWriterActionAdapter : FSharpFunc<StreamWriter, Unit>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<TextWriter, Unit> InnerAction;

      [DebuggerNonUserCode]
      internal TextWriterActionAdapter(FSharpFunc<TextWriter, Unit> InnerAction)
      {
        this.InnerAction = InnerAction;
      }

      /// <summary>
      /// The StreamWriter is a TextWriter, so it passes through unchanged; this only narrows the
      /// parameter type callers see.
      /// </summary>
      public override Unit Invoke(StreamWriter arg10)
      {
        return this.InnerAction.Invoke(arg10);
      }
    }
    [Serializable]
    internal sealed class TextWriterActionBridge : FSharpFunc<StreamWriter, Unit>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<TextWriter, Unit> InnerAction;

      [DebuggerNonUserCode]
      internal TextWriterActionBridge(FSharpFunc<TextWriter, Unit> InnerAction)
      {
        this.InnerAction = InnerAction;
      }

      public override Unit Invoke(StreamWriter arg10)
      {
        // Identical forwarding to TextWriterActionAdapter: the stream reaches InnerAction
        // unchanged.
        return this.InnerAction.Invoke(arg10);
      }
    }
    [Serializable]
    internal sealed partial class TextWriterActionHolder : FSharpFunc<StreamWriter, Unit>
    {
      /// <summary>
      /// TextWriter callback that is stored at construction and held for a StreamWriter-typed
      /// caller.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<TextWriter, Unit> Callback;

      [DebuggerNonUserCode]
      internal TextWriterActionHolder(FSharpFunc<TextWriter, Unit> Callback)
      {
        this.Callback = Callback;
      }
    }
  }
}
