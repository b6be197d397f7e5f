/* MiniC.y: the grammar behind Parser.cs (Cyvenia.MiniC.Parser). The semantic actions are the C#
   reductions in MiniC/Parser.Actions.cs, one per production in the order below (production k of
   the tables = rule k - 3 of this file, after the three start productions). The tables in
   App/Configuration/Startup.MiniC.Parser.cs are made from this file by
     bison -Wall --xml=/tmp/g.xml -o /tmp/g.tab.c 001_Cyvenia/src/MiniC/MiniC.y
     python3 stubs/FSharp.Text/tables-from-bison.py /tmp/g.xml   (see README.md) */
%token EOF ID NATCONST UNDERSCORE POINT TWOPOINTS COMMA COLON SEMICOLON BDEL1 BDEL2 DDEL1 DDEL2 DEL1 DEL2
%token ADEL1 ADEL2 TDEL1 TDEL2 CASTB CASTN CASTZ ADD SUB MUL DIV MOD LES LEQ GRT GEQ EQQ NEQ QUESTION NOT
%token AND OR IMP EQV TRUE FALSE ASSIGN ASSERT NOTHING IF ELSE DO WHILE FOR RETURN SYNC THREAD FUNCTION
%token PROCEDURE BOOL NAT INT

%precedence IF
%precedence ELSE
%right QUESTION COLON
%left EQV
%right IMP
%left OR
%left AND
%nonassoc EQQ NEQ LES LEQ GRT GEQ
%left ADD SUB
%left MUL DIV MOD
%precedence NOT CASTB CASTN CASTZ
%precedence BDEL1 POINT

%expect 2
%start MiniCFile Expr SharedVarDecls
%%
CType : BOOL { }
      | NAT { }
      | INT { }
      | CType BDEL1 NATCONST BDEL2 { }
      | TDEL1 CTupleType TDEL2 { }
      | CType DEL1 CTupleType DEL2 { }
      ;
CTupleType : CType { }
           | CType COMMA CTupleType { }
           ;
ExprList : %empty { }
         | Expr { }
         | Expr COMMA ExprList { }
         ;
Expr : ID { }
     | NATCONST { }
     | TRUE { }
     | FALSE { }
     | Expr BDEL1 Expr BDEL2 { }
     | Expr POINT NATCONST { }
     | ID DEL1 ExprList DEL2 { }
     | ADEL1 ExprList ADEL2 { }
     | TDEL1 ExprList TDEL2 { }
     | DEL1 Expr DEL2 { }
     | CASTB Expr { }
     | CASTN Expr { }
     | CASTZ Expr { }
     | ADD Expr %prec NOT { }
     | SUB Expr %prec NOT { }
     | NOT Expr { }
     | Expr ADD Expr { }
     | Expr SUB Expr { }
     | Expr MUL Expr { }
     | Expr DIV Expr { }
     | Expr MOD Expr { }
     | Expr LES Expr { }
     | Expr LEQ Expr { }
     | Expr GRT Expr { }
     | Expr GEQ Expr { }
     | Expr EQQ Expr { }
     | Expr NEQ Expr { }
     | Expr AND Expr { }
     | Expr OR Expr { }
     | Expr IMP Expr { }
     | Expr EQV Expr { }
     | Expr QUESTION Expr COLON Expr { }
     ;
dExpr : Expr UNDERSCORE Expr { }
      ;
LocStmt : DDEL1 DDEL2 { }
        | DDEL1 SharedVarDecls SeqStmt DDEL2 { }
        ;
SeqStmt : Stmt { }
        | Stmt SeqStmt { }
        ;
Stmt : NOTHING SEMICOLON { }
     | Expr ASSIGN Expr SEMICOLON { }
     | dExpr ASSIGN Expr SEMICOLON { }
     | ASSERT DEL1 Expr DEL2 SEMICOLON { }
     | Expr SEMICOLON { }
     | IF DEL1 Expr DEL2 Stmt ELSE Stmt { }
     | IF DEL1 Expr DEL2 Stmt %prec IF { }
     | WHILE DEL1 Expr DEL2 Stmt { }
     | DO Stmt WHILE DEL1 Expr DEL2 SEMICOLON { }
     | FOR DEL1 Name ASSIGN Expr TWOPOINTS Expr DEL2 Stmt { }
     | RETURN SEMICOLON { }
     | RETURN Expr SEMICOLON { }
     | SYNC SEMICOLON { }
     | LocStmt { }
     ;
SharedVarDecls : %empty { }
               | VarDecl SharedVarDecls { }
               ;
ArgList : %empty { }
        | CType Name { }
        | CType Name COMMA ArgList { }
        ;
VarDecl : CType NameListComma SEMICOLON { }
        ;
NameListComma : NameList { }
              | NameList COMMA { }
              ;
NameList : Name { }
         | NameList COMMA Name { }
         ;
Name : ID { }
     ;
Function : FUNCTION CType Name DEL1 ArgList DEL2 LocStmt { }
         | PROCEDURE Name DEL1 ArgList DEL2 LocStmt { }
         ;
Thread : THREAD Name LocStmt { }
       ;
FunctionList : %empty { }
             | Function FunctionList { }
             ;
ThreadList : Thread { }
           | Thread ThreadList { }
           ;
MiniCFile : SharedVarDecls FunctionList ThreadList EOF { }
          ;
%%
