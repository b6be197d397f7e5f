/*
 * Wraps curried F# functions so they can be applied one argument at a time through
 * FSharpFunc.Invoke, and wraps each returned partial application in another adapter from this set.
 * Data moves down a chain: an int or string goes into the captured function, the next adapter
 * captures the result, and the last stage takes a string and returns Unit. Chains start at
 * FourIntBinder, FinalSumLabelFormatter, FourIntStringBinder, NextLabelFormatter and
 * SvgLinePrinter, and each class's base type spells out its argument shape. The only state a
 * wrapper keeps is its captured function. Each Invoke calls that function at once, so any work it
 * does on partial application runs at that step rather than at the end.
 */
using System.Diagnostics;

namespace Cyvenia.TeachingTools;

using System;
using Microsoft.FSharp.Core;

using Operators = Microsoft.FSharp.Core.Operators;
using Microsoft.FSharp.Collections;

public static partial class ComputerArithmetic
{
  internal sealed partial class IntIntIntStringClosure : FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>>
  {
    /// <summary>
    /// Holds the curried function that is still waiting for three ints and a string; the
    /// constructor sets it, and the attribute hides it from debugger variable views.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>> CapturedFunction;

    [DebuggerNonUserCode]
    internal IntIntIntStringClosure(FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>> capturedFunction)
    {
      this.CapturedFunction = capturedFunction;
    }

    /// <summary>
    /// Applies the first of the three remaining ints, for example 7, to the captured function. The
    /// result still waits for two ints and a string, and it is wrapped in IntIntStringSinkAdapter
    /// so the next Invoke carries on down the chain.
    /// </summary>
    public override FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>> Invoke(int arg30)
    {
      FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>> tmp = this.CapturedFunction.Invoke(arg30);

      return new ComputerArithmetic.IntIntStringSinkAdapter(tmp);
    }
  }

  /// <summary>
  /// Entry point of a chain that takes four ints and then a string. Invoke(1) yields an
  /// IntIntIntStringClosure, whose Invoke(2) yields an IntIntStringSinkAdapter, which takes the
  /// remaining int and the string. Marked Serializable, so its captured-function field is part of
  /// the serialized state.
  /// </summary>
  [Serializable]
  internal sealed class FourIntBinder : FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>>> CapturedFunction;

    /// <summary>
    /// DebuggerNonUserCode lets the debugger step over this constructor, which only stores the
    /// function it is given.
    /// </summary>
    [DebuggerNonUserCode]
    internal FourIntBinder(FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>>> capturedFunction)
    {
      this.CapturedFunction = capturedFunction;
    }

    /// <summary>
    /// Passes the first int straight to the captured function without checking or converting it.
    /// Anything that call throws propagates to the caller unchanged.
    /// </summary>
    public override FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>> Invoke(int arg20)
    {
      FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>> tmp = this.CapturedFunction.Invoke(arg20);

      return new ComputerArithmetic.IntIntIntStringClosure(tmp);
    }
  }

  /// <summary>
  /// Final link after LeadingStringBinder. It takes the last string and returns the Unit from the
  /// captured function, so whatever that function does with the complete set of arguments happens
  /// in this call.
  /// </summary>
  [Serializable]
  internal sealed class PathForwarder : FSharpFunc<string, Unit>
  {
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpFunc<string, Unit> CapturedFunction;

    [DebuggerNonUserCode]
    internal PathForwarder(FSharpFunc<string, Unit> capturedFunction)
    {
      this.CapturedFunction = capturedFunction;
    }

    public override Unit Invoke(string arg50)
    {
      return this.CapturedFunction.Invoke(arg50);
    }
  }

  /// <summary>
  /// Middle link for a function that takes one string and then another. Applying the first string
  /// returns a PathForwarder around the resulting one-string function.
  /// </summary>
  [Serializable]
  internal sealed class LeadingStringBinder : FSharpFunc<string, FSharpFunc<string, Unit>>
  {
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpFunc<string, FSharpFunc<string, Unit>> CapturedFunction;

    [DebuggerNonUserCode]
    internal LeadingStringBinder(FSharpFunc<string, FSharpFunc<string, Unit>> capturedFunction)
    {
      this.CapturedFunction = capturedFunction;
    }

    public override FSharpFunc<string, Unit> Invoke(string arg40)
    {
      FSharpFunc<string, Unit> tmp = this.CapturedFunction.Invoke(arg40);

      return new ComputerArithmetic.PathForwarder(tmp);
    }
  }

  /// <summary>
  /// Takes an int ahead of two strings and passes the partial result to LeadingStringBinder, so the
  /// arguments continue in the order int, string, string.
  /// </summary>
  [Serializable]
  internal sealed class IntStringPairBinder : FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>>
  {
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>> CapturedFunction;

    [DebuggerNonUserCode]
    internal IntStringPairBinder(FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>> capturedFunction)
    {
      this.CapturedFunction = capturedFunction;
    }

    public override FSharpFunc<string, FSharpFunc<string, Unit>> Invoke(int arg30)
    {
      FSharpFunc<string, FSharpFunc<string, Unit>> tmp = this.CapturedFunction.Invoke(arg30);

      return new ComputerArithmetic.LeadingStringBinder(tmp);
    }
  }

  /// <summary>
  /// Starts a chain over two ints followed by two strings: FinalSumLabelFormatter, then
  /// IntStringPairBinder, LeadingStringBinder and PathForwarder. For
  /// f.Invoke(3).Invoke(4).Invoke("a").Invoke("b"), each step hands one argument to its captured
  /// function's Invoke, and the fourth returns Unit.
  /// </summary>
  [Serializable]
  internal sealed class FinalSumLabelFormatter : FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>>>
  {
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>>> CapturedFunction;

    [DebuggerNonUserCode]
    internal FinalSumLabelFormatter(FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>>> capturedFunction)
    {
      this.CapturedFunction = capturedFunction;
    }

    public override FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>> Invoke(int arg20)
    {
      FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>> tmp = this.CapturedFunction.Invoke(arg20);

      return new ComputerArithmetic.IntStringPairBinder(tmp);
    }
  }

  /// <summary>
  /// Last step of the FourIntStringBinder chain. It forwards the message string and returns the
  /// captured function's Unit unchanged.
  /// </summary>
  [Serializable]
  internal sealed class MessageForwarder : FSharpFunc<string, Unit>
  {
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpFunc<string, Unit> CapturedFunction;

    [DebuggerNonUserCode]
    internal MessageForwarder(FSharpFunc<string, Unit> capturedFunction)
    {
      this.CapturedFunction = capturedFunction;
    }

    public override Unit Invoke(string arg60)
    {
      return this.CapturedFunction.Invoke(arg60);
    }
  }

  /// <summary>
  /// Takes the fourth int of the FourIntStringBinder chain and wraps the remaining string-to-Unit
  /// function in a MessageForwarder.
  /// </summary>
  [Serializable]
  internal sealed class IntStringBinder : FSharpFunc<int, FSharpFunc<string, Unit>>
  {
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpFunc<int, FSharpFunc<string, Unit>> CapturedFunction;

    [DebuggerNonUserCode]
    internal IntStringBinder(FSharpFunc<int, FSharpFunc<string, Unit>> capturedFunction)
    {
      this.CapturedFunction = capturedFunction;
    }

    public override FSharpFunc<string, Unit> Invoke(int arg50)
    {
      FSharpFunc<string, Unit> tmp = this.CapturedFunction.Invoke(arg50);

      return new ComputerArithmetic.MessageForwarder(tmp);
    }
  }

  /// <summary>
  /// Applies the third int and hands the two-argument remainder, an int followed by a string, to
  /// IntStringBinder.
  /// </summary>
  [Serializable]
  internal sealed class IntPairStringBinder : FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>
  {
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>> CapturedFunction;

    [DebuggerNonUserCode]
    internal IntPairStringBinder(FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>> capturedFunction)
    {
      this.CapturedFunction = capturedFunction;
    }

    public override FSharpFunc<int, FSharpFunc<string, Unit>> Invoke(int arg40)
    {
      FSharpFunc<int, FSharpFunc<string, Unit>> tmp = this.CapturedFunction.Invoke(arg40);

      return new ComputerArithmetic.IntStringBinder(tmp);
    }
  }

  /// <summary>
  /// Applies the second int; the result still expects two ints and a string and goes into an
  /// IntPairStringBinder.
  /// </summary>
  [Serializable]
  internal sealed class ThreeIntStringBinder : FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>>
  {
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>> CapturedFunction;

    [DebuggerNonUserCode]
    internal ThreeIntStringBinder(FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>> capturedFunction)
    {
      this.CapturedFunction = capturedFunction;
    }

    public override FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>> Invoke(int arg30)
    {
      FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>> tmp = this.CapturedFunction.Invoke(arg30);

      return new ComputerArithmetic.IntPairStringBinder(tmp);
    }
  }

  /// <summary>
  /// Starts a chain of four ints and a string that runs FourIntStringBinder, ThreeIntStringBinder,
  /// IntPairStringBinder, IntStringBinder and MessageForwarder. Five Invoke calls in that order
  /// reach the Unit result. Stopping earlier leaves a partly applied wrapper that can be held and
  /// finished later.
  /// </summary>
  [Serializable]
  internal sealed class FourIntStringBinder : FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>>>
  {
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>>> CapturedFunction;

    [DebuggerNonUserCode]
    internal FourIntStringBinder(FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>>> capturedFunction)
    {
      this.CapturedFunction = capturedFunction;
    }

    public override FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>> Invoke(int arg20)
    {
      FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>> tmp = this.CapturedFunction.Invoke(arg20);

      return new ComputerArithmetic.ThreeIntStringBinder(tmp);
    }
  }

  /// <summary>
  /// Final link of the NextLabelFormatter chain; it passes the string through and returns the Unit
  /// from the captured function.
  /// </summary>
  [Serializable]
  internal sealed class LogForwarder : FSharpFunc<string, Unit>
  {
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpFunc<string, Unit> CapturedFunction;

    [DebuggerNonUserCode]
    internal LogForwarder(FSharpFunc<string, Unit> capturedFunction)
    {
      this.CapturedFunction = capturedFunction;
    }

    public override Unit Invoke(string arg50)
    {
      return this.CapturedFunction.Invoke(arg50);
    }
  }

  /// <summary>
  /// Applies the first of two strings and wraps the remaining one-string function in a
  /// LogForwarder.
  /// </summary>
  [Serializable]
  internal sealed class FirstStringPairBinder : FSharpFunc<string, FSharpFunc<string, Unit>>
  {
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpFunc<string, FSharpFunc<string, Unit>> CapturedFunction;

    [DebuggerNonUserCode]
    internal FirstStringPairBinder(FSharpFunc<string, FSharpFunc<string, Unit>> capturedFunction)
    {
      this.CapturedFunction = capturedFunction;
    }

    public override FSharpFunc<string, Unit> Invoke(string arg40)
    {
      FSharpFunc<string, Unit> tmp = this.CapturedFunction.Invoke(arg40);

      return new ComputerArithmetic.LogForwarder(tmp);
    }
  }

  /// <summary>
  /// Applies an int ahead of two strings and passes the remaining string-to-string-to-Unit function
  /// to FirstStringPairBinder.
  /// </summary>
  [Serializable]
  internal sealed class TaggedIntStringPairBinder : FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>>
  {
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>> CapturedFunction;

    [DebuggerNonUserCode]
    internal TaggedIntStringPairBinder(FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>> capturedFunction)
    {
      this.CapturedFunction = capturedFunction;
    }

    public override FSharpFunc<string, FSharpFunc<string, Unit>> Invoke(int arg30)
    {
      FSharpFunc<string, FSharpFunc<string, Unit>> tmp = this.CapturedFunction.Invoke(arg30);

      return new ComputerArithmetic.FirstStringPairBinder(tmp);
    }
  }

  /// <summary>
  /// Has the same shape as FinalSumLabelFormatter (int, int, string, string to Unit), but its chain
  /// runs TaggedIntStringPairBinder, FirstStringPairBinder and LogForwarder. The two chains
  /// therefore end in different forwarder classes.
  /// </summary>
  [Serializable]
  internal sealed class NextLabelFormatter : FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>>>
  {
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>>> CapturedFunction;

    [DebuggerNonUserCode]
    internal NextLabelFormatter(FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>>> capturedFunction)
    {
      this.CapturedFunction = capturedFunction;
    }

    public override FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>> Invoke(int arg20)
    {
      FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>> tmp = this.CapturedFunction.Invoke(arg20);

      return new ComputerArithmetic.TaggedIntStringPairBinder(tmp);
    }
  }

  /// <summary>
  /// Last link of the SvgLinePrinter chain; the string argument goes straight to the captured
  /// function and its Unit is returned.
  /// </summary>
  [Serializable]
  internal sealed class TextForwarder : FSharpFunc<string, Unit>
  {
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpFunc<string, Unit> CapturedFunction;

    [DebuggerNonUserCode]
    internal TextForwarder(FSharpFunc<string, Unit> capturedFunction)
    {
      this.CapturedFunction = capturedFunction;
    }

    public override Unit Invoke(string arg60)
    {
      return this.CapturedFunction.Invoke(arg60);
    }
  }

  /// <summary>
  /// Applies the fourth int of the SvgLinePrinter chain and wraps the remaining one-string function
  /// in a TextForwarder.
  /// </summary>
  [Serializable]
  internal sealed class TaggedIntStringBinder : FSharpFunc<int, FSharpFunc<string, Unit>>
  {
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpFunc<int, FSharpFunc<string, Unit>> CapturedFunction;

    [DebuggerNonUserCode]
    internal TaggedIntStringBinder(FSharpFunc<int, FSharpFunc<string, Unit>> capturedFunction)
    {
      this.CapturedFunction = capturedFunction;
    }

    public override FSharpFunc<string, Unit> Invoke(int arg50)
    {
      FSharpFunc<string, Unit> tmp = this.CapturedFunction.Invoke(arg50);

      return new ComputerArithmetic.TextForwarder(tmp);
    }
  }

  /// <summary>
  /// Applies the third int and wraps the remainder, an int followed by a string, in a
  /// TaggedIntStringBinder.
  /// </summary>
  [Serializable]
  internal sealed class TaggedIntPairStringBinder : FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>
  {
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>> CapturedFunction;

    [DebuggerNonUserCode]
    internal TaggedIntPairStringBinder(FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>> capturedFunction)
    {
      this.CapturedFunction = capturedFunction;
    }

    public override FSharpFunc<int, FSharpFunc<string, Unit>> Invoke(int arg40)
    {
      FSharpFunc<int, FSharpFunc<string, Unit>> tmp = this.CapturedFunction.Invoke(arg40);

      return new ComputerArithmetic.TaggedIntStringBinder(tmp);
    }
  }

  /// <summary>
  /// Applies the second int and wraps what is left, two ints and a string, in a
  /// TaggedIntPairStringBinder.
  /// </summary>
  [Serializable]
  internal sealed class TaggedThreeIntStringBinder : FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>>
  {
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>> CapturedFunction;

    [DebuggerNonUserCode]
    internal TaggedThreeIntStringBinder(FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>> capturedFunction)
    {
      this.CapturedFunction = capturedFunction;
    }

    public override FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>> Invoke(int arg30)
    {
      FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>> tmp = this.CapturedFunction.Invoke(arg30);

      return new ComputerArithmetic.TaggedIntPairStringBinder(tmp);
    }
  }

  /// <summary>
  /// Starts a chain of four ints and then a string, the same shape as FourIntBinder and
  /// FourIntStringBinder but built from its own classes: TaggedThreeIntStringBinder,
  /// TaggedIntPairStringBinder, TaggedIntStringBinder and TextForwarder. For
  /// Invoke(0).Invoke(0).Invoke(10).Invoke(10).Invoke("x"), each call applies one argument to the
  /// captured function and the fifth returns Unit.
  /// </summary>
  [Serializable]
  internal sealed class SvgLinePrinter : FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>>>
  {
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>>> CapturedFunction;

    [DebuggerNonUserCode]
    internal SvgLinePrinter(FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>>> capturedFunction)
    {
      this.CapturedFunction = capturedFunction;
    }

    /// <summary>
    /// Applies the first int only; nothing here keeps the ints, since each stage's captured
    /// function already holds the arguments applied so far.
    /// </summary>
    public override FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>> Invoke(int arg20)
    {
      FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, Unit>>>> tmp = this.CapturedFunction.Invoke(arg20);

      return new ComputerArithmetic.TaggedThreeIntStringBinder(tmp);
    }
  }

  /// <summary>
  /// A standalone string-to-Unit wrapper that no adapter in this set creates. Its Invoke forwards
  /// the string to the captured function and returns the result.
  /// </summary>
  [Serializable]
  internal sealed class NoteForwarder : FSharpFunc<string, Unit>
  {
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public FSharpFunc<string, Unit> CapturedFunction;

    [DebuggerNonUserCode]
    internal NoteForwarder(FSharpFunc<string, Unit> capturedFunction)
    {
      this.CapturedFunction = capturedFunction;
    }

    public override Unit Invoke(string arg50)
    {
      return this.CapturedFunction.Invoke(arg50);
    }
  }
}
