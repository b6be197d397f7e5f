/*
 * Small serializable function objects, each a subclass of FSharpFunc, so they can be passed
 * wherever F# code expects a curried function value. Each one keeps its constructor arguments in
 * public fields and uses them in Invoke. Together they build prefixed Boolean variables, read
 * truth values from an assignment map, decode groups of variables into the values 0, 1 or 2, label
 * those values, and forward curried actions that take strings. ValueClassifier, EnvironmentLookup
 * and ValueListMapper all need the map to hold every variable they look up.
 */
using Cyvenia.Core;
using static Cyvenia.Core.Expressions;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;
using System.Diagnostics;
using System.Globalization;

namespace Cyvenia.Transform;

public static partial class CircuitSynthesis {
  [Serializable]
  internal sealed class TernarySorterFunc : FSharpFunc<FSharpList<FSharpList<BoolExpr>>, FSharpList<FSharpList<BoolExpr>>> {
    public FSharpFunc<bool, FSharpFunc<FSharpList<FSharpList<BoolExpr>>, FSharpList<FSharpList<BoolExpr>>>> cncGen;
    [DebuggerNonUserCode()]
    internal TernarySorterFunc(FSharpFunc<bool, FSharpFunc<FSharpList<FSharpList<BoolExpr>>, FSharpList<FSharpList<BoolExpr>>>> cncGen) {
      this.cncGen = cncGen;
    }
    /// <summary>
    /// Each call passes the captured generator and a fixed true flag to TernarySeqSorter, so only
    /// the list of variable groups changes from call to call.
    /// </summary>
    public override FSharpList<FSharpList<BoolExpr>> Invoke(FSharpList<FSharpList<BoolExpr>> x) {
      return TernarySeqSorter(cncGen, true, x);
    }
  }
  [Serializable]
  internal sealed class PrefixedVarFactory<T> : FSharpFunc<T, BoolExpr> {
    public string prefix;
    [DebuggerNonUserCode()]
    internal PrefixedVarFactory(string prefix) {
      this.prefix = prefix;
    }
    /// <summary>
    /// The variable name is prefix, "_" and the text of i joined together. For example, prefix "x7"
    /// and i = 3 give "x7_3". IFormattable values such as int are formatted with the invariant
    /// culture, so names do not change with the current locale. A null i, or a ToString that
    /// returns null, gives an empty suffix, so the name becomes "x7_".
    /// </summary>
    public override BoolExpr Invoke(T i) {
      string separator = "_";
      object boxed = i;
      string suffix;
      if (boxed is IFormattable formattable) {
        string text = formattable.ToString(null, CultureInfo.InvariantCulture);
        suffix = text ?? "";
      } else if (boxed == null) {
        suffix = "";
      } else {
        string text = i.ToString();
        suffix = text ?? "";
      }
      return BoolExpr.NewBoolVar(Names.QName.NewBasicName(Names.InsertName(prefix + separator + suffix)));
    }
  }
  [Serializable]
  internal sealed class IndexedVarsBuilder : FSharpFunc<int, FSharpList<BoolExpr>> {
    /// <summary>
    /// quantity, valueLimit and length go to PrefixedVars unchanged on every call. Only the
    /// index-based name differs between calls.
    /// </summary>
    public int quantity;
    public int valueLimit;
    public int length;
    [DebuggerNonUserCode()]
    internal IndexedVarsBuilder(int quantity, int valueLimit, int length) {
      this.quantity = quantity;
      this.valueLimit = valueLimit;
      this.length = length;
    }
    public override FSharpList<BoolExpr> Invoke(int i) {
      // Each index i gets the base name "x" plus i, e.g. 7 gives "x7"; length is passed twice on
      // purpose to match PrefixedVars's parameter list.
      return PrefixedVars<int>(quantity, valueLimit, length, "x" + i.ToString(null, CultureInfo.InvariantCulture), length);
    }
  }
  [Serializable]
  internal sealed class ToBoolSet : FSharpFunc<FSharpList<BoolExpr>, FSharpSet<BoolExpr>> {
    /// <summary>
    /// The class has no state, so one shared Instance serves every caller.
    /// </summary>
    internal static readonly ToBoolSet Instance = new();
    [DebuggerNonUserCode()]
    internal ToBoolSet() {
    }
    public override FSharpSet<BoolExpr> Invoke(FSharpList<BoolExpr> elements) {
      // Duplicate variables in the list collapse into one element of the set.
      return new FSharpSet<BoolExpr>(elements);
    }
  }
  [Serializable]
  internal sealed class ZeroTest : FSharpFunc<int, bool> {
    internal static readonly ZeroTest Instance = new();
    [DebuggerNonUserCode()]
    internal ZeroTest() {
    }
    public override bool Invoke(int x) {
      return x == 0;
    }
  }
  [Serializable]
  internal sealed class HighValueTest : FSharpFunc<int, bool> {
    public bool checkTernary;
    [DebuggerNonUserCode()]
    internal HighValueTest(bool checkTernary) {
      this.checkTernary = checkTernary;
    }
    /// <summary>
    /// The top value is 2 in ternary mode and 1 in binary mode. This matches the highest code
    /// ValueClassifier returns for the same flag.
    /// </summary>
    public override bool Invoke(int x) {
      if (checkTernary) {
        return x == 2;
      } else {
        return x == 1;
      }
    }
  }
  [Serializable]
  internal sealed class ValueClassifier : FSharpFunc<FSharpList<BoolExpr>, int> {
    public bool checkTernary;
    public int index;
    public FSharpMap<BoolExpr, bool> env;
    [DebuggerNonUserCode()]
    internal ValueClassifier(bool checkTernary, int index, FSharpMap<BoolExpr, bool> env) {
      this.checkTernary = checkTernary;
      this.index = index;
      this.env = env;
    }
    /// <summary>
    /// In ternary mode the first two variables are decoded as a pair. (true, true) gives 2, (true,
    /// false) gives 0, and a false first variable gives 1 whatever the second is. The second
    /// variable is still read before the branch. In binary mode only the first variable counts:
    /// true gives 1 and false gives 0.
    /// </summary>
    public override int Invoke(FSharpList<BoolExpr> y) {
      if (checkTernary) {
        // Both lookups throw KeyNotFoundException if env lacks the variable, so env must assign
        // every variable of y; y needs at least two elements here.
        bool first = env[y[0]];
        bool second = env[y[1]];
        if (first) {
          if (second) {
            return 2;
          } else {
            return 0;
          }
        } else {
          return 1;
        }
      } else if (env[y[0]]) {
        return 1;
      } else {
        return 0;
      }
    }
  }
  [Serializable]
  internal sealed class ValueMatcher<T> : FSharpFunc<T, int> {
    public T target;
    [DebuggerNonUserCode()]
    internal ValueMatcher(T target) {
      this.target = target;
    }
    /// <summary>
    /// Uses F# generic structural equality, so lists, tuples and records count as matching when
    /// their contents are equal, not only when they are the same reference.
    /// </summary>
    public override int Invoke(T x) {
      if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(x, target)) {
        return 1;
      } else {
        return 0;
      }
    }
  }
  [Serializable]
  internal sealed class TernaryLabel : FSharpFunc<int, string> {
    public bool checkTernary;
    [DebuggerNonUserCode()]
    internal TernaryLabel(bool checkTernary) {
      this.checkTernary = checkTernary;
    }
    /// <summary>
    /// Follows ValueClassifier's codes. 0 is always "0". In ternary mode 1 is the middle value and
    /// prints as "⊥", and anything else prints as "1". In binary mode every nonzero value prints as
    /// "1".
    /// </summary>
    public override string Invoke(int v) {
      if (v == 0) {
        return "0";
      } else if (checkTernary) {
        if (v == 1) {
          return "⊥";
        } else {
          return "1";
        }
      } else {
        return "1";
      }
    }
  }
  [Serializable]
  internal sealed class StringActionWrapper2 : FSharpFunc<string, Unit> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<string, Unit> inner;
    [DebuggerNonUserCode()]
    internal StringActionWrapper2(FSharpFunc<string, Unit> inner) {
      this.inner = inner;
    }
    /// <summary>
    /// Only forwards the call to the captured function and adds no behaviour of its own.
    /// </summary>
    public override Unit Invoke(string arg20) {
      return inner.Invoke(arg20);
    }
  }
  [Serializable]
  internal sealed class CurriedStringAction : FSharpFunc<string, FSharpFunc<string, Unit>> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<string, FSharpFunc<string, Unit>> partial;
    [DebuggerNonUserCode()]
    internal CurriedStringAction(FSharpFunc<string, FSharpFunc<string, Unit>> partial) {
      this.partial = partial;
    }
    /// <summary>
    /// Applies partial to the first string and wraps the result, so calling this with a and then b
    /// gives partial(a)(b).
    /// </summary>
    public override FSharpFunc<string, Unit> Invoke(string arg10) {
      FSharpFunc<string, Unit> applied = partial.Invoke(arg10);
      return new StringActionWrapper2(applied);
    }
  }
  [Serializable]
  internal sealed class StringActionAdapter : FSharpFunc<string, Unit> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<string, Unit> inner;
    [DebuggerNonUserCode()]
    internal StringActionAdapter(FSharpFunc<string, Unit> inner) {
      this.inner = inner;
    }
    /// <summary>
    /// Only forwards the call, the same as StringActionWrapper2.
    /// </summary>
    public override Unit Invoke(string arg20) {
      return inner.Invoke(arg20);
    }
  }
  [Serializable]
  internal sealed class CurriedStringActionAdapter : FSharpFunc<string, FSharpFunc<string, Unit>> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<string, FSharpFunc<string, Unit>> partial;
    [DebuggerNonUserCode()]
    internal CurriedStringActionAdapter(FSharpFunc<string, FSharpFunc<string, Unit>> partial) {
      this.partial = partial;
    }
    /// <summary>
    /// Works the same way as CurriedStringAction but wraps the result in StringActionAdapter.
    /// Either pairing gives partial(a)(b).
    /// </summary>
    public override FSharpFunc<string, Unit> Invoke(string arg10) {
      FSharpFunc<string, Unit> applied = partial.Invoke(arg10);
      return new StringActionAdapter(applied);
    }
  }
  [Serializable]
  internal sealed class ZeroCheck : FSharpFunc<int, bool> {
    internal static readonly ZeroCheck Instance = new();
    [DebuggerNonUserCode()]
    internal ZeroCheck() {
    }
    /// <summary>
    /// Gives the same result as ZeroTest: true only when the value is 0.
    /// </summary>
    public override bool Invoke(int xi) {
      return xi == 0;
    }
  }
  [Serializable]
  internal sealed class EnvironmentLookup : FSharpFunc<BoolExpr, bool> {
    public FSharpMap<BoolExpr, bool> environment;
    [DebuggerNonUserCode()]
    internal EnvironmentLookup(FSharpMap<BoolExpr, bool> environment) {
      this.environment = environment;
    }
    /// <summary>
    /// The F# Map indexer throws KeyNotFoundException when v has no entry, so the environment must
    /// assign every variable passed in.
    /// </summary>
    public override bool Invoke(BoolExpr v) {
      return environment[v];
    }
  }
  [Serializable]
  internal sealed class ValueListMapper : FSharpFunc<FSharpList<BoolExpr>, FSharpList<bool>> {
    public FSharpFunc<BoolExpr, bool> getVal;
    [DebuggerNonUserCode()]
    internal ValueListMapper(FSharpFunc<BoolExpr, bool> getVal) {
      this.getVal = getVal;
    }
    /// <summary>
    /// Maps each variable through getVal and keeps the list's order and length. When getVal is an
    /// EnvironmentLookup, any variable that has no assignment makes the whole call throw.
    /// </summary>
    public override FSharpList<bool> Invoke(FSharpList<BoolExpr> list) {
      return ListModule.Map(getVal, list);
    }
  }
}
