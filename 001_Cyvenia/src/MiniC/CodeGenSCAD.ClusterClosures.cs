/*
 * Closure objects for CodeGenSCAD, each an F# function value that keeps its captured values in
 * fields and either forwards to a static helper or waits for one more argument. A chain of type
 * functions fixes the four type parameters of a generic pair-set function, one per Specialize
 * call, and each stage passes along Network and the stages before it; the last stage is
 * PairSetFunction, which hands its argument to NegateCluster. Several curried factories take a
 * bool, an int or a set of ints, build an inner function with CreatePolarityFilter,
 * CreateIndexSelector or CreateSubsetPruner, and wrap it in an adapter that accepts a pair of
 * FSharpSets instead of a pair of sequences. The closures that capture nodEquCluster and
 * bufEquCluster hold those reference cells themselves, not the maps inside them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Cyvenia.MiniC{
  public static partial class CodeGenSCAD
  {
    internal sealed partial class FirstTypeFunc<a> : FSharpTypeFunc
    {
      /// <summary>
      /// Fixes the second type parameter. The returned SecondTypeFunc gets Network and this object
      /// as Outer, so later stages can still reach every earlier one.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      public override object Specialize<b>()
      {
        return new SecondTypeFunc<a, b>(Network, this);
      }
    }

    /// <summary>
    /// Second stage of the type-function chain. It holds what the first stage captured plus the
    /// first stage itself, and FirstTypeFunc.Specialize is what creates it.
    /// </summary>
    [global::System.Serializable]
    internal sealed class SecondTypeFunc<a, b> : FSharpTypeFunc
    {
      /// <summary>
      /// Captured value handed down unchanged from the first stage. Like the other captured fields,
      /// it is hidden from the debugger.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public TypeFunc Network;

      /// <summary>
      /// The first stage, which created this object.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FirstTypeFunc<a> Outer;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal SecondTypeFunc(TypeFunc network, FirstTypeFunc<a> outer)
      {
        Network = network;
        Outer = outer;
      }

      /// <summary>
      /// Fixes the third type parameter and passes this object on as Middle, so ThirdTypeFunc holds
      /// both earlier stages.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      public override object Specialize<c>()
      {
        return new ThirdTypeFunc<a, b, c>(Network, Outer, this);
      }
    }

    /// <summary>
    /// Third stage. One more Specialize call yields the callable PairSetFunction, so reaching a
    /// usable function takes four Specialize calls in total, fixing a, b, c and d in that order.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ThirdTypeFunc<a, b, c> : FSharpTypeFunc
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public TypeFunc Network;

      /// <summary>
      /// The first stage, passed down through SecondTypeFunc.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FirstTypeFunc<a> Outer;

      /// <summary>
      /// The second stage, kept so it can be handed to PairSetFunction.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public SecondTypeFunc<a, b> Middle;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ThirdTypeFunc(TypeFunc network, FirstTypeFunc<a> outer, SecondTypeFunc<a, b> middle)
      {
        Network = network;
        Outer = outer;
        Middle = middle;
      }

      [global::System.Diagnostics.DebuggerNonUserCode]
      public override object Specialize<d>()
      {
        // Fixes the last type parameter d. Unlike the earlier stages, it returns an ordinary
        // function value rather than another type function; the three stages and Network go along
        // as its captured fields.
        return new PairSetFunction<a, b, c, d>(Network, Outer, Middle, this);
      }
    }

    /// <summary>
    /// Function from a tuple of two pair sequences to a tuple of two F# sets. The set element types
    /// reverse each pair's components: Tuple&lt;b, a&gt; for input pairs Tuple&lt;a, b&gt;, and
    /// Tuple&lt;d, c&gt; for Tuple&lt;c, d&gt;. With a = int and b = string, for example, the first
    /// set holds Tuple&lt;string, int&gt; elements.
    /// </summary>
    [global::System.Serializable]
    internal sealed class PairSetFunction<a, b, c, d> : FSharpFunc<Tuple<IEnumerable<Tuple<a, b>>, IEnumerable<Tuple<c, d>>>, Tuple<FSharpSet<Tuple<b, a>>, FSharpSet<Tuple<d, c>>>>
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public TypeFunc Network;

      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FirstTypeFunc<a> Outer;

      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public SecondTypeFunc<a, b> Middle;

      /// <summary>
      /// The third stage, whose Specialize produced this object.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public ThirdTypeFunc<a, b, c> Inner;
      
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal PairSetFunction(TypeFunc network, FirstTypeFunc<a> outer, SecondTypeFunc<a, b> middle, ThirdTypeFunc<a, b, c> inner)
      {
        Network = network;
        Outer = outer;
        Middle = middle;
        Inner = inner;
      }

      /// <summary>
      /// F# passes a tupled parameter as a single Tuple, so both sequences arrive in tupledArg.
      /// NegateCluster's pair of sets is returned directly.
      /// </summary>
      public override Tuple<FSharpSet<Tuple<b, a>>, FSharpSet<Tuple<d, c>>> Invoke(Tuple<IEnumerable<Tuple<a, b>>, IEnumerable<Tuple<c, d>>> tupledArg)
      {
        // All the work is done by NegateCluster; the captured network and the outer closures are not read
        // here.
        return CodeGenSCAD.NegateCluster<a, b, c, d>(tupledArg);
      }
    }

    /// <summary>
    /// Predicate over an int index that calls ClusterHasCycle for one entry. It stores the
    /// FSharpRef cell itself rather than the array inside it, so ClusterHasCycle receives whatever
    /// the cell holds at call time, not at construction.
    /// </summary>
    [global::System.Serializable]
    internal sealed class NodeClusterPredicate : FSharpFunc<int, bool>
    {
      /// <summary>
      /// Captured network, passed to ClusterHasCycle on every call.
      /// </summary>
      public DataflowProcessNetworks.DataflowProcessNetwork Network;

      /// <summary>
      /// Reference cell around an array whose entries each pair a set of int pairs with a set of
      /// string pairs. These element types match the key types of nodEquCluster and bufEquCluster
      /// below.
      /// </summary>
      public FSharpRef<Tuple<FSharpSet<Tuple<int, int>>, FSharpSet<Tuple<string, string>>>[]> equCluster;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal NodeClusterPredicate(DataflowProcessNetworks.DataflowProcessNetwork network, FSharpRef<Tuple<FSharpSet<Tuple<int, int>>, FSharpSet<Tuple<string, string>>>[]> equCluster)
      {
        this.Network = network;
        this.equCluster = equCluster;
      }

      public override bool Invoke(int i)
      {
        // The network, the cell and the index are passed through to ClusterHasCycle unchanged.
        return CodeGenSCAD.ClusterHasCycle(Network, equCluster, i);
      }
    }

    [global::System.Serializable]
    internal sealed partial class ClusterFilterClosure : FSharpFunc<Tuple<IEnumerable<Tuple<int, int>>, IEnumerable<Tuple<string, string>>>, Unit>
    {
      /// <summary>
      /// Reference cell around a map from int pairs to sets of ints. F# maps are immutable and
      /// change only when a new map is assigned to the cell, so holding the cell lets this closure
      /// see such replacements.
      /// </summary>
      public FSharpRef<FSharpMap<Tuple<int, int>, FSharpSet<int>>> nodEquCluster;
      
      /// <summary>
      /// Same as nodEquCluster, but keyed by string pairs.
      /// </summary>
      public FSharpRef<FSharpMap<Tuple<string, string>, FSharpSet<int>>> bufEquCluster;
      
      /// <summary>
      /// Set of ints captured at construction. The closure's result type is Unit, so any effect of
      /// invoking it is a side effect.
      /// </summary>
      public FSharpSet<int> idxS;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ClusterFilterClosure(FSharpRef<FSharpMap<Tuple<int, int>, FSharpSet<int>>> nodEquCluster, FSharpRef<FSharpMap<Tuple<string, string>, FSharpSet<int>>> bufEquCluster, FSharpSet<int> idxS)
      {
        this.nodEquCluster = nodEquCluster;
        this.bufEquCluster = bufEquCluster;
        this.idxS = idxS;
      }
    }

    [global::System.Serializable]
    internal sealed partial class IndexSelector : FSharpFunc<Tuple<IEnumerable<Tuple<int, int>>, IEnumerable<Tuple<string, string>>>, FSharpSet<int>>
    {
      /// <summary>
      /// The same kind of shared cell as in ClusterFilterClosure. This closure adds a single index
      /// instead of a set.
      /// </summary>
      public FSharpRef<FSharpMap<Tuple<int, int>, FSharpSet<int>>> nodEquCluster;
      
      public FSharpRef<FSharpMap<Tuple<string, string>, FSharpSet<int>>> bufEquCluster;
      
      /// <summary>
      /// Index fixed at construction. The closure's result is a set of ints for the two sequences
      /// it is given.
      /// </summary>
      public int i;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal IndexSelector(FSharpRef<FSharpMap<Tuple<int, int>, FSharpSet<int>>> nodEquCluster, FSharpRef<FSharpMap<Tuple<string, string>, FSharpSet<int>>> bufEquCluster, int i)
      {
        this.nodEquCluster = nodEquCluster;
        this.bufEquCluster = bufEquCluster;
        this.i = i;
      }
    }

    [global::System.Serializable]
    internal sealed partial class PolarityFilter : FSharpFunc<Tuple<IEnumerable<Tuple<int, int>>, IEnumerable<Tuple<string, string>>>, FSharpSet<int>>
    {
      /// <summary>
      /// The same kind of shared cell as in the closures above. Here the extra captured value is a
      /// flag.
      /// </summary>
      public FSharpRef<FSharpMap<Tuple<int, int>, FSharpSet<int>>> nodEquCluster;
      
      public FSharpRef<FSharpMap<Tuple<string, string>, FSharpSet<int>>> bufEquCluster;
      
      /// <summary>
      /// Flag fixed at construction. BoolClusterFactory and BoolClusterCurry each pass their bool
      /// argument to CreatePolarityFilter together with the two cells.
      /// </summary>
      public bool pos;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal PolarityFilter(FSharpRef<FSharpMap<Tuple<int, int>, FSharpSet<int>>> nodEquCluster, FSharpRef<FSharpMap<Tuple<string, string>, FSharpSet<int>>> bufEquCluster, bool pos)
      {
        this.nodEquCluster = nodEquCluster;
        this.bufEquCluster = bufEquCluster;
        this.pos = pos;
      }
    }

    /// <summary>
    /// Adapter from sets to sequences. Tuple and FSharpFunc are classes with invariant type
    /// parameters, so a function over a tuple of IEnumerable values cannot be used where one over a
    /// tuple of FSharpSet values is expected, even though every FSharpSet is an IEnumerable.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ClusterTupleAdapter : FSharpFunc<Tuple<FSharpSet<Tuple<int, int>>, FSharpSet<Tuple<string, string>>>, FSharpSet<int>>
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<Tuple<IEnumerable<Tuple<int, int>>, IEnumerable<Tuple<string, string>>>, FSharpSet<int>> Inner;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ClusterTupleAdapter(FSharpFunc<Tuple<IEnumerable<Tuple<int, int>>, IEnumerable<Tuple<string, string>>>, FSharpSet<int>> inner)
      {
        this.Inner = inner;
      }

      public override FSharpSet<int> Invoke(Tuple<FSharpSet<Tuple<int, int>>, FSharpSet<Tuple<string, string>>> tupledArg)
      {
        FSharpSet<Tuple<int, int>> delim0 = tupledArg.Item1;
        FSharpSet<Tuple<string, string>> ds = tupledArg.Item2;
        // Each set is only upcast, not copied. A new tuple is needed because the incoming tuple
        // has a different generic type. Inner's result is returned as is.
        return Inner.Invoke(new Tuple<IEnumerable<Tuple<int, int>>, IEnumerable<Tuple<string, string>>>((IEnumerable<Tuple<int, int>>) delim0, (IEnumerable<Tuple<string, string>>) ds));
      }
    }

    /// <summary>
    /// Curried function whose first argument is a bool. Each Invoke builds a fresh inner function
    /// through CreatePolarityFilter and wraps it, so two calls with true give two separate function
    /// objects rather than a cached one.
    /// </summary>
    [global::System.Serializable]
    internal sealed class BoolClusterFactory : FSharpFunc<bool, FSharpFunc<Tuple<FSharpSet<Tuple<int, int>>, FSharpSet<Tuple<string, string>>>, FSharpSet<int>>>
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpRef<FSharpMap<Tuple<int, int>, FSharpSet<int>>> nodEquCluster;

      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpRef<FSharpMap<Tuple<string, string>, FSharpSet<int>>> bufEquCluster;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal BoolClusterFactory(FSharpRef<FSharpMap<Tuple<int, int>, FSharpSet<int>>> nodEquCluster, FSharpRef<FSharpMap<Tuple<string, string>, FSharpSet<int>>> bufEquCluster)
      {
        this.nodEquCluster = nodEquCluster;
        this.bufEquCluster = bufEquCluster;
      }

      public override FSharpFunc<Tuple<FSharpSet<Tuple<int, int>>, FSharpSet<Tuple<string, string>>>, FSharpSet<int>> Invoke(bool arg00)
      {
        // The cells are passed as cells, so every filter built here works against the same two
        // cells this factory was given.
        FSharpFunc<Tuple<IEnumerable<Tuple<int, int>>, IEnumerable<Tuple<string, string>>>, FSharpSet<int>> inner = Cyvenia.MiniC.CodeGenSCAD.CreatePolarityFilter(nodEquCluster, bufEquCluster, arg00);
        // The wrapper lets the caller apply the filter to a pair of F# sets.
        return new ClusterTupleAdapter(inner);
      }
    }

    /// <summary>
    /// Behaves exactly like ClusterTupleAdapter; BoolClusterCurry is the only code here that
    /// creates it.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ClusterSetTupleAdapter : FSharpFunc<Tuple<FSharpSet<Tuple<int, int>>, FSharpSet<Tuple<string, string>>>, FSharpSet<int>>
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<Tuple<IEnumerable<Tuple<int, int>>, IEnumerable<Tuple<string, string>>>, FSharpSet<int>> Inner;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ClusterSetTupleAdapter(FSharpFunc<Tuple<IEnumerable<Tuple<int, int>>, IEnumerable<Tuple<string, string>>>, FSharpSet<int>> inner)
      {
        this.Inner = inner;
      }

      public override FSharpSet<int> Invoke(Tuple<FSharpSet<Tuple<int, int>>, FSharpSet<Tuple<string, string>>> tupledArg)
      {
        FSharpSet<Tuple<int, int>> delim0 = tupledArg.Item1;
        FSharpSet<Tuple<string, string>> ds = tupledArg.Item2;
        return Inner.Invoke(new Tuple<IEnumerable<Tuple<int, int>>, IEnumerable<Tuple<string, string>>>((IEnumerable<Tuple<int, int>>) delim0, (IEnumerable<Tuple<string, string>>) ds));
      }
    }

    /// <summary>
    /// Does the same work as BoolClusterFactory and differs only in the wrapper class it returns.
    /// For the same cells and flag, the two give functions that behave alike, so a change to one
    /// should be matched in the other.
    /// </summary>
    [global::System.Serializable]
    internal sealed class BoolClusterCurry : FSharpFunc<bool, FSharpFunc<Tuple<FSharpSet<Tuple<int, int>>, FSharpSet<Tuple<string, string>>>, FSharpSet<int>>>
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpRef<FSharpMap<Tuple<int, int>, FSharpSet<int>>> nodEquCluster;

      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpRef<FSharpMap<Tuple<string, string>, FSharpSet<int>>> bufEquCluster;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal BoolClusterCurry(FSharpRef<FSharpMap<Tuple<int, int>, FSharpSet<int>>> nodEquCluster, FSharpRef<FSharpMap<Tuple<string, string>, FSharpSet<int>>> bufEquCluster)
      {
        this.nodEquCluster = nodEquCluster;
        this.bufEquCluster = bufEquCluster;
      }

      public override FSharpFunc<Tuple<FSharpSet<Tuple<int, int>>, FSharpSet<Tuple<string, string>>>, FSharpSet<int>> Invoke(bool arg00)
      {
        FSharpFunc<Tuple<IEnumerable<Tuple<int, int>>, IEnumerable<Tuple<string, string>>>, FSharpSet<int>> inner = Cyvenia.MiniC.CodeGenSCAD.CreatePolarityFilter(nodEquCluster, bufEquCluster, arg00);
        return new ClusterSetTupleAdapter(inner);
      }
    }

    /// <summary>
    /// Unit-returning counterpart of the set adapters, used by IndexClusterApplier. It converts the
    /// pair of sets the same way and returns whatever Unit value Inner gives back.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ClusterTupleUnitAdapter : FSharpFunc<Tuple<FSharpSet<Tuple<int, int>>, FSharpSet<Tuple<string, string>>>, Unit>
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<Tuple<IEnumerable<Tuple<int, int>>, IEnumerable<Tuple<string, string>>>, Unit> Inner;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ClusterTupleUnitAdapter(FSharpFunc<Tuple<IEnumerable<Tuple<int, int>>, IEnumerable<Tuple<string, string>>>, Unit> inner)
      {
        this.Inner = inner;
      }

      public override Unit Invoke(Tuple<FSharpSet<Tuple<int, int>>, FSharpSet<Tuple<string, string>>> tupledArg)
      {
        FSharpSet<Tuple<int, int>> delim0 = tupledArg.Item1;
        FSharpSet<Tuple<string, string>> ds = tupledArg.Item2;
        return Inner.Invoke(new Tuple<IEnumerable<Tuple<int, int>>, IEnumerable<Tuple<string, string>>>((IEnumerable<Tuple<int, int>>) delim0, (IEnumerable<Tuple<string, string>>) ds));
      }
    }

    /// <summary>
    /// Curried function that takes a set of ints first. The set goes to CreateSubsetPruner with the
    /// two cells, and the result is wrapped so it can be called with a pair of F# sets. Because the
    /// final result is Unit, calling the returned function matters only for its side effects.
    /// </summary>
    [global::System.Serializable]
    internal sealed class IndexClusterApplier : FSharpFunc<FSharpSet<int>, FSharpFunc<Tuple<FSharpSet<Tuple<int, int>>, FSharpSet<Tuple<string, string>>>, Unit>>
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpRef<FSharpMap<Tuple<int, int>, FSharpSet<int>>> nodEquCluster;

      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpRef<FSharpMap<Tuple<string, string>, FSharpSet<int>>> bufEquCluster;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal IndexClusterApplier(FSharpRef<FSharpMap<Tuple<int, int>, FSharpSet<int>>> nodEquCluster, FSharpRef<FSharpMap<Tuple<string, string>, FSharpSet<int>>> bufEquCluster)
      {
        this.nodEquCluster = nodEquCluster;
        this.bufEquCluster = bufEquCluster;
      }

      public override FSharpFunc<Tuple<FSharpSet<Tuple<int, int>>, FSharpSet<Tuple<string, string>>>, Unit> Invoke(FSharpSet<int> arg00)
      {
        // A new pruner is built on every call; nothing is cached between different index sets.
        FSharpFunc<Tuple<IEnumerable<Tuple<int, int>>, IEnumerable<Tuple<string, string>>>, Unit> inner = Cyvenia.MiniC.CodeGenSCAD.CreateSubsetPruner(nodEquCluster, bufEquCluster, arg00);
        return new ClusterTupleUnitAdapter(inner);
      }
    }

    /// <summary>
    /// Set-to-sequence adapter that only IndexClusterFactory creates. It behaves like
    /// ClusterTupleAdapter.
    /// </summary>
    [global::System.Serializable]
    internal sealed class IndexSetTupleAdapter : FSharpFunc<Tuple<FSharpSet<Tuple<int, int>>, FSharpSet<Tuple<string, string>>>, FSharpSet<int>>
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<Tuple<IEnumerable<Tuple<int, int>>, IEnumerable<Tuple<string, string>>>, FSharpSet<int>> Inner;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal IndexSetTupleAdapter(FSharpFunc<Tuple<IEnumerable<Tuple<int, int>>, IEnumerable<Tuple<string, string>>>, FSharpSet<int>> inner)
      {
        this.Inner = inner;
      }

      public override FSharpSet<int> Invoke(Tuple<FSharpSet<Tuple<int, int>>, FSharpSet<Tuple<string, string>>> tupledArg)
      {
        FSharpSet<Tuple<int, int>> delim0 = tupledArg.Item1;
        FSharpSet<Tuple<string, string>> ds = tupledArg.Item2;
        return Inner.Invoke(new Tuple<IEnumerable<Tuple<int, int>>, IEnumerable<Tuple<string, string>>>((IEnumerable<Tuple<int, int>>) delim0, (IEnumerable<Tuple<string, string>>) ds));
      }
    }

    /// <summary>
    /// Curried function that takes an int index first. For index 3, Invoke(3) calls
    /// CreateIndexSelector with the two cells and 3, and the wrapped result maps a pair of F# sets
    /// to a set of ints.
    /// </summary>
    [global::System.Serializable]
    internal sealed class IndexClusterFactory : FSharpFunc<int, FSharpFunc<Tuple<FSharpSet<Tuple<int, int>>, FSharpSet<Tuple<string, string>>>, FSharpSet<int>>>
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpRef<FSharpMap<Tuple<int, int>, FSharpSet<int>>> nodEquCluster;

      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpRef<FSharpMap<Tuple<string, string>, FSharpSet<int>>> bufEquCluster;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal IndexClusterFactory(FSharpRef<FSharpMap<Tuple<int, int>, FSharpSet<int>>> nodEquCluster, FSharpRef<FSharpMap<Tuple<string, string>, FSharpSet<int>>> bufEquCluster)
      {
        this.nodEquCluster = nodEquCluster;
        this.bufEquCluster = bufEquCluster;
      }

      public override FSharpFunc<Tuple<FSharpSet<Tuple<int, int>>, FSharpSet<Tuple<string, string>>>, FSharpSet<int>> Invoke(int arg00)
      {
        // The index is fixed inside the selector here, so the returned function needs only the
        // pair of sets.
        FSharpFunc<Tuple<IEnumerable<Tuple<int, int>>, IEnumerable<Tuple<string, string>>>, FSharpSet<int>> inner = Cyvenia.MiniC.CodeGenSCAD.CreateIndexSelector(nodEquCluster, bufEquCluster, arg00);
        // Wrapping lets callers pass the pair of FSharpSets directly instead of building a tuple
        // of sequences.
        return new IndexSetTupleAdapter(inner);
      }
    }
  }
}
