/*
 * Closure objects let F# code pass transition-relation operations around as curried function
 * values; a transition relation here is a set of (state, state) pairs. Several shared `FSharpRef`
 * cells (an association table, the sets of all and of new relations, and an operation table keyed
 * by relation pairs) are captured together with `multiplyTransRel` and handed unchanged to
 * `Automata.ExpandTransRelPowers`. That call receives the first set argument and returns an inner
 * function over `IEnumerable`, which a small wrapper invokes with the second set.
 * `TransRelMultiplier` curries `Automata.ComposeTransRelations` the same way. The remaining
 * classes are a structural-equality predicate, a count-equals-one filter, and two identical
 * int-to-`BoolVar` mappers.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using static Cyvenia.Core.Expressions;
using static Cyvenia.Core.Names;

namespace Cyvenia.Analysis
{
  public static partial class Automata
  {
    [Serializable]
    internal sealed partial class TransRelEnumerationClosure<input,state> : FSharpFunc<IEnumerable<FSharpSet<Tuple<state,state>>>,Microsoft.FSharp.Core.Unit>
    {
      /// <summary>
      /// Generic type function; it is stored here and used nowhere in the shown members of this
      /// class, and whoever applies it picks the type arguments.
      /// </summary>
      public Microsoft.FSharp.Core.FSharpTypeFunc multiplyTransRel;
      /// <summary>
      /// Mutable reference cell mapping each relation to a set of input lists; every closure built
      /// from the same cell sees updates written through any of them.
      /// </summary>
      public Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Collections.FSharpMap<Microsoft.FSharp.Collections.FSharpSet<System.Tuple<state,state>>,Microsoft.FSharp.Collections.FSharpSet<Microsoft.FSharp.Collections.FSharpList<input>>>> assocTable;
      /// <summary>
      /// Reference cell holding the set of relations gathered so far; shared by reference, so
      /// replacing its contents is visible to every holder of the cell.
      /// </summary>
      public Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Collections.FSharpSet<Microsoft.FSharp.Collections.FSharpSet<System.Tuple<state,state>>>> allTransRels;
      /// <summary>
      /// Reference cell holding a second set of relations, shared in the same way as
      /// `allTransRels`.
      /// </summary>
      public Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Collections.FSharpSet<Microsoft.FSharp.Collections.FSharpSet<System.Tuple<state,state>>>> newTransRels;
      /// <summary>
      /// Reference cell mapping an ordered pair of relations to a resulting relation; because the
      /// key is a tuple, (a, b) and (b, a) are distinct entries.
      /// </summary>
      public Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Collections.FSharpMap<System.Tuple<Microsoft.FSharp.Collections.FSharpSet<System.Tuple<state,state>>,Microsoft.FSharp.Collections.FSharpSet<System.Tuple<state,state>>>,Microsoft.FSharp.Collections.FSharpSet<System.Tuple<state,state>>>> operTable;
      /// <summary>
      /// Sequence of relations captured by value; unlike the fields above it is not wrapped in a
      /// reference cell, so later reassignment elsewhere is not seen here.
      /// </summary>
      public IEnumerable<FSharpSet<Tuple<state,state>>> trSet1;
      /// <summary>
      /// Debugger steps over this constructor; it only copies the six captured values into fields.
      /// </summary>
      [DebuggerNonUserCode]
      internal TransRelEnumerationClosure(Microsoft.FSharp.Core.FSharpTypeFunc multiplyTransRel, Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Collections.FSharpMap<Microsoft.FSharp.Collections.FSharpSet<System.Tuple<state,state>>,Microsoft.FSharp.Collections.FSharpSet<Microsoft.FSharp.Collections.FSharpList<input>>>> assocTable, Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Collections.FSharpSet<Microsoft.FSharp.Collections.FSharpSet<System.Tuple<state,state>>>> allTransRels, Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Collections.FSharpSet<Microsoft.FSharp.Collections.FSharpSet<System.Tuple<state,state>>>> newTransRels, Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Collections.FSharpMap<System.Tuple<Microsoft.FSharp.Collections.FSharpSet<System.Tuple<state,state>>,Microsoft.FSharp.Collections.FSharpSet<System.Tuple<state,state>>>,Microsoft.FSharp.Collections.FSharpSet<System.Tuple<state,state>>>> operTable, IEnumerable<FSharpSet<Tuple<state,state>>> trSet1) : base()
      {
        // Each assignment copies a reference, so the cells here are the same objects the caller
        // holds, not snapshots of their contents.
        this.multiplyTransRel = multiplyTransRel;
        this.assocTable = assocTable;
        this.allTransRels = allTransRels;
        this.newTransRels = newTransRels;
        this.operTable = operTable;
        this.trSet1 = trSet1;
      }
    }

    /// <summary>
    /// Second stage of `TransRelSetProcessor`: receives the second set argument and forwards it to
    /// the function that `ExpandTransRelPowers` returned for the first.
    /// </summary>
    [Serializable]
    internal sealed class TransRelSetAdapter<state> : FSharpFunc<FSharpSet<FSharpSet<Tuple<state,state>>>,Microsoft.FSharp.Core.Unit>
    {
      /// <summary>
      /// Hidden from debugger variable views; holds the partially applied result of
      /// `ExpandTransRelPowers`.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<IEnumerable<FSharpSet<Tuple<state,state>>>,Microsoft.FSharp.Core.Unit> Inner;
      [DebuggerNonUserCode]
      internal TransRelSetAdapter(FSharpFunc<IEnumerable<FSharpSet<Tuple<state,state>>>,Microsoft.FSharp.Core.Unit> inner) : base()
      {
        this.Inner = inner;
      }
      /// <summary>
      /// `FSharpSet&lt;T&gt;` implements `IEnumerable&lt;T&gt;`, so the cast is a reference
      /// conversion with no copying; the set is enumerated in the set's own sorted order.
      /// </summary>
      public override Microsoft.FSharp.Core.Unit Invoke(FSharpSet<FSharpSet<Tuple<state,state>>> transRels)
      {
        return Inner.Invoke((IEnumerable<FSharpSet<Tuple<state,state>>>) transRels);
      }
    }

    /// <summary>
    /// Curried two-argument function over sets of relations: invoking it with the first set runs
    /// `ExpandTransRelPowers` at once, and only the returned wrapper accepts the second set.
    /// </summary>
    [Serializable]
    internal sealed class TransRelSetProcessor<input,state> : FSharpFunc<FSharpSet<FSharpSet<Tuple<state,state>>>,FSharpFunc<FSharpSet<FSharpSet<Tuple<state,state>>>,Microsoft.FSharp.Core.Unit>>
    {
      /// <summary>
      /// These five fields are the state passed on, untouched, to every `ExpandTransRelPowers`
      /// call; the reference cells are shared with the creator of this closure.
      /// </summary>
      public Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Collections.FSharpMap<Microsoft.FSharp.Collections.FSharpSet<System.Tuple<state,state>>,Microsoft.FSharp.Collections.FSharpSet<Microsoft.FSharp.Collections.FSharpList<input>>>> assocTable;
      public Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Collections.FSharpSet<Microsoft.FSharp.Collections.FSharpSet<System.Tuple<state,state>>>> allTransRels;
      public Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Collections.FSharpSet<Microsoft.FSharp.Collections.FSharpSet<System.Tuple<state,state>>>> newTransRels;
      public Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Collections.FSharpMap<System.Tuple<Microsoft.FSharp.Collections.FSharpSet<System.Tuple<state,state>>,Microsoft.FSharp.Collections.FSharpSet<System.Tuple<state,state>>>,Microsoft.FSharp.Collections.FSharpSet<System.Tuple<state,state>>>> operTable;
      public Microsoft.FSharp.Core.FSharpTypeFunc multiplyTransRel;
      [DebuggerNonUserCode]
      internal TransRelSetProcessor(Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Collections.FSharpMap<Microsoft.FSharp.Collections.FSharpSet<System.Tuple<state,state>>,Microsoft.FSharp.Collections.FSharpSet<Microsoft.FSharp.Collections.FSharpList<input>>>> assocTable, Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Collections.FSharpSet<Microsoft.FSharp.Collections.FSharpSet<System.Tuple<state,state>>>> allTransRels, Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Collections.FSharpSet<Microsoft.FSharp.Collections.FSharpSet<System.Tuple<state,state>>>> newTransRels, Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Collections.FSharpMap<System.Tuple<Microsoft.FSharp.Collections.FSharpSet<System.Tuple<state,state>>,Microsoft.FSharp.Collections.FSharpSet<System.Tuple<state,state>>>,Microsoft.FSharp.Collections.FSharpSet<System.Tuple<state,state>>>> operTable, Microsoft.FSharp.Core.FSharpTypeFunc multiplyTransRel) : base()
      {
        this.assocTable = assocTable;
        this.allTransRels = allTransRels;
        this.newTransRels = newTransRels;
        this.operTable = operTable;
        this.multiplyTransRel = multiplyTransRel;
      }
      /// <summary>
      /// Invoking this closure twice with the same set calls `ExpandTransRelPowers` twice; nothing
      /// is cached here, so any memoisation would have to go through the shared tables.
      /// </summary>
      public override FSharpFunc<FSharpSet<FSharpSet<Tuple<state,state>>>,Microsoft.FSharp.Core.Unit> Invoke(FSharpSet<FSharpSet<Tuple<state,state>>> transRels)
      {
        // The argument order here (type function first, the four reference cells next, the set
        // last) has to match the `ExpandTransRelPowers` signature exactly.
        FSharpFunc<IEnumerable<FSharpSet<Tuple<state,state>>>,Microsoft.FSharp.Core.Unit> inner = Automata.ExpandTransRelPowers<input,state>(multiplyTransRel, assocTable, allTransRels, newTransRels, operTable, transRels);
        // Wrapping lets the returned value accept an `FSharpSet` while the inner function expects
        // an `IEnumerable`.
        return new TransRelSetAdapter<state>(inner);
      }
    }

    /// <summary>
    /// Second stage of `TransRelSetFactory`; its behaviour matches `TransRelSetAdapter` line for
    /// line.
    /// </summary>
    [Serializable]
    internal sealed class TransRelSetForwarder<state> : FSharpFunc<FSharpSet<FSharpSet<Tuple<state,state>>>,Microsoft.FSharp.Core.Unit>
    {
      /// <summary>
      /// Hidden from debugger views; holds the inner function from `ExpandTransRelPowers`.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<IEnumerable<FSharpSet<Tuple<state,state>>>,Microsoft.FSharp.Core.Unit> Inner;
      [DebuggerNonUserCode]
      internal TransRelSetForwarder(FSharpFunc<IEnumerable<FSharpSet<Tuple<state,state>>>,Microsoft.FSharp.Core.Unit> inner) : base()
      {
        this.Inner = inner;
      }
      /// <summary>
      /// Casts the set to `IEnumerable` without copying and passes it through, returning the inner
      /// call's `Unit`.
      /// </summary>
      public override Microsoft.FSharp.Core.Unit Invoke(FSharpSet<FSharpSet<Tuple<state,state>>> transRels)
      {
        return Inner.Invoke((IEnumerable<FSharpSet<Tuple<state,state>>>) transRels);
      }
    }

    /// <summary>
    /// Behaves exactly like `TransRelSetProcessor`: the same fields, the same call to
    /// `ExpandTransRelPowers`. The only difference is that its result is wrapped in
    /// `TransRelSetForwarder`.
    /// </summary>
    [Serializable]
    internal sealed class TransRelSetFactory<input,state> : FSharpFunc<FSharpSet<FSharpSet<Tuple<state,state>>>,FSharpFunc<FSharpSet<FSharpSet<Tuple<state,state>>>,Microsoft.FSharp.Core.Unit>>
    {
      /// <summary>
      /// These captured values are passed to `ExpandTransRelPowers` in the same order as in
      /// `TransRelSetProcessor`.
      /// </summary>
      public Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Collections.FSharpMap<Microsoft.FSharp.Collections.FSharpSet<System.Tuple<state,state>>,Microsoft.FSharp.Collections.FSharpSet<Microsoft.FSharp.Collections.FSharpList<input>>>> assocTable;
      public Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Collections.FSharpSet<Microsoft.FSharp.Collections.FSharpSet<System.Tuple<state,state>>>> allTransRels;
      public Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Collections.FSharpSet<Microsoft.FSharp.Collections.FSharpSet<System.Tuple<state,state>>>> newTransRels;
      public Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Collections.FSharpMap<System.Tuple<Microsoft.FSharp.Collections.FSharpSet<System.Tuple<state,state>>,Microsoft.FSharp.Collections.FSharpSet<System.Tuple<state,state>>>,Microsoft.FSharp.Collections.FSharpSet<System.Tuple<state,state>>>> operTable;
      public Microsoft.FSharp.Core.FSharpTypeFunc multiplyTransRel;
      [DebuggerNonUserCode]
      internal TransRelSetFactory(Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Collections.FSharpMap<Microsoft.FSharp.Collections.FSharpSet<System.Tuple<state,state>>,Microsoft.FSharp.Collections.FSharpSet<Microsoft.FSharp.Collections.FSharpList<input>>>> assocTable, Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Collections.FSharpSet<Microsoft.FSharp.Collections.FSharpSet<System.Tuple<state,state>>>> allTransRels, Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Collections.FSharpSet<Microsoft.FSharp.Collections.FSharpSet<System.Tuple<state,state>>>> newTransRels, Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Collections.FSharpMap<System.Tuple<Microsoft.FSharp.Collections.FSharpSet<System.Tuple<state,state>>,Microsoft.FSharp.Collections.FSharpSet<System.Tuple<state,state>>>,Microsoft.FSharp.Collections.FSharpSet<System.Tuple<state,state>>>> operTable, Microsoft.FSharp.Core.FSharpTypeFunc multiplyTransRel) : base()
      {
        this.assocTable = assocTable;
        this.allTransRels = allTransRels;
        this.newTransRels = newTransRels;
        this.operTable = operTable;
        this.multiplyTransRel = multiplyTransRel;
      }
      /// <summary>
      /// The first set argument goes straight to `ExpandTransRelPowers`; the second arrives later
      /// through the returned forwarder.
      /// </summary>
      public override FSharpFunc<FSharpSet<FSharpSet<Tuple<state,state>>>,Microsoft.FSharp.Core.Unit> Invoke(FSharpSet<FSharpSet<Tuple<state,state>>> transRels)
      {
        // All state flows through the shared reference cells, so any effects of this call appear
        // in the tables held by every sibling closure.
        FSharpFunc<IEnumerable<FSharpSet<Tuple<state,state>>>,Microsoft.FSharp.Core.Unit> inner = Automata.ExpandTransRelPowers<input,state>(multiplyTransRel, assocTable, allTransRels, newTransRels, operTable, transRels);
        // The forwarder adapts the second argument from `FSharpSet` to `IEnumerable`.
        return new TransRelSetForwarder<state>(inner);
      }
    }

    /// <summary>
    /// Second stage of `TransRelSetCombiner`; it behaves exactly like `TransRelSetAdapter`.
    /// </summary>
    [Serializable]
    internal sealed class TransRelSetCaller<state> : FSharpFunc<FSharpSet<FSharpSet<Tuple<state,state>>>,Microsoft.FSharp.Core.Unit>
    {
      /// <summary>
      /// Hidden from debugger views; holds the partially applied `ExpandTransRelPowers` result.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<IEnumerable<FSharpSet<Tuple<state,state>>>,Microsoft.FSharp.Core.Unit> Inner;
      [DebuggerNonUserCode]
      internal TransRelSetCaller(FSharpFunc<IEnumerable<FSharpSet<Tuple<state,state>>>,Microsoft.FSharp.Core.Unit> inner) : base()
      {
        this.Inner = inner;
      }
      /// <summary>
      /// Passes the set on as an `IEnumerable` without copying it.
      /// </summary>
      public override Microsoft.FSharp.Core.Unit Invoke(FSharpSet<FSharpSet<Tuple<state,state>>> transRels)
      {
        return Inner.Invoke((IEnumerable<FSharpSet<Tuple<state,state>>>) transRels);
      }
    }

    /// <summary>
    /// Another curried wrapper around `ExpandTransRelPowers`, identical to `TransRelSetProcessor`
    /// except that its result is wrapped in `TransRelSetCaller`.
    /// </summary>
    [Serializable]
    internal sealed class TransRelSetCombiner<input,state> : FSharpFunc<FSharpSet<FSharpSet<Tuple<state,state>>>,FSharpFunc<FSharpSet<FSharpSet<Tuple<state,state>>>,Microsoft.FSharp.Core.Unit>>
    {
      /// <summary>
      /// Captured reference cells; the same cells are probably shared by several of these wrapper
      /// instances, so keep the argument order consistent when constructing one.
      /// </summary>
      public Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Collections.FSharpMap<Microsoft.FSharp.Collections.FSharpSet<System.Tuple<state,state>>,Microsoft.FSharp.Collections.FSharpSet<Microsoft.FSharp.Collections.FSharpList<input>>>> assocTable;
      public Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Collections.FSharpSet<Microsoft.FSharp.Collections.FSharpSet<System.Tuple<state,state>>>> allTransRels;
      public Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Collections.FSharpSet<Microsoft.FSharp.Collections.FSharpSet<System.Tuple<state,state>>>> newTransRels;
      public Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Collections.FSharpMap<System.Tuple<Microsoft.FSharp.Collections.FSharpSet<System.Tuple<state,state>>,Microsoft.FSharp.Collections.FSharpSet<System.Tuple<state,state>>>,Microsoft.FSharp.Collections.FSharpSet<System.Tuple<state,state>>>> operTable;
      public Microsoft.FSharp.Core.FSharpTypeFunc multiplyTransRel;
      [DebuggerNonUserCode]
      internal TransRelSetCombiner(Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Collections.FSharpMap<Microsoft.FSharp.Collections.FSharpSet<System.Tuple<state,state>>,Microsoft.FSharp.Collections.FSharpSet<Microsoft.FSharp.Collections.FSharpList<input>>>> assocTable, Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Collections.FSharpSet<Microsoft.FSharp.Collections.FSharpSet<System.Tuple<state,state>>>> allTransRels, Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Collections.FSharpSet<Microsoft.FSharp.Collections.FSharpSet<System.Tuple<state,state>>>> newTransRels, Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Collections.FSharpMap<System.Tuple<Microsoft.FSharp.Collections.FSharpSet<System.Tuple<state,state>>,Microsoft.FSharp.Collections.FSharpSet<System.Tuple<state,state>>>,Microsoft.FSharp.Collections.FSharpSet<System.Tuple<state,state>>>> operTable, Microsoft.FSharp.Core.FSharpTypeFunc multiplyTransRel) : base()
      {
        this.assocTable = assocTable;
        this.allTransRels = allTransRels;
        this.newTransRels = newTransRels;
        this.operTable = operTable;
        this.multiplyTransRel = multiplyTransRel;
      }
      /// <summary>
      /// Calls `ExpandTransRelPowers` eagerly with the first set and returns a wrapper that waits
      /// for the second.
      /// </summary>
      public override FSharpFunc<FSharpSet<FSharpSet<Tuple<state,state>>>,Microsoft.FSharp.Core.Unit> Invoke(FSharpSet<FSharpSet<Tuple<state,state>>> transRels)
      {
        // The captured `multiplyTransRel` is passed as the first argument of
        // `ExpandTransRelPowers`.
        FSharpFunc<IEnumerable<FSharpSet<Tuple<state,state>>>,Microsoft.FSharp.Core.Unit> inner = Automata.ExpandTransRelPowers<input,state>(multiplyTransRel, assocTable, allTransRels, newTransRels, operTable, transRels);
        return new TransRelSetCaller<state>(inner);
      }
    }

    /// <summary>
    /// Second stage of `TransRelSetBuilder`, with the same forwarding behaviour as the other
    /// wrapper classes.
    /// </summary>
    [Serializable]
    internal sealed class TransRelSetInvoker<state> : FSharpFunc<FSharpSet<FSharpSet<Tuple<state,state>>>,Microsoft.FSharp.Core.Unit>
    {
      /// <summary>
      /// Hidden from debugger views; holds the inner function over `IEnumerable`.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<IEnumerable<FSharpSet<Tuple<state,state>>>,Microsoft.FSharp.Core.Unit> Inner;
      [DebuggerNonUserCode]
      internal TransRelSetInvoker(FSharpFunc<IEnumerable<FSharpSet<Tuple<state,state>>>,Microsoft.FSharp.Core.Unit> inner) : base()
      {
        this.Inner = inner;
      }
      /// <summary>
      /// The cast lets a set-typed argument reach the sequence-typed inner function.
      /// </summary>
      public override Microsoft.FSharp.Core.Unit Invoke(FSharpSet<FSharpSet<Tuple<state,state>>> transRels)
      {
        return Inner.Invoke((IEnumerable<FSharpSet<Tuple<state,state>>>) transRels);
      }
    }

    /// <summary>
    /// The fourth curried wrapper over `ExpandTransRelPowers`, identical in shape to
    /// `TransRelSetProcessor`; its second stage is `TransRelSetInvoker`.
    /// </summary>
    [Serializable]
    internal sealed class TransRelSetBuilder<input,state> : FSharpFunc<FSharpSet<FSharpSet<Tuple<state,state>>>,FSharpFunc<FSharpSet<FSharpSet<Tuple<state,state>>>,Microsoft.FSharp.Core.Unit>>
    {
      /// <summary>
      /// These fields mirror the constructor parameters one for one and are never reassigned after
      /// construction.
      /// </summary>
      public Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Collections.FSharpMap<Microsoft.FSharp.Collections.FSharpSet<System.Tuple<state,state>>,Microsoft.FSharp.Collections.FSharpSet<Microsoft.FSharp.Collections.FSharpList<input>>>> assocTable;
      public Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Collections.FSharpSet<Microsoft.FSharp.Collections.FSharpSet<System.Tuple<state,state>>>> allTransRels;
      public Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Collections.FSharpSet<Microsoft.FSharp.Collections.FSharpSet<System.Tuple<state,state>>>> newTransRels;
      public Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Collections.FSharpMap<System.Tuple<Microsoft.FSharp.Collections.FSharpSet<System.Tuple<state,state>>,Microsoft.FSharp.Collections.FSharpSet<System.Tuple<state,state>>>,Microsoft.FSharp.Collections.FSharpSet<System.Tuple<state,state>>>> operTable;
      public Microsoft.FSharp.Core.FSharpTypeFunc multiplyTransRel;
      [DebuggerNonUserCode]
      internal TransRelSetBuilder(Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Collections.FSharpMap<Microsoft.FSharp.Collections.FSharpSet<System.Tuple<state,state>>,Microsoft.FSharp.Collections.FSharpSet<Microsoft.FSharp.Collections.FSharpList<input>>>> assocTable, Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Collections.FSharpSet<Microsoft.FSharp.Collections.FSharpSet<System.Tuple<state,state>>>> allTransRels, Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Collections.FSharpSet<Microsoft.FSharp.Collections.FSharpSet<System.Tuple<state,state>>>> newTransRels, Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Collections.FSharpMap<System.Tuple<Microsoft.FSharp.Collections.FSharpSet<System.Tuple<state,state>>,Microsoft.FSharp.Collections.FSharpSet<System.Tuple<state,state>>>,Microsoft.FSharp.Collections.FSharpSet<System.Tuple<state,state>>>> operTable, Microsoft.FSharp.Core.FSharpTypeFunc multiplyTransRel) : base()
      {
        this.assocTable = assocTable;
        this.allTransRels = allTransRels;
        this.newTransRels = newTransRels;
        this.operTable = operTable;
        this.multiplyTransRel = multiplyTransRel;
      }
      /// <summary>
      /// Work happens on the first application; the returned invoker only supplies the second set.
      /// </summary>
      public override FSharpFunc<FSharpSet<FSharpSet<Tuple<state,state>>>,Microsoft.FSharp.Core.Unit> Invoke(FSharpSet<FSharpSet<Tuple<state,state>>> transRels)
      {
        // Results are not kept here; they flow through the shared reference cells passed in.
        FSharpFunc<IEnumerable<FSharpSet<Tuple<state,state>>>,Microsoft.FSharp.Core.Unit> inner = Automata.ExpandTransRelPowers<input,state>(multiplyTransRel, assocTable, allTransRels, newTransRels, operTable, transRels);
        // The invoker converts the second set argument to `IEnumerable` before calling the inner
        // function.
        return new TransRelSetInvoker<state>(inner);
      }
    }

    /// <summary>
    /// Second stage of `TransRelMultiplier`: takes the second relation and returns whatever the
    /// inner composition function yields for it.
    /// </summary>
    [Serializable]
    internal sealed class TransRelNormalizer<state> : FSharpFunc<FSharpSet<Tuple<state,state>>,FSharpSet<Tuple<state,state>>>
    {
      /// <summary>
      /// Hidden from debugger views; holds `ComposeTransRelations` already applied to the first
      /// relation.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<IEnumerable<Tuple<state,state>>,FSharpSet<Tuple<state,state>>> Inner;
      [DebuggerNonUserCode]
      internal TransRelNormalizer(FSharpFunc<IEnumerable<Tuple<state,state>>,FSharpSet<Tuple<state,state>>> inner) : base()
      {
        this.Inner = inner;
      }
      /// <summary>
      /// The set is cast to `IEnumerable` without copying, and the result is returned directly as
      /// an `FSharpSet`.
      /// </summary>
      public override FSharpSet<Tuple<state,state>> Invoke(FSharpSet<Tuple<state,state>> transRel)
      {
        return Inner.Invoke((IEnumerable<Tuple<state,state>>) transRel);
      }
    }

    /// <summary>
    /// Curried function over two relations that delegates to `ComposeTransRelations` with all three
    /// type arguments set to `state`, so its inputs and output share one state type.
    /// </summary>
    [Serializable]
    internal sealed class TransRelMultiplier<state> : FSharpFunc<FSharpSet<Tuple<state,state>>,FSharpFunc<FSharpSet<Tuple<state,state>>,FSharpSet<Tuple<state,state>>>>
    {
      /// <summary>
      /// Takes no captured values, so a single shared instance serves every call.
      /// </summary>
      [DebuggerNonUserCode]
      internal TransRelMultiplier() : base()
      {
      }
      /// <summary>
      /// Stage one: fixes the first relation and returns a function that waits for the second.
      /// </summary>
      public override FSharpFunc<FSharpSet<Tuple<state,state>>,FSharpSet<Tuple<state,state>>> Invoke(FSharpSet<Tuple<state,state>> transRel)
      {
        // The first relation is passed to `ComposeTransRelations`, which yields a function over a
        // sequence of pairs.
        FSharpFunc<IEnumerable<Tuple<state,state>>,FSharpSet<Tuple<state,state>>> inner = Automata.ComposeTransRelations<state,state,state>(transRel);
        return new TransRelNormalizer<state>(inner);
      }
      /// <summary>
      /// Cached singleton per `state` type, used instead of allocating a new closure each time.
      /// </summary>
      internal static readonly TransRelMultiplier<state> Instance = new TransRelMultiplier<state>();
    }

    /// <summary>
    /// Predicate matching relations equal to `trNew`; F# generic equality on sets compares their
    /// elements, so two distinct set objects with the same pairs match.
    /// </summary>
    [Serializable]
    internal sealed class SameTransRelPredicate<state> : FSharpFunc<FSharpSet<Tuple<state,state>>,bool>
    {
      /// <summary>
      /// Relation that every candidate is compared against; it is fixed when the predicate is
      /// built.
      /// </summary>
      public FSharpSet<Tuple<state,state>> trNew;
      [DebuggerNonUserCode]
      internal SameTransRelPredicate(FSharpSet<Tuple<state,state>> trNew) : base()
      {
        this.trNew = trNew;
      }
      /// <summary>
      /// Example: with `trNew` = {(1,2)}, a freshly built set {(1,2)} returns true, while
      /// {(1,2),(2,3)} returns false.
      /// </summary>
      public override bool Invoke(FSharpSet<Tuple<state,state>> x)
      {
        // Uses F# structural equality rather than reference equality, so tuple elements are
        // compared through their own equality.
        return LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<FSharpSet<Tuple<state,state>>>(x, trNew);
      }
    }

    /// <summary>
    /// Filter over (relation, count) pairs that keeps only entries whose count is exactly one.
    /// </summary>
    [Serializable]
    internal sealed class TransRelCountIsOne<state> : FSharpFunc<Tuple<FSharpSet<Tuple<state,state>>,int>,bool>
    {
      [DebuggerNonUserCode]
      internal TransRelCountIsOne() : base()
      {
      }
      /// <summary>
      /// The relation in `Item1` is read but not used; only the count decides the result.
      /// </summary>
      public override bool Invoke(Tuple<FSharpSet<Tuple<state,state>>,int> tupledArg)
      {
        FSharpSet<Tuple<state,state>> transRel = tupledArg.Item1;
        int count = tupledArg.Item2;
        // Example: (r, 1) gives true, while (r, 0) and (r, 2) give false; negative counts also
        // give false.
        return count == 1;
      }
      /// <summary>
      /// Shared singleton, since the predicate captures no state.
      /// </summary>
      internal static readonly TransRelCountIsOne<state> Instance = new TransRelCountIsOne<state>();
    }

    /// <summary>
    /// Maps an integer to a Boolean variable expression whose name is built from that integer.
    /// </summary>
    [Serializable]
    internal sealed class IntToBoolVarMapper : FSharpFunc<int, BoolExpr>
    {
      [DebuggerNonUserCode]
      internal IntToBoolVarMapper() : base()
      {
      }
      /// <summary>
      /// Example: 3 becomes `BoolVar` named `NewBasicName(3)`; equal integers produce equal names,
      /// so repeated calls refer to the same variable.
      /// </summary>
      public override BoolExpr Invoke(int x)
      {
        return BoolExpr.NewBoolVar(QName.NewBasicName(x));
      }
      /// <summary>
      /// Single shared instance, since the mapper has no captured state.
      /// </summary>
      internal static readonly IntToBoolVarMapper Instance = new IntToBoolVarMapper();
    }

    /// <summary>
    /// Same mapping as `IntToBoolVarMapper`: an integer becomes a `BoolVar` named by
    /// `QName.NewBasicName`.
    /// </summary>
    [Serializable]
    internal sealed class IntToBoolVarFactory : FSharpFunc<int, BoolExpr>
    {
      [DebuggerNonUserCode]
      internal IntToBoolVarFactory() : base()
      {
      }
      /// <summary>
      /// Equal inputs always produce the same variable name, so results from this factory and from
      /// `IntToBoolVarMapper` coincide for the same integer.
      /// </summary>
      public override BoolExpr Invoke(int x)
      {
        return BoolExpr.NewBoolVar(QName.NewBasicName(x));
      }
      /// <summary>
      /// Shared singleton for this stateless mapper.
      /// </summary>
      internal static readonly IntToBoolVarFactory Instance = new IntToBoolVarFactory();
    }
  }
}
