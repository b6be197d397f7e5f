/*
 * Wraps single cases of the SpecExpr union in small view classes, and supplies closures that print
 * logical connectives. Each view's constructor stores one case object in _obj, and its Item
 * property reads that case's item field, so a view always shows the object it was built from. The
 * printer classes are two-argument F# closures that capture one or two child printers. When one is
 * invoked with an outer precedence and a string sink, it passes its operator text and its own
 * precedence number to Printer.prnPrefix or Printer.prnInfix, which then calls the children.
 * Printers nest, so the printer for a whole formula is a tree of these closures.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;

namespace Cyvenia.Core
{
  public static partial class Specifications
  {
    public abstract partial class SpecExpr : IEquatable<SpecExpr>, IStructuralEquatable, IComparable<SpecExpr>, IComparable, IStructuralComparable
    {
      internal partial class PastStrongUntilCase
      {
        /// <summary>
        /// DynamicDependency tells the .NET trimmer to keep SpecExpr's public fields, methods and
        /// properties whenever this constructor is kept, so reflection over the union still works
        /// in trimmed builds; the same attribute sits on every view constructor in this file.
        /// </summary>
        [DebuggerNonUserCode]
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.PublicMethods | DynamicallyAccessedMemberTypes.PublicProperties, typeof(SpecExpr))]
        public PastStrongUntilCase(PastStrongUntil obj)
        {
          // Keeps a reference to the case object rather than unpacking it, so Item always reads
          // the case's current item field.
          _obj = obj;
        }

        /// <summary>
        /// CompilationMapping marks Item as field 0 of union case 25, which lets F# reflection tie
        /// the view to its case; the case numbers rise by one per view below, from 26 for
        /// PastStrongBefore to 37 for DetermAuto.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 25, 0)]
        [DebuggerNonUserCode]
        public Tuple<SpecExpr, SpecExpr> Item
        {
          [DebuggerNonUserCode]
          get
          {
            // Returns the case's pair of operand subexpressions as a single tuple; callers split
            // it with Item1 and Item2.
            return _obj.item;
          }
        }
      }

      /// <summary>
      /// View over a PastStrongBefore case, whose payload is also a pair of subexpressions.
      /// </summary>
      [SpecialName]
      internal class PastStrongBeforeCase
      {
        /// <summary>
        /// Hidden from debugger variable windows, so inspecting the view shows Item and not the
        /// wrapped case object.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal PastStrongBefore _obj;

        [DebuggerNonUserCode]
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.PublicMethods | DynamicallyAccessedMemberTypes.PublicProperties, typeof(SpecExpr))]
        public PastStrongBeforeCase(PastStrongBefore obj)
        {
          _obj = obj;
        }

        /// <summary>
        /// Field 0 of case 26.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 26, 0)]
        [DebuggerNonUserCode]
        public Tuple<SpecExpr, SpecExpr> Item
        {
          [DebuggerNonUserCode]
          get
          {
            return _obj.item;
          }
        }
      }

      /// <summary>
      /// View over a PastStrongWhen case, number 27, with a pair payload.
      /// </summary>
      [SpecialName]
      internal class PastStrongWhenCase
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal PastStrongWhen _obj;

        [DebuggerNonUserCode]
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.PublicMethods | DynamicallyAccessedMemberTypes.PublicProperties, typeof(SpecExpr))]
        public PastStrongWhenCase(PastStrongWhen obj)
        {
          _obj = obj;
        }

        [CompilationMapping(SourceConstructFlags.Field, 27, 0)]
        [DebuggerNonUserCode]
        public Tuple<SpecExpr, SpecExpr> Item
        {
          [DebuggerNonUserCode]
          get
          {
            return _obj.item;
          }
        }
      }

      /// <summary>
      /// View over a PastWeakNext case, number 28; unlike the binary past operators around it, its
      /// payload is one SpecExpr and not a tuple.
      /// </summary>
      [SpecialName]
      internal class PastWeakNextCase
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal PastWeakNext _obj;

        [DebuggerNonUserCode]
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.PublicMethods | DynamicallyAccessedMemberTypes.PublicProperties, typeof(SpecExpr))]
        public PastWeakNextCase(PastWeakNext obj)
        {
          _obj = obj;
        }

        [CompilationMapping(SourceConstructFlags.Field, 28, 0)]
        [DebuggerNonUserCode]
        public SpecExpr Item
        {
          [DebuggerNonUserCode]
          get
          {
            // Returns the single operand, not a pair.
            return _obj.item;
          }
        }
      }

      /// <summary>
      /// View over a PastWeakUntil case, number 29, with a pair payload.
      /// </summary>
      [SpecialName]
      internal class PastWeakUntilCase
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal PastWeakUntil _obj;

        [DebuggerNonUserCode]
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.PublicMethods | DynamicallyAccessedMemberTypes.PublicProperties, typeof(SpecExpr))]
        public PastWeakUntilCase(PastWeakUntil obj)
        {
          _obj = obj;
        }

        [CompilationMapping(SourceConstructFlags.Field, 29, 0)]
        [DebuggerNonUserCode]
        public Tuple<SpecExpr, SpecExpr> Item
        {
          [DebuggerNonUserCode]
          get
          {
            return _obj.item;
          }
        }
      }

      /// <summary>
      /// View over a PastWeakBefore case, number 30, with a pair payload.
      /// </summary>
      [SpecialName]
      internal class PastWeakBeforeCase
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal PastWeakBefore _obj;

        [DebuggerNonUserCode]
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.PublicMethods | DynamicallyAccessedMemberTypes.PublicProperties, typeof(SpecExpr))]
        public PastWeakBeforeCase(PastWeakBefore obj)
        {
          _obj = obj;
        }

        [CompilationMapping(SourceConstructFlags.Field, 30, 0)]
        [DebuggerNonUserCode]
        public Tuple<SpecExpr, SpecExpr> Item
        {
          [DebuggerNonUserCode]
          get
          {
            return _obj.item;
          }
        }
      }

      /// <summary>
      /// View over a PastWeakWhen case, number 31, with a pair payload.
      /// </summary>
      [SpecialName]
      internal class PastWeakWhenCase
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal PastWeakWhen _obj;

        [DebuggerNonUserCode]
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.PublicMethods | DynamicallyAccessedMemberTypes.PublicProperties, typeof(SpecExpr))]
        public PastWeakWhenCase(PastWeakWhen obj)
        {
          _obj = obj;
        }

        [CompilationMapping(SourceConstructFlags.Field, 31, 0)]
        [DebuggerNonUserCode]
        public Tuple<SpecExpr, SpecExpr> Item
        {
          [DebuggerNonUserCode]
          get
          {
            return _obj.item;
          }
        }
      }

      /// <summary>
      /// View over a Concat case, number 32, whose two operands come back in tuple order, Item1
      /// first and Item2 second.
      /// </summary>
      [SpecialName]
      internal class ConcatCase
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Concat _obj;

        [DebuggerNonUserCode]
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.PublicMethods | DynamicallyAccessedMemberTypes.PublicProperties, typeof(SpecExpr))]
        public ConcatCase(Concat obj)
        {
          _obj = obj;
        }

        [CompilationMapping(SourceConstructFlags.Field, 32, 0)]
        [DebuggerNonUserCode]
        public Tuple<SpecExpr, SpecExpr> Item
        {
          [DebuggerNonUserCode]
          get
          {
            return _obj.item;
          }
        }
      }

      /// <summary>
      /// View over a FiniteStar case, number 33, whose payload is a single SpecExpr.
      /// </summary>
      [SpecialName]
      internal class FiniteStarCase
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FiniteStar _obj;

        [DebuggerNonUserCode]
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.PublicMethods | DynamicallyAccessedMemberTypes.PublicProperties, typeof(SpecExpr))]
        public FiniteStarCase(FiniteStar obj)
        {
          _obj = obj;
        }

        [CompilationMapping(SourceConstructFlags.Field, 33, 0)]
        [DebuggerNonUserCode]
        public SpecExpr Item
        {
          [DebuggerNonUserCode]
          get
          {
            return _obj.item;
          }
        }
      }

      /// <summary>
      /// View over an OmegaStar case, number 34, whose payload is a single SpecExpr.
      /// </summary>
      [SpecialName]
      internal class OmegaStarCase
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal OmegaStar _obj;

        [DebuggerNonUserCode]
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.PublicMethods | DynamicallyAccessedMemberTypes.PublicProperties, typeof(SpecExpr))]
        public OmegaStarCase(OmegaStar obj)
        {
          _obj = obj;
        }

        [CompilationMapping(SourceConstructFlags.Field, 34, 0)]
        [DebuggerNonUserCode]
        public SpecExpr Item
        {
          [DebuggerNonUserCode]
          get
          {
            return _obj.item;
          }
        }
      }

      /// <summary>
      /// View over an ExistsAuto case, number 35, which carries an AutomatonSymb rather than a
      /// subexpression.
      /// </summary>
      [SpecialName]
      internal class ExistsAutoCase
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal ExistsAuto _obj;

        [DebuggerNonUserCode]
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.PublicMethods | DynamicallyAccessedMemberTypes.PublicProperties, typeof(SpecExpr))]
        public ExistsAutoCase(ExistsAuto obj)
        {
          _obj = obj;
        }

        [CompilationMapping(SourceConstructFlags.Field, 35, 0)]
        [DebuggerNonUserCode]
        public AutomatonSymb Item
        {
          [DebuggerNonUserCode]
          get
          {
            return _obj.item;
          }
        }
      }

      /// <summary>
      /// View over a ForallAuto case, number 36, with the same AutomatonSymb payload type as
      /// ExistsAuto.
      /// </summary>
      [SpecialName]
      internal class ForallAutoCase
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal ForallAuto _obj;

        [DebuggerNonUserCode]
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.PublicMethods | DynamicallyAccessedMemberTypes.PublicProperties, typeof(SpecExpr))]
        public ForallAutoCase(ForallAuto obj)
        {
          _obj = obj;
        }

        [CompilationMapping(SourceConstructFlags.Field, 36, 0)]
        [DebuggerNonUserCode]
        public AutomatonSymb Item
        {
          [DebuggerNonUserCode]
          get
          {
            return _obj.item;
          }
        }
      }

      /// <summary>
      /// View over a DetermAuto case, number 37, which carries a DetAutomatonSymb rather than an
      /// AutomatonSymb.
      /// </summary>
      [SpecialName]
      internal class DetermAutoCase
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal DetermAuto _obj;

        [DebuggerNonUserCode]
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.PublicMethods | DynamicallyAccessedMemberTypes.PublicProperties, typeof(SpecExpr))]
        public DetermAutoCase(DetermAuto obj)
        {
          _obj = obj;
        }

        [CompilationMapping(SourceConstructFlags.Field, 37, 0)]
        [DebuggerNonUserCode]
        public DetAutomatonSymb Item
        {
          [DebuggerNonUserCode]
          get
          {
            return _obj.item;
          }
        }
      }
    }

    /// <summary>
    /// Printer closure for the prefix negation operator; marked Serializable like the other
    /// printers so it can be serialized along with the child printers it captures.
    /// </summary>
    [Serializable]
    internal sealed class NegationPrinter : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit>
    {
      /// <summary>
      /// Child printer in curried form: it takes a precedence first, then a string sink, and writes
      /// its text through that sink.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> arg;

      [DebuggerNonUserCode]
      internal NegationPrinter(FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> arg)
      {
        this.arg = arg;
      }

      /// <summary>
      /// Deriving from OptimizedClosures.FSharpFunc with two arguments lets a caller that has both
      /// the precedence and the sink call Invoke directly, without building a partial closure in
      /// between.
      /// </summary>
      public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
      {
        // Passes precedence 210 and the text "!" so that prnPrefix can write the operator and then
        // print arg, judging by precOut what surrounds it.
        Printer.prnPrefix(210, "!", arg, precOut, strFn);
        // F# represents unit as null at run time, so returning null here means "no value".
        return null;
      }
    }

    /// <summary>
    /// Printer closure for binary conjunction; it captures the printers for both operands.
    /// </summary>
    [Serializable]
    internal sealed class ConjunctionPrinter : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit>
    {
      /// <summary>
      /// Printer for the left operand, in the same curried shape as arg above.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> left;

      /// <summary>
      /// Printer for the right operand.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> right;

      [DebuggerNonUserCode]
      internal ConjunctionPrinter(FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> left, FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> right)
      {
        this.left = left;
        this.right = right;
      }

      public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
      {
        // Precedence 220 with the text " & "; the spaces sit inside the operator string, so
        // prnInfix does not need to add separators.
        Printer.prnInfix(220, " & ", left, right, precOut, strFn);
        return null;
      }
    }

    /// <summary>
    /// Printer closure for binary disjunction.
    /// </summary>
    [Serializable]
    internal sealed class DisjunctionPrinter : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> left;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> right;

      [DebuggerNonUserCode]
      internal DisjunctionPrinter(FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> left, FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> right)
      {
        this.left = left;
        this.right = right;
      }

      public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
      {
        // Precedence 230 with " | ", one step above conjunction's 220 in this file's numbering.
        Printer.prnInfix(230, " | ", left, right, precOut, strFn);
        return null;
      }
    }

    /// <summary>
    /// Printer closure for implication; the operands keep their order, left printed before the
    /// arrow and right after it.
    /// </summary>
    [Serializable]
    internal sealed class ImplicationPrinter : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> left;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> right;

      [DebuggerNonUserCode]
      internal ImplicationPrinter(FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> left, FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> right)
      {
        this.left = left;
        this.right = right;
      }

      public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
      {
        // Precedence 240 with " -> ".
        Printer.prnInfix(240, " -> ", left, right, precOut, strFn);
        return null;
      }
    }

    /// <summary>
    /// Printer closure for equivalence.
    /// </summary>
    [Serializable]
    internal sealed class EquivalencePrinter : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> left;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> right;

      [DebuggerNonUserCode]
      internal EquivalencePrinter(FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> left, FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> right)
      {
        this.left = left;
        this.right = right;
      }

      public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
      {
        // Precedence 250 with " <-> ", the highest number among the connectives here; how these
        // numbers decide parentheses is left to prnInfix.
        Printer.prnInfix(250, " <-> ", left, right, precOut, strFn);
        return null;
      }
    }

    /// <summary>
    /// Printer closure for the prefix E quantifier over a single operand.
    /// </summary>
    [Serializable]
    internal sealed class ExistsPrinter : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> arg;

      [DebuggerNonUserCode]
      internal ExistsPrinter(FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> arg)
      {
        this.arg = arg;
      }

      public override Unit Invoke(int precOut, FSharpFunc<string, Unit> strFn)
      {
        // Shares precedence 210 with negation, so prnPrefix treats the two prefix operators alike;
        // the trailing space in "E " keeps the operand from running into the letter.
        Printer.prnPrefix(210, "E ", arg, precOut, strFn);
        return null;
      }
    }

    [Serializable]
    internal sealed partial class PrefixPrinter : OptimizedClosures.FSharpFunc<int, FSharpFunc<string, Unit>, Unit>
    {
      /// <summary>
      /// Child printer for the operand of this prefix form, in the curried precedence-then-sink
      /// shape.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> arg;

      /// <summary>
      /// Captures the operand printer; nothing runs until the closure is invoked.
      /// </summary>
      [DebuggerNonUserCode]
      internal PrefixPrinter(FSharpFunc<int, FSharpFunc<FSharpFunc<string, Unit>, Unit>> arg)
      {
        this.arg = arg;
      }
    }
  }
}
