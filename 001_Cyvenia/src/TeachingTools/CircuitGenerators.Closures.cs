/*
 * Defines F# function objects used by CircuitGenerators. The curried wrappers take one argument at
 * a time: each calls its Inner function with that argument and wraps the result, so a call with
 * several arguments goes through one wrapper per argument. The gate closures pass a new
 * CircuitGate to AddNewGate and return its output names. Small list helpers give lengths and first
 * or second elements, and StarPadding builds an aligned row of stars. Stateless classes expose one
 * shared static Instance, so callers reuse it instead of creating new objects.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Cyvenia.TeachingTools;

public static partial class CircuitGenerators {
  internal sealed partial class CurriedApplyWrapper : FSharpFunc<string, FSharpFunc<string, Unit>> {
    /// <summary>
    /// Calls Inner with the first string and wraps the function it returns in AppliedStringWrapper,
    /// which then receives the second string.
    /// </summary>
    public override FSharpFunc<string, Unit> Invoke(string first) {
      FSharpFunc<string, Unit> rest = Inner.Invoke(first);
      return new AppliedStringWrapper(rest);
    }
  }

  /// <summary>
  /// Last stage of the string wrapper chain: it passes its one string to Inner and returns Inner's
  /// Unit unchanged.
  /// </summary>
  [Serializable]
  internal sealed class StringUnitWrapper : FSharpFunc<string, Unit> {
    public FSharpFunc<string, Unit> Inner;
    internal StringUnitWrapper(FSharpFunc<string, Unit> inner) {
      Inner = inner;
    }
    public override Unit Invoke(string value) => Inner.Invoke(value);
  }

  /// <summary>
  /// Two-stage wrapper: Invoke uses only the first string, then returns a StringUnitWrapper around
  /// the rest of the function, which takes the second string.
  /// </summary>
  [Serializable]
  internal sealed class CurriedStringWrapper : FSharpFunc<string, FSharpFunc<string, Unit>> {
    public FSharpFunc<string, FSharpFunc<string, Unit>> Inner;
    internal CurriedStringWrapper(FSharpFunc<string, FSharpFunc<string, Unit>> inner) {
      Inner = inner;
    }
    public override FSharpFunc<string, Unit> Invoke(string first) {
      FSharpFunc<string, Unit> rest = Inner.Invoke(first);
      return new StringUnitWrapper(rest);
    }
  }

  /// <summary>
  /// Works the same way as StringUnitWrapper, as a separate type that CurriedStringWrapperB builds.
  /// </summary>
  [Serializable]
  internal sealed class StringUnitWrapperB : FSharpFunc<string, Unit> {
    public FSharpFunc<string, Unit> Inner;
    internal StringUnitWrapperB(FSharpFunc<string, Unit> inner) {
      Inner = inner;
    }
    public override Unit Invoke(string value) => Inner.Invoke(value);
  }

  /// <summary>
  /// Works the same way as CurriedStringWrapper, except the function it returns is a
  /// StringUnitWrapperB.
  /// </summary>
  [Serializable]
  internal sealed class CurriedStringWrapperB : FSharpFunc<string, FSharpFunc<string, Unit>> {
    public FSharpFunc<string, FSharpFunc<string, Unit>> Inner;
    internal CurriedStringWrapperB(FSharpFunc<string, FSharpFunc<string, Unit>> inner) {
      Inner = inner;
    }
    public override FSharpFunc<string, Unit> Invoke(string first) {
      FSharpFunc<string, Unit> rest = Inner.Invoke(first);
      return new StringUnitWrapperB(rest);
    }
  }

  /// <summary>
  /// Boolean negation as a function object, for passing to F# collection functions.
  /// </summary>
  [Serializable]
  internal sealed class NotFunction : FSharpFunc<bool, bool> {
    internal NotFunction() {
    }
    public override bool Invoke(bool value) => !value;
    /// <summary>
    /// Holds no state, so a single shared instance is enough.
    /// </summary>
    internal static readonly NotFunction Instance = new NotFunction();
  }

  /// <summary>
  /// Last link of the chain that CurriedQuadWrapper starts.
  /// </summary>
  [Serializable]
  internal sealed class StringUnitWrapperC : FSharpFunc<string, Unit> {
    public FSharpFunc<string, Unit> Inner;
    internal StringUnitWrapperC(FSharpFunc<string, Unit> inner) {
      Inner = inner;
    }
    public override Unit Invoke(string value) => Inner.Invoke(value);
  }

  /// <summary>
  /// Built by CurriedTripleWrapper when two strings are still to come.
  /// </summary>
  [Serializable]
  internal sealed class CurriedStringWrapperC : FSharpFunc<string, FSharpFunc<string, Unit>> {
    public FSharpFunc<string, FSharpFunc<string, Unit>> Inner;
    internal CurriedStringWrapperC(FSharpFunc<string, FSharpFunc<string, Unit>> inner) {
      Inner = inner;
    }
    public override FSharpFunc<string, Unit> Invoke(string first) {
      FSharpFunc<string, Unit> rest = Inner.Invoke(first);
      return new StringUnitWrapperC(rest);
    }
  }

  /// <summary>
  /// Takes three strings: after the first, it wraps what is left in CurriedStringWrapperC, which in
  /// turn wraps StringUnitWrapperC.
  /// </summary>
  [Serializable]
  internal sealed class CurriedTripleWrapper : FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>> {
    public FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>> Inner;
    internal CurriedTripleWrapper(FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>> inner) {
      Inner = inner;
    }
    public override FSharpFunc<string, FSharpFunc<string, Unit>> Invoke(string first) {
      FSharpFunc<string, FSharpFunc<string, Unit>> rest = Inner.Invoke(first);
      return new CurriedStringWrapperC(rest);
    }
  }

  /// <summary>
  /// Starts a four-argument chain. For f.Invoke("a").Invoke("b").Invoke("c").Invoke("d"), the calls
  /// pass through this class, CurriedTripleWrapper, CurriedStringWrapperC and StringUnitWrapperC,
  /// so Inner gets the same four strings in the same order.
  /// </summary>
  [Serializable]
  internal sealed class CurriedQuadWrapper : FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>> {
    public FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>> Inner;
    internal CurriedQuadWrapper(FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>>> inner) {
      Inner = inner;
    }
    public override FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>> Invoke(string first) {
      FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, Unit>>> rest = Inner.Invoke(first);
      return new CurriedTripleWrapper(rest);
    }
  }

  /// <summary>
  /// Two-argument closure over string pairs. Being an optimized closure, it can be called with both
  /// pairs at once, without a curried step in between.
  /// </summary>
  [Serializable]
  internal sealed class PgPairGate : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Tuple<string, string>, Tuple<string, string>, Tuple<string, string>> {
    internal PgPairGate() {
    }
    public override Tuple<string, string> Invoke(Tuple<string, string> left, Tuple<string, string> right) {
      // The gate gets the four names in the order left.Item1, left.Item2, right.Item1,
      // right.Item2. The result swaps the outputs: if AddNewGate returns ["x", "y"], the pair is
      // ("y", "x"). An array with fewer than two entries throws here.
      string[] outputs = AddNewGate(CircuitGate.NewPG(left.Item1, left.Item2, right.Item1, right.Item2));
      return new Tuple<string, string>(outputs[1], outputs[0]);
    }
    internal static readonly PgPairGate Instance = new PgPairGate();
  }

  /// <summary>
  /// Same gate construction and output swap as PgPairGate, as a separate type with its own
  /// instance.
  /// </summary>
  [Serializable]
  internal sealed class PgPairGateB : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Tuple<string, string>, Tuple<string, string>, Tuple<string, string>> {
    internal PgPairGateB() {
    }
    public override Tuple<string, string> Invoke(Tuple<string, string> left, Tuple<string, string> right) {
      string[] outputs = AddNewGate(CircuitGate.NewPG(left.Item1, left.Item2, right.Item1, right.Item2));
      return new Tuple<string, string>(outputs[1], outputs[0]);
    }
    internal static readonly PgPairGateB Instance = new PgPairGateB();
  }

  /// <summary>
  /// Forwards a string option, including None, to Inner unchanged.
  /// </summary>
  [Serializable]
  internal sealed class OptionUnitWrapper : FSharpFunc<FSharpOption<string>, Unit> {
    public FSharpFunc<FSharpOption<string>, Unit> Inner;
    internal OptionUnitWrapper(FSharpFunc<FSharpOption<string>, Unit> inner) {
      Inner = inner;
    }
    public override Unit Invoke(FSharpOption<string> value) => Inner.Invoke(value);
  }

  /// <summary>
  /// Takes two options one at a time and returns an OptionUnitWrapper for the second.
  /// </summary>
  [Serializable]
  internal sealed class CurriedOptionWrapper : FSharpFunc<FSharpOption<string>, FSharpFunc<FSharpOption<string>, Unit>> {
    public FSharpFunc<FSharpOption<string>, FSharpFunc<FSharpOption<string>, Unit>> Inner;
    internal CurriedOptionWrapper(FSharpFunc<FSharpOption<string>, FSharpFunc<FSharpOption<string>, Unit>> inner) {
      Inner = inner;
    }
    public override FSharpFunc<FSharpOption<string>, Unit> Invoke(FSharpOption<string> first) {
      FSharpFunc<FSharpOption<string>, Unit> rest = Inner.Invoke(first);
      return new OptionUnitWrapper(rest);
    }
  }

  /// <summary>
  /// Takes three options: after the first, it returns a CurriedOptionWrapper for the remaining two.
  /// </summary>
  [Serializable]
  internal sealed class CurriedOptionTripleWrapper : FSharpFunc<FSharpOption<string>, FSharpFunc<FSharpOption<string>, FSharpFunc<FSharpOption<string>, Unit>>> {
    public FSharpFunc<FSharpOption<string>, FSharpFunc<FSharpOption<string>, FSharpFunc<FSharpOption<string>, Unit>>> Inner;
    internal CurriedOptionTripleWrapper(FSharpFunc<FSharpOption<string>, FSharpFunc<FSharpOption<string>, FSharpFunc<FSharpOption<string>, Unit>>> inner) {
      Inner = inner;
    }
    public override FSharpFunc<FSharpOption<string>, FSharpFunc<FSharpOption<string>, Unit>> Invoke(FSharpOption<string> first) {
      FSharpFunc<FSharpOption<string>, FSharpFunc<FSharpOption<string>, Unit>> rest = Inner.Invoke(first);
      return new CurriedOptionWrapper(rest);
    }
  }

  /// <summary>
  /// Gives the width of an entry, list length plus offset. For three ports with offset 2 the result
  /// is 5. The sum is checked, so an overflow throws OverflowException and does not wrap.
  /// </summary>
  [Serializable]
  internal sealed class LengthPlusCount : FSharpFunc<Tuple<FSharpList<string>, int>, int> {
    internal LengthPlusCount() {
    }
    public override int Invoke(Tuple<FSharpList<string>, int> entry) =>
      checked(entry.Item1.Length + entry.Item2);
    internal static readonly LengthPlusCount Instance = new LengthPlusCount();
  }

  /// <summary>
  /// Right-aligns each row of stars to maxLen columns. Every column adds one item to the joined
  /// array.
  /// </summary>
  [Serializable]
  internal sealed class StarPadding : FSharpFunc<Tuple<FSharpList<string>, int>, string> {
    public int maxLen;
    internal StarPadding(int maxLen) {
      this.maxLen = maxLen;
    }
    public override string Invoke(Tuple<FSharpList<string>, int> entry) {
      FSharpList<string> ports = entry.Item1;
      int offset = entry.Item2;
      // The number of spaces is maxLen minus the row's length plus offset. If that is negative,
      // Array.create throws.
      string[] padding = ArrayModule.Create<string>(checked(maxLen - (ports.Length + offset)), " ");
      string[] stars = ArrayModule.Create<string>(ports.Length, "*");
      // Spaces and stars are joined with a single space between items, so each padding slot is two
      // characters wide, like a star and its separator. With maxLen 6, two ports and offset 1, the
      // result is six spaces followed by "* *".
      return string.Join(" ", ArrayModule.Append<string>(padding, stars));
    }
  }

  /// <summary>
  /// List length as a function object, for use in projections such as maximum or sorting.
  /// </summary>
  [Serializable]
  internal sealed class ListLength : FSharpFunc<FSharpList<string>, int> {
    internal ListLength() {
    }
    public override int Invoke(FSharpList<string> list) => list.Length;
    internal static readonly ListLength Instance = new ListLength();
  }

  /// <summary>
  /// True only for lists of three or more items.
  /// </summary>
  [Serializable]
  internal sealed class LongerThanTwo : FSharpFunc<FSharpList<string>, bool> {
    internal LongerThanTwo() {
    }
    public override bool Invoke(FSharpList<string> list) => list.Length > 2;
    internal static readonly LongerThanTwo Instance = new LongerThanTwo();
  }

  /// <summary>
  /// The F# list indexer throws for an empty list, so callers must pass at least one item.
  /// </summary>
  [Serializable]
  internal sealed class FirstString : FSharpFunc<FSharpList<string>, string> {
    internal FirstString() {
    }
    public override string Invoke(FSharpList<string> list) => list[0];
    internal static readonly FirstString Instance = new FirstString();
  }

  /// <summary>
  /// Needs at least two items, or the indexer throws.
  /// </summary>
  [Serializable]
  internal sealed class SecondString : FSharpFunc<FSharpList<string>, string> {
    internal SecondString() {
    }
    public override string Invoke(FSharpList<string> list) => list[1];
    internal static readonly SecondString Instance = new SecondString();
  }

  /// <summary>
  /// Returns the same value as ListLength, as a separate instance.
  /// </summary>
  [Serializable]
  internal sealed class ListCount : FSharpFunc<FSharpList<string>, int> {
    internal ListCount() {
    }
    public override int Invoke(FSharpList<string> list) => list.Length;
    internal static readonly ListCount Instance = new ListCount();
  }

  /// <summary>
  /// Also returns list.Length.
  /// </summary>
  [Serializable]
  internal sealed class ListSize : FSharpFunc<FSharpList<string>, int> {
    internal ListSize() {
    }
    public override int Invoke(FSharpList<string> list) => list.Length;
    internal static readonly ListSize Instance = new ListSize();
  }

  /// <summary>
  /// Same behaviour as FirstString: it throws on an empty list.
  /// </summary>
  [Serializable]
  internal sealed class FirstElement : FSharpFunc<FSharpList<string>, string> {
    internal FirstElement() {
    }
    public override string Invoke(FSharpList<string> list) => list[0];
    internal static readonly FirstElement Instance = new FirstElement();
  }

  /// <summary>
  /// Same behaviour as SecondString: it needs at least two items.
  /// </summary>
  [Serializable]
  internal sealed class SecondElement : FSharpFunc<FSharpList<string>, string> {
    internal SecondElement() {
    }
    public override string Invoke(FSharpList<string> list) => list[1];
    internal static readonly SecondElement Instance = new SecondElement();
  }

  /// <summary>
  /// Same PG gate construction and output swap as PgPairGate.
  /// </summary>
  [Serializable]
  internal sealed class PgPairGateC : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Tuple<string, string>, Tuple<string, string>, Tuple<string, string>> {
    internal PgPairGateC() {
    }
    public override Tuple<string, string> Invoke(Tuple<string, string> left, Tuple<string, string> right) {
      string[] outputs = AddNewGate(CircuitGate.NewPG(left.Item1, left.Item2, right.Item1, right.Item2));
      return new Tuple<string, string>(outputs[1], outputs[0]);
    }
    internal static readonly PgPairGateC Instance = new PgPairGateC();
  }

  /// <summary>
  /// Same again, as a fourth separate instance.
  /// </summary>
  [Serializable]
  internal sealed class PgPairGateD : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Tuple<string, string>, Tuple<string, string>, Tuple<string, string>> {
    internal PgPairGateD() {
    }
    public override Tuple<string, string> Invoke(Tuple<string, string> left, Tuple<string, string> right) {
      string[] outputs = AddNewGate(CircuitGate.NewPG(left.Item1, left.Item2, right.Item1, right.Item2));
      return new Tuple<string, string>(outputs[1], outputs[0]);
    }
    internal static readonly PgPairGateD Instance = new PgPairGateD();
  }

  /// <summary>
  /// Adds an XOR gate for the two names and returns only the first output name.
  /// </summary>
  [Serializable]
  internal sealed class XorGate : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<string, string, string> {
    internal XorGate() {
    }
    public override string Invoke(string left, string right) =>
      AddNewGate(CircuitGate.NewXOR(left, right))[0];
    internal static readonly XorGate Instance = new XorGate();
  }

  [Serializable]
  internal abstract partial class ChCh96Tree : IEquatable<ChCh96Tree>, IStructuralEquatable, IComparable<ChCh96Tree>, IComparable, IStructuralComparable {
    /// <summary>
    /// Only ChCh96Leaf and ChCh96Node are created, through the two factory methods below.
    /// </summary>
    internal ChCh96Tree() {
    }

    /// <summary>
    /// A leaf holds one string array.
    /// </summary>
    internal static ChCh96Tree NewChCh96Leaf(string[] item) =>
      new ChCh96Leaf(item);

    /// <summary>
    /// Checked by runtime type, not by a stored field.
    /// </summary>
    internal bool IsChCh96Leaf => this is ChCh96Leaf;

    /// <summary>
    /// A node holds three string arrays and two child trees, so the tree can branch to any depth.
    /// </summary>
    internal static ChCh96Tree NewChCh96Node(string[] item1, string[] item2, string[] item3, ChCh96Tree item4, ChCh96Tree item5) =>
      new ChCh96Node(item1, item2, item3, item4, item5);

    /// <summary>
    /// True for any ChCh96Node instance.
    /// </summary>
    internal bool IsChCh96Node => this is ChCh96Node;

    /// <summary>
    /// Gives 1 for a node and 0 for anything else, so every leaf has tag 0. Comparisons that order
    /// by tag put leaves first.
    /// </summary>
    internal int Tag => this is ChCh96Node ? 1 : 0;
  }
}
