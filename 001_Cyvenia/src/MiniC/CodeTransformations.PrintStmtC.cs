/*
 * Translates a MiniC statement tree into C source text written to a TextWriter. PrintStmtC2C
 * matches on the statement case and recurses into nested statements, adding four spaces of indent
 * for each loop or branch body. Expression, left-hand-side, type and assignment text come from the
 * Expr2C, ExprDouble2C, LhsExpr2C, Type2C and PrintAssign2C helpers. No state is kept between
 * calls other than what has already been written to the writer.
 */
using System;
using System.IO;
using Microsoft.FSharp.Core;

namespace Cyvenia.MiniC
{
    // ---------------------------------------------------------------------
    // Transformation of Abstract MiniC Code into C Code
    // ---------------------------------------------------------------------

    public static partial class CodeTransformations
    {
        public static void PrintStmtC2C(string indent, TextWriter ostr, Types.Statement stmt)
        {
            switch (stmt)
            {
                case Types.Statement.SglAssign sglAssign:
                    PrintAssign2C(indent, ostr, LhsExpr2C(sglAssign.Item1), sglAssign.Item2);
                    break;
                case Types.Statement.DblAssign dblAssign:
                {
                    // ExprDouble2C returns the C text of the double-width expression together with
                    // a signedness flag, which chooses the temporary it is stored in.
                    Tuple<string, bool> expr = ExprDouble2C(dblAssign.Item3);
                    string e = expr.Item1;
                    bool isSigned = expr.Item2;
                    string t = isSigned ? "_tmpls" : "_tmplu";
                    ostr.Write("{0}{1} = {2};\n", indent, t, e);
                    // The first target receives the upper 32 bits of the temporary, and the second
                    // target receives the temporary itself; the temporary is written first so that
                    // the expression is evaluated only once.
                    ostr.Write("{0}{1} = ({2} >> 32);\n", indent, LhsExpr2C(dblAssign.Item1), t);
                    ostr.Write("{0}{1} = {2};\n", indent, LhsExpr2C(dblAssign.Item2), t);
                    break;
                }
                case Types.Statement.AssertMC assertMC:
                    ostr.Write("{0}assert({1});\n", indent, Expr2C(assertMC.Item));
                    break;
                case Types.Statement.Sequence sequence:
                    // A sequence adds no braces or indent, so both halves print at the caller's
                    // level.
                    PrintStmtC2C(indent, ostr, sequence.Item1);
                    PrintStmtC2C(indent, ostr, sequence.Item2);
                    break;
                case Types.Statement.IfThenElse ifThenElse:
                    ostr.Write("{0}if({1}) {{\n", indent, Expr2C(ifThenElse.Item1));
                    PrintStmtC2C(indent + "    ", ostr, ifThenElse.Item2);
                    // The else branch is always emitted, even when it holds only an empty
                    // statement.
                    ostr.Write("{0}}} else {{\n", indent);
                    PrintStmtC2C(indent + "    ", ostr, ifThenElse.Item3);
                    ostr.Write("{0}}}\n", indent);
                    break;
                case Types.Statement.WhileDo whileDo:
                    ostr.Write("{0}while({1}) {{\n", indent, Expr2C(whileDo.Item1));
                    PrintStmtC2C(indent + "    ", ostr, whileDo.Item2);
                    ostr.Write("{0}}}\n", indent);
                    break;
                case Types.Statement.DoWhile doWhile:
                    ostr.Write("{0}do {{\n", indent);
                    PrintStmtC2C(indent + "    ", ostr, doWhile.Item1);
                    ostr.Write("{0}}} while({1});\n", indent, Expr2C(doWhile.Item2));
                    break;
                case Types.Statement.ForLoop forLoop:
                {
                    // A null loop variable name becomes an empty string rather than raising an
                    // error.
                    string ov = forLoop.Item1 ?? "";
                    // The bound test uses <=, so the upper bound is inclusive: for i from 1 to 3
                    // the C loop runs with i = 1, 2, 3.
                    ostr.Write("{0}for({1}={2};{3}<={4};{5}++) {{\n",
                        indent, ov, Expr2C(forLoop.Item2), ov, Expr2C(forLoop.Item3), ov);
                    PrintStmtC2C(indent + "    ", ostr, forLoop.Item4);
                    ostr.Write("{0}}}\n", indent);
                    break;
                }
                case Types.Statement.LocDec locDec:
                    // The braces open a C block that limits the scope of the declarations; the
                    // declarations and the body are written at the same indent as the braces.
                    ostr.Write("{0}{{\n", indent);
                    foreach (Tuple<string, Types.TypeC> dec in locDec.Item1)
                    {
                        // Type2C yields the type text plus a suffix that is written after the
                        // variable name.
                        Tuple<string, string> typ = Type2C(dec.Item2);
                        string t = typ.Item1;
                        string p = typ.Item2;
                        string vp = dec.Item1 ?? "";
                        ostr.Write("{0}{1} {2}{3};\n", indent, t, vp, p);
                    }
                    PrintStmtC2C(indent, ostr, locDec.Item2);
                    ostr.Write("{0}}}\n", indent);
                    break;
                case Types.Statement.FunCall funCall:
                    ostr.Write("{0}{1}({2});\n", indent, funCall.Item1,
                        string.Join(",", Array.ConvertAll(funCall.Item2, Expr2C)));
                    break;
                case Types.Statement.Return ret:
                {
                    FSharpOption<Types.ExprC> expropt = ret.Item;
                    ostr.Write("{0}return {1};\n", indent,
                        expropt == null ? "" : Expr2C(expropt.Value));
                    break;
                }
                default:
                    // Any other case is either CSync, which prints sync(), or falls back to an
                    // empty C block.
                    if (stmt.IsCSync)
                    {
                        ostr.Write("{0}sync();\n", indent);
                    }
                    else
                    {
                        ostr.Write("{0}{{}}\n", indent);
                    }
                    break;
            }
        }
    }
}
