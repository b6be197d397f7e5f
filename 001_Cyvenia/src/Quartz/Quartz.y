/* Quartz.y: the grammar behind Parser.cs (Cyvenia.Quartz.Parser). Bison syntax; the semantic actions are the C#
   reductions array of Parser.ActionTable.cs (ParseActionTable), so the actions here stay empty and the rules stand in
   exactly the order of that array: start productions 0..3 come from %start, file rule j is production 4+j.
   Every $k an action reads with GetInput(k) stands at position k of its rule (see the number after each rule).
   The tables in src/App/ParserTables/Quartz/Parser.tables.cs are made from this file (README.md: "Quartz parse tables").
   Spellings: the keywords are listed in src/App/Configuration/Keywords.cs, the operators and brackets in Lexer.cs
   (DEL ( ), BDEL [ ], DDEL { }). */

/* all 167 tokens in the order of tagOfToken / token_to_string (tag 0 first) */
%token EOF ID BVCONST OCTCONST HEXCONST NATCONST REALCONST
%token UNDERSCORE TWOPOINTS POINT TWOCOLON COLON COMMA SEMICOLON QUESTIONMARK BDEL1 BDEL2 DDEL1 DDEL2 DEL1 DEL2
%token FIXPOINTS MU NU AX EX AY EY EXISTSPATH FORALLPATH
%token PWEAKUNTIL PWEAKBEFORE PWEAKWHEN PSTRONGUNTIL PSTRONGBEFORE PSTRONGWHEN PSTRONGNEXT PWEAKNEXT PALWAYS PEVENTUAL
%token FWEAKUNTIL FWEAKBEFORE FWEAKWHEN FSTRONGUNTIL FSTRONGBEFORE FSTRONGWHEN FNEXT FALWAYS FEVENTUAL
%token SIN COS EXP LOG SIZEOF REVERSE APPEND ADD SUB MUL DIV MOD ABS SAT DRV LES LEQ GRT GEQ EQU NEQ
%token FORALL EXISTS ANY SUM NOT AND XOR OR IMP EQV
%token ARR2BV TUP2BV NAT2BV INT2BV BV2NAT BV2INT NAT2INT NAT2REAL INT2REAL
%token TRUE FALSE TIME INSTANT INSIDE TERMINATE
%token ABSTRACT HALT AWAIT CHOOSE CASE LET IN FOR WEAK IMMED FINAL WHEN SUSPEND ABORT DURING DO WHILE LOOP
%token LPALWAYS EACH EVERY ASYNCPARAND ASYNCPAROR SYNCPARAND SYNCPAROR NOTHING PAUSE IF ELSE DEFAULT
%token CONSTRAINS CONSTRAINM CONSTRAINE CONSTRAINSM CONSTRAINSE CONSTRAINME CONSTRAINSME
%token FLOW UNTIL CONT HYBRID EMIT ASSIGN FLOWS NEXT ASSUME ASSERT WITH PRESENT ABSENT
%token PROVEE PROVEA DISPROVEE DISPROVEA
%token BOOL BV NAT INT REAL EVENT MEMORIZED INPUT OUTPUT INOUT
%token MODULE SYSTEM DRIVENBY SATISFIES OBSERVER PACKAGE IMPORT MACRO

/* statements: prefix forms ending in a statement take the longest body; else goes to the nearest if */
%nonassoc IF LOOP EACH LPALWAYS EVERY WHILE FOR CHOOSE DEFAULT DO LET
%nonassoc ELSE
%left SYNCPAROR ASYNCPAROR SYNCPARAND ASYNCPARAND
/* expressions, loosest first: binders, <-> and xor, ->, |, &, comparisons, @, + -, * / %, prefix, postfix */
%right FORALL EXISTS SUM MU NU FIXPOINTS
%right EQV XOR
%right IMP
%left OR
%left AND
%nonassoc LES LEQ GRT GEQ EQU NEQ
%left APPEND
%left ADD SUB
%left MUL DIV MOD
%right NOT FNEXT FALWAYS FEVENTUAL PALWAYS PEVENTUAL PSTRONGNEXT PWEAKNEXT EXISTSPATH FORALLPATH AX EX AY EY
%left BDEL1 DDEL1 POINT

/* next(x) = e and drv(x) = e are assignments, not the expressions next(x) / drv(x) before '=' (shift) */
%expect 2

%start QrzModule UtyExpr InterfaceList QType
%%
/* 4-17: module, package, imports, specification and driver sections, inout flows, no macros */
QrzModule : Package Imports Macros MODULE Ident DEL1 InterfaceList DEL2 Stmt Satisfies DrivenBy EOF { } ; /* 4 */
Package : %empty { }                                                   /* 5 */
        | PACKAGE PkgPath SEMICOLON { } ;                              /* 6: $2 */
PkgPath : Ident { }                                                    /* 7: $1 */
        | PkgPath POINT Ident { } ;                                    /* 8: $1 $3 */
Imports : %empty { }                                                   /* 9 */
        | IMPORT PkgPath SEMICOLON Imports { }                         /* 10: $2 $4 */
        | IMPORT PkgPath POINT MUL SEMICOLON Imports { } ;             /* 11: $2 $6 */
Satisfies : %empty { }                                                 /* 12 */
          | SATISFIES DDEL1 Observers DDEL2 { } ;                      /* 13: $3 */
DrivenBy : %empty { }                                                  /* 14 */
         | DRIVENBY DDEL1 Drivers DDEL2 { } ;                          /* 15: $3 */
FlowName : INOUT QName { } ;                                           /* 16: $2 */
Macros : %empty { }                                                    /* 17 */
       | MACRO QName DEL1 QNameList DEL2 ASSIGN UtyExpr SEMICOLON Macros { }   /* 18: $2 $4 $7 $9 */
       | MACRO QName ASSIGN UtyExpr SEMICOLON Macros { } ;             /* 19: $2 $4 $6 */
Ident : ID { } ;                                                       /* 20 */
QName : Ident { } ;                                                    /* 21 */
QNameList : QName { }                                                  /* 22 */
          | QName COMMA QNameList { } ;                                /* 23: $1 $3 */
Storage : EVENT { } | MEMORIZED { } | HYBRID { } ;                     /* 24-26 */
QType : BOOL { }                                                       /* 27 */
      | REAL { }                                                       /* 28 */
      | BV { }                                                         /* 29 */
      | BV DEL1 UtyExpr DEL2 { }                                       /* 30: $3 */
      | NAT { }                                                        /* 31 */
      | NAT DEL1 UtyExpr DEL2 { }                                      /* 32: $3 */
      | INT { }                                                        /* 33 */
      | INT DEL1 UtyExpr DEL2 { }                                      /* 34: $3 */
      | DEL1 QTypeList DEL2 { }                                        /* 35: $2 */
      | BDEL1 UtyExpr BDEL2 QType { } ;                                /* 36: $2 $4 */
QTypeList : QType COMMA QType { }                                      /* 37: $1 $3 */
          | QType COMMA QTypeList { } ;                                /* 38: $1 $3 */
FlowName : INPUT QName { }                                             /* 39: $2 */
         | OUTPUT QName { }                                            /* 40: $2 */
         | QName { } ;                                                 /* 41: $1 */
IfcFlows : FlowName { } | FlowName COMMA IfcFlows { } ;                /* 42-43 */
LocFlows : FlowName { } | FlowName COMMA LocFlows { } ;                /* 44-45 */
IfcDecl : Storage QType IfcFlows SEMICOLON { }                         /* 46: $1 $2 $3 */
        | QType IfcFlows SEMICOLON { }                                 /* 47: $1 $2 */
        | EVENT IfcFlows SEMICOLON { } ;                               /* 48: $2 */
LocDecl : Storage QType LocFlows { }                                   /* 49: $1 $2 $3 */
        | QType LocFlows { }                                           /* 50: $1 $2 */
        | EVENT LocFlows { } ;                                         /* 51: $2 */
InterfaceList : %empty { }                                             /* 52 */
              | IfcDecls { } ;                                         /* 53: $1 */
IfcDecls : IfcDecl InterfaceList { } ;                                 /* 54: $1 $2 */
FixEqs : %empty { }                                                    /* 55 */
       | MU QName ASSIGN UtyExpr SEMICOLON FixEqs { }                  /* 56: $2 $4 $6 */
       | NU QName ASSIGN UtyExpr SEMICOLON FixEqs { } ;                /* 57: $2 $4 $6 */
ExprOpt : UNDERSCORE { }                                               /* 58 */
        | UtyExpr { } ;                                                /* 59: $1 */
ExprOpts : %empty { }                                                  /* 60 */
         | ExprOpt { }                                                 /* 61: $1 */
         | ExprOpt COMMA ExprOpts { } ;                                /* 62: $1 $3 */
UtyExpr : INSTANT { }                                                  /* 63 */
        | INSIDE { }                                                   /* 64 */
        | TERMINATE { }                                                /* 65 */
        | TRUE { }                                                     /* 66 */
        | FALSE { }                                                    /* 67 */
        | BVCONST { }                                                  /* 68 */
        | OCTCONST { }                                                 /* 69 */
        | HEXCONST { }                                                 /* 70 */
        | NATCONST { }                                                 /* 71 */
        | REALCONST { }                                                /* 72 */
        | TIME { }                                                     /* 73 */
        | QName { }                                                    /* 74 */
        | UtyExpr EQV UtyExpr { }                                      /* 75 */
        | UtyExpr XOR UtyExpr { }                                      /* 76 */
        | UtyExpr IMP UtyExpr { }                                      /* 77 */
        | UtyExpr OR UtyExpr { }                                       /* 78 */
        | UtyExpr AND UtyExpr { }                                      /* 79 */
        | NOT UtyExpr { }                                              /* 80 */
        | UtyExpr LES UtyExpr { }                                      /* 81 */
        | UtyExpr LEQ UtyExpr { }                                      /* 82 */
        | UtyExpr GRT UtyExpr { }                                      /* 83 */
        | UtyExpr GEQ UtyExpr { }                                      /* 84 */
        | UtyExpr EQU UtyExpr { }                                      /* 85 */
        | UtyExpr NEQ UtyExpr { }                                      /* 86 */
        | UtyExpr SUB UtyExpr { }                                      /* 87 */
        | UtyExpr ADD UtyExpr { }                                      /* 88 */
        | UtyExpr MOD UtyExpr { }                                      /* 89 */
        | UtyExpr DIV UtyExpr { }                                      /* 90 */
        | UtyExpr MUL UtyExpr { }                                      /* 91 */
        | ADD UtyExpr %prec NOT { }                                    /* 92 */
        | SUB UtyExpr %prec NOT { }                                    /* 93 */
        | ABS DEL1 UtyExpr DEL2 { }                                    /* 94: $3 */
        | SAT BDEL1 UtyExpr BDEL2 DEL1 UtyExpr DEL2 { }                /* 95: $3 $6 */
        | DRV DEL1 UtyExpr DEL2 { }                                    /* 96: $3 */
        | ABSENT DEL1 UtyExpr DEL2 { }                                 /* 97: $3 */
        | PRESENT DEL1 UtyExpr DEL2 { }                                /* 98: $3 */
        | CONT DEL1 UtyExpr DEL2 { }                                   /* 99: $3 */
        | UtyExpr DDEL1 UtyExpr DDEL2 { }                              /* 100: $1 $3 bit of a bitvector */
        | UtyExpr APPEND UtyExpr { }                                   /* 101 */
        | UtyExpr DDEL1 UtyExpr COLON UtyExpr DDEL2 { }                /* 102: $1 $3 $5 */
        | UtyExpr DDEL1 UtyExpr COLON DDEL2 { }                        /* 103: $1 $3 */
        | UtyExpr DDEL1 COLON UtyExpr DDEL2 { }                        /* 104: $1 $4 */
        | REVERSE DEL1 UtyExpr DEL2 { }                                /* 105: $3 */
        | DDEL1 UtyExpr COMMA UtyExpr DDEL2 { }                        /* 106: $2 $4 */
        | UtyExpr BDEL1 UtyExpr BDEL2 { }                              /* 107: $1 $3 array access */
        | BDEL1 ExprOpt COMMA ExprOpts BDEL2 { }                       /* 108: $2 $4 */
        | UtyExpr POINT UtyExpr { }                                    /* 109: $1 $3 tuple access */
        | DEL1 ExprOpt COMMA ExprOpts DEL2 { }                         /* 110: $2 $4 */
        | DEL1 UtyExpr QUESTIONMARK UtyExpr COLON UtyExpr DEL2 { }     /* 111: $2 $4 $6 */
        | QName DEL1 ExprOpts DEL2 { }                                 /* 112: $1 $3 */
        | NEXT DEL1 UtyExpr DEL2 { }                                   /* 113: $3 */
        | NAT2BV DEL1 UtyExpr COMMA UtyExpr DEL2 { }                   /* 114: $3 $5 */
        | INT2BV DEL1 UtyExpr COMMA UtyExpr DEL2 { }                   /* 115: $3 $5 */
        | ARR2BV DEL1 QName DEL2 { }                                   /* 116: $3 */
        | TUP2BV DEL1 UtyExpr DEL2 { }                                 /* 117 */
        | BV2NAT DEL1 UtyExpr DEL2 { }                                 /* 118 */
        | BV2INT DEL1 UtyExpr DEL2 { }                                 /* 119 */
        | NAT2INT DEL1 UtyExpr DEL2 { }                                /* 120 */
        | NAT2REAL DEL1 UtyExpr DEL2 { }                               /* 121 */
        | INT2REAL DEL1 UtyExpr DEL2 { }                               /* 122 */
        | SIN DEL1 UtyExpr DEL2 { }                                    /* 123 */
        | COS DEL1 UtyExpr DEL2 { }                                    /* 124 */
        | LOG DEL1 UtyExpr DEL2 { }                                    /* 125 */
        | EXP DEL1 UtyExpr COMMA UtyExpr DEL2 { }                      /* 126: $3 $5 */
        | SIZEOF DEL1 UtyExpr DEL2 { }                                 /* 127: $3 */
        | FORALL Gen UtyExpr %prec FORALL { }                          /* 128: $2 $3 */
        | EXISTS Gen UtyExpr %prec FORALL { }                          /* 129: $2 $3 */
        | SUM Gen UtyExpr %prec FORALL { }                             /* 130: $2 $3 */
        | BDEL1 UtyExpr FSTRONGUNTIL UtyExpr BDEL2 { }                 /* 131: $2 $4 */
        | BDEL1 UtyExpr FSTRONGBEFORE UtyExpr BDEL2 { }                /* 132 */
        | BDEL1 UtyExpr FSTRONGWHEN UtyExpr BDEL2 { }                  /* 133 */
        | BDEL1 UtyExpr FWEAKUNTIL UtyExpr BDEL2 { }                   /* 134 */
        | BDEL1 UtyExpr FWEAKBEFORE UtyExpr BDEL2 { }                  /* 135 */
        | BDEL1 UtyExpr FWEAKWHEN UtyExpr BDEL2 { }                    /* 136 */
        | BDEL1 UtyExpr PSTRONGUNTIL UtyExpr BDEL2 { }                 /* 137 */
        | BDEL1 UtyExpr PSTRONGBEFORE UtyExpr BDEL2 { }                /* 138 */
        | BDEL1 UtyExpr PSTRONGWHEN UtyExpr BDEL2 { }                  /* 139 */
        | BDEL1 UtyExpr PWEAKUNTIL UtyExpr BDEL2 { }                   /* 140 */
        | BDEL1 UtyExpr PWEAKBEFORE UtyExpr BDEL2 { }                  /* 141 */
        | BDEL1 UtyExpr PWEAKWHEN UtyExpr BDEL2 { }                    /* 142 */
        | FNEXT UtyExpr { }                                            /* 143: $2 */
        | FALWAYS UtyExpr { }                                          /* 144 */
        | FEVENTUAL UtyExpr { }                                        /* 145 */
        | PALWAYS UtyExpr { }                                          /* 146 */
        | PEVENTUAL UtyExpr { }                                        /* 147 */
        | PSTRONGNEXT UtyExpr { }                                      /* 148 */
        | PWEAKNEXT UtyExpr { }                                        /* 149 */
        | EXISTSPATH UtyExpr { }                                       /* 150 */
        | FORALLPATH UtyExpr { }                                       /* 151 */
        | AX UtyExpr { }                                               /* 152 */
        | EX UtyExpr { }                                               /* 153 */
        | AY UtyExpr { }                                               /* 154 */
        | EY UtyExpr { }                                               /* 155 */
        | MU QName POINT UtyExpr %prec MU { }                          /* 156: $2 $4 */
        | NU QName POINT UtyExpr %prec MU { }                          /* 157: $2 $4 */
        | MU QName COLON QType POINT UtyExpr %prec MU { }              /* 158: $2 $6 */
        | NU QName COLON QType POINT UtyExpr %prec MU { }              /* 159: $2 $6 */
        | FIXPOINTS FixEqs IN UtyExpr %prec FIXPOINTS { }              /* 160: $2 $4 */
        | FORALL QName COLON QType POINT UtyExpr %prec FORALL { }      /* 161: $2 $4 $6 */
        | EXISTS QName COLON QType POINT UtyExpr %prec FORALL { }      /* 162: $2 $4 $6 */
        | DEL1 UtyExpr DEL2 { } ;                                      /* 163: $2 */
Action : EMIT DEL1 UtyExpr DEL2 { }                                    /* 164: $3 */
       | EMIT NEXT DEL1 UtyExpr DEL2 { }                               /* 165: $4 */
       | UtyExpr ASSIGN UtyExpr { }                                    /* 166: $1 $3 */
       | NEXT DEL1 UtyExpr DEL2 ASSIGN UtyExpr { }                     /* 167: $3 $6 */
       | ASSUME DEL1 UtyExpr DEL2 { }                                  /* 168: $3 */
       | ASSERT DEL1 UtyExpr DEL2 { }                                  /* 169: $3 */
       | QName COLON ASSUME DEL1 UtyExpr DEL2 { }                      /* 170: $1 $5 */
       | QName COLON ASSERT DEL1 UtyExpr DEL2 { }                      /* 171: $1 $5 */
       | UtyExpr FLOWS UtyExpr { }                                     /* 172: $1 $3 */
       | DRV DEL1 UtyExpr DEL2 ASSIGN UtyExpr { }                      /* 173: $3 $6 */
       | CONSTRAINS DEL1 UtyExpr DEL2 { }                              /* 174: $3 */
       | CONSTRAINM DEL1 UtyExpr DEL2 { }                              /* 175 */
       | CONSTRAINE DEL1 UtyExpr DEL2 { }                              /* 176 */
       | CONSTRAINSM DEL1 UtyExpr DEL2 { }                             /* 177 */
       | CONSTRAINSE DEL1 UtyExpr DEL2 { }                             /* 178 */
       | CONSTRAINME DEL1 UtyExpr DEL2 { }                             /* 179 */
       | CONSTRAINSME DEL1 UtyExpr DEL2 { }                            /* 180 */
       | QName COLON CONSTRAINS DEL1 UtyExpr DEL2 { }                  /* 181: $1 $5 */
       | QName COLON CONSTRAINM DEL1 UtyExpr DEL2 { }                  /* 182 */
       | QName COLON CONSTRAINE DEL1 UtyExpr DEL2 { }                  /* 183 */
       | QName COLON CONSTRAINSM DEL1 UtyExpr DEL2 { }                 /* 184 */
       | QName COLON CONSTRAINSE DEL1 UtyExpr DEL2 { }                 /* 185 */
       | QName COLON CONSTRAINME DEL1 UtyExpr DEL2 { }                 /* 186 */
       | QName COLON CONSTRAINSME DEL1 UtyExpr DEL2 { } ;              /* 187 */
Actions : %empty { }                                                   /* 188 */
        | Action SEMICOLON Actions { } ;                               /* 189: $1 $3 */
Cases : %empty { }                                                     /* 190 */
      | CaseCond DO Basic Cases { } ;                                  /* 191: $1 $3 $4 */
Cond : DEL1 UtyExpr DEL2 { } ;                                         /* 192: $2 */
CaseCond : UtyExpr { } ;                                               /* 193: $1 */
Gen : DEL1 QName ASSIGN UtyExpr TWOPOINTS UtyExpr DEL2 { } ;           /* 194: $2 $4 $6 */
Stmt : LocDecl SEMICOLON Stmt { }                                      /* 195: $1 $3 */
     | Seq { } ;                                                       /* 196: $1 */
Seq : Basic { }                                                        /* 197: $1 */
    | Basic Stmt { } ;                                                 /* 198: $1 $2 */
Basic : NOTHING SEMICOLON { }                                          /* 199 */
      | Action SEMICOLON { }                                           /* 200: $1 */
      | QName COLON PAUSE SEMICOLON { }                                /* 201: $1 */
      | PAUSE SEMICOLON { }                                            /* 202 */
      | QName COLON HALT SEMICOLON { }                                 /* 203: $1 */
      | HALT SEMICOLON { }                                             /* 204 */
      | QName COLON QName DEL1 ExprOpts DEL2 SEMICOLON { }             /* 205: $1 $3 $5 */
      | QName DEL1 ExprOpts DEL2 SEMICOLON { }                         /* 206: $1 $3 */
      | QName COLON AWAIT UtyExpr SEMICOLON { }                        /* 207: $1 $4 */
      | AWAIT UtyExpr SEMICOLON { }                                    /* 208: $2 */
      | QName COLON AWAIT IMMED UtyExpr SEMICOLON { }                  /* 209: $1 $5 */
      | AWAIT IMMED UtyExpr SEMICOLON { }                              /* 210: $3 */
      | QName COLON WEAK IMMED SUSPEND Basic WHEN UtyExpr SEMICOLON { }    /* 211: $1 $6 $8 */
      | WEAK IMMED SUSPEND Basic WHEN UtyExpr SEMICOLON { }            /* 212: $4 $6 */
      | WEAK SUSPEND Basic WHEN UtyExpr SEMICOLON { }                  /* 213: $3 $5 */
      | QName COLON IMMED SUSPEND Basic WHEN UtyExpr SEMICOLON { }     /* 214: $1 $5 $7 */
      | IMMED SUSPEND Basic WHEN UtyExpr SEMICOLON { }                 /* 215: $3 $5 */
      | SUSPEND Basic WHEN UtyExpr SEMICOLON { }                       /* 216: $2 $4 */
      | WEAK IMMED ABORT Basic WHEN UtyExpr SEMICOLON { }              /* 217: $4 $6 */
      | WEAK ABORT Basic WHEN UtyExpr SEMICOLON { }                    /* 218: $3 $5 */
      | IMMED ABORT Basic WHEN UtyExpr SEMICOLON { }                   /* 219: $3 $5 */
      | ABORT Basic WHEN UtyExpr SEMICOLON { }                         /* 220: $2 $4 */
      | DURING Basic DO Basic { }                                      /* 221: $2 $4 */
      | IMMED DURING Basic DO Basic { }                                /* 222: $3 $5 */
      | FINAL DURING Basic DO Basic { }                                /* 223: $3 $5 */
      | IMMED FINAL DURING Basic DO Basic { }                          /* 224: $4 $6 */
      | DO Basic WHILE Cond SEMICOLON { }                              /* 225: $2 $4 */
      | WHILE Cond Basic { }                                           /* 226: $2 $3 */
      | LOOP Basic { }                                                 /* 227: $2 */
      | QName COLON EACH Cond Basic { }                                /* 228: $1 $4 $5 */
      | EACH Cond Basic { }                                            /* 229: $2 $3 */
      | QName COLON LPALWAYS Basic { }                                 /* 230: $1 $4 */
      | LPALWAYS Basic { }                                             /* 231: $2 */
      | QName COLON IMMED LPALWAYS Basic { }                           /* 232: $1 $5 */
      | IMMED LPALWAYS Basic { }                                       /* 233: $3 */
      | QName COLON QName COLON EVERY Cond Basic { }                   /* 234: $1 $3 $6 $7 */
      | EVERY Cond Basic { }                                           /* 235: $2 $3 */
      | IF Cond Basic %prec IF { }                                     /* 236: $2 $3 */
      | IF Cond Basic ELSE Basic { }                                   /* 237: $2 $3 $5 */
      | CASE Cases DEFAULT Basic { }                                   /* 238: $2 $4 */
      | CHOOSE Basic ELSE Basic { }                                    /* 239: $2 $4 */
      | QName COLON QName COLON FLOW DDEL1 Actions DDEL2 UNTIL UtyExpr SEMICOLON { }   /* 240: $1 $3 $7 $10 */
      | QName COLON FLOW DDEL1 Actions DDEL2 { }                       /* 241: $1 $5 */
      | FLOW DDEL1 Actions DDEL2 UNTIL UtyExpr SEMICOLON { }           /* 242: $3 $6 */
      | FLOW DDEL1 Actions DDEL2 { }                                   /* 243: $3 */
      | FOR Gen Basic %prec FOR { }                                    /* 244: $2 $3 */
      | FOR Gen SYNCPAROR DO Basic { }                                 /* 245: $2 $5 */
      | FOR Gen SYNCPARAND DO Basic { }                                /* 246 */
      | FOR Gen ASYNCPAROR DO Basic { }                                /* 247 */
      | FOR Gen ASYNCPARAND DO Basic { }                               /* 248 */
      | FOR Gen OR DO Basic { }                                        /* 249 */
      | FOR Gen AND DO Basic { }                                       /* 250 */
      | CHOOSE Gen Basic %prec CHOOSE { }                              /* 251: $2 $3 */
      | QName COLON QName COLON FLOW Gen DDEL1 Actions DDEL2 UNTIL UtyExpr SEMICOLON { }   /* 252: $1 $3 $6 $8 $11 */
      | QName COLON FLOW Gen DDEL1 Actions DDEL2 { }                   /* 253: $1 $4 $6 */
      | FLOW Gen DDEL1 Actions DDEL2 UNTIL UtyExpr SEMICOLON { }       /* 254: $2 $4 $7 */
      | FLOW Gen DDEL1 Actions DDEL2 { }                               /* 255: $2 $4 */
      | LET DEL1 QName ASSIGN UtyExpr DEL2 Basic %prec LET { }         /* 256: $3 $5 $7 */
      | Basic SYNCPAROR Basic { }                                      /* 257: $1 $3 */
      | Basic ASYNCPAROR Basic { }                                     /* 258 */
      | Basic OR Basic { }                                             /* 259 interleaving */
      | Basic SYNCPARAND Basic { }                                     /* 260 */
      | Basic ASYNCPARAND Basic { }                                    /* 261 */
      | Basic AND Basic { }                                            /* 262 interleaving */
      | DDEL1 Stmt DDEL2 { } ;                                         /* 263: $2 */
VerifTask : COLON PROVEE { } | COLON PROVEA { } | COLON DISPROVEE { } | COLON DISPROVEA { } ;   /* 264-267 */
Assumes : BDEL1 QNameList BDEL2 { } ;                                  /* 268: $2 */
Requires : %empty { }                                                  /* 269 */
         | DRIVENBY COLON QNameList { } ;                              /* 270: $3 */
Goals : QName COLON ASSUME UtyExpr SEMICOLON { }                       /* 271: $1 $4 */
      | QName COLON ASSUME UtyExpr SEMICOLON Goals { }                 /* 272: $1 $4 $6 */
      | QName VerifTask Assumes COLON ASSERT UtyExpr Requires SEMICOLON { }        /* 273: $1 $2 $3 $6 $7 */
      | QName VerifTask Assumes COLON ASSERT UtyExpr Requires SEMICOLON Goals { }  /* 274: ... $9 */
      | QName Assumes COLON ASSERT UtyExpr Requires SEMICOLON { }      /* 275: $1 $2 $5 $6 */
      | QName Assumes COLON ASSERT UtyExpr Requires SEMICOLON Goals { }            /* 276: ... $8 */
      | QName VerifTask COLON ASSERT UtyExpr Requires SEMICOLON { }    /* 277: $1 $2 $5 $6 */
      | QName VerifTask COLON ASSERT UtyExpr Requires SEMICOLON Goals { }          /* 278: ... $8 */
      | QName COLON ASSERT UtyExpr Requires SEMICOLON { }              /* 279: $1 $4 $5 */
      | QName COLON ASSERT UtyExpr Requires SEMICOLON Goals { } ;      /* 280: ... $7 */
ObsName : Ident { } | %empty { } ;                                     /* 281-282 */
DrvName : Ident { } | %empty { } ;                                     /* 283-284 */
Observers : %empty { }                                                 /* 285 */
          | OBSERVER ObsName DDEL1 MODULE DEL1 InterfaceList DEL2 DDEL1 Stmt DDEL2 Goals DDEL2 Observers { }  /* 286: $2 $6 $9 $11 $13 */
          | OBSERVER ObsName DDEL1 MODULE DEL1 InterfaceList DEL2 DDEL1 Stmt DDEL2 DDEL2 Observers { }        /* 287: $2 $6 $9 $12 */
          | OBSERVER ObsName DDEL1 Goals DDEL2 Observers { } ;         /* 288: $2 $4 $6 */
Drivers : %empty { }                                                   /* 289 */
        | SYSTEM DrvName DDEL1 Stmt DDEL2 Drivers { } ;                /* 290: $2 $4 $6 */
%%
