/*
 * Holds the data for one execution step of a Quartz statement. FrontSOS records the residual
 * guarded statements, guarded surface actions, the instantaneous condition, transfers, substituted
 * locals and labels, and supplies structural equality, hashing and ordering over them.
 * PairUnionSequence2 lazily yields the piecewise union of every pair drawn from two sets of
 * (positive, negative) expression-set pairs. The small function objects act as callbacks over
 * these sets: they keep pairs for which HasContradiction finds no clash, negate expressions, fold
 * a pair into one conjunction, and drop statements or actions whose guard is the literal false
 * constant.
 */
namespace Cyvenia.TeachingTools;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using Cyvenia.Core;
using static Cyvenia.Core.Actions;
using static Cyvenia.Core.Names;
using Cyvenia.Quartz;
using Cyvenia.Quartz.Statements;
using static Cyvenia.Systems.Aif;
using static Cyvenia.Core.Expressions;
using static Microsoft.FSharp.Core.LanguagePrimitives.HashCompare;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

using Action = Cyvenia.Core.Actions.Action;
using BoolSetPair = System.Tuple<Microsoft.FSharp.Collections.FSharpSet<Cyvenia.Core.Expressions.BoolExpr>, Microsoft.FSharp.Collections.FSharpSet<Cyvenia.Core.Expressions.BoolExpr>>;

public static partial class Quartz {

  internal sealed partial class PairUnionSequence2 : Microsoft.FSharp.Core.CompilerServices.GeneratedSequenceBase<BoolSetPair> {
    /// <summary>
    /// State codes: 0 means not started, 1 means the outer enumerator over LeftSet is live, 2 means
    /// an inner enumerator over RightSet is live, 3 means an item was just yielded, and 4 means
    /// finished. GetFreshEnumerator always starts at 0 with null enumerators and cursors.
    /// </summary>
    public PairUnionSequence2(FSharpSet<BoolSetPair> leftSet, FSharpSet<BoolSetPair> rightSet, BoolSetPair leftCurrent, IEnumerator<BoolSetPair> @enum, IEnumerator<BoolSetPair> enum0, int stateCode, BoolSetPair current) {
      LeftSet = leftSet;
      RightSet = rightSet;
      LeftCurrent = leftCurrent;
      this.@enum = @enum;
      this.enum0 = enum0;
      StateCode = stateCode;
      this.current = current;
    }

    /// <summary>
    /// Returns 1 with current set to the next union, or 0 once exhausted. Example: left {(A,B)} and
    /// right {(C,∅),(D,E)} yield (A∪C, B) and then (A∪D, B∪E), in set enumeration order. An empty
    /// LeftSet or RightSet yields nothing.
    /// </summary>
    public override int GenerateNext(ref IEnumerable<BoolSetPair> next) {
      if (StateCode == 4) {
        current = null;
        return 0;
      }
      if (StateCode == 1) {
        return FinishOuter();
      }
      // On the first call the outer enumerator is opened. In state 2 the pending inner enumerator
      // is discarded so the loop moves on to the next left element.
      if (StateCode == 0) {
        @enum = ((IEnumerable<BoolSetPair>)LeftSet).GetEnumerator();
        StateCode = 1;
      } else if (StateCode == 2) {
        FinishInner();
      }
      while (true) {
        // Only state 1 advances the outer enumerator. From state 3 the loop skips this block and
        // resumes the inner enumerator where the last yield stopped.
        if (StateCode == 1) {
          if (!@enum.MoveNext()) {
            return FinishOuter();
          }
          LeftCurrent = @enum.Current;
          // A new enumerator over RightSet is opened for each left element, so each left pair
          // meets every right pair.
          enum0 = ((IEnumerable<BoolSetPair>)RightSet).GetEnumerator();
          StateCode = 2;
        }
        if (enum0.MoveNext()) {
          BoolSetPair right = enum0.Current;
          FSharpSet<BoolExpr> positive = LeftCurrent.Item1 + right.Item1;
          FSharpSet<BoolExpr> negative = LeftCurrent.Item2 + right.Item2;
          // State 3 makes the next call continue the same inner enumerator instead of reopening
          // it.
          StateCode = 3;
          current = new BoolSetPair(positive, negative);
          return 1;
        }
        FinishInner();
      }
    }

    /// <summary>
    /// Drops the exhausted inner enumerator and returns to state 1, so the next loop pass reads
    /// another left element.
    /// </summary>
    private void FinishInner() {
      StateCode = 1;
      enum0?.Dispose();
      enum0 = null;
      LeftCurrent = null;
    }

    /// <summary>
    /// Final transition: state 4 makes later GenerateNext calls return 0 at once.
    /// </summary>
    private int FinishOuter() {
      StateCode = 4;
      @enum?.Dispose();
      @enum = null;
      current = null;
      return 0;
    }

    /// <summary>
    /// Unwinds from whatever state is current, disposing the inner enumerator before the outer one.
    /// An exception from Dispose is held and the loop repeats until state 4. Only the last captured
    /// exception is rethrown, and only after cleanup ends.
    /// </summary>
    public override void Close() {
      Exception? error = null;
      while (StateCode != 4) {
        try {
          if (StateCode == 2 || StateCode == 3) {
            StateCode = 1;
            enum0?.Dispose();
          }
          if (StateCode == 1) {
            StateCode = 4;
            @enum?.Dispose();
          }
          StateCode = 4;
          current = null;
        } catch (Exception e) {
          error = e;
        }
      }
      if (error != null) {
        throw error;
      }
    }

    /// <summary>
    /// True only while iteration has started but not finished, which is when Close still has
    /// enumerators to dispose.
    /// </summary>
    public override bool CheckClose => StateCode != 0 && StateCode != 4;

    public override BoolSetPair LastGenerated => current;

    public override IEnumerator<BoolSetPair> GetFreshEnumerator() => new PairUnionSequence2(LeftSet, RightSet, null, null, null, 0, null);
  }

  [Serializable]
  internal sealed partial class SetExclusionPredicate<T> : FSharpFunc<T, bool> {
    /// <summary>
    /// Holds the set this predicate was built with.
    /// </summary>
    public FSharpSet<T> neg;

    internal SetExclusionPredicate(FSharpSet<T> neg) {
      this.neg = neg;
    }
  }

  [Serializable]
  internal sealed class NotSubsumedPairPredicate : FSharpFunc<BoolSetPair, bool> {
    internal NotSubsumedPairPredicate() {
    }

    /// <summary>
    /// Keeps a pair only when HasContradiction reports no clash between its positive and negative
    /// sets.
    /// </summary>
    public override bool Invoke(BoolSetPair c) => !HasContradiction<BoolExpr>(c.Item1, c.Item2);

    internal static readonly NotSubsumedPairPredicate Instance = new NotSubsumedPairPredicate();
  }

  [Serializable]
  internal sealed class BoolNegation : FSharpFunc<BoolExpr, BoolExpr> {
    internal BoolNegation() {
    }

    public override BoolExpr Invoke(BoolExpr expr) => MkBoolNeg(expr);

    internal static readonly BoolNegation Instance = new BoolNegation();
  }

  [Serializable]
  internal sealed class PairToConjunction : FSharpFunc<BoolSetPair, BoolExpr> {
    internal PairToConjunction() {
    }

    /// <summary>
    /// Builds the conjunction of the positive set and the negated negative set. Example: ({a},{b})
    /// becomes MkListConj over the list of {a, ¬b}. Because the two sets are joined by set union,
    /// duplicates appear once, and the list follows set order.
    /// </summary>
    public override BoolExpr Invoke(BoolSetPair tupledArg) {
      FSharpSet<BoolExpr> positive = tupledArg.Item1;
      FSharpSet<BoolExpr> negative = tupledArg.Item2;
      FSharpSet<BoolExpr> negated = SetModule.Map<BoolExpr, BoolExpr>(BoolNegation.Instance, negative);
      return MkListConj(SetModule.ToList<BoolExpr>(positive + negated));
    }

    internal static readonly PairToConjunction Instance = new PairToConjunction();
  }

  /// <summary>
  /// Result of executing a statement in one step: residual statements, guarded surface actions,
  /// the instantaneous condition, transfers, substituted local variables and labels.
  /// </summary>
  [Serializable]
  public sealed class FrontSOS: IEquatable<FrontSOS>, IStructuralEquatable, IComparable<FrontSOS>, IComparable, IStructuralComparable {
    /// <summary>
    /// Residual statements, each a guard, a set of names and the statement itself.
    /// </summary>
    internal FSharpSet<Tuple<BoolExpr, FSharpSet<QName>, Stmt>> stmtSet;

    /// <summary>
    /// Surface actions, each paired with the guard under which it happens.
    /// </summary>
    internal FSharpSet<Tuple<BoolExpr, Action>> actionSet;

    internal BoolExpr instantCondition;

    /// <summary>
    /// Transfer recorded for each name.
    /// </summary>
    internal FSharpMap<QName, Transfer> transferMap;

    /// <summary>
    /// Expression substituted for each local variable.
    /// </summary>
    internal FSharpMap<QName, Expr> substitutionMap;

    internal FSharpSet<QName> labelSet;

    /// <summary>
    /// The public properties below expose the internal fields directly under their constructor
    /// parameter names.
    /// </summary>
    public FSharpSet<Tuple<BoolExpr, FSharpSet<QName>, Stmt>> rsdStmts => stmtSet;

    public FSharpSet<Tuple<BoolExpr, Action>> surfActs => actionSet;

    public BoolExpr instantC => instantCondition;

    public FSharpMap<QName, Transfer> transfer => transferMap;

    public FSharpMap<QName, Expr> substLVs => substitutionMap;

    public FSharpSet<QName> labels => labelSet;

    [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.AllFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.AllProperties, typeof(FrontSOS))]
    public FrontSOS(FSharpSet<Tuple<BoolExpr, FSharpSet<QName>, Stmt>> rsdStmts, FSharpSet<Tuple<BoolExpr, Action>> surfActs, BoolExpr instantC, FSharpMap<QName, Transfer> transfer, FSharpMap<QName, Expr> substLVs, FSharpSet<QName> labels) {
      stmtSet = rsdStmts;
      actionSet = surfActs;
      instantCondition = instantC;
      transferMap = transfer;
      substitutionMap = substLVs;
      labelSet = labels;
    }

    /// <summary>
    /// Renders the whole record with F# "%+A" structured formatting.
    /// </summary>
    public override string ToString() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<FrontSOS, string>>(new PrintfFormat<FSharpFunc<FrontSOS, string>, Unit, string, string, FrontSOS>("%+A")).Invoke(this);

    /// <summary>
    /// Orders first by rsdStmts using the generic F# comparer. Only ties go on to CompareFrontSOS
    /// for the remaining fields.
    /// </summary>
    public int CompareTo(FrontSOS? obj) {
      if (this is null) {
        return obj is null ? 0 : -1;
      } else if (obj is null) {
        return 1;
      } else {
        int res = GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, rsdStmts, obj.rsdStmts);
        if (res < 0) {
          return res;
        } else if (res > 0) {
          return res;
        } else {
          return CompareFrontSOS(this, obj, null);
        }
      }
    }

    public int CompareTo(object obj) => CompareTo((FrontSOS)obj);

    /// <summary>
    /// Works like CompareTo(FrontSOS) but threads the caller's comparer through both the rsdStmts
    /// comparison and CompareFrontSOSWith. A non-FrontSOS argument throws on the cast.
    /// </summary>
    public int CompareTo(object obj, IComparer comp) {
      FrontSOS o = (FrontSOS)obj;
      if (this is null) {
        return o is null ? 0 : -1;
      } else if (o is null) {
        return 1;
      } else {
        int res = GenericComparisonWithComparerIntrinsic(comp, rsdStmts, o.rsdStmts);
        if (res < 0) {
          return res;
        } else if (res > 0) {
          return res;
        } else {
          return CompareFrontSOSWith(comp, this, o, null);
        }
      }
    }

    /// <summary>
    /// Folds each field's hash into an accumulator in the order labels, substLVs, transfer,
    /// instantC, surfActs, rsdStmts. Each step computes the fixed constant plus the field hash plus
    /// (num &lt;&lt; 6) plus (num &gt;&gt; 2), so both field values and their order affect the
    /// result.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) {
      if (this is null) {
        return 0;
      } else {
        int num = 0;
        num = -1640531527 + (GenericHashWithComparerIntrinsic(comp, labels) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (GenericHashWithComparerIntrinsic(comp, substLVs) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (GenericHashWithComparerIntrinsic(comp, transfer) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (instantC.GetHashCode(comp) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (GenericHashWithComparerIntrinsic(comp, surfActs) + ((num << 6) + (num >> 2)));
        return -1640531527 + (GenericHashWithComparerIntrinsic(comp, rsdStmts) + ((num << 6) + (num >> 2)));
      }
    }

    /// <summary>
    /// Uses the generic equality comparer, the same one that backs Equals(object,
    /// IEqualityComparer).
    /// </summary>
    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Compares fields in the order rsdStmts, surfActs, instantC, transfer, substLVs, labels and
    /// stops at the first mismatch.
    /// </summary>
    public bool Equals(FrontSOS? obj, IEqualityComparer comp) {
      if (this is null) {
        return obj is null;
      } else if (obj is null) {
        return false;
      } else if (GenericEqualityWithComparerIntrinsic(comp, rsdStmts, obj.rsdStmts)) {
        if (GenericEqualityWithComparerIntrinsic(comp, surfActs, obj.surfActs)) {
          BoolExpr i1 = instantC;
          BoolExpr i2 = obj.instantC;
          if (i1.Equals(i2, comp)) {
            if (GenericEqualityWithComparerIntrinsic(comp, transfer, obj.transfer)) {
              if (GenericEqualityWithComparerIntrinsic(comp, substLVs, obj.substLVs)) {
                return GenericEqualityWithComparerIntrinsic(comp, labels, obj.labels);
              } else return false;
            } else return false;
          } else return false;
        } else return false;
      } else return false;
    }

    /// <summary>
    /// Any object that is not a FrontSOS is unequal rather than causing a cast failure.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp) => obj is FrontSOS && Equals((FrontSOS)obj, comp);

    /// <summary>
    /// Same field order as the comparer overload, but uses F# ER equality intrinsics and the
    /// default equality of instantC.
    /// </summary>
    public bool Equals(FrontSOS? obj) {
      if (this is null) {
        return obj is null;
      } else if (obj is null) {
        return false;
      } else if (GenericEqualityERIntrinsic(rsdStmts, obj.rsdStmts)) {
        if (GenericEqualityERIntrinsic(surfActs, obj.surfActs)) {
          if (instantC.Equals(obj.instantC)) {
            if (GenericEqualityERIntrinsic(transfer, obj.transfer)) {
              if (GenericEqualityERIntrinsic(substLVs, obj.substLVs)) {
                return GenericEqualityERIntrinsic(labels, obj.labels);
              } else return false;
            } else return false;
          } else return false;
        } else return false;
      } else return false;
    }

    public sealed override bool Equals(object obj) => obj is FrontSOS && Equals((FrontSOS)obj);
  }

  [Serializable]
  internal sealed class IsNotFalseStmtPredicate : FSharpFunc<Tuple<BoolExpr, FSharpSet<QName>, Stmt>, bool> {
    internal IsNotFalseStmtPredicate() {
    }

    /// <summary>
    /// Filters out statements whose guard is structurally equal to the constant false. A guard that
    /// is false only semantically, such as x &amp;&amp; !x, is kept.
    /// </summary>
    public override bool Invoke(Tuple<BoolExpr, FSharpSet<QName>, Stmt> tupledArg) {
      BoolExpr guard = tupledArg.Item1;
      BoolExpr falseConst = BoolExpr.NewBoolConst(false);
      return !guard.Equals(falseConst, LanguagePrimitives.GenericEqualityComparer);
    }

    internal static readonly IsNotFalseStmtPredicate Instance = new IsNotFalseStmtPredicate();
  }

  [Serializable]
  internal sealed class IsNotFalseActionPredicate : FSharpFunc<Tuple<BoolExpr, Action>, bool> {
    internal IsNotFalseActionPredicate() {
    }

    /// <summary>
    /// Same test as IsNotFalseStmtPredicate, applied to guarded surface actions.
    /// </summary>
    public override bool Invoke(Tuple<BoolExpr, Action> tupledArg) {
      BoolExpr guard = tupledArg.Item1;
      BoolExpr falseConst = BoolExpr.NewBoolConst(false);
      return !guard.Equals(falseConst, LanguagePrimitives.GenericEqualityComparer);
    }

    internal static readonly IsNotFalseActionPredicate Instance = new IsNotFalseActionPredicate();
  }
}
