/*
 * Supplies structural equality for LeveledCircuit and a set of small function objects that circuit
 * synthesis applies to gates, boolean expressions and wire names. The equality members compare a
 * circuit's label first, then its input levels, output levels and per-level gate sets, and stop at
 * the first mismatch. Most function objects are adapters that pass a curried call to a wrapped
 * function one argument at a time, or stateless converters reached through a shared Instance
 * field. Two of them capture state: a ref cell of known expressions and a variable-building
 * function. The ref-cell predicate reads the cell on every call, so updates made between calls
 * change its answers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Cyvenia.Core;
using static Cyvenia.Core.Expressions;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace Cyvenia.Transform
{
  public static partial class CircuitSynthesis
  {
    public sealed partial class LeveledCircuit : global::System.IEquatable<global::Cyvenia.Transform.CircuitSynthesis.LeveledCircuit>, global::System.Collections.IStructuralEquatable, global::System.IComparable<global::Cyvenia.Transform.CircuitSynthesis.LeveledCircuit>, global::System.IComparable, global::System.Collections.IStructuralComparable
    {
      /// <summary>
      /// Equality under a caller-supplied comparer. Labels are compared with ordinal String.Equals,
      /// then each of the three list fields through its own Equals(object, IEqualityComparer), so
      /// element comparison follows comp. Because &amp;&amp; short-circuits, a label mismatch skips
      /// the list walks entirely. A null obj gives false.
      /// </summary>
      public bool Equals(global::Cyvenia.Transform.CircuitSynthesis.LeveledCircuit obj, System.Collections.IEqualityComparer comp)
      {
        return ((object)this != null && ((object)obj != null && (global::System.String.Equals(this.Label, obj.Label) && this.InputLevels.Equals(obj.InputLevels, comp) && this.OutputLevels.Equals(obj.OutputLevels, comp) && this.LevelGates.Equals(obj.LevelGates, comp)))) || ((object)this == null && (((object)obj == null)));
      }

      /// <summary>
      /// Non-generic structural entry point. An obj that is not a LeveledCircuit, null included,
      /// gives false without throwing; otherwise the typed overload above does the work with the
      /// same comparer.
      /// </summary>
      public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
      {
        global::Cyvenia.Transform.CircuitSynthesis.LeveledCircuit tmp = this;
        return obj is global::Cyvenia.Transform.CircuitSynthesis.LeveledCircuit s && tmp.Equals(s, comp);
      }

      /// <summary>
      /// Typed equality without a comparer. It uses the same field order as the comparer overload,
      /// but the lists go through F# generic equality, which descends into the nested lists, sets
      /// and tuples of BoolExpr and CircuitGate. Two distinct instances with equal labels and
      /// structurally equal levels therefore compare equal.
      /// </summary>
      public bool Equals(global::Cyvenia.Transform.CircuitSynthesis.LeveledCircuit obj)
      {
        return ((object)this != null && ((object)obj != null && (global::System.String.Equals(this.Label, obj.Label) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<FSharpList<BoolExpr>>>(this.InputLevels, obj.InputLevels) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<FSharpList<BoolExpr>>>(this.OutputLevels, obj.OutputLevels) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<FSharpSet<Tuple<CircuitGate, FSharpList<BoolExpr>>>>>(this.LevelGates, obj.LevelGates)))) || ((object)this == null && (((object)obj == null)));
      }

      /// <summary>
      /// The type test comes before the cast, so a foreign type or null yields false rather than an
      /// InvalidCastException. Delegating to the typed overload keeps object-based lookups
      /// consistent with it.
      /// </summary>
      public override sealed bool Equals(object obj)
      {
        return obj is global::Cyvenia.Transform.CircuitSynthesis.LeveledCircuit && this.Equals((global::Cyvenia.Transform.CircuitSynthesis.LeveledCircuit)obj);
      }
    }
    /// <summary>
    /// Turns any value into its ToString text. It holds no state, so one shared Instance exists per
    /// type argument T.
    /// </summary>
    [Serializable]
    internal sealed class ObjectToStringFunc<T> : FSharpFunc<T, string>
    {
      [DebuggerNonUserCode()]
      internal ObjectToStringFunc() { }
      public sealed override string Invoke(T e)
      {
        T value = e;
        // For a reference-type T, a null argument throws NullReferenceException here; value-type
        // arguments can never be null.
        return value.ToString();
      }
      internal static readonly global::Cyvenia.Transform.CircuitSynthesis.ObjectToStringFunc<T> Instance = new global::Cyvenia.Transform.CircuitSynthesis.ObjectToStringFunc<T>();
    }
    /// <summary>
    /// Final stage of BoolExprToGateActionFunc. It holds the gate action already fixed to one
    /// BoolExpr and forwards each gate to it, returning the Unit it yields.
    /// </summary>
    [Serializable]
    internal sealed class GateActionWrapperA : FSharpFunc<global::Cyvenia.Transform.CircuitSynthesis.CircuitGate, Unit>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<global::Cyvenia.Transform.CircuitSynthesis.CircuitGate, Unit> Wrapped;
      [DebuggerNonUserCode()]
      internal GateActionWrapperA(FSharpFunc<global::Cyvenia.Transform.CircuitSynthesis.CircuitGate, Unit> wrapped) { this.Wrapped = wrapped; }
      public sealed override Unit Invoke(global::Cyvenia.Transform.CircuitSynthesis.CircuitGate gate)
      {
        return this.Wrapped.Invoke(gate);
      }
    }
    /// <summary>
    /// Curried adapter from an expression to a gate action. Invoke applies the wrapped function to
    /// the expression once and wraps the resulting action in GateActionWrapperA, so the expression
    /// is bound before any gate arrives. Calling the returned object for many gates reuses that
    /// single partial application.
    /// </summary>
    [Serializable]
    internal sealed class BoolExprToGateActionFunc : FSharpFunc<BoolExpr, FSharpFunc<global::Cyvenia.Transform.CircuitSynthesis.CircuitGate, Unit>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<BoolExpr, FSharpFunc<global::Cyvenia.Transform.CircuitSynthesis.CircuitGate, Unit>> Wrapped;
      [DebuggerNonUserCode()]
      internal BoolExprToGateActionFunc(FSharpFunc<BoolExpr, FSharpFunc<global::Cyvenia.Transform.CircuitSynthesis.CircuitGate, Unit>> wrapped) { this.Wrapped = wrapped; }
      public sealed override FSharpFunc<global::Cyvenia.Transform.CircuitSynthesis.CircuitGate, Unit> Invoke(BoolExpr expr)
      {
        FSharpFunc<global::Cyvenia.Transform.CircuitSynthesis.CircuitGate, Unit> func = this.Wrapped.Invoke(expr);
        return new global::Cyvenia.Transform.CircuitSynthesis.GateActionWrapperA(func);
      }
    }
    /// <summary>
    /// Last step of the expression, expression, gate chain: BoolExprPairToGateFunc, then
    /// BoolExprPartialGateFunc, then this wrapper, which forwards the gate.
    /// </summary>
    [Serializable]
    internal sealed class GateActionWrapperB : FSharpFunc<global::Cyvenia.Transform.CircuitSynthesis.CircuitGate, Unit>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<global::Cyvenia.Transform.CircuitSynthesis.CircuitGate, Unit> Wrapped;
      [DebuggerNonUserCode()]
      internal GateActionWrapperB(FSharpFunc<global::Cyvenia.Transform.CircuitSynthesis.CircuitGate, Unit> wrapped) { this.Wrapped = wrapped; }
      public sealed override Unit Invoke(global::Cyvenia.Transform.CircuitSynthesis.CircuitGate gate)
      {
        return this.Wrapped.Invoke(gate);
      }
    }
    /// <summary>
    /// Second stage of the two-expression chain. It receives the function already holding the first
    /// expression, applies the second expression, and wraps the resulting gate action in
    /// GateActionWrapperB.
    /// </summary>
    [Serializable]
    internal sealed class BoolExprPartialGateFunc : FSharpFunc<BoolExpr, FSharpFunc<global::Cyvenia.Transform.CircuitSynthesis.CircuitGate, Unit>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<BoolExpr, FSharpFunc<global::Cyvenia.Transform.CircuitSynthesis.CircuitGate, Unit>> Wrapped;
      [DebuggerNonUserCode()]
      internal BoolExprPartialGateFunc(FSharpFunc<BoolExpr, FSharpFunc<global::Cyvenia.Transform.CircuitSynthesis.CircuitGate, Unit>> wrapped) { this.Wrapped = wrapped; }
      public sealed override FSharpFunc<global::Cyvenia.Transform.CircuitSynthesis.CircuitGate, Unit> Invoke(BoolExpr expr)
      {
        FSharpFunc<global::Cyvenia.Transform.CircuitSynthesis.CircuitGate, Unit> func = this.Wrapped.Invoke(expr);
        return new global::Cyvenia.Transform.CircuitSynthesis.GateActionWrapperB(func);
      }
    }
    /// <summary>
    /// Entry of a three-step curried call. For example, f.Invoke(a) returns a
    /// BoolExprPartialGateFunc, its Invoke(b) returns a GateActionWrapperB, and that object's
    /// Invoke(g) runs the wrapped function on a, b and g. Each step binds exactly one argument, so
    /// an intermediate stage can be stored and reused with different later arguments.
    /// </summary>
    [Serializable]
    internal sealed class BoolExprPairToGateFunc : FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, FSharpFunc<global::Cyvenia.Transform.CircuitSynthesis.CircuitGate, Unit>>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, FSharpFunc<global::Cyvenia.Transform.CircuitSynthesis.CircuitGate, Unit>>> Wrapped;
      [DebuggerNonUserCode()]
      internal BoolExprPairToGateFunc(FSharpFunc<BoolExpr, FSharpFunc<BoolExpr, FSharpFunc<global::Cyvenia.Transform.CircuitSynthesis.CircuitGate, Unit>>> wrapped) { this.Wrapped = wrapped; }
      public sealed override FSharpFunc<BoolExpr, FSharpFunc<global::Cyvenia.Transform.CircuitSynthesis.CircuitGate, Unit>> Invoke(BoolExpr expr)
      {
        FSharpFunc<BoolExpr, FSharpFunc<global::Cyvenia.Transform.CircuitSynthesis.CircuitGate, Unit>> func = this.Wrapped.Invoke(expr);
        return new global::Cyvenia.Transform.CircuitSynthesis.BoolExprPartialGateFunc(func);
      }
    }
    /// <summary>
    /// Final stage returned by StringToGateActionFuncA; forwards each gate to the action bound to
    /// one name.
    /// </summary>
    [Serializable]
    internal sealed class GateActionWrapperC : FSharpFunc<global::Cyvenia.Transform.CircuitSynthesis.CircuitGate, Unit>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<global::Cyvenia.Transform.CircuitSynthesis.CircuitGate, Unit> Wrapped;
      [DebuggerNonUserCode()]
      internal GateActionWrapperC(FSharpFunc<global::Cyvenia.Transform.CircuitSynthesis.CircuitGate, Unit> wrapped) { this.Wrapped = wrapped; }
      public sealed override Unit Invoke(global::Cyvenia.Transform.CircuitSynthesis.CircuitGate gate)
      {
        return this.Wrapped.Invoke(gate);
      }
    }
    /// <summary>
    /// Curried adapter from a name to a gate action. The wrapped function is applied to the name
    /// once, and the result is wrapped in GateActionWrapperC.
    /// </summary>
    [Serializable]
    internal sealed class StringToGateActionFuncA : FSharpFunc<string, FSharpFunc<global::Cyvenia.Transform.CircuitSynthesis.CircuitGate, Unit>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<string, FSharpFunc<global::Cyvenia.Transform.CircuitSynthesis.CircuitGate, Unit>> Wrapped;
      [DebuggerNonUserCode()]
      internal StringToGateActionFuncA(FSharpFunc<string, FSharpFunc<global::Cyvenia.Transform.CircuitSynthesis.CircuitGate, Unit>> wrapped) { this.Wrapped = wrapped; }
      public sealed override FSharpFunc<global::Cyvenia.Transform.CircuitSynthesis.CircuitGate, Unit> Invoke(string name)
      {
        FSharpFunc<global::Cyvenia.Transform.CircuitSynthesis.CircuitGate, Unit> func = this.Wrapped.Invoke(name);
        return new global::Cyvenia.Transform.CircuitSynthesis.GateActionWrapperC(func);
      }
    }
    /// <summary>
    /// Final stage returned by StringToGateActionFuncB; forwards each gate unchanged.
    /// </summary>
    [Serializable]
    internal sealed class GateActionWrapperD : FSharpFunc<global::Cyvenia.Transform.CircuitSynthesis.CircuitGate, Unit>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<global::Cyvenia.Transform.CircuitSynthesis.CircuitGate, Unit> Wrapped;
      [DebuggerNonUserCode()]
      internal GateActionWrapperD(FSharpFunc<global::Cyvenia.Transform.CircuitSynthesis.CircuitGate, Unit> wrapped) { this.Wrapped = wrapped; }
      public sealed override Unit Invoke(global::Cyvenia.Transform.CircuitSynthesis.CircuitGate gate)
      {
        return this.Wrapped.Invoke(gate);
      }
    }
    /// <summary>
    /// Same name-binding pattern as StringToGateActionFuncA, but it pairs with GateActionWrapperD.
    /// </summary>
    [Serializable]
    internal sealed class StringToGateActionFuncB : FSharpFunc<string, FSharpFunc<global::Cyvenia.Transform.CircuitSynthesis.CircuitGate, Unit>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<string, FSharpFunc<global::Cyvenia.Transform.CircuitSynthesis.CircuitGate, Unit>> Wrapped;
      [DebuggerNonUserCode()]
      internal StringToGateActionFuncB(FSharpFunc<string, FSharpFunc<global::Cyvenia.Transform.CircuitSynthesis.CircuitGate, Unit>> wrapped) { this.Wrapped = wrapped; }
      public sealed override FSharpFunc<global::Cyvenia.Transform.CircuitSynthesis.CircuitGate, Unit> Invoke(string name)
      {
        FSharpFunc<global::Cyvenia.Transform.CircuitSynthesis.CircuitGate, Unit> func = this.Wrapped.Invoke(name);
        return new global::Cyvenia.Transform.CircuitSynthesis.GateActionWrapperD(func);
      }
    }
    /// <summary>
    /// Final stage returned by StringToGateActionFuncC; forwards each gate unchanged.
    /// </summary>
    [Serializable]
    internal sealed class GateActionWrapperE : FSharpFunc<global::Cyvenia.Transform.CircuitSynthesis.CircuitGate, Unit>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<global::Cyvenia.Transform.CircuitSynthesis.CircuitGate, Unit> Wrapped;
      [DebuggerNonUserCode()]
      internal GateActionWrapperE(FSharpFunc<global::Cyvenia.Transform.CircuitSynthesis.CircuitGate, Unit> wrapped) { this.Wrapped = wrapped; }
      public sealed override Unit Invoke(global::Cyvenia.Transform.CircuitSynthesis.CircuitGate gate)
      {
        return this.Wrapped.Invoke(gate);
      }
    }
    /// <summary>
    /// Same name-binding pattern, paired with GateActionWrapperE.
    /// </summary>
    [Serializable]
    internal sealed class StringToGateActionFuncC : FSharpFunc<string, FSharpFunc<global::Cyvenia.Transform.CircuitSynthesis.CircuitGate, Unit>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<string, FSharpFunc<global::Cyvenia.Transform.CircuitSynthesis.CircuitGate, Unit>> Wrapped;
      [DebuggerNonUserCode()]
      internal StringToGateActionFuncC(FSharpFunc<string, FSharpFunc<global::Cyvenia.Transform.CircuitSynthesis.CircuitGate, Unit>> wrapped) { this.Wrapped = wrapped; }
      public sealed override FSharpFunc<global::Cyvenia.Transform.CircuitSynthesis.CircuitGate, Unit> Invoke(string name)
      {
        FSharpFunc<global::Cyvenia.Transform.CircuitSynthesis.CircuitGate, Unit> func = this.Wrapped.Invoke(name);
        return new global::Cyvenia.Transform.CircuitSynthesis.GateActionWrapperE(func);
      }
    }
    /// <summary>
    /// Last step of the name, name, gate chain that starts at StringPairToGateFunc.
    /// </summary>
    [Serializable]
    internal sealed class GateActionWrapperF : FSharpFunc<global::Cyvenia.Transform.CircuitSynthesis.CircuitGate, Unit>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<global::Cyvenia.Transform.CircuitSynthesis.CircuitGate, Unit> Wrapped;
      [DebuggerNonUserCode()]
      internal GateActionWrapperF(FSharpFunc<global::Cyvenia.Transform.CircuitSynthesis.CircuitGate, Unit> wrapped) { this.Wrapped = wrapped; }
      public sealed override Unit Invoke(global::Cyvenia.Transform.CircuitSynthesis.CircuitGate gate)
      {
        return this.Wrapped.Invoke(gate);
      }
    }
    /// <summary>
    /// Second stage of StringPairToGateFunc. It binds the second name to the function already
    /// holding the first and wraps the result in GateActionWrapperF.
    /// </summary>
    [Serializable]
    internal sealed class StringToGateActionFuncD : FSharpFunc<string, FSharpFunc<global::Cyvenia.Transform.CircuitSynthesis.CircuitGate, Unit>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<string, FSharpFunc<global::Cyvenia.Transform.CircuitSynthesis.CircuitGate, Unit>> Wrapped;
      [DebuggerNonUserCode()]
      internal StringToGateActionFuncD(FSharpFunc<string, FSharpFunc<global::Cyvenia.Transform.CircuitSynthesis.CircuitGate, Unit>> wrapped) { this.Wrapped = wrapped; }
      public sealed override FSharpFunc<global::Cyvenia.Transform.CircuitSynthesis.CircuitGate, Unit> Invoke(string name)
      {
        FSharpFunc<global::Cyvenia.Transform.CircuitSynthesis.CircuitGate, Unit> func = this.Wrapped.Invoke(name);
        return new global::Cyvenia.Transform.CircuitSynthesis.GateActionWrapperF(func);
      }
    }
    /// <summary>
    /// Entry of a three-step curried call taking two names and then a gate. Invoke(n1) binds only
    /// the first name and returns a StringToGateActionFuncD; the gate action runs only once the
    /// second name and then a gate have been supplied.
    /// </summary>
    [Serializable]
    internal sealed class StringPairToGateFunc : FSharpFunc<string, FSharpFunc<string, FSharpFunc<global::Cyvenia.Transform.CircuitSynthesis.CircuitGate, Unit>>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<string, FSharpFunc<string, FSharpFunc<global::Cyvenia.Transform.CircuitSynthesis.CircuitGate, Unit>>> Wrapped;
      [DebuggerNonUserCode()]
      internal StringPairToGateFunc(FSharpFunc<string, FSharpFunc<string, FSharpFunc<global::Cyvenia.Transform.CircuitSynthesis.CircuitGate, Unit>>> wrapped) { this.Wrapped = wrapped; }
      public sealed override FSharpFunc<string, FSharpFunc<global::Cyvenia.Transform.CircuitSynthesis.CircuitGate, Unit>> Invoke(string name)
      {
        FSharpFunc<string, FSharpFunc<global::Cyvenia.Transform.CircuitSynthesis.CircuitGate, Unit>> func = this.Wrapped.Invoke(name);
        return new global::Cyvenia.Transform.CircuitSynthesis.StringToGateActionFuncD(func);
      }
    }
    /// <summary>
    /// Converts an expression list to an F# set. Duplicates collapse, and iteration order follows
    /// the set's comparison of BoolExpr, not list order. For example, [p; q; p] becomes {p, q}, and
    /// an empty list gives an empty set.
    /// </summary>
    [Serializable]
    internal sealed class BoolExprListToSet : FSharpFunc<FSharpList<BoolExpr>, FSharpSet<BoolExpr>>
    {
      [DebuggerNonUserCode()]
      internal BoolExprListToSet() { }
      public sealed override FSharpSet<BoolExpr> Invoke(FSharpList<BoolExpr> elements)
      {
        return new FSharpSet<BoolExpr>(elements);
      }
      internal static readonly global::Cyvenia.Transform.CircuitSynthesis.BoolExprListToSet Instance = new global::Cyvenia.Transform.CircuitSynthesis.BoolExprListToSet();
    }
    /// <summary>
    /// Predicate over (gate, anything) pairs. It returns true when every element of the set
    /// ReadWires returns for the gate is already in the known set; the second tuple component is
    /// ignored.
    /// </summary>
    [Serializable]
    internal sealed class IsSubsetOfKnownValues<T> : FSharpFunc<Tuple<global::Cyvenia.Transform.CircuitSynthesis.CircuitGate, T>, bool>
    {
      /// <summary>
      /// A shared ref cell rather than a set snapshot, so whoever holds the same cell can grow the
      /// known set between calls.
      /// </summary>
      public FSharpRef<FSharpSet<BoolExpr>> knowValues;

      [DebuggerNonUserCode()]
      internal IsSubsetOfKnownValues(FSharpRef<FSharpSet<BoolExpr>> knowValues) { this.knowValues = knowValues; }
      public sealed override bool Invoke(Tuple<global::Cyvenia.Transform.CircuitSynthesis.CircuitGate, T> tupledArg)
      {
        global::Cyvenia.Transform.CircuitSynthesis.CircuitGate gate = tupledArg.Item1;
        // contents is read at each call, not at construction. For example, if a gate reads {x, y}
        // and the known set is {x}, the result is false; after the cell is set to {x, y, z}, the
        // same gate gives true. A gate whose read set is empty always passes.
        return Microsoft.FSharp.Collections.SetModule.IsSubset(global::Cyvenia.Transform.CircuitSynthesis.ReadWires(gate), this.knowValues.contents);
      }
    }
    /// <summary>
    /// Drops the first tuple component and builds a set from the list in the second. For example,
    /// (g, [w1; w2; w1]) gives {w1, w2}.
    /// </summary>
    [Serializable]
    internal sealed class TupleListToSet<TFirst, TElement> : FSharpFunc<Tuple<TFirst, FSharpList<TElement>>, FSharpSet<TElement>>
    {
      [DebuggerNonUserCode()]
      internal TupleListToSet() { }
      public sealed override FSharpSet<TElement> Invoke(Tuple<TFirst, FSharpList<TElement>> tupledArg)
      {
        FSharpList<TElement> l = tupledArg.Item2;
        return new FSharpSet<TElement>(l);
      }
      internal static readonly global::Cyvenia.Transform.CircuitSynthesis.TupleListToSet<TFirst, TElement> Instance = new global::Cyvenia.Transform.CircuitSynthesis.TupleListToSet<TFirst, TElement>();
    }
    /// <summary>
    /// Renders the wire list of a (gate, wires) pair as text. The gate is extracted but plays no
    /// part in the output.
    /// </summary>
    [Serializable]
    internal sealed class GateWiresJoiner : FSharpFunc<Tuple<global::Cyvenia.Transform.CircuitSynthesis.CircuitGate, FSharpList<BoolExpr>>, string>
    {
      [DebuggerNonUserCode()]
      internal GateWiresJoiner() { }
      public sealed override string Invoke(Tuple<global::Cyvenia.Transform.CircuitSynthesis.CircuitGate, FSharpList<BoolExpr>> tupledArg)
      {
        global::Cyvenia.Transform.CircuitSynthesis.CircuitGate gate = tupledArg.Item1;
        FSharpList<BoolExpr> list = tupledArg.Item2;
        // String.Join calls ToString on each BoolExpr and inserts only a comma, with no spaces.
        // Two wires printing as a and b give "a,b".
        return global::System.String.Join<BoolExpr>(",", list);
      }
      internal static readonly global::Cyvenia.Transform.CircuitSynthesis.GateWiresJoiner Instance = new global::Cyvenia.Transform.CircuitSynthesis.GateWiresJoiner();
    }
    /// <summary>
    /// Builds a boolean variable from raw name text. The string goes through Names.InsertName, the
    /// result is wrapped as a basic qualified name, and that becomes a BoolVar.
    /// </summary>
    [Serializable]
    internal sealed class StringToBoolVar : FSharpFunc<string, BoolExpr>
    {
      [DebuggerNonUserCode()]
      internal StringToBoolVar() { }
      public sealed override BoolExpr Invoke(string s)
      {
        return BoolExpr.NewBoolVar(global::Cyvenia.Core.Names.QName.NewBasicName(global::Cyvenia.Core.Names.InsertName(s)));
      }
      internal static readonly global::Cyvenia.Transform.CircuitSynthesis.StringToBoolVar Instance = new global::Cyvenia.Transform.CircuitSynthesis.StringToBoolVar();
    }
    /// <summary>
    /// Tests whether raw name text begins with "?". The single-string StartsWith overload uses
    /// culture-sensitive comparison.
    /// </summary>
    [Serializable]
    internal sealed class StartsWithQuestionMark : FSharpFunc<string, bool>
    {
      [DebuggerNonUserCode()]
      internal StartsWithQuestionMark() { }
      public sealed override bool Invoke(string s)
      {
        return s.StartsWith("?");
      }
      internal static readonly global::Cyvenia.Transform.CircuitSynthesis.StartsWithQuestionMark Instance = new global::Cyvenia.Transform.CircuitSynthesis.StartsWithQuestionMark();
    }
    /// <summary>
    /// Tests whether raw name text begins with "!", with the same culture-sensitive StartsWith as
    /// the "?" test.
    /// </summary>
    [Serializable]
    internal sealed class StartsWithBangMark : FSharpFunc<string, bool>
    {
      [DebuggerNonUserCode()]
      internal StartsWithBangMark() { }
      public sealed override bool Invoke(string s)
      {
        return s.StartsWith("!");
      }
      internal static readonly global::Cyvenia.Transform.CircuitSynthesis.StartsWithBangMark Instance = new global::Cyvenia.Transform.CircuitSynthesis.StartsWithBangMark();
    }
    /// <summary>
    /// Parses one string into a list of boolean variables by splitting on separator characters and
    /// mapping every piece through a captured function.
    /// </summary>
    [Serializable]
    internal sealed class SplitVarNames : FSharpFunc<string, FSharpList<BoolExpr>>
    {
      /// <summary>
      /// Applied once per non-empty piece, in left-to-right order, to produce each list element.
      /// </summary>
      public FSharpFunc<string, BoolExpr> mkBoolVar;

      [DebuggerNonUserCode()]
      internal SplitVarNames(FSharpFunc<string, BoolExpr> mkBoolVar) { this.mkBoolVar = mkBoolVar; }
      public sealed override FSharpList<BoolExpr> Invoke(string x)
      {
        // "?", "!" and "," all act as separators wherever they occur, and RemoveEmptyEntries drops
        // empty pieces. So "?a,b" yields the pieces "a" and "b", "a!b" also yields two pieces, and
        // ",," yields an empty list. The marker characters never reach mkBoolVar, so whether a
        // string began with one can be learned only from the raw text, which is what the two
        // prefix tests examine.
        return Microsoft.FSharp.Collections.ListModule.Map<string, BoolExpr>(this.mkBoolVar, Microsoft.FSharp.Collections.ArrayModule.ToList<string>(x.Split(new string[]{"?", "!", ","}, global::System.StringSplitOptions.RemoveEmptyEntries)));
      }
    }
    [Serializable]
    internal sealed partial class BoolExprSetFactory : FSharpFunc<FSharpList<BoolExpr>, FSharpSet<BoolExpr>>
    {
      /// <summary>
      /// Holds no fields, so construction needs no arguments.
      /// </summary>
      [DebuggerNonUserCode()]
      internal BoolExprSetFactory() { }
    }
  }
}
