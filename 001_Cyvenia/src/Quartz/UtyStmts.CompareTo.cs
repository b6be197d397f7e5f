/*
 * Routes non-generic comparisons of UtyStmt values to the typed CompareTo overload.
 */
using System;
using System.Collections;

namespace Cyvenia.Quartz
{
  public static partial class UtyStmts
  {
    public abstract partial class UtyStmt : IEquatable<UtyStmt>, IStructuralEquatable, IComparable<UtyStmt>, IComparable, IStructuralComparable
    {
      /// <summary>
      /// A non-UtyStmt argument throws InvalidCastException, while null passes through to the typed
      /// overload.
      /// </summary>
      public int CompareTo(object? obj) => CompareTo((UtyStmt)obj!);
    }
  }
}
