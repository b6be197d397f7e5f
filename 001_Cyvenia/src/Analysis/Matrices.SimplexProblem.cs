/*
 * Defines GeneralSimplexProblem, a record that holds a simplex tableau, together with small
 * function objects that work with it. Two converters read one cell of a matrix by row and column:
 * one turns a Rational into a double, the other turns a double into a Rational. RowNameFunc
 * renders one tableau cell as LaTeX, with the row fixed and the column passed in. The other
 * classes are curried adapters that take string, int or double arguments one at a time. Each
 * adapter applies its wrapped function at once and wraps the result in the adapter for the next
 * argument, until a Unit comes back. Equality, hashing and ordering on the record compare its
 * seven arrays structurally, field by field.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Linq;
using Microsoft.FSharp.Quotations;
using Microsoft.FSharp.Reflection;

namespace Cyvenia.Analysis
{
  public static partial class Matrices
  {
    internal sealed partial class StringCurriedActionCallerC : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>>
    {
      /// <summary>
      /// Takes the first of two strings and applies Inner to it right away, so any side effect of
      /// that partial application happens now. The returned one-argument function is wrapped in
      /// StringActionCallerC, which receives the second string.
      /// </summary>
      public override global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit> Invoke(string arg20)
      {
        global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit> fSharpFunc = Inner.Invoke(arg20);
        return new global::Cyvenia.Analysis.Matrices.StringActionCallerC(fSharpFunc);
      }
    }
    /// <summary>
    /// Presents a Rational matrix as a function of (row, column) that returns a double. This lets
    /// the matrix be read or rebuilt cell by cell as floating-point values.
    /// </summary>
    [global::System.Serializable]
    internal sealed class RationalToDoubleFunc : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<int, int, double>
    {
      /// <summary>
      /// The matrix is held by reference, so later changes to its cells are seen by every later
      /// Invoke.
      /// </summary>
      public global::Cyvenia.Analysis.Matrices.Rational[,] Matrix;
      /// <summary>
      /// Stores the given matrix as it is; no bounds or shape are checked here.
      /// </summary>
      internal RationalToDoubleFunc(global::Cyvenia.Analysis.Matrices.Rational[,] m)
      {
        this.Matrix = m;
      }

      /// <summary>
      /// Out-of-range indices raise IndexOutOfRangeException from the array access.
      /// </summary>
      public override double Invoke(int i, int j)
      {
        global::Cyvenia.Analysis.Matrices.Rational rat = Matrix[i, j];
        // Both parts are cast to double before dividing, so the result is a floating-point
        // quotient, not an integer one. For example, 3/4 gives 0.75 and -7/2 gives -3.5. A zero
        // denominator gives infinity or NaN instead of an exception, because floating-point
        // division does not throw.
        return (double)rat.numerator / (double)rat.denominator;
      }
    }
    /// <summary>
    /// Does the reverse of RationalToDoubleFunc: it reads a double cell and hands it to
    /// Rational.ofFloat, so the exactness of the result depends on that conversion.
    /// </summary>
    [global::System.Serializable]
    internal sealed class DoubleToRationalFunc : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<int, int, global::Cyvenia.Analysis.Matrices.Rational>
    {
      /// <summary>
      /// Held by reference, like the field of the Rational-to-double converter.
      /// </summary>
      public double[,] Matrix;
      internal DoubleToRationalFunc(double[,] m)
      {
        this.Matrix = m;
      }

      /// <summary>
      /// Reads one cell and converts it; an index outside the matrix throws before any conversion
      /// happens.
      /// </summary>
      public override global::Cyvenia.Analysis.Matrices.Rational Invoke(int i, int j)
      {
        return global::Cyvenia.Analysis.Matrices.Rational.ofFloat(Matrix[i, j]);
      }
    }
    /// <summary>
    /// The last stage of the double-then-int chain. It forwards the int to the wrapped function and
    /// returns its Unit.
    /// </summary>
    [global::System.Serializable]
    internal sealed class IntActionWrapper : global::Microsoft.FSharp.Core.FSharpFunc<int, global::Microsoft.FSharp.Core.Unit>
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpFunc<int, global::Microsoft.FSharp.Core.Unit> Inner;
      internal IntActionWrapper(global::Microsoft.FSharp.Core.FSharpFunc<int, global::Microsoft.FSharp.Core.Unit> inner)
      {
        this.Inner = inner;
      }

      /// <summary>
      /// Does nothing beyond the forward, so the behaviour of this stage is whatever Inner does
      /// with the int.
      /// </summary>
      public override global::Microsoft.FSharp.Core.Unit Invoke(int arg20)
      {
        return Inner.Invoke(arg20);
      }
    }
    /// <summary>
    /// Takes a double and then an int, one argument at a time, and passes both to Inner.
    /// </summary>
    [global::System.Serializable]
    internal sealed class DoubleIntActionFunc : global::Microsoft.FSharp.Core.FSharpFunc<double, global::Microsoft.FSharp.Core.FSharpFunc<int, global::Microsoft.FSharp.Core.Unit>>
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpFunc<double, global::Microsoft.FSharp.Core.FSharpFunc<int, global::Microsoft.FSharp.Core.Unit>> Inner;
      internal DoubleIntActionFunc(global::Microsoft.FSharp.Core.FSharpFunc<double, global::Microsoft.FSharp.Core.FSharpFunc<int, global::Microsoft.FSharp.Core.Unit>> inner)
      {
        this.Inner = inner;
      }

      /// <summary>
      /// Applies Inner to the double at once and wraps the resulting int action in
      /// IntActionWrapper. So f.Invoke(2.5).Invoke(3) ends in Inner applied to 2.5 and then to 3.
      /// </summary>
      public override global::Microsoft.FSharp.Core.FSharpFunc<int, global::Microsoft.FSharp.Core.Unit> Invoke(double arg10)
      {
        global::Microsoft.FSharp.Core.FSharpFunc<int, global::Microsoft.FSharp.Core.Unit> fSharpFunc = Inner.Invoke(arg10);
        return new global::Cyvenia.Analysis.Matrices.IntActionWrapper(fSharpFunc);
      }
    }
    /// <summary>This type represents the format of a simplex tableau.
    /// <para>The array idx specifies the identifiers of all variables.
    /// The elements with indices 1 to k are the basic variables,
    /// and the remaining elements the non-basic variables.</para>
    /// <para>The matrix tab is a k times l matrix of rational functions.
    /// The element on index [i,j] corresponds to the variable represented
    /// by idx.[j+k] = idx.[nonbasic.[j]], and
    /// indicates the value by which the i-th
    /// basic variable is relized by the j-th non-basic variable.</para>
    /// <para>The array basic specifies the identifiers of the basic variables.
    /// The value of the basic variable with identifier (index) basic.[i]
    /// is specified by the i-th line of the tableau.</para>
    /// <para>nonbasic specifies the identifiers of the non-basic variables:
    /// idx.[j] = nonbasic.[j-k].</para>
    /// <para>The vectors lower and upper specify the lower or upper
    /// bound of the non-basic variables. The elements of lowerand upper
    /// are of the form Some val or None, indicating the respective bound
    /// or no bound, respectively.</para>
    /// <para>eval denotes the evaluation of all non-basic variables. The
    /// remaining variables can be evaluated through tab.</para>
    /// </summary>

    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
    public sealed class GeneralSimplexProblem : global::System.IEquatable<global::Cyvenia.Analysis.Matrices.GeneralSimplexProblem>, global::System.Collections.IStructuralEquatable, global::System.IComparable<global::Cyvenia.Analysis.Matrices.GeneralSimplexProblem>, global::System.IComparable, global::System.Collections.IStructuralComparable
    {
      /// <summary>
      /// Backing store for idx. It holds one name per variable, with basic variables listed before
      /// non-basic ones.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal string[] IdxNames;

      /// <summary>
      /// Backing store for tab. Its row index follows the basic variables and its column index
      /// follows the non-basic ones.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal global::Cyvenia.Analysis.Matrices.Rational[,] TabCells;

      /// <summary>
      /// Backing store for basic. It holds positions into idx, one per tableau row.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal int[] BasicIndices;

      /// <summary>
      /// Backing store for nonbasic. It holds positions into idx, one per tableau column.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal int[] NonbasicIndices;

      /// <summary>
      /// Backing store for lower. Each entry is an F# option, where None means that side is
      /// unbounded.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal global::Microsoft.FSharp.Core.FSharpOption<global::Cyvenia.Analysis.Matrices.Rational>[] LowerBounds;

      /// <summary>
      /// Backing store for upper, with the same option convention as the lower bounds.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal global::Microsoft.FSharp.Core.FSharpOption<global::Cyvenia.Analysis.Matrices.Rational>[] UpperBounds;

      /// <summary>
      /// Backing store for eval, the current values assigned to the non-basic variables.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal global::Cyvenia.Analysis.Matrices.Rational[] EvalValues;

      /// <summary>
      /// Returns the stored array itself, not a copy, so writing to an element changes this record
      /// and its equality, hash and ordering.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
      public string[] idx
      {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
          return IdxNames;
        }
      }

      /// <summary>
      /// Returns the stored matrix by reference; cell writes through this property change the
      /// tableau in place.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
      public global::Cyvenia.Analysis.Matrices.Rational[,] tab
      {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
          return TabCells;
        }
      }

      /// <summary>
      /// Returns the stored array itself; changing it changes which row belongs to which variable.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
      public int[] basic
      {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
          return BasicIndices;
        }
      }

      /// <summary>
      /// Returns the stored array itself, so callers share it with the record.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
      public int[] nonbasic
      {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
          return NonbasicIndices;
        }
      }

      /// <summary>
      /// Returns the stored array of options itself; replacing an entry with None removes that
      /// bound.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 4)]
      public global::Microsoft.FSharp.Core.FSharpOption<global::Cyvenia.Analysis.Matrices.Rational>[] lower
      {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
          return LowerBounds;
        }
      }

      /// <summary>
      /// Returns the stored array of options itself; replacing an entry with None removes that
      /// bound.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 5)]
      public global::Microsoft.FSharp.Core.FSharpOption<global::Cyvenia.Analysis.Matrices.Rational>[] upper
      {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
          return UpperBounds;
        }
      }

      /// <summary>
      /// Returns the stored array itself; basic-variable values are derived through tab, not stored
      /// here.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 6)]
      public global::Cyvenia.Analysis.Matrices.Rational[] eval
      {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
          return EvalValues;
        }
      }

      /// <summary>
      /// The DynamicDependency attribute tells the .NET trimmer to keep this type's fields and
      /// properties, which reflection-based printing and comparison may reach. Removing it can
      /// break those paths in trimmed builds.
      /// </summary>
      [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Cyvenia.Analysis.Matrices.GeneralSimplexProblem))]
      public GeneralSimplexProblem(string[] idx, global::Cyvenia.Analysis.Matrices.Rational[,] tab, int[] basic, int[] nonbasic, global::Microsoft.FSharp.Core.FSharpOption<global::Cyvenia.Analysis.Matrices.Rational>[] lower, global::Microsoft.FSharp.Core.FSharpOption<global::Cyvenia.Analysis.Matrices.Rational>[] upper, global::Cyvenia.Analysis.Matrices.Rational[] eval)
      {
        // All seven arrays are stored by reference with no length or shape checks. Callers must
        // keep tab's dimensions consistent with basic and nonbasic, and the bound and eval arrays
        // consistent with the variables they describe.
        IdxNames = idx;
        TabCells = tab;
        BasicIndices = basic;
        NonbasicIndices = nonbasic;
        LowerBounds = lower;
        UpperBounds = upper;
        EvalValues = eval;
      }

      /// <summary>
      /// Formats the record with F#'s structured %+A format, which prints each field together with
      /// its nested arrays. A large tableau therefore produces a long multi-line string.
      /// </summary>
      public override string ToString()
      {
        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Cyvenia.Analysis.Matrices.GeneralSimplexProblem, string>>((global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Cyvenia.Analysis.Matrices.GeneralSimplexProblem, string>, global::Microsoft.FSharp.Core.Unit, string, string>)(object)(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Cyvenia.Analysis.Matrices.GeneralSimplexProblem, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::Cyvenia.Analysis.Matrices.GeneralSimplexProblem>("%+A"))).Invoke(this);
      }

      /// <summary>
      /// Ordering is lexicographic over the fields in declaration order: idx first, then tab, then
      /// the remaining fields through CompareSimplexProblemRest. Reordering these checks changes the sort order of
      /// tableaux.
      /// </summary>
      public int CompareTo(global::Cyvenia.Analysis.Matrices.GeneralSimplexProblem obj)
      {
        // Null handling: a non-null record sorts after null, null sorts before a non-null record,
        // and two nulls compare equal.
        if (this != null)
        {
          if (obj != null)
          {
            // Uses F# generic structural comparison with the default generic comparer, so arrays
            // are compared element by element and not by reference. For example, idx ["x";"y"]
            // against ["x";"z"] gives a negative result, decided at the second element.
            int num = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, IdxNames, obj.IdxNames);
            // The comparison result is passed back unchanged, not reduced to -1 or 1, so callers
            // must test only its sign.
            if (num < 0)
            {
              return num;
            }

            if (num > 0)
            {
              return num;
            }

            // The Rational matrices are compared only when idx ties.
            int num2 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, TabCells, obj.TabCells);
            if (num2 < 0)
            {
              return num2;
            }

            if (num2 > 0)
            {
              return num2;
            }

            // Reached only when both idx and tab compare equal. The remaining five fields decide
            // the order from here.
            return global::Cyvenia.Analysis.Matrices.CompareSimplexProblemRest(this, obj, null);
          }

          // The argument is null while this record is not, so this record sorts after it.
          return 1;
        }

        if (obj != null)
        {
          return -1;
        }

        return 0;
      }

      /// <summary>
      /// The argument is cast directly, so an object of another type throws InvalidCastException. A
      /// null argument casts to null and falls into the null rule above, which returns 1.
      /// </summary>
      public int CompareTo(object obj)
      {
        return CompareTo((global::Cyvenia.Analysis.Matrices.GeneralSimplexProblem)obj);
      }

      /// <summary>
      /// Same ordering as the typed CompareTo, except that the supplied comparer is used at every
      /// step, including the remaining fields. A custom comparer therefore changes how names and
      /// cells are ordered.
      /// </summary>
      public int CompareTo(object obj, global::System.Collections.IComparer comp)
      {
        // A direct cast, as in the single-argument object overload: a wrong type throws and null
        // becomes a null reference.
        global::Cyvenia.Analysis.Matrices.GeneralSimplexProblem _ = (global::Cyvenia.Analysis.Matrices.GeneralSimplexProblem)obj;
        if (this != null)
        {
          if (_ != null)
          {
            int num = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, IdxNames, _.IdxNames);
            if (num < 0)
            {
              return num;
            }

            if (num > 0)
            {
              return num;
            }

            int num2 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, TabCells, _.TabCells);
            if (num2 < 0)
            {
              return num2;
            }

            if (num2 > 0)
            {
              return num2;
            }

            // The comparer is passed on so that all fields are ordered under the same rules.
            return global::Cyvenia.Analysis.Matrices.CompareSimplexProblemRestWith(comp, this, _, null);
          }

          return 1;
        }

        if (_ != null)
        {
          return -1;
        }

        return 0;
      }

      /// <summary>
      /// The hash is computed by HashSimplexProblem with the supplied comparer. Equal tableaux must hash equally,
      /// so any field added to Equals has to be hashed there too.
      /// </summary>
      public int GetHashCode(global::System.Collections.IEqualityComparer comp)
      {
        return (this == null)
           ? 0
           : global::Cyvenia.Analysis.Matrices.HashSimplexProblem(comp, this, null);
      }

      /// <summary>
      /// Uses F#'s generic equality comparer, so the hash depends on the contents of the arrays,
      /// not on their identity. Two records built from equal but separate arrays hash the same.
      /// </summary>
      public override sealed int GetHashCode()
      {
        return GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
      }

      /// <summary>
      /// Compares all seven fields in declaration order using the supplied comparer.
      /// </summary>
      public bool Equals(global::Cyvenia.Analysis.Matrices.GeneralSimplexProblem obj, global::System.Collections.IEqualityComparer comp)
      {
        if (this != null)
        {
          if (obj != null)
          {
            // The chain of tests stops at the first unequal field. A mismatch in idx therefore
            // returns false without comparing the tableau matrix.
            if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, IdxNames, obj.IdxNames))
            {
              if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, TabCells, obj.TabCells))
              {
                if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, BasicIndices, obj.BasicIndices))
                {
                  if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, NonbasicIndices, obj.NonbasicIndices))
                  {
                    if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, LowerBounds, obj.LowerBounds))
                    {
                      if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, UpperBounds, obj.UpperBounds))
                      {
                        // The last field: the result here decides equality once the other six
                        // fields have matched.
                        return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, EvalValues, obj.EvalValues);
                      }

                      return false;
                    }

                    return false;
                  }

                  return false;
                }

                return false;
              }

              return false;
            }

            return false;
          }

          return false;
        }

        // Reached only when this record is null, in which case the result is true only if the
        // argument is null too.
        return !(obj != null);
      }

      /// <summary>
      /// Uses a safe cast, so null or an object of another type simply gives false, unlike
      /// CompareTo(object), which throws on a wrong type.
      /// </summary>
      public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
      {
        global::Cyvenia.Analysis.Matrices.GeneralSimplexProblem gs2 = obj as global::Cyvenia.Analysis.Matrices.GeneralSimplexProblem;
        if (gs2 != null)
        {
          return Equals(gs2, comp);
        }

        return false;
      }

      /// <summary>
      /// Same field order and stopping rule as the comparer overload, but it uses F#'s
      /// equivalence-relation equality instead of a supplied comparer. This makes it the overload
      /// used by the object Equals override.
      /// </summary>
      public bool Equals(global::Cyvenia.Analysis.Matrices.GeneralSimplexProblem obj)
      {
        if (this != null)
        {
          if (obj != null)
          {
            // Arrays are checked structurally, so two separately built but element-wise equal idx
            // arrays count as equal.
            if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(IdxNames, obj.IdxNames))
            {
              if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(TabCells, obj.TabCells))
              {
                if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(BasicIndices, obj.BasicIndices))
                {
                  if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(NonbasicIndices, obj.NonbasicIndices))
                  {
                    if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(LowerBounds, obj.LowerBounds))
                    {
                      if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(UpperBounds, obj.UpperBounds))
                      {
                        return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(EvalValues, obj.EvalValues);
                      }

                      return false;
                    }

                    return false;
                  }

                  return false;
                }

                return false;
              }

              return false;
            }

            return false;
          }

          return false;
        }

        return !(obj != null);
      }

      /// <summary>
      /// Casts with as, then uses the typed equality; arguments of any other type are unequal, and
      /// no exception is thrown.
      /// </summary>
      public override sealed bool Equals(object obj)
      {
        global::Cyvenia.Analysis.Matrices.GeneralSimplexProblem gs = obj as global::Cyvenia.Analysis.Matrices.GeneralSimplexProblem;
        if (gs != null)
        {
          return Equals(gs);
        }

        return false;
      }
    }
    [global::System.Serializable]
    internal sealed partial class RowNameFunc : global::Microsoft.FSharp.Core.FSharpFunc<int, string>
    {
      /// <summary>
      /// The tableau whose cells are rendered; it is held by reference, so later edits to its tab
      /// are reflected.
      /// </summary>
      public global::Cyvenia.Analysis.Matrices.GeneralSimplexProblem Problem;
      /// <summary>
      /// The fixed tableau row. Only the column varies from call to call.
      /// </summary>
      public int RowIndex;
      internal RowNameFunc(global::Cyvenia.Analysis.Matrices.GeneralSimplexProblem problem, int rowIndex)
      {
        this.Problem = problem;
        this.RowIndex = rowIndex;
      }

      /// <summary>
      /// Maps a column index to the LaTeX text of one cell in the fixed row, so mapping it over
      /// 0..l-1 yields the entries of a whole row. An index outside tab's bounds throws
      /// IndexOutOfRangeException.
      /// </summary>
      public override string Invoke(int j)
      {
        // Reads the backing field directly; the text itself comes from Rational.toLatex.
        return global::Cyvenia.Analysis.Matrices.Rational.toLatex(Problem.TabCells[RowIndex, j]);
      }
    }
    /// <summary>
    /// The last stage of the two-string chain that starts at StringPairInvoker: it passes the
    /// second string to Inner and returns its Unit.
    /// </summary>
    [global::System.Serializable]
    internal sealed class StringActionInvoker2 : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit> Inner;
      internal StringActionInvoker2(global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit> inner)
      {
        this.Inner = inner;
      }

      /// <summary>
      /// A plain forward; nothing is cached, so each call runs Inner again.
      /// </summary>
      public override global::Microsoft.FSharp.Core.Unit Invoke(string arg30)
      {
        return Inner.Invoke(arg30);
      }
    }
    /// <summary>
    /// Takes two strings one after the other. The first is applied to Inner at once, and the result
    /// is wrapped so that it waits for the second.
    /// </summary>
    [global::System.Serializable]
    internal sealed class StringPairInvoker : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>>
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>> Inner;
      internal StringPairInvoker(global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>> inner)
      {
        this.Inner = inner;
      }

      /// <summary>
      /// For example, Invoke("a").Invoke("b") applies Inner to "a", then applies the result to "b"
      /// through StringActionInvoker2.
      /// </summary>
      public override global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit> Invoke(string arg20)
      {
        global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit> fSharpFunc = Inner.Invoke(arg20);
        return new global::Cyvenia.Analysis.Matrices.StringActionInvoker2(fSharpFunc);
      }
    }
    /// <summary>
    /// The final stage of the four-string chain that starts at StringQuadAdapter; it consumes the
    /// fourth string.
    /// </summary>
    [global::System.Serializable]
    internal sealed class StringActionAdapter : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit> Inner;
      internal StringActionAdapter(global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit> inner)
      {
        this.Inner = inner;
      }

      /// <summary>
      /// Returns whatever Unit the wrapped function produces for the last string.
      /// </summary>
      public override global::Microsoft.FSharp.Core.Unit Invoke(string arg50)
      {
        return Inner.Invoke(arg50);
      }
    }
    /// <summary>
    /// The third stage of that chain: it applies the third string and wraps the rest in
    /// StringActionAdapter.
    /// </summary>
    [global::System.Serializable]
    internal sealed class StringPairAdapter : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>>
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>> Inner;
      internal StringPairAdapter(global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>> inner)
      {
        this.Inner = inner;
      }

      /// <summary>
      /// The function returned by Inner is not checked for null before it is wrapped.
      /// </summary>
      public override global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit> Invoke(string arg40)
      {
        global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit> fSharpFunc = Inner.Invoke(arg40);
        return new global::Cyvenia.Analysis.Matrices.StringActionAdapter(fSharpFunc);
      }
    }
    /// <summary>
    /// The second stage of that chain: it turns a three-string function into a two-string one by
    /// applying the second string.
    /// </summary>
    [global::System.Serializable]
    internal sealed class StringTripleAdapter : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>>>
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>>> Inner;
      internal StringTripleAdapter(global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>>> inner)
      {
        this.Inner = inner;
      }

      /// <summary>
      /// Applying the string here, not later, keeps the side effects of each partial application in
      /// argument order.
      /// </summary>
      public override global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>> Invoke(string arg30)
      {
        global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>> fSharpFunc = Inner.Invoke(arg30);
        return new global::Cyvenia.Analysis.Matrices.StringPairAdapter(fSharpFunc);
      }
    }
    /// <summary>
    /// The entry point of a chain that takes four strings, one per Invoke. Each stage applies its
    /// string to the wrapped function immediately, passing through StringTripleAdapter,
    /// StringPairAdapter and StringActionAdapter in turn.
    /// </summary>
    [global::System.Serializable]
    internal sealed class StringQuadAdapter : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>>>>
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>>>> Inner;
      internal StringQuadAdapter(global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>>>> inner)
      {
        this.Inner = inner;
      }

      /// <summary>
      /// For example, q.Invoke("a").Invoke("b").Invoke("c").Invoke("d") applies the wrapped
      /// function to "a", "b", "c" and "d" in that order.
      /// </summary>
      public override global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>>> Invoke(string arg20)
      {
        global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>>> fSharpFunc = Inner.Invoke(arg20);
        return new global::Cyvenia.Analysis.Matrices.StringTripleAdapter(fSharpFunc);
      }
    }
    /// <summary>
    /// The final stage of the chain that starts at LatexRowPrinter; it takes the fourth string and
    /// returns Unit.
    /// </summary>
    [global::System.Serializable]
    internal sealed class StringActionLink : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit> Inner;
      internal StringActionLink(global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit> inner)
      {
        this.Inner = inner;
      }

      /// <summary>
      /// Forwards the fourth string; any output happens inside Inner.
      /// </summary>
      public override global::Microsoft.FSharp.Core.Unit Invoke(string arg50)
      {
        return Inner.Invoke(arg50);
      }
    }
    /// <summary>
    /// The third stage of LatexRowPrinter's chain: it applies the third string and wraps the
    /// remainder in StringActionLink.
    /// </summary>
    [global::System.Serializable]
    internal sealed class StringPairLink : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>>
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>> Inner;
      internal StringPairLink(global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>> inner)
      {
        this.Inner = inner;
      }

      /// <summary>
      /// Each call builds a new StringActionLink, so partial applications made from the same stage
      /// do not share state here.
      /// </summary>
      public override global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit> Invoke(string arg40)
      {
        global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit> fSharpFunc = Inner.Invoke(arg40);
        return new global::Cyvenia.Analysis.Matrices.StringActionLink(fSharpFunc);
      }
    }
    /// <summary>
    /// The second stage of LatexRowPrinter's chain: it applies the second string and passes the
    /// remainder to StringPairLink.
    /// </summary>
    [global::System.Serializable]
    internal sealed class StringTripleLink : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>>>
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>>> Inner;
      internal StringTripleLink(global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>>> inner)
      {
        this.Inner = inner;
      }

      /// <summary>
      /// Applies the string immediately and does not defer it until the last argument arrives.
      /// </summary>
      public override global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>> Invoke(string arg30)
      {
        global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>> fSharpFunc = Inner.Invoke(arg30);
        return new global::Cyvenia.Analysis.Matrices.StringPairLink(fSharpFunc);
      }
    }
    /// <summary>
    /// Takes four strings in turn and hands each to the wrapped function as soon as it arrives. It
    /// follows the same pattern as StringQuadAdapter but continues through the Link stages.
    /// </summary>
    [global::System.Serializable]
    internal sealed class LatexRowPrinter : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>>>>
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>>>> Inner;
      internal LatexRowPrinter(global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>>>> inner)
      {
        this.Inner = inner;
      }

      /// <summary>
      /// Starting here, the chain moves through StringTripleLink, StringPairLink and
      /// StringActionLink, so four Invoke calls are needed to reach Unit.
      /// </summary>
      public override global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>>> Invoke(string arg20)
      {
        global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>>> fSharpFunc = Inner.Invoke(arg20);
        return new global::Cyvenia.Analysis.Matrices.StringTripleLink(fSharpFunc);
      }
    }
    [global::System.Serializable]
    internal sealed partial class TypeFuncSpecializer : global::Microsoft.FSharp.Core.FSharpTypeFunc
    {
      /// <summary>
      /// Holds no state; all it does is produce TypeSpecializedFunc instances.
      /// </summary>
      internal TypeFuncSpecializer()
      {
      }

      /// <summary>
      /// Builds a new TypeSpecializedFunc for the requested type parameter on each call, passing in
      /// this instance, so nothing is cached between specializations.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      public override object Specialize<a>()
      {
        return new global::Cyvenia.Analysis.Matrices.TypeSpecializedFunc<a>(this);
      }
    }
  }
}
