/*
 * Wraps curried F# functions that take BoolExpr, int and string arguments, so that each argument
 * is applied through a small sealed adapter. Each adapter keeps the curried function in Target.
 * Its Invoke applies one argument to Target and wraps the partly applied result in the adapter for
 * the next arity. Chains end at an adapter whose Invoke returns Target's Unit result directly, so
 * a fully applied chain gives the same result as calling the wrapped function itself. A caller
 * builds the head adapter, such as IndexedBoolExprCurry5, StringCurry3 or StringCurry2B, and each
 * later adapter is created by the previous Invoke.
 */
namespace Cyvenia.Transform;

public static partial class CircuitSynthesis {
  /// <summary>
  /// The three-BoolExpr link of the int-headed four-argument chain: IndexedBoolExprCurry4 leads to
  /// BoolExprCurry4, then to this class, then to BoolCurry2Second. It holds the function that is
  /// still waiting for three BoolExpr arguments.
  /// </summary>
  [System.Serializable]
  internal sealed class BoolExprCurry3A : Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.Unit>>> {
    /// <summary>
    /// Hidden from debugger variable views, so inspecting the adapter does not show the nested
    /// function. Invoke dereferences it with no null check, so it must be set to a real function
    /// before the first call.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.Unit>>> Target;
    /// <summary>
    /// The debugger steps over this constructor as non-user code. The constructor stores the
    /// reference without checking it, so a null target only shows up later as a
    /// NullReferenceException in Invoke.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode]
    internal BoolExprCurry3A(Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.Unit>>> target) {
      this.Target = target;
    }
    /// <summary>
    /// Applies the first of the three remaining BoolExpr arguments. Target.Invoke runs at once, so
    /// any work the wrapped function does on partial application happens here, not when the last
    /// argument arrives.
    /// </summary>
    public override Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.Unit>> Invoke(Cyvenia.Core.Expressions.BoolExpr arg40) {
      Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.Unit>> next = this.Target.Invoke(arg40);
      // The two-argument remainder goes to BoolCurry2Second, not BoolExprCurry2. This chain
      // therefore continues differently from the BoolExprCurry3B path, even though the two classes
      // have identical signatures.
      return new Cyvenia.Transform.CircuitSynthesis.BoolCurry2Second(next);
    }
  }

  /// <summary>
  /// The second link of the IndexedBoolExprCurry4 chain. IndexedBoolExprCurry4.Invoke creates it
  /// after the int argument has been applied, and it still expects four BoolExpr arguments.
  /// </summary>
  [System.Serializable]
  internal sealed class BoolExprCurry4 : Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.Unit>>>> {
    /// <summary>
    /// The function after the int has been applied. It is reached again on every call to Invoke, so
    /// the same adapter can be applied to different first BoolExpr values, giving independent
    /// branches.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.Unit>>>> Target;
    [System.Diagnostics.DebuggerNonUserCode]
    internal BoolExprCurry4(Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.Unit>>>> target) {
      this.Target = target;
    }
    /// <summary>
    /// Applying one BoolExpr here leaves three. For example, f.Invoke(a) calls Target.Invoke(a) and
    /// returns a BoolExprCurry3A around that result, which then takes b, c and d in turn.
    /// </summary>
    public override Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.Unit>>> Invoke(Cyvenia.Core.Expressions.BoolExpr arg30) {
      Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.Unit>>> next = this.Target.Invoke(arg30);
      return new Cyvenia.Transform.CircuitSynthesis.BoolExprCurry3A(next);
    }
  }

  /// <summary>
  /// The head of the four-BoolExpr chain, whose first argument is an int and is applied before any
  /// BoolExpr. Calling Invoke(i) and then Invoke(a) and Invoke(b) allocates a BoolExprCurry4, a
  /// BoolExprCurry3A and a BoolCurry2Second in that order.
  /// </summary>
  [System.Serializable]
  internal sealed class IndexedBoolExprCurry4 : Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.Unit>>>>> {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.Unit>>>>> Target;
    [System.Diagnostics.DebuggerNonUserCode]
    internal IndexedBoolExprCurry4(Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.Unit>>>>> target) {
      this.Target = target;
    }
    /// <summary>
    /// The int goes to Target unchanged with no range check, so negative or large values reach the
    /// wrapped function exactly as given.
    /// </summary>
    public override Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.Unit>>>> Invoke(int arg20) {
      Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.Unit>>>> next = this.Target.Invoke(arg20);
      // Wrapping the result keeps each later step inside this file's adapters rather than handing
      // the caller Target's own partial application.
      return new Cyvenia.Transform.CircuitSynthesis.BoolExprCurry4(next);
    }
  }

  /// <summary>
  /// The last link of the BoolExprCurry5 chain, reached after four BoolExpr arguments. It takes the
  /// final argument and wraps nothing further.
  /// </summary>
  [System.Serializable]
  internal sealed class BoolExprAction2 : Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.Unit> {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.Unit> Target;
    [System.Diagnostics.DebuggerNonUserCode]
    internal BoolExprAction2(Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.Unit> target) {
      this.Target = target;
    }
    /// <summary>
    /// Returns whatever Target returns for the last argument. The fully applied chain therefore
    /// ends with the same Unit result and side effects as the wrapped function alone.
    /// </summary>
    public override Microsoft.FSharp.Core.Unit Invoke(Cyvenia.Core.Expressions.BoolExpr arg70) {
      return this.Target.Invoke(arg70);
    }
  }

  /// <summary>
  /// The two-BoolExpr link that BoolExprCurry3B.Invoke creates. It is the second-to-last step
  /// before BoolExprAction2.
  /// </summary>
  [System.Serializable]
  internal sealed class BoolExprCurry2 : Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.Unit>> {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.Unit>> Target;
    [System.Diagnostics.DebuggerNonUserCode]
    internal BoolExprCurry2(Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.Unit>> target) {
      this.Target = target;
    }
    /// <summary>
    /// Applies the second-to-last BoolExpr. Target is called now, and only the one-argument
    /// remainder is kept for the final step.
    /// </summary>
    public override Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.Unit> Invoke(Cyvenia.Core.Expressions.BoolExpr arg60) {
      Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.Unit> next = this.Target.Invoke(arg60);
      // BoolExprAction2 takes the final BoolExpr and returns Target's result as it is.
      return new Cyvenia.Transform.CircuitSynthesis.BoolExprAction2(next);
    }
  }

  /// <summary>
  /// The three-BoolExpr link of the five-argument chain. It has the same shape as BoolExprCurry3A
  /// but continues through BoolExprCurry2, so replacing one with the other would change which
  /// classes handle the last two arguments.
  /// </summary>
  [System.Serializable]
  internal sealed class BoolExprCurry3B : Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.Unit>>> {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.Unit>>> Target;
    [System.Diagnostics.DebuggerNonUserCode]
    internal BoolExprCurry3B(Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.Unit>>> target) {
      this.Target = target;
    }
    /// <summary>
    /// One of the three remaining arguments is applied here. Each call builds a new BoolExprCurry2,
    /// so reusing this adapter with different arguments never shares later state between calls.
    /// </summary>
    public override Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.Unit>> Invoke(Cyvenia.Core.Expressions.BoolExpr arg50) {
      Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.Unit>> next = this.Target.Invoke(arg50);
      return new Cyvenia.Transform.CircuitSynthesis.BoolExprCurry2(next);
    }
  }

  /// <summary>
  /// The four-BoolExpr link that BoolExprCurry5.Invoke creates. BoolExprCurry4 leads to
  /// BoolExprCurry3A, while this class leads to BoolExprCurry3B.
  /// </summary>
  [System.Serializable]
  internal sealed class BoolExprCurry4B : Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.Unit>>>> {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.Unit>>>> Target;
    [System.Diagnostics.DebuggerNonUserCode]
    internal BoolExprCurry4B(Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.Unit>>>> target) {
      this.Target = target;
    }
    /// <summary>
    /// Applies one of four remaining arguments, leaving three for the BoolExprCurry3B it returns.
    /// </summary>
    public override Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.Unit>>> Invoke(Cyvenia.Core.Expressions.BoolExpr arg40) {
      Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.Unit>>> next = this.Target.Invoke(arg40);
      return new Cyvenia.Transform.CircuitSynthesis.BoolExprCurry3B(next);
    }
  }

  /// <summary>
  /// The five-BoolExpr link created by IndexedBoolExprCurry5.Invoke once the int has been applied.
  /// It starts the sequence BoolExprCurry4B, BoolExprCurry3B, BoolExprCurry2, BoolExprAction2.
  /// </summary>
  [System.Serializable]
  internal sealed class BoolExprCurry5 : Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.Unit>>>>> {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.Unit>>>>> Target;
    [System.Diagnostics.DebuggerNonUserCode]
    internal BoolExprCurry5(Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.Unit>>>>> target) {
      this.Target = target;
    }
    /// <summary>
    /// For example, with arguments a to e: Invoke(a) gives BoolExprCurry4B, Invoke(b) gives
    /// BoolExprCurry3B, Invoke(c) gives BoolExprCurry2, Invoke(d) gives BoolExprAction2, and
    /// Invoke(e) returns Target's Unit. That is four more allocations after this one.
    /// </summary>
    public override Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.Unit>>>> Invoke(Cyvenia.Core.Expressions.BoolExpr arg30) {
      Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.Unit>>>> next = this.Target.Invoke(arg30);
      return new Cyvenia.Transform.CircuitSynthesis.BoolExprCurry4B(next);
    }
  }

  /// <summary>
  /// The head of the five-BoolExpr chain, which takes an int first. A full application, f.Invoke(3)
  /// followed by five BoolExpr Invokes, makes six Invoke calls on adapters and allocates five
  /// adapters: BoolExprCurry5, BoolExprCurry4B, BoolExprCurry3B, BoolExprCurry2 and
  /// BoolExprAction2.
  /// </summary>
  [System.Serializable]
  internal sealed class IndexedBoolExprCurry5 : Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.Unit>>>>>> {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.Unit>>>>>> Target;
    [System.Diagnostics.DebuggerNonUserCode]
    internal IndexedBoolExprCurry5(Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.Unit>>>>>> target) {
      this.Target = target;
    }
    /// <summary>
    /// The int is forwarded to Target unchanged. The result is wrapped so that the next step
    /// applies the first of five BoolExpr arguments.
    /// </summary>
    public override Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.Unit>>>>> Invoke(int arg20) {
      Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, Microsoft.FSharp.Core.Unit>>>>> next = this.Target.Invoke(arg20);
      return new Cyvenia.Transform.CircuitSynthesis.BoolExprCurry5(next);
    }
  }

  [System.Serializable]
  internal sealed partial class BoolExprToString : Microsoft.FSharp.Core.FSharpFunc<Cyvenia.Core.Expressions.BoolExpr, string> {
    /// <summary>
    /// The constructor takes no arguments and the class has no instance fields, so every instance
    /// behaves the same.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode]
    internal BoolExprToString() {}
    /// <summary>
    /// Built once during type initialisation. Because the object holds no state, this single
    /// Instance can be handed to every caller instead of allocating a new one for each use.
    /// </summary>
    internal static readonly Cyvenia.Transform.CircuitSynthesis.BoolExprToString Instance = new Cyvenia.Transform.CircuitSynthesis.BoolExprToString();
  }

  /// <summary>
  /// The last link of the StringCurry3 chain, reached through StringCurry2. It applies the final
  /// string and returns Target's result directly.
  /// </summary>
  [System.Serializable]
  internal sealed class StringAction : Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit> {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit> Target;
    [System.Diagnostics.DebuggerNonUserCode]
    internal StringAction(Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit> target) {
      this.Target = target;
    }
    /// <summary>
    /// Any null or empty string passes through unchanged. How such values are handled is decided
    /// entirely by Target.
    /// </summary>
    public override Microsoft.FSharp.Core.Unit Invoke(string arg40) {
      return this.Target.Invoke(arg40);
    }
  }

  /// <summary>
  /// The two-string link that StringCurry3.Invoke creates. It leads to StringAction.
  /// </summary>
  [System.Serializable]
  internal sealed class StringCurry2 : Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>> {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>> Target;
    [System.Diagnostics.DebuggerNonUserCode]
    internal StringCurry2(Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>> target) {
      this.Target = target;
    }
    /// <summary>
    /// Applies the second of three strings. Target is called immediately, and the returned
    /// remainder is kept in a new StringAction.
    /// </summary>
    public override Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit> Invoke(string arg30) {
      Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit> next = this.Target.Invoke(arg30);
      return new Cyvenia.Transform.CircuitSynthesis.StringAction(next);
    }
  }

  /// <summary>
  /// The head of the three-string chain. For example, f.Invoke("x") gives a StringCurry2,
  /// .Invoke("y") gives a StringAction, and .Invoke("z") returns Target's Unit, allocating two
  /// adapters along the way.
  /// </summary>
  [System.Serializable]
  internal sealed class StringCurry3 : Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>>> {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>>> Target;
    [System.Diagnostics.DebuggerNonUserCode]
    internal StringCurry3(Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>>> target) {
      this.Target = target;
    }
    /// <summary>
    /// Applies the first string. Each call produces an independent StringCurry2, so one head can be
    /// applied many times with different first strings.
    /// </summary>
    public override Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>> Invoke(string arg20) {
      Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>> next = this.Target.Invoke(arg20);
      return new Cyvenia.Transform.CircuitSynthesis.StringCurry2(next);
    }
  }

  /// <summary>
  /// The final link of the StringCurry2B chain. It applies the last string and returns Target's
  /// result as is.
  /// </summary>
  [System.Serializable]
  internal sealed class StringActionB : Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit> {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit> Target;
    [System.Diagnostics.DebuggerNonUserCode]
    internal StringActionB(Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit> target) {
      this.Target = target;
    }
    /// <summary>
    /// Passes the string straight to Target, so the full chain's side effects are those of the
    /// wrapped function.
    /// </summary>
    public override Microsoft.FSharp.Core.Unit Invoke(string arg30) {
      return this.Target.Invoke(arg30);
    }
  }

  /// <summary>
  /// The head of a separate two-string chain. It matches StringCurry2 in signature but ends in
  /// StringActionB, so the two heads lead to different final classes.
  /// </summary>
  [System.Serializable]
  internal sealed class StringCurry2B : Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>> {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>> Target;
    [System.Diagnostics.DebuggerNonUserCode]
    internal StringCurry2B(Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>> target) {
      this.Target = target;
    }
    /// <summary>
    /// Applies the first string and keeps only the one-argument remainder for StringActionB.
    /// </summary>
    public override Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit> Invoke(string arg20) {
      Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit> next = this.Target.Invoke(arg20);
      return new Cyvenia.Transform.CircuitSynthesis.StringActionB(next);
    }
  }

  /// <summary>
  /// The final link of the StringCurry2C chain. It applies the last string with no extra work.
  /// </summary>
  [System.Serializable]
  internal sealed class StringActionC : Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit> {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit> Target;
    [System.Diagnostics.DebuggerNonUserCode]
    internal StringActionC(Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit> target) {
      this.Target = target;
    }
    /// <summary>
    /// Returns Target's Unit result unchanged.
    /// </summary>
    public override Microsoft.FSharp.Core.Unit Invoke(string arg40) {
      return this.Target.Invoke(arg40);
    }
  }

  /// <summary>
  /// The head of a third two-string chain, ending in StringActionC instead of StringAction or
  /// StringActionB.
  /// </summary>
  [System.Serializable]
  internal sealed class StringCurry2C : Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>> {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>> Target;
    [System.Diagnostics.DebuggerNonUserCode]
    internal StringCurry2C(Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>> target) {
      this.Target = target;
    }
    /// <summary>
    /// For example, f.Invoke("p") calls Target.Invoke("p") at once, and the StringActionC it
    /// returns applies the second string when invoked.
    /// </summary>
    public override Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit> Invoke(string arg30) {
      Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit> next = this.Target.Invoke(arg30);
      return new Cyvenia.Transform.CircuitSynthesis.StringActionC(next);
    }
  }

  [System.Serializable]
  internal sealed partial class StringCurry3B : Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>>> {
    /// <summary>
    /// Holds the curried function that waits for three string arguments. Like the other Target
    /// fields, it is hidden from debugger views.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>>> Target;
  }
}
