/*
 * Supplies the function objects that ModelCheckingInduction hands to F# higher-order functions,
 * each a subclass of FSharpFunc whose Invoke does the work. Some apply one helper to their
 * argument: StripPathNextWrapper, extractGuard, cube2Str, clause2Str, BEnc.BoolExpr2Bdd, or a
 * lookup in BEnc.BoolExpr2Index. The others wrap a curried action held in InnerFunc. On each
 * Invoke they apply it to one argument and wrap the returned function in the next smaller wrapper,
 * until a Unit-returning forwarder makes the last call. The classes without fields keep one shared
 * object in a static Instance field, while PathPartitionTypeFunc builds a BoolTupleMkvFunc<T> for
 * whatever T a caller asks for.
 */
using Microsoft.FSharp.Core;

namespace Cyvenia.TeachingTools
{
  using System;
  using System.Globalization;
  using Microsoft.FSharp.Collections;
  using static Cyvenia.Core.Expressions;
  using BEnc = Cyvenia.Analysis.BDD;

  public static partial class ModelCheckingInduction
  {
    internal sealed partial class PathPartitionTypeFunc : FSharpTypeFunc
    {
      /// <summary>
      /// Builds a new BoolTupleMkvFunc&lt;T&gt; on every call and passes this type function to it,
      /// so the caller's choice of T fixes the type of the pair's second component.
      /// </summary>
      public override object Specialize<T>()
      {
        return new BoolTupleMkvFunc<T>(this);
      }

      /// <summary>
      /// The one shared type-function object. Specialize creates closures from it, so it needs no
      /// per-use state.
      /// </summary>
      internal static readonly PathPartitionTypeFunc Instance = new PathPartitionTypeFunc();
    }

    [Serializable]
    internal sealed class BoolTupleMkvFunc<T> : FSharpFunc<Tuple<BoolExpr, T>, Tuple<BoolExpr, T>>
    {
      /// <summary>
      /// Set once by the constructor to the type function that created this closure.
      /// </summary>
      public PathPartitionTypeFunc TypeFunc;

      internal BoolTupleMkvFunc(PathPartitionTypeFunc typeFunc)
      {
        TypeFunc = typeFunc;
      }

      /// <summary>
      /// Passes the whole (BoolExpr, T) pair to StripPathNextWrapper&lt;T&gt; and returns its
      /// result as is, so the second component keeps its type T.
      /// </summary>
      public override Tuple<BoolExpr, T> Invoke(Tuple<BoolExpr, T> tupledArg)
      {
        return StripPathNextWrapper<T>(tupledArg);
      }
    }

    [Serializable]
    internal sealed class MkvBoolToExprFunc : FSharpFunc<Tuple<BoolExpr, bool>, BoolExpr>
    {
      internal MkvBoolToExprFunc()
      {
      }

      /// <summary>
      /// Composes two helpers: StripPathNextWrapper&lt;bool&gt; rewrites the pair, then
      /// extractGuard reduces the rewritten pair to a single BoolExpr.
      /// </summary>
      public override BoolExpr Invoke(Tuple<BoolExpr, bool> x)
      {
        return extractGuard(StripPathNextWrapper<bool>(x));
      }

      internal static readonly MkvBoolToExprFunc Instance = new MkvBoolToExprFunc();
    }

    [Serializable]
    internal sealed partial class BoolExprStringFunc : FSharpFunc<BoolExpr, string>
    {
      internal BoolExprStringFunc()
      {
      }

      internal static readonly BoolExprStringFunc Instance = new BoolExprStringFunc();
    }

    [Serializable]
    internal sealed partial class BoolExprLabelFunc : FSharpFunc<BoolExpr, string>
    {
      internal BoolExprLabelFunc()
      {
      }

      internal static readonly BoolExprLabelFunc Instance = new BoolExprLabelFunc();
    }

    [Serializable]
    internal sealed class IndexLabelFunc : FSharpFunc<int, string>
    {
      internal IndexLabelFunc()
      {
      }

      /// <summary>
      /// Prefixes "s" to the index formatted with the invariant culture, so 3 gives "s3" and -1
      /// gives "s-1" whatever the current thread culture is.
      /// </summary>
      public override string Invoke(int i)
      {
        return "s" + i.ToString(null, CultureInfo.InvariantCulture);
      }

      internal static readonly IndexLabelFunc Instance = new IndexLabelFunc();
    }

    [Serializable]
    internal sealed class BoolExprPairIndexFunc : FSharpFunc<Tuple<BoolExpr, BoolExpr>, Tuple<int, int>>
    {
      internal BoolExprPairIndexFunc()
      {
      }

      /// <summary>
      /// Both expressions must already be keys in BEnc.BoolExpr2Index. MapModule.Find throws
      /// KeyNotFoundException for a missing key, and a is looked up before b, so a missing a fails
      /// first.
      /// </summary>
      public override Tuple<int, int> Invoke(Tuple<BoolExpr, BoolExpr> tupledArg)
      {
        BoolExpr a = tupledArg.Item1;
        BoolExpr b = tupledArg.Item2;
        // The pair keeps its order: index of a in Item1, index of b in Item2.
        return new Tuple<int, int>(MapModule.Find<BoolExpr, int>(a, BEnc.BoolExpr2Index), MapModule.Find<BoolExpr, int>(b, BEnc.BoolExpr2Index));
      }

      internal static readonly BoolExprPairIndexFunc Instance = new BoolExprPairIndexFunc();
    }

    [Serializable]
    internal sealed class BoolExprToBddFunc : FSharpFunc<BoolExpr, int>
    {
      internal BoolExprToBddFunc()
      {
      }

      /// <summary>
      /// Returns the int that BEnc.BoolExpr2Bdd gives for the expression and adds no caching or
      /// checks of its own.
      /// </summary>
      public override int Invoke(BoolExpr e)
      {
        return BEnc.BoolExpr2Bdd(e);
      }

      internal static readonly BoolExprToBddFunc Instance = new BoolExprToBddFunc();
    }

    [Serializable]
    internal sealed class CubeStringFunc : FSharpFunc<FSharpSet<BoolExpr>, string>
    {
      internal CubeStringFunc()
      {
      }

      public override string Invoke(FSharpSet<BoolExpr> x)
      {
        // SetModule.ToList lists the elements in the set's sorted order, so equal cubes always
        // give the same string whatever order they were built in.
        return cube2Str(SetModule.ToList<BoolExpr>(x));
      }

      internal static readonly CubeStringFunc Instance = new CubeStringFunc();
    }

    [Serializable]
    internal sealed class ClauseStringFunc : FSharpFunc<FSharpSet<BoolExpr>, string>
    {
      internal ClauseStringFunc()
      {
      }

      public override string Invoke(FSharpSet<BoolExpr> x)
      {
        // Same ordered conversion as CubeStringFunc, but rendered with clause2Str.
        return clause2Str(SetModule.ToList<BoolExpr>(x));
      }

      internal static readonly ClauseStringFunc Instance = new ClauseStringFunc();
    }

    [Serializable]
    internal sealed class StringUnitWrapper : FSharpFunc<string, Unit>
    {
      /// <summary>
      /// The action still waiting for its last string argument.
      /// </summary>
      public FSharpFunc<string, Unit> InnerFunc;

      internal StringUnitWrapper(FSharpFunc<string, Unit> innerFunc)
      {
        InnerFunc = innerFunc;
      }

      public override Unit Invoke(string value)
      {
        // Last step of the string chains that start at AssertionLinePrinter; forwards the final
        // string and returns the inner Unit.
        return InnerFunc.Invoke(value);
      }
    }

    [Serializable]
    internal sealed class StringActionCurry2 : FSharpFunc<string, FSharpFunc<string, Unit>>
    {
      /// <summary>
      /// Curried action that still needs two strings.
      /// </summary>
      public FSharpFunc<string, FSharpFunc<string, Unit>> InnerFunc;

      internal StringActionCurry2(FSharpFunc<string, FSharpFunc<string, Unit>> innerFunc)
      {
        InnerFunc = innerFunc;
      }

      /// <summary>
      /// Applies the inner function to the first string at once, so any work done on partial
      /// application happens now. The second string is only passed on when the returned
      /// StringUnitWrapper is invoked.
      /// </summary>
      public override FSharpFunc<string, Unit> Invoke(string value)
      {
        FSharpFunc<string, Unit> next = InnerFunc.Invoke(value);
        return new StringUnitWrapper(next);
      }
    }

    [Serializable]
    internal sealed class StringActionCurry3 : FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>
    {
      public FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>> InnerFunc;

      internal StringActionCurry3(FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>> innerFunc)
      {
        InnerFunc = innerFunc;
      }

      /// <summary>
      /// Takes one of three remaining strings and hands back a StringActionCurry2 for the other
      /// two.
      /// </summary>
      public override FSharpFunc<string, FSharpFunc<string, Unit>> Invoke(string value)
      {
        FSharpFunc<string, FSharpFunc<string, Unit>> next = InnerFunc.Invoke(value);
        return new StringActionCurry2(next);
      }
    }

    [Serializable]
    internal sealed class AssertionLinePrinter : FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>>
    {
      /// <summary>
      /// Curried action taking an int and then three strings.
      /// </summary>
      public FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>> InnerFunc;

      internal AssertionLinePrinter(FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>> innerFunc)
      {
        InnerFunc = innerFunc;
      }

      /// <summary>
      /// Starts the chain AssertionLinePrinter → StringActionCurry3 → StringActionCurry2 →
      /// StringUnitWrapper. For example, Invoke(2).Invoke("a").Invoke("b").Invoke("c") reaches the
      /// inner function with 2, "a", "b", "c" in that order, one argument per Invoke.
      /// </summary>
      public override FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>> Invoke(int index)
      {
        FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>> next = InnerFunc.Invoke(index);
        return new StringActionCurry3(next);
      }
    }

    [Serializable]
    internal sealed class StringUnitForwarder : FSharpFunc<string, Unit>
    {
      public FSharpFunc<string, Unit> InnerFunc;

      internal StringUnitForwarder(FSharpFunc<string, Unit> innerFunc)
      {
        InnerFunc = innerFunc;
      }

      /// <summary>
      /// Final forwarder for IntStringActionFunc chains; returns whatever Unit the inner action
      /// gives.
      /// </summary>
      public override Unit Invoke(string value)
      {
        return InnerFunc.Invoke(value);
      }
    }

    [Serializable]
    internal sealed class IntStringActionFunc : FSharpFunc<int, FSharpFunc<string, Unit>>
    {
      public FSharpFunc<int, FSharpFunc<string, Unit>> InnerFunc;

      internal IntStringActionFunc(FSharpFunc<int, FSharpFunc<string, Unit>> innerFunc)
      {
        InnerFunc = innerFunc;
      }

      /// <summary>
      /// Applies the int first, then wraps the string-taking remainder in StringUnitForwarder for
      /// the second call.
      /// </summary>
      public override FSharpFunc<string, Unit> Invoke(int index)
      {
        FSharpFunc<string, Unit> next = InnerFunc.Invoke(index);
        return new StringUnitForwarder(next);
      }
    }

    [Serializable]
    internal sealed class BoolExprBddIndexFunc : FSharpFunc<BoolExpr, int>
    {
      internal BoolExprBddIndexFunc()
      {
      }

      /// <summary>
      /// Computes the same result as BoolExprToBddFunc.Invoke, the int from BEnc.BoolExpr2Bdd for
      /// the expression.
      /// </summary>
      public override int Invoke(BoolExpr e)
      {
        return BEnc.BoolExpr2Bdd(e);
      }

      internal static readonly BoolExprBddIndexFunc Instance = new BoolExprBddIndexFunc();
    }

    [Serializable]
    internal sealed class IntUnitWrapper : FSharpFunc<int, Unit>
    {
      public FSharpFunc<int, Unit> InnerFunc;

      internal IntUnitWrapper(FSharpFunc<int, Unit> innerFunc)
      {
        InnerFunc = innerFunc;
      }

      public override Unit Invoke(int index)
      {
        // Final int step of the StringCurry4IntAction chain; forwards the int to the inner action.
        return InnerFunc.Invoke(index);
      }
    }

    [Serializable]
    internal sealed class StringIntActionCurry : FSharpFunc<string, FSharpFunc<int, Unit>>
    {
      public FSharpFunc<string, FSharpFunc<int, Unit>> InnerFunc;

      internal StringIntActionCurry(FSharpFunc<string, FSharpFunc<int, Unit>> innerFunc)
      {
        InnerFunc = innerFunc;
      }

      /// <summary>
      /// Applies the last string and returns an IntUnitWrapper, which still waits for the int.
      /// </summary>
      public override FSharpFunc<int, Unit> Invoke(string value)
      {
        FSharpFunc<int, Unit> next = InnerFunc.Invoke(value);
        return new IntUnitWrapper(next);
      }
    }

    [Serializable]
    internal sealed class StringCurry3IntAction : FSharpFunc<string, FSharpFunc<string, FSharpFunc<int, Unit>>>
    {
      public FSharpFunc<string, FSharpFunc<string, FSharpFunc<int, Unit>>> InnerFunc;

      internal StringCurry3IntAction(FSharpFunc<string, FSharpFunc<string, FSharpFunc<int, Unit>>> innerFunc)
      {
        InnerFunc = innerFunc;
      }

      /// <summary>
      /// Second string of the StringCurry4IntAction chain; wraps the rest in StringIntActionCurry.
      /// </summary>
      public override FSharpFunc<string, FSharpFunc<int, Unit>> Invoke(string value)
      {
        FSharpFunc<string, FSharpFunc<int, Unit>> next = InnerFunc.Invoke(value);
        return new StringIntActionCurry(next);
      }
    }

    [Serializable]
    internal sealed class StringCurry4IntAction : FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<int, Unit>>>>
    {
      public FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<int, Unit>>>> InnerFunc;

      internal StringCurry4IntAction(FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<int, Unit>>>> innerFunc)
      {
        InnerFunc = innerFunc;
      }

      /// <summary>
      /// Entry for an action taking three strings and then an int. The chain runs
      /// StringCurry4IntAction → StringCurry3IntAction → StringIntActionCurry → IntUnitWrapper, one
      /// argument per Invoke.
      /// </summary>
      public override FSharpFunc<string, FSharpFunc<string, FSharpFunc<int, Unit>>> Invoke(string value)
      {
        FSharpFunc<string, FSharpFunc<string, FSharpFunc<int, Unit>>> next = InnerFunc.Invoke(value);
        return new StringCurry3IntAction(next);
      }
    }

    [Serializable]
    internal sealed class StringUnitForwarderB : FSharpFunc<string, Unit>
    {
      public FSharpFunc<string, Unit> InnerFunc;

      internal StringUnitForwarderB(FSharpFunc<string, Unit> innerFunc)
      {
        InnerFunc = innerFunc;
      }

      public override Unit Invoke(string value)
      {
        // Final string step for StringActionCurry2B; passes the value through and returns the
        // inner Unit.
        return InnerFunc.Invoke(value);
      }
    }

    [Serializable]
    internal sealed class StringActionCurry2B : FSharpFunc<string, FSharpFunc<string, Unit>>
    {
      public FSharpFunc<string, FSharpFunc<string, Unit>> InnerFunc;

      internal StringActionCurry2B(FSharpFunc<string, FSharpFunc<string, Unit>> innerFunc)
      {
        InnerFunc = innerFunc;
      }

      /// <summary>
      /// Two-string curried action. The first string goes to the inner function now; the second
      /// waits in the returned StringUnitForwarderB.
      /// </summary>
      public override FSharpFunc<string, Unit> Invoke(string value)
      {
        FSharpFunc<string, Unit> next = InnerFunc.Invoke(value);
        return new StringUnitForwarderB(next);
      }
    }

    [Serializable]
    internal sealed class StringUnitForwarderC : FSharpFunc<string, Unit>
    {
      public FSharpFunc<string, Unit> InnerFunc;

      internal StringUnitForwarderC(FSharpFunc<string, Unit> innerFunc)
      {
        InnerFunc = innerFunc;
      }

      public override Unit Invoke(string value)
      {
        // Final string step of the chain started by StringCurry3Action.
        return InnerFunc.Invoke(value);
      }
    }

    [Serializable]
    internal sealed class StringActionCurry2C : FSharpFunc<string, FSharpFunc<string, Unit>>
    {
      public FSharpFunc<string, FSharpFunc<string, Unit>> InnerFunc;

      internal StringActionCurry2C(FSharpFunc<string, FSharpFunc<string, Unit>> innerFunc)
      {
        InnerFunc = innerFunc;
      }

      /// <summary>
      /// Second of three strings in the StringCurry3Action chain; returns a StringUnitForwarderC
      /// for the last one.
      /// </summary>
      public override FSharpFunc<string, Unit> Invoke(string value)
      {
        FSharpFunc<string, Unit> next = InnerFunc.Invoke(value);
        return new StringUnitForwarderC(next);
      }
    }

    [Serializable]
    internal sealed class StringCurry3Action : FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>
    {
      public FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>> InnerFunc;

      internal StringCurry3Action(FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>> innerFunc)
      {
        InnerFunc = innerFunc;
      }

      /// <summary>
      /// Entry for a three-string action: StringCurry3Action → StringActionCurry2C →
      /// StringUnitForwarderC. Each argument is applied to the inner function as soon as it
      /// arrives.
      /// </summary>
      public override FSharpFunc<string, FSharpFunc<string, Unit>> Invoke(string value)
      {
        FSharpFunc<string, FSharpFunc<string, Unit>> next = InnerFunc.Invoke(value);
        return new StringActionCurry2C(next);
      }
    }

    [Serializable]
    internal sealed class IntUnitForwarder : FSharpFunc<int, Unit>
    {
      public FSharpFunc<int, Unit> InnerFunc;

      internal IntUnitForwarder(FSharpFunc<int, Unit> innerFunc)
      {
        InnerFunc = innerFunc;
      }

      public override Unit Invoke(int index)
      {
        // Final int step for StringIntActionFunc; passes the int to the inner action.
        return InnerFunc.Invoke(index);
      }
    }

    [Serializable]
    internal sealed class StringIntActionFunc : FSharpFunc<string, FSharpFunc<int, Unit>>
    {
      public FSharpFunc<string, FSharpFunc<int, Unit>> InnerFunc;

      internal StringIntActionFunc(FSharpFunc<string, FSharpFunc<int, Unit>> innerFunc)
      {
        InnerFunc = innerFunc;
      }

      public override FSharpFunc<int, Unit> Invoke(string value)
      {
        // Applies the string and returns an IntUnitForwarder that waits for the int.
        FSharpFunc<int, Unit> next = InnerFunc.Invoke(value);
        return new IntUnitForwarder(next);
      }
    }

    [Serializable]
    internal sealed class StringCurry2IntAction : FSharpFunc<string, FSharpFunc<string, FSharpFunc<int, Unit>>>
    {
      public FSharpFunc<string, FSharpFunc<string, FSharpFunc<int, Unit>>> InnerFunc;

      internal StringCurry2IntAction(FSharpFunc<string, FSharpFunc<string, FSharpFunc<int, Unit>>> innerFunc)
      {
        InnerFunc = innerFunc;
      }

      /// <summary>
      /// Entry for an action taking two strings and then an int: StringCurry2IntAction →
      /// StringIntActionFunc → IntUnitForwarder, so Invoke("x").Invoke("y").Invoke(5) calls the
      /// inner function with "x", "y", 5.
      /// </summary>
      public override FSharpFunc<string, FSharpFunc<int, Unit>> Invoke(string value)
      {
        FSharpFunc<string, FSharpFunc<int, Unit>> next = InnerFunc.Invoke(value);
        return new StringIntActionFunc(next);
      }
    }
  }
}
