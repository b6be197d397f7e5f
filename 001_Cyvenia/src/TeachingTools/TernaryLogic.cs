/*
 * Defines four expression cases of the TernaryExpression union: TernEqu and TernGuard with two
 * operands, and TernSeqITE and TernParITE with three. It also defines eleven debugger proxy
 * classes, one for each case tag from 0 to 10. Each case class takes its operand subexpressions in
 * an internal constructor, stores them in readonly internal fields, and passes its tag number to
 * the base TernaryExpression constructor. The public ItemN getters return those fields. When a
 * debugger inspects an instance, DebuggerTypeProxy substitutes the matching proxy, which reads the
 * same internal fields through _obj. Renaming a field therefore means changing the case class and
 * its proxy together.
 */
namespace Cyvenia.TeachingTools {
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

public static partial class TernaryLogic
{
  public abstract partial class TernaryExpression : IEquatable<TernaryExpression>, IComparable<TernaryExpression>, IComparable, IStructuralEquatable, IStructuralComparable {
    /// <summary>
    /// TernEqu is union case 7 and holds two operand subexpressions. The nq specifier in
    /// DebuggerDisplay shows the string from __DebugDisplay without surrounding quotes.
    /// DebuggerTypeProxy makes the debugger list the members of TernEquProxy in place of this
    /// object's own members.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [DebuggerTypeProxy(typeof(TernaryExpression.TernEquProxy))]
    public class TernEqu : TernaryExpression {
      /// <summary>
      /// The FSharp.Core CompilationMapping attribute marks Item1 as field 0 of union case 7. The
      /// case number 7 agrees with the tag this class passes to base, and both must change
      /// together.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 7, 0)]
      [DebuggerNonUserCode]
      public TernaryExpression Item1 { get {
          // Returns the stored reference as is. It can be null, because the constructor checks
          // neither argument.
          return item1;
        } }

      /// <summary>
      /// Field 1 of case 7 is the second operand, ordered after Item1 for F# reflection.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 7, 1)]
      [DebuggerNonUserCode]
      public TernaryExpression Item2 { get {
          return item2;
        } }

      /// <summary>
      /// Hidden in debugger windows so the operand shows only through Item1 and the proxy. The
      /// field is internal so that TernEquProxy can read it directly.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly TernaryExpression item1;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly TernaryExpression item2;
      /// <summary>
      /// When a trimmer keeps this constructor, DynamicDependency also keeps the public and
      /// non-public fields and properties of TernaryExpression.
      /// </summary>
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TernaryExpression))]
      [DebuggerNonUserCode]
      internal TernEqu(TernaryExpression item1, TernaryExpression item2) : base(7) {
        // The base constructor has already run with tag 7 before these assignments. The fields are
        // readonly, so the operands cannot be replaced after construction.
        this.item1 = item1;
        this.item2 = item2;
      }
    }

    /// <summary>
    /// TernGuard is union case 8 and has the same two-operand shape as TernEqu. Its debugger view
    /// goes through TernGuardProxy.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [DebuggerTypeProxy(typeof(TernaryExpression.TernGuardProxy))]
    public class TernGuard : TernaryExpression {
      /// <summary>
      /// Marks Item1 as field 0 of case 8, in step with base(8) in the constructor.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 8, 0)]
      [DebuggerNonUserCode]
      public TernaryExpression Item1 { get {
          return item1;
        } }

      /// <summary>
      /// Field 1 of case 8 is the second operand.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 8, 1)]
      [DebuggerNonUserCode]
      public TernaryExpression Item2 { get {
          return item2;
        } }

      /// <summary>
      /// Hidden from the debugger and shown through Item1 and TernGuardProxy. It is internal so the
      /// proxy can reach it.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly TernaryExpression item1;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly TernaryExpression item2;
      /// <summary>
      /// The constructor is internal, so only code in this assembly can create a TernGuard.
      /// Arguments are stored unchecked, so null operands are accepted.
      /// </summary>
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TernaryExpression))]
      [DebuggerNonUserCode]
      internal TernGuard(TernaryExpression item1, TernaryExpression item2) : base(8) {
        // Assigned once after base(8) has run and never reassigned.
        this.item1 = item1;
        this.item2 = item2;
      }
    }

    /// <summary>
    /// TernSeqITE is union case 9 and carries three operand subexpressions in Item1, Item2 and
    /// Item3. Its debugger view goes through TernSeqITEProxy.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [DebuggerTypeProxy(typeof(TernaryExpression.TernSeqITEProxy))]
    public class TernSeqITE : TernaryExpression {
      /// <summary>
      /// Field 0 of case 9 is the first of the three operands.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 9, 0)]
      [DebuggerNonUserCode]
      public TernaryExpression Item1 { get {
          return item1;
        } }

      /// <summary>
      /// Field 1 of case 9 is the second operand.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 9, 1)]
      [DebuggerNonUserCode]
      public TernaryExpression Item2 { get {
          return item2;
        } }

      /// <summary>
      /// Field 2 of case 9 is the third operand. The field indexes 0, 1 and 2 follow the
      /// constructor's parameter order.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 9, 2)]
      [DebuggerNonUserCode]
      public TernaryExpression Item3 { get {
          return item3;
        } }

      /// <summary>
      /// Hidden from the debugger like the other operand fields. TernSeqITEProxy reads it directly.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly TernaryExpression item1;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly TernaryExpression item2;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly TernaryExpression item3;
      /// <summary>
      /// Keeps the base class's fields and properties through trimming whenever this constructor is
      /// kept.
      /// </summary>
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TernaryExpression))]
      [DebuggerNonUserCode]
      internal TernSeqITE(TernaryExpression item1, TernaryExpression item2, TernaryExpression item3) : base(9) {
        // The three fields are set in parameter order after base(9). The constructor does not
        // validate them.
        this.item1 = item1;
        this.item2 = item2;
        this.item3 = item3;
      }
    }

    /// <summary>
    /// TernParITE is union case 10, the highest tag in this union, and has the same three-operand
    /// layout as TernSeqITE. Only the tag and the proxy type differ between the two.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [DebuggerTypeProxy(typeof(TernaryExpression.TernParITEProxy))]
    public class TernParITE : TernaryExpression {
      /// <summary>
      /// Field 0 of case 10.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 10, 0)]
      [DebuggerNonUserCode]
      public TernaryExpression Item1 { get {
          return item1;
        } }

      [CompilationMapping(SourceConstructFlags.Field, 10, 1)]
      [DebuggerNonUserCode]
      public TernaryExpression Item2 { get {
          return item2;
        } }

      /// <summary>
      /// Field 2 of case 10 is the third operand.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 10, 2)]
      [DebuggerNonUserCode]
      public TernaryExpression Item3 { get {
          return item3;
        } }

      /// <summary>
      /// Hidden in debugger windows and surfaced through Item1 and TernParITEProxy.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly TernaryExpression item1;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly TernaryExpression item2;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly TernaryExpression item3;
      /// <summary>
      /// Internal constructor that passes tag 10 to the base. Instances are immutable once it
      /// returns.
      /// </summary>
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TernaryExpression))]
      [DebuggerNonUserCode]
      internal TernParITE(TernaryExpression item1, TernaryExpression item2, TernaryExpression item3) : base(10) {
        this.item1 = item1;
        this.item2 = item2;
        this.item3 = item3;
      }
    }

      /// <summary>
      /// Debugger view for tag 0. It exposes a single Item of type TernaryLogic.THREE taken from
      /// the inspected object's item field.
      /// </summary>
      [SpecialName]
      internal class TernConstProxy {
        /// <summary>
        /// _obj is the object being inspected. It is hidden so the view lists only Item.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal TernConst _obj;
        /// <summary>
        /// The debugger calls this constructor with the inspected instance. The argument is stored
        /// without a null check.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TernaryExpression))]
        [DebuggerNonUserCode]
        public TernConstProxy(TernConst obj) {
          this._obj = obj;
        }
        /// <summary>
        /// Marks Item as field 0 of case 0.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        [DebuggerNonUserCode]
        public TernaryLogic.THREE Item {
          [DebuggerNonUserCode]
          get {
            // Reads the internal field directly, so the getter works even though that field is
            // hidden.
            return _obj.item;
          }
        }
      }

      /// <summary>
      /// Debugger view for tag 1. It shows the string held in the inspected object's item field.
      /// </summary>
      [SpecialName]
      internal class TernVarProxy {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal TernVar _obj;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TernaryExpression))]
        [DebuggerNonUserCode]
        public TernVarProxy(TernVar obj) {
          this._obj = obj;
        }
        /// <summary>
        /// Field 0 of case 1.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        [DebuggerNonUserCode]
        public string Item {
          [DebuggerNonUserCode]
          get {
            // Returns the string reference stored in the case object, which may be null.
            return _obj.item;
          }
        }
      }

      /// <summary>
      /// Debugger view for tag 2. It shows one nested TernaryExpression, and the debugger can
      /// expand that value with its own proxy.
      /// </summary>
      [SpecialName]
      internal class TernAbsentProxy {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal TernAbsent _obj;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TernaryExpression))]
        [DebuggerNonUserCode]
        public TernAbsentProxy(TernAbsent obj) {
          this._obj = obj;
        }
        /// <summary>
        /// Field 0 of case 2.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        [DebuggerNonUserCode]
        public TernaryExpression Item {
          [DebuggerNonUserCode]
          get {
            return _obj.item;
          }
        }
      }

      /// <summary>
      /// Debugger view for tag 3, which has a single subexpression operand.
      /// </summary>
      [SpecialName]
      internal class TernNegProxy {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal TernNeg _obj;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TernaryExpression))]
        [DebuggerNonUserCode]
        public TernNegProxy(TernNeg obj) {
          this._obj = obj;
        }
        /// <summary>
        /// Field 0 of case 3.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
        [DebuggerNonUserCode]
        public TernaryExpression Item {
          [DebuggerNonUserCode]
          get {
            return _obj.item;
          }
        }
      }

      /// <summary>
      /// Debugger view for tag 4. It shows two operands read from item1 and item2.
      /// </summary>
      [SpecialName]
      internal class TernConjProxy {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal TernConj _obj;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TernaryExpression))]
        [DebuggerNonUserCode]
        public TernConjProxy(TernConj obj) {
          this._obj = obj;
        }
        /// <summary>
        /// Field 0 of case 4; Item2 below is field 1.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
        [DebuggerNonUserCode]
        public TernaryExpression Item1 {
          [DebuggerNonUserCode]
          get {
            return _obj.item1;
          }
        }
        [CompilationMapping(SourceConstructFlags.Field, 4, 1)]
        [DebuggerNonUserCode]
        public TernaryExpression Item2 {
          [DebuggerNonUserCode]
          get {
            return _obj.item2;
          }
        }
      }

      /// <summary>
      /// Debugger view for tag 5. It shows two operands read from item1 and item2.
      /// </summary>
      [SpecialName]
      internal class TernDisjProxy {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal TernDisj _obj;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TernaryExpression))]
        [DebuggerNonUserCode]
        public TernDisjProxy(TernDisj obj) {
          this._obj = obj;
        }
        /// <summary>
        /// Field 0 of case 5; Item2 below is field 1.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
        [DebuggerNonUserCode]
        public TernaryExpression Item1 {
          [DebuggerNonUserCode]
          get {
            return _obj.item1;
          }
        }
        [CompilationMapping(SourceConstructFlags.Field, 5, 1)]
        [DebuggerNonUserCode]
        public TernaryExpression Item2 {
          [DebuggerNonUserCode]
          get {
            return _obj.item2;
          }
        }
      }

      /// <summary>
      /// Debugger view for tag 6. It shows two operands read from item1 and item2.
      /// </summary>
      [SpecialName]
      internal class TernImplProxy {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal TernImpl _obj;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TernaryExpression))]
        [DebuggerNonUserCode]
        public TernImplProxy(TernImpl obj) {
          this._obj = obj;
        }
        /// <summary>
        /// Field 0 of case 6; Item2 below is field 1.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 6, 0)]
        [DebuggerNonUserCode]
        public TernaryExpression Item1 {
          [DebuggerNonUserCode]
          get {
            return _obj.item1;
          }
        }
        [CompilationMapping(SourceConstructFlags.Field, 6, 1)]
        [DebuggerNonUserCode]
        public TernaryExpression Item2 {
          [DebuggerNonUserCode]
          get {
            return _obj.item2;
          }
        }
      }

      /// <summary>
      /// Debugger view for TernEqu. Its mappings (7, 0) and (7, 1) match the Item1 and Item2
      /// properties declared on TernEqu above.
      /// </summary>
      [SpecialName]
      internal class TernEquProxy {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal TernEqu _obj;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TernaryExpression))]
        [DebuggerNonUserCode]
        public TernEquProxy(TernEqu obj) {
          this._obj = obj;
        }
        [CompilationMapping(SourceConstructFlags.Field, 7, 0)]
        [DebuggerNonUserCode]
        public TernaryExpression Item1 {
          [DebuggerNonUserCode]
          get {
            // Reads TernEqu.item1, the same field that TernEqu.Item1 returns.
            return _obj.item1;
          }
        }
        [CompilationMapping(SourceConstructFlags.Field, 7, 1)]
        [DebuggerNonUserCode]
        public TernaryExpression Item2 {
          [DebuggerNonUserCode]
          get {
            return _obj.item2;
          }
        }
      }

      /// <summary>
      /// Debugger view for TernGuard. It pairs with the mappings (8, 0) and (8, 1) on that class.
      /// </summary>
      [SpecialName]
      internal class TernGuardProxy {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal TernGuard _obj;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TernaryExpression))]
        [DebuggerNonUserCode]
        public TernGuardProxy(TernGuard obj) {
          this._obj = obj;
        }
        [CompilationMapping(SourceConstructFlags.Field, 8, 0)]
        [DebuggerNonUserCode]
        public TernaryExpression Item1 {
          [DebuggerNonUserCode]
          get {
            // Reads TernGuard.item1 directly.
            return _obj.item1;
          }
        }
        [CompilationMapping(SourceConstructFlags.Field, 8, 1)]
        [DebuggerNonUserCode]
        public TernaryExpression Item2 {
          [DebuggerNonUserCode]
          get {
            return _obj.item2;
          }
        }
      }

      /// <summary>
      /// Debugger view for TernSeqITE, exposing all three operands in field order.
      /// </summary>
      [SpecialName]
      internal class TernSeqITEProxy {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal TernSeqITE _obj;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TernaryExpression))]
        [DebuggerNonUserCode]
        public TernSeqITEProxy(TernSeqITE obj) {
          this._obj = obj;
        }
        [CompilationMapping(SourceConstructFlags.Field, 9, 0)]
        [DebuggerNonUserCode]
        public TernaryExpression Item1 {
          [DebuggerNonUserCode]
          get {
            return _obj.item1;
          }
        }
        [CompilationMapping(SourceConstructFlags.Field, 9, 1)]
        [DebuggerNonUserCode]
        public TernaryExpression Item2 {
          [DebuggerNonUserCode]
          get {
            return _obj.item2;
          }
        }
        [CompilationMapping(SourceConstructFlags.Field, 9, 2)]
        [DebuggerNonUserCode]
        public TernaryExpression Item3 {
          [DebuggerNonUserCode]
          get {
            // Reads the third operand, TernSeqITE.item3.
            return _obj.item3;
          }
        }
      }

      /// <summary>
      /// Debugger view for TernParITE, exposing all three operands in field order.
      /// </summary>
      [SpecialName]
      internal class TernParITEProxy {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal TernParITE _obj;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TernaryExpression))]
        [DebuggerNonUserCode]
        public TernParITEProxy(TernParITE obj) {
          this._obj = obj;
        }
        [CompilationMapping(SourceConstructFlags.Field, 10, 0)]
        [DebuggerNonUserCode]
        public TernaryExpression Item1 {
          [DebuggerNonUserCode]
          get {
            return _obj.item1;
          }
        }
        [CompilationMapping(SourceConstructFlags.Field, 10, 1)]
        [DebuggerNonUserCode]
        public TernaryExpression Item2 {
          [DebuggerNonUserCode]
          get {
            return _obj.item2;
          }
        }
        [CompilationMapping(SourceConstructFlags.Field, 10, 2)]
        [DebuggerNonUserCode]
        public TernaryExpression Item3 {
          [DebuggerNonUserCode]
          get {
            // Reads the third operand, TernParITE.item3.
            return _obj.item3;
          }
        }
      }
  }
}
}
