/*
 * Exposes the fields of individual BoolExpr cases to a debugger through small proxy classes, and
 * begins the BtvExpr sum type with its integer tag, case factories and case tests. Each proxy
 * keeps one case instance in a hidden field and republishes that case's fields as read-only Item,
 * Item1, Item2 or Item3 properties, so a debugger view shows the payload as named members instead
 * of the raw internal fields. The CompilationMapping attributes on those properties pair each one
 * with a union case index and a field position, which FSharp.Core reflection uses to relate them
 * back to the union. BtvExpr records its chosen case as an integer passed once to its constructor,
 * and each Is property compares Tag against the same index that the matching factory's
 * CompilationMapping declares.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;

namespace Cyvenia.Core
{
  public static partial class Expressions
  {
    public abstract partial class BoolExpr : IEquatable<BoolExpr>, IStructuralEquatable, IComparable<BoolExpr>, IComparable, IStructuralComparable
    {
      /// <summary>
      /// Debugger view for the IntLeq case (case index 14); both properties read straight through
      /// to the wrapped case on every access and keep no copy of their own.
      /// </summary>
      [SpecialName]
      internal class IntLeqDebugProxy
      {
        /// <summary>
        /// Hidden so the debugger lists only the Item properties and not a second, nested node
        /// holding the whole case object.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal BoolExpr.IntLeq _obj;

        /// <summary>
        /// Tells the trimmer to keep BoolExpr's public and non-public fields and properties
        /// whenever this constructor is kept, because the proxy is built and read through
        /// reflection, and nothing else may reference those members statically.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BoolExpr))]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public IntLeqDebugProxy(BoolExpr.IntLeq obj)
        {
          // No null check is made; a proxy built over null throws NullReferenceException from each
          // property when it is first read.
          this._obj = obj;
        }

        /// <summary>
        /// Case 14, field position 0 marks the first payload field of IntLeq; the next property
        /// uses position 1 of the same case, so the two operands keep their order.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 14, 0)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public IntExpr Item1 => this._obj.item1;

        [CompilationMapping(SourceConstructFlags.Field, 14, 1)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public IntExpr Item2 => this._obj.item2;
      }

      /// <summary>
      /// Debugger view for RealEqu (case 15), with the same shape as the IntLeq proxy but carrying
      /// two RealExpr operands.
      /// </summary>
      [SpecialName]
      internal class RealEquDebugProxy
      {
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal BoolExpr.RealEqu _obj;

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BoolExpr))]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public RealEquDebugProxy(BoolExpr.RealEqu obj)
        {
          this._obj = obj;
        }

        /// <summary>
        /// Positions 0 and 1 under case 15 order the two RealExpr fields exactly as the case stores
        /// them.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 15, 0)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public RealExpr Item1 => this._obj.item1;

        [CompilationMapping(SourceConstructFlags.Field, 15, 1)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public RealExpr Item2 => this._obj.item2;
      }

      /// <summary>
      /// Debugger view for RealLes (case 16); structurally identical to RealEqu, so only the case
      /// index in the mapping attributes tells the two apart.
      /// </summary>
      [SpecialName]
      internal class RealLesDebugProxy
      {
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal BoolExpr.RealLes _obj;

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BoolExpr))]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public RealLesDebugProxy(BoolExpr.RealLes obj)
        {
          this._obj = obj;
        }

        [CompilationMapping(SourceConstructFlags.Field, 16, 0)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public RealExpr Item1 => this._obj.item1;

        [CompilationMapping(SourceConstructFlags.Field, 16, 1)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public RealExpr Item2 => this._obj.item2;
      }

      /// <summary>
      /// Debugger view for RealLeq (case 17); the case indices of these proxies rise by one per
      /// case, from 14 here up to 27 at the tuple accessor.
      /// </summary>
      [SpecialName]
      internal class RealLeqDebugProxy
      {
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal BoolExpr.RealLeq _obj;

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BoolExpr))]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public RealLeqDebugProxy(BoolExpr.RealLeq obj)
        {
          this._obj = obj;
        }

        [CompilationMapping(SourceConstructFlags.Field, 17, 0)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public RealExpr Item1 => this._obj.item1;

        [CompilationMapping(SourceConstructFlags.Field, 17, 1)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public RealExpr Item2 => this._obj.item2;
      }

      /// <summary>
      /// Debugger view for BoolBitOfBtv (case 18), which pairs a BtvExpr with a plain int.
      /// </summary>
      [SpecialName]
      internal class BoolBitOfBtvDebugProxy
      {
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal BoolExpr.BoolBitOfBtv _obj;

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BoolExpr))]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public BoolBitOfBtvDebugProxy(BoolExpr.BoolBitOfBtv obj)
        {
          this._obj = obj;
        }

        [CompilationMapping(SourceConstructFlags.Field, 18, 0)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public BtvExpr Item1 => this._obj.item1;

        /// <summary>
        /// Item2 is a value-type int, so the debugger shows it directly without expanding a nested
        /// expression.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 18, 1)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public int Item2 => this._obj.item2;
      }

      /// <summary>
      /// Debugger view for BoolExists (case 19) with three fields: a qualified name, a type and a
      /// nested BoolExpr body.
      /// </summary>
      [SpecialName]
      internal class BoolExistsDebugProxy
      {
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal BoolExpr.BoolExists _obj;

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BoolExpr))]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public BoolExistsDebugProxy(BoolExpr.BoolExists obj)
        {
          this._obj = obj;
        }

        [CompilationMapping(SourceConstructFlags.Field, 19, 0)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public Names.QName Item1 => this._obj.item1;

        [CompilationMapping(SourceConstructFlags.Field, 19, 1)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public Types.QType Item2 => this._obj.item2;

        /// <summary>
        /// Position 2 is the nested BoolExpr, which the debugger can expand recursively through its
        /// own proxy.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 19, 2)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public BoolExpr Item3 => this._obj.item3;
      }

      /// <summary>
      /// Debugger view for BoolForall (case 20); it has the same three field types as BoolExists,
      /// but the distinct case index keeps the two mappings from being confused.
      /// </summary>
      [SpecialName]
      internal class BoolForallDebugProxy
      {
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal BoolExpr.BoolForall _obj;

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BoolExpr))]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public BoolForallDebugProxy(BoolExpr.BoolForall obj)
        {
          this._obj = obj;
        }

        [CompilationMapping(SourceConstructFlags.Field, 20, 0)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public Names.QName Item1 => this._obj.item1;

        [CompilationMapping(SourceConstructFlags.Field, 20, 1)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public Types.QType Item2 => this._obj.item2;

        [CompilationMapping(SourceConstructFlags.Field, 20, 2)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public BoolExpr Item3 => this._obj.item3;
      }

      /// <summary>
      /// Debugger view for BoolPresent (case 21); as a single-field case its property is named Item
      /// rather than Item1, following the F# naming for one-field union cases.
      /// </summary>
      [SpecialName]
      internal class BoolPresentDebugProxy
      {
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal BoolExpr.BoolPresent _obj;

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BoolExpr))]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public BoolPresentDebugProxy(BoolExpr.BoolPresent obj)
        {
          this._obj = obj;
        }

        [CompilationMapping(SourceConstructFlags.Field, 21, 0)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public LhsExpr Item => this._obj.item;
      }

      /// <summary>
      /// Debugger view for BoolIte (case 22), holding three BoolExpr fields at positions 0, 1 and
      /// 2.
      /// </summary>
      [SpecialName]
      internal class BoolIteDebugProxy
      {
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal BoolExpr.BoolIte _obj;

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BoolExpr))]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public BoolIteDebugProxy(BoolExpr.BoolIte obj)
        {
          this._obj = obj;
        }

        [CompilationMapping(SourceConstructFlags.Field, 22, 0)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public BoolExpr Item1 => this._obj.item1;

        [CompilationMapping(SourceConstructFlags.Field, 22, 1)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public BoolExpr Item2 => this._obj.item2;

        [CompilationMapping(SourceConstructFlags.Field, 22, 2)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public BoolExpr Item3 => this._obj.item3;
      }

      /// <summary>
      /// Debugger view for BoolCase (case 23): an F# list of BoolExpr pairs plus one separate
      /// BoolExpr.
      /// </summary>
      [SpecialName]
      internal class BoolCaseDebugProxy
      {
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal BoolExpr.BoolCase _obj;

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BoolExpr))]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public BoolCaseDebugProxy(BoolExpr.BoolCase obj)
        {
          this._obj = obj;
        }

        /// <summary>
        /// FSharpList is an immutable linked list, so the debugger shows the pairs in list order;
        /// each Tuple exposes its two BoolExpr values as Item1 and Item2.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 23, 0)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public FSharpList<Tuple<BoolExpr, BoolExpr>> Item1 => this._obj.item1;

        [CompilationMapping(SourceConstructFlags.Field, 23, 1)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public BoolExpr Item2 => this._obj.item2;
      }

      /// <summary>
      /// Debugger view for BoolNext (case 24), a single-field case wrapping one BoolExpr, so its
      /// property is Item.
      /// </summary>
      [SpecialName]
      internal class BoolNextDebugProxy
      {
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal BoolExpr.BoolNext _obj;

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BoolExpr))]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public BoolNextDebugProxy(BoolExpr.BoolNext obj)
        {
          this._obj = obj;
        }

        [CompilationMapping(SourceConstructFlags.Field, 24, 0)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public BoolExpr Item => this._obj.item;
      }

      /// <summary>
      /// Debugger view for BoolCont (case 25), with the same single-field shape as BoolNext under
      /// its own case index.
      /// </summary>
      [SpecialName]
      internal class BoolContDebugProxy
      {
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal BoolExpr.BoolCont _obj;

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BoolExpr))]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public BoolContDebugProxy(BoolExpr.BoolCont obj)
        {
          this._obj = obj;
        }

        [CompilationMapping(SourceConstructFlags.Field, 25, 0)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public BoolExpr Item => this._obj.item;
      }

      /// <summary>
      /// Proxy for BoolArrAcc (case 26); it is named Wrapper rather than DebugProxy, but its
      /// structure and attributes match the other proxies.
      /// </summary>
      [SpecialName]
      internal class BoolArrAccWrapper
      {
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal BoolExpr.BoolArrAcc _obj;

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BoolExpr))]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public BoolArrAccWrapper(BoolExpr.BoolArrAcc obj)
        {
          this._obj = obj;
        }

        [CompilationMapping(SourceConstructFlags.Field, 26, 0)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public ArrExpr Item1 => this._obj.item1;

        /// <summary>
        /// Item2 is a NatExpr rather than an int, so this position holds an expression, not a fixed
        /// number.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 26, 1)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public NatExpr Item2 => this._obj.item2;
      }

      /// <summary>
      /// Proxy for BoolTupAcc (case 27), pairing a TupExpr with a plain int.
      /// </summary>
      [SpecialName]
      internal class BoolTupAccWrapper
      {
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal BoolExpr.BoolTupAcc _obj;

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BoolExpr))]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public BoolTupAccWrapper(BoolExpr.BoolTupAcc obj)
        {
          this._obj = obj;
        }

        [CompilationMapping(SourceConstructFlags.Field, 27, 0)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public TupExpr Item1 => this._obj.item1;

        [CompilationMapping(SourceConstructFlags.Field, 27, 1)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public int Item2 => this._obj.item2;
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract partial class BtvExpr : IEquatable<BtvExpr>, IStructuralEquatable, IComparable<BtvExpr>, IComparable, IStructuralComparable
    {
      /// <summary>
      /// Fixed at construction and never reassigned; the values 0 to 3 used below match the
      /// UnionCase indices on the factories, so the tag alone identifies which case an instance is.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly int _tag;

      /// <summary>
      /// Internal, so only code in this assembly, such as the case classes, can create instances;
      /// the DynamicDependency also keeps nested types, because the case classes are nested inside
      /// BtvExpr.
      /// </summary>
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BtvExpr))]
      [DebuggerNonUserCode()]
      internal BtvExpr(int _tag)
      {
        // Each case subclass passes its own fixed index here; an index that differs from its
        // factory's UnionCase number would make the Is properties report the wrong case.
        this._tag = _tag;
      }

      /// <summary>
      /// Factory for case 0; it returns the base type BtvExpr, so callers test IsBtvVar or Tag
      /// before treating the value as a BtvVar.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
      [DebuggerNonUserCode()]
      public static BtvExpr NewBtvVar(Names.QName item1, FSharpOption<int> item2)
      {
        // item2 is an FSharpOption<int>, whose None is represented as null, so a null here means
        // no value rather than an error.
        return new BtvVar(item1, item2);
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [DebuggerNonUserCode()]
      public bool IsBtvVar
      {
        [DebuggerNonUserCode()]
        get
        {
          // Index 0 matches the UnionCase 0 attribute on NewBtvVar, and the two must change
          // together if cases are reordered.
          return Tag == 0;
        }
      }

      /// <summary>
      /// Factory for case 1, built from an F# list of bools; an empty list is accepted here without
      /// any check.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
      [DebuggerNonUserCode()]
      public static BtvExpr NewBtvConst(FSharpList<bool> item)
      {
        return new BtvConst(item);
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [DebuggerNonUserCode()]
      public bool IsBtvConst
      {
        [DebuggerNonUserCode()]
        get
        {
          // Index 1 matches the UnionCase 1 attribute on NewBtvConst.
          return Tag == 1;
        }
      }

      /// <summary>
      /// Factory for case 2, pairing a NatExpr with an int; the int is passed through unchecked, so
      /// negative or zero values are stored as given.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
      [DebuggerNonUserCode()]
      public static BtvExpr NewBtvOfNat(NatExpr item1, int item2)
      {
        return new BtvOfNat(item1, item2);
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [DebuggerNonUserCode()]
      public bool IsBtvOfNat
      {
        [DebuggerNonUserCode()]
        get
        {
          // Index 2 matches the UnionCase 2 attribute on NewBtvOfNat.
          return Tag == 2;
        }
      }

      /// <summary>
      /// Factory for case 3, the IntExpr counterpart of NewBtvOfNat; it takes the same int argument
      /// and likewise stores it without validation.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
      [DebuggerNonUserCode()]
      public static BtvExpr NewBtvOfInt(IntExpr item1, int item2)
      {
        return new BtvOfInt(item1, item2);
      }
    }
  }
}
