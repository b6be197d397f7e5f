// The semantic actions of the MiniC grammar (MiniC/MiniC.y): one reduction per production, in the
// order of prodIdxToNonTerminal. GetInput(k) is the value of the k-th symbol of the right-hand
// side. The parser picks the nat (N) or int (Z) form of an operator from the declared types of
// the operands (varTypes, filled by the declarations), bool (B) where both operands are bool.
using System;
using System.Collections.Generic;
using FSharp.Text.Parsing;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Cyvenia.MiniC
{
    public static partial class Parser
    {
        internal static Dictionary<string, Types.TypeC> varTypes => App.Configuration.Startup.MiniC.Parser.varTypes;

        internal static T In<T>(IParseState ps, int k) => (T)ps.GetInput(k);

        internal static FSharpFunc<IParseState, object> Act(Func<IParseState, object> f) => FuncConvert.FromFunc(f);

        /// <summary>The type of an operand under the declarations read so far (nat where unknown).</summary>
        internal static Types.TypeC TypeOfExpr(Types.ExprC e)
        {
            try
            {
                return Types.TypeOfExprC(MapModule.OfSeq(System.Linq.Enumerable.Select(varTypes, kv => Tuple.Create(kv.Key, kv.Value))), e).Item1;
            }
            catch (Types.ExceptionMiniC)
            {
                return Types.TypeC.Cnat;
            }
        }

        /// <summary>Arithmetic: the int form if an operand is an int, else the nat form.</summary>
        internal static object Arith(IParseState ps, Types.BinaryOp opN, Types.BinaryOp opZ)
        {
            Types.ExprC e1 = In<Types.ExprC>(ps, 1), e2 = In<Types.ExprC>(ps, 3);
            bool z = TypeOfExpr(e1).IsCint || TypeOfExpr(e2).IsCint;
            return Types.ExprC.NewApply2(z ? opZ : opN, e1, e2);
        }

        /// <summary>Comparisons; swap puts the operands the other way round (a &gt; b is b &lt; a).</summary>
        internal static object Compare(IParseState ps, Types.BinaryOp opB, Types.BinaryOp opN, Types.BinaryOp opZ, bool swap)
        {
            Types.ExprC e1 = In<Types.ExprC>(ps, 1), e2 = In<Types.ExprC>(ps, 3);
            Types.TypeC t1 = TypeOfExpr(e1), t2 = TypeOfExpr(e2);
            Types.BinaryOp op = opB != null && t1.IsCbool && t2.IsCbool ? opB : (t1.IsCint || t2.IsCint ? opZ : opN);
            return swap ? Types.ExprC.NewApply2(op, e2, e1) : Types.ExprC.NewApply2(op, e1, e2);
        }

        internal static FSharpList<Tuple<string, Types.TypeC>> Declare(FSharpList<Tuple<string, Types.TypeC>> decls)
        {
            foreach (Tuple<string, Types.TypeC> d in decls)
                varTypes[d.Item1] = d.Item2;
            return decls;
        }

        internal static Types.Statement Seq(Types.Statement s1, Types.Statement s2) => Types.Statement.NewSequence(s1, s2);

        internal static FSharpFunc<IParseState, object>[] MakeReductions() => new FSharpFunc<IParseState, object>[]
        {
            /* 0 _startMiniCFile */ Act(ps => ps.GetInput(1)),
            /* 1 _startExpr */ Act(ps => ps.GetInput(1)),
            /* 2 _startSharedVarDecls */ Act(ps => ps.GetInput(1)),
            /* 3 CType: BOOL */ Act(ps => Types.TypeC.Cbool),
            /* 4 CType: NAT */ Act(ps => Types.TypeC.Cnat),
            /* 5 CType: INT */ Act(ps => Types.TypeC.Cint),
            /* 6 CType: CType [ n ] */ Act(ps => Types.TypeC.NewCarray(In<Types.TypeC>(ps, 1), In<int>(ps, 3))),
            /* 7 CType: (| CTupleType |) */ Act(ps => Types.TypeC.NewCtuple(ListModule.ToArray(In<FSharpList<Types.TypeC>>(ps, 2)))),
            /* 8 CType: CType ( CTupleType ) */ Act(ps => Types.TypeC.NewCfun(ListModule.ToArray(In<FSharpList<Types.TypeC>>(ps, 3)), FSharpOption<Types.TypeC>.Some(In<Types.TypeC>(ps, 1)))),
            /* 9 CTupleType: CType */ Act(ps => FSharpList<Types.TypeC>.Cons(In<Types.TypeC>(ps, 1), FSharpList<Types.TypeC>.Empty)),
            /* 10 CTupleType: CType , CTupleType */ Act(ps => FSharpList<Types.TypeC>.Cons(In<Types.TypeC>(ps, 1), In<FSharpList<Types.TypeC>>(ps, 3))),
            /* 11 ExprList: */ Act(ps => FSharpList<Types.ExprC>.Empty),
            /* 12 ExprList: Expr */ Act(ps => FSharpList<Types.ExprC>.Cons(In<Types.ExprC>(ps, 1), FSharpList<Types.ExprC>.Empty)),
            /* 13 ExprList: Expr , ExprList */ Act(ps => FSharpList<Types.ExprC>.Cons(In<Types.ExprC>(ps, 1), In<FSharpList<Types.ExprC>>(ps, 3))),
            /* 14 Expr: ID */ Act(ps => Types.ExprC.NewRhsVar(In<string>(ps, 1))),
            /* 15 Expr: NATCONST */ Act(ps => Types.ExprC.NewConstN(In<int>(ps, 1))),
            /* 16 Expr: true */ Act(ps => Types.ExprC.NewConstB(true)),
            /* 17 Expr: false */ Act(ps => Types.ExprC.NewConstB(false)),
            /* 18 Expr: Expr [ Expr ] */ Act(ps => Types.ExprC.NewRhsArrAcc(Types.Rhs2LhsExpr(In<Types.ExprC>(ps, 1)), In<Types.ExprC>(ps, 3))),
            /* 19 Expr: Expr . n */ Act(ps => Types.ExprC.NewRhsTupAcc(Types.Rhs2LhsExpr(In<Types.ExprC>(ps, 1)), In<int>(ps, 3))),
            /* 20 Expr: ID ( ExprList ) */ Act(ps => Types.ExprC.NewFunApp(In<string>(ps, 1), ListModule.ToArray(In<FSharpList<Types.ExprC>>(ps, 3)))),
            /* 21 Expr: [| ExprList |] */ Act(ps => Types.ExprC.NewArrNew(ListModule.ToArray(In<FSharpList<Types.ExprC>>(ps, 2)))),
            /* 22 Expr: (| ExprList |) */ Act(ps => Types.ExprC.NewTupNew(ListModule.ToArray(In<FSharpList<Types.ExprC>>(ps, 2)))),
            /* 23 Expr: ( Expr ) */ Act(ps => ps.GetInput(2)),
            /* 24 Expr: (bool) Expr */ Act(ps => ps.GetInput(2)),
            /* 25 Expr: (nat) Expr */ Act(ps => In<Types.ExprC>(ps, 2) is Types.ExprC.ConstZ z && z.item >= 0 ? Types.ExprC.NewConstN(z.item) : ps.GetInput(2)),
            /* 26 Expr: (int) Expr */ Act(ps => In<Types.ExprC>(ps, 2) is Types.ExprC.ConstN n ? Types.ExprC.NewConstZ(n.item) : ps.GetInput(2)),
            /* 27 Expr: + Expr */ Act(ps => In<Types.ExprC>(ps, 2) is Types.ExprC.ConstN n ? Types.ExprC.NewConstZ(n.item) : ps.GetInput(2)),
            /* 28 Expr: - Expr */ Act(ps => In<Types.ExprC>(ps, 2) is Types.ExprC.ConstN n ? Types.ExprC.NewConstZ(-n.item) : Types.ExprC.NewApply2(Types.BinaryOp.SubZ, Types.ExprC.NewConstZ(0), In<Types.ExprC>(ps, 2))),
            /* 29 Expr: ! Expr */ Act(ps => Types.ExprC.NewApply1(Types.UnaryOp.NotB, In<Types.ExprC>(ps, 2))),
            /* 30 Expr: Expr + Expr */ Act(ps => Arith(ps, Types.BinaryOp.AddN, Types.BinaryOp.AddZ)),
            /* 31 Expr: Expr - Expr */ Act(ps => Arith(ps, Types.BinaryOp.SubN, Types.BinaryOp.SubZ)),
            /* 32 Expr: Expr * Expr */ Act(ps => Arith(ps, Types.BinaryOp.MulN, Types.BinaryOp.MulZ)),
            /* 33 Expr: Expr / Expr */ Act(ps => Arith(ps, Types.BinaryOp.DivN, Types.BinaryOp.DivZ)),
            /* 34 Expr: Expr % Expr */ Act(ps => Arith(ps, Types.BinaryOp.ModN, Types.BinaryOp.ModZ)),
            /* 35 Expr: Expr < Expr */ Act(ps => Compare(ps, null, Types.BinaryOp.LesN, Types.BinaryOp.LesZ, false)),
            /* 36 Expr: Expr <= Expr */ Act(ps => Compare(ps, null, Types.BinaryOp.LeqN, Types.BinaryOp.LeqZ, false)),
            /* 37 Expr: Expr > Expr */ Act(ps => Compare(ps, null, Types.BinaryOp.LesN, Types.BinaryOp.LesZ, true)),
            /* 38 Expr: Expr >= Expr */ Act(ps => Compare(ps, null, Types.BinaryOp.LeqN, Types.BinaryOp.LeqZ, true)),
            /* 39 Expr: Expr == Expr */ Act(ps => Compare(ps, Types.BinaryOp.EqqB, Types.BinaryOp.EqqN, Types.BinaryOp.EqqZ, false)),
            /* 40 Expr: Expr != Expr */ Act(ps => Compare(ps, Types.BinaryOp.NeqB, Types.BinaryOp.NeqN, Types.BinaryOp.NeqZ, false)),
            /* 41 Expr: Expr & Expr */ Act(ps => Types.ExprC.NewApply2(Types.BinaryOp.AndB, In<Types.ExprC>(ps, 1), In<Types.ExprC>(ps, 3))),
            /* 42 Expr: Expr | Expr */ Act(ps => Types.ExprC.NewApply2(Types.BinaryOp.OrB, In<Types.ExprC>(ps, 1), In<Types.ExprC>(ps, 3))),
            /* 43 Expr: Expr -> Expr */ Act(ps => Types.ExprC.NewApply2(Types.BinaryOp.OrB, Types.ExprC.NewApply1(Types.UnaryOp.NotB, In<Types.ExprC>(ps, 1)), In<Types.ExprC>(ps, 3))),
            /* 44 Expr: Expr <-> Expr */ Act(ps => Types.ExprC.NewApply2(Types.BinaryOp.EqqB, In<Types.ExprC>(ps, 1), In<Types.ExprC>(ps, 3))),
            /* 45 Expr: Expr ? Expr : Expr */ Act(ps => Types.ExprC.NewCndExpr(In<Types.ExprC>(ps, 1), In<Types.ExprC>(ps, 3), In<Types.ExprC>(ps, 5))),
            /* 46 dExpr: Expr _ Expr */ Act(ps => Tuple.Create(Types.Rhs2LhsExpr(In<Types.ExprC>(ps, 1)), Types.Rhs2LhsExpr(In<Types.ExprC>(ps, 3)))),
            /* 47 LocStmt: { } */ Act(ps => Types.Statement.Nothing),
            /* 48 LocStmt: { SharedVarDecls SeqStmt } */ Act(ps => In<FSharpList<Tuple<string, Types.TypeC>>>(ps, 2).IsEmpty ? ps.GetInput(3)
                                      : Types.Statement.NewLocDec(ListModule.ToArray(In<FSharpList<Tuple<string, Types.TypeC>>>(ps, 2)), In<Types.Statement>(ps, 3))),
            /* 49 SeqStmt: Stmt */ Act(ps => ps.GetInput(1)),
            /* 50 SeqStmt: Stmt SeqStmt */ Act(ps => Seq(In<Types.Statement>(ps, 1), In<Types.Statement>(ps, 2))),
            /* 51 Stmt: nothing ; */ Act(ps => Types.Statement.Nothing),
            /* 52 Stmt: Expr = Expr ; */ Act(ps => Types.Statement.NewSglAssign(Types.Rhs2LhsExpr(In<Types.ExprC>(ps, 1)), In<Types.ExprC>(ps, 3))),
            /* 53 Stmt: dExpr = Expr ; */ Act(ps => Types.Statement.NewDblAssign(In<Tuple<Types.LhsExprC, Types.LhsExprC>>(ps, 1).Item1, In<Tuple<Types.LhsExprC, Types.LhsExprC>>(ps, 1).Item2, In<Types.ExprC>(ps, 3))),
            /* 54 Stmt: assert ( Expr ) ; */ Act(ps => Types.Statement.NewAssertMC(In<Types.ExprC>(ps, 3))),
            /* 55 Stmt: Expr ; (a call) */ Act(ps => In<Types.ExprC>(ps, 1) is Types.ExprC.FunApp f ? Types.Statement.NewFunCall(f.item1, f.item2)
                                      : throw new Types.ExceptionMiniC(string.Format("only a function call can be a statement (line {0})", ps.ResultRange.Item1.pos_lnum))),
            /* 56 Stmt: if ( Expr ) Stmt else Stmt */ Act(ps => Types.Statement.NewIfThenElse(In<Types.ExprC>(ps, 3), In<Types.Statement>(ps, 5), In<Types.Statement>(ps, 7))),
            /* 57 Stmt: if ( Expr ) Stmt */ Act(ps => Types.Statement.NewIfThenElse(In<Types.ExprC>(ps, 3), In<Types.Statement>(ps, 5), Types.Statement.Nothing)),
            /* 58 Stmt: while ( Expr ) Stmt */ Act(ps => Types.Statement.NewWhileDo(In<Types.ExprC>(ps, 3), In<Types.Statement>(ps, 5))),
            /* 59 Stmt: do Stmt while ( Expr ) ; */ Act(ps => Types.Statement.NewDoWhile(In<Types.Statement>(ps, 2), In<Types.ExprC>(ps, 5))),
            /* 60 Stmt: for ( Name = Expr .. Expr ) Stmt */ Act(ps => Types.Statement.NewForLoop(In<string>(ps, 3), In<Types.ExprC>(ps, 5), In<Types.ExprC>(ps, 7), In<Types.Statement>(ps, 9))),
            /* 61 Stmt: return ; */ Act(ps => Types.Statement.NewReturn(null)),
            /* 62 Stmt: return Expr ; */ Act(ps => Types.Statement.NewReturn(FSharpOption<Types.ExprC>.Some(In<Types.ExprC>(ps, 2)))),
            /* 63 Stmt: sync ; */ Act(ps => Types.Statement.CSync),
            /* 64 Stmt: LocStmt */ Act(ps => ps.GetInput(1)),
            /* 65 SharedVarDecls: */ Act(ps => FSharpList<Tuple<string, Types.TypeC>>.Empty),
            /* 66 SharedVarDecls: VarDecl SharedVarDecls */ Act(ps => ListModule.Append(In<FSharpList<Tuple<string, Types.TypeC>>>(ps, 1), In<FSharpList<Tuple<string, Types.TypeC>>>(ps, 2))),
            /* 67 ArgList: */ Act(ps => FSharpList<Tuple<string, Types.TypeC>>.Empty),
            /* 68 ArgList: CType Name */ Act(ps => Declare(FSharpList<Tuple<string, Types.TypeC>>.Cons(Tuple.Create(In<string>(ps, 2), In<Types.TypeC>(ps, 1)), FSharpList<Tuple<string, Types.TypeC>>.Empty))),
            /* 69 ArgList: CType Name , ArgList */ Act(ps => Declare(FSharpList<Tuple<string, Types.TypeC>>.Cons(Tuple.Create(In<string>(ps, 2), In<Types.TypeC>(ps, 1)), In<FSharpList<Tuple<string, Types.TypeC>>>(ps, 4)))),
            /* 70 VarDecl: CType NameListComma ; */ Act(ps => Declare(ListModule.Map(FuncConvert.FromFunc((string x) => Tuple.Create(x, In<Types.TypeC>(ps, 1))), In<FSharpList<string>>(ps, 2)))),
            /* 71 NameListComma: NameList */ Act(ps => ListModule.Reverse(In<FSharpList<string>>(ps, 1))),
            /* 72 NameListComma: NameList , */ Act(ps => ListModule.Reverse(In<FSharpList<string>>(ps, 1))),
            /* 73 NameList: Name (built in reverse) */ Act(ps => FSharpList<string>.Cons(In<string>(ps, 1), FSharpList<string>.Empty)),
            /* 74 NameList: NameList , Name */ Act(ps => FSharpList<string>.Cons(In<string>(ps, 3), In<FSharpList<string>>(ps, 1))),
            /* 75 Name: ID */ Act(ps => ps.GetInput(1)),
            /* 76 Function: function CType Name ( ArgList ) LocStmt */ Act(ps =>
            {
                FSharpList<Tuple<string, Types.TypeC>> args = In<FSharpList<Tuple<string, Types.TypeC>>>(ps, 5);
                FSharpOption<Types.TypeC> res = FSharpOption<Types.TypeC>.Some(In<Types.TypeC>(ps, 2));
                varTypes[In<string>(ps, 3)] = Types.TypeC.NewCfun(ListModule.ToArray(ListModule.Map(FuncConvert.FromFunc((Tuple<string, Types.TypeC> a) => a.Item2), args)), res);
                return new Types.MiniCFunction(In<string>(ps, 3), ListModule.ToArray(args), res, In<Types.Statement>(ps, 7));
            }),
            /* 77 Function: procedure Name ( ArgList ) LocStmt */ Act(ps => new Types.MiniCFunction(In<string>(ps, 2), ListModule.ToArray(In<FSharpList<Tuple<string, Types.TypeC>>>(ps, 4)), null, In<Types.Statement>(ps, 6))),
            /* 78 Thread: thread Name LocStmt */ Act(ps => Tuple.Create(In<string>(ps, 2), In<Types.Statement>(ps, 3))),
            /* 79 FunctionList: */ Act(ps => FSharpList<Types.MiniCFunction>.Empty),
            /* 80 FunctionList: Function FunctionList */ Act(ps => FSharpList<Types.MiniCFunction>.Cons(In<Types.MiniCFunction>(ps, 1), In<FSharpList<Types.MiniCFunction>>(ps, 2))),
            /* 81 ThreadList: Thread */ Act(ps => FSharpList<Tuple<string, Types.Statement>>.Cons(In<Tuple<string, Types.Statement>>(ps, 1), FSharpList<Tuple<string, Types.Statement>>.Empty)),
            /* 82 ThreadList: Thread ThreadList */ Act(ps => FSharpList<Tuple<string, Types.Statement>>.Cons(In<Tuple<string, Types.Statement>>(ps, 1), In<FSharpList<Tuple<string, Types.Statement>>>(ps, 2))),
            /* 83 MiniCFile: SharedVarDecls FunctionList ThreadList EOF */ Act(ps => new Types.MiniCProgram(ListModule.ToArray(In<FSharpList<Tuple<string, Types.TypeC>>>(ps, 1)),
                                      ListModule.ToArray(In<FSharpList<Types.MiniCFunction>>(ps, 2)), ListModule.ToArray(In<FSharpList<Tuple<string, Types.Statement>>>(ps, 3))))
        };

        /// <summary>Parses a list of shared variable declarations (start symbol SharedVarDecls, start state 4).</summary>
        public static FSharpList<Tuple<string, Types.TypeC>> SharedVarDecls<cty>(FSharpFunc<FSharp.Text.Lexing.LexBuffer<cty>, token> lexer, FSharp.Text.Lexing.LexBuffer<cty> lexbuf)
        {
            return LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<FSharpList<Tuple<string, Types.TypeC>>>(tables.Interpret<cty>(lexer, lexbuf, 4));
        }
    }
}
