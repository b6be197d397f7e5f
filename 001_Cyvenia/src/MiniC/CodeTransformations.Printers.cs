// The parts of CodeTransformations: the join of the SSA
// names after a branch (DeclarationRewriteState.Invoke) and the printers of expressions, left-hand
// sides, types and assignments as C (Expr2C, ExprDouble2C, LhsExpr2C, Type2C, PrintAssign2C) and
// of statements as F# (StmtC2FSharp, which the teaching tool prints programs with).
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using static Cyvenia.MiniC.Types;

namespace Cyvenia.MiniC
{
    public static partial class CodeTransformations
    {
        internal sealed partial class DeclarationRewriteState
        {
            /// <summary>
            /// For every variable x assigned in a branch, a fresh name x' := cnd ? x-after-then :
            /// x-after-else; the result maps x to x' (the names before the branch for the others).
            /// </summary>
            public override Tuple<FSharpMap<string, ExprC>, Statement> Invoke(ExprC cnd, FSharpMap<string, ExprC> rho1, FSharpMap<string, ExprC> rho2, FSharpMap<string, ExprC> rho)
            {
                var assigns = new List<Statement>();
                FSharpMap<string, ExprC> rhoNew = rho;
                // writeS supplies each joined variable as a name and type pair; every one gets a
                // fresh name of the same type from FreshVariable, so a variable is joined even
                // when only one branch assigned it.
                foreach (Tuple<string, TypeC> decl in writeS)
                {
                    string x = decl.Item1;
                    string y = FreshVariable(abbrvVarIdx, allDeclarations, newDeclarations, decl.Item2);
                    // When a branch's map has no entry for x, the plain variable x is used for
                    // that side of the conditional.
                    ExprC e1 = rho1.ContainsKey(x) ? rho1[x] : ExprC.NewRhsVar(x);
                    ExprC e2 = rho2.ContainsKey(x) ? rho2[x] : ExprC.NewRhsVar(x);
                    // Example: if x maps to x1 after the then branch and to x2 after the else
                    // branch, this adds y := (cnd ? x1 : x2).
                    assigns.Add(Statement.NewSglAssign(LhsExprC.NewLhsVar(y), ExprC.NewCndExpr(cnd, e1, e2)));
                    // rhoNew starts as rho and FSharpMap.Add replaces an existing key, so joined
                    // variables point to their fresh name and all other entries stay as they were
                    // before the branch.
                    rhoNew = rhoNew.Add(x, ExprC.NewRhsVar(y));
                }
                Statement stmt = Statement.Nothing;
                // Walking backwards builds a right-nested sequence that keeps the original order.
                // For a0, a1, a2 it gives Sequence(a0, Sequence(a1, a2)). With no assignments the
                // result stays Nothing.
                for (int i = assigns.Count - 1; i >= 0; i--)
                    stmt = stmt.IsNothing ? assigns[i] : Statement.NewSequence(assigns[i], stmt);
                return new Tuple<FSharpMap<string, ExprC>, Statement>(rhoNew, stmt);
            }
        }
        /// <summary>SSA form of a thread body: function calls expanded, then renamed (SSAofStmt)
        /// against the shared variables; the fresh names are declared around the result.</summary>
        internal static Statement SSAofMainStmt(MiniCProgram mcp, Statement stmt)
        {
            // The statement goes through ExpandFunCallsInStmtC before SSAofStmt, so renaming runs
            // over the expanded statement. Item1 holds the fresh declarations and Item2 the
            // renamed statement.
            Tuple<Tuple<string, TypeC>[], Statement> r = SSAofStmt(mcp.GlobalVars, ExpandFunCallsInStmtC(mcp.Functions, stmt));
            // A LocDec wrapper is added only when renaming produced at least one fresh name.
            return r.Item1.Length == 0 ? r.Item2 : Statement.NewLocDec(r.Item1, r.Item2);
        }

        internal static string BinOp2C(BinaryOp op)
        {
            // The table is indexed by the operator's union tag, so its 22 entries must follow the
            // tag order. Both nine-entry groups print the same symbols. A tag past the end throws
            // IndexOutOfRangeException.
            string[] names = { "+", "-", "*", "/", "%", "<", "<=", "==", "!=", "+", "-", "*", "/", "%", "<", "<=", "==", "!=", "&&", "||", "==", "!=" };
            return names[op.Tag];
        }

        /// <summary>C type of a MiniC type: the part before and the part after the declared name.</summary>
        internal static Tuple<string, string> Type2C(TypeC ty)
        {
            // The declared name goes between the two parts. An array of 3 arrays of 4 ints gives
            // ("int", "[3][4]"), printed as int a[3][4].
            switch (ty)
            {
                case TypeC.Carray a:
                {
                    Tuple<string, string> t = Type2C(a.item1);
                    // The inner suffix is appended after this dimension, so the outermost size
                    // comes first.
                    return Tuple.Create(t.Item1, "[" + a.item2.ToString() + "]" + t.Item2);
                }
                case TypeC.Ctuple t:
                {
                    var fields = new List<string>();
                    for (int i = 0; i < t.item.Length; i++)
                    {
                        Tuple<string, string> f = Type2C(t.item[i]);
                        // Fields are named by position. A tuple of bool and nat becomes "struct {
                        // bool _0; unsigned _1; }".
                        fields.Add(f.Item1 + " _" + i.ToString() + f.Item2 + ";");
                    }
                    return Tuple.Create("struct { " + string.Join(" ", fields) + " }", "");
                }
                case TypeC.Cfun _:
                    return Tuple.Create("fun", "");
                default:
                    // Every type other than bool and nat prints as int.
                    return Tuple.Create(ty.IsCbool ? "bool" : ty.IsCnat ? "unsigned" : "int", "");
            }
        }

        internal static string LhsExpr2C(LhsExprC lhs)
        {
            switch (lhs)
            {
                case LhsExprC.LhsArrAcc a: return LhsExpr2C(a.item1) + "[" + Expr2C(a.item2) + "]";
                case LhsExprC.LhsTupAcc t: return LhsExpr2C(t.item1) + "._" + t.item2.ToString();
                // Only a plain variable is left here. Any other case would fail the cast with
                // InvalidCastException.
                default: return ((LhsExprC.LhsVar)lhs).item;
            }
        }

        internal static string Expr2C(ExprC e)
        {
            switch (e)
            {
                case ExprC.RhsVar v: return v.item;
                case ExprC.ConstB b: return b.item ? "true" : "false";
                // The "u" suffix makes the C literal unsigned, matching the unsigned printed by
                // Type2C for nat.
                case ExprC.ConstN n: return n.item.ToString() + "u";
                case ExprC.ConstZ z: return z.item.ToString();
                // The operator in item1 is not looked at. The operand is always printed under "!".
                case ExprC.Apply1 a: return "!(" + Expr2C(a.item2) + ")";
                // Every binary operation is fully parenthesised, so operator precedence never has
                // to be tracked.
                case ExprC.Apply2 a: return "(" + Expr2C(a.item2) + " " + BinOp2C(a.item1) + " " + Expr2C(a.item3) + ")";
                case ExprC.CndExpr c: return "(" + Expr2C(c.item1) + " ? " + Expr2C(c.item2) + " : " + Expr2C(c.item3) + ")";
                case ExprC.FunApp f: return f.item1 + "(" + string.Join(",", Array.ConvertAll(f.item2, Expr2C)) + ")";
                case ExprC.RhsArrAcc a: return LhsExpr2C(a.item1) + "[" + Expr2C(a.item2) + "]";
                case ExprC.RhsTupAcc t: return LhsExpr2C(t.item1) + "._" + t.item2.ToString();
                // Array and tuple constructors both print as brace initialiser lists.
                case ExprC.ArrNew a: return "{" + string.Join(",", Array.ConvertAll(a.item, Expr2C)) + "}";
                default: return "{" + string.Join(",", Array.ConvertAll(((ExprC.TupNew)e).item, Expr2C)) + "}";
            }
        }

        /// <summary>
        /// The C assignment of e to lhs; an array or tuple constructor is assigned element by
        /// element, as the Abacus code stores it (C assigns no arrays).
        /// </summary>
        internal static void PrintAssign2C(string indent, TextWriter ostr, string lhs, ExprC e)
        {
            // items stays null unless e is an array or tuple constructor. Only then is e split
            // into element assignments.
            ExprC[] items = e is ExprC.ArrNew a ? a.item : e is ExprC.TupNew t ? t.item : null;
            if (items == null)
                ostr.Write("{0}{1} = {2};\n", indent, lhs, Expr2C(e));
            else
                for (int i = 0; i < items.Length; i++)
                    PrintAssign2C(indent, ostr, e is ExprC.ArrNew ? lhs + "[" + i.ToString() + "]" : lhs + "._" + i.ToString(), items[i]);
        }

        /// <summary>
        /// The expression of a double assignment computed in 64 bits, and whether it is signed.
        /// </summary>
        internal static Tuple<string, bool> ExprDouble2C(ExprC e)
        {
            if (e is ExprC.Apply2 a)
            {
                // Signedness comes from the tag lying in the contiguous AddZ..NeqZ range.
                bool signed = a.item1.Tag >= BinaryOp.Tags.AddZ && a.item1.Tag <= BinaryOp.Tags.NeqZ;
                string cast = signed ? "(long)" : "(unsigned long)";
                // Each operand is cast on its own so that the operation itself runs at 64 bits.
                // MulZ on x and y gives "(long)x * (long)y".
                return Tuple.Create(cast + Expr2C(a.item2) + " " + BinOp2C(a.item1) + " " + cast + Expr2C(a.item3), signed);
            }
            // Any expression that is not a binary application is widened as a whole and reported
            // as unsigned.
            return Tuple.Create("(unsigned long)" + Expr2C(e), false);
        }

        internal static string Expr2FSharp(ExprC e)
        {
            switch (e)
            {
                case ExprC.RhsVar v: return v.item;
                case ExprC.ConstB b: return b.item ? "true" : "false";
                case ExprC.ConstN n: return n.item.ToString() + "u";
                case ExprC.ConstZ z: return z.item.ToString();
                case ExprC.Apply1 a: return "not (" + Expr2FSharp(a.item2) + ")";
                case ExprC.Apply2 a:
                {
                    // This table has the same tag order as BinOp2C, but equality and inequality
                    // use F#'s = and <>.
                    string[] ops = { "+", "-", "*", "/", "%", "<", "<=", "=", "<>", "+", "-", "*", "/", "%", "<", "<=", "=", "<>", "&&", "||", "=", "<>" };
                    return "(" + Expr2FSharp(a.item2) + " " + ops[a.item1.Tag] + " " + Expr2FSharp(a.item3) + ")";
                }
                case ExprC.CndExpr c: return "(if " + Expr2FSharp(c.item1) + " then " + Expr2FSharp(c.item2) + " else " + Expr2FSharp(c.item3) + ")";
                case ExprC.FunApp f: return f.item1 + "(" + string.Join(", ", Array.ConvertAll(f.item2, Expr2FSharp)) + ")";
                case ExprC.RhsArrAcc a: return LhsExpr2FSharp(a.item1) + ".[" + Expr2FSharp(a.item2) + "]";
                // Tuple access is printed as an application of item followed by the field index,
                // wrapped in parentheses.
                case ExprC.RhsTupAcc t: return "(item" + t.item2.ToString() + " " + LhsExpr2FSharp(t.item1) + ")";
                case ExprC.ArrNew a: return "[|" + string.Join("; ", Array.ConvertAll(a.item, Expr2FSharp)) + "|]";
                // A tuple constructor becomes a parenthesised F# tuple.
                default: return "(" + string.Join(", ", Array.ConvertAll(((ExprC.TupNew)e).item, Expr2FSharp)) + ")";
            }
        }

        internal static string LhsExpr2FSharp(LhsExprC lhs)
        {
            switch (lhs)
            {
                case LhsExprC.LhsArrAcc a: return LhsExpr2FSharp(a.item1) + ".[" + Expr2FSharp(a.item2) + "]";
                case LhsExprC.LhsTupAcc t: return "(item" + t.item2.ToString() + " " + LhsExpr2FSharp(t.item1) + ")";
                default: return ((LhsExprC.LhsVar)lhs).item;
            }
        }

        /// <summary>A statement as F# code (mutable variables, while loops), one line per list element.</summary>
        public static FSharpList<string> StmtC2FSharp(string indent, Statement stmt)
        {
            // Lines are collected in a mutable List during recursion and then turned into an F#
            // list once.
            var lines = new List<string>();
            StmtC2FSharpInto(indent, stmt, lines);
            return ListModule.OfSeq(lines);
        }

        internal static void StmtC2FSharpInto(string ind, Statement stmt, List<string> o)
        {
            // Nested bodies are indented four spaces deeper than their header line.
            string more = ind + "    ";
            switch (stmt)
            {
                case Statement.SglAssign a: o.Add(ind + LhsExpr2FSharp(a.item1) + " <- " + Expr2FSharp(a.item2)); break;
                case Statement.DblAssign d:
                    // _t holds the text from ExprDouble2C. The first target gets its upper 32 bits
                    // through >>> 32, and the second target gets _t itself.
                    o.Add(ind + "let _t = " + ExprDouble2C(d.item3).Item1);
                    o.Add(ind + LhsExpr2FSharp(d.item1) + " <- (_t >>> 32)");
                    o.Add(ind + LhsExpr2FSharp(d.item2) + " <- _t");
                    break;
                case Statement.AssertMC a: o.Add(ind + "assert (" + Expr2FSharp(a.item) + ")"); break;
                case Statement.FunCall f: o.Add(ind + f.item1 + "(" + string.Join(", ", Array.ConvertAll(f.item2, Expr2FSharp)) + ")"); break;
                // A sequence adds no lines of its own. Its parts follow each other at the same
                // indentation.
                case Statement.Sequence q: StmtC2FSharpInto(ind, q.item1, o); StmtC2FSharpInto(ind, q.item2, o); break;
                case Statement.IfThenElse i:
                    o.Add(ind + "if " + Expr2FSharp(i.item1) + " then");
                    StmtC2FSharpInto(more, i.item2, o);
                    o.Add(ind + "else");
                    StmtC2FSharpInto(more, i.item3, o);
                    break;
                case Statement.WhileDo w:
                    o.Add(ind + "while " + Expr2FSharp(w.item1) + " do");
                    StmtC2FSharpInto(more, w.item2, o);
                    break;
                case Statement.DoWhile d:
                    // _go starts as true, so the body runs at least once. The condition is
                    // evaluated after each pass, which gives do-while behaviour.
                    o.Add(ind + "let mutable _go = true");
                    o.Add(ind + "while _go do");
                    StmtC2FSharpInto(more, d.item1, o);
                    o.Add(more + "_go <- " + Expr2FSharp(d.item2));
                    break;
                case Statement.ForLoop f:
                    // The bounds are printed between F#'s range dots, and an F# range includes
                    // both bounds.
                    o.Add(ind + "for " + f.item1 + " in " + Expr2FSharp(f.item2) + " .. " + Expr2FSharp(f.item3) + " do");
                    StmtC2FSharpInto(more, f.item4, o);
                    break;
                case Statement.LocDec l:
                    foreach (Tuple<string, TypeC> d in l.item1)
                        o.Add(ind + "let mutable " + d.Item1 + " = Unchecked.defaultof<" + Type2FSharp(d.Item2) + ">");
                    StmtC2FSharpInto(ind, l.item2, o);
                    break;
                // A null option is F#'s None, so a Return without a value prints unit.
                case Statement.Return r: o.Add(ind + (r.item == null ? "()" : Expr2FSharp(r.item.Value))); break;
                // A CSync statement prints as a call to sync. Every other remaining case prints
                // unit.
                default: o.Add(ind + (stmt.IsCSync ? "sync ()" : "()")); break;
            }
        }

        internal static string Type2FSharp(TypeC ty)
        {
            switch (ty)
            {
                case TypeC.Carray a: return Type2FSharp(a.item1) + "[]";
                case TypeC.Ctuple t: return "(" + string.Join(" * ", Array.ConvertAll(t.item, Type2FSharp)) + ")";
                // Function types have no F# form here and print as obj. Nat prints as uint32 and
                // all other scalars as int.
                case TypeC.Cfun _: return "obj";
                default: return ty.IsCbool ? "bool" : ty.IsCnat ? "uint32" : "int";
            }
        }
    }
}
