/*
 * Models the statements of the MiniC language as a tagged union named Statement, with cases
 * numbered 0 to 12 and a debugger view for tuple expression nodes. Cases that carry data are built
 * through static New* factories, while Nothing and CSync are shared instances handed out by static
 * properties. Callers tell the cases apart through Tag or the Is* properties, then cast to the
 * case class to read its fields. CompareTo imposes a total order: it compares the case tags first
 * and, for equal tags, compares fields left to right, recursing into nested statements and
 * expressions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;

namespace Cyvenia.MiniC;

[CompilationMapping(SourceConstructFlags.Module)]
public static partial class Types
{
  public abstract partial class ExprC : IEquatable<ExprC>, IStructuralEquatable, IComparable<ExprC>, IComparable, IStructuralComparable
  {
    /// <summary>
    /// Debugger view for a TupNew expression node; it holds the node and shows its element array as
    /// a single Item property.
    /// </summary>
    [CompilerGenerated]
    internal class TupleItems
    {
      /// <summary>
      /// The wrapped node, hidden from the debugger so that only Item is shown.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal TupNew _obj;

      [DebuggerNonUserCode]
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ExprC))]
      public TupleItems(TupNew obj)
      {
        _obj = obj;
      }

      /// <summary>
      /// Returns the node's own item array, not a copy, so changes made through it are seen by the
      /// node.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 11, 0)]
      [DebuggerNonUserCode]
      public ExprC[] Item
      {
        [DebuggerNonUserCode]
        get
        {
          return _obj.item;
        }
      }
    }
  }

  // ------------------------ statements ------------------------

  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [DebuggerDisplay("{__DebugDisplay(),nq}")]
  [CompilationMapping(SourceConstructFlags.SumType)]
  public partial class Statement : IEquatable<Statement>, IStructuralEquatable, IComparable<Statement>, IComparable, IStructuralComparable
  {
    /// <summary>
    /// Case number of this value, from 0 for Nothing up to 12 for CSync; Tag, every Is* property
    /// and CompareTo read it.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    /// <summary>
    /// Nothing carries no data, so a single instance is shared and every Nothing value is this same
    /// reference.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly Statement _unique_Nothing = new Statement(0);

    /// <summary>
    /// CSync, tag 12, also carries no data and is shared the same way as Nothing.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly Statement _unique_CSync = new Statement(12);

    /// <summary>
    /// Internal, so code outside the assembly gets values only through the factories and the two
    /// shared properties, which keeps each tag paired with its case class.
    /// </summary>
    [DebuggerNonUserCode]
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes, typeof(Statement))]
    internal Statement(int _tag)
    {
      this._tag = _tag;
    }

    /// <summary>
    /// Hands out the shared tag-0 instance rather than allocating a new one.
    /// </summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static Statement Nothing
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
      [DebuggerNonUserCode]
      get
      {
        return _unique_Nothing;
      }
    }

    /// <summary>
    /// Tests the tag rather than the runtime type; every other Is* property works the same way.
    /// </summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsNothing
    {
      [DebuggerNonUserCode]
      get
      {
        return Tag == 0;
      }
    }

    /// <summary>
    /// Tag 1: a single assignment of the expression to one left-hand side.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    [DebuggerNonUserCode]
    public static Statement NewSglAssign(LhsExprC item1, ExprC item2)
    {
      return new SglAssign(item1, item2);
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsSglAssign
    {
      [DebuggerNonUserCode]
      get
      {
        return Tag == 1;
      }
    }

    /// <summary>
    /// Tag 2: two left-hand sides and one expression, compared in that order by CompareTo.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    [DebuggerNonUserCode]
    public static Statement NewDblAssign(LhsExprC item1, LhsExprC item2, ExprC item3)
    {
      return new DblAssign(item1, item2, item3);
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsDblAssign
    {
      [DebuggerNonUserCode]
      get
      {
        return Tag == 2;
      }
    }

    /// <summary>
    /// Tag 3: wraps one expression.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
    [DebuggerNonUserCode]
    public static Statement NewAssertMC(ExprC item)
    {
      return new AssertMC(item);
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsAssertMC
    {
      [DebuggerNonUserCode]
      get
      {
        return Tag == 3;
      }
    }

    /// <summary>
    /// Tag 4: a call statement made of a function name and an argument array.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
    [DebuggerNonUserCode]
    public static Statement NewFunCall(string item1, ExprC[] item2)
    {
      return new FunCall(item1, item2);
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsFunCall
    {
      [DebuggerNonUserCode]
      get
      {
        return Tag == 4;
      }
    }

    /// <summary>
    /// Tag 5: joins exactly two statements, so a longer run has to be built by nesting Sequence
    /// inside Sequence.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
    [DebuggerNonUserCode]
    public static Statement NewSequence(Statement item1, Statement item2)
    {
      return new Sequence(item1, item2);
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsSequence
    {
      [DebuggerNonUserCode]
      get
      {
        return Tag == 5;
      }
    }

    /// <summary>
    /// Tag 6: a condition followed by two branch statements.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 6)]
    [DebuggerNonUserCode]
    public static Statement NewIfThenElse(ExprC item1, Statement item2, Statement item3)
    {
      return new IfThenElse(item1, item2, item3);
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsIfThenElse
    {
      [DebuggerNonUserCode]
      get
      {
        return Tag == 6;
      }
    }

    /// <summary>
    /// Tag 7: the condition comes first and the body second.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 7)]
    [DebuggerNonUserCode]
    public static Statement NewWhileDo(ExprC item1, Statement item2)
    {
      return new WhileDo(item1, item2);
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsWhileDo
    {
      [DebuggerNonUserCode]
      get
      {
        return Tag == 7;
      }
    }

    /// <summary>
    /// Tag 8: the body comes first and the condition second, the reverse of WhileDo, and CompareTo
    /// follows this field order.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 8)]
    [DebuggerNonUserCode]
    public static Statement NewDoWhile(Statement item1, ExprC item2)
    {
      return new DoWhile(item1, item2);
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsDoWhile
    {
      [DebuggerNonUserCode]
      get
      {
        return Tag == 8;
      }
    }

    /// <summary>
    /// Tag 9: a name, two expressions and a body statement.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 9)]
    [DebuggerNonUserCode]
    public static Statement NewForLoop(string item1, ExprC item2, ExprC item3, Statement item4)
    {
      return new ForLoop(item1, item2, item3, item4);
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsForLoop
    {
      [DebuggerNonUserCode]
      get
      {
        return Tag == 9;
      }
    }

    /// <summary>
    /// Tag 10: an array of name and type pairs together with the statement they scope over.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 10)]
    [DebuggerNonUserCode]
    public static Statement NewLocDec(Tuple<string, TypeC>[] item1, Statement item2)
    {
      return new LocDec(item1, item2);
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsLocDec
    {
      [DebuggerNonUserCode]
      get
      {
        return Tag == 10;
      }
    }

    /// <summary>
    /// Tag 11: the expression is an F# option, so a return may or may not carry a value.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 11)]
    [DebuggerNonUserCode]
    public static Statement NewReturn(FSharpOption<ExprC> item)
    {
      return new Return(item);
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsReturn
    {
      [DebuggerNonUserCode]
      get
      {
        return Tag == 11;
      }
    }

    /// <summary>
    /// Hands out the shared tag-12 instance.
    /// </summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static Statement CSync
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 12)]
      [DebuggerNonUserCode]
      get
      {
        return _unique_CSync;
      }
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsCSync
    {
      [DebuggerNonUserCode]
      get
      {
        return Tag == 12;
      }
    }

    /// <summary>
    /// Public read of the case number; use it to switch over cases before casting to a case class.
    /// </summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Tag
    {
      [DebuggerNonUserCode]
      get
      {
        return _tag;
      }
    }

    /// <summary>
    /// Debugger text: formats the whole value with the F# %+0.8A structured printer, so nested
    /// statements are printed as well.
    /// </summary>
    [CompilerGenerated]
    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
      return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<Statement, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    /// <summary>
    /// Total order: first by case tag, then field by field within a case, nested statements through
    /// their own CompareTo and expressions through ExprC.CompareTo.
    /// </summary>
    public int CompareTo(Statement obj)
    {
      // A null value sorts before any non-null one, and two nulls compare equal.
      if (this == null)
      {
        if (obj != null)
        {
          return -1;
        }
        return 0;
      }
      if (obj == null)
      {
        return 1;
      }
      // Tags are read once, both for the same-case test and for the subtraction at the end.
      int tag = _tag;
      int _tag2 = obj._tag;
      if (tag == _tag2)
      {
        // Same case on both sides, so each branch below can cast both values to the one case class
        // without failing.
        switch (Tag)
        {
          // Nothing has no fields, so any two Nothing values are equal.
          case 0:
            return 0;
          // Lexicographic order: the left-hand sides decide unless they tie, and only then is the
          // assigned expression compared.
          case 1:
            {
              SglAssign sglAssign = (SglAssign)(object)this;
              SglAssign sglAssign2 = (SglAssign)(object)obj;
              IComparer genericComparer = LanguagePrimitives.GenericComparer;
              LhsExprC item = sglAssign.item1;
              LhsExprC item2 = sglAssign2.item1;
              int num = item.CompareTo(item2, genericComparer);
              // Any non-zero result from the first field is returned as is; the later fields are
              // looked at only on a tie.
              if (num < 0)
              {
                return num;
              }
              if (num > 0)
              {
                return num;
              }
              genericComparer = LanguagePrimitives.GenericComparer;
              ExprC item3 = sglAssign.item2;
              ExprC item4 = sglAssign2.item2;
              return item3.CompareTo(item4, genericComparer);
            }
          // Three fields in order: first target, second target, then expression; each is reached
          // only when all earlier fields tie.
          case 2:
            {
              DblAssign dblAssign = (DblAssign)(object)this;
              DblAssign dblAssign2 = (DblAssign)(object)obj;
              IComparer genericComparer = LanguagePrimitives.GenericComparer;
              LhsExprC item = dblAssign.item1;
              LhsExprC item2 = dblAssign2.item1;
              int num = item.CompareTo(item2, genericComparer);
              if (num < 0)
              {
                return num;
              }
              if (num > 0)
              {
                return num;
              }
              genericComparer = LanguagePrimitives.GenericComparer;
              item = dblAssign.item2;
              item2 = dblAssign2.item2;
              int num2 = item.CompareTo(item2, genericComparer);
              if (num2 < 0)
              {
                return num2;
              }
              if (num2 > 0)
              {
                return num2;
              }
              genericComparer = LanguagePrimitives.GenericComparer;
              ExprC item3 = dblAssign.item3;
              ExprC item4 = dblAssign2.item3;
              return item3.CompareTo(item4, genericComparer);
            }
          // The order is that of the single wrapped expression.
          case 3:
            {
              AssertMC assertMC = (AssertMC)(object)this;
              AssertMC assertMC2 = (AssertMC)(object)obj;
              IComparer genericComparer = LanguagePrimitives.GenericComparer;
              ExprC item3 = assertMC.item;
              ExprC item4 = assertMC2.item;
              return item3.CompareTo(item4, genericComparer);
            }
          case 4:
            {
              FunCall funCall = (FunCall)(object)this;
              FunCall funCall2 = (FunCall)(object)obj;
              IComparer genericComparer = LanguagePrimitives.GenericComparer;
              // Function names are compared ordinally by character code, so "abs" sorts before "b"
              // because 'a' comes before 'b', whatever the culture.
              int num = string.CompareOrdinal(funCall.item1, funCall2.item1);
              if (num < 0)
              {
                return num;
              }
              if (num > 0)
              {
                return num;
              }
              // Names tie, so the argument arrays are compared by F# generic comparison, which
              // decides the final result.
              return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, funCall.item2, funCall2.item2);
            }
          // The first statement decides; the second is compared only when the first ones are
          // equal, recursing down nested sequences.
          case 5:
            {
              Sequence sequence = (Sequence)(object)this;
              Sequence sequence2 = (Sequence)(object)obj;
              IComparer genericComparer = LanguagePrimitives.GenericComparer;
              Statement item5 = sequence.item1;
              Statement item6 = sequence2.item1;
              int num = item5.CompareTo(item6, genericComparer);
              if (num < 0)
              {
                return num;
              }
              if (num > 0)
              {
                return num;
              }
              genericComparer = LanguagePrimitives.GenericComparer;
              item5 = sequence.item2;
              item6 = sequence2.item2;
              return item5.CompareTo(item6, genericComparer);
            }
          // Condition first, then the then-branch, then the else-branch.
          case 6:
            {
              IfThenElse ifThenElse = (IfThenElse)(object)this;
              IfThenElse ifThenElse2 = (IfThenElse)(object)obj;
              IComparer genericComparer = LanguagePrimitives.GenericComparer;
              ExprC item = ifThenElse.item1;
              ExprC item2 = ifThenElse2.item1;
              int num = item.CompareTo(item2, genericComparer);
              if (num < 0)
              {
                return num;
              }
              if (num > 0)
              {
                return num;
              }
              genericComparer = LanguagePrimitives.GenericComparer;
              Statement item3 = ifThenElse.item2;
              Statement item4 = ifThenElse2.item2;
              int num2 = item3.CompareTo(item4, genericComparer);
              if (num2 < 0)
              {
                return num2;
              }
              if (num2 > 0)
              {
                return num2;
              }
              genericComparer = LanguagePrimitives.GenericComparer;
              item3 = ifThenElse.item3;
              item4 = ifThenElse2.item3;
              return item3.CompareTo(item4, genericComparer);
            }
          // The condition is compared before the body.
          case 7:
            {
              WhileDo whileDo = (WhileDo)(object)this;
              WhileDo whileDo2 = (WhileDo)(object)obj;
              IComparer genericComparer = LanguagePrimitives.GenericComparer;
              ExprC item = whileDo.item1;
              ExprC item2 = whileDo2.item1;
              int num = item.CompareTo(item2, genericComparer);
              if (num < 0)
              {
                return num;
              }
              if (num > 0)
              {
                return num;
              }
              genericComparer = LanguagePrimitives.GenericComparer;
              Statement item3 = whileDo.item2;
              Statement item4 = whileDo2.item2;
              return item3.CompareTo(item4, genericComparer);
            }
          // The body is compared before the condition, which follows the field order of DoWhile.
          case 8:
            {
              DoWhile doWhile = (DoWhile)(object)this;
              DoWhile doWhile2 = (DoWhile)(object)obj;
              IComparer genericComparer = LanguagePrimitives.GenericComparer;
              Statement item3 = doWhile.item1;
              Statement item4 = doWhile2.item1;
              int num = item3.CompareTo(item4, genericComparer);
              if (num < 0)
              {
                return num;
              }
              if (num > 0)
              {
                return num;
              }
              genericComparer = LanguagePrimitives.GenericComparer;
              ExprC item = doWhile.item2;
              ExprC item2 = doWhile2.item2;
              return item.CompareTo(item2, genericComparer);
            }
          // Four fields in order: the name ordinally, then the two expressions, then the body
          // statement.
          case 9:
            {
              ForLoop forLoop = (ForLoop)(object)this;
              ForLoop forLoop2 = (ForLoop)(object)obj;
              IComparer genericComparer = LanguagePrimitives.GenericComparer;
              int num = string.CompareOrdinal(forLoop.item1, forLoop2.item1);
              if (num < 0)
              {
                return num;
              }
              if (num > 0)
              {
                return num;
              }
              genericComparer = LanguagePrimitives.GenericComparer;
              ExprC item = forLoop.item2;
              ExprC item2 = forLoop2.item2;
              int num2 = item.CompareTo(item2, genericComparer);
              if (num2 < 0)
              {
                return num2;
              }
              if (num2 > 0)
              {
                return num2;
              }
              genericComparer = LanguagePrimitives.GenericComparer;
              item = forLoop.item3;
              item2 = forLoop2.item3;
              int num3 = item.CompareTo(item2, genericComparer);
              if (num3 < 0)
              {
                return num3;
              }
              if (num3 > 0)
              {
                return num3;
              }
              genericComparer = LanguagePrimitives.GenericComparer;
              Statement item3 = forLoop.item4;
              Statement item4 = forLoop2.item4;
              return item3.CompareTo(item4, genericComparer);
            }
          case 10:
            {
              LocDec locDec = (LocDec)(object)this;
              LocDec locDec2 = (LocDec)(object)obj;
              // The declaration arrays are compared first by F# generic comparison, which recurses
              // into each name and type pair.
              int num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, locDec.item1, locDec2.item1);
              if (num < 0)
              {
                return num;
              }
              if (num > 0)
              {
                return num;
              }
              IComparer genericComparer = LanguagePrimitives.GenericComparer;
              Statement item3 = locDec.item2;
              Statement item4 = locDec2.item2;
              return item3.CompareTo(item4, genericComparer);
            }
          // The optional expressions are compared by F# generic comparison, which handles the case
          // where one or both are absent.
          case 11:
            {
              Return @return = (Return)(object)this;
              Return return2 = (Return)(object)obj;
              return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, @return.item, return2.item);
            }
          // CSync has no fields, so two CSync values always tie.
          case 12:
            return 0;
        }
        return 0;
      }
      // Different cases order by tag difference; tags span 0 to 12, so this cannot overflow, e.g.
      // Sequence (5) against IfThenElse (6) gives -1.
      return tag - _tag2;
    }

    /// <summary>
    /// Non-generic overload: a null argument casts to null and sorts below this value, while a
    /// non-Statement argument makes the cast throw InvalidCastException.
    /// </summary>
    public int CompareTo(object obj)
    {
      return CompareTo((Statement)obj);
    }
  }
}
