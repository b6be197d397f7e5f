// The parse functions of the Quartz Compiler: a propositional formula to a Core BoolExpr, a type, and a module to
// its untyped tree. Each reads its text with Lexer.token from line 1 on; a syntax error throws an exception that
// names the line and column (the parser also prints it, see Parser.my_parse_error).
using System;
using System.IO;
using Microsoft.FSharp.Core;
using FSharp.Text.Lexing;
using Cyvenia.Core;
using BoolExpr = Cyvenia.Core.Expressions.BoolExpr;
using QType = Cyvenia.Core.Types.QType;

namespace Cyvenia.Quartz
{
  public static partial class Compiler
  {
    /// <summary>
    /// A propositional formula (true, false, identifiers, next(x), ! &amp; | ^ -> &lt;-> == != and c ? a : b) as a
    /// BoolExpr; an identifier x becomes BoolVar(BasicName(InsertName x)), next(x) BoolNext(BoolVar ...).
    /// </summary>
    public static BoolExpr ParsePropLogicExpr(string s)
    {
      Parser.ParsedLineNo = 1;
      UtyExprs.UtyExpr e = Parser.UtyExpr<char>(Lexer.TokenFunc.Instance, LexBuffer<char>.FromString(s));
      return PropLogicOfUtyExpr(e);
    }

    internal static BoolExpr PropLogicOfUtyExpr(UtyExprs.UtyExpr e)
    {
      switch (e.Tag)
      {
        case UtyExprs.UtyExpr.Tags.UtyTrue:
          return BoolExpr.NewBoolConst(true);
        case UtyExprs.UtyExpr.Tags.UtyFalse:
          return BoolExpr.NewBoolConst(false);
        case UtyExprs.UtyExpr.Tags.UtyVar:
          return BoolExpr.NewBoolVar(((UtyExprs.UtyExpr.UtyVar)e).item);
        case UtyExprs.UtyExpr.Tags.UtyNeg:
          return BoolExpr.NewBoolNeg(PropLogicOfUtyExpr(((UtyExprs.UtyExpr.UtyNeg)e).item));
        case UtyExprs.UtyExpr.Tags.UtyConj:
          return BoolExpr.NewBoolConj(PropLogicOfUtyExpr(((UtyExprs.UtyExpr.UtyConj)e).item.Item1), PropLogicOfUtyExpr(((UtyExprs.UtyExpr.UtyConj)e).item.Item2));
        case UtyExprs.UtyExpr.Tags.UtyDisj:
          return BoolExpr.NewBoolDisj(PropLogicOfUtyExpr(((UtyExprs.UtyExpr.UtyDisj)e).item.Item1), PropLogicOfUtyExpr(((UtyExprs.UtyExpr.UtyDisj)e).item.Item2));
        case UtyExprs.UtyExpr.Tags.UtyImpl:
          return BoolExpr.NewBoolImpl(PropLogicOfUtyExpr(((UtyExprs.UtyExpr.UtyImpl)e).item.Item1), PropLogicOfUtyExpr(((UtyExprs.UtyExpr.UtyImpl)e).item.Item2));
        case UtyExprs.UtyExpr.Tags.UtyEqv:
          return BoolExpr.NewBoolEqu(PropLogicOfUtyExpr(((UtyExprs.UtyExpr.UtyEqv)e).item.Item1), PropLogicOfUtyExpr(((UtyExprs.UtyExpr.UtyEqv)e).item.Item2));
        case UtyExprs.UtyExpr.Tags.UtyEqu:
          return BoolExpr.NewBoolEqu(PropLogicOfUtyExpr(((UtyExprs.UtyExpr.UtyEqu)e).item.Item1), PropLogicOfUtyExpr(((UtyExprs.UtyExpr.UtyEqu)e).item.Item2));
        case UtyExprs.UtyExpr.Tags.UtyNext:
          return BoolExpr.NewBoolNext(PropLogicOfUtyExpr(((UtyExprs.UtyExpr.UtyNext)e).item));
        case UtyExprs.UtyExpr.Tags.UtyITE:
        {
          Tuple<UtyExprs.UtyExpr, UtyExprs.UtyExpr, UtyExprs.UtyExpr> ite = ((UtyExprs.UtyExpr.UtyITE)e).item;
          return Expressions.MkBoolIte(PropLogicOfUtyExpr(ite.Item1), PropLogicOfUtyExpr(ite.Item2), PropLogicOfUtyExpr(ite.Item3));
        }
      }
      throw new Exception("no propositional formula: " + e.ToString());
    }

    /// <summary>
    /// A Quartz type, e.g. "bool", "nat(8)", "[4] bv(3)", "(bool, int)".
    /// </summary>
    public static QType ParseQTypeStr(TextReader reader)
    {
      Parser.ParsedLineNo = 1;
      return Parser.QType<char>(Lexer.TokenFunc.Instance, LexBuffer<char>.FromTextReader(reader));
    }

    /// <summary>
    /// A Quartz module as its untyped tree; line numbers in it count from 1.
    /// </summary>
    public static UtyStmts.UtyQModule ParseUtyQuartzModuleFromString(string s)
    {
      Parser.ParsedLineNo = 1;
      return Parser.QrzModule<char>(Lexer.TokenFunc.Instance, LexBuffer<char>.FromString(s));
    }
  }
}
