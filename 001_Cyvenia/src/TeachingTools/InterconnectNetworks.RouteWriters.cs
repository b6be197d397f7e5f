/*
 * Wraps curried F# functions in small closure classes, and adds helpers that take one half of a
 * two-element tuple or render sets of boolean expressions as text. A wrapper whose Inner still
 * expects more arguments applies Inner to one argument and wraps the partial result in the next
 * wrapper down, so a curried function takes one argument per Invoke. The last wrapper in a chain
 * returns Inner's own result. FirstLine and SecondLine read Item1 and Item2, and the generic type
 * functions and pair-array converters reach the tuples only through them.
 * BoolSetConjunctionFormatter uses the shared BoolExprToStringMapper instance to turn each
 * expression into text before joining.
 */
using System;
using Microsoft.FSharp.Core;
using Unit = Microsoft.FSharp.Core.Unit;

namespace Cyvenia.TeachingTools
{
  public static partial class InterconnectNetworks
  {
    internal partial class CurriedUnitHolder : FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, Unit>>>
    {
      /// <summary>
      /// Holds a three-argument curried function that returns Unit; it is the second link of the
      /// chain that SecondRouteCellWriter starts.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal CurriedUnitHolder(FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, Unit>>> inner)
      {
        this.Inner = inner;
      }
      /// <summary>
      /// Applies Inner to the first of the three remaining arguments and wraps the two-argument
      /// remainder, so the caller gets a wrapper and not Inner's raw partial application.
      /// </summary>
      public override FSharpFunc<int, FSharpFunc<int, Unit>> Invoke(int value)
      {
        FSharpFunc<int, FSharpFunc<int, Unit>> next = Inner.Invoke(value);
        // The remainder goes into CurriedUnitDecorator2, which takes the next argument in the same
        // one-at-a-time way.
        return new CurriedUnitDecorator2(next);
      }
    }
    /// <summary>
    /// Entry point of a four-argument curried Unit function: the first Invoke returns a
    /// CurriedUnitHolder, whose Invoke leads to a CurriedUnitDecorator2.
    /// </summary>
    [global::System.Serializable]
    internal class SecondRouteCellWriter : FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, Unit>>>>
    {
      /// <summary>
      /// The wrapped four-argument function; nothing runs until Invoke is called, so the arguments
      /// are supplied only through the chain of wrappers.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, Unit>>>> Inner;
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal SecondRouteCellWriter(FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, Unit>>>> inner)
      {
        this.Inner = inner;
      }
      /// <summary>
      /// Applying one int yields a three-argument function, which is wrapped so that the later
      /// arguments also pass through wrapper types.
      /// </summary>
      public override FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, Unit>>> Invoke(int value)
      {
        FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, Unit>>> next = Inner.Invoke(value);
        return new CurriedUnitHolder(next);
      }
    }
    /// <summary>
    /// Last link of the ThirdRouteCellWriter chain: by the time it is built, three of the four ints
    /// have been applied, and its Invoke passes the final int to Inner and returns Inner's Unit.
    /// </summary>
    [global::System.Serializable]
    internal class IntUnitApplyOne : FSharpFunc<int, Unit>
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<int, Unit> Inner;
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal IntUnitApplyOne(FSharpFunc<int, Unit> inner)
      {
        this.Inner = inner;
      }
      /// <summary>
      /// Inner's result is returned as it is, so any side effect of the curried function happens
      /// here, on the final argument.
      /// </summary>
      public override Unit Invoke(int value)
      {
        return Inner.Invoke(value);
      }
    }
    /// <summary>
    /// Third link of the ThirdRouteCellWriter chain; it applies the third int and hands the
    /// one-argument remainder to IntUnitApplyOne.
    /// </summary>
    [global::System.Serializable]
    internal class IntCurryUnitApplyOne : FSharpFunc<int, FSharpFunc<int, Unit>>
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<int, FSharpFunc<int, Unit>> Inner;
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal IntCurryUnitApplyOne(FSharpFunc<int, FSharpFunc<int, Unit>> inner)
      {
        this.Inner = inner;
      }
      public override FSharpFunc<int, Unit> Invoke(int value)
      {
        FSharpFunc<int, Unit> next = Inner.Invoke(value);
        return new IntUnitApplyOne(next);
      }
    }
    /// <summary>
    /// Second link of the ThirdRouteCellWriter chain; it applies the second int and passes the
    /// two-argument remainder to IntCurryUnitApplyOne.
    /// </summary>
    [global::System.Serializable]
    internal class IntCurryApplyThree : FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, Unit>>>
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, Unit>>> Inner;
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal IntCurryApplyThree(FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, Unit>>> inner)
      {
        this.Inner = inner;
      }
      public override FSharpFunc<int, FSharpFunc<int, Unit>> Invoke(int value)
      {
        FSharpFunc<int, FSharpFunc<int, Unit>> next = Inner.Invoke(value);
        return new IntCurryUnitApplyOne(next);
      }
    }
    /// <summary>
    /// Starts the chain ThirdRouteCellWriter, then IntCurryApplyThree, then IntCurryUnitApplyOne,
    /// then IntUnitApplyOne. A call f.Invoke(a).Invoke(b).Invoke(c).Invoke(d) therefore reaches
    /// Inner with the ints a, b, c and d in that order, through four wrapper objects.
    /// </summary>
    [global::System.Serializable]
    internal class ThirdRouteCellWriter : FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, Unit>>>>
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, Unit>>>> Inner;
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal ThirdRouteCellWriter(FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, Unit>>>> inner)
      {
        this.Inner = inner;
      }
      public override FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, Unit>>> Invoke(int value)
      {
        FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, Unit>>> next = Inner.Invoke(value);
        // The three-argument remainder left after the first int goes into IntCurryApplyThree, the
        // next link of this chain.
        return new IntCurryApplyThree(next);
      }
    }
    /// <summary>
    /// Last link of the IntCurryApplyFive chain; it passes its int to Inner and returns Inner's
    /// Unit.
    /// </summary>
    [global::System.Serializable]
    internal class IntUnitApplyTwo : FSharpFunc<int, Unit>
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<int, Unit> Inner;
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal IntUnitApplyTwo(FSharpFunc<int, Unit> inner)
      {
        this.Inner = inner;
      }
      public override Unit Invoke(int value)
      {
        return Inner.Invoke(value);
      }
    }
    /// <summary>
    /// Middle link of the IntCurryApplyFive chain; it applies one int and wraps the rest in
    /// IntUnitApplyTwo.
    /// </summary>
    [global::System.Serializable]
    internal class IntCurryUnitApplyTwo : FSharpFunc<int, FSharpFunc<int, Unit>>
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<int, FSharpFunc<int, Unit>> Inner;
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal IntCurryUnitApplyTwo(FSharpFunc<int, FSharpFunc<int, Unit>> inner)
      {
        this.Inner = inner;
      }
      public override FSharpFunc<int, Unit> Invoke(int value)
      {
        FSharpFunc<int, Unit> next = Inner.Invoke(value);
        return new IntUnitApplyTwo(next);
      }
    }
    /// <summary>
    /// Takes a three-argument curried Unit function one int at a time: IntCurryApplyFive, then
    /// IntCurryUnitApplyTwo, then IntUnitApplyTwo, and the third Invoke returns Inner's result.
    /// </summary>
    [global::System.Serializable]
    internal class IntCurryApplyFive : FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, Unit>>>
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, Unit>>> Inner;
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal IntCurryApplyFive(FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, Unit>>> inner)
      {
        this.Inner = inner;
      }
      public override FSharpFunc<int, FSharpFunc<int, Unit>> Invoke(int value)
      {
        FSharpFunc<int, FSharpFunc<int, Unit>> next = Inner.Invoke(value);
        return new IntCurryUnitApplyTwo(next);
      }
    }
    /// <summary>
    /// Last link of the IntCurryApplySix chain; it forwards the final int to Inner.
    /// </summary>
    [global::System.Serializable]
    internal class IntUnitApplyThree : FSharpFunc<int, Unit>
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<int, Unit> Inner;
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal IntUnitApplyThree(FSharpFunc<int, Unit> inner)
      {
        this.Inner = inner;
      }
      public override Unit Invoke(int value)
      {
        return Inner.Invoke(value);
      }
    }
    /// <summary>
    /// Middle link of the IntCurryApplySix chain; it applies one int and wraps the rest in
    /// IntUnitApplyThree.
    /// </summary>
    [global::System.Serializable]
    internal class IntCurryUnitApplyThree : FSharpFunc<int, FSharpFunc<int, Unit>>
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<int, FSharpFunc<int, Unit>> Inner;
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal IntCurryUnitApplyThree(FSharpFunc<int, FSharpFunc<int, Unit>> inner)
      {
        this.Inner = inner;
      }
      public override FSharpFunc<int, Unit> Invoke(int value)
      {
        FSharpFunc<int, Unit> next = Inner.Invoke(value);
        return new IntUnitApplyThree(next);
      }
    }
    /// <summary>
    /// Same three-step shape as IntCurryApplyFive, but its links are IntCurryUnitApplyThree and
    /// then IntUnitApplyThree.
    /// </summary>
    [global::System.Serializable]
    internal class IntCurryApplySix : FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, Unit>>>
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, Unit>>> Inner;
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal IntCurryApplySix(FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, Unit>>> inner)
      {
        this.Inner = inner;
      }
      public override FSharpFunc<int, FSharpFunc<int, Unit>> Invoke(int value)
      {
        FSharpFunc<int, FSharpFunc<int, Unit>> next = Inner.Invoke(value);
        return new IntCurryUnitApplyThree(next);
      }
    }
    /// <summary>
    /// Final step of the StringCurryApplyOne pair; it returns the string that Inner produces from
    /// the second string.
    /// </summary>
    [global::System.Serializable]
    internal class StringApplyOne : FSharpFunc<string, string>
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<string, string> Inner;
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal StringApplyOne(FSharpFunc<string, string> inner)
      {
        this.Inner = inner;
      }
      public override string Invoke(string value)
      {
        return Inner.Invoke(value);
      }
    }
    /// <summary>
    /// Takes a two-argument curried string function one string at a time: the first Invoke returns
    /// a StringApplyOne, and invoking that returns Inner's string.
    /// </summary>
    [global::System.Serializable]
    internal class StringCurryApplyOne : FSharpFunc<string, FSharpFunc<string, string>>
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<string, FSharpFunc<string, string>> Inner;
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal StringCurryApplyOne(FSharpFunc<string, FSharpFunc<string, string>> inner)
      {
        this.Inner = inner;
      }
      public override FSharpFunc<string, string> Invoke(string value)
      {
        FSharpFunc<string, string> next = Inner.Invoke(value);
        return new StringApplyOne(next);
      }
    }
    /// <summary>
    /// Final step of the StringCurryApplyTwo pair; it forwards the second string to Inner.
    /// </summary>
    [global::System.Serializable]
    internal class StringApplyTwo : FSharpFunc<string, string>
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<string, string> Inner;
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal StringApplyTwo(FSharpFunc<string, string> inner)
      {
        this.Inner = inner;
      }
      public override string Invoke(string value)
      {
        return Inner.Invoke(value);
      }
    }
    /// <summary>
    /// Same two-step shape as StringCurryApplyOne, ending in StringApplyTwo instead.
    /// </summary>
    [global::System.Serializable]
    internal class StringCurryApplyTwo : FSharpFunc<string, FSharpFunc<string, string>>
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<string, FSharpFunc<string, string>> Inner;
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal StringCurryApplyTwo(FSharpFunc<string, FSharpFunc<string, string>> inner)
      {
        this.Inner = inner;
      }
      public override FSharpFunc<string, string> Invoke(string value)
      {
        FSharpFunc<string, string> next = Inner.Invoke(value);
        return new StringApplyTwo(next);
      }
    }
    [global::System.Serializable]
    internal partial class BoolExprToStringMapper : FSharpFunc<global::Cyvenia.Core.Expressions.BoolExpr, string>
    {
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal BoolExprToStringMapper()
      {
      }

      /// <summary>
      /// The text comes only from BoolExpr.ToString. A null condition has no instance to call, so
      /// it throws NullReferenceException.
      /// </summary>
      public override string Invoke(global::Cyvenia.Core.Expressions.BoolExpr condition)
      {
        return condition.ToString();
      }
      /// <summary>
      /// The mapper has no fields, so this single shared instance can serve every call;
      /// BoolSetConjunctionFormatter uses it.
      /// </summary>
      internal static readonly BoolExprToStringMapper Instance = new BoolExprToStringMapper();
    }
    /// <summary>
    /// Renders a set of boolean expressions as one conjunction string, using the same separator
    /// between every two neighbouring terms.
    /// </summary>
    [global::System.Serializable]
    internal class BoolSetConjunctionFormatter : FSharpFunc<global::Microsoft.FSharp.Collections.FSharpSet<global::Cyvenia.Core.Expressions.BoolExpr>, string>
    {
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal BoolSetConjunctionFormatter()
      {
      }
      public override string Invoke(global::Microsoft.FSharp.Collections.FSharpSet<global::Cyvenia.Core.Expressions.BoolExpr> conditions)
      {
        // SetModule.Map yields a set of strings, so two expressions with the same text appear once
        // and the terms come out in the set's sorted string order. For example, expressions
        // printing as "b" and "a" give "a \wedge b", a one-element set gives its text with no
        // separator, and an empty set gives an empty string.
        return string.Join(@" \wedge ", global::Microsoft.FSharp.Collections.SetModule.Map(BoolExprToStringMapper.Instance, conditions));
      }
      /// <summary>
      /// Shared instance; the formatter keeps no state between calls.
      /// </summary>
      internal static readonly BoolSetConjunctionFormatter Instance = new BoolSetConjunctionFormatter();
    }
    // FirstLine p is the first and SecondLine p the second line of the link p
    internal static T FirstLine<T>(global::System.Tuple<T, T> pair)
    {
      // A null pair throws NullReferenceException here, because Item1 is read without a check.
      return pair.Item1;
    }

    internal static T SecondLine<T>(global::System.Tuple<T, T> pair)
    {
      // As with FirstLine, a null pair throws NullReferenceException when Item2 is read.
      return pair.Item2;
    }

    /// <summary>
    /// An F# type function: Specialize&lt;T&gt; produces the FirstLine selector for tuples whose
    /// two halves share the type T.
    /// </summary>
    [global::System.Serializable]
    internal class GenericPairFunctionFactory : FSharpTypeFunc
    {
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal GenericPairFunctionFactory()
      {
      }
      [global::System.Diagnostics.DebuggerNonUserCode()]
      public override object Specialize<T>()
      {
        // Each call creates a new GenericPairFunction<T>, returned as object; the caller must cast
        // it to FSharpFunc<Tuple<T, T>, T>.
        return new GenericPairFunction<T>(this);
      }
      internal static readonly GenericPairFunctionFactory Instance = new GenericPairFunctionFactory();
    }
    /// <summary>
    /// Function value that gives the first item of a Tuple&lt;T, T&gt;, built by
    /// GenericPairFunctionFactory.
    /// </summary>
    [global::System.Serializable]
    internal class GenericPairFunction<T> : FSharpFunc<global::System.Tuple<T, T>, T>
    {
      /// <summary>
      /// Holds the factory passed to the constructor.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public GenericPairFunctionFactory Specializer;
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal GenericPairFunction(GenericPairFunctionFactory factory)
      {
        Specializer = factory;
      }
      public override T Invoke(global::System.Tuple<T, T> pair)
      {
        // Both halves of the pair have type T. The pair goes to FirstLine whole, with no check here, so
        // a null pair reaches FirstLine unchanged.
        return FirstLine<T>(pair);
      }
    }
    /// <summary>
    /// Maps an array of int pairs to the array of their first items.
    /// </summary>
    [global::System.Serializable]
    internal class IntPairArrayConverter : FSharpFunc<global::System.Tuple<int, int>[], int[]>
    {
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal IntPairArrayConverter()
      {
      }
      public override int[] Invoke(global::System.Tuple<int, int>[] array)
      {
        // A null array is rejected here with ArgumentNullException, before any output array is
        // allocated.
        if (array == null)
        {
          throw new global::System.ArgumentNullException("array");
        }
        // The output has the same length as the input, and result[index] depends only on
        // array[index], so positions line up with the pairs. A null element is passed to FirstLine as it
        // is.
        int[] result = new int[array.Length];
        // For example, [(3, 7), (5, 1)] gives [3, 5]; an empty input gives an empty array and the
        // loop body never runs.
        int index = 0;
        for (; index < result.Length; index = index + 1)
        {
          result[index] = FirstLine<int>(array[index]);
        }
        return result;
      }
      /// <summary>
      /// Shared instance; the converter has no fields.
      /// </summary>
      internal static readonly IntPairArrayConverter Instance = new IntPairArrayConverter();
    }
    /// <summary>
    /// Reduces an array of int pairs to one int in two steps: converter turns the pairs into ints,
    /// and ArrayMaxOrZero reduces that int array.
    /// </summary>
    [global::System.Serializable]
    internal class IntPairArrayReducer : FSharpFunc<global::System.Tuple<int, int>[], int>
    {
      /// <summary>
      /// Any pair-array-to-int-array function can go here; IntPairArrayConverter and
      /// IntPairArrayTransform both have this type.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<global::System.Tuple<int, int>[], int[]> converter;
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal IntPairArrayReducer(FSharpFunc<global::System.Tuple<int, int>[], int[]> converter)
      {
        this.converter = converter;
      }
      public override int Invoke(global::System.Tuple<int, int>[] pairs)
      {
        // When converter is IntPairArrayConverter.Instance or IntPairArrayTransform.Instance, a
        // null pairs array throws ArgumentNullException before ArrayMaxOrZero is reached.
        return ArrayMaxOrZero(converter.Invoke(pairs));
      }
    }
    /// <summary>
    /// Final step of the BoolExprStringUnitCurry pair; it passes the string to Inner and returns
    /// Inner's Unit.
    /// </summary>
    [global::System.Serializable]
    internal class StringUnitApplyOne : FSharpFunc<string, Unit>
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<string, Unit> Inner;
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal StringUnitApplyOne(FSharpFunc<string, Unit> inner)
      {
        this.Inner = inner;
      }
      public override Unit Invoke(string value)
      {
        return Inner.Invoke(value);
      }
    }
    /// <summary>
    /// Takes a curried function of a BoolExpr and then a string one argument at a time: the
    /// BoolExpr is applied first, and the string goes through StringUnitApplyOne.
    /// </summary>
    [global::System.Serializable]
    internal class BoolExprStringUnitCurry : FSharpFunc<global::Cyvenia.Core.Expressions.BoolExpr, FSharpFunc<string, Unit>>
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<global::Cyvenia.Core.Expressions.BoolExpr, FSharpFunc<string, Unit>> Inner;
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal BoolExprStringUnitCurry(FSharpFunc<global::Cyvenia.Core.Expressions.BoolExpr, FSharpFunc<string, Unit>> inner)
      {
        this.Inner = inner;
      }
      public override FSharpFunc<string, Unit> Invoke(global::Cyvenia.Core.Expressions.BoolExpr value)
      {
        FSharpFunc<string, Unit> next = Inner.Invoke(value);
        return new StringUnitApplyOne(next);
      }
    }
    /// <summary>
    /// Final step of the BoolExprStringUnitCurryTwo pair; it forwards the string to Inner.
    /// </summary>
    [global::System.Serializable]
    internal class StringUnitApplyTwo : FSharpFunc<string, Unit>
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<string, Unit> Inner;
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal StringUnitApplyTwo(FSharpFunc<string, Unit> inner)
      {
        this.Inner = inner;
      }
      public override Unit Invoke(string value)
      {
        return Inner.Invoke(value);
      }
    }
    /// <summary>
    /// Same two-step shape as BoolExprStringUnitCurry, ending in StringUnitApplyTwo instead.
    /// </summary>
    [global::System.Serializable]
    internal class BoolExprStringUnitCurryTwo : FSharpFunc<global::Cyvenia.Core.Expressions.BoolExpr, FSharpFunc<string, Unit>>
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<global::Cyvenia.Core.Expressions.BoolExpr, FSharpFunc<string, Unit>> Inner;
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal BoolExprStringUnitCurryTwo(FSharpFunc<global::Cyvenia.Core.Expressions.BoolExpr, FSharpFunc<string, Unit>> inner)
      {
        this.Inner = inner;
      }
      public override FSharpFunc<string, Unit> Invoke(global::Cyvenia.Core.Expressions.BoolExpr value)
      {
        FSharpFunc<string, Unit> next = Inner.Invoke(value);
        return new StringUnitApplyTwo(next);
      }
    }
    /// <summary>
    /// Counterpart of GenericPairFunctionFactory that specializes to the SecondLine selector.
    /// </summary>
    [global::System.Serializable]
    internal class PairLastFunctionFactory : FSharpTypeFunc
    {
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal PairLastFunctionFactory()
      {
      }
      [global::System.Diagnostics.DebuggerNonUserCode()]
      public override object Specialize<T>()
      {
        // Like GenericPairFunctionFactory, this creates a new function object for each
        // specialization, typed as object.
        return new PairLastFunction<T>(this);
      }
      internal static readonly PairLastFunctionFactory Instance = new PairLastFunctionFactory();
    }
    /// <summary>
    /// Function value that gives the second item of a Tuple&lt;T, T&gt;.
    /// </summary>
    [global::System.Serializable]
    internal class PairLastFunction<T> : FSharpFunc<global::System.Tuple<T, T>, T>
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public PairLastFunctionFactory Specializer;
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal PairLastFunction(PairLastFunctionFactory factory)
      {
        Specializer = factory;
      }
      public override T Invoke(global::System.Tuple<T, T> pair)
      {
        // The pair goes to SecondLine whole, with no check here, so a null pair reaches SecondLine unchanged.
        return SecondLine<T>(pair);
      }
    }
    /// <summary>
    /// Maps an array of int pairs to the array of their second items; it mirrors
    /// IntPairArrayConverter.
    /// </summary>
    [global::System.Serializable]
    internal class IntPairArrayTransform : FSharpFunc<global::System.Tuple<int, int>[], int[]>
    {
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal IntPairArrayTransform()
      {
      }
      public override int[] Invoke(global::System.Tuple<int, int>[] array)
      {
        // Same null check as IntPairArrayConverter, so a null array never reaches the loop.
        if (array == null)
        {
          throw new global::System.ArgumentNullException("array");
        }
        // The output has the same length as the input, and result[index] depends only on
        // array[index]. A null element is passed to SecondLine as it is.
        int[] result = new int[array.Length];
        // For example, [(3, 7), (5, 1)] gives [7, 1], while IntPairArrayConverter gives [3, 5] for
        // the same input.
        int index = 0;
        for (; index < result.Length; index = index + 1)
        {
          result[index] = SecondLine<int>(array[index]);
        }
        return result;
      }
      /// <summary>
      /// Shared instance; the transform keeps no state.
      /// </summary>
      internal static readonly IntPairArrayTransform Instance = new IntPairArrayTransform();
    }
  }
}
