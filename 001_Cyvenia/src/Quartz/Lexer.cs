// The Quartz lexer (Lexer.token), written by hand for the parser of Parser.cs: it reads the words of
// App.Configuration.Keywords, identifiers, the constants that the actions hand to StaticEvaluation (0b.., 0o.., 0x..,
// decimal, real), the operators and the three bracket pairs ( ) [ ] { }, skips blanks and // comments, and keeps
// Parser.ParsedLineNo at the line of the token it returns. Its tables holder is src/App/ParserTables/Quartz/Lexer.cs.
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using FSharp.Text.Lexing;

namespace Cyvenia.Quartz
{
  [CompilationMapping(SourceConstructFlags.Module)]
  public static partial class Lexer
  {
    /// <summary>
    /// Word to keyword token, made once from the keyword list.
    /// </summary>
    internal static readonly Dictionary<string, Parser.token> KeywordMap = MakeKeywordMap();

    internal static Dictionary<string, Parser.token> MakeKeywordMap()
    {
      var map = new Dictionary<string, Parser.token>(StringComparer.Ordinal);
      foreach (Tuple<string, Parser.token> kt in App.Configuration.Keywords.KeywordTokens)
        map[kt.Item1] = kt.Item2;
      return map;
    }

    /// <summary>
    /// Operators and punctuation, longest first where one begins another.
    /// </summary>
    internal static readonly Tuple<string, Parser.token>[] Operators = new Tuple<string, Parser.token>[] {
      Tuple.Create("|??|", Parser.token.ASYNCPAROR), Tuple.Create("|||", Parser.token.ASYNCPARAND), Tuple.Create("|?|", Parser.token.SYNCPAROR),
      Tuple.Create("||", Parser.token.SYNCPARAND), Tuple.Create("|", Parser.token.OR),
      Tuple.Create("<->", Parser.token.EQV), Tuple.Create("<-", Parser.token.FLOWS), Tuple.Create("<=", Parser.token.LEQ), Tuple.Create("<", Parser.token.LES),
      Tuple.Create("->", Parser.token.IMP), Tuple.Create("-", Parser.token.SUB),
      Tuple.Create(">=", Parser.token.GEQ), Tuple.Create(">", Parser.token.GRT),
      Tuple.Create("==", Parser.token.EQU), Tuple.Create("=", Parser.token.ASSIGN), Tuple.Create("!=", Parser.token.NEQ), Tuple.Create("!", Parser.token.NOT),
      Tuple.Create("&", Parser.token.AND), Tuple.Create("^", Parser.token.XOR),
      Tuple.Create("+", Parser.token.ADD), Tuple.Create("*", Parser.token.MUL), Tuple.Create("/", Parser.token.DIV), Tuple.Create("%", Parser.token.MOD),
      Tuple.Create("@", Parser.token.APPEND),
      Tuple.Create("..", Parser.token.TWOPOINTS), Tuple.Create(".", Parser.token.POINT), Tuple.Create("::", Parser.token.TWOCOLON), Tuple.Create(":", Parser.token.COLON),
      Tuple.Create(",", Parser.token.COMMA), Tuple.Create(";", Parser.token.SEMICOLON), Tuple.Create("?", Parser.token.QUESTIONMARK),
      Tuple.Create("[", Parser.token.BDEL1), Tuple.Create("]", Parser.token.BDEL2), Tuple.Create("{", Parser.token.DDEL1), Tuple.Create("}", Parser.token.DDEL2),
      Tuple.Create("(", Parser.token.DEL1), Tuple.Create(")", Parser.token.DEL2)
    };

    internal static bool IsIdentStart(int c) => c >= 0 && (char.IsLetter((char)c) || c == '_');

    internal static bool IsIdentChar(int c) => c >= 0 && (char.IsLetterOrDigit((char)c) || c == '_');

    internal static bool IsDigit(int c) => c >= '0' && c <= '9';

    /// <summary>
    /// Skips blanks, newlines and // comments (to the end of the line).
    /// </summary>
    internal static void SkipBlanksAndComments(LexBuffer<char> lexbuf)
    {
      while (true)
      {
        lexbuf.SkipWhitespace();
        if (!lexbuf.LookingAt("//"))
          return;
        while (!lexbuf.AtEnd && lexbuf.Peek() != '\n')
          lexbuf.Advance();
      }
    }

    /// <summary>
    /// Reads one token. At the end of the input it returns EOF (and marks the buffer past its end).
    /// </summary>
    public static Parser.token token(LexBuffer<char> lexbuf)
    {
      SkipBlanksAndComments(lexbuf);
      lexbuf.StartToken();
      Parser.ParsedLineNo = lexbuf.StartPos.pos_lnum;
      if (lexbuf.AtEnd)
      {
        lexbuf.IsPastEndOfStream = true;
        return Parser.token.EOF;
      }
      int c = lexbuf.Peek();
      if (IsDigit(c))
        return Number(lexbuf);
      if (IsIdentStart(c) && !(c == '_' && !IsIdentChar(lexbuf.Peek(1))))
      {
        while (IsIdentChar(lexbuf.Peek()))
          lexbuf.Advance();
        string word = LexBuffer<char>.LexemeString(lexbuf);
        Parser.token kw;
        if (KeywordMap.TryGetValue(word, out kw))
          return kw;
        return Parser.token.NewID(word);
      }
      if (c == '_')
      {
        lexbuf.Advance();
        return Parser.token.UNDERSCORE;
      }
      foreach (Tuple<string, Parser.token> op in Operators)
      {
        if (lexbuf.Match(op.Item1))
          return op.Item2;
      }
      throw new Exception(string.Format("lexical error: unexpected character '{0}' in line {1}, column {2}", (char)c, lexbuf.StartPos.pos_lnum, lexbuf.StartPos.pos_cnum - lexbuf.StartPos.pos_bol));
    }

    /// <summary>
    /// 0b[01]+ (BVCONST), 0o[0-7]+ (OCTCONST), 0x[0-9A-F]+ (HEXCONST, letters given upper-case), decimal digits
    /// (NATCONST), and digits with a fraction and/or an exponent (REALCONST).
    /// </summary>
    internal static Parser.token Number(LexBuffer<char> lexbuf)
    {
      int c1 = lexbuf.Peek(1);
      if (lexbuf.Peek() == '0' && (c1 == 'b' || c1 == 'o' || c1 == 'x'))
      {
        lexbuf.Advance(2);
        Func<int, bool> isDigit = c1 == 'b' ? (d => d == '0' || d == '1') : c1 == 'o' ? (d => d >= '0' && d <= '7') : (d => IsDigit(d) || (d >= 'A' && d <= 'F') || (d >= 'a' && d <= 'f'));
        int n = 0;
        while (isDigit(lexbuf.Peek()))
        {
          lexbuf.Advance();
          n++;
        }
        if (n == 0)
          throw new Exception(string.Format("lexical error: digits missing after 0{0} in line {1}", (char)c1, lexbuf.StartPos.pos_lnum));
        string s = LexBuffer<char>.LexemeString(lexbuf);
        if (c1 == 'b')
          return Parser.token.NewBVCONST(s);
        if (c1 == 'o')
          return Parser.token.NewOCTCONST(s);
        return Parser.token.NewHEXCONST("0x" + s.Substring(2).ToUpperInvariant());
      }
      while (IsDigit(lexbuf.Peek()))
        lexbuf.Advance();
      bool real = false;
      if (lexbuf.Peek() == '.' && IsDigit(lexbuf.Peek(1)))
      {
        real = true;
        lexbuf.Advance();
        while (IsDigit(lexbuf.Peek()))
          lexbuf.Advance();
      }
      int e = lexbuf.Peek();
      if (e == 'e' || e == 'E')
      {
        int k = (lexbuf.Peek(1) == '+' || lexbuf.Peek(1) == '-') ? 2 : 1;
        if (IsDigit(lexbuf.Peek(k)))
        {
          real = true;
          lexbuf.Advance(k);
          while (IsDigit(lexbuf.Peek()))
            lexbuf.Advance();
        }
      }
      string text = LexBuffer<char>.LexemeString(lexbuf);
      return real ? Parser.token.NewREALCONST(text) : Parser.token.NewNATCONST(text);
    }

    /// <summary>
    /// token as the F# function the parser entry points take.
    /// </summary>
    [Serializable]
    internal sealed class TokenFunc : FSharpFunc<LexBuffer<char>, Parser.token>
    {
      internal TokenFunc() { }
      public override Parser.token Invoke(LexBuffer<char> lexbuf) => token(lexbuf);
      internal static readonly TokenFunc Instance = new TokenFunc();
    }
  }
}
