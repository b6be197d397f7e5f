// The token union of the Quartz parser (Parser.token), written for Parser.cs (token_to_string,
// _fsyacc_dataOfToken) and the tables of src/App/ParserTables/Quartz: the tags are the order of token_to_string and of the
// %token list of Quartz.y. ID, BVCONST, OCTCONST, HEXCONST, NATCONST and REALCONST carry their lexeme.
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using Microsoft.FSharp.Core;

namespace Cyvenia.Quartz
{
  public static partial class Parser
  {
    /// <summary>
    /// The line (1 for the first) of the token the lexer read last; every statement node takes it as its line.
    /// Lexer.token sets it, the parse functions of Compiler set it back to 1.
    /// </summary>
    public static int ParsedLineNo
    {
      // The getter reads the static field of App.ParserTables.Quartz.Parser, so this property and
      // that field are one value: the lexer and the table code see the same line number whichever
      // name they use, and it is shared by every parse in the process.
      get { return App.ParserTables.Quartz.Parser.ParsedLineNo; }
      // Writes go to that same static field, so a reset to 1 through this property is seen at once
      // by the code that reads App.ParserTables.Quartz.Parser.ParsedLineNo, and the reverse.
      set { App.ParserTables.Quartz.Parser.ParsedLineNo = value; }
    }

    /// <summary>
    /// Maps a token to its terminal tag: the tag of its union case, which is its place in token_to_string and
    /// in the %token list of Quartz.y that the tables were made from.
    /// </summary>
    public static int tagOfToken(token t)
    {
      // The tag is the number the case has in Tags, so EOF maps to 0, ID to 1 and MACRO to 166;
      // the tables look terminals up by this number, so changing a constant in Tags without
      // remaking the tables would make the parser read a different terminal.
      return t.Tag;
    }

    /// <summary>
    /// Reports a parse failure on Console.Out: the token and the line and column range where it stands. It
    /// throws nothing; the table interpreter that calls it ends the parse with an exception.
    /// </summary>
    internal static void my_parse_error<T>(FSharp.Text.Parsing.ParseErrorContext<T> ctx)
    {
      // ResultRange is a pair of lexing positions, the start and the end of the text the parse
      // state holds as its current range; both ends are printed below as a line and a column.
      Tuple<FSharp.Text.Lexing.Position, FSharp.Text.Lexing.Position> x = ctx.ParseState.ResultRange;
      // Item1 is the start position of the range and Item2, taken next, is its end.
      var x1 = x.Item1;
      var x2 = x.Item2;
      // The format has one hole, %O, which prints its argument through its ToString, so how the
      // current token reads depends on ToString of the option and of the token within it.
      PrintfFormat<FSharpFunc<FSharpOption<T>, Unit>, TextWriter, Unit, Unit> tokenFormat = new PrintfFormat<FSharpFunc<FSharpOption<T>, Unit>, TextWriter, Unit, Unit, FSharpOption<T>>("parse error at token %O \n");
      // PrintFormatToTextWriter returns a function that takes the value for the hole; invoking it
      // with ctx.CurrentToken writes the whole first line to Console.Out, ended by the newline in
      // the format.
      PrintfModule.PrintFormatToTextWriter<FSharpFunc<FSharpOption<T>, Unit>>(Console.Out, tokenFormat).Invoke(ctx.CurrentToken);
      // This format has two %d holes, so its printer is curried: a function from the line number
      // to a function from the column to Unit.
      PrintfFormat<FSharpFunc<int, FSharpFunc<int, Unit>>, TextWriter, Unit, Unit> rangeFormat = new PrintfFormat<FSharpFunc<int, FSharpFunc<int, Unit>>, TextWriter, Unit, Unit, Tuple<int, int>>(" between line %d, column %d\n");
      FSharpFunc<int, FSharpFunc<int, Unit>> printer = PrintfModule.PrintFormatToTextWriter<FSharpFunc<int, FSharpFunc<int, Unit>>>(Console.Out, rangeFormat);
      // InvokeFast passes both ints in one call. The column is pos_cnum minus pos_bol, the offset
      // of the position less the offset where its line begins, so it counts from 0: a token at
      // offset 127 on a line starting at offset 120 is in column 7.
      FSharpFunc<int, int>.InvokeFast<Unit>(printer, x1.pos_lnum, x1.pos_cnum - x1.pos_bol);
      // The same two variables are reused with a second format for the end of the range, so the
      // output shows the start and the end on two separate lines.
      rangeFormat = new PrintfFormat<FSharpFunc<int, FSharpFunc<int, Unit>>, TextWriter, Unit, Unit, Tuple<int, int>>("     and line %d, column %d\n");
      printer = PrintfModule.PrintFormatToTextWriter<FSharpFunc<int, FSharpFunc<int, Unit>>>(Console.Out, rangeFormat);
      // The end column is worked out the same way as the start; when the whole range lies on one
      // line, both printed lines show the same line number.
      FSharpFunc<int, int>.InvokeFast<Unit>(printer, x2.pos_lnum, x2.pos_cnum - x2.pos_bol);
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public partial class token : IEquatable<token>, IStructuralEquatable, IComparable<token>, IComparable, IStructuralComparable
    {
      /// <summary>
      /// Tags holds one constant for each union case, numbered 0 to 166 in the order they are
      /// declared; each number is also the value passed to new token for that case and the index in
      /// its CompilationMapping attribute, and all three must stay equal.
      /// </summary>
      public static class Tags
      {
        /// <summary>
        /// EOF is tag 0, so CompareTo, which orders by tag first, sorts it before every other
        /// token.
        /// </summary>
        public const int EOF = 0;
        /// <summary>
        /// Tags 1 to 6 are the only cases that carry a string; CompareTo, Equals, GetHashCode and
        /// ToString each switch on exactly these six numbers, so a new case with data needs a
        /// branch in all four.
        /// </summary>
        public const int ID = 1;
        public const int BVCONST = 2;
        public const int OCTCONST = 3;
        public const int HEXCONST = 4;
        public const int NATCONST = 5;
        public const int REALCONST = 6;
        /// <summary>
        /// From UNDERSCORE at 7 on, no case carries data, so two tokens with any of these tags are
        /// equal exactly when their tags are.
        /// </summary>
        public const int UNDERSCORE = 7;
        public const int TWOPOINTS = 8;
        public const int POINT = 9;
        public const int TWOCOLON = 10;
        public const int COLON = 11;
        public const int COMMA = 12;
        public const int SEMICOLON = 13;
        public const int QUESTIONMARK = 14;
        /// <summary>
        /// BDEL1 to DEL2 take tags 15 to 20; each of the six is its own case, so the two tokens of
        /// a pair are unequal and compare by tag, 15 before 16.
        /// </summary>
        public const int BDEL1 = 15;
        public const int BDEL2 = 16;
        public const int DDEL1 = 17;
        public const int DDEL2 = 18;
        public const int DEL1 = 19;
        public const int DEL2 = 20;
        public const int FIXPOINTS = 21;
        public const int MU = 22;
        public const int NU = 23;
        public const int AX = 24;
        public const int EX = 25;
        public const int AY = 26;
        public const int EY = 27;
        public const int EXISTSPATH = 28;
        public const int FORALLPATH = 29;
        /// <summary>
        /// The tags run without gaps from 0 to 166, 167 cases in all: each constant is the one
        /// before it plus one.
        /// </summary>
        public const int PWEAKUNTIL = 30;
        public const int PWEAKBEFORE = 31;
        public const int PWEAKWHEN = 32;
        public const int PSTRONGUNTIL = 33;
        public const int PSTRONGBEFORE = 34;
        public const int PSTRONGWHEN = 35;
        public const int PSTRONGNEXT = 36;
        public const int PWEAKNEXT = 37;
        public const int PALWAYS = 38;
        public const int PEVENTUAL = 39;
        public const int FWEAKUNTIL = 40;
        public const int FWEAKBEFORE = 41;
        public const int FWEAKWHEN = 42;
        public const int FSTRONGUNTIL = 43;
        public const int FSTRONGBEFORE = 44;
        public const int FSTRONGWHEN = 45;
        public const int FNEXT = 46;
        public const int FALWAYS = 47;
        public const int FEVENTUAL = 48;
        public const int SIN = 49;
        public const int COS = 50;
        public const int EXP = 51;
        public const int LOG = 52;
        public const int SIZEOF = 53;
        public const int REVERSE = 54;
        public const int APPEND = 55;
        /// <summary>
        /// Because CompareTo orders first by tag, ADD (56) sorts before SUB (57) and MUL (58); this
        /// order follows the declaration order here and nothing else.
        /// </summary>
        public const int ADD = 56;
        public const int SUB = 57;
        public const int MUL = 58;
        public const int DIV = 59;
        public const int MOD = 60;
        public const int ABS = 61;
        public const int SAT = 62;
        public const int DRV = 63;
        public const int LES = 64;
        public const int LEQ = 65;
        public const int GRT = 66;
        public const int GEQ = 67;
        public const int EQU = 68;
        public const int NEQ = 69;
        public const int FORALL = 70;
        public const int EXISTS = 71;
        public const int ANY = 72;
        public const int SUM = 73;
        public const int NOT = 74;
        public const int AND = 75;
        public const int XOR = 76;
        public const int OR = 77;
        public const int IMP = 78;
        public const int EQV = 79;
        public const int ARR2BV = 80;
        public const int TUP2BV = 81;
        public const int NAT2BV = 82;
        public const int INT2BV = 83;
        public const int BV2NAT = 84;
        public const int BV2INT = 85;
        public const int NAT2INT = 86;
        public const int NAT2REAL = 87;
        public const int INT2REAL = 88;
        /// <summary>
        /// TRUE (89) and FALSE (90) are separate cases without data, so a boolean literal is told
        /// apart by its tag alone, not by any text.
        /// </summary>
        public const int TRUE = 89;
        public const int FALSE = 90;
        public const int TIME = 91;
        public const int INSTANT = 92;
        public const int INSIDE = 93;
        public const int TERMINATE = 94;
        public const int ABSTRACT = 95;
        public const int HALT = 96;
        public const int AWAIT = 97;
        public const int CHOOSE = 98;
        public const int CASE = 99;
        public const int LET = 100;
        public const int IN = 101;
        public const int FOR = 102;
        public const int WEAK = 103;
        public const int IMMED = 104;
        public const int FINAL = 105;
        public const int WHEN = 106;
        public const int SUSPEND = 107;
        public const int ABORT = 108;
        public const int DURING = 109;
        public const int DO = 110;
        public const int WHILE = 111;
        public const int LOOP = 112;
        public const int LPALWAYS = 113;
        public const int EACH = 114;
        public const int EVERY = 115;
        public const int ASYNCPARAND = 116;
        public const int ASYNCPAROR = 117;
        public const int SYNCPARAND = 118;
        public const int SYNCPAROR = 119;
        public const int NOTHING = 120;
        public const int PAUSE = 121;
        public const int IF = 122;
        public const int ELSE = 123;
        public const int DEFAULT = 124;
        public const int CONSTRAINS = 125;
        public const int CONSTRAINM = 126;
        public const int CONSTRAINE = 127;
        public const int CONSTRAINSM = 128;
        public const int CONSTRAINSE = 129;
        public const int CONSTRAINME = 130;
        public const int CONSTRAINSME = 131;
        public const int FLOW = 132;
        public const int UNTIL = 133;
        public const int CONT = 134;
        public const int HYBRID = 135;
        public const int EMIT = 136;
        public const int ASSIGN = 137;
        public const int FLOWS = 138;
        public const int NEXT = 139;
        public const int ASSUME = 140;
        public const int ASSERT = 141;
        public const int WITH = 142;
        public const int PRESENT = 143;
        public const int ABSENT = 144;
        public const int PROVEE = 145;
        public const int PROVEA = 146;
        public const int DISPROVEE = 147;
        public const int DISPROVEA = 148;
        public const int BOOL = 149;
        public const int BV = 150;
        public const int NAT = 151;
        public const int INT = 152;
        public const int REAL = 153;
        public const int EVENT = 154;
        public const int MEMORIZED = 155;
        public const int INPUT = 156;
        public const int OUTPUT = 157;
        public const int INOUT = 158;
        public const int MODULE = 159;
        public const int SYSTEM = 160;
        public const int DRIVENBY = 161;
        public const int SATISFIES = 162;
        public const int OBSERVER = 163;
        public const int PACKAGE = 164;
        public const int IMPORT = 165;
        /// <summary>
        /// MACRO is the last case, 166, the highest tag any token can have.
        /// </summary>
        public const int MACRO = 166;
      }

      /// <summary>
      /// The tag is the only state of a case without data; the attribute hides the raw field in the
      /// debugger, where the Tag property shows the same number.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly int _tag;

      /// <summary>
      /// The constructor only stores the tag and is internal, so code outside the assembly gets
      /// tokens from the New functions and the shared instances; the six data cases reach it
      /// through base with their own number.
      /// </summary>
      internal token(int _tag)
      {
        // The field is readonly, so a token's tag is fixed at construction and its Is tests never
        // change their answer.
        this._tag = _tag;
      }

      /// <summary>
      /// Tag reads the stored number; it is what tagOfToken returns and what every switch in this
      /// class branches on.
      /// </summary>
      public int Tag => _tag;

      /// <summary>
      /// Each case without data has one shared instance made once when the class is first used; the
      /// property beside it hands out that same object every time, so no token of these cases is
      /// allocated per use.
      /// </summary>
      internal static readonly token _unique_EOF = new token(0);
      [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
      public static token EOF => _unique_EOF;
      /// <summary>
      /// The Is tests compare the stored tag, not the runtime type, so they hold alike for the
      /// shared instances and the data subclasses.
      /// </summary>
      public bool IsEOF => _tag == 0;
      [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
      public static token NewID(string item) => new ID(item);
      public bool IsID => _tag == 1;
      [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
      public static token NewBVCONST(string item) => new BVCONST(item);
      public bool IsBVCONST => _tag == 2;
      [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
      public static token NewOCTCONST(string item) => new OCTCONST(item);
      public bool IsOCTCONST => _tag == 3;
      [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
      public static token NewHEXCONST(string item) => new HEXCONST(item);
      public bool IsHEXCONST => _tag == 4;
      [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
      public static token NewNATCONST(string item) => new NATCONST(item);
      public bool IsNATCONST => _tag == 5;
      [CompilationMapping(SourceConstructFlags.UnionCase, 6)]
      public static token NewREALCONST(string item) => new REALCONST(item);
      public bool IsREALCONST => _tag == 6;
      /// <summary>
      /// UNDERSCORE opens the run of shared cases; from here to MACRO each case follows one
      /// three-line pattern: a static instance built with its tag, a property returning it, and an
      /// Is test on that tag.
      /// </summary>
      internal static readonly token _unique_UNDERSCORE = new token(7);
      [CompilationMapping(SourceConstructFlags.UnionCase, 7)]
      public static token UNDERSCORE => _unique_UNDERSCORE;
      public bool IsUNDERSCORE => _tag == 7;
      internal static readonly token _unique_TWOPOINTS = new token(8);
      [CompilationMapping(SourceConstructFlags.UnionCase, 8)]
      public static token TWOPOINTS => _unique_TWOPOINTS;
      public bool IsTWOPOINTS => _tag == 8;
      internal static readonly token _unique_POINT = new token(9);
      [CompilationMapping(SourceConstructFlags.UnionCase, 9)]
      public static token POINT => _unique_POINT;
      public bool IsPOINT => _tag == 9;
      internal static readonly token _unique_TWOCOLON = new token(10);
      [CompilationMapping(SourceConstructFlags.UnionCase, 10)]
      public static token TWOCOLON => _unique_TWOCOLON;
      public bool IsTWOCOLON => _tag == 10;
      internal static readonly token _unique_COLON = new token(11);
      [CompilationMapping(SourceConstructFlags.UnionCase, 11)]
      public static token COLON => _unique_COLON;
      public bool IsCOLON => _tag == 11;
      internal static readonly token _unique_COMMA = new token(12);
      [CompilationMapping(SourceConstructFlags.UnionCase, 12)]
      public static token COMMA => _unique_COMMA;
      public bool IsCOMMA => _tag == 12;
      internal static readonly token _unique_SEMICOLON = new token(13);
      [CompilationMapping(SourceConstructFlags.UnionCase, 13)]
      public static token SEMICOLON => _unique_SEMICOLON;
      public bool IsSEMICOLON => _tag == 13;
      internal static readonly token _unique_QUESTIONMARK = new token(14);
      [CompilationMapping(SourceConstructFlags.UnionCase, 14)]
      public static token QUESTIONMARK => _unique_QUESTIONMARK;
      public bool IsQUESTIONMARK => _tag == 14;
      /// <summary>
      /// BDEL1 is built with 15, the same number as its Tags constant and its CompilationMapping
      /// index; IsBDEL1 is true for this instance only because the three agree.
      /// </summary>
      internal static readonly token _unique_BDEL1 = new token(15);
      [CompilationMapping(SourceConstructFlags.UnionCase, 15)]
      public static token BDEL1 => _unique_BDEL1;
      public bool IsBDEL1 => _tag == 15;
      internal static readonly token _unique_BDEL2 = new token(16);
      [CompilationMapping(SourceConstructFlags.UnionCase, 16)]
      public static token BDEL2 => _unique_BDEL2;
      public bool IsBDEL2 => _tag == 16;
      internal static readonly token _unique_DDEL1 = new token(17);
      [CompilationMapping(SourceConstructFlags.UnionCase, 17)]
      public static token DDEL1 => _unique_DDEL1;
      public bool IsDDEL1 => _tag == 17;
      internal static readonly token _unique_DDEL2 = new token(18);
      [CompilationMapping(SourceConstructFlags.UnionCase, 18)]
      public static token DDEL2 => _unique_DDEL2;
      public bool IsDDEL2 => _tag == 18;
      internal static readonly token _unique_DEL1 = new token(19);
      [CompilationMapping(SourceConstructFlags.UnionCase, 19)]
      public static token DEL1 => _unique_DEL1;
      public bool IsDEL1 => _tag == 19;
      internal static readonly token _unique_DEL2 = new token(20);
      [CompilationMapping(SourceConstructFlags.UnionCase, 20)]
      public static token DEL2 => _unique_DEL2;
      public bool IsDEL2 => _tag == 20;
      internal static readonly token _unique_FIXPOINTS = new token(21);
      [CompilationMapping(SourceConstructFlags.UnionCase, 21)]
      public static token FIXPOINTS => _unique_FIXPOINTS;
      public bool IsFIXPOINTS => _tag == 21;
      internal static readonly token _unique_MU = new token(22);
      [CompilationMapping(SourceConstructFlags.UnionCase, 22)]
      public static token MU => _unique_MU;
      public bool IsMU => _tag == 22;
      internal static readonly token _unique_NU = new token(23);
      [CompilationMapping(SourceConstructFlags.UnionCase, 23)]
      public static token NU => _unique_NU;
      public bool IsNU => _tag == 23;
      /// <summary>
      /// AX shows the agreement the whole run depends on: 24 is given to new token, to
      /// CompilationMapping and in Tags; if the constructor got another number, IsAX would be false
      /// for the AX instance itself.
      /// </summary>
      internal static readonly token _unique_AX = new token(24);
      [CompilationMapping(SourceConstructFlags.UnionCase, 24)]
      public static token AX => _unique_AX;
      public bool IsAX => _tag == 24;
      internal static readonly token _unique_EX = new token(25);
      [CompilationMapping(SourceConstructFlags.UnionCase, 25)]
      public static token EX => _unique_EX;
      public bool IsEX => _tag == 25;
      internal static readonly token _unique_AY = new token(26);
      [CompilationMapping(SourceConstructFlags.UnionCase, 26)]
      public static token AY => _unique_AY;
      public bool IsAY => _tag == 26;
      internal static readonly token _unique_EY = new token(27);
      [CompilationMapping(SourceConstructFlags.UnionCase, 27)]
      public static token EY => _unique_EY;
      public bool IsEY => _tag == 27;
      internal static readonly token _unique_EXISTSPATH = new token(28);
      [CompilationMapping(SourceConstructFlags.UnionCase, 28)]
      public static token EXISTSPATH => _unique_EXISTSPATH;
      public bool IsEXISTSPATH => _tag == 28;
      internal static readonly token _unique_FORALLPATH = new token(29);
      [CompilationMapping(SourceConstructFlags.UnionCase, 29)]
      public static token FORALLPATH => _unique_FORALLPATH;
      public bool IsFORALLPATH => _tag == 29;
      /// <summary>
      /// PWEAKUNTIL starts tags 30 to 39 and FWEAKUNTIL starts 40 to 48; like all shared cases they
      /// differ only in the number given here, so that number alone tells them apart.
      /// </summary>
      internal static readonly token _unique_PWEAKUNTIL = new token(30);
      [CompilationMapping(SourceConstructFlags.UnionCase, 30)]
      public static token PWEAKUNTIL => _unique_PWEAKUNTIL;
      public bool IsPWEAKUNTIL => _tag == 30;
      internal static readonly token _unique_PWEAKBEFORE = new token(31);
      [CompilationMapping(SourceConstructFlags.UnionCase, 31)]
      public static token PWEAKBEFORE => _unique_PWEAKBEFORE;
      public bool IsPWEAKBEFORE => _tag == 31;
      internal static readonly token _unique_PWEAKWHEN = new token(32);
      [CompilationMapping(SourceConstructFlags.UnionCase, 32)]
      public static token PWEAKWHEN => _unique_PWEAKWHEN;
      public bool IsPWEAKWHEN => _tag == 32;
      internal static readonly token _unique_PSTRONGUNTIL = new token(33);
      [CompilationMapping(SourceConstructFlags.UnionCase, 33)]
      public static token PSTRONGUNTIL => _unique_PSTRONGUNTIL;
      public bool IsPSTRONGUNTIL => _tag == 33;
      internal static readonly token _unique_PSTRONGBEFORE = new token(34);
      [CompilationMapping(SourceConstructFlags.UnionCase, 34)]
      public static token PSTRONGBEFORE => _unique_PSTRONGBEFORE;
      public bool IsPSTRONGBEFORE => _tag == 34;
      internal static readonly token _unique_PSTRONGWHEN = new token(35);
      [CompilationMapping(SourceConstructFlags.UnionCase, 35)]
      public static token PSTRONGWHEN => _unique_PSTRONGWHEN;
      public bool IsPSTRONGWHEN => _tag == 35;
      internal static readonly token _unique_PSTRONGNEXT = new token(36);
      [CompilationMapping(SourceConstructFlags.UnionCase, 36)]
      public static token PSTRONGNEXT => _unique_PSTRONGNEXT;
      public bool IsPSTRONGNEXT => _tag == 36;
      internal static readonly token _unique_PWEAKNEXT = new token(37);
      [CompilationMapping(SourceConstructFlags.UnionCase, 37)]
      public static token PWEAKNEXT => _unique_PWEAKNEXT;
      public bool IsPWEAKNEXT => _tag == 37;
      internal static readonly token _unique_PALWAYS = new token(38);
      [CompilationMapping(SourceConstructFlags.UnionCase, 38)]
      public static token PALWAYS => _unique_PALWAYS;
      public bool IsPALWAYS => _tag == 38;
      internal static readonly token _unique_PEVENTUAL = new token(39);
      [CompilationMapping(SourceConstructFlags.UnionCase, 39)]
      public static token PEVENTUAL => _unique_PEVENTUAL;
      public bool IsPEVENTUAL => _tag == 39;
      internal static readonly token _unique_FWEAKUNTIL = new token(40);
      [CompilationMapping(SourceConstructFlags.UnionCase, 40)]
      public static token FWEAKUNTIL => _unique_FWEAKUNTIL;
      public bool IsFWEAKUNTIL => _tag == 40;
      internal static readonly token _unique_FWEAKBEFORE = new token(41);
      [CompilationMapping(SourceConstructFlags.UnionCase, 41)]
      public static token FWEAKBEFORE => _unique_FWEAKBEFORE;
      public bool IsFWEAKBEFORE => _tag == 41;
      internal static readonly token _unique_FWEAKWHEN = new token(42);
      [CompilationMapping(SourceConstructFlags.UnionCase, 42)]
      public static token FWEAKWHEN => _unique_FWEAKWHEN;
      public bool IsFWEAKWHEN => _tag == 42;
      internal static readonly token _unique_FSTRONGUNTIL = new token(43);
      [CompilationMapping(SourceConstructFlags.UnionCase, 43)]
      public static token FSTRONGUNTIL => _unique_FSTRONGUNTIL;
      public bool IsFSTRONGUNTIL => _tag == 43;
      internal static readonly token _unique_FSTRONGBEFORE = new token(44);
      [CompilationMapping(SourceConstructFlags.UnionCase, 44)]
      public static token FSTRONGBEFORE => _unique_FSTRONGBEFORE;
      public bool IsFSTRONGBEFORE => _tag == 44;
      internal static readonly token _unique_FSTRONGWHEN = new token(45);
      [CompilationMapping(SourceConstructFlags.UnionCase, 45)]
      public static token FSTRONGWHEN => _unique_FSTRONGWHEN;
      public bool IsFSTRONGWHEN => _tag == 45;
      internal static readonly token _unique_FNEXT = new token(46);
      [CompilationMapping(SourceConstructFlags.UnionCase, 46)]
      public static token FNEXT => _unique_FNEXT;
      public bool IsFNEXT => _tag == 46;
      internal static readonly token _unique_FALWAYS = new token(47);
      [CompilationMapping(SourceConstructFlags.UnionCase, 47)]
      public static token FALWAYS => _unique_FALWAYS;
      public bool IsFALWAYS => _tag == 47;
      internal static readonly token _unique_FEVENTUAL = new token(48);
      [CompilationMapping(SourceConstructFlags.UnionCase, 48)]
      public static token FEVENTUAL => _unique_FEVENTUAL;
      public bool IsFEVENTUAL => _tag == 48;
      /// <summary>
      /// The static instances are set up in the order written and each needs only the constructor,
      /// so their order among themselves does not matter for initialisation.
      /// </summary>
      internal static readonly token _unique_SIN = new token(49);
      [CompilationMapping(SourceConstructFlags.UnionCase, 49)]
      public static token SIN => _unique_SIN;
      public bool IsSIN => _tag == 49;
      internal static readonly token _unique_COS = new token(50);
      [CompilationMapping(SourceConstructFlags.UnionCase, 50)]
      public static token COS => _unique_COS;
      public bool IsCOS => _tag == 50;
      internal static readonly token _unique_EXP = new token(51);
      [CompilationMapping(SourceConstructFlags.UnionCase, 51)]
      public static token EXP => _unique_EXP;
      public bool IsEXP => _tag == 51;
      internal static readonly token _unique_LOG = new token(52);
      [CompilationMapping(SourceConstructFlags.UnionCase, 52)]
      public static token LOG => _unique_LOG;
      public bool IsLOG => _tag == 52;
      internal static readonly token _unique_SIZEOF = new token(53);
      [CompilationMapping(SourceConstructFlags.UnionCase, 53)]
      public static token SIZEOF => _unique_SIZEOF;
      public bool IsSIZEOF => _tag == 53;
      internal static readonly token _unique_REVERSE = new token(54);
      [CompilationMapping(SourceConstructFlags.UnionCase, 54)]
      public static token REVERSE => _unique_REVERSE;
      public bool IsREVERSE => _tag == 54;
      internal static readonly token _unique_APPEND = new token(55);
      [CompilationMapping(SourceConstructFlags.UnionCase, 55)]
      public static token APPEND => _unique_APPEND;
      public bool IsAPPEND => _tag == 55;
      /// <summary>
      /// ADD gets 56 here and in Tags; as the property always returns this one object, comparing
      /// token.ADD with token.ADD is equal both by reference and by tag.
      /// </summary>
      internal static readonly token _unique_ADD = new token(56);
      [CompilationMapping(SourceConstructFlags.UnionCase, 56)]
      public static token ADD => _unique_ADD;
      public bool IsADD => _tag == 56;
      internal static readonly token _unique_SUB = new token(57);
      [CompilationMapping(SourceConstructFlags.UnionCase, 57)]
      public static token SUB => _unique_SUB;
      public bool IsSUB => _tag == 57;
      internal static readonly token _unique_MUL = new token(58);
      [CompilationMapping(SourceConstructFlags.UnionCase, 58)]
      public static token MUL => _unique_MUL;
      public bool IsMUL => _tag == 58;
      internal static readonly token _unique_DIV = new token(59);
      [CompilationMapping(SourceConstructFlags.UnionCase, 59)]
      public static token DIV => _unique_DIV;
      public bool IsDIV => _tag == 59;
      internal static readonly token _unique_MOD = new token(60);
      [CompilationMapping(SourceConstructFlags.UnionCase, 60)]
      public static token MOD => _unique_MOD;
      public bool IsMOD => _tag == 60;
      internal static readonly token _unique_ABS = new token(61);
      [CompilationMapping(SourceConstructFlags.UnionCase, 61)]
      public static token ABS => _unique_ABS;
      public bool IsABS => _tag == 61;
      internal static readonly token _unique_SAT = new token(62);
      [CompilationMapping(SourceConstructFlags.UnionCase, 62)]
      public static token SAT => _unique_SAT;
      public bool IsSAT => _tag == 62;
      internal static readonly token _unique_DRV = new token(63);
      [CompilationMapping(SourceConstructFlags.UnionCase, 63)]
      public static token DRV => _unique_DRV;
      public bool IsDRV => _tag == 63;
      internal static readonly token _unique_LES = new token(64);
      [CompilationMapping(SourceConstructFlags.UnionCase, 64)]
      public static token LES => _unique_LES;
      public bool IsLES => _tag == 64;
      /// <summary>
      /// LEQ, 65, is one of the six comparison cases from LES at 64 to NEQ at 69; IsLEQ is true
      /// only for an object whose stored tag is 65.
      /// </summary>
      internal static readonly token _unique_LEQ = new token(65);
      [CompilationMapping(SourceConstructFlags.UnionCase, 65)]
      public static token LEQ => _unique_LEQ;
      public bool IsLEQ => _tag == 65;
      internal static readonly token _unique_GRT = new token(66);
      [CompilationMapping(SourceConstructFlags.UnionCase, 66)]
      public static token GRT => _unique_GRT;
      public bool IsGRT => _tag == 66;
      internal static readonly token _unique_GEQ = new token(67);
      [CompilationMapping(SourceConstructFlags.UnionCase, 67)]
      public static token GEQ => _unique_GEQ;
      public bool IsGEQ => _tag == 67;
      internal static readonly token _unique_EQU = new token(68);
      [CompilationMapping(SourceConstructFlags.UnionCase, 68)]
      public static token EQU => _unique_EQU;
      public bool IsEQU => _tag == 68;
      internal static readonly token _unique_NEQ = new token(69);
      [CompilationMapping(SourceConstructFlags.UnionCase, 69)]
      public static token NEQ => _unique_NEQ;
      public bool IsNEQ => _tag == 69;
      internal static readonly token _unique_FORALL = new token(70);
      [CompilationMapping(SourceConstructFlags.UnionCase, 70)]
      public static token FORALL => _unique_FORALL;
      public bool IsFORALL => _tag == 70;
      internal static readonly token _unique_EXISTS = new token(71);
      [CompilationMapping(SourceConstructFlags.UnionCase, 71)]
      public static token EXISTS => _unique_EXISTS;
      public bool IsEXISTS => _tag == 71;
      internal static readonly token _unique_ANY = new token(72);
      [CompilationMapping(SourceConstructFlags.UnionCase, 72)]
      public static token ANY => _unique_ANY;
      public bool IsANY => _tag == 72;
      internal static readonly token _unique_SUM = new token(73);
      [CompilationMapping(SourceConstructFlags.UnionCase, 73)]
      public static token SUM => _unique_SUM;
      public bool IsSUM => _tag == 73;
      internal static readonly token _unique_NOT = new token(74);
      [CompilationMapping(SourceConstructFlags.UnionCase, 74)]
      public static token NOT => _unique_NOT;
      public bool IsNOT => _tag == 74;
      internal static readonly token _unique_AND = new token(75);
      [CompilationMapping(SourceConstructFlags.UnionCase, 75)]
      public static token AND => _unique_AND;
      public bool IsAND => _tag == 75;
      internal static readonly token _unique_XOR = new token(76);
      [CompilationMapping(SourceConstructFlags.UnionCase, 76)]
      public static token XOR => _unique_XOR;
      public bool IsXOR => _tag == 76;
      internal static readonly token _unique_OR = new token(77);
      [CompilationMapping(SourceConstructFlags.UnionCase, 77)]
      public static token OR => _unique_OR;
      public bool IsOR => _tag == 77;
      internal static readonly token _unique_IMP = new token(78);
      [CompilationMapping(SourceConstructFlags.UnionCase, 78)]
      public static token IMP => _unique_IMP;
      public bool IsIMP => _tag == 78;
      internal static readonly token _unique_EQV = new token(79);
      [CompilationMapping(SourceConstructFlags.UnionCase, 79)]
      public static token EQV => _unique_EQV;
      public bool IsEQV => _tag == 79;
      /// <summary>
      /// ARR2BV to INT2REAL, tags 80 to 88, are nine shared cases; ToString prints each of them as
      /// its name alone, since none carries data.
      /// </summary>
      internal static readonly token _unique_ARR2BV = new token(80);
      [CompilationMapping(SourceConstructFlags.UnionCase, 80)]
      public static token ARR2BV => _unique_ARR2BV;
      public bool IsARR2BV => _tag == 80;
      internal static readonly token _unique_TUP2BV = new token(81);
      [CompilationMapping(SourceConstructFlags.UnionCase, 81)]
      public static token TUP2BV => _unique_TUP2BV;
      public bool IsTUP2BV => _tag == 81;
      internal static readonly token _unique_NAT2BV = new token(82);
      [CompilationMapping(SourceConstructFlags.UnionCase, 82)]
      public static token NAT2BV => _unique_NAT2BV;
      public bool IsNAT2BV => _tag == 82;
      internal static readonly token _unique_INT2BV = new token(83);
      [CompilationMapping(SourceConstructFlags.UnionCase, 83)]
      public static token INT2BV => _unique_INT2BV;
      public bool IsINT2BV => _tag == 83;
      internal static readonly token _unique_BV2NAT = new token(84);
      [CompilationMapping(SourceConstructFlags.UnionCase, 84)]
      public static token BV2NAT => _unique_BV2NAT;
      public bool IsBV2NAT => _tag == 84;
      internal static readonly token _unique_BV2INT = new token(85);
      [CompilationMapping(SourceConstructFlags.UnionCase, 85)]
      public static token BV2INT => _unique_BV2INT;
      public bool IsBV2INT => _tag == 85;
      internal static readonly token _unique_NAT2INT = new token(86);
      [CompilationMapping(SourceConstructFlags.UnionCase, 86)]
      public static token NAT2INT => _unique_NAT2INT;
      public bool IsNAT2INT => _tag == 86;
      internal static readonly token _unique_NAT2REAL = new token(87);
      [CompilationMapping(SourceConstructFlags.UnionCase, 87)]
      public static token NAT2REAL => _unique_NAT2REAL;
      public bool IsNAT2REAL => _tag == 87;
      internal static readonly token _unique_INT2REAL = new token(88);
      [CompilationMapping(SourceConstructFlags.UnionCase, 88)]
      public static token INT2REAL => _unique_INT2REAL;
      public bool IsINT2REAL => _tag == 88;
      /// <summary>
      /// TRUE has no data, so Equals on two TRUE tokens stops after the tag check and returns true
      /// without any cast.
      /// </summary>
      internal static readonly token _unique_TRUE = new token(89);
      [CompilationMapping(SourceConstructFlags.UnionCase, 89)]
      public static token TRUE => _unique_TRUE;
      public bool IsTRUE => _tag == 89;
      internal static readonly token _unique_FALSE = new token(90);
      [CompilationMapping(SourceConstructFlags.UnionCase, 90)]
      public static token FALSE => _unique_FALSE;
      public bool IsFALSE => _tag == 90;
      internal static readonly token _unique_TIME = new token(91);
      [CompilationMapping(SourceConstructFlags.UnionCase, 91)]
      public static token TIME => _unique_TIME;
      public bool IsTIME => _tag == 91;
      internal static readonly token _unique_INSTANT = new token(92);
      [CompilationMapping(SourceConstructFlags.UnionCase, 92)]
      public static token INSTANT => _unique_INSTANT;
      public bool IsINSTANT => _tag == 92;
      internal static readonly token _unique_INSIDE = new token(93);
      [CompilationMapping(SourceConstructFlags.UnionCase, 93)]
      public static token INSIDE => _unique_INSIDE;
      public bool IsINSIDE => _tag == 93;
      internal static readonly token _unique_TERMINATE = new token(94);
      [CompilationMapping(SourceConstructFlags.UnionCase, 94)]
      public static token TERMINATE => _unique_TERMINATE;
      public bool IsTERMINATE => _tag == 94;
      internal static readonly token _unique_ABSTRACT = new token(95);
      [CompilationMapping(SourceConstructFlags.UnionCase, 95)]
      public static token ABSTRACT => _unique_ABSTRACT;
      public bool IsABSTRACT => _tag == 95;
      internal static readonly token _unique_HALT = new token(96);
      [CompilationMapping(SourceConstructFlags.UnionCase, 96)]
      public static token HALT => _unique_HALT;
      public bool IsHALT => _tag == 96;
      internal static readonly token _unique_AWAIT = new token(97);
      [CompilationMapping(SourceConstructFlags.UnionCase, 97)]
      public static token AWAIT => _unique_AWAIT;
      public bool IsAWAIT => _tag == 97;
      internal static readonly token _unique_CHOOSE = new token(98);
      [CompilationMapping(SourceConstructFlags.UnionCase, 98)]
      public static token CHOOSE => _unique_CHOOSE;
      public bool IsCHOOSE => _tag == 98;
      internal static readonly token _unique_CASE = new token(99);
      [CompilationMapping(SourceConstructFlags.UnionCase, 99)]
      public static token CASE => _unique_CASE;
      public bool IsCASE => _tag == 99;
      internal static readonly token _unique_LET = new token(100);
      [CompilationMapping(SourceConstructFlags.UnionCase, 100)]
      public static token LET => _unique_LET;
      public bool IsLET => _tag == 100;
      internal static readonly token _unique_IN = new token(101);
      [CompilationMapping(SourceConstructFlags.UnionCase, 101)]
      public static token IN => _unique_IN;
      public bool IsIN => _tag == 101;
      internal static readonly token _unique_FOR = new token(102);
      [CompilationMapping(SourceConstructFlags.UnionCase, 102)]
      public static token FOR => _unique_FOR;
      public bool IsFOR => _tag == 102;
      internal static readonly token _unique_WEAK = new token(103);
      [CompilationMapping(SourceConstructFlags.UnionCase, 103)]
      public static token WEAK => _unique_WEAK;
      public bool IsWEAK => _tag == 103;
      internal static readonly token _unique_IMMED = new token(104);
      [CompilationMapping(SourceConstructFlags.UnionCase, 104)]
      public static token IMMED => _unique_IMMED;
      public bool IsIMMED => _tag == 104;
      internal static readonly token _unique_FINAL = new token(105);
      [CompilationMapping(SourceConstructFlags.UnionCase, 105)]
      public static token FINAL => _unique_FINAL;
      public bool IsFINAL => _tag == 105;
      internal static readonly token _unique_WHEN = new token(106);
      [CompilationMapping(SourceConstructFlags.UnionCase, 106)]
      public static token WHEN => _unique_WHEN;
      public bool IsWHEN => _tag == 106;
      internal static readonly token _unique_SUSPEND = new token(107);
      [CompilationMapping(SourceConstructFlags.UnionCase, 107)]
      public static token SUSPEND => _unique_SUSPEND;
      public bool IsSUSPEND => _tag == 107;
      internal static readonly token _unique_ABORT = new token(108);
      [CompilationMapping(SourceConstructFlags.UnionCase, 108)]
      public static token ABORT => _unique_ABORT;
      public bool IsABORT => _tag == 108;
      internal static readonly token _unique_DURING = new token(109);
      [CompilationMapping(SourceConstructFlags.UnionCase, 109)]
      public static token DURING => _unique_DURING;
      public bool IsDURING => _tag == 109;
      internal static readonly token _unique_DO = new token(110);
      [CompilationMapping(SourceConstructFlags.UnionCase, 110)]
      public static token DO => _unique_DO;
      public bool IsDO => _tag == 110;
      internal static readonly token _unique_WHILE = new token(111);
      [CompilationMapping(SourceConstructFlags.UnionCase, 111)]
      public static token WHILE => _unique_WHILE;
      public bool IsWHILE => _tag == 111;
      internal static readonly token _unique_LOOP = new token(112);
      [CompilationMapping(SourceConstructFlags.UnionCase, 112)]
      public static token LOOP => _unique_LOOP;
      public bool IsLOOP => _tag == 112;
      internal static readonly token _unique_LPALWAYS = new token(113);
      [CompilationMapping(SourceConstructFlags.UnionCase, 113)]
      public static token LPALWAYS => _unique_LPALWAYS;
      public bool IsLPALWAYS => _tag == 113;
      internal static readonly token _unique_EACH = new token(114);
      [CompilationMapping(SourceConstructFlags.UnionCase, 114)]
      public static token EACH => _unique_EACH;
      public bool IsEACH => _tag == 114;
      internal static readonly token _unique_EVERY = new token(115);
      [CompilationMapping(SourceConstructFlags.UnionCase, 115)]
      public static token EVERY => _unique_EVERY;
      public bool IsEVERY => _tag == 115;
      /// <summary>
      /// ASYNCPARAND to SYNCPAROR hold 116 to 119; they are four distinct cases, so no object
      /// satisfies more than one of their Is tests.
      /// </summary>
      internal static readonly token _unique_ASYNCPARAND = new token(116);
      [CompilationMapping(SourceConstructFlags.UnionCase, 116)]
      public static token ASYNCPARAND => _unique_ASYNCPARAND;
      public bool IsASYNCPARAND => _tag == 116;
      internal static readonly token _unique_ASYNCPAROR = new token(117);
      [CompilationMapping(SourceConstructFlags.UnionCase, 117)]
      public static token ASYNCPAROR => _unique_ASYNCPAROR;
      public bool IsASYNCPAROR => _tag == 117;
      internal static readonly token _unique_SYNCPARAND = new token(118);
      [CompilationMapping(SourceConstructFlags.UnionCase, 118)]
      public static token SYNCPARAND => _unique_SYNCPARAND;
      public bool IsSYNCPARAND => _tag == 118;
      internal static readonly token _unique_SYNCPAROR = new token(119);
      [CompilationMapping(SourceConstructFlags.UnionCase, 119)]
      public static token SYNCPAROR => _unique_SYNCPAROR;
      public bool IsSYNCPAROR => _tag == 119;
      /// <summary>
      /// NOTHING (120) and PAUSE (121) hash to their own tag numbers, 120 and 121, since
      /// GetHashCode adds nothing for cases without data.
      /// </summary>
      internal static readonly token _unique_NOTHING = new token(120);
      [CompilationMapping(SourceConstructFlags.UnionCase, 120)]
      public static token NOTHING => _unique_NOTHING;
      public bool IsNOTHING => _tag == 120;
      internal static readonly token _unique_PAUSE = new token(121);
      [CompilationMapping(SourceConstructFlags.UnionCase, 121)]
      public static token PAUSE => _unique_PAUSE;
      public bool IsPAUSE => _tag == 121;
      internal static readonly token _unique_IF = new token(122);
      [CompilationMapping(SourceConstructFlags.UnionCase, 122)]
      public static token IF => _unique_IF;
      public bool IsIF => _tag == 122;
      internal static readonly token _unique_ELSE = new token(123);
      [CompilationMapping(SourceConstructFlags.UnionCase, 123)]
      public static token ELSE => _unique_ELSE;
      public bool IsELSE => _tag == 123;
      internal static readonly token _unique_DEFAULT = new token(124);
      [CompilationMapping(SourceConstructFlags.UnionCase, 124)]
      public static token DEFAULT => _unique_DEFAULT;
      public bool IsDEFAULT => _tag == 124;
      internal static readonly token _unique_CONSTRAINS = new token(125);
      [CompilationMapping(SourceConstructFlags.UnionCase, 125)]
      public static token CONSTRAINS => _unique_CONSTRAINS;
      public bool IsCONSTRAINS => _tag == 125;
      internal static readonly token _unique_CONSTRAINM = new token(126);
      [CompilationMapping(SourceConstructFlags.UnionCase, 126)]
      public static token CONSTRAINM => _unique_CONSTRAINM;
      public bool IsCONSTRAINM => _tag == 126;
      internal static readonly token _unique_CONSTRAINE = new token(127);
      [CompilationMapping(SourceConstructFlags.UnionCase, 127)]
      public static token CONSTRAINE => _unique_CONSTRAINE;
      public bool IsCONSTRAINE => _tag == 127;
      internal static readonly token _unique_CONSTRAINSM = new token(128);
      [CompilationMapping(SourceConstructFlags.UnionCase, 128)]
      public static token CONSTRAINSM => _unique_CONSTRAINSM;
      public bool IsCONSTRAINSM => _tag == 128;
      internal static readonly token _unique_CONSTRAINSE = new token(129);
      [CompilationMapping(SourceConstructFlags.UnionCase, 129)]
      public static token CONSTRAINSE => _unique_CONSTRAINSE;
      public bool IsCONSTRAINSE => _tag == 129;
      internal static readonly token _unique_CONSTRAINME = new token(130);
      [CompilationMapping(SourceConstructFlags.UnionCase, 130)]
      public static token CONSTRAINME => _unique_CONSTRAINME;
      public bool IsCONSTRAINME => _tag == 130;
      internal static readonly token _unique_CONSTRAINSME = new token(131);
      [CompilationMapping(SourceConstructFlags.UnionCase, 131)]
      public static token CONSTRAINSME => _unique_CONSTRAINSME;
      public bool IsCONSTRAINSME => _tag == 131;
      /// <summary>
      /// FLOW (132) and FLOWS (138) are separate cases with no link between their numbers; in code
      /// only the tag tells them apart.
      /// </summary>
      internal static readonly token _unique_FLOW = new token(132);
      [CompilationMapping(SourceConstructFlags.UnionCase, 132)]
      public static token FLOW => _unique_FLOW;
      public bool IsFLOW => _tag == 132;
      internal static readonly token _unique_UNTIL = new token(133);
      [CompilationMapping(SourceConstructFlags.UnionCase, 133)]
      public static token UNTIL => _unique_UNTIL;
      public bool IsUNTIL => _tag == 133;
      internal static readonly token _unique_CONT = new token(134);
      [CompilationMapping(SourceConstructFlags.UnionCase, 134)]
      public static token CONT => _unique_CONT;
      public bool IsCONT => _tag == 134;
      internal static readonly token _unique_HYBRID = new token(135);
      [CompilationMapping(SourceConstructFlags.UnionCase, 135)]
      public static token HYBRID => _unique_HYBRID;
      public bool IsHYBRID => _tag == 135;
      internal static readonly token _unique_EMIT = new token(136);
      [CompilationMapping(SourceConstructFlags.UnionCase, 136)]
      public static token EMIT => _unique_EMIT;
      public bool IsEMIT => _tag == 136;
      internal static readonly token _unique_ASSIGN = new token(137);
      [CompilationMapping(SourceConstructFlags.UnionCase, 137)]
      public static token ASSIGN => _unique_ASSIGN;
      public bool IsASSIGN => _tag == 137;
      internal static readonly token _unique_FLOWS = new token(138);
      [CompilationMapping(SourceConstructFlags.UnionCase, 138)]
      public static token FLOWS => _unique_FLOWS;
      public bool IsFLOWS => _tag == 138;
      internal static readonly token _unique_NEXT = new token(139);
      [CompilationMapping(SourceConstructFlags.UnionCase, 139)]
      public static token NEXT => _unique_NEXT;
      public bool IsNEXT => _tag == 139;
      internal static readonly token _unique_ASSUME = new token(140);
      [CompilationMapping(SourceConstructFlags.UnionCase, 140)]
      public static token ASSUME => _unique_ASSUME;
      public bool IsASSUME => _tag == 140;
      internal static readonly token _unique_ASSERT = new token(141);
      [CompilationMapping(SourceConstructFlags.UnionCase, 141)]
      public static token ASSERT => _unique_ASSERT;
      public bool IsASSERT => _tag == 141;
      internal static readonly token _unique_WITH = new token(142);
      [CompilationMapping(SourceConstructFlags.UnionCase, 142)]
      public static token WITH => _unique_WITH;
      public bool IsWITH => _tag == 142;
      internal static readonly token _unique_PRESENT = new token(143);
      [CompilationMapping(SourceConstructFlags.UnionCase, 143)]
      public static token PRESENT => _unique_PRESENT;
      public bool IsPRESENT => _tag == 143;
      internal static readonly token _unique_ABSENT = new token(144);
      [CompilationMapping(SourceConstructFlags.UnionCase, 144)]
      public static token ABSENT => _unique_ABSENT;
      public bool IsABSENT => _tag == 144;
      internal static readonly token _unique_PROVEE = new token(145);
      [CompilationMapping(SourceConstructFlags.UnionCase, 145)]
      public static token PROVEE => _unique_PROVEE;
      public bool IsPROVEE => _tag == 145;
      internal static readonly token _unique_PROVEA = new token(146);
      [CompilationMapping(SourceConstructFlags.UnionCase, 146)]
      public static token PROVEA => _unique_PROVEA;
      public bool IsPROVEA => _tag == 146;
      internal static readonly token _unique_DISPROVEE = new token(147);
      [CompilationMapping(SourceConstructFlags.UnionCase, 147)]
      public static token DISPROVEE => _unique_DISPROVEE;
      public bool IsDISPROVEE => _tag == 147;
      internal static readonly token _unique_DISPROVEA = new token(148);
      [CompilationMapping(SourceConstructFlags.UnionCase, 148)]
      public static token DISPROVEA => _unique_DISPROVEA;
      public bool IsDISPROVEA => _tag == 148;
      /// <summary>
      /// BOOL, 149, begins the cases 149 to 153; each sorts by its tag, so BOOL comes before BV,
      /// NAT, INT and REAL in CompareTo.
      /// </summary>
      internal static readonly token _unique_BOOL = new token(149);
      [CompilationMapping(SourceConstructFlags.UnionCase, 149)]
      public static token BOOL => _unique_BOOL;
      public bool IsBOOL => _tag == 149;
      internal static readonly token _unique_BV = new token(150);
      [CompilationMapping(SourceConstructFlags.UnionCase, 150)]
      public static token BV => _unique_BV;
      public bool IsBV => _tag == 150;
      internal static readonly token _unique_NAT = new token(151);
      [CompilationMapping(SourceConstructFlags.UnionCase, 151)]
      public static token NAT => _unique_NAT;
      public bool IsNAT => _tag == 151;
      internal static readonly token _unique_INT = new token(152);
      [CompilationMapping(SourceConstructFlags.UnionCase, 152)]
      public static token INT => _unique_INT;
      public bool IsINT => _tag == 152;
      internal static readonly token _unique_REAL = new token(153);
      [CompilationMapping(SourceConstructFlags.UnionCase, 153)]
      public static token REAL => _unique_REAL;
      public bool IsREAL => _tag == 153;
      internal static readonly token _unique_EVENT = new token(154);
      [CompilationMapping(SourceConstructFlags.UnionCase, 154)]
      public static token EVENT => _unique_EVENT;
      public bool IsEVENT => _tag == 154;
      /// <summary>
      /// MEMORIZED, 155, precedes INPUT, OUTPUT and INOUT at 156 to 158; these are keyword tokens,
      /// distinct values from the Flow values that MkLocalInterface checks on declarations.
      /// </summary>
      internal static readonly token _unique_MEMORIZED = new token(155);
      [CompilationMapping(SourceConstructFlags.UnionCase, 155)]
      public static token MEMORIZED => _unique_MEMORIZED;
      public bool IsMEMORIZED => _tag == 155;
      internal static readonly token _unique_INPUT = new token(156);
      [CompilationMapping(SourceConstructFlags.UnionCase, 156)]
      public static token INPUT => _unique_INPUT;
      public bool IsINPUT => _tag == 156;
      internal static readonly token _unique_OUTPUT = new token(157);
      [CompilationMapping(SourceConstructFlags.UnionCase, 157)]
      public static token OUTPUT => _unique_OUTPUT;
      public bool IsOUTPUT => _tag == 157;
      internal static readonly token _unique_INOUT = new token(158);
      [CompilationMapping(SourceConstructFlags.UnionCase, 158)]
      public static token INOUT => _unique_INOUT;
      public bool IsINOUT => _tag == 158;
      internal static readonly token _unique_MODULE = new token(159);
      [CompilationMapping(SourceConstructFlags.UnionCase, 159)]
      public static token MODULE => _unique_MODULE;
      public bool IsMODULE => _tag == 159;
      internal static readonly token _unique_SYSTEM = new token(160);
      [CompilationMapping(SourceConstructFlags.UnionCase, 160)]
      public static token SYSTEM => _unique_SYSTEM;
      public bool IsSYSTEM => _tag == 160;
      internal static readonly token _unique_DRIVENBY = new token(161);
      [CompilationMapping(SourceConstructFlags.UnionCase, 161)]
      public static token DRIVENBY => _unique_DRIVENBY;
      public bool IsDRIVENBY => _tag == 161;
      internal static readonly token _unique_SATISFIES = new token(162);
      [CompilationMapping(SourceConstructFlags.UnionCase, 162)]
      public static token SATISFIES => _unique_SATISFIES;
      public bool IsSATISFIES => _tag == 162;
      /// <summary>
      /// OBSERVER, PACKAGE, IMPORT and MACRO close the list at 163 to 166.
      /// </summary>
      internal static readonly token _unique_OBSERVER = new token(163);
      [CompilationMapping(SourceConstructFlags.UnionCase, 163)]
      public static token OBSERVER => _unique_OBSERVER;
      public bool IsOBSERVER => _tag == 163;
      internal static readonly token _unique_PACKAGE = new token(164);
      [CompilationMapping(SourceConstructFlags.UnionCase, 164)]
      public static token PACKAGE => _unique_PACKAGE;
      public bool IsPACKAGE => _tag == 164;
      internal static readonly token _unique_IMPORT = new token(165);
      [CompilationMapping(SourceConstructFlags.UnionCase, 165)]
      public static token IMPORT => _unique_IMPORT;
      public bool IsIMPORT => _tag == 165;
      /// <summary>
      /// MACRO, tag 166, is the last shared instance; a case added after it takes 167 and needs a
      /// Tags constant, an instance or subclass here, and the same place in token_to_string and the
      /// tables.
      /// </summary>
      internal static readonly token _unique_MACRO = new token(166);
      [CompilationMapping(SourceConstructFlags.UnionCase, 166)]
      public static token MACRO => _unique_MACRO;
      public bool IsMACRO => _tag == 166;

      /// <summary>
      /// Each data case is a subclass of token whose constructor passes its tag to the base; a
      /// token's runtime type and tag therefore agree, which lets the switches below cast this and
      /// that to the subclass once the tags match.
      /// </summary>
      [Serializable]
      public class ID : token
      {
        /// <summary>
        /// The lexeme as passed to NewID; readonly, so a token's text cannot change after it is
        /// made and its hash stays the same for its whole life.
        /// </summary>
        internal readonly string item;
        /// <summary>
        /// base(1) makes IsID true and sends this object to case 1 of every switch, where the cast
        /// to ID relies on it.
        /// </summary>
        internal ID(string item) : base(1)
        {
          this.item = item;
        }
        /// <summary>
        /// Field 1, 0 marks Item as field 0 of case 1; the first number matches the tag.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        public string Item => item;
      }

      [Serializable]
      public class BVCONST : token
      {
        internal readonly string item;
        /// <summary>
        /// base(2) ties BVCONST to tag 2; the casts to BVCONST in case 2 of the switches hold only
        /// because of it.
        /// </summary>
        internal BVCONST(string item) : base(2)
        {
          this.item = item;
        }
        /// <summary>
        /// Field 2, 0: the only field of case 2, read through Item.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        public string Item => item;
      }

      [Serializable]
      public class OCTCONST : token
      {
        internal readonly string item;
        /// <summary>
        /// base(3) ties OCTCONST to tag 3, the number case 3 of each switch expects.
        /// </summary>
        internal OCTCONST(string item) : base(3)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
        public string Item => item;
      }

      [Serializable]
      public class HEXCONST : token
      {
        internal readonly string item;
        /// <summary>
        /// base(4) ties HEXCONST to tag 4, so its text is compared, tested for equality and hashed
        /// in case 4 of the switches.
        /// </summary>
        internal HEXCONST(string item) : base(4)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
        public string Item => item;
      }

      [Serializable]
      public class NATCONST : token
      {
        internal readonly string item;
        /// <summary>
        /// base(5) ties NATCONST to tag 5; the lexeme stays text, so the numeric value is never
        /// read here.
        /// </summary>
        internal NATCONST(string item) : base(5)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
        public string Item => item;
      }

      [Serializable]
      public class REALCONST : token
      {
        internal readonly string item;
        /// <summary>
        /// base(6) ties REALCONST to tag 6, the last data case.
        /// </summary>
        internal REALCONST(string item) : base(6)
        {
          this.item = item;
        }
        [CompilationMapping(SourceConstructFlags.Field, 6, 0)]
        public string Item => item;
      }

      /// <summary>
      /// Both one-argument overloads forward to the three-argument one with the generic comparer,
      /// so a plain sort of tokens and a structural comparison order them the same way.
      /// </summary>
      public int CompareTo(token obj) => CompareTo((object)obj, LanguagePrimitives.GenericComparer);
      public int CompareTo(object obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);
      /// <summary>
      /// Ordering is by tag first, then, only within the six data cases, by the text: ID "zz" (tag
      /// 1) sorts before BVCONST "a" (tag 2) because 1 &lt; 2, while ID "a" sorts before ID "b" by
      /// the string comparison.
      /// </summary>
      public int CompareTo(object obj, IComparer comp)
      {
        // The direct cast throws InvalidCastException when obj is a non-null object of another
        // type; only null gets past it as null.
        token that = (token)obj;
        // A null argument counts as smaller, so every token sorts after null.
        if (that == null) return 1;
        // Differing tags decide at once with -1 or 1 and never look at the text, so an ID and a
        // NATCONST are never compared by their strings.
        if (_tag != that._tag) return _tag < that._tag ? -1 : 1;
        int c;
        // Here the tags are equal, so this and that are of the same subclass and the casts in each
        // branch succeed.
        switch (_tag)
        {
          // For ID the result is what the comparer gives for the two strings; when that is 0 the
          // code returns 0, the same answer.
          case 1:
            c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string>(comp, ((ID)this).item, ((ID)that).item);
            if (c != 0) return c;
            return 0;
          case 2:
            c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string>(comp, ((BVCONST)this).item, ((BVCONST)that).item);
            if (c != 0) return c;
            return 0;
          case 3:
            c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string>(comp, ((OCTCONST)this).item, ((OCTCONST)that).item);
            if (c != 0) return c;
            return 0;
          case 4:
            c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string>(comp, ((HEXCONST)this).item, ((HEXCONST)that).item);
            if (c != 0) return c;
            return 0;
          // NATCONST texts are compared as strings, not as numbers: "10" sorts before "9" because
          // its first character '1' comes before '9'.
          case 5:
            c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string>(comp, ((NATCONST)this).item, ((NATCONST)that).item);
            if (c != 0) return c;
            return 0;
          case 6:
            c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string>(comp, ((REALCONST)this).item, ((REALCONST)that).item);
            if (c != 0) return c;
            return 0;
        }
        // Reached only when the tags are equal and the case has no data, so any two tokens of one
        // such case compare as equal.
        return 0;
      }

      /// <summary>
      /// Unlike CompareTo, a non-token obj does not throw: the as cast turns it into null and the
      /// result is false.
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp)
      {
        token that = obj as token;
        // A tag mismatch returns false before any cast, so the branches below only see this and
        // that of the same subclass.
        if (that == null || _tag != that._tag) return false;
        switch (_tag)
        {
          // ID tokens are equal when the comparer finds their texts equal; whether they are the
          // same object plays no part.
          case 1:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, ((ID)this).item, ((ID)that).item);
          case 2:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, ((BVCONST)this).item, ((BVCONST)that).item);
          case 3:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, ((OCTCONST)this).item, ((OCTCONST)that).item);
          case 4:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, ((HEXCONST)this).item, ((HEXCONST)that).item);
          case 5:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, ((NATCONST)this).item, ((NATCONST)that).item);
          // REALCONST tokens are equal only as text: "1.0" and "1.00" make unequal tokens though
          // they name the same number.
          case 6:
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, ((REALCONST)this).item, ((REALCONST)that).item);
        }
        // Same tag and no data means equal, so any two SEMICOLON tokens are equal.
        return true;
      }

      /// <summary>
      /// Equals(token) passes the ER comparer; as the only data are strings, the choice of comparer
      /// does not change the outcome for these cases.
      /// </summary>
      public bool Equals(token obj) => Equals(obj, LanguagePrimitives.GenericEqualityERComparer);

      /// <summary>
      /// Anything that is not a token, null included, is unequal; a token goes on to the tag and
      /// text checks.
      /// </summary>
      public override bool Equals(object obj) => obj is token that && Equals(that);

      /// <summary>
      /// The hash starts as the tag, so every case without data hashes to its own tag number:
      /// SEMICOLON gives 13 and MACRO 166.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp)
      {
        int h = _tag;
        switch (_tag)
        {
          // For a data case the tag is mixed in as a constant plus the string's hash plus (h << 6)
          // plus (h >> 2); for ID, h is 1, so the tag part adds 64 + 0 = 64.
          case 1:
            h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, ((ID)this).item) + ((h << 6) + (h >> 2)));
            break;
          // For BVCONST h is 2, giving 128 + 0 = 128, so the same text in an ID and a BVCONST is
          // hashed with a different tag part; equal hashes can still occur and Equals decides.
          case 2:
            h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, ((BVCONST)this).item) + ((h << 6) + (h >> 2)));
            break;
          case 3:
            // For OCTCONST h is 3: 192 + 0 = 192.
            h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, ((OCTCONST)this).item) + ((h << 6) + (h >> 2)));
            break;
          case 4:
            // For HEXCONST h is 4: 256 + 1 = 257.
            h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, ((HEXCONST)this).item) + ((h << 6) + (h >> 2)));
            break;
          case 5:
            // For NATCONST h is 5: 320 + 1 = 321.
            h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, ((NATCONST)this).item) + ((h << 6) + (h >> 2)));
            break;
          case 6:
            // For REALCONST h is 6: 384 + 1 = 385.
            h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, ((REALCONST)this).item) + ((h << 6) + (h >> 2)));
            break;
        }
        // Tokens that Equals calls equal share tag and text, so with the same comparer they get
        // the same hash.
        return h;
      }

      /// <summary>
      /// The parameterless hash uses the generic equality comparer; with string data it hashes the
      /// text the same way the comparer of Equals(token) would.
      /// </summary>
      public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    /// <summary>
    /// The text comes from token_to_string and _fsyacc_dataOfToken, both members of Parser; it is
    /// what a token shows wherever it is formatted through ToString, as with %O in my_parse_error.
    /// </summary>
    public override string ToString()
    {
      // A token that carries text prints as its name and the text; any other prints as its name.
      switch (_tag)
      {
        // The cast to string depends on the data of these six cases being their lexeme; for an ID
        // with text x the result is the name from token_to_string, a space, then x.
        case 1: case 2: case 3: case 4: case 5: case 6:
          return token_to_string(this) + " " + (string)_fsyacc_dataOfToken(this);
      }
      // Tag 0 and tags 7 to 166 carry no text, so EOF and every keyword print exactly as
      // token_to_string names them.
      return token_to_string(this);
    }
    }
  }
}
