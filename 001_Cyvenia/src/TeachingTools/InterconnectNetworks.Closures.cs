/*
 * F# function objects that the InterconnectNetworks code hands to F# library calls and curried
 * printers. Some capture arguments and forward them to ComparatorBdd or BDD.Apply. Others append
 * or filter arrays of integer pairs, test or wrap int options, or print HTML to the console. A
 * group of nested wrappers takes a curried printing function and gives back one that behaves the
 * same. Each partial application passes through a matching wrapper class, so a call chain like
 * f(a)(b)(c) ends in the inner function's own final step.
 */
using System;
using System.Diagnostics;
using System.IO;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Cyvenia.TeachingTools
{
  public static partial class InterconnectNetworks
  {

    internal sealed partial class CapturedLevelFunction : FSharpFunc<int, int>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal CapturedLevelFunction(int[] values, int lower, int upper)
      {
        // The values array is stored by reference, so changes the caller makes to it later show up
        // in every Invoke.
        this.values = values;
        this.lower = lower;
        this.upper = upper;
      }


      /// <summary>
      /// Forwards to ComparatorBdd with the captured array, the argument i, then the captured upper
      /// bound third and the lower bound fourth.
      /// </summary>
      public override int Invoke(int i)
      {
        return ComparatorBdd(this.values, i, upper, lower);
      }
    }

    [Serializable]
    internal sealed partial class ComparatorBddHolder : FSharpFunc<int, int>
    {
      /// <summary>
      /// Passed to ComparatorBdd as its third argument, after x and the call's own argument.
      /// </summary>
      public int n;
      public int[] x;
      /// <summary>
      /// Passed to ComparatorBdd as its fourth argument.
      /// </summary>
      public int k;

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal ComparatorBddHolder(int n, int[] x, int k)
      {
        this.n = n;
        this.x = x;
        this.k = k;
      }

      /// <summary>
      /// Same forwarding as CapturedLevelFunction, with the captured n third and k fourth, so
      /// holder(i) equals ComparatorBdd(x, i, n, k).
      /// </summary>
      public override int Invoke(int i)
      {
        return ComparatorBdd(this.x, i, this.n, this.k);
      }
    }

    [Serializable]
    internal sealed class ImplicationPairFunction : FSharpFunc<int, int>
    {
      public int[] outputVector;

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal ImplicationPairFunction(int[] outputVector)
      {
        this.outputVector = outputVector;
      }


      /// <summary>
      /// Combines neighbouring entries j and j+1 with BDD.Apply using the IMPL operator. For
      /// outputVector [a, b, c], Invoke(0) applies IMPL to a and b, and Invoke(1) applies it to b
      /// and c. j must lie between 0 and Length-2, or the indexing throws IndexOutOfRangeException.
      /// The checked addition throws OverflowException when j is int.MaxValue.
      /// </summary>
      public override int Invoke(int j)
      {
        return Cyvenia.Analysis.BDD.Apply(Cyvenia.Analysis.BDD.BinBoolOps.IMPL, outputVector[j], outputVector[checked(j + 1)]);
      }
    }

    [Serializable]
    internal sealed class ArrayAppendFunction : OptimizedClosures.FSharpFunc<Tuple<int, int>[], Tuple<int, int>[], Tuple<int, int>[]>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal ArrayAppendFunction()
      {
      }


      /// <summary>
      /// Returns a new array with every element of array1 followed by every element of array2, and
      /// leaves both inputs unchanged. ArrayModule.Append rejects a null array with an exception.
      /// </summary>
      public override Tuple<int, int>[] Invoke(Tuple<int, int>[] array1, Tuple<int, int>[] array2)
      {
        return ArrayModule.Append<Tuple<int, int>>(array1, array2);
      }

      /// <summary>
      /// The closure holds no state, so one shared instance serves every caller.
      /// </summary>
      internal static readonly ArrayAppendFunction AppendInstance = new ArrayAppendFunction();
    }

    [Serializable]
    internal sealed class RangeWindowPredicate : FSharpFunc<Tuple<int, int>, bool>
    {
      /// <summary>
      /// Width of the window: with n = 4 and m1 = 2, targets 2 through 5 are accepted.
      /// </summary>
      public int n;
      public int m1;

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal RangeWindowPredicate(int n, int m1)
      {
        this.n = n;
        this.m1 = m1;
      }


      /// <summary>
      /// True only when source is at least m1 and target is below n + m1. With n = 4 and m1 = 2:
      /// (2, 5) passes, (1, 3) fails on source, and (3, 6) fails on target. The predicate puts no
      /// upper limit on source and no lower limit on target. The checked sum throws
      /// OverflowException if n + m1 exceeds int.MaxValue.
      /// </summary>
      public override bool Invoke(Tuple<int, int> tupledArg)
      {
        int source = tupledArg.Item1;
        int target = tupledArg.Item2;
        if (m1 <= source)
          return target < checked(n + m1);
        return false;
      }
    }

    [Serializable]
    internal sealed class BothBelowPredicate<T> : FSharpFunc<Tuple<T, T>, bool>
    {
      public T n;

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal BothBelowPredicate(T n)
      {
        this.n = n;
      }


      /// <summary>
      /// Uses F# generic comparison, so it works for any comparable T. With n = 3, (1, 2) passes,
      /// while (1, 3) and (5, 0) fail. The second comparison runs only if the first succeeds.
      /// </summary>
      public override bool Invoke(Tuple<T, T> tupledArg)
      {
        T source = tupledArg.Item1;
        T target = tupledArg.Item2;
        if (LanguagePrimitives.HashCompare.GenericLessThanIntrinsic<T>(source, n))
          return LanguagePrimitives.HashCompare.GenericLessThanIntrinsic<T>(target, n);
        return false;
      }
    }

    [Serializable]
    internal sealed class FilterPairsFunction<T> : FSharpFunc<Tuple<T, T>[], Tuple<T, T>[]>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<Tuple<T, T>, bool> predicate;

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal FilterPairsFunction(FSharpFunc<Tuple<T, T>, bool> predicate)
      {
        this.predicate = predicate;
      }


      /// <summary>
      /// Keeps, in their original order, the pairs for which the captured predicate returns true,
      /// and returns them as a new array. If no pair passes, the result is an empty array.
      /// </summary>
      public override Tuple<T, T>[] Invoke(Tuple<T, T>[] array)
      {
        return ArrayModule.Filter<Tuple<T, T>>(this.predicate, array);
      }
    }

    [Serializable]
    internal sealed class ArrayConcatFunction : OptimizedClosures.FSharpFunc<Tuple<int, int>[], Tuple<int, int>[], Tuple<int, int>[]>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal ArrayConcatFunction()
      {
      }


      /// <summary>
      /// Has the same behaviour as ArrayAppendFunction: array1's elements, then array2's, in a
      /// fresh array.
      /// </summary>
      public override Tuple<int, int>[] Invoke(Tuple<int, int>[] array1, Tuple<int, int>[] array2)
      {
        return ArrayModule.Append<Tuple<int, int>>(array1, array2);
      }

      /// <summary>
      /// Stateless shared instance.
      /// </summary>
      internal static readonly ArrayConcatFunction ConcatInstance = new ArrayConcatFunction();
    }

    [Serializable]
    internal sealed class LayerMerger : OptimizedClosures.FSharpFunc<Tuple<int, int>[], Tuple<int, int>[], Tuple<int, int>[]>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal LayerMerger()
      {
      }


      /// <summary>
      /// Has the same behaviour as the other two append closures: it joins the two pair arrays in
      /// order into a new array.
      /// </summary>
      public override Tuple<int, int>[] Invoke(Tuple<int, int>[] array1, Tuple<int, int>[] array2)
      {
        return ArrayModule.Append<Tuple<int, int>>(array1, array2);
      }

      /// <summary>
      /// Stateless shared instance.
      /// </summary>
      internal static readonly LayerMerger JoinInstance = new LayerMerger();
    }

    [Serializable]
    internal sealed class OptionHasValueFunction : FSharpFunc<FSharpOption<int>, bool>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal OptionHasValueFunction()
      {
      }


      /// <summary>
      /// F# represents None as null, so an option that is not equal to null is Some. The result is
      /// true for Some(v) with any v, including Some(0), and false for None.
      /// </summary>
      public override bool Invoke(FSharpOption<int> x)
      {
        return !LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<FSharpOption<int>>(x, (FSharpOption<int>)null);
      }

      /// <summary>
      /// Stateless shared instance.
      /// </summary>
      internal static readonly OptionHasValueFunction HasValueInstance = new OptionHasValueFunction();
    }

    [Serializable]
    internal sealed class OptionWrapFunction : FSharpFunc<int, FSharpOption<int>>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal OptionWrapFunction()
      {
      }


      /// <summary>
      /// Never returns None, so both option predicates here give true for its result.
      /// </summary>
      public override FSharpOption<int> Invoke(int Value)
      {
        return FSharpOption<int>.Some(Value);
      }

      /// <summary>
      /// Stateless shared instance.
      /// </summary>
      internal static readonly OptionWrapFunction WrapInstance = new OptionWrapFunction();
    }

    [Serializable]
    internal sealed class OptionNotNullPredicate : FSharpFunc<FSharpOption<int>, bool>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal OptionNotNullPredicate()
      {
      }


      /// <summary>
      /// Makes the same None test as OptionHasValueFunction, but by a direct reference comparison
      /// with null instead of F# generic equality.
      /// </summary>
      public override bool Invoke(FSharpOption<int> option)
      {
        return (object)option != null;
      }

      /// <summary>
      /// Stateless shared instance.
      /// </summary>
      internal static readonly OptionNotNullPredicate NotNullInstance = new OptionNotNullPredicate();
    }

    [Serializable]
    internal sealed class ConsoleStringWriter : FSharpFunc<string, Unit>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal ConsoleStringWriter()
      {
      }


      /// <summary>
      /// Prints s to standard output between a closing and an opening pre tag and ends with a
      /// newline. It closes any preformatted block already open, inserts s as is, and opens a new
      /// block. For s = "&lt;b&gt;x&lt;/b&gt;" the output line is
      /// &lt;/pre&gt;&lt;b&gt;x&lt;/b&gt;&lt;pre&gt;.
      /// </summary>
      public override Unit Invoke(string s)
      {
        // The format takes a single %s hole, so applying the printer to s finishes the output and
        // yields unit.
        PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit> format = new PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit, string>("</pre>%s<pre>\n");
        return PrintfModule.PrintFormatToTextWriter<FSharpFunc<string, Unit>>(Console.Out, format).Invoke(s);
      }

      /// <summary>
      /// Stateless shared instance.
      /// </summary>
      internal static readonly ConsoleStringWriter PreWriterInstance = new ConsoleStringWriter();
    }

    [Serializable]
    internal sealed class UpdateFunctions<T> : OptimizedClosures.FSharpFunc<Tuple<int, T, int>, FSharpSet<Tuple<int, int, int>>, Unit>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal UpdateFunctions()
      {
      }


      /// <summary>
      /// Unpacks the triple and builds the Paull matrix from it and the edge set. It then passes
      /// the same three values, with the matrix, to PrintPaullHtml, so the matrix and its printout
      /// always describe the same parameters.
      /// </summary>
      public override Unit Invoke(Tuple<int, T, int> tupledArg, FSharpSet<Tuple<int, int, int>> edges)
      {
        int first = tupledArg.Item1;
        T second = tupledArg.Item2;
        int third = tupledArg.Item3;
        InterconnectNetworks.PrintPaullHtml<T>(first, second, third, InterconnectNetworks.GetPaullMatrix<T, int>(first, second, third, edges));
        // F# unit is represented by null, so the cast null is the unit result.
        return (Unit)null;
      }

      /// <summary>
      /// Stateless shared instance per T.
      /// </summary>
      internal static readonly UpdateFunctions<T> WriterInstance = new UpdateFunctions<T>();
    }

    [Serializable]
    internal sealed class UnitFunctionAdapter : FSharpFunc<int, Unit>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, Unit> Inner;

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal UnitFunctionAdapter(FSharpFunc<int, Unit> inner)
      {
        this.Inner = inner;
      }


      /// <summary>
      /// Last step of the LeftColumnWriter chain: the call goes straight to the wrapped
      /// one-argument function.
      /// </summary>
      public override Unit Invoke(int value)
      {
        return this.Inner.Invoke(value);
      }
    }

    [Serializable]
    internal sealed class CurriedUnitAdapter : FSharpFunc<int, FSharpFunc<int, Unit>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, FSharpFunc<int, Unit>> Inner;

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal CurriedUnitAdapter(FSharpFunc<int, FSharpFunc<int, Unit>> inner)
      {
        this.Inner = inner;
      }


      /// <summary>
      /// Applies the second argument to the wrapped function and wraps the resulting one-argument
      /// function, so the third argument also passes through a wrapper.
      /// </summary>
      public override FSharpFunc<int, Unit> Invoke(int value)
      {
        FSharpFunc<int, Unit> inner = this.Inner.Invoke(value);
        return new InterconnectNetworks.UnitFunctionAdapter(inner);
      }
    }

    [Serializable]
    internal sealed class LeftColumnWriter : FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, Unit>>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, Unit>>> Inner;

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal LeftColumnWriter(FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, Unit>>> inner)
      {
        this.Inner = inner;
      }


      /// <summary>
      /// First step of a three-argument curried chain. Each application wraps the partial result in
      /// the next wrapper, so LeftColumnWriter(f)(a)(b)(c) runs f(a)(b)(c). Every partial
      /// application allocates a new wrapper object.
      /// </summary>
      public override FSharpFunc<int, FSharpFunc<int, Unit>> Invoke(int value)
      {
        FSharpFunc<int, FSharpFunc<int, Unit>> inner = this.Inner.Invoke(value);
        return new InterconnectNetworks.CurriedUnitAdapter(inner);
      }
    }

    [Serializable]
    internal sealed class UnitFunctionWrapper : FSharpFunc<int, Unit>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, Unit> Inner;

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal UnitFunctionWrapper(FSharpFunc<int, Unit> inner)
      {
        this.Inner = inner;
      }


      /// <summary>
      /// Last step of the MiddleColumnWriter chain, forwarding directly to the wrapped function.
      /// </summary>
      public override Unit Invoke(int value)
      {
        return this.Inner.Invoke(value);
      }
    }

    [Serializable]
    internal sealed class CurriedUnitWrapper : FSharpFunc<int, FSharpFunc<int, Unit>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, FSharpFunc<int, Unit>> Inner;

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal CurriedUnitWrapper(FSharpFunc<int, FSharpFunc<int, Unit>> inner)
      {
        this.Inner = inner;
      }


      /// <summary>
      /// Second step of the MiddleColumnWriter chain. The partial result is passed on in a
      /// UnitFunctionWrapper.
      /// </summary>
      public override FSharpFunc<int, Unit> Invoke(int value)
      {
        FSharpFunc<int, Unit> inner = this.Inner.Invoke(value);
        return new InterconnectNetworks.UnitFunctionWrapper(inner);
      }
    }

    [Serializable]
    internal sealed class MiddleColumnWriter : FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, Unit>>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, Unit>>> Inner;

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal MiddleColumnWriter(FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, Unit>>> inner)
      {
        this.Inner = inner;
      }


      /// <summary>
      /// Built like LeftColumnWriter but from its own wrapper classes:
      /// MiddleColumnWriter(f)(a)(b)(c) runs f(a)(b)(c).
      /// </summary>
      public override FSharpFunc<int, FSharpFunc<int, Unit>> Invoke(int value)
      {
        FSharpFunc<int, FSharpFunc<int, Unit>> inner = this.Inner.Invoke(value);
        return new InterconnectNetworks.CurriedUnitWrapper(inner);
      }
    }

    [Serializable]
    internal sealed class UnitFunctionDecorator : FSharpFunc<int, Unit>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, Unit> Inner;

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal UnitFunctionDecorator(FSharpFunc<int, Unit> inner)
      {
        this.Inner = inner;
      }


      public override Unit Invoke(int value)
      {
        // Last step of the RightColumnWriter chain.
        return this.Inner.Invoke(value);
      }
    }

    [Serializable]
    internal sealed class CurriedUnitDecorator : FSharpFunc<int, FSharpFunc<int, Unit>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, FSharpFunc<int, Unit>> Inner;

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal CurriedUnitDecorator(FSharpFunc<int, FSharpFunc<int, Unit>> inner)
      {
        this.Inner = inner;
      }


      /// <summary>
      /// Second step of the RightColumnWriter chain. The partial result is passed on in a
      /// UnitFunctionDecorator.
      /// </summary>
      public override FSharpFunc<int, Unit> Invoke(int value)
      {
        FSharpFunc<int, Unit> inner = this.Inner.Invoke(value);
        return new InterconnectNetworks.UnitFunctionDecorator(inner);
      }
    }

    [Serializable]
    internal sealed class RightColumnWriter : FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, Unit>>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, Unit>>> Inner;

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal RightColumnWriter(FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, Unit>>> inner)
      {
        this.Inner = inner;
      }


      /// <summary>
      /// A third instance of the same three-level forwarding: RightColumnWriter(f)(a)(b)(c) runs
      /// f(a)(b)(c).
      /// </summary>
      public override FSharpFunc<int, FSharpFunc<int, Unit>> Invoke(int value)
      {
        FSharpFunc<int, FSharpFunc<int, Unit>> inner = this.Inner.Invoke(value);
        return new InterconnectNetworks.CurriedUnitDecorator(inner);
      }
    }

    [Serializable]
    internal sealed class EdgeMatcher : FSharpFunc<Tuple<int, int, int>, bool>
    {
      public int l;
      public int r;

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal EdgeMatcher(int l, int r)
      {
        this.l = l;
        this.r = r;
      }


      /// <summary>
      /// Matches on the first and third components only; the middle value is ignored. With l = 1
      /// and r = 4, (1, 7, 4) and (1, 0, 4) match, but (1, 7, 5) and (2, 7, 4) do not.
      /// </summary>
      public override bool Invoke(Tuple<int, int, int> tupledArg)
      {
        int left = tupledArg.Item1;
        int middle = tupledArg.Item2;
        int right = tupledArg.Item3;
        if (left == l)
          return right == r;
        return false;
      }
    }

    [Serializable]
    internal sealed class UnitFunctionAdapter4 : FSharpFunc<int, Unit>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, Unit> Inner;

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal UnitFunctionAdapter4(FSharpFunc<int, Unit> inner)
      {
        this.Inner = inner;
      }


      public override Unit Invoke(int value)
      {
        // Innermost step of the four-level FirstRouteCellWriter chain.
        return this.Inner.Invoke(value);
      }
    }

    [Serializable]
    internal sealed class CurriedUnitMapper : FSharpFunc<int, FSharpFunc<int, Unit>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, FSharpFunc<int, Unit>> Inner;

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal CurriedUnitMapper(FSharpFunc<int, FSharpFunc<int, Unit>> inner)
      {
        this.Inner = inner;
      }


      public override FSharpFunc<int, Unit> Invoke(int value)
      {
        // Third step of the FirstRouteCellWriter chain. It wraps the function that takes the last
        // argument.
        FSharpFunc<int, Unit> inner = this.Inner.Invoke(value);
        return new InterconnectNetworks.UnitFunctionAdapter4(inner);
      }
    }

    [Serializable]
    internal sealed class CurriedUnitMapper3 : FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, Unit>>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, Unit>>> Inner;

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal CurriedUnitMapper3(FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, Unit>>> inner)
      {
        this.Inner = inner;
      }


      public override FSharpFunc<int, FSharpFunc<int, Unit>> Invoke(int value)
      {
        // Second step of the FirstRouteCellWriter chain. It wraps the two-argument remainder in a
        // CurriedUnitMapper.
        FSharpFunc<int, FSharpFunc<int, Unit>> inner = this.Inner.Invoke(value);
        return new InterconnectNetworks.CurriedUnitMapper(inner);
      }
    }

    [Serializable]
    internal sealed class FirstRouteCellWriter : FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, Unit>>>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, Unit>>>> Inner;

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal FirstRouteCellWriter(FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, Unit>>>> inner)
      {
        this.Inner = inner;
      }


      /// <summary>
      /// Four-argument counterpart of the column writers: FirstRouteCellWriter(f)(a)(b)(c)(d) runs
      /// f(a)(b)(c)(d), through CurriedUnitMapper3, CurriedUnitMapper and UnitFunctionAdapter4 in
      /// that order.
      /// </summary>
      public override FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, Unit>>> Invoke(int value)
      {
        FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, Unit>>> inner = this.Inner.Invoke(value);
        return new InterconnectNetworks.CurriedUnitMapper3(inner);
      }
    }

    [Serializable]
    internal sealed class UnitFunctionDecorator4 : FSharpFunc<int, Unit>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, Unit> Inner;

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal UnitFunctionDecorator4(FSharpFunc<int, Unit> inner)
      {
        this.Inner = inner;
      }


      public override Unit Invoke(int value)
      {
        // Last step of the two-level CurriedUnitDecorator2 chain.
        return this.Inner.Invoke(value);
      }
    }

    [Serializable]
    internal sealed class CurriedUnitDecorator2 : FSharpFunc<int, FSharpFunc<int, Unit>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, FSharpFunc<int, Unit>> Inner;

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal CurriedUnitDecorator2(FSharpFunc<int, FSharpFunc<int, Unit>> inner)
      {
        this.Inner = inner;
      }


      /// <summary>
      /// Two-argument forwarding: CurriedUnitDecorator2(f)(a)(b) runs f(a)(b), with a
      /// UnitFunctionDecorator4 around the partial result.
      /// </summary>
      public override FSharpFunc<int, Unit> Invoke(int value)
      {
        FSharpFunc<int, Unit> inner = this.Inner.Invoke(value);
        return new InterconnectNetworks.UnitFunctionDecorator4(inner);
      }
    }

    [Serializable]
    internal sealed partial class CurriedUnitHolder : FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, Unit>>>
    {
      /// <summary>
      /// The wrapped three-argument curried function.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, Unit>>> Inner;
    }
  }
}
