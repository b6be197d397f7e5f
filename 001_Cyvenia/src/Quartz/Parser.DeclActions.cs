/*
 * Semantic actions for an FSharp.Text.Parsing parser. Each action class is an FSharpFunc that
 * takes the IParseState of a rule being reduced, reads the values of that rule's right-hand
 * symbols with GetInput(n), where positions start at 1, and returns the new value boxed as object.
 * The declaration actions unbox a type, sometimes a storage kind, and a list of (Flow, QName)
 * pairs. They then map the list through a closure class that holds the storage and type, which
 * gives a list of (QName, Decl). The other actions build, append or cons lists of declarations,
 * fixpoint specifications and optional expressions, return constant UtyExpr nodes, or turn literal
 * token text into constant expressions through StaticEvaluation. Most stateless actions are shared
 * through a static Instance, while the closure classes are created anew for every reduction.
 */
using System;
using System.Diagnostics;

using Microsoft.FSharp.Core;
using Microsoft.FSharp.Linq.RuntimeHelpers;
using Microsoft.FSharp.Collections;
using FSharp.Text.Lexing;
using FSharp.Text.Parsing;

using Types = Cyvenia.Core.Types;
using Declarations = Cyvenia.Core.Declarations;
using Specifications = Cyvenia.Core.Specifications;
using UtyExprs = Cyvenia.Quartz.UtyExprs;
using static Cyvenia.Core.Types;
using Cyvenia.Core;
using static Cyvenia.Core.Declarations;
using static Cyvenia.Core.Names;
namespace Cyvenia.Quartz {
    public static partial class Parser 
{
  internal sealed partial class MemorizedDeclMapper : FSharpFunc<IParseState,object>
  {
    /// <summary>
    /// Position 1 holds the declared type and position 2 the name list. The storage is not read
    /// from the input and is always Memorized. Positions beyond 2, if the rule has any, are
    /// ignored.
    /// </summary>
    public override object Invoke(IParseState parseState)
    {
      Types.QType qty=LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Types.QType>(parseState.GetInput(1));
      FSharpList<Tuple<Flow,QName>> flowNames=LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<FSharpList<Tuple<Flow,QName>>>(parseState.GetInput(2));
      Storage store=Storage.Memorized;
      // ListModule.Map keeps the order of flowNames, so the declarations come out in source order,
      // and an empty name list gives an empty result. For example, with type T and names
      // [(f1,a);(f2,b)] the result is [(a,Decl(f1,Memorized,T));(b,Decl(f2,Memorized,T))],
      // provided StoredDeclTupleMapper builds its pairs the same way as the closures below.
      return ListModule.Map<Tuple<Flow,QName>,Tuple<QName,Cyvenia.Core.Declarations.Decl>>(new StoredDeclTupleMapper(qty,store),flowNames);
    }

    /// <summary>
    /// Holds no state, so the single shared instance can serve every reduction.
    /// </summary>
    internal static readonly MemorizedDeclMapper Instance=new MemorizedDeclMapper();
  }
  /// <summary>
  /// Closure used by EventDeclMapper. It holds one storage and one type and turns each (Flow,
  /// QName) pair into (name, Decl(flow, store, qty)), so every name in the list gets the same
  /// storage and type.
  /// </summary>
  [Serializable]
  internal sealed class StoreTypeDeclMapper : FSharpFunc<Tuple<Flow,QName>,Tuple<QName,Cyvenia.Core.Declarations.Decl>>
  {
    /// <summary>
    /// Set only by the constructor. The debugger attributes only hide these fields in debugger
    /// views.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public Storage store;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public Types.QType qty;
    [DebuggerNonUserCode]
    internal StoreTypeDeclMapper(Storage store,Types.QType qty)
    {
      this.store=store;
      this.qty=qty;
    }
    /// <summary>
    /// Keeps the name as the first item of the pair and puts the flow into the Decl, so the
    /// resulting list can be looked up by name.
    /// </summary>
    public override Tuple<QName,Cyvenia.Core.Declarations.Decl> Invoke(Tuple<Flow,QName> tupledArg)
    {
      Flow flow=tupledArg.Item1;
      QName name=tupledArg.Item2;
      return new Tuple<QName,Cyvenia.Core.Declarations.Decl>(name,new Cyvenia.Core.Declarations.Decl(flow,store,qty));
    }
  }
  /// <summary>
  /// Action for a rule whose declarations are events. Position 1 is not read, and the type is
  /// always Qbool rather than taken from the input.
  /// </summary>
  [Serializable]
  internal sealed class EventDeclMapper : FSharpFunc<IParseState,object>
  {
    [DebuggerNonUserCode]
    internal EventDeclMapper()
    {
    }
    public override object Invoke(IParseState parseState)
    {
      // The name list sits at position 2, so the rule must have at least two symbols; a value of
      // another type there makes the unbox throw.
      FSharpList<Tuple<Flow,QName>> flowNames=LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<FSharpList<Tuple<Flow,QName>>>(parseState.GetInput(2));
      Storage store=Storage.Event;
      Types.QType qty=Types.QType.Qbool;
      return ListModule.Map<Tuple<Flow,QName>,Tuple<QName,Cyvenia.Core.Declarations.Decl>>(new StoreTypeDeclMapper(store,qty),flowNames);
    }

    internal static readonly EventDeclMapper Instance=new EventDeclMapper();
  }
  /// <summary>
  /// Closure used by StorageTypedDeclMapper. Unlike the closures above, its fields are public and
  /// visible in the debugger, but the Decl it builds has the same shape (flow, storage, type).
  /// </summary>
  [Serializable]
  internal sealed class StorageTypeDeclMapper : FSharpFunc<Tuple<Flow,QName>,Tuple<QName,Cyvenia.Core.Declarations.Decl>>
  {
    public Storage DeclStorage;
    public Types.QType DeclType;
    [DebuggerNonUserCode]
    internal StorageTypeDeclMapper(Storage DeclStorage,Types.QType DeclType)
    {
      this.DeclStorage=DeclStorage;
      this.DeclType=DeclType;
    }
    public override Tuple<QName,Cyvenia.Core.Declarations.Decl> Invoke(Tuple<Flow,QName> tupledArg)
    {
      Flow flow=tupledArg.Item1;
      QName name=tupledArg.Item2;
      return new Tuple<QName,Cyvenia.Core.Declarations.Decl>(name,new Cyvenia.Core.Declarations.Decl(flow,DeclStorage,DeclType));
    }
  }
  /// <summary>
  /// Action for a rule that states both storage and type: position 1 is the storage, position 2 the
  /// type and position 3 the name list. The order of the three unboxes must match the grammar rule,
  /// because a value of the wrong type at any position makes the unbox throw.
  /// </summary>
  [Serializable]
  internal sealed class StorageTypedDeclMapper : FSharpFunc<IParseState,object>
  {
    [DebuggerNonUserCode]
    internal StorageTypedDeclMapper()
    {
    }
    public override object Invoke(IParseState parseState)
    {
      Storage store=LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Storage>(parseState.GetInput(1));
      Types.QType qty=LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Types.QType>(parseState.GetInput(2));
      FSharpList<Tuple<Flow,QName>> flowNames=LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<FSharpList<Tuple<Flow,QName>>>(parseState.GetInput(3));
      // A new closure is built for each reduction, so the storage and type of one declaration
      // group never leak into another.
      return ListModule.Map<Tuple<Flow,QName>,Tuple<QName,Cyvenia.Core.Declarations.Decl>>(new StorageTypeDeclMapper(store,qty),flowNames);
    }

    internal static readonly StorageTypedDeclMapper Instance=new StorageTypedDeclMapper();
  }
  /// <summary>
  /// Its constructor takes the type first and the storage second, the reverse of the other
  /// closures. Callers must pass the arguments in that order, yet the Decl is still built as (flow,
  /// store, DeclType).
  /// </summary>
  [Serializable]
  internal sealed class TypeStorageDeclMapper : FSharpFunc<Tuple<Flow,QName>,Tuple<QName,Cyvenia.Core.Declarations.Decl>>
  {
    public Types.QType DeclType;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public Storage store;
    [DebuggerNonUserCode]
    internal TypeStorageDeclMapper(Types.QType DeclType,Storage store)
    {
      this.DeclType=DeclType;
      this.store=store;
    }
    public override Tuple<QName,Cyvenia.Core.Declarations.Decl> Invoke(Tuple<Flow,QName> tupledArg)
    {
      Flow flow=tupledArg.Item1;
      QName name=tupledArg.Item2;
      return new Tuple<QName,Cyvenia.Core.Declarations.Decl>(name,new Cyvenia.Core.Declarations.Decl(flow,store,DeclType));
    }
  }
  /// <summary>
  /// Reads the same positions as MemorizedDeclMapper (type at 1, names at 2) with Memorized
  /// storage, but maps through TypeStorageDeclMapper. That is why the type is passed before the
  /// storage here.
  /// </summary>
  [Serializable]
  internal sealed class MemorizedTypedDeclMapper : FSharpFunc<IParseState,object>
  {
    [DebuggerNonUserCode]
    internal MemorizedTypedDeclMapper()
    {
    }
    public override object Invoke(IParseState parseState)
    {
      Types.QType qty=LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Types.QType>(parseState.GetInput(1));
      FSharpList<Tuple<Flow,QName>> flowNames=LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<FSharpList<Tuple<Flow,QName>>>(parseState.GetInput(2));
      Storage store=Storage.Memorized;
      return ListModule.Map<Tuple<Flow,QName>,Tuple<QName,Cyvenia.Core.Declarations.Decl>>(new TypeStorageDeclMapper(qty,store),flowNames);
    }

    internal static readonly MemorizedTypedDeclMapper Instance=new MemorizedTypedDeclMapper();
  }
  /// <summary>
  /// Holds the storage and type given by EventBoolDeclListMapper and makes one (name, Decl) pair
  /// for each (Flow, QName) input.
  /// </summary>
  [Serializable]
  internal sealed class EventBoolDeclMapper : FSharpFunc<Tuple<Flow,QName>,Tuple<QName,Cyvenia.Core.Declarations.Decl>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public Storage store;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public Types.QType qty;
    [DebuggerNonUserCode]
    internal EventBoolDeclMapper(Storage store,Types.QType qty)
    {
      this.store=store;
      this.qty=qty;
    }
    public override Tuple<QName,Cyvenia.Core.Declarations.Decl> Invoke(Tuple<Flow,QName> tupledArg)
    {
      Flow flow=tupledArg.Item1;
      QName name=tupledArg.Item2;
      return new Tuple<QName,Cyvenia.Core.Declarations.Decl>(name,new Cyvenia.Core.Declarations.Decl(flow,store,qty));
    }
  }
  /// <summary>
  /// Same behaviour as EventDeclMapper: Event storage, Qbool type and the name list at position 2.
  /// It uses its own closure class, EventBoolDeclMapper.
  /// </summary>
  [Serializable]
  internal sealed class EventBoolDeclListMapper : FSharpFunc<IParseState,object>
  {
    [DebuggerNonUserCode]
    internal EventBoolDeclListMapper()
    {
    }
    public override object Invoke(IParseState parseState)
    {
      FSharpList<Tuple<Flow,QName>> flowNames=LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<FSharpList<Tuple<Flow,QName>>>(parseState.GetInput(2));
      Storage store=Storage.Event;
      Types.QType qty=Types.QType.Qbool;
      return ListModule.Map<Tuple<Flow,QName>,Tuple<QName,Cyvenia.Core.Declarations.Decl>>(new EventBoolDeclMapper(store,qty),flowNames);
    }

    internal static readonly EventBoolDeclListMapper Instance=new EventBoolDeclListMapper();
  }
  /// <summary>
  /// Gives the empty declaration list for a rule with no declarations. It reads nothing from the
  /// parse state.
  /// </summary>
  [Serializable]
  internal sealed class EmptyDeclList : FSharpFunc<IParseState,object>
  {
    [DebuggerNonUserCode]
    internal EmptyDeclList()
    {
    }
    public override object Invoke(IParseState parseState)
    {
      return FSharpList<Tuple<QName,Cyvenia.Core.Declarations.Decl>>.Empty;
    }

    internal static readonly EmptyDeclList Instance=new EmptyDeclList();
  }
  /// <summary>
  /// Passes on the declaration list at position 1 unchanged, for a rule that wraps a single
  /// declaration group.
  /// </summary>
  [Serializable]
  internal sealed class DeclListPassthrough : FSharpFunc<IParseState,object>
  {
    [DebuggerNonUserCode]
    internal DeclListPassthrough()
    {
    }
    public override object Invoke(IParseState parseState)
    {
      return LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<FSharpList<Tuple<QName,Cyvenia.Core.Declarations.Decl>>>(parseState.GetInput(1));
    }

    internal static readonly DeclListPassthrough Instance=new DeclListPassthrough();
  }
  /// <summary>
  /// Joins two declaration lists, the one at position 1 and the one at position 2.
  /// </summary>
  [Serializable]
  internal sealed class DeclListAppend : FSharpFunc<IParseState,object>
  {
    [DebuggerNonUserCode]
    internal DeclListAppend()
    {
    }
    public override object Invoke(IParseState parseState)
    {
      FSharpList<Tuple<QName,Cyvenia.Core.Declarations.Decl>> first=LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<FSharpList<Tuple<QName,Cyvenia.Core.Declarations.Decl>>>(parseState.GetInput(1));
      FSharpList<Tuple<QName,Cyvenia.Core.Declarations.Decl>> second=LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<FSharpList<Tuple<QName,Cyvenia.Core.Declarations.Decl>>>(parseState.GetInput(2));
      // The first list's items come before the second's, so source order is kept: [(a,d1);(b,d2)]
      // followed by [(c,d3)] gives [(a,d1);(b,d2);(c,d3)]. Duplicate names are neither merged nor
      // rejected here, and the append copies the first list, so its cost grows with the length of
      // the first list.
      return Operators.op_Append<Tuple<QName,Cyvenia.Core.Declarations.Decl>>(first,second);
    }

    internal static readonly DeclListAppend Instance=new DeclListAppend();
  }
  /// <summary>
  /// Gives the empty list of (FixSign, QName, UtyExpr) specifications, which ends the chain that
  /// the Mu and Nu actions extend.
  /// </summary>
  [Serializable]
  internal sealed class EmptyFixSpecList : FSharpFunc<IParseState,object>
  {
    [DebuggerNonUserCode]
    internal EmptyFixSpecList()
    {
    }
    public override object Invoke(IParseState parseState)
    {
      return FSharpList<Tuple<Specifications.FixSign,QName,UtyExprs.UtyExpr>>.Empty;
    }

    internal static readonly EmptyFixSpecList Instance=new EmptyFixSpecList();
  }
  /// <summary>
  /// Adds a specification marked FixSign.Mu to the front of a specification list.
  /// </summary>
  [Serializable]
  internal sealed class MuSpecCons : FSharpFunc<IParseState,object>
  {
    [DebuggerNonUserCode]
    internal MuSpecCons()
    {
    }
    public override object Invoke(IParseState parseState)
    {
      // Only positions 2, 4 and 6 are read: the name, the expression and the rest of the list.
      // Positions 1, 3 and 5 are left unread.
      QName name=LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<QName>(parseState.GetInput(2));
      UtyExprs.UtyExpr expr=LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<UtyExprs.UtyExpr>(parseState.GetInput(4));
      FSharpList<Tuple<Specifications.FixSign,QName,UtyExprs.UtyExpr>> rest=LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<FSharpList<Tuple<Specifications.FixSign,QName,UtyExprs.UtyExpr>>>(parseState.GetInput(6));
      // Cons puts the new entry in front, so a right-recursive rule keeps source order. For
      // example, a Mu entry for x followed by the list [(Nu,y,e2)] gives [(Mu,x,e1);(Nu,y,e2)].
      return FSharpList<Tuple<Specifications.FixSign,QName,UtyExprs.UtyExpr>>.Cons(new Tuple<Specifications.FixSign,QName,UtyExprs.UtyExpr>(Specifications.FixSign.Mu,name,expr),rest);
    }

    internal static readonly MuSpecCons Instance=new MuSpecCons();
  }
  /// <summary>
  /// Same positions and list building as MuSpecCons, but the new entry is marked FixSign.Nu.
  /// </summary>
  [Serializable]
  internal sealed class NuSpecCons : FSharpFunc<IParseState,object>
  {
    [DebuggerNonUserCode]
    internal NuSpecCons()
    {
    }
    public override object Invoke(IParseState parseState)
    {
      QName name=LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<QName>(parseState.GetInput(2));
      UtyExprs.UtyExpr expr=LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<UtyExprs.UtyExpr>(parseState.GetInput(4));
      FSharpList<Tuple<Specifications.FixSign,QName,UtyExprs.UtyExpr>> rest=LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<FSharpList<Tuple<Specifications.FixSign,QName,UtyExprs.UtyExpr>>>(parseState.GetInput(6));
      return FSharpList<Tuple<Specifications.FixSign,QName,UtyExprs.UtyExpr>>.Cons(new Tuple<Specifications.FixSign,QName,UtyExprs.UtyExpr>(Specifications.FixSign.Nu,name,expr),rest);
    }

    internal static readonly NuSpecCons Instance=new NuSpecCons();
  }
  /// <summary>
  /// Returns null, which is how the F# runtime represents None for option types, so this action
  /// stands for an absent optional expression.
  /// </summary>
  [Serializable]
  internal sealed class NullOptionValue : FSharpFunc<IParseState,object>
  {
    [DebuggerNonUserCode]
    internal NullOptionValue()
    {
    }
    public override object Invoke(IParseState parseState)
    {
      return null;
    }

    internal static readonly NullOptionValue Instance=new NullOptionValue();
  }
  /// <summary>
  /// Wraps the expression at position 1 in Some, the present case of an optional expression.
  /// </summary>
  [Serializable]
  internal sealed class SomeExprOption : FSharpFunc<IParseState,object>
  {
    [DebuggerNonUserCode]
    internal SomeExprOption()
    {
    }
    public override object Invoke(IParseState parseState)
    {
      UtyExprs.UtyExpr expr=LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<UtyExprs.UtyExpr>(parseState.GetInput(1));
      return FSharpOption<UtyExprs.UtyExpr>.Some(expr);
    }

    internal static readonly SomeExprOption Instance=new SomeExprOption();
  }
  /// <summary>
  /// Gives the empty list of optional expressions.
  /// </summary>
  [Serializable]
  internal sealed class EmptyOptionList : FSharpFunc<IParseState,object>
  {
    [DebuggerNonUserCode]
    internal EmptyOptionList()
    {
    }
    public override object Invoke(IParseState parseState)
    {
      return FSharpList<FSharpOption<UtyExprs.UtyExpr>>.Empty;
    }

    internal static readonly EmptyOptionList Instance=new EmptyOptionList();
  }
  /// <summary>
  /// Builds a one-element list from the option at position 1.
  /// </summary>
  [Serializable]
  internal sealed class SingleOptionList : FSharpFunc<IParseState,object>
  {
    [DebuggerNonUserCode]
    internal SingleOptionList()
    {
    }
    public override object Invoke(IParseState parseState)
    {
      // A plain cast is used instead of UnboxGeneric. A null value, which is None from
      // NullOptionValue, passes through the cast and goes into the list as None.
      FSharpOption<UtyExprs.UtyExpr> option=(FSharpOption<UtyExprs.UtyExpr>) parseState.GetInput(1);
      return FSharpList<FSharpOption<UtyExprs.UtyExpr>>.Cons(option,FSharpList<FSharpOption<UtyExprs.UtyExpr>>.Empty);
    }

    internal static readonly SingleOptionList Instance=new SingleOptionList();
  }
  /// <summary>
  /// Puts the option at position 1 in front of the list at position 3. Position 2 is not read, and
  /// the order of items follows the source.
  /// </summary>
  [Serializable]
  internal sealed class OptionListCons : FSharpFunc<IParseState,object>
  {
    [DebuggerNonUserCode]
    internal OptionListCons()
    {
    }
    /// <summary>
    /// Example: Some e1 at position 1 and [None] at position 3 give [Some e1; None].
    /// </summary>
    public override object Invoke(IParseState parseState)
    {
      FSharpOption<UtyExprs.UtyExpr> option=(FSharpOption<UtyExprs.UtyExpr>) parseState.GetInput(1);
      FSharpList<FSharpOption<UtyExprs.UtyExpr>> rest=LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<FSharpList<FSharpOption<UtyExprs.UtyExpr>>>(parseState.GetInput(3));
      return FSharpList<FSharpOption<UtyExprs.UtyExpr>>.Cons(option,rest);
    }

    internal static readonly OptionListCons Instance=new OptionListCons();
  }
  /// <summary>
  /// Returns the constant UtyInstant node and reads no input. The four classes after it do the same
  /// for UtyInside, UtyTerminate, UtyTrue and UtyFalse.
  /// </summary>
  [Serializable]
  internal sealed class InstantExprParser : FSharpFunc<IParseState,object>
  {
    [DebuggerNonUserCode]
    internal InstantExprParser()
    {
    }
    public override object Invoke(IParseState parseState)
    {
      return UtyExprs.UtyExpr.UtyInstant;
    }

    internal static readonly InstantExprParser Instance=new InstantExprParser();
  }
  [Serializable]
  internal sealed class InsideExprParser : FSharpFunc<IParseState,object>
  {
    [DebuggerNonUserCode]
    internal InsideExprParser()
    {
    }
    public override object Invoke(IParseState parseState)
    {
      return UtyExprs.UtyExpr.UtyInside;
    }

    internal static readonly InsideExprParser Instance=new InsideExprParser();
  }
  [Serializable]
  internal sealed class TerminateExprParser : FSharpFunc<IParseState,object>
  {
    [DebuggerNonUserCode]
    internal TerminateExprParser()
    {
    }
    public override object Invoke(IParseState parseState)
    {
      return UtyExprs.UtyExpr.UtyTerminate;
    }

    internal static readonly TerminateExprParser Instance=new TerminateExprParser();
  }
  [Serializable]
  internal sealed class TrueExprParser : FSharpFunc<IParseState,object>
  {
    [DebuggerNonUserCode]
    internal TrueExprParser()
    {
    }
    public override object Invoke(IParseState parseState)
    {
      return UtyExprs.UtyExpr.UtyTrue;
    }

    internal static readonly TrueExprParser Instance=new TrueExprParser();
  }
  [Serializable]
  internal sealed class FalseExprParser : FSharpFunc<IParseState,object>
  {
    [DebuggerNonUserCode]
    internal FalseExprParser()
    {
    }
    public override object Invoke(IParseState parseState)
    {
      return UtyExprs.UtyExpr.UtyFalse;
    }

    internal static readonly FalseExprParser Instance=new FalseExprParser();
  }
  /// <summary>
  /// Converts the token text at position 1 with StaticEvaluation.BinBitConst2BL and wraps the
  /// result as a UtyExpr through NewUtyBtvConst. Any parsing of the digits, and any error for bad
  /// text, happens inside that converter.
  /// </summary>
  [Serializable]
  internal sealed class BinaryBitConstParser : FSharpFunc<IParseState,object>
  {
    [DebuggerNonUserCode]
    internal BinaryBitConstParser()
    {
    }
    public override object Invoke(IParseState parseState)
    {
      string text=(string) parseState.GetInput(1);
      return UtyExprs.UtyExpr.NewUtyBtvConst(StaticEvaluation.BinBitConst2BL(text));
    }

    internal static readonly BinaryBitConstParser Instance=new BinaryBitConstParser();
  }
  /// <summary>
  /// Same as the binary action, but the text goes through OctBitConst2BL.
  /// </summary>
  [Serializable]
  internal sealed class OctalBitConstParser : FSharpFunc<IParseState,object>
  {
    [DebuggerNonUserCode]
    internal OctalBitConstParser()
    {
    }
    public override object Invoke(IParseState parseState)
    {
      string text=(string) parseState.GetInput(1);
      return UtyExprs.UtyExpr.NewUtyBtvConst(StaticEvaluation.OctBitConst2BL(text));
    }

    internal static readonly OctalBitConstParser Instance=new OctalBitConstParser();
  }
  /// <summary>
  /// Same as the binary action, but the text goes through HexBitConst2BL.
  /// </summary>
  [Serializable]
  internal sealed class HexBitConstParser : FSharpFunc<IParseState,object>
  {
    [DebuggerNonUserCode]
    internal HexBitConstParser()
    {
    }
    public override object Invoke(IParseState parseState)
    {
      string text=(string) parseState.GetInput(1);
      return UtyExprs.UtyExpr.NewUtyBtvConst(StaticEvaluation.HexBitConst2BL(text));
    }

    internal static readonly HexBitConstParser Instance=new HexBitConstParser();
  }
  /// <summary>
  /// Converts decimal token text with NatDecStr2BL and wraps the result through NewUtyNatConst, not
  /// NewUtyBtvConst like the bit-constant actions.
  /// </summary>
  [Serializable]
  internal sealed class NatDecimalConstParser : FSharpFunc<IParseState,object>
  {
    [DebuggerNonUserCode]
    internal NatDecimalConstParser()
    {
    }
    public override object Invoke(IParseState parseState)
    {
      string text=(string) parseState.GetInput(1);
      return UtyExprs.UtyExpr.NewUtyNatConst(StaticEvaluation.NatDecStr2BL(text));
    }

    internal static readonly NatDecimalConstParser Instance=new NatDecimalConstParser();
  }
  [Serializable]
  internal sealed partial class NullParseAction : FSharpFunc<IParseState,object>
  {
    [DebuggerNonUserCode]
    internal NullParseAction()
    {
    }
    /// <summary>
    /// Reads the literal text at position 1 as a double with double.Parse under Global.NumCulture,
    /// so the decimal separator that is accepted depends on that culture. Text that does not fit
    /// the format throws a FormatException during the reduction.
    /// </summary>
    public override object Invoke(IParseState parseState)
    {
      string text=(string) parseState.GetInput(1);
      return UtyExprs.UtyExpr.NewUtyRealConst(double.Parse(text,Global.NumCulture));
    }
  }
}
}
