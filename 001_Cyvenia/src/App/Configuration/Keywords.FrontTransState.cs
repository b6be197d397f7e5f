namespace App.Configuration;
using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Cyvenia.Quartz.Statements;
using QName = Cyvenia.Core.Names.QName;
using Expr = Cyvenia.Core.Expressions.Expr;
using BoolExpr = Cyvenia.Core.Expressions.BoolExpr;
using FrontSOS = Cyvenia.TeachingTools.Quartz.FrontSOS;

/// <summary>
/// The state of the teaching Quartz step semantics (TeachingTools.Quartz.FrontTrans): the labels under each
/// immediate suspension (DependencySets, read in Quartz.cs as ImmediateSuspLabels) and the steps of suspensions
/// already computed (FrontSosCache, read as SuspStatementsFrontTrans; keyed by depth, substitution, start and preemption conditions, labels and statement).
/// </summary>
internal static partial class Keywords {
  internal static readonly FSharpRef<FSharpMap<QName, FSharpSet<QName>>> DependencySets =
    new FSharpRef<FSharpMap<QName, FSharpSet<QName>>>(MapModule.Empty<QName, FSharpSet<QName>>());

  internal static readonly FSharpRef<FSharpMap<Tuple<int, FSharpMap<QName, Expr>, BoolExpr, BoolExpr, FSharpSet<QName>, Stmt>, FrontSOS>> FrontSosCache =
    new FSharpRef<FSharpMap<Tuple<int, FSharpMap<QName, Expr>, BoolExpr, BoolExpr, FSharpSet<QName>, Stmt>, FrontSOS>>(MapModule.Empty<Tuple<int, FSharpMap<QName, Expr>, BoolExpr, BoolExpr, FSharpSet<QName>, Stmt>, FrontSOS>());
}
