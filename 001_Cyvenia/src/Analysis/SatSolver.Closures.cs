/*
 * These are F# function objects for the SatSolver class. Each one captures the values it needs as
 * public fields and does its work in Invoke. The writer closures indent every line by four spaces
 * and return without calling write when quiet is set. The cube closures read and set entries of a
 * shared array of optional booleans, where a null entry is F# None, meaning the atom has no value
 * yet. The occurrence closures add or remove a clause index in per-atom sets, and the matcher
 * closures are integer predicates. The Curried* classes forward each argument to an inner function
 * and wrap whatever it returns.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;

using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace Cyvenia.Analysis
{
  public static partial class SatSolver
  {
    /// <summary>
    /// Prefixes the incoming string with four spaces, so "x" becomes "    x", and passes it to
    /// write unless quiet is set.
    /// </summary>
    [Serializable]
    internal sealed class PrintingWriter : FSharpFunc<string, Unit>
    {
      /// <summary>
      /// When true, Invoke still builds the indented string but returns null, the unit value,
      /// without writing.
      /// </summary>
      public bool quiet;
      public FSharpFunc<string, Unit> write;

      internal PrintingWriter(bool quiet, FSharpFunc<string, Unit> write)
      {
        this.quiet = quiet;
        this.write = write;
      }

      public override Unit Invoke(string s)
      {
        string line = "    " + s;
        if (quiet) {
          return null;
        }
        return write.Invoke(line);
      }
    }

    /// <summary>
    /// Forwards each call unchanged to Inner; it is the second stage that CurriedStringFunc hands
    /// back.
    /// </summary>
    [Serializable]
    internal sealed class PartialStringFunc : FSharpFunc<string, string>
    {
      public FSharpFunc<string, string> Inner;

      internal PartialStringFunc(FSharpFunc<string, string> inner)
      {
        this.Inner = inner;
      }

      public override string Invoke(string arg)
      {
        return Inner.Invoke(arg);
      }
    }

    /// <summary>
    /// A two-argument curried string function: applying "a" calls Inner("a"), and the result is
    /// wrapped, so f("a")("b") yields Inner("a")("b").
    /// </summary>
    [Serializable]
    internal sealed class CurriedStringFunc : FSharpFunc<string, FSharpFunc<string, string>>
    {
      public FSharpFunc<string, FSharpFunc<string, string>> Inner;

      internal CurriedStringFunc(FSharpFunc<string, FSharpFunc<string, string>> inner)
      {
        this.Inner = inner;
      }

      public override FSharpFunc<string, string> Invoke(string arg)
      {
        FSharpFunc<string, string> partial = Inner.Invoke(arg);
        return new PartialStringFunc(partial);
      }
    }

    /// <summary>
    /// An F# generic closure: each Specialize&lt;T&gt; call builds a new ClauseReporter&lt;T&gt;
    /// from the captured writer settings and cube and passes this object as the reporter's host.
    /// </summary>
    [Serializable]
    internal sealed class GenericWriterSpec : FSharpTypeFunc
    {
      public bool quiet;
      public FSharpFunc<string, Unit> write;
      /// <summary>
      /// The cube array itself is shared, not copied, so a reporter sees any assignments made to it
      /// later.
      /// </summary>
      public FSharpOption<bool>[] CurrentCube;

      internal GenericWriterSpec(bool quiet, FSharpFunc<string, Unit> write, FSharpOption<bool>[] CurrentCube)
      {
        this.quiet = quiet;
        this.write = write;
        this.CurrentCube = CurrentCube;
      }

      public override object Specialize<T>()
      {
        return new ClauseReporter<T>(quiet, write, CurrentCube, this);
      }
    }

    /// <summary>
    /// A two-argument closure that prints one clause for a key of any type T.
    /// </summary>
    [Serializable]
    internal sealed class ClauseReporter<T> : OptimizedClosures.FSharpFunc<T, Tuple<FSharpSet<int>, FSharpSet<int>>, Unit>
    {
      public bool quiet;
      public FSharpFunc<string, Unit> write;
      public FSharpOption<bool>[] CurrentCube;
      public GenericWriterSpec Host;

      internal ClauseReporter(bool quiet, FSharpFunc<string, Unit> write, FSharpOption<bool>[] CurrentCube, GenericWriterSpec host)
      {
        this.quiet = quiet;
        this.write = write;
        this.CurrentCube = CurrentCube;
        Host = host;
      }

      /// <summary>
      /// Reads quiet, write and the cube from Host rather than from its own copies, so changes to
      /// the host's fields after specialization take effect here.
      /// </summary>
      public override Unit Invoke(T i, Tuple<FSharpSet<int>, FSharpSet<int>> v)
      {
        GenericWriterSpec host = Host;
        PrintClause<T>(host.quiet, host.write, host.CurrentCube, i, v);
        return null;
      }
    }

    /// <summary>
    /// Same forwarding behaviour as PartialStringFunc; it is returned by CurriedStringFuncB.
    /// </summary>
    [Serializable]
    internal sealed class PartialStringFuncB : FSharpFunc<string, string>
    {
      public FSharpFunc<string, string> Inner;

      internal PartialStringFuncB(FSharpFunc<string, string> inner)
      {
        this.Inner = inner;
      }

      public override string Invoke(string arg)
      {
        return Inner.Invoke(arg);
      }
    }

    /// <summary>
    /// Same two-stage currying as CurriedStringFunc, but the second stage is wrapped in
    /// PartialStringFuncB.
    /// </summary>
    [Serializable]
    internal sealed class CurriedStringFuncB : FSharpFunc<string, FSharpFunc<string, string>>
    {
      public FSharpFunc<string, FSharpFunc<string, string>> Inner;

      internal CurriedStringFuncB(FSharpFunc<string, FSharpFunc<string, string>> inner)
      {
        this.Inner = inner;
      }

      public override FSharpFunc<string, string> Invoke(string arg)
      {
        FSharpFunc<string, string> partial = Inner.Invoke(arg);
        return new PartialStringFuncB(partial);
      }
    }

    /// <summary>
    /// Prints an atom together with a set of values, for example "    " + AtomName(3) + " : {" +
    /// AtomSetToString(v) + "}\n".
    /// </summary>
    [Serializable]
    internal sealed class SetLineReporter<T> : OptimizedClosures.FSharpFunc<int, FSharpSet<T>, Unit>
    {
      public bool quiet;
      public FSharpFunc<string, Unit> write;

      internal SetLineReporter(bool quiet, FSharpFunc<string, Unit> write)
      {
        this.quiet = quiet;
        this.write = write;
      }

      /// <summary>
      /// The line is built before the quiet check, so AtomName and AtomSetToString are called even
      /// when nothing is written.
      /// </summary>
      public override Unit Invoke(int i, FSharpSet<T> v)
      {
        string line = "    " + AtomName(i) + " : {" + AtomSetToString<T>(v) + "}\n";
        if (quiet) {
          return null;
        }
        return write.Invoke(line);
      }
    }

    /// <summary>
    /// Same forwarding behaviour as PartialStringFunc; it is returned by CurriedStringFuncC.
    /// </summary>
    [Serializable]
    internal sealed class PartialStringFuncC : FSharpFunc<string, string>
    {
      public FSharpFunc<string, string> Inner;

      internal PartialStringFuncC(FSharpFunc<string, string> inner)
      {
        this.Inner = inner;
      }

      public override string Invoke(string arg)
      {
        return Inner.Invoke(arg);
      }
    }

    /// <summary>
    /// Same two-stage currying as CurriedStringFunc, but the second stage is wrapped in
    /// PartialStringFuncC.
    /// </summary>
    [Serializable]
    internal sealed class CurriedStringFuncC : FSharpFunc<string, FSharpFunc<string, string>>
    {
      public FSharpFunc<string, FSharpFunc<string, string>> Inner;

      internal CurriedStringFuncC(FSharpFunc<string, FSharpFunc<string, string>> inner)
      {
        this.Inner = inner;
      }

      public override FSharpFunc<string, string> Invoke(string arg)
      {
        FSharpFunc<string, string> partial = Inner.Invoke(arg);
        return new PartialStringFuncC(partial);
      }
    }

    /// <summary>
    /// Prints an atom name together with a single value of any type, ending the line with a
    /// newline.
    /// </summary>
    [Serializable]
    internal sealed class IndexedValueReporter<T> : OptimizedClosures.FSharpFunc<int, T, Unit>
    {
      public bool quiet;
      public FSharpFunc<string, Unit> write;

      internal IndexedValueReporter(bool quiet, FSharpFunc<string, Unit> write)
      {
        this.quiet = quiet;
        this.write = write;
      }

      public override Unit Invoke(int i, T cli)
      {
        string name = AtomName(i);
        // Boxing lets one code path handle both value types and reference types.
        object value = cli;
        string text;
        // Formattable values such as numbers use the invariant culture, so 1.5 prints as "1.5"
        // whatever the thread culture is. A null result from ToString is turned into an empty
        // string.
        if (value is IFormattable formattable) {
          text = formattable.ToString(null, CultureInfo.InvariantCulture) ?? "";
        } else if (value == null) {
          text = "";
        } else {
          text = value.ToString() ?? "";
        }
        string line = "    " + name + " : " + text + "\n";
        if (quiet) {
          return null;
        }
        return write.Invoke(line);
      }
    }

    /// <summary>
    /// Prints the clause stored at index i of a clause array.
    /// </summary>
    [Serializable]
    internal sealed class IndexedClauseReporter : FSharpFunc<int, Unit>
    {
      public bool quiet;
      public FSharpFunc<string, Unit> write;
      public FSharpOption<bool>[] CurrentCube;
      /// <summary>
      /// This is a ref cell, so Invoke reads whichever array it holds at call time, and an array
      /// swapped in after this closure was built is the one used. Index i must be within that
      /// array.
      /// </summary>
      public FSharpRef<Tuple<FSharpSet<int>, FSharpSet<int>>[]> ClauseArray;

      internal IndexedClauseReporter(bool quiet, FSharpFunc<string, Unit> write, FSharpOption<bool>[] CurrentCube, FSharpRef<Tuple<FSharpSet<int>, FSharpSet<int>>[]> ClauseArray)
      {
        this.quiet = quiet;
        this.write = write;
        this.CurrentCube = CurrentCube;
        this.ClauseArray = ClauseArray;
      }

      public override Unit Invoke(int i)
      {
        PrintClause<int>(quiet, write, CurrentCube, i, ClauseArray.contents[i]);
        return null;
      }
    }

    /// <summary>
    /// Innermost stage of the three-argument chain built by CurriedStringFuncE; it forwards the
    /// last string to Inner.
    /// </summary>
    [Serializable]
    internal sealed class StringFuncWrapperD : FSharpFunc<string, string>
    {
      public FSharpFunc<string, string> Inner;

      internal StringFuncWrapperD(FSharpFunc<string, string> inner)
      {
        this.Inner = inner;
      }

      public override string Invoke(string arg)
      {
        return Inner.Invoke(arg);
      }
    }

    /// <summary>
    /// Middle stage: it applies the second string, then wraps the result in StringFuncWrapperD.
    /// </summary>
    [Serializable]
    internal sealed class CurriedStringFuncD : FSharpFunc<string, FSharpFunc<string, string>>
    {
      public FSharpFunc<string, FSharpFunc<string, string>> Inner;

      internal CurriedStringFuncD(FSharpFunc<string, FSharpFunc<string, string>> inner)
      {
        this.Inner = inner;
      }

      public override FSharpFunc<string, string> Invoke(string arg)
      {
        FSharpFunc<string, string> partial = Inner.Invoke(arg);
        return new StringFuncWrapperD(partial);
      }
    }

    /// <summary>
    /// A three-argument curried string function: f("a")("b")("c") yields Inner("a")("b")("c"), with
    /// each stage wrapped.
    /// </summary>
    [Serializable]
    internal sealed class CurriedStringFuncE : FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>>
    {
      public FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>> Inner;

      internal CurriedStringFuncE(FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>> inner)
      {
        this.Inner = inner;
      }

      public override FSharpFunc<string, FSharpFunc<string, string>> Invoke(string arg)
      {
        FSharpFunc<string, FSharpFunc<string, string>> partial = Inner.Invoke(arg);
        return new CurriedStringFuncD(partial);
      }
    }

    /// <summary>
    /// True when cube entry i holds Some(Value). An unassigned entry is null, so the static Equals
    /// returns false for it. With Value true, an entry of Some(false) gives false.
    /// </summary>
    [Serializable]
    internal sealed class CubeValueMatcher : FSharpFunc<int, bool>
    {
      public FSharpOption<bool>[] CurrentCube;
      public bool Value;

      internal CubeValueMatcher(FSharpOption<bool>[] CurrentCube, bool value)
      {
        this.CurrentCube = CurrentCube;
        this.Value = value;
      }

      public override bool Invoke(int i)
      {
        return Equals(CurrentCube[i], FSharpOption<bool>.Some(Value));
      }
    }

    /// <summary>
    /// True when cube entry i is None, which is stored as null, meaning the atom is unassigned.
    /// </summary>
    [Serializable]
    internal sealed class CubeUnassignedMatcher : FSharpFunc<int, bool>
    {
      public FSharpOption<bool>[] CurrentCube;

      internal CubeUnassignedMatcher(FSharpOption<bool>[] CurrentCube)
      {
        this.CurrentCube = CurrentCube;
      }

      public override bool Invoke(int i)
      {
        return CurrentCube[i] == null;
      }
    }

    /// <summary>
    /// Identical test to CubeUnassignedMatcher.
    /// </summary>
    [Serializable]
    internal sealed class CubeUnassignedMatcherB : FSharpFunc<int, bool>
    {
      public FSharpOption<bool>[] CurrentCube;

      internal CubeUnassignedMatcherB(FSharpOption<bool>[] CurrentCube)
      {
        this.CurrentCube = CurrentCube;
      }

      public override bool Invoke(int i)
      {
        return CurrentCube[i] == null;
      }
    }

    /// <summary>
    /// Assigns true to atom i by writing Some(true) into the shared cube, overwriting any earlier
    /// value.
    /// </summary>
    [Serializable]
    internal sealed class CubeSetTrue : FSharpFunc<int, Unit>
    {
      public FSharpOption<bool>[] CurrentCube;

      internal CubeSetTrue(FSharpOption<bool>[] CurrentCube)
      {
        this.CurrentCube = CurrentCube;
      }

      public override Unit Invoke(int i)
      {
        CurrentCube[i] = FSharpOption<bool>.Some(true);
        return null;
      }
    }

    /// <summary>
    /// Assigns false to atom i by writing Some(false) into the shared cube, overwriting any earlier
    /// value.
    /// </summary>
    [Serializable]
    internal sealed class CubeSetFalse : FSharpFunc<int, Unit>
    {
      public FSharpOption<bool>[] CurrentCube;

      internal CubeSetFalse(FSharpOption<bool>[] CurrentCube)
      {
        this.CurrentCube = CurrentCube;
      }

      public override Unit Invoke(int i)
      {
        CurrentCube[i] = FSharpOption<bool>.Some(false);
        return null;
      }
    }

    /// <summary>
    /// Records that clause clIdx contains atom i. FSharpSet is immutable, so Add returns a new set,
    /// and that set must be stored back into the array slot. Adding an index that is already
    /// present leaves the set unchanged.
    /// </summary>
    [Serializable]
    internal sealed class OccurrenceAdder : FSharpFunc<int, Unit>
    {
      public FSharpSet<int>[] OccurrenceMap;
      public int clIdx;

      internal OccurrenceAdder(FSharpSet<int>[] OccurrenceMap, int clIdx)
      {
        this.OccurrenceMap = OccurrenceMap;
        this.clIdx = clIdx;
      }

      public override Unit Invoke(int i)
      {
        OccurrenceMap[i] = OccurrenceMap[i].Add(clIdx);
        return null;
      }
    }

    /// <summary>
    /// Adapts UpdateClause to a two-argument closure over a clause index and its clause.
    /// </summary>
    [Serializable]
    internal sealed class ClauseUpdater : OptimizedClosures.FSharpFunc<int, Tuple<FSharpSet<int>, FSharpSet<int>>, Unit>
    {
      /// <summary>
      /// A curried function applied first to an array and then to an index.
      /// </summary>
      public FSharpFunc<int[], FSharpFunc<int, Unit>> IncArray;
      public FSharpOption<bool>[] CurrentCube;
      /// <summary>
      /// A ref cell, so a new count stored through it is seen by everyone holding the same cell.
      /// </summary>
      public FSharpRef<int> NumUnsatClauses;
      public FSharpSet<int>[] OccurrenceMap;
      public int[] posOcc;
      public int[] negOcc;
      public int[] posTwo;
      public int[] negTwo;
      public FSharpRef<FSharpSet<int>> posUnits;
      public FSharpRef<FSharpSet<int>> negUnits;

      internal ClauseUpdater(FSharpFunc<int[], FSharpFunc<int, Unit>> IncArray, FSharpOption<bool>[] CurrentCube, FSharpRef<int> NumUnsatClauses, FSharpSet<int>[] OccurrenceMap, int[] posOcc, int[] negOcc, int[] posTwo, int[] negTwo, FSharpRef<FSharpSet<int>> posUnits, FSharpRef<FSharpSet<int>> negUnits)
      {
        this.IncArray = IncArray;
        this.CurrentCube = CurrentCube;
        this.NumUnsatClauses = NumUnsatClauses;
        this.OccurrenceMap = OccurrenceMap;
        this.posOcc = posOcc;
        this.negOcc = negOcc;
        this.posTwo = posTwo;
        this.negTwo = negTwo;
        this.posUnits = posUnits;
        this.negUnits = negUnits;
      }

      /// <summary>
      /// Passes the captured arrays and ref cells straight through, so UpdateClause gets the
      /// creator's objects, not copies.
      /// </summary>
      public override Unit Invoke(int clIdx, Tuple<FSharpSet<int>, FSharpSet<int>> cl)
      {
        UpdateClause(IncArray, CurrentCube, NumUnsatClauses, OccurrenceMap, posOcc, negOcc, posTwo, negTwo, posUnits, negUnits, clIdx, cl);
        return null;
      }
    }

    /// <summary>
    /// Works like OccurrenceAdder, but on a separate map that it captures.
    /// </summary>
    [Serializable]
    internal sealed class InitialOccurrenceAdder : FSharpFunc<int, Unit>
    {
      public FSharpSet<int>[] InitialOccurrenceMap;
      public int clIdx;

      internal InitialOccurrenceAdder(FSharpSet<int>[] InitialOccurrenceMap, int clIdx)
      {
        this.InitialOccurrenceMap = InitialOccurrenceMap;
        this.clIdx = clIdx;
      }

      public override Unit Invoke(int i)
      {
        InitialOccurrenceMap[i] = InitialOccurrenceMap[i].Add(clIdx);
        return null;
      }
    }

    /// <summary>
    /// True for an atom that occurs only positively. For example, posOcc 3 and negOcc 0 give true,
    /// while 0 and 0 give false here and in PureNegativeLiteralTest.
    /// </summary>
    [Serializable]
    internal sealed class PurePositiveLiteralTest : FSharpFunc<int, bool>
    {
      public int[] posOcc;
      public int[] negOcc;

      internal PurePositiveLiteralTest(int[] posOcc, int[] negOcc)
      {
        this.posOcc = posOcc;
        this.negOcc = negOcc;
      }

      public override bool Invoke(int i)
      {
        return posOcc[i] > 0 && negOcc[i] == 0;
      }
    }

    /// <summary>
    /// True for an atom that occurs only negatively. For example, posOcc 0 and negOcc 2 give true,
    /// while 1 and 2 give false.
    /// </summary>
    [Serializable]
    internal sealed class PureNegativeLiteralTest : FSharpFunc<int, bool>
    {
      public int[] posOcc;
      public int[] negOcc;

      internal PureNegativeLiteralTest(int[] posOcc, int[] negOcc)
      {
        this.posOcc = posOcc;
        this.negOcc = negOcc;
      }

      public override bool Invoke(int i)
      {
        return posOcc[i] == 0 && negOcc[i] > 0;
      }
    }

    /// <summary>
    /// An equality predicate against a captured count. With maxNegTwo 5, only 5 matches.
    /// </summary>
    [Serializable]
    internal sealed class MaxNegTwoMatcher : FSharpFunc<int, bool>
    {
      public int maxNegTwo;

      internal MaxNegTwoMatcher(int maxNegTwo)
      {
        this.maxNegTwo = maxNegTwo;
      }

      public override bool Invoke(int x)
      {
        return x == maxNegTwo;
      }
    }

    /// <summary>
    /// An equality predicate against the captured maxPosTwo. With 2, only 2 matches.
    /// </summary>
    [Serializable]
    internal sealed class MaxPosTwoMatcher : FSharpFunc<int, bool>
    {
      public int maxPosTwo;

      internal MaxPosTwoMatcher(int maxPosTwo)
      {
        this.maxPosTwo = maxPosTwo;
      }

      public override bool Invoke(int x)
      {
        return x == maxPosTwo;
      }
    }

    /// <summary>
    /// An equality predicate against the captured maxNegOcc. With 7, only 7 matches.
    /// </summary>
    [Serializable]
    internal sealed class MaxNegOccMatcher : FSharpFunc<int, bool>
    {
      public int maxNegOcc;

      internal MaxNegOccMatcher(int maxNegOcc)
      {
        this.maxNegOcc = maxNegOcc;
      }

      public override bool Invoke(int x)
      {
        return x == maxNegOcc;
      }
    }

    /// <summary>
    /// An equality predicate against the captured maxPosOcc. With 4, only 4 matches.
    /// </summary>
    [Serializable]
    internal sealed class MaxPosOccMatcher : FSharpFunc<int, bool>
    {
      public int maxPosOcc;

      internal MaxPosOccMatcher(int maxPosOcc)
      {
        this.maxPosOcc = maxPosOcc;
      }

      public override bool Invoke(int x)
      {
        return x == maxPosOcc;
      }
    }

    /// <summary>
    /// Undoes OccurrenceAdder: it stores the new set with clIdx removed. Removing an index that is
    /// not present leaves the set unchanged.
    /// </summary>
    [Serializable]
    internal sealed class OccurrenceRemover : FSharpFunc<int, Unit>
    {
      public FSharpSet<int>[] OccurrenceMap;
      public int clIdx;

      internal OccurrenceRemover(FSharpSet<int>[] OccurrenceMap, int clIdx)
      {
        this.OccurrenceMap = OccurrenceMap;
        this.clIdx = clIdx;
      }

      public override Unit Invoke(int i)
      {
        OccurrenceMap[i] = OccurrenceMap[i].Remove(clIdx);
        return null;
      }
    }
  }
}
