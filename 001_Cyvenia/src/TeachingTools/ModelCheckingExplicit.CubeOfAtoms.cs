/*
 * Holds an immutable record of eight sets of SpecExpr formulas, one set per kind of entry (atoms,
 * X, EX, AX, EY, AY, E-path and A-path), plus a family of small curried function objects. The
 * constructor stores each set in a hidden field, and a public property of the matching record name
 * returns it. Ordering compares the sets field by field with the F# generic comparison. Equality
 * and hashing hand the work to CubeEquals and CubeHash. ToString renders the groups as text joined
 * with " & ". Each closure class takes one argument, passes it to an inner function and wraps the
 * returned function in the next class of its chain, until a forwarder returns Unit.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using static Cyvenia.Core.Specifications;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Unit = Microsoft.FSharp.Core.Unit;


namespace Cyvenia.TeachingTools
{
  public static partial class ModelCheckingExplicit
  {
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed partial class cubeOfAtoms : IEquatable<cubeOfAtoms>, IComparable<cubeOfAtoms>, IStructuralEquatable, IStructuralComparable, IComparable
    {
      /// <summary>
      /// The eight backing fields are hidden from debugger views, so the sets appear there only
      /// through their public properties. Each field name differs from its property, and the
      /// constructor fixes the pairing: typeAtom→Base, typeX→Formulas, typeEX→Guards,
      /// typeAX→Dependents, typeEY→Assumptions, typeAY→Outputs, typeEPath→Constraints,
      /// typeAPath→Exclusions.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal FSharpSet<SpecExpr> Base;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal FSharpSet<SpecExpr> Formulas;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal FSharpSet<SpecExpr> Guards;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal FSharpSet<SpecExpr> Dependents;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal FSharpSet<SpecExpr> Assumptions;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal FSharpSet<SpecExpr> Outputs;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal FSharpSet<SpecExpr> Constraints;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal FSharpSet<SpecExpr> Exclusions;
      /// <summary>
      /// DynamicDependency tells the trimmer to keep every field and property of this type. The
      /// arguments are stored as given, with no null or emptiness check, so callers must pass
      /// non-null sets; ToString, for one, reads IsEmpty on Formulas, Dependents, Outputs and
      /// Exclusions and would throw on a null there.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(cubeOfAtoms))]
      public cubeOfAtoms(FSharpSet<SpecExpr> typeAtom, FSharpSet<SpecExpr> typeX, FSharpSet<SpecExpr> typeEX, FSharpSet<SpecExpr> typeAX, FSharpSet<SpecExpr> typeEY, FSharpSet<SpecExpr> typeAY, FSharpSet<SpecExpr> typeEPath, FSharpSet<SpecExpr> typeAPath)
      {
        this.Base = typeAtom;
        this.Formulas = typeX;
        this.Guards = typeEX;
        this.Dependents = typeAX;
        this.Assumptions = typeEY;
        this.Outputs = typeAY;
        this.Constraints = typeEPath;
        this.Exclusions = typeAPath;
      }

      /// <summary>
      /// The CompilationMapping index gives this property's position among the record's fields,
      /// which F# reflection reports; indices 0 to 7 follow the constructor's parameter order.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public FSharpSet<SpecExpr> typeAtom
      {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
          return this.Base;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public FSharpSet<SpecExpr> typeX
      {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
          return this.Formulas;
        }
      }

      /// <summary>
      /// typeEX reads Guards, which ToString prints bare among the trailing exists groups, unlike
      /// typeX, which gets an X( ) wrapper.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 2)]
      public FSharpSet<SpecExpr> typeEX
      {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
          return this.Guards;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 3)]
      public FSharpSet<SpecExpr> typeAX
      {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
          return this.Dependents;
        }
      }

      /// <summary>
      /// typeEY reads Assumptions, which ToString renders through ExistsPathTextMapper.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 4)]
      public FSharpSet<SpecExpr> typeEY
      {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
          return this.Assumptions;
        }
      }

      /// <summary>
      /// typeAY reads Outputs, which ToString wraps in "[:](...)" when the set is non-empty.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 5)]
      public FSharpSet<SpecExpr> typeAY
      {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
          return this.Outputs;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 6)]
      public FSharpSet<SpecExpr> typeEPath
      {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
          return this.Constraints;
        }
      }

      /// <summary>
      /// typeAPath reads Exclusions, printed inside "A(...)" only when the set has members.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 7)]
      public FSharpSet<SpecExpr> typeAPath
      {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
          return this.Exclusions;
        }
      }
      /// <summary>
      /// Order follows the typeAtom, typeX, typeEX fields first, and the first nonzero result wins;
      /// reordering these steps changes how sorted collections of cubes are arranged. If all three
      /// sets tie, the result comes from CompareLaterSets.
      /// </summary>
      public int CompareTo(cubeOfAtoms obj)
      {
        // Null ordering: a null cube sorts before any non-null cube (the method returns -1 or 1)
        // and two nulls compare equal (0).
        if ((this as object) != null)
        {
          if (obj != null)
          {
            // Uses the F# generic comparer, so FSharpSet structural ordering applies; any nonzero
            // result returns at once, and the later sets are never examined.
            int num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpSet<SpecExpr>>(LanguagePrimitives.GenericComparer, this.Base, obj.Base);
            // Both branches return num as it is; the sign comes straight from the set comparison
            // and is not normalised to -1 or 1.
            if (num < 0)
            {
              return num;
            }
            if (num > 0)
            {
              return num;
            }
            num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpSet<SpecExpr>>(LanguagePrimitives.GenericComparer, this.Formulas, obj.Formulas);
            if (num < 0)
            {
              return num;
            }
            if (num > 0)
            {
              return num;
            }
            num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpSet<SpecExpr>>(LanguagePrimitives.GenericComparer, this.Guards, obj.Guards);
            if (num < 0)
            {
              return num;
            }
            if (num > 0)
            {
              return num;
            }
            return CompareLaterSets(this, obj, null);
          }
          return 1;
        }
        if (obj != null)
        {
          return -1;
        }
        return 0;
      }
      /// <summary>
      /// The cast throws InvalidCastException when the argument is not a cubeOfAtoms. A null
      /// argument casts without error and, with a non-null receiver, yields 1.
      /// </summary>
      public int CompareTo(object obj)
      {
        return CompareTo((cubeOfAtoms)obj);
      }
      public int CompareTo(object obj, IComparer comp)
      {
        // Keeps the same field order as the typed CompareTo, but every set comparison uses the
        // caller's comparer, which is how IStructuralComparable callers control element ordering.
        // A non-cube obj throws here from the cast.
        cubeOfAtoms other = (cubeOfAtoms)obj;
        if ((this as object) != null)
        {
          if ((object)((cubeOfAtoms)obj) != null)
          {
            int num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpSet<SpecExpr>>(comp, this.Base, other.Base);
            if (num < 0)
            {
              return num;
            }
            if (num > 0)
            {
              return num;
            }
            num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpSet<SpecExpr>>(comp, this.Formulas, other.Formulas);
            if (num < 0)
            {
              return num;
            }
            if (num > 0)
            {
              return num;
            }
            num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpSet<SpecExpr>>(comp, this.Guards, other.Guards);
            if (num < 0)
            {
              return num;
            }
            if (num > 0)
            {
              return num;
            }
            // As above, a tie on the first three sets falls through to CompareLaterSetsWith with the supplied
            // comparer.
            return CompareLaterSetsWith(comp, this, other, null);
          }
          return 1;
        }
        if ((object)((cubeOfAtoms)obj) != null)
        {
          return -1;
        }
        return 0;
      }

      /// <summary>
      /// Returns 0 only for a null receiver; otherwise the hash comes from CubeHash using the
      /// supplied comparer. That hash has to agree with CubeEquals under the same comparer, or
      /// hashed collections will miss equal cubes.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp)
      {
        if ((this as object) != null)
        {
          return CubeHash(comp, this, null);
        }
        return 0;
      }
      public sealed override int GetHashCode()
      {
        // Passes F#'s generic equality comparer, so the parameterless hash matches what
        // Equals(object, IEqualityComparer) sees when it is given that same comparer.
        return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }
      public bool Equals(cubeOfAtoms obj, IEqualityComparer comp)
      {
        // Nulls follow the same rules as CompareTo: two nulls are equal, and a null and a non-null
        // cube are not. For two non-null cubes, CubeEquals decides using the given comparer.
        if ((this as object) != null)
        {
          if (obj != null)
          {
            return CubeEquals(this, obj, comp, null);
          }
          return false;
        }
        return !(obj != null);
      }
      public bool Equals(object obj, IEqualityComparer comp)
      {
        // The as-cast turns a null or non-cube argument into null, so both cases return false
        // instead of throwing, unlike CompareTo(object).
        cubeOfAtoms other = obj as cubeOfAtoms;
        if (other != null)
        {
          return this.Equals(other, comp);
        }
        return false;
      }
      public override string ToString()
      {
        // The atom part is joined without a wrapper, so an empty Base yields an empty string.
        string atomPart = string.Join(" & ", SetModule.Map<SpecExpr, string>(AtomTextMapper.PrinterInstance, this.Base));

        string nextPart;
        // The X, [], [:] and A groups get their wrapper only when the set has members, so an empty
        // set yields "" rather than a bare "X()".
        if (this.Formulas.IsEmpty)
        {
          nextPart = "";
        }
        else
        {
          // For example, if NextTextMapper renders the two members of Formulas as "p" and "q",
          // this yields "X(p & q)".
          nextPart = ("X(" + string.Join(" & ", SetModule.Map<SpecExpr, string>(NextTextMapper.LabelerInstance, this.Formulas)) + ")");
        }

        string allNextPart;
        if (this.Dependents.IsEmpty)
        {
          allNextPart = "";
        }
        else
        {
          allNextPart = ("[](" + string.Join(" & ", SetModule.Map<SpecExpr, string>(AllNextTextMapper.RendererInstance, this.Dependents)) + ")");
        }

        string allWeakPart;
        if (this.Outputs.IsEmpty)
        {
          allWeakPart = "";
        }
        else
        {
          allWeakPart = ("[:](" + string.Join(" & ", SetModule.Map<SpecExpr, string>(AllPathTextMapper.NamerInstance, this.Outputs)) + ")");
        }

        string allPathPart;
        if (this.Exclusions.IsEmpty)
        {
          allPathPart = "";
        }
        else
        {
          allPathPart = ("A(" + string.Join(" & ", SetModule.Map<SpecExpr, string>(PathTextMapper.DescriberInstance, this.Exclusions)) + ")");
        }

        // The EX, EY and E-path groups are joined bare, with no wrapper. string.Join over an empty
        // set returns "", so an empty group here also becomes an empty part.
        string existsNextPart = string.Join(" & ", SetModule.Map<SpecExpr, string>(ExistsNextTextMapper.SerializerInstance, this.Guards));
        string existsWeakPart = string.Join(" & ", SetModule.Map<SpecExpr, string>(ExistsPathTextMapper.TextifierInstance, this.Assumptions));
        string existsPathPart = string.Join(" & ", SetModule.Map<SpecExpr, string>(ExistsPathFormatter.DisplayerInstance, this.Constraints));
        // The parts appear in a fixed order that differs from the field order: atoms, X, AX, AY,
        // A-path, then EX, EY and E-path. The list passes through NonEmptyPartFilter before the
        // final join. The trailing Replace rewrites every ":bool." in the whole joined string to
        // ".", so for example "x:bool.y" becomes "x.y".
        return string.Join(" & ", ListModule.Filter<string>(NonEmptyPartFilter.NonEmptyTestInstance, ListModule.OfArray<string>(new string[]{atomPart, nextPart, allNextPart, allWeakPart, allPathPart, existsNextPart, existsWeakPart, existsPathPart})))
        .Replace(":bool.", ".");
      }
    }


    /// <summary>
    /// Wraps SpecExpr.ToString as an F# function value. It holds no state, so the single shared
    /// Instance serves every caller.
    /// </summary>
    [global::System.Serializable]
    internal sealed class SpecExprToString : FSharpFunc<SpecExpr, string>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal SpecExprToString()
      {
      }

      internal static readonly SpecExprToString Instance = new SpecExprToString();

      public override string Invoke(SpecExpr e) => e.ToString();
    }

    internal sealed partial class CurriedStringFunc : FSharpFunc<string, FSharpFunc<string, Unit>>
    {
      /// <summary>
      /// Stores a two-string function. Invoke applies only the first string and returns a
      /// StringActionForwarder that waits for the second.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal CurriedStringFunc(FSharpFunc<string, FSharpFunc<string, Unit>> clo2)
      {
        this.Inner = clo2;
      }

      public override FSharpFunc<string, Unit> Invoke(string arg20)
      {
        // Inner runs as soon as the first argument arrives, so any work it does on partial
        // application happens here, not when the second string is supplied.
        FSharpFunc<string, Unit> next = this.Inner.Invoke(arg20);
        return new StringActionForwarder(next);
      }
    }

    /// <summary>
    /// The last stage of the string-ending chains: it passes the final string to Inner and returns
    /// Inner's Unit result unchanged.
    /// </summary>
    [global::System.Serializable]
    internal sealed class StringActionForwarder : FSharpFunc<string, Unit>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal StringActionForwarder(FSharpFunc<string, Unit> clo5)
      {
        this.Inner = clo5;
      }

      public override Unit Invoke(string arg50)
      {
        return this.Inner.Invoke(arg50);
      }

      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<string, Unit> Inner;
    }

    /// <summary>
    /// Works like CurriedStringFunc: it applies the first string and wraps the resulting
    /// one-argument function, so the second application also goes through a forwarder.
    /// </summary>
    [global::System.Serializable]
    internal sealed class StringPairWrapper : FSharpFunc<string, FSharpFunc<string, Unit>>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal StringPairWrapper(FSharpFunc<string, FSharpFunc<string, Unit>> clo4)
      {
        this.Inner = clo4;
      }

      public override FSharpFunc<string, Unit> Invoke(string arg40)
      {
        FSharpFunc<string, Unit> next = this.Inner.Invoke(arg40);
        return new StringActionForwarder(next);
      }

      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<string, FSharpFunc<string, Unit>> Inner;
    }

    /// <summary>
    /// A stage that takes an int and then two strings. Each Invoke returns the next wrapper, so a
    /// full call runs through IntStringPairWrapper, then StringPairWrapper, then
    /// StringActionForwarder.
    /// </summary>
    [global::System.Serializable]
    internal sealed class IntStringPairWrapper : FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal IntStringPairWrapper(FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>> clo3)
      {
        this.Inner = clo3;
      }

      public override FSharpFunc<string, FSharpFunc<string, Unit>> Invoke(int arg30)
      {
        FSharpFunc<string, FSharpFunc<string, Unit>> next = this.Inner.Invoke(arg30);
        return new StringPairWrapper(next);
      }

      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>> Inner;
    }

    /// <summary>
    /// The head of a string, int, string, string chain. Invoke("a") calls Inner with "a" and
    /// returns an IntStringPairWrapper. Its Invoke(3) returns a StringPairWrapper, and so on, until
    /// a StringActionForwarder yields Unit.
    /// </summary>
    [global::System.Serializable]
    internal sealed class StringThenIntFunc : FSharpFunc<string, FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>>>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal StringThenIntFunc(FSharpFunc<string, FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>>> clo2)
      {
        this.Inner = clo2;
      }

      public override FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>> Invoke(string arg20)
      {
        FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>> next = this.Inner.Invoke(arg20);
        return new IntStringPairWrapper(next);
      }

      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<string, FSharpFunc<int, FSharpFunc<string, FSharpFunc<string, Unit>>>> Inner;
    }

    /// <summary>
    /// The final stage of the int-ending chains: it forwards the int to Inner and returns Inner's
    /// Unit.
    /// </summary>
    [global::System.Serializable]
    internal sealed class IntActionForwarder : FSharpFunc<int, Unit>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal IntActionForwarder(FSharpFunc<int, Unit> clo5)
      {
        this.Inner = clo5;
      }

      public override Unit Invoke(int arg50)
      {
        return this.Inner.Invoke(arg50);
      }

      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<int, Unit> Inner;
    }

    /// <summary>
    /// Takes a string and then an int. It applies Inner to the string and wraps the result in
    /// IntActionForwarder for the int.
    /// </summary>
    [global::System.Serializable]
    internal sealed class StringIntActionFunc : FSharpFunc<string, FSharpFunc<int, Unit>>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal StringIntActionFunc(FSharpFunc<string, FSharpFunc<int, Unit>> clo4)
      {
        this.Inner = clo4;
      }

      public override FSharpFunc<int, Unit> Invoke(string arg40)
      {
        FSharpFunc<int, Unit> next = this.Inner.Invoke(arg40);
        return new IntActionForwarder(next);
      }

      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<string, FSharpFunc<int, Unit>> Inner;
    }

    /// <summary>
    /// Takes an int and returns a StringIntActionFunc that waits for the remaining string and int
    /// arguments.
    /// </summary>
    [global::System.Serializable]
    internal sealed class IntStringIntFunc : FSharpFunc<int, FSharpFunc<string, FSharpFunc<int, Unit>>>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal IntStringIntFunc(FSharpFunc<int, FSharpFunc<string, FSharpFunc<int, Unit>>> clo3)
      {
        this.Inner = clo3;
      }

      public override FSharpFunc<string, FSharpFunc<int, Unit>> Invoke(int arg30)
      {
        FSharpFunc<string, FSharpFunc<int, Unit>> next = this.Inner.Invoke(arg30);
        return new StringIntActionFunc(next);
      }

      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<int, FSharpFunc<string, FSharpFunc<int, Unit>>> Inner;
    }

    /// <summary>
    /// The head of a string, int, string, int chain. Supplying all four arguments calls an Inner
    /// function at every stage and allocates one new wrapper per intermediate stage:
    /// IntStringIntFunc, StringIntActionFunc and IntActionForwarder.
    /// </summary>
    [global::System.Serializable]
    internal sealed class StringIntStringIntFunc : FSharpFunc<string, FSharpFunc<int, FSharpFunc<string, FSharpFunc<int, Unit>>>>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal StringIntStringIntFunc(FSharpFunc<string, FSharpFunc<int, FSharpFunc<string, FSharpFunc<int, Unit>>>> clo2)
      {
        this.Inner = clo2;
      }

      public override FSharpFunc<int, FSharpFunc<string, FSharpFunc<int, Unit>>> Invoke(string arg20)
      {
        FSharpFunc<int, FSharpFunc<string, FSharpFunc<int, Unit>>> next = this.Inner.Invoke(arg20);
        // Each Invoke allocates a fresh wrapper. Applying the same StringIntStringIntFunc to two
        // different strings therefore gives two separate IntStringIntFunc objects, each holding
        // its own Inner result.
        return new IntStringIntFunc(next);
      }

      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<string, FSharpFunc<int, FSharpFunc<string, FSharpFunc<int, Unit>>>> Inner;
    }
  }
}
