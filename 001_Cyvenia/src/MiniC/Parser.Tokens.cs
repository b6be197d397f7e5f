// The token union of the MiniC parser and the tokenId / nonTerminalId unions that Parser.cs
// (tagOfToken, tokenTagToTokenId, prodIdxToNonTerminal) names. ID carries the identifier and
// NATCONST the value of a natural constant.
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Cyvenia.MiniC
{
public static partial class Parser
{
  [Serializable]
  [CompilationMapping(SourceConstructFlags.SumType)]
  public partial class token : IEquatable<token>, IStructuralEquatable, IComparable<token>, IComparable, IStructuralComparable
  {
    /// <summary>
    /// Tag numbers of the token cases, kept as plain int constants so they can serve as switch
    /// labels and be compared with Tag. They run without gaps from 0 to 56 in declaration order.
    /// Each one equals the number that the matching singleton or subclass passes to the token
    /// constructor below, and the same name with a TOKEN_ prefix has the same number in
    /// tokenId.Tags. A new case therefore needs a fresh number here, a matching instance or
    /// subclass, and a matching tokenId entry.
    /// </summary>
    public static class Tags
    {
      /// <summary>
      /// EOF has the smallest tag, so CompareTo orders it before every other token. It is also the
      /// last symbol of production 83, the MiniCFile rule built at the end of MakeReductions.
      /// </summary>
      public const int EOF = 0;
      /// <summary>
      /// ID and NATCONST are the only two tags whose cases carry data. Every switch in CompareTo,
      /// Equals and GetHashCode has branches for exactly these two numbers and treats all other
      /// tags as data-free. Their payload types, string and int, match what reductions 14 and 15
      /// read with In&lt;string&gt; and In&lt;int&gt;.
      /// </summary>
      public const int ID = 1;
      public const int NATCONST = 2;
      /// <summary>
      /// From UNDERSCORE on, each tag stands for a case without data. Such a case is represented by
      /// one shared instance, so its tag is all there is to compare.
      /// </summary>
      public const int UNDERSCORE = 3;
      public const int POINT = 4;
      public const int TWOPOINTS = 5;
      public const int COMMA = 6;
      public const int COLON = 7;
      public const int SEMICOLON = 8;
      public const int BDEL1 = 9;
      public const int BDEL2 = 10;
      public const int DDEL1 = 11;
      public const int DDEL2 = 12;
      public const int DEL1 = 13;
      public const int DEL2 = 14;
      public const int ADEL1 = 15;
      public const int ADEL2 = 16;
      public const int TDEL1 = 17;
      public const int TDEL2 = 18;
      public const int CASTB = 19;
      public const int CASTN = 20;
      public const int CASTZ = 21;
      public const int ADD = 22;
      public const int SUB = 23;
      public const int MUL = 24;
      public const int DIV = 25;
      public const int MOD = 26;
      public const int LES = 27;
      public const int LEQ = 28;
      public const int GRT = 29;
      public const int GEQ = 30;
      public const int EQQ = 31;
      public const int NEQ = 32;
      public const int QUESTION = 33;
      public const int NOT = 34;
      public const int AND = 35;
      public const int OR = 36;
      public const int IMP = 37;
      public const int EQV = 38;
      public const int TRUE = 39;
      public const int FALSE = 40;
      public const int ASSIGN = 41;
      public const int ASSERT = 42;
      public const int NOTHING = 43;
      public const int IF = 44;
      public const int ELSE = 45;
      public const int DO = 46;
      public const int WHILE = 47;
      public const int FOR = 48;
      public const int RETURN = 49;
      public const int SYNC = 50;
      public const int THREAD = 51;
      public const int FUNCTION = 52;
      public const int PROCEDURE = 53;
      public const int BOOL = 54;
      public const int NAT = 55;
      /// <summary>
      /// INT is the highest token tag. tokenId goes two numbers further, so numbers 57 and 58 have
      /// no token case.
      /// </summary>
      public const int INT = 56;
    }

    /// <summary>
    /// The case number of this value, fixed by the constructor. It alone decides every Is...
    /// property, the first step of CompareTo, and which branch Equals and GetHashCode take. ID and
    /// NATCONST set it to 1 and 2 through the base constructor.
    /// </summary>
    internal readonly int _tag;

    /// <summary>
    /// Internal, so new values are only created inside this assembly: by the static singletons of
    /// the data-free cases and by the ID and NATCONST constructors. Tags 1 and 2 must only reach
    /// this constructor through those two subclasses, because CompareTo, Equals and GetHashCode
    /// cast any token with tag 1 or 2 to ID or NATCONST. The number itself is not range-checked.
    /// </summary>
    internal token(int _tag)
    {
      this._tag = _tag;
    }

    /// <summary>
    /// Read-only view of _tag. Every Is... property tests this number, not the runtime type.
    /// </summary>
    public int Tag => _tag;

    /// <summary>
    /// One instance per data-free case, created when the class is first initialised. The static
    /// property below returns this same object on every call, so two EOF values obtained through it
    /// are one reference. Equals still works by tag, so it would also treat separately built
    /// instances with the same tag as equal.
    /// </summary>
    internal static readonly token _unique_EOF = new token(0);
    public static token EOF => _unique_EOF;
    /// <summary>
    /// True exactly when the tag is 0. Like every Is... property it checks only the number, so it
    /// works on any instance carrying that tag.
    /// </summary>
    public bool IsEOF => Tag == 0;

    /// <summary>
    /// Unlike the data-free cases, each call builds a new ID, so two IDs with the same name are
    /// distinct references that Equals and CompareTo still match by their strings. The declared
    /// result type is token, so callers reach the name by casting to ID and reading Item.
    /// </summary>
    public static token NewID(string item) => new ID(item);
    public bool IsID => Tag == 1;

    /// <summary>
    /// Each call builds a new NATCONST holding the int exactly as given; nothing here limits its
    /// sign or range. For example, NewNATCONST(7) yields a token with Tag 2, IsNATCONST true, IsID
    /// false and Item 7.
    /// </summary>
    public static token NewNATCONST(int item) => new NATCONST(item);
    public bool IsNATCONST => Tag == 2;

    /// <summary>
    /// Same singleton pattern as EOF. UNDERSCORE and every case after it up to INT follow it: a
    /// shared instance, a property returning it, and a tag test.
    /// </summary>
    internal static readonly token _unique_UNDERSCORE = new token(3);
    public static token UNDERSCORE => _unique_UNDERSCORE;
    public bool IsUNDERSCORE => Tag == 3;

    internal static readonly token _unique_POINT = new token(4);
    public static token POINT => _unique_POINT;
    public bool IsPOINT => Tag == 4;

    internal static readonly token _unique_TWOPOINTS = new token(5);
    public static token TWOPOINTS => _unique_TWOPOINTS;
    public bool IsTWOPOINTS => Tag == 5;

    internal static readonly token _unique_COMMA = new token(6);
    public static token COMMA => _unique_COMMA;
    public bool IsCOMMA => Tag == 6;

    internal static readonly token _unique_COLON = new token(7);
    public static token COLON => _unique_COLON;
    public bool IsCOLON => Tag == 7;

    internal static readonly token _unique_SEMICOLON = new token(8);
    public static token SEMICOLON => _unique_SEMICOLON;
    public bool IsSEMICOLON => Tag == 8;

    internal static readonly token _unique_BDEL1 = new token(9);
    public static token BDEL1 => _unique_BDEL1;
    public bool IsBDEL1 => Tag == 9;

    internal static readonly token _unique_BDEL2 = new token(10);
    public static token BDEL2 => _unique_BDEL2;
    public bool IsBDEL2 => Tag == 10;

    internal static readonly token _unique_DDEL1 = new token(11);
    public static token DDEL1 => _unique_DDEL1;
    public bool IsDDEL1 => Tag == 11;

    internal static readonly token _unique_DDEL2 = new token(12);
    public static token DDEL2 => _unique_DDEL2;
    public bool IsDDEL2 => Tag == 12;

    internal static readonly token _unique_DEL1 = new token(13);
    public static token DEL1 => _unique_DEL1;
    public bool IsDEL1 => Tag == 13;

    internal static readonly token _unique_DEL2 = new token(14);
    public static token DEL2 => _unique_DEL2;
    public bool IsDEL2 => Tag == 14;

    internal static readonly token _unique_ADEL1 = new token(15);
    public static token ADEL1 => _unique_ADEL1;
    public bool IsADEL1 => Tag == 15;

    internal static readonly token _unique_ADEL2 = new token(16);
    public static token ADEL2 => _unique_ADEL2;
    public bool IsADEL2 => Tag == 16;

    internal static readonly token _unique_TDEL1 = new token(17);
    public static token TDEL1 => _unique_TDEL1;
    public bool IsTDEL1 => Tag == 17;

    internal static readonly token _unique_TDEL2 = new token(18);
    public static token TDEL2 => _unique_TDEL2;
    public bool IsTDEL2 => Tag == 18;

    internal static readonly token _unique_CASTB = new token(19);
    public static token CASTB => _unique_CASTB;
    public bool IsCASTB => Tag == 19;

    internal static readonly token _unique_CASTN = new token(20);
    public static token CASTN => _unique_CASTN;
    public bool IsCASTN => Tag == 20;

    internal static readonly token _unique_CASTZ = new token(21);
    public static token CASTZ => _unique_CASTZ;
    public bool IsCASTZ => Tag == 21;

    internal static readonly token _unique_ADD = new token(22);
    public static token ADD => _unique_ADD;
    public bool IsADD => Tag == 22;

    internal static readonly token _unique_SUB = new token(23);
    public static token SUB => _unique_SUB;
    public bool IsSUB => Tag == 23;

    internal static readonly token _unique_MUL = new token(24);
    public static token MUL => _unique_MUL;
    public bool IsMUL => Tag == 24;

    internal static readonly token _unique_DIV = new token(25);
    public static token DIV => _unique_DIV;
    public bool IsDIV => Tag == 25;

    internal static readonly token _unique_MOD = new token(26);
    public static token MOD => _unique_MOD;
    public bool IsMOD => Tag == 26;

    internal static readonly token _unique_LES = new token(27);
    public static token LES => _unique_LES;
    public bool IsLES => Tag == 27;

    internal static readonly token _unique_LEQ = new token(28);
    public static token LEQ => _unique_LEQ;
    public bool IsLEQ => Tag == 28;

    internal static readonly token _unique_GRT = new token(29);
    public static token GRT => _unique_GRT;
    public bool IsGRT => Tag == 29;

    internal static readonly token _unique_GEQ = new token(30);
    public static token GEQ => _unique_GEQ;
    public bool IsGEQ => Tag == 30;

    internal static readonly token _unique_EQQ = new token(31);
    public static token EQQ => _unique_EQQ;
    public bool IsEQQ => Tag == 31;

    internal static readonly token _unique_NEQ = new token(32);
    public static token NEQ => _unique_NEQ;
    public bool IsNEQ => Tag == 32;

    internal static readonly token _unique_QUESTION = new token(33);
    public static token QUESTION => _unique_QUESTION;
    public bool IsQUESTION => Tag == 33;

    internal static readonly token _unique_NOT = new token(34);
    public static token NOT => _unique_NOT;
    public bool IsNOT => Tag == 34;

    internal static readonly token _unique_AND = new token(35);
    public static token AND => _unique_AND;
    public bool IsAND => Tag == 35;

    internal static readonly token _unique_OR = new token(36);
    public static token OR => _unique_OR;
    public bool IsOR => Tag == 36;

    internal static readonly token _unique_IMP = new token(37);
    public static token IMP => _unique_IMP;
    public bool IsIMP => Tag == 37;

    internal static readonly token _unique_EQV = new token(38);
    public static token EQV => _unique_EQV;
    public bool IsEQV => Tag == 38;

    internal static readonly token _unique_TRUE = new token(39);
    public static token TRUE => _unique_TRUE;
    public bool IsTRUE => Tag == 39;

    internal static readonly token _unique_FALSE = new token(40);
    public static token FALSE => _unique_FALSE;
    public bool IsFALSE => Tag == 40;

    internal static readonly token _unique_ASSIGN = new token(41);
    public static token ASSIGN => _unique_ASSIGN;
    public bool IsASSIGN => Tag == 41;

    internal static readonly token _unique_ASSERT = new token(42);
    public static token ASSERT => _unique_ASSERT;
    public bool IsASSERT => Tag == 42;

    internal static readonly token _unique_NOTHING = new token(43);
    public static token NOTHING => _unique_NOTHING;
    public bool IsNOTHING => Tag == 43;

    internal static readonly token _unique_IF = new token(44);
    public static token IF => _unique_IF;
    public bool IsIF => Tag == 44;

    internal static readonly token _unique_ELSE = new token(45);
    public static token ELSE => _unique_ELSE;
    public bool IsELSE => Tag == 45;

    internal static readonly token _unique_DO = new token(46);
    public static token DO => _unique_DO;
    public bool IsDO => Tag == 46;

    internal static readonly token _unique_WHILE = new token(47);
    public static token WHILE => _unique_WHILE;
    public bool IsWHILE => Tag == 47;

    internal static readonly token _unique_FOR = new token(48);
    public static token FOR => _unique_FOR;
    public bool IsFOR => Tag == 48;

    internal static readonly token _unique_RETURN = new token(49);
    public static token RETURN => _unique_RETURN;
    public bool IsRETURN => Tag == 49;

    internal static readonly token _unique_SYNC = new token(50);
    public static token SYNC => _unique_SYNC;
    public bool IsSYNC => Tag == 50;

    internal static readonly token _unique_THREAD = new token(51);
    public static token THREAD => _unique_THREAD;
    public bool IsTHREAD => Tag == 51;

    internal static readonly token _unique_FUNCTION = new token(52);
    public static token FUNCTION => _unique_FUNCTION;
    public bool IsFUNCTION => Tag == 52;

    internal static readonly token _unique_PROCEDURE = new token(53);
    public static token PROCEDURE => _unique_PROCEDURE;
    public bool IsPROCEDURE => Tag == 53;

    internal static readonly token _unique_BOOL = new token(54);
    public static token BOOL => _unique_BOOL;
    public bool IsBOOL => Tag == 54;

    internal static readonly token _unique_NAT = new token(55);
    public static token NAT => _unique_NAT;
    public bool IsNAT => Tag == 55;

    internal static readonly token _unique_INT = new token(56);
    public static token INT => _unique_INT;
    public bool IsINT => Tag == 56;

    /// <summary>
    /// The identifier case, tag 1. Its internal constructor always passes 1 to the base, so a token
    /// built through NewID has both the ID type and tag 1, which is what the casts in the
    /// comparison methods rely on.
    /// </summary>
    [Serializable]
    public class ID : token
    {
      /// <summary>
      /// The identifier text, stored as passed to NewID and never changed afterwards. It is the
      /// only thing that separates one ID from another in Equals, CompareTo and GetHashCode.
      /// </summary>
      internal readonly string item;
      internal ID(string item) : base(1)
      {
        this.item = item;
      }
      /// <summary>
      /// Public read-only access to the name. Code inside this assembly, including the comparison
      /// methods below and ToString, reads the field directly.
      /// </summary>
      public string Item => item;
    }

    /// <summary>
    /// The natural-constant case, tag 2, built the same way as ID but with an int payload.
    /// </summary>
    [Serializable]
    public class NATCONST : token
    {
      /// <summary>
      /// The constant's value, fixed at construction; it decides ordering, equality and hashing
      /// among NATCONST tokens.
      /// </summary>
      internal readonly int item;
      internal NATCONST(int item) : base(2)
      {
        this.item = item;
      }
      public int Item => item;
    }

    /// <summary>
    /// The typed comparison passes the F# generic comparer to the three-argument overload, as does
    /// the untyped one through this method. All three entry points therefore give the same order.
    /// </summary>
    public int CompareTo(token obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);

    /// <summary>
    /// Casts the argument to token, so an object of another type throws InvalidCastException. A
    /// null argument passes the cast and ends in the null check below, which returns 1.
    /// </summary>
    public int CompareTo(object obj) => CompareTo((token)obj);

    /// <summary>
    /// Orders tokens first by tag and then, for equal tags, by payload. For example, ID "x" (tag 1)
    /// against COMMA (tag 6) returns -1 without looking at the name. ID "a" against ID "b" returns
    /// the comparer's result for the two strings, a negative number. Two SEMICOLON tokens return 0.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      token that = (token)obj;
      // Any token sorts after null, so null values come first in an ascending sort.
      if (that == null) return 1;
      // For different tags the result is always -1 or 1, however far apart the numbers are.
      // Payloads are never consulted across cases, so an ID never compares by text against a
      // NATCONST.
      if (_tag != that._tag) return _tag < that._tag ? -1 : 1;
      int c;
      switch (_tag)
      {
        // Both sides have tag 1 here, so both casts to ID hold for tokens built through NewID. The
        // string order then comes from the F# generic comparison using the supplied comparer.
        case 1:
        {
          ID a = (ID)this, b = (ID)that;
          return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string>(comp, a.item, b.item);
        }
        // Same pattern for NATCONST: the int payloads decide. For example, NATCONST 3 against
        // NATCONST 10 gives a negative result and NATCONST 5 against NATCONST 5 gives 0.
        case 2:
        {
          NATCONST a = (NATCONST)this, b = (NATCONST)that;
          return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<int>(comp, a.item, b.item);
        }
      }
      // Reached for every data-free tag, where equal tags with nothing else to compare mean equal
      // tokens.
      return 0;
    }

    /// <summary>
    /// Structural equality. It returns false for null, for a non-token or for a different tag.
    /// Otherwise the tokens are equal unless the strings of two IDs or the ints of two NATCONSTs
    /// differ. Two instances of a data-free case with the same tag are always equal.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      token that = obj as token;
      // The as-cast turns a non-token argument into null, so here it gives false instead of the
      // InvalidCastException that CompareTo raises.
      if (that == null || _tag != that._tag) return false;
      switch (_tag)
      {
        case 1:
        {
          ID a = (ID)this, b = (ID)that;
          // Two IDs are equal when the generic equality with the supplied comparer accepts their
          // strings. For example, ID "x" equals another ID "x" built by a separate NewID call.
          return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, a.item, b.item);
        }
        case 2:
        {
          NATCONST a = (NATCONST)this, b = (NATCONST)that;
          // Two NATCONST tokens are equal exactly when their ints are, e.g. NATCONST 4 and
          // NATCONST 4, but not NATCONST 4 and NATCONST 5.
          return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<int>(comp, a.item, b.item);
        }
      }
      // For data-free tags, matching tags are enough.
      return true;
    }

    /// <summary>
    /// Uses the F# equivalence-relation comparer. For string and int payloads it behaves like
    /// ordinary value equality, so this agrees with the hash computed through
    /// GenericEqualityComparer.
    /// </summary>
    public bool Equals(token obj) => Equals(obj, LanguagePrimitives.GenericEqualityERComparer);

    /// <summary>
    /// The type test returns false for null and for objects of other types, then defers to the
    /// typed Equals. That keeps Equals(object) and Equals(token) in agreement.
    /// </summary>
    public override bool Equals(object obj) => obj is token that && Equals(that);

    /// <summary>
    /// Starts from the tag, so a data-free token hashes to its tag number; for example, SEMICOLON
    /// hashes to 8. For ID and NATCONST the payload hash is mixed with the tag. With h = 1, (h
    /// &lt;&lt; 6) + (h &gt;&gt; 2) is 64 + 0, so an ID hashes to -1640531527 plus the name's hash
    /// plus 64. With h = 2 a NATCONST adds 128 + 0 instead. Tokens that Equals accepts therefore
    /// get equal hashes.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      int h = _tag;
      switch (_tag)
      {
        case 1:
        {
          ID a = (ID)this;
          // The sum can go past the int range; it then depends on unchecked arithmetic wrapping
          // around rather than throwing. For a given name and comparer the result is always the
          // same.
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, a.item) + ((h << 6) + (h >> 2)));
          break;
        }
        case 2:
        {
          NATCONST a = (NATCONST)this;
          // The int payload is mixed in the same way, so NATCONST 0 and ID tokens differ in their
          // tag term (128 versus 64) even before the payload hash is added.
          h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int>(comp, a.item) + ((h << 6) + (h >> 2)));
          break;
        }
      }
      return h;
    }

    /// <summary>
    /// The parameterless hash uses GenericEqualityComparer, while Equals(token) uses the ER
    /// comparer. For string and int payloads both treat values the same way, so tokens behave
    /// consistently as Dictionary or HashSet keys.
    /// </summary>
    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
  }

  [Serializable]
  [CompilationMapping(SourceConstructFlags.SumType)]
  public partial class tokenId : IEquatable<tokenId>, IStructuralEquatable, IComparable<tokenId>, IComparable, IStructuralComparable
  {
    /// <summary>
    /// tokenId numbers 0 to 56 equal the token tags of the same names. None of its cases carries
    /// data, so TOKEN_ID stands for every identifier and TOKEN_NATCONST for every constant,
    /// whatever their values.
    /// </summary>
    public static class Tags
    {
      public const int TOKEN_EOF = 0;
      public const int TOKEN_ID = 1;
      public const int TOKEN_NATCONST = 2;
      public const int TOKEN_UNDERSCORE = 3;
      public const int TOKEN_POINT = 4;
      public const int TOKEN_TWOPOINTS = 5;
      public const int TOKEN_COMMA = 6;
      public const int TOKEN_COLON = 7;
      public const int TOKEN_SEMICOLON = 8;
      public const int TOKEN_BDEL1 = 9;
      public const int TOKEN_BDEL2 = 10;
      public const int TOKEN_DDEL1 = 11;
      public const int TOKEN_DDEL2 = 12;
      public const int TOKEN_DEL1 = 13;
      public const int TOKEN_DEL2 = 14;
      public const int TOKEN_ADEL1 = 15;
      public const int TOKEN_ADEL2 = 16;
      public const int TOKEN_TDEL1 = 17;
      public const int TOKEN_TDEL2 = 18;
      public const int TOKEN_CASTB = 19;
      public const int TOKEN_CASTN = 20;
      public const int TOKEN_CASTZ = 21;
      public const int TOKEN_ADD = 22;
      public const int TOKEN_SUB = 23;
      public const int TOKEN_MUL = 24;
      public const int TOKEN_DIV = 25;
      public const int TOKEN_MOD = 26;
      public const int TOKEN_LES = 27;
      public const int TOKEN_LEQ = 28;
      public const int TOKEN_GRT = 29;
      public const int TOKEN_GEQ = 30;
      public const int TOKEN_EQQ = 31;
      public const int TOKEN_NEQ = 32;
      public const int TOKEN_QUESTION = 33;
      public const int TOKEN_NOT = 34;
      public const int TOKEN_AND = 35;
      public const int TOKEN_OR = 36;
      public const int TOKEN_IMP = 37;
      public const int TOKEN_EQV = 38;
      public const int TOKEN_TRUE = 39;
      public const int TOKEN_FALSE = 40;
      public const int TOKEN_ASSIGN = 41;
      public const int TOKEN_ASSERT = 42;
      public const int TOKEN_NOTHING = 43;
      public const int TOKEN_IF = 44;
      public const int TOKEN_ELSE = 45;
      public const int TOKEN_DO = 46;
      public const int TOKEN_WHILE = 47;
      public const int TOKEN_FOR = 48;
      public const int TOKEN_RETURN = 49;
      public const int TOKEN_SYNC = 50;
      public const int TOKEN_THREAD = 51;
      public const int TOKEN_FUNCTION = 52;
      public const int TOKEN_PROCEDURE = 53;
      public const int TOKEN_BOOL = 54;
      public const int TOKEN_NAT = 55;
      public const int TOKEN_INT = 56;
      /// <summary>
      /// These last two have no token counterpart: no token case carries tag 57 or 58.
      /// </summary>
      public const int TOKEN_error = 57;
      public const int TOKEN_end_of_input = 58;
    }

    /// <summary>
    /// As in token, this number is the whole identity of a tokenId value. Every comparison and hash
    /// below uses only this field.
    /// </summary>
    internal readonly int _tag;

    /// <summary>
    /// Internal and unchecked, like the token constructor. Outside code gets values only through
    /// the static properties.
    /// </summary>
    internal tokenId(int _tag)
    {
      this._tag = _tag;
    }

    public int Tag => _tag;

    /// <summary>
    /// All 59 tokenId cases are data-free, so each has exactly one shared instance like this one,
    /// and the static property always returns it.
    /// </summary>
    internal static readonly tokenId _unique_TOKEN_EOF = new tokenId(0);
    public static tokenId TOKEN_EOF => _unique_TOKEN_EOF;
    public bool IsTOKEN_EOF => Tag == 0;

    internal static readonly tokenId _unique_TOKEN_ID = new tokenId(1);
    public static tokenId TOKEN_ID => _unique_TOKEN_ID;
    public bool IsTOKEN_ID => Tag == 1;

    internal static readonly tokenId _unique_TOKEN_NATCONST = new tokenId(2);
    public static tokenId TOKEN_NATCONST => _unique_TOKEN_NATCONST;
    public bool IsTOKEN_NATCONST => Tag == 2;

    internal static readonly tokenId _unique_TOKEN_UNDERSCORE = new tokenId(3);
    public static tokenId TOKEN_UNDERSCORE => _unique_TOKEN_UNDERSCORE;
    public bool IsTOKEN_UNDERSCORE => Tag == 3;

    internal static readonly tokenId _unique_TOKEN_POINT = new tokenId(4);
    public static tokenId TOKEN_POINT => _unique_TOKEN_POINT;
    public bool IsTOKEN_POINT => Tag == 4;

    internal static readonly tokenId _unique_TOKEN_TWOPOINTS = new tokenId(5);
    public static tokenId TOKEN_TWOPOINTS => _unique_TOKEN_TWOPOINTS;
    public bool IsTOKEN_TWOPOINTS => Tag == 5;

    internal static readonly tokenId _unique_TOKEN_COMMA = new tokenId(6);
    public static tokenId TOKEN_COMMA => _unique_TOKEN_COMMA;
    public bool IsTOKEN_COMMA => Tag == 6;

    internal static readonly tokenId _unique_TOKEN_COLON = new tokenId(7);
    public static tokenId TOKEN_COLON => _unique_TOKEN_COLON;
    public bool IsTOKEN_COLON => Tag == 7;

    internal static readonly tokenId _unique_TOKEN_SEMICOLON = new tokenId(8);
    public static tokenId TOKEN_SEMICOLON => _unique_TOKEN_SEMICOLON;
    public bool IsTOKEN_SEMICOLON => Tag == 8;

    internal static readonly tokenId _unique_TOKEN_BDEL1 = new tokenId(9);
    public static tokenId TOKEN_BDEL1 => _unique_TOKEN_BDEL1;
    public bool IsTOKEN_BDEL1 => Tag == 9;

    internal static readonly tokenId _unique_TOKEN_BDEL2 = new tokenId(10);
    public static tokenId TOKEN_BDEL2 => _unique_TOKEN_BDEL2;
    public bool IsTOKEN_BDEL2 => Tag == 10;

    internal static readonly tokenId _unique_TOKEN_DDEL1 = new tokenId(11);
    public static tokenId TOKEN_DDEL1 => _unique_TOKEN_DDEL1;
    public bool IsTOKEN_DDEL1 => Tag == 11;

    internal static readonly tokenId _unique_TOKEN_DDEL2 = new tokenId(12);
    public static tokenId TOKEN_DDEL2 => _unique_TOKEN_DDEL2;
    public bool IsTOKEN_DDEL2 => Tag == 12;

    internal static readonly tokenId _unique_TOKEN_DEL1 = new tokenId(13);
    public static tokenId TOKEN_DEL1 => _unique_TOKEN_DEL1;
    public bool IsTOKEN_DEL1 => Tag == 13;

    internal static readonly tokenId _unique_TOKEN_DEL2 = new tokenId(14);
    public static tokenId TOKEN_DEL2 => _unique_TOKEN_DEL2;
    public bool IsTOKEN_DEL2 => Tag == 14;

    internal static readonly tokenId _unique_TOKEN_ADEL1 = new tokenId(15);
    public static tokenId TOKEN_ADEL1 => _unique_TOKEN_ADEL1;
    public bool IsTOKEN_ADEL1 => Tag == 15;

    internal static readonly tokenId _unique_TOKEN_ADEL2 = new tokenId(16);
    public static tokenId TOKEN_ADEL2 => _unique_TOKEN_ADEL2;
    public bool IsTOKEN_ADEL2 => Tag == 16;

    internal static readonly tokenId _unique_TOKEN_TDEL1 = new tokenId(17);
    public static tokenId TOKEN_TDEL1 => _unique_TOKEN_TDEL1;
    public bool IsTOKEN_TDEL1 => Tag == 17;

    internal static readonly tokenId _unique_TOKEN_TDEL2 = new tokenId(18);
    public static tokenId TOKEN_TDEL2 => _unique_TOKEN_TDEL2;
    public bool IsTOKEN_TDEL2 => Tag == 18;

    internal static readonly tokenId _unique_TOKEN_CASTB = new tokenId(19);
    public static tokenId TOKEN_CASTB => _unique_TOKEN_CASTB;
    public bool IsTOKEN_CASTB => Tag == 19;

    internal static readonly tokenId _unique_TOKEN_CASTN = new tokenId(20);
    public static tokenId TOKEN_CASTN => _unique_TOKEN_CASTN;
    public bool IsTOKEN_CASTN => Tag == 20;

    internal static readonly tokenId _unique_TOKEN_CASTZ = new tokenId(21);
    public static tokenId TOKEN_CASTZ => _unique_TOKEN_CASTZ;
    public bool IsTOKEN_CASTZ => Tag == 21;

    internal static readonly tokenId _unique_TOKEN_ADD = new tokenId(22);
    public static tokenId TOKEN_ADD => _unique_TOKEN_ADD;
    public bool IsTOKEN_ADD => Tag == 22;

    internal static readonly tokenId _unique_TOKEN_SUB = new tokenId(23);
    public static tokenId TOKEN_SUB => _unique_TOKEN_SUB;
    public bool IsTOKEN_SUB => Tag == 23;

    internal static readonly tokenId _unique_TOKEN_MUL = new tokenId(24);
    public static tokenId TOKEN_MUL => _unique_TOKEN_MUL;
    public bool IsTOKEN_MUL => Tag == 24;

    internal static readonly tokenId _unique_TOKEN_DIV = new tokenId(25);
    public static tokenId TOKEN_DIV => _unique_TOKEN_DIV;
    public bool IsTOKEN_DIV => Tag == 25;

    internal static readonly tokenId _unique_TOKEN_MOD = new tokenId(26);
    public static tokenId TOKEN_MOD => _unique_TOKEN_MOD;
    public bool IsTOKEN_MOD => Tag == 26;

    internal static readonly tokenId _unique_TOKEN_LES = new tokenId(27);
    public static tokenId TOKEN_LES => _unique_TOKEN_LES;
    public bool IsTOKEN_LES => Tag == 27;

    internal static readonly tokenId _unique_TOKEN_LEQ = new tokenId(28);
    public static tokenId TOKEN_LEQ => _unique_TOKEN_LEQ;
    public bool IsTOKEN_LEQ => Tag == 28;

    internal static readonly tokenId _unique_TOKEN_GRT = new tokenId(29);
    public static tokenId TOKEN_GRT => _unique_TOKEN_GRT;
    public bool IsTOKEN_GRT => Tag == 29;

    internal static readonly tokenId _unique_TOKEN_GEQ = new tokenId(30);
    public static tokenId TOKEN_GEQ => _unique_TOKEN_GEQ;
    public bool IsTOKEN_GEQ => Tag == 30;

    internal static readonly tokenId _unique_TOKEN_EQQ = new tokenId(31);
    public static tokenId TOKEN_EQQ => _unique_TOKEN_EQQ;
    public bool IsTOKEN_EQQ => Tag == 31;

    internal static readonly tokenId _unique_TOKEN_NEQ = new tokenId(32);
    public static tokenId TOKEN_NEQ => _unique_TOKEN_NEQ;
    public bool IsTOKEN_NEQ => Tag == 32;

    internal static readonly tokenId _unique_TOKEN_QUESTION = new tokenId(33);
    public static tokenId TOKEN_QUESTION => _unique_TOKEN_QUESTION;
    public bool IsTOKEN_QUESTION => Tag == 33;

    internal static readonly tokenId _unique_TOKEN_NOT = new tokenId(34);
    public static tokenId TOKEN_NOT => _unique_TOKEN_NOT;
    public bool IsTOKEN_NOT => Tag == 34;

    internal static readonly tokenId _unique_TOKEN_AND = new tokenId(35);
    public static tokenId TOKEN_AND => _unique_TOKEN_AND;
    public bool IsTOKEN_AND => Tag == 35;

    internal static readonly tokenId _unique_TOKEN_OR = new tokenId(36);
    public static tokenId TOKEN_OR => _unique_TOKEN_OR;
    public bool IsTOKEN_OR => Tag == 36;

    internal static readonly tokenId _unique_TOKEN_IMP = new tokenId(37);
    public static tokenId TOKEN_IMP => _unique_TOKEN_IMP;
    public bool IsTOKEN_IMP => Tag == 37;

    internal static readonly tokenId _unique_TOKEN_EQV = new tokenId(38);
    public static tokenId TOKEN_EQV => _unique_TOKEN_EQV;
    public bool IsTOKEN_EQV => Tag == 38;

    internal static readonly tokenId _unique_TOKEN_TRUE = new tokenId(39);
    public static tokenId TOKEN_TRUE => _unique_TOKEN_TRUE;
    public bool IsTOKEN_TRUE => Tag == 39;

    internal static readonly tokenId _unique_TOKEN_FALSE = new tokenId(40);
    public static tokenId TOKEN_FALSE => _unique_TOKEN_FALSE;
    public bool IsTOKEN_FALSE => Tag == 40;

    internal static readonly tokenId _unique_TOKEN_ASSIGN = new tokenId(41);
    public static tokenId TOKEN_ASSIGN => _unique_TOKEN_ASSIGN;
    public bool IsTOKEN_ASSIGN => Tag == 41;

    internal static readonly tokenId _unique_TOKEN_ASSERT = new tokenId(42);
    public static tokenId TOKEN_ASSERT => _unique_TOKEN_ASSERT;
    public bool IsTOKEN_ASSERT => Tag == 42;

    internal static readonly tokenId _unique_TOKEN_NOTHING = new tokenId(43);
    public static tokenId TOKEN_NOTHING => _unique_TOKEN_NOTHING;
    public bool IsTOKEN_NOTHING => Tag == 43;

    internal static readonly tokenId _unique_TOKEN_IF = new tokenId(44);
    public static tokenId TOKEN_IF => _unique_TOKEN_IF;
    public bool IsTOKEN_IF => Tag == 44;

    internal static readonly tokenId _unique_TOKEN_ELSE = new tokenId(45);
    public static tokenId TOKEN_ELSE => _unique_TOKEN_ELSE;
    public bool IsTOKEN_ELSE => Tag == 45;

    internal static readonly tokenId _unique_TOKEN_DO = new tokenId(46);
    public static tokenId TOKEN_DO => _unique_TOKEN_DO;
    public bool IsTOKEN_DO => Tag == 46;

    internal static readonly tokenId _unique_TOKEN_WHILE = new tokenId(47);
    public static tokenId TOKEN_WHILE => _unique_TOKEN_WHILE;
    public bool IsTOKEN_WHILE => Tag == 47;

    internal static readonly tokenId _unique_TOKEN_FOR = new tokenId(48);
    public static tokenId TOKEN_FOR => _unique_TOKEN_FOR;
    public bool IsTOKEN_FOR => Tag == 48;

    internal static readonly tokenId _unique_TOKEN_RETURN = new tokenId(49);
    public static tokenId TOKEN_RETURN => _unique_TOKEN_RETURN;
    public bool IsTOKEN_RETURN => Tag == 49;

    internal static readonly tokenId _unique_TOKEN_SYNC = new tokenId(50);
    public static tokenId TOKEN_SYNC => _unique_TOKEN_SYNC;
    public bool IsTOKEN_SYNC => Tag == 50;

    internal static readonly tokenId _unique_TOKEN_THREAD = new tokenId(51);
    public static tokenId TOKEN_THREAD => _unique_TOKEN_THREAD;
    public bool IsTOKEN_THREAD => Tag == 51;

    internal static readonly tokenId _unique_TOKEN_FUNCTION = new tokenId(52);
    public static tokenId TOKEN_FUNCTION => _unique_TOKEN_FUNCTION;
    public bool IsTOKEN_FUNCTION => Tag == 52;

    internal static readonly tokenId _unique_TOKEN_PROCEDURE = new tokenId(53);
    public static tokenId TOKEN_PROCEDURE => _unique_TOKEN_PROCEDURE;
    public bool IsTOKEN_PROCEDURE => Tag == 53;

    internal static readonly tokenId _unique_TOKEN_BOOL = new tokenId(54);
    public static tokenId TOKEN_BOOL => _unique_TOKEN_BOOL;
    public bool IsTOKEN_BOOL => Tag == 54;

    internal static readonly tokenId _unique_TOKEN_NAT = new tokenId(55);
    public static tokenId TOKEN_NAT => _unique_TOKEN_NAT;
    public bool IsTOKEN_NAT => Tag == 55;

    internal static readonly tokenId _unique_TOKEN_INT = new tokenId(56);
    public static tokenId TOKEN_INT => _unique_TOKEN_INT;
    public bool IsTOKEN_INT => Tag == 56;

    internal static readonly tokenId _unique_TOKEN_error = new tokenId(57);
    public static tokenId TOKEN_error => _unique_TOKEN_error;
    public bool IsTOKEN_error => Tag == 57;

    internal static readonly tokenId _unique_TOKEN_end_of_input = new tokenId(58);
    public static tokenId TOKEN_end_of_input => _unique_TOKEN_end_of_input;
    public bool IsTOKEN_end_of_input => Tag == 58;

    /// <summary>
    /// Both typed and untyped comparisons end in the three-argument overload, as in token.
    /// </summary>
    public int CompareTo(tokenId obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);

    public int CompareTo(object obj) => CompareTo((tokenId)obj);

    /// <summary>
    /// Comparison is purely by tag. The switch has no branches, so equal tags always return 0. For
    /// example, TOKEN_IF (44) against TOKEN_ELSE (45) returns -1.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      tokenId that = (tokenId)obj;
      // A null argument returns 1; an object of another type fails the cast above with
      // InvalidCastException.
      if (that == null) return 1;
      if (_tag != that._tag) return _tag < that._tag ? -1 : 1;
      int c;
      switch (_tag)
      {
      }
      return 0;
    }

    /// <summary>
    /// True exactly when the other object is a tokenId with the same tag; null or any other type
    /// gives false.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      tokenId that = obj as tokenId;
      if (that == null || _tag != that._tag) return false;
      switch (_tag)
      {
      }
      return true;
    }

    public bool Equals(tokenId obj) => Equals(obj, LanguagePrimitives.GenericEqualityERComparer);

    public override bool Equals(object obj) => obj is tokenId that && Equals(that);

    /// <summary>
    /// The hash is the tag itself, e.g. TOKEN_end_of_input hashes to 58. This is consistent with
    /// Equals, which also looks at the tag alone.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      int h = _tag;
      switch (_tag)
      {
      }
      return h;
    }

    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
  }

  [Serializable]
  [CompilationMapping(SourceConstructFlags.SumType)]
  public partial class nonTerminalId : IEquatable<nonTerminalId>, IStructuralEquatable, IComparable<nonTerminalId>, IComparable, IStructuralComparable
  {
    /// <summary>
    /// Numbers for the nonterminals. The first three are the start symbols reduced by productions 0
    /// to 2 of MakeReductions. From CType (3) to MiniCFile (21) the numbers follow the order in
    /// which each left-hand side first appears in MakeReductions, so production indices map to
    /// these tags without ever going down. For example, production 30 (Expr + Expr) reduces to tag
    /// 6 and production 70 (VarDecl) to tag 13.
    /// </summary>
    public static class Tags
    {
      public const int NONTERM__startMiniCFile = 0;
      public const int NONTERM__startExpr = 1;
      public const int NONTERM__startSharedVarDecls = 2;
      /// <summary>
      /// CType is the left-hand side of productions 3 to 8, which build bool, nat, int, array,
      /// tuple and function types.
      /// </summary>
      public const int NONTERM_CType = 3;
      public const int NONTERM_CTupleType = 4;
      public const int NONTERM_ExprList = 5;
      /// <summary>
      /// Expr is the left-hand side of productions 14 to 45, the largest group in MakeReductions.
      /// Most of them build ExprC nodes through Arith or Compare.
      /// </summary>
      public const int NONTERM_Expr = 6;
      public const int NONTERM_dExpr = 7;
      public const int NONTERM_LocStmt = 8;
      public const int NONTERM_SeqStmt = 9;
      /// <summary>
      /// Stmt covers productions 51 to 64. Only production 55 of them can throw, when an expression
      /// statement is not a function call.
      /// </summary>
      public const int NONTERM_Stmt = 10;
      /// <summary>
      /// SharedVarDecls covers productions 65 and 66. Start symbol 2 passes its value through
      /// unchanged in production 2, which is the value the public SharedVarDecls method unboxes.
      /// </summary>
      public const int NONTERM_SharedVarDecls = 11;
      public const int NONTERM_ArgList = 12;
      public const int NONTERM_VarDecl = 13;
      public const int NONTERM_NameListComma = 14;
      public const int NONTERM_NameList = 15;
      public const int NONTERM_Name = 16;
      public const int NONTERM_Function = 17;
      public const int NONTERM_Thread = 18;
      public const int NONTERM_FunctionList = 19;
      public const int NONTERM_ThreadList = 20;
      /// <summary>
      /// MiniCFile is the highest nonterminal tag and the left-hand side of production 83 alone,
      /// the one that builds the whole MiniCProgram.
      /// </summary>
      public const int NONTERM_MiniCFile = 21;
    }

    /// <summary>
    /// As in token and tokenId, the tag alone identifies the value.
    /// </summary>
    internal readonly int _tag;

    internal nonTerminalId(int _tag)
    {
      this._tag = _tag;
    }

    public int Tag => _tag;

    /// <summary>
    /// All 22 nonterminal cases are data-free, each represented by one shared instance returned by
    /// its static property.
    /// </summary>
    internal static readonly nonTerminalId _unique_NONTERM__startMiniCFile = new nonTerminalId(0);
    public static nonTerminalId NONTERM__startMiniCFile => _unique_NONTERM__startMiniCFile;
    public bool IsNONTERM__startMiniCFile => Tag == 0;

    internal static readonly nonTerminalId _unique_NONTERM__startExpr = new nonTerminalId(1);
    public static nonTerminalId NONTERM__startExpr => _unique_NONTERM__startExpr;
    public bool IsNONTERM__startExpr => Tag == 1;

    internal static readonly nonTerminalId _unique_NONTERM__startSharedVarDecls = new nonTerminalId(2);
    public static nonTerminalId NONTERM__startSharedVarDecls => _unique_NONTERM__startSharedVarDecls;
    public bool IsNONTERM__startSharedVarDecls => Tag == 2;

    internal static readonly nonTerminalId _unique_NONTERM_CType = new nonTerminalId(3);
    public static nonTerminalId NONTERM_CType => _unique_NONTERM_CType;
    public bool IsNONTERM_CType => Tag == 3;

    internal static readonly nonTerminalId _unique_NONTERM_CTupleType = new nonTerminalId(4);
    public static nonTerminalId NONTERM_CTupleType => _unique_NONTERM_CTupleType;
    public bool IsNONTERM_CTupleType => Tag == 4;

    internal static readonly nonTerminalId _unique_NONTERM_ExprList = new nonTerminalId(5);
    public static nonTerminalId NONTERM_ExprList => _unique_NONTERM_ExprList;
    public bool IsNONTERM_ExprList => Tag == 5;

    internal static readonly nonTerminalId _unique_NONTERM_Expr = new nonTerminalId(6);
    public static nonTerminalId NONTERM_Expr => _unique_NONTERM_Expr;
    public bool IsNONTERM_Expr => Tag == 6;

    internal static readonly nonTerminalId _unique_NONTERM_dExpr = new nonTerminalId(7);
    public static nonTerminalId NONTERM_dExpr => _unique_NONTERM_dExpr;
    public bool IsNONTERM_dExpr => Tag == 7;

    internal static readonly nonTerminalId _unique_NONTERM_LocStmt = new nonTerminalId(8);
    public static nonTerminalId NONTERM_LocStmt => _unique_NONTERM_LocStmt;
    public bool IsNONTERM_LocStmt => Tag == 8;

    internal static readonly nonTerminalId _unique_NONTERM_SeqStmt = new nonTerminalId(9);
    public static nonTerminalId NONTERM_SeqStmt => _unique_NONTERM_SeqStmt;
    public bool IsNONTERM_SeqStmt => Tag == 9;

    internal static readonly nonTerminalId _unique_NONTERM_Stmt = new nonTerminalId(10);
    public static nonTerminalId NONTERM_Stmt => _unique_NONTERM_Stmt;
    public bool IsNONTERM_Stmt => Tag == 10;

    internal static readonly nonTerminalId _unique_NONTERM_SharedVarDecls = new nonTerminalId(11);
    public static nonTerminalId NONTERM_SharedVarDecls => _unique_NONTERM_SharedVarDecls;
    public bool IsNONTERM_SharedVarDecls => Tag == 11;

    internal static readonly nonTerminalId _unique_NONTERM_ArgList = new nonTerminalId(12);
    public static nonTerminalId NONTERM_ArgList => _unique_NONTERM_ArgList;
    public bool IsNONTERM_ArgList => Tag == 12;

    internal static readonly nonTerminalId _unique_NONTERM_VarDecl = new nonTerminalId(13);
    public static nonTerminalId NONTERM_VarDecl => _unique_NONTERM_VarDecl;
    public bool IsNONTERM_VarDecl => Tag == 13;

    internal static readonly nonTerminalId _unique_NONTERM_NameListComma = new nonTerminalId(14);
    public static nonTerminalId NONTERM_NameListComma => _unique_NONTERM_NameListComma;
    public bool IsNONTERM_NameListComma => Tag == 14;

    internal static readonly nonTerminalId _unique_NONTERM_NameList = new nonTerminalId(15);
    public static nonTerminalId NONTERM_NameList => _unique_NONTERM_NameList;
    public bool IsNONTERM_NameList => Tag == 15;

    internal static readonly nonTerminalId _unique_NONTERM_Name = new nonTerminalId(16);
    public static nonTerminalId NONTERM_Name => _unique_NONTERM_Name;
    public bool IsNONTERM_Name => Tag == 16;

    internal static readonly nonTerminalId _unique_NONTERM_Function = new nonTerminalId(17);
    public static nonTerminalId NONTERM_Function => _unique_NONTERM_Function;
    public bool IsNONTERM_Function => Tag == 17;

    internal static readonly nonTerminalId _unique_NONTERM_Thread = new nonTerminalId(18);
    public static nonTerminalId NONTERM_Thread => _unique_NONTERM_Thread;
    public bool IsNONTERM_Thread => Tag == 18;

    internal static readonly nonTerminalId _unique_NONTERM_FunctionList = new nonTerminalId(19);
    public static nonTerminalId NONTERM_FunctionList => _unique_NONTERM_FunctionList;
    public bool IsNONTERM_FunctionList => Tag == 19;

    internal static readonly nonTerminalId _unique_NONTERM_ThreadList = new nonTerminalId(20);
    public static nonTerminalId NONTERM_ThreadList => _unique_NONTERM_ThreadList;
    public bool IsNONTERM_ThreadList => Tag == 20;

    internal static readonly nonTerminalId _unique_NONTERM_MiniCFile = new nonTerminalId(21);
    public static nonTerminalId NONTERM_MiniCFile => _unique_NONTERM_MiniCFile;
    public bool IsNONTERM_MiniCFile => Tag == 21;

    public int CompareTo(nonTerminalId obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);

    public int CompareTo(object obj) => CompareTo((nonTerminalId)obj);

    /// <summary>
    /// Orders by tag only. For example, NONTERM_Expr (6) against NONTERM_Stmt (10) gives -1, and a
    /// null argument gives 1.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      nonTerminalId that = (nonTerminalId)obj;
      if (that == null) return 1;
      if (_tag != that._tag) return _tag < that._tag ? -1 : 1;
      int c;
      switch (_tag)
      {
      }
      return 0;
    }

    /// <summary>
    /// True exactly when the other object is a nonTerminalId with the same tag.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      nonTerminalId that = obj as nonTerminalId;
      if (that == null || _tag != that._tag) return false;
      switch (_tag)
      {
      }
      return true;
    }

    public bool Equals(nonTerminalId obj) => Equals(obj, LanguagePrimitives.GenericEqualityERComparer);

    public override bool Equals(object obj) => obj is nonTerminalId that && Equals(that);

    /// <summary>
    /// The hash equals the tag, e.g. NONTERM_Stmt hashes to 10, which keeps it consistent with the
    /// tag-only Equals.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      int h = _tag;
      switch (_tag)
      {
      }
      return h;
    }

    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
  }

  public partial class token
  {
    /// <summary>
    /// ID and NATCONST are written with their payloads; for example, ID "count" gives "ID count"
    /// and NATCONST 42 gives "NATCONST 42". Every other case is left to token_to_string. The Is...
    /// checks run before the casts, so the casts only meet tokens of the matching tag.
    /// </summary>
    public override string ToString()
    {
      if (IsID) return "ID " + ((ID)this).item;
      // The invariant culture keeps the digits independent of the current culture settings, so the
      // same token always produces the same text.
      if (IsNATCONST) return "NATCONST " + ((NATCONST)this).item.ToString(System.Globalization.CultureInfo.InvariantCulture);
      return token_to_string(this);
    }
  }
}
}
