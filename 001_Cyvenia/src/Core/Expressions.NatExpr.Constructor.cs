/*
 * Base type for NatExpr values: each case subclass passes an integer tag to the internal
 * constructor, and NewNatVar builds the NatVar case from a qualified name and an optional list of
 * booleans.
 */
namespace Cyvenia.Core
{
  using System;
  using System.Collections;
  using System.Diagnostics;
  using Microsoft.FSharp.Core;
  using Microsoft.FSharp.Collections;

  public static partial class Expressions
  {
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public abstract partial class NatExpr : IEquatable<Expressions.NatExpr>, IStructuralEquatable, IComparable<Expressions.NatExpr>, IComparable, IStructuralComparable
    {
      /// <summary>
      /// Tells which case a value is; set once at construction and never changed.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly int _tag;

      internal NatExpr(int tag)
      {
        this._tag = tag;
      }

      public static Expressions.NatExpr NewNatVar(Names.QName item1, FSharpOption<FSharpList<bool>> item2)
      {
        return new Expressions.NatExpr.NatVar(item1, item2);
      }
    }
  }
}
