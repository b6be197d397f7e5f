/*
 * Defines a five-field verification-condition value with ordering, structural hashing and
 * formatted printing, plus small function objects that Quartz passes to higher-order functions.
 * Ordering checks the integer level first, then the flag, and hands any remaining tie to
 * CompareVerifCond or CompareVerifCondWith. Each Timed* mapper captures a curried qnFun (int to
 * QName renamer) and runs Quartz's Timed* rewriters on one or both elements of an expression pair.
 * The QNameIndexStep objects call that same qnFun with the index raised by one. PathRecorder
 * routes path lists into RecordPath on a shared array of sets, and the string wrappers forward to
 * an inner curried action.
 */
using Cyvenia.Core;
using static Cyvenia.Core.Expressions;
using static Cyvenia.Core.Names;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

using IDictionary = System.Collections.IDictionary;
using IEqualityComparer = System.Collections.IEqualityComparer;
using IStructuralEquatable = System.Collections.IStructuralEquatable;
using IStructuralComparable = System.Collections.IStructuralComparable;
using IComparer = System.Collections.IComparer;


namespace Cyvenia.TeachingTools
{
  [CompilationMapping(SourceConstructFlags.Module)]
  public static partial class Quartz
  {
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed partial class VerifCond : IEquatable<VerifCond>, IStructuralEquatable, IComparable<VerifCond>, IComparable, IStructuralComparable
    {
      /// <summary>
      /// Backing value for sccIndex; the first key in both CompareTo overloads and the last value
      /// folded into the hash.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly int Level;

      /// <summary>
      /// Backing value for isInductStep; the second ordering key, where false sorts before true.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly bool Flag;

      /// <summary>
      /// Backing value for path: an int paired with an F# list of (BoolExpr, int) steps.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly Tuple<int, FSharpList<Tuple<BoolExpr, int>>> Transitions;

      /// <summary>
      /// Backing value for invariant.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly BoolExpr Precondition;

      /// <summary>
      /// Backing value for proofGoal; the first value folded into GetHashCode(IEqualityComparer).
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly BoolExpr Postcondition;

      /// <summary>
      /// The public properties map one-to-one onto the internal readonly fields under different
      /// names, so renaming either side must keep the pairing intact.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public int sccIndex
      {
        [DebuggerNonUserCode]
        get
        {
          return this.Level;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public bool isInductStep
      {
        [DebuggerNonUserCode]
        get
        {
          return this.Flag;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 2)]
      public Tuple<int, FSharpList<Tuple<BoolExpr, int>>> path
      {
        [DebuggerNonUserCode]
        get
        {
          return this.Transitions;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 3)]
      public BoolExpr invariant
      {
        [DebuggerNonUserCode]
        get
        {
          return this.Precondition;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 4)]
      public BoolExpr proofGoal
      {
        [DebuggerNonUserCode]
        get
        {
          return this.Postcondition;
        }
      }

      /// <summary>
      /// Stores the arguments as given without checks, so a null path, invariant or proofGoal is
      /// only noticed later, when GetHashCode dereferences it.
      /// </summary>
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(VerifCond))]
      public VerifCond(int sccIndex, bool isInductStep, Tuple<int, FSharpList<Tuple<BoolExpr, int>>> path, BoolExpr invariant, BoolExpr proofGoal)
      {
        this.Level = sccIndex;
        this.Flag = isInductStep;
        this.Transitions = path;
        this.Precondition = invariant;
        this.Postcondition = proofGoal;
      }

      [CompilerGenerated]
      [DebuggerNonUserCode]
      public override string ToString()
      {
        // The %+A format prints the record structurally with its field names, so the text follows
        // the current field values and nested expressions.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<VerifCond, string>>(new PrintfFormat<FSharpFunc<VerifCond, string>, Unit, string, string, VerifCond>("%+A")).Invoke(this);
      }

      /// <summary>
      /// Orders by Level, then by Flag, and leaves any remaining tie to CompareVerifCond. Example:
      /// Level 3 against Level 5 yields (0) minus (1), which is -1, before Flag is ever read.
      /// </summary>
      public int CompareTo(VerifCond obj)
      {
        if (this != null)
        {
          if (obj != null)
          {
            int num;
            IComparer genericComparer = LanguagePrimitives.GenericComparer;
            int num2 = this.Level;
            int num3 = obj.Level;
            // Builds -1, 0 or 1 from two comparisons rather than subtracting the levels, so
            // extreme values such as int.MinValue against a positive level cannot overflow.
            num = (num2 > num3 ? 1 : 0) - (num2 < num3 ? 1 : 0);
            if (num < 0)
            {
              return num;
            }
            if (num > 0)
            {
              return num;
            }
            genericComparer = LanguagePrimitives.GenericComparer;
            bool flag = this.Flag;
            bool z = obj.Flag;
            // Booleans map to 0 and 1, so true against false yields 1 and false against true
            // yields -1; equal flags fall through.
            num2 = (flag ? 1 : 0) - (z ? 1 : 0);
            if (num2 < 0)
            {
              return num2;
            }
            if (num2 > 0)
            {
              return num2;
            }
            // Both leading keys are equal here; the rest of the ordering is decided by
            // CompareVerifCond with a null comparer.
            return CompareVerifCond(this, obj, null);
          }
          // A non-null instance sorts after a null argument.
          return 1;
        }
        if (obj != null)
        {
          return -1;
        }
        return 0;
      }

      [CompilerGenerated]
      public int CompareTo(object obj)
      {
        // The cast throws InvalidCastException when obj is not a VerifCond. A null obj casts to
        // null and then sorts below this instance.
        return this.CompareTo((VerifCond)obj);
      }

      [CompilerGenerated]
      [DebuggerNonUserCode]
      public int CompareTo(object obj, IComparer comp)
      {
        // Same key order as CompareTo(VerifCond), but the caller's comparer is passed on so the
        // tie-break below can use it.
        VerifCond verifCond = (VerifCond)obj;
        if (this != null)
        {
          if ((VerifCond)obj != null)
          {
            int num;
            int num2 = this.Level;
            int num3 = verifCond.Level;
            num = (num2 > num3 ? 1 : 0) - (num2 < num3 ? 1 : 0);
            if (num < 0)
            {
              return num;
            }
            if (num > 0)
            {
              return num;
            }
            bool flag = this.Flag;
            bool z = verifCond.Flag;
            num2 = (flag ? 1 : 0) - (z ? 1 : 0);
            if (num2 < 0)
            {
              return num2;
            }
            if (num2 > 0)
            {
              return num2;
            }
            // After Level and Flag tie, ordering is left to CompareVerifCondWith, with the
            // caller's comparer passed through.
            return CompareVerifCondWith(comp, this, verifCond, null);
          }
          return 1;
        }
        if ((VerifCond)obj != null)
        {
          return -1;
        }
        return 0;
      }

      [CompilerGenerated]
      public int GetHashCode(IEqualityComparer comp)
      {
        if (this != null)
        {
          int num = 0;
          // Each step computes num = constant + (fieldHash + (num << 6) + (num >> 2)), so earlier
          // fields are shifted and mixed into later ones. For example, num = 4 contributes 256 + 1
          // = 257 before the next field's hash is added.
          num = -1640531527 + (this.Postcondition.GetHashCode(comp) + ((num << 6) + (num >> 2)));
          num = -1640531527 + (this.Precondition.GetHashCode(comp) + ((num << 6) + (num >> 2)));
          int num2 = -1640531527;
          // The path tuple is hashed from its parts: Item1 times 33, via (item << 5) + item, XORed
          // with the list's hash under the same comparer. For Item1 = 2 that is 66 ^ listHash.
          Tuple<int, FSharpList<Tuple<BoolExpr, int>>> tuple = this.Transitions;
          int item = tuple.Item1;
          FSharpList<Tuple<BoolExpr, int>> item2 = tuple.Item2;
          num = num2 + (((item << 5) + item ^ item2.GetHashCode(comp)) + ((num << 6) + (num >> 2)));
          // The flag contributes 1 or 0, and Level is folded last, so it has the least shifting
          // applied to it.
          num = -1640531527 + ((this.Flag ? 1 : 0) + ((num << 6) + (num >> 2)));
          num = -1640531527 + (this.Level + ((num << 6) + (num >> 2)));
          return num;
        }
        return 0;
      }

      [CompilerGenerated]
      public sealed override int GetHashCode()
      {
        // The parameterless hash uses the F# generic equality comparer, so nested BoolExpr values
        // hash structurally rather than by reference.
        return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }
    }

    /// <summary>
    /// Closure over a shared array of path sets. Each invocation hands the path list to RecordPath and
    /// ignores the length component of the tuple.
    /// </summary>
    [Serializable]
    internal sealed class PathRecorder : FSharpFunc<Tuple<FSharpList<Tuple<BoolExpr, int>>, int>, Unit>
    {
      /// <summary>
      /// Shared by reference with whoever built the closure, so additions made through RecordPath
      /// are seen by every holder of the array.
      /// </summary>
      public FSharpSet<Tuple<FSharpList<Tuple<BoolExpr, int>>, int>>[] allPaths;

      [DebuggerNonUserCode]
      internal PathRecorder(FSharpSet<Tuple<FSharpList<Tuple<BoolExpr, int>>, int>>[] allPaths)
      {
        this.allPaths = allPaths;
      }

      public override Unit Invoke(Tuple<FSharpList<Tuple<BoolExpr, int>>, int> tupledArg)
      {
        FSharpList<Tuple<BoolExpr, int>> pathStep = tupledArg.Item1;
        int length = tupledArg.Item2;
        // RecordPath mutates allPaths through the captured array reference, so every recorder built on
        // the same array adds into one collection.
        RecordPath(this.allPaths, pathStep);
        // F# represents the unit value as null, so returning null is the normal result of an
        // action-like function.
        return null;
      }
    }

    [Serializable]
    internal sealed class TimedBoolPairMapper : FSharpFunc<Tuple<BoolExpr, BoolExpr>, Tuple<BoolExpr, BoolExpr>>
    {
      /// <summary>
      /// Curried renamer taking an integer index and returning a QName mapping; it is passed
      /// unchanged to both Timed* calls.
      /// </summary>
      public FSharpFunc<int, FSharpFunc<QName, QName>> qnFun;

      [DebuggerNonUserCode]
      internal TimedBoolPairMapper(FSharpFunc<int, FSharpFunc<QName, QName>> qnFun)
      {
        this.qnFun = qnFun;
      }

      public override Tuple<BoolExpr, BoolExpr> Invoke(Tuple<BoolExpr, BoolExpr> tupledArg)
      {
        BoolExpr item = tupledArg.Item1;
        BoolExpr item2 = tupledArg.Item2;
        // Both sides of the pair are rewritten with the same qnFun, so guard and value use one
        // naming scheme.
        return new Tuple<BoolExpr, BoolExpr>(Quartz.TimedBoolExpr(qnFun, item), Quartz.TimedBoolExpr(qnFun, item2));
      }
    }

    [Serializable]
    internal sealed class QNameIndexStepOne : FSharpFunc<int, FSharpFunc<QName, QName>>
    {
      public FSharpFunc<int, FSharpFunc<QName, QName>> qnFun;

      [DebuggerNonUserCode]
      internal QNameIndexStepOne(FSharpFunc<int, FSharpFunc<QName, QName>> qnFun)
      {
        this.qnFun = qnFun;
      }

      public override FSharpFunc<QName, QName> Invoke(int i)
      {
        // Shifts the index by one before delegating. In a checked context, i = int.MaxValue throws
        // OverflowException instead of wrapping to a negative index.
        return this.qnFun.Invoke(checked(i + 1));
      }
    }

    [Serializable]
    internal sealed class TimedBoolExprMapper : FSharpFunc<BoolExpr, BoolExpr>
    {
      public FSharpFunc<int, FSharpFunc<QName, QName>> qnFun;

      [DebuggerNonUserCode]
      internal TimedBoolExprMapper(FSharpFunc<int, FSharpFunc<QName, QName>> qnFun)
      {
        this.qnFun = qnFun;
      }

      public override BoolExpr Invoke(BoolExpr expr)
      {
        // Single-expression form of the pair mappers; it applies TimedBoolExpr with the captured
        // qnFun.
        return Quartz.TimedBoolExpr(qnFun, expr);
      }
    }

    [Serializable]
    internal sealed class TimedBoolBtvMapper : FSharpFunc<Tuple<BoolExpr, BtvExpr>, Tuple<BoolExpr, BtvExpr>>
    {
      public FSharpFunc<int, FSharpFunc<QName, QName>> qnFun;

      [DebuggerNonUserCode]
      internal TimedBoolBtvMapper(FSharpFunc<int, FSharpFunc<QName, QName>> qnFun)
      {
        this.qnFun = qnFun;
      }

      public override Tuple<BoolExpr, BtvExpr> Invoke(Tuple<BoolExpr, BtvExpr> tupledArg)
      {
        BoolExpr item = tupledArg.Item1;
        BtvExpr item2 = tupledArg.Item2;
        // The guard goes through TimedBoolExpr and the bit-vector side through TimedBtvExpr; the
        // pair's order is kept.
        return new Tuple<BoolExpr, BtvExpr>(Quartz.TimedBoolExpr(qnFun, item), Quartz.TimedBtvExpr(qnFun, item2));
      }
    }

    [Serializable]
    internal sealed class QNameIndexStepTwo : FSharpFunc<int, FSharpFunc<QName, QName>>
    {
      public FSharpFunc<int, FSharpFunc<QName, QName>> qnFun;

      [DebuggerNonUserCode]
      internal QNameIndexStepTwo(FSharpFunc<int, FSharpFunc<QName, QName>> qnFun)
      {
        this.qnFun = qnFun;
      }

      public override FSharpFunc<QName, QName> Invoke(int i)
      {
        // Same one-step index shift as QNameIndexStepOne: index 0 reaches qnFun as 1.
        return this.qnFun.Invoke(checked(i + 1));
      }
    }

    [Serializable]
    internal sealed class TimedBoolNatMapper : FSharpFunc<Tuple<BoolExpr, NatExpr>, Tuple<BoolExpr, NatExpr>>
    {
      public FSharpFunc<int, FSharpFunc<QName, QName>> qnFun;

      [DebuggerNonUserCode]
      internal TimedBoolNatMapper(FSharpFunc<int, FSharpFunc<QName, QName>> qnFun)
      {
        this.qnFun = qnFun;
      }

      public override Tuple<BoolExpr, NatExpr> Invoke(Tuple<BoolExpr, NatExpr> tupledArg)
      {
        BoolExpr item = tupledArg.Item1;
        NatExpr item2 = tupledArg.Item2;
        // The guard is rewritten with TimedBoolExpr and the natural-number side with TimedNatExpr,
        // both under the same qnFun.
        return new Tuple<BoolExpr, NatExpr>(Quartz.TimedBoolExpr(qnFun, item), Quartz.TimedNatExpr(qnFun, item2));
      }
    }

    [Serializable]
    internal sealed class QNameIndexStepThree : FSharpFunc<int, FSharpFunc<QName, QName>>
    {
      public FSharpFunc<int, FSharpFunc<QName, QName>> qnFun;

      [DebuggerNonUserCode]
      internal QNameIndexStepThree(FSharpFunc<int, FSharpFunc<QName, QName>> qnFun)
      {
        this.qnFun = qnFun;
      }

      public override FSharpFunc<QName, QName> Invoke(int i)
      {
        // Delegates to qnFun with i + 1; overflow at int.MaxValue throws instead of wrapping.
        return this.qnFun.Invoke(checked(i + 1));
      }
    }

    [Serializable]
    internal sealed class TimedBoolIntMapper : FSharpFunc<Tuple<BoolExpr, IntExpr>, Tuple<BoolExpr, IntExpr>>
    {
      public FSharpFunc<int, FSharpFunc<QName, QName>> qnFun;

      [DebuggerNonUserCode]
      internal TimedBoolIntMapper(FSharpFunc<int, FSharpFunc<QName, QName>> qnFun)
      {
        this.qnFun = qnFun;
      }

      public override Tuple<BoolExpr, IntExpr> Invoke(Tuple<BoolExpr, IntExpr> tupledArg)
      {
        BoolExpr item = tupledArg.Item1;
        IntExpr item2 = tupledArg.Item2;
        // The integer-expression side uses TimedIntExpr; the boolean side is handled as in every
        // other pair mapper.
        return new Tuple<BoolExpr, IntExpr>(Quartz.TimedBoolExpr(qnFun, item), Quartz.TimedIntExpr(qnFun, item2));
      }
    }

    [Serializable]
    internal sealed class QNameIndexStepFour : FSharpFunc<int, FSharpFunc<QName, QName>>
    {
      public FSharpFunc<int, FSharpFunc<QName, QName>> qnFun;

      [DebuggerNonUserCode]
      internal QNameIndexStepFour(FSharpFunc<int, FSharpFunc<QName, QName>> qnFun)
      {
        this.qnFun = qnFun;
      }

      public override FSharpFunc<QName, QName> Invoke(int i)
      {
        // Same index shift by one as the other step objects, with checked overflow.
        return this.qnFun.Invoke(checked(i + 1));
      }
    }

    [Serializable]
    internal sealed class TimedBoolRealMapper : FSharpFunc<Tuple<BoolExpr, RealExpr>, Tuple<BoolExpr, RealExpr>>
    {
      public FSharpFunc<int, FSharpFunc<QName, QName>> qnFun;

      [DebuggerNonUserCode]
      internal TimedBoolRealMapper(FSharpFunc<int, FSharpFunc<QName, QName>> qnFun)
      {
        this.qnFun = qnFun;
      }

      public override Tuple<BoolExpr, RealExpr> Invoke(Tuple<BoolExpr, RealExpr> tupledArg)
      {
        BoolExpr item = tupledArg.Item1;
        RealExpr item2 = tupledArg.Item2;
        // Rewrites the guard with TimedBoolExpr and the real-valued side with TimedRealExpr under
        // one qnFun.
        return new Tuple<BoolExpr, RealExpr>(Quartz.TimedBoolExpr(qnFun, item), Quartz.TimedRealExpr(qnFun, item2));
      }
    }

    [Serializable]
    internal sealed class QNameIndexStepFive : FSharpFunc<int, FSharpFunc<QName, QName>>
    {
      public FSharpFunc<int, FSharpFunc<QName, QName>> qnFun;

      [DebuggerNonUserCode]
      internal QNameIndexStepFive(FSharpFunc<int, FSharpFunc<QName, QName>> qnFun)
      {
        this.qnFun = qnFun;
      }

      public override FSharpFunc<QName, QName> Invoke(int i)
      {
        // Same index shift by one, with checked overflow.
        return this.qnFun.Invoke(checked(i + 1));
      }
    }

    [Serializable]
    internal sealed class ExprTimer : FSharpFunc<Expr, Expr>
    {
      public FSharpFunc<int, FSharpFunc<QName, QName>> qnFun;

      [DebuggerNonUserCode]
      internal ExprTimer(FSharpFunc<int, FSharpFunc<QName, QName>> qnFun)
      {
        this.qnFun = qnFun;
      }

      public override Expr Invoke(Expr expr)
      {
        // Applies TimedExpr to a general Expr with the captured qnFun.
        return Quartz.TimedExpr(qnFun, expr);
      }
    }

    [Serializable]
    internal sealed class TimedBoolArrMapper : FSharpFunc<Tuple<BoolExpr, ArrExpr>, Tuple<BoolExpr, ArrExpr>>
    {
      public FSharpFunc<int, FSharpFunc<QName, QName>> qnFun;

      [DebuggerNonUserCode]
      internal TimedBoolArrMapper(FSharpFunc<int, FSharpFunc<QName, QName>> qnFun)
      {
        this.qnFun = qnFun;
      }

      public override Tuple<BoolExpr, ArrExpr> Invoke(Tuple<BoolExpr, ArrExpr> tupledArg)
      {
        BoolExpr item = tupledArg.Item1;
        ArrExpr item2 = tupledArg.Item2;
        // The array-expression side goes through TimedArrExpr; the tuple keeps its (guard, value)
        // order.
        return new Tuple<BoolExpr, ArrExpr>(Quartz.TimedBoolExpr(qnFun, item), Quartz.TimedArrExpr(qnFun, item2));
      }
    }

    [Serializable]
    internal sealed class ExprTimerSecond : FSharpFunc<Expr, Expr>
    {
      public FSharpFunc<int, FSharpFunc<QName, QName>> qnFun;

      [DebuggerNonUserCode]
      internal ExprTimerSecond(FSharpFunc<int, FSharpFunc<QName, QName>> qnFun)
      {
        this.qnFun = qnFun;
      }

      public override Expr Invoke(Expr expr)
      {
        // Same behaviour as ExprTimer: the general Expr goes through TimedExpr with the captured
        // qnFun.
        return Quartz.TimedExpr(qnFun, expr);
      }
    }

    [Serializable]
    internal sealed class TimedBoolTupMapper : FSharpFunc<Tuple<BoolExpr, TupExpr>, Tuple<BoolExpr, TupExpr>>
    {
      public FSharpFunc<int, FSharpFunc<QName, QName>> qnFun;

      [DebuggerNonUserCode]
      internal TimedBoolTupMapper(FSharpFunc<int, FSharpFunc<QName, QName>> qnFun)
      {
        this.qnFun = qnFun;
      }

      public override Tuple<BoolExpr, TupExpr> Invoke(Tuple<BoolExpr, TupExpr> tupledArg)
      {
        BoolExpr item = tupledArg.Item1;
        TupExpr item2 = tupledArg.Item2;
        // The tuple-expression side goes through TimedTupExpr, while the guard is handled by
        // TimedBoolExpr as elsewhere.
        return new Tuple<BoolExpr, TupExpr>(Quartz.TimedBoolExpr(qnFun, item), Quartz.TimedTupExpr(qnFun, item2));
      }
    }

    [Serializable]
    internal sealed class StringActionWrapper : FSharpFunc<string, Unit>
    {
      /// <summary>
      /// The action that receives every forwarded string; the wrapper adds no behaviour of its own.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<string, Unit> Inner;

      [DebuggerNonUserCode]
      internal StringActionWrapper(FSharpFunc<string, Unit> inner)
      {
        this.Inner = inner;
      }

      public override Unit Invoke(string value)
      {
        // Passes the string through unchanged and returns the inner action's unit result.
        return this.Inner.Invoke(value);
      }
    }

    [Serializable]
    internal sealed class CurriedStringAction2 : FSharpFunc<string, FSharpFunc<string, Unit>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<string, FSharpFunc<string, Unit>> Inner;

      [DebuggerNonUserCode]
      internal CurriedStringAction2(FSharpFunc<string, FSharpFunc<string, Unit>> inner)
      {
        this.Inner = inner;
      }

      public override FSharpFunc<string, Unit> Invoke(string first)
      {
        // Partially applies the inner two-argument action to the first string. The resulting
        // one-argument action is wrapped, so the second string reaches Inner only when the
        // returned function is invoked.
        FSharpFunc<string, Unit> clo = this.Inner.Invoke(first);
        return new Quartz.StringActionWrapper(clo);
      }
    }
  }
}
