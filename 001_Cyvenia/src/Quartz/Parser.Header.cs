// The helpers of the Quartz grammar's header that the semantic actions call: static evaluation of the sizes in
// types (StaticEval2Int, StaticEvalBL), local declarations (MkLocalInterface) and module calls (MkModuleCall).
using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Cyvenia.Core;
using QName = Cyvenia.Core.Names.QName;
using Decl = Cyvenia.Core.Declarations.Decl;
using Flow = Cyvenia.Core.Declarations.Flow;

namespace Cyvenia.Quartz
{
  public static partial class Parser
  {
    /// <summary>
    /// The value of a constant natural expression (a size in a type): constants and + - * / % exp log2 over them.
    /// Anything else is an error reported with the line.
    /// </summary>
    public static int StaticEval2Int<a>(a line, UtyExprs.UtyExpr e)
    {
      switch (e.Tag)
      {
        case UtyExprs.UtyExpr.Tags.UtyNatConst:
          return StaticEvaluation.BL2Nat(((UtyExprs.UtyExpr.UtyNatConst)e).item);
        case UtyExprs.UtyExpr.Tags.UtyAdd:
          return checked(StaticEval2Int<a>(line, ((UtyExprs.UtyExpr.UtyAdd)e).item.Item1) + StaticEval2Int<a>(line, ((UtyExprs.UtyExpr.UtyAdd)e).item.Item2));
        case UtyExprs.UtyExpr.Tags.UtySub:
        {
          int d = checked(StaticEval2Int<a>(line, ((UtyExprs.UtyExpr.UtySub)e).item.Item1) - StaticEval2Int<a>(line, ((UtyExprs.UtyExpr.UtySub)e).item.Item2));
          if (d < 0)
            throw new Exception(string.Format("line {0}: the size expression {1} is negative", line, e));
          return d;
        }
        case UtyExprs.UtyExpr.Tags.UtyMul:
          return checked(StaticEval2Int<a>(line, ((UtyExprs.UtyExpr.UtyMul)e).item.Item1) * StaticEval2Int<a>(line, ((UtyExprs.UtyExpr.UtyMul)e).item.Item2));
        case UtyExprs.UtyExpr.Tags.UtyDiv:
        case UtyExprs.UtyExpr.Tags.UtyMod:
        {
          Tuple<UtyExprs.UtyExpr, UtyExprs.UtyExpr> xy = e.IsUtyDiv ? ((UtyExprs.UtyExpr.UtyDiv)e).item : ((UtyExprs.UtyExpr.UtyMod)e).item;
          int x = StaticEval2Int<a>(line, xy.Item1);
          int y = StaticEval2Int<a>(line, xy.Item2);
          if (y == 0)
            throw new Exception(string.Format("line {0}: division by zero in the size expression {1}", line, e));
          return e.IsUtyDiv ? x / y : x % y;
        }
        case UtyExprs.UtyExpr.Tags.UtyExp:
        {
          int x = StaticEval2Int<a>(line, ((UtyExprs.UtyExpr.UtyExp)e).item1);
          int y = StaticEval2Int<a>(line, ((UtyExprs.UtyExpr.UtyExp)e).item2);
          int r = 1;
          for (int i = 0; i < y; i++)
            r = checked(r * x);
          return r;
        }
        case UtyExprs.UtyExpr.Tags.UtyLog2:
        {
          int x = StaticEval2Int<a>(line, ((UtyExprs.UtyExpr.UtyLog2)e).item);
          if (x < 1)
            throw new Exception(string.Format("line {0}: log of {1} in the size expression {2}", line, x, e));
          return StaticEvaluation.FloorLog2(x);
        }
      }
      throw new Exception(string.Format("line {0}: {1} is no constant natural expression", line, e));
    }

    /// <summary>
    /// StaticEval2Int as the bit list of the number (the bounds of nat(n) and int(n)).
    /// </summary>
    public static FSharpList<bool> StaticEvalBL<a>(a line, UtyExprs.UtyExpr e)
    {
      if (e.IsUtyNatConst)
        return ((UtyExprs.UtyExpr.UtyNatConst)e).item;
      return StaticEvaluation.Nat2BL(StaticEval2Int<a>(line, e));
    }

    /// <summary>
    /// A local declaration: a name declared without input/output is a local variable; inputs and outputs are
    /// not allowed in a local scope.
    /// </summary>
    public static Tuple<b, Decl> MkLocalInterface<a, b>(a line, b name, Decl decl)
    {
      if (decl.flow.Equals(Flow.InOut, LanguagePrimitives.GenericEqualityComparer))
        return new Tuple<b, Decl>(name, new Decl(Flow.LocVar, decl.storage, decl.type));
      throw new Exception(string.Format("line {0}: the local variable {1} can not be an input or output", line, name));
    }

    /// <summary>
    /// The name index of a name written in a module call.
    /// </summary>
    internal static int NameIndexOfQName(QName qn)
    {
      if (qn.IsBasicName)
        return ((QName.BasicName)qn).item;
      return Cyvenia.Core.Names.InsertName(qn.ToString());
    }

    /// <summary>
    /// A call of module mdl with the arguments args (an omitted argument is None), labelled with lbl or with a
    /// fresh label: UtyModuleCall(line, label index, module name index, args).
    /// </summary>
    public static UtyStmts.UtyStmt MkModuleCall(FSharpOption<QName> lbl, QName mdl, FSharpList<FSharpOption<UtyExprs.UtyExpr>> args)
    {
      QName label = lbl == null ? Cyvenia.Core.Names.NewLabelName() : lbl.Value;
      return UtyStmts.UtyStmt.NewUtyModuleCall(new Tuple<int, int, int, FSharpList<FSharpOption<UtyExprs.UtyExpr>>>(ParsedLineNo, NameIndexOfQName(label), NameIndexOfQName(mdl), args));
    }
  }
}
